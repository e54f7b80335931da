/*
 * Routes packs to handlers that receive a decoded proto object. Registering a handler for a code
 * also registers how to build that code's object. The generic form records T in the factory, and
 * the plain form records no type, so its handlers receive null. On dispatch the object is built
 * and loaded once, on reaching the first live handler. That same instance then goes to every
 * handler for the code.
 */
using System.Collections.Generic;
using CyveNex;
using UnityEngine;

namespace MainLogic
{
	public class MLProtoObjectDispatch : IMLMessageDispatch
	{
	    public delegate void ProtoObjectProc(uint uMsgId, _PACK_HEAD head, IProtoObject protoObject);

	    ProtoObjectFactory m_protoObjectFactory = new ProtoObjectFactory();

	    private Dictionary<uint, List<ProtoObjectProc>> m_protoObjectDispatch = new Dictionary<uint, List<ProtoObjectProc>>();

	    public MLProtoObjectDispatch() { }

	    /// <summary>
	    /// 
	    /// NOTE:
	    /// Head加上Proxy结构之后，这里处理有所变动
	    /// </summary>
	    /// <param name="pack">Pack.</param>
	    /// <returns>是否有消息处理</returns>
	    public bool DispatchMessage(PACK pack)
	    {
	        var hasListenners = false;
	        List<ProtoObjectProc> protoObjectDispatchs = null;
	        // Ensures the object is created and loaded at most once per pack, however many
	        // handlers follow.
	        var objectNotCreated = true;
	        if (m_protoObjectDispatch.TryGetValue(pack.head.operateCode, out protoObjectDispatchs))
	        {
	            IProtoObject protoObject = null;
	            for (var i = 0; i < protoObjectDispatchs.Count; ++i)
	            {
	                if (protoObjectDispatchs[i] != null)
	                {
	                    if (objectNotCreated)
	                    {
	                        // Set as soon as a live handler exists, even when the factory yields
	                        // no object.
	                        hasListenners = true;

	                        //## pack-bodyBuf数据解析成protoObject
	                        protoObject = m_protoObjectFactory.CreateProtoObject(pack.head.operateCode);

	                        if (protoObject != null)
	                        {
	                            //## 先重置
	                            pack.bodyBuf.gSize = 0;
	                            // Load fills the new object from the body buffer, after gSize has
	                            // been zeroed.
	                            protoObject.Load(pack.bodyBuf);
	                        }

	                        objectNotCreated = false;
	                    }

	                    //## 方法分发而已
	                    protoObjectDispatchs[i](pack.head.operateCode, pack.head, protoObject);
	                }
	            }
	            // Only the first null slot left by UnregisterProObjProc is removed on each
	            // dispatch.
	            protoObjectDispatchs.Remove(null);
	        }
	        return hasListenners;
	    }

	    public bool HaveMessageKty(uint key)
	    {
	        return m_protoObjectDispatch.ContainsKey(key);
	    }

	    public bool RegisterProObjProc<T>(uint uMsgId, ProtoObjectProc proc) where T : IProtoObject, new()
	    {
	        if (!m_protoObjectDispatch.ContainsKey(uMsgId))
	        {
	            m_protoObjectDispatch[uMsgId] = new List<ProtoObjectProc>();
	        }
	        var protoObjectProcs = m_protoObjectDispatch[uMsgId];
	        protoObjectProcs.Add(proc);
	        // If code 5 first registered type A and now registers B, the factory keeps A and logs
	        // a conflict.
	        m_protoObjectFactory.RegisterCreator<T>(uMsgId);
	        return true;
	    }

	    public bool RegisterProObjProc(uint uMsgId, ProtoObjectProc proc)
	    {
	        if (!m_protoObjectDispatch.ContainsKey(uMsgId))
	        {
	            m_protoObjectDispatch[uMsgId] = new List<ProtoObjectProc>();
	        }
	        var protoObjectProcs = m_protoObjectDispatch[uMsgId];
	        protoObjectProcs.Add(proc);
	        m_protoObjectFactory.RegisterCreator(uMsgId);
	        return true;
	    }

	    public void UnregisterProObjProc(uint uMsgId, ProtoObjectProc proc)
	    {
	        // Throws KeyNotFoundException when the code was never registered.
	        var protoObjectDispatchs = m_protoObjectDispatch[uMsgId];
	        for (var i = 0; i < protoObjectDispatchs.Count; ++i)
	        {
	            if (protoObjectDispatchs[i] == proc)
	            {
	                protoObjectDispatchs[i] = null;
	            }
	        }

	    }
	}
}
