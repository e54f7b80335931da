//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Integer grid point shared by the other messages; on the wire it is X then Y as two 32-bit
/// values, and ToString gives for example {X:2,Y:7,}.
/// </summary>
public class PointPosition:IProtoObject{
	public int X;
	public int Y;
	
	public void Load(BufferData buffer)
	{
		X = (int)buffer.GetInt32();
		Y = (int)buffer.GetInt32();
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)X);
		buffer.SetValue((int)Y);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "X:" + X + ",";
		ret += "Y:" + Y + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<PointPosition>(this);
	}
}

}//MainLogic
