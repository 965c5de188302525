using UnityEngine;

[RequireComponent(typeof (Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    private void Start()
    {
        Set();
    }


    private void Set()
    {
        // Just updating depth mode when it is set to none
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
        {
            // Only a None mode is raised, so a depth mode set elsewhere stays as it is.
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
        }
    }
}
