/*
 * Checks that pausing, the in-game menu and the help page stop time and ambient sound, and that
 * closing them brings both back. Each test enters the game through Play.EnterGame and finds its
 * audio sources by name. A Played list that stays the same length shows that the sound went on
 * rather than being played again.
 */
using Example.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 13: pause, time and sound.</summary>
    public class PauseTests : Play
    {
        [Fact]
        public void PauseAndThePauseMenuStopTimeAndSoundUntilTheGameGoesOn()
        {
            var gg = EnterGame();
            var wind = Get<AudioSource>("Wind");
            Assert.True(wind.isPlaying);
            // The count of plays is kept, so that unpausing can be shown to resume the wind rather
            // than start it anew.
            int plays = wind.Played.Count;
            Press("Pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.False(wind.isPlaying);
            // The Sun's h must not change over ten frames while timeScale is 0.
            float hour = Get<Changehoursofday>("Sun").h;
            EngineHost.Frames(10);
            Assert.Equal(hour, Get<Changehoursofday>("Sun").h);
            Press("Pause");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(wind.isPlaying);
            Assert.Equal(plays, wind.Played.Count);

            // Menu1 toggles the menu and stops and restarts time and sound in the same way as
            // Pause.
            Press("Menu1");
            Assert.True(gg.menu.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(wind.isPlaying);
            Press("Menu1");
            Assert.False(gg.menu.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(wind.isPlaying);

            // The open pause menu keeps time stopped even when Pause is toggled back; quitting from
            // it runs time again for the loading screen and the menu.
            Press("Menu1");
            Press("Pause");
            Press("Pause");
            Assert.Equal(0f, Time.timeScale);
            // Besides restoring timeScale at once, the Spinner's z angle must already be non-zero,
            // showing that the loading screen turns.
            Press("Quitvm");
            Assert.Equal(1f, Time.timeScale);
            Assert.NotEqual(0f, EngineHost.Get("Spinner").transform.localEulerAngles.z);
            Assert.True(EngineHost.Until(() => SceneManager.GetActiveScene().buildIndex == MenuScene.Index, 100));
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void TheHelpPageStopsTimeEachTimeItOpens()
        {
            EnterGame();
            var birds = Get<AudioSource>("BirdSong0");
            Assert.True(birds.isPlaying);
            // Runs twice, so the second opening must stop time and sound again, not only the
            // first.
            for (int i = 0; i < 2; i++)
            {
                Get<Button>("Help").onClick.Invoke();
                EngineHost.Frames(2);
                Assert.Equal(0f, Time.timeScale);
                Assert.False(birds.isPlaying);
                Get<Button>("HelpClose").onClick.Invoke();
                EngineHost.Frames(2);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(birds.isPlaying);
            }
        }
    }
}
