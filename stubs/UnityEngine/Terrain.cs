// Stand-in for the Unity engine: Terrain, TerrainData, TerrainCollider and TerrainLayer. Heights
// are kept as fractions of the height span, from 0 to 1.
namespace UnityEngine
{
    public class TerrainData : Object
    {
        float[,] heights = new float[1, 1];
        float[,,] alphamaps = new float[0, 0, 0];
        public int heightmapResolution { get => heights.GetLength(0); set => heights = new float[value, value]; }
        public Vector3 size;
        public int alphamapResolution = 512;
        public TerrainLayer[] terrainLayers = new TerrainLayer[0];

        /// <summary>
        /// Values indexed [y, x], from 0 to 1.
        /// </summary>
        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++)
                    heights[yBase + y, xBase + x] = values[y, x];
        }

        public void SetAlphamaps(int x, int y, float[,,] map) => alphamaps = (float[,,])map.Clone();

        public float[,,] GetAlphamaps(int x, int y, int width, int height) => (float[,,])alphamaps.Clone();

        /// <summary>
        /// The height at normalized coordinates, in world units above the terrain's base.
        /// </summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            int last = heights.GetLength(0) - 1;
            float fx = Mathf.Clamp01(x) * last, fy = Mathf.Clamp01(y) * last;
            int x0 = (int)fx, y0 = (int)fy, x1 = System.Math.Min(x0 + 1, last), y1 = System.Math.Min(y0 + 1, last);
            float tx = fx - x0, ty = fy - y0;
            float bottom = heights[y0, x0] + (heights[y0, x1] - heights[y0, x0]) * tx;
            float top = heights[y1, x0] + (heights[y1, x1] - heights[y1, x0]) * tx;
            return (bottom + (top - bottom) * ty) * size.y;
        }
    }

    public class TerrainLayer : Object
    {
        public Texture2D diffuseTexture;
        public Vector2 tileSize;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public Material materialTemplate;

        /// <summary>
        /// The height in world units above the terrain's own position at that world point.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition)
        {
            Vector3 local = worldPosition - transform.position;
            return terrainData.GetInterpolatedHeight(local.x / terrainData.size.x, local.z / terrainData.size.z);
        }
    }

    public class TerrainCollider : Collider
    {
        public TerrainData terrainData;
    }
}
