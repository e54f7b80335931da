// Stand-in for the editor-only drawing (Gizmos) and the immediate-mode GUI (GUI.Label, GUIStyle): nothing is drawn; a label's text is kept for `screen`.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class GUIStyleState { public Color textColor { get; set; } }
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        internal static MonoBehaviour s_drawing;
        /// <summary>Keeps the text on the behaviour whose OnGUI draws it (shown as gui="...").</summary>
        public static void Label(Rect position, string text, GUIStyle style) { if (s_drawing != null) s_drawing.m_gui = text; }
    }
}
