using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MainLogic;

/// <summary>
/// Contract for a link in a chain of tasks that share one TaskStack.
/// </summary>
public interface IMLTask
{
	TaskStack Stack();
	
	// Runs this defer a lot.
	void Do(TaskStack stack);
	
	// Break this task.
	void Break();
	
	// get the state of this task._MLTask
	bool IsDone();
	
	MLTaskRunState GetState();
	
	void SetState(MLTaskRunState state);
	
	IMLTask Next();
	IMLTask Next(IMLTask next);
}
