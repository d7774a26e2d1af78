// Stand-in for the tk2d kit's sprites, sprite collections and camera: a sprite holds its
// collection, sprite id, colour and scale and draws nothing; a collection finds sprite ids by name
// in its definitions. Also the kit's local extra tk2dBaseSprite.FlipX(bool).
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;

	public Vector3[] positions;

	public Vector2[] uvs;

	public int[] indices;

	public int materialId;

	/// <summary>
	/// Centre and size of the sprite before trimming.
	/// </summary>
	public Vector3[] untrimmedBoundsData;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	public Material[] materials = new Material[0];

	/// <summary>
	/// The collection to draw with on this platform; there is only this one.
	/// </summary>
	public tk2dSpriteCollectionData inst { get { return this; } }

	public int GetSpriteIdByName(string name)
	{
		return GetSpriteIdByName(name, 0);
	}

	/// <summary>
	/// Index of the definition called name, or defaultValue when there is none.
	/// </summary>
	public int GetSpriteIdByName(string name, int defaultValue)
	{
		for (int i = 0; i < spriteDefinitions.Length; ++i)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		}
		return defaultValue;
	}
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
	tk2dSpriteCollectionData m_Collection;
	int m_SpriteId;
	Color m_Color = Color.white;
	Vector3 m_Scale = Vector3.one;

	public tk2dSpriteCollectionData Collection { get { return m_Collection; } }

	public int spriteId { get { return m_SpriteId; } }

	public Color color { get { return m_Color; } set { m_Color = value; } }

	public Vector3 scale { get { return m_Scale; } set { m_Scale = value; } }

	public void SetSprite(int newSpriteId)
	{
		m_SpriteId = newSpriteId;
	}

	/// <summary>
	/// Shows the sprite of the collection called spriteName; false, and no change, when there is
	/// none.
	/// </summary>
	public bool SetSprite(string spriteName)
	{
		int id = (m_Collection != null) ? m_Collection.GetSpriteIdByName(spriteName, -1) : -1;
		if (id == -1) return false;

		m_SpriteId = id;
		return true;
	}

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		m_Collection = newCollection;
		m_SpriteId = newSpriteId;
	}

	public bool SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		m_Collection = newCollection;
		return SetSprite(spriteName);
	}

	/// <summary>
	/// Mirrors the sprite (negative scale x) when flip is set, otherwise shows it unmirrored.
	/// </summary>
	public void FlipX(bool flip)
	{
		m_Scale.x = Mathf.Abs(m_Scale.x) * (flip ? -1f : 1f);
	}

	/// <summary>
	/// Adds a sprite of type T to go showing the sprite of the collection called spriteName.
	/// </summary>
	static public T AddComponent<T>(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName) where T : tk2dBaseSprite
	{
		T sprite = go.AddComponent<T>();
		sprite.SwitchCollectionAndSprite(spriteCollection, spriteName);
		return sprite;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
	static public tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.SwitchCollectionAndSprite(spriteCollection, spriteId);
		return sprite;
	}
}

/// <summary>
/// A sprite that plays clips by name; it holds which clip and whether it plays or is paused.
/// </summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	string m_ClipName;
	bool m_Playing;
	bool m_Paused;

	public void Play(string name)
	{
		m_ClipName = name;
		m_Playing = true;
		m_Paused = false;
	}

	public void Pause()
	{
		m_Paused = true;
	}

	public void Resume()
	{
		m_Paused = false;
	}

	public void Stop()
	{
		m_Playing = false;
		m_Paused = false;
	}
}

/// <summary>
/// A sprite repeated over an area of dimensions pixels.
/// </summary>
public class tk2dTiledSprite : tk2dBaseSprite
{
	Vector2 m_Dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions { get { return m_Dimensions; } set { m_Dimensions = value; } }
}

/// <summary>
/// A camera that shows nativeResolutionWidth by nativeResolutionHeight world units across the
/// screen.
/// </summary>
public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 960;

	public int nativeResolutionHeight = 640;
}
