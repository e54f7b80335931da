namespace Spine {
	/// <summary>
	/// In is 0, so a default-initialised direction is In.
	/// </summary>
	public enum MixDirection {
		/// <summary>Transitions from the setup pose to the entry animation.</summary>
		In,

		/// <summary>Transitions from the current pose to the exit animation.</summary>
		Out
	}
}
