/*
 * Keeps the player's poruchen list in step with the Poruchen-tagged colliders overlapping this
 * trigger, adding each one on entry and removing it on exit. The list on gg_anims is used when the
 * player has that component, otherwise the one on gg_anim. Start and Update do nothing.
 */
using UnityEngine;

public class parkur : MonoBehaviour
{
    public GameObject player;

    void Start()
    {
        
    }

   
    void Update()
    {
        
    }




    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Poruchen")
        {

            // The two checks are exclusive, so exactly one of the player's lists is updated per
            // event.
            if (player.GetComponent<gg_anims>() == null)
            {
                // Matching by gameObject keeps a single entry per object even if the same collider
                // enters again before leaving.
                int index = player.GetComponent<gg_anim>().poruchen.FindIndex(x => x.gameObject == other.gameObject);
                if (index == -1)
                {
                    player.GetComponent<gg_anim>().poruchen.Add(other);
                }
            }

            if (player.GetComponent<gg_anims>() != null)
            {
                int index = player.GetComponent<gg_anims>().poruchen.FindIndex(x => x.gameObject == other.gameObject);
                if (index == -1)
                {
                    player.GetComponent<gg_anims>().poruchen.Add(other);
                }
            }

        }




    }


    private void OnTriggerExit(Collider other)
    {

        if (other.tag == "Poruchen")
        {

            if (player.GetComponent<gg_anims>() == null)
            {
                int index = player.GetComponent<gg_anim>().poruchen.FindIndex(x => x.gameObject == other.gameObject);
                // An exit with no matching entry leaves the list unchanged; RemoveAt is called
                // only with a found index.
                if (index != -1)
                {
                    player.GetComponent<gg_anim>().poruchen.RemoveAt(index);
                }
            }

            if (player.GetComponent<gg_anims>() != null)
            {
                int index = player.GetComponent<gg_anims>().poruchen.FindIndex(x => x.gameObject == other.gameObject);
                if (index != -1)
                {
                    player.GetComponent<gg_anims>().poruchen.RemoveAt(index);
                }
            }

        }


    }
}
