/*
 * At start, writes a level label into tex: with "Lan:" 1 the level plus a fixed suffix, and with 2
 * the level and text padded by space spaces.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level : MonoBehaviour {

public string level;
public string text;
public int space;
public Text tex;



private string[] space2 = new string[10];





	
	
	
	
void  Start (){	
space2[0] = string.Empty;
space2[1] = " ";
	for (int i = 2; i < space2.Length; i++)
	{
	space2[i] = " " + space2[i-1];
	}


if (PlayerPrefs.GetInt("Lan:")==1)
{
tex.text = level + " ур.";
}

if (PlayerPrefs.GetInt("Lan:")==2)
{
tex.text = space2[space] + level + " " + text;
}

}}
