/*
 * Plays clip 0 on entering and clip 1 on leaving water triggers. Clip 2 plays on grass or wood
 * when the player has no gg_anims and its gg_anim's voda is false, so audio needs at least three
 * clips.
 */
using UnityEngine;

public class Telovvode : MonoBehaviour {
	public AudioClip[] audio;
	public AudioSource source;
	public GameObject player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Water"|| other.tag == "Water1") {
				// Stopping first cuts off any sound still playing before the new one.
				source.Stop ();
				source.PlayOneShot (audio [0], 0.15f);

		}
		if (other.tag == "Grass" && !player.GetComponent<gg_anims>() && !player.GetComponent<gg_anim>().voda || other.tag == "Wood"&& !player.GetComponent<gg_anims>() && !player.GetComponent<gg_anim>().voda) {
				source.Stop ();
				source.PlayOneShot (audio [2], 0.3f);
		}
	}
	void OnTriggerExit(Collider other){
		if (other.tag == "Water"|| other.tag == "Water1") {
			source.Stop ();
			source.PlayOneShot (audio [1], 0.15f);
			

		}

	}


}
