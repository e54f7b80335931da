/*
 * Nickname editing panel. Awake wires the OK button to validate the typed name and send
 * ReqChangeNickname. Show opens the panel either prefilled for an optional edit, or blank and
 * without its return button for a required one. A successful update reply runs the stored callback
 * and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MainLogic;

public class NickNameLayer : LobbyEventUI
{
	private MLLobby m_lobby;

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	System.Action m_callback;

	void Awake ()
	{
		m_lobby = MLFramework.Lobby;

		Init ();

		ListenEvent ();
	}

	void ListenEvent()
	{
		ListenEvent (EventName.SHOW_NICKNAME_PANEL, Show);
		ListenEvent("MC_USER_NICKNAME_UPDATE_P", OnNicknameChangeResult);
		ListenEvent("MC_NEWBIE_TASK_FINISH_P", Show);
	}

    private int GetStringLength(string mString)
    {
        int length = 0;
        // Weighted length: CJK ideographs in 0x4E00–0x9FA5 count 2, characters up to 0xFF count 1,
        // and any other character counts 0, so "ab" is 2 and two ideographs make 4.
        foreach (char ch in mString.ToCharArray())
        {
            //中文字符范围：0x4e00～0x9fa5  
            if (ch >= 0x4e00 && ch <= 0x9fa5)
                length += 2;
            //其他字符长度为1  
            else if(ch >= 0 && ch <= 0xff)
                length += 1;
        }

        return length;
    }

	void Init ()
	{
		InputField inputName = transform.Find ("Root/InputField").GetComponent<InputField> ();

		transform.Find ("Root/Button_ok").GetComponent<Button> ().onClick.AddListener (() => {
			string name = inputName.text;

            //判断文字合法性
            foreach (char ch in name.ToCharArray())
            {
                // Only letters and digits pass, and Char.IsLetter also accepts non-Latin letters
                // such as CJK ideographs.
                if (Char.IsLetter(ch)) continue;
                else if (Char.IsDigit(ch)) continue;
                else
                {
                    PublicUI.Toast(LanguageConfig.StringOfLanguage.GetLanguageString("NicknameError"));
                    return;
                }
            }
            int count = GetStringLength(name);
			// The allowed weighted length is 4 to 12, so two ideographs (4) pass while seven (14)
			// are too long.
			if (count < 4) 
			{
				PublicUI.Toast (LanguageConfig.StringOfLanguage.GetLanguageString("NicknameShort"));
				return;
			}
			else if(count > 12)
			{
				PublicUI.Toast (LanguageConfig.StringOfLanguage.GetLanguageString("NicknameLong"));
				return;
			}

			m_lobby.ReqChangeNickname(name);
		});
	}

	public void Show (object data = null)
	{
		// Non-null data must be a boxed bool, and true marks a required rename.
		bool isForceUpdate = data == null ? false : (bool)data;

		gameObject.SetActive (true);

		InputField inputName = transform.Find ("Root/InputField").GetComponent<InputField> ();

		if (isForceUpdate) 
		{
			inputName.text = string.Empty;
			inputName.ActivateInputField ();
		}
		else
		{
			inputName.text = m_lobby.LobbyData.master.name;
		}

		// Hiding the return button keeps a required rename from being dismissed.
		transform.Find ("HomeReturn").gameObject.SetActive (!isForceUpdate);
	}

	void OnNicknameChangeResult (object data)
	{
		User_NickName_Update_Ack ack = (User_NickName_Update_Ack)data;
		if (ack.bSuc) 
		{
			if (m_callback != null) 
			{
				m_callback ();
			}

			gameObject.SetActive (false);
		}
		else
		{
			PublicUI.Toast (LanguageConfig.StringOfLanguage.GetLanguageString ("ModifyNicknameFailed"));
		}
	}

	public void SetOnOperationDoneCallback (System.Action callback)
	{
		m_callback = callback;
	}
}
