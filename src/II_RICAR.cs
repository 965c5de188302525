/*
 * Steers one NavMeshAgent-driven knight: it stands, walks a loop of patrol points or waits at a
 * single one, chases and strikes the player or a bandit it detects, drops a poter copy and runs to
 * it when contact is lost, and dies when HP runs out. Update runs a chain of checks over shared
 * fields: vragi (-1 none, 0 player, 1 bandit), uje/ujes and the zan flags, and a later check can
 * overwrite an earlier one in the same frame. Coroutines from Start feed it: Penie swaps the cube
 * objects by h and pushes target and speed to the agent, and Phys sets pregrada and pregradas by
 * raycast.
 */
using CnControls;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections.Generic;

public class II_RICAR : MonoBehaviour
{
    public AudioClip[] audio;
    public GameObject[] povorot;
    public GameObject golov;
    public GameObject icon;
    public GameObject krest;
    public GameObject zvtop;
    public GameObject topcb;
    public GameObject UI;
    public AudioSource source;
    public GameObject player;
	public GameObject ischezm;
    public Transform players;
    public GameObject bandit;
    public Transform bandits;
    public bool patr;
    public GameObject[] pat;
    public GameObject cube1;
    public GameObject cube2;
    public GameObject cube3;
    public GameObject cube4;
	public GameObject cube5;
	public GameObject cube6;
    public GameObject Ragdoll;
    public GameObject Otvet;
    public Text otvets;
    public string otvetss;
    public string otvee;
    public Image UIHP;
    public GameObject UINICK;
    public GameObject UIhp;
	public GameObject sword;
    /// <summary>
    /// Distance to the current foe: player when vragi is 0, bandit when 1. It is refreshed only
    /// while ujes is 0, so at other times it keeps its last value.
    /// </summary>
    public float dist;
    public float dist2;
    public float dist3;
    public int patrul;
    public int uje;
    /// <summary>
    /// zan marks any engagement, zan1 one with the player and zan2 one with a bandit; the disengage
    /// paths clear all three together.
    /// </summary>
    public bool zan;
    public bool zan1;
    public bool zan2;
    public int sel;
    public int mertv1;
    public int id1;
    /// <summary>
    /// pokazal is set while the talk prompt is shown and pokazals once the answer panel has been
    /// opened; both are cleared when the player walks away.
    /// </summary>
    private bool pokazal;
    private bool pokazals;
	public bool attak;
	public bool pregrada;
	public bool pregradas;
    private bool stoit;
    public bool vvod;
    public int puti;
    public List<GameObject> ostalniye;
    private bool pomoh;
    public int udari;
    public GameObject poter;
    public bool bejit;
    public bool vto;
    private bool dmech;
    private bool umech;
    public bool bilu;
    private NavMeshAgent nav;
    public GameObject sun;
    public Animator animator;
    private bool noch;
	private bool proig;
    private bool ght;
    private bool ghts;
    public int space;
    public int spacee;
    private float h;
    private bool fire;
    private glazaRicarya_dlyadr cub6;
    private glazaRicarya_dlyadr cub3;
    private glaza_ricarya cub1;
    private glaza_ricaryaprised cub2;
    private glaza_ricarya cub5;
    /// <summary>
    /// Only the y component is used, as scratch space for the turn-angle estimate in LateUpdate.
    /// </summary>
    private Quaternion dss = new Quaternion();
    public GameObject target;
    private float speed;
	private bool assassin;
    public Image[] udare;
    public Color[] colo;
    private bool paint;
    private bool aud;
    private Vector3 last;
    /// <summary>
    /// Kept in 0–1 because it also feeds UIHP.fillAmount; reaching 0 or below triggers the death
    /// block in Update.
    /// </summary>
    public float HP = 1f;
    public int ujes = 1;
    /// <summary>
    /// Engagement state read by every branch of Update and by other knights through ostalniye: -1
    /// means no foe, 0 the player, 1 the bandit.
    /// </summary>
    public int vragi = -1;
    /// <summary>
    /// dmechs, umechs and ghh are countdown timers; each is reset to these same start values when
    /// it expires.
    /// </summary>
    private float dmechs = 0.8f;
    private float umechs = 1.3f;
    private float ghh = 0.5f;
    /// <summary>
    /// Filled in Start so that index n holds n spaces, for left-padding the answer text.
    /// </summary>
    private string[] space2 = new string[10];
    /// <summary>
    /// Seconds the knight must stay calm with the sword out before sheathing it; reset to 1
    /// whenever the calm condition breaks.
    /// </summary>
    public float tdoub = 1f;
	/// <summary>
	/// assas times the whole stealth-kill sequence and assas1 the short pause after it before the
	/// kill takes effect.
	/// </summary>
	private float assas = 4f;
    private float assas1 = 0.5f;
    /// <summary>
    /// Handles are kept so the death paths can stop both loops; without them the coroutines would
    /// keep running on a dead knight.
    /// </summary>
    private Coroutine penieRoutine;
    private Coroutine physRoutine;

    private void Start()
    {		
        nav = GetComponent<NavMeshAgent>();
        speed = 0;
        // The agent stays off until a chase or patrol walk turns it on, and Penie only pushes
        // destinations while it is enabled.
        nav.enabled = false;
        animator = gameObject.GetComponent<Animator>();
        sun = GameObject.FindGameObjectWithTag("Sun");

        // cub3 and cub6 each expose a bandit reference and a gons value; Penie keeps exactly one
        // of cube3/cube6 active and copies its bandit.
        cub6 = cube6.GetComponent<glazaRicarya_dlyadr>();
        cub3 = cube3.GetComponent<glazaRicarya_dlyadr>();

        cub1 = cube1.GetComponent<glaza_ricarya>();
        cub2 = cube2.GetComponent<glaza_ricaryaprised>();
        cub5 = cube5.GetComponent<glaza_ricarya>();

        // Both loops run until the knight dies. Penie reads h, which Update copies from the sun,
        // so h is 0 until the first Update.
        penieRoutine = StartCoroutine(Penie());
        physRoutine = StartCoroutine(Phys());

		// Built by prefixing one space each step, so space2[4] is four spaces; space and spacee
		// must stay within 0–9 or the lookup throws.
		space2[0] = string.Empty;
		space2[1] = " ";
		space2[2] = (" " + space2[1]);
		space2[3] = (" " + space2[2]);
		space2[4] = (" " + space2[3]);
		space2[5] = (" " + space2[4]);
		space2[6] = (" " + space2[5]);
		space2[7] = (" " + space2[6]);
		space2[8] = (" " + space2[7]);
		space2[9] = (" " + space2[8]);
	}

	private void Update()
	{
		// Stealth-kill sequence started from the Udar button further down; while it runs, the
		// normal state logic below is skipped.
		if (assassin)
		{
			if (assas > 0)
			{
				// For the first 4 seconds the player is pulled into pose behind this knight, with
				// the height taken from a fixed child in its hierarchy.
				player.transform.rotation = Quaternion.Slerp(player.transform.rotation, transform.rotation, Time.deltaTime * 6f);
				player.transform.position = Vector3.Slerp(player.transform.position, new Vector3(transform.position.x + 0.07f, transform.GetChild(0).GetChild(2).GetChild(0).position.y - 0.85f, transform.position.z - 0.1f), Time.deltaTime * 8f);
				nav.enabled = false;
			}
			// assas starts at 4, so the sound plays once about half a second in; aud stops it
			// repeating.
			if (assas <= 3.5f && !aud)
			{
				source.PlayOneShot(audio[6], 0.2f);
				aud = true;
			}
			assas -= Time.deltaTime;
			if (assas <= 0)
			{
				// Player movement is handed back as soon as the pull ends, then assas1 adds
				// another 0.5 s before the kill is applied.
				player.GetComponent<gg_anim>().cc.enabled = true;
				assas1 -= Time.deltaTime;
				if (assas1 <= 0)
				{
					assassin = false;
					player.GetComponent<gg_anim>().Exp += 20;
					// Same shutdown as the HP death path at the end of Update; mertv1 guards it so
					// it runs once.
					if (mertv1 == 0)
					{
						if (physRoutine != null) StopCoroutine(physRoutine);
						if (penieRoutine != null) StopCoroutine(penieRoutine);
						zvtop.SetActive(false);
						icon.SetActive(false);
						krest.SetActive(true);
						topcb.tag = "Untagged";
						GetComponent<CharacterController>().enabled = false;
						GetComponent<Animator>().enabled = false;
						gameObject.tag = "Untagged";
						sword.GetComponent<BoxCollider>().enabled = true;
						sword.GetComponent<Rigidbody>().isKinematic = false;
						// Disabling this component stops Update and LateUpdate for good; the sword
						// is unparented and made physical so it drops.
						GetComponent<II_RICAR>().enabled = false;
						sword.transform.parent = null;
						speed = 0f;
						nav.enabled = false;
						UI.SetActive(false);
						mertv1 = id1;
						zan = false;
						zan2 = false;
						zan1 = false;
						ujes = 1;
						uje = 1;
					}
				}
			}
		}
		if ((mertv1 == 0) && !assassin)
		{
			// h is cached each frame for Penie, which compares it against the ranges 0–7, 7–18 and
			// 18–24.
			if (h != sun.GetComponent<Changehoursofday>().h) h = sun.GetComponent<Changehoursofday>().h;

			// A bandit that has died is dropped from this knight and from both cubes, and the
			// engagement state returns to idle. Plain bandits report death through
			// II_BANDIT.mertv, archers through II_LUCHNIK.mertv.
			if (bandit != null && !bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_BANDIT>().mertv != 0)
			{
				bandit = null;
				bandits = null;
				cub6.bandit = null;
				cub6.bandits = null;
				cub6.gons = 0;
				cub3.bandit = null;
				cub3.bandits = null;
				cub3.gons = 0;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
                vragi = -1;
            }

			if (bandit != null && bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_LUCHNIK>().mertv != 0)
			{
				bandit = null;
				bandits = null;
				cub6.bandit = null;
				cub6.bandits = null;
				cub6.gons = 0;
				cub3.bandit = null;
				cub3.bandits = null;
				cub3.gons = 0;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
                vragi = -1;
            }
            
            // Two or more hits since the last check trigger a backward roll, but only when nothing
            // in the mask lies within 1 unit behind at chest height; the counter is cleared either
            // way.
            if (udari >= 2 && !vvod)
            {
                RaycastHit hit;
                int otkatMask = 95232;
                if (!Physics.Raycast(transform.position + Vector3.up, -transform.forward, out hit, 1f, otkatMask))
                {
                    speed = 0f;
                    animator.SetTrigger("Otkat");
                }
                udari = 0;
			}

			// Helping other knights: while free and near its patrol point, the knight runs to any
			// fellow in ostalniye that is engaged and alive. If several are, the last one in the
			// list wins. Every element must carry II_RICAR.
			if (vragi == -1 && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
			{
				for (int i = 0; i < ostalniye.Count; i++)
				{
					// A helper gives up once the knight it was running to calms down (vragi -1) or
					// has mertv1 equal to 1.
					if (pomoh && ostalniye[i] == target)
					{
						if (ostalniye[i].gameObject.GetComponent<II_RICAR>().vragi == -1 || ostalniye[i].gameObject.GetComponent<II_RICAR>().mertv1 == 1)
						{
							pomoh = false;
						}
					}
					if (ostalniye[i].gameObject.GetComponent<II_RICAR>().vragi != -1 && ostalniye[i].gameObject.GetComponent<II_RICAR>().mertv1 == 0)
					{
						nav.enabled = true;
						speed = 0.4f;
						target = ostalniye[i];
						animator.SetTrigger("Run");
						pomoh = true;

						// Copying attak means the helper will also turn on the player as soon as
						// it detects one (see the attak check further down).
						if (ostalniye[i].gameObject.GetComponent<II_RICAR>().attak) attak = true;
					}
				}
			}

			UIHP.fillAmount = HP;

			if (dmech)
			{
				dmechs -= Time.deltaTime;
				if (dmechs <= 0)
				{
					dmechs = 0.8f;
					dmech = false;
					ischezm.SetActive(false);
					sword.SetActive(true);								
					source.PlayOneShot(audio[3], 0.3f);
				}
			}
			// Sheathing: 1.3 s after UberMech the sword is hidden; the sound is played once at 0.1
			// s left, with proig stopping repeats.
			if (umech)
			{
				umechs -= Time.deltaTime;
				if (umechs <= 0.1f && !proig)
				{
					source.PlayOneShot(audio[4], 0.3f);					
					proig = true;
				}
				if (umechs <= 0)
				{
					umechs = 1.3f;
					umech = false;
					ischezm.SetActive(true);
					sword.SetActive(false);										
					proig = false;
				}
			}
			// Sheathe after one second of calm with the sword out and no pending sheathe; bilu
			// then records that the sword is put away.
			if (vragi == -1 && !bilu && !bejit && sword.activeInHierarchy && !umech && ujes == 1)
			{				
				tdoub -= Time.deltaTime;
				if (tdoub <= 0)
				{
					tdoub = 1f;
					umech = true;
					animator.SetTrigger("UberMech");
					bilu = true;
				}
			}
			else tdoub = 1f;
			// Both alternatives require a foe, a hidden sword, no draw in progress and bilu; the
			// first also requires not searching, so the second alone decides.
			if (vragi != -1 && bilu && !bejit && !sword.activeInHierarchy && !dmech || !sword.activeInHierarchy && vragi != -1 && !dmech && bilu)
			{
				bilu = false;
				dmech = true;
				animator.SetTrigger("DostMech");
			}

			// Drops a player engagement when the cube matching sel no longer reports contact:
			// cube1 or cube5 (which must be active) when sel is 0, cube2 when sel is 1. Every
			// group pairs with either !pomoh or !vto, so only pomoh and vto both true keeps it.
			if (cub1.gon == 0 && sel == 0 && vragi == 0 && !pomoh && cube1.activeInHierarchy || (cub2.gon2 == 0 && sel == 1 && vragi == 0 && !pomoh ||
				(cub1.gon == 0 && sel == 0 && vragi == 0 && !vto && cube1.activeInHierarchy || (cub2.gon2 == 0 && sel == 1 && vragi == 0 && !vto ||
				(cub5.gon == 0 && sel == 0 && vragi == 0 && !pomoh && cube5.activeInHierarchy || (cub2.gon2 == 0 && sel == 1 && vragi == 0 && !pomoh ||
				(cub5.gon == 0 && sel == 0 && vragi == 0 && !vto && cube5.activeInHierarchy || cub2.gon2 == 0 && sel == 1 && vragi == 0 && !vto)))))))
			{
				vragi = -1;
			}
			// Same drop for a bandit engagement, using whichever of cube3/cube6 is active and its
			// gons value; again only pomoh and vto together block it.
			if (cub3.gons == 0 && vragi == 1 && !pomoh && cube3.activeInHierarchy || (cub3.gons == 0 && vragi == 1 && !vto && cube3.activeInHierarchy || 
				(cub6.gons == 0 && vragi == 1 && !pomoh && cube6.activeInHierarchy || cub6.gons == 0 && vragi == 1 && !vto && cube6.activeInHierarchy)))
			{
				vragi = -1;
			}

			// With no foe, the health bar replaces the name only while the answer panel is open;
			// in a fight it shows only with a clear line to that foe, otherwise the bars are left
			// as they were.
			if (vragi == -1)
			{
				if (!pokazals)
				{
					UIhp.SetActive(false);
					UINICK.SetActive(true);
				}
				else
				{
					UIhp.SetActive(true);
					UINICK.SetActive(false);
				}
			}
			else if ((vragi == 1 && !pregradas) || (vragi == 0 && !pregrada))
			{
				UIhp.SetActive(true);
				UINICK.SetActive(false);
			}

			if (ujes == 0)
			{
				if (vragi == 0) dist = Vector3.Distance(player.transform.position, transform.position);
				else if (vragi == 1) dist = Vector3.Distance(bandit.transform.position, transform.position);
			}

			// Stealth prompt: the player within 2.5 units, crouched (sel 1), with clear line of
			// sight, on an unengaged knight. The udare icons are tinted colo[1] once and paint
			// records it.
			if (ujes == 1 && Vector3.Distance(player.transform.position, transform.position) < 2.5f && sel == 1 && !assassin && !pregrada)
			{
				if (udare[0].GetComponent<Image>().color != colo[1])
				{
					udare[0].GetComponent<Image>().color = colo[1];
					udare[1].GetComponent<Image>().color = colo[1];
					paint = true;
				}
				if (CnInputManager.GetButtonDown("Udar"))
				{
					// The kill starts only if the player's animator layer 11 is in "New State" and
					// the icons were tinted, so a press outside the prompt range does nothing.
					if (player.GetComponent<gg_anim>().animator.GetCurrentAnimatorStateInfo(11).IsName("New State") && paint)
					{
						player.GetComponent<gg_anim>().animator.SetTrigger("Stealth");
						animator.SetTrigger("Stealth");
						assassin = true;
						player.GetComponent<gg_anim>().cc.enabled = false;
						udare[0].GetComponent<Image>().color = colo[0];
						udare[1].GetComponent<Image>().color = colo[0];
						GetComponent<CharacterController>().enabled = false;
						stoit = false;
						ghts = false;
						animator.SetBool("Povorot", false);
						paint = false;
						nav.enabled = false;
					}
				}
			}
			else if (paint)
			{
				udare[0].GetComponent<Image>().color = colo[0];
				udare[1].GetComponent<Image>().color = colo[0];
				paint = false;
			}

			// Re-applied each frame so a bandit engagement keeps the agent running toward the
			// bandit at speed 0.4.
			if (vragi == 1)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = bandit;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
			if (vragi == 0) attak = true;
			// A stationary knight with no foe falls back to standing idle with the agent off.
			if (vragi == -1 && !patr)
			{
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
				speed = 0;
				nav.enabled = false;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				vragi = -1;
				pomoh = false;
            }

			// attak latches hostility: once set, any frame in which the active cube for sel
			// reports 1 with a clear line of sight makes the player the foe.
			if ((attak && vragi == -1 && !pregrada && cub1.gon == 1 && sel == 0) || (attak && vragi == -1 && !pregrada && cub2.gon2 == 1 && sel == 1 || attak && vragi == -1 && !pregrada && cub5.gon == 1 && sel == 0))
			{
				vragi = 0;
				zan = true;
				zan1 = true;
			}
			// Wandering 100 units or more from the current patrol point cancels every engagement
			// and runs the knight back to it; most other branches are gated on staying within that
			// range.
			if (Vector3.Distance(pat[puti].transform.position, transform.position) >= 100 && patr)
			{
				dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
				nav.enabled = true;
				speed = 0.4f;
				target = pat[puti];
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				vragi = -1;
				uje = 1;
				ujes = 1;
				zan = false;
				zan1 = false;
				zan2 = false;
				pomoh = false;
            }

			// Lost-contact handling: runs when the knight is fully disengaged, or when the line to
			// its current foe is blocked.
			if ((ujes == 1 && !zan1 && !zan2 && !vvod) || ((vragi == 1 && pregradas) || (vragi == 0 && pregrada)))
			{
				if (!pomoh)
				{
					// Patrolling knight: if a foe was set, a poter copy is dropped at the foe's
					// position and the knight runs to poter with bejit set; the state is then
					// cleared.
					if (patr && !stoit && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
					{
						if (vragi == 0)
						{
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
							poter.SetActive(true);
							// vrag is assigned on the poter prefab before the copy is made at the
							// foe, so the copy carries this knight.
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							Instantiate(poter, player.transform.position, player.transform.rotation);
							bejit = true;
						}
						if ((vragi == 1 && bandit != null && !bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_BANDIT>().mertv == 0) ||
							(vragi == 1 && bandit != null && bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_LUCHNIK>().mertv == 0))
						{
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
							poter.SetActive(true);
							poter.GetComponent<PresledovRic>().vrag = gameObject;
							Instantiate(poter, bandit.transform.position, bandit.transform.rotation);
							bejit = true;
						}
						zan = false;
						zan1 = false;
						zan2 = false;
						vragi = -1;
						uje = 1;
						ujes = 1;
						// With no search running and not parked at a single patrol point, the
						// knight walks (speed 0.3) back to the current patrol point.
						if (!bejit && !vto)
						{
							dist2 = Vector3.Distance(pat[puti].transform.position, transform.position);
							nav.enabled = true;
							speed = 0.3f;
							target = pat[puti];
							if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Walk")) animator.SetTrigger("Walk");
						}
						pomoh = false;
					}
					// Knight that does not patrol, or has reached its only patrol point: same
					// poter drop for a lost foe, then it stands.
					if ((!patr && Vector3.Distance(pat[puti].transform.position, transform.position) < 100) || (vto && Vector3.Distance(pat[puti].transform.position, transform.position) < 100))
					{
						if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
						if (vragi == 0)
						{
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
							poter.SetActive(true);
                            // Here vrag is set before the copy is made, as in the patrol branch
                            // above.
                            poter.GetComponent<PresledovRic>().vrag = gameObject;
                            Instantiate(poter, player.transform.position, player.transform.rotation);
							bejit = true;
						}
						if ((vragi == 1 && bandit != null && !bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_BANDIT>().mertv == 0) ||
							(vragi == 1 && bandit != null && bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_LUCHNIK>().mertv == 0))
						{
							nav.enabled = true;
							speed = 0.4f;
							target = poter;
							if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
							poter.SetActive(true);
                            poter.GetComponent<PresledovRic>().vrag = gameObject;
                            Instantiate(poter, bandit.transform.position, bandit.transform.rotation);
							bejit = true;
						}						
						pomoh = false;
						// A search started above runs on; else the knight stands.
						if (!bejit)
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
					}
				}
			}

			// Mirrors the player's prisel value into sel, swapping cube1/cube5 for cube2.
			// Deactivated cubes have their gon value cleared so a stale 1 cannot be read later.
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
			else if (player.GetComponent<gg_anim>().prisel == 0)
			{
				if (sel == 1)
				{
					sel = 0;
					// When sel returns to 0, noch picks which of cube1 or cube5 comes back,
					// matching what Penie chose for the current h.
					if (!noch) cube1.SetActive(true);
					if (noch) cube5.SetActive(true);
					cube2.SetActive(false);
					cub2.gon2 = 0;
				}
			}

			// A blocked line of sight near the patrol point shuts all player-facing cubes and
			// clears their values. A player engagement turns into a run to a poter copy at the
			// player.
			if (pregrada && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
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
					vragi = -1;
					nav.enabled = true;
					speed = 0.4f;
					target = poter;
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
					poter.SetActive(true);
					poter.GetComponent<PresledovRic>().vrag = gameObject;
					bejit = true;
					Instantiate(poter, player.transform.position, player.transform.rotation);
				}
				zan = false;
				zan1 = false;
			}
			// Restores the cube set for sel whenever the line of sight is clear; the same restore
			// appears again below, after the blocked-line shutdown, so the clear case ends with
			// the cubes on.
			if (!pregrada)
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
					if (!noch) cube1.SetActive(true);
					if (noch) cube5.SetActive(true);
					cube2.SetActive(false);
					cub2.gon2 = 0;
				}
			}

            // A blocked line with no player engagement also shuts the player-facing cubes and
            // marks the knight free.
            if (pregrada && vragi != 0)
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

            if (!pregrada)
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
					if (!noch) cube1.SetActive(true);
					if (noch) cube5.SetActive(true);
					cube2.SetActive(false);
					cub2.gon2 = 0;
				}
			}

			if (sel == 1)
			{
				// Crouched player lost: cube2 reads 0 while a player chase is marked (uje 0, zan1)
				// but zan is off. The Idle trigger and agent stop are overridden in the same
				// block, so the net result is a run toward poter.
				if (cub2.gon2 == 0 && !zan && !vvod && Vector3.Distance(pat[puti].transform.position, transform.position) < 100 && uje == 0 && zan1)
				{
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
					speed = 0;
					nav.enabled = false;
					uje = 1;
					ujes = 1;
					zan1 = false;
					vragi = -1;
					nav.enabled = true;
					speed = 0.4f;
					target = poter;
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
					poter.SetActive(true);
                    poter.GetComponent<PresledovRic>().vrag = gameObject;
                    bejit = true;
					Instantiate(poter, player.transform.position, player.transform.rotation);
					zan = false;
					pomoh = false;
				}
				// Crouched player seen by cube2 with a player engagement set, clear line, not
				// standing in talk mode and player alive: chase the player.
				if (cub2.gon2 == 1 && dist != 3 && !pregrada && !stoit && !vvod && Vector3.Distance(pat[puti].transform.position, transform.position) < 100 && vragi == 0 && !player.GetComponent<gg_anim>().mertv)
				{
					nav.enabled = true;
					speed = 0.4f;
					target = player;
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
					uje = 0;
					ujes = 0;
					zan = true;
					zan1 = true;
				}
			}
			else if (sel == 0)
			{
				// Standing player lost by whichever of cube1/cube5 is active; the inner check then
				// requires an active player chase before starting the search.
				if ((cub1.gon == 0 && !zan && !vvod && cube1.activeInHierarchy) || (cub5.gon == 0 && !zan && !vvod && cube5.activeInHierarchy))
				{
					if (uje == 0 && Vector3.Distance(pat[puti].transform.position, transform.position) < 100 && zan1)
					{
						if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
						speed = 0;
						nav.enabled = false;
						uje = 1;
						ujes = 1;
						zan1 = false;
						vragi = -1;
						nav.enabled = true;
						speed = 0.4f;
						target = poter;
						if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
						poter.SetActive(true);
                        poter.GetComponent<PresledovRic>().vrag = gameObject;
                        bejit = true;
						Instantiate(poter, player.transform.position, player.transform.rotation);
						zan = false;
						pomoh = false;
					}
				}
				// Standing player detected by cube1 or cube5; the chase itself starts only if
				// vragi is already 0, which the attak check or a hit sets.
				if (cub1.gon == 1 && dist != 3 && !pregrada && !stoit && !vvod || (cub5.gon == 1 && dist != 3 && !pregrada && !stoit && !vvod))
				{
					if (vragi == 0 && Vector3.Distance(pat[puti].transform.position, transform.position) < 100 && !player.GetComponent<gg_anim>().mertv)
					{
						nav.enabled = true;
						speed = 0.4f;
						target = player;
						if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
						uje = 0;
						ujes = 0;
						zan = true;
						zan1 = true;
					}
				}
			}

			// Bandit lost: the active one of cube3/cube6 reads 0 while that bandit is still alive.
			// As with the player, the knight ends up running to a poter copy left at the bandit.
			if ((cub3.gons == 0 && !vvod && cube3.activeInHierarchy && bandit != null && !bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_BANDIT>().mertv == 0) ||
				(cub6.gons == 0 && !vvod && cube6.activeInHierarchy && bandit != null && !bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_BANDIT>().mertv == 0) ||
				(cub6.gons == 0 && !vvod && cube6.activeInHierarchy && bandit != null && bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_LUCHNIK>().mertv == 0) || 
				(cub3.gons == 0 && !vvod && cube3.activeInHierarchy && bandit != null && bandit.GetComponent<Bandos>().Luchnik && bandit.GetComponent<II_LUCHNIK>().mertv == 0))
			{
				if (uje == 0 && Vector3.Distance(pat[puti].transform.position, transform.position) < 100 && zan2)
				{
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
					speed = 0;
					nav.enabled = false;
					uje = 1;
					ujes = 1;
					zan2 = false;
					vragi = -1;
					nav.enabled = true;
					speed = 0.4f;
					target = poter;
					if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
					poter.SetActive(true);
                    poter.GetComponent<PresledovRic>().vrag = gameObject;
                    bejit = true;
					Instantiate(poter, bandit.transform.position, bandit.transform.rotation);
					zan = false;
					pomoh = false;
				}
			}

			// Keeps the Run animation playing for the whole search, since several branches above
			// set Idle first.
			if (bejit && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
			{
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
			}

			// A bandit detected by cube3 or cube6 with a clear line is engaged whether the knight
			// was free or already on a bandit; a player engagement (vragi 0) is not overridden
			// here.
			if ((cub3.gons == 1 && dist != 3 && !vvod && !pregradas && vragi == -1 && bandit != null && Vector3.Distance(pat[puti].transform.position, transform.position) < 100) ||
				(cub3.gons == 1 && dist != 3 && !vvod && !pregradas && vragi == 1 && bandit != null && Vector3.Distance(pat[puti].transform.position, transform.position) < 100) ||
				(cub6.gons == 1 && dist != 3 && !vvod && !pregradas && vragi == -1 && bandit != null && Vector3.Distance(pat[puti].transform.position, transform.position) < 100) ||
				(cub6.gons == 1 && dist != 3 && !vvod && !pregradas && vragi == 1 && bandit != null && Vector3.Distance(pat[puti].transform.position, transform.position) < 100))
			{
				nav.enabled = true;
				speed = 0.4f;
				target = bandit;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}

			// Strike when within 1.2 units of the engaged foe with the sword drawn. indanger is
			// held true for that time and cleared by the else branch.
			if (dist <= 1.2f && ujes == 0)
			{
				if (!player.GetComponent<gg_anim>().mertv && !vvod && mertv1 == 0 && !bilu && sword.activeInHierarchy && vragi != -1)
				{
					speed = 0f;
					animator.SetTrigger("Attack");
					animator.SetBool("indanger", true);
				}
				if ((cub3.gons == 1 && !vvod) || (cub6.gons == 1 && !vvod))
				{
					if (mertv1 == 0 && !bilu && sword.activeInHierarchy && vragi != -1)
					{
						speed = 0f;
						animator.SetTrigger("Attack");
						animator.SetBool("indanger", true);
					}
				}
			}
			else animator.SetBool("indanger", false);

			dist3 = Vector3.Distance(player.transform.position, transform.position);
			// Talk mode: a player within 2 units while standing (sel 0) and not hostile to the
			// player. The knight stops and stoit makes LateUpdate turn it toward the player.
			if (dist3 < 2f && vragi != 0 && mertv1 == 0 && !zan && !vvod && sel == 0)
			{
				player.GetComponent<gg_anim>().Soobschenie.SetActive(true);
				pokazal = true;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
				speed = 0;
				stoit = true;

				if (CnInputManager.GetButtonDown("Podbor"))
				{
					// The PlayerPrefs "Lan:" value chooses between otvetss and otvee. Each is
					// left-padded from space2, e.g. space 3 gives three spaces and then otvetss.
					// Other values leave the text unchanged.
					if (PlayerPrefs.GetInt("Lan:") == 1)
					{
						otvets.text = space2[space];
						otvets.text += otvetss;
					}
					if (PlayerPrefs.GetInt("Lan:") == 2)
					{
						otvets.text = space2[spacee] + otvee;
					}
					UIhp.SetActive(true);
					Otvet.SetActive(true);
					pokazals = true;
				}
			}
			else
			{
				stoit = false;
				if (pokazal)
				{
					// Closing is held off while in water, so the panels stay until the knight
					// leaves it.
					if (!vvod)
					{
						if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
						speed = 0;
						player.GetComponent<gg_anim>().Soobschenie.SetActive(false);
						Otvet.SetActive(false);
						UIhp.SetActive(false);
						pokazal = false;
						pokazals = false;
					}
				}
			}

			// ght is the 0.5 s delay before looking around; when it ends, ghts enables the povorot
			// sweep in LateUpdate.
			if (ght)
			{
				ghh -= Time.deltaTime;
				if (ghh <= 0)
				{
					ght = false;
					ghts = true;
					ghh = 0.5f;
				}
			}

			// Only a knight parked at its single patrol point (vto), not moving and not talking
			// starts the look-around, and only from the Idle state.
			if (vto && speed == 0 && !stoit)
			{
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !ghts)
				{
					ght = true;
				}
			}

			// Inside a Death trigger HP drops by 0.1 per second, so a full 1.0 lasts 10 seconds.
			if (fire) HP -= Time.deltaTime / 10;
			// Death also comes from being in water while golov's TOnetRic reports vvode.
			if (HP <= 0 || (vvod && golov.GetComponent<TOnetRic>().vvode))
			{
				if (mertv1 == 0)
				{
					if (physRoutine != null) StopCoroutine(physRoutine);
					if (penieRoutine != null) StopCoroutine(penieRoutine);
					zvtop.SetActive(false);
					icon.SetActive(false);
					krest.SetActive(true);
					topcb.tag = "Untagged";
					gameObject.GetComponent<CharacterController>().enabled = false;
					animator.enabled = false;
					gameObject.tag = "Untagged";
					sword.GetComponent<BoxCollider>().enabled = true;
					sword.GetComponent<Rigidbody>().isKinematic = false;
					GetComponent<II_RICAR>().enabled = false;
					sword.transform.parent = null;
					speed = 0f;
					nav.enabled = false;
					UI.SetActive(false);
					mertv1 = id1;
					zan = false;
					zan2 = false;
					zan1 = false;
					ujes = 1;
					uje = 1;
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Only the point the knight is heading to advances the route; puti wraps, e.g. with 3
		// points puti 2 becomes 3 and then 0. The reached point is hidden and the next one shown.
		if (other.tag == "Путь1" && pat[puti] == other.gameObject && pat.Length > 1)
		{
			puti++;
			if (puti == pat.Length) puti = 0;
			other.gameObject.SetActive(false);
			pat[puti].gameObject.SetActive(true);
		}

		// With a single patrol point the knight stops on arrival and vto marks it parked, which
		// enables the look-around.
		if (other.tag == "Путь1" && pat[puti] == other.gameObject && pat.Length == 1)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
            speed = 0f;
			nav.enabled = false;
			vto = true;
		}

		if (other.tag == "Death")
		{
			fire = true;
		}

		// Player hit types, each gated on being within 100 of the patrol point: ud takes 0.01,
		// Supud 0.04, Sword its Uron plus 0.05. Each adds 2 Exp to the player and counts toward
		// the backward roll.
		if (other.tag == "ud" && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
		{
			HP -= 0.01f;
            speed = 0;
            animator.SetTrigger("Uron");
            udari++;
            source.Stop();
			source.PlayOneShot(audio[0], 0.15f);
			player.GetComponent<gg_anim>().Exp += 2;
			// Only a knight not already engaged switches to the player, so a hit does not pull it
			// off a bandit it is fighting.
			if (!zan)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = player;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}

		if (other.tag == "Supud" && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
		{
			HP -= 0.04f;
			speed = 0;
			animator.SetTrigger("Uron");
			udari++;
			source.Stop();
			source.PlayOneShot(audio[0], 0.15f);
			player.GetComponent<gg_anim>().Exp += 2;
			if (!zan)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = player;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}

		if (other.tag == "Sword" && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
		{
			HP -= (other.GetComponent<UronMecha>().Uron + 0.05f);
			speed = 0;
			animator.SetTrigger("Uron");
			udari++;
			source.Stop();
			source.PlayOneShot(audio[1], 0.2f);
			player.GetComponent<gg_anim>().Exp += 2;
			if (!zan)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = player;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 0;
				attak = true;
				zan = true;
				zan1 = true;
			}
		}

		// Bandit axe costs 0.1 HP and turns a free knight on its current bandit. Without a bandit
		// reference only the damage applies.
		if (other.tag == "ToporBandita" && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
		{
			HP -= 0.1f;
			speed = 0;
			source.Stop();
			source.PlayOneShot(audio[1], 0.2f);
			animator.SetTrigger("Uron");
			udari++;
			if (!zan && bandit != null)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = bandit;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
		}

		// Arrows cost 0.025 HP; the bandit != gameObject check keeps a knight from targeting
		// itself.
		if (other.tag == "Arrow" && Vector3.Distance(pat[puti].transform.position, transform.position) < 100)
		{
			HP -= 0.025f;
			speed = 0;
			source.Stop();
			source.PlayOneShot(audio[1], 0.15f);
			if (!zan && bandit != gameObject && bandit != null)
			{
				nav.enabled = true;
				speed = 0.4f;
				target = bandit;
				if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Run")) animator.SetTrigger("Run");
				uje = 0;
				ujes = 0;
				vragi = 1;
				zan = true;
				zan2 = true;
			}
			animator.SetTrigger("Uron");
			udari++;
		}

		// vvod pauses most chase and attack branches in Update; it stays set until the matching
		// Water exit.
		if (other.tag == "Water") vvod = true;
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "Water")
		{
			vvod = false;
			if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) animator.SetTrigger("Idle");
		}
		// vto clears only when leaving the current point; the look-around flags clear on leaving
		// any Путь1 trigger while the route has one point.
		if (other.tag == "Путь1" && pat.Length == 1 && pat[puti] == other.gameObject) vto = false;
		if (other.tag == "Путь1" && pat.Length == 1)
		{
			ght = false;
			ghts = false;
		}
		if (other.tag == "Death") fire = false;
	}

	private void LateUpdate()
	{
		// Look-around: for each povorot point the knight slerps toward it in turn within the same
		// frame, so with several points the last one pulls hardest.
		if (ghts && !stoit)
		{
			for (int i = 0; i < povorot.Length; i++)
			{
				var direction = povorot[i].transform.position - transform.position;
				// Turn size is estimated as the difference of the absolute quaternion y values of
				// current and wanted rotation. E.g. 0.30 against 0.22 gives 0.08, at least 0.05,
				// so Povorot plays.
				if (transform.rotation.y * Mathf.Sign(transform.rotation.y) >= Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y))
				{
					dss.y = (transform.rotation.y * Mathf.Sign(transform.rotation.y)) - (Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y));
				}
				if (transform.rotation.y * Mathf.Sign(transform.rotation.y) < Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y))
				{
					dss.y = (Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y)) - (transform.rotation.y * Mathf.Sign(transform.rotation.y));
				}
				if (dss.y >= 0.05f) animator.SetBool("Povorot", true);
				else animator.SetBool("Povorot", false);
				direction.y = 0.0f;
				// This return leaves LateUpdate entirely, so the talk and combat facing below are
				// skipped that frame as well.
				if (direction.magnitude < 0.1) return;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3.5f * Time.deltaTime);
			}
		}
		// Talk mode facing: same turn estimate and slerp rate as the look-around, aimed at the
		// player.
		if (stoit && !zan && mertv1 == 0)
		{
			var direction = player.transform.position - transform.position;
			if (transform.rotation.y * Mathf.Sign(transform.rotation.y) >= Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y))
			{
				dss.y = (transform.rotation.y * Mathf.Sign(transform.rotation.y)) - (Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y));
			}
			if (transform.rotation.y * Mathf.Sign(transform.rotation.y) < Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y))
			{
				dss.y = (Quaternion.LookRotation(direction).y * Mathf.Sign(Quaternion.LookRotation(direction).y)) - (transform.rotation.y * Mathf.Sign(transform.rotation.y));
			}
			if (dss.y >= 0.05f) animator.SetBool("Povorot", true);
			else animator.SetBool("Povorot", false);
			direction.y = 0.0f;
			if (direction.magnitude < 0.1) return;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3.5f * Time.deltaTime);
		}
		if (!stoit && animator.GetBool("Povorot") && !ghts) animator.SetBool("Povorot", false);
		// Close-combat facing within 2.5 units of the foe uses a faster rate of 10; a knight
		// marked for both player and bandit faces the bandit.
		if (vragi == 1 && dist <= 2.5f && !pregradas && mertv1 == 0)
		{
			if (zan1 && !zan2)
			{
				animator.SetBool("Povorot", false);
				if (!player.GetComponent<gg_anim>().mertv)
				{
					var direction = player.transform.position - transform.position;
					direction.y = 0.0f;
					if (direction.magnitude < 0.1) return;
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
				}
			}
			else if (zan2)
			{
				animator.SetBool("Povorot", false);
				var direction = bandit.transform.position - transform.position;
				direction.y = 0.0f;
				if (direction.magnitude < 0.1) return;
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
			}
		}
		// dist only tracks the current foe, so this facing relies on it having been refreshed
		// while ujes was 0.
		if (vragi == 0 && dist <= 2.5f && !pregrada && mertv1 ==0)
		{
			animator.SetBool("Povorot", false);
			var direction = player.transform.position - transform.position;
			direction.y = 0.0f;
			if (direction.magnitude < 0.1) return;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Runs every 0.15–0.2 s for the knight's life. It chooses the cube sets by h and pushes target
	/// and speed to the agent, so speed changes made in Update only reach the agent here.
	/// </summary>
	IEnumerator Penie()
	{
		while (true)
		{
			// cube5 replaces cube1 when h is in 0–7 regardless of fvz, or in 18–24 with the
			// player's fvz at 0. Changes are skipped while the line of sight is blocked.
			if ((h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0) || (h >= 0 && h < 7 && player.GetComponent<gg_anim>().fvz == 0) || 
				(h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 0) || ((h >= 0 && h < 7)))
			{
				if (!cube5.activeInHierarchy && !pregrada)
				{
					noch = true;
					cube5.SetActive(true);
					cube1.SetActive(false);
					cub1.gon = 0;
				}
			}
			if (h >= 18 && h < 24 && player.GetComponent<gg_anim>().fvz == 1 && !cube1.activeInHierarchy && !pregrada)
			{
				noch = false;
				cube1.SetActive(true);
				cube5.SetActive(false);
				cub5.gon = 0;
			}

			if (h >= 7 && h < 18 && !cube1.activeInHierarchy && !pregrada)
			{
				noch = false;
				cube1.SetActive(true);
				cube5.SetActive(false);
				cub5.gon = 0;
			}

			// Keeps exactly one of cube3/cube6 active for the h range. bandit is re-copied from it
			// every tick, so a bandit cleared in Update returns if the cube still holds it.
			if (h >= 18 && h < 24 || (h >= 0 && h < 7))
			{
				if (!cube6.activeInHierarchy || cube3.activeInHierarchy)
				{
					cube3.SetActive(false);
					cub3.gons = 0;
					cube6.SetActive(true);
				}
				bandit = cub6.bandit;
				bandits = cub6.bandits;
			}
			if (h >= 7 && h < 18)
			{
				if (!cube3.activeInHierarchy || cube6.activeInHierarchy)
				{
					cube3.SetActive(true);
					cube6.SetActive(false);
					cub6.gons = 0;
				}
				bandit = cub3.bandit;
				bandits = cub3.bandits;
			}

			// SetDestination is called only when the target has moved since the last push, so a
			// still target costs one path request.
			if (nav.enabled)
			{
				if (target != null && last != target.transform.position)
				{
					nav.SetDestination(target.transform.position);
					last = target.transform.position;
				}
				if (nav.speed != speed) nav.speed = speed;
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.2f));
		}
	}

	/// <summary>
	/// Runs every 0.06–0.08 s. pregrada is true when the first masked collider between knight and
	/// player has a tag outside the listed ones; a miss counts as clear.
	/// </summary>
	private IEnumerator Phys()
	{
		while (true)
		{
			int mask = 96000;
			int masks = 96000;
			var dists = Vector3.Distance(player.transform.position, transform.position);
			RaycastHit info = new RaycastHit();
			// A crouching player (sel 1) is checked from about 0.8 units up, a standing one from
			// two units up.
			if (sel == 1)
			{
				if (Physics.Raycast(transform.position + transform.up - new Vector3(0, 0.2f, 0), player.transform.position - transform.position, out info, dists, mask))
				{
					if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" ||
						info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" ||
						info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" ||
						info.collider.tag == "Sword")
						pregrada = false;
					else pregrada = true;
				}
				else
					pregrada = false;
			}
			else
			{
				if (Physics.Raycast(transform.position + transform.up + transform.up, player.transform.position - transform.position, out info, dists, mask))
				{
					if (info.collider.tag == "Player" || info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Krov" ||
						info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" ||
						info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" ||
						info.collider.tag == "Sword")
						pregrada = false;
					else pregrada = true;
				}
				else
					pregrada = false;
			}

			// pregradas follows the same tag rule toward the bandit. With no bandit it keeps its
			// last value.
			if (bandit != null)
			{
				var distss = Vector3.Distance(bandit.transform.position, transform.position);
				if (Physics.Raycast(transform.position + transform.up + transform.up, bandit.transform.position - transform.position, out info, distss, masks))
				{
					if (info.collider.tag == "Bandit" || info.collider.tag == "Knight" || info.collider.tag == "Player" || info.collider.tag == "Krov" ||
						info.collider.tag == "Water" || info.collider.tag == "Leviy" || info.collider.tag == "DCT" || info.collider.tag == "Zonavih" ||
						info.collider.tag == "Sand" || info.collider.tag == "Ruka" || info.collider.tag == "Rukaprikrep" || info.collider.tag == "Water1" ||
						info.collider.tag == "Sword")
						pregradas = false;
					else pregradas = true;
				}
				else
					pregradas = false;
			}

			yield return new WaitForSeconds(UnityEngine.Random.Range(0.06f, 0.08f));
		}
	}
}
