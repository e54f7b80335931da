namespace MainLogic
{
	/// <summary>
	/// The login result carried as u32. The lobby and the login screen name success differently;
	/// both names are the one value 0.
	/// </summary>
	public enum ELobbyResult
	{
		ELobbyResult_Success = 0,
		ELOBBYRESULT_OK = ELobbyResult_Success,
	}
}
