/*
 * Defines the match-result and combat messages that move through the game as flat binary records,
 * plus CloneFactory, which every message here uses to copy itself. Each class implements
 * IProtoObject: Load reads its fields from a BufferData in a fixed order, and Dump writes them
 * back in that same order. A nested message is laid out in its parent's slot. A list is laid out
 * as a 16-bit count followed by its items. ToString builds a brace-wrapped text form for logging.
 * Clone sends the object through Dump and Load, so the copy holds exactly what the wire format
 * carries.
 */
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
    /// <summary>
    /// Ranking for one round, held as a list of USER_ROUND_RANK_DATA records, each of which handles
    /// its own part of the buffer.
    /// </summary>
    public class GAME_ROUND_RANK : IProtoObject
    {
        public List<USER_ROUND_RANK_DATA> vList = new List<USER_ROUND_RANK_DATA>();

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // The count comes first on the wire, so it must be read before any element can be
            // parsed.
            var count = buffer.GetUInt16();
            // Elements are collected in a fresh list and swapped in only at the end. If an
            // element's Load throws partway through, vList keeps its previous contents instead of
            // being left half-filled.
            var vListTmp = new List<USER_ROUND_RANK_DATA>();
            for (var i = 0; i < count; i++)
            {
                var item0 = new USER_ROUND_RANK_DATA();
                item0.Load(buffer);
                vListTmp.Add(item0);
            }
            vList = vListTmp;
        }

        public void Dump(BufferData buffer)
        {
            var count = vList.Count;
            // The count is narrowed to 16 bits, so only lists of 0 to 65535 items read back
            // intact. With 65536 items the prefix becomes 0, yet all 65536 items are still written
            // after it.
            buffer.SetValue((ushort)count);
            for (var i = 0; i < count; i++)
            {
                var keyvalue = vList[i];
                keyvalue.Dump(buffer);
            }
        }

        #endregion

        #region 打印函数

        /// <summary>
        /// Element texts are joined with nothing between them, so the separators come only from
        /// each element's own ToString. An empty list prints as {vList:[],}.
        /// </summary>
        public override string ToString()
        {
            var dest = "{";
            var ncount = vList.Count;
            dest += "vList:";
            dest += "[";
            for (var i = 0; i < ncount; i++)
            {
                var keyvalue = vList[i];
                dest += keyvalue.ToString();
            }
            dest += "],";
            dest += "}";
            return dest;
        }

        #endregion

        /// <summary>
        /// Goes through a Dump/Load round trip, so the copy shares no list or element objects with
        /// the original.
        /// </summary>
        public IProtoObject Clone()
        {
            return CloneFactory.Clone<GAME_ROUND_RANK>(this);
        }
    }

    /// <summary>
    /// Three 32-bit integers in the fixed order gold, experience, medal; DAMAGE_AWARD_DATA embeds
    /// this layout unchanged.
    /// </summary>
    public class AWARD_DATA : IProtoObject
    {
        public int nGold;
        public int nExperience;
        public int nMedal;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            nGold = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nGold);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "nGold:" + nGold + ",";
            dest += "nExperience:" + nExperience + ",";
            dest += "nMedal:" + nMedal + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<AWARD_DATA>(this);
        }
    }

    /// <summary>
    /// A damage figure followed directly by a full AWARD_DATA, with no length or marker between
    /// them.
    /// </summary>
    public class DAMAGE_AWARD_DATA : IProtoObject
    {
        public int nDamage;
        public AWARD_DATA stAward = new AWARD_DATA();

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            nDamage = buffer.GetInt32();
            // A fresh instance is made before loading, so any other holder of the old stAward
            // object is not overwritten.
            stAward = new AWARD_DATA();
            stAward.Load(buffer);
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nDamage);
            stAward.Dump(buffer);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "nDamage:" + nDamage + ",";
            // The nested award is printed as its own brace group with no field label in front of
            // it.
            dest += stAward.ToString();
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<DAMAGE_AWARD_DATA>(this);
        }
    }

    /// <summary>
    /// Per-player award summary: two single-byte fields, then seven 32-bit fields, then a counted
    /// list of medal values. Load and Dump must keep this exact order.
    /// </summary>
    public class USER_AWARD_DATA : IProtoObject
    {
        public byte cRanking;
        public byte cKillNum;
        public int nTotalDamage;
        public int nGold;
        public int nExperience;
        public int nMedal;
        public int nLevel;
        public int nCurExp;
        public int nExpLimit;
        public List<int> vMedalList = new List<int>();

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // Stored as bytes, so ranking and kill count range from 0 to 255.
            cRanking = buffer.GetByte();
            cKillNum = buffer.GetByte();
            nTotalDamage = buffer.GetInt32();
            nGold = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
            nLevel = buffer.GetInt32();
            nCurExp = buffer.GetInt32();
            nExpLimit = buffer.GetInt32();
            // The medal list sits last, so its 16-bit count is read only after all the fixed-size
            // fields.
            var count = buffer.GetUInt16();
            var vMedalListTmp = new List<int>();
            for (var i = 0; i < count; i++)
            {
                var item0 = buffer.GetInt32();
                vMedalListTmp.Add(item0);
            }
            vMedalList = vMedalListTmp;
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(cRanking);
            buffer.SetValue(cKillNum);
            buffer.SetValue(nTotalDamage);
            buffer.SetValue(nGold);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
            buffer.SetValue(nLevel);
            buffer.SetValue(nCurExp);
            buffer.SetValue(nExpLimit);
            var count = vMedalList.Count;
            // The same 16-bit rule applies here: the list must hold at most 65535 entries to be
            // read back with the same length.
            buffer.SetValue((ushort)count);
            for (var i = 0; i < count; i++)
            {
                var keyvalue = vMedalList[i];
                buffer.SetValue(keyvalue);
            }
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "cRanking:" + cRanking + ",";
            dest += "cKillNum:" + cKillNum + ",";
            dest += "nTotalDamage:" + nTotalDamage + ",";
            dest += "nGold:" + nGold + ",";
            dest += "nExperience:" + nExperience + ",";
            dest += "nMedal:" + nMedal + ",";
            dest += "nLevel:" + nLevel + ",";
            dest += "nCurExp:" + nCurExp + ",";
            dest += "nExpLimit:" + nExpLimit + ",";
            var ncount = vMedalList.Count;
            dest += "vMedalList:";
            dest += "[";
            for (var i = 0; i < ncount; i++)
            {
                var keyvalue = vMedalList[i];
                dest += "i8:" + keyvalue + ",";
            }
            dest += "],";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_AWARD_DATA>(this);
        }
    }

    /// <summary>
    /// Move-and-attack state. The wire order is movePos, attackUserID, attackPos, total time,
    /// remaining time, which differs from the order the fields are declared in.
    /// </summary>
    public class MOVE_ATTACK_DATA : IProtoObject
    {
        public int attackUserID;
        public PointPosition movePos = new PointPosition();
        public PointPosition attackPos = new PointPosition();
        public int lTotalTime;
        public int lResidueTime;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            // movePos is read before attackUserID. Load, Dump and ToString all follow this order,
            // so a change must be made in all three together.
            movePos = new PointPosition();
            movePos.Load(buffer);
            attackUserID = buffer.GetInt32();
            attackPos = new PointPosition();
            attackPos.Load(buffer);
            lTotalTime = buffer.GetInt32();
            lResidueTime = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            movePos.Dump(buffer);
            buffer.SetValue(attackUserID);
            attackPos.Dump(buffer);
            buffer.SetValue(lTotalTime);
            buffer.SetValue(lResidueTime);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += movePos.ToString();
            dest += "attackUserID:" + attackUserID + ",";
            dest += attackPos.ToString();
            dest += "lTotalTime:" + lTotalTime + ",";
            dest += "lResidueTime:" + lResidueTime + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MOVE_ATTACK_DATA>(this);
        }
    }

    /// <summary>
    /// A kill event: a 32-bit user id, a one-byte kill count (0 to 255) and a 32-bit value for the
    /// dead user.
    /// </summary>
    public class HERO_KILL_DATA : IProtoObject
    {
        public int userID;
        public byte cKillNum;
        public int nDeathUser;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            cKillNum = buffer.GetByte();
            nDeathUser = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(cKillNum);
            buffer.SetValue(nDeathUser);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "userID:" + userID + ",";
            dest += "cKillNum:" + cKillNum + ",";
            dest += "nDeathUser:" + nDeathUser + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<HERO_KILL_DATA>(this);
        }
    }

    /// <summary>
    /// A single boolean, handled by the buffer's GetBool and SetValue pair.
    /// </summary>
    public class RECON_STAGE_DATA : IProtoObject
    {
        public bool bFight;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            bFight = buffer.GetBool();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(bFight);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "bFight:" + bFight + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<RECON_STAGE_DATA>(this);
        }
    }

    /// <summary>
    /// A counted list of 32-bit integers laid out the same way as the medal list in
    /// USER_AWARD_DATA: a 16-bit count, then the items.
    /// </summary>
    public class RECON_HERO_FIRESKILL_DATA : IProtoObject
    {
        public List<int> vList = new List<int>();

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            var count = buffer.GetUInt16();
            var vListTmp = new List<int>();
            for (var i = 0; i < count; i++)
            {
                var item0 = buffer.GetInt32();
                vListTmp.Add(item0);
            }
            // Swapping in the temporary list at the end means a read that fails partway leaves the
            // old list in place.
            vList = vListTmp;
        }

        public void Dump(BufferData buffer)
        {
            var count = vList.Count;
            buffer.SetValue((ushort)count);
            for (var i = 0; i < count; i++)
            {
                var keyvalue = vList[i];
                buffer.SetValue(keyvalue);
            }
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            var ncount = vList.Count;
            dest += "vList:";
            dest += "[";
            for (var i = 0; i < ncount; i++)
            {
                var keyvalue = vList[i];
                dest += "i8:" + keyvalue + ",";
            }
            dest += "],";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<RECON_HERO_FIRESKILL_DATA>(this);
        }
    }

    /// <summary>
    /// Holds only one 32-bit user id.
    /// </summary>
    public class USER_FIRESKILL_END : IProtoObject
    {
        public int nUserID;

        #region 序列化 反序列化函数

        public void Load(BufferData buffer)
        {
            nUserID = buffer.GetInt32();
        }

        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nUserID);
        }

        #endregion

        #region 打印函数

        public override string ToString()
        {
            var dest = "{";
            dest += "nUserID:" + nUserID + ",";
            dest += "}";
            return dest;
        }

        #endregion

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_FIRESKILL_END>(this);
        }
    }

    /// <summary>
    /// Copies any IProtoObject by serializing it and reading it back, so each Clone in this program
    /// depends on Load reading exactly what Dump writes.
    /// </summary>
    public class CloneFactory
    {
        public static IProtoObject Clone<T>(IProtoObject obj) where T : IProtoObject, new()
        {
            // Each call uses a new buffer, so copies made at the same time do not share buffer
            // state.
            var bufferTmp = new BufferData();
            var objt = new T();
            // Dump fills the buffer and Load then reads from it, so this order cannot be swapped.
            // A field left out of Dump comes back in the copy at whatever value T's constructor
            // gives it.
            obj.Dump(bufferTmp);
            objt.Load(bufferTmp);
            return objt;
        }

        /// <summary>
        /// The same copy with T taken from the argument, for Clone(this).
        /// </summary>
        public static IProtoObject Clone<T>(T obj) where T : IProtoObject, new()
        {
            // The cast makes the IProtoObject overload the only one that applies. Without it, the
            // call would bind to this same overload again, because an exact match on T ranks
            // higher, and it would recurse forever.
            return Clone<T>((IProtoObject)obj);
        }
    }
}
