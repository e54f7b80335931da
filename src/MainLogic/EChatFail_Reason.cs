namespace MainLogic
{
	/// <summary>
	/// Why a chat message failed, carried as u32. The client names no reason.
	/// </summary>
	public enum EChatFail_Reason
	{
	}
}
