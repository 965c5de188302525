/*
 * Builds the main menu in code: a Canvas with its scaler, and a Menu whose fields are filled in
 * turn with inactive panels, hidden tab images, the settings sliders and their value texts, and
 * the toggles. After these come one preset button per entry of Presets, the language objects and a
 * title, and an inactive loading screen set to load scene 1. Menu is created before anything else
 * so each later step can assign into it. The canvas also gets an FPS counter, test buttons and a
 * grass preview, and the scene gets an EventSystem for UI input.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    /// <summary>The main menu: Menu with the panels, sliders, toggles and texts its fields name,
    /// the preset buttons, the language texts, and the loading screen that starts the game.</summary>
    public static class MenuScene
    {
        public const int Index = 0;
        /// <summary>
        /// Each preset button's num is its index in this array, so LowPreset gets 0 and Ultra gets
        /// 5. Inserting or reordering entries renumbers every preset after that point.
        /// </summary>
        public static readonly string[] Presets = { "LowPreset", "Lmed", "Medium", "Hmed", "High", "Ultra" };

        public static void Build()
        {
            Transform canvas = Obj("Canvas").transform;
            canvas.gameObject.AddComponent<CanvasScale>().menu = true;
            var menu = Add<Menu>("Menu");

            menu.Game = Obj("Game", canvas, false);
            menu.GameProd = Obj("GameProd", canvas, false);
            menu.Grafen = Obj("Grafen", canvas, false);
            menu.Grafen1 = Obj("Grafen1", canvas, false);
            menu.Button = Add<Image>("SettingsTab", canvas);
            // The two tab images exist from the start but are not drawn, and the objects for their
            // buttons start inactive.
            menu.Button.enabled = false;
            menu.BT = Obj("SettingsTabButton", canvas, false);
            menu.Button1 = Add<Image>("SettingsTab1", canvas);
            menu.Button1.enabled = false;
            menu.BT1 = Obj("SettingsTab1Button", canvas, false);

            Transform page = menu.Grafen.transform;
            menu.slider = Add<Slider>("Volume", page);
            menu.valuevol = Add<Text>("VolumeValue", page);
            menu.chuv = Add<Slider>("Sensitivity", page);
            menu.valuechuv = Add<Text>("SensitivityValue", page);
            // The sensitivity slider and its value text are referenced by both Menu and
            // Chuvsctvitelnost, so both scripts act on the same two objects.
            var sens = menu.chuv.gameObject.AddComponent<Chuvsctvitelnost>();
            sens.chuv = menu.chuv;
            sens.valuechuv = menu.valuechuv;
            menu.resol = Add<Slider>("Resolution", page);
            menu.valueres = Add<Text>("ResolutionValue", page);
            menu.far = Add<Slider>("Distance", page);
            menu.farre = Add<Text>("DistanceValue", page);
            menu.FPS = Add<Toggle>("FPS", menu.Grafen1.transform);
            menu.Grass = Add<Toggle>("Grass", menu.Grafen1.transform);
            menu.colours = Add<Toggle>("Colours", menu.Grafen1.transform);

            for (int i = 0; i < Presets.Length; i++)
            {
                // The buttons sit on the Grafen page beside the sliders, so they are hidden
                // whenever that page is inactive.
                var image = Add<Image>(Presets[i], page);
                var buton = image.gameObject.AddComponent<Buton>();
                buton.num = i;
                // Every button is given the same pair of colours, white and yellow.
                buton.col = Color.white;
                buton.col2 = Color.yellow;
            }

            // Menu reads these three objects by position: ChooseLanguage at 0, Russian at 1,
            // English at 2.
            menu.Lang = new[] { Obj("ChooseLanguage", canvas), Obj("Russian", canvas), Obj("English", canvas) };
            var title = Add<Text>("Title", canvas);
            var lang = title.gameObject.AddComponent<Lang>();
            lang.menu = true;
            lang.text = new[] { "Играть", "Play" };

            var loading = Obj("Loading", canvas, false);
            var loader = loading.AddComponent<SceneLoading>();
            // This is the literal 1, which matches GameScene.Index, so renumbering the game scene
            // means changing it here as well.
            loader.Scene = 1;
            loader.Loading = Add<Image>("LoadingBar", loading.transform);
            loader.Loading2 = Add<Image>("LoadingBar2", loading.transform);
            loader.Percents = Add<Text>("Percents", loading.transform);
            menu.Loading = loading;

            var counter = Obj("FPSCounter", canvas);
            var fps = Add<UnityStandardAssets.Utility.FPS>("FPSText", counter.transform);
            fps.obj = counter;
            var buttons = Obj("TestButtons", canvas).AddComponent<BotTest>();
            // The test buttons hold the same colours toggle that Menu holds.
            buttons.tog = menu.colours;
            Obj("Button", buttons.transform);
            Obj("GrassPreview", canvas).AddComponent<GrassOff>();
            Add<UnityEngine.EventSystems.EventSystem>("Event");
        }
    }
}
