/*
 * Applies the server's reply to a finished super cup match, and recharges super cup tokens. On
 * success the end-game handler clears MissionManager's end-game info, passes the three base
 * rewards and the gold to GameManager.SetReward, and overwrites the balances. It then advances
 * super cup missions, adds the match's per-player records into the owned player cards, and sends a
 * game-end log through FenretoLogManager before reporting. The token pair sends an update request
 * and, on success, stores the server's token count and the local time of the recharge.
 */
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;
using PacketLib;
using UnityEngine;
public partial class NetManager : MonoBehaviour
{
    #region SupercupGame_EndResult
    private void SupercupGameEndResult(string resString)
    {
        var serverResult = CheckResult<WebResEndPlaySuperCup>("SupercupGameEndResult", resString, (int)EVENT_NAME.SUPERCUP_END_GAME_RESULT);
        if (null == serverResult)
        {
            ProcessCallBack(CallBackType.SUPERCUP_END_GAME, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == serverResult.m_nResult)
        {
            // End-game mission info is cleared before the new rewards and mission progress below
            // are applied.
            MissionManager.Instance.ClearEndGameInfo();

            // SetReward takes, in order: the three reward codes, their three remaining counts,
            // three flags that are true only for direct storage, the base gold, the in-game gold,
            // and 0.
            GameManager.Instance.SetReward(serverResult.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode
                , serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode
                , serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode
                , serverResult.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount
                , serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount
                , serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount
                , serverResult.m_tMatchBaseReward.m_cWinItem.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT ? true : false
                , serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT ? true : false
                , serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_nRewardStorageType == (byte)REWARD_STORAGE_TYPE.REWARD_STORAGE_TYPE_DIRECT ? true : false
                , serverResult.m_tMatchBaseReward.m_nGold
                , serverResult.m_nInGameplayGold
                , 0
                );

            GameManager.Instance.myCash.v = serverResult.m_nFinalCash;
            GameManager.Instance.myGold.v = serverResult.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = serverResult.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = serverResult.m_nFinalBallCount;

            // The streak mission advances only on a strict win, and a draw or loss skips it.
            // SupercupPlayGame below runs after every successful reply.
            if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v)
            {
                MissionManager.Instance.SupercupConinueWin(GameManager.Instance.supercupMyStreak.v);
            }

            MissionManager.Instance.SupercupPlayGame();

            // Each slot stays 0 unless its reward has a positive code. A reply with only the
            // without-lose-point reward yields codes {0, c, 0} and counts {0, n, 0}.
            int[] nWinsRewards = new int[3] { 0, 0, 0 };
            int[] nWinsRemainCounts = new int[3] { 0, 0, 0 };


            if (serverResult.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode > 0)
            {
                nWinsRewards[0] = serverResult.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nCode;
                nWinsRemainCounts[0] = serverResult.m_tMatchBaseReward.m_cWinItem.m_tItemCard.m_nRemainCount;
            }
            if (serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode > 0)
            {
                nWinsRewards[1] = serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nCode;
                nWinsRemainCounts[1] = serverResult.m_tMatchBaseReward.m_cWinWithoutLosePoint.m_tItemCard.m_nRemainCount;
            }
            if (serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode > 0)
            {
                nWinsRewards[2] = serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nCode;
                nWinsRemainCounts[2] = serverResult.m_tMatchBaseReward.m_cWinOver3PointGap.m_tItemCard.m_nRemainCount;
            }

            // The camera control mode is logged as 0 for AI, 1 for analog and 2 for touch; any
            // other mode is logged as 0.
            int controllType = 0;
            if (ZoomCameraController.ControllMode.AI_MODE == ZoomCameraController.controllMode)
            {
                controllType = 0;
            }
            else if (ZoomCameraController.ControllMode.ANALOG_MODE == ZoomCameraController.controllMode)
            {
                controllType = 1;
            }
            else if (ZoomCameraController.ControllMode.TOUCH_MODE == ZoomCameraController.controllMode)
            {
                controllType = 2;
            }
            
            #region エンディング時 プレイヤーの戦績の合計を登録する。
            // The loop reads exactly 11 entries of tempPlayerRecord, so that array needs at least
            // 11. An entry whose card ID matches no owned card is skipped. The match values are
            // added to the running totals, not written over them.
            for(int i = 0; i < 11;i++)
            {
                GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.tempPlayerRecord[i].playerCardID);
                if(player != null)
                {
                    player.record_total_assist += GameManager.Instance.tempPlayerRecord[i].assist;
                    player.record_total_cum_rating += GameManager.Instance.tempPlayerRecord[i].cum_rating;
                    player.record_total_defense_success += GameManager.Instance.tempPlayerRecord[i].defense_success;
                    player.record_total_goal += GameManager.Instance.tempPlayerRecord[i].goal;
                    player.record_total_mvp += GameManager.Instance.tempPlayerRecord[i].mvp;
                    player.record_total_pass_count += GameManager.Instance.tempPlayerRecord[i].pass_count;
                    player.record_total_pass_success += GameManager.Instance.tempPlayerRecord[i].pass_success;
                    player.record_total_playe_count += GameManager.Instance.tempPlayerRecord[i].play_count;
                    player.record_total_saving += GameManager.Instance.tempPlayerRecord[i].saving;
                }
            }
            #endregion

            // The log call gets the reward arrays and base gold built above, both scores, the
            // opponent id, the control type and the real play time. The remaining fields get zeros
            // and an empty string.
            FenretoLogManager.Instance.GameEnd   ( 'U'
                                                    , nWinsRewards                                                          //  슈퍼컵우승보상
                                                    , nWinsRemainCounts
                                                    , serverResult.m_tMatchBaseReward.m_nGold                                  //  슈퍼컵우승보상
                                                    , GameManager.Instance.myTeamScore.v
                                                    , GameManager.Instance.enemyTeamScore.v
                                                    , 0
                                                    , 0
                                                    , 0
                                                    , string.Empty
                                                    , GameManager.Instance.enemyKakaoId
                                                    , 0
                                                    , 0
                                                    , controllType
                                                    , GameManager.Instance.gamePlayRealTime.v
                                                    , 0
                                                    , 0
                                                    , 0
                                                    , 0
                                                    );

            ProcessCallBack(CallBackType.SUPERCUP_END_GAME, true, 1);
        }
        else if (WebResultBase.Fail == serverResult.m_nResult)
        {
            // A reply saying super cup mode is not open reports 0; other failures report
            // ERROR_UNDEFINED.
            if (ResInfo.E_NotOpenSuperCupMode == serverResult.m_nResKey)
            {
                ProcessCallBack(CallBackType.SUPERCUP_END_GAME, false, 0);
            }
            else
            {
                ProcessCallBack(CallBackType.SUPERCUP_END_GAME, false, (int)ERROR_CODE.ERROR_UNDEFINED);
            }
        }
    }
    #endregion SupercupGame_EndResult

    #region SuoercupRechargeToken
    public void SupercupRechargeTokenRequest(CallBackFunc del)
    {
        callbackFuncs[(int)EVENT_NAME.SUPERCUP_UPDATE_TOKEN_REQUEST] = del;
        WebReqUpdateSuperCupToken req = new WebReqUpdateSuperCupToken();

        // The last recharge time and the current time are logged before the request is sent.
        Debug.Log(string.Format("### 토큰 마지막 충전 시간 : {0}", GameManager.Instance.myLastCreateSupercupTokenDate.ToLongTimeString()));
        Debug.Log(string.Format("### 현재 시간 : {0}", GameManager.Instance.GetDateTimeNow().ToLongTimeString()));

        SendMessageToServer(req, SupercupRechargeTokenResult, (int)EVENT_NAME.SUPERCUP_UPDATE_TOKEN_REQUEST);
    }

    public void SupercupRechargeTokenResult(string resString)
    {
        var result = CheckResult<WebResUpdateSuperCupToken>("SupercupRechargeTokenResult", resString, (int)EVENT_NAME.SUPERCUP_UPDATE_TOKEN_REQUEST);
        if (null == result)
        {
            ProcessCallBack(CallBackType.SUPERCUP_RECHARGE_TOKEN, false, MSG_RECV_ERROR_CODE);
            return;
        }
        if (WebResultBase.Success == result.m_nResult)
        {
            // The token count comes from the server, but the recharge date is the client's current
            // time from GetDateTimeNow.
            GameManager.Instance.mySupercupToken.v = result.m_nResultSuperCupToken;
            GameManager.Instance.myLastCreateSupercupTokenDate = GameManager.Instance.GetDateTimeNow();

            ProcessCallBack(CallBackType.SUPERCUP_RECHARGE_TOKEN, true, 1);
        }
        else if (WebResultBase.Fail == result.m_nResult)
        {
            ProcessCallBack(CallBackType.SUPERCUP_RECHARGE_TOKEN, false, (int)ERROR_CODE.ERROR_UNDEFINED);
        }
    }
    #endregion SuoercupRechargeToken
}
