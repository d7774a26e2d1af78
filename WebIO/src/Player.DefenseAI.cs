/*
 * Runs one frame of defensive decision-making for a player whose team does not have the ball.
 * UpdateDefenseAI first resets the per-frame flags and resolves any tackle in progress. It then
 * hands control to special player types, reacts to lobbed or ground passes, and finally decides
 * whether this player chases, presses, marks or holds the line against the ball owner, or returns
 * to its base position. The two private helpers manage chaseBallOwnerRemainTime:
 * InitChaseBallOwnerRemainTime arms it once per engagement and UpdateChaseBallOwnerRemainTime ages
 * it on frames without engagement. Fields such as bPressReady, bPrevPressReady, shortPassChase and
 * the defense start times carry over between frames, so each call reads the previous frame's
 * results.
 */
using UnityEngine;

public partial class Player : MonoBehaviour {

	/// <summary>
	/// Meant to run once per frame per player. Every early return happens after the current-mode
	/// flags and bPressReady have been cleared, so a player that exits early ends the frame with no
	/// defense mode and no press readiness.
	/// </summary>
	public virtual void UpdateDefenseAI() {
		var _fm = GameManager.Instance.fm;
		
		// The three current-mode flags are rebuilt from scratch each frame; the end of the method
		// uses them to clear the matching start times.
		bCurrentBallDefense = false;
		bCurrentLineDefense = false;
		bCurrentPersonDefense = false;
		
		// Last frame's readiness is kept for two reasons: the press potential fires only on the
		// frame readiness switches on, and the AI may keep pressing at a slightly longer distance
		// once it is already pressing.
		bPrevPressReady = bPressReady;
		bPressReady = false;
		// The tackle-check flag resets only when the player was not press-ready last frame and is
		// not mid-tackle. While pressing continues, the chance-based tackle roll below therefore
		// happens at most once.
		if (bPrevPressReady == false && actFSM != ACT_FSM.TACKLE) {
			bTryCheckTackle = false;
		}
		
		// Attacking players skip all defense logic, but the flags above have already been cleared
		// for them.
		if (bAttacking == true) {
			return;
		}
		
		// The previous mark target is saved so the return-to-base path near the end can restore
		// it; every other path leaves myManMarkPlayer null for this frame.
		var prevMyManMarkPlayer = myManMarkPlayer;
		myManMarkPlayer = null;
		
		// During the tackle animation, a real tackle lands only when the owner is within the
		// contact radius widened by the tackle-range potential: first the flat value is added,
		// then the percentage multiplies. Example: radii summing to 1.0 with +0.2 and a 1.1
		// multiplier give a reach of 1.32.
		if (actFSM == ACT_FSM.TACKLE && bTryInterruptTackle == false && ball.owner != null && !ball.IsShootingBall()) {
			var headToHead = ball.owner.gameObject.transform.localPosition - gameObject.transform.localPosition;
			var sumRadius = ball.playerRadius + ball.ballRadius;
			
			sumRadius = (sumRadius + playerInfo.potential_Value_TACKLE_RANGE_UP) * playerInfo.potential_Percent_TACKLE_RANGE_UP;
			
			if (headToHead.magnitude <= sumRadius) {
				Defense_Tackle();
			}
		}
		
		// While a timed action is still running, or a special-state action is active, the player
		// only ages its hesitation timer.
		if (actFSMTime > MTime.time) {
			UpdateChaseBallOwnerRemainTime();
			return;
		}
		
		if (ssActFSM != SS_ACT_FSM.NONE) {
			UpdateChaseBallOwnerRemainTime();
			return;
		}
		
		// A player that cannot move is forced idle before leaving.
		if (CanMove() == false) {
			SetIdle();
			UpdateChaseBallOwnerRemainTime();
			return;
		}
		
		//@개인AI Start
		
		//럭비부 AI
		var rugbyPlayer = this.GetSpecialPlayer<RugbyPlayer>();
		// Special player types take over in a fixed order. The first two report whether they used
		// up the frame; the angry variants below always use it up, except for goalkeepers.
		if (rugbyPlayer != null && rugbyPlayer.UpdateDefenseAI() == true) {
			return;
		}
		
		//스파르타 AI
		var spartaPlayer = this.GetSpecialPlayer<SpartaPlayer>();
		if (spartaPlayer != null && spartaPlayer.UpdateDefenseAI() == true) {
			return;
		}
		
		//@ 분노한 프랑켄슈타인 AI
		var frankenPlayer = this.GetSpecialPlayer<FrankenPlayer>();
		// The angry variants take the frame without checking a return value, so nothing below runs
		// for them.
		if (frankenPlayer != null && frankenPlayer.IsAngryFranken() == true && myPositionType != PositionType.GOALKEEPER) {
			frankenPlayer.UpdateDefenseAI();
			return;
		}
		
		// 분노한 미이라 AI
		var mummyPlayer = this.GetSpecialPlayer<MummyPlayer>();
		if (mummyPlayer != null && mummyPlayer.IsAngryMummy() == true && myPositionType != PositionType.GOALKEEPER) {
			mummyPlayer.UpdateDefenseAI();
			return;
		}		
		
		
		//@ Gold Box 먹으려는 경우
		if (CheckMoveAttackTeamOilGoldBox()) {
			return;
		}
		
		//@개인 AI End
		
		//관련 감지와 쫒아가는 거리 셋팅		
		
		bool iamGoForward = true;
		
		// During a lobbed pass the player holds back by default. It goes forward only once the
		// ball has travelled a share of the pass length, and that share shrinks as defensive
		// ability grows.
		if (ball.eState == Ball.BallState.LOBBING_PASS) {
			iamGoForward = false;
			
			// For a cross aimed at a header, only the player nearest the header's jump origin goes
			// for the cut.
			if (ball.bCrossPass == true && ball.header != null && GetNearPlayer(ball.headerJumpStartPos - ball.headerJumpStartOffset) == this) {
				Defense_TryCutLobbingPass(ball.headerJumpStartPos - ball.headerJumpStartOffset, false);
				
				InitChaseBallOwnerRemainTime();
				return;
			}
			
			// value is defensive ability scaled by a tuning factor that depends on pass length and
			// on whether the pass is a miss. Accurate short passes contribute only if this player
			// decided to chase them.
			float value = 0;
			if (ball.destDistance < 20f * Ball.oneMeter.v) {
				if (ball.bPassMiss) {
					value = playerInfo.defensive_ability / _fm._101201.v * _fm._101203.v;
				} else {
					// shortPassChase caches one random decision per player: 0 means undecided, 1
					// chase, 2 ignore. This stops accurate short passes from being re-rolled every
					// frame. The chance rises with defensive ability but is capped, and nothing in
					// this method resets it.
					if (shortPassChase == 0) {
						float chaseChance = Mathf.Min(_fm._101243.v, _fm._101241.v + playerInfo.defensive_ability * _fm._101242.v);
						if (Random.Range(0f, 100f) < chaseChance) {
							shortPassChase = 1;
						} else {
							shortPassChase = 2;
						}
					}
					
					if (shortPassChase == 1) {
						value = playerInfo.defensive_ability / _fm._101201.v * _fm._101244.v;
					}
				}
			} else if (ball.destDistance < ball.shortPassLength) {
				value = playerInfo.defensive_ability / _fm._101201.v * _fm._101204.v;
			} else {
				value = playerInfo.defensive_ability / _fm._101201.v * _fm._101205.v;
			}
			
			// value becomes the percentage of the pass the ball must cover before the player
			// moves. Example: a 30-meter pass with value 40 becomes 60, so the player goes forward
			// once the ball is more than 18 meters from its start.
			value = 100f - value;
			
			float blockedDist = Vector3.Distance(ball.gameObject.transform.localPosition, ball.passStartPos);
			if (blockedDist > ball.destDistance * value * 0.01f) {
				iamGoForward = true;
				
				// With an active trapping window the cut targets the trapping point, otherwise the
				// landing spot. In both cases only the player nearest that point acts.
				if (ball.passTrappingTime >= 0 && ball.passTrappingTime > MTime.time) {
					if (GetNearPlayer(ball.passTrappingPos) == this) {
						Defense_TryCutLobbingPass(ball.passTrappingPos, true);
						
						InitChaseBallOwnerRemainTime();
						return;
					}
				} else {
					if (GetNearPlayer(ball.destXZ) == this) {
						Defense_TryCutLobbingPass(ball.destXZ, true);
						
						InitChaseBallOwnerRemainTime();
						return;
					}
				}
			}
		} else
		if (ball.eState == Ball.BallState.PASSING) {
			// Ground passes use the same forward threshold. For a long pass that is not a through
			// pass, value stays 0, so the threshold equals the full pass distance.
			iamGoForward = false;
			
			float value = 0;
			
			if (ball.bThroughPass) {
				value = playerInfo.defensive_ability / _fm._101201.v * _fm._101206.v;
			} else if (ball.destDistance < ball.shortPassLength) {
				if (ball.bPassMiss) {
					value = playerInfo.defensive_ability / _fm._101201.v * _fm._101202.v;
				} else {
					if (shortPassChase == 0) {
						float chaseChance = Mathf.Min(_fm._101243.v, _fm._101241.v + playerInfo.defensive_ability * _fm._101242.v);
						if (Random.Range(0f, 100f) < chaseChance) {
							shortPassChase = 1;
						} else {
							shortPassChase = 2;
						}
					}
					
					if (shortPassChase == 1) {
						value = playerInfo.defensive_ability / _fm._101201.v * _fm._101244.v;
					}
				}
			}
			
			value = 100f - value;
			
			float blockedDist = Vector3.Distance(ball.gameObject.transform.localPosition, ball.passStartPos);
			if (blockedDist > ball.destDistance * value * 0.01f) {
				iamGoForward = true;
				
				// The defender nearest the landing spot runs straight at it this frame, with the
				// step clamped so it does not overshoot the spot.
				if (GetNearPlayer(ball.destXZ) == this) {
					Defense_ChaseBall();
					
					Vector3 toDest = ball.destXZ - gameObject.transform.localPosition;
					float totalMoveDistance = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), toDest.magnitude);
					gameObject.transform.localPosition += toDest.normalized * totalMoveDistance;
					
					InitChaseBallOwnerRemainTime();
					return;
				}
			}
		}
		
		#region 수비 통합 코드
		// GetDefensePlayerCount is handed these arrays and refs to fill in: the back players, the
		// line defenders, the nearest and front-most players, the penalty-area defender and
		// whether all players are in the bound range. Its return value is compared against
		// baseLinePlayer below.
		Player[] backPlayer= new Player[2];
		Player backPlayer3rd = null;
		Player[] lineDefensePlayer = new Player[11];
		Player runToBallPlayer = null;	// 가장 앞에 있는 선수
		Player nearestPlayer = null;	// 볼에 근처에 선수
		Player penaltyAreaDefenser = null;
		bool allPlayersInDefenseBoundRange = false;
		
		var defensePlayerCount = GetDefensePlayerCount(backPlayer, lineDefensePlayer, ref runToBallPlayer, ref allPlayersInDefenseBoundRange, ref nearestPlayer, ref penaltyAreaDefenser, ref backPlayer3rd);
		// baseLinePlayer is how many engaged defenders the team wants: 1 when
		// BallInAttackFieldArea is true, 2 otherwise, and 3 when that side's all-defense option is
		// on.
		var baseLinePlayer = 1;
		
		if (BallInAttackFieldArea()) {
			baseLinePlayer = 1;
		} else {
			baseLinePlayer = 2;
		}
		
		if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1) {
			baseLinePlayer = 3;
		} else if (bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1) {
			baseLinePlayer = 3;
		}
		
		// Despite its name, this flag is true when backPlayer[0], not this player, appears in the
		// line-defense list. It lets backPlayer[1] chase when only one more chaser is needed.
		var iAmLineDefensePlayer = false;
		for (int i = 0;i < 11; i++) {
			if (lineDefensePlayer[i] != null && lineDefensePlayer[i] == backPlayer[0]) {
				iAmLineDefensePlayer = true;
				break;
			}
		}
		
		bLineDefenseHelper = false;
		var doIChase = false;
		// If the ball is not loose, everyone chases when all players are in the bound range.
		// Otherwise the shortfall, baseLinePlayer minus defensePlayerCount, picks the chasers.
		// Example: base 2 with 0 engaged leaves a shortfall of 2, so both back players chase. Base
		// 2 with 1 engaged leaves 1, so backPlayer[0] chases, plus backPlayer[1] if backPlayer[0]
		// is already on the line.
		if (ball.eState != Ball.BallState.LOOSE) {
			if (allPlayersInDefenseBoundRange) {
				doIChase = true;
			} else {
				if (baseLinePlayer - defensePlayerCount == 2 && (backPlayer[0] == this || backPlayer[1] == this)) {
					doIChase = true;
				} else if (baseLinePlayer - defensePlayerCount == 1 && backPlayer[0] == this) {
					doIChase = true;
				} else if (baseLinePlayer - defensePlayerCount == 1 && iAmLineDefensePlayer == true && backPlayer[1] == this) {
					doIChase = true;
				}
			}
		}
		
		// A chase state from last frame drops to idle, so only this frame's decision puts the
		// player back into chasing.
		if (actFSM == ACT_FSM.CHASE_BALL) {
			if (ssActFSM != SS_ACT_FSM.NONE) {
				SetAct(ACT_FSM.SS_MODE_IDLE);
			} else {
				SetAct(ACT_FSM.IDLE);
			}
		}
				
		// iAmBallLiner stays true only if no listed line defender is past the ball on x. For a
		// left-attacking side none may have a greater x; for the other side none may have a
		// smaller x.
		bool iAmBallLiner = true;
		for (int i = 0;i < 11; i++) {
			// 11명이 모두 채워지지 않을 수 있음.
			if (lineDefensePlayer[i] != null) {
				if (lineDefensePlayer[i].bAttackDirectionIsLeft) {
					if (lineDefensePlayer[i].gameObject.transform.localPosition.x > ball.gameObject.transform.localPosition.x) {
						iAmBallLiner = false;
						break;
					}
				}
				if (!lineDefensePlayer[i].bAttackDirectionIsLeft) {
					if (lineDefensePlayer[i].gameObject.transform.localPosition.x < ball.gameObject.transform.localPosition.x) {
						iAmBallLiner = false;
						break;
					}
				}
			}
		}
		
		// inLineDefense is true only when the engaged count is at most baseLinePlayer and every
		// listed line defender has held line defense for more than 3 seconds. The loop treats the
		// first null as the end of the list.
		bool inLineDefense = true;
		if (defensePlayerCount >= (baseLinePlayer+1))
		{
			inLineDefense = false;
		}
		else
		{
			for (int i = 0;i < 11; i++) {
				if (lineDefensePlayer[i] != null) {
					if (lineDefensePlayer[i].bLineDefense == false || lineDefensePlayer[i].bLineDefenseStartTime + 3f > MTime.time) {
						inLineDefense = false;
						break;
					}
				} else {
					break;
				}
			}
		}
		
		bool needDefenseHelp = false;
		// The third back player becomes a helper when the line is settled and someone owns the
		// ball. bLineDefenseHelper stays set only if every other listed defender is already in
		// line defense.
		if (defensePlayerCount > 0 && inLineDefense && ball.owner && backPlayer3rd == this) {
			needDefenseHelp = true;
			bLineDefenseHelper = true;
			for (int i = 0;i < 11; i++) {
				if (lineDefensePlayer[i] != null && lineDefensePlayer[i] != this && lineDefensePlayer[i].bLineDefense == false) {
					bLineDefenseHelper = false;
					break;
				}
				if (lineDefensePlayer[i] == null) {
					break;
				}
			}
		}
		
		// A player chosen by the user's press control always counts as needing help, whatever the
		// control mode.
		if (ZoomCameraController.controllMode == ZoomCameraController.ControllMode.TOUCH_MODE && ZoomCameraController.pressedPressState
			&& ZoomCameraController.pressDefensePlayer == this) {
			needDefenseHelp = true;
		}
		
		if (ZoomCameraController.pressedPressState && ZoomCameraController.pressDefensePlayer == this) {
			needDefenseHelp = true;
		}
		
		// isAiMode covers the auto control mode and every enemy-team player, so manual control can
		// only affect the user's own side.
		bool isAiMode = ZoomCameraController.controllMode == ZoomCameraController.ControllMode.AI_MODE || !bMyTeam;
		bool bBallInDefenseBoundRange = BallInDefenseBoundRange();
		bool bBallInDefenseRange = BallInDefenseRange(1f, 0f);
		if (bLineDefenseHelper && bBallInDefenseBoundRange && bBallInDefenseRange) {
			bLineDefenseHelper = false;
		}
		
		// onDefensiveGK is set only for the press-selected player while certain tutorial property
		// values are active. It forces engagement below and blocks every automatic tackle roll.
		bool onDefensiveGK = false;
		if (ZoomCameraController.pressDefensePlayer == this) {		
			var introProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO);
			var intro2Property = TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2);
			var touchControlProperty = TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL);
			
			if (introProperty == 5 || introProperty == 6) {
				onDefensiveGK = true;
			} else if (intro2Property == 5 || intro2Property == 6) {
				onDefensiveGK = true;
			} else if (touchControlProperty == 53 || touchControlProperty == 63) {
				onDefensiveGK = true;
			}
		}
		
		// The player engages the ball in any of these cases: a chase case with the ball in the
		// relevant ranges; a lone back chaser when nobody else is engaged; the nearest player to a
		// loose ball; a non-chaser who is the ball-side liner; or a forced help or tutorial case.
		// Otherwise the player ages its timer and returns toward base.
		if ((doIChase && bBallInDefenseBoundRange && bBallInDefenseRange && allPlayersInDefenseBoundRange == false
			|| doIChase && bBallInDefenseBoundRange && bLineDefense == false && allPlayersInDefenseBoundRange == true
			|| doIChase && bBallInDefenseBoundRange && bLineDefense == true && allPlayersInDefenseBoundRange == true && BallInDefenseRange(1f, 6f * Ball.oneMeter.v)
			|| doIChase && backPlayer[0] == this && defensePlayerCount == 0
			|| ball.eState == Ball.BallState.LOOSE && nearestPlayer == this && (defensePlayerCount == 0 || allPlayersInDefenseBoundRange == true)
			|| doIChase == false && bBallInDefenseBoundRange && iAmBallLiner && ball.owner && BallInDefenseRange(1f, 0f)
			|| (needDefenseHelp || onDefensiveGK))
			) {
			
			// A goalkeeper holding the ball is never closed down; the defender keeps its base
			// position.
			if (ball.owner != null && ball.owner.myPositionType == PositionType.GOALKEEPER) {
				Defense_MoveToBasePos();
			} else {
				if (ball.owner != null) {
					// The hesitation deadline arms only when it is negative, so it is set once per
					// engagement. The clear timer is refilled every engaged frame so that the
					// deadline survives short breaks.
					InitChaseBallOwnerRemainTime();
					chaseBallOwnerRemainTimeClearTime = _fm._101151.v;
					
					// Until the deadline passes, the defender holds its base position, which gives
					// the attacker a reaction window.
					if (chaseBallOwnerRemainTime >= MTime.time) {
						Defense_MoveToBasePos(); //수비위치로 이동
					} else {
						bool onEssentialHelpTutorial = false;
						// Only the press-selected player on a manually controlled side is flagged
						// here, which exempts it from the automatic tackle roll.
						if (isAiMode == false) {
							if (ZoomCameraController.pressDefensePlayer == this) { //공을 누른 상태의  수비자라면?
								onEssentialHelpTutorial = true;
							}
						}
					
						var toBallOwner = ball.owner.gameObject.transform.localPosition - gameObject.transform.localPosition;
						var ballOwnerDistance = toBallOwner.magnitude;
						var ballSumRadius = ball.playerRadius + ball.ballRadius;
					
						// Outside contact distance the defender approaches and chooses a stance;
						// inside it, it tackles or presses directly.
						if (ballOwnerDistance > ballSumRadius) {
							Defense_ChaseBall();
						
							// dontAdjustDefense picks the movement further down. When true, the
							// defender runs at a predicted spot in front of the owner. When false,
							// it steps along toBallOwner, which the line and person branches
							// replace with a positioning target.
							bool dontAdjustDefense = true;
							if (ball.owner.InEnemyPenaltyArea() && InMyPenaltyArea()) {
								// 아무에게도 공을 주지 못하고 패널티 지역 안으로 들어가는 상황
								dontAdjustDefense = true;
								needDefenseHelp = true;
							}
						
							if (bBallDefense || needDefenseHelp) {
								// 속임수 상대로 파리수비 자세
							
								bool tackleResult = false;
								// The tackle roll requires AI control, no tutorial or forced-GK
								// case, no roll already made while pressing, a beatable owner who
								// is not tackling, and a distance of at most 3 meters.
								if (onEssentialHelpTutorial == false && onDefensiveGK == false && isAiMode && bTryCheckTackle == false && ball.owner.IsUnbeatable() == false
									&& ballOwnerDistance <= 3f * Ball.oneMeter.v && ball.owner.actFSM != ACT_FSM.TACKLE) {
									// 가까운 거리에서 볼터치중일때만 태클시도+ 이미 시도중이면 다시 시도안함.
									bTryCheckTackle = true;
									bCurrentBallDefense = true;							
									if (Random.Range(0f, 100f) < playerInfo.GetTackleRate()) {
										// 태클성공
										tackleResult = true;
										Defense_Tackle_Animation();
									}
								}
							
								// Without a tackle, the AI gets ready to press inside 4 meters,
								// and keeps pressing out to 5 meters if it was already press-ready
								// last frame.
								if (tackleResult == false) {
									// 태클실패 또는 태클시도 안함.
									if (ZoomCameraController.pressedPressState && ZoomCameraController.pressDefensePlayer == this) {
										// 수동모드 또는 관전으로 뭄 선수를 지정해서 뭄은 경우
										bPressReady = true;
									} else if (isAiMode) {
										// 자동모드(기존 명세서)
										if (ballOwnerDistance <= 4f * Ball.oneMeter.v) {
											bPressReady = true;
										} else if (bPrevPressReady && ballOwnerDistance <= 5f * Ball.oneMeter.v) {
											bPressReady = true;
										}
									}
								}
							
								bCurrentBallDefense = true;
							} else if (bLineDefense) {
								
								//수비 라인에 있어도, 조작으로 누른 선수면 일단 눌러야 한다.
								if (ZoomCameraController.pressedPressState && ZoomCameraController.pressDefensePlayer == this) {
									bPressReady = true;
									
									bCurrentBallDefense = true;
								} else {//이후 추가적인 조건 체크
									// The owner's heading is taken as the direction toward the
									// goal it attacks. A positive dot product with the owner-to-me
									// direction means this defender stands ahead of the owner on
									// that heading.
									Vector3 attackGoal = Vector3.zero;
									
									if (bAttackDirectionIsLeft) {
										attackGoal = new Vector3(ball.fieldHalfSizeX.v, 0f, 0f);
									} else {
										attackGoal = new Vector3(-ball.fieldHalfSizeX.v, 0f, 0f);
									}
									
									Vector3 ballOwner = (attackGoal - ball.owner.gameObject.transform.localPosition).normalized;
									Vector3 ballOwnerToMe = gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition;
								
									if (Vector3.Dot(ballOwner, ballOwnerToMe.normalized) > 0) {
										// 나는 세컨라인이고, 공은 없는 상태
										if (penaltyAreaDefenser != null) {
											
											var cfDefenserDirChangeVal = 1f; //좌우 이동 방향을 정하기 위한 변수
												
											if (bAttackDirectionIsLeft && GetFormationDefenseZ() > penaltyAreaDefenser.GetFormationDefenseZ())
												cfDefenserDirChangeVal = -1f;
											else if (!bAttackDirectionIsLeft && GetFormationDefenseZ() < penaltyAreaDefenser.GetFormationDefenseZ())
												cfDefenserDirChangeVal = -1f;																		
												
											// The target is my position projected onto the owner's
											// heading line. With a penalty-area defender present,
											// it shifts 1.5 meters sideways, and comparing
											// formation z decides the side. Example: owner at the
											// origin heading +x and me at (3,0,2) project to
											// (3,0,0), which shifts to (3,0,-1.5) for a direction
											// value of 1.
											ballOwnerToMe = 
												( ball.owner.gameObject.transform.localPosition + ballOwner*Vector3.Dot(ballOwner, 
													ballOwnerToMe) //라인처리 포인트 입장에서 중앙 위치(위치 보정이 필요)
												) //발롱돌이 중심점
												+ 
												Quaternion.Euler(0, 90 * cfDefenserDirChangeVal, 0) * ballOwner * 1.5f * Ball.oneMeter.v  //중앙 + 바라보는 방향 × 90 × 1.5m
												- gameObject.transform.localPosition;

											toBallOwner = ballOwnerToMe;
											ballOwnerDistance = toBallOwner.magnitude;
											dontAdjustDefense = false;
										} else {
											ballOwnerToMe =
												( ball.owner.gameObject.transform.localPosition + ballOwner*Vector3.Dot(ballOwner, 
													ballOwnerToMe) //라인처리 포인트 입장에서 중앙 위치(위치 보정이 필요)
												) //발롱돌이 중심점
												 - 
												 gameObject.transform.localPosition;

											toBallOwner = ballOwnerToMe;
											ballOwnerDistance = toBallOwner.magnitude;
											dontAdjustDefense = false;
										}
									
										bCurrentLineDefense = true;
										// The start time arms only once, so the 3-second check in
										// inLineDefense measures continuous line duty. It resets
										// to -1 at the end of any frame without line defense.
										if (bLineDefenseStartTime < 0) {
											bLineDefenseStartTime = MTime.time;
										}
									} else {
										// 나는 퍼스트라인이고,공은 없는 상태
										bCurrentBallDefense = true;
									}
								}
							} else if (bPersonDefense) {
								// 속임수 상대로 파리수비 자세
							
								bool tackleResult = false;
								if (onEssentialHelpTutorial == false && onDefensiveGK == false && isAiMode && bTryCheckTackle == false && ball.owner.IsUnbeatable() == false
									&& ballOwnerDistance <= 3f * Ball.oneMeter.v && ball.owner.actFSM != ACT_FSM.TACKLE) {
									// 가까운 거리에서 볼터치중일때만 태클시도. 이미 시도중이면 다시 시도안함.
									bTryCheckTackle = true;
									bCurrentBallDefense = true;							
									if (Random.Range(0f, 100f) < playerInfo.GetTackleRate()) {
										// 태클성공
										tackleResult = true;
										Defense_Tackle_Animation();
									}
								}
							
								if (tackleResult == false) {
									// 태클실패 또는 태클시도 안함.
									bool isCloseEnoughMark = false;
									// About once a second an AI marker rolls a 50 percent chance
									// to step up and press even from a distance. The timer
									// restarts at every check, win or lose.
									if (isAiMode && bPersonDefenseStartTime >= 0f && bPersonDefenseStartTime + 1f < MTime.time) {
										// 거리가 좀 멀어도 전진하여 뭄
										bPersonDefenseStartTime = MTime.time;
										
										if (Random.Range(0f, 100f) < 50f) {
											isCloseEnoughMark = true;
										}
									}
								
									if (ZoomCameraController.pressedPressState && ZoomCameraController.pressDefensePlayer == this) {
										// 수동모드 또는 관전으로 뭄 선수를 지정해서 뭄은 경우
										bPressReady = true;
										bCurrentBallDefense = true;
									} else {
										// Person marking presses inside 4 meters, or out to 6
										// meters if already press-ready, which is a wider hold
										// than ball defense's 5 meters.
										if (isAiMode && (isCloseEnoughMark 
											|| ballOwnerDistance <= 4f * Ball.oneMeter.v 
												|| bPrevPressReady && ballOwnerDistance <= 6f * Ball.oneMeter.v)) {
										
											// 자동모드(기존 명세서)
											bPressReady = true;
											bCurrentBallDefense = true;
										} else {
											Vector3 attackGoal = Vector3.zero;
											if (bAttackDirectionIsLeft) {
												attackGoal = new Vector3(ball.fieldHalfSizeX.v, 0f, 0f);
											} else {
												attackGoal = new Vector3(-ball.fieldHalfSizeX.v, 0f, 0f);
											}
											
											Vector3 ballOwnerDir = (attackGoal - ball.owner.gameObject.transform.localPosition).normalized; // 공격점에서 볼 보유자로 향하는 벡터
											Vector3 ballOwnerToMe = gameObject.transform.localPosition - ball.owner.gameObject.transform.localPosition; // 볼 보유자에서 나로 향하는 벡터
										
											// This uses the same ahead-of-owner test as line
											// defense, but the target is a point 5 meters ahead of
											// the owner along its heading. The target shifts 1.5
											// meters sideways when a penalty-area defender exists.
											if (Vector3.Dot(ballOwnerDir, ballOwnerToMe.normalized) > 0) {
												// 나는 세컨라인이고, 공은 없는 상태
												if (penaltyAreaDefenser != null) {
													
													var cfDefenserDirChangeVal = 1f; //기본 수비 방향은 정해져 있으므로...
													if (bAttackDirectionIsLeft && GetFormationDefenseZ() > penaltyAreaDefenser.GetFormationDefenseZ())
														cfDefenserDirChangeVal = -1f;
													else if (!bAttackDirectionIsLeft && GetFormationDefenseZ() < penaltyAreaDefenser.GetFormationDefenseZ())
														cfDefenserDirChangeVal = -1f;
													
													
													// 볼 보유자의 5m 앞 지점 중앙
													ballOwnerToMe = ball.owner.gameObject.transform.localPosition + ballOwnerDir * 5f * Ball.oneMeter.v; //첫번째 라인 방어선 처리 포인트 입장에서 중앙 위치
													
													ballOwnerToMe =								
													( 															
														ballOwnerToMe //첫번째 라인 방어선 처리 포인트 입장에서 중앙 위치(위치 보정이 필요)
													) //발롱돌이 중심점
													+ 
													Quaternion.Euler(0, 90 * cfDefenserDirChangeVal, 0) * ballOwnerDir * 1.5f * Ball.oneMeter.v  //중앙 + 바라보는 방향 × 90 × 1.5m
													- gameObject.transform.localPosition;
													
													toBallOwner = ballOwnerToMe;
													ballOwnerDistance = toBallOwner.magnitude;
													dontAdjustDefense = false;
												} else {
													ballOwnerToMe = ball.owner.gameObject.transform.localPosition + ballOwnerDir * 5f * Ball.oneMeter.v;
													toBallOwner = ballOwnerToMe - gameObject.transform.localPosition;
													ballOwnerDistance = toBallOwner.magnitude;
													//수비 조정 불 필요
													dontAdjustDefense = false;
												}
											
												bCurrentPersonDefense = true;
												if (bPersonDefenseStartTime < 0) {
													bPersonDefenseStartTime = MTime.time;

													}
											} else {
												// 나는 퍼스트라인이고,공은 없는 상태
												bCurrentBallDefense = true;
											}
										}
									}
								}
							}
						
							// minDist starts from press power, capped by a tuning value, then
							// drops by one meter until the current distance exceeds it. The target
							// is then just under minDist ahead, along the blend of the owner's
							// goal direction and facing. Example: at 3 meters with minDist 4, it
							// steps to 3 and then 2, giving a target 1.9 meters ahead. Within 1
							// meter the target is the owner itself.
							if (dontAdjustDefense) {
								Vector3 attackGoal = new Vector3(bAttackDirectionIsLeft ? ball.fieldHalfSizeX.v : -ball.fieldHalfSizeX.v, 0f, 0f);
								Vector3 attackGoalToBallOwner = (attackGoal - ball.owner.transform.localPosition).normalized; // 공 보유자 -> 공격점 방향
								Vector3 ballOwnerLookDir = ball.owner.lastDirection.normalized; // 공보유자의 바라보는 방향
								
								float tempFloat = ballOwnerDistance;
								Vector3 prediction = ball.owner.transform.localPosition;
								float minDist = _fm._101001.v + playerInfo.press_power * _fm._101002.v;
								minDist = Mathf.Min(minDist, _fm._101003.v);
								
								while (true) {
									if (tempFloat <= 1f * Ball.oneMeter.v) {
										prediction = ball.owner.transform.localPosition;
										break;
									} else if (tempFloat > minDist * Ball.oneMeter.v) {
										prediction = ball.owner.transform.localPosition + ((attackGoalToBallOwner + ballOwnerLookDir).normalized * (minDist - 0.1f) * Ball.oneMeter.v);
										break;
									} else {
										minDist -= 1f;
									}
								}
								
								toBallOwner = prediction - gameObject.transform.localPosition;
								toBallOwner.Normalize();
								
								// Here the defender moves a full speed step toward the predicted
								// point, while the other branch clamps the step to the remaining
								// distance.
								var totalMoveDistance = MTime.deltaTime * GetCurrentSpeed();
								gameObject.transform.localPosition += toBallOwner * totalMoveDistance;
							} else {
								toBallOwner.Normalize();
								float totalMoveDistance = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), ballOwnerDistance);
								gameObject.transform.localPosition += toBallOwner * totalMoveDistance;
							}
						} else {
							// In contact, unbeatable owners are left alone. Otherwise the tackle
							// roll skips the distance and once-per-press limits used above, and
							// the defender presses when no tackle happens and the ball is not
							// being shot.
							if (ball.owner.IsUnbeatable() == false) {
								if (onEssentialHelpTutorial == false && onDefensiveGK == false && Random.Range(0f, 100f) < playerInfo.GetTackleRate() && ball.owner.actFSM != ACT_FSM.TACKLE) {
									Defense_Tackle_Animation();
								} else if (!ball.IsShootingBall()) {
									Defense_Press();
								}
							}
						}
					}
				} else {
					// With no owner, the player tries a low-pass cut while a pass is in flight. It
					// then heads for the ball, or for a through pass's landing spot if it is the
					// player nearest that spot.
					if (ball.eState == Ball.BallState.PASSING) {
						TryTryCutLowPass(false);
					}
					
					var ballToMe = ball.gameObject.transform.localPosition - gameObject.transform.localPosition;
					if (actFSM != ACT_FSM.TRY_CUT_PASS && actFSM != ACT_FSM.IDLE_CUT_PASS && ball.bThroughPass == true 
						&& ball.eState == Ball.BallState.PASSING && iamGoForward == true && GetNearPlayer(ball.destXZ) == this) {
						ballToMe = ball.destXZ - gameObject.transform.localPosition;
					}
					
					// Height is ignored, so a lofted ball counts by its ground position.
					ballToMe.y = 0;
					
					var ballDistance = ballToMe.magnitude;
					if (ballDistance > ball.ballRadius + ball.playerRadius && (actFSM != ACT_FSM.TRY_CUT_PASS && actFSM != ACT_FSM.IDLE_CUT_PASS)) {
						if (iamGoForward) {
							ballToMe.Normalize();
							float totalMoveDistance = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), ballDistance);
							gameObject.transform.localPosition += ballToMe * totalMoveDistance;
							
							Defense_ChaseBall();
						} else {
							SetIdle();
						}
					} else if (ballDistance <= ball.ballRadius + ball.playerRadius && !ball.IsShootingBall()) {
						// This resolves a cut attempt already in progress. A lobbed pass is never
						// won here, and only ground passes count toward the cut attempt and
						// success records.
						if (actFSM == ACT_FSM.TRY_CUT_PASS || actFSM == ACT_FSM.IDLE_CUT_PASS) {
							PotentialManager.POTENTIAL_TYPE potential_type = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.CUT_PASS, false, true);
							UpdateStamina_forOnce(EventManager.Type2.LOWPASS_BLOCK_ATTEMP);
							
							if (ball.eState != Ball.BallState.LOBBING_PASS) {
								recordPassCutTryCount[GetRecordIndex()]++;
							}
							
							// A successful cut fires the success event, the potential cut-in and
							// the minimap gauge count before the ball changes owner.
							if (ball.eState != Ball.BallState.LOBBING_PASS && CutPassSuccess()) {
								replayActFSM = Player.ACT_FSM.TRY_CUT_PASS;
								recordPassCutSuccessCount[GetRecordIndex()]++;
								recordDefenseCount[GetRecordIndex()]++;
								
								EventManager.Instance.Event(this, ball.owner, EventManager.EventType.MY_CUT_PASS_SUCCESS);
								
								if (potential_type != PotentialManager.POTENTIAL_TYPE.NONE) {
									PotentialManager.Instance.ShowCutin(this, ball.owner, PotentialManager.POTENTIAL_TYPE.CUT_PASS);
								}
								
								// 잠재력 게이지 차단 성공 카운트
								if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && bMyTeam)
								{
									PotentialGaugeData.Instance.AddCutOffCount();
								}
								
								PlayPotentialNameEffect(0, GameManager.Instance.GetLocalizationSystemTxt(2403), false);
								
								ball.SetOwner(this, 2);
							} else {
								Defense_FailCutPass();
							}
						} else {
							// This handles reaching the ball without a cut state. A ground pass
							// still rolls CutPassSuccess, while a loose ball is simply taken with
							// a different SetOwner argument.
							PotentialManager.POTENTIAL_TYPE potential_type = PotentialManager.POTENTIAL_TYPE.NONE;
							if(ball.eState == Ball.BallState.PASSING)
							{
								potential_type = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.CUT_PASS, false, true);
								UpdateStamina_forOnce(EventManager.Type2.LOWPASS_BLOCK_ATTEMP);
							}
							
							if(ball.eState == Ball.BallState.PASSING)
								recordPassCutTryCount[GetRecordIndex()]++;
							
							bool cutterCheck = CutPassSuccess();	
							
							if (ball.eState == Ball.BallState.PASSING && cutterCheck || ball.eState == Ball.BallState.LOOSE) {
								if (ball.eState == Ball.BallState.PASSING && cutterCheck) {
									replayActFSM = Player.ACT_FSM.TRY_CUT_PASS;
									recordPassCutSuccessCount[GetRecordIndex()]++;
									recordDefenseCount[GetRecordIndex()]++;
									EventManager.Instance.Event(this, ball.owner, EventManager.EventType.MY_CUT_PASS_SUCCESS);

									if (potential_type != PotentialManager.POTENTIAL_TYPE.NONE) {
										PotentialManager.Instance.ShowCutin(this, ball.owner, potential_type);						
									}
									
									// 잠재력 게이지 차단 성공 카운트
									if(GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && bMyTeam)
									{
										PotentialGaugeData.Instance.AddCutOffCount();
									}
									
									PlayPotentialNameEffect(0, GameManager.Instance.GetLocalizationSystemTxt(2403), false);
									
									ball.SetOwner(this, 2);
								} else {
									ball.SetOwner(this, 1);
								}
							} else if (ball.eState == Ball.BallState.PASSING && !cutterCheck) {
								Defense_FailCutPass();
							}
						}
					}
				}
			}
			
		} else {
			// Not engaging: the hesitation timer ages. The player then runs to a through pass's
			// landing spot if it is nearest there, or returns to base and restores its previous
			// mark target.
			UpdateChaseBallOwnerRemainTime();
			if (ball.owner == null && ball.eState == Ball.BallState.PASSING) {
				TryTryCutLowPass(true);
			}
			
			if (actFSM != ACT_FSM.TRY_CUT_PASS && actFSM != ACT_FSM.IDLE_CUT_PASS && ball.bThroughPass == true 
				&& ball.eState == Ball.BallState.PASSING && iamGoForward == true && GetNearPlayer(ball.destXZ) == this) {
				Defense_ChaseBall();
						
				Vector3 toDest = ball.destXZ - gameObject.transform.localPosition;
				float totalMoveDistance = Mathf.Min(MTime.deltaTime * GetCurrentSpeed(), toDest.magnitude);
				gameObject.transform.localPosition += toDest.normalized * totalMoveDistance;

			} else if (actFSM != ACT_FSM.TRY_CUT_PASS && actFSM != ACT_FSM.IDLE_CUT_PASS) {
				myManMarkPlayer = prevMyManMarkPlayer;
				
				Defense_MoveToBasePos(true);
			}
			
			// DefensePlayerProcessNearBall runs on this path whichever movement was chosen above.
			DefensePlayerProcessNearBall();
		}
		#endregion
	
		// The press potential triggers only on the frame press readiness switches from off to on.
		if (bPrevPressReady == false && bPressReady) {
			PotentialManager.POTENTIAL_TYPE potential_type = PotentialManager.Instance.UsePotential(this, ball.owner, PotentialManager.POTENTIAL_TYPE.PRESS, false, true);
			if (potential_type != PotentialManager.POTENTIAL_TYPE.NONE) {
				PotentialManager.Instance.ShowCutin(this, ball.owner, potential_type);
			}
		}
		
		// A start time survives only while its mode was active this frame, so -1 means the mode is
		// not running for the checks above.
		if (bCurrentPersonDefense == false) {
			bPersonDefenseStartTime = -1;
		}
		
		if (bCurrentLineDefense == false) {
			bLineDefenseStartTime = -1;
		}
		
		// The press reaction text shows only for players in the middle half of the field on x,
		// when no potential name effect is showing and a random 1-to-4-second cooldown has passed.
		if(bPressReady && !potentialNameEffectParentObj.activeSelf)
		{
			if(gameObject.transform.localPosition.x > -ball.fieldHalfSizeX.v * 0.5f
				&& gameObject.transform.localPosition.x < ball.fieldHalfSizeX.v * 0.5f
				&& pressReactionTextNextTime < MTime.time)
			{
				pressReactionTextTime = MTime.time;
				pressReactionTextNextTime = (pressReactionTextTime + Random.Range(1f, 4f));
			
				PlayPotentialNameEffect(2, GameManager.Instance.GetLocalizationSystemTxt(2362), false);
			}
		}
	}
	
	/// <summary>
	/// Arms the deadline only when none is pending (a negative value). The wait is a grade bonus
	/// plus a difficulty base plus a random extra, halved under all-defense. Example: grade 3 adds
	/// 0.2, so with a base of 1.0 and a random 0.3 the wait is 1.5 seconds, or 0.75 under
	/// all-defense. Grades outside 0 to 9 and difficulties outside 1 to 5 add 0.
	/// </summary>
	private void InitChaseBallOwnerRemainTime() {
		var _fm = GameManager.Instance.fm;
		
		// 공격 수비 재설계 안 R71 수비 자세(기본) 기본 대기 확률
		if (chaseBallOwnerRemainTime < 0f) {
			var percentBoostValue = 0f;
			switch (playerInfo.tableOriginCardInfo.grade) {
			case 0:
				percentBoostValue = 0.3f;
				break;
			case 1:
			case 2:
				percentBoostValue = 0.25f;
				break;
			case 3:
			case 4:
				percentBoostValue = 0.2f;
				break;
			case 5:
			case 6:
				percentBoostValue = 0.15f;
				break;
			case 7:
			case 8:
				percentBoostValue = 0.1f;
				break;
			case 9:
				percentBoostValue = 0f;
				break;
			}
		
			var baseValue = 0f;
			switch (bMyTeam ? GameManager.Instance.myTeamDefenseDifficulty.v : GameManager.Instance.enemyTeamDefenseDifficulty.v) {
			case 1:
				baseValue = _fm._101101.v;
				break;
			case 2:
				baseValue = _fm._101102.v;
				break;
			case 3:
				baseValue = _fm._101103.v;
				break;
			case 4:
				baseValue = _fm._101104.v;
				break;
			case 5:
				baseValue = _fm._101105.v;
				break;
			}
		
			var waitTime = percentBoostValue + baseValue + Random.Range(0f, _fm._101141.v);

			if (bMyTeam && GameManager.Instance.inGameMyAllDefense == 1) {
				waitTime *= 0.5f;
			} else if (bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1) {
				waitTime *= 0.5f;
			}
			
			chaseBallOwnerRemainTime = MTime.time + waitTime;
		}
		
		// A press-selected player's deadline is set to 0, which is already past, so it chases at
		// once. Because 0 is not negative, later calls will not re-arm it.
		if (ZoomCameraController.pressedPressState && ZoomCameraController.pressDefensePlayer == this) {
			//자동 체크가 풀려있고 선택된 누른 수비선수라면, 거리 체크에 상관없이 즉시 쫒음
			chaseBallOwnerRemainTime = 0f;
		}
	}
	
	/// <summary>
	/// Runs on frames without engagement. While a deadline exists, the clear timer counts down and
	/// the deadline slides forward by the frame time, so the remaining wait does not shrink. When
	/// the clear timer runs out, both reset to -1 and the next engagement rolls a fresh wait.
	/// </summary>
	private void UpdateChaseBallOwnerRemainTime() {
		if (chaseBallOwnerRemainTime >= 0f) {
			chaseBallOwnerRemainTimeClearTime = chaseBallOwnerRemainTimeClearTime - MTime.deltaTime;

			if (chaseBallOwnerRemainTimeClearTime < 0f) {
				chaseBallOwnerRemainTime = -1f;
				chaseBallOwnerRemainTimeClearTime = -1f;
			} else {
				chaseBallOwnerRemainTime += MTime.deltaTime;
			}
		}
	}
}
