using System;

namespace CyveNex
{
    /// <summary>
    /// The packet cipher. Encryption is off in NetMsgPack, so Encode only copies the bytes through.
    /// </summary>
    public class encryption
    {
        public int Encode(byte[] src, int srcLen, byte[] dest, ref int destLen)
        {
            Buffer.BlockCopy(src, 0, dest, 0, srcLen);
            destLen = srcLen;
            return 0;
        }
    }
}
