/*
 * Builds the scrollable league ranking list from GameManager's team records. Awake caches the
 * grid, the enclosing panel and the draggable panel, and loads the row prefab, so all of these
 * exist before Start calls InitItem. InitItem passes GameManager's ranking list to SetRank.
 * SetRank clears the old rows, creates one RankInfo row per record in list order, then repositions
 * the grid and resets the scroll. Both clearing and building switch the panel's widgetsAreStatic
 * off while children change and restore the earlier value afterwards.
 */
using UnityEngine;
using ChaGuPacketLib;

public class RankingInGrid : MonoBehaviour
{
	public GameObject objRankInfo;
	
	private UIGrid grid_script = null;
	private UIPanel panelScript = null;
	private UIDraggablePanel draggablePanel = null;
	
	
	void Awake(){
		grid_script = GetComponent<UIGrid>();
		panelScript = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		LoadPrefabs();
	}
	
	// Use this for initialization
	void Start () {
		InitItem();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LoadPrefabs(){
		// An inspector-assigned prefab wins; the path load runs only when the field is empty.
		if( objRankInfo == null ){
			objRankInfo = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/RankInfoObj");
		}
	}
	
	public void InitItem(){
		SetRank(ref GameManager.Instance.singleLeagueTeamRankingList );
	}
	
	void deleteAllItem(){
		int nMaxCount = this.transform.childCount;
		
		if( nMaxCount <= 0 )
			return ;

		bool bWidgetUpdate = panelScript.widgetsAreStatic;
		panelScript.widgetsAreStatic = false;
		// Walks from the last child down because DestroyImmediate removes a child at once. With 4
		// children it removes index 3, 2, 1 and then 0, and no index shifts under the loop.
		for( int i=nMaxCount-1; i>=0; i-- ){

			Transform tempObj = this.transform.GetChild(i);
			if( tempObj == null )
				continue;
			
			GameObject tempGameObj = tempObj.gameObject;
			if( tempGameObj == null )
				continue;
			
			// The header object is kept, so only data rows are removed.
			if( tempGameObj.name == "RankingTopField" )
				continue;
			
			NGUITools.DestroyImmediate(tempGameObj);
		}
		
		draggablePanel.RestrictWithinBounds(true);
		
		SpringPanel sp = panelScript.GetComponent<SpringPanel>();
		if( sp )
		{
			Vector3 pos = sp.target;
			// Vector3 is a value type, so the copy is zeroed and written back to move the spring's
			// target to the origin.
			pos.Set( 0f, 0f, 0f );
			sp.target = pos;
		}
		
		panelScript.widgetsAreStatic = bWidgetUpdate;
	}
	
	public void SetRank( ref System.Collections.Generic.List<PktStruct.SINGLE_TEAM_RECORD> rankingList ){
		// A null list returns before deleteAllItem, so the existing rows stay. An empty list
		// clears the rows and adds none.
		if( rankingList == null )	return ;
		deleteAllItem();

		bool bWidgetUpdate = panelScript.widgetsAreStatic;
		panelScript.widgetsAreStatic = false;
		// List order is the ranking: entry i gets rank i+1, so the first record shows as 1.
		for(int i=0; i<rankingList.Count; i++){

			PktStruct.SINGLE_TEAM_RECORD temp = rankingList[i];
			
			GameObject profileItem = Instantiate(objRankInfo, Vector3.zero, Quaternion.identity) as GameObject;
			if( profileItem ){
				profileItem.transform.parent = gameObject.transform;
				profileItem.transform.localPosition = gameObject.transform.localPosition;
				profileItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

				RankInfo rankInfo = profileItem.GetComponent<RankInfo>();
				if( rankInfo ){
					string sEmblem = string.Empty;
					string sTeamName = string.Empty;
					// Index 0 is the user's own team. Its position and record are pushed to
					// GameManager, and its name and emblem come from the user's data rather than
					// the league team table.
					if( temp.m_nTeamIndex == 0 ){
						GameManager.Instance.SetSingleLeagueUserInfo( (i+1), temp.m_tMatchRecord.m_nWinCount, temp.m_tMatchRecord.m_nDrawCount, temp.m_tMatchRecord.m_nLoseCount, temp.m_tMatchRecord.m_nWinPoint );
						// Test mode or an emblem value of 0 uses a fixed default emblem sprite. A
						// failed table lookup leaves the emblem name empty.
						if( GameManager.Instance.bTest_Mode
						   || GameManager.Instance.myEmblem.v == 0 ){
							sEmblem = string.Format( "emblem_{0}", 205103 );
						}else{
							GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable( GameManager.Instance.myEmblem.v );
							if( emblem != null ){
								sEmblem = string.Format( "emblem_{0}", emblem.sprite_number );
							}
						}
						sTeamName = string.Format( "{0}", GameManager.Instance.myTeamName );
					}else{
						// Other teams take their name and emblem key from the league team table
						// entry for their index.
						GameManager.SingleLeagueTeamTable tableData = GameManager.Instance.GetSingleLeagueTeamTable( temp.m_nTeamIndex );
						GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable( tableData.markName );
						if( emblem != null ){
							sEmblem = string.Format( "emblem_{0}", emblem.sprite_number );
						}
						sTeamName = string.Format( "{0}", tableData.teamName );
					}
					rankInfo.SetRankInfo( temp.m_nTeamIndex, i+1, sEmblem, sTeamName, temp.m_tMatchRecord.m_nWinCount, temp.m_tMatchRecord.m_nDrawCount, temp.m_tMatchRecord.m_nLoseCount, temp.m_tMatchRecord.m_nWinPoint );
				}
				
				// The collider lets the row receive input, and UIDragPanelContents makes dragging
				// the row scroll the enclosing draggable panel.
				NGUITools.AddWidgetCollider(profileItem);
				profileItem.AddComponent<UIDragPanelContents>();
			}
		}
		
		grid_script.Reposition();
		
		// The spring target is set before the restrict, reset and refresh calls and again after
		// them. Its final value is therefore (0, 0, -2), whatever those calls left in it.
		reset_springPanel();
		
		draggablePanel.RestrictWithinBounds(true);
		draggablePanel.ResetPosition();
		panelScript.Refresh();
		
		reset_springPanel();
		
		panelScript.widgetsAreStatic = bWidgetUpdate;
	}
	
	void reset_springPanel(){
		SpringPanel sp = panelScript.GetComponent<SpringPanel>();
		if( sp )
		{
			Vector3 pos = sp.target;
			pos.Set( 0.0f, 0.0f, -2.0f );
			sp.target = pos;
		}
	}
	
	void for_test(){
		if( NetManager.Instance.bLoginSuccess == true ){
			return ;
		}
		
		// Builds eleven placeholder rows, but only when login has not succeeded. Team indices run
		// 111 to 121, so none is drawn as the user's team, and the emblem text is "027".
		for(int i=0; i<11; i++){
			GameObject profileItem = Instantiate(objRankInfo, Vector3.zero, Quaternion.identity) as GameObject;
			if( profileItem ){
				profileItem.transform.parent = gameObject.transform;
				profileItem.transform.localPosition = gameObject.transform.localPosition;
				profileItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				RankInfo rankInfo = profileItem.GetComponent<RankInfo>();
				if( rankInfo ){
					rankInfo.SetRankInfo(111+i, i+1, string.Format("{0:00#}",27), "순위"+(i+1), 0, 0, 0, 0 );
				}
				
				NGUITools.AddWidgetCollider(profileItem);
				profileItem.AddComponent<UIDragPanelContents>();
			}
		}
		
		grid_script.Reposition();
	}
}
