// Stand-in for the Unity engine's immediate-mode GUI (no renderer here): each call records what it draws, in
// canvas units after GUI.matrix, groups and scroll views, into the pass's screen list; a queued tap presses the
// first button drawn under it or focuses the text field under it, and queued typing fills the focused field.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records controls instead of rendering them. BeginCall resets the skin, colours, matrix and
    /// group stack before each pass, and each button or field call advances one shared ordinal
    /// through Hit. A tap reaches a control only by matching both ordinal and canvas rect, so the
    /// probe pass and the acting pass must draw the same controls in the same order.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { MouseDown, MouseUp, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used, Ignore }

    public class GUIContent
    {
        public string text = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment = TextAnchor.UpperLeft;

        public GUIStyle() { }
        /// <summary>
        /// Unity copies every property of the style; this copy keeps only fontSize and alignment.
        /// </summary>
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; alignment = other.alignment; }

        /// <summary>The size of one line of text: half the font size per Latin character, a full one per wide one.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            // Unity measures with the style's font, but here the size is estimated: with fontSize
            // 0 the size is 14, so "ab" gives width 7 + 7 + 4 = 18 and height 14 × 1.2 + 4 = 20.8.
            float size = fontSize > 0 ? fontSize : 14, w = 0;
            foreach (char c in content.text ?? "") w += c < 0x1100 ? size * 0.5f : size;
            return new Vector2(w + 4, size * 1.2f + 4);
        }
    }

    /// <summary>The event of the current GUI pass: a tap shows as MouseUp, otherwise Repaint.</summary>
    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
        public void Use() { type = EventType.Used; }
    }

    /// <summary>One thing drawn by a GUI pass, in canvas units.</summary>
    public class GUIItem
    {
        public string kind;
        public Rect rect;
        public string text;
        public override string ToString() { return kind + " [" + rect.x + "," + rect.y + "," + rect.width + "," + rect.height + "] " + text; }
    }

    public static class GUILayoutUtility
    {
        /// <summary>
        /// Unity's layout places the rect after the controls before it; here it always starts at
        /// 0,0.
        /// </summary>
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
    }

    public static class GUI
    {
        internal static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin skin0 = defaultSkin;
        public static GUISkin skin { get { return skin0; } set { skin0 = value ?? defaultSkin; } }
        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static bool enabled = true;

        // Offsets and clips of the open groups and scroll views, in canvas units.
        struct Frame { public Vector2 offset; public Rect clip; }
        static readonly Stack<Frame> frames = new Stack<Frame>();
        static Vector2 offset;
        static Rect clip;

        internal static List<GUIItem> drawn = new List<GUIItem>();
        // The pending tap (canvas units). A frame with a tap runs a probe pass first, which finds the topmost
        // (last drawn) control under it; the next pass then hands the tap to that control alone.
        internal static Vector2? tap;
        internal static bool tapUsed;
        internal static bool probe;
        internal static int ordinal;
        internal static readonly List<(int ordinal, Rect rect)> hits = new List<(int, Rect)>();
        internal static (int ordinal, Rect rect)? target;
        internal static string typed;
        internal static float scrollBy;
        internal static Vector2? scrollAt;
        internal static Rect? focus;

        internal static void BeginCall()
        {
            skin0 = defaultSkin;
            color = Color.white;
            contentColor = Color.white;
            matrix = Matrix4x4.identity;
            frames.Clear();
            offset = Vector2.zero;
            // Only what lies on the screen is seen and can be tapped.
            clip = new Rect(0, 0, Screen.width, Screen.height);
            // A tap arrives as a lone MouseUp, without the MouseDown that Unity sends first, so
            // code waiting for MouseDown never sees it.
            Event.current.type = tap.HasValue && !probe && !tapUsed ? EventType.MouseUp : EventType.Repaint;
            Event.current.mousePosition = tap.HasValue ? Local(tap.Value) : Vector2.zero;
        }

        static Rect ToCanvas(Rect r)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + offset.x, r.y + offset.y, 0));
            Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + offset.x + r.width, r.y + offset.y + r.height, 0));
            return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
        }

        static Vector2 Local(Vector2 p)
        {
            Vector2 q = matrix.InverseMultiplyPoint2D(p);
            return new Vector2(q.x - offset.x, q.y - offset.y);
        }

        static bool Visible(Rect c)
        {
            return c.x < clip.x + clip.width && c.x + c.width > clip.x && c.y < clip.y + clip.height && c.y + c.height > clip.y;
        }

        static Rect Record(string kind, Rect r, string text)
        {
            Rect c = ToCanvas(r);
            if (Visible(c)) drawn.Add(new GUIItem { kind = kind, rect = c, text = text ?? "" });
            return c;
        }

        static bool Hit(Rect c)
        {
            ordinal++;
            if (!tap.HasValue || tapUsed || !enabled || !c.Contains(tap.Value) || !clip.Contains(tap.Value)) return false;
            if (probe)
            {
                hits.Add((ordinal, c));
                return false;
            }
            return target.HasValue && target.Value.rect == c && target.Value.ordinal == ordinal;
        }

        public static void Label(Rect position, string text) { Record("label", position, text); }
        /// <summary>
        /// The style is ignored here and on every other call that takes one, while Unity draws with
        /// it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text); }
        public static void Label(Rect position, GUIContent content) { Record("label", position, content.text); }
        public static void Label(Rect position, Texture image) { DrawTexture(position, image); }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image != null) Record("texture", position, image.name);
        }

        /// <summary>
        /// The scale mode is ignored, while Unity fits the texture into the rect by it.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
        public static bool Button(Rect position, Texture image) { return Button(position, new GUIContent(image), skin.button); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
        public static bool Button(Rect position, GUIContent content) { return Button(position, content, skin.button); }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            string text = content.text;
            if (text.Length == 0 && content.image != null) text = "<" + content.image.name + ">";
            Rect c = Record("button", position, text);
            if (!Hit(c)) return false;
            tapUsed = true;
            Event.current.Use();
            focus = null;
            return true;
        }

        public static string TextField(Rect position, string text) { return Field("field", position, text, -1); }
        public static string TextField(Rect position, string text, int maxLength) { return Field("field", position, text, maxLength); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field("field", position, text, maxLength); }
        /// <summary>
        /// The mask character is ignored: the text shows as asterisks, while Unity masks with
        /// maskChar.
        /// </summary>
        public static string PasswordField(Rect position, string password, char maskChar) { return Field("password", position, password, -1); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength)
        {
            return Field("password", position, password, maxLength);
        }

        static string Field(string kind, Rect position, string text, int maxLength)
        {
            text = text ?? "";
            Rect c = ToCanvas(position);
            if (Hit(c))
            {
                tapUsed = true;
                Event.current.Use();
                focus = c;
            }
            if (typed != null && focus.HasValue && focus.Value == c)
            {
                // Unity edits the text key by key at the cursor; here the queued text replaces it
                // whole, cut to maxLength, so "abcdef" with maxLength 4 gives "abcd".
                text = maxLength >= 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
                typed = null;
            }
            string shown = kind == "password" ? new string('*', text.Length) : text;
            if (Visible(c)) drawn.Add(new GUIItem { kind = kind, rect = c, text = shown });
            return text;
        }

        public static void BeginGroup(Rect position)
        {
            frames.Push(new Frame { offset = offset, clip = clip });
            Rect c = ToCanvas(position);
            clip = Intersect(clip, c);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
            Event.current.mousePosition = tap.HasValue ? Local(tap.Value) : Vector2.zero;
        }

        public static void EndGroup()
        {
            if (frames.Count == 0) return;
            Frame f = frames.Pop();
            offset = f.offset;
            clip = f.clip;
            Event.current.mousePosition = tap.HasValue ? Local(tap.Value) : Vector2.zero;
        }

        /// <summary>A queued scroll moves the view under the tap point (or the first view drawn) within its content.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Rect c = ToCanvas(position);
            if (scrollBy != 0 && (!scrollAt.HasValue || c.Contains(scrollAt.Value)))
            {
                scrollPosition.y += scrollBy;
                scrollBy = 0;
            }
            float maxy = Math.Max(0, viewRect.height - position.height);
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, maxy);
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
            frames.Push(new Frame { offset = offset, clip = clip });
            clip = Intersect(clip, c);
            offset = new Vector2(offset.x + position.x - scrollPosition.x - viewRect.x, offset.y + position.y - scrollPosition.y - viewRect.y);
            Event.current.mousePosition = tap.HasValue ? Local(tap.Value) : Vector2.zero;
            return scrollPosition;
        }

        public static void EndScrollView() { EndGroup(); }

        static Rect Intersect(Rect a, Rect b)
        {
            float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
            float x2 = Math.Min(a.x + a.width, b.x + b.width), y2 = Math.Min(a.y + a.height, b.y + b.height);
            return new Rect(x, y, Math.Max(0, x2 - x), Math.Max(0, y2 - y));
        }

        /// <summary>Records a line from a to b (in GUI space) as part of the pass.</summary>
        public static void Line(Vector2 a, Vector2 b)
        {
            drawn.Add(new GUIItem { kind = "line", rect = ToCanvas(new Rect(a.x, a.y, b.x - a.x, b.y - a.y)), text = "" });
        }
    }
}
