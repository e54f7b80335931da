/*
 * Holds the local user's account data, extending UserInfo with experience, match statistics,
 * medals and a practice flag. The login acknowledgement fills most fields at once, statistics
 * arrive separately, and the remaining methods apply single-field updates. No change notification
 * is raised, so readers must pull the current values.
 */
using System;
using CyveNex;

namespace MainLogic
{
    public class Master : UserInfo
    {
        protected bool m_isPractiseDone;
        protected int m_exp;
        protected int m_round;
        protected int m_kill;
        protected int m_mvp;
        protected int m_medal;
        /// <summary>
        /// Stays at 1 until login or an experience update sets it.
        /// </summary>
        protected int m_maxExp = 1;

        public Master()
        {
        }

        public bool isPractiseDone { get { return m_isPractiseDone; } set { m_isPractiseDone = value; } }

        public int exp { get { return m_exp; } }
        public int maxExp { get { return m_maxExp; } }
        public int round { get { return m_round; } }
        public int kill { get { return m_kill; } }
        public int mvp { get { return m_mvp; } }
        public int medal { get { return m_medal; } }

        public void OnUserLogin(USER_LOGIN_ACK data)
        {
            m_id = data.userID;
            // The login gold value is cast to int here, while OnUserGoldChanged stores a long
            // directly.
            m_gold = ((int)data.glod);
            m_isPractiseDone = data.bPractise;
            m_name = data.userName;
            m_icon = data.sIcon;
            m_medal = data.nMedal;
            // An empty icon falls back to "1". A null icon would throw at Equals.
            if (m_icon.Equals(string.Empty))
            {
                m_icon = "1";
            }
            m_level = data.nLevel;
            m_exp = data.nExperience;
            m_maxExp = data.nUpLevelEx;
            m_defaultHeroID = data.nDefaultHeroId;
        }

        public void OnStatisticsData(USER_GAME_STATISTICS data)
        {
            m_kill = data.nKillNum;
            // nFirstNum is stored as the MVP count.
            m_mvp = data.nFirstNum;
            m_round = data.nRoundNum;
        }

        public void OnUserNickNameChanged(string name)
        {
            m_name = name;
        }

        public void OnUserIconChanged(string icon)
        {
            m_icon = icon;
        }

        public void OnUserMedalChanged(int medal)
        {
            m_medal = medal;
        }

        public void OnUserGoldChanged(long gold)
        {
            m_gold = gold;
        }

        public void OnUserExpChanged(int exp, int level, int MaxExp)
        {
            m_exp = exp;
            m_level = level;
            m_maxExp = MaxExp;
        }
    }
}
