/*
 * On screens at least 1.8 times wider than tall, scales each child to 0.85 (height only if menu is
 * set) or, with obj, scales this object to values[0] and values[1].
 */
using UnityEngine;

public class CanvasScale : MonoBehaviour {
    float height;
    float width;
    // Use this for initialization
    public float[] values;
    public bool menu;
    public bool obj;
    void Start () {
        height = Screen.height;
        width = Screen.width;
        // Example: 1920x1080 gives 1.78 and stays unscaled; 2340x1080 gives 2.17 and is scaled.
        if (width/height>=1.8f)
        {
            if (!obj)
            {
                for (int i = 0; i < transform.childCount; i++)
                {if (!menu)
                    {transform.GetChild(i).localScale = new Vector3(0.85f, 0.85f, 1);}
                else
                    {transform.GetChild(i).localScale = new Vector3(1f, 0.85f, 1);}
                }
            }
            else
            {
                transform.localScale = new Vector3(values[0], values[1], 1);
            }
        }
	}
}
