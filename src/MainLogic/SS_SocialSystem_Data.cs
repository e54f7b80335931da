/*
 * Defines the lobby and social messages: login requests and replies, room and line status, login
 * logs, chat, notices and active-user records. Each class reads and writes its fields in one fixed
 * order through BufferData, and Clone copies through that round trip. Login messages are layered:
 * USER_LOGIN_ACCOUNT_DATA wraps USER_LOGIN_DATA, and USER_LOGIN_ACCOUNT_RESULT wraps that in turn.
 * The innermost fields therefore come first on the wire and are read first. Enums travel as
 * unsigned 32-bit values, and strings travel through the buffer's own GetString and SetValue pair.
 */
using CyveNex;

namespace MainLogic
{
    /// <summary>
    /// A login request: the login type enum, a key string and a 32-bit version, in that order.
    /// </summary>
    public class USER_LOGIN_DATA : IProtoObject
    {
        public eLoginType loginType;
        public string loginKey;
        public int version;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // Cast from the unsigned value, so an out-of-range number becomes an unnamed enum
            // value rather than failing.
            loginType = (eLoginType)buffer.GetUInt32();
            loginKey = buffer.GetString();
            version = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue((uint)loginType);
            buffer.SetValue(loginKey);
            buffer.SetValue(version);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "loginType:" + loginType + ",";
            dest += "loginKey:" + loginKey + ",";
            dest += "version:" + version + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LOGIN_DATA>(this);
        }
    }

    /// <summary>
    /// A login request followed by a 32-bit server id. The wrapped request's three fields come
    /// before nSrvId.
    /// </summary>
    public class USER_LOGIN_ACCOUNT_DATA : IProtoObject
    {
        public USER_LOGIN_DATA reqData = new USER_LOGIN_DATA();
        public int nSrvId;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // A new request object is built before loading, so a previously shared reqData
            // instance is left untouched.
            reqData = new USER_LOGIN_DATA();
            reqData.Load(buffer);
            nSrvId = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            reqData.Dump(buffer);
            buffer.SetValue(nSrvId);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += reqData.ToString();
            dest += "nSrvId:" + nSrvId + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LOGIN_ACCOUNT_DATA>(this);
        }
    }

    /// <summary>
    /// Result of an account login. Its layout starts with the whole nested login account record
    /// (type, key, version, server id), then the user's profile fields, and ends with a boolean.
    /// </summary>
    public class USER_LOGIN_ACCOUNT_RESULT : IProtoObject
    {
        public USER_LOGIN_ACCOUNT_DATA loginData = new USER_LOGIN_ACCOUNT_DATA();
        public int userID;
        public long glod;
        public byte state;
        public bool bPractise;
        public string userName;
        public string sIcon;
        public int nDefaultHeroId;
        public int nLevel;
        public int nExperience;
        public int nMedal;
        public bool bOpenBigBox;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // Loading the nested record first is required: userID and every later field sit after
            // it in the buffer.
            loginData = new USER_LOGIN_ACCOUNT_DATA();
            loginData.Load(buffer);
            userID = buffer.GetInt32();
            // The only 64-bit field in these login messages. Load and Dump must both use the Int64
            // path, or every later field would shift.
            glod = buffer.GetInt64();
            state = buffer.GetByte();
            bPractise = buffer.GetBool();
            userName = buffer.GetString();
            sIcon = buffer.GetString();
            nDefaultHeroId = buffer.GetInt32();
            nLevel = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
            bOpenBigBox = buffer.GetBool();
        }

        public void Dump(BufferData buffer)
        {
            loginData.Dump(buffer);
            buffer.SetValue(userID);
            buffer.SetValue(glod);
            buffer.SetValue(state);
            buffer.SetValue(bPractise);
            buffer.SetValue(userName);
            buffer.SetValue(sIcon);
            buffer.SetValue(nDefaultHeroId);
            buffer.SetValue(nLevel);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
            buffer.SetValue(bOpenBigBox);
        }

        #endregion

        #region 打印函数

        /// <summary>
        /// Nested ToString output is inlined, so the text holds three levels of braces: this
        /// object, loginData and its reqData.
        /// </summary>
        public override string ToString()
        {
            var dest = "{";
            dest += loginData.ToString();
            dest += "userID:" + userID + ",";
            dest += "glod:" + glod + ",";
            dest += "state:" + state + ",";
            dest += "bPractise:" + bPractise + ",";
            dest += "userName:" + userName + ",";
            dest += "sIcon:" + sIcon + ",";
            dest += "nDefaultHeroId:" + nDefaultHeroId + ",";
            dest += "nLevel:" + nLevel + ",";
            dest += "nExperience:" + nExperience + ",";
            dest += "nMedal:" + nMedal + ",";
            dest += "bOpenBigBox:" + bOpenBigBox + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LOGIN_ACCOUNT_RESULT>(this);
        }
    }

    /// <summary>
    /// A login reply that starts with an enum result code. It shares many profile fields with
    /// USER_LOGIN_ACCOUNT_RESULT but has no nested login data, state or bOpenBigBox, and it adds
    /// nUpLevelEx at the end, so the two layouts cannot be read as each other.
    /// </summary>
    public class USER_LOGIN_ACK : IProtoObject
    {
        public ELobbyResult eResult;
        public int userID;
        public long glod;
        public bool bPractise;
        public string userName;
        public string sIcon;
        public int nDefaultHeroId;
        public int nLevel;
        public int nExperience;
        public int nMedal;
        public int nUpLevelEx;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // The result code is read first, so a receiver can check it before using the fields
            // that follow.
            eResult = (ELobbyResult)buffer.GetUInt32();
            userID = buffer.GetInt32();
            glod = buffer.GetInt64();
            bPractise = buffer.GetBool();
            userName = buffer.GetString();
            sIcon = buffer.GetString();
            nDefaultHeroId = buffer.GetInt32();
            nLevel = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
            nUpLevelEx = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue((uint)eResult);
            buffer.SetValue(userID);
            buffer.SetValue(glod);
            buffer.SetValue(bPractise);
            buffer.SetValue(userName);
            buffer.SetValue(sIcon);
            buffer.SetValue(nDefaultHeroId);
            buffer.SetValue(nLevel);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
            buffer.SetValue(nUpLevelEx);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "eResult:" + eResult + ",";
            dest += "userID:" + userID + ",";
            dest += "glod:" + glod + ",";
            dest += "bPractise:" + bPractise + ",";
            dest += "userName:" + userName + ",";
            dest += "sIcon:" + sIcon + ",";
            dest += "nDefaultHeroId:" + nDefaultHeroId + ",";
            dest += "nLevel:" + nLevel + ",";
            dest += "nExperience:" + nExperience + ",";
            dest += "nMedal:" + nMedal + ",";
            dest += "nUpLevelEx:" + nUpLevelEx + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LOGIN_ACK>(this);
        }
    }

    /// <summary>
    /// Room id followed by a channel enum sent as an unsigned 32-bit value.
    /// </summary>
    public class USER_ROOM_DATA : IProtoObject
    {
        public int nRoomID;
        public Game_Channel eChannel;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            nRoomID = buffer.GetInt32();
            eChannel = (Game_Channel)buffer.GetUInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nRoomID);
            buffer.SetValue((uint)eChannel);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "nRoomID:" + nRoomID + ",";
            dest += "eChannel:" + eChannel + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_ROOM_DATA>(this);
        }
    }

    /// <summary>
    /// A login log row: four 32-bit values (user, login time, logout time, server), then the IP as
    /// a string at the end.
    /// </summary>
    public class USER_LOGIN_LOG : IProtoObject
    {
        public int userID;
        public int loginTime;
        public int logoutTime;
        public int serverID;
        public string loginIP;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            loginTime = buffer.GetInt32();
            logoutTime = buffer.GetInt32();
            serverID = buffer.GetInt32();
            // The string comes last, so the fixed-size fields before it can be read without first
            // knowing the string's length.
            loginIP = buffer.GetString();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(loginTime);
            buffer.SetValue(logoutTime);
            buffer.SetValue(serverID);
            buffer.SetValue(loginIP);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "userID:" + userID + ",";
            dest += "loginTime:" + loginTime + ",";
            dest += "logoutTime:" + logoutTime + ",";
            dest += "serverID:" + serverID + ",";
            dest += "loginIP:" + loginIP + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LOGIN_LOG>(this);
        }
    }

    /// <summary>
    /// User online status plus a lobby id. The first two fields match USER_LINE_STATUS in the same
    /// order, with nLobbyID added after them.
    /// </summary>
    public class MG_USER_LINE_STATUS : IProtoObject
    {
        public int userID;
        public bool bLine;
        public int nLobbyID;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            bLine = buffer.GetBool();
            nLobbyID = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(bLine);
            buffer.SetValue(nLobbyID);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "userID:" + userID + ",";
            dest += "bLine:" + bLine + ",";
            dest += "nLobbyID:" + nLobbyID + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MG_USER_LINE_STATUS>(this);
        }
    }

    /// <summary>
    /// User id and a boolean, the shorter of the two line-status layouts.
    /// </summary>
    public class USER_LINE_STATUS : IProtoObject
    {
        public int userID;
        public bool bLine;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            bLine = buffer.GetBool();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(bLine);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "userID:" + userID + ",";
            dest += "bLine:" + bLine + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_LINE_STATUS>(this);
        }
    }

    /// <summary>
    /// A chat message: source id, destination id, text, then a one-byte type (0 to 255).
    /// </summary>
    public class CHAT_MSG : IProtoObject
    {
        public int srcID;
        public int desID;
        public string strMsg;
        public byte cType;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            srcID = buffer.GetInt32();
            desID = buffer.GetInt32();
            // The text sits between fixed-size fields, so cType can be read only after GetString
            // has used up the string.
            strMsg = buffer.GetString();
            cType = buffer.GetByte();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(srcID);
            buffer.SetValue(desID);
            buffer.SetValue(strMsg);
            buffer.SetValue(cType);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "srcID:" + srcID + ",";
            dest += "desID:" + desID + ",";
            dest += "strMsg:" + strMsg + ",";
            dest += "cType:" + cType + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<CHAT_MSG>(this);
        }
    }

    /// <summary>
    /// A single chat failure reason, sent as the enum's unsigned 32-bit value.
    /// </summary>
    public class CHAT_FAIL : IProtoObject
    {
        public EChatFail_Reason eResult;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            eResult = (EChatFail_Reason)buffer.GetUInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue((uint)eResult);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "eResult:" + eResult + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<CHAT_FAIL>(this);
        }
    }

    /// <summary>
    /// System notice: text, a 32-bit interval, and a one-byte flag.
    /// </summary>
    public class SYSTEM_NOTICE_DATA : IProtoObject
    {
        public string content;
        public int nInterval;
        public byte bAllShow;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            content = buffer.GetString();
            nInterval = buffer.GetInt32();
            // bAllShow is a byte, not a bool, so any value from 0 to 255 survives the round trip,
            // not only 0 and 1.
            bAllShow = buffer.GetByte();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(content);
            buffer.SetValue(nInterval);
            buffer.SetValue(bAllShow);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "content:" + content + ",";
            dest += "nInterval:" + nInterval + ",";
            dest += "bAllShow:" + bAllShow + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SYSTEM_NOTICE_DATA>(this);
        }
    }

    /// <summary>
    /// Urgent notice: text followed by two 32-bit values, bTime then eTime, in that order.
    /// </summary>
    public class URGENT_NOTICE_DATA : IProtoObject
    {
        public string content;
        public int bTime;
        public int eTime;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            content = buffer.GetString();
            bTime = buffer.GetInt32();
            eTime = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(content);
            buffer.SetValue(bTime);
            buffer.SetValue(eTime);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "content:" + content + ",";
            dest += "bTime:" + bTime + ",";
            dest += "eTime:" + eTime + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<URGENT_NOTICE_DATA>(this);
        }
    }

    /// <summary>
    /// Pairs a 32-bit user id with a login key string. The id is written first and the key second.
    /// </summary>
    public class ACTIVE_USER_INFO : IProtoObject
    {
        public int userID;
        public string strLoginKey;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            strLoginKey = buffer.GetString();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(strLoginKey);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "userID:" + userID + ",";
            dest += "strLoginKey:" + strLoginKey + ",";
            dest += "}";
            return dest;
        }

        #endregion

        /// <summary>
        /// The copy comes from the Dump/Load round trip, so it holds both fields and shares no
        /// object with the original.
        /// </summary>
        public IProtoObject Clone()
        {
            return CloneFactory.Clone<ACTIVE_USER_INFO>(this);
        }
    }
}
