/*
 * Destroys its own GameObject at startup when Grafika: is 0, 1 or 2, including when the key is
 * missing.
 */
using UnityEngine;

public class ubratlistvu : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            DestroyObject(gameObject);
        }
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            DestroyObject(gameObject);
        }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            DestroyObject(gameObject);
        }
    }
}
