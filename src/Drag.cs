/*
 * Lets a UI item be dragged. It moves under the "Canvass" object and follows the mouse with
 * raycasts off, so a Drop slot underneath gets the drop. If nothing took it, it returns to its old
 * parent, and it then copies its parent's Opredpredm id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Transform canvas;
	public Transform old;
	// Use this for initialization
	void Start () {
		canvas=GameObject.Find("Canvass").transform;
	}
	
	public void OnBeginDrag(PointerEventData eventData){
	old=transform.parent;
	transform.SetParent(canvas);
	GetComponent<CanvasGroup>().blocksRaycasts=false;
	GetComponent<Image>().raycastTarget=false;
	}
	public void OnDrag(PointerEventData eventData){
		transform.position=Input.mousePosition;
	}
	public void OnEndDrag(PointerEventData eventData){
	GetComponent<CanvasGroup>().blocksRaycasts=true;	
	GetComponent<Image>().raycastTarget=true;
	if(transform.parent==canvas){
	transform.SetParent(old);}
	GetComponent<Opredpredm>().id=transform.parent.GetComponent<Opredpredm>().id;
	}
}
