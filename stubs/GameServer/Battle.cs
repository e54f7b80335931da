// Stand-in for the game server's match and battle: a room with the player and bots, rounds on a 13x7 board, spell casts from the spell config, awards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MainLogic;

namespace GameServer
{
    public class Buff { public int Id, Rounds, Value; public Fighter Source; }

    /// <summary>A hero in a room: the player's or a bot's.</summary>
    public class Fighter
    {
        public int Id, HeroId, Chair, Level;
        public string Name, Icon;
        public bool Bot;
        public int X, Y, Hp, HpMax, Strength, Speed, Element, ElementNum;
        public bool Invisible, Bumped;
        public float Reduce;                             // share of damage taken away by shields
        public Dictionary<int, Buff> Buffs = new Dictionary<int, Buff>();
        public int Kills, Damage, DeathSeq;              // DeathSeq: order of death, 0 while alive
        public int MoveX, MoveY, TargetHero = -1, TargetX, TargetY;
        public bool HasTargetPos;
        public bool Alive => Hp > 0;
    }

    public class Room
    {
        public int Id, Round, Deaths;
        public bool Training, Searching, Finished, Closed, AcceptMoves, AdsStarted, AdsDoubled;
        public Account Owner;
        public Fighter Me;
        public List<Fighter> Fighters = new List<Fighter>();
        public int[,] Board = new int[Server.W, Server.H + 1];    // spell id per tile, 0 = none; row H is the reserve row
        public List<int> AllSkills = new List<int>(), UseSkills = new List<int>();
        public USER_AWARD_DATA Award;
        public bool Stopped => Finished || Closed;
    }

    public partial class Server
    {
        public const int W = 13, H = 7, RoomSize = 6, MoveRange = 2, SearchMs = 3000, BattleSkills = 6;
        public const int BuffBurn = 1, BuffInvisible = 3, BuffShield = 2007;
        static readonly string[] BotNames = { "Ash", "Bree", "Cole", "Dana", "Eli", "Faye", "Gus", "Hana", "Ivo", "Juno" };
        static readonly int[][] Spawns = { new[] { 1, 1 }, new[] { 6, 1 }, new[] { 11, 1 }, new[] { 1, 5 }, new[] { 6, 5 }, new[] { 11, 5 } };
        readonly List<Room> rooms = new List<Room>();
        int nextRoomId = 1;

        #region match and room
        void Enroll(Account a, bool training)
        {
            if (a.Room != null) { Send(a, EPROTOCOL.MC_MATCH_START_MATCH_FAILED_P); return; }
            var r = new Room { Id = nextRoomId++, Owner = a, Training = training, Searching = !training };
            a.Room = r;
            rooms.Add(r);
            if (training) { OpenRoom(r); return; }
            Send(a, EPROTOCOL.GC_MATCH_ENROLL_DATA_P, new Match_Enroll_Data { cCurPlayerNum = 1, cAllPlayerNum = RoomSize });
            _ = Search(r);
        }

        async Task Search(Room r)
        {
            try { await Stage(SearchMs); } catch (TaskCanceledException) { return; }
            lock (gate)
            {
                if (r.Closed || !r.Searching) return;
                r.Searching = false;
                OpenRoom(r);
            }
        }

        void CancelEnroll(Account a)
        {
            bool ok = a.Room != null && a.Room.Searching;
            if (ok) EndRoom(a.Room);
            Send(a, EPROTOCOL.GC_MATCH_CANCEL_ENROLL_ACK_P, new Match_Cancel_Enroll_Result { bResult = ok });
        }

        void LeaveRoom(Account a)
        {
            if (a.Room != null && !a.Room.Searching) EndRoom(a.Room);
            Send(a, EPROTOCOL.GC_MATCH_LEAVE_ROOM_ACK_P);
        }

        /// <summary>A dropped link or a new login ends the search or the battle.</summary>
        void LeaveMatch(Account a)
        {
            if (a.Room != null) EndRoom(a.Room);
        }

        void EndRoom(Room r)
        {
            r.Closed = true;
            rooms.Remove(r);
            if (r.Owner.Room == r) r.Owner.Room = null;
        }

        /// <summary>Seats the player and bots, then sends enter-room, the roster (player included) and the stage data.</summary>
        void OpenRoom(Room r)
        {
            Account a = r.Owner;
            var chairs = Enumerable.Range(0, RoomSize).OrderBy(_ => rng.Next()).ToList();
            var spawns = Spawns.OrderBy(_ => rng.Next()).ToList();
            var names = BotNames.OrderBy(_ => rng.Next()).ToList();
            for (int i = 0; i < RoomSize; i++)
            {
                bool bot = i > 0;
                HeroDef h = bot ? cfg.Heroes[rng.Next(cfg.Heroes.Count)] : cfg.Hero(a.DefaultHero) ?? cfg.Heroes[0];
                var f = new Fighter
                {
                    Id = bot ? i : a.Id, Bot = bot, HeroId = h.id, Chair = chairs[i], Level = a.Level,
                    Name = bot ? names[i] : a.Name, Icon = bot ? (1 + rng.Next(10)).ToString() : a.Icon,
                    X = spawns[i][0], Y = spawns[i][1], Hp = h.hp, HpMax = h.hp, Strength = h.power, Speed = h.speed,
                };
                r.Fighters.Add(f);
            }
            r.Me = r.Fighters[0];
            r.AllSkills = cfg.Spells.Keys.OrderBy(id => id).ToList();
            r.UseSkills = r.AllSkills.OrderBy(_ => rng.Next()).Take(BattleSkills).ToList();

            Send(a, EPROTOCOL.GC_MATCH_ENTER_ROOM_P, new MATCH_ENTER_ROOM { nRoomID = r.Id, chairID = (byte)r.Me.Chair });
            var bro = new MATCH_ROOM_USER_DATA_BRO();
            foreach (var f in r.Fighters)
                bro.dataList.Add(new MATCH_USER_DATA { userID = f.Id, nHeroId = f.HeroId, sIcon = f.Icon, nickName = f.Name, nLevel = f.Level, chairID = (byte)f.Chair, bLineStatus = true });
            Send(a, EPROTOCOL.GC_MATCH_ENTER_ROOM_BROADCAST_P, bro);
            var stage = new SCENE_READY_STAGE_DATA { nSceneID = r.Training ? 0 : 1, allSkillList = r.AllSkills, UseSkillList = r.UseSkills };
            foreach (var f in r.Fighters) stage.heroPosList[f.Id] = new PointPosition { X = f.X, Y = f.Y };
            Send(a, EPROTOCOL.GC_SCENE_READY_STAGE_DATA, stage);
            _ = RunBattle(r);
        }
        #endregion

        #region battle loop
        /// <summary>
        /// Ready stage, then rounds: round data and the move window, the moves with their bumps, the black hole (from
        /// round 11), one cast per hero standing on a spell tile (fastest first), then the buffs. Ends when the player's
        /// hero or every bot is dead.
        /// </summary>
        async Task RunBattle(Room r)
        {
            try
            {
                await Stage((int)eTimer_ExpTime.eTimerExp_Ready_Stage);
                while (true)
                {
                    lock (gate) { if (r.Stopped) return; StartRound(r); }
                    await Stage((int)eTimer_ExpTime.eTimerExp_Ready_Move_Stage);
                    bool bumps;
                    lock (gate) { if (r.Stopped) return; bumps = Moves(r); }
                    await Stage((int)(bumps ? eTimer_ExpTime.eTimerExp_Move_Bump_Stage : eTimer_ExpTime.eTimerExp_Move_Stage));
                    bool hole;
                    lock (gate) { if (r.Stopped) return; hole = BlackHole(r); if (CheckEnd(r)) return; }
                    if (hole) await Stage((int)eTimer_ExpTime.eTimerExp_BlackHole_Stage);
                    List<Fighter> order;
                    lock (gate) order = r.Fighters.OrderByDescending(f => f.Speed).ThenBy(f => f.Chair).ToList();
                    foreach (var c in order)
                    {
                        lock (gate)
                        {
                            if (r.Stopped) return;
                            if (!c.Alive || c.Bumped || r.Board[c.X, c.Y] == 0) continue;
                            Cast(r, c);
                            if (CheckEnd(r)) return;
                        }
                        await Stage((int)eTimer_ExpTime.eTimerExp_FloorSkill_Stage);
                    }
                    bool buffs;
                    lock (gate) { if (r.Stopped) return; buffs = TickBuffs(r); if (CheckEnd(r)) return; }
                    if (buffs) await Stage((int)eTimer_ExpTime.eTimerExp_HeroBuffer_Stage);
                }
            }
            catch (TaskCanceledException) { }
        }

        void StartRound(Room r)
        {
            r.Round++;
            if (r.Round == 1)
            {
                for (int x = 0; x < W; x++)
                    for (int y = 0; y < H; y++)
                        if (!r.Fighters.Any(f => f.X == x && f.Y == y) && rng.Next(10) < 3) r.Board[x, y] = RandomSkill(r);
            }
            else
            {
                for (int x = 0; x < W; x++)
                    for (int y = 0; y < H; y++) r.Board[x, y] = r.Board[x, y + 1];
            }
            for (int x = 0; x < W; x++) r.Board[x, H] = rng.Next(10) < 3 ? RandomSkill(r) : 0;
            foreach (var f in r.Fighters)
            {
                f.MoveX = f.X; f.MoveY = f.Y; f.TargetHero = -1; f.HasTargetPos = false; f.Bumped = false;
            }
            r.AcceptMoves = true;

            Send(r.Owner, EPROTOCOL.GC_MAHJ_STARTTIMER, new STARTTIMER
            {
                eEvent = eTimer_GameEvent.eTimerEvent_Ready_Move_Stage, timerSec = Seconds((int)eTimer_ExpTime.eTimerExp_Ready_Move_Stage), chair = (byte)r.Me.Chair,
            });
            Send(r.Owner, EPROTOCOL.GC_ROUND_DATA, RoundData(r));
            Send(r.Owner, EPROTOCOL.GC_CAN_MOVE_DATA, new CAN_MOVE_DATA { moveRange = MoveRange });
        }

        int RandomSkill(Room r) => r.UseSkills[rng.Next(r.UseSkills.Count)];

        /// <summary>Board spells (rows 0-6), the reserve row (13 slots, -1 when empty) and every hero of the room.</summary>
        ROUND_DATA RoundData(Room r)
        {
            var d = new ROUND_DATA { nRound = r.Round };
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    if (r.Board[x, y] != 0) d.RandomSkillList.Add(new SkillPosInfo { pos = new PointPosition { X = x, Y = y }, skillID = r.Board[x, y] });
            for (int x = 0; x < W; x++) d.BackUpSkillList.Add(r.Board[x, H] != 0 ? r.Board[x, H] : -1);
            foreach (var f in r.Fighters)
            {
                var g = new USER_GAME_DATA
                {
                    nUserID = f.Id, stPos = new PointPosition { X = f.X, Y = f.Y }, nHpUpLimit = f.HpMax, nCurHp = f.Hp, nStrength = f.Strength,
                    nSpeed = f.Speed, eEType = (eElementType)f.Element, elementNum = (byte)f.ElementNum, eHeroStatusType = State(f),
                };
                foreach (var b in f.Buffs.Values) g.bufList[b.Id] = b.Rounds;
                d.heroList.Add(g);
            }
            return d;
        }

        static EHeroStatusType State(Fighter f) =>
            !f.Alive ? EHeroStatusType.EHeroStatusType_Death : f.Invisible ? EHeroStatusType.EHeroStatusType_Invisible : EHeroStatusType.EHeroStatusType_Alive;

        void MoveReq(Account a, MOVE_REQ req)
        {
            Room r = a.Room;
            if (r == null || !r.AcceptMoves || !r.Me.Alive) { Log($"{a.Id} move ignored (no move window)"); return; }
            r.Me.MoveX = Math.Clamp(req.pos.X, Math.Max(0, r.Me.X - MoveRange), Math.Min(W - 1, r.Me.X + MoveRange));
            r.Me.MoveY = Math.Clamp(req.pos.Y, Math.Max(0, r.Me.Y - MoveRange), Math.Min(H - 1, r.Me.Y + MoveRange));
        }

        void TargetReq(Account a, SKILL_TARGET_POS req)
        {
            Room r = a.Room;
            if (r == null || !r.AcceptMoves) { Log($"{a.Id} target ignored (no move window)"); return; }
            if (req.bHero) r.Me.TargetHero = req.nHeroID;
            else { r.Me.TargetX = req.pos.X; r.Me.TargetY = req.pos.Y; r.Me.HasTargetPos = true; }
        }

        /// <summary>
        /// Everyone jumps to the chosen tile (the player's last CG_MOVE_REQ, the bots' own pick). Where heroes land on one
        /// tile the strongest keeps it (then the fastest) and the others are knocked to a free neighbouring tile; a knocked
        /// hero casts nothing this round.
        /// </summary>
        bool Moves(Room r)
        {
            r.AcceptMoves = false;
            var alive = r.Fighters.Where(f => f.Alive).ToList();
            foreach (var b in alive.Where(f => f.Bot)) BotChoose(r, b);
            var move = new MOVE_DATA();
            foreach (var f in alive) move.mMovePosList[f.Id] = new PointPosition { X = f.MoveX, Y = f.MoveY };
            var taken = new HashSet<(int, int)>(alive.Select(f => (f.MoveX, f.MoveY)));
            foreach (var group in alive.GroupBy(f => (f.MoveX, f.MoveY)).ToList())
            {
                var ranked = group.OrderByDescending(f => f.Strength).ThenByDescending(f => f.Speed).ThenBy(f => f.Chair).ToList();
                foreach (var f in ranked)
                {
                    (int, int) start = (f.X, f.Y);
                    f.X = f.MoveX; f.Y = f.MoveY;
                    if (f == ranked[0]) continue;
                    var free = Neighbours(f.X, f.Y).Where(t => !taken.Contains(t)).ToList();
                    (f.X, f.Y) = free.Count > 0 ? free[0] : start;
                    taken.Add((f.X, f.Y));
                    f.Bumped = true;
                    move.mBumpMovePosList[f.Id] = new PointPosition { X = f.X, Y = f.Y };
                }
            }
            Send(r.Owner, EPROTOCOL.GC_MOVE_DATA, move);
            return move.mBumpMovePosList.Count > 0;
        }

        static IEnumerable<(int, int)> Neighbours(int x, int y)
        {
            int[][] d = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 }, new[] { 1, 1 }, new[] { -1, 1 }, new[] { 1, -1 }, new[] { -1, -1 } };
            foreach (var v in d)
                if (OnBoard(x + v[0], y + v[1])) yield return (x + v[0], y + v[1]);
        }

        static bool OnBoard(int x, int y) => x >= 0 && x < W && y >= 0 && y < H;

        /// <summary>From round 11 the hole covers rows 0..k and columns 0..k and 12-k..12, k = round - 11 (at most 5), as the client draws it.</summary>
        static bool InHole(Room r, int x, int y)
        {
            if (r.Round < 11) return false;
            int k = Math.Min(5, r.Round - 11);
            return y <= k || x <= k || x >= W - 1 - k;
        }

        /// <summary>A hero left standing in the hole after the moves is swallowed.</summary>
        bool BlackHole(Room r)
        {
            bool any = false;
            foreach (var f in r.Fighters.Where(f => f.Alive && InHole(r, f.X, f.Y)).ToList())
            {
                any = true;
                int lost = f.Hp;
                f.Hp = 0;
                Send(r.Owner, EPROTOCOL.GC_USER_BLACKHOLE, new HERO_HP_CHANGE { userID = f.Id, value = -lost, curHp = 0 });
                Die(r, f, null);
            }
            return any;
        }

        /// <summary>Bots jump to a spell tile in reach outside the hole when there is one, and aim at the nearest enemy.</summary>
        void BotChoose(Room r, Fighter b)
        {
            var tiles = new List<(int x, int y)>();
            for (int x = b.X - MoveRange; x <= b.X + MoveRange; x++)
                for (int y = b.Y - MoveRange; y <= b.Y + MoveRange; y++)
                    if (OnBoard(x, y) && !InHole(r, x, y)) tiles.Add((x, y));
            var spells = tiles.Where(t => r.Board[t.x, t.y] != 0).ToList();
            var pool = spells.Count > 0 ? spells : tiles;
            if (pool.Count == 0) return;
            var pick = pool[rng.Next(pool.Count)];
            b.MoveX = pick.x; b.MoveY = pick.y;
            if (r.Board[pick.x, pick.y] != 0 && cfg.Spells.TryGetValue(r.Board[pick.x, pick.y], out SpellDef sp))
                AimAtNearest(r, b, sp, pick.x, pick.y);
        }

        Fighter Nearest(Room r, Fighter c, int x, int y)
        {
            var enemies = r.Fighters.Where(f => f != c && f.Alive).OrderBy(f => (f.X - x) * (f.X - x) + (f.Y - y) * (f.Y - y)).ToList();
            return enemies.FirstOrDefault(f => !f.Invisible) ?? enemies.FirstOrDefault();
        }

        /// <summary>Aims the way the client sends it: the hero for scope 1, the left-down tile (even widths) or the centre
        /// (odd) for scopes 2-5, the neighbouring tile for scope 10.</summary>
        void AimAtNearest(Room r, Fighter c, SpellDef sp, int x, int y)
        {
            Fighter e = Nearest(r, c, x, y);
            if (e == null) return;
            c.TargetHero = e.Id;
            c.HasTargetPos = true;
            if (sp.scope >= 2 && sp.scope <= 5)
            {
                c.TargetX = sp.scope % 2 == 0 ? e.X - (sp.scope - 1) / 2 : e.X;
                c.TargetY = sp.scope % 2 == 0 ? e.Y - (sp.scope - 1) / 2 : e.Y;
            }
            else
            {
                (int dx, int dy) = Direction(e.X - x, e.Y - y);
                c.TargetX = x + dx; c.TargetY = y + dy;
            }
        }

        static (int, int) Direction(int dx, int dy) =>
            dx == 0 && dy == 0 ? (1, 0) : Math.Abs(dx) >= Math.Abs(dy) ? (Math.Sign(dx), 0) : (0, Math.Sign(dy));
        #endregion

        #region casting
        /// <summary>
        /// The hero casts the spell under it. Damage = power x strength / 100, doubled by an element burst (casting with
        /// 3 marks of the spell's element), less the target's shield share. Enemy spells hit the chosen hero (scope 1),
        /// the enemies in the square (scopes 2-5) or in the line (scope 10); friendly spells act on the caster.
        /// </summary>
        void Cast(Room r, Fighter c)
        {
            int spellId = r.Board[c.X, c.Y];
            r.Board[c.X, c.Y] = 0;
            if (!cfg.Spells.TryGetValue(spellId, out SpellDef sp)) return;
            var exec = new EXEC_SKILL { bSuccess = true, nID = c.Id, nSkillID = spellId, stPos = new PointPosition { X = -1, Y = -1 } };
            var targets = new List<Fighter>();
            bool single = sp.friendly || sp.scope < 2 || (sp.scope > 5 && sp.scope != 10);
            if (sp.friendly) targets.Add(c);
            else if (sp.scope >= 2 && sp.scope <= 5)
            {
                if (!c.HasTargetPos) AimAtNearest(r, c, sp, c.X, c.Y);
                int w = sp.scope;
                int lx = sp.scope % 2 == 0 ? c.TargetX : c.TargetX - w / 2, ly = sp.scope % 2 == 0 ? c.TargetY : c.TargetY - w / 2;
                lx = Math.Clamp(lx, 0, W - w); ly = Math.Clamp(ly, 0, H - w);
                targets.AddRange(r.Fighters.Where(f => f != c && f.Alive && f.X >= lx && f.X < lx + w && f.Y >= ly && f.Y < ly + w));
                exec.stPos = sp.scope % 2 == 0 ? new PointPosition { X = lx, Y = ly } : new PointPosition { X = lx + w / 2, Y = ly + w / 2 };
            }
            else if (sp.scope == 10)
            {
                if (!c.HasTargetPos) AimAtNearest(r, c, sp, c.X, c.Y);
                (int dx, int dy) = Direction(c.TargetX - c.X, c.TargetY - c.Y);
                targets.AddRange(r.Fighters.Where(f => f != c && f.Alive &&
                    (dx != 0 ? f.Y == c.Y && Math.Sign(f.X - c.X) == dx : f.X == c.X && Math.Sign(f.Y - c.Y) == dy)));
                exec.stPos = new PointPosition { X = Math.Clamp(c.X + dx, 0, W - 1), Y = Math.Clamp(c.Y + dy, 0, H - 1) };
            }
            else
            {
                Fighter t = r.Fighters.FirstOrDefault(f => f.Id == c.TargetHero && f != c && f.Alive) ?? Nearest(r, c, c.X, c.Y);
                if (t == null || t.Invisible) exec.bSuccess = false;
                else { targets.Add(t); exec.stPos = new PointPosition { X = t.X, Y = t.Y }; }
            }
            Send(r.Owner, EPROTOCOL.GC_CASTING_SKILLS, exec);
            if (!exec.bSuccess) { Send(r.Owner, EPROTOCOL.GC_USER_FIRESKILL_END, new USER_FIRESKILL_END { nUserID = c.Id }); return; }

            bool burst = sp.element != 0 && c.Element == sp.element && c.ElementNum >= 3;
            var hits = new List<HERO_HP_CHANGE>();
            foreach (var t in targets)
            {
                if (sp.damage > 0)
                    hits.Add(Hit(c, t, (int)Math.Round(sp.damage * c.Strength / 100.0 * (burst ? 2 : 1) * (1 - t.Reduce)), burst));
                if (sp.cure > 0)
                {
                    int heal = Math.Min(sp.cure, t.HpMax - t.Hp);
                    t.Hp += heal;
                    if (heal > 0) hits.Add(new HERO_HP_CHANGE { userID = t.Id, value = heal, curHp = t.Hp });
                }
            }
            if (single) foreach (var h in hits) Send(r.Owner, EPROTOCOL.GC_HERO_HP_CHANGE, h);
            else Send(r.Owner, EPROTOCOL.GC_AOE_COMMON, new AOE_COMMON { damageList = hits });

            var back = new HERO_BACKWARD();
            foreach (var t in targets.Where(t => t.Alive))
            {
                if (sp.defencePercent > 0 && sp.duration > 0) AddBuff(r, t, BuffShield, sp.duration, sp.defencePercent, c);
                if (sp.effect == Effect.Injury && sp.duration > 0 && sp.damage > 0)
                    AddBuff(r, t, BuffBurn, sp.duration, (int)Math.Round(sp.damage * c.Strength / 100.0 / 4), c);
                if (sp.effect == Effect.Stealth && sp.duration > 0) AddBuff(r, t, BuffInvisible, sp.duration, 0, c);
                if (sp.effect == Effect.Back && t != c)
                {
                    (int dx, int dy) = Direction(t.X - c.X, t.Y - c.Y);
                    int nx = t.X + dx, ny = t.Y + dy;
                    if (OnBoard(nx, ny) && !r.Fighters.Any(f => f.Alive && f.X == nx && f.Y == ny))
                    {
                        t.X = nx; t.Y = ny;
                        back.mBackWardList.Add(new HERO_BACKWARDINFO { userID = t.Id, pos = new PointPosition { X = nx, Y = ny } });
                    }
                }
            }
            if (back.mBackWardList.Count > 0) Send(r.Owner, EPROTOCOL.GC_HERO_BACKWARD, back);

            if (sp.element != 0)
            {
                if (burst) SetElement(r, c, 0, 0);
                else SetElement(r, c, sp.element, c.Element == sp.element ? Math.Min(3, c.ElementNum + 1) : 1);
                foreach (var t in targets.Where(t => t != c && t.Alive))
                    SetElement(r, t, sp.element, t.Element == sp.element ? Math.Min(3, t.ElementNum + 1) : 1);
            }
            foreach (var t in targets.Where(t => !t.Alive && t.DeathSeq == 0)) Die(r, t, c);
            Send(r.Owner, EPROTOCOL.GC_USER_FIRESKILL_END, new USER_FIRESKILL_END { nUserID = c.Id });
        }

        HERO_HP_CHANGE Hit(Fighter from, Fighter t, int amount, bool crit)
        {
            int lost = Math.Min(t.Hp, Math.Max(0, amount));
            t.Hp -= lost;
            if (from != null && from != t) from.Damage += lost;
            return new HERO_HP_CHANGE { userID = t.Id, value = -lost, curHp = t.Hp, bDeadliness = crit };
        }

        void SetElement(Room r, Fighter f, int element, int num)
        {
            f.Element = element; f.ElementNum = num;
            Send(r.Owner, EPROTOCOL.GC_ADD_ELEMENT, new HERO_ELEMENT_DATA { userID = f.Id, eEType = (eElementType)element, elementNum = (byte)num });
        }

        /// <summary>Shield (2007): takes value% off the damage taken; burn (1): value damage at each round's end; invisible (3).</summary>
        void AddBuff(Room r, Fighter t, int id, int rounds, int value, Fighter source)
        {
            bool fresh = !t.Buffs.ContainsKey(id);
            if (fresh) t.Buffs[id] = new Buff { Id = id, Value = value };
            Buff b = t.Buffs[id];
            b.Rounds = rounds; b.Source = source;
            if (id == BuffBurn) b.Value = value;
            Send(r.Owner, EPROTOCOL.GC_ADD_BUFFER, new ADD_BUFFER { userID = t.Id, bufferID = id, nNum = rounds });
            if (!fresh) return;
            if (id == BuffShield)
            {
                t.Reduce += value / 100f;
                Send(r.Owner, EPROTOCOL.GC_HERO_DAMAGEREDUCE_CHANGE, new HERO_DAMAGEREDUCE_CHANGE { userID = t.Id, value = value / 100f, fHurtDerateOdds = t.Reduce });
            }
            if (id == BuffInvisible)
            {
                t.Invisible = true;
                Send(r.Owner, EPROTOCOL.GC_HERO_STATE_CHANGE, new HERO_STATE_CHANGE { userID = t.Id, eStatus = EHeroStatusType.EHeroStatusType_Invisible });
            }
        }

        /// <summary>At a round's end burns deal their damage, then every buff loses a round and is taken off at 0.</summary>
        bool TickBuffs(Room r)
        {
            bool any = false;
            foreach (var f in r.Fighters.Where(f => f.Alive))
            {
                foreach (var b in f.Buffs.Values.ToList())
                {
                    any = true;
                    if (b.Id == BuffBurn)
                    {
                        Send(r.Owner, EPROTOCOL.GC_EXEC_BUFFER, new EXEC_BUFFER { nID = f.Id, nBufID = b.Id });
                        Send(r.Owner, EPROTOCOL.GC_HERO_HP_CHANGE, Hit(b.Source, f, (int)Math.Round(b.Value * (1 - f.Reduce)), false));
                        if (!f.Alive) { Die(r, f, b.Source); break; }
                    }
                    if (--b.Rounds > 0) continue;
                    f.Buffs.Remove(b.Id);
                    Send(r.Owner, EPROTOCOL.GC_DEL_BUFFER, new DEL_BUFFER { userID = f.Id, bufferID = b.Id });
                    if (b.Id == BuffShield)
                    {
                        f.Reduce = Math.Max(0, f.Reduce - b.Value / 100f);
                        Send(r.Owner, EPROTOCOL.GC_HERO_DAMAGEREDUCE_CHANGE, new HERO_DAMAGEREDUCE_CHANGE { userID = f.Id, value = -b.Value / 100f, fHurtDerateOdds = f.Reduce });
                    }
                    if (b.Id == BuffInvisible)
                    {
                        f.Invisible = false;
                        Send(r.Owner, EPROTOCOL.GC_HERO_STATE_CHANGE, new HERO_STATE_CHANGE { userID = f.Id, eStatus = EHeroStatusType.EHeroStatusType_Alive });
                    }
                }
            }
            return any;
        }

        void Die(Room r, Fighter f, Fighter killer)
        {
            f.DeathSeq = ++r.Deaths;
            f.Buffs.Clear();
            f.Invisible = false;
            f.Reduce = 0;
            Send(r.Owner, EPROTOCOL.GC_HERO_STATE_CHANGE, new HERO_STATE_CHANGE { userID = f.Id, eStatus = EHeroStatusType.EHeroStatusType_Death });
            if (killer == null || killer == f) return;
            killer.Kills++;
            Send(r.Owner, EPROTOCOL.GC_USER_KILL_BRO, new HERO_KILL_DATA { userID = killer.Id, cKillNum = (byte)killer.Kills, nDeathUser = f.Id });
        }
        #endregion

        #region end of battle
        bool CheckEnd(Room r)
        {
            if (r.Me.Alive && r.Fighters.Any(f => f.Bot && f.Alive)) return false;
            Finish(r);
            return true;
        }

        /// <summary>Rank: 1 + the heroes that outlived the player. Medals for rank, kills and damage; gold and exp likewise.</summary>
        void Finish(Room r)
        {
            r.Finished = true;
            r.AcceptMoves = false;
            Fighter me = r.Me;
            int rank = 1 + r.Fighters.Count(f => f != me && (f.Alive || (me.DeathSeq > 0 && f.DeathSeq > me.DeathSeq)));
            int place = r.Fighters.Count - rank + 1;
            int rankMedal = 2 * place, killMedal = 3 * me.Kills, damageMedal = me.Damage / 200;
            int gold = 20 * place + 10 * me.Kills + me.Damage / 20;
            int exp = 10 * place + 5 * me.Kills + me.Damage / 50;
            Account a = r.Owner;
            a.Exp += exp;
            while (a.Exp >= a.ExpLimit) { a.Exp -= a.ExpLimit; a.Level++; }
            a.Rounds++;
            a.Kills += me.Kills;
            if (rank == 1) a.Firsts++;
            r.Award = new USER_AWARD_DATA
            {
                cRanking = (byte)rank, cKillNum = (byte)me.Kills, nTotalDamage = me.Damage, nGold = gold, nExperience = exp,
                nMedal = rankMedal + killMedal + damageMedal, nLevel = a.Level, nCurExp = a.Exp, nExpLimit = a.ExpLimit,
                vMedalList = new List<int> { rankMedal, killMedal, damageMedal },
            };
            Log($"{a.Id} battle {r.Id} over after round {r.Round}: rank {rank}, kills {me.Kills}, damage {me.Damage}");
            Send(a, EPROTOCOL.GC_HERO_AWARD_DATA, r.Award);
            GoldChanged(a, gold, Gold_Change_Reason.Gold_Change_Reason_Fight);
            MedalChanged(a, r.Award.nMedal);
        }

        void AwardReq(Account a)
        {
            if (a.Room?.Award != null) Send(a, EPROTOCOL.GC_HERO_AWARD_DATA, a.Room.Award);
            else Log($"{a.Id} no award yet");
        }

        /// <summary>An ad watched on the result pays the battle's gold a second time (once).</summary>
        void AdsFinished(Account a)
        {
            Room r = a.Room;
            if (r?.Award == null || !r.AdsStarted || r.AdsDoubled) { Log($"{a.Id} ads finish ignored"); return; }
            r.AdsDoubled = true;
            int gold = r.Award.nGold;
            r.Award.nGold = 2 * gold;
            GoldChanged(a, gold, Gold_Change_Reason.Gold_Change_Reason_FightAdvert);
        }

        /// <summary>Standing now: living heroes first, then the later deaths; damage breaks ties.</summary>
        void RoundRank(Account a)
        {
            var rank = new GAME_ROUND_RANK();
            Room r = a.Room;
            if (r != null && !r.Searching)
            {
                var order = r.Fighters.OrderByDescending(f => f.Alive).ThenByDescending(f => f.DeathSeq).ThenByDescending(f => f.Damage).ToList();
                for (int i = 0; i < order.Count; i++)
                {
                    Fighter f = order[i];
                    rank.vList.Add(new USER_ROUND_RANK_DATA
                    {
                        userID = f.Id, userName = f.Name, sIcon = f.Icon, nHeroID = f.HeroId, nHpUp = f.HpMax, nCurHp = f.Hp,
                        nTotalDamage = f.Damage, cKillNum = (byte)f.Kills, cRanking = (byte)(i + 1),
                    });
                }
            }
            Send(a, EPROTOCOL.GC_HERO_ROUND_RANK_DATA, rank);
        }
        #endregion
    }
}
