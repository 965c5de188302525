/*
 * Gives item tests a player already in control, then checks pickups, the inventory slots,
 * dropping, healing with a herb and the torch. InGame.Begin presses a language button and calls
 * Play.EnterGame. GoTo puts the player at a spot, and PickUp adds the Podbor press and waits for
 * the pickup to play through. Each slot is found by name, and its first child is the item's icon,
 * so the icon helpers need a slot that is not empty.
 */
using System.Linq;
using Example.Scenes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>A new game in the chosen language, played past the intro until the player has control.</summary>
    public abstract class InGame : Play
    {
        /// <summary>
        /// Half a second passes between the language press and the new game; Russian is the
        /// default.
        /// </summary>
        protected static gg_anim Begin(string language = "Rus")
        {
            Press(language);
            EngineHost.Seconds(0.5f);
            var gg = EnterGame();
            return gg;
        }

        /// <summary>The player arrives at a place.</summary>
        protected static void GoTo(gg_anim gg, Vector3 place)
        {
            // The player is set 0.1 above the given point, and 0.3 s of play follows before the
            // caller goes on.
            gg.transform.position = place + new Vector3(0, 0.1f, 0);
            EngineHost.Seconds(0.3f);
        }
    }

    /// <summary>Job 10: pickups and inventory.</summary>
    public class ItemTests : InGame
    {
        /// <summary>
        /// Standing spots are given as offsets from GameScene.ItemsAt. The torch spot is 8 units
        /// further along -z than the sword spot.
        /// </summary>
        static readonly Vector3 BySword = GameScene.ItemsAt + new Vector3(-1.2f, 0, 0);
        static readonly Vector3 ByTorch = GameScene.ItemsAt + new Vector3(-1.2f, 0, -8);

        /// <summary>
        /// Podbor is pressed at the spot, and 1.5 s lets the pickup finish before the caller checks
        /// the inventory.
        /// </summary>
        static void PickUp(gg_anim gg, Vector3 place)
        {
            GoTo(gg, place);
            Press("Podbor");
            EngineHost.Seconds(1.5f);
        }

        [Fact]
        public void SwordIsPickedUpShownInTheInventoryAndDrawnFromTheHandSlot()
        {
            var gg = Begin();
            PickUp(gg, BySword);
            // One pickup gives exactly one list entry and hides the sword's model in the world.
            Assert.Single(gg.list);
            Assert.False(Get<MeshRenderer>("SwordModel").enabled);

            Press("Portfel");
            EngineHost.Seconds(0.2f);
            Assert.True(gg.Invent.activeSelf);
            // The icon is Slot0's first child, and its sprite name tells which item it is.
            var icon = EngineHost.Get("Slot0").transform.GetChild(0).gameObject;
            Assert.Equal("Sword", icon.GetComponent<Image>().sprite.name);
            // mech changes from 0 to 1 only once the sword icon is dropped on HandSlot, and the
            // icon is reparented there.
            Assert.Equal(0, gg.mech);
            EventSystem.DragAndDrop(icon, EngineHost.Get("HandSlot"), new Vector2(900, 500));
            EngineHost.Frames(2);
            Assert.Equal(EngineHost.Get("HandSlot").transform, icon.transform.parent);
            Assert.Equal(1, gg.mech);
            // Closing the inventory must leave timeScale at 1.
            Press("Portfel");
            EngineHost.Seconds(0.3f);
            Assert.False(gg.Invent.activeSelf);
            Assert.Equal(1f, Time.timeScale);

            // Gun1 shows the sword in hand (mechi) after a second, and Gun2 puts it away again
            // within 1.5 s.
            Press("Gun1");
            EngineHost.Seconds(1);
            Assert.True(gg.mechi.activeSelf);
            Press("Gun2");
            EngineHost.Seconds(1.5f);
            Assert.False(gg.mechi.activeSelf);
        }

        [Fact]
        public void SelectedItemIsDroppedAndCanBePickedUpAgain()
        {
            var gg = Begin();
            PickUp(gg, BySword);
            PickUp(gg, ByTorch);
            Press("Portfel");
            EngineHost.Seconds(0.2f);
            // Clicking Slot1's icon selects the torch. Udal then drops only the selected item:
            // Torch(Clone) appears, no sword clone exists, and SwordPickup is the single entry
            // left.
            EngineHost.Get("Slot1").transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
            Press("Udal");
            Assert.NotNull(EngineHost.Get("Torch(Clone)"));
            Assert.Null(EngineHost.Get("Sword(Clone)"));
            Assert.Equal("SwordPickup", gg.list.Single().name);
            // Dropping the last item empties the list and Slot0. The sword clone is placed exactly
            // at the player's position.
            EngineHost.Get("Slot0").transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
            Press("Udal");
            Assert.Empty(gg.list);
            Assert.Equal(0, EngineHost.Get("Slot0").transform.childCount);
            var dropped = EngineHost.Get("Sword(Clone)");
            Assert.Equal(gg.transform.position, dropped.transform.position);

            // The inventory is closed again before the player walks back to 1.2 on the -x side of
            // the dropped sword.
            Press("Portfel");
            EngineHost.Seconds(0.3f);
            PickUp(gg, dropped.transform.position + new Vector3(-1.2f, 0, 0));
            Assert.Equal(2, gg.list.Count);
            Assert.False(dropped.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
        }

        /// <summary>
        /// GetChild(0) needs the slot to hold an icon and throws on an empty slot.
        /// </summary>
        static GameObject Icon(string slot) => EngineHost.Get(slot).transform.GetChild(0).gameObject;

        /// <summary>
        /// DragAndDrop gets the fixed vector (900, 500), and two frames let the drop apply.
        /// </summary>
        static void Move(string from, string to)
        {
            EventSystem.DragAndDrop(Icon(from), EngineHost.Get(to), new Vector2(900, 500));
            EngineHost.Frames(2);
        }

        [Fact]
        public void AnItemTakenToTheHandAndBackKeepsItsNewSlotAndDroppingAnotherLeavesOneIconThere()
        {
            var gg = Begin();
            PickUp(gg, BySword);
            PickUp(gg, ByTorch);
            Press("Portfel");
            EngineHost.Seconds(0.2f);
            // The torch goes Slot1 → HandSlot → Slot3. After the inventory is closed and reopened
            // it must still be in Slot3, and the sword must stay in Slot0.
            Move("Slot1", "HandSlot");
            Move("HandSlot", "Slot3");
            Press("Portfel");
            EngineHost.Seconds(0.3f);
            Press("Portfel");
            EngineHost.Seconds(0.2f);
            Assert.Equal("Sword", Icon("Slot0").GetComponent<Image>().sprite.name);
            Assert.Equal("Torch", Icon("Slot3").GetComponent<Image>().sprite.name);

            // Dropping the sword from Slot0 must leave exactly one icon in Slot3, not a copy of
            // the torch.
            Icon("Slot0").GetComponent<Button>().onClick.Invoke();
            Press("Udal");
            Assert.Equal(1, EngineHost.Get("Slot3").transform.childCount);
        }

        [Fact]
        public void AnItemIsDroppedFromTheBeltWhileTheSwordIsInHand()
        {
            var gg = Begin();
            PickUp(gg, BySword);
            PickUp(gg, ByTorch);
            Press("Portfel");
            EngineHost.Seconds(0.2f);
            // The sword is in the hand and the torch on the belt. Dropping the belt item spawns
            // the torch, keeps the sword as the single entry of gg.lists and leaves the hand icon
            // alone.
            Move("Slot0", "HandSlot");
            Move("Slot1", "BeltSlot");
            Icon("BeltSlot").GetComponent<Button>().onClick.Invoke();
            Press("Udal");
            Assert.NotNull(EngineHost.Get("Torch(Clone)"));
            Assert.Equal("SwordPickup", gg.lists.Single().name);
            Assert.Equal(1, EngineHost.Get("HandSlot").transform.childCount);
        }

        [Fact]
        public void HerbIsPickedAndLecHealsWithIt()
        {
            var gg = Begin();
            // HP is set to 0.5. One herb raises it to 0.7, and a second Lec with HPpod at 0 leaves
            // it at 0.7; both are compared to 3 decimals.
            gg.HP = 0.5f;
            // The herb spot is 8.7 along -x from ItemsAt. Picking the herb sets HPpod to 1 and
            // hides HerbLeaves.
            PickUp(gg, GameScene.ItemsAt + new Vector3(-8.7f, 0, 0));
            Assert.Equal(1, gg.HPpod);
            Assert.False(EngineHost.Get("HerbLeaves").activeSelf);
            Press("Lec");
            Assert.Equal(0.7f, gg.HP, 3);
            Assert.Equal(0, gg.HPpod);
            Press("Lec");
            Assert.Equal(0.7f, gg.HP, 3);
        }

        [Fact]
        public void TorchLightsOnlyOnceTheTorchIsPickedUp()
        {
            var gg = Begin();
            // Torch does nothing before the pickup. Once fakel is 1, it activates both torch and
            // eff within two seconds.
            Press("Torch");
            EngineHost.Seconds(2);
            Assert.False(gg.torch.activeSelf);
            PickUp(gg, ByTorch);
            Assert.Equal(1, gg.fakel);
            Press("Torch");
            EngineHost.Seconds(2);
            Assert.True(gg.torch.activeSelf);
            Assert.True(gg.eff.activeSelf);
        }
    }
}
