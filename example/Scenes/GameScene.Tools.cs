using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Where the part's objects stand, away from the other parts'.</summary>
        public static readonly Vector3 ToolsAt = new Vector3(40, 0, 40);

        /// <summary>The small tools: the last log message kept for the screen (debug), the FPS
        /// counter on the HUD, the spinning wheel with its blur (ExampleWheelController) and its
        /// rotation loggers, the marker above the player (Rotate) and a gate kept on its rails (Doord).</summary>
        static partial void Tools()
        {
            Add<debug>("DebugLog", Hud);
            var counter = Obj("FPSCounter", Hud);
            Add<FPS>("FPSText", counter.transform).obj = counter;

            var wheel = Obj("Wheel");
            wheel.transform.position = ToolsAt + new Vector3(0, 2, 0);
            wheel.AddComponent<Rigidbody>().useGravity = false;
            var blur = Add<MeshRenderer>("WheelBlur", wheel.transform);
            blur.transform.localRotation = Quaternion.Euler(0, 90, 0);
            blur.sharedMaterial = new Material(Shader.Find("Hidden/MotionBlurWheel"));
            var spin = wheel.AddComponent<ExampleWheelController>();
            spin.acceleration = 20;
            spin.motionVectorRenderer = blur;
            wheel.AddComponent<GetRotation>();
            blur.gameObject.AddComponent<GetLocalRotation>();

            var marker = Add<Rotate>("PlayerMarker");
            marker.player = Player.transform;
            marker.cam = GameObject.FindWithTag("MainCamera").transform;
            marker.high = 30;
            var gate = Add<Doord>("Gate");
            gate.transform.position = gate.ds = ToolsAt + new Vector3(4, 3, 0);
        }
    }
}
