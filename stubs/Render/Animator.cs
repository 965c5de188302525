// Stand-in for Unity's Animator: parameters, the state of each layer (set by Play/CrossFade,
// its normalizedTime advancing), the curves of the playing clips, IK goals, humanoid bones; with
// AnimationClip, AnimationCurve and RuntimeAnimatorController.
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

        internal readonly List<(string path, Type type, string property, AnimationCurve curve)> curves =
            new List<(string, Type, string, AnimationCurve)>();
        /// <summary>Keys a value of the object at relativePath under the animator (its transform's
        /// "localPosition.z", a component's "m_Enabled", a script's field) over the clip's time.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) =>
            curves.Add((relativePath, type, propertyName, curve));
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Keys joined by straight lines; before the first and after the last the value holds.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / Math.Max(1e-6f, keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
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
        internal readonly List<(string from, string parameter, bool value, string to, int layer, float duration)> transitions =
            new List<(string, string, bool, string, int, float)>();
        /// <summary>The host's side: a transition of the controller's state machine, taken when the
        /// layer is in state `from` (null: any state) and the bool or trigger parameter has the value;
        /// a trigger is used up by it. For its duration in seconds the state left still plays the
        /// values its clip keys that the new state's clip does not.</summary>
        public RuntimeAnimatorController Transition(string from, string parameter, bool value, string to, int layer = 0, float duration = 0)
        {
            transitions.Add((from, parameter, value, to, layer, duration));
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
        class Layer { public string state, previous, left; public float time, leftTime, fade; }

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
            foreach (var t in runtimeAnimatorController?.transitions ?? Enumerable.Empty<(string from, string parameter, bool value, string to, int layer, float duration)>())
            {
                var l = LayerAt(t.layer);
                if (t.from != null && l.state != t.from || GetBool(t.parameter) != t.value || l.state == t.to) continue;
                (l.left, l.leftTime, l.fade) = (l.state, l.time, t.duration);
                Play(t.to, t.layer);
                if (triggers.Contains(t.parameter)) bools[t.parameter] = false;
            }
            foreach (var l in layers.Values)
            {
                if ((l.fade -= Time.deltaTime) <= 0) l.left = null;
                l.leftTime += Time.deltaTime;
                if (l.state == null) continue;
                l.time += Time.deltaTime;
                if (OneShot(l.state) && l.time >= Length(l.state)) { l.state = l.previous; l.previous = null; l.time = 0; }
            }
            ApplyCurves();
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

        readonly Dictionary<(Object target, string property), float> defaults = new Dictionary<(Object, string), float>();

        /// <summary>As Unity's states with write defaults: a value keyed by a clip of the controller takes
        /// the playing clip's curve at the layer's time (or the curve of the state a transition is leaving),
        /// and its value from before the animator first keyed it while no playing clip keys it.</summary>
        void ApplyCurves()
        {
            var clips = runtimeAnimatorController?.animationClips ?? new AnimationClip[0];
            if (!clips.Any(c => c.curves.Count > 0)) return;
            var values = new Dictionary<(Object target, string property), float>();
            Layer Playing(AnimationClip clip) => layers.Values.FirstOrDefault(l => l.state == clip.name);
            Layer Leaving(AnimationClip clip) => layers.Values.FirstOrDefault(l => l.left == clip.name);
            // The values of clips that play win over those of states being left, which win over defaults.
            foreach (var clip in clips.OrderBy(c => Playing(c) != null ? 2 : Leaving(c) != null ? 1 : 0))
            {
                var playing = Playing(clip);
                var leaving = playing == null ? Leaving(clip) : null;
                float time = playing?.time ?? leaving?.leftTime ?? 0f;
                foreach (var c in clip.curves)
                {
                    var target = Bound(c.path, c.type);
                    if (target == null) continue;
                    var key = (target, c.property);
                    if (!defaults.ContainsKey(key)) defaults[key] = Member(target, c.property, null);
                    values[key] = playing == null && leaving == null ? defaults[key] : c.curve.Evaluate(clip.isLooping ? time % clip.length : time);
                }
            }
            foreach (var v in values) Member(v.Key.target, v.Key.property, v.Value);
        }

        Object Bound(string path, Type type)
        {
            var t = string.IsNullOrEmpty(path) ? transform : transform.Find(path);
            if (t == null) return null;
            return type == typeof(GameObject) ? t.gameObject : type == typeof(Transform) ? t : t.GetComponent(type);
        }

        /// <summary>Reads (value null) or writes a keyed value: "a.b" is part b of member a, "m_Enabled"
        /// the component's enabled, "m_IsActive" the object's active state; a bool is true above 0.5.</summary>
        static float Member(Object target, string property, float? value)
        {
            if (target is GameObject go && property == "m_IsActive")
            {
                if (value.HasValue) go.SetActive(value.Value > 0.5f);
                return go.activeSelf ? 1f : 0f;
            }
            string[] parts = (property == "m_Enabled" ? "enabled" : property).Split('.');
            object holder = target;
            var outer = Find(holder.GetType(), parts[0]);
            object inner = Get(outer, holder);
            if (parts.Length == 1)
            {
                if (value.HasValue) Set(outer, holder, Convert(value.Value, inner));
                return System.Convert.ToSingle(inner);
            }
            var part = Find(inner.GetType(), parts[1]);
            if (value.HasValue) { Set(part, inner, value.Value); Set(outer, holder, inner); }
            return System.Convert.ToSingle(Get(part, inner));
        }
        static object Convert(float v, object like) => like is bool ? v > 0.5f : like is int ? (object)Mathf.RoundToInt(v) : v;
        static System.Reflection.MemberInfo Find(Type t, string name) =>
            (System.Reflection.MemberInfo)t.GetField(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            ?? t.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        static object Get(System.Reflection.MemberInfo m, object o) => m is System.Reflection.FieldInfo f ? f.GetValue(o) : ((System.Reflection.PropertyInfo)m).GetValue(o);
        static void Set(System.Reflection.MemberInfo m, object o, object v)
        {
            if (m is System.Reflection.FieldInfo f) f.SetValue(o, v); else ((System.Reflection.PropertyInfo)m).SetValue(o, v);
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
