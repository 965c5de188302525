/*
 * Stores two different world states in the two save slots, then restarts the program and loads
 * each slot from the menu to check what comes back. ToMenu and Load press a button and assert that
 * EngineHost.Until sees the expected scene build index within its limit. Load then steps five
 * frames before it fetches a fresh gg_anim from "GGs". The test captures some values and writes
 * Savesd, then changes a lot of the world and writes Saves. It does this by killing the bandit,
 * wounding the knight, taking the sword, accepting the forester quest and moving the horse, the
 * archer and gg. Loading 1s must bring back the later state and 2s the earlier one.
 */
using Example.Scenes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Job 3: Saves and Savesd keep two worlds apart; 1s and 2s in the menu bring each back,
    /// after a restart of the program.</summary>
    public class SaveTests : InGame
    {
        static void ToMenu()
        {
            Press("Quitvm");
            // The second argument bounds the wait; the assert fails if the menu scene is not
            // active by then.
            Assert.True(EngineHost.Until(() => SceneManager.GetActiveScene().buildIndex == MenuScene.Index, 200));
        }

        static gg_anim Load(string slot)
        {
            Press(slot);
            Assert.True(EngineHost.Until(() => SceneManager.GetActiveScene().buildIndex == GameScene.Index, 300));
            // The gg fetched before Restart is not reused; the one returned here belongs to the
            // loaded scene.
            EngineHost.Frames(5);
            return Get<gg_anim>("GGs");
        }

        static void Take(gg_anim gg, Vector3 place)
        {
            GoTo(gg, place);
            Press("Podbor");
            // Take waits 1.5 s so that the pickup has finished before the next step.
            EngineHost.Seconds(1.5f);
        }

        [Fact]
        public void EachSlotBringsBackItsOwnWorld()
        {
            var gg = Begin();
            var sky = Get<Changehoursofday>("Sun");
            var horse = EngineHost.Get("Horse");
            // This pickup happens before both saves, so HerbLeaves is expected hidden after
            // loading either slot.
            Take(gg, GameScene.ItemsAt + new Vector3(-8.7f, 0, 0));
            gg.transform.position = horse.transform.position + Vector3.right;
            gg.HP = 0.3f;
            // Standing one unit right of the horse and holding Podbor sets up the riding state
            // that the 2s load checks at the end.
            HoldPodbor();
            // These values are captured just before Savesd, for comparison after loading 2s.
            float time2 = sky.currentTime, bandit2 = EngineHost.Get("Bandit").transform.eulerAngles.y;
            Vector3 horse2 = horse.transform.position;
            Press("Savesd");
            HoldPodbor();

            // The blows lock the player on its foe until Podbor.
            var bandit = Get<II_BANDIT>("Bandit");
            // At 0.01 HP one blow kills the bandit, which shows as mertv equal to its id.
            bandit.HP = 0.01f;
            gg.transform.position = Ahead(bandit, -3);
            Udar(gg, bandit.gameObject, 0.9f);
            Assert.Equal(bandit.id, bandit.mertv);
            var knight = Get<II_RICAR>("Knight");
            Udar(gg, knight.gameObject, 0.9f);
            float knightHp = knight.HP;
            Assert.True(knightHp < 1);
            // Offset -1.2 on x from ItemsAt is the sword. Its model is hidden after loading 1s and
            // shown after loading 2s.
            Take(gg, GameScene.ItemsAt + new Vector3(-1.2f, 0, 0));
            GoTo(gg, GameScene.QuestsAt + new Vector3(1, 0, 0));
            Press("Podbor");
            GUI.Click("Я найду твой меч.");
            EngineHost.Frames(2);
            GUI.Click("Хорошо.");
            EngineHost.Frames(2);
            horse.transform.position += new Vector3(2, 0, 1);
            horse.transform.rotation = Quaternion.Euler(0, 45, 0);
            EngineHost.Get("Archer").transform.rotation = Quaternion.Euler(0, 30, 0);
            gg.transform.position = new Vector3(4, 0, 6);
            gg.transform.rotation = Quaternion.Euler(0, 90, 0);
            gg.HP = 0.6f;
            EngineHost.Seconds(3);
            // Captured right before Saves. The load checks allow the sky values only to lie 0 to
            // 0.01 above these.
            float hour1 = sky.h, time1 = sky.currentTime;
            int exp1 = gg.Exp;
            Vector3 horse1 = horse.transform.position;
            Press("Saves");
            ToMenu();
            Restart();

            gg = Load("1s");
            sky = Get<Changehoursofday>("Sun");
            // Only x and z are compared; the loaded height is zeroed out.
            Assert.Equal(new Vector3(4, 0, 6), new Vector3(gg.transform.position.x, 0, gg.transform.position.z));
            Assert.Equal(90f, gg.transform.eulerAngles.y, 1);
            Assert.Equal(0.6f, gg.HP, 3);
            Assert.Equal(exp1, gg.Exp);
            Assert.InRange(sky.h - hour1, 0f, 0.01f);
            Assert.InRange(sky.currentTime - time1, 0f, 0.01f);
            Assert.True(gg.enabled, "a loaded game skips the intro");
            Assert.False(EngineHost.Get("SwordModel").activeSelf);
            Assert.False(EngineHost.Get("HerbLeaves").activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt(GameScene.ForesterQuest));
            Assert.False(EngineHost.Get("Bandit").activeSelf);
            Assert.Equal(knightHp, Get<II_RICAR>("Knight").HP, 3);
            Assert.Equal(horse1.x, EngineHost.Get("Horse").transform.position.x, 1);
            Assert.Equal(45f, EngineHost.Get("Horse").transform.eulerAngles.y, 1);
            Assert.Equal(30f, EngineHost.Get("Archer").transform.eulerAngles.y, 1);
            EngineHost.Seconds(2);
            ToMenu();
            Restart();

            gg = Load("2s");
            Assert.Equal(horse2.x, gg.transform.position.x, 2);
            Assert.Equal(0.3f, gg.HP, 3);
            Assert.InRange(Get<Changehoursofday>("Sun").currentTime - time2, 0f, 0.01f);
            Assert.False(EngineHost.Get("HerbLeaves").activeSelf);
            Assert.True(EngineHost.Get("SwordModel").activeSelf);
            // Slot 2s was written before the quest was accepted, so its key reads 0.
            Assert.Equal(0, PlayerPrefs.GetInt(GameScene.ForesterQuest));
            Assert.True(EngineHost.Get("Bandit").activeSelf);
            Assert.Equal(1f, Get<II_RICAR>("Knight").HP, 3);
            Assert.Equal(horse2.x, EngineHost.Get("Horse").transform.position.x, 1);
            Assert.False(EngineHost.Get("Horse").GetComponent<Smertlosh>().umer, "saved on the horse, it comes back alive");
            Assert.Equal(bandit2, EngineHost.Get("Bandit").transform.eulerAngles.y, 1);
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(1);
            // With forward input held for one second, the horse must move more than 3 units along
            // z from its saved place.
            Assert.True(EngineHost.Get("Horse").transform.position.z - horse2.z > 3, "saved riding, the rider rides on");
        }
    }
}
