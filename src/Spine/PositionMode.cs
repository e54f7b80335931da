namespace Spine {
	/// <summary>
	/// Controls how <see cref="PathConstraint"/> interprets <see cref="PathConstraintData.Position"/>.</summary>
	public enum PositionMode {
		/// <summary>The path constraint "position" property is an absolute value.</summary>
		Fixed, 
		/// <summary>The path constraint "position" property is a percentage (0-1) of the path's total length.</summary>
		Percent
	}
}
