/*
 * Labels a zone for the player: when a player collider enters this trigger, it writes this
 * object's name, left-padded with spaces, into the zona and zona2 texts of the player's gg_anim or
 * gg_anims component and tints zona. Start must fill the padding table before any trigger fires.
 * The "Lan:" setting picks the text: 1 uses Name with space, 2 uses Namee with spacee, and any
 * other value writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Karta : MonoBehaviour {

public string Name;
public string Namee;
public int space;
public int spacee;
public GameObject player;
public float Color1;
public float Color2;
public float Color3;
public float opaque = 1.0f;



	/// <summary>
	/// Padding table where entry i holds i spaces, so valid padding counts are 0 to 9; a space or
	/// spacee value outside that range throws when indexed.
	/// </summary>
	private string[] space2 = new string[10];

	
	
	
	void Start()
	{
	// Each entry adds one space to the previous one, so entry 3 is three spaces and a padding of 3
	// turns Name into three spaces followed by Name.
	space2[0] = string.Empty;
	space2[1] = " ";
	for (int i = 2; i < space2.Length; i++)
	{
	space2[i] = " " + space2[i-1];
	}
	}




void OnTriggerEnter (Collider other){


// Colliders tagged Player and named GGs get the label on their own component; the Dopdatch case
// below handles other Player-tagged colliders.
if (other.tag == "Player" && other.name == "GGs")
{
if (PlayerPrefs.GetInt("Lan:")==1)
{
	// Exactly one of these two blocks runs: gg_anim is used when the collider has no gg_anims, and
	// gg_anims when it does.
	if (!other.GetComponent<gg_anims>())
	{
	if (other != null)
	{
	// Color1 to Color3 are the red, green and blue channels in Unity's 0 to 1 range, and the alpha
	// comes from opaque, which is 1 by default.
	other.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	other.GetComponent<gg_anim>().zona.text = space2[space];
	other.GetComponent<gg_anim>().zona.text = other.GetComponent<gg_anim>().zona.text + Name;
	other.GetComponent<gg_anim>().zona2.text = space2[space];
	other.GetComponent<gg_anim>().zona2.text = other.GetComponent<gg_anim>().zona2.text + Name;
	}
	else
	{
	player.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anim>().zona.text = space2[space];
	player.GetComponent<gg_anim>().zona.text = player.GetComponent<gg_anim>().zona.text + Name;
	player.GetComponent<gg_anim>().zona2.text = space2[space];
	player.GetComponent<gg_anim>().zona2.text = player.GetComponent<gg_anim>().zona2.text + Name;
	}
	}
	
	if (other.GetComponent<gg_anims>())
	{
	if (other != null)
	{
	other.GetComponent<gg_anims>().zona.color = new Color(Color1, Color2, Color3, opaque);
	other.GetComponent<gg_anims>().zona.text = space2[space];
	other.GetComponent<gg_anims>().zona.text = other.GetComponent<gg_anims>().zona.text + Name;
	other.GetComponent<gg_anims>().zona2.text = space2[space];
	other.GetComponent<gg_anims>().zona2.text = other.GetComponent<gg_anims>().zona2.text + Name;
	}
	else
	{
	player.GetComponent<gg_anims>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anims>().zona.text = space2[space];
	player.GetComponent<gg_anims>().zona.text = player.GetComponent<gg_anims>().zona.text + Name;
	player.GetComponent<gg_anims>().zona2.text = space2[space];
	player.GetComponent<gg_anims>().zona2.text = player.GetComponent<gg_anims>().zona2.text + Name;
	}	
	}
	
	


} 

if (PlayerPrefs.GetInt("Lan:")==2)
{
	if (!other.GetComponent<gg_anims>())
	{
	if (other != null)
	{
	other.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	other.GetComponent<gg_anim>().zona.text = space2[spacee];
	other.GetComponent<gg_anim>().zona.text = other.GetComponent<gg_anim>().zona.text + Namee;
	other.GetComponent<gg_anim>().zona2.text = space2[spacee];
	other.GetComponent<gg_anim>().zona2.text = other.GetComponent<gg_anim>().zona2.text + Namee;
	}
	else
	{
	player.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anim>().zona.text = space2[spacee];
	player.GetComponent<gg_anim>().zona.text = player.GetComponent<gg_anim>().zona.text + Namee;
	player.GetComponent<gg_anim>().zona2.text = space2[spacee];
	player.GetComponent<gg_anim>().zona2.text = player.GetComponent<gg_anim>().zona2.text + Namee;
	}
	}
	
	if (other.GetComponent<gg_anims>())
	{
	if (other != null)
	{
	other.GetComponent<gg_anims>().zona.color = new Color(Color1, Color2, Color3, opaque);
	other.GetComponent<gg_anims>().zona.text = space2[spacee];
	other.GetComponent<gg_anims>().zona.text = other.GetComponent<gg_anims>().zona.text + Namee;
	other.GetComponent<gg_anims>().zona2.text = space2[spacee];
	other.GetComponent<gg_anims>().zona2.text = other.GetComponent<gg_anims>().zona2.text + Namee;
	}
	else
	{
	player.GetComponent<gg_anims>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anims>().zona.text = space2[spacee];
	player.GetComponent<gg_anims>().zona.text = player.GetComponent<gg_anims>().zona.text + Namee;
	player.GetComponent<gg_anims>().zona2.text = space2[spacee];
	player.GetComponent<gg_anims>().zona2.text = player.GetComponent<gg_anims>().zona2.text + Namee;
	}
	}
}


}


// Player-tagged colliders other than GGs that carry Dopdatch update the assigned player object's
// gg_anim rather than their own, so player must be set for this path.
if ((other.tag == "Player") && (other.name != "GGs") && (other.GetComponent<Dopdatch>()))
{
if (PlayerPrefs.GetInt("Lan:")==1)
{
	player.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anim>().zona.text = space2[space];
	player.GetComponent<gg_anim>().zona.text = player.GetComponent<gg_anim>().zona.text + Name;
	
	player.GetComponent<gg_anim>().zona2.text = space2[space];
	player.GetComponent<gg_anim>().zona2.text = 
	player.GetComponent<gg_anim>().zona2.text + Name;
}
// Same label as above in the second language, using Namee and its own padding spacee.
if (PlayerPrefs.GetInt("Lan:")==2)
{
	player.GetComponent<gg_anim>().zona.color = new Color(Color1, Color2, Color3, opaque);
	player.GetComponent<gg_anim>().zona.text = space2[spacee];
	player.GetComponent<gg_anim>().zona.text = player.GetComponent<gg_anim>().zona.text + Namee;
	
	player.GetComponent<gg_anim>().zona2.text = space2[spacee];
	player.GetComponent<gg_anim>().zona2.text = 
	player.GetComponent<gg_anim>().zona2.text + Namee;
}
}



}






}
