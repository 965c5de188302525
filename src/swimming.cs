/*
 * Turns a water volume into a swim zone. Trigger events record when the player's body, head and
 * camera enter. Update switches the player in and out of the swim state and keeps the target
 * height high near the surface line (voda's y minus 1.1). It also reshapes the CharacterController
 * and runs an air meter that drains while the head is under and costs HP once empty. Rigidbodies
 * tagged Phys that enter are collected into phys and pushed along the volume's up axis every
 * physics step. Through rab, each volume turns its player handling off while any volume listed in
 * Vodi has the player in the water.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class swimming : MonoBehaviour {

    //Сила плавучести.
	public float power;
    //Высота плавания.
    public float high;
    public float highs;

    //Воды.
    public GameObject voda, vodas, vodk;
    public bool vvode;

    //Игрок.
    public GameObject player, rig;

    //Индификация.
    public GameObject Vozds;
    public Image Vozd;
    /// <summary>
    /// da marks the 0.25 s jump-in delay, vod marks that the swim state was entered here, and gol
    /// marks that the head collider is inside the volume.
    /// </summary>
    public bool da, vod, gol, vv;

    AnimatorStateInfo curentState;

    //Лист для вод.
    public List<GameObject> Vodi;

    //Отлючение.
    public bool rab;

    //Использовать сабмеш (ставь на более чистый меш).
    public bool Beauty;

    //Отлючение.
    private bool obj;
    //Лист для ящиков.
    public List<GameObject> phys;

    //Индификация.
    private bool sr;
    public bool ins;

    //Спрыгивание
    private float t = 0.25f;
    //Кислород.
    private float airs = 0.5f;
    private float airss = 0.5f;
    //Спрыгивание.
    private float vspl = 0.05f;
    /// <summary>
    /// air is the meter drawn in Vozd, with 1 as full. airs times each refill step and airss times
    /// each drain step, 0.5 s apiece.
    /// </summary>
    public float air = 1f;

    void FixedUpdate()
    {
        // obj is true while phys has entries. Each step applies power along this volume's up axis
        // to every collected Rigidbody.
        if (obj)
        {
            for (int i = 0; i < phys.Count; i++)
            {
                phys[i].GetComponent<Rigidbody>().AddForce(transform.up * power);
            }
        }
    }

    void Update () {

        // rab is off while any entry of Vodi has the player in its water; with an empty list rab
        // keeps its previous value.
        for (int i = 0; i < Vodi.Count; i++)
        {
            if (Vodi[i].GetComponent<swimming>().vvode)
            {
                rab = false;
                break;
            }
            else
            {
                rab = true;
            }
        }
        if (rab)
        {
            if (ins)
            {
                if (player.GetComponent<CharacterController>().height != 1.7f && vvode)
                {
                    player.GetComponent<CharacterController>().height = 1.7f;
                }

                RaycastHit hit;
                int layerMask = 29712;
                //Если мы упираемся в землю.
                if (player.GetComponent<player>().players && player.GetComponent<CharacterController>().isGrounded && vvode && player.GetComponent<gg_anim>().vzon && !player.GetComponent<gg_anim>().onWall)
                {
                    //Делаем не в воде и не плавание, включаем IK и идле.
                    vvode = false;
                    player.GetComponent<gg_anim>().vvode = false;
                    player.GetComponent<FootIK>().enabled = true;
                    player.GetComponent<gg_anim>().uskor = 0;
                    player.GetComponent<gg_anim>().prisel = 0;
                    player.GetComponent<gg_anim>().zah = 0;
                    player.GetComponent<Animator>().SetBool("Swim", false);
                    player.GetComponent<FootIK>().enabled = true;
                    player.GetComponent<CharacterController>().height = 1.7f;
                    player.GetComponent<CharacterController>().center = new Vector3(0f, 0.9355f, 0f);
                    vod = false;
                    player.GetComponent<gg_anim>().uskor = 0;
                    player.GetComponent<gg_anim>().prisel = 0;
                    player.GetComponent<gg_anim>().zah = 0;
                    if (sr)
                    {
                        sr = false;
                    }
                }
                //Если мы не в воде и прыгаем в воду.
                if (player.GetComponent<player>().players && !player.GetComponent<CharacterController>().isGrounded && !vvode && (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Swim") && !player.GetComponent<gg_anim>().vzon && player.GetComponent<gg_anim>().uskor == 1) || player.GetComponent<player>().players && !vvode && (!player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Swim") && !player.GetComponent<gg_anim>().vzon && player.GetComponent<gg_anim>().uskor == 0 && gol))
                {
                    vvode = true;
                    player.GetComponent<Animator>().SetBool("Swim", true);
                    player.GetComponent<FootIK>().enabled = false;
                    player.GetComponent<gg_anim>().uskor = 0;
                    player.GetComponent<gg_anim>().prisel = 0;
                    player.GetComponent<gg_anim>().zah = 0;
                    //Делаем положение игрока по воде.
                    player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, voda.transform.position.y - 1.1f, player.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), Time.deltaTime);
                    high = player.transform.position.y;
                    player.GetComponent<gg_anim>().vvode = true;
                    player.GetComponent<FootIK>().enabled = false;
                    da = true;
                    vod = true;
                    vv = false;
                    player.GetComponent<gg_anim>().uskor = 0;
                    player.GetComponent<gg_anim>().prisel = 0;
                    player.GetComponent<gg_anim>().zah = 0;
                }
            }
            // For 0.25 s after jumping in, vvode is held false each frame, so the float and clamp
            // blocks below wait. Then vvode is restored and da cleared.
            if (da)
            {
                //Спрыгивание.
                vvode = false;
                t -= Time.deltaTime;
                if (t <= 0)
                {
                    t = 0.25f;
                    vvode = true;
                    da = false;
                }
            }
            //Плавание вверх и вниз.
            if (vvode && !player.GetComponent<CharacterController>().isGrounded && vod && !CnControls.CnInputManager.GetButton("Crouch"))
            {
                // While Crouch is not held, a target high below the surface line pulls the player
                // toward it each frame, mostly to the first Slerp point.
                if (high < voda.transform.position.y - 1.1f)
                {
                    player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, high, player.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), Time.deltaTime);
                }
            }
            if (CnControls.CnInputManager.GetButton("Jumping") && vvode &&  vod)
            {
                // Holding Jumping aims 0.1 above high and then takes the reached height as the new
                // high. Each frame climbs a little further until the surface clamp below stops it.
                player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, high + 0.1f, player.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), Time.deltaTime);
                high = player.transform.position.y;

                if (!player.GetComponent<Animator>().GetBool("Vipl"))
                {
                    player.GetComponent<Animator>().SetBool("Vipl", true);
                }
            }
            else
            {
                if (player.GetComponent<Animator>().GetBool("Vipl"))
                {
                    player.GetComponent<Animator>().SetBool("Vipl", false);
                }
            }
            if (CnControls.CnInputManager.GetButton("Crouch") && vvode && vod)
            {
                // While diving, high follows the current height. On release the float block aims
                // at that same height, so the player keeps the depth reached.
                high = player.transform.position.y;
                if (!player.GetComponent<Animator>().GetBool("Nir"))
                {
                    player.GetComponent<Animator>().SetBool("Nir", true);
                }
            }
            else
            {
                if (player.GetComponent<Animator>().GetBool("Nir"))
                {
                    player.GetComponent<Animator>().SetBool("Nir", false);
                }
            }


            // Above the surface line the player is pulled back to it and Vipl is cleared, so
            // jumping cannot lift the swimmer out here.
            if (high > voda.transform.position.y - 1.1f && vvode && vod)
            {
                player.transform.position = Vector3.Slerp(new Vector3(player.transform.position.x, voda.transform.position.y - 1.1f, player.transform.position.z), new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z), Time.deltaTime);
                high = player.transform.position.y;
                if (player.GetComponent<Animator>().GetBool("Vipl"))
                {
                    player.GetComponent<Animator>().SetBool("Vipl", false);
                }
            }

            //Если стоит на месте, то ставим ему форму для стояния.
            if (!sr && player.GetComponent<gg_anim>().dvig == 0 && vvode && !player.GetComponent<CharacterController>().isGrounded && vod)
            {
                sr = true;
                player.GetComponent<CharacterController>().height = 2f;
                player.GetComponent<CharacterController>().center = new Vector3(0f, 1.1f, 0f);
            }
            //Если двигается, то ставим ему форму для плавания.
            if (sr && player.GetComponent<gg_anim>().dvig == 1 && vvode && !player.GetComponent<CharacterController>().isGrounded && vod)
            {
                sr = false;
                player.GetComponent<CharacterController>().height = 1.4f;
                player.GetComponent<CharacterController>().center = new Vector3(0f, 0.8f, 0f);
            }

            //Если двигается, то повышаем
            if (player.GetComponent<gg_anim>().dvig == 1 && player.GetComponent<player>().players)
            {
                vspl -= Time.deltaTime;
                if (vspl <= 0)
                {
                    vspl = 0.05f;
                    high = player.transform.position.y + 0.01f;
                }
            }

            Vozd.fillAmount = air;

            // Each refill of 0.05 sets airs to 0.5 s again; both blocks count it down, so at the
            // surface a refill comes about every 0.25 s.
            if (!gol && vod && !CnControls.CnInputManager.GetButton("Crouch") && vvode)
            {
                airs -= Time.deltaTime;
                if (airs <= 0)
                {
                    airs = 0.5f;
                    air += 0.05f;
                    if (air < 1)
                    {
                        Vozds.SetActive(true);
                    }
                }
            }
            // This refill has no water checks. Out of the water (vod false), air comes back 0.05
            // every 0.5 s, about 10 s from empty to full; at the surface in the water it is twice
            // as fast.
            if (!gol && !CnControls.CnInputManager.GetButton("Crouch"))
            {
                airs -= Time.deltaTime;
                if (airs <= 0)
                {
                    airs = 0.5f;
                    air += 0.05f;
                    if (air < 1)
                    {
                        Vozds.SetActive(true);
                    }
                }
            }
            if (air > 1 && !gol)
            {
                air = 1;
                Vozds.SetActive(false);
            }
            // Worked drain: 0.01 each 0.5 s empties a full meter in about 50 s. Once air is below
            // zero, the first test no longer resets airss, so each later 0.5 s step takes 0.05 HP
            // instead.
            if (gol)
            {
                airss -= Time.deltaTime;
                if (airss <= 0 && air >= 0)
                {
                    airss = 0.5f;
                    air -= 0.01f;
                    Vozds.SetActive(true);
                }
                if (air <= 0 && airss <= 0)
                {
                    airss = 0.5f;
                    player.GetComponent<gg_anim>().HP -= 0.05f;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Camera, head and body entries are ignored while rab is off; Phys objects are collected
        // either way.
        if (rab)
        {
            if (other.tag == "MainCamera")
            {
                // vodk is shown while the camera is inside. With Beauty, the voda mesh is swapped
                // for vodas, and the exit code swaps them back.
                vodk.SetActive(true);
                if (Beauty)
                {
                    voda.GetComponent<MeshRenderer>().enabled = false;
                    vodas.GetComponent<MeshRenderer>().enabled = true;
                }
            }
            if (other.tag == "Head")
            {
                Vozds.SetActive(true);
                gol = true;
            }
            if (other.tag == "Player" && other.GetComponent<player>().players)
            {
                // The player field is changed here, not other, so it must point at the same
                // object. The body is snapped to the surface line, and high is then read from
                // other.
                ins = true;
                if (player.GetComponent<gg_anim>().dvig == 1)
                {
                    sr = true;
                }
                player.GetComponent<gg_anim>().uskor = 0;
                player.GetComponent<gg_anim>().prisel = 0;
                player.GetComponent<gg_anim>().zah = 0;
                player.GetComponent<CharacterController>().height = 1.7f;
                player.transform.position = new Vector3(player.transform.position.x, voda.transform.position.y - 1.1f, player.transform.position.z);
                high = other.transform.position.y;
                player.GetComponent<gg_anim>().vvode = true;
                player.GetComponent<FootIK>().enabled = false;
                vv = false;
            }
            if (other.tag == "Bandit")
            {
                // A Bandit is moved only on entry, mostly to the surface line by the same small-t
                // Slerp.
                other.transform.position = Vector3.Slerp(new Vector3(other.transform.position.x, voda.transform.position.y - 1.1f, other.transform.position.z), new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z), Time.deltaTime);
            }
        }
        if (other.tag == "Phys")
        {
            if (!obj)
            {
                obj = true;
            }
            // Each entry adds one list item with no duplicate check, and FixedUpdate pushes once
            // per item.
            phys.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (rab)
        {
            // A player leaving while onWall keeps the swim state. Otherwise the swim settings are
            // reverted, with the controller center at 1.1 rather than the landing value 0.9355.
            if (other.tag == "Player" && other.GetComponent<player>().players && !other.GetComponent<gg_anim>().onWall)
            {
                ins = false;
                vvode = false;
                player.GetComponent<Animator>().SetBool("Swim", false);
                if (sr)
                {
                    sr = false;
                }
                player.GetComponent<FootIK>().enabled = true;
                player.GetComponent<gg_anim>().uskor = 0;
                player.GetComponent<gg_anim>().prisel = 0;
                player.GetComponent<gg_anim>().zah = 0;
                player.GetComponent<gg_anim>().vvode = false;
                player.GetComponent<CharacterController>().height = 1.7f;
                player.GetComponent<CharacterController>().center = new Vector3(0f, 1.1f, 0f);
                vod = false;
                player.GetComponent<gg_anim>().uskor = 0;
                player.GetComponent<gg_anim>().prisel = 0;
                player.GetComponent<gg_anim>().zah = 0;
                player.GetComponent<FootIK>().enabled = true;
            }
            if (other.tag == "MainCamera")
            {
                vodk.SetActive(false);
                if (Beauty)
                {
                    voda.GetComponent<MeshRenderer>().enabled = true;
                    vodas.GetComponent<MeshRenderer>().enabled = false;
                }
            }
            if (other.tag == "Head")
            {
                gol = false;
            }
        }
        if (other.tag == "Phys")
        {
            // Items equal to the leaving object are removed. When the list is empty, obj turns off
            // and FixedUpdate stops pushing.
            if (phys.Count > 0)
            {
                for (int i = 0; i < phys.Count; i++)
                {
                    if (phys[i] == other.gameObject)
                    {
                        phys.Remove(phys[i]);
                    }

                }
            }
            if (phys.Count <= 0)
            {
                obj = false;
            }
        }
    }
}
