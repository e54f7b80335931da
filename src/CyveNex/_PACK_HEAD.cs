using System;
using System.Runtime.InteropServices;

namespace CyveNex
{
    /// <summary>
    /// The frame header, marshalled as it stands: message id, the sender's user id and the room.
    /// The server reads and writes the same 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _PACK_HEAD
    {
        public UInt32 operateCode;
        public UInt32 wUId;
        public UInt32 roomID;
    }
}
