/*
 * Defines the messages that servers exchange about themselves: connection settings, packet routing
 * data, server identity, game type, client version and server removal. Every class follows the
 * same IProtoObject contract: Load and Dump read and write a fixed field order through BufferData,
 * ToString renders braces for logs, and Clone copies through CloneFactory's Dump-then-Load round
 * trip. SS_CONNECT_INFO is the only one that nests another message here: it embeds a ServerInfo
 * after an enum written as an unsigned 32-bit value.
 */
using CyveNex;

namespace MainLogic
{
    /// <summary>
    /// Only maxthread is read or written through the buffer here.
    /// </summary>
    public class DatabaseInfo : IProtoObject
    {
        public int[] srvIP;
        public int[] database;
        public int[] username;
        public int[] password;
        public ushort maxthread;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // Read as an unsigned 16-bit value, so it ranges from 0 to 65535.
            maxthread = buffer.GetUInt16();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(maxthread);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "maxthread:" + maxthread + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<DatabaseInfo>(this);
        }
    }

    /// <summary>
    /// Three 32-bit settings in the order connect timeout, query timeout, command timeout.
    /// bCommandTimeOut is an int despite its prefix and goes through the int path like the other
    /// two.
    /// </summary>
    public class CONNECT_PARAM : IProtoObject
    {
        public int[] szDataSource;
        public int[] szDefaultDb;
        public int[] szUserId;
        public int[] szPassword;
        public int nConnectTimeout;
        public int nQuerytimeout;
        public int bCommandTimeOut;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            nConnectTimeout = buffer.GetInt32();
            nQuerytimeout = buffer.GetInt32();
            bCommandTimeOut = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nConnectTimeout);
            buffer.SetValue(nQuerytimeout);
            buffer.SetValue(bCommandTimeOut);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "nConnectTimeout:" + nConnectTimeout + ",";
            dest += "nQuerytimeout:" + nQuerytimeout + ",";
            dest += "bCommandTimeOut:" + bCommandTimeOut + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<CONNECT_PARAM>(this);
        }
    }

    /// <summary>
    /// Pairs an unsigned 32-bit connection index with a signed 32-bit message value. Load reads
    /// them with GetUInt32 and GetInt32 to match the types Dump writes.
    /// </summary>
    public class TcpPacketInfo : IProtoObject
    {
        public uint connIndex;
        public int msg;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            connIndex = buffer.GetUInt32();
            msg = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(connIndex);
            buffer.SetValue(msg);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "connIndex:" + connIndex + ",";
            dest += "msg:" + msg + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<TcpPacketInfo>(this);
        }
    }

    /// <summary>
    /// Server address and identity. The string comes first, then a 16-bit port (0 to 65535), then a
    /// 32-bit id.
    /// </summary>
    public class ServerInfo : IProtoObject
    {
        public string srvIP;
        public ushort srvPort;
        public int srvID;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // The string is read first, so the port and id begin wherever GetString stops reading.
            srvIP = buffer.GetString();
            srvPort = buffer.GetUInt16();
            srvID = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(srvIP);
            buffer.SetValue(srvPort);
            buffer.SetValue(srvID);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "srvIP:" + srvIP + ",";
            dest += "srvPort:" + srvPort + ",";
            dest += "srvID:" + srvID + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<ServerInfo>(this);
        }
    }

    /// <summary>
    /// Tells a peer which type of server is connecting and how to reach it: the type enum first,
    /// then a full ServerInfo.
    /// </summary>
    public class SS_CONNECT_INFO : IProtoObject
    {
        public Server_Type srvType;
        public ServerInfo srvInfo = new ServerInfo();

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // The enum goes through its unsigned 32-bit value. A number that matches no named
            // member still survives the round trip unchanged.
            srvType = (Server_Type)buffer.GetUInt32();
            // A new ServerInfo is made before loading, so a copy never shares this nested object
            // with its source.
            srvInfo = new ServerInfo();
            srvInfo.Load(buffer);
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue((uint)srvType);
            srvInfo.Dump(buffer);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            // Enum formatting prints the member name when one matches and the bare number
            // otherwise.
            dest += "srvType:" + srvType + ",";
            dest += srvInfo.ToString();
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SS_CONNECT_INFO>(this);
        }
    }

    /// <summary>
    /// Game type is carried as a plain int, not cast to an enum, so any 32-bit value passes through
    /// without conversion.
    /// </summary>
    public class GAME_INFO : IProtoObject
    {
        public int eGameType;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            eGameType = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(eGameType);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "eGameType:" + eGameType + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<GAME_INFO>(this);
        }
    }

    /// <summary>
    /// A single 32-bit client version number.
    /// </summary>
    public class SS_CLIENT_VERSION : IProtoObject
    {
        public int version;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            version = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(version);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "version:" + version + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SS_CLIENT_VERSION>(this);
        }
    }

    /// <summary>
    /// A single 32-bit id. Its layout is the same as ServerInfo's srvID, but it stands alone.
    /// </summary>
    public class SC_SERVER_DEL : IProtoObject
    {
        public int srvID;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            srvID = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(srvID);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "srvID:" + srvID + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SC_SERVER_DEL>(this);
        }
    }
}
