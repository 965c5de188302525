// Stand-in for Unity's IMGUI (GUI, GUILayout, GUIStyle, GUISkin): what is drawn in a frame is
// recorded so that it can be read; the host's side clicks buttons and types into text fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class GUI
    {
        static List<(string kind, string text, Rect rect, int fontSize)> drawing = new List<(string, string, Rect, int)>();
        static readonly List<string> clicks = new List<string>();
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int textFields;
        internal static float layoutY;

        /// <summary>What the last completed OnGUI pass drew, in order: kind ("Label", "Box",
        /// "Button", "TextField"), text, rect, and the style's fontSize (0 = no style or default).</summary>
        public static IReadOnlyList<(string kind, string text, Rect rect, int fontSize)> Drawn { get; private set; } = Array.Empty<(string, string, Rect, int)>();

        // The host's side.
        /// <summary>Clicks the button with this text: the first GUI.Button or GUILayout.Button with
        /// that text in the next OnGUI pass returns true, once. A click that hits no button is lost.</summary>
        public static void Click(string text) => clicks.Add(text);
        /// <summary>Types into a text field: in the next OnGUI pass the field-th TextField drawn
        /// (in draw order, from 0) returns this text instead of the text it was given.</summary>
        public static void Type(string text, int field = 0) => typed[field] = text;

        internal static void BeginFrame()
        {
            drawing = new List<(string, string, Rect, int)>();
            textFields = 0;
            layoutY = 0;
        }
        internal static void EndFrame()
        {
            Drawn = drawing;
            clicks.Clear();
            typed.Clear();
        }
        internal static void ResetAll()
        {
            BeginFrame();
            EndFrame();
        }

        internal static void Record(string kind, string text, Rect rect, GUIStyle style) => drawing.Add((kind, text ?? "", rect, style?.fontSize ?? 0));
        internal static bool Clicked(string text) => clicks.Remove(text ?? "");
        internal static string TextInput(string text)
        {
            return typed.Remove(textFields++, out var t) ? t : text;
        }

        // Unity's side.
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", text, position, style);
        public static void Box(Rect position, string text, GUIStyle style) => Record("Box", text, position, style);
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("Button", text, position, style);
            return Clicked(text);
        }
    }

    /// <summary>Automatic layout: controls are stacked top to bottom from the screen's top-left
    /// corner, each as wide as its Width option (else the screen) and one line high.</summary>
    public static class GUILayout
    {
        const float LineHeight = 21f, Spacing = 4f;

        static Rect Next(GUILayoutOption[] options)
        {
            float width = Screen.width;
            foreach (var o in options) if (o.kind == GUILayoutOption.Kind.Width) width = o.value;
            var rect = new Rect(0, GUI.layoutY, width, LineHeight);
            GUI.layoutY += LineHeight + Spacing;
            return rect;
        }

        public static void Space(float pixels) => GUI.layoutY += pixels;
        public static GUILayoutOption Width(float width) => new GUILayoutOption(GUILayoutOption.Kind.Width, width);
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Record("Button", text, Next(options), null);
            return GUI.Clicked(text);
        }
        public static string TextField(string text, params GUILayoutOption[] options) => TextField(text, -1, options);
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            string result = GUI.TextInput(text ?? "");
            if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
            GUI.Record("TextField", result, Next(options), null);
            return result;
        }
    }

    public sealed class GUILayoutOption
    {
        internal enum Kind { Width }
        internal readonly Kind kind;
        internal readonly float value;
        internal GUILayoutOption(Kind kind, float value) { this.kind = kind; this.value = value; }
    }

    /// <summary>Serializable, so a script's GUIStyle field is never null (as the inspector keeps it).</summary>
    [Serializable]
    public class GUIStyle
    {
        public int fontSize;
    }

    public sealed class GUISkin : Object
    {
    }
}
