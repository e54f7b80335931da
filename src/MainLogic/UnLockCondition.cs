/*
 * Conditions under which an item becomes unlocked, numbered from 0 for free.
 */
using CyveNex;

namespace MainLogic
{
	public enum UnLockCondition
	{
		UnLockCondition_Free = 0,
		UnLockCondition_AfterGird,
		UnLockCondition_Coins,
		UnLockCondition_Ads,
		UnLockCondition_Login,
		UnLockCondition_Box,
	}
}
