// Stand-in for UnityEngine.UI and the canvas types: state, events and what "screen" prints; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    /// <summary>A root screen-space canvas covers the screen: one unit is one pixel, scaled by its CanvasScaler.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100;
        public bool pixelPerfect;
        public bool overrideSorting;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public float referencePixelsPerUnit = 100;
        float m_scale = 1;
        public float scaleFactor { get { return m_scale; } set { m_scale = value; Fit(); } }
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas { get { var c = this; for (var p = transform.parent; p != null; p = p.parent) { var x = p.GetComponent<Canvas>(); if (x != null) c = x; } return c; } }
        /// <summary>
        /// An empty call in this stub. In Unity it runs the pending layout and graphic rebuilds;
        /// here every graphic rebuilds as soon as it is marked dirty.
        /// </summary>
        public static void ForceUpdateCanvases() { }
        internal override void EngineAwake() { Fit(); }
        internal override bool NeedsEngineUpdate { get { return true; } }
        internal override void EngineUpdate() { Fit(); }
        internal void Fit()
        {
            if (gameObject == null || !isRootCanvas || renderMode == RenderMode.WorldSpace || !(transform is RectTransform rt)) return;
            float s = m_scale <= 0 ? 1 : m_scale;
            rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
            rt.localScale = new Vector3(s, s, s);
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.anchoredPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
            rt.localRotation = Quaternion.identity;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
        internal override string Describe() { return alpha < 1 ? "alpha=" + alpha.ToString("0.##", CultureInfo.InvariantCulture) : null; }
    }

    public class CanvasRenderer : Component
    {
        /// <summary>
        /// The alpha is ignored and GetAlpha always gives 1. Unity stores a per-renderer alpha that
        /// GetAlpha returns.
        /// </summary>
        public void SetAlpha(float a) { }
        public float GetAlpha() { return 1; }
        public void SetColor(Color c) { }
        public bool cull { get; set; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam == null) return true;
            var ray = cam.ScreenPointToRay(screenPoint);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            if (!plane.Raycast(ray, out float d)) return false;
            worldPoint = ray.GetPoint(d);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var lp) && rect.rect.Contains(lp);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint); }
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0, uv1, uv2, uv3;
        public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) }; } }
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_verts = new List<UIVertex>();
        readonly List<int> m_indices = new List<int>();
        public int currentVertCount { get { return m_verts.Count; } }
        public int currentIndexCount { get { return m_indices.Count; } }
        public void Clear() { m_verts.Clear(); m_indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { m_verts[i] = vertex; }
        public void AddVert(UIVertex v) { m_verts.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { m_verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back }); }
        public void AddTriangle(int a, int b, int c) { m_indices.Add(a); m_indices.Add(b); m_indices.Add(c); }
        public void AddUIVertexQuad(UIVertex[] quad) { int s = m_verts.Count; m_verts.AddRange(quad); AddTriangle(s, s + 1, s + 2); AddTriangle(s + 2, s + 3, s); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_indices.Select(i => m_verts[i])); }
        public void FillMesh(Mesh mesh) { mesh.vertices = m_verts.Select(v => v.position).ToArray(); mesh.triangles = m_indices.ToArray(); }
        public void Dispose() { }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
    public interface ILayoutElement { float preferredWidth { get; } float preferredHeight { get; } }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic m_graphic;
        protected Graphic graphic { get { return m_graphic ?? (m_graphic = GetComponent<Graphic>()); } }
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual void ModifyMesh(Mesh mesh) { }
    }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        public bool useGraphicAlpha = true;
        /// <summary>
        /// An empty body: no shadow vertices are added, for Outline too. Unity's Shadow adds an
        /// offset, tinted copy of the vertices, and Outline adds four.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }
    public class Outline : Shadow { }

    /// <summary>
    /// A UI element that shows something. Its mesh is one quad per character (Text) or one quad (others), built when it
    /// changes, with the mesh effects on its object applied - so an effect's colours can be read back.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] protected Material m_Material;
        public bool raycastTarget = true;
        internal readonly VertexHelper m_mesh = new VertexHelper();
        public static Material defaultGraphicMaterial { get; } = new Material(Shader.Find("UI/Default"));
        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public virtual Material material { get { return m_Material ?? defaultGraphicMaterial; } set { m_Material = value; } }
        public virtual Material materialForRendering { get { return material; } }
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public int depth { get { return transform.GetSiblingIndex(); } }
        public virtual void SetAllDirty() { SetVerticesDirty(); }
        /// <summary>
        /// Rebuilds the mesh at once, in the caller's call. Unity only marks the graphic and
        /// rebuilds it at the next canvas update.
        /// </summary>
        public virtual void SetVerticesDirty() { Rebuild(); }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Writes the stored colour's alpha at once and ignores duration and ignoreTimeScale. Unity
        /// tweens the CanvasRenderer colour over time and leaves color as it was.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = m_Color; c.a = alpha; m_Color = c; }
        /// <summary>
        /// Replaces the stored colour with the target at once and ignores duration and useAlpha.
        /// Unity tweens the CanvasRenderer colour instead and leaves color as it was.
        /// </summary>
        public virtual void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { m_Color = target; }
        /// <summary>
        /// Always reports a hit. Unity's version also asks raycast filters on the object and its
        /// parents, and the canvas groups above it.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return true; }
        public void VertexMesh(VertexHelper vh) { vh.Clear(); OnPopulateMesh(vh); }
        protected virtual void OnPopulateMesh(VertexHelper vh) { Quad(vh, rectTransform != null ? rectTransform.rect : new Rect()); }
        internal void Quad(VertexHelper vh, Rect r)
        {
            int s = vh.currentVertCount;
            vh.AddVert(new Vector3(r.xMin, r.yMin), m_Color, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), m_Color, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), m_Color, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), m_Color, new Vector2(1, 0));
            vh.AddTriangle(s, s + 1, s + 2); vh.AddTriangle(s + 2, s + 3, s);
        }
        /// <summary>Rebuilds the mesh and lets the object's mesh effects modify it.</summary>
        public void Rebuild()
        {
            if (gameObject == null) return;
            VertexMesh(m_mesh);
            foreach (var c in GetComponents<Component>())
                if (c is IMeshModifier m && (!(c is Behaviour b) || b.enabled))
                    try { m.ModifyMesh(m_mesh); } catch (Exception e) { Debug.LogException(e); }
        }
        internal override void EngineAwake() { Rebuild(); }
    }
    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
        public bool isMaskingGraphic { get; set; }
    }

    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin360 { Bottom, Right, Top, Left }
        [SerializeField] Sprite m_Sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public int fillOrigin;
        public bool fillClockwise = true;
        public bool fillCenter = true;
        public bool preserveAspect;
        float m_FillAmount = 1;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetVerticesDirty(); } }
        public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }
        public float preferredWidth { get { return m_Sprite != null ? m_Sprite.rect.width : 0; } }
        public float preferredHeight { get { return m_Sprite != null ? m_Sprite.rect.height : 0; } }
        public override void SetNativeSize() { if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
        internal override string Describe()
        {
            string s = "img=" + (m_Sprite != null ? m_Sprite.name : "none");
            if (type == Type.Filled) s += " fill=" + m_FillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            return s;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
        public Texture texture { get { return m_Texture; } set { m_Texture = value; SetVerticesDirty(); } }
        public override Texture mainTexture { get { return m_Texture; } }
        public override void SetNativeSize() { if (m_Texture != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height); }
        internal override string Describe() { return "raw=" + (m_Texture != null ? (m_Texture.name.Length > 0 ? m_Texture.name : m_Texture.GetType().Name) : "none"); }
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] string m_Text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float lineSpacing = 1;
        public bool alignByGeometry;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }
        /// <summary>Half the font size per character, the font size per line.</summary>
        public float preferredWidth { get { return (m_Text ?? "").Split('\n').Max(l => l.Length) * fontSize * 0.5f; } }
        public float preferredHeight { get { return (m_Text ?? "").Split('\n').Length * fontSize * lineSpacing; } }
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            float w = fontSize * 0.5f, x = 0, y = 0;
            foreach (var ch in m_Text ?? "")
            {
                if (ch == '\n') { x = 0; y -= fontSize * lineSpacing; continue; }
                if (ch != ' ') Quad(vh, new Rect(x, y, w, fontSize));
                x += w;
            }
        }
        internal override string Describe() { return "text=\"" + (m_Text ?? "").Replace("\n", "\\n") + "\""; }
    }

    public enum Transition { None, ColorTint, SpriteSwap, Animation }
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f }; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;
        public Graphic targetGraphic;
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        /// <summary>Interactable, and every CanvasGroup above allows interaction.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var p = transform; p != null; p = p.parent)
                foreach (var g in p.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { if (IsInteractable()) EventSystem.current?.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        /// <summary>
        /// Enter, exit and up do nothing in this stub, and transition and colors are never applied
        /// to targetGraphic, unlike Unity, which tints or swaps the target graphic.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
        internal string State { get { return IsInteractable() ? "" : " (off)"; } }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
        public virtual void OnSubmit(BaseEventData eventData) { OnPointerClick(null); }
        internal override string Describe() { return "[button" + State + "]"; }
    }

    public class Slider : Selectable, IDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
        public Direction direction;
        public RectTransform fillRect, handleRect;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }
        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
        public void SetValueWithoutNotify(float v) { Set(v, false); }
        void Set(float v, bool notify)
        {
            float c = Mathf.Clamp(v, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
            if (wholeNumbers) c = Mathf.Round(c);
            if (c == m_Value) return;
            m_Value = c;
            if (notify) m_OnValueChanged.Invoke(c);
        }
        /// <summary>
        /// Dragging leaves the value unchanged here, and fillRect and handleRect are never moved.
        /// Unity sets the value from the pointer's place along the slider.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        internal override string Describe() { return "slider=" + value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + maxValue.ToString("0.##", CultureInfo.InvariantCulture) + State; }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public int characterLimit;
        public ContentType contentType;
        public LineType lineType;
        public Graphic placeholder;
        public Text textComponent;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        public bool isFocused { get; private set; }
        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) ActivateInputField(); }
        /// <summary>What typing on the keyboard does: the new text, then the end of the edit.</summary>
        internal void TypeText(string t)
        {
            if (!IsInteractable()) return;
            ActivateInputField();
            text = t;
            isFocused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
        internal override string Describe() { return "input=\"" + m_Text + "\"" + State; }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true, vertical = true, inertia = true;
        public MovementType movementType = MovementType.Elastic;
        public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1;
        public Vector2 velocity;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        RectTransform View { get { return viewport != null ? viewport : transform as RectTransform; } }
        /// <summary>Where the content sits in the space it can scroll through, 0..1 on each axis (content larger than the view).</summary>
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
        public float horizontalNormalizedPosition { get { return Get(0); } set { Set(0, value); } }
        public float verticalNormalizedPosition { get { return Get(1); } set { Set(1, value); } }
        float Get(int axis)
        {
            if (content == null) return 0;
            float free = content.rect.size[axis] - View.rect.size[axis];
            if (free <= 0) return 0;
            float offset = -content.anchoredPosition[axis];
            return axis == 0 ? offset / free : 1 - (-offset / free);
        }
        void Set(int axis, float v)
        {
            if (content == null) return;
            float free = Math.Max(0, content.rect.size[axis] - View.rect.size[axis]);
            var p = content.anchoredPosition;
            p[axis] = axis == 0 ? -v * free : (1 - v) * free;
            content.anchoredPosition = p;
            m_OnValueChanged.Invoke(normalizedPosition);
        }
        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            var d = eventData.delta;
            // Content moves by the raw pointer delta, with movementType, elasticity, inertia and
            // velocity all ignored. Unity clamps or springs the content back to the viewport's
            // bounds.
            content.anchoredPosition += new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
            m_OnValueChanged.Invoke(normalizedPosition);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// An empty body: the scroll wheel moves nothing here. Unity moves the content by the
        /// scroll delta times scrollSensitivity.
        /// </summary>
        public virtual void OnScroll(PointerEventData eventData) { }
    }

    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }
    public class GraphicRaycaster : BaseRaycaster
    {
        public bool ignoreReversedGraphics = true;
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c != null && c.renderMode != RenderMode.ScreenSpaceOverlay ? c.worldCamera : null; } }
        public override void Raycast(PointerEventData eventData, List<RaycastResult> results) { results.AddRange(UIRaycast.At(eventData.position)); }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
        public float scaleFactor = 1;
        public float referencePixelsPerUnit = 100;
        /// <summary>Gives the canvas the scale Unity's scaler works out from the screen and the reference size.</summary>
        void Update()
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null) return;
            float s = scaleFactor;
            // Only the ScaleWithScreenSize mode is worked out. ConstantPhysicalSize uses
            // scaleFactor as it stands, while Unity derives that mode's scale from the screen's
            // DPI.
            if (uiScaleMode == ScaleMode.ScaleWithScreenSize && referenceResolution.x > 0 && referenceResolution.y > 0)
            {
                float lw = Mathf.Log(Screen.width / referenceResolution.x, 2), lh = Mathf.Log(Screen.height / referenceResolution.y, 2);
                s = screenMatchMode == ScreenMatchMode.Expand ? Math.Min(Screen.width / referenceResolution.x, Screen.height / referenceResolution.y)
                  : screenMatchMode == ScreenMatchMode.Shrink ? Math.Max(Screen.width / referenceResolution.x, Screen.height / referenceResolution.y)
                  : Mathf.Pow(2, Mathf.Lerp(lw, lh, matchWidthOrHeight));
            }
            if (canvas.scaleFactor != s) canvas.scaleFactor = s;
        }
    }

    public static class LayoutUtility
    {
        public static float GetPreferredWidth(RectTransform rect) { return rect.GetComponents<ILayoutElement>().Select(e => e.preferredWidth).DefaultIfEmpty(0).Max(); }
        public static float GetPreferredHeight(RectTransform rect) { return rect.GetComponents<ILayoutElement>().Select(e => e.preferredHeight).DefaultIfEmpty(0).Max(); }
    }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both calls do nothing. Unity runs or queues the layout controllers under the rect.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>A sprite atlas: a ".spriteatlas" text file under Resources listing its sprite names, one a line (blank art).</summary>
    public class SpriteAtlas : Object
    {
        internal readonly Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();
        public int spriteCount { get { return m_sprites.Count; } }
        public Sprite GetSprite(string name)
        {
            if (!m_sprites.TryGetValue(name, out var s)) return null;
            return Object.Instantiate(s);
        }
        public int GetSprites(Sprite[] sprites) { var a = m_sprites.Values.ToArray(); Array.Copy(a, sprites, Math.Min(a.Length, sprites.Length)); return a.Length; }
        internal static Object Load(string file, Type type)
        {
            if (!type.IsAssignableFrom(typeof(SpriteAtlas))) return null;
            var atlas = new SpriteAtlas();
            foreach (var line in System.IO.File.ReadAllLines(file))
            {
                var n = line.Trim();
                if (n.Length == 0 || n.StartsWith("#")) continue;
                var tex = new Texture2D(2, 2) { name = n };
                atlas.m_sprites[n] = Sprite.Create(tex, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                atlas.m_sprites[n].name = n;
            }
            return atlas;
        }
    }
}
