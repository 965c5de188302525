using System;
using System.IO;
using Example.Scenes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the program as the example does, each test on its own PlayerPrefs file.</summary>
    public abstract class Play : IDisposable
    {
        protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

        protected Play() => Example.Program.Start(Prefs);

        /// <summary>Quits and starts the program again on the same PlayerPrefs file.</summary>
        protected void Restart()
        {
            Application.Quit();
            Example.Program.Start(Prefs);
        }

        protected static void Press(string button)
        {
            Input.Tap(button);
            EngineHost.Frames(2);
        }

        /// <summary>Holds Podbor half a second (mounts or gets off the horse) and lets go.</summary>
        protected static void HoldPodbor()
        {
            Input.Hold("Podbor");
            EngineHost.Seconds(0.6f);
            Input.Release("Podbor");
            EngineHost.Seconds(0.6f);
        }

        protected static T Get<T>(string name) => EngineHost.Get(name).GetComponent<T>();

        /// <summary>New game from the menu, as a player would; returns the player once the intro has
        /// given the control back.</summary>
        protected static gg_anim EnterGame()
        {
            Input.Tap("NovIgra");
            Assert.True(EngineHost.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == GameScene.Index, 300));
            var gg = Get<gg_anim>("GGs");
            Assert.True(EngineHost.Until(() => gg.enabled && PlayerPrefs.GetInt("Start:") == 1, 1000));
            EngineHost.Frames(5);
            return gg;
        }

        /// <summary>The player steps to that distance from the target on its side, turns to it and
        /// strikes (Udar); the blow plays through.</summary>
        protected static void Udar(gg_anim gg, GameObject target, float distance)
        {
            Vector3 to = target.transform.position - gg.transform.position;
            to.y = 0;
            gg.transform.position = target.transform.position - to.normalized * distance;
            gg.transform.rotation = Quaternion.LookRotation(to);
            EngineHost.Frames(2);
            Input.Tap("Udar");
            EngineHost.Seconds(0.6f);
        }

        /// <summary>The point at that distance in front of the bandit, once it walks straight.</summary>
        protected static Vector3 Ahead(II_BANDIT bandit, float distance)
        {
            Assert.True(EngineHost.Until(() => Mathf.Abs(bandit.transform.forward.z) > 0.999f, 200));
            return bandit.transform.position + bandit.transform.forward * distance;
        }

        public void Dispose()
        {
            Assert.Empty(EngineHost.Errors);
            File.Delete(Prefs);
        }
    }
}
