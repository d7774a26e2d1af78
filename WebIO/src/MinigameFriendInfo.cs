/*
 * Shows one friend's row in the minigame ranking list. The rank is drawn with one digit sprite per
 * decimal digit, and the player's own row gets a highlight style. The rank setter lays the digits
 * out around the first sprite's starting position, which Awake records, so Awake must run before
 * rank is set.
 */
using UnityEngine;

public class MinigameFriendInfo : MonoBehaviour 
{
	private const int RANK_SPRITES_NUM = 4;

	public const string PREFAB_PATH = "Prefabs/MiniGameLobby/MinigameFriendInfo";

	public UISprite bgSprite;
	public UISprite rankBgSprite;
	public UISprite combomBgSprite;
	public UISprite emblemSprite;
	public UISprite profileFrameSprite;
	public UITexture profileTexture;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UILabel comboLabel;

	public UISprite[] rankSprites = new UISprite[RANK_SPRITES_NUM];

	int mRank = 0;
	public int rank
	{
		get{ return mRank; }
		set
		{
			// Up to four digits are shown, and unused slots are disabled. Each character minus '0'
			// gives the digit in the sprite name, e.g. rank 37 uses digits 3 and 7.
			string strRank = value.ToString();
			for( int i = 0; i < RANK_SPRITES_NUM; ++i )
			{
				if( i < strRank.Length )
				{
					rankSprites[i].enabled = true;
					rankSprites[i].spriteName = string.Format( "Minigame_Lobby{0}_80scale", strRank[i] - '0' );
				}
				else
				{
					rankSprites[i].enabled = false;
				}
			}

			int nNumberLength = strRank.Length;
		
			// Digits are centered on the base position: two digits at ±12, three at -24, 0 and
			// +24, and four at ±10 and ±30 using the side gap.
			float fNumberWidth = 24.0f;
			float fSideGap     = 20.0f;
			if( nNumberLength == 1 )
			{
				rankSprites[0].cachedTransform.localPosition = mBaseRankNumberPos;

				rankSprites[0].MakePixelPerfect();
			}
			else if( nNumberLength == 2 )
			{
				rankSprites[0].cachedTransform.localPosition = mBaseRankNumberPos - new Vector3( fNumberWidth * .5f, 0.0f, 0.0f );

				rankSprites[0].MakePixelPerfect();

				rankSprites[1].cachedTransform.localPosition = mBaseRankNumberPos + new Vector3( fNumberWidth * .5f, 0.0f, 0.0f ); 

				rankSprites[1].MakePixelPerfect();
			}
			else if( nNumberLength == 3 )
			{
				rankSprites[0].cachedTransform.localPosition = mBaseRankNumberPos - new Vector3( fNumberWidth, 0.0f, 0.0f );

				rankSprites[0].MakePixelPerfect();

				rankSprites[1].cachedTransform.localPosition = mBaseRankNumberPos;

				rankSprites[1].MakePixelPerfect();

				rankSprites[2].cachedTransform.localPosition = mBaseRankNumberPos + new Vector3( fNumberWidth, 0.0f, 0.0f );

				rankSprites[2].MakePixelPerfect();
			}
			else if( nNumberLength == 4 )
			{
				rankSprites[0].cachedTransform.localPosition = mBaseRankNumberPos - new Vector3( fSideGap * 1.5f, 0.0f, 0.0f );

				rankSprites[0].MakePixelPerfect();
				
				// For four digits the whole local position is scaled by 0.8, base included: with a
				// base x of 100, the first digit goes from 70 to 56.
				rankSprites[0].cachedTransform.localPosition *= 0.8f;
				

				rankSprites[1].cachedTransform.localPosition = mBaseRankNumberPos - new Vector3( fSideGap * .5f, 0.0f, 0.0f );

				rankSprites[1].MakePixelPerfect();
                
				rankSprites[1].cachedTransform.localPosition *= 0.8f;
				

				rankSprites[2].cachedTransform.localPosition = mBaseRankNumberPos + new Vector3( fSideGap * .5f, 0.0f, 0.0f );

				rankSprites[2].MakePixelPerfect();
				
				rankSprites[2].cachedTransform.localPosition *= 0.8f;
				

				rankSprites[3].cachedTransform.localPosition = mBaseRankNumberPos + new Vector3( fSideGap * 1.5f, 0.0f, 0.0f );

				rankSprites[3].MakePixelPerfect();
				
				rankSprites[3].cachedTransform.localPosition *= 0.8f;
			}

			mRank = value;
		}
	}

	bool mIsPlayer = false;
	public bool isPlayer
	{
		get{ return mIsPlayer; }
		set
		{
			// The player's own row gets the yellow background, rank mark, combo panel and frame.
			// Setting false restores the white default set.
			if( value )
			{
				bgSprite.spriteName = "Minigame_Lobby_right_List_BG03_Yellow";
				rankBgSprite.spriteName = "Minigame_Lobby_right_YellowRound_Mark";
				combomBgSprite.spriteName = "NEW_Minigame_Lobby_ComboPannel_Yellow";
				profileFrameSprite.color = Color.yellow;
            }
			else
			{
				bgSprite.spriteName = "Minigame_Lobby_Left_BG03";
				rankBgSprite.spriteName = "NEW_Minigame_Lobby_WhiteRound_Mark";
				combomBgSprite.spriteName = "NEW_Minigame_Lobby_ComboPannel";
				profileFrameSprite.color = Color.white;
			}

			mIsPlayer = value;
		}
	}
	
	Vector3 mBaseRankNumberPos;
	Vector3 mBaseRankNumberScale;

	void Awake() 
	{
		// Captured before any rank assignment moves the first digit sprite, so the layout starts
		// from its placed position.
		mBaseRankNumberScale = rankSprites[0].cachedTransform.localScale;
		mBaseRankNumberPos = rankSprites[0].cachedTransform.localPosition;
	}
}
