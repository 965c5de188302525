/*
 * Moves the camera each frame toward the player's x and z plus offsets by playerVelocity ×
 * deltaTime of the gap; a gap of 2 at velocity 5 and 0.02 s moves it 0.2.
 */
using UnityEngine;

public class gg_cam : MonoBehaviour
{
    public GameObject player;
    public float offsetX;
    private float movementX;
    private float movementZ;
    public float offsetZ = -5f;
    public float playerVelocity = 5f;

    void Update ()
    {
        movementX = player.transform.position.x + offsetX - transform.position.x;
        movementZ = player.transform.position.z + offsetZ - transform.position.z;

        transform.position += new Vector3(movementX * playerVelocity * Time.deltaTime, 0, movementZ * playerVelocity * Time.deltaTime);
    }
}
