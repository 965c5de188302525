/*
 * Each frame turns target toward the camera, looking up an object named MainCamera until one is
 * found.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

public Transform camera;
public Transform target;

void Update () {
	if (camera == null)
	{
	GameObject found = GameObject.Find("MainCamera");
	if (found != null)
	{
	camera = found.transform;
	}
	}

	if ((camera != null) && (camera.gameObject.activeInHierarchy))
	{
	target.LookAt(camera);
	}
}
}
