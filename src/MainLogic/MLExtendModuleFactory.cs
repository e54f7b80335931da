/*
 * Builds a new extend module of the requested type through its default constructor.
 */
using UnityEngine;

namespace MainLogic
{
	public class MLExtendModuleFactory
	{
		public MLExtendModuleFactory(){}
		
		public static T CreateModule<T>() where T : MLExtendModule, new()
		{
			return new T();
		}
	}
}
