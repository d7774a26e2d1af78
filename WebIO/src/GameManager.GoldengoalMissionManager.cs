/*
 * Tracks progress toward the single golden goal mission chosen by
 * GameManager.goldenGoalMissionIndex. Gameplay code calls one check method per event. Each method
 * looks up the current mission table and ignores the call unless the table's missionCondition
 * matches that method's type. When the passed measurement lies within the table's inclusive
 * [conditionMin, conditionMax] range, it adds one to a shared counter, and IsClearMission compares
 * that counter with conditionCount. InitMissionInfo must run before a new game, or counts from the
 * previous game carry over. Access goes through a singleton that is found in the scene or created
 * on first use.
 */
using UnityEngine;

public class GoldengoalMissionManager : MonoBehaviour
{
	/// <summary>
	/// Values start at 1 and are compared with the integer missionCondition in the mission table,
	/// so their order and numbers must stay in step with the table data.
	/// </summary>
	public enum MissionConditionType
	{
		OUT_SHOOT_PENALTY_LINE = 1,	// 페널티 박스 밖에서 슈팅
		IN_SHOOT_PENALTY_LINE,  	// 페널티 박스 안에서 슈팅
		SHOOT_NEAR_GOALKEEPER,	    // 수비수와 골키퍼 사이로 슈팅
		MINUTE_X, 					// 경기 시작 XX초 이내 득점
		SAVING_MIN_X, 				// 153.1m/s 이하의 속도로 받은 패스
		PASS_MIN_X, 				// 162.4m/s 이상의 속도로 보낸 패스
		DRIBBLE_MINUTE_X, 			// XX초 이상 유지한 드리블
		BREAK_THROUGH_MIN_X, 		// 상대 XX명을 제쳐낸 패스
		TACKLE_MIN_X, 				// XX회 이상 성공한 태클
		SHOOT_DEFENDER, 			// 수비수를 맞고 굴절된 슈팅
		SHOOT_MIDDLE, 				// 미드필더을 맞고 굴절된 슈팅 
		SHOOT_HEADING, 				// 헤딩으로 넣은 골
		AUTO_PLAY 					// 자동조작으로 골을 넣으면
	}

	/// <summary>
	/// Counter shared by every check method. It rises by exactly one per qualifying call, whatever
	/// value was passed in, and only InitMissionInfo resets it.
	/// </summary>
	SecurityInt currentMissionValue = new SecurityInt(0);

	private static GoldengoalMissionManager _instance = null;
	/// <summary>
	/// Returns an instance already in the scene if one is found, otherwise creates a new GameObject
	/// carrying this component, so callers never get null.
	/// </summary>
	public static GoldengoalMissionManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof( GoldengoalMissionManager ) ) as GoldengoalMissionManager;
				if( _instance == null ) 
				{
					_instance = new GameObject( "GoldengoalMissionManager", typeof( GoldengoalMissionManager ) ).GetComponent<GoldengoalMissionManager>();
				}
			}
			return _instance;
		}
	}
	
	void OnDestroy()
	{
		// Clears the cache so the next Instance access searches or creates again instead of
		// returning a destroyed object.
		_instance = null;
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void InitMissionInfo()
	{
		currentMissionValue.v = 0;
	}

	/// <summary>
	/// Compare type 1 means the counter must reach at least conditionCount, and type 2 means it
	/// must stay at or below it. Any other type, or no table for the current index, yields false.
	/// Example: type 1 with conditionCount 3 turns true after the third qualifying call. With type
	/// 2 the result is already true at counter 0 whenever conditionCount is not negative.
	/// </summary>
	public bool IsClearMission()
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.conditionCompareType == 1 && currentMissionValue.v >= goldenGoalMissionTable.conditionCount ) // 이상
			{
				return true;
			}
			else if( goldenGoalMissionTable.conditionCompareType == 2 && currentMissionValue.v <= goldenGoalMissionTable.conditionCount ) // 이하
			{
				return true;
			}
		}
		return false;
	}

	// 미션 체크 함수들

	// 페널티 박스 밖에서 슈팅 (횟수단위)
	public void OutShootPenaltyLine( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			// A mismatched mission type leaves the counter untouched, so calling every check
			// method for every event only affects the active mission.
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.OUT_SHOOT_PENALTY_LINE )
			{
				return;
			}

			// Both bounds are inclusive. With conditionMin 1 and conditionMax 1, the default count
			// of 1 qualifies and a count of 2 does not.
			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 페널티 박스 안에서 슈팅 (횟수단위)
	public void InShootPenaltyLine( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.IN_SHOOT_PENALTY_LINE )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 수비수와 골키퍼 사이에서 슈팅 (거리(m)로 단위 체크)
	public void ShootNearGoalkeeper( float distanceMeter )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.SHOOT_NEAR_GOALKEEPER )
			{
				return;
			}

			// The distance is tested against the same min and max columns that other missions use
			// for counts, so for this mission type those columns hold meters.
			if( distanceMeter >= goldenGoalMissionTable.conditionMin && distanceMeter <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}
	
	// 경기 시작 XX초 이내 득점 (경과시간(s)로 단위 체크)
	public void MinuteX( float gamePlayTime )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.MINUTE_X )
			{
				return;
			}

			// The goal counts only when the elapsed play time falls inside the range. A goal
			// scored outside it adds nothing.
			if( gamePlayTime >= goldenGoalMissionTable.conditionMin && gamePlayTime <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 153.1m/s 이하의 속도로 받은 패스 (횟수)
	public void SavingMinX( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.SAVING_MIN_X )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 162.4m/s 이상의 속도로 보낸 패스 (횟수)
	public void PassMinX( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.PASS_MIN_X )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// XX초 이상 유지한 드리블 (팀 전체 드리블 시간 합계)
	public void DribbleMinuteX()
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.DRIBBLE_MINUTE_X )
			{
				return;
			}

			// Unlike the other checks, this one gathers its measurement itself. It sums the two
			// recordDribbleTime entries of each of the first 11 entries of gamePlayMyTeamCardList.
			float dribbleTime = 0.0f;
			for( int i = 0; i < 11; i++ )
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[ i ];
				dribbleTime += playerInfo.player.recordDribbleTime[ 0 ] + playerInfo.player.recordDribbleTime[ 1 ];
			}

			// Each call that finds the team total in range adds one, so repeated calls while the
			// total stays in range raise the counter each time.
			if( dribbleTime >= goldenGoalMissionTable.conditionMin && dribbleTime <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 상대 XX명을 제쳐낸 패스 (횟수- 하나의 패스 성공당 1회)
	public void BreakThroughMinX( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.BREAK_THROUGH_MIN_X )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 태클 성공 (횟수)
	public void TackleMinX( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.TACKLE_MIN_X )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 수비수를 맞고 굴절된 슈팅 (횟수)
	public void ShootDefender( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.SHOOT_DEFENDER )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 미드필더을 맞고 굴절된 슈팅
	public void ShootMiddle( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.SHOOT_MIDDLE )
			{
				return;
			}
			
			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 헤딩으로 넣은 골 (횟수)
	public void ShootHeading( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.SHOOT_HEADING )
			{
				return;
			}

			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}

	// 자동조작으로 골
	public void AutoPlay( int count = 1 )
	{
		GameManager.GoldenGoalMissionTable goldenGoalMissionTable = GameManager.Instance.GetGoldenGoalMissionTable( GameManager.Instance.goldenGoalMissionIndex.v );
		if( goldenGoalMissionTable != null )
		{
			if( goldenGoalMissionTable.missionCondition != (int)MissionConditionType.AUTO_PLAY )
			{
				return;
			}

			// The count argument is compared with the range, not added, so one call raises the
			// counter by at most one.
			if( count >= goldenGoalMissionTable.conditionMin && count <= goldenGoalMissionTable.conditionMax )
			{
				currentMissionValue.v++;
			}
		}
	}
}
