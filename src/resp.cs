/*
 * Pressing the Resp button activates Loading; nothing here deactivates it.
 */
using UnityEngine;

public class resp : MonoBehaviour {

    public GameObject Loading;

    void Start () {
		
	}
	
	void Update ()
    {
        if (CnControls.CnInputManager.GetButtonDown("Resp"))
        {
            Loading.SetActive(true);
        }
	}
}
