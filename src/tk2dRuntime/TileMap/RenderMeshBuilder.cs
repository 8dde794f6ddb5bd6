/*
 * Builds the render meshes for a tile map's chunks. Build walks every non-empty layer's chunk
 * grid, picks chunks whose sprite or color chunk is dirty (or all when forced), clears their old
 * mesh and calls BuildForChunk for non-empty ones. BuildForChunk turns each tile's sprite
 * definition into positioned vertices, UVs and colors. It sorts triangle indices into one list per
 * sprite-collection material, then writes one submesh for each material that received triangles
 * and assigns the matching materials to the chunk's renderer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace tk2dRuntime.TileMap
{
    /// <summary>
    /// Builds render data for TileMap object
    /// </summary>
    public static class RenderMeshBuilder
    {
        /// <summary>
        /// Vertices are local to the chunk; baseY is the chunk's first row in the whole map and
        /// only decides which rows get the odd-row offset.
        /// </summary>
        static public void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY) {
            List<Vector3> vlist = new List<Vector3>();
            List<Color> clist = new List<Color>();
            List<Vector2> uvlist = new List<Vector2>();

            int[] rawTiles = chunk.spriteIds;
            Vector3 tileSize = tileMap.data.tileSize;
            int numTilesInSpritesheet = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
            Object[] spawnedPrefabs = tileMap.data.tilePrefabs;
            Color32 colorToUse = (useColor && tileMap.ColorChannel != null) ? tileMap.ColorChannel.clearColor : Color.white;

            // turn off colours per vertex if we need, we may have generated a ton of data but thats ok
            if (colorChunk == null || colorChunk.colors.Length == 0)
                useColor = false;

            int ix, ixEnd, ixStep, iy, iyEnd, iyStep;
            // Loops run from start until they hit the end value by the given step, so tiles, and
            // thus each submesh's triangles, are emitted in the order the sort method chooses.
            BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, tileMap.partitionSizeX, tileMap.partitionSizeY,
                out ix, out ixEnd, out ixStep,
                out iy, out iyEnd, out iyStep);

            float tileOffsetX = 0.0f, tileOffsetY = 0.0f;
            tileMap.data.GetTileOffset(out tileOffsetX, out tileOffsetY);

            // material ids per submesh
            // indexed by submesh id, list contains all the indices targeting that list
            List<int>[] buildMaterialIndices = new List<int>[tileMap.SpriteCollectionInst.materials.Length];
            for (int j = 0; j < buildMaterialIndices.Length; ++j)
            {
                buildMaterialIndices[j] = new List<int>();
            }
            
            // Colors sit on tile corners, so a row holds one more entry than tiles; with
            // partitionSizeX 32 the stride is 33 and tile (2,1) reads its first corner at 1*33+2 =
            // 35.
            int colorStride = tileMap.partitionSizeX + 1;
			
            for (int iy_c = iy; iy_c != iyEnd; iy_c += iyStep)
            {
                // Odd map rows are shifted sideways by tileOffsetX tiles; for baseY 32 and iy_c 1
                // the map row is 33, so the shift applies.
                float ifx = ((baseY + iy_c) % 2) * tileOffsetX;
                for (int ix_c = ix; ix_c != ixEnd; ix_c += ixStep)
                {
                    // Chunk tile ids are row-major with partitionSizeX entries per row.
                    int rawTile = rawTiles[iy_c * tileMap.partitionSizeX + ix_c];

                    // may have flags or prefab stuff in here
                    int tile = BuilderUtil.GetTileFromRawTile(rawTile);
					
                    // get a tile's flipXY and rot90 setting
                    bool tileFlipX = false, tileFlipY = false, tileRot90 = false; // clear flags
                    tileFlipX = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipX);
                    tileFlipY = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipY);
                    tileRot90 = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.Rot90);

					Vector3 currTileStart = new Vector3(tileSize.x * (ix_c + ifx), tileSize.y * (iy_c + 0), 0.0f);
					
                    // The range check runs first, so spawnedPrefabs is never read with an empty
                    // tile id; prefab tiles are only skipped when skipPrefabs is set.
                    if ((tile < 0 || tile >= numTilesInSpritesheet) ||
                        (skipPrefabs && spawnedPrefabs[tile])) {
                        continue;
                    }
					
					// get the sprite to render
                    tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[tile];
					
					// get ready to build the vertex data
                    int currIndex = vlist.Count;
					
					// define the vertex data from the sprite
                    for (int i = 0; i < def.positions.Length; ++i)
                    {
                        Vector3 op = BuilderUtil.ApplySpriteVertexTileFlags(tileMap, def, def.positions[i], tileFlipX, tileFlipY, tileRot90);
                        if (useColor)
                        {
							Color topLeft = colorChunk.colors[(iy_c * colorStride) + ix_c];
							Color topRight = colorChunk.colors[(iy_c * colorStride) + ix_c + 1];
							Color bottomLeft = colorChunk.colors[((iy_c + 1) * colorStride) + ix_c];
							Color bottomRight = colorChunk.colors[((iy_c + 1) * colorStride) + ix_c + 1];
							
							// Vertex position relative to the tile, shifted by half a tile so it
							// runs 0..tileSize; with tileSize 1, a vertex at center+(0.5,-0.5)
							// gives lerpLeft 1 and lerpTop 0, i.e. the corner colour at (ix_c+1,
							// iy_c).
							Vector3 offsetFromCenter = op - def.untrimmedBoundsData[0];
							Vector3 offsetInTile = offsetFromCenter + (tileMap.data.tileSize * 0.5f);
							float lerpLeft = Mathf.Clamp01(offsetInTile.x / tileMap.data.tileSize.x);
							float lerpTop = Mathf.Clamp01(offsetInTile.y / tileMap.data.tileSize.y); 
							
							// weighted average
							Color newColor = Color.Lerp(Color.Lerp(topLeft, topRight, lerpLeft), Color.Lerp(bottomLeft, bottomRight, lerpLeft), lerpTop);
							clist.Add(newColor);
						}
                        else
                            clist.Add(colorToUse);

                        vlist.Add(currTileStart + op);
                        uvlist.Add(def.uvs[i]);
                    }

                    // Flipping on exactly one axis mirrors the sprite and reverses its triangle
                    // winding; reading a triangle list backwards reverses each triangle again.
                    // Flipping both axes cancels out.
                    bool flipEvenOddIndex = false;
                    if (tileFlipX)
                        flipEvenOddIndex = !flipEvenOddIndex;
                    if (tileFlipY)
                        flipEvenOddIndex = !flipEvenOddIndex;

                    // The sprite's materialId chooses which submesh list its triangles join.
                    List<int> idxList = buildMaterialIndices[def.materialId];
                    for (int i = 0; i < def.indices.Length; ++i)
                    {
                        int indexIndex = flipEvenOddIndex ? (def.indices.Length - 1 - i) : i;
                        idxList.Add(currIndex + def.indices[indexIndex]);
                    }
                }
            }

            // Build the rendermesh, with submesh per material
            if (chunk.mesh == null) {
                chunk.mesh = new Mesh();
            }
            chunk.mesh.vertices = vlist.ToArray();
            chunk.mesh.uv = uvlist.ToArray();
            chunk.mesh.colors = clist.ToArray();

            // usedMaterials and the submesh loop walk buildMaterialIndices in the same order, so
            // submesh n gets the nth used material; with materials 0 and 2 used, submesh 1 draws
            // with material 2.
            List<Material> usedMaterials = new List<Material>();
            int materialId = 0;
            int nonEmptySubMeshCount = 0;
            foreach (List<int> list in buildMaterialIndices) {
                if (list.Count > 0) {
                    usedMaterials.Add(tileMap.SpriteCollectionInst.materials[materialId]);
                    nonEmptySubMeshCount++;
                }
                materialId++;
            }

            // With no triangles at all, the submesh count and renderer materials are left
            // untouched.
            if (nonEmptySubMeshCount > 0) {
                chunk.mesh.subMeshCount = nonEmptySubMeshCount;
                chunk.gameObject.renderer.materials = usedMaterials.ToArray();

                int submesh = 0;
                foreach (List<int> list in buildMaterialIndices) {
                    if (list.Count > 0) {
                        chunk.mesh.SetTriangles(list.ToArray(), submesh);
                        submesh++;
                    }
                }
            }
            chunk.mesh.RecalculateBounds();
			
			
            // The chunk's GameObject must already have a MeshFilter; none is added here.
            MeshFilter meshFilter = chunk.gameObject.GetComponent<MeshFilter>();
            meshFilter.sharedMesh = chunk.mesh;
        }

        // Build mesh data for given TileMap
        static public void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild) {
			
            // Outside edit mode prefab tiles are left out of the render mesh; in edit mode their
            // sprite is drawn.
            bool skipPrefabs = editMode ? false : true;
            bool onlyDirty = !forceBuild;

            int numLayers = tileMap.data.NumLayers;
            for (int layer = 0; layer < numLayers; ++layer)
            {
                Layer currLayer = tileMap.Layers[layer];
				if (currLayer.IsEmpty)
					continue;
				LayerInfo layerInfo = tileMap.data.Layers[layer];
                // color channel might be cleared
                bool useColor = !tileMap.ColorChannel.IsEmpty && tileMap.data.Layers[layer].useColor;
				
                for (int y = 0; y < currLayer.numRows; ++y)
                {
                    int baseY = y * currLayer.divY;
                    for (int x = 0; x < currLayer.numColumns; ++x)
                    {
                        int baseX = x * currLayer.divX;

                        SpriteChunk chunk = currLayer.GetChunk(x, y);
                        ColorChunk colorChunk = tileMap.ColorChannel.GetChunk(x, y);

                        bool colorChunkDirty = colorChunk != null && colorChunk.Dirty;
                        // A dirty color chunk alone is enough to rebuild, since vertex colors live
                        // in the render mesh.
                        if (onlyDirty && !colorChunkDirty && !chunk.Dirty)
                            continue; // don't touch unchanged chunks

                        // Clearing happens before the empty check so a chunk that became empty
                        // loses its old geometry.
                        if (chunk.mesh != null)
                            chunk.mesh.Clear();

                        if (chunk.IsEmpty)
                            continue; // don't touch empty chunks
						
                        // Equivalent to editMode || !skipMeshGeneration; when false the cleared
                        // mesh stays empty.
                        if (editMode || (!editMode && !layerInfo.skipMeshGeneration))
                        {
                            BuildForChunk(tileMap, chunk, colorChunk, useColor, skipPrefabs, baseX, baseY);
                        }

                        if (chunk.mesh != null)
                            tileMap.TouchMesh(chunk.mesh);
                    }
                }
            }
        }
    }
}
