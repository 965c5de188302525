/*
 * Sets gon to 1 when a Player-tagged collider enters this trigger and back to 0 when one leaves.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class glaza_ricarya : MonoBehaviour

    { 

    public int gon;

    private void OnTriggerEnter(Collider other)
{
    if (other.tag == "Player")
        {

             gon = 1;

        }
}
private void OnTriggerExit(Collider other)
{
        if (other.tag == "Player")
        {
            gon = 0;
        }
    }

}
