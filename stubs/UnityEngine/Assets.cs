// Stand-in for Unity's asset types and Resources: assets are read from src/Resources (layouts, text, blank art placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text
        {
            get
            {
                var s = Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type t)
        {
            var so = (ScriptableObject)Activator.CreateInstance(t, true);
            Engine.Send(so, "Awake");
            return so;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
        /// <summary>
        /// These are fixed in this stub for every clip; Unity reports the clip's real sample count,
        /// channels and frequency.
        /// </summary>
        public int samples { get { return 44100; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public static Font CreateDynamicFontFromOSFont(string name, int size) { return new Font(name); }
    }
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        /// <summary>Shaders are not rendered; Find gives a named handle so materials keep their shader's name.</summary>
        public static Shader Find(string name)
        {
            if (!s_shaders.TryGetValue(name, out var s)) s_shaders[name] = s = new Shader { name = name };
            return s;
        }
        /// <summary>
        /// Ids come from string.GetHashCode, so they can differ from Unity's ids for the same name,
        /// and on .NET Core they vary between runs.
        /// </summary>
        public static int PropertyToID(string name) { return name.GetHashCode(); }
        /// <summary>
        /// Always true in this stub; Unity reports whether the shader runs on the current hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14, ETC_RGB4 = 34, ASTC_RGB_4x4 = 48 }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(1f / Math.Max(1, width), 1f / Math.Max(1, height)); } }
    }

    public class Texture2D : Texture
    {
        internal Color32[] m_pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = Math.Max(1, width); m_height = Math.Max(1, height); format = textureFormat;
            m_pixels = new Color32[m_width * m_height];
            var blank = new Color32(205, 205, 205, 205);
            for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = blank;
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels32(Enumerable.Repeat(new Color32(255, 255, 255, 255), 16).ToArray()); return t; } }
        public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels32(Enumerable.Repeat(new Color32(0, 0, 0, 255), 16).ToArray()); return t; } }
        /// <summary>
        /// Always 1, even when a mip chain is requested; Unity counts the texture's mip levels.
        /// </summary>
        public int mipmapCount { get { return 1; } }
        /// <summary>
        /// Always true, even after Apply with makeNoLongerReadable; Unity reports whether CPU-side
        /// pixel access is allowed.
        /// </summary>
        public bool isReadable { get { return true; } }
        public Color GetPixel(int x, int y) { return m_pixels[Clamp(y, m_height) * m_width + Clamp(x, m_width)]; }
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_width), (int)(v * m_height)); }
        static int Clamp(int v, int n) { return v < 0 ? 0 : v >= n ? n - 1 : v; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = c; }
        public Color[] GetPixels() { return m_pixels.Select(p => (Color)p).ToArray(); }
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            var r = new Color[w * h];
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
            return r;
        }
        public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < m_pixels.Length; i++) m_pixels[i] = colors[i]; }
        public void SetPixels(int x, int y, int w, int h, Color[] colors)
        {
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]);
        }
        public void SetPixels32(Color32[] colors) { for (int i = 0; i < colors.Length && i < m_pixels.Length; i++) m_pixels[i] = colors[i]; }
        /// <summary>
        /// Nothing to upload here, because pixels live only in m_pixels; Unity copies the changes
        /// to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { m_width = w; m_height = h; m_pixels = new Color32[w * h]; return true; }
        public bool Resize(int w, int h, TextureFormat f, bool mip) { format = f; return Resize(w, h); }
        internal void SetSize(int w, int h, Color32[] pixels) { m_width = w; m_height = h; m_pixels = pixels; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExt = { ".txt", ".json", ".xml", ".bytes", ".csv", ".lua", ".html", ".htm", ".yaml" };
        static readonly string[] s_imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        static readonly string[] s_audioExt = { ".wav", ".mp3", ".ogg", ".aif" };

        internal static string Root { get { return Path.Combine(Application.ProjectRoot, "src", "Resources"); } }

        /// <summary>The file under src/Resources that a resource path names (any extension), or null.</summary>
        internal static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            if (File.Exists(full) && Path.HasExtension(file) && !s_textExt.Contains(Path.GetExtension(file))) return full;
            foreach (var f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == file) return f;
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            if (s_cache.TryGetValue(key, out var cached) && cached) return cached;
            string file = FindFile(path);
            if (file == null) return null;
            Object o = LoadFile(file, systemTypeInstance);
            if (o == null) return null;
            o.name = Path.GetFileNameWithoutExtension(file);
            s_cache[key] = o;
            return o;
        }
        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
                return typeof(GameObject).IsAssignableFrom(type) || type == typeof(Object) ? Layout.LoadPrefab(file)
                    : typeof(Component).IsAssignableFrom(type) ? Layout.LoadPrefab(file).GetComponent(type) : null;
            if (ext == ".asset")
                return typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) ? Layout.LoadAsset(file, type) : null;
            if (s_imageExt.Contains(ext))
            {
                var tex = LoadTexture(file);
                if (type == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                return type.IsAssignableFrom(typeof(Texture2D)) ? tex : null;
            }
            if (s_audioExt.Contains(ext)) return type.IsAssignableFrom(typeof(AudioClip)) ? new AudioClip() : null;
            if (ext == ".mat") return type.IsAssignableFrom(typeof(Material)) ? new Material(Shader.Find(File.ReadAllText(file).Trim())) : null;
            if (ext == ".shader") return type.IsAssignableFrom(typeof(Shader)) ? Shader.Find(File.ReadAllText(file).Trim()) : null;
            if (ext == ".ttf" || ext == ".otf" || ext == ".fontsettings") return type.IsAssignableFrom(typeof(Font)) ? new Font() : null;
            if (ext == ".obj") return type.IsAssignableFrom(typeof(Mesh)) ? MeshFile.Load(file) : null;
            if (ext == ".anim") return type.IsAssignableFrom(typeof(AnimationClip)) ? new AnimationClip() : null;
            if (ext == ".spriteatlas") return U2D.SpriteAtlas.Load(file, type);
            return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllBytes(file)) : null;
        }

        /// <summary>Art is a blank placeholder: an empty file gives a blank 2x2 texture; a real image keeps its size.</summary>
        internal static Texture2D LoadTexture(string file)
        {
            var bytes = File.ReadAllBytes(file);
            var tex = new Texture2D(2, 2);
            if (bytes.Length > 0) tex.LoadImage(bytes);
            return tex;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) { var one = Load(path, type); return one != null ? new[] { one } : new Object[0]; }
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), type)).Where(o => o != null).ToArray();
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded synchronously and the request is complete on return; Unity loads
            // in the background.
            var r = new ResourceRequest { m_asset = Load(path, type) };
            r.Complete();
            return r;
        }
        /// <summary>
        /// Does nothing, and the object stays in the Load cache; Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object o) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) { return LoadImage(tex, data, false); }
        /// <summary>Decodes PNG data into the texture's pixels (see Png.cs).</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (!Png.TryDecode(data, out int w, out int h, out var px)) return false;
            tex.SetSize(w, h, px);
            return true;
        }
        public static byte[] EncodeToPNG(this Texture2D tex) { return Png.Encode(tex.width, tex.height, tex.m_pixels); }
        /// <summary>
        /// Returns PNG data, not JPEG, and the quality argument is ignored; Unity encodes a JPEG.
        /// </summary>
        public static byte[] EncodeToJPG(this Texture2D tex) { return Png.Encode(tex.width, tex.height, tex.m_pixels); }
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) { return EncodeToPNG(tex); }
    }
}
