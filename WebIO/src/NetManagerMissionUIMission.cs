/*
 * Asks the server to reset the single league. On success it replaces the local cash, gold, social
 * count and whistle count with the server's final values and empties the season mission list, then
 * reports through the SINGLE_LEAGUE_RESET callback.
 */
using ChaGuPacketLib;
using PacketLib;
using UnityEngine;



public partial class NetManager : MonoBehaviour
{
    #region SingleLeague
    public void SingleLeagueResetRequest(CallBackFunc del)//재도전
    {
        callbackFuncs[(int)EVENT_NAME.SEASON_INIT_REQUEST] = del;

        WebReqInitlalizeSingleLeague req = new WebReqInitlalizeSingleLeague();

        SendMessageToServer( req, SingleLeagueResetResult, (int)EVENT_NAME.SEASON_INIT_REQUEST );
    }

    public void SingleLeagueResetResult( string resString )
    {
        var result = CheckResult<WebResInitlalizeSingleLeague>( "SingleLeagueResetResult", resString, (int)EVENT_NAME.SEASON_INIT_REQUEST );

        if ( null == result )
        {
            ProcessCallBack( CallBackType.SINGLE_LEAGUE_RESET, false, MSG_RECV_ERROR_CODE );
            return;
        }
        if ( WebResultBase.Success == result.m_nResult )
        {
            // Balances are overwritten with the server totals rather than adjusted by a cost, so
            // the local values match the server after the reset.
            GameManager.Instance.myCash.v = result.m_nFinalCash;
            GameManager.Instance.myGold.v = result.m_nFinalGold;
            GameManager.Instance.mySocialCount.v = result.m_nFinalSocialCount;
            GameManager.Instance.myWhistleCount.v = result.m_nFinalBallCount;
            MissionManager.Instance.seasonMissionList.Clear();

            ProcessCallBack( CallBackType.SINGLE_LEAGUE_RESET, true, 1 );
        }
        else if ( WebResultBase.Fail == result.m_nResult )
        {
            ProcessCallBack( CallBackType.SINGLE_LEAGUE_RESET, false, (int)ERROR_CODE.ERROR_UNDEFINED );
        }
    }

    #endregion SingleLeague
}
