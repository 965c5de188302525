using UnityEngine;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Climbing and parkour: the player's rail sensor (parkur) and hands, a wall with a
        /// rail to grab ("Poruz+") and a ledge rail to climb over ("Poruz+f"), a wall on layer 13 to
        /// run up (stena), and the controller's hang and climb-over states.</summary>
        static partial void Climbing()
        {
            // The sensor whose rails gg_anim climbs to: from the feet to 3.15 m up, a step ahead.
            var sensor = Obj("Parkur", Player.transform);
            sensor.layer = 2;
            sensor.transform.localPosition = new Vector3(0, 1.425f, 0.1f);
            var box = sensor.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(0.8f, 3.45f, 1.4f);
            sensor.AddComponent<parkur>().player = Player;
            Hand(3, -0.3f).AddComponent<LeftHand>().player = Player;
            Hand(4, 0.3f).AddComponent<RightHand>().player = Player;

            // A 3.6 m wall: a rail halfway up and one 0.3 m under the top, below the body of one
            // standing there (gg_anim climbs down to rails below the body, up to those above). Poruch.fl: the grab's
            // height and distance below and before the rail, the same on the way down, the hang's,
            // and the hang's distance while moving along the rail.
            var wall = Obj("ClimbWall");
            wall.transform.position = new Vector3(-20, 1.8f, 21);
            wall.AddComponent<BoxCollider>().size = new Vector3(4, 3.6f, 2);
            Rail("Poruz+", new Vector3(-20, 1.9f, 20));
            Rail("Poruz+f", new Vector3(-20, 3.3f, 20));

            // A 2 m wall on layer 13 to run up: its trigger in front, the point on top it lifts to.
            var stenka = Obj("Stenka");
            stenka.layer = 13;
            stenka.transform.position = new Vector3(-30, 1, 21);
            stenka.AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);
            var zone = Obj("Stena");
            zone.transform.position = new Vector3(-30, 1, 19.8f);
            var trigger = zone.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(4, 2, 1.4f);
            var stena = zone.AddComponent<stena>();
            stena.Stenka = stenka;
            stena.toch = Obj("StenaTop");
            stena.toch.transform.position = new Vector3(-30, 2, 21);
            stena.viso = 2.2f;

            // Climb or Climsl hang on the wall (Jump_place_ALL), whose blend tree moves along the
            // rail by Direction; with neither the hang ends, and ClimbFinish plays the climb over
            // the ledge, which lifts the body 1.7 m and 0.6 m on.
            PlayerController.AddClip(new AnimationClip("ng_Wall_Finishll_Finish", 1))
                .Transition("Jump_place_ALL", "ClimbFinish", true, "ng_Wall_Finishll_Finish")
                .Transition("Jump_place_ALL", "Climb", false, "Idle")
                .Transition(null, "Climsl", true, "Jump_place_ALL")
                .Transition(null, "Climb", true, "Jump_place_ALL");
            var walk = PlayerController.rootMotion;
            PlayerController.rootMotion = a =>
            {
                var state = a.GetCurrentAnimatorStateInfo(0);
                return state.IsName("ng_Wall_Finishll_Finish") ? new Vector3(0, 1.7f, 0.6f)
                    : state.IsName("Jump_place_ALL") ? new Vector3(a.GetFloat("Direction") * 1.5f, 0, 0) : walk(a);
            };
        }

        /// <summary>A hand of the player at the height it holds a rail, a small trigger.</summary>
        static GameObject Hand(int child, float side)
        {
            var hand = Player.transform.GetChild(child).gameObject;
            hand.layer = 2;
            hand.transform.localPosition = new Vector3(side, 1.7f, 0.38f);
            var sphere = hand.AddComponent<SphereCollider>();
            sphere.radius = 0.1f;
            sphere.isTrigger = true;
            return hand;
        }

        /// <summary>A 4 m rail along x: a "Poruchen" trigger with a kinematic body and its offsets.</summary>
        static void Rail(string name, Vector3 at)
        {
            var rail = Obj(name);
            rail.tag = "Poruchen";
            rail.layer = 15;
            rail.transform.position = at;
            var box = rail.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(4, 0.1f, 0.1f);
            rail.AddComponent<Rigidbody>().isKinematic = true;
            rail.AddComponent<Poruch>().fl = new[] { 1.54f, 0.3f, 1.9f, 0.32f, 1.7f, 0.38f, 0.28f };
        }
    }
}
