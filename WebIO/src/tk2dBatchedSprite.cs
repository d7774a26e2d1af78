/*
 * Holds serializable data for one sprite in a batch (its sprite id, transform, tint and parent
 * index), plus an optional nested set of animation frame ids with timing and UV data.
 */
using System;
using UnityEngine;

[Serializable]
public class tk2dBatchedSprite
{
	public int spriteId;

	public bool alwaysPixelPerfect;

	public tk2dBatchedSprite.SpritesForAnimate spriteIds;

	public string name = string.Empty;

	public int parentId = -1;

	public Quaternion rotation = Quaternion.identity;

	public Vector3 position = Vector3.zero;

	public Vector3 localScale = Vector3.one;

	public Color color = Color.white;

	public tk2dBatchedSprite()
	{
		this.parentId = -1;
	}

	public bool IsDrawn
	{
			get
			{
				// Only a spriteId of -1 marks the entry as not drawn; any other value, including 0
				// or other negatives, counts as drawn.
				return this.spriteId != -1;
			}
	}

	[Serializable]
	public class SpritesForAnimate
	{
		public int clipIndex;

		public int[] spriteIds;

		public string name = string.Empty;

		public float startTime = -1f;

		public float fps;

		public float randomTime;

		public Vector2[,] uv;
	}
}
