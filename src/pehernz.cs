/*
 * While the object named and tagged MainCamera is inside this trigger, sv is active, sol's Light
 * is off and its Changehoursofday.moj is true; leaving reverses all three.
 */
using UnityEngine;

public class pehernz : MonoBehaviour
{
    public GameObject sv;
    public GameObject sol;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MainCamera"&&other.gameObject.name=="MainCamera")
        {

            sv.SetActive(true);
            sol.GetComponent<Changehoursofday>().moj = true;
            sol.GetComponent<Light>().enabled = false;

        }
    }


    /// <summary>
    /// Re-applies the entry setup whenever sv has been deactivated while the camera is still
    /// inside.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "MainCamera" && sv.activeInHierarchy == false && other.gameObject.name == "MainCamera")
        {

            sv.SetActive(true);
            sol.GetComponent<Changehoursofday>().moj = true;
            sol.GetComponent<Light>().enabled = false;

        }

    }


    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "MainCamera"&&other.gameObject.name == "MainCamera")
        {

            sv.SetActive(false);
            sol.GetComponent<Light>().enabled = true;
            sol.GetComponent<Changehoursofday>().moj = false;
        }
    }
}
