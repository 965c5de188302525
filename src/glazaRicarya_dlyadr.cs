using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps track of bandits inside this trigger and stays enabled only while at least one is being
/// followed.
/// </summary>
public class glazaRicarya_dlyadr : MonoBehaviour
{
    public int gons;


    public GameObject bandit;

    public List<GameObject> kn = new List<GameObject>();

    public Transform bandits;

    /// <summary>
    /// Starts disabled; a bandit entering the trigger turns Update on.
    /// </summary>
    void Start()
    {
         GetComponent<glazaRicarya_dlyadr>().enabled = false;
    }



    void Update()
    {

        if (kn.Count > 0)
        {
            for (int i = 0; i < kn.Count; i++)
            {
                // A bandit whose Animator is off is dropped; when it was the target, the target is
                // cleared, and the script switches off once nobody is listed.
                if (kn[i].GetComponent<Animator>().enabled == false)
                {
                    if (kn[i] == bandit)
                    {
                        bandit = null;
                        gons = 0;
                    }
                    kn.Remove(kn[i--]);
                    if (kn.Count == 0)
                        GetComponent<glazaRicarya_dlyadr>().enabled = false;
                }
            }
        }


        // This branch switches off the Glaza_vseh component on the same object, not this script.
        if (gons == 1&&kn.Count==0)
        {
            gons = 0;
            GetComponent<Glaza_vseh>().enabled = false;
        }


    }






    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bandit")
        {

            // The first bandit in becomes the target; later ones are only added to kn.
            if (other.gameObject.CompareTag("Bandit") && bandit == null)
            {

                bandit = other.gameObject;
                bandits = other.gameObject.transform;
                gons = 1;

            }

            GetComponent<glazaRicarya_dlyadr>().enabled = true;
            kn.Add(other.gameObject);
        }


    }



    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Bandit")
        {
            if (kn.Count > 0)
            {
                for (int i = 0; i < kn.Count; i++)
                {
                    if (kn[i] == (other.gameObject))
                    {
                        // When the target leaves, the first other bandit listed takes over (the
                        // leaving one itself when it is alone; the target is then cleared below).
                        if (kn[i] == bandit)
                        {
                            bandit = kn[i == 0 && kn.Count > 1 ? 1 : 0];
                            bandits = bandit.transform;
                        }
                        kn.Remove(kn[i]);
                    }
                }
            }

            // With nobody left, the target is cleared and Update stops.
            if (kn.Count == 0)
            {
                gons = 0;
                bandit = null;
                GetComponent<glazaRicarya_dlyadr>().enabled = false;
            }
        }
    }


}
