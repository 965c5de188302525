using UnityEngine;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>The intro: the cutscene on the player's camera (its camera path, the player's
        /// walk to the wounded man, the firewood he drops), and the prehistory text by language.</summary>
        static partial void Intro()
        {
            var gg = Player.GetComponent<gg_anim>();
            var cut = gg.Cam.gameObject.AddComponent<CutScene>();
            cut.player = Player;
            cut.pap = gg.Camscr;
            cut.high = 0.1f;
            cut.tims = new[] { 2f, 3f, 4f, 1f };
            cut.timss = new bool[4];
            var props = Obj("IntroProps");
            cut.cutscen = new[] { props };

            // The camera path: from puti0 it eases toward puti1 until it enters the "Puti" trigger,
            // then holds at puti2.
            cut.puti = new[] { Obj("CameraStart", props.transform), Obj("Puti", props.transform), Obj("CameraHold", props.transform) };
            cut.puti[0].transform.position = new Vector3(6, 3, -16);
            cut.puti[1].transform.position = new Vector3(6, 3, -4);
            cut.puti[2].transform.position = new Vector3(-4, 2.5f, 4);
            var mark = cut.puti[1].AddComponent<BoxCollider>();
            mark.isTrigger = true;
            mark.size = new Vector3(4, 4, 4);
            cut.putir = new[] { Quaternion.Euler(10, -20, 0) };

            // The player's walk: from walk0 to the wounded man (walk1, where Detectplayer hands the
            // control on), then turning to walk2.
            cut.putipl = new[] { Obj("WalkStart", props.transform), Obj("WoundedMan", props.transform), Obj("WalkLook", props.transform) };
            cut.putipl[0].transform.position = new Vector3(0, 0, -14);
            cut.putipl[1].transform.position = new Vector3(0, 0, 2);
            cut.putipl[2].transform.position = new Vector3(3, 0, 3);
            var near = cut.putipl[1].AddComponent<BoxCollider>();
            near.isTrigger = true;
            near.size = new Vector3(2, 3, 2);
            cut.putipl[1].AddComponent<Detectplayer>().cam = gg.Cam.gameObject;

            var wood = Obj("Firewood", gg.Hips, false);
            wood.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.2f, 0.2f);
            wood.AddComponent<Rigidbody>().isKinematic = true;
            cut.things = new[] { wood };

            // The on-screen controls: hidden during the cutscene, shown at its end or at once on a
            // loaded game (by the prehistory).
            var controls = Obj("Controls", Hud, false);
            cut.UI = new[] { controls };
            var story = Obj("Prehistory", Hud).AddComponent<PrehistoryStart>();
            story.objs = new[] { Obj("PrehistoryRu", story.transform, false), Obj("PrehistoryEn", story.transform, false), controls };
            story.objs[0].AddComponent<ScrollFreezing>();
            story.objs[1].AddComponent<ScrollFreezing>();
        }
    }
}
