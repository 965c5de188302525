/*
 * Every frame, this switches the owner-only parts of a networked player object on or off. On
 * copies this client does not own, it disables the listed components and objects and hides the UI.
 * It also turns off root motion, enables or disables the Animator and CharacterController from the
 * gg_anims HP, and moves the object to layer 9. On the owning copy it re-enables all of these and,
 * once, hides the scene object named "Cameras". OnDestroy later restores that object and destroys
 * `other`.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GG : NetworkBehaviour {


    [SerializeField]private Behaviour[] componentsToDisable;
    public GameObject[] todis;
    public GameObject player, other, s, ss, canvas;

    private GameObject cam;
    /// <summary>
    /// Limits the "Cameras" lookup to the first local frame. GameObject.Find only sees active
    /// objects, so a later search would miss the hidden object, and `cam` would no longer reference
    /// it for OnDestroy.
    /// </summary>
    private bool was;

    // Use this for initialization
    void Start () {
        gameObject.name = "GGs";
      
    }
  

    // Update is called once per frame
    void Update () {
        // The ownership check runs every Update, so these settings are applied again each frame,
        // not once at spawn.
        if (!isLocalPlayer)
        {

            for (int i = 0; i < componentsToDisable.Length; i++)
            {
                componentsToDisable[i].enabled = false;
            }

            for (int i = 0; i < todis.Length; i++)
            {
                todis[i].SetActive(false);
            }

            s.SetActive(false);
            ss.SetActive(false);
            canvas.SetActive(false);
            GetComponent<Animator>().applyRootMotion = false;
           
            // The two HP tests cover every value, so exactly one branch runs: above 0 both
            // components are on, and at 0 or below both are off.
            if (player.GetComponent<gg_anims>().HP > 0)
            {
                GetComponent<Animator>().enabled = true;
                GetComponent<CharacterController>().enabled = true; 
            }
            if (player.GetComponent<gg_anims>().HP <= 0)
            {
                GetComponent<Animator>().enabled = false;
                GetComponent<CharacterController>().enabled = false;
               
            }
            gameObject.layer = 9;
        }
        if (isLocalPlayer)
        {
            if (!was)
            {
                cam = GameObject.Find("Cameras");
                if (cam != null)
                {
                    cam.gameObject.SetActive(false);
                }
                was = true;
                
            }
            s.SetActive(true);
            ss.SetActive(true);
            for (int i = 0; i < componentsToDisable.Length; i++)
            {
                componentsToDisable[i].enabled = true;
            }

            for (int i = 0; i < todis.Length; i++)
            {
                todis[i].SetActive(true);
            }
            canvas.SetActive(true);
        }

        player.GetComponent<gg_anims>().mp = true;
        // Once detached, `other` is no longer destroyed along with this object, which is why
        // OnDestroy destroys it explicitly.
        other.transform.parent = null;
    }

    void OnDestroy()
    {
        Destroy(other);
        if (cam != null)
        {
            cam.gameObject.SetActive(true);
        }
    }

}
