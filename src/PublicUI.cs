/*
 * Static helpers for shared UI: toasts, a single message box and a hold-on overlay, each loaded
 * from Resources under prefabs/publicUI. All are parented under "UIRoot" or, if that is missing,
 * "Canvas". Toast objects are pooled in s_toastObjects, while s_busyToastList holds the ones on
 * screen, oldest first. Each new toast pushes older ones upward. The hold-on overlay is found or
 * created by the child name "HoldOn" under a given parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class PublicUI {
	static GameObject	s_msgBox;

	private static List<GameObject>	s_toastObjects = new List<GameObject> ();
	private static GameObject		s_toastPrefab = null;
	private	static	List<Toast>		s_busyToastList = new List<Toast>();

	public static GameObject		GetUIRoot()
	{
		GameObject root = GameObject.Find ("UIRoot");
		if (root == null) {
			root = GameObject.Find ("Canvas");
		}

		return root;
	}

	public	static void		Toast(string msg)
	{
		Toast toastInst = getToastObject ().GetComponent<Toast> ();

		// A finished toast leaves the busy list, but its object stays pooled for reuse.
		System.Action<Toast> OnToastComplete = (t) => {
			s_busyToastList.Remove(t);
		};

		toastInst.ShowTips (msg, OnToastComplete);

		// Older toasts move up by their distance from the end: with two showing, index 0 rises two
		// heights and index 1 one height, leaving the lowest place for the new toast.
		for (int index = 0; index < s_busyToastList.Count; ++index) {
			s_busyToastList [index].MoveUp (s_busyToastList.Count - index);
		}

		s_busyToastList.Add (toastInst);
	}


	private	static GameObject	getToastObject()
	{
		// Reuses the first idle toast and creates a new one only when all are busy.
		foreach (GameObject obj in s_toastObjects) {
			var t = obj.GetComponent<Toast> ();
			if (t.busy == false) {
				return obj;
			}
		}

		if (s_toastPrefab == null)
			LoadToastPrefab ();

		var inst = GameObject.Instantiate(s_toastPrefab);
		var uiRoot = GetUIRoot ();
		inst.transform.SetParent (uiRoot.transform);
		inst.transform.localScale = new Vector3 (1, 1, 1);

		s_toastObjects.Add (inst);
		Toast temp = inst.GetComponent<Toast> ();

		// Removes a destroyed toast from both lists so it is never reused or moved.
		temp.SetOnDestroyCallback ((obj) => {
			s_toastObjects.Remove(obj);
			s_busyToastList.Remove(temp);
		});

		return inst;
	}

	private	static void	LoadToastPrefab()
	{
		s_toastPrefab = Resources.Load<GameObject>("prefabs/publicUI/toast");
	}

	public static void		MsgBox(string strMsg, UnityAction onBtn1 = null, UnityAction onBtn2 = null, string str1 = "Sure", string str2 = "Cancel")
	{
		// Unity reports a destroyed object as null here, so a destroyed box is created again.
		if (s_msgBox == null) {
			var uiRoot = GetUIRoot ();
			if (uiRoot == null) {
				Debug.LogError ("未找到UI根节点");
			}

			var msgBoxTemplate = Resources.Load<GameObject>("prefabs/publicUI/MessageBox");
			if (msgBoxTemplate == null) {
				Debug.LogError("未找到MessageBox预制体");
				return;
			}

			s_msgBox = GameObject.Instantiate (msgBoxTemplate);
			// Passing false keeps the prefab's local layout instead of its world position.
			s_msgBox.transform.SetParent (uiRoot.transform, false);
		}


		var comp = s_msgBox.GetComponent<MessageBox> ();
		comp.Show (strMsg, onBtn1, onBtn2, str1, str2);
	}



	static  GameObject		s_holdOnTemplate = null;

	static 	 GameObject		HoldOnTemplate
	{
		get {
			if (s_holdOnTemplate == null) {
				s_holdOnTemplate = Resources.Load<GameObject>("prefabs/publicUI/HoldOn");
			}

			return s_holdOnTemplate;
		}
	}

	public	static	void		HoldOn(float delay, float time, System.Action onTimeOut, string message = "")
	{
		HoldOn (delay, time, message, onTimeOut, null);
	}

	public	static	void		HoldOn(float delay, float time, string message, System.Action onTimeOut, Transform parent = null)
	{
		if (parent == null) {
			parent = PublicUI.GetUIRoot ().transform;
		}
		
		HoldOn comp = GetHoldOnInstance (parent);
		comp.Show (delay, time, message, onTimeOut);
	}

	private static					HoldOn	GetHoldOnInstance(Transform parent)
	{
		// Only a direct child named "HoldOn" is found, so a new instance is renamed to match. It
		// starts inactive until Show activates it.
		Transform holdOnTrans = parent.Find ("HoldOn");
		if (holdOnTrans == null) {
			GameObject holdOnInst = GameObject.Instantiate (HoldOnTemplate);
			holdOnTrans = holdOnInst.transform;
			holdOnTrans.SetParent (parent, false);
			holdOnInst.name = "HoldOn";
			holdOnInst.SetActive(false);
		}

		return holdOnTrans.GetComponent<HoldOn> ();
	}

	/// <summary>
	/// Stopping the timer as well as hiding means the timeout callback is not called.
	/// </summary>
	public	static	void		HideHoldOn(Transform parent = null)
	{
		if (parent == null) {
			parent = PublicUI.GetUIRoot ().transform;
		}
		
		Transform holdOn = parent.Find("HoldOn");
		if (holdOn != null) {
			holdOn.gameObject.SetActive(false);

			var holdComp = holdOn.GetComponent<HoldOn>();
			if(holdComp != null)
			{
				holdComp.Stop();
			}
		}
	}

}
