/*
 * Runs one match from kickoff to result. StartGame pre-initialises all 22 minimap players and
 * starts either the replay recorder or the multiplayer session. It then runs ShowLuckyBoyCutin,
 * which marks the lucky player either on the team info panel or on the minimap, and finally calls
 * StartFirstHalf; for a multiplayer game that start waits for the network state. At the half-time
 * break, SetHalfTimeBuff picks a random team-wide bonus and ApplyHalfTimeBuff writes it into the
 * player cards. A match ends in one of two ways. EndGame stops play, plays the result sound, and
 * either reports to the multiplayer manager or calls EndGamePlay, which updates the per-mode
 * records and starts WaitGameClosing. GiveupGame records a forfeit and leaves without calling
 * EndGame. All of these share the score fields and the mode flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Security.Cryptography;

public partial class GameManager : MonoBehaviour 
{
	//===============================================================================
	//운 좋은 사람 선정을 건너뛰어야하면 true
	public bool IsSkipLuckyBoy()
	{
		// The result starts false and is only ever set to true. Golden goal games are checked
		// last, so they skip the lucky player whatever the mode or tutorial state.
		bool bIsSkipLuckyBoy = false;
		// In battle mode, only the two battle league tutorial properties matter. The intro checks
		// below apply only to modes that are neither battle mode nor special mode.
		if( gameMode == GameMode.BATTLE_MINIMAP_MODE )
		{
			TutorialManager tuto = TutorialManager.Instance;
			if (tuto.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0) 
			{
				bIsSkipLuckyBoy = true;
			}
			else if (tuto.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
			{
				bIsSkipLuckyBoy = true;
			}
		}
		else if(specialModeGame == false)
		{
			TutorialManager tuto = TutorialManager.Instance;
			if (tuto.GetProperty(Tutorial.Category.INTRO) > 0 || tuto.GetProperty(Tutorial.Category.INTRO2) > 0 || tuto.GetProperty(Tutorial.Category.TOUCH_CONTROL) > 0)
			{
				bIsSkipLuckyBoy = true;
			}
		}

		if(goldenGoalGame == true)
			bIsSkipLuckyBoy = true;

		return bIsSkipLuckyBoy;
	}
	
	//===============================================================================
	// 게임 시작
	public void StartGame()
	{
		// Both teams always hold 11 players, indexes 0 to 10. Every one of them is pre-initialised
		// before recording or the network session begins.
		for(int i = 0; i < 11; i++)
		{
			m_MiniMapPlay.player[i].PreInitStartGame();
			m_MiniMapPlay.enemy[i].PreInitStartGame();
		}

		// Replay 남분 게임 시작
		if(multiModeGame == false)
			gameReplayManager.StartGamePlay();

		// 멀티 게임 시작
		if(multiModeGame == true)
			MultiGameManager.Instance.StartGamePlay();

		// The cut-in runs as a coroutine, so StartGame returns at once. The first half is started
		// later, from the end of ShowLuckyBoyCutin.
		StartCoroutine(ShowLuckyBoyCutin());
	}

	/// <summary>
	/// Stages the lucky player reveal and then starts the first half. When bShowNewLuckyboy is set,
	/// it uses the team info panel (single and battle modes each have their own timing). Otherwise
	/// it places an effect over the minimap player. Every effect created here is held in
	/// luckyBoyMiniMapEffect and destroyed before the coroutine moves on.
	/// </summary>
	IEnumerator ShowLuckyBoyCutin()
	{
		GameObject luckyBoyMiniMapEffect = null;

		if(IsSkipLuckyBoy() == false)
		{
			// Clamping keeps the index inside the 11-slot player arrays. For example, 14 becomes
			// 10 and -3 becomes 0. In a multiplayer game it is then overwritten with -1, which
			// means no lucky player.
			int luckBoyIndex = Mathf.Clamp(myLuckyBoyIndex, 0, 10);

			if(multiModeGame == true)
				luckBoyIndex = -1;

			if(bShowNewLuckyboy)
			{
				if (Instance.gameMode == GameMode.SINGLE_MINIMAP_MODE) 	// 파트 게임
				{
					// The panel has 2.5 seconds to play its opening animation while pre-rendering.
					// It is shown only after that.
					const float openingWaitTime = 2.5f;

					uiManagerComp.CheckCreateTeamInfoPanel();
					uiManagerComp.StartPreRenderTeamInfoPanel();

					// 팀 정보 보여줌
					yield return new WaitForSeconds(openingWaitTime); // opening 애니메이션 재생 시간

					uiManagerComp.EndPreRenderTeamInfoPanel();
					
					uiManagerComp.OpenTeamInfoPanel(false, false, 1);

					if(luckBoyIndex >= 0)
					{
						// Waits for the game-ready announcement, counting at least 5 seconds,
						// minus the 2.5 seconds already spent. A 6.2 s announcement leaves 3.7 s
						// to wait; a 4 s one is raised to 5 s, leaving 2.5 s.
						float announceWaitTime = Mathf.Max(AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.READY_GAME), 5f);        // 채점돌입후 마스코트 선정 준비 시간
						yield return new WaitForSeconds(Mathf.Max(0, announceWaitTime - openingWaitTime));

						// Opening 강제로 끝내고 애니메이션 재생
						uiManagerComp.PlayAnimTeamInfoPanel(2);

						// 마스코트 선정 사운드 재생
						AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY, 0);

						const float waitEffectTime = 0.3f;
						// The card is looked up before the 0.3 s pause, so the pause also lets the
						// selection animation start before the effect is attached.
						GameObject getPlayerCardObj = uiManagerComp.GetTeamInfoCardObj(luckBoyIndex);
						yield return new WaitForSeconds(waitEffectTime);

						if(getPlayerCardObj != null)
						{
							// 팀 정보 보여줌
							yield return new WaitForSeconds(waitEffectTime); // opening 애니메이션 재생 시간

							// The effect is parented to the player's card and pushed -50 on z, so
							// it draws in front of the card. The lucky mark and the jingle are
							// only applied if the prefab was created.
							luckyBoyMiniMapEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_LuckyBoy_EF")) as GameObject;
							if (luckyBoyMiniMapEffect != null)
							{
								luckyBoyMiniMapEffect.transform.parent = getPlayerCardObj.transform;
								luckyBoyMiniMapEffect.transform.localPosition = new Vector3(0, 0, -50);
								luckyBoyMiniMapEffect.transform.localScale = Vector3.one;
								luckyBoyMiniMapEffect.transform.localRotation = Quaternion.identity;
								luckyBoyMiniMapEffect.SetActive(true);
								luckyBoyMiniMapEffect.GetComponent<Animator>().Play("UI_LuckyBoy_EF");

								m_MiniMapPlay.player[luckBoyIndex].SetLuckyBoyMark();

								// 행운의 선수 선정 (징글징글 처럼 짜잔) 사운드 재생
								SoundManager.Instance.PlaySound(1050, 0f);
							}

							// 운좋은 사람 멀티덱 툴팁 노출
							uiManagerComp.ShowTeamInfoLuckyBoyMultideckTooltip(getPlayerCardObj);
						}

						// Holds the effect for the selection announcement, at least 3 seconds,
						// minus one 0.3 s step. A 3.8 s announcement waits 3.5 s. The parent is
						// cleared before Destroy so the card does not keep the object for the rest
						// of the frame.
						float luckyWaitTime = Mathf.Max(AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY), 3f);
						yield return new WaitForSeconds(Mathf.Max(0, luckyWaitTime - waitEffectTime));
						if(luckyBoyMiniMapEffect != null)
						{
							luckyBoyMiniMapEffect.transform.parent = null;
							Destroy(luckyBoyMiniMapEffect);
							luckyBoyMiniMapEffect = null;
						}
					}
					else
					{
						// 팀 정보 보여줌
						yield return new WaitForSeconds(2.5f);

						// With no lucky player, as in a multiplayer game, the panel still plays
						// its animation with fixed 2.5 s holds, so the intro lasts about as long
						// as with a selection.
						uiManagerComp.PlayAnimTeamInfoPanel(2);

						// 팀 정보 보여줌
						yield return new WaitForSeconds(2.5f);
					}

					// Every route through the single-mode panel ends by closing the panel and
					// waiting 0.5 s for it to finish closing.
					uiManagerComp.CloseTeamInfoPanel(3);

					// 팀 정보 닫는 시간,,,, 미리 닫을 수 있다면 좋을텐데 ㅠㅠ
					yield return new WaitForSeconds(0.5f);

					// 2017.03.06 공중부양
					// 스페셜 게임 시작 후 공중부양 + 은퇴 아이템 등장 연출
					if(specialModeGame == true && zoomCameraController != null)
					{
						// 공중부양 + 은퇴 아이템은 공중부양 스킬을 개인기로 가진 OilPlayer 가진 팀만 사용 가능. OilPlayer에서 구매 연출 및 효과
						zoomCameraController.EnableMissionButton(true);
					}

					// 2017.12.20 심판 매수
					// 심판 매수 연출 처리
					for(int i = 0; i < 11 ; i ++)
					{
						// Scans the enemy team's cards for an OilPlayer that is buying the
						// referee. The break after the first match means the bribe effect plays at
						// most once, even if several players qualify.
						OilPlayer oilPlayer = gamePlayEnemyTeamCardList[i].player.GetSpecialPlayer<OilPlayer>();
						if(oilPlayer != null)
						{
							if(oilPlayer.IsBuyingReferee())
							{
								GameObject buyRefereeEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_Specialemode_BribeKickOff_EF")) as GameObject;
								if(buyRefereeEffect != null)
								{
									// The effect is attached to a UI anchor found by its path in
									// the hierarchy. It is shown for 2 seconds and then destroyed,
									// and the coroutine waits that whole time.
									buyRefereeEffect.transform.parent = GameObject.Find("MinimapObjects/UI Root (2D)/Camera/Anchor").transform;
									buyRefereeEffect.transform.localPosition = new Vector3(0, 0, -500);
									buyRefereeEffect.transform.localScale = Vector3.one;
									buyRefereeEffect.transform.localRotation = Quaternion.identity;
									buyRefereeEffect.SetActive(true);
									SoundManager.Instance.PlaySound(1182, 0.0f, 1.0f);
									yield return new WaitForSeconds(2.0f);
									buyRefereeEffect.SetActive(false);
									buyRefereeEffect.transform.parent = null;
									Destroy(buyRefereeEffect);
								}
								break;
							}
						}
					}
				}
				else if (Instance.gameMode == GameMode.BATTLE_MINIMAP_MODE) // 배틀 리그
				{
					// Battle mode uses the same 2.5 s pre-render opening as single mode. After
					// that, it waits for the timeline's announcement rather than for a timed ready
					// announcement.
					const float openingWaitTime = 2.5f;

					uiManagerComp.CheckCreateTeamInfoPanel();
					uiManagerComp.StartPreRenderTeamInfoPanel();

					// 팀 정보 보여줌
					yield return new WaitForSeconds(openingWaitTime); // opening 애니메이션 재생 시간

					uiManagerComp.EndPreRenderTeamInfoPanel();

					uiManagerComp.OpenTeamInfoPanel(false, false, 1);


					// Polls every frame until the announcement flag is cleared. The 2 s wait then
					// starts once the announcement has ended.
					while(TimeLineDock.Instance.bAnnounceOn)
						yield return 0;
					
					yield return new WaitForSeconds(2f);
					uiManagerComp.PlayAnimTeamInfoPanel(2);
					yield return new WaitForSeconds(0.3f);

					// 마스코트 선정 사운드 재생
					AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY, 0);

					const float waitEffectTime = 0.3f;
					// Unlike the single-mode panel, this branch has no luckBoyIndex check. It
					// looks up the card and marks the player directly.
					GameObject getPlayerCardObj = uiManagerComp.GetTeamInfoCardObj(luckBoyIndex);
					if(getPlayerCardObj != null)
					{
						// 팀 정보 보여줌
						yield return new WaitForSeconds(waitEffectTime); // opening 애니메이션 재생 시간

						luckyBoyMiniMapEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_LuckyBoy_EF")) as GameObject;
						if (luckyBoyMiniMapEffect != null)
						{
							luckyBoyMiniMapEffect.transform.parent = getPlayerCardObj.transform;
							// The effect sits at the card's origin with no z offset. The animation
							// state also differs from the single-mode panel.
							luckyBoyMiniMapEffect.transform.localPosition = Vector3.zero;
							luckyBoyMiniMapEffect.transform.localScale = Vector3.one;
							luckyBoyMiniMapEffect.transform.localRotation = Quaternion.identity;

							luckyBoyMiniMapEffect.SetActive(true);
							luckyBoyMiniMapEffect.GetComponent<Animator>().Play("UI_LuckyBoy_Battle_EF");
							m_MiniMapPlay.player[luckBoyIndex].SetLuckyBoyMark();

							// 행운의 선수 선정 (징글징글 처럼 짜잔) 사운드 재생
							SoundManager.Instance.PlaySound(1050, 0f);
						}
					}

					// Same timing rule as the single-mode panel: the selection announcement
					// length, at least 3 s, minus the 0.3 s step.
					float luckyWaitTime = Mathf.Max(AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY), 3f);
					yield return new WaitForSeconds(Mathf.Max(0, luckyWaitTime - waitEffectTime));
					if(luckyBoyMiniMapEffect != null)
					{
						luckyBoyMiniMapEffect.transform.parent = null;
						Destroy(luckyBoyMiniMapEffect);
						luckyBoyMiniMapEffect = null;
					}

					uiManagerComp.CloseTeamInfoPanel(3);

					// 팀 정보 닫는 시간,,,, 미리 닫을 수 있다면 좋을텐데 ㅠㅠ
					yield return new WaitForSeconds(0.5f);
				}
			}
			else
			{
				if (Instance.gameMode == GameMode.SINGLE_MINIMAP_MODE) 	// 파트 게임
				{
					// Without the new panel, single mode flags the lucky event on the zoom camera.
					// It then waits at least 5 s for the ready announcement before revealing the
					// player.
					zoomCameraController.SetLuckyBoyEvent();

					// 게임이 시작되면 먼저 AR Deck을 적용하는 연출 (패널 슬라이드)가 나옴.
					// 3초(?) 동안 켜놓으니(기존 코드는 4.5초) 스킵해야할 때는 스킵해다오
					float announceWaitTime = Mathf.Max(AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.READY_GAME), 5f);        // 채점돌입후 마스코트 선정 준비 시간
					yield return new WaitForSeconds(announceWaitTime);
				}

				// 마스코트 선정 사운드 재생
				AnnounceMentSoundPlayer.Announce(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY, 0);

				// This effect lives beside the ball object under the minimap root, so it shares
				// the minimap's coordinate space with the players.
				luckyBoyMiniMapEffect = Instantiate(Resource.Load<GameObject>("Graphic/Effect/Prefab/LuckyBoyMinimap_EF")) as GameObject;
				if (luckyBoyMiniMapEffect != null)
				{
					luckyBoyMiniMapEffect.transform.parent = m_MiniMapPlay.ball.miniBallObj.transform.parent;
					luckyBoyMiniMapEffect.transform.localScale = Vector3.one;
					luckyBoyMiniMapEffect.transform.localRotation = Quaternion.identity;

					// As in the panel paths, a luckBoyIndex of -1 (multi game) skips the player
					// lookup and the lucky mark.
					if(luckBoyIndex >= 0)
					{
						Player getPlayer = m_MiniMapPlay.player[luckBoyIndex];
						// The effect is moved onto the lucky player's minimap position. In a
						// multiplayer game it stays at the local position it was created with.
						luckyBoyMiniMapEffect.transform.localPosition = getPlayer.GetMiniPlayerObjPos(false);
					
						getPlayer.SetLuckyBoyMark();
					}

					// 행운의 선수 선정 (징글징글 처럼 짜잔) 사운드 재생
					SoundManager.Instance.PlaySound(1050, 0f);
				}

				if(gameMode == GameMode.BATTLE_MINIMAP_MODE)
				{
					// Battle mode plays a zoom cut-in on the lucky player. Single mode instead
					// runs an automatic zoom in and zoom out on the camera, and later waits for
					// that to finish.
					EventManager.Instance.StartZoomCutinAnim(m_MiniMapPlay.player[luckBoyIndex]);
				}
				else if(gameMode == GameMode.SINGLE_MINIMAP_MODE)
				{
					zoomCameraController.SetAutoZoomInZoomOut(0.3f, 2.0f, 0.3f, 3.0f, 2);
				}
				// The goal-in effect gets the lucky index offset by 200. An index of -1, as in a
				// multiplayer game, passes 199.
				GameManager.Instance.m_MiniMapPlay.StartGoalinEffect(0.3f, luckBoyIndex + 200);

				// Battle mode always holds for a fixed 2 s. Single mode holds for the selection
				// announcement length, at least 3 s.
				float waitTime = 2f;
				if(gameMode == GameMode.SINGLE_MINIMAP_MODE)
				{
					waitTime = Mathf.Max(AnnounceMentSoundPlayer.GetMentTime(AnnounceMentSoundPlayer.AnnounceMentType.SELECT_LUCKYBOY), 3f);
				}
				yield return new WaitForSeconds(waitTime);

				if(gameMode == GameMode.SINGLE_MINIMAP_MODE)
				{
					// Single mode waits frame by frame for the auto-zoom to finish. Battle mode
					// ends its cut-in right after the hold instead.
					while (zoomCameraController.IsPlayingAutoZoom())
					{
						yield return 0;
					}
				}
				else
				{
					EventManager.Instance.EndZoomCutinAnim();
				}


				// Battle mode also waits for any timeline announcement to finish before cleaning
				// up, as in its panel branch.
				if(gameMode == GameMode.BATTLE_MINIMAP_MODE)
				{
					while(true)
					{
						//공지사항이 재생중이라면 끝날때까지 기다려준다.
						if(TimeLineDock.Instance.bAnnounceOn == false)
							break;

						yield return null;
					}

				}

				if(luckyBoyMiniMapEffect != null)
				{
					luckyBoyMiniMapEffect.transform.parent = null;
					Destroy(luckyBoyMiniMapEffect);
					luckyBoyMiniMapEffect = null;
				}

				// Clearing the lucky event on the camera pairs with the SetLuckyBoyEvent call made
				// in the single-mode branch.
				if (zoomCameraController != null)
					zoomCameraController.UnSetLuckyBoyEvent();
			}
		}


		// While any intro or touch-control tutorial is active, or an in-game tutorial claims the
		// game, this coroutine does not start the first half.
		if (TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO) <= 0 &&
			TutorialManager.Instance.GetProperty(Tutorial.Category.INTRO2) <= 0 &&
			TutorialManager.Instance.GetProperty(Tutorial.Category.TOUCH_CONTROL) <= 0)
		{
			// A missing TutorialSingleGamePlay instance counts the same as no in-game tutorial, so
			// the half starts.
			if(TutorialSingleGamePlay.Instance == null || TutorialSingleGamePlay.Instance.CheckIngameTutorial() == false)
				StartFirstHalf();
		}
	}
	
	/// <summary>
	/// Only starts the coroutine. Any multiplayer synchronisation happens inside
	/// WaitStartFirstHalf.
	/// </summary>
	public void StartFirstHalf()
	{
		StartCoroutine(WaitStartFirstHalf());
	}
	
	IEnumerator WaitStartFirstHalf()
	{
		// Reports that loading is done before waiting, since the network state is expected to move
		// on to playing after that.
		if(MultiGameManager.IsMultiGame() == true)
			MultiGameManager.Instance.LoadComplete();
		
		bool bCheckMultiGame = false;
		// Polls once per frame while the game is multiplayer. It stops when play begins, and
		// aborts the coroutine if the network state has fallen below LOAD_COMPLETING, for example
		// after a disconnect.
		while(MultiGameManager.IsMultiGame())
		{
			bCheckMultiGame = true;
			// 혹시 나가 멀티게임을 끊었는지 확인해준다.
			if(MultiGameManager.Instance.netState < NetState.LOAD_COMPLETING)
				yield break;
			
			//core data가 모두 set되었으면
			if(MultiGameManager.Instance.IsPlaying())
			{
				break;
			}
			
			yield return 0;
		}
		
		// The loop also ends if the game stops counting as multiplayer. This repeats the network
		// check for that case, so the half does not start after a lost session.
		if( (bCheckMultiGame) && ( MultiGameManager.Instance.netState < NetState.LOAD_COMPLETING ) )
			yield break;
		
		// The minimap simulation starts first. Then pause and chat become available, and the
		// referee event announces the game start.
		m_MiniMapPlay.StartFirstHalf(true);
        uiManagerComp.EnablePauseButton(true);
        uiManagerComp.EnableChattingButton(true);
        EventManager.Instance.Referee(null, null, EventManager.Type2.GAMESTART);
	}

	//===============================================================================
	// 배틀 리그에서 사용할 하프타임 버프 관련
	public void ResetHalfTimeBuff()
	{
		// A type of -1 means no buff. ApplyHalfTimeBuff matches no bonus type for it.
		battleModeHalfTimeBuffType = -1;
		battleModeHalfTimeBuffValue = 0f;
	}

	/// <summary>
	/// Picks the half-time bonus. bForce always grants one; otherwise Random.Range(0, 100) returns
	/// 0 to 99, so values below 70 give a 70% chance. Multiplayer games get no buff and keep their
	/// current values.
	/// </summary>
	public void SetHalfTimeBuff(bool bForce)
	{
		// 멀티게임 로직에서는 하프버프 사용 X (동기화 문제)
		if(MultiGameManager.IsMultiGame() == true)
			return;

		if(bForce || UnityEngine.Random.Range(0, 100) < 70)
		{
			// The integer Random.Range excludes its upper bound, so the type is 0, 1, 2 or 3.
			battleModeHalfTimeBuffType = UnityEngine.Random.Range(0, 4);
		}
		else
		{
			battleModeHalfTimeBuffType = -1;
		}

		// 각 인원마다의 버프 max 값을 10에서 5로 변경 요청
		battleModeHalfTimeBuffValue = 5;
	}

	/// <summary>
	/// Writes the chosen buff into all 11 of my team's cards. It runs only in battle mode or a
	/// golden goal game. A type that matches none of the four bonus types, such as -1, changes
	/// nothing.
	/// </summary>
	public void ApplyHalfTimeBuff()
	{
		if(gameMode != GameMode.BATTLE_MINIMAP_MODE && goldenGoalGame == false) return;

		if(battleModeHalfTimeBuffType == (int)BattleConstValue.BonusType.BONUSTYPE_SPEED)
		{
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo card = gamePlayMyTeamCardList[i];

				// 이속 증가
				card.halfTimeMoveSpeed = 1 + battleModeHalfTimeBuffValue * 0.01f;
				// 퍼센트 보너스 수치 재계산
				card.UpdateBaseAbilities();
			}
		}
		// 패스 버프인 경우 패스 성공률 증가
		else if (battleModeHalfTimeBuffType == (int)BattleConstValue.BonusType.BONUSTYPE_PASS)
		{
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo card = gamePlayMyTeamCardList[i];

				// The pass, pressing and shooting bonuses store the raw value, for example 5, with
				// no conversion.
				card.halfTimePassSuccess = battleModeHalfTimeBuffValue;
			}
		}
		// 압박 버프인 경우 압박 성공률 증가
		else if (battleModeHalfTimeBuffType == (int)BattleConstValue.BonusType.BONUSTYPE_PRESSING)
		{
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo card = gamePlayMyTeamCardList[i];

				card.halfTimePressSuccess = battleModeHalfTimeBuffValue;
			}
		}
		// 슛 버프인 경우 유효슈팅 증가
		else if (battleModeHalfTimeBuffType == (int)BattleConstValue.BonusType.BONUSTYPE_SHOOT)
		{
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo card = gamePlayMyTeamCardList[i];

				card.halfTimeValidShoot = battleModeHalfTimeBuffValue;
			}
		}
	}

	//===============================================================================
	// 승패사운드 재생
	public void CheckVictory()
	{
		// Compares the final scores and plays one of three sounds: one for a win, one for a loss,
		// one for a draw.
		if (myTeamScore.v > enemyTeamScore.v)
		{
			SoundManager.Instance.PlaySound(1040, 0.0f);
		}
		else if (myTeamScore.v < enemyTeamScore.v)
		{
			SoundManager.Instance.PlaySound(1042, 0.0f);
		}
		else
		{
			SoundManager.Instance.PlaySound(1041, 0.0f);
		}

	}

	/// <summary>
	/// Abandons the match. It resets the same play state that EndGame resets, records the forfeit
	/// for the current mode, and leaves through LeaveGamePlay without calling EndGame or
	/// EndGamePlay.
	/// </summary>
	public void GiveupGame()
	{
		// 게임 종료
		gamePlay = false;
		// Unlike EndGame, it also clears the pause flag, since a player can give up from the pause
		// screen.
		pauseGamePlay = false;
		Time.timeScale = 1.0f;
		gameSpeedUp.v = 1.0f;
		useInGameItemCode.v = 0;
		ZoomCameraController.pressDefensePlayer = null; // 잠금 해제
		if (zoomCameraController != null)
			zoomCameraController.EnableMissionButton(false);

		// 포기하는 경우의 처리
		if (gameMode == GameMode.SINGLE_MINIMAP_MODE)
		{
			// In single mode both scores are set to -1 to mark the forfeit. Battle mode keeps the
			// real scores and writes them into its history entry.
			myTeamScore.v = -1;
			enemyTeamScore.v = -1;

			// Each single-mode variant logs the cancel with its own one-letter code. The checks
			// run in order, so the first flag that is set decides the code.
			if(specialModeGame == true)
				FenretoLogManager.Instance.GameCancel('P');
			else if(friendlyModeGame == true)
				FenretoLogManager.Instance.GameCancel('Z');
			else if(cupModeGame == true)
				FenretoLogManager.Instance.GameCancel('C');
			else if(worldcupModeGame == true)
				FenretoLogManager.Instance.GameCancel('W');
			else if(goldenGoalGame == true)
				FenretoLogManager.Instance.GameCancel('D');
			else if(collaboMonsterGame == true)
				FenretoLogManager.Instance.GameCancel('T');
			else if(collaboAnimationGame == true)
				FenretoLogManager.Instance.GameCancel('A');
			else
				FenretoLogManager.Instance.GameCancel('S');
		}
		else if (gameMode == GameMode.BATTLE_MINIMAP_MODE)
		{
			if (superCupModeGame == true)
			{
				FenretoLogManager.Instance.GameCancel('U');

				// Giving up in a super cup resets the streak and counts as a loss. The history
				// entry is added only once the super cup history has been received.
				supercupMyStreak.v = 0;
				supercupMyLoseCount.v = supercupMyLoseCount.v + 1;

				// 2017.07.28 슈퍼컵 상대 전적 서버. 탈주
				if(supercupHistoryReceived)
				{
					// 게임 결과에 대한 히스토리 정보를 만든다.
					GameManager.GameHistoryInfo info = new GameManager.GameHistoryInfo();

					info.enemyProfileImageURL = enemyKakaoProfileImageURL;
					info.gameType = battleGameType.v;
					info.enemyTeamName = enemyTeamName;
					info.myScore = myTeamScore.v;
					info.enemyScore = enemyTeamScore.v;
					info.emblemIndex = enemyTeamEmblemIndex.v;
					info.gameDate = GetDateTimeNow();
					info.giveupResult = true;	// 포기 결과 여부를 넣어준다
					info.offense = true;
					supercupHistoryList.Insert(0, info);
				}
			}
			else
			{
				// 배틀 리그에 대한 히스토리 정보를 만든다.
				myTeamBattleLeagueContinueWinCount.v = 0;
				// Giving up in a battle league counts as a loss: the win streak resets, and the
				// loss streak and game counters go up. Further records depend on the battle type,
				// 0 or 1.
				myTeamBattleLeagueContinueLoseCount.v = myTeamBattleLeagueContinueLoseCount.v + 1;			// 게임을 진 팀의 연승 기록을 초기화
				myTotalBattleLeagueGameCount.v = myTotalBattleLeagueGameCount.v + 1;	// 팀별 배틀리그 게임 횟수 증가
				comeBackInActivityUserAMatchPlayCount.v = comeBackInActivityUserAMatchPlayCount.v + 1;

				if (battleGameType.v == 0)			// 친선 배틀리그
				{
					myFriendBattleLeagueLose = myFriendBattleLeagueLose + 1;
					myFriendBattleLeagueTotalGameCount = myFriendBattleLeagueTotalGameCount + 1;
					UpdateMyInfoInFriendList();
					MissionManager.Instance.GiveupGameFriendBattleLeague();
					FenretoLogManager.Instance.GameCancel('F');
				}
				else if (battleGameType.v == 1)		// 단체 배틀리그
				{
					myGroupBattleLeagueContinueWinCount = 0;
					myGroupBattleLeagueLose = myGroupBattleLeagueLose + 1;
					myGroupBattleLeagueTotalGameCount = myGroupBattleLeagueTotalGameCount + 1;
					UpdateMyInfoInGroupList();
					MissionManager.Instance.GiveupGameGroupBattleLeague();
					FenretoLogManager.Instance.GameCancel('G');
				}

				GameManager.GameHistoryInfo info = new GameManager.GameHistoryInfo();

				info.enemyProfileImageURL = enemyKakaoProfileImageURL;
				info.gameType = battleGameType.v;
				info.enemyTeamName = enemyTeamName;
				info.myScore = myTeamScore.v;
				info.enemyScore = enemyTeamScore.v;
				info.emblemIndex = enemyTeamEmblemIndex.v;
				info.gameDate = GetDateTimeNow();
				info.giveupResult = true;	// 포기 결과 여부를 넣어준다
				info.offense = true;
				// The newest entry goes to the front. If the list had up to 20 entries, a 21st
				// insert drops index 20, keeping at most 20.
				myGameHistoryList.Insert(0, info);
				if (myGameHistoryList.Count > 20) myGameHistoryList.RemoveAt(20);

				// 대전중 상대팀 정보 갱신
				if (battleGameType.v == 1)
				{
					// Finds the opponent by team name and updates only the first match. If no team
					// matches, the list is left unchanged.
					foreach (GameManager.GroupBattleTeamInfo oneTeam in groupBattleTeamInfoList)
					{
						if (oneTeam.teamName == enemyTeamName)
						{
							oneTeam.offenseResult = 3;
							oneTeam.gameCount = oneTeam.gameCount + 1;
							break;
						}
					}
				}
			}
		}

		// 포기하는 경우에는 EndGame을 호출하지 않는다.
		LeaveGamePlay(false);
	}
	
	//===============================================================================
	// 게임 종료
	public void EndGame (bool onlyData = false)
	{			
		// Stops the match. It records the replay's end, then either hands the result to the
		// multiplayer manager or processes it locally. With onlyData set, it stops after the
		// replay step: no result sound, no records.
		SoundManager.Instance.StopAllEffectSound();
		// Turns the stored value into the match length, assuming it holds the start time. For
		// example, a start time of 100 s and an end at 460 s give 360 s.
		gamePlayRealTime.v = Time.realtimeSinceStartup - gamePlayRealTime.v;

		// 게임 종료
		gamePlay = false;
		Time.timeScale = 1.0f;
		gameSpeedUp.v = 1.0f;
		useInGameItemCode.v = 0;
		ZoomCameraController.pressDefensePlayer = null; // 잠금 해제
		if (zoomCameraController != null)
			zoomCameraController.EnableMissionButton(false);
		
		// 리플레이 데이터의 끝
		gameReplayManager.EndGamePlay();

		if(onlyData == true)
			return;

		CheckVictory();

		// A live multiplayer match sends its end info to the network manager instead of calling
		// EndGamePlay here. The set-state and big-match-replay cases are handled as single games.
		if(MultiGameManager.IsMultiGame() == true && MultiGameManager.IsMultiGameSetState() == false && MultiGameManager.IsBigMatchReplay() == false)
		{
			// 멀티 게임의 경우 EndGamePlay를 바로 호출하지 않는다.
			MultiGameManager.Instance.SendEndGameInfo();
			MultiGameManager.Instance.AddEndGame();
		}
		else
		{
			// 싱글 게임의 경우 EndGamePlay를 바로 호출한다.
			EndGamePlay();
		}
	}

	//===============================================================================
	// 게임 종료후 처리
	public void EndGamePlay()
	{
		// 튜토리얼의 경우 게임 결과를 보여주지 않고 다음 단계로 넘어간다.
		if (TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE) > 0 ||
			TutorialManager.Instance.GetProperty(Tutorial.Category.BATTLE_LEAGUE2) > 0)
		{
			// 부스트 아이템 사용 목록 초기화
			for( int i=0; i<4; ++i )
			{
				// The battle league tutorial bypasses records and mission updates. It only clears
				// the 4 boost-item and 2 random-item usage slots, then loads the result scene
				// directly.
				myTeamUseBoostItemInGame[i] = 0;
			}

			// 랜덤 아이템 사용 목록 초기화
			for( int i=0; i<2; ++i )
			{
				myTeamUseRandomItemInGame[i] = 0;
			}

			SetGameScene(GameManager.GameScene.RESULT_GAME);
			SceneManager.Instance.LoadLevel("GameResult");
			return;
		}

		// 친선 경기
		if (gameMode == GameMode.SINGLE_MINIMAP_MODE)
		{
			// Multiplayer results are counted per network battle type, 0, 1 or 2. Any other type
			// updates no counter.
			if (multiModeGame)
			{
				if (myTeamScore.v > enemyTeamScore.v)
				{
					if (MultiGameManager.Instance.netBattleType == 0)
						++myMultiGameRandomWinCount;
					else if (MultiGameManager.Instance.netBattleType == 1)
						++myMultiGameFriendWinCount;
					else if (MultiGameManager.Instance.netBattleType == 2)
						++myMultiGameInviteWinCount;
				}
				else if (myTeamScore.v < enemyTeamScore.v)
				{
					if (MultiGameManager.Instance.netBattleType == 0)
						++myMultiGameRandomLoseCount;
					else if (MultiGameManager.Instance.netBattleType == 1)
						++myMultiGameFriendLoseCount;
					else if (MultiGameManager.Instance.netBattleType == 2)
						++myMultiGameInviteLoseCount;
				}
				else
				{
					if (MultiGameManager.Instance.netBattleType == 0)
						++myMultiGameRandomDrawCount;
					else if (MultiGameManager.Instance.netBattleType == 1)
						++myMultiGameFriendDrawCount;
					else if (MultiGameManager.Instance.netBattleType == 2)
						++myMultiGameInviteDrawCount;
				}
			}
			else if (worldcupModeGame)
			{}
			else if (collaboMonsterGame)
			{}
			else if (collaboAnimationGame)
			{}
			else if (goldenGoalGame)
			{}
			else if (cupModeGame)
			{
				myTotalCupModeGameCount.v = myTotalCupModeGameCount.v + 1;
			}
			else if (friendlyModeGame)
			{
				myTotalFriendshipGameCount.v = myTotalFriendshipGameCount.v + 1;
			}
			else if (specialModeGame == false)	// 싱글 리그
			{
				// A win raises both the season and the chance league win streaks and resets both
				// loss streaks. A loss does the reverse. A draw resets all four.
				if (myTeamScore.v > enemyTeamScore.v)
				{
					myTeamSingleLeagueSeasonContinueWinCount.v = myTeamSingleLeagueSeasonContinueWinCount.v + 1;	// 싱글 리그 연승 기록 증가
					myTeamSingleLeagueSeasonContinueLoseCount.v = 0;	// 싱글 리그 연패 기록 초기화
					myTeamSingleLeagueContinueWinCount.v = myTeamSingleLeagueContinueWinCount.v + 1;	// 찬스 리그 연승 기록 증가
					myTeamSingleLeagueContinueLoseCount.v = 0;	// 찬스 리그 연패 기록 초기화

					// 승리한 팀이 최강의 라이벌팀인 경우
					if (singleLeagueEnemyTeamIndex == MissionManager.Instance.myRivalTeamIndex)
					{
						myTeamSingleLeagueSeasonRivalWinCount.v = myTeamSingleLeagueSeasonRivalWinCount.v + 1;
					}
				}
				else if (myTeamScore.v < enemyTeamScore.v)
				{
					// 싱글 리그 연승 기록 초기화
					myTeamSingleLeagueSeasonContinueWinCount.v = 0;
					// 싱글 리그 연패 기록 증가
					myTeamSingleLeagueSeasonContinueLoseCount.v =  myTeamSingleLeagueSeasonContinueLoseCount.v + 1;
					// 찬스 리그 연승 기록 초기화
					myTeamSingleLeagueContinueWinCount.v = 0;
					// 찬스 리그 연패 기록 증가
					myTeamSingleLeagueContinueLoseCount.v =  myTeamSingleLeagueContinueLoseCount.v + 1;
				}
				else
				{
					myTeamSingleLeagueSeasonContinueWinCount.v = 0;
					myTeamSingleLeagueSeasonContinueLoseCount.v = 0;
					myTeamSingleLeagueContinueWinCount.v = 0;
					myTeamSingleLeagueContinueLoseCount.v = 0;
				}

				myTotalSingleLeagueGameCount.v = myTotalSingleLeagueGameCount.v + 1;	// 찬스리그 게임 횟수 증가
				comeBackInActivityUserAMatchPlayCount.v = comeBackInActivityUserAMatchPlayCount.v + 1;
			}
			else	// 스페셜 리그
			{
				myTotalSpecialLeagueGameCount.v = myTotalSpecialLeagueGameCount.v + 1;	// 스페셜 리그 게임 횟수 증가
			}
		}
		// 대전
		else if (gameMode == GameMode.BATTLE_MINIMAP_MODE)
		{
			if (superCupModeGame == true)
			{
				// The super cup game count is raised before the outcome is checked, so draws count
				// as games too.
				myTotalSupercupGameCount = myTotalSupercupGameCount + 1;	// 컵 리그 게임 횟수 증가

				if (myTeamScore.v > enemyTeamScore.v)
				{
					supercupMyStreak.v = supercupMyStreak.v + 1;
					supercupMyWinCount.v = supercupMyWinCount.v + 1;
				}
				else if (myTeamScore.v < enemyTeamScore.v)
				{
					supercupMyStreak.v = 0;
					supercupMyLoseCount.v = supercupMyLoseCount.v + 1;
				}
				else
				{
					supercupMyStreak.v = 0;
					supercupMyDrawCount.v = supercupMyDrawCount.v + 1;
				}
			}
			else
			{
				if (myTeamScore.v > enemyTeamScore.v)
				{
					myTeamBattleLeagueContinueWinCount.v = myTeamBattleLeagueContinueWinCount.v + 1;
					myTeamBattleLeagueContinueLoseCount.v = 0;
				}
				else if (myTeamScore.v < enemyTeamScore.v)
				{
					// Losses and draws reset the group win streak only for battle type 1. A win
					// leaves that streak unchanged here.
					if (battleGameType.v == 1) myGroupBattleLeagueContinueWinCount = 0;
					myTeamBattleLeagueContinueWinCount.v = 0;
					myTeamBattleLeagueContinueLoseCount.v = myTeamBattleLeagueContinueLoseCount.v + 1;
				}
				else
				{
					if (battleGameType.v == 1) myGroupBattleLeagueContinueWinCount = 0;
					myTeamBattleLeagueContinueWinCount.v = 0;
					myTeamBattleLeagueContinueLoseCount.v = 0;
				}

				myTotalBattleLeagueGameCount.v = myTotalBattleLeagueGameCount.v + 1;	// 팀별 배틀리그 게임 횟수 증가
				comeBackInActivityUserAMatchPlayCount.v = comeBackInActivityUserAMatchPlayCount.v + 1;
			}
		}

		// The closing panel and the move to the result screen run as a coroutine, so EndGamePlay
		// returns before either happens.
		StartCoroutine(WaitGameClosing());
		
	}


	/// <summary>
	/// Shows the closing panel, waits for it to finish, then hands off to the game-over handler for
	/// the mode. When not logged in, it skips the handlers and loads the result scene directly.
	/// </summary>
	IEnumerator WaitGameClosing()
	{
		// Multiplayer games wait one extra second before the closing panel opens.
		if (multiModeGame)
			yield return new WaitForSeconds(1.0f);

		if(goldenGoalGame == false)
		{
			// UI가 있다면 ClosingPanel을 띄우고
			if(uiManagerComp != null)
				uiManagerComp.OpenClosingPanel();
		}

		// 닫히기를 기다린다.
		while(goldenGoalGame == false && uiManagerComp != null && uiManagerComp.IsCompleteClosingPanel() == false)
		{
			// Golden goal games never open the panel, so this wait ends at once for them, and also
			// when there is no UI manager.
			yield return 0;
		}

		// The mode flags are checked in a fixed order, so the first flag that is set decides which
		// game-over handler runs. Mission updates run before the handler for the friendly,
		// special, cup and single league modes.
		if (gameMode == GameMode.SINGLE_MINIMAP_MODE)
		{
			if(NetManager.Instance.bLoginSuccess == true)
			{
				// 기본 친선 경기
				if (multiModeGame)
				{
					StartCoroutine(MultiGameGameOver());
				}
				else if (friendlyModeGame)
				{
					MissionManager.Instance.EndFriendlyGame();
					FriendlyModeGameOver();
				}
				else if(worldcupModeGame)
				{
					WorldcupGameOver();
				}
				else if (collaboMonsterGame)
				{
					CollaboMonsterGameOver();
				}
				else if (collaboAnimationGame)
				{
					CollaboAnimationGameOver();
				}
				else if(goldenGoalGame)
				{
					GoldenGoalGameOver();
				}
				else if (specialModeGame)
				{
					MissionManager.Instance.EndGameSpecialLeague();
					SpecialLeagueGameOver();
				}
				else if (cupModeGame)
				{
					MissionManager.Instance.EndGameCupLeague();
					CupLeagueGameOver();
				}
				else
				{
					MissionManager.Instance.EndGameSingleLeague();
					SingleLeagueGameOver();
				}
			}
			else
			{
				SetGameScene(GameScene.RESULT_GAME);
				SceneManager.Instance.LoadLevel("GameResult");
			}
		}
		// 대전
		else if (gameMode == GameMode.BATTLE_MINIMAP_MODE)
		{
			// Battle mode always calls BattleLeagueGameOver once logged in. Mission updates depend
			// on the battle type, and super cup games get none.
			if(NetManager.Instance.bLoginSuccess == true)
			{
				if (superCupModeGame)
				{
				}
				else if (battleGameType.v == 0)
				{
					MissionManager.Instance.EndGameFriendBattleLeague();
				}
				else if (battleGameType.v == 1)
				{
					MissionManager.Instance.EndGameGroupBattleLeague();
				}

				BattleLeagueGameOver();
			}
			else
			{
				SetGameScene(GameScene.RESULT_GAME);
				SceneManager.Instance.LoadLevel("GameResult");
			}
		}
	}
}
