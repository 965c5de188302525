/*
 * Tints its Image with col2 when the stored "Grafika:" value equals num, otherwise with col.
 */
using UnityEngine;
using UnityEngine.UI;
public class Buton : MonoBehaviour {
public int num;
public Color col;
public Color col2;
void Update () {
if(PlayerPrefs.GetInt("Grafika:")==num){GetComponent<Image>().color=col2;}else{GetComponent<Image>().color=col;}	
	}

}
