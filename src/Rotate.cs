/*
 * Each frame places this object at the player's x and z at height high, turned to the camera's yaw
 * while keeping its own pitch and roll.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

    public Transform player;
    public Transform cam;

    public float high;
	
	// Update is called once per frame
	void Update ()
    {

        transform.position = new Vector3(player.position.x, high, player.position.z);
        transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, cam.transform.eulerAngles.y, transform.eulerAngles.z));

    }
}
