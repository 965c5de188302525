/*
 * Plays a random water clip when the player enters Water. While in water and moving (dvig == 1),
 * it repeats one every tim seconds. dvig is read from gg_anims if present, otherwise from gg_anim.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	public AudioClip[] audio;
	public AudioSource source;
	public bool da;
	public GameObject player;
	float tims;
	/// <summary>
	/// Start copies tim into tims as the reset interval. With 0.8, moving in water plays a clip
	/// about every 0.8 seconds.
	/// </summary>
	public float tim=0.8f;
	void Start () {
		tims=tim;
	}
	void Update () {
		if(!player.GetComponent<gg_anims>()){
			if(player.GetComponent<gg_anim>().dvig==1){
			if(da){
			tim-=Time.deltaTime;
			if(tim<=0){
				source.Stop();
				// Random.Range with ints excludes the maximum, so this picks any of the clips.
				source.PlayOneShot(audio[Random.Range(0,audio.Length)],0.15f);
				tim=tims;
			}
		}
		}
		}
		if(player.GetComponent<gg_anims>()){
			if(player.GetComponent<gg_anims>().dvig==1){
			if(da){
			tim-=Time.deltaTime;
			if(tim<=0){
				source.Stop();
				source.PlayOneShot(audio[Random.Range(0,audio.Length)],0.15f);
				tim=tims;
			}
		}
		}
		}
	}
	void OnTriggerEnter (Collider other){
		// The da check keeps a second water collider from replaying the entry sound.
		if(other.tag=="Water"&&da==false){
			da=true;
			source.Stop();
			source.PlayOneShot(audio[Random.Range(0,audio.Length)],0.15f);

		}
	}
	void OnTriggerExit (Collider other){
		if(other.tag=="Water"){
			da=false;
		}
	}
}
