/*
 * Shows, hides and aims a shared focuser for the icon whose number matches the "CurrentQuest"
 * preference; the focuser points here only while this renderer is off screen.
 */
using UnityEngine;

public class Miniicon : MonoBehaviour {

    public GameObject focuser;
    public bool active;
    public int number;

	// Update is called once per frame
	void Update () {

        if (!PlayerPrefs.HasKey("CurrentQuest") || PlayerPrefs.GetInt("CurrentQuest") == number)
        {
            if (!PlayerPrefs.HasKey("CurrentQuest"))
            {
                // The first icon to update with no stored quest claims it with its own number.
                PlayerPrefs.SetInt("CurrentQuest",number);
            }
            if (GetComponent<Renderer>().isVisible && focuser.GetComponent<Rotatio>().focus == gameObject && active)
        {
            focuser.SetActive(false);
        }
        if (!GetComponent<Renderer>().isVisible && active)
        {
            focuser.SetActive(true);
            focuser.GetComponent<Rotatio>().focus = gameObject;
        }
        // Once active is cleared, the focuser is hidden, active is set back to true and this
        // object deactivates itself.
        if (!active && focuser.GetComponent<Rotatio>().focus == gameObject)
        {
            focuser.SetActive(false);
            active = true;
            gameObject.SetActive(false);
        }
            }
        if (PlayerPrefs.GetInt("CurrentQuest") != number && focuser.GetComponent<Rotatio>().focus == gameObject)
        {
            focuser.SetActive(false);
        }
    }
}
