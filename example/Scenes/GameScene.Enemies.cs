using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>The enemies, far from the start: a bandit with a shield patrolling two waypoints,
        /// a knight at his post, an archer with its arrow pool, and the bear. Each has its sight
        /// triggers (day, night, crouched player; knights or bandits), its overhead bars, the search
        /// marker it drops where it lost its foe (a prefab, kept under an inactive holder), and its
        /// saver for the two slots.</summary>
        static partial void Enemies()
        {
            // The player's animator: layer 11 rests in "New State", the state a takedown starts from.
            Player.GetComponent<Animator>().Play("New State", 11);
            var prompt = new[] { Add<Image>("UdarPrompt0", Hud), Add<Image>("UdarPrompt1", Hud) };
            var colo = new[] { Color.white, Color.red };
            var prefabs = Obj("EnemyPrefabs", null, false).transform;

            BuildBandit(prompt, colo, prefabs);
            BuildKnight(prompt, colo, prefabs);
            BuildArcher(prompt, colo, prefabs);
            BuildBear();
        }

        static void BuildBandit(Image[] prompt, Color[] colo, Transform prefabs)
        {
            var go = Enemy("Bandit", "Bandit", new Vector3(0, 0, 60));
            go.AddComponent<Bandos>();
            var chest = Bones(go.transform, 1.4f, 0, 0, 0);
            var ai = go.AddComponent<II_BANDIT>();
            ai.id = 1;
            Limb(go.transform.GetChild(0).gameObject, go);
            ai.cube1 = Eye<glaza_bandita>("BanditDay", go.transform, 16, true).gameObject;
            ai.cube5 = Eye<glaza_bandita>("BanditNight", go.transform, 8, false).gameObject;
            ai.cube2 = Eye<glaza_bandita_pised>("BanditCrouched", go.transform, 5, false).gameObject;
            ai.cube3 = Eye<glazaBandita_dlyadr>("BanditSeesKnightDay", go.transform, 16, false).gameObject;
            ai.cube6 = Eye<glazaBandita_dlyadr>("BanditSeesKnightNight", go.transform, 8, false).gameObject;
            Zone(go, 2);
            ai.sword = Weapon("BanditAxe", chest, false);
            ai.topcb = Blade(go, ai.sword, "ToporBandita");
            ai.bilu = true;
            ai.shit = true;
            ai.kolshit = 3;
            ai.shield = Weapon("BanditShield", chest, false);
            ai.shield2 = Obj("BanditShieldOnBack", chest);
            ai.bilub = true;
            ai.shitos = Obj("BanditShieldDropped", go.transform, false);
            ai.pat = new[] { Waypoint("BanditWaypoint0", new Vector3(0, 0, 64), true), Waypoint("BanditWaypoint1", new Vector3(0, 0, 58), false) };
            ai.patr = true;
            ai.poter = Marker<Presledov>("BanditSearch", prefabs, go);
            Common(ai, go, prompt, colo, 8);
            Link(ai, ai.UI.transform, "knight", "knights", "target", "sun", "Ragdoll");
            go.AddComponent<Bandit>().ob = go;
        }

        static void BuildKnight(Image[] prompt, Color[] colo, Transform prefabs)
        {
            var go = Enemy("Knight", "Knight", new Vector3(60, 0, 0));
            go.transform.rotation = Quaternion.Euler(0, -90, 0);
            var chest = Bones(go.transform, 1.5f, 0, 2, 0);
            var ai = go.AddComponent<II_RICAR>();
            ai.id1 = 2;
            ai.cube1 = Eye<glaza_ricarya>("KnightDay", go.transform, 16, true).gameObject;
            ai.cube5 = Eye<glaza_ricarya>("KnightNight", go.transform, 8, false).gameObject;
            ai.cube2 = Eye<glaza_ricaryaprised>("KnightCrouched", go.transform, 5, false).gameObject;
            ai.cube3 = Eye<glazaRicarya_dlyadr>("KnightSeesBanditDay", go.transform, 16, false).gameObject;
            ai.cube6 = Eye<glazaRicarya_dlyadr>("KnightSeesBanditNight", go.transform, 8, false).gameObject;
            foreach (var eye in new[] { ai.cube3, ai.cube6 }) eye.AddComponent<Glaza_vseh>().other = true;
            Zone(go, 1);
            ai.sword = Weapon("KnightSword", chest, false);
            ai.topcb = Blade(go, ai.sword, "SwordRic");
            ai.ischezm = Obj("KnightSwordSheathed", go.transform);
            ai.bilu = true;
            ai.golov = Obj("KnightHead", chest);
            ai.golov.AddComponent<TOnetRic>();
            Body<SphereCollider>(ai.golov).radius = 0.15f;
            ai.pat = new[] { Waypoint("KnightPost", go.transform.position, true) };
            ai.patr = true;
            ai.povorot = new[] { Obj("KnightLooksAt") };
            ai.povorot[0].transform.position = go.transform.position + go.transform.forward * 10;
            ai.poter = Marker<PresledovRic>("KnightSearch", prefabs, go);
            Common(ai, go, prompt, colo, 7);
            // The answer on Podbor: the same greeting in each language, padded by its own spaces.
            ai.Otvet = Obj("KnightAnswer", Hud, false);
            ai.otvets = Add<Text>("KnightAnswerText", ai.Otvet.transform);
            ai.otvetss = "Проходи, путник.";
            ai.otvee = "Move along, traveller.";
            ai.space = 2;
            ai.spacee = 1;
            Link(ai, ai.UI.transform, "bandit", "bandits", "target", "sun", "Ragdoll");
            go.AddComponent<Ricar>().ob = go;
        }

        static void BuildArcher(Image[] prompt, Color[] colo, Transform prefabs)
        {
            var go = Enemy("Archer", "Bandit", new Vector3(-60, 0, 0));
            go.transform.rotation = Quaternion.Euler(0, 90, 0);
            go.AddComponent<Bandos>().Luchnik = true;
            var ai = go.AddComponent<II_LUCHNIK>();
            ai.id = 3;
            // Its shooting clip (2 s, the reload) keys reset near its end: streln is cleared for the next arrow.
            ai.reset = false;
            Clip(go, "Shoot").SetCurve("", typeof(II_LUCHNIK), "reset", new AnimationCurve(new Keyframe(1.8f, 0), new Keyframe(1.85f, 1)));
            // Children 0-4 are the eyes, child 5 the rig (the takedown reads a bone five deep in it).
            ai.cube1 = Eye<glaza_bandita>("ArcherDay", go.transform, 20, true).gameObject;
            ai.cube2 = Eye<glaza_bandita_pised>("ArcherCrouched", go.transform, 6, false).gameObject;
            ai.cube6 = Eye<glaza_bandita>("ArcherNight", go.transform, 10, false).gameObject;
            ai.cube3 = Eye<glazaBandita_dlyadr>("ArcherSeesKnightDay", go.transform, 20, false).gameObject;
            ai.cube7 = Eye<glazaBandita_dlyadr>("ArcherSeesKnightNight", go.transform, 10, false).gameObject;
            Bones(go.transform, 1.5f, 5, 0, 2, 2, 0);
            Limb(go.transform.GetChild(5).gameObject, go);
            Zone(go, 2);
            // Where it runs when the foe comes too close: a point on a pivot it turns now and then.
            var pivot = Obj("ArcherRagePivot");
            pivot.transform.position = go.transform.position;
            ai.cube5 = Obj("ArcherRagePoint", pivot.transform);
            ai.cube5.transform.localPosition = new Vector3(0, 0, 10);
            ai.shield = Weapon("ArcherBuckler", go.transform, false);
            ai.bow = Weapon("ArcherBow", go.transform, true);
            ai.bilub = true;
            ai.Arrov = Obj("ArrowSpawn", go.transform);
            ai.Arrov.transform.localPosition = new Vector3(0, 1.5f, 0.8f);
            ai.Arrovv = new GameObject[3];
            for (int i = 0; i < ai.Arrovv.Length; i++) ai.Arrovv[i] = PooledArrow();
            ai.pat = new[] { Waypoint("ArcherPost", go.transform.position, true) };
            ai.patr = true;
            ai.poter = Marker<Presledov>("ArcherSearch", prefabs, go);
            Common(ai, go, prompt, colo, 3);
            Link(ai, ai.UI.transform, "knight", "knights", "target", "sun", "Ragdoll", "Arrow");
            go.AddComponent<Luchnik>().ob = go;
        }

        /// <summary>An arrow of the pool (the game's clones of its arrow prefab): a body flying along its
        /// -up, a trigger tip that wounds, a sound; it sticks where it hits.</summary>
        static GameObject PooledArrow()
        {
            var arrow = Obj("arrow(Clone)", null, false);
            arrow.tag = "Arrow";
            arrow.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.8f, 0.05f);
            arrow.AddComponent<Rigidbody>();
            arrow.AddComponent<AudioSource>();
            var tip = Obj("ArrowTip", arrow.transform);
            tip.tag = "Arrow";
            tip.transform.localPosition = new Vector3(0, -0.4f, 0);
            var caps = tip.AddComponent<CapsuleCollider>();
            caps.isTrigger = true;
            caps.radius = 0.05f;
            caps.height = 0.3f;
            arrow.AddComponent<Arrow>().caps = tip;
            return arrow;
        }

        static void BuildBear()
        {
            var go = Enemy("Bear", "Untagged", new Vector3(0, 0, -60));
            var bear = go.AddComponent<II_Bear>();
            bear.UI = Obj("BearUI", go.transform);
            bear.UIHP = Add<Image>("BearHP", bear.UI.transform);
            bear.UIhp = bear.UIHP.gameObject;
            bear.UINICK = Obj("BearNick", bear.UI.transform);
            var eyes = Eye<Glaza_vseh>("BearEyes", go.transform, 10, true);
            eyes.player = true;
        }

        /// <summary>An enemy's body: controller, agent, animator with its moves, sound.</summary>
        static GameObject Enemy(string name, string tag, Vector3 at)
        {
            var go = Obj(name);
            go.tag = tag;
            go.layer = 9;
            go.transform.position = at;
            var cc = go.AddComponent<CharacterController>();
            cc.center = new Vector3(0, 1, 0);
            cc.height = 2;
            cc.radius = 0.3f;
            go.AddComponent<NavMeshAgent>().stoppingDistance = 0.6f;
            var animator = go.AddComponent<Animator>();
            // Rest, walk and run lead to one another; an attack or a shot plays through first.
            animator.runtimeAnimatorController = new RuntimeAnimatorController(
                new AnimationClip("Idle", 2, true), new AnimationClip("Walk", 1, true), new AnimationClip("Run", 1, true),
                new AnimationClip("Attack", 1), new AnimationClip("Shoot", 2))
                .Transition("Walk", "Idle", true, "Idle").Transition("Run", "Idle", true, "Idle").Transition("Idle", "Walk", true, "Walk")
                .Transition("Run", "Walk", true, "Walk").Transition("Idle", "Run", true, "Run").Transition("Walk", "Run", true, "Run")
                .Transition(null, "Attack", true, "Attack").Transition(null, "Shoot", true, "Shoot").Transition(null, "Stealth", true, "Stealth");
            // The agent only steers (its speeds are small); the walk and run clips carry the body
            // while it walks, up to its stopping distance from the target (a body's width).
            animator.runtimeAnimatorController.rootMotion = a => a.GetComponent<NavMeshAgent>().velocity == Vector3.zero ? Vector3.zero :
                new Vector3(0, 0, a.GetCurrentAnimatorStateInfo(0).IsName("Run") ? 3.5f : a.GetCurrentAnimatorStateInfo(0).IsName("Walk") ? 1.2f : 0);
            animator.Play("Idle", 0);
            go.AddComponent<AudioSource>();
            return go;
        }

        /// <summary>The fields the three fighters share: sounds, player, overhead bars, map marks, prompt.</summary>
        static void Common(MonoBehaviour ai, GameObject go, Image[] prompt, Color[] colo, int sounds)
        {
            dynamic d = ai;
            d.audio = Clips(go.name + "Sound", sounds);
            d.source = go.GetComponent<AudioSource>();
            d.player = Player;
            d.players = Player.transform;
            d.udare = prompt;
            d.colo = colo;
            d.icon = Obj(go.name + "Icon", go.transform);
            d.krest = Obj(go.name + "Cross", go.transform, false);
            d.UI = Obj(go.name + "UI", go.transform);
        }

        /// <summary>A sight trigger reaching `length` ahead of the owner.</summary>
        static T Eye<T>(string name, Transform owner, float length, bool active) where T : Component
        {
            var box = Add<BoxCollider>(name, owner, active);
            box.isTrigger = true;
            box.center = new Vector3(0, 1, length / 2);
            box.size = new Vector3(length / 2, 2.5f, length);
            return box.gameObject.AddComponent<T>();
        }

        /// <summary>The zone where the owner learns of its allies (1: knights, 2: bandits).</summary>
        static void Zone(GameObject owner, int kind)
        {
            var zone = Add<BoxCollider>(owner.name + "Allies", owner.transform);
            zone.isTrigger = true;
            zone.center = new Vector3(0, 1, 0);
            zone.size = new Vector3(30, 3, 30);
            var z = zone.gameObject.AddComponent<ZonaUznav>();
            z.nomervraga = kind;
            z.vrag = owner;
        }

        /// <summary>A chain of bones under the root at the given child indices (blank bones fill the
        /// places before), the last at the given height; returns the last.</summary>
        static Transform Bones(Transform root, float height, params int[] path)
        {
            Transform t = root;
            foreach (int i in path)
            {
                while (t.childCount <= i) Obj("Bone", t);
                t = t.GetChild(i);
                t.localPosition = new Vector3(0, height / path.Length, 0);
                if (t.name == "Bone") t.name = root.name + (t.parent == root ? "Hips" : "Spine");
            }
            t.name = root.name + "Chest";
            return t;
        }

        /// <summary>A ragdoll limb: kinematic while its owner lives, physical once it dies.</summary>
        static void Limb(GameObject bone, GameObject owner)
        {
            bone.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.6f, 0.3f);
            bone.AddComponent<Rigidbody>().isKinematic = true;
            var limb = bone.AddComponent<Ragdollian>();
            limb.vr = owner;
            limb.cube = true;
        }

        /// <summary>A weapon in hand: its collider and body wake when it drops.</summary>
        static GameObject Weapon(string name, Transform hand, bool active)
        {
            var weapon = Obj(name, hand, active);
            weapon.AddComponent<BoxCollider>().enabled = false;
            weapon.AddComponent<Rigidbody>().isKinematic = true;
            weapon.transform.localPosition = new Vector3(0.3f, 0, 0.3f);
            return weapon;
        }

        /// <summary>The weapon's hurting edge: a tagged trigger that the attack clip swings out.</summary>
        static GameObject Blade(GameObject owner, GameObject weapon, string tag)
        {
            var edge = Add<BoxCollider>(weapon.name + "Edge", weapon.transform);
            edge.tag = tag;
            edge.size = new Vector3(0.2f, 0.3f, 0.5f);
            Swing(Clip(owner, "Attack"), owner, edge, 0.4f, 0.3f);
            return edge.gameObject;
        }

        static AnimationClip Clip(GameObject owner, string name) =>
            System.Array.Find(owner.GetComponent<Animator>().runtimeAnimatorController.animationClips, c => c.name == name);

        static GameObject Waypoint(string name, Vector3 at, bool active)
        {
            var point = Add<BoxCollider>(name, null, active);
            point.tag = "Путь1";
            point.isTrigger = true;
            point.center = new Vector3(0, 1, 0);
            point.size = new Vector3(1, 2, 1);
            point.transform.position = at;
            return point.gameObject;
        }

        /// <summary>The search marker prefab, already naming its enemy.</summary>
        static GameObject Marker<T>(string name, Transform prefabs, GameObject owner) where T : MonoBehaviour
        {
            var marker = Add<BoxCollider>(name, prefabs);
            marker.isTrigger = true;
            marker.center = new Vector3(0, 1, 0);
            marker.size = new Vector3(1, 2, 1);
            dynamic m = marker.gameObject.AddComponent<T>();
            m.vrag = owner;
            return marker.gameObject;
        }
    }
}
