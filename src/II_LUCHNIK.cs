/*
 * Drives one archer NPC in Unity: it picks a foe (the player, a knight, or whoever an ally is
 * fighting), chases it on a NavMeshAgent, shoots pooled arrows at mid range, closes in or rolls at
 * short range, and dies when HP runs out or after a stealth kill. Update runs the state machine on
 * shared flags: vragi is -1 with no foe, 0 for the player and 1 for the knight; uje/ujes drop to 0
 * while engaged; zan1 and zan2 record who is engaged. Child detector objects (cube1, cube6, cube2
 * for the player; cube3, cube7 for the knight) report sightings through their gon, gon2 and gons
 * fields. Penie swaps those detectors by hour and sends target and speed to the agent every 0.15
 * to 0.2 s. Phys sets pregrada and pregradas from line-of-sight raycasts every 0.06 to 0.08 s, and
 * Update reads them on later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class II_LUCHNIK : MonoBehaviour
{
	
    /// <summary>
    /// Indices 0, 1 and 2 are played (light hits, sword hits, stealth kill), so the array needs at
    /// least three clips.
    /// </summary>
    public AudioClip[] audio;
	
	
	/// <summary>
	/// Kept in 0..1: Update adds 0.05 each second and clamps at 1, a roll spends 0.5, and starting
	/// a chase needs it above 0. It is also shown as UIVINOS's fill amount.
	/// </summary>
	public float Vinos = 1;
    /// <summary>
    /// Fraction in 0..1 shown by UIHP; hits and the Death trigger lower it, and the death branch
    /// runs once it reaches 0 or less.
    /// </summary>
    public float HP = 1;
    public GameObject UI;
    public GameObject icon;
    public GameObject krest;
    public AudioSource source;
    public GameObject player;
    public Transform players;
    public GameObject knight;
    public Transform knights;
    public GameObject bow;
    public Vector3 offset;
    public bool patr;
    /// <summary>
    /// Only pat[puti] is the point the agent walks to; OnTriggerEnter hides a reached point and
    /// shows the next.
    /// </summary>
    public GameObject[] pat;
    public GameObject cube1, cube2, cube3, cube4, cube5, cube6, cube7;
	public GameObject Ragdoll;
    public GameObject Arrow;
    public Image UIHP;
    public GameObject UINICK, UIhp;
    public GameObject shield;
    public GameObject bowd, rukd, rukds;
    public Image UIVINOS;
    /// <summary>
    /// dist is recomputed every frame toward the current foe or the player and drives the shooting,
    /// closing and rolling distance bands.
    /// </summary>
    public float dist, dist2;
    /// <summary>
    /// Mirrors the player's prisel: 1 while crouched (cube2 detects), 0 while standing (cube1 or
    /// cube6 detects).
    /// </summary>
    public int sel;
    public int patrul;
    /// <summary>
    /// uje and ujes are written together: 0 while engaged with a foe, 1 when calm.
    /// </summary>
    public int uje;
    public int ujes = 1;
    public bool zan, zan1, zan2;
    /// <summary>
    /// 0 while alive; the death code sets it to id, and the alive checks here and in other scripts
    /// compare against 0.
    /// </summary>
    public int mertv;
    public int id;
    public float timer = 1.15f;
    /// <summary>
    /// One-second countdown for the Vinos regeneration step.
    /// </summary>
    private float timers = 1;
    /// <summary>
    /// Stops the arrow loop after one arrow; it is cleared each frame only while reset is true.
    /// </summary>
    private bool streln;
    public GameObject Arrov;
    /// <summary>
    /// Set when the foe gets within 1.5 to 5 units and cleared only once dist is between 8 and 15;
    /// while set, most chase, give-up and shooting branches are skipped.
    /// </summary>
    public bool ide;
    public bool reset = true;
    /// <summary>
    /// dsh and ussh are the half-second delays between the draw or stow trigger and showing or
    /// hiding the shield.
    /// </summary>
    float dsh = 0.5f;
    float ussh = 0.5f;
    /// <summary>
    /// Set after a shot and cleared whenever the foe leaves the 5 to 20 band, so a new chase cannot
    /// start right after shooting.
    /// </summary>
    private bool povorot;
    /// <summary>
    /// pregrada is set by Phys when the ray to the player is blocked; vvod is true while inside a
    /// Water trigger.
    /// </summary>
    public bool pregrada, vvod;
    public int puti;
    public bool pregradas;
    /// <summary>
    /// Arrow pool: a shot reuses the first inactive entry, so a full pool of active arrows means no
    /// shot.
    /// </summary>
    public GameObject[] Arrovv;
    /// <summary>
    /// Each entry needs a Bandos component plus II_BANDIT or II_LUCHNIK, chosen by Bandos.Luchnik.
    /// </summary>
    public List<GameObject> ostalniye;
    public int vragi = -1;
    public bool neytral;
    /// <summary>
    /// True while this archer runs to an ally that is engaged with a foe.
    /// </summary>
    bool pomoh;
    /// <summary>
    /// Template copied to the foe's last position when sight is lost; target is set to poter itself
    /// and its Presledov.vrag to this archer.
    /// </summary>
    public GameObject poter;
    public bool bejit;
    /// <summary>
    /// True while standing on the only patrol point of a one-point route; it switches the patrol
    /// branch to idling.
    /// </summary>
    private bool vto;
    NavMeshAgent nav;
    public GameObject sun;
	public Animator animator;
	/// <summary>
	/// True when the night detector cube6 is chosen over cube1.
	/// </summary>
	bool noch;
    /// <summary>
    /// Set after the Ubl trigger while calm and cleared by Dsl; on death the bow is detached only
    /// when it is false.
    /// </summary>
    public bool bilub;
    bool dostsh;
    bool ush;
    /// <summary>
    /// Seconds until cube5's parent is turned at random; set to 10 when close combat begins and 5
    /// otherwise.
    /// </summary>
    float cubon = 5;
    /// <summary>
    /// Copied from Changehoursofday.h each frame; Penie compares it with hour bands 0-7, 7-18 and
    /// 18-24.
    /// </summary>
    float h;
	bool fire;
	private Transform chest;
	/// <summary>
	/// Detector components: as used here, a gon, gon2 or gons value of 1 starts a chase, and 0
	/// during an engagement ends it.
	/// </summary>
	glazaBandita_dlyadr cub7,cub3;
	glaza_bandita cub1;
	glaza_bandita_pised cub2;
	glaza_bandita cub6;
    bool assassin;
    /// <summary>
    /// assas times the whole stealth-kill sequence (4 s) and assas1 the 0.5 s pause after it before
    /// death.
    /// </summary>
    float assas =4, assas1 = 0.5f;
    public GameObject target;
    /// <summary>
    /// Speed the agent should use; Penie copies it to nav.speed only when it differs.
    /// </summary>
    float speed;
    /// <summary>
    /// The udare images are tinted colo[1] while a stealth kill is possible and colo[0] otherwise;
    /// paint records which tint is on.
    /// </summary>
    public Image[] udare;
    public Color[] colo;
    bool paint;
    bool aud;
    /// <summary>
    /// Target position at the last SetDestination, so Penie can skip repathing when it has not
    /// moved.
    /// </summary>
    Vector3 last;
    /// <summary>
    /// Caches the agent, animator, sun, chest bone and detector components before starting the
    /// coroutines that read them; the agent stays off until a chase turns it on.
    /// </summary>
    void Start(){
        nav = GetComponent<NavMeshAgent>();
        speed = 0;
        nav.enabled = false;
        animator = gameObject.GetComponent<Animator>();
        sun = GameObject.FindGameObjectWithTag("Sun");
        chest = animator.GetBoneTransform(HumanBodyBones.Chest);
        cub7 = cube7.GetComponent<glazaBandita_dlyadr>();
        cub3 = cube3.GetComponent<glazaBandita_dlyadr>();
        cub1 = cube1.GetComponent<glaza_bandita>();
        cub2 = cube2.GetComponent<glaza_bandita_pised>();
        cub6 = cube6.GetComponent<glaza_bandita>();
        StartCoroutine(Penie());
        StartCoroutine(Phys());
    }
	
	/// <summary>
	/// Runs only while the component is enabled; both death paths disable it, so the AI stops after
	/// death.
	/// </summary>
	void Update(){
        if(assassin){
            if(assas>0){
                player.transform.rotation = Quaternion.Slerp(player.transform.rotation, transform.rotation, Time.deltaTime * 6);
                // Pulls the player toward a point just behind the archer, using a deep child
                // bone's height minus 0.85, so that child chain must exist.
                player.transform.position = Vector3.Slerp(player.transform.position, new Vector3(transform.position.x, transform.GetChild(5).GetChild(0).GetChild(2).GetChild(2).GetChild(0).position.y-0.85f, transform.position.z+0.1f), Time.deltaTime * 8);
                nav.enabled = false;
            }
            // assas starts at 4, so the kill sound plays once, about 0.5 s into the sequence.
            if(assas <= 3.5f && !aud){
                source.PlayOneShot(audio[2], 0.2f);
                aud = true;
            }
            assas-=Time.deltaTime;
            if(assas<=0){
                // Gives control back to the player once the 4 s have passed, then waits assas1
                // before running the death code and granting 20 Exp.
                player.GetComponent<gg_anim>().cc.enabled = true;
                assas1-=Time.deltaTime;
                if(assas1<=0){
                     assassin=false; 
                    player.GetComponent<gg_anim>().Exp+=20;
				    // The mertv check keeps the death code from running if HP already killed the
				    // archer.
				    if(mertv==0){
					    gameObject.GetComponent<CharacterController>().enabled = false;
					    GetComponent<II_LUCHNIK>().enabled = false;
					    animator.enabled = false;
					    gameObject.tag = "Untagged";
					    speed = 0;
					    nav.enabled = false;
                        nav.enabled = false;
					    UI.SetActive(false);
					    shield.SetActive(false); 
					    icon.SetActive(false);
					    krest.SetActive(true);
					    if(!bilub){
						    bow.SetActive(true);
						    bow.transform.parent = null;
					    }
					    mertv = id;
				    }
                }
			}
        }
        // All normal AI runs only while alive and not in a stealth kill.
        if(mertv==0 && !assassin){
            if(h != sun.GetComponent<Changehoursofday>().h)
                h = sun.GetComponent<Changehoursofday>().h;
            if(knight != null){
                // A dead knight wipes every knight link, including those in both knight detectors,
                // and returns to calm, unless ide keeps the close-combat state.
                if(knight.GetComponent<II_RICAR>().mertv1 != 0 && !ide){
                    knight = null;
                    knights = null;
                    cub7.knight = null;
                    cub7.knights = null;
                    cub7.gons = 0;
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
            }
            // With no own foe, the archer scans allies and joins any ally that has one.
            if(vragi == -1){
                    for(var i = 0; i <  ostalniye.Count; i++){                     
                        if(!ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik){                     
                            // && binds tighter than ||, so a dead ally (mertv == 1) clears pomoh
                            // even if it is not the target; otherwise pomoh clears only when the
                            // target ally has calmed down.
                            if(pomoh && ostalniye[i] == target && ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi==-1 || ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv==1){
                                pomoh = false;
                            }
                            // The loop keeps going after a match, so the last engaged ally in the
                            // list becomes the target.
                            if(ostalniye[i].gameObject.GetComponent<II_BANDIT>().vragi!=-1 && ostalniye[i].gameObject.GetComponent<II_BANDIT>().mertv==0){                                
                                    pomoh = true;
                                    nav.enabled = true;
                                    speed = 0.4f;
                                    target = ostalniye[i];
					                // The trigger is set only when Run is not already playing, so
					                // the animation is not restarted each frame.
					                if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
						                animator.SetTrigger("Run");
					                }
					                chest.rotation =  new Quaternion(0,0,0,0);
                                    // neytral is dropped only if the ally itself is not neytral.
                                    if(!ostalniye[i].gameObject.GetComponent<II_BANDIT>().neytral){
                                        neytral = false;
                                    }
                            }   
                        }
                        if(ostalniye[i].gameObject.GetComponent<Bandos>().Luchnik){                     
                            if(pomoh && ostalniye[i] == target && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi==-1 || ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv==1){
                                pomoh = false;
                            }
                            if(ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().vragi!=-1 && ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().mertv==0){                                
                                    pomoh = true;
                                    nav.enabled = true;
                                    speed = 0.4f;
                                    target = ostalniye[i];
					                if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
						                animator.SetTrigger("Run");
					                }
					                chest.rotation =  new Quaternion(0,0,0,0);
                                    if(!ostalniye[i].gameObject.GetComponent<II_LUCHNIK>().neytral){
                                        neytral = false;
                                    }
                            }   
                        }
                    }
            }
            
            if(reset){
                streln = false;
            }
            // At 0.05 per second, Vinos goes from 0.5 after a roll back to 1 in 10 s.
            timers -= Time.deltaTime;
            if(timers<=0){
                Vinos+=0.05f;
                timers=1;
            }
            if(Vinos>1){
                Vinos=1;
            }
            // Half a second after Dsl, the shield appears.
            if(dostsh){
                dsh-=Time.deltaTime;
                if(dsh<=0){
                    dsh = 0.5f;
                    dostsh = false;
                    shield.SetActive(true);
                }
            }
            // Half a second after Ubl, the shield is hidden.
            if(ush){
                 ussh-=Time.deltaTime;
                if(ussh<=0){
                    ussh = 0.5f;
                    ush = false;
                    shield.SetActive(false);
                }
            }
            // Calm, not chasing and the shield still shown: stow it (Ubl) and mark bilub.
            if(vragi==-1 && !bilub && !bejit && shield.activeInHierarchy && !ush && ujes == 1){
                ush = true;
                animator.SetTrigger("Ubl");
                bilub = true;
            }
            // By precedence, the second alternative alone is enough: any foe with the shield
            // hidden and no draw pending fires Dsl, whatever bilub or bejit hold.
            if(vragi!=-1 && bilub && !bejit && !shield.activeInHierarchy && !dostsh || !shield.activeInHierarchy && vragi!=-1 && !dostsh){
                bilub = false;
                dostsh = true;
                animator.SetTrigger("Dsl");
            }
            UIVINOS.fillAmount = Vinos;
            UIHP.fillAmount = HP;
            // The name shows while calm; the health bar shows only while the current foe is in
            // clear sight, and a blocked view leaves the last state.
            if(vragi == -1){
                UIhp.SetActive(false);
                UINICK.SetActive(true);
            } else if(vragi == 1 && !pregradas || vragi == 0 && !pregrada){
                UIhp.SetActive(true);
                UINICK.SetActive(false);
            }
            // While engaged or in close combat, dist measures to the foe; if vragi is 1 and knight
            // is null, dist keeps its old value.
            if(ujes == 0 || ide){
                if(vragi == 0){
                    dist = Vector3.Distance(player.transform.position, transform.position);
                } else {
                    if(vragi == 1 && knight != null){
                        dist = Vector3.Distance(knight.transform.position, transform.position);
                    }
                }
            } else {
                dist = Vector3.Distance(player.transform.position, transform.position);
            }
            // A stealth kill is offered only while calm, with the crouched player within 2.5 units
            // and the view clear.
            if(ujes == 1 && Vector3.Distance(player.transform.position, transform.position) < 2.5f && sel == 1 && !assassin && !pregrada){
                if(udare[0].GetComponent<Image>().color != colo[1]){
                    udare[0].GetComponent<Image>().color = colo[1];
                    udare[1].GetComponent<Image>().color = colo[1];
                    paint = true;
                }
                if (CnControls.CnInputManager.GetButtonDown("Udar")){
                    // Starts only if the player's animator layer 11 is in New State and the prompt
                    // was tinted.
                    if(player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(11).IsName("New State") && paint){
                        player.GetComponent<gg_anim>().animator.SetTrigger("Stealth");
                        animator.SetTrigger("Stealth");
                        assassin = true;
                        player.GetComponent<gg_anim>().cc.enabled = false;
                        udare[0].GetComponent<Image>().color = colo[0];
                        udare[1].GetComponent<Image>().color = colo[0];
                        GetComponent<CharacterController>().enabled = false;
                        paint = false;
                        nav.enabled = false;
                    }
                }
            }else{
                if(paint){
                    udare[0].GetComponent<Image>().color = colo[0];
                    udare[1].GetComponent<Image>().color = colo[0];
                    paint = false;
                }
            }
		// Precedence gives three cases: calm with no engage flags, knight blocked, or player
		// blocked; each runs the give-up and patrol or idle logic.
		if(ujes==1 && !zan1 && !zan2 && mertv==0 || vragi==1 && pregradas && mertv==0 || vragi == 0 && pregrada && mertv==0){
			if(!pomoh){
                    if(patr && !ide){
                        // Losing the player sends the archer to a marker copied at the player's
                        // position.
                        if(vragi == 0 && !ide){
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
								animator.SetTrigger("Run");
							}
                            chest.rotation =  new Quaternion(0,0,0,0);
							poter.SetActive(true);
							poter.GetComponent<Presledov>().vrag = gameObject;
							bejit = true;
							Instantiate(poter, player.transform.position,player.transform.rotation);
                        } 
							// Reads knight's component, so knight must not be null whenever vragi
							// is 1 here.
							if(vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0 && !ide){
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
								animator.SetTrigger("Run");
							}
                            chest.rotation =  new Quaternion(0,0,0,0);
							poter.SetActive(true);
							poter.GetComponent<Presledov>().vrag = gameObject;
							bejit = true;
							Instantiate(poter, knight.transform.position,knight.transform.rotation);
						}	
                        // Engagement is cleared after the chase start above, which had to read
                        // vragi first.
                        zan = false;
                        zan1 = false;
                        zan2 = false;
                        vragi = -1;
                        uje = 1;
                        ujes = 1;
						pomoh = false;
                            // Patrol walking resumes only if no marker chase was started and the
                            // archer is not stationed on a one-point route.
                            if(!bejit && !vto){
                                dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
                                nav.enabled = true;
                                speed = 0.5f;
                                target = pat[puti];
					            if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Walk")) {
						            animator.SetTrigger("Walk");
					            }
                        }
                    }
                    // Means (!patr && !ide) || (vto && !ide): idle guards and archers stationed on
                    // a single point.
                    if(!patr && !ide || vto && !ide){
                        if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
							animator.SetTrigger("Idle");
						}
                        if(vragi == 0 && !ide){
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
								animator.SetTrigger("Run");
							}
                            chest.rotation =  new Quaternion(0,0,0,0);
							poter.SetActive(true);
							poter.GetComponent<Presledov>().vrag = gameObject;
							Instantiate(poter, player.transform.position,player.transform.rotation);
							bejit = true;
                        } 
							if(vragi == 1 && knight.GetComponent<II_RICAR>().mertv1 == 0 && !ide){
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
								animator.SetTrigger("Run");
							}
                            chest.rotation =  new Quaternion(0,0,0,0);
							poter.SetActive(true);
							poter.GetComponent<Presledov>().vrag = gameObject;
							Instantiate(poter, knight.transform.position,knight.transform.rotation);
							bejit = true;
						}	
                        // A guard stops here unless it runs to a chase marker started just above.
                        if(!bejit){
                            speed = 0f;
                            nav.enabled = false;
                        }
                        uje = 1;
                        ujes = 1;
                        zan = false;
						pomoh = false;
                        zan1 = false;
                        zan2 = false;
                        vragi = -1;
                    }
			}
        }
		// sel follows the player's crouch, switching to cube2 and zeroing the standing detectors
		// so an old sighting cannot start a chase.
		if(player.GetComponent<gg_anim>().prisel == 1){
			if(sel == 0){
				sel = 1;
				cube1.SetActive(false);
				cube6.SetActive(false);
				cub6.gon = 0;
				cub1.gon = 0;
				cube2.SetActive(true);
			}
		}
		else{
			if(player.GetComponent<gg_anim>().prisel == 0 && sel == 1){
				sel = 0;
				// Which standing detector returns depends on noch, which Penie sets by hour.
				if(!noch)
				cube1.SetActive(true);
				if(noch)
				cube6.SetActive(true);
                cube2.SetActive(false);
                cub2.gon2 = 0;
            }
        }
        // A blocked view turns off every player detector and drops engagement; if the player was
        // the foe, the archer runs to a marker at the player's position.
        if(pregrada){
			cube1.SetActive(false);
			cube6.SetActive(false);
            cub6.gon = 0;
			cube2.SetActive(false);
			cub1.gon = 0;
			cub2.gon2 = 0;
			uje = 1;
			ujes = 1;
            if(vragi == 0 && !ide){
                vragi = -1;
			    nav.enabled = true;
			    speed = 0.4f;
			    target = poter;
			    if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
				    animator.SetTrigger("Run");
			    }
                chest.rotation =  new Quaternion(0,0,0,0);
			    poter.SetActive(true);
			    poter.GetComponent<Presledov>().vrag = gameObject;
			    bejit = true;
                Instantiate(poter, player.transform.position,player.transform.rotation);
            }
		    zan = false;
		    zan1 = false;
		}
		// With a clear view, the detectors matching the crouch state and time of day are turned on
		// again each frame.
		if(!pregrada){
			if(sel == 1){
			cube1.SetActive(false);
			cube6.SetActive(false);
            cub6.gon = 0;
			cube2.SetActive(true);
			cub1.gon = 0;
			}
			if(sel == 0){
				if(!noch)
				cube1.SetActive(true);
				if(noch)
				cube6.SetActive(true);
                cube2.SetActive(false);
                cub2.gon2 = 0;
            }
		}
        if(pregrada && vragi != 0){
			cube1.SetActive(false);
			cube6.SetActive(false);
            cub6.gon = 0;
			cube2.SetActive(false);
			cub1.gon = 0;
			cub2.gon2 = 0;
			uje = 1;
			ujes = 1;
		}
		if(!pregrada && vragi != 0){
			if(sel == 1){
			cube1.SetActive(false);
			cube6.SetActive(false);
            cub6.gon = 0;
			cube2.SetActive(true);
			cub1.gon = 0;
			}
			if(sel == 0){
				if(!noch)
				cube1.SetActive(true);
				if(noch)
				cube6.SetActive(true);
            cube2.SetActive(false);
            cub2.gon2 = 0;
            }
		}
        if(sel == 1){
            // The crouch detector lost the player during a chase: the trigger is set to Idle, then
            // the archer runs to a new marker at the player's position.
            if(cub2.gon2 == 0 && !vvod && uje == 0 && zan1 && !ide){
				    if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
					    animator.SetTrigger("Idle");
				    }
                    speed = 0f;
                    nav.enabled = false;
                    uje = 1;
                    ujes = 1;
					pomoh = false;
                    zan1 = false;
                    vragi = -1;
					
					// The speed and agent values set just above are overwritten here, so the state
					// that holds is agent on and speed 0.4.
					nav.enabled = true;
					speed = 0.4f;
						target = poter;
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
							animator.SetTrigger("Run");
						}
                        chest.rotation =  new Quaternion(0,0,0,0);
						poter.SetActive(true);
						poter.GetComponent<Presledov>().vrag = gameObject;
						bejit = true;
						Instantiate(poter, player.transform.position,player.transform.rotation);
                        zan = false;
            }
            // Starts or keeps a chase of the player when cube2 sees them; dist != 20 excludes only
            // exactly 20.0, and povorot blocks this right after a shot.
            if(cub2.gon2 == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == -1 && !neytral && sel == 1 || cub2.gon2 == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == 0 && !neytral && sel == 1){
                    if(!player.GetComponent<gg_anim>().mertv){
                            nav.enabled = true;
                            speed = 0.4f;
                            target = player;
                            if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
                                animator.SetTrigger("Run");
                            }
                            chest.rotation =  new Quaternion(0,0,0,0);
                            uje = 0;
                            ujes = 0;
                            vragi = 0;
                            zan = true;
                            zan1 = true; 
                    }
            }
		}else{
			if(sel == 0){
				// A standing detector that is active but no longer sees the player ends an
				// engagement with the player.
				if(cub1.gon == 0 && !vvod && cube1.activeInHierarchy || cub6.gon == 0 && !vvod && cube6.activeInHierarchy){
					if(uje == 0 && zan1 && !ide){
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
							animator.SetTrigger("Idle");
						}
						speed = 0f;
						nav.enabled = false;
						uje = 1;
						ujes = 1;
						pomoh = false;
						zan1 = false;
						vragi = -1;
						nav.enabled = true;
						speed = 0.4f;
						target = poter;
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
							animator.SetTrigger("Run");
						}
                        chest.rotation =  new Quaternion(0,0,0,0);
						poter.SetActive(true);
						poter.GetComponent<Presledov>().vrag = gameObject;
						bejit = true;
						Instantiate(poter, player.transform.position,player.transform.rotation);
						zan = false;
					}
				}
				// Either standing detector may trigger it, from calm (vragi -1) or while already
				// on the player (vragi 0).
				if(cub1.gon == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == -1 && !neytral && sel == 0
                 || cub1.gon == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == 0 && !neytral && sel == 0
                 || cub6.gon == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == -1 && !neytral && sel == 0 
                 || cub6.gon == 1 && dist != 20 && !povorot && Vinos>0 && !pregrada && !vvod && vragi == 0 && !neytral && sel == 0){
                    if(!player.GetComponent<gg_anim>().mertv){
							nav.enabled = true;
							speed = 0.4f;
							target = player;
							if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
							animator.SetTrigger("Run");
							}
                            chest.rotation =  new Quaternion(0,0,0,0);
							uje = 0;
							ujes = 0;
							vragi = 0;
							zan = true;
							zan1 = true; 
                    }
                }
            }
		}
        // A knight detector that is active but no longer sees a live knight ends an engagement
        // with the knight.
        if(cub3.gons==0 && !vvod && cube3.activeInHierarchy && knight!=null && knight.GetComponent<II_RICAR>().mertv1 == 0
        || cub7.gons==0 && !vvod && cube7.activeInHierarchy && knight!=null && knight.GetComponent<II_RICAR>().mertv1 == 0){
                if(uje == 0 && zan2 && !ide){
					if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
						animator.SetTrigger("Idle");
					}
					speed = 0f;
					nav.enabled = false;
					uje = 1;
					ujes = 1;
					pomoh = false;
                    vragi = -1;
					nav.enabled = true;
					speed = 0.4f;
						target = poter;
						if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
							animator.SetTrigger("Run");
						}
                        chest.rotation =  new Quaternion(0,0,0,0);
						poter.SetActive(true);
						poter.GetComponent<Presledov>().vrag = gameObject;
						bejit = true;
						Instantiate(poter, knight.transform.position,knight.transform.rotation);
                        zan2 = false;
                        zan = false;
					}
            }
            // knight != null is tested by each alternative; a sighting then makes the knight the
            // foe with vragi 1.
            if(cub3.gons == 1 && dist != 20 && !povorot && Vinos>0 && !vvod && !pregradas && vragi == -1 && knight!=null 
            || cub3.gons == 1 && dist != 20 && !povorot && Vinos>0 && !vvod && !pregradas && vragi == 1 && knight!=null 
            || cub7.gons == 1 && dist != 20 && !povorot && Vinos>0 && !vvod && !pregradas && vragi == -1 && knight!=null 
            || cub7.gons == 1 && dist != 20 && !povorot && Vinos>0 && !vvod && !pregradas && vragi == 1 && knight!=null){
                    if(knight.GetComponent<II_RICAR>().mertv1 == 0 && knight!=null){
                        nav.enabled = true;
                        speed = 0.4f;
                        target = knight;
                        if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
                            animator.SetTrigger("Run");
                        }
                            chest.rotation =  new Quaternion(0,0,0,0);
                            uje = 0;
                            ujes = 0;
                            vragi = 1;
                            zan = true;
                            zan2 = true;  
                    }
			}
        // Shoots at the player only in the band 5 < dist <= 20, while engaged, seen, not chasing a
        // marker, not in close combat and with reset false.
        if(dist <= 20 && ujes==0 && dist>5 && !player.GetComponent<gg_anim>().mertv && !pregrada && !vvod && !bejit && vragi == 0 && !ide && !reset){
            speed = 0;
            animator.SetTrigger("Shoot");
            if(!streln){
                // The arrow is parented to Arrov to take its position and a fixed local rotation,
                // then unparented and pushed along -up with force 2000; its collider is off while
                // it is placed.
                for(var i = 0; i < Arrovv.Length; i++){
                    if(!Arrovv[i].activeInHierarchy && !streln){
                        Arrovv[i].GetComponent<BoxCollider>().enabled = false;
                        Arrovv[i].SetActive(true);
                        Arrovv[i].transform.parent = Arrov.transform;
                        Arrovv[i].transform.position = Arrov.transform.position;
                        Arrovv[i].transform.localRotation = new Quaternion(0.7f,0, 0, -0.7f);
                        Arrovv[i].transform.parent = null;
                        Arrovv[i].GetComponent<Rigidbody>().AddForce(Arrovv[i].transform.up * - 2000);
                        Arrovv[i].GetComponent<BoxCollider>().enabled = true;
                        streln = true;
                    }
                }
            }
            timer = 1.15f;
            povorot = true;
        }
        // Same shooting logic for the knight; outside the 5 to 20 band or when calm, the else
        // branch clears povorot.
        if(dist <= 20 && ujes==0 && dist>5 ){
			if(cub3.gons == 1 && !pregrada && !vvod && knight!=null && !bejit && knight.GetComponent<II_RICAR>().mertv1 == 0 || cub7.gons == 1 && knight!=null && !pregrada && !vvod && !bejit && knight.GetComponent<II_RICAR>().mertv1 == 0) {
					if( vragi == 1 && !ide && !reset){
							speed = 0;
							animator.SetTrigger("Shoot");
							if(!streln){
								for(var i = 0; i < Arrovv.Length; i++){
								if(!Arrovv[i].activeInHierarchy && !streln){
									Arrovv[i].GetComponent<BoxCollider>().enabled = false;
									Arrovv[i].SetActive(true);
									Arrovv[i].transform.parent = Arrov.transform;
									Arrovv[i].transform.position = Arrov.transform.position;
									Arrovv[i].transform.localRotation = new Quaternion(0.7f,0, 0, -0.7f);
									Arrovv[i].transform.parent = null;
									Arrovv[i].GetComponent<Rigidbody>().AddForce(Arrovv[i].transform.up * - 2000);
									Arrovv[i].GetComponent<BoxCollider>().enabled = true;
									streln = true;
								}
								}
							}
							timer = 1.15f;
							povorot = true;
					}
			}
			}else{
            povorot = false;
            }
        // A marker chase keeps the Run animation going.
        if(bejit){
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
				animator.SetTrigger("Run");
			}
            chest.rotation =  new Quaternion(0,0,0,0);
		}
        //ярость
		if(dist < 5 && dist>1.5 && vragi!=-1 && !vvod){
			       dist2 = Vector3.Distance(cube5.transform.position, transform.position);
		      	   nav.enabled = true;
			       speed = 0.4f;
			       target = cube5;
			       if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) {
				      animator.SetTrigger("Run");
			       }
                    chest.rotation =  new Quaternion(0,0,0,0);
			     if(!ide){
				      cubon = 10;
                      cube5.transform.parent.rotation = new Quaternion(0,0,0,0);
			     }
			   ide = true;
			   povorot = false;
		}
        //конец ярости
		if(dist < 15 && dist>8){
			ide = false;
			cubon = 5;
		}
        //Перекат
		if(dist <= 2 && Vinos>=0.5 && vragi != -1 && !vvod){
			animator.SetTrigger("Roll");
			cube5.transform.parent.rotation = new Quaternion(0,0,0,0);
			Vinos-=0.5f;
		}        
		cubon-=Time.deltaTime;
			if(cubon <= 0){
				cubon = 5;
				// Adds a random integer from -50 to 49 (the int overload excludes the max) to the
				// raw y component of the quaternion, not to an angle.
				cube5.transform.parent.rotation = new Quaternion(cube5.transform.parent.rotation.x, cube5.transform.parent.rotation.y + Random.Range(-50, 50), cube5.transform.parent.rotation.z, cube5.transform.parent.rotation.w);
			}
        if(fire){
			// 0.1 HP per second, so full HP lasts 10 s inside a Death trigger.
			HP-=Time.deltaTime/10;
		}
		// Same death code as the stealth kill: physics, animator and this script go off, the cross
		// marker shows, and the bow drops unless stowed.
		if(HP <= 0 && mertv == 0){
			gameObject.GetComponent<CharacterController>().enabled = false;
			animator.enabled = false;
			GetComponent<II_LUCHNIK>().enabled = false;
			gameObject.tag = "Untagged";
			speed = 0;
			nav.enabled = false;
			UI.SetActive(false);
			shield.SetActive(false); 
			icon.SetActive(false);
			krest.SetActive(true);
			if(!bilub){
			    bow.SetActive(true);
			    bow.transform.parent = null;
			}
			mertv = id;
		}   } 
    }
    /// <summary>
    /// Handles hazards, patrol points, damage and water by the tag of the entering collider.
    /// </summary>
    void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Death"){
			fire = true;
		}
		// Only the current point counts; with 3 points and puti 2, puti goes to 3, wraps to 0, and
		// pat[0] is shown.
		if(other.tag == "Путь1" && pat[puti] == other.gameObject && pat.Length>1){
            puti++;
            if(puti ==pat.Length){
                puti = 0;
            }
            other.gameObject.SetActive(false);
            pat[puti].gameObject.SetActive(true);
        }
        // On a one-point route, the archer stops, idles and sets vto instead of moving on.
        if(other.tag == "Путь1" && pat[puti] == other.gameObject && pat.Length == 1){
                if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) {
					    animator.SetTrigger("Idle");
				    }
                    speed = 0f;
                    nav.enabled = false;
                    vto = true;
        }
        //--Урон---
		if(other.tag == "ud"){
			HP-=0.015f;
			speed = 0;
			animator.SetTrigger("Uron");
			player.GetComponent<gg_anim>().Exp+=6;
			zan1 = true;
			zan = true;
			neytral = false;
			source.Stop();
            source.PlayOneShot(audio[0], 0.15f);
		}
		if(other.tag == "Supud"){
			HP-=0.05f;
			speed = 0;
			animator.SetTrigger("Uron");
			neytral = false;
			vragi = 0;
			zan1 = true;
			zan = true;
			player.GetComponent<gg_anim>().Exp+=6;
			source.Stop();
            source.PlayOneShot(audio[0], 0.15f);
		}
		if(other.tag == "Sword"){
			// Damage comes from the sword's UronMecha.Uron, so that component must be on any
			// collider tagged Sword.
			HP-=other.GetComponent<UronMecha>().Uron;
			speed = 0;
			animator.SetTrigger("Uron");
			neytral = false;
			vragi = 0;
			zan1 = true;
			zan = true;
			player.GetComponent<gg_anim>().Exp+=6;
			source.Stop();
            source.PlayOneShot(audio[1], 0.3f);
		}
		// A knight's sword makes the knight the foe and grants the player no Exp.
		if(other.tag == "SwordRic"){
			HP-=0.15f;
			speed = 0;
			animator.SetTrigger("Uron");
			vragi = 1;
			zan2 = true;
			zan = true;
			source.Stop();
            source.PlayOneShot(audio[1], 0.3f);
		}
		if(other.tag == "Water"){
			vvod = true;
			animator.SetBool("Swim", true);
		}
	}
	/// <summary>
	/// Undoes the Water, one-point and Death states set on entry.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Water"){
			vvod = false;
			animator.SetBool("Swim", false);
		}
		 if(other.tag == "Путь1" && pat.Length == 1 && pat[puti] == other.gameObject){
                    vto = false;
        }
		if(other.tag == "Death"){
			fire = false;
		}
		
		}
	/// <summary>
	/// Runs after the Animator each frame, so the chest rotation set here replaces the animated
	/// pose.
	/// </summary>
	void LateUpdate(){	
        if(dist > 5 && !pregrada && !ide && !vvod && dist <= 20 && mertv==0){
			if(!animator.GetCurrentAnimatorStateInfo(0).IsName("stand_to_roll")) {
				if(zan1 && !zan2){
                    if(!player.GetComponent<gg_anim>().mertv){
					    Vector3 direction = player.transform.position - transform.position;
                        // y is zeroed so the body turns only around the vertical axis.
                        direction.y = 0;
					    // Under 0.1 units of horizontal offset, LookRotation would get a near-zero
					    // vector, so the method returns early; multiplying by Euler(0, 0) leaves
					    // the chest unchanged.
					    if (direction.magnitude < 0.1){
                            chest.rotation = chest.rotation *Quaternion.Euler(new Vector3(0, 0)); 
                            return;
                        }
			            // With a factor of 10 * deltaTime, each frame closes a share of the gap
			            // instead of snapping.
			            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
                        // Aims the chest at players and then adds offset to line up the bow.
                        chest.LookAt(players);
					    chest.rotation = chest.rotation *Quaternion.Euler(offset);
                    }
				} else 
				if(zan2 && knight != null){
					Vector3 direction = knight.transform.position - transform.position;
                    direction.y = 0;
					if (direction.magnitude < 0.1){
                            chest.rotation = chest.rotation *Quaternion.Euler(new Vector3(0, 0)); 
                            return;
                    }
			        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
                    chest.LookAt(knight.transform);
					chest.rotation = chest.rotation *Quaternion.Euler(offset);
				}
			}else{
                if(mertv==0)
			    	chest.rotation = new Quaternion(0,0,0,0);
            }
		}else{
            if(mertv==0)
                chest.rotation = new Quaternion(0,0,0,0);
        }
        // During a roll, the chest override is reset whatever branch ran above.
        if(animator.GetCurrentAnimatorStateInfo(0).IsName("stand_to_roll")) {
                chest.rotation = new Quaternion(0,0,0,0);

		}
    }
    IEnumerator Penie(){
        while(true){
            // Picks cube6 at night: 18-24 only when the player's fvz is 0, and 0-7 for any fvz;
            // e.g. h 20 with fvz 0 gives cube6, and h 3 with fvz 1 also gives cube6.
            if(h>=18&&h<24&&player.GetComponent<gg_anim>().fvz == 0 ||h>=0&&h<7&&player.GetComponent<gg_anim>().fvz == 0 || h>=18&&h<24&&player.GetComponent<gg_anim>().fvz == 0 || h>=0&&h<7){
                if(!cube6.activeInHierarchy && !pregrada){
                    noch = true;
                    cube6.SetActive(true);
                    cube1.SetActive(false);
                    cub1.gon = 0;
                }
            }
            // Between 18 and 24 with fvz 1, the day detector is used; e.g. h 20, fvz 1 gives
            // cube1.
            if(h>=18&&h<24&&player.GetComponent<gg_anim>().fvz == 1 && !cube1.activeInHierarchy && !pregrada){
                noch = false;
                cube1.SetActive(true);
                cube6.SetActive(false);
                cub6.gon = 0;
            }
            if(h>=7&&h<18 && !cube1.activeInHierarchy && !pregrada){
                noch = false;
                cube1.SetActive(true);
                cube6.SetActive(false);
                cub6.gon = 0;
            }
            // Knight detectors switch by hour alone, and knight is read each tick from whichever
            // one is active.
            if(h>=18&&h<24 || h>=0&&h<7){
                if(!cube7.activeInHierarchy || cube3.activeInHierarchy){
                    cube3.SetActive(false);
                    cub3.gons = 0;
                    cube7.SetActive(true);
                }
                knight = cub7.knight;
                knights = cub7.knights;
            }
            if(h>=7&&h<18){
                if(!cube3.activeInHierarchy || cube7.activeInHierarchy){
                    cube3.SetActive(true);
                    cube7.SetActive(false);
                    cub7.gons = 0;
                }
                knight = cub3.knight;
                knights = cub3.knights;
            }
            if(nav.enabled){
                // SetDestination is only called when the target has moved since the last call, or
                // when the agent has no path (turning it off clears the path), which avoids
                // repathing every tick for a target that stands still.
                if(target!=null && (last != target.transform.position || !nav.hasPath))
                {
                    nav.SetDestination(target.transform.position);
                    last = target.transform.position;
                }
                // Speed is pushed to the agent only when it differs, and only while the agent is
                // on.
                if(nav.speed != speed)
                {
                    nav.speed = speed;
                }
            }
            yield return new WaitForSeconds(Random.Range(0.15f, 0.2f));
        }
    }
    /// <summary>
    /// Line-of-sight check, more often than Penie, that sets pregrada for the player and pregradas
    /// for the knight.
    /// </summary>
    IEnumerator Phys(){
        while(true){
                // Both rays use the same layer mask.
                int mask = 96000;
                int masks = 96000;
                float dists = Vector3.Distance(player.transform.position, gameObject.transform.position);
                RaycastHit info;
                if(sel == 1){
                        // A crouched player is tested from a lower origin (pivot + up - 0.2) than
                        // a standing one (pivot + 2 * up).
                        if(Physics.Raycast(gameObject.transform.position + gameObject.transform.up - new Vector3(0,0.2f,0), player.transform.position - gameObject.transform.position,out info, dists, mask)){
                    		// A first hit with a listed tag, or no hit, counts as a clear view;
                    		// any other hit blocks it.
                    		if(info.collider.tag == "Player" || info.collider.tag == "Bandit"|| info.collider.tag == "Knight"|| info.collider.tag == "Krov"|| info.collider.tag == "Water"|| info.collider.tag == "Leviy"|| info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka"  || info.collider.tag == "Rukaprikrep"  || info.collider.tag == "Water1" || info.collider.tag == "Sword"){
				        		pregrada = false;
			        	    }else{
                                pregrada = true;
                            }
                        }else{
                            pregrada = false;
                        }
                }else{
                        if(Physics.Raycast(gameObject.transform.position + gameObject.transform.up + gameObject.transform.up, player.transform.position - gameObject.transform.position,out info, dists, mask)){
                    		if(info.collider.tag == "Player" || info.collider.tag == "Bandit"|| info.collider.tag == "Knight"|| info.collider.tag == "Krov"|| info.collider.tag == "Water"|| info.collider.tag == "Leviy"|| info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka"  || info.collider.tag == "Rukaprikrep"  || info.collider.tag == "Water1" || info.collider.tag == "Sword"){
				        		pregrada = false;
			        	    }else{
                                pregrada = true;
                            }
                        }else{
                            pregrada = false;
                        }
                }
                if(knight!=null){
                  // This local dist hides the field, so the knight distance here does not change
                  // Update's dist.
                  float dist = Vector3.Distance(knight.transform.position, gameObject.transform.position);
                if(Physics.Raycast(gameObject.transform.position + gameObject.transform.up + gameObject.transform.up, knight.transform.position - gameObject.transform.position,out info, dist, masks)){
			    		if(info.collider.tag == "Knight" || info.collider.tag == "Bandit" || info.collider.tag == "Player" || info.collider.tag == "Krov"|| info.collider.tag == "Water" || info.collider.tag == "Leviy"|| info.collider.tag == "DCT" || info.collider.tag == "Zonavih" || info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep"  || info.collider.tag == "Water1" || info.collider.tag == "Sword"){
				    		pregradas = false;
			    	    }else{
                            pregradas = true;
                        }
                }else{
                    pregradas = false;
                }
                }
                // Waiting a random 0.06 to 0.08 s between checks, several archers don't all cast
                // their rays on the same frame.
                yield return new WaitForSeconds(Random.Range(0.06f, 0.08f));
        }
    }
}
