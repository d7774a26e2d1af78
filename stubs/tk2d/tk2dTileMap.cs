// Stand-in for the tk2d kit's tile map: the map, its data, and the layer, chunk and colour channel
// types that WebIO's tk2dRuntime/TileMap/RenderMeshBuilder.cs builds meshes from. They hold tile ids
// and colours in chunks of partitionSizeX by partitionSizeY tiles; the rest of WebIO uses no map.
using UnityEngine;
using tk2dRuntime.TileMap;

public class tk2dTileMapData
{
	/// <summary>
	/// The corner that tiles are laid from.
	/// </summary>
	public enum SortMethod
	{
		BottomLeft,
		TopLeft,
		BottomRight,
		TopRight,
	}

	public Vector3 tileSize = Vector3.one;

	public SortMethod sortMethod = SortMethod.BottomLeft;

	/// <summary>
	/// A prefab placed instead of a quad, by sprite id (null for none).
	/// </summary>
	public GameObject[] tilePrefabs = new GameObject[0];

	public LayerInfo[] Layers = new LayerInfo[0];

	public int NumLayers { get { return Layers.Length; } }

	/// <summary>
	/// How far odd rows are shifted, in tiles, and rows overlap: tiles here are rectangular, so
	/// neither.
	/// </summary>
	public void GetTileOffset(out float x, out float y)
	{
		x = 0f;
		y = 0f;
	}
}

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData data;

	public tk2dSpriteCollectionData SpriteCollectionInst;

	public Layer[] Layers = new Layer[0];

	public ColorChannel ColorChannel;

	public int partitionSizeX = 32;

	public int partitionSizeY = 32;

	public bool serializeRenderData = false;

	public Mesh GetOrCreateMesh()
	{
		return new Mesh();
	}

	/// <summary>
	/// Marks a rebuilt mesh as changed for the editor; there is no editor here.
	/// </summary>
	public void TouchMesh(Mesh mesh)
	{
	}
}

namespace tk2dRuntime.TileMap
{
	public class LayerInfo
	{
		public bool useColor = true;

		public bool skipMeshGeneration = false;
	}

	/// <summary>
	/// divX by divY tile ids (-1 for no tile), row by row, and the mesh and object drawing them.
	/// </summary>
	public class SpriteChunk
	{
		public int[] spriteIds;

		public Mesh mesh;

		public GameObject gameObject;

		public bool Dirty;

		public SpriteChunk(int divX, int divY)
		{
			spriteIds = new int[divX * divY];
			for (int i = 0; i < spriteIds.Length; ++i)
			{
				spriteIds[i] = -1;
			}
		}

		public bool IsEmpty
		{
			get
			{
				foreach (int id in spriteIds)
				{
					if (id != -1) return false;
				}
				return true;
			}
		}
	}

	/// <summary>
	/// Colours at the corners of a chunk's tiles: (divX + 1) by (divY + 1), row by row.
	/// </summary>
	public class ColorChunk
	{
		public Color[] colors = new Color[0];

		public bool Dirty;
	}

	/// <summary>
	/// A layer of width by height tiles, cut into chunks of divX by divY.
	/// </summary>
	public class Layer
	{
		public int divX, divY;

		public int numColumns, numRows;

		SpriteChunk[] m_Chunks;

		public Layer(int width, int height, int divX, int divY)
		{
			this.divX = divX;
			this.divY = divY;
			numColumns = (width + divX - 1) / divX;
			numRows = (height + divY - 1) / divY;

			m_Chunks = new SpriteChunk[numColumns * numRows];
			for (int i = 0; i < m_Chunks.Length; ++i)
			{
				m_Chunks[i] = new SpriteChunk(divX, divY);
			}
		}

		public SpriteChunk GetChunk(int x, int y)
		{
			return m_Chunks[y * numColumns + x];
		}

		public bool IsEmpty
		{
			get
			{
				foreach (SpriteChunk chunk in m_Chunks)
				{
					if (!chunk.IsEmpty) return false;
				}
				return true;
			}
		}
	}

	/// <summary>
	/// Vertex colours of a layer, chunk by chunk like the layer; chunks never coloured are null.
	/// </summary>
	public class ColorChannel
	{
		public Color clearColor = Color.white;

		int m_NumColumns;
		ColorChunk[] m_Chunks;

		public ColorChannel(int numColumns, int numRows)
		{
			m_NumColumns = numColumns;
			m_Chunks = new ColorChunk[numColumns * numRows];
		}

		public ColorChunk GetChunk(int x, int y)
		{
			if (m_Chunks.Length == 0) return null;
			return m_Chunks[y * m_NumColumns + x];
		}

		public bool IsEmpty
		{
			get
			{
				foreach (ColorChunk chunk in m_Chunks)
				{
					if (chunk != null && chunk.colors.Length > 0) return false;
				}
				return true;
			}
		}
	}

	static public class BuilderUtil
	{
		/// <summary>
		/// Start, end (exclusive) and step for walking a width by height chunk from the sort
		/// method's corner.
		/// </summary>
		static public void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int width, int height,
										out int startX, out int endX, out int stepX,
										out int startY, out int endY, out int stepY)
		{
			bool fromRight = sortMethod == tk2dTileMapData.SortMethod.BottomRight || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			bool fromTop = sortMethod == tk2dTileMapData.SortMethod.TopLeft || sortMethod == tk2dTileMapData.SortMethod.TopRight;

			startX = fromRight ? width - 1 : 0;
			endX = fromRight ? -1 : width;
			stepX = fromRight ? -1 : 1;
			startY = fromTop ? height - 1 : 0;
			endY = fromTop ? -1 : height;
			stepY = fromTop ? -1 : 1;
		}
	}
}
