/*
 * Makes a grass clump (the first child, gen) react when the player or the horse enters its
 * trigger. While they stay, gen sinks up to 0.2 units and turns toward them. After they leave, it
 * tilts upright and rises for two seconds. The grandchild bo is active, with a kinematic
 * Rigidbody, only during contact, and its Konch flag pauses the turning. With su set, the
 * component stays enabled and a coroutine sets the shared material's _Mul and _Cutoff from the Sun
 * object's hour; without su, it runs only during contact and recovery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grasscont : MonoBehaviour
{

    public GameObject oth;
    public Transform qu;
    public GameObject gen;
    public GameObject bo;
    public GameObject sun;
    /// <summary>
    /// y and w hold gen's starting rotation components; Update reuses them so that only the x and z
    /// parts follow the target.
    /// </summary>
    float y, w;
    /// <summary>
    /// gen's starting world height, the level it sinks below and rises back to.
    /// </summary>
    float tr;
    Vector3 pos;

    float h;

    Transform gens;

    public Renderer ren;
    public bool jelt;
    /// <summary>
    /// timm is true while the two-second tim countdown started by OnTriggerExit is running.
    /// </summary>
    private bool timm;

    private float tim;

    public bool su;

    // Use this for initialization
    void Start()
    {
        gen = transform.GetChild(0).gameObject;
        bo = gen.transform.GetChild(0).gameObject;
        // qu and gens both end up as gen's transform, so a LookAt through qu rotates gen itself.
        qu = gen.transform;
        y = gen.transform.rotation.y;
        w = gen.transform.rotation.w;
        tr = gen.transform.position.y;
        pos = gen.transform.position;
        gens = gen.transform;

        ren = gen.GetComponent<Renderer>();

        if (!ren.receiveShadows)
        {
            ren.receiveShadows = true;
        }

        Destroy(GetComponent<qb_Object>());
        bo.SetActive(false);

        if (su)
        {
            sun = GameObject.FindGameObjectWithTag("Sun");
        }

        // Without su, Update stays off until a trigger enables it; Unity still sends trigger
        // messages to a disabled component.
        if (!su)
        {
            GetComponent<Grasscont>().enabled = false;
        }

        if (!jelt && su)
        {
            // Writing sharedMaterial changes every renderer that uses this material, so jelt picks
            // one _Mul for all of them; the inequality check skips redundant writes.
            if (ren.sharedMaterial.GetFloat("_Mul") != 0.8f)
            {
                ren.sharedMaterial.SetFloat("_Mul", 0.8f);
            }
        }

        if (jelt && su)
        {
            if (ren.sharedMaterial.GetFloat("_Mul") != 1f)
            {
                ren.sharedMaterial.SetFloat("_Mul", 1f);
            }
        }
        



        if (su)
        {
            StartCoroutine(Sun());
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (oth != null)
        {

            // Sinks gen at half a unit per second until its height falls to 0.2 below tr.
            if (gens.position.y > tr - 0.2f)
            {
                gens.Translate(-transform.up * Time.deltaTime / 2);
            }
            // While bo's Konch reports another Grass collider, the clump holds its current
            // rotation instead of tracking oth.
            if (bo.GetComponent<Konch>().ye == false)
            {
            qu.LookAt(oth.transform);
            // The target keeps LookAt's x and z but the starting y and w; Slerp's first argument
            // is that target, the second the current rotation, with t = 2·deltaTime (about 0.033
            // at 60 fps).
            gens.rotation = Quaternion.Slerp(new Quaternion(qu.rotation.x, y, qu.rotation.z, w), gens.rotation, Time.deltaTime * 2f);
            }
        }
        

        
        
        // timm is cleared once tim reaches zero, so each exit runs the countdown only once.
        if (tim >= 0 && timm)
        {
            tim = tim - Time.deltaTime;

        }




        if (tim <= 0 && timm)
        {
            if (!su)
            {
            GetComponent<Grasscont>().enabled = false;
            }
            timm = false;
        }

        // Recovery runs while nobody is inside and tim is not negative; with su set this also runs
        // every frame before the first exit, because tim starts at 0.
        if (oth == null && tim >= 0)
        {
            // x·Sign(x) is |x|; each frame |x| and |z| shrink by 0.4·deltaTime, so 0.3 falls to
            // 0.05 in about 0.63 s.
            if (gens.rotation.x * Mathf.Sign(gens.rotation.x) > 0 || gens.rotation.z * Mathf.Sign(gens.rotation.z) > 0)
            {
                gens.rotation = new Quaternion(gens.rotation.x - (0.05f * Mathf.Sign(gens.rotation.x)) * Time.deltaTime * 8f, gens.rotation.y, gens.rotation.z - (0.05f * Mathf.Sign(gens.rotation.z)) * Time.deltaTime * 8f, gens.rotation.w);
            }

            // Snaps an axis to 0 once it is within 0.05; this also undoes the step applied to an
            // axis that was already 0, because Mathf.Sign(0) is 1.
            if ((gens.rotation.x * Mathf.Sign(gens.rotation.x)) <= 0.05f)
            {
                gens.rotation = new Quaternion(0, gens.rotation.y, gens.rotation.z, gens.rotation.w);
            }

            if ((gens.rotation.z * Mathf.Sign(gens.rotation.z)) <= 0.05f)
            {
                gens.rotation = new Quaternion(gens.rotation.x, gens.rotation.y, 0, gens.rotation.w);
            }


            if (gens.position.y <= tr)
            {
                gens.Translate(transform.up * Time.deltaTime / 5f);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // && binds before ||, so this matches a Player-tagged collider whose player component has
        // players set, or any collider named horseA_v2; GetComponent<player> runs only for
        // Player-tagged colliders.
        if (other.tag == "Player" && other.GetComponent<player>().players || other.name == "horseA_v2")
        {
            

            oth = other.gameObject;
            // Enabling is needed when su is off, since Start disabled the component; clearing timm
            // cancels a pending recovery countdown.
            GetComponent<Grasscont>().enabled = true;

            timm = false;

            bo.SetActive(true);
            // Unity reports trigger contacts only when one of the pair has a Rigidbody, so this
            // lets bo's Konch detect Grass during contact; OnTriggerExit destroys it again.
            bo.AddComponent<Rigidbody>();
            bo.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && other.GetComponent<player>().players == true || other.name == "horseA_v2")
        {
            
            oth = null;
            // Starts the two-second recovery, and resets Konch.ye so the next contact begins with
            // turning allowed.
            tim = 2f;

            timm = true;
            GetComponent<Grasscont>().enabled = true;
            Destroy(bo.GetComponent<Rigidbody>());
            bo.GetComponent<Konch>().ye = false;
            bo.SetActive(false);
        }
    }

    /// <summary>
    /// Every 0.5 s, reads the hour h and applies one band: [18,24) or [0,6), [6,7), [7,15), [15,17)
    /// or [17,18). The bands are disjoint, and an h outside 0–24 leaves the material unchanged.
    /// With jelt, the bands from 15 to 18 and the day band use higher values; for example, h = 16
    /// gives _Mul 1.5 and _Cutoff 0.23 instead of 1 and 0.24.
    /// </summary>
    IEnumerator Sun()
    {
        while (true)
        {
            if (h != sun.GetComponent<Changehoursofday>().h)
            {
                h = sun.GetComponent<Changehoursofday>().h;
            }

            if (!jelt)
            {

                if ((h >= 18f && h < 24f) || (h >= 0 && h < 6f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 0.5f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 0.5f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.15f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.15f);
                    }

                }

                if ((h >= 6f && h < 7f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 0.8f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 0.8f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.2f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.2f);
                    }

                }

                if ((h >= 7f && h < 15f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 1.3f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 1.3f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.274f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.274f);
                    }
                }

                if ((h >= 15f && h < 17f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 1f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 1f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.24f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.24f);
                    }

                }

                if ((h >= 17f && h < 18f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 0.8f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 0.8f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.2f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.2f);
                    }

                }
            }


            if (jelt)
            {

                if ((h >= 18f && h < 24f) || (h >= 0f && h < 6f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 0.5f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 0.5f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.15f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.15f);
                    }

                }

                if ((h >= 6f && h < 7f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 0.8f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 0.8f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.2f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.2f);
                    }

                }

                if ((h >= 7f && h < 15f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 2f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 2f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.251f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.251f);
                    }
                }

                if ((h >= 15f && h < 17f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 1.5f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 1.5f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.23f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.23f);
                    }

                }

                if ((h >= 17f && h < 18f))
                {
                    if (ren.sharedMaterial.GetFloat("_Mul") != 1f)
                    {
                        ren.sharedMaterial.SetFloat("_Mul", 1f);
                    }
                    if (ren.sharedMaterial.GetFloat("_Cutoff") != 0.22f)
                    {
                        ren.sharedMaterial.SetFloat("_Cutoff", 0.22f);
                    }

                }
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
