/*
 * Holds a public float array fl and has no behaviour of its own.
 */
using UnityEngine;

public class Poruch : MonoBehaviour {

    public float[] fl;

}
