using System;
using System.Collections.Generic;

namespace CyveNex
{
	/// <summary>
	/// Singleton that ticks every connected NET and runs the pending connect checks through
	/// TickArray.
	/// </summary>
	public class NETManager 
	{
		public Action TickArray;
		
		List<NET> m_allNet = new List<NET>();

		public NETManager(){
			
		}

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
            // The count is taken once, before the loop, and Close does not change the list.
            for(int i = m_allNet.Count, ii = 0; ii < i; ii++)
			{
				if (m_allNet[ii] != null)
				{
					m_allNet[ii].Close();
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
			// Disconnected entries are set to null rather than removed, so indexes stay stable
			// during the loop; the slots stay in the list.
			for(int i = m_allNet.Count, ii = 0; ii < i; ii++)
			{
				if (m_allNet[ii] != null)
				{
					if (m_allNet[ii].m_bConnect == true)
					{
						m_allNet[ii].Tick();
					}
					else
					{
						m_allNet[ii] = null;
					}
				}			
			}

			// TickArray runs after the socket ticks, so a connection that finishes this tick is
			// first ticked on the next one.
			if (TickArray != null)
			{
				TickArray();
			}
		}
		
		public void DisconnectAll()
		{
			for(int i = m_allNet.Count, ii = 0; ii < i; ii++)
			{
				if (m_allNet[ii] != null)
				{
					m_allNet[ii].Disconnect();
				}
			}
			
			m_allNet.Clear();
		}	
		
		/// <summary>
		/// Adds each NET at most once, compared by reference.
		/// </summary>
		public void AddNetCell(NET net)
		{
			if (net != null)          
			{
				bool find = false;
				for(int i = m_allNet.Count, ii = 0; ii < i; ii++)
				{
					if (m_allNet[ii] == net)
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
