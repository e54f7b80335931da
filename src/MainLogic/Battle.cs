/*
 * Defines battle message records that are read from and written to a BufferData stream. Each class
 * implements IProtoObject. Load reads its fields in a fixed order and Dump writes them back in
 * that same order. ToString builds brace-wrapped debug text, and Clone hands the object to
 * CloneFactory. No field tags or type markers are written, so Load and Dump of one class must stay
 * in lockstep, and the peer must use the same order. Nested records are handled by calling the
 * child's own Load or Dump in place, and each list is preceded by a UInt16 count.
 */
using CyveNex;
using System.Collections.Generic;

namespace MainLogic
{
	/// <summary>
	/// One hit point change for a hero. It is also the item type of the damage lists in AOE_COMMON
	/// and AOE_RANDOM, so any change to its layout changes the layout of those records too.
	/// </summary>
	public class HERO_HP_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//血量传化量
		public int value;
		//当前血量
		public int curHp;
		//是否闪避
		public bool bDodge;
		//是否暴击
		public bool bDeadliness;
		
		/// <summary>
		/// Reads three Int32 values, then two bools. Each Get call consumes bytes from the buffer's
		/// current position, so reordering or skipping one read shifts every field after it.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetInt32();
			this.curHp = buffer.GetInt32();
			this.bDodge = buffer.GetBool();
			this.bDeadliness = buffer.GetBool();
		}

		/// <summary>
		/// Writes the fields in exactly the order Load reads them, so a record that is dumped and
		/// then loaded again yields the same values.
		/// </summary>
		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.curHp);
			buffer.SetValue(this.bDodge);
			buffer.SetValue(this.bDeadliness);
		}
		/// <summary>
		/// Produces text such as {userID:5,value:-20,curHp:80,bDodge:False,bDeadliness:True,}.
		/// Every pair, including the last, ends with a comma, and bools print as True or False.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "curHp:" + curHp + ",";
			ret += "bDodge:" + bDodge + ",";
			ret += "bDeadliness:" + bDeadliness + ",";

			return ret + "}";
		}
		
		/// <summary>
		/// Delegates to CloneFactory; how deep the copy goes is decided there, not here.
		/// </summary>
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same layout pattern as the hit point record, but with one bool: three Int32 values
	/// followed by bShow.
	/// </summary>
	public class HERO_STRENGTH_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//力量变化值
		public int value;
		//当前力量
		public int nStrength;
		//是否显示
		public bool bShow;
		
		/// <summary>
		/// Fields come off the buffer in declaration order, and Dump mirrors that order.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetInt32();
			this.nStrength = buffer.GetInt32();
			this.bShow = buffer.GetBool();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.nStrength);
			buffer.SetValue(this.bShow);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "nStrength:" + nStrength + ",";
			ret += "bShow:" + bShow + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Has the same byte layout as HERO_STRENGTH_CHANGE, three Int32 values and then a bool.
	/// Nothing in the bytes shows which of the two records was written.
	/// </summary>
	public class HERO_SPEED_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//速度变化值
		public int value;
		//当前速度
		public int nSpeed;
		//是否显示
		public bool bShow;
		
		/// <summary>
		/// Reads the same sequence as the strength record; only the field names differ.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetInt32();
			this.nSpeed = buffer.GetInt32();
			this.bShow = buffer.GetBool();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.nSpeed);
			buffer.SetValue(this.bShow);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "nSpeed:" + nSpeed + ",";
			ret += "bShow:" + bShow + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

		/// <summary>
		/// eType is carried as a plain Int32 rather than an enum, so it is written and printed as a
		/// bare number.
		/// </summary>
		public class HERO_MOVE_RANGE_CHANGE : IProtoObject
		{
			//角色UserID
			public int userID;
			//类型
			public int eType;
			//是否显示
			public bool bShow;
			
			/// <summary>
			/// Reads two Int32 values and a bool, a shorter record than the other change messages.
			/// </summary>
			public void Load(BufferData buffer)
			{
				this.userID = buffer.GetInt32();
				this.eType = buffer.GetInt32();
				this.bShow = buffer.GetBool();
			}
	
			public void Dump(BufferData buffer)
			{
				buffer.SetValue(this.userID);
				buffer.SetValue(this.eType);
				buffer.SetValue(this.bShow);
			}
			public override string ToString()
			{
				string ret = "{";
			
				ret += "userID:" + userID + ",";
				ret += "eType:" + eType + ",";
				ret += "bShow:" + bShow + ",";
	
				return ret + "}";
			}
			
			public IProtoObject Clone()
			{
				return CloneFactory.Clone ( this ) ;
			}
		}
	
	/// <summary>
	/// First of the rate records that share one layout: an Int32 user ID followed by two floats.
	/// </summary>
	public class HERO_DAMAGERATE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//百分比造成伤害
		public float value;
		//几率
		public float fCauseHurtOdds;
		
		/// <summary>
		/// The two floats are read with GetFloat, and Dump passes the same float fields back to
		/// SetValue, so both sides read and write the same type.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fCauseHurtOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fCauseHurtOdds);
		}
		/// <summary>
		/// Floats are converted using the current culture. A decimal separator may therefore appear
		/// as a comma, which mixes with the commas that separate fields.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fCauseHurtOdds:" + fCauseHurtOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as HERO_DAMAGERATE_CHANGE; only the name of the
	/// second float differs.
	/// </summary>
	public class HERO_DAMAGEDRATE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//百分比受到伤害
		public float value;
		//几率
		public float fBeHurtOdds;
		
		/// <summary>
		/// Reads the user ID first, then the two floats in declaration order.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fBeHurtOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fBeHurtOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fBeHurtOdds:" + fBeHurtOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_DAMAGEREDUCE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//百分比减伤
		public float value;
		//几率
		public float fHurtDerateOdds;
		
		/// <summary>
		/// The floats are read after the Int32, matching the order Dump writes them.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fHurtDerateOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fHurtDerateOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fHurtDerateOdds:" + fHurtDerateOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_DAMAGEREBOUND_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//百分比反弹伤害
		public float value;
		//反弹几率
		public float fHurtReboundOdds;
		
		/// <summary>
		/// Reads the user ID, then value, then fHurtReboundOdds.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fHurtReboundOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fHurtReboundOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fHurtReboundOdds:" + fHurtReboundOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_CONJURE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//附加几率
		public float value;
		//出特殊神兽几率
		public float fFireSuccessOdds;
		
		/// <summary>
		/// Reads the user ID, then value, then fFireSuccessOdds.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fFireSuccessOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fFireSuccessOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fFireSuccessOdds:" + fFireSuccessOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Extends the rate layout with a trailing bool, so this record is one field longer than the
	/// other int, float, float records.
	/// </summary>
	public class HERO_CRITRATE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//附加暴击率
		public float value;
		//暴击几率
		public float fDeadlinessOdds;
		//是否显示暴击
		public bool bShow;
		
		/// <summary>
		/// The bool is read last. It must stay last in Dump as well, or it would be taken as part
		/// of the next field.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fDeadlinessOdds = buffer.GetFloat();
			this.bShow = buffer.GetBool();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fDeadlinessOdds);
			buffer.SetValue(this.bShow);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fDeadlinessOdds:" + fDeadlinessOdds + ",";
			ret += "bShow:" + bShow + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_DEADLINESSBET_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//附加额外暴击倍数
		public float value;
		//暴击倍数
		public float fDeadlinessBet;
		
		/// <summary>
		/// Reads the user ID, then value, then fDeadlinessBet.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fDeadlinessBet = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fDeadlinessBet);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fDeadlinessBet:" + fDeadlinessBet + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_DODGERATE_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//附加闪避率
		public float value;
		//闪避几率
		public float fDodgeOdds;
		
		/// <summary>
		/// Reads the user ID, then value, then fDodgeOdds.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fDodgeOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fDodgeOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fDodgeOdds:" + fDodgeOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Uses the same int, float, float layout as the other rate records.
	/// </summary>
	public class HERO_SUCKBLOOD_CHANGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//附加吸血率
		public float value;
		//吸血几率
		public float fSuckBloodOdds;
		
		/// <summary>
		/// Reads the user ID, then value, then fSuckBloodOdds.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetFloat();
			this.fSuckBloodOdds = buffer.GetFloat();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.fSuckBloodOdds);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "fSuckBloodOdds:" + fSuckBloodOdds + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

		/// <summary>
		/// Carries a status enum on the wire as an unsigned 32-bit value.
		/// </summary>
		public class HERO_STATE_CHANGE : IProtoObject
		{
			//角色UserID
			public int userID;
			//状态类型
			public EHeroStatusType eStatus;
			
			/// <summary>
			/// The uint is cast directly to EHeroStatusType with no range check. An unknown number
			/// still loads and simply has no matching name.
			/// </summary>
			public void Load(BufferData buffer)
			{
				this.userID = buffer.GetInt32();
				this.eStatus = (EHeroStatusType)buffer.GetUInt32();
			}
	
			/// <summary>
			/// The cast back to uint writes the numeric value of the enum, keeping the wire width
			/// independent of the enum's declared base type.
			/// </summary>
			public void Dump(BufferData buffer)
			{
				buffer.SetValue(this.userID);
				buffer.SetValue((uint)this.eStatus);
			}
			/// <summary>
			/// The enum prints by name when its value is defined and as the bare number otherwise.
			/// </summary>
			public override string ToString()
			{
				string ret = "{";
			
				ret += "userID:" + userID + ",";
				ret += "eStatus:" + eStatus + ",";
	
				return ret + "}";
			}
			
			public IProtoObject Clone()
			{
				return CloneFactory.Clone ( this ) ;
			}
		}


	/// <summary>
	/// Pairs a user ID with a position whose bytes are read and written by PointPosition itself.
	/// </summary>
	public class HERO_BACKWARDINFO : IProtoObject
	{
		//角色UserID
		public int userID;
		//击飞坐标
		public PointPosition pos = new PointPosition();
		
		/// <summary>
		/// A fresh PointPosition replaces the field before loading, so the instance created by the
		/// field initializer is not reused.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.pos = new PointPosition();
			this.pos.Load(buffer);
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			this.pos.Dump(buffer);
		}
		/// <summary>
		/// The position's own text is appended without a key, giving {userID:5,&lt;position
		/// text&gt;}.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += pos.ToString();

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Holds a variable-length list of knockback entries.
	/// </summary>
	public class HERO_BACKWARD : IProtoObject
	{
		//击飞信息
		public List<HERO_BACKWARDINFO> mBackWardList = new List<HERO_BACKWARDINFO>();
		
		/// <summary>
		/// Reads a UInt16 count and then that many entries. An empty list is written as a count of
		/// 0 followed by no entry bytes.
		/// </summary>
		public void Load(BufferData buffer)
		{
			int countmBackWardList = buffer.GetUInt16();
			List<HERO_BACKWARDINFO> valuemBackWardList = new List<HERO_BACKWARDINFO>();
			for(int i = 0; i < countmBackWardList; i++)
			{
				HERO_BACKWARDINFO valueinstance = new HERO_BACKWARDINFO();
				valueinstance.Load(buffer);
				valuemBackWardList.Add(valueinstance);
			}
			// The list is built locally and assigned only after every entry has loaded. This
			// replaces any previous list instead of appending to it.
			this.mBackWardList = valuemBackWardList;
		}

		public void Dump(BufferData buffer)
		{
			int countmBackWardList = this.mBackWardList.Count;
			// The count must stay at or below 65535, because the cast keeps only the low 16 bits.
			// For 65536 entries, the count written would be 0 while the loop still writes every
			// entry.
			buffer.SetValue((ushort)countmBackWardList);
			for(int i = 0; i < countmBackWardList; i++)
			{
				HERO_BACKWARDINFO valueinstance = this.mBackWardList[i];
				valueinstance.Dump(buffer);
			}
		}
		/// <summary>
		/// Entries are joined with no separator, for example mBackWardList:[{...}{...}],.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			int countmBackWardList = this.mBackWardList.Count;
			ret += "mBackWardList:";

			ret += "[";
			for(int i = 0; i < countmBackWardList; i++)
			{
				HERO_BACKWARDINFO valueinstance = this.mBackWardList[i];
				ret += valueinstance.ToString();
			}
			ret += "],";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

    /// <summary>
    /// An area hit that carries only a list of hit point changes.
    /// </summary>
    public class AOE_COMMON : IProtoObject
    {
        public List<HERO_HP_CHANGE> damageList = new List<HERO_HP_CHANGE>();

        /// <summary>
        /// Reads the same count-then-items shape as HERO_BACKWARD, but with HERO_HP_CHANGE items.
        /// </summary>
        public void Load(BufferData buffer)
        {
            int countdamageList = buffer.GetUInt16();
            List<HERO_HP_CHANGE> valuedamageList = new List<HERO_HP_CHANGE>();
            for (int i = 0; i < countdamageList; i++)
            {
                HERO_HP_CHANGE valueinstance = new HERO_HP_CHANGE();
                valueinstance.Load(buffer);
                valuedamageList.Add(valueinstance);
            }
            this.damageList = valuedamageList;
        }

        public void Dump(BufferData buffer)
        {
            int countdamageList = this.damageList.Count;
            // The same 65535 limit on the ushort count applies here.
            buffer.SetValue((ushort)countdamageList);
            for (int i = 0; i < countdamageList; i++)
            {
                HERO_HP_CHANGE valueinstance = this.damageList[i];
                valueinstance.Dump(buffer);
            }
        }
        /// <summary>
        /// Each damage entry is appended with its own braces and no separator between entries.
        /// </summary>
        public override string ToString()
        {
            string ret = "{";

            int countdamageList = this.damageList.Count;
            ret += "damageList:";

            ret += "[";
            for (int i = 0; i < countdamageList; i++)
            {
                HERO_HP_CHANGE valueinstance = this.damageList[i];
                ret += valueinstance.ToString();
            }
            ret += "],";

            return ret + "}";
        }

        public IProtoObject Clone()
        {
            return CloneFactory.Clone(this);
        }
    }

	/// <summary>
	/// Holds two independent lists, positions then hit point changes, each with its own UInt16
	/// count. Nothing in this code ties a position to the damage entry at the same index.
	/// </summary>
	public class AOE_RANDOM : IProtoObject
	{
		//伤害坐标
		public List<PointPosition> posList = new List<PointPosition>();
		public List<HERO_HP_CHANGE> damageList = new List<HERO_HP_CHANGE>();
		
		public void Load(BufferData buffer)
		{
			// The position count and positions come first.
			int countposList = buffer.GetUInt16();
			List<PointPosition> valueposList = new List<PointPosition>();
			for(int i = 0; i < countposList; i++)
			{
				PointPosition valueinstance = new PointPosition();
				valueinstance.Load(buffer);
				valueposList.Add(valueinstance);
			}
			this.posList = valueposList;
			// The second count is read only after every position has been consumed, so the
			// PointPosition layout must be exact for this count to land on the right bytes.
			int countdamageList = buffer.GetUInt16();
			List<HERO_HP_CHANGE> valuedamageList = new List<HERO_HP_CHANGE>();
			for(int i = 0; i < countdamageList; i++)
			{
				HERO_HP_CHANGE valueinstance = new HERO_HP_CHANGE();
				valueinstance.Load(buffer);
				valuedamageList.Add(valueinstance);
			}
			this.damageList = valuedamageList;
		}

		/// <summary>
		/// Writes both lists in the same order Load reads them, each prefixed by its own ushort
		/// count limited to 65535.
		/// </summary>
		public void Dump(BufferData buffer)
		{
			int countposList = this.posList.Count;
			buffer.SetValue((ushort)countposList);
			for(int i = 0; i < countposList; i++)
			{
				PointPosition valueinstance = this.posList[i];
				valueinstance.Dump(buffer);
			}
			int countdamageList = this.damageList.Count;
			buffer.SetValue((ushort)countdamageList);
			for(int i = 0; i < countdamageList; i++)
			{
				HERO_HP_CHANGE valueinstance = this.damageList[i];
				valueinstance.Dump(buffer);
			}
		}
		/// <summary>
		/// Produces posList:[...],damageList:[...], inside the outer braces.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			int countposList = this.posList.Count;
			ret += "posList:";

			ret += "[";
			for(int i = 0; i < countposList; i++)
			{
				PointPosition valueinstance = this.posList[i];
				ret += valueinstance.ToString();
			}
			ret += "],";
			int countdamageList = this.damageList.Count;
			ret += "damageList:";

			ret += "[";
			for(int i = 0; i < countdamageList; i++)
			{
				HERO_HP_CHANGE valueinstance = this.damageList[i];
				ret += valueinstance.ToString();
			}
			ret += "],";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// The element is sent as a uint and the count as a single byte, so elementNum runs from 0 to
	/// 255.
	/// </summary>
	public class HERO_ELEMENT_DATA : IProtoObject
	{
		//角色UserID
		public int userID;
		//冰火金木水土
		public eElementType eEType;
		//数量
		public byte elementNum;
		
		/// <summary>
		/// The byte is read last, after the uint-cast enum.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.eEType = (eElementType)buffer.GetUInt32();
			this.elementNum = buffer.GetByte();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue((uint)this.eEType);
			buffer.SetValue(this.elementNum);
		}
		/// <summary>
		/// eEType prints by enum name when defined, and elementNum prints as a number.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "eEType:" + eEType + ",";
			ret += "elementNum:" + elementNum + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries three Int32 values: the user, the buffer ID and nNum.
	/// </summary>
	public class ADD_BUFFER : IProtoObject
	{
		//角色UserID
		public int userID;
		//BufferID
		public int bufferID;
		//施加数
		public int nNum;
		
		/// <summary>
		/// Reads three Int32 values in declaration order, and Dump writes them back the same way.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.bufferID = buffer.GetInt32();
			this.nNum = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.bufferID);
			buffer.SetValue(this.nNum);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "bufferID:" + bufferID + ",";
			ret += "nNum:" + nNum + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries two Int32 values naming the user and the buffer to remove.
	/// </summary>
	public class DEL_BUFFER : IProtoObject
	{
		//角色UserID
		public int userID;
		//BufferID
		public int bufferID;
		
		/// <summary>
		/// Reads the user ID, then the buffer ID.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.bufferID = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.bufferID);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "bufferID:" + bufferID + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Unlike most records here, this one starts with a bool rather than an ID.
	/// </summary>
	public class EXEC_SKILL : IProtoObject
	{
		//验证是否成功
		public bool bSuccess;
		//角色ID
		public int nID;
		//技能ID
		public int nSkillID;
		//锁定坐标
		public PointPosition stPos = new PointPosition();
		
		/// <summary>
		/// Reads bSuccess, then the two Int32 IDs, then the position. The position replaces stPos
		/// with a fresh PointPosition before loading.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.bSuccess = buffer.GetBool();
			this.nID = buffer.GetInt32();
			this.nSkillID = buffer.GetInt32();
			this.stPos = new PointPosition();
			this.stPos.Load(buffer);
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.bSuccess);
			buffer.SetValue(this.nID);
			buffer.SetValue(this.nSkillID);
			this.stPos.Dump(buffer);
		}
		/// <summary>
		/// The position's text is appended without a key, after the skill ID.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "bSuccess:" + bSuccess + ",";
			ret += "nID:" + nID + ",";
			ret += "nSkillID:" + nSkillID + ",";
			ret += stPos.ToString();

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries two Int32 values, nID then nBufID.
	/// </summary>
	public class EXEC_BUFFER : IProtoObject
	{
		//角色UserID
		public int nID;
		//BufferID
		public int nBufID;
		
		/// <summary>
		/// Reads nID first, then nBufID, matching Dump.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.nID = buffer.GetInt32();
			this.nBufID = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.nID);
			buffer.SetValue(this.nBufID);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "nID:" + nID + ",";
			ret += "nBufID:" + nBufID + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// The wire order is sprite ID, then position, then buffer ID, which differs from the order the
	/// fields are declared. Load, Dump and ToString all follow the wire order.
	/// </summary>
	public class CREATE_FIGHTSPRITE : IProtoObject
	{
		//战斗精灵ID
		public int nSpriteID;
		//施放者的BufferID
		public int nBufID;
		//生成坐标
		public PointPosition stPos = new PointPosition();
		
		/// <summary>
		/// nBufID is read after the position's bytes, so it depends on PointPosition consuming
		/// exactly its own length.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.nSpriteID = buffer.GetInt32();
			this.stPos = new PointPosition();
			this.stPos.Load(buffer);
			this.nBufID = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.nSpriteID);
			this.stPos.Dump(buffer);
			buffer.SetValue(this.nBufID);
		}
		/// <summary>
		/// The debug text follows the wire order, so the keyless position text appears between
		/// nSpriteID and nBufID.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "nSpriteID:" + nSpriteID + ",";
			ret += stPos.ToString();
			ret += "nBufID:" + nBufID + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries a single Int32 sprite ID.
	/// </summary>
	public class DELETE_FIGHTSPRITE : IProtoObject
	{
		//战斗精灵ID
		public int nSpriteID;
		
		/// <summary>
		/// Reads one Int32 and nothing else.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.nSpriteID = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.nSpriteID);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "nSpriteID:" + nSpriteID + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries four Int32 values: the user, the gain, current hit points and userIDSuck.
	/// </summary>
	public class HERO_SUCKBLOOD : IProtoObject
	{
		//角色UserID
		public int userID;
		//吸血收益
		public int value;
		//当前hp
		public int curHp;
		//吸血对象userID
		public int userIDSuck;
		
		/// <summary>
		/// Reads four Int32 values in declaration order.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetInt32();
			this.curHp = buffer.GetInt32();
			this.userIDSuck = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.curHp);
			buffer.SetValue(this.userIDSuck);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "curHp:" + curHp + ",";
			ret += "userIDSuck:" + userIDSuck + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Carries three Int32 values: the user, the rebound amount and current hit points.
	/// </summary>
	public class HERO_REBOUND_DAMAGE : IProtoObject
	{
		//角色UserID
		public int userID;
		//反弹伤害
		public int value;
		//当前血量
		public int curHp;
		
		/// <summary>
		/// Reads three Int32 values in the same order Dump writes them.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.value = buffer.GetInt32();
			this.curHp = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.value);
			buffer.SetValue(this.curHp);
		}
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "value:" + value + ",";
			ret += "curHp:" + curHp + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}

	/// <summary>
	/// Mixes strings, Int32 values and bytes. Strings use BufferData's own string format, so the
	/// length of this record varies with the name and icon text.
	/// </summary>
	public class LEAVE_USER_DATA : IProtoObject
	{
		//UserID
		public int userID;
		//UserName
		public string userName;
		//头像
		public string sIcon;
		//角色ID
		public int nHeroID;
		//椅子ID
		public byte chairID;
		//总伤害
		public int nTotalDamage;
		//击杀数
		public byte cKillNum;
		//排名
		public byte cRanking;
		//死亡时间
		public int nDeathTime;
		
		/// <summary>
		/// Two strings follow the user ID. The later fields can only be found after both strings
		/// are fully read.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.userName = buffer.GetString();
			this.sIcon = buffer.GetString();
			this.nHeroID = buffer.GetInt32();
			// chairID, cKillNum and cRanking are single bytes, so each holds 0 to 255.
			this.chairID = buffer.GetByte();
			this.nTotalDamage = buffer.GetInt32();
			this.cKillNum = buffer.GetByte();
			this.cRanking = buffer.GetByte();
			this.nDeathTime = buffer.GetInt32();
		}

		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.userName);
			buffer.SetValue(this.sIcon);
			buffer.SetValue(this.nHeroID);
			buffer.SetValue(this.chairID);
			buffer.SetValue(this.nTotalDamage);
			buffer.SetValue(this.cKillNum);
			buffer.SetValue(this.cRanking);
			buffer.SetValue(this.nDeathTime);
		}
		/// <summary>
		/// Strings are inserted as-is, so a name containing a comma or brace blurs the debug text.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";
		
			ret += "userID:" + userID + ",";
			ret += "userName:" + userName + ",";
			ret += "sIcon:" + sIcon + ",";
			ret += "nHeroID:" + nHeroID + ",";
			ret += "chairID:" + chairID + ",";
			ret += "nTotalDamage:" + nTotalDamage + ",";
			ret += "cKillNum:" + cKillNum + ",";
			ret += "cRanking:" + cRanking + ",";
			ret += "nDeathTime:" + nDeathTime + ",";

			return ret + "}";
		}
		
		public IProtoObject Clone()
		{
			return CloneFactory.Clone ( this ) ;
		}
	}


	/// <summary>
	/// Shares its first four fields with LEAVE_USER_DATA, but then has nHpUp and nCurHp and lacks
	/// chairID and nDeathTime. The two layouts are therefore not interchangeable.
	/// </summary>
	public class USER_ROUND_RANK_DATA : IProtoObject
	{
		//UserID
		public int userID;
		//UserName
		public string userName;
		//头像
		public string sIcon;
		//角色ID
		public int nHeroID;
		//总HP加成
		public int nHpUp;
		//当前血量
		public int nCurHp;
		//总伤害
		public int nTotalDamage;
		//击杀数
		public byte cKillNum;
		//排名
		public byte cRanking;

		/// <summary>
		/// Reads the user ID, two strings, four Int32 values, then two bytes, in declaration order.
		/// </summary>
		public void Load(BufferData buffer)
		{
			this.userID = buffer.GetInt32();
			this.userName = buffer.GetString();
			this.sIcon = buffer.GetString();
			this.nHeroID = buffer.GetInt32();
			this.nHpUp = buffer.GetInt32();
			this.nCurHp = buffer.GetInt32();
			this.nTotalDamage = buffer.GetInt32();
			this.cKillNum = buffer.GetByte();
			this.cRanking = buffer.GetByte();
		}

		/// <summary>
		/// Writes the same sequence that Load reads.
		/// </summary>
		public void Dump(BufferData buffer)
		{
			buffer.SetValue(this.userID);
			buffer.SetValue(this.userName);
			buffer.SetValue(this.sIcon);
			buffer.SetValue(this.nHeroID);
			buffer.SetValue(this.nHpUp);
			buffer.SetValue(this.nCurHp);
			buffer.SetValue(this.nTotalDamage);
			buffer.SetValue(this.cKillNum);
			buffer.SetValue(this.cRanking);
		}
		/// <summary>
		/// Produces one key:value pair per field, each ending with a comma.
		/// </summary>
		public override string ToString()
		{
			string ret = "{";

			ret += "userID:" + userID + ",";
			ret += "userName:" + userName + ",";
			ret += "sIcon:" + sIcon + ",";
			ret += "nHeroID:" + nHeroID + ",";
			ret += "nHpUp:" + nHpUp + ",";
			ret += "nCurHp:" + nCurHp + ",";
			ret += "nTotalDamage:" + nTotalDamage + ",";
			ret += "cKillNum:" + cKillNum + ",";
			ret += "cRanking:" + cRanking + ",";

			return ret + "}";
		}

		/// <summary>
		/// Delegates to CloneFactory like every other record here.
		/// </summary>
		public IProtoObject Clone()
		{
			return CloneFactory.Clone(this);
		}
	}
}
