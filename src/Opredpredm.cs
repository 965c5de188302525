/*
 * Keeps an item's entry in one of two lists on the player's gg_anim matched to its id. Ids below
 * 35 belong in list and ids of 35 and up belong in lists, so the entry moves across when id
 * crosses that line, and bil follows its index. Custom items instead show otkl only while they
 * have no children.
 */
using System.Collections.Generic;
using UnityEngine;

public class Opredpredm : MonoBehaviour
{
	public int veh;

	public int id;

	public GameObject player;

	public int bil;

	public bool yachn;

	public bool yach;

	public bool udal;

	public bool custom;

	public bool listed;

	public GameObject otkl;

	public void Update()
	{
		if (!custom)
		{
			// The entry is found by bil, and the Count checks skip the move or the update when bil
			// is out of range.
			if (yachn && id < 35)
			{
				if (listed && player.GetComponent<gg_anim>().lists.Count > bil)
				{
					player.GetComponent<gg_anim>().lists[bil].id = id;
					player.GetComponent<gg_anim>().list.Add(player.GetComponent<gg_anim>().lists[bil]);
					player.GetComponent<gg_anim>().lists.Remove(player.GetComponent<gg_anim>().lists[bil]);
					// The entries after it in lists move up one, and this one is now the last of list.
					foreach (Opredpredm other in FindObjectsOfType<Opredpredm>())
					{
						// This compares against the old bil, so it must run before bil is reset
						// below; for example, moving bil 2 turns another listed entry's bil 3 into
						// 2.
						if (other.yachn && other.listed && other.bil > bil)
						{
							other.bil--;
						}
					}
					bil = player.GetComponent<gg_anim>().list.Count - 1;
					listed = false;
				}
				if (!listed && player.GetComponent<gg_anim>().list.Count > bil)
				{
					player.GetComponent<gg_anim>().list[bil].id = id;
				}
			}
			if (yachn && id >= 35)
			{
				if (!listed && player.GetComponent<gg_anim>().list.Count > bil)
				{
					player.GetComponent<gg_anim>().list[bil].id = id;
					player.GetComponent<gg_anim>().lists.Add(player.GetComponent<gg_anim>().list[bil]);
					player.GetComponent<gg_anim>().list.Remove(player.GetComponent<gg_anim>().list[bil]);
					// The entries after it in list move up one, and this one is now the last of lists.
					foreach (Opredpredm other in FindObjectsOfType<Opredpredm>())
					{
						if (other.yachn && !other.listed && other.bil > bil)
						{
							other.bil--;
						}
					}
					bil = player.GetComponent<gg_anim>().lists.Count - 1;
					listed = true;
				}
				if (listed && player.GetComponent<gg_anim>().lists.Count > bil)
				{
					player.GetComponent<gg_anim>().lists[bil].id = id;
				}
			}
			// Only ids above 34 can match here, that is, entries kept in lists.
			if (yachn && player.GetComponent<gg_anim>().vibr == id && id > 34)
			{
				Object.Destroy(base.gameObject);
				// Destroy takes effect after this frame, so resetting vibr to -1 stops another
				// instance with the same id from matching too.
				player.GetComponent<gg_anim>().vibr = -1;
			}
		}
		if (custom)
		{
			// Checking activeInHierarchy first avoids calling SetActive every frame.
			if (base.transform.childCount > 0 && otkl.activeInHierarchy)
			{
				otkl.SetActive(value: false);
			}
			if (base.transform.childCount == 0 && !otkl.activeInHierarchy)
			{
				otkl.SetActive(value: true);
			}
		}
	}

	public void Cnopka()
	{
		// Passes this entry's index and id to gg_anim; custom or yach items are ignored.
		if (!custom && !yach)
		{
			player.GetComponent<gg_anim>().vibrch = bil;
			player.GetComponent<gg_anim>().vibrchs = id;
		}
	}
}
