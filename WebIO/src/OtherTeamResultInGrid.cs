/*
 * Builds the scrollable list of last round's match results. SetOtherTeamResult clears the grid,
 * titles it with the previous round, adds the player's own match first, then one row per
 * SINGLE_MATCH_INFO, and finally asks the UIGrid to reposition. Awake resolves the grid, panel and
 * draggable panel that deleteAllItem and the layout rely on, and Start makes sure the row prefab
 * is set. Each row is an OtherTeamResultObj instance whose OtherTeamResultInfo component receives
 * team names, emblem sprite names and scores.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtherTeamResultInGrid : MonoBehaviour {

	public GameObject		OtherTeamResultObj;

	private UIGrid			grid;
	private UIPanel			panel;
	private UIDraggablePanel draggablePanel;

	void Awake()
	{
		// The grid sits on this object, while the panel and draggable panel are searched for up
		// the parent chain.
		grid = gameObject.GetComponent<UIGrid>();
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}
	// Use this for initialization
	void Start () {
		InitItem();
		LoadPrefabs();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void	LoadPrefabs()
	{
		if(OtherTeamResultObj == null) {
			// The prefab is loaded here only when none was assigned in the inspector.
			// SetOtherTeamResult instantiates this field, so it needs to run after Start.
			OtherTeamResultObj = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/OtherTeamResultObj");
		}
	}

	public void deleteAllItem()
	{
		int		childCount = gameObject.transform.childCount;
		if (childCount <= 0)		return;

		// Same clearing steps as the best-player grid: children are destroyed immediately in
		// reverse order, the static flag is restored, and the scroll spring is reset to the
		// origin.
		bool originalStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		for (int i = childCount - 1; i >= 0; i--)
		{
			Transform trans = gameObject.transform.GetChild(i);
			if (trans == null)		continue;

			GameObject go = trans.gameObject;
			if (go == null)		continue;

			NGUITools.DestroyImmediate(go);
		}

		draggablePanel.RestrictWithinBounds(true);
		SpringPanel	spring = panel.GetComponent<SpringPanel>();
		if (spring)
		{
			Vector3		value = spring.target;
			value.Set(0.0f, 0.0f, 0.0f);
			spring.target = value;
		}

		panel.widgetsAreStatic = originalStatic;
	}

	public void InitItem()
	{
	}

	public void SetOtherTeamResult(List<ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO> resultList)
	{
		deleteAllItem();
		UILabel titleLabel = GameObject.Find("Label_OtherTeamResultTitle").GetComponent<UILabel>();
		// The title shows the previous round number followed by the Korean word for round, so
		// round 3 gives 3라운드.
		titleLabel.text = string.Format("{0}라운드", GameManager.Instance.myPreviousSingleLeagueRound);

		GameObject	obj = null;

		// 자신의 팀을 출력함
		obj = Instantiate(OtherTeamResultObj, Vector3.zero, Quaternion.identity) as GameObject;
		if(obj) {
			obj.transform.parent = gameObject.transform;
			obj.transform.localPosition = gameObject.transform.localPosition;
			obj.transform.localScale = new Vector3(1, 1, 1);

			OtherTeamResultInfo otherTeamResultInfo = obj.GetComponent<OtherTeamResultInfo>();
			if(otherTeamResultInfo) {
				int matchIndex = GameManager.Instance.GetPreviousMatchTeamIndex();
				GameManager.SingleLeagueTeamTable	enemyTeamInfo = GameManager.Instance.GetSingleLeagueTeamTable(matchIndex);
				GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
				GameManager.Emblem emblemInfo2 = GameManager.Instance.GetEmblemTable(enemyTeamInfo.markName);
				string emblemName = string.Empty;
				string emblemName2 = string.Empty;
				// A missing emblem entry leaves the name empty instead of emblem_N.
				if (emblemInfo != null)
				{
					emblemName = string.Format("emblem_{0}", emblemInfo.sprite_number);
				}
				if (emblemInfo2 != null)
				{
					emblemName2 = string.Format("emblem_{0}", emblemInfo2.sprite_number);
				}
				otherTeamResultInfo.SetResultInfo(true, GameManager.Instance.myTeamName, emblemName, GameManager.Instance.myTeamScore.v, enemyTeamInfo.teamName, emblemName2, GameManager.Instance.enemyTeamScore.v);
			}
			// The collider and UIDragPanelContents let a drag on a row scroll the enclosing
			// draggable panel.
			NGUITools.AddWidgetCollider(obj);
			obj.AddComponent<UIDragPanelContents>();
		}

		// Other matches follow in list order, flagged false, with the home team first. An empty
		// list leaves only the own-match row.
		for (int i=0; i<resultList.Count; i++) {
			ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO	matchInfo = resultList[i];

			obj = Instantiate(OtherTeamResultObj, Vector3.zero, Quaternion.identity) as GameObject;
			if(obj) {
				obj.transform.parent = gameObject.transform;
				obj.transform.localPosition = gameObject.transform.localPosition;
				obj.transform.localScale = new Vector3(1, 1, 1);
				
				OtherTeamResultInfo otherTeamResultInfo = obj.GetComponent<OtherTeamResultInfo>();
				if(otherTeamResultInfo) {
					GameManager.SingleLeagueTeamTable	teamInfo1 = GameManager.Instance.GetSingleLeagueTeamTable(matchInfo.m_nTeamIdx_Home);
					GameManager.SingleLeagueTeamTable	teamInfo2 = GameManager.Instance.GetSingleLeagueTeamTable(matchInfo.m_nTeamIdx_Visit);
					GameManager.Emblem emblemInfo1 = GameManager.Instance.GetEmblemTable(teamInfo1.markName);
					GameManager.Emblem emblemInfo2 = GameManager.Instance.GetEmblemTable(teamInfo2.markName);
					string emblemName1 = string.Empty;
					string emblemName2 = string.Empty;
					if (emblemInfo1 != null)
					{
						emblemName1 = string.Format("emblem_{0}", emblemInfo1.sprite_number);
					}
					if (emblemInfo2 != null)
					{
						emblemName2 = string.Format("emblem_{0}", emblemInfo2.sprite_number);
					}
					otherTeamResultInfo.SetResultInfo(false, teamInfo1.teamName, emblemName1, matchInfo.m_nScore_Home, teamInfo2.teamName, emblemName2, matchInfo.m_nScore_Visit);
				}
				NGUITools.AddWidgetCollider(obj);
				obj.AddComponent<UIDragPanelContents>();
			}
		}

		// Reposition runs once after all rows exist and lays them out in child order.
		grid.Reposition();
	}
}
