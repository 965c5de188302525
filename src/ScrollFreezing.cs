/*
 * Records the position at Start and restores it whenever the object is disabled.
 */
using UnityEngine;

public class ScrollFreezing : MonoBehaviour {
    Vector3 start;
	void Start () 
	{
        start = transform.position;
	}

    void OnDisable()
    {
        transform.position = start;
    }
}
