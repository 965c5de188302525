using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Time and sound: the pause menu keeps time stopped until the game is left
        /// (Timechanging), the help page stops and restarts time through its buttons (ostanovvrem,
        /// Vosproizvedvrem), the wind pauses with time (AudioEnabling), the loading spinner turns.</summary>
        static partial void PauseAndSound()
        {
            var gg = Player.GetComponent<gg_anim>();
            gg.menu.SetActive(false);
            gg.menu2.SetActive(false);
            var keeper = Obj("TimeKeeper").AddComponent<Timechanging>();
            keeper.gameobj = new[] { gg.menu, gg.Loading };
            Obj("Spinner", gg.Loading.transform).AddComponent<Crujenie>();

            var stop = Obj("StopTime", Hud, false);
            stop.AddComponent<ostanovvrem>();
            var resume = Obj("ResumeTime", Hud, false);
            resume.AddComponent<Vosproizvedvrem>();
            var help = Obj("HelpPage", Hud, false);
            Add<Button>("Help", Hud).onClick.AddListener(() => { help.SetActive(true); stop.SetActive(true); });
            Add<Button>("HelpClose", help.transform).onClick.AddListener(() => { help.SetActive(false); resume.SetActive(true); });

            Ambience(Obj("Wind"), "wind");
        }
    }
}
