/*
 * Maps a LogicModule value to a new MLLobby or MLGame and returns null for any other value.
 */
using UnityEngine;

namespace MainLogic
{
	public class MLLogicModuleFactory
	{
		public MLLogicModuleFactory(){}
		
		public static MLLogicModule CreateMLLogicModule(LogicModule type)
		{
			switch (type)
			{
			
			case LogicModule.Lobby:
				{
					return new MLLobby();
				}
			case LogicModule.Game:
				{
					return new MLGame();
				}
			}
			
			return null;
		}
	}
}
