/*
 * When the Grafika: setting is at least 4, replaces the LODGroup's levels with a single level that
 * shows simple down to 7% of screen height, then removes this component.
 */
using UnityEngine;

public class LODE : MonoBehaviour {

    public GameObject simple;

    // Use this for initialization
    void Start ()
    {
         LOD[] lods = new LOD[1];
         Renderer[] rends = new Renderer[1];
         rends[0] = simple.GetComponent<Renderer>();
         lods[0] = new LOD(0.07f, rends);

        if (PlayerPrefs.GetInt("Grafika:") >= 4)
        {
            GetComponent<LODGroup>().SetLODs(lods);
            GetComponent<LODGroup>().RecalculateBounds();
        }

        Destroy(GetComponent<LODE>());
    }
}
