/*
 * Spell categories: none, attack or assist, with fixed values 0 to 2.
 */
using UnityEngine;
namespace SpellConfig
{
	public enum SPELL_TYPE
	{	
		TYPE_NONE = 0,
		TYPE_ATTACK = 1,
		TYPE_ASSIST = 2,
	}
}
