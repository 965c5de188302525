/*
 * Plays a footstep one-shot when this trigger touches Grass or Wood. The clip range depends on
 * vpeske, vvode and vsnegu, which Sand, Water/Water1 and ColdPlaces triggers set on enter and
 * clear on exit.
 */
using UnityEngine;

public class HorseFeet : MonoBehaviour {

    public AudioSource source;
    public AudioClip[] clips;

    public bool vpeske;
    public bool vvode;
    public bool vsnegu;

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Sand")
        {
            vpeske = true;
        }
        if (other.tag == "Water" || other.tag == "Water1")
        {
            vvode = true;
        }
        if (other.GetComponent<ColdPlaces>())
        {
            vsnegu = true;
        }
        // Random.Range with ints excludes the upper bound, so (0, 2) picks clip 0 or 1. The ranges
        // below reach index 9, so clips needs at least ten entries.
        if (other.tag == "Grass" && !vpeske && !vvode && !vsnegu)
        {
            source.Stop();
            source.PlayOneShot(clips[Random.Range(0, 2)], 0.2f);
        }
        if (other.tag == "Grass" && vpeske && !vvode)
        {
            source.Stop();
            source.PlayOneShot(clips[Random.Range(4, 6)], 0.6f);
        }
        if (other.tag == "Wood")
        {
            source.Stop();
            source.PlayOneShot(clips[Random.Range(2, 4)], 1f);
        }
        if (other.tag == "Grass" && vvode)
        {
            // This branch skips Stop, so its clip plays over any footstep still sounding.
            source.PlayOneShot(clips[Random.Range(8, 10)], 0.6f);
        }
        // This runs on any trigger entered while vsnegu is set, replacing whatever a branch above
        // just started.
        if (vsnegu)
        {
            source.Stop();
            source.PlayOneShot(clips[Random.Range(6, 8)], 0.4f);
        }

    }
    void OnTriggerExit(Collider other)
    {

        if (other.tag == "Sand")
        {
            vpeske = false;
        }
        if (other.tag == "Water" || other.tag == "Water1")
        {
            vvode = false;
        }
        if (other.GetComponent<ColdPlaces>())
        {
            vsnegu = false;
        }

    }

}
