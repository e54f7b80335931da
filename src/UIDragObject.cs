/*
 * Makes a UI element pressable and draggable, reporting each pointer phase through delegate
 * fields. On press it records the element's world position, local rotation and scale, then
 * optionally tweens a touch effect. While dragging it follows the pointer, projected onto the
 * element's plane. On release it tweens back to the recorded pose unless OnTouchEnd returns true.
 * A true result from a bool-returning callback skips the built-in behaviour for that phase, and
 * raycasts stay off during the return tween until GobackFinish.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDragObject:MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler,IBeginDragHandler,IEndDragHandler, IDragHandler
{


	public delegate void UIDragObjectEvent(PointerEventData eventData,UIDragObject sender);
	public UIDragObjectEvent OnClick;//点击会打开窗口的按钮用这个接口

	public delegate bool UIDragObjectOvrrideEvent(PointerEventData eventData,UIDragObject sender);
	public UIDragObjectEvent OnTouchBegin; //按下时的事件
	public UIDragObjectOvrrideEvent OnTouchEnd; //按下结束的事件

	public UIDragObjectEvent OnDragBegin; //开始拖拽时
	public UIDragObjectOvrrideEvent OnDraging; //拖拽时中
	public UIDragObjectEvent OnDragEnd; //拖拽结束时
	public UIDragObjectEvent OnGoBackFinish; //弹性移动结束时

	public delegate bool UIDragLimitEvent(PointerEventData eventData,UIDragObject sender);
	public UIDragLimitEvent OnDragLimit; //拖拽限位
	public bool CanDragMove = true;		//可否拖动
	public bool TouchEffect = true;	//拖拽时缩放与放大的特效
	public bool IsSmoothMove = false; //是否平滑移动效果

	/// <summary>
	/// Screen-space offset added to the pointer before projection when TouchEffect is on, so the
	/// element sits away from the pointer.
	/// </summary>
	public Vector2 TouchEffectAnchoredPositionBy = new Vector2(0,0); //拖拽时的限位

	public Vector3 TouchEffectScaleBy = new Vector3(0.1f,0.1f,0); //拖拽时的缩放与放大效果

	public Vector3 TouchEffectRotationBy = new Vector3(0,0,0); //拖拽时的旋转角度

	public float EffectDuration = 0.3f; //拖拽时缩放与放大的时长，单位：秒

	public Ease TouchEffectEaseType = Ease.Linear; //拖拽时的过渡特效

	protected Vector3 mStartWorldPos; //记录按钮的起始世界坐标
	protected Vector3 mRealWorldPos; //按钮拖拽中的世界坐标，为鼠标在屏幕的世界坐标映射
	protected Quaternion mStartRotation; //记录按钮的起始旋转角度
	protected Vector3 mStartScale;	//记录按钮的初始缩放

	#region Data
	public object DynamicData; //扩展数据，默认存放界面编辑工具窗口中拖拽出来的记录结构体（NodeInfoData)
	#endregion 

	#region properties
	/// <summary>
	/// These properties expose the pose recorded in OnPointerDown and the pointer-tracking position
	/// that ReturnToOrigin and callbacks read.
	/// </summary>
	public Vector3 StartWorldPos
	{
		set
		{
			mStartWorldPos = value;
		}
		get
		{
			return mStartWorldPos ;
		}
	}

	public Vector3 RealWorldPos
	{
		set
		{
			mRealWorldPos = value;
		}
		get
		{
			return mRealWorldPos;
		}
	}

	public  Quaternion StartRotation
	{
		set
		{
			mStartRotation = value;
		}
		get
		{
			return mStartRotation;
		}
	}

	public Vector3 StartScale
	{
		set
		{
			mStartScale = value;
		}
		get
		{
			return mStartScale;
		}
	}

	protected RectTransform mRectTransform;
	public RectTransform UiRectTransform
	{
		set
		{
			mRectTransform = value;
		}
		get
		{
			return mRectTransform;
		}
	}
	#endregion

	private void Awake()
	{
		mStartWorldPos = Vector2.zero;
		 mRealWorldPos = Vector3.zero;
		mStartRotation = new Quaternion(0,0,0,0);
		mStartScale = new Vector3(1,1,1);

		mRectTransform = gameObject.GetComponent<RectTransform>();

	}



	#region Utillies
	/// <summary>
	/// 处理按钮的特效
	/// </summary>
	/// <param name="eventData">Event data.</param>
	protected void DoTouchEffect(PointerEventData eventData)
	{
		// Completing any running tween first makes it jump to its end value, so the new tweens
		// start from a settled pose; each effect takes half of EffectDuration, e.g. 0.3 gives 0.15
		// s.
		mRectTransform.DOKill(true);
		mRectTransform.DOLocalRotate(mStartRotation.eulerAngles+TouchEffectRotationBy,EffectDuration/2,RotateMode.Fast).SetEase(TouchEffectEaseType);
		mRectTransform.DOScale(mStartScale+TouchEffectScaleBy,EffectDuration/2).SetEase(TouchEffectEaseType);
		// Moves only when the offset pointer position projects onto the element's plane; the
		// projection also updates mRealWorldPos.
		if(RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTransform,
			eventData.position+TouchEffectAnchoredPositionBy,eventData.pressEventCamera,
			out mRealWorldPos))
		{
			mRectTransform.DOMove(mRealWorldPos,EffectDuration/2).SetEase(TouchEffectEaseType);
		}
	}

	/// <summary>
	/// 返回按钮的起始点
	/// </summary>

	protected void GobackFinish()
	{
		// Restores the raycasts that OnPointerUp switched off; ReturnToOrigin's scale tween calls
		// this, and it passes null event data to OnGoBackFinish.
		gameObject.GetComponent<Graphic>().raycastTarget = true;
		if(OnGoBackFinish != null)
		{
			OnGoBackFinish(null,this);
		}
	}

	public void ReturnToOrigin()
	{
		// With IsSmoothMove, running tweens are completed to their end values; otherwise they stop
		// where they are before the return tweens begin.
		if (IsSmoothMove)
			mRectTransform.DOKill(true);
		else
			mRectTransform.DOKill(false);
		mRectTransform.DOLocalRotateQuaternion(mStartRotation,EffectDuration).SetEase(TouchEffectEaseType);
		mRectTransform.DOScale(mStartScale,EffectDuration/1.0f).SetEase(TouchEffectEaseType).OnComplete(GobackFinish);
		mRectTransform.DOMove(mStartWorldPos,EffectDuration).SetEase(TouchEffectEaseType);

	}
	#endregion

	#region PointerHandle
	public  void OnPointerClick(PointerEventData eventData)
	{
		if(OnClick != null)
		{
			if(CanDragMove)
			{
				// When dragging is allowed, a release that ended a drag does not count as a click.
				if(!eventData.dragging)
				{
					OnClick(eventData,this);
				}
			}
			else
			{
				OnClick(eventData,this);
			}
		}
	}

	public  void OnPointerDown(PointerEventData eventData)
	{
		// The pose captured here is what ReturnToOrigin tweens back to after release.
		mStartWorldPos = mRectTransform.position;
		mStartRotation = mRectTransform.localRotation;
		mStartScale = mRectTransform.localScale;
		mRealWorldPos = mStartWorldPos;
		if(TouchEffect)
		{
			DoTouchEffect(eventData);
		}
		if(OnTouchBegin != null)
		{
			OnTouchBegin(eventData,this);
		}
	}

	public  void OnPointerUp(PointerEventData eventData)
	{
		// Returning true from OnTouchEnd keeps the element where it is, with raycasts still on.
		if(OnTouchEnd == null || !OnTouchEnd(eventData,this)) //如果真则catch
		{
			gameObject.GetComponent<Graphic>().raycastTarget = false;
			XMUGUITools.RemoveEventFocus(eventData);
			ReturnToOrigin();
		}
	}

	public  void OnBeginDrag(PointerEventData eventData)
	{

		if(OnDragBegin != null)
		{
			OnDragBegin(eventData,this);
		}

	}

	public  void OnDrag(PointerEventData eventData)
	{
		if(TouchEffect)
		{
			if(!RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTransform,
				eventData.position+TouchEffectAnchoredPositionBy,eventData.pressEventCamera,
				out mRealWorldPos))
			{
				return;
			}
		}
		else 
		{
			if(!RectTransformUtility.ScreenPointToWorldPointInRectangle(mRectTransform,
				eventData.position,eventData.pressEventCamera,
				out mRealWorldPos))
			{
				return;
			}
		}

		// A true result from OnDragLimit blocks the move; OnDraging returning true does the same,
		// but it is asked only when CanDragMove is set.
		if(OnDragLimit != null && OnDragLimit(eventData,this))
		{
			return;
		}

		if(CanDragMove)
		{
			//优先抛出
			if(OnDraging == null || !OnDraging(eventData,this))
			{
				if(IsSmoothMove)
				{
					mRectTransform.DOKill(true);
					// Completing the previous 0.15 s move first keeps successive drag tweens from
					// stacking.
					mRectTransform.DOMove(mRealWorldPos,0.15f);
				}
				else
				{
					mRectTransform.position = mRealWorldPos;
				}
			}
		}

	}

	public  void OnEndDrag(PointerEventData eventData)
	{
		if(OnDragEnd != null)
		{
			OnDragEnd(eventData,this);
		}
	}
	#endregion
}
