using UnityEngine;

namespace Spine.Unity {
    /// <summary>
    /// Each event passes the ISkeletonAnimation itself, so one handler can serve several skeletons.
    /// </summary>
    public interface ISkeletonAnimation {
		Skeleton Skeleton { get; }		// Used by SkeletonUtilityBone.cs.
		event UpdateBonesDelegate UpdateLocal;		// Skeleton animation (Non-deterministic update order while using IK. Used by SkeletonUtilityBone.cs)
		event UpdateBonesDelegate UpdateWorld;		// IK corrections 
		event UpdateBonesDelegate UpdateComplete;		// After all IK, Path constraints, etc. Use this for procedural effects.
	}
}
