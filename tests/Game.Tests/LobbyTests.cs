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
        public void TheProfileChangesNicknameAndAvatarOnTheServerAfterTheCodesOwnChecks()
        {
            Online.ReturningPlayer(f, "lobby-edit");
            Player.Click("UIRoot/Panel_lobby/MasterInfo/AvatarBG");
            Player.Frame();
            var master = MLFramework.Lobby.LobbyData.master;
            Assert.Equal("ID " + master.id, Scene.Text("UIRoot/Panel_userInfo/Root/UserID"));
            Assert.Equal(master.name, Scene.Text("UIRoot/Panel_userInfo/Root/Nickname"));

            Player.Click("UIRoot/Panel_userInfo/Root/Button_name");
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
            Player.Click("UIRoot/Panel_avatar/List/Image(Clone)");
            Assert.True(Player.WaitUntil(() => MLFramework.Lobby.LobbyData.master.icon == "2", 5));
            Assert.Equal("2", Scene.Sprite("UIRoot/Panel_userInfo/Root/AvatarBG/Avatar"));

            Online.ReturningPlayer(f, "lobby-edit");
            Assert.Equal("Ace7", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
            Assert.Equal("2", MLFramework.Lobby.LobbyData.master.icon);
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
