/*
 * Runs the player character once per frame. It reads CnInputManager buttons and axes, sets
 * animator parameters, and switches the cc shape between standing, crouching and falling. It also
 * applies fall damage, healing, experience levels, stamina and burning. A knock-down phase (padau)
 * turns off the animator and cc and points the FreeLookCam at Hips; once ray tests around Hips
 * pass, the body is stood up where the hips came to rest. Ledge climbing is spread across the
 * Crouch and Jumping handlers and a per-frame slide toward offsets read from Poruch.fl; these
 * share col, colMove, onWall, slezaet, isJump and prev. Inventory, menus, sword and torch changes
 * run through short countdowns, so UI changes and Time.timeScale changes land a fraction of a
 * second after the press. Two PlayerPrefs slots are written on Saves and Savesd and read back
 * while a Najato flag equals 1, with ti blocking repeat loads until its timer clears both flags.
 */
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public partial class gg_anim : MonoBehaviour
{
    /// <summary>
    /// The blocks below run in order every frame, so later blocks see flags changed earlier in the
    /// same pass. For example, padau set by a hard landing is handled by the knock-down block later
    /// in this pass, while padau set by the steep-grass check further down waits for the next
    /// frame. Within this method curentState is assigned only inside that steep-grass check, so the
    /// input handlers compare against whatever layer 0 state it last stored.
    /// </summary>
    private void Update()
    {

        // Clip info for animator layer 0 is taken first, before any trigger below changes the
        // animator in this frame.
        anims = animator.GetCurrentAnimatorClipInfo(0);
        // With mp true, a timeScale of 0 is set back to 1 at the start of the next frame. So the
        // Pause button, the menus and the inventory below can hold time stopped only while mp is
        // false.
        if ((Time.timeScale == 0) && (mp == true))
        {
            Time.timeScale = 1;
        }
        // srab and srab1 latch this pair of branches so each edge runs once. When cc and the
        // CapsuleCollider are both off, kost is shown and the NavMeshObstacle disabled, and srab
        // stays true until the branch below clears it. Without the latch, SetActive and the
        // component toggle would repeat every frame.
        if (cc.enabled == false && (srab == false) && (gameObject.GetComponent<CapsuleCollider>().enabled == false))
        {
            kost.SetActive(true);

            gameObject.GetComponent<NavMeshObstacle>().enabled = false;
            srab = true;
            srab1 = false;

        }
        // This is the opposite edge. Once cc is enabled again and horse is false, kost is hidden
        // and the obstacle restored, and clearing srab re-arms the branch above. Only cc is tested
        // here; the CapsuleCollider is not.
        if ((cc.enabled == true) && (srab1 == false) && horse == false)
        {

            kost.SetActive(false);
            gameObject.GetComponent<NavMeshObstacle>().enabled = true;
            srab1 = true;
            srab = false;
        }


        // Landing test. lastVelocity still holds the vertical speed of the last frame that took
        // the else branch, so on the first grounded frame it is the impact speed. In vvode, vzon,
        // voda or on horse no fall damage is applied and the else branch keeps recording velocity.
        if (cc.isGrounded && !vvode && !vzon && !voda && !horse)
        {
            // Both values are negative for downward motion, so a landing counts only when it was
            // faster, that is more negative, than velocityLimit.
            if (lastVelocity < velocityLimit)
            {

                // lastVelocity is negative, so the negation makes damage positive, and it grows
                // with Level. For example, lastVelocity -12 with fallDamageCoef 0.1 and Level 2
                // gives 12 × 0.1 × 2 = 2.4, taken from HP.
                float damage = -lastVelocity * fallDamageCoef * Level;
                // Stopping source first cuts whatever clip is playing, so the landing one-shot is
                // heard on its own.
                source.Stop();
                HP -= damage;
                source.PlayOneShot(audio[0], 0.15f);
                {
                    // There are two strengths of landing. From -10 up to velocityLimit only the
                    // Silpad trigger is set, and exactly -10 counts as this lighter case. Anything
                    // faster than -10 takes the knock-down branch below.
                    if(lastVelocity >= -10)
                    {
                        animator.SetTrigger("Silpad");

                    }
                    if (lastVelocity < -10)
                    {
                        // A hard landing sets Downs, lowers the center to 0.9355, disables feet
                        // and sets padau. The knock-down block further down acts on padau in this
                        // same frame and switches the animator and cc off.
                        animator.SetBool("Downs", true);
                        cc.center = new Vector3(0f, 0.9355f, 0f);
                        feet.enabled = false;
                        padau = true;
                        source1.PlayOneShot(audio[14], 0.15f);
                        //падение на высоте
                    }
                }

                // Zeroing lastVelocity keeps the next grounded frame from repeating the damage.
                // Crouch (prisel) and run (uskor) are cleared together with their indicators.
                // Throughout this method, buttons 1 and 5 follow prisel, buttons 0 and 4 follow
                // uskor, and buttons[2] follows zah, with colrs[0] for off and colrs[1] for on.
                lastVelocity = 0;
                prisel = 0;
                buttons[1].color = colrs[0];
                buttons[5].color = colrs[0];
                // This is the standing shape used everywhere in this method: height 1.7, radius
                // 0.3, center 1.1. It is applied after both landing branches, so it also replaces
                // the 0.9355 center set in the knock-down branch.
                cc.height = 1.7f;
                cc.radius = 0.3f;
                cc.center = new Vector3(0f, 1.1f, 0f);
                uskor = 0;
                buttons[0].color = colrs[0];
                buttons[4].color = colrs[0];
            }

        }
        else
        {
            // Runs on every frame the landing test does not apply, including grounded frames in
            // water or on horse. So when the test next passes, lastVelocity is the vertical speed
            // of the frame before.
            lastVelocity = cc.velocity.y;
        }
        // menop[1] and menop2[1] are cleared at the start of each frame. The Menu1 and Quests
        // handlers set them when they act, which stops their second branch from undoing the first
        // during the same press. hidens does the same job for Hiding.
        menop[1] = false;
        menop2[1] = false;

        hidens = false;
        RaycastHit homko;
        // Ground mask of layers 4, 10, 12, 13, 14 and 16; as bits that is 16 + 1024 + 4096 + 8192
        // + 16384 + 65536 = 95248.
        int wallAh = 1 << 4 | 1 << 10 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 16;
        // While running (uskor 1), ground found within 0.2 below the feet pulls the body down onto
        // it. Slerp with t equal to deltaTime (about 0.016 at 60 frames per second) returns a
        // point close to its first argument, the hit height. So the body is set almost onto the
        // surface each frame. Water hits and a disabled cc are skipped.
        if (uskor == 1)
        {
            if (Physics.Raycast(mytransform.position, -Vector3.up, out homko, 0.2f, wallAh))
            {
                if ((homko.collider.tag != "Water") && cc.enabled)
                    mytransform.position = Vector3.Slerp(new Vector3(mytransform.position.x, homko.point.y, mytransform.position.z), mytransform.position, Time.deltaTime);
            }
        }
        // Falling test: more than 5 units per second downward, not grounded, no wallAh collider
        // within 1 unit below, and not in vvode or voda. When it passes, crouch and run are
        // cancelled, Fall is set, the center drops to 0.85 and feet is switched off. The else
        // branch below undoes this on the first frame the test fails, unless in water, on horse or
        // on a wall.
        if (cc.velocity.y < -5 && !cc.isGrounded && !Physics.Raycast(mytransform.position, -Vector3.up, out homko, 1f, wallAh) && !vvode && voda == false)
        {

            prisel = 0;
            buttons[1].color = colrs[0];
            buttons[5].color = colrs[0];
            cc.height = 1.7f;
            cc.radius = 0.3f;
            uskor = 0;
            buttons[0].color = colrs[0];
            buttons[4].color = colrs[0];

            animator.SetBool("Fall", true);
            cc.center = new Vector3(0f, 0.85f, 0f);
            feet.enabled = false;

        }
        else if (voda == false && !vvode && horse == false && onWall == false)
        {


            // groh records that a fall has just ended, so the landing sound below plays once. Fall
            // has to be read here, before the next line clears it.
            if (animator.GetBool("Fall") == true)
            {
                groh = true;
            }
            animator.SetBool("Fall", false);


            // Only the fall shape (center 0.85) is undone here, and only once grounded. Vector3 ==
            // compares with a small tolerance, so the crouch center 0.6395 and the knock-down
            // center 0.9355 are left as they are.
            if (cc.center == new Vector3(0f, 0.85f, 0f) && cc.isGrounded == true)
            {
                cc.center = new Vector3(0f, 1.1f, 0f);
            }
            // feet is re-enabled and krik reset to 0.5 on every frame outside a fall. So each new
            // fall waits half a second before its first scream.
            feet.enabled = true;
            krik = 0.5f;

        }

        // On horse, feet stays off even when the branch above switched it on this frame.
        if (horse && feet.enabled == true)
        {
            feet.enabled = false;
        }
        //падение с большой высоты
        if (animator.GetBool("Fall"))
        {
            // krik counts down while Fall is set. audio[8] first plays 0.5 s into a fall, the
            // value set above, and then every 3 s; for example at 0.5, 3.5 and 6.5 s of a long
            // drop.
            krik -= Time.deltaTime;
            if (krik <= 0)
            {

                source.PlayOneShot(audio[8], 1f);



                krik = 3f;
            }
        }
        // After a fall ends, grs delays the landing thud. When it reaches zero the sound plays
        // over a stopped source, groh clears, and grs is set to 0.1, so later landings sound 0.1 s
        // after Fall clears.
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

        // && binds tighter than ||, so this reads (layer 11 in getting_up and vts) or (layer 11 in
        // getup_A and vts). vts is set by the get-up branches below, and vts1 records that the
        // get-up clip has actually started on layer 11.
        if (animator.GetCurrentAnimatorStateInfo(11).IsName("getting_up") && vts == true || animator.GetCurrentAnimatorStateInfo(11).IsName("getup_A") && vts == true)
        {
            vts1 = true;
        }
        // Once the get-up clip has started and layer 11 has moved on, the x and z parts of the
        // rotation are zeroed, keeping y and w. This takes away the tilt that the getting_up
        // branches applied from the ground normal. Both flags are cleared so this runs once per
        // get-up.
        if (vts && vts1)
        {
            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("getting_up") && !animator.GetCurrentAnimatorStateInfo(11).IsName("getup_A"))
            {
                mytransform.rotation = new Quaternion(0f, mytransform.rotation.y, 0f, mytransform.rotation.w);
                vts = false;
                vts1 = false;
            }
        }

        // prig turns on vaulting. Jumping vaults when a collider on layer 13 (mask 8192) named
        // fence.004 lies within 1.5 ahead, with the ray cast at chest height (position + up -
        // 0.2). No jump clip may already be playing on layer 0, 1 or 11.
        if (prig)
        {
            int height = 1 << 13;
            if (CnInputManager.GetButtonDown("Jumping") && Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, out homko, 1.5f, height))
            {
                if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Jump_walk_lu_ALL") && !animator.GetCurrentAnimatorStateInfo(0).IsName("jump") && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && (homko.collider.name == "fence.004"))
                {
                    animator.SetTrigger("Jumpprepyat");
                    // The body is turned to face across the fence. direction points from the fence
                    // to the player, and the sign of its dot with the fence's forward tells which
                    // side the player is on. Example: fence forward +z, player 1 unit on its -z
                    // side gives dot -1 and target -z. FromToRotation then aligns the body's back
                    // with -z, so it faces +z, toward the fence.
                    var direction = mytransform.position - homko.collider.transform.position;
                    var angle = Vector3.Dot(homko.collider.transform.forward, direction);
                    var newTargetjsjsj = homko.collider.transform.forward * Mathf.Sign(angle);
                    mytransform.rotation = Quaternion.FromToRotation(-mytransform.forward, newTargetjsjsj) * mytransform.rotation;
                }
            }

            // A plain jump uses the same ray and fires only when nothing on layer 13 is ahead, so
            // it never runs together with the vault above. Standing (dvig 0) clears crouch, run,
            // defend and the capsule first; walking (dvig 1) only triggers JumpWalk. The Jumping
            // handler further down skips its own plain jump while prig is true.
            if (CnInputManager.GetButtonDown("Jumping"))
            {
                if (!animator.GetCurrentAnimatorStateInfo(10).IsName("JogJump_ToLeft_1") && !Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, out homko, 1.5f, height))
                {
                    if (dvig == 0)
                    {
                        uskor = 0;
                        buttons[0].color = colrs[0];
                        buttons[4].color = colrs[0];
                        prisel = 0;
                        buttons[1].color = colrs[0];
                        buttons[5].color = colrs[0];
                        cc.height = 1.7f;
                        cc.radius = 0.3f;
                        cc.center = new Vector3(0f, 1.1f, 0f);

                        animator.SetTrigger("JumpIdle");


                    }
                    if (dvig == 1)
                    {
                        animator.SetTrigger("JumpWalk");
                    }
                }
            }
        }
        // hipsRot is read before the get-up code in this frame moves or turns the body. The
        // getup_A branches use its y component as the final yaw component.
        Quaternion hipsRot = Hips.transform.rotation;
        // The same as wallAh without layer 4: 1024 + 4096 + 8192 + 16384 + 65536 = 95232.
        int wallAfh = 1 << 10 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 16;
        // While padau holds, hyts triggers a recheck every second after the first. Clearing uhsd
        // makes the block below capture uhg again. The get-up test runs only if Hips is still at
        // the captured point, that is it has not moved since the last capture; Vector3 == allows a
        // tolerance of about 1e-5.
        if (padau)
        {
            hyts -= Time.deltaTime;
            if (hyts <= 0)
            {
                hyts = 1f;
                uhsd = false;
                if (Hips.position == uhg)
                {
                    // Stand-up test, grouped as (wall ahead and nothing behind) or (wall right and
                    // nothing behind) or (wall left and nothing behind). Each ray runs 1 unit
                    // along a Hips axis with wallAfh. When it passes, getting_up plays on layer
                    // 11. The test below needs something behind, so at most one of the two get-ups
                    // fires.
                    if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                    {
                        // Control goes back to the animator and cc, the camera target returns to
                        // the body, and the body is moved to the Hips position where the
                        // knocked-down pose came to rest.
                        padau = false;
                        animator.enabled = true;
                        animator.SetBool("Downs", false);
                        int haha = 11;
                        animator.CrossFade("getting_up", 0.25f, haha);
                        cc.enabled = true;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        feet.enabled = true;
                        Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;
                        mytransform.position = Hips.position;

                        // A ray from 1 unit above the feet, 2 units down, finds the ground.
                        // FromToRotation from the body's up to the hit normal gives the slope
                        // tilt, which is combined with the Hips yaw component. The next line then
                        // forces the y component to the Hips value whether or not the ray hit.
                        if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out homko, 2f))
                        {

                            dsd = Quaternion.FromToRotation(mytransform.up, homko.normal);
                            mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                        }

                        mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);


                        // vts starts the levelling check near the top of this method, which
                        // removes the tilt once the get-up clip has finished.
                        vts = true;
                    }
                    // Something within 1 unit behind the hips selects getup_A instead. No ground
                    // tilt is applied here, and the yaw component ends as hipsRot.y from before
                    // this frame's changes.
                    if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                    {
                        padau = false;
                        animator.enabled = true;
                        animator.SetBool("Downs", false);
                        int haha = 11;
                        animator.CrossFade("getup_A", 0.25f, haha);
                        cc.enabled = true;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        feet.enabled = true;
                        Camscr.GetComponent<FreeLookCam>().m_Target = gameObject.transform;
                        mytransform.position = Hips.position;

                        mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                        mytransform.rotation = new Quaternion(mytransform.rotation.x, hipsRot.y, mytransform.rotation.z, mytransform.rotation.w);
                    }
                }
            }
        }
        //вызов падения
        if (padau && !vvode && !mertv && voda == false && onWall == false)
        {
            // Knock-down phase. While padau holds and the player is not in vvode or voda, not dead
            // (mertv) and not on a wall, the camera follows Hips and the animator and cc stay off.
            // uhg is captured on the first frame and again after each recheck above clears uhsd,
            // so the stillness test compares positions one hyts period apart.
            Camscr.GetComponent<FreeLookCam>().m_Target = Hips.transform;
            animator.enabled = false;
            cc.enabled = false;
            if (!uhsd)
            {
                uhg = Hips.position;
                uhsd = true;
            }

            // Separately from the stillness test, pad checks every 2 s whether ground lies within
            // 0.6 below the hips. The angle field receives that ground's slope angle.
            pad -= Time.deltaTime;
            if (pad <= 0)
            {
                pad = 2f;

                if (Physics.Raycast(Hips.transform.position, -Vector3.up, out homko, 0.6f) && horse == false)
                {
                    angle = Vector3.Angle(homko.normal, Vector3.up);
                    if (homko.collider.tag == "Grass")
                    {

                        // On grass steeper than 45° the get-up is put off another 2 s, so the body
                        // keeps sliding down the slope.
                        if (angle > 45 && homko.collider.tag == "Grass" && !vvode && vzon == false && voda == false)
                        {
                            pad = 2;
                        }
                        else
                        {

                            // Flat grass uses the same stand-up tests as the stillness check,
                            // without needing Hips to have stopped.
                            if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                            {
                                padau = false;
                                animator.enabled = true;
                                animator.SetBool("Downs", false);
                                int haha = 11;
                                animator.CrossFade("getting_up", 0.25f, haha);
                                cc.enabled = true;
                                cc.center = new Vector3(0f, 1.1f, 0f);
                                feet.enabled = true;
                                Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;
                                mytransform.position = Hips.position;

                                if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out homko, 2f))
                                {

                                    dsd = Quaternion.FromToRotation(mytransform.up, homko.normal);
                                    mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                                }

                                mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);


                                vts = true;
                            }
                            if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                            {
                                padau = false;
                                animator.enabled = true;
                                animator.SetBool("Downs", false);
                                int haha = 11;
                                animator.CrossFade("getup_A", 0.25f, haha);
                                cc.enabled = true;
                                cc.center = new Vector3(0f, 1.1f, 0f);
                                feet.enabled = true;
                                Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;

                                mytransform.position = Hips.position;

                                mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                                mytransform.rotation = new Quaternion(mytransform.rotation.x, hipsRot.y, mytransform.rotation.z, mytransform.rotation.w);
                            }
                        }

                    }
                }
                else
                {
                    // With no ground within 0.6 below the hips, or with horse true, the stand-up
                    // tests run straight away, whatever lies under the body.
                    if (Physics.Raycast(Hips.transform.position, Hips.transform.forward, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh) || Physics.Raycast(Hips.transform.position, -Hips.transform.right, out homko, 1f, wallAfh) && !Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                    {
                        padau = false;
                        animator.enabled = true;
                        animator.SetBool("Downs", false);
                        int haha = 11;
                        animator.CrossFade("getting_up", 0.25f, haha);
                        cc.enabled = true;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        feet.enabled = true;
                        Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;
                        mytransform.position = Hips.position;

                        if (Physics.Raycast(mytransform.position + mytransform.up, -Vector3.up, out homko, 2f))
                        {

                            dsd = Quaternion.FromToRotation(mytransform.up, homko.normal);
                            mytransform.rotation = new Quaternion(dsd.x, Hips.transform.rotation.y, dsd.z, dsd.w);
                        }

                        mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);


                        vts = true;
                    }
                    if (Physics.Raycast(Hips.transform.position, -Hips.transform.forward, out homko, 1f, wallAfh))
                    {
                        padau = false;
                        animator.enabled = true;
                        animator.SetBool("Downs", false);
                        int haha = 11;
                        animator.CrossFade("getup_A", 0.25f, haha);
                        cc.enabled = true;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        feet.enabled = true;
                        Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;

                        mytransform.position = Hips.position;

                        mytransform.rotation = new Quaternion(mytransform.rotation.x, Hips.transform.rotation.y, mytransform.rotation.z, mytransform.rotation.w);
                        mytransform.rotation = new Quaternion(mytransform.rotation.x, hipsRot.y, mytransform.rotation.z, mytransform.rotation.w);
                    }
                }
            }
        }
        else if (padau && vvode || padau && voda == true)
        {
            // In vvode or voda a knock-down ends at once. The animator and cc come back with the
            // lowered 0.9355 center and feet off, pad is reset to 2, and the body is placed at
            // Hips with the camera on it.
            mytransform.position = Hips.position;
            pad = 2;
            animator.enabled = true;
            padau = false;
            animator.SetBool("Downs", false);
            cc.enabled = true;
            cc.center = new Vector3(0f, 0.9355f, 0f);
            feet.enabled = false;
            Camscr.GetComponent<FreeLookCam>().m_Target = mytransform.transform;

            mytransform.position = Hips.position;

        }

        // feet stays off while hanging on a wall.
        if (onWall)
        {
            feet.enabled = false;
        }

        // Moving onto a ledge (isJump and not slezaet). Each frame the body takes the yaw of col
        // and slerps toward a grab point at 3 × deltaTime, and isJump clears once it is within
        // 0.2. The name of col picks the axis. Poruz+ and Poruz+f keep x and take y and z from
        // colMove minus Poruch.fl[0] and fl[1]. Porux+ and Porux+f keep z and use fixed offsets of
        // 0.3 in x and 1.54 in y.
        if (isJump && !slezaet)
        {
            if (col.name == "Poruz+")
            {
                // Example: colMove at (5, 10, 20) with fl[0] 1.5 and fl[1] 0.4 gives a target of
                // (x, 8.5, 19.6).
                Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1]);
                if (Vector3.Distance(mytransform.position, target) > 0.2f)
                {
                    mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                    mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
                }
                else
                {
                    isJump = false;
                }
            }
            if (col.name == "Porux+")
            {
                Vector3 target = new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z);
                if (Vector3.Distance(mytransform.position, target) > 0.2f)
                {
                    mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                    mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
                }
                else
                {
                    isJump = false;
                }
            }
            if (col.name == "Poruz+f")
            {
                Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[0], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[1]);
                if (Vector3.Distance(mytransform.position, target) > 0.2f)
                {
                    mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                    mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
                }
                else
                {
                    isJump = false;
                }
            }
            if (col.name == "Porux+f")
            {
                Vector3 target = new Vector3(colMove.transform.position.x - 0.3f, colMove.transform.position.y - 1.54f, mytransform.position.z);
                if (Vector3.Distance(mytransform.position, target) > 0.2f)
                {
                    mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                    mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
                }
                else
                {
                    isJump = false;
                }
            }
        }
        // Climbing down (slezaet). Targets use fl[2] and fl[3], or fixed offsets of 0.32 in x and
        // 1.9 in y for the Porux names, and cc is switched off on each frame of movement. Without
        // prev the slide runs at 5 × deltaTime. prev is set when a descent starts from standing;
        // with it the slide runs at 3 × deltaTime and prev is cleared on arrival.
        if (isJump && slezaet)
        {
            if (!prev)
            {
                if (col.name == "Poruz+")
                {
                    Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 5f * Time.deltaTime);
                        cc.enabled = false;
                    }
                    else
                    {
                        isJump = false;
                    }
                }
                if (col.name == "Porux+")
                {
                    Vector3 target = new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 5f * Time.deltaTime);
                        cc.enabled = false;
                    }
                    else
                    {
                        isJump = false;
                    }
                }
                if (col.name == "Poruz+f")
                {
                    Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 5f * Time.deltaTime);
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
                    Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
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
                    Vector3 target = new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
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
                    Vector3 target = new Vector3(mytransform.position.x, colMove.transform.position.y - colMove.GetComponent<Poruch>().fl[2], colMove.transform.position.z - colMove.GetComponent<Poruch>().fl[3]);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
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
                    Vector3 target = new Vector3(colMove.transform.position.x - 0.32f, colMove.transform.position.y - 1.9f, mytransform.position.z);
                    if (Vector3.Distance(mytransform.position, target) > 0.2f)
                    {
                        mytransform.rotation = Quaternion.Euler(0f, col.transform.eulerAngles.y, 0f);
                        mytransform.position = Vector3.Slerp(mytransform.position, target, 3f * Time.deltaTime);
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

        // Each pass overwrites both flags, so the last entry of poruchen decides. A ledge lower
        // than the body's y sets prignutmoj and clears prisestmoj; any other ledge does the
        // reverse. An empty list sets both. With a ledge below, Crouch climbs down instead of
        // crouching; with one level or above, Jumping climbs instead of jumping.
        if (poruchen.Count != 0)
        {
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
            prignutmoj = true;
            prisestmoj = true;
        }

        // Level-up when Exp reaches Level × 100, one level per frame, with the surplus kept. HP is
        // rescaled to keep its fraction and HPMAX becomes the new Level. Example: Level 2, Exp
        // 230, HP 1.5 gives Exp 30, HP 0.75, Level 3, HPMAX 3 and HP 2.25, still 75 %.
        if (Exp >= Level * 100)
        {
            Exp = Exp - Level * 100;
            HP = HP / Level;
            Level++;
            HPMAX = Level;
            HP = HP * Level;
        }
        // The bar shows Exp / (Level × 100); Exp 30 at Level 3 fills 0.1 and the text reads
        // 30/300.
        Exps = Exp;
        Exps = Exps / 100f;
        UIExp.fillAmount = Exps / Level;
        expe.text = "" + Exp + "/" + Level * 100;
        Levels.text = "" + Level;
        Levelss.text = "" + Level;

        // Steep-grass knock-down: ground within 0.6 below, tagged Grass and more than 45° from up,
        // outside vvode, vzon and voda. It starts padau and Downs unless layer 0 is already in
        // Downs, and clears defend, run and crouch. The knock-down block above handles it on the
        // next frame.
        if (Physics.Raycast(mytransform.position, -Vector3.up, out homko, 0.6f) && !horse)
        {
            angle = Vector3.Angle(homko.normal, Vector3.up);
            if (angle > 45 && homko.collider.tag == "Grass" && !vvode && !vzon && !voda)
            {
                curentState = animator.GetCurrentAnimatorStateInfo(0);
                if (!curentState.IsName("Downs"))
                {
                    zah = 0;
                    buttons[2].color = colrs[0];
                    uskor = 0;
                    buttons[0].color = colrs[0];
                    buttons[4].color = colrs[0];
                    prisel = 0;
                    buttons[1].color = colrs[0];
                    buttons[5].color = colrs[0];
                    padau = true;
                    animator.SetBool("Downs", true);
                    cc.height = 1.7f;
                    cc.radius = 0.3f;
                    cc.center = new Vector3(0f, 1.1f, 0f);
                }
            }
        }
        // vremyapr is set when a climb over a ledge finishes. cc, switched off when that climb
        // began, stays off until vremyaprig runs out; it is then re-enabled and the timer reset to
        // 1.5 s.
        if (vremyapr)
        {
            vremyaprig -= Time.deltaTime;
            if (vremyaprig <= 0)
            {
                cc.enabled = true;
                vremyaprig = 1.5f;
                vremyapr = false;
            }
        }
        // After a save is loaded, ti holds until tim runs out. Then both Najato flags are written
        // as 0 so the load blocks below stop matching, and ti clears.
        if (ti)
        {
            tim -= Time.deltaTime;
            if (tim <= 0)
            {
                ti = false;
                PlayerPrefs.SetInt("Najato:", 0);
                PlayerPrefs.SetInt("Najato1:", 0);
            }
        }
        // The low-HP overlay and its sound appear when HP falls to a quarter of Level and go away
        // above it. The activeInHierarchy checks make each SetActive run only on a change.
        // Example: at Level 4 they switch at HP 1.
        if (HP <= 0.25f * Level && !MaloHP.activeInHierarchy)
        {
            MaloHP.SetActive(true);
            zvukbieniya.SetActive(true);
        }
        else if (HP > 0.25f * Level && MaloHP.activeInHierarchy)
        {
            MaloHP.SetActive(false);
            zvukbieniya.SetActive(false);
        }
        // Lec spends one HPpod to heal 0.2 × Level, only when at least one is held and HP is below
        // HPMAX. It stands the player up and drops defend and run first. Overshoot is clamped
        // further down: at Level 3, HP 2.5 heals to 3.1 and ends at HPMAX, which is 3 after a
        // level-up.
        if (CnInputManager.GetButtonDown("Lec") && HPpod > 0 && HP < HPMAX)
        {
            prisel = 0;
            buttons[1].color = colrs[0];
            buttons[5].color = colrs[0];
            cc.height = 1.7f;
            cc.radius = 0.3f;
            cc.center = new Vector3(0f, 1.1f, 0f);
            zah = 0;
            buttons[2].color = colrs[0];
            uskor = 0;
            buttons[0].color = colrs[0];
            buttons[4].color = colrs[0];
            HP = HP + 0.2f * Level;
            HPpod--;
            kolvopod.text = "" + HPpod;
            animator.SetTrigger("Healing");
        }
        // da is set by the Otprig dodge, which applies the standing shape. If prisel is still 1,
        // the crouch shape returns 1.2 s later. timerd only counts down while prisel is 1.
        if (da && prisel == 1)
        {
            timerd -= Time.deltaTime;
            if (timerd <= 0)
            {
                cc.center = new Vector3(0f, 0.6395f, 0f);
                cc.height = 1f;
                timerd = 1.2f;
                da = false;
            }
        }
        // The clamp comes after healing and levelling and before the bar is drawn.
        if (HP > HPMAX)
        {
            HP = HPMAX;
        }
        // Stamina regenerates 0.1 per second up to 1. Example: from 0.3 it takes seven ticks,
        // about 7 s. A sum that lands just above 1 through float rounding is cut back to 1.
        vinost -= Time.deltaTime;
        if (vinost <= 0)
        {
            vinost = 1f;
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
        // The HP bar is drawn against Level, not HPMAX.
        UIHP.fillAmount = HP / Level;
        UIVINOS.fillAmount = Vinos;
        // Death. This runs on every frame while HP is at or below zero. Only the respawn button
        // stays visible, the animator and cc stop, and mertv keeps the knock-down block from
        // taking over.
        if (HP <= 0)
        {
            knopkarest.SetActive(true);
            animator.enabled = false;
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

        // Udar attacks unless in vvode, on a wall, rolling or in Stealth Assassination. Unarmed
        // (oruj 0): Attack while walking, crouched or on horse, and Prostud when standing in Idle
        // or Run off horse; the two cases exclude each other. With the sword (oruj 1):
        // AttackMechom. Every attack drops defend.
        if (CnInputManager.GetButtonDown("Udar") && !vvode && !onWall)
        {
            if (!animator.GetCurrentAnimatorStateInfo(1).IsName("rolling2") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(11).IsName("Stealth Assassination"))
            {
                if ((oruj == 0 && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && dvig == 1) || (oruj == 0 && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && dvig == 0 && curentState.IsName("Crouch")) || (oruj == 0 && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && dvig == 0 && horse))
                {
                    zah = 0;
                    buttons[2].color = colrs[0];
                    animator.SetTrigger("Attack");
                }
                if (dvig == 0 && oruj == 0 && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && !curentState.IsName("jump") && !horse)
                {
                    if (curentState.IsName("Idle") || curentState.IsName("Run"))
                    {
                        zah = 0;
                        buttons[2].color = colrs[0];
                        animator.SetTrigger("Prostud");
                    }
                }
                if (oruj == 1 && !animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1"))
                {
                    zah = 0;
                    buttons[2].color = colrs[0];
                    animator.SetTrigger("AttackMechom");
                }
            }
        }
        // While walking or crouched, Attack is set again on every frame a punch state plays on
        // layer 5, and defend stays cleared.
        if (dvig == 1 || curentState.IsName("Crouch"))
        {
            if (animator.GetCurrentAnimatorStateInfo(5).IsName("Punching") || animator.GetCurrentAnimatorStateInfo(5).IsName("Hook Punch") || animator.GetCurrentAnimatorStateInfo(5).IsName("Cross Punch"))
            {
                animator.SetTrigger("Attack");
                zah = 0;
                buttons[2].color = colrs[0];
            }
        }
        // Mohud costs 0.5 stamina and restarts the regen timer at 1 s, so regeneration pauses
        // after the blow.
        if (CnInputManager.GetButtonDown("Mohud") && !vvode && !onWall)
        {
            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && !horse && animator.enabled && Vinos >= 0.5f)
            {
                animator.SetTrigger("MohUd");
                Vinos -= 0.5f;
                vinost = 1f;
            }
        }
        // Otprig needs 0.3 stamina and applies the standing capsule at once; da brings the crouch
        // shape back later if prisel is still 1. Unlike Mohud, it leaves the regen timer alone.
        if (CnInputManager.GetButtonDown("Otprig") && Vinos >= 0.3f && !vvode && !onWall)
        {
            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1") && !horse && animator.enabled)
            {
                animator.SetTrigger("Uklon");
                Vinos -= 0.3f;
                da = true;
                cc.center = new Vector3(0f, 1.1f, 0f);
                cc.height = 1.7f;
            }
        }
        // Zahit toggles defend. Unarmed, it sets zah 1 and lights buttons[2]; armed, it sets zah 2
        // without lighting it. Any nonzero zah goes back to Idles and 0.
        if (CnInputManager.GetButtonDown("Zahit") && !vvode && !onWall)
        {
            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("JogJump_ToLeft_1"))
            {
                if (zah == 0)
                {
                    if (oruj == 0)
                    {
                        animator.SetTrigger("Defend");
                        zah = 1;
                        buttons[2].color = colrs[1];
                    }
                    else
                    {
                        animator.SetTrigger("Defend1");
                        zah = 2;
                    }
                }
                else
                {
                    animator.SetTrigger("Idles");
                    zah = 0;
                    buttons[2].color = colrs[0];
                }
            }
        }
        // Uskoren always stands the player up first. It starts running when uskor is 0 or layer 0
        // is not in Run. Otherwise it stops running, with Idle when standing still (dvig 0) or
        // RunToIdle when moving.
        if (CnInputManager.GetButtonDown("Uskoren") && !vvode && !onWall && !horse)
        {
            prisel = 0;
            buttons[1].color = colrs[0];
            buttons[5].color = colrs[0];
            cc.height = 1.7f;
            cc.radius = 0.3f;
            cc.center = new Vector3(0f, 1.1f, 0f);
            if (uskor == 0 || !curentState.IsName("Run"))
            {
                animator.SetTrigger("Run");
                uskor = 1;
                buttons[0].color = colrs[1];
                buttons[4].color = colrs[1];
            }
            else
            {
                if (dvig == 0)
                {
                    animator.SetTrigger("Idle");
                }
                if (dvig == 1)
                {
                    animator.SetTrigger("RunToIdle");
                }
                uskor = 0;
                buttons[0].color = colrs[0];
                buttons[4].color = colrs[0];
            }
        }
        // These four checks keep uskor and prisel, and their buttons, in line with the layer 0
        // state stored in curentState, except while on a wall.
        if (curentState.IsName("Run") && uskor == 0 && !onWall)
        {
            uskor = 1;
            buttons[0].color = colrs[1];
            buttons[4].color = colrs[1];
        }
        if (!curentState.IsName("Run") && uskor == 1 && !onWall)
        {
            uskor = 0;
            buttons[0].color = colrs[0];
            buttons[4].color = colrs[0];
        }
        if (curentState.IsName("Crouch") && prisel == 0 && !onWall)
        {
            prisel = 1;
            buttons[1].color = colrs[1];
            buttons[5].color = colrs[1];
        }
        if (!curentState.IsName("Crouch") && prisel == 1 && !onWall)
        {
            prisel = 0;
            buttons[1].color = colrs[0];
            buttons[5].color = colrs[0];
        }
        // podkat is the slide cooldown. A slide sets it to 0.3 and the next slide needs it at or
        // below zero, so it counts down only until it passes 0.
        if (podkat >= 0)
        {
            podkat -= Time.deltaTime;
        }
        // Child 10 of the body is shown while prisel is 1 and hidden while it is 0. The
        // activeInHierarchy checks limit this to changes.
        if (prisel == 1 && !mytransform.GetChild(10).gameObject.activeInHierarchy)
        {
            mytransform.GetChild(10).gameObject.SetActive(true);
        }
        if (prisel == 0 && mytransform.GetChild(10).gameObject.activeInHierarchy)
        {
            mytransform.GetChild(10).gameObject.SetActive(false);
        }

        // The Crouch handler has four exclusive branches, tried in order: climbing down from a
        // hang, the crouch toggle, starting a descent from standing, and continuing a descent once
        // a move has finished.
        if (CnInputManager.GetButtonDown("Crouch") && !vvode && !horse)
        {
            // From a hang with a ledge below (prignutmoj false), the climb stops, Climsl starts
            // the descent and slezaet records it. If no move is running, the lowest ledge is
            // chosen by bounds.max.y. col is not cleared first, so the current ledge competes too.
            if (onWall && !prignutmoj && !slezaet && !curentState.IsName("ng_Wall_Finishll_Finish"))
            {
                animator.SetBool("Climb", false);
                colMove = col;
                onWall = true;
                feet.enabled = false;
                if (zah != 0)
                {
                    animator.SetTrigger("Idles");
                    zah = 0;
                    buttons[2].color = colrs[0];
                }
                animator.SetBool("Climsl", true);
                slezaet = true;
                if (!isJump)
                {
                    for (int i = 0; i < poruchen.Count; i++)
                    {
                        if (col == null)
                        {
                            col = poruchen[i];
                        }
                        else if (poruchen[i].bounds.max.y < col.bounds.max.y)
                        {
                            col = poruchen[i];
                        }
                    }
                    // Only in Jump_place_ALL. If the chosen ledge is at most 1 above the feet,
                    // Padpr plays and the body steps back 1 unit, on -z for the Poruz names or on
                    // -x for the Porux names. If it is more than 1 above, the hang ends at once.
                    // The step changes only x or z, so the two height tests still exclude each
                    // other.
                    if (col != null && curentState.IsName("Jump_place_ALL"))
                    {
                        colMove = col;
                        newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.9f, col.bounds.max.z * 0.2f);
                        isJump = true;
                        cc.enabled = false;
                        if (onWall && colMove.transform.position.y <= mytransform.position.y + 1f)
                        {
                            animator.SetTrigger("Padpr");
                            if (col.name == "Poruz+")
                            {
                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1f);
                            }
                            if (col.name == "Porux+")
                            {
                                mytransform.position = new Vector3(mytransform.position.x - 1f, mytransform.position.y, mytransform.position.z);
                            }
                            if (col.name == "Poruz+f")
                            {
                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1f);
                            }
                            if (col.name == "Porux+f")
                            {
                                mytransform.position = new Vector3(mytransform.position.x - 1f, mytransform.position.y, mytransform.position.z);
                            }
                        }
                        if (colMove.transform.position.y > mytransform.position.y + 1f)
                        {
                            animator.SetBool("Climsl", false);
                            // crouched remembers a crouch held before the climb. It is restored
                            // with the Crouch trigger and then cleared.
                            if (!crouched)
                            {
                                prisel = 0;
                                buttons[1].color = colrs[0];
                                buttons[5].color = colrs[0];
                            }
                            if (crouched)
                            {
                                prisel = 1;
                                buttons[1].color = colrs[1];
                                buttons[5].color = colrs[1];
                                animator.SetTrigger("Crouch");
                                crouched = false;
                            }
                            // Full reset when leaving a ledge: standing capsule, defend and run
                            // off, cc on, and both ledge flags true. col, colMove and slezaet are
                            // cleared so the next ledge search starts fresh.
                            cc.height = 1.7f;
                            cc.radius = 0.3f;
                            cc.center = new Vector3(0f, 1.1f, 0f);
                            zah = 0;
                            buttons[2].color = colrs[0];
                            uskor = 0;
                            buttons[0].color = colrs[0];
                            buttons[4].color = colrs[0];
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
            else if (prisestmoj && !slezaet)
            {
                // The second half of the || is contained in the first, so this is prisel 0 with
                // layer 0 not in RunSlide_ToRight_1.
                if (prisel == 0 && !curentState.IsName("RunSlide_ToRight_1") || prisel == 0 && !curentState.IsName("Crouch") && !curentState.IsName("RunSlide_ToRight_1"))
                {
                    prisel = 1;
                    buttons[1].color = colrs[1];
                    buttons[5].color = colrs[1];
                    // && binds tighter than ||. Crouch plays when not running, or when running
                    // while standing (dvig 0) with the cooldown done. Running while moving with
                    // the cooldown done plays a slide (Crouchs) and restarts the 0.3 s cooldown.
                    // Running and moving inside the cooldown sets neither trigger, though prisel
                    // and the capsule still change.
                    if (uskor == 0 || uskor == 1 && dvig == 0 && podkat <= 0)
                    {
                        animator.SetTrigger("Crouch");
                    }
                    if (uskor == 1 && dvig == 1 && podkat <= 0)
                    {
                        animator.SetTrigger("Crouchs");
                        podkat = 0.3f;
                    }
                    // Crouch capsule: radius 0.5, center 0.6395, height 1.
                    cc.radius = 0.5f;
                    cc.center = new Vector3(0f, 0.6395f, 0f);
                    cc.height = 1f;
                }
                else if (!curentState.IsName("RunSlide_ToRight_1") && curentState.IsName("Crouch"))
                {
                    // Standing up from this handler happens only when layer 0 is in Crouch and not
                    // sliding.
                    prisel = 0;
                    buttons[1].color = colrs[0];
                    buttons[5].color = colrs[0];
                    animator.SetTrigger("Idle");
                    cc.radius = 0.3f;
                    cc.center = new Vector3(0f, 1.1f, 0f);
                    cc.height = 1.7f;
                }
                // Every Crouch press that reaches this branch ends running and defend, whichever
                // way the crouch went.
                uskor = 0;
                buttons[0].color = colrs[0];
                buttons[4].color = colrs[0];
                if (zah != 0)
                {
                    zah = 0;
                    buttons[2].color = colrs[0];
                    animator.SetTrigger("Idles");
                }
            }
            else if (!onWall)
            {
                // Descending from standing: the lowest ledge in poruchen is chosen. prev makes the
                // slide above run at the slower rate and clear itself on arrival. crouched keeps a
                // crouch for when the climb ends.
                for (int i = 0; i < poruchen.Count; i++)
                {
                    if (col == null)
                    {
                        col = poruchen[i];
                    }
                    else if (poruchen[i].bounds.max.y < col.bounds.max.y)
                    {
                        col = poruchen[i];
                    }
                }
                if (col != null && !curentState.IsName("ng_Wall_Finishll_Finish"))
                {
                    if (curentState.IsName("Crouch"))
                    {
                        crouched = true;
                    }
                    colMove = col;
                    onWall = true;
                    prev = true;
                    feet.enabled = false;
                    if (zah != 0)
                    {
                        animator.SetTrigger("Idles");
                        zah = 0;
                        buttons[2].color = colrs[0];
                    }
                    animator.SetBool("Climsl", true);
                    slezaet = true;
                    isJump = true;
                }
            }
            else if (slezaet && !isJump)
            {
                // Once a descent move has finished (isJump false), Crouch repeats the ledge
                // choice, step-back and leave-ledge logic of the first branch.
                for (int i = 0; i < poruchen.Count; i++)
                {
                    if (col == null)
                    {
                        col = poruchen[i];
                    }
                    else if (poruchen[i].bounds.max.y < col.bounds.max.y)
                    {
                        col = poruchen[i];
                    }
                }
                if (col != null && curentState.IsName("Jump_place_ALL"))
                {
                    colMove = col;
                    newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.9f, col.bounds.max.z * 0.2f);
                    isJump = true;
                    cc.enabled = false;
                    if (onWall && colMove.transform.position.y <= mytransform.position.y + 1f)
                    {
                        animator.SetTrigger("Padpr");
                        if (col.name == "Poruz+")
                        {
                            mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1f);
                        }
                        if (col.name == "Porux+")
                        {
                            mytransform.position = new Vector3(mytransform.position.x - 1f, mytransform.position.y, mytransform.position.z);
                        }
                        if (col.name == "Poruz+f")
                        {
                            mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 1f);
                        }
                        if (col.name == "Porux+f")
                        {
                            mytransform.position = new Vector3(mytransform.position.x - 1f, mytransform.position.y, mytransform.position.z);
                        }
                    }
                    if (colMove.transform.position.y > mytransform.position.y + 1f)
                    {
                        animator.SetBool("Climsl", false);
                        if (!crouched)
                        {
                            prisel = 0;
                            buttons[1].color = colrs[0];
                            buttons[5].color = colrs[0];
                        }
                        if (crouched)
                        {
                            prisel = 1;
                            buttons[1].color = colrs[1];
                            buttons[5].color = colrs[1];
                            animator.SetTrigger("Crouch");
                            crouched = false;
                        }
                        cc.height = 1.7f;
                        cc.radius = 0.3f;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        zah = 0;
                        buttons[2].color = colrs[0];
                        uskor = 0;
                        buttons[0].color = colrs[0];
                        buttons[4].color = colrs[0];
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

        // Pause toggles timeScale between 0 and 1, with na holding the current state. With mp
        // true, the check at the top restores 1 on the next frame.
        if (CnInputManager.GetButtonDown("Pause"))
        {
            if (!na)
            {
                Time.timeScale = 0;
                na = true;
            }
            else
            {
                Time.timeScale = 1;
                na = false;
            }
        }
        // Quitvm only shows Loading.
        if (CnInputManager.GetButtonDown("Quitvm"))
        {
            Loading.SetActive(true);
        }
        // Save slot one. It writes each field under its own key and then flushes to disk. The
        // player's rotation is written as Euler angles, which the load applies through Rotate.
        if (CnInputManager.GetButtonDown("Saves"))
        {
            // The current Start: value is copied into Start2: along with this slot. The camera's
            // rotation is stored as the x, y and z components of its quaternion, while the body's
            // uses Euler angles.
            PlayerPrefs.SetInt("Start2:", PlayerPrefs.GetInt("Start:"));
            PlayerPrefs.SetInt("Pods:", HPpod);
            PlayerPrefs.SetInt("Mech:", mech);
            PlayerPrefs.SetInt("Fakel:", fakel);
            PlayerPrefs.SetInt("Fvz:", fvz);
            PlayerPrefs.SetInt("Vzyatmech:", oruj);
            PlayerPrefs.SetInt("Level:", Level);
            PlayerPrefs.SetInt("Exp:", Exp);
            PlayerPrefs.SetInt("Sel:", prisel);
            PlayerPrefs.SetInt("Uskorenie:", uskor);
            PlayerPrefs.SetFloat("HPMAX:", HPMAX);
            PlayerPrefs.SetFloat("HP:", HP);
            PlayerPrefs.SetFloat("Vinos:", Vinos);
            PlayerPrefs.SetFloat("PositionX:", mytransform.position.x);
            PlayerPrefs.SetFloat("PositionY:", mytransform.position.y);
            PlayerPrefs.SetFloat("PositionZ:", mytransform.position.z);
            PlayerPrefs.SetFloat("RotationX:", mytransform.eulerAngles.x);
            PlayerPrefs.SetFloat("RotationY:", mytransform.eulerAngles.y);
            PlayerPrefs.SetFloat("RotationZ:", mytransform.eulerAngles.z);
            PlayerPrefs.SetFloat("PositionXkam:", kamera.transform.position.x);
            PlayerPrefs.SetFloat("PositionYkam:", kamera.transform.position.y);
            PlayerPrefs.SetFloat("PositionZkam:", kamera.transform.position.z);
            PlayerPrefs.SetFloat("RotationXkam:", kamera.transform.rotation.x);
            PlayerPrefs.SetFloat("RotationYkam:", kamera.transform.rotation.y);
            PlayerPrefs.SetFloat("RotationZkam:", kamera.transform.rotation.z);
            PlayerPrefs.Save();
        }
        // Slot one is loaded on any frame where PlayerPrefs holds Najato: equal to 1 and ti is
        // false. ti then blocks reloading until the timer above clears the flags. The sword, run,
        // torch and crouch visuals are rebuilt from the loaded values.
        if (PlayerPrefs.GetInt("Najato:") == 1 && !ti)
        {
            HPpod = PlayerPrefs.GetInt("Pods:");
            mech = PlayerPrefs.GetInt("Mech:");
            fakel = PlayerPrefs.GetInt("Fakel:");
            fvz = PlayerPrefs.GetInt("Fvz:");
            Level = PlayerPrefs.GetInt("Level:");
            Exp = PlayerPrefs.GetInt("Exp:");
            prisel = PlayerPrefs.GetInt("Sel:");
            HPMAX = PlayerPrefs.GetFloat("HPMAX:");
            HP = PlayerPrefs.GetFloat("HP:");
            Vinos = PlayerPrefs.GetFloat("Vinos:");
            oruj = PlayerPrefs.GetInt("Vzyatmech:");
            uskor = PlayerPrefs.GetInt("Uskorenie:");
            // oruj 1 shows mechi and hides mechicube. uskor 1 sets Run again. fvz 1 starts the
            // torch timer through dostav. prisel 1 applies the crouch capsule.
            if (oruj == 1)
            {
                mechi.SetActive(true);
                mechicube.SetActive(false);
            }
            if (uskor == 1)
            {
                animator.SetTrigger("Run");
            }
            if (fvz == 1)
            {
                animator.SetBool("Torch", true);
                eff.SetActive(false);
                dostav = true;
            }
            if (prisel == 1)
            {
                animator.SetTrigger("Crouch");
                cc.radius = 0.5f;
                cc.center = new Vector3(0f, 0.6395f, 0f);
                cc.height = 1f;
            }
            kolvopod.text = "" + HPpod;
            mytransform.position = new Vector3(PlayerPrefs.GetFloat("PositionX:"), PlayerPrefs.GetFloat("PositionY:"), PlayerPrefs.GetFloat("PositionZ:"));
            // The saved Euler angles are applied through Rotate, on top of the scene's starting
            // rotation.
            mytransform.Rotate(PlayerPrefs.GetFloat("RotationX:"), PlayerPrefs.GetFloat("RotationY:"), PlayerPrefs.GetFloat("RotationZ:"));
            // The camera position is set directly, and its stored rotation values are applied
            // through Rotate, as for the body.
            kamera.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXkam:"), PlayerPrefs.GetFloat("PositionYkam:"), PlayerPrefs.GetFloat("PositionZkam:"));
            kamera.transform.Rotate(PlayerPrefs.GetFloat("RotationXkam:"), PlayerPrefs.GetFloat("RotationYkam:"), PlayerPrefs.GetFloat("RotationZkam:"));
            ti = true;
        }
        // Slot two mirrors slot one with keys ending in 1, and copies Start: into Start1:.
        if (CnInputManager.GetButtonDown("Savesd"))
        {
            PlayerPrefs.SetInt("Pods1:", HPpod);
            PlayerPrefs.SetInt("Mech1:", mech);
            PlayerPrefs.SetInt("Fakel1:", fakel);
            PlayerPrefs.SetInt("Fvz1:", fvz);
            PlayerPrefs.SetInt("Vzyatmech1:", oruj);
            PlayerPrefs.SetInt("Sel1:", prisel);
            PlayerPrefs.SetInt("Uskorenie1:", uskor);
            PlayerPrefs.SetFloat("HPMAX1:", HPMAX);
            PlayerPrefs.SetInt("Level1:", Level);
            PlayerPrefs.SetInt("Exp1:", Exp);
            PlayerPrefs.SetFloat("HP1:", HP);
            PlayerPrefs.SetFloat("Vinos1:", Vinos);
            PlayerPrefs.SetInt("Start1:", PlayerPrefs.GetInt("Start:"));
            PlayerPrefs.SetFloat("PositionX1:", mytransform.position.x);
            PlayerPrefs.SetFloat("PositionY1:", mytransform.position.y);
            PlayerPrefs.SetFloat("PositionZ1:", mytransform.position.z);
            PlayerPrefs.SetFloat("RotationX1:", mytransform.eulerAngles.x);
            PlayerPrefs.SetFloat("RotationY1:", mytransform.eulerAngles.y);
            PlayerPrefs.SetFloat("RotationZ1:", mytransform.eulerAngles.z);
            PlayerPrefs.SetFloat("PositionXkam1:", kamera.transform.position.x);
            PlayerPrefs.SetFloat("PositionYkam1:", kamera.transform.position.y);
            PlayerPrefs.SetFloat("PositionZkam1:", kamera.transform.position.z);
            PlayerPrefs.SetFloat("RotationXkam1:", kamera.transform.rotation.x);
            PlayerPrefs.SetFloat("RotationYkam1:", kamera.transform.rotation.y);
            PlayerPrefs.SetFloat("RotationZkam1:", kamera.transform.rotation.z);
            PlayerPrefs.Save();
        }
        // Loads slot two under Najato1:, with the same rebuild steps as slot one. Vinos is read
        // after the rebuild here, which does not change the result.
        if (PlayerPrefs.GetInt("Najato1:") == 1 && !ti)
        {
            HPpod = PlayerPrefs.GetInt("Pods1:");
            mech = PlayerPrefs.GetInt("Mech1:");
            fakel = PlayerPrefs.GetInt("Fakel1:");
            fvz = PlayerPrefs.GetInt("Fvz1:");
            HPMAX = PlayerPrefs.GetFloat("HPMAX1:");
            HP = PlayerPrefs.GetFloat("HP1:");
            oruj = PlayerPrefs.GetInt("Vzyatmech1:");
            Level = PlayerPrefs.GetInt("Level1:");
            Exp = PlayerPrefs.GetInt("Exp1:");
            prisel = PlayerPrefs.GetInt("Sel1:");
            uskor = PlayerPrefs.GetInt("Uskorenie1:");
            if (oruj == 1)
            {
                mechi.SetActive(true);
                mechicube.SetActive(false);
            }
            if (fvz == 1)
            {
                animator.SetBool("Torch", true);
                eff.SetActive(false);
                dostav = true;
            }
            if (uskor == 1)
            {
                animator.SetTrigger("Run");
            }
            if (prisel == 1)
            {
                animator.SetTrigger("Crouch");
                cc.radius = 0.5f;
                cc.center = new Vector3(0f, 0.6395f, 0f);
                cc.height = 1f;
            }
            Vinos = PlayerPrefs.GetFloat("Vinos1:");
            kolvopod.text = "" + HPpod;
            mytransform.position = new Vector3(PlayerPrefs.GetFloat("PositionX1:"), PlayerPrefs.GetFloat("PositionY1:"), PlayerPrefs.GetFloat("PositionZ1:"));
            mytransform.Rotate(PlayerPrefs.GetFloat("RotationX1:"), PlayerPrefs.GetFloat("RotationY1:"), PlayerPrefs.GetFloat("RotationZ1:"));
            kamera.transform.position = new Vector3(PlayerPrefs.GetFloat("PositionXkam1:"), PlayerPrefs.GetFloat("PositionYkam1:"), PlayerPrefs.GetFloat("PositionZkam1:"));
            kamera.transform.Rotate(PlayerPrefs.GetFloat("RotationXkam1:"), PlayerPrefs.GetFloat("RotationYkam1:"), PlayerPrefs.GetFloat("RotationZkam1:"));
            ti = true;
        }
        // Sbros is set on every frame that layer 3 is in Loshad while horse is false.
        if (animator.GetCurrentAnimatorStateInfo(3).IsName("Loshad") && !horse)
        {
            animator.SetTrigger("Sbros");
        }
        // Drawing the sword: dmech waits out dmechs (0.8 s after the first draw), then shows
        // mechi, triggers Mechis and plays audio[9].
        if (dmech)
        {
            dmechs -= Time.deltaTime;
            if (dmechs <= 0)
            {
                dmechs = 0.8f;
                dmech = false;
                mechi.SetActive(true);
                animator.SetTrigger("Mechis");
                source.PlayOneShot(audio[9], 0.3f);
            }
        }
        // Sheathing: audio[10] plays once when 0.1 s remain, with proig stopping repeats. At zero
        // mechi hides, Unmech fires and the timer resets to 1.1 s, so on later sheaths the sound
        // comes 1.0 s in.
        if (umech)
        {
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
                animator.SetTrigger("Unmech");
                proig = false;
            }
        }
        // Drawing needs the sword owned (mech 1), empty hands (oruj 0), Vibub closed, no sheathing
        // pending and no sword clip on layer 8.
        if (CnInputManager.GetButtonDown("Gun1") && oruj != 1)
        {
            if (!animator.GetCurrentAnimatorStateInfo(8).IsName("Withdrawing Sword") && !animator.GetCurrentAnimatorStateInfo(8).IsName("Sheathing Sword") && mech == 1 && !Vibub.activeInHierarchy && !umech && oruj == 0)
            {
                oruj = 1;
                dmech = true;
                zah = 0;
                buttons[2].color = colrs[0];
                animator.SetTrigger("DostMech");
                mechicube.SetActive(false);
            }
        }
        // Sheathing from the open Vibub screen. The draw above needs Vibub closed, so one press
        // never both draws and sheathes. This also starts otkriv1, sets timeScale to 1 when mp is
        // false so the 0.2 s timer can count, and restores the on-screen buttons and the
        // hide-state display.
        if (CnInputManager.GetButtonDown("Gun1"))
        {
            if (!animator.GetCurrentAnimatorStateInfo(8).IsName("Withdrawing Sword") && !animator.GetCurrentAnimatorStateInfo(8).IsName("Sheathing Sword") && oruj == 1 && Vibub.activeInHierarchy)
            {
                umech = true;
                zah = 0;
                buttons[2].color = colrs[0];
                animator.SetTrigger("UberMech");
                otkrivs = 0.2f;
                otkriv1 = true;
                if (!mp)
                {
                    Time.timeScale = 1;
                }
                knopka1.SetActive(true);
                knopka2.SetActive(true);
                knopka3.SetActive(true);
                if (hiden)
                {
                    states[0].SetActive(false);
                    states[1].SetActive(true);
                    buttons[6].color = colrs[1];
                }
                if (!hiden)
                {
                    states[1].SetActive(false);
                    states[0].SetActive(true);
                    buttons[6].color = colrs[0];
                }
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
        }
        // All three cases run inside one Gun2 press, so their own GetButtonDown checks are always
        // true. With both sword and torch held, the Vibub screen opens through otkriv. With only
        // the torch, it is put away. With the sword and no torch, the sword is sheathed. The oruj
        // and fvz tests keep the cases apart.
        if (CnInputManager.GetButtonDown("Gun2"))
        {
            if (!animator.GetCurrentAnimatorStateInfo(8).IsName("Withdrawing Sword") && !animator.GetCurrentAnimatorStateInfo(8).IsName("Sheathing Sword") && !animator.GetCurrentAnimatorStateInfo(9).IsName("Unarmed Equip Torch 01") && !animator.GetCurrentAnimatorStateInfo(9).IsName("Standing Disarm Bow") && oruj == 1 && fvz == 1)
            {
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
            if (CnInputManager.GetButtonDown("Gun2") && fvz == 1 && oruj == 0)
            {
                if (!animator.GetCurrentAnimatorStateInfo(9).IsName("Unarmed Equip Torch 01"))
                {
                    fvz = 0;
                    animator.SetBool("Torch", false);
                    animator.SetTrigger("Utorch");
                    utor = true;
                }
            }
            if (CnInputManager.GetButtonDown("Gun2") && oruj != 0 && fvz == 0)
            {
                if (!animator.GetCurrentAnimatorStateInfo(8).IsName("Withdrawing Sword"))
                {
                    if (oruj == 1)
                    {
                        umech = true;
                        zah = 0;
                        buttons[2].color = colrs[0];
                        animator.SetTrigger("UberMech");
                    }
                    oruj = 0;
                }
            }
        }
        // Time.deltaTime is 0 while timeScale is 0, which is why the openers set timeScale to 1
        // first. After 0.2 s, otkriv stops time again unless mp is set, showing Vibub and hiding
        // Selektor. otkriv1 below does the reverse, and both share otkrivs.
        if (otkriv)
        {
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
        // Putting the torch away: eff hides when 0.4 s remain. At zero, audio[12] plays and torch
        // hides. The timer then resets to 0.5, so only the first time starts from the field's own
        // value.
        if (utor)
        {
            utors -= Time.deltaTime;
            if (utors <= 0.4f)
            {
                eff.SetActive(false);
            }
            if (utors <= 0)
            {
                utors = 0.5f;
                utor = false;
                source.PlayOneShot(audio[12], 0.3f);
                torch.SetActive(false);
            }
        }
        // Taking the torch out, timed from 1.5 s after the first use: audio[12] once at 0.6
        // remaining (guarded by sr), torch shown from 0.5 remaining, eff shown at zero. Counting
        // from 1.5, that is 0.9 s, 1.0 s and 1.5 s after the press.
        if (dostav)
        {
            timfak -= Time.deltaTime;
            if (timfak <= 0.6f && !sr)
            {
                source.PlayOneShot(audio[12], 0.3f);
                sr = true;
            }
            if (timfak <= 0.5f)
            {
                torch.SetActive(true);
            }
            if (timfak <= 0)
            {
                timfak = 1.5f;
                dostav = false;
                eff.SetActive(true);
                sr = false;
            }
        }
        // Hiding toggles hiden. states[1] is shown when hidden and states[0] otherwise, with
        // buttons[6] lit when hidden. hidens stops the second if from undoing the first in the
        // same press, and it is cleared at the top of each frame.
        if (CnInputManager.GetButtonDown("Hiding"))
        {
            if (!hiden && !hidens)
            {
                hiden = true;
                states[0].SetActive(false);
                states[1].SetActive(true);
                buttons[6].color = colrs[1];
                hidens = true;
            }
            if (hiden && !hidens)
            {
                hiden = false;
                states[1].SetActive(false);
                states[0].SetActive(true);
                buttons[6].color = colrs[0];
                hidens = true;
            }
        }
        // Torch: taken out when owned (fakel 1), not held, and Vibub closed. Put away when held
        // and Vibub is open, which also closes Vibub through otkriv1 and restores the buttons. The
        // Vibub test keeps the two from both firing.
        if (CnInputManager.GetButtonDown("Torch"))
        {
            if (!animator.GetCurrentAnimatorStateInfo(9).IsName("Unarmed Equip Torch 01") && !animator.GetCurrentAnimatorStateInfo(9).IsName("Standing Disarm Bow"))
            {
                if (fakel == 1 && fvz == 0 && !Vibub.activeInHierarchy)
                {
                    fvz = 1;
                    animator.SetBool("Torch", true);
                    eff.SetActive(false);
                    dostav = true;
                }
                if (fvz == 1 && Vibub.activeInHierarchy)
                {
                    fvz = 0;
                    animator.SetBool("Torch", false);
                    animator.SetTrigger("Utorch");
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
                    if (hiden)
                    {
                        states[0].SetActive(false);
                        states[1].SetActive(true);
                        buttons[6].color = colrs[1];
                    }
                    if (!hiden)
                    {
                        states[1].SetActive(false);
                        states[0].SetActive(true);
                        buttons[6].color = colrs[0];
                    }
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
        }

        // The Jumping handler climbs up from a hang while descending, does a plain jump when
        // prignutmoj is set, or otherwise climbs toward the highest ledge in reach.
        if (CnInputManager.GetButtonDown("Jumping") && !vvode && !horse)
        {
            // From a descent (onWall and slezaet), Jumping turns back to Climb. The highest ledge
            // is chosen by bounds.max.y, and again col is not cleared first.
            if (onWall && slezaet && !animator.GetCurrentAnimatorStateInfo(0).IsName("JumpIdleLandHard"))
            {
                animator.SetBool("Climsl", false);
                onWall = true;
                feet.enabled = false;
                if (zah != 0)
                {
                    animator.SetTrigger("Idles");
                    zah = 0;
                    buttons[2].color = colrs[0];
                }
                animator.SetBool("Climb", true);
                slezaet = false;
                if (!isJump)
                {
                    for (int i = 0; i < poruchen.Count; i++)
                    {
                        if (col == null)
                        {
                            col = poruchen[i];
                        }
                        else if (poruchen[i].bounds.max.y > col.bounds.max.y)
                        {
                            col = poruchen[i];
                        }
                    }
                    // Only in Jump_place_ALL. A ledge 2 or more above the feet plays Pereprigs. A
                    // lower one named Poruz+f or Porux+f is climbed over. slezaet was just set
                    // false, so its test inside passes.
                    if (col != null && curentState.IsName("Jump_place_ALL"))
                    {
                        colMove = col;
                        newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                        cc.enabled = false;
                        isJump = true;
                        if (onWall && col.transform.position.y >= mytransform.position.y + 2f)
                        {
                            animator.SetTrigger("Pereprigs");
                        }
                        if ((col.transform.position.y < mytransform.position.y + 2f && col.name == "Poruz+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet) || (col.transform.position.y < mytransform.position.y + 2f && col.name == "Porux+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet))
                        {
                            // Finishing the climb: ClimbFinish, the yaw nudge below, and crouch
                            // restored if it was held. zalz then lifts the body 0.2 one second
                            // later, and vremyapr keeps cc off for vremyaprig.
                            animator.SetBool("Climb", false);
                            animator.SetTrigger("ClimbFinish");
                            // The eight ranges of the body's yaw in degrees nudge it 0.2 forward
                            // over the ledge.
                            if (mytransform.eulerAngles.y >= 0f && mytransform.eulerAngles.y < 45f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                            }
                            // Example: a yaw of 60° adds 0.2 to both x and z, about 0.28 in all
                            // along the diagonal; a yaw of 100° adds 0.2 to x only.
                            if (mytransform.eulerAngles.y >= 45f && mytransform.eulerAngles.y < 90f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                            }
                            if (mytransform.eulerAngles.y >= 90f && mytransform.eulerAngles.y < 135f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                            }
                            if (mytransform.eulerAngles.y >= 135f && mytransform.eulerAngles.y < 180f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                            }
                            if (mytransform.eulerAngles.y >= 180f && mytransform.eulerAngles.y < 225f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                            }
                            if (mytransform.eulerAngles.y >= 225f && mytransform.eulerAngles.y < 270f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                            }
                            if (mytransform.eulerAngles.y >= 270f && mytransform.eulerAngles.y < 315f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                            }
                            if (mytransform.eulerAngles.y >= 315f && mytransform.eulerAngles.y < 360f)
                            {
                                mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                            }
                            // crouched decides whether the player ends crouched, as in the descent
                            // branches.
                            if (!crouched)
                            {
                                prisel = 0;
                                buttons[1].color = colrs[0];
                                buttons[5].color = colrs[0];
                            }
                            if (crouched)
                            {
                                prisel = 1;
                                buttons[1].color = colrs[1];
                                buttons[5].color = colrs[1];
                                animator.SetTrigger("Crouch");
                                crouched = false;
                            }
                            zalz = true;
                            zalaz = 1f;
                            cc.height = 1.7f;
                            cc.radius = 0.3f;
                            cc.center = new Vector3(0f, 1.1f, 0f);
                            zah = 0;
                            buttons[2].color = colrs[0];
                            uskor = 0;
                            buttons[0].color = colrs[0];
                            buttons[4].color = colrs[0];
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
            else if (prignutmoj)
            {
                // A plain jump happens here only without prig; with prig, the vault handler near
                // the top takes the press.
                if (!prig)
                {
                    if (dvig == 0)
                    {
                        prisel = 0;
                        buttons[1].color = colrs[0];
                        buttons[5].color = colrs[0];
                        cc.height = 1.7f;
                        cc.radius = 0.3f;
                        cc.center = new Vector3(0f, 1.1f, 0f);
                        zah = 0;
                        buttons[2].color = colrs[0];
                        uskor = 0;
                        buttons[0].color = colrs[0];
                        buttons[4].color = colrs[0];
                        animator.SetTrigger("JumpIdle");
                    }
                    if (dvig == 1)
                    {
                        animator.SetTrigger("JumpWalk");
                    }
                }
            }
            else if (!isJump)
            {
                // Climb start: the highest ledge in poruchen is chosen, again without clearing col
                // first.
                for (int i = 0; i < poruchen.Count; i++)
                {
                    if (col == null)
                    {
                        col = poruchen[i];
                    }
                    else if (poruchen[i].bounds.max.y > col.bounds.max.y)
                    {
                        col = poruchen[i];
                    }
                }
                if (col != null)
                {
                    // The ~ turns the list into every layer except 0, 2, 3, 8, 9, 11 and 16. The
                    // ray starts at chest height (position + up), points at col, and is as long as
                    // the feet-to-ledge distance. The climb goes ahead only if the first hit is
                    // col itself, so that nothing on those layers lies in between.
                    int climbMask = ~(1 << 0 | 1 << 2 | 1 << 3 | 1 << 8 | 1 << 9 | 1 << 11 | 1 << 16);
                    Ray climbRay = new Ray(mytransform.position + mytransform.up, col.transform.position - mytransform.position - mytransform.up);
                    RaycastHit climbHit;
                    if (Physics.Raycast(climbRay, out climbHit, Vector3.Distance(mytransform.position, col.transform.position), climbMask))
                    {
                        // Not hanging yet: take the ledge, turn off cc and start the move. A low
                        // Poruz+f or Porux+f ledge is climbed straight over; any other is grabbed
                        // to hang from.
                        if (climbHit.collider == col && !onWall)
                        {
                            colMove = col;
                            newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                            cc.enabled = false;
                            isJump = true;
                            if ((col.transform.position.y < mytransform.position.y + 2f && col.name == "Poruz+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet) || (col.transform.position.y < mytransform.position.y + 2f && col.name == "Porux+f" && !curentState.IsName("JumpIdleLandHard") && !curentState.IsName("ng_Wall_Finishll_Finish") && !slezaet))
                            {
                                animator.SetBool("Climb", false);
                                animator.SetTrigger("ClimbFinish");
                                if (mytransform.rotation.y >= 0f && mytransform.rotation.y < 45f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (mytransform.rotation.y >= 45f && mytransform.rotation.y < 90f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (mytransform.rotation.y >= 90f && mytransform.rotation.y < 135f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                                }
                                if (mytransform.rotation.y >= 135f && mytransform.rotation.y < 180f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 180f && mytransform.rotation.y < 225f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 225f && mytransform.rotation.y < 270f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 270f && mytransform.rotation.y < 315f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                                }
                                if (mytransform.rotation.y >= 315f && mytransform.rotation.y < 0f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (!crouched)
                                {
                                    prisel = 0;
                                    buttons[1].color = colrs[0];
                                    buttons[5].color = colrs[0];
                                }
                                if (crouched)
                                {
                                    prisel = 1;
                                    buttons[1].color = colrs[1];
                                    buttons[5].color = colrs[1];
                                    animator.SetTrigger("Crouch");
                                    crouched = false;
                                }
                                cc.height = 1.7f;
                                zalz = true;
                                zalaz = 1f;
                                cc.radius = 0.3f;
                                cc.center = new Vector3(0f, 1.1f, 0f);
                                zah = 0;
                                buttons[2].color = colrs[0];
                                uskor = 0;
                                buttons[0].color = colrs[0];
                                buttons[4].color = colrs[0];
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
                                // Hanging: crouched records a crouch to restore later, defend is
                                // dropped, and Climb starts with slezaet false.
                                if (curentState.IsName("Crouch"))
                                {
                                    crouched = true;
                                }
                                onWall = true;
                                feet.enabled = false;
                                if (zah != 0)
                                {
                                    animator.SetTrigger("Idles");
                                    zah = 0;
                                    buttons[2].color = colrs[0];
                                }
                                animator.SetBool("Climb", true);
                                slezaet = false;
                            }
                        }
                        else if (onWall && curentState.IsName("Jump_place_ALL"))
                        {
                            // Already hanging and in Jump_place_ALL: move on to the chosen ledge.
                            // Pereprigs plays for one 2 or more above, and the climb-over reset
                            // runs for a low +f ledge.
                            colMove = col;
                            newPoint = new Vector3(col.bounds.max.x * 0.2f, col.bounds.max.y * 1.3f, col.bounds.max.z * 0.2f);
                            cc.enabled = false;
                            isJump = true;
                            if (onWall && col.transform.position.y >= mytransform.position.y + 2f)
                            {
                                animator.SetTrigger("Pereprigs");
                            }
                            if ((col.transform.position.y < mytransform.position.y + 2f && col.name == "Poruz+f" && !slezaet) || (col.transform.position.y < mytransform.position.y + 2f && col.name == "Porux+f" && !slezaet))
                            {
                                animator.SetBool("Climb", false);
                                animator.SetTrigger("ClimbFinish");
                                if (mytransform.rotation.y >= 0f && mytransform.rotation.y < 45f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (mytransform.rotation.y >= 45f && mytransform.rotation.y < 90f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (mytransform.rotation.y >= 90f && mytransform.rotation.y < 135f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z);
                                }
                                if (mytransform.rotation.y >= 135f && mytransform.rotation.y < 180f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 180f && mytransform.rotation.y < 225f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 225f && mytransform.rotation.y < 270f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z - 0.2f);
                                }
                                if (mytransform.rotation.y >= 270f && mytransform.rotation.y < 315f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x - 0.2f, mytransform.position.y, mytransform.position.z);
                                }
                                if (mytransform.rotation.y >= 315f && mytransform.rotation.y < 0f)
                                {
                                    mytransform.position = new Vector3(mytransform.position.x + 0.2f, mytransform.position.y, mytransform.position.z + 0.2f);
                                }
                                if (!crouched)
                                {
                                    prisel = 0;
                                    buttons[1].color = colrs[0];
                                    buttons[5].color = colrs[0];
                                }
                                if (crouched)
                                {
                                    prisel = 1;
                                    buttons[1].color = colrs[1];
                                    buttons[5].color = colrs[1];
                                    animator.SetTrigger("Crouch");
                                    crouched = false;
                                }
                                cc.height = 1.7f;
                                zalz = true;
                                zalaz = 1f;
                                cc.radius = 0.3f;
                                cc.center = new Vector3(0f, 1.1f, 0f);
                                zah = 0;
                                buttons[2].color = colrs[0];
                                uskor = 0;
                                buttons[0].color = colrs[0];
                                buttons[4].color = colrs[0];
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
        // One second after a climb-over, the body is lifted 0.2 units, once.
        if (zalz)
        {
            zalaz -= Time.deltaTime;
            if (zalaz <= 0)
            {
                zalz = false;
                mytransform.position = new Vector3(mytransform.position.x, mytransform.position.y + 0.2f, mytransform.position.z);
            }
        }

        // robinv runs 0.1 s after a Portfel press; the press set timeScale to 1 so ojs can count.
        // vib 0 opens the inventory and vib 1 closes it, and vib returns to -1 after either.
        if (robinv)
        {
            ojs -= Time.deltaTime;
            if (ojs <= 0)
            {
                ojs = 0.1f;
                robinv = false;
                if (vib == 0)
                {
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
                    // Kinv parts are shown, Invent opens and time stops unless mp is set.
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
                    // Icons for list go into panel child 0. An item whose id is 0 to 34 sits in
                    // the slot with that index, and an id of -1 takes slot i. list items with a
                    // larger id get no icon here. Each icon's Opredpredm receives the item id, its
                    // list index as bil, the player and listed false.
                    int count = list.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // This check skips list indices beyond the panel's slot count.
                        if (Invent.transform.GetChild(0).childCount >= i)
                        {
                            if (list[i].id != -1)
                            {
                                if (list[i].id <= 34)
                                {
                                    img = Instantiate(iconka);
                                    img.transform.SetParent(Invent.transform.GetChild(0).GetChild(list[i].id).transform);
                                    img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);
                                    Opredpredm opred = img.GetComponent<Opredpredm>();
                                    opred.id = list[i].id;
                                    opred.bil = i;
                                    opred.yachn = true;
                                    opred.veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                    opred.player = gameObject;
                                    opred.listed = false;
                                    // Items with veh 1 get an enlarged icon scale.
                                    if (opred.veh == 1)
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
                                Opredpredm opred = img.GetComponent<Opredpredm>();
                                opred.id = i;
                                opred.bil = i;
                                opred.yachn = true;
                                opred.veh = list[i].GetComponent<podobr_mech>().nomerobj;
                                opred.player = gameObject;
                                opred.listed = false;
                                if (opred.veh == 1)
                                {
                                    img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                                }
                            }
                        }
                    }
                    // Items in lists with id 35 or more go into panel child 1 at slot id - 34; for
                    // example id 37 goes into child 3. They get listed true, and a smaller scale
                    // for veh 1.
                    int counts = lists.Count;
                    for (int i = 0; i < counts; i++)
                    {
                        if (Invent.transform.GetChild(1).childCount - 2 >= i && lists.Count > 0 && lists[i].id >= 35)
                        {
                            img = Instantiate(iconka);
                            img.transform.SetParent(Invent.transform.GetChild(1).GetChild(lists[i].id - 34).transform);
                            img.GetComponent<Image>().sprite = Resources.Load<Sprite>(lists[i].Icon);
                            Opredpredm opred = img.GetComponent<Opredpredm>();
                            opred.id = lists[i].id;
                            opred.bil = i;
                            opred.yachn = true;
                            opred.veh = lists[i].GetComponent<podobr_mech>().nomerobj;
                            opred.player = gameObject;
                            opred.listed = true;
                            if (opred.veh == 1)
                            {
                                img.transform.localScale = new Vector3(1.96327f, 0.9223069f, 1.349746f);
                            }
                        }
                    }
                }
                // Closing restores the buttons and the hide-state display, hides Kinv, and resets
                // both selections to -1. It then destroys the icon in each occupied slot, except
                // Panelka in panel 0 and child 0 of panel 1.
                if (vib == 1)
                {
                    Invent.SetActive(false);
                    knopka1.SetActive(true);
                    knopka2.SetActive(true);
                    knopka3.SetActive(true);
                    if (hiden)
                    {
                        states[0].SetActive(false);
                        states[1].SetActive(true);
                        buttons[6].color = colrs[1];
                    }
                    if (!hiden)
                    {
                        states[1].SetActive(false);
                        states[0].SetActive(true);
                        buttons[6].color = colrs[0];
                    }
                    knopka6.SetActive(true);
                    knopka7.SetActive(true);
                    knopka8.SetActive(true);
                    knopka9.SetActive(true);
                    knopka10.SetActive(true);
                    knopka11.SetActive(true);
                    knopka12.SetActive(true);
                    knopka13.SetActive(true);
                    knopka14.SetActive(true);
                    if (!mp)
                    {
                        Time.timeScale = 0;
                    }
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
                        if (Invent.transform.GetChild(0).GetChild(i).childCount > 0 && Invent.transform.GetChild(0).GetChild(i).name != "Panelka")
                        {
                            Destroy(Invent.transform.GetChild(0).GetChild(i).GetChild(0).gameObject);
                        }
                    }
                    for (int i = 1; i < Invent.transform.GetChild(1).childCount; i++)
                    {
                        if (Invent.transform.GetChild(1).GetChild(i).childCount > 0)
                        {
                            Destroy(Invent.transform.GetChild(1).GetChild(i).GetChild(0).gameObject);
                        }
                    }
                }
                vib = -1;
            }
        }
        // Udal drops the selected item. vibrch is its index in list or lists, and vibrchs is its
        // slot id. Below 35 means panel 0 and list; 35 or more means panel 1 and lists, at child
        // vibrchs - 34. The first case sets vibrch to -1, so the second cannot also run in the
        // same press.
        if (CnInputManager.GetButtonDown("Udal"))
        {
            if (vibrch != -1 && vibrchs < 35)
            {
                // The prefab named by the item is loaded from Resources and placed at the player.
                // Its pickup part, child 0 of child 0, is given the player and mechi.
                GameObject dropped = Instantiate(Resources.Load<GameObject>(list[vibrch].Prefab));
                dropped.transform.position = transform.position;
                GameObject pickup = dropped.transform.GetChild(0).GetChild(0).gameObject;
                pickup.GetComponent<podobr_mech>().player = gameObject;
                pickup.GetComponent<podobr_mech>().objec = mechi;
                // After the removal the later indices shift down by one, so every icon is
                // destroyed and rebuilt with new bil values. Destroy takes effect at the end of
                // the frame, so the old icons stay child 0 of their slots while the new ones are
                // parented after them.
                Destroy(Invent.transform.GetChild(0).GetChild(vibrchs).GetChild(0).gameObject);
                list.Remove(list[vibrch]);
                vibrch = -1;
                vibrchs = -1;
                for (int i = 0; i < Invent.transform.GetChild(0).childCount; i++)
                {
                    if (Invent.transform.GetChild(0).GetChild(i).childCount > 0 && Invent.transform.GetChild(0).GetChild(i).name != "Panelka")
                    {
                        Destroy(Invent.transform.GetChild(0).GetChild(i).GetChild(0).gameObject);
                    }
                }
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    if (Invent.transform.GetChild(0).childCount >= i)
                    {
                        if (list[i].id != -1)
                        {
                            img = Instantiate(iconka);
                            img.transform.SetParent(Invent.transform.GetChild(0).GetChild(list[i].id).transform);
                            img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);
                            Opredpredm opred = img.GetComponent<Opredpredm>();
                            opred.id = list[i].id;
                            opred.bil = i;
                            opred.yachn = true;
                            opred.veh = list[i].GetComponent<podobr_mech>().nomerobj;
                            opred.player = gameObject;
                            if (opred.veh == 1)
                            {
                                img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                            }
                        }
                        else
                        {
                            img = Instantiate(iconka);
                            img.transform.SetParent(Invent.transform.GetChild(0).GetChild(i).transform);
                            img.GetComponent<Image>().sprite = Resources.Load<Sprite>(list[i].Icon);
                            Opredpredm opred = img.GetComponent<Opredpredm>();
                            opred.id = i;
                            opred.bil = i;
                            opred.yachn = true;
                            opred.veh = list[i].GetComponent<podobr_mech>().nomerobj;
                            opred.player = gameObject;
                            if (opred.veh == 1)
                            {
                                img.transform.localScale = new Vector3(2.522385f, 1.184968f, 1.734137f);
                            }
                        }
                    }
                }
            }
            // The same steps for the second panel; the rebuilt icons use id - 34 as their slot.
            if (vibrch != -1 && vibrchs >= 35)
            {
                GameObject dropped = Instantiate(Resources.Load<GameObject>(lists[vibrch].Prefab));
                dropped.transform.position = transform.position;
                GameObject pickup = dropped.transform.GetChild(0).GetChild(0).gameObject;
                pickup.GetComponent<podobr_mech>().player = gameObject;
                pickup.GetComponent<podobr_mech>().objec = mechi;
                vibr = vibrchs;
                Destroy(Invent.transform.GetChild(1).GetChild(vibrchs - 34).GetChild(0).gameObject);
                lists.Remove(lists[vibrch]);
                vibrch = -1;
                vibrchs = -1;
                for (int i = 1; i < Invent.transform.GetChild(1).childCount; i++)
                {
                    if (Invent.transform.GetChild(1).GetChild(i).childCount > 0)
                    {
                        Destroy(Invent.transform.GetChild(1).GetChild(i).GetChild(0).gameObject);
                    }
                }
                int count = lists.Count;
                for (int i = 0; i < count; i++)
                {
                    if (Invent.transform.GetChild(1).childCount - 2 >= i)
                    {
                        img = Instantiate(iconka);
                        img.transform.SetParent(Invent.transform.GetChild(1).GetChild(lists[i].id - 34).transform);
                        img.GetComponent<Image>().sprite = Resources.Load<Sprite>(lists[i].Icon);
                        Opredpredm opred = img.GetComponent<Opredpredm>();
                        opred.id = lists[i].id;
                        opred.bil = i;
                        opred.yachn = true;
                        opred.veh = lists[i].GetComponent<podobr_mech>().nomerobj;
                        opred.player = gameObject;
                        opred.listed = true;
                        if (opred.veh == 1)
                        {
                            img.transform.localScale = new Vector3(1.96327f, 0.9223069f, 1.349746f);
                        }
                    }
                }
            }
        }
        // Menu1 opens the menu and stops time unless mp is set, or closes it and resumes.
        // menop[1], cleared at the top, stops the close branch from running in the same press as
        // the open.
        if (CnInputManager.GetButtonDown("Menu1"))
        {
            if (!menop[0] && !menop[1])
            {
                menu.SetActive(true);
                menop[0] = true;
                menop[1] = true;
                menucancel.GetComponent<Image>().enabled = true;
                if (!mp)
                {
                    Time.timeScale = 0;
                }
            }
            if (menop[0] && !menop[1])
            {
                menu.SetActive(false);
                menop[0] = false;
                menop[1] = true;
                menucancel.GetComponent<Image>().enabled = false;
                if (!mp)
                {
                    Time.timeScale = 1;
                }
            }
        }
        // Quests toggles menu2 in the same way, without touching timeScale.
        if (CnInputManager.GetButtonDown("Quests"))
        {
            if (!menop2[0] && !menop2[1])
            {
                menu2.SetActive(true);
                menop2[0] = true;
                menop2[1] = true;
                menucancel2.GetComponent<Image>().enabled = true;
            }
            if (menop2[0] && !menop2[1])
            {
                menu2.SetActive(false);
                menop2[0] = false;
                menop2[1] = true;
                menucancel2.GetComponent<Image>().enabled = false;
            }
        }
        // Portfel opens (vib 0) or closes (vib 1) the inventory through the robinv delay, setting
        // timeScale to 1 so the delay can run. ojid stops the second branch from undoing the first
        // in one press and is reset before the handler ends. otkril tracks whether the inventory
        // is open.
        if (CnInputManager.GetButtonDown("Portfel"))
        {
            if (!otkril && !ojid)
            {
                ojid = true;
                otkril = true;
                robinv = true;
                vib = 0;
                if (!mp)
                {
                    Time.timeScale = 1;
                }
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
        // Picking up upds: a ray toward it must first hit a collider with one of the listed tags,
        // which include Podorojnik; any other collider in the way cancels the pickup. On success
        // one HPpod is added, the message is hidden and the item is marked sobrin.
        if (CnInputManager.GetButtonDown("Podbor") && upod)
        {
            float distance = Vector3.Distance(upds.transform.position, mytransform.position);
            int podborMask = 1 << 8 | 1 << 9 | 1 << 10 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 16;
            if (Physics.Raycast(mytransform.position, upds.transform.position - mytransform.position, out homko, distance, podborMask))
            {
                if (homko.collider.tag == "Podorojnik" || homko.collider.tag == "Player" || homko.collider.tag == "Krov" || homko.collider.tag == "Water" || homko.collider.tag == "Leviy" || homko.collider.tag == "DCT" || homko.collider.tag == "Zonavih" || homko.collider.tag == "Sand" || homko.collider.tag == "Ruka" || homko.collider.tag == "Rukaprikrep" || homko.collider.tag == "Water1" || homko.collider.tag == "Grass")
                {
                    cc.height = 1.7f;
                    cc.radius = 0.3f;
                    cc.center = new Vector3(0f, 1.1f, 0f);
                    HPpod++;
                    kolvopod.text = "" + HPpod;
                    upod = false;
                    // The Pick up animation and the state reset happen only when the item is less
                    // than 0.7 above the feet and the player is not crouching.
                    if (upds.transform.position.y - mytransform.position.y < 0.7f && !curentState.IsName("Crouch"))
                    {
                        animator.SetTrigger("Pick up");
                        uskor = 0;
                        buttons[0].color = colrs[0];
                        buttons[4].color = colrs[0];
                        prisel = 0;
                        buttons[1].color = colrs[0];
                        buttons[5].color = colrs[0];
                        zah = 0;
                        buttons[2].color = colrs[0];
                    }
                    Soobschenie.SetActive(false);
                    upds.GetComponent<Podorojnik>().sobrin = true;
                }
            }
        }
        // otp blocks a new dodge for 0.4 s.
        if (otp)
        {
            otps -= Time.deltaTime;
            if (otps <= 0)
            {
                otp = false;
            }
        }
        // buttons[3] follows viibr.
        if (viibr)
        {
            buttons[3].color = colrs[1];
        }
        if (!viibr)
        {
            buttons[3].color = colrs[0];
        }
        // Dodging while moving with viibr: perotpr when not running, or when running with stamina
        // below 0.5 (&& binds tighter than ||). A running dodge with 0.5 or more stamina plays
        // otkats below and costs 0.5. The conditions exclude each other, and otp set by one blocks
        // the other in the same frame.
        if (dvig == 1 && !animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward") && !vvode && !onWall && !horse)
        {
            if (viibr && !otp && uskor == 0 || viibr && !otp && uskor == 1 && Vinos < 0.5f)
            {
                otp = true;
                otps = 0.4f;
                animator.SetTrigger("perotpr");
                moveVector = Vector3.zero;
            }
        }
        if (dvig == 1 && !animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward") && !vvode && !onWall && !horse && viibr && !otp && uskor == 1 && Vinos >= 0.5f)
        {
            Vinos -= 0.5f;
            otp = true;
            otps = 0.4f;
            animator.SetTrigger("otkats");
            moveVector = Vector3.zero;
        }
        // Inside fire (vogne) with cc on, once ogniv runs out gorit marks burning, Fire is shown
        // and sounds repeat: a crackle every 1 s and audio[3] every 19 s. Random.Range with int
        // arguments excludes the upper bound, so Range(4, 5) returns 4.
        if (vogne && cc.enabled)
        {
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
                    source.PlayOneShot(audio[Random.Range(4, 5)], 0.5f);
                }
                if (ogon2 <= 0)
                {
                    ogon2 = 19f;
                    source.PlayOneShot(audio[3], 0.25f);
                }
            }
        }
        // After leaving the fire with gorit1 set, burning goes on at Level / 10 HP per second, for
        // example 0.3 per second at Level 3. It stops when ogniv1 runs out or in vvode; then Fire
        // hides, the sound stops and both sound timers reset.
        if (!vogne && gorit1 && gorit)
        {
            HP -= Time.deltaTime / 10f * Level;
            ogon -= Time.deltaTime;
            ogon2 -= Time.deltaTime;
            if (ogon <= 0)
            {
                ogon = 1f;
                source.PlayOneShot(audio[Random.Range(4, 5)], 0.5f);
            }
            if (ogon2 <= 0)
            {
                ogon2 = 19f;
                source.PlayOneShot(audio[3], 0.25f);
            }
            ogniv1 -= Time.deltaTime;
            if (ogniv1 <= 0 || vvode)
            {
                Fire.SetActive(false);
                gorit1 = false;
                gorit = false;
                source.Stop();
                ogon = 1f;
                ogon2 = 19f;
            }
        }
        // kulak is untagged only while layer 2 plays archerHorseGetOff, and gets the ud tag again
        // afterwards. The tag checks make each change happen once.
        if (animator.GetCurrentAnimatorStateInfo(2).IsName("archerHorseGetOff"))
        {
            if (kulak.tag == "ud")
            {
                kulak.tag = "Untagged";
            }
        }
        else if (kulak.tag == "Untagged")
        {
            kulak.tag = "ud";
        }
        // Burning inside the fire costs the same Level / 10 HP per second.
        if (gorit && vogne)
        {
            HP -= Time.deltaTime / 10f * Level;
        }
        // Picking up a sword with Podbor when sword and podborpredm are both set. things needs at
        // least one entry, since things[0] decides the Pickupdr animation by the same 0.7 height
        // rule as above. Every entry of things gets can true, and the list is then emptied.
        if (sword && CnInputManager.GetButtonDown("Podbor") && podborpredm)
        {
            Soobschenie.SetActive(false);
            if (things[0].transform.position.y - mytransform.position.y < 0.7f && !curentState.IsName("Crouch"))
            {
                uskor = 0;
                buttons[0].color = colrs[0];
                buttons[4].color = colrs[0];
                prisel = 0;
                buttons[1].color = colrs[0];
                buttons[5].color = colrs[0];
                zah = 0;
                buttons[2].color = colrs[0];
                animator.SetTrigger("Pickupdr");
            }
            cc.height = 1.7f;
            cc.radius = 0.3f;
            cc.center = new Vector3(0f, 1.1f, 0f);
            podborpredm = false;
            sword = false;
            for (int i = 0; i < things.Count; i++)
            {
                things[i].GetComponent<podobr_mech>().can = true;
            }
            things.RemoveRange(0, things.Count);
        }

        // Hanging with no sideways input: the body slerps at 5 × deltaTime to the hang point,
        // using fl[4] and fl[5] for the Poruz names or fixed offsets of 0.38 in x and 1.7 in y for
        // the Porux names. While descending with prev set, the slide above handles position and
        // this part is skipped.
        if (onWall)
        {
            if (moveVector.x == 0)
            {
                if (!slezaet)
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



            // x ends up holding the CnInputManager axis, since the second assignment replaces the
            // first. mojn1 allows moving left (x < 0) and mojn2 right (x > 0); input in a blocked
            // direction zeroes moveVector.
            x = Input.GetAxis("Horizontal");
            x = CnInputManager.GetAxis("Horizontal");
            if (mojn1 == false && x < 0)
            {
                moveVector = Vector3.zero;
            }
            if (mojn2 == false && x > 0)
            {
                moveVector = Vector3.zero;
            }
            // The second half of the || is contained in the first, so this is mojn2 and x > 0.
            // Sideways movement along the ledge uses fl[6] for z, or a 0.28 offset in x, at twice
            // the settle speed (10 × deltaTime).
            if ((mojn2 == true && x > 0) || (mojn1 == false && x > 0 && mojn2 == true))
            {
                moveVector.x = Input.GetAxis("Horizontal");
                moveVector.x = CnInputManager.GetAxis("Horizontal");
                if (moveVector.x > 0)
                {

                    if (!slezaet)
                    {
                        if (col.name == "Poruz+")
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
                        if (col.name == "Poruz+")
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
            // The left-hand mirror: mojn1 and x < 0, with the same targets.
            if (mojn1 == true && x < 0 || mojn2 == false && x < 0 && mojn1 == true)
            {
                moveVector.x = Input.GetAxis("Horizontal");
                moveVector.x = CnInputManager.GetAxis("Horizontal");
                if (moveVector.x < 0)
                {
                    if (!slezaet)
                    {
                        if (col.name == "Poruz+")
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
                        if (col.name == "Poruz+")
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
        // Turning toward camera-relative input. It is skipped during a backward roll or dodge,
        // while otp runs, and while layer 11 plays Looking Around.
        if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Unarmed-Roll-Backward") && !animator.GetCurrentAnimatorStateInfo(1).IsName("Standing Dodge Backward") && !otp)
        {
            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("Looking Around"))
            {

                //движение по стенке
                if (mojn2 == true && mojn1 == true && onWall)
                {
                    // On a wall, turning needs both sides free (mojn1 and mojn2). proigr is
                    // cleared on horse; while proigr holds, no input is read and moveVector stays
                    // zero.
                    moveVector = Vector3.zero;

                    if (proigr && horse)
                    {
                        proigr = false;
                    }
                    if (!proigr)
                    {
                        moveVector.z = Input.GetAxis("Vertical");
                        moveVector.x = Input.GetAxis("Horizontal");
                        moveVector.x = CnInputManager.GetAxis("Horizontal");
                        moveVector.z = CnInputManager.GetAxis("Vertical");
                    }

                    // Turning needs input, cc on, otkl and povorotigr false, and timeScale exactly
                    // 1. Lerp by fixedDeltaTime × 12 covers 0.24 of the remaining turn each frame
                    // with a 0.02 fixed step, whatever the frame rate. With viibr the body snaps
                    // to the direction instead.
                    if ((moveVector.x != 0 || moveVector.z != 0) && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr)
                    {

                        if (!horse && !viibr)
                        {
                            moveVector = Cam.transform.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            Quaternion rot = Quaternion.LookRotation(moveVector);

                            mytransform.rotation = Quaternion.Lerp(mytransform.rotation, new Quaternion(mytransform.rotation.x, rot.y, rot.z, rot.w), Time.fixedDeltaTime * 12f);
                        }
                        if (viibr)
                        {
                            moveVector = Cam.transform.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            Quaternion rot = Quaternion.LookRotation(moveVector);
                            mytransform.rotation = rot;
                        }

                    }


                }
                //обычное движение
                if (onWall == false)
                {
                    // Off the wall the same input and turning rules apply, except that the smooth
                    // turn waits until layer 11 has left the get-up clips.
                    moveVector = Vector3.zero;
                    if (proigr && horse)
                    {
                        proigr = false;
                    }
                    if (!proigr)
                    {
                        moveVector.z = Input.GetAxis("Vertical");
                        moveVector.x = Input.GetAxis("Horizontal");
                        moveVector.x = CnInputManager.GetAxis("Horizontal");
                        moveVector.z = CnInputManager.GetAxis("Vertical");
                    }



                    if ((moveVector.x != 0 || moveVector.z != 0) && cc.enabled && !otkl && Time.timeScale == 1 && !povorotigr)
                    {
                        if (!horse)
                        {
                            if (!animator.GetCurrentAnimatorStateInfo(11).IsName("getting_up") && !animator.GetCurrentAnimatorStateInfo(11).IsName("getup_A") && !viibr)
                            {
                                moveVector = Cam.transform.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                                Quaternion rot = Quaternion.LookRotation(moveVector);

                                mytransform.rotation = Quaternion.Lerp(mytransform.rotation, new Quaternion(mytransform.rotation.x, rot.y, rot.z, rot.w), Time.fixedDeltaTime * 12f);

                            }
                        }
                        if (viibr)
                        {
                            moveVector = Cam.transform.TransformDirection(new Vector3(moveVector.x, 0, moveVector.z));
                            Quaternion rot = Quaternion.LookRotation(moveVector);
                            mytransform.rotation = rot;
                        }
                    }
                }
            }
        }

        // pade marks any frame spent off the ground; it clears when a landing ends a Fall.
        if (cc.isGrounded == false)
        {
            pade = true;
        }
        // Gallop is cleared once off the horse with FootIK enabled and layer 2 outside both blend
        // trees.
        if (animator.GetBool("Gallop") && !horse && GetComponent<FootIK>().enabled == true)
        {
            if (!animator.GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") && !animator.GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0"))
            {
                animator.SetBool("Gallop", false);
            }
        }

        if (cc.isGrounded == true && animator.GetBool("Fall") == true)
        {

            animator.SetBool("Fall", false);
            pade = false;
        }
        if (pade)
        {
            float wait = 0.5f;
            wait -= Time.deltaTime;
            if (wait <= 0)
            {
                animator.SetBool("Fall", true);

                cc.center = new Vector3(0f, 0.85f, 0f);
                wait = 0.5f;
            }

        }


        a = CnInputManager.GetAxis("gHorizontal");
        b = CnInputManager.GetAxis("gVertical");
        // Otpuskruk is called on every frame that onWall holds while source is playing.
        if ((onWall == true) && source.isPlaying)
        {
            Otpuskruk();
        }

    }
}
