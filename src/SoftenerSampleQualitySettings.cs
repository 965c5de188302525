using UnityEngine;

/**
 * This is an example script that will update QualitySettings
 * when the scene is modified.
 */
[ExecuteInEditMode]
public class SoftenerSampleQualitySettings : MonoBehaviour
{

	public int ShadowCascades;
	public float ShadowDistance = 20;

	// Update is called once per frame
	void Update ()
	{
		// Written every frame, also in edit mode, so these fields override any other change to
		// these settings.
		QualitySettings.shadowDistance = ShadowDistance;
		QualitySettings.shadowCascades = ShadowCascades;
	}
}
