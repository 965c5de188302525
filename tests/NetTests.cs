/*
 * Runs the multiplayer scene and drives the networking HUD: a port is typed, Host is clicked, and
 * the spawned gg_anims player is checked through movement, falls, death, respawn, its HP bar and
 * leaving. The constructor loads NetScene after Play's constructor has started the program. Host
 * returns the GGs player, or null if none spawned. Shows looks in GUI.Drawn for a drawn button
 * with that text.
 */
using System;
using System.Linq;
using Example.Scenes;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>Job 16: the LAN game on this machine, the HUD's Host starting a session with the
    /// networked player (GG, gg_anims, Sync, Respawn) as the multiplayer scene joins them.</summary>
    public class NetTests : Play
    {
        /// <summary>
        /// Play's constructor runs first, so the program is already started when NetScene is
        /// loaded.
        /// </summary>
        public NetTests()
        {
            SceneManager.LoadScene(NetScene.Index);
            EngineHost.Frames(2);
        }

        static gg_anims Host(string port)
        {
            GUI.Type(port, 1);
            // One frame passes between typing and the click, and three after the click before GGs
            // is looked up.
            EngineHost.Frame();
            GUI.Click("Host");
            EngineHost.Frames(3);
            // Returns null when no GGs object exists, and the bad-port test relies on that.
            return EngineHost.Get("GGs")?.GetComponent<gg_anims>();
        }

        static bool Shows(string button) => GUI.Drawn.Any(d => d.kind == "Button" && d.text == button);

        [Fact]
        public void HostSpawnsTheLocalPlayerThatPlaysUntilDisconnect()
        {
            // Before hosting, AutoConnect is disabled and a client is active without a server.
            Assert.False(Get<AutoConnect>("NetworkManager").enabled);
            Assert.True(NetworkClient.active && !NetworkServer.active);
            // Hosting on 7778 sets the manager's port and starts a server. The player is local
            // with mp set, its own camera is on and the shared Cameras rig is off.
            var gg = Host("7778");
            Assert.Equal(7778, NetworkManager.singleton.networkPort);
            Assert.True(NetworkServer.active && gg.isLocalPlayer && gg.mp);
            Assert.True(gg.Cam.GetComponent<Camera>().enabled);
            Assert.False(EngineHost.Get("Cameras").activeSelf);
            Assert.True(gg.knopka1.activeInHierarchy);
            Assert.True(gg.GetComponent<NetworkAnimator>().GetParameterAutoSend(3));

            Vector3 start = gg.transform.position;
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(1);
            // One second at full forward axis moves the player 1 to 2 units along z, and a Udar
            // tap sets the Attack bool in the next frame.
            Assert.InRange(gg.transform.position.z - start.z, 1f, 2f);
            Input.Tap("Udar");
            EngineHost.Frames(1);
            Assert.True(gg.animator.GetBool("Attack"));
            Input.SetAxis("Vertical", 0);

            // Disconnect stops both server and client, removes the player, turns Cameras back on
            // and draws the Host button again.
            GUI.Click("Disconnect");
            EngineHost.Frames(2);
            Assert.False(NetworkServer.active || NetworkClient.active);
            Assert.Null(EngineHost.Get("GGs"));
            Assert.True(EngineHost.Get("Cameras").activeSelf);
            Assert.True(Shows("Host"));
        }

        [Fact]
        public void AFatalFallKillsTheNetworkPlayerAndRespawnBringsItBackAtASpawnPoint()
        {
            var gg = Host("7777");
            // A 140-unit lift makes the landing fatal within the limit of 600. Respawn follows
            // within 30 with no button press.
            gg.transform.position += new Vector3(0, 140, 0);
            Assert.True(EngineHost.Until(() => gg.mertv, 600));
            Assert.False(gg.cc.enabled);
            Assert.True(gg.knopkarest.activeSelf);

            Assert.True(EngineHost.Until(() => !gg.mertv, 30));
            Assert.Equal(1f, gg.HP);
            Assert.True(gg.cc.enabled && gg.animator.enabled && gg.knopka1.activeSelf);
            Assert.False(gg.knopkarest.activeSelf);
            // The respawn point has z about -15 and x rounded to one of five values 10 apart, from
            // -20 to 20.
            Assert.Equal(-15f, gg.transform.position.z, 1);
            Assert.Contains(Math.Round(gg.transform.position.x), new double[] { -20, -10, 0, 10, 20 });
        }

        [Fact]
        public void AfterAHardFallThePlayerGetsUpAndWalksOn()
        {
            var gg = Host("7777");
            // A 12-unit drop sets padau and lowers HP. The player then recovers within 300 and
            // walks more than 1 unit in a second.
            gg.transform.position += new Vector3(0, 12, 0);
            EngineHost.Seconds(2);
            Assert.True(gg.padau && gg.HP < 1);
            Assert.True(EngineHost.Until(() => !gg.padau && gg.cc.enabled && gg.animator.enabled, 300));
            Vector3 start = gg.transform.position;
            Input.SetAxis("Vertical", 1);
            EngineHost.Seconds(1);
            Assert.True(gg.transform.position.z - start.z > 1f);
        }

        [Fact]
        public void TheHpBarShowsHpAgainstTheLevelsMaximum()
        {
            var gg = Host("7777");
            // Exp 150 gives Level 2. After a 12-unit fall the bar shows HP against a maximum of 2,
            // so HP 1.4 fills 0.7.
            gg.Exp = 150;
            EngineHost.Frames(2);
            Assert.Equal(2, gg.Level);
            gg.transform.position += new Vector3(0, 12, 0);
            EngineHost.Seconds(2);
            Assert.InRange(gg.HP, 0.1f, 1.9f);
            Assert.Equal(gg.HP / 2, gg.UIHP.fillAmount, 3);
        }

        [Fact]
        public void ANonNumericPortStartsNothing()
        {
            // "77a" does not parse: exactly one FormatException is recorded and no server starts.
            // The error is cleared so that Play.Dispose's empty-errors check passes. Disconnect
            // then restores the Host button, and a valid port hosts normally.
            Assert.Null(Host("77a"));
            Assert.IsType<FormatException>(Assert.Single(EngineHost.Errors));
            EngineHost.Errors.Clear();
            Assert.False(NetworkServer.active);
            GUI.Click("Disconnect");
            EngineHost.Frames(2);
            Assert.True(Shows("Host"));
            Assert.NotNull(Host("7777"));
        }

        [Fact]
        public void QuitvmGoesToTheMenuAndEndsTheSession()
        {
            var gg = Host("7777");
            var hud = NetworkManager.singleton.GetComponent<NetworkManagerHUD>();
            // Quitvm hides the HUD and shows Loading within one frame. Once the menu scene is
            // active, the HUD shows again and networking has stopped.
            Input.Tap("Quitvm");
            EngineHost.Frames(1);
            Assert.False(hud.showGUI);
            Assert.True(gg.Loading.activeSelf);
            Assert.True(EngineHost.Until(() => SceneManager.GetActiveScene().buildIndex == MenuScene.Index, 100));
            EngineHost.Frames(2);
            Assert.True(hud.showGUI);
            Assert.False(NetworkServer.active || NetworkClient.active);
        }
    }
}
