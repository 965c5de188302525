/*
 * Saves and restores one knight, ob, and its II_RICAR script through PlayerPrefs in two slots. The
 * Saves button writes keys ending in s (plus Put and Attak), which Start reads when Najato: is 1;
 * the Savesd button writes keys ending in f (plus Attak2), read when Najato1: is 1. Each key is
 * suffixed with id1, and the stored state covers mertv1, attak, the active path index puti, HP,
 * position and Euler rotation. An object saved while inactive stores id1 as its mertv1, and on
 * load a mertv1 equal to id1 deactivates the object instead of restoring the rest.
 */
using UnityEngine;
using UnityEngine.AI;

public class Ricar : MonoBehaviour {
    public GameObject ob;
    /// <summary>
    /// attak and attak2 hold the bool attak as 0 or 1, since PlayerPrefs stores no bools.
    /// </summary>
    private int attak;
    private int attak2;
    void Start() {
        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            // The agent is off while the transform is moved and is turned back on afterwards,
            // because an enabled NavMeshAgent drives the object's position itself.
            ob.GetComponent<NavMeshAgent>().enabled = false;
            ob.GetComponent<II_RICAR>().mertv1 = PlayerPrefs.GetInt("Mertvs" + ob.GetComponent<II_RICAR>().id1);
            // Example: id1 = 7 with Mertvs7 = 7 hides the object. A missing key reads as 0, so an
            // id with no slot-one save loads HP and position as 0.
            if (PlayerPrefs.GetInt("Mertvs" + ob.GetComponent<II_RICAR>().id1) == ob.GetComponent<II_RICAR>().id1)
            {
                ob.SetActive(false);
            }
            else
            {
                // Only 0 and 1 change attak; any other stored value leaves attak as it was.
                if (PlayerPrefs.GetInt("Attak" + ob.GetComponent<II_RICAR>().id1) == 0)
                {
                    ob.GetComponent<II_RICAR>().attak = false;
                }

                if (PlayerPrefs.GetInt("Attak" + ob.GetComponent<II_RICAR>().id1) == 1)
                {
                    ob.GetComponent<II_RICAR>().attak = true;
                }

                // With more than one path, pat[0] is turned off before pat[puti] is turned on, so
                // a saved puti of 0 leaves the first path active and puti 2 switches from pat[0]
                // to pat[2].
                if (ob.GetComponent<II_RICAR>().pat.Length > 1)
                {
                    ob.GetComponent<II_RICAR>().pat[0].gameObject.SetActive(false);
                    ob.GetComponent<II_RICAR>().puti = PlayerPrefs.GetInt("Put" + ob.GetComponent<II_RICAR>().id1);
                    ob.GetComponent<II_RICAR>().pat[ob.GetComponent<II_RICAR>().puti].gameObject.SetActive(true);
                }

                ob.GetComponent<II_RICAR>().HP = PlayerPrefs.GetFloat("HPs" + ob.GetComponent<II_RICAR>().id1);
                // Position and rotation are stored as six separate floats and read back in x, y, z
                // order.
                ob.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXs" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("PositionYs" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("PositionZs" + ob.GetComponent<II_RICAR>().id1));
                ob.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXs" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("RotationYs" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("RotationZs" + ob.GetComponent<II_RICAR>().id1));
            } 
            ob.GetComponent<NavMeshAgent>().enabled = true;
        }
        // Slot-two load runs the same steps with the f and Attak2 keys; when both Najato flags are
        // 1 it runs second and its values win.
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            ob.GetComponent<NavMeshAgent>().enabled = false;
            ob.GetComponent<II_RICAR>().mertv1 = PlayerPrefs.GetInt("Mertvf" + ob.GetComponent<II_RICAR>().id1);
            if (ob.GetComponent<II_RICAR>().mertv1 == ob.GetComponent<II_RICAR>().id1)
            {
                ob.SetActive(false);
            }
            else
            {
                if (PlayerPrefs.GetInt("Attak2" + ob.GetComponent<II_RICAR>().id1) == 0)
                {
                    ob.GetComponent<II_RICAR>().attak = false;
                }

                if(PlayerPrefs.GetInt("Attak2" + ob.GetComponent<II_RICAR>().id1) == 1)
                {
                    ob.GetComponent<II_RICAR>().attak = true;
                }

                if (ob.GetComponent<II_RICAR>().pat.Length > 1)
                {
                    ob.GetComponent<II_RICAR>().pat[0].gameObject.SetActive(false);
                    ob.GetComponent<II_RICAR>().puti = PlayerPrefs.GetInt("Putf" + ob.GetComponent<II_RICAR>().id1);
                    ob.GetComponent<II_RICAR>().pat[ob.GetComponent<II_RICAR>().puti].gameObject.SetActive(true);
                }

                ob.GetComponent<II_RICAR>().HP = PlayerPrefs.GetFloat("HPf" + ob.GetComponent<II_RICAR>().id1);
                ob.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXf" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("PositionYf" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("PositionZf" + ob.GetComponent<II_RICAR>().id1));
                ob.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXf" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("RotationYf" + ob.GetComponent<II_RICAR>().id1), PlayerPrefs.GetFloat("RotationZf" + ob.GetComponent<II_RICAR>().id1));
            }
            ob.GetComponent<NavMeshAgent>().enabled = true;
        }
    }

    void Update() {
        // Slot-one save writes puti only when pat has more than one entry, which matches the load
        // side.
        if(CnControls.CnInputManager.GetButtonDown("Saves") == true)
        {
            int nopotion1 = ob.GetComponent<II_RICAR>().mertv1;
            if (ob.GetComponent<II_RICAR>().attak == false)
            {
                attak = 0;
            }

            if (ob.GetComponent<II_RICAR>().attak == true)
            {
                attak = 1;
            }

            // An inactive ob writes only id1 as its mertv1, so the next load deactivates it again,
            // while the HP and transform keys keep their older values.
            if (ob.activeInHierarchy)
            {
                PlayerPrefs.SetInt("Mertvs" + ob.GetComponent<II_RICAR>().id1, nopotion1);

                if (ob.GetComponent<II_RICAR>().pat.Length > 1)
                {
                    PlayerPrefs.SetInt("Put" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().puti);
                }
                PlayerPrefs.SetInt("Attak" + ob.GetComponent<II_RICAR>().id1, attak);
                PlayerPrefs.SetFloat("HPs" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().HP);
                PlayerPrefs.SetFloat("PositionXs" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.x);
                PlayerPrefs.SetFloat("PositionYs" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.y);
                PlayerPrefs.SetFloat("PositionZs" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.z);
                PlayerPrefs.SetFloat("RotationXs" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.x);
                PlayerPrefs.SetFloat("RotationYs" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.y);
                PlayerPrefs.SetFloat("RotationZs" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.z);
            }
            else
            {
                PlayerPrefs.SetInt("Mertvs" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().id1);
            }

            // PlayerPrefs.Save writes the changed keys to storage at once instead of waiting for
            // the application to quit.
            PlayerPrefs.Save();
        }

        // Slot-two save into the f and Attak2 keys follows the same rule for an inactive object.
        if (CnControls.CnInputManager.GetButtonDown("Savesd") == true)
        {
            int nopotion1 = ob.GetComponent<II_RICAR>().mertv1;
            float nopotion2 = ob.GetComponent<II_RICAR>().HP;
            if (ob.GetComponent<II_RICAR>().attak == false)
            {
                attak2 = 0;
            }

            if (ob.GetComponent<II_RICAR>().attak == true)
            {
                attak2 = 1;
            }

            if (ob.activeInHierarchy)
            {
                PlayerPrefs.SetInt("Mertvf" + ob.GetComponent<II_RICAR>().id1, nopotion1);
                PlayerPrefs.SetInt("Attak2" + ob.GetComponent<II_RICAR>().id1, attak2);

                if (ob.GetComponent<II_RICAR>().pat.Length > 1)
                {
                    PlayerPrefs.SetInt("Putf" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().puti);
                }
                PlayerPrefs.SetFloat("HPf" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().HP);
                PlayerPrefs.SetFloat("PositionXf" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.x);
                PlayerPrefs.SetFloat("PositionYf" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.y);
                PlayerPrefs.SetFloat("PositionZf" + ob.GetComponent<II_RICAR>().id1, ob.transform.position.z);
                PlayerPrefs.SetFloat("RotationXf" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.x);
                PlayerPrefs.SetFloat("RotationYf" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.y);
                PlayerPrefs.SetFloat("RotationZf" + ob.GetComponent<II_RICAR>().id1, ob.transform.eulerAngles.z);
            }
            else
            {
                PlayerPrefs.SetInt("Mertvf" + ob.GetComponent<II_RICAR>().id1, ob.GetComponent<II_RICAR>().id1);
            }

            PlayerPrefs.Save();
        }
    }
}
