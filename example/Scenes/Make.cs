using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example.Scenes
{
    /// <summary>Builds scene objects as the editor would: named objects with components.</summary>
    public static class Make
    {
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
            Obj(name, parent, active).AddComponent<T>();

        /// <summary>Links each unset public GameObject, Transform, UI or audio field of a script to an
        /// object of its own named after the field, under the given parent, as the scene's links
        /// would (colliders and scripts are left to the scene's builder).</summary>
        public static void Link(Component script, Transform parent, params string[] except)
        {
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(script) is Object o && o != null || System.Array.IndexOf(except, f.Name) >= 0) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(script, Obj(f.Name, parent));
                else if (t == typeof(Transform)) f.SetValue(script, Obj(f.Name, parent).transform);
                else if (t == typeof(Image) || t == typeof(Text) || t == typeof(AudioSource) || t == typeof(Camera))
                    f.SetValue(script, Obj(f.Name, parent).AddComponent(t));
            }
        }

        /// <summary>Blank objects named name0, name1 ... under the parent.</summary>
        public static GameObject[] Objs(string name, int count, Transform parent = null, bool active = true)
        {
            var list = new GameObject[count];
            for (int i = 0; i < count; i++) list[i] = Obj(name + i, parent, active);
            return list;
        }

        /// <summary>The player's hard fall in its controller: the fall clip and the lying state (Downs) hold
        /// the body flat on its face (the hips low, pitched forward), so a landing or a throw that ends the
        /// animation leaves it lying; the get-ups of layer 11 play once.</summary>
        public static void LieFlat(RuntimeAnimatorController controller)
        {
            var down = new AnimationClip("Downs", 1, true);
            foreach (var clip in new[] { Array.Find(controller.animationClips, c => c.name == "Fall"), down })
            {
                clip.SetCurve("Hips", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0, 0)));
                clip.SetCurve("Hips", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, 0.2f)));
                clip.SetCurve("Hips", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0, 0)));
                clip.SetCurve("Hips", typeof(Transform), "localEulerAngles.x", new AnimationCurve(new Keyframe(0, 80)));
            }
            controller.AddClip(down).AddClip(new AnimationClip("getting_up", 1.5f)).AddClip(new AnimationClip("getup_A", 1.5f))
                .Transition(null, "Downs", true, "Downs").Transition("Downs", "Downs", false, "Idle");
        }

        /// <summary>Silent clips standing in for the sounds (missing art is a blank placeholder).</summary>
        public static AudioClip[] Clips(string name, int count)
        {
            var list = new AudioClip[count];
            for (int i = 0; i < count; i++) list[i] = AudioClip.Create(name + i, 22050, 1, 44100, false);
            return list;
        }
    }
}
