/*
 * Tints the shared water material by time of day. When su is set, a coroutine reads the hour from
 * the Sun object's Changehoursofday every 0.5 s and sets _Color to one of the first three entries
 * of col.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class RadiyWater : MonoBehaviour
{
    float h;

    public bool su;
    public Renderer ren;
    /// <summary>
    /// Needs at least three entries: [1] at night, [0] for 6–7 and 17–18, and [2] for 7–17.
    /// </summary>
    public Color[] col;

    public GameObject sun;

    void Start()
    {
        ren = GetComponent<Renderer>();

        if (su)
        {
            StartCoroutine(Suns());
        }
    }
    
    void Update()
    {

    }
    
    IEnumerator Suns()
    {
        while (true)
        {
            if (h != sun.GetComponent<Changehoursofday>().h)
            {
                h = sun.GetComponent<Changehoursofday>().h;
            }

            // The bands are half-open and disjoint; for example, h = 17.5 uses col[0], and an h of
            // 24 or more matches none and leaves the colour as it was.
            if ((h >= 18f && h < 24f) || (h >= 0 && h < 6f))
            {
                // Changing sharedMaterial affects every renderer that uses it; the comparison
                // skips the write when the colour already matches.
                if (ren.sharedMaterial.GetColor("_Color") != col[1])
                {
                    ren.sharedMaterial.SetColor("_Color", col[1]);
                }
                
            }

            if ((h >= 6f && h < 7f))
            {
                if (ren.sharedMaterial.GetColor("_Color") != col[0])
                {
                    ren.sharedMaterial.SetColor("_Color", col[0]);
                }
            }

            if ((h >= 7f && h < 17f))
            {
                if (ren.sharedMaterial.GetColor("_Color") != col[2])
                {
                    ren.sharedMaterial.SetColor("_Color", col[2]);
                }
            }

            if ((h >= 17f && h < 18f))
            {
                if (ren.sharedMaterial.GetColor("_Color") != col[0])
                {
                    ren.sharedMaterial.SetColor("_Color", col[0]);
                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
