using UnityEngine;

/// <summary>
/// Foot placement of the player: in the IK pass each foot is set on the ground under it and
/// turned to its slope. The player's scripts switch it off while falling, climbing, riding or
/// swimming, when the animation alone places the feet.
/// </summary>
public class FootIK : MonoBehaviour
{
    /// <summary>
    /// Height of a foot's sole above the ground it stands on.
    /// </summary>
    public float footOffset = 0.1f;
    /// <summary>
    /// How far above and below the animated foot the ground is looked for.
    /// </summary>
    public float reach = 0.5f;
    /// <summary>
    /// Layer 2 (Ignore Raycast) is left out, so the player's own colliders are not taken for ground.
    /// </summary>
    public int groundLayers = ~(1 << 2);

    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        if (animator == null)
        {
            return;
        }
        PlaceFoot(AvatarIKGoal.LeftFoot, HumanBodyBones.LeftFoot);
        PlaceFoot(AvatarIKGoal.RightFoot, HumanBodyBones.RightFoot);
    }

    void PlaceFoot(AvatarIKGoal goal, HumanBodyBones bone)
    {
        Transform foot = animator.GetBoneTransform(bone);
        RaycastHit hit;
        if (foot != null && Physics.Raycast(foot.position + Vector3.up * reach, Vector3.down, out hit, reach * 2, groundLayers))
        {
            animator.SetIKPositionWeight(goal, 1);
            animator.SetIKRotationWeight(goal, 1);
            animator.SetIKPosition(goal, hit.point + Vector3.up * footOffset);
            animator.SetIKRotation(goal, Quaternion.FromToRotation(Vector3.up, hit.normal) * transform.rotation);
        }
        else
        {
            animator.SetIKPositionWeight(goal, 0);
            animator.SetIKRotationWeight(goal, 0);
        }
    }
}
