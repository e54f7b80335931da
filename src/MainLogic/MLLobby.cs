/*
 * Lobby-side network logic: it connects to the server, logs in with a stored key, sends lobby
 * requests and turns server packets into state changes and named UI events. Replies reach the
 * PROC_ handlers registered in OnAttachd; most decode the packet body, update m_lobbyData,
 * m_roomInfo or m_lobbyAward, then dispatch an event named after the protocol for UI listeners. A
 * successful connect sends the login request and starts a once-per-second liveness check; an
 * interruption stops that check and reconnects with retries. Positive gold and medal gains go to
 * LobbyAward, whose clear callback applies the totals to the master user.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using CyveNex;
namespace MainLogic
{
    /// <summary>
    /// Login parameters kept between reconnects. As a struct held in a field, its members can be
    /// assigned in place, as the loginKey setter does.
    /// </summary>
    public struct LoginData
    {
        public string key;
        public eLoginType type;
        public int version;

        public LoginData(string key, eLoginType type, int version)
        {
            this.key = key;
            this.type = type;
            this.version = version;
        }
    }
    /// <summary>
    /// Holds the last system notice copied from a packet. allShow is true when the packet's
    /// bAllShow is 0, and false for any other value.
    /// </summary>
    public class SystemNoticeData : IObject
    {
        string m_content;
        int m_interval;
        bool m_allShow;
        public SystemNoticeData() : base()
        {

        }
        public string content
        {
            get
            {
                return m_content;
            }
        }
        public int interval
        {
            get
            {
                return m_interval;
            }
        }
        public bool allShow
        {
            get
            {
                return m_allShow;
            }
        }
        public void OnNoticeReceived( SYSTEM_NOTICE_DATA data )
        {
            m_content = data.content;
            m_interval = data.nInterval;
            m_allShow = data.bAllShow == 0;
        }
    }
    /// <summary>
    /// Holds the last urgent notice copied from a packet: its text and the begin and end values
    /// exactly as sent.
    /// </summary>
    public class UrgentNoticeData : IObject
    {
        string m_content;
        int m_beginTime;
        int m_endTime;
        public UrgentNoticeData() : base()
        {

        }
        public string content
        {
            get
            {
                return m_content;
            }
        }
        public int beginTime
        {
            get
            {
                return m_beginTime;
            }
        }
        public int endTime
        {
            get
            {
                return m_endTime;
            }
        }
        public void OnNoticeReceived( URGENT_NOTICE_DATA data )
        {
            m_content = data.content;
            m_beginTime = data.bTime;
            m_endTime = data.eTime;
        }
    }
    /// <summary>
    /// One object per lobby session. Reconnect state is shared between EnterLobby, OnConnectedFaile
    /// and TryReconnect through m_autoReconnecting and m_autoReconnectCount.
    /// </summary>
    public class MLLobby : MLLogicNet
    {
        public LobbyData m_lobbyData; // 大厅数据
        RoomInfo m_roomInfo;          // 比赛房间数据
        LobbyAward m_lobbyAward;
        EventDispatcher m_eventDispatcher;  // UI事件分发器
        LoginData m_loginData;
        /// <summary>
        /// True while a reconnect sequence is running. OnConnectedFaile uses it to choose between
        /// retrying and reporting an error.
        /// </summary>
        bool m_autoReconnecting;
        /// <summary>
        /// Failed retries so far in the current sequence. TryReconnect gives up when it reaches 6.
        /// </summary>
        int m_autoReconnectCount;
        /// <summary>
        /// Handle of the RepeatCheck loop, kept so an interruption can stop it before reconnecting.
        /// </summary>
        Coroutine m_autoCheckCoroutine;
        public MLLobby()
        {
            m_lobbyData = new LobbyData();
            m_lobbyAward = new LobbyAward();
            // Invoked with a nullable gold and medal total; each one present is applied to the
            // master user, and a null one leaves that value unchanged.
            m_lobbyAward.OnAwardsClear = (gold, medal) =>
            {
                if (gold != null)
                {
                    m_lobbyData.master.OnUserGoldChanged(gold.Value);
                }
                if (medal != null)
                {
                    m_lobbyData.master.OnUserMedalChanged(medal.Value);
                }
            };
            m_eventDispatcher = new EventDispatcher();

            // Any interruption reported by the base class starts the automatic reconnect path.
            OnConnectInterruptedHandler += OnConnectionInterrupted;
            // The saved key is used when one exists; otherwise the device identifier becomes the
            // key. Login is always as a guest here, with version 1000.
            string key = PlayerPrefs.GetString( "LoginKey", SystemInfo.deviceUniqueIdentifier );
            m_loginData = new LoginData( key, eLoginType.eLoginType_Guest, 1000 );
        }

        /// <summary>
        /// When true, the room broadcast loads the Battle scene, and the stage-ready handler leaves
        /// startCountTime null instead of stamping it.
        /// </summary>
        bool need2Battle = false;
        public bool Need2Battle {
            get {
                return need2Battle;
            }

            set {
                need2Battle = value;
            }
        }

        public LobbyData LobbyData
        {
            get { return m_lobbyData; }
        }
        public RoomInfo RoomInfo
        {
            get { return m_roomInfo; }
        }

        public LobbyAward award
        {
            get {
                return m_lobbyAward;
            }
        }
        #region UI EventDispatcher
        public void DispatchEvent( string eventName, object data = null )
        {
            m_eventDispatcher.DispatchEvent( eventName, data );
        }
        public void ListenEvent( string eventName, Action<object> listener )
        {
            m_eventDispatcher.AddListener( eventName, listener );
        }
        public void RemoveEvent( string eventName, Action<object> listener )
        {
            m_eventDispatcher.RemoveListener( eventName, listener );
        }
        #endregion

        #region API
        /// <summary>
        /// Connects and, on success, logs in. With autoRetry the retry counter is reset and a
        /// hold-on screen is shown. Retries from TryReconnect pass false, so m_autoReconnecting
        /// stays true for the whole sequence, and a failed connect keeps retrying until the counter
        /// reaches the limit.
        /// </summary>
        public void EnterLobby( bool autoRetry = false )
        {
            // Only success is handled here; failure comes back through OnConnectedFaile.
            Action<bool, int> cb = (bool bSuccess, int code) =>
            {
                if (bSuccess)
                {
                    m_autoReconnecting = false;
                    m_autoReconnectCount = 0;
                    // TryReconnect sets m_lobbyData to null when it gives up, so a later
                    // successful connect has to rebuild it before the login reply writes into it.
                    if (m_lobbyData == null)
                    {
                        m_lobbyData = new LobbyData();
                    }
                    ReqLogin( m_loginData.key, m_loginData.type, m_loginData.version );
                    // Started only after a connect succeeds; OnConnectionInterrupted stops it
                    // again.
                    AutoCheckConnection();
                }
            };
            if (autoRetry)
            {
                m_autoReconnectCount = 0;
                m_autoReconnecting = true;
                PublicUI.HoldOn( 1f, 10f, null, "正在连接服务器..." );
            }
            ConnectServer( cb );
        }
        public string loginKey
        {
            get { return m_loginData.key; }
            // Updates the in-memory key and persists it under "LoginKey", so the next constructor
            // reads the new key instead of the device identifier.
            set
            {
                m_loginData.key = value;
                PlayerPrefs.SetString( "LoginKey", value );
            }
        }
        public void ReqCheckConnection()
        {
            SendPack( EPROTOCOL.CL_CLIENT_CHECK_REQ_P );
        }
        public void ReqLogin( string loginKey, eLoginType type, int version )
        {
            USER_LOGIN_DATA req = new USER_LOGIN_DATA();
            req.loginKey = loginKey;
            req.loginType = type;
            req.version = version;
            SendPack( EPROTOCOL.CL_LOGIN_REQ_P, req );
        }
        public void ReqFinishNewbieTask()
        {
            SendPack( EPROTOCOL.CL_NEWBIE_TASK_FINISH_P );
        }
        public void ReqSetDefaultHero( int heroID )
        {
            User_Default_Hero_Set req = new User_Default_Hero_Set();
            req.nHeroId = heroID;
            // The user ID comes from m_lobbyData, which is only filled after a successful login.
            req.userID = m_lobbyData.UID;
            SendPack( EPROTOCOL.CM_USER_DEFAULT_HERO_SET_P, req );
        }
        public void ReqChangeNickname( string name )
        {
            User_NickName_Update req = new User_NickName_Update();
            req.strNickName = name;
            req.userID = m_lobbyData.UID;
            SendPack( EPROTOCOL.CM_USER_NICKNAME_UPDATE_P, req );
        }
        public void ReqEnrollMatch()
        {
            SendPack( EPROTOCOL.CG_MATCH_ENROLL_REQ_P );
        }
        public void ReqCancelEnrollMatch()
        {
            SendPack( EPROTOCOL.CG_MATCH_CANCEL_ENROLL_REQ_P );
        }
        public void ReqLeaveRoom()
        {
            SendPack( EPROTOCOL.CG_MATCH_LEAVE_ROOM_REQ_P );
        }
        public void ReqStatisticsData()
        {
            SendPack( EPROTOCOL.CL_USER_STATISTICS_DATA_REQ_P );
        }
        public void ReqCheckinData()
        {
            SendPack( EPROTOCOL.CL_USER_GET_SIGNIN_DATA_REQ_P );
        }
        /// <summary>
        /// bDuoble is sent as is in the request's bDouble field.
        /// </summary>
        public void ReqCheckin( bool bDuoble )
        {
            USER_SIGNIN_REQ req = new USER_SIGNIN_REQ();
            req.bDouble = bDuoble;
            SendPack( EPROTOCOL.CM_USER_SIGNIN_REQ_P, req );
        }
        public void ReqUnlockHeroData()
        {
            SendPack( EPROTOCOL.CL_USER_HERO_UNLOCK_DATA_REQ_P );
        }
        public void ReqModifyIcon( string icon )
        {
            User_Icon_Update req = new User_Icon_Update();
            req.strIcon = icon;
            req.userID = this.LobbyData.master.id;
            SendPack( EPROTOCOL.CM_USER_ICON_UPDATE_P, req );
        }

        public void ReqBuyHero( int heroId )
        {
            User_Buy_Hero_Req req = new User_Buy_Hero_Req();
            req.nHeroId = heroId;
            SendPack( EPROTOCOL.CM_USER_BUY_HERO_REQ_P, req );
        }
        public void ReqGetHeroByAds( int heroId )
        {
            User_Gain_Hero_View_Ads req = new User_Gain_Hero_View_Ads();
            req.nHeroId = heroId;
            SendPack( EPROTOCOL.CM_USER_GAIN_HERO_VIEW_ADS_REQ_P, req );
        }
        public void ReqOpenBox()
        {
            SendPack( EPROTOCOL.CM_USER_OPEN_BOX_REQ_P );
        }
        public void ReqGetBoxAdsAward()
        {
            // Pending awards are cleared before the send, so any award that arrives with the reply
            // is not removed by this call.
            m_lobbyAward.ClearAwards();
            SendPack( EPROTOCOL.CM_USER_GET_BOX_ADS_AWARD_P );
        }
        public void ReqEnterTraining()
        {
            SendPack( EPROTOCOL.CG_USER_ENTER_PRACTISE_REQ_P );
        }
        #endregion
        #region Protocol Process
        /// <summary>
        /// Maps each protocol to its handler. A packet type that is not listed here never reaches a
        /// PROC_ method in this class.
        /// </summary>
        protected override void OnAttachd( MLFramework fw )
        {
            RegisterMsg( EPROTOCOL.LC_HEARTBEAT_CHECK_P, PROC_LC_HEARTBEAT_CHECK_P );
            RegisterMsg( EPROTOCOL.LC_CLIENT_CHECK_ACK_P, PROC_LC_CLIENT_CHECK_ACK_P );
            RegisterMsg( EPROTOCOL.LC_LOGIN_ACK_P, PROC_LC_LOGIN_ACK_P );
            RegisterMsg( EPROTOCOL.LC_SYSTEM_NOTICE_P, PROC_LC_SYSTEM_NOTICE_P );
            RegisterMsg( EPROTOCOL.LC_URGENT_NOTICE_P, PROC_LC_URGENT_NOTICE_P );
            RegisterMsg( EPROTOCOL.MC_USER_ROOM_DATA_P, PROC_MC_USER_ROOM_DATA_P );
            RegisterMsg( EPROTOCOL.MC_NEWBIE_TASK_FINISH_P, PROC_MC_NEWBIE_TASK_FINISH_P );
            RegisterMsg( EPROTOCOL.MC_USER_OBTAIN_HERO_P, PROC_MC_USER_OBTAIN_HERO_P );
            RegisterMsg( EPROTOCOL.MC_USER_DEFAULT_HERO_SET_P, PROC_MC_USER_DEFAULT_HERO_SET_P );
            RegisterMsg( EPROTOCOL.MC_USER_NICKNAME_UPDATE_P, PROC_MC_USER_NICKNAME_UPDATE_P );
            RegisterMsg( EPROTOCOL.MC_USER_ICON_UPDATE_P, PROC_MC_USER_ICON_UPDATE_P );
            RegisterMsg( EPROTOCOL.LC_USER_STATISTICS_DATA_ACK_P, PROC_LC_USER_STATISTICS_DATA_ACK_P );

            RegisterMsg( EPROTOCOL.GC_MATCH_ENROLL_DATA_P, PROC_GC_MATCH_ENROLL_DATA_P );
            RegisterMsg( EPROTOCOL.GC_MATCH_CANCEL_ENROLL_ACK_P, PROC_GC_MATCH_CANCEL_ENROLL_ACK_P );
            RegisterMsg( EPROTOCOL.MC_MATCH_START_MATCH_FAILED_P, PROC_MC_MATCH_START_MATCH_FAILED_P );
            RegisterMsg( EPROTOCOL.GC_MATCH_ENTER_ROOM_P, PROC_GC_MATCH_ENTER_ROOM_P );
            RegisterMsg( EPROTOCOL.GC_MATCH_ENTER_ROOM_BROADCAST_P, PROC_GC_MATCH_ENTER_ROOM_BROADCAST_P );
            RegisterMsg( EPROTOCOL.GC_MATCH_DISSOLVE_ROOM_P, PROC_GC_MATCH_DISSOLVE_ROOM_P );
            RegisterMsg( EPROTOCOL.GC_MATCH_LEAVE_ROOM_ACK_P, PROC_GC_MATCH_LEAVE_ROOM_ACK_P );
            RegisterMsg( EPROTOCOL.LC_USER_GET_SIGNIN_DATA_ACK_P, PROC_LC_USER_GET_SIGNIN_DATA_ACK_P );
            RegisterMsg( EPROTOCOL.MC_USER_SIGNIN_FAILED_P, PROC_MC_USER_SIGNIN_FAILED_P );
            RegisterMsg( EPROTOCOL.MC_USER_GAME_GOLD_AWARD_P, PROC_MC_USER_GAME_GOLD_AWARD_P );
            RegisterMsg( EPROTOCOL.MC_USER_SIGNIN_ACK_P, PROC_MC_USER_SIGNIN_ACK_P );
            RegisterMsg( EPROTOCOL.LC_USER_HERO_UNLOCK_DATA_ACK_P, PROC_LC_USER_HERO_UNLOCK_DATA_ACK_P );
            RegisterMsg( EPROTOCOL.MC_USER_BUY_HERO_ACK_P, PROC_MC_USER_BUY_HERO_ACK_P );
            RegisterMsg( EPROTOCOL.MC_USER_GAIN_HERO_VIEW_ADS_ACK_P, PROC_MC_USER_GAIN_HERO_VIEW_ADS_ACK_P );
            RegisterMsg( EPROTOCOL.MC_USER_GAME_MEDAL_P, PROC_MC_USER_GAME_MEDAL_P );
            RegisterMsg( EPROTOCOL.MC_USER_OPEN_BOX_ACK_P, PROC_MC_USER_OPEN_BOX_ACK_P );
            RegisterMsg( EPROTOCOL.MC_MATCH_GAME_OVER_P, PROC_MC_MATCH_GAME_OVER_P );

            // This protocol belongs to the MESSAGE_PROTOCOL enum and is cast so it can share the
            // same registration call.
            RegisterMsg( (EPROTOCOL)MESSAGE_PROTOCOL.GC_SCENE_READY_STAGE_DATA_P, PROC_GC_SCENE_READY_STAGE_DATA_P );
        }
        #region login
        /// <summary>
        /// The server's heartbeat is answered with a heartbeat of our own. The packet body is not
        /// read.
        /// </summary>
        void PROC_LC_HEARTBEAT_CHECK_P( PACK pack )
        {
            SendPack( EPROTOCOL.CL_HEARTBEAT_CHECK_P );
        }
        void PROC_LC_CLIENT_CHECK_ACK_P( PACK pack )
        {

        }
        /// <summary>
        /// On success the login data is stored and check-in data is requested right away. The
        /// hold-on screen is hidden and the result is dispatched whether or not login succeeded, so
        /// UI listeners must check the result value.
        /// </summary>
        void PROC_LC_LOGIN_ACK_P( PACK pack )
        {
            USER_LOGIN_ACK data = new USER_LOGIN_ACK();
            data.Load( pack.bodyBuf );
            if (data.eResult == ELobbyResult.ELobbyResult_Success)
            {
                m_lobbyData.OnLoginSuccess( data );
                ReqCheckinData();
            }
            PublicUI.HideHoldOn();
            DispatchEvent( "LC_LOGIN_ACK_P", data.eResult );
        }
        void PROC_LC_SYSTEM_NOTICE_P( PACK pack )
        {
            SYSTEM_NOTICE_DATA data = new SYSTEM_NOTICE_DATA();
            data.Load( pack.bodyBuf );
            m_lobbyData.OnSystemNoticeData( data );
            // Shows the notice layer at most once per day. Example: stored day 45, today 46, so
            // event 0 is dispatched and 46 is saved; a second notice on day 46 dispatches nothing.
            int oldDay = PlayerPrefs.GetInt("noticeDay", 0);
            int nowDay = System.DateTime.Now.DayOfYear;
            if(oldDay != nowDay) {
                DispatchEvent(EventName.ADD_SHOW_LAYER_QUEST, 0);
                PlayerPrefs.SetInt("noticeDay", System.DateTime.Now.DayOfYear);
            }
        }
        void PROC_LC_URGENT_NOTICE_P( PACK pack )
        {
            URGENT_NOTICE_DATA data = new URGENT_NOTICE_DATA();
            data.Load( pack.bodyBuf );
            m_lobbyData.OnUrgentNoticeData( data );
        }
        void PROC_MC_USER_ROOM_DATA_P( PACK pack )
        {
            USER_ROOM_DATA data = new USER_ROOM_DATA();
            data.Load( pack.bodyBuf );
            // A room ID of -1 means the user is in no room, so listeners receive false; any other
            // ID gives true.
            DispatchEvent( "MC_USER_ROOM_DATA_P", data.nRoomID != -1 );
        }
        void PROC_MC_NEWBIE_TASK_FINISH_P( PACK pack )
        {
            LobbyData.master.isPractiseDone = true;
            DispatchEvent( "MC_NEWBIE_TASK_FINISH_P", true );
        }
        #endregion
        #region user
        void PROC_MC_USER_OBTAIN_HERO_P( PACK pack )
        {
            User_Obtain_Hero_Data data = new User_Obtain_Hero_Data();
            data.Load( pack.bodyBuf );
            // The hero badge is raised before the event, so listeners already see the flag set.
            Badge.SetBadgeFlag( Badge.BADGE_FLAG.BADGE_HERO, true );
            DispatchEvent( "MC_USER_OBTAIN_HERO_P", data.nHeroId );
        }
        void PROC_MC_USER_DEFAULT_HERO_SET_P( PACK pack )
        {
            User_Default_Hero_Set_Ack data = new User_Default_Hero_Set_Ack();
            data.Load( pack.bodyBuf );
            // Local state changes only on success, but the event is dispatched either way with the
            // full reply.
            if (data.bSuc)
            {
                m_lobbyData.master.defaultHeroID = data.nHeroId;
            }
            DispatchEvent( "MC_USER_DEFAULT_HERO_SET_P", data );
        }
        void PROC_MC_USER_NICKNAME_UPDATE_P( PACK pack )
        {
            User_NickName_Update_Ack data = new User_NickName_Update_Ack();
            data.Load( pack.bodyBuf );
            if (data.bSuc)
            {
                m_lobbyData.OnNickNameChanged( data.strNickName );
            }
            DispatchEvent( "MC_USER_NICKNAME_UPDATE_P", data );
        }
        void PROC_MC_USER_ICON_UPDATE_P( PACK pack )
        {
            User_Icon_Update_Ack data = new User_Icon_Update_Ack();
            data.Load( pack.bodyBuf );
            if (data.bSuc)
            {
                m_lobbyData.OnIconChanged( data.strIcon );
            }
            DispatchEvent( "MC_USER_ICON_UPDATE_P", data );
        }
        void PROC_LC_USER_STATISTICS_DATA_ACK_P( PACK pack )
        {
            USER_GAME_STATISTICS data = new USER_GAME_STATISTICS();
            data.Load( pack.bodyBuf );
            m_lobbyData.master.OnStatisticsData( data );
            DispatchEvent( "LC_USER_STATISTICS_DATA_ACK_P", data );
        }
        void PROC_GC_MATCH_ENROLL_DATA_P( PACK pack )
        {
            Match_Enroll_Data data = new Match_Enroll_Data();
            data.Load( pack.bodyBuf );
            DispatchEvent( "GC_MATCH_ENROLL_DATA_P", data );
        }
        void PROC_GC_MATCH_CANCEL_ENROLL_ACK_P( PACK pack )
        {
            Match_Cancel_Enroll_Result data = new Match_Cancel_Enroll_Result();
            data.Load( pack.bodyBuf );
            DispatchEvent( "GC_MATCH_CANCEL_ENROLL_ACK_P", data );
        }
        void PROC_MC_MATCH_START_MATCH_FAILED_P( PACK pack )
        {
            DispatchEvent( "MC_MATCH_START_MATCH_FAILED_P", null );
        }
        void PROC_GC_MATCH_ENTER_ROOM_P( PACK pack )
        {
            MATCH_ENTER_ROOM data = new MATCH_ENTER_ROOM();
            data.Load( pack.bodyBuf );
            // Each enter replaces the previous room, and the local player is its first member,
            // seated at the chair from the packet.
            m_roomInfo = new RoomInfo( data.nRoomID );
            PlayerInfo info = new PlayerInfo( data.chairID, m_lobbyData.master );
            m_roomInfo.AddPlayer( info );
            DispatchEvent( "GC_MATCH_ENTER_ROOM_P", data );
        }
        void PROC_GC_MATCH_ENTER_ROOM_BROADCAST_P( PACK pack )
        {
            MATCH_ROOM_USER_DATA_BRO bro = new MATCH_ROOM_USER_DATA_BRO();
            bro.Load( pack.bodyBuf );
            List<MATCH_USER_DATA> list = bro.dataList;
            // Players from a broadcast are only kept if an enter-room reply already created the
            // room; otherwise they are dropped but the event still fires.
            if (m_roomInfo != null)
            {
                foreach (MATCH_USER_DATA item in list)
                {
                    PlayerInfo info = new PlayerInfo( item );
                    m_roomInfo.AddPlayer( info );
                }
            }
            DispatchEvent( "GC_MATCH_ENTER_ROOM_BROADCAST_P", bro );
            // Message handling is paused before the Battle scene loads.
            if (Need2Battle) {
                MLFramework.GetInstance().PauseMessageHandle();
                SceneLoader.LoadScene("Battle");
            }
        }
        void PROC_GC_MATCH_DISSOLVE_ROOM_P( PACK pack )
        {
            // Dissolving and leaving both drop the room, so RoomInfo returns null afterwards.
            m_roomInfo = null;
            DispatchEvent( "GC_MATCH_DISSOLVE_ROOM_P", null );
        }
        void PROC_GC_MATCH_LEAVE_ROOM_ACK_P( PACK pack )
        {
            m_roomInfo = null;
            DispatchEvent( "GC_MATCH_LEAVE_ROOM_ACK_P", null );
        }
        void PROC_GC_MATCH_LEAVE_ROOM_BROADCAST_P( PACK pack )
        {
            MATCH_LEAVE_ROOM_BRO data = new MATCH_LEAVE_ROOM_BRO();
            data.Load( pack.bodyBuf );
            if (m_roomInfo != null)
            {
                m_roomInfo.RemovePlayerByUserID( data.userID );
            }
            DispatchEvent( "GC_MATCH_LEAVE_ROOM_BROADCAST_P", data );
        }
        void PROC_LC_USER_GET_SIGNIN_DATA_ACK_P( PACK pack )
        {
            USER_SIGNIN_DATA data = new USER_SIGNIN_DATA();
            data.Load( pack.bodyBuf );
            // The server's day count replaces the local one. The check-in badge is raised when
            // today's check-in is still open.
            m_lobbyData.SetCheckinDays( data.cDay );
            Badge.SetBadgeFlag( Badge.BADGE_FLAG.BADGE_CHECK_IN, !data.bCurSignIn );
            DispatchEvent( "LC_USER_GET_SIGNIN_DATA_ACK_P", data );
            //  每天提示一次
            int oldDay = PlayerPrefs.GetInt("checkDay", 0);
            int nowDay = System.DateTime.Now.DayOfYear;
            if(oldDay != nowDay && !data.bCurSignIn) {
                DispatchEvent(EventName.ADD_SHOW_LAYER_QUEST, 1);
                PlayerPrefs.SetInt("checkDay", System.DateTime.Now.DayOfYear);
            }
        }
        void PROC_MC_USER_GAME_GOLD_AWARD_P( PACK pack )
        {
            USER_GAME_GOLD_AWARD data = new USER_GAME_GOLD_AWARD();
            data.Load( pack.bodyBuf );
            // Positive gains go to the award queue with the change and the new total, and in those
            // cases no event is dispatched here. Zero or negative changes update gold directly and
            // dispatch.
            if (data.nOffGold > 0)
            {
                // This starting value is replaced in every case below that does not return.
                LobbyAward.AwardType type = LobbyAward.AwardType.Gold_Battle;
                switch (data.eReson)
                {
                    case Gold_Change_Reason.Gold_Change_Reason_Fight:
                    case Gold_Change_Reason.Gold_Change_Reason_FightAdvert:
                        type = LobbyAward.AwardType.Gold_Battle;
                        break;
                    case Gold_Change_Reason.Gold_Change_Reason_Box:
                    case Gold_Change_Reason.Gold_Change_Reason_BoxAdvert:
                        type = LobbyAward.AwardType.Gold_Treasures;
                        break;
                    case Gold_Change_Reason.Gold_Change_Reason_SignIn:
                    case Gold_Change_Reason.Gold_Change_Reason_SignInAdvert:
                        type = LobbyAward.AwardType.Gold_CheckIn;
                        break;
                    // An unlisted reason dispatches the event and returns without queuing an award
                    // or changing the user's gold.
                    default:
                        DispatchEvent( "MC_USER_GAME_GOLD_AWARD_P", data );
                        return;
                }
                m_lobbyAward.AddAwardData( type, data.nOffGold, data.nGold );
            }
            else
            {
                m_lobbyData.master.OnUserGoldChanged( data.nGold );
                DispatchEvent( "MC_USER_GAME_GOLD_AWARD_P", data );
            }
        }
        void PROC_MC_USER_SIGNIN_ACK_P( PACK pack )
        {
            // The packet body is not read; the local count simply goes up by one. Example: 3 days
            // becomes 4.
            m_lobbyData.SetCheckinDays( m_lobbyData.GetCheckinDays() + 1 );
            DispatchEvent( "MC_USER_SIGNIN_ACK_P", null );
        }
        void PROC_MC_USER_SIGNIN_FAILED_P( PACK pack )
        {
            DispatchEvent( "MC_USER_SIGNIN_FAILED_P", null );
        }
        void PROC_LC_USER_HERO_UNLOCK_DATA_ACK_P( PACK pack )
        {
            USER_HERO_UNLOCK_DATA data = new USER_HERO_UNLOCK_DATA();
            data.Load( pack.bodyBuf );
            DispatchEvent( "LC_USER_HERO_UNLOCK_DATA_ACK_P", data );
        }

        void PROC_GC_SCENE_READY_STAGE_DATA_P( PACK pack ) {
            SCENE_READY_STAGE_DATA data = new SCENE_READY_STAGE_DATA();
            data.Load( pack.bodyBuf );
            // Expects m_roomInfo from an earlier enter-room message. The spell list is copied into
            // the room's existing list.
            m_roomInfo.SetBattbleSpell( data.UseSkillList );
            m_roomInfo.stageData = data;
            DispatchEvent( "GC_SCENE_READY_STAGE_DATA_P", data );
            if (Need2Battle) {
                m_lobbyData.startCountTime = null;
            }
            else {
                // Outside battle mode the current time is stored as the start of a countdown; in
                // battle mode it is cleared.
                m_lobbyData.startCountTime = DateTime.Now;
            }
        }
        void PROC_MC_USER_BUY_HERO_ACK_P( PACK pack )
        {
            User_Buy_Hero_Ack ack = new User_Buy_Hero_Ack();
            ack.Load( pack.bodyBuf );
            DispatchEvent( "MC_USER_BUY_HERO_ACK_P", ack );
        }
        void PROC_MC_USER_GAIN_HERO_VIEW_ADS_ACK_P( PACK pack )
        {
            User_View_Ads_Ack ack = new User_View_Ads_Ack();
            ack.Load( pack.bodyBuf );
            DispatchEvent( "MC_USER_GAIN_HERO_VIEW_ADS_ACK_P", ack );
        }

        void PROC_MC_USER_GAME_MEDAL_P( PACK pack )
        {
            USER_GAME_MEDAL data = new USER_GAME_MEDAL();
            data.Load( pack.bodyBuf );
            // Same split as gold: a positive change is queued as a battle medal award, otherwise
            // the total is applied and the event dispatched.
            if (data.nOffMedal > 0)
            {
                m_lobbyAward.AddAwardData( LobbyAward.AwardType.Medal_Battle, data.nOffMedal, data.nMedal );
            }
            else
            {
                m_lobbyData.OnMedalChanged( data.nMedal );
                DispatchEvent( "MC_USER_GAME_MEDAL_P", data );
            }
        }
        void PROC_MC_USER_OPEN_BOX_ACK_P( PACK pack )
        {
            User_Open_Box_Ack ack = new User_Open_Box_Ack();
            ack.Load( pack.bodyBuf );
            // The medal total is only applied when opening succeeded; the reply is dispatched
            // either way.
            if (ack.bSuc)
            {
                m_lobbyData.OnMedalChanged( ack.nMedal );
            }
            DispatchEvent( "MC_USER_OPEN_BOX_ACK_P", ack );
        }
        void PROC_MC_MATCH_GAME_OVER_P( PACK pack )
        {
            DispatchEvent( "MC_MATCH_GAME_OVER_P", null );
        }
        #endregion
        #endregion
        #region connect handle
        /// <summary>
        /// While reconnecting, each failed connect schedules another try; otherwise the hold-on is
        /// hidden and a connection error is dispatched.
        /// </summary>
        protected override void OnConnectedFaile()
        {
            if (m_autoReconnecting)
            {
                MLFramework.GetInstance().GetMonoBehaviour().StartCoroutine( TryReconnect() );
            }
            else
            {
                PublicUI.HideHoldOn();
                DispatchEvent( "CC_LOBBY_CONNECTION_ERROR" );
            }
        }
        /// <summary>
        /// Counter trace: the first failed connect runs this with 0 and retries, and so on; when
        /// the count reaches 6 the sequence stops. That is the first attempt plus six retries, each
        /// after a one-second wait. Giving up also clears m_lobbyData.
        /// </summary>
        IEnumerator TryReconnect()
        {
            if (m_autoReconnectCount < 6)
            {
                PublicUI.HoldOn( 0f, 10f, null, "正在连接服务器..." );
                Debug.LogWarning( "尝试自动重连，当前失败次数:" + m_autoReconnectCount );
                m_autoReconnectCount += 1;
                yield return new WaitForSeconds( 1.0f );
                EnterLobby(false);
            }
            else
            {
                m_autoReconnecting = false;
                m_lobbyData = null;
                PublicUI.HideHoldOn();
                DispatchEvent( "CC_LOBBY_CONNECTION_ERROR" );
                yield return null;
            }
            yield return null;
        }
        /// <summary>
        /// The liveness loop is stopped first so it does not keep sending checks over a connection
        /// that is being replaced.
        /// </summary>
        void OnConnectionInterrupted( NET net )
        {
            StopAutoCheckConnection();
            EnterLobby( true );
        }
        void AutoCheckConnection()
        {
            m_autoCheckCoroutine = Framework.StartCoroutine( RepeatCheck() );
        }
        void StopAutoCheckConnection()
        {
            Framework.GetMonoBehaviour().StopCoroutine( m_autoCheckCoroutine );
        }
        /// <summary>
        /// Runs until StopAutoCheckConnection stops it, checking once per second.
        /// </summary>
        IEnumerator RepeatCheck()
        {
            while (true)
            {
                yield return new WaitForSeconds( 1.0f );
                CheckConnection();
            }
        }
        void CheckConnection()
        {
            // After more than 20 seconds since the last activity, a check request is sent. It is
            // sent again each second while the gap stays above 20.
            double interval = ( DateTime.Now - Net.lastAcitveTime ).TotalSeconds;
            if (interval>20)
            {
                ReqCheckConnection();
            }
        }
        #endregion
    }
}
