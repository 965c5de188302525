/*
 * Hides the first child at Start and shows it only while a Player-tagged collider is inside this
 * trigger. GetChild(0) requires at least one child.
 */
using UnityEngine;

public class DisableGras : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            transform.GetChild(0).gameObject.SetActive(true);

        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")

        {
            transform.GetChild(0).gameObject.SetActive(false);


        }
    }

}
