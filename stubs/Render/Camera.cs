// Stand-in for Unity's Camera (a pinhole on the Screen's size), Light and RenderSettings: they
// hold their values; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public DepthTextureMode depthTextureMode;

        /// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
        public static Camera main => EngineHost.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>Screen pixels from the bottom left (x, y) and the depth along the view (z).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3((p.x / (z * h * aspect) + 1f) * 0.5f * Screen.width, (p.y / (z * h) + 1f) * 0.5f * Screen.height, p.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
        static RenderSettings() => Reset();
        internal static void Reset()
        {
            skybox = null;
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f);
            ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f);
            ambientGroundColor = new Color(0.047f, 0.043f, 0.035f);
        }
    }
}
