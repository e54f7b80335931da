/*
 * Runs chains of IMLTask objects, each chain occupying one slot of doingTaskList. DoTask puts the
 * first task in a free (null) slot, gives it a new TaskStack carrying the end callback and starts
 * it. Tick must be called repeatedly: it replaces each finished task with its Next() task on the
 * same stack or, at the chain's end, passes the stack's Stack value to the callback and frees the
 * slot.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace MainLogic
{
	public class MLTaskManager
    {

        public MLTaskManager()
        {
            
        }

        private	List<IMLTask>	doingTaskList = new List<IMLTask> ();

		public	void				DoTask(IMLTask task, Action<object> endCallBack)
		{
			// Declared outside the loop so that, afterwards, i reaching Count means no free slot
			// was found.
			int i = 0;

			for (i = 0; i < doingTaskList.Count; ++i) {
				if (doingTaskList [i] == null) {
					doingTaskList [i] = task;
					break;
				}
			}

			if (i >= doingTaskList.Count) {
				doingTaskList.Add (task);
			}

			TaskStack stack = new TaskStack();
			stack.EndCallBack = endCallBack;

			task.Do (stack);
		}

		public	void				BreakTask(IMLTask task)
		{
			for (int index = 0; index < doingTaskList.Count; ++index) {
				IMLTask curTask = doingTaskList [index];

				if (curTask != null) {
					IMLTask t = task;
					// Follows Next() links from the given task, so passing a chain's first task
					// breaks whichever of its tasks is running now.
					while ((t != curTask) && (t != null))
						t = t.Next ();

					if (t == curTask) {
						t.Break ();
						// The slot is freed without calling the end callback.
						doingTaskList [index] = null;
						break;
					}
				}
			}
		}

		public	void				Tick()
		{
			for (int index = 0; index < doingTaskList.Count; ++index) {
				IMLTask curTask = doingTaskList [index];

				if (curTask != null && curTask.IsDone ()) {
					IMLTask nextTask = curTask.Next ();

					if (nextTask != null) {
						doingTaskList [index] = nextTask;
						// The same stack is passed on, so data and the end callback carry through
						// the whole chain.
						nextTask.Do (curTask.Stack ());
					} else {
						Action<object> endCallBack = curTask.Stack ().EndCallBack;
						if (endCallBack != null) {
							endCallBack (curTask.Stack ().Stack);
						}
						doingTaskList [index] = null;
					}
				}
			}
		}
	}
}
