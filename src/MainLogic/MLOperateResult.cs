/*
 * Outcome record for an operation, holding a state, timeout and disconnect flags, a code, text and
 * an attached object. MLCoroutineTask ends its chain on any state other than ok. ToString includes
 * every field except obj.
 */
namespace MainLogic
{
	public class MLOperateResult
	{
		public MLOperateResult() { }

		public enum State
		{
			running,
			ok,
			interrupt,
			faile,
		}

		public State state;
		public bool isTimeOut;
		public bool isDisconnected;
		public int code;
		public string description;
		public object obj;

		public override string ToString()
		{
			return string.Format("MLOperateResult [{0}] code[{1}] timeout[{2}] disconnected[{3}] description[{4}].",
			                     state,
			                     code,
			                     isTimeOut,
			                     isDisconnected,
			                     description);
		}
	}
}
