// Stands in for the engine's immediate-mode GUI as far as OnGUI code calls it: GUI, GUIStyle, GUIUtility. Nothing is drawn.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;

        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }

        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUIUtility
    {
        // The clipboard of this process.
        public static string systemCopyBuffer { get; set; } = "";
    }
}
