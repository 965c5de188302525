using UnityEngine;

public class GetLocalRotation : MonoBehaviour
{
    public bool get;

    // Update is called once per frame
    void Update()
    {
        // Logs the local rotation as a quaternion every frame while get is on.
        if (get)
        {
            Debug.Log(transform.localRotation);
        }

    }
}
