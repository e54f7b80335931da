/*
 * Tests that drive the battle scene and check it through the objects the scene builds. Tests that
 * need a fresh player call StartWithNoAccount first, because the lobby's account and room live on
 * a shared MLFramework instance. Receive feeds packets into the same message path the network
 * uses. Tap and TapTile turn board positions into screen taps, and Markers reads back which tiles
 * carry a given prefab's clones, so results can be compared with sets made by Square. The last
 * test calls TileTool directly and pins down the coordinates the other tests rely on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyveNex;
using MainLogic;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The battle scene: the debug battle a player with no account gets, the player's turn and the aiming that the
    /// spell on the chosen tile asks for, the turn strip of a room, and the tile maths they rest on.
    /// </summary>
    public class BattleTests
    {
        /// <summary>
        /// Used only for coordinate maths, so one instance serves every test.
        /// </summary>
        static readonly TileTool Board = new TileTool();
        /// <summary>
        /// Found again on each use, so it always refers to the Battle object of whichever scene is
        /// loaded now.
        /// </summary>
        static BattleMgn Mgn { get { return GameObject.Find("Battle").GetComponent<BattleMgn>(); } }
        static PlayerController Hero(int userID) { return Mgn.GetPlayerByUserID(userID).GetComponent<PlayerController>(); }
        static bool Aimed(int userID) { return Mgn.GetPlayerByUserID(userID).GetComponent<HighlightingSystem.Highlighter>().constant; }
        static Vector2Int Ghost { get { return Board.GetTileBy3D(Mgn.playerTransparent.transform.position); } }

        /// <summary>A new player: no account and no room left over from an earlier test's login.</summary>
        static void StartWithNoAccount()
        {
            var lobby = MLFramework.Lobby;
            // Private fields are cleared by reflection so that neither the account nor the room of
            // an earlier login is seen.
            typeof(LobbyData).GetField("m_master", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lobby.LobbyData, null);
            typeof(MLLobby).GetField("m_roomInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lobby, null);
            lobby.Need2Battle = false;
            Scene.Start("Battle");
            // A fixed Unity random seed makes the debug battle play out the same way on every run.
            UnityEngine.Random.InitState(7);
        }

        /// <summary>A packet from the server, as NetSys hands it to the game.</summary>
        static void Receive(uint code, IProtoObject body = null)
        {
            var pack = new PACK(code);
            // The body is written into the packet's buffer before it is processed; with a null
            // body only the code is sent.
            if (body != null) { body.Dump(pack.bodyBuf); pack.bodyBuf.gSize = 0; }
            MLFramework.GetInstance().Message.ProcessNetMessage(pack);
        }
        static PointPosition At(int x, int y) { return new PointPosition { X = x, Y = y }; }

        static void Tap(Vector3 world) { var p = Camera.main.WorldToScreenPoint(world); Player.Tap(p.x, p.y); }
        static void TapTile(int x, int y) { Tap(Board.GetTileCenterPos(x, y)); }
        /// <summary>
        /// The tap is aimed 0.75 units above the hero's position rather than at its tile.
        /// </summary>
        static void TapHero(int userID) { Tap(Mgn.GetPlayerByUserID(userID).transform.position + new Vector3(0, 0.75f, 0)); }
        /// <summary>
        /// Each clone gives the tile under it; the set merges duplicates, so only which tiles are
        /// marked is compared.
        /// </summary>
        static HashSet<Vector2Int> Markers(string prefab)
        {
            return new HashSet<Vector2Int>(GameObject.Find("Tiles").GetComponentsInChildren<Transform>()
                .Where(t => t.name == prefab + "(Clone)").Select(t => Board.GetTileBy3D(t.position)));
        }
        /// <summary>
        /// Both ends are included: Square(0, 0, 3, 2) holds 4 × 3 = 12 tiles.
        /// </summary>
        static HashSet<Vector2Int> Square(int x0, int y0, int x1, int y1)
        {
            var set = new HashSet<Vector2Int>();
            for (int x = x0; x <= x1; x++) for (int y = y0; y <= y1; y++) set.Add(new Vector2Int(x, y));
            return set;
        }

        [Fact]
        public void DebugBattleRunsUntilOneHeroIsLeft()
        {
            StartWithNoAccount();
            for (int i = 0; i < 6; i++)
            {
                // Hero i stands on tile (2i+1, 0), so the six heroes sit on tiles 1, 3, 5, 7, 9
                // and 11 of row 0.
                Assert.Equal(Board.GetTileCenterPos(2 * i + 1, 0), Mgn.players[i].transform.position);
                Assert.Equal(1000, Hero(i).GetHP());
            }
            Assert.True(Player.Exists("UIRoot/game/heads/headLife(Clone)/lifegreen"));
            // The aiming ghost's head panel shows nothing: one life count for each of the six heroes.
            Assert.Equal(6, Player.Find("UIRoot/game/heads").GetComponentsInChildren<Transform>().Count(t => t.name == "text_life"));

            Player.Click("UIRoot/debug/btn_begin");
            Player.Execute("key DownArrow");                                   // the hero list's test key, with fewer than six heroes listed
            var attackers = new HashSet<int>();
            bool Over() { return Player.Exists("UIRoot/winText") || Player.Exists("UIRoot/loseText"); }
            // Steps one frame at a time until a win or lose text appears or Player.Time reaches
            // 600, noting every active hero seen aimed at.
            while (!Over() && Player.Time < 600)
            {
                Player.Frame();
                attackers.UnionWith(Enumerable.Range(0, 6).Where(i => Mgn.GetPlayerByUserID(i).activeSelf && Aimed(i)));
            }

            Assert.True(Over());
            // Every one of the six heroes was aimed at, at least once.
            Assert.Equal(6, attackers.Count);
            var alive = Enumerable.Range(0, 6).Where(i => !Hero(i).IsDead()).ToList();
            Assert.Single(alive);
            // The lose text shows exactly when the survivor is not hero 0.
            Assert.Equal(alive[0] != 0, Player.Exists("UIRoot/loseText"));
            Assert.DoesNotContain(Player.Log, l => l.StartsWith("[Exception]"));
        }

        [Fact]
        public void PlayerTurnPicksATileWithinTwoOfTheHero()
        {
            StartWithNoAccount();
            Player.Click("UIRoot/debug/btn_turn");
            Player.Wait(1.2f);
            // Hero 0 is on (1, 0) with a range of two: x runs from -1 to 3 and y from -2 to 2, and
            // cut to the board this leaves x 0..3 and y 0..2.
            Assert.Equal(Square(0, 0, 3, 2), Markers("tileJump"));

            TapTile(3, 1);
            Assert.Equal(new Vector2Int(3, 1), Ghost);
            Assert.Equal(new[] { new Vector2Int(3, 1) }, Markers("tileSelect"));
            TapTile(9, 5);
            // A tap out of range clamps on each axis: from (1, 0), x 9 becomes 1+2 = 3 and y 5
            // becomes 0+2 = 2.
            Assert.Equal(new Vector2Int(3, 2), Ghost);
            TapTile(0, 0);
            Assert.Equal(new Vector2Int(0, 0), Ghost);
        }

        [Fact]
        public void AimingFollowsTheScopeOfTheSpellOnTheChosenTile()
        {
            StartWithNoAccount();
            var round = new ROUND_DATA { nRound = 1 };
            round.RandomSkillList.Add(new SkillPosInfo { pos = At(2, 1), skillID = 10001 });
            round.RandomSkillList.Add(new SkillPosInfo { pos = At(3, 0), skillID = 10006 });
            round.RandomSkillList.Add(new SkillPosInfo { pos = At(0, 1), skillID = 10004 });
            round.RandomSkillList.Add(new SkillPosInfo { pos = At(1, 2), skillID = 10003 });
            // Puts the four spells on their tiles, so landing on one of those tiles picks its
            // spell for the aiming below.
            Mgn.GetComponent<SkillIconMgn>().SetSkillIcons(round, false);
            Player.Click("UIRoot/debug/btn_turn");
            Player.Wait(1.2f);

            // Scope 1: the nearest other hero is aimed at; a tap on another hero moves the aim.
            TapTile(2, 1);
            Assert.True(Aimed(1));
            Assert.True(Player.Exists("UIRoot/aim"));
            TapHero(2);
            Assert.True(Aimed(2));
            Assert.False(Aimed(1));

            // Scope 3: a 3x3 zone around the landing tile, then around the tapped tile.
            Player.Click("UIRoot/debug/btn_turn");
            TapTile(3, 0);
            // A zone centred on (3, 0) would cover rows -1..1; it is moved onto the board whole as
            // rows 0..2, not cut down.
            Assert.Equal(Square(2, 0, 4, 2), Markers("tileZone"));
            TapTile(7, 4);
            Assert.Equal(Square(6, 3, 8, 5), Markers("tileZone"));
            // Moving the zone leaves the landing tile where it was.
            Assert.Equal(new Vector2Int(3, 0), Ghost);

            // Scope 2: a 2x2 zone whose corner is the tile the tap falls in, kept on the board.
            Player.Click("UIRoot/debug/btn_turn");
            TapTile(0, 1);
            // The tap lands a quarter tile off the centre of (5, 4) and still falls in that tile,
            // so the zone's corner is (5, 4).
            Tap(Board.GetTileCenterPos(5, 4) + new Vector3(-0.25f, 0, -0.25f));
            Assert.Equal(Square(5, 4, 6, 5), Markers("tileZone"));
            Tap(Board.GetTileCenterPos(12, 6) + new Vector3(-0.25f, 0, -0.25f));
            // A 2 × 2 zone cornered on (12, 6) would leave the board, so it becomes (11, 5)..(12,
            // 6).
            Assert.Equal(Square(11, 5, 12, 6), Markers("tileZone"));

            // Scope 10: one of four directions from the landing tile, by the larger side of the tap.
            Player.Click("UIRoot/debug/btn_turn");
            TapTile(1, 2);
            var arrow = Mgn.arrowObj.transform;
            Assert.True(arrow.gameObject.activeSelf);
            TapTile(4, 3);
            // From (1, 2), a tap on (4, 3) is 3 tiles off in x and 1 in y, so the arrow points
            // along x and sits half a unit from the landing tile's centre.
            Assert.Equal(Board.GetTileCenterPos(1, 2).x - 0.5f, arrow.position.x, 2);
            TapTile(2, 6);
            // A tap on (2, 6) is 1 tile off in x and 4 in y, so the arrow turns to the z side.
            Assert.Equal(Board.GetTileCenterPos(1, 2).z - 0.5f, arrow.position.z, 2);
            // This scope shows only the arrow, and no zone markers are left from the earlier
            // spell.
            Assert.Empty(Markers("tileZone"));
        }

        [Fact]
        public void TurnStripOrdersHeroesBySpeedThenDoneThenDead()
        {
            StartWithNoAccount();
            // By speed the order is 102 (130), 101 (110), 100 (90), 103 (70), which is the first
            // strip expected below.
            int[] ids = { 100, 101, 102, 103 }, speeds = { 90, 110, 130, 70 };
            // The local user is 101, the hero that gets the self marker.
            Receive((uint)EPROTOCOL.LC_LOGIN_ACK_P, new USER_LOGIN_ACK { userID = 101, bPractise = true, userName = "me", sIcon = "1", nDefaultHeroId = 2 });
            Receive((uint)EPROTOCOL.GC_MATCH_ENTER_ROOM_P, new MATCH_ENTER_ROOM { nRoomID = 7, chairID = 1 });
            var room = new MATCH_ROOM_USER_DATA_BRO();
            for (int i = 0; i < 4; i++)
                room.dataList.Add(new MATCH_USER_DATA { userID = ids[i], nHeroId = i + 1, sIcon = "1", nickName = "p" + ids[i], chairID = (byte)i, bLineStatus = true });
            Receive((uint)EPROTOCOL.GC_MATCH_ENTER_ROOM_BROADCAST_P, room);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
            Player.Wait(0.5f);

            // Builds a round with each hero on (2+3i, 3); heroes listed in deadIDs get 0 HP, the
            // rest 1000.
            ROUND_DATA Round(int n, params int[] deadIDs)
            {
                var data = new ROUND_DATA { nRound = n };
                for (int i = 0; i < 4; i++)
                    data.heroList.Add(new USER_GAME_DATA { nUserID = ids[i], stPos = At(2 + 3 * i, 3), nHpUpLimit = 1000, nCurHp = deadIDs.Contains(ids[i]) ? 0 : 1000, nStrength = 100, nSpeed = speeds[i] });
                return data;
            }
            // Hero names are read left to right by anchored x, with the five-character "hero_"
            // prefix cut off.
            string[] Strip()
            {
                return GameObject.Find("UIRoot/game/hero").GetComponentsInChildren<RectTransform>()
                    .Where(t => t.name.StartsWith("hero_")).OrderBy(t => t.anchoredPosition.x).Select(t => t.name.Substring(5)).ToArray();
            }

            Receive((uint)EPROTOCOL.GC_ROUND_DATA, Round(1));
            Player.Wait(0.5f);
            Assert.Equal(new[] { "102", "101", "100", "103" }, Strip());
            // The first and fastest hero in the strip carries the select marker.
            Assert.True(Player.Exists("UIRoot/game/hero/hero_102/select"));
            Assert.True(Player.Exists("UIRoot/game/hero/hero_101/self"));

            // 101 casts: the heroes before it have had their turn and go to the end.
            Receive((uint)EPROTOCOL.GC_USER_FIRESKILL_END, new USER_FIRESKILL_END { nUserID = 101 });
            Player.Wait(1f);
            Assert.Equal(new[] { "101", "100", "103", "102" }, Strip());

            Receive((uint)EPROTOCOL.GC_HERO_STATE_CHANGE, new HERO_STATE_CHANGE { userID = 100, eStatus = EHeroStatusType.EHeroStatusType_Death });
            Player.Wait(1.5f);
            // A death message takes 100 off the strip without a new round.
            Assert.Equal(new[] { "101", "103", "102" }, Strip());

            Receive((uint)EPROTOCOL.GC_ROUND_DATA, Round(2, 100));
            Player.Wait(1f);
            // In the new round the living heroes are ordered by speed again, and 100 stays off the
            // strip because its HP is 0.
            Assert.Equal(new[] { "102", "101", "103" }, Strip());
            Assert.DoesNotContain(Player.Log, l => l.StartsWith("[Exception]"));
        }

        [Fact]
        public void TileMathsMapsTheBoardAndClampsRanges()
        {
            // One unit per tile, with x and z falling as the tile index rises: x = 6.5 − tileX and
            // z = 3.5 − tileY, so (12, 6) lies at (-5.5, -2.5).
            Assert.Equal(new Vector3(6.5f, 0, 3.5f), Board.GetTileCenterPos(0, 0));
            Assert.Equal(new Vector3(-5.5f, 0, -2.5f), Board.GetTileCenterPos(12, 6));
            // A tile off the board gives the zero vector.
            Assert.Equal(Vector3.zero, Board.GetTileCenterPos(13, 0));
            for (int x = 0; x <= 12; x++)
                for (int y = 0; y <= 6; y++)
                    Assert.Equal(new Vector2Int(x, y), Board.GetTileBy3D(Board.GetTileCenterPos(x, y)));
            // A point beyond the board is clamped: x -9 gives column 12 and z 8 gives row 0.
            Assert.Equal(new Vector2Int(12, 0), Board.GetTileBy3D(new Vector3(-9, 0, 8)));

            // Each axis is held within the range of the origin and on the board: from (1, 1) with
            // range 2, (9, 5) becomes (3, 3) and (-4, 2) becomes (0, 2).
            Assert.Equal(new Vector2Int(3, 3), Board.ClampTile2Range(new Vector2Int(1, 1), new Vector2Int(9, 5), 2));
            Assert.Equal(new Vector2Int(0, 2), Board.ClampTile2Range(new Vector2Int(1, 1), new Vector2Int(-4, 2), 2));
            Assert.Equal(new Vector2Int(5, 4), Board.ClampTile2Range(new Vector2Int(6, 3), new Vector2Int(0, 6), 1));

            Assert.Equal(new Vector2Int(9, 3), Board.ClampTileLeftDown(new Vector2Int(11, 5), 3));
            // For size 3 the result is the centre of the tile one step up from the corner on both
            // axes; for size 2 it is the midpoint of the corner tile and that tile.
            Assert.Equal(Board.GetTileCenterPos(4, 3), Board.GetTileLeftCenterByLeftDown(new Vector2Int(3, 2), 3));
            Assert.Equal((Board.GetTileCenterPos(3, 2) + Board.GetTileCenterPos(4, 3)) / 2, Board.GetTileLeftCenterByLeftDown(new Vector2Int(3, 2), 2));
            // The backup spell for column 3 sits 0.75 units past the centre of row 6 in z.
            Assert.Equal(Board.GetTileCenterPos(3, 6) + new Vector3(0, 0, -0.75f), Board.GetBackUpSkillCenterPos(3));
        }
    }
}
