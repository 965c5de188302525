/*
 * Saves and restores one bandit's state through PlayerPrefs in two independent slots, with keys
 * built from a base name plus the II_BANDIT id. Pressing Saves writes the plain keys, and Savesd
 * writes the same fields under keys ending in d. Start loads the plain slot when Najato: is 1 and
 * the d slot when Najato1: is 1. If both flags are 1, the d slot is applied second and overwrites
 * the first. A bandit whose loaded mertv equals its own id is deactivated.
 */
using UnityEngine;

public class Bandit : MonoBehaviour {

	// Use this for initialization
	public GameObject ob;
	void Start () {

// The NavMeshAgent stays disabled while the transform and fields are written directly, and is
// enabled again only after position, rotation and state are set.
if (PlayerPrefs.GetInt("Najato:")==1)
{    ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;
ob.GetComponent<II_BANDIT>().mertv=PlayerPrefs.GetInt("Mertv"+ob.GetComponent<II_BANDIT>().id);

	// A stored 1 sets neytral true and a stored 0 sets it false; any other value leaves the
	// current value in place. A missing key reads as 0.
	if (PlayerPrefs.GetInt("Neytral"+ob.GetComponent<II_BANDIT>().id)==1)
	{
		ob.GetComponent<II_BANDIT>().neytral=true;
	}
	if (PlayerPrefs.GetInt("Neytral"+ob.GetComponent<II_BANDIT>().id)==0)
	{
		ob.GetComponent<II_BANDIT>().neytral=false;
	}
	// Only bandits with more than one pat entry store a route index. pat[0] is hidden and
	// pat[puti] is shown, so a missing Putis key (read as 0) shows pat[0] again.
	if (ob.GetComponent<II_BANDIT>().pat.Length>1)
	{ob.GetComponent<II_BANDIT>().pat[0].gameObject.SetActive(false);
	ob.GetComponent<II_BANDIT>().puti=PlayerPrefs.GetInt("Putis"+ob.GetComponent<II_BANDIT>().id);
	ob.GetComponent<II_BANDIT>().pat[ob.GetComponent<II_BANDIT>().puti].gameObject.SetActive(true);
	}

ob.GetComponent<II_BANDIT>().HP=PlayerPrefs.GetFloat("HP"+ob.GetComponent<II_BANDIT>().id);
ob.GetComponent<II_BANDIT>().Vinos=PlayerPrefs.GetFloat("Vinos"+ob.GetComponent<II_BANDIT>().id);
     // Example: id 3 reads PositionX3, PositionY3 and PositionZ3. Rotation uses the Euler angles
     // in degrees as Update saved them.
     ob.transform.position=new Vector3(PlayerPrefs.GetFloat("PositionX"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("PositionY"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("PositionZ"+ob.GetComponent<II_BANDIT>().id));
     ob.transform.eulerAngles=new Vector3(PlayerPrefs.GetFloat("RotationX"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("RotationY"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("RotationZ"+ob.GetComponent<II_BANDIT>().id));

// mertv equal to id is the dead marker; Update writes it whenever the bandit is inactive at save
// time.
if (ob.GetComponent<II_BANDIT>().mertv==ob.GetComponent<II_BANDIT>().id)
	{
		ob.SetActive(false);
		}

	ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
}
// Same restore as above, but from the d-suffixed slot that Savesd writes.
if (PlayerPrefs.GetInt("Najato1:")==1)
{    ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=false;

ob.GetComponent<II_BANDIT>().mertv=PlayerPrefs.GetInt("Mertvd"+ob.GetComponent<II_BANDIT>().id);

	if (PlayerPrefs.GetInt("Neytrald"+ob.GetComponent<II_BANDIT>().id)==1)
	{
		ob.GetComponent<II_BANDIT>().neytral=true;
	}
	if (PlayerPrefs.GetInt("Neytrald"+ob.GetComponent<II_BANDIT>().id)==0)
	{
		ob.GetComponent<II_BANDIT>().neytral=false;
	}
	if (ob.GetComponent<II_BANDIT>().pat.Length>1)
	{ob.GetComponent<II_BANDIT>().pat[0].gameObject.SetActive(false);
	ob.GetComponent<II_BANDIT>().puti=PlayerPrefs.GetInt("Putid"+ob.GetComponent<II_BANDIT>().id);
	ob.GetComponent<II_BANDIT>().pat[ob.GetComponent<II_BANDIT>().puti].gameObject.SetActive(true);
	}
	ob.GetComponent<II_BANDIT>().Vinos=PlayerPrefs.GetFloat("Vinosd"+ob.GetComponent<II_BANDIT>().id);
	ob.GetComponent<II_BANDIT>().HP=PlayerPrefs.GetFloat("HPd"+ob.GetComponent<II_BANDIT>().id);
	ob.transform.position=new Vector3(PlayerPrefs.GetFloat("PositionXd"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("PositionYd"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("PositionZd"+ob.GetComponent<II_BANDIT>().id));
	ob.transform.eulerAngles=new Vector3(PlayerPrefs.GetFloat("RotationXd"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("RotationYd"+ob.GetComponent<II_BANDIT>().id),PlayerPrefs.GetFloat("RotationZd"+ob.GetComponent<II_BANDIT>().id));

if (ob.GetComponent<II_BANDIT>().mertv==ob.GetComponent<II_BANDIT>().id)
	{
		ob.SetActive(false);
		}
	ob.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled=true;
}

	}
	
	// Update is called once per frame
	void Update () {

if (CnControls.CnInputManager.GetButtonDown("Saves"))
{
// An inactive bandit only gets its dead marker: mertv is stored as its own id, so the next load
// deactivates it.
if (ob.activeInHierarchy)
	{int i;
	// neytral is stored as 1 or 0 because PlayerPrefs has no bool type.
	if (ob.GetComponent<II_BANDIT>().neytral)
	{i=1;}else
		{i=0;}
PlayerPrefs.SetInt("Mertv"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().mertv);
PlayerPrefs.SetInt("Neytral"+ob.GetComponent<II_BANDIT>().id,i);
		if (ob.GetComponent<II_BANDIT>().pat.Length>1)
		{PlayerPrefs.SetInt("Putis"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().puti);
		}
PlayerPrefs.SetFloat("HP"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().HP);
PlayerPrefs.SetFloat("Vinos"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().Vinos);
PlayerPrefs.SetFloat("PositionX"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.x);
PlayerPrefs.SetFloat("PositionY"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.y);
PlayerPrefs.SetFloat("PositionZ"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.z);
PlayerPrefs.SetFloat("RotationX"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.x);
PlayerPrefs.SetFloat("RotationY"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.y);
PlayerPrefs.SetFloat("RotationZ"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.z);
}
else
{
	PlayerPrefs.SetInt("Mertv"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().id);
}

// Save writes the changed keys to disk at once instead of waiting for the application to quit.
PlayerPrefs.Save();}
if (CnControls.CnInputManager.GetButtonDown("Savesd"))
{int i=ob.GetComponent<II_BANDIT>().mertv;
 float hp=	ob.GetComponent<II_BANDIT>().HP;
 float vinos=ob.GetComponent<II_BANDIT>().Vinos;
	int j;
	if (ob.GetComponent<II_BANDIT>().neytral)
		{j=1;}else
			{j=0;}
if (ob.activeInHierarchy)
	{
PlayerPrefs.SetInt("Mertvd"+ob.GetComponent<II_BANDIT>().id,i);
 PlayerPrefs.SetInt("Neytrald"+ob.GetComponent<II_BANDIT>().id,j);
		PlayerPrefs.SetFloat("HPd"+ob.GetComponent<II_BANDIT>().id,hp);
		if (ob.GetComponent<II_BANDIT>().pat.Length>1)
		{PlayerPrefs.SetInt("Putid"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().puti);
		}
PlayerPrefs.SetFloat("Vinosd"+ob.GetComponent<II_BANDIT>().id,vinos);
PlayerPrefs.SetFloat("PositionXd"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.x);
PlayerPrefs.SetFloat("PositionYd"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.y);
PlayerPrefs.SetFloat("PositionZd"+ob.GetComponent<II_BANDIT>().id,ob.transform.position.z);
PlayerPrefs.SetFloat("RotationXd"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.x);
PlayerPrefs.SetFloat("RotationYd"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.y);
PlayerPrefs.SetFloat("RotationZd"+ob.GetComponent<II_BANDIT>().id,ob.transform.eulerAngles.z);
}
else
{
	PlayerPrefs.SetInt("Mertvd"+ob.GetComponent<II_BANDIT>().id,ob.GetComponent<II_BANDIT>().id);
}

PlayerPrefs.Save();}
	}
}
