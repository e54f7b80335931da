/*
 * Runs the login screen: it picks a server address and login key, asks the lobby to connect, and
 * locks the login button while a login attempt is in progress. When the app's channel is
 * SELF_DEFINE, a debug panel lets the tester edit the key, host and port. Otherwise the address
 * comes from AppConfig. The button is unlocked again on a failed result, a connection error, a
 * successful config event, or when the layer is re-enabled.
 */
using LanguageConfig;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoginLayer : LobbyEventUI
{
    /// <summary>
    /// Set once in InitDebugUI from the app channel; it chooses which address source OnBtnLogin
    /// uses.
    /// </summary>
    private bool m_debugLogin = false;
    private MainLogic.MLLobby m_lobby;
    private Transform m_debugUI;
    private Button m_btnLogin;

    void Start()
    {
        EffectAudio.PlayLogoAudio();
    }

    void Update()
    {
    }

    void Awake()
    {
        m_lobby = MainLogic.MLFramework.Lobby;

        // InitDebugUI runs before InitUI, and both run before ListenEvent, so m_btnLogin exists
        // before any handler that unlocks it.
        InitDebugUI();
        InitUI();
        ListenEvent();
    }

    private void InitUI()
    {
        m_btnLogin = transform.Find("Button_login").GetComponent<Button>();
        m_btnLogin.onClick.AddListener(OnBtnLogin);
    }

    private void InitDebugUI()
    {
        var config = GetComponentInParent<AppConfig>();
        m_debugLogin = config.chanel == AppConfig.Chanel.SELF_DEFINE;
        m_debugUI = transform.Find("DebugUI");
        if (m_debugLogin)
        {
            m_debugUI.gameObject.SetActive(true);
            var goInput = m_debugUI.Find("InputField_loginKey");
            var input = goInput.GetComponent<InputField>();
            // The debug fields are filled with the lobby's current key and the configured host and
            // port, so the tester only edits what needs to change.
            input.text = m_lobby.loginKey;

            string hostName = string.Empty;
            int port = 0;
            config.GetServerConfig(ref hostName, ref port);

            var goIp = m_debugUI.Find("InputField_serverHost");
            var ip = goIp.GetComponent<InputField>();
            ip.text = hostName;
            var goPort = m_debugUI.Find("InputField_serverPort");
            var p = goPort.GetComponent<InputField>();
            p.text = Convert.ToString(port);
        }
        else
        {
            m_debugUI.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        // Guarded because Unity can call OnEnable before Awake has finished setting m_btnLogin.
        if (m_btnLogin != null)
            m_btnLogin.interactable = true;
    }

    private void OnBtnLogin()
    {
        if (m_debugLogin)
        {
            var goInput = m_debugUI.Find("InputField_loginKey");
            var input = goInput.GetComponent<InputField>();
            string key = input.text;
            // An empty key falls back to the device's unique id and is written back into the
            // field, so the key used is visible.
            if (key.Equals(string.Empty))
            {
                key = SystemInfo.deviceUniqueIdentifier;
                input.text = key;
            }
            var goIp = m_debugUI.Find("InputField_serverHost");
            var hostInput = goIp.GetComponent<InputField>();
            var goPort = m_debugUI.Find("InputField_serverPort");
            var portInput = goPort.GetComponent<InputField>();

            string serverHost = hostInput.text;
            int serverPort = Convert.ToInt32(portInput.text);
            // The typed host and port are stored in PlayerPrefs under ServerHost and ServerPort
            // before the lobby is pointed at them.
            PlayerPrefs.SetString("ServerHost", serverHost);
            PlayerPrefs.SetInt("ServerPort", serverPort);

            m_lobby.loginKey = key;
            m_lobby.SetServerNetAddress(serverHost, serverPort);
        }
        else
        {
            var config = GetComponentInParent<AppConfig>();
            string hostName = string.Empty;
            int port = 0;
            config.GetServerConfig(ref hostName, ref port);
            m_lobby.SetServerNetAddress(hostName, port);
        }
        m_lobby.EnterLobby(true);
        // The button stays locked until one of the result, error or config handlers unlocks it.
        m_btnLogin.interactable = false;
    }

    private void ListenEvent()
    {
        ListenEvent("LC_LOGIN_ACK_P", new Action<object>(this.OnLoginResult));
        ListenEvent("CC_LOBBY_CONNECTION_ERROR", new Action<object>(this.OnConnectServerFailed));
        /// 监听服务器配置返回，解决打包首次登陆问题(安卓可能会出现这样的情况，第一次启动游戏直接进入登录界面，然后登录按钮一直转菊花... 然后再退出游戏再进就好了)
        ListenEvent(EventName.APP_CONFIG_RECEIVED, (obj) => { if ((bool)obj) m_btnLogin.interactable = true; });

    }

    private void OnLoginResult(object data)
    {
        MainLogic.ELobbyResult result = (MainLogic.ELobbyResult)data;
        // Only failures are handled here. The toast shows the localized failure text followed by
        // the result enum, for example "LoginFailed text:" plus the enum name.
        if (result != MainLogic.ELobbyResult.ELOBBYRESULT_OK)
        {
            PublicUI.Toast(string.Format("{0}:{1}", StringOfLanguage.GetLanguageString("LoginFailed"), result));
            m_btnLogin.interactable = true;
        }
    }

    private void OnConnectServerFailed(object data)
    {
        m_btnLogin.interactable = true;
        // The confirm callback re-activates this layer, which runs OnEnable and unlocks the button
        // again.
        PublicUI.MsgBox(StringOfLanguage.GetLanguageString("NetworkError"),
                () => { gameObject.SetActive(true); }, null,
                "Sure", "Cancel");
    }
}
