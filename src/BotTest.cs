/*
 * Each frame mirrors the toggle onto all children, showing them when it is on and hiding them when
 * it is off; the first child's state decides whether a pass is needed.
 */
using UnityEngine;
using UnityEngine.UI;
public class BotTest : MonoBehaviour {

	public Toggle tog;
	// Update is called once per frame
	void Update () {
		if(tog.isOn==true&&transform.GetChild(0).gameObject.activeInHierarchy==false){
				for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(true);	
			}
			
		}
		if(tog.isOn==false&&transform.GetChild(0).gameObject.activeInHierarchy==true){
			for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActive(false);	
			}
			
		}
	}
}
