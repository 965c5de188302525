/*
 * Builds the multiplayer scene in code: a ground, a scene camera, an EventSystem, five spawn
 * points, and a NetworkManager with AutoConnect and two HUDs. The player prefab is built by Player
 * under an inactive holder and assigned to the manager. Player adds the components, then the
 * children by fixed index, the camera rig and canvas, and the fields of GG and gg_anims. It uses
 * reflection where fields are private or are looked up by name. Link runs last, so it only creates
 * objects for the public fields that are still unset.
 */
using System.Reflection;
using Teldelor;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    /// <summary>The multiplayer scene: the NetworkManager with its HUDs and AutoConnect, the scene
    /// camera the local player hides, the "Event" object the HUD watches, the spawn points Respawn
    /// finds, and the networked player prefab that the manager spawns.</summary>
    public static class NetScene
    {
        public const int Index = 2;

        public static void Build()
        {
            var floor = Add<BoxCollider>("Ground");
            floor.size = new Vector3(100, 1, 100);
            floor.center = new Vector3(0, -0.5f, 0);
            // This is the same ground layer 16 that the game scene uses for its floor.
            floor.gameObject.layer = 16;
            Add<Camera>("Cameras").transform.position = new Vector3(0, 5, -10);
            Add<EventSystem>("Event");
            string[] spawns = { "S", "S1", "S2", "S3", "S4" };
            // The spawn points stand in a row 10 m apart: x = -20 + 10 * i gives -20, -10, 0, 10
            // and 20, all at z = -15.
            for (int i = 0; i < spawns.Length; i++) Obj(spawns[i]).transform.position = new Vector3(-20 + 10 * i, 0, -15);

            var manager = Add<NetworkManager>("NetworkManager");
            manager.gameObject.AddComponent<AutoConnect>();
            manager.gameObject.AddComponent<NetworkManagerHUD>();
            var hud = manager.gameObject.AddComponent<TeldelorNetHUD>();
            hud.manager = manager;
            hud.IpAddress = "localhost";
            hud.Port = "7777";
            // The prefab is an asset, not a scene object: it waits under an inactive holder that
            // stays with the manager (DontDestroyOnLoad), and its copies are spawned active.
            manager.playerPrefab = Player(Obj("Prefabs", manager.transform, false).transform);
        }

        /// <summary>The networked player: controller, animator, GG, gg_anims, Sync, the feet, its
        /// camera rig and HUD (off until GG turns them on for the local player), the respawn button.</summary>
        static GameObject Player(Transform holder)
        {
            var player = Obj("GG", holder);
            player.tag = "Player";
            var cc = player.AddComponent<CharacterController>();
            cc.height = 1.7f; cc.radius = 0.3f; cc.center = new Vector3(0, 1.1f, 0);
            player.AddComponent<NavMeshObstacle>();
            var animator = player.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController(
                new AnimationClip("Idle", 2, true), new AnimationClip("Run", 1, true), new AnimationClip("Crouch", 1, true), new AnimationClip("Fall", 1, true))
                .Transition(null, "Run", true, "Run").Transition("Run", "Idle", true, "Idle")
                .Transition(null, "Crouch", true, "Crouch").Transition("Crouch", "Idle", true, "Idle")
                .Transition(null, "Fall", true, "Fall").Transition("Fall", "Fall", false, "Idle", 0, 0.3f);
            // LieFlat adds the lying state Downs and the get-up clips to this controller, and it
            // pins the Fall clip's hip pose.
            LieFlat(animator.runtimeAnimatorController);
            animator.runtimeAnimatorController.rootMotion = a =>
            {
                var state = a.GetCurrentAnimatorStateInfo(0);
                // The speed depends on the current state of layer 0: 5 for Run, 0.8 for Crouch,
                // and 1.5 for anything else. For example, Run with Direction 0.5 and Speed 1 gives
                // (2.5, 0, 5).
                float speed = state.IsName("Run") ? 5f : state.IsName("Crouch") ? 0.8f : 1.5f;
                return new Vector3(a.GetFloat("Direction") * speed, 0, a.GetFloat("Speed") * speed);
            };
            player.AddComponent<AudioSource>();
            player.AddComponent<FootIK>();
            player.AddComponent<NetworkAnimator>().animator = animator;
            player.AddComponent<Sync>();
            var gg = player.AddComponent<GG>();
            var ggs = player.AddComponent<gg_anims>();

            // Children by index: gg_anims takes child 10 for the crouch mark.
            string[] children = { "Hips", "LeftFoot", "RightFoot", "LeftHand", "RightHand", "Splash", "Head", "Spine", "Sword", "Torch", "CrouchMark" };
            // The order of this array sets the child indices the code reads: 0 is Hips, 1 and 2
            // are the feet, 4 is the right hand that holds the fist, and 10 is CrouchMark.
            // Reordering the array breaks those lookups. Splash and CrouchMark start inactive.
            foreach (var name in children) Obj(name, player.transform, name != "Splash" && name != "CrouchMark");
            ggs.Hips = player.transform.GetChild(0);
            ggs.Hips.localPosition = new Vector3(0, 1, 0);
            Foot(player.transform.GetChild(1).gameObject.AddComponent<LeftFoot>());
            Foot(player.transform.GetChild(2).gameObject.AddComponent<RightFoot>());

            var rig = Obj("CamRig", player.transform);
            var look = rig.AddComponent<FreeLookCam>();
            look.m_Target = player.transform;
            var pivot = Obj("Pivot", rig.transform);
            pivot.transform.localPosition = new Vector3(0, 1.6f, 0);
            var cam = Add<Camera>("Camera", pivot.transform, false);
            cam.transform.localPosition = new Vector3(0, 0, -3.3434f);
            // The free-look script and the camera start disabled, and these same two behaviours
            // are the ones listed in componentsToDisable below.
            look.enabled = cam.enabled = false;
            var canvas = Obj("Canvass", player.transform, false).transform;
            var buttons = Obj("Buttons", canvas, false).transform;

            gg.player = player;
            gg.other = rig;
            gg.s = cam.gameObject;
            gg.ss = Obj("Joystick", canvas, false);
            gg.canvas = canvas.gameObject;
            gg.todis = new[] { buttons.gameObject };
            // componentsToDisable is not public, so it is set by reflection. If that field is
            // renamed, GetField returns null and this line throws while the scene is being built.
            typeof(GG).GetField("componentsToDisable", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gg, new Behaviour[] { look, cam });

            ggs.source = player.GetComponent<AudioSource>();
            ggs.audio = Clips("sound", 16);
            ggs.Camscr = ggs.kamera = rig;
            ggs.Cam = cam.transform;
            ggs.kulak = Obj("Fist", player.transform.GetChild(4));
            ggs.kulak.tag = "ud";
            ggs.ata = new[] { ggs.kulak };
            ggs.cms = Objs("LookTarget", 2, player.transform);
            // This fills the public fields knopka1 through knopka14 by name. If any of them is
            // missing, GetField returns null and SetValue throws.
            for (int i = 1; i <= 14; i++) typeof(gg_anims).GetField("knopka" + i).SetValue(ggs, Obj("knopka" + i, buttons));
            ggs.knpks = Objs("knpk", 1, buttons);
            ggs.Kinv = Objs("inventorySlot", 4, canvas, false);
            // Each named field gets an inactive object of the same name under the canvas.
            foreach (var name in new[] { "kost", "Invent", "MaloHP", "zvukbieniya", "Fire", "Vibub", "Soobschenie", "Saved", "torch", "eff", "mechi" })
                typeof(gg_anims).GetField(name).SetValue(ggs, Obj(name, canvas, false));
            // This has to run after the loop above, because Invent is only set there; the two
            // panels are placed under it.
            Objs("InventoryPanel", 2, ggs.Invent.transform);

            // The respawn button, shown at death: its Respawn brings the player back.
            ggs.knopkarest = Obj("Respawn", canvas, false);
            ggs.knopkarest.AddComponent<Image>();
            ggs.knopkarest.AddComponent<Respawn>().player = player;

            // Quitvm shows the loading screen that goes back to the menu.
            ggs.Loading = Obj("Loading", canvas, false);
            var loader = ggs.Loading.AddComponent<SceneLoading>();
            // Here the loader points back to the menu scene rather than forward to a game scene.
            loader.Scene = MenuScene.Index;
            loader.Loading = Add<Image>("Bar", ggs.Loading.transform);
            loader.Loading2 = Add<Image>("Bar2", ggs.Loading.transform);
            loader.Percents = Add<Text>("Percents", ggs.Loading.transform);

            // Link skips fields that already hold an object, so calling it last only fills the
            // fields that are still empty, each with a new object named after the field under the
            // canvas.
            Link(ggs, canvas);
            return player;
        }

        /// <summary>
        /// LeftFoot and RightFoot are separate types that share the field names audio, source,
        /// isplayer, rab and mp, so this one method fills them through reflection. For LeftFoot,
        /// the clips are named LeftFootStep0 through LeftFootStep9.
        /// </summary>
        static void Foot(MonoBehaviour foot)
        {
            var t = foot.GetType();
            t.GetField("audio").SetValue(foot, Clips(t.Name + "Step", 10));
            t.GetField("source").SetValue(foot, foot.gameObject.AddComponent<AudioSource>());
            foreach (var flag in new[] { "isplayer", "rab", "mp" }) t.GetField(flag).SetValue(foot, true);
        }
    }
}
