/*
 *  리그 경기의 골, 어시스트, 선방, 수비의 베스트 선수 카드와 기록을 출력한다
 */
using UnityEngine;

/// <summary>
/// 리그 베스트 선수 카드와 기록을 표시하는 스크립트
/// </summary>
public class LeagueBestInGrid : MonoBehaviour {

	public GameObject[]		goalRecord;
	public GameObject[]		assistRecord;
	public GameObject[]		savingRecord;
	public GameObject[]		defenseRecord;
	/// <summary>
	/// Big cards for the top player of each category, indexed 0 Goal, 1 Assist, 2 Saving, 3 Defence
	/// to match keyName in setLeagueBest. The array needs at least four entries; Update skips null
	/// slots.
	/// </summary>
	public CardBase[]		leagueBestPlayer;

	/// <summary>
	/// Object whose local y decides in Update whether the card effects and uniform sprites are
	/// drawn. When it is null, Update does nothing.
	/// </summary>
	public GameObject		dragParentObj;

	private UIGrid			grid;
	private UIPanel			panel;
	private UIDraggablePanel draggablePanel;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		// Filling happens in Start, so the GameManager best-player record lists must already hold
		// the league data when this object starts.
		InitItem();
	}

	// Update is called once per frame
	void Update () {
		if(dragParentObj != null) {
			// Visibility is recomputed every frame. With a local y of 120 the flag becomes false,
			// and the effect, uniform shader and uniform pattern of every non-null card are
			// hidden; at exactly 100 or below they stay shown.
			bool bVisible = true;

			if(dragParentObj.transform.localPosition.y > 100f)  bVisible = false;

			for(int i=0; i<leagueBestPlayer.Length; i++) {
				// Null card slots are skipped.
				if(leagueBestPlayer[i] != null) {
					leagueBestPlayer[i].VisibleEffectObject(bVisible);
					leagueBestPlayer[i].VisibleUniformShaderSprite(bVisible);
					leagueBestPlayer[i].VisibleUniformPatternSprite(bVisible);
				}
			}
		}
	}

	public void	InitItem()
	{
		// setLeagueBest runs first, so when not logged in, for_test overwrites the team and name
		// labels of rows 01 to 10 with placeholders. In the reverse order, real data would replace
		// those placeholders instead.
		setLeagueBest();
		for_test();
	}

	/// <summary>
	/// Destroys every child under this object and resets the scroll state. With no children it
	/// returns before touching the panel.
	/// </summary>
	public void deleteAllItem()
	{
		int		childCount = gameObject.transform.childCount;
		if (childCount <= 0)		return;

		// widgetsAreStatic is switched off while widgets are destroyed and restored afterwards, so
		// the panel keeps the same setting before and after the call.
		bool originalStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		// Children are removed from the last index down, so each GetChild(i) still refers to an
		// existing child after the previous one has been destroyed immediately.
		for (int i = childCount - 1; i >= 0; i--)
		{
			Transform trans = gameObject.transform.GetChild(i);
			if (trans == null)		continue;

			GameObject go = trans.gameObject;
			if (go == null)		continue;

			NGUITools.DestroyImmediate(go);
		}

		// Once the content is gone, the draggable panel is snapped back inside its bounds. Any
		// SpringPanel is retargeted to the origin so it does not pull the view back to the old
		// offset.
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
	
	/// <summary>
	/// Fills the pre-placed cards and rows for four categories using four copies of the same loop,
	/// one per record list in GameManager.singleLeagueBestPlayerRecordInfo. Within each list, entry
	/// 0 also builds the category's big card, and every entry i fills the row named
	/// {key}Record{i+1:0#}, so i = 0 addresses GoalRecord01 and i = 9 addresses GoalRecord10. A
	/// team index of 0 stands for the player's own team and selects own names, emblem and the
	/// WhiteBG02/WhiteBG04 sprites. Any other index is looked up in the single-league team table.
	/// </summary>
	public void setLeagueBest()
	{
        //그리드에 카드를 생성하지 않고, 미리 만들어둔 카드에 텍스트를 표시한다.
		string[]						keyName = { "Goal", "Assist", "Saving", "Defence" };
		GameManager.SingleLeagueTeamTable	teamInfo = null;
		GameManager.PlayerCard			playerInfo = null;
		GameManager.PlayerInfo			myPlayerInfo = null;
		// Opponent card level. The same GetSigleLeagueVsPlayerLevel value is used for every
		// opponent card, whatever its team.
		int								nVsPlayerLevel = 0;
		string							objectPath = string.Empty;
		UISprite						background = null;

		// Goal list. The number of rows filled follows the list length, so the scene needs a
		// GoalRecordNN object for each entry, with Label_RecordTeam, Label_RecordName, Back, Back2
		// and Sprite_Emblem children, all found by name through GameObject.Find.
		for(int i=0; i<GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal.Count; i++) {
			ChaGuPacketLib.PktStruct.PLAYER_POINT_RECORD	bestPlayerRecord = GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal[i];
			// Only the entry at index 0 becomes the big card in leagueBestPlayer[0] and sets the
			// Background_PlayerGoal sprite.
			if(i == 0) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					// Own-team player: the card is built from the player's own card info, found by
					// m_nUid, together with the currently equipped uniform, rather than from the
					// card code.
					myPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(bestPlayerRecord.m_nUid);
					leagueBestPlayer[0].MakePlayerCard(myPlayerInfo, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
					objectPath = string.Format("Background_Player{0}", keyName[0]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					// Opposing player: the card is built from the card code at the league opponent
					// level, using the uniform number from that team's table.
					nVsPlayerLevel = GameManager.Instance.GetSigleLeagueVsPlayerLevel();
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					leagueBestPlayer[0].MakePlayerCard(bestPlayerRecord.m_nCode, nVsPlayerLevel, 1, teamInfo.uniform_number, false, 0.0f);
					objectPath = string.Format("Background_Player{0}", keyName[0]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			// The format {1:0#} pads to two digits, so i + 1 = 3 gives
			// GoalRecord03/Label_RecordTeam.
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordTeam", keyName[0], i+1);
			UILabel	label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					// Team label: the own team uses GameManager.myTeamName, while other teams are
					// looked up again by team index for every row.
					label.text = string.Format("{0}", GameManager.Instance.myTeamName);
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					label.text = string.Format("{0}", teamInfo.teamName);
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordName", keyName[0], i+1);
			label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				// The name label shows the card's targetName followed by the count in parentheses,
				// so a count of 5 gives targetName(5).
				label.text = string.Format("{0}({1})", playerInfo.targetName, bestPlayerRecord.m_nCount);
			}
			objectPath = string.Format("{0}Record{1:0#}/Back", keyName[0], i+1);
			// Back and Back2 use WhiteBG02 and WhiteBG04 for the own team, and WhiteBG01 and
			// GrayBG for other teams.
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Back2", keyName[0], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG04");
				}
				else {
					background.spriteName = string.Format("TeamRecord_GrayBG");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Sprite_Emblem", keyName[0], i+1);
			UISprite	image = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(image) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					// The own emblem comes from myEmblem.v and other teams' emblems from the
					// table's markName. The sprite name is emblem_ plus sprite_number, so
					// sprite_number 7 gives emblem_7; a failed lookup leaves the sprite unchanged.
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(teamInfo.markName);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
			}
		}
		// Assist list: the same steps as the goal loop, using keyName[1] for object names and
		// leagueBestPlayer[1] for the card.
		for(int i=0; i<GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist.Count; i++) {
			ChaGuPacketLib.PktStruct.PLAYER_POINT_RECORD	bestPlayerRecord = GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist[i];
			if(i == 0) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					myPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(bestPlayerRecord.m_nUid);
					leagueBestPlayer[1].MakePlayerCard(myPlayerInfo, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
					objectPath = string.Format("Background_Player{0}", keyName[1]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					nVsPlayerLevel = GameManager.Instance.GetSigleLeagueVsPlayerLevel();
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					leagueBestPlayer[1].MakePlayerCard(bestPlayerRecord.m_nCode, nVsPlayerLevel, 1, teamInfo.uniform_number, false, 0.0f);
					objectPath = string.Format("Background_Player{0}", keyName[1]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordTeam", keyName[1], i+1);
			UILabel	label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					label.text = string.Format("{0}", GameManager.Instance.myTeamName);
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					label.text = string.Format("{0}", teamInfo.teamName);
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordName", keyName[1], i+1);
			label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				label.text = string.Format("{0}({1})", playerInfo.targetName, bestPlayerRecord.m_nCount);
			}
			objectPath = string.Format("{0}Record{1:0#}/Back", keyName[1], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Back2", keyName[1], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG04");
				}
				else {
					background.spriteName = string.Format("TeamRecord_GrayBG");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Sprite_Emblem", keyName[1], i+1);
			UISprite	image = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(image) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(teamInfo.markName);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
			}
		}
		// Saving list: the same steps, using keyName[2] and leagueBestPlayer[2].
		for(int i=0; i<GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving.Count; i++) {
			ChaGuPacketLib.PktStruct.PLAYER_POINT_RECORD	bestPlayerRecord = GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving[i];
			if(i == 0) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					myPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(bestPlayerRecord.m_nUid);
					leagueBestPlayer[2].MakePlayerCard(myPlayerInfo, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
					objectPath = string.Format("Background_Player{0}", keyName[2]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					nVsPlayerLevel = GameManager.Instance.GetSigleLeagueVsPlayerLevel();
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					leagueBestPlayer[2].MakePlayerCard(bestPlayerRecord.m_nCode, nVsPlayerLevel, 1, teamInfo.uniform_number, false, 0.0f);
					objectPath = string.Format("Background_Player{0}", keyName[2]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordTeam", keyName[2], i+1);
			UILabel	label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					label.text = string.Format("{0}", GameManager.Instance.myTeamName);
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					label.text = string.Format("{0}", teamInfo.teamName);
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordName", keyName[2], i+1);
			label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				label.text = string.Format("{0}({1})", playerInfo.targetName, bestPlayerRecord.m_nCount);
			}
			objectPath = string.Format("{0}Record{1:0#}/Back", keyName[2], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Back2", keyName[2], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG04");
				}
				else {
					background.spriteName = string.Format("TeamRecord_GrayBG");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Sprite_Emblem", keyName[2], i+1);
			UISprite	image = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(image) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(teamInfo.markName);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
			}
		}
		// Defence list: the record list is named Defense, but object names use the key Defence, as
		// in DefenceRecord01. The card goes to leagueBestPlayer[3].
		for(int i=0; i<GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense.Count; i++) {
			ChaGuPacketLib.PktStruct.PLAYER_POINT_RECORD	bestPlayerRecord = GameManager.Instance.singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense[i];
			if(i == 0) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					myPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(bestPlayerRecord.m_nUid);
					leagueBestPlayer[3].MakePlayerCard(myPlayerInfo, GameManager.Instance.GetMyCurrentEquipUniformCode(), false);
					objectPath = string.Format("Background_Player{0}", keyName[3]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					nVsPlayerLevel = GameManager.Instance.GetSigleLeagueVsPlayerLevel();
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					leagueBestPlayer[3].MakePlayerCard(bestPlayerRecord.m_nCode, nVsPlayerLevel, 1, teamInfo.uniform_number, false, 0.0f);
					objectPath = string.Format("Background_Player{0}", keyName[3]);
					background = GameObject.Find(objectPath).GetComponent<UISprite>();
					if(background)	background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordTeam", keyName[3], i+1);
			UILabel	label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					label.text = string.Format("{0}", GameManager.Instance.myTeamName);
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					label.text = string.Format("{0}", teamInfo.teamName);
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Label_RecordName", keyName[3], i+1);
			label = GameObject.Find(objectPath).GetComponent<UILabel>();
			if(label) {
				playerInfo = GameManager.Instance.GetPlayerCardTable(bestPlayerRecord.m_nCode);
				label.text = string.Format("{0}({1})", playerInfo.targetName, bestPlayerRecord.m_nCount);
			}
			objectPath = string.Format("{0}Record{1:0#}/Back", keyName[3], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG02");
				}
				else {
					background.spriteName = string.Format("TeamRecord_WhiteBG01");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Back2", keyName[3], i+1);
			background = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(background) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					background.spriteName = string.Format("TeamRecord_WhiteBG04");
				}
				else {
					background.spriteName = string.Format("TeamRecord_GrayBG");
				}
			}
			objectPath = string.Format("{0}Record{1:0#}/Sprite_Emblem", keyName[3], i+1);
			UISprite	image = GameObject.Find(objectPath).GetComponent<UISprite>();
			if(image) {
				if(bestPlayerRecord.m_nTeamIndex == 0) {
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
				else {
					teamInfo = GameManager.Instance.GetSingleLeagueTeamTable(bestPlayerRecord.m_nTeamIndex);
					GameManager.Emblem emblemInfo = GameManager.Instance.GetEmblemTable(teamInfo.markName);
					if (emblemInfo != null)
					{
						image.spriteName = string.Format("emblem_{0}", emblemInfo.sprite_number);
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes placeholder text only when NetManager reports no successful login. It expects exactly
	/// ten rows, 01 to 10, in each of the four categories.
	/// </summary>
	private void for_test()
	{
		if(NetManager.Instance.bLoginSuccess) return;

		string[]					keyName = { "Goal", "Assist", "Saving", "Defence" };
		string						objectPath = string.Empty;
		UILabel						label = null;

		for(int i=0; i<4; i++) {
			for(int j=0; j<10; j++) {
				// Label_RecordKind is written only here; setLeagueBest leaves it as set in the
				// scene.
				objectPath = string.Format("{0}Record{1:0#}/Label_RecordKind", keyName[i], j+1);
				label = GameObject.Find(objectPath).GetComponent<UILabel>();
				// The placeholder strings are the Korean words for record, player and team, each
				// between dashes.
				if(label)	label.text = string.Format("{0}", "-기록-");
				objectPath = string.Format("{0}Record{1:0#}/Label_RecordName", keyName[i], j+1);
				label = GameObject.Find(objectPath).GetComponent<UILabel>();
				if(label)	label.text = string.Format("{0}", "-선수-");
				objectPath = string.Format("{0}Record{1:0#}/Label_RecordTeam", keyName[i], j+1);
				label = GameObject.Find(objectPath).GetComponent<UILabel>();
				if(label)	label.text = string.Format("{0}", "-팀-");
			}
		}
	}
}
