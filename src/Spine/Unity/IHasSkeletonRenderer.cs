/*
 * Exposes the SkeletonRenderer that a component holds.
 */
using UnityEngine;

namespace Spine.Unity {
    public interface IHasSkeletonRenderer {
		SkeletonRenderer SkeletonRenderer { get; }
	}
}
