/*
 * Reasons a gold amount can change, each a distinct power of two from 1 to 128 so every reason
 * sits in its own bit.
 */
using UnityEngine;
using MainLogic;

namespace MainLogic
{
	public enum Gold_Change_Reason
	{
		Gold_Change_Reason_Fight = 1,
		Gold_Change_Reason_FightAdvert = 2,
		Gold_Change_Reason_Gm = 4,
		Gold_Change_Reason_Box = 8,
		Gold_Change_Reason_BoxAdvert = 16,
		Gold_Change_Reason_SignIn = 32,
		Gold_Change_Reason_SignInAdvert = 64,
		Gold_Change_Reason_BuyHero = 128,
		Glod_Change_Reason_Num = 129,
	}
}
