// Stand-in for Unity's terrain: Terrain (its settings kept), TerrainData with its splat prototypes, and Tree.
using System.Linq;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
        public float detailObjectDistance { get; set; } = 80;
        public float basemapDistance { get; set; } = 1000;
        public float heightmapPixelError { get; set; } = 5;
    }

    public sealed class TerrainData : Object
    {
        SplatPrototype[] splats = new SplatPrototype[0];
        /// <summary>As Unity: reading gives copies, so edits take effect only when assigned back.</summary>
        public SplatPrototype[] splatPrototypes
        {
            get => splats.Select(s => s?.Copy()).ToArray();
            set => splats = (value ?? new SplatPrototype[0]).Select(s => s?.Copy()).ToArray();
        }
    }

    public sealed class SplatPrototype
    {
        public Texture2D texture;
        public Texture2D normalMap;
        public Vector2 tileSize = new Vector2(15, 15);
        public Vector2 tileOffset = Vector2.zero;
        internal SplatPrototype Copy() => (SplatPrototype)MemberwiseClone();
    }

    public sealed class Tree : Component { }
}
