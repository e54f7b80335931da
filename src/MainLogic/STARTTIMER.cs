//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Timer start message: an eTimer_GameEvent, a seconds count and a one-byte chair. The enum is sent
/// as an unsigned 32-bit value and converted through int both ways, so its bit pattern survives;
/// ToString prints the enum's name when one is defined.
/// </summary>
public class STARTTIMER:IProtoObject{
	public eTimer_GameEvent eEvent;
    public int timerSec;
    public byte chair;
	
	public void Load(BufferData buffer)
	{
		eEvent = (eTimer_GameEvent)(int)buffer.GetUInt32();
		timerSec = (int)buffer.GetInt32();
		chair = (byte)buffer.GetByte();
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((uint)(int)eEvent);
		buffer.SetValue((int)timerSec);
		buffer.SetValue((byte)chair);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "eEvent:" + eEvent + ",";
		ret += "timerSec:" + timerSec + ",";
		ret += "chair:" + chair + ",";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<STARTTIMER>(this);
	}
}

}//MainLogic
