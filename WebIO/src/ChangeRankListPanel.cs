/*
 * Shows the single-league ranking in previous-round order and, when the player's rank changed,
 * animates the player's row from its old slot to its new one. As it passes the other rows, each of
 * them shifts by one slot. OpenChangeRankPanel must run first: it builds one row per team and
 * fills it. It also sets srcIndex and destIndex, arms the rows in between with bMoved and destPos,
 * and starts a scale-up. Update then steps through myMoveState: start the move, play a sound and
 * scale back, then remove the temporary UIPanel. While srcIndex differs from destIndex, it also
 * keeps the scroll on the player's row and triggers the rows it reaches. EndMyMove, the move
 * tween's completion callback, shifts any rows not yet triggered, sets the final rank and zeroes
 * both indices to stop that tracking.
 */
using UnityEngine;
using ChaGuPacketLib;

public class ChangeRankListPanel : MonoBehaviour
{
	public SingleLeagueScene singleLeagueScene;
	public UIPanel scrollPanel;
	public UIDraggablePanel draggablePanel;
	public UILabel roundLabel;
	public ChangeRankListObj firstRankList;
	public BoxCollider scrollBoxCollider;
	
	/// <summary>
	/// Slot i holds the row shown at previous-round rank i+1; slot 0 is the scene's own
	/// firstRankList.
	/// </summary>
	private ChangeRankListObj[] rankListComp;
	
	/// <summary>
	/// Captured at open before row 0 is pushed back; its z is the depth the player's row keeps
	/// while the others sit listDepthOffsetZ behind.
	/// </summary>
	private Vector3 baseRankListPos = Vector3.zero;
	/// <summary>
	/// Row spacing: slot i sits at firstY - i*78.
	/// </summary>
	private float listOffsetY = 78f;
	private float listDepthOffsetZ = 7f;
	private float srcPosY;
	private float destPosY;
	/// <summary>
	/// Zero-based previous and current slots of the player; while they are equal, no row tracking
	/// runs.
	/// </summary>
	private int srcIndex = 0;
	private int destIndex = 0;
	private int myIndex = 0;
	/// <summary>
	/// 0 idle, 1 waiting for the scale-up before moving, 2 waiting for the move, 3 waiting for the
	/// scale-back, 4 finished.
	/// </summary>
	private int myMoveState = 0;
	
	// Use this for initialization
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		if( srcIndex != destIndex )
		{
			// Keeps the scroll following the moving row every frame.
			UpdateMyPosition();
			
			int moveNumber = 0;
			// Moving up the list (src > dest) pushes each passed row down one rank (+1); moving
			// down pulls them up (-1).
			if( srcIndex > destIndex )
			{
				moveNumber = 1;
			}
			else if( srcIndex < destIndex )
			{
				moveNumber = -1;
			}
			
			// The player's rank becomes i+1 of the last row triggered this frame.
			int newRank = rankListComp[myIndex].myRankNumber;
			for( int i = 0; i < rankListComp.Length; i++ )
			{
				if( myIndex == i )
				{
					continue;
				}
				
				if( srcIndex < destIndex )
				{
					// Moving down: fires once the player's row is within half a spacing above the
					// other row. Example with firstY 0: slot 2 at -156 reaches slot 3 (at -234)
					// when its y is -195 or lower. Rows already passed also match, but their
					// bMoved keeps StartMove a no-op.
					if( rankListComp[i].transform.localPosition.y + listOffsetY*0.5f >= rankListComp[myIndex].transform.localPosition.y )
					{
						if( rankListComp[i].StartMove(moveNumber) )
						{
							newRank = i + 1;
						}
						continue;
					}
				}
				else if( srcIndex > destIndex )
				{
					// Mirror test for moving up: fires once the player's row is within half a
					// spacing below the other row.
					if( rankListComp[i].transform.localPosition.y - listOffsetY*0.5f <= rankListComp[myIndex].transform.localPosition.y )
					{
						if( rankListComp[i].StartMove(moveNumber) )
						{
							newRank = i + 1;
						}
					}
				}
			}							
			
			// Redraws only on change, so the digits are not rebuilt every frame.
			if( newRank != rankListComp[myIndex].myRankNumber )
			{
				rankListComp[myIndex].myRankNumber = newRank;
				rankListComp[myIndex].UpdateRankNumber();
			}
		}
		
		if( myMoveState == 1 )
		{
			// An iTween component still on the row means the scale-up from OpenChangeRankPanel is
			// still running.
			if( rankListComp[myIndex].gameObject.GetComponent<iTween>() == null )
			{
				// Takes 0.15 s per slot after a 0.5 s delay, e.g. slot 4 to slot 1 is 0.45 s; on
				// completion iTween calls EndMyMove on this panel.
				iTween.MoveTo( rankListComp[myIndex].gameObject, iTween.Hash(			"position", new Vector3( baseRankListPos.x, destPosY, baseRankListPos.z ),
																						"easeType", "easeOutCirc" , 
																						"time", Mathf.Abs((srcIndex-destIndex)) * 0.15f,
																						"delay", 0.5f,
																						"islocal", true,
																						"oncompletetarget", gameObject,
				                                                                        "onComplete", "EndMyMove" ) );
				myMoveState = 2;
			}
		}
		else if( myMoveState == 2 )
		{
			// The move tween has finished, so the row scales back from its enlarged size.
			if( rankListComp[myIndex].gameObject.GetComponent<iTween>() == null )
			{
				SoundManager.Instance.PlaySound( 1317, 0f, 1f, false, 0f, null );
				iTween.ScaleTo( rankListComp[myIndex].gameObject, iTween.Hash(	"scale", Vector3.one,
																				"easeType", "easeOutQuint" , 
																				"time", 0.2f,
																				"islocal", true ) );
				myMoveState = 3;
			}
		}
		else if( myMoveState == 3 )
		{
			// After the scale-back, the UIPanel added for the player's row is removed.
			if( rankListComp[myIndex].gameObject.GetComponent<iTween>() == null )
			{
				UIPanel panel = rankListComp[myIndex].GetComponent<UIPanel>();
				panel.enabled = false;
				if( null != panel )
				{
					Destroy(panel);
				}			
				myMoveState = 4;
			}
		}	
	}
	
	public void OpenChangeRankPanel()
	{
		baseRankListPos = firstRankList.transform.localPosition;
		roundLabel.text = string.Format( "{0}라운드", GameManager.Instance.myPreviousSingleLeagueRound );
		
		// One row per ranking entry; row 0 reuses firstRankList and the rest come from the prefab.
		rankListComp = new ChangeRankListObj[GameManager.Instance.singleLeagueTeamRankingList.Count];
		rankListComp[0] = firstRankList;
		// Pushes row 0 back in z like the rest, so the player's row, reset to base z later, draws
		// in front.
		rankListComp[0].transform.localPosition = firstRankList.transform.localPosition + new Vector3( 0, 0, listDepthOffsetZ );
		
		GameObject changeRankListPrefab = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/ChangeRankList");
		for( int i = 1; i < GameManager.Instance.singleLeagueTeamRankingList.Count; i++ )
		{
			GameObject obj = Instantiate( changeRankListPrefab ) as GameObject;
			obj.transform.parent = firstRankList.transform.parent;
			Vector3 pos = firstRankList.transform.localPosition;
			// Each instantiated row sits 78 lower per slot and shares the same extra depth.
			pos.y -= i * listOffsetY;
			pos.z += listDepthOffsetZ;
			obj.transform.localPosition = pos;
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;
			
			rankListComp[i] = obj.GetComponent<ChangeRankListObj>();
		}
		
		Vector3 size = scrollBoxCollider.size;
		// Sets the drag collider height to twice the content height, e.g. 10 teams gives 1560.
		size.y = GameManager.Instance.singleLeagueTeamRankingList.Count * listOffsetY * 2f;
		scrollBoxCollider.size = size;
		
		int myRank = 1;
		int otherIndex = 0;
		for( int i = 0; i < GameManager.Instance.singleLeagueTeamRankingList.Count; i++ )
		{
			// The player's previous slot is filled from the ranking record with team index 0.
			if( ( GameManager.Instance.singleLeaguePrevRoundMyRankNumber - 1 ) == i )
			{
				myIndex = i;
				for( int j = 0; j < GameManager.Instance.singleLeagueTeamRankingList.Count; j++ )
				{
					PktStruct.SINGLE_TEAM_RECORD singleTeamRecord = GameManager.Instance.singleLeagueTeamRankingList[j];
					if( singleTeamRecord.m_nTeamIndex == 0 )
					{
						rankListComp[i].SetInfo(myRank, singleTeamRecord.m_tMatchRecord.m_nWinPoint, singleTeamRecord.m_tMatchRecord.m_nWinCount, singleTeamRecord.m_tMatchRecord.m_nDrawCount, singleTeamRecord.m_tMatchRecord.m_nLoseCount, GameManager.Instance.myTeamName, GameManager.Instance.myEmblem.v);
						rankListComp[i].ChangeBgSprite();
						break;
					}
				}
			}
			else
			{
				// otherIndex walks the ranking list in order and skips the player's record.
				// Example: list [A, me, B] with previous rank 3 fills slot 0 with A, slot 1 with B
				// (skipping me) and slot 2 with me.
				PktStruct.SINGLE_TEAM_RECORD singleTeamRecord = GameManager.Instance.singleLeagueTeamRankingList[otherIndex];
				if( singleTeamRecord.m_nTeamIndex == 0 )
				{
					otherIndex++;
					singleTeamRecord = GameManager.Instance.singleLeagueTeamRankingList[otherIndex];
				}
				
				GameManager.SingleLeagueTeamTable tableData = GameManager.Instance.GetSingleLeagueTeamTable( singleTeamRecord.m_nTeamIndex );
				rankListComp[i].SetInfo(myRank, singleTeamRecord.m_tMatchRecord.m_nWinPoint, singleTeamRecord.m_tMatchRecord.m_nWinCount, singleTeamRecord.m_tMatchRecord.m_nDrawCount, singleTeamRecord.m_tMatchRecord.m_nLoseCount, tableData.teamName, tableData.markName);
				
				otherIndex++;
			}
			myRank++;
		}
		
		// A changed rank gives the player's row its own UIPanel at base z, so it renders above the
		// rows it passes.
		if( GameManager.Instance.singleLeaguePrevRoundMyRankNumber != GameManager.Instance.singleLeagueCurrentRoundMyRankNumber )
		{
			rankListComp[myIndex].gameObject.AddComponent<UIPanel>();
			Vector3 pos = rankListComp[myIndex].transform.localPosition;
			pos.z = baseRankListPos.z;
			rankListComp[myIndex].transform.localPosition = pos;
		}
		
		gameObject.SetActive(true);
		// Scrolls the player's row into view before any animation.
		UpdateMyPosition();
		
		myMoveState = 0;
		if( GameManager.Instance.singleLeaguePrevRoundMyRankNumber != GameManager.Instance.singleLeagueCurrentRoundMyRankNumber )
		{
			srcIndex = GameManager.Instance.singleLeaguePrevRoundMyRankNumber-1;
			destIndex = GameManager.Instance.singleLeagueCurrentRoundMyRankNumber-1;
			srcPosY = firstRankList.transform.localPosition.y - ( srcIndex * listOffsetY );
			// Target y of the player's row, used by the move tween in state 1.
			destPosY = firstRankList.transform.localPosition.y - ( destIndex * listOffsetY );
			
			for( int i = 0; i < rankListComp.Length; i++ )
			{
				// Moving down arms slots src..dest to shift up one slot (i-1); every other row is
				// marked moved so StartMove ignores it.
				if( destIndex > srcIndex ) 
				{
					if( i >= srcIndex && i <= destIndex )
					{
						rankListComp[i].bMoved = false;
						rankListComp[i].destPos = new Vector3( baseRankListPos.x, 
                                                            	firstRankList.transform.localPosition.y - ( (i-1) * listOffsetY ),
																baseRankListPos.z + listDepthOffsetZ );
					}
					else
					{
						rankListComp[i].bMoved = true;
					}
				}
				else
				{
					// Moving up arms slots dest..src to shift down one slot (i+1).
					if( i <= srcIndex && i >= destIndex )
					{
						rankListComp[i].bMoved = false;
						rankListComp[i].destPos = new Vector3( baseRankListPos.x, 
                                                            	firstRankList.transform.localPosition.y - ( (i+1) * listOffsetY ),
																baseRankListPos.z + listDepthOffsetZ );
					}
					else
					{
						rankListComp[i].bMoved = true;
					}
				}
			}
			
			rankListComp[myIndex].gameObject.transform.localScale = Vector3.one;
			// Scale-up to 1.06×1.1 over 0.2 s; state 1 waits for it to finish.
			iTween.ScaleTo( rankListComp[myIndex].gameObject, iTween.Hash(	"scale", new Vector3(1.06f, 1.1f, 1f),
																			"easeType", "easeOutQuint" , 
																			"time", 0.2f,
																			"islocal", true ) );
			myMoveState = 1;
		}
	}
	
	private void UpdateMyPosition()
	{
		Vector3 pos = Vector3.zero;
		// Scroll offset keeps the player's row about three rows below the top: baseY - rowY - 234,
		// clamped to 0..(content height - clip height). Example: base 0 and row at -780 give 546
		// before the clamp.
		pos.y = Mathf.Clamp( -rankListComp[myIndex].transform.localPosition.y - ( listOffsetY*3f ) + baseRankListPos.y, 
			                            0,
		                                (GameManager.Instance.singleLeagueTeamRankingList.Count*listOffsetY) - scrollPanel.clipRange.w );
		// MoveRelative takes a delta, so the current panel position is subtracted.
		draggablePanel.MoveRelative( pos - draggablePanel.transform.localPosition );
	}
	
	private void EndMyMove()
	{
		// iTween calls this when the move ends; any armed row not yet triggered shifts now, and
		// rows already moved return false.
		int moveNumber = 0;
		if( srcIndex > destIndex )
		{
			moveNumber = 1;
		}
		else if( srcIndex < destIndex )
		{
			moveNumber = -1;
		}
	
		for( int i = 0; i < rankListComp.Length; i++ )
		{
			if( myIndex == i )
			{
				continue;
			}
			
			rankListComp[i].StartMove(moveNumber);
		}
		
		// Forces the shown rank to the current-round rank in case the per-frame tracking ended on
		// a different one.
		if( rankListComp[myIndex].myRankNumber != GameManager.Instance.singleLeagueCurrentRoundMyRankNumber )
		{
			rankListComp[myIndex].myRankNumber = GameManager.Instance.singleLeagueCurrentRoundMyRankNumber;
			rankListComp[myIndex].UpdateRankNumber();
		}
		
		// Zeroing both indices stops the row tracking in Update.
		srcIndex = 0;
		destIndex = 0;
	}
	
	private void ClickOkButton()
	{
		singleLeagueScene.ShowPopups();
		gameObject.SetActive(false);
	}
}
