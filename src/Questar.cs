/*
 * Completes quest number num on the Questman held by man, either when the player presses the
 * Podbor button while standing within range of this object, or when a collider tagged Player
 * enters its trigger. When scripted is true, both paths also require the PlayerPrefs value under
 * questname to equal stage. Completion sets quests[num], saves 1 under "q" plus num, and can fire
 * an animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class questar : MonoBehaviour {

	public GameObject man;
	public bool obj;
	public int num;
	public GameObject player;
	public GameObject text;
	public bool scripted;
	public string questname;
	public bool anim;
	public string animname;
	public int stage;
	public float range;
	bool done;
	bool wasop;
	// Use this for initialization
	void Start () {
		if(obj == false ){
			// With obj false, Update never runs, so the range prompt and button path are off.
			GetComponent<questar>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if((scripted == false && done == false) || (scripted== true && PlayerPrefs.GetInt(questname) == stage && done == false)){
		if(Vector3.Distance(player.transform.position , transform.position) <= range &&text.activeInHierarchy == false && wasop == false){
			text.SetActive(true);
			// wasop stops the prompt from being reshown every frame and gates the button press.
			wasop =true;
		}
		if(Vector3.Distance(player.transform.position , transform.position) > range &&text.activeInHierarchy == true && wasop ==true&& done ==false){
			text.SetActive(false);
			wasop = false;
		}
		if(CnControls.CnInputManager.GetButtonDown("Podbor") && wasop == true){
			man.GetComponent<Questman>().quests[num] = true;
			PlayerPrefs.SetInt("q" + num,1);
			done = true;
			text.SetActive(false);
			if(anim == true){
				player.GetComponent<Animator>().SetTrigger(animname);
			}
		}
	}
	}
	void OnTriggerEnter(Collider other){
		// Since && binds before ||, this reads as (unscripted, not done) or (scripted, not done,
		// stage matches).
		if(other.tag == "Player" && man.GetComponent<Questman>().quests[num] == false && scripted == false || other.tag == "Player" && man.GetComponent<Questman>().quests[num] == false && scripted == true && PlayerPrefs.GetInt(questname) == stage){
			man.GetComponent<Questman>().quests[num] = true;
			PlayerPrefs.SetInt("q" + num,1);
			if(anim == true){
				player.GetComponent<Animator>().SetTrigger(animname);
			}
		}
	}
}
