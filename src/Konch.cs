/*
 * Sets ye while this object's sphere trigger overlaps a collider tagged Grass; Grasscont reads ye
 * to stop a clump turning.
 */
using UnityEngine;

public class Konch : MonoBehaviour
{

    public bool ye;

   void Start ()
    {
        GetComponent<SphereCollider>().radius = 0.56f;
        GetComponent<Konch>().enabled = false;
   }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Grass")
        {
            ye = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Grass")
        {
            ye = false;
        }
    }
}
