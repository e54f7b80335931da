//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Target given as a user id plus a PointPosition, written id first, then X and Y. Load swaps in a
/// new position object, and ToString gives text like {targetUserId:5,{X:1,Y:2,}}.
/// </summary>
public class SkillTargetInfo:IProtoObject{
    public int targetUserId;
    public PointPosition targetPos = new PointPosition();
	
	public void Load(BufferData buffer)
	{
		targetUserId = (int)buffer.GetInt32();
		targetPos = new PointPosition();
		targetPos.Load(buffer);
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)targetUserId);
		targetPos.Dump(buffer);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "targetUserId:" + targetUserId + ",";
		ret += targetPos.ToString();
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<SkillTargetInfo>(this);
	}
}

}//MainLogic
