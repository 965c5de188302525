/*
 * A trigger sensor that stays disabled until something enters it. In other mode, it lists Bandit
 * and Knight objects in kn, and the first one becomes enemy, with enemies as its transform and
 * gons set to 1. Exits and disabled Animators remove entries and hand enemy on. In player mode,
 * gons tells whether a Player is inside. Enabling the component only switches Update on; trigger
 * callbacks still reach a disabled MonoBehaviour, so they can re-enable it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Glaza_vseh : MonoBehaviour {
	public bool other;
	public bool player;
	public int gons;
	public GameObject enemy;
	public List<GameObject> kn;
	public Transform enemies;
	void Start () {
		// Keeps Update idle until a trigger enables the component.
		GetComponent<Glaza_vseh>().enabled=false;
	}
	void Update () {
				if(other){
					if(kn.Count>0){
					for(int i=0;i<kn.Count;i++){
						// A tracked object whose Animator is disabled is dropped; when it was the
						// enemy, the enemy is cleared, and tracking stops once nobody is listed.
						if(!kn[i].GetComponent<Animator>().enabled){
							if(kn[i]==enemy){
								enemy=null;
								gons=0;
							}
							// kn[i--] removes entry i and steps i back, so the loop's i++ checks
							// the element that moved into slot i. For example, removing index 2 of
							// four leads next to the former index 3.
							kn.Remove(kn[i--]); 
							if(kn.Count==0)
								GetComponent<Glaza_vseh>().enabled=false;
						}
					}
				}
					// Clears a gons of 1 that is left over once no one is tracked.
					if(gons==1&&kn.Count==0){
					gons=0;
					GetComponent<Glaza_vseh>().enabled=false;
					}
		}
	}
	void OnTriggerEnter ( Collider other){
		if(this.other){
		if(other.tag=="Bandit"){
		if(other.gameObject.CompareTag("Bandit")&&enemy==null){
		enemy=other.gameObject; 
		enemies=other.gameObject.transform;
		gons=1;
			}
						// There is no duplicate check, so an object that enters through two
						// colliders is listed twice.
						kn.Add(other.gameObject);
						GetComponent<Glaza_vseh>().enabled=true;
					}
		if(other.tag=="Knight"){
			if(other.gameObject.CompareTag("Knight")&&enemy==null){
				enemy=other.gameObject;
				enemies=other.gameObject.transform;
				gons=1;
			}
			kn.Add(other.gameObject);
			GetComponent<Glaza_vseh>().enabled=true;
		}
		}
		if(player){
		if(other.tag=="Player"){
				gons=1;
				}
		// Any collider in player mode enables Update, but only a Player sets gons.
		GetComponent<Glaza_vseh>().enabled=true;
		}
		}
		void OnTriggerExit ( Collider other){
		if(this.other){
		if(other.tag=="Bandit"){
		if(kn.Count>0){
			for(int i=0;i<kn.Count;i++){
				if(kn[i]==other.gameObject){
					// When the current enemy leaves, enemy is moved to the first other entry in kn.
					if(kn[i]==enemy&&kn[i].tag=="Bandit"){
						// The new enemy is the first other entry. With kn = [A, B, C], A leaving
						// picks B, and B leaving picks A. A lone entry picks itself, and the
						// empty-list check below then clears it.
						enemy=kn[i==0&&kn.Count>1?1:0];
						enemies=enemy.transform;
					}
								kn.Remove(kn[i]);
							}
						}
					}
					if(kn.Count==0){
					gons=0;
					enemy=null;
					GetComponent<Glaza_vseh>().enabled=false;
					}
		}
		if(other.tag=="Knight"){
		if(kn.Count>0){

			for (int i=0;i<kn.Count;i++){
				if(kn[i]==other.gameObject&&kn[i].tag=="Knight"){
				if(kn[i]==enemy){
					enemy=kn[i==0&&kn.Count>1?1:0];
					enemies=enemy.transform;
				}
				kn.Remove(kn[i]);
				}
			}
		}
		if(kn.Count==0){
			gons=0;
			enemy=null;
			GetComponent<Glaza_vseh>().enabled=false;
		}
		}
		}
		if(player){
		if(other.tag=="Player"){
				gons=0;
				GetComponent<Glaza_vseh>().enabled=false;
				}
		}
	}
}
