/*
 * Runs a quest NPC: within 1.5 units of the player it shows nadp, and the "Podbor" button opens
 * its instantiatedialog. Dialogs, called from Update each frame, reads stage values from
 * PlayerPrefs to swap the foc markers, start timed monologues that OnGUI draws in one of two
 * languages, and run a death sequence.
 */
using UnityEngine;

public class Questman : MonoBehaviour {

    public GameObject player;
    public GameObject nadp;
    public int quest;
    public bool[] quests;
    public bool[] questss;
    public GameObject[] foc;
    public GUIStyle stylelab;
    public GUISkin GuiSkinObject;
    public string[] monologs;
    public string[] monologsan;
    public float[] scalea;
    public float[] scaleb;
    public float[] x;
    public float[] y;
    /// <summary>
    /// Seconds left for the current monologue; Dialogs counts it down and clears dialog at zero.
    /// </summary>
    float timer;
    /// <summary>
    /// One flag per monologue, so each one plays only once; only the first three entries are used.
    /// </summary>
    bool[] actions = new bool[100];
    /// <summary>
    /// Dialogs sets this only to 0, 1 or 2, so the monologue and layout arrays need at least three
    /// entries.
    /// </summary>
    int action;
    bool dialog;
    bool can;
    bool en;
    float die;
    bool dying;
    public GameObject[] objstodisable;

    // Use this for initialization
    void Start () {
	
        // A stored language other than 1 or 2 leaves en false, so monologs is used.
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            en = false;
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            en = true;
        }

	}
	
	// Update is called once per frame
	void Update () {

        if (Vector3.Distance(transform.position,player.transform.position) <= 1.5f && !can)
        {
            can = true;
            nadp.SetActive(true);
        }
        if (Vector3.Distance(transform.position, player.transform.position) > 1.5f && can)
        {
            can = false;
            nadp.SetActive(false);

            // Walking out of range closes an open dialogue.
            if (GetComponent<instantiatedialog>().ShowDialogue)
            {
                GetComponent<instantiatedialog>().ShowDialogue = false;
                GetComponent<instantiatedialog>().enabled = false;
            }
        }

        if (can && CnControls.CnInputManager.GetButtonDown("Podbor") && !GetComponent<instantiatedialog>().ShowDialogue)
        {
            GetComponent<instantiatedialog>().ShowDialogue = true;
            GetComponent<instantiatedialog>().enabled = true;
        }

        // Once "q0" is stored as 1, quests[0] stays true; nothing here sets it back.
        if (PlayerPrefs.GetInt("q" + 0) == 1)
        {
            quests[0] = true;
        }

        // Completes quest 1 once, guarded by questss[0]: it stores 2 under "array0" and moves the
        // marker from foc[0] to foc[1].
        if (quest == 1 && quests[0] && player.GetComponent<gg_anim>().mech == 1 && !questss[0] && PlayerPrefs.GetInt("Тайна лесника") == 1)
        {
            PlayerPrefs.SetInt("array" + 0, 2);
            questss[0] = true;
            foc[0].GetComponent<Miniicon>().active = false;
            foc[0].SetActive(false);
            foc[1].GetComponent<Miniicon>().active = true;
            foc[1].SetActive(true);
        }

        Dialogs();

    }

    void OnGUI()
    {

        if (dialog && !en)
        {
            // Font size scales with screen height (1080 / 18 = 60 px), and the rect uses screen
            // fractions, so x 0.1 on a 1920-wide screen starts at 192 px.
            int font = Screen.height / 18;
            stylelab.fontSize = font;
            GUI.Label(new Rect((int)(Screen.width * x[action]), (int)(Screen.height * y[action]), (int)(Screen.width * scalea[action]), (int)(Screen.height * scaleb[action])), monologs[action], stylelab);

        }

        if (dialog && en)
        {
            int font = Screen.height / 18;
            stylelab.fontSize = font;
            GUI.Label(new Rect((int)(Screen.width * x[action]), (int)(Screen.height * y[action]), (int)(Screen.width * scalea[action]), (int)(Screen.height * scaleb[action])), monologsan[action], stylelab);

        }

    }

    void Dialogs()
    {

        // While "Тайна лесника" is 1 and mech is not 1, foc[0] is reactivated every frame.
        if (PlayerPrefs.GetInt("Тайна лесника") == 1 && player.GetComponent<gg_anim>().mech != 1 && quest == 1)
        {
            foc[0].GetComponent<Miniicon>().active = true;
            foc[0].SetActive(true);
        }

        if (PlayerPrefs.GetInt("Странное убийство") == 1 && quest == 2)
        {
            foc[0].GetComponent<Miniicon>().active = true;
            foc[0].SetActive(true);
        }

        // The activeInHierarchy test makes this swap run only once, because the swap deactivates
        // the marker it tests; the value 3 and 5 branches work the same way.
        if (PlayerPrefs.GetInt("Странное убийство") == 2 && quest == 2 && foc[0].activeInHierarchy)
        {
            foc[0].GetComponent<Miniicon>().active = false;
            foc[0].SetActive(false);
            foc[1].GetComponent<Miniicon>().active = true;
            foc[1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("Странное убийство") == 3 && quest == 2 && foc[1].activeInHierarchy)
        {
            foc[1].GetComponent<Miniicon>().active = false;
            foc[1].SetActive(false);
            foc[2].GetComponent<Miniicon>().active = true;
            foc[2].SetActive(true);
            foc[3].GetComponent<Miniicon>().active = true;
            foc[3].SetActive(true);
        }

        // Value 4 only clears foc[2]'s active flag and hides its focuser; the object itself stays
        // enabled.
        if (PlayerPrefs.GetInt("Странное убийство") == 4 && quest == 2 && foc[2].activeInHierarchy)
        {
            foc[2].GetComponent<Miniicon>().active = false;
            foc[2].GetComponent<Miniicon>().focuser.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Странное убийство") == 5 && quest == 2 && foc[3].activeInHierarchy)
        {
            foc[2].GetComponent<Miniicon>().active = false;
            foc[2].GetComponent<Miniicon>().focuser.SetActive(false);
            foc[2].SetActive(false);
            foc[3].GetComponent<Miniicon>().active = false;
            foc[3].GetComponent<Miniicon>().focuser.SetActive(false);
            foc[3].SetActive(false);
            foc[1].GetComponent<Miniicon>().active = true;
            foc[1].SetActive(true);
        }

        // Value 7 starts the death once: dying blocks repeats, and the Animator check fails after
        // the NPC is disabled.
        if (PlayerPrefs.GetInt("Странное убийство") == 7 && quest == 2 && GetComponent<Animator>().enabled && !dying)
        {
            die = 1;
            player.GetComponent<Animator>().SetTrigger("Attack");
            GetComponent<Animator>().SetTrigger("Damage");
            dying = true;
        }

        // At value 1, each of quests[1] to quests[3] shows its monologue once. If several become
        // true in the same frame, the later branch sets action and timer last and wins.
        if (PlayerPrefs.GetInt("Странное убийство") == 1 && quests[1] && !actions[0] && quest == 2)
        {
            dialog = true;
            action = 0;
            timer = 8;
            actions[0] = true;
        }

        if (PlayerPrefs.GetInt("Странное убийство") == 1 && quests[2] && !actions[1] && quest == 2)
        {
            dialog = true;
            action = 1;
            timer = 8;
            actions[1] = true;
        }

        if (PlayerPrefs.GetInt("Странное убийство") == 1 && quests[3] && !actions[2] && quest == 2)
        {
            dialog = true;
            action = 2;
            timer = 6;
            actions[2] = true;
        }

        // With quests[4] set, value 3 or 4 jumps to 5, and the value 5 branch above handles it on
        // the next frame.
        if ((PlayerPrefs.GetInt("Странное убийство") == 3 && quests[4] && quest == 2) || (PlayerPrefs.GetInt("Странное убийство") == 4 && quests[4] && quest == 2))
        {
            PlayerPrefs.SetInt("Странное убийство", 5);
        }

        // The value moves from 1 to 2 once all three monologue flags hold; a monologue started
        // this frame keeps showing, because the timer does not depend on the value.
        if (PlayerPrefs.GetInt("Странное убийство") == 1 && quests[1] && quests[2] && quests[3] && quest == 2)
        {
            PlayerPrefs.SetInt("Странное убийство", 2);
        }

        if (dialog)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                dialog = false;
            }
        }

        // After die counts down from 1 (about one second), the controller, Animator, dialogue,
        // Questman and all markers are disabled.
        if (dying)
        {
            die -= Time.deltaTime;
            if (die <= 0)
            {
                GetComponent<CharacterController>().enabled = false;
                GetComponent<Animator>().enabled = false;
                GetComponent<Questman>().enabled = false;
                GetComponent<instantiatedialog>().enabled = false;

                for (int z = 0; z < objstodisable.Length; z++)
                {
                    objstodisable[z].SetActive(false);
                }

                for (int z = 0; z < foc.Length; z++)
                {
                    foc[z].GetComponent<Miniicon>().active = false;
                    foc[z].SetActive(false);
                }
            }
        }

    }

}
