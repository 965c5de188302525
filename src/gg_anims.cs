/*
 * Drives the locally controlled networked player character. Each frame, Update reads CnControls
 * buttons and axes, changes the CharacterController's shape and enabled state, sets Animator
 * parameters through Anim, and refreshes the HP, stamina, experience and inventory UI. Only the
 * instance where both mp and isLocalPlayer are true runs this logic. Other copies receive animator
 * parameters, animator enable state, HP and the visibility of the sword, torch and effect objects
 * through paired Command and ClientRpc methods. Hard falls and hits while hanging turn the body
 * into a ragdoll until raycasts from Hips choose a get-up animation, and climbing eases the
 * transform toward offsets read from a Poruch component on the chosen rail. FixedUpdate turns
 * moveVector into the Speed and Direction parameters and derives dvig, which Update's actions read
 * on the next frame, while OnTriggerEnter and OnTriggerExit apply damage by tag and track nearby
 * pickups and zones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.Networking;

public class gg_anims : NetworkBehaviour
{
    /// <summary>
    /// Current health. Level-up sets HPMAX equal to Level and rescales HP, so full health equals
    /// Level and the bar fill HP / Level reads 1.0 at full. While HP is zero or below, the death
    /// branch in Update runs every frame.
    /// </summary>
    public float HP = 1.0f;
    /// <summary>
    /// Stamina regeneration countdown in seconds. When it reaches zero, Vinos gains 0.1 and the
    /// countdown restarts at 1, so Vinos climbs from 0 to 1 in about ten seconds. Spending stamina
    /// on Mohud resets it to 1, which delays the next gain.
    /// </summary>
    public float vinost = 1.0f;
    /// <summary>
    /// Countdown started by the Otprig roll through da. If prisel is still 1 when it expires, the
    /// controller takes the crouched height 1 and center 0.6395, and the timer rearms at 1.2.
    /// </summary>
    private float timerd = 1.2f;
    /// <summary>
    /// Countdown that runs only while ti is true. On expiry it writes 0 to the Najato: and Najato1:
    /// PlayerPrefs keys.
    /// </summary>
    private float tim = 1.0f;
    /// <summary>
    /// Damage per unit of landing speed per level. Landing at -12 with Level 2 costs 12 × 0.02 × 2
    /// = 0.48 HP, which is a quarter of the bar because full HP equals Level.
    /// </summary>
    public float fallDamageCoef = 0.02f;
    /// <summary>
    /// A landing vertical velocity below this value applies fall damage. Between this value and -10
    /// the landing plays Silpad; below -10 it drops into the ragdoll.
    /// </summary>
    public float velocityLimit = -6.0f;
    /// <summary>
    /// Recomputed every frame from poruchen: true when the rail checked last lies below the
    /// character's position. The Jumping handler only does a plain jump while this is true; false
    /// sends Jumping to the rail grab, and Crouch on a ledge while false starts the climb down.
    /// </summary>
    public bool prignutmoj = true;
    /// <summary>
    /// Opposite of prignutmoj when poruchen has entries, and true along with it when poruchen is
    /// empty. The Crouch button toggles crouching only while this is true and slezaet is false.
    /// </summary>
    public bool prisestmoj = true;
    /// <summary>
    /// Clip table read by fixed index: 0 on landing, 1 on melee hits, 2 on arrow hits, 3 and 4
    /// while burning, 6 and 7 on blocks, 8 while falling, 9 and 10 on sword draw and sheath, 12 for
    /// the torch, 14 on hard falls and 15 on punch hits. The array must reach index 15.
    /// </summary>
    public AudioClip[] audio;
    public GameObject[] clothes;
    public SkinnedMeshRenderer p;
    /// <summary>
    /// Main one-shot channel for damage, fall, fire and equipment sounds. Many hits call Stop
    /// first, so only the newest sound plays. Update calls Otpuskruk while this source is playing
    /// and the character hangs on a ledge.
    /// </summary>
    public AudioSource source;
    /// <summary>
    /// Used only for the hard-fall clip, so that clip is not cut off by the Stop calls made on
    /// source.
    /// </summary>
    public AudioSource source1;
    public AudioSource sources;
    /// <summary>
    /// Holds the movement axes read in Update and, while turning, the camera-relative direction
    /// built from them. FixedUpdate feeds z to Speed and x to Direction and sets dvig from whether
    /// either is non-zero. Dodges, blocked ledge sides and proigr leave it zero.
    /// </summary>
    public Vector3 moveVector;
    /// <summary>
    /// Object carrying a TargetSystem. When its najat value is 1, the zah 2 guard blocks hits
    /// without needing the forward raycast.
    /// </summary>
    public GameObject targetsyst;
    /// <summary>
    /// 1 while crouched, 0 otherwise. Update forces it to match the base-layer Crouch state, and
    /// most standing actions reset it together with the 1.7 height, 0.3 radius and 1.1 center
    /// controller shape.
    /// </summary>
    public int prisel;
    /// <summary>
    /// 0 unguarded, 1 after Defend (unarmed), 2 after Defend1 (sword drawn). OnTriggerEnter picks
    /// its damage table from this value. Attacks, healing, pickups, idle jumps, crouch presses and
    /// climbing reset it to 0.
    /// </summary>
    public int zah;
    public Image UIHP;
    /// <summary>
    /// Health bar fill on the other copies of this player, written from the HP value synced through
    /// CmdHPS and RpcHPS.
    /// </summary>
    public Image UIHPs;
    public Image UIVINOS;
    /// <summary>
    /// Experience bar, filled with Exp / (100 × Level).
    /// </summary>
    public Image UIExp;
    /// <summary>
    /// Holds the FreeLookCam whose target switches to Hips during the ragdoll and back to the root
    /// on recovery.
    /// </summary>
    public GameObject Camscr;
    /// <summary>
    /// Shown once when the controller becomes disabled and hidden once when it is enabled again on
    /// foot.
    /// </summary>
    public GameObject kost;
    /// <summary>
    /// Its tag alternates between ud and Untagged depending on whether layer 2 plays
    /// archerHorseGetOff.
    /// </summary>
    public GameObject kulak;
    /// <summary>
    /// Inventory root. Child 0 holds the slots for list items; child 1 holds the slots for lists
    /// items at index id − 34.
    /// </summary>
    public GameObject Invent;
    /// <summary>
    /// Panels switched on when the inventory opens and off when it closes.
    /// </summary>
    public GameObject[] Kinv;
    /// <summary>
    /// Shown when the Quitvm button is pressed.
    /// </summary>
    public GameObject Loading;
    public GameObject Ragdoll;
    public GameObject RagdollPris;
    /// <summary>
    /// knopka1 to knopka14 and knpks are touch buttons. They are hidden together when the inventory
    /// or the selection panel opens or HP reaches zero, and shown again when those close. The sword
    /// and torch paths restore only knpks[0] of the array.
    /// </summary>
    public GameObject knopka1;
    public GameObject knopka2;
    public GameObject knopka3;
    public GameObject knopka4;
    public GameObject knopka5;
    public GameObject knopka6;
    public GameObject knopka7;
    public GameObject knopka8;
    public GameObject knopka9;
    public GameObject knopka10;
    public GameObject knopka11;
    public GameObject knopka12;
    public GameObject knopka13;
    public GameObject knopka14;
    /// <summary>
    /// Touch buttons toggled as a whole on inventory open and close and on death.
    /// </summary>
    public GameObject[] knpks;
    /// <summary>
    /// Panel shown when the selection panel closes and hidden when it opens.
    /// </summary>
    public GameObject Selektor;
    /// <summary>
    /// Respawn button, shown while HP is zero or below.
    /// </summary>
    public GameObject knopkarest;
    /// <summary>
    /// Sword model, shown after the draw delay and hidden after sheathing. It is mirrored to other
    /// copies through CmdThings and RpcThings and handed to dropped items as their objec.
    /// </summary>
    public GameObject mechi;
    /// <summary>
    /// Hidden when the draw starts.
    /// </summary>
    public GameObject mechicube;
    public GameObject Saved;
    /// <summary>
    /// Prompt shown while a plantain or sword pickup is in range, and hidden on pickup or when the
    /// last one leaves.
    /// </summary>
    public GameObject Soobschenie;
    /// <summary>
    /// Low-health overlay, active while HP is at or below 0.25 × Level.
    /// </summary>
    public GameObject MaloHP;
    public GameObject kamera;
    /// <summary>
    /// Flame visual, shown once burning starts and hidden when the afterburn ends.
    /// </summary>
    public GameObject Fire;
    /// <summary>
    /// Selection panel. While it is active, Gun1 sheathes and Torch puts the torch away, both
    /// restoring the buttons, and a new draw or torch take-out is refused.
    /// </summary>
    public GameObject Vibub;
    public GameObject HPSS;
    /// <summary>
    /// Text showing HPpod, refreshed on healing and on pickup.
    /// </summary>
    public Text kolvopod;
    public Text zona;
    public Text zona2;
    public Text expe;
    /// <summary>
    /// Number of healing charges. Lec spends one and picking up a Podorojnik adds one.
    /// </summary>
    public int HPpod;
    /// <summary>
    /// Stamina from 0 to 1. Mohud costs 0.5, Otprig 0.3 and the running dodge 0.5; guard 2 blocks
    /// cost between 0.1 and 0.6 depending on the weapon.
    /// </summary>
    public float Vinos;
    /// <summary>
    /// 1 while the base layer is in Run. It is also toggled by Uskoren. While it is 1, the downhill
    /// ground snap in Update and the run-off-edge test in FixedUpdate apply.
    /// </summary>
    public int uskor;
    /// <summary>
    /// 1 when moveVector was non-zero in the last FixedUpdate. It picks between the standing and
    /// moving variants of jumps, attacks, dodges and crouch slides.
    /// </summary>
    public int dvig;
    /// <summary>
    /// Must be 1 for Gun1 to draw the sword.
    /// </summary>
    public int mech;
    /// <summary>
    /// 1 while the sword is drawn. It selects AttackMechom for attacks and Defend1 (zah 2) for the
    /// guard.
    /// </summary>
    public int oruj;
    /// <summary>
    /// True while at least one trigger tagged Перепрыг is entered and not yet exited, tracked in
    /// walls. It enables the fence vault check at the start of the jump handling.
    /// </summary>
    public bool prig;
    /// <summary>
    /// Set on death. It stops the land ragdoll block from running.
    /// </summary>
    public bool mertv;
    private bool na;
    private bool ti;
    private bool da;
    /// <summary>
    /// While true, landing damage, the free-fall pose, slope falls, jumps, attacks, dodges and the
    /// ground ragdoll hold are skipped, and a ragdoll in progress recovers immediately.
    /// </summary>
    public bool vvode;
    /// <summary>
    /// Vertical controller velocity from the last frame that did not take the landing branch. The
    /// speed just before touching down therefore decides the fall damage.
    /// </summary>
    public float lastVelocity;
    /// <summary>
    /// The movement capsule. Its height, radius and center are rewritten by every stance change,
    /// and disabling it is how ragdoll, climbing and death stop normal movement.
    /// </summary>
    public CharacterController cc;
    /// <summary>
    /// Base-layer state snapshot taken in FixedUpdate and once by the slope check. Update's action
    /// tests read this snapshot, not a fresh query.
    /// </summary>
    public AnimatorStateInfo curentState;
    public Animator animator;
    public Transform targets;
    public Transform targetss;
    /// <summary>
    /// Selects which hand is pulled to targets in OnAnimatorIK: 0 right, 1 left, any other value
    /// none.
    /// </summary>
    public int Ruka;
    /// <summary>
    /// Same as Ruka, but toward targetss. It is applied after Ruka, so it wins when both pick the
    /// same hand.
    /// </summary>
    public int Ruka2;
    /// <summary>
    /// Angle in degrees between the ground normal and up, from the slope and ragdoll ground probes.
    /// </summary>
    private float angle;
    /// <summary>
    /// Rail colliders considered for climbing. Its entries decide prignutmoj and prisestmoj, and
    /// the climb handlers choose col from it.
    /// </summary>
    public List<Collider> poruchen;
    /// <summary>
    /// True while hanging on a rail. It keeps FootIK off, runs the ledge-movement block, and makes
    /// any hit release the ledge.
    /// </summary>
    public bool onWall;
    /// <summary>
    /// True while the transform is being eased toward a rail point. The easing blocks clear it once
    /// within 0.2 m.
    /// </summary>
    public bool isJump;
    /// <summary>
    /// Rail whose position and Poruch offsets the easing targets use; it is set equal to col when a
    /// climb starts.
    /// </summary>
    public Collider colMove;
    /// <summary>
    /// Chosen rail. Its name (Poruz+, Porux+, Poruz+f, Porux+f) selects the target formula, and
    /// names ending in f allow ClimbFinish. The selection loops start from its current value, so a
    /// leftover col competes with the list.
    /// </summary>
    public Collider col;
    private Vector3 newPoint;
    /// <summary>
    /// Experience toward the next level. A level is reached at Level × 100.
    /// </summary>
    public int Exp;
    public Text Levels;
    public Text Levelss;
    /// <summary>
    /// True while climbing down a rail or hanging after a Crouch grab. It selects the fl[2] and
    /// fl[3] descent targets and routes Jumping to climbing up.
    /// </summary>
    public bool slezaet;
    /// <summary>
    /// Arms a 1.5 s timer that re-enables the controller after a climb finish.
    /// </summary>
    private bool vremyapr;
    public GameObject projector;
    /// <summary>
    /// Ragdoll flag. While it is set on land, the animator and controller stay off and the camera
    /// follows Hips until a get-up test succeeds.
    /// </summary>
    public bool padau;
    /// <summary>
    /// Ragdoll pelvis. Its position and facing decide when and how the character gets up, and the
    /// root is moved onto it on recovery.
    /// </summary>
    public Transform Hips;
    public bool Do;
    public float Offset;
    public Vector3 Forward;
    /// <summary>
    /// Set on every airborne frame and cleared when the character lands with Fall set.
    /// </summary>
    private bool pade;
    /// <summary>
    /// Camera transform that turns input axes into a world direction for facing.
    /// </summary>
    public Transform Cam;
    /// <summary>
    /// While true, movement input does not turn the character.
    /// </summary>
    public bool otkl;
    /// <summary>
    /// True while inside a Zonavih trigger. It suppresses landing damage and slope falls.
    /// </summary>
    public bool vzon;
    /// <summary>
    /// Must be 1 for the Torch button to take a torch out.
    /// </summary>
    public int fakel;
    /// <summary>
    /// 1 while the torch is out. Gun2 and Torch read it to choose between the torch and sword
    /// actions.
    /// </summary>
    public int fvz;
    public GameObject torch;
    public GameObject eff;
    /// <summary>
    /// Runs the 1.5 s torch take-out sequence.
    /// </summary>
    private bool dostav;
    /// <summary>
    /// Heartbeat object, switched together with MaloHP.
    /// </summary>
    public GameObject zvukbieniya;
    /// <summary>
    /// dmech and umech run the delayed draw and sheath sequences.
    /// </summary>
    private bool dmech;
    private bool umech;
    /// <summary>
    /// Exp converted to a float and divided by 100 for the experience bar.
    /// </summary>
    public float Exps;
    public bool voda;
    public bool povorotigr;
    private bool utor;
    /// <summary>
    /// Schedules the delayed landing sound after Fall clears.
    /// </summary>
    private bool groh;
    /// <summary>
    /// True while inside a Death trigger.
    /// </summary>
    public bool vogne;
    /// <summary>
    /// Ensures the sheath sound plays once per sheath.
    /// </summary>
    private bool proig;
    /// <summary>
    /// upod is true while a plantain pickup is in range, and upds holds the last one entered.
    /// </summary>
    private bool upod;
    private GameObject upds;
    /// <summary>
    /// Ensures the torch sound plays once per take-out.
    /// </summary>
    private bool sr;
    /// <summary>
    /// While true, the character is treated as riding: landing damage, FootIK, dodges and several
    /// actions are skipped.
    /// </summary>
    public bool horse;
    /// <summary>
    /// srab and srab1 make the kost and NavMeshObstacle switches fire once per controller state
    /// change.
    /// </summary>
    private bool srab;
    private bool srab1;
    /// <summary>
    /// While true, FixedUpdate drives Speed to 1 and Direction to 0 regardless of input.
    /// </summary>
    public bool hpri;
    public bool hud;
    /// <summary>
    /// Keeps the forced Speed 1 for one second after hud clears.
    /// </summary>
    private bool srabs;
    /// <summary>
    /// While true, the facing snaps straight to the input direction and moving triggers the dodge
    /// animations.
    /// </summary>
    public bool viibr;
    /// <summary>
    /// True for 0.4 s after a dodge. During that time movement input is ignored and ToporBandita
    /// and SwordRic hits do not land.
    /// </summary>
    public bool otp;
    private float otps;
    public AnimatorClipInfo[] anims;
    /// <summary>
    /// mojn1 allows leftward and mojn2 rightward movement while hanging; with both true, free input
    /// is used.
    /// </summary>
    public bool mojn1;
    public bool mojn2;
    /// <summary>
    /// Marks a rail grab made from the ground. The descent easing then uses the slower rate and
    /// clears this flag on arrival.
    /// </summary>
    public bool prev;
    private float x;
    /// <summary>
    /// otkril records whether the inventory is open; ojid keeps one Portfel press from both opening
    /// and closing it.
    /// </summary>
    private bool otkril;
    private bool ojid;
    private float gravityforce;
    public bool padanu;
    /// <summary>
    /// Runs the deferred inventory open or close chosen by vib.
    /// </summary>
    private bool robinv;
    /// <summary>
    /// Picked-up items shown in panel 0. While the inventory is open, entries with id 35 or more
    /// move to lists.
    /// </summary>
    public List<podobr_mech> list;
    /// <summary>
    /// Items with id 35 or more, shown in panel 1.
    /// </summary>
    public List<podobr_mech> lists;
    /// <summary>
    /// Icon prefab carrying an Image and an Opredpredm, cloned once per inventory entry.
    /// </summary>
    public GameObject iconka;
    /// <summary>
    /// Must be true together with sword for the Podbor button to pick up a sword.
    /// </summary>
    public bool podborpredm;
    public int vehi;
    public List<int> viid;
    private GameObject img;
    public bool povorkam;
    /// <summary>
    /// Set in FixedUpdate while running off an edge. While it is set, Update ignores movement input
    /// unless riding.
    /// </summary>
    public bool proigr;
    private float perepd;
    /// <summary>
    /// Hips position sampled at the start of each one-second stillness window during the ragdoll.
    /// </summary>
    private Vector3 uhg;
    private bool uhsd;
    /// <summary>
    /// vts is set when a getting_up recovery starts, and vts1 when layer 11 enters a get-up state.
    /// Together they trigger the upright reset.
    /// </summary>
    private bool vts;
    private bool vts1;
    private Quaternion dsd;
    /// <summary>
    /// One-second delay after entering a Death trigger before burning starts.
    /// </summary>
    private float ogniv;
    /// <summary>
    /// True while burning.
    /// </summary>
    private bool gorit;
    /// <summary>
    /// Afterburn countdown of 5 s after leaving the fire, running while gorit1 is set.
    /// </summary>
    private float ogniv1;
    private bool gorit1;
    /// <summary>
    /// otkriv and otkriv1 run the delayed open and close of the selection panel, both counting down
    /// otkrivs from 0.2 s.
    /// </summary>
    private bool otkriv;
    private float otkrivs;
    private bool otkriv1;
    /// <summary>
    /// Vault zones currently overlapped, so that leaving one of two keeps prig set.
    /// </summary>
    public List<GameObject> walls;
    /// <summary>
    /// sword is true while at least one pickup sword is in things.
    /// </summary>
    public bool sword;
    public List<GameObject> things;
    /// <summary>
    /// Cooldown between running slides, rearmed at 0.3 s.
    /// </summary>
    private float podkat;
    /// <summary>
    /// zalz lifts the root 0.2 m when zalaz, started at 1 s by a climb finish, runs out.
    /// </summary>
    private bool zalz;
    private float zalaz;
    /// <summary>
    /// Head bone, re-aimed every LateUpdate.
    /// </summary>
    private Transform head;
    private float m_TurnSpeed;
    /// <summary>
    /// Head yaw in degrees, clamped to ±70; perems2 holds the unclamped pitch.
    /// </summary>
    public float perems;
    public float perems2;
    private float a;
    private float b;
    public float peremss;
    public float peremss2;
    /// <summary>
    /// Cached transform read throughout Update.
    /// </summary>
    private Transform mytransform;
    /// <summary>
    /// Foot IK component, turned off during falls, the ragdoll, climbing and riding.
    /// </summary>
    private FootIK feet;
    /// <summary>
    /// Every per-frame method, the trigger handlers and IK run only when this is true on the local
    /// player.
    /// </summary>
    public bool mp;
    /// <summary>
    /// Colliders whose ud, Supud and Sword hits are ignored. atak becomes true only when the scan
    /// reaches the last entry without a match, so an empty array leaves atak false and those tags
    /// never damage.
    /// </summary>
    public GameObject[] ata;
    private bool atak;
    public AnimationClip clip;
    /// <summary>
    /// Look targets for the head: entry 0 sets the yaw, entry 1 the pitch.
    /// </summary>
    public GameObject[] cms;
    /// <summary>
    /// Current level. It scales fall damage, fire damage, healing, the low-HP threshold and both
    /// bars.
    /// </summary>
    public int Level = 1;
    /// <summary>
    /// Health cap, equal to Level after any level-up.
    /// </summary>
    public float HPMAX = 1.0f;
    /// <summary>
    /// Time in seconds the controller stays off after a climb finish.
    /// </summary>
    private float vremyaprig = 1.5f;
    /// <summary>
    /// Interval between ground probes under the hips during the ragdoll.
    /// </summary>
    public float pad = 2.0f;
    private float ts = 0.4f;
    /// <summary>
    /// Turned off for graphics levels 0 to 2.
    /// </summary>
    public bool krov = true;
    /// <summary>
    /// Length of the torch take-out; the sound, torch and effect are shown at set points of it.
    /// </summary>
    private float timfak = 1.5f;
    /// <summary>
    /// Delay from DostMech to the sword appearing; umechs is the delay from UberMech to it
    /// disappearing.
    /// </summary>
    private float dmechs = 0.8f;
    private float umechs = 1.1f;
    /// <summary>
    /// Length of the torch put-away.
    /// </summary>
    private float utors = 0.5f;
    /// <summary>
    /// Delay before the landing sound that follows a cleared Fall.
    /// </summary>
    private float grs = 0.1f;
    /// <summary>
    /// ogon times the fire crackle every 1 s and ogon2 times audio[3] every 19 s.
    /// </summary>
    public float ogon = 1.0f;
    public float ogon2 = 19.0f;
    /// <summary>
    /// Countdown to the next falling scream, restarted at 3 s after each scream.
    /// </summary>
    private float krik = 3.0f;
    /// <summary>
    /// Length of the forced Speed 1 after riding input stops.
    /// </summary>
    private float tis = 1.0f;
    /// <summary>
    /// Delay between a Portfel press and the inventory change.
    /// </summary>
    private float ojs = 0.1f;
    /// <summary>
    /// Pending inventory action: 0 opens, 1 closes, -1 none.
    /// </summary>
    private int vib = -1;
    /// <summary>
    /// vibrch is the index of the selected item in list or lists, and vibrchs its slot id. Values
    /// of 35 or more select from lists; -1 means nothing is selected.
    /// </summary>
    public int vibrch = -1;
    public int vibrchs = -1;
    /// <summary>
    /// Receives the slot id of the last item dropped from lists.
    /// </summary>
    public int vibr = -1;
    /// <summary>
    /// Length of each ragdoll stillness window in seconds.
    /// </summary>
    private float hyts = 1.0f;


    /// <summary>
    /// Caches the animator, head bone, FootIK and controller, and applies the saved resolution. It
    /// runs on every instance, but only the local player hides HPSS.
    /// </summary>
    void Start()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so m_TurnSpeed is 0 until that
        // preference has been saved.
        m_TurnSpeed = PlayerPrefs.GetFloat("Valuechuv:");

        // list starts empty on every start, so items from earlier sessions are not carried over by
        // this field.
        list = new List<podobr_mech>();

        //Анимация
        animator = gameObject.GetComponent<Animator>();

        //Перепрыг
        poruchen = new List<Collider>();

        // The first falling scream waits 0.5 s.
        krik = 0.5f;

        //Графика

        if (PlayerPrefs.GetInt("Grafika:") == 0)
        {
            // Graphics levels 0, 1 and 2 turn krov off. Each level from 0 to 5 rescales the
            // resolution by Valueres; for example, 1920×1080 at 0.5 becomes 960×540 fullscreen.
            // Other Grafika values leave the screen unchanged.
            krov = false;
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        if (PlayerPrefs.GetInt("Grafika:") == 1)
        {
            krov = false;
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        if (PlayerPrefs.GetInt("Grafika:") == 2)
        {
            krov = false;
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        if (PlayerPrefs.GetInt("Grafika:") == 3)
        {
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        if (PlayerPrefs.GetInt("Grafika:") == 4)
        {
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        if (PlayerPrefs.GetInt("Grafika:") == 5)
        {
            Screen.SetResolution((int)(Screen.width * PlayerPrefs.GetFloat("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat("Valueres:")), true);
        }

        // Head bone for LateUpdate's look-at. GetBoneTransform needs a humanoid avatar on this
        // animator.
        head = animator.GetBoneTransform(HumanBodyBones.Head);
        mytransform = transform;
        // FootIK has to be on the same object; every fall, climb and ride toggles it through this
        // reference.
        feet = gameObject.GetComponent<FootIK>();
        cc = GetComponent<CharacterController>();

        // Other copies keep HPSS visible.
        if (isLocalPlayer)
        {
            HPSS.SetActive(false);
        }
    }

    /// <summary>
    /// Runs the whole per-frame player logic in a fixed order: ground and fall handling, ragdoll
    /// recovery, rail easing, level and UI, button handlers, inventory, pickups, fire, ledge
    /// movement and camera-relative turning. Later blocks read flags that earlier ones changed in
    /// the same frame, so moving a block changes which state it sees.
    /// </summary>
    void Update()
    {
        // Remote copies and instances with mp false skip everything here and change only through
        // the Cmd and Rpc methods.
        if (mp && isLocalPlayer)
        {

            anims = animator.GetCurrentAnimatorClipInfo(0);

            // In multiplayer the game never stays paused. The pause paths below set timeScale to 0
            // only when mp is false, and this line restores 1 if anything else set it.
            if (Time.timeScale == 0 && mp)
            {
                Time.timeScale = 1;
            }

            // Fires once when the controller becomes disabled: kost is shown and the
            // NavMeshObstacle turned off. srab blocks repeats until the enabled branch below
            // clears it.
            if (!cc.enabled && !srab)
            {
                kost.SetActive(true);
                gameObject.GetComponent<NavMeshObstacle>().enabled = false;
                srab = true;
                srab1 = false;
            }

            // The reverse switch is skipped while riding, so it waits until the rider is on foot
            // again.
            if (cc.enabled && !srab1 && !horse)
            {
                kost.SetActive(false);
                gameObject.GetComponent<NavMeshObstacle>().enabled = true;
                srab1 = true;
                srab = false;
            }

            // Landing check. On the first grounded frame lastVelocity still holds the last
            // airborne vertical speed, because it is only updated in the else branch.
            if (cc.isGrounded && !vvode && !vzon && !voda && !horse)
            {
                // Example: landing at -8 with Level 1 costs 8 × 0.02 = 0.16 HP and plays Silpad;
                // landing at -12 costs 0.24 HP and drops into the ragdoll instead.
                if (lastVelocity < velocityLimit)
                {
                    float fallDamage = -lastVelocity * fallDamageCoef * Level;
                    source.Stop();
                    HP -= fallDamage;
                    source.PlayOneShot(audio[0], 0.15f);

                    if (lastVelocity >= -10)
                    {
                        Anim("Silpad", true, false, false, false, 0);

                    }
                    // Hard landing: the controller center is lowered, FootIK disabled and padau
                    // set, so the ragdoll block further down takes over in this same frame.
                    if (lastVelocity < -10)
                    {
                        Anim("Downs", false, true, true, false, 0);
                        cc.center = new Vector3(0, 0.9355f, 0);
                        feet.enabled = false;
                        padau = true;
                        source1.PlayOneShot(audio[14], 0.15f);
                    }

                    // Zeroing lastVelocity keeps the damage from applying again on later grounded
                    // frames. The controller also returns to the standing shape with running off.
                    lastVelocity = 0;
                    prisel = 0;
                    cc.height = 1.7f;
                    cc.radius = 0.3f;
                    cc.center = new Vector3(0, 1.1f, 0);
                    uskor = 0;
                }
            }
            else
            {
                // This branch also runs on grounded frames in water, in Zonavih or on horseback,
                // so those landings never keep a large stored speed.
                lastVelocity = cc.velocity.y;
            }

            RaycastHit hit;
            // Ground layer mask shared by the run snap and free-fall rays.
            int layer_mask = 95248;

            //компенсация задержки бега вниз

            if (uskor == 1 && Physics.Raycast(mytransform.position, -Vector3.up, out hit, 0.2f, layer_mask) && cc.enabled && hit.collider.tag != "Water")
            {
                // Slerp from the snapped point toward the current position with t = deltaTime. At
                // 60 fps t is about 0.017, so the result lands about 98% of the way down to the
                // hit point, keeping a running character on downward slopes. Water hits are
                // excluded.
                mytransform.position = Vector3.Slerp(new Vector3(mytransform.position.x, hit.point.y, mytransform.position.z), mytransform.position, Time.deltaTime);
            }

            //Падение с большой высоты

            if (cc.velocity.y < -5f && !cc.isGrounded && !Physics.Raycast(mytransform.position, -Vector3.up, out hit, 1.0f, layer_mask) && !vvode && !voda)
            {
                // Free fall: descending faster than 5 with no ground within 1 m resets crouch and
                // run, sets Fall and lowers the center to 0.85. The else branch undoes this once
                // ground is near.
                prisel = 0;
                cc.height = 1.7f;
                cc.radius = 0.3f;
                uskor = 0;
                Anim("Fall", false, true, true, false, 0);
                cc.center = new Vector3(0, 0.85f, 0);
                feet.enabled = false;
            }
            else
            {
                // Fall is cleared only when not in water, not riding and not hanging. If Fall was
                // still set, groh schedules the landing sound 0.1 s later.
                if (!voda && !vvode && !horse && !onWall)
                {
                    if (animator.GetBool("Fall"))
                    {
                        groh = true;
                    }
                    Anim("Fall", false, true, false, false, 0);
                    // The standing center is restored only while it still has the fall value and
                    // the controller is grounded, so a crouch or hard-landing center is left
                    // alone.
                    if (cc.center == new Vector3(0, 0.85f, 0) && cc.isGrounded)
                    {
                        cc.center = new Vector3(0, 1.1f, 0);
                    }
                    feet.enabled = true;

                    // Rearms the first scream delay, so a new fall waits 0.5 s before audio[8]
                    // plays.
                    krik = 0.5f;
                }
            }

            if (horse && feet.enabled)
            {
                feet.enabled = false;
            }

            // While Fall is set, audio[8] plays once krik runs out and then every 3 s. A 7 s fall
            // plays it at 0.5, 3.5 and 6.5 s.
            if (animator.GetBool("Fall"))
            {
                krik -= Time.deltaTime;

                if (krik <= 0)
                {
                    
                    source.PlayOneShot(audio[8], 1f);
                    krik = 3;
                }
            }

            // Delayed landing sound: once grs (0.1 s) runs out, source is stopped and audio[0]
            // plays once.
            if (groh)
            {
                grs -= Time.deltaTime;

                if (grs <= 0)
                {
                    grs = 0.1f;
                    groh = false;
                    source.Stop();
                    source.PlayOneShot(audio[0], 0.15f);
                }
            }

            // Layer 11 holds the get-up animations. vts1 records that the animator actually
            // entered one after a recovery set vts.
            AnimatorStateInfo curentState1 = animator.GetCurrentAnimatorStateInfo(11);

            if (curentState1.IsName("getting_up") && vts || curentState1.IsName("getup_A") && vts)
            {
                vts1 = true;
            }

            // Once both flags are set and layer 11 has left both get-up states, the root keeps
            // only the y and w components of its rotation, dropping the tilt left by ground
            // alignment. Both flags then reset.
            if (vts && vts1)
            {
                AnimatorStateInfo curentState2 = animator.GetCurrentAnimatorStateInfo(11);

                if (!curentState2.IsName("getting_up"))
                {
                    curentState1 = animator.GetCurrentAnimatorStateInfo(11);

                    if (!curentState1.IsName("getup_A"))
                    {
                        mytransform.rotation = new Quaternion(0, mytransform.rotation.y, 0, mytransform.rotation.w);
                        vts = false;
                        vts1 = false;
                    }
                }
            }

            //Прыг через препятствия

            if (prig)
            {
                // Vault check: a 1.5 m ray forward from chest height (position + up − 0.2) on the
                // vault mask. Only a collider named fence.004 qualifies.
                int layer_maskp = 8192;

                if (CnControls.CnInputManager.GetButtonDown("Jumping") && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, out hit, 1.5f, layer_maskp))
                {
                    // A vault is refused while a jump already plays on layer 1, 0 or 11.
                    AnimatorStateInfo curentState1prig = animator.GetCurrentAnimatorStateInfo(1);
                    AnimatorStateInfo curentState0prig = animator.GetCurrentAnimatorStateInfo(0);
                    AnimatorStateInfo curentState11prig = animator.GetCurrentAnimatorStateInfo(11);

                    if (!curentState1prig.IsName("Jump_walk_lu_ALL") && !curentState0prig.IsName("jump") && !curentState11prig.IsName("JogJump_ToLeft_1") && hit.collider.name == "fence.004")
                    {
                        Anim("Jumpprepyat", true, false, false, false, 0);

                        // Squares the character to the fence. dir points from the fence to the
                        // player, and the sign of the dot product picks the fence normal on the
                        // player's side. FromToRotation then turns the character's back toward
                        // that normal, so its forward points into the fence.
                        Vector3 dir = mytransform.position - hit.collider.transform.position;
                        float dirPrWall = Vector3.Dot(hit.collider.transform.forward, dir);
                        Vector3 cangleforward = hit.collider.transform.forward * Mathf.Sign(dirPrWall);

                        mytransform.rotation = Quaternion.FromToRotation(-mytransform.forward, cangleforward) * mytransform.rotation;
                    }
                }
                else if (CnControls.CnInputManager.GetButtonDown("Jumping"))
                {
                    // Plain jump when no vault target is ahead. This path reads layer 10 for
                    // JogJump_ToLeft_1, while the other handlers read layer 11.
                    AnimatorStateInfo curentState11prig = animator.GetCurrentAnimatorStateInfo(10);

                    if (!curentState11prig.IsName("JogJump_ToLeft_1") && !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, out hit, 1.5f, layer_maskp))
                    {
                        // Standing jumps first reset crouch, run and the controller shape; moving
                        // jumps keep them.
                        if (dvig == 0)
                        {
                            uskor = 0;
                            prisel = 0;
                            cc.height = 1.7f;
                            cc.radius = 0.3f;
                            cc.center = new Vector3(0, 1.1f, 0);
                            Anim("JumpIdle", true, false, false, false, 0);
                        }
                        if (dvig == 1)
                        {
                            Anim("JumpWalk", true, false, false, false, 0);
                        }
                    }
                }
            }

            // Hips rotation sampled before any recovery below moves the root. getup_A takes the
            // yaw the ragdoll had in this frame from it.
            Quaternion hipss = Hips.transform.rotation;

            // Obstacle mask for the four hips rays that choose the get-up animation.
            int layembo = 95232;

            // Stillness test: every hyts second the hips position is compared with uhg. uhsd is
            // cleared here, so the ragdoll block below resamples uhg in this same frame and each
            // comparison spans one second. Recovery needs the hips to be exactly unchanged over
            // that second.
            if (padau)
            {
                hyts -= Time.deltaTime;

                if (hyts <= 0)
                {
                    hyts = 1;

                    uhsd = false;

                    //TRY FIX UNRAG DOLL

                    if (Hips.position == uhg)
                    {
                        // getting_up is chosen when something lies within 1 m in front of the hips
                        // or to either side while nothing lies within 1 m behind them.
                        if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out hit, 1f, layembo) 
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo) 
                            || (Physics.Raycast(Hips.transform.position, Hips.transform.right, out hit, 1f, layembo) 
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo) 
                            || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out hit, 1f, layembo) 
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)))
                        {
                            // Recovery re-enables the animator on every copy, crossfades the
                            // get-up on layer 11 over 0.25 s, re-enables the controller and
                            // FootIK, points the camera back at the root and moves the root to
                            // where the ragdoll hips ended.
                            padau = false;
                            animator.enabled = true;
                            CmdAnimator(true);
                            RpcAnimator(true);
                            Anim("Downs", false, true, false, false, 0);
                            int layerin5 = 11;
                            animator.CrossFade("getting_up", 0.25f, layerin5);
                            cc.enabled = true;
                            cc.center = new Vector3(0, 1.1f, 0);
                            feet.enabled = true;
                            Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform.transform;
                            mytransform.position = Hips.transform.position;

                            //Поднять с пола вместе с предметом

                            if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out hit, 2f))
                            {
                                // Ground alignment takes x, z and w from the rotation that turns
                                // up onto the ground normal, and y from the hips. The next line
                                // replaces x, z and w with the root's own values again. vts makes
                                // the upright reset run after the get-up ends.
                                dsd = Quaternion.FromToRotation(mytransform.transform.up, hit.normal);
                                mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                            }
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                            vts = true;
                        }

                        // Anything within 1 m behind the hips selects getup_A. This test runs
                        // independently of the previous one.
                        if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo))
                        {
                            padau = false;
                            animator.enabled = true;
                            CmdAnimator(true);
                            RpcAnimator(true);
                            Anim("Downs", false, true, false, false, 0);
                            int layerin5 = 11;
                            animator.CrossFade("getup_A", 0.25f, layerin5);
                            cc.enabled = true;
                            cc.center = new Vector3(0, 1.1f, 0);
                            feet.enabled = true;
                            Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = gameObject.transform;
                            mytransform.position = Hips.transform.position;
                            // The yaw component is written twice, the second time with the hipss
                            // value captured before recovery.
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, hipss.y, mytransform.rotation.z, mytransform.rotation.w);
                        }
                    }
                }
            }

            //Падение с расслабшем теле мертв

            if (padau && !vvode && !mertv && !voda && !onWall)
            {
                // Ragdoll entry and hold, run every frame while padau is set on land. It disables
                // the animator locally and remotely, keeps the controller off and makes the camera
                // follow Hips.
                Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = Hips;

                animator.enabled = false;
                CmdAnimator(false);
                RpcAnimator(false);
                cc.enabled = false;

                // uhg is sampled once per stillness window, right after the check above cleared
                // uhsd.
                if (!uhsd)
                {
                    uhg = Hips.position;
                    uhsd = true;
                }

                // Every pad seconds (2) the ground is probed 0.6 m below the hips. Steep Grass
                // keeps the ragdoll down, other tags leave recovery to the stillness test, and no
                // hit (or riding) runs the get-up rays directly.
                pad -= Time.deltaTime;

                if (pad <= 0)
                {
                    pad = 2;

                    // The probe has no layer mask, so any collider within 0.6 m under the hips
                    // counts as ground, including the character's own colliders if they lie on
                    // that ray.
                    if (Physics.Raycast(Hips.position, -Vector3.up, out hit, 0.6f) && !horse)
                    {
                        angle = Vector3.Angle(hit.normal, Vector3.up);
                        // On ground that is not Grass, this branch does nothing, and recovery is
                        // left to the stillness test above.
                        if (hit.collider.tag != "Grass")
                        {
                        }
                        else
                        {
                            // On Grass steeper than 45° the body stays down for another two
                            // seconds; on gentler Grass the same getting_up and getup_A tests as
                            // in the stillness check run.
                            if (angle > 45 && hit.collider.tag == "Grass" && !vvode && !vzon && !voda)
                            {
                                pad = 2;
                            }
                            else
                            {

                                //Fix Unrag

                                if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)
                            || (Physics.Raycast(Hips.transform.position, Hips.transform.right, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)
                            || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)))
                                {
                                    padau = false;
                                    animator.enabled = true;
                                    CmdAnimator(true);
                                    RpcAnimator(true);
                                    Anim("Downs", false, true, false, false, 0);
                                    int layerin5 = 11;
                                    animator.CrossFade("getting_up", 0.25f, layerin5);
                                    cc.enabled = true;
                                    cc.center = new Vector3(0, 1.1f, 0);
                                    feet.enabled = true;
                                    Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform.transform;
                                    mytransform.position = Hips.transform.position;

                                    //Поднять с пола вместе с предметом

                                    if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out hit, 2f))
                                    {
                                        dsd = Quaternion.FromToRotation(mytransform.transform.up, hit.normal);
                                        mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                                    }
                                    mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                                    vts = true;
                                }

                                if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo))
                                {
                                    padau = false;
                                    animator.enabled = true;
                                    CmdAnimator(true);
                                    RpcAnimator(true);
                                    Anim("Downs", false, true, false, false, 0);
                                    int layerin5 = 11;
                                    animator.CrossFade("getup_A", 0.25f, layerin5);
                                    cc.enabled = true;
                                    cc.center = new Vector3(0, 1.1f, 0);
                                    feet.enabled = true;
                                    Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform.transform;
                                    mytransform.position = Hips.transform.position;
                                    mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                                    mytransform.rotation = new Quaternion(mytransform.rotation.x, hipss.y, mytransform.rotation.z, mytransform.rotation.w);
                                }
                            }
                        }
                    }
                    else
                    {

                        //Fix Unrag

                        if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)
                            || (Physics.Raycast(Hips.transform.position, Hips.transform.right, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)
                            || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out hit, 1f, layembo)
                            && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo)))
                        {
                            // No ground within 0.6 m under the hips, or riding: the same recovery
                            // choice as above runs.
                            padau = false;
                            animator.enabled = true;
                            CmdAnimator(true);
                            RpcAnimator(true);
                            Anim("Downs", false, true, false, false, 0);
                            int layerin5 = 11;
                            animator.CrossFade("getting_up", 0.25f, layerin5);
                            cc.enabled = true;
                            cc.center = new Vector3(0, 1.1f, 0);
                            feet.enabled = true;
                            Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform.transform;
                            mytransform.position = Hips.transform.position;

                            //Поднять с пола вместе с предметом

                            if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out hit, 2f))
                            {
                                dsd = Quaternion.FromToRotation(mytransform.transform.up, hit.normal);
                                mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                            }
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                            vts = true;
                        }

                        if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out hit, 1f, layembo))
                        {
                            padau = false;
                            animator.enabled = true;
                            CmdAnimator(true);
                            RpcAnimator(true);
                            Anim("Downs", false, true, false, false, 0);
                            int layerin5 = 11;
                            animator.CrossFade("getup_A", 0.25f, layerin5);
                            cc.enabled = true;
                            cc.center = new Vector3(0, 1.1f, 0);
                            feet.enabled = true;
                            Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform.transform;
                            mytransform.position = Hips.transform.position;
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                            mytransform.rotation = new Quaternion(mytransform.rotation.x, hipss.y, mytransform.rotation.z, mytransform.rotation.w);
                        }


                    }
                }
            }
            else
            {
                // In water (vvode or voda) the ragdoll ends at once, with no get-up animation. The
                // root moves to the hips, Downs clears, and the controller keeps the lowered
                // 0.9355 center with FootIK off.
                if (padau && vvode || padau && voda)
                {
                    mytransform.position = Hips.position;
                    pad = 2;
                    animator.enabled = true;
                    CmdAnimator(true);
                    RpcAnimator(true);
                    padau = false;
                    Anim("Downs", false, true, false, false, 0);
                    cc.enabled = true;
                    cc.center = new Vector3(0, 0.9355f, 0);
                    feet.enabled = false;
                    Camscr.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_Target = mytransform;
                    mytransform.position = Hips.position;
                }
            }

            // FootIK stays off for as long as the character hangs, even after other blocks above
            // turned it back on.
            if (onWall)
            {
                feet.enabled = false;
            }

            // 4 вариант

            if (isJump && !slezaet)
            {

                // Easing to the hang point after a grab. Poruz rails move in y and z using the
                // Poruch offsets fl[0] and fl[1]; Porux rails move in x and y with the fixed
                // offsets 0.3 and 1.54. Rotation snaps to the rail's yaw. At 3 × deltaTime, about
                // 5% of the gap per 60 fps frame, the ease ends within 0.2 m.
                if (col.name == "Poruz+")
                {
                    if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1])) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1]), 3f * Time.deltaTime);
                    }
                    else
                    {
                        isJump = false;
                    }
                }

                if (col.name == "Porux+")
                {
                    if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z)) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z), 3f * Time.deltaTime);
                    }
                    else
                    {
                        isJump = false;
                    }
                }

                if (col.name == "Poruz+f")
                {
                    if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1])) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1]), 3f * Time.deltaTime);
                    }
                    else
                    {
                        isJump = false;
                    }
                }

                if (col.name == "Porux+f")
                {
                    if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z)) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z), 3f * Time.deltaTime);
                    }
                    else
                    {
                        isJump = false;
                    }
                }

            }

            if (isJump && slezaet)
            {

                // Climb-down easing uses fl[2] and fl[3], or the offsets 0.32 and 1.9, and keeps
                // the controller off while moving. Without prev it moves at 5 × deltaTime. With
                // prev it moves at 3 × deltaTime and clears prev on arrival.
                if (!prev)
                {
                    if (col.name == "Poruz+")
                    {
                        if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3])) > 0.2f)
                        {
                            mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]), 5f * Time.deltaTime);
                            cc.enabled = false;
                        }
                        else
                        {
                            isJump = false;
                        }
                    }

                    if (col.name == "Porux+")
                    {
                        if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z)) > 0.2f)
                        {
                            mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z), 5f * Time.deltaTime);
                            cc.enabled = false;
                        }
                        else
                        {
                            isJump = false;
                        }
                    }

                    if (col.name == "Poruz+f")
                    {
                        if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3])) > 0.2f)
                        {
                            mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]), 5f * Time.deltaTime);
                            cc.enabled = false;
                        }
                        else
                        {
                            isJump = false;
                        }
                    }

                    if (col.name == "Porux+f")
                    {
                        if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z)) > 0.2f)
                        {
                            mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - colMove.GetComponent<Poruch>().fl[3], colMove.transform.position.y - 1.9f, mytransform.position.z), 5f * Time.deltaTime);
                            cc.enabled = false;
                        }
                        else
                        {
                            isJump = false;
                        }
                    }
                }


                if (prev)
                {

                        if (col.name == "Poruz+")
                        {
                            if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3])) > 0.2f)
                            {
                                mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]), 3f * Time.deltaTime);
                                cc.enabled = false;
                            }
                            else
                            {
                                isJump = false;
                                prev = false;
                            }
                        }

                        if (col.name == "Porux+")
                        {
                            if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z)) > 0.2f)
                            {
                                mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z), 3f * Time.deltaTime);
                                cc.enabled = false;
                            }
                            else
                            {
                                isJump = false;
                                prev = false;
                            }
                        }

                        if (col.name == "Poruz+f")
                        {
                            if (Vector3.Distance(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3])) > 0.2f)
                            {
                                mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]), 3f * Time.deltaTime);
                                cc.enabled = false;
                            }
                            else
                            {
                                isJump = false;
                                prev = false;
                            }
                        }

                        if (col.name == "Porux+f")
                        {
                            if (Vector3.Distance(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z)) > 0.2f)
                            {
                                mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z), 3f * Time.deltaTime);
                                cc.enabled = false;
                            }
                            else
                            {
                                isJump = false;
                                prev = false;
                            }
                        }

                }

            }

            //Слазить и пердугать

            if (poruchen.Count != 0)
            {
                // Every entry overwrites both flags, so the last rail in poruchen decides. With a
                // rail below and then a rail above in that order, prisestmoj ends true and
                // prignutmoj false.
                for (int i = 0; i < poruchen.Count; i++)
                {
                    if (poruchen[i].transform.position.y < mytransform.position.y)
                    {
                        prisestmoj = false;
                        prignutmoj = true;
                    }
                    else
                    {
                        prignutmoj = false;
                        prisestmoj = true;
                    }
                }
            }
            else
            {
                // With no rails nearby, both jumping and crouching behave normally.
                prignutmoj = true;
                prisestmoj = true;
            }

            //Level

            if (Exp >= Level * 100)
            {
                // Level-up keeps HP proportional. With Exp 250, Level 2 and HP 1.6, Exp becomes
                // 50, HP 0.8, Level 3, HPMAX 3 and HP 2.4. Only one level is gained per frame: Exp
                // 450 at Level 1 reaches Level 2 this frame and Level 3 on the next.
                Exp -= Level * 100;
                HP /= Level;
                Level += 1;
                HPMAX = Level;
                HP *= Level;
            }

            //ui

            Exps = Exp;
            // The bar fill works out to Exp / (100 × Level); for example, 150 of 200 gives 1.5 / 2
            // = 0.75.
            Exps = Exps / 100;

            UIExp.fillAmount = Exps / Level;

            expe.text = "" + Exp + "/" + Level * 100;
            Levels.text = "" + Level;
            Levelss.text = "" + Level;

            // Slope fall: standing, not riding, on Grass steeper than 45° within 0.6 m starts the
            // ragdoll. The check is skipped while the base layer already plays Downs, so Downs
            // does not retrigger every frame.
            if (Physics.Raycast(mytransform.position, -Vector3.up, out hit, 0.6f) && !horse)
            {
                angle = Vector3.Angle(hit.normal, Vector3.up);
                if (angle > 45 && hit.collider.tag == "Grass" && !vvode && !vzon && !voda)
                {
                    curentState = animator.GetCurrentAnimatorStateInfo(0);
                    if (!curentState.IsName("Downs"))
                    {
                        zah = 0;
                        //Padat
                        uskor = 0;
                        prisel = 0;
                        padau = true;
                        Anim("Downs", false, true, true, false, 0);
                        cc.height = 1.7f;
                        cc.radius = 0.3f;
                        cc.center = new Vector3(0, 1.1f, 0);
                    }
                }
            }

            // Перепрыг

            if (vremyapr)
            {
                // After a climb finish the controller stays off for 1.5 s, then comes back on and
                // the timer rearms.
                vremyaprig -= Time.deltaTime;

                if (vremyaprig <= 0)
                {
                    cc.enabled = true;
                    vremyaprig = 1.5f;
                    vremyapr = false;
                }
            }

            //Зелье скорости

            if (ti)
            {
                // When tim runs out, both PlayerPrefs keys go back to 0 and ti clears, so this
                // happens once per run of the timer.
                tim -= Time.deltaTime;
                if (tim <= 0)
                {
                    ti = false;
                    PlayerPrefs.SetInt("Najato:", 0);
                    PlayerPrefs.SetInt("Najato1:", 0);
                }
            }

            //Звук биения сердца

            if (HP <= 0.25f * Level && !MaloHP.activeInHierarchy)
            {
                // The activeInHierarchy tests make each switch fire once per crossing. At Level 2,
                // the overlay and heartbeat turn on when HP reaches 0.5 and off when it rises
                // above 0.5.
                MaloHP.SetActive(true);
                zvukbieniya.SetActive(true);
            }
            else
        if (HP > 0.25f * Level && MaloHP.activeInHierarchy)
            {
                MaloHP.SetActive(false);
                zvukbieniya.SetActive(false);
            }

            //Лечение

            if (CnControls.CnInputManager.GetButtonDown("Lec") && HPpod > 0 && HP < HPMAX)
            {
                // Healing is refused at full HP or with no charges left. It adds 0.2 × Level (0.6
                // at Level 3), and the clamp below trims anything over HPMAX.
                prisel = 0;
                cc.height = 1.7f;
                cc.radius = 0.3f;
                cc.center = new Vector3(0, 1.1f, 0);
                zah = 0;
                uskor = 0;
                HP += 0.2f * Level;
                HPpod -= 1;
                kolvopod.text = "" + HPpod;
                Anim("Healing", true, false, false, false, 0);
            }

            // Откат сид на земле

            if (da && prisel == 1)
            {
                // Runs only while da is set and the character is crouched. If prisel returns to 0,
                // the timer pauses and resumes on the next crouch.
                timerd -= Time.deltaTime;
                if (timerd <= 0)
                {
                    cc.center = new Vector3(0, 0.6395f, 0);
                    cc.height = 1;
                    timerd = 1.2f;
                    da = false;
                }
            }

            //Убягаение от максимального НР

            if (HP > HPMAX)
            {
                // Runs after healing and level-up, so neither can leave HP above HPMAX for the UI
                // and sync below.
                HP = HPMAX;
            }

            //УИ

            vinost -= Time.deltaTime;
            // Example: from Vinos 0.4 it takes six one-second ticks to reach 1.0. Float steps can
            // overshoot 1; the overshoot is clamped, and vinost is set to 0 so the next tick comes
            // one frame later.
            if (vinost <= 0)
            {
                vinost = 1;
                if (Vinos < 1)
                {
                    Vinos += 0.1f;
                }
                if (Vinos > 1)
                {
                    Vinos = 1;
                    vinost = 0;
                }
            }

            // The fill is HP / Level because full health equals Level. HP is sent every frame
            // through both CmdHPS and RpcHPS, and each receiver ignores the call on the local
            // player.
            UIHP.fillAmount = HP / Level;
            CmdHPS(HP);
            RpcHPS(HP);
            UIVINOS.fillAmount = Vinos;

            // смерть


            if (HP <= 0)
            {
                // Death runs every frame while HP ≤ 0: the animator is disabled everywhere, all
                // touch buttons are hidden, the respawn button is shown and the controller turned
                // off. Nothing in this class reverses it.
                knopkarest.SetActive(true);
                animator.enabled = false;
                CmdAnimator(false);
                RpcAnimator(false);
                knopka1.SetActive(false);
                knopka2.SetActive(false);
                knopka3.SetActive(false);
                knopka4.SetActive(false);
                knopka5.SetActive(false);
                knopka6.SetActive(false);
                knopka7.SetActive(false);
                knopka8.SetActive(false);
                knopka9.SetActive(false);
                knopka10.SetActive(false);
                knopka11.SetActive(false);
                knopka12.SetActive(false);
                knopka13.SetActive(false);
                knopka14.SetActive(false);
                for (int i = 0; i < knpks.Length; i++)
                {
                    knpks[i].SetActive(false);
                }
                cc.enabled = false;
                mertv = true;
                zvukbieniya.SetActive(false);
            }

            //Удар
            if (CnControls.CnInputManager.GetButtonDown("Udar") && !vvode && !onWall)
            {
                // Attacks are blocked during the rolls on layer 1 and Stealth Assassination on
                // layer 11. curentState is the base-layer snapshot from FixedUpdate.
                AnimatorStateInfo curentState9 = animator.GetCurrentAnimatorStateInfo(1);
                AnimatorStateInfo curentState91 = animator.GetCurrentAnimatorStateInfo(1);
                AnimatorStateInfo curentState10 = animator.GetCurrentAnimatorStateInfo(11);
                if (!curentState9.IsName("rolling2") && !curentState91.IsName("Unarmed-Roll-Backward") && !curentState10.IsName("Stealth Assassination"))
                {
                    // Unarmed while moving, crouched or riding plays Attack; unarmed while
                    // standing in Idle or Run and not riding plays Prostud; armed plays
                    // AttackMechom. Each choice clears zah, which drops any guard.
                    if (oruj == 0 && !curentState10.IsName("JogJump_ToLeft_1") && dvig == 1 || oruj == 0 && !curentState10.IsName("JogJump_ToLeft_1") && dvig == 0 && curentState.IsName("Crouch") || oruj == 0 && !curentState10.IsName("JogJump_ToLeft_1") && dvig == 0 && horse)
                    {
                        zah = 0;
                        Anim("Attack", true, false, false, false, 0);
                    }
                    if (dvig == 0 && oruj == 0 && !curentState10.IsName("JogJump_ToLeft_1") && !curentState.IsName("jump") && !horse && curentState.IsName("Idle") || dvig == 0 && oruj == 0 && !curentState10.IsName("JogJump_ToLeft_1") && !curentState.IsName("jump") && !horse && curentState.IsName("Run"))
                    {
                        zah = 0;
                        Anim("Prostud", true, false, false, false, 0);
                    }
                    if (oruj == 1 && !curentState10.IsName("JogJump_ToLeft_1"))
                    {
                        zah = 0;
                        Anim("AttackMechom", true, false, false, false, 0);
                    }
                }

            }

            // While moving or crouched, any punch state on layer 5 sets the Attack trigger again
            // on every frame it plays.
            if (dvig == 1 || curentState.IsName("Crouch"))
            {
                AnimatorStateInfo curentState8 = animator.GetCurrentAnimatorStateInfo(5);
                if (curentState8.IsName("Punching") || curentState8.IsName("Hook Punch") || curentState8.IsName("Cross Punch"))
                {
                    Anim("Attack", true, false, false, false, 0);
                    zah = 0;
                }
            }

            //Рывок
            if (CnControls.CnInputManager.GetButtonDown("Mohud") && !vvode && !onWall)
            {
                // Mohud needs 0.5 stamina, an enabled animator (so not during the ragdoll) and no
                // riding. Spending the stamina also restarts the regeneration countdown.
                AnimatorStateInfo curentStatemuh = animator.GetCurrentAnimatorStateInfo(11);

                if (!curentStatemuh.IsName("JogJump_ToLeft_1") && !horse && animator.enabled && Vinos >= 0.5f)
                {
                    Anim("MohUd", true, false, false, false, 0);
                    Vinos -= 0.5f;
                    vinost = 1;
                }
            }

            //Откат (кувырокм)

            if (CnControls.CnInputManager.GetButtonDown("Otprig") && Vinos >= 0.3f && !vvode && !onWall)
            {
                // Otprig costs 0.3 stamina and restores the standing controller shape. It sets da,
                // so a crouch after the roll shrinks the controller 1.2 s later.
                AnimatorStateInfo curentState28 = animator.GetCurrentAnimatorStateInfo(11);

                if (!curentState28.IsName("JogJump_ToLeft_1") && !horse && animator.enabled)
                {
                    Anim("Uklon", true, false, false, false, 0);
                    Vinos -= 0.3f;
                    da = true;
                    cc.center = new Vector3(0, 1.1f, 0);
                    cc.height = 1.7f;
                }
            }

            //Защита

            if (CnControls.CnInputManager.GetButtonDown("Zahit") && !vvode && !onWall)
            {
                // Zahit toggles the guard. From 0 it enters Defend (zah 1) when unarmed or Defend1
                // (zah 2) when armed; from any guard it plays Idles and returns to 0.
                AnimatorStateInfo curentState12 = animator.GetCurrentAnimatorStateInfo(11);
                if (!curentState12.IsName("JogJump_ToLeft_1"))
                {
                    if (zah == 0)
                    {
                        if (oruj == 0)
                        {
                            Anim("Defend", true, false, false, false, 0);

                            zah = 1;

                        }
                        else
                        {
                            Anim("Defend1", true, false, false, false, 0);
                            zah = 2;
                        }
                    }
                    else
                    {
                        Anim("Idles", true, false, false, false, 0);
                        zah = 0;
                    }
                }
            }

            //Ускорение

            if (CnControls.CnInputManager.GetButtonDown("Uskoren") && !vvode && !onWall && !horse)
            {
                // Toggling run always restores the standing shape. It switches to Run when uskor
                // is 0 or the base layer is not in Run, and back to Idle otherwise.
                prisel = 0;
                cc.height = 1.7f;
                cc.radius = 0.3f;
                cc.center = new Vector3(0, 1.1f, 0);

                if (uskor == 0 || !curentState.IsName("Run"))
                {
                    Anim("Run", true, false, false, false, 0);
                    uskor = 1;
                }
                else
                {
                    Anim("Idle", true, false, false, false, 0);
                    uskor = 0;
                }
            }

            // uskor follows the Run state whenever the character is not hanging, so states the
            // animator enters by itself still update it.
            if (curentState.IsName("Run") && uskor == 0 && !onWall)
            {
                uskor = 1;
            }

            if (!curentState.IsName("Run") && uskor == 1 && !onWall)
            {
                uskor = 0;
            }

            //Присел

            if (curentState.IsName("Crouch") && prisel == 0 && !onWall)
            {
                // prisel follows the Crouch state in the same way as uskor follows Run.
                prisel = 1;
            }

            if (!curentState.IsName("Crouch") && prisel == 1 && !onWall)
            {
                prisel = 0;
            }

            // Counts down the cooldown between running slides.
            if (podkat >= 0)
            {
                podkat -= Time.deltaTime;
            }

            // Child 10 of the player transform is shown exactly while crouched. Reordering the
            // children changes which object this toggles.
            if (prisel == 1 && !mytransform.GetChild(10).gameObject.activeInHierarchy)
            {
                mytransform.GetChild(10).gameObject.SetActive(true);
            }
            if (prisel == 0 && mytransform.GetChild(10).gameObject.activeInHierarchy)
            {
                mytransform.GetChild(10).gameObject.SetActive(false);
            }

            //Перепрыг

            if (CnControls.CnInputManager.GetButtonDown("Crouch") && !vvode && !horse)
            {

                // Crouch while hanging with a rail below (prignutmoj false) starts climbing down:
                // Climb goes off, Climsl on, and any guard is dropped. This is refused during
                // ng_Wall_Finishll_Finish.
                if (onWall && !prignutmoj && !slezaet && !curentState.IsName("ng_Wall_Finishll_Finish"))
                {
                    Anim("Climb", false, true, false, false, 0);
                    colMove = col;
                    onWall = true;
                    feet.enabled = false;
                    if (zah != 0)
                    {
                        Anim("Idles", true, false, false, false, 0);
                        zah = 0;
                    }
                    Anim("Climsl", false, true, true, false, 0);
                    slezaet = true;

                    if (!isJump)
                    {


                        // Picks the rail with the lowest top bound.
                        for (int i = 0; i < poruchen.Count; i++)
                        {
                            if (col == null)
                            {
                                col = poruchen[i];
                            }
                            else
                            {
                                if (poruchen[i].bounds.max.y < col.bounds.max.y)
                                {
                                    col = poruchen[i];
                                }
                            }
                        }

                        if (col != null)
                        {
                            // The move happens only in Jump_place_ALL. The controller turns off
                            // and isJump starts the descent easing.
                            if (curentState.IsName("Jump_place_ALL"))
                            {

                                colMove = col;
                                newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.9f, col.bounds.max.z * 0.2f);
                                isJump = true;
                                cc.enabled = false;

                                if (onWall)
                                {
                                    // When the rail is no more than 1 m above the feet, Padpr
                                    // plays and the root steps 1 m back along −z for Poruz rails
                                    // or −x for Porux rails before easing.
                                    if (colMove.transform.position.y <= mytransform.position.y + 1)
                                    {
                                        Anim("Padpr", true, false, false, false, 0);

                                        if (col.name == "Poruz+")
                                        {
                                            mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1);
                                        }

                                        if (col.name == "Porux+")
                                        {
                                            mytransform.position = new Vector3(mytransform.position.x - 1, mytransform.position.y, mytransform.position.z);
                                        }

                                        if (col.name == "Poruz+f")
                                        {
                                            mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1);
                                        }

                                        if (col.name == "Porux+f")
                                        {
                                            mytransform.position = new Vector3(mytransform.position.x - 1, mytransform.position.y, mytransform.position.z);
                                        }
                                    }
                                }

                                // When the rail is more than 1 m above, the descent is cancelled
                                // and every climb flag and rail reference resets, as in Otpuskruk
                                // but without the ragdoll.
                                if (colMove.transform.position.y > mytransform.position.y + 1)
                                {
                                    Anim("Climsl", false, true, false, false, 0);
                                    prisel = 0;
                                    cc.height = 1.7f;
                                    cc.radius = 0.3f;
                                    cc.center = new Vector3(0, 1.1f, 0);
                                    zah = 0;
                                    uskor = 0;

                                    onWall = false;
                                    isJump = false;
                                    cc.enabled = true;
                                    prignutmoj = true;
                                    prisestmoj = true;
                                    col = null;
                                    colMove = null;

                                    slezaet = false;
                                }
                            }
                        }
                    }
                }
                else if (prisestmoj && !slezaet)
                {
                    //Присест/встать
                    if ((prisel == 0 && !curentState.IsName("RunSlide_ToRight_1")) || (prisel == 0 && !curentState.IsName("Crouch") && !curentState.IsName("RunSlide_ToRight_1")))
                    {
                        // Crouch toggle: when not crouched and not sliding, the character
                        // crouches. A press while running and moving after the cooldown plays
                        // Crouchs and rearms podkat at 0.3 s. The controller shrinks to radius
                        // 0.5, height 1 and center 0.6395.
                        prisel = 1;
                        //Раз
                        if (uskor == 0 || (uskor == 1 && dvig == 0 && podkat <= 0))
                        {
                            Anim("Crouch", true, false, false, false, 0);
                        }
                        //два
                        if (uskor == 1 && dvig == 1 && podkat <= 0)
                        {
                            Anim("Crouchs", true, false, false, false, 0);
                            podkat = 0.3f;
                        }
                        cc.radius = 0.5f;
                        cc.center = new Vector3(0, 0.6395f, 0);
                        cc.height = 1;
                    }
                    else
                    {
                        // Standing up happens only from the Crouch state and restores the standing
                        // shape.
                        if (!curentState.IsName("RunSlide_ToRight_1") && curentState.IsName("Crouch"))
                        {
                            prisel = 0;
                            Anim("Idle", true, false, false, false, 0);
                            cc.radius = 0.3f;
                            cc.center = new Vector3(0, 1.1f, 0);
                            cc.height = 1.7f;
                        }
                    }
                    // Any crouch press stops running and drops the guard.
                    uskor = 0;
                    if (zah != 0)
                    {
                        zah = 0;

                        Anim("Idles", true, false, false, false, 0);
                    }
                }
                else if (!onWall)
                {
                    // On the ground with a rail above (prisestmoj false), Crouch grabs the lowest
                    // rail from below. prev marks this kind of grab, so the descent easing uses
                    // the slower rate.
                    for (int i = 0; i < poruchen.Count; i++)
                    {
                        if (col == null)
                        {
                            col = poruchen[i];
                        }
                        else
                        {
                            if (poruchen[i].bounds.max.y < col.bounds.max.y)
                            {
                                col = poruchen[i];
                            }
                        }
                    }

                    if (col != null && !curentState.IsName("ng_Wall_Finishll_Finish"))
                    {
                        colMove = col;
                        onWall = true;
                        prev = true;
                        feet.enabled = false;
                        if (zah != 0)
                        {
                            Anim("Idles", true, false, false, false, 0);
                            zah = 0;
                        }
                        Anim("Climsl", false, true, true, false, 0);
                        slezaet = true;
                        isJump = true;
                    }
                }
                else if (slezaet && !isJump)
                {

                    // Crouch while descending and not already easing repeats the lowest-rail
                    // choice and the Jump_place_ALL step from the hanging case.
                    for (int i = 0; i < poruchen.Count; i++)
                    {
                        if (col == null)
                        {
                            col = poruchen[i];
                        }
                        else
                        {
                            if (poruchen[i].bounds.max.y < col.bounds.max.y)
                            {
                                col = poruchen[i];
                            }
                        }
                    }

                    if (col != null)
                    {
                        if (curentState.IsName("Jump_place_ALL"))
                        {

                            colMove = col;
                            newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.9f, col.bounds.max.z * 0.2f);
                            isJump = true;
                            cc.enabled = false;

                            if (onWall)
                            {
                                if (colMove.transform.position.y <= mytransform.position.y + 1)
                                {
                                    Anim("Padpr", true, false, false, false, 0);

                                    if (col.name == "Poruz+")
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1);
                                    }

                                    if (col.name == "Porux+")
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x - 1, mytransform.position.y, mytransform.position.z);
                                    }

                                    if (col.name == "Poruz+f")
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1);
                                    }

                                    if (col.name == "Porux+f")
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x - 1, mytransform.position.y, mytransform.position.z);
                                    }
                                }
                            }

                            if (colMove.transform.position.y > mytransform.position.y + 1)
                            {
                                Anim("Climsl", false, true, false, false, 0);
                                prisel = 0;
                                cc.height = 1.7f;
                                cc.radius = 0.3f;
                                cc.center = new Vector3(0, 1.1f, 0);
                                zah = 0;
                                uskor = 0;

                                onWall = false;
                                isJump = false;
                                cc.enabled = true;
                                prignutmoj = true;
                                prisestmoj = true;
                                col = null;
                                colMove = null;

                                slezaet = false;

                            }
                        }
                    }

                }
            }

            //Quit

            if (CnControls.CnInputManager.GetButtonDown("Quitvm"))
            {
                // Quitvm only shows the Loading object.
                Loading.SetActive(true);
            }

            //Сброс лошади

            AnimatorStateInfo curentState13 = animator.GetCurrentAnimatorStateInfo(3);
            // Sbros is triggered on every frame that layer 3 is still in Loshad after riding
            // ended.
            if (curentState13.IsName("Loshad") && !horse)
            {
                Anim("Sbros", true, false, false, false, 0);
            }

            //Доставание и убирание меча

            if (dmech)
            {
                // Draw sequence: 0.8 s after DostMech the sword appears on every copy, Mechis
                // fires and audio[9] plays.
                dmechs -= Time.deltaTime;
                if (dmechs <= 0)
                {
                    dmechs = 0.8f;
                    dmech = false;
                    mechi.SetActive(true);
                    CmdThings(mechi, true);
                    RpcThings(mechi, true);
                    Anim("Mechis", true, false, false, false, 0);
                    source.PlayOneShot(audio[9], 0.3f);
                }
            }

            if (umech)
            {
                // Sheath sequence: audio[10] plays once with 0.1 s left (proig guards it), then
                // after 1.1 s the sword hides everywhere and Unmech fires.
                umechs -= Time.deltaTime;
                if (umechs <= 0.1f && !proig)
                {
                    source.PlayOneShot(audio[10], 0.3f);
                    proig = true;
                }
                if (umechs <= 0)
                {
                    umechs = 1.1f;
                    umech = false;
                    mechi.SetActive(false);
                    CmdThings(mechi, false);
                    RpcThings(mechi, false);
                    Anim("Unmech", true, false, false, false, 0);
                    proig = false;
                }
            }

            // Layer 8 holds the sword draw and sheath states and layer 9 the torch and bow states.
            // Both gate the weapon buttons, so a press during a transition is ignored.
            AnimatorStateInfo curentState19 = animator.GetCurrentAnimatorStateInfo(8);
            AnimatorStateInfo curentState20 = animator.GetCurrentAnimatorStateInfo(9);

            if (CnControls.CnInputManager.GetButtonDown("Gun1") && !curentState19.IsName("Withdrawing Sword") && !curentState19.IsName("Sheathing Sword") && mech == 1 && !Vibub.activeInHierarchy && !umech & oruj == 0 && oruj != 1)
            {
                // Draw requires the sword to be owned (mech 1), no open selection panel, no sheath
                // in progress and nothing drawn. The model appears later through dmech.
                oruj = 1;
                dmech = true;
                zah = 0;
                Anim("DostMech", true, false, false, false, 0);
                mechicube.SetActive(false);
            }

            if (CnControls.CnInputManager.GetButtonDown("Gun1") && !curentState19.IsName("Withdrawing Sword") && !curentState19.IsName("Sheathing Sword") && oruj == 1 && Vibub.activeInHierarchy)
            {
                // Gun1 with the panel open sheathes the sword and restores the buttons. otkriv1
                // then waits 0.2 s with time running in single player, pauses again and shows
                // Selektor in place of Vibub.
                umech = true;
                zah = 0;
                Anim("UberMech", true, false, false, false, 0);

                otkrivs = 0.2f;
                otkriv1 = true;

                if (!mp)
                {
                    Time.timeScale = 1;
                }

                knopka1.SetActive(true);
                knopka2.SetActive(true);
                knopka3.SetActive(true);
                knopka4.SetActive(true);
                knopka5.SetActive(true);
                knopka6.SetActive(true);
                knopka7.SetActive(true);
                knopka8.SetActive(true);
                knopka9.SetActive(true);
                knopka10.SetActive(true);
                knopka11.SetActive(true);
                knopka12.SetActive(true);
                knopka13.SetActive(true);
                knopka14.SetActive(true);
                knpks[0].SetActive(true);

                oruj = 0;
            }

            //Колесо

            if (CnControls.CnInputManager.GetButtonDown("Gun2") && !curentState19.IsName("Withdrawing Sword") && !curentState19.IsName("Sheathing Sword") && !curentState20.IsName("Unarmed Equip Torch 01") && !curentState20.IsName("Standing Disarm Bow") && oruj == 1 && fvz == 1)
            {

                // Gun2 while armed with the torch out hides all buttons; after otkriv's 0.2 s,
                // single player pauses and Vibub opens. timeScale is set to 1 first because at 0
                // deltaTime stays 0 and the countdown would never end.
                otkrivs = 0.2f;
                otkriv = true;

                if (!mp)
                {
                    Time.timeScale = 1;
                }

                knopka1.SetActive(false);
                knopka2.SetActive(false);
                knopka3.SetActive(false);
                knopka4.SetActive(false);
                knopka5.SetActive(false);
                knopka6.SetActive(false);
                knopka7.SetActive(false);
                knopka8.SetActive(false);
                knopka9.SetActive(false);
                knopka10.SetActive(false);
                knopka11.SetActive(false);
                knopka12.SetActive(false);
                knopka13.SetActive(false);
                knopka14.SetActive(false);
                knpks[0].SetActive(false);
                Selektor.SetActive(false);

            }

            //Сброс оружия
            if (CnControls.CnInputManager.GetButtonDown("Gun2") && fvz == 1 && oruj == 0 && !curentState20.IsName("Unarmed Equip Torch 01"))
            {
                // Gun2 while unarmed with the torch out starts the put-away. The three Gun2
                // handlers run in order in one frame. This one sets fvz to 0, and the sheath
                // handler below stays off only because oruj is already 0.
                fvz = 0;
                Anim("Torch", false, true, false, false, 0);
                Anim("Utorch", true, false, false, false, 0);
                utor = true;
            }

            //Убрать меч

            if (CnControls.CnInputManager.GetButtonDown("Gun2") && oruj != 0 && fvz == 0 && !curentState19.IsName("Withdrawing Sword"))
            {
                // Gun2 while armed without the torch sheathes. oruj is zeroed even when it held a
                // value other than 1.
                if (oruj == 1)
                {
                    umech = true;
                    zah = 0;
                    Anim("UberMech", true, false, false, false, 0);
                }
                oruj = 0;
            }

            if (otkriv)
            {
                // After 0.2 s, single player pauses and Vibub replaces Selektor.
                otkrivs -= Time.deltaTime;
                if (otkrivs <= 0)
                {
                    otkriv = false;
                    if (!mp)
                    {
                        Time.timeScale = 0;
                    }
                    Selektor.SetActive(false);
                    Vibub.SetActive(true);
                }
            }

            // Delayed panel close: single player pauses again and Selektor returns in place of
            // Vibub.
            if (otkriv1)
            {
                otkrivs -= Time.deltaTime;
                if (otkrivs <= 0)
                {
                    otkriv1 = false;
                    if (!mp)
                    {
                        Time.timeScale = 0;
                    }
                    Selektor.SetActive(true);
                    Vibub.SetActive(false);
                }
            }

            //Сброс факела

            if (utor)
            {
                // Torch put-away: the effect hides 0.1 s in (0.4 s left) and is re-sent every
                // frame until the end. At 0.5 s the torch hides and audio[12] plays.
                utors -= Time.deltaTime;
                if (utors <= 0.4f)
                {
                    eff.SetActive(false);
                    CmdThings(eff, false);
                    RpcThings(eff, false);
                }
                if (utors <= 0)
                {
                    utors = 0.5f;
                    utor = false;
                    source.PlayOneShot(audio[12], 0.3f);
                    torch.SetActive(false);
                    CmdThings(torch, false);
                    RpcThings(torch, false);

                }
            }

            //Достать факел

            if (dostav)
            {
                // Torch take-out over 1.5 s: audio[12] plays once at 0.9 s, the torch is shown
                // from 1.0 s (re-sent every frame), and the effect is shown at 1.5 s.
                timfak -= Time.deltaTime;
                if (timfak <= 0.6f && !sr)
                {
                    source.PlayOneShot(audio[12], 0.3f);
                    sr = true;
                }
                if (timfak <= 0.5f)
                {
                    torch.SetActive(true);
                    CmdThings(torch, true);
                    RpcThings(torch, true);
                }
                if (timfak <= 0)
                {
                    timfak = 1.5f;
                    dostav = false;
                    eff.SetActive(true);
                    sr = false;
                    CmdThings(eff, true);
                    RpcThings(eff, true);
                }
            }

            //Факела

            if (CnControls.CnInputManager.GetButtonDown("Torch") && !curentState20.IsName("Unarmed Equip Torch 01") && !curentState20.IsName("Standing Disarm Bow"))
            {
                // Take-out needs a torch (fakel 1), none out and no selection panel open. Put-away
                // with button restore happens only while the panel is open, so one press never
                // does both.
                if (fakel == 1 && fvz == 0 && !Vibub.activeInHierarchy)
                {
                    fvz = 1;
                    Anim("Torch", false, true, true, false, 0);
                    eff.SetActive(false);
                    dostav = true;
                }

                if (fvz == 1 && Vibub.activeInHierarchy)
                {
                    fvz = 0;
                    Anim("Torch", false, true, false, false, 0);
                    Anim("Utorch", true, false, false, false, 0);
                    utor = true;

                    otkrivs = 0.2f;
                    otkriv1 = true;

                    if (!mp)
                    {
                        Time.timeScale = 1;
                    }

                    knopka1.SetActive(true);
                    knopka2.SetActive(true);
                    knopka3.SetActive(true);
                    knopka4.SetActive(true);
                    knopka5.SetActive(true);
                    knopka6.SetActive(true);
                    knopka7.SetActive(true);
                    knopka8.SetActive(true);
                    knopka9.SetActive(true);
                    knopka10.SetActive(true);
                    knopka11.SetActive(true);
                    knopka12.SetActive(true);
                    knopka13.SetActive(true);
                    knopka14.SetActive(true);
                    knpks[0].SetActive(true);
                }
            }

            //Перепрыг

            if (CnControls.CnInputManager.GetButtonDown("Jumping") && !vvode && !horse)
            {
                // Если на карнизе уже и нажата кнопка пробеле
                AnimatorStateInfo curentState0prig = animator.GetCurrentAnimatorStateInfo(0);
                // Jumping while descending a ledge switches to climbing up: Climsl goes off, Climb
                // on, any guard is dropped, and then the highest rail is chosen.
                if (onWall && slezaet && !curentState0prig.IsName("JumpIdleLandHard"))
                {
                    Anim("Climsl", false, true, false, false, 0);
                    onWall = true;
                    feet.enabled = false;
                    if (zah != 0)
                    {
                        Anim("Idles", true, false, false, false, 0);
                        zah = 0;
                    }
                    Anim("Climb", false, true, true, false, 0);
                    slezaet = false;

                    if (!isJump)
                    {


                        for (int i = 0; i < poruchen.Count; i++)
                        {
                            if (col == null)
                            {
                                col = poruchen[i];
                            }
                            else
                            {
                                // Picks the rail with the highest top bound, mirroring the
                                // climb-down choice.
                                if (poruchen[i].bounds.max.y > col.bounds.max.y)
                                {
                                    col = poruchen[i];
                                }
                            }
                        }

                        if (col != null)
                        {
                            if (curentState.IsName("Jump_place_ALL"))
                            {

                                colMove = col;
                                newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                                cc.enabled = false;
                                isJump = true;

                                // When the rail is 2 m or more above the feet, Pereprigs plays and
                                // isJump eases the character to the rail's hang point.
                                if (onWall)
                                {
                                    if (colMove.transform.position.y >= mytransform.position.y + 2)
                                    {
                                        Anim("Pereprigs", true, false, false, false, 0);
                                    }
                                }

                                // A rail less than 2 m up whose name ends in f lets the character
                                // pull up onto the top with ClimbFinish. This is refused during a
                                // hard landing or a wall finish.
                                if (colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Poruz+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet || colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Porux+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet)
                                {
                                    Anim("Climb", false, true, false, false, 0);
                                    Anim("ClimbFinish", true, false, false, false, 0);
                                    // Nudges the root 0.2 m toward its facing, using eight 45° yaw
                                    // sectors. Yaw 100° moves +x and yaw 200° moves −z.
                                    if (mytransform.eulerAngles.y >= 0 && mytransform.eulerAngles.y < 45)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                                    }

                                    if (mytransform.eulerAngles.y >= 45 && mytransform.eulerAngles.y < 90)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                    }

                                    if (mytransform.eulerAngles.y >= 90 && mytransform.eulerAngles.y < 135)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                                    }

                                    if (mytransform.eulerAngles.y >= 135 && mytransform.eulerAngles.y < 180)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                    }

                                    if (mytransform.eulerAngles.y >= 180 && mytransform.eulerAngles.y < 225)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                                    }

                                    if (mytransform.eulerAngles.y >= 225 && mytransform.eulerAngles.y < 270)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                    }

                                    if (mytransform.eulerAngles.y >= 270 && mytransform.eulerAngles.y < 315)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                                    }

                                    if (mytransform.eulerAngles.y >= 315 && mytransform.eulerAngles.y < 360)
                                    {
                                        mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                    }

                                    prisel = 0;
                                    // Ends the climb: zalz lifts the root 0.2 m after 1 s,
                                    // vremyapr re-enables the controller after 1.5 s, and every
                                    // climb flag and rail reference resets.
                                    zalz = true;
                                    zalaz = 1f;
                                    cc.height = 1.7f;
                                    cc.radius = 0.3f;
                                    cc.center = new Vector3(0, 1.1f, 0);
                                    zah = 0;
                                    uskor = 0;
                                    onWall = false;
                                    isJump = false;
                                    vremyapr = true;
                                    prignutmoj = true;
                                    prisestmoj = true;
                                    col = null;
                                    colMove = null;
                                    slezaet = false;

                                }
                            }
                        }

                    }
                }
                else
                {
                    // With no rail above, Jumping is a plain jump unless prig is set; in that case
                    // the vault block near the start of Update handles the press.
                    if (prignutmoj)
                    {
                        if (!prig)
                        {
                            if (dvig == 0)
                            {
                                prisel = 0;
                                cc.height = 1.7f;
                                cc.radius = 0.3f;
                                cc.center = new Vector3(0, 1.1f, 0);
                                zah = 0;
                                uskor = 0;
                                Anim("JumpIdle", true, false, false, false, 0);
                            }
                            if (dvig == 1)
                            {
                                Anim("JumpWalk", true, false, false, false, 0);
                            }
                        }
                    }
                    else
                    {

                        if (!isJump)
                        {

                            // Rail above, whether on the ground or hanging: the highest rail is
                            // chosen.
                            for (int i = 0; i < poruchen.Count; i++)
                            {
                                if (col == null)
                                {
                                    col = poruchen[i];
                                }
                                else
                                {
                                    if (poruchen[i].bounds.max.y > col.bounds.max.y)
                                    {
                                        col = poruchen[i];
                                    }
                                }
                            }

                            if (col != null)
                            {

                                // Line-of-sight ray from chest height toward the rail, as long as
                                // the distance from the feet to the rail. Its mask leaves some
                                // layers out.
                                int layer_maskup = -68366;
                                Ray ray = new Ray(mytransform.position + mytransform.up, col.transform.position - mytransform.position - mytransform.up);
                                RaycastHit outray;
                                float distance_to_col = Vector3.Distance(mytransform.position, col.transform.position);
                                if (Physics.Raycast(ray, out outray, distance_to_col, layer_maskup))
                                {
                                    // The grab happens only when the first collider hit is the
                                    // chosen rail itself and the character is not already hanging.
                                    if (outray.collider == col && !onWall)
                                    {
                                        colMove = col;
                                        newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                                        cc.enabled = false;
                                        isJump = true;

                                        // A low rail whose name ends in f is climbed straight onto
                                        // with ClimbFinish, and the climb state then resets as in
                                        // the hanging case.
                                        if (colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Poruz+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet || colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Porux+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet)
                                        {
                                            Anim("Climb", false, true, false, false, 0);
                                            Anim("ClimbFinish", true, false, false, false, 0);
                                            if (mytransform.rotation.y >= 0 && mytransform.rotation.y < 45)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                                            }

                                            if (mytransform.rotation.y >= 45 && mytransform.rotation.y < 90)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                            }

                                            if (mytransform.rotation.y >= 90 && mytransform.rotation.y < 135)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                                            }

                                            if (mytransform.rotation.y >= 135 && mytransform.rotation.y < 180)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                            }

                                            if (mytransform.rotation.y >= 180 && mytransform.rotation.y < 225)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                                            }

                                            if (mytransform.rotation.y >= 225 && mytransform.rotation.y < 270)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                            }

                                            if (mytransform.rotation.y >= 270 && mytransform.rotation.y < 315)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                                            }

                                            if (mytransform.rotation.y >= 315 && mytransform.rotation.y < 0)
                                            {
                                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                            }
                                            prisel = 0;
                                            zalz = true;
                                            zalaz = 1f;
                                            cc.height = 1.7f;
                                            cc.radius = 0.3f;
                                            cc.center = new Vector3(0, 1.1f, 0);
                                            zah = 0;
                                            uskor = 0;
                                            onWall = false;
                                            isJump = false;
                                            vremyapr = true;
                                            prignutmoj = true;
                                            prisestmoj = true;
                                            col = null;
                                            colMove = null;
                                            slezaet = false;
                                        }
                                        else
                                        {

                                            if (!onWall)
                                            {
                                                // Otherwise the character starts hanging: Climb is
                                                // set and isJump eases it to the hang point.
                                                onWall = true;
                                                feet.enabled = false;
                                                if (zah != 0)
                                                {
                                                    Anim("Idles", true, false, false, false, 0);
                                                    zah = 0;
                                                }
                                                Anim("Climb", false, true, true, false, 0);
                                                slezaet = false;
                                            }
                                        }


                                    }
                                    else
                                    {
                                       
                                        // When the ray hits something else first, the character
                                        // climbs to the chosen rail only if it is already hanging
                                        // in Jump_place_ALL, using the same Pereprigs and
                                        // ClimbFinish rules.
                                        if (onWall && curentState.IsName("Jump_place_ALL"))
                                        {
                                            colMove = col;
                                            newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                                            cc.enabled = false;
                                            isJump = true;

                                            if (onWall)
                                            {
                                                if (colMove.transform.position.y >= mytransform.position.y + 2)
                                                {
                                                    Anim("Pereprigs", true, false, false, false, 0);
                                                }
                                            }

                                            if (colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Poruz+f" && !slezaet || colMove.transform.position.y < mytransform.position.y + 2 && col.name == "Porux+f" && !slezaet)
                                            {
                                                Anim("Climb", false, true, false, false, 0);
                                                Anim("ClimbFinish", true, false, false, false, 0);
                                                if (mytransform.rotation.y >= 0 && mytransform.rotation.y < 45)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                                                }

                                                if (mytransform.rotation.y >= 45 && mytransform.rotation.y < 90)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                                }

                                                if (mytransform.rotation.y >= 90 && mytransform.rotation.y < 135)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                                                }

                                                if (mytransform.rotation.y >= 135 && mytransform.rotation.y < 180)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                                }

                                                if (mytransform.rotation.y >= 180 && mytransform.rotation.y < 225)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                                                }

                                                if (mytransform.rotation.y >= 225 && mytransform.rotation.y < 270)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                                }

                                                if (mytransform.rotation.y >= 270 && mytransform.rotation.y < 315)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                                                }

                                                if (mytransform.rotation.y >= 315 && mytransform.rotation.y < 0)
                                                {
                                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                                }

                                                prisel = 0;
                                                zalz = true;
                                                zalaz = 1f;
                                                cc.height = 1.7f;
                                                cc.radius = 0.3f;
                                                cc.center = new Vector3(0, 1.1f, 0);
                                                zah = 0;
                                                uskor = 0;
                                                onWall = false;
                                                isJump = false;
                                                vremyapr = true;
                                                prignutmoj = true;
                                                prisestmoj = true;
                                                col = null;
                                                colMove = null;
                                                slezaet = false;

                                            }
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }

            }

            //2 прыжок

            if (zalz)
            {
                // Second step of a climb finish: one second later the root rises 0.2 m.
                zalaz -= Time.deltaTime;

                if (zalaz <= 0)
                {
                    zalz = false;
                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y + 0.2f, mytransform.position.z);
                }
            }

            //Инвентарь КЛАССА

            if (Invent.activeInHierarchy)
            {
                // While the inventory is open, every list entry with id 35 or more moves to lists.
                // The i-- keeps the loop on the entry that slid into the freed index.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].id >= 35)
                    {
                        lists.Add(list[i]);
                        list.Remove(list[i]);
                        i--;
                    }
                }
            }

            //Инвентарь

            if (robinv)
            {
                // The open or close runs 0.1 s after the Portfel press, when ojs expires.
                ojs -= Time.deltaTime;
                if (ojs <= 0)
                {
                    ojs = 0.1f;
                    robinv = false;

                    if (vib == 0)
                    {

                        // Opening hides the touch buttons, shows every Kinv panel and the
                        // inventory, and pauses single player before the icons are built.
                        knopka1.SetActive(false);
                        knopka2.SetActive(false);
                        knopka3.SetActive(false);
                        knopka4.SetActive(false);
                        knopka5.SetActive(false);
                        knopka6.SetActive(false);
                        knopka7.SetActive(false);
                        knopka8.SetActive(false);
                        knopka9.SetActive(false);
                        knopka10.SetActive(false);
                        knopka11.SetActive(false);
                        knopka12.SetActive(false);
                        knopka13.SetActive(false);
                        knopka14.SetActive(false);
                        for (int i = 0; i < Kinv.Length; i++)
                        {
                            if (!Kinv[i].activeInHierarchy)
                            {
                                Kinv[i].SetActive(true);
                            }
                        }

                        Invent.SetActive(true);
                        for (int i = 0; i < knpks.Length; i++)
                        {
                            knpks[i].SetActive(false);
                        }

                        if (!mp)
                        {
                            Time.timeScale = 0;
                        }

                        int spisok = list.Count;

                        // One icon per list entry. An entry with id −1 goes to the slot at its
                        // list index, and ids up to 34 go to the slot with that number. bil stores
                        // the list index, and veh 1 items get the larger scale.
                        for (int i = 0; i < spisok; i++)
                        {
                            if (Invent.transform.GetChild(0).childCount >= i)
                            {
                                if (list[i].id != -1)
                                {
                                    if (list[i].id <= 34)
                                    {
                                        img = Instantiate(iconka);
                                        img.transform.SetParent(Invent.transform.GetChild(0).GetChild(list[i].id).transform);
                                        img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                        img.GetComponent<Opredpredm>().id = list[i].id;
                                        img.GetComponent<Opredpredm>().bil = i;
                                        img.GetComponent<Opredpredm>().yachn = true;
                                        img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                        img.GetComponent<Opredpredm>().player = gameObject;

                                        if (img.GetComponent<Opredpredm>().veh == 1)
                                        {
                                            img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                        }
                                    }
                                }
                                else
                                {
                                    img = Instantiate(iconka);
                                    img.transform.SetParent(Invent.transform.GetChild(0).GetChild(i).transform);
                                    img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                    img.GetComponent<Opredpredm>().id = i;
                                    img.GetComponent<Opredpredm>().bil = i;
                                    img.GetComponent<Opredpredm>().yachn = true;
                                    img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                    img.GetComponent<Opredpredm>().player = gameObject;

                                    if (img.GetComponent<Opredpredm>().veh == 1)
                                    {
                                        img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                    }
                                }

                                // Items in lists go to panel child 1 at slot id − 34, so id 35
                                // lands in slot 1.
                                if (lists.Count > i && lists[i].id >= 35)
                                {

                                    img = Instantiate(iconka);
                                    img.transform.SetParent(Invent.transform.GetChild(1).GetChild(lists[i].id - 34).transform);
                                    img.GetComponent<Image>().sprite = Resources.Load<Sprite>(lists[i].Icon);

                                    img.GetComponent<Opredpredm>().id = lists[i].id;
                                    img.GetComponent<Opredpredm>().bil = i;
                                    img.GetComponent<Opredpredm>().yachn = true;
                                    img.GetComponent<Opredpredm>().veh = lists[i].GetComponent<podobr_mech>().nomerobj;
                                    img.GetComponent<Opredpredm>().player = gameObject;

                                    if (img.GetComponent<Opredpredm>().veh == 1)
                                    {
                                        img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                    }
                                }
                            }
                        }
                    }

                    if (vib == 1)
                    {
                        // Closing hides the inventory, restores the buttons, clears the selection
                        // and destroys every icon. The Panelka child in panel 0 and slot 0 of
                        // panel 1 are skipped.
                        Invent.SetActive(false);
                        knopka1.SetActive(true);
                        knopka2.SetActive(true);
                        knopka3.SetActive(true);
                        knopka4.SetActive(true);
                        knopka5.SetActive(true);
                        knopka6.SetActive(true);
                        knopka7.SetActive(true);
                        knopka8.SetActive(true);
                        knopka9.SetActive(true);
                        knopka10.SetActive(true);
                        knopka11.SetActive(true);
                        knopka12.SetActive(true);
                        knopka13.SetActive(true);
                        knopka14.SetActive(true);
                        for (int i = 0; i < Kinv.Length; i++)
                        {
                            if (Kinv[i].activeInHierarchy)
                            {
                                Kinv[i].SetActive(false);
                            }
                        }
                        vibrch = -1;
                        vibrchs = -1;
                        for (int i = 0; i < knpks.Length; i++)
                        {
                            knpks[i].SetActive(true);
                        }

                        for (int i = 0; i < Invent.transform.GetChild(0).childCount; i++)
                        {
                            if (Invent.transform.GetChild(0).GetChild(i).transform.childCount > 0 && Invent.transform.GetChild(0).GetChild(i).name != "Panelka")
                            {
                                Destroy(Invent.transform.GetChild(0).GetChild(i).transform.GetChild(0).gameObject);
                            }
                        }

                        for (int i = 1; i < Invent.transform.GetChild(1).childCount; i++)
                        {
                            if (Invent.transform.GetChild(1).GetChild(i).transform.childCount > 0)
                            {
                                Destroy(Invent.transform.GetChild(1).GetChild(i).transform.GetChild(0).gameObject);
                            }
                        }
                    }
                    vib = -1;
                }
            }
            //Инвентарь

            if (CnControls.CnInputManager.GetButtonDown("Udal"))
            {
                // Drop from panel 0: the prefab named by the item is loaded from Resources and
                // spawned at the player, and its grandchild's podobr_mech is pointed back at this
                // player and at mechi. The icon and the list entry are removed, then panel 0 is
                // rebuilt so bil matches the shortened list.
                if (vibrch != -1 && vibrchs < 35)
                {
                    GameObject gmnew = Instantiate(Resources.Load<GameObject>(list[vibrch].Prefab));
                    gmnew.transform.position = transform.position;
                    GameObject foirj = gmnew.transform.GetChild(0).transform.GetChild(0).gameObject;
                    foirj.GetComponent<podobr_mech>().player = gameObject;
                    foirj.GetComponent<podobr_mech>().objec = mechi;
                    Destroy(Invent.transform.GetChild(0).GetChild(vibrchs).transform.GetChild(0).gameObject);
                    list.Remove(list[vibrch]);
                    vibrch = -1;
                    vibrchs = -1;

                    for (int i = 0; i < Invent.transform.GetChild(0).childCount; i++)
                    {
                        if (Invent.transform.GetChild(0).GetChild(i).transform.childCount > 0 && Invent.transform.GetChild(0).GetChild(i).name != "Panelka")
                        {
                            Destroy(Invent.transform.GetChild(0).GetChild(i).transform.GetChild(0).gameObject);
                        }
                    }

                    int spisok = list.Count;

                    for (int i = 0; i < spisok; i++)
                    {
                        if (Invent.transform.GetChild(0).childCount >= i)
                        {
                            if (list[i].id != -1)
                            {
                                img = Instantiate(iconka);
                                img.transform.SetParent(Invent.transform.GetChild(0).GetChild(list[i].id).transform);
                                img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                img.GetComponent<Opredpredm>().id = list[i].id;
                                img.GetComponent<Opredpredm>().bil = i;
                                img.GetComponent<Opredpredm>().yachn = true;
                                img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                img.GetComponent<Opredpredm>().player = gameObject;

                                if (img.GetComponent<Opredpredm>().veh == 1)
                                {
                                    img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                }
                            }
                            else
                            {
                                img = Instantiate(iconka);
                                img.transform.SetParent(Invent.transform.GetChild(0).GetChild(i).transform);
                                img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                img.GetComponent<Opredpredm>().id = i;
                                img.GetComponent<Opredpredm>().bil = i;
                                img.GetComponent<Opredpredm>().yachn = true;
                                img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                img.GetComponent<Opredpredm>().player = gameObject;

                                if (img.GetComponent<Opredpredm>().veh == 1)
                                {
                                    img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                }
                            }
                        }
                    }

                }

                // Drop from lists: the same spawn as above, with vibr recording the slot id, after
                // which panel 0 is rebuilt.
                if (vibrch != -1 && vibrchs >= 35)
                {
                    GameObject gmnew = Instantiate(Resources.Load<GameObject>(lists[vibrch].Prefab));
                    gmnew.transform.position = transform.position;
                    GameObject foirj = gmnew.transform.GetChild(0).transform.GetChild(0).gameObject;
                    foirj.GetComponent<podobr_mech>().player = gameObject;
                    foirj.GetComponent<podobr_mech>().objec = mechi;
                    vibr = vibrchs;

                    lists.Remove(lists[vibrch]);
                    vibrch = -1;
                    vibrchs = -1;

                    for (int i = 0; i < Invent.transform.GetChild(0).childCount; i++)
                    {
                        if (Invent.transform.GetChild(0).GetChild(i).transform.childCount > 0 && Invent.transform.GetChild(0).GetChild(i).name != "Panelka")
                        {
                            Destroy(Invent.transform.GetChild(0).GetChild(i).transform.GetChild(0).gameObject);
                        }
                    }

                    int spisok = list.Count;

                    for (int i = 0; i < spisok; i++)
                    {
                        if (Invent.transform.GetChild(0).childCount >= i)
                        {
                            if (list[i].id != -1)
                            {
                                img = Instantiate(iconka);
                                img.transform.SetParent(Invent.transform.GetChild(0).GetChild(list[i].id).transform);
                                img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                img.GetComponent<Opredpredm>().id = list[i].id;
                                img.GetComponent<Opredpredm>().bil = i;
                                img.GetComponent<Opredpredm>().yachn = true;
                                img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                img.GetComponent<Opredpredm>().player = gameObject;

                                if (img.GetComponent<Opredpredm>().veh == 1)
                                {
                                    img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                }
                            }
                            else
                            {
                                img = Instantiate(iconka);
                                img.transform.SetParent(Invent.transform.GetChild(0).GetChild(i).transform);
                                img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);

                                img.GetComponent<Opredpredm>().id = i;
                                img.GetComponent<Opredpredm>().bil = i;
                                img.GetComponent<Opredpredm>().yachn = true;
                                img.GetComponent<Opredpredm>().veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                img.GetComponent<Opredpredm>().player = gameObject;

                                if (img.GetComponent<Opredpredm>().veh == 1)
                                {
                                    img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                }
                            }
                        }
                    }
                }
            }

            // Надо нажать

            if (CnControls.CnInputManager.GetButtonDown("Portfel"))
            {
                // ojid makes one press act once: opening sets it, so the close check right after
                // is skipped, and it is cleared at the end for the next press. vib picks the
                // action that robinv runs 0.1 s later.
                if (!otkril && !ojid)
                {
                    ojid = true;
                    otkril = true;
                    robinv = true;
                    vib = 0;
                }
                
                if (otkril && !ojid)
                {
                    ojid = true;
                    if (!mp)
                    {
                        Time.timeScale = 1;
                    }
                    otkril = false;
                    robinv = true;
                    vib = 1;
                }
                ojid = false;
            }

            //Подбор

            if (CnControls.CnInputManager.GetButtonDown("Podbor") && upod)
            {

                // The pickup needs a clear path: a ray from the feet toward the item on this mask
                // must hit one of the listed tags first.
                float dist = Vector3.Distance(upds.transform.position, mytransform.position);

                int layer_mask_prepyt = 96000;

                if (Physics.Raycast(mytransform.position, upds.transform.position - mytransform.position, out hit, dist, layer_mask_prepyt))
                {

                    // If the first collider hit has any other tag, nothing is picked up and upod
                    // stays set for another try.
                    if (hit.collider.tag == "Podorojnik" || hit.collider.tag == "Player" || hit.collider.tag == "Krov" || hit.collider.tag == "Water" || hit.collider.tag == "Leviy" || hit.collider.tag == "DCT" || hit.collider.tag == "Zonavih" || hit.collider.tag == "Sand" || hit.collider.tag == "Ruka" || hit.collider.tag == "Rukaprikrep" || hit.collider.tag == "Water1" || hit.collider.tag == "Grass")
                    {

                        cc.height = 1.7f;
                        cc.radius = 0.3f;
                        cc.center = new Vector3(0, 1.1f, 0);
                        // Adds one healing charge and marks the item collected through
                        // Podorojnik.sobrin. The Pick up animation plays only for items less than
                        // 0.7 m above the feet and when not crouched.
                        HPpod += 1;
                        kolvopod.text = "" + HPpod;
                        upod = false;

                        if (upds.transform.position.y - mytransform.position.y < 0.7f && !curentState.IsName("Crouch"))
                        {
                            Anim("Pick up", true, false, false, false, 0);
                            uskor = 0;
                            prisel = 0;
                            zah = 0;
                        }

                        Soobschenie.SetActive(false);
                        upds.GetComponent<Podorojnik>().sobrin = true;
                    }
                }
            }

            if (otp)
            {
                // otp lasts 0.4 s after a dodge.
                otps -= Time.deltaTime;
                if (otps <= 0)
                {
                    otp = false;
                }
            }

            if (dvig == 1)
            {
                AnimatorStateInfo curentState9 = animator.GetCurrentAnimatorStateInfo(1);
                if (!curentState9.IsName("Unarmed-Roll-Backward") && !curentState9.IsName("Standing Dodge Backward") && !vvode && !onWall && !horse)
                {
                    // Dodge with viibr while moving: without running, or running with less than
                    // 0.5 stamina, plays the free perotpr; running with 0.5 or more plays otkats
                    // and costs 0.5. Both clear moveVector.
                    if (viibr && !otp && uskor == 0 || viibr && !otp && uskor == 1 && Vinos < 0.5f)
                    {
                        otp = true;
                        otps = 0.4f;
                        Anim("perotpr", true, false, false, false, 0);
                        moveVector = Vector3.zero;
                    }
                }
            }

            if (dvig == 1)
            {
                AnimatorStateInfo curentState9 = animator.GetCurrentAnimatorStateInfo(1);
                if (!curentState9.IsName("Unarmed-Roll-Backward") && !curentState9.IsName("Standing Dodge Backward") && !vvode && !onWall && !horse && viibr && !otp && uskor == 1 && Vinos >= 0.5f)
                {
                    Vinos -= 0.5f;
                    otp = true;
                    otps = 0.4f;
                    Anim("otkats", true, false, false, false, 0);
                    moveVector = Vector3.zero;
                }
            }

            // Огонь

            if (vogne && cc.enabled)
            {
                // Burning starts 1 s after entering a Death trigger. From then on the crackle
                // plays every 1 s and audio[3] every 19 s.
                ogniv -= Time.deltaTime;
                if (ogniv <= 0)
                {
                    gorit = true;

                    ogon -= Time.deltaTime;
                    ogon2 -= Time.deltaTime;

                    Fire.SetActive(true);

                    if (ogon <= 0)
                    {
                        ogon = 1f;
                        // Random.Range with int bounds excludes the upper one, so this call
                        // returns 4.
                        source.PlayOneShot(audio[Random.Range(4, 5)], 0.5f);
                    }
                    if (ogon2 <= 0)
                    {
                        ogon2 = 19.0f;
                        source.PlayOneShot(audio[3], 0.25f);
                    }
                }
            }

            if (!vogne && gorit1 && gorit)
            {
                // Afterburn lasts up to 5 s after leaving the fire, or until vvode. It costs 0.1 ×
                // Level HP per second, so full health (equal to Level) lasts 10 s of burning at
                // any level.
                HP -= Time.deltaTime / 10 * Level;

                ogon -= Time.deltaTime;
                ogon2 -= Time.deltaTime;

                if (ogon <= 0)
                {
                    ogon = 1f;
                    source.PlayOneShot(audio[Random.Range(4, 5)], 0.5f);
                }
                if (ogon2 <= 0)
                {
                    ogon2 = 19.0f;
                    source.PlayOneShot(audio[3], 0.25f);
                }

                ogniv1 -= Time.deltaTime;
                if (ogniv1 <= 0 || vvode)
                {
                    Fire.SetActive(false);
                    gorit1 = false;
                    gorit = false;
                    source.Stop();
                    ogon = 1.0f;
                    ogon2 = 19.0f;
                }
            }

            // kulak is untagged only while layer 2 plays archerHorseGetOff.
            if (animator.GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
            {
                if (kulak.tag == "ud")
                {
                    kulak.tag = "Untagged";
                }
            }
            else
            {
                if (kulak.tag == "Untagged")
                {
                    kulak.tag = "ud";
                }
            }

            if (gorit && vogne)
            {
                // Standing in fire uses the same 0.1 × Level per second.
                HP -= Time.deltaTime / 10 * Level;
            }

            //ПОДОБРАТЬ МЕЧ

            if (sword && CnControls.CnInputManager.GetButtonDown("Podbor") && podborpredm)
            {
                // Sword pickup: Pickupdr plays for low items, then can is set on every podobr_mech
                // in things and the list is emptied, so all overlapped swords are handled by one
                // press.
                Soobschenie.SetActive(false);

                if (things[0].transform.position.y - mytransform.position.y < 0.7f && !curentState.IsName("Crouch"))
                {
                    uskor = 0;
                    prisel = 0;
                    zah = 0;
                    Anim("Pickupdr", true, false, false, false, 0);
                }

                cc.height = 1.7f;
                cc.radius = 0.3f;
                cc.center = new Vector3(0, 1.1f, 0);

                podborpredm = false;
                sword = false;

                for (int i = 0; i < things.Count; i++)
                {
                    things[i].GetComponent<podobr_mech>().can = true;
                }

                things.RemoveRange(0, things.Count);
            }

            //Вдоль карниза

            if (onWall)
            {
                // Hanging with no horizontal input eases the body to the hang pose: fl[4] and
                // fl[5] for Poruz rails, or the offsets 0.38 and 1.7 for Porux rails, at 5 ×
                // deltaTime. While a prev descent is active, its easing owns the position instead.
                if (moveVector.x == 0)
                {

                    if (!slezaet)
                    {
                        if(col.name == "Poruz+")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[5]), 5f * Time.deltaTime);
                        }

                        if(col.name == "Porux+")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.38f, colMove.transform.position.y - 1.7f, mytransform.position.z), 5f * Time.deltaTime);
                        }

                        if (col.name == "Poruz+f")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[5]), 5f * Time.deltaTime);
                        }

                        if (col.name == "Porux+f")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.38f, colMove.transform.position.y - 1.7f, mytransform.position.z), 5f * Time.deltaTime);
                        }
                    }

                    if (slezaet && !prev)
                    {

                        if (col.name == "Poruz+")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[5]), 5f * Time.deltaTime);
                        }

                        if (col.name == "Porux+")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.38f, colMove.transform.position.y - 1.7f, mytransform.position.z), 5f * Time.deltaTime);
                        }

                        if (col.name == "Poruz+f")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[5]), 5f * Time.deltaTime);
                        }

                        if (col.name == "Porux+f")
                        {
                            mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.38f, colMove.transform.position.y - 1.7f, mytransform.position.z), 5f * Time.deltaTime);
                        }



                    }

                    
                }


                x = Input.GetAxis("Horizontal");
                // Only the CnControls value is kept; the Input read above is overwritten.
                x = CnControls.CnInputManager.GetAxis("Horizontal");

                // mojn1 blocks left and mojn2 blocks right; pushing toward a blocked side zeroes
                // moveVector.
                if (!mojn1 && x < 0)
                {
                    moveVector = Vector3.zero;
                }
                if (!mojn2 && x > 0)
                {
                    moveVector = Vector3.zero;
                }

                if (mojn2 && x > 0 || !mojn1 && x > 0 && mojn2)
                {
                    // Allowed sideways movement eases the depth to the fl[6] offset, or the x
                    // offset to 0.28, at 10 × deltaTime.
                    moveVector.x = Input.GetAxis("Horizontal");
                    moveVector.x = CnControls.CnInputManager.GetAxis("Horizontal");

                    if (moveVector.x > 0)
                    {

                        if (!slezaet)
                        {
                            if(col.name == "Poruz+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }

                            if (col.name == "Poruz+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }
                        }

                        if (slezaet)
                        {
                            if(col.name == "Poruz+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }

                            if (col.name == "Poruz+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }


                    }

                    }
                }

                // Leftward movement mirrors the rightward case with the same targets.
                if (mojn1 && x < 0 || !mojn2 && x < 0 && mojn1)
                {

                    moveVector.x = Input.GetAxis("Horizontal");
                    moveVector.x = CnControls.CnInputManager.GetAxis("Horizontal");

                    if (moveVector.x < 0)
                    {

                        if (!slezaet)
                        {
                            if(col.name == "Poruz+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }

                            if (col.name == "Poruz+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }
                        }

                        if (slezaet)
                        {
                            if(col.name == "Poruz+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }

                            if (col.name == "Poruz+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[4], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[6]), 10f * Time.deltaTime);
                            }

                            if (col.name == "Porux+f")
                            {
                                mytransform.position = Vector3.Slerp(mytransform.position, new Vector3(colMove.transform.position.x - 0.28f, colMove.transform.position.y - 1.7f, mytransform.position.z), 10f * Time.deltaTime);
                            }

                        }
                    }
                }


            }

            if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward") && !otp)
            {
                // Free movement while hanging happens only when both sides are allowed; otherwise
                // the ledge code above owns moveVector.
                if (mojn2 && mojn1 && onWall)
                {
                    moveVector = Vector3.zero;
                    // proigr, set in FixedUpdate while running off an edge, blocks input unless
                    // riding, which clears it.
                    if (proigr && horse)
                    {
                        proigr = false;
                    }
                    if (!proigr)
                    {
                        moveVector.z = Input.GetAxis("Vertical");
                        moveVector.x = Input.GetAxis("Horizontal");

                        moveVector.x = CnControls.CnInputManager.GetAxis("Horizontal");
                        moveVector.z = CnControls.CnInputManager.GetAxis("Vertical");
                    }
                    // Turning needs an enabled controller, unpaused time, and otkl and povorotigr
                    // off. The Lerp at fixedDeltaTime × 12 covers 24% per frame with the default
                    // 0.02 s step; the current x component is kept and only y, z and w follow the
                    // target.
                    if (moveVector.x != 0 && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr || moveVector.z != 0 && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr)
                    {
                        if (!horse && !viibr)
                        {
                            moveVector = Cam.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            var rotationToMoving = Quaternion.LookRotation(moveVector);
                            mytransform.rotation = Quaternion.Lerp(mytransform.rotation, new Quaternion(mytransform.rotation.x, rotationToMoving.y, rotationToMoving.z, rotationToMoving.w), Time.fixedDeltaTime * 12);
                        }

                        // With viibr, the facing snaps straight to the camera-relative direction.
                        if (viibr)
                        {
                            moveVector = Cam.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            var rotationToMoving = Quaternion.LookRotation(moveVector);
                            mytransform.rotation = rotationToMoving;
                        }
                    }
                }
            }

            if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward") && !otp)
            {
                // Ground movement follows the same rules.
                if (!onWall)
                {

                    moveVector = Vector3.zero;
                    if (proigr && horse)
                    {
                        proigr = false;
                    }
                    if (!proigr)
                    {
                        moveVector.z = Input.GetAxis("Vertical");
                        moveVector.x = Input.GetAxis("Horizontal");

                        moveVector.x = CnControls.CnInputManager.GetAxis("Horizontal");
                        moveVector.z = CnControls.CnInputManager.GetAxis("Vertical");
                    }
                    if (moveVector.x != 0 && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr || moveVector.z != 0 && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr)
                    {
                        if (!horse)
                        {
                            // Turning also waits until both get-up states on layer 11 have
                            // finished.
                            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("getting_up") && !animator.GetCurrentAnimatorStateInfo(11).IsName("getup_A") && !viibr)
                            {
                                moveVector = Cam.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                                var rotationToMoving = Quaternion.LookRotation(moveVector);
                                mytransform.rotation = Quaternion.Lerp(mytransform.rotation, new Quaternion(mytransform.rotation.x, rotationToMoving.y, rotationToMoving.z, rotationToMoving.w), Time.fixedDeltaTime * 12);
                            }
                        }

                        if (viibr)
                        {
                            moveVector = Cam.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            var rotationToMoving = Quaternion.LookRotation(moveVector);
                            mytransform.rotation = rotationToMoving;
                        }
                    }
                }
            }

            // pade marks any airborne frame; the landing check below clears it when Fall was set.
            if (!cc.isGrounded)
            {
                pade = true;
            }

            // A Gallop bool left set after dismounting, with FootIK on, is cleared once layer 2 is
            // outside both blend trees.
            if (animator.GetBool("Gallop") && !horse && GetComponent<FootIK>().enabled)
            {
                AnimatorStateInfo curentState25 = animator.GetCurrentAnimatorStateInfo(2);

                if (!curentState25.IsName("Blend Tree") && !curentState25.IsName("Blend Tree 0"))
                {
                    Anim("Gallop", false, true, false, false, 0);
                }
            }

            if (cc.isGrounded && animator.GetBool("Fall"))
            {
                Anim("Fall", false, true, false, false, 0);
                pade = false;
            }

            //Исправление горки


            if (pade)
            {
                float ser = 0.5f;
                ser -= Time.deltaTime;

                if (ser <= 0)
                {
                    Anim("Fall", false, true, true, false, 0);
                    cc.center = new Vector3(0, 0.85f, 0);
                    ser = 0.5f;
                }
            }

            // Secondary axes stored in the a and b fields; LateUpdate declares locals with the
            // same names.
            a= CnControls.CnInputManager.GetAxis("gHorizontal");
            b= CnControls.CnInputManager.GetAxis("gVertical");

            if (onWall && source.isPlaying)
            {
                // Any clip still playing on source while hanging drops the character through
                // Otpuskruk, so hit and other sounds started on source also end the hang.
                Otpuskruk();
            }

        }
    }

    /// <summary>
    /// Lowers gravityforce by 0.5 × deltaTime on each call.
    /// </summary>
    void Gravity()
    {
        gravityforce -= 0.5f * Time.deltaTime;
    }


    /// <summary>
    /// Derives the animator movement values and dvig once per physics step; Update acts on dvig and
    /// curentState from the last step.
    /// </summary>
    void FixedUpdate()
    {

        //Преркат бегом

        if (mp && isLocalPlayer)
        {
            RaycastHit hit;
            int layer_mask = 29712;

            if (uskor == 1)
            {
                // Running while dropping faster than 1.5 with no ground within 0.8 m sets proigr,
                // which makes Update ignore movement input until the condition ends.
                if (cc.velocity.y < -1.5f && !Physics.Raycast(mytransform.position, -Vector3.up, out hit, 0.8f, layer_mask) && !vvode && !voda)
                {
                    proigr = true;
                }
                else
                {
                    proigr = false;
                }
            }
            else
            {
                proigr = false;
            }

            // While riding with hud set, tis is held at 1 and srabs stays on; after hud clears,
            // srabs stays on for one more second.
            if (hud && horse)
            {
                tis = 1f;
                srabs = true;
            }


            if (srabs && !hud)
            {
                tis -= Time.deltaTime;
                if (tis <= 0)
                {
                    tis = 1f;
                    srabs = false;
                }
            }

            // Normally Speed and Direction follow moveVector with 0.1 s damping. hpri, or the
            // second after riding, forces Speed 1 and Direction 0.
            if (!hpri && !srabs)
            {
                animator.SetFloat("Speed", moveVector.z, 0.1f, Time.deltaTime);
                animator.SetFloat("Direction", moveVector.x, 0.1f, Time.deltaTime);
            }

            if (hpri || srabs)
            {
                animator.SetFloat("Speed", 1, 0.1f, Time.deltaTime);
                animator.SetFloat("Direction", 0, 0.1f, Time.deltaTime);
            }

            // Base-layer snapshot read by Update's actions until the next step.
            curentState = animator.GetCurrentAnimatorStateInfo(0);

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
    /// <summary>
    /// Handles entering triggers for the local player: pickup prompts, vault zones, fire and
    /// damage. Damage depends on zah: 0 takes full damage, 1 takes reduced damage, and 2 blocks at
    /// a stamina cost when facing the attacker or when TargetSystem.najat is 1.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (mp && isLocalPlayer)
        {

            //Меч подобрать

            if (other.tag == "sword_podbor")
            {
                // things collects every sword in range, and the pickup later acts on all of them.
                if (!sword)
                {
                    sword = true;
                }
                Soobschenie.SetActive(true);
                things.Add(other.gameObject);
            }

            // Podorojnik

            if (other.tag == "Podorojnik" && other.GetComponent<Podorojnik>().pod == 0 && other.GetComponent<Podorojnik>().Model.activeInHierarchy)
            {
                // Only a plantain with pod 0 and its Model visible offers a pickup; upds keeps the
                // latest one entered.
                Soobschenie.SetActive(true);
                upod = true;
                upds = other.gameObject;
            }

            //Перепрыг

            if (other.tag == "Перепрыг")
            {
                // walls counts overlapping vault zones, so leaving one of two keeps prig set.
                if (!prig)
                {
                    prig = true;
                }
                walls.Add(other.gameObject);
            }

            //При смерти

            if (other.tag == "Death" && tag == "Player")
            {
                // Death triggers affect this object only while it is tagged Player; burning starts
                // after ogniv's 1 s.
                ogniv = 1f;
                vogne = true;
                source.PlayOneShot(audio[3], 0.25f);
            }

            //Атака

            if (zah == 0)
            {
                // Unguarded damage: axe 0.12, blade 0.15, arrow 0.05, ud 0.015, Supud 0.05, and
                // Sword its UronMecha value. Axe and blade miss during otp. Any hit while hanging
                // releases the ledge, and Uron plays unless galloping or hanging.
                if (other.tag == "ToporBandita" && !otp)
                {
                    HP -= 0.12f;
                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
                if (other.tag == "SwordRic" && !otp)
                {

                    HP -= 0.15f;
                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
                if (other.tag == "Arrow")
                {
                    HP -= 0.05f;
                    
                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }
                    source.Stop();
                    source.PlayOneShot(audio[2], 0.15f);
                }

                if (mp)
                {
                    // atak is true only when other matches no entry in ata. With three entries and
                    // no match, it is set at the last index; an empty ata leaves it false.
                    atak = false;
                    for (int i = 0; i < ata.Length; i++)
                    {
                        if (ata[i] == other.gameObject)
                        {
                            atak = false;

                            break;

                        }
                        else if (ata[i] != other.gameObject && i == ata.Length - 1)
                        {
                            atak = true;
                        }
                    }

                    if (other.tag == "ud" && atak)
                {
                    HP -= 0.015f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[15], 0.15f);
                }

                if (other.tag == "Supud" && atak)
                {
                    HP -= 0.05f;
                    
                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[15], 0.3f);
                }

                if (other.tag == "Sword" && atak)
                {
                    HP -= other.GetComponent<UronMecha>().Uron;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
                }

            }

            //Защита 

            if (zah == 1)
            {

                if (other.tag == "ToporBandita" && !otp)
                {
                    // Guard 1 reduces axe damage to 0.08, blade 0.1, arrow 0.04, ud 0.011 and
                    // Supud 0.02; Sword damage is unchanged.
                    HP -= 0.08f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
                if (other.tag == "SwordRic" && !otp)
                {
                    HP -= 0.1f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }

                if (other.tag == "Arrow")
                {
                    HP -= 0.04f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[2], 0.15f);
                }

                if (mp)
                {
                    atak = false;
                    for (int i = 0; i < ata.Length; i++)
                    {
                        if (ata[i] == other.gameObject)
                        {
                            atak = false;

                            break;

                        }
                        else if (ata[i] != other.gameObject && i == ata.Length - 1)
                        {
                            atak = true;
                        }
                    }

                    if (other.tag == "ud" && atak)
                {
                    HP -= 0.011f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[15], 0.15f);
                }

                if (other.tag == "Supud" && atak)
                {
                    HP -= 0.02f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[15], 0.3f);
                }

                if (other.tag == "Sword" && atak)
                {

                    HP -= other.GetComponent<UronMecha>().Uron;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        Anim("Uron", true, false, false, false, 0);
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
                }

            }

            //Защита 2

            if (zah == 2)
            {

                // Guard 2: a hit is blocked when stamina is high enough and either a 1.5 m
                // chest-height ray forward hits the mask or najat is 1. The damage test groups as
                // Vinos < limit || (no ray hit && najat == 0).
                int layer_mask9 = 512;

                if (other.tag == "ToporBandita" && !otp)
                {

                    // Example: with Vinos 0.7 and the attacker ahead, the axe is blocked, costs
                    // 0.5 stamina and plays Otraj. With Vinos 0.4 it always deals 0.04 damage.
                    if (Vinos < 0.6f || !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask9) && targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {
                        HP -= 0.04f;

                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[1], 0.3f);
                    }
                    if (Vinos >= 0.6f && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask9) || Vinos >= 0.6f && targetsyst.GetComponent<TargetSystem>().najat == 1)
                    {
                        Vinos -= 0.5f;
                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.7f);

                        Anim("Otraj", true, false, false, false, 0);
                    }
                }

                if (other.tag == "SwordRic" && !otp)
                {

                    if (Vinos < 0.6f || !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask9) && targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {
                        HP -= 0.05f;

                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[1], 0.3f);
                    }
                    if (Vinos >= 0.6f && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask9) || Vinos >= 0.6f && targetsyst.GetComponent<TargetSystem>().najat == 1)
                    {
                        Vinos -= 0.6f;
                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.7f);

                        Anim("Otraj", true, false, false, false, 0);
                    }
                }

                if (mp)
                {
                    atak = false;
                    for (int i = 0; i < ata.Length; i++)
                    {
                        if (ata[i] == other.gameObject)
                        {
                            atak = false;

                            break;

                        }
                        else if (ata[i] != other.gameObject && i == ata.Length - 1)
                        {
                            atak = true;
                        }
                    }

                    // ud, Supud and Sword blocks use a wider mask. They cost 0.1, 0.2 and 0.6
                    // stamina, and each needs at least that much to block.
                    int layer_mask10 = 768;

                    if (other.tag == "ud" && atak)
                {
                    if (Vinos < 0.1f || !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) && targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {

                        HP -= 0.01f;

                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[15], 0.15f);
                    }
                    if (Vinos >= 0.1f && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) || Vinos >= 0.1f && targetsyst.GetComponent<TargetSystem>().najat == 1)
                    {
                        Vinos -= 0.1f;
                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.7f);

                        Anim("Otraj", true, false, false, false, 0);
                    }
                }

                if (other.tag == "Supud" && atak)
                {
                    if (Vinos < 0.2f || !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) && targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {
                        HP -= 0.02f;

                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[15], 0.15f);
                    }
                    if (Vinos >= 0.2f && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) || Vinos >= 0.2f && targetsyst.GetComponent<TargetSystem>().najat == 1)
                    {
                        Vinos -= 0.2f;
                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.7f);

                        Anim("Otraj", true, false, false, false, 0);
                    }
                }

                if (other.tag == "Sword" && atak)
                {
                    if (Vinos < 0.6f || !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) && targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {

                        HP -= other.GetComponent<UronMecha>().Uron;

                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[1], 0.15f);
                    }
                    if (Vinos >= 0.6f && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layer_mask10) || Vinos >= 0.6f && targetsyst.GetComponent<TargetSystem>().najat == 1)
                    {
                        Vinos -= 0.6f;
                        if (onWall)
                        {
                            Otpuskruk();
                        }

                        source.Stop();
                        source.PlayOneShot(audio[Random.Range(6, 8)], 0.7f);

                        Anim("Otraj", true, false, false, false, 0);
                    }
                }
                }

                // Arrows are never blocked under guard 2 and cost 0.04 HP.
                if (other.tag == "Arrow")
                {
                    HP -= 0.04f;

                    if (onWall)
                    {
                        Otpuskruk();
                    }

                    source.Stop();
                    source.PlayOneShot(audio[2], 0.15f);
                }


            }

            // vzon is set on entering Zonavih and cleared on exit.
            if (other.tag == "Zonavih")
            {
                vzon = true;
            }
        }
    }

    //Проверка срабатывания на триггер

    private void OnTriggerExit(Collider other)
    {
        // Leaving fire while burning starts the 5 s afterburn; leaving before it caught only stops
        // source.
        if (mp && isLocalPlayer)
        {
            if (other.tag == "Death" && tag == "Player")
            {
                vogne = false;

                if (gorit)
                {
                    ogniv1 = 5f;
                    gorit1 = true;
                }
                if (!gorit)
                {
                    source.Stop();
                }
            }

            if (other.tag == "Перепрыг")
            {
                // Removes the exited zone; prig clears when none remain.
                if (walls.Count > 0)
                {
                    for (int i = 0; i < walls.Count; i++)
                    {
                        if (walls[i] == other.gameObject)
                        {
                            walls.Remove(walls[i]);
                        }
                    }

                }
                if (walls.Count <= 0)
                {
                    prig = false;
                }

            }

            if (other.tag == "Podorojnik")
            {
                upod = false;
                Soobschenie.SetActive(false);
            }

            if (other.tag == "sword_podbor")
            {

                // things loses the exited sword, and when it is empty the prompt hides.
                if (things.Count > 0)
                {
                    for (int i = 0; i < things.Count; i++)
                    {
                        if (things[i] == other.gameObject)
                        {
                            things.Remove(things[i]);
                        }
                    }

                }
                if (things.Count <= 0)
                {
                    sword = false;
                    Soobschenie.SetActive(false);
                }
            }

            if (other.tag == "Zonavih")
            {
                vzon = false;
            }

        }
    }

    /// <summary>
    /// Aims the head after the animator has posed it. The yaw toward cms[0] is mapped from 180–360
    /// to −180–0 and clamped to ±70, so 300 becomes −60 and 200 becomes −160, then −70. The pitch
    /// toward cms[1] is unclamped, and Crouch or slide keep it at 0. Skipped while the animator is
    /// off.
    /// </summary>
    void LateUpdate()
    {
        if (mp && isLocalPlayer && animator.enabled)
        {
            head.LookAt(cms[0].transform);
            var a = head.localEulerAngles.y;

            if (a <= 360 && a > 180)
                a -= 360;

            perems = Mathf.Clamp(a, -70, 70);

            head.LookAt(cms[1].transform);
            var b = head.localEulerAngles.x;

            perems2 = b;

            if (!curentState.IsName("Crouch") && !curentState.IsName("RunSlide_ToRight_1"))
            {
                head.localEulerAngles = new Vector3(perems2, perems, 0);
            }

            if (curentState.IsName("Crouch") || curentState.IsName("RunSlide_ToRight_1"))
            {
                head.localEulerAngles = new Vector3(0, perems, 0);
            }
        }
    }

    /// <summary>
    /// Pulls a hand to targets with Ruka and a hand to targetss with Ruka2, where 0 is right and 1
    /// is left; other values leave that goal alone. Ruka2 is set after Ruka, so targetss wins when
    /// both pick the same hand.
    /// </summary>
    void OnAnimatorIK(int Layer)
    {
        if (mp && isLocalPlayer)
        {
            if (Ruka == 0)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, targets.position);
            }

            if (Ruka == 1)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, targets.position);
            }

            if (Ruka2 == 0)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, targetss.position);
            }

            if (Ruka2 == 1)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, targetss.position);
            }
        }
    }

    //Падение на карниз

    void Otpuskruk()
    {
        // Drops from a ledge into the ragdoll: padau is set, Downs turns on, the climb bools turn
        // off, and every climb flag, rail reference and controller setting resets. The controller
        // is enabled here, and the ragdoll block disables it again on the next pass.
        if (mp && isLocalPlayer)
        {
            padau = true;
            Anim("Downs", false, true, true, false, 0);
            Anim("Climsl", false, true, false, false, 0);
            Anim("Climb", false, true, false, false, 0);
            prisel = 0;
            cc.height = 1.7f;
            cc.radius = 0.3f;
            cc.center = new Vector3(0, 1.1f, 0);
            zah = 0;
            uskor = 0;
            onWall = false;
            isJump = false;
            cc.enabled = true;
            prignutmoj = true;
            prisestmoj = true;
            col = null;
            colMove = null;
            slezaet = false;
        }
    }

    /// <summary>
    /// Sets the parameters on the server's copy of this player. Each flag applies independently:
    /// (Fall, false, true, true) sets the bool Fall to true, and floats applies floats2.
    /// </summary>
    [Command]
    void CmdAnim(string name, bool triggers, bool bools, bool bools2, bool floats, float floats2)
    {
        if (triggers)
        {
            animator.SetTrigger(name);
        } 
        
        if (bools)
        {
            animator.SetBool(name, bools2);
        } 

        if (floats)
        {
            animator.SetFloat(name, floats2);
        }
    }

    /// <summary>
    /// Runs on the clients, including the host's own client side, with the same flag rules as
    /// CmdAnim.
    /// </summary>
    [ClientRpc]
    void RpcAnim(string name, bool triggers, bool bools, bool bools2, bool floats, float floats2)
    {
        if (triggers)
        {
            animator.SetTrigger(name);
        }

        if (bools)
        {
            animator.SetBool(name, bools2);
        }

        if (floats)
        {
            animator.SetFloat(name, floats2);
        }
    }

    /// <summary>
    /// Central parameter setter. A pure client applies the change locally and sends CmdAnim;
    /// RpcAnim is called on every instance, so on a host the local change arrives through the RPC.
    /// </summary>
    void Anim(string name, bool triggers, bool bools, bool bools2, bool floats, float floats2)
    {

        if (!isServer)
        {
            if (triggers)
            {
                animator.SetTrigger(name);
            }

            if (bools)
            {
                animator.SetBool(name, bools2);
            }

            if (floats)
            {
                animator.SetFloat(name, floats2);
            }

        }

        if (!isServer)
        {
            CmdAnim(name, triggers, bools, bools2, floats, floats2);
        }
        RpcAnim(name, triggers, bools, bools2, floats, floats2);
    }

    /// <summary>
    /// Runs on the server and copies HP and the bar fill into the server's copy when that copy is
    /// not the local player.
    /// </summary>
    [Command]
    void CmdHPS(float hp)
    {
        if (!isLocalPlayer)
        {
            UIHPs.fillAmount = hp;
            HP = hp;
        }

    }

    /// <summary>
    /// Mirrors HP to remote clients, skipping the owner and the host.
    /// </summary>
    [ClientRpc]
    void RpcHPS(float hp)
    {
        if (!isLocalPlayer && !isServer)
        {
            UIHPs.fillAmount = hp;
            HP = hp;
        }

    }

    /// <summary>
    /// Mirrors the ragdoll's animator switch to the server's copy.
    /// </summary>
    [Command]
    void CmdAnimator(bool enable)
    {
        if (!isLocalPlayer)
        {
            animator.enabled = enable;
        }
    }

    /// <summary>
    /// Mirrors the animator switch to remote clients, skipping the owner and the host.
    /// </summary>
    [ClientRpc]
    void RpcAnimator(bool enable)
    {
        if (!isLocalPlayer && !isServer)
        {
            animator.enabled = enable;
        }
    }

    /// <summary>
    /// Recognizes only mechi, eff and torch; any other object leaves the scene unchanged.
    /// </summary>
    [Command]
    void CmdThings(GameObject thingd, bool enable)
    {
        if (!isLocalPlayer)
        {
            if (thingd == mechi)
            {
                mechi.SetActive(enable);
            }

            if (thingd == eff)
            {
                eff.SetActive(enable);
            }

            if (thingd == torch)
            {
                torch.SetActive(enable);
            }
        }
    }

    /// <summary>
    /// Client-side twin of CmdThings, skipping the owner and the host.
    /// </summary>
    [ClientRpc]
    void RpcThings(GameObject thingd, bool enable)
    {
        if (!isLocalPlayer && !isServer)
        {
            if (thingd == mechi)
            {
                mechi.SetActive(enable);
            }

            if (thingd == eff)
            {
                eff.SetActive(enable);
            }

            if (thingd == torch)
            {
                torch.SetActive(enable);
            }
        }
    }
}
