/*
 * Component whose only method is an empty Update, so it adds no behaviour.
 */
using UnityEngine;

public class Investigations : MonoBehaviour {

	void Update () {
		
	}
}
