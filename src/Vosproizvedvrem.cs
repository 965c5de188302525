/*
 * Restores normal time scale, then deactivates its object on the first Update.
 */
using UnityEngine;

public class Vosproizvedvrem : MonoBehaviour {
    void Update () {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
