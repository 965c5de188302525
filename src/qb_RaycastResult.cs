using UnityEngine;

// A simple class to return raycast result.

public class qb_RaycastResult
{
    public bool success;
    public RaycastHit hit;

    /// <summary>
    /// Both values are stored as passed; RaycastHit is a struct, so hit is a copy.
    /// </summary>
    public qb_RaycastResult(bool success, RaycastHit hit)
    {
        this.success = success;
        this.hit = hit;
    }
}
