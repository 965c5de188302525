/*
 * Drives a rideable mount. Each frame it can save or restore the mount's state through
 * PlayerPrefs, and it lets a player inside its trigger hold a button to mount or dismount. While
 * mounted it steers and moves the mount's CharacterController from camera-relative input and plays
 * a scripted jump arc in FixedUpdate; it also applies gravity, fall damage and throws on steep
 * ground. The rider is controlled by writing straight into its gg_anim fields, its Animator and
 * its transform, and by parenting it under horse. Two Horse components are linked through dr: each
 * writes mojk, timers and fall state into the other, and mojk set on one makes that one's Update
 * stop after its save handlers. player must be assigned, in the Inspector or by OnTriggerEnter,
 * before Update reaches its main gate, which reads player's gg_anim every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Horse : MonoBehaviour
{

    /// <summary>
    /// The object that is actually moved and animated. Start reads its Animator and
    /// CharacterController, and its BoxCollider, tag, layer and transform are changed throughout,
    /// so it need not be the object this component sits on.
    /// </summary>
    public GameObject horse;
    /// <summary>
    /// Shown only while zalez is 1, with Zdor filled to HP every frame in that state.
    /// </summary>
    public GameObject panzd;
    public Image Zdor;
    public GameObject UI;
    /// <summary>
    /// Mirrors HP every frame while HP is above zero and is emptied on death.
    /// </summary>
    public Image UIHP;
    public GameObject UINICK;
    /// <summary>
    /// UIhp and UINICK swap while not mounted: the HP bar shows while bilud is true, otherwise the
    /// nick shows. Both are hidden while zalez is 1.
    /// </summary>
    public GameObject UIhp;
    public GameObject point;
    public GameObject point1;
    /// <summary>
    /// Soobh is the hold prompt shown while Podbor is held for mounting or dismounting; shk is its
    /// fill image.
    /// </summary>
    public GameObject Soobh;
    /// <summary>
    /// Soobhen is the approach prompt, shown while the player is inside the trigger and zalez is 0.
    /// </summary>
    public GameObject Soobhen;
    public GameObject Dihan;
    /// <summary>
    /// Hidden on mounting and shown again by every dismount path, whether calm, thrown, fall or
    /// death.
    /// </summary>
    public GameObject[] buttons;
    /// <summary>
    /// buttonss[0] and buttonss[1] are always recolored together: colrs[0] for walking, colrs[1]
    /// for galloping. Both arrays therefore need at least two entries.
    /// </summary>
    public Image[] buttonss;
    public Color[] colrs;
    /// <summary>
    /// The horse is moved to Hips.position when the lying-down part of a fall ends.
    /// </summary>
    public Transform Hips;
    public Transform spina;
    public Image shk;
    /// <summary>
    /// Another object carrying a Horse. This script sets its mojk, hold timer, locks, player, HP
    /// and fall fields, and deactivates it on death or when restoring a mounted save.
    /// </summary>
    public GameObject dr;
    /// <summary>
    /// Compared with the player's position on the ground plane; when the two are closer than 0.1,
    /// the mounted part of Update returns early.
    /// </summary>
    public GameObject cb;
    public Animator animator;
    /// <summary>
    /// Holds stick input first, then the camera-space steering direction; its y is then overwritten
    /// with gravityforce for cc.Move.
    /// </summary>
    public Vector3 moveVector;
    /// <summary>
    /// Read through GetComponent&lt;gg_anim&gt; by the main gate on every frame, so it has to
    /// reference an object with gg_anim, Animator, CharacterController and FootIK.
    /// </summary>
    public GameObject player;
    public GameObject icon;
    /// <summary>
    /// While mojk is true, this Horse's Update only saves. The code sets it on the Horse on dr
    /// during mounting.
    /// </summary>
    public bool mojk;
    /// <summary>
    /// zalez is 1 from the moment the rider is parented under horse until any dismount path sets it
    /// back to 0. Tag, layer, panels, UI and saves all follow it.
    /// </summary>
    public int zalez;
    /// <summary>
    /// dvig is 1 when the last mounted frame had steering input. At dismount it chooses between the
    /// calm Getoff path (0) and being thrown (1).
    /// </summary>
    public int dvig;
    /// <summary>
    /// uskor toggles with Uskoren between 0, a walk at 4 units per second, and 1, a gallop at 12,
    /// scaled by stick deflection.
    /// </summary>
    int uskor;
    /// <summary>
    /// Starts at 1 and is fed straight into fillAmount, so the bars read it as a 0 to 1 fraction.
    /// </summary>
    public float HP = 1;
    CharacterController cc;
    /// <summary>
    /// time and timse chain the seating delay. sad runs time for 0.2 s, then sads runs timse for
    /// 0.5 s, so the rider is placed and sda set 0.7 s after mounting.
    /// </summary>
    float time = 0.2f;
    float timse = 0.5f;
    /// <summary>
    /// pr is the jump clock. It starts at 1 and FixedUpdate counts it to 0. The rider is raised
    /// while pr is above 0.59 and lowered at or below 0.4, and Update lets gravity act on the horse
    /// once pr is at or below 0.2.
    /// </summary>
    float pr = 1;
    /// <summary>
    /// timed keeps Gallop on for 1 s after Udar, counting only while the rider's hud is false.
    /// </summary>
    float timed = 1f;
    /// <summary>
    /// ojd is the 0.5 s landing cooldown during which ojid blocks another jump.
    /// </summary>
    float ojd = 0.5f;
    /// <summary>
    /// slez (dismount) and zal (mount) are hold timers that start at 0.5. The prompt fill is 1 - 2
    /// × timer, so 0.5 shows empty, 0.25 shows half and 0 shows full.
    /// </summary>
    float slez = 0.5f;
    public float zal = 0.5f;
    /// <summary>
    /// rest is the 0.5 s that perez stays true after a mount or dismount.
    /// </summary>
    float rest = 0.5f;
    /// <summary>
    /// sg delays clearing moj by 0.5 s after Podbor is released.
    /// </summary>
    float sg = 0.5f;
    /// <summary>
    /// sprs is the 0.7 s after which the horse's BoxCollider and CharacterController are re-enabled
    /// once sprig is set.
    /// </summary>
    public float sprs = 0.7f;
    /// <summary>
    /// udar counts down while bilud is true and clears bilud at zero. Nothing here sets it back, so
    /// after the first run bilud clears on the next frame it is set.
    /// </summary>
    public float udar = 2;
    /// <summary>
    /// Damage on landing is -lastVelocity × fallDamageCoef, but only when lastVelocity is below
    /// velocityLimit. Landing at -20 costs 0.4 HP; landing at -14 or slower costs nothing.
    /// </summary>
    float fallDamageCoef = 0.02f;
    float velocityLimit = -14;
    /// <summary>
    /// pad and pads are the two stages of a fall: 2 s lying still, then 1 s more before the horse
    /// is moved to Hips and re-enabled. Both are reset to 2 and 1 afterwards.
    /// </summary>
    public float pad = 2;
    public float pads = 1;
    /// <summary>
    /// Vertical speed accumulated by Gravity and passed to cc.Move.
    /// </summary>
    float gravityforce;
    /// <summary>
    /// Set by OnTriggerEnter for a Player whose players flag is true, and cleared by OnTriggerExit
    /// for any Player-tagged collider.
    /// </summary>
    public bool vzon;
    /// <summary>
    /// Blocks the mount and dismount holds for the rest of any frame in which a state change set
    /// it. It is cleared at the end of each full pass through the HP &gt; 0 block.
    /// </summary>
    public bool sek;
    /// <summary>
    /// When true, mounting fires Getons instead of Geton.
    /// </summary>
    public bool bok;
    /// <summary>
    /// The rider's height above horse's pivot while seated; the seating code adds a further 0.5 in
    /// some places.
    /// </summary>
    public float viso;
    bool sad;
    bool sads;
    public float povorot;
    float izm;
    /// <summary>
    /// Set when the seating delay ends. While the horse is not jumping, it pins the rider's y to
    /// horse y + viso.
    /// </summary>
    bool sda;
    /// <summary>
    /// True during a jump. It blocks gallop toggling, steering, normal gravity and ground
    /// alignment, and while mounted it pushes the horse forward at 10 units per second.
    /// </summary>
    bool prig;
    /// <summary>
    /// Set by Udar; holds Gallop for timed seconds.
    /// </summary>
    bool ud;
    /// <summary>
    /// Set when a jump ends; blocks Jumping until ojd runs out.
    /// </summary>
    bool ojid;
    /// <summary>
    /// perez and moj both lock out the mount and dismount holds. perez clears after rest runs out;
    /// moj clears once Podbor is released and sg elapses.
    /// </summary>
    bool perez;
    bool moj;
    /// <summary>
    /// Appended to every PlayerPrefs key, so horses with different nomer keep separate saves.
    /// </summary>
    public int nomer;
    /// <summary>
    /// Set after either load runs, so each component restores at most once while it lives.
    /// </summary>
    bool srobi;
    /// <summary>
    /// Set on Podbor release; starts the sg countdown that clears moj.
    /// </summary>
    bool sfg;
    /// <summary>
    /// Starts the sprs countdown that re-enables the horse's colliders.
    /// </summary>
    public bool sprig;
    /// <summary>
    /// While true and not mounted, the HP bar replaces the nick until udar runs out.
    /// </summary>
    public bool bilud;
    /// <summary>
    /// The last airborne vertical velocity of cc, checked on the first grounded frame after a fall.
    /// </summary>
    float lastVelocity;
    /// <summary>
    /// Passed to Smertlosh and dr every frame. It is set on a hard landing or a steep slope and
    /// cleared when pad runs out.
    /// </summary>
    public bool padau;
    public float angle;
    /// <summary>
    /// vrement stays true for vremnn seconds, set to 1 on mounting. Meanwhile the horse is kept
    /// upright and ground alignment is skipped.
    /// </summary>
    public bool vrement;
    public float vremnn;
    private bool padanu;
    /// <summary>
    /// pere and pereh form a 0.5 s guard between Nakl triggers; they are also started whenever
    /// Gallop is switched off.
    /// </summary>
    bool pere;
    float pereh;
    /// <summary>
    /// While moving, the rider's y is set to jopa.position.y - 1.35 each frame.
    /// </summary>
    public Transform jopa;
    /// <summary>
    /// pointchis and pointchis2 are the local x and z the rider is pinned to while the horse moves.
    /// </summary>
    public float pointchis;
    public float pointchis2;


    /// <summary>
    /// hna's Stoyat.hn being true stops forward movement. hea's TOnetRic.vvode being true kills the
    /// horse the same way HP 0 does.
    /// </summary>
    public GameObject hna;
    public GameObject hea;
    // Start is called before the first frame update
    void Start()
    {
        // Cached from horse, not from this object, so horse must carry an Animator and a
        // CharacterController.
        animator = horse.GetComponent < Animator>();
        cc = horse.GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
       
        // Each side saves its own keys whatever mojk is, because each side loads them.
        if (CnControls.CnInputManager.GetButtonDown("Saves"))
        {
            // Zalez and Uskorl are written only when player is set; position, rotation and HP are
            // always written.
            if (player != null)
            {
                PlayerPrefs.SetInt("Zalez:" + nomer, zalez);
                PlayerPrefs.SetInt("Uskorl:" + nomer, uskor);

            }
            PlayerPrefs.SetFloat("PositionXl:" + nomer, horse.transform.position.x);
            PlayerPrefs.SetFloat("PositionYl:" + nomer, horse.transform.position.y);
            PlayerPrefs.SetFloat("PositionZl:" + nomer, horse.transform.position.z);
            // Rotation is stored as Euler angles, which the load sets back.
            PlayerPrefs.SetFloat("RotationXl:" + nomer, horse.transform.eulerAngles.x);
            PlayerPrefs.SetFloat("RotationYl:" + nomer, horse.transform.eulerAngles.y);
            PlayerPrefs.SetFloat("RotationZl:" + nomer, horse.transform.eulerAngles.z);
            PlayerPrefs.SetFloat("HPhu:" + nomer, HP);
            // Writes the keys to disk at once, so the slot survives a later quit.
            PlayerPrefs.Save();

        }

        // Second slot: the same fields under keys ending in 1, with HP under HPhus. The Najato1:
        // branch reads it back.
        if (CnControls.CnInputManager.GetButtonDown("Savesd"))
        {
            if (player != null)
            {
                PlayerPrefs.SetInt("Zalez1:" + nomer, zalez);
                PlayerPrefs.SetInt("Uskorl1:" + nomer, uskor);

            }
            PlayerPrefs.SetFloat("PositionXl1:" + nomer, horse.transform.position.x);
            PlayerPrefs.SetFloat("PositionYl1:" + nomer, horse.transform.position.y);
            PlayerPrefs.SetFloat("PositionZl1:" + nomer, horse.transform.position.z);
            PlayerPrefs.SetFloat("RotationXl1:" + nomer, horse.transform.eulerAngles.x);
            PlayerPrefs.SetFloat("RotationYl1:" + nomer, horse.transform.eulerAngles.y);
            PlayerPrefs.SetFloat("RotationZl1:" + nomer, horse.transform.eulerAngles.z);
            PlayerPrefs.SetFloat("HPhus:" + nomer, HP);
            PlayerPrefs.Save();

        }

        // && binds tighter than ||, so this reads (not mojk and not riding) or (not mojk and
        // riding and parented under the same object as this Horse). While mojk is true the rest
        // of Update is skipped.
        if(!mojk && !player.GetComponent<gg_anim>().horse || !mojk && player.GetComponent<gg_anim>().horse && player.transform.parent == transform.parent)
        {
            // The panel and layer are switched only when they differ, putting horse on layer 13
            // while mounted and layer 9 otherwise.
            if(zalez == 1)
            {
                if(panzd.activeInHierarchy == false)
                {
                    panzd.SetActive(true);
                    horse.layer = 13;
                }
                Zdor.fillAmount = HP;
            }
            else
            {
                if (panzd.activeInHierarchy == true)
                {
                    panzd.SetActive(false);
                    horse.layer = 9;
                }
            }
            // The tag follows zalez: Krov while mounted, Untagged when free.
            if (zalez == 1 && horse.tag != "Krov")
            {
                horse.tag = "Krov";
            }
            if (zalez == 0 && horse.tag != "Untagged")
            {
                horse.tag = "Untagged";
            }
            // Death is triggered by HP at or below 0 or by hea's vvode flag. HP is clamped to
            // exactly 0, so the HP > 0 block below is skipped on this frame and later ones.
            if (HP <= 0 || hea.GetComponent<TOnetRic>().vvode)
            {
                if(HP > 0)
                {
                    HP = 0;
                }
                horse.tag = "Untagged";
                animator.enabled = false;
                // Deactivating this object stops Update on later frames, but the rest of this call
                // still runs.
                gameObject.SetActive(false);
                dr.SetActive(false);
                cc.enabled = false;
                horse.GetComponent< BoxCollider>().enabled = false;
                UIHP.fillAmount = 0;
                horse.GetComponent<Smertlosh>().umer = true;
                UI.SetActive(false);
                Soobh.SetActive(false);
                Soobhen.SetActive(false);
                Dihan.SetActive(false);
                // A mounted rider is thrown. Its collider is reset to height 1.7, radius 0.3 and
                // centre 0.9355, Downs and slosh are set, FootIK is turned off, it is unparented,
                // and its horse flag is cleared.
                if (zalez == 1) {
          
                    if(uskor == 1)
                    {
                        animator.SetBool("Run", false);
                        player.GetComponent<Animator>().SetBool("Slezanie", true);
                    }
                        // The rider's Speed and Direction damp toward 0 with a 0.1 s damping time
                        // instead of snapping.
                        player.GetComponent<gg_anim>().animator.SetFloat("Speed", 0, 0.1f, Time.deltaTime);
                        player.GetComponent<gg_anim>().animator.SetFloat("Direction", 0, 0.1f, Time.deltaTime);
                        player.GetComponent<gg_anim>().padau = true;
                        player.GetComponent<gg_anim>().prisel = 0;
                        player.GetComponent<gg_anim>().cc.height = 1.7f;
                        player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().radius = 0.3f;
                        player.GetComponent<gg_anim>().cc.center = new Vector3(0, 1.1f, 0);
                        player.GetComponent<gg_anim>().zah = 0;
                        player.GetComponent<gg_anim>().uskor = 0;
                        buttonss[0].color = colrs[0];
                        buttonss[1].color = colrs[0];
                        player.GetComponent<gg_anim>().animator.SetBool("Downs", true);
                        player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.9355f, 0);
                        player.GetComponent<gg_anim>().gameObject.GetComponent<FootIK>().enabled = false;
                        player.GetComponent<Animator>().SetTrigger("slosh");
                        sprig = true;
                        moveVector = Vector3.zero;
                        // Zeroes the x and z components and keeps y and w, removing the tilt
                        // picked up while riding.
                        player.transform.rotation = new Quaternion(0, player.transform.rotation.y, 0, player.transform.rotation.w);
                    dvig = 0;
                    sek = true;
                    icon.SetActive(false);
                    zalez = 0;
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].SetActive(true);
                    }
                    player.GetComponent<gg_anim>().horse = false;
                    player.transform.parent = null;
                    sda = false;
                    slez = 0.5f;
                    // perez and moj lock the mount hold, so the player cannot climb back on right
                    // away.
                    perez = true;
                    moj = true;
                    player.GetComponent<gg_anim>().pad = 2.5f;
                    animator.SetFloat("Speed", 0, 0, Time.deltaTime);
                    animator.SetFloat("Direction", 0, 0, Time.deltaTime);
                    Soobhen.SetActive(false);
                    Soobh.SetActive(false);
                    uskor = 0;
                    buttonss[0].color = colrs[0];
                    buttonss[1].color = colrs[0];
                }
               
            }

            if(HP > 0)
            {
                
                    // If the Horse on dr has died, this one hides its prompts and deactivates too.
                    if (dr.GetComponent<Horse>().HP <= 0) {
                    Soobh.SetActive(false);
                    Soobhen.SetActive(false);
                    gameObject.SetActive(false);
                }
                
                // While the player is inside the trigger and not mounted, the Horse on dr gets
                // mojk, which skips its Update after the saves. Its hold timer and locks are reset
                // unless the rider is still in the get-off animation.
                if (vzon == true && zalez == 0)
                {
                    Soobhen.SetActive(true);
                    dr.GetComponent<Horse>().mojk = true;
                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
                    {
                        dr.GetComponent<Horse>().zal = 0.5f;
                        dr.GetComponent<Horse>().perez = false;
                        dr.GetComponent<Horse>().moj = false;
                        icon.SetActive(true);
                    }
                }
               
                // Smertlosh on horse receives padau every frame.
                horse.GetComponent<Smertlosh>().padau = padau;
                UIHP.fillAmount = HP;
                // lastVelocity holds the vertical speed from the last airborne frame; it is
                // checked only on grounded frames.
                if (cc.isGrounded)
                {
                    if (lastVelocity < velocityLimit)
                    {
                        // Example: lastVelocity -20 gives 20 × 0.02 = 0.4 HP lost. lastVelocity is
                        // then zeroed so the hit applies once.
                        float fallDamage = -lastVelocity * fallDamageCoef;
                        HP -= fallDamage;
                        lastVelocity = 0;
                        padau = true;
                        padanu = true;

                        if (player.GetComponent<gg_anim>().horse == true)
                        {
                            if (uskor == 1)
                            {
                                animator.SetBool("Run", false);
                                player.GetComponent<Animator>().SetBool("Slezanie", true);
                            }
                            // A mounted rider takes half: 0.2 HP for the -20 landing above.
                            player.GetComponent<gg_anim>().HP -= fallDamage / 2;
                            player.GetComponent<gg_anim>().padau = true;
                            player.GetComponent<gg_anim>().prisel = 0;
                            player.GetComponent<gg_anim>().cc.height = 1.7f;
                            player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().radius = 0.3f;
                            player.GetComponent<gg_anim>().cc.center = new Vector3(0, 1.1f, 0);
                            player.GetComponent<gg_anim>().zah = 0;
                            player.GetComponent<gg_anim>().uskor = 0;
                            buttonss[0].color = colrs[0];
                            buttonss[1].color = colrs[0];
                            player.GetComponent<gg_anim>().animator.SetBool("Downs", true);
                            player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.9355f, 0);
                            player.GetComponent<gg_anim>().gameObject.GetComponent<FootIK>().enabled = false;
                            player.GetComponent<Animator>().SetTrigger("slosh");
                        }
                        // The horse side of a hard landing runs whether or not anyone is riding:
                        // input is cleared, the mount state is reset and the prompts are hidden.
                        sprig = true;
                        moveVector = Vector3.zero;
                        if (player.GetComponent<gg_anim>().horse == true)
                        {
                            player.transform.rotation = new Quaternion(0, player.transform.rotation.y, 0, player.transform.rotation.w);
                        }
                        dvig = 0;
                      
                        sek = true;
                        icon.SetActive(true);
                        // zalez 0 here turns the panel, tag and layer back to the free state on
                        // the next frame.
                        zalez = 0;
                        for (int i = 0; i < buttons.Length; i++)
                        {

                            buttons[i].SetActive(true);
                        }
                        if (player.GetComponent<gg_anim>().horse == true)
                        {
                            player.GetComponent<gg_anim>().horse = false;
                            player.transform.parent = null;
                        }
                        sda = false;
                        slez = 0.5f;
                        perez = true;
                        moj = true;
                        if (player.GetComponent<gg_anim>().horse == true)
                        {
                            player.GetComponent<gg_anim>().pad = 2.5f;
                        }
                        animator.SetFloat("Speed", 0, 0, Time.deltaTime);
                        animator.SetFloat("Direction", 0, 0, Time.deltaTime);
                        Soobhen.SetActive(false);
                        Soobh.SetActive(false);
                        uskor = 0;
                        buttonss[0].color = colrs[0];
                        buttonss[1].color = colrs[0];
                        animator.SetBool("Run", false);
                    }
                  
                }
                else
                {
                    // запомните velocity, пока падаем
                    lastVelocity = cc.velocity.y;
                }

                // The fall runs with animator, cc and BoxCollider off. pad counts down 2 s, then
                // pads counts 1 s; padau drops when pad ends.
                if(padanu == true)
                {
                    animator.enabled = false;
                    cc.enabled = false;
                    transform.position = transform.position;
                    pad -= Time.deltaTime;
                    horse.GetComponent<BoxCollider>().enabled = false;
                    // Mirrored to dr every frame so the linked Horse shows the same fall state.
                    dr.GetComponent<Horse>().padanu = padanu;
                    dr.GetComponent<Horse>().padau = padau;
                    if (pad <= 0)
                    {
                        pads -= Time.deltaTime;
                        padau = false;
                        dr.GetComponent<Horse>().padanu = padanu;
                        dr.GetComponent<Horse>().padau = padau;
                        if (pads <= 0)
                        {
                            // The horse is moved to Hips because the physics pose may have drifted
                            // from the transform. Colliders and animator come back on, and dr gets
                            // this HP and fresh timers.
                            horse.transform.position =Hips.position;
                            animator.enabled = true;
                            pads = 1f;
                            pad = 2f;
                            cc.enabled = true;
                            padanu = false;
                            horse.GetComponent<BoxCollider>().enabled = true;
                            dr.GetComponent<Horse>().HP = HP;
                            dr.GetComponent<Horse>().padanu = false;
                            dr.GetComponent<Horse>().padau = false;
                            dr.GetComponent<Horse>().pads = 1f;
                            dr.GetComponent<Horse>().pad = 2f;
                        }
                    }

                }
                RaycastHit hit;
                // Starts 0.3 above horse's pivot and reaches 0.6 down, so only ground within 0.3
                // below the pivot counts.
                if (Physics.Raycast(horse.transform.position + new Vector3(0, 0.3f, 0), -Vector3.up, out hit, 0.6f))
                {

                    // Example: a Grass slope whose normal is 50° from up exceeds 45 and throws the
                    // horse; a 30° slope does not.
                    angle = Vector3.Angle(hit.normal, Vector3.up);
                    if (angle > 45 && hit.collider.tag == "Grass")
                    {
                      
                        player.GetComponent<gg_anim>().curentState = player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(0);
                        // Skipped while the rider's layer 0 is already in Downs, so a rider still
                        // on the ground is not thrown again.
                        if (!player.GetComponent<gg_anim>().curentState.IsName("Downs"))
                        {
                            // When a fall is already running, only padau and padanu are set again
                            // below.
                            if (padanu == false)
                            {
                                if (player.GetComponent<gg_anim>().horse == true)

                                {
                                    if (uskor == 1)
                                    {
                                        animator.SetBool("Run", false);
                                        player.GetComponent<Animator>().SetBool("Slezanie", true);
                                    }
                                    player.GetComponent<Animator>().SetTrigger("slosh");
                                    player.GetComponent<gg_anim>().padau = true;
                                    player.GetComponent<gg_anim>().prisel = 0;
                                    player.GetComponent<gg_anim>().cc.height = 1.7f;
                                    player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().radius = 0.3f;
                                    player.GetComponent<gg_anim>().cc.center = new Vector3(0, 1.1f, 0);
                                    player.GetComponent<gg_anim>().zah = 0;
                                    player.GetComponent<gg_anim>().uskor = 0;
                                    buttonss[0].color = colrs[0];
                                    buttonss[1].color = colrs[0];
                                    player.GetComponent<gg_anim>().animator.SetBool("Downs", true);
                                    player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.9355f, 0);
                                    player.GetComponent<gg_anim>().gameObject.GetComponent<FootIK>().enabled = false;
                                }
                                sprig = true;
                                moveVector = Vector3.zero;
                                if (player.GetComponent<gg_anim>().horse == true)
                                {
                                    player.transform.rotation = new Quaternion(0, player.transform.rotation.y, 0, player.transform.rotation.w);
                                }
                                dvig = 0;
                                
                                sek = true;
                                icon.SetActive(true);
                                zalez = 0;
                                for (int i = 0; i < buttons.Length; i++)
                                {

                                    buttons[i].SetActive(true);
                                }
                                if (player.GetComponent<gg_anim>().horse == true)
                                {
                                    player.GetComponent<gg_anim>().horse = false;
                                    player.transform.parent = null;
                                }
                                sda = false;
                                slez = 0.5f;
                                perez = true;
                                moj = true;
                                if (player.GetComponent<gg_anim>().horse == true)
                                {
                                    player.GetComponent<gg_anim>().pad = 2.5f;
                                }
                                animator.SetFloat("Speed", 0, 0, Time.deltaTime);
                                animator.SetFloat("Direction", 0, 0, Time.deltaTime);
                                Soobhen.SetActive(false);
                                Soobh.SetActive(false);
                                uskor = 0;
                                buttonss[0].color = colrs[0];
                                buttonss[1].color = colrs[0];
                                animator.SetBool("Run", false);
                            }

                            // Starts the same lying-down sequence as a hard landing.
                            padau = true;
                            padanu = true;

                        }
                    }
                   
                }

                // Each release of Podbor starts sg, after which moj is cleared and holds work
                // again.
                if (CnControls.CnInputManager.GetButtonUp("Podbor"))
                {
                    sfg = true;
                }

                if (sfg == true)
                {
                    sg -= Time.deltaTime;
                    if (sg <= 0)
                    {
                        sg = 0.5f;
                        moj = false;
                        sfg = false;
                    }
                }

                // After 0.7 s the colliders turned off by a dismount or throw are restored.
                if (sprig == true)
                {
                    sprs -= Time.deltaTime;
                    if (sprs <= 0f)
                    {
                        sprs = 0.7f;
                        sprig = false;
                        horse.GetComponent<BoxCollider>().enabled = true;
                        horse.GetComponent<CharacterController>().enabled = true;
                    }

                }

                // Loads the first slot once, when Najato: is 1 and nothing has been loaded yet.
                // Missing keys read back as 0.
                if (PlayerPrefs.GetInt("Najato:") == 1 && !srobi)
                {
                    zalez = PlayerPrefs.GetInt("Zalez:" + nomer);
                    uskor = PlayerPrefs.GetInt("Uskorl:" + nomer);
                    HP = PlayerPrefs.GetFloat("HPhu:" + nomer);
                    horse.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXl:" + nomer), PlayerPrefs.GetFloat("PositionYl:" + nomer), PlayerPrefs.GetFloat("PositionZl:" + nomer));
                    // The saved angles are set, not added, so every side's script can apply them.
                    horse.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXl:" + nomer), PlayerPrefs.GetFloat("RotationYl:" + nomer), PlayerPrefs.GetFloat("RotationZl:" + nomer));
                    // Restores the gallop state and button colours; a uskor value other than 0 or
                    // 1 leaves the animators untouched.
                    if (uskor == 1)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", true);
                        animator.SetBool("Run", true);
                        buttonss[0].color = colrs[1];
                        buttonss[1].color = colrs[1];
                    }
                    if (uskor == 0)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", false);
                        pere = true;
                        pereh = 0.5f;
                        animator.SetBool("Run", false);
                    }


                    // Restoring a mounted save re-parents the rider, turns off its
                    // CharacterController and FootIK, and hides dr. Either way srobi is then set so
                    // the load runs only once.
                    if (zalez == 1)
                    {
                        player.GetComponent<Animator>().SetTrigger("szal");
                        player.GetComponent<gg_anim>().horse = true;
                        player.GetComponent<CharacterController>().enabled = false;
                        player.GetComponent<FootIK>().enabled = false;
                        player.transform.parent = horse.transform;
                        dr.SetActive(false);
                        icon.SetActive(false);
                    }
                    srobi = true;
                }

                // Second slot: reads keys ending in 1, HPhus, and Prig1: to restore prig. A Prig1:
                // value other than 0 or 1 leaves prig as it was.
                if (PlayerPrefs.GetInt("Najato1:") == 1 && !srobi)
                {
                    zalez = PlayerPrefs.GetInt("Zalez1:" + nomer);
                    uskor = PlayerPrefs.GetInt("Uskorl1:" + nomer);
                    HP = PlayerPrefs.GetFloat("HPhus:" + nomer);
                    horse.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXl1:" + nomer), PlayerPrefs.GetFloat("PositionYl1:" + nomer), PlayerPrefs.GetFloat("PositionZl1:" + nomer));
                    horse.transform.eulerAngles = new Vector3(PlayerPrefs.GetFloat("RotationXl1:" + nomer), PlayerPrefs.GetFloat("RotationYl1:" + nomer), PlayerPrefs.GetFloat("RotationZl1:" + nomer));

                    if (PlayerPrefs.GetInt("Prig1:" +nomer)== 1)
                    {
                        prig = true;
                    }
                    if (PlayerPrefs.GetInt("Prig1:" + nomer) == 0)
                    {
                        prig = false;
                        
                    }
                    if (uskor == 1)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", true);
                        animator.SetBool("Run", true);
                        buttonss[0].color = colrs[1];
                        buttonss[1].color = colrs[1];
                    }
                    if (uskor == 0)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", false);
                        pere = true;
                        pereh = 0.5f;
                        animator.SetBool("Run", false);
                    }


                    if (zalez == 1)
                    {
                        player.GetComponent<Animator>().SetTrigger("szal");
                        player.GetComponent<gg_anim>().horse = true;
                        player.GetComponent<CharacterController>().enabled = false;
                        player.GetComponent<FootIK>().enabled = false;
                        player.transform.parent = horse.transform;
                        dr.SetActive(false);
                        icon.SetActive(false);
                    }
                    srobi = true;
                }

                // A mounted jump pushes the horse forward at 10 units per second, about 10 units
                // over the 1 s jump, unless a fall is running.
                if(prig == true && player.GetComponent<gg_anim>().horse == true && padanu != true)
                {
                    horse.GetComponent<CharacterController>().Move( horse.transform.forward * 10f  *  Time.deltaTime);
                    
                }

                // Counts udar down while bilud is set and clears bilud at zero.
                if (bilud == true)
                {
                    udar -= Time.deltaTime;
                    if (udar <= 0f)
                    {
                        bilud = false;
                    }
                }



                if (bilud == false)
                {
                    if (zalez == 0)
                    {
                        UIhp.SetActive(false);
                        UINICK.SetActive(true);

                    }

                  
                }
                else
                {
                    if (zalez == 0)
                    {
                        UIhp.SetActive(true);
                        UINICK.SetActive(false);
                    }
                }
                // Both labels are hidden while mounted, whatever bilud is.
                if (zalez == 1)
                {
                    UIhp.SetActive(false);
                    UINICK.SetActive(false);
                }
                // Landing cooldown: another jump is refused for 0.5 s after the previous one ends.
                if (ojid == true)
                {
                    ojd -= Time.deltaTime;
                    if (ojd <= 0)
                    {
                        ojd = 0.5f;
                        ojid = false;
                    }
                }

                // First stage of seating, started by mounting: after 0.2 s control passes to sads.
                if (sad == true && player != null)
                {
                    time -= Time.deltaTime;
                    if (time <= 0)
                    {
                        time = 0.2f;
                        sad = false;
                        sads = true;

                    }
                }

                if (sads == true && player != null)
                {
                    timse -= Time.deltaTime;
                    if (timse <= 0)
                    {
                        timse = 0.5f;
                        sads = false;
                        sda = true;
                        player.GetComponent<FootIK>().enabled = false;
                        // Slerp between two equal points returns that point, so the rider is set
                        // at point's x and z, at horse y + viso + 0.5.
                        player.transform.position = Vector3.Slerp(new Vector3(point.transform.position.x, horse.transform.position.y + viso + 0.5f, point.transform.position.z), new Vector3(point.transform.position.x, horse.transform.position.y + viso + 0.5f, point.transform.position.z), Time.deltaTime * 50);
                        // Ber and Bers fire only when the rider's oruj or fvz is non-zero.
                        if (player.GetComponent<gg_anim>().oruj != 0)
                        {
                            player.GetComponent<Animator>().SetTrigger("Ber");

                        }
                        if (player.GetComponent<gg_anim>().fvz != 0)
                        {
                            player.GetComponent<Animator>().SetTrigger("Bers");

                        }
                    }
                }
               
                // Clears perez 0.5 s after a mount or dismount.
                if (perez == true)
                {
                    rest -= Time.deltaTime;
                    if (rest <= 0)
                    {
                        perez = false;
                        rest = 0.5f;
                    }
                }



                // Slezanie is cleared whenever the rider's layer 2 is in neither blend tree, so it
                // stays set only while the riding blend trees play.
                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree"))
                {

                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                    {

                        player.GetComponent<Animator>().SetBool("Slezanie", false);
                    }
                }
                // Mount hold: requires zalez 0, the player in the trigger, and no state change
                // earlier in this frame.
                if (zalez == 0 && vzon == true && sek == false)
                {

                    if (CnControls.CnInputManager.GetButton("Podbor"))
                    {
                        if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
                        {

                            if (player != null)
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                                {

                                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                                    {
                                        if (perez == false && moj == false)
                                        {
                                            // The rider's CharacterController is off while seated,
                                            // so this also refuses a rider that is already
                                            // mounted.
                                            if (player.GetComponent<CharacterController>().enabled == true)
                                            {

                                                Soobh.SetActive(true);

                                                // Example: after 0.1 s of holding, zal is 0.4 and
                                                // the fill shows 0.2. Holding 0.5 s fills it and
                                                // completes the mount.
                                                shk.fillAmount = (1 - zal * 2);
                                                zal -= Time.deltaTime;

                                                player.GetComponent<gg_anim>().proigr = true;
                                                // On completion the rider is set up for riding:
                                                // sprint and crouch are cancelled, the get-on
                                                // trigger fires, dr's Update is stopped via mojk,
                                                // and the rider is parented and positioned.
                                                if (zal <= 0)
                                                {
                                                    // For 1 s after mounting the horse is kept upright
                                                    // and ground alignment is skipped.
                                                    vrement = true;
                                                    vremnn = 1f;
                                                    player.GetComponent<gg_anim>().proigr = false;
                                                    if (player.GetComponent<gg_anim>().uskor == 1 || player.GetComponent<gg_anim>().prisel == 1)
                                                    {
                                                        player.GetComponent<gg_anim>().uskor = 0;
                                                        buttonss[0].color = colrs[0];
                                                        buttonss[1].color = colrs[0];
                                                        player.GetComponent<gg_anim>().prisel = 0;
                                                        player.GetComponent<Animator>().SetTrigger("Idle");
                                                    }
                                                    if (bok == false)
                                                    {
                                                        player.GetComponent<Animator>().SetTrigger("Geton");
                                                    }
                                                    if (bok == true)
                                                    {
                                                        player.GetComponent<Animator>().SetTrigger("Getons");
                                                    }
                                                    // dr gets mojk and this player, so the linked Horse
                                                    // stops its own logic while this one is ridden.
                                                    dr.GetComponent<Horse>().mojk = true;
                                                    cc.enabled = true;
                                                    icon.SetActive(false);
                                                    player.transform.rotation = new Quaternion(horse.transform.rotation.x, player.transform.rotation.y, horse.transform.rotation.z, horse.transform.rotation.w);
                                                    dvig = 0;
                                                    player.GetComponent<gg_anim>().moveVector = Vector3.zero;
                                                    moveVector = Vector3.zero;
                                                    dr.GetComponent<Horse>().player = player;
                                                    player.GetComponent<gg_anim>().zah = 0;
                                                    sek = true;
                                                    // The rider's controller is turned off so that it
                                                    // moves only as a child of horse.
                                                    player.GetComponent<CharacterController>().enabled = false;
                                                    zalez = 1;
                                                    for (int i = 0; i < buttons.Length; i++)
                                                    {

                                                        buttons[i].SetActive(false);
                                                    }
                                                    player.GetComponent<gg_anim>().horse = true;
                                                    player.transform.parent = horse.transform;
                                                    Soobhen.SetActive(false);
                                                    sad = true;
                                                    // point1 is used when oruj is non-zero or fvz is 1,
                                                    // point when both are 0. With oruj 0 and any other
                                                    // fvz value, neither branch moves the rider.
                                                    if (player.GetComponent<gg_anim>().oruj != 0 || player.GetComponent<gg_anim>().fvz == 1)
                                                    {
                                                        player.transform.position = new Vector3(point1.transform.position.x, horse.transform.position.y + viso, point1.transform.position.z);

                                                    }
                                                    if (player.GetComponent<gg_anim>().oruj == 0 && player.GetComponent<gg_anim>().fvz == 0)
                                                    {
                                                        player.transform.position = Vector3.Slerp(new Vector3(point.transform.position.x, horse.transform.position.y + viso, point.transform.position.z), new Vector3(point.transform.position.x, horse.transform.position.y + viso, point.transform.position.z), Time.deltaTime * 50);

                                                    }
                                                    player.transform.rotation = new Quaternion(horse.transform.rotation.x, horse.transform.rotation.y, horse.transform.rotation.z, horse.transform.rotation.w);
                                                    // The timer is refilled and perez and moj are set,
                                                    // so the same held button cannot start a dismount
                                                    // right away.
                                                    zal = 0.5f;
                                                    Soobh.SetActive(false);
                                                    perez = true;
                                                    moj = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // Releasing Podbor early throws away mount progress; zal != 0.5 means the hold had
                // started.
                if (CnControls.CnInputManager.GetButtonUp("Podbor") && zalez == 0 && zal != 0.5f)
                {
                    zal = 0.5f;
                    player.GetComponent<gg_anim>().proigr = false;
                    Soobh.SetActive(false);
                }
              
                // Mounted logic: gallop, jump, dismount, steering and movement.
                if (zalez == 1)
                {
                    // The Gallop hold after Udar counts down only while the rider's hud is false;
                    // at the end Gallop turns off unless uskor is 1.
                    if(ud == true && !player.GetComponent<gg_anim>().hud)
                    {
                        timed -= Time.deltaTime;
                        if(timed <= 0)
                        {
                            timed = 1;
                            ud = false;
                            if(uskor == 0){
                                player.GetComponent<Animator>().SetBool("Gallop", false);
                                pere = true;
                                pereh = 0.5f;
                            }
                        }
                    }
                    if (CnControls.CnInputManager.GetButtonDown("Udar"))
                    {
                        ud = true;
                        timed = 1;
                        player.GetComponent<Animator>().SetBool("Gallop", true);
                    }
                    // Gallop can be toggled only outside a jump. Each press flips uskor, the
                    // horse's Run flag, the rider's Gallop flag and the button colours.
                    if (CnControls.CnInputManager.GetButtonDown("Uskoren") && prig == false)
                    {
                        if (uskor == 0)
                        {
                            player.GetComponent<Animator>().SetBool("Gallop", true);
                            animator.SetBool("Run", true);
                            uskor = 1;
                            buttonss[0].color = colrs[1];
                            buttonss[1].color = colrs[1];
                        }
                        else
                        {
                            player.GetComponent<Animator>().SetBool("Gallop", false);
                            pere = true;
                            pereh = 0.5f;
                            animator.SetBool("Run", false);
                            uskor = 0;
                            buttonss[0].color = colrs[0];
                            buttonss[1].color = colrs[0];
                        }
                    }

                    // A jump needs a grounded horse, no active cooldown, and the horse's layer 0
                    // outside jump_only.
                    if (CnControls.CnInputManager.GetButtonDown("Jumping") && cc.isGrounded == true && ojid == false)
                    {
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only") && prig == false)
                        {
                            prig = true;
                            animator.SetTrigger("Jump");
                            player.GetComponent<Animator>().SetBool("Gallop", true);
                            player.GetComponent<gg_anim>().hpri = true;
                            // Strips tilt before the jump so the arc in FixedUpdate starts
                            // upright.
                            horse.transform.rotation = new Quaternion(0, horse.transform.rotation.y, 0, horse.transform.rotation.w);
                            pr = 1f;
                        }

                    }

                    if (sda == true && prig == false)
                    {
                        // Keeps the seated rider at a fixed height over the horse while not
                        // jumping.
                        izm = horse.transform.position.y + viso;
                        player.transform.position = new Vector3(player.transform.position.x, izm, player.transform.position.z);
                    }
                    // Horizontal distance from cb to the rider; the y component is removed so
                    // height does not count.
                    Vector3 kp = cb.transform.position - player.transform.position;
                    kp.y = 0;

                    // Returning here skips the dismount hold, steering, movement, ground
                    // alignment, gravity and the sek reset for this frame.
                    if (kp.magnitude < 0.1)
                    {
                        return;
                    }

                    // Dismount hold: Podbor held for 0.5 s, outside the get-on and get-off
                    // animations, with no locks set.
                    if (CnControls.CnInputManager.GetButton("Podbor"))
                    {
                        if (zalez == 1 && sek == false)
                        {
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                                {
                                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff") && perez == false && moj == false)
                                    {

                                        Soobh.SetActive(true);

                                        shk.fillAmount = (1 - slez * 2);

                                        slez -= Time.deltaTime;

                                        if (slez <= 0)
                                        {
                                            // A calm get-off when standing still. Getoff plays,
                                            // dr's mojk is cleared, the horse's colliders are
                                            // turned off until sprig's 0.7 s ends, and the rider's
                                            // controller is turned back on.
                                            if (dvig == 0)
                                            {
                                                ud= false;
                                                if (uskor == 1)
                                                {
                                                    animator.SetBool("Run", false);
                                                    uskor = 0;
                                                    buttonss[0].color = colrs[0];
                                                    buttonss[1].color = colrs[0];
                                                }
                                                player.GetComponent<Animator>().SetTrigger("Getoff");
                                                dr.GetComponent<Horse>().mojk = false;
                                                pere = true;
                                                pereh = 0.5f;
                                                icon.SetActive(true);

                                                sprig = true;
                                                moveVector = Vector3.zero;
                                                player.transform.rotation = new Quaternion(0, player.transform.rotation.y, 0, player.transform.rotation.w);
                                                animator.SetFloat("Speed", 0, 0, Time.deltaTime);
                                                animator.SetFloat("Direction", 0, 0, Time.deltaTime);
                                                dvig = 0;
                                                sek = true;
                                                icon.SetActive(true);
                                                zalez = 0;
                                                for (int i = 0; i < buttons.Length; i++)
                                                {

                                                    buttons[i].SetActive(true);
                                                }
                                                player.GetComponent<gg_anim>().horse = false;
                                                horse.GetComponent<BoxCollider>().enabled = false;
                                                horse.GetComponent<CharacterController>().enabled = false;
                                                player.transform.parent = null;
                                                sda = false;

                                                player.GetComponent<CharacterController>().enabled = true;
                                                Soobh.SetActive(false);
                                                slez = 0.5f;
                                                perez = true;
                                                moj = true;
                                            }
                                            else
                                            {
                                                if (uskor == 1)
                                                {
                                                    animator.SetBool("Run", false);
                                                    player.GetComponent<Animator>().SetBool("Slezanie", true);
                                                }
                                                player.GetComponent<gg_anim>().animator.SetFloat("Speed", 0, 0.1f, Time.deltaTime);
                                                player.GetComponent<gg_anim>().animator.SetFloat("Direction", 0, 0.1f, Time.deltaTime);
                                                player.GetComponent<gg_anim>().padau = true;
                                                player.GetComponent<gg_anim>().prisel = 0;
                                                player.GetComponent<gg_anim>().cc.height = 1.7f;
                                                player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().radius = 0.3f;
                                                player.GetComponent<gg_anim>().cc.center = new Vector3(0, 1.1f, 0);
                                                player.GetComponent<gg_anim>().zah = 0;
                                                player.GetComponent<gg_anim>().uskor = 0;
                                                buttonss[0].color = colrs[0];
                                                buttonss[1].color = colrs[0];
                                                player.GetComponent<gg_anim>().animator.SetBool("Downs", true);
                                                player.GetComponent<gg_anim>().gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.9355f, 0);
                                                player.GetComponent<gg_anim>().gameObject.GetComponent<FootIK>().enabled = false;
                                                player.GetComponent<Animator>().SetTrigger("slosh");
                                                sprig = true;
                                                moveVector = Vector3.zero;
                                                player.transform.rotation = new Quaternion(0, player.transform.rotation.y, 0, player.transform.rotation.w);
                                                dvig = 0;
                                                sek = true;
                                                icon.SetActive(true);
                                                zalez = 0;
                                                for (int i = 0; i < buttons.Length; i++)
                                                {

                                                    buttons[i].SetActive(true);
                                                }
                                                player.GetComponent<gg_anim>().horse = false;
                                                player.transform.parent = null;
                                                sda = false;
                                                slez = 0.5f;
                                                perez = true;
                                                moj = true;
                                                player.GetComponent<gg_anim>().pad = 2.5f;
                                                animator.SetFloat("Speed", 0, 0, Time.deltaTime);
                                                animator.SetFloat("Direction", 0, 0, Time.deltaTime);
                                                Soobhen.SetActive(false);
                                                Soobh.SetActive(false);
                                                uskor = 0;
                                                buttonss[0].color = colrs[0];
                                                buttonss[1].color = colrs[0];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Releasing early resets dismount progress and hides the prompt.
                    if (CnControls.CnInputManager.GetButtonUp("Podbor") && zalez == 1)
                    {
                        slez = 0.5f;
                        Soobh.SetActive(false);
                    }

                    // Counts vremnn down and ends the upright hold.
                    if (vrement == true)
                    {
                        vremnn -= Time.deltaTime;
                        if (vremnn <= 0)
                        {
                            vrement = false;
                        }
                    }


                    // While moving in Blend Tree 0, Nakl fires once per 0.5 s, and only if layer 3
                    // is not already in Loshad.
                    if(dvig == 1)
                    {
                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                        {
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(3).IsName("Loshad") && pere == false)
                            {
                                player.GetComponent<Animator>().SetTrigger("Nakl");
                                pere = true;
                                pereh = 0.5f;
                            }
                        }
                    }
                    if (pere == true)
                    {

                        pereh -= Time.deltaTime;
                        if (pereh <= 0)
                        {

                            pere = false;
                        }
                    }

                    // Steering needs the rider alive, outside the get-on and get-off animations,
                    // in a riding blend tree, with FootIK off. FootIK goes off when seating
                    // completes, so steering waits for it.
                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                    {
                        if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                        {
                            if (prig == false)
                            {
                                if (player.GetComponent<gg_anim>().HP > 0)
                                {
                                    if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
                                    {
                                        if (!player.GetComponent<FootIK>().enabled)
                                        {
                                            if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                            {
                                                moveVector = Vector3.zero;
                                                moveVector.z = CnControls.CnInputManager.GetAxis("Vertical");
                                                moveVector.x = CnControls.CnInputManager.GetAxis("Horizontal");
                                                // Speed and Direction damp toward the raw axes over
                                                // 0.1 s.
                                                animator.SetFloat("Speed", moveVector.z, 0.1f, Time.deltaTime);
                                                animator.SetFloat("Direction", moveVector.x, 0.1f, Time.deltaTime);
                                                // && binds tighter than ||, so steering turns the
                                                // horse only while an axis is non-zero and timeScale
                                                // is exactly 1.
                                                if (moveVector.x != 0 && Time.timeScale == 1 || moveVector.z != 0 && Time.timeScale == 1)
                                                {
                                                    // Stick input is turned into the camera's frame, so
                                                    // pushing up always steers toward where the camera
                                                    // faces.
                                                    moveVector = player.GetComponent<gg_anim>().Cam.transform.TransformDirection(new Vector3(moveVector.x, 0f, moveVector.z));
                                                    Quaternion rotation = Quaternion.LookRotation(moveVector);
                                                    if (dvig == 1 && !CnControls.CnInputManager.GetButton("Podbor") && slez == 0.5f)
                                                    {

                                                        if (player.transform.parent == horse.transform)
                                                        {
                                                            player.transform.localPosition = new Vector3(pointchis,player.transform.localPosition.y,pointchis2);
                                                        }
                                                    }
                                                    // The Lerp target keeps horse's current x and takes
                                                    // y, z and w from the look rotation. The step is
                                                    // fixedDeltaTime × 8, which is 0.16 of the way per
                                                    // call with a 0.02 s fixed step.
                                                    horse.transform.rotation = Quaternion.Lerp(horse.transform.rotation, new Quaternion(horse.transform.rotation.x, rotation.y, rotation.z, rotation.w), Time.fixedDeltaTime * 8);

                                                }
                                                // dvig follows raw input, so releasing the stick
                                                // makes the next dismount a calm one.
                                                if (moveVector.z != 0 || moveVector.x != 0)
                                                {
                                                    dvig = 1;
                                                }
                                                else
                                                {
                                                    dvig = 0;
                                                }
                                            }

                                        }

                                    }

                                }

                            }
                        }
                    }
                    if (dvig == 1)
                    {
                        // While moving, the rider's height follows jopa so it bobs with the
                        // animation.
                        player.transform.position = new Vector3(player.transform.position.x, jopa.position.y - 1.35f, player.transform.position.z);

                    }

                    if (dvig == 1 && uskor == 0)
                    {
                        if (cc.enabled == true)
                        {
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                                {
                                    if (prig == false)
                                    {
                                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                        {
                                            // Speed is scaled by whichever axis has the larger
                                            // magnitude, and motion is always along horse.forward.
                                            // Example: x 0.3 and z -0.8 give 4 × 0.8 = 3.2 units
                                            // per second forward. When the two magnitudes are
                                            // equal, neither branch moves.
                                            if (moveVector.x * Mathf.Sign(moveVector.x) > moveVector.z * Mathf.Sign(moveVector.z) && hna.GetComponent<Stoyat>().hn != true)
                                            {

                                                    horse.GetComponent<CharacterController>().Move(horse.transform.forward * 4f * moveVector.x * Mathf.Sign(moveVector.x) * Time.deltaTime);
                                                
                                           
                                            }
                                            if (moveVector.x * Mathf.Sign(moveVector.x) < moveVector.z * Mathf.Sign(moveVector.z) && hna.GetComponent<Stoyat>().hn != true)
                                            {

                                                horse.GetComponent<CharacterController>().Move(horse.transform.forward * 4f * moveVector.z * Mathf.Sign(moveVector.z) * Time.deltaTime);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (dvig == 1 && uskor == 1)
                    {
                        if (cc.enabled == true)
                        {
                            if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOn"))
                            {
                                if (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOns"))
                                {
                                    if (prig == false)
                                    {
                                        if (player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
                                        {
                                            if (moveVector.x * Mathf.Sign(moveVector.x) > moveVector.z * Mathf.Sign(moveVector.z) && hna.GetComponent<Stoyat>().hn != true)
                                            {

                                                // Gallop uses the same rule at 12: the same input
                                                // gives 9.6 units per second.
                                                horse.GetComponent<CharacterController>().Move(horse.transform.forward * 12f * moveVector.x * Mathf.Sign(moveVector.x) * Time.deltaTime);

                                            }
                                            if (moveVector.x * Mathf.Sign(moveVector.x) < moveVector.z * Mathf.Sign(moveVector.z) && hna.GetComponent<Stoyat>().hn != true)
                                            {

                                                horse.GetComponent<CharacterController>().Move(horse.transform.forward * 12f * moveVector.z * Mathf.Sign(moveVector.z) * Time.deltaTime);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (player.GetComponent<gg_anim>().HP <= 0)
                    {
                        // A dead rider is unparented so it no longer moves with the horse.
                        player.transform.parent = null;
                    }


                }


                // Ground alignment: a 0.7 ray from the pivot, used only outside a jump and only on
                // Grass.
                if (Physics.Raycast(horse.transform.position, -Vector3.up, out hit, 0.7f) && prig == false)
                {

                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only") && hit.collider.tag == "Grass")
                    {

                        // The rotation that carries horse's up onto the ground normal. It is
                        // prepended to the current rotation and approached by 0.16 per call with a
                        // 0.02 s step.
                        Quaternion wolf = Quaternion.FromToRotation(horse.transform.up, hit.normal);
                        if (vrement != true)
                        {
                            horse.transform.rotation = Quaternion.Lerp(horse.transform.rotation, wolf * horse.transform.rotation, Time.fixedDeltaTime * 8);

                            if (dvig == 1 && !CnControls.CnInputManager.GetButton("Podbor") && slez == 0.5f)
                            {
                                if (player.transform.parent == horse.transform)
                                {
                                    player.transform.localPosition = new Vector3(pointchis, player.transform.localPosition.y, pointchis2);
                                }
                            }
                            if (zalez == 1)
                            {
                                // The mounted rider's rotation follows the horse at a quarter of
                                // that rate, fixedDeltaTime × 2.
                                player.transform.rotation = Quaternion.Lerp(player.transform.rotation, horse.transform.rotation, Time.fixedDeltaTime * 2);
                            }
                        }

                    }

                }

                if (vrement == true)

                {
                    // During the 1 s after mounting, tilt is stripped every frame.
                    horse.transform.rotation = new Quaternion(0, horse.transform.rotation.y, 0, horse.transform.rotation.w);
                }

                    if (prig == false && player != null)
                    {
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only"))
                        {
                            // Normal gravity, used outside a jump and outside jump_only.
                            Gravity();
                            moveVector.y = gravityforce;
                            if (cc.enabled == true) {
                            cc.Move(new Vector3(0, moveVector.y , 0) * Time.deltaTime);
                            }

                        }
                    }
                    // During a jump, gravity acts only in its last 0.2 of pr, so the horse lands
                    // as the arc ends.
                    if (prig == true && pr <= 0.2f && player != null)
                    {
                        Gravity();
                        moveVector.y = gravityforce;
                        if (cc.enabled == true)
                        {
                            cc.Move(new Vector3(0, moveVector.y, 0) * Time.deltaTime);
                        }
                    }
                    
                    // Applies gravity to the horse whenever the player's horse flag is false.
                    if (player != null && player.GetComponent<gg_anim>().horse == false)
                    {
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_only"))
                        {
                            Gravity();
                            moveVector.y = gravityforce;
                            if (cc.enabled == true)
                            {
                                cc.Move(new Vector3(0, moveVector.y, 0) * Time.deltaTime);
                            }

                        }
                    }
                // Frees the holds for the next frame after any state change earlier in this one.
                sek = false;

            }
           
        }
       
    }
    /// <summary>
    /// Runs the jump arc on the fixed step. Here Time.deltaTime equals the fixed step, so pr drops
    /// by that amount per call.
    /// </summary>
    private void FixedUpdate()
    {
        if(HP > 0)
        {
            if (prig == true && player.GetComponent<gg_anim>().horse == true)
            {
                horse.transform.rotation = new Quaternion(0, horse.transform.rotation.y, 0, horse.transform.rotation.w);
                // With a 0.02 s step, the rider rises 0.032 for 21 steps (pr 1 down to 0.6), about
                // 0.67, and falls 0.032 for 20 steps (pr 0.4 down to 0.02), about 0.64.
                if (pr > 0.59f)
                {
                    float splosh = player.transform.position.y;
                    splosh += 0.032f;
                    player.transform.position = new Vector3(player.transform.position.x, splosh, player.transform.position.z);
                }
                if (pr <= 0.4f)
                {
                    float splosh = player.transform.position.y;
                    splosh -= 0.032f;
                    player.transform.position = new Vector3(player.transform.position.x, splosh, player.transform.position.z);
                }


                pr -= Time.deltaTime;
                if (pr <= 0)
                {
                    // At the end of the arc, prig clears, Gallop turns off unless galloping, and
                    // the landing cooldown starts.
                    pr = 1f;
                    prig = false;
                    if (uskor == 0)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", false);
                        pere = true;
                        pereh = 0.5f;
                    }
                    player.GetComponent<gg_anim>().hpri = false;
                    // Snaps the rider to horse y + viso + 0.5, correcting any drift left by the
                    // fixed steps up and down.
                    player.transform.position = new Vector3(player.transform.position.x, horse.transform.position.y + viso + 0.5f, player.transform.position.z);
                    ojid = true;
                }
               
            }

            // A jump without a mounted rider only runs the clock.
            if (prig == true && player.GetComponent<gg_anim>().horse == false)
            {
             

                pr -= Time.deltaTime;
                if (pr <= 0)
                {
                    pr = 1f;
                    prig = false;
                    if (uskor == 0)
                    {
                        player.GetComponent<Animator>().SetBool("Gallop", false);
                        pere = true;
                        pereh = 0.5f;
                    }
                    player.GetComponent<gg_anim>().hpri = false;
                    ojid = true;
                }

            }
           
        }
        // Runs even after death: Soobh is hidden unless this Horse or the one on dr has mojk set.
        if(Soobh.activeInHierarchy == true && mojk == false && dr.GetComponent<Horse>().mojk == false)
        {
            Soobh.SetActive(false);
        }
    }
    /// <summary>
    /// While airborne, speed falls by 20 per second: with dt 0.02, each call subtracts 0.4, and
    /// from -1 it reaches -14 after 0.65 s. On the ground it is held at -1, so cc keeps pressing
    /// down and isGrounded stays true.
    /// </summary>
    void Gravity()
    {
        if (!cc.isGrounded)
        {
            gravityforce -= 20f * Time.deltaTime;
        }
        else
            gravityforce = -1f;

    }

    /// <summary>
    /// Only a live horse accepts a Player-tagged collider whose player component has players set.
    /// That collider becomes player and the approach prompt shows if the horse is free.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (HP > 0)
        {
            if (other.tag == "Player")
            {
                if(other.GetComponent<player>().players == true)
                {

                    player = other.gameObject;
                    vzon = true;
                    if (zalez == 0)
                    {
                        Soobhen.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Any Player-tagged collider leaving clears vzon without checking players. When the horse is
    /// free, this hides the prompt and clears dr's mojk so the linked Horse resumes its Update.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (HP > 0)
        {
            if (other.tag == "Player")
            {
                vzon = false;
                if (zalez == 0)
                {
                    Soobhen.SetActive(false);
                    dr.GetComponent<Horse>().mojk = false;
                }
            }
        }
    }
}
