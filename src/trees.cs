/*
 * Removes the Tree component at startup when Grafika: is 0 to 3; any other stored value keeps it,
 * and a missing key reads as 0.
 */
using UnityEngine;

public class trees : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            Destroy(GetComponent<Tree>());
        }
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            Destroy(GetComponent<Tree>());
        }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            Destroy(GetComponent<Tree>());
        }
        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            Destroy(GetComponent<Tree>());
        }
    }
}
