/*
 * Holds the state of a character driven by a CharacterController and an Animator: many
 * inspector-assigned references and tuning values, plus private timers and flags. When the
 * component starts, Start reads stored settings from PlayerPrefs, rescales the screen resolution
 * and turns krov off for the lower Grafika levels. It then caches the Animator, head bone,
 * transform, FootIK and CharacterController so later code can use them without looking them up
 * again. Finally it deletes the stored CurrentQuest key and caps the frame rate at 60.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;

public partial class gg_anim : MonoBehaviour
{

	public AudioClip[] audio;
	public GameObject[] clothes;
	public SkinnedMeshRenderer p;
	public AudioSource source;
	public AudioSource source1;
	public AudioSource sources;
	public Vector3 moveVector;
	public GameObject targetsyst;

	public int prisel;
	public int zah;

	public Image UIHP, UIVINOS, UIExp;

	public GameObject Camscr, kost, kulak, Invent;
	public GameObject[] Kinv;
	public GameObject Loading, Ragdoll, RagdollPris, knopka1, knopka2, knopka3, knopka4,
		knopka5, knopka6, knopka7, knopka8, knopka9, knopka10, knopka11, knopka12, knopka13,
		knopka14;
	public GameObject[] knpks;
	public GameObject menu, menucancel, menu2, menucancel2, Selektor, knopkarest, mechi, mechicube, Saved, Soobschenie, MaloHP, kamera;

	public GameObject Fire;
	public GameObject Vibub;
	public Image[] buttons;
	public Color[] colrs;
	public Text kolvopod;
	public Text zona, zona2, expe;
	public int HPpod;
	public float Vinos;
	public int uskor, dvig, mech, oruj;
	public bool prig, mertv;
	private bool na, ti, da;

	public bool vvode;
	public float lastVelocity;
	/// <summary>
	/// HP and HPMAX both start at 1, so the character begins at its full value on a 0 to 1 scale.
	/// </summary>
	public float HP = 1f;
	public float vinost = 1f;
	private float timerd = 1.2f;
	private float tim = 1f;
	public CharacterController cc;
	public AnimatorStateInfo curentState;
	public float fallDamageCoef = 0.02f;
	public float velocityLimit = -6f;
	public bool prignutmoj = true, prisestmoj = true;
	public int Level = 1;
	public float HPMAX = 1f;
	private float vremyaprig = 1.5f;

	public float pad = 2f;
	private float ts = 0.4f;


	public Animator animator;

	/// <summary>
	/// Stays true only when the stored Grafika level is 3, 4, 5 or outside 0 to 5, because Start
	/// clears it for levels 0, 1 and 2.
	/// </summary>
	public bool krov = true;

	public Transform targets, targetss;
	public int Ruka, Ruka2;

	private float angle;
	private float timfak = 1.5f;
	private float dmechs = 0.8f;
	private float umechs = 1.1f;
	private float utors = 0.5f;
	private float grs = 0.1f;

	public float ogon = 1f;
	public float ogon2 = 19f;
	/// <summary>
	/// Start replaces this default with 0.5, so the 3 given here never takes effect once the
	/// component is running.
	/// </summary>
	private float krik = 3f;

	public List<Collider> poruchen;

	public bool onWall;
	public bool isJump;
	public Collider colMove;
	public Collider col;
	private Vector3 newPoint;

	public int Exp = 0;
	public Text Levels, Levelss;

	public bool slezaet;
	private bool vremyapr;
	public GameObject projector;

	public bool padau;
	public Transform Hips;

	public bool Do;
	public float Offset;
	public Vector3 Forward;
	private bool pade;
	private float tis = 1f;
	public Transform Cam;
	public bool otkl, vzon;
	public int fakel, fvz;
	public GameObject torch, eff;
	private bool dostav;
	public GameObject zvukbieniya;
	public float Exps;
	private bool dmech, umech;
	private float ojs = 0.1f;
	private int vib = -1;
	public int vibrch = -1, vibrchs = -1, vibr = -1;
	public bool voda, povorotigr;
	private bool utor, groh;
	public bool vogne;
	private bool proig;
	private bool upod;
	private GameObject upds;
	private bool sr;
	public bool horse;
	private bool srab, srab1;
	public bool hpri, hud;
	private bool srabs;
	public bool viibr;

	public bool otp;
	private float otps;
	public AnimatorClipInfo[] anims;
	public bool mojn1, mojn2, prev;
	private float x;
	private float hyts = 1f;
	private bool otkril;
	private bool ojid;
	private float gravityforce;
	public bool padanu;
	private bool robinv;
	public List<podobr_mech> list;
	public List<podobr_mech> lists;
	public GameObject iconka;
	public bool podborpredm;

	public int vehi;

	public List<int> viid;
	private GameObject img;
	public bool povorkam;
	public bool proigr;
	private float perepd;
	private Vector3 uhg;
	private bool uhsd;
	private bool vts, vts1;
	private Quaternion dsd;
	private float ogniv;
	private bool gorit;
	private float ogniv1;
	private bool gorit1;
	private bool otkriv;
	private float otkrivs;
	private bool otkriv1;
	public List<GameObject> walls;
	public bool sword;
	public List<GameObject> things;

	private float podkat;

	private bool zalz;
	private float zalaz;
	private Transform head;
	private float m_TurnSpeed;

	public float perems, perems2;
	private float a;
	private float b;

	public float peremss, peremss2;
	private Transform mytransform;
	private FootIK feet;
	public bool mp;

	public GameObject[] ata;
	private bool atak;
	public AnimationClip clip;
	public GameObject[] cms;
	public bool crouched;
	public Text te;
	private bool hiden, hidens;
	public GameObject[] states;

	/// <summary>
	/// Both arrays are allocated with two slots when the object is created, so indexes 0 and 1 are
	/// valid from the start and never null.
	/// </summary>
	private bool[] menop = new bool[2];
	private bool[] menop2 = new bool[2];


	void Start ()
	{
		// PlayerPrefs.GetFloat returns 0 when the key is missing, so the turn speed stays 0 until
		// a value has been saved under this key.
		m_TurnSpeed = PlayerPrefs.GetFloat ("Valuechuv:");
		// New lists replace any contents assigned in the inspector, so list, lists and poruchen
		// each start empty on every run.
		list = new List<podobr_mech> ();
		lists = new List<podobr_mech> ();
		animator = gameObject.GetComponent<Animator> ();
		poruchen = new List<Collider> ();
		krik = 0.5f;
		// Levels 0 to 5 all apply the same resolution scaling, and only levels 0 to 2 also clear
		// krov. For example, a 1920x1080 screen with Valueres 0.75 becomes 1440x810 full screen,
		// since the int casts drop any fraction. A Grafika value outside 0 to 5 leaves the
		// resolution unchanged.
		if (PlayerPrefs.GetInt ("Grafika:") == 0) {
			krov = false;
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 1) {
			krov = false;
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 2) {
			krov = false;
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 3) {
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 4) {
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		if (PlayerPrefs.GetInt ("Grafika:") == 5) {
			Screen.SetResolution ((int)(Screen.width * PlayerPrefs.GetFloat ("Valueres:")), (int)(Screen.height * PlayerPrefs.GetFloat ("Valueres:")), true);
		}
		// GetBoneTransform returns null when the Animator has no humanoid avatar or no head bone
		// mapped, so head can be null.
		head = animator.GetBoneTransform (HumanBodyBones.Head);
		mytransform = this.transform;
		feet = gameObject.GetComponent<FootIK> ();
		cc = GetComponent<CharacterController> ();
		// Deletes any saved CurrentQuest value, so every time this component starts there is no
		// stored quest.
		PlayerPrefs.DeleteKey ("CurrentQuest");
		Application.targetFrameRate = 60;
	}
}
