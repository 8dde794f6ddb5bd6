using System.Collections.Generic;
using UnityEngine;

namespace tk2dRuntime.TileMap
{
    /// <summary>
    /// Builds collider data for tileMap
    /// </summary>
    public static class ColliderBuilder
    {
        /// <summary>
        /// Rebuilds collider meshes for every chunk of every layer that has generateCollider set.
        /// Chunks are skipped if they are clean (unless forceBuild) or empty.
        /// </summary>
        static public void Build(tk2dTileMap tileMap, bool forceBuild)
        {
            int numLayers = tileMap.Layers.Length;
            for (int layer = 0; layer < numLayers; ++layer)
            {
                Layer currLayer = tileMap.Layers[layer];
                // When generateCollider is off, this pass never rebuilds or destroys the layer's
                // existing collider data.
                if (currLayer.IsEmpty || !tileMap.data.Layers[layer].generateCollider)
                    continue;

                for (int y = 0; y < currLayer.numRows; ++y)
                {
                    int baseY = y * currLayer.divY;
                    for (int x = 0; x < currLayer.numColumns; ++x)
                    {
                        int baseX = x * currLayer.divX;

                        SpriteChunk chunk = currLayer.GetChunk(x, y);
                        if (!forceBuild && !chunk.Dirty)
                            continue; // don't touch unchanged chunks

                        if (chunk.IsEmpty)
                            continue; // don't touch empty chunks

                        BuildForChunk(tileMap, chunk, baseX, baseY);
                        
                        // Sync physic material with actual collider
                        PhysicMaterial pm = tileMap.data.Layers[layer].physicMaterial;
                        if (pm != null && chunk.meshCollider != null)
                            chunk.meshCollider.sharedMaterial = pm;
                    }
                }
                
            }
        }
        
        static public void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY) {
            
			Vector3[] vertices = new Vector3[0];
			int[] indices = new int[0];
		
			// generate vertices for sprites in chunk
			BuildLocalMeshForChunk(tileMap, chunk, baseX, baseY, ref vertices, ref indices);
		
			// weld vertices and remove duplicate faces
			if(indices.Length > 6)
			{
				vertices = WeldVertices(vertices, ref indices);
				indices = RemoveDuplicateFaces(indices);
			}
		
			// No vertices means no colliding tiles in the chunk, so the old collider data is
			// removed rather than left stale.
			if (vertices.Length > 0) {
                if (chunk.colliderMesh != null)
                {
                    // The previous mesh is destroyed before a new one is created so repeated
                    // rebuilds do not pile up Mesh objects. DestroyImmediate also works in edit
                    // mode, where Object.Destroy is not allowed.
                    Object.DestroyImmediate(chunk.colliderMesh);
                    chunk.colliderMesh = null;
                }

				// first time initialization
				if (chunk.meshCollider == null) {
					// Reuse a MeshCollider already on the object so a rebuild never adds a second
					// one.
					chunk.meshCollider = chunk.gameObject.GetComponent<MeshCollider>();
                    if (chunk.meshCollider == null)
                    {
					    chunk.meshCollider = chunk.gameObject.AddComponent<MeshCollider>();
                    }
				}

                chunk.colliderMesh = new Mesh();
                chunk.colliderMesh.vertices = vertices;
                chunk.colliderMesh.triangles = indices;
                chunk.colliderMesh.RecalculateBounds();
                chunk.meshCollider.sharedMesh = chunk.colliderMesh;
            }
            else
            {
                // Destroy any existing unneeded data
                chunk.DestroyColliderData(tileMap);
            }
        }

        /// <summary>
        /// Generate the geometry for a chunk based on the sprite data for every tile in the chunk.
        /// </summary>
        private static void BuildLocalMeshForChunk(tk2dTileMap tileMap, SpriteChunk chunk, int baseX, int baseY,
            ref Vector3[] vertices, ref int[] indices)
        {
            List<Vector3> cvertices = new List<Vector3>();
            List<int> cindices = new List<int>();
		
		
			int numTilesInSpritesheet = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
		
		    int[] spriteIds = chunk.spriteIds;
		    Vector3 tileSize = tileMap.data.tileSize;
		
		    Object[] spawnedPrefabs = tileMap.data.tilePrefabs;


            float tileOffsetX = 0.0f, tileOffsetY = 0.0f;
            tileMap.data.GetTileOffset(out tileOffsetX, out tileOffsetY);
		
			// Loop through all the tiles in the partition
			// tileMap.partitionSize is the chunk size.
			// These loops work specifically so we add faces in an order that controls which faces are redundant
			for (int iy = 0; iy < tileMap.partitionSizeY; ++iy)
			{
				// Fetch tile info needed to figure out the spacing for this row
				float ifx = (baseY + iy) % 2;
				
				for (int ix = 0; ix < tileMap.partitionSizeX; ++ix)
				{
					// Figure out 3D position in Unity space
					int rawTile = spriteIds[iy * tileMap.partitionSizeX + ix];
					int tile = BuilderUtil.GetTileFromRawTile(rawTile);
					// Odd rows, counted from the map origin (baseY + iy), are shifted right by
					// tileOffsetX tiles. Example: tileSize.x 1, tileOffsetX 0.5, absolute row 3,
					// ix 2 gives x = 2.5.
					Vector3 currTileStart = new Vector3(tileSize.x * (ix + ifx * tileOffsetX), tileSize.y * (iy + 0), 0.0f);
					
					// Empty tiles are defined to have -1 as the index and anything else outside our spritesheet
					bool emptyTile = tile < 0 || tile >= numTilesInSpritesheet;

                    bool tileFlipX = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipX);
                    bool tileFlipY = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.FlipY);
                    bool tileRot90 = BuilderUtil.IsRawTileFlagSet(rawTile, tk2dTileFlags.Rot90);

                    // Flipping one axis mirrors the tile and reverses triangle winding. Flipping
                    // both is a rotation and keeps it, hence the toggle. Reversing the index order
                    // restores front-facing winding.
                    bool flipEvenOddIndex = false;
                    if (tileFlipX)
                        flipEvenOddIndex = !flipEvenOddIndex;
                    if (tileFlipY)
                        flipEvenOddIndex = !flipEvenOddIndex;
					
					// In these cases, we want to ignore the sprite
					// So we'll skip the body of this loop and head to the next iteration
					
					if (emptyTile) {
					    continue;
					}
					if (spawnedPrefabs[tile])
					{
						// It is a full prefab, never merge colliders for these, and they already define their own geometry
						continue;
					}
					
					// Fetch the sprite definition and its collider information
					tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[tile];

                    // Local collider indices are offset by this base so they address this tile's
                    // vertices in the merged list.
                    int thisTileBase = cvertices.Count;

					if( def.colliderType == tk2dSpriteDefinition.ColliderType.Box )
					{
						// colliderVertices[0] is used as the centre and [1] as half extents.
						// Example: centre (0.5, 0.5, 0), extents (0.5, 0.5, 0.2) give min (0, 0,
						// -0.2) and max (1, 1, 0.2).
						Vector3 center = def.colliderVertices[0];
						Vector3 extents = def.colliderVertices[1];
						Vector3 minV = center - extents;
						Vector3 maxV = center + extents;
						Vector3[] corners = new Vector3[8];
						// Start box physics construction and get corners in local space
						corners[0] = new Vector3(minV.x, minV.y, minV.z); // -x, -y, -z
						corners[1] = new Vector3(minV.x, minV.y, maxV.z); // -x, -y, +z
						corners[2] = new Vector3(maxV.x, minV.y, minV.z); // +x, -y, -z
						corners[3] = new Vector3(maxV.x, minV.y, maxV.z); // +x, -y, +z
						corners[4] = new Vector3(minV.x, maxV.y, minV.z); // -x, +y, -z
						corners[5] = new Vector3(minV.x, maxV.y, maxV.z); // -x, +y, +z
						corners[6] = new Vector3(maxV.x, maxV.y, minV.z); // +x, +y, -z
						corners[7] = new Vector3(maxV.x, maxV.y, maxV.z); // +x, +y, +z
						for (int i = 0; i < 8; ++i) {
							Vector3 cv = BuilderUtil.ApplySpriteVertexTileFlags(tileMap, def, corners[i], tileFlipX, tileFlipY, tileRot90 );
							cvertices.Add(cv + currTileStart);
						}
						
						// Build triangle indices
                        // NOTE - do not rearrange these indices, later algorithms rely on this ordering when removing duplicate quads
                        int[] collIndices = new int[]
                        {
                            2, 1, 0, 3, 1, 2,
                            4, 5, 6, 6, 5, 7,
                            6, 7, 3, 6, 3, 2,
                            1, 5, 4, 0, 1, 4
						};
						
						// Add indices to list for merged mesh
						// These need to be added in reverse order if the face is flipped
                        for (int i = 0; i < collIndices.Length; ++i)
                        {
                            int indexIndex = flipEvenOddIndex ? (collIndices.Length - 1 - i) : i;
                            cindices.Add(thisTileBase + collIndices[indexIndex]);
                        }
					}
					else if (def.colliderType == tk2dSpriteDefinition.ColliderType.Mesh)
					{
                        for (int i = 0; i < def.colliderVertices.Length; ++i) {
							Vector3 cv = BuilderUtil.ApplySpriteVertexTileFlags(tileMap, def, def.colliderVertices[i], tileFlipX, tileFlipY, tileRot90 );
							cvertices.Add(cv + currTileStart);
						}
						// Mesh colliders use colliderIndicesFwd; any other collider type adds no
						// geometry.
						int[] collIndices = def.colliderIndicesFwd;
						for (int i = 0; i < collIndices.Length; ++i)
                        {
                            int indexIndex = flipEvenOddIndex ? (collIndices.Length - 1 - i) : i;
                            cindices.Add(thisTileBase + collIndices[indexIndex]);
                        }
					}
				}
			}
		
            vertices = cvertices.ToArray();
            indices = cindices.ToArray();
        }

        /// <summary>
        /// Compares two Vector3 objectives based on X,Y,Z in that order.
        /// Returns -1 of a is before b, 1 of a is after b, or 0 if they are the same
        /// </summary>
        private static int CompareWeldVertices(Vector3 a, Vector3 b)
        {
            // Coordinates closer than 0.01 on an axis count as equal on that axis. Sign never sees
            // zero here, so the result is -1, 0 or 1.
            const float threshold = 0.01f;
			
            float px = a.x - b.x;
            if (Mathf.Abs(px) > threshold)
            {
                return (int)Mathf.Sign(px);
            }
            
			float py = a.y - b.y;
            if (Mathf.Abs(py) > threshold)
            {
                return (int)Mathf.Sign(py);
            }
            
			float pz = a.z - b.z;
            if (Mathf.Abs(pz) > threshold)
            {
				return (int)Mathf.Sign(pz);
			}
			
            return 0;
        }

        /// <summary>
        /// Welds vertices together, replaces all indices. Returns vertices array and also updates indices parameter.
        /// </summary>
        private static Vector3[] WeldVertices(Vector3[] vertices, ref int[] indices)
        {
            int[] originalIndices = new int[vertices.Length];
            for (int i = 0; i < vertices.Length; ++i)
            {
                originalIndices[i] = i;
            }
            // The sort works on a permutation of indices rather than the vertices, so each
            // original index can be mapped to its welded one.
            System.Array.Sort(originalIndices, (a, b) => CompareWeldVertices(vertices[a], vertices[b]));

            List<Vector3> cvertices = new List<Vector3>();
            int[] newIndexForOriginalIndex = new int[vertices.Length];

            // This requires at least one vertex; the caller only welds when there are more than
            // six indices.
            Vector3 currentVertex = vertices[originalIndices[0]];
            cvertices.Add(currentVertex);
            newIndexForOriginalIndex[originalIndices[0]] = cvertices.Count - 1;

            for (int i = 1; i < originalIndices.Length; ++i)
            {
                var v = vertices[originalIndices[i]];
                // Comparison is against the first vertex of the current run, not the previous one.
                // A chain of points each 0.008 apart therefore cannot weld into one point.
                if (CompareWeldVertices(v, currentVertex) != 0)
                {
                    // this vertex is new or different, so write out the new vertex and index
                    currentVertex = v;
                    cvertices.Add(currentVertex);
                    newIndexForOriginalIndex[originalIndices[i]] = cvertices.Count - 1;
                }
                // a redundant vertex gets the same index as the previous one
                newIndexForOriginalIndex[originalIndices[i]] = cvertices.Count - 1;
            }
            
            // update indices to use the newIndexForOriginalIndex array
            for (int i = 0; i < indices.Length; ++i)
            {
                // The caller's index array is rewritten in place.
                indices[i] = newIndexForOriginalIndex[indices[i]];
            }
			
            return cvertices.ToArray();
        }




        /// <summary>
        /// Compares two sets of indices. Each set of indices contains 3 integers representing the vertex indices
        /// that make up a face. This method is used to detect and remove faces that share the same vertex indices
        /// which would result in duplicate and redundant faces.
        /// 
        /// The indices of each face are expected to be sorted from lowest to highest; they are compared in order
        /// and the face with the first smaller index is sorted first.
        /// </summary>
        private static int CompareDuplicateFaces(int[] indices, int face0index, int face1index)
        {
            for(int i = 0; i < 3; ++i)
            {
                int diff = indices[face0index + i] - indices[face1index + i];
                if(diff != 0)
                    return diff;
            }

            return 0;
        }

        /// <summary>
        /// Finds and removes duplicate faces.
        /// </summary>
        private static int[] RemoveDuplicateFaces(int[] indices)
        {
            // Each face's indices are sorted so the same triangle matches regardless of vertex
            // order or winding.
            int[] sortedFaceIndices = new int[indices.Length];
            for(int i = 0; i < indices.Length; i += 3)
            {
                int[] face = new int[3] 
                {
                    indices[i + 0],
                    indices[i + 1],
                    indices[i + 2]
                };

                System.Array.Sort(face);

                sortedFaceIndices[i + 0] = face[0];
                sortedFaceIndices[i + 1] = face[1];
                sortedFaceIndices[i + 2] = face[2];
            }

            // Each entry holds the start offset of a face in indices, always a multiple of 3. This
            // assumes the index count is a multiple of 3.
            int[] originalIndices = new int[indices.Length / 3];
            for (int i = 0; i < indices.Length; i += 3)
            {
                originalIndices[i / 3] = i;
            }

            System.Array.Sort(originalIndices, (a, b) => CompareDuplicateFaces(sortedFaceIndices, a, b));
            
            List<int> cindices = new List<int>();
            for(int i = 0; i < originalIndices.Length; ++i)
            {
                // A matching pair is dropped entirely, not kept once. The wall shared by two
                // touching tiles therefore vanishes. With three copies of a face, one survives.
                if(i != originalIndices.Length - 1 
                    && CompareDuplicateFaces(sortedFaceIndices, originalIndices[i], originalIndices[i + 1]) == 0)
                {
                    i++;
                    continue;
                }

                for(int j = 0; j < 3; ++j)
                {
                    // The unsorted indices are copied so the kept faces keep their winding.
                    cindices.Add(indices[originalIndices[i] + j]);
                }
            }

            return cindices.ToArray();
        }
    }
}
