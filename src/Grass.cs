/*
 * Lets the player pass through this object: on contact it detaches the FixedJoint and makes itself
 * and Drgrasss kinematic triggers. When the player leaves, it restores physics, rejoins Drgrass
 * and snaps back to the position saved at start.
 */
using UnityEngine;

public class Grass : MonoBehaviour {
	public Rigidbody Drgrass;
	public GameObject Drgrasss;
	public Collider non;
	public float x;
	public float y;
	public float z;
	void Start () {
		// This world position is what OnTriggerExit restores.
		x=transform.position.x;
		y=transform.position.y;
		z=transform.position.z;
	}
	void Update () {
		
	
	}
	void OnCollisionEnter (Collision other){
		if(other.gameObject.tag=="Player"){
			 GetComponent<FixedJoint> ().connectedBody =null;
			GetComponent<Rigidbody>().isKinematic=true;
            GetComponent<BoxCollider>().isTrigger = true;
			Drgrasss.GetComponent<Rigidbody>().isKinematic=true;
			Drgrasss.GetComponent<BoxCollider>().isTrigger = true;
			non=other.collider;
		}
	
	}
	/// <summary>
	/// Repeats the pass-through setup on every physics step while the player stays inside.
	/// </summary>
	void OnTriggerStay ( Collider other){
			if(other.gameObject.tag=="Player"){
			GetComponent<Rigidbody>().isKinematic=true;
			GetComponent<BoxCollider>().isTrigger = true;
			Drgrasss.GetComponent<Rigidbody>().isKinematic=true;
			Drgrasss.GetComponent<BoxCollider>().isTrigger = true;


			GetComponent<FixedJoint> ().connectedBody =null;

				 



			}
	}
	void OnTriggerExit ( Collider other){
	if(other.gameObject.tag=="Player"){
			GetComponent<Rigidbody>().isKinematic=false;
			GetComponent<BoxCollider>().isTrigger = false;
			GetComponent<FixedJoint> ().connectedBody =Drgrass;
			Drgrasss.GetComponent<Rigidbody>().isKinematic=false;
			Drgrasss.GetComponent<BoxCollider>().isTrigger = false;
			// Clearing rotation and moving back undo any sway gained while detached.
			transform.rotation= Quaternion.identity;
			transform.position= new Vector3(x,y,z);
				
		}
	}
}
