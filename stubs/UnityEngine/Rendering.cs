// Stand-in for the Unity engine: textures, shaders, materials, meshes, renderers, colliders,
// LOD groups and cameras. Nothing is drawn; each keeps what the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGBA32 = 4 }
    public enum LODFadeMode { None, CrossFade, SpeedTree }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// RGBA bytes, rows from the bottom of the image up.
        /// </summary>
        byte[] data;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            data = new byte[width * height * 4];
        }

        public void LoadRawTextureData(byte[] raw) => data = (byte[])raw.Clone();

        public void Apply() { }

        Color Pixel(int x, int y)
        {
            x = System.Math.Clamp(x, 0, width - 1);
            y = System.Math.Clamp(y, 0, height - 1);
            int i = (y * width + x) * 4;
            return new Color(data[i] / 255f, data[i + 1] / 255f, data[i + 2] / 255f, data[i + 3] / 255f);
        }

        /// <summary>
        /// Bilinear between the four nearest pixel centres; v = 0 is the bottom row.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = (int)System.Math.Floor(fx), y0 = (int)System.Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color Lerp(Color a, Color b, float t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            return Lerp(Lerp(Pixel(x0, y0), Pixel(x0 + 1, y0), tx), Lerp(Pixel(x0, y0 + 1), Pixel(x0 + 1, y0 + 1), tx), ty);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, so this never returns null. Unity returns null for a shader
        /// it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; }

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public class LODGroup : Component
    {
        LOD[] lods = new LOD[0];
        public LODFadeMode fadeMode;
        public bool animateCrossFading;
        public float size;

        public void SetLODs(LOD[] scenes) => lods = scenes.ToArray();
        public LOD[] GetLODs() => lods.ToArray();

        /// <summary>
        /// Sets size to the longest side of the box around the vertices of every renderer in the LODs.
        /// </summary>
        public void RecalculateBounds()
        {
            var points = lods.SelectMany(l => l.renderers).Where(r => r.GetComponent<MeshFilter>()?.mesh != null)
                .SelectMany(r => r.GetComponent<MeshFilter>().mesh.vertices.Select(v => r.transform.position + r.transform.rotation * v)).ToList();
            if (points.Count > 0)
                size = new[] { points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y), points.Max(p => p.z) - points.Min(p => p.z) }.Max();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera in the scene.
        /// </summary>
        public static Camera main => EngineLoop.ActiveObjects().Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
