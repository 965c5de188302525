/*
 * Swaps on drop: any current child moves to the dragged item's old parent, the dragged item moves
 * in, and each takes its new parent's Opredpredm id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class Drop : MonoBehaviour, IDropHandler {

	public void OnDrop(PointerEventData eventData){
	Drag d=eventData.pointerDrag.GetComponent<Drag>();
	if(transform.childCount>0){
	transform.GetChild(0).GetComponent<Opredpredm>().id=d.old.GetComponent<Opredpredm>().id;	
	transform.GetChild(0).SetParent(d.old);}
	d.transform.SetParent(transform);
	d.GetComponent<Opredpredm>().id=GetComponent<Opredpredm>().id;
	}
}
