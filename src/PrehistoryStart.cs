/*
 * At scene start it hides this object and shows objs[2] when Najato1: or Najato: is 1. It then
 * shows objs[0] or objs[1] when Lan: is 1 or 2.
 */
using UnityEngine;

public class PrehistoryStart : MonoBehaviour
{
    public GameObject[] objs;

    void Start()
    {
        if (PlayerPrefs.GetInt("Najato1:") == 1)
        {
            gameObject.SetActive(false);
            objs[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Najato:") == 1)
        {
            gameObject.SetActive(false);
            objs[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            objs[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            objs[1].SetActive(true);
        }
    }
}
