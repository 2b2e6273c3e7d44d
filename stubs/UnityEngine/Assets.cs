// Stand-in for the Unity engine's assets and storage: PlayerPrefs kept in a file in the working folder,
// Resources.Load reading the Resources folder copied beside the program, and Texture2D pixels encoded and decoded
// by SixLabors.ImageSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The file that keeps the values between starts.</summary>
        public static string path = "playerprefs.json";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            // A stored value that parses as a number is read here, so SetString "7" and then
            // GetInt gives 7; Unity keeps each value's type and gives the default instead.
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
        public GUIStyle textField = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        public GUISettings settings = new GUISettings();

        public GUIStyle GetStyle(string styleName)
        {
            switch (styleName.ToLowerInvariant())
            {
                case "button": return button;
                case "textfield": return textField;
                case "box": return box;
                // Any other name gives the label style here; Unity looks the name up among the
                // skin's styles.
                default: return label;
            }
        }
    }

    public class GUISettings
    {
        public Color cursorColor = Color.white;
    }

    public static class Resources
    {
        /// <summary>The Resources folder; by default the one copied beside the program.</summary>
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };

        static string Find(string path)
        {
            string full = Path.Combine(folder, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, null); }

        /// <summary>An image loads as a Texture2D, any other file as a TextAsset; null when nothing of that name
        /// (or of that type) is there, as in the engine.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string f = Find(path);
            if (f == null) return null;
            Object o;
            if (Array.IndexOf(imageExt, Path.GetExtension(f).ToLowerInvariant()) >= 0)
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(File.ReadAllBytes(f));
                o = t;
            }
            else
            {
                byte[] b = File.ReadAllBytes(f);
                o = new TextAsset { text = new System.Text.UTF8Encoding(false).GetString(b).TrimStart('\uFEFF'), bytes = b };
            }
            o.name = Path.GetFileNameWithoutExtension(f);
            // Only the first file of that name is tried, so a wrong type gives null even if
            // another file of that name would fit; Unity returns the one of the requested type.
            if (systemTypeInstance != null && !systemTypeInstance.IsInstanceOfType(o)) return null;
            return o;
        }
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        internal Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        /// <summary>
        /// Format and mipmap are ignored and every texture keeps four-channel pixels, unlike Unity,
        /// where an RGB24 texture holds no alpha.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != width * height) throw new ArgumentException("SetPixels32: wrong number of pixels");
            pixels = (Color32[])colors.Clone();
        }

        public void SetPixel(int x, int y, Color c)
        {
            pixels[y * width + x] = new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
        }

        /// <summary>
        /// Out-of-range coordinates throw or read another row here; Unity clamps or repeats them by
        /// the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            Color32 p = pixels[y * width + x];
            return new Color(p.r / 255f, p.g / 255f, p.b / 255f, p.a / 255f);
        }

        /// <summary>Reads the screen; there is no frame buffer here, so the area reads as opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
        }

        /// <summary>
        /// Pixels live only in this array, so pixel changes show at once and Apply does nothing;
        /// Unity's Apply copies them to the graphics card.
        /// </summary>
        public void Apply() { }

        // Unity's rows run bottom-up, an image file's top-down.
        Image<Rgba32> ToImage()
        {
            Image<Rgba32> img = new Image<Rgba32>(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[(height - 1 - y) * width + x];
                    img[x, y] = new Rgba32(p.r, p.g, p.b, p.a);
                }
            return img;
        }

        public byte[] EncodeToJPG(int quality)
        {
            using (Image<Rgba32> img = ToImage())
            using (MemoryStream ms = new MemoryStream())
            {
                img.SaveAsJpeg(ms, new SixLabors.ImageSharp.Formats.Jpeg.JpegEncoder { Quality = quality });
                return ms.ToArray();
            }
        }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        public byte[] EncodeToPNG()
        {
            using (Image<Rgba32> img = ToImage())
            using (MemoryStream ms = new MemoryStream())
            {
                img.SaveAsPng(ms);
                return ms.ToArray();
            }
        }

        /// <summary>Replaces size and pixels with a decoded PNG or JPEG; false when the bytes are no image.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                using (Image<Rgba32> img = Image.Load<Rgba32>(data))
                {
                    width = img.Width;
                    height = img.Height;
                    pixels = new Color32[width * height];
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                        {
                            Rgba32 p = img[x, y];
                            pixels[(height - 1 - y) * width + x] = new Color32(p.R, p.G, p.B, p.A);
                        }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
