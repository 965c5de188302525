/*
 * Sets gg down at the lake or in the cold place, drives it with an input axis and held keys, and
 * then checks height, Animator state, overlays, bars and HP. Arrive enters a new game and waits
 * until the camera's CutScene is disabled. It then moves gg and its Camscr to the given point and
 * steps two frames. Afloat is the expected swimming height, 1.1 below GameScene.Surface. The timed
 * checks pin down rates: breath lasts past 40 s under water, and HP falls only after the breath is
 * gone. In the cold, HP falls only once the frost has thickened, and torch fire thins the frost.
 */
using Example.Scenes;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 9 and 14: swimming, diving and drowning in the lake; the cold place and the torch's fire.</summary>
    public class WaterTests : Play
    {
        const float Afloat = GameScene.Surface - 1.1f;

        /// <summary>A new game past its intro, the player (and the camera rig following it) set down there.</summary>
        static gg_anim Arrive(Vector3 at)
        {
            var gg = EnterGame();
            Assert.True(EngineHost.Until(() => !gg.Cam.GetComponent<CutScene>().enabled, 3000));
            gg.transform.position = at;
            // Camscr is moved along with gg, so both start from the same point.
            gg.Camscr.transform.position = at;
            EngineHost.Frames(2);
            return gg;
        }

        /// <summary>
        /// Swimming requires both vvode and Animator layer 0 being in the "Swim" state; either one
        /// alone does not count.
        /// </summary>
        static bool Swims(gg_anim gg) => gg.vvode && gg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Swim");

        [Fact]
        public void SwimDiveSurfaceAndSwimOut()
        {
            var gg = Arrive(GameScene.Lake + new Vector3(0, 0, -10));
            var fisheye = gg.Cam.GetComponent<Fisheye>();
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(6);
            Input.SetAxis("Vertical", 0);
            EngineHost.Seconds(1);
            Assert.True(Swims(gg));
            Assert.Equal(Afloat, gg.transform.position.y, 1);
            Assert.False(EngineHost.Get("Underwater").activeSelf || fisheye.enabled);
            // The children are picked by index 7 and 3, so these checks depend on gg's child
            // order.
            Assert.NotEmpty(gg.transform.GetChild(7).GetComponent<Telovvode>().source.Played);
            Assert.NotEmpty(gg.transform.GetChild(3).GetComponent<Hand>().source.Played);

            Input.Hold("Crouch");
            EngineHost.Seconds(2);
            Input.Release("Crouch");
            // Two seconds of Crouch must sink gg more than 1.5 below Afloat and bring up the
            // breath UI, the Underwater object and Fisheye.
            Assert.True(gg.transform.position.y < Afloat - 1.5f);
            Assert.True(EngineHost.Get("Breath").activeSelf);
            // After about two seconds under water, the bar has dropped from full into the 0.9 to
            // 0.99 range.
            Assert.InRange(Get<Image>("BreathBar").fillAmount, 0.9f, 0.99f);
            Assert.True(EngineHost.Get("Underwater").activeSelf);
            Assert.True(fisheye.enabled);

            Input.Hold("Jumping");
            EngineHost.Seconds(2);
            Input.Release("Jumping");
            Assert.Equal(Afloat, gg.transform.position.y, 1);
            EngineHost.Seconds(1);
            Assert.False(EngineHost.Get("Breath").activeSelf);

            Input.SetAxis("Vertical", 1);
            Assert.True(EngineHost.Until(() => !gg.vvode, 1000));
            // Leaving the water is checked in two stages, vvode clearing first and then grounding
            // with Fisheye off, each with its own limit.
            Assert.True(EngineHost.Until(() => gg.cc.isGrounded && !fisheye.enabled, 1000));
            Assert.False(EngineHost.Get("Underwater").activeSelf);
            Assert.False(Swims(gg));
        }

        [Fact]
        public void HpFallsOnlyOnceTheBreathIsOut()
        {
            var gg = Arrive(GameScene.Lake + new Vector3(0, 0, -10));
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(6);
            Input.SetAxis("Vertical", 0);
            Input.Hold("Crouch");
            EngineHost.Seconds(40);
            var breath = Get<Image>("BreathBar");
            // After 40 s held under water, breath is between 0.05 and 0.3 and HP is untouched.
            Assert.InRange(breath.fillAmount, 0.05f, 0.3f);
            Assert.Equal(1f, gg.HP);
            Assert.True(EngineHost.Until(() => breath.fillAmount <= 0, 1000));
            Assert.Equal(1f, gg.HP);
            EngineHost.Seconds(5);
            // Five seconds after breath runs out, HP lies between 0.4 and 0.6. That is a loss of
            // roughly 0.08 to 0.12 per second.
            Assert.InRange(gg.HP, 0.4f, 0.6f);
        }

        [Fact]
        public void ColdThickensTheOverlayAndDrainsHp()
        {
            var gg = Arrive(GameScene.Cold + new Vector3(0, 0, -12));
            var frost = Get<Image>("Frost");
            Assert.Equal(0f, frost.color.a);
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(3);
            Input.SetAxis("Vertical", 0);
            Assert.True(EngineHost.Get("ColdMist").activeSelf);
            Assert.True(gg.GetComponentInChildren<PAr>().enabled);
            EngineHost.Seconds(5);
            // After five seconds the frost alpha is between 0.2 and 0.4 while HP is still 1. Ten
            // seconds later the alpha is at least 0.5 and HP has fallen.
            Assert.InRange(frost.color.a, 0.2f, 0.4f);
            Assert.Equal(1f, gg.HP);
            EngineHost.Seconds(10);
            Assert.True(frost.color.a >= 0.5f);
            Assert.InRange(gg.HP, 0.6f, 0.95f);
        }

        [Fact]
        public void TheTorchsFireThaws()
        {
            var gg = Arrive(GameScene.Cold);
            var frost = Get<Image>("Frost");
            EngineHost.Seconds(15);
            Assert.True(frost.color.a >= 0.5f && gg.HP < 1);
            // Setting fakel to 1 lets the Torch press light gg.eff.
            gg.fakel = 1;
            Press("Torch");
            EngineHost.Seconds(2);
            Assert.True(gg.eff.activeInHierarchy);
            float hp = gg.HP, thick = frost.color.a;
            EngineHost.Seconds(2);
            // Two more seconds of fire take 0.2 off the frost alpha, about 0.1 per second, while
            // HP stays where it was.
            Assert.Equal(thick - 0.2f, frost.color.a, 2);
            Assert.Equal(hp, gg.HP);
        }
    }
}
