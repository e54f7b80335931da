/*
 * Base class for lobby UI that subscribes through the lobby's event bus and records every
 * subscription, so OnDestroy can unsubscribe them all when the object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyEventUI : MonoBehaviour
{
    List<KeyValuePair<string, Action<object>>> m_eventListeners    = new List<KeyValuePair<string, Action<object>>> ();

    public void ListenEvent (string eventName, Action<object> listener)
    {
        MainLogic.MLFramework.Lobby.ListenEvent (eventName, listener);
        m_eventListeners.Add (new KeyValuePair<string, Action<object>> (eventName, listener));
    }

    public void RemoveEvent (string eventName, Action<object> listener)
    {
        MainLogic.MLFramework.Lobby.RemoveEvent (eventName, listener);

        foreach (var pair in m_eventListeners)
        {
            if (pair.Key == eventName && pair.Value == listener)
            {
                // The break is needed because removing inside foreach would make the next
                // iteration throw; only the first matching record is removed.
                m_eventListeners.Remove (pair);
                break;
            }
        }
    }

    public void DispatchEvent(string eventName, object obj = null)
    {
        MainLogic.MLFramework.Lobby.DispatchEvent(eventName, obj);
    }

    protected void OnDestroy ()
    {
        foreach (var pair in m_eventListeners)
        {
            MainLogic.MLFramework.Lobby.RemoveEvent (pair.Key, pair.Value);
        }
    }
}
