/*
 * Chooses pass targets, launches shots and steers dribbles for one player. The three pass methods
 * scan the player's own team array, keep teammates by Ball.GetPassTypeByPassDir result (2, 1 or
 * 0), by distance or by presence in the attacked penalty area, then pick one at random and hand it
 * to Attack_Pass. Attack_Shoot filters by game and set-piece state, may turn a backwards shot into
 * a pass, then calls ball.Shoot and drives effects, animation and camera by game mode.
 * Attack_Dribble picks a goal-line point through dribbleFinalDestPoint1/2 and bends it around up
 * to two defenders found by GetTwoDefender; CheckNeedReCalcDribbleDir decides when to run it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Player : MonoBehaviour {

	/////////////////////////////////////////      Pass       //////////////////////////////////////////////
	public virtual bool Forward_Pass(bool bMustBeLobbing)
	{
		// The own side's array is used, and the loop below skips i == nMyIndex, so nMyIndex must
		// be this player's slot in that same array or the player could pass to itself.
		Player[] team = null;
		if (bMyTeam)
		{
			team = player;
		}
		else
		{
			team = enemy;
		}

		// The penalty area on the side this player attacks toward; teammates standing inside it
		// are the candidates for the box-targeted pass.
		Rect rect;
		if (bAttackDirectionIsLeft)
		{
			rect = ball.leftPenaltyArea;
		}
		else
		{
			rect = ball.rightPenaltyArea;
		}

		// elegibleList keeps teammates whose direction gives pass type 2; elegibleList_2 keeps
		// teammates inside rect whatever their pass type, so one teammate can be in both lists.
		int foundIndex = -1;
		List<int> elegibleList = new List<int>();
		List<int> elegibleList_2 = new List<int>();
		for (int i = 0; i < team.Length; i++)
		{
			if (i != nMyIndex)
			{
				// 내가 패스할 수 있는 애중에서 
				if (Ball.GetPassTypeByPassDir(team[i].bAttackDirectionIsLeft, team[i].transform.localPosition - gameObject.transform.localPosition) == 2)
				{
					elegibleList.Add(i);
				}
				// The field lies in the XZ plane, so x and z of the local position form the 2D
				// point tested against the rect.
				if (rect.Contains(new Vector2(team[i].transform.localPosition.x, team[i].transform.localPosition.z)))
				{
					elegibleList_2.Add(i);
				}
			}
		}

		// Only the pass-type-2 list decides success: with nobody in it the method returns false
		// and passes nothing, even if teammates stand in the box.
		if (elegibleList.Count > 0)
		{
			// The integer roll covers 0 to 100, so with cross_rate 30 the box pass happens on 30
			// of 101 outcomes, and only when someone is in the box.
			if (Random.Range(0,101) < playerInfo.cross_rate && elegibleList_2.Count>0)
			{
				// foundIndex here indexes elegibleList_2, not elegibleList.
				foundIndex = Random.Range(0, elegibleList_2.Count);
				Attack_Pass(team[elegibleList_2[foundIndex]], true, false, true);
			}
			else
			{
				foundIndex = Random.Range(0, elegibleList.Count);
				// forward_pass_type1 is the percent chance of the one-argument Attack_Pass; the
				// other rolls use the (true, false, true) form.
				if (Random.Range(0, 100) < playerInfo.forward_pass_type1)
				{
					Attack_Pass(team[elegibleList[foundIndex]]);
				}
				else
				{
					Attack_Pass(team[elegibleList[foundIndex]], true, false, true);
				}
			}
			return true;
		}
		return false;
	}

	public virtual bool Cross_Pass()
	{
		Player[] team = null;
		if (bMyTeam)
		{
			team = player;
		}
		else
		{
			team = enemy;
		}

		Rect rect;
		if (bAttackDirectionIsLeft)
		{
			rect = ball.leftPenaltyArea;
		}
		else
		{
			rect = ball.rightPenaltyArea;
		}

		int foundIndex = -1;
		List<int> elegibleList = new List<int>();
		List<int> elegibleList_2 = new List<int>();
		// Rolls 0 to 69 of 0 to 99 give a 70 percent chance that candidates are limited to
		// ball.normalPassLength.
		bool bOverShortLength = false;
		if ( Random.Range (0, 100) < 70 ) {
			bOverShortLength = true;
		}
		for (int i = 0; i < team.Length; i++)
		{
			if (i != nMyIndex)
			{
				// Cross_Pass takes pass type 1 instead of type 2.
				if (Ball.GetPassTypeByPassDir(team[i].bAttackDirectionIsLeft, team[i].transform.localPosition - gameObject.transform.localPosition) == 1)
				{
					if ( bOverShortLength ) {
						float distance = Vector3.Distance(team [i].transform.localPosition, transform.localPosition);
						if ( distance > ball.normalPassLength ) {
							// continue also skips the penalty-area test below, so a type-1
							// teammate out of range is left out of elegibleList_2 too.
							continue;
						}
					}
					elegibleList.Add (i);
				}
				if (rect.Contains(new Vector2(team[i].transform.localPosition.x, team[i].transform.localPosition.z)))
				{
					elegibleList_2.Add(i);
				}
			}
		}

		if (elegibleList.Count > 0)
		{
			// This pick is replaced when the 5-in-101 box branch below runs.
			foundIndex = Random.Range (0, elegibleList.Count);
			if (Random.Range (0, 101) < 5 && elegibleList_2.Count>0)
			{
				foundIndex = Random.Range(0, elegibleList_2.Count);
				Attack_Pass(team[elegibleList_2[foundIndex]], true, true, true);
			}
			else
			{
				// A range-limited pass always uses the plain Attack_Pass; otherwise
				// cross_pass_type1 gives the percent chance of the plain call over
				// Attack_Pass(target, true).
				if ( bOverShortLength ) {
					Attack_Pass (team [elegibleList [foundIndex]]);
				} else {
					if (Random.Range (0, 100) < playerInfo.cross_pass_type1)
						Attack_Pass (team [elegibleList [foundIndex]]);
					else
						Attack_Pass (team [elegibleList [foundIndex]], true);
				}
			}
			return true;
		}
		return false;
	}

	public virtual bool Back_Pass(bool bOverShortLength)
	{
		Player[] team = null;
		if (bMyTeam)
		{
			team = player;
		}
		else
		{
			team = enemy;
		}

		int foundIndex = -1;
		List<int> elegibleList = new List<int>();

		// Back passes reach only teammates strictly closer than shortPassLength, or
		// normalPassLength when the caller asks for longer range.
		float finalLength = ball.shortPassLength;
		if ( bOverShortLength ) {
			finalLength = ball.normalPassLength;
		}
		for (int i = 0; i < team.Length; i++)
		{
			if (i != nMyIndex)
			{
				// Pass type 0 selects the backward direction set, the third of the three types
				// used here.
				if (Ball.GetPassTypeByPassDir(team[i].bAttackDirectionIsLeft, team[i].transform.localPosition - gameObject.transform.localPosition) == 0)
				{
					float distance = Vector3.Distance(team [i].transform.localPosition, transform.localPosition);
					if ( finalLength > distance ) {
						elegibleList.Add (i);
					}

				}
			}
		}

		if (elegibleList.Count > 0)
		{
			foundIndex = Random.Range(0, elegibleList.Count);
			// back_pass_type1 is the percent chance of the plain Attack_Pass over the (target,
			// true) form.
			if (Random.Range(0, 100) < playerInfo.back_pass_type1)
			{
				Attack_Pass(team[elegibleList[foundIndex]]);
			}
			else
			{
				Attack_Pass(team[elegibleList[foundIndex]], true);
			}
			return true;
		}
		return false;
	}





	// Shoot
	public bool IsUsableKickByFreeKick()		/// 팀이 바뀌면, 프리킥 찰 수 있는 입장이 여기 si player 체크하는 곳도 바뀐다~!
	{
		// && binds tighter than ||, so this is (bMyTeam and test A) or (not bMyTeam and test B);
		// the first player of the opposing array is asked whether the ball is near its penalty
		// area, using 10 and 5 meter margins scaled by Ball.oneMeter.v.
		if (bMyTeam && enemy[0].BallInMyPenaltyArea(10f * Ball.oneMeter.v, 5f * Ball.oneMeter.v)
			|| (!bMyTeam && player[0].BallInMyPenaltyArea(10f * Ball.oneMeter.v, 5f * Ball.oneMeter.v)))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public virtual bool Attack_Shoot(Vector3 shootDir, bool bHeadingShoot=false, bool bVolleyShoot=false, float movingShootingValue=0f, bool skipShootAnim=false){
		// No shot is taken while play is stopped.
		if (! GameManager.Instance.gamePlay) {
			return false;
		}
		// Corner, kick-off and throw-in takers cannot shoot from here.
		if (bCornerKicker || bKickOffKicker || bThrower) {
			return false;
		}
		// A free kicker may shoot only when IsUsableKickByFreeKick accepts the ball's position.
		if (bFreeKicker) {
			if (IsUsableKickByFreeKick () == false) {
				return false;
			}
		}
		if (bPenaltyKicker || bFreeKicker) {
			// Penalty and free kickers wait until freeKickUserInputTime has passed; other ground
			// shots wait until actFSMTime has passed, while headers and volleys skip that wait.
			if (freeKickUserInputTime > MTime.time) {
				return false;
			}
		} else {
			if (!bHeadingShoot && !bVolleyShoot) {
				/// 킥오프방해, 코너방해가 풀리면서 루틴 수정됨:: 날으는 공을 슛싸면 아바타가 이미 행동중임에도 낚아채서 슛 싸버리는 오류.. 
				if (actFSMTime > MTime.time) {
					return false;
				}
			}
		}

		// Goalkeepers never shoot through this method, even after every check above passes.
		if ( myPositionType == PositionType.GOALKEEPER){
			return false;
		}
		// Headers and volleys set this player as ball owner before ball.Shoot is called below.
		if (bHeadingShoot || bVolleyShoot) {
			ball.SetOwner (this, 1);
		}

		Player player;
		Player enemy;
		if (bMyTeam) {
			player = this;
			enemy = this.enemy [0];
		} else {
			player = this;
			enemy = this.player [0];
		}
		// ShooterInfo is set before any branch, so the pass redirect below also updates it.
		EventManager.Instance.ShooterInfo = playerInfo;
		// A nonzero shootDir pointing away from the attacked goal, positive x when attacking left
		// or negative x when attacking right, becomes a pass with no target along shootDir, 50/50
		// on the second argument; it returns true without calling ball.Shoot or the avatar update
		// at the end.
		if (shootDir != Vector3.zero) {
			if (bAttackDirectionIsLeft == true) {
				if (shootDir.x > 0f) {
					Attack_Pass (null, (Random.Range (0, 100) < 50), false, true, false, shootDir);
					return true;
				}
			} else {
				if (shootDir.x < 0f) {
					Attack_Pass (null, (Random.Range (0, 100) < 50), false, true, false, shootDir);
					return true;
				}
			}
		}

		// Volleys and headers differ only in the heading flag passed to ball.Shoot; only ground
		// shots use the result to choose effects and animation.
		if (bVolleyShoot) {
			ball.Shoot (bAttackDirectionIsLeft, shootDir, false, movingShootingValue, skipShootAnim);
		} else {
			if (bHeadingShoot) {
				ball.Shoot (bAttackDirectionIsLeft, shootDir, true, movingShootingValue, skipShootAnim);
			} else {
				FormulaValue fm = GameManager.Instance.fm;
				bool bResult = ball.Shoot (bAttackDirectionIsLeft, shootDir, false, movingShootingValue, skipShootAnim);

				// In single minimap mode a successful user-team ground shot, not multiplayer, with
				// normal cut-ins on and a float roll of 0 to 100 within fm._105701.v, takes the
				// cut-in path: it stamps showValidShootMotionTime, disables the pause button,
				// starts the auto zoom and pauses MTime.
				if ( GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE  ) {
					if ( !skipShootAnim && bResult 
						&& ball.shooter != null && ball.shooter.bMyTeam && !ball.shootByHeading 
						&& ! MultiGameManager.IsMultiGame ()  
						&& CutinPlayer.showNormalCutin 
						&& Random.Range (0f, 100f) <= fm._105701.v ) {
						showValidShootMotionTime = MTime.time;
						/// + 0.3 딜레이 동안 동일 액션 모션을 출력하려는 시도가 생기면 슛 모션 씹히는 문제가 있어서.. 
						if ( ball.shootAnimationPotentialDealayTime <= 0f ) {
							SetActionInfo (fm._104002.v, 0f, 0f, true, ACT_FSM.SHOOT, Vector3.zero, gameObject.transform.localPosition, false);
						}
						GameManager.Instance.EnablePauseButton (false);
						GameManager.Instance.zoomCameraController.SetAutoZoomInZoomOut (0.3f, 0.3f, 0.3f, 5f, 1);
						MTime.pause ();
					} else {
						// Without the cut-in, the shooter shows localized text 2349 on success or
						// 2348 on failure, and showValidShootMotionTime is reset to 0.
						if ( bResult ) {
							ball.shooter.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt( 2349 ), false, 0f, 0f);
						} else {
							ball.shooter.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt( 2348 ), false, 0f, 0f);
						}
						showValidShootMotionTime = 0f;
						/// + 0.3 딜레이 동안 동일 액션 모션을 출력하려는 시도가 생기면 슛 모션 씹히는 문제가 있어서.. 
						if ( !skipShootAnim && ball.shootAnimationPotentialDealayTime <= 0f ) {
							SetActionInfo (fm._104002.v, 0f, 0f, true, ACT_FSM.SHOOT, Vector3.zero, gameObject.transform.localPosition, false);
						}
					}
				} else {
					// All other game modes follow the same path as the non-cut-in case above.
					if ( bResult ) {
						ball.shooter.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt( 2349 ), false, 0f, 0f);
					} else {
						ball.shooter.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt( 2348 ), false, 0f, 0f);
					}
					showValidShootMotionTime = 0f;
					/// + 0.3 딜레이 동안 동일 액션 모션을 출력하려는 시도가 생기면 슛 모션 씹히는 문제가 있어서.. 
					if ( !skipShootAnim && ball.shootAnimationPotentialDealayTime <= 0f ) {
						SetActionInfo (fm._104002.v, 0f, 0f, true, ACT_FSM.SHOOT, Vector3.zero, gameObject.transform.localPosition, false);
					}
				}
			}
		}
		// Reached by headers, volleys and ground shots alike, but not by the pass redirect, which
		// returned earlier.
		UpdateKeepAvatarCurrentDirectionPos (1f, true);  // 슛으로 아바타 등장위치 업데이트

		return true;
	}
	/////////////////////////////////////////      Shoot       //////////////////////////////////////////////






	/////////////////////////////////////////      Dribble       //////////////////////////////////////////////
	public bool CheckNeedReCalcDribbleDir()
	{
		// Outside the DRIBBLE state no recalculation is ever requested.
		if (actFSM == ACT_FSM.DRIBBLE)
		{
			// drbble 시작하고 0.5초는 군더더기 없이 한다.
			if (dribbleStartTime + 0.5f <= MTime.time)
			{
				// Once 0.5 seconds have passed since Attack_Dribble set dribbleStartTime, this
				// always returns true; the checks below act only inside that window.
				return true;
			}

			Vector3 pos = gameObject.transform.localPosition;
			// Without a first-stage target, crossing 20 percent of the half length toward the goal
			// triggers recalculation; with fieldHalfSizeX 50, x below -10 when attacking left.
			// This matches where Attack_Dribble calls FindFirstDribbleDest.
			if (dribbleFinalDestPoint1 < 0)
			{
				if (bAttackDirectionIsLeft && pos.x < -ball.fieldHalfSizeX.v * 0.2f)
				{
					return true;
				}
				else if (!bAttackDirectionIsLeft && pos.x > ball.fieldHalfSizeX.v * 0.2f)
				{
					return true;
				}
			}
			else
			{
				// With a first target but no second, crossing the 50 percent mark triggers it, the
				// zone where Attack_Dribble calls FindSecondDribbleDest.
				if (dribbleFinalDestPoint2 < 0)
				{
					if (bAttackDirectionIsLeft && pos.x < -ball.fieldHalfSizeX.v * 0.5f)
					{
						return true;
					}
					else if (!bAttackDirectionIsLeft && pos.x > ball.fieldHalfSizeX.v * 0.5f)
					{
						return true;
					}
				}
			}

			//불가능 드립 
			bool result = false;
			// Standing inside the goal-limit dribble area of the attacked side also forces
			// recalculation.
			if (bAttackDirectionIsLeft)
			{
				result = ball.leftGoalLimitDribbleArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
			}
			else
			{
				result = ball.rightGoalLimitDribbleArea.Contains(new Vector2(gameObject.transform.localPosition.x, gameObject.transform.localPosition.z));
			}
			if (result)
			{
				return true;
			}

			// A null array makes GetTwoDefender only count, so any defender in range triggers
			// recalculation.
			Player[] defenders = null;
			if (GetTwoDefender(ref defenders) > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Walks indices 0 to 10 of the opposing array, skipping goalkeepers, and counts players in
	/// ball, line or person defense closer than dribbleDetectRange. It stops at two, so the result
	/// comes in index order, not by nearness. With an array it fills slots and caps the count at
	/// the array length; with null it only counts.
	/// </summary>
	int GetTwoDefender(ref Player[] getDefender)
	{
		int findCount = 0;
		Player[] players = null;
		if (bMyTeam) {
			players = enemy;
		} else {
			players = player;
		}

		for (int i = 0; i < 11; i++) {
			Player p = players [i];
			if (p.myPositionType == PositionType.GOALKEEPER) {
				continue;
			}
			if (p.bCurrentBallDefense || p.bCurrentLineDefense || p.bCurrentPersonDefense) {
				if (Vector3.Distance (p.transform.localPosition, gameObject.transform.localPosition) < dribbleDetectRange) {
					if (getDefender != null && findCount < getDefender.Length) {
						getDefender [findCount] = p;
						++findCount;
					} else if (getDefender == null) {
						++findCount;
					}
					if (findCount >= 2) {
						break;
					}
				}
			}
		}
		return findCount;
	}

	bool IsFrontOfMe(Player enemyPlayer)
	{
		// The enemy is in front when it is farther toward the attacked goal on x; attacking left,
		// an enemy at x 5 is in front of a player at x 10. Equal x counts as not in front.
		float meX = gameObject.transform.localPosition.x;
		float enemyX = enemyPlayer.gameObject.transform.localPosition.x;
		if (bAttackDirectionIsLeft && meX > enemyX || !bAttackDirectionIsLeft && meX < enemyX)
		{
			return true;
		}
		return false;
	}

	public virtual void Attack_Dribble()
	{
		// 튜토드립프리로 설정돼면 드립 불가.. 
		if ( ball.owner != this ) {
			return;
		}
		// With no guide lines shown, tutorial counter values 1 to 29, 33 and 43 block dribbling.
		int tutorialDribbleFreeCounter = TutorialManager.Instance.GetProperty ( Tutorial.Category.TOUCH_CONTROL );
		if ( guideLineList.Count <= 0 ) {
			if ( 0 < tutorialDribbleFreeCounter && tutorialDribbleFreeCounter <= 29 ) {
				return;
			} else if ( tutorialDribbleFreeCounter == 33 ) {
				return;
			} else if ( tutorialDribbleFreeCounter == 43 ) {
				return;
			}
		}
		Vector3 dest = gameObject.transform.localPosition;
		Vector3[] dest1 = new Vector3[3] ;
		Vector3[] dest2 = new Vector3[5] ;
		Vector3 pos = gameObject.transform.localPosition;
		// Half the gap on z between the penalty area's far edge (rect y plus height) and the
		// touchline; with fieldHalfSizeZ 34 and an edge at 20 this is 7, so dest1 sits at z 27, 0
		// and -27.
		float distanceToTarget = (ball.fieldHalfSizeZ.v - (ball.leftPenaltyArea.y + ball.leftPenaltyArea.height)) * 0.5f;
		float attackDir = 1f;
		if (bAttackDirectionIsLeft) {
			attackDir = -1f;
			// dest1 holds three points on the attacked goal line (upper wing, center, lower wing);
			// dest2 holds five evenly spaced points there, at about 2/3, 1/3, 0, -1/3 and -2/3 of
			// the half width, e.g. z about 20, 10, 0, -10, -20 for a half width of 30.
			dest1[0] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v - distanceToTarget);
			dest1[1] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, 0f);
			dest1[2] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v + distanceToTarget);

			dest2[0] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*2f*0.3333f);
			dest2[1] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*1f*0.3333f);
			dest2[2] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*0f*0.3333f);
			dest2[3] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*-1f*0.3333f);
			dest2[4] = new Vector3 (-ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*-2f*0.3333f);

		} else {
			attackDir = 1f;
			dest1[0] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v-distanceToTarget);
			dest1[1] = new Vector3 (ball.fieldHalfSizeX.v, 0f, 0f);
			dest1[2] = new Vector3 (ball.fieldHalfSizeX.v, 0f, -ball.fieldHalfSizeZ.v+distanceToTarget);

			dest2[0] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*2f*0.3333f);
			dest2[1] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*1f*0.3333f);
			dest2[2] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*0f*0.3333f);
			dest2[3] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*-1f*0.3333f);
			dest2[4] = new Vector3 (ball.fieldHalfSizeX.v, 0f, ball.fieldHalfSizeZ.v*-2f*0.3333f);
		}

		// The potential is used before the direction is worked out; its result only decides the
		// cut-in shown after Set_DestXZ.
		PotentialManager.POTENTIAL_TYPE showCutInType = PotentialManager.Instance.UsePotential(this, 
		                                                                                       null, 
		                                                                                       PotentialManager.POTENTIAL_TYPE.DRIBBLE, 
		                                                                                       false, 
		                                                                                       true);

		// The first target is chosen only between 20 and 50 percent of the half length toward the
		// goal, and the second at or beyond 50 percent; each is picked only once while its index
		// stays negative.
		if (dribbleFinalDestPoint1 < 0) {
			if (bAttackDirectionIsLeft && pos.x < -ball.fieldHalfSizeX.v*0.2f && pos.x > -ball.fieldHalfSizeX.v*0.5f) {
				FindFirstDribbleDest();
			} else if (!bAttackDirectionIsLeft && pos.x > ball.fieldHalfSizeX.v*0.2f && pos.x < ball.fieldHalfSizeX.v*0.5f) {
				FindFirstDribbleDest();
			}
		}
        
		if (dribbleFinalDestPoint2 < 0) {
			if (bAttackDirectionIsLeft && pos.x <= -ball.fieldHalfSizeX.v*0.5f) {
				FindSecondDribbleDest();
			} else if (!bAttackDirectionIsLeft && pos.x >= ball.fieldHalfSizeX.v*0.5f) {
				FindSecondDribbleDest();
			}
		}

		//--노마크시 --- 드리블시 무방비 상황이여도, 공간만 있다면 -- step 53
		if (!dribbleIgnoreDefender) {
			// The inner test fails only when the player is in both cross zones; otherwise free
			// space locks the target to dest1[1], the goal-line center, and sets
			// dribbleIgnoreDefender so avoidance below is skipped while the flag stays set.
			if (NoMarkDirbble () == true) {
				if ( !IsInCrossZone ( false ) || !IsInCrossZone ( true ) ) {
					dribbleFinalDestPoint1 = 2;
					dribbleFinalDestPoint2 = 1;
					dribbleIgnoreDefender = true;
				}
			}
		}

		// 마지막 존이면 무조건 crossPoint로 이동
		if (IsInCrossZone(false))
		{
			// In the cross zone within 3 meters of the goal line, the target is also forced to
			// dest1[1].
			if (bAttackDirectionIsLeft && base.transform.localPosition.x < -ball.fieldHalfSizeX.v + 3f * Ball.oneMeter.v ||
			    !bAttackDirectionIsLeft && base.transform.localPosition.x > ball.fieldHalfSizeX.v - 3f * Ball.oneMeter.v) {
				dribbleFinalDestPoint1 = 2;
				dribbleFinalDestPoint2 = 1;
			}
		}


		//  위치에 따른 드리볼 방향 정리
		if (dribbleFinalDestPoint2 >= 0) {
			dest = dest1 [dribbleFinalDestPoint2];
		} else if (dribbleFinalDestPoint1 >= 0) {
			dest = dest2 [dribbleFinalDestPoint1];
		} else {
			dest = pos + Vector3.right * attackDir * 100f * Ball.oneMeter.v;
		}
		/// -> 이동벡터가 확정된다. 이제 수비수 체크

		if (dribbleIgnoreDefender == false) {
			Vector3 toVector = dest - pos;
			toVector.Normalize ();
			FormulaValue fm = GameManager.Instance.fm;
			// range is the turn angle in degrees; with dribble_ability 70, fm._100701 20 and
			// fm._100702 2 it is 45.
			float range = Mathf.Clamp ((playerInfo.dribble_ability + fm._100701.v) / fm._100702.v, 0f, 90f);				//값이 0 ~ 90을 넘어가면 이돌고 뒤도름
			Quaternion plusR = Quaternion.Euler (0f, range, 0f);
			Quaternion minusR = Quaternion.Euler (0f, -range, 0f);

			/// 근처에 가장 가까이 있는 놈 2명
			Player[] targetPlayer = new Player[2];
			int foundDefenderCount = GetTwoDefender (ref targetPlayer);
			if (foundDefenderCount > 0) {
				if (foundDefenderCount == 1) {
					Vector3 toTarget = targetPlayer [0].transform.localPosition - pos;
					toTarget.Normalize ();
					if (IsFrontOfMe (targetPlayer [0])) {
						// The sign of the dot product against the pivot built from the travel
						// direction tells which side of the path the defender stands on; the
						// direction toward the defender is turned range degrees, negative when the
						// dot is positive and positive otherwise, and followed 100 meters out.
						Vector3 pivot = plus90 * toVector;
						float dot = Vector3.Dot (pivot, toTarget);
						if (dot > 0f) {
							toVector = minusR * toTarget;				//미니스방향으로 돌려 
						} else {
							toVector = plusR * toTarget;				//플러스방향으로 돌려
						}
						dest = pos + toVector * 100f * Ball.oneMeter.v;
					} else {
						// A single defender behind is escaped by adding the direction away from it
						// to the travel direction.
						toTarget = -toTarget;
						toVector = (toTarget + toVector).normalized;
						dest = pos + toVector * 100f * Ball.oneMeter.v;
					}
				} else if (foundDefenderCount > 1) {
					Vector3 toTarget1 = targetPlayer [0].transform.localPosition - pos;
					toTarget1.Normalize ();
					Vector3 toTarget2 = targetPlayer [1].transform.localPosition - pos;
					toTarget2.Normalize ();
					bool isFront1 = IsFrontOfMe (targetPlayer [0]);
					bool isFront2 = IsFrontOfMe (targetPlayer [1]);

					if (isFront1 && isFront2) {
						Vector3 pivot = plus90 * toVector;
						float dot1 = Vector3.Dot (pivot, toTarget1);
						float dot2 = Vector3.Dot (pivot, toTarget2);

						// Defenders on opposite sides whose directions have a dot product below
						// cos40 are split by heading along their bisector; closer together, one is
						// chosen 50/50 and turned away from as in the single case.
						if (dot1 * dot2 < 0f) {
							if (Vector3.Dot (toTarget1, toTarget2) < cos40) {
								toVector = (toTarget1 + toTarget2).normalized;
							} else {
								if (Random.Range (0, 100) < 50) {
									if (dot1 > 0f) {
										toVector = minusR * toTarget1;
									} else {
										toVector = plusR * toTarget1;
									}
								} else {
									if (dot2 > 0f) {
										toVector = minusR * toTarget2;
									} else {
										toVector = plusR * toTarget2;
									}
								}
							}
						} else {
							// Both on the same side: each direction is turned away by range and
							// the two are averaged.
							if (dot1 > 0f) {
								toTarget1 = minusR * toTarget1;
							} else {
								toTarget1 = plusR * toTarget1;
							}
							if (dot2 > 0f) {
								toTarget2 = minusR * toTarget2;
							} else {
								toTarget2 = plusR * toTarget2;
							}
							toVector = (toTarget1 + toTarget2).normalized;
						}
						dest = pos + toVector * 100f * Ball.oneMeter.v;
					} else if (!isFront1 && !isFront2) {
						// Both behind: the averaged direction away from them is blended with the
						// travel direction.
						toTarget1 = -toTarget1;
						toTarget2 = -toTarget2;
						Vector3 wDir = (toTarget1 + toTarget2).normalized;
						toVector = (toVector + wDir).normalized;
						dest = pos + toVector * 100f * Ball.oneMeter.v;
					} else {
						// One in front and one behind: the direction away from the rear defender
						// joins the travel direction, then the turned direction of the front
						// defender is added.
						Vector3 wDir = Vector3.zero;
						if (!isFront1) {
							wDir = -toTarget1;
						} else if (!isFront2) {
							wDir = -toTarget2;
						}
						Vector3 awayVector = (toVector + wDir).normalized;
						if (isFront1) {
							Vector3 pivot = plus90 * toVector;
							float dot1 = Vector3.Dot (pivot, toTarget1);
							if (dot1 > 0f) {
								toTarget1 = minusR * toTarget1;
							} else {
								toTarget1 = plusR * toTarget1;
							}
							toVector = (awayVector + toTarget1).normalized;
						} else {
							Vector3 pivot = plus90 * toVector;
							float dot2 = Vector3.Dot (pivot, toTarget2);
							if (dot2 > 0f) {
								toTarget2 = minusR * toTarget2;
							} else {
								toTarget2 = plusR * toTarget2;
							}
							toVector = (awayVector + toTarget2).normalized;
						}
						dest = pos + toVector * 100f * Ball.oneMeter.v;
					}
				}
			}
		}

		// Restarts the 0.5 second window checked by CheckNeedReCalcDribbleDir.
		dribbleStartTime = MTime.time;
		// Keeps the target inside the field; with fieldHalfSizeX 50 and ballOffsetX 0.2, x stays
		// within -46 to 46, and z stays 1 inside each touchline.
		dest.x = Mathf.Clamp(dest.x, -ball.fieldHalfSizeX.v + 15f * ZoomCameraController.ballOffsetX + 1f, ball.fieldHalfSizeX.v - 15f * ZoomCameraController.ballOffsetX - 1f);
		dest.z = Mathf.Clamp(dest.z, -ball.fieldHalfSizeZ.v + 1f, ball.fieldHalfSizeZ.v - 1f);
		SetAct( ACT_FSM.DRIBBLE );
		Set_DestXZ (dest);
		if (showCutInType != PotentialManager.POTENTIAL_TYPE.NONE) {
			PotentialManager.Instance.ShowCutin (this, null, showCutInType);
		}

		/// 수비수가 드리블 중일 때 공격수 좋은 패스주기~!!
		if ( ! ZoomCameraController.IsUserControllMode ()
		     && myPositionType == PositionType.DEFENSE
		     && callPlayDefenderDribbleTime + 1.2f < MTime.time ) {
			// Setting the stamp 1.2 seconds ahead while the test needs it 1.2 seconds in the past
			// spaces these hints at least 2.4 seconds apart.
			callPlayDefenderDribbleTime = MTime.time + 1.2f;
			int uselessIndex = 0;
			int uselessCounter = 0;
			// Only the receiver is used; the index and counter outputs are discarded, and one of
			// three localized texts is shown over it at random.
			Player receivePlayer = FindBestPassReceiver ( ref uselessIndex, ref uselessCounter, false, false, true );
			if ( receivePlayer != null ) {
				int random = Random.Range ( 0, 3);
				switch ( random ) {
				case 0 :
					receivePlayer.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt(2409), false, 0f, 0f );
					break;
				case 1 :
					receivePlayer.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt(2407), false, 0f, 0f );
					break;
				case 2 :
					receivePlayer.PlayPotentialNameEffect (2, GameManager.Instance.GetLocalizationSystemTxt(2404), false, 0f, 0f );
					break;
				}
			}
		}
	}

	/// <summary>
	/// Percent chance, for the upper band in FindFirstDribbleDest, of dest2[0] over dest2[1], read
	/// from FormulaValue by this slot's attack type in myTacticsPlayerInfo; the 60 is kept only
	/// when the type matches none of the three.
	/// </summary>
	int GetPercentLeftFirstDribble()
	{
		int percent = 60;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._106001.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._106011.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._106021.v;
		}
		return percent;
	}

	/// <summary>
	/// Percent chance, for the lower band, of dest2[4] over dest2[3].
	/// </summary>
	int GetPercentRightFirstDribble()
	{
		int percent = 60;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._106004.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._106014.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._106024.v;
		}
		return percent;
	}

	/// <summary>
	/// Together with the next getter it splits the central band's roll: p1 first, then p2, then the
	/// rest.
	/// </summary>
	int GetPercentCenter1FirstDribble()
	{
		int percent = 33;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._106002.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._106012.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._106022.v;
		}
		return percent;
	}

	int GetPercentCenter2FirstDribble(){
		int percent = 33;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._106003.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._106013.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._106023.v;
		}
		return percent;
	}

	/// <summary>
	/// Bands by z: above half the half width gives type 0 and dest2 index 0 or 1, below minus half
	/// gives type 2 and index 4 or 3, otherwise type 1. In the center, p1 33 and p2 33 send rolls 0
	/// to 32 to index 1, 33 to 65 to index 3 and 66 to 99 to index 2.
	/// </summary>
	void FindFirstDribbleDest()
	{
		if (dribbleFinalDestPoint1 < 0) {
			Vector3 pos = gameObject.transform.localPosition;
			if (pos.z > ball.fieldHalfSizeZ.v * 0.5f) {
				dribbleBaseMyPosType = 0;
				if (UnityEngine.Random.Range (0, 100) < GetPercentLeftFirstDribble ()) {
					dribbleFinalDestPoint1 = 0; 					//-- 왼쪽
				} else {
					dribbleFinalDestPoint1 = 1; 					//-- 중앙
				}
			} else if (pos.z < -ball.fieldHalfSizeZ.v * 0.5f) {	
				dribbleBaseMyPosType = 2;
				if (UnityEngine.Random.Range (0, 100) < GetPercentRightFirstDribble ()) {
					dribbleFinalDestPoint1 = 4;					//-- 오른쪽
				} else {
					dribbleFinalDestPoint1 = 3;
				}
			} else {
				dribbleBaseMyPosType = 1;
				int percent = UnityEngine.Random.Range (0, 100);
				int p1 = GetPercentCenter1FirstDribble ();
				int p2 = GetPercentCenter2FirstDribble ();
				if (percent < p1) {
					dribbleFinalDestPoint1 = 1;
				} else if (percent < p1 + p2) {
					dribbleFinalDestPoint1 = 3;
				} else {
					dribbleFinalDestPoint1 = 2;
				}
			}
		}
	}

	/// <summary>
	/// Same attack-type lookup as the first-stage getters; 75 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget1Dribble()
	{
		int percent = 75;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105971.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105981.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105991.v;
		}
		return percent;
	}

	/// <summary>
	/// Same lookup pattern; 30 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget2Dribble1()
	{
		int percent = 30;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105972.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105982.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105992.v;
		}
		return percent;
	}

	/// <summary>
	/// Same lookup pattern; 5 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget2Dribble2()
	{
		int percent = 5;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105973.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105983.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105993.v;
		}
		return percent;
	}

	/// <summary>
	/// Same lookup pattern; 20 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget3Dribble1()
	{
		int percent = 20;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105974.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105984.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105994.v;
		}
		return percent;
	}

	/// <summary>
	/// Same lookup pattern; 20 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget3Dribble2()
	{
		int percent = 20;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105975.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105985.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105995.v;
		}
		return percent;
	}

	/// <summary>
	/// Same lookup pattern; 5 stays when no type matches.
	/// </summary>
	int GetPercentSecondTarget4Dribble1()
	{
		int percent = 5;
		FormulaValue fm = GameManager.Instance.fm;
		TacticsManager.TacticsPlayerInfo.AttackType attackType = TacticsManager.Instance.myTacticsPlayerInfo[nMyIndex].attackType;

		if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.DEFAULT)
		{
			percent = (int)fm._105976.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.CENTER)
		{
			percent = (int)fm._105986.v;
		}
		else if (attackType == TacticsManager.TacticsPlayerInfo.AttackType.SIDE)
		{
			percent = (int)fm._105996.v;
		}
		return percent;
	}
	/////////////////////////////////////////      Dribble       //////////////////////////////////////////////
}
