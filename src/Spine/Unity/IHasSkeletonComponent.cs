using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// An interface for CleanSpine components containing a <see cref="ISkeletonComponent"/>.
	/// Do not implement this interface unless your component makes use of ISkeletonComponent;
	/// Otherwise, use <see cref="IHasSkeletonDataAsset"/>.
	/// </summary>
    public interface IHasSkeletonComponent {
		/// <summary>
		/// The returned component has Skeleton set only on initialised instances, not on the
		/// prefab.
		/// </summary>
		ISkeletonComponent SkeletonComponent { get; }
	}
}
