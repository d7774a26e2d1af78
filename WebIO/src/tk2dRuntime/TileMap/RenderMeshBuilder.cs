/*
 * Builds the render meshes of a tile map chunk by chunk. Build walks every non-empty layer and
 * every chunk of its grid. Unless forceBuild is set, it skips chunks whose sprite and color data
 * are both clean, then clears any old mesh and calls BuildForChunk. BuildForChunk copies each
 * valid tile's sprite geometry at its tile position and gives vertices either a blended corner
 * color or one fixed color. It groups triangles by material into submeshes and writes the result
 * into the chunk's mesh and MeshFilter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	public static class RenderMeshBuilder
	{
		/// <summary>
		/// baseY is the chunk's first row in whole-map tiles, which keeps odd-row offsets
		/// continuous across chunk boundaries.
		/// </summary>
		static public void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY)
		{
			var coords = new List<Vector3>();
			var colors = new List<Color>();
			var uvs = new List<Vector2>();
			
			int[] spriteIds = chunk.spriteIds;

			var tileSize = tileMap.data.tileSize;

			// Tile ids that are negative, or at or above this count, are treated as empty tiles
			// below.
			int numSpriteIds = tileMap.SpriteCollectionInst.spriteDefinitions.Length;
			
			// tilePrefab check
			var prefabs = tileMap.data.tilePrefabs;

			// Color given to every vertex when blending is off: the channel's clearColor if
			// coloring was asked for and a channel exists, otherwise white.
			var clearColor32 = (useColor == true && tileMap.ColorChannel != null) ? (Color32)tileMap.ColorChannel.clearColor : (Color32)Color.white;
			
			if (colorChunk == null || colorChunk.colors.Length == 0)
			{
				// reset useColor:
				// this is just for smooth operation during startup
				// it'll be a few frames while the color chunking is formed
				// after that this should always be correct
				useColor = false;
			}
			
			int startX, stepX, endX, startY, stepY, endY;
			// The loops below stop with != rather than <, so a negative step walks the chunk in
			// reverse, as long as end is reachable from start.
			BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, 
									 tileMap.partitionSizeX, 
									 tileMap.partitionSizeY, 
									 out startX, out endX, out stepX, 
									 out startY, out endY, out stepY);

			float offsettingRowWidth = 0.0f, rowOffset = 0.0f;
			// offsettingRowWidth is a fraction of tile width applied to odd rows; for example, 0.5
			// shifts those rows half a tile in x.
			tileMap.data.GetTileOffset(out offsettingRowWidth, out rowOffset);
			
			// one submesh per material
			// the tk2d spriteCollection material id system should be used here
			List<int>[] triLists = new List<int>[tileMap.SpriteCollectionInst.materials.Length];
			for (int tli = 0; tli < triLists.Length; ++tli)
			{
				triLists[tli] = new List<int>();
			}
			// The color grid has one more sample per row than there are tiles, because each tile
			// reads the colors at its four corners.
			int vertSize = tileMap.partitionSizeX + 1;
			
			for (int tyy = startY; tyy != endY; tyy += stepY)
			{
				// Parity uses the map-wide row baseY + tyy. With baseY 8 and width 0.5, local row
				// 1 (map row 9) shifts 0.5 tiles and row 0 does not.
				float offsetSelect = (((baseY + tyy) & 1) * offsettingRowWidth);
				
				for (int txx = startX; txx != endX; txx += stepX)
				{
					// Tile ids are stored row-major inside the chunk, partitionSizeX per row.
					int spriteId = spriteIds[tyy * tileMap.partitionSizeX + txx];
					
					Vector3 basePos = new Vector3(tileSize.x * (txx + offsetSelect), tileSize.y * tyy, 0);
					
					if (spriteId < 0 || spriteId >= (int)numSpriteIds)
					{
						continue;
					}
					// Outside edit mode, tiles that have a prefab get no mesh geometry.
					if (skipPrefabs == true && prefabs[spriteId] != null)
					{
						continue;
					}
					
					tk2dSpriteDefinition def = tileMap.SpriteCollectionInst.spriteDefinitions[spriteId];
					
					// A sprite's indices are local to its own vertices, so they are shifted by the
					// number of vertices already added.
					int currVertCount = coords.Count;
					
					// form the quad:
					// vertices:
					// need to interpolate across colors to find the vertex colors
					// do this by building a sampling rectangle around the
					// vertex
					// this is sized to 1/2 a tile size in +x and up,
					// 1/2 tile size in -x and down
					
					for (int vidx = 0; vidx < def.positions.Length; ++vidx)
					{
						if (useColor == true)
						{
							Color c00 = colorChunk.colors[(tyy+0)*vertSize+(txx+0)];
							Color c01 = colorChunk.colors[(tyy+0)*vertSize+(txx+1)];
							Color c10 = colorChunk.colors[(tyy+1)*vertSize+(txx+0)];
							Color c11 = colorChunk.colors[(tyy+1)*vertSize+(txx+1)];
							
							// xfrac and yfrac give the vertex's place across the tile, clamped to
							// 0..1. With tile width 1 and boundsCentered.x 0, xpos.x is 0.5, so
							// xfrac is 0.5, an even mix of left and right corners.
							Vector3 boundsCentered = def.positions[vidx] - def.untrimmedBoundsData[0];
							Vector3 xpos = boundsCentered + tileMap.data.tileSize * 0.5f;
							float xfrac = Mathf.Clamp01(xpos.x / tileMap.data.tileSize.x);
							float yfrac = Mathf.Clamp01(xpos.y / tileMap.data.tileSize.y);
							
							// Bilinear blend: first along x on row tyy and on row tyy+1, then
							// along y between those two results.
							Color c = Color.Lerp(Color.Lerp(c00, c01, xfrac), 
							                     Color.Lerp(c10, c11, xfrac), yfrac);
							colors.Add(c);
						}
						else
						{
							colors.Add(clearColor32);
						}
						// Vertices, uvs and colors are added in lockstep, so the three arrays
						// handed to the mesh keep equal lengths.
						coords.Add(basePos + def.positions[vidx]);
						uvs.Add(def.uvs[vidx]);
					}
					
					// Triangles are grouped by the sprite's material, and each non-empty group
					// later becomes one submesh.
					var triMap = triLists[def.materialId];
					
					for (int i = 0; i < def.indices.Length; ++i)
					{
						triMap.Add(currVertCount + def.indices[i]);
					}
				}
			}
			
			// A chunk keeps its mesh across rebuilds and requests one from the tile map only the
			// first time.
			if (chunk.mesh == null)
			{
				chunk.mesh = tileMap.GetOrCreateMesh();
			}
			
			chunk.mesh.vertices = coords.ToArray();
			chunk.mesh.uv = uvs.ToArray();
			chunk.mesh.colors = colors.ToArray();
			
			List<Material> usingMaterials = new List<Material>();
			int baseMatIdx = 0;
			int validMaterialCount = 0;
			// Keeps only materials that have triangles, in material-id order, so submesh indices
			// in the next loop line up with this list.
			foreach (var triList in triLists)
			{
				if (triList.Count > 0)
				{
					usingMaterials.Add(tileMap.SpriteCollectionInst.materials[baseMatIdx]);
					validMaterialCount++;
				}
				baseMatIdx++;
			}
			
			// If no tile produced triangles, the previous submesh count and renderer materials
			// stay as they were.
			if (validMaterialCount > 0)
			{
				chunk.mesh.subMeshCount = validMaterialCount;
				chunk.gameObject.renderer.materials = usingMaterials.ToArray();
				
				int subMeshIdx = 0;
				foreach (var triList in triLists)
				{
					if (triList.Count > 0)
					{
						// The index advances only for non-empty lists. If only materials 0 and 2
						// have triangles, they become submeshes 0 and 1.
						chunk.mesh.SetTriangles(triList.ToArray(), subMeshIdx);
						subMeshIdx++;
					}
				}
			}
			
			chunk.mesh.RecalculateBounds();
			// Normals are computed only when render data is serialized; bounds are recalculated
			// every time.
			if (tileMap.serializeRenderData == true)
			{
				chunk.mesh.RecalculateNormals();
			}
			
			var mf = chunk.gameObject.GetComponent<MeshFilter>();
			mf.sharedMesh = chunk.mesh;
		}
		
		static public void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			// Prefab tiles are left out of the geometry only outside edit mode.
			bool skipPrefabs = (editMode == true) ? false : true;
			
			// With forceBuild every chunk is rebuilt, otherwise clean chunks are skipped.
			bool layerNeedsUpdate = !forceBuild;
			
			int numLayers = tileMap.data.NumLayers;
			for (int layer = 0; layer < numLayers; ++layer)
			{
				var layerData = tileMap.Layers[layer];
				if (layerData.IsEmpty == true)
				{
					continue;
				}
				
				var layerInfo = tileMap.data.Layers[layer];
				
				// Blending needs both a non-empty color channel and the layer's own useColor flag.
				bool useColor = (tileMap.ColorChannel.IsEmpty == false && (tileMap.data.Layers[layer].useColor == true));
				
				for (int y = 0; y < layerData.numRows; ++y)
				{
					// The chunk's first map row is passed down for odd-row offsets.
					int baseY = y * layerData.divY;
					
					for (int x = 0; x < layerData.numColumns; ++x)
					{
						int baseX = x * layerData.divX;
						
						var spriteChunk = layerData.GetChunk(x, y);
						var colorChunk = tileMap.ColorChannel.GetChunk(x, y);
						
						// A missing color chunk counts as clean.
						bool colorChunkDirty = colorChunk != null && colorChunk.Dirty == true;
						if (layerNeedsUpdate == true && colorChunkDirty == false && spriteChunk.Dirty == false)
						{
							continue;
						}
						
						// The mesh is cleared before the empty check, so a chunk whose tiles were
						// all removed keeps no old geometry.
						if (spriteChunk.mesh != null)
						{
							spriteChunk.mesh.Clear();
						}
						
						if (spriteChunk.IsEmpty == true)
						{
							continue;
						}
						
						// Outside edit mode, a layer flagged skipMeshGeneration keeps its cleared
						// mesh and gets no new geometry.
						if (editMode == true || (editMode == false && layerInfo.skipMeshGeneration == false))
						{
							BuildForChunk(tileMap, spriteChunk, colorChunk, useColor, skipPrefabs, baseX, baseY);
						}
						
						if (spriteChunk.mesh != null)
						{
							// Every existing chunk mesh reaching here is passed on, whether it was
							// rebuilt or only cleared.
							tileMap.TouchMesh(spriteChunk.mesh);
						}
					}
				}
			}
		}
	}
	
}
