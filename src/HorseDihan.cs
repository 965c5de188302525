/*
 * Every 0.2 seconds, picks the horse's looping sound from two inputs: the Animator state on layer
 * 0 and a dvig flag read from the Horse components on the two cubes.
 */
using UnityEngine;
using System.Collections;

public class HorseDihan : MonoBehaviour {

    public Animator horse;
    public AudioClip[] clips;
    public GameObject[] cubes;
    bool dvig;

    // Use this for initialization
    void Start () {

        StartCoroutine(Phys());

    }

    IEnumerator Phys ()
    {

        while (true)
        {
        // && binds tighter than ||, so each side tests one cube. If both checks match, the later
        // one sets dvig true; if neither matches, dvig keeps its last value.
        if (!cubes[0].GetComponent<Horse>().mojk && cubes[0].GetComponent<Horse>().dvig == 0 || !cubes[1].GetComponent<Horse>().mojk && cubes[1].GetComponent<Horse>().dvig == 0)
        {
            dvig = false;
        }
        if (!cubes[0].GetComponent<Horse>().mojk && cubes[0].GetComponent<Horse>().dvig == 1 || !cubes[1].GetComponent<Horse>().mojk && cubes[1].GetComponent<Horse>().dvig == 1)
        {
            dvig = true;
        }
        // The current-clip comparisons stop Play from restarting the same sound on every tick.
        if (horse.GetCurrentAnimatorStateInfo(0).IsName("Blend Tree") && GetComponent<AudioSource>().clip != clips[0] || horse.GetCurrentAnimatorStateInfo(0).IsName("Blend Tree 0") && GetComponent<AudioSource>().clip != clips[0] && !dvig)
        {
            GetComponent<AudioSource>().clip = clips[0];
            GetComponent<AudioSource>().Play();
        }
        if (horse.GetCurrentAnimatorStateInfo(0).IsName("Blend Tree 0") && GetComponent<AudioSource>().clip != clips[1] && dvig)
        {
            GetComponent<AudioSource>().clip = clips[1];
            GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(0.2f);
        }
    }

}
