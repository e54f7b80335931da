/*
 * Names the two logic modules the client switches between: Lobby and Game.
 */
using UnityEngine;


namespace MainLogic
{
	public enum LogicModule
	{
		Lobby,
		Game
	}
}
