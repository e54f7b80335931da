//automatic generated, do not modify it
using System;
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Scene setup data: a scene id, two int lists and a map from an integer key to a PointPosition. It
/// is laid out as the id, then each collection behind its own 16-bit count.
/// </summary>
public class SCENE_READY_STAGE_DATA:IProtoObject{
	public int nSceneID;
    public List <int> allSkillList = new List<int>();//场景出生选择所有技能
    public List <int> UseSkillList = new List<int>();//玩家选中的技能
    public Dictionary<int, PointPosition> heroPosList = new Dictionary<int, PointPosition >();//玩家选择的英雄出生点
	
	/// <summary>
	/// Reads in declared order and replaces each collection with a freshly built one only after it
	/// is read. In heroPosList a key seen twice keeps the later position, so a stream with count 3
	/// can leave fewer than 3 entries.
	/// </summary>
	public void Load(BufferData buffer)
	{
		nSceneID = (int)buffer.GetInt32();
		UInt16 allSkillList_size = (UInt16)buffer.GetUInt16();
		List <int> allSkillList = new List<int>();
		// The loop runs on the unsigned count, so a count of 0 reads nothing more for this list
		// and goes straight to the next count.
		for (int i = 0; i < allSkillList_size; i++) {
			int allSkillList_data = (int)buffer.GetInt32();
			allSkillList.Add(allSkillList_data);
		}
		this.allSkillList = allSkillList;
		UInt16 UseSkillList_size = (UInt16)buffer.GetUInt16();
		List <int> UseSkillList = new List<int>();
		for (int i = 0; i < UseSkillList_size; i++) {
			int UseSkillList_data = (int)buffer.GetInt32();
			UseSkillList.Add(UseSkillList_data);
		}
		this.UseSkillList = UseSkillList;
		UInt16 heroPosList_size = (UInt16)buffer.GetUInt16();
		Dictionary<int, PointPosition > heroPosList = new Dictionary<int, PointPosition >();
		for (int i = 0; i < heroPosList_size; i++) {
			int heroPosList_key = (int)buffer.GetInt32();
			PointPosition heroPosList_value = new PointPosition();
			heroPosList_value.Load(buffer);
			heroPosList[heroPosList_key] = heroPosList_value;
		}
		this.heroPosList = heroPosList;
	}	
	
	/// <summary>
	/// Writes lists in index order and the map in enumeration order. Counts are cast to UInt16, so
	/// each collection must stay at or below 65535 items for Load to read back the same number.
	/// </summary>
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)nSceneID);
		Int32 allSkillList_size = (Int32)allSkillList.Count;
		buffer.SetValue((UInt16)allSkillList_size);
		for (int i = 0; i < allSkillList_size; i++) {
			int allSkillList_data = (int)allSkillList[i];
			buffer.SetValue((int)allSkillList_data);
		}
		Int32 UseSkillList_size = (Int32)UseSkillList.Count;
		buffer.SetValue((UInt16)UseSkillList_size);
		for (int i = 0; i < UseSkillList_size; i++) {
			int UseSkillList_data = (int)UseSkillList[i];
			buffer.SetValue((int)UseSkillList_data);
		}
		Int32 heroPosList_size = (Int32)heroPosList.Count;
		buffer.SetValue((UInt16)heroPosList_size);
		foreach (KeyValuePair<int, PointPosition > kvp in heroPosList) {
			int heroPosList_key = (int)kvp.Key;
			PointPosition  heroPosList_value = kvp.Value;
			buffer.SetValue((int)heroPosList_key);
			heroPosList_value.Dump(buffer);
		}
	}

	/// <summary>
	/// Builds debug text with lists in brackets and the map in braces, each int prefixed by its
	/// label, for example allSkillList:[i24:3,i24:8,].
	/// </summary>
	public override string ToString()
	{
		string ret = "{";
		ret += "nSceneID:" + nSceneID + ",";
		int allSkillList_size = (int)allSkillList.Count;
		ret += "allSkillList:";
		ret += "[";
		for (int i = 0; i < allSkillList_size; i++) {
			int allSkillList_data = (int)allSkillList[i];
			ret += "i24:" + allSkillList_data + ",";
		}
		ret += "],";
		int UseSkillList_size = (int)UseSkillList.Count;
		ret += "UseSkillList:";
		ret += "[";
		for (int i = 0; i < UseSkillList_size; i++) {
			int UseSkillList_data = (int)UseSkillList[i];
			ret += "i27:" + UseSkillList_data + ",";
		}
		ret += "],";
		int heroPosList_size = (int)heroPosList.Count;
		ret += "heroPosList:";
		ret += "{";
		foreach (KeyValuePair<int, PointPosition > kvp in heroPosList) {
			int heroPosList_key = (int)kvp.Key;
			PointPosition  heroPosList_value = kvp.Value;
			ret += "i32:" + heroPosList_key + ",";
			ret += ":";
			ret += heroPosList_value.ToString();
		}
		ret += "},";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<SCENE_READY_STAGE_DATA>(this);
	}
}

}//MainLogic
