using UnityEngine;

public class Crujenie : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // A fixed 5 degrees per frame, so the spin rate follows the frame rate, for example 300°/s
        // at 60 fps.
        transform.Rotate(0, 0, 5);
    }
}
