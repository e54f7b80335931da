/*
 * Exposes the SkeletonDataAsset that a component uses.
 */
using UnityEngine;

namespace Spine.Unity {
    public interface IHasSkeletonDataAsset {
		SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
