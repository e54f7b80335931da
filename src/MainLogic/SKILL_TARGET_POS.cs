//automatic generated, do not modify it
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Skill target given both as a flag with a hero id and as a position. All three are written in the
/// order bHero, nHeroID, pos, whatever value bHero holds.
/// </summary>
public class SKILL_TARGET_POS:IProtoObject{
	public bool bHero;
	public int nHeroID;
    public PointPosition pos = new PointPosition();

	
	public void Load(BufferData buffer)
	{
		bHero = (bool)buffer.GetBool();
		nHeroID = (int)buffer.GetInt32();
		pos = new PointPosition();
		pos.Load(buffer);
	}	
	
	public void Dump(BufferData buffer)
	{
		buffer.SetValue((bool)bHero);
		buffer.SetValue((int)nHeroID);
		pos.Dump(buffer);
	}

	public override string ToString()
	{
		string ret = "{";
		ret += "bHero:" + bHero + ",";
		ret += "nHeroID:" + nHeroID + ",";
		ret += pos.ToString();
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<SKILL_TARGET_POS>(this);
	}
}

}//MainLogic
