/*
 * Sets vvode while inside a trigger tagged "Water" and clears it on leaving.
 */
using UnityEngine;

public class TOnetRic : MonoBehaviour {
	public bool vvode;
	void OnTriggerEnter(Collider other){
		if (other.tag == "Water") {
			vvode = true;
		}
		
	}
	void OnTriggerExit(Collider other){
		if (other.tag == "Water") {
			vvode = false;
		}

	}
}
