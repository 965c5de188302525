/*
 * Checks how the game scene is set up from the graphics preset chosen in the menu, and exercises a
 * few scene tools. Each test sets the menu state first, either a preset button or the FPS toggle,
 * and only then calls EnterGame, because the asserts read the scene as it starts. Lods and Near
 * read a tree's LODGroup by object name. The other tests walk gg through grass, and inspect a
 * dented barrel and a joined villager mesh. They also drive a wheel and a debug log, and check
 * that MaterialFactory caches materials and disposes them.
 */
using System.Linq;
using Example.Scenes;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Job 15 (the world at the menu's graphics preset, grass and trees) and job 17 (the
    /// small tools), in the game scene as the menu's new game opens it.</summary>
    public class WorldTests : Play
    {
        /// <summary>
        /// Looks the LODGroup up by object name on each call, so it reflects the group as it is
        /// after the preset has been applied.
        /// </summary>
        static LOD[] Lods(string tree) => Get<LODGroup>(tree).GetLODs();
        /// <summary>
        /// Name of the first renderer in LOD level 0, which is the mesh shown up close.
        /// </summary>
        static string Near(string tree) => Lods(tree)[0].renderers[0].name;

        [Fact]
        public void PresetsShapeTheWorldAtStart()
        {
            Press("LowPreset");
            EnterGame();
            var terrain = Get<Terrain>("Terrain");
            // Low is expected to give no detail distance, no terrain normal maps, two pine levels
            // with PineLow nearest, and no PineFull, Oak Tree component, Foliage or GrassField. It
            // also expects a far clip of 65.
            Assert.Equal(0, terrain.detailObjectDistance);
            Assert.Equal(200, terrain.heightmapPixelError);
            Assert.All(terrain.terrainData.splatPrototypes, s => Assert.Null(s.normalMap));
            Assert.Equal(2, Lods("Pine").Length);
            Assert.Equal("PineLow", Near("Pine"));
            Assert.Null(EngineHost.Get("PineFull"));
            Assert.Equal(0.01f, Lods("Bush")[0].screenRelativeTransitionHeight);
            Assert.Null(Get<UnityEngine.Tree>("Oak"));
            Assert.Null(EngineHost.Get("Foliage"));
            Assert.Null(EngineHost.Get("GrassField"));
            Assert.Equal(65, Camera.main.farClipPlane, 3);

            // Restart returns to the menu so that High can be chosen, and the terrain is fetched
            // again from the new scene.
            Restart();
            Press("High");
            EnterGame();
            terrain = Get<Terrain>("Terrain");
            Assert.Equal(30, terrain.detailObjectDistance);
            Assert.Equal(40, terrain.heightmapPixelError);
            Assert.Equal(new[] { "GrassNormal", "RockNormal" }, terrain.terrainData.splatPrototypes.Select(s => s.normalMap.name));
            Assert.Equal(3, Lods("Pine").Length);
            Assert.NotNull(EngineHost.Get("PineFull"));
            Assert.Equal(0.07f, Lods("Bush")[0].screenRelativeTransitionHeight);
            Assert.NotNull(Get<UnityEngine.Tree>("Oak"));
            Assert.NotNull(EngineHost.Get("Foliage"));
            // At High, the spawned grass patch sits under GrassField.
            Assert.Equal("GrassField", EngineHost.Get("GrassPatch(Clone)").transform.parent.name);
            Assert.Equal(80, Camera.main.farClipPlane, 3);
            Assert.Equal(60, QualitySettings.shadowDistance);
            Assert.Equal(2, QualitySettings.shadowCascades);
            // ProLight is expected off even at High.
            Assert.False(Get<Light>("ProLight").enabled);
            Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
        }

        [Fact]
        public void MediumKeepsBroadleafTreesLeafyAndDrawsTheSpawnedGrass()
        {
            Press("Medium");
            EnterGame();
            // Medium is expected to leave the oak with only its leafy and billboard levels, and
            // the pine with its low and billboard levels.
            Assert.Equal(new[] { "OakLeafy", "OakBillboard" }, Lods("Oak").Select(l => l.renderers[0].name));
            Assert.Null(EngineHost.Get("OakFull"));
            Assert.Null(EngineHost.Get("OakLow"));
            Assert.Equal(new[] { "PineLow", "PineBillboard" }, Lods("Pine").Select(l => l.renderers[0].name));
            Assert.Null(EngineHost.Get("Foliage"));

            // The patch draws its blade once per spot: each copy where the blade stood before it moved on.
            var patch = EngineHost.Get("GrassPatch(Clone)").transform;
            float x = GameScene.WorldAt.x;
            // With x being WorldAt.x, the copies stand at x, x+1 and x+2 and the live blade ends
            // at x+3, so each move is one unit. The array compare also expects EngineHost.All to
            // list the copies in that order.
            Assert.Equal(new[] { x, x + 1, x + 2 }, EngineHost.All.Where(o => o.name == "Blade(Clone)").Select(o => o.transform.position.x));
            Assert.Equal(x + 3, patch.Find("Blade").position.x, 3);
            var tint = new MaterialPropertyBlock();
            EngineHost.Get("Blade(Clone)").GetComponent<MeshRenderer>().GetPropertyBlock(tint);
            // The tint is set per renderer through a property block, so it is read with
            // GetPropertyBlock and not from the material.
            Assert.Equal(new Color(0.3f, 0.6f, 0.2f, 1), tint.GetColor("_Color"));
        }

        [Fact]
        public void GrassGivesWayToThePlayerAndRisesAgain()
        {
            var gg = EnterGame();
            // Input is applied only once Controls is active, which Until waits for.
            Assert.True(EngineHost.Until(() => EngineHost.Get("Controls").activeSelf, 1000));
            var blades = EngineHost.Get("Blades").transform;
            var tip = EngineHost.Get("Tip");
            var stalk = Get<Rigidbody>("GrassBlade");
            Vector3 stalkAt = stalk.transform.position;
            Input.SetAxis("Vertical", 1);

            Assert.True(EngineHost.Until(() => gg.transform.position.z > 2.3f, 300));
            Assert.True(EngineHost.Get("TallGrass").activeSelf);
            Assert.True(EngineHost.Until(() => gg.transform.position.z > 4.5f, 300));
            Assert.True(blades.position.y < -0.15f);
            // A nonzero sum of the squared x and z rotation parts means the blades are tilted in
            // some direction, whichever way it is.
            Assert.NotEqual(0, blades.rotation.x * blades.rotation.x + blades.rotation.z * blades.rotation.z);
            Assert.True(tip.activeSelf);
            Assert.Equal(0.56f, tip.GetComponent<SphereCollider>().radius);
            Assert.True(tip.GetComponent<Konch>().ye);
            Assert.False(EngineHost.Get("TallGrass").activeSelf);

            Assert.True(EngineHost.Until(() => gg.transform.position.z > 6.5f, 300));
            Assert.True(stalk.isKinematic);
            // Around z 6.5 the stalk is kinematic and its FixedJoint has no connected body.
            Assert.Null(stalk.GetComponent<FixedJoint>().connectedBody);
            Assert.True(EngineHost.Until(() => gg.transform.position.z > 7.3f, 300));
            Input.SetAxis("Vertical", 0);
            EngineHost.Seconds(3);
            // After three seconds at rest, the blades must be back at height 0 and upright, the
            // Grasscont disabled and the tip hidden. The stalk must be attached to GrassStem again
            // at exactly its starting position.
            Assert.Equal(0, blades.position.y, 2);
            Assert.Equal(0, blades.rotation.x);
            Assert.Equal(0, blades.rotation.z);
            Assert.False(Get<Grasscont>("GrassClump").enabled);
            Assert.False(tip.activeSelf);
            Assert.False(tip.GetComponent<Konch>().ye);
            Assert.False(stalk.isKinematic);
            Assert.Equal("GrassStem", stalk.GetComponent<FixedJoint>().connectedBody.name);
            Assert.Equal(stalkAt, stalk.transform.position);
        }

        [Fact]
        public void BarrelIsDentedWhereItLandsAndTheVillagerIsOneSkinnedMesh()
        {
            EnterGame();
            // The barrel gets 1.5 s to land before its mesh is read.
            EngineHost.Seconds(1.5f);
            var filter = Get<MeshFilter>("Barrel");
            Vector3[] v = filter.sharedMesh.vertices;
            // Vertex 8, the bottom center, is pushed in above -0.45, while corner vertex 0 stays
            // at (-0.5, -0.5, -0.5).
            Assert.True(v[8].y > -0.45f, "bottom center pushed in: " + v[8]);
            Assert.Equal(new Vector3(-0.5f, -0.5f, -0.5f), v[0]);
            // The collider must share the same dented mesh instance.
            Assert.Same(filter.sharedMesh, Get<MeshCollider>("Barrel").sharedMesh);

            var villager = Get<SkinnedMeshRenderer>("Villager");
            Assert.Null(EngineHost.Get("Body"));
            Mesh mesh = villager.sharedMesh;
            // Eight vertices make two quads of four each. The first four are weighted to bone 0,
            // Spine, and the last four to bone 1, Neck.
            Assert.Equal(8, mesh.vertexCount);
            Assert.Equal(new[] { "Spine", "Neck" }, villager.bones.Select(b => b.name));
            Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1 }, mesh.boneWeights.Select(w => w.boneIndex0));
            // Each part's vertices map into its own rect of the atlas, the untextured head into a white one.
            Assert.Equal(new[] { 0, 0.5f, 0, 0.5f, 0.5f, 0.53125f, 0.5f, 0.53125f }, mesh.uv.Select(u => u.x));
            Assert.Equal(128, villager.sharedMaterial.mainTexture.width);
            // At rest the joined mesh is skinned where its parts stood.
            var baked = new Mesh();
            villager.BakeMesh(baked);
            Vector3[] quad = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
            // Both quads bake onto the same unit square within 0.001, because the expected list is
            // quad repeated twice.
            Assert.All(baked.vertices.Zip(quad.Concat(quad)), p => Assert.True(Vector3.Distance(p.First, p.Second) < 0.001f, p.ToString()));
        }

        [Fact]
        public void ToolsShowFramesLogsAndWhatTheyMove()
        {
            Get<Toggle>("FPS").isOn = true;
            EngineHost.Frames(2);
            var gg = EnterGame();
            Assert.True(EngineHost.Get("FPSCounter").activeSelf);
            EngineHost.Seconds(1.2f);
            // After 1.2 s with the toggle on, the counter text must parse to a value between 48
            // and 52.
            Assert.InRange(int.Parse(Get<Text>("FPSText").text), 48, 52);

            Input.Hold("UpArrow");
            EngineHost.Seconds(3);
            Input.Release("UpArrow");
            var wheel = EngineHost.Get("Wheel");
            // Holding UpArrow for three seconds sets the blur amount to 0.25 and turns the wheel
            // by more than one degree.
            Assert.Equal(0.25f, Get<MeshRenderer>("WheelBlur").material.GetFloat("_MotionAmount"));
            Assert.True(Quaternion.Angle(Quaternion.identity, wheel.transform.rotation) > 1);

            var log = Get<debug>("DebugLog");
            wheel.GetComponent<GetRotation>().get = true;
            EngineHost.Frame();
            // With get set, GetRotation writes the wheel's world rotation string to the log's
            // output within one frame.
            Assert.Equal(wheel.transform.rotation.ToString(), log.output);
            wheel.GetComponent<GetRotation>().get = false;
            Get<GetLocalRotation>("WheelBlur").get = true;
            EngineHost.Frame();
            // GetLocalRotation on WheelBlur writes its local rotation, expected to be Euler(0, 90,
            // 0).
            Assert.Equal(Quaternion.Euler(0, 90, 0).ToString(), log.output);
            Get<GetLocalRotation>("WheelBlur").get = false;
            log.gameObject.SetActive(false);
            wheel.GetComponent<GetRotation>().get = true;
            EngineHost.Frame();
            // With the log's object inactive, output keeps its last value even though GetRotation
            // is set again.
            Assert.Equal(Quaternion.Euler(0, 90, 0).ToString(), log.output);

            var marker = EngineHost.Get("PlayerMarker").transform;
            // The marker follows gg's x and z at height 30 and takes the camera's yaw.
            Assert.True(Vector3.Distance(new Vector3(gg.transform.position.x, 30, gg.transform.position.z), marker.position) < 0.1f);
            Assert.Equal(Camera.main.transform.eulerAngles.y, marker.eulerAngles.y, 1);
            var gate = EngineHost.Get("Gate").transform;
            Vector3 rails = gate.position;
            gate.position = rails + new Vector3(2, -2, 3);
            EngineHost.Frame();
            // After one frame, the gate drops back to its rails on x and z but keeps the 2-unit
            // drop in y.
            Assert.Equal(rails - new Vector3(0, 2, 0), gate.position);
        }

        [Fact]
        public void MaterialFactoryGivesOneMaterialPerShaderUntilDisposed()
        {
            EnterGame();
            var factory = new MaterialFactory();
            // Requesting "Hidden/Post FX/Bloom" throws ArgumentException and returns no material.
            Assert.Throws<System.ArgumentException>(() => factory.Get("Hidden/Post FX/Bloom"));
            Material blur = factory.Get("Hidden/MotionBlurWheel");
            Assert.Same(blur, factory.Get("Hidden/MotionBlurWheel"));
            // The name is "PostFX - " followed by the part after the last slash, so
            // "Hidden/MotionBlurWheel" gives "PostFX - MotionBlurWheel".
            Assert.Equal("PostFX - MotionBlurWheel", blur.name);
            Assert.Equal("Hidden/MotionBlurWheel", blur.shader.name);
            Material sky = factory.Get("Skybox/Blended");
            Assert.NotSame(blur, sky);
            factory.Dispose();
            EngineHost.Frame();
            // After Dispose and one frame, Unity's overloaded equality treats both materials as
            // null. A later Get then makes a new instance.
            Assert.True(blur == null && sky == null);
            Assert.NotSame(blur, factory.Get("Hidden/MotionBlurWheel"));
        }
    }
}
