/*
 * Logic module that owns one NET connection to a stored server address, or forwards its work to a
 * proxy module. When a proxy is set, ConnectServer and DisConnectServer do nothing, while status
 * checks and sends go to the proxy. ConnectServer drops any old connection, opens a new one and
 * reports the outcome once. After a successful connect it watches for drops and raises
 * OnConnectInterruptedHandler. Message registration and pack building go through the framework's
 * MLMessage.
 */
using System;
using CyveNex;

namespace MainLogic
{
	public class MLLogicNet : MLLogicModule
	{
		private int m_port;
		private NET m_net;
		private MLLogicNet m_proxy;
		private string m_ip = string.Empty;

		public MLLogicNet(){}

		public NET Net{ get{ return m_net; } }

		public MLLogicNet Proxy{ get{ return m_proxy; } set{ this.m_proxy = value; } }

		#region 服务器连接

		/// <summary>
		/// 在NET掉线的时候调用回调
		/// </summary>
		//## 定义委托类型
		public delegate void OnConnectInterruptedHandlerT( NET net );
		public event OnConnectInterruptedHandlerT OnConnectInterruptedHandler;

		public void SetServerNetAddress(string ip, int port)
		{
			m_ip = ip;
			m_port = port;
		}

		public void GetServerNetAddress(out string ip, out int port)
		{
			ip = m_ip;
			port = m_port;
		}

		/// <summary>
		/// Call SetServerNetAddress first. The callback receives the success flag and a result
		/// code, which stays 0 here. With a proxy set, the callback is never invoked.
		/// </summary>
		public void ConnectServer(Action<bool , int> callBack)
		{
			//## 若是代理信！代理工作
			if (m_proxy != null)
			{
				return;
			}

	        if (m_net != null)
	        {
	            m_net.Disconnect();
	        }

			m_net = new NET();
	        m_net.OnConnectCallBack = (NET.ConnectStage stage) =>
	        {
	            // Ignores stages from an older NET object that a later ConnectServer call
	            // replaced.
	            if (stage.net == m_net)
	            {
	                int result = 0;

	                // Cleared so that only the first stage reported for this connection is
	                // handled.
	                m_net.OnConnectCallBack = null;
	                //## 连接成功
	                if (stage.succeeded)
	                {
	                    this.OnConnectedOK();

						//## 监听链接
						m_net.OnConnectInterrupted = OnConnectInterrupted;
					}
					else
					{
						if (m_net != null)
						{
							// On failure the connection is closed and dropped, so
							// IsConnectedServer reports false and SendMsg finds nothing to send
							// on.
							m_net.Close();
							m_net = null;
						}

						this.OnConnectedFaile();
					}
					
					if(callBack != null)
					{
						callBack(stage.succeeded , result);
					}
				}
			};
			m_net.ConnectServer( m_ip , m_port );
		}
		
		/// <summary>
		/// Determines whether this instance is connected server.
		/// </summary>
		/// <returns><c>true</c> if this instance is connected server; otherwise, <c>false</c>.</returns>
		public bool IsConnectedServer()
		{
			if (m_proxy != null)
			{
				return m_proxy.IsConnectedServer();
			}
			
			return m_net != null && m_net.m_bConnect;
		}

		public bool IsConnectingServer()
		{
			if (m_proxy != null)
			{
				return m_proxy.IsConnectingServer();
			}
			
			return m_net != null && m_net.IsConnecting();
		}
		
		public void DisConnectServer()
		{
			//## 若是代理信！代理工作
			if (m_proxy != null)
			{
				return;
			}

			if (m_net != null)
			{
				m_net.Close();
				m_net = null;
			}
		}
		
		virtual protected void OnConnectedOK(){}
		
		virtual protected void OnConnectedFaile(){}

		/// <summary>
		/// 掉线之后回调此函数
		/// </summary>
		/// <param name="net">Net.</param>
		void OnConnectInterrupted(NET net)
		{
			if (OnConnectInterruptedHandler != null)
			{
				OnConnectInterruptedHandler(net);
			}
	    }

	    #endregion

	    #region 消息

	    /// <summary>
	    /// The enum value is cast to uint to form the dispatch key, and the same cast is used by
	    /// the other registration and pack methods.
	    /// </summary>
	    public bool RegisterMsg(EPROTOCOL uMsgID, MLNetPACKDispatch.NetMsgProc proc)
	    {
	        return this.Framework.Message.RegisterNetMsgProc((uint)uMsgID, proc);
	    }

	    public bool RegisterProObj(EPROTOCOL uMsgID, MLProtoObjectDispatch.ProtoObjectProc proc)
	    {
	        return this.Framework.Message.RegisterProObjProc((uint)uMsgID, proc);
	    }

	    public bool RegisterProObj<T>(EPROTOCOL uMsgID, MLProtoObjectDispatch.ProtoObjectProc proc) where T : IProtoObject, new()
	    {
	        return this.Framework.Message.RegisterProObjProc<T>((uint)uMsgID, proc);
	    }

		public PACK MakePack(EPROTOCOL msg, IProtoObject obj)
		{
			var pack = Framework.Message.CreateSendPack((uint)msg);
			// Dump writes obj into the pack body after the header has been prepared.
			obj.Dump(pack.bodyBuf);
			return pack;
		}

	    public PACK MakePack(EPROTOCOL msg)
	    {
	        return Framework.Message.CreateSendPack((uint)msg);
	    }

	    public void SendMsg(PACK pack)
	    {
			// The proxy's own SendMsg sends the pack and returns it to the pool.
			if (m_proxy != null)
			{
				m_proxy.SendMsg(pack);
				return;
			}

			if (m_net != null)
			{
				m_net.Send(pack.GetPackBytes());
				// The pack goes back to MLMessage's pool right after its bytes are handed to Send,
				// so callers must not touch it afterwards.
				this.Framework.Message.DestroySendPack(pack);
			}
	    }

	    public void SendPack(EPROTOCOL msg, IProtoObject obj)
	    {
	        SendMsg(MakePack(msg, obj));
	    }

	    public void SendPack(EPROTOCOL msg)
	    {
	        SendMsg(MakePack(msg));
	    }

	    #endregion
	}
}
