/*
 * Destroys player on the first frame it is inactive; was stops all later checks.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{

    public GameObject player;

    bool was;

    // Update is called once per frame
    void Update()
    {

        if (!was)
        {
            if (!player.activeInHierarchy)
            {
                was = true;
                Destroy(player);
            }
        }
    }
}
