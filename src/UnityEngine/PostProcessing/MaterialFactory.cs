/*
 * Caches one Material per shader name. Get finds the shader on first request, builds a DontSave
 * material named after the last path segment and reuses it afterwards. Dispose destroys every
 * cached material and empties the cache, after which Get builds fresh ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // An unknown name throws and is not cached, so each later call searches again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // For example, A/B/Bloom gives PostFX - Bloom, and a name without a slash is used
                // whole because LastIndexOf returns -1. DontSave keeps the material out of scenes
                // and unused-asset unloading, so Dispose has to destroy it.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            var enm = m_Materials.GetEnumerator();

            while (enm.MoveNext())
            {
                var mat = enm.Current.Value;
                GraphicsUtils.Destroy(mat);
            }

            m_Materials.Clear();
        }
    }
}
