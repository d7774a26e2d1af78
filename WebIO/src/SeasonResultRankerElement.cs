/*
 * One row of a season ranking list. It exposes the name label as nickname, switches the background
 * sprite to mark the player's own row, and shows or hides an emblem looked up in GameManager's
 * emblem table.
 */
using UnityEngine;

public class SeasonResultRankerElement : MonoBehaviour
{
	public UISprite bgSprite;
	public UISprite rankSprite;
	public UISprite emblemSprite;

	public UILabel nameLabel;
	public UILabel scoreLabel;

	public UITexture profileTexture;

	/// <summary>
	/// Set in Awake, so it reads null before Awake runs.
	/// </summary>
	Transform mCachedTransform;

	public Transform cachedTransform
	{
		get
		{
			return mCachedTransform;
		}
	}

	public string nickname
	{
		get
		{
			return nameLabel.text;
		}

		set
		{
			nameLabel.text = value;
		}
	}

	public bool isPlayer
	{
		set
		{ 
			bgSprite.spriteName = value == true? "02BattleLeague_Result_Column02" : "02BattleLeague_Result_Column01";
		}
	}

	public void SetEmblem(int emblemIndex)
	{
		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(emblemIndex);
		// Index 0 or a missing table entry hides the emblem.
		if (emblemIndex != 0 && emblem != null)
		{
			emblemSprite.enabled = true;
			emblemSprite.spriteName = "emblem_" + emblem.sprite_number;
		}
		else
		{
			emblemSprite.enabled = false;
		}
	}

	protected virtual void Awake()
	{
		mCachedTransform = transform;
	}
}
