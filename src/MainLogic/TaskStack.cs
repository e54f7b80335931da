/*
 * State shared along a task chain: an end callback and an untyped data slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MainLogic
{
	public class TaskStack
	{
		public Action<object> EndCallBack;
		public object Stack;
	}
}
