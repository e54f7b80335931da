using System;
using MainLogic;
using StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game server stand-in on a free port of this machine, shared by a test class.</summary>
    public class ServerFixture : IDisposable
    {
        public readonly GameServer.Server Server;
        /// <summary>Real time runs at the server's speed, so the client's timers and the server's agree.</summary>
        public readonly double Pace;
        public ServerFixture() : this(4) { }
        protected ServerFixture(double speed)
        {
            Pace = 1 / speed;
            Server = new GameServer.Server(0, speed, 0);
            Server.Start();
        }
        public void Dispose() { Player.Stop(); Server.Stop(); }
    }

    /// <summary>Logging in from the login screen as a player does.</summary>
    static class Online
    {
        /// <summary>Test setup: the server's account for a key (its state, as a database fixture would seed it).</summary>
        public static GameServer.Account Account(ServerFixture f, string key)
        {
            var accounts = (System.Collections.Generic.Dictionary<string, GameServer.Account>)typeof(GameServer.Server)
                .GetField("accounts", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f.Server);
            return accounts[key];
        }

        const string Debug = "UIRoot/Panel_login/DebugUI";

        public static void Login(ServerFixture f, string key)
        {
            Player.Type(Debug + "/InputField_loginKey", key);
            Player.Type(Debug + "/InputField_serverHost", "127.0.0.1");
            Player.Type(Debug + "/InputField_serverPort", f.Server.Port.ToString());
            Player.Click("UIRoot/Panel_login/Button_login");
            Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData?.master != null, 20), "no login answer");
        }

        /// <summary>A player whose practice is done, in the lobby: the tutorial's last request made once, then a login.</summary>
        public static void ReturningPlayer(ServerFixture f, string key)
        {
            Scene.Start("LobbyScene", f.Pace);
            Login(f, key);
            if (!MLFramework.Lobby.LobbyData.master.isPractiseDone)
            {
                MLFramework.Lobby.ReqFinishNewbieTask();
                Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData.master.isPractiseDone, 10));
                Scene.Start("LobbyScene", f.Pace);
                Login(f, key);
            }
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_lobby"), 10), "no lobby");
        }

        /// <summary>In the lobby with the day's pop-ups (the notice, then the check-in) closed.</summary>
        public static void InLobby(ServerFixture f, string key)
        {
            ReturningPlayer(f, key);
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_notice"), 5));
            Player.Click("UIRoot/Panel_notice/Close");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_checkin"), 5));
            Player.Click("UIRoot/Panel_checkin/HomeReturn/Button_return");
        }
    }
}
