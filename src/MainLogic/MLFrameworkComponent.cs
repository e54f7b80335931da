/*
 * MonoBehaviour host for the framework. It sends network debug logs to the Unity console, ticks
 * the network manager and then the task manager every 0.05 seconds, and destroys the network
 * manager when it is itself destroyed.
 */
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public class MLFrameworkComponent : MonoBehaviour
	{
		private void Awake()
		{
			NetDebuger.LogErrorEvent = (string log) =>{ Debug.LogError(log); };
			NetDebuger.LogEvent = (string log) =>{ Debug.Log(log); };
			NetDebuger.LogWarningEvent = (string log) =>{ Debug.LogWarning(log); };
		}
		
		private void Start()
		{
	        InvokeRepeating("NetTick", 0.05f, 0.05f);
	    }
	    void NetTick()
	    {
	        CyveNex.NETManager.instance.Tick();
	        MLFramework.GetInstance().Task.Tick();
	    }
		
		private void OnDestroy()
		{
			NETManager.instance.Destroy();
		}
	}
}
