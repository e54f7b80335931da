/*
 * Game-wide enumerations covering match stage order, per-stage timer events and durations,
 * elements, login types, skill trigger points and user status. Stage and timer-event numbers line
 * up for Ready through HeroFloorSkill (0 to 9) and then diverge.
 */
using CyveNex;

namespace MainLogic
{
	public enum eGameStageType
	{
		eGameStageType_Ready = 0,
		eGameStageType_Play_Round = 1,
		eGameStageType_HeroReady = 2,
		eGameStageType_Ready_Move = 3,
		eGameStageType_Move = 4,
		eGameStageType_BlackHole = 5,
		eGameStageType_FloorSkill = 6,
		eGameStageType_HeroBuffer = 7,
		eGameStageType_HeroSkill = 8,
		eGameStageType_HeroFloorSkill = 9,
		eGameStageType_Settlement = 10,
		eGameStageType_KickUser = 11,
		eGameStageType_GameOver = 12,
	}
	/// <summary>
	/// Settlement has no timer event, so KickUser is 10 here but 11 as a stage, and GameOver 11
	/// versus 12; casting between the two enums holds only up to 9.
	/// </summary>
	public enum eTimer_GameEvent
	{
		eTimerEvent_Ready_Stage = 0,
		eTimerEvent_Play_Round_Stage = 1,
		eTimerEvent_HeroReady_Stage = 2,
		eTimerEvent_Ready_Move_Stage = 3,
		eTimerEvent_Move_Stage = 4,
		eTimerEvent_BlackHole_Stage = 5,
		eTimerEvent_FloorSkill_Stage = 6,
		eTimerEvent_HeroBuffer_Stage = 7,
		eTimerEvent_HeroSkill_Stage = 8,
		eTimerEvent_HeroFloorSkill_Stage = 9,
		eTimerEvent_KickUser_Stage = 10,
		eTimerEvent_GameOver_Stage = 11,
	}
	/// <summary>
	/// Move has two durations, a plain 1000 and a bump 3000; HeroFloorSkill and Settlement have
	/// none listed.
	/// </summary>
	public enum eTimer_ExpTime
	{
		eTimerExp_Ready_Stage = 9000,
		eTimerExp_Play_Round_Stage = 1500,
		eTimerExp_HeroReady_Stage = 1000,
		eTimerExp_Ready_Move_Stage = 10500,
		eTimerExp_Move_Stage = 1000,
		eTimerExp_Move_Bump_Stage = 3000,
		eTimerExp_BlackHole_Stage = 500,
		eTimerExp_FloorSkill_Stage = 1500,
		eTimerExp_HeroBuffer_Stage = 2000,
		eTimerExp_HeroSkill_Stage = 500,
		eTimerExp_KickUser_Stage = 15000,
		eTimerExp_GameOver_Stage = 60000,
	}
	/// <summary>
	/// These equal the matching server durations divided by 1000 and truncated: 10500 gives 10,
	/// 15000 gives 15.
	/// </summary>
	public enum eTimer_ExpTimeClient
	{
		eTimerExpClient_Ready_Move = 10,
		eTimerExpClient_KickUser = 15,
	}
	/// <summary>
	/// Uses the same 0 to 5 numbering as SpellConfig.ELEMENT_TYPE.
	/// </summary>
	public enum eElementType
	{
		eElementType_None = 0,
		eElementType_Fire,
		eElementType_Ice,
		eElementType_Electric,
		eElementType_Holy,
		eElementType_Dark,
	}
	public enum eLoginType
	{
		eLoginType_Guest,
		eLoginType_FaceBook,
		eLoginType_GooglePlay
	}
	public enum eSceneRange
	{
		eSceneRange_13_7,
	}
	public enum eSkillFireStage
	{
		eSkillFireStage_GameStart = 0, 
		eSkillFireStage_HeroAck,
		eSkillFireStage_Kill,
		eSkillFireStage_RoundEnd,
		eSkillFireStage_RoundStart,
	}
	public enum eLogicUser_Status
	{
		eLogicStatus_Null = 0,      
		eLogicStatus_Reading = 1,        
		eLogicStatus_GAMING = 2,
		eLogicStatus_GAMEOVER = 3,
	}
}
