/*
 * Plays the game scene through Play.EnterGame and checks camera-relative movement, running,
 * crouching, jumping, falls with foot IK, stamina, levelling, footsteps, panels, a fight with the
 * knight ending in death and respawn, and lock-on. Input comes from axes and button taps, and time
 * passes through EngineHost frames and seconds. The checks read gg_anim's public fields, such as
 * HP, Vinos, padau and mertv, directly.
 */
using System.Linq;
using Example.Scenes;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 4 and 6: the player moves, fights, dies and comes back, through gg_anim as the game scene joins it.</summary>
    public class PlayerTests : Play
    {
        [Fact]
        public void AxesMoveThePlayerRelativeToTheCamera()
        {
            var gg = EnterGame();
            Vector3 start = gg.transform.position;
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(1);
            // Before the camera turns, one second at full Vertical moves the player 1 to 2 units
            // along +z.
            Assert.InRange(gg.transform.position.z - start.z, 1f, 2f);

            // The expected angles match 1.5 degrees per frame per unit of axis: 60 × 1.5 = 90 yaw,
            // and 60 × 0.25 × 1.5 = 22.5 pitch, with negative Mouse Y giving positive pitch.
            Input.SetAxis("Mouse X", 1);
            Input.SetAxis("Mouse Y", -0.25f);
            EngineHost.Frames(60);
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Mouse Y", 0);
            Assert.Equal(90f, EngineHost.Get("Cameras").transform.eulerAngles.y, 1);
            Assert.Equal(22.5f, EngineHost.Get("Pivot").transform.localEulerAngles.x, 1);
            // The same Vertical input now moves the player along +x, because forward follows the
            // camera's 90° yaw; dvig is 1 while moving.
            start = gg.transform.position;
            EngineHost.Seconds(1);
            Assert.True(gg.transform.position.x - start.x > 0.5f);
            Assert.Equal(1, gg.dvig);
        }

        [Fact]
        public void RunCrouchAndJump()
        {
            var gg = EnterGame();
            Input.SetAxis("Vertical", 1);
            // With Uskoren, uskor is 1 and the player covers more than 3 units in a second, above
            // the 1–2 of walking.
            Input.Tap("Uskoren");
            EngineHost.Frames(3);
            Vector3 start = gg.transform.position;
            EngineHost.Seconds(1);
            Assert.Equal(1, gg.uskor);
            Assert.True(gg.transform.position.z - start.z > 3f);

            // The player stops first, then Crouch sets prisel to 1, makes the controller height 1
            // and shows CrouchMark. A second Crouch stands up before the jump.
            Input.SetAxis("Vertical", 0);
            EngineHost.Frames(10);
            Input.Tap("Crouch");
            EngineHost.Frames(3);
            Assert.Equal(1, gg.prisel);
            Assert.Equal(1f, gg.cc.height);
            Assert.True(EngineHost.Get("CrouchMark").activeSelf);

            Input.Tap("Crouch");
            EngineHost.Frames(3);
            Input.Tap("Jumping");
            // Height is taken right after the tap. Fifteen frames later the player must be more
            // than 0.5 higher, and after two seconds grounded at full HP, so a plain jump costs no
            // health.
            float ground = gg.transform.position.y;
            EngineHost.Frames(15);
            Assert.True(gg.transform.position.y > ground + 0.5f);
            EngineHost.Seconds(2);
            Assert.True(gg.cc.isGrounded);
            Assert.Equal(1f, gg.HP);
        }

        [Fact]
        public void FallDamageOnlyPastTheVelocityLimit()
        {
            var gg = EnterGame();
            // A drop from y 1 costs no HP. Foot IK stays on with full left-foot weight and a foot
            // target at about 0.1 height.
            gg.transform.position = new Vector3(0, 1, 0);
            EngineHost.Seconds(2);
            Assert.Equal(1f, gg.HP);

            var feet = gg.GetComponent<FootIK>();
            Assert.True(feet.enabled);
            Assert.Equal(1f, gg.animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
            Assert.Equal(0.1f, gg.animator.GetIKPosition(AvatarIKGoal.LeftFoot).y, 2);

            // From y 20, FootIK is off in the air. After landing, HP is between 0.1 and 0.9, the
            // bar equals HP, and the player gets out of padau within 300.
            gg.transform.position = new Vector3(0, 20, 0);
            EngineHost.Seconds(1);
            Assert.False(feet.enabled);
            EngineHost.Seconds(2);
            Assert.InRange(gg.HP, 0.1f, 0.9f);
            Assert.Equal(gg.HP, gg.UIHP.fillAmount, 3);
            Assert.True(EngineHost.Until(() => !gg.padau && gg.cc.enabled && gg.animator.enabled, 300));
        }

        [Fact]
        public void StaminaIsSpentAndComesBack()
        {
            var gg = EnterGame();
            // Vinos starts at 1. Otprig costs 0.3 and Mohud 0.5; a second Mohud with 0.2 left
            // takes nothing. Ten seconds bring it back to 1.
            gg.Vinos = 1;
            Input.Tap("Otprig");
            EngineHost.Frames(2);
            Assert.Equal(0.7f, gg.Vinos, 3);
            Assert.Equal(0.7f, gg.UIVINOS.fillAmount, 3);
            Input.Tap("Mohud");
            EngineHost.Frames(2);
            Assert.Equal(0.2f, gg.Vinos, 3);
            Input.Tap("Mohud");
            EngineHost.Frames(2);
            Assert.Equal(0.2f, gg.Vinos, 3);
            EngineHost.Seconds(10);
            Assert.Equal(1f, gg.Vinos, 3);
        }

        [Fact]
        public void ExpRaisesTheLevelKeepingTheSurplus()
        {
            var gg = EnterGame();
            // Exp 150 gives Level 2 with 50 kept, so this level-up costs 100. A bar of 0.25 for 50
            // fits 200 for the next level, and HP rises to 2.
            gg.Exp = 150;
            EngineHost.Frames(2);
            Assert.Equal(2, gg.Level);
            Assert.Equal(50, gg.Exp);
            Assert.Equal("2", gg.Levels.text);
            Assert.Equal(0.25f, gg.UIExp.fillAmount, 3);
            Assert.Equal(2f, gg.HP, 3);
        }

        [Fact]
        public void FootstepsFollowTheGroundTag()
        {
            var gg = EnterGame();
            // Over seven seconds of walking, the first left step plays LeftFootStep0 and a later
            // one LeftFootStep2.
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(7);
            var steps = Get<AudioSource>("LeftFoot").Played.Select(c => c.name).ToList();
            Assert.Equal("LeftFootStep0", steps.First());
            Assert.Contains("LeftFootStep2", steps);
        }

        [Fact]
        public void PanelsOpenAndCloseAndQuitvmLeavesForTheMenu()
        {
            var gg = EnterGame();
            // Quests toggles menu2, Hiding swaps states[0] for states[1], and Quitvm reaches the
            // menu scene within 100.
            Input.Tap("Quests");
            EngineHost.Frames(2);
            Assert.True(gg.menu2.activeSelf);
            Input.Tap("Quests");
            EngineHost.Frames(2);
            Assert.False(gg.menu2.activeSelf);
            Input.Tap("Hiding");
            EngineHost.Frames(2);
            Assert.True(gg.states[1].activeSelf);
            Assert.False(gg.states[0].activeSelf);

            Input.Tap("Quitvm");
            Assert.True(EngineHost.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == MenuScene.Index, 100));
        }

        [Fact]
        public void TheKnightsBlowsHurtLessWithTheGuardUpKillThePlayerAndRespawnBringsItBack()
        {
            var gg = EnterGame();
            var knight = Get<II_RICAR>("Knight");
            // The player starts 1.5 in front of the knight and strikes it from 0.9. The knight's
            // first blow takes 0.15 (to 0.85); with Zahit raised, the next takes 0.10 (to 0.75).
            gg.transform.position = knight.transform.position + knight.transform.forward * 1.5f;
            Udar(gg, knight.gameObject, 0.9f);
            Assert.True(EngineHost.Until(() => gg.HP < 1, 150));
            Assert.Equal(0.85f, gg.HP, 3);
            Input.Tap("Zahit");
            Assert.True(EngineHost.Until(() => gg.HP < 0.849f, 100));
            Assert.Equal(0.75f, gg.HP, 3);
            // At HP 0.03 the next blow kills: the animator goes off, the respawn button shows and
            // Spine's rigidbody stops being kinematic.
            gg.HP = 0.03f;
            Assert.True(EngineHost.Until(() => gg.mertv, 100));
            Assert.False(gg.animator.enabled);
            Assert.True(gg.knopkarest.activeSelf);
            Assert.False(Get<Rigidbody>("Spine").isKinematic);

            // Resp replaces the player, so GGs is looked up again and must be a different gg_anim,
            // alive at full HP.
            Input.Tap("Resp");
            Assert.True(EngineHost.Until(() => Get<gg_anim>("GGs") != gg, 100));
            EngineHost.Frames(3);
            Assert.Equal(1f, Get<gg_anim>("GGs").HP);
            Assert.False(Get<gg_anim>("GGs").mertv);
        }

        [Fact]
        public void LockOnTakesTheNearestEnemyAndSmenaSwitches()
        {
            var gg = EnterGame();
            var lockOn = Get<TargetSystem>("TargetSystem");
            // Perekl sets najat to 1 and viibr and turns the player within 30° of Dummy0. After 30
            // frames, Smena aims within 5° of Dummy1.
            Input.Tap("Perekl");
            EngineHost.Frames(3);
            Assert.Equal(1, lockOn.najat);
            Assert.True(gg.viibr);
            float toNearest = Vector3.Angle(gg.transform.forward, EngineHost.Get("Dummy0").transform.position - gg.transform.position);
            Assert.True(toNearest < 30, "turned toward the nearest dummy");

            Input.Tap("Smena");
            EngineHost.Frames(30);
            float toOther = Vector3.Angle(gg.transform.forward, EngineHost.Get("Dummy1").transform.position - gg.transform.position);
            Assert.True(toOther < 5, "switched to the other dummy");
        }
    }
}
