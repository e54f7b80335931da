/*
 * Numeric identifiers for server roles 1 to 8, with 0 for unknown and TYPE_SERVER_NUM equal to the
 * count of values 0 to 8.
 */
using CyveNex;

namespace MainLogic
{	
	public enum Server_Type
	{
		TYPE_SERVER_UNKNOWN = 0,
		TYPE_SERVER_MANAGERSERVER = 1,
		TYPE_SERVER_DBSERVER = 2,
		TYPE_SERVER_LOGDBSERVER = 3,
		TYPE_SERVER_LOBBYSERVER = 4,
		TYPE_SERVER_GAMESERVER = 5,
		TYPE_SERVER_GMSERVER = 6,
		TYPE_SERVER_ACCOUNTSERVER = 7,
		TYPE_SERVER_MATCHMANAGERSERVER = 8,
		TYPE_SERVER_NUM = 9,
	}}
