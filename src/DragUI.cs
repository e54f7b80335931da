/*
 * Turns pointer press, drag and release on this UI element into "BeginDrag", "Drag" and "EndDrag"
 * events on the framework's game dispatcher.
 */
using MainLogic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DragUI : MonoBehaviour,
    IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    Vector2 oldPos;
    void Start()
    {
    }

    void Update()
    {
    }

    public void OnPointerDown(PointerEventData data)
    {
        oldPos = data.position;
        MLFramework.Game.DispatchEvent("BeginDrag", data);
    }

    public void OnDrag(PointerEventData data)
    {
        // oldPos is set only on press, so this delta is the total offset since the press, not the
        // movement since the last drag frame.
        var delta = data.position - oldPos;
        MLFramework.Game.DispatchEvent("Drag", delta);
    }

    public void OnPointerUp(PointerEventData data)
    {
        MLFramework.Game.DispatchEvent("EndDrag", data);
    }
}
