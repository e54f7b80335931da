// Stand-in for UnityEngine.EventSystems: handler interfaces, ExecuteEvents, and an EventSystem that turns the player's touches into pointer events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public enum MoveDirection { Left, Up, Right, Down, None }

    public abstract class AbstractEventData
    {
        protected bool m_Used;
        public virtual bool used { get { return m_Used; } }
        public virtual void Use() { m_Used = true; }
        public virtual void Reset() { m_Used = false; }
    }
    public class BaseEventData : AbstractEventData
    {
        /// <summary>
        /// The event system argument is ignored and currentInputModule stays null, whereas Unity
        /// fills it with the system's current input module.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; }
        public BaseInputModule currentInputModule { get; private set; }
        public GameObject selectedObject { get { return EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null; } set { EventSystem.current?.SetSelectedGameObject(value); } }
    }
    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 moveVector { get; set; }
        public MoveDirection moveDir { get; set; }
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public enum FramePressState { Pressed, Released, PressedAndReleased, NotChanged }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public GameObject pointerEnter { get; set; }
        public GameObject lastPress { get; private set; }
        public GameObject rawPointerPress { get; set; }
        GameObject m_press;
        public GameObject pointerPress { get { return m_press; } set { if (m_press != value) { lastPress = m_press; m_press = value; } } }
        public GameObject pointerDrag { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick { get; set; }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public float clickTime { get; set; }
        public int clickCount { get; set; }
        public Vector2 scrollDelta { get; set; }
        public bool useDragThreshold { get; set; } = true;
        public bool dragging { get; set; }
        public InputButton button { get; set; }
        public Camera enterEventCamera { get { return pointerCurrentRaycast.module != null ? pointerCurrentRaycast.module.eventCamera : null; } }
        public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }
        public bool IsPointerMoving() { return delta.sqrMagnitude > 0; }
        public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0; }
        public override string ToString() { return "Position: " + position + " press: " + pointerPress; }
    }

    public struct RaycastResult
    {
        GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public bool isValid { get { return m_GameObject != null; } }
        public void Clear() { this = default(RaycastResult); }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        public bool IsDestroyed() { return this == null; }
    }
    public abstract class BaseRaycaster : UIBehaviour
    {
        public virtual Camera eventCamera { get { return null; } }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }
    public abstract class BaseInputModule : UIBehaviour { }
    /// <summary>
    /// Has no behaviour in this stub; touches are turned into events by EventSystem.Update instead.
    /// </summary>
    public class StandaloneInputModule : BaseInputModule { }
    public class PhysicsRaycaster : BaseRaycaster
    {
        /// <summary>
        /// Adds no results in this stub, unlike Unity, which raycasts physics colliders from its
        /// camera.
        /// </summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> results) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static T ValidateEventData<T>(BaseEventData data) where T : class { return data as T; }
        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static readonly EventFunction<IInitializePotentialDragHandler> initializePotentialDrag = (h, d) => h.OnInitializePotentialDrag((PointerEventData)d);
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag((PointerEventData)d);
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag((PointerEventData)d);
        public static readonly EventFunction<IDropHandler> dropHandler = (h, d) => h.OnDrop((PointerEventData)d);
        public static readonly EventFunction<IScrollHandler> scrollHandler = (h, d) => h.OnScroll((PointerEventData)d);
        public static readonly EventFunction<IUpdateSelectedHandler> updateSelectedHandler = (h, d) => h.OnUpdateSelected(d);
        public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
        public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);
        public static readonly EventFunction<IMoveHandler> moveHandler = (h, d) => h.OnMove((AxisEventData)d);
        public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);
        public static readonly EventFunction<ICancelHandler> cancelHandler = (h, d) => h.OnCancel(d);

        /// <summary>Calls the function on every enabled handler of type T on the object; true if any.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool any = false;
            foreach (var c in target.GetComponents<Component>())
            {
                if (!(c is T h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                any = true;
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return any;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
            return null;
        }
        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return go != null && go.GetComponents<Component>().Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled));
        }
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }

    /// <summary>
    /// Raycasts the UI at a screen point and, each frame, turns the player's touch into pointer down, drag, up and click
    /// on the topmost UI object under it, as Unity's input module does.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_systems = new List<EventSystem>();
        /// <summary>
        /// The setter is ignored and the most recently enabled system is current. In Unity,
        /// assigning a system makes it current.
        /// </summary>
        public static EventSystem current { get { return s_systems.Count > 0 ? s_systems[s_systems.Count - 1] : null; } set { } }
        public GameObject firstSelectedGameObject;
        public int pixelDragThreshold = 10;
        public bool sendNavigationEvents = true;
        GameObject m_selected;
        PointerEventData m_pointer;
        public GameObject currentSelectedGameObject { get { return m_selected; } }
        /// <summary>
        /// Always false in this stub; Unity reports true while a selection change is in progress.
        /// </summary>
        public bool alreadySelecting { get { return false; } }
        public void SetSelectedGameObject(GameObject go) { SetSelectedGameObject(go, null); }
        public void SetSelectedGameObject(GameObject go, BaseEventData data)
        {
            if (m_selected == go) return;
            var d = data ?? new BaseEventData(this);
            ExecuteEvents.Execute(m_selected, d, ExecuteEvents.deselectHandler);
            m_selected = go;
            ExecuteEvents.Execute(m_selected, d, ExecuteEvents.selectHandler);
        }

        void OnEnable() { s_systems.Add(this); }
        void OnDisable() { s_systems.Remove(this); }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
        /// <summary>
        /// The pointerId is ignored and only touch 0 is tested with a fresh raycast, so a mouse
        /// pointer never counts. Unity checks the input module's pointer data for that id.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            if (Input.touchCount == 0) return false;
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = Input.GetTouch(0).position }, results);
            return results.Count > 0;
        }

        /// <summary>Every UI graphic under the point that takes raycasts, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(UIRaycast.At(eventData.position));
        }

        /// <summary>
        /// Only the first touch is handled. No pointer enter or exit, scroll, selection on press or
        /// navigation events are sent, all of which Unity's input module sends.
        /// </summary>
        void Update()
        {
            if (Input.touchCount == 0) return;
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                var hits = UIRaycast.At(touch.position);
                m_pointer = new PointerEventData(this) { position = touch.position, pressPosition = touch.position, eligibleForClick = true };
                if (hits.Count == 0) { m_pointer = null; return; }
                m_pointer.pointerCurrentRaycast = m_pointer.pointerPressRaycast = hits[0];
                var target = hits[0].gameObject;
                var pressed = ExecuteEvents.ExecuteHierarchy(target, m_pointer, ExecuteEvents.pointerDownHandler);
                m_pointer.pointerPress = pressed ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
                m_pointer.rawPointerPress = target;
                m_pointer.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
                if (m_pointer.pointerDrag != null) ExecuteEvents.Execute(m_pointer.pointerDrag, m_pointer, ExecuteEvents.initializePotentialDrag);
                return;
            }
            if (m_pointer == null) return;
            m_pointer.delta = touch.position - m_pointer.position;
            m_pointer.position = touch.position;
            if (touch.phase == TouchPhase.Moved && m_pointer.pointerDrag != null)
            {
                if (!m_pointer.dragging && (touch.position - m_pointer.pressPosition).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold)
                {
                    ExecuteEvents.Execute(m_pointer.pointerDrag, m_pointer, ExecuteEvents.beginDragHandler);
                    m_pointer.dragging = true;
                    m_pointer.eligibleForClick = false;
                }
                if (m_pointer.dragging) ExecuteEvents.Execute(m_pointer.pointerDrag, m_pointer, ExecuteEvents.dragHandler);
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                var hits = UIRaycast.At(touch.position);
                if (hits.Count > 0) m_pointer.pointerCurrentRaycast = hits[0];
                ExecuteEvents.Execute(m_pointer.pointerPress, m_pointer, ExecuteEvents.pointerUpHandler);
                var clickHandler = hits.Count > 0 ? ExecuteEvents.GetEventHandler<IPointerClickHandler>(hits[0].gameObject) : null;
                // clickTime and clickCount are never set here, unlike Unity, which counts clicks
                // on press.
                if (m_pointer.eligibleForClick && clickHandler != null && clickHandler == m_pointer.pointerPress)
                    ExecuteEvents.Execute(clickHandler, m_pointer, ExecuteEvents.pointerClickHandler);
                // No OnDrop is sent to the object under the release point, which Unity does when a
                // drag ends.
                if (m_pointer.dragging) ExecuteEvents.Execute(m_pointer.pointerDrag, m_pointer, ExecuteEvents.endDragHandler);
                m_pointer = null;
            }
        }
    }

    /// <summary>UI hit testing: screen-space canvases map one unit to one pixel.</summary>
    internal static class UIRaycast
    {
        internal static Vector2 ScreenCenter(RectTransform rt)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            var c = (corners[0] + corners[2]) * 0.5f;
            var canvas = rt.GetComponentInParent<Canvas>();
            if (canvas != null && canvas.rootCanvas.renderMode == RenderMode.WorldSpace && Camera.main != null) return Camera.main.WorldToScreenPoint(c);
            return c;
        }
        static bool Contains(RectTransform rt, Vector2 p)
        {
            var canvas = rt.GetComponentInParent<Canvas>();
            if (canvas != null && canvas.rootCanvas.renderMode == RenderMode.WorldSpace)
            {
                // World-space canvases are hit-tested through Camera.main and filters get a null
                // camera, whereas Unity's graphic raycaster uses the canvas's event camera.
                var cam = Camera.main;
                if (cam == null) return false;
                var ray = cam.ScreenPointToRay(p);
                var plane = new Plane(rt.forward, rt.position);
                if (!plane.Raycast(ray, out float d)) return false;
                var local = rt.InverseTransformPoint(ray.GetPoint(d));
                return rt.rect.Contains(new Vector2(local.x, local.y));
            }
            var lp = rt.InverseTransformPoint(new Vector3(p.x, p.y, rt.position.z));
            return rt.rect.Contains(new Vector2(lp.x, lp.y));
        }
        static bool Blocked(Transform t)
        {
            for (var p = t; p != null; p = p.parent)
                foreach (var g in p.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.blocksRaycasts) return true;
                    if (g.ignoreParentGroups) return false;
                }
            return false;
        }
        static bool Filtered(Transform t, Vector2 p)
        {
            for (var x = t; x != null; x = x.parent)
                foreach (var c in x.GetComponents<Component>())
                    if (c is ICanvasRaycastFilter f && (!(c is Behaviour b) || b.isActiveAndEnabled) && !f.IsRaycastLocationValid(p, null)) return true;
            return false;
        }
        internal static List<RaycastResult> At(Vector2 p)
        {
            var list = new List<(int order, int seq, GameObject go)>();
            int seq = 0;
            foreach (var root in Engine.Roots())
                foreach (var canvas in root.GetComponentsInChildren<Canvas>())
                {
                    if (!canvas.isRootCanvas) continue;
                    Walk(canvas.transform, canvas.sortingOrder, p, list, ref seq);
                }
            return list.OrderByDescending(x => x.order).ThenByDescending(x => x.seq)
                .Select(x => new RaycastResult { gameObject = x.go, screenPosition = p, sortingOrder = x.order }).ToList();
        }
        static void Walk(Transform t, int order, Vector2 p, List<(int, int, GameObject)> list, ref int seq)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var c = t.GetComponent<Canvas>();
            if (c != null && c.enabled && c.overrideSorting && !c.isRootCanvas) order = c.sortingOrder;
            var g = t.GetComponent<Graphic>();
            seq++;
            if (g != null && g.enabled && g.raycastTarget && t is RectTransform rt && Contains(rt, p) && !Blocked(t) && !Filtered(t, p))
                list.Add((order, seq, t.gameObject));
            foreach (Transform child in t) Walk(child, order, p, list, ref seq);
        }
    }
}

namespace UnityEngine
{
    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
}
