// Stand-in for Tiled2Unity's TiledMap, written from its callers (Adjust, Background): the map's size in
// tiles, the tile size in pixels and the export scale. Not Tiled2Unity's code.
using UnityEngine;

namespace Tiled2Unity
{
    public class TiledMap : MonoBehaviour
    {
        public int TilesWide;
        public int TilesHigh;
        public int TileWidth;
        public int TileHeight;
        public float ExportScale = 1;

        public int GetMapWidthInPixels() => TilesWide * TileWidth;
        public int GetMapHeightInPixels() => TilesHigh * TileHeight;
        public float GetMapWidthInPixelsScaled() => GetMapWidthInPixels() * ExportScale;
        public float GetMapHeightInPixelsScaled() => GetMapHeightInPixels() * ExportScale;
    }
}
