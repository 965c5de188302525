/*
 * While this hand overlaps a collider tagged Poruchen, sets mojn2 on the player's animation script
 * (gg_anims when present, gg_anim otherwise) and clears it on exit.
 */
using UnityEngine;

public class RightHand : MonoBehaviour {

    public GameObject player;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Poruchen")
        {
            if (player.GetComponent<gg_anims>() == null)
            {
                player.GetComponent<gg_anim>().mojn2 = true;
            }
            if (player.GetComponent<gg_anims>() != null)
            {
                player.GetComponent<gg_anims>().mojn2 = true;
            }
        }
    }
    
    /// <summary>
    /// Leaving any one Poruchen collider clears mojn2, even if the hand still overlaps another.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Poruchen")
        {
            if (player.GetComponent<gg_anims>() == null)
            {
                player.GetComponent<gg_anim>().mojn2 = false;
            }
            if (player.GetComponent<gg_anims>() != null)
            {
                player.GetComponent<gg_anims>().mojn2 = false;
            }
        }
    }
  
}
