/*
 * Acts as a destination marker for one bandit or archer enemy in vrag, and picks the enemy's
 * II_BANDIT or II_LUCHNIK script by the Luchnik flag on its Bandos component. Each frame it points
 * that script's target at this object and enables the enemy's NavMeshAgent. It destroys itself
 * when vrag is gone, has a nonzero mertv, or has a vragi value other than -1. When vrag itself
 * enters this object's trigger, the marker is removed, the agent's speed is set to 0, and the
 * enemy fires the Oglyad trigger if vragi is still -1.
 */
using UnityEngine;
using UnityEngine.AI;

public class Presledov : MonoBehaviour {
    public GameObject vrag;
    void Start () {
		// A null vrag passes the first test by short-circuit and is destroyed before any
		// GetComponent call on it runs.
		if(vrag == null || vrag.GetComponent<Bandos>().Luchnik == false)
        {
            if (vrag == null || vrag.GetComponent<II_BANDIT>().mertv != 0)
            {
                Destroy(gameObject);
                return;
            }
        }
        if (vrag.GetComponent<Bandos>().Luchnik == true)
        {
            if (vrag == null || vrag.GetComponent<II_LUCHNIK>().mertv != 0)
            {
                Destroy(gameObject);
            }
        }
    }
	
	void Update () {
        if (vrag == null || vrag.GetComponent<Bandos>().Luchnik == false)
        {
            if (vrag == null || vrag.GetComponent<II_BANDIT>().mertv != 0)
            {
                Destroy(gameObject);
                return;
            }
        }
        if (vrag.GetComponent<Bandos>().Luchnik == true)
        {
            if (vrag == null || vrag.GetComponent<II_LUCHNIK>().mertv != 0)
            {
                Destroy(gameObject);
                return;
            }
        }
        if (vrag.GetComponent<Bandos>().Luchnik == false)
        {
            if (vrag.GetComponent<II_BANDIT>().vragi != -1)
            {
                // Destroy takes effect only at the end of the frame, so the lines after it still
                // run and the agent is switched off as the marker goes.
                vrag.GetComponent<II_BANDIT>().bejit = false;
                vrag.GetComponent<II_BANDIT>().target = null;
                Destroy(gameObject);
                vrag.GetComponent<NavMeshAgent>().enabled = false;
                return;
            }
        }
        if (vrag.GetComponent<Bandos>().Luchnik == true)
        {
            if (vrag.GetComponent<II_LUCHNIK>().vragi != -1)
            {
                vrag.GetComponent<II_LUCHNIK>().bejit = false;
                vrag.GetComponent<II_LUCHNIK>().target = null;
                Destroy(gameObject);
                vrag.GetComponent<NavMeshAgent>().enabled = false;
                return;
            }
        }
        // Re-applied every frame so the enemy keeps heading here, until one of the exits above
        // fires.
        if (vrag.GetComponent<Bandos>().Luchnik == false)
        {
            vrag.GetComponent<II_BANDIT>().target = this.gameObject;
            vrag.GetComponent<NavMeshAgent>().enabled = true;
        }
        if (vrag.GetComponent<Bandos>().Luchnik == true)
        {
            vrag.GetComponent<II_LUCHNIK>().target = this.gameObject;
            vrag.GetComponent<NavMeshAgent>().enabled = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bandit" && other.gameObject == vrag)
        {
            Destroy(gameObject);
            // Speed 0 halts the agent at the marker; the same deferred Destroy lets vrag still be
            // used after the call.
            vrag.GetComponent<NavMeshAgent>().speed = 0;
            if (vrag.GetComponent<Bandos>().Luchnik == false)
            {
                vrag.GetComponent<II_BANDIT>().bejit = false;
                if (vrag.GetComponent<II_BANDIT>().vragi == -1)
                {
                    vrag.GetComponent<Animator>().SetTrigger("Oglyad");
                }
            }
            if (vrag.GetComponent<Bandos>().Luchnik == true)
            {
                vrag.GetComponent<II_LUCHNIK>().bejit = false;
                if (vrag.GetComponent<II_LUCHNIK>().vragi == -1)
                {
                    vrag.GetComponent<Animator>().SetTrigger("Oglyad");
                }
            }
        }
    }

}
