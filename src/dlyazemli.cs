/*
 * Applies a saved graphics level to this object's Terrain once, at Start. Each level sets the
 * detail object distance, the basemap distance and the heightmap pixel error; higher levels draw
 * detail farther and allow less error. When ter is set, it also clears or assigns the splat
 * layers' normal maps. Levels 0 and 1 give the same result.
 */
using UnityEngine;

public class dlyazemli : MonoBehaviour {
    /// <summary>
    /// Normal maps matched by index to the terrain's splat prototypes; used only at levels 4 and 5,
    /// and only when ter is true.
    /// </summary>
    public Texture2D[] tex;
    public bool ter;
	// Use this for initialization
	void Start () {
        // Read once and shared by every branch. Each loop indexes it by tex.Length, so it needs at
        // least as many prototypes as tex has entries.
        SplatPrototype[] terr = GetComponent<Terrain>().terrainData.splatPrototypes;

        
            // A missing key returns 0, which gives the lowest settings. A stored value outside 0
            // to 5 matches no branch, so the terrain keeps its own values.
            if (PlayerPrefs.GetInt("Grafika:") == 0)
            {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 0;
            gameObject.GetComponent<Terrain>().basemapDistance = 80;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 200;
            if (ter)
                {
                    for (int i = 0; i < tex.Length; i++)
                    {
                        terr[i].normalMap = null;

                    }
                    // The edited array is written back so the terrain data receives the new normal
                    // maps.
                    GetComponent<Terrain>().terrainData.splatPrototypes = terr;
                }
            }
        
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 0;
            gameObject.GetComponent<Terrain>().basemapDistance = 80;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 200;
            if (ter)
            {
                for (int i = 0; i < tex.Length; i++)
                {
                    terr[i].normalMap = null;

                }
                GetComponent<Terrain>().terrainData.splatPrototypes = terr;
            }
        }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 5;
            gameObject.GetComponent<Terrain>().basemapDistance = 90;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 150;
            if (ter)
            {
                for (int i = 0; i < tex.Length; i++)
                {
                    terr[i].normalMap = null;

                }
                GetComponent<Terrain>().terrainData.splatPrototypes = terr;
            }
        }
        // Example: level 3 gives detail distance 10, basemap distance 95 and pixel error 75, and
        // with ter set the normal maps are cleared.
        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 10;
            gameObject.GetComponent<Terrain>().basemapDistance = 95;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 75;
            if (ter)
            {
                for (int i = 0; i < tex.Length; i++)
                {
                    terr[i].normalMap = null;

                }
                GetComponent<Terrain>().terrainData.splatPrototypes = terr;
            }
        }
        if (PlayerPrefs.GetInt("Grafika:") == 4)
        {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 30;
            gameObject.GetComponent<Terrain>().basemapDistance = 100;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 40;
            if (ter)
            {
                for (int i = 0; i < tex.Length; i++)
                {
                    // From level 4 up, each splat layer i takes tex[i] as its normal map instead
                    // of having it cleared.
                    terr[i].normalMap = tex[i];

                }
                GetComponent<Terrain>().terrainData.splatPrototypes = terr;
            }
        }
        if (PlayerPrefs.GetInt("Grafika:") == 5)
        {
            gameObject.GetComponent<Terrain>().detailObjectDistance = 50;
            gameObject.GetComponent<Terrain>().basemapDistance = 120;
            gameObject.GetComponent<Terrain>().heightmapPixelError = 20;
            if (ter)
            {
                for (int i = 0; i < tex.Length; i++)
                {
                    terr[i].normalMap = tex[i];

                }
                GetComponent<Terrain>().terrainData.splatPrototypes = terr;
            }
        }
     }
}
