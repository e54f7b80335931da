/*
 * Contract to dispatch a PACK message and to answer whether a given uint key is known.
 */
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public interface IMLMessageDispatch
	{
		bool DispatchMessage(PACK pack);
		bool HaveMessageKty(uint key);
	}
}
