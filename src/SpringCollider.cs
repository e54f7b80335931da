using System;
using UnityEngine;

/// <summary>
/// Spherical collision data.
/// </summary>
[Serializable]
public class SpringCollider
{
	/// <summary>
	/// Collider transform.
	/// </summary>
	public Transform transform;

	/// <summary>
	/// Collider radius.
	/// </summary>
	public float Radius = 0.5f;

    /// <summary>
    /// Draws visual gizmos for this collider.
    /// Should be called from OnDrawGizmos.
    /// </summary>
    public void DrawDebug()
    {
        // Unity's bool check on a Transform is false when unassigned or destroyed, so nothing
        // draws until one is set.
        if (transform)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawSphere(transform.position, Radius);
            Gizmos.DrawWireSphere(transform.position, Radius);
        }
    }
}
