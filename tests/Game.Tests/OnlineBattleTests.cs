/*
 * Plays one online battle from the lobby to the award, against a server shared by the class. The
 * test cancels a first search, then searches again until six players are listed, and enters the
 * Battle scene. Each turn it taps a highlighted jump tile, preferring one that holds a skill, and
 * after a skill move it taps the first living enemy. Once the result panel appears, it checks that
 * the lobby gold matches the award.
 */
using System.Collections.Generic;
using System.Linq;
using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The server runs at speed 8, so the fixture's Pace is 1/8 and the client's timers keep up
    /// with the server's.
    /// </summary>
    public class FastServerFixture : ServerFixture { public FastServerFixture() : base(8) { } }

    public class OnlineBattleTests : IClassFixture<FastServerFixture>
    {
        readonly FastServerFixture f;
        public OnlineBattleTests(FastServerFixture f) { this.f = f; }

        static readonly TileTool Board = new TileTool();
        /// <summary>
        /// Outside the Battle scene no "Battle" object exists, so this yields null rather than
        /// throwing.
        /// </summary>
        static BattleMgn Mgn { get { return GameObject.Find("Battle")?.GetComponent<BattleMgn>(); } }
        static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
        /// <summary>
        /// Converts a world point through the main camera into screen pixels for the tap.
        /// </summary>
        static void Tap(Vector3 world) { var p = Camera.main.WorldToScreenPoint(world); Player.Tap(p.x, p.y); }
        /// <summary>
        /// The active "tileJump" children are the tiles the player may move to, mapped to tile
        /// coordinates. The list is empty when no Tiles object exists or none is shown, which the
        /// loop reads as "not our turn".
        /// </summary>
        static List<Vector2Int> JumpTiles()
        {
            var tiles = GameObject.Find("Tiles");
            return tiles == null ? new List<Vector2Int>() : tiles.GetComponentsInChildren<Transform>()
                .Where(t => t.name.StartsWith("tileJump") && t.gameObject.activeInHierarchy).Select(t => Board.GetTileBy3D(t.position)).ToList();
        }
        static Vector2Int MasterTile { get { return Mgn.GetMaster().GetComponent<PlayerController>().TilePos; } }

        [Fact]
        public void ABattleRunsFromTheSearchThroughRoundsToTheAwardCountedInTheLobby()
        {
            Online.InLobby(f, "fighter");
            Player.Click("UIRoot/Panel_lobby/Button_battle");
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_enroll/Panel_wait/Button_cancel"), 5));
            Player.Click("UIRoot/Panel_enroll/Panel_wait/Button_cancel");
            Assert.True(Player.WaitUntil(() => !Player.Exists("UIRoot/Panel_enroll"), 5));
            // Four seconds after cancelling, no battle has started and the lobby scene is still
            // active.
            Player.Wait(4);
            Assert.Equal("LobbyScene", ActiveScene);

            Player.Wait(3);                                                    // the battle button is back after its 3 s guard
            Player.Click("UIRoot/Panel_lobby/Button_battle");
            // Index [5] is the sixth player entry; the player's own entry comes first, named
            // "Guest" plus the lobby id.
            Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/Panel_enroll/Panel_result/Panel_players/player(Clone)[5]"), 20));
            Assert.Equal("Guest" + MLFramework.Lobby.LobbyData.master.id, Scene.Text("UIRoot/Panel_enroll/Panel_result/Panel_players/player(Clone)[0]/Nickname"));
            Assert.True(Player.WaitUntil(() => ActiveScene == "Battle" && Mgn != null, 20));

            int moves = 0, aimed = 0;
            // Each pass waits up to 60 s for our turn, a result, or the reqResult prompt, which
            // must be clicked before the result appears.
            while (!Player.Exists("UIRoot/result"))
            {
                Assert.True(Player.WaitUntil(() => JumpTiles().Count > 0 || Player.Exists("UIRoot/result") || Player.Exists("UIRoot/reqResult"), 60), "no turn");
                if (Player.Exists("UIRoot/reqResult")) { Player.Click("UIRoot/reqResult"); Assert.True(Player.WaitUntil(() => Player.Exists("UIRoot/result"), 20)); break; }
                if (Player.Exists("UIRoot/result")) break;
                var from = MasterTile;
                var skills = Mgn.GetComponent<SkillIconMgn>();
                var choices = JumpTiles().Where(t => t != from).ToList();
                var target = choices.FirstOrDefault(t => skills.GetSkillIDByTile(t) > 0);
                // A default (0,0) answer is read as "no skill tile", and the first other tile is
                // taken instead.
                if (target == default(Vector2Int)) target = choices.First();
                Tap(Board.GetTileCenterPos(target.x, target.y));
                moves++;
                int spell = skills.GetSkillIDByTile(target);
                if (spell > 0)
                {
                    // Enemies are the living PlayerControllers under Hero other than the player's
                    // own; the tap lands 0.75 above the enemy's position.
                    var enemies = GameObject.Find("Hero").GetComponentsInChildren<PlayerController>().Where(p => p.gameObject != Mgn.GetMaster() && !p.IsDead()).ToList();
                    if (enemies.Count > 0) { Tap(enemies[0].transform.position + new Vector3(0, 0.75f, 0)); aimed++; }
                }
                // The highlighted tiles disappear once the move is taken, which marks the end of
                // the turn.
                Assert.True(Player.WaitUntil(() => JumpTiles().Count == 0, 30));
                // A living player who moved must end on the target or next to it: a diagonal
                // neighbour is about 1.41 away, inside 1.5.
                if (!Mgn.GetMaster().GetComponent<PlayerController>().IsDead() && MasterTile != from)
                    Assert.True(MasterTile == target || Vector2Int.Distance(MasterTile, target) <= 1.5f, "moved to " + MasterTile + " not " + target);
            }
            Assert.True(moves > 1);
            Assert.True(aimed > 0);
            Assert.True(Player.Exists("UIRoot/game/hero"));
            Player.Wait(3);
            // The award is shown with a leading '+', so "+50" parses as 50.
            int gold = int.Parse(Scene.Text("UIRoot/result/goldcircie/Text_gold").TrimStart('+'));
            Assert.True(gold > 0);
            Player.Click(Player.Exists("UIRoot/result/btnVictory") ? "UIRoot/result/btnVictory" : "UIRoot/result/btnFailure");
            Assert.True(Player.WaitUntil(() => ActiveScene == "LobbyScene" && Player.Exists("UIRoot/Panel_lobby"), 30));
            Player.Wait(4);
            // The expected lobby total is 800 plus twice the shown award; for example, +50 gives
            // 900.
            Assert.Equal((800 + 2 * gold).ToString(), Scene.Text("UIRoot/Panel_lobby/Gold"));
            Assert.NotEqual("0/30", Scene.Text("UIRoot/Panel_lobby/TreasureBox/Progress"));
        }
    }
}
