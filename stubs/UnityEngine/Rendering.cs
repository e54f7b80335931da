// Stand-in for renderers, meshes, materials and render textures: they keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
    public enum BlendMode { Zero, One, DstColor, SrcColor, OneMinusDstColor, SrcAlpha, OneMinusSrcColor, DstAlpha, OneMinusDstAlpha, SrcAlphaSaturate, OneMinusSrcAlpha }
}

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public string[] shaderKeywords { get; set; } = new string[0];
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            // Shader keywords are not carried over, so the copy starts with none; Unity's copy
            // constructor copies them as well.
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
        }
        T Get<T>(string n, T def) { return m_props.TryGetValue(n, out var v) && v is T t ? t : def; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        /// <summary>
        /// Always true here, whatever the shader; in Unity, HasProperty is false for a property
        /// that the material's shader does not declare.
        /// </summary>
        public bool HasProperty(string n) { return true; }
        public bool HasProperty(int id) { return true; }
        public void SetColor(string n, Color c) { m_props[n] = c; }
        /// <summary>
        /// Values set by id are stored under the id's decimal text, a key apart from any property
        /// name, so getters by name miss them; in Unity, an id from Shader.PropertyToID and its
        /// name reach the same property.
        /// </summary>
        public void SetColor(int id, Color c) { m_props[id.ToString()] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetTexture(string n, Texture t) { m_props[n] = t; }
        public void SetTexture(int id, Texture t) { m_props[id.ToString()] = t; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetFloat(string n, float f) { m_props[n] = f; }
        public void SetFloat(int id, float f) { m_props[id.ToString()] = f; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetInt(string n, int i) { m_props[n] = (float)i; }
        public int GetInt(string n) { return (int)Get(n, 0f); }
        public void SetVector(string n, Vector4 v) { m_props[n] = v; }
        public void SetVector(int id, Vector4 v) { m_props[id.ToString()] = v; }
        public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
        public void SetTextureOffset(string n, Vector2 o) { m_props[n + "_ST_offset"] = o; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string n, Vector2 s) { m_props[n + "_ST_scale"] = s; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST_scale", Vector2.one); }
        public void EnableKeyword(string k) { shaderKeywords = shaderKeywords.Union(new[] { k }).ToArray(); }
        public void DisableKeyword(string k) { shaderKeywords = shaderKeywords.Where(x => x != k).ToArray(); }
        public bool IsKeywordEnabled(string k) { return shaderKeywords.Contains(k); }
        public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.m_props) m_props[kv.Key] = kv.Value; }
        public void SetPass(int pass) { }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        bool m_instanced;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        /// <summary>
        /// True whenever the renderer is enabled and its object is active; Unity's isVisible also
        /// needs some camera to see the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>The first material; reading it makes the renderer's own copies, as Unity does.</summary>
        public Material material
        {
            get { var m = materials; return m.Length > 0 ? m[0] : null; }
            set { m_instanced = true; if (m_Materials.Length == 0) m_Materials = new[] { value }; else m_Materials[0] = value; }
        }
        public Material[] materials
        {
            get
            {
                if (!m_instanced) { m_Materials = m_Materials.Select(m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null).ToArray(); m_instanced = true; }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); m_instanced = true; }
        }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new[] { value }; else m_Materials[0] = value; } }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
        public virtual Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                var lb = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                var m = transform.localToWorldMatrix;
                var b = new Bounds(m.MultiplyPoint3x4(lb.center), Vector3.zero);
                var e = lb.extents;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }
    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[2];
        public float startWidth = 1, endWidth = 1, widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public bool useWorldSpace = true, loop;
        public int positionCount { get { return m_positions.Length; } set { Array.Resize(ref m_positions, value); } }
        public void SetPosition(int i, Vector3 p) { m_positions[i] = p; }
        public Vector3 GetPosition(int i) { return m_positions[i]; }
        public void SetPositions(Vector3[] p) { m_positions = (Vector3[])p.Clone(); }
        public int GetPositions(Vector3[] p) { Array.Copy(m_positions, p, Math.Min(p.Length, m_positions.Length)); return m_positions.Length; }
        public void SetVertexCount(int n) { positionCount = n; }
        public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
    }
    public class TrailRenderer : Renderer
    {
        public float time = 5, startWidth = 1, endWidth = 1;
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh
        {
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Bounds bounds { get; set; }
        public int subMeshCount { get; set; } = 1;
        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
        public int vertexCount { get { return m_vertices.Length; } }
        public void Clear() { m_vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
        public void Clear(bool keepVertexLayout) { Clear(); }
        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (var v in m_vertices) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>
        /// Every normal is set to up; Unity computes them from the triangles.
        /// </summary>
        public void RecalculateNormals() { normals = m_vertices.Select(_ => Vector3.up).ToArray(); }
        /// <summary>
        /// Does nothing, unlike Unity, which computes tangents from the normals and UVs.
        /// </summary>
        public void RecalculateTangents() { }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void SetVertices(List<Vector3> v) { vertices = v.ToArray(); }
        /// <summary>
        /// The submesh index is ignored: one triangle list serves every submesh, where Unity keeps
        /// a list per submesh.
        /// </summary>
        public void SetTriangles(int[] t, int submesh) { triangles = t; }
        public void SetTriangles(List<int> t, int submesh) { triangles = t.ToArray(); }
        /// <summary>
        /// Any channel other than 0 lands in uv2; Unity puts channel 1 in uv2 and higher channels
        /// in uv3 and beyond.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else uv2 = uvs.ToArray(); }
        public void SetColors(List<Color> c) { colors = c.ToArray(); }
        public void SetNormals(List<Vector3> n) { normals = n.ToArray(); }
        public int[] GetTriangles(int submesh) { return triangles; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, RGB565 = 4, ARGB4444 = 5, R8 = 16 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }
    public struct RenderTextureDescriptor { public int width, height, depthBufferBits; public RenderTextureFormat colorFormat; }

    /// <summary>A render target that holds pixels; what a camera would draw into it is not rendered.</summary>
    public class RenderTexture : Texture
    {
        internal Color32[] m_pixels;
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool sRGB { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
        public static RenderTexture active { get; set; }
        public RenderTextureDescriptor descriptor { get { return new RenderTextureDescriptor { width = width, height = height, depthBufferBits = depth, colorFormat = format }; } }
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_width = width; m_height = height; this.depth = depth; this.format = format;
            m_pixels = new Color32[Math.Max(1, width * height)];
        }
        /// <summary>
        /// readWrite is ignored, so sRGB stays false; Unity uses it to choose linear or sRGB
        /// conversion.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format) { }
        public override int width { get { return m_width; } set { m_width = value; m_pixels = new Color32[Math.Max(1, m_width * m_height)]; } }
        public override int height { get { return m_height; } set { m_height = value; m_pixels = new Color32[Math.Max(1, m_width * m_height)]; } }
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
        /// <summary>
        /// Each call makes a new texture and ReleaseTemporary does nothing, where Unity reuses
        /// textures from a pool.
        /// </summary>
        public static RenderTexture GetTemporary(int w, int h) { return new RenderTexture(w, h, 0); }
        public static RenderTexture GetTemporary(int w, int h, int depth) { return new RenderTexture(w, h, depth); }
        public static RenderTexture GetTemporary(int w, int h, int depth, RenderTextureFormat f) { return new RenderTexture(w, h, depth, f); }
        public static RenderTexture GetTemporary(int w, int h, int depth, RenderTextureFormat f, RenderTextureReadWrite rw) { return new RenderTexture(w, h, depth, f); }
        public static RenderTexture GetTemporary(RenderTextureDescriptor d) { return new RenderTexture(d.width, d.height, d.depthBufferBits, d.colorFormat); }
        public static void ReleaseTemporary(RenderTexture t) { }
    }
}
