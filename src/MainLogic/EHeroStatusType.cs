namespace MainLogic
{
	/// <summary>
	/// A hero's state in battle, carried as u32. 0 is alive, which is also PlayerController's
	/// default state.
	/// </summary>
	public enum EHeroStatusType
	{
		EHeroStatusType_Alive = 0,
		EHeroStatusType_Death,
		EHeroStatusType_Vertigo,
		EHeroStatusType_Invisible
	}
}
