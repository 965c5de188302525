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
            Player.transform.position = new Vector3(0, 0.1f, 0);
            var cc = Player.AddComponent<CharacterController>();
            cc.height = 1.7f; cc.radius = 0.3f; cc.center = new Vector3(0, 1.1f, 0);
            var capsule = Player.AddComponent<CapsuleCollider>();
            capsule.enabled = false;
            Player.AddComponent<NavMeshObstacle>();
            // The controller asset: the states the scripts check, the transitions their triggers
            // take, and the blend trees' root motion (walk 1.5 m/s, run and crouch scaled).
            PlayerController = new RuntimeAnimatorController(
                new AnimationClip("Idle", 2, true), new AnimationClip("Run", 1, true), new AnimationClip("Crouch", 1, true),
                new AnimationClip("Fall", 1, true), new AnimationClip("jump", 0.8f), new AnimationClip("RunSlide_ToRight_1", 0.8f))
                .Transition(null, "Run", true, "Run").Transition("Run", "Idle", true, "Idle").Transition("Run", "RunToIdle", true, "Idle")
                .Transition(null, "Crouch", true, "Crouch").Transition("Crouch", "Idle", true, "Idle")
                .Transition(null, "Crouchs", true, "RunSlide_ToRight_1").Transition(null, "JumpIdle", true, "jump").Transition(null, "JumpWalk", true, "jump")
                .Transition(null, "Fall", true, "Fall").Transition("Fall", "Fall", false, "Idle");
            PlayerController.rootMotion = a =>
            {
                var state = a.GetCurrentAnimatorStateInfo(0);
                float speed = state.IsName("Run") ? 5f : state.IsName("Crouch") ? 0.8f : 1.5f;
                float rise = state.IsName("jump") && state.normalizedTime < 0.4f ? 4f : 0f;
                return new Vector3(a.GetFloat("Direction") * speed, rise, a.GetFloat("Speed") * speed);
            };
            var animator = Player.AddComponent<Animator>();
            animator.runtimeAnimatorController = PlayerController;
            animator.Play("Idle", 0);
            Player.AddComponent<AudioSource>();
            Player.AddComponent<FootIK>();
            var gg = Player.AddComponent<gg_anim>();
            gg.source = Player.GetComponent<AudioSource>();

            var rig = Obj("Cameras");
            rig.AddComponent<FreeLookCam>().m_Target = Player.transform;
            var cam = Add<Camera>("MainCamera", rig.transform);
            cam.tag = "MainCamera";
            cam.transform.localPosition = new Vector3(0, 2, -4);
            gg.Camscr = rig;
            gg.kamera = rig;
            gg.Cam = cam.transform;
            // The player's children by index: the scripts take child 5 for the splash and child 10
            // for the crouch mark.
            string[] children = { "Hips", "LeftFoot", "RightFoot", "LeftHand", "RightHand", "Splash", "Head", "Spine", "Sword", "Torch", "CrouchMark" };
            foreach (var name in children) Obj(name, Player.transform, name != "Splash" && name != "CrouchMark");
            gg.Hips = Player.transform.GetChild(0);
            gg.Hips.localPosition = new Vector3(0, 1, 0);

            gg.audio = Clips("step", 16);
            gg.buttons = new Image[7];
            for (int i = 0; i < gg.buttons.Length; i++) gg.buttons[i] = Add<Image>("button" + i, Hud);
            gg.colrs = new[] { Color.white, Color.yellow };
            gg.knpks = Objs("knopka", 1, Hud);
            gg.Kinv = Objs("inventorySlot", 4, Hud, false);
            gg.cms = Objs("cm", 2, Hud);
            gg.states = Objs("state", 2, Hud);
            gg.colMove = gg.col = null;
            Link(gg, Hud);
        }
    }
}
