using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial a new player gets: BattleGuide plays the battle offline while NewBieGuideController walks the steps of
    /// NewBieGuideConfig, then the forced nickname, the task's end on the server and the lobby. And the step rules on the
    /// guide UI alone, where GuideTest answers the guide's calls.
    /// </summary>
    public class GuideTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture f;
        public GuideTests(ServerFixture f) { this.f = f; }

        const string Guide = "UIRoot/NewBieGuide";
        static readonly TileTool Board = new TileTool();
        static BattleMgn Mgn { get { return GameObject.Find("Battle").GetComponent<BattleMgn>(); } }
        static PlayerController Hero(int userID) { return Mgn.GetPlayerByUserID(userID).GetComponent<PlayerController>(); }
        static string Tip { get { return Player.Exists(Guide + "/GuideTips") ? Scene.Text(Guide + "/GuideTips/Text") : null; } }
        static bool Typing { get { return Player.Find(Guide + "/GuideTips").GetComponent<GuideTips>().IsPlaying(); } }

        static void Tap(Vector3 world) { var p = Camera.main.WorldToScreenPoint(world); Player.Tap(p.x, p.y); }
        static void TapTile(int x, int y) { Tap(Board.GetTileCenterPos(x, y)); }
        static void TapHero(int userID) { Tap(Mgn.GetPlayerByUserID(userID).transform.position + new Vector3(0, 0.75f, 0)); }
        /// <summary>A tap on the guide's panel, above the board.</summary>
        static void TapPanel() { Player.Tap(640, 680); }

        /// <summary>Runs until the tip that starts so is typed out.</summary>
        static void WaitTip(string start)
        {
            Assert.True(Player.WaitUntil(() => Tip != null && Tip.StartsWith(start) && !Typing, 30), "no tip " + start + "; shows " + Tip);
        }

        [Fact]
        public void ANewPlayerFollowsTheTutorialNamesTheHeroAndLandsInTheLobby()
        {
            Scene.Start("LobbyScene", f.Pace);
            Online.Login(f, "guide-new");
            Assert.False(MLFramework.Lobby.LobbyData.master.isPractiseDone);
            Assert.True(Player.WaitUntil(() => Tip != null, 20), "no tutorial");
            Assert.True(Typing);
            TapPanel();
            TapPanel();

            // 1. The fireball: a tap on the panel or on another tile is ignored; the named tile jumps there and casts.
            WaitTip("点击这个位置");
            TapPanel();
            TapTile(4, 1);
            Player.Wait(2);
            Assert.StartsWith("点击这个位置", Tip);
            TapTile(3, 2);
            WaitTip("火球可以自动瞄准");
            Assert.Equal(new Vector2Int(3, 2), Board.GetTileBy3D(Hero(0).transform.position));
            TapPanel();

            // 2. Another fireball, aimed at the other enemy: a tap on the first one is ignored.
            WaitTip("效果不错");
            Assert.Equal(750, Hero(1).GetHP());
            TapTile(2, 3);
            WaitTip("点击另一个敌人");
            TapHero(1);
            Player.Wait(2);
            Assert.StartsWith("点击另一个敌人", Tip);
            TapHero(2);

            // 3. The shield, then the enemies' casts.
            WaitTip("小心敌人的反击");
            Assert.Equal(750, Hero(2).GetHP());
            TapTile(4, 2);
            WaitTip("多亏我们");
            Assert.Equal(755, Hero(0).GetHP());
            Assert.Equal(550, Hero(1).GetHP());
            TapPanel();
            WaitTip("预先判断");
            TapPanel();

            // 4. The fire marks and the area spell aimed where the enemies will land.
            WaitTip("每受到伤害");
            Assert.True(Player.Exists(Guide + "/BuffBorder"));
            TapPanel();
            WaitTip("火之印记爆发");
            TapTile(5, 2);
            WaitTip("这是一个范围技能");
            TapTile(9, 2);

            // 5. The black hole, the collision and the last blow.
            WaitTip("小心禁区");
            Assert.Equal(new[] { 555, 50, 250 }, new[] { Hero(0).GetHP(), Hero(1).GetHP(), Hero(2).GetHP() });
            TapPanel();
            WaitTip("是时候给他们最后一击");
            TapTile(7, 3);
            WaitTip("跳到同一位置上");
            TapPanel();
            WaitTip("胜利，英雄");
            Assert.True(Hero(1).IsDead() && Hero(2).IsDead() && !Hero(0).IsDead());
            TapPanel();

            // The forced nickname: an empty one is refused, a good one goes to the lobby.
            const string Nick = Guide + "/Panel_nickname";
            Assert.True(Player.WaitUntil(() => Player.Exists(Nick), 10), "no nickname");
            Assert.False(Player.Exists(Nick + "/HomeReturn"));
            Player.Type(Nick + "/Root/InputField", "");
            Player.Click(Nick + "/Root/Button_ok");
            Assert.Equal("昵称太短", Scene.LastToast());
            Player.Type(Nick + "/Root/InputField", "Rookie7");
            Player.Click(Nick + "/Root/Button_ok");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_lobby") && !Player.Exists("UIRoot/Panel_login"), 20), "no lobby");
            Assert.Equal("Rookie7", Scene.Text("UIRoot/Panel_lobby/MasterInfo/Nickname"));
            Assert.True(Online.Account(f, "guide-new").PractiseDone);
            Assert.DoesNotContain(Player.Log, l => l.StartsWith("[Exception]"));

            // The first match is a new one, not a return to a running battle: the room shows before the battle loads.
            Player.Click("UIRoot/Panel_lobby/Button_battle");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_enroll/Panel_result/Panel_players"), 20), "no room");
            Assert.False(Player.Exists("UIRoot/Panel_loading(Clone)"));

            // Logging in again goes straight to the lobby.
            Scene.Start("LobbyScene", f.Pace);
            Online.Login(f, "guide-new");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_lobby") && !Player.Exists("UIRoot/Panel_login"), 10), "no lobby");
            Assert.Null(GameObject.Find("Battle"));
        }

        [Fact]
        public void EachStepGoesOnWithItsOwnInput()
        {
            Scene.Start("GuideTest");
            Assert.Equal("场景准备中", Scene.LastToast());
            Player.Wait(2.9f);
            Assert.Null(Tip);

            // A tip without a target: a tap while it types shows it whole, the next tap goes on.
            Player.Wait(0.2f);
            Assert.True(Typing);
            TapPanel();
            Assert.False(Typing);
            Assert.Equal("欢迎来到矩阵英雄的世界，你唯一的目的是击败其他人，生存到最后。", Tip);
            TapPanel();

            // A tip with a target waits for the behaviour's answer, not for taps.
            Assert.True(Typing);
            Player.Wait(3);
            TapPanel();
            Assert.StartsWith("点击这个位置", Tip);
            Player.Click("UIRoot/MessageBox(Clone)/Buttons/Sure");

            // A timed step (the heroes' jump, 2 s) goes on by itself; a tap meanwhile changes nothing.
            Assert.Null(Tip);
            Assert.Equal("英雄跳跃", Scene.LastToast());
            TapPanel();
            Player.Wait(1.5f);
            Assert.Null(Tip);
            Player.Wait(0.5f);
            Assert.True(Typing);
            WaitTip("火球可以自动瞄准");
        }
    }
}
