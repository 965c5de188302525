using UnityEngine;
using UnityEngine.UI;
using static Example.Scenes.Make;

namespace Example.Scenes
{
    public static partial class GameScene
    {
        /// <summary>Where the items lie, away from the start.</summary>
        public static readonly Vector3 ItemsAt = new Vector3(-30, 0, -30);

        /// <summary>Pickups and inventory: a sword and a torch to pick up (podobr_mech), a herb
        /// (Podorojnik), and the player's inventory: the bag's slots, the hand slot (ActiveItem) and
        /// the icon copied into a slot for each item (Opredpredm, Drag, Drop).</summary>
        static partial void Items()
        {
            var gg = Player.GetComponent<gg_anim>();
            // The spine limb (child 7) spans the chest, not the legs: a pickup's line of sight
            // starts 1 m up the player, inside it.
            var spine = Player.transform.GetChild(7).GetComponent<CapsuleCollider>();
            spine.center = new Vector3(0, 1, 0);
            spine.radius = 0.25f;
            spine.height = 0.6f;
            // The sword in hand (child 8) shows once drawn; the weapon selector is closed.
            gg.mechi = Player.transform.GetChild(8).gameObject;
            gg.mechi.SetActive(false);
            gg.Vibub.SetActive(false);
            // The HUD button shown again when the inventory closes restarts time, as the help
            // page's does.
            gg.knpks[0].AddComponent<Vosproizvedvrem>();

            // The inventory: child 0 the bag (slot i holds id i), child 1 a title, the hand slot
            // (id 35) where a sword is wielded and a belt slot (id 36).
            gg.Invent.SetActive(false);
            var bag = Obj("Bag", gg.Invent.transform);
            for (int i = 0; i < 6; i++) Slot("Slot" + i, bag.transform, i);
            var belt = Obj("Equipment", gg.Invent.transform);
            Obj("EquipmentTitle", belt.transform);
            var hand = Slot("HandSlot", belt.transform, 35).AddComponent<ActiveItem>();
            hand.sword = true;
            hand.player = Player;
            Slot("BeltSlot", belt.transform, 36);

            Item("Sword", null, 1, gg.mechi).transform.position = ItemsAt + new Vector3(0, 0.1f, 0);
            Item("Torch", null, 2, gg.torch).transform.position = ItemsAt + new Vector3(0, 0.1f, -8);
            // Prefabs (the icon, the items Udal drops): kept under an inactive holder, out of play.
            var prefabs = Obj("Prefabs", null, false).transform;
            gg.iconka = Add<Image>("ItemIcon", prefabs).gameObject;
            gg.iconka.AddComponent<CanvasGroup>();
            gg.iconka.AddComponent<Drag>();
            // Its button's saved click selects the icon's item for Udal.
            var pick = gg.iconka.AddComponent<Opredpredm>();
            gg.iconka.AddComponent<Button>().onClick.AddPersistentListener(pick.Cnopka);
            Resources.Register("Items/Sword", Item("Sword", prefabs, 1, gg.mechi));
            Resources.Register("Items/Torch", Item("Torch", prefabs, 2, gg.torch));

            // A herb: the player's Podbor ray finds it on layer 8.
            var herb = Obj("Herb");
            herb.tag = "Podorojnik";
            herb.layer = 8;
            herb.transform.position = ItemsAt + new Vector3(-8, 0.3f, 0);
            herb.AddComponent<BoxCollider>().isTrigger = true;
            herb.AddComponent<Podorojnik>().Model = Obj("HerbLeaves", herb.transform);
        }

        /// <summary>An inventory slot: the icon dropped on it takes its id.</summary>
        static GameObject Slot(string name, Transform panel, int id)
        {
            var slot = Add<Image>(name, panel).gameObject;
            slot.AddComponent<Drop>();
            var o = slot.AddComponent<Opredpredm>();
            o.id = id;
            o.yach = true;
            return slot;
        }

        /// <summary>An item lying in the world: its model with the pickup trigger inside (root,
        /// child 0, child 0 as gg_anim's Udal takes it), and the marker over it. The trigger is flat:
        /// the line of sight to the item starts 1 m up the player, above it.</summary>
        static GameObject Item(string name, Transform parent, int nomerobj, GameObject inHand)
        {
            var root = Obj(name, parent);
            var model = Obj(name + "Model", root.transform);
            model.AddComponent<MeshRenderer>();
            model.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 1);
            var pickup = Obj(name + "Pickup", model.transform);
            pickup.tag = "sword_podbor";
            var trigger = pickup.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(2.5f, 1, 2.5f);
            var p = pickup.AddComponent<podobr_mech>();
            p.Model = model;
            p.icon = Obj(name + "ItemMarker", root.transform);
            p.objec = inHand;
            p.nomerobj = nomerobj;
            p.mech = nomerobj == 1;
            p.Prefab = "Items/" + name;
            p.Icon = "Icons/" + name;
            return root;
        }
    }
}
