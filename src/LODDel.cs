/*
 * Configures this object's LODGroup once at start according to the "Grafika:" setting, then
 * disables itself. Two levels are built: the first renderer is shown until the object fills less
 * than 30 percent of screen height, the second down to 5 percent, and below that the object is
 * culled. Variants in simple that are not used are destroyed.
 */
using UnityEngine;


public class LODDel : MonoBehaviour {

public bool broadleaf;
public GameObject[] simple;

void Start() {
LOD[] lods = new LOD[2];
Renderer[] renderers1 = new Renderer[1];
renderers1[0] = simple[0].GetComponent<Renderer>();
lods[0] = new LOD(0.3f, renderers1);
Renderer[] renderers2 = new Renderer[1];
renderers2[0] = simple[1].GetComponent<Renderer>();
lods[1] = new LOD(0.05f, renderers2);

if (PlayerPrefs.GetInt("Grafika:")==0)
{
GetComponent<LODGroup>().SetLODs(lods);
GetComponent<LODGroup>().RecalculateBounds();
Destroy(simple[2]);
if (simple[3] != null)
{
Destroy(simple[3]);
}
}

if (PlayerPrefs.GetInt("Grafika:")==1)
{
GetComponent<LODGroup>().SetLODs(lods);
GetComponent<LODGroup>().RecalculateBounds();
Destroy(simple[2]);
if (simple[3] != null)
{
Destroy(simple[3]);
}
}

if (PlayerPrefs.GetInt("Grafika:")==2)
{
if (!broadleaf)
{
GetComponent<LODGroup>().SetLODs(lods);
GetComponent<LODGroup>().RecalculateBounds();
Destroy(simple[2]);
if (simple[3] != null)
{
Destroy(simple[3]);
}
}
}



// Broadleaf objects swap simple[3] in as the near level and apply it only at setting 2; at
// settings 0 and 1 they take the ordinary path above.
if (broadleaf)
{
Renderer[] renderers3 = new Renderer[1];
renderers3[0] = simple[3].GetComponent<Renderer>();
lods[0] = new LOD(0.3f, renderers3);

Renderer[] renderers4 = new Renderer[1];
renderers4[0] = simple[1].GetComponent<Renderer>();
lods[1] = new LOD(0.05f, renderers4);

if (PlayerPrefs.GetInt("Grafika:")==2)
{
GetComponent<LODGroup>().SetLODs(lods);
GetComponent<LODGroup>().RecalculateBounds();
Destroy(simple[2]);
Destroy(simple[0]);
}
}


GetComponent<LODDel>().enabled = false;



}
}
