//automatic generated, do not modify it
using System;
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Per-hero state: id, position, health, strength, speed, two enums, a byte count and an int-to-int
/// map. It uses one fixed binary layout, which ROUND_DATA repeats once for each hero in heroList.
/// </summary>
public class USER_GAME_DATA:IProtoObject{
    public int nUserID;                     //用户ID
    public PointPosition stPos = new PointPosition();
    public int nHpUpLimit;                  //上限血量
    public int nCurHp;                      //当前血量
    public int nStrength;                   //当前力量
    public int nSpeed;                      //速度值
    public eElementType eEType;                    //属性类型(元素)
    public byte elementNum;                 //元素技能携带数量
    public EHeroStatusType eHeroStatusType;          //英雄状态
    public Dictionary<int, int> bufList = new Dictionary<int, int >();//英雄身上buf        如buf瘟疫、庇护
	
	/// <summary>
	/// The field order here defines the layout and must match Dump exactly. Both enums arrive as
	/// UInt32 and are cast through int, so numbers with no named member still load without error. A
	/// bufList key that repeats keeps the last value read.
	/// </summary>
	public void Load(BufferData buffer)
	{
		nUserID = (int)buffer.GetInt32();
		stPos = new PointPosition();
		stPos.Load(buffer);
		nHpUpLimit = (int)buffer.GetInt32();
		nCurHp = (int)buffer.GetInt32();
		nStrength = (int)buffer.GetInt32();
		nSpeed = (int)buffer.GetInt32();
		eEType = (eElementType)(int)buffer.GetUInt32();
		elementNum = (byte)buffer.GetByte();
		eHeroStatusType = (EHeroStatusType)(int)buffer.GetUInt32();
		UInt16 bufList_size = (UInt16)buffer.GetUInt16();
		Dictionary<int, int > bufList = new Dictionary<int, int >();
		for (int i = 0; i < bufList_size; i++) {
			int bufList_key = (int)buffer.GetInt32();
			int bufList_value = (int)buffer.GetInt32();
			bufList[bufList_key] = bufList_value;
		}
		this.bufList = bufList;
	}	
	
	/// <summary>
	/// Writes in the same order as Load. elementNum goes out as a single byte and the map count as
	/// UInt16, so a map with more than 65535 entries cannot round-trip.
	/// </summary>
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)nUserID);
		stPos.Dump(buffer);
		buffer.SetValue((int)nHpUpLimit);
		buffer.SetValue((int)nCurHp);
		buffer.SetValue((int)nStrength);
		buffer.SetValue((int)nSpeed);
		buffer.SetValue((uint)(int)eEType);
		buffer.SetValue((byte)elementNum);
		buffer.SetValue((uint)(int)eHeroStatusType);
		Int32 bufList_size = (Int32)bufList.Count;
		buffer.SetValue((UInt16)bufList_size);
		foreach (KeyValuePair<int, int > kvp in bufList) {
			int bufList_key = (int)kvp.Key;
			int bufList_value = (int)kvp.Value;
			buffer.SetValue((int)bufList_key);
			buffer.SetValue((int)bufList_value);
		}
	}

	/// <summary>
	/// Debug text in which the position prints inline with no field name and each buf entry shows
	/// its key and value, for example i12:3,:i13:2,.
	/// </summary>
	public override string ToString()
	{
		string ret = "{";
		ret += "nUserID:" + nUserID + ",";
		ret += stPos.ToString();
		ret += "nHpUpLimit:" + nHpUpLimit + ",";
		ret += "nCurHp:" + nCurHp + ",";
		ret += "nStrength:" + nStrength + ",";
		ret += "nSpeed:" + nSpeed + ",";
		ret += "eEType:" + eEType + ",";
		ret += "elementNum:" + elementNum + ",";
		ret += "eHeroStatusType:" + eHeroStatusType + ",";
		int bufList_size = (int)bufList.Count;
		ret += "bufList:";
		ret += "{";
		foreach (KeyValuePair<int, int > kvp in bufList) {
			int bufList_key = (int)kvp.Key;
			int bufList_value = (int)kvp.Value;
			ret += "i12:" + bufList_key + ",";
			ret += ":";
			ret += "i13:" + bufList_value + ",";
		}
		ret += "},";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<USER_GAME_DATA>(this);
	}
}

}//MainLogic
