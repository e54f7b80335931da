/*
 * Runs a Unity coroutine as one step of a task chain. On start the task reads the _OperatorStatck
 * held in the TaskStack, or creates one if none exists. The first task stores its MonoBehaviour
 * there, and later tasks reuse it. The wrapper coroutine runs the assigned routine and records its
 * last yielded MLOperateResult. A result that is not ok ends the chain, and the task is marked
 * Completed after the end of the frame.
 */
using UnityEngine;
using System.Collections;

namespace MainLogic
{
	public class MLCoroutineTask : MLTask
	{
		private class _OperatorStatck
		{
			public MonoBehaviour behaviour;
			public MLOperateResult result;
		}

		public MLCoroutineTask() { }

		private MonoBehaviour m_behaviour;
		private IEnumerator m_routine;
		private Coroutine m_coroutine;

		protected override void OnBeginDo()
		{
			//## 线程堆栈堆栈：沿用上一任务的堆栈
			var stack = Stack();
			// Only the first task of a chain supplies the behaviour, so call SetBehaviour on it
			// before Do, or StartCoroutine below has no behaviour to run on.
			if (stack.Stack == null)
			{
				stack.Stack = new _OperatorStatck();
				OperatorStatck.behaviour = m_behaviour;
			}
			else
			{
				m_behaviour = OperatorStatck.behaviour;
			}

				
			m_coroutine = m_behaviour.StartCoroutine(CoroutineTask());
		}
		
		protected override void OnBreak()
		{
			// Stops the coroutine started in OnBeginDo through its handle.
			if (m_coroutine != null)
				m_behaviour.StopCoroutine(m_coroutine);
		}
		
		private _OperatorStatck OperatorStatck
		{
			get{ return Stack().Stack as _OperatorStatck; }
		}
		
		public void SetBehaviour(MonoBehaviour behaviour)
		{
			m_behaviour = behaviour;
		}
		
		IEnumerator CoroutineTask()
		{
			if( m_routine != null )
			{
				yield return m_behaviour.StartCoroutine(m_routine);
				var res = m_routine.Current as MLOperateResult;
				OperatorStatck.result = res;
				if (res != null && res.state != MLOperateResult.State.ok)
				{
					End();
				}
			}

			yield return new WaitForEndOfFrame();
			
			this.SetState(MLTaskRunState.Completed);
		}
		
		public void SetCoroutine(IEnumerator routine)
		{
			m_routine = routine;
		}
	}
}
