// The start: plays the game's scenes in the stand-in host as a player would, and prints what the
// scripts did.
using System;
using System.IO;
using System.Linq;
using Example.Scenes;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Drives the scenes the way a player would, one after another, and prints what the scripts
    /// changed after each step.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The prefs file lives in the temp folder and is deleted first, so the first pass
            // starts with no saved settings, like a fresh install.
            string prefs = Path.Combine(Path.GetTempPath(), "game-example-playerprefs.txt");
            File.Delete(prefs);
            Start(prefs);

            Console.WriteLine("== Main menu (fresh install) ==");
            Press("Nastroyki");
            Console.WriteLine("Nastroyki: settings page shown = " + Shown("Grafen"));
            Press("High");
            Console.WriteLine("High preset: Grafika:=" + PlayerPrefs.GetInt("Grafika:") + " Dist:=" + PlayerPrefs.GetFloat("Dist:") +
                              " Valueres:=" + PlayerPrefs.GetFloat("Valueres:") + " quality=" + QualitySettings.currentLevel);
            // Pressing Rus should store the language in Lan: and change the menu title, which is
            // read after half a second of game time has passed.
            Press("Rus");
            EngineHost.Seconds(0.5f);
            Console.WriteLine("Rus: Lan:=" + PlayerPrefs.GetInt("Lan:") + " title=\"" + EngineHost.Get("Title").GetComponent<UnityEngine.UI.Text>().text + "\"");
            Press("Viytiizigri");
            Console.WriteLine("Viytiizigri: quit requested = " + Application.QuitRequested);
            Report();

            Console.WriteLine("== Restart ==");
            // Start runs again on the same prefs file without deleting it, so the values saved in
            // the first session should be read back here.
            Start(prefs);
            Console.WriteLine("Read back: Grafika:=" + PlayerPrefs.GetInt("Grafika:") + " Lan:=" + PlayerPrefs.GetInt("Lan:") +
                              " Valuevol:=" + PlayerPrefs.GetFloat("Valuevol:") + " quality=" + QualitySettings.currentLevel);
            Report();

            Console.WriteLine("== New game ==");
            Press("NovIgra");
            // Starting a new game changes the scene through the game's own code, so the loop waits
            // until the active build index matches the game scene instead of assuming it loads at
            // once.
            EngineHost.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == GameScene.Index, 100);
            Console.WriteLine("Entered scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            var day = EngineHost.Get("Sun").GetComponent<Changehoursofday>();
            var cut = EngineHost.Get("MainCamera").GetComponent<CutScene>();
            // The hour is captured before the 100 frames, so the two printed values show whether
            // the day clock moves.
            float hour = day.h;
            EngineHost.Frames(100);
            Console.WriteLine("Hour: " + hour.ToString("0.000") + ", after 100 frames " + day.h.ToString("0.000"));
            // The subtitle is matched by either its Russian or its English prefix, so this wait
            // works whichever language is stored in the prefs.
            EngineHost.Until(() => GUI.Drawn.Any(d => d.text.StartsWith("Лучезар") || d.text.StartsWith("Luchesar")), 300);
            Console.WriteLine("Cutscene: player control = " + EngineHost.Get("GGs").GetComponent<gg_anim>().enabled + ", subtitle \"" +
                              GUI.Drawn.Select(d => d.text).FirstOrDefault(t => t.StartsWith("Лучезар") || t.StartsWith("Luchesar")) + "\"");
            EngineHost.Until(() => !cut.enabled, 1000);
            Console.WriteLine("Cutscene ended at " + Time.time.ToString("0.0") + " s: Start:=" + PlayerPrefs.GetInt("Start:") +
                              ", player control = " + EngineHost.Get("GGs").GetComponent<gg_anim>().enabled);
            // Mouse X is held at 1 for 60 frames and then set back to 0, so the camera stops
            // turning before its yaw is printed.
            Input.SetAxis("Mouse X", 1);
            EngineHost.Frames(60);
            Input.SetAxis("Mouse X", 0);
            Console.WriteLine("Look around: Mouse X held 60 frames turns the camera to " + EngineHost.Get("Cameras").transform.eulerAngles.y.ToString("0") + " degrees");
            Report();

            Console.WriteLine("== Multiplayer ==");
            UnityEngine.SceneManagement.SceneManager.LoadScene(NetScene.Index);
            EngineHost.Frames(2);
            // After typing, one frame passes before Host is clicked, so the typed text is in the
            // field when the click is handled.
            GUI.Type("7777", 1);
            EngineHost.Frame();
            GUI.Click("Host");
            EngineHost.Frames(2);
            // This reads localPlayers[0], so hosting must have created a local player by this
            // point.
            Console.WriteLine("Host: session started = " + UnityEngine.Networking.NetworkServer.active +
                              ", local player = " + UnityEngine.Networking.ClientScene.localPlayers[0].gameObject.name);
            GUI.Click("Disconnect");
            EngineHost.Frames(2);
            Console.WriteLine("Disconnect: session stopped = " + !UnityEngine.Networking.NetworkServer.active +
                              ", Host button shown = " + GUI.Drawn.Any(d => d.text == "Host"));
            Report();
        }

        /// <summary>A start of the program: the scenes registered, the menu loaded.</summary>
        public static void Start(string prefsPath)
        {
            // The host is reset before anything else, and the three scenes are registered before
            // LoadScene asks for the menu by its index.
            EngineHost.Reset(prefsPath);
            Screen.SetSize(1920, 1080);
            EngineHost.RegisterScene(MenuScene.Index, "Menu", MenuScene.Build);
            EngineHost.RegisterScene(GameScene.Index, "Game", GameScene.Build);
            EngineHost.RegisterScene(NetScene.Index, "Multiplayer", NetScene.Build);
            UnityEngine.SceneManagement.SceneManager.LoadScene(MenuScene.Index);
            EngineHost.Frames(2);
        }

        static void Press(string button)
        {
            Input.Tap(button);
            EngineHost.Frames(2);
        }

        /// <summary>
        /// activeInHierarchy is false if the object or any of its parents is inactive, so a page
        /// under a hidden parent counts as not shown.
        /// </summary>
        static bool Shown(string name) => EngineHost.Get(name).activeInHierarchy;

        static void Report()
        {
            Console.WriteLine("errors logged: " + EngineHost.Errors.Count);
            // Only the first five errors are listed; the count above still includes all of them.
            foreach (var e in EngineHost.Errors.Take(5)) Console.WriteLine("  " + e);
        }
    }
}
