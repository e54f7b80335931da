/*
 * Contexts in which an ad view is requested, numbered from 0 upward.
 */
using CyveNex;

namespace MainLogic
{
	public enum ViewAdsType
	{
		ViewAdsType_SignIn = 0,
		ViewAdsType_Box,
		ViewAdsType_Hero,
		ViewAdsType_Fight,
	}
}
