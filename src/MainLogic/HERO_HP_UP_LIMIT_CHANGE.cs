//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Message with four integers and a flag. Load and Dump must keep the same field order (userID,
/// value, hpUpLimit, curHp, bShow), because the buffer holds only values, not names, and reordering
/// one side shifts every later field.
/// </summary>
public class HERO_HP_UP_LIMIT_CHANGE:IProtoObject{
	public int userID;
	public int value;
    public int hpUpLimit;
    public int curHp;
    public bool bShow;
	
	public void Load(BufferData buffer)
	{
		userID = (int)buffer.GetInt32();
		value = (int)buffer.GetInt32();
		hpUpLimit = (int)buffer.GetInt32();
		curHp = (int)buffer.GetInt32();
		bShow = (bool)buffer.GetBool();
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)userID);
		buffer.SetValue((int)value);
		buffer.SetValue((int)hpUpLimit);
		buffer.SetValue((int)curHp);
		buffer.SetValue((bool)bShow);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "userID:" + userID + ",";
		ret += "value:" + value + ",";
		ret += "hpUpLimit:" + hpUpLimit + ",";
		ret += "curHp:" + curHp + ",";
		ret += "bShow:" + bShow + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<HERO_HP_UP_LIMIT_CHANGE>(this);
	}
}

}//MainLogic
