/*
 * Connects the game-session network protocol to local listeners. When the framework attaches this
 * module, OnAttachd stores the lobby module in Proxy and binds each incoming protocol id to a
 * private handler. Each handler loads pack.bodyBuf into a typed message and rebroadcasts it
 * through the private EventDispatcher, under an event name equal to the handler's own method name.
 * Outgoing requests go the other way: the CG_*_P methods build a message, or none, and pass it to
 * SendPack. Listeners subscribe by string through ListenEvent and receive the payload as object,
 * so each must cast it to the type its handler loads.
 */
using UnityEngine;
using CyveNex;


namespace MainLogic
{
    public class MLGame : MLLogicNet
    {
        /// <summary>
        /// Private to this instance and created in the constructor, so listeners added through
        /// ListenEvent only hear events raised by this MLGame; all the network handlers below share
        /// it.
        /// </summary>
        EventDispatcher m_eventDispatcher;
        public MLGame()
        {
            m_eventDispatcher = new EventDispatcher();
        }


        // ------------------------本地事件派发相关----------------------
        public void DispatchEvent(string eventName, object data = null)
        {
            // Matching is by the exact event string, and data defaults to null, so a listener for
            // an event raised without data must accept a null payload; every GC handler below also
            // routes through here.
            m_eventDispatcher.DispatchEvent(eventName, data);
        }
        // 监听某事件
        public void ListenEvent(string eventName, System.Action<object> listener)
        {
            // The names raised by the handlers below are the handler method names, e.g.
            // "GC_ROUND_DATA_P", and the object passed to the listener is the loaded message, here
            // a ROUND_DATA.
            m_eventDispatcher.AddListener(eventName, listener);
        }
        // 移除某事件
        public void RemoveEvent(string eventName, System.Action<object> listener)
        {
            // Forwards the same name and delegate pair that was given to ListenEvent to the
            // dispatcher's RemoveListener.
            m_eventDispatcher.RemoveListener(eventName, listener);
        }
        // 移除所有事件
        public void RemoveAllEvent()
        {
            // Clears listeners for every event name at once, including ones added by other callers
            // of ListenEvent on this MLGame.
            m_eventDispatcher.ClearAllListrners();
        }

        #region override
        /// <summary>
        /// Handlers are bound here rather than in the constructor, so packet routing for these
        /// protocols depends on the framework having called this method.
        /// </summary>
        protected override void OnAttachd(MLFramework fw)
        {
            // The as cast yields null instead of throwing if the lobby slot does not hold an
            // MLLobby, so Proxy can be null afterwards.
            Proxy = fw.GetLogicModule(LogicModule.Lobby) as MLLobby;

            // Each registration pairs a protocol id with the handler of the same name plus _P;
            // adding a protocol means adding a line here and a handler in the recv region, whose
            // event string should repeat the handler name so listeners can find it.
            RegisterMsg(EPROTOCOL.GC_MAHJ_STARTTIMER, GC_MAHJ_STARTTIMER_P);
            RegisterMsg(EPROTOCOL.GC_SCENE_READY_STAGE_DATA, GC_SCENE_READY_STAGE_DATA_P);
            RegisterMsg(EPROTOCOL.GC_ROUND_DATA, GC_ROUND_DATA_P);
            RegisterMsg(EPROTOCOL.GC_CAN_MOVE_DATA, GC_CAN_MOVE_DATA_P);
            RegisterMsg(EPROTOCOL.GC_MOVE_DATA, GC_MOVE_DATA_P);
            RegisterMsg(EPROTOCOL.GC_CASTING_SKILLS, GC_CASTING_SKILLS_P);
            RegisterMsg(EPROTOCOL.GC_EXEC_BUFFER, GC_EXEC_BUFFER_P);
            RegisterMsg(EPROTOCOL.GC_CREATE_FIGHTSPRITE, GC_CREATE_FIGHTSPRITE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_HP_UP_LIMIT_CHANGE, GC_HERO_HP_UP_LIMIT_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_HP_CHANGE, GC_HERO_HP_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_STRENGTH_CHANGE, GC_HERO_STRENGTH_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_SPEED_CHANGE, GC_HERO_SPEED_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_MOVE_RANGE_CHANGE, GC_HERO_MOVE_RANGE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_DAMAGERATE_CHANGE, GC_HERO_DAMAGERATE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_DAMAGEDRATE_CHANGE, GC_HERO_DAMAGEDRATE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_DAMAGEREDUCE_CHANGE, GC_HERO_DAMAGEREDUCE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_DAMAGEREBOUND_CHANGE, GC_HERO_DAMAGEREBOUND_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_CONJURE_CHANGE, GC_HERO_CONJURE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_CRITRATE_CHANGE, GC_HERO_CRITRATE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_DODGERATE_CHANGE, GC_HERO_DODGERATE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_SUCKBLOOD_CHANGE, GC_HERO_SUCKBLOOD_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_STATE_CHANGE, GC_HERO_STATE_CHANGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_BACKWARD, GC_HERO_BACKWARD_P);
            RegisterMsg(EPROTOCOL.GC_AOE_COMMON, GC_AOE_COMMON_P);
            RegisterMsg(EPROTOCOL.GC_AOE_RANDOM, GC_AOE_RANDOM_P);
            RegisterMsg(EPROTOCOL.GC_ADD_BUFFER, GC_ADD_BUFFER_P);
            RegisterMsg(EPROTOCOL.GC_DEL_BUFFER, GC_DEL_BUFFER_P);
            RegisterMsg(EPROTOCOL.GC_ADD_ELEMENT, GC_ADD_ELEMENT_P);
            RegisterMsg(EPROTOCOL.GC_HERO_SUCKBLOOD, GC_HERO_SUCKBLOOD_P);
            RegisterMsg(EPROTOCOL.GC_HERO_REBOUND_DAMAGE, GC_HERO_REBOUND_DAMAGE_P);
            RegisterMsg(EPROTOCOL.GC_HERO_ROUND_RANK_DATA, GC_HERO_ROUND_RANK_DATA_P);
            RegisterMsg(EPROTOCOL.GC_HERO_AWARD_DATA, GC_HERO_AWARD_DATA_P);
            RegisterMsg(EPROTOCOL.GC_USER_MOVE_ATTACK_DATA, GC_USER_MOVE_ATTACK_DATA_P);
            RegisterMsg(EPROTOCOL.GC_USER_KILL_BRO, GC_USER_KILL_BRO_P);
            RegisterMsg(EPROTOCOL.GC_USER_RECONNECT_STAGE, GC_USER_RECONNECT_STAGE_P);
            RegisterMsg(EPROTOCOL.GC_USER_RECONNECT_FIRESKILL, GC_USER_RECONNECT_FIRESKILL_P);
            RegisterMsg(EPROTOCOL.GC_USER_BLACKHOLE, GC_USER_BLACKHOLE_P);
            RegisterMsg(EPROTOCOL.GC_USER_FIRESKILL_END, GC_USER_FIRESKILL_END_P);
        }

        /// <summary>
        /// Copies the Unity Vector2Int component by component into the MOVE_REQ position, e.g. (3,
        /// 5) gives pos.X = 3 and pos.Y = 5; the message is logged only after SendPack.
        /// </summary>
        public void CG_MOVE_REQ_P(Vector2Int pos)
        {
            MOVE_REQ data = new MOVE_REQ();
            data.pos.X = pos.x;
            data.pos.Y = pos.y;
            SendPack(EPROTOCOL.CG_MOVE_REQ, data);
            Debug.Log(data);
        }

        public void CG_SKILL_TARGET_POS_REQ_P(int heroID, Vector2Int pos)
        {
            SKILL_TARGET_POS data = new SKILL_TARGET_POS();
            data.pos.X = pos.x;
            data.pos.Y = pos.y;
            data.nHeroID = heroID;
            // bHero comes from the sign of heroID: 0 or any positive id marks a hero target, while
            // a negative id such as -1 sends bHero = false, leaving pos as the target; nHeroID is
            // sent unchanged either way.
            data.bHero = heroID >= 0;
            SendPack(EPROTOCOL.CG_SKILL_TARGET_POS_REQ, data);
            Debug.Log(data);
        }

        /// <summary>
        /// This request and the three after it carry no message body, only the protocol id, through
        /// the single-argument SendPack.
        /// </summary>
        public void CG_HERO_ROUND_RANK_DATA_REQ_P()
        {
            SendPack(EPROTOCOL.CG_HERO_ROUND_RANK_DATA_REQ);
        }

        public void CG_HERO_AWARD_DATA_REQ_P()
        {
            SendPack(EPROTOCOL.CG_HERO_AWARD_DATA_REQ);
        }

        /// <summary>
        /// The view-ads start and finish are two separate protocols, so each call sends its own
        /// packet and no state is kept here between them.
        /// </summary>
        public void CG_USER_VIEWADS_REQ_P()
        {
            SendPack(EPROTOCOL.CG_USER_VIEWADS_REQ);
        }
        public void CG_USER_VIEWADS_FINISH_REQ_P()
        {
            SendPack(EPROTOCOL.CG_USER_VIEWADS_FINISH_REQ);
        }
        #endregion

        #region recv pack process
        /// <summary>
        /// Every handler in this region follows one pattern: create an empty message, fill it with
        /// Load from the packet body, then dispatch it under the handler's own name. The message
        /// type does not always match the protocol name.
        /// </summary>
        private void GC_MAHJ_STARTTIMER_P(PACK pack)
        {
            STARTTIMER data = new STARTTIMER();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_MAHJ_STARTTIMER_P", data);
        }

        private void GC_SCENE_READY_STAGE_DATA_P(PACK pack)
        {
            SCENE_READY_STAGE_DATA data = new SCENE_READY_STAGE_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_SCENE_READY_STAGE_DATA_P", data);
        }
        private void GC_ROUND_DATA_P(PACK pack)
        {
            ROUND_DATA data = new ROUND_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_ROUND_DATA_P", data);
        }
        private void GC_CAN_MOVE_DATA_P(PACK pack)
        {
            CAN_MOVE_DATA data = new CAN_MOVE_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_CAN_MOVE_DATA_P", data);
        }

        private void GC_MOVE_DATA_P(PACK pack)
        {
            MOVE_DATA data = new MOVE_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_MOVE_DATA_P", data);
        }
        /// <summary>
        /// The casting-skill protocol loads an EXEC_SKILL message, so listeners of
        /// "GC_CASTING_SKILLS_P" cast to EXEC_SKILL.
        /// </summary>
        private void GC_CASTING_SKILLS_P(PACK pack)
        {
            EXEC_SKILL data = new EXEC_SKILL();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_CASTING_SKILLS_P", data);
        }

        private void GC_EXEC_BUFFER_P(PACK pack)
        {
            EXEC_BUFFER data = new EXEC_BUFFER();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_EXEC_BUFFER_P", data);
        }

        private void GC_CREATE_FIGHTSPRITE_P(PACK pack)
        {
            CREATE_FIGHTSPRITE data = new CREATE_FIGHTSPRITE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_CREATE_FIGHTSPRITE_P", data);
        }

        /// <summary>
        /// HP limit and HP value arrive as separate protocols with separate message types and
        /// events, so a listener that needs both must subscribe to both.
        /// </summary>
        private void GC_HERO_HP_UP_LIMIT_CHANGE_P(PACK pack)
        {
            HERO_HP_UP_LIMIT_CHANGE data = new HERO_HP_UP_LIMIT_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_HP_UP_LIMIT_CHANGE_P", data);
        }

        private void GC_HERO_HP_CHANGE_P(PACK pack)
        {
            HERO_HP_CHANGE data = new HERO_HP_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_HP_CHANGE_P", data);
        }

        private void GC_HERO_STRENGTH_CHANGE_P(PACK pack)
        {
            HERO_STRENGTH_CHANGE data = new HERO_STRENGTH_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_STRENGTH_CHANGE_P", data);
        }

        private void GC_HERO_SPEED_CHANGE_P(PACK pack)
        {
            HERO_SPEED_CHANGE data = new HERO_SPEED_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_SPEED_CHANGE_P", data);
        }
        private void GC_HERO_MOVE_RANGE_CHANGE_P(PACK pack)
        {
            HERO_MOVE_RANGE_CHANGE data = new HERO_MOVE_RANGE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_MOVE_RANGE_CHANGE_P", data);
        }
        private void GC_HERO_DAMAGERATE_CHANGE_P(PACK pack)
        {
            HERO_DAMAGERATE_CHANGE data = new HERO_DAMAGERATE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_DAMAGERATE_CHANGE_P", data);
        }
        private void GC_HERO_DAMAGEDRATE_CHANGE_P(PACK pack)
        {
            HERO_DAMAGEDRATE_CHANGE data = new HERO_DAMAGEDRATE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_DAMAGEDRATE_CHANGE_P", data);
        }
        private void GC_HERO_DAMAGEREDUCE_CHANGE_P(PACK pack)
        {
            HERO_DAMAGEREDUCE_CHANGE data = new HERO_DAMAGEREDUCE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_DAMAGEREDUCE_CHANGE_P", data);
        }
        private void GC_HERO_DAMAGEREBOUND_CHANGE_P(PACK pack)
        {
            HERO_DAMAGEREBOUND_CHANGE data = new HERO_DAMAGEREBOUND_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_DAMAGEREBOUND_CHANGE_P", data);
        }
        private void GC_HERO_CONJURE_CHANGE_P(PACK pack)
        {
            HERO_CONJURE_CHANGE data = new HERO_CONJURE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_CONJURE_CHANGE_P", data);
        }
        private void GC_HERO_CRITRATE_CHANGE_P(PACK pack)
        {
            HERO_CRITRATE_CHANGE data = new HERO_CRITRATE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_CRITRATE_CHANGE_P", data);
        }
        private void GC_HERO_DODGERATE_CHANGE_P(PACK pack)
        {
            HERO_DODGERATE_CHANGE data = new HERO_DODGERATE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_DODGERATE_CHANGE_P", data);
        }
        private void GC_HERO_SUCKBLOOD_CHANGE_P(PACK pack)
        {
            HERO_SUCKBLOOD_CHANGE data = new HERO_SUCKBLOOD_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_SUCKBLOOD_CHANGE_P", data);
        }
        private void GC_HERO_STATE_CHANGE_P(PACK pack)
        {
            HERO_STATE_CHANGE data = new HERO_STATE_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_STATE_CHANGE_P", data);
        }

        private void GC_HERO_BACKWARD_P(PACK pack)
        {
            HERO_BACKWARD data = new HERO_BACKWARD();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_BACKWARD_P", data);
        }
        

        /// <summary>
        /// The common and random AOE packets have distinct message types, AOE_COMMON and
        /// AOE_RANDOM, and distinct event names.
        /// </summary>
        private void GC_AOE_COMMON_P(PACK pack)
        {
            AOE_COMMON data = new AOE_COMMON();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_AOE_COMMON_P", data);
        }

        private void GC_AOE_RANDOM_P(PACK pack)
        {
            AOE_RANDOM data = new AOE_RANDOM();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_AOE_RANDOM_P", data);
        }


        /// <summary>
        /// Adding and removing a buffer arrive as two protocols, loading ADD_BUFFER and DEL_BUFFER
        /// respectively and dispatched as separate events.
        /// </summary>
        private void GC_ADD_BUFFER_P(PACK pack)
        {
            ADD_BUFFER data = new ADD_BUFFER();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_ADD_BUFFER_P", data);
        }

        private void GC_DEL_BUFFER_P(PACK pack)
        {
            DEL_BUFFER data = new DEL_BUFFER();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_DEL_BUFFER_P", data);
        }

        /// <summary>
        /// Element packets load HERO_ELEMENT_DATA, while the event keeps the protocol-based name
        /// "GC_ADD_ELEMENT_P".
        /// </summary>
        private void GC_ADD_ELEMENT_P(PACK pack)
        {
            HERO_ELEMENT_DATA data = new HERO_ELEMENT_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_ADD_ELEMENT_P", data);
        }

        private void GC_HERO_SUCKBLOOD_P(PACK pack)
        {
            HERO_SUCKBLOOD data = new HERO_SUCKBLOOD();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_SUCKBLOOD_P", data);
        }

        private void GC_HERO_REBOUND_DAMAGE_P(PACK pack)
        {
            HERO_REBOUND_DAMAGE data = new HERO_REBOUND_DAMAGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_REBOUND_DAMAGE_P", data);
        }

        /// <summary>
        /// Rank data is loaded as GAME_ROUND_RANK, while the event keeps the protocol-based name.
        /// </summary>
        private void GC_HERO_ROUND_RANK_DATA_P(PACK pack)
        {
            GAME_ROUND_RANK data = new GAME_ROUND_RANK();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_ROUND_RANK_DATA_P", data);
        }

        private void GC_HERO_AWARD_DATA_P(PACK pack)
        {
            USER_AWARD_DATA data = new USER_AWARD_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_HERO_AWARD_DATA_P", data);
            // After the dispatch call returns, the award's nCurExp, nLevel and nExpLimit are
            // pushed into the lobby's master data through the static MLFramework.Lobby path rather
            // than through Proxy.
            MLFramework.Lobby.LobbyData.master.OnUserExpChanged(data.nCurExp, data.nLevel, data.nExpLimit);


        }

        private void GC_USER_MOVE_ATTACK_DATA_P(PACK pack)
        {
            MOVE_ATTACK_DATA data = new MOVE_ATTACK_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_MOVE_ATTACK_DATA_P", data);
        }

        /// <summary>
        /// Kill notifications load HERO_KILL_DATA, and the event is named after the handler, not
        /// the message type.
        /// </summary>
        private void GC_USER_KILL_BRO_P(PACK pack)
        {
            HERO_KILL_DATA data = new HERO_KILL_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_KILL_BRO_P", data);
        }
        /// <summary>
        /// The two reconnect handlers load RECON_STAGE_DATA and RECON_HERO_FIRESKILL_DATA; they are
        /// registered like any other protocol, and nothing here orders them relative to other
        /// events.
        /// </summary>
        private void GC_USER_RECONNECT_STAGE_P(PACK pack)
        {
            RECON_STAGE_DATA data = new RECON_STAGE_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_RECONNECT_STAGE_P", data);
        }

        private void GC_USER_RECONNECT_FIRESKILL_P(PACK pack)
        {
            RECON_HERO_FIRESKILL_DATA data = new RECON_HERO_FIRESKILL_DATA();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_RECONNECT_FIRESKILL_P", data);
        }

        private void GC_USER_BLACKHOLE_P(PACK pack)
        {
            // The black-hole packet reuses the HERO_HP_CHANGE type, the same one
            // GC_HERO_HP_CHANGE_P loads, so listeners can tell the two apart only by event name.
            HERO_HP_CHANGE data = new HERO_HP_CHANGE();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_BLACKHOLE_P", data);
        }

        /// <summary>
        /// Loads USER_FIRESKILL_END and dispatches it under its handler name, the same pattern as
        /// the rest of this region.
        /// </summary>
        private void GC_USER_FIRESKILL_END_P(PACK pack)
        {
            USER_FIRESKILL_END data = new USER_FIRESKILL_END();
            data.Load(pack.bodyBuf);
            DispatchEvent("GC_USER_FIRESKILL_END_P", data);
        }

        #endregion
    }
}
