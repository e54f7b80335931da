/*
 * Callback signature for bone update events, receiving the ISkeletonAnimation being updated.
 */
using UnityEngine;

namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
