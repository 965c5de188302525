using UnityEngine;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Where the part's objects stand, away from the other parts'.</summary>
        public static readonly Vector3 WorldAt = new Vector3(-40, 0, 40);

        /// <summary>The world's graphics at the menu's preset (terrain, trees and their LODs, grass,
        /// shadows, camera depth), the grass the player walks through, and the meshes the world's
        /// mesh scripts work on.</summary>
        static partial void World()
        {
            // Terrain: two layers whose normal maps the scene holds in dlyazemli.tex as well.
            var ground = Add<Terrain>("Terrain");
            var maps = new[] { new Texture2D(512, 512) { name = "GrassNormal" }, new Texture2D(512, 512) { name = "RockNormal" } };
            ground.terrainData = new TerrainData { splatPrototypes = new[] { new SplatPrototype { normalMap = maps[0] }, new SplatPrototype { normalMap = maps[1] } } };
            var terrain = ground.gameObject.AddComponent<dlyazemli>();
            terrain.tex = maps;
            terrain.ter = true;

            // Trees: LOD groups replaced by LODDel at low presets (simple = low, billboard, full, leafy),
            // the Tree component dropped by trees, the foliage by ubratlistvu; a bush whose LODE culls it sooner.
            Transform woods = Obj("Woods").transform;
            woods.position = WorldAt;
            WorldTree("Pine", woods, new Vector3(0, 0, 0), false);
            var oak = WorldTree("Oak", woods, new Vector3(6, 0, 0), true);
            oak.AddComponent<UnityEngine.Tree>();
            oak.AddComponent<trees>();
            Obj("Foliage", oak.transform).AddComponent<ubratlistvu>();
            var bush = Obj("Bush", woods);
            bush.transform.localPosition = new Vector3(3, 0, 4);
            var bushMesh = Add<MeshRenderer>("BushMesh", bush.transform);
            bush.AddComponent<LODGroup>().SetLODs(new[] { new LOD(0.01f, new Renderer[] { bushMesh }) });
            bush.AddComponent<LODE>().simple = bushMesh.gameObject;

            // Grass: the field (gone when Grass: is off) spawns its patch above preset 1; the patch
            // draws its blade again at each spot (DrawGrass), each blade tinted by DrawInstanced.
            var prefabs = Obj("Prefabs", null, false);
            var patch = Obj("GrassPatch", prefabs.transform).AddComponent<DrawGrass>();
            Add<MeshRenderer>("Blade", patch.transform).gameObject.AddComponent<DrawInstanced>().col = new Color(0.3f, 0.6f, 0.2f, 1);
            patch.pos = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                patch.pos[i] = Obj("Spot" + i, patch.transform).transform;
                patch.pos[i].localPosition = new Vector3(i + 1, 0, 0);
            }
            var field = Obj("GrassField");
            field.AddComponent<GrassOff>();
            var load = field.AddComponent<GrassLoad>();
            load.prefab = patch.gameObject;
            load.ve = WorldAt + new Vector3(0, 0, 10);
            load.qu = Quaternion.identity;

            // On the way from the intro's end toward the bridge: tall grass shown only while the
            // player is in it, a clump that bends under him, and a jointed stalk he pushes through.
            var zone = Obj("GrassZone");
            zone.transform.position = new Vector3(0, 0, 2.5f);
            var zoneBox = zone.AddComponent<BoxCollider>();
            zoneBox.isTrigger = true;
            zoneBox.size = new Vector3(3, 2, 1);
            zoneBox.center = new Vector3(0, 1, 0);
            Add<MeshRenderer>("TallGrass", zone.transform);
            zone.AddComponent<DisableGras>();
            GrassClump(new Vector3(0, 0, 4.5f));
            // A clump of the world's grass that takes the sun: its material is tinted by the hour.
            GrassClump(WorldAt + new Vector3(-4, 0, 0), "SunlitGrass").su = true;
            GrassStalk(new Vector3(0, 0, 6.5f));

            // Shadows and light of the scene's quality, and depth for the main camera.
            var shadows = Obj("ShadowSettings").AddComponent<SoftenerSampleQualitySettings>();
            shadows.ShadowDistance = 60;
            shadows.ShadowCascades = 2;
            var light = Obj("ProLight");
            light.AddComponent<Light>();
            light.AddComponent<SoftenerSampleProLightToggler>().ProOnly = true;
            GameObject.FindWithTag("MainCamera").AddComponent<EnableCameraDepthInForward>();

            // Meshes: a barrel that falls from a cart (Smyatie dents it), a villager of two skinned
            // parts, its head untextured (SkinnedMeshCombiners joins them where they stand) and a
            // banner whose pose is baked (Skinnedmeshrend).
            var barrel = Obj("Barrel");
            barrel.transform.position = WorldAt + new Vector3(-5, 3, 5);
            var barrelMesh = WorldMesh("Barrel", true);
            barrel.AddComponent<MeshFilter>().sharedMesh = barrelMesh;
            barrel.AddComponent<MeshCollider>().sharedMesh = barrelMesh;
            barrel.AddComponent<Rigidbody>();
            barrel.AddComponent<Smyatie>();
            var villager = Obj("Villager");
            villager.transform.position = WorldAt + new Vector3(-3, 0, 6);
            villager.transform.rotation = Quaternion.Euler(0, 90, 0);
            SkinnedPart("Body", villager.transform, "Spine");
            SkinnedPart("Head", villager.transform, "Neck").sharedMaterial.mainTexture = null;
            villager.AddComponent<SkinnedMeshCombiners>();
            var banner = Obj("Banner");
            banner.transform.position = WorldAt + new Vector3(-8, 0, 2);
            SkinnedPart("Cloth", banner.transform, "Pole").gameObject.AddComponent<Skinnedmeshrend>();

            // The player carries the player marker that the grass (and the horse, the pickups) read.
        }

        static GameObject WorldTree(string name, Transform parent, Vector3 at, bool broadleaf)
        {
            var tree = Obj(name, parent);
            tree.transform.localPosition = at;
            var low = Add<MeshRenderer>(name + "Low", tree.transform);
            var board = Add<MeshRenderer>(name + "Billboard", tree.transform);
            var full = Add<MeshRenderer>(name + "Full", tree.transform);
            var leafy = broadleaf ? Add<MeshRenderer>(name + "Leafy", tree.transform) : null;
            tree.AddComponent<LODGroup>().SetLODs(broadleaf
                ? new[] { new LOD(0.5f, new Renderer[] { full }), new LOD(0.3f, new Renderer[] { leafy }), new LOD(0.15f, new Renderer[] { low }), new LOD(0.05f, new Renderer[] { board }) }
                : new[] { new LOD(0.5f, new Renderer[] { full }), new LOD(0.15f, new Renderer[] { low }), new LOD(0.05f, new Renderer[] { board }) });
            var del = tree.AddComponent<LODDel>();
            del.broadleaf = broadleaf;
            del.simple = new[] { low.gameObject, board.gameObject, full.gameObject, leafy ? leafy.gameObject : null };
            return tree;
        }

        /// <summary>A unit quad (uv 0..1, one bone), or a box's corners with its bottom and top centers.</summary>
        static Mesh WorldMesh(string name, bool box = false)
        {
            var mesh = new Mesh { name = name };
            if (box)
            {
                var v = new Vector3[10];
                for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
                v[8] = new Vector3(0, -0.5f, 0); v[9] = new Vector3(0, 0.5f, 0);
                mesh.vertices = v;
                mesh.triangles = new[] { 0, 1, 8, 1, 5, 8, 5, 4, 8, 4, 0, 8, 2, 3, 9, 3, 7, 9, 7, 6, 9, 6, 2, 9 };
                return mesh;
            }
            mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
            mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
            mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
            mesh.boneWeights = new[] { new BoneWeight { weight0 = 1 }, new BoneWeight { weight0 = 1 }, new BoneWeight { weight0 = 1 }, new BoneWeight { weight0 = 1 } };
            return mesh;
        }

        /// <summary>A skinned part with its own textured material and its bone beside it.</summary>
        static SkinnedMeshRenderer SkinnedPart(string name, Transform parent, string bone)
        {
            var part = Add<SkinnedMeshRenderer>(name, parent);
            var b = Obj(bone, parent).transform;
            part.sharedMesh = WorldMesh(name);
            part.sharedMesh.bindposes = new[] { b.worldToLocalMatrix };
            part.bones = new[] { b };
            part.sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = new Texture2D(64, 64) { name = name } };
            return part;
        }

        /// <summary>A clump (Grasscont): its trigger, the blades (child 0, the grass material) and the
        /// tip (Konch) that feels other grass while the clump is bent.</summary>
        static Grasscont GrassClump(Vector3 at, string name = "GrassClump")
        {
            var clump = Obj(name);
            clump.transform.position = at;
            var box = clump.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(1.5f, 2, 1.5f);
            box.center = new Vector3(0, 1, 0);
            var blades = Add<MeshRenderer>("Blades", clump.transform);
            blades.receiveShadows = false;
            blades.sharedMaterial = new Material(Shader.Find("Custom/Grass")) { name = "Grass" };
            var tip = Obj("Tip", blades.transform);
            tip.transform.localPosition = new Vector3(0, 0.6f, 0);
            tip.AddComponent<SphereCollider>().isTrigger = true;
            tip.AddComponent<Konch>();
            return clump.AddComponent<Grasscont>();
        }

        /// <summary>A jointed stalk (Grass): the blade held to the stem, both tagged Grass.</summary>
        static void GrassStalk(Vector3 at)
        {
            var stem = Obj("GrassStem");
            stem.tag = "Grass";
            stem.transform.position = at + new Vector3(0, 0.25f, 0);
            stem.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.5f, 0.2f);
            var stemBody = stem.AddComponent<Rigidbody>();
            stem.AddComponent<FixedJoint>();
            var blade = Obj("GrassBlade");
            blade.tag = "Grass";
            blade.transform.position = at + new Vector3(0, 0.75f, 0);
            blade.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.5f, 0.2f);
            blade.AddComponent<Rigidbody>();
            blade.AddComponent<FixedJoint>().connectedBody = stemBody;
            var grass = blade.AddComponent<Grass>();
            grass.Drgrass = stemBody;
            grass.Drgrasss = stem;
        }
    }
}
