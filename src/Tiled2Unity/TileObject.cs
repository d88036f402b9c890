/*
 * TmxObject component holding the raw horizontal and vertical flip flags and the tile's imported
 * width and height.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileObject : TmxObject
    {
        [Header("Tmx Tile Object Properties (Raw Data)")]
        public bool TmxFlippingHorizontal;
        public bool TmxFlippingVertical;

        [Header("Tile Object Properties")]
        [Tooltip("Imported Tile Width (after scaling and transforms applied)")]
        public float TileWidth;
        [Tooltip("Imported Tile Height (after scaling and transforms applied)")]
        public float TileHeight;
    }
}
