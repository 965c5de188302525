/*
 * One entry in the quest list. QuestControl fills its fields after cloning it. A click shows
 * history and details, separated by three line breaks, in both Text fields and makes number
 * QuestControl's currentquest.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestButton : MonoBehaviour
{
    public Text text1;
    public Text text2;
    public string history;
    public string details;
    public int number;
    public GameObject controler;

	void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        text1.text = history + "\n\n\n" + details;
        text2.text = history + "\n\n\n" + details;
        controler.GetComponent<QuestControl>().currentquest = number;
    }
	
}
