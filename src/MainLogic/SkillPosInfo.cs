//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Pairs a PointPosition with a skill id. On the wire the position's X and Y come first and skillID
/// follows, and Load allocates a new position each time rather than reusing pos.
/// </summary>
public class SkillPosInfo:IProtoObject{
    public PointPosition pos = new PointPosition();
    public int skillID;
	
	public void Load(BufferData buffer)
	{
		pos = new PointPosition();
		pos.Load(buffer);
		skillID = (int)buffer.GetInt32();
	}	
	
	public void Dump(BufferData buffer)
	{
		pos.Dump(buffer);
		buffer.SetValue((int)skillID);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += pos.ToString();
		ret += "skillID:" + skillID + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<SkillPosInfo>(this);
	}
}

}//MainLogic
