/*
 * Keeps a per-character list of nearby allies up to date as other colliders enter and leave this
 * trigger. The owner in vrag holds that list as ostalniye, inside a component chosen by nomervraga
 * and, for bandits, by the owner's own Bandos.Luchnik flag. Entering adds the other GameObject
 * only if it is not listed yet, and leaving removes that entry again. Every add has a matching
 * remove, so the list mirrors what is inside the zone.
 */
using UnityEngine;
using CoherentNoise.Generation.Geometry;

public class ZonaUznav : MonoBehaviour
{
    /// <summary>
    /// Selects the mode: 1 tracks Knight-tagged objects for an II_RICAR owner, 2 tracks
    /// Bandit-tagged objects; any other value makes both handlers do nothing.
    /// </summary>
    public int nomervraga;
    /// <summary>
    /// Owner whose list is edited; it must carry the component the mode looks up, and it is never
    /// added to its own list.
    /// </summary>
    public GameObject vrag;
	
    void OnTriggerEnter(Collider other)
    {
       

        // The owner's own collider entering is excluded, so a character never lists itself.
        if (nomervraga == 1 && other.tag == "Knight" && other.gameObject != vrag)
        {
            
                // FindIndex returns -1 when absent; checking first keeps each ally listed at most
                // once even if several of its colliders enter.
                int find = vrag.GetComponent<II_RICAR>().ostalniye.FindIndex( delegate  (GameObject  x) { return x.gameObject == other.gameObject; });
                if (find == -1)
                {
                    vrag.GetComponent<II_RICAR>().ostalniye.Add(other.gameObject);


                }
            
        }
        // The four checks split on both Luchnik flags, but the target list depends only on the
        // owner's flag: II_BANDIT when false, II_LUCHNIK when true. Any Bandit-tagged object must
        // carry Bandos.
        if (nomervraga == 2)
        {

            if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == false && other.gameObject != vrag  && vrag.GetComponent<Bandos>().Luchnik == false)
            {
                int find3 = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
                if (find3 == -1)
                {
                    vrag.GetComponent<II_BANDIT>().ostalniye.Add(other.gameObject);

                }
            }
            // An archer owner also lists non-archer bandits, so both kinds of ally reach
            // II_LUCHNIK.ostalniye.
            if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == false && other.gameObject != vrag  && vrag.GetComponent<Bandos>().Luchnik == true)
            {
                int find1 = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
                if (find1 == -1)
                {
                    vrag.GetComponent<II_LUCHNIK>().ostalniye.Add(other.gameObject);

                }
            }

            // Archer seeing archer: same II_LUCHNIK list as the previous case.
            if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == true && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik == true)
            {
                int find2 = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
                if (find2 == -1)
                {
                    vrag.GetComponent<II_LUCHNIK>().ostalniye.Add(other.gameObject);

                }
            }
            // A non-archer owner lists archers in II_BANDIT too, so that list holds bandits of
            // both kinds.
            if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == true && other.gameObject != vrag  && vrag.GetComponent<Bandos>().Luchnik == false)
            {
                int find3 = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
                if (find3 == -1)
                {
                    vrag.GetComponent<II_BANDIT>().ostalniye.Add(other.gameObject);

                }
            }
        }
    }

    /// <summary>
    /// Mirrors OnTriggerEnter case by case, so whatever was added on entry is removed from the same
    /// list on exit.
    /// </summary>
    void OnTriggerExit(Collider other)
    {

        


        if (nomervraga == 1 && other.tag == "Knight" && other.gameObject != vrag)
        {
            
                int find = vrag.GetComponent<II_RICAR>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
                // An object not found, for example one already in the zone when the trigger
                // appeared, is ignored rather than causing an index error.
                if (find != -1)
                {
                    vrag.GetComponent<II_RICAR>().ostalniye.RemoveAt(find);

                }
            
        }
    if(nomervraga==2)
    {
        // The four branches below cover the same owner and other flag pairs as on entry, only in a
        // different order.
        if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == false && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik == false)
        {
            int find1 = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
            if (find1 != -1)
            {
                vrag.GetComponent<II_BANDIT>().ostalniye.RemoveAt(find1);

            }
        }
        if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == true && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik == true)
        {
            int find2 = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
            if (find2 != -1)
            {
                vrag.GetComponent<II_LUCHNIK>().ostalniye.RemoveAt(find2);

            }
        }
        if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == false && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik == true)
        {
            int find3 = vrag.GetComponent<II_LUCHNIK>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
            if (find3 != -1)
            {
                vrag.GetComponent<II_LUCHNIK>().ostalniye.RemoveAt(find3);

            }
        }
        if (other.tag == "Bandit" && other.GetComponent<Bandos>().Luchnik == true && other.gameObject != vrag && vrag.GetComponent<Bandos>().Luchnik == false)
        {
            int find1 = vrag.GetComponent<II_BANDIT>().ostalniye.FindIndex(delegate (GameObject x) { return x.gameObject == other.gameObject; });
            if (find1 != -1)
            {
                vrag.GetComponent<II_BANDIT>().ostalniye.RemoveAt(find1);

            }
        }
        }
    }
}
