using UnityEngine;

/// <summary>
/// Turns target toward the camera every frame.
/// </summary>
public class LookAt : MonoBehaviour {

public Transform camera;
public Transform target;

void Update () {
	if (camera == null)
	{
	// Searches by name only while no camera is assigned, so the lookup stops once one is found.
	camera = GameObject.Find("MainCamera").transform;
	}

	if ((camera != null) && (camera.gameObject.activeInHierarchy))
	{
	target.LookAt(camera);
	}
}
}
