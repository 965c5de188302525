/*
 * Leaves dim unchanged for one second, hides it for two seconds, then shows it and resets t and s,
 * so the cycle repeats.
 */
using UnityEngine;

public class PAr : MonoBehaviour {

    public GameObject dim;
    public float t = 1;
    public float s = 2;

    // Update is called once per frame
    void Update () {

        if (t >= 0)
        {
        t -= Time.deltaTime;
        }
        if (t <= 0)
        {
            s -= Time.deltaTime;
            dim.SetActive(false);
            if (s <= 0)
            {
                dim.SetActive(true);
                t = 1;
                s = 2;
            }
        }

    }
}
