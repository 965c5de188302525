/*
 * Each Player-tagged trigger entry advances actp on cam's CutScene.
 */
using UnityEngine;

public class Detectplayer : MonoBehaviour
{

    public GameObject cam;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            cam.GetComponent<CutScene>().actp++;
        }
    }

}
