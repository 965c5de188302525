/*
 * While this hand is inside a trigger tagged Poruchen, sets mojn1 on the player's gg_anims if
 * present, otherwise on gg_anim, and clears it on exit.
 */
using UnityEngine;

public class LeftHand : MonoBehaviour {

public GameObject player;


void OnTriggerEnter (Collider other){
if (other.tag == "Poruchen")
{
if (!player.GetComponent<gg_anims>())
{
 player.GetComponent<gg_anim>().mojn1 = true;
}

if (player.GetComponent<gg_anims>())
{
 player.GetComponent<gg_anims>().mojn1 = true;
}
}
}


void OnTriggerExit (Collider other){
if (other.tag == "Poruchen")
{
if (!player.GetComponent<gg_anims>())
{
 player.GetComponent<gg_anim>().mojn1 = false;
}

if (player.GetComponent<gg_anims>())
{
 player.GetComponent<gg_anims>().mojn1 = false;
}
}
}




}
