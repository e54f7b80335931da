/*
 * Defines wire messages and records that implement IProtoObject. Each Load reads fields from a
 * BufferData in a fixed order, and each Dump writes them in that same order, so the field order is
 * the layout and the two methods must change together. A list is written as a ushort count
 * followed by its entries, and Load replaces the list rather than appending to it. ToString builds
 * debug text in the form {name:value,} with a trailing comma after every field, and Clone hands
 * off to CloneFactory.
 */
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
		/// <summary>
		/// Layout: user id, hero id, chair byte, ranking byte, total damage, kill-count byte, and
		/// game duration.
		/// </summary>
		public class USER_RANKING_GAIN : IProtoObject
		{
			public int nUserID;
			public int nHeroID;
			public byte chairID;
			public byte cRanking;
			public int nTotalDamage;
			public byte cKillNum;
			public int GameDuration;

			/// <summary>
			/// Reads in exactly the order that Dump writes; swapping two reads shifts every later
			/// field.
			/// </summary>
			public void Load(BufferData buffer)
			{
				nUserID = buffer.GetInt32();
				nHeroID = buffer.GetInt32();
				chairID = buffer.GetByte();
				cRanking = buffer.GetByte();
				nTotalDamage = buffer.GetInt32();
				cKillNum = buffer.GetByte();
				GameDuration = buffer.GetInt32();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nUserID);
				buffer.SetValue(nHeroID);
				buffer.SetValue(chairID);
				buffer.SetValue(cRanking);
				buffer.SetValue(nTotalDamage);
				buffer.SetValue(cKillNum);
				buffer.SetValue(GameDuration);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nUserID:" + nUserID + ",";
				s += "nHeroID:" + nHeroID + ",";
				s += "chairID:" + chairID + ",";
				s += "cRanking:" + cRanking + ",";
				s += "nTotalDamage:" + nTotalDamage + ",";
				s += "cKillNum:" + cKillNum + ",";
				s += "GameDuration:" + GameDuration + ",";
				s += "}";
				return s;
			}

			/// <summary>
			/// How deep the copy goes is decided by CloneFactory, not by this class.
			/// </summary>
			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_RANKING_GAIN>(this);
			}
		};

		public class GAME_MARK_DATA_DB : IProtoObject
		{
			public long nMarkID;
			public int nDuration;
			public List<USER_RANKING_GAIN> userList = new List<USER_RANKING_GAIN>();

			public void Load(BufferData buffer)
			{
				// The mark id is the only 64-bit field in these classes, read with GetInt64.
				nMarkID = buffer.GetInt64();
				nDuration = buffer.GetInt32();
				{
					// The count is read as an unsigned 16-bit value, so at most 65535 entries
					// follow. Each entry then reads its own fields from the same buffer in turn.
					int num = buffer.GetUInt16();
					List<USER_RANKING_GAIN> list = new List<USER_RANKING_GAIN>();
					for (int i = 0; i < num; ++i)
					{
						USER_RANKING_GAIN pEntry = new USER_RANKING_GAIN();
						pEntry.Load(buffer);
						list.Add(pEntry);
					}
					// The new list is assigned only after every entry has loaded, replacing any
					// earlier contents.
					userList = list;
				}
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nMarkID);
				buffer.SetValue(nDuration);
				{
					int num = userList.Count;
					// The cast keeps only the low 16 bits of Count, so 65536 would be written as 0
					// while every entry is still dumped.
					buffer.SetValue((ushort)num);
					for (int i = 0; i < num; ++i)
					{
						USER_RANKING_GAIN pEntry = userList[i];
						pEntry.Dump(buffer);
					}
				}
			}

			public override string ToString()
			{
				string s = "{";
				s += "nMarkID:" + nMarkID + ",";
				s += "nDuration:" + nDuration + ",";
				{
					int num = userList.Count;
					s += "userList:";
					s += "[";
					for (int i = 0; i < num; ++i)
					{
						USER_RANKING_GAIN pEntry = userList[i];
						// Entries are joined with no separator, giving for example
						// userList:[{...}{...}],.
						s += pEntry.ToString();
					}
					s += "],";
				}
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<GAME_MARK_DATA_DB>(this);
			}
		};

		public class SignInAward : IProtoObject
		{
			/// <summary>
			/// Sent as a uint32 and cast back with no range check, so an unknown value loads as a
			/// bare number and prints that way.
			/// </summary>
			public Box_Award_Type type;
			public int num;

			public void Load(BufferData buffer)
			{
				type = (Box_Award_Type)buffer.GetUInt32();
				num = buffer.GetInt32();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue((uint)type);
				buffer.SetValue(num);
			}

			public override string ToString()
			{
				string s = "{";
				s += "type:" + type + ",";
				s += "num:" + num + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<SignInAward>(this);
			}
		};

		/// <summary>
		/// Layout: user id, day byte, first-round flag, current sign-in flag.
		/// </summary>
		public class USER_SIGNIN_DATA : IProtoObject
		{
			public int userID;
			public byte cDay;
			public bool bFirstRound;
			public bool bCurSignIn;

			public void Load(BufferData buffer)
			{
				userID = buffer.GetInt32();
				cDay = buffer.GetByte();
				bFirstRound = buffer.GetBool();
				bCurSignIn = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(userID);
				buffer.SetValue(cDay);
				buffer.SetValue(bFirstRound);
				buffer.SetValue(bCurSignIn);
			}

			public override string ToString()
			{
				string s = "{";
				s += "userID:" + userID + ",";
				s += "cDay:" + cDay + ",";
				s += "bFirstRound:" + bFirstRound + ",";
				s += "bCurSignIn:" + bCurSignIn + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_SIGNIN_DATA>(this);
			}
		};

		public class USER_SIGNIN_REQ : IProtoObject
		{
			public bool bDouble;

			public void Load(BufferData buffer)
			{
				bDouble = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(bDouble);
			}

			public override string ToString()
			{
				string s = "{";
				s += "bDouble:" + bDouble + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_SIGNIN_REQ>(this);
			}
		};

		/// <summary>
		/// Same shape as USER_SIGNIN_DATA, except that the last bool is bDouble; both read the same
		/// bytes in the same order.
		/// </summary>
		public class USER_SIGNIN_DB : IProtoObject
		{
			public int userID;
			public byte cDay;
			public bool bFirstRound;
			public bool bDouble;

			public void Load(BufferData buffer)
			{
				userID = buffer.GetInt32();
				cDay = buffer.GetByte();
				bFirstRound = buffer.GetBool();
				bDouble = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(userID);
				buffer.SetValue(cDay);
				buffer.SetValue(bFirstRound);
				buffer.SetValue(bDouble);
			}

			public override string ToString()
			{
				string s = "{";
				s += "userID:" + userID + ",";
				s += "cDay:" + cDay + ",";
				s += "bFirstRound:" + bFirstRound + ",";
				s += "bDouble:" + bDouble + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_SIGNIN_DB>(this);
			}
		};

		/// <summary>
		/// Layout: hero id, progress, completion, then the unlock flag last.
		/// </summary>
		public class HERO_UNLOCK_DATA : IProtoObject
		{
			public int nHeroID;
			public int nProgress;
			public int nCompletion;
			public bool bUnlock;

			public void Load(BufferData buffer)
			{
				nHeroID = buffer.GetInt32();
				nProgress = buffer.GetInt32();
				nCompletion = buffer.GetInt32();
				bUnlock = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nHeroID);
				buffer.SetValue(nProgress);
				buffer.SetValue(nCompletion);
				buffer.SetValue(bUnlock);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nHeroID:" + nHeroID + ",";
				s += "nProgress:" + nProgress + ",";
				s += "nCompletion:" + nCompletion + ",";
				s += "bUnlock:" + bUnlock + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<HERO_UNLOCK_DATA>(this);
			}
		};

		/// <summary>
		/// A user id followed by a ushort-counted list of HERO_UNLOCK_DATA entries, each written
		/// with its own Dump.
		/// </summary>
		public class USER_HERO_UNLOCK_DATA : IProtoObject
		{
			public int userID;
			public List<HERO_UNLOCK_DATA> heroList = new List<HERO_UNLOCK_DATA>();

			public void Load(BufferData buffer)
			{
				userID = buffer.GetInt32();
				{
					int num = buffer.GetUInt16();
					List<HERO_UNLOCK_DATA> list = new List<HERO_UNLOCK_DATA>();
					for (int i = 0; i < num; ++i)
					{
						HERO_UNLOCK_DATA pEntry = new HERO_UNLOCK_DATA();
						pEntry.Load(buffer);
						list.Add(pEntry);
					}
					heroList = list;
				}
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(userID);
				{
					int num = heroList.Count;
					buffer.SetValue((ushort)num);
					for (int i = 0; i < num; ++i)
					{
						HERO_UNLOCK_DATA pEntry = heroList[i];
						pEntry.Dump(buffer);
					}
				}
			}

			public override string ToString()
			{
				string s = "{";
				s += "userID:" + userID + ",";
				{
					int num = heroList.Count;
					s += "heroList:";
					s += "[";
					for (int i = 0; i < num; ++i)
					{
						HERO_UNLOCK_DATA pEntry = heroList[i];
						s += pEntry.ToString();
					}
					s += "],";
				}
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_HERO_UNLOCK_DATA>(this);
			}
		};

		/// <summary>
		/// The success flag and medal count come before the ushort-counted award list, and Load
		/// reads them in that order.
		/// </summary>
		public class User_Open_Box_Ack : IProtoObject
		{
			public bool bSuc;
			public int nMedal;
			public List<SignInAward> award = new List<SignInAward>();

			public void Load(BufferData buffer)
			{
				bSuc = buffer.GetBool();
				nMedal = buffer.GetInt32();
				{
					int num = buffer.GetUInt16();
					List<SignInAward> list = new List<SignInAward>();
					for (int i = 0; i < num; ++i)
					{
						SignInAward pEntry = new SignInAward();
						pEntry.Load(buffer);
						list.Add(pEntry);
					}
					award = list;
				}
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(bSuc);
				buffer.SetValue(nMedal);
				{
					int num = award.Count;
					buffer.SetValue((ushort)num);
					for (int i = 0; i < num; ++i)
					{
						SignInAward pEntry = award[i];
						pEntry.Dump(buffer);
					}
				}
			}

			public override string ToString()
			{
				string s = "{";
				s += "bSuc:" + bSuc + ",";
				s += "nMedal:" + nMedal + ",";
				{
					int num = award.Count;
					s += "award:";
					s += "[";
					for (int i = 0; i < num; ++i)
					{
						SignInAward pEntry = award[i];
						s += pEntry.ToString();
					}
					s += "],";
				}
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<User_Open_Box_Ack>(this);
			}
		};

		/// <summary>
		/// Holds only a hero id; the matching ack below adds a bSuc flag after it.
		/// </summary>
		public class User_Buy_Hero_Req : IProtoObject
		{
			public int nHeroId;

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
				string s = "{";
				s += "nHeroId:" + nHeroId + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<User_Buy_Hero_Req>(this);
			}
		};

		/// <summary>
		/// The id is read first and the flag second; Dump keeps the same order.
		/// </summary>
		public class User_Buy_Hero_Ack : IProtoObject
		{
			public int nHeroId;
			public bool bSuc;

			public void Load(BufferData buffer)
			{
				nHeroId = buffer.GetInt32();
				bSuc = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nHeroId);
				buffer.SetValue(bSuc);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nHeroId:" + nHeroId + ",";
				s += "bSuc:" + bSuc + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<User_Buy_Hero_Ack>(this);
			}
		};

		/// <summary>
		/// Same layout as User_Buy_Hero_Req: a single hero id.
		/// </summary>
		public class User_Gain_Hero_View_Ads : IProtoObject
		{
			public int nHeroId;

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
				string s = "{";
				s += "nHeroId:" + nHeroId + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<User_Gain_Hero_View_Ads>(this);
			}
		};

		/// <summary>
		/// Same layout as User_Buy_Hero_Ack: the hero id, then the success flag.
		/// </summary>
		public class User_View_Ads_Ack : IProtoObject
		{
			public int nHeroId;
			public bool bSuc;

			public void Load(BufferData buffer)
			{
				nHeroId = buffer.GetInt32();
				bSuc = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nHeroId);
				buffer.SetValue(bSuc);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nHeroId:" + nHeroId + ",";
				s += "bSuc:" + bSuc + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<User_View_Ads_Ack>(this);
			}
		};

		/// <summary>
		/// The ad type is sent as a uint32 between the user id and the count, the same way
		/// SignInAward sends its enum.
		/// </summary>
		public class USER_VIEW_ADS_LOG : IProtoObject
		{
			public int nUserID;
			public ViewAdsType eType;
			public int nNum;

			public void Load(BufferData buffer)
			{
				nUserID = buffer.GetInt32();
				eType = (ViewAdsType)buffer.GetUInt32();
				nNum = buffer.GetInt32();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nUserID);
				buffer.SetValue((uint)eType);
				buffer.SetValue(nNum);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nUserID:" + nUserID + ",";
				s += "eType:" + eType + ",";
				s += "nNum:" + nNum + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<USER_VIEW_ADS_LOG>(this);
			}
		};

		/// <summary>
		/// A bare ushort-counted list of strings with no other fields; string encoding is left to
		/// BufferData.
		/// </summary>
		public class ROBOT_NICKNAME_LIST : IProtoObject
		{
			public List<string> vecList = new List<string>();

			public void Load(BufferData buffer)
			{
				{
					int num = buffer.GetUInt16();
					List<string> list = new List<string>();
					for (int i = 0; i < num; ++i)
					{
						string pEntry = buffer.GetString();
						list.Add(pEntry);
					}
					vecList = list;
				}
			}

			public void Dump(BufferData buffer)
			{
				{
					int num = vecList.Count;
					buffer.SetValue((ushort)num);
					for (int i = 0; i < num; ++i)
					{
						string pEntry = vecList[i];
						buffer.SetValue(pEntry);
					}
				}
			}

			public override string ToString()
			{
				string s = "{";
				{
					int num = vecList.Count;
					s += "vecList:";
					s += "[";
					for (int i = 0; i < num; ++i)
					{
						string pEntry = vecList[i];
						// Each name is labelled i8 and followed by a comma, so ["a","b"] prints as
						// {vecList:[i8:a,i8:b,],}.
						s += "i8:" + pEntry + ",";
					}
					s += "],";
				}
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<ROBOT_NICKNAME_LIST>(this);
			}
		};

		/// <summary>
		/// Layout: user id, then whether the death counts as a kill.
		/// </summary>
		public class DeathUserData : IProtoObject
		{
			public int nUserID;
			public bool bAddKill;

			public void Load(BufferData buffer)
			{
				nUserID = buffer.GetInt32();
				bAddKill = buffer.GetBool();
			}

			public void Dump(BufferData buffer)
			{
				buffer.SetValue(nUserID);
				buffer.SetValue(bAddKill);
			}

			public override string ToString()
			{
				string s = "{";
				s += "nUserID:" + nUserID + ",";
				s += "bAddKill:" + bAddKill + ",";
				s += "}";
				return s;
			}

			public IProtoObject Clone()
			{
				return CloneFactory.Clone<DeathUserData>(this);
			}
		};
}
