// Stand-in for UnityEngine rendering types: Renderer, meshes, materials, shaders, textures, sprites (the Unity engine is not available here): they keep what they are given; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _instanced;

        public bool enabled { get; set; } = true;

        // Seen when it is shown: enabled on an active object (no culling here).
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        // The renderer's own copy: shared materials are copied on first access, as Unity does.
        public Material material
        {
            get
            {
                Instance();
                if (_materials.Length == 0 || _materials[0] == null) SetFirst(new Material((Shader)null) { name = "Default-Material (Instance)" });
                return _materials[0];
            }
            set { Instance(); SetFirst(value); }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])_materials.Clone(); }
            set { _instanced = true; sharedMaterials = value; }
        }

        private void SetFirst(Material m)
        {
            if (_materials.Length == 0) _materials = new Material[1];
            _materials[0] = m;
        }

        private void Instance()
        {
            if (_instanced) return;
            _instanced = true;
            for (var i = 0; i < _materials.Length; i++)
            {
                if (_materials[i] != null) _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];

        // No skinning runs here, so the snapshot is the shared mesh as it stands.
        public void BakeMesh(Mesh mesh)
        {
            if (sharedMesh != null) mesh.CopyFrom(sharedMesh);
        }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        private bool _instanced;

        public Mesh sharedMesh
        {
            get { return _mesh; }
            set { _mesh = value; _instanced = false; }
        }

        // The filter's own copy of the shared mesh, made on first access.
        public Mesh mesh
        {
            get
            {
                if (!_instanced)
                {
                    _mesh = _mesh != null ? Instantiate(_mesh) : new Mesh();
                    _instanced = true;
                }
                return _mesh;
            }
            set { _mesh = value; _instanced = true; }
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private Vector2[] _uv = new Vector2[0];
        private BoneWeight[] _boneWeights = new BoneWeight[0];
        private Matrix4x4[] _bindposes = new Matrix4x4[0];
        private List<int[]> _subMeshes = new List<int[]> { new int[0] };

        public Bounds bounds { get; set; }
        public int vertexCount => _vertices.Length;

        // Getters hand out copies, as Unity does, so a copy of the mesh never shares changes.
        public BoneWeight[] boneWeights { get { return (BoneWeight[])_boneWeights.Clone(); } set { _boneWeights = Copy(value); } }
        public Matrix4x4[] bindposes { get { return (Matrix4x4[])_bindposes.Clone(); } set { _bindposes = Copy(value); } }

        private static T[] Copy<T>(T[] a) => a != null ? (T[])a.Clone() : new T[0];

        internal void CopyFrom(Mesh m)
        {
            _vertices = Copy(m._vertices);
            _normals = Copy(m._normals);
            _uv = Copy(m._uv);
            _boneWeights = Copy(m._boneWeights);
            _bindposes = Copy(m._bindposes);
            _subMeshes = new List<int[]>(m._subMeshes);
            bounds = m.bounds;
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Joins the meshes (moved by their matrices) into this one: one submesh, or one per instance.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var verts = new List<Vector3>();
            var norms = new List<Vector3>();
            var uvs = new List<Vector2>();
            var subs = new List<int[]>();
            var merged = new List<int>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                var m = ci.mesh;
                var offset = verts.Count;
                for (var i = 0; i < m._vertices.Length; i++)
                {
                    verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m._vertices[i]) : m._vertices[i]);
                    var n = i < m._normals.Length ? m._normals[i] : Vector3.zero;
                    norms.Add(useMatrices ? ci.transform.MultiplyVector(n).normalized : n);
                    uvs.Add(i < m._uv.Length ? m._uv[i] : Vector2.zero);
                }
                var tris = ci.subMeshIndex < m._subMeshes.Count ? m._subMeshes[ci.subMeshIndex] : new int[0];
                var shifted = new int[tris.Length];
                for (var i = 0; i < tris.Length; i++) shifted[i] = tris[i] + offset;
                if (mergeSubMeshes) merged.AddRange(shifted);
                else subs.Add(shifted);
            }
            _vertices = verts.ToArray();
            _normals = norms.ToArray();
            _uv = uvs.ToArray();
            _boneWeights = new BoneWeight[0];
            _subMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : subs;
            if (_subMeshes.Count == 0) _subMeshes.Add(new int[0]);
            RecalculateBounds();
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        // The same name gives the same shader, so shaders can be compared.
        public static Shader Find(string name)
        {
            Shader s;
            if (!_found.TryGetValue(name, out s) || s == null)
            {
                s = new Shader { name = name };
                _found[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!_ids.TryGetValue(name, out id))
            {
                id = _ids.Count + 1;
                _ids[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        private static readonly int MainTex = Shader.PropertyToID("_MainTex");
        private static readonly int ColorId = Shader.PropertyToID("_Color");

        private Dictionary<int, object> _props = new Dictionary<int, object>();

        public Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            _props = new Dictionary<int, object>(source._props);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        public Texture mainTexture
        {
            get { return GetTexture(MainTex); }
            set { SetTexture(MainTex, value); }
        }

        public Color color
        {
            get { return GetColor(ColorId); }
            set { SetColor(ColorId, value); }
        }

        private T Get<T>(int id, T fallback)
        {
            object v;
            return _props.TryGetValue(id, out v) && v is T ? (T)v : fallback;
        }

        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => _props[id] = value;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => Get<Texture>(id, null);

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => _props[id] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Get(id, Color.white);

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => _props[id] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Get(id, 0f);

        public void SetInt(string name, int value) => SetFloat(name, value);
        public void SetInt(int id, int value) => SetFloat(id, value);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        /// <summary>
        /// Only the size is kept and no pixel data is allocated, unlike Unity, where this
        /// constructor creates a texture with pixel storage.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

    public class RenderTexture : Texture
    {
        private bool _created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }

        public bool IsCreated() => _created;

        /// <summary>
        /// Only marks the texture as created and always reports success; no GPU memory is
        /// allocated, as Unity's Create would do.
        /// </summary>
        public bool Create()
        {
            _created = true;
            return true;
        }

        public void Release()
        {
            _created = false;
        }
    }

    public static class Graphics
    {
        // Nothing is drawn; the destination counts as written.
        public static void Blit(Texture source, RenderTexture dest)
        {
            if (dest != null && !dest.IsCreated()) dest.Create();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// pivot and pixelsPerUnit are accepted but not kept, whereas Unity stores them on the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                name = texture != null ? texture.name : ""
            };
        }
    }
}
