// Stand-in for Unity's rendering assets and components: Renderer, MeshRenderer, SkinnedMeshRenderer,
// MeshFilter, Mesh (with CombineMeshes), Material, Shader, Texture, Sprite, LODGroup. No GPU work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        Dictionary<string, object> block;

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])(value ?? new Material[0]).Clone(); }
        /// <summary>As Unity: the first access copies the shared material into an instance owned by this renderer.</summary>
        public Material material
        {
            get { if (mats.Length > 0) mats[0] = Own(mats[0]); return sharedMaterial; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) mats[i] = Own(mats[i]); return sharedMaterials; }
            set => sharedMaterials = value;
        }
        Material Own(Material m) =>
            m == null || m.owner == this ? m : new Material(m) { name = m.name + " (Instance)", owner = this };

        public void SetPropertyBlock(MaterialPropertyBlock properties) =>
            block = properties == null ? null : new Dictionary<string, object>(properties.values);
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.values.Clear();
            if (block != null) foreach (var p in block) dest.values[p.Key] = p.Value;
        }

        internal virtual Mesh RenderedMesh => GetComponent<MeshFilter>()?.sharedMesh;
        /// <summary>World bounds: the mesh's bounds through the transform, else a unit box.</summary>
        public Bounds bounds
        {
            get
            {
                Mesh m = RenderedMesh;
                Bounds local = m != null && m.vertexCount > 0 ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
                return Mesh.TransformBounds(local, transform.localToWorldMatrix);
            }
        }
        /// <summary>True while enabled, active and some part of the bounds (corner or center) lies in
        /// the main camera's view.</summary>
        public bool isVisible
        {
            // Visibility here is tested only against Camera.main, by the eight corners and the
            // center of the bounds falling on screen between the clip planes; Unity's isVisible is
            // true when any camera, the scene view's included, renders the object.
            get
            {
                if (!enabled || gameObject == null || !gameObject.activeInHierarchy) return false;
                Camera cam = Camera.main;
                if (cam == null || !cam.isActiveAndEnabled) return false;
                Bounds b = bounds;
                for (int i = 0; i < 9; i++)
                {
                    Vector3 p = i == 8 ? b.center : b.center + Vector3.Scale(b.extents, new Vector3((i & 1) * 2 - 1, (i >> 1 & 1) * 2 - 1, (i >> 2 & 1) * 2 - 1));
                    Vector3 s = cam.WorldToScreenPoint(p);
                    if (s.z >= cam.nearClipPlane && s.z <= cam.farClipPlane && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        internal override Mesh RenderedMesh => sharedMesh;

        /// <summary>Writes the skinned pose into mesh: each vertex moved by its weighted bones
        /// (bone * bindpose), in this renderer's local space.</summary>
        public void BakeMesh(Mesh mesh)
        {
            mesh.CopyFrom(sharedMesh ?? new Mesh());
            if (sharedMesh == null) return;
            Vector3[] v = mesh.vertices;
            BoneWeight[] w = sharedMesh.boneWeights;
            Matrix4x4[] poses = sharedMesh.bindposes;
            Transform[] b = bones;
            if (w.Length != v.Length || b.Length == 0 || poses.Length < b.Length) return;
            for (int i = 0; i < v.Length; i++)
            {
                Vector3 sum = Vector3.zero; float total = 0;
                void Add(int index, float weight)
                {
                    if (weight <= 0 || index < 0 || index >= b.Length || b[index] == null) return;
                    sum += b[index].TransformPoint(poses[index].MultiplyPoint3x4(v[i])) * weight;
                    total += weight;
                }
                Add(w[i].boneIndex0, w[i].weight0); Add(w[i].boneIndex1, w[i].weight1);
                Add(w[i].boneIndex2, w[i].weight2); Add(w[i].boneIndex3, w[i].weight3);
                if (total > 0) v[i] = transform.InverseTransformPoint(sum / total);
            }
            mesh.vertices = v;
            mesh.RecalculateBounds();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>As Unity: the first access copies the shared mesh into an instance owned by this filter.</summary>
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh { owner = this };
                else if (sharedMesh.owner != this)
                {
                    var copy = new Mesh { name = sharedMesh.name + " Instance", owner = this };
                    copy.CopyFrom(sharedMesh);
                    sharedMesh = copy;
                }
                return sharedMesh;
            }
            set => sharedMesh = value;
        }
    }

    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>Vertex data is copied in and out (as Unity's arrays are), and arrays are never changed
    /// in place, so a copied Mesh never shares edits with its original.</summary>
    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        Color[] cols = new Color[0];
        BoneWeight[] weights = new BoneWeight[0];
        Matrix4x4[] poses = new Matrix4x4[0];
        int[][] subs = { new int[0] };
        internal MeshFilter owner;

        public Bounds bounds { get; set; }
        public int vertexCount => verts.Length;
        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = Copy(value); }
        public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = Copy(value); }
        public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = Copy(value); }
        public Color[] colors { get => (Color[])cols.Clone(); set => cols = Copy(value); }
        public BoneWeight[] boneWeights { get => (BoneWeight[])weights.Clone(); set => weights = Copy(value); }
        public Matrix4x4[] bindposes { get => (Matrix4x4[])poses.Clone(); set => poses = Copy(value); }
        /// <summary>All submeshes' triangles; setting makes one submesh and recalculates the bounds.</summary>
        public int[] triangles
        {
            get => subs.SelectMany(s => s).ToArray();
            set { subs = new[] { Copy(value) }; RecalculateBounds(); }
        }
        public int subMeshCount
        {
            get => subs.Length;
            set { var n = new int[Math.Max(0, value)][]; for (int i = 0; i < n.Length; i++) n[i] = i < subs.Length ? subs[i] : new int[0]; subs = n; }
        }
        public int[] GetTriangles(int submesh) => (int[])subs[submesh].Clone();
        public void SetTriangles(int[] triangles, int submesh)
        {
            var n = (int[][])subs.Clone();
            n[submesh] = Copy(triangles);
            subs = n;
            RecalculateBounds();
        }

        static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
        internal void CopyFrom(Mesh m)
        {
            verts = m.verts; norms = m.norms; uvs = m.uvs; cols = m.cols;
            weights = m.weights; poses = m.poses; subs = m.subs; bounds = m.bounds;
        }
        public void Clear() { CopyFrom(new Mesh()); }

        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = default; return; }
            var b = new Bounds(verts[0], Vector3.zero);
            foreach (var v in verts) b.Encapsulate(v);
            bounds = b;
        }
        /// <summary>Each vertex gets the normalized sum of the (area-weighted) normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            foreach (var s in subs)
                for (int i = 0; i + 2 < s.Length; i += 3)
                {
                    Vector3 f = Vector3.Cross(verts[s[i + 1]] - verts[s[i]], verts[s[i + 2]] - verts[s[i]]);
                    n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }

        /// <summary>Appends every instance's vertices (through its matrix when useMatrices) and the
        /// triangles of its subMeshIndex, into one submesh or one submesh per instance.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var parts = combine.Where(c => c.mesh != null).ToArray();
            var v = new List<Vector3>(); var n = new List<Vector3>(); var uv = new List<Vector2>();
            var c = new List<Color>(); var w = new List<BoneWeight>(); var tris = new List<int[]>();
            bool hasN = parts.Any(p => p.mesh.norms.Length > 0), hasUv = parts.Any(p => p.mesh.uvs.Length > 0);
            bool hasC = parts.Any(p => p.mesh.cols.Length > 0), hasW = parts.Any(p => p.mesh.weights.Length > 0);
            var merged = new List<int>();
            foreach (var part in parts)
            {
                Mesh m = part.mesh;
                Matrix4x4 mat = useMatrices ? part.transform : Matrix4x4.identity;
                int offset = v.Count, count = m.verts.Length;
                v.AddRange(m.verts.Select(p => mat.MultiplyPoint3x4(p)));
                if (hasN) Append(n, m.norms, count, x => mat.MultiplyVector(x).normalized);
                if (hasUv) Append(uv, m.uvs, count, x => x);
                if (hasC) Append(c, m.cols, count, x => x);
                if (hasW) Append(w, m.weights, count, x => x);
                int[] src = m.subs[Mathf.Clamp(part.subMeshIndex, 0, m.subs.Length - 1)].Select(i => i + offset).ToArray();
                if (mergeSubMeshes) merged.AddRange(src); else tris.Add(src);
            }
            verts = v.ToArray(); norms = n.ToArray(); uvs = uv.ToArray(); cols = c.ToArray(); weights = w.ToArray();
            poses = new Matrix4x4[0];
            subs = mergeSubMeshes ? new[] { merged.ToArray() } : tris.Count > 0 ? tris.ToArray() : new[] { new int[0] };
            RecalculateBounds();
        }
        static void Append<T>(List<T> dst, T[] src, int count, Func<T, T> f)
        {
            for (int i = 0; i < count; i++) dst.Add(i < src.Length ? f(src[i]) : default);
        }

        internal static Bounds TransformBounds(Bounds b, Matrix4x4 m)
        {
            var r = new Bounds(m.MultiplyPoint3x4(b.min), Vector3.zero);
            for (int i = 1; i < 8; i++)
                r.Encapsulate(m.MultiplyPoint3x4(b.center + Vector3.Scale(b.extents, new Vector3((i & 1) * 2 - 1, (i >> 1 & 1) * 2 - 1, (i >> 2 & 1) * 2 - 1))));
            return r;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> names = new List<string>();
        Shader() { }

        /// <summary>The shaders the build holds: those the project's scripts and scenes ask for.</summary>
        static readonly HashSet<string> built = new HashSet<string> { "Standard", "Diffuse", "Skybox/Blended", "LowPolyWater/Standard", "Hidden/MotionBlurWheel", "Custom/Grass" };

        /// <summary>A shader the build holds is found (the same one per name); any other name gives null.</summary>
        public static Shader Find(string name)
        {
            if (name == null || !built.Contains(name)) return null;
            if (!shaders.TryGetValue(name, out var s) || !s) shaders[name] = s = new Shader { name = name };
            return s;
        }
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) { id = names.Count; names.Add(name); ids[name] = id; }
            return id;
        }
        internal static string NameOfID(int id) => names[id];
    }

    /// <summary>Properties are kept by name; the dictionary is replaced on each write, so a copied
    /// Material never shares later changes with its original.</summary>
    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        internal Renderer owner;

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; props = source.props; name = source.name; }

        public Shader shader { get; set; }
        /// <summary>
        /// An unset color reads as default (all zero) in this stub, since no shader defaults are
        /// held; Unity's material gives the shader's default, white for Standard's _Color.
        /// </summary>
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetFloat(string name, float value) => Set(name, value);
        public void SetFloat(int nameID, float value) => Set(Shader.NameOfID(nameID), value);
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetColor(string name, Color value) => Set(name, value);
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : default;
        public void SetTexture(string name, Texture value) => Set(name, value);
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
        void Set(string name, object value) => props = new Dictionary<string, object>(props) { [name] = value };
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) && v is Color c ? c : default;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void Clear() => values.Clear();
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>A small all-white texture (4x4), as Unity's.</summary>
        public static Texture2D whiteTexture { get; } = new Texture2D(4, 4) { name = "UnityWhite" };

        /// <summary>Shelf packing in list order: the atlas becomes the smallest power-of-two size
        /// that holds them all (at most maximumAtlasSize); returns each texture's rect in 0..1 units.</summary>
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048, bool makeNoLongerReadable = false)
        {
            int Wd(Texture2D t) => t != null ? t.width : 0;
            int Ht(Texture2D t) => t != null ? t.height : 0;
            int area = 0, widest = 1;
            foreach (var t in textures) { area += (Wd(t) + padding) * (Ht(t) + padding); widest = Math.Max(widest, Wd(t)); }
            int w = 1;
            while (w < widest || w * w < area) w *= 2;
            var pos = new (int x, int y)[textures.Length];
            int x = 0, y = 0, row = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                if (x > 0 && x + Wd(textures[i]) > w) { x = 0; y += row; row = 0; }
                pos[i] = (x, y);
                x += Wd(textures[i]) + padding;
                row = Math.Max(row, Ht(textures[i]) + padding);
            }
            int h = 1;
            while (h < y + row) h *= 2;
            width = Math.Min(w, maximumAtlasSize); height = Math.Min(h, maximumAtlasSize);
            return textures.Select((t, i) => new Rect(pos[i].x / (float)w, pos[i].y / (float)h, Wd(t) / (float)w, Ht(t) / (float)h)).ToArray();
        }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored in this stub, unlike Unity, whose Sprite keeps it as its
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight, fadeTransitionWidth;
        public Renderer[] renderers;
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
            fadeTransitionWidth = 0;
        }
    }

    public class LODGroup : Component
    {
        /// <summary>
        /// No LOD is selected by screen height in this stub: only RecalculateBounds reads the LODs,
        /// and each renderer's enabled state stays as set, whereas Unity draws one LOD per camera
        /// by its transition height.
        /// </summary>
        LOD[] lods = new LOD[0];
        public bool enabled { get; set; } = true;
        public Vector3 localReferencePoint { get; set; }
        public float size { get; set; } = 1;
        public int lodCount => lods.Length;
        public LOD[] GetLODs() => Copy(lods);
        public void SetLODs(LOD[] scriptingLODs) => lods = Copy(scriptingLODs);
        static LOD[] Copy(LOD[] a) => a.Select(l => new LOD(l.screenRelativeTransitionHeight, (Renderer[])l.renderers?.Clone()) { fadeTransitionWidth = l.fadeTransitionWidth }).ToArray();

        /// <summary>Reference point and size from the world bounds of all the LODs' renderers, in local space.</summary>
        public void RecalculateBounds()
        {
            var rs = lods.SelectMany(l => l.renderers ?? new Renderer[0]).Where(r => r != null).ToArray();
            if (rs.Length == 0) return;
            Bounds b = rs[0].bounds;
            foreach (var r in rs) { b.Encapsulate(r.bounds.min); b.Encapsulate(r.bounds.max); }
            localReferencePoint = transform.InverseTransformPoint(b.center);
            Vector3 s = transform.lossyScale;
            float scale = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            size = Math.Max(b.size.x, Math.Max(b.size.y, b.size.z)) / (scale > 0 ? scale : 1);
        }
    }
}
