using UnityEngine;

public class Rotatio : MonoBehaviour {

    public GameObject focus;

    // Update is called once per frame
    void Update () {

        // Turns only around the Y axis to face focus, so the pointer stays level.
        if (focus != null)
        {
            transform.LookAt(focus.transform);
            transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, transform.rotation.z));
        }

    }
}
