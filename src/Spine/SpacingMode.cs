namespace Spine {
	/// <summary>
	/// Controls how <see cref="PathConstraint"/> interprets <see cref="PathConstraintData.Spacing"/>.</summary>
	public enum SpacingMode {
		/// <summary>Spacing is stored in path units.</summary>
		Length, 
		/// <summary>Spacing is stored in world units.</summary>
		Fixed, 
		/// <summary>Spacing is stored in relative to the total path length.</summary>
		Percent
	}
}
