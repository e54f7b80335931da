/*
 * Builds and reads packet bodies and wraps them into framed byte arrays for NET.Send. BufferData
 * writes values in sequence into one buffer at uSize and reads them back from gSize in
 * BitConverter's machine byte order; strings and length-prefixed arrays carry a 2-byte length
 * first. PACK pairs a marshaled _PACK_HEAD with a BufferData body. GetPackBytes joins head and
 * body, optionally encodes them, and prefixes the result with a 2-byte length, the same framing
 * NET.ProcessMessage parses.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Text;

namespace CyveNex
{
    public static class NetMsgPack
    {
        /// <summary>
        /// Computed once from the marshaling layout of _PACK_HEAD. It is the size of the head part
        /// of every packet.
        /// </summary>
        public static readonly UInt32 PACK_HEAD_LEN = (uint)Marshal.SizeOf(typeof(_PACK_HEAD));

    }

    /// <summary>
    /// 包体构造
    /// </summary>
    public class BufferData
    {
        /// <summary>
        /// buff is allocated on the first SetValue. uSize is both the write position and the body
        /// length; gSize is a separate read position.
        /// </summary>
        public byte[] buff = null;
        public UInt16 uSize = 0;
        public UInt16 gSize = 0;
        /// <summary>
        /// The body buffer is this size; the packet output buffer in GetPackBytes is at least this size.
        /// </summary>
        public const Int32 MAX_BUFF_LENGTH = 8092;
        /// <summary>
        /// UTF-8 is used for every string write and read; the fallback applies only if that
        /// assignment throws.
        /// </summary>
        private static Encoding stringEncoder;

        #region C++法术动态加密接口

        /// <summary>
        /// "__Internal" resolves the symbol from the running executable itself rather than from a
        /// separate library.
        /// </summary>
        [DllImport("__Internal")]
        public static extern int ConvertFromGB_18030(byte[] src, byte[] dest);


        [DllImport("__Internal")]
        public static extern int ConvertToGB_18030(string src, byte[] dest);
        #endregion
        static BufferData()
        {
            try
            {
                stringEncoder = Encoding.UTF8;
            }
            catch (System.Exception)
            {
                stringEncoder = Encoding.Default;
            }
        }

        public BufferData()
        {
            uSize = 0;
            gSize = 0;
        }

        /// <summary>
        /// Each numeric overload allocates buff if needed, copies the BitConverter bytes at uSize,
        /// and advances uSize by the type size. For example, SetValue((UInt16)5) followed by
        /// SetValue(7) leaves uSize at 6.
        /// </summary>
        public void SetValue(UInt16 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(UInt16));
            this.uSize += (UInt16)sizeof(UInt16);                        
        }

        public void SetValue(Int16 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(Int16));
            this.uSize += (UInt16)sizeof(Int16);                        
        }


        public void SetValue(UInt32 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(UInt32));
            this.uSize += (UInt16)sizeof(UInt32);                        
        }

        public void SetValue(Int32 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(Int32));
            this.uSize += (UInt16)sizeof(Int32);                        
        }

        public void SetValue(UInt64 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(UInt64));
            this.uSize += (UInt16)sizeof(UInt64);                        
        }

        public void SetValue(Int64 value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(Int64));
            this.uSize += (UInt16)sizeof(Int64);                        
        }

        //float,double
        public void SetValue(float value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(float));
            this.uSize += (UInt16)sizeof(float);                        
        }

        public void SetValue(double value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(double));
            this.uSize += (UInt16)sizeof(double);                        
        }

        //string
        public void SetValue(string value)
        {
            // Writes a 2-byte byte count and then the UTF-8 bytes; null is written as an empty
            // string, that is, just a zero length. For example, "héllo" encodes to 6 bytes (é
            // takes two), so uSize grows by 8.
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            if (value == null)
            {
                this.SetValue(string.Empty);
            }
            else
            {
                byte[] byValue = stringEncoder.GetBytes(value);
                int iLen = byValue.Length;
                byte[] byLen = BitConverter.GetBytes((ushort)iLen);
                Buffer.BlockCopy(byLen, 0, buff, uSize, sizeof(ushort));
                uSize += (UInt16)sizeof(ushort);                
                Buffer.BlockCopy(byValue,0,buff,uSize, byValue.Length);
                this.uSize += (UInt16)iLen;                        
            }
        }

        /// <summary>
        /// Writes value.Length as a 2-byte prefix and then the bytes, the same layout as the string
        /// overload.
        /// </summary>
        public void SetValue(byte[] value,Int32 _len)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            int iLen = value.Length;
            byte[] byLen = BitConverter.GetBytes((ushort)iLen);
            Buffer.BlockCopy(byLen, 0, buff, uSize, sizeof(ushort));
            uSize += (UInt16)sizeof(ushort);
            Buffer.BlockCopy(value, 0, buff, uSize, value.Length);
            this.uSize += (UInt16)value.Length;
        }
        //byte
        public void SetValue(byte value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            buff[uSize] = value;
            this.uSize ++;                        
        }

        /// <summary>
        /// Raw bytes with no length prefix. The reader must know the count and use GetBytes(len).
        /// </summary>
        public void SetValue(byte[] value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }         
            Buffer.BlockCopy(value, 0, buff, uSize, value.Length);
            this.uSize += (UInt16)value.Length;
        }

        //bool
        public void SetValue(bool value)
        {
            if (buff == null)
            {
                buff = new byte[MAX_BUFF_LENGTH];
            }
            // BitConverter.GetBytes(bool) yields one byte, 1 for true and 0 for false.
            byte[] byValue = BitConverter.GetBytes(value);
            Buffer.BlockCopy(byValue,0,buff,uSize,sizeof(byte));
            this.uSize ++;                        
        }

        /// <summary>
        /// Each getter reads at gSize and advances it by the type size. Values must be read in the
        /// same order and with the same types as they were written.
        /// </summary>
        public UInt16 GetUInt16()
        {
            UInt16 value = BitConverter.ToUInt16(buff,gSize);
            gSize += (UInt16)sizeof(UInt16);
            return value;
        }

        public Int16 GetInt16()
        {
            Int16 value = BitConverter.ToInt16(buff, gSize);
            gSize += (UInt16)sizeof(Int16);
            return value;
        }

        public UInt32 GetUInt32()
        {
            UInt32 value = 0;
            value = BitConverter.ToUInt32(buff, gSize);
            gSize += (UInt16)sizeof(UInt32);
            return value;
        }

        public Int32 GetInt32()
        {
            Int32 value = BitConverter.ToInt32(buff, gSize);
            gSize += (UInt16)sizeof(Int32);
            return value;
        }


        public UInt64 GetUInt64()
        {
            UInt64 value = BitConverter.ToUInt64(buff, gSize);
            gSize += (UInt16)sizeof(UInt64);
            return value;
        }

        public Int64 GetInt64()
        {
            Int64 value = BitConverter.ToInt64(buff, gSize);
            gSize += (UInt16)sizeof(Int64);
            return value;
        }


        public float GetFloat()
        {
            float value = BitConverter.ToSingle(buff, gSize);
            gSize += (UInt16)sizeof(float);
            return value;
        }

        public double GetDouble()
        {
            double value = BitConverter.ToDouble(buff, gSize);
            gSize += (UInt16)sizeof(double);
            return value;
        }

        /// <summary>
        /// Reads the 2-byte length, then decodes that many bytes as UTF-8. A zero length returns an
        /// empty string and advances gSize past the prefix only.
        /// </summary>
        public string GetString()
        {

            byte[] lenBytes = new byte[sizeof(ushort)];
            Buffer.BlockCopy(buff, gSize, lenBytes, 0, sizeof(ushort));
            gSize += (UInt16)sizeof(ushort);
            UInt16 uLen = BitConverter.ToUInt16(lenBytes, 0);
            if (uLen > 0)
            {
                string value = stringEncoder.GetString(buff, gSize, uLen);
                gSize += uLen;
                return value;
            }
            else
            {
                return string.Empty;
            }
        }
        
        public byte GetByte()
        {
            byte value = buff[gSize];
            gSize += (UInt16)sizeof(byte);
            return value;
        }

        /// <summary>
        /// The counterpart of SetValue(byte[]): copies len bytes from gSize and advances gSize by
        /// len.
        /// </summary>
        public byte[] GetBytes(Int32 len) 
        {
            byte[] value = new byte[len];

            for (int i = 0; i < len; ++i)
            {
                value[i] = buff[gSize + i];
            }
            gSize += (UInt16)len;
            return value;
        }

        /// <summary>
        /// BitConverter.ToBoolean treats any nonzero byte as true.
        /// </summary>
        public bool GetBool()
        {
            bool value = BitConverter.ToBoolean(buff, gSize);
            gSize += (UInt16)sizeof(byte);            
            return value;
        }
    }


    public class PACK
    {
        private bool m_encryptEnabled = false;
        public _PACK_HEAD head = new _PACK_HEAD();
        public BufferData bodyBuf = new BufferData();

        public PACK()
        {
           
        }

        public PACK(UInt32 opCode)
        {
            head.operateCode = opCode;
        }


        /// <summary>
        /// Rewinds both positions so buff is reused without reallocating. Head fields other than
        /// roomID keep their values, operateCode included.
        /// </summary>
        public void Reset()
        {
            //不需要重新new 分配空间 缓冲
            bodyBuf.uSize = 0;
            bodyBuf.gSize = 0;
            head.roomID = 0;
        }
        

        public void SetMethod(UInt32 method)
        {
			head.operateCode = method;
        }

		public UInt32 GetMethod()
		{
			return head.operateCode;
		}

		public UInt32 GetHeadUId()
		{
			return head.wUId;
		}


        /// <summary>
        /// Head plus body, without the outer 2-byte prefix that GetPackBytes adds.
        /// </summary>
        public UInt16 GetPackLen()
        {
            return (UInt16)(NetMsgPack.PACK_HEAD_LEN + this.bodyBuf.uSize);
        }

        /// <summary>
        /// Without encoding, a head of H bytes and a 10-byte body give sendBuff of H + 10 bytes;
        /// the result is [H + 10 as 2 bytes][head][body], H + 12 bytes in total.
        /// </summary>
        public byte[] GetPackBytes()
        {
            int iLen = (int)NetMsgPack.PACK_HEAD_LEN + this.bodyBuf.uSize;
            byte[] byLen = BitConverter.GetBytes((UInt16)iLen);
            byte[] sendBuff = new byte[ NetMsgPack.PACK_HEAD_LEN + this.bodyBuf.uSize];
            
            byte[] byt = new byte[NetMsgPack.PACK_HEAD_LEN];
            GCHandle pStructureGC = GCHandle.Alloc(byt, GCHandleType.Pinned);
            IntPtr pStrData = Marshal.AllocHGlobal((int)NetMsgPack.PACK_HEAD_LEN);
            // StructureToPtr lays the head out in unmanaged memory following _PACK_HEAD's
            // marshaling rules. Marshal.Copy brings it back as bytes, and the block is freed
            // straight after.
            Marshal.StructureToPtr(head, pStrData, false);
            byte[] byHead = new byte[NetMsgPack.PACK_HEAD_LEN];
            Marshal.Copy(pStrData, byHead, 0, (int)NetMsgPack.PACK_HEAD_LEN);
            Marshal.FreeHGlobal(pStrData);
            pStructureGC.Free();
            Buffer.BlockCopy(byHead,0,sendBuff, 0 , (int)NetMsgPack.PACK_HEAD_LEN);
            if (this.bodyBuf.uSize > 0)
            {
                Buffer.BlockCopy(this.bodyBuf.buff, 0, sendBuff, (int)NetMsgPack.PACK_HEAD_LEN, this.bodyBuf.uSize);
            }
            {

                #region 法术动态加解密算法

                // nLen starts as the full capacity of destBuf, which is never smaller than the
                // unencoded packet.
                byte[] destBuf = new byte[Math.Max(BufferData.MAX_BUFF_LENGTH, sendBuff.Length)];
                int nLen = destBuf.Length;
                if (m_encryptEnabled)
                {
                    CyveNex.encryption ecy = new CyveNex.encryption();
                    int nRet = ecy.Encode(sendBuff, sendBuff.Length, destBuf, ref nLen);
                }
                else
                {
                    // destBuf is sized to hold the whole unencrypted packet.
                    Buffer.BlockCopy(sendBuff, 0, destBuf, 0, sendBuff.Length);

                    nLen = sendBuff.Length;
                }

                #endregion
                // The outer frame is a 2-byte nLen followed by exactly the first nLen bytes of
                // destBuf.
                byte[] totaByte = new byte[nLen + 2];
                byte[] numberByte = System.BitConverter.GetBytes((UInt16)nLen);
                System.Buffer.BlockCopy(numberByte, 0, totaByte, 0, numberByte.Length);
                System.Buffer.BlockCopy(destBuf, 0, totaByte, 2, nLen);
                return totaByte;
            }
           
        }
    }


  
}
