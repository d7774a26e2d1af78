/*
 * Handles a cross pass from start to finish. PassCross runs once per pass: it rolls success
 * against the passer's cross rate and picks a landing point near the penalty area. It then works
 * out flight time and speed, and sets up header, volley and diving-header timings from the lob's
 * height curve. Move_Pass then reads that shared state (destXZ, passStartPos, passStartTime,
 * passingTime, destDistance, receiver, header). Each call places the ball using the current
 * MTime.time and settles the pass once it is received or its time is up. The Bezier helpers are
 * also used by GetCurrentShootPosition, and the two effect helpers create their objects lazily on
 * first use.
 */
using UnityEngine;

public partial class Ball : MonoBehaviour {

	public void PassCross(Player scReceiver, bool bLobbing, Vector3 vecPass) {

		// A ball already flying as a pass or shot ignores a new pass request.
		if(eState == BallState.LOBBING_PASS || eState == BallState.LOBBING_SHOOT
			|| eState == BallState.LOBBING_SHOOT_OUT || eState == BallState.PASSING
			|| eState == BallState.SHOOT || eState == BallState.SHOOT_OUT){
			return;
		}
		// Everything below reads passer, owner and destXZ, so the pass continues only when this
		// call returns true.
		if(!SetPassBaseInfo(true, true)){
			return;
		}

		// Throw-ins are always lobbed, whatever the caller asked for.
		if(bThrowInPass){
			bLobbing = true;
		}
		bool bInagainstedPlayerAction = false;
		// Set-piece takers and goalkeepers have their kicker info reset near the end of this
		// method.
		if(passer.bKickOffKicker || passer.bFreeKicker || passer.bCornerKicker || passer.bPenaltyKicker || passer.bThrower || passer.myPositionType == Player.PositionType.GOALKEEPER){
			bInagainstedPlayerAction = true;
		}
		
		PotentialManager.POTENTIAL_TYPE potentialType = PotentialManager.POTENTIAL_TYPE.NONE;
		
		// Potentials are tried in order (lobbing pass only for lobs, then cross pass, then the
		// combined type), and the first one that returns other than NONE is kept. Its cut-in is
		// shown only if the pass succeeds.
		if(potentialType == PotentialManager.POTENTIAL_TYPE.NONE && bLobbing){
			potentialType = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.LOBBING_PASS, false, true);
		}
		if(potentialType == PotentialManager.POTENTIAL_TYPE.NONE){
			potentialType = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.CROSS_PASS, false, true);
		}
		if(potentialType == PotentialManager.POTENTIAL_TYPE.NONE){
			potentialType = PotentialManager.Instance.UsePotential(passer, null, PotentialManager.POTENTIAL_TYPE.CROSSPASS_CORNERKICK_LOBBINGPASS, false, true);
		}
		
		int passDir = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, scReceiver.gameObject.transform.localPosition - gameObject.transform.localPosition);
		int defensePlayerCount = 0;
		// The defenders counted belong to the side opposing the passer.
		if(passer.bMyTeam){
			defensePlayerCount = enemy[0].GetDefensePlayerCount();
		}
		else{
			defensePlayerCount = player[0].GetDefensePlayerCount();
		}
		// destXZ has not yet been reassigned at this point, so the distance passed in uses its
		// earlier value, converted to meters.
		float rate = passer.playerInfo.GetCrossPassSuccessRate(passDir, bLobbing, defensePlayerCount, passer.InEnemyPenaltyArea(),Vector3.Distance(destXZ, gameObject.transform.localPosition) / oneMeter.v);
		
		// rate is a percentage. For example, with a rate of 65, the pass succeeds when the draw in
		// [0,100) is below 65.
		bool bSuccess = (Random.Range(0f, 100f) < rate);
		if(TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.CROSS && 
			TutorialManager.Instance.GetProperty(Tutorial.Category.CROSS) == 3){
			bSuccess = true;
			
		}
		movingPass = false;
		
		// On a miss, the ball lands passMissRange away from the receiver in a random horizontal
		// direction.
		if(!bSuccess){
			destXZ = scReceiver.gameObject.transform.localPosition;
			float passMissRange = passer.playerInfo.GetPassMissRange(rate, Vector3.Distance(destXZ, gameObject.transform.localPosition));
			destXZ = destXZ + Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.right * passMissRange;
		}else{
			// On a success, the ball is aimed 20% past the receiver along the pass line. A
			// receiver 20 units away gives a landing point 24 units away.
			Vector3 backingPos = scReceiver.gameObject.transform.localPosition - gameObject.transform.localPosition;
			destXZ = gameObject.transform.localPosition + (backingPos.normalized * backingPos.magnitude * 1.2f);
		}
		// The landing x is pushed to at least penalty-area depth. On the negative side it is
		// capped at the left area's inner edge, and on the positive side it is raised to the right
		// area's edge. It is then kept one meter inside the field ends, and z is kept within the
		// left penalty area's z band.
		if(destXZ.x < 0){
			destXZ.x = Mathf.Min(destXZ.x, (leftPenaltyArea.x + leftPenaltyArea.width));
		}
		else{
			destXZ.x = Mathf.Max(destXZ.x, rightPenaltyArea.x);
		}
		destXZ.x = Mathf.Clamp(destXZ.x, -fieldHalfSizeX.v + 1f*oneMeter.v, fieldHalfSizeX.v - 1f*oneMeter.v);
		destXZ.z = Mathf.Clamp(destXZ.z, leftPenaltyArea.y, leftPenaltyArea.y + leftPenaltyArea.height);
		
		Vector2 p2 = new Vector2(destXZ.x, destXZ.z); 
		// A landing point inside a goal area is moved just outside it, one unit toward midfield.
		if(destXZ.x < 0 && leftGoalArea.Contains(p2)){
			destXZ.x = leftGoalArea.x + leftGoalArea.width + 1f;
		}
		else if(destXZ.x > 0 && rightGoalArea.Contains(p2)){
			destXZ.x = rightGoalArea.x - 1f;
		}

		// These height multipliers are read by Move_Pass, so they must be cleared for each new
		// pass.
		passBallHeightX2 = false;
		passBallHeightHalf = false;
		passBallHeightCrossBar = false;

		this.receiver = scReceiver;
		
		// header starts as the receiver and is set to null further down when the lob is too low to
		// head.
		this.header = this.receiver;

		passStartPos = gameObject.transform.localPosition;
		destDistance = Vector3.Distance(passStartPos, destXZ);
		
		FormulaValue fm = GameManager.Instance.fm;
		float length = destDistance / oneMeter.v;
		// Flight time in seconds is meters / (passing_ability + fm._103801) * fm._103802. For
		// example, 30 m with a sum of 60 and a multiplier of 2 gives 1 s, which is 30 m/s before
		// the potential and boost modifiers are applied.
		passingTime = (length / (owner.playerInfo.passing_ability + fm._103801.v)) * fm._103802.v;
		
		passBallSpeed = length / passingTime;
		passBallSpeed = (passBallSpeed + owner.playerInfo.potential_Value_PASS_SPEED_UP) * owner.playerInfo.potential_Percent_PASS_SPEED_UP;
		if(passer.bMyTeam)
			passBallSpeed *= BoostManager.passSpeedUp;
		// passingTime is recomputed after the speed modifiers so that the two values agree. Only
		// after that is the speed converted to world units.
		passingTime = length / passBallSpeed;
		passBallSpeed *= oneMeter.v;
		
		// The start is delayed by the kick or throw animation delay. GetCurrentPassPosition clamps
		// negative progress to zero, so the ball waits at its start until then.
		passStartTime = MTime.time;
		if(passer.bThrower){
			passStartTime += throwinAnimationStartDelayTime;
		}
		else{
			passStartTime += passAnimationStartDealayTime;
		}
		// saveTimeScale is only refreshed outside multiplayer. Move_Pass halves Time.timeScale
		// from it when it is non-negative.
		if(!MultiGameManager.IsMultiGame())
		{
			saveTimeScale = Time.timeScale;
		}
		// Header and volley flags are cleared for all 22 players. Below, only the chosen header or
		// volley shooter can be re-enabled.
		for(int i=0; i<11; i++){
			player[i].bHeaderEnable = false;
			enemy[i].bHeaderEnable = false;
			
			player[i].bVolleyShooterEnable = false;
			enemy[i].bVolleyShooterEnable = false;
		}
		// This simplifies to destDistance/4 * crossJumpHeightVariable, the apex of Move_Pass's lob
		// curve (-x² + Dx)/D scaled for heading. For example, D = 40 gives an apex of 10 times the
		// variable.
		float jumpHeightLimit = ((-Mathf.Pow(destDistance*0.5f, 2)) + (destDistance*destDistance*0.5f)) / destDistance * crossJumpHeightVariable;
		float defHeaderJumpHeight_Max;
		float defHeaderJumpHeight_Middle;
		float defHeaderJumpHeight_ByVolleyShoot; //volley crosspass headerjumpheight
	
		if(MultiGameManager.IsMultiGame())
		{
			defHeaderJumpHeight_Max = fm._103534.v;
			defHeaderJumpHeight_Middle = fm._103535.v;
			defHeaderJumpHeight_ByVolleyShoot = fm._103536.v;
		}
		else
		{
			defHeaderJumpHeight_Max = fm._103514.v;
			defHeaderJumpHeight_Middle = fm._103515.v;
			defHeaderJumpHeight_ByVolleyShoot = fm._103516.v;
		}

		passingForHeading = false;
		headerIsVolleyShooter = false;
		volleyShooter = null;
		// Heading is only set up when the lob's apex reaches the maximum header jump height.
		// Otherwise header is cleared and the pass completes on the receiver.
		if(jumpHeightLimit >= defHeaderJumpHeight_Max){
			Vector3 headerPos_Max = Vector3.zero;
			Vector3 headerPos_Middle = Vector3.zero;
			Vector3 headerPos_ByVolleyShoot = Vector3.zero;
			float headerByTime_Max = 0f;
			float headerByTime_Middle = 0f;
			float headerByTime_ByVolleyShoot = 0f;
			headerIsVolleyShooter = scReceiver.IsUsableVolleyPotential();
			CalcHeadingPosTime(ref headerPos_Max, ref headerByTime_Max, defHeaderJumpHeight_Max);
			CalcHeadingPosTime(ref headerPos_Middle, ref headerByTime_Middle, defHeaderJumpHeight_Middle);
			CalcHeadingPosTime(ref headerPos_ByVolleyShoot, ref headerByTime_ByVolleyShoot, defHeaderJumpHeight_ByVolleyShoot);
		
			// The volley point is shifted half a meter toward x = 0, and the header jump offset
			// passed below is two meters in that same direction.
			headerPos_ByVolleyShoot += new Vector3(headerPos_ByVolleyShoot.x < 0 ? 0.5f * oneMeter.v : -0.5f * oneMeter.v, 0f, 0f); 
			// The times passed are absolute: the pass start plus the fraction of flight time
			// returned by CalcHeadingPosTime.
			Set_HeaderJumpStartPos(
				headerPos_Max, (passStartTime + (passingTime * headerByTime_Max)), 
				new Vector3(headerPos_Max.x < 0 ? 2f * oneMeter.v : -2f * oneMeter.v, 0f, 0f), 
				headerPos_Middle, (passStartTime + (passingTime * headerByTime_Middle)), 
				headerPos_ByVolleyShoot, (passStartTime + (passingTime * headerByTime_ByVolleyShoot))
				);
			
			if(headerIsVolleyShooter)
			{
				volleyShooter = scReceiver;
				this.SetReceiver(scReceiver, headerPos_ByVolleyShoot);
			}
			else
			{
				this.SetReceiver(scReceiver, headerPos_Max + headerJumpStartOffset);
			}

			// diving header
			if(!headerIsVolleyShooter)
			{
				Vector3 divingWaitPos = Vector3.zero;
				// A teammate is sent to wait diagonally off the middle-height heading point so
				// that they can attempt a diving header. This happens only when there is no
				// volley.
				Player divingPlayer = GetDivingPlayer(scReceiver, passStartPos, (headerPos_Middle + headerJumpStartOffset), ref divingWaitPos);
				if(divingPlayer != null){
					divingPlayer.SetAct(Player.ACT_FSM.DIVING_HEADING_WAIT);
					divingPlayer.Set_DestXZ(headerPos_Middle + headerJumpStartOffset + divingWaitPos);
				}
			}
			
			passingForHeading = true;
			
			// The header and volley flags are only enabled in AI camera mode or when the header is
			// not on the user's team. In the other cases they stay false from the loop above.
			if(ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE || !ball.header.bMyTeam)
			{
				header.bHeaderEnable = true;
				if(volleyShooter != null)
				volleyShooter.bVolleyShooterEnable = true;
			}
		
		}
		else{
			header = null;
		}
		
		
		if(passer.bMyTeam && GameManager.Instance.goldenGoalGame){
			GoldengoalMissionManager.Instance.PassMinX(1);
		}
		
		// The direction type is recomputed from the final landing point, not the receiver's
		// position used earlier.
		passDirType = GetPassTypeByPassDir(passer.bAttackDirectionIsLeft, destXZ - gameObject.transform.localPosition);
		
		// owner is cleared only after its playerInfo has been read for the pass speed above.
		owner = null;
		
		if(receiver != null){
			// Per-receiver pass counters are indexed by the receiver's nMyIndex.
			passer.passToPlayerCount[receiver.nMyIndex] += 1;
			if(bSuccess){
				passer.passToPlayerSuccessCount[receiver.nMyIndex] += 1;
			}
		}
		
		if(bSuccess){
			// In a multiplayer game that is not in its set state, the success sound is queued
			// through MultiGameManager. Otherwise it plays only for the user's team, with the
			// announcer option choosing between the two sound ids.
			if(MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
			{
				MultiGameManager.Instance.AddPlayTeamMentSound(2120, 3120, 0.2f, passer.bMyTeam);
			}
			else if(passer.bMyTeam){
				SoundManager.Instance.PlaySound(GameManager.Instance.gameOption.gameAnnounce == 0?2120:3120, 0.2f);
			}
		}
		
		// The state chosen here selects the easing curve in GetCurrentPassPosition and the height
		// handling in Move_Pass.
		if(bLobbing){
			SetState (BallState.LOBBING_PASS);
		}
		else{
			SetState (BallState.PASSING);
		}
		this.bThroughPass = false;
		this.bPassMiss = !bSuccess;
		
		SoundManager.Instance.PlaySound(1034);
		if(bInagainstedPlayerAction){
			passer.ResetKickerInfo();
		}
		
		passer.UpdateStamina_forOnce(EventManager.Type2.PASS_ATTEMP); 
		
		if(bSuccess){
			if(potentialType != PotentialManager.POTENTIAL_TYPE.NONE){
				PotentialManager.Instance.ShowCutin(passer, null, potentialType);
			}
		}
		
		for(int i=0; i<11; i++){
			player[i].shortPassChase = 0;
			enemy[i].shortPassChase = 0;
		}
		// In minimap mode, the user's passes over 40 meters count as long and the rest as short.
		if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE){
			if(passer.bMyTeam){
				if(destDistance > 40f * oneMeter.v){
					PotentialGaugeData.Instance.AddLongPassCount();
				}
				else{
					PotentialGaugeData.Instance.AddShortPassCount();
				}
			}
		}
		passer.recordCrossPassTryCount[passer.GetRecordIndex()]++;
		if(bSuccess){
			passer.recordCrossPassSuccessCount[passer.GetRecordIndex()] ++;
			passer.recordPassSuccessCount[passer.GetRecordIndex()] ++;
		}
		else{
			passer.recordPassFailCount[passer.GetRecordIndex()] ++;
		}
		
		// The long-pass event needs both success and a distance of at least shortPassLength.
		if(bSuccess && destDistance >= shortPassLength){
			EventManager.Instance.Event(passer, null, EventManager.EventType.MY_NICE_LONG_PASS);
		}
		
		passer.replayActFSM = Player.ACT_FSM.CROSS_PASS;
		
		if(TutorialSingleGamePlay.Instance != null){
			TutorialSingleGamePlay.Instance.OnReceivePass(TutorialSingleGamePlay.PassType.CROSS);
		}
	}
	
	/// <summary>
	/// Picks the diving header from the receiver's own side, skipping goalkeepers and the receiver.
	/// It returns the nearest player within 20 meters of destPos who stands on the side of destPos
	/// given by the quadrant of the ball's start. It also writes a 7-unit diagonal wait offset.
	/// </summary>
	Player GetDivingPlayer(Player ballReceiver, Vector3 ballStartPos, Vector3 destPos, ref Vector3 divingWaitPos){
		Player[] players = null;
		if(ballReceiver.bMyTeam){
			players = player;
		}
		else{
			players = enemy;
		}
		
		float tempDist = float.MaxValue, min = float.MaxValue;
		Player nextPlayer = null;
		int ballDirType = 0;
		// diving header
		for(int i=0; i<11; i++){
			if(players[i].myPositionType == Player.PositionType.GOALKEEPER){
				continue;
			}
			if(players[i] == ballReceiver){
				continue;
			}
			
			Vector3 pos = players[i].transform.localPosition;
			
			bool bDive = false;
			// ballDirType depends only on ballStartPos. If its x or z is exactly zero, no branch
			// matches and no one dives, but type 0 stays and its offset is still written.
			if(ballStartPos.x > 0 && ballStartPos.z > 0){
				ballDirType = 0;
				if(pos.x < destPos.x && pos.z < destPos.z){
					bDive = true;
				}
			}
			else if(ballStartPos.x > 0 && ballStartPos.z < 0){
				ballDirType = 1;
				if(pos.x < destPos.x && pos.z > destPos.z){
					bDive = true;
				}
			}
			else if(ballStartPos.x < 0 && ballStartPos.z > 0){
				ballDirType = 2;
				if(pos.x > destPos.x && pos.z < destPos.z){
					bDive = true;
				}
			}
			else if(ballStartPos.x < 0 && ballStartPos.z < 0){
				ballDirType = 3;
				if(pos.x > destPos.x && pos.z > destPos.z){
					bDive = true;
				}
			}
			
			if(bDive){
				tempDist = Vector3.Distance(pos, destPos);
				// min only shrinks, so the nearest qualifying player wins, and ties keep the
				// earlier index.
				if(tempDist < 20f * oneMeter.v && tempDist < min){
					min = tempDist;
					nextPlayer = players[i];
				}
			}
		}
		// The wait distance is 7 world units and is not scaled by oneMeter, unlike the 20-meter
		// radius.
		float divingWaitDist = 7f;
		if(ballDirType == 0){
			divingWaitPos = new Vector3(-1, 0f, -1) * divingWaitDist;
		}
		else if(ballDirType == 1){
			divingWaitPos = new Vector3(-1, 0f, 1) * divingWaitDist;
		}
		else if(ballDirType == 2){
			divingWaitPos = new Vector3(1, 0f, -1) * divingWaitDist;
		}
		else if(ballDirType == 3){
			divingWaitPos = new Vector3(1, 0f, 1) * divingWaitDist;
		}
		
		return nextPlayer;
	}
	
	/// <summary>
	/// Solves (-x² + Dx)/D = jumpHeight for the larger root: the point past the apex where the
	/// falling lob drops to jumpHeight. The square root is real only when D ≥ 4·jumpHeight. For
	/// example, D = 40 and h = 6 give (40 + √640)/2 ≈ 32.6.
	/// </summary>
	private void CalcHeadingPosTime(ref Vector3 headingPos, ref float headingTime, float jumpHeight){
		float distance = (destDistance + Mathf.Sqrt( Mathf.Pow(destDistance,2) - (4*destDistance*jumpHeight) )) / 2;
		headingPos = destXZ - passStartPos;
		headingPos = passStartPos + (headingPos.normalized * distance);
		// This inverts the lob curve Bezier(0, 0.65, 1, p) = 1.3p − 0.3p², so p = (1.3 ± √(1.69 −
		// 1.2r))/0.6, where r is the x progress ratio. For r ≈ 0.815 the minus root gives p ≈
		// 0.76. When the start and landing x are equal, r has no finite value.
		headingTime = Mathf.Sqrt(Mathf.Pow(1.3f, 2f) - (1.2f * (headingPos.x - passStartPos.x) / (destXZ.x - passStartPos.x)));
		float plustime = (1.3f + headingTime) / 0.6f;
		float minustime = (1.3f - headingTime) / 0.6f;
		// The square root is non-negative, so plustime is always positive. minustime, the root
		// inside [0,1] for r between 0 and 1, is kept unless the square root reaches 1.3.
		if(plustime >= 0 && minustime <= 0){
			headingTime = plustime;
		}
		else{
			headingTime = minustime;
		}
		
	
	}
	
	/// <summary>
	/// This is a one-dimensional quadratic Bezier. With control points (0, 0.65, 1) it acts as an
	/// ease-out, giving 0.575 at percent 0.5.
	/// </summary>
	public float Bezier(float p1, float p2, float p3, float percent){
		return p1*(1-percent)*(1-percent) + 2*p2*(1-percent)*(percent) + p3*(percent*percent);
	}
	
	/// <summary>
	/// Solves the quadratic Bezier for the percent that gives result. It prefers a root inside
	/// [0,1], otherwise the first root if it is non-negative, and otherwise the second root.
	/// </summary>
	public float InverseBezier(float p1, float p2, float p3, float result){
		float a = 2f*(p1 - (2f*p2) + p3);
		float b = (p1 - p2)*2f;
		float c = Mathf.Sqrt( (2f*p2 - 2f*p1) * (2f*p2 - 2f*p1) - (4f*(p1 - (2f*p2) + p3)*(p1 - result)) );
		float resultPercent1 = (b + c) / a;
		float resultPercent2 = (b - c) / a;
		if(resultPercent1 >= 0 && resultPercent1 <= 1){
			return resultPercent1;
		}
		else if(resultPercent2 >= 0 && resultPercent2 <= 1){
			return resultPercent2;
		}
		else{
			if(resultPercent1 >= 0){
				return resultPercent1;
			}
			else{
				return resultPercent2;
			}
		}
	}
	
	public Vector3 GetCurrentPassPosition(float curTime){
		Vector3 ret = destXZ;
		// Once the flight time has passed, the ball sits at destXZ. States other than PASSING and
		// LOBBING_PASS also get destXZ.
		if(curTime - passStartTime >= passingTime){
			ret = destXZ;
		}else{
			if(eState == BallState.PASSING){
				float percent = Mathf.Max(0f, (curTime - passStartTime)/passingTime);
				// Ground passes longer than 15 meters ease with a sine curve, and shorter ones use
				// p(2 − p). At p = 0.5, these give 0.707 and 0.75 of the way respectively.
				if(destDistance > 15f * oneMeter.v){
					Vector3 pos = Vector3.zero;
					float changePercent = Mathf.Sin(percent*(Mathf.PI/2));
					pos.x = ((destXZ.x - passStartPos.x) * changePercent + passStartPos.x);
					pos.y = ((destXZ.y - passStartPos.y) * changePercent + passStartPos.y);
					pos.z = ((destXZ.z - passStartPos.z) * changePercent + passStartPos.z);
					ret = pos;
				}else{
					Vector3 pos = Vector3.zero;
					float changePercent = percent*(percent - 2) * -1;
					pos.x = ((destXZ.x - passStartPos.x) * changePercent + passStartPos.x);
					pos.y = ((destXZ.y - passStartPos.y) * changePercent + passStartPos.y);
					pos.z = ((destXZ.z - passStartPos.z) * changePercent + passStartPos.z);
					ret = pos;
				}
			}
			else if(eState == BallState.LOBBING_PASS){
				float percent = Mathf.Max(0f, (curTime - passStartTime)/passingTime);
				Vector3 pos = Vector3.zero;
				// y is interpolated linearly here. For lobs, Move_Pass then overwrites the height.
				float changePercent = Bezier(0f, 0.65f, 1f, percent);
				pos.x = ((destXZ.x - passStartPos.x) * changePercent + passStartPos.x);
				pos.y = ((destXZ.y - passStartPos.y) * changePercent + passStartPos.y);
				pos.z = ((destXZ.z - passStartPos.z) * changePercent + passStartPos.z);
				ret = pos;
			}
		}
		return ret;
	}
	
	public void Move_Pass(){
		gameObject.transform.localPosition = GetCurrentPassPosition(MTime.time);
		robbing_Height = 0f;
		
		float distanceFromReceiver = Vector3.Distance(base.transform.localPosition, destXZ);
		// Once the ball is within distanceOneThird of the landing point, MakeChaser is invoked.
		if(distanceFromReceiver < distanceOneThird){
			MakeChaser();
		}
		
		Vector3 headerPos = new Vector3();
		bool bWaitVolleyShoot = false;
		if(eState == BallState.LOBBING_PASS){
			float currentDistance = destDistance - distanceFromReceiver;
			// Throw-ins start 30% along the height curve, so the ball leaves the hands already
			// raised.
			if(bThrowInPass){
				currentDistance = (destDistance*0.3f) + (currentDistance*0.7f);
			}
			// This is a parabola over the travelled distance that is zero at both ends and peaks
			// at D/4 midway. The flag multipliers below are exclusive and checked in priority
			// order.
			float passHeight = ((-Mathf.Pow(currentDistance, 2) + (destDistance*currentDistance)) / destDistance);
			if(passBallHeightCrossBar)
			{
				passHeight *= 4f;
			}
			else if(passBallHeightHalf){
				passHeight *= 0.75f;
			}
			else if(passBallHeightX2){
				passHeight *= 3f;
			}
			else if(bCrossPass == false){
				passHeight *= 1.5f;
			}
			
			if(passingForHeading){
				passHeight *= crossJumpHeightVariable;
			}
			
			robbing_Height = passHeight;
			
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, passHeight, gameObject.transform.localPosition.z);
		
			if(bCrossPass && passingForHeading && !player[1].IsNoUpdate()){
				
				float headingCompetitionTime = 0.42f;
			
				// Each heading or volley animation starts a fixed lead time before its contact
				// time, and the competition is resolved once the contact time is reached.
				if(!checkCompeteHeader && headerJumpTime - headingCompetitionTime <= MTime.time)
				{
					HeaderAniStartPos();
				}
				if(headerJumpTime <= MTime.time){
					HeadingCompetition();
				}
				
				if(!checkCompeteDivingHeader && headerDivingJumpTime - headingCompetitionTime <= MTime.time){
					HeaderDivingAniStartPos();	
				}
				if(headerDivingJumpTime <= MTime.time){
					HeadingDivingCompetition();
				}
			
				// volley
				if(headerIsVolleyShooter && !checkCompeteVolleyShoot && volleyShootTimeByCrossPass - 0.24f <= MTime.time){
					ReadyVolleyShoot();
				}
				if(headerIsVolleyShooter && volleyShootTimeByCrossPass <= MTime.time){
					StartVolleyShoot();
				}
				
				// After a third of the time to the header jump, game time runs at half of the
				// saved scale.
				if(saveTimeScale >= 0 && (MTime.time - passStartTime) > ((headerJumpTime - passStartTime) * 0.33333f))
				{
					Time.timeScale = saveTimeScale * 0.5f;
				}
				
				// While a volley is pending, the completion check below is skipped, so the volley
				// code takes over the ball.
				bWaitVolleyShoot = headerIsVolleyShooter;
			}
		}

		bool bComplete = false;
		// Completion by distance only applies when there is no header. Lobs finish when the
		// receiver has reached its move destination and the trapping time has come.
		if(receiver != null && header == null){
			float receiveDist = float.MaxValue;
			if(eState == BallState.LOBBING_PASS){
				Vector3 _pos = receiver.moveDestXZ - receiver.gameObject.transform.localPosition;
				 _pos.y = 0f;
				receiveDist = _pos.magnitude; 
				if(passTrappingTime >= 0f && passTrappingTime <= MTime.time && receiveDist <= (ballRadius + playerRadius)){
					bComplete = true;		
				}
			}
			else{
				Vector3 _pos = base.gameObject.transform.localPosition - receiver.gameObject.transform.localPosition;
				 _pos.y = 0f;
				receiveDist = _pos.magnitude; 
				// In a moving pass with a tackle or diving type of 1 or above, the ball must come
				// within ball radius alone rather than ball plus player radius.
				if(movingPass && movingShootCheckTackleDivingType >= 1){
					if(receiveDist <= ballRadius){
						bComplete = true;		
					}
				}
				else if(receiveDist <= (ballRadius + playerRadius)){
					bComplete = true;
				}
			}
		}

		if(!bWaitVolleyShoot)
		{
			if(bComplete || (MTime.time - passStartTime >= passingTime)){
				
				float distFromReceiver = 0f;
				if(receiver != null){
					if(header != null){
						Vector3 _pos = headerPos - receiver.transform.localPosition;
						 _pos.y = 0f;
						distFromReceiver = _pos.magnitude; 
					}
					else{
						Vector3 _pos = base.transform.localPosition - receiver.transform.localPosition;
						 _pos.y = 0f;
						distFromReceiver = _pos.magnitude;
					}
				}
				else{
					Vector3 _pos = base.transform.localPosition - destXZ;
					 _pos.y = 0f;
					distFromReceiver = _pos.magnitude;
				}
				// The assist flag is consumed here so that it cannot carry over to a later pass.
				bool _bAssistBall = bAssistBall;
				bAssistBall = false;
				
				if(distFromReceiver > (ballRadius + playerRadius)){
					SetLooseBallPassMiss(false);
				}
				else{
					if(receiver == null || !receiver.CanMove()){
						SetLooseBallPassMiss(false);
					}else{
						bool bCut = false;
						
						// Only lobs can be intercepted at this point. A cut pass skips the
						// receive.
						if(eState == BallState.LOBBING_PASS){
							bCut = CheckCutLobbingPass();
						}
						if(!bCut){
							if(_bAssistBall){
								this.assister = lastPasser;
							}
							
							this.passReceiveTime = MTime.time; 
							SetReceiveLobbingPassSuccess(receiver, 0.5f);
							SoundManager.Instance.PlaySound(1035);
						}
						
						// This runs for throw-in and free-kick passes whether or not the ball was
						// cut.
						if(bThrowInPass || bFreeKickPass){
							GameManager.Instance.m_MiniMapPlay.StopWaitInjuryTime(); 
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For lobs, or when forced, the loose ball keeps its last-frame horizontal direction with a
	/// center distance of half the pass speed. For example, 200 units travelled at speed 40 gives a
	/// hit-back time of 1 and a speed of max(20, 80) = 80. Ground misses pass zeros and get no
	/// bounce.
	/// </summary>
	void SetLooseBallPassMiss(bool bForceLobbing){
		Vector3 outDir = Vector3.zero;
		float outCenterDist = 0f;
		float outSpeed = 0f;
		float outHitBackTime = 0f;
		bool bLob = false;
		
		float dist = 0f;
		if(eState == BallState.LOBBING_PASS || bForceLobbing){
			outDir = gameObject.transform.localPosition - prevPosition;
			outDir.y = 0f;
			outCenterDist = passBallSpeed * 0.5f;
			Vector3 newDistVec = (passStartPos - gameObject.transform.localPosition);
			newDistVec.y = 0f;
			
			dist = newDistVec.magnitude;
			outHitBackTime = dist * 0.005f;
			outSpeed = Mathf.Max((outCenterDist * outHitBackTime), dist * 0.4f);
			
			bLob = true;
		}
		
		// If passer has been cleared, lastPasser stands in as the one losing the ball.
		if(passer != null){
			passer.LooseBall(3, outSpeed, outCenterDist, outDir, passer, 0f);
		}
		else{
			lastPasser.LooseBall(3, outSpeed, outCenterDist, outDir, lastPasser, 0f);
		}
		
		if(bLob){
			StartBounce(dist * 0.1f, outHitBackTime, true);
		}
	}
	
	/// <summary>
	/// Creates the trail effect once under the mini ball and leaves it inactive. It caches the
	/// TrailRenderers found on direct children named trail_rare and trail_elite. If the prefab
	/// fails to load, the next call tries again.
	/// </summary>
	void CheckBallTrailEffect()
	{
		if(ballTrailEffect == null)
		{
			GameObject eliteEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Ball_trail_EF"); 
			if(eliteEffect != null)
			{
				ballTrailEffect = Object.Instantiate(eliteEffect) as GameObject;
				ballTrailEffect.transform.parent = miniBallObj.transform;
				ballTrailEffect.transform.localPosition = new Vector3(0, 0, 0.2f);
				ballTrailEffect.transform.localScale = Vector3.one;
				ballTrailEffect.transform.localRotation = Quaternion.identity;
				ballTrailEffect.SetActive(false);
				
				
				for(int i=0; i<ballTrailEffect.transform.childCount; ++i)
				{
					Transform t = ballTrailEffect.transform.GetChild(i);
					if(t.name == "trail_rare")
					{
						rareBallChildTrailRenderer = t.GetComponent<TrailRenderer>();
					}
					else if(t.name == "trail_elite")
					{
						eliteBallChildTrailRenderer = t.GetComponent<TrailRenderer>();
					}
				}
			}
		}
	}
	void CheckGoalPostHitEffect()
	{
		if(goalPostHitEffect == null){
			GameObject eliteEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Ingame_GoalPost_Hit_EF");
			if(eliteEffect != null)
			{
				goalPostHitEffect = Object.Instantiate(eliteEffect) as GameObject;
				// The effect is parented to the ball's parent, not the ball, so it stays where it
				// is placed.
				goalPostHitEffect.transform.parent = miniBallObj.transform.parent;
				goalPostHitEffect.transform.localPosition = Vector3.zero;
				goalPostHitEffect.transform.localScale = Vector3.one;
				goalPostHitEffect.transform.localRotation = Quaternion.identity;
				goalPostHitEffect.SetActive(false);
			}
		}
	}
	public void ShowGoalPostHitEffect(Vector3 hitPos){
		CheckGoalPostHitEffect();
		
		// In a multiplayer game that is not in its set state, the effect is queued through
		// MultiGameManager instead of shown.
		if(MultiGameManager.IsMultiGame() && !MultiGameManager.IsMultiGameSetState())
		{
			MultiGameManager.Instance.AddShowGoalPostHitEffect(hitPos);
		}
		else
		{
			goalPostHitEffect.transform.localPosition = hitPos;
			// Turning the object off then on re-enables it even if it is still active from an
			// earlier hit.
			goalPostHitEffect.SetActive(false);
			goalPostHitEffect.SetActive(true);	
		}
	}
	
	public Vector3 GetCurrentShootPosition(float currentTime){
		Vector3 ret = Vector3.zero;
			
		// Outside GOALIN, st stays 0, so only a branch whose AirType value is 0 can apply. If no
		// branch matches, the result is Vector3.zero.
		int st = 0;
		if(eState == BallState.GOALIN){
			st = goalInType;
		}
		
		if(currentTime - shootStartTime >= shootingTime){
			ret = destXZ;
		}
		else{
			float percent = Mathf.Max(0f, (currentTime - shootStartTime) / shootingTime);
			// For curve shots, progress is capped at 70% and sine-eased along whichever axis
			// changes most toward curveShootdestXZ. InverseBezier then finds the Bezier parameter
			// through shootMidPos that reaches that coordinate, and all three axes are taken from
			// that parameter.
			if(curveTypeShoot){
				percent *= 0.7f;
				float changePercent = Mathf.Sin(percent*(Mathf.PI/2));
				if(Mathf.Abs(curveShootdestXZ.x - shootStartPos.x) > Mathf.Abs(curveShootdestXZ.z - shootStartPos.z)){
					ret.x = ((curveShootdestXZ.x - shootStartPos.x) * changePercent + shootStartPos.x); 
					percent = InverseBezier(shootStartPos.x, shootMidPos.x, destXZ.x, ret.x);
				}
				else{
					ret.z = ((curveShootdestXZ.z - shootStartPos.z) * changePercent + shootStartPos.z);
					percent = InverseBezier(shootStartPos.z, shootMidPos.z, destXZ.z, ret.z);
				}
				percent = Mathf.Min(percent, 1f);
				
				ret.x = Bezier(shootStartPos.x, shootMidPos.x, destXZ.x, percent); 
				ret.y = Bezier(shootStartPos.y, shootMidPos.y, destXZ.y, percent);
				ret.z = Bezier(shootStartPos.z, shootMidPos.z, destXZ.z, percent);
			}
			else if(st == (int)AirType.AIRLANE){
				float changePercent = Mathf.Sin(percent*(Mathf.PI/2));
				ret.x = ((destXZ.x - shootStartPos.x) * changePercent + shootStartPos.x); 
				ret.y = ((destXZ.y - shootStartPos.y) * changePercent + shootStartPos.y);
				ret.z = ((destXZ.z - shootStartPos.z) * changePercent + shootStartPos.z);
			}else if(st == (int)AirType.ROLLING){
				float changePercent = Mathf.Sin(percent*(Mathf.PI/2));
				ret.x = ((destXZ.x - shootStartPos.x) * changePercent + shootStartPos.x); 
				ret.y = ((destXZ.y - shootStartPos.y) * changePercent + shootStartPos.y);
				ret.z = ((destXZ.z - shootStartPos.z) * changePercent + shootStartPos.z);
			}else if(st == (int)AirType.CUT){
				float changePercent = percent*(percent - 2) * -1;
				ret.x = ((destXZ.x - shootStartPos.x) * changePercent + shootStartPos.x); 
				ret.y = ((destXZ.y - shootStartPos.y) * changePercent + shootStartPos.y);
				ret.z = ((destXZ.z - shootStartPos.z) * changePercent + shootStartPos.z);
			}else if(st == (int)AirType.FLOATING){
				float changePercent = Bezier(0f, 0.65f, 1f, percent);
				ret.x = ((destXZ.x - shootStartPos.x) * changePercent + shootStartPos.x); 
				ret.y = ((destXZ.y - shootStartPos.y) * changePercent + shootStartPos.y);
				ret.z = ((destXZ.z - shootStartPos.z) * changePercent + shootStartPos.z);
			}
			else if(st == (int)AirType.DEFEND){
				float changePercent = Mathf.Sin(percent*(Mathf.PI/2));
				ret.x = ((destXZ.x - looseBallStartPos.x) * changePercent + looseBallStartPos.x); 
				ret.y = ((destXZ.y - looseBallStartPos.y) * changePercent + looseBallStartPos.y);
				ret.z = ((destXZ.z - looseBallStartPos.z) * changePercent + looseBallStartPos.z);
			}
		}
		
		return ret;
	}
}
