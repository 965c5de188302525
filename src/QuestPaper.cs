/*
 * Reveals an Image by raising its fill from 0 at 8 per second, about an eighth of a second for a
 * full fill, each time it is enabled. The fill is reset to 0 on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestPaper : MonoBehaviour {
    bool can;
	
    void OnEnable()
    {
        can = true;
    }
	
	void Update ()
    {
        if (can)
        {
            if (GetComponent<Image>().fillAmount <= 1)
            {
                GetComponent<Image>().fillAmount += Time.deltaTime * 8;
            }
            if (GetComponent<Image>().fillAmount > 1)
            {
                GetComponent<Image>().fillAmount = 1;
                can = false;
            }
        }
	}
    void OnDisable()
    {
        GetComponent<Image>().fillAmount = 0;
    }
}
