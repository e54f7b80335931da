using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// An interface for Spine components containing a C# <see cref="AnimationState"/> object.
	/// This allows you to generically access animations in runtime without getting lost in the monolithic implementation of any given Unity component.
	/// Implemented by <see cref="SkeletonAnimation"/> and <see cref="SkeletonGraphic"/>.
	/// The main benefit of this interface is a reduction of assembly dependencies: If you have code that manages animation tracks in
	/// a non-displaying object, you can write it to only depend in UnityEngine, the AnimationState, and this interface.
	/// This way, it can be used in either 3D or 2D, with or without UnityEngine.UI as a dependency.
	/// </summary>
	/// <see cref="ISkeletonComponent"/>
    public interface IAnimationStateComponent {
		/// <summary>
		/// The <see cref="AnimationState"/> object.
		/// </summary>
		AnimationState AnimationState { get; }
	}
}
