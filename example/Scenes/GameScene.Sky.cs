/*
 * Builds the objects whose look follows the time of day, each handed the same sun object that
 * Changehoursofday turns. It reads Player and the camera that the player's gg_anim holds, so it
 * must run after BuildPlayer. Ambience gives the wind and the birds a looping clip plus
 * AudioEnabling.
 */
using UnityEngine;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>The sky: the sun (tagged "Sun", its own light) with Changehoursofday, the moon over
        /// the player, two caves, a street lamp, the birds, and the water tinted by the hour.</summary>
        static partial void Sky()
        {
            var sun = Obj("Sun");
            sun.tag = "Sun";
            sun.AddComponent<Light>();
            var day = sun.AddComponent<Changehoursofday>();
            day.mat = new Material(Shader.Find("Skybox/Blended")) { name = "Sky" };
            day.directionalLight = sun.transform;
            // One 4x4 texture per entry, named sky0 to sky23.
            day.skyboxes = new Texture2D[24];
            for (int i = 0; i < 24; i++) day.skyboxes[i] = new Texture2D(4, 4) { name = "sky" + i };
            // 0.375 of a 24-hour day is hour 9, so currentTime and h start in agreement.
            day.currentTime = 0.375f;
            day.h = 9;

            var moon = Obj("Moon");
            // The moon starts 50 m above the origin.
            moon.transform.position = new Vector3(0, 50, 0);
            moon.AddComponent<Moon>().player = Player;
            moon.AddComponent<Moonas>().moos = Obj("MoonDisc", moon.transform, false);
            day.moon = moon.transform;

            // Caves far from the start: lit by their own light when the camera is inside, and each
            // holds the sky while it is.
            var cave = Add<BoxCollider>("Cave");
            cave.isTrigger = true;
            cave.size = new Vector3(10, 6, 10);
            // The centre sits at half the box's 6 m height, so the cave's floor is at ground level
            // 0.
            cave.transform.position = new Vector3(80, 3, 80);
            var c = cave.gameObject.AddComponent<Cave>();
            c.sol = sun;
            c.ss = true;
            // Each cave's light starts inactive.
            c.sv = Obj("CaveLight", cave.transform, false);
            c.sv.AddComponent<Light>().intensity = 2f;
            var grotto = Add<BoxCollider>("Grotto");
            grotto.isTrigger = true;
            grotto.size = new Vector3(10, 6, 10);
            // The grotto mirrors the cave across x, at the same height and size.
            grotto.transform.position = new Vector3(-80, 3, 80);
            var g = grotto.gameObject.AddComponent<pehernz>();
            g.sol = sun;
            g.sv = Obj("GrottoLight", grotto.transform, false);
            g.sv.AddComponent<Light>();

            // The camera's trigger collider that the caves check (and the cutscene's path points).
            var cam = Player.GetComponent<gg_anim>().Cam.gameObject;
            // Unity reports trigger contacts only when one of the two bodies has a Rigidbody.
            // Kinematic keeps physics from moving the camera, while the caves' triggers can still
            // see it.
            cam.AddComponent<SphereCollider>().radius = 0.2f;
            cam.GetComponent<SphereCollider>().isTrigger = true;
            cam.AddComponent<Rigidbody>().isKinematic = true;

            Material on = new Material(Shader.Find("Standard")) { name = "LampOn" }, off = new Material(Shader.Find("Standard")) { name = "LampOff" };
            var lamp = Add<MeshRenderer>("Lamp");
            lamp.transform.position = new Vector3(20, 0, 20);
            // The lamp and both glasses start on the off material.
            lamp.sharedMaterial = off;
            var f = lamp.gameObject.AddComponent<Fonari>();
            f.sun = sun; f.on = on; f.off = off;
            f.oth = new[] { Add<MeshRenderer>("LampGlass0", lamp.transform).gameObject, Add<MeshRenderer>("LampGlass1", lamp.transform).gameObject };
            foreach (var o in f.oth) o.GetComponent<Renderer>().sharedMaterial = off;
            f.svet = new[] { Obj("LampLight", lamp.transform, false) };
            // The lamp's light object starts inactive.
            f.svet[0].AddComponent<Light>();

            var birds = Obj("Birds").AddComponent<Penieptic>();
            birds.sun = sun;
            birds.zvuk = Objs("BirdSong", 2, birds.transform);
            // Both bird-song children get their own looping source.
            foreach (var b in birds.zvuk) Ambience(b, "birds");

            var water = Add<MeshRenderer>("Water");
            water.sharedMaterial = new Material(Shader.Find("LowPolyWater/Standard")) { name = "Water" };
            var w = water.gameObject.AddComponent<RadiyWater>();
            w.su = true; w.sun = sun;
            w.col = new[] { new Color(0.5f, 0.4f, 0.4f), new Color(0.05f, 0.1f, 0.2f), new Color(0.2f, 0.5f, 0.6f) };
        }

        /// <summary>A looping ambient sound that pauses with time (AudioEnabling).</summary>
        static void Ambience(GameObject go, string clip)
        {
            var s = go.AddComponent<AudioSource>();
            // 44100 × 30 mono samples at 44100 Hz make a 30-second clip.
            s.clip = AudioClip.Create(clip, 44100 * 30, 1, 44100, false);
            s.loop = true;
            go.AddComponent<AudioEnabling>();
        }
    }
}
