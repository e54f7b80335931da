/*
 * Top-level switch for the lobby's panels, which are the direct children of this object. Start
 * shows the login panel or the home panel depending on the server connection, then registers the
 * event handlers. Each frame, while no child except Panel_lobby is active, Update shows at most
 * one queued panel and asks the lobby layer to check awards. Login and room replies decide between
 * returning home and going to practice.
 */
using System.Collections.Generic;
using MainLogic;
using UnityEngine;

public class UIRoot : LobbyEventUI
{
    private MLLobby m_lobby;
    private List<Layer> m_waitingLayers;

    public enum Layer
    {
        SystemNotice,
        CheckIn
    }

    void Start()
    {
        Random.InitState(System.DateTime.Now.Second);
        m_lobby = MLFramework.Lobby;
        // The queue is created before ListenEvent registers AddShowLayerQuest, so queued requests
        // always have a list to land in.
        m_waitingLayers = new List<Layer>();
        MLGame game = MLFramework.Game;
        HideAllLayers();
        if (!m_lobby.IsConnectedServer())
        {
            var loginpanel = transform.Find("Panel_login");
            loginpanel.gameObject.SetActive(true);
        }
        else
        {
            ShowHome();
        }

        ListenEvent();
    }

    void Update()
    {
        // Stays true when every child other than Panel_lobby is inactive, including when the lobby
        // itself is inactive.
        bool onlyLobbyOpen = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            if (child.gameObject.activeSelf && !child.gameObject.name.Equals("Panel_lobby"))
            {
                onlyLobbyOpen = false;
                break;
            }
        }

        if (onlyLobbyOpen)
        {
            CheckWaitingList();
            transform.Find("Panel_lobby").GetComponent<LobbyLayer>().CheckAwards();
        }
    }

    private void ListenEvent()
    {
        ListenEvent("LC_LOGIN_ACK_P", OnLoginResult);
        ListenEvent("MC_USER_ROOM_DATA_P", OnRoomData);

        ListenEvent(EventName.SHOW_HOME, (data) => { ShowHome(); });
        ListenEvent(EventName.ADD_SHOW_LAYER_QUEST, AddShowLayerQuest);
    }

    private void HideAllLayers()
    {
        for (var i = 0; i < this.transform.childCount; i++)
        {
            var t = this.transform.GetChild(i);
            if (t != null)
                t.gameObject.SetActive(false);
        }
    }

    public void ShowHome()
    {
        HideAllLayers();
        var lobbyPanel = transform.Find("Panel_lobby");
        lobbyPanel.gameObject.SetActive(true);

        lobbyPanel.GetComponent<LobbyLayer>().RefreshMasterInfo();
    }

    private void OnLoginResult(object data)
    {
        if (!m_lobby.LobbyData.master.isPractiseDone)
        {
            SceneLoader.LoadScene("Battle");
        }
    }

    private void OnRoomData(object data)
    {
        // The payload is a bool telling whether practice is needed. False with practice done shows
        // home, true only sets the lobby's Need2Battle flag, and false with practice not done
        // changes nothing.
        bool need2Practise = (bool)data;
        if (need2Practise == false && m_lobby.LobbyData.master.isPractiseDone)
        {
            ShowHome();
        }
        else if (need2Practise)
        {
            MLFramework.Lobby.Need2Battle = true;
        }
    }

    private void AddShowLayerQuest(object obj)
    {
        var layer = (Layer)obj;
        m_waitingLayers.Add(layer);
    }

    /// <summary>
    /// Requests are served first in, first out, one per call: the matching show event is dispatched
    /// and the head is removed.
    /// </summary>
    private void CheckWaitingList()
    {
        if (m_waitingLayers.Count > 0)
        {
            switch (m_waitingLayers[0])
            {
                case Layer.SystemNotice:
                    {
                        DispatchEvent(EventName.SHOW_NOTICE_PANEL, null);
                        break;
                    }
                case Layer.CheckIn:
                    {
                        DispatchEvent(EventName.SHOW_CHECKIN_PANEL, null);
                        break;
                    }
            }

            m_waitingLayers.RemoveAt(0);
        }
    }
}
