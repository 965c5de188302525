/*
 * On its first Update it pauses game time and deactivates its own object.
 */
using UnityEngine;

public class ostanovvrem : MonoBehaviour
{
    void Update()
    {
        Time.timeScale = 0;
        this.gameObject.SetActive(false);
    }
}
