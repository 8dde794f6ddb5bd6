// Stand-in for the 2D Toolkit tile map (tk2dTileMap) and its data, as the tile map builders in src/tk2dRuntime/TileMap read them.
using UnityEngine;
using tk2dRuntime.TileMap;

// A tile map: layers of sprite chunks, a colour channel and the sprite collection its tiles come from.
public class tk2dTileMap : MonoBehaviour
{
    public tk2dTileMapData data;
    public tk2dSpriteCollectionData SpriteCollectionInst;
    public ColorChannel ColorChannel = new ColorChannel();
    public Layer[] Layers = new Layer[0];

    // Tiles per chunk in x and y; the layers' divX and divY.
    public int partitionSizeX = 32;
    public int partitionSizeY = 32;

    // Called for each chunk mesh a build touched; meshes here need nothing more.
    public void TouchMesh(Mesh mesh)
    {
    }
}

// The tile map's settings.
[System.Serializable]
public class tk2dTileMapData
{
    // The corner the builders start each chunk from, which fixes the draw order of the tiles.
    public enum SortMethod
    {
        BottomLeft,
        TopLeft,
        BottomRight,
        TopRight,
    }

    public Vector3 tileSize = Vector3.one;
    public SortMethod sortMethod = SortMethod.BottomLeft;

    // The offset, in tiles, of every odd row (the builders shift odd rows along x by tileOffsetX).
    public float tileOffsetX = 0.0f;
    public float tileOffsetY = 0.0f;

    // Per sprite id: the prefab placed for that tile instead of a drawn sprite, or null.
    public Object[] tilePrefabs = new Object[0];
    public LayerInfo[] Layers = new LayerInfo[0];

    public int NumLayers { get { return Layers.Length; } }

    public void GetTileOffset(out float x, out float y)
    {
        x = tileOffsetX;
        y = tileOffsetY;
    }
}

// Tile flags kept in the high bits of a raw tile; the low 24 bits are the sprite id.
public enum tk2dTileFlags
{
    None = 0,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
