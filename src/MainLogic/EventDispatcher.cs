/*
 * Maps event names to multicast Action<object> delegates, so several listeners can share one name
 * and DispatchEvent calls each of them, in the order they were added, with the same payload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MainLogic
{
	public class EventDispatcher
	{
		/// <summary>
		/// A name can stay here as a key with a null delegate after its last listener is removed.
		/// </summary>
		private Dictionary<string, Action<object>> m_eventDictionary = new Dictionary<string, Action<object>>();

		public void AddListener(string eventName, Action<object> listener)
		{
			// Adding the same listener twice makes it run twice for each dispatch.
			if (!m_eventDictionary.ContainsKey(eventName))
			{
				Action<object> callbacks = null;
				callbacks += listener;
				m_eventDictionary[eventName] = callbacks;
			}
			else 
			{
				Action<object> callbacks = m_eventDictionary[eventName];
				callbacks += listener;
				m_eventDictionary[eventName] = callbacks;
			}
		}

		public void RemoveListener(string eventName, Action<object> listener)
		{
			if (m_eventDictionary.ContainsKey(eventName))
			{
				Action<object> callbacks = m_eventDictionary[eventName];
				callbacks -= listener;
				m_eventDictionary[eventName] = callbacks;
			}
		}

		public void RemoveListeners(string eventName)
		{
			m_eventDictionary.Remove (eventName);
		}

		/// <summary>
		/// Names that were never registered, and entries emptied by RemoveListener, are ignored.
		/// </summary>
		public void DispatchEvent(string eventName, object data = null)
		{
			if (m_eventDictionary.ContainsKey(eventName))
			{
				Action<object> callbacks = m_eventDictionary[eventName];
				if (callbacks != null) callbacks(data);
			}
		}

		public void ClearAllListrners()
		{
			m_eventDictionary.Clear();
		}
	}
}
