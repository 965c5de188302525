/*
 * Drives the player over the rails and up the wall by pressing Jumping and Crouch and pushing the
 * Horizontal axis, then checks onWall, the rail named by gg.col and the player's height. Each test
 * starts from PlayerAt, which takes the player from EnterGame and puts it at a fixed spot and
 * facing. Hangs holds the check shared by every hang. Within a test the presses build on each
 * other: each climb step starts where the last one left the player.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 5: rails climbed with Jumping and Crouch (gg_anim, parkur, Poruch, LeftHand,
    /// RightHand) and the wall run (stena), in the game scene.</summary>
    public class ClimbTests : Play
    {
        /// <summary>The player once the intro hands over the control, placed at the spot.</summary>
        static gg_anim PlayerAt(Vector3 at, float yaw = 0)
        {
            var gg = EnterGame();
            gg.transform.position = at;
            gg.transform.rotation = Quaternion.Euler(0, yaw, 0);
            // Five frames let the scene's scripts pick up the new position and rotation before any
            // press.
            EngineHost.Frames(5);
            return gg;
        }

        /// <summary>
        /// Passes only if the player is on the wall, on the rail of that name, and within 0.1 of
        /// the height; e.g. 1.9 − 1.7 gives 0.2, so y must lie between 0.1 and 0.3.
        /// </summary>
        static void Hangs(gg_anim gg, string rail, float height)
        {
            Assert.True(gg.onWall);
            Assert.Equal(rail, gg.col.name);
            Assert.InRange(gg.transform.position.y, height - 0.1f, height + 0.1f);
        }

        [Fact]
        public void JumpingClimbsTheRailsCrouchClimbsDownAndTheWallIsRunUp()
        {
            var gg = PlayerAt(new Vector3(-20, 0, 19.5f));
            Press("Jumping");
            EngineHost.Seconds(2);
            Hangs(gg, "Poruz+", 1.9f - 1.7f);
            Press("Jumping");
            EngineHost.Seconds(2);
            Hangs(gg, "Poruz+f", 3.3f - 1.7f);
            Press("Jumping");
            // A third Jumping from the upper rail takes the player over it: off the wall,
            // grounded, above 3.3 and past z = 20.
            EngineHost.Seconds(3);
            Assert.False(gg.onWall);
            Assert.True(gg.cc.isGrounded);
            Assert.True(gg.transform.position.y > 3.3f && gg.transform.position.z > 20);

            // Crouch retraces the same rails in reverse, the upper one first, then down to the
            // ground below 0.1.
            Press("Crouch");
            EngineHost.Seconds(2);
            Hangs(gg, "Poruz+f", 3.3f - 1.7f);
            Press("Crouch");
            EngineHost.Seconds(2);
            Hangs(gg, "Poruz+", 1.9f - 1.7f);
            Press("Crouch");
            EngineHost.Seconds(2);
            Assert.False(gg.onWall);
            Assert.True(gg.cc.enabled && gg.cc.isGrounded && gg.transform.position.y < 0.1f);

            // From x = -30, 0.4 short of z = 20, one Jumping runs up the wall and must end at z =
            // 21 to 2 decimals, grounded above 1.7.
            gg.transform.position = new Vector3(-30, 0, 19.6f);
            EngineHost.Frames(5);
            Press("Jumping");
            EngineHost.Seconds(2);
            Assert.Equal(21f, gg.transform.position.z, 2);
            Assert.True(gg.transform.position.y > 1.7f && gg.cc.isGrounded);
        }

        [Fact]
        public void TheHandsOnTheRailBoundTheMoveAlongIt()
        {
            var gg = PlayerAt(new Vector3(-20, 0, 19.5f));
            Press("Jumping");
            EngineHost.Seconds(2);
            Input.SetAxis("Horizontal", 1);
            EngineHost.Seconds(4);
            // The rail ends at x = -18: the right hand, 0.3 m aside, comes off it and stops the move.
            Assert.False(gg.mojn2);
            // The accepted x, -18.4 to -17.8, brackets the rail's end at -18; the player must
            // still hang at the rail's height.
            Assert.InRange(gg.transform.position.x, -18.4f, -17.8f);
            Hangs(gg, "Poruz+", 1.9f - 1.7f);
        }

        [Fact]
        public void TheWallIsRunUpOnlyFacingIt()
        {
            // A yaw of 180 turns the player away from the wall, so Jumping must leave stena's aga
            // false and the player on the ground short of z = 20.
            var gg = PlayerAt(new Vector3(-30, 0, 19.6f), 180);
            Press("Jumping");
            EngineHost.Seconds(2);
            Assert.False(Get<stena>("Stena").aga);
            Assert.True(gg.transform.position.y < 0.1f && gg.transform.position.z < 20);
        }
    }
}
