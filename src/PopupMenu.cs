/*
 * Drives a pop-up settings menu. A main button toggles it open and closed: children of the H
 * container fan out to the left and children of the V container fan upward with DOTween, then
 * slide back and hide. Awake collects those children, hooks their clicks and the main button's
 * click to OnClickBtn, and sets the voice and vibrate sprites from stored settings. OnClickBtn
 * dispatches by GameObject name. While buttons move, SetEnable turns raycasts off, and a timer as
 * long as the tweens turns them back on.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;

using EventParam = PopupMenu.EventParam;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupMenu : MonoBehaviour {
	/// <summary>
	/// Event param. Provide sender and event args
	/// </summary>
	public delegate void EventParam(GameObject sender, PointerEventData eventData);

	public event EventParam OnClickTakePhoto;

	public event ED_Void OnMenuOpen;

	public event ED_Void OnMenuClose;

	/// <summary>
	/// Set by each Awake, so the most recently awakened menu wins; OnDestroy clears it only while
	/// it still points at this instance.
	/// </summary>
	public static PopupMenu Current = null;

	/// <summary>
	/// Per-slot offset: button i ends at -x*(i+1) horizontally or y*(i+1) vertically, so with
	/// (100,120) the first two horizontal buttons land at -100 and -200 and the first two vertical
	/// ones at 120 and 240.
	/// </summary>
	public Vector2 buttonPosition = Vector2.zero;

	/// <summary>
	/// Duration in seconds of every open and close tween and of the timer that restores input.
	/// </summary>
	public float time = 0.3f;

	public Ease ease = Ease.OutBack;

	protected GameObject hContainer;
	protected GameObject vContainer;

	protected UnityEngine.UI.Button mVibrateBtn;
	protected UnityEngine.UI.Button mMainBtn;
	protected UnityEngine.UI.Button mVoiceBtn;
	protected UnityEngine.UI.Button mShareBtn;

	protected List<UnityEngine.UI.Button> hListBtn = new List<UnityEngine.UI.Button>();
	protected List<UnityEngine.UI.Button> vListBtn = new List<UnityEngine.UI.Button>();
	protected bool isOpen = false;

	void Awake()
	{
		Current = this;

		hContainer = GameUtils.FindGameObjectByNameInAllChildren(gameObject,"H");
		vContainer = GameUtils.FindGameObjectByNameInAllChildren(gameObject,"V");

		hListBtn = new List<UnityEngine.UI.Button>();

		// Only direct children that have a Button are collected, in sibling order, which fixes
		// each one's slot index; they start hidden until OpenMenu.
		foreach(UnityEngine.Transform item in hContainer.transform)
		{
			if(item.GetComponent<UnityEngine.UI.Button>())
			{
				hListBtn.Add(item.GetComponent<UnityEngine.UI.Button>());
				item.gameObject.AddComponent<XMEventTrigger>().OnPointerClickCallback += OnClickBtn;
				item.gameObject.SetActive(false);
			}
		}

		vListBtn = new List<UnityEngine.UI.Button>();

		foreach(UnityEngine.Transform item in vContainer.transform)
		{
			if(item.GetComponent<UnityEngine.UI.Button>())
			{
				vListBtn.Add(item.GetComponent<UnityEngine.UI.Button>());
				item.gameObject.AddComponent<XMEventTrigger>().OnPointerClickCallback += OnClickBtn;
				item.gameObject.SetActive(false);
			}
		}

		//Init Voice Setting
		mVoiceBtn = GameUtils.FindComponentInChildren<UnityEngine.UI.Button>(gameObject,"VoiceBtn");
		string voiceSpirte = WJSound2D.Mute ? "btn_soundOff" : "btn_sound";
		mVoiceBtn.GetComponent<UnityEngine.UI.Image>().sprite = XMUGUITools.GetSpriteAtlas("Game").GetSprite(voiceSpirte);

		//Init Vibrate Setting
		mVibrateBtn = GameUtils.FindComponentInChildren<UnityEngine.UI.Button>(gameObject,"VibrateBtn");
		bool vibrate = PlayerPrefs.GetInt("VibrateEnable",0) == 1;
		mVibrateBtn.GetComponent<UnityEngine.UI.Image>().sprite = XMUGUITools.GetSpriteAtlas("Game").GetSprite(vibrate ? "btn_shakeOff" : "btn_shake");

		//Init Share Setting
		mShareBtn = GameUtils.FindComponentInChildren<UnityEngine.UI.Button>(gameObject,"ShareBtn");

		mMainBtn = GameUtils.FindComponentInChildren<UnityEngine.UI.Button>(gameObject,"MianBtn");
		mMainBtn.gameObject.AddComponent<XMEventTrigger>().OnPointerClickCallback += OnClickBtn;
	}

	void OnDestroy()
	{
		if(Current == this)
			Current = null;
	}

	void OpenMenu()
	{
		// Raycasts go off first so no button can be clicked mid-animation; only the VoiceBtn timer
		// below turns them back on.
		SetEnable(false);
		isOpen = true;

		Common.PlaySoundEffect("Common:popup");

		for(int i=0;i<hListBtn.Count;i++)
		{
			hListBtn[i].gameObject.SetActive(true);

			var btnTransform = hListBtn[i].transform;

			// Local X is negative, so horizontal buttons spread left from their container's
			// origin.
			btnTransform.DOLocalMoveX(-buttonPosition.x*(i+1),time,false).SetEase(ease);
		}

		for(int i=0;i<vListBtn.Count;i++)
		{
			vListBtn[i].gameObject.SetActive(true);

			var btnTransform = vListBtn[i].transform;

				if(vListBtn[i].name == "VoiceBtn")
				{
					btnTransform.DOLocalMoveY(buttonPosition.y*(i+1),time,false).SetEase(ease);
					// An empty int tween used as a delay of length time, so input returns when the
					// vertical tweens finish; it is started only when a child named VoiceBtn is in
					// the vertical list.
					DOTween.To(() => 0,  (int v) => {  }, 0, time).OnComplete(() => {
						SetEnable(true);
					});
				}
				else
				{
					btnTransform.DOLocalMoveY(buttonPosition.y*(i+1),time,false).SetEase(ease);
				}

		}

		// Raised right after the tweens start, not after they finish.
		if(OnMenuOpen != null)
		{
			OnMenuOpen();
		}
	}

	void CloseMenu()
	{
		if(isOpen == false)
			return;

		Common.PlaySoundEffect("Common:popup");

		isOpen = false;
		SetEnable(false);

		for(int i=0;i<hListBtn.Count;i++)
		{
			// Reactivated so each button is visible while it slides back to local 0; its
			// OnComplete hides it again.
			hListBtn[i].gameObject.SetActive(true);
			var btnTransform = hListBtn[i].transform;
			btnTransform.DOLocalMoveX(0,time,false).SetEase(Ease.InSine).OnComplete(()=>{
				btnTransform.gameObject.SetActive(false);
			});
		}

		for(int i=0;i<vListBtn.Count;i++)
		{
			vListBtn[i].gameObject.SetActive(true);
			var btnTransform = vListBtn[i].transform;
			btnTransform.DOLocalMoveY(0,time,false).SetEase(Ease.InSine).OnComplete(()=>{
				btnTransform.gameObject.SetActive(false);
			});

			if(vListBtn[i].name == "VoiceBtn")
			{
				DOTween.To(() => 0,  (int v) => {  }, 0, time).OnComplete(() => {
					SetEnable(true);
				});
			}

		}

		if(OnMenuClose != null)
		{
			OnMenuClose();
		}
	}

	void OnStoreCallback()
	{
	}

	/// <summary>
	/// Toggles raycastTarget on the Image of the main and share buttons and of every listed button,
	/// which blocks or allows their pointer events without hiding them.
	/// </summary>
	public void SetEnable(bool enable)
	{
		mMainBtn.GetComponent<Image>().raycastTarget = enable;
		mShareBtn.GetComponent<Image>().raycastTarget = enable;

		foreach(var item in hListBtn)
		{
			item.GetComponent<Image>().raycastTarget = enable;
		}
		foreach(var item in vListBtn)
		{
			item.GetComponent<Image>().raycastTarget = enable;
		}
	}

	/// <summary>
	/// If the name matches any child, that object is destroyed and its Button is dropped from hListBtn and vListBtn.
	/// The lists are searched only when no child matches.
	/// </summary>
	public void RemoveBtn(string name)
	{
		GameObject go = GameUtils.FindGameObjectByName(this.gameObject,name);
		if(go != null)
		{
			hListBtn.Remove(go.GetComponent<UnityEngine.UI.Button>());
			vListBtn.Remove(go.GetComponent<UnityEngine.UI.Button>());
			Destroy(go);
		}
		else
		{
			// Each return right after Remove ends the loop before the changed list is enumerated
			// again.
			foreach(var item in vListBtn)
			{
				if(item.name == name)
				{
					vListBtn.Remove(item);
					Destroy(item.gameObject);
					return;
				}
			}

			foreach(var item in hListBtn)
			{
				if(item.name == name)
				{
					hListBtn.Remove(item);
					Destroy(item.gameObject);
					return;
				}
			}			
		}
	}

	public void OnClickBtn(GameObject btn,PointerEventData data)
	{
		if(btn.name.Equals("MianBtn"))
		{
			SwitchMenu();
		}
		else if(btn.name.Equals("VibrateBtn"))
		{
			// Flips the stored 0/1 value, where a missing key counts as 0, and saves it at once;
			// it then rereads the value to pick the sprite the same way Awake does.
			PlayerPrefs.SetInt("VibrateEnable",PlayerPrefs.GetInt("VibrateEnable",0) == 1 ? 0 : 1);
			PlayerPrefs.Save();

			bool vibrate = PlayerPrefs.GetInt("VibrateEnable",0) == 1;
			mVibrateBtn.GetComponent<UnityEngine.UI.Image>().sprite = XMUGUITools.GetSpriteAtlas("Game").GetSprite(vibrate ? "btn_shakeOff" : "btn_shake");
		}
		else if(btn.name.Equals("ShareBtn"))
		{
		}
		else if(btn.name.Equals("VoiceBtn"))
		{
			// Flips the global mute and shows the matching sprite, mirroring Awake.
			WJSound2D.Mute = !WJSound2D.Mute;

			string voiceSpirte = WJSound2D.Mute ? "btn_soundOff" : "btn_sound";
			mVoiceBtn.GetComponent<UnityEngine.UI.Image>().sprite = XMUGUITools.GetSpriteAtlas("Game").GetSprite(voiceSpirte);
		}
	}

	public void SwitchMenu()
	{
		if(isOpen)
		{
			CloseMenu();
		}
		else
		{
			OpenMenu();
		}
	}
	
	public void Close()
	{
		if(isOpen)
		{
			CloseMenu();
		}
	}
}
