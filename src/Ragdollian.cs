/*
 * Switches one collider and Rigidbody on a body part between an animation-driven state and a
 * physics-driven ragdoll state, following the character object vr. The cube, sphere and caps flags
 * say which collider type on this object is toggled, and mode flags choose what is watched. horse
 * follows Smertlosh.umer and padau, and bandit and knight are set from vr's tag and follow mertv
 * or mertv1. player and quest follow whether vr's Animator is active. In the ragdoll state the
 * Rigidbody is non-kinematic and the collider solid, and srab, srab1 and isKinematic stop each
 * switch from repeating every frame.
 */
using UnityEngine;

public class Ragdollian : MonoBehaviour {
    public GameObject vr;
    public bool sphere;
    public bool caps;
    public bool cube;

    /// <summary>
    /// srab1 is set when the part goes ragdoll and cleared when it goes back; srab is set when it
    /// goes animated and is cleared again only by the horse ragdoll switch.
    /// </summary>
    private bool srab1;
    private bool srab;
    private bool bandit;
    private bool knight;
    public bool player;
    public bool horse;
    private bool luchn;
    /// <summary>
    /// Set when the horse went ragdoll through padau; the switch back to animated requires it.
    /// </summary>
    private bool padal;
    public bool quest;


    SphereCollider sc;
    BoxCollider bc;
    CapsuleCollider cc;
    Rigidbody rb;
    Smertlosh slosh;
    II_LUCHNIK il;
    II_BANDIT ib;
    II_RICAR ir;
    Animator anim;
    Transform tr;
    /// <summary>
    /// Only the caches a mode reads must exist on vr: slosh for horse, ib or il for bandit, ir for
    /// knight, and anim for player and quest. The collider for an unset shape flag stays null and
    /// is never touched.
    /// </summary>
    void Start() {

        if (vr.tag == "Bandit" && bandit == false)
        {
            bandit = true;
            luchn = vr.GetComponent<Bandos>().Luchnik;
        }
        if(vr.tag == "Knight" && knight == false)
        {
            knight = true;
        }
        if (cube == true)
        {
            bc = gameObject.GetComponent<BoxCollider>();
        }
        if (sphere == true)
        {
            sc = gameObject.GetComponent<SphereCollider>();
        }
        if (caps == true)
        {
            cc = gameObject.GetComponent<CapsuleCollider>();
        }
        rb = gameObject.GetComponent<Rigidbody>();
        slosh = vr.GetComponent<Smertlosh>();
        il = vr.GetComponent<II_LUCHNIK>();
        ib = vr.GetComponent<II_BANDIT>();
        ir = vr.GetComponent<II_RICAR>();
        anim = vr.GetComponent<Animator>();
        tr = transform;
        // A living horse starts in the animated state, and srab marks that switch as done.
        if (horse == true && slosh.umer == false && srab == false)
        {
            if (cube == true)
            {
                bc.enabled = false;
                bc.isTrigger = true;
            }
            if (sphere == true)
            {
                sc.enabled = false;
                sc.isTrigger = true;
            }
            if (caps == true)
            {
                cc.enabled = false;
                cc.isTrigger = true;
            }
            rb.isKinematic = true;
            srab1 = false;
            srab = true;
        }
    }

    void Update() {

        if (horse == true)
        {
            // Recovery from a fall needs padal from an earlier padau ragdoll, so a horse that went
            // ragdoll only through umer never comes back here.
            if (horse == true && slosh.umer == false && srab == false && slosh.padau == false && padal == true && rb.isKinematic == false)
            {
                if (cube == true)
                {
                    bc.enabled = false;
                    bc.isTrigger = true;
                }
                if (sphere == true)
                {
                    sc.enabled = false;
                    sc.isTrigger = true;
                    // The sphere part is snapped back onto its parent's rotation and position,
                    // since physics moved it freely while it was non-kinematic.
                    tr.rotation = new Quaternion(tr.parent.rotation.x, tr.parent.rotation.y, tr.parent.rotation.z, tr.parent.rotation.w);
                    tr.position = new Vector3(tr.parent.position.x, tr.parent.position.y, tr.parent.position.z);
                }
                if (caps == true)
                {
                    cc.enabled = false;
                    cc.isTrigger = true;
                }
                rb.isKinematic = true;
                srab1 = false;
                srab = true;
                padal = false;
            }
            // && binds tighter than ||, so this reads as (umer, srab1 unset and kinematic) or
            // (padau and kinematic); the padau case ignores srab1, so a fall switches even right
            // after a recovery.
            if (horse == true && slosh.umer == true && srab1 == false && rb.isKinematic == true || horse == true && slosh.padau == true && rb.isKinematic == true)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = false;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = false;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = false;
                }
                rb.isKinematic = false;
                gameObject.layer = 0;
                srab1 = true;
                srab = false;
                if (slosh.padau == true)
                {
                    padal = true;
                }
            }
        }
        if (bandit == true)
        {
            // luchn, copied once from Bandos.Luchnik in Start, chooses which mertv is read; a
            // living enemy's part that is not yet kinematic is put into the animated state.
            if (luchn == true && il.mertv == 0 && srab == false && rb.isKinematic == false || luchn == false && ib.mertv == 0 && srab == false && rb.isKinematic == false)
            {
                if (cube == true)
                {
                    bc.enabled = false;
                    bc.isTrigger = true;
                }
                if (sphere == true)
                {
                    sc.enabled = false;
                    sc.isTrigger = true;
                }
                if (caps == true)
                {
                    cc.enabled = false;
                    cc.isTrigger = true;
                }
                rb.isKinematic = true;
                srab1 = false;
                srab = true;
            }
            // srab is left true on this switch, so the block above never runs again and the part
            // stays ragdoll even if mertv later returns to 0.
            if (bandit == true && luchn == false && ib.mertv != 0 && srab1 == false && rb.isKinematic == true || bandit == true && luchn == true && il.mertv != 0 && srab1 == false && rb.isKinematic == true)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = false;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = false;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = false;
                }
                rb.isKinematic = false;
                gameObject.layer = 0;
                srab1 = true;
            }
        }
        if(knight == true)
        {
            // Knight parts use mertv1, and as with bandits srab is not cleared, so the switch back
            // below runs only once, on the first frame a living knight's part is not kinematic.
            if (knight == true && ir.mertv1 != 0 && srab1 == false && rb.isKinematic == true)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = false;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = false;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = false;
                }
                rb.isKinematic = false;
                gameObject.layer = 0;
                srab1 = true;
            }
            if (ir.mertv1 == 0 && srab == false && rb.isKinematic == false)
            {
                if (cube == true)
                {
                    bc.enabled = false;
                    bc.isTrigger = true;
                }
                if (sphere == true)
                {
                    sc.enabled = false;
                    sc.isTrigger = true;
                }
                if (caps == true)
                {
                    cc.enabled = false;
                    cc.isTrigger = true;
                }
                rb.isKinematic = true;
                srab1 = false;
                srab = true;
            }
        }
        if(this.player == true)
        {
            // isActiveAndEnabled is false when vr's Animator or its object is disabled, which
            // triggers the player ragdoll; the player's layer is left unchanged.
            if (anim.isActiveAndEnabled == false && srab1 == false && rb.isKinematic == true)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = false;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = false;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = false;
                }
                rb.isKinematic = false;
                srab1 = true;
            }

            // The return requires the Animator bool Empty to be false, and unlike the enemy switch
            // the collider stays enabled as a trigger.
            if (anim.isActiveAndEnabled == true && rb.isKinematic == false && anim.GetBool("Empty") == false)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = true;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = true;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = true;
                }
                rb.isKinematic = true;
                srab1 = false;
                srab = true;
            }
        }
        if (quest == true)
        {
            // These are the same two switches as for the player, except that the ragdoll state
            // also moves the part to layer 0 and the return does not check Empty.
            if (anim.isActiveAndEnabled == false && srab1 == false && rb.isKinematic == true)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = false;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = false;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = false;
                }
                rb.isKinematic = false;
                srab1 = true;
                gameObject.layer = 0;
            }

            if (anim.isActiveAndEnabled == true && rb.isKinematic == false)
            {
                if (cube == true)
                {
                    bc.enabled = true;
                    bc.isTrigger = true;
                }
                if (sphere == true)
                {
                    sc.enabled = true;
                    sc.isTrigger = true;
                }
                if (caps == true)
                {
                    cc.enabled = true;
                    cc.isTrigger = true;
                }
                rb.isKinematic = true;
                srab1 = false;
                srab = true;
            }
        }
    }
}
