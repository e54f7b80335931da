/*
 * Holds one match room: its ID, its players keyed by chair number, the battle spell list and the
 * stage data. MLLobby creates it on entering a room, fills it from broadcasts and drops it on
 * leave or dissolve. Lookups by user ID scan every seat, because the dictionary is keyed by chair.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MainLogic
{
    public class RoomInfo
    {
        int m_id;
        public List<int> battleSpellList = new List<int>();
        Dictionary<int, PlayerInfo> m_playersByChair;
        public SCENE_READY_STAGE_DATA stageData;
        public RoomInfo( int roomID )
        {
            m_playersByChair = new Dictionary<int, PlayerInfo>();
            m_id = roomID;
        }

        public int id
        {
            get { return m_id; }
        }
        /// <summary>
        /// Builds a new list on each call, so changing the result does not change the room.
        /// </summary>
        public List<PlayerInfo> playerList
        {
            get
            {
                List<PlayerInfo> list = new List<PlayerInfo>();
                foreach (KeyValuePair<int, PlayerInfo> kvp in m_playersByChair)
                {
                    list.Add( kvp.Value );
                }
                return list;
            }
        }
        public int playerListCount
        {
            get { return m_playersByChair.Count; }
        }
        public PlayerInfo GetPlayerByChairID( int chairID )
        {
            // Uses the indexer, so a chair with no player throws KeyNotFoundException instead of
            // returning null.
            return m_playersByChair[chairID];
        }
        public PlayerInfo GetPlayerByUserID( int userID )
        {
            foreach (KeyValuePair<int, PlayerInfo> kvp in m_playersByChair)
            {
                PlayerInfo p = kvp.Value;
                if (p.id == userID)
                {
                    return p;
                }
            }
            return null;
        }
        public void RemovePlayerByChairID( int chairID )
        {
            m_playersByChair.Remove( chairID );
        }
        public void RemovePlayerByUserID( int userID )
        {
            foreach (KeyValuePair<int, PlayerInfo> kvp in m_playersByChair)
            {
                PlayerInfo p = kvp.Value;
                if (p.id == userID)
                {
                    // The break is required: changing the dictionary while still enumerating it
                    // would throw on the next step.
                    m_playersByChair.Remove( kvp.Key );
                    break;
                }
            }
        }
        public void AddPlayer( PlayerInfo player )
        {
            // A duplicate chair only logs a warning; the new player then replaces the old one at
            // that chair.
            if (m_playersByChair.ContainsKey( player.chairID ))
            {
                Debug.LogWarning( "重复添加相同椅子号的玩家" );
            }
            m_playersByChair[player.chairID] = player;
        }

        /// <summary>
        /// Clears and refills the existing list instead of replacing it, so code holding
        /// battleSpellList sees the new contents.
        /// </summary>
        public void SetBattbleSpell( List<int> list ) {
            battleSpellList.Clear();
            battleSpellList.AddRange( list );
        }
    }
}
