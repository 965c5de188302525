/*
 * Holds a point's position, up vector and direction vector. Both constructors route through
 * UpdatePoint, which overwrites those three but never rotation. rotation therefore keeps the
 * all-zero default quaternion, not identity, unless it is assigned directly.
 */
using UnityEngine;

// Simpple class to store point's position.

public class qb_Point
{
    public Vector3 position;
    public Vector3 upVector;
    public Vector3 dirVector;
    public Quaternion rotation;

    public qb_Point()
    {
        UpdatePoint(Vector3.zero,Vector3.zero,Vector3.zero);
    }

    public qb_Point(Vector3 incomingPos,Vector3 incomingUpVector,Vector3 incomingDirVector)
    {
        UpdatePoint(incomingPos,incomingUpVector,incomingDirVector);
    }

    public void UpdatePoint(Vector3 incomingPos, Vector3 incomingUpVector, Vector3 incomingDirVector)
    {
        position = incomingPos;
        upVector = incomingUpVector;
        dirVector = incomingDirVector;
    }
}
