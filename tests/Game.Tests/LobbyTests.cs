/*
 * Drives the lobby scene end to end against a test server that xUnit's class fixture shares across
 * the class. Each test logs a returning player in through Online, acts through Player clicks and
 * typing, and reads labels, toasts and sprites through Scene, comparing them with
 * MLFramework.Lobby.LobbyData.master. One test rebuilds the project for another channel and first
 * points the config fetch at an unreachable host. Another stops its own server to watch the
 * reconnect path, and a third pauses message handling to check that answers are held rather than
 * lost.
 */
using System.IO;
using System.Reflection;
using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LobbyTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Shared by every test in the class, so the disconnect test builds its own fixture rather
        /// than stopping this one's server.
        /// </summary>
        readonly ServerFixture f;
        public LobbyTests(ServerFixture f) { this.f = f; }

        [Fact]
        public void AReturningPlayerLogsIntoTheLobbyWithTheAccountFromTheServer()
        {
            // Each test uses its own account key; the edit test relies on this when it logs in
            // again with the same key to read its changes back.
            Online.ReturningPlayer(f, "lobby-login");
            var master = MLFramework.Lobby.LobbyData.master;
            Assert.Equal(master.name, Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
            Assert.Equal("L" + master.level, Scene.Text("UIRoot/Panel_lobby/MasterInfo/Level"));
            Assert.Equal(master.gold.ToString(), Scene.Text("UIRoot/Panel_lobby/Gold"));
            // Treasure progress is shown as count/limit, and the expected value here is 0 of 30.
            Assert.Equal("0/30", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Progress"));
            // Logging in must remove the login panel from the scene, not just cover it.
            Assert.False(Player.Exists("UIRoot/Panel_login"));
        }
    
        [Fact]
        public void OnTheLocalTestChannelTheLoginGoesToTheServerThatTheWebConfigNames()
        {
            // Scene.Start returns a data directory; the project copy is built inside it, and the
            // same directory is passed to Player.Start for the restart.
            string data = Scene.Start("LobbyScene", f.Pace);
            // Nothing listens on loopback port 1, so the first config fetch fails and raises the
            // retry box checked below.
            PlayerPrefs.SetString("UpdateHost", "127.0.0.1:1");
            // This key is used again at the end to look up the account whose id the login answer
            // must carry.
            PlayerPrefs.SetString("LoginKey", "web-config");
            // The project as built for the LOCAL_TEST channel: AppConfig's chanel set so in the scene layouts.
            string project = Path.Combine(data, "project"), scenes = Path.Combine(project, "src", "Scenes");
            Directory.CreateDirectory(scenes);
            // The copy links the real Resources folder instead of copying it, because only the
            // scene files need changing.
            Directory.CreateSymbolicLink(Path.Combine(project, "src", "Resources"), Path.Combine(Application.dataPath, "Resources"));
            foreach (var scene in Directory.GetFiles(Path.Combine(Application.dataPath, "Scenes")))
                File.WriteAllText(Path.Combine(scenes, Path.GetFileName(scene)), File.ReadAllText(scene).Replace("chanel=SELF_DEFINE", "chanel=LOCAL_TEST"));
            // ProjectRoot is a private static property, set so the restart reads the rewritten
            // scenes; the finally block puts null back so later tests see the default root.
            var root = typeof(Application).GetProperty("ProjectRoot", BindingFlags.Static | BindingFlags.NonPublic);
            root.SetValue(null, project);
            try
            {
                // The running player is stopped and static state restored first, so the scene
                // loads fresh from the altered layouts.
                Player.Stop();
                StaticState.Restore();
                Player.Start("LobbyScene", data);
                // On this channel the debug panel holding the host and port fields must not
                // appear.
                Assert.False(Player.Exists("UIRoot/Panel_login/DebugUI"));
                // A fetch that fails asks to retry; the retry fetches from the server.
                Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/MessageBox(Clone)"), 10), "no retry box");
                Assert.Equal("获取配置文件失败，请重试", Scene.Text("UIRoot/MessageBox(Clone)/Text"));
                // Pointing the update host at the fixture's HTTP port before pressing Sure is what
                // lets the retry succeed.
                PlayerPrefs.SetString("UpdateHost", "127.0.0.1:" + f.Server.HttpPort);
                Player.Click("UIRoot/MessageBox(Clone)/Buttons/Sure");
                // m_servers is a private static list; its count is polled to know the server list
                // arrived before the login is pressed.
                var servers = (System.Collections.IList)typeof(AppConfig).GetField("m_servers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.True(Player.WaitUntil(() => servers.Count > 0, 10), "no server list");
                Player.Click("UIRoot/Panel_login/Button_login");
                // The null-conditional is needed because LobbyData may not exist until the login
                // answer arrives.
                Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData?.master != null, 20), "no login answer");
                Assert.Equal(Online.Account(f, "web-config").Id, MLFramework.Lobby.LobbyData.master.id);
            }
            finally { root.SetValue(null, null); }
        }

        [Fact]
        public void TheProfileChangesNicknameAndAvatarOnTheServerAfterTheCodesOwnChecks()
        {
            Online.ReturningPlayer(f, "lobby-edit");
            // Opens the profile panel; the frame lets it build before its labels are read.
            Player.Click("UIRoot/Panel_lobby/MasterInfo/AvatarBG");
            Player.Frame();
            var master = MLFramework.Lobby.LobbyData.master;
            Assert.Equal("ID " + master.id, Scene.Text("UIRoot/Panel_userInfo/Root/UserID"));
            Assert.Equal(master.name, Scene.Text("UIRoot/Panel_userInfo/Root/Nickname"));

            Player.Click("UIRoot/Panel_userInfo/Root/Button_name");
            // The three attempts trace the local checks: an empty name fails as too short, "Ace 7"
            // fails on the space, and only "Ace7" goes on, after which the panel closes and both
            // nickname labels update.
            Player.Type("UIRoot/Panel_nickname/Root/InputField", "");
            Player.Click("UIRoot/Panel_nickname/Root/Button_ok");
            Assert.Equal("The nickname is too short", Scene.LastToast());
            Player.Type("UIRoot/Panel_nickname/Root/InputField", "Ace 7");
            Player.Click("UIRoot/Panel_nickname/Root/Button_ok");
            Assert.Equal("Use letters and digits only", Scene.LastToast());
            Player.Type("UIRoot/Panel_nickname/Root/InputField", "Ace7");
            Player.Click("UIRoot/Panel_nickname/Root/Button_ok");
            Assert.True(Player.WaitUntil(() => !Player.Exists("UIRoot/Panel_nickname"), 5));
            Assert.Equal("Ace7", Scene.Text("UIRoot/Panel_userInfo/Root/Nickname"));
            Assert.Equal("Ace7", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));

            Player.Click("UIRoot/Panel_userInfo/Root/Button_icon");
            // Picking the first generated avatar entry is expected to set icon "2"; the wait
            // covers the server round trip.
            Player.Click("UIRoot/Panel_avatar/List/Image(Clone)");
            Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData.master.icon == "2", 5));
            Assert.Equal("2", Scene.Sprite("UIRoot/Panel_userInfo/Root/AvatarBG/Avatar"));

            // Logging in again reads the account back from the server, showing that both changes
            // were stored there and not only in the client.
            Online.ReturningPlayer(f, "lobby-edit");
            Assert.Equal("Ace7", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
            Assert.Equal("2", MLFramework.Lobby.LobbyData.master.icon);
        }

        [Fact]
        public void AServerThatGoesAwayIsNoticedWithoutASendAndTheLobbyRetriesThenShowsTheErrorBox()
        {
            // A private fixture, since stopping the shared server would break the other tests;
            // Dispose in finally releases it even when an assertion fails.
            var gone = new ServerFixture();
            try
            {
                Online.ReturningPlayer(gone, "lobby-gone");
                gone.Server.Stop();
                // Nothing is sent after the stop, so this log line can only come from the client
                // noticing the closed socket by itself.
                Assert.True(Player.WaitUntil(() => Player.Log.Exists(l => l.Contains("尝试自动重连")), 5), "the closed connection went unnoticed");
                // Up to 30 seconds for the automatic retries to run out before the error box
                // appears.
                Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/MessageBox(Clone)"), 30));
                Assert.Equal("Can't reach the server. Check the network and try again.", Scene.Text("UIRoot/MessageBox(Clone)/Text"));
            }
            finally { gone.Dispose(); }
        }

        [Fact]
        public void PausedDeliveryKeepsTheServersAnswersUntilItResumes()
        {
            Online.ReturningPlayer(f, "lobby-pause");
            // With handling paused, both requests still go out, but their answers must not be
            // applied yet.
            MLFramework.GetInstance().PauseMessageHandle();
            MLFramework.Lobby.ReqChangeNickname("Paused1");
            MLFramework.Lobby.ReqModifyIcon("5");
            // Two seconds is ample for a local answer to arrive, so an unchanged name shows that
            // the answer was held.
            Player.Wait(2);
            Assert.NotEqual("Paused1", MLFramework.Lobby.LobbyData.master.name);
            MLFramework.GetInstance().ResumeMessageHandle();
            // The wait is on the icon, the later of the two requests; the name is then checked to
            // show that both held answers were applied on resume and that the lobby label
            // followed.
            Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData.master.icon == "5", 2));
            Assert.Equal("Paused1", MLFramework.Lobby.LobbyData.master.name);
            Assert.Equal("Paused1", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
        }
    }
}
