namespace Spine {
	public enum MixPose {
		/// <summary>Sets the bone's value to the value when no animations are applied.</summary>
		Setup, 
		/// <summary>
		/// Current is 1 and CurrentLayered is 2 by implicit numbering.
		/// </summary>
		Current, CurrentLayered
	}

}
