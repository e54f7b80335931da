/*
 * One step in a linked chain of tasks. Do stores the shared TaskStack, marks the step Running and
 * calls the OnBeginDo hook, and subclasses set Completed when they finish. Next links steps, and
 * End completes this step while cutting off the steps after it.
 */
using UnityEngine;
using System.Collections;

namespace MainLogic
{
	//## 连续的任务流们
	public class MLTask : IMLTask
	{
		public MLTask(){}

		private IMLTask m_next;
		private MLTaskRunState m_state;
		private TaskStack m_stack;
		
		public TaskStack Stack(){ return this.m_stack; }
		
		public void Do(TaskStack stack)
		{
			m_stack = stack;
			this.SetState(MLTaskRunState.Running);
			this.OnBeginDo();
		}
		
		public void Break()
		{
			// Only calls the hook and leaves the run state as it is.
			this.OnBreak();
		}
		
		public bool IsDone()
		{
			return( m_state == MLTaskRunState.Completed );
		}
		
		public MLTaskRunState GetState()
		{
			return( m_state );
		}
		
		public void SetState( MLTaskRunState state )
		{
			m_state = state;
		}
		
		public IMLTask Next()
		{
			return( m_next );
		}

		public IMLTask Next(IMLTask next)
		{
			m_next = next;
			return( m_next );
		}

		/// <summary>
		/// 中断链任务.
		/// </summary>
		public void End()
		{
			m_next = null;
			this.SetState(MLTaskRunState.Completed);
		}
		
		protected virtual void OnBeginDo(){}
		protected virtual void OnBreak(){}
	}
}
