/*
 * Run states an IMLTask reports through GetState and receives through SetState.
 */
using UnityEngine;

namespace MainLogic
{
	public enum MLTaskRunState
	{
		Waiting,
		Running,
		Completed
	}
}
