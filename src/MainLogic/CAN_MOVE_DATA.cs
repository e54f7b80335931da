//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Carries one integer moveRange, read and written as a single 32-bit value; ToString gives text
/// such as {moveRange:3,} with a trailing comma.
/// </summary>
public class CAN_MOVE_DATA:IProtoObject{
	public int moveRange;
	
	public void Load(BufferData buffer)
	{
		moveRange = (int)buffer.GetInt32();
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)moveRange);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "moveRange:" + moveRange + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<CAN_MOVE_DATA>(this);
	}
}

}//MainLogic
