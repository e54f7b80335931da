//automatic generated, do not modify it
using System;
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Round snapshot: a round number followed by four lists, each written as a 16-bit count then its
/// items. Nested items (SkillPosInfo, USER_GAME_DATA, SPRITE_DATA) load and dump themselves, so
/// changing the field order of any of them changes this layout too.
/// </summary>
public class ROUND_DATA:IProtoObject{
    public int nRound;
	public List<SkillPosInfo> RandomSkillList = new List<SkillPosInfo>();     //随机技能
    /// <summary>
    /// Skill ids stored as plain 32-bit integers, unlike RandomSkillList, whose items also carry a
    /// position.
    /// </summary>
    public List <int> BackUpSkillList = new List<int>();
    public List <USER_GAME_DATA> heroList = new List<USER_GAME_DATA>();
    public List <SPRITE_DATA> spriteList = new List<SPRITE_DATA>();
	
	/// <summary>
	/// Reads in the fixed order nRound, RandomSkillList, BackUpSkillList, heroList, spriteList.
	/// Each list is built locally and assigned only when complete, so existing references to the
	/// old lists are not touched. A count of 0 yields an empty list, not null.
	/// </summary>
	public void Load(BufferData buffer)
	{
		nRound = (int)buffer.GetInt32();
		UInt16 RandomSkillList_size = (UInt16)buffer.GetUInt16();
		List<SkillPosInfo> RandomSkillList = new List<SkillPosInfo>();
		// Each element is a new object that reads its own values from the shared buffer, leaving
		// the buffer at the start of the next element.
		for (int i = 0; i < RandomSkillList_size; i++) {
			SkillPosInfo RandomSkillList_data = new SkillPosInfo();
			RandomSkillList_data.Load(buffer);
			RandomSkillList.Add(RandomSkillList_data);
		}
		this.RandomSkillList = RandomSkillList;
		UInt16 BackUpSkillList_size = (UInt16)buffer.GetUInt16();
		List <int> BackUpSkillList = new List<int>();
		for (int i = 0; i < BackUpSkillList_size; i++) {
			int BackUpSkillList_data = (int)buffer.GetInt32();
			BackUpSkillList.Add(BackUpSkillList_data);
		}
		this.BackUpSkillList = BackUpSkillList;
		UInt16 heroList_size = (UInt16)buffer.GetUInt16();
		List <USER_GAME_DATA > heroList = new List<USER_GAME_DATA >();
		for (int i = 0; i < heroList_size; i++) {
			USER_GAME_DATA heroList_data = new USER_GAME_DATA();
			heroList_data.Load(buffer);
			heroList.Add(heroList_data);
		}
		this.heroList = heroList;
		UInt16 spriteList_size = (UInt16)buffer.GetUInt16();
		List <SPRITE_DATA > spriteList = new List<SPRITE_DATA>();
		for (int i = 0; i < spriteList_size; i++) {
			SPRITE_DATA spriteList_data = new SPRITE_DATA();
			spriteList_data.Load(buffer);
			spriteList.Add(spriteList_data);
		}
		this.spriteList = spriteList;
	}	
	
	/// <summary>
	/// Mirrors Load with the same field order and the same UInt16 count prefix. A list with more
	/// than 65535 items does not fit that prefix, because the cast keeps only the low 16 bits in an
	/// unchecked context.
	/// </summary>
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)nRound);
		Int32 RandomSkillList_size = (Int32)RandomSkillList.Count;
		buffer.SetValue((UInt16)RandomSkillList_size);
		for (int i = 0; i < RandomSkillList_size; i++) {
			SkillPosInfo RandomSkillList_data = RandomSkillList[i];
			RandomSkillList_data.Dump(buffer);
		}
		Int32 BackUpSkillList_size = (Int32)BackUpSkillList.Count;
		buffer.SetValue((UInt16)BackUpSkillList_size);
		for (int i = 0; i < BackUpSkillList_size; i++) {
			int BackUpSkillList_data = (int)BackUpSkillList[i];
			buffer.SetValue((int)BackUpSkillList_data);
		}
		Int32 heroList_size = (Int32)heroList.Count;
		buffer.SetValue((UInt16)heroList_size);
		for (int i = 0; i < heroList_size; i++) {
			USER_GAME_DATA  heroList_data = heroList[i];
			heroList_data.Dump(buffer);
		}
		Int32 spriteList_size = (Int32)spriteList.Count;
		buffer.SetValue((UInt16)spriteList_size);
		for (int i = 0; i < spriteList_size; i++) {
			SPRITE_DATA  spriteList_data = spriteList[i];
			spriteList_data.Dump(buffer);
		}
	}

	/// <summary>
	/// Debug text only: lists appear inside brackets, plain ints get the label i32, and nested
	/// objects use their own ToString, for example BackUpSkillList:[i32:4,i32:9,].
	/// </summary>
	public override string ToString()
	{
		string ret = "{";
		ret += "nRound:" + nRound + ",";
		int RandomSkillList_size = (int)RandomSkillList.Count;
		ret += "RandomSkillList:";
		ret += "[";
		for (int i = 0; i < RandomSkillList_size; i++) {
			SkillPosInfo RandomSkillList_data = RandomSkillList[i];
			ret += RandomSkillList_data.ToString();
		}
		ret += "],";
		int BackUpSkillList_size = (int)BackUpSkillList.Count;
		ret += "BackUpSkillList:";
		ret += "[";
		for (int i = 0; i < BackUpSkillList_size; i++) {
			int BackUpSkillList_data = (int)BackUpSkillList[i];
			ret += "i32:" + BackUpSkillList_data + ",";
		}
		ret += "],";
		int heroList_size = (int)heroList.Count;
		ret += "heroList:";
		ret += "[";
		for (int i = 0; i < heroList_size; i++) {
			USER_GAME_DATA  heroList_data = heroList[i];
			ret += heroList_data.ToString();
		}
		ret += "],";
		int spriteList_size = (int)spriteList.Count;
		ret += "spriteList:";
		ret += "[";
		for (int i = 0; i < spriteList_size; i++) {
			SPRITE_DATA  spriteList_data = spriteList[i];
			ret += spriteList_data.ToString();
		}
		ret += "],";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<ROUND_DATA>(this);
	}
}

}//MainLogic
