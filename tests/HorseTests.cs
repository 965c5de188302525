/*
 * Rides the horse of the game scene. AtTheHorse gets a new game past its intro and stands the
 * player beside the horse, and HoldPodbor mounts and dismounts. The Vertical and Horizontal axes
 * and taps of Udar, Uskoren and Jumping drive the ride. Travel measures how far the horse gets in
 * a span of play. The checks read the rider's flags, the HP of HorseLeft and HorseRight,
 * Smertlosh, Stoyat and the horse's audio sources. Tests set an axis back to 0 where a step must
 * stop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 8: the horse, ridden through Horse, Stoyat, Smertlosh, HorseDihan and HorseFeet as the game scene joins them.</summary>
    public class HorseTests : Play
    {
        /// <summary>A new game past its intro, the player standing at the horse's left side (the horse
        /// led there first if a place is given).</summary>
        static gg_anim AtTheHorse(out GameObject horse, Vector3? at = null)
        {
            var gg = EnterGame();
            Assert.True(EngineHost.Until(() => !gg.Cam.GetComponent<CutScene>().enabled, 3000));
            horse = EngineHost.Get("Horse");
            // The horse is moved before the player is placed, so the player lands 1 to the left
            // (−x) of the horse's new place.
            if (at.HasValue) horse.transform.position = at.Value;
            gg.transform.position = horse.transform.position + Vector3.left;
            EngineHost.Frames(3);
            return gg;
        }

        static float Travel(GameObject horse, float seconds)
        {
            // Measures the straight line from start to end, so a turn or a back-and-forth counts
            // for less than the path ridden.
            Vector3 from = horse.transform.position;
            EngineHost.Seconds(seconds);
            return Vector3.Distance(from, horse.transform.position);
        }

        [Fact]
        public void MountGallopWhipJumpSteerAndDismount()
        {
            var gg = AtTheHorse(out var horse);
            Assert.True(EngineHost.Get("HorseMount").activeSelf);
            // Mounting sets gg.horse, parents the player to the horse and turns gg.cc off.
            HoldPodbor();
            Assert.True(gg.horse);
            Assert.Equal(horse.transform, gg.transform.parent);
            Assert.False(gg.cc.enabled);

            Input.SetAxis("Vertical", 1);
            float walk = Travel(horse, 1);
            // One second of walk covers 3 to 4.5, and the rider's z must match the horse's to 0
            // decimals.
            Assert.InRange(walk, 3f, 4.5f);
            Assert.Equal(horse.transform.position.z, gg.transform.position.z, 0);
            // A tap of Udar sets Gallop, and it is cleared again within 1.2 s.
            Input.Tap("Udar");
            EngineHost.Frames(2);
            Assert.True(gg.animator.GetBool("Gallop"));
            EngineHost.Seconds(1.2f);
            Assert.False(gg.animator.GetBool("Gallop"));
            Input.Tap("Uskoren");
            EngineHost.Frames(2);
            // With Uskoren, 1 s must cover more than 2.5 times the walk, e.g. over 10 for a walk
            // of 4.
            Assert.True(Travel(horse, 1) > 2.5f * walk);

            Input.Tap("Jumping");
            EngineHost.Frames(2);
            Assert.True(horse.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("jump_only"));
            // hpri is set while jump_only plays and cleared within 1.2 s.
            Assert.True(gg.hpri);
            EngineHost.Seconds(1.2f);
            Assert.False(gg.hpri);

            Input.SetAxis("Vertical", 0);
            Input.SetAxis("Horizontal", 1);
            EngineHost.Seconds(1);
            // A forward.x above 0.9 means the horse has turned to within about 26° of +x.
            Assert.True(horse.transform.forward.x > 0.9f);
            Input.SetAxis("Horizontal", 0);
            EngineHost.Seconds(0.5f);
            HoldPodbor();
            // Dismounting undoes the mount: gg.horse false, no parent, gg.cc on and zalez at 0.
            Assert.False(gg.horse);
            Assert.Null(gg.transform.parent);
            Assert.True(gg.cc.enabled);
            Assert.Equal(0, Get<Horse>("HorseLeft").zalez);
        }

        [Fact]
        public void AHorseSavedStandingIsMountedRightAfterLoading()
        {
            AtTheHorse(out _);
            // Saves, then Quitvm to the menu scene, then the 1s slot back into the game scene; 200
            // and 300 bound each scene change.
            Press("Saves");
            Press("Quitvm");
            Assert.True(EngineHost.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Example.Scenes.MenuScene.Index, 200));
            Press("1s");
            Assert.True(EngineHost.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == Example.Scenes.GameScene.Index, 300));
            EngineHost.Frames(5);
            // One HoldPodbor right after loading must mount the horse and set zalez to 1.
            HoldPodbor();
            Assert.True(Get<gg_anim>("GGs").horse);
            Assert.Equal(1, Get<Horse>("HorseLeft").zalez);
        }

        [Fact]
        public void RiddenHorseStopsAtAnObstacle()
        {
            var gg = AtTheHorse(out var horse);
            // A 3 × 3 × 0.5 box on layer 10, 6 ahead on z and 1.5 up, stands across the horse's
            // path.
            var fence = new GameObject("Fence") { layer = 10 };
            fence.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.5f);
            fence.transform.position = horse.transform.position + new Vector3(0, 1.5f, 6);
            HoldPodbor();
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(3);
            Assert.True(Get<Stoyat>("HorseNose").hn);
            // HorseNose's hn must be set, the horse stopped 1.5 to 2.5 from the fence's centre and
            // moving less than 0.01 in the next second.
            Assert.InRange(fence.transform.position.z - horse.transform.position.z, 1.5f, 2.5f);
            Assert.True(Travel(horse, 1) < 0.01f);
        }

        [Fact]
        public void BlowsWoundTheHorseAndKillIt()
        {
            var gg = AtTheHorse(out var horse);
            Horse left = Get<Horse>("HorseLeft"), right = Get<Horse>("HorseRight");
            Assert.True(EngineHost.Get("HorseNick").activeSelf);
            Udar(gg, horse, 0.9f);
            Assert.True(left.HP < 1f);
            // The blow lowers both HP equally; HorseHP's fill follows them, and the HP bar
            // replaces the nick.
            Assert.Equal(left.HP, right.HP, 3);
            Assert.Equal(left.HP, Get<UnityEngine.UI.Image>("HorseHP").fillAmount, 3);
            Assert.True(EngineHost.Get("HorseHP").activeSelf);
            Assert.False(EngineHost.Get("HorseNick").activeSelf);

            // Both at 0.01, so one blow kills: umer is set, HorseLeft is off, the Animator is
            // disabled and HorseUI is hidden.
            left.HP = right.HP = 0.01f;
            Udar(gg, horse, 0.9f);
            Assert.True(horse.GetComponent<Smertlosh>().umer);
            Assert.False(left.gameObject.activeSelf);
            Assert.False(horse.GetComponent<Animator>().enabled);
            Assert.False(EngineHost.Get("HorseUI").activeSelf);
        }

        [Fact]
        public void ARiderThrownWhileMovingGetsUpAndWalks()
        {
            var gg = AtTheHorse(out _);
            HoldPodbor();
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(0.5f);
            // Dismounting after 0.5 s at a walk throws the rider: horse cleared and padau set
            // until the rider is up, within 300.
            HoldPodbor();
            Input.SetAxis("Vertical", 0);
            Assert.False(gg.horse);
            Assert.True(gg.padau);
            Assert.True(EngineHost.Until(() => !gg.padau, 300));
            Assert.True(gg.cc.enabled);
            EngineHost.Seconds(1.5f);
            Vector3 from = gg.transform.position;
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(1);
            // After 1.5 s more on foot, 1 s of walk must cover more than 1.
            Assert.True(Vector3.Distance(from, gg.transform.position) > 1f);
        }

        [Fact]
        public void AHorseRiddenIntoTheLakeDrowns()
        {
            // Starts 12 back along z from GameScene.Lake; riding on must end in umer within 300,
            // with HorseLeft inactive.
            AtTheHorse(out var horse, Example.Scenes.GameScene.Lake + new Vector3(0, 0, -12));
            HoldPodbor();
            Input.SetAxis("Vertical", 1);
            Assert.True(EngineHost.Until(() => horse.GetComponent<Smertlosh>().umer, 300));
            Assert.False(Get<Horse>("HorseLeft").gameObject.activeSelf);
        }

        [Fact]
        public void HoovesSoundAndBreathFollowsTheWalk()
        {
            var gg = AtTheHorse(out var horse);
            // While standing, the hoof source has already played Hoof0 or Hoof1, and the breath
            // source plays HorseBreath0.
            Assert.Contains(Get<AudioSource>("HorseHoof").Played, c => c.name == "Hoof0" || c.name == "Hoof1");
            var breath = Get<AudioSource>("HorseBreath");
            Assert.Equal("HorseBreath0", breath.clip.name);
            Assert.True(breath.isPlaying);
            HoldPodbor();
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(0.5f);
            // Half a second of walk switches the breath clip to HorseBreath1, and half a second
            // stopped brings back HorseBreath0.
            Assert.Equal("HorseBreath1", breath.clip.name);
            Input.SetAxis("Vertical", 0);
            EngineHost.Seconds(0.5f);
            Assert.Equal("HorseBreath0", breath.clip.name);
        }
    }
}
