/*
 * Moves the clock of the Changehoursofday on "Sun" and checks what other scripts do with it: the
 * skybox textures and blend, the sun and cave lights, the lamp's material and light, the bird song
 * objects, and the water and grass materials. At writes currentTime as a fraction of a day, e.g.
 * 21 h gives 0.875, then lets 0.6 s of play pass. The cave test moves a cave onto the camera
 * rather than the camera into a cave, then moves it back so the rest of the test sees the scene as
 * it was.
 */
using Example.Scenes;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Job 12: day and night — the hour, the skybox, the sun, the caves, the lamps, the birds
    /// and the water.</summary>
    public class DayNightTests : Play
    {
        /// <summary>
        /// An expression-bodied property, so every use runs the Get lookup again.
        /// </summary>
        static Changehoursofday Day => Get<Changehoursofday>("Sun");
        /// <summary>
        /// Reads one texture slot of the skybox material held by Day; the tests compare it with
        /// entries of Day.skyboxes.
        /// </summary>
        static Texture Sky(string slot) => Day.mat.GetTexture(slot);

        /// <summary>Sets the clock to the hour and lets the scripts (the slowest checks every 0.5 s) follow.</summary>
        static void At(float hour)
        {
            Day.currentTime = hour / 24f;
            EngineHost.Seconds(0.6f);
        }

        [Fact]
        public void TheHourAdvancesWithTimeAndTheSunAndMoonFollow()
        {
            EnterGame();
            float h = Day.h;
            // A new game starts at 9 h, so h must read between 9 and 9.1.
            Assert.InRange(h, 9f, 9.1f);
            EngineHost.Seconds(2);
            // Two seconds must add 2 × 24 / fullDay hours within 2%; for a fullDay of 120 that is
            // 0.4, accepted from 0.392 to 0.408.
            Assert.InRange(Day.h - h, 0.98f * 2 * 24 / Day.fullDay, 1.02f * 2 * 24 / Day.fullDay);
            // The sun's local rotation must match Euler(currentTime × 360 − 90, 170, 0) within
            // 0.01°; at 9 h currentTime is 0.375, giving a pitch of 45°.
            Assert.True(Quaternion.Angle(Quaternion.Euler(Day.currentTime * 360 - 90, 170, 0), EngineHost.Get("Sun").transform.localRotation) < 0.01f);
            Assert.Same(Day.mat, RenderSettings.skybox);
            Assert.Equal(0.4f, Day.mat.GetFloat("_Blend"));
            var player = EngineHost.Get("GGs").transform.position;
            var moon = EngineHost.Get("Moon").transform.position;
            // Only x and z are compared, so the moon stays over the player at its own height.
            Assert.Equal(new Vector2(player.x, player.z), new Vector2(moon.x, moon.z));
            Assert.True(EngineHost.Get("MoonDisc").activeSelf);
        }

        [Fact]
        public void NightAndDayBandsSwapTheSkyAndTheLights()
        {
            EnterGame();
            At(21);
            // At 21 h the front texture comes from skyboxes[18] and the second down texture from
            // [11]; the sun and cave light go to 0 and the lamp takes its on material.
            Assert.Equal(Day.skyboxes[18], Sky("_FrontTex"));
            Assert.Equal(Day.skyboxes[11], Sky("_DownTex2"));
            Assert.Equal(0f, Get<Light>("Sun").intensity);
            Assert.Equal(0f, Get<Light>("CaveLight").intensity);
            Assert.Equal(Get<Fonari>("Lamp").on, Get<Renderer>("Lamp").sharedMaterial);
            Assert.True(EngineHost.Get("LampLight").activeSelf);
            Assert.False(EngineHost.Get("BirdSong0").activeSelf);
            Assert.Equal(Get<RadiyWater>("Water").col[1], Get<Renderer>("Water").sharedMaterial.color);
            var grass = Get<Grasscont>("SunlitGrass").ren.sharedMaterial;
            Assert.Equal((0.5f, 0.15f), (grass.GetFloat("_Mul"), grass.GetFloat("_Cutoff")));

            // At 13 h the sky switches to skyboxes[0] and [23] with blend 0, and the lights, lamp,
            // birds, water and grass take their day values.
            At(13);
            Assert.Equal(Day.skyboxes[0], Sky("_FrontTex"));
            Assert.Equal(Day.skyboxes[23], Sky("_DownTex2"));
            Assert.Equal(0f, Day.mat.GetFloat("_Blend"));
            Assert.Equal(1f, Get<Light>("Sun").intensity);
            Assert.Equal(2f, Get<Light>("CaveLight").intensity);
            Assert.Equal(Get<Fonari>("Lamp").off, Get<Renderer>("Lamp").sharedMaterial);
            Assert.False(EngineHost.Get("LampLight").activeSelf);
            Assert.True(EngineHost.Get("BirdSong1").activeSelf);
            Assert.Equal(Get<RadiyWater>("Water").col[2], Get<Renderer>("Water").sharedMaterial.color);
            Assert.Equal((1.3f, 0.274f), (grass.GetFloat("_Mul"), grass.GetFloat("_Cutoff")));
        }

        [Fact]
        public void CavesLightThemselvesAndHoldTheSkyWhileTheCameraIsInside()
        {
            EnterGame();
            var camera = EngineHost.Get("MainCamera").transform;
            var cave = EngineHost.Get("Cave").transform;
            Vector3 away = cave.position;
            cave.position = camera.position;
            // Three frames let the cave scripts react to the camera now inside: the cave light
            // turns on at 0.75 × 2 = 1.5, the sun light is disabled and moj is set.
            EngineHost.Frames(3);
            Assert.True(EngineHost.Get("CaveLight").activeSelf);
            Assert.False(Get<Light>("Sun").enabled);
            Assert.Equal(0.75f * 2f, Get<Light>("CaveLight").intensity);
            Assert.True(Day.moj);
            // Moving the cave back must undo each of those.
            cave.position = away;
            EngineHost.Frames(3);
            Assert.False(EngineHost.Get("CaveLight").activeSelf);
            Assert.True(Get<Light>("Sun").enabled);
            Assert.False(Day.moj);

            var grotto = EngineHost.Get("Grotto").transform;
            away = grotto.position;
            grotto.position = camera.position;
            EngineHost.Frames(3);
            Assert.True(EngineHost.Get("GrottoLight").activeSelf);
            // Going to 21 h while inside the grotto must not change the sky: the front texture
            // stays skyboxes[0] until the grotto is moved away, then takes the night texture
            // skyboxes[18].
            At(21);
            Assert.Equal(Day.skyboxes[0], Sky("_FrontTex"));
            grotto.position = away;
            EngineHost.Frames(3);
            Assert.False(EngineHost.Get("GrottoLight").activeSelf);
            Assert.True(Get<Light>("Sun").enabled);
            Assert.Equal(Day.skyboxes[18], Sky("_FrontTex"));
        }
    }
}
