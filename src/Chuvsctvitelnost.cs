using UnityEngine;
using UnityEngine.UI;
public class Chuvsctvitelnost : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A stored 0 is taken as "never saved" and replaced by the default 0.37, so a real zero
		// sensitivity cannot be kept.
		chuv.value=PlayerPrefs.GetFloat("Valuechuv:");
		if(PlayerPrefs.GetFloat("Valuechuv:")==0){
			chuv.value=0.37f;
		}
	}
	public Slider chuv;
	public Text valuechuv;
	// Update is called once per frame
	void Update () {
		valuechuv.text=""+chuv.value;
		// Saved every frame, so the value persists without an explicit save step.
		PlayerPrefs.SetFloat("Valuechuv:",chuv.value);
	}
}
