/*
 * When an Arrow-tagged collider with a Rigidbody enters this trigger, the arrow is frozen in
 * place, its colliders become triggers, and it is parented and retagged.
 */
using UnityEngine;

public class Hitbox : MonoBehaviour {

    public GameObject player;
    public float[] amount;

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Arrow" && other.GetComponent<Rigidbody>())
        {
            other.GetComponent<Rigidbody>().isKinematic = true;
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            other.GetComponent<BoxCollider>().isTrigger = true;
            other.GetComponent<Arrow>().caps.GetComponent<CapsuleCollider>().isTrigger = true;
            // Parenting makes the stuck arrow move with this object.
            other.transform.parent = transform;
            // Retagging the arrow and its caps stops the Arrow check from firing again for the
            // same arrow.
            other.tag = "Leviy";
            other.GetComponent<Arrow>().caps.tag = "Leviy";
            other.GetComponent<AudioSource>().Stop();
            other.GetComponent<Arrow>().tim = true;
        }
    }
}
