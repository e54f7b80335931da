/*
 * Contract for a stateful task run against a TaskStack, with Do, Break, state queries and chaining
 * through Next.
 */
using System.Collections.Generic;

namespace MainLogic
{
	public interface IMLTask
	{
		TaskStack Stack();
		bool IsDone();
		MLTaskRunState GetState();
		void SetState(MLTaskRunState state);
		void Do(TaskStack stack);
		void Break();
		IMLTask Next();
		IMLTask Next(IMLTask next);
	}
}
