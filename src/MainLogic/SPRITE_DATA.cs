//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Sprite entry with an id, a position and an nBufID, serialized in that order. The position is
/// inlined with no length, so its two integers sit between the two ids, and ToString inlines the
/// position text the same way.
/// </summary>
public class SPRITE_DATA:IProtoObject{
    public int nID;
    public PointPosition stPos = new PointPosition();
    public int nBufID;
	
	public void Load(BufferData buffer)
	{
		nID = (int)buffer.GetInt32();
		stPos = new PointPosition();
		stPos.Load(buffer);
		nBufID = (int)buffer.GetInt32();
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((int)nID);
		stPos.Dump(buffer);
		buffer.SetValue((int)nBufID);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "nID:" + nID + ",";
		ret += stPos.ToString();
		ret += "nBufID:" + nBufID + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<SPRITE_DATA>(this);
	}
}

}//MainLogic
