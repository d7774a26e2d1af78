/*
 * Picks one post-match advice message for the player's own team and shows it, or leaves gameplay
 * at once when no advice applies. OpenPanel reads the first eleven cards of GameManager's play
 * list and their match records. It turns them into team-wide success percentages for defense,
 * passing and breakthrough, a count of position-matched slots, and per-player rates for the worst
 * player that GameResultPanel reports. Each check that passes adds a candidate message, and a
 * separate condition tally can show a condition message instead. The shop and exit buttons both
 * leave through LeaveScene, which waits until the result panel stops waiting on a group-battle
 * result; the shop path first sets a flag on GameManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameResultScoutPanel : MonoBehaviour
{
	/// <summary>
	/// Supplies avPointWorstPlayerIndex for the worst-player checks and
	/// bWaitGroupBattleContinueWinResult for LeaveScene.
	/// </summary>
	public GameResultPanel gameResultPanel;
	public UILabel mainLabel;
	public UIButton shopButton;
	public UIButton exitButton;
	/// <summary>
	/// playerObj and conditonObj are always toggled opposite each other, so only the art for the
	/// kind of message shown is visible.
	/// </summary>
	public GameObject playerObj;
	public GameObject conditonObj;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public void OpenPanel()
	{
		// Candidate messages; each passing check appends one and a single one is drawn at random
		// at the end, so several weak areas are never shown together.
		List<string> messageList = new List<string>();
		// 수비력
		if (GetAverageDefense() <= 30f)
		{
			// Team-wide checks use <=, so a rate of exactly 30 still qualifies; a team with no
			// recorded attempts averages 0 and qualifies as well.
			messageList.Add("선수들의 전체적인 수비력이 낮아 경기 결과가 좋지 못했습니다.\n\n수비가 철벽인 선수들을 보강해보시겠습니까?");
		}
		// 패스능력
		if (GetAveragePass() <= 40f)
		{
			messageList.Add("선수들의 전체적인 패스 능력이 좋지 않아 매끄러운 패스 플레이를 하지 못했습니다.\n\n패스능력이 좋은 선수들을 보강해보시겠습니까?");
		}
		// 돌파력
		if (GetAverageBreakthrough() <= 30f)
		{
			messageList.Add("선수들의 전체적인 돌파력이 낮아 공격적인 경기 운영을 하지 못했습니다.\n\n돌파가 환상적인 선수들을 보강해보시겠습니까?");
		}
		// 포지션 미스매치
		if (GetPerpectMatchPlayerCount() <= 5)
		{
			// Fires when five or fewer of the eleven slots reach a matching rate of at least 1,
			// that is when six or more are below it.
			messageList.Add("일부 주전 선수들의 포지션이 적합하지 않아 원활하게 경기가 진행되지 못했습니다.\n\n포지션에 적합한 선수들을 보강 하시겠습니까?");
		}
		// 제일 못하는 선수 이슈
		if (GameManager.Instance.enemyTeamScore.v - GameManager.Instance.myTeamScore.v >= 3 && gameResultPanel.avPointWorstPlayerIndex == 0)
		{
			// 골키퍼
			messageList.Add("전체적인 선수 움직임도 좋지 않았지만 특히 골키퍼 선방능력이 좋지 못해 많은 골을 허용했습니다.\n\n빈틈없는 골키퍼로 보강해보는 것을 어떨까요?");
		}
		// Worst-player checks use avPointWorstPlayerIndex directly as a card index; the check
		// above needs a loss by three or more with that index at 0, this one a scoreless match
		// with an ATTACK worst player.
		if (GameManager.Instance.myTeamScore.v == 0 &&
		           GameManager.Instance.gamePlayMyTeamCardList[gameResultPanel.avPointWorstPlayerIndex].player.myPositionType ==
		           Player.PositionType.ATTACK)
		{
			// 공격수
			messageList.Add("공격수들이 무기력하고 골 결정력 좋지 못해 득점을 하지 못하고 패배 했습니다.\n\n활기찬 공격수들로 보강해보는 것은 어떨까요?");
		}
		// Per-player checks use strict <, and the per-player rates return 0 when the player made
		// no attempts, so a DEFENSE worst player with no recorded defensive actions always
		// qualifies.
		if(GameManager.Instance.gamePlayMyTeamCardList[gameResultPanel.avPointWorstPlayerIndex].player.myPositionType == Player.PositionType.DEFENSE &&
		         GetPlayerAverageDefense(gameResultPanel.avPointWorstPlayerIndex) < 30f)
		{
			// 수비수
			messageList.Add("수비조직력이 불안하고, 특정 수비수의 잦은 실책으로 인해 실점을 많이 허용 했습니다.\n\n끈질긴 수비수들로 보강해보는 것은 어떨까요?");
		}
		if(GameManager.Instance.gamePlayMyTeamCardList[gameResultPanel.avPointWorstPlayerIndex].player.myPositionType == Player.PositionType.MIDDLE &&
		         GetPlayerAveragePass(gameResultPanel.avPointWorstPlayerIndex) < 50f)
		{
			// 미드필더
			messageList.Add("미드필더의 압박이 느슨하고, 패스가 원활하지 않아서 중원싸움에서 밀렸습니다.\n\n스마트한 미드필더로 보강해보는 것은 어떨까요?");
		}
		
		// 컨디션
		bool hasConditionProblem = false;
		// Counts starters whose condition is at or above the good enum value; six or more of the
		// eleven set hasConditionProblem.
		int bestOrGoodPlayerCount = 0;
		for(int i = 0; i < 11; i++)
		{
			if(GameManager.Instance.gamePlayMyTeamCardList[i].condition >= (int)PlayerCard.Condition.good)
			{
				bestOrGoodPlayerCount++;
			}
		}
		if (bestOrGoodPlayerCount >= 6)
		{
			hasConditionProblem = true;
		}
		
		// With both kinds of result, Random.Range(0, 100) yields 0 to 99, so values below 60 show
		// the advice message 60% of the time and the condition message the other 40%.
		if (messageList.Count > 0 && hasConditionProblem)
		{
			if (UnityEngine.Random.Range(0, 100) < 60)
			{
				// The int overload of Random.Range excludes its upper bound, so every index from 0
				// to Count-1 is equally likely.
				mainLabel.text = messageList[UnityEngine.Random.Range(0, messageList.Count)];
				playerObj.SetActive(true);
				conditonObj.SetActive(false);
			}
			else
			{
				mainLabel.text = "일부 주전 선수들의 컨디션이 좋지 않기 때문에 경기가 잘 풀리지 못한 것 같습니다.\n\n선수들의 컨디션을 회복 시키는 게 어떨까요?";
				playerObj.SetActive(false);
				conditonObj.SetActive(true);
			}
		}
		else if (messageList.Count > 0)
		{
			mainLabel.text = messageList[UnityEngine.Random.Range(0, messageList.Count)];
			playerObj.SetActive(true);
			conditonObj.SetActive(false);
		}
		else if (hasConditionProblem)
		{
			mainLabel.text = "일부 주전 선수들의 컨디션이 좋지 않기 때문에 경기가 잘 풀리지 못한 것 같습니다.\n\n선수들의 컨디션을 회복 시키는 게 어떨까요?";
			playerObj.SetActive(false);
			conditonObj.SetActive(true);
		}
		else
		{
			// 모든 경우에 해당되지 않는 경우
			GameManager.Instance.LeaveGamePlay(false);
			// Returns before the panel is activated, so nothing is shown;
			// GameResultSpecialResultPanel hides itself after calling OpenPanel, and this call
			// still ends gameplay.
			return;
		}


		// The panel becomes visible only after the label and art have been set.
		this.gameObject.SetActive(true);
	}
	
	/******************************************************************************
	 * 평균 수비력을 퍼센테이지로 반환
	 ******************************************************************************/
	float GetAverageDefense()
	{
		// Averages per-player success ratios rather than pooling counts: players with no attempts
		// add 0 and are left out of the divisor. Example: ratios 3/4 and 1/2 with nine players
		// idle give (0.75 + 0.5) * 100 / 2 = 62.5.
		float recordDefenseSum = 0f;
		int validValueCount = 0;
		
		Player player;
		for (int i = 0; i < 11; i++)
		{
			player = GameManager.Instance.gamePlayMyTeamCardList[i].player;
			
			int value = 0;
			int maxValue = 0;
			
			if (player.myPositionType == Player.PositionType.GOALKEEPER)
			{
				// Goalkeepers are scored on saves only; both entries of each record array are
				// summed.
				value = player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1];
				maxValue = player.recordSavingTryCount[0] + player.recordSavingTryCount[1];
				
			}
			else
			{
				// Outfield players pool successes and attempts across press, tackle, compete and
				// pass-cut, so one ratio per player covers all four.
				value = player.recordPressSuccessCount[0] + player.recordPressSuccessCount[1] +
				        player.recordTackleSuccessCount[0] + player.recordTackleSuccessCount[1] +
				        player.recordCompeteSuccessCount[0] + player.recordCompeteSuccessCount[1] +
				        player.recordPassCutSuccessCount[0] + player.recordPassCutSuccessCount[1];
				
				maxValue = player.recordPressTryCount[0] + player.recordPressTryCount[1] +
				           player.recordTackleTryCount[0] + player.recordTackleTryCount[1] +
				           player.recordCompeteTryCount[0] + player.recordCompeteTryCount[1] +
				           player.recordPassCutTryCount[0] + player.recordPassCutTryCount[1];
			}
			
			float score = 0f;
			if (maxValue > 0)
			{
				score = (float)value / (float)maxValue;
				validValueCount++;
			}
			
			recordDefenseSum += score;
		}


		if (validValueCount > 0)
		{
			// Multiplying by 100 turns the mean ratio into a percentage from 0 to 100, the scale
			// OpenPanel's thresholds use.
			return recordDefenseSum * 100 / (float)validValueCount;	
		}
		else
		{
			return 0f;
		}
		
	}
	
	float GetPlayerAverageDefense(int index)
	{
		// Clamping keeps the index within the eleven starter slots, 0 to 10.
		index = Mathf.Clamp(index, 0, 10);
		
		float recordDefenseSum = 0f;
		int validValueCount = 0;
		
		Player player = GameManager.Instance.gamePlayMyTeamCardList[index].player;
		
		int value = 0;
		int maxValue = 0;
		
		if (player.myPositionType == Player.PositionType.GOALKEEPER)
		{
			value = player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1];
			maxValue = player.recordSavingTryCount[0] + player.recordSavingTryCount[1];
				
		}
		else
		{
			value = player.recordPressSuccessCount[0] + player.recordPressSuccessCount[1] +
			        player.recordTackleSuccessCount[0] + player.recordTackleSuccessCount[1] +
			        player.recordCompeteSuccessCount[0] + player.recordCompeteSuccessCount[1] +
			        player.recordPassCutSuccessCount[0] + player.recordPassCutSuccessCount[1];
				
			maxValue = player.recordPressTryCount[0] + player.recordPressTryCount[1] +
			           player.recordTackleTryCount[0] + player.recordTackleTryCount[1] +
			           player.recordCompeteTryCount[0] + player.recordCompeteTryCount[1] +
			           player.recordPassCutTryCount[0] + player.recordPassCutTryCount[1];
		}
		
		if (maxValue > 0)
		{
			// Returns this one player's success percentage directly; 3 successes from 12 attempts
			// give 25.
			return value * 100f / (float)maxValue;	
		}
		else
		{
			return 0f;
		}
		
	}
	
	/******************************************************************************
	 * 평균 패스 능력을 퍼센테이지로 반환
	 ******************************************************************************/
	float GetAveragePass()
	{
		// Same averaging as GetAverageDefense, pooling long, short, through and cross passes for
		// every position, goalkeeper included.
		float recordPassSum = 0f;
		int validValueCount = 0;
		
		Player player;
		for (int i = 0; i < 11; i++)
		{
			player = GameManager.Instance.gamePlayMyTeamCardList[i].player;
			
			int value = 0;
			int maxValue = 0;
			
			value =
				player.recordLongPassSuccessCount[0] + player.recordLongPassSuccessCount[1] +
				player.recordShortPassSuccessCount[0] + player.recordShortPassSuccessCount[1] +
				player.recordThroughPassSuccessCount[0] + player.recordThroughPassSuccessCount[1] +
				player.recordCrossPassSuccessCount[0] + player.recordCrossPassSuccessCount[1];
				
			maxValue = 
				player.recordLongPassTryCount[0] + player.recordLongPassTryCount[1] +
				player.recordShortPassTryCount[0] + player.recordShortPassTryCount[1] +
				player.recordThroughPassTryCount[0] + player.recordThroughPassTryCount[1] +
				player.recordCrossPassTryCount[0] + player.recordCrossPassTryCount[1];
			
			
			float score = 0f;
			if (maxValue > 0)
			{
				score = (float)value / (float)maxValue;
				validValueCount++;
			}
			
			recordPassSum += score;
		}


		if (validValueCount > 0)
		{
			return recordPassSum * 100 / (float)validValueCount;	
		}
		else
		{
			return 0f;
		}
		
	}
	
	float GetPlayerAveragePass(int index)
	{
		// Clamp and ratio work as in GetPlayerAverageDefense; the result feeds the midfielder
		// check with its threshold of 50.
		index = Mathf.Clamp(index, 0, 10);
		
		float recordPassSum = 0f;
		int validValueCount = 0;
		
		Player player = GameManager.Instance.gamePlayMyTeamCardList[index].player;
		
		int value = 0;
		int maxValue = 0;
			
		value =
			player.recordLongPassSuccessCount[0] + player.recordLongPassSuccessCount[1] +
			player.recordShortPassSuccessCount[0] + player.recordShortPassSuccessCount[1] +
			player.recordThroughPassSuccessCount[0] + player.recordThroughPassSuccessCount[1] +
			player.recordCrossPassSuccessCount[0] + player.recordCrossPassSuccessCount[1];
				
		maxValue = 
			player.recordLongPassTryCount[0] + player.recordLongPassTryCount[1] +
			player.recordShortPassTryCount[0] + player.recordShortPassTryCount[1] +
			player.recordThroughPassTryCount[0] + player.recordThroughPassTryCount[1] +
			player.recordCrossPassTryCount[0] + player.recordCrossPassTryCount[1];
		

		
		if (maxValue > 0)
		{
			return value * 100f / (float)maxValue;	
		}
		else
		{
			return 0f;
		}
	}
	
	/******************************************************************************
	 * 평균 돌파율을 퍼센테이지로 반환
	 ******************************************************************************/
	float GetAverageBreakthrough()
	{
		float recordBreakthroughSum = 0f;
		int validValueCount = 0;
		
		Player player;
		for (int i = 0; i < 11; i++)
		{
			player = GameManager.Instance.gamePlayMyTeamCardList[i].player;
			
			int value = 0;
			int maxValue = 0;
			
			// Goalkeepers are skipped entirely, so they neither add a ratio nor count in the
			// divisor.
			if (player.myPositionType == Player.PositionType.GOALKEEPER)
			{
				continue;
			}
			
			// Breakthrough pools the press and tackle break-through records, both entries of each.
			value = player.recordPressBreakThroughSuccessCount[0] + player.recordPressBreakThroughSuccessCount[1] +
			        player.recordTackleBreakThroughSuccessCount[0] + player.recordTackleBreakThroughSuccessCount[1];
				
			maxValue = player.recordPressBreakThroughTryCount[0] + player.recordPressBreakThroughTryCount[1] +
			           player.recordTackleBreakThroughTryCount[0] + player.recordTackleBreakThroughTryCount[1];
			
			float score = 0f;
			if (maxValue > 0)
			{
				score = (float)value / (float)maxValue;
				validValueCount++;
			}
			
			recordBreakthroughSum += score;
		}


		if (validValueCount > 0)
		{
			return recordBreakthroughSum * 100 / (float)validValueCount;	
		}
		else
		{
			return 0f;
		}
		
	}
	
	/******************************************************************************
	 * 포지션 매칭 수
	 ******************************************************************************/
	int GetPerpectMatchPlayerCount()
	{
		int perpectMatchCount = 0;
		
		Player player;
		for (int i = 0; i < 11; i++)
		{
			player = GameManager.Instance.gamePlayMyTeamCardList[i].player;
			
			// A slot counts when GameManager rates the card's table index in slot i under the
			// current formation at 1 or more.
			if (GameManager.Instance.GetPlayerPositionMatchingRate(
				    player.playerInfo.tableOriginCardInfo.index, i,GameManager.Instance.myTeamFormation.v) >=1 )
			{
				perpectMatchCount++;
			}
			
			
		}
		
		return perpectMatchCount;
	}
	
	void ClickShopButton()
	{
		// Both buttons are disabled first so a second click cannot start another LeaveScene
		// coroutine.
		shopButton.isEnabled = false;
		exitButton.isEnabled = false;
		
		// The flag is set before LeaveScene runs, so it is already in place when LeaveGamePlay is
		// called.
		GameManager.Instance.goShopAfterGameEnd = true;
		
		StartCoroutine(LeaveScene());
	}

	void ClickExitButton()
	{
		shopButton.isEnabled = false;
		exitButton.isEnabled = false;
		
		StartCoroutine(LeaveScene());
	}
	
	IEnumerator LeaveScene()
	{
		// yield return 0 waits one frame per poll; gameplay is left only once the result panel
		// stops waiting.
		while(gameResultPanel.bWaitGroupBattleContinueWinResult)
		{
			yield return 0;
		}
		GameManager.Instance.LeaveGamePlay(false);
	}

}
