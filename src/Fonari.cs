/*
 * A coroutine checks the hour h on the sun's Changehoursofday component every 0.2 seconds and
 * switches this object, the first two oth renderers and one or two svet objects between the on and
 * off materials. Night is h above 18 up to 24, or 0 up to 7. Day is h above 7 up to 18. The
 * current shared material acts as the state, so each switch happens once per transition. A
 * material other than on or off blocks both branches.
 */
using UnityEngine;
using System.Collections;


public class Fonari : MonoBehaviour {
	public GameObject sun;
	public GameObject[] oth;
	public Material on;
	public Material off;
	public GameObject[] svet;
	void Start () {

		StartCoroutine(Penie());

	}
	IEnumerator Penie (){
		while (true) {
			// && binds tighter than ||, so this reads (18 < h <= 24) || (0 <= h <= 7). For
			// example, h = 19 lights up and h = 8 goes dark.
			if (sun.GetComponent<Changehoursofday>().h > 18 && sun.GetComponent<Changehoursofday>().h <= 24 || sun.GetComponent<Changehoursofday>().h >= 0 && sun.GetComponent<Changehoursofday>().h <= 7) {if (gameObject.GetComponent<Renderer>().sharedMaterial == off) {
					svet[0].SetActive(true);
					if (svet.Length > 1) {
						svet[1].SetActive(true);
					}
					gameObject.GetComponent<Renderer>().sharedMaterial = on;
					oth [0].GetComponent<Renderer> ().sharedMaterial = on;
					oth [1].GetComponent<Renderer> ().sharedMaterial = on;
				}
			}
			if ((sun.GetComponent<Changehoursofday>().h > 7 && sun.GetComponent<Changehoursofday>().h <= 18)&&(gameObject.GetComponent<Renderer>().sharedMaterial == on)) {
				svet[0].SetActive(false);
				if (svet.Length > 1) {
					svet[1].SetActive(false);
				}
					gameObject.GetComponent<Renderer>().sharedMaterial = off;
				oth [0].GetComponent<Renderer> ().sharedMaterial = off;
				oth [1].GetComponent<Renderer> ().sharedMaterial = off;
				
			}
			
			// Polling every 0.2 seconds means a change of hour shows up at most that long after it
			// happens.
			yield return new WaitForSeconds(0.2f);
		}

	}
}
