/*
 * Builds the quest list on the first Update after each enable. It clones the buttons template for
 * each quest whose PlayerPrefs stage, keyed by its name, is at least 1 and below its finishvalue.
 * The clones are stacked 60 units apart under the anchor's parent, and each QuestButton is wired
 * with texts, controller, description and index. Lan: picks the plain arrays or the an-suffixed
 * ones. OnDisable destroys the clones and clears state, so the next enable rebuilds the list from
 * current PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestControl : MonoBehaviour {
    /// <summary>
    /// Index into names of the quest last clicked; -1 means none.
    /// </summary>
    public int currentquest;
    /// <summary>
    /// Counts the buttons made in this build, sets each clone's vertical offset and is reset in
    /// OnDisable.
    /// </summary>
    int count;
    public GameObject buttons;
    /// <summary>
    /// Anchor whose position, rotation, parent and scale the clones take; OnDisable keeps it and
    /// destroys its other siblings.
    /// </summary>
    public Transform but;
    /// <summary>
    /// Limits the build to one Update per enable.
    /// </summary>
    public bool wasop;
    public Text[] text;
    public string[] names;
    public string[] descriptions;
    public string[] detaildescriptions;
    public string[] namesan;
    public string[] descriptionsan;
    public string[] detaildescriptionsan;
    /// <summary>
    /// Parallel to stages and the detail arrays: detail text q is used when quest[q] equals the
    /// quest's name and its saved stage equals stages[q].
    /// </summary>
    public string[] quest;
    public int[] stages;
    public int[] size;
    /// <summary>
    /// Stage at which a quest leaves the list; indexed like names, as are size and the description
    /// arrays.
    /// </summary>
    public int[] finishvalue;
    public bool eng;
    public Color col;

    void Start () {
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            eng = false;
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            eng = true;
        }
    }

	

	void Update ()
    {
        if (!wasop)
        {
            if (!eng)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // Example: with finishvalue[i] of 3, saved stages 1 and 2 list the quest,
                    // while 0 (including a missing key) and 3 do not.
                    if (PlayerPrefs.GetInt(names[i]) >= 1 && PlayerPrefs.GetInt(names[i]) < finishvalue[i])
                    {
                        // The template is activated because clones copy its active state.
                        buttons.SetActive(true);
                        // The third clone, with count 2, lands 120 units below the anchor.
                        GameObject butt = Instantiate(buttons, but.position - new Vector3(0, 60 * count, 0), but.rotation) as GameObject;
                        count++;
                        // Reparenting this way keeps the world position just computed, and the
                        // scale is then copied from the anchor.
                        butt.transform.parent = but.parent;
                        butt.transform.localScale = but.transform.localScale;
                        butt.transform.GetChild(0).GetComponent<Text>().text = names[i];
                        butt.transform.GetChild(0).GetComponent<Text>().fontSize = size[i];
                        butt.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = names[i];
                        butt.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().fontSize = size[i];
                        butt.GetComponent<QuestButton>().text1 = text[0];
                        butt.GetComponent<QuestButton>().text2 = text[1];
                        butt.GetComponent<QuestButton>().controler = gameObject;
                        butt.GetComponent<QuestButton>().history = descriptions[i];
                        butt.GetComponent<QuestButton>().number = i;
                        // If several entries match, the last one sets details; with no match,
                        // details is not set here.
                        for (int q = 0; q < quest.Length; q++)
                        {
                            if (names[i] == quest[q] && PlayerPrefs.HasKey(quest[q]) && PlayerPrefs.GetInt(quest[q]) == stages[q])
                            {
                                butt.GetComponent<QuestButton>().details = detaildescriptions[q];
                            }
                        }
                        // Re-applies the highlight to the quest saved by ChooseQuest, so the
                        // choice survives reopening the list.
                        if (PlayerPrefs.HasKey("CurrentQuest"))
                        {
                            if (i == PlayerPrefs.GetInt("CurrentQuest"))
                            {
                                butt.GetComponent<Image>().color = col;
                            }
                        }
                    }
                    
                }
            }
            // Same build with namesan, descriptionsan and detaildescriptionsan for display;
            // PlayerPrefs keys and quest matching still use names.
            if (eng)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    if (PlayerPrefs.GetInt(names[i]) >= 1 && PlayerPrefs.GetInt(names[i]) < finishvalue[i])
                    {
                        buttons.SetActive(true);
                        GameObject butt = Instantiate(buttons, but.position - new Vector3(0, 60 * count, 0), but.rotation) as GameObject;
                        count++;
                        butt.transform.parent = but.parent;
                        butt.transform.localScale = but.transform.localScale;
                        butt.transform.GetChild(0).GetComponent<Text>().text = namesan[i];
                        butt.transform.GetChild(0).GetComponent<Text>().fontSize = size[i];
                        butt.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = namesan[i];
                        butt.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().fontSize = size[i];
                        butt.GetComponent<QuestButton>().text1 = text[0];
                        butt.GetComponent<QuestButton>().text2 = text[1];
                        butt.GetComponent<QuestButton>().controler = gameObject;
                        butt.GetComponent<QuestButton>().history = descriptionsan[i];
                        butt.GetComponent<QuestButton>().number = i;
                        for (int q = 0; q < quest.Length; q++)
                        {
                            if (names[i] == quest[q] && PlayerPrefs.HasKey(quest[q]) && PlayerPrefs.GetInt(quest[q]) == stages[q])
                            {
                                butt.GetComponent<QuestButton>().details = detaildescriptionsan[q];
                            }
                        }
                        if (PlayerPrefs.HasKey("CurrentQuest"))
                        {
                            if (i == PlayerPrefs.GetInt("CurrentQuest"))
                            {
                                butt.GetComponent<Image>().color = col;
                            }
                        }
                    }
                }
            }
            // If the anchor is the only child left, no quest qualified, so the selection is
            // cleared.
            if (but.parent.childCount == 1)
            {
                currentquest = -1;
            }
            wasop = true;
        }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays stable while this loop
    /// runs.
    /// </summary>
    void OnDisable()
    {
        wasop = false;
        count = 0;
        text[0].text = string.Empty;
        text[1].text = string.Empty;
        currentquest = -1;
        for (int i = 0; i < but.parent.childCount; i++)
        {
            if (but.parent.GetChild(i).gameObject != but.gameObject)
            {
                Destroy(but.parent.GetChild(i).gameObject);
            }
        }
    }
}
