/*
 * Pauses the AudioSource while Time.timeScale is 0 and plays it again at exactly 1 if the source
 * is enabled; any other scale changes nothing.
 */
using UnityEngine;

public class AudioEnabling : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Time.timeScale==0&&GetComponent<AudioSource>().isPlaying==true)
		{
			GetComponent<AudioSource>().Pause();
		}
		if (Time.timeScale==1 && GetComponent<AudioSource>().isPlaying==false && GetComponent<AudioSource>().enabled==true)
		{
			GetComponent<AudioSource>().Play();
		}
	}
}
