// Stand-in for Unity's immediate-mode GUI and Gizmos (no Unity here: the host calls OnGUI once a frame and GUI keeps
// the labels drawn in it; OnDrawGizmos is never called and Gizmos draw nothing).
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The texts of the labels drawn in the last OnGUI pass.</summary>
        public static readonly System.Collections.Generic.List<string> Labels = new System.Collections.Generic.List<string>();
        internal static void BeginFrame() => Labels.Clear();
        public static void Label(Rect position, string text, GUIStyle style) => Labels.Add(text);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
