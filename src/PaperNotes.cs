/*
 * Lets the player pick up and read a note. A coroutine samples the player's distance, and Update
 * shows a prompt label within range. The Podbor button toggles between holding the note and
 * putting it back. Picking it up hides the mesh, stores q{num}=1, sets quests[num] on the man's
 * Questman, shows the paper text and raises the hand animation. Putting it down or walking away
 * starts a half-second timer that hides the note overlay and restores the mesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaperNotes : MonoBehaviour
{
    public GameObject player;
    public GameObject lable;
    public GameObject note;
    public GameObject paper;
    public Text papertext;
    public bool quest;
    public int num;
    public GameObject man;
    /// <summary>
    /// True while the prompt is in its shown state; it also gates pick-up and put-down input.
    /// </summary>
    bool opened;

    public float dist;
	public float value;
	public string text;
	public string texten;
    bool taken;
    bool was;
    bool en;
    /// <summary>
    /// Seconds left before the note overlay hides and the mesh returns; a negative value means no
    /// countdown.
    /// </summary>
    float disable;

    void Start()
    {
        StartCoroutine(Dist());
        // A Lan: value of 1 keeps text and a value of 2 picks texten; any other value leaves en
        // false.
        if (PlayerPrefs.GetInt("Lan:") == 1)
        {
            en = false;
        }
        if (PlayerPrefs.GetInt("Lan:") == 2)
        {
            en = true;
        }
    }
	
	void Update () 
	{
        // Reset each frame so that pick-up and put-down cannot both fire on one press, since
        // pick-up sets taken, which the put-down branch checks.
        was = false;
        if (dist <= value && !lable.activeInHierarchy && !opened && !taken)
        {
            lable.SetActive(true);
            opened = true;
        }
        if (dist > value && lable.activeInHierarchy && opened)
        {
             lable.SetActive(false);
             opened = false;
        }

        // Walking out of range while holding the note drops it; opened is cleared here so the
        // prompt shows again on return.
        if (dist > value && taken)
        {
            paper.SetActive(false);
            player.GetComponent<gg_anim>().animator.SetBool("Paperhand", false);
            taken = false;
            opened = false;
            disable = 0.5f;
        }
        if (opened && CnControls.CnInputManager.GetButtonDown("Podbor") && !taken && !was)
        {
            GetComponent<MeshRenderer>().enabled = false;
            taken = true;
            PlayerPrefs.SetInt("q"+num, 1);
            man.GetComponent<Questman>().quests[num] = true; 
            lable.SetActive(false);
            note.SetActive(true);
            player.GetComponent<gg_anim>().animator.SetBool("Paperhand", true);
            was = true;
            if (!en)
            {
                paper.SetActive(true);
                papertext.text = text;
            }
            if (en)
            {
                paper.SetActive(true);
                papertext.text = texten;
            }
        }
        if (opened && CnControls.CnInputManager.GetButtonDown("Podbor") && taken && !was)
        {
            taken = false;
            lable.SetActive(true);
            paper.SetActive(false);
            player.GetComponent<gg_anim>().animator.SetBool("Paperhand", false);
            was = true;
            disable = 0.5f;
        }
        // This also runs at start, since disable begins at 0: the first frame drops it below zero,
        // hides the note and shows the mesh. After that, only a new 0.5 s value restarts it.
        if (disable >= 0)
        {
            disable -= Time.deltaTime;
            if (disable <= 0)
            {
                note.SetActive(false);
                GetComponent<MeshRenderer>().enabled = true;
            }
        }
    }  
    IEnumerator Dist()
    {
        while (true)
        {
            dist = Vector3.Distance(player.transform.position, transform.position);
            // Distance is refreshed every 60–80 ms rather than every frame, so the range checks in
            // Update can lag by that much.
            yield return new WaitForSeconds(Random.Range(0.06f, 0.08f));
        }
    }
}
