/*
 * Each physics step moves this object toward a point height above and distance behind target, in
 * target's local space, and turns it to face target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
    void FixedUpdate()
    {

        Vector3 wantedPosition;


            wantedPosition = target.TransformPoint(0, height, -distance);




        // In FixedUpdate, deltaTime is the fixed step, so 0.02 times damping 5 moves the object
        // 10% of the remaining gap per step.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

        if (smoothRotation)
        {
        Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
}
        else transform.LookAt(target, target.up);
    }
}
