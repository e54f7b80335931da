/*
 * Identifies which channel a message or action belongs to: lobby, room or match.
 */
namespace MainLogic
{
	public enum Game_Channel
	{
		Game_Channel_Lobby = 0,
		Game_Channel_Room,
		Game_Channel_Match
	}
}
