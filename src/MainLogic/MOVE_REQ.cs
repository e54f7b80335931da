//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Wraps one PointPosition, so its wire form is exactly the position's two integers; Load replaces
/// pos with a new object rather than filling the old one.
/// </summary>
public class MOVE_REQ:IProtoObject{
    public PointPosition pos = new PointPosition();
	
	public void Load(BufferData buffer)
	{
		pos = new PointPosition();
		pos.Load(buffer);
	}	
	
	public void Dump(BufferData buffer)
	{
		pos.Dump(buffer);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += pos.ToString();
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<MOVE_REQ>(this);
	}
}

}//MainLogic
