/*
 * Each frame, keeps the bear's overhead UI in step with its fields: the bar fills from HP, and
 * vragi plus the pregrada flags choose between the name label and the health bar. Once dead is
 * set, the whole UI is hidden. Start stops the NavMeshAgent by setting its speed to 0.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class II_Bear : MonoBehaviour {

    public bool dead;
    public AudioClip[] audio;
    public bool pregrada;
    public bool pregradas;
    NavMeshAgent nav;
    public GameObject sun;
    public Animator animator;
    public GameObject UI;
    public Image UIHP;
    public float HP = 1;
    public GameObject UINICK;
    public GameObject UIhp;
    public int vragi = -1;

    // Use this for initialization
    void Start() {

        nav = GetComponent<NavMeshAgent>();
        nav.speed = 0;
        animator = gameObject.GetComponent<Animator>();
        sun = GameObject.FindGameObjectWithTag("Sun");
    }

    // Update is called once per frame
    void Update() {

        if (dead == false) {
            // fillAmount runs from 0 to 1, so HP starts at 1 and shows a full bar.
            UIHP.fillAmount = HP;
        }

        if (vragi == -1 && dead == false) {
            UIhp.SetActive(false);
            UINICK.SetActive(true);
        }

        // && binds tighter than ||, so this reads (vragi 1 and not pregradas) or (vragi 0 and not
        // pregrada); other values keep the last shown label.
        if ((vragi == 1 && pregradas == false || vragi == 0 && pregrada == false) && dead == false) {
            UIhp.SetActive(true);
            UINICK.SetActive(false);
        }

        if (dead == true) {
            if (UI.activeInHierarchy == true) {
                UI.SetActive(false);
            }
        }
    }

    private void OnTriggerEnter(Collider other) {

    }

    private void OnTriggerExit(Collider other) {

    }

    // LateUpdate is called once per frame, just after update
    void LateUpdate() {
    }

}
