/*
 * Restores one character's saved state at scene start and writes it on request, using PlayerPrefs
 * keys built from a field name, a slot letter and the character's II_LUCHNIK id. Start reads slot
 * "r" when "Najato:" is 1 and slot "g" when "Najato1:" is 1. Both can run, and then slot "g"
 * overwrites what slot "r" set. Update writes slot "r" on the "Saves" button and slot "g" on
 * "Savesd", then flushes to disk. Menu sets the two flags when a save slot is chosen, so the keys
 * written here must match the ones read in Start.
 */
using UnityEngine;
using UnityEngine.AI;
using CnControls;
using Digger.Modules.Core.Sources;
using LowPolyWater;

public class Luchnik : MonoBehaviour
{
    /// <summary>
    /// The character whose state is restored and saved; it must carry both a NavMeshAgent and an
    /// II_LUCHNIK component.
    /// </summary>
    public GameObject ob;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            // The agent is off while position and rotation are overwritten below and is turned
            // back on at the end, so the transform is set directly rather than through an active
            // agent.
            ob.GetComponent<NavMeshAgent>().enabled = false;
            // A mertv equal to the character's own id marks it as dead; the check at the end of
            // this block then hides the object.
            ob.GetComponent<II_LUCHNIK>().mertv = PlayerPrefs.GetInt("Mertvr" + ob.GetComponent<II_LUCHNIK>().id);
            // The flag is stored as 1 or 0; any other stored value leaves neytral as it was.
            if (PlayerPrefs.GetInt("Neytralr" + ob.GetComponent<II_LUCHNIK>().id) == 1)
            {
                ob.GetComponent<II_LUCHNIK>().neytral = true;
            }
            if (PlayerPrefs.GetInt("Neytralr" + ob.GetComponent<II_LUCHNIK>().id) == 0)
            {
                ob.GetComponent<II_LUCHNIK>().neytral = false;
            }
            // Only characters with more than one path store a path index. Example: a stored index
            // of 2 turns pat[0] off and pat[2] on, while an index of 0 turns pat[0] off and
            // straight back on. The stored index must be below pat.Length.
            if (ob.GetComponent<II_LUCHNIK>().pat.Length > 1)
            {
                ob.GetComponent<II_LUCHNIK>().pat[0].gameObject.SetActive(false);
                ob.GetComponent<II_LUCHNIK>().puti = PlayerPrefs.GetInt("Putr" + ob.GetComponent<II_LUCHNIK>().id);
                ob.GetComponent<II_LUCHNIK>().pat[ob.GetComponent<II_LUCHNIK>().puti].gameObject.SetActive(true);
            }
            ob.GetComponent<II_LUCHNIK>().Vinos = PlayerPrefs.GetFloat("Vinosr" + ob.GetComponent<II_LUCHNIK>().id);
            ob.GetComponent<II_LUCHNIK>().HP = PlayerPrefs.GetFloat("HPr" + ob.GetComponent<II_LUCHNIK>().id);
            // Position and rotation each come from three separate float keys; rotation is stored
            // as Euler angles in degrees.
            ob.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXr" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("PositionYr" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("PositionZr" + ob.GetComponent<II_LUCHNIK>().id));
            ob.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXr" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("RotationYr" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("RotationZr" + ob.GetComponent<II_LUCHNIK>().id));
            // Example: id 3 saved while inactive wrote 3 to "Mertvr3", so mertv reads back as 3
            // and the character is deactivated.
            if (ob.GetComponent<II_LUCHNIK>().mertv == ob.GetComponent<II_LUCHNIK>().id)
            {
                ob.SetActive(false);
            }
            ob.GetComponent<NavMeshAgent>().enabled = true;
        }
        // Same restore as above for slot "g"; if both flags are 1, these values replace the ones
        // just read from slot "r".
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            ob.GetComponent<NavMeshAgent>().enabled = false;
            ob.GetComponent<II_LUCHNIK>().mertv = PlayerPrefs.GetInt("Mertvg" + ob.GetComponent<II_LUCHNIK>().id);
            if (PlayerPrefs.GetInt("Neytralg" + ob.GetComponent<II_LUCHNIK>().id) == 1)
            {
                ob.GetComponent<II_LUCHNIK>().neytral = true;
            }
            if (PlayerPrefs.GetInt("Neytralg" + ob.GetComponent<II_LUCHNIK>().id) == 0)
            {
                ob.GetComponent<II_LUCHNIK>().neytral = false;
            }
            if (ob.GetComponent<II_LUCHNIK>().pat.Length > 1)
            {
                ob.GetComponent<II_LUCHNIK>().pat[0].gameObject.SetActive(false);
                ob.GetComponent<II_LUCHNIK>().puti = PlayerPrefs.GetInt("Putg" + ob.GetComponent<II_LUCHNIK>().id);
                ob.GetComponent<II_LUCHNIK>().pat[ob.GetComponent<II_LUCHNIK>().puti].gameObject.SetActive(true);
            }
            ob.GetComponent<II_LUCHNIK>().Vinos = PlayerPrefs.GetFloat("Vinosg" + ob.GetComponent<II_LUCHNIK>().id);
            ob.GetComponent<II_LUCHNIK>().HP = PlayerPrefs.GetFloat("HPg" + ob.GetComponent<II_LUCHNIK>().id);
            ob.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXg" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("PositionYg" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("PositionZg" + ob.GetComponent<II_LUCHNIK>().id));
            ob.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXg" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("RotationYg" + ob.GetComponent<II_LUCHNIK>().id), PlayerPrefs.GetFloat("RotationZg" + ob.GetComponent<II_LUCHNIK>().id));
            if (ob.GetComponent<II_LUCHNIK>().mertv == ob.GetComponent<II_LUCHNIK>().id)
            {
                ob.SetActive(false);
            }
            ob.GetComponent<NavMeshAgent>().enabled = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Update only runs while this component's own object is active, so the inactive branch
        // below is reached only when ob is a separate object.
        if (CnInputManager.GetButtonDown("Saves"))
        {
            if (ob.activeInHierarchy == true)
            {
                int neytral;
                if (ob.GetComponent<II_LUCHNIK>().neytral == true)
                {
                    neytral = 1;
                }
                else
                {
                    neytral = 0;
                }
                PlayerPrefs.SetInt("Mertvr" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().mertv);
                PlayerPrefs.SetInt("Neytralr" + ob.GetComponent<II_LUCHNIK>().id, neytral);
                // The path index is written only under the same pat.Length > 1 condition that
                // Start uses when reading it back.
                if (ob.GetComponent<II_LUCHNIK>().pat.Length > 1)
                {
                    PlayerPrefs.SetInt("Putr" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().puti);
                }
                PlayerPrefs.SetFloat("HPr" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().HP);
                PlayerPrefs.SetFloat("Vinosr" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().Vinos);
                PlayerPrefs.SetFloat("PositionXr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.x);
                PlayerPrefs.SetFloat("PositionYr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.y);
                PlayerPrefs.SetFloat("PositionZr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.z);
                PlayerPrefs.SetFloat("RotationXr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.x);
                PlayerPrefs.SetFloat("RotationYr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.y);
                PlayerPrefs.SetFloat("RotationZr" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.z);
            }
            else
            {
                // An inactive character only has its own id written as its mertv, which makes
                // Start hide it on load; HP, position and the other keys keep whatever an earlier
                // save stored.
                PlayerPrefs.SetInt("Mertvr" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().id);
            }
            // Flushes the keys written above to disk instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }
        if (CnInputManager.GetButtonDown("Savesd"))
        {
            // Slot "g" copies mertv, HP, Vinos and the neutral flag into locals before writing;
            // the keys match those Start reads when "Najato1:" is 1.
            int mertv = ob.GetComponent<II_LUCHNIK>().mertv;
            float HP = ob.GetComponent<II_LUCHNIK>().HP;
            float Vinos = ob.GetComponent<II_LUCHNIK>().Vinos;
            int neytral;
            if (ob.GetComponent<II_LUCHNIK>().neytral == true)
            {
                neytral = 1;
            }
            else
            {
                neytral = 0;
            }
            if (ob.activeInHierarchy == true)
            {
                PlayerPrefs.SetInt("Mertvg" + ob.GetComponent<II_LUCHNIK>().id, mertv);
                PlayerPrefs.SetInt("Neytralg" + ob.GetComponent<II_LUCHNIK>().id, neytral);
                if (ob.GetComponent<II_LUCHNIK>().pat.Length > 1)
                {
                    PlayerPrefs.SetInt("Putg" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().puti);
                }
                PlayerPrefs.SetFloat("HPg" + ob.GetComponent<II_LUCHNIK>().id, HP);
                PlayerPrefs.SetFloat("Vinosg" + ob.GetComponent<II_LUCHNIK>().id, Vinos);
                PlayerPrefs.SetFloat("PositionXg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.x);
                PlayerPrefs.SetFloat("PositionYg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.y);
                PlayerPrefs.SetFloat("PositionZg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.position.z);
                PlayerPrefs.SetFloat("RotationXg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.x);
                PlayerPrefs.SetFloat("RotationYg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.y);
                PlayerPrefs.SetFloat("RotationZg" + ob.GetComponent<II_LUCHNIK>().id, ob.transform.eulerAngles.z);
            }
            else
            {
                // As in slot "r", an inactive character only stores its own id as mertv.
                PlayerPrefs.SetInt("Mertvg" + ob.GetComponent<II_LUCHNIK>().id, ob.GetComponent<II_LUCHNIK>().id);
            }
            PlayerPrefs.Save();
        }
    }
}
