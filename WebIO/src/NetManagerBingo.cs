/*
 * Loads the bingo board from the server and claims bingo rewards. The fetch handler rebuilds three
 * pieces of shared state from the reply: GameManager.bingoSlotMap (mission number to slot index),
 * the bingo missions in MissionManager, and GameManager.bingoStatusMap (mission number to reward
 * flag and current count). The reward request sends the chosen reward type and the completed list.
 * Its handler changes no local state and only reports the outcome.
 */
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;
using PacketLib;
using System.Collections.Generic;
using UnityEngine;
public partial class NetManager : MonoBehaviour
{
    #region FetchBingoInfo
    public void FetchBingoInfoRequest(CallBackFunc del)
    {
        int eventNum = (int)EVENT_NAME.BINGO_INFO_REQUEST;
        callbackFuncs[eventNum] = del;

        WebReqBingoInfo req = new WebReqBingoInfo();
        SendMessageToServer( req, FetchBingoInfoResult, eventNum );
    }

    private void FetchBingoInfoResult( string resString )
    {
        var serverResult = CheckResult<WebResBingoInfo>( "FetchBingoInfoResult", resString, (int)EVENT_NAME.BINGO_INFO_REQUEST );

        if ( null == serverResult )
        {
            ProcessCallBack( CallBackType.BINGO_INFO, false, MSG_RECV_ERROR_CODE );
            return;
        }
        if ( WebResultBase.Success == serverResult.m_nResult )
        {
            GameManager.Instance.missionBingoCreatedTime = serverResult.m_CreateTime;

            // Both collections are emptied first, so the reply replaces what an earlier fetch
            // loaded instead of adding to it.
            GameManager.Instance.bingoSlotMap.Clear();
            MissionManager.Instance.bingoMissionList.Clear();

            foreach ( var cBingo in serverResult.m_cBingoInfo )
            {
                GameManager.Instance.bingoSlotMap.Add( cBingo.m_MissionNo, cBingo.m_BingoIdx );

                // One bingo-type mission is created per slot entry, keyed by that entry's mission
                // number.
                MissionManager.Instance.CreateMission( GameManager.MissionTable.MISSION_TYPE.BINGO, cBingo.m_MissionNo );

            }
            // Status entries come from a separate list in the reply and are rebuilt the same way,
            // after their map is cleared.
            GameManager.Instance.bingoStatusMap.Clear();

            foreach ( var cBingoMission in serverResult.m_cBingoMissionInfo )
            {
                int missionNo = cBingoMission.m_MissionNo;
                GameManager.BingoStatus status = new GameManager.BingoStatus();
                status.missionNo = missionNo;
                // The reward flag is true only when m_IsReward equals the BINGO_REWARD_TYPE_REWARD
                // byte; any other value reads as false.
                status.reward = ( cBingoMission.m_IsReward == (byte)BINGO_REWARD_TYPE.BINGO_REWARD_TYPE_REWARD ) ? true : false;
                status.count = (int)cBingoMission.m_CurrCount;
                GameManager.Instance.bingoStatusMap.Add( missionNo, status );
            }


            ProcessCallBack( CallBackType.BINGO_INFO, true, 1 );
        }
        else if ( WebResultBase.Fail == serverResult.m_nResult )
        {
            ProcessCallBack( CallBackType.BINGO_INFO, false, (int)ERROR_CODE.ERROR_UNDEFINED );
        }
    }
    #endregion FetchBingoInfo

    #region ReceiveBingoReward
    public void ReceiveBingoRewardRequest( CallBackFunc del, int rewardType, List<int> completeList )
    {
        int eventNum = (int)EVENT_NAME.BINGO_REWARD_REQUEST;
        callbackFuncs[eventNum] = del;

        WebReqBingoReward req = new WebReqBingoReward();
        // rewardType is narrowed to a byte, and completeList is stored in the request by
        // reference, not copied.
        req.m_Content.m_RewardType = (byte)rewardType;
        req.m_Content.m_cCompleteList = completeList;

        SendMessageToServer(req, ReceiveBingoRewardResult, eventNum);
    }

    private void ReceiveBingoRewardResult( string resString )
    {
        var serverResult = CheckResult<WebResBingoReward>( "ReceiveBingoRewardResult", resString, (int)EVENT_NAME.BINGO_REWARD_REQUEST );

        if ( null == serverResult )
        {
            ProcessCallBack( CallBackType.BINGO_REWARD, false, MSG_RECV_ERROR_CODE );
            return;
        }
        if ( WebResultBase.Success == serverResult.m_nResult )
        {
            ProcessCallBack( CallBackType.BINGO_REWARD, true, 1 );
        }
        else if ( WebResultBase.Fail == serverResult.m_nResult )
        {
            // An already-received result key is reported as code 2, so the caller can tell it
            // apart from other failures, which report ERROR_UNDEFINED.
            if ( ResInfo.E_Bingo_Alreday_Recv == serverResult.m_nResKey )
            {
                ProcessCallBack( CallBackType.BINGO_REWARD, false, 2 );
            }
            else
            {
                ProcessCallBack( CallBackType.BINGO_REWARD, false, (int)ERROR_CODE.ERROR_UNDEFINED );
            }
        }
    }
    #endregion ReceiveBingoReward
}
