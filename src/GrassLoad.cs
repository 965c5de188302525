/*
 * Once the Grafika: setting exceeds 1, spawns prefab at ve and qu under this object; was stops any
 * repeat spawn.
 */
using UnityEngine;

public class GrassLoad : MonoBehaviour {

    bool was = false;

    public GameObject prefab;
    public Quaternion qu;
    public Vector3 ve;
	
	// Update is called once per frame
	void Update () {
		if (was == false && PlayerPrefs.GetInt("Grafika:") > 1)
        {
            Instantiate(prefab, ve, qu, transform);
            was = true;
        }
	}
}
