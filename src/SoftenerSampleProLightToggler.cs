using UnityEngine;

/**
 * This is an example script that will disable the Light component
 * in Unity Indie, but allow the Light to function in Unity Pro.
 */
[ExecuteInEditMode]
public class SoftenerSampleProLightToggler : MonoBehaviour
{

	public bool ProOnly;

	/// <summary>
	/// Runs in the editor too. The light stays on only while the license's Pro state equals
	/// ProOnly.
	/// </summary>
	void Update () {
		//You can change HasProLicense() to be true to test this script in the Unity Web Player
		if ( (Application.HasProLicense() && !ProOnly) || (!Application.HasProLicense() && ProOnly) )
		{
			GetComponent<Light>().enabled = false;
		}
		else
		{
			GetComponent<Light>().enabled = true;
		}
	}

}
