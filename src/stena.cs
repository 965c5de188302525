/*
 * Lets the player climb onto a wall. While the player is in the trigger, a Jumping press casts a
 * short forward ray. If the ray hits Stenka and no blocking jump animation is playing, a
 * one-second sequence starts. During it the CharacterController stays disabled, the movement
 * parameters ease to zero, and the player is moved once onto toch's line and raised by viso. At
 * the end, control and the hand values are restored. The same logic runs against gg_anims when the
 * player has that component, otherwise against gg_anim; the component check cannot change between
 * the two blocks, so only one runs per frame.
 */
using UnityEngine;

public class stena : MonoBehaviour {

    public GameObject Stenka;
    public GameObject toch;
    /// <summary>
    /// aga marks a running climb and isp marks that the one-time repositioning is done. inv means
    /// the player is inside the trigger and may start a climb.
    /// </summary>
    public bool aga;
    public float timer = 1f;
    private GameObject player;
    /// <summary>
    /// x picks the axis snapped to toch: true copies toch's x, false copies its z.
    /// </summary>
    public float viso;
    public bool x;
    public bool isp;
    public bool inv;
   

    void Update () {
        if (player != null)
        {
            // Unity's object-to-bool conversion makes this true when the player has no gg_anims
            // component.
            if (!player.GetComponent<gg_anims>())
            {
                // inv is dropped when something else has disabled the controller, so no climb
                // starts then. The player must re-enter the trigger to arm the wall again.
                if (inv && !player.GetComponent<CharacterController>().enabled)
                {
                    inv = false;
                }
                if (inv && player.GetComponent<CharacterController>().enabled && !aga)
                {
                    RaycastHit hit;
                    // The ray only hits colliders on layers set in this mask (bit 13). A Stenka on
                    // another layer is never found.
                    int layerMask = 8192;
                    if (CnControls.CnInputManager.GetButtonDown("Jumping"))
                    {
                        // The ray starts 0.8 above the player's pivot when the player is upright
                        // (one unit along up, then 0.2 down world y) and reaches 1.5 forward.
                        if (Physics.Raycast(player.transform.position + player.transform.up - new Vector3(0, 0.2f, 0), player.transform.forward, out hit, 1.5f, layerMask))
                        {
                            // A climb is refused while the jump states on animator layers 1, 0 and
                            // 11 are playing.
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("Jump_walk_lu_ALL"))
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("jump"))
                                {
                                    if (hit.collider.gameObject == Stenka.gameObject)
                                    {
                                        if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1"))
                                        {
                                            aga = true;
                                            player.GetComponent<Animator>().SetFloat("Speed", 0f, 0.1f, Time.deltaTime);
                                            player.GetComponent<Animator>().SetFloat("Direction", 0f, 0.1f, Time.deltaTime);
                                            player.GetComponent<gg_anim>().otkl = true;
                                            // Clearing inv makes each entry into the trigger good
                                            // for one climb.
                                            inv = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (aga)
                {
                    timer -= Time.deltaTime;
                    // The controller stays disabled for the whole timer, so controller-driven
                    // movement does not act until it is re-enabled below.
                    player.GetComponent<CharacterController>().enabled = false;
                    player.GetComponent<Animator>().SetFloat("Speed", 0f, 0.1f, Time.deltaTime);
                    player.GetComponent<Animator>().SetFloat("Direction", 0f, 0.1f, Time.deltaTime);
                    if (!isp)
                    {
                        isp = true;
                        // Slerp between two identical points returns that point, so these branches
                        // place the player just like the direct assignments below. The four
                        // branches cover uskor 0 with any dvig, and uskor 1 with dvig 0 or 1. Any
                        // other values leave the player where it is.
                        if (x && player.GetComponent<gg_anim>().uskor == 0 || x && player.GetComponent<gg_anim>().uskor == 1 && player.GetComponent<gg_anim>().dvig == 0)
                        {
                            // Example with x true, toch at x = 4, the player at (1, 2, 5) and viso
                            // 1.5: the player ends at (4, 3.5, 5).
                            player.transform.position = Vector3.Slerp(new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z), new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z), Time.deltaTime * 5);
                        }

                        if (!x && player.GetComponent<gg_anim>().uskor == 0 || !x && player.GetComponent<gg_anim>().uskor == 1 && player.GetComponent<gg_anim>().dvig == 0)
                        {
                            player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z), Time.deltaTime * 5);
                        }

                        if (x && player.GetComponent<gg_anim>().uskor == 1 && player.GetComponent<gg_anim>().dvig == 1)
                        {
                            player.transform.position = new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z);
                        }

                        if (!x && player.GetComponent<gg_anim>().uskor == 1 && player.GetComponent<gg_anim>().dvig == 1)
                        {
                            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z);
                        }
                    }
                    // Starting from 1, timer lasts about one second of frames. It is then set back
                    // to 1 for the next climb, and Ruka and Ruka2 become -1.
                    if (timer <= 0)
                    {
                        player.GetComponent<CharacterController>().enabled = true;
                        timer = 1f;
                        aga = false;
                        isp = false;
                        player.GetComponent<gg_anim>().Ruka2 = -1;
                        player.GetComponent<gg_anim>().Ruka = -1;
                        player.GetComponent<gg_anim>().otkl = false;
                    }
                }
            }
            // Same sequence for a player that has gg_anims; its otkl, uskor, dvig, Ruka and Ruka2
            // are used instead.
            if (player.GetComponent<gg_anims>())
            {
                if (inv && !player.GetComponent<CharacterController>().enabled)
                {
                    inv = false;
                }
                if (inv && player.GetComponent<CharacterController>().enabled && !aga)
                {
                    RaycastHit hit;
                    int layerMask = 8192;
                    if (CnControls.CnInputManager.GetButtonDown("Jumping"))
                    {
                        if (Physics.Raycast(player.transform.position + player.transform.up - new Vector3(0, 0.2f, 0), player.transform.forward, out hit, 1.5f, layerMask))
                        {
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).IsName("Jump_walk_lu_ALL"))
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("jump"))
                                {
                                    if (hit.collider.gameObject == Stenka.gameObject)
                                    {
                                        if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1"))
                                        {
                                            aga = true;
                                            player.GetComponent<Animator>().SetFloat("Speed", 0f, 0.1f, Time.deltaTime);
                                            player.GetComponent<Animator>().SetFloat("Direction", 0f, 0.1f, Time.deltaTime);
                                            player.GetComponent<gg_anims>().otkl = true;
                                            inv = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (aga)
                {
                    timer -= Time.deltaTime;
                    player.GetComponent<CharacterController>().enabled = false;
                    player.GetComponent<Animator>().SetFloat("Speed", 0f, 0.1f, Time.deltaTime);
                    player.GetComponent<Animator>().SetFloat("Direction", 0f, 0.1f, Time.deltaTime);
                    if (!isp)
                    {
                        isp = true;
                        if (x && player.GetComponent<gg_anims>().uskor == 0 || x && player.GetComponent<gg_anims>().uskor == 1 && player.GetComponent<gg_anims>().dvig == 0)
                        {
                            player.transform.position = Vector3.Slerp(new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z), new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z), Time.deltaTime * 5);
                        }

                        if (!x && player.GetComponent<gg_anims>().uskor == 0 || !x && player.GetComponent<gg_anims>().uskor == 1 && player.GetComponent<gg_anims>().dvig == 0)
                        {
                            player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z), Time.deltaTime * 5);
                        }

                        if (x && player.GetComponent<gg_anims>().uskor == 1 && player.GetComponent<gg_anims>().dvig == 1)
                        {
                            player.transform.position = new Vector3(toch.transform.position.x, player.transform.position.y + viso, player.transform.position.z);
                        }

                        if (!x && player.GetComponent<gg_anims>().uskor == 1 && player.GetComponent<gg_anims>().dvig == 1)
                        {
                            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + viso, toch.transform.position.z);
                        }
                    }
                    if (timer <= 0)
                    {
                        player.GetComponent<CharacterController>().enabled = true;
                        timer = 1f;
                        aga = false;
                        isp = false;
                        player.GetComponent<gg_anims>().Ruka2 = -1;
                        player.GetComponent<gg_anims>().Ruka = -1;
                        player.GetComponent<gg_anims>().otkl = false;
                    }
                }
            }
           
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Only a Player-tagged collider whose player component has players set arms the wall. Its
        // GameObject is kept in player for Update.
        if (other.tag == "Player" && other.GetComponent<player>().players)
        {
            inv = true;
            player = other.gameObject;
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving only clears inv. A climb in progress keeps running, because player and aga are
        // left as they are.
        if (other.tag == "Player" && other.GetComponent<player>().players)
        {
            inv = false;
        }
    }
}
