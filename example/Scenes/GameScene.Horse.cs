using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>A horse off the start: its body (controller, collider, kinematic body, animator,
        /// Smertlosh), a mount trigger on each side (Horse, the two naming each other), its breath,
        /// a hoof, the nose that feels obstacles (Stoyat) and the head (TOnetRic); the rider's HUD;
        /// and the rider's states on the player's animator.</summary>
        static partial void HorseAndRider()
        {
            var gg = Player.GetComponent<gg_anim>();
            // The rider's layer (2): mounting (or a ride loaded from a save, szal) leads to the walking
            // blend tree, Gallop to the other, getting off or thrown back to rest; the riding trees
            // carry no root motion of their own.
            PlayerController.Transition(null, "Geton", true, "Blend Tree", 2).Transition(null, "Getons", true, "Blend Tree", 2)
                .Transition("Blend Tree", "Gallop", true, "Blend Tree 0", 2).Transition("Blend Tree 0", "Gallop", false, "Blend Tree", 2)
                .Transition(null, "Getoff", true, "New State", 2).Transition(null, "slosh", true, "New State", 2)
                .Transition(null, "szal", true, "Blend Tree", 2);
            var walk = PlayerController.rootMotion;
            PlayerController.rootMotion = a => Riding(a) || walk == null ? Vector3.zero : walk(a);
            Player.GetComponent<Animator>().Play("New State", 2);

            var body = Obj("Horse");
            body.layer = 9;
            body.transform.position = new Vector3(-15, 0, -15);
            var cc = body.AddComponent<CharacterController>();
            cc.center = new Vector3(0, 0.9f, 0);
            cc.height = 1.8f;
            cc.radius = 0.5f;
            var box = body.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 1.1f, 0);
            box.size = new Vector3(0.8f, 1.4f, 2.2f);
            body.AddComponent<Rigidbody>().isKinematic = true;
            var animator = body.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("Blend Tree 0", 1, true), new AnimationClip("jump_only", 1))
                .Transition(null, "Jump", true, "jump_only");
            animator.Play("Blend Tree 0", 0);
            var death = body.AddComponent<Smertlosh>();

            Transform Part(string name, Vector3 at) { var t = Obj(name, body.transform).transform; t.localPosition = at; return t; }
            var hips = Part("HorseHips", new Vector3(0, 1, 0));
            var back = Part("HorseBack", new Vector3(0, 2.25f, 0));
            var seat = Part("Seat", new Vector3(0, 0.9f, -0.2f));
            var seat1 = Part("SeatArmed", new Vector3(0, 0.9f, -0.3f));
            var rear = Part("HorseRear", new Vector3(0, 1, -1.5f));

            var nose = Add<BoxCollider>("HorseNose", body.transform);
            nose.isTrigger = true;
            nose.center = new Vector3(0, 1.1f, 1.5f);
            nose.size = new Vector3(0.8f, 1, 0.8f);
            nose.gameObject.AddComponent<Stoyat>();
            var head = Obj("HorseHead", body.transform);
            head.AddComponent<TOnetRic>();
            // The head's trigger (part of the body's kinematic rigidbody) feels the water.
            head.transform.localPosition = new Vector3(0, 1.7f, 1.3f);
            var feel = head.AddComponent<SphereCollider>();
            feel.isTrigger = true;
            feel.radius = 0.25f;

            var hoof = Add<SphereCollider>("HorseHoof", body.transform);
            hoof.isTrigger = true;
            hoof.radius = 0.15f;
            hoof.transform.localPosition = new Vector3(0.2f, 0.1f, 0.8f);
            var feet = hoof.gameObject.AddComponent<HorseFeet>();
            feet.source = hoof.gameObject.AddComponent<AudioSource>();
            feet.clips = Clips("Hoof", 10);

            var breath = Obj("HorseBreath", body.transform);
            breath.AddComponent<AudioSource>().loop = true;
            var dihan = breath.AddComponent<HorseDihan>();
            dihan.horse = animator;
            dihan.clips = Clips("HorseBreath", 2);

            // The HUD the two sides share: the hold prompt and its fill, the mount prompt, the rider's
            // panel with the horse's health, and the bar over the horse.
            var hold = Obj("HorseHold", Hud, false);
            var fill = Add<Image>("HorseHoldFill", hold.transform);
            var offer = Obj("HorseMount", Hud, false);
            var panel = Obj("HorsePanel", Hud, false);
            var health = Add<Image>("HorseHealth", panel.transform);
            var ui = Obj("HorseUI", body.transform);
            var bar = Add<Image>("HorseHP", ui.transform);
            var nick = Obj("HorseNick", ui.transform);
            var icon = Obj("HorseIcon", body.transform);
            var hidden = Objs("FootButton", 2, Hud);

            var sides = new Horse[2];
            for (int i = 0; i < 2; i++)
            {
                var side = Add<BoxCollider>(i == 0 ? "HorseLeft" : "HorseRight", body.transform);
                side.isTrigger = true;
                side.center = new Vector3(i == 0 ? -1 : 1, 1, 0);
                side.size = new Vector3(1.2f, 2, 2.2f);
                var h = sides[i] = side.gameObject.AddComponent<Horse>();
                h.bok = i == 1;
                h.nomer = i + 1;
                h.horse = body;
                h.player = Player;
                h.panzd = panel;
                h.Zdor = health;
                h.UI = ui;
                h.UIHP = bar;
                h.UINICK = nick;
                h.UIhp = bar.gameObject;
                h.point = seat.gameObject;
                h.point1 = seat1.gameObject;
                h.pointchis = seat.localPosition.x;
                h.pointchis2 = seat.localPosition.z;
                h.viso = 0.9f;
                h.jopa = back;
                h.Hips = hips;
                h.spina = back;
                h.cb = rear.gameObject;
                h.Soobh = hold;
                h.shk = fill;
                h.Soobhen = offer;
                h.Dihan = breath;
                h.icon = icon;
                h.hna = nose.gameObject;
                h.hea = head;
                h.buttons = hidden;
                h.buttonss = new[] { gg.buttons[0], gg.buttons[4] };
                h.colrs = gg.colrs;
            }
            sides[0].dr = sides[1].gameObject;
            sides[1].dr = sides[0].gameObject;
            death.obh = dihan.cubes = new[] { sides[0].gameObject, sides[1].gameObject };
        }

        static bool Riding(Animator a) =>
            a.GetCurrentAnimatorStateInfo(2).IsName("Blend Tree") || a.GetCurrentAnimatorStateInfo(2).IsName("Blend Tree 0");
    }
}
