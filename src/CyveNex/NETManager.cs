/*
 * A lazily created singleton that drives the registered NET connections. NET instances add
 * themselves through AddNetCell once connected. Tick calls NET.Tick on each connected entry, sets
 * disconnected entries to null, and then invokes TickArray, which NET uses to poll pending
 * connects. Destroy closes all entries and clears the singleton.
 */
using System;
using System.Collections.Generic;

namespace CyveNex
{
	public class NETManager 
	{
		/// <summary>
		/// NET subscribes CheckConnectOp here while a connect is pending. It runs after the
		/// per-connection ticks.
		/// </summary>
		public Action TickArray;
		
		List<NET> m_allNet = new List<NET>();

		public NETManager(){
			
		}

		/// <summary>
		/// Created on first access. Destroy resets it, so the next access builds a fresh manager.
		/// </summary>
		static NETManager m_instance = null;
		public static NETManager instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new NETManager();
				}
				return m_instance;
			}
		}

		public void Destroy()
		{
            for(int count = m_allNet.Count, i = 0; i < count; i++)
			{
				if (m_allNet[i] != null)
				{
					m_allNet[i].Close();
				}
			}

			m_allNet.Clear();

			if ( m_instance == this )
			{
				m_instance = null;			
			}
		}	
		
		public void Tick()               
		{
			for(int count = m_allNet.Count, i = 0; i < count; i++)
			{
				if (m_allNet[i] != null)
				{
					if (m_allNet[i].m_bConnect == true)
					{
						m_allNet[i].Tick();
					}
					else
					{
						// The entry is nulled in place rather than removed, so the index loop
						// stays valid. Null slots remain until Destroy or DisconnectAll clears the
						// list.
						m_allNet[i] = null;
					}
				}			
			}

			if (TickArray != null)
			{
				TickArray();
			}
		}
		
		public void DisconnectAll()
		{
			for(int count = m_allNet.Count, i = 0; i < count; i++)
			{
				if (m_allNet[i] != null)
				{
					m_allNet[i].Disconnect();
				}
			}
			
			m_allNet.Clear();
		}	
		
		public void AddNetCell(NET net)
		{
			if (net != null)          
			{
				bool find = false;
				for(int count = m_allNet.Count, i = 0; i < count; i++)
				{
					if (m_allNet[i] == net)
					{
						find = true;
						break;
					}
				}

				if (find == false)
				{
					m_allNet.Add(net);                                
				}
			}
		}
	}
}
