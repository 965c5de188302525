using UnityEngine;

public class Doord : MonoBehaviour {
    public Vector3 ds;

	// Update is called once per frame
	void Update () {

        // x and z are pinned to ds in world space every frame, leaving only y free to move.
        transform.position = new Vector3(ds.x, transform.position.y, ds.z);


    }
}
