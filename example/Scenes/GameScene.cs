using UnityEngine;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    /// <summary>The game scene, built as code in parts: each part adds the objects its scripts
    /// read (GameScene.*.cs). The player and the ground come first; the other parts find them here.</summary>
    public static partial class GameScene
    {
        public const int Index = 1;
        /// <summary>The scene's player, ground and HUD canvas, set while the scene is built.</summary>
        public static GameObject Player, Ground;
        public static Transform Hud;
        /// <summary>The player's animator controller: the parts add the transitions their jobs use.</summary>
        public static RuntimeAnimatorController PlayerController;

        public static void Build()
        {
            Ground = Obj("Ground");
            Ground.tag = "Grass";
            // The world's ground layer (16): in the scripts' ground masks, left out of the climbing grab and
            // of what stops the horse (10, 12-14).
            Ground.layer = 16;
            var floor = Ground.AddComponent<BoxCollider>();
            floor.size = new Vector3(400, 1, 400);
            floor.center = new Vector3(0, -0.5f, 0);
            Hud = Obj("Canvass").transform;
            BuildPlayer();
            Climbing();
            Water();
            Sky();
            Intro();
            PauseAndSound();
            Enemies();
            HorseAndRider();
            Items();
            Quests();
            World();
            Tools();
        }

        static partial void BuildPlayer();
        static partial void Climbing();
        static partial void Water();
        static partial void Sky();
        static partial void Intro();
        static partial void PauseAndSound();
        static partial void Enemies();
        static partial void HorseAndRider();
        static partial void Items();
        static partial void Quests();
        static partial void World();
        static partial void Tools();
    }
}
