/*
 * A non-blocking TCP client that resolves a host name, connects, and then moves bytes through two
 * fixed-size ring buffers. ConnectServer starts an asynchronous DNS lookup and subscribes
 * CheckConnectOp to NETManager.TickArray. That polling step creates the socket and begins the
 * connect; once the connect completes it calls Init, which allocates the buffers, makes the socket
 * non-blocking and registers the instance with NETManager. From then on NETManager calls Tick each
 * frame: readable bytes go into the receive ring, bytes queued by Send go out when the socket is
 * writable, and ProcessMessage splits the received bytes into length-prefixed frames for the
 * static OnRecvData. Errors are reported through OnConnectCallBack and end in Disconnect.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using System.Net;
using CyveNex;

namespace CyveNex
{
	/// <summary>
	/// 网络连接
	/// </summary>
    public class NET
    {
        //网络
        private Socket m_Socket;
        /// <summary>
        /// 是否已经连接
        /// </summary>
        public bool m_bConnect = false;
        /// <summary>
        /// 数据包头的大小
        /// </summary>
        const int m_iMsgHeadSize = sizeof(UInt16);
        ////接收缓冲
        private int m_iRecvbufSize;
        /// <summary>
        /// The receive ring is filled at Tail by ProcessRecv and read from Head by GetMsg and
        /// DelMsg. Head == Tail means empty, and the reads always leave one slot free so that a
        /// full ring never looks empty.
        /// </summary>
        private byte[] m_arrRecvbuf;
        private int m_iRecvbufTail = 0;
        private int m_iRecvbufHead = 0;
        //发送缓冲
        private int m_iSendbufSize;
        /// <summary>
        /// The send ring is appended at Tail by Push and drained from Head by ProcessSend. Push
        /// keeps one byte unused, so Tail never catches up with Head from behind.
        /// </summary>
        private byte[] m_arrSendbuf;
        private int m_iSendbufTail = 0;
        private int m_iSendbufHead = 0;

        /// <summary>
        /// Holds one of the Connect_* constants. While it is Connect_Process, a new ConnectServer
        /// call is refused.
        /// </summary>
        private Int32 m_state = Connect_None;
        //最后一次收到消息的时间
        private DateTime m_lastActiviTime;

        /// <summary>
        /// Every ConnectStage passed here has completed set to true. It is raised when an attempt
        /// finishes (success or failure) and also on later receive or socket errors.
        /// </summary>
        public System.Action<ConnectStage> OnConnectCallBack;

        /// <summary>
        /// Raised from Disconnect only when m_bConnect was true, which means only after Init has
        /// succeeded.
        /// </summary>
        public System.Action<NET> OnConnectInterrupted;

        /// <summary>
        /// The result object passed to OnConnectCallBack. ToString returns a success text, the
        /// errorCode on failure, or a progress text while completed is false.
        /// </summary>
        public class ConnectStage
		{
			public Boolean completed;
			public Boolean succeeded;
			/// <summary>
			/// Holds an exception message, a SocketError name or a short fixed text, depending on
			/// the path that failed. It is empty on success.
			/// </summary>
			public String errorCode;

			public NET net;
            public ConnectStage() { }
			public override string ToString()
			{
				if(completed)
				{
					if(succeeded)
					{
						return "connect succeeded.";
					}
					else
					{
						
						return errorCode;
					}
				}
				else
				{
					return "connecting... ";
				}
			}
		}

		/// <summary>
		/// The sizes are only stored here. The arrays are allocated by Init on the first successful
		/// connect and reused by later connects of the same instance.
		/// </summary>
		public NET(Int32 iSendbufSize, Int32 iRecvbufSize)
		{
			m_iRecvbufSize = iRecvbufSize;
			m_iSendbufSize = iSendbufSize;
			m_bConnect = false;
		}

		public NET()
        {
            // The default is 131072 bytes for each direction.
            m_iRecvbufSize = 128 * 1024;
			m_iSendbufSize = 128 *1024;
			m_bConnect = false;
        }

        /// <summary>
        /// Raw Connect_* value: 0 none, 2 in progress, 1 connected, -1 failed or dropped.
        /// </summary>
        public int State
        {
            get { return m_state; }
        }

        /// <summary>
        /// Set when a connect succeeds and again each time ProcessMessage delivers a frame.
        /// </summary>
        public DateTime lastAcitveTime
        {
            get { return m_lastActiviTime; }
        }

		public bool IsConnecting()
		{
			return State == Connect_Process;
		}
       
        /// <summary>
        /// 初始化
        /// </summary>
        private bool Init()  
        {
            // Runs only from CheckConnectOp, after the asynchronous connect has completed with the
            // socket connected.
            try
            {
                if (m_arrRecvbuf == null)
                {
                    m_arrRecvbuf = new byte[m_iRecvbufSize];
                }
                // The indices are reset on every call, so a reconnect starts with empty rings even
                // when the arrays are reused.
                m_iRecvbufTail = m_iRecvbufHead = 0;

                if (m_arrSendbuf == null)
                {
                    m_arrSendbuf = new byte[m_iSendbufSize];

                }
                m_iSendbufTail = m_iSendbufHead = 0;

                // Non-blocking mode lets the Send and Receive calls in Tick return at once; a
                // socket error code of WouldBlock is then treated as "nothing now" rather than a
                // failure.
                m_Socket.Blocking = false;
                // m_bConnect gates Tick, Send and ProcessRecv. NETManager.Tick drops any entry
                // whose flag is false.
                m_bConnect = true;
				m_state = Connect_Succeed;
				// Registration is what makes NETManager.Tick call this instance's Tick. AddNetCell
				// ignores an instance that is already listed.
				NETManager.instance.AddNetCell(this);
                return true;
            }
            catch(System.Exception er)
            {
                NetDebuger.Log("网络断开或没连接到服务器");
                NetDebuger.Log(er.Message);   
                return false;
            }
        }

        /// <summary>
        /// DNS查询状态
        /// </summary>
        private enum LookupDNS : Int32
        {
            /// <summary>
            /// 未请求过
            /// </summary>
            Empty = 0,
            /// <summary>
            /// 正在查询
            /// </summary>
            Looking = 1,
            /// <summary>
            /// 失败
            /// </summary>
            Faile = 2,
            /// <summary>
            /// 成功
            /// </summary>
            Ok = 3
        }
        //IP
        private String m_szIP = "127.0.0.1";
        /// <summary>
        /// 端口号
        /// </summary>
        private Int32 m_iPort = 9000;
        /// <summary>
        /// DSN状态
        /// </summary>
        private LookupDNS m_lookupDNS = LookupDNS.Empty;
        // m_requestedServerHost has the host name for host.
        private String m_requestedServerHost = String.Empty;
        /// <summary>
        /// 正在连接的异步操作
        /// </summary>
        private IAsyncResult connectResult = null;

        /// <summary>
        /// Static completion callback for BeginGetHostAddresses; the NET instance arrives as
        /// AsyncState. It may run away from the tick thread, so it only writes m_szIP and
        /// m_lookupDNS, and CheckConnectOp acts on them at the next tick.
        /// </summary>
        private static void GetHostAddressesCallback(IAsyncResult ar)
        {
            try
            {
                IPAddress[] host = System.Net.Dns.EndGetHostAddresses(ar);
                NET n = (NET)ar.AsyncState;//Get the net instance

                if (host.Length == 0)
                {
                    NetDebuger.LogError("DNS lookup failed for:" + n.m_requestedServerHost);
                    n.m_lookupDNS = LookupDNS.Faile;
                }
                else
                {
                    //Get the first IP for start
                    n.m_szIP = host[0].ToString();
                    n.m_lookupDNS = LookupDNS.Ok;
                    NetDebuger.Log("Async DNS Result:" + n.m_szIP + " for " + n.m_requestedServerHost + ": " + n.m_szIP);
                }
            }
            catch (SocketException e)
            {
                NET n = (NET)ar.AsyncState;//Get the net instance
                NetDebuger.LogError("DNS resolution failed: " + e.ErrorCode);
                NetDebuger.Log("Exception:" + e);
                n.m_lookupDNS = LookupDNS.Faile;
            }
        }

        /// <summary>
        /// 异步连接服务器
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <returns></returns>
        public bool ConnectServer(String strIP, Int32 iPort)
        {
            // A call made while an attempt is running returns false and leaves that attempt
            // untouched.
            if (m_state ==  Connect_Process)
            {
                return false;
            }

            NETIpToDomain.ConvertAddress(strIP);
            NetDebuger.Log("Begin connect " + strIP + ":" + iPort);
            // Disconnect closes any earlier socket, raises OnConnectInterrupted if a connection
            // was live, and removes CheckConnectOp from TickArray. It must run before the
            // subscription below; otherwise it would remove that subscription again, and repeated
            // calls could not stack duplicate handlers.
            Disconnect();
            try
            {
                m_state = Connect_Process;
                m_lookupDNS = LookupDNS.Looking;
                m_requestedServerHost = strIP;
                m_iPort = iPort;
                // CheckConnectOp is polled on every NETManager tick until the attempt ends; it
                // unsubscribes itself on DNS failure or when the connect completes.
                NETManager.instance.TickArray += CheckConnectOp;
                // A return of true only means the attempt has started. The outcome arrives later
                // through OnConnectCallBack.
                System.Net.Dns.BeginGetHostAddresses(strIP, new AsyncCallback(GetHostAddressesCallback), this);
            }
            catch (System.Exception er)
            {
                // Only synchronous failures while starting the lookup land here. They are reported
                // as a completed failed stage, the polling subscription is undone, and the method
                // returns false.
                m_state = Connect_Fail;
                if (OnConnectCallBack != null)
                {
					ConnectStage cs = new ConnectStage();
					cs.completed = true;
					cs.succeeded = false;
					cs.errorCode = er.Message;
					cs.net = this;
					OnConnectCallBack(cs);
                } 
				NETManager.instance.TickArray -= CheckConnectOp;
                NetDebuger.Log("没连接到服务器");
                SocketException se = er as SocketException;
                NetDebuger.LogError(er.ToString());
                return false;
            }
            return true;
        }

        void ConnectServerCallback(IAsyncResult ar)
        {
            // Only logs and calls EndConnect; success is detected by CheckConnectOp polling
            // connectResult.IsCompleted. A refused connect makes EndConnect throw on this pool
            // thread, which would end the process, so it is logged instead.
            Socket handler = ar.AsyncState as Socket;
            NetDebuger.Log(ar + "," + ar.IsCompleted + "," + handler.Connected);
            try
            {
                handler.EndConnect(ar);
            }
            catch (SocketException e)
            {
                NetDebuger.Log(e.Message);
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {   
            // The callbacks are cleared before Disconnect runs, so Close never raises
            // OnConnectInterrupted or OnConnectCallBack.
            connectResult = null;
			OnConnectCallBack = null;
			OnConnectInterrupted = null;
		
			Disconnect();
		}

		/// <summary>
		/// 断开连接
		/// </summary>
		public void Disconnect()
        {
            // connectResult is set only between BeginConnect and CheckConnectOp noticing
            // completion. EndConnect waits for that pending connect to finish before the socket is
            // closed below.
            if (connectResult != null)
            {
                Socket handler = connectResult.AsyncState as Socket;
                handler.EndConnect(connectResult);
                connectResult = null;
            }

            if (m_Socket != null)
            {
                m_Socket.Close();
                m_Socket = null;
            }
            
            // Only an established connection moves to Connect_Fail and notifies listeners. Closing
            // a socket that was still connecting does neither.
            if (m_bConnect == true)
            {
                m_bConnect = false;
            
                m_state = Connect_Fail;
            
                NotifyConnectClosed();
            }

            connectResult = null;
            // Removing a delegate that is not subscribed leaves TickArray unchanged, so this line
            // is harmless when nothing is pending.
            NETManager.instance.TickArray -= CheckConnectOp;
        }

        /// <summary>
        /// Called only from Disconnect, after the socket has already been closed and set to null.
        /// </summary>
        void NotifyConnectClosed()
        {
            NetDebuger.LogWarning("Connect closed " + m_szIP + ":" + m_iPort.ToString());
            NetDebuger.Log("网络断开或没连接到服务器");
            if (OnConnectInterrupted != null)
            {
                OnConnectInterrupted(this);
            }
        }
        
        /// <summary>
        /// Counts the unread bytes in the receive ring. For example, with size 16, head 12 and tail
        /// 3 the result is 16 - 12 + 3 = 7: four bytes before the array end and three from index 0.
        /// </summary>
        private Int32 GetRecvbufLen()
        {
            if (m_iRecvbufHead < m_iRecvbufTail)
            {
                return m_iRecvbufTail - m_iRecvbufHead;
            }
            else if (m_iRecvbufHead > m_iRecvbufTail)
            {
                return m_iRecvbufSize - m_iRecvbufHead + m_iRecvbufTail;
            }
            else
            {
                return 0;
            }            
        }
       
        /// <summary>
        /// Copies msg into the send ring at Tail, splitting it at the array end when needed.
        /// Nothing is sent here; ProcessSend writes the bytes on a later Tick.
        /// </summary>
        private void Push(byte[] msg)
        {
            int iLen = msg.Length;
            int iLeftLen;
            if (m_iSendbufHead <= m_iSendbufTail)
            {
                // Free space is the ring capacity minus the queued bytes minus the one reserved
                // slot. With size 16, head 4 and tail 10: 16 - 10 + 4 - 1 = 9 bytes.
                iLeftLen = m_iSendbufSize - m_iSendbufTail + m_iSendbufHead - 1;
            }
            else
            {
                iLeftLen = m_iSendbufHead - m_iSendbufTail - 1;
            }

            // A message larger than the free space is not queued at all; no part of it is written.
            if (iLen > iLeftLen)
            {
                return;
            }

            if (m_iSendbufHead <= m_iSendbufTail)
            {
                // With Head at 0, the space check has already limited the message to size - tail -
                // 1 bytes, so it fits before the array end without a split.
                if (m_iSendbufHead == 0)
                {
                    Buffer.BlockCopy(msg, 0, m_arrSendbuf, m_iSendbufTail, msg.Length);
                }
                else
                {
                    Int32 iCanUse = m_iSendbufSize - m_iSendbufTail;
                    if (msg.Length <= iCanUse)
                    {
                        Buffer.BlockCopy(msg, 0, m_arrSendbuf, m_iSendbufTail, msg.Length);
                    }
                    else
                    {
                        // Split copy: the first iCanUse bytes fill up to the array end and the
                        // rest start at index 0. With size 16, tail 14 and a 5-byte message, 2
                        // bytes go to 14..15, 3 bytes go to 0..2, and Tail becomes (14 + 5) % 16 =
                        // 3.
                        Buffer.BlockCopy(msg, 0, m_arrSendbuf, m_iSendbufTail, iCanUse);
                        Buffer.BlockCopy(msg, iCanUse, m_arrSendbuf, 0, msg.Length - iCanUse);
                    }
                }
            }
            else
            {
                // When Head is ahead of Tail, the free region is one contiguous block between
                // them.
                Buffer.BlockCopy(msg, 0, m_arrSendbuf, m_iSendbufTail, msg.Length);
            }

            m_iSendbufTail = (m_iSendbufTail + msg.Length) % m_iSendbufSize;
        }

        /// <summary>
        /// Peeks at len bytes starting at Head without moving Head. DelMsg consumes them. The
        /// method returns null when fewer than len bytes are buffered.
        /// </summary>
        public byte[] GetMsg(uint len)     //界定:从接收缓冲区读取数据,但是收到包头足够长,但是没收到整个数据包,外面需要判断下
        {
            if (GetRecvbufLen() < len)
            {
                return null;
            }
                       
            byte[] pBuffer = new byte[len];
            if (m_iRecvbufHead < m_iRecvbufTail)
            {
                Buffer.BlockCopy(m_arrRecvbuf, m_iRecvbufHead, pBuffer, 0, (int)len);
            }
            else
            {
                // Wrapped case: iValid1 bytes remain up to the array end, and a longer read
                // continues from index 0.
                Int32 iValid1 = m_iRecvbufSize - m_iRecvbufHead;
                if (len <= iValid1)
                {
                    Buffer.BlockCopy(m_arrRecvbuf, m_iRecvbufHead, pBuffer, 0, (int)len);
                }
                else
                {
                    Buffer.BlockCopy(m_arrRecvbuf, m_iRecvbufHead, pBuffer, 0, iValid1);
                    Buffer.BlockCopy(m_arrRecvbuf, 0, pBuffer, iValid1, (int)len-iValid1);
                }
            }
            
            return pBuffer;
        }
        
        /// <summary>
        /// Advances Head by len modulo the ring size. A len larger than the buffered count is
        /// ignored, which leaves the ring unchanged.
        /// </summary>
        private void DelMsg(uint len)
        {
            if (GetRecvbufLen() < len)
            {
                return;
            }

            m_iRecvbufHead = (m_iRecvbufHead + (int)len) % m_iRecvbufSize;
        }
        
        /// <summary>
        /// Empty is detected as both indices being 0. This holds because Push never makes Tail
        /// equal Head, and ProcessSend resets both indices once the ring drains.
        /// </summary>
        private bool IsNeedSendData()
        {
            if (m_iSendbufTail == 0 && m_iSendbufTail == m_iSendbufHead)
            {
                return false;
            }
            return true;
        }
        

        /// <summary>
        /// Writes as much as the non-blocking socket accepts. In the contiguous case it sends
        /// Head..Tail. In the wrapped case it sends Head..end, and only if all of that went out
        /// does it continue from 0 to Tail. A partial send just advances Head, leaving the rest for
        /// a later Tick.
        /// </summary>
        private void ProcessSend()
        {
            try
            {
                if (m_iSendbufHead < m_iSendbufTail)
                {
                    Int32 iCanSendLen = m_iSendbufTail-m_iSendbufHead;
                    Int32 iSendLen = m_Socket.Send(m_arrSendbuf, m_iSendbufHead, iCanSendLen, SocketFlags.None);
                    m_iSendbufHead += iSendLen;
                }
                else if (m_iSendbufHead > m_iSendbufTail)
                {
                    Int32 iCanSendLen = m_iSendbufSize-m_iSendbufHead;
                    Int32 iSendLen = m_Socket.Send(m_arrSendbuf, m_iSendbufHead, iCanSendLen, SocketFlags.None);
                    m_iSendbufHead += iSendLen;

                    if (iSendLen == iCanSendLen)
                    {
                        m_iSendbufHead = 0;
                        iCanSendLen = m_iSendbufTail;
                        iSendLen = m_Socket.Send(m_arrSendbuf, m_iSendbufHead, iCanSendLen, SocketFlags.None);
                        m_iSendbufHead += iSendLen;
                    }
                }

                // Resetting both indices to 0 on drain is the empty state that IsNeedSendData
                // tests for.
                if (m_iSendbufTail == m_iSendbufHead)
                {
                    m_iSendbufTail = 0;
                    m_iSendbufHead = 0;
                }
            }
            catch (SocketException s)
            {
                 // WouldBlock is only logged there; any other error reports failure and
                 // disconnects.
                 ProcSocketException(s);
            }
        }
        
        /// <summary>
        /// Called only after Poll reports the socket readable. It reads into the free part of the
        /// receive ring while keeping one slot unused.
        /// </summary>
        private void ProcessRecv()
        {
            if (!m_bConnect)
            {
                return;
            }

            try
            {
                Int32 iCanRecv = 0;
                Int32 iRecvLen = 0;
                SocketError socketOpError = SocketError.Success;

                if (m_iRecvbufHead <= m_iRecvbufTail)
                {
                    // With Head at 0, the last array slot must stay free, so at most size - tail -
                    // 1 bytes are read. Otherwise the read fills to the array end and, if it
                    // filled completely, wraps and reads up to Head - 1 bytes at the start. For
                    // example, with size 16, head 5 and tail 12: up to 4 bytes into 12..15, then
                    // up to 4 bytes into 0..3.
                    if (m_iRecvbufHead == 0)
                    {
                        iCanRecv = m_iRecvbufSize-m_iRecvbufTail-1;
                        if (iCanRecv > 0)
                        {
                            iRecvLen = m_Socket.Receive(m_arrRecvbuf, m_iRecvbufTail, iCanRecv, SocketFlags.None, out socketOpError);
                            m_iRecvbufTail += iRecvLen;
                        }
                    }
                    else
                    {
                        iCanRecv = m_iRecvbufSize - m_iRecvbufTail;
                        iRecvLen = m_Socket.Receive(m_arrRecvbuf, m_iRecvbufTail, iCanRecv, SocketFlags.None, out socketOpError);
                        m_iRecvbufTail += iRecvLen;

                        if (iRecvLen == iCanRecv)
                        {
                            // Tail reached exactly the array end, so it wraps to 0 before the
                            // second read.
                            m_iRecvbufTail = 0;
                            iCanRecv = m_iRecvbufHead-1;
                            if (iCanRecv > 0)
                            {
                                iRecvLen = m_Socket.Receive(m_arrRecvbuf, 0, iCanRecv, SocketFlags.None, out socketOpError);
                                m_iRecvbufTail += iRecvLen;
                            }
                        }
                    }
                }
                else
                {
                    iCanRecv = m_iRecvbufHead-m_iRecvbufTail-1;
                    if (iCanRecv > 0)
                    {
                        iRecvLen = m_Socket.Receive(m_arrRecvbuf, m_iRecvbufTail, iCanRecv, SocketFlags.None, out socketOpError);
                        m_iRecvbufTail += iRecvLen;
                    }
                }

                // Receive with an out SocketError reports errors without throwing; any code but
                // Success and WouldBlock (the second read after a wrap finding nothing more) is a
                // disconnect.
                if (socketOpError != SocketError.Success && socketOpError != SocketError.WouldBlock)
                {
                    NetDebuger.LogWarning(socketOpError.ToString());
                    if (OnConnectCallBack != null)
                    {
						ConnectStage cs = new ConnectStage();
						cs.completed = true;
						cs.succeeded = false;
						cs.errorCode = socketOpError.ToString();
						cs.net = this;
						OnConnectCallBack(cs);
                    } 
                    NetDebuger.LogWarning("Disconnect from server, errorCode:" + socketOpError);
                    Disconnect();
                }
                // The socket polled readable, so a read of zero bytes with room to spare means the
                // server closed the connection.
                else if (iRecvLen == 0 && iCanRecv > 0 && socketOpError == SocketError.Success)
                {
                    Disconnect();
                }
            }
            catch (SocketException s) 
            {
                ProcSocketException(s);
            }
        }

        private void ProcessRecvNew()
        {
            if (!m_bConnect)
            {
                return;
            }

            try
            {
                Int32 iCanRecv = 0;
                Int32 iRecvLen = 0;
                m_iRecvbufHead = 0;
                m_iRecvbufTail = 0;
                iCanRecv = m_iRecvbufSize - m_iRecvbufTail - 1;
                if (iCanRecv > 0)
                {
                    iRecvLen = m_Socket.Receive(m_arrRecvbuf, m_iRecvbufTail, iCanRecv, SocketFlags.None);
                    m_iRecvbufTail += iRecvLen;
                    if (iRecvLen == iCanRecv)
                    {
                        NetDebuger.LogError("m_Socket.Receive MAX " + iRecvLen);
                    }
                }

            }
            catch (SocketException s) { 
                ProcSocketException(s);
            }
        }

        /// <summary>
        /// WouldBlock on a non-blocking socket just means no data or buffer space is available
        /// right now, so it is ignored. Any other code reports a completed failed stage and then
        /// disconnects.
        /// </summary>
        private void ProcSocketException(SocketException s)
        {
            NetDebuger.LogError("SocketException:" + s.Message + "ErrorCode:" + s.SocketErrorCode);
            if (s.SocketErrorCode != SocketError.WouldBlock)
            {
                if ( OnConnectCallBack != null)
                {
					ConnectStage cs = new ConnectStage();
					cs.completed = true;
					cs.succeeded = false;
					cs.errorCode = s.ToString();
					cs.net = this;
					OnConnectCallBack(cs);
                } 
                Disconnect();
            }
        }

        /// <summary>
        /// Used for DNS failure. m_bConnect is still false at that point, so the Disconnect that
        /// follows does not raise OnConnectInterrupted.
        /// </summary>
        private void ProcConnectFaile(string faileMessage)
        {
            NetDebuger.LogError("ConnectFaile");
            if (OnConnectCallBack != null)
            {
				ConnectStage cs = new ConnectStage();
				cs.completed = true;
				cs.succeeded = false;
				cs.errorCode = faileMessage;
				cs.net = this;
				OnConnectCallBack(cs);
            } 
            Disconnect();
        }
        
        /// <summary>
        /// Frames are a 2-byte length in BitConverter's machine byte order, excluding the length
        /// bytes themselves, followed by that many body bytes. At most six frames are handled per
        /// call (j runs from 0 to 5); the rest wait for the next Tick.
        /// </summary>
        private void ProcessMessage()     
        {
            Int32 j = 0;
            while (j <= 5)
            {
                if (GetRecvbufLen() < m_iMsgHeadSize)
                {
                    break;
                }
                //得到消息的大小
                UInt32 iLen = BitConverter.ToUInt16(GetMsg(m_iMsgHeadSize),0);
                

                // A frame is consumed only when the header and the whole body are buffered. For
                // example, from bytes 03 00 AA BB CC: iLen is 3, 5 bytes are needed, the header is
                // removed, and OnRecvData receives [AA BB CC] with length 3.
                if (GetRecvbufLen() < m_iMsgHeadSize+iLen)
                {
                    break;
                }

                // The header is removed only after the whole frame has arrived, so a partial frame
                // stays intact for the next tick.
                DelMsg(m_iMsgHeadSize);                
                try
                {
                    m_lastActiviTime = System.DateTime.Now;
                    if (OnRecvData != null)
                    {
                        OnRecvData(this, GetMsg(iLen),(UInt16)iLen);
                    }

                }
                finally
                {
                    // The finally block consumes the body even when the handler throws, so the
                    // same frame is not delivered again. The exception still leaves Tick.
                    DelMsg(iLen);
                }
                j++;
            }          
        }

		/// <summary>
		/// Static and shared by every NET instance; the sending instance is passed as the first
		/// argument.
		/// </summary>
		public static Action<NET, byte[], UInt16> OnRecvData = null;
        
        /// <summary>
        /// Does nothing unless connected. Poll(0, ...) checks readiness without waiting. A receive
        /// happens first, then a send if data is queued and the socket is writable, then frame
        /// dispatch, then the shared OnTick.
        /// </summary>
        public void Tick()
        {
            if (m_bConnect == false  || m_Socket == null)
            {
                return;
            }

            if (m_Socket.Poll(0, SelectMode.SelectRead) == true)
            {
                ProcessRecv();
            }
            // ProcessRecv may have disconnected and dropped the socket.
            if (IsNeedSendData() == true && m_Socket != null)
            {
                if (m_Socket.Poll(0, SelectMode.SelectWrite) == true)
                {
                    ProcessSend();
                }
            }

            // Runs even if the receive step just disconnected, so frames already buffered are
            // still delivered.
            ProcessMessage();

            if (OnTick != null)
            {
                OnTick();
            }            
        }

		/// <summary>
		/// Invoked once per Tick of each connected instance.
		/// </summary>
		public static Action OnTick;

        /// <summary>
        /// A state machine polled from TickArray while connecting. It waits while DNS is Looking.
        /// On DNS failure it ends the attempt. On DNS success it creates the socket, starts
        /// BeginConnect and returns. Later ticks wait for connectResult to complete, then call Init
        /// on success, report the outcome and unsubscribe.
        /// </summary>
        void CheckConnectOp()
        {
            if (m_lookupDNS == LookupDNS.Looking)
            {
                return;
            }

            if (m_lookupDNS == LookupDNS.Faile)
            {
                NetDebuger.Log(string.Format("Connect {0}:{1} {2}.", m_requestedServerHost, m_iPort, "faile"));
                NETManager.instance.TickArray -= CheckConnectOp;
                // Resetting the lookup state to Empty makes each DNS branch run only once per
                // attempt.
                m_lookupDNS = LookupDNS.Empty;
                m_state = Connect_Fail;
                ProcConnectFaile("dns faile");
                return;
            }
            else if (m_lookupDNS == LookupDNS.Ok)
            {
                m_lookupDNS = LookupDNS.Empty;
                if (IsValidIpV6(m_szIP)){
                    m_Socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);	
                }else{
                    m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);	
                }
                NetDebuger.Log("socket connecting " + m_szIP + ":" + m_iPort);
                // Passing the socket as the async state lets both ConnectServerCallback and the
                // completion check below retrieve it through AsyncState.
                connectResult = m_Socket.BeginConnect(m_szIP, m_iPort, ConnectServerCallback, m_Socket);
                return;
            }

            if (connectResult != null)
            {
                if (connectResult.IsCompleted)
                {
                    Socket handler = connectResult.AsyncState as Socket;
                    // Init performs the connected-state setup. A refused connect leaves
                    // handler.Connected false.
                    if (handler != null && handler.Connected)
                    {
                        Init();
                        m_lastActiviTime = System.DateTime.Now;
                    }
                    else
                    {
                        // A refused or timed-out connect ends the attempt, so a new ConnectServer
                        // is accepted.
                        m_state = Connect_Fail;
                    }
                    if (OnConnectCallBack != null)
                    {
						ConnectStage cs = new ConnectStage();
						cs.completed = true;
						cs.succeeded = handler.Connected;
						cs.errorCode = cs.succeeded ? string.Empty : "connect faile";
						cs.net = this;
						OnConnectCallBack(cs);
                    }
                    NetDebuger.Log(string.Format("Connect {0}:{1} {2}.", m_szIP, m_iPort, handler.Connected ? "succeeded" : "faile"));
                    connectResult = null;
                    NETManager.instance.TickArray -= CheckConnectOp;
                }
            }

        }

        /// <summary>
        /// Only queues the bytes. They leave during later Tick calls. Returns false only when not
        /// connected; Push leaves out a message larger than the free space.
        /// </summary>
        public bool Send(byte[] streamMsg)
        {
            if (m_bConnect == false)
            {		
                return false;
            }

            Push(streamMsg);
            return true;
        }

        /// <summary>
        /// V6 格式如：2001:0DB8:0000:0023:0008:0800:200C:417A
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private static bool IsValidIpV6(string address)
        {
            // Passes when every character is a hex digit or ':'.
            foreach (var ch in address)
            {
                if (ch != ':' && ! (ch >= '0' && ch <= '9') && ! (ch >= 'a' && ch <= 'f') && ! (ch >= 'A' && ch <= 'F'))
                return false;
            }
            return true;
        }


        /// <summary>
        /// V4 格式如：0.0.0.0
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        private static bool IsValidIpV4(string address)
        {
            foreach (var ch in address)
            {
                if (ch != '.' && ! (ch >= '0' && ch <= '9'))
                    return false;
            }
            return true;
        }

        #region ConnectStage
        /// <summary>
        /// Values for m_state: 0 before any attempt, 2 while resolving or connecting, 1 after Init,
        /// and -1 after a failed attempt or a dropped connection.
        /// </summary>
        private const Int32 Connect_None = 0;
        private const Int32 Connect_Process = 2;
        private const Int32 Connect_Fail = -1;
        private const Int32 Connect_Succeed = 1;

        #endregion
    }
}
