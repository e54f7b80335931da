using UnityEngine;
using Spine;

namespace Spine.Unity {
	/// <summary>
	/// The buffers struct is passed by value, so changes a handler makes to vertexCount do not
	/// reach the caller.
	/// </summary>
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }	// ISkeletonComponent is on prefab.
		Skeleton Skeleton { get; }	// ISkeletonComponent is on prefab instances（only on initialized instance components）.
	}

	/// <summary>
	/// The fields hold array references, so a copy of this struct still points at the same buffers.
	/// </summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
}
