/*
 * Serializable inspector pair of a joint Transform and a float effect.
 */
using UnityEngine;

[System.Serializable]
public class NonAffectedJoints
{
	public Transform joint;
	public float effect;
}
