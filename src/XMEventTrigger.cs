/*
 * Relays Unity EventSystem callbacks for pointer, drag, drop, scroll, selection, move, submit and
 * cancel events to C# events. Each handler passes the GameObject this component sits on along with
 * the event data, so one subscriber can serve several objects. Each handler raises its event only
 * when it has subscribers. Because the class implements every one of these interfaces, the
 * EventSystem's search for handlers stops at this object. Ancestors such as a scroll view
 * therefore don't receive these events, even when nothing is subscribed. All handlers are virtual,
 * so subclasses can replace or extend them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XMEventTrigger : MonoBehaviour ,
									IPointerEnterHandler,
									IPointerExitHandler,
                                    IPointerDownHandler,
									IPointerUpHandler,
                                    IPointerClickHandler,
									IInitializePotentialDragHandler,
									IBeginDragHandler,
                                    IDragHandler,
                                    IEndDragHandler,
                                    IDropHandler,
                                    IScrollHandler,
                                    IUpdateSelectedHandler,
                                    ISelectHandler,
                                    IDeselectHandler,
                                    IMoveHandler,
                                    ISubmitHandler,
                                    ICancelHandler
                                    {
    /// <summary>
    /// The sender is the GameObject holding this component, not necessarily the one hit by the
    /// raycast.
    /// </summary>
    public delegate void XMPointerEventCallback(GameObject sender, PointerEventData eventData);
    /// <summary>
    /// Carries no pointer data; used for selection, submit and cancel.
    /// </summary>
    public delegate void XMBaseEventCallback(GameObject sender, BaseEventData eventData);
    /// <summary>
    /// Used only by OnMove, whose data carries the navigation direction.
    /// </summary>
    public delegate void XMAxisEventCallback(GameObject sender, AxisEventData eventData);
    /// <summary>
    /// Parameterless form, used only for clicks.
    /// </summary>
    public delegate void PointerEventCallback();

    public event XMPointerEventCallback OnPointerEnterCallback;
    public event XMPointerEventCallback OnPointerExitCallback;
    public event XMPointerEventCallback OnDragCallback;
    public event XMPointerEventCallback OnDropCallback;
    public event XMPointerEventCallback OnPointerDownCallback;
    public event XMPointerEventCallback OnPointerUpCallback;
    public event XMPointerEventCallback OnPointerClickCallback;
    public event XMPointerEventCallback OnScrollCallback;
    public event XMPointerEventCallback OnInitializePotentialDragCallback;
    public event XMPointerEventCallback OnBeginDragCallback;
    public event XMPointerEventCallback OnEndDragCallback;

    public event XMBaseEventCallback OnSelectCallback;
    public event XMBaseEventCallback OnDeselectCallback;
    public event XMBaseEventCallback OnUpdateSelectedCallback;
    public event XMBaseEventCallback OnSubmitCallback;
    public event XMBaseEventCallback OnCancelCallback;

    public event XMAxisEventCallback OnMoveCallback;

    /// <summary>
    /// Raised only when OnPointerClickCallback has no subscribers; subscribing to both means this
    /// one never fires.
    /// </summary>
    public event PointerEventCallback OnPointerClickSimple = null;

    /// <summary>
    /// Unity creates components itself rather than through new, and this constructor adds no setup.
    /// </summary>
    protected XMEventTrigger()
    {
    }

	public virtual void OnPointerEnter(PointerEventData eventData)
	{
		// The null check skips raising when nothing is subscribed; the same pattern repeats in
		// every handler below.
		if (OnPointerEnterCallback != null)
        {
			OnPointerEnterCallback(gameObject, eventData);
        }
	}
	
	public virtual void OnPointerExit(PointerEventData eventData)
	{
        if (OnPointerExitCallback != null)
        {
			OnPointerExitCallback(gameObject, eventData);
        }
	}
	
	public virtual void OnDrag(PointerEventData eventData)
	{
        if (OnDragCallback != null)
        {
            OnDragCallback(gameObject, eventData);
        }
	}

    /// <summary>
    /// Drop goes to the object under the pointer when a drag ends, so the sender is the drop
    /// target; the dragged object is in eventData.pointerDrag.
    /// </summary>
    public virtual void OnDrop(PointerEventData eventData)
    {
        if (OnDropCallback != null)
        {
            OnDropCallback(gameObject, eventData);
        }
    }
	
	public virtual void OnPointerDown(PointerEventData eventData)
	{
        if (OnPointerDownCallback != null)
        {
			OnPointerDownCallback(gameObject, eventData);
        }
		
	}
	
	public virtual void OnPointerUp(PointerEventData eventData)
	{
        if (OnPointerUpCallback != null)
        {
			OnPointerUpCallback(gameObject, eventData);
        }
	}

    /// <summary>
    /// Because this object also handles pointer down, the EventSystem records it as pressed, and a
    /// click is delivered only if the release happens over this same object.
    /// </summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (OnPointerClickCallback != null)
        {
            OnPointerClickCallback(gameObject, eventData);
        }
        else if (OnPointerClickSimple != null)
        {
            OnPointerClickSimple();
        }
    }
		
	/// <summary>
	/// Fires when the EventSystem makes this its selected object; nothing in this class selects it.
	/// </summary>
	public virtual void OnSelect(BaseEventData eventData)
	{
        if (OnSelectCallback != null)
        {
			OnSelectCallback(gameObject, eventData);
        }
	}

	public virtual void OnDeselect(BaseEventData eventData)
	{
        if (OnDeselectCallback != null)
        {
			OnDeselectCallback(gameObject, eventData);
        }
	}

    /// <summary>
    /// Scroll is delivered here instead of bubbling on, so a parent scroll view won't scroll while
    /// the pointer is over this object.
    /// </summary>
    public virtual void OnScroll(PointerEventData eventData)
    {
        if (OnScrollCallback != null)
        {
            OnScrollCallback(gameObject, eventData);
        }
    }

    /// <summary>
    /// Move, submit and cancel come from the input module's navigation input and reach this object
    /// only while it is selected.
    /// </summary>
    public virtual void OnMove(AxisEventData eventData)
    {
        if (OnMoveCallback != null)
        {
            OnMoveCallback(gameObject, eventData);
        }
    }


    /// <summary>
    /// Raised every frame while this object stays selected, so subscribers should keep their work
    /// light.
    /// </summary>
    public virtual void OnUpdateSelected(BaseEventData eventData)
    {
        if (OnUpdateSelectedCallback != null)
        {
            OnUpdateSelectedCallback(gameObject, eventData);
        }
    }


    /// <summary>
    /// Raised on press before any movement, ahead of OnBeginDrag. Subscribers can clear
    /// eventData.useDragThreshold here to start dragging without the usual threshold.
    /// </summary>
    public virtual void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (OnInitializePotentialDragCallback != null)
        {
            OnInitializePotentialDragCallback(gameObject, eventData);
        }
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        if (OnBeginDragCallback != null)
        {
            OnBeginDragCallback(gameObject, eventData);
        }
    }

    /// <summary>
    /// Sent to the object where the drag began, after OnDrop has gone to the object under the
    /// pointer.
    /// </summary>
    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (OnEndDragCallback != null)
        {
            OnEndDragCallback(gameObject, eventData);
        }
    }


    public virtual void OnSubmit(BaseEventData eventData)
    {
        if (OnSubmitCallback != null)
        {
            OnSubmitCallback(gameObject, eventData);
        }
    }

    public virtual void OnCancel(BaseEventData eventData)
    {
        if (OnCancelCallback != null)
        {
            OnCancelCallback(gameObject, eventData);
        }
    }
}
