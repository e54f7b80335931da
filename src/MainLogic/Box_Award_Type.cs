namespace MainLogic
{
	/// <summary>
	/// What a box award holds, carried as u32: gold (num is the amount) or a hero (num is its id).
	/// </summary>
	public enum Box_Award_Type
	{
		Box_Award_Type_Gold = 0,
		Box_Award_Type_Hero
	}
}
