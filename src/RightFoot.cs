/*
 * Plays footstep sounds from audio when this foot's trigger touches tagged ground, with a clip
 * pair for each surface: Grass, Wood, Grass on Sand, Grass in Water, and snow inside ColdPlaces
 * colliders. OnTriggerEnter sets the surface flags vpeske, vvode and vsnegu, and OnTriggerExit
 * clears them. On the player's own foot, each step sound clears mojno and sets da; Update then
 * counts timer down before allowing the next step, with a shorter wait during the Run state. The
 * player object is found by the name GGs and read through its gg_anims, or through gg_anim when
 * gg_anims is absent.
 */
using UnityEngine;

public class RightFoot : MonoBehaviour
{
    /// <summary>
    /// Needs at least ten clips, since indices up to 9 are drawn.
    /// </summary>
    public AudioClip[] audio;
    public GameObject player;
    public Transform players;
    public AudioSource source;
    /// <summary>
    /// Without isplayer, Start disables Update and OnTriggerEnter takes the distance-gated branch,
    /// which has no cooldown.
    /// </summary>
    public bool isplayer;
    public GameObject[] nogi;
    /// <summary>
    /// Cooldown before the next player step: 0.7 s when walking and 0.25 s when running.
    /// </summary>
    private float timer = 0.7f;
    public bool vpeske;
    public bool vvode;
    public bool vsnegu;
    /// <summary>
    /// rab gates every player step sound; the surface flags are still updated when it is false.
    /// </summary>
    public bool rab;
    /// <summary>
    /// Tracks whether the animator's base layer is in Run, so that timer is reset only when that
    /// state changes.
    /// </summary>
    public bool uskor;
    /// <summary>
    /// da is true while a cooldown runs after a step sound; mojno is true when a new step sound may
    /// play.
    /// </summary>
    private bool da;
    private bool mojno = true;
    /// <summary>
    /// With mp set, wat is neither looked up nor toggled.
    /// </summary>
    public bool mp;
    private GameObject wat;
    private float del;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("GGs");
        players = player.transform;
        
        if (isplayer == false)
        {
            GetComponent<RightFoot>().enabled = false;
        }
        if (isplayer && !mp)
        {
            // Requires the parent to have at least six children.
            wat = transform.parent.GetChild(5).gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Both halves of Update run the same logic: this one against gg_anim when the player lacks
        // gg_anims, the second against gg_anims.
        if (player.GetComponent<gg_anims>() == null)
        {
            if (da)
        {
            timer -= Time.deltaTime;
            // When the cooldown expires, timer reloads from the animation script's uskor: 0.7 s
            // for 0 and 0.25 s for 1. Any other value leaves timer at or below zero, so the next
            // cooldown ends on its first frame.
            if (timer <= 0)
            {
                if (player.GetComponent<gg_anim>().uskor == 0)
                {
                    timer = 0.7f;
                }
                if (player.GetComponent<gg_anim>().uskor == 1)
                {
                    timer = 0.25f;
                }

                mojno = true;
                da = false;
            }
        }

        if (isplayer && !mp)
        {
            // Each water step restarts del at 0.5, so wat hides half a second after the most
            // recent one.
            if (wat.activeInHierarchy)
            {
                del -= Time.deltaTime;
                if (del <= 0)
                {
                    wat.SetActive(false);
                }
            }
        }

        // Entering or leaving Run resets timer at once, so a run step can follow 0.25 s after the
        // previous one even mid-way through a walking cooldown.
        if (uskor == false)
        {
            if (player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                timer = 0.25f;
                uskor = true;
            }
        }
        if (uskor == true)
        {
            if (player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run") == false)
            {
                timer = 0.7f;
                uskor = false;
            }
        }


            
        }

        if (player.GetComponent<gg_anims>() != null)
        {
            if (da)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                if (player.GetComponent<gg_anims>().uskor == 0)
                {
                    timer = 0.7f;
                }
                if (player.GetComponent<gg_anims>().uskor == 1)
                {
                    timer = 0.25f;
                }

                mojno = true;
                da = false;
            }
        }

        if (isplayer && !mp)
        {
            if (wat.activeInHierarchy)
            {
                del -= Time.deltaTime;
                if (del <= 0)
                {
                    wat.SetActive(false);
                }
            }
        }

        if (uskor == false)
        {
            if (player.GetComponent<gg_anims>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                timer = 0.25f;
                uskor = true;
            }
        }
        if (uskor == true)
        {
            if (player.GetComponent<gg_anims>().animator.GetCurrentAnimatorStateInfo(0).IsName("Run") == false)
            {
                timer = 0.7f;
                uskor = false;
            }
        }
            
        }
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Feet other than the player's play sounds and update flags only within 25 units of GGs.
        // The checks before the flag updates see flags from earlier contacts; the checks after
        // them also see this collider.
        if (isplayer == false && Vector3.Distance(transform.position, players.position) < 25)
        {
        if (other.tag == "Grass" && vpeske == true && vvode == false)
        {
                        source.Stop();
                        // Integer Random.Range excludes its upper bound, so each call here picks
                        // one clip of a pair: 0-1 grass, 2-3 wood, 4-5 grass on sand, 6-7 grass in
                        // water, 8-9 snow.
                        source.PlayOneShot(audio[Random.Range(4, 6)], 0.15f);
        }
        else if (other.tag == "Grass" && vvode == false)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                    }
                    if (other.tag == "Wood")
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(2, 4)], 0.15f);
                    }
                    // Any trigger entered while vsnegu is set plays a snow clip, whatever its tag.
                    if (vsnegu)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(8, 10)], 0.2f);
                    }
                    if (other.tag == "Sand")
        {
            vpeske = true;
        }
        if (other.tag == "Water" || other.tag == "Water1")
        {
            vvode = true;
        }
        if (other.GetComponent<ColdPlaces>() != null)
        {
            vsnegu = true;
        }

                    // With the flags now updated, a Grass contact out of water runs three grass
                    // branches in this method and a contact in water runs one; each branch stops
                    // the source before its own clip.
                    if (other.tag == "Grass" && vpeske == true && vvode == false)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(4, 6)], 0.15f);
        }
        else if (other.tag == "Grass" && vvode == false)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                    }

                    if (other.tag == "Grass" && vvode == true)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.4f);
                    }

        else if (other.tag == "Grass" && vvode == false)
        {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                    }
        }
        // Every player sound branch requires mojno and dvig == 1 and then clears mojno, so at most
        // one step sound plays per contact and the next one waits for Update's cooldown.
        if (isplayer == true)
        {
            if (rab == true)
        {
            if (player.GetComponent<gg_anims>() == null)
            {
                if (other.tag == "Wood" && player.GetComponent<gg_anim>().prisel == 0 && player.GetComponent<gg_anim>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(2, 4)], 0.15f);
                        mojno = false;
                        da = true;
                }

                // If the sand branch fails for any reason, including onWall being true, the
                // plain-grass else-if can still play.
                if (other.tag == "Grass" && vpeske == true && player.GetComponent<gg_anim>().prisel == 0 && player.GetComponent<gg_anim>().onWall == false && vvode == false && player.GetComponent<gg_anim>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(4, 6)], 0.15f);
                        mojno = false;
                        da = true;
                }
                else if (other.tag == "Grass" && player.GetComponent<gg_anim>().prisel == 0 && vvode == false && player.GetComponent<gg_anim>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                        mojno = false;
                        da = true;
                    }

                // The water step does not stop the source first, and it requires the animation
                // script's own vvode to be false; it shows wat unless mp is set.
                if (other.tag == "Grass" && vvode == true && player.GetComponent<gg_anim>().onWall == false && player.GetComponent<gg_anim>().dvig == 1 && player.GetComponent<gg_anim>().vvode == false && mojno == true)
                {
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.4f);
                        mojno = false;
                        da = true;
                    if (mp == false && !wat.activeInHierarchy)
                    {
                        wat.SetActive(true);
                    }
                    del = 0.5f;
                }

                else if (other.tag == "Grass" && player.GetComponent<gg_anim>().prisel == 0 && vvode == false && player.GetComponent<gg_anim>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                        mojno = false;
                        da = true;
                    }
                    if (vsnegu == true && player.GetComponent<gg_anim>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(8, 10)], 0.4f);
                        mojno = false;
                        da = true;
                    }
            }

        if (player.GetComponent<gg_anims>() != null)
            {
                 if (other.tag == "Wood" && player.GetComponent<gg_anims>().prisel == 0 && player.GetComponent<gg_anims>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(2, 4)], 0.15f);
                        mojno = false;
                        da = true;
                }

                if (other.tag == "Grass" && vpeske == true && player.GetComponent<gg_anims>().prisel == 0 && player.GetComponent<gg_anims>().onWall == false && vvode == false && player.GetComponent<gg_anims>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(4, 6)], 0.15f);
                        mojno = false;
                        da = true;
                }
                else if (other.tag == "Grass" && player.GetComponent<gg_anims>().prisel == 0 && vvode == false && player.GetComponent<gg_anims>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                        mojno = false;
                        da = true;
                    }

                if (other.tag == "Grass" && vvode == true && player.GetComponent<gg_anims>().onWall == false && player.GetComponent<gg_anims>().dvig == 1 && player.GetComponent<gg_anims>().vvode == false && mojno == true)
                {
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.4f);
                        mojno = false;
                        da = true;
                    if (mp == false && !wat.activeInHierarchy)
                    {
                        wat.SetActive(true);
                    }
                    del = 0.5f;
                }

                else if (other.tag == "Grass" && player.GetComponent<gg_anims>().prisel == 0 && vvode == false && player.GetComponent<gg_anims>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(0, 2)], 0.4f);
                        mojno = false;
                        da = true;
                    }
                    if (vsnegu == true && player.GetComponent<gg_anims>().dvig == 1 && mojno == true)
                {
                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(8, 10)], 0.4f);
                        mojno = false;
                        da = true;
                    }
            }
            }

            // These flags are set after the sound checks, so they take effect on the next contact;
            // they sit outside the rab check, so they stay current when sounds are off. Sand
            // counts only while prisel is 0.
            if (player.GetComponent<gg_anims>() == null)
            {
                if (other.tag == "Sand" && player.GetComponent<gg_anim>().prisel == 0)
                {
                    vpeske = true;
                }
            }

            if (player.GetComponent<gg_anims>() != null)
            {
                if (other.tag == "Sand" && player.GetComponent<gg_anims>().prisel == 0)
                {
                    vpeske = true;
                }
            }

            if (other.tag == "Water" || other.tag == "Water1")
            {
                vvode = true;
            }
            if (other.GetComponent<ColdPlaces>() != null)
            {
                vsnegu = true;
            }
            
        }
        
    }

    /// <summary>
    /// Clears flags for every foot with no distance or rab condition; each flag is a single bool,
    /// so leaving one Sand collider clears vpeske even while another still overlaps.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Sand")
        {
            vpeske = false;
        }
        if (other.tag == "Water" || other.tag == "Water1")
        {
            vvode = false;
        }
        if (other.GetComponent<ColdPlaces>() != null)
        {
            vsnegu = false;
        }
    }
}
