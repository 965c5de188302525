/*
 * Every 0.2 seconds, switches each zvuk object on while the hour h is above 4 and at most 18, and
 * off otherwise; for example, h = 4 gives off and h = 4.5 gives on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Penieptic : MonoBehaviour
{
	public GameObject sun;

	public GameObject[] zvuk;

	private void Start()
	{
		StartCoroutine(Penie());
	}

	private IEnumerator Penie()
	{
		while (true)
		{
			for (int a = 0; a < zvuk.Length; a++)
			{
				// An h below 0 or above 24 matches neither test and leaves the objects unchanged.
				if (sun.GetComponent<Changehoursofday>().h > 18f && sun.GetComponent<Changehoursofday>().h <= 24f || (sun.GetComponent<Changehoursofday>().h >= 0f && sun.GetComponent<Changehoursofday>().h <= 4f))
				{
					zvuk[a].SetActive(value: false);
				}
				if (sun.GetComponent<Changehoursofday>().h > 4f && sun.GetComponent<Changehoursofday>().h <= 18f)
				{
					zvuk[a].SetActive(value: true);
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
}
