/*
 * When this button is clicked it confirms the quest selected in QuestControl. It walks the quest
 * buttons under the first child of the control's fifth child and tints the one whose number equals
 * currentquest with col[0]. It saves that index as CurrentQuest and tints every other button with
 * col[1].
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseQuest : MonoBehaviour
{
    public GameObject control;
	public Color[] col;

	void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {

        // QuestControl sets currentquest to -1 when its list closes or holds no quests, so a click
        // with nothing selected changes nothing.
        if (control.GetComponent<QuestControl>().currentquest > -1)
        {
            for (int i = 0; i < control.transform.GetChild(4).GetChild(0).childCount; i++)
            {
                if (control.transform.GetChild(4).GetChild(0).GetChild(i).GetComponent<QuestButton>().number == control.GetComponent<QuestControl>().currentquest)
                {
                    control.transform.GetChild(4).GetChild(0).GetChild(i).GetComponent<Image>().color = col[0];
                    PlayerPrefs.SetInt("CurrentQuest", control.GetComponent<QuestControl>().currentquest);
                }
                if (control.transform.GetChild(4).GetChild(0).GetChild(i).GetComponent<QuestButton>().number != control.GetComponent<QuestControl>().currentquest)
                {
                    control.transform.GetChild(4).GetChild(0).GetChild(i).GetComponent<Image>().color = col[1];
                }
            }
        }
    }
}
