/*
 * Runs one melee bandit's AI: it patrols, sees the player or a knight through eye child objects,
 * chases, fights with a sword and an optional shield, searches after losing sight, joins allies in
 * a fight and dies. Update is a per-frame chain of flag checks centred on vragi, uje, zan1 and
 * zan2, and later blocks in it can overwrite the target and speed that earlier ones chose in the
 * same frame. Two coroutines started in Start do the slower work: Penie swaps day and night eyes
 * by the cached hour h, copies the knight from the active knight eye, runs the daily schedule and
 * is the only place that hands target and speed to the NavMeshAgent, while Phys raycasts toward
 * the player and the knight to set pregrada and pregradas. Trigger callbacks feed damage,
 * blocking, waypoints, water and fire back into the same fields, and LateUpdate turns the body
 * toward the foe or a schedule point.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Engagement state is spread over several fields: vragi is -1 with no foe, 0 while fighting the
/// player and 1 while fighting a knight; uje and ujes are 1 when idle and 0 while engaged; zan1
/// marks a player engagement and zan2 a knight engagement, with zan set alongside either.
/// </summary>
public class II_BANDIT: MonoBehaviour {


    /// <summary>
    /// Indices used are 0 for light hits taken, 1 for blocked hits, 3 for sword hits taken, 4 for
    /// drawing, 5 for sheathing and 7 for the stealth kill, so the array needs at least eight
    /// clips.
    /// </summary>
    public AudioClip[] audio;
    public GameObject icon;
    public GameObject krest;
    public GameObject zvtop;
    public GameObject topcb;
    public GameObject golova;
    public GameObject golovapl;
    public AudioSource source;
    public GameObject player;
    public Transform players;
    public GameObject knight;
    public Transform knights;
    /// <summary>
    /// Set true by OnTriggerEnter when the bandit reaches its only waypoint and false again by
    /// OnTriggerExit when it leaves that trigger; while true the bandit holds that post instead of
    /// walking.
    /// </summary>
    bool vto;
    public bool patr;
    /// <summary>
    /// Waypoint triggers walked in order through puti; OnTriggerEnter hides the reached one and
    /// shows the next, so normally only the current one is active.
    /// </summary>
    public GameObject[] pat;
    public GameObject cube1;
    public GameObject cube2;
    public GameObject cube3;
    public GameObject cube4;
    public GameObject cube5;
    public GameObject cube6;
    public GameObject Ragdoll;
    public GameObject UI;
    /// <summary>
    /// Distance to the current foe: the player by default, replaced by the knight's distance while
    /// a knight is engaged. The attack and turning ranges (1, 1.2 and 2.5) are compared with it.
    /// </summary>
    public float dist;
    /// <summary>
    /// Distance to the current waypoint, taken when the patrol branch sends the bandit back to
    /// walking.
    /// </summary>
    public float dist2;
    public Image UIHP;
    public GameObject UINICK;
    public GameObject UIhp;
    public GameObject sword;
    public GameObject shield;
    public GameObject shield2;
    public Image UIVINOS;
    public GameObject shitos;
    /// <summary>
    /// Pending draw and sheathe flags; their countdowns dmechs (0.8 s) and umechs (1.3 s) decide
    /// when the sword object actually appears or disappears after the animation trigger.
    /// </summary>
    bool dmech;
    bool umech;
    /// <summary>
    /// 1 while the player crouches (gg_anim.prisel is 1), which switches sight to the crouch eye
    /// cube2; 0 uses the standing eyes cube1 or cube5.
    /// </summary>
    public int sel;
    /// <summary>
    /// 1 while the shielded bandit stands in its defend pose; OnTriggerEnter then routes hits to
    /// the blocking branch, which drains Vinos and kolshit instead of HP.
    /// </summary>
    public int zah;
    public int uje;
    public bool zan;
    public bool zan1;
    public bool zan2;
    /// <summary>
    /// 0 while alive. Both death paths set it to id and disable this component, and allies scanning
    /// ostalniye compare it with 1.
    /// </summary>
    public int mertv;
    public int id;
    public bool bilu;

    public Animator animator;
    public GameObject sun;
    bool noch;
    /// <summary>
    /// Health as a fraction from 1 down; UIHP.fillAmount mirrors it every frame and reaching 0 runs
    /// the death steps.
    /// </summary>
    public float HP = 1f;
    public int ujes = 1;
    public int vragi = -1;
    /// <summary>
    /// Block stamina for shielded bandits, from 0 to 1. Blocks lower it; while a foe is set it
    /// regains 0.1 per second and is capped at 1; at 0 or below the bandit attacks instead of
    /// defending.
    /// </summary>
    public float Vinos = 1f;
    public bool bilub;
    /// <summary>
    /// Counter-attack delay: napads counts it down from 2 s, and when it runs out napad lets a
    /// defending shielded bandit strike. Each block puts it back to 2.
    /// </summary>
    public float timer = 2f;
    public float timers = 1f;
    float dmechs = 0.8f;
    float umechs = 1.3f;
    bool dostsh;
    bool ush;
    float dsh = 0.5f;
    float ussh = 0.5f;
    bool proig;
    /// <summary>
    /// Seconds of continuous calm before the sword is sheathed (tdoub) or the shield stowed
    /// (tdoubs); any frame that breaks the calm puts the value back to 1.
    /// </summary>
    public float tdoub = 1f;
    public float tdoubs = 1f;
    /// <summary>
    /// Shield durability; every block takes a fixed or damage-scaled amount off it, and at 0 or
    /// below the shield is dropped for good.
    /// </summary>
    public float kolshit;
    /// <summary>
    /// Hour of day copied from the sun's Changehoursofday.h; Penie reads it for eye swapping and
    /// the schedule. It stays 0 when no object is tagged Sun.
    /// </summary>
    float h;
    public bool shit;
    bool fire;

    NavMeshAgent nav;
    /// <summary>
    /// Eye objects: cube1 by day and cube5 by night watch for a standing player, cube2 for a
    /// crouching one, cube3 by day and cube6 by night for knights. Their gon, gon2 and gons flags
    /// are read here as 1 for seen and 0 for not seen.
    /// </summary>
    glazaBandita_dlyadr cub6;
    glazaBandita_dlyadr cub3;
    glaza_bandita cub1;
    glaza_bandita_pised cub2;
    glaza_bandita cub5;
    public GameObject target;
    float speed;
    public bool napad;
    public bool napads;
    public bool pregrada;
    public bool pregradas;
    public bool vvod;
    public int puti;
    /// <summary>
    /// Allies scanned while idle. Each needs a Bandos component whose Luchnik flag picks whether
    /// its state is read from II_BANDIT or II_LUCHNIK.
    /// </summary>
    public List<GameObject> ostalniye;
	public bool neytral;
	public bool pomoh;
	public int udari;
    /// <summary>
    /// Search marker: it is activated, pointed back at this bandit through Presledov.vrag, and
    /// cloned at the foe's position; target is set to poter itself, not to the clone.
    /// </summary>
    public GameObject poter;
    /// <summary>
    /// True while the bandit runs to a search marker; it keeps the Run animation going and stops
    /// the patrol branch from sending it back to a waypoint.
    /// </summary>
    public bool bejit;
    /// <summary>
    /// Stealth-kill state: assas counts the 4 s during which the player is pulled into place, then
    /// assas1 the 0.5 s before death is applied.
    /// </summary>
    bool assassin;
    float assas = 4f;
    float assas1 = 0.5f;
    /// <summary>
    /// The two attack button images; Update tints them with colo[1] while a stealth kill is
    /// possible and back to colo[0] otherwise, with paint remembering which tint is current so they
    /// are only repainted on change.
    /// </summary>
    public Image[] udare;
    public Color[] colo;
    bool paint;
    bool aud;
    /// <summary>
    /// Handles kept so both death paths can stop exactly these two coroutines.
    /// </summary>
    Coroutine penieRoutine;
    Coroutine physRoutine;

    /// <summary>
    /// The agent starts disabled with speed 0; it is only switched on when a later block picks a
    /// target. cube1, cube2, cube3, cube5 and cube6 must carry their eye components, since their
    /// flags are read every frame without null checks.
    /// </summary>
    void Start () {
        nav = GetComponent<NavMeshAgent>();
        speed = 0;
        nav.enabled = false;
        animator = gameObject.GetComponent<Animator>();
        if (GameObject.FindGameObjectWithTag("Sun"))
        {
            sun = GameObject.FindGameObjectWithTag("Sun");
        }
        cub6 = cube6.GetComponent<glazaBandita_dlyadr>();
        cub3 = cube3.GetComponent<glazaBandita_dlyadr>();
        cub1 = cube1.GetComponent<glaza_bandita>();
        cub2 = cube2.GetComponent<glaza_bandita_pised>();
        cub5 = cube5.GetComponent<glaza_bandita>();
        penieRoutine = StartCoroutine(Penie());
        physRoutine = StartCoroutine(Phys());
    }

    /// <summary>
    /// While assassin is set only the stealth-kill sequence runs; otherwise the alive branch runs
    /// its blocks in a fixed order, so a later block's target, speed or trigger wins over an
    /// earlier one in the same frame.
    /// </summary>
    void Update()
    {
        // Stealth kill: each frame for 4 s the player is eased toward this bandit's facing and to
        // its x and z, at the height of the third nested child minus 0.7, with the agent held off.
        // At 3.5 s left, that is 0.5 s in, audio[7] plays once, guarded by aud.
        if (assassin)
        {
            if (assas > 0)
            {
                player.transform.rotation = Quaternion.Slerp(player.transform.rotation, transform.rotation, Time.deltaTime * 6);
                player.transform.position = Vector3.Slerp(player.transform.position, new Vector3(transform.position.x, transform.GetChild(0).GetChild(0).GetChild(0).position.y - 0.7f, transform.position.z), Time.deltaTime * 8);
                nav.enabled = false;
            }
            if (assas <= 3.5f && aud == false)
            {
                source.PlayOneShot(audio[7], 0.2f);
                aud = true;
            }
            assas -= Time.deltaTime;
            // After the 4 s the player's cc is turned back on; 0.5 s later the player gains 20 Exp
            // and the same death steps as the HP check run.
            if (assas <= 0)
            {
                player.GetComponent<gg_anim>().cc.enabled = true;
                assas1 -= Time.deltaTime;
                if (assas1 <= 0)
                {
                    assassin = false;
                    player.GetComponent<gg_anim>().Exp += 20;
                    if (mertv == 0)
                    {
                        // Death: stopping the coroutines ends sight swaps, scheduling and agent
                        // updates; the animator and CharacterController go off, tags are cleared
                        // so others stop treating this as a bandit, the sword is unparented with a
                        // live Rigidbody and collider so it falls, and disabling this component
                        // ends Update. mertv = id is what allies read.
                        StopCoroutine(physRoutine);
                        StopCoroutine(penieRoutine);
                        zvtop.SetActive(false);
                        icon.SetActive(false);
                        krest.SetActive(true);
                        topcb.tag = "Untagged";
                        gameObject.GetComponent<CharacterController>().enabled = false;
                        animator.enabled = false;
                        gameObject.tag = "Untagged";
                        sword.GetComponent<BoxCollider>().enabled = true;
                        sword.GetComponent<Rigidbody>().isKinematic = false;
                        GetComponent<II_BANDIT>().enabled = false;
                        sword.transform.parent = null;
                        if (nav.enabled == true)
                        {
                            speed = 0;
                            nav.enabled = false;
                        }
                        UI.SetActive(false);
                        if (shit == true)
                        {
                            shield.GetComponent<BoxCollider>().enabled = true;
                        }
                        mertv = id;
                    }
                }
            }
        }
        if (mertv == 0 && !assassin)
        {
            // h is refreshed only when a Sun object exists, so sun must carry Changehoursofday
            // whenever one does.
            if (GameObject.FindGameObjectWithTag("Sun") && h != sun.GetComponent<Changehoursofday>().h)
            {
                h = sun.GetComponent<Changehoursofday>().h;
            }
            // A dead knight (mertv1 not 0) is dropped from this bandit and from both knight eyes,
            // and the bandit goes back to idle. Penie copies the knight from the active eye on its
            // next tick, which is now null.
            if (knight != null && knight.GetComponent<II_RICAR>().mertv1 != 0)
            {
                knight = null;
                knights = null;
                cub6.knight = null;
                cub6.knights = null;
                cub6.gons = 0;
                cub3.knight = null;
                cub3.knights = null;
                cub3.gons = 0;
                uje = 1;
                ujes = 1;
                zan = false;
                zan1 = false;
                zan2 = false;
				pomoh = false;
                vragi = -1;

            }
            // After two hits taken, counted by udari in OnTriggerEnter, the bandit steps back with
            // the Otkat trigger only if a 1-unit ray backwards from one unit up hits nothing in
            // mask 95232. The count is reset either way, so the next step back needs two new hits.
            if(udari >= 2 && vvod == false)
            {
                RaycastHit hit;
                int mask = 95232;
                if (!Physics.Raycast(transform.position + Vector3.up, -transform.forward, out hit, 1, mask)) {
                    if (nav.enabled == true)
                    {
                        speed = 0;
                    }
                    animator.SetTrigger("Otkat");
                }
                udari = 0;
            }
			// With no foe, the bandit looks through its allies for one that is fighting. Once it
			// joins one, pomoh is true, so no other ally in the same loop can replace that target;
			// an ally that is not neutral makes this bandit non-neutral too.
			if(vragi == -1)
            {
                for (int i = 0; i < ostalniye.Count; i++)
                {
				// The melee and archer branches are the same apart from which component, II_BANDIT
				// or II_LUCHNIK, supplies vragi, mertv and neytral.
				if(ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik == false)
				{
						// The && binds tighter than ||. So help is dropped when this bandit is
						// helping and the ally it runs to has gone idle, or whenever this ally is
						// dead.
						if (pomoh && ostalniye[i] == target && ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi == -1 || ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv == 1)
						{
							pomoh = false;
						}
				    // Joining means running at 0.4 toward the ally itself, not toward the ally's
				    // foe.
				    if (ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv == 0 && pomoh == false)
				    {
                           
                            pomoh = true;
					        nav.enabled = true;
					        speed = 0.4f;
					        target = ostalniye[i];
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                            {
                                animator.SetTrigger("Run");
                            }

                            if (ostalniye[i].gameObject.GetComponent<II_BANDIT>().neytral == false)
                            {
                                neytral = false;
                            }
				    }
				}
				// Archer allies: same rules as above, read from II_LUCHNIK.
				if(ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik == true)
				{
						if (pomoh && ostalniye[i] == target && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi == -1 || ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv == 1)
						{
							pomoh = false;
						}
					if (ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv == 0 && pomoh == false)
				    {
                        pomoh = true;
					    nav.enabled = true;
					    speed = 0.4f;
					    target = ostalniye[i];
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                        {
                                animator.SetTrigger("Run");
                        }
                        if (ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().neytral == false)
                        {
                            neytral = false;
                        }
				    }	
				}
                }
            }
            // The sword object appears 0.8 s after DostMech was triggered, with the draw sound,
            // and the countdown is reset for the next draw.
            if (dmech == true)
            {
                dmechs -= Time.deltaTime;
                if (dmechs <= 0)
                {
                    dmech = false;
                    dmechs = 0.8f;
                    sword.SetActive(true);
                    source.PlayOneShot(audio[4], 0.3f);
                }
            }
            // Sheathing plays its sound at 0.1 s left and hides the sword at 0 s, 1.3 s after
            // UberMech; proig stops the sound from repeating within one sheathe.
            if (umech == true)
            {
                umechs -= Time.deltaTime;
                if (umechs <= 0.1f && proig == false)
                {
                    source.PlayOneShot(audio[5], 0.3f);
                    proig = true;
                }
                if (umechs <= 0)
                {
                    umechs = 1.3f;
                    umech = false;
                    sword.SetActive(false);
                    proig = false;
                }
            }
            // Sheathe after one unbroken second of being idle, not searching and not in a sheathe
            // already; bilu then records that the sword is away so the draw check below can bring
            // it back.
            if (vragi == -1 && bilu == false && bejit == false && sword.activeInHierarchy == true && umech == false && ujes == 1)
            {
                tdoub -= Time.deltaTime;
                if(tdoub <= 0)
                {
                    tdoub = 1;
                    umech = true;
                    animator.SetTrigger("UberMech");
                    bilu = true;
                }
            }
            else
            {
                tdoub = 1;
            }
            // Either half draws when a foe is set and the sword is hidden; the second half does
            // not test bejit, so a searching bandit still draws. dmech stops the trigger repeating
            // while the 0.8 s draw runs.
            if(vragi != -1 && bilu == true && bejit == false && sword.activeInHierarchy == false && dmech == false || sword.activeInHierarchy == false && vragi != -1 && dmech == false && bilu == true)
            {
                
                bilu = false;
                dmech = true;
                animator.SetTrigger("DostMech");
                
                
            }
            // Shield handling mirrors the sword with 0.5 s timers: on draw shield is shown and
            // shield2 hidden, on stow the reverse.
            if (shit == true)
            {
                if(dostsh == true)
                {
                    dsh -= Time.deltaTime;
                    if (dsh <= 0.0f)
                    {
                        dsh = 0.5f;
                        dostsh = false;
                        shield.SetActive(true);
                        shield2.SetActive(false);
                    }
                }
                if(ush == true)
                {
                    ussh -= Time.deltaTime;
                    if (ussh <= 0.0f)
                    {
                        ussh = 0.5f;
                        ush  = false;
                        shield.SetActive(false);
                        shield2.SetActive(true);
                    }
                }
                if (vragi == -1 && bilub == false && bejit == false && shield.activeInHierarchy == true && ush == false && ujes == 1 && shit == true)
                {
                    tdoubs -= Time.deltaTime;
                    if (tdoubs <= 0) {
                        tdoubs = 1;
                        ush = true;
                        animator.SetTrigger("Ubsh");
                        bilub = true;
                    }
                }
                else
                {
                    tdoubs = 1;
                }
                // Draw the shield when a foe is set and it is hidden; the second half needs
                // neither bilub nor bejit.
                if (vragi != -1 && bilub == true && bejit == false && shield.activeInHierarchy == false && dostsh == false && shit == true || shield.activeInHierarchy == false && vragi != -1 && dostsh == false && shit == true)
                {
                    bilub = false;
                    dostsh = true;
                    animator.SetTrigger("Dsh");
                }
            }
            UIHP.fillAmount = HP;
            // napads, set while defending, counts timer down from 2 s to turn napad on; the
            // shielded attack check then uses napad once and clears it.
            if (napads == true)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    napad = true;
                    napads = false;
                    timer = 2;
                }
            }
            // The name tag shows with no foe and the HP bar while a foe is set and in view; with a
            // foe set but out of view neither is changed this frame.
            if(vragi == -1)
            {
                UIhp.SetActive(false);
                UINICK.SetActive(true);
            }else if (vragi == 1 && pregradas == false || vragi == 0 && pregrada == false)
            {
                UIhp.SetActive(true);
                UINICK.SetActive(false);
            }
            // Against a knight that is busy with a different bandit (its II_RICAR.bandit is not
            // this one), Vinos is forced to 0, so the shielded branch attacks instead of
            // defending.
            if (vragi == 1 && knight != null && knight.tag == "Knight" && knight.GetComponent<II_RICAR>().bandit != gameObject)
            {
                Vinos = 0;
            }
            // dist starts as the player distance each frame and is only replaced by the knight
            // distance while engaged with a knight.
            dist = Vector3.Distance(player.transform.position, transform.position);
            if (ujes == 0) {
                if (vragi == 0)
                {
                    dist = Vector3.Distance(player.transform.position, transform.position);
                }
                else if (vragi == 1 && knight != null)
                {
                    dist = Vector3.Distance(knight.transform.position, transform.position);
                }
            }
            // A stealth kill is offered when the bandit is idle, the player crouches within 2.5
            // units and the view is clear. Pressing Udar starts it only if the player's animator
            // layer 11 is in "New State" and the buttons are tinted; both animators get Stealth,
            // and the player's cc, this agent and this CharacterController are turned off for the
            // pull-in.
            if (ujes == 1 && Vector3.Distance(player.transform.position, transform.position) < 2.5f && sel == 1 && assassin == false && pregrada == false)
            {
                if (udare[0].GetComponent<Image>().color != colo[1])
                {
                    udare[0].GetComponent<Image>().color = colo[1];
                    udare[1].GetComponent<Image>().color = colo[1];
                    paint = true;
                }
                if (CnControls.CnInputManager.GetButtonDown("Udar")) {
                    if (player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(11).IsName("New State") && paint == true)
                    {
                        player.GetComponent<gg_anim>().animator.SetTrigger("Stealth");
                        animator.SetTrigger("Stealth");
                        assassin = true;
						player.GetComponent<gg_anim>().cc.enabled = false;
                        udare[0].GetComponent<Image>().color = colo[0];
                        udare[1].GetComponent<Image>().color = colo[0];
                        paint = false;
                        nav.enabled = false;
                        GetComponent<CharacterController>().enabled = false;
                    }
                }
            }
            else if (paint == true)
            {
                udare[0].GetComponent<Image>().color = colo[0];
                udare[1].GetComponent<Image>().color = colo[0];
                paint = false;
            }
            // Release: runs when idle with neither zan1 nor zan2, or when the current foe is out
            // of view (pregradas for a knight, pregrada for the player), but not while helping an
            // ally. If a foe was set a search marker is dropped at its position before the
            // engagement fields are reset.
            if (ujes == 1 && zan1 == false && zan2 == false || vragi == 1 && pregradas == true || vragi == 0 && pregrada == true)
            {
				if(pomoh == false)
				{
                if(patr == true)
                {
					if (vragi == 0) {
                            nav.enabled = true;
                            speed = 0.4f;
                            target = poter;
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                            {
                                animator.SetTrigger("Run");
                            }
                            poter.SetActive(true);
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            bejit = true;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
						}
					
					    if (vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0)
					    {
                            nav.enabled = true;
                            speed = 0.4f;
                            target = poter;
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                            {
                                animator.SetTrigger("Run");
                            }
                            poter.SetActive(true);
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            bejit = true;
                            Instantiate(poter, knight.transform.position, knight.transform.rotation);
					    }
						zan = false;
						zan1 = false;
						zan2 = false;
						vragi = -1;
						uje = 1;
						ujes = 1;
						// Patrol resumes at walking speed 0.5 toward pat[puti] only when no search
						// began and the bandit is not holding a single-waypoint post.
						if (bejit == false && vto == false)
						{
							dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
							nav.enabled = true;
							speed = 0.5f;
							target = pat[puti];
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                            {
                                animator.SetTrigger("Walk");

                            }
                        }
						pomoh = false;
                }
				// Standing bandits, and bandits holding a single-waypoint post, also drop a search
				// marker and run to it. With no marker the agent is disabled.
				if(patr == false || vto == true)
				{
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                        {
                            animator.SetTrigger("Idle");
                        }
                        if (vragi == 0) {
                            poter.SetActive(true);
                            nav.enabled = true;
                            speed = 0.4f;
                            target = poter;
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                            {
                                animator.SetTrigger("Run");
                            }
                            poter.GetComponent<Presledov>().vrag = gameObject;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
                            bejit = true;
						}
					if(vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0)
					{										
                            poter.SetActive(true);
                            nav.enabled = true;
                            speed = 0.4f;
                            target = poter;
                            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                            {
                                animator.SetTrigger("Run");
                            }
							poter.GetComponent<Presledov>().vrag = gameObject;
							Instantiate(poter, knight.transform.position, knight.transform.rotation);
							bejit = true;
					}
						if (nav.enabled == true && bejit == false)
						{
							speed = 0;
							nav.enabled = false;
						}
						uje = 1;
						ujes = 1;
						zan = false;
						zan1 = false;
						zan2 = false;
						vragi = -1;
						pomoh = false;
				}
				}
            }
            // Sight follows the player's posture: when prisel becomes 1 the standing eyes give way
            // to cube2 with their flags cleared, and when it returns to 0 cube1 (day) or cube5
            // (night, noch) comes back with cub2.gon2 cleared.
            if (player.GetComponent<gg_anim>().prisel == 1)
            {
                if (sel == 0)
                {
                    sel = 1;
                    cube1.SetActive(false);
                    cube5.SetActive(false);
                    cube2.SetActive(true);
                    cub5.gon = 0;
                    cub1.gon = 0;
                }
            }
            else if (player.GetComponent<gg_anim>().prisel == 0 && sel == 1)
            {
                sel = 0;
                if (noch == false)
                {
                    cube1.SetActive(true);
                }
                if (noch == true)
                {
                    cube5.SetActive(true);
                }
                cube2.SetActive(false);
                cub2.gon2 = 0;
            }
            // With the player out of view all player eyes are off and their flags cleared, and the
            // bandit counts as idle; a bandit fighting the player drops a marker at the player's
            // position and starts searching.
            if (pregrada == true)
            {
                cube1.SetActive(false);
                cube5.SetActive(false);
                cub5.gon = 0;
                cube2.SetActive(false);
                cub1.gon = 0;
                cub2.gon2 = 0;
                uje = 1;
                ujes = 1;
                if (vragi == 0)
                {
                    nav.enabled = true;
                    speed = 0.4f;
                    target = poter;
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                    {
                        animator.SetTrigger("Run");
                    }
                    poter.SetActive(true);
                    poter.GetComponent<Presledov>().vrag = gameObject;
                    Instantiate(poter, player.transform.position, player.transform.rotation);
                    bejit = true;
                    vragi = -1;
                }
                zan = false;
                zan1 = false;

            }
            // With a clear view the eyes for the current posture are turned back on every frame,
            // and the eyes not in use are kept off with their flags at 0.
            if (pregrada == false)
            {
                if (sel == 1)
                {
                    cube1.SetActive(false);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                    cube2.SetActive(true);
                    cub1.gon = 0;
                }
                if (sel == 0)
                {
                    if (noch == false)
                    {
                        cube1.SetActive(true);
                    }
                    if (noch == true)
                    {
                        cube5.SetActive(true);
                    }
                    cube2.SetActive(false);
                    cub2.gon2 = 0;
                }
            }
            // A blocked view without a player fight leaves the eyes off and the bandit idle, as
            // above.
            if (pregrada == true && vragi != 0)
            {
                cube1.SetActive(false);
                cube5.SetActive(false);
                cub5.gon = 0;
                cube2.SetActive(false);
                cub1.gon = 0;
                cub2.gon2 = 0;
                uje = 1;
                ujes = 1;
            }
            if (pregrada == false)
            {
                if (sel == 1)
                {
                    cube1.SetActive(false);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                    cube2.SetActive(true);
                    cub1.gon = 0;
                }
                if (sel == 0)
                {
                    if (noch == false)
                    {
                        cube1.SetActive(true);
                    }
                    if (noch == true)
                    {
                        cube5.SetActive(true);
                    }
                    cube2.SetActive(false);
                    cub2.gon2 = 0;
                }
            }
            // Crouch eye: losing sight (gon2 0) during a player engagement on land sends the
            // bandit to a marker at the player's position; seeing the player (gon2 1) at 1 unit or
            // more, with no knight fight, a clear view and not neutral, makes the player the
            // target with vragi 0.
            if (sel == 1)
            {
                if (cub2.gon2 == 0 && vvod == false && uje == 0 && zan1 == true)
                {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        animator.SetTrigger("Idle");
                    }
                    if (nav.enabled == true)
                    {
                        speed = 0;
                        nav.enabled = false;
                    }
                    zah = 0;
                    uje = 1;
                    ujes = 1;
					pomoh = false;
                    zan1 = false;
                    poter.SetActive(true);
                    poter.GetComponent<Presledov>().vrag = gameObject;
                    Instantiate(poter, player.transform.position, player.transform.rotation);
                    nav.enabled = true;
                    speed = 0.4f;
                    target = poter;
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                    {
                        animator.SetTrigger("Run");
                    }
                    vragi = -1;
                    bejit = true;
                    zan = false;
                }
                if (cub2.gon2 == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 1 || cub2.gon2 == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 1)
                {
                    if (player.GetComponent<gg_anim>().mertv == false)
                    {
                        nav.enabled = true;
                        speed = 0.4f;
                        target = player;
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                        {
                            animator.SetTrigger("Run");
                        }
                        zah = 0;
                        uje = 0;
                        ujes = 0;
                        vragi = 0;
                        zan = true;
                        zan1 = true;
                    }
                }
            }
            else if (sel == 0)
            {
                // Standing eyes: a 0 flag only counts from an eye that is active, so the flag of
                // the eye switched off for day or night cannot end a chase.
                if (cub1.gon == 0 && vvod == false && cube1.activeInHierarchy == true || cub5.gon == 0 && vvod == false && cube5.activeInHierarchy == true)
                {
                    if (uje == 0 && zan1 == true)
                    {
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                        {
                            animator.SetTrigger("Idle");
                        }
                        if (nav.enabled == true)
                        {
                            speed = 0;
                            nav.enabled = false;
                        }
                        zah = 0;
                        uje = 1;
                        ujes = 1;
						pomoh = false;
                        zan1 = false;
                        poter.SetActive(true);
                        poter.GetComponent<Presledov>().vrag = gameObject;
                        Instantiate(poter, player.transform.position, player.transform.rotation);
                        nav.enabled = true;
                        speed = 0.4f;
                        target = poter;
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                        {
                            animator.SetTrigger("Run");
                        }
                        vragi = -1;
                        bejit = true;
                        zan = false;
                    }
                }
                // Seen by either standing eye at 1 unit or more on land, with a clear view and not
                // neutral: chase the living player, as for the crouch eye.
                if (cub1.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 0
                    || cub1.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 0
                    || cub5.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == -1 && neytral == false && sel == 0
                    || cub5.gon == 1 && dist >= 1 && pregrada == false && vvod == false && vragi == 0 && neytral == false && sel == 0)
                {
                    if (player.GetComponent<gg_anim>().mertv == false)
                    {
                        nav.enabled = true;
                        speed = 0.4f;
                        target = player;
                        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                        {
                            animator.SetTrigger("Run");
                        }
                        zah = 0;
                        uje = 0;
                        ujes = 0;
                        vragi = 0;
                        zan = true;
                        zan1 = true;
                    }
                }
            }
            // Losing a living knight from the active knight eye during a knight engagement drops a
            // marker at the knight's position and starts a search.
            if (cub3.gons == 0 && vvod == false && cube3.activeInHierarchy == true && knight != null && knight.GetComponent<II_RICAR>().mertv1 == 0 || cub6.gons == 0 && vvod == false && knight != null && cube6.activeInHierarchy == true && knight.GetComponent<II_RICAR>().mertv1 == 0)
            {
                if (uje == 0 && zan2 == true)
                {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        animator.SetTrigger("Idle");
                    }
                    if (nav.enabled == true)
                    {
                        speed = 0;
                        nav.enabled = false;
                    }
                    zah = 0;
                    uje = 1;
                    ujes = 1;
                    poter.SetActive(true);
                    poter.GetComponent<Presledov>().vrag = gameObject;
                    nav.enabled = true;
                    speed = 0.4f;
                    target = poter;
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                    {
                        animator.SetTrigger("Run");
                    }
                    Instantiate(poter, knight.transform.position, knight.transform.rotation);
                    vragi = -1;
                    bejit = true;
					pomoh = false;
                    zan2 = false;
                    zan = false;
                }
            }
            // While searching, Run is triggered again whenever the base layer is not in the Run
            // state.
            if (bejit == true)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                {
                    animator.SetTrigger("Run");
                }
            }
            // A knight sighting makes the knight the target and sets vragi to 1, once Penie has
            // copied the knight from the eye. zan2 marks a knight engagement, and zan1 marks a
            // player engagement.
            if (cub3.gons == 1 && knight != null && dist >= 1 && vvod == false && pregradas == false && vragi == -1 && knight.GetComponent<II_RICAR>().mertv1 == 0 || cub3.gons == 1 && dist >= 1 && vvod == false && pregradas == false && vragi == 1 || cub6.gons == 1 && dist >= 1 && vvod == false && pregradas == false && vragi == -1 || cub6.gons == 1 && dist >= 1 && vvod == false && pregradas == false && vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0)
            {
                // Only a living knight becomes the target; the knight reference itself comes from
                // Penie.
                if (knight != null && knight.GetComponent<II_RICAR>().mertv1 == 0)
                {
                    nav.enabled = true;
                    speed = 0.4f;
                    target = knight;
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                    {
                        animator.SetTrigger("Run");
                    }
                    zah = 0;
                    uje = 0;
                    ujes = 0;
                    vragi = 1;
                    zan = true;
                    zan2 = true;
                }
            }
            // Shielded combat, within 1 unit while engaged on land: the bandit attacks when Vinos
            // is at or below 0 or napad is set, otherwise it defends, setting Defend, zah 1 and
            // the napads countdown.
            if (shit == true)
            {
                if (dist <= 1 && ujes == 0 && Vinos <= 0f || dist <= 1 && ujes == 0 && napad == true && vvod == false)
                {
                    if (player.GetComponent<gg_anim>().mertv == false && bilu == false && sword.activeInHierarchy == true && mertv == 0 && vragi != -1)
                    {
                        if (nav.enabled == true)
                        {
                            speed = 0f;
                        }
                        animator.SetTrigger("Attack");
                        zah = 0;
                        napad = false;
                    }

                }
                // The same attack rule when a knight eye reports its knight; it does not check
                // whether the player is alive.
                if (dist <= 1 && ujes == 0 && Vinos <= 0f || dist <= 1 && ujes == 0 && napad == true && vvod == false)
                {
                    if (cub3.gons == 1 && bilu == false && sword.activeInHierarchy == true || cub6.gons == 1 && bilu == false && sword.activeInHierarchy == true)
                    {
                        if (mertv == 0 && vragi != -1)
                        {
                            if (nav.enabled == true)
                            {
                                speed = 0f;
                            }
                            animator.SetTrigger("Attack");
                            zah = 0;
                            napad = false;
                        }
                    }
                }
                // With stamina left, stand in Idle with Defend on; zah 1 makes the next hits count
                // as blocks.
                if (dist <= 1 && Vinos > 0f && ujes == 0 && vvod == false)
                {
                    if (nav.enabled == true)
                    {
                        speed = 0f;
                    }
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        animator.SetTrigger("Idle");
                    }
                    animator.SetBool("Defend", true);
                    napads = true;
                    zah = 1;
                }
                else
                {
                    animator.SetBool("Defend", false);
                }
                // Stamina comes back 0.1 per second while a foe is set; a block sets timers to 2,
                // so regaining pauses for 2 s. For example Vinos 0.3 after a light block (−0.05)
                // is 0.25, and one second after the 2 s pause it is 0.35.
                timers -= Time.deltaTime;
                if (timers <= 0 && vragi != -1 && shit == true)
                {
                    Vinos += 0.1f;
                    timers = 1f;
                }
                if (Vinos > 1f && shit == true)
                {
                    Vinos = 1;
                }
                UIVINOS.fillAmount = Vinos;
            }
            else
            {
                // Without a shield the bandit attacks at up to 1.2 units whenever its sword is out
                // and it is engaged, and sets indanger while doing so.
                if (dist <= 1.2f && ujes == 0 && player.GetComponent<gg_anim>().mertv == false && vvod == false && bilu == false && sword.activeInHierarchy == true && mertv == 0 && vragi != -1)
                {
                    if (nav.enabled == true)
                    {
                        speed = 0f;
                    }
                    animator.SetTrigger("Attack");
                    if (animator.GetBool("indanger") == false)
                    {
                        animator.SetBool("indanger", true);
                    }
                    zah = 0;
                }
                if (dist <= 1.2f && ujes == 0)
                {
                if (cub3.gons == 1 && vvod == false && bilu == false && sword.activeInHierarchy == true || cub6.gons == 1 && vvod == false && bilu == false && sword.activeInHierarchy == true)
                {
                    if (mertv == 0 && vragi != -1)
                        {
                            if (nav.enabled == true)
                            {
                                speed = 0f;
                            }
                            animator.SetTrigger("Attack");
                            if (animator.GetBool("indanger") == false)
                            {
                                animator.SetBool("indanger", true);
                            }
                            zah = 0;
                        }
                    }
                }
            }
            // indanger is cleared once the foe is beyond 1.2 units or the bandit is idle.
            if (dist > 1.2f || ujes == 1)
            {
                animator.SetBool("indanger", false);
            }
            // Without a shield stamina is kept at 0 and its bar empty.
            if(shit == false)
            {
                Vinos = 0;
                UIVINOS.fillAmount = Vinos;
            }
            // A worn-out shield is dropped for good: both shield objects are hidden, shitos is
            // unparented, moved to layer 10 and shown, and defending stops. For example a sword
            // blow with Uron 0.05 takes 2 off kolshit.
            if (kolshit <= 0 && shit == true)
            {
                shit = false;
                shield.SetActive(false);
				shield2.SetActive(false);
                shitos.transform.parent = null;
                shitos.layer = 10;
                shitos.SetActive(true);
                animator.SetBool("Defend", false);
                Vinos = 0;
                zah = 0;
                UIVINOS.fillAmount = 0;
            }
            // Standing in a Death trigger costs 0.1 HP per second, so full health lasts 10 s.
            if (fire == true)
            {
                HP -= Time.deltaTime / 10f;
            }
            // Death by damage: the same steps as at the end of the stealth kill.
            if (HP <= 0 && mertv == 0)
            {
                StopCoroutine(physRoutine);
                StopCoroutine(penieRoutine);
                zvtop.SetActive(false);
                icon.SetActive(false);
                krest.SetActive(true);
                topcb.tag = "Untagged";
                gameObject.GetComponent<CharacterController>().enabled = false;
                animator.enabled = false;
                gameObject.tag = "Untagged";
                sword.GetComponent<BoxCollider>().enabled = true;
                sword.GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<II_BANDIT>().enabled = false;
                sword.transform.parent = null;
                if (nav.enabled == true)
                {
                    speed = 0;
                    nav.enabled = false;
                }
                UI.SetActive(false);
                if (shit == true)
                {
                    shield.GetComponent<BoxCollider>().enabled = true;
                }
                mertv = id;
            }
        }
    }

    /// <summary>
    /// Handles fire zones, waypoints, schedule points, hits and water as this bandit's colliders
    /// enter triggers.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Death")
        {
            fire = true;
        }
        // Patrol with more than one waypoint: reaching the current one advances puti with
        // wrap-around, hides the reached trigger and shows the next. With three waypoints and puti
        // 2, puti becomes 3 and wraps to 0.
        if(other.tag == "Путь1")
        {
            if(pat[puti] == other.gameObject && pat.Length > 1)
            {
                puti++;
                if (puti == pat.Length)
                {
                    puti = 0;
                }
                other.gameObject.SetActive(false);
                pat[puti].gameObject.SetActive(true);
            }
        }
        // A single waypoint is a post: on arrival the bandit idles with the agent off and vto set,
        // which keeps the patrol branch from walking it there again.
        if (other.tag == "Путь1")
        {
            if (pat[puti] == other.gameObject && pat.Length == 1)
            {
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                {
                    animator.SetTrigger("Idle");
                }
                if (nav.enabled == true)
                {
                    speed = 0;
                    nav.enabled = false;
                }
                vto = true;
            }
        }
        // Arriving at the current schedule point stops the agent, plays that action's animation
        // from anims and leaves patrol mode.
        if (actioned == true && other.gameObject == points[activeaction].gameObject)
        {
            speed = 0;
            nav.enabled = false;
            animator.SetTrigger(anims[activeaction]);
            patr = false;
        }
        // Unblocked hits lower HP: ud by 0.015, Supud by 0.05, Sword by its UronMecha.Uron,
        // SwordRic by 0.15. Each stops the agent, plays Uron and counts toward the step back;
        // player hits give the player 2 Exp and make the player the foe.
        if (zah == 0)
        {
            if (other.tag == "ud")
            {
                HP -= 0.015f;
                neytral = false;
                vragi = 0;
                if (nav.enabled == true)
                {
                    speed = 0;
                }
                animator.SetTrigger("Uron");
                player.GetComponent<gg_anim>().Exp += 2;
                udari++;
                source.Stop();
                source.PlayOneShot(audio[0], 0.15f);

            }
            // Unlike ud, Supud and Sword also set zan1 and zan, so the bandit counts as engaged
            // with the player at once.
            if (other.tag == "Supud")
            {
                HP -= 0.05f;
                if (nav.enabled == true)
                {
                    speed = 0;
                }
                animator.SetTrigger("Uron");
                udari++;
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                player.GetComponent<gg_anim>().Exp += 2;
                source.Stop();
                source.PlayOneShot(audio[0], 0.15f);

            }
            if (other.tag == "Sword")
            {
                HP -= other.GetComponent<UronMecha>().Uron;
                if (nav.enabled == true)
                {
                    speed = 0;
                }
                animator.SetTrigger("Uron");
                udari++;
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                player.GetComponent<gg_anim>().Exp += 2;
                source.Stop();
                source.PlayOneShot(audio[3], 0.3f);
            }
            // A knight's sword makes the knight the foe (vragi 1, zan2) and gives no Exp.
            if(other.tag == "SwordRic")
            {
                HP -= 0.15f;
                if (nav.enabled == true)
                {
                    speed = 0;
                }
                animator.SetTrigger("Uron");
                udari++;
                vragi = 1;
                zan2 = true;
                zan = true;
                source.Stop();
                source.PlayOneShot(audio[3], 0.3f);
            }
        }else if (zah == 1 && shit == true)
        {
            // Blocked hits take stamina and shield durability instead of HP: ud 0.05 and 0.2,
            // Supud 0.1 and 0.5, Sword twice and forty times its Uron, SwordRic 0.5 and 2. With
            // Uron 0.05 a sword block costs 0.1 Vinos and 2 kolshit. Each block restarts both
            // timers at 2 s.
            if (other.tag == "ud")
            {
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                Vinos -= 0.05f;
                timers = 2f;
                player.GetComponent<gg_anim>().Exp += 1;
                animator.SetTrigger("Urzah");
                source.Stop();
                // Integer Random.Range(1, 2) excludes the upper bound, so this is always audio[1].
                source.PlayOneShot(audio[Random.Range(1, 2)], 0.3f);
                timer = 2f;
                kolshit -= 0.2f;
            }
            if (other.tag == "Supud")
            {
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                Vinos -= 0.1f;
                timers = 2f;
                player.GetComponent<gg_anim>().Exp += 1;
                animator.SetTrigger("Urzah");
                source.Stop();
                source.PlayOneShot(audio[Random.Range(1, 2)], 0.3f);
                timer = 2f;
                kolshit -= 0.5f;
            }
            if (other.tag == "Sword")
            {
                neytral = false;
                vragi = 0;
                zan1 = true;
                zan = true;
                Vinos -= other.GetComponent<UronMecha>().Uron * 2;
                timers = 2f;
                player.GetComponent<gg_anim>().Exp += 1;
                animator.SetTrigger("Urzah");
                source.Stop();
                source.PlayOneShot(audio[Random.Range(1, 2)], 0.3f);
                timer = 2f;
                kolshit -= other.GetComponent<UronMecha>().Uron * 40f;
            }
            if (other.tag == "SwordRic")
            {
                vragi = 1;
                zan2 = true;
                zan = true;
                Vinos -= 0.5f;
                timers = 2f;
                animator.SetTrigger("Urzah");
                source.Stop();
                source.PlayOneShot(audio[Random.Range(1, 2)], 0.3f);
                timer = 2f;
                kolshit -= 2f;
            }
        }
        // Entering water sets vvod, which stops chasing, attacking and the step back, and plays
        // swimming.
        if(other.tag == "Water")
        {
            vvod = true;
            animator.SetBool("Swim", true);
        }
    }
    /// <summary>
    /// Reverses the fire and water flags, and ends holding a single-waypoint post once the bandit
    /// leaves it.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Death")
        {
            fire = false;
        }
        if (other.tag == "Water")
        {
            vvod = false;
            animator.SetBool("Swim", false);
        }
        if (other.tag == "Путь1")
        {
            if(pat.Length == 1)
            {
                if (pat[puti] == other.gameObject)
                {
                    vto = false;
                }
            }
        }
    }
    /// <summary>
    /// The target position at the last path request; Penie compares it to skip recomputing a path
    /// to a target that has not moved.
    /// </summary>
    Vector3 last;
    /// <summary>
    /// Turns the body after Update has run. Each turn returns early when the bandit is within 0.1
    /// units of the point it faces, which also skips any turn checked after it.
    /// </summary>
    void LateUpdate()
    {
        // During a scheduled action with the agent off the bandit turns toward
        // angles[activeaction] at rate 3.5.
        if (nav.enabled == false && actioned == true)
        {
            {
                Vector3 direction = angles[activeaction].transform.position - transform.position;
                direction.y = 0;

                if (direction.magnitude < 0.1)
                    return;

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3.5f * Time.deltaTime);
            }
        }
        // Against a knight within 2.5 units the bandit faces the player if only zan1 is set,
        // otherwise the knight, at rate 10.
        if (vragi == 1 && dist <= 2.5f && pregradas == false && mertv == 0)
        {
            if (zan1 == true && zan2 == false)
            {
                if (player.GetComponent<gg_anim>().mertv == false)
                {
                    Vector3 direction = player.transform.position - transform.position;
                    direction.y = 0;
                    if (direction.magnitude < 0.1)
                        return;

                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
                }
            }
            else if (zan2 == true && knight != null)
            {
                Vector3 direction = knight.transform.position - transform.position;
                direction.y = 0;

                if (direction.magnitude < 0.1)
                    return;

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
            }
        }
        // Against the player within 2.5 units and in view it faces the player at rate 10.
        if (vragi == 0 && dist <= 2.5f && pregrada == false && mertv == 0)
        {
            Vector3 direction = player.transform.position - transform.position;
            direction.y = 0;

            if (direction.magnitude < 0.1)
                return;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
        }
    }


    /// <summary>
    /// Parallel schedule arrays: timesofday[i] is an hour, actions[i] the action started near it
    /// and points[i] its point, or null to end the action. anims and angles are indexed by
    /// activeaction.
    /// </summary>
    public float[] timesofday;
    public int[] actions;
    bool actioned;
    public string[] anims;
    public int activeaction = -1;
    public Transform[] points;
    public Transform[] angles;
    /// <summary>
    /// Every 0.15 to 0.2 s: pick day or night eyes from h, refresh the knight reference, run the
    /// schedule and push target and speed to the agent.
    /// </summary>
    IEnumerator Penie()
    {
        while (true)
        {
            if (GameObject.FindGameObjectWithTag("Sun"))
            {
                // The night eye cube5 is used from 18 to 24 while the player's fvz is 0 and from 0
                // to 7 whatever fvz is; from 18 to 24 with fvz 1 the day eye stays. For example h
                // 20 with fvz 1 gives cube1, h 3 with fvz 1 gives cube5.
                if (h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0 || h >= 0 && h < 7 && player.GetComponent<gg_anim>().fvz == 0 || h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0 || h >= 0 && h < 7)
                {
                    if (cube5.activeInHierarchy == false && pregrada == false)
                    {
                        noch = true;
                        cube5.SetActive(true);
                        cube1.SetActive(false);
                        cub1.gon = 0;
                    }
                }
                if (h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 1 && cube1.activeInHierarchy == false && pregrada == false)
                {
                    noch = false;
                    cube1.SetActive(true);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                }
                if (h >= 7 && h < 18 && cube1.activeInHierarchy == false && pregrada == false)
                {
                    noch = false;
                    cube1.SetActive(true);
                    cube5.SetActive(false);
                    cub5.gon = 0;
                }
                // Knight eyes swap by the same hours, cube6 by night and cube3 by day, clearing
                // the flag of the eye turned off. knight is copied from the active eye every tick
                // and can come back null.
                if (h >= 18 && h < 24 || h >= 0 && h < 7)
                {
                    if (cube6.activeInHierarchy == false || cube3.activeInHierarchy == true)
                    {
                        cube3.SetActive(false);
                        cub3.gons = 0;
                        cube6.SetActive(true);
                    }
                    knight = cub6.knight;
                    knights = cub6.knights;
                }
                if (h >= 7 && h < 18)
                {
                    if (cube3.activeInHierarchy == false || cube6.activeInHierarchy == true)
                    {
                        cube3.SetActive(true);
                        cube6.SetActive(false);
                        cub6.gons = 0;
                    }
                    knight = cub3.knight;
                    knights = cub3.knights;
                }
                for (int i = 0; i < timesofday.Length; i++)
                {
                    // (t − h) × sign(t − h) is |t − h|. With t = 12 and h = 11.6 it gives 0.4,
                    // which counts as within half an hour. An hour with a point starts its
                    // action; one without a point ends the action and the patrol goes on.
                    if ((timesofday[i] - h) * Mathf.Sign(timesofday[i] - h) <= 0.5f && points[i] != null)
                    {
                        // Action is called on every tick while h stays within the half hour, and
                        // sets the same fields each time.
                        Action(actions[i]);
                    }
                    if ((timesofday[i] - h) * Mathf.Sign(timesofday[i] - h) <= 0.5f && points[i] == null)
                    {
                        actioned = false;
                        activeaction = -1;
                        patr = true;
                    }
                }
            }
            // Target and speed chosen in Update and OnTriggerEnter only reach the agent here, so a
            // change can take up to 0.2 s to act.
            if (nav.enabled)
            {
                // The path is recomputed only when the target has moved since the last tick, or
                // when the agent has no path (turning it off clears the path), so a still target
                // does not re-path.
                if (target != null && (last != target.transform.position || !nav.hasPath))
                {
                    nav.SetDestination(target.transform.position);
                    last = target.transform.position;
                }

                if (nav.speed != speed)
                    nav.speed = speed;
            }
            yield return new WaitForSeconds(Random.Range(0.15f, 0.2f));
        }
    }

/// <summary>
/// Every 0.06 to 0.08 s a ray toward the player, then one toward the knight, decide whether each is
/// in view. A hit on any listed tag counts as a clear view, any other first hit as blocked, and no
/// hit within the distance as clear.
/// </summary>
IEnumerator Phys()
{
    while (true)
    {
            int mask = 96000;
                int masks = 96000;
            float dists = Vector3.Distance(player.transform.position, transform.position);
            RaycastHit info;

            if (sel == 1)
            {

                // A crouching player is checked from 0.8 units above the origin, a standing one
                // from two units up along transform.up; both rays use mask 96000 and stop at the
                // player's distance.
                if (Physics.Raycast(transform.position + transform.up - new Vector3(0f, 0.2f, 0f), player.transform.position - transform.position, out info, dists, mask))
                {
                    if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" || info.collider.tag == "Sword")
                    {
                        pregrada = false;
                    }
                    else
                    {
                        pregrada = true;
                    }
                }
                else
                {
                    pregrada = false;
                }
            }
            else

            if (Physics.Raycast(transform.position + transform.up + transform.up, player.transform.position - transform.position, out info, dists, mask))
            {
                if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" || info.collider.tag == "Sword")
                {
                    pregrada = false;
                }
                else
                {
                    pregrada = true;
                }
            }
            else
            {
                pregrada = false;
            }
            // pregradas is only updated while a knight is known, so it keeps its last value once
            // knight becomes null.
            if (knight != null)
            {
                float dists1 = Vector3.Distance(knight.transform.position, transform.position);
                if (Physics.Raycast(transform.position + transform.up + transform.up, knight.transform.position - transform.position, out info, dists1, masks))
                {
                    if (info.collider.tag == "Knight" || info.collider.tag == "Bandit" || info.collider.tag == "Player" || info.collider.tag == "Krov" || info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" || info.collider.tag == "Sword")
                    {
                        pregradas = false;
                    }
                    else
                    {
                        pregradas = true;
                    }
                }
                else
                {
                    pregradas = false;

                }
            }
                yield return new WaitForSeconds(Random.Range(0.06f, 0.08f));

            }
        }
        /// <summary>
        /// Only action 1 does anything: it shows points[1], sends the bandit there at walking speed
        /// 0.5 and marks the action active so OnTriggerEnter and LateUpdate use index 1. Any other
        /// value leaves the state unchanged.
        /// </summary>
        void Action(int i)
        {
            if (i == 1)
            {
                points[1].gameObject.SetActive(true);
                target = points[1].gameObject;
                speed = 0.5f;
                actioned = true;
                activeaction = 1;
            }
        }
    }
