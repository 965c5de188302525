/*
 * This is a one-shot respawn delay. While its GameObject is active, it counts down 0.2 seconds. It
 * then restores the player's gg_anims state: HP goes to 1, the animator and controller are turned
 * on, and every button object is reactivated. The player is moved to a random spawn point, and the
 * component and its GameObject are both deactivated. The spawn points are looked up by name every
 * frame.
 */
using UnityEngine;

public class Respawn : MonoBehaviour {
    public GameObject player;
    float time = 0.2f;
    /// <summary>
    /// Refilled each frame from objects named "S" to "S4". All five must exist and be active,
    /// because Find returns null otherwise and reading .transform would fail.
    /// </summary>
    public Transform[] spawns = new Transform[5];

    // Update is called once per frame
    void Update () {
        spawns[0] = GameObject.Find("S").transform;
        spawns[1] = GameObject.Find("S1").transform;
        spawns[2] = GameObject.Find("S2").transform;
        spawns[3] = GameObject.Find("S3").transform;
        spawns[4] = GameObject.Find("S4").transform;
        if (gameObject.activeInHierarchy)
        {

            // At 60 fps deltaTime is about 0.0167, so 0.2 runs out after roughly 12 frames.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                // Resetting to 0.2 here means the next activation waits the full delay again.
                time = 0.2f;
                player.GetComponent<gg_anims>().mertv = false;
                player.GetComponent<gg_anims>().HP = 1;
                player.GetComponent<gg_anims>().animator.enabled = true;
                player.GetComponent<gg_anims>().cc.enabled = true;

                player.GetComponent<gg_anims>().knopka1.SetActive(true);
                player.GetComponent<gg_anims>().knopka2.SetActive(true);
                player.GetComponent<gg_anims>().knopka3.SetActive(true);
                player.GetComponent<gg_anims>().knopka4.SetActive(true);
                player.GetComponent<gg_anims>().knopka5.SetActive(true);
                player.GetComponent<gg_anims>().knopka6.SetActive(true);
                player.GetComponent<gg_anims>().knopka7.SetActive(true);
                player.GetComponent<gg_anims>().knopka8.SetActive(true);
                player.GetComponent<gg_anims>().knopka9.SetActive(true);
                player.GetComponent<gg_anims>().knopka10.SetActive(true);
                player.GetComponent<gg_anims>().knopka11.SetActive(true);
                player.GetComponent<gg_anims>().knopka12.SetActive(true);
                player.GetComponent<gg_anims>().knopka13.SetActive(true);
                player.GetComponent<gg_anims>().knopka14.SetActive(true);

                for (int i = 0; i < player.GetComponent<gg_anims>().knpks.Length; i++)
                {
                    player.GetComponent<gg_anims>().knpks[i].SetActive(true);
                }
                // With int arguments, Random.Range excludes the maximum, so the index is 0 to 4
                // and picks one of the five points.
                player.transform.position = spawns[Random.Range(0, spawns.Length)].position;
                // Both the component and the object are switched off. Update will not run again
                // unless both are turned back on.
                gameObject.GetComponent<Respawn>().enabled = false;
                gameObject.SetActive(false);
            }
        }
           
    }
}
