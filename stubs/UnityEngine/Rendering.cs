// Stand-in for Unity's rendering and audio components. Nothing is drawn or heard: materials, meshes,
// sprites and clips are placeholders that keep the values the scripts set and read. A renderer is
// visible while it is in front of the main camera and within its far clip plane.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name; Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source) : this(source.m_Shader)
        {
            color = source.color; name = source.name;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
        }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Keeps only the texture; the rect and pivot are dropped, where Unity's sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
        /// <summary>The combined mesh covers the placed bounds of all its parts.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            bool first = true;
            var b = new Bounds();
            foreach (var c in combine.Where(c => c.mesh != null))
                for (int i = 0; i < 8; i++)
                {
                    var m = c.mesh.bounds;
                    var corner = m.center + Vector3.Scale(m.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    var p = c.transform.MultiplyPoint(corner);
                    if (first) { b = new Bounds(p, Vector3.zero); first = false; } else b.Encapsulate(p);
                }
            bounds = b;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials;
        bool instanced, visible;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        /// <summary>A copy of the shared material owned by this renderer, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { sharedMaterial = sharedMaterial == null ? new Material(Shader.Find("Standard")) : new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
        /// <summary>
        /// Hands back the shared array itself when it has entries, without the per-renderer copies
        /// Unity makes of each material.
        /// </summary>
        public Material[] materials => sharedMaterials != null && sharedMaterials.Length > 0 ? sharedMaterials : (sharedMaterials = new[] { material });
        public bool isVisible => visible;
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh;
                return mesh == null ? new Bounds(transform.position, Vector3.zero)
                    : new Bounds(transform.TransformPoint(mesh.bounds.center), Vector3.Scale(mesh.bounds.size, transform.lossyScale));
            }
        }

        internal void CheckVisibility(Camera cam)
        {
            bool now = false;
            if (cam != null && enabled && gameObject.activeInHierarchy)
            {
                var d = bounds.center - cam.transform.position;
                now = Vector3.Dot(d, cam.transform.forward) > 0 && d.magnitude <= cam.farClipPlane;
            }
            if (now == visible) return;
            visible = now;
            gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public void SetPosition(int index, Vector3 position)
        {
            // Grows the array past its end; Unity's SetPosition needs the index below
            // positionCount and logs an error otherwise.
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public float far { get => farClipPlane; set => farClipPlane = value; }
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        /// <summary>The camera that renders, while it renders (the visibility step); null elsewhere, as in Update.</summary>
        public static Camera current { get; internal set; }
    }

    public class TerrainData : Object
    {
        public Vector3 size = new Vector3(1000, 600, 1000);
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        /// <summary>A terrain object with its flat collider over the data's area.</summary>
        public static GameObject CreateTerrainGameObject(TerrainData data)
        {
            var go = new GameObject("Terrain") { tag = "Terrain" };
            go.AddComponent<Terrain>().terrainData = data;
            // A flat BoxCollider stands in for the TerrainCollider Unity adds.
            var col = go.AddComponent<BoxCollider>();
            col.center = new Vector3(data.size.x / 2, 0, data.size.z / 2);
            col.size = new Vector3(data.size.x, 0, data.size.z);
            return go;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays nothing; isPlaying holds for the clip's length (real time) after Play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        float startedAt = float.NegativeInfinity;
        public void Play() => startedAt = Time.unscaledTime;
        public void Stop() => startedAt = float.NegativeInfinity;
        public bool isPlaying => clip != null && Time.unscaledTime - startedAt < clip.length;
    }
}
