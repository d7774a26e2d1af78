/*
 * One row of a team ranking list. SetInfo fills the record labels and emblem and then draws the
 * rank. UpdateRankNumber draws ranks 1–3 as trophy sprites and every other rank as one or two
 * digit sprites. StartMove shifts the rank by a step and tweens the row to destPos. A row moves
 * only once until bMoved is cleared again, and the owning panel sets destPos and bMoved before it
 * calls StartMove.
 */
using UnityEngine;
using ChaGuPacketLib;

public class ChangeRankListObj : MonoBehaviour
{
	public UILabel winCountLabel;
	public UILabel drawCountLabel;
	public UILabel loseCountLabel;
	public UILabel winPointLabel;
	public UILabel teamNameLabel;
	
	public UISprite emblemSprite;
	public UISprite rankNumberSprite1;
	public UISprite rankNumberSprite2;
	public UISprite bgSprite1;
	public UISprite bgSprite2;
		
	/// <summary>
	/// While true, StartMove returns false and does nothing; the panel clears it only for rows
	/// inside the range the player's row passes through.
	/// </summary>
	public bool bMoved = false;
	/// <summary>
	/// Not clamped here; UpdateRankNumber clamps only the copy it draws, to 1..99.
	/// </summary>
	public int myRankNumber = 0;
	
	/// <summary>
	/// A negative value means the digit sprite's original x has not been captured yet.
	/// </summary>
	private float numberBaseX = -1f;
	/// <summary>
	/// Distance between the two digit centres; each digit sits half of it from the base, e.g. base
	/// 0 gives x = -20 and x = +20.
	/// </summary>
	private float numberOffsetX = 40f;
	public Vector3 destPos = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	public void SetInfo(int rankNumber, int winPoint, int winCount, int drawCount, int loseCount, string teamName, int emblemIndex )
	{
		// Captured on the first call, so later repositioning is always relative to the prefab's
		// own x.
		if( numberBaseX < 0 )
		{
			numberBaseX = rankNumberSprite1.transform.localPosition.x;
		}
					
		myRankNumber = rankNumber;
		// If no emblem entry is found, the emblem sprite keeps whatever name it already had.
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable( emblemIndex );
		
		winCountLabel.text = winCount.ToString();
		drawCountLabel.text = drawCount.ToString();
		loseCountLabel.text = loseCount.ToString();
		winPointLabel.text = winPoint.ToString();		
		teamNameLabel.text = teamName;
		
		if( null != emblemTable )
		{
			emblemSprite.spriteName = string.Format("emblem_{0}", emblemTable.sprite_number );
		}
		
		UpdateRankNumber();
	}
	
	public void ChangeBgSprite()
	{
		bgSprite1.spriteName = "TeamRanking_SubBG01_ME";
		bgSprite2.spriteName = "TeamRanking_SubBG02_ME";
	}
	
	public void UpdateRankNumber()
	{
		// Example: 0 draws as the rank-1 trophy, and 120 draws as 99.
		int rankNumber = Mathf.Clamp( myRankNumber, 1, 99 );	
		
		// Example: 27 gives a tens sprite of 2 at base-20 and a ones sprite of 7 at base+20.
		if( rankNumber >= 10 )
		{
			rankNumberSprite1.gameObject.SetActive(true);
			rankNumberSprite2.gameObject.SetActive(true);
			rankNumberSprite1.spriteName = string.Format("Result_Round_Bar_{0}", rankNumber/10 );
			rankNumberSprite2.spriteName = string.Format("Result_Round_Bar_{0}", rankNumber%10 );
			
			// Resizes each digit to its sprite's native size, since digit sprites can differ in
			// width.
			rankNumberSprite1.MakePixelPerfect();
			rankNumberSprite2.MakePixelPerfect();
			
			Vector3 pos1 = rankNumberSprite1.transform.localPosition;
			pos1.x = numberBaseX - ( numberOffsetX * 0.5f );
			rankNumberSprite1.transform.localPosition = pos1;
			
			// Reuses pos1 so both digits share the first sprite's y and z.
			pos1.x = numberBaseX + ( numberOffsetX * 0.5f );
			rankNumberSprite2.transform.localPosition = pos1;
		}
		else
		{
			rankNumberSprite1.gameObject.SetActive(true);
			rankNumberSprite2.gameObject.SetActive(false);
			
			// Ranks 1–3 get trophies; for 4–9 the %10 leaves the rank unchanged.
			if( rankNumber == 1 )
			{
				rankNumberSprite1.spriteName = "TeamRanking_Trophy01";
			}
			else if( rankNumber == 2 )
			{
				rankNumberSprite1.spriteName = "TeamRanking_Trophy02";
			}
			else if( rankNumber == 3 )
			{
				rankNumberSprite1.spriteName = "TeamRanking_Trophy03";
			}
			else
			{
				rankNumberSprite1.spriteName = string.Format("Result_Round_Bar_{0}", rankNumber%10 );
			}
			
			rankNumberSprite1.MakePixelPerfect();
			Vector3 pos1 = rankNumberSprite1.transform.localPosition;
			// Only one sprite is visible, so it goes back to the centre captured in SetInfo.
			pos1.x = numberBaseX;
			rankNumberSprite1.transform.localPosition = pos1;
		}
	}
	
	/// <summary>
	/// Returns true only on the first call after bMoved is cleared; the panel uses this to learn
	/// which row the player has just passed.
	/// </summary>
	public bool StartMove( int addNumber )
	{
		if( bMoved )
		{
			return false;
		}
		
		bMoved = true;
		
		// The panel passes +1 or -1, and the rank is redrawn before the tween starts.
		myRankNumber += addNumber;
		UpdateRankNumber();
		
		iTween.MoveTo( gameObject, iTween.Hash(	"position", destPos,
												"easeType", "easeOutQuint" , 
												"time", 0.3f,
												"islocal", true ) );
		return true;												
	}
	
}
