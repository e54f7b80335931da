/*
 * Routes raw packs to handlers registered per operate code, running them in registration order.
 * Unregistering sets a handler's slot to null, so dispatch can skip it, and each dispatch then
 * removes one null entry. DispatchMessage reports whether any non-null handler ran, which
 * MLMessage uses to decide on its unhandled-code log.
 */
using System.Collections.Generic;
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public class MLNetPACKDispatch : IMLMessageDispatch
	{
	    public delegate void NetMsgProc(PACK pack);

	    private Dictionary<uint, List<NetMsgProc>> m_netMsgDispatch = new Dictionary<uint, List<NetMsgProc>>();

	    /// <summary>
	    /// Dispatchs the message.
	    /// </summary>
	    /// <param name="pack">Pack.</param>
	    /// <returns>是否有消息处理</returns>
	    public bool DispatchMessage(PACK pack)
	    {
	        var hasListenners = false;
	        List<NetMsgProc> procs = null;
	        if (m_netMsgDispatch.TryGetValue(pack.head.operateCode, out procs))
	        {
	            for (var i = 0; i < procs.Count; ++i)
	            {
	                // Null slots come from UnregisterNetMsgProc and are skipped.
	                if (procs[i] != null)
	                {
	                    //## 先重置
	                    pack.bodyBuf.gSize = 0;
	                    procs[i](pack);
	                    hasListenners = true;
	                }
	            }
	            // List.Remove drops only the first null slot on each dispatch.
	            procs.Remove(null);
	        }
	        return hasListenners;
	    }
	    
	    public bool HaveMessageKty(uint key)
	    {
	        return m_netMsgDispatch.ContainsKey(key);
	    }

	    /// <summary>
	    /// Registers the net message proc.
	    /// </summary>
	    /// <returns><c>true</c>, if net message proc was registered, <c>false</c> otherwise.</returns>
	    /// <param name="uMsgID">U message I.</param>
	    /// <param name="proc">Proc.</param>
	    public bool RegisterNetMsgProc(uint uMsgID, NetMsgProc proc)
	    {
	        if (!m_netMsgDispatch.ContainsKey(uMsgID))
	        {
	            m_netMsgDispatch[uMsgID] = new List<NetMsgProc>();
	        }
	        var procs = m_netMsgDispatch[uMsgID];
	        // The same handler can be added twice and then runs twice for each pack. The method
	        // always returns true.
	        procs.Add(proc);
	        return true;
	    }

	    public void UnregisterNetMsgProc(uint uMsgID, NetMsgProc proc)
	    {
	        // Indexing throws KeyNotFoundException when nothing was ever registered for this code.
	        var procs = m_netMsgDispatch[uMsgID];
	        for (var i = 0; i < procs.Count; ++i)
	        {
	            if (procs[i] == proc)
	            {
	                procs[i] = null;
	            }
	        }
	    }
	}
}
