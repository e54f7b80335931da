/*
 * Central hub for framework messages. ProcessNetMessage hands each incoming pack first to the
 * typed proto-object handlers, then to the raw handlers registered per code. It logs any defined
 * code that has neither kind of handler, and finally passes every pack to the catch-all handlers.
 * The hub also pools outgoing PACK objects and, through static queues keyed by type, recycles
 * proto message objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CyveNex;
using UnityEngine;

namespace MainLogic
{
	public class MLMessage
	{

	    /// <summary>
	    /// One-shot flag: the code of the next processed pack is logged as an error, then the flag
	    /// clears itself.
	    /// </summary>
	    public bool NeedShowMessage = false;

	    internal MLFramework m_framework;

	    private MLNetPACKDispatch m_mLNetPACKDispatch = new MLNetPACKDispatch();

	    private List<MLNetPACKDispatch.NetMsgProc> m_defaultDispatchMsg = new List<MLNetPACKDispatch.NetMsgProc>();

	    private MLProtoObjectDispatch m_mLProtoObjectDispatch = new MLProtoObjectDispatch();
	    
		private Queue<PACK> sendPackQueue = new Queue<PACK>();
		
		/// <summary>
		/// Static, so pooled messages are shared by all MLMessage instances, with one queue for
		/// each type.
		/// </summary>
		static Dictionary<Type , Queue<object>> netMsgSet = new Dictionary<Type, Queue<object>>();

		public MLMessage() { }
		
		public static T CreateNetMsg<T>() where T : class, IProtoObject, new()
		{
			Queue<object> msgs;
			// Returns a pooled object when the queue for T holds one, otherwise a new T.
			if (netMsgSet.TryGetValue(typeof(T), out msgs) && msgs.Count > 0)
			{
				return msgs.Dequeue() as T;
			}
			
			return new T();
		}
		
		public static void DestroyNetMsg<T>(T t) where T : class ,IProtoObject
		{
			Queue<object> msgs;
			// Keyed by the compile-time type T, so an object passed as a base type lands in that
			// base type's queue.
			if (netMsgSet.TryGetValue(typeof(T), out msgs))
			{
				msgs.Enqueue(t);
			}
			else
			{
				msgs = new Queue<object>();
				netMsgSet.Add(typeof(T), msgs);
				msgs.Enqueue(t);
			}
		}
		
	    #region net message

	    public bool RegisterNetMsgProc(uint uMsgID, MLNetPACKDispatch.NetMsgProc proc)
	    {
	        return m_mLNetPACKDispatch.RegisterNetMsgProc(uMsgID, proc);
	    }

	    public void UnregisterNetMsgProc(uint uMsgID, MLNetPACKDispatch.NetMsgProc proc)
	    {
	        m_mLNetPACKDispatch.UnregisterNetMsgProc(uMsgID, proc);
	    }

	    /// <summary>
	    /// 所有PACK消息的消息处理.
	    /// </summary>
	    /// <returns><c>true</c>, if net msg proc was registered, <c>false</c> otherwise.</returns>
	    /// <param name="proc">Proc.</param>
	    public bool RegisterDispatchNetMsgProc(MLNetPACKDispatch.NetMsgProc proc)
	    {
	        // A duplicate handler is ignored, and the method returns true either way.
	        if (!m_defaultDispatchMsg.Contains(proc))
	        {
	            m_defaultDispatchMsg.Add(proc);
	        }
	        return true;
	    }

	    /// <summary>
	    /// 所有PACK消息的消息处理.
	    /// </summary>
	    /// <param name="proc">Proc.</param>
	    public void UnregisterDispatchNetMsgProc(MLNetPACKDispatch.NetMsgProc proc)
	    {
	        // Matching entries are set to null rather than removed, so unregistering during
	        // dispatch does not shift indices. The dispatch loop skips the nulls.
	        for (var i = 0; i < m_defaultDispatchMsg.Count; ++i)
	        {
	            if (m_defaultDispatchMsg[i] == proc)
	            {
	                m_defaultDispatchMsg[i] = null;
	            }
	        }
	    }

	    #endregion

	    #region ProtoObject

	    public bool RegisterProObjProc<T>(uint uMsgId, MLProtoObjectDispatch.ProtoObjectProc proc) where T : IProtoObject, new()
	    {
	        return m_mLProtoObjectDispatch.RegisterProObjProc<T>(uMsgId, proc);
	    }

	    public bool RegisterProObjProc(uint uMsgId, MLProtoObjectDispatch.ProtoObjectProc proc)
	    {
	        return m_mLProtoObjectDispatch.RegisterProObjProc(uMsgId, proc);
	    }

	    public void UnregisterProObjProc(uint uMsgId, MLProtoObjectDispatch.ProtoObjectProc proc)
	    {
	        m_mLProtoObjectDispatch.UnregisterProObjProc(uMsgId, proc);
	    }

	    #endregion

	    #region PACK缓存池

	    public PACK CreateSendPack(uint uMsgID)
	    {
	        PACK pack = null;
			// Reuses a pooled pack when one is free, resetting it and setting its code. Either way
			// the header then gets the lobby UID.
			if (sendPackQueue.Count < 1)
			{
				pack = new PACK(uMsgID);
			}
	        else
	        {
	            pack = sendPackQueue.Dequeue();
	            pack.Reset();
	            pack.head.operateCode = uMsgID;
	        }
	        // Needs the Lobby module and its LobbyData. A UID of 42, for example, makes the
	        // header's wUId 42.
	        pack.head.wUId = (uint)MLFramework.Lobby.LobbyData.UID;
	        return pack;
	    }

	    public void DestroySendPack(PACK pack)
	    {
	        // Contains keeps the same pack from being queued twice, but it scans the whole queue,
	        // so its cost grows with the pool size.
	        if (!sendPackQueue.Contains(pack))
	        {
	            sendPackQueue.Enqueue(pack);
	        }
	    }

	    #endregion

	    #region 消息解析

	    public void ProcessNetMessage(PACK pack)
	    {
	        if (NeedShowMessage)
	        {
	            Debug.LogError("PACK code " + pack.head.operateCode);
	            NeedShowMessage = false;
	        }

	        // Both dispatchers run for every pack, typed handlers before raw ones. Their results
	        // only decide whether the unhandled log fires.
	        var hasListennerForProtoObject = m_mLProtoObjectDispatch.DispatchMessage(pack);
	        var hasListennerForNetMsg = m_mLNetPACKDispatch.DispatchMessage(pack);
			
	        if (!hasListennerForProtoObject && !hasListennerForNetMsg)
	        {
	            //##<注释了消息还没有转入的协议>
	            EPROTOCOL code = (EPROTOCOL)(int)pack.head.operateCode;
	            // Only codes defined in EPROTOCOL are logged as unhandled, so unknown numbers pass
	            // silently.
	            bool isProtocol = Enum.IsDefined(typeof(EPROTOCOL), code);
	            if (isProtocol)
	            {
	                Debug.Log("###***   UnSolved PACK code:" + code + "     ***###");
	            }
	        }
	        
	        //## 进行默认的消息处理
	        for (var i = 0; i < m_defaultDispatchMsg.Count; ++i)
	        {
	            if (m_defaultDispatchMsg[i] != null)
	            {
	                //## 先重置
	                pack.bodyBuf.gSize = 0;
	                m_defaultDispatchMsg[i](pack);
	            }
	        }
	        // List.Remove drops only the first null entry on each pass.
	        m_defaultDispatchMsg.Remove(null);
	    }
	    #endregion

	}
}
