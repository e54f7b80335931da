using UnityEngine;

/// <summary>
/// 人物广告牌
/// </summary>
public class BillBoard : MonoBehaviour {
	/// <summary>
	/// 是否背面朝向摄像机
	/// </summary>
	public bool LookIn = false;

	void Update() {
		OnUpdate ();
	}

	/// <summary>
	/// 更新
	/// </summary>
	protected virtual void OnUpdate() {
		if (Camera.main)
		{
			// Aims along the camera's forward axis rather than at the camera itself, so every
			// billboard stays parallel to the view plane.
			Vector3 lookPos = transform.position + (LookIn ? -Camera.main.transform.forward : Camera.main.transform.forward);
			transform.LookAt(lookPos);
		}
	}

	/// <summary>
	/// Updates the immediate.
	/// 立即更新，用于UI容器对其进行update
	/// </summary>
	public void UpdateImmediate() {
		OnUpdate ();
	}
}
