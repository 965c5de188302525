/*
 * Drives a freeze level, progress, which is also the alpha of the cold overlay image. Inside the
 * Player trigger, progress rises at freezing per second while the player's gg_anim fvz is 0, up to
 * about 0.5. It falls at unfreezing per second while fvz is 1 and fire is active. Outside the
 * trigger it falls back toward 0. At 0.5 or more with fire inactive, HP drains at freezing per
 * second, inside or out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColdPlaces : MonoBehaviour {
    public Image cold;
    public float freezing;
    public float unfreezing;
    public GameObject player;
    public GameObject smoke;
    public GameObject fire;
    public float progress;
    public bool istrig;

    // Use this for initialization
    void Start () {
        Color temp = cold.GetComponent<Image>().color;
        temp.a = 0f;
        cold.GetComponent<Image>().color = temp;
    }
	
	// Update is called once per frame
	void Update () {

        // The limit is checked before the add, so progress can end up to one frame's step above
        // 0.5. With freezing = 0.1 it takes about 5 seconds to get there.
        if (istrig && player.GetComponent<gg_anim>().fvz == 0 && progress <= 0.5f)
        {
            progress += freezing * Time.deltaTime;
            Color temp = cold.GetComponent<Image>().color;
            temp.a = progress;
            cold.GetComponent<Image>().color = temp;
        }

        if (istrig && player.GetComponent<gg_anim>().fvz == 1 && fire.activeInHierarchy && progress >= 0f)
        {
            progress -= unfreezing * Time.deltaTime;
            Color temp = cold.GetComponent<Image>().color;
            temp.a = progress;
            cold.GetComponent<Image>().color = temp;
        }

        if (progress >= 0.5f && !fire.activeInHierarchy)
        {
            player.GetComponent<gg_anim>().HP -= freezing * Time.deltaTime;
        }

        if (!istrig && progress > 0f)
        {
            progress -= unfreezing * Time.deltaTime;
            Color temp = cold.GetComponent<Image>().color;
            temp.a = progress;
            cold.GetComponent<Image>().color = temp;
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if ( other.tag == "Player")
        {
            smoke.SetActive(true);
            istrig = true;
        }

        // The head bone is matched by name rather than tag, and its PAr component stays enabled
        // only while it is inside.
        if (other.name == "mixamorig:Head")
        {
            other.GetComponent<PAr>().enabled = true;
        }


    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            smoke.SetActive(false);
            istrig = false;
        }

        if (other.name == "mixamorig:Head")
        {
            other.GetComponent<PAr>().enabled = false;
        }


    }

}
