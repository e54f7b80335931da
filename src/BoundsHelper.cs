using UnityEngine;

/// <summary>
/// Bounds helper.
/// 包围盒助手，用来计算物体的包围盒，包括UI物体
/// </summary>
public class BoundsHelper : MonoBehaviour {
	/// <summary>
	/// Gets the bounds.
	/// </summary>
	/// <returns>The bounds.</returns>
	/// <param name="obj">Object.</param>
	public static Bounds GetBounds(GameObject obj)
	{
		// Seeded with extreme values so that the first box sets both min and max.
		Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3 (float.MinValue, float.MinValue, float.MinValue);

		// Includes the Renderer on obj itself. Renderers on inactive children are skipped.
		Renderer [] renders = obj.GetComponentsInChildren<Renderer> ();
		if (renders != null && renders.Length > 0) {
			for (int i=0; i<renders.Length; i++) {
				if (renders [i].bounds.min.x < min.x) {
					min.x = renders [i].bounds.min.x;
				}
				if (renders [i].bounds.min.y < min.y) {
					min.y = renders [i].bounds.min.y;
				}
				if (renders [i].bounds.min.z < min.z) {
					min.z = renders [i].bounds.min.z;
				}

				if (renders [i].bounds.max.x > max.x) {
					max.x = renders [i].bounds.max.x;
				}
				if (renders [i].bounds.max.y > max.y) {
					max.y = renders [i].bounds.max.y;
				}
				if (renders [i].bounds.max.z > max.z) {
					max.z = renders [i].bounds.max.z;
				}
			}

			Vector3 center = (min + max) / 2;
			Vector3 size = new Vector3(max.x - min.x, max.y - min.y, max.z - min.z);
			return new Bounds(center, size);
		} else {
			// With no renderers, the result is a zero-size box at the world origin, not at obj.
			return new Bounds();
		}
	}
	/// <summary>
	/// Gets the rect transform bounds.
	/// </summary>
	/// <returns>The rect transform bounds.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="relateObj">Relate object.</param>
	public static Bounds GetRectTransformBounds(GameObject obj, GameObject relateObj)
	{
		Vector3 min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3 (float.MinValue, float.MinValue, float.MinValue);

		RectTransform [] renders = obj.GetComponentsInChildren<RectTransform> ();
		RectTransform trans = relateObj.GetComponent<RectTransform> ();
		// Corners are converted into relateObj's local space, so the result is in that space, not
		// in world space.
		Matrix4x4 toLocalCanvas = trans.worldToLocalMatrix;
		if (renders != null && renders.Length > 0) {
			for (int i=0; i<renders.Length; i++) {
				Vector3[] worldCorners = new Vector3[4];
				renders [i].GetWorldCorners (worldCorners);
				for (int j = 0; j < 4; j++)
				{
					Vector3 newVectorV3 = toLocalCanvas.MultiplyPoint3x4(worldCorners[j]);
					if (newVectorV3.x < min.x)
					{
						min.x = newVectorV3.x;
					}
					if (newVectorV3.y < min.y)
					{
						min.y = newVectorV3.y;
					}
					if (newVectorV3.z < min.z)
					{
						min.z = newVectorV3.z;
					}
					newVectorV3 = toLocalCanvas.MultiplyPoint3x4(worldCorners[j]);
					if (newVectorV3.x > max.x)
					{
						max.x = newVectorV3.x;
					}
					if (newVectorV3.y > max.y)
					{
						max.y = newVectorV3.y;
					}
					if (newVectorV3.z > max.z)
					{
						max.z = newVectorV3.z;
					}
				}
			}

			Vector3 center = (min + max) / 2;
			Vector3 size = new Vector3(max.x - min.x, max.y - min.y, max.z - min.z);
			return new Bounds(center, size);
		} else {
			return new Bounds();
		}
	}

	/// <summary>
	/// Bounds is a struct, so a is left unchanged. Combining with the empty box from GetBounds
	/// stretches the result to include the origin.
	/// </summary>
	public static Bounds CombineBounds(Bounds a, Bounds b) {
		Bounds c = a;
		c.Encapsulate (b);
		return c;
	}
};
