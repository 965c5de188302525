using UnityEngine;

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
    }
}
