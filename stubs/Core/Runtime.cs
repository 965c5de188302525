// Stand-in for Unity's runtime services: Time, Screen, Application, QualitySettings, AudioListener,
// PlayerPrefs (kept in memory, written to a file by Save and on quit), Debug, yield instructions,
// AsyncOperation and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float dt, timeNow, real;
        internal static bool inFixed;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : dt * timeScale;
        public static float unscaledDeltaTime => dt;
        /// <summary>
        /// smoothDeltaTime is the plain deltaTime in this stub, while Unity smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedTime => timeNow;
        public static float time => timeNow;
        /// <summary>
        /// This stub never restarts it on a scene load, unlike Unity, where timeSinceLevelLoad
        /// counts from the start of the last loaded level.
        /// </summary>
        public static float timeSinceLevelLoad => timeNow;
        public static float unscaledTime => real;
        public static float realtimeSinceStartup => real;
        internal static void BeginFrame(float step) { dt = step; frameCount++; timeNow += step * timeScale; real += step; }
        internal static void ResetClock() { dt = 0; timeNow = 0; real = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false; }
    }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen = true;
        /// <summary>
        /// This stub gives a fixed 96, while Unity reports the device's own density (0 when
        /// unknown).
        /// </summary>
        public static float dpi => 96f;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        /// <summary>The host's side: the size of the device's screen.</summary>
        public static void SetSize(int w, int h) { width = w; height = h; }
        internal static void Reset() { width = 1280; height = 720; fullScreen = true; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { WindowsPlayer, Android, LinuxPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        /// <summary>
        /// This stub always answers true and LinuxPlayer, whereas Unity reports the real play state
        /// and platform.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>The stand-in runs as a build, not in the editor.</summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath));
        /// <summary>Set by Quit (recorded, not acted on).</summary>
        public static bool QuitRequested { get; private set; }
        /// <summary>Every address that OpenURL was asked to open (recorded, not opened).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// This stub only records the request and saves prefs, while Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { QuitRequested = true; PlayerPrefs.Save(); }
        public static void OpenURL(string url) => OpenedUrls.Add(url);
        /// <summary>The stand-in engine has no Pro licence.</summary>
        public static bool HasProLicense() => false;
        internal static void Emit(string message, string trace, LogType type) => logMessageReceived?.Invoke(message, trace, type);
        internal static void Reset() { QuitRequested = false; OpenedUrls.Clear(); logMessageReceived = null; targetFrameRate = -1; }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
    public enum ShadowQuality { Disable, HardOnly, All }

    public static class QualitySettings
    {
        static int level = 5;
        /// <summary>
        /// These names come from a fixed enum here, while Unity lists the quality levels set up in
        /// the project.
        /// </summary>
        public static string[] names => Enum.GetNames(typeof(QualityLevel));
        public static QualityLevel currentLevel { get => (QualityLevel)level; set => level = (int)value; }
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Mathf.Clamp(index, 0, 5);
        /// <summary>
        /// This stub ignores applyExpensiveChanges.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => SetQualityLevel(index);
        public static float shadowDistance = 150f;
        public static int shadowCascades = 4;
        public static ShadowQuality shadows = ShadowQuality.All;
        public static float lodBias = 1f;
        public static int maximumLODLevel;
        public static int pixelLightCount = 4;
        public static int vSyncCount = 1;
        public static int antiAliasing;
        internal static void Reset() { level = 5; shadowDistance = 150f; shadowCascades = 4; lodBias = 1f; maximumLODLevel = 0; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>Typed values kept in memory; Save (and quit) writes them to a file that the next
    /// start reads back.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool loaded;
        /// <summary>The host's side: where the values are kept between starts.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static void Load() { if (!loaded) Open(FilePath); }
        internal static void Open(string path)
        {
            FilePath = path; loaded = true; values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        public static void Save()
        {
            Load();
            var lines = values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(FilePath, lines);
        }
        public static void SetInt(string key, int value) { Load(); values[key] = value; }
        public static void SetFloat(string key, float value) { Load(); values[key] = value; }
        public static void SetString(string key, string value) { Load(); values[key] = value; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { Load(); return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { Load(); return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { Load(); return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { Load(); return values.ContainsKey(key); }
        public static void DeleteKey(string key) { Load(); values.Remove(key); }
        public static void DeleteAll() { Load(); values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Emit(message, LogType.Log);
        /// <summary>
        /// The context argument is ignored here, while Unity uses it to link the message to that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Emit(message, LogType.Log);
        public static void LogWarning(object message) => Emit(message, LogType.Warning);
        public static void LogWarning(object message, Object context) => Emit(message, LogType.Warning);
        public static void LogError(object message) => Emit(message, LogType.Error);
        public static void LogError(object message, Object context) => Emit(message, LogType.Error);
        public static void LogException(Exception ex)
        {
            EngineHost.Errors.Add(ex);
            Emit(ex.GetType().Name + ": " + ex.Message, LogType.Exception, ex.StackTrace ?? "");
        }
        /// <summary>
        /// The Draw methods do nothing in this stub, while Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        static void Emit(object message, LogType type, string trace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            EngineHost.Log.Add(type + ": " + text);
            Application.Emit(text, trace, type);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        /// <summary>
        /// keepWaiting is fixed at false here, unlike Unity, where it stays true until the
        /// real-time span has passed.
        /// </summary>
        public override bool keepWaiting => false;
    }
    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A scene load in progress: progress climbs over a few frames to 0.9, then the scene
    /// is built (when allowSceneActivation) and isDone is set.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int frames;
        internal Action complete;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// These attributes drop their arguments in this stub, while Unity's keep them as public
    /// fields, such as header, tooltip, min and max.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type type) { types = new[] { type }; }
        public RequireComponent(Type a, Type b) { types = new[] { a, b }; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
