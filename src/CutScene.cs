/*
 * Runs a scripted sequence on this camera when "Start:" reads 0. The camera moves between marker
 * objects while the player character walks to a point, releases things[0] to physics and turns,
 * with timed subtitles on top. Start resolves the start flag, language and far clip distance, then
 * either prepares the scene or switches the sequence off. Update advances three pieces of state: a
 * chain of four timers in tims/timss, a camera stage act and a player stage actp. act is also
 * stepped by this object's trigger and actp by Detectplayer. At the end the camera returns to its
 * parent and the component disables itself.
 */
using UnityEngine;

public class CutScene : MonoBehaviour
{

    public GameObject pap;
    public GameObject[] puti;
    public GameObject[] putipl;
    public Quaternion[] putir;
    public Quaternion[] putirpl;
    public GameObject[] things;
    public GameObject[] cutscen;
    /// <summary>
    /// Only 0 runs the sequence; any other value skips the setup in Start and all of Update.
    /// </summary>
    public int num;

    public int act;
    public int actp;
    public bool ye;
    bool plvst;
    public GameObject player;
    public float high;
    public GameObject[] UI;
    public GUIStyle stylelab;
    public GUISkin GuiSkinObject;
    /// <summary>
    /// Four countdowns in seconds, run one after another. Each timss flag turns true when its timer
    /// reaches 0, which starts the next timer. Both arrays need at least four entries.
    /// </summary>
    public float[] tims;
    public bool[] timss;
    Transform parent;
    bool rus;


    // Use this for initialization
    void Start()
    {
        // The key is rebuilt on every run. It is cleared, then copied from "Start1:" or "Start2:"
        // when the matching Najato flag is 1; the second copy wins if both flags are set. If
        // neither copies, it reads 0 and the sequence plays.
        PlayerPrefs.DeleteKey("Start:");
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            PlayerPrefs.SetInt("Start:", PlayerPrefs.GetInt("Start1:"));
        }

        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            PlayerPrefs.SetInt("Start:", PlayerPrefs.GetInt("Start2:"));
        }

        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            rus = true;
        }

        else
        {
            rus = false;
        }

        if (num == 0)
        {
            if (PlayerPrefs.GetInt("Start:") == 0)
            {

                ye = true;
                for (int i = 0; i < UI.Length; i++)
                {
                    UI[i].SetActive(false);

                }

                // The camera is detached so it moves in world space, and parent is kept for
                // reattaching it at the end.
                parent = transform.parent;
                gameObject.transform.parent = null;
                pap.SetActive(false);

            }
            else
            {
                 
                for (int i = 0; i < puti.Length; i++)
                {
                    puti[i].SetActive(false);
                }

                for (int i = 0; i < putipl.Length; i++)
                {
                    putipl[i].SetActive(false);
                }

                GetComponent<CutScene>().enabled = false;
                cutscen[0].SetActive(false);


            }
        }

        // load graphic settings 
        if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            // All six levels use the same rule, far plane = "Dist:" × 100, so 5 gives 500. A level
            // outside 0–5 keeps the camera's own value.
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 4)
        {
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }
        if (PlayerPrefs.GetInt("Grafika:") == 5)
        {
            gameObject.GetComponent<Camera>().farClipPlane = PlayerPrefs.GetFloat("Dist:") * 100;
        }

    }
    /// <summary>
    /// timer holds the camera at puti[2] for 5 seconds in act 2. tim is the 1 second pause before
    /// the sequence ends in actp 1.
    /// </summary>
    float timer = 5f;
    float tim = 1f;
    // Update is called once per frame
    void Update()
    {

        if (num == 0)
        {
            if (ye)
            {
                if (!timss[0])
                {
                    tims[0] -= Time.deltaTime;
                    if (tims[0] <= 0)
                    {
                        timss[0] = true;
                    }
                }
                if (timss[0] && !timss[1])
                {
                    tims[1] -= Time.deltaTime;
                    if (tims[1] <= 0)
                    {
                        timss[1] = true;
                    }
                }
                if (timss[1] && !timss[2])
                {
                    tims[2] -= Time.deltaTime;
                    if (tims[2] <= 0)
                    {
                        timss[2] = true;
                    }
                }

                if (timss[2] && !timss[3])
                {
                    tims[3] -= Time.deltaTime;
                    if (tims[3] <= 0)
                    {
                        timss[3] = true;
                    }
                }

                // The act checks are separate ifs, so act 0 snaps the camera to puti[0] and act 1
                // starts moving it on the same frame.
                if (act == 0)
                {
                    player.GetComponent<gg_anim>().enabled = false;
                    transform.position = puti[0].transform.position;
                    transform.rotation = putir[0];
                    act++;
                }
                if (act == 1)
                {

                    // Slerp with t = deltaTime / 3.2 covers about 0.5% of the remaining distance
                    // per frame at 60 fps. The camera eases toward puti[1] without reaching it,
                    // and act moves on only when it enters the "Puti" trigger.
                    transform.position = Vector3.Slerp(transform.position, puti[1].transform.position, Time.deltaTime / 3.2f);
                    transform.LookAt(player.transform);

                }
                if (act == 2)
                {

                    // After 5 seconds act becomes 3, which no branch handles, so the camera stays
                    // at puti[2].
                    timer -= Time.deltaTime;
                    if (timer <= 0)
                    {
                        act++;
                    }
                    transform.position = puti[2].transform.position;
                    transform.LookAt(player.transform);
                }
                if (timss[2])
                

                    {
                        // The Run trigger is set again every frame once the third timer has run
                        // out.
                        player.GetComponent<Animator>().SetTrigger("Run");
                    }

                    // This block is not inside the timss[2] check above, so it runs from the first
                    // frame. Detectplayer advances actp when the player enters its trigger.
                    if (actp == 0)
                {
                    if (!things[0].activeInHierarchy)
                    {
                        things[0].SetActive(true);
                    }

                    // plvst limits the move to putipl[0], at height high, to the first frame.
                    if (!plvst)
                    {
                        player.transform.position = new Vector3(putipl[0].transform.position.x, high, putipl[0].transform.position.z);

                    }

                    plvst = true;

                    player.GetComponent<Animator>().SetFloat("Speed", 1f, 0.1f, Time.deltaTime);
                    // The heading to putipl[1] is taken in the horizontal plane. Within 0.1 units,
                    // the return leaves Update for this frame without turning.
                    Vector3 pos = putipl[1].transform.position - player.transform.position;
                    pos.y = 0f;
                    if (pos.magnitude < 0.1)
                        return;
                    player.transform.rotation = Quaternion.LookRotation(pos);

                }

                if (actp == 1)
                {
                    player.GetComponent<Animator>().SetTrigger("Idle");
                    player.GetComponent<Animator>().SetFloat("Speed", 0f, 0f, Time.deltaTime);
                    // things[0] is unparented, moved to layer 10 and made non-kinematic so physics
                    // takes it over. These lines repeat every frame of this stage.
                    things[0].transform.parent = null;
                    things[0].layer = 10;
                    things[0].GetComponent<Rigidbody>().isKinematic = false;

                    Vector3 pos = putipl[2].transform.position - player.transform.position;
                    pos.y = 0f;
                    // This return also skips the countdown below, so tim only runs while the
                    // player is more than 0.1 units from putipl[2] horizontally.
                    if (pos.magnitude < 0.1)
                        return;
                    player.transform.rotation = Quaternion.Slerp(player.transform.rotation, Quaternion.LookRotation(pos), Time.deltaTime * 4);

                    tim -= Time.deltaTime;
                    if (tim <= 0)
                    {
                        player.GetComponent<gg_anim>().enabled = true;
                        for (int i = 0; i < puti.Length; i++)
                        {
                            puti[i].SetActive(false);
                        }

                        for (int i = 0; i < putipl.Length; i++)
                        {
                            putipl[i].SetActive(false);
                        }

                        for (int i = 0; i < UI.Length; i++)
                        {
                            UI[i].SetActive(true);

                        }
                        pap.SetActive(true);
                        // Reattaches the camera to the saved parent at local (0, 0, -3.3434) and
                        // sets "Start:" to 1. The next Start clears that key again before reading
                        // it.
                        transform.parent = parent;
                        transform.localPosition = new Vector3(0f, 0f, -3.3434f);
                        transform.localRotation = Quaternion.identity;
                        PlayerPrefs.SetInt("Start:", 1);
                        GetComponent<CutScene>().enabled = false;
                        cutscen[0].SetActive(false);
                    }




                }
            }
        }

    }

    /// <summary>
    /// Each hit by a collider named "Puti" steps act, taking the camera from the move toward
    /// puti[1] (1) to the hold at puti[2] (2). A hit in any other stage also counts.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Puti")
        {
            act++;
        }

    }

    void OnGUI()
    {

        // Subtitles follow the timer chain. Line one shows while only timss[0] is set, line two
        // after timss[1], and line three from timss[2] until timss[3] ends them all. The font is
        // an eighteenth of the screen height, 60 at 1080 rows.
        if (!timss[3])
        {

            if (timss[0] && !timss[1] && rus)
            {
                int size4 = (Screen.height / 18);

                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Лучезар: Что здесь произошло?", stylelab);

            }

            if (timss[1] && !timss[2] && rus)
            {
                int size4 = (Screen.height / 18);
                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Лучезар: О, нет!", stylelab);

            }

            if (timss[2] && rus)
            {
                int size4 = (Screen.height / 18);
                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Лучезар: Мужик! Сейчас помогу.", stylelab);

            }

            if (timss[0] && !timss[1] && !rus)
            {
                int size4 = (Screen.height / 18);

                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Luchesar: What happened here?", stylelab);

            }

            if (timss[1] && !timss[2] && !rus)
            {
                int size4 = (Screen.height / 18);
                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Luchesar: Oh, no!", stylelab);

            }

            if (timss[2] && !rus)
            {
                int size4 = (Screen.height / 18);
                stylelab.fontSize = size4;
                GUI.Label(new Rect((int)(Screen.width * 0.209f), (int)(Screen.height * 0.82f), (int)(Screen.width * 0.6f), (int)(Screen.height * 0.09f)), "Luchesar: Man! Let me help you.", stylelab);

            }
        }

    }
}
