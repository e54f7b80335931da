/*
 * A SpellCast guide step that keeps the base 2.0 duration and collects spell casts in the order
 * PushCast adds them. Each entry names the caster, the spell id and an optional target, which
 * defaults to null.
 */
namespace NewBieGuide
{
    using System.Collections.Generic;

	public class SpellCastStep : Step
	{
	    public struct SpellCastData
	    {
	       public int castor;
	       public int spellID;
	       public Target target;
	       
	       public SpellCastData(int castor, int spellID, Target target = null)
	       {
	            this.castor = castor;
	            this.spellID = spellID;
	            this.target = target;
	       } 
	    }
	    private List<SpellCastData> m_castList;
	    public SpellCastStep()
	    {
	        type = StepType.SpellCast;
	        m_castList = new List<SpellCastData>();
	    }
	    public List<SpellCastData> CastList
	    {
	        get 
	        {
	           return  m_castList;
	        }
	    }
	    public void PushCast(int castor, int spellID, Target target = null)
	    {
	        SpellCastData data = new SpellCastData(castor, spellID, target);
	        m_castList.Add(data);
	    }
	}
}
