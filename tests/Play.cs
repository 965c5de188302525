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

        protected static T Get<T>(string name) => EngineHost.Get(name).GetComponent<T>();

        public void Dispose()
        {
            Assert.Empty(EngineHost.Errors);
            File.Delete(Prefs);
        }
    }
}
