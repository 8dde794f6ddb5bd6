using tk2dRuntime.TileMap;
using UnityEngine;
using Xunit;

public class TileMapTests : GameTest
{
	// A 2 by 2 map of 1 by 1 tiles in one chunk: tile (0, 0) flipped in x, (1, 0) and (1, 1) plain, (0, 1) empty.
	// The one sprite is a unit quad drawn with the second material and has a box collider half a unit deep each side.
	static tk2dTileMap MakeMap(Material[] materials)
	{
		tk2dSpriteDefinition def = new tk2dSpriteDefinition();
		def.positions = new Vector3[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
		def.uvs = new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
		def.indices = new int[] { 0, 3, 1, 2, 3, 0 };
		def.materialId = 1;
		def.untrimmedBoundsData = new Vector3[] { new Vector3(0.5f, 0.5f, 0), Vector3.one };
		def.colliderType = tk2dSpriteDefinition.ColliderType.Box;
		def.colliderVertices = new Vector3[] { new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0.5f) };

		tk2dTileMap map = new GameObject("TileMap").AddComponent<tk2dTileMap>();
		map.SpriteCollectionInst = new tk2dSpriteCollectionData();
		map.SpriteCollectionInst.spriteDefinitions = new tk2dSpriteDefinition[] { def };
		map.SpriteCollectionInst.materials = materials;
		map.data = new tk2dTileMapData();
		map.data.tilePrefabs = new Object[1];
		map.data.Layers = new LayerInfo[] { new LayerInfo() };
		map.partitionSizeX = map.partitionSizeY = 2;
		Layer layer = new Layer(2, 2, 2, 2);
		layer.SetRawTile(0, 0, 0 | (int)tk2dTileFlags.FlipX);
		layer.SetRawTile(1, 0, 0);
		layer.SetRawTile(1, 1, 0);
		map.Layers = new Layer[] { layer };
		GameObject chunkObject = new GameObject("Chunk");
		chunkObject.AddComponent<MeshFilter>();
		chunkObject.AddComponent<MeshRenderer>();
		layer.GetChunk(0, 0).gameObject = chunkObject;
		return map;
	}

	[Fact]
	public void J34_tile_map_render_and_collider_meshes()
	{
		Material[] materials = { new Material((Shader)null), new Material((Shader)null) };
		tk2dTileMap map = MakeMap(materials);
		SpriteChunk chunk = map.Layers[0].GetChunk(0, 0);

		RenderMeshBuilder.Build(map, false, true);
		Mesh mesh = chunk.gameObject.GetComponent<MeshFilter>().sharedMesh;
		Assert.Same(chunk.mesh, mesh);
		Assert.Same(materials[1], Assert.Single(chunk.gameObject.renderer.sharedMaterials));
		// Three quads; the flipped one is mirrored about its centre and its triangles are wound backwards.
		Vector3[] vertices = mesh.vertices;
		Assert.Equal(12, vertices.Length);
		Assert.Equal(new Vector3(1, 0, 0), vertices[0]);
		Assert.Equal(new Vector3(0, 1, 0), vertices[3]);
		Assert.Equal(new Vector3(1, 0, 0), vertices[4]);
		Assert.Equal(new Vector3(2, 2, 0), vertices[11]);
		Assert.Equal(new Vector2(0, 0), mesh.uv[0]);
		Assert.Equal(new int[] { 0, 3, 2, 1, 3, 0, 4, 7, 5, 6, 7, 4, 8, 11, 9, 10, 11, 8 }, mesh.GetTriangles(0));

		// Three boxes of 8 corners (8 triangles each) weld to 16 points; both copies of each of the two walls
		// between touching tiles go.
		PhysicMaterial ice = new PhysicMaterial("Ice");
		map.data.Layers[0].physicMaterial = ice;
		ColliderBuilder.Build(map, true);
		Assert.Same(chunk.meshCollider, chunk.gameObject.GetComponent<MeshCollider>());
		Assert.Same(ice, chunk.meshCollider.sharedMaterial);
		Mesh collider = chunk.meshCollider.sharedMesh;
		Vector3[] points = collider.vertices;
		int[] triangles = collider.triangles;
		Assert.Equal(16, points.Length);
		Assert.Equal(48, triangles.Length);
		// Six triangles lie on each of the planes x = 1 and y = 1; the two facing the empty tile stay.
		int onX1 = 0, onY1 = 0;
		for (int i = 0; i < triangles.Length; i += 3)
		{
			Vector3 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
			if (a.x == 1 && b.x == 1 && c.x == 1) onX1++;
			if (a.y == 1 && b.y == 1 && c.y == 1) onY1++;
		}
		Assert.Equal(2, onX1);
		Assert.Equal(2, onY1);

		// With no colliding tiles left, the rebuild drops the chunk's collider.
		map.SpriteCollectionInst.spriteDefinitions[0].colliderType = tk2dSpriteDefinition.ColliderType.None;
		ColliderBuilder.Build(map, true);
		Assert.Null(chunk.meshCollider);
		Assert.Null(chunk.gameObject.GetComponent<MeshCollider>());
	}

	[Fact]
	public void J34_demo_coin_animates_only_while_visible()
	{
		EngineHost.BeginBuild();
		GameObject coin = new GameObject("Coin");
		tk2dTileMapDemoCoin script = coin.AddComponent<tk2dTileMapDemoCoin>();
		script.animator = coin.AddComponent<tk2dSpriteAnimator>();
		tk2dTileMapDemoCoin unset = new GameObject("Unset").AddComponent<tk2dTileMapDemoCoin>();
		EngineHost.EndBuild();

		Assert.False(script.animator.enabled);
		coin.SendMessage("OnBecameVisible");
		Assert.True(script.animator.enabled);
		coin.SendMessage("OnBecameInvisible");
		Assert.False(script.animator.enabled);
		Assert.False(unset.enabled);
	}
}
