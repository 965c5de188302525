using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Where the lake and the cold place lie, away from the start.</summary>
        public static readonly Vector3 Lake = new Vector3(-100, 0, 0), Cold = new Vector3(100, 0, 0);
        /// <summary>The lake's surface height: deeper than the player is tall.</summary>
        public const float Surface = 3f;

        /// <summary>A lake the player swims and dives in (breath bar, drowning, underwater overlay and
        /// Fisheye on the camera), and a cold place where the overlay thickens unless the torch burns.</summary>
        static partial void Water()
        {
            var gg = Player.GetComponent<gg_anim>();
            // The torch in hand (child 9) is stowed at the start; its flame is the fire that thaws.
            gg.torch = Player.transform.GetChild(9).gameObject;
            gg.torch.SetActive(false);
            gg.eff = Obj("TorchFlame", gg.torch.transform);
            // The swim state keeps the body's height (no gravity); its blend tree sinks it 1 m/s while
            // diving (Nir).
            PlayerController.Transition(null, "Swim", true, "Swim").Transition("Swim", "Swim", false, "Idle");
            var walk = PlayerController.rootMotion;
            var weight = PlayerController.gravityWeight;
            PlayerController.rootMotion = a => a.GetCurrentAnimatorStateInfo(0).IsName("Swim") && a.GetBool("Nir") ? Vector3.down : walk(a);
            PlayerController.gravityWeight = a => a.GetCurrentAnimatorStateInfo(0).IsName("Swim") ? 0 : weight?.Invoke(a) ?? 1;

            // The player's parts in the water: the head (breath, and the frost breath in the cold), the
            // hands and the body (splash sounds).
            var head = Part(6, new Vector3(0, 1.6f, 0), 0.15f);
            head.name = "mixamorig:Head";
            head.tag = "Head";
            var breath = head.AddComponent<PAr>();
            breath.dim = Obj("FrostBreath", head.transform);
            breath.enabled = false;
            for (int i = 3; i <= 4; i++)
            {
                var hand = Part(i, new Vector3(i == 3 ? -0.3f : 0.3f, 1f, 0), 0.1f).AddComponent<Hand>();
                hand.player = Player;
                hand.audio = Clips("SwimStroke", 1);
                hand.source = hand.gameObject.AddComponent<AudioSource>();
            }
            var body = Part(7, new Vector3(0, 1f, 0), 0.25f).AddComponent<Telovvode>();
            body.player = Player;
            body.audio = Clips("BodySplash", 3);
            body.source = body.gameObject.AddComponent<AudioSource>();

            // The camera: a small trigger, its Fisheye off until it goes under water.
            var cam = gg.Cam.gameObject;
            var lens = cam.AddComponent<SphereCollider>();
            lens.radius = 0.1f;
            lens.isTrigger = true;
            cam.AddComponent<Rigidbody>().isKinematic = true;
            cam.AddComponent<Fisheye>().enabled = false;
            var view = cam.AddComponent<Camerapersa>();
            view.incave = Obj("InCave", Hud, false);
            view.incaves = Add<Image>("CaveShade", view.incave.transform);
            view.torch = gg.torch;
            view.cols = new[] { RenderSettings.ambientEquatorColor, RenderSettings.ambientGroundColor, RenderSettings.ambientSkyColor };

            // The lake: a trigger volume tagged Water from the floor up to the surface mesh.
            var lake = Obj("Lake");
            lake.tag = "Water";
            lake.transform.position = Lake + new Vector3(0, Surface / 2, 0);
            var volume = lake.AddComponent<BoxCollider>();
            volume.size = new Vector3(16, Surface, 16);
            volume.isTrigger = true;
            var water = lake.AddComponent<swimming>();
            water.voda = Obj("WaterSurface", lake.transform);
            water.voda.transform.position = Lake + new Vector3(0, Surface, 0);
            water.voda.AddComponent<MeshRenderer>();
            water.vodas = Obj("WaterSurfaceBelow", water.voda.transform);
            water.vodas.AddComponent<MeshRenderer>().enabled = false;
            water.vodk = Add<Image>("Underwater", Hud, false).gameObject;
            water.Vozds = Obj("Breath", Hud, false);
            water.Vozd = Add<Image>("BreathBar", water.Vozds.transform);
            water.player = Player;
            water.rig = gg.Camscr;
            water.Vodi = new List<GameObject>();
            water.phys = new List<GameObject>();
            water.rab = true;

            // The cold place: a trigger zone with its frost overlay; the torch's flame thaws it.
            var zone = Obj("ColdPlace");
            zone.transform.position = Cold + new Vector3(0, 2, 0);
            var cold = zone.AddComponent<BoxCollider>();
            cold.size = new Vector3(20, 4, 20);
            cold.isTrigger = true;
            var frost = zone.AddComponent<ColdPlaces>();
            frost.cold = Add<Image>("Frost", Hud);
            frost.freezing = 0.05f;
            frost.unfreezing = 0.1f;
            frost.player = Player;
            frost.smoke = Obj("ColdMist", zone.transform, false);
            frost.fire = gg.eff;
        }

        /// <summary>A child of the player as a small trigger with a kinematic body (its own collider
        /// and place kept if it has one).</summary>
        static GameObject Part(int child, Vector3 at, float radius)
        {
            var part = Player.transform.GetChild(child).gameObject;
            if (!part.GetComponent<Collider>())
            {
                part.transform.localPosition = at;
                var sphere = part.AddComponent<SphereCollider>();
                sphere.radius = radius;
                sphere.isTrigger = true;
            }
            if (!part.GetComponent<Rigidbody>()) part.AddComponent<Rigidbody>().isKinematic = true;
            return part;
        }
    }
}
