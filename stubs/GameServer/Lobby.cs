// Stand-in for the game server's lobby: accounts kept in memory per login key, check-in, heroes, profile and treasure boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using MainLogic;

namespace GameServer
{
    /// <summary>One player's state; kept for as long as the server runs.</summary>
    public class Account
    {
        public int Id;
        public string Key, Name, Icon = "1";
        public long Gold;
        public int Medal, Level = 1, Exp, DefaultHero;
        public bool PractiseDone;
        public HashSet<int> Heroes = new HashSet<int>();
        public Dictionary<int, int> AdsViews = new Dictionary<int, int>();
        public int SigninDays;
        public DateTime LastSignin = DateTime.MinValue;
        public int Rounds, Kills, Firsts;
        public int LastBoxGold = -1;          // gold of the last box opened, 0 if it held a hero, -1 once its ad bonus is paid
        public Session Session;
        public Room Room;                     // the battle room, or the search in progress (Room.Searching)
        public int ExpLimit => 100 * Level;
    }

    public partial class Server
    {
        public const int StartGold = 800, BoxMedals = 30;
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        int nextUserId = 10001;

        void Login(Session s, USER_LOGIN_DATA req)
        {
            if (!accounts.TryGetValue(req.loginKey ?? "", out Account a))
            {
                a = new Account { Id = nextUserId++, Key = req.loginKey ?? "", Gold = StartGold };
                a.Name = "Guest" + a.Id;
                foreach (var h in cfg.Heroes.Where(h => h.condition == Unlock.Owned)) a.Heroes.Add(h.id);
                a.DefaultHero = a.Heroes.Min();
                accounts[a.Key] = a;
                Log($"{a.Id} new account for key '{a.Key}'");
            }
            if (s.Account != null && s.Account != a) { LeaveMatch(s.Account); s.Account.Session = null; }
            if (a.Session != null && a.Session != s) a.Session.Account = null;
            LeaveMatch(a);
            s.Account = a;
            a.Session = s;
            Send(a, EPROTOCOL.LC_LOGIN_ACK_P, new USER_LOGIN_ACK
            {
                eResult = ELobbyResult.ELobbyResult_Success, userID = a.Id, glod = a.Gold, bPractise = a.PractiseDone,
                userName = a.Name, sIcon = a.Icon, nDefaultHeroId = a.DefaultHero, nLevel = a.Level, nExperience = a.Exp,
                nMedal = a.Medal, nUpLevelEx = a.ExpLimit,
            });
            Send(a, EPROTOCOL.MC_USER_ROOM_DATA_P, new USER_ROOM_DATA { nRoomID = -1, eChannel = Game_Channel.Game_Channel_Lobby });
            int online = sessions.Count(x => x.Account != null);
            Send(a, EPROTOCOL.LC_SYSTEM_NOTICE_P, new SYSTEM_NOTICE_DATA
            {
                content = $"Welcome, {a.Name}! {online} player(s) online, {accounts.Count} account(s) on this server.",
                nInterval = 0, bAllShow = 0,
            });
        }

        void GoldChanged(Account a, int delta, Gold_Change_Reason why)
        {
            a.Gold += delta;
            Send(a, EPROTOCOL.MC_USER_GAME_GOLD_AWARD_P, new USER_GAME_GOLD_AWARD { userID = a.Id, nGold = a.Gold, nOffGold = delta, eReson = why });
        }

        void MedalChanged(Account a, int delta)
        {
            a.Medal += delta;
            Send(a, EPROTOCOL.MC_USER_GAME_MEDAL_P, new USER_GAME_MEDAL { userID = a.Id, nMedal = a.Medal, nOffMedal = delta });
        }

        void ObtainHero(Account a, int heroId)
        {
            if (!a.Heroes.Add(heroId)) return;
            Send(a, EPROTOCOL.MC_USER_OBTAIN_HERO_P, new User_Obtain_Hero_Data { nHeroId = heroId });
        }

        #region check-in
        /// <summary>Days claimed in the current week of LoginAward (7 days a week); the first week has its own awards (t1/n1).</summary>
        void Week(Account a, out int day, out bool firstWeek)
        {
            int week = cfg.Checkin.Count;
            firstWeek = a.SigninDays < week;
            day = firstWeek ? a.SigninDays : (a.SigninDays - week) % week;
        }

        void SendSigninData(Account a)
        {
            Week(a, out int day, out bool first);
            Send(a, EPROTOCOL.LC_USER_GET_SIGNIN_DATA_ACK_P, new USER_SIGNIN_DATA
            {
                userID = a.Id, cDay = (byte)day, bFirstRound = first, bCurSignIn = a.LastSignin == DateTime.Today,
            });
        }

        /// <summary>Once a day; the day's award comes from LoginAward (t 0: n gold, twice that when doubled by an ad; t 1: hero n).</summary>
        void Signin(Account a, USER_SIGNIN_REQ req)
        {
            if (a.LastSignin == DateTime.Today) { Send(a, EPROTOCOL.MC_USER_SIGNIN_FAILED_P); return; }
            Week(a, out int day, out bool first);
            CheckinDay award = cfg.Checkin[day];
            int type = first ? award.t1 : award.t2, num = first ? award.n1 : award.n2;
            a.LastSignin = DateTime.Today;
            a.SigninDays++;
            if (type == 0)
                GoldChanged(a, req.bDouble ? num * 2 : num,
                    req.bDouble ? Gold_Change_Reason.Gold_Change_Reason_SignInAdvert : Gold_Change_Reason.Gold_Change_Reason_SignIn);
            else
                ObtainHero(a, num);
            foreach (var h in cfg.Heroes.Where(h => h.condition == Unlock.Checkin && a.SigninDays >= h.checkinDays))
                ObtainHero(a, h.id);
            Send(a, EPROTOCOL.MC_USER_SIGNIN_ACK_P);
        }
        #endregion

        #region profile and heroes
        void Statistics(Account a) =>
            Send(a, EPROTOCOL.LC_USER_STATISTICS_DATA_ACK_P, new USER_GAME_STATISTICS { userID = a.Id, nRoundNum = a.Rounds, nKillNum = a.Kills, nFirstNum = a.Firsts });

        /// <summary>Per hero: progress toward its unlock condition and the amount that completes it.</summary>
        void UnlockData(Account a)
        {
            var ack = new USER_HERO_UNLOCK_DATA { userID = a.Id };
            foreach (var h in cfg.Heroes)
            {
                bool own = a.Heroes.Contains(h.id);
                int progress = 0, completion = 0;
                switch (h.condition)
                {
                    case Unlock.Chest: completion = 1; progress = own ? 1 : 0; break;
                    case Unlock.Ads: completion = h.adsTimes; progress = a.AdsViews.TryGetValue(h.id, out int v) ? v : 0; break;
                    case Unlock.Gold: completion = h.costGold; progress = own ? h.costGold : (int)Math.Min(a.Gold, h.costGold); break;
                    case Unlock.Checkin: completion = h.checkinDays; progress = Math.Min(a.SigninDays, h.checkinDays); break;
                }
                ack.heroList.Add(new HERO_UNLOCK_DATA { nHeroID = h.id, nProgress = progress, nCompletion = completion, bUnlock = own });
            }
            Send(a, EPROTOCOL.LC_USER_HERO_UNLOCK_DATA_ACK_P, ack);
        }

        void BuyHero(Account a, User_Buy_Hero_Req req)
        {
            HeroDef h = cfg.Hero(req.nHeroId);
            bool ok = h != null && h.condition == Unlock.Gold && !a.Heroes.Contains(h.id) && a.Gold >= h.costGold;
            if (ok)
            {
                GoldChanged(a, -h.costGold, Gold_Change_Reason.Gold_Change_Reason_BuyHero);
                ObtainHero(a, h.id);
            }
            Send(a, EPROTOCOL.MC_USER_BUY_HERO_ACK_P, new User_Buy_Hero_Ack { nHeroId = req.nHeroId, bSuc = ok });
        }

        void HeroByAds(Account a, User_Gain_Hero_View_Ads req)
        {
            HeroDef h = cfg.Hero(req.nHeroId);
            bool ok = h != null && h.condition == Unlock.Ads && !a.Heroes.Contains(h.id);
            int views = 0;
            if (ok) a.AdsViews[h.id] = views = (a.AdsViews.TryGetValue(h.id, out int v) ? v : 0) + 1;
            Send(a, EPROTOCOL.MC_USER_GAIN_HERO_VIEW_ADS_ACK_P, new User_View_Ads_Ack { nHeroId = req.nHeroId, bSuc = ok });
            if (ok && views >= h.adsTimes) ObtainHero(a, h.id);
        }

        void DefaultHero(Account a, User_Default_Hero_Set req)
        {
            bool ok = a.Heroes.Contains(req.nHeroId);
            if (ok) a.DefaultHero = req.nHeroId;
            Send(a, EPROTOCOL.MC_USER_DEFAULT_HERO_SET_P, new User_Default_Hero_Set_Ack { bSuc = ok, userID = a.Id, nHeroId = a.DefaultHero });
        }

        void Nickname(Account a, User_NickName_Update req)
        {
            string name = (req.strNickName ?? "").Trim();
            bool ok = name.Length > 0;
            if (ok) a.Name = name;
            Send(a, EPROTOCOL.MC_USER_NICKNAME_UPDATE_P, new User_NickName_Update_Ack { bSuc = ok, userID = a.Id, strNickName = a.Name });
        }

        /// <summary>Icons name the avatar sprites pictures/Avatars/1..10.</summary>
        void Icon(Account a, User_Icon_Update req)
        {
            bool ok = int.TryParse(req.strIcon, out int n) && n >= 1 && n <= 10;
            if (ok) a.Icon = req.strIcon;
            Send(a, EPROTOCOL.MC_USER_ICON_UPDATE_P, new User_Icon_Update_Ack { bSuc = ok, userID = a.Id, strIcon = a.Icon });
        }
        #endregion

        #region treasure box
        /// <summary>Costs 30 medals. Holds a hero still locked behind the chest condition (2 in 5), otherwise gold.</summary>
        void OpenBox(Account a)
        {
            var ack = new User_Open_Box_Ack { bSuc = a.Medal >= BoxMedals };
            if (ack.bSuc)
            {
                MedalChanged(a, -BoxMedals);
                var locked = cfg.Heroes.Where(h => h.condition == Unlock.Chest && !a.Heroes.Contains(h.id)).ToList();
                if (locked.Count > 0 && rng.Next(5) < 2)
                {
                    int hero = locked[rng.Next(locked.Count)].id;
                    ObtainHero(a, hero);
                    a.LastBoxGold = 0;
                    ack.award.Add(new SignInAward { type = Box_Award_Type.Box_Award_Type_Hero, num = hero });
                }
                else
                {
                    int gold = 50 + 10 * a.Level + rng.Next(51);
                    GoldChanged(a, gold, Gold_Change_Reason.Gold_Change_Reason_Box);
                    a.LastBoxGold = gold;
                    ack.award.Add(new SignInAward { type = Box_Award_Type.Box_Award_Type_Gold, num = gold });
                }
            }
            ack.nMedal = a.Medal;
            Send(a, EPROTOCOL.MC_USER_OPEN_BOX_ACK_P, ack);
        }

        /// <summary>The ad on the box result pays the box's gold again (100 after a hero box), once per box.</summary>
        void BoxAdsAward(Account a)
        {
            int bonus = a.LastBoxGold < 0 ? 0 : a.LastBoxGold == 0 ? 100 : a.LastBoxGold;
            a.LastBoxGold = -1;
            GoldChanged(a, bonus, Gold_Change_Reason.Gold_Change_Reason_BoxAdvert);
        }
        #endregion
    }
}
