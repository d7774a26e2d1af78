/*
 * Fills an NGUI grid with one row per team of the single-league final ranking. On Start, InitItem
 * loads the row prefab and passes GameManager's ranking list to SetRank. SetRank clears the old
 * rows, sorts the list in place and creates a row per team showing rank i+1. It also records the
 * player's rank in GameManager. Because the list is a shared object, the sort reorders
 * GameManager's list as well.
 */
using UnityEngine;
using ChaGuPacketLib;
using System.Collections.Generic;

public class FinalRankInGrid : MonoBehaviour
{
	public GameObject LeagueFinalRankInfoObj;

	/// <summary>
	/// Cached in Awake; the panel and draggable panel are found among the parents.
	/// </summary>
	private UIGrid grid;
	private UIPanel panel;
	private UIDraggablePanel draggablePanel;
	
	void Awake() {
		grid = GetComponent<UIGrid>();
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		InitItem();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void deleteAllItem()
	{
		int nChild = transform.childCount;
		// An empty grid returns early and skips the scroll reset below.
		if ( nChild <= 0 ) return;
		
		// Static widgets are switched off while children are destroyed and restored afterwards.
		bool bWidgetsAreStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		// Runs in reverse because immediate destruction removes children and would shift later
		// indices.
		for ( int i = nChild - 1; i >= 0; --i )
		{
			Transform t = gameObject.transform.GetChild(i);
			if ( null == t ) continue;
			
			GameObject go = t.gameObject;
			if ( null == go ) continue;
			
			NGUITools.DestroyImmediate(go);
		}
		
		// After clearing, the content is pulled back within bounds and the SpringPanel target
		// zeroed, so the scroll does not spring back to an old offset.
		draggablePanel.RestrictWithinBounds(true);
		
		SpringPanel sprintPanel = panel.GetComponent<SpringPanel>();
		if ( sprintPanel)
		{
			Vector3 vtTgt = sprintPanel.target;
			vtTgt.Set(0.0f, 0.0f, 0.0f);
			sprintPanel.target = vtTgt;
		}
		panel.widgetsAreStatic = bWidgetsAreStatic;
	}

	public void InitItem()
	{
		// The prefab is reloaded on every InitItem call.
		LeagueFinalRankInfoObj = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/LeagueFinalRankInfo");
		
		SetRank( ref GameManager.Instance.singleLeagueTeamRankingList );
	}

	public void SetRank( ref List<ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD> teamList )
	{
		if( null == teamList )
		{
			return;
		}
		
		deleteAllItem();				// 기존 꺼 삭제하기.
		// Must run before the loop, since each row's rank is its index after sorting.
		sortRank( ref teamList );		// 순위 정렬.
		
		for ( int i = 0; i < teamList.Count; i++ )
		{
			// Grid에 Child로 붙이기 위해 생성하는 게임 오브젝트.
			ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD record = teamList[i];
			
			// A failed instantiation skips the row, and the rank numbering still follows i.
			GameObject item = Instantiate( LeagueFinalRankInfoObj, Vector3.zero, Quaternion.identity) as GameObject;

			if( item ) {
				item.transform.parent = gameObject.transform;
				item.transform.localPosition = gameObject.transform.localPosition;
				item.transform.localScale = new Vector3(1f, 1f, 1f);
				
				LeagueFinalRankInfo info = item.GetComponent<LeagueFinalRankInfo>();
				if( info ) {
					string spriteName = string.Empty;
					string teamName = string.Empty;
					
					if( record.m_nTeamIndex == 0 )									// 내 팀.
					{		
						// Team index 0 is the player; its sorted position is saved as the player's
						// rank.
						GameManager.Instance.mySingleLeagueRank = i + 1;  // 내 순위 저장해주기.
						if( GameManager.Instance.bTest_Mode )
						{
							spriteName = string.Format("emblem_{0}", 205103);
						}
						else
						{
							GameManager.Emblem emblemTable =  GameManager.Instance.GetEmblemTable( GameManager.Instance.myEmblem.v );
							if( null != emblemTable )
							{
								spriteName = string.Format("emblem_{0}", emblemTable.sprite_number );
							}
						}
						
						teamName = string.Format("{0}", GameManager.Instance.myTeamName);						
					}						
					else
					{
						// Other teams take name and emblem from the single-league team table.
						GameManager.SingleLeagueTeamTable singleLeagueTeamData = GameManager.Instance.GetSingleLeagueTeamTable( record.m_nTeamIndex );		// 읽어오기.			
						
						GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable( singleLeagueTeamData.markName );
						if( null != emblemTable )
						{
							spriteName = string.Format("emblem_{0}", emblemTable.sprite_number );
						}
						
						teamName = string.Format("{0}", singleLeagueTeamData.teamName);					
					}
					info.SetLeageFinalRankInfo( record.m_nTeamIndex, 
												i + 1, 
			                               		spriteName,
			                               		null, // 배경 엠블럼은 안붙이기로.
			                               		teamName, 
			                               		record.m_tMatchRecord.m_nWinPoint );
				}
				
				// UIDragPanelContents을 붙여줘서 SronComponent가 자식 container를 찾게 해준다.
				NGUITools.AddWidgetCollider(item);
				// The collider plus UIDragPanelContents lets dragging a row scroll the panel.
				item.AddComponent<UIDragPanelContents>();
			}

		}
		
		// reset.
		grid.Reposition();
		// The grid is repositioned first so the bounds check and position reset see the new
		// layout.
		draggablePanel.RestrictWithinBounds(true);
		draggablePanel.ResetPosition();
	}
	
	/// <summary>
	/// Selection sort, best first: higher win point, then higher score minus lose point, then
	/// higher score, then lower lose point. Each pass picks the best of i..end and swaps it into i.
	/// </summary>
	public void sortRank( ref List<ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD> teamList )
	{
		if( null == teamList || teamList.Count <= 0 )
		{
			return;
		}
		
		// srcList is the same list object as teamList, so reads see earlier swaps.
		List<ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD> srcList = teamList;
		ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD tempTeamRecord = new ChaGuPacketLib.PktStruct.SINGLE_TEAM_RECORD();
		
		for ( int i = 0 ; i < (teamList.Count - 1) ; ++i )
		{
			int move = i;
			tempTeamRecord = teamList[i];
			
			for ( int j = i + 1 ; j < teamList.Count ; ++j )
			{
				// 승점 높은 순.
				bool nextchange = false;
				// The four tests are exclusive, since each later one needs the earlier keys to be
				// equal. Example: A (win 9, 20-15) against B (win 9, 18-10): B's margin 8 beats
				// A's 5, so B is picked.
				if( tempTeamRecord.m_tMatchRecord.m_nWinPoint < srcList[j].m_tMatchRecord.m_nWinPoint )
				{
					nextchange = true;														// 승점이 높으면 바꾸기.
				}
				
				if( tempTeamRecord.m_tMatchRecord.m_nWinPoint == srcList[j].m_tMatchRecord.m_nWinPoint )
				{
					if( tempTeamRecord.m_nScore - tempTeamRecord.m_nLosePoint < srcList[j].m_nScore - srcList[j].m_nLosePoint ) {
						// score(이긴 경기 합산)이 높은 순.
						nextchange = true;
					}
				}
				
				if( tempTeamRecord.m_tMatchRecord.m_nWinPoint == srcList[j].m_tMatchRecord.m_nWinPoint )
				{
					if( ( tempTeamRecord.m_nScore - tempTeamRecord.m_nLosePoint ) == 
						( srcList[j].m_nScore - srcList[j].m_nLosePoint	) ) {	
						
						if( tempTeamRecord.m_nScore < srcList[j].m_nScore ) {
						// Socre(실 득점) 높은 순.
							nextchange = true;
						}
					}
				}
				
				if( tempTeamRecord.m_tMatchRecord.m_nWinPoint == srcList[j].m_tMatchRecord.m_nWinPoint )
				{
					if( ( tempTeamRecord.m_nScore - tempTeamRecord.m_nLosePoint ) == 
						( srcList[j].m_nScore - srcList[j].m_nLosePoint	) ) {
						
						if( tempTeamRecord.m_nScore == srcList[j].m_nScore ) {
							if( tempTeamRecord.m_nLosePoint > srcList[j].m_nLosePoint ) {
								// LosePoint(실점) 낮은 순.
								nextchange = true;
							}
						}	
					}
				}
								
				// Only a strictly better record replaces the candidate; on a full tie, the earlier
				// one stays.
				if( nextchange )
				{
					tempTeamRecord = srcList[j];
					move = j;		// 바꿀 pick의 index를 저장한다.
				}
			}
			
			// Swaps the best into slot i; when move equals i, the same record is written back.
			teamList[move] = teamList[i];
			teamList[i] = tempTeamRecord;
		}		
	}
}
