using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CyveNex
{
    /// <summary>
    /// The bridge from NET to the game's message handlers: each received frame becomes a PACK and
    /// waits in a queue, which is handed on in order at the end of each NET tick. While paused,
    /// frames are kept and go out after the resume.
    /// </summary>
    public class NetSys
    {
        static NetSys s_instance;
        public static NetSys Instance
        {
            get
            {
                if (s_instance == null)
                    s_instance = new NetSys();
                return s_instance;
            }
        }

        readonly List<Action<PACK>> m_handlers = new List<Action<PACK>>();
        readonly Queue<PACK> m_queue = new Queue<PACK>();
        bool m_paused;

        NetSys()
        {
            NET.OnRecvData = OnRecvData;
            NET.OnTick = DispatchMessages;
        }

        public void AddMessageHandler(Action<PACK> handler)
        {
            m_handlers.Add(handler);
        }

        public void PauseMessageHandle()
        {
            m_paused = true;
        }

        public void ResumeMessageHandle()
        {
            m_paused = false;
        }

        /// <summary>
        /// Splits a frame into its head and body.
        /// </summary>
        void OnRecvData(NET net, byte[] data, UInt16 len)
        {
            int headLen = (int)NetMsgPack.PACK_HEAD_LEN;
            if (len < headLen)
                return;
            var pack = new PACK();
            IntPtr ptr = Marshal.AllocHGlobal(headLen);
            try
            {
                Marshal.Copy(data, 0, ptr, headLen);
                pack.head = Marshal.PtrToStructure<_PACK_HEAD>(ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            var body = new byte[len - headLen];
            Buffer.BlockCopy(data, headLen, body, 0, body.Length);
            pack.bodyBuf.buff = body;
            pack.bodyBuf.uSize = (UInt16)body.Length;
            pack.bodyBuf.gSize = 0;
            m_queue.Enqueue(pack);
        }

        /// <summary>
        /// Hands on the queued packs in order; a handler may pause, which keeps the rest.
        /// </summary>
        void DispatchMessages()
        {
            while (!m_paused && m_queue.Count > 0)
            {
                var pack = m_queue.Dequeue();
                foreach (var handler in m_handlers.ToArray())
                    handler(pack);
            }
        }
    }
}
