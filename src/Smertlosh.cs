/*
 * Applies damage to a group of horses from whatever enters this trigger. A tagged hit subtracts an
 * amount from Horse.HP and sets bilud and udar to 2 on a horse in obh and on one neighbour. For
 * "Sword" the amount is the hitting object's UronMecha.Uron plus 0.05; for the other tags it is
 * fixed. Entering a "Death" trigger sets fire, which Update turns into a steady drain on every
 * horse until OnTriggerExit clears it. Every entry of obh needs a Horse component, since each
 * access calls GetComponent<Horse> with no check.
 */
using UnityEngine;

public class Smertlosh : MonoBehaviour {

	public bool umer;
	/// <summary>
	/// True only between entering and leaving a trigger tagged "Death".
	/// </summary>
	bool fire;
	public bool padau;
	/// <summary>
	/// The horses that share the damage: each hit lands on an entry and on the next one, or on the
	/// previous one for the last entry.
	/// </summary>
	public GameObject[] obh;


	void Update () {

		// While fire is set, each Horse loses a tenth of HP per second, whatever the frame rate.
		if (fire) {
			for (int i = 0; i < obh.Length; i++) {
				obh [i].GetComponent<Horse> ().HP -= Time.deltaTime / 10;
			}
		}
	}
	/// <summary>
	/// The tag checks run once per entry of obh, so one contact applies damage several times.
	/// Example with two horses and an "Arrow": i = 0 hits horses 0 and 1, then i = 1 hits horses 1
	/// and 0, so each loses 0.02 HP in total.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.tag == "Death") {
			fire = true;
		}
		for (int i = 0; i < obh.Length; i++) {
			if (other.tag == "ToporBandita") {
				obh [i].GetComponent<Horse> ().HP -= 0.025f;
				obh [i].GetComponent<Horse> ().bilud = true;
				obh [i].GetComponent<Horse> ().udar = 2;
				// The last entry has no i + 1, so its partner is the entry before it.
				if (i + 1 == obh.Length) {
					obh [i - 1].GetComponent<Horse> ().HP -= 0.025f;
					obh [i - 1].GetComponent<Horse> ().bilud = true;
					obh [i - 1].GetComponent<Horse> ().udar = 2;
				} else {
					obh [i + 1].GetComponent<Horse> ().HP -= 0.025f;
					obh [i + 1].GetComponent<Horse> ().bilud = true;
					obh [i + 1].GetComponent<Horse> ().udar = 2;
				}
			}
			if (other.tag == "SwordRic") {
				obh [i].GetComponent<Horse> ().HP -= 0.05f;
				obh [i].GetComponent<Horse> ().bilud = true;
				obh [i].GetComponent<Horse> ().udar = 2;
				if (i + 1 == obh.Length) {
					obh [i - 1].GetComponent<Horse> ().HP -= 0.05f;
					obh [i - 1].GetComponent<Horse> ().bilud = true;
					obh [i - 1].GetComponent<Horse> ().udar = 2;
				} else {
					obh [i + 1].GetComponent<Horse> ().HP -= 0.05f;
					obh [i + 1].GetComponent<Horse> ().bilud = true;
					obh [i + 1].GetComponent<Horse> ().udar = 2;
				}
			}
			if (other.tag == "Arrow") {
				obh [i].GetComponent<Horse> ().HP -= 0.01f;
				obh [i].GetComponent<Horse> ().bilud = true;
				obh [i].GetComponent<Horse> ().udar = 2;
				if (i + 1 == obh.Length) {
					obh [i - 1].GetComponent<Horse> ().HP -= 0.01f;
					obh [i - 1].GetComponent<Horse> ().bilud = true;
					obh [i - 1].GetComponent<Horse> ().udar = 2;
				} else {
					obh [i + 1].GetComponent<Horse> ().HP -= 0.01f;
					obh [i + 1].GetComponent<Horse> ().bilud = true;
					obh [i + 1].GetComponent<Horse> ().udar = 2;
				}
			}
			// The zalez checks pick the partner the same way. Inside this last-entry branch the
			// inner i + 1 == obh.Length test is always true, so only its i - 1 half runs.
			if (i + 1 == obh.Length) {
			// "ud", "Supud" and "Sword" hits apply only while both the horse and its partner have
			// zalez equal to 0; the three tags above ignore zalez.
			if (obh [i].GetComponent<Horse> ().zalez == 0 && obh [i-1].GetComponent<Horse> ().zalez == 0) {
					if (other.tag =="ud" ) {
						obh [i].GetComponent<Horse> ().HP -= 0.01f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= 0.01f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= 0.01f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
					if (other.tag =="Supud" ) {
						obh [i].GetComponent<Horse> ().HP -= 0.04f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= 0.04f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= 0.04f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
					if (other.tag =="Sword" ) {
						// Sword damage is read from the UronMecha on the hitting collider at each
						// use, so that object must carry one. With Uron 0.1, each application
						// takes 0.15 HP.
						obh [i].GetComponent<Horse> ().HP -=  other.GetComponent<UronMecha>().Uron+0.05f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= other.GetComponent<UronMecha>().Uron+0.05f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= other.GetComponent<UronMecha>().Uron+0.05f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
						
				}

			} else {
				// The same three hits as the last-entry branch, with i + 1 as the partner.
				if (obh [i].GetComponent<Horse> ().zalez == 0 && obh [i+1].GetComponent<Horse> ().zalez == 0) {
					if (other.tag =="ud" ) {
						obh [i].GetComponent<Horse> ().HP -= 0.01f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= 0.01f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= 0.01f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
					if (other.tag =="Supud" ) {
						obh [i].GetComponent<Horse> ().HP -= 0.04f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= 0.04f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= 0.04f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
					if (other.tag =="Sword" ) {
						obh [i].GetComponent<Horse> ().HP -=  other.GetComponent<UronMecha>().Uron+0.05f;
						obh [i].GetComponent<Horse> ().bilud = true;
						obh [i].GetComponent<Horse> ().udar = 2;
						if (i + 1 == obh.Length) {
							obh [i - 1].GetComponent<Horse> ().HP -= other.GetComponent<UronMecha>().Uron+0.05f;
							obh [i - 1].GetComponent<Horse> ().bilud = true;
							obh [i - 1].GetComponent<Horse> ().udar = 2;
						} else {
							obh [i + 1].GetComponent<Horse> ().HP -= other.GetComponent<UronMecha>().Uron+0.05f;
							obh [i + 1].GetComponent<Horse> ().bilud = true;
							obh [i + 1].GetComponent<Horse> ().udar = 2;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Leaving a "Death" trigger stops the drain; no other tag needs exit handling.
	/// </summary>
	void OnTriggerExit(Collider other){
		if (other.tag == "Death") {
			fire = false;
		}
	}

}
