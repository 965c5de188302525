using UnityEngine;

public class UronMecha : MonoBehaviour {
	/// <summary>
	/// Extra damage a sword adds on top of the base 0.05 against a Horse.
	/// </summary>
	public float Uron;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
