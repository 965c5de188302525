/*
 * With sword set, sets player's gg_anim mech to 1 when the first child's veh is 1, or to 0 when
 * there are no children.
 */
using UnityEngine;

public class ActiveItem : MonoBehaviour {

 public bool sword;
public GameObject player;
	void Update () 
	{
	if (transform.childCount>0)
	{
		if (sword==true)
		{
if(transform.GetChild(0).GetComponent<Opredpredm>().veh==1)
{

			player.GetComponent<gg_anim>().mech=1;
		}}}
	if (transform.childCount==0)
	{
		if (sword==true)
		{
			player.GetComponent<gg_anim>().mech=0;
		}}

}


}
