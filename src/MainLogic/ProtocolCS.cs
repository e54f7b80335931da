/*
 * Defines the messages that travel through a BufferData. Each class reads its fields in Load and
 * writes the same fields in the same order in Dump. It also builds a brace-wrapped debug string in
 * ToString and passes copying to CloneFactory.Clone. No field is tagged on the wire, so the
 * sequence and width of the Get and SetValue calls is the whole format, and Load and Dump must
 * change together. A list goes out as a UInt16 count followed by each element, and list classes
 * decode their elements by calling the element's own Load and Dump in turn. Match_Enroll_User is
 * nested inside two list messages, so its layout shapes theirs.
 */
using System;
using System.Text;
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
    /// <summary>
    /// 17-03-31-04:13:08 活跃用户列表
    /// </summary>
    public class ALL_ACTIVE_USER_LIST : IProtoObject
    {

        /// <summary>
        /// Starts as an empty list, so a newly constructed object dumps as a zero count and prints
        /// "{vList:[],}". Load does not add to this list; it replaces it with a newly built one.
        /// </summary>
        public List<ACTIVE_USER_INFO> vList = new List<ACTIVE_USER_INFO>();
        public ALL_ACTIVE_USER_LIST()
        {
        }
        /// <summary>
        /// Reads a UInt16 entry count, then that many ACTIVE_USER_INFO records back to back, each
        /// taking its own bytes through its Load. The count has to come first because nothing else
        /// tells the loop where the list ends. A count of 0 yields an empty list, never null.
        /// </summary>
        public void Load(BufferData buffer)
        {
            int voVListSize = buffer.GetUInt16 ();
            // Entries collect in a local list and replace vList only after the loop finishes. If a
            // nested Load throws partway through, vList keeps its earlier contents instead of a
            // partly filled list.
            List<ACTIVE_USER_INFO> voVList = new List<ACTIVE_USER_INFO> ();
            for (int i = 0; i < voVListSize; ++i)
            {
                // A new element object is made per iteration. ACTIVE_USER_INFO therefore needs a
                // parameterless constructor, and each entry in the result is a separate instance.
                ACTIVE_USER_INFO voTemp = new ACTIVE_USER_INFO ();
                voTemp.Load (buffer);
                voVList.Add (voTemp);
            }
            this.vList = voVList;
        }
        /// <summary>
        /// Mirrors Load: the count first, then each entry through its own Dump, in list order. The
        /// list must hold at most 65535 entries, the largest count a UInt16 prefix can carry. An
        /// empty list writes only the count 0.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            int voVListSize = vList.Count;

            buffer.SetValue ((UInt16)voVListSize);
            for (int i = 0; i < voVListSize; ++i)
            {
                ACTIVE_USER_INFO voTemp = vList [i];
                voTemp.Dump (buffer);
            }
        }

        /// <summary>
        /// Builds the debug text by string concatenation and keeps a trailing comma after every
        /// field. Nested entries are appended with no separator between them, so two users print as
        /// "{vList:[{...}{...}],}".
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start ALL_ACTIVE_USER_LIST {
            int voVListSize = this.vList.Count;

            rVal += "vList:";
            rVal += "[";
            for (int i = 0; i < voVListSize; i++)
            {
                ACTIVE_USER_INFO voTemp = this.vList [i];
                rVal += voTemp.ToString ();
            }
            rVal += "],";

            return rVal + "}";  // End ALL_ACTIVE_USER_LIST }
        }

        /// <summary>
        /// Delegates to CloneFactory.Clone with this concrete type. The result is typed as
        /// IProtoObject, so callers must cast it back to ALL_ACTIVE_USER_LIST to reach vList.
        /// </summary>
        public IProtoObject Clone()
        {
            return CloneFactory.Clone<ALL_ACTIVE_USER_LIST>(this);
        }
    }

    /// <summary>
    /// 17-03-31-04:13:16 房间列表
    /// </summary>
    public class ROOM_LIST : IProtoObject
    {
        public int nSrvID;  //服务器ID
        public List<int> vList = new List<int>();   //房间列表
        public ROOM_LIST()
        {
        }
        /// <summary>
        /// Reads nSrvID before the list, in the order Dump writes them, and reads each room entry
        /// as a signed Int32. For example, server 3 with rooms 5 and 7 is read as Int32 3, UInt16
        /// 2, Int32 5, Int32 7.
        /// </summary>
        public void Load(BufferData buffer)
        {
            nSrvID = buffer.GetInt32();
            int voVListSize = buffer.GetUInt16 ();
            // As in ALL_ACTIVE_USER_LIST, the rooms collect locally and vList is replaced only
            // once every entry has been read.
            List<int> voVList = new List<int> ();
            for (int i = 0; i < voVListSize; ++i)
            {
                int voTemp = buffer.GetInt32();
                voVList.Add (voTemp);
            }
            this.vList = voVList;
        }
        /// <summary>
        /// Writes nSrvID, then the UInt16 count, then each room id. Writing these in any other
        /// order than Load reads them would misalign every value that follows.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nSrvID);
            int voVListSize = vList.Count;

            buffer.SetValue ((UInt16)voVListSize);
            for (int i = 0; i < voVListSize; ++i)
            {
                int voTemp = vList [i];
                buffer.SetValue (voTemp);
            }
        }

        /// <summary>
        /// For the example above the result is "{nSrvID:3,vList:[i8:5,i8:7,],}". Each entry carries
        /// the "i8:" label as written, although it is read and written with Int32 calls.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start ROOM_LIST {
            rVal += "nSrvID:" + nSrvID + ",";
            int voVListSize = this.vList.Count;

            rVal += "vList:";
            rVal += "[";
            for (int i = 0; i < voVListSize; i++)
            {
                int voTemp = this.vList [i];
                rVal += "i8:" + voTemp + ",";
            }
            rVal += "],";

            return rVal + "}";  // End ROOM_LIST }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<ROOM_LIST>(this);
        }
    }

    /// <summary>
    /// 20-10-29 User_Hero_Task_Progress_Data
    /// </summary>
    public class User_Hero_Task_Progress_Data : IProtoObject
    {
        public int userID;  //用户id
        public int nHeroId; //英雄id
        public int nProgress;   //任务进度
        public int nCompletion; //任务完成情况 1代表完成，否则表示未完成
        public User_Hero_Task_Progress_Data()
        {
        }
        /// <summary>
        /// Reads four Int32 values: userID, nHeroId, nProgress, nCompletion. Dump writes the same
        /// sequence, so reordering them in one method must be mirrored in the other.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nHeroId = buffer.GetInt32();
            nProgress = buffer.GetInt32();
            nCompletion = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nHeroId);
            buffer.SetValue(nProgress);
            buffer.SetValue(nCompletion);
        }

        /// <summary>
        /// nCompletion prints as its raw number, so a finished task shows "nCompletion:1," and any
        /// other value shows as that number.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start User_Hero_Task_Progress_Data {
            rVal += "userID:" + userID + ",";
            rVal += "nHeroId:" + nHeroId + ",";
            rVal += "nProgress:" + nProgress + ",";
            rVal += "nCompletion:" + nCompletion + ",";

            return rVal + "}";  // End User_Hero_Task_Progress_Data }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Hero_Task_Progress_Data>(this);
        }
    }

    /// <summary>
    /// 20-10-28 用户英雄任务相关数据db
    /// </summary>
    public class User_Obtain_Hero_Data_Db : IProtoObject
    {
        public int userID;  //用户id
        public int nHeroId; //英雄id
        public int nTaskID; //任务id
        public User_Obtain_Hero_Data_Db()
        {
        }
        /// <summary>
        /// Begins with the same userID and nHeroId as User_Hero_Task_Progress_Data but ends with a
        /// single nTaskID instead of two progress values. The two records are not interchangeable
        /// even though their first two values line up.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nHeroId = buffer.GetInt32();
            nTaskID = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nHeroId);
            buffer.SetValue(nTaskID);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_Obtain_Hero_Data_Db {
            rVal += "userID:" + userID + ",";
            rVal += "nHeroId:" + nHeroId + ",";
            rVal += "nTaskID:" + nTaskID + ",";

            return rVal + "}";  // End User_Obtain_Hero_Data_Db }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Obtain_Hero_Data_Db>(this);
        }
    }

    /// <summary>
    /// 20-10-28 用户英雄任务相关数据
    /// </summary>
    public class User_Obtain_Hero_Data : IProtoObject
    {
        public int nHeroId; //英雄id
        public User_Obtain_Hero_Data()
        {
        }
        /// <summary>
        /// Reads a single Int32. Unlike User_Obtain_Hero_Data_Db, there is no userID ahead of
        /// nHeroId.
        /// </summary>
        public void Load(BufferData buffer)
        {
            nHeroId = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nHeroId);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_Obtain_Hero_Data {
            rVal += "nHeroId:" + nHeroId + ",";

            return rVal + "}";  // End User_Obtain_Hero_Data }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Obtain_Hero_Data>(this);
        }
    }

    /// <summary>
    /// 20-10-29 User_Default_Hero_Set
    /// </summary>
    public class User_Default_Hero_Set : IProtoObject
    {
        public int userID;  //用户ID
        public int nHeroId; //将要设置的英雄，默认英雄
        public User_Default_Hero_Set()
        {
        }
        /// <summary>
        /// Request layout: userID followed by nHeroId, both Int32.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nHeroId = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nHeroId);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_Default_Hero_Set {
            rVal += "userID:" + userID + ",";
            rVal += "nHeroId:" + nHeroId + ",";

            return rVal + "}";  // End User_Default_Hero_Set }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Default_Hero_Set>(this);
        }
    }

    /// <summary>
    /// 20-10-29 User_Default_Hero_Set_Ack
    /// </summary>
    public class User_Default_Hero_Set_Ack : IProtoObject
    {
        /// <summary>
        /// The acknowledgement puts this flag in front of the same two values the request carries.
        /// </summary>
        public bool bSuc;  //操作结果
        public int userID;  //用户ID
        public int nHeroId; //将要设置的英雄，默认英雄
        public User_Default_Hero_Set_Ack()
        {
        }
        /// <summary>
        /// Reads bSuc before userID and nHeroId. The leading flag means an ack cannot be decoded
        /// with User_Default_Hero_Set.Load, even though the rest matches.
        /// </summary>
        public void Load(BufferData buffer)
        {
            bSuc = buffer.GetBool();
            userID = buffer.GetInt32();
            nHeroId = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(bSuc);
            buffer.SetValue(userID);
            buffer.SetValue(nHeroId);
        }

        /// <summary>
        /// bSuc prints with C#'s bool text, so a success shows "bSuc:True,".
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start User_Default_Hero_Set_Ack {
            rVal += "bSuc:" + bSuc + ",";
            rVal += "userID:" + userID + ",";
            rVal += "nHeroId:" + nHeroId + ",";

            return rVal + "}";  // End User_Default_Hero_Set_Ack }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Default_Hero_Set_Ack>(this);
        }
    }

    /// <summary>
    /// 20-10-30 User_NickName_Update
    /// </summary>
    public class User_NickName_Update : IProtoObject
    {
        public int userID;  //用户ID
        public string strNickName;  //昵称
        public User_NickName_Update()
        {
        }
        /// <summary>
        /// Reads userID and then the nickname through GetString. Whatever length marking GetString
        /// and SetValue(string) use is handled by BufferData; this class only fixes the string's
        /// position after userID.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            strNickName = buffer.GetString();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(strNickName);
        }

        /// <summary>
        /// A null strNickName prints as an empty value, "strNickName:,", because C# string
        /// concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start User_NickName_Update {
            rVal += "userID:" + userID + ",";
            rVal += "strNickName:" + strNickName + ",";

            return rVal + "}";  // End User_NickName_Update }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_NickName_Update>(this);
        }
    }

    /// <summary>
    /// 20-10-30 User_NickName_Update_Ack
    /// </summary>
    public class User_NickName_Update_Ack : IProtoObject
    {
        public bool bSuc;  //操作结果
        public int userID;  //用户ID
        public string strNickName;  //昵称
        public User_NickName_Update_Ack()
        {
        }
        /// <summary>
        /// Same flag-first shape as the hero ack: bSuc, then userID, then the nickname string,
        /// matching Dump's order.
        /// </summary>
        public void Load(BufferData buffer)
        {
            bSuc = buffer.GetBool();
            userID = buffer.GetInt32();
            strNickName = buffer.GetString();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(bSuc);
            buffer.SetValue(userID);
            buffer.SetValue(strNickName);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_NickName_Update_Ack {
            rVal += "bSuc:" + bSuc + ",";
            rVal += "userID:" + userID + ",";
            rVal += "strNickName:" + strNickName + ",";

            return rVal + "}";  // End User_NickName_Update_Ack }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_NickName_Update_Ack>(this);
        }
    }

    /// <summary>
    /// 20-10-30 User_Icon_Update
    /// </summary>
    public class User_Icon_Update : IProtoObject
    {
        public int userID;  //用户ID
        public string strIcon;  //头像
        public User_Icon_Update()
        {
        }
        /// <summary>
        /// Reads userID then the icon string. This is the same shape as User_NickName_Update, so
        /// the bytes alone do not tell the two messages apart.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            strIcon = buffer.GetString();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(strIcon);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_Icon_Update {
            rVal += "userID:" + userID + ",";
            rVal += "strIcon:" + strIcon + ",";

            return rVal + "}";  // End User_Icon_Update }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Icon_Update>(this);
        }
    }

    /// <summary>
    /// 20-10-30 User_Icon_Update_Ack
    /// </summary>
    public class User_Icon_Update_Ack : IProtoObject
    {
        public bool bSuc;  //操作结果
        public int userID;  //用户ID
        public string strIcon;  //头像
        public User_Icon_Update_Ack()
        {
        }
        /// <summary>
        /// Reads bSuc, userID and strIcon in that order, the same pattern as
        /// User_NickName_Update_Ack with the icon in the string slot.
        /// </summary>
        public void Load(BufferData buffer)
        {
            bSuc = buffer.GetBool();
            userID = buffer.GetInt32();
            strIcon = buffer.GetString();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(bSuc);
            buffer.SetValue(userID);
            buffer.SetValue(strIcon);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start User_Icon_Update_Ack {
            rVal += "bSuc:" + bSuc + ",";
            rVal += "userID:" + userID + ",";
            rVal += "strIcon:" + strIcon + ",";

            return rVal + "}";  // End User_Icon_Update_Ack }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<User_Icon_Update_Ack>(this);
        }
    }



    /// <summary>
    /// 20-11-12 报名报告
    /// </summary>
    public class Match_Enroll_Data : IProtoObject
    {
        /// <summary>
        /// Both counts are single bytes, so each ranges from 0 to 255. A larger int must be
        /// converted explicitly before it can be stored here.
        /// </summary>
        public byte cCurPlayerNum;  //报名人数
        public byte cAllPlayerNum;  //总人数
        public Match_Enroll_Data()
        {
        }
        /// <summary>
        /// Reads cCurPlayerNum before cAllPlayerNum. For example, 3 of 4 enrolled arrives as byte 3
        /// then byte 4 and prints "{cCurPlayerNum:3,cAllPlayerNum:4,}".
        /// </summary>
        public void Load(BufferData buffer)
        {
            cCurPlayerNum = buffer.GetByte();
            cAllPlayerNum = buffer.GetByte();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(cCurPlayerNum);
            buffer.SetValue(cAllPlayerNum);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start Match_Enroll_Data {
            rVal += "cCurPlayerNum:" + cCurPlayerNum + ",";
            rVal += "cAllPlayerNum:" + cAllPlayerNum + ",";

            return rVal + "}";  // End Match_Enroll_Data }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<Match_Enroll_Data>(this);
        }
    }

    /// <summary>
    /// 20-11-12 取消报名结果
    /// </summary>
    public class Match_Cancel_Enroll_Result : IProtoObject
    {
        public bool bResult;  //true代表取消成功 false代表取消失败
        public Match_Cancel_Enroll_Result()
        {
        }
        /// <summary>
        /// A single bool. ToString renders it as "bResult:True," or "bResult:False,".
        /// </summary>
        public void Load(BufferData buffer)
        {
            bResult = buffer.GetBool();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(bResult);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start Match_Cancel_Enroll_Result {
            rVal += "bResult:" + bResult + ",";

            return rVal + "}";  // End Match_Cancel_Enroll_Result }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<Match_Cancel_Enroll_Result>(this);
        }
    }

    /// <summary>
    /// 20-11-12 报名信息
    /// </summary>
    public class Match_Enroll_User : IProtoObject
    {
        public int userID;  //用户id
        public string sIcon;    //头像
        public string nickName; //昵称
        public int nHeroId; //英雄Id
        public long nGold;  //金币
        public int nLevel;  //等级
        public int nExperience; //经验
        public int nMedal;  //勋章（宝石）
        public int lobbyID; //比赛场id
        /// <summary>
        /// The parameterless constructor is what Match_User_List.Load and Match_Room_Data.Load call
        /// before filling each element, so these lists depend on it.
        /// </summary>
        public Match_Enroll_User()
        {
        }
        /// <summary>
        /// Reads nine fields: userID, sIcon, nickName, nHeroId, nGold as Int64, then nLevel,
        /// nExperience, nMedal and lobbyID. This record is nested in Match_User_List and
        /// Match_Room_Data, so adding, removing or moving a field here changes both of those
        /// layouts too.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            sIcon = buffer.GetString();
            nickName = buffer.GetString();
            nHeroId = buffer.GetInt32();
            nGold = buffer.GetInt64();
            nLevel = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
            lobbyID = buffer.GetInt32();
        }
        /// <summary>
        /// Writes the nine fields in exactly the sequence Load reads them. nGold goes through the
        /// long overload of SetValue, so its width differs from the Int32 fields around it.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(sIcon);
            buffer.SetValue(nickName);
            buffer.SetValue(nHeroId);
            buffer.SetValue(nGold);
            buffer.SetValue(nLevel);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
            buffer.SetValue(lobbyID);
        }

        /// <summary>
        /// Prints all nine fields with trailing commas. A null sIcon or nickName shows as an empty
        /// value, as string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start Match_Enroll_User {
            rVal += "userID:" + userID + ",";
            rVal += "sIcon:" + sIcon + ",";
            rVal += "nickName:" + nickName + ",";
            rVal += "nHeroId:" + nHeroId + ",";
            rVal += "nGold:" + nGold + ",";
            rVal += "nLevel:" + nLevel + ",";
            rVal += "nExperience:" + nExperience + ",";
            rVal += "nMedal:" + nMedal + ",";
            rVal += "lobbyID:" + lobbyID + ",";

            return rVal + "}";  // End Match_Enroll_User }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<Match_Enroll_User>(this);
        }
    }

    /// <summary>
    /// 20-11-14 报名用户列表
    /// </summary>
    public class Match_User_List : IProtoObject
    {
        public List<Match_Enroll_User> vList = new List<Match_Enroll_User>();
        public Match_User_List()
        {
        }
        /// <summary>
        /// Uses the same count-then-records scheme as ALL_ACTIVE_USER_LIST, with Match_Enroll_User
        /// as the element. Each element reads all nine of its fields before the next one starts,
        /// and the finished list replaces vList only at the end.
        /// </summary>
        public void Load(BufferData buffer)
        {
            int voVListSize = buffer.GetUInt16 ();
            List<Match_Enroll_User> voVList = new List<Match_Enroll_User> ();
            for (int i = 0; i < voVListSize; ++i)
            {
                Match_Enroll_User voTemp = new Match_Enroll_User ();
                voTemp.Load (buffer);
                voVList.Add (voTemp);
            }
            this.vList = voVList;
        }
        /// <summary>
        /// Writes the UInt16 count and then each user record. The list must stay within 65535
        /// entries for the count to fit.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            int voVListSize = vList.Count;

            buffer.SetValue ((UInt16)voVListSize);
            for (int i = 0; i < voVListSize; ++i)
            {
                Match_Enroll_User voTemp = vList [i];
                voTemp.Dump (buffer);
            }
        }

        public override string ToString()
        {
            string rVal = "{"; // Start Match_User_List {
            int voVListSize = this.vList.Count;

            rVal += "vList:";
            rVal += "[";
            for (int i = 0; i < voVListSize; i++)
            {
                Match_Enroll_User voTemp = this.vList [i];
                rVal += voTemp.ToString ();
            }
            rVal += "],";

            return rVal + "}";  // End Match_User_List }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<Match_User_List>(this);
        }
    }

    /// <summary>
    /// 20-11-15房间数据
    /// </summary>
    public class Match_Room_Data : IProtoObject
    {
        public int nRoomID; //房间id
        public bool bPractise;  //true代表练习赛
        public List<Match_Enroll_User> vList = new List<Match_Enroll_User>();   //游戏玩家集合
        public Match_Room_Data()
        {
        }
        /// <summary>
        /// nRoomID and bPractise are read before the count, so the player list begins only after
        /// those two values. An empty room still carries both plus a zero count.
        /// </summary>
        public void Load(BufferData buffer)
        {
            nRoomID = buffer.GetInt32();
            bPractise = buffer.GetBool();
            int voVListSize = buffer.GetUInt16 ();
            List<Match_Enroll_User> voVList = new List<Match_Enroll_User> ();
            for (int i = 0; i < voVListSize; ++i)
            {
                Match_Enroll_User voTemp = new Match_Enroll_User ();
                voTemp.Load (buffer);
                voVList.Add (voTemp);
            }
            this.vList = voVList;
        }
        /// <summary>
        /// Writes in Load's sequence: room id, practice flag, UInt16 count, then each
        /// Match_Enroll_User through its Dump.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nRoomID);
            buffer.SetValue(bPractise);
            int voVListSize = vList.Count;

            buffer.SetValue ((UInt16)voVListSize);
            for (int i = 0; i < voVListSize; ++i)
            {
                Match_Enroll_User voTemp = vList [i];
                voTemp.Dump (buffer);
            }
        }

        /// <summary>
        /// An empty practice room 12 prints as "{nRoomID:12,bPractise:True,vList:[],}". With
        /// players, their nested records follow each other inside the brackets without separators.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start Match_Room_Data {
            rVal += "nRoomID:" + nRoomID + ",";
            rVal += "bPractise:" + bPractise + ",";
            int voVListSize = this.vList.Count;

            rVal += "vList:";
            rVal += "[";
            for (int i = 0; i < voVListSize; i++)
            {
                Match_Enroll_User voTemp = this.vList [i];
                rVal += voTemp.ToString ();
            }
            rVal += "],";

            return rVal + "}";  // End Match_Room_Data }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<Match_Room_Data>(this);
        }
    }

    /// <summary>
    /// 20-11-15 进入房间
    /// </summary>
    public class MATCH_ENTER_ROOM : IProtoObject
    {
        public int nRoomID; //房间id
        public byte chairID;    //座位号
        public MATCH_ENTER_ROOM()
        {
        }
        /// <summary>
        /// Reads the room id as Int32 and the seat as a single byte. chairID therefore ranges from
        /// 0 to 255.
        /// </summary>
        public void Load(BufferData buffer)
        {
            nRoomID = buffer.GetInt32();
            chairID = buffer.GetByte();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(nRoomID);
            buffer.SetValue(chairID);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start MATCH_ENTER_ROOM {
            rVal += "nRoomID:" + nRoomID + ",";
            rVal += "chairID:" + chairID + ",";

            return rVal + "}";  // End MATCH_ENTER_ROOM }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MATCH_ENTER_ROOM>(this);
        }
    }

    /// <summary>
    /// 20-11-15 玩家信息
    /// </summary>
    public class MATCH_USER_DATA : IProtoObject
    {
        public int userID;  //玩家id
        public int nHeroId; //英雄id
        public string sIcon;    //头像
        public string nickName; //昵称
        public int nLevel;  //等级
        public byte chairID;    //座位号
        public bool bLineStatus;    //在线状态
        public MATCH_USER_DATA()
        {
        }
        /// <summary>
        /// Puts nHeroId right after userID and the two strings after that, whereas
        /// Match_Enroll_User puts the strings first. The two player records look alike but cannot
        /// be read with each other's Load. chairID is one byte and bLineStatus a bool at the end.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nHeroId = buffer.GetInt32();
            sIcon = buffer.GetString();
            nickName = buffer.GetString();
            nLevel = buffer.GetInt32();
            chairID = buffer.GetByte();
            bLineStatus = buffer.GetBool();
        }
        /// <summary>
        /// Writes the seven fields in Load's sequence. Because MATCH_ROOM_USER_DATA_BRO nests this
        /// record, any change here alters that message as well.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nHeroId);
            buffer.SetValue(sIcon);
            buffer.SetValue(nickName);
            buffer.SetValue(nLevel);
            buffer.SetValue(chairID);
            buffer.SetValue(bLineStatus);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start MATCH_USER_DATA {
            rVal += "userID:" + userID + ",";
            rVal += "nHeroId:" + nHeroId + ",";
            rVal += "sIcon:" + sIcon + ",";
            rVal += "nickName:" + nickName + ",";
            rVal += "nLevel:" + nLevel + ",";
            rVal += "chairID:" + chairID + ",";
            rVal += "bLineStatus:" + bLineStatus + ",";

            return rVal + "}";  // End MATCH_USER_DATA }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MATCH_USER_DATA>(this);
        }
    }

    /// <summary>
    /// 20-11-16玩家信息广播
    /// </summary>
    public class MATCH_ROOM_USER_DATA_BRO : IProtoObject
    {
        /// <summary>
        /// Named dataList rather than vList, so code that handles the other list messages by field
        /// name does not apply here unchanged.
        /// </summary>
        public List<MATCH_USER_DATA> dataList = new List<MATCH_USER_DATA>();    //玩家数据集
        public MATCH_ROOM_USER_DATA_BRO()
        {
        }
        /// <summary>
        /// Reads a UInt16 count, then that many MATCH_USER_DATA records. It assigns dataList only
        /// after all have loaded, and a zero count gives an empty list.
        /// </summary>
        public void Load(BufferData buffer)
        {
            int voDataListSize = buffer.GetUInt16 ();
            List<MATCH_USER_DATA> voDataList = new List<MATCH_USER_DATA> ();
            for (int i = 0; i < voDataListSize; ++i)
            {
                MATCH_USER_DATA voTemp = new MATCH_USER_DATA ();
                voTemp.Load (buffer);
                voDataList.Add (voTemp);
            }
            this.dataList = voDataList;
        }
        /// <summary>
        /// Writes the count and each player record. The list must stay within 65535 entries for the
        /// UInt16 count to represent it.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            int voDataListSize = dataList.Count;

            buffer.SetValue ((UInt16)voDataListSize);
            for (int i = 0; i < voDataListSize; ++i)
            {
                MATCH_USER_DATA voTemp = dataList [i];
                voTemp.Dump (buffer);
            }
        }

        public override string ToString()
        {
            string rVal = "{"; // Start MATCH_ROOM_USER_DATA_BRO {
            int voDataListSize = this.dataList.Count;

            rVal += "dataList:";
            rVal += "[";
            for (int i = 0; i < voDataListSize; i++)
            {
                MATCH_USER_DATA voTemp = this.dataList [i];
                rVal += voTemp.ToString ();
            }
            rVal += "],";

            return rVal + "}";  // End MATCH_ROOM_USER_DATA_BRO }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MATCH_ROOM_USER_DATA_BRO>(this);
        }
    }

    /// <summary>
    /// 20-11-16玩家离开房间广播
    /// </summary>
    public class MATCH_LEAVE_ROOM_BRO : IProtoObject
    {
        public int userID;  //玩家ID
        public MATCH_LEAVE_ROOM_BRO()
        {
        }
        /// <summary>
        /// Carries only the departing userID as one Int32.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start MATCH_LEAVE_ROOM_BRO {
            rVal += "userID:" + userID + ",";

            return rVal + "}";  // End MATCH_LEAVE_ROOM_BRO }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<MATCH_LEAVE_ROOM_BRO>(this);
        }
    }

    /// <summary>
    /// 11-04-01-02:01:34 玩家金币数量刷新
    /// </summary>
    public class USER_UPDATE_GOLD : IProtoObject
    {
        public int userID;
        public int nGold;
        public USER_UPDATE_GOLD()
        {
        }
        /// <summary>
        /// nGold here is read and written as Int32, whereas SYNCHRO_USER_GOLD and
        /// USER_GAME_GOLD_AWARD carry a 64-bit nGold. Amounts above 2147483647 cannot be held in
        /// this message.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nGold = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nGold);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_UPDATE_GOLD {
            rVal += "userID:" + userID + ",";
            rVal += "nGold:" + nGold + ",";

            return rVal + "}";  // End USER_UPDATE_GOLD }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_UPDATE_GOLD>(this);
        }
    }

    /// <summary>
    /// 17-04-23-11:16:15 玩家改变金币的日志
    /// </summary>
    public class LOG_UPDATE_GOLD : IProtoObject
    {
        public int userID;  //玩家ID
        public long nAmount;    //发生数量
        public int nOffGold;    //金币变化量
        public Gold_Change_Reason eReson;   //改变原因
        public LOG_UPDATE_GOLD()
        {
        }
        /// <summary>
        /// Reads nAmount with GetInt64 and nOffGold with GetInt32, then eReson as a UInt32 cast to
        /// Gold_Change_Reason. The cast accepts any UInt32 without checking it against the named
        /// values.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nAmount = buffer.GetInt64();
            nOffGold = buffer.GetInt32();
            eReson = (Gold_Change_Reason)buffer.GetUInt32();
        }
        /// <summary>
        /// Writes the reason last as its UInt32 value, the width Load reads it back with.
        /// </summary>
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nAmount);
            buffer.SetValue(nOffGold);
            buffer.SetValue ((UInt32)eReson);
        }

        /// <summary>
        /// eReson is rendered through its own ToString. For an enum this gives the member name, or
        /// the bare number when no member has that value.
        /// </summary>
        public override string ToString()
        {
            string rVal = "{"; // Start LOG_UPDATE_GOLD {
            rVal += "userID:" + userID + ",";
            rVal += "nAmount:" + nAmount + ",";
            rVal += "nOffGold:" + nOffGold + ",";
            rVal += "eReson:" + eReson + ",";

            return rVal + "}";  // End LOG_UPDATE_GOLD }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<LOG_UPDATE_GOLD>(this);
        }
    }

    /// <summary>
    /// 11-12-19-10:10:20 玩家金币返回
    /// </summary>
    public class SYNCHRO_USER_GOLD : IProtoObject
    {
        public int userID;
        public long nGold;
        public SYNCHRO_USER_GOLD()
        {
        }
        /// <summary>
        /// Reads userID as Int32 and nGold as Int64. The 64-bit slot distinguishes this layout from
        /// USER_UPDATE_GOLD, which has the same two field names.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nGold = buffer.GetInt64();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nGold);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start SYNCHRO_USER_GOLD {
            rVal += "userID:" + userID + ",";
            rVal += "nGold:" + nGold + ",";

            return rVal + "}";  // End SYNCHRO_USER_GOLD }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SYNCHRO_USER_GOLD>(this);
        }
    }

    /// <summary>
    /// 17-07-01-04:22:45 玩家数据刷新,此游戏中专用的数据
    /// </summary>
    public class USER_UPDATE_GAME_DATA : IProtoObject
    {
        public int userID;
        public int nLevel;  //玩家等级
        public int nExperience; //玩家经验
        public int nMedal;  //玩家金勋章数量
        public USER_UPDATE_GAME_DATA()
        {
        }
        /// <summary>
        /// Reads four Int32 values: userID, nLevel, nExperience, nMedal. This is the same layout as
        /// SYNCHRO_USER_GAME_DATA, so the two can be told apart only by how they are routed, not by
        /// their bytes.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nLevel = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nLevel);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_UPDATE_GAME_DATA {
            rVal += "userID:" + userID + ",";
            rVal += "nLevel:" + nLevel + ",";
            rVal += "nExperience:" + nExperience + ",";
            rVal += "nMedal:" + nMedal + ",";

            return rVal + "}";  // End USER_UPDATE_GAME_DATA }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_UPDATE_GAME_DATA>(this);
        }
    }

    /// <summary>
    /// 17-07-04-02:11:17 玩家勋章改变,宝石的变化量，此时的参数是差值
    /// </summary>
    public class USER_UPDATE_MEDAL : IProtoObject
    {
        public int userID;
        public int nMedal;  //玩家勋章数量
        public USER_UPDATE_MEDAL()
        {
        }
        /// <summary>
        /// Has the same two-Int32 shape as USER_UPDATE_GOLD. Nothing in the bytes shows whether
        /// nMedal holds a total or a change, so the meaning rests on the message type alone.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nMedal = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nMedal);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_UPDATE_MEDAL {
            rVal += "userID:" + userID + ",";
            rVal += "nMedal:" + nMedal + ",";

            return rVal + "}";  // End USER_UPDATE_MEDAL }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_UPDATE_MEDAL>(this);
        }
    }

    /// <summary>
    /// 17-07-08-10:58:21 玩家改变勋章数量的日志
    /// </summary>
    public class LOG_UPDATE_MEDAL : IProtoObject
    {
        public int userID;  //玩家ID
        public int nAmount; //发生数量
        public int nOffMedal;   //勋章变化量
        public LOG_UPDATE_MEDAL()
        {
        }
        /// <summary>
        /// All three values are Int32, unlike LOG_UPDATE_GOLD, whose nAmount is Int64 and which
        /// also carries a reason. The two log records are not interchangeable.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nAmount = buffer.GetInt32();
            nOffMedal = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nAmount);
            buffer.SetValue(nOffMedal);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start LOG_UPDATE_MEDAL {
            rVal += "userID:" + userID + ",";
            rVal += "nAmount:" + nAmount + ",";
            rVal += "nOffMedal:" + nOffMedal + ",";

            return rVal + "}";  // End LOG_UPDATE_MEDAL }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<LOG_UPDATE_MEDAL>(this);
        }
    }

    /// <summary>
    /// 11-12-19-10:10:20 玩家游戏数据返回
    /// </summary>
    public class SYNCHRO_USER_GAME_DATA : IProtoObject
    {
        public int userID;
        public int nLevel;  //玩家等级
        public int nExperience; //玩家经验
        public int nMedal;  //玩家勋章数量
        public SYNCHRO_USER_GAME_DATA()
        {
        }
        /// <summary>
        /// Reads userID, nLevel, nExperience and nMedal as Int32 in the same sequence as
        /// USER_UPDATE_GAME_DATA.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nLevel = buffer.GetInt32();
            nExperience = buffer.GetInt32();
            nMedal = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nLevel);
            buffer.SetValue(nExperience);
            buffer.SetValue(nMedal);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start SYNCHRO_USER_GAME_DATA {
            rVal += "userID:" + userID + ",";
            rVal += "nLevel:" + nLevel + ",";
            rVal += "nExperience:" + nExperience + ",";
            rVal += "nMedal:" + nMedal + ",";

            return rVal + "}";  // End SYNCHRO_USER_GAME_DATA }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<SYNCHRO_USER_GAME_DATA>(this);
        }
    }

    /// <summary>
    /// 17-07-05-11:23:22 玩家局数,杀敌数量，以及是否获得第一名
    /// </summary>
    public class USER_UPDATE_GAME_STATISTICS : IProtoObject
    {
        public int userID;  //玩家ID
        public int nRoundNum;   //局数
        public int nKillNum;    //杀敌数量
        public bool bFirstNum;  //是否为第一名
        public USER_UPDATE_GAME_STATISTICS()
        {
        }
        /// <summary>
        /// The last field is a bool, whereas USER_GAME_STATISTICS carries nFirstNum as an Int32 in
        /// that position. The two records differ in width only at that final slot.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nRoundNum = buffer.GetInt32();
            nKillNum = buffer.GetInt32();
            bFirstNum = buffer.GetBool();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nRoundNum);
            buffer.SetValue(nKillNum);
            buffer.SetValue(bFirstNum);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_UPDATE_GAME_STATISTICS {
            rVal += "userID:" + userID + ",";
            rVal += "nRoundNum:" + nRoundNum + ",";
            rVal += "nKillNum:" + nKillNum + ",";
            rVal += "bFirstNum:" + bFirstNum + ",";

            return rVal + "}";  // End USER_UPDATE_GAME_STATISTICS }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_UPDATE_GAME_STATISTICS>(this);
        }
    }

    /// <summary>
    /// 11-12-20-02:11:34  玩家当前游戏数据统计
    /// </summary>
    public class USER_GAME_STATISTICS : IProtoObject
    {
        public int userID;  //玩家的ID
        public int nRoundNum;   //局数
        public int nKillNum;    //杀怪数量
        public int nFirstNum;   //玩家获得第一的次数
        public USER_GAME_STATISTICS()
        {
        }
        /// <summary>
        /// Reads four Int32 values, ending with nFirstNum as a count rather than the single flag
        /// USER_UPDATE_GAME_STATISTICS sends.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nRoundNum = buffer.GetInt32();
            nKillNum = buffer.GetInt32();
            nFirstNum = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nRoundNum);
            buffer.SetValue(nKillNum);
            buffer.SetValue(nFirstNum);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_GAME_STATISTICS {
            rVal += "userID:" + userID + ",";
            rVal += "nRoundNum:" + nRoundNum + ",";
            rVal += "nKillNum:" + nKillNum + ",";
            rVal += "nFirstNum:" + nFirstNum + ",";

            return rVal + "}";  // End USER_GAME_STATISTICS }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_GAME_STATISTICS>(this);
        }
    }

    /// <summary>
    /// 11-12-20-02:11:34  玩家当前游戏获取的金币
    /// </summary>
    public class USER_GAME_GOLD_AWARD : IProtoObject
    {
        public int userID;
        public long nGold;
        public int nOffGold;    //金币变化量
        public Gold_Change_Reason eReson;   //改变原因
        public USER_GAME_GOLD_AWARD()
        {
        }
        /// <summary>
        /// Uses the same sequence and widths as LOG_UPDATE_GOLD, with nGold in the Int64 slot where
        /// the log has nAmount. eReson is read as UInt32 and cast without checking.
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nGold = buffer.GetInt64();
            nOffGold = buffer.GetInt32();
            eReson = (Gold_Change_Reason)buffer.GetUInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nGold);
            buffer.SetValue(nOffGold);
            buffer.SetValue ((UInt32)eReson);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_GAME_GOLD_AWARD {
            rVal += "userID:" + userID + ",";
            rVal += "nGold:" + nGold + ",";
            rVal += "nOffGold:" + nOffGold + ",";
            rVal += "eReson:" + eReson + ",";

            return rVal + "}";  // End USER_GAME_GOLD_AWARD }
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_GAME_GOLD_AWARD>(this);
        }
    }

    /// <summary>
    /// 17-07-10-04:11:34  游戏结束后发送的服务器总的勋章
    /// </summary>
    public class USER_GAME_MEDAL : IProtoObject
    {
        public int userID;
        public int nMedal;  //玩家勋章数量
        public int nOffMedal;   //勋章变化量
        public USER_GAME_MEDAL()
        {
        }
        /// <summary>
        /// Reads three Int32 values: userID, the medal count, then the change. For example, nMedal
        /// 10 with nOffMedal 2 prints "{userID:...,nMedal:10,nOffMedal:2,}".
        /// </summary>
        public void Load(BufferData buffer)
        {
            userID = buffer.GetInt32();
            nMedal = buffer.GetInt32();
            nOffMedal = buffer.GetInt32();
        }
        public void Dump(BufferData buffer)
        {
            buffer.SetValue(userID);
            buffer.SetValue(nMedal);
            buffer.SetValue(nOffMedal);
        }

        public override string ToString()
        {
            string rVal = "{"; // Start USER_GAME_MEDAL {
            rVal += "userID:" + userID + ",";
            rVal += "nMedal:" + nMedal + ",";
            rVal += "nOffMedal:" + nOffMedal + ",";

            return rVal + "}";  // End USER_GAME_MEDAL }
        }

        /// <summary>
        /// As with every class here, the copy comes from CloneFactory.Clone with the concrete type
        /// and is returned as IProtoObject.
        /// </summary>
        public IProtoObject Clone()
        {
            return CloneFactory.Clone<USER_GAME_MEDAL>(this);
        }
    }
}
