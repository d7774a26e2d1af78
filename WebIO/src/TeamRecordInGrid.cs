/*
 * Builds the scrollable team record list. On Start, it clears existing rows, then creates one row
 * prefab per record in the game manager's single league list and fills each from the matching
 * owned card. The grid and draggable panel found in Awake are used to lay out the rows and keep
 * scrolling in bounds. Rows whose card cannot be found show placeholder values.
 */
using UnityEngine;
using ChaGuPacketLib;
using System;

public class TeamRecordInGrid : MonoBehaviour {


	public GameObject PlayerInfoObj = null;

	private UIGrid grid;
	private UIPanel panel;
	private UIDraggablePanel draggablePanel;

	// Use this for initialization
	void Awake () 
	{
		// The grid is on this object, while the panel and draggable panel are found in parent
		// objects. Both are required by deleteAllItem and setTeamPlayersRecord.
		grid = GetComponent<UIGrid>();

		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);		
	}

	void Start()
	{
		InitItem();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitItem()
	{	
		setTeamPlayersRecord();
	}

	public void deleteAllItem() 
	{
		int childCount = transform.childCount;
	
		if (childCount <= 0) {
			return;
		}
		
		// Static widgets are turned off while rows are destroyed, and the earlier setting is
		// restored at the end.
		bool status = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		// Children are destroyed from last to first because DestroyImmediate removes them at once,
		// which would shift lower indices.
		for (int i = childCount - 1; i >= 0; i--) {		
			Transform t = transform.GetChild(i);
			if (t == null) {
				continue;
			}
			
			GameObject dest = t.gameObject;
			if (dest == null) {
				continue;
			}
			NGUITools.DestroyImmediate(dest);
		}

		draggablePanel.RestrictWithinBounds(true);

		// Resets any spring scroll target to the origin so the emptied panel does not scroll back
		// to an old offset.
		SpringPanel springPanel = panel.GetComponent<SpringPanel> ();
		if (springPanel) {
			Vector3 pos = springPanel.target;
			pos.Set (0, 0, 0);
			springPanel.target = pos;
		}
				
		panel.widgetsAreStatic = status;
	}

	public void setTeamPlayersRecord()
	{
		// A null or empty list returns before clearing, so any rows already shown remain.
		if (GameManager.Instance.singleLeaguePlayerRecordList == null || GameManager.Instance.singleLeaguePlayerRecordList.Count <= 0)
			return;
		
		// Old rows are removed first. Their renamed labels would otherwise remain in the scene
		// alongside the new rows.
		deleteAllItem();

		PlayerInfoObj = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/PlayerInfoObj");

		for (int i = 0; i < GameManager.Instance.singleLeaguePlayerRecordList.Count; ++i)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(PlayerInfoObj, Vector3.zero, Quaternion.identity);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = gameObject.transform.localPosition;
			obj.transform.localScale = new Vector3(1, 1, 1);

			PktStruct.PLAYER_RECORD teamPlayer = GameManager.Instance.singleLeaguePlayerRecordList[i];
		
			// The row's name and grade come from the owned card with the record's unique ID. The
			// statistics come from the record itself.
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( teamPlayer.m_tBaseCard.m_nUniqueID );		
			if (playerInfo != null)
			{
				float passSuccessRate = 0f;
				// Guards against division by zero. For example, 7 successes out of 10 passes gives
				// 70.
				if (teamPlayer.m_tRecord.m_nPassCount > 0)
				{
					passSuccessRate = ((float)teamPlayer.m_tRecord.m_nPassSuccessCount) / ((float)teamPlayer.m_tRecord.m_nPassCount) * 100f;
				}

				obj.GetComponent<SingleModePlayerInfo>().SetPlayerInfo((int)teamPlayer.m_tBaseCard.m_nUniqueID
				                                                       , playerInfo.tableOriginCardInfo.targetName
				                                                       , playerInfo.tableOriginCardInfo.grade
				                                                       , teamPlayer.m_tRecord.m_nPlayCount
				                                                       , teamPlayer.m_tRecord.m_nGoal
				                                                       , teamPlayer.m_tRecord.m_nAssist
				                                                       , teamPlayer.m_tRecord.m_nSaving
				                                                       , passSuccessRate
				                                                       , teamPlayer.m_tRecord.m_nDefenseSuccess
				                                                       , teamPlayer.m_tRecord.m_nMVP
				                                                       , teamPlayer.m_tRecord.m_nPlayCount > 0 ? teamPlayer.m_tRecord.m_fCumRating / teamPlayer.m_tRecord.m_nPlayCount :0.0f);
			}
			else
			{
				obj.GetComponent<SingleModePlayerInfo>().SetPlayerInfo(0, "--", 0, 0, 0, 0, 0, 0f, 0, 0, 0f);
			}

			// The collider and drag contents let each row receive input and drag the panel.
			NGUITools.AddWidgetCollider(obj);	
			obj.AddComponent<UIDragPanelContents>();
		}
		
		// The grid lays out the new rows before the panel bounds are enforced and the scroll
		// position is reset.
		grid.Reposition();
		draggablePanel.RestrictWithinBounds(true);
		draggablePanel.ResetPosition();
	}
	
	void for_test()
	{
		// Only fills rows when login has not succeeded, adding 10 numbered dummy rows with
		// increasing statistics.
		if(NetManager.Instance.bLoginSuccess == true)
			return;
		
		for (int i = 0; i < 10; ++i) 
		{
			GameObject obj = (GameObject)GameObject.Instantiate(PlayerInfoObj, Vector3.zero, Quaternion.identity);
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = gameObject.transform.localPosition;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<SingleModePlayerInfo>().SetPlayerInfo(0, "선수"+i.ToString(), 0, i, i, i, i, i/10.0f, i, i, 9-i);
			
			NGUITools.AddWidgetCollider(obj);	
			obj.AddComponent<UIDragPanelContents>();
		}
		
		grid.Reposition();
	}
}
