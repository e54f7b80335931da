/*
 * Shows a system-notice popup when SHOW_NOTICE_PANEL fires, and its Close button hides it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NoticeLayer : LobbyEventUI
{
	// Use this for initialization
	void Start()
    {
		
	}
	
	// Update is called once per frame
	void Update()
    {
		
	}

    void Awake()
    {
        ListenEvent(EventName.SHOW_NOTICE_PANEL, new Action<object>(Show));
        var btnClose = transform.Find("Close").GetComponent<Button>();
        btnClose.onClick.AddListener(() => { gameObject.SetActive(false); });
    }

    private void Show(object obj)
    {
        string content;
        // A null payload falls back to the lobby's stored system notice; any other payload is cast
        // to string.
        if (obj == null)
        {
            content = MainLogic.MLFramework.Lobby.LobbyData.systemNotice.content;
        }
        else
        {
            content = (string)obj;
        }
        gameObject.SetActive(true);
        var txtNotice = transform.Find("Notice").GetComponent<Text>();
        txtNotice.text = content;
    }
}
