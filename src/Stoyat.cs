using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// hn is true while ssd holds at least one object after this frame's pruning.
/// </summary>
public class Stoyat : MonoBehaviour {
	public List<GameObject> ssd;
	public bool hn;

	void Update () {
		for (int i = 0; i < ssd.Count; i++) {
			// An entry is dropped when it is inactive, is this object's parent (the ridden horse
			// itself, on layer 13) or is an arrow; obstacles stay.
			if (!ssd [i].activeInHierarchy || ssd [i].gameObject == transform.parent.gameObject || ssd [i].name == "arrow(Clone)") {
				// Removing inside a forward loop shifts later items down; the index steps back so
				// the item after a removed one is checked too.
				ssd.Remove (ssd [i--]);
			}
		}
		if (ssd.Count != 0) {
			hn = true;
		} else {
			hn = false;
		}
	}
	void OnTriggerEnter(Collider other){
		// Only layers 10, 12, 13 and 14 are tracked.
		if (other.gameObject.layer == 10 || other.gameObject.layer == 12 || other.gameObject.layer == 13 || other.gameObject.layer == 14) {
			if (other.name != "arrow(Clone)") {
				// Each solid, enabled collider type found on the object adds it once more, so
				// duplicates are possible.
				if (other.GetComponent<BoxCollider> () && !other.GetComponent<BoxCollider> ().isTrigger && other.GetComponent<BoxCollider> ().enabled) {
					ssd.Add (other.gameObject);
				}
				if (other.GetComponent<CapsuleCollider> () && !other.GetComponent<CapsuleCollider> ().isTrigger && other.GetComponent<CapsuleCollider> ().enabled) {
					ssd.Add (other.gameObject);
				}
				if (other.GetComponent<MeshCollider> () && !other.GetComponent<MeshCollider> ().isTrigger && other.GetComponent<MeshCollider> ().enabled) {
					ssd.Add (other.gameObject);
				}
				if (other.GetComponent<SphereCollider> () && !other.GetComponent<SphereCollider> ().isTrigger && other.GetComponent<SphereCollider> ().enabled) {
					ssd.Add (other.gameObject);
				}
			}
		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.layer == 10 || other.gameObject.layer == 12 || other.gameObject.layer == 13 || other.gameObject.layer == 14) {
			for (int i = 0; i < ssd.Count; i++) {
				
				// Each match is removed, duplicates too: the index steps back after a removal.
				if (other.gameObject == ssd [i]) {
					ssd.Remove (ssd [i--]);

				}

			}
		}
	}
}
