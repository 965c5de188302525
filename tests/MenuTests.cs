/*
 * Checks the main menu's graphics presets, volume and language choice, and that they are kept in
 * the test's PlayerPrefs file across a restart. Restarting calls Example.Program.Start on the same
 * Prefs path, either after the quit button or through Play.Restart.
 */
using Example.Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests : Play
    {
        [Fact]
        public void PresetAndSettingsSurviveARestart()
        {
            Press("Nastroyki");
            Assert.True(EngineHost.Get("Grafen").activeSelf);
            Press("High");
            // High sets QualityLevel.Beautiful and turns only its own button yellow; Ultra stays
            // white.
            Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
            Assert.Equal(Color.yellow, Get<Image>("High").color);
            Assert.Equal(Color.white, Get<Image>("Ultra").color);
            Get<Slider>("Volume").value = 0.4f;
            // Viytiizigri only sets the quit request, so the test starts the program again itself
            // on the same file.
            Press("Viytiizigri");
            Assert.True(Application.QuitRequested);

            // On the new start the stored preset values are read back: Grafika: 4, Dist: 0.8,
            // Valueres: 0.75 and Grass: 1, plus the slider's 0.4. The quality level and
            // AudioListener.volume are applied from them.
            Example.Program.Start(Prefs);
            Assert.Equal(4, PlayerPrefs.GetInt("Grafika:"));
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("Dist:"), 3);
            Assert.Equal(0.75f, PlayerPrefs.GetFloat("Valueres:"), 3);
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("Valuevol:"), 3);
            Assert.Equal(1, PlayerPrefs.GetInt("Grass:"));
            Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
            Assert.Equal(0.4f, AudioListener.volume, 3);
        }

        [Theory]
        [InlineData("Rus", 1, "Играть")]
        [InlineData("Eng", 2, "Play")]
        public void FirstLanguageChoiceIsKept(string button, int lan, string title)
        {
            // The language panel is shown on a fresh prefs file. Rus stores Lan: 1 and Eng stores
            // 2, and the title is shown in that language.
            Assert.True(EngineHost.Get("ChooseLanguage").activeSelf);
            Press(button);
            EngineHost.Seconds(0.5f);
            Assert.Equal(lan, PlayerPrefs.GetInt("Lan:"));
            Assert.False(EngineHost.Get("ChooseLanguage").activeSelf);
            Assert.Equal(title, Get<Text>("Title").text);
        }

        [Fact]
        public void ALaterPressSwitchesToThatLanguage()
        {
            // A language button pressed after the first choice still switches the menu and
            // overwrites Lan:, in either direction.
            Press("Rus");
            EngineHost.Seconds(0.5f);
            Press("Eng");
            EngineHost.Seconds(0.5f);
            Assert.Equal(2, PlayerPrefs.GetInt("Lan:"));
            Assert.Equal("Play", Get<Text>("Title").text);
            Press("Rus");
            EngineHost.Seconds(0.5f);
            Assert.Equal(1, PlayerPrefs.GetInt("Lan:"));
            Assert.Equal("Играть", Get<Text>("Title").text);
        }

        [Fact]
        public void LowPresetTurnsGrassOffAndRemovesItOnTheNextStart()
        {
            // Ultra followed by a restart creates GrassPreview. LowPreset writes Grass: 0, unticks
            // the toggle and sets Distance to 0.65, and the next start does not create
            // GrassPreview.
            Press("Ultra");
            Restart();
            Assert.NotNull(EngineHost.Get("GrassPreview"));
            Press("LowPreset");
            Assert.Equal(0, PlayerPrefs.GetInt("Grass:"));
            Assert.False(Get<Toggle>("Grass").isOn);
            Assert.Equal(0.65f, Get<Slider>("Distance").value, 3);
            Restart();
            Assert.Null(EngineHost.Get("GrassPreview"));
        }
    }
}
