/*
 * Lazily built singleton that ties the network layer to the logic modules. On first access it
 * registers its MLMessage as the handler for NetSys messages. It then creates a persistent
 * GameObject carrying MLFrameworkComponent, which runs coroutines and ticks, and it creates the
 * Lobby module. Logic modules are cached by LogicModule value and extend modules by type. Each is
 * built once, on its first request, and attached to this framework.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CyveNex;

namespace MainLogic
{
	public class MLFramework
	{
		private MLFrameworkComponent m_frameworkComponent = null;

		private static MLFramework instance = null;

		private MLMessage m_messageProcess = new MLMessage();
		private MLTaskManager m_task = new MLTaskManager();

		private Dictionary<LogicModule , MLLogicModule> m_logicModuleSet = new Dictionary<LogicModule, MLLogicModule>();
		private Dictionary<Type , MLExtendModule> m_extendModuleSet = new Dictionary<Type, MLExtendModule>();

		public MLFramework(){}

		/// <summary>
		/// Gets the instance.
		/// 
		/// 大厅功能模块.
		/// </summary>
		/// <returns>The instance.</returns>
		public static MLFramework GetInstance()
		{
			if (instance == null)
			{
				// Assigned before Begin runs, so any GetInstance call made while Begin is working
				// returns this object instead of building a second one.
				instance = new MLFramework();
				
				NetSys.Instance.AddMessageHandler(instance.Message.ProcessNetMessage);
				
				instance.Begin();
			}
			
			return instance;
		}

		public static MLLobby Lobby
		{
			// Yields null if the cached Lobby entry is not an MLLobby.
			get{ return GetInstance().GetLogicModule(LogicModule.Lobby) as MLLobby; }
		}

		public static MLGame Game
		{
			get{ return GetInstance().GetLogicModule(LogicModule.Game) as MLGame; }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return this.m_frameworkComponent.StartCoroutine(routine);
		}

		public MonoBehaviour GetMonoBehaviour(){ return m_frameworkComponent; }

		public void PauseMessageHandle()
		{
			NetSys.Instance.PauseMessageHandle();
		}

		public void PauseMessageHandle(float duration)
		{
			// Runs on the framework component, which Begin creates. WaitForSeconds counts scaled
			// time, so a duration of 2.5 resumes handling after 2.5 scaled seconds.
			this.StartCoroutine(PauseMessage(duration));
		}

		IEnumerator PauseMessage(float duration)
		{
			this.PauseMessageHandle();
			yield return new WaitForSeconds(duration);
			this.ResumeMessageHandle();
		}

		public void ResumeMessageHandle()
		{
			NetSys.Instance.ResumeMessageHandle();
		}
		
		void Begin()
		{
	        //## <创建MonoBehaviour功能体>
	        if (m_frameworkComponent == null)
	        {
	            GameObject frameworkObject = new GameObject("MLFramework");
	            m_frameworkComponent = frameworkObject.AddComponent<MLFrameworkComponent>();
	            // Kept across scene loads, so the ticking and any running coroutines survive a
	            // scene change.
	            GameObject.DontDestroyOnLoad(frameworkObject);
	        }

			//## <消息处理>
			m_messageProcess.m_framework = this;

			//## <模块设置 >
	        this.GetLogicModule(LogicModule.Lobby);
		}

		public MLMessage Message
		{
			get{ return this.m_messageProcess; }
		}

		public MLTaskManager Task
		{
			get{ return this.m_task; }
		}
		
		public MLLogicModule GetLogicModule(LogicModule type)
		{
			MLLogicModule module = null;
			if (m_logicModuleSet.TryGetValue(type, out module))
			{
				return module;
			}
			
			module = MLLogicModuleFactory.CreateMLLogicModule(type);
			
			// Cached before AttachFramework, so a lookup of the same type made from the OnAttachd
			// hook finds this instance and does not create another.
			m_logicModuleSet[type] = module;
			module.AttachFramework(this);
			return module;
		}
		
		public T GetExtendModule<T>() where T : MLExtendModule, new()
		{
			MLExtendModule module;
			if (m_extendModuleSet.TryGetValue(typeof(T), out module))
			{
				return module as T;
			}
			
			var t = MLExtendModuleFactory.CreateModule<T>();
			// Add cannot collide, because TryGetValue has just found no entry for this type.
			m_extendModuleSet.Add(typeof(T), t);
			t.AttachFramework(this);
			return t;
		}
	}
}
