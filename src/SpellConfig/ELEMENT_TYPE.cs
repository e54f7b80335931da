/*
 * Spell elements 0 to 5, numbered the same as MainLogic.eElementType.
 */
using UnityEngine;

namespace SpellConfig
{
	public enum ELEMENT_TYPE
	{
		ELEMENT_NONE = 0,
		ELEMENT_FIRE     = 1,
		ELEMENT_ICE      = 2,
		ELEMENT_ELECTRIC = 3,
		ELEMENT_HOLY     = 4,
		ELEMENT_DARK     = 5,
	}
}
