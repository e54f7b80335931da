/*
 * Chooses where the client finds its game servers according to the chanel field, then hands those
 * servers out one at a time. Awake resolves the lobby and calls LoadConfig unless a config URL is
 * already set. The three URL channels download a JSON server list in a coroutine, while
 * SELF_DEFINE builds a one-entry list from PlayerPrefs. Both paths fill the static m_servers list
 * and then dispatch APP_CONFIG_RECEIVED, after which GetServerConfig walks the list round-robin.
 * The static language property gives the selected language to the other config classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LitJson;
using MainLogic;

//control editor, runtime config
public class AppConfig : LobbyEventUI
{
    public enum Language
    {
        English,
        Chinese,
    }
    public enum Chanel
    {
        LOCAL_TEST,
        INTERNET_TEST,
        PUBLISH,
        SELF_DEFINE,
    }
    private struct URLConfig
    {
        public string serverInfoURL;
        public string apiRoot;
        
        public URLConfig(string serverInfoURL, string apiRoot)
        {
            this.serverInfoURL = serverInfoURL;
            this.apiRoot = apiRoot;
        }
    }
    private struct ServerConfig
    {
        public string adress;
        public int port;
    }
    public Language m_language;
    public Chanel chanel = Chanel.SELF_DEFINE;
    
    /// <summary>
    /// Only InitURL assigns this, so once a URL channel has started loading, a later Awake skips
    /// LoadConfig; the SELF_DEFINE path leaves it null.
    /// </summary>
    private static string m_configUrl = null;
    /// <summary>
    /// Static, so the list and its cursor m_serverIndex outlive any single AppConfig instance; this
    /// class only ever adds entries to it.
    /// </summary>
    private static List<ServerConfig> m_servers = new List<ServerConfig>();
    private static int m_serverIndex = 0;
    private static string m_apiRoot;

    private static URLConfig localConfig = new URLConfig("http://192.168.1.238:8080/game/battle_chess/app_config.json", "http://192.168.1.55:82");
    private static URLConfig internetConfig = new URLConfig("http://203.0.113.10:81/jump/app_config.json", "http://192.168.1.55:82");
    private static URLConfig publishConfig = new URLConfig("http://192.168.1.238:8080/game/battle_chess/app_config.json", "http://192.168.1.55:82");

    private static AppConfig s_instance;
    public static AppConfig Instatnce { get { return s_instance; } }
    /// <summary>
    /// Falls back to Chinese while no instance exists, so static callers such as the config loaders
    /// still get a language.
    /// </summary>
    public static Language language { get { return Instatnce == null ? Language.Chinese : Instatnce.m_language; } }

    private MLLobby m_lobby;

    /// <summary>
    /// Unity constructs the component, and the most recently constructed one becomes the instance
    /// that Instatnce returns.
    /// </summary>
    public AppConfig()
    {
        s_instance = this;
    }

    // Use this for initialization
	void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
    
    void Awake()
    {
        m_lobby = MLFramework.Lobby;
        
        if (m_configUrl == null)
        {
            LoadConfig();
        }
    }
    
    public void LoadConfig()
    {
        switch(chanel)
        {
        	case Chanel.LOCAL_TEST:
        	    InitURL(localConfig);
        	    break;
         	case Chanel.INTERNET_TEST:
        	    InitURL(internetConfig);
        	    break;   
          	case Chanel.PUBLISH:
        	    InitURL(publishConfig);
        	    break;
            case Chanel.SELF_DEFINE:
            	LoadLocalConfig();
            	break;
         	default:
        	    break;
        }
    }
    
	void OnLoadConfigFailed()
	{
        // LoadConfig is passed as the callback, so the box can restart the whole load for the
        // current chanel.
        PublicUI.MsgBox("获取配置文件失败，请重试", LoadConfig, null, "Sure", "Cancel");
	}
	
    IEnumerator LoadConfigFromWeb()
    {
        //超时提示
        PublicUI.HoldOn(0, 15, OnLoadConfigFailed);

        WWW www = new WWW(m_configUrl);
       	yield return www;
       	//关闭超时提示
        PublicUI.HideHoldOn();

        // Any non-empty body from a successful request is parsed, and it must contain "sL" as an array of entries with "a"
        // for the address and "p" for the port; otherwise parsing throws.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
	        JsonData configData = JsonMapper.ToObject(www.text);
	        JsonData slData = configData["sL"];
	        for (int i = 0; i < slData.Count; ++i)
	        {
	            JsonData sdata = slData[i];
	            ServerConfig server = new ServerConfig();
	            server.adress = (string)sdata["a"];
	            server.port = (int)sdata["p"];
	            m_servers.Add(server);
	        }
	        // Random.Range with ints excludes its upper bound, so the first server handed out is a
	        // random index in [0, Count); with three servers that is 0, 1 or 2. An empty sL array
	        // gives Range(0, 0), which returns 0.
	        m_serverIndex = Random.Range(0, m_servers.Count);
			DispatchEvent(EventName.APP_CONFIG_RECEIVED, true);
        }
        else
        {
            // Reached on a request error and on an empty body alike; it shows the same retry box
            // that HoldOn is given.
            OnLoadConfigFailed();
        }
    }
    private void LoadLocalConfig()
    {
        ServerConfig server = new ServerConfig();
        // ServerHost and ServerPort fall back to built-in defaults when unset. Each call appends
        // one more entry and dispatches the event straight away, with no download.
        server.adress = PlayerPrefs.GetString("ServerHost", "192.168.1.229");
        server.port = PlayerPrefs.GetInt("ServerPort", 21512);
        m_servers.Add(server);
        DispatchEvent(EventName.APP_CONFIG_RECEIVED, true);
    }

    private void InitURL(URLConfig config)
    {
        // The URL goes through the updater's PointAtUpdateHost first. It must be stored before the
        // coroutine starts, because the coroutine reads it from the static field.
        m_configUrl = AssetBundleBrowser.AssetBundlePacker.Updater.PointAtUpdateHost(config.serverInfoURL);
        m_apiRoot = config.apiRoot;

        StartCoroutine(LoadConfigFromWeb());
    }

	//一次返回一条记录，连接完轮询下一条
    public void GetServerConfig(ref string adress, ref int port)
    {
        // For SELF_DEFINE an empty list is filled on demand, so this works even if nothing was
        // loaded in Awake.
        if (chanel == Chanel.SELF_DEFINE && m_servers.Count == 0)
        {
            LoadLocalConfig();
        }
        
        // Round-robin: with three servers and the index at 2, this returns entry 2 and the index
        // wraps to 0 for the next call. With no servers the ref arguments come back unchanged.
        if (m_servers.Count > 0 && m_serverIndex < m_servers.Count)
        {
            ServerConfig server = m_servers[m_serverIndex];
            adress = server.adress;
            port = server.port;
            m_serverIndex++;
            if (m_serverIndex >= m_servers.Count)
            {
                m_serverIndex = 0;
            }
        }
    }
}
