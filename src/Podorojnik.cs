/*
 * Runs a pickup whose Model hides shortly after the player takes it and reappears after a
 * countdown, and saves and restores that state in PlayerPrefs under two key sets suffixed with
 * num. The trigger callbacks record the player object and whether it is inside the trigger. Update
 * starts a pickup when the public sobrin flag is set, hides the model after podor seconds, plays
 * two sounds through the player's animation script and counts time down to the regrow. The player
 * is driven through gg_anims when it carries one and through gg_anim otherwise.
 */
using UnityEngine;

public class Podorojnik : MonoBehaviour {
    /// <summary>
    /// Regrow countdown in seconds; it ticks only while aga is 1.
    /// </summary>
    public float time = 600;
    /// <summary>
    /// Hide delay after a pickup; it is lowered to 0.4 for one pickup and reset to 0.8 when the
    /// model hides.
    /// </summary>
    public float podor = 0.8f;
    private float tms = 0.5f;
    public GameObject Model;
    private int aga;
    /// <summary>
    /// 1 from pickup until regrow; it blocks another pickup and, when loaded as 1, keeps the model
    /// hidden.
    /// </summary>
    public int pod;
    public int ne;
    private bool tmss;
    public bool sobrin;
    public int num;
    private GameObject player;
    private bool ison;
    public bool train;
	void Start () {
        // GetFloat returns 0 for a missing key, so a num with no save reads time 0 and takes the
        // reset branch. If both Najato flags are 1, the second block runs last and its values win.
        if(PlayerPrefs.GetInt("Najato:") == 1)
        {
            aga = PlayerPrefs.GetInt("Agap:" + num);
            pod = PlayerPrefs.GetInt("Podp:" + num);
            time = PlayerPrefs.GetFloat("Timep:" + num);
            if(time <= 0)
            {
                Model.SetActive(true);
                time = 600;
                aga = 0;
                pod = 0;
            }
            else if(pod == 1)
            {
                Model.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            aga = PlayerPrefs.GetInt("Agap1:" + num);
            pod = PlayerPrefs.GetInt("Podp1:" + num);
            time = PlayerPrefs.GetFloat("Timep1:" + num);
            if (time <= 0)
            {
                Model.SetActive(true);
                time = 600;
                aga = 0;
                pod = 0;
            }
            else if (pod == 1)
            {
                Model.SetActive(false);
            }
        }
    }
	
	void Update () {
        // Comparing a component with false uses Unity's object-to-bool null check, so this branch
        // is for players without gg_anims; the twin branch below drives gg_anims. Nothing runs
        // until OnTriggerEnter has set player.
        if (player != null && player.GetComponent<gg_anims>() == false)
        {
            // Clearing sobrin makes one request start one pickup, and pod == 0 refuses another
            // until the regrow.
            if (sobrin == true && player.tag  == "Player" && ison == true && pod == 0)
            {
                // Example: with the object at y 2.0 and the player at 1.2, the difference is 0.8 ≥
                // 0.7, so the model hides after 0.4 s instead of 0.8.
                if (transform.position.y - player.transform.position.y >= 0.7f || player.GetComponent<gg_anim>().curentState.IsName("Crouch") == true)
                {
                    podor = 0.4f;
                }
                aga = 1;
                pod = 1;
                ne = 1;
                player.GetComponent<gg_anim>().targets = Model.transform;
                player.GetComponent<gg_anim>().Ruka = 1;
                sobrin = false;
            }

            if (tmss == true)
            {
                tms -= Time.deltaTime;
                if (tms <= 0)
                {
                    tmss = false;
                    tms = 0.5f;
                    player.GetComponent<gg_anim>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anim>().audio[12], 0.30F);
                }
            }

            // time ticks from the pickup frame, so with defaults the model hides at 0.8 s and
            // returns 600 s after the pickup; the second sound follows 0.5 s after hiding through
            // tms.
            if (aga == 1)
            {
                
                if (ne == 1)
                {
                    podor -= Time.deltaTime;
                    if (podor <= 0)
                    {
                        player.GetComponent<gg_anim>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anim>().audio[13], 0.30F);
                        Model.SetActive(false);
                        ne = 0;
                        podor = 0.8f;
                        tmss = true;
                        player.GetComponent<gg_anim>().targets = null;
                        player.GetComponent<gg_anim>().Ruka = -1;
                    }
                }
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    Model.SetActive(true);
                    // Training mode regrows after 2 s; the gg_anims branch always uses 600.
                    if(train == false)
                    {
                        time = 600;
                    }
                    if(train == true)
                    {
                        time = 2;
                    }
                    aga = 0;
                    pod = 0;
                }
            }

            // podor, ne and the sound timers are not saved, so a save taken mid-pickup restores
            // only aga, pod and time.
            if (CnControls.CnInputManager.GetButtonDown("Saves") == true)
            {
                PlayerPrefs.SetInt("Agap:" + num, aga);
                PlayerPrefs.SetInt("Podp:" + num, pod);
                PlayerPrefs.SetFloat("Timep:" + num, time);
                PlayerPrefs.Save();
            }

            // Writes the slot that Start reads when Najato1: is 1.
            if (CnControls.CnInputManager.GetButtonDown("Savesd") == true)
            {
                int nopotion1 = aga;
                int nopotion2 = pod;
                float nopotion3 = time;
                PlayerPrefs.SetInt("Agap1:" + num, nopotion1);
                PlayerPrefs.SetInt("Podp1:" + num, nopotion2);
                PlayerPrefs.SetFloat("Timep1:" + num, nopotion3);
                PlayerPrefs.Save();
            }
        }

        if (player != null && player.GetComponent<gg_anims>() == true)
        {
            if (sobrin == true && player.tag == "Player" && ison == true && pod == 0)
            {
                if (transform.position.y - player.transform.position.y >= 0.7f || player.GetComponent<gg_anims>().curentState.IsName("Crouch") == true)
                {
                    podor = 0.4f;
                }
                aga = 1;
                pod = 1;
                ne = 1;
                player.GetComponent<gg_anims>().targets = Model.transform;
                player.GetComponent<gg_anims>().Ruka = 1;
                sobrin = false;
            }

            if (tmss == true)
            {
                tms -= Time.deltaTime;
                if (tms <= 0)
                {
                    tmss = false;
                    tms = 0.5f;
                    player.GetComponent<gg_anims>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anims>().audio[12], 0.30F);
                }
            }

            if (aga == 1)
            {

                if (ne == 1)
                {
                    podor -= Time.deltaTime;
                    if (podor <= 0)
                    {
                        player.GetComponent<gg_anims>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anims>().audio[13], 0.30F);
                        Model.SetActive(false);
                        ne = 0;
                        podor = 0.8f;
                        tmss = true;
                        player.GetComponent<gg_anims>().targets = null;
                        player.GetComponent<gg_anims>().Ruka = -1;
                    }
                }
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    Model.SetActive(true);
                    time = 600;
                    aga = 0;
                    pod = 0;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Player")
        {
            ison = true;
            player = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player")
        {
            // player keeps its reference after exit, so running timers continue; only a new pickup
            // needs ison.
            ison = false;
        }
    }
}
