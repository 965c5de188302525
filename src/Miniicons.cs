/*
 * Places the object at world height high with uniform scale scale, then every half second snaps
 * its y back to high if it has moved.
 */
using UnityEngine;
using System.Collections;

public class Miniicons : MonoBehaviour {

    public float high;
    public float scale;

    // Use this for initialization
    void Start () {

        transform.position = new Vector3(transform.position.x, high, transform.position.z);
        transform.localScale = new Vector3(scale, scale, scale);

        StartCoroutine(Min());

    }

    IEnumerator Min ()
    {

        while (true)
        {
            if (transform.position.y != high)
            {
                transform.position = new Vector3(transform.position.x, high, transform.position.z);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
