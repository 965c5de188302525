/*
 * Bakes this object's skinned mesh into a new Mesh once at start.
 */
using UnityEngine;

public class Skinnedmeshrend : MonoBehaviour {
	 void Start() {
                GetComponent<SkinnedMeshRenderer>().BakeMesh(new Mesh());
        }

}
