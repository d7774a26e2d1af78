/*
 * Issues web requests for special mode, player loans, mask combining, logout, invite points and
 * golden-goal matches, and applies each reply to GameManager and MissionManager state. Each
 * request method stores the caller's delegate in callbackFuncs at its CallBackType index and sends
 * the packet with a matching result handler. Each handler parses the reply through CheckResult and
 * calls ProcessCallBack for the same type: true with 1 (or 0 for an empty loan card), false with
 * -1 for an unparsed reply, or false with -100 for a Fail result. Because each type has a single
 * delegate slot, a second request sent before the first reply replaces the first caller's
 * delegate.
 */
using UnityEngine;
using System.Collections.Generic;

using ChaGuPacketLib;
using PacketLib;
using ChaGuPacketLib.PktStruct;

public partial class NetManager : MonoBehaviour
{
	public void SpecialModeInfoRequest(CallBackFunc del)
	{
		// Once a successful reply has set bSpecialModeInfoReceived, the request returns before
		// storing del, so that caller receives no callback.
		if (GameManager.Instance.bSpecialModeInfoReceived)
		{
			return;
		}

		callbackFuncs[(int)CallBackType.SPECIAL_MODE_INFO] = del;

		WebReqSpecialModeInfo req = new WebReqSpecialModeInfo();
		SendMessageToServer(req, SpecialModeInfoResult, (int)CallBackType.SPECIAL_MODE_INFO);
	}

	public void SpecialModeInfoResult(string resString)
	{
		WebResSpecialModeInfo webRes = CheckResult<WebResSpecialModeInfo>("SpecialModeInfoResult", resString, (int)CallBackType.SPECIAL_MODE_INFO);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.SPECIAL_MODE_INFO, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// The mask material and mask lists are appended to without clearing, unlike the buff
			// stages and the stage clear map below.
			GameManager.Instance.m_cMaskMaterialList.AddRange(webRes.m_cMaskMaterialList);
			GameManager.Instance.m_cMaskList.AddRange(webRes.m_cMaskList);
			GameManager.Instance.m_cBuffStageInfo.Clear();
			GameManager.Instance.m_cBuffStageInfo.AddRange(webRes.m_cBuffStageInfo);
			// Records when the buff stage info arrived, using GameManager's clock.
			GameManager.Instance.gotBuffTime = GameManager.Instance.GetDateTimeNow();
            // Stars are recounted from zero. Each normal or hidden stage adds one star per clear
            // flag equal to 1, so flags 1, 0, 1 add 2, and a stage adds at most 3.
            GameManager.Instance.specialStageTotalStar.v = 0;
			GameManager.Instance.m_specialStageClearInfoMap.Clear();
			for (int i = 0; i < webRes.m_cNormalStageClearInfoList.Count; i++)
			{
				// Normal and hidden stages share one map keyed by stage index.
				GameManager.Instance.m_specialStageClearInfoMap.Add(webRes.m_cNormalStageClearInfoList[i].m_nStageIdx, webRes.m_cNormalStageClearInfoList[i]);
                if (webRes.m_cNormalStageClearInfoList[i].m_nClear_1 == 1) GameManager.Instance.specialStageTotalStar.v++;
                if (webRes.m_cNormalStageClearInfoList[i].m_nClear_2 == 1) GameManager.Instance.specialStageTotalStar.v++;
                if (webRes.m_cNormalStageClearInfoList[i].m_nClear_3 == 1) GameManager.Instance.specialStageTotalStar.v++;
			}
			for (int i = 0; i < webRes.m_cHiddenStageClearInfoList.Count; i++)
			{
				GameManager.Instance.m_specialStageClearInfoMap.Add(webRes.m_cHiddenStageClearInfoList[i].m_nStageIdx, webRes.m_cHiddenStageClearInfoList[i]);
                if (webRes.m_cHiddenStageClearInfoList[i].m_nClear_1 == 1) GameManager.Instance.specialStageTotalStar.v++;
                if (webRes.m_cHiddenStageClearInfoList[i].m_nClear_2 == 1) GameManager.Instance.specialStageTotalStar.v++;
                if (webRes.m_cHiddenStageClearInfoList[i].m_nClear_3 == 1) GameManager.Instance.specialStageTotalStar.v++;
			}
			// Obstacle stages go to their own map and add no stars.
			for (int i = 0; i < webRes.m_cObstacleStageClearInfoList.Count; i++)
			{
				GameManager.Instance.m_specialStageObstacleClearInfoMap.Add(webRes.m_cObstacleStageClearInfoList[i].m_nStageIdx, webRes.m_cObstacleStageClearInfoList[i]);
			}

			// This is set only on this success path, which makes later SpecialModeInfoRequest
			// calls return early.
			GameManager.Instance.bSpecialModeInfoReceived = true;

			// 마스크 정보
			GameManager.Instance.MaskMaterialCount_forMaskBag.AddRange(webRes.m_cMaskMaterialList);
			// Only masks whose code GetItemMaskCard resolves get a bag entry. Each entry is a
			// fresh MASK_ITEM carrying just the code and remain count.
			foreach(MASK_ITEM maskItem in webRes.m_cMaskList)
			{
				GameManager.ItemMaskCard itemMaskCard = GameManager.Instance.GetItemMaskCard(maskItem.m_nCode);
				if (itemMaskCard != null)
				{
					MASK_ITEM temp = new MASK_ITEM();
					temp.m_nCode = maskItem.m_nCode;
					temp.m_nRemainCount = maskItem.m_nRemainCount;
					GameManager.Instance.MaskCount_forMaskBag.Add(temp);
				}
			}

			// The remain count for the equipped deck mask defaults to 1 when its code is not in
			// the mask list. Otherwise the first matching entry's count is used; for example, a
			// stored count of 4 gives SetMaskDeck 4.
			int remainCount = 1;
			for (int i = 0; i < GameManager.Instance.m_cMaskList.Count; i++)
			{
				if (GameManager.Instance.m_cMaskList[i].m_nCode == GameManager.Instance.myMaskDeckCode.v)
				{
					remainCount = GameManager.Instance.m_cMaskList[i].m_nRemainCount;
					break;
				}
			}
			// 세팅된 데크 정보에 따른 읽기
			GameManager.Instance.SetMaskDeck(GameManager.Instance.myMaskDeckCode.v, remainCount); // 로컬 변수 초기화

			// 스페셜리그 스테이지
			FenretoLogManager.Instance.UserAchieveInfoSpecialLeagueStage();

			ProcessCallBack(CallBackType.SPECIAL_MODE_INFO, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.SPECIAL_MODE_INFO, false, -100);
		}
	}

	public void LoanPlayerInfoRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.LOAN_PLAYER_DETAIL_INFO] = del;

		WebReqRentRepresentPlayer req = new WebReqRentRepresentPlayer();
		// The chosen substitute index is converted by TeamManagingMain.GetPlayerServerSlotIndex
		// before sending. The friend's public ID and player unique ID come from the special mode
		// selection.
		req.m_Content.m_nSlot = TeamManagingMain.GetPlayerServerSlotIndex(GameManager.Instance.specialModeSelected_SubstituteIndex);
		req.m_Content.m_sPubID = GameManager.Instance.specialModeSelected_LoanFriend_PID;
		req.m_Content.m_nPlayerUniqueID = GameManager.Instance.specialModeSelected_LoanPlayer_UID.v;

		SendMessageToServer(req, LoanPlayerInfoResult, (int)CallBackType.LOAN_PLAYER_DETAIL_INFO);
	}

    public void LoanPlayerInfoTempRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LOAN_PLAYER_DETAIL_INFO] = del;

        // This request sends the loan-info index directly with an empty public ID and zero player
        // ID. It shares LoanPlayerInfoResult and the callback slot with LoanPlayerInfoRequest.
        WebReqRentRepresentPlayer req = new WebReqRentRepresentPlayer();
        req.m_Content.m_nSlot = GameManager.Instance.specialModeLoanPlayerInfo.index; // CloneUser, 빌려줌 -1, 테스트 유저 0
        req.m_Content.m_sPubID = string.Empty;
        req.m_Content.m_nPlayerUniqueID = 0;

        SendMessageToServer(req, LoanPlayerInfoResult, (int)CallBackType.LOAN_PLAYER_DETAIL_INFO);
    }

	public void LoanPlayerInfoResult(string resString)
	{
		WebResRentRepresentPlayer webRes = CheckResult<WebResRentRepresentPlayer>("LoanPlayerInfoResult", resString, (int)CallBackType.LOAN_PLAYER_DETAIL_INFO);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.LOAN_PLAYER_DETAIL_INFO, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			GameManager.Instance.specialModeLoanPlayerCard = webRes.m_tPlayerCard;
			// Each ability is the sum of the base add-ability and the plus-ability's add-ability,
			// cast to byte. For example, 12 and 5 give 17.
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nCatch = (byte)(webRes.m_tAddAbility.m_nCatch + webRes.m_tPlusAbility.m_tAddAbility.m_nCatch);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nDefense = (byte)(webRes.m_tAddAbility.m_nDefense + webRes.m_tPlusAbility.m_tAddAbility.m_nDefense);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nDribble = (byte)(webRes.m_tAddAbility.m_nDribble + webRes.m_tPlusAbility.m_tAddAbility.m_nDribble);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nPass = (byte)(webRes.m_tAddAbility.m_nPass + webRes.m_tPlusAbility.m_tAddAbility.m_nPass);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nShoot = (byte)(webRes.m_tAddAbility.m_nShoot + webRes.m_tPlusAbility.m_tAddAbility.m_nShoot);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nSpeed = (byte)(webRes.m_tAddAbility.m_nSpeed + webRes.m_tPlusAbility.m_tAddAbility.m_nSpeed);
			GameManager.Instance.specialModeLoanPlayerAbilities.m_nStrength = (byte)(webRes.m_tAddAbility.m_nStrength + webRes.m_tPlusAbility.m_tAddAbility.m_nStrength);
			// bLoanSuccess is set on every success reply, including one that carries an empty
			// card.
			GameManager.Instance.bLoanSuccess = true;

			// A nonzero unique ID reports value 1. A zero one still reports success, but with
			// value 0, so the caller can tell that no player card came back.
			if (webRes.m_tPlayerCard.m_tBaseCard.m_nUniqueID != 0)
			{
				ProcessCallBack(CallBackType.LOAN_PLAYER_DETAIL_INFO, true, 1);
			}
			else if (webRes.m_tPlayerCard.m_tBaseCard.m_nUniqueID == 0)
			{
				ProcessCallBack(CallBackType.LOAN_PLAYER_DETAIL_INFO, true, 0);
			}
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.LOAN_PLAYER_DETAIL_INFO, false, -100);
		}
	}

	public void CancelLoanRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.CANCEL_LOAN] = del;

		WebReqCancelRentPlayer req = new WebReqCancelRentPlayer();

		SendMessageToServer(req, CancelLoanResult, (int)CallBackType.CANCEL_LOAN);
	}

	public void CancelLoanResult(string resString)
	{
		WebResCancelRentPlayer webRes = CheckResult<WebResCancelRentPlayer>("CancelLoanResult", resString, (int)CallBackType.CANCEL_LOAN);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.CANCEL_LOAN, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// Cancelling replaces the loan card and abilities with fresh default objects.
			GameManager.Instance.specialModeLoanPlayerCard = new PLAYER_CARD();
			GameManager.Instance.specialModeLoanPlayerAbilities = new ABILITY_POINT();

			ProcessCallBack(CallBackType.CANCEL_LOAN, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.CANCEL_LOAN, false, -100);
		}
	}

	public void CombineMaskRequest(CallBackFunc del, List<int> levelupList)
	{
		callbackFuncs[(int)CallBackType.COMBINE_MASK] = del;

		WebReqCombineMask req = new WebReqCombineMask();
		// The mask codes to level up are copied into the request's combine list.
		req.m_Content.m_cCombineMaskList.AddRange(levelupList);

		SendMessageToServer(req, CombineMaskResult, (int)CallBackType.COMBINE_MASK);
	}

	public void CombineMaskResult(string resString)
	{
		WebResCombineMask webRes = CheckResult<WebResCombineMask>("CombineMaskResult", resString, (int)CallBackType.COMBINE_MASK);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.COMBINE_MASK, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			if (webRes.m_cMaskList != null)
			{
				// Each returned mask replaces the first local entry with the same code. If that
				// code is the equipped deck mask, SetMaskDeck is called with the new remain count
				// before the entry is removed.
				for (int i = 0; i < webRes.m_cMaskList.Count; i++)
				{
					// 기존 것 제거
					for (int j = 0; j < GameManager.Instance.m_cMaskList.Count; j++)
					{
						if (webRes.m_cMaskList[i].m_nCode == GameManager.Instance.m_cMaskList[j].m_nCode)
						{
							if (GameManager.Instance.myMaskDeckCode.v == webRes.m_cMaskList[i].m_nCode)
							{
								GameManager.Instance.SetMaskDeck(webRes.m_cMaskList[i].m_nCode, webRes.m_cMaskList[i].m_nRemainCount);
							}
							GameManager.Instance.m_cMaskList.RemoveAt(j);
							break;
						}
					}

					// 새로만든 것 다시 넣고
					MASK_ITEM m_cMask = new MASK_ITEM();
					// A new MASK_ITEM is built from the reply's code, confirm count, confirm flag
					// and remain count, then appended, so replaced masks move to the end of the
					// list.
					m_cMask.m_nCode = webRes.m_cMaskList[i].m_nCode;
					m_cMask.m_nConfirmCount = webRes.m_cMaskList[i].m_nConfirmCount;
					m_cMask.m_nConfirmFlag = webRes.m_cMaskList[i].m_nConfirmFlag;
					m_cMask.m_nRemainCount = webRes.m_cMaskList[i].m_nRemainCount;
					GameManager.Instance.m_cMaskList.Add(m_cMask);
					
					// 미션 카운트되는 버그로 인해 수정함(2013.03.14), 마스크 레벨 미션 체크 로직 수정함(2013.09.11)
					MissionManager.Instance.CollectMaskAll();
					// Mission progress is updated once per returned mask, and the level check uses
					// the mask's new remain count.
					MissionManager.Instance.CollectMaskLevel(m_cMask.m_nCode, m_cMask.m_nRemainCount);
					
					// The code is added to specialModeNewMaskList only if it is absent, so
					// combining the same mask twice keeps a single entry.
					bool isAlreadyHaveCode = false;
					for (int j = 0; j < GameManager.Instance.specialModeNewMaskList.Count; j++)
					{
						if (GameManager.Instance.specialModeNewMaskList[j] == webRes.m_cMaskList[i].m_nCode)
						{
							isAlreadyHaveCode = true;
							break;
						}
					}
					if (isAlreadyHaveCode == false)
					{
						GameManager.Instance.specialModeNewMaskList.Add(webRes.m_cMaskList[i].m_nCode); // 데크 창을 닫을 때까지만 이펙트 재생하도록
					}
				}
			}

			if(webRes.m_cMaterialList != null)
			{
				// Materials follow the same remove-then-add pattern, except that a remain count of
				// 0 leaves the material removed.
				for (int i = 0; i < webRes.m_cMaterialList.Count; i++)
				{
					// 기존 것 제거
					for (int j = 0; j < GameManager.Instance.m_cMaskMaterialList.Count; j++)
					{
						if (webRes.m_cMaterialList[i].m_nCode == GameManager.Instance.m_cMaskMaterialList[j].m_nCode)
						{
							GameManager.Instance.m_cMaskMaterialList.RemoveAt(j);
							break;
						}
					}

					if (webRes.m_cMaterialList[i].m_nRemainCount > 0) // 0개면 제거만 하고 그대로 두거나 추가하지 않는다
					{
						// 새로만든 것 다시 넣고
						ITEM_CARD m_cMask = new ITEM_CARD();
						m_cMask.m_nCode = webRes.m_cMaterialList[i].m_nCode;
						m_cMask.m_nRemainCount = webRes.m_cMaterialList[i].m_nRemainCount;
						GameManager.Instance.m_cMaskMaterialList.Add(m_cMask);
					}
				}
			}

			ProcessCallBack(CallBackType.COMBINE_MASK, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.COMBINE_MASK, false, -100);
		}
	}

	public void LogoutRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.LOG_OUT] = del;

		WebReqLogOut req = new WebReqLogOut();

		SendMessageToServer(req, LogoutResult, (int)CallBackType.LOG_OUT);
	}

	public void LogoutResult(string resString)
	{
		WebResLogOut webRes = CheckResult<WebResLogOut>("LogoutResult", resString, (int)CallBackType.LOG_OUT);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.LOG_OUT, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// 로그 서버에 기록 보고
			FenretoLogManager.Instance.Logout();

			ProcessCallBack(CallBackType.LOG_OUT, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.LOG_OUT, false, -100);
		}
	}

	public void InvitePointRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.INVITE_POINT] = del;

		WebReqInviteFriendPoint req = new WebReqInviteFriendPoint();

		SendMessageToServer(req, InvitePointResult, (int)CallBackType.INVITE_POINT);
	}

	public void InvitePointResult(string resString)
	{
		WebResInviteFriendPoint webRes = CheckResult<WebResInviteFriendPoint>("InvitePointResult", resString, (int)CallBackType.INVITE_POINT);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.INVITE_POINT, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// Only the invite point count is refreshed here; currencies are left untouched.
			GameManager.Instance.myInvitePointCount.v = webRes.m_nInviteFriendPoint;

			ProcessCallBack(CallBackType.INVITE_POINT, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.INVITE_POINT, false, -100);
		}
	}

	public void UseInvitePointRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.USE_INVITE_POINT] = del;

		WebReqInviteFriendPointUse req = new WebReqInviteFriendPointUse();

		SendMessageToServer(req, UseInvitePointResult, (int)CallBackType.USE_INVITE_POINT);
	}

	public void UseInvitePointResult(string resString)
	{
		WebResInviteFriendPointUse webRes = CheckResult<WebResInviteFriendPointUse>("UseInvitePointResult", resString, (int)CallBackType.USE_INVITE_POINT);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.USE_INVITE_POINT, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			int deltaCash = webRes.m_nFinalCash - (int)GameManager.Instance.myCash.v;
            int deltaGold = (int)(webRes.m_nFinalGold - GameManager.Instance.myGold.v);
			// 갱신
			GameManager.Instance.myWhistleCount.v = webRes.m_nFinalBallCount;
			// Currencies and invite points are overwritten with the server's final totals rather
			// than adjusted by a delta.
			GameManager.Instance.myGold.v = webRes.m_nFinalGold;
			GameManager.Instance.myCash.v = webRes.m_nFinalCash;
			GameManager.Instance.mySocialCount.v = webRes.m_nFinalSocialCount;
			GameManager.Instance.myInvitePointCount.v = webRes.m_nInviteFriendPoint;

			// 아이템 획득
			GameManager.Instance.rewardItemCode[0] = webRes.m_tItemCard.m_nCode;
			// The reward item's code and count fill slot 0 only. This method does not call
			// AddNewMyItemCard.
			GameManager.Instance.rewardItemCount[0] = webRes.m_tItemCard.m_nRemainCount;
            // 로그
			FenretoLogManager.Instance.InvitePointReward(webRes.m_tItemCard.m_nCode, webRes.m_tItemCard.m_nRemainCount);



			ProcessCallBack(CallBackType.USE_INVITE_POINT, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.USE_INVITE_POINT, false, -100);
		}
	}

	public void GoldenGoalPreStartRequest(CallBackFunc del)
	{
		callbackFuncs[(int)CallBackType.GOLDENGOAL_ENTER_GAME] = del;

		WebReq_GoldenGoalPreStart req = new WebReq_GoldenGoalPreStart();

		SendMessageToServer(req, GoldenGoalPreStartResult, (int)CallBackType.GOLDENGOAL_ENTER_GAME);
	}

	public void GoldenGoalPreStartResult(string resString)
	{
		WebRes_GoldenGoalPreStart webRes = CheckResult<WebRes_GoldenGoalPreStart>("GoldenGoalPreStartResult", resString, (int)CallBackType.GOLDENGOAL_ENTER_GAME);
		if (webRes == null)
		{
			ProcessCallBack(CallBackType.GOLDENGOAL_ENTER_GAME, false, -1);
		}
		else if (webRes.m_nResult == WebResultBase.Success)
		{
			// Resets the per-run golden goal state. The win, mission and retry counters and the
			// play time go to 0, the enemy power multiplier returns to 1.0, and the new-record
			// flag and bonus boost list are cleared.
			GameManager.Instance.ResetHalfTimeBuff();
            GameManager.Instance.goldenGoalCurrentWinCount.v = 0;
            GameManager.Instance.goldenGoalTotalPlayTime.v = 0.0f;
            GameManager.Instance.goldenGoalMissionReduceTime.v = 0.0f;
            GameManager.Instance.goldenGoalClearMissionCount.v = 0;
            GameManager.Instance.goldenGoalEnemyPowerValue.v = 1.0f;
			GameManager.Instance.goldenGoalRetryCount.v = 0;
			GameManager.Instance.goldenGoalNewRecord = false;
			// The current ranking is kept as the previous one before the run starts.
			GameManager.Instance.goldenGoalMyExRanking = GameManager.Instance.goldenGoalMyRanking;
			
			GameManager.Instance.goldenGoalBonusBoostItemList.Clear();

            // Currencies, including the whistle count, are overwritten with the server's final
            // totals.
            GameManager.Instance.myCash.v = webRes.m_nFinalCash;
            GameManager.Instance.myGold.v = webRes.m_nFinalGold;
			GameManager.Instance.mySocialCount.v = webRes.m_nFinalSocialCount;
			GameManager.Instance.myWhistleCount.v = webRes.m_nFinalBallCount; // 가차 상품에 포함되어 있어 추가

            // The matched opponent's ID, public ID, emblem, team name and team power fill the
            // enemy fields.
            GameManager.Instance.goldenGoalEnemyPCId.v = webRes.m_MatchUserInfo.m_nPC_ID;
			GameManager.Instance.enemyKakaoId = webRes.m_MatchUserInfo.m_sPubID;
            GameManager.Instance.enemyTeamEmblemIndex.v = webRes.m_MatchUserInfo.m_nEmblem;
			GameManager.Instance.enemyTeamName = webRes.m_MatchUserInfo.m_sTeamName;

			GameManager.Instance.goldenGoalEnemyServerTeampower = webRes.m_MatchUserInfo.m_nTeamPower;

			// The profile URL is cleared first so a previous opponent's image is never kept. It is
			// set only when the opponent's open-image flag is 1.
			GameManager.Instance.enemyKakaoProfileImageURL = string.Empty;
			if (webRes.m_MatchUserInfo.m_tOptionInfo.m_nOpenImageFlag == 1) // 친구에게 상대 이미지 프로파일 공개
			{
				GameManager.Instance.enemyKakaoProfileImageURL = webRes.m_MatchUserInfo.m_sProfileUrl;
			}

			ProcessCallBack(CallBackType.GOLDENGOAL_ENTER_GAME, true, 1);
		}
		else if (webRes.m_nResult == WebResultBase.Fail)
		{
			ProcessCallBack(CallBackType.GOLDENGOAL_ENTER_GAME, false, -100);
		}
	}

	public void GoldenGoalChangeOtherTeamRequest(CallBackFunc del, bool bCash)
	{
		callbackFuncs[(int)CallBackType.GOLDENGOAL_CHANGE_OTHERTEAM] = del;

		WebReq_GoldenGoalChangeOtherTeam req = new WebReq_GoldenGoalChangeOtherTeam();
		// The cash flag is sent as byte 1 for true and 0 for false.
		req.m_Content.m_bUseCash = (byte)(bCash ? 1 : 0);

		// The reply is handled by GoldenGoalChangeOtherTeamResult under the
		// GOLDENGOAL_CHANGE_OTHERTEAM callback slot.
		SendMessageToServer(req, GoldenGoalChangeOtherTeamResult, (int)CallBackType.GOLDENGOAL_CHANGE_OTHERTEAM);
	}
}
