/*
 * Holds the lobby-side client state: the logged-in player's Master record, the system and urgent
 * notices, and the check-in day count. Each On... method forwards server data into the matching
 * object.
 */
using UnityEngine;
using System;
using LanguageConfig;


namespace MainLogic
{
	/// <summary>
	/// 大厅的数据
	/// </summary>
	public class LobbyData 
	{		
		private Master m_master;

		// 系统公告/远程公告
		private SystemNoticeData m_systemNotice;
		
		//紧急公告
		public UrgentNoticeData m_urgentNotice;
		
	
		public int m_curCheckinDays;

		public DateTime? startCountTime;

        public Master master 
		{
			get
			{
				return m_master;
			}
		}

		public int UID
		{
			get
			{
				// Returns 0 before the first login, so callers can read the id without a null
				// check.
				if (m_master == null)
				{
					return 0;
				}
				return m_master.id;
			}
		}

		public SystemNoticeData systemNotice
		{
			get
			{
				// Created on first read, unlike urgentNotice, which stays null until an urgent
				// notice arrives.
				if (m_systemNotice == null) 
				{
					m_systemNotice = new SystemNoticeData ();
				}
				return m_systemNotice;
			}
		}

		public UrgentNoticeData urgentNotice
		{
			get
			{
				return m_urgentNotice;
			}
		}
		
		public void OnLoginSuccess(USER_LOGIN_ACK data)
		{
			// Reused across logins and only created for the first one.
			if (m_master == null) {
				m_master = new Master ();
			}
			m_master.OnUserLogin(data);
		}
		
		public void OnSystemNoticeData(SYSTEM_NOTICE_DATA data)
		{
			if (m_systemNotice == null) 
			{
				m_systemNotice = new SystemNoticeData ();
			}
			m_systemNotice.OnNoticeReceived(data);
		}

		public void OnUrgentNoticeData(URGENT_NOTICE_DATA data)
		{
			if (m_urgentNotice == null) 
			{
				m_urgentNotice = new UrgentNoticeData ();
			}
			m_urgentNotice.OnNoticeReceived (data);
		}


		/// <summary>
		/// These three forward to m_master and need OnLoginSuccess to have run first.
		/// </summary>
		public void OnNickNameChanged (string name)
		{
			m_master.OnUserNickNameChanged(name);
		}

		public void OnIconChanged (string icon)
		{
			m_master.OnUserIconChanged(icon);
		}

		public void OnMedalChanged(int medal)
		{
			m_master.OnUserMedalChanged (medal);
		}

		public void SetCheckinDays (int day)
		{
			m_curCheckinDays = day;
		}

		public int GetCheckinDays ()
		{
			return m_curCheckinDays;
		}
		
	}
}
