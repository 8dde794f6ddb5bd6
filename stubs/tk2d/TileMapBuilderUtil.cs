// Stand-in for the 2D Toolkit tile map builders' shared helpers (BuilderUtil): raw tiles, flags and loop order.
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    public static class BuilderUtil
    {
        const int tileMask = 0x00ffffff;

        // The sprite id of a raw tile, or -1 for an empty one.
        public static int GetTileFromRawTile(int rawTile)
        {
            if (rawTile == -1)
                return -1;
            return rawTile & tileMask;
        }

        public static bool IsRawTileFlagSet(int rawTile, tk2dTileFlags flag)
        {
            if (rawTile == -1)
                return false;
            return (rawTile & (int)flag) != 0;
        }

        // Visits a chunk's columns and rows from the sort method's corner; the end values are one step past the last.
        public static void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int w, int h,
            out int x0, out int x1, out int dx, out int y0, out int y1, out int dy)
        {
            bool fromRight = sortMethod == tk2dTileMapData.SortMethod.BottomRight || sortMethod == tk2dTileMapData.SortMethod.TopRight;
            bool fromTop = sortMethod == tk2dTileMapData.SortMethod.TopLeft || sortMethod == tk2dTileMapData.SortMethod.TopRight;
            if (fromRight) { x0 = w - 1; x1 = -1; dx = -1; }
            else { x0 = 0; x1 = w; dx = 1; }
            if (fromTop) { y0 = h - 1; y1 = -1; dy = -1; }
            else { y0 = 0; y1 = h; dy = 1; }
        }

        // A sprite vertex turned a quarter turn anticlockwise (Rot90), then mirrored (FlipX, FlipY), about the tile's
        // centre (the sprite's untrimmedBoundsData[0]).
        public static Vector3 ApplySpriteVertexTileFlags(tk2dTileMap tileMap, tk2dSpriteDefinition spriteDef, Vector3 pos,
            bool flipH, bool flipV, bool rot90)
        {
            Vector3 centre = spriteDef.untrimmedBoundsData[0];
            Vector3 p = pos - centre;
            if (rot90)
                p = new Vector3(-p.y, p.x, p.z);
            if (flipH)
                p.x = -p.x;
            if (flipV)
                p.y = -p.y;
            return centre + p;
        }
    }
}
