using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps track of knights inside this trigger and stays enabled only while at least one is being
/// followed.
/// </summary>
public class glazaBandita_dlyadr : MonoBehaviour
{
    public int gons;


    public GameObject knight;

    public List<GameObject> kn = new List<GameObject>();

    public Transform knights;

    /// <summary>
    /// Starts disabled; a knight entering the trigger turns Update on.
    /// </summary>
    void Start()
    {
         GetComponent<glazaBandita_dlyadr>().enabled = false;
    }



    void Update()
    {

        if (kn.Count > 0)
        {
            for (int i = 0; i < kn.Count; i++)
            {
                // A knight whose Animator is off is dropped; when it was the target, the target is
                // cleared, and the script switches off once nobody is listed.
                if (kn[i].GetComponent<Animator>().enabled == false)
                {
                    if (kn[i] == knight)
                    {
                        knight = null;
                        gons = 0;
                    }
                    kn.Remove(kn[i--]);
                    if (kn.Count == 0)
                        GetComponent<glazaBandita_dlyadr>().enabled = false;
                }
            }
        }


        if (gons == 1&&kn.Count==0)
        {
            gons = 0;
            GetComponent<glazaBandita_dlyadr>().enabled = false;
        }


    }






    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Knight")
        {

            // The first knight in becomes the target; later ones are only added to kn.
            if (other.gameObject.CompareTag("Knight") && knight == null)
            {

                knight = other.gameObject;
                knights = other.gameObject.transform;
                gons = 1;

            }

            GetComponent<glazaBandita_dlyadr>().enabled = true;
            // A knight that enters twice without leaving is listed twice.
            kn.Add(other.gameObject);
        }


    }



    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Knight")
        {
            if (kn.Count > 0)
            {
                for (int i = 0; i < kn.Count; i++)
                {
                    if (kn[i] == (other.gameObject))
                    {
                        // When the target leaves, the first other knight listed takes over (the
                        // leaving one itself when it is alone; the target is then cleared below).
                        if (kn[i] == knight)
                        {
                            knight = kn[i == 0 && kn.Count > 1 ? 1 : 0];
                            knights = knight.transform;
                        }
                        kn.Remove(kn[i]);
                    }
                }
            }

            // With nobody left, the target is cleared and Update stops.
            if (kn.Count == 0)
            {
                gons = 0;
                knight = null;
                GetComponent<glazaBandita_dlyadr>().enabled = false;
            }
        }
    }


}
