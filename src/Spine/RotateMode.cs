namespace Spine {
	/// <summary>Controls how <see cref="PathConstraintData.Rotation"/> is interpreted.</summary>
	public enum RotateMode {
		/// <summary> The path constraint <c>Rotation</c> is a relative angle added to the bone's rotation. </summary>
		Tangent,
		/// <summary>  The path constraint <c>Rotation</c> is an absolute world value to set the bone's rotation.  </summary>
		Chain,
		/// <summary>  The path constraint <c>Rotation</c> is an absolute world value to set the bone's rotation, and is also used to scale the bone's X axis. </summary>
		ChainScale
	}
}
