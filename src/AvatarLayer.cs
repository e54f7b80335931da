/*
 * Builds an avatar picker of ten icons and keeps its highlight in step with the player's current
 * icon. Awake caches the lobby, fills the "List" container from its single "Image" child, and
 * subscribes to two events. The panel-open event shows the layer and highlights the icon stored on
 * the master record. The icon-update reply highlights the icon the server confirms, or shows a
 * toast when it reports failure. Clicking an avatar sends the change request and highlights that
 * avatar at once, before any reply arrives.
 */
using System.Collections.Generic;
using MainLogic;
using UnityEngine;
using UnityEngine.UI;
using LanguageConfig;

public class AvatarLayer : LobbyEventUI
{
    private MLLobby m_lobby;

    void Start()
    {

    }

    void Update()
    {

    }

    private void Awake()
    {
        m_lobby = MLFramework.Lobby;

        Init();
        ListenEvent(EventName.SHOW_AVATAR_PANEL, obj =>
        {
            gameObject.SetActive(true);
            SetSelectedIcon(m_lobby.LobbyData.master.icon);
        });

        ListenEvent("MC_USER_ICON_UPDATE_P", OnAvatarChanged);
    }

    private void OnAvatarChanged(object obj)
    {
        User_Icon_Update_Ack ack = (User_Icon_Update_Ack)obj;
        if (ack.bSuc)
        {
            SetSelectedIcon(ack.strIcon);
        }
        else
        {
            PublicUI.Toast(StringOfLanguage.GetLanguageString("ModifyAvatarFailed"));
        }
    }

    private void SetSelectedIcon(string icon)
    {
        var list = transform.Find("List");
        for (int i = 0; i < list.childCount; i++)
        {
            var child = list.GetChild(i);
            var image = child.Find("Avatar").GetComponent<Image>();
            var btn = child.GetComponent<Button>();
            // The row whose sprite name equals the icon id plays "Selected" and loses
            // interactivity, so it cannot be requested again; every other row plays "Normal".
            btn.interactable = !image.sprite.name.Equals(icon);

            var anim = child.GetComponent<Animator>();
            if (image.sprite.name.Equals(icon))
            {
                anim.Play("Selected");
            }
            else
            {
                anim.Play("Normal");
            }
        }
    }

    private void InitAvatar(string icon, GameObject avatar)
    {
        var image = avatar.transform.Find("Avatar").GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(string.Format("pictures/Avatars/{0}", icon));
        // The loaded sprite is renamed to the icon id so SetSelectedIcon can match rows by sprite
        // name.
        image.sprite.name = icon;
        var button = avatar.GetComponent<Button>();
        var tmp = icon;
        button.onClick.AddListener(() =>
        {
            m_lobby.ReqModifyIcon(tmp);
            SetSelectedIcon(icon);
        });
    }

    private void Init()
    {
        var list = transform.Find("List");
        // The existing child becomes avatar "1" and nine clones become "2" to "10"; passing false
        // to SetParent keeps each clone's local layout values under the list.
        var template = list.Find("Image").gameObject;
        InitAvatar("1", template);
        for (int i = 2; i <= 10; ++i)
        {
            var avatar = GameObject.Instantiate(template);
            avatar.transform.SetParent(list, false);

            InitAvatar(System.Convert.ToString(i), avatar);
        }
    }
}
