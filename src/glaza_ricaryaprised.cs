/*
 * Sets gon2 to 1 when a Player-tagged collider enters this trigger and back to 0 when one leaves
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class glaza_ricaryaprised : MonoBehaviour
    { 
    public int gon2;

    private void OnTriggerEnter(Collider other)
{
    if (other.tag == "Player")
        {

            gon2 = 1;

        }
}
private void OnTriggerExit(Collider other)
{
        if (other.tag == "Player")
        {
            gon2 = 0;
        }
    }


}
