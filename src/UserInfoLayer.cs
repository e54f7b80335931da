/*
 * Player profile panel. Show activates it and fills in the avatar, nickname, id and battle counts
 * from the lobby's Master record. Its buttons raise events that open the avatar and nickname
 * panels, and incoming update replies refresh single fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;

public class UserInfoLayer : LobbyEventUI
{
	private MLLobby m_lobby;

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	void Awake ()
	{
		m_lobby = MLFramework.Lobby;

		ListenEvent ();

		Init ();
	}

	void ListenEvent ()
	{
		ListenEvent("MC_USER_ICON_UPDATE_P", OnAvatarChanged);
		ListenEvent("MC_USER_NICKNAME_UPDATE_P", OnNickNameChanged);
		ListenEvent("LC_USER_STATISTICS_DATA_ACK_P", OnStatisticsData);
		ListenEvent (EventName.SHOW_USER_INFO_PANEL, Show);
	}

	void Init ()
	{
		// The background and the small button open the same panel, for the avatar here and for the
		// nickname below.
		transform.Find ("Root/AvatarBG").GetComponent<Button> ().onClick.AddListener (() => {
			DispatchEvent(EventName.SHOW_AVATAR_PANEL, null);
		});

		transform.Find ("Root/NicknameBG").GetComponent<Button> ().onClick.AddListener (() => {
			DispatchEvent(EventName.SHOW_NICKNAME_PANEL, null);
		});

		transform.Find ("Root/Button_icon").GetComponent<Button> ().onClick.AddListener (() => {
			DispatchEvent(EventName.SHOW_AVATAR_PANEL, null);
		});

		transform.Find ("Root/Button_name").GetComponent<Button> ().onClick.AddListener (() => {
			DispatchEvent(EventName.SHOW_NICKNAME_PANEL, null);
		});
	}

	private void Show(object obj)
	{
		gameObject.SetActive(true);

		RefreshUserInfo();

		RefreshStatistics();
	}

	void OnAvatarChanged (object data)
	{
		// Only successful replies change the view, and the new value comes from the reply rather
		// than from Master.
		User_Icon_Update_Ack ack = (User_Icon_Update_Ack)data;
		if (ack.bSuc) 
		{
			RefreshAvatar (ack.strIcon);
		}
	}

	void OnNickNameChanged (object data)
	{
		User_NickName_Update_Ack ack = (User_NickName_Update_Ack)data;
		if (ack.bSuc) 
		{
			RefreshNickName (ack.strNickName);
		}
	}

	void RefreshNickName (string name)
	{
		transform.Find ("Root/Nickname").GetComponent<Text> ().text = name;
	}

	void RefreshAvatar (string avatar)
	{
		// Icon names map to sprites at pictures/Avatars inside a Resources folder. Resources.Load
		// returns null for a missing name, which leaves the image without a sprite.
		transform.Find ("Root/AvatarBG/Avatar").GetComponent<Image> ().sprite = Resources.Load<Sprite> (string.Format ("pictures/Avatars/{0}", avatar));
	}

	void RefreshUserInfo ()
	{
		Master master = m_lobby.LobbyData.master;
		RefreshAvatar (master.icon);
		RefreshNickName (master.name);

		Text ID = transform.Find ("Root/UserID").GetComponent<Text> ();
		ID.text = string.Format ("ID {0}", master.id);
	}

	void RefreshStatistics()
	{
		// Counts are read from Master each time, so the statistics reply handler only triggers a
		// redraw and shows whatever counts Master holds when it runs.
		Master master = m_lobby.LobbyData.master;
		Text battle = transform.Find ("Root/Count/Battle/Text").GetComponent<Text> ();
		battle.text = Convert.ToString(master.round);
		Text mvp = transform.Find ("Root/Count/MVP/Text").GetComponent<Text> ();
		mvp.text = Convert.ToString(master.mvp);
		Text kill = transform.Find ("Root/Count/Kill/Text").GetComponent<Text> ();
		kill.text = Convert.ToString (master.kill);
	}

	void OnStatisticsData(object data)
	{
		RefreshStatistics ();
	}
}
