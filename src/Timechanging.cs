/*
 * Pauses time while gameobj[0] is active; once gameobj[1] is active, it resumes time and disables
 * itself.
 */
using UnityEngine;

public class Timechanging : MonoBehaviour {

	public GameObject[] gameobj;

	void Update () {
	
		if (gameobj [0].activeInHierarchy == true) {
			Time.timeScale = 0;
		}
		if (gameobj [1].activeInHierarchy == true) {
			Time.timeScale = 1;
			GetComponent<Timechanging>().enabled = false;
		} 
	}
}
