using UnityEngine;

public class GetRotation : MonoBehaviour {

    public bool get;

	// Update is called once per frame
	void Update () {
        // Logs the world rotation as a quaternion every frame while get is on.
        if(get)
        {
            Debug.Log(transform.rotation);                  
        }

	}
}
