/*
 * Handles the player character's physics-step state, trigger reactions, head aiming and hand IK
 * for the partial gg_anim class. FixedUpdate derives the flags proigr, srabs and dvig, feeds the
 * animator's Speed and Direction, and caches the current animator state. LateUpdate later reads
 * that cached state to decide whether the head may pitch. OnTriggerEnter and OnTriggerExit keep
 * pickup, wall and zone flags in step with the lists things and walls, and subtract hit damage
 * from HP with amounts chosen by zah. Hits taken while onWall call Otpuskruk, which drops the
 * character off the wall and resets controller size, zah, uskor and button colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class gg_anim : MonoBehaviour
{

    /// <summary>
    /// Lowers gravityforce by 0.5 per second of elapsed time, e.g. by 0.01 over a 0.02 s step; it
    /// only changes the stored value.
    /// </summary>
    void Gravity()
    {

        gravityforce -= 0.5f * Time.deltaTime;

    }
    





    void FixedUpdate()
    {

        RaycastHit hit;

        // nearcol is the layer mask for the downward ground probe below; only colliders on its set
        // layers count as ground.
        int nearcol = 29712;

        // proigr is raised only while uskor is 1, the controller falls faster than 1.5 units per
        // second, no masked collider lies within 0.8 units below, and neither vvode nor voda is
        // set; every other case clears it on each step.
        if (uskor == 1)
        {
            if (cc.velocity.y < -1.5f && !Physics.Raycast(mytransform.position, -Vector3.up, out hit, 0.8f, nearcol) && !vvode && !voda)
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




        // While hud and horse are both set, tis is held at 1 and srabs stays on.
        if (hud && horse)
        {
            tis = 1;
            srabs = true;
        }


        // After hud clears, srabs lingers until tis runs out; inside FixedUpdate Time.deltaTime is
        // the fixed step, so with 0.02 s steps that takes about 50 steps, or one second.
        if (srabs && !hud)
        {
            tis -= Time.deltaTime;

            if (tis <= 0)
            {
                tis = 1;
                srabs = false;
            }
        }




        // Normal locomotion: Speed and Direction follow moveVector z and x, damped over 0.1 s so
        // the blend eases toward the input instead of snapping to it.
        if (!hpri && !srabs)
        {
            animator.SetFloat("Speed", moveVector.z, 0.1f, Time.deltaTime);
            animator.SetFloat("Direction", moveVector.x, 0.1f, Time.deltaTime);


        }

        // hpri or srabs replaces the input with a straight forward run; this is the complement of
        // the branch above, so exactly one pair of values is sent each step.
        if (hpri || srabs)
        {
            animator.SetFloat("Speed", 1, 0.1f, Time.deltaTime);
            animator.SetFloat("Direction", 0f, 0.1f, Time.deltaTime);
        }


        // Cached here and read by LateUpdate to choose how the head may turn; it reflects layer 0
        // as of the last physics step.
        curentState = animator.GetCurrentAnimatorStateInfo(0);


        // dvig is 1 whenever either planar input component is non-zero, however small, and 0
        // otherwise.
        if (moveVector.z != 0 || moveVector.x != 0)
        {
            dvig = 1;
        }
        else
        {
            dvig = 0;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        // Each entry adds the pickup to things, repeat entries included; sword and the message
        // stay on until OnTriggerExit empties the list.
        if (other.tag == "sword_podbor")
        {
            if (!sword)
            {
                sword = true;
            }

            Soobschenie.SetActive(true);

            things.Add(other.gameObject);
        }


        if (other.tag == "Podorojnik")
        {
            // A Podorojnik counts only when its pod is 0 and its Model is active in the hierarchy;
            // upds holds the last one entered.
            if (other.GetComponent<Podorojnik>().pod == 0 && other.GetComponent<Podorojnik>().Model.activeInHierarchy)
            {
                Soobschenie.SetActive(true);
                upod = true;
                upds = other.gameObject;
            }
            
        }

        // walls collects every jump-over trigger entered, and prig stays set while at least one
        // remains, because OnTriggerExit clears it only on an empty list.
        if (other.tag == "Перепрыг")
        {
            if (!prig)
            {
                prig = true;
            }

            walls.Add(other.gameObject);
        }




        // Fire starts only for the object tagged Player; vogne is set here and cleared again on
        // exit.
        if (other.tag == "Death" && this.tag == "Player")
        {
            ogniv = 1;
            vogne = true;

            source.PlayOneShot(audio[3], 0.25f);
        }



        // zah picks the damage table: 0 takes the full amounts, 1 smaller ones, and 2 can block
        // melee hits by spending Vinos. ToporBandita costs 0.12 / 0.08 / 0.04, SwordRic 0.15 / 0.1
        // / 0.05 and Arrow 0.05 / 0.04 / 0.04.
        if (zah == 0)
        {

            // otp shields only from ToporBandita and SwordRic hits; arrows and the mp hits below
            // do not check it.
            if (other.tag == "ToporBandita" && !otp)
            {
                HP -= 0.12f;
                // Otpuskruk clears onWall, so the Uron check that follows sees it false: a hit
                // while hanging both drops the character and fires Uron, unless Gallop is on.
                if (onWall)
                {
                    Otpuskruk();

                }
                if (!animator.GetBool("Gallop") && !onWall)
                {
                    animator.SetTrigger("Uron");
                }

                // Stopping the source first cuts any clip it is playing before the hit sound
                // starts.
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
                    animator.SetTrigger("Uron");
                }

                source.Stop();
                source.PlayOneShot(audio[1], 0.3f);
            }

            // Arrow hits play audio[2] at a lower volume instead of audio[1].
            if (other.tag == "Arrow")
            {
                HP -= 0.05f;
                if (onWall)
                {
                    Otpuskruk();

                }
                if (!animator.GetBool("Gallop") && !onWall)
                {
                    animator.SetTrigger("Uron");
                }

                source.Stop();
                source.PlayOneShot(audio[2], 0.15f);
            }

            // atak ends true only when other is none of the objects in ata: the loop breaks on a
            // match and sets true only at the last index. With three unrelated objects in ata it
            // becomes true at i = 2; with an empty ata it stays false, so ud, Supud and Sword hits
            // are ignored.
            if (mp)
            {
                atak = false;
                for (int i = 0; i < ata.Length; i++)
                {
                    if (ata[i] == (other.gameObject))
                    {
                        atak = false;
                        break;
                    }
                    else if (ata[i] != (other.gameObject) && i == ata.Length - 1)
                    {
                        atak = true;
                    }

                }

                // ud costs 0.015 here, 0.011 at zah 1 and 0.01 at zah 2; Supud costs 0.05, 0.02
                // and 0.02.
                if (other.tag == "ud" && atak)
                {
                    HP -= 0.015f;

                    if (onWall)
                    {
                        Otpuskruk();

                    }
                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        animator.SetTrigger("Uron");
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
                        animator.SetTrigger("Uron");
                    }

                    source.Stop();
                    source.PlayOneShot(audio[15], 0.3f);
                }


                if (other.tag == "Sword" && atak)
                {
                    // Sword damage comes from the hitting object's UronMecha.Uron instead of a
                    // fixed amount, so the same value applies under every zah when unblocked.
                    HP -= other.GetComponent<UronMecha>().Uron;


                    if (onWall)
                    {
                        Otpuskruk();

                    }
                    if (!animator.GetBool("Gallop") && !onWall)
                    {
                        animator.SetTrigger("Uron");
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }
            }

        }
        else if (zah == 1)
        {

            // zah 1 runs the same checks and reactions as zah 0, only with smaller amounts.
            if (other.tag == "ToporBandita" && !otp)
            {
                HP -= 0.08f;
                if (onWall)
                {
                    Otpuskruk();

                }
                if (!animator.GetBool("Gallop") && !onWall)
                {
                    animator.SetTrigger("Uron");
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
                    animator.SetTrigger("Uron");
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
                    animator.SetTrigger("Uron");
                }

                source.Stop();
                source.PlayOneShot(audio[2], 0.15f);
            }

            if (mp)
            {
                atak = false;
                for (int i = 0; i < ata.Length; i++)
                {
                    if (ata[i] == (other.gameObject))
                    {
                        atak = false;
                        break;
                    }
                    else if (ata[i] != (other.gameObject) && i == ata.Length - 1)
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
                        animator.SetTrigger("Uron");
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
                        animator.SetTrigger("Uron");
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
                        animator.SetTrigger("Uron");
                    }

                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }

            }

        }

        else if (zah == 2)
        {

            // At zah 2 a melee hit is blocked only when Vinos meets that hit's threshold and
            // either a forward ray within 1.5 units, starting at position plus mytransform.up
            // lowered by 0.2, hits a masked layer, or TargetSystem.najat is 1. Otherwise the hit
            // lands when najat is 0, and with any other najat value nothing happens. No Uron
            // trigger fires in this branch.
            if (other.tag == "ToporBandita" && !otp)
            {
                // Below 0.6 Vinos the axe always lands, for 0.04.
                if (Vinos < 0.6f)
                {
                    HP -= 0.04f;
                    if (onWall)
                    {
                        Otpuskruk();

                    }
                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }else if (Vinos >= 0.6f)
                { 
                    // Only layer 9 counts for axe and SwordRic blocks; the mp hits below also
                    // accept layer 8.
                    var layerMask = 1 << 9;

                    if (Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layerMask) || (targetsyst.GetComponent<TargetSystem>().najat == 1))
                    {
                        // A blocked axe costs 0.5 Vinos: from 0.7 it drops to 0.2, so the next axe
                        // hit lands because 0.2 is below 0.6.
                        Vinos -= 0.5f;


                        if (onWall)
                        {
                            Otpuskruk();

                        }
                        source.Stop();
                        // Random.Range with int bounds excludes the upper bound, so this picks
                        // audio[6] or audio[7].
                        source.PlayOneShot(audio[UnityEngine.Random.Range(6, 8)], 0.7f);
                        animator.SetTrigger("Otraj");


                    }
                    else if (targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {
                        HP -= 0.04f;
                        if (onWall)
                        {
                            Otpuskruk();

                        }
                        source.Stop();
                        source.PlayOneShot(audio[1], 0.3f);
                    }
                }
               
            }

            if (other.tag == "SwordRic" && !otp)
            {
                if (Vinos < 0.6f)
                {
                    HP -= 0.05f;
                    if (onWall)
                    {
                        Otpuskruk();

                    }
                    source.Stop();
                    source.PlayOneShot(audio[1], 0.3f);
                }else if (Vinos >= 0.6f)
                { 
                var layerMask = 1 << 9;

                    if (Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layerMask) || (targetsyst.GetComponent<TargetSystem>().najat == 1))
                    {

                        // SwordRic blocks cost the full 0.6 threshold, so Vinos at 0.6 drops to 0
                        // after one block.
                        Vinos -= 0.6f;

                        if (onWall)
                        {
                            Otpuskruk();

                        }
                        source.Stop();
                        source.PlayOneShot(audio[UnityEngine.Random.Range(6, 8)], 0.7f);
                        animator.SetTrigger("Otraj");

                    }
                    else if (targetsyst.GetComponent<TargetSystem>().najat == 0)
                    {
                        HP -= 0.05f;
                        if (onWall)
                        {
                            Otpuskruk();

                        }
                        source.Stop();
                        source.PlayOneShot(audio[1], 0.3f);
                    }
                }
            }

            if (mp)
            {
                atak = false;
                for (int i = 0; i < ata.Length; i++)
                {
                    if (ata[i] == (other.gameObject))
                    {
                        atak = false;
                        break;
                    }
                    else if (ata[i] != (other.gameObject) && i == ata.Length - 1)
                    {
                        atak = true;
                    }

                }

                // Declared once and reassigned in each branch, since every mp case builds the same
                // two-layer mask.
                LayerMask layerMask;

                if (other.tag == "ud" && atak)
                {
                    // ud needs only 0.1 Vinos to block and spends exactly that; starting from
                    // 0.35, three blocks bring it to about 0.05, after which ud hits land.
                    if (Vinos < 0.1f)
                    {
                        HP -= 0.01f;

                        if (onWall)
                        {
                            Otpuskruk();

                        }

                        source.Stop();
                        source.PlayOneShot(audio[15], 0.15f);
                    }else if (Vinos >= 0.1f)
                    { 
                         layerMask = (1 << 8) | (1 << 9);

                        if (Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layerMask) || (targetsyst.GetComponent<TargetSystem>().najat == 1))
                        {

                            Vinos -= 0.1f;

                            if (onWall)
                            {
                                Otpuskruk();

                            }
                            source.Stop();
                            source.PlayOneShot(audio[UnityEngine.Random.Range(6, 8)], 0.7f);
                            animator.SetTrigger("Otraj");

                        }
                        else if (targetsyst.GetComponent<TargetSystem>().najat == 0)
                        {
                            HP -= 0.01f;

                            if (onWall)
                            {
                                Otpuskruk();

                            }

                            source.Stop();
                            source.PlayOneShot(audio[15], 0.15f);
                        }
                    }
                }

                if (other.tag == "Supud" && atak)
                {
                    // Supud blocks need and spend 0.2; unblocked, it costs 0.02, as at zah 1.
                    if (Vinos < 0.2f)
                    {

                        HP -= 0.02f;

                        if (onWall)
                        {
                            Otpuskruk();

                        }

                        source.Stop();
                        source.PlayOneShot(audio[15], 0.15f);
                    }else if (Vinos >= 0.2f)
                    { 
                        layerMask = (1 << 8) | (1 << 9);
                        if (Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layerMask) || (targetsyst.GetComponent<TargetSystem>().najat == 1))
                        {

                            Vinos -= 0.2f;


                            if (onWall)
                            {
                                Otpuskruk();

                            }
                            source.Stop();
                            source.PlayOneShot(audio[UnityEngine.Random.Range(6, 8)], 0.7f);
                            animator.SetTrigger("Otraj");

                        }
                        else if (targetsyst.GetComponent<TargetSystem>().najat == 0)
                        {
                            HP -= 0.02f;

                            if (onWall)
                            {
                                Otpuskruk();

                            }

                            source.Stop();
                            source.PlayOneShot(audio[15], 0.15f);
                        }
                    }
                }


                if (other.tag == "Sword" && atak)
                {
                    // Sword blocks need and spend 0.6; unblocked hits take UronMecha.Uron with a
                    // quieter hit sound than at zah 0 or 1.
                    if (Vinos < 0.6f)
                    {
                        HP -= other.GetComponent<UronMecha>().Uron;


                        if (onWall)
                        {
                            Otpuskruk();

                        }

                        source.Stop();
                        source.PlayOneShot(audio[1], 0.15f);
                    }else if (Vinos >= 0.6f)
                    { 
                        layerMask = (1 << 8) | (1 << 9);
                        if (Physics.Raycast(mytransform.position + mytransform.up - new Vector3(0, 0.2f, 0), mytransform.forward, 1.5f, layerMask) || (targetsyst.GetComponent<TargetSystem>().najat == 1))
                        {
                            Vinos -= 0.6f;


                            if (onWall)
                            {
                                Otpuskruk();

                            }
                            source.Stop();
                            source.PlayOneShot(audio[UnityEngine.Random.Range(6, 8)], 0.7f);
                            animator.SetTrigger("Otraj");

                        }
                        else if (targetsyst.GetComponent<TargetSystem>().najat == 0)
                        {
                            HP -= other.GetComponent<UronMecha>().Uron;


                            if (onWall)
                            {
                                Otpuskruk();

                            }

                            source.Stop();
                            source.PlayOneShot(audio[1], 0.15f);
                        }
                    }
                }



            }

            // Arrows are never blocked at zah 2 and cost 0.04.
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



            // Checked after the zah chain, so entering a Zonavih zone sets vzon under any zah.
            if (other.tag == "Zonavih")
        {
            vzon = true;
        }





    }

    private void OnTriggerExit(Collider other)
    {


        // Leaving fire clears vogne; if gorit is set, ogniv1 becomes 5 and gorit1 is raised,
        // otherwise the audio source is stopped.
        if (other.tag == "Death" && this.tag == "Player")
        {

            vogne = false;
            if (gorit)
            {
                ogniv1 = 5;
                gorit1 = true;
            }
            if (!gorit)
            {
                source.Stop();
            }
        }

        if (other.tag == "Перепрыг")
        {

            // The leaving wall is taken out of walls; prig clears only when no overlapping wall
            // remains.
            if (walls.Count>0)
            {
                for (int i = 0; i < walls.Count; i++)
                {
                    if (walls[i] == (other.gameObject))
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


        // Leaving any Podorojnik clears upod and hides the message, without checking which object
        // upds holds.
        if (other.tag == "Podorojnik")
        {
            upod = false;
            Soobschenie.SetActive(false);
           
        }


        if (other.tag == "sword_podbor")
        {


            // The message is hidden only once things is empty, so it stays up while another pickup
            // still overlaps.
            if (things.Count > 0)
            {
                for (int i = 0; i < things.Count; i++)
                {
                    if (things[i] == (other.gameObject))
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

    /// <summary>
    /// Runs after the animator has posed the skeleton, so the head rotation set here overrides the
    /// animation for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (animator.enabled)
        {

            // A LookAt toward cms[0] supplies the yaw; the head is then re-aimed at cms[1] for the
            // pitch, and both are combined below.
            head.LookAt(cms[0].transform);


            float rotx = head.localEulerAngles.y;

            // Local Euler angles come back in 0..360, and mapping (180, 360] down gives a signed
            // yaw: 300 becomes -60, and 200 becomes -160, which the clamp turns into -70.
            if (rotx <= 360 && rotx > 180)
            {
                rotx -= 360;
            }

            perems = Mathf.Clamp(rotx, -70, 70);



            head.LookAt(cms[1].transform);


            // Pitch keeps the raw 0..360 Euler value and is not clamped.
            float roty = head.localEulerAngles.x;


            perems2 = roty;


            // While crouching or sliding, the head only turns sideways and pitch is forced to 0;
            // curentState comes from the last FixedUpdate.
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
    /// Ruka routes targets and Ruka2 routes targetss to the right hand (0) or left hand (1); any
    /// other value leaves that hand to the animation. When both pick the same hand, the Ruka2 goal
    /// is set last and wins.
    /// </summary>
    void OnAnimatorIK(int Layer)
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




    /// <summary>
    /// Returns the character from a wall or crouch to standing movement. It sets the Downs animator
    /// flag, clears the climb flags, restores the controller to height 1.7, radius 0.3 and center y
    /// 1.1, and resets zah, uskor and prisel to 0. Because zah becomes 0, later hits use the full
    /// damage amounts.
    /// </summary>
    private void Otpuskruk()
    {
        padau = true;
        animator.SetBool("Downs", true);
        animator.SetBool("Climsl", false);
        animator.SetBool("Climb", false);

        prisel = 0;



        // Buttons 0, 1, 2, 4 and 5 are recoloured with colrs[0] as their modes are reset.
        buttons[1].color = colrs[0];
        buttons[5].color = colrs[0];

        cc.height = 1.7f;
        cc.radius = 0.3f;
        cc.center = new Vector3(0, 1.1f, 0);
        zah = 0;
        buttons[2].color = colrs[0];

        uskor = 0;
        buttons[0].color = colrs[0];
        buttons[4].color = colrs[0];


        onWall = false;
        isJump = false;
        // The controller is enabled again, and col and colMove are cleared along with the other
        // flags.
        cc.enabled = true;
        prignutmoj = true;
        prisestmoj = true;
        col = null;
        colMove = null;
        slezaet = false;
    }


}
