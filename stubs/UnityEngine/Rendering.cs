// Stand-in for the Unity engine's graphics and physics classes (Mesh, Material, Texture2D, Renderer family, Camera, Canvas,
// colliders, Physics, UnityEngine.Rendering.CommandBuffer, UnityEngine.Profiling). Meshes, textures and transforms hold their data;
// nothing is drawn, and physics queries find nothing, since there is no renderer or physics scene here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum MeshTopology { Triangles, Lines, LineStrip }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
        private Color[] m_Colors = new Color[0];
        private readonly List<(int[] Indices, MeshTopology Topology)> m_SubMeshes = new List<(int[], MeshTopology)> { (new int[0], MeshTopology.Triangles) };
        public Mesh() { name = ""; }
        public IndexFormat indexFormat { get; set; }
        public Bounds bounds { get; set; }
        public int vertexCount => m_Vertices.Length;
        public Vector3[] vertices { get => (Vector3[])m_Vertices.Clone(); set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
        public Vector3[] normals { get => (Vector3[])m_Normals.Clone(); set => m_Normals = (Vector3[])value.Clone(); }
        public Color[] colors { get => (Color[])m_Colors.Clone(); set => m_Colors = (Color[])value.Clone(); }
        public int[] triangles
        {
            get => m_SubMeshes.Where(s => s.Topology == MeshTopology.Triangles).SelectMany(s => s.Indices).ToArray();
            set { subMeshCount = 1; SetTriangles(value, 0); }
        }
        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set { while (m_SubMeshes.Count < value) m_SubMeshes.Add((new int[0], MeshTopology.Triangles)); if (value < m_SubMeshes.Count) m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value); }
        }
        public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
        public void SetVertices(Vector3[] v) => vertices = v;
        public void SetNormals(List<Vector3> n) => m_Normals = n.ToArray();
        public void SetNormals(Vector3[] n) => m_Normals = (Vector3[])n.Clone();
        public void SetColors(List<Color> c) => m_Colors = c.ToArray();
        public void SetColors(Color[] c) => m_Colors = (Color[])c.Clone();
        public void SetColors(List<Color32> c) => m_Colors = c.Select(x => (Color)x).ToArray();
        public void SetTriangles(int[] t, int submesh) => SetIndices(t, MeshTopology.Triangles, submesh);
        public void SetTriangles(int[] t, int submesh, bool calculateBounds) => SetIndices(t, MeshTopology.Triangles, submesh);
        public void SetTriangles(List<int> t, int submesh) => SetIndices(t.ToArray(), MeshTopology.Triangles, submesh);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetIndices(indices, topology, submesh, true);
        /// <summary>
        /// The calculateBounds argument is ignored and bounds stay as they were after a submesh's
        /// indices change, whereas Unity recomputes the bounds when calculateBounds is true, which
        /// is the default; in this stub bounds are only refreshed by assigning vertices,
        /// RecalculateBounds or CombineMeshes.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds)
        {
            if (submesh >= subMeshCount) throw new IndexOutOfRangeException("Specified submesh is out of range.");
            m_SubMeshes[submesh] = ((int[])indices.Clone(), topology);
        }
        public void SetIndices(int[] indices, int start, int count, MeshTopology topology, int submesh, bool calculateBounds)
            => SetIndices(indices.Skip(start).Take(count).ToArray(), topology, submesh, calculateBounds);
        public void SetIndices(List<int> indices, MeshTopology topology, int submesh) => SetIndices(indices.ToArray(), topology, submesh);
        public void SetIndices(List<int> indices, MeshTopology topology, int submesh, bool calculateBounds) => SetIndices(indices.ToArray(), topology, submesh);
        public int[] GetIndices(int submesh) => (int[])m_SubMeshes[submesh].Indices.Clone();
        public int[] GetTriangles(int submesh) => m_SubMeshes[submesh].Topology == MeshTopology.Triangles ? GetIndices(submesh) : new int[0];
        public void Clear() { m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Colors = new Color[0]; subMeshCount = 1; m_SubMeshes[0] = (new int[0], MeshTopology.Triangles); bounds = default; }
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(m_Vertices[0], Vector3.zero); foreach (var v in m_Vertices) b.Encapsulate(v); bounds = b;
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            foreach (var s in m_SubMeshes.Where(s => s.Topology == MeshTopology.Triangles))
                for (int i = 0; i + 2 < s.Indices.Length; i += 3)
                {
                    int a = s.Indices[i], b = s.Indices[i + 1], c = s.Indices[i + 2];
                    var f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                    n[a] += f; n[b] += f; n[c] += f;
                }
            m_Normals = n.Select(v => v.normalized).ToArray();
        }
        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>(); var norms = new List<Vector3>(); var cols = new List<Color>(); var subs = new List<(int[], MeshTopology)>();
            foreach (var ci in combine.Where(c => c.mesh != null))
            {
                var m = useMatrices ? ci.transform : Matrix4x4.identity; int off = verts.Count;
                verts.AddRange(ci.mesh.m_Vertices.Select(m.MultiplyPoint3x4));
                norms.AddRange(ci.mesh.m_Normals.Select(x => m.MultiplyVector(x).normalized));
                cols.AddRange(ci.mesh.m_Colors);
                var sm = ci.mesh.m_SubMeshes[Math.Min(ci.subMeshIndex, ci.mesh.subMeshCount - 1)];
                subs.Add((sm.Indices.Select(i => i + off).ToArray(), sm.Topology));
            }
            m_Vertices = verts.ToArray(); m_Normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0]; m_Colors = cols.Count == verts.Count ? cols.ToArray() : new Color[0];
            m_SubMeshes.Clear();
            if (mergeSubMeshes) m_SubMeshes.Add((subs.SelectMany(s => s.Item1).ToArray(), subs.Count > 0 ? subs[0].Item2 : MeshTopology.Triangles));
            else m_SubMeshes.AddRange(subs);
            if (m_SubMeshes.Count == 0) m_SubMeshes.Add((new int[0], MeshTopology.Triangles));
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) { if (!s_Ids.TryGetValue(name, out var id)) s_Ids[name] = id = s_Ids.Count + 1; return id; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; m_Props = new Dictionary<string, object>(source.m_Props); }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public Color GetColor(string name) => m_Props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetFloat(string name, float value) => m_Props[name] = value;
        /// <summary>
        /// Values set by property ID are stored under a separate key built from the ID, so GetFloat
        /// with the property's name does not see them, unlike Unity, where a name and its
        /// PropertyToID value address the same property.
        /// </summary>
        public void SetFloat(int id, float value) => m_Props["#" + id] = value;
        public float GetFloat(string name) => m_Props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => m_Props[name] = (float)value;
        public void SetVector(string name, Vector4 value) => m_Props[name] = value;
        public void SetVector(int id, Vector4 value) => m_Props["#" + id] = value;
    }

    public enum TextureFormat { RGB24, RGBA32 }
    public enum FilterMode { Point }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        private Color32[] m_Pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; this.format = format; m_Pixels = new Color32[width * height]; }
        public TextureFormat format { get; private set; }
        public void SetPixels32(Color32[] colors) => m_Pixels = (Color32[])colors.Clone();
        /// <summary>
        /// Apply does nothing, since there is no GPU copy to upload to; in Unity it uploads pending
        /// pixel changes to the graphics card.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        /// <summary>
        /// ReadPixels leaves the pixels unchanged, unlike Unity, which copies the given rectangle
        /// of the active render target into this texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public bool Resize(int w, int h) { width = w; height = h; m_Pixels = new Color32[w * h]; return true; }
        // Images are kept as uncompressed bytes (4-byte header of size, then RGBA rows): there is no PNG codec in the engine stand-in.
        public byte[] EncodeToPNG()
        {
            var b = new byte[8 + m_Pixels.Length * 4]; BitConverter.GetBytes(width).CopyTo(b, 0); BitConverter.GetBytes(height).CopyTo(b, 4);
            for (int i = 0; i < m_Pixels.Length; i++) { b[8 + i * 4] = m_Pixels[i].r; b[9 + i * 4] = m_Pixels[i].g; b[10 + i * 4] = m_Pixels[i].b; b[11 + i * 4] = m_Pixels[i].a; }
            return b;
        }
        /// <summary>
        /// Only data in this stub's own header-plus-RGBA layout loads; real PNG or JPG bytes fail
        /// the size check and return false, whereas Unity decodes those formats.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 8) return false;
            int w = BitConverter.ToInt32(data, 0), h = BitConverter.ToInt32(data, 4);
            if (w <= 0 || h <= 0 || data.Length != 8 + w * h * 4) return false;
            width = w; height = h; m_Pixels = new Color32[w * h];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(data[8 + i * 4], data[9 + i * 4], data[10 + i * 4], data[11 + i * 4]);
            return true;
        }
    }

    public sealed class RenderTexture : Texture
    {
        /// <summary>
        /// The depth argument is dropped and no GPU surface is created; Release below likewise does
        /// nothing, where Unity frees the texture's hardware resources.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(RenderTextureDescriptor desc) : this(desc.width, desc.height, desc.depthBufferBits) { }
        public static RenderTexture active { get; set; }
        public int antiAliasing { get; set; }
        public void Release() { }
    }

    public struct RenderTextureDescriptor
    {
        public RenderTextureDescriptor(int width, int height) : this() { this.width = width; this.height = height; msaaSamples = 1; }
        public int width { get; set; }
        public int height { get; set; }
        public int depthBufferBits { get; set; }
        public int msaaSamples { get; set; }
        public bool sRGB { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
        public TextureDimension dimension { get; set; }
        public UnityEngine.Experimental.Rendering.GraphicsFormat graphicsFormat { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = { new Material((Shader)null) };
        public bool enabled { get; set; } = true;
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh ?? (this as SkinnedMeshRenderer)?.sharedMesh; if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                var lb = mesh.bounds; var m = transform.localToWorldMatrix; var b = new Bounds(m.MultiplyPoint3x4(lb.center), Vector3.zero);
                for (int i = 0; i < 8; i++) b.Encapsulate(m.MultiplyPoint3x4(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
                return b;
            }
        }
        /// <summary>
        /// material and sharedMaterial return the same object here, unlike Unity, where reading
        /// material gives this renderer its own copy of the shared material, so a change through it
        /// here affects every user of that material.
        /// </summary>
        public Material material { get => m_Materials.FirstOrDefault(); set => m_Materials = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        /// <summary>
        /// The getter hands out the renderer's own array, so writing into it changes the renderer;
        /// Unity returns a new array of per-renderer copies instead.
        /// </summary>
        public Material[] materials { get => m_Materials; set => m_Materials = value; }
        public ShadowCastingMode shadowCastingMode { get; set; }
        public bool receiveShadows { get; set; }
        /// <summary>
        /// Always false here; Unity reports true for renderers that static batching has combined.
        /// </summary>
        public bool isPartOfStaticBatch => false;
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        public Mesh mesh { get => m_Mesh ?? (m_Mesh = new Mesh()); set => m_Mesh = value; }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool loop { get; set; }
        public bool generateLightingData { get; set; }
        public Vector3 GetPosition(int index) => m_Positions[index];
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public void SetPositions(Vector3[] positions) { if (positions.Length > m_Positions.Length) Array.Resize(ref m_Positions, positions.Length); Array.Copy(positions, m_Positions, positions.Length); }
        public void Simplify(float tolerance)
        {
            var l = new List<Vector3>(); LineUtility.Simplify(m_Positions.ToList(), tolerance, l); m_Positions = l.ToArray();
        }
    }

    public static class LineUtility
    {
        // Ramer-Douglas-Peucker simplification.
        public static void Simplify(List<Vector3> points, float tolerance, List<Vector3> pointsToKeep)
        {
            pointsToKeep.Clear(); if (points.Count < 3) { pointsToKeep.AddRange(points); return; }
            var keep = new bool[points.Count]; keep[0] = keep[points.Count - 1] = true; Mark(points, 0, points.Count - 1, tolerance, keep);
            for (int i = 0; i < points.Count; i++) if (keep[i]) pointsToKeep.Add(points[i]);
        }
        private static void Mark(List<Vector3> p, int a, int b, float tol, bool[] keep)
        {
            float max = 0; int idx = -1; var d = p[b] - p[a];
            for (int i = a + 1; i < b; i++)
            {
                var v = p[i] - p[a]; var dist = d.sqrMagnitude < 1e-12f ? v.magnitude : Vector3.Cross(d, v).magnitude / d.magnitude;
                if (dist > max) { max = dist; idx = i; }
            }
            if (idx >= 0 && max > tol) { keep[idx] = true; Mark(p, a, idx, tol, keep); Mark(p, idx, b, tol, keep); }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => GetComponent<Renderer>()?.bounds ?? new Bounds(transform.position, Vector3.zero);
    }
    public sealed class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = Vector3.one; }
    public sealed class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public sealed class CapsuleCollider : Collider { }
    public sealed class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    // No physics scene: rays hit nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
        /// <summary>
        /// SyncTransforms does nothing, as there is no physics scene to bring up to date.
        /// </summary>
        public static void SyncTransforms() { }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix);
        public static Plane[] CalculateFrustumPlanes(Matrix4x4 m)
        {
            Vector4 r0 = m.GetRow(0), r1 = m.GetRow(1), r2 = m.GetRow(2), r3 = m.GetRow(3);
            return new[] { r3 + r0, r3 - r0, r3 + r1, r3 - r1, r3 + r2, r3 - r2 }.Select(v => { var n = new Vector3(v.x, v.y, v.z); var l = n.magnitude; return new Plane(n, v.w / l); }).ToArray();
        }
        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var p in planes)
            {
                var n = p.normal; var r = Math.Abs(n.x) * b.extents.x + Math.Abs(n.y) * b.extents.y + Math.Abs(n.z) * b.extents.z;
                if (p.GetDistanceToPoint(b.center) + r < 0) return false;
            }
            return true;
        }
    }


    public sealed class Camera : Behaviour
    {
        private static Camera s_Main;
        private readonly List<(CameraEvent, CommandBuffer)> m_Buffers = new List<(CameraEvent, CommandBuffer)>();
        public static Camera main { get => s_Main != null ? s_Main : GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); set => s_Main = value; }
        public static event Action<Camera> onPreRender;
        public static event Action<Camera> onPostRender;
        internal static void RaiseRender(Camera c) { onPreRender?.Invoke(c); onPostRender?.Invoke(c); }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect { get => new Rect(rect.x * pixelWidthFull, rect.y * pixelHeightFull, rect.width * pixelWidthFull, rect.height * pixelHeightFull); set => rect = new Rect(value.x / pixelWidthFull, value.y / pixelHeightFull, value.width / pixelWidthFull, value.height / pixelHeightFull); }
        private float pixelWidthFull => targetTexture?.width ?? Screen.width;
        private float pixelHeightFull => targetTexture?.height ?? Screen.height;
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public int scaledPixelWidth => pixelWidth;
        public int scaledPixelHeight => pixelHeight;
        public float aspect => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * transform.worldToLocalMatrix;
        public Matrix4x4 projectionMatrix
        {
            get => orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane)
                                : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            // Assigning a projection matrix is ignored and the getter keeps computing one from the
            // camera's settings, unlike Unity, where the assigned matrix overrides the camera's
            // projection until it is reset.
            set { }
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = worldToCameraMatrix.MultiplyPoint3x4(p); var v = projectionMatrix * new Vector4(c.x, c.y, c.z, 1f);
            var w = v.w == 0 ? 1 : v.w; return new Vector3((v.x / w + 1) * 0.5f, (v.y / w + 1) * 0.5f, -c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var inv = (projectionMatrix * worldToCameraMatrix).inverse;
            var near = inv.MultiplyPoint(new Vector3(v.x * 2 - 1, v.y * 2 - 1, -1)); var far = inv.MultiplyPoint(new Vector3(v.x * 2 - 1, v.y * 2 - 1, 1));
            var dir = (far - near).normalized; var fwd = transform.forward; var cos = Vector3.Dot(dir, fwd);
            return near + dir * ((v.z - nearClipPlane) / (cos == 0 ? 1 : cos));
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Ray ScreenPointToRay(Vector3 p)
        {
            var a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); var b = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1));
            return new Ray(a, b - a);
        }
        /// <summary>
        /// Render only raises the pre- and post-render events; nothing is drawn and buffers added
        /// with AddCommandBuffer are never run, whereas Unity renders the camera's view into its
        /// target.
        /// </summary>
        public void Render() => RaiseRender(this);
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) => m_Buffers.Add((evt, buffer));
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) => m_Buffers.Remove((evt, buffer));
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
        public int sortingOrder { get; set; }
        /// <summary>
        /// ForceUpdateCanvases does nothing here; in Unity it brings canvas layouts up to date at
        /// once.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
    public sealed class Animation : Behaviour
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
    public enum CameraEvent { AfterForwardAlpha }
    public enum BuiltinRenderTextureType { CameraTarget = 1 }
    public enum IndexFormat { UInt16, UInt32 }
    public enum TextureDimension { Tex2D }
    public struct RenderTargetIdentifier
    {
        private readonly int m_Id;
        public RenderTargetIdentifier(int id) { m_Id = id; }
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType t) => new RenderTargetIdentifier(-(int)t);
        public static implicit operator RenderTargetIdentifier(int id) => new RenderTargetIdentifier(id);
        public static implicit operator RenderTargetIdentifier(Texture t) => new RenderTargetIdentifier(t?.GetInstanceID() ?? 0);
    }
    // Records the commands it is given; nothing executes them.
    public class CommandBuffer : IDisposable
    {
        public readonly List<string> Commands = new List<string>();
        public string name { get; set; }
        private void Add(string c) => Commands.Add(c);
        public void Clear() => Commands.Clear();
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) => Add("ClearRenderTarget");
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor, float depth) => Add("ClearRenderTarget");
        public void SetRenderTarget(RenderTargetIdentifier rt) => Add("SetRenderTarget");
        public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) => Add("SetRenderTarget");
        public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc) => Add("GetTemporaryRT");
        public void GetTemporaryRT(int nameID, RenderTextureDescriptor desc, FilterMode filter) => Add("GetTemporaryRT");
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer = 0, FilterMode filter = FilterMode.Point) => Add("GetTemporaryRT");
        public void ReleaseTemporaryRT(int nameID) => Add("ReleaseTemporaryRT");
        public void DrawRenderer(Renderer renderer, Material material) => Add("DrawRenderer");
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex) => Add("DrawRenderer");
        public void DrawRenderer(Renderer renderer, Material material, int submeshIndex, int shaderPass) => Add("DrawRenderer");
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) => Add("Blit");
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat) => Add("Blit");
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) => Add("Blit");
        public void SetGlobalColor(int nameID, Color value) => Add("SetGlobalColor");
        public void SetGlobalColor(string name, Color value) => Add("SetGlobalColor");
        public void SetGlobalFloat(int nameID, float value) => Add("SetGlobalFloat");
        public void SetGlobalFloat(string name, float value) => Add("SetGlobalFloat");
        public void SetGlobalVector(int nameID, Vector4 value) => Add("SetGlobalVector");
        public void SetGlobalVector(string name, Vector4 value) => Add("SetGlobalVector");
        /// <summary>
        /// Dispose and Release only empty the recorded command list; the buffer can still be used
        /// and record again afterwards.
        /// </summary>
        public void Dispose() => Commands.Clear();
        public void Release() => Commands.Clear();
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat { R8_UNorm, R16G16_SNorm }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        /// <summary>
        /// All three readings return the same managed-heap figure from the garbage collector,
        /// unlike Unity, which reports total allocated memory, Mono heap size and Mono used size as
        /// separate amounts.
        /// </summary>
        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
        public static long GetMonoHeapSizeLong() => GC.GetTotalMemory(false);
        public static long GetMonoUsedSizeLong() => GC.GetTotalMemory(false);
    }
}
