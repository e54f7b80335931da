/*
 * Spell effect kinds with fixed values 0 to 3, where 0 is none.
 */
using UnityEngine;

namespace SpellConfig
{
	public enum EFFECT_TYPE
	{
		EFFECT_NONE   = 0,
		EFFECT_BACK    = 1,
		EFFECT_INJURY  = 2,
		EFFECT_STEALTH = 3,
	}
}
