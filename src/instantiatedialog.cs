/*
 * Runs one NPC's branching dialogue in immediate-mode GUI and keeps its quest progress in
 * PlayerPrefs. Start clears this instance's progress keys and loads the XML chosen by Lan:. It
 * then restores the keys from their s- or d-suffixed copies when Najato: or Najato1: is 1; the
 * Saves and Savesd buttons write those copies. While ShowDialogue is set, Update filters the
 * current node's answers and OnGUI draws them. A chosen answer's quest value, experience and sound
 * are applied, and the dialogue moves to its nextNode.
 */
using System.Collections.Generic;
using UnityEngine;

public class instantiatedialog : MonoBehaviour
{
    public GameObject player;
    public TextAsset ta;
    public TextAsset taan;
    public dialog Dialog;
    /// <summary>
    /// Index into Dialog.nodes of the node shown; set from the chosen answer's nextNode and
    /// sometimes jumped by saved stage keys in OnGUI.
    /// </summary>
    public int currentNode;
    public bool ShowDialogue;
    public GUIStyle styleknop;
    public GUIStyle stylelab;
    public GUIStyle stylebox;
    public GUISkin GuiSkinObject;

    /// <summary>
    /// Resume nodes: nod[0] pairs with key num and nod[1] with key 1+num; a value of 0 or less
    /// disables that path.
    /// </summary>
    public int[] nod;
    /// <summary>
    /// Current node's answers that pass the quest filter, rebuilt every Update while the dialogue
    /// shows.
    /// </summary>
    public List<Answer> answers = new List<Answer>();

    /// <summary>
    /// Suffix that keeps this instance's PlayerPrefs keys apart from other instances' keys.
    /// </summary>
    public int num;
    public GameObject[] maps;
    public AudioSource source;
    public AudioClip[] clip;

    void Start()
    {
        // Progress starts from zero unless a restore branch below copies saved values back.
        PlayerPrefs.DeleteKey("array" + num);
        PlayerPrefs.DeleteKey("" + num);
        PlayerPrefs.DeleteKey("1" + num);
        PlayerPrefs.DeleteKey("Тайна лесника");
        PlayerPrefs.DeleteKey("Странное убийство");
        PlayerPrefs.DeleteKey("q"+0);
        // Lan: 1 loads ta and Lan: 2 loads taan.
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            Dialog = dialog.Load(ta);
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            Dialog = dialog.Load(taan);
        }
        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            PlayerPrefs.SetInt("Тайна лесника", PlayerPrefs.GetInt("Тайна лесникаs"));
            PlayerPrefs.SetInt("Странное убийство", PlayerPrefs.GetInt("Странное убийствоs"));
            PlayerPrefs.SetInt("array" + num, PlayerPrefs.GetInt("arrays" + num));
            PlayerPrefs.SetInt("" + num, PlayerPrefs.GetInt("s" + num));
            PlayerPrefs.SetInt("1" + num, PlayerPrefs.GetInt("1s" + num));
            PlayerPrefs.SetInt("q"+0, PlayerPrefs.GetInt("qs"+0));
        }

        // Runs after the Najato: branch, so when both flags are 1 the d copies win.
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            PlayerPrefs.SetInt("Тайна лесника", PlayerPrefs.GetInt("Тайна лесникаd"));
            PlayerPrefs.SetInt("Странное убийство", PlayerPrefs.GetInt("Странное убийствоd"));
            PlayerPrefs.SetInt("array" + num, PlayerPrefs.GetInt("arrayd" + num));
            PlayerPrefs.SetInt("" + num, PlayerPrefs.GetInt("d" + num));
            PlayerPrefs.SetInt("1" + num, PlayerPrefs.GetInt("1d" + num));
            PlayerPrefs.SetInt("q"+0, PlayerPrefs.GetInt("qd"+0));
        }
    }
    void Update()
    {
        if (ShowDialogue)
        {
            answers.Clear();
            for (int i = 0; i < Dialog.nodes[currentNode].answers.Length; i++)
            {
                // An answer shows when it names no quest or when that quest's saved value equals
                // needquestvalue; a missing key reads 0, so needquestvalue 0 matches unstarted
                // quests.
                if (Dialog.nodes[currentNode].answers[i].questname == null || Dialog.nodes[currentNode].answers[i].needquestvalue == PlayerPrefs.GetInt(Dialog.nodes[currentNode].answers[i].questname))
                {
                    answers.Add(Dialog.nodes[currentNode].answers[i]);
                }
            }
        }
        // Start restores these s copies when Najato: is 1 and the d copies below when Najato1: is
        // 1.
        if (CnControls.CnInputManager.GetButtonDown("Saves"))
        {
            PlayerPrefs.SetInt("Тайна лесникаs", PlayerPrefs.GetInt("Тайна лесника"));
            PlayerPrefs.SetInt("Странное убийствоs", PlayerPrefs.GetInt("Странное убийство"));
            PlayerPrefs.SetInt("arrays" + num, PlayerPrefs.GetInt("array" + num));
            PlayerPrefs.SetInt("s" + num, PlayerPrefs.GetInt("" + num));
            PlayerPrefs.SetInt("1s" + num, PlayerPrefs.GetInt("1" + num));
            PlayerPrefs.SetInt("qs"+0, PlayerPrefs.GetInt("q"+0));
        }
        if (CnControls.CnInputManager.GetButtonDown("Savesd"))
        {
            PlayerPrefs.SetInt("Тайна лесникаd", PlayerPrefs.GetInt("Тайна лесника"));
            PlayerPrefs.SetInt("Странное убийствоd", PlayerPrefs.GetInt("Странное убийство"));
            PlayerPrefs.SetInt("arrayd" + num, PlayerPrefs.GetInt("array" + num));
            PlayerPrefs.SetInt("d" + num, PlayerPrefs.GetInt("" + num));
            PlayerPrefs.SetInt("1d" + num, PlayerPrefs.GetInt("1" + num));
            PlayerPrefs.SetInt("qd"+0, PlayerPrefs.GetInt("q"+0));
        }
    }
    private void OnGUI()
    {
        if (ShowDialogue)
        {
            // Fonts scale with screen height: at 1080 px, labels use 60 and buttons 45.
            int tbheights = Screen.height / 18;
            int kbheights = Screen.height / 24;
            stylelab.fontSize = tbheights;
            styleknop.fontSize = kbheights;
            GUI.Box( new Rect((int)(Screen.width * 0.111f), (int)(Screen.height * 0.17f), (int)(Screen.width * 0.8f), (int)(Screen.height * 0.7f)), string.Empty, stylebox);

            // Resume: on node 0, a saved 1+num value of 8 jumps straight to node 8.
            if(PlayerPrefs.GetInt("1" + num) == 8 && currentNode == 0 && nod[1] > 0)
            {
            currentNode = PlayerPrefs.GetInt("1" + num);
            }

            // Reaching a node with needquestvalues 2 stores nod[1] under 1+num, which the jump
            // above later reads.
            if (Dialog.nodes[currentNode].needquestvalues == 2 && nod[1] > 0)
            {
                PlayerPrefs.SetInt("1" + num, nod[1]);
            }
            // Same pattern for key num: a saved 1 on node 0 jumps to node 1, and a node with
            // needquestvalues 1 stores nod[0].
            if (PlayerPrefs.GetInt("" + num) == 1 && currentNode == 0 && nod[0] > 0)
            {
                currentNode = PlayerPrefs.GetInt("" + num);
            }
            if (Dialog.nodes[currentNode].needquestvalues == 1 && nod[0] > 0)
            {
                PlayerPrefs.SetInt("" + num, nod[0]);
            }

            if (answers.Count > 0)
            {
                // When the first answer sets that literally named quest and array+num holds 2, the
                // answer is rewritten to value 2. The dialogue jumps to node 1, the flag clears
                // and the quest is saved as 2.
                if (answers[0].questvalue > 0)
                {
                    if (PlayerPrefs.GetInt("array" + num) == 2 && answers[0].questvalue != 2 && answers[0].questname == "Тайна лесника")
                    {
                        answers[0].questvalue = 2;
                        currentNode = 1;
                        PlayerPrefs.SetInt("array" + num, 0); 
                        PlayerPrefs.SetInt(answers[0].questname,answers[0].questvalue);
                    }
                    // Once that quest's first answer carries value 3, the first map marker is
                    // switched off and hidden.
                    if (answers[0].questvalue == 3 && answers[0].questname == "Тайна лесника")
                    {
                        maps[0].GetComponent<Miniicon>().active = false;
                        maps[0].SetActive(false);
                    }
                }
            }

            GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.207f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.25f)), Dialog.nodes[currentNode].NpcText, stylelab);

            for (int i = 0; i < answers.Count; i++)
            {
                // Buttons stack 9% of screen height apart starting 47.5% down; at 1000 px the
                // third begins at 475 + 180 = 655.
                if (GUI.Button(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.475f) + (int)(Screen.height * 0.09f * i), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.07f)), answers[i].text, styleknop))
                {
                    if (answers[i].questvalue > 0)
                    {
                        PlayerPrefs.SetInt(answers[i].questname, answers[i].questvalue);
                    }
                    // end is compared as the exact string true; any other value keeps the dialogue
                    // open.
                    if (answers[i].end == "true")
                    {
                        ShowDialogue = false;
                    }
                    if (answers[i].exp > 0)
                    {
                        player.GetComponent<gg_anim>().Exp += answers[i].exp;
                    }
                    // Sounds 1 and 2 play clip[0] and clip[1] at 70% volume; any other value plays
                    // nothing.
                    if (answers[i].sound == 1)
                    {
                       source.PlayOneShot(clip[0], 0.7F);
                    }
                    if (answers[i].sound == 2)
                    {
                        source.PlayOneShot(clip[1], 0.7F);
                    }
                    // This runs even for an ending answer, so currentNode already points at
                    // nextNode.
                    currentNode = answers[i].nextNode;
                }
            }
        }
    }
}
