/*
 * Makes the arrow stick in whatever it hits, unless the collider is named GGs. On a hit, physics
 * stops, its colliders become triggers, it snaps back to its Start rotation, parents to the hit
 * object and is tagged Leviy. Ten seconds later, Update hides it, re-enables physics and the solid
 * box collider, and tags it Arrow again.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
public GameObject caps;
float timer=10;
public bool tim;
Quaternion ds;
	// Use this for initialization
	void Start () {
	ds=transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
	if (gameObject.activeInHierarchy)
		{
if (tim==true)
{timer-=Time.deltaTime;
if(timer<=0)
{timer=10;
tim=false;
gameObject.SetActive(false);
GetComponent<Rigidbody>().isKinematic=false;
GetComponent<BoxCollider>().isTrigger=false;
caps.GetComponent<CapsuleCollider>().isTrigger=true;
gameObject.tag="Arrow";
caps.tag="Arrow";}}}

	}
	void OnCollisionEnter(Collision Collision)
	{
if (Collision.collider.name!="GGs")
		{GetComponent<Rigidbody>().isKinematic=true;
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity=Vector3.zero;
		GetComponent<BoxCollider>().isTrigger=true;
		caps.GetComponent<CapsuleCollider>().isTrigger=true;
		transform.rotation=ds;
		transform.parent=Collision.transform;
		gameObject.tag="Leviy";
		caps.tag="Leviy";
		gameObject.GetComponent<AudioSource>().Stop();
		tim=true;
transform.rotation=ds;

	}
	}
}
