/*
 * Plays one new game from the language choice through the loading screen and the intro cutscene.
 * It then restarts on the same PlayerPrefs file and loads a saved game, to check that the intro is
 * skipped. Buttons are pressed and the restart is done through the Play base. Dialogue is read
 * from the entries recorded in GUI.Drawn.
 */
using System.Linq;
using Example.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 2: new game, loading screen and the intro cutscene.</summary>
    public class IntroTests : Play
    {
        /// <summary>
        /// True only when a recorded draw has exactly this text, so a partly shown or longer line
        /// does not match.
        /// </summary>
        static bool Says(string line) => GUI.Drawn.Any(d => d.text == line);

        [Fact]
        public void NewGamePlaysTheCutsceneInTheChosenLanguageAndALoadedGameSkipsIt()
        {
            Press("Rus");
            EngineHost.Seconds(0.5f);
            // A bare Input.Tap rather than Press, so the polling below starts at once and can
            // sample the earliest loading frames.
            Input.Tap("NovIgra");
            var fills = new System.Collections.Generic.List<float>();
            string percent = "";
            // Each poll samples the bar's fill while the percent label has text and keeps the
            // latest label text. The loop ends when the game scene is active, within the limit of
            // 100.
            Assert.True(EngineHost.Until(() =>
            {
                if (EngineHost.Get("Percents") is GameObject p && p.GetComponent<Text>().text != "")
                {
                    percent = p.GetComponent<Text>().text;
                    fills.Add(Get<Image>("LoadingBar").fillAmount);
                }
                return SceneManager.GetActiveScene().buildIndex == GameScene.Index;
            }, 100));
            // The bar must be seen at least three times, end past half, and never go back. The
            // label must be the last fill rounded to a whole percent: a fill of 0.874 gives 87.4,
            // shown as "87%".
            Assert.True(fills.Count > 2 && fills.Last() > 0.5f);
            Assert.Equal(fills.OrderBy(f => f), fills);
            Assert.Equal((fills.Last() * 100).ToString("0") + "%", percent);

            var cut = Get<CutScene>("MainCamera");
            var gg = Get<gg_anim>("GGs");
            // After two frames the cutscene has taken over: the player script is off, the camera
            // has no parent, Controls is hidden and the Russian prehistory is shown.
            EngineHost.Frames(2);
            Assert.False(gg.enabled);
            Assert.Null(cut.transform.parent);
            Assert.False(EngineHost.Get("Controls").activeSelf);
            Assert.True(EngineHost.Get("PrehistoryRu").activeSelf);
            // The camera's distance to Puti is measured before and after three seconds, and it
            // must shrink by more than 3 units.
            float far = Vector3.Distance(cut.transform.position, EngineHost.Get("Puti").transform.position);
            EngineHost.Seconds(3);
            Assert.True(Vector3.Distance(cut.transform.position, EngineHost.Get("Puti").transform.position) < far - 3);
            Assert.True(Says("Лучезар: Что здесь произошло?"));
            // When act reaches 2, the camera must sit exactly at CameraHold's position.
            Assert.True(EngineHost.Until(() => cut.act == 2, 200));
            Assert.Equal(EngineHost.Get("CameraHold").transform.position, cut.transform.position);
            Assert.True(EngineHost.Until(() => Says("Лучезар: О, нет!"), 200));

            // When the cutscene disables itself, Start: is stored as 1, the camera is put under
            // Pivot, and control and the player script come back.
            Assert.True(EngineHost.Until(() => !cut.enabled, 400));
            Assert.Equal(1, PlayerPrefs.GetInt("Start:"));
            Assert.True(gg.enabled);
            Assert.Equal(EngineHost.Get("Pivot").transform, cut.transform.parent);
            Assert.True(EngineHost.Get("Controls").activeSelf);
            Assert.False(EngineHost.Get("IntroProps").activeSelf);
            // Two more frames, so that no dialogue line from the cutscene remains in GUI.Drawn.
            EngineHost.Frames(2);
            Assert.DoesNotContain(GUI.Drawn, d => d.text.StartsWith("Лучезар"));

            // Savesd stores the game, the restart keeps the same prefs file, and 2s loads it into
            // the game scene with the cutscene, intro props and prehistory all off.
            Press("Savesd");
            Restart();
            Press("2s");
            Assert.True(EngineHost.Until(() => SceneManager.GetActiveScene().buildIndex == GameScene.Index, 100));
            EngineHost.Frames(3);
            Assert.False(Get<CutScene>("MainCamera").enabled);
            Assert.True(Get<gg_anim>("GGs").enabled);
            Assert.False(EngineHost.Get("IntroProps").activeSelf);
            Assert.False(EngineHost.Get("Prehistory").activeSelf);
            Assert.True(EngineHost.Get("Controls").activeSelf);
        }
    }
}
