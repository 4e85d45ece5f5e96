// Stand-in for the Unity engine (immediate-mode GUI: GUI, GUISkin, GUIStyle; every draw is recorded into Engine.Drawn) - not the real engine.
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public class Font : Object { }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState hover { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public GUIStyleState focused { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public Font font { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; alignment = other.alignment; fontSize = other.fontSize; fontStyle = other.fontStyle; font = other.font;
            wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            hover = new GUIStyleState { textColor = other.hover.textColor, background = other.hover.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
            focused = new GUIStyleState { textColor = other.focused.textColor, background = other.focused.background };
        }
        public static GUIStyle none => new GUIStyle();
    }

    public class GUISkin : Object
    {
        public Font font { get; set; }
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
        public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
        public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
    }

    public class GUIContent
    {
        public string text { get; set; }
        public Texture image { get; set; }
        public string tooltip { get; set; }
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public static GUIContent none => new GUIContent("");
    }

    /// <summary>Draws nothing: each call appends an Engine.GuiItem (Rect as passed, GUI.matrix and GUI.skin at the call) to Engine.Drawn.</summary>
    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin currentSkin = defaultSkin;
        public static GUISkin skin { get => currentSkin; set => currentSkin = value ?? defaultSkin; }
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static bool changed { get; set; }

        /// <summary>Like the engine, each OnGUI call starts with the default skin, identity matrix and white colour.</summary>
        internal static void ResetForCall()
        {
            skin = defaultSkin;
            matrix = Matrix4x4.identity;
            color = Color.white;
            backgroundColor = Color.white;
            contentColor = Color.white;
            enabled = true;
        }

        static Engine.GuiItem Record(string kind, Rect r, string text, Texture tex, Rect texCoords)
        {
            var item = new Engine.GuiItem { Kind = kind, Rect = r, Matrix = matrix, Text = text, Skin = skin, Texture = tex, TexCoords = texCoords };
            Engine.Drawn.Add(item);
            return item;
        }

        public static void Label(Rect position, string text) => Record("Label", position, text, null, default);
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text, null, default);
        public static void Label(Rect position, Texture image) => Record("Texture", position, null, image, new Rect(0, 0, 1, 1));
        public static void Label(Rect position, GUIContent content) => Record("Label", position, content.text, content.image, default);
        public static void Label(Rect position, GUIContent content, GUIStyle style) => Label(position, content);
        public static void Box(Rect position, string text) => Record("Box", position, text, null, default);
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);

        public static void DrawTexture(Rect position, Texture image) => Record("Texture", position, null, image, new Rect(0, 0, 1, 1));
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => DrawTexture(position, image);
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) => Record("Texture", position, null, image, texCoords);
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) => Record("Texture", position, null, image, texCoords);

        /// <summary>Returns Engine.TypedText when the host set it (then clears it), else the text unchanged.</summary>
        public static string TextArea(Rect position, string text, int maxLength) => Edit("TextArea", position, text, maxLength);
        public static string TextArea(Rect position, string text) => Edit("TextArea", position, text, -1);
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => Edit("TextArea", position, text, maxLength);
        public static string TextField(Rect position, string text) => Edit("TextField", position, text, -1);
        public static string TextField(Rect position, string text, int maxLength) => Edit("TextField", position, text, maxLength);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Edit("TextField", position, text, maxLength);
        static string Edit(string kind, Rect position, string text, int maxLength)
        {
            if (Engine.TypedText != null)
            {
                text = Engine.TypedText;
                Engine.TypedText = null;
                if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
                changed = true;
            }
            Record(kind, position, text, null, default);
            return text;
        }

        /// <summary>Never clicked (the game's buttons are scene objects).</summary>
        public static bool Button(Rect position, string text) { Record("Button", position, text, null, default); return false; }
        public static bool Button(Rect position, string text, GUIStyle style) => Button(position, text);
        public static bool Button(Rect position, Texture image) { Record("Button", position, null, image, default); return false; }
        public static bool Toggle(Rect position, bool value, string text) { Record("Toggle", position, text, null, default); return value; }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
        public static void FocusControl(string name) { }
        public static void SetNextControlName(string name) { }
    }
}
