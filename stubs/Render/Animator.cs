// Stand-in for Unity's Animator: parameters, the state of each layer (set by Play/CrossFade,
// its normalizedTime advancing), IK goals, humanoid bones; with AnimationClip and RuntimeAnimatorController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public enum HumanBodyBones
    {
        Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
        LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand
    }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        /// <summary>The host's side: a clip of that name and length in seconds; a looping clip plays on,
        /// a one-shot clip ends after one pass (see Animator).</summary>
        public AnimationClip(string name, float length, bool isLooping = false) { this.name = name; this.length = length; this.isLooping = isLooping; }
        public float length { get; private set; }
        public bool isLooping { get; private set; }
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] clips = new AnimationClip[0];
        public RuntimeAnimatorController() { }
        /// <summary>The host's side: a controller whose states play the clips of the same names.</summary>
        public RuntimeAnimatorController(params AnimationClip[] clips) { this.clips = clips ?? new AnimationClip[0]; }
        public AnimationClip[] animationClips => (AnimationClip[])clips.Clone();
        /// <summary>The host's side: one more clip, for a state of that name.</summary>
        public RuntimeAnimatorController AddClip(AnimationClip clip) { clips = clips.Append(clip).ToArray(); return this; }
        /// <summary>The host's side: the root motion of the controller's blend trees, as a local
        /// velocity in m/s for the animator's current parameters and states.</summary>
        public Func<Animator, Vector3> rootMotion;
        /// <summary>The host's side: the gravity weight of the current states' clips (Animator.gravityWeight):
        /// 0 where the clips keep the root's height (baked into the pose, as a swim), 1 if unset.</summary>
        public Func<Animator, float> gravityWeight;
        internal readonly List<(string from, string parameter, bool value, string to, int layer)> transitions =
            new List<(string, string, bool, string, int)>();
        /// <summary>The host's side: a transition of the controller's state machine, taken when the
        /// layer is in state `from` (null: any state) and the bool or trigger parameter has the value;
        /// a trigger is used up by it.</summary>
        public RuntimeAnimatorController Transition(string from, string parameter, bool value, string to, int layer = 0)
        {
            transitions.Add((from, parameter, value, to, layer));
            return this;
        }
        internal AnimationClip Clip(string state) => clips.FirstOrDefault(c => c != null && c.name == state);
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        /// <summary>Matches the state's name, or "Layer.State" (Unity's full path).</summary>
        public bool IsName(string name) => stateName != null && name != null && (name == stateName || name.EndsWith("." + stateName));
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    /// <summary>Plain animator: parameters are kept as set; each layer is in the state last set by
    /// Play/CrossFade (switched at once), whose time advances every frame. A state whose clip (found by
    /// name in runtimeAnimatorController) does not loop goes back, after one pass, to the last looping
    /// state of its layer (none if there was none). A state without a clip counts as a looping 1 s state.</summary>
    public class Animator : Behaviour
    {
        class Layer { public string state, previous; public float time; }

        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float posWeight, float rotWeight)> ik =
            new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        readonly Dictionary<HumanBodyBones, Transform> bones = new Dictionary<HumanBodyBones, Transform>();

        public bool applyRootMotion = true;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float gravityWeight => runtimeAnimatorController?.gravityWeight?.Invoke(this) ?? 1f;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        /// <summary>As in Unity, a trigger is a bool that stays set until a transition or ResetTrigger uses it.</summary>
        public void SetTrigger(string name) { bools[name] = true; triggers.Add(name); }
        public void ResetTrigger(string name) => bools[name] = false;
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetFloat(string name, float value) => floats[name] = value;
        /// <summary>Moves the value toward the target, damped over dampTime.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(name);
            floats[name] = dampTime <= 0 ? value : cur + (value - cur) * deltaTime / (dampTime + deltaTime);
        }
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            var l = LayerAt(Math.Max(0, layer));
            if (l.state != stateName && !OneShot(l.state)) l.previous = l.state;
            l.state = stateName;
            l.time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * Length(stateName);
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) =>
            Play(stateName, layer, normalizedTimeOffset);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var l = LayerAt(layerIndex);
            float len = Length(l.state);
            return new AnimatorStateInfo { stateName = l.state, length = len, normalizedTime = l.state == null ? 0 : l.time / len };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = Clip(LayerAt(layerIndex).state);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }

        AnimationClip Clip(string state) => state == null ? null : runtimeAnimatorController?.Clip(state);
        bool OneShot(string state) { var c = Clip(state); return c != null && !c.isLooping; }
        float Length(string state) { var c = Clip(state); return c != null && c.length > 0 ? c.length : 1f; }
        Layer LayerAt(int index) => layers.TryGetValue(index, out var l) ? l : layers[index] = new Layer();

        float fallSpeed;

        /// <summary>Advances the states, then applies root motion (with gravity by its weight while airborne) through
        /// the object's CharacterController when it has an enabled one, as Unity does.</summary>
        void EngineUpdate()
        {
            foreach (var t in runtimeAnimatorController?.transitions ?? Enumerable.Empty<(string from, string parameter, bool value, string to, int layer)>())
            {
                var l = LayerAt(t.layer);
                if (t.from != null && l.state != t.from || GetBool(t.parameter) != t.value || l.state == t.to) continue;
                Play(t.to, t.layer);
                if (triggers.Contains(t.parameter)) bools[t.parameter] = false;
            }
            foreach (var l in layers.Values)
            {
                if (l.state == null) continue;
                l.time += Time.deltaTime;
                if (OneShot(l.state) && l.time >= Length(l.state)) { l.state = l.previous; l.previous = null; l.time = 0; }
            }
            if (!applyRootMotion || Time.deltaTime <= 0) return;
            Vector3 delta = runtimeAnimatorController?.rootMotion == null ? Vector3.zero
                : transform.rotation * runtimeAnimatorController.rootMotion(this) * Time.deltaTime;
            var cc = GetComponent<CharacterController>();
            if (cc != null && cc.enabled)
            {
                float weight = gravityWeight;
                fallSpeed = cc.isGrounded || weight <= 0 ? 0f : fallSpeed + Physics.gravity.y * weight * Time.deltaTime;
                cc.Move(delta + Vector3.up * fallSpeed * Time.deltaTime);
            }
            else transform.position += delta;
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { var g = Goal(goal); g.pos = goalPosition; ik[goal] = g; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { var g = Goal(goal); g.rot = goalRotation; ik[goal] = g; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { var g = Goal(goal); g.posWeight = Mathf.Clamp01(value); ik[goal] = g; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { var g = Goal(goal); g.rotWeight = Mathf.Clamp01(value); ik[goal] = g; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) => Goal(goal).pos;
        public Quaternion GetIKRotation(AvatarIKGoal goal) => Goal(goal).rot;
        public float GetIKPositionWeight(AvatarIKGoal goal) => Goal(goal).posWeight;
        public float GetIKRotationWeight(AvatarIKGoal goal) => Goal(goal).rotWeight;
        (Vector3 pos, Quaternion rot, float posWeight, float rotWeight) Goal(AvatarIKGoal goal) =>
            ik.TryGetValue(goal, out var g) ? g : (transform.position, transform.rotation, 0f, 0f);

        /// <summary>The child named for the bone ("Head", or "rig:Head") if the object has one; else a
        /// bone of the stand-in's own at a body height, which follows this object but is not one of
        /// its children (childCount, Find and GetComponentsInChildren do not see it).</summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            string n = humanBoneId.ToString();
            if (bones.TryGetValue(humanBoneId, out var b) && b) return b;
            var found = GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t != transform && (t.name == n || t.name.EndsWith(":" + n)));
            if (found != null) return bones[humanBoneId] = found;
            var bone = new GameObject(n, false).transform;
            bone.parentT = transform;
            bone.localPosition = new Vector3(0, BoneHeight(humanBoneId), 0);
            return bones[humanBoneId] = bone;
        }
        static float BoneHeight(HumanBodyBones b) => b switch
        {
            HumanBodyBones.Head => 1.6f, HumanBodyBones.Neck => 1.5f,
            HumanBodyBones.Chest or HumanBodyBones.LeftShoulder or HumanBodyBones.RightShoulder
                or HumanBodyBones.LeftUpperArm or HumanBodyBones.RightUpperArm => 1.35f,
            HumanBodyBones.Spine => 1.15f,
            HumanBodyBones.LeftUpperLeg or HumanBodyBones.RightUpperLeg => 0.9f,
            HumanBodyBones.LeftLowerLeg or HumanBodyBones.RightLowerLeg => 0.5f,
            HumanBodyBones.LeftFoot or HumanBodyBones.RightFoot => 0.1f,
            _ => 1f,
        };
    }
}
