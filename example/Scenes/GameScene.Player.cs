using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>The player "GGs": controller, animator, foot IK, the camera rig it steers, and
        /// the HUD objects its fields name.</summary>
        static partial void BuildPlayer()
        {
            Player = Obj("GGs");
            Player.tag = "Player";
            Player.layer = 8;
            Player.AddComponent<player>().players = true;
            Player.transform.position = new Vector3(0, 0.1f, 0);
            var cc = Player.AddComponent<CharacterController>();
            cc.height = 1.7f; cc.radius = 0.3f; cc.center = new Vector3(0, 1.1f, 0);
            var capsule = Player.AddComponent<CapsuleCollider>();
            capsule.enabled = false;
            Player.AddComponent<NavMeshObstacle>();
            // The controller asset: the states the scripts check, the transitions their triggers
            // take, and the blend tree's root motion: the body walks forward (1.5 m/s, run and crouch
            // scaled) at the strength of the Speed and Direction blend, as it is turned to face the way.
            PlayerController = new RuntimeAnimatorController(
                new AnimationClip("Idle", 2, true), new AnimationClip("Run", 1, true), new AnimationClip("Crouch", 1, true),
                new AnimationClip("Fall", 1, true), new AnimationClip("jump", 0.8f), new AnimationClip("RunSlide_ToRight_1", 0.8f))
                .Transition(null, "Run", true, "Run").Transition("Run", "Idle", true, "Idle").Transition("Run", "RunToIdle", true, "Idle")
                .Transition(null, "Crouch", true, "Crouch").Transition("Crouch", "Idle", true, "Idle")
                .Transition(null, "Crouchs", true, "RunSlide_ToRight_1").Transition(null, "JumpIdle", true, "jump").Transition(null, "JumpWalk", true, "jump")
                .Transition(null, "Fall", true, "Fall").Transition("Fall", "Fall", false, "Idle", 0, 0.3f);
            LieFlat(PlayerController);
            PlayerController.rootMotion = a =>
            {
                var state = a.GetCurrentAnimatorStateInfo(0);
                float speed = state.IsName("Run") ? 5f : state.IsName("Crouch") ? 0.8f : 1.5f;
                float blend = Mathf.Min(1f, new Vector2(a.GetFloat("Direction"), a.GetFloat("Speed")).magnitude);
                float rise = state.IsName("jump") && state.normalizedTime < 0.4f ? 4f : 0f;
                return new Vector3(0, rise, blend * speed);
            };
            var animator = Player.AddComponent<Animator>();
            animator.runtimeAnimatorController = PlayerController;
            animator.Play("Idle", 0);
            Player.AddComponent<AudioSource>();
            Player.AddComponent<FootIK>();
            var gg = Player.AddComponent<gg_anim>();
            gg.source = Player.GetComponent<AudioSource>();

            // The rig as the Standard Assets build it: the root follows the feet and turns, its pivot at
            // head height tilts, the camera behind the pivot where the intro's end puts it back.
            var rig = Obj("Cameras");
            rig.AddComponent<FreeLookCam>().m_Target = Player.transform;
            var pivot = Obj("Pivot", rig.transform);
            pivot.transform.localPosition = new Vector3(0, 1.6f, 0);
            var cam = Add<Camera>("MainCamera", pivot.transform);
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0, 0, -3.3434f);
            gg.Camscr = rig;
            gg.kamera = rig;
            gg.Cam = cam.transform;
            // The player's children by index: the scripts take child 5 for the splash and child 10
            // for the crouch mark.
            string[] children = { "Hips", "LeftFoot", "RightFoot", "LeftHand", "RightHand", "Splash", "Head", "Spine", "Sword", "Torch", "CrouchMark" };
            foreach (var name in children) Obj(name, Player.transform, name != "Splash" && name != "CrouchMark");
            Feet<LeftFoot>(1);
            Feet<RightFoot>(2);
            gg.Hips = Player.transform.GetChild(0);
            gg.Hips.localPosition = new Vector3(0, 1, 0);

            gg.audio = Clips("step", 16);
            Blows(gg);
            gg.buttons = new Image[7];
            for (int i = 0; i < gg.buttons.Length; i++) gg.buttons[i] = Add<Image>("button" + i, Hud);
            gg.colrs = new[] { Color.white, Color.yellow };
            gg.knpks = Objs("knopka", 1, Hud);
            gg.Kinv = Objs("inventorySlot", 4, Hud, false);
            gg.cms = Objs("cm", 2, Hud);
            gg.states = Objs("state", 2, Hud);
            gg.colMove = gg.col = null;
            gg.Loading = Loader("MenuLoading", 0);
            Add<resp>("RespButton", Hud).Loading = Loader("RespLoading", 1);
            gg.knopkarest = Obj("knopkarest", Hud, false);
            gg.menu = Obj("menu", Hud, false);
            gg.menu2 = Obj("menu2", Hud, false);
            gg.menucancel = Add<Image>("menucancel", Hud).gameObject;
            gg.menucancel2 = Add<Image>("menucancel2", Hud).gameObject;
            Link(gg, Hud);
            Combat(gg, rig);
            Add<Level>("LevelLabel", Hud).tex = gg.Levels;

            // Cameras that follow the player: the map's from above, a chase camera, and the name
            // plate that turns to the main camera.
            var map = Add<gg_cam>("MapCamera");
            map.player = Player;
            map.transform.position = new Vector3(0, 30, -5);
            Add<SmoothFollow>("ChaseCamera").target = Player.transform;
            var plate = Add<LookAt>("NamePlate", Player.transform);
            plate.target = plate.transform;

            // A wooden bridge ahead of the start, for the footsteps by ground tag.
            var bridge = Obj("Bridge");
            bridge.tag = "Wood";
            bridge.transform.position = new Vector3(0, -0.25f, 10);
            bridge.AddComponent<BoxCollider>().size = new Vector3(3, 0.6f, 4);
        }

        /// <summary>What the fights need: the lock-on, the skeleton hitbox that takes blows while the
        /// controller is off, the ragdoll's hips and a limb that arrows stick in, and two training
        /// dummies on the enemy layer.</summary>
        static void Combat(gg_anim gg, GameObject rig)
        {
            var lockOn = Add<TargetSystem>("TargetSystem");
            lockOn.player = Player.transform;
            lockOn.Players = Player;
            lockOn.cam = rig.transform;
            gg.targetsyst = lockOn.gameObject;

            gg.kost = Obj("Kost", Player.transform, false);
            gg.kost.tag = "Player";
            // The horse takes as rider only a "Player" collider whose player says so: the body does,
            // this hitbox (also tagged "Player") does not.
            gg.kost.AddComponent<player>();
            Body<BoxCollider>(gg.kost).size = new Vector3(0.5f, 1.7f, 0.5f);
            gg.kost.AddComponent<Dopdatch>().player = Player;

            // The ragdoll's body: the hips, a pelvis box that Ragdollian lets fall when the animator stops.
            var pelvis = Body<BoxCollider>(gg.Hips.gameObject);
            pelvis.size = new Vector3(0.35f, 0.25f, 0.25f);
            var body = pelvis.gameObject.AddComponent<Ragdollian>();
            body.vr = Player;
            body.player = body.cube = true;

            var limb = Player.transform.GetChild(7).gameObject;
            Body<CapsuleCollider>(limb);
            var ragdoll = limb.AddComponent<Ragdollian>();
            ragdoll.vr = Player;
            ragdoll.player = ragdoll.caps = true;
            limb.AddComponent<Hitbox>().player = Player;
            Add<Destroy>("RagdollCleaner").player = gg.RagdollPris = Obj("RagdollPris", null, false);

            for (int i = 0; i < 2; i++)
            {
                var dummy = Obj("Dummy" + i);
                dummy.layer = 9;
                dummy.transform.position = new Vector3(3 + 3 * i, 0, 3);
                dummy.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 0.5f);
            }
        }

        static T Body<T>(GameObject part) where T : Collider
        {
            var collider = part.AddComponent<T>();
            collider.isTrigger = true;
            part.AddComponent<Rigidbody>().isKinematic = true;
            return collider;
        }

        /// <summary>A loading screen that loads the scene of that index when shown.</summary>
        static GameObject Loader(string name, int scene)
        {
            var loading = Obj(name, Hud, false);
            var loader = loading.AddComponent<SceneLoading>();
            loader.Scene = scene;
            loader.Loading = Add<Image>("Bar", loading.transform);
            loader.Loading2 = Add<Image>("Bar2", loading.transform);
            loader.Percents = Add<Text>("Percents", loading.transform);
            return loading;
        }

        /// <summary>The fist on the right hand (child 4; its tag is the script's) and the sword in hand
        /// (child 8, tag "Sword"): triggers off at rest that the blows' clips swing out in front. The
        /// standing punch (Prostud) and the punch on the move, crouched or from horseback (Attack) play
        /// on layer 5, the sword's cut (AttackMechom) on layer 8.</summary>
        static void Blows(gg_anim gg)
        {
            var fist = Add<BoxCollider>("Fist", Player.transform.GetChild(4));
            fist.size = new Vector3(0.3f, 0.3f, 0.3f);
            gg.kulak = fist.gameObject;
            var sword = Player.transform.GetChild(8).gameObject;
            sword.tag = "Sword";
            sword.AddComponent<UronMecha>().Uron = 0.05f;
            sword.transform.localPosition = new Vector3(0.3f, 1.2f, 0.2f);
            var blade = sword.AddComponent<BoxCollider>();
            blade.center = new Vector3(0, 0, 0.5f);
            blade.size = new Vector3(0.1f, 0.1f, 1);
            PlayerController.AddClip(Swing(new AnimationClip("Cross Punch", 0.6f), Player, fist, 0.5f, 0.7f))
                .AddClip(Swing(new AnimationClip("Punching", 0.6f), Player, fist, 0.5f, 0.7f))
                .AddClip(Swing(new AnimationClip("Sword Slash", 0.8f), Player, blade, 0.4f, 0.7f))
                .Transition(null, "Prostud", true, "Cross Punch", 5).Transition(null, "Attack", true, "Punching", 5)
                .Transition(null, "AttackMechom", true, "Sword Slash", 8);
        }

        /// <summary>A blow's clip: the weapon's trigger (off at rest) swings `reach` forward and `drop`
        /// down from where it rests and back over the clip, on from a fifth to three fifths of it.</summary>
        static AnimationClip Swing(AnimationClip clip, GameObject owner, BoxCollider weapon, float reach, float drop)
        {
            weapon.isTrigger = true;
            weapon.enabled = false;
            string path = weapon.name;
            for (var t = weapon.transform.parent; t != owner.transform; t = t.parent) path = t.name + "/" + path;
            float l = clip.length;
            Vector3 rest = weapon.transform.localPosition;
            clip.SetCurve(path, typeof(BoxCollider), "m_Enabled", new AnimationCurve(new Keyframe(0.15f * l, 0), new Keyframe(0.25f * l, 1), new Keyframe(0.55f * l, 1), new Keyframe(0.65f * l, 0)));
            clip.SetCurve(path, typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0, rest.z), new Keyframe(0.3f * l, rest.z + reach), new Keyframe(0.7f * l, rest.z)));
            clip.SetCurve(path, typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, rest.y), new Keyframe(0.3f * l, rest.y - drop), new Keyframe(0.7f * l, rest.y)));
            return clip;
        }

        /// <summary>A foot of the player: a small trigger with a kinematic body (on Ignore Raycast, so
        /// the ground rays pass it), its step sounds and source.</summary>
        static void Feet<T>(int child) where T : MonoBehaviour
        {
            var foot = Player.transform.GetChild(child).gameObject;
            foot.layer = 2;
            foot.transform.localPosition = new Vector3(child == 1 ? -0.1f : 0.1f, 0.1f, 0);
            var sphere = foot.AddComponent<SphereCollider>();
            sphere.radius = 0.1f;
            sphere.isTrigger = true;
            foot.AddComponent<Rigidbody>().isKinematic = true;
            var source = foot.AddComponent<AudioSource>();
            var script = foot.AddComponent<T>();
            var f = typeof(T);
            f.GetField("audio").SetValue(script, Clips(f.Name + "Step", 10));
            f.GetField("source").SetValue(script, source);
            f.GetField("isplayer").SetValue(script, true);
            f.GetField("rab").SetValue(script, true);
        }
    }
}
