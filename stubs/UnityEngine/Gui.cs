// Stand-in for the Unity engine (immediate-mode GUI: GUI, GUISkin, GUIStyle; every draw is recorded into Engine.Drawn) - not the real engine.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2 }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    /// <summary>Draws nothing: each call appends an Engine.GuiItem (Rect as passed, GUI.matrix and GUI.skin at the call) to Engine.Drawn.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; set; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Like the engine, each OnGUI call starts with the identity matrix.</summary>
        internal static void ResetForCall()
        {
            matrix = Matrix4x4.identity;
        }

        static void Record(string kind, Rect r, string text) =>
            Engine.Drawn.Add(new Engine.GuiItem { Kind = kind, Rect = r, Matrix = matrix, Skin = skin, Text = text });

        public static void Label(Rect position, string text) => Record("Label", position, text);

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) => Record("Texture", position, null);

        /// <summary>Returns Engine.TypedText when the host set it (then clears it), else the text unchanged.</summary>
        public static string TextArea(Rect position, string text, int maxLength) => Edit("TextArea", position, text, maxLength);
        static string Edit(string kind, Rect position, string text, int maxLength)
        {
            if (Engine.TypedText != null)
            {
                text = Engine.TypedText;
                Engine.TypedText = null;
                if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Record(kind, position, text);
            return text;
        }
    }
}
