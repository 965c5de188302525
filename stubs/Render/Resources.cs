// Stand-in for Unity's Resources folder and TextAsset: the host registers assets under their paths;
// a path with nothing registered gives a blank placeholder of the asked type (missing art).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
        public byte[] bytes => Encoding.UTF8.GetBytes(content);
        public override string ToString() => content;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> blanks = new Dictionary<(string, Type), Object>();

        /// <summary>The host's side: puts an asset in the build under a Resources path (no extension).
        /// A GameObject registered here is a prefab: it is not part of any scene.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>The asset registered under the path (or, for a component type, that component of a
        /// registered prefab); else the same blank placeholder every time, named after the path's last part.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            path ??= "";
            if (assets.TryGetValue(path, out var a) && a)
            {
                if (systemTypeInstance.IsInstanceOfType(a)) return a;
                if (a is GameObject prefab && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    var c = prefab.GetComponent(systemTypeInstance);
                    if (c) return c;
                }
            }
            if (blanks.TryGetValue((path, systemTypeInstance), out var b) && b) return b;
            return blanks[(path, systemTypeInstance)] = Blank(path.Substring(path.LastIndexOf('/') + 1), systemTypeInstance);
        }

        static Object Blank(string name, Type type)
        {
            if (type.IsAbstract) return null;
            if (type == typeof(GameObject)) return new GameObject(name, false);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, false).AddComponent(type);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }
}
