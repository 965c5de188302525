/*
 * Clones the first child once per pos entry, moving that child to each listed position in turn.
 */
using UnityEngine;

public class DrawGrass : MonoBehaviour 
{

    public Transform[] pos;
    public GameObject ba;
	
	void Start () 
    {
        ba = transform.GetChild(0).gameObject;
		
        for (int a = 0; a < pos.Length; a++)
        {
            Instantiate(ba);
            ba.transform.position = pos[a].position;
        }
	}
	
}
