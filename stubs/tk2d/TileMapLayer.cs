// Stand-in for the 2D Toolkit tile map's layers, sprite chunks, colour channel and colour chunks.
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    // One layer of tiles, cut into chunks of divX by divY tiles.
    public class Layer
    {
        public int divX;
        public int divY;
        public int numColumns;
        public int numRows;
        SpriteChunk[] spriteChannel;

        // Every tile starts empty (-1).
        public Layer(int width, int height, int divX, int divY)
        {
            this.divX = divX;
            this.divY = divY;
            numColumns = (width + divX - 1) / divX;
            numRows = (height + divY - 1) / divY;
            spriteChannel = new SpriteChunk[numColumns * numRows];
            for (int i = 0; i < spriteChannel.Length; ++i)
            {
                spriteChannel[i] = new SpriteChunk(divX * divY);
            }
        }

        public SpriteChunk GetChunk(int x, int y)
        {
            return spriteChannel[y * numColumns + x];
        }

        // Puts a raw tile (sprite id with flags, or -1) at tile x, y and marks its chunk dirty.
        public void SetRawTile(int x, int y, int rawTile)
        {
            SpriteChunk chunk = GetChunk(x / divX, y / divY);
            chunk.spriteIds[(y % divY) * divX + x % divX] = rawTile;
            chunk.Dirty = true;
        }

        public bool IsEmpty
        {
            get
            {
                foreach (SpriteChunk chunk in spriteChannel)
                {
                    if (!chunk.IsEmpty)
                        return false;
                }
                return true;
            }
        }
    }

    // The tiles of one chunk, row by row, and the objects that show them.
    public class SpriteChunk
    {
        public int[] spriteIds;
        public bool Dirty;
        // Holds a MeshFilter and a Renderer for the render mesh; gets a MeshCollider for the collider mesh.
        public GameObject gameObject;
        public Mesh mesh;
        public Mesh colliderMesh;
        public MeshCollider meshCollider;

        public SpriteChunk(int numTiles)
        {
            spriteIds = new int[numTiles];
            for (int i = 0; i < numTiles; ++i)
            {
                spriteIds[i] = -1;
            }
        }

        // No tile in it.
        public bool IsEmpty
        {
            get
            {
                foreach (int rawTile in spriteIds)
                {
                    if (BuilderUtil.GetTileFromRawTile(rawTile) >= 0)
                        return false;
                }
                return true;
            }
        }

        public void DestroyColliderData(tk2dTileMap tileMap)
        {
            if (colliderMesh != null)
                Object.DestroyImmediate(colliderMesh);
            if (meshCollider != null)
                Object.DestroyImmediate(meshCollider);
            colliderMesh = null;
            meshCollider = null;
        }
    }

    // Colours at tile corners, per chunk; with no chunks the map has none.
    public class ColorChannel
    {
        public Color clearColor = Color.white;
        public int numColumns;
        public ColorChunk[] chunks = new ColorChunk[0];

        public bool IsEmpty { get { return chunks.Length == 0; } }

        public ColorChunk GetChunk(int x, int y)
        {
            if (IsEmpty)
                return null;
            return chunks[y * numColumns + x];
        }
    }

    // (divX + 1) * (divY + 1) corner colours, row by row.
    public class ColorChunk
    {
        public Color32[] colors = new Color32[0];
        public bool Dirty;
    }
}
