/*
 * Handles picking up one item. While a player is in the trigger, a ray toward the item sets
 * gg_anim.podborpredm. Once the public can flag is set and the inventory has a free slot, the item
 * adds itself to gg_anim.list and starts the podor countdown. When podor runs out it hides the
 * model, shows objec, sets the player's fakel or mech and marks vza; then pdb hides objec and tms
 * plays a voice clip. The save buttons write vza and Start reads it back, so a saved pickup stays
 * hidden on reload.
 */
using UnityEngine;

public class podobr_mech : MonoBehaviour {

    //podor - время до скрытия модели после подбора.
    public float podor = 0.8f;
    public GameObject Model;
    public GameObject icon;
    public GameObject player;
    //pdb - время показа объекта после подбора.
    public float pdb = 0.8f;
    public bool can;
    public string Prefab;
    public string Icon;
    /// <summary>
    /// aga and ne are both 1 only from pickup until the podor countdown ends. pod becomes 1 at
    /// pickup and stops the raycast, and nothing here resets it.
    /// </summary>
    private int aga, pod, ne;
    public int nomerobj;

    //Включает меч.
    public bool mech;

    //id объекта (-1 равно пусто).
    public int id = -1;

    private bool vr;
    public GameObject objec;

    //Голосовые саунды, (секунда для 1 таймера).
    private bool tmss;
    public float tms = 0.5f;

    //Какая реплика.
    public int vza;

    //bool места подбора.
    private bool inar;

    void Start()
    {
        // If Najato1: is 1, the Vzas: keys are read. Otherwise the Vza: keys are read, but only if
        // Najato: is 1. A missing key reads as 0, so with neither flag set nothing is hidden.
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            if (PlayerPrefs.GetInt("Vzas:" + nomerobj) == 1)
            {
                Model.SetActive(false);
                vza = 1;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Najato:") == 1)
            {
                if (PlayerPrefs.GetInt("Vza:" + nomerobj) == 1)
                {
                    Model.SetActive(false);
                    vza = 1;
                }
            }
        }


    }


	void Update ()
    {

        // Each save button writes vza under one of the two key families that Start reads, so every
        // object keeps one flag per save slot.
        if (CnControls.CnInputManager.GetButtonDown("Saves"))
        {
            PlayerPrefs.SetInt("Vza:" + nomerobj, vza);
        }
        if (CnControls.CnInputManager.GetButtonDown("Savesd"))
        {
            PlayerPrefs.SetInt("Vzas:" + nomerobj, vza);
        }

        if (inar)
        {
            // Free slot test: the first child of Invent must have more children than list has
            // entries, so list grows at most to that child count.
            if (player.GetComponent<gg_anim>().Invent.transform.GetChild(0).childCount > player.GetComponent<gg_anim>().list.Count)
            {
                RaycastHit hit;
                float fs = Vector3.Distance(transform.position, player.transform.position);
                // The whole condition passes whenever players is true. Then podborpredm is set on
                // every frame the ray's first hit carries one of the listed tags.
                if (player.GetComponent<player>().players || (player.tag == "Player" && CnControls.CnInputManager.GetButtonDown("Podbor") && player.GetComponent<player>().players))
                {
                    if (pod == 0 && Physics.Raycast(player.transform.position + transform.up, transform.position - player.transform.position - transform.up, out hit, fs))
                    {
                        if (hit.collider.tag == "sword_podbor" || hit.collider.tag == "Player" || hit.collider.tag == "Krov" || hit.collider.tag == "Water" || hit.collider.tag == "Leviy" || hit.collider.tag == "DCT" || hit.collider.tag == "Zonavih" || hit.collider.tag == "Sand" || hit.collider.tag == "Ruka" || hit.collider.tag == "Rukaprikrep" || hit.collider.tag == "Water1" || hit.collider.tag == "Grass" || hit.collider.tag == "Перепрыг")
                        {
                            player.GetComponent<gg_anim>().podborpredm = true;
                        }
                    }
                }
            }
        }
        if (can)
        {
            if (player.GetComponent<gg_anim>().Invent.transform.GetChild(0).childCount > player.GetComponent<gg_anim>().list.Count)
            {
         
                // An item at least 0.7 above the player, or a pickup while crouching, cuts both
                // timers to 0.4 s from the default 0.8.
                if (transform.position.y - player.transform.position.y >= 0.7f || player.GetComponent<gg_anim>().curentState.IsName("Crouch"))
                {
                    podor = 0.4f;
                    pdb = 0.4f;
                }
                aga = 1;
                pod = 1;
                ne = 1;
                player.GetComponent<gg_anim>().targets = Model.transform;
                player.GetComponent<gg_anim>().Ruka = 0;
                icon.SetActive(false);
                GetComponent<BoxCollider>().enabled = false;
                player.GetComponent<gg_anim>().list.Add(GetComponent<podobr_mech>());
                can = false;
            }
        }
        if (vr)
        {
            pdb -= Time.deltaTime;
            if (pdb <= 0)
            {
                objec.SetActive(false);
                vr = false;
            }
        }
        if (tmss)
        {
     
            tms -= Time.deltaTime;
            if (tms <= 0)
            {
                tmss = false;
                tms = 0.5f;
                player.GetComponent<gg_anim>().source.GetComponent<AudioSource>().PlayOneShot(player.GetComponent<gg_anim>().audio[12], 0.3f);
            }
        }
        if (aga == 1 && ne == 1)
        {
            // Worked timing with the defaults: the model vanishes 0.8 s after pickup and objec
            // shows until 1.6 s, with the voice clip at 1.3 s. With the 0.4 values these times
            // become 0.4, 0.8 and 0.9 s.
            podor -= Time.deltaTime;
            if (podor <= 0)
            {
                Model.GetComponent<MeshRenderer>().enabled = false;
                Model.GetComponent<BoxCollider>().enabled = false;
                ne = 0;
                player.GetComponent<gg_anim>().Soobschenie.SetActive(false);
                player.GetComponent<gg_anim>().Ruka = -1;
                objec.SetActive(true);

                // Only nomerobj 2 sets fakel. For mech items, the player's mech field gets
                // nomerobj itself.
                if (nomerobj == 2)
                {
                    player.GetComponent<gg_anim>().fakel = 1;
                }
                if (mech)
                {
                    player.GetComponent<gg_anim>().mech = nomerobj;
                }

                tmss = true;
                vr = true;
                aga = 0;
                vza = 1;
            }
        }
    }
    /// <summary>
    /// Keeps the entering Player in player. Update reads that field as soon as inar or can is true,
    /// so it must be set by then.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            player = other.gameObject;
            inar = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            inar = false;
        }
    }
}
