/*
 * Each frame applies col as _Color through a property block, which recolours this renderer without
 * changing its shared material.
 */
using UnityEngine;

public class DrawInstanced : MonoBehaviour {

    

    public Color col;
	
	// Update is called once per frame
	void Update () {

        MaterialPropertyBlock prop = new MaterialPropertyBlock();

        prop.SetColor("_Color", col);
        MeshRenderer rend = GetComponent<MeshRenderer>();
        rend.SetPropertyBlock(prop);

    }
}
