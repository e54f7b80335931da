using MainLogic;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class LobbyTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture f;
        public LobbyTests(ServerFixture f) { this.f = f; }

        [Fact]
        public void AReturningPlayerLogsIntoTheLobbyWithTheAccountFromTheServer()
        {
            Online.ReturningPlayer(f, "lobby-login");
            var master = MLFramework.Lobby.LobbyData.master;
            Assert.Equal(master.name, Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
            Assert.Equal("L" + master.level, Scene.Text("UIRoot/Panel_lobby/MasterInfo/Level"));
            Assert.Equal(master.gold.ToString(), Scene.Text("UIRoot/Panel_lobby/Gold"));
            Assert.Equal("0/30", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Progress"));
            Assert.False(Player.Exists("UIRoot/Panel_login"));
        }
    
        [Fact]
        public void PausedDeliveryKeepsTheServersAnswersUntilItResumes()
        {
            Online.ReturningPlayer(f, "lobby-pause");
            MLFramework.GetInstance().PauseMessageHandle();
            MLFramework.Lobby.ReqChangeNickname("Paused1");
            MLFramework.Lobby.ReqModifyIcon("5");
            Player.Wait(2);
            Assert.NotEqual("Paused1", MLFramework.Lobby.LobbyData.master.name);
            MLFramework.GetInstance().ResumeMessageHandle();
            Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData.master.icon == "5", 2));
            Assert.Equal("Paused1", MLFramework.Lobby.LobbyData.master.name);
            Assert.Equal("Paused1", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
        }
    }
}
