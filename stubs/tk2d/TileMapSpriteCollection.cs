// Stand-in for the 2D Toolkit sprite collection and sprite definitions, as the tile map builders read them.
using UnityEngine;

// The sprites tiles are drawn with, and the materials their definitions point at.
public class tk2dSpriteCollectionData
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
    public Material[] materials = new Material[0];
}

// One sprite's geometry (local to the tile) and its collider.
public class tk2dSpriteDefinition
{
    public enum ColliderType
    {
        Unset,
        None,
        Box,
        Mesh,
    }

    public Vector3[] positions = new Vector3[0];
    public Vector2[] uvs = new Vector2[0];
    public int[] indices = new int[0];
    public int materialId;
    // [0] is the centre of the sprite's untrimmed box, [1] its size.
    public Vector3[] untrimmedBoundsData = new Vector3[] { Vector3.zero, Vector3.zero };

    public ColliderType colliderType = ColliderType.Unset;
    // Box: [0] the centre, [1] the half extents. Mesh: the collider's vertices.
    public Vector3[] colliderVertices = new Vector3[0];
    public int[] colliderIndicesFwd = new int[0];
}
