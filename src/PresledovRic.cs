/*
 * Serves as the same kind of destination marker for a knight steered through its II_RICAR script:
 * each frame it sets target and enables the NavMeshAgent. It destroys itself when vrag is null,
 * mertv1 is nonzero, vragi is not -1 or vto is true, or when vrag, tagged Knight, reaches its
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class PresledovRic : MonoBehaviour {
    public GameObject vrag;
	void Start () {
        if (vrag == null || vrag.GetComponent<II_RICAR>().mertv1 != 0)
        {
            Destroy(gameObject);
        }
    }
	
	void Update () {
        if (vrag == null || vrag.GetComponent<II_RICAR>().mertv1 != 0)
        {
            Destroy(gameObject);
            // vrag may be null at this point, so the agent is touched only while it still exists.
            if (vrag != null) vrag.GetComponent<NavMeshAgent>().enabled = false;
            return;
        }
        if (vrag.GetComponent<II_RICAR>().vragi != -1 || vrag.GetComponent<II_RICAR>().vto == true)
        {
            vrag.GetComponent<II_RICAR>().bejit = false;
            vrag.GetComponent<II_RICAR>().target = null;
            Destroy(gameObject);
            vrag.GetComponent<NavMeshAgent>().enabled = false;
            return;
        }

        vrag.GetComponent<II_RICAR>().target = this.gameObject;
        vrag.GetComponent<NavMeshAgent>().enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Knight" && other.gameObject == vrag)
        {
            Destroy(gameObject);
            vrag.GetComponent<NavMeshAgent>().speed = 0;
            vrag.GetComponent<II_RICAR>().bejit = false;
            if (vrag.GetComponent<II_RICAR>().vragi == -1)
            {
                vrag.GetComponent<Animator>().SetTrigger("Oglyad");
            }
        }
    }
}
