/*
 * Describes a player in a chair. It can be built from a bare chair number, from an existing
 * UserInfo or from match data. Each constructor copies the identity fields its source has and
 * substitutes icon "1" for an empty icon. Every player gets its own HeroAttribute. Online defaults
 * to true unless match data sets it.
 */
using System;
using CyveNex;

namespace MainLogic
{
    public class PlayerInfo : UserInfo
    {
        protected int m_chairID;
        protected bool m_online = true;
        HeroAttribute m_hreoAttribute = new HeroAttribute();

        public PlayerInfo(int chairID)
        {
            m_chairID = chairID;
        }

        /// <summary>
        /// Copies gold too, which the match-data constructor leaves unset.
        /// </summary>
        public PlayerInfo(int chairID, UserInfo userInfo)
        {
            m_chairID = chairID;
            m_id = userInfo.id;
            m_gold = userInfo.gold;
            m_name = userInfo.name;
            m_icon = userInfo.icon;
            m_level = userInfo.level;
            // Equals on a null icon would throw here.
            if (m_icon.Equals(string.Empty))
            {
                m_icon = "1";
            }
            m_defaultHeroID = userInfo.defaultHeroID;
        }

        public PlayerInfo(MATCH_USER_DATA data)
        {
            m_chairID = data.chairID;
            m_id = data.userID;
            m_name = data.nickName;
            m_icon = data.sIcon;
            m_level = data.nLevel;
            if (m_icon.Equals(string.Empty))
            {
                m_icon = "1";
            }
            m_online = data.bLineStatus;
            m_defaultHeroID = data.nHeroId;
        }
        
        public int chairID { get { return m_chairID; } }
        public bool online { get { return m_online; } }
        public HeroAttribute HeroAttribute { get { return m_hreoAttribute; } }
    }
}
