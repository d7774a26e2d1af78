/*
 * Handles the single-league flow for the player's team: entering the league scene, looking up
 * opponents in the schedule, checking special mission goals against the last match's stats, and
 * keeping the standings, schedule, history and per-player season records up to date. All methods
 * read and write shared GameManager state (schedule, ranking, history and record lists, score
 * counters and the current round), so their order matters. The grade, year and round are set
 * first, season records are built from server data, and match events feed the counters during
 * play. After a match, UpdateSingleLeagueRankInfoAndSceduleList folds the result into the
 * standings. In the schedule, team index 0 stands for the player's own team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

public partial class GameManager : MonoBehaviour
{

	#region Functions


	#region Update checkers


	/// <summary>
	/// On a successful server reply, asks MissionManager to create the league missions and then
	/// starts a coroutine that waits for them before changing scene. When success is false, nothing
	/// happens and the scene stays as it is.
	/// </summary>
	public void ResultSingleLeagueInfo(bool success,int resultValue) {
		if(success) {
			Debug.Log("ResultSingleLeagueInfo - success");

			MissionManager.Instance.CreateSingleLeagueMissions();

			StartCoroutine(EnterSingleLeagueSceneAfterWaitMissionCreate());
		}
	}

	/// <summary>
	/// Yields one frame at a time for as long as MissionManager still waits on a server result, so
	/// the league scene never loads before the missions exist. It then clears the game mode,
	/// records the scene and loads the level by name.
	/// </summary>
	private IEnumerator EnterSingleLeagueSceneAfterWaitMissionCreate()
	{
		while(MissionManager.Instance.IsWaitServerResult()) {
			yield return 0;
		}

		gameMode = GameMode.NONE;
		SetGameScene( GameScene.SINGLE_LEAGUE );
		SceneManager.Instance.LoadLevel( "SingleLeagueMode" );
	}

	/// <summary>
	/// Returns the opponent for the current round: the schedule entry at round − 1, then whichever
	/// side is non-zero, home first. For example, round 3 reads entry 2; if its home index is 0
	/// (the player) and the visitor is 7, it returns 7. A round of 0 or less reads entry 0, and a
	/// round past the end of the schedule returns 0.
	/// </summary>
	public int GetMatchTeamIndex()
	{
		int nCurrenet = mySingleLeagueRound - 1;
		if(nCurrenet < 0)
			nCurrenet = 0;

		if(nCurrenet < singleLeagueMatchScheduleList.Count) {
			if( singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Home != 0)
				return singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Home;
			else if( singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Visit != 0)
				return singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Visit;
		}

		return 0;
	}

	/// <summary>
	/// Same lookup for the entry at round − 2, clamped to 0, so round 1 and round 2 both read entry
	/// 0. Unlike GetMatchTeamIndex it has no count check, so the schedule must already hold that
	/// entry.
	/// </summary>
	public int GetPreviousMatchTeamIndex()
	{
		int nCurrenet = mySingleLeagueRound - 2;
		if(nCurrenet < 0)
			nCurrenet = 0;

		if( singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Home != 0)
			return singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Home;
		else if( singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Visit != 0)
			return singleLeagueMatchScheduleList[nCurrenet].m_nTeamIdx_Visit;

		return 0;
	}
	

	/// <summary>
	/// True when the stored league-end reward counter is positive; zero or negative means no
	/// reward.
	/// </summary>
	public bool IsThereLeagueEndMissionReward()
	{
		if(nIsSingleLeagueEndReward > 0)
			return true;
		else
			return false;
	}



	/// <summary>
	/// 경기 결과로 특수 미션의 달성 여부를 확인한다.
	/// </summary>
	/// <param name="missionTypeIndex"></param>
	/// <param name="checkValue"></param>
	/// <param name="checkPotential1"></param>
	/// <param name="checkPotential2"></param>
	/// <param name="checkPotential3"></param>
	/// <returns></returns>
	public bool CheckSpecialMissionSuccess( int missionTypeIndex, int checkValue, int checkPotential1, int checkPotential2, int checkPotential3)
	{																		// 게임테이블에 존재하는 미션 중에서

		// Every mission type first requires a win (my score strictly above the enemy's), so a draw
		// or loss always returns false. checkValue is a threshold whose meaning depends on the
		// type, and any type index outside 1–28 falls through to false. Type 1 needs only the win.
		if( missionTypeIndex == 1 ) {// 승리하라
			if( myTeamScore.v > enemyTeamScore.v) {
				return true;
			}
		} else if( missionTypeIndex == 2 ) {// n골 이상 득점하여 승리하라
			// Type 2 example: a 3–1 win with checkValue 3 passes, while a 2–0 win fails because 2
			// < 3.
			if( myTeamScore.v > enemyTeamScore.v && myTeamScore.v >= checkValue ) {
				return true;
			}
		} else if( missionTypeIndex == 3 ) {// 무실점으로 승리하라
			if( myTeamScore.v > enemyTeamScore.v && enemyTeamScore.v <= 0 ) {
				return true;
			}
		} else if( missionTypeIndex == 4 ) {// n골 차 이상으로 승리하라
			// Type 4 compares the goal margin: a 4–1 win gives a margin of 3, which passes for
			// checkValue 3 but not for 4.
			if( myTeamScore.v > enemyTeamScore.v && ( myTeamScore.v - enemyTeamScore.v) >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 5 ) {// 중거리슛으로 n골 이상 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamMidRangeShootGoalInCount.v >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 6 ) {// 헤딩으로 n골 이상 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamHeadingShootGoalInCount.v >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 7 ) {// 어시스트 n골 이상 기록하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v ) {
				int nCountAssist = 0;
				// Sums both elements of each player's two-slot assist record over the first 11
				// entries of the match card list. The list must hold at least 11 cards. Types 9
				// and 17 total their counters the same way.
				for(int i = 0;i < 11;i++)
				{
					nCountAssist += gamePlayMyTeamCardList[ i ].player.recordAssistCount[0] + gamePlayMyTeamCardList[ i ].player.recordAssistCount[1];
				}

				if(nCountAssist >= checkValue)
					return true;
			}
		} else if( missionTypeIndex == 8 ) {// 전반전에서 이기며 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamFirstHalfScore.v > enemyTeamFirstHalfScore.v) {
				return true;
			}
		} else if( missionTypeIndex == 9 ) {// 세이브를 n회 이상 기록하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v ) {
				int nCountSaving = 0;
				for(int i = 0;i < 11;i++)
				{
					nCountSaving += gamePlayMyTeamCardList[ i ].player.recordSavingSuccessCount[0] + gamePlayMyTeamCardList[ i ].player.recordSavingSuccessCount[1];
				}

				if(nCountSaving >= checkValue)
					return true;
			}
		} else if( missionTypeIndex == 10 ) {// 특정 POTENTIAL을 발동시켜 득점하여 승리하라
			// Adds the goal counts stored for the three given potential indices; an index missing
			// from the map adds nothing. Passing the same index twice counts its goals twice.
			if( myTeamScore.v > enemyTeamScore.v )
			{
				int nCountPotential = 0;

				// checkPotential1;
				int nValue = 0;
				if(potentailShootGoalInMap.TryGetValue(checkPotential1, out nValue)) {
					nCountPotential += nValue;
				}

				// checkPotential2;
				nValue = 0;
				if(potentailShootGoalInMap.TryGetValue(checkPotential2, out nValue)) {
					nCountPotential += nValue;
				}

				// checkPotential3;
				nValue = 0;
				if(potentailShootGoalInMap.TryGetValue(checkPotential3, out nValue)) {
					nCountPotential += nValue;
				}

				if(nCountPotential >= checkValue)
					return true;
			}
		} else if( missionTypeIndex == 11 ) {// 한 명의 선수가 혼자서 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v ) {
				// Passes as soon as any one of the 11 players has, alone, a combined goal count
				// reaching checkValue. Goals spread across several players do not add up.
				for(int i = 0;i < 11;i++)
				{
					if( gamePlayMyTeamCardList[i].player.recordGoalInCount[0] + gamePlayMyTeamCardList[i].player.recordGoalInCount[1] >= checkValue )
					{
						return true;
					}
				}
			}
		} else if( missionTypeIndex == 12 ) {// 특정 가면을 사용하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && (myMaskDeckCode.v == checkValue)) {
				return true;
			}
		} else if( missionTypeIndex == 13 ) {// 특수 포메이션으로 승리하라
			if( myTeamScore.v > enemyTeamScore.v && (myTeamFormation.v == checkValue)) {
				return true;
			}
		} else if( missionTypeIndex == 14 ) {// 오프사이드를 n회 이하로 기록하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && (myTeamOffSideCount.v <= checkValue)) {
				return true;
			}
		} else if( missionTypeIndex == 15 ) {// 상대를 전반전 무득점으로 막으며 승리하라
			if( myTeamScore.v > enemyTeamScore.v && enemyTeamFirstHalfScore.v <= 0) {
				return true;
			}
		} else if( missionTypeIndex == 16) {// 상대가 전후반 총 득점 수와 전반전에서 같도록 막으며 승리하라
			// Type 16 passes only when the enemy's total equals its first-half score, i.e. it
			// scored nothing after half time.
			if( myTeamScore.v > enemyTeamScore.v && enemyTeamFirstHalfScore.v == enemyTeamScore.v) {
				return true;
			}
		} else if( missionTypeIndex == 17) {// 인터셉트, 프레스킹, 태클로 공을 n회 이상 강탈하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v )
			{
				int nCount = 0;
				for(int i = 0;i < 11;i++)
				{
					// Stolen balls are the sum of pass cuts, presses and tackles, each taken as
					// the sum of its two record slots, over all 11 players.
					nCount += gamePlayMyTeamCardList[ i ].player.recordPassCutSuccessCount[0] + gamePlayMyTeamCardList[ i ].player.recordPassCutSuccessCount[1] +
						gamePlayMyTeamCardList[ i ].player.recordPressSuccessCount[0] + gamePlayMyTeamCardList[ i ].player.recordPressSuccessCount[1] +
							gamePlayMyTeamCardList[ i ].player.recordTackleSuccessCount[0] + gamePlayMyTeamCardList[ i ].player.recordTackleSuccessCount[1];

				}

				if(nCount >= checkValue)
					return true;
			}
		} else if( missionTypeIndex == 18) {// 상대가 자기 페널티 지역에서 n회 이하로 드리블을 기록하도록 막으며 승리하라
			if( myTeamScore.v > enemyTeamScore.v ) {
				if(enemyDribbleCountInMyPenaltyArea.v <= checkValue)
					return true;
			}
		} else if( missionTypeIndex == 19) {// 점유율을 n% 이상 유지하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myBallPossesion >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 20) {// 지정 포지션에 해당하는 선수가 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v )
			{
				string strPosition = string.Empty;
				// Maps checkValue 0–6 to a position code; any other value leaves strPosition
				// empty.
				switch(checkValue)
				{
				case 0:
					strPosition = "CF";
					break;
				case 1:
					strPosition = "WF";
					break;
				case 2:
					strPosition = "CM";
					break;
				case 3:
					strPosition = "WM";
					break;
				case 4:
					strPosition = "CB";
					break;
				case 5:
					strPosition = "WB";
					break;
				case 6:
					strPosition = "GK";
					break;
				}


				// Passes when at least one starting player whose table position equals the chosen
				// code scored at least once.
				for(int i = 0;i < 11;i++)
				{
					// 무슨 포지션인데
					if(strPosition == gamePlayMyTeamCardList[i].tableOriginCardInfo.position) {
						// 그 포지션이 득점 했는가
						if(gamePlayMyTeamCardList[i].player.recordGoalInCount[0] + gamePlayMyTeamCardList[i].player.recordGoalInCount[1] > 0) {
							return true;
						}
					}
				}
			}
		} else if( missionTypeIndex == 21) {// 페널티 지역 내 슛으로 n골 이상 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamShootGoalInInPenaltyArea.v >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 22) {// 핵 격발로 인해 공을 잃어버리는 일 없이 경기에서 승리하라
			// Types 22, 24, 25, 26 and 27 are ceilings: the counted event must stay at or below
			// checkValue, so a checkValue of 0 means it must never happen.
			if( myTeamScore.v > enemyTeamScore.v && myTeamLoseBallByNuclear.v <= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 23) {// 축구공을 바꾸어서 득점하여 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamGoalInChangedBall.v >= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 24) {// 호박공 굴리기에 의해 굴러가 낭떠러지 아래로 떨어지지 않고 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamLoseBallByRollPumpkin.v <= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 25) {// 상대가 공을 바꾸지 않도록 막으며 승리하라
			if( myTeamScore.v > enemyTeamScore.v && enemyTeamChangeSpecialBallCount.v <= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 26) {// 프랑켄볼 시전에 의해 공을 빼앗기지 않고 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamLoseBallByFrankenBall.v <= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 27) {// 경기 중 GK에 의해 공을 공중으로 찰 경우가 없이 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamLoseBallByRugbyGoalKeeper.v <= checkValue) {
				return true;
			}
		} else if( missionTypeIndex == 28) {// 럭비공의 특수성을 이용하여 포메이션을 n회 이상 역주행 시키고 승리하라
			if( myTeamScore.v > enemyTeamScore.v && myTeamBreakRugbyTeamFormation.v >= checkValue) {
				return true;
			}
		}

		// Reached for every failed condition and for every unknown mission type.
		return false;
	}	

	// 소유한 카드가 너무 많다.
	public bool IsFullInventory()
	{
		// Counts all item cards plus 3, minus the fixed cards, against the slot limit. Example: 48
		// cards, 5 fixed, limit 45 gives 48 + 3 − 5 = 46 > 45, so the inventory counts as full.
		if(myAllItemCardList.Count + 3 - myFixedItemCardList.Count > myLimitItemSlot.v )
			return true;

		return false;
	}	
	#endregion

	/// <summary>
	/// Increments the goal count kept for a potential index. The first goal stores 1. Later goals
	/// read the old value, remove the key and add it back one higher, so Add never meets an
	/// existing key.
	/// </summary>
	public void AddPotentailShootGoalIn(int potentialIndex) {
		int nValue = 0;
		if(potentailShootGoalInMap.TryGetValue(potentialIndex, out nValue)) {
			nValue++;
			potentailShootGoalInMap.Remove( potentialIndex );
		}
		else {
			nValue = 1;
		}

		potentailShootGoalInMap.Add(potentialIndex, nValue);
	}

	/// <summary>
	/// Tracks goals per scoring card for one side; a null entry is ignored. If a card with the same
	/// cardIndex is already listed, only that stored entry's goalCount rises and the passed object
	/// is dropped. Otherwise the passed object's goalCount is raised by one and the object itself
	/// joins the list.
	/// </summary>
	public void AddGameScoreCardInfo(GameScoreCardInfo newGameScoreCardInfo, bool myTeam) {
		if(newGameScoreCardInfo == null)
			return;

		List<GameScoreCardInfo> targetGameScoreCardInfoList = null;
		if(myTeam) {
			targetGameScoreCardInfoList = GameScoreCardInfoMyTeam;
		}
		else {
			targetGameScoreCardInfoList = GameScoreCardInfoEnemy;
		}

		bool bFirstIn = true;
		for(int i = 0;i < targetGameScoreCardInfoList.Count;i++) {
			if(targetGameScoreCardInfoList[i].cardIndex == newGameScoreCardInfo.cardIndex) {
				bFirstIn = false;
				targetGameScoreCardInfoList[i].goalCount++;
				break;
			}
		}
		if(bFirstIn) {
			// 득점했다.
			newGameScoreCardInfo.goalCount++;

			targetGameScoreCardInfoList.Add(newGameScoreCardInfo);
		}
	}

	/// <summary>
	/// Stamps a timeline event with the in-game minute and files it under the current half. Nothing
	/// is recorded while the minimap play object is missing.
	/// </summary>
	public void AddTimeLineInfo(GameTimeLineInfo newTimeLineInfo) {
		if(m_MiniMapPlay == null || newTimeLineInfo == null)
			return;

		// Scales play time by the shared time factor and divides by 60, truncating. Example: play
		// time 600 with factor 3 gives 1800 / 60 = 30. In the second half 45 is added, giving 75.
		int nMinute = (int)( m_MiniMapPlay.play_Time.v * MiniMapPlay.time_variable.v / 60 );
		if(m_MiniMapPlay.bFirstHalf == false)
			nMinute += 45;

		// Pads to at least two digits, so minute 5 becomes "05"; three-digit minutes are kept
		// whole.
		newTimeLineInfo.timeText = string.Format("{0:D2}", nMinute); // Ingame Minute Format

		// The same bFirstHalf flag that set the minute offset decides which half's list gets the
		// event.
		if(m_MiniMapPlay.bFirstHalf)
			firstHalfTimeLineInfoList.Add(newTimeLineInfo);
		else
			secondHalfTimeLineInfoList.Add(newTimeLineInfo);
	}
	
// 출전 선수 데이터의 갱신
	public void UpdateSingleLeagueUserPlayerRecord(ref PLAYER_RECORD record_new)
	{
		bool bFind = false;
		for(int i=0; i<singleLeaguePlayerRecordList.Count; i++ )
		{
			PLAYER_RECORD record_old = singleLeaguePlayerRecordList[i];

			// A record matches only when both the card code and the unique ID agree. The loop does
			// not stop at a match, so every matching entry is updated.
			if( ( record_old.m_tBaseCard.m_nCode == record_new.m_tBaseCard.m_nCode ) &&
			   ( record_old.m_tBaseCard.m_nUniqueID == record_new.m_tBaseCard.m_nUniqueID ) )
			{
				record_old.m_tRecord.m_fCumRating += record_new.m_tRecord.m_fCumRating;
				record_old.m_tRecord.m_nAssist += record_new.m_tRecord.m_nAssist;
				record_old.m_tRecord.m_nDefenseSuccess += record_new.m_tRecord.m_nDefenseSuccess;
				record_old.m_tRecord.m_nGoal += record_new.m_tRecord.m_nGoal;
				record_old.m_tRecord.m_nMVP += record_new.m_tRecord.m_nMVP;
				record_old.m_tRecord.m_nPassCount += record_new.m_tRecord.m_nPassCount;
				record_old.m_tRecord.m_nPassSuccessCount += record_new.m_tRecord.m_nPassSuccessCount;
				// The play count rises by exactly one per call, whatever play count the incoming
				// record carries. The other stats are added from the new record.
				record_old.m_tRecord.m_nPlayCount += 1;
				record_old.m_tRecord.m_nSaving += record_new.m_tRecord.m_nSaving;

				// Removing the entry and inserting it again at the same index puts the updated
				// record in place without changing the list order.
				singleLeaguePlayerRecordList.RemoveAt( i );
				singleLeaguePlayerRecordList.Insert(i, record_old );
				bFind = true;
			}
		}

		// A card seen for the first time is appended with the incoming record as it is, including
		// its own play count.
		if( bFind == false )
		{
			singleLeaguePlayerRecordList.Add( record_new );
		}
	}
	
	// userInfo 의 갱신
	public void SetSingleLeagueUserInfo(int nRank , int nWin, int nDraw, int nLose, int nWinPoint )
	{
		// Stores rank, wins, losses, draws and points as given. The parameter order is win, draw,
		// lose, while the fields are assigned win, lose, draw.
		mySingleLeagueRank = nRank;
		mySingleLeagueWin = nWin;
		mySingleLeagueLose = nLose;
		mySingleLeagueDraw = nDraw;
		mySingleLeagueWinPoint = nWinPoint;
	}

	/// <summary>
	/// Empties every league list that exists; null lists are skipped rather than created.
	/// </summary>
	public void ClearSingleLeagueList()
	{
		if( singleLeagueMatchScheduleList != null )singleLeagueMatchScheduleList.Clear();
		
		if( singleLeagueTeamRankingList != null )singleLeagueTeamRankingList.Clear();
		
		if( singleLeaguePlayerRecordList != null )singleLeaguePlayerRecordList.Clear();
		
		if( singleLeagueTeamHistoryList != null )singleLeagueTeamHistoryList.Clear();
		
		// The four best-player lists are each cleared only when non-null. The container holding
		// them is used without a null check.
		if( singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist != null )singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist.Clear();

		if( singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense != null )singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense.Clear();
		
		if( singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal != null )singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal.Clear();
		
		if( singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving != null )singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving.Clear();
		

		// Also zeroes the player's rank and win/draw/lose/point summary, so the summary cannot
		// outlive the lists it came from.
		InitSingleLeagueMyTeamInfo_RightUp();
	}
	
	// 성적 기록용 리스트 초기화	(처음 호출해서 empty값을 넣어줘야한다.)
	public void InitSingleLeagueTeamHistoryData()
	{
		// Creates the history list if needed and rebuilds it with one zeroed entry per row of the
		// league reward table. It must run before SetSingleLeagueTeamHistory, which only fills
		// entries that already exist.
		if( singleLeagueTeamHistoryList == null )
			singleLeagueTeamHistoryList = new List<SLEAGUE_HISTORY_DATA>();
			
		singleLeagueTeamHistoryList.Clear();
		
		foreach(SingleLeagueRewardTable n in singleLeagueHistoryList)
		{
			SLEAGUE_HISTORY_DATA data;
			data = new ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA();
			
			// Grade and year are narrowed to byte, so table values above 255 wrap around.
			data.m_nLeagueGrade = (byte)n.grade;
			data.m_nLeagueYear = (byte)n.year;
			data.m_nWinCount = 0;
			data.m_nDrawCount = 0;
			data.m_nLoseCount = 0;
			data.m_nRank = 0;
			
			singleLeagueTeamHistoryList.Add( data );
		}
	}

	// 성적 기록용 리스트
	public void SetSingleLeagueTeamHistory(ref List<SLEAGUE_HISTORY_DATA> history)
	{
		// Copies wins, draws, losses and rank from each server entry into the local entry with the
		// same grade and year. Server entries with no matching local entry are dropped, and local
		// entries with no server data keep their zeros.
		foreach(SLEAGUE_HISTORY_DATA data in history)
		{
			for(int i=0; i<singleLeagueTeamHistoryList.Count; i++)
			{
				SLEAGUE_HISTORY_DATA set_data = singleLeagueTeamHistoryList[i];
				
				if(( data.m_nLeagueGrade == set_data.m_nLeagueGrade ) && ( data.m_nLeagueYear == set_data.m_nLeagueYear ))
				{
					// Each matched entry is removed and re-inserted at i with the copied stats, so
					// the list keeps its order.
					singleLeagueTeamHistoryList.RemoveAt( i );
					
					set_data.m_nWinCount = data.m_nWinCount;
					set_data.m_nDrawCount = data.m_nDrawCount;
					set_data.m_nLoseCount = data.m_nLoseCount;
					set_data.m_nRank = data.m_nRank;
					
					singleLeagueTeamHistoryList.Insert(i, set_data );
				}
			}
		}
	}
		
	// 시즌 기록용 플레이어 리스트 생성
	public void MakeSingleLeaguePlayerRecord(ref List<PLAYER_RECORD> seasonRecord)
	{
		// Rebuilds the season record list from scratch. First comes one entry per deck slot 0–10,
		// in deck order, then any extra server records for cards the player still owns.
		singleLeaguePlayerRecordList.Clear();
		
		for(int i=0; i<11; i++)
		{
			bool bFind = false;
			foreach(PLAYER_RECORD record in seasonRecord )
			{
				// Matches server records to the deck by unique ID only. The card code is then
				// taken from the locally owned card, not from the server record.
				if( myCardDeckId[i] == record.m_tBaseCard.m_nUniqueID )
				{
					// 이름과 하위정보를 대체해야 하는데 우선 아이디로 검사하지 말고 덱의 순번으로 검사해서 카드 데이터를 채우자
					PlayerInfo player = GetMyPlayerCardInfo( myCardDeckId[i] );
					
					// A deck card that is not found locally is skipped. If no other record
					// matches, the zero-record branch looks up the same ID, and the slot ends up
					// with no entry.
					if(player == null)
						continue;

					PLAYER_RECORD New;
					New = new PLAYER_RECORD();

					New.m_tBaseCard.m_nCode = player.tableOriginCardInfo.index;
					New.m_tBaseCard.m_nUniqueID	= player.uniqId;					
					New.m_tRecord.m_fCumRating	= record.m_tRecord.m_fCumRating;
					New.m_tRecord.m_nAssist = record.m_tRecord.m_nAssist;
					New.m_tRecord.m_nDefenseSuccess = record.m_tRecord.m_nDefenseSuccess;
					New.m_tRecord.m_nGoal = record.m_tRecord.m_nGoal;
					New.m_tRecord.m_nMVP = record.m_tRecord.m_nMVP;
					New.m_tRecord.m_nPassCount	= record.m_tRecord.m_nPassCount;
					New.m_tRecord.m_nPassSuccessCount = record.m_tRecord.m_nPassSuccessCount;
					New.m_tRecord.m_nPlayCount = record.m_tRecord.m_nPlayCount;
					New.m_tRecord.m_nSaving	= record.m_tRecord.m_nSaving;

					singleLeaguePlayerRecordList.Add( New );
					bFind = true;
					break;
				}
			}
			
			// 데이터가 없어서 0으로 채워진 기록을 만들어야 한다. uid로 해당 선수카드를 찾으면 된다.
			if( bFind == false )
			{
				// Deck players the server reported nothing for get an all-zero record, so every
				// owned starter appears in the list.
				PlayerInfo myPlayer = GetMyPlayerCardInfo( myCardDeckId[i] );
				
				if(myPlayer == null)
					continue;
				
				PLAYER_RECORD New;
				New = new PLAYER_RECORD();
				
				New.m_tBaseCard.m_nCode = myPlayer.tableOriginCardInfo.index;
				New.m_tBaseCard.m_nUniqueID	= myPlayer.uniqId;
				New.m_tRecord.m_fCumRating	= 0.0f;
				New.m_tRecord.m_nAssist = 0;
				New.m_tRecord.m_nDefenseSuccess = 0;
				New.m_tRecord.m_nGoal = 0;
				New.m_tRecord.m_nMVP = 0;
				New.m_tRecord.m_nPassCount	= 0;
				New.m_tRecord.m_nPassSuccessCount = 0;
				New.m_tRecord.m_nPlayCount = 0;
				New.m_tRecord.m_nSaving	= 0;
									
				singleLeaguePlayerRecordList.Add( New );
			}
		}
		
		// 0으로 채워진 기록은 만들어 놨으니까 리스트에서 발견된 쓰레기 기록들을 지워주자.( 없어야 할 선수 )
		foreach(PLAYER_RECORD record in seasonRecord )
		{
			// The second pass keeps server records for cards no longer in the deck but still in
			// the inventory, appended after the deck entries. Records whose card cannot be found
			// locally are discarded.
			bool bMyPlayer = false;
			
			for(int i=0; i<11; i++ )
			{
				if( myCardDeckId[i] == record.m_tBaseCard.m_nUniqueID )
				{
					bMyPlayer = true;
					break;
				}
			}
			
			// 있어야하는 정보라면 지나감
			if ( bMyPlayer == true )
				continue;
			
			// 이름과 하위정보를 대체해야 하는데 우선 아이디로 검사하지 말고 덱의 순번으로 검사해서 카드 데이터를 채우자
			if ( bMyPlayer == false )
			{
				// 인벤에 있는지 검사해서 있다면 대체 .. 선수 관리작업을 추가 해야 하는데
				// UID를 대조해서 인벤에 있다면 찾아서 대체하면 된다.
				PlayerInfo player = GetMyPlayerCardInfo( record.m_tBaseCard.m_nUniqueID );
				
				if(player == null)
					continue;
				
				PLAYER_RECORD New;
				New = new PLAYER_RECORD();
				
				New.m_tBaseCard.m_nCode = player.tableOriginCardInfo.index;
				New.m_tBaseCard.m_nUniqueID	= player.uniqId;					
				New.m_tRecord.m_fCumRating	= record.m_tRecord.m_fCumRating;
				New.m_tRecord.m_nAssist = record.m_tRecord.m_nAssist;
				New.m_tRecord.m_nDefenseSuccess = record.m_tRecord.m_nDefenseSuccess;
				New.m_tRecord.m_nGoal = record.m_tRecord.m_nGoal;
				New.m_tRecord.m_nMVP = record.m_tRecord.m_nMVP;
				New.m_tRecord.m_nPassCount	= record.m_tRecord.m_nPassCount;
				New.m_tRecord.m_nPassSuccessCount = record.m_tRecord.m_nPassSuccessCount;
				New.m_tRecord.m_nPlayCount = record.m_tRecord.m_nPlayCount;
				New.m_tRecord.m_nSaving	= record.m_tRecord.m_nSaving;
					
				singleLeaguePlayerRecordList.Add(New);
			}
			// 없다면 패스트
		}
	}	

	/// <summary>
	/// Grades 0–4 map to system text entries 26–30 in order; any other grade gets a fixed fallback
	/// text. The result is written through the ref argument.
	/// </summary>
	public void GetLeagueGradeString(ref string leagueName, int nGrade)
	{
		switch(nGrade)
		{
		case 0:
			leagueName = GameManager.Instance.GetLocalizationSystemTxt( 26 );
			break;
		case 1:
			leagueName = GameManager.Instance.GetLocalizationSystemTxt( 27 );
			break;
		case 2:
			leagueName = GameManager.Instance.GetLocalizationSystemTxt( 28 );
			break;
		case 3:
			leagueName = GameManager.Instance.GetLocalizationSystemTxt( 29 );
			break;
		case 4:
			leagueName = GameManager.Instance.GetLocalizationSystemTxt( 30 );
			break;
		default:
			leagueName = string.Format("화성인");
			break;
		}
	}

	/// <summary>
	/// Zeroes only the player's summary counters; the league lists are not touched.
	/// </summary>
	public void InitSingleLeagueMyTeamInfo_RightUp()
	{
		mySingleLeagueRank = 0;
		mySingleLeagueWinPoint = 0;
		mySingleLeagueWin = 0;
		mySingleLeagueDraw = 0;
		mySingleLeagueLose = 0;
	}

	// 각종 라운드 체크 변수 갱신
	// 라운드 에서 출전팀의 정보를 이끌어 낼수 있다
	public void Set_Grade_Year_Round(int nGrade, int nYear, int nCurRound)
	{
		// A change of round sets the flag that allows a new best-player request. Setting the same
		// round again leaves the flag as it was.
		if( mySingleLeagueRound != nCurRound )
		{
			bSingleLeagueBestPlayer_Requestable = true;
		}
		
		mySingleLeagueGrade = nGrade;
		mySingleLeagueYear = nYear;
		mySingleLeagueRound = nCurRound;

		// The server's round 0 is stored as round 1 and also resets the summary counters. This
		// keeps round − 1 lookups in GetMatchTeamIndex at index 0.
		if(mySingleLeagueRound == 0) {
			mySingleLeagueRound = 1;
			InitSingleLeagueMyTeamInfo_RightUp();
		}
	}
	
// 플레이어 총 비용 체크
	public int GetCurrentMyPlayerTotalCost()
	{
		// Adds the table cost of each of the 11 deck slots. A slot with no card info would throw,
		// so all 11 slots must be filled.
		int nCost = 0;
		for(int i = 0;i < 11;i++)
		{
			PlayerInfo player = GetDeckPlayerCardInfo( i );
			nCost += player.tableOriginCardInfo.cost;
		}

		return nCost;
	}
	
	/// <summary>
	/// Recomputes the deck cost on every read and reports true only when it is strictly above the
	/// limit; being equal to the limit is allowed.
	/// </summary>
	public bool isCostOver
	{
		get
		{
			return GetCurrentMyPlayerTotalCost() > myLimitCost.v;
		}
	}

	// 개인 베스트 플레이어 체크
	public void CheckMySingleLeagueBestPlayer(long id)
	{
		// Sets the request flag and returns as soon as the ID appears in the assist, defense, goal
		// or saving best-player lists, searched in that order. If the ID is in none of them, the
		// flag is left unchanged, not cleared.
		foreach( PLAYER_POINT_RECORD kRecord in singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Assist )
		{
			if ( kRecord.m_nUid == id )
			{
				bSingleLeagueBestPlayer_Requestable = true;
				return;
			}
		}
		
		foreach( PLAYER_POINT_RECORD kRecord in singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Defense )
		{
			if ( kRecord.m_nUid == id )
			{
				bSingleLeagueBestPlayer_Requestable = true;
				return;
			}
		}
		
		foreach( PLAYER_POINT_RECORD kRecord in singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Goal )
		{
			if ( kRecord.m_nUid == id )
			{
				bSingleLeagueBestPlayer_Requestable = true;
				return;
			}
		}
		
		foreach( PLAYER_POINT_RECORD kRecord in singleLeagueBestPlayerRecordInfo.m_cBestPlayerRecord_Saving )
		{
			if ( kRecord.m_nUid == id )
			{
				bSingleLeagueBestPlayer_Requestable = true;
				return;
			}
		}
	}

	// 게임이 끝나면 리더보드를 갱신하기 필요합니다.
	public void UpdateSingleLeagueRankInfoAndSceduleList() {
		// Skips the update only when both scores are negative; one negative score alone does not
		// stop it.
		if( myTeamScore.v < 0 && enemyTeamScore.v < 0)
			return;

		// rankList refers to the same list object as singleLeagueTeamRankingList, so every change
		// below edits the stored standings.
		List<SINGLE_MATCH_INFO> list = singleLeagueGameResultInfo.m_cListPlayResult;
		List<SINGLE_TEAM_RECORD> rankList = singleLeagueTeamRankingList;

		// Records the player's 1-based position (team index 0) before any result is applied, to
		// compare with the position after sorting.
		for(int i = 0;i < singleLeagueTeamRankingList.Count;i++) {
			if( rankList[i].m_nTeamIndex == 0 ) {
				singleLeaguePrevRoundMyRankNumber = (i+1);
				break;
			}
		}

		// 라운드 정보 처리
		for(int i = 0;i < list.Count;i++) {
			SINGLE_MATCH_INFO scheduleInfo = list[i];

			// For each match result, every standings row is taken out and put back at the same
			// index. Only the home and visiting teams of that match are changed.
			for(int j = 0;j < rankList.Count;j++) {
				SINGLE_TEAM_RECORD rankInfo = rankList[j];

				// Standings rule: win +3 points, draw +1, loss 0. Goals for go to m_nScore and
				// goals against to m_nLosePoint. Example: a 2–1 home win gives the home team a
				// win, +3, score +2, against +1, and the visitor a loss, score +1, against +2.
				rankList.RemoveAt(j);
				if(scheduleInfo.m_nTeamIdx_Home == rankInfo.m_nTeamIndex) {
					if(scheduleInfo.m_nScore_Home > scheduleInfo.m_nScore_Visit) {
						rankInfo.m_tMatchRecord.m_nWinCount ++;
						rankInfo.m_tMatchRecord.m_nWinPoint += 3;
					}
					else if(scheduleInfo.m_nScore_Home < scheduleInfo.m_nScore_Visit) {
						rankInfo.m_tMatchRecord.m_nLoseCount ++;
					}
					else {
						rankInfo.m_tMatchRecord.m_nDrawCount ++;
						rankInfo.m_tMatchRecord.m_nWinPoint += 1;
					}

					rankInfo.m_nLosePoint += (int)scheduleInfo.m_nScore_Visit;
					rankInfo.m_nScore += (int)scheduleInfo.m_nScore_Home;
				}
				else if(scheduleInfo.m_nTeamIdx_Visit == rankInfo.m_nTeamIndex) {
					if(scheduleInfo.m_nScore_Home < scheduleInfo.m_nScore_Visit) {
						rankInfo.m_tMatchRecord.m_nWinCount ++;
						rankInfo.m_tMatchRecord.m_nWinPoint += 3;
					}
					else if(scheduleInfo.m_nScore_Home > scheduleInfo.m_nScore_Visit) {
						rankInfo.m_tMatchRecord.m_nLoseCount ++;
					}
					else {
						rankInfo.m_tMatchRecord.m_nDrawCount ++;
						rankInfo.m_tMatchRecord.m_nWinPoint += 1;
					}

					rankInfo.m_nLosePoint += (int)scheduleInfo.m_nScore_Home;
					rankInfo.m_nScore += (int)scheduleInfo.m_nScore_Visit;
				}

				rankList.Insert(j, rankInfo);
			}
		}

		// The player's own match is applied separately: row 0 gets the player's result and the
		// opponent row gets the mirrored result. The opponent comes from the schedule entry at
		// round − 2.
		int nCurrentTeamIndex = GetPreviousMatchTeamIndex();

		// 전 라운드 까지의 리더보드 계산을 하고, 이번라운드 까지를 하도록 한다.
		for(int i = 0;i < rankList.Count;i++) {
			SINGLE_TEAM_RECORD rankInfo = rankList[i];
			rankList.RemoveAt(i);

			// The player's row uses my score as goals for; the opponent row below swaps the two
			// scores, so one match updates both rows consistently.
			if(rankInfo.m_nTeamIndex == 0) {
				if(myTeamScore.v > enemyTeamScore.v) {
					rankInfo.m_tMatchRecord.m_nWinCount ++;
					rankInfo.m_tMatchRecord.m_nWinPoint += 3;
				}
				else if(myTeamScore.v < enemyTeamScore.v) {
					rankInfo.m_tMatchRecord.m_nLoseCount ++;
				}				
				else {
					rankInfo.m_tMatchRecord.m_nDrawCount ++;
					rankInfo.m_tMatchRecord.m_nWinPoint += 1;
				}

				rankInfo.m_nLosePoint += enemyTeamScore.v;
				rankInfo.m_nScore += myTeamScore.v;
			}
			else if(rankInfo.m_nTeamIndex == nCurrentTeamIndex) {
				if(myTeamScore.v < enemyTeamScore.v) {
					rankInfo.m_tMatchRecord.m_nWinCount ++;
					rankInfo.m_tMatchRecord.m_nWinPoint += 3;
				}
				else if(myTeamScore.v > enemyTeamScore.v) {
					rankInfo.m_tMatchRecord.m_nLoseCount ++;
				}				
				else {
					rankInfo.m_tMatchRecord.m_nDrawCount ++;
					rankInfo.m_tMatchRecord.m_nWinPoint += 1;
				}

				rankInfo.m_nLosePoint += myTeamScore.v;
				rankInfo.m_nScore += enemyTeamScore.v;
			}

			rankList.Insert(i, rankInfo);
		}

		// 일정 보이기
		List<SINGLE_MATCH_INFO> sheduleList = singleLeagueMatchScheduleList;

		// Writes the final score into the schedule entry at round − 2 (clamped to 0), on the side
		// that matches the player's position. Scores are narrowed to byte.
		int nCurrent = mySingleLeagueRound - 2;
		if(nCurrent < 0)
			nCurrent = 0;

		SINGLE_MATCH_INFO resultSchedule = sheduleList[nCurrent];
		if(resultSchedule.m_nTeamIdx_Home == 0) {
			// If neither side of the entry is team 0, the entry is still removed and re-inserted,
			// but its scores do not change.
			resultSchedule.m_nScore_Home = (byte)myTeamScore.v;
			resultSchedule.m_nScore_Visit = (byte)enemyTeamScore.v;
		}
		else if(resultSchedule.m_nTeamIdx_Visit == 0) {
			resultSchedule.m_nScore_Home = (byte)enemyTeamScore.v;
			resultSchedule.m_nScore_Visit = (byte)myTeamScore.v;
		}
		sheduleList.RemoveAt(nCurrent);
		sheduleList.Insert(nCurrent, resultSchedule);

		// 승점 계산
		SortSingleLeagueRank(ref singleLeagueTeamRankingList);

		// After sorting by points, finds the player's new 1-based position; UI can compare it with
		// the previous-round position saved above.
		for(int i = 0;i < singleLeagueTeamRankingList.Count;i++) {
			if( rankList[i].m_nTeamIndex == 0 ) {
				singleLeagueCurrentRoundMyRankNumber = (i+1);
				break;
			}
		}
	}

	#endregion

}
