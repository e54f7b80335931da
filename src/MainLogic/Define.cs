/*
 * Holds one public integer constant, TimeOutTimes, for the main logic namespace.
 */
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public class Define
	{
		public const int TimeOutTimes = 200;
	}
}
