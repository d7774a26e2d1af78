/*
 * Sends NetManager's login and cup-mode league requests (league info, league creation, match
 * start) and applies each server reply to shared GameManager and PlayerPrefs state. Each request
 * method stores the caller's delegate in callbackFuncs at its CallBackType index, builds a request
 * object and passes it to SendMessageToServer along with its result handler. Each handler parses
 * the reply through CheckResult and reports back with ProcessCallBack for the same type. League
 * creation reads its choices from PlayerPrefs keys and the CupLeagueManager level. Its result
 * rebuilds the 16-team bracket and schedule locally, then loads the CupModeList scene. The start
 * result replaces cash, gold and ball count with the server's final values and refreshes the
 * in-game item slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PacketLib;
using WebIO;
using ChaGuPacketLib;
using int32 = System.Int32;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Fills a WebReqLogin with publisher type 0, the session's player ID, the profile URL, the
    /// client version and zero OS and store types, then sends it with LoginResult as the reply
    /// handler.
    /// </summary>
    public void LoginRequest_DraveLio(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LOGIN] = del;
        WebReqLogin request = new WebReqLogin();
        request.m_bSSL = loginSSL;
        request.m_Content.m_nPubType = 0;//퍼블리셔 타입인증
        request.m_Content.m_sPubID = NMSession.GetInstance().GetPlayerID();//퍼블리셔 타입인증
        request.m_Content.m_sProfileUrl = KakaoManager.Instance.myProfileUrl;  //카카오에게받은 사진 주소
        request.m_Content.m_nVersion = GameManager.clientVersion.v;
        request.m_Content.m_nOSType = (byte)(0);
        request.m_Content.m_nStoreType = 0;

        //암호화 키 초기화 
        webClient.Init();
        SendMessageToServer(request, new OnWebResult(LoginResult), (int)CallBackType.LOGIN);
    }

    /// <summary>
    /// 컵모드 끝났을때 보낼 미션에 관련된 정보.
    /// </summary>
    /// <param name="setList"></param>
#region CupModeLogic component
    private void SetMissionCompleteInfoForCupModeGameEnd(ref List<PktStruct.COMPLETE_MISSION> setList)
    {
        // The shared MissionManager list is cleared and refilled on each call, so it holds only
        // the missions gathered this time. setList is never cleared, so new entries are appended
        // after anything the caller already put in it.
        MissionManager.Instance.cupModeEndGameSendCompleteList.Clear();
        MissionManager.Instance.GetCurrentCompleteMissionList(ref MissionManager.Instance.cupModeEndGameSendCompleteList, false, false, true);
        for (int i = 0; i < MissionManager.Instance.cupModeEndGameSendCompleteList.Count; i++)
        {

            MissionManager.MyMissionInfo tempMissionInfo = MissionManager.Instance.cupModeEndGameSendCompleteList[i];

            // Each mission record becomes a new COMPLETE_MISSION, with its mission type and send
            // state narrowed to byte and its index cast to int.
            PktStruct.COMPLETE_MISSION temp;
            temp = new PktStruct.COMPLETE_MISSION();
            temp.m_nType = (byte)tempMissionInfo.missionTable.missionType;
            temp.m_nMissionNumber = (int)tempMissionInfo.missionIndex;
            temp.m_nProgressState = (byte)tempMissionInfo.sendMissionState;
            temp.m_nRound = tempMissionInfo.missionRound;
            setList.Add(temp);
        }
    }
    #region 컵모드 리그 정보 획정
    /// <summary>
    /// 컵모드 리그 정보 요청
    /// </summary>
    /// <param name="del"></param>
    public void CupModeInfo(CallBackFunc del)
    {
        Debug.Log("컵모드 리그 정보요청");
        // The delegate replaces whatever was in this CallBackType slot, so a second request of the
        // same type made before the reply arrives replaces the earlier delegate.
        callbackFuncs[(int)CallBackType.CUPMODE_INFO] = del;
        WebReqCupModeInfo request = new WebReqCupModeInfo();
        //callback함수지정후 전송.
        SendMessageToServer(request, new OnWebResult(CupModeInfoResult), (int)CallBackType.CUPMODE_INFO);
    }
    /// <summary>
    /// 컵모드 리그 정보 결과
    /// </summary>
    /// <param name="resString"></param>
    public void CupModeInfoResult(string resString)
    {
        Debug.Log("컵모드 리그 정보결과");
        WebResCupModeInfo response = this.CheckResult<WebResCupModeInfo>("CupModeInfoResult", resString, (int)CallBackType.CUPMODE_INFO);
        // When the parsed response is null, the callback still receives true and 1, the same
        // arguments as on success, and none of the GameManager fields below are touched.
        if (response == null)
        {
            Debug.Log("정보없음");
            ProcessCallBack(CallBackType.CUPMODE_INFO, true, 1);
            return;
        }


        // Only Fail and Success are handled. Any other result code passes both checks, and no
        // callback is made for this request.
        if (response.m_nResult == WebResultBase.Fail)//실패
        {
            ProcessCallBack(CallBackType.CUPMODE_INFO, false, -100);
            Debug.Log("실패");
        }
        if (response.m_nResult == WebResultBase.Success)//성공
        {
            //m_nSchedule.m_nActIndex//진행중인 리그의 에피소드	uint8
            //m_nSchedule.m_nCup//진행중인 리그의 컵	uint8
            //m_nSchedule.m_nMode//진행중인 리그의 자동/클리어 모드	uint8
            //m_nSchedule.m_nRound//진행중인 리그의 m_nRound	uint8
            //m_nSchedule.m_tStartTime// 이번리그 시작시간	uint64
            //m_nSchedule.m_tEndTime//이번 리그 종료 시간	uint64

            //m_nLeagueInfoList.m_nTeamOrder//대진표의 순서	uint8
            //m_nLeagueInfoList.m_nTeamIndex//대진표의 팀인덱스	uint8
            //m_nLeagueInfoList.m_nRound//대진표의 팀의결과값	uint8
            //m_nLeagueInfoList.m_nScore[4]//해당라운드의 스코어	uint8

            GameManager.Instance.m_nSchedule = response.m_nSchedule;
            // The schedule, bracket, the three clear lists, the game specifics and both reward
            // lists are taken from the response as they come, replacing the previous GameManager
            // values.
            GameManager.Instance.m_nLeagueInfoList = response.m_nLeagueInfoList;

            GameManager.Instance.m_cEasyModeClearInfoList = response.m_cEasyModeClearInfoList;
            GameManager.Instance.m_cNormalModeClearInfoList = response.m_cNormalModeClearInfoList;
            GameManager.Instance.m_cHardModeClearInfoList = response.m_cHardModeClearInfoList;

            GameManager.Instance.m_cGameSpecifics = response.m_cGameSpecifics;

            //리그 라운드 정보
            GameManager.Instance.m_nRewardList1 = response.m_nRewardList1;
            GameManager.Instance.m_nRewardList2 = response.m_nRewardList2;

            GameManager.Instance.cupmodeRound = response.m_nSchedule.m_nRound;
            // An empty act list in the reply leaves the previously stored m_cActInfoList in place
            // instead of clearing it.
            if (response.m_cActInfoList.Count != 0)
            {
                GameManager.Instance.m_cActInfoList = response.m_cActInfoList;
            }

            GameManager.Instance.m_tStartTime = response.m_nSchedule.m_tStartTime;
            GameManager.Instance.m_tEndTime = response.m_nSchedule.m_tEndTime;
            // The first reward list is copied to cupmodeRewardCard1 only when the league's start
            // and end times differ. When they are equal, cupmodeRewardCard1 keeps its earlier
            // value.
            if (!DateTime.Equals(GameManager.Instance.m_tStartTime, GameManager.Instance.m_tEndTime))
            {
                GameManager.Instance.cupmodeRewardCard1 = GameManager.Instance.m_nRewardList1;
            }

            // The logging below writes each clear entry's three clear values, difficulty and
            // stage, and changes no state.
            Debug.LogWarning(response.m_cEasyModeClearInfoList.Count);
            if (response.m_cEasyModeClearInfoList.Count != 0)
            {
                for (int i = 0; i < response.m_cEasyModeClearInfoList.Count; i++)
                {
                    Debug.LogWarning(response.m_cEasyModeClearInfoList[i].m_nClear_1 + "   /   " + response.m_cEasyModeClearInfoList[i].m_nClear_2 + "    /   " + response.m_cEasyModeClearInfoList[i].m_nClear_3 + "    /   " + response.m_cEasyModeClearInfoList[i].m_nDifficulty + " /   " + response.m_cEasyModeClearInfoList[i].m_nStage);
                }
            }
            if (response.m_cNormalModeClearInfoList.Count != 0)
            {
                for (int i = 0; i < response.m_cNormalModeClearInfoList.Count; i++)
                {
                    Debug.LogWarning(response.m_cNormalModeClearInfoList[i].m_nClear_1 + "   /   " + response.m_cNormalModeClearInfoList[i].m_nClear_2 + "    /   " + response.m_cNormalModeClearInfoList[i].m_nClear_3 + "    /   " + response.m_cNormalModeClearInfoList[i].m_nDifficulty + " /   " + response.m_cNormalModeClearInfoList[i].m_nStage);
                }
            }
            if (response.m_cHardModeClearInfoList.Count != 0)
            {
                for (int i = 0; i < response.m_cHardModeClearInfoList.Count; i++)
                {
                    Debug.LogWarning(response.m_cHardModeClearInfoList[i].m_nClear_1 + "   /   " + response.m_cHardModeClearInfoList[i].m_nClear_2 + "    /   " + response.m_cHardModeClearInfoList[i].m_nClear_3 + "    /   " + response.m_cHardModeClearInfoList[i].m_nDifficulty + " /   " + response.m_cHardModeClearInfoList[i].m_nStage);
                }
            }


            // Reads the act info for arguments (1, 1). Its cupindex array is scanned only within
            // its first ten entries, and the value 65535 is treated as the end of the list.
            GameManager.CupActInfo cupActInfoSelect;
            GameManager.Instance.GetCupActInfoTable(1, 1, out cupActInfoSelect);
            int cupCount = 0;
            if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
            {
                // cupCount becomes the position of the first 65535 entry. For example, cupindex
                // {11, 12, 13, 65535, ...} gives cupCount 3. If none of the first ten entries is
                // 65535, cupCount stays 0 and no mode is opened.
                for (int i = 0; i < 10; i++)
                {
                    if (cupActInfoSelect.cupindex[i] == 65535)
                    {
                        cupCount = i;
                        break;
                    }
                }
                for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
                {
                    for (int j = 0; j < cupCount; j++)
                    {
                        // Each easy-mode clear is turned into a cup index from its cup, difficulty
                        // and stage, then compared with every listed cup index before the end
                        // marker.
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupActInfoSelect.cupindex[j])
                        {

                            // A match at position 0, 1 or 2 sets ModeOpen1, ModeOpen2 or ModeOpen3
                            // in PlayerPrefs to 1. A match at position 3 or later sets nothing,
                            // and only the easy-mode list is checked.
                            switch (j)
                            {
                                case 0:
                                    PlayerPrefs.SetInt(GameManager.Instance.ModeOpen1, 1);
                                    break;
                                case 1:
                                    PlayerPrefs.SetInt(GameManager.Instance.ModeOpen2, 1);
                                    break;
                                case 2:
                                    PlayerPrefs.SetInt(GameManager.Instance.ModeOpen3, 1);
                                    break;
                            }
                        }
                    }
                }
            }

            // The callback runs only after every GameManager field and PlayerPrefs flag above has
            // been set.
            ProcessCallBack(CallBackType.CUPMODE_INFO, true, 1);
            Debug.Log("성공");
        }
    }
    #endregion 
    #region 컵모드 리그 생성
    /// <summary>
    /// 컵모드 리그 생성 요청.
    /// </summary>
    /// <param name="del"></param>
    public void CupModeCreate(CallBackFunc del)
    {
        Debug.Log("컵모드 생성 요청");
        // The act index comes from the CupAct key when the CupType preference is 0 and from
        // DailyCupAct when it is 1. Any other CupType leaves m_nActIndex at the request's default.
        callbackFuncs[(int)CallBackType.CUPMODE_CREATE] = del;
        WebReqCupModeCreate request = new WebReqCupModeCreate();

        //m_nActIndex//에피소드 인덱스	uint8
        //m_nCup//컵 인덱스	uint8
        //m_nMode//짧은경기인지 정상경기인지 자동 클리어인지	uint8
        //m_nDifficulty //레벨㉶   ㉼㉫㉪㉩㉨ 브론즈1 실버2 골드3 플래티넘4 다이아몬드5	uint8
        //m_nStage //리그 난이도 ㉶ ㉼ ㉫ ㉪ 1.초보 2.중급 3.고급	uint8
        //m_nCreateTeamList //디비에없을경우 생성하는 랜덤 팀 인덱스라서 16개 넣어줘야합니다  int32

        if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            request.m_Content.m_nActIndex = PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
            request.m_Content.m_nActIndex = PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct);

        request.m_Content.m_nCupIndex = PlayerPrefs.GetInt(GameManager.Instance.CupIndex);
        // m_nCup is the CupType preference itself, and the difficulty comes from
        // CupLeagueManager's current level rather than from PlayerPrefs.
        request.m_Content.m_nCup = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupType);
        request.m_Content.m_nMode = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupAuto);
        request.m_Content.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel;
        request.m_Content.m_nStage = PlayerPrefs.GetInt(GameManager.Instance.CupStage);
        // BaseTeamListSetting must run before BaseTeamList is read, because that list is sent as
        // the teams the server creates.
        CupLeagueScene.Instance.BaseTeamListSetting();
        request.m_Content.m_nCreateTeamList = CupLeagueScene.Instance.BaseTeamList;
        SendMessageToServer(request, new OnWebResult(CupModeCreateResult), (int)CallBackType.CUPMODE_CREATE);
    }
    /// <summary>
    /// 컵모드 리그 생성 결과.
    /// </summary>
    /// <param name="resString"></param>
    public void CupModeCreateResult(string resString)
    {
        Debug.Log("컵모드 생성 결과");
        WebResCupModeCreate response = this.CheckResult<WebResCupModeCreate>("CupModeCreateResult", resString, (int)CallBackType.CUPMODE_CREATE);
        // Unlike the info handler, a null response here is reported as failure with code -1.
        if (response == null)
        {
            ProcessCallBack(CallBackType.CUPMODE_CREATE, false,-1);
            return;
        }

        if (response.m_nResult == WebResultBase.Fail)//실패
        {
            ProcessCallBack(CallBackType.CUPMODE_CREATE, false,-100);
            Debug.Log("실패");
        }
        if (response.m_nResult == WebResultBase.Success)//성공
        {
            PktStruct.CUPMODE_LEAGUE_INFO temp;
            temp = new PktStruct.CUPMODE_LEAGUE_INFO();

            // Exactly 16 bracket entries are appended, so BaseTeamList must hold at least 16
            // teams. The existing list is cleared first, so it holds only these 16 entries.
            GameManager.Instance.m_nLeagueInfoList.Clear();
            // The bracket is rebuilt from CupLeagueScene.Instance.BaseTeamList rather than from
            // the response, so that list must still hold the teams that were sent. Team order runs
            // from 0 to 15, and each entry starts at round 0 with a new four-score array.
            for (int i = 0; i < 16; i++)
            {
                temp.m_nTeamOrder = (byte)i;
                temp.m_nTeamIndex = CupLeagueScene.Instance.BaseTeamList[i];
                temp.m_nRound = 0;
                temp.m_nScore = new int[4];

                GameManager.Instance.m_nLeagueInfoList.Add(temp);

            }
            //만들어지는 라운드는 0

            if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
                GameManager.Instance.m_nSchedule.m_nActIndex = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
                GameManager.Instance.m_nSchedule.m_nActIndex = (byte)PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct);

            // The schedule is filled from the same PlayerPrefs keys and league level that
            // CupModeCreate sent, using the same CupType 0/1 rule for the act index. Its round is
            // reset to 0, and cupmodeRound is reset to match.
            GameManager.Instance.m_nSchedule.m_nCup = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupType); //원래 0:버로우 1:페리클 2:  레알
            GameManager.Instance.m_nSchedule.m_nCupIndex = PlayerPrefs.GetInt(GameManager.Instance.CupIndex);
            GameManager.Instance.m_nSchedule.m_nMode = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupAuto);
            GameManager.Instance.m_nSchedule.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel;
            GameManager.Instance.m_nSchedule.m_nStage = PlayerPrefs.GetInt(GameManager.Instance.CupStage);
            GameManager.Instance.m_nSchedule.m_nRound = 0;
            GameManager.Instance.cupmodeRound = 0;
            // After the state is set, a sound plays, the game scene becomes CUP_MODE_LIST and the
            // CupModeList level is loaded, all before the caller's callback runs.
            SoundManager.Instance.PlaySound(1010, 0f, 1f);
            GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE_LIST);
            SceneManager.Instance.LoadLevel("CupModeList");
            ProcessCallBack(CallBackType.CUPMODE_CREATE, true, 1);
            Debug.Log("성공");
        }
    }
    #endregion
    #region 컵모드 게임
    /// <summary>
    /// 컵모드 게임 신청
    /// </summary>
    /// <param name="del"></param>
    public void CupModeStart(CallBackFunc del, int cup, bool[] selItems, int matchRound, int automode, int retry)
    {
        Debug.Log("컵모드 시작 요청");
        callbackFuncs[(int)CallBackType.CUPMODE_START] = del;

        WebReqCupModeStart request = new WebReqCupModeStart();

        // Each int argument is cast to byte. In C#'s default unchecked context, a value above 255
        // keeps only its low eight bits, so 257 becomes 1.
        request.m_Content.m_nMode = (byte)automode; //0 짧은경기 1 정상경기 2 자동
        request.m_Content.m_nCup = (byte)cup;          //버로우, 페리클 레알
        request.m_Content.m_nRetry = (byte)retry; //재대전 패배 자들 
        request.m_Content.m_nDifficulty = (byte)CupLeagueManager.Instance.CupLeagueLevel; //레벨
        request.m_Content.m_nStage = (byte)PlayerPrefs.GetInt(GameManager.Instance.CupStage); //스테이지
        // selItems must have at least four entries. The index of each true entry among the first
        // four is sent, so {true, false, true, false} sends 0 and 2.
        for (int i = 0; i < 4; i++)
        {
            if (selItems[i])
            {
                request.m_Content.m_cSelectPlayItem.Add((byte)i);
            }
        }
        // The two pending random items come from mySingleLeagueRandomItem, which the success
        // handler resets to 0.
        request.m_Content.m_nRandomItem1 = GameManager.Instance.mySingleLeagueRandomItem[0];
        request.m_Content.m_nRandomItem2 = GameManager.Instance.mySingleLeagueRandomItem[1];
        request.m_Content.m_nRound = (byte)matchRound;
        SendMessageToServer(request, new OnWebResult(CupModeStartResult), (int)CallBackType.CUPMODE_START);
    }
    /// <summary>
    /// 컵모드 게임 신청 결과
    /// </summary>
    /// <param name="resString"></param>
    public void CupModeStartResult(string resString)
    {
        Debug.LogWarning("컵모드 리그 시작 결과 요청");
        WebResCupModeStart response = this.CheckResult<WebResCupModeStart>("CupModeStartResult", resString, (int)CallBackType.CUPMODE_START);
        if (response == null)
        {
            Debug.LogWarning("null");
            ProcessCallBack(CallBackType.CUPMODE_START, false,-1);
            return;
        }

        if (response.m_nResult == WebResultBase.Success)//성공 
        {
            Debug.LogWarning("성공");
            // The cash and gold differences are computed before the local values are overwritten,
            // so they hold the change the server applied. For example, local gold 500 with a final
            // gold of 650 gives 150.
            int GetRewardCash = response.m_nFinalCash - (int)GameManager.Instance.myCash.v; //끝나고 변화량.
            int GetRewardGold = (int)(response.m_nFinalGold - GameManager.Instance.myGold.v);
            // Ball count, gold and cash are replaced by the server's final values rather than
            // adjusted locally.
            GameManager.Instance.myWhistleCount.v = response.m_nFinalBallCount;
            GameManager.Instance.myGold.v = response.m_nFinalGold;
            GameManager.Instance.myCash.v = response.m_nFinalCash;
            GameManager.Instance.ClearEnemyActiveMultiSetDeck();

            int[] itemCode = new int[4];
            // The four boost slots take the server's codes in order. Slots past the returned count
            // are set to 0, and any items beyond the fourth are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i < response.m_cListBoostItem.Count)
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = response.m_cListBoostItem[i].m_nCode;
                    itemCode[i] = response.m_cListBoostItem[i].m_nCode;
                }
                else
                {
                    GameManager.Instance.myTeamUseBoostItemInGame[i] = 0;
                    itemCode[i] = 0;
                }
            }
            // This assumes the server returns no more random items than myTeamUseRandomItemInGame
            // can hold; entries past the returned count are cleared to 0.
            for (int i = 0; i < response.m_cListRandomItem.Count; i++)
                GameManager.Instance.myTeamUseRandomItemInGame[i] = response.m_cListRandomItem[i].m_nCode;
            for (int i = response.m_cListRandomItem.Count; i < 2; i++)
                GameManager.Instance.myTeamUseRandomItemInGame[i] = 0;
            // Clearing the pending random items means the next CupModeStart sends 0 for both
            // unless they are chosen again.
            for (int i = 0; i < 2; i++)
                GameManager.Instance.mySingleLeagueRandomItem[i] = 0;

            // The equipped uniform and shoe codes are stored first. UseEquipItemByPlayGame then
            // gets the used uniform and shoes reported by the server, and its result is kept in
            // remainItemZeroGamePlay.
            GameManager.Instance.myTeamUniformIndex.v = GameManager.Instance.GetMyCurrentEquipUniformCode();
            GameManager.Instance.myTeamShoesItemIndex.v = GameManager.Instance.GetMyCurrentEquipShoesCode();

            GameManager.Instance.remainItemZeroGamePlay = GameManager.Instance.UseEquipItemByPlayGame(response.m_nUsedUniform, response.m_nUsedShoes);

            // The callback fires only after every local value above has been updated.
            ProcessCallBack(CallBackType.CUPMODE_START, true, 1);
        }
        else if (response.m_nResult == WebResultBase.Fail)//실패
        {
            Debug.LogWarning("실패");
            ProcessCallBack(CallBackType.CUPMODE_START, false,-100);
        }
        else
        {
            // A result code that is neither Success nor Fail is only logged, and ProcessCallBack
            // is not called for it.
            Debug.LogWarning("실패");

        }
    }
    #endregion // 컵모드 게임
#endregion


};
