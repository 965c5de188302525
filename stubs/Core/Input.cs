// Stand-in for Unity's Input and for the CnControls asset's CnInputManager (on-screen buttons and
// joysticks): Unity's one-frame "down"/"up" rules. The host's side presses, holds and releases
// named buttons and keys and sets axes, as the player or the on-screen controls would.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        F1, F2, F3, F4, F5, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> tapped = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        // The host's side.
        /// <summary>Presses a button or key for one frame: down now, released after the next frame.</summary>
        public static void Tap(string name) { Hold(name); tapped.Add(name); }
        public static void Tap(KeyCode key) => Tap(key.ToString());
        /// <summary>Presses a button or key and keeps it held until Release.</summary>
        public static void Hold(string name) { if (held.Add(name)) down.Add(name); }
        public static void Release(string name) { if (held.Remove(name)) up.Add(name); }
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var t in tapped) if (held.Remove(t)) up.Add(t);
            tapped.Clear();
        }
        internal static void ResetAll() { held.Clear(); down.Clear(); up.Clear(); tapped.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

        // Unity's side.
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetMouseButton(int b) => held.Contains("Mouse" + b);
        public static bool GetMouseButtonDown(int b) => down.Contains("Mouse" + b);
        public static bool GetMouseButtonUp(int b) => up.Contains("Mouse" + b);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static int touchCount => 0;
    }
}

namespace CnControls
{
    /// <summary>The on-screen controls' input: the same button and axis state as Input.</summary>
    public static class CnInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static float GetAxis(string name, bool raw) => Input.GetAxis(name);
        public static bool GetButton(string name) => Input.GetButton(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
        public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
    }
}
