/*
 * Sets this Text to text[0] or text[1] by the "Lan:" preference (1 or 2), with space leading
 * spaces before text[1]. Menu instances recheck the preference every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lang : MonoBehaviour {

    public string[] text;
    public bool menu;
    int lang;
    string[] space2 = new string[10];
    public int space;
    Text tx;

	// Use this for initialization
	void Start () {

        tx = GetComponent<Text>();
        // space2[n] holds n spaces, so space must lie in 0 to 9; with space 3, text[1] gets three
        // leading spaces.
        space2[0] = string.Empty;
        space2[1] = " ";
        space2[2] = " "+space2[1];
        space2[3] = " "+space2[2];
        space2[4] = " "+space2[3];
        space2[5] = " " + space2[4];
        space2[6] = " " + space2[5];
        space2[7] = " " + space2[6];
        space2[8] = " " + space2[7];
        space2[9] = " " + space2[8];
        
        if (!menu)
        {
            if (PlayerPrefs.GetInt("Lan:") == 1)
            {
                tx.text = text[0];
            }

            if (PlayerPrefs.GetInt("Lan:") == 2)
            {
                tx.text = space2[space] + text[1];
            }
        }

    }
	
	// Update is called once per frame
	void Update () {

        // lang starts at 0, so the first frame with a stored 1 or 2 applies the text; any other
        // value changes nothing.
        if (menu && lang != PlayerPrefs.GetInt("Lan:"))
        {
            if (PlayerPrefs.GetInt("Lan:") == 1)
            {
                tx.text = text[0];
            }

            if (PlayerPrefs.GetInt("Lan:") == 2)
            {
                tx.text = space2[space]+text[1];
            }

            lang = PlayerPrefs.GetInt("Lan:");
        }

    }
}
