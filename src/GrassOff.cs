/*
 * Destroys this object when the Grass: setting is 0 or unset, then removes this component.
 */
using UnityEngine;

public class GrassOff : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Grass:") == 0)
        {
            Destroy(gameObject);
        }
        
        Destroy(GetComponent<GrassOff>());
    }
}
