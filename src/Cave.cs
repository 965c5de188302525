/*
 * Scales the light on sv by the hour read from the Changehoursofday component on sol, and swaps
 * between that light and sol's own when the main camera crosses this trigger. Start stores sv's
 * intensity as the full value. Each frame, Update copies h and moj from sol and, while moj is
 * false, sets sv's intensity to a fraction of that full value. Entering the trigger turns sv on,
 * turns sol's light off and writes ss into moj; leaving undoes all three.
 */
using UnityEngine;

public class Cave : MonoBehaviour {
    public GameObject sv;
    public GameObject sol;
    public float light;
    public bool moj;
    public bool ss;
    public bool sss;
    float h;

    void Start()
    {
     // Read only once, so every later intensity is a fraction of the value the light has when
     // Start runs.
     light = sv.GetComponent<Light>().intensity;
    }

    

    // Update is called once per frame
    void Update ()
    {

        h = sol.GetComponent<Changehoursofday>().h;
        moj = sol.GetComponent<Changehoursofday>().moj;

        // While moj is true no branch runs, and the light keeps whatever intensity it last had.
        if (!moj)
        {
            // The bands are two hours wide, closed only at 0, with an open lower bound otherwise.
            // Intensity steps 0, 0, 0.25, 0.5, 0.75, then full for 10–14, and falls back the same
            // way. For h = 7 and light = 2 the 6–8 band gives 1, and h = 4 still gives 0. An h
            // outside 0–24 matches no band.
            if (h >= 0 && h <= 2)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0f;
            }

            if (h > 2 && h <= 4)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0f;
            }

            if (h > 4 && h <= 6)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.25f * light;
            }

            if (h > 6 && h <= 8)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.5f * light;
            }

            if (h > 8 && h <= 10)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.75f * light;

            }

            if (h > 10 && h <= 12)
            {
                sv.gameObject.GetComponent<Light>().intensity = light;

            }

            if (h > 12 && h <= 14)
            {
                sv.gameObject.GetComponent<Light>().intensity = light;

            }

            if (h > 14 && h <= 16)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.75f * light;

            }
            if (h > 16 && h <= 18)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.5f * light;

            }

            if (h > 18 && h <= 20)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0.25f * light;

            }

            if (h > 20 && h <= 22)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0f;

            }

            if (h > 22 && h <= 24)
            {
                sv.gameObject.GetComponent<Light>().intensity = 0f;

            }



        }
    }
    /// <summary>
    /// Both the tag and the name must match. Enter writes ss into moj, so a cave with ss holds the
    /// sky while the camera is inside; exit clears moj, so the sky moves again outside.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "MainCamera") && (other.gameObject.name == "MainCamera"))
        {
            sv.SetActive(true);
            sol.GetComponent<Changehoursofday>().moj = ss;
            sol.GetComponent<Light>().enabled = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if ((other.tag == "MainCamera") && (other.gameObject.name == "MainCamera"))
        {
            sv.SetActive(false);
            sol.GetComponent<Light>().enabled = true;
            sol.GetComponent<Changehoursofday>().moj = false;
        }

    }



    
}
