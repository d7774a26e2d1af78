/*
 * Runs the login screen and the chain of server requests that must finish before the main lobby
 * opens. Buttons and input set bool flags. Each Update clears a raised flag and sends one
 * NetManager request, and that request's result callback raises the next flag. Success advances
 * the chain: client version, login, team info, friend lists, in-game friend lists, bingo,
 * missions, then an equipment check. The team-info reply also starts many parallel requests, each
 * of which resets a wait flag. The lobby opens only once goToMainLobby and all gated wait flags
 * are true. A failed reply leaves its flag unset, so the chain stops there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

public class ReadyScene : MonoBehaviour
{
    public UIButton pcLoginButton = null;
    public UIInput pcLoginInput = null;
    public UIInput clientVersionInput = null;
    public GameObject guestLoginUI = null;
    public UIButton faceBookButton = null;
    public UIButton lobbyButton = null;
    public UILabel playerIDLabel = null;

    /// <summary>
    /// Set only by OnClickSignIn; it selects LoginRequest_DraveLio and stops the equipment-check
    /// reply from opening the lobby by itself.
    /// </summary>
    bool signinWithDraveLio3 = false;
    /// <summary>
    /// Each try flag is a one-shot request trigger polled by Update; the block that handles it
    /// clears it before sending, so one raise sends exactly one request.
    /// </summary>
    bool tryCheckClientVersion = false;
    bool tryNetLogin = false;
    bool tryNetMyInfo = false;
    bool tryNetMyFriendList = false; //접속자 친구 리스트 요청
    bool tryNetMyNotInstallFriendList = false; //접속자 친구로 등록하지 않은 리스트 요청
    bool tryNetIngameFriendList = false; //인게임 가입이 되어있는 사람 리스트 요청
    bool tryNetIngameFriendInfo = false; //인게임 가입 리스트
    bool tryNetIngameFriendReqInfo = false; //받은 요청 리스트
    bool tryNetIngameFriendRecvInfo = false; //보낸 요청 리스트
    bool tryNetIngameFriendRecommInfo = false;
    bool tryNeyAdvBanner = false;
    bool tryNetBingoInfo = false;
    bool tryNetMyMissionInfo = false;
    bool tryNetErrorEquipInfo = false;
    /// <summary>
    /// Must be true together with the gated wait flags before EnterToMainLobby runs; it is cleared
    /// right after, so the lobby is entered once.
    /// </summary>
    bool goToMainLobby = false;
    bool tryEventRecord = false;
    /// <summary>
    /// Each wait flag starts false, is reset to false just before its request is sent, and becomes
    /// true when its reply arrives (mostly only on success).
    /// </summary>
    bool waitPCIDRequest = false;
    bool waitGroupBattleContinueWinCount = false;
    bool waitInvitePoint = false;
    bool waitPlayerLockList = false;
    bool waitTransferLocalTutorialStatus = false;
    bool waitCollaboInfo = false;
    bool waitMaskAndSpecialInfo = false;
    bool waitMaskLevelUp = false;
    bool waitPostInfo = false;
    bool waitCardBookInfo = false;
    bool waitDetailTacticsInfo = false;
    bool waitLiveBattleInfo = false;
    bool waitChattingCache = false;
    bool rankingInitialized = false;
    bool waitSupercupInfo = false;
    /// <summary>
    /// Copied from the ranking manager in Start.
    /// </summary>
    string rankingServerZoneState = string.Empty;
    /// <summary>
    /// Stays -1 until the ranking fetch callback stores its code; the lobby gate does not read it.
    /// </summary>
    int goldengoalInfoCode = -1;
    int supercupInfoCode = -1;
    bool waitCupModeInit = false;
    bool waitScoutInfo = false;
    bool waitTimeBoxInfo = false;
    bool waitAdvBanner = false;

    public List<string> tempLogList = new List<string>();

    // Use this for initialization
    void Awake()
    {
        // Marks the current scene as PC login as soon as this object wakes, before Start runs.
        GameManager.Instance.SetGameScene(GameManager.GameScene.PC_LOGIN);
    }

    void Start()
    {
        rankingServerZoneState = FenretoRankingManager.Instance.zoneState;

        // Submitting the input field logs in only when text was entered; empty submits are
        // ignored.
        pcLoginInput.onSubmit = delegate (string inputString)
        {
            if (!string.IsNullOrEmpty(inputString))
            {
                ClickPCLogin();
            }
        };

        clientVersionInput.text = GameManager.clientVersion.v.ToString();

        // The Facebook and lobby buttons stay disabled until a sign-in through OnClickSignIn
        // succeeds.
        guestLoginUI.SetActive(false);
        faceBookButton.isEnabled = false;
        lobbyButton.isEnabled = false;

        playerIDLabel.text = string.Format("PlayerID: {0}", NMSession.GetInstance().GetPlayerID());

        // Preloaded tables come first, then the main table load; both run before any login request
        // is sent.
        GameManager.Instance.PreLoadTables();
        GameManager.Instance.LoadTables();
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing A logs transfer market entries 0 to 10, each with six ability and potential
        // values.
        if (UnityEngine.Input.GetKeyDown(KeyCode.A))
        {
            GameManager.TransferMarketTable tt = new GameManager.TransferMarketTable();
            for (int i = 0; i < 11; i++)
            {
                GameManager.Instance.GetTransferMarketTable(i, out tt);

                Debug.LogError(tt.index);
                Debug.LogError(tt.price);
                for (int j = 0; j < 6; j++)
                {
                    Debug.LogWarning(tt.ability[j]);
                    Debug.LogWarning(tt.potential[j]);
                }
            }
        }

        // Enter logs in only when the field is not focused, the button is still shown and text
        // exists; ClickPCLogin hides the button, so later Enter presses do nothing.
        if (pcLoginInput.selected == false && pcLoginButton.gameObject.activeSelf && !string.IsNullOrEmpty(pcLoginInput.text))
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Return) || UnityEngine.Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                ClickPCLogin();
            }
        }

        if (tryCheckClientVersion)
        {
            tryCheckClientVersion = false;
            NetManager.Instance.ClientVersionRequest(NetClientVersionResult);
        }

        if (tryNetLogin)
        {
            tryNetLogin = false;
            // The sign-in path and the PC login path use different login requests but share
            // NetLoginResult.
            if (signinWithDraveLio3)
            {
                NetManager.Instance.LoginRequest_DraveLio(NetLoginResult);
            }
            else
            {
                NetManager.Instance.LoginRequest(NetLoginResult);
            }
        }

        if (tryNetMyInfo)
        {
            tryNetMyInfo = false;
            NetManager.Instance.MyTeamInfoRequest(NetMyInfoResult);
        }

        if (tryNeyAdvBanner)
        {
            tryNeyAdvBanner = false;
            NetManager.Instance.AdvBanner_Request(NetAdvBannerResult);
        }

        // The friend map and list are cleared before the request so the reply fills them from
        // empty.
        if (tryNetMyFriendList)
        {
            tryNetMyFriendList = false;

            GameManager.Instance.myFriendMap.Clear();
            GameManager.Instance.myFriendList.Clear();

            NetManager.Instance.FriendInfoRequest(NetMyFriendInfoResult);
        }

        if (tryNetMyNotInstallFriendList)
        {
            tryNetMyNotInstallFriendList = false;
            GameManager.Instance.myNotInstallGameFriendList.Clear();
            GameManager.Instance.myNotInstallGameFriendMap.Clear();
            NetManager.Instance.NotJoinFriendInfoRequest(NetMyNotInstallFriendInfoResult);
        }

        if (tryNetIngameFriendList)
        {
            KakaoFenreto.Instance.logMsg += "try NetIngameFriendList\n";
            tryNetIngameFriendList = false;
            // The four in-game friend requests run one after another: each success raises the next
            // flag, which a later check in Update picks up, and the last one raises
            // tryNetBingoInfo.
            NetManager.Instance.InGameFriendInfoRequest((s, r) =>
            {
                if (s)
                {
                    tryNetIngameFriendInfo = true;
                }
            }, 0);
        }

        if (tryNetIngameFriendInfo)
        {
            KakaoFenreto.Instance.logMsg += "try NetIngameFriendInfo\n";
            tryNetIngameFriendInfo = false;
            NetManager.Instance.InGameFriendInfoRequest_InGameFriend((s, r) =>
            {
                if (s)
                {
                    tryNetIngameFriendRecvInfo = true;
                }
            });
        }

        if (tryNetIngameFriendRecvInfo)
        {
            KakaoFenreto.Instance.logMsg += "try NetIngameFriendRecvInfo\n";
            tryNetIngameFriendRecvInfo = false;
            NetManager.Instance.InGameFriendInfoRequest_InGameFriendRecv((s, r) =>
            {
                if (s)
                {
                    tryNetIngameFriendReqInfo = true;
                }
            });
        }

        if (tryNetIngameFriendReqInfo)
        {
            KakaoFenreto.Instance.logMsg += "try NetIngameFriendReqInfo\n";
            tryNetIngameFriendReqInfo = false;
            NetManager.Instance.InGameFriendInfoRequest_InGameFriendReq((s, r) =>
            {
                if (s)
                {
                    tryNetIngameFriendRecommInfo = true;
                }
            });
        }

        if (tryNetIngameFriendRecommInfo)
        {
            KakaoFenreto.Instance.logMsg += "try NetIngameFriendRecommInfo\n";
            tryNetIngameFriendRecommInfo = false;
            NetManager.Instance.InGameFriendInfoRequest_InGameFriendRecomm((s, r) =>
            {
                if (s)
                {
                    tryNetBingoInfo = true;
                }
            });
        }

        if (tryNetBingoInfo)
        {
            tryNetBingoInfo = false;
            GameManager.Instance.bingoStatusMap.Clear();
            NetManager.Instance.FetchBingoInfoRequest(NetBingoInfoResult);
        }

        if (tryNetMyMissionInfo)
        {
            // Mission info and chatting cache registration are sent together. waitLiveBattleInfo
            // ends true here, so live battle data is counted as ready without a request.
            tryNetMyMissionInfo = false;
            NetManager.Instance.MissionInfoRequest(NetMyMissionInfoResult);
            waitLiveBattleInfo = false;
            waitLiveBattleInfo = true;
            waitChattingCache = false;
            NetManager.Instance.RegisterChattingCacheRequest(NetRegisterChattingCacheResult);
        }

        if (tryNetErrorEquipInfo)
        {
            tryNetErrorEquipInfo = false;

            SendMyBaseEquipInfo();
        }

        // The gate does not check waitTimeBoxInfo, waitAdvBanner, tryEventRecord or
        // waitSupercupInfo, so the lobby can open before those replies arrive. MissionManager must
        // also report that it is not waiting on the server.
        if (goToMainLobby == true && waitPCIDRequest == true && waitInvitePoint == true &&
            waitPlayerLockList == true && waitTransferLocalTutorialStatus == true && waitCollaboInfo == true &&
            waitGroupBattleContinueWinCount == true && waitMaskAndSpecialInfo == true && waitMaskLevelUp == true && 
            waitPostInfo == true && waitCardBookInfo == true && waitDetailTacticsInfo == true && 
            waitLiveBattleInfo == true && waitChattingCache == true &&
            MissionManager.Instance.IsWaitServerResult() == false && waitCupModeInit == true && waitScoutInfo == true)
        {
            goToMainLobby = false;
            GameManager.Instance.EnterToMainLobby();
        }

        // The login button is enabled exactly when the input holds text, and this is recomputed
        // every frame.
        bool hasText = !string.IsNullOrEmpty(pcLoginInput.text);
        if (hasText)
        {
            pcLoginButton.isEnabled = true;
        }
        else
        {
            pcLoginButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Checks the equipped shoes and uniform codes and sends corrected values only when one of them
    /// is invalid. A code equal to its default code, or naming an item that IsExistItem does not
    /// find, is replaced by 0. For example, shoes equal to the default become 0 and set errorExist.
    /// The uniform is checked only when it is nonzero, and the mask code is passed through
    /// unchanged.
    /// </summary>
    void SendMyBaseEquipInfo()
    {
        int formationIndex = GameManager.Instance.myManagerDeckFormationIndex.v;
        int deckIndex = GameManager.Instance.mySetDeckIndex.v;
        int managerDeckIndex = GameManager.Instance.myManagerSetDeckIndex.v;

        int shoesDeckCode = GameManager.Instance.myShoesDeckCode.v;
        int uniformDeckCode = GameManager.Instance.myUniformDeckCode.v;
        int maskDeckCode = GameManager.Instance.myMaskDeckCode.v;

        bool errorExist = false;
        if(shoesDeckCode == GameManager.Instance.myDefaultShoesDeckCode.v)
        {
            shoesDeckCode = 0;
            errorExist = true;
        }
        else if(shoesDeckCode != GameManager.Instance.myDefaultShoesDeckCode.v)
        {
            if(GameManager.Instance.IsExistItem(shoesDeckCode) == false)
            {
                shoesDeckCode = 0;
                errorExist = true;
            }
        }

        if(uniformDeckCode != 0)
        {
            if (uniformDeckCode == GameManager.Instance.myDefaultUniformDeckCode.v)
            {
                uniformDeckCode = 0;
                errorExist = true;
            }
            else if (uniformDeckCode != GameManager.Instance.myDefaultUniformDeckCode.v)
            {
                if (GameManager.Instance.IsExistItem(uniformDeckCode) == false)
                {
                    uniformDeckCode = 0;
                    errorExist = true;
                }
            }
        }

        // When nothing was corrected, the result handler is called directly with success and 1, so
        // the flow continues as if the server had accepted a change.
        if(errorExist)
        {
            NetManager.Instance.ChangeTeamStatRequest(NetRemoveErrorEquipInfoResult, formationIndex, deckIndex, managerDeckIndex, shoesDeckCode, uniformDeckCode, maskDeckCode);
        }
        else
        {
            NetRemoveErrorEquipInfoResult(true, 1);
        }
    }

    public void ClickPCLogin()
    {
        // long.TryParse writes 0 on failure, so text such as "12a" sets clientVersion to 0 rather
        // than keeping the earlier value.
        long svrEnv = GameManager.clientVersion.v;
        long.TryParse(clientVersionInput.text, out svrEnv);
        GameManager.clientVersion.v = svrEnv;

        // The typed text becomes the user id used by the login request and later passed to the
        // ranking manager.
        KakaoManager.Instance.myUserId = pcLoginInput.text;

        pcLoginButton.gameObject.SetActive(false);

        tryCheckClientVersion = true;
    }

    public void OnClickSignIn()
    {
        long svrEnv = GameManager.clientVersion.v;
        long.TryParse(clientVersionInput.text, out svrEnv);
        GameManager.clientVersion.v = svrEnv;

        // Set before sign-in starts, so even a failed sign-in keeps later login results from
        // opening the lobby automatically.
        signinWithDraveLio3 = true;

        KakaoManager.Instance.SignIn(delegate (string param, bool success)
        {
            // The callback rewrites the label several times; the last write that applies is what
            // the user sees.
            playerIDLabel.text = string.Format("DraveLio SignIn Succeeded : {0}", success);
            if (success)
            {
                tryCheckClientVersion = true;

                // Shows only the first 32 characters of the game token.
                playerIDLabel.text = string.Format("GameToken: {0}...", NMSession.GetInstance().GetGameToken().Substring(0, 32));

                string channelID = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
                // The Facebook button is offered only when no Facebook channel id is linked yet;
                // otherwise the linked id is shown.
                if (string.IsNullOrEmpty(channelID))
                {
                    faceBookButton.isEnabled = true;
                }
                else
                {
                    playerIDLabel.text = string.Format("ChannelID: {0}", channelID);
                }

                // On this path the lobby opens only when the user presses the lobby button, which
                // raises goToMainLobby.
                lobbyButton.isEnabled = true;
            }
        });
    }

    public void OnClickConnectFacebook()
    {
        KakaoManager.Instance.ConnectToFacebook(delegate (string param, bool success)
        {
            if (success)
            {
                playerIDLabel.text = string.Format("ChannelID: {0}", NMSession.GetInstance().GetChannelID(NMChannel.Facebook));
            }
        });
    }

    /// <summary>
    /// Raises only the final flag; the lobby still waits for every gated reply in Update.
    /// </summary>
    public void OnClickGoToLobby()
    {
        goToMainLobby = true;
    }

    /// <summary>
    /// A failed version check ends the flow here; the PC login button stays hidden.
    /// </summary>
    public void NetClientVersionResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            tryNetLogin = true;
        }
    }

    public void NetLoginResult(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            // resultValue picks the branch: 1 continues with team info, 2 and 3 go to the
            // TeamCreate scene and differ only in teamCreateStartScene, and 4 sends
            // CancelUnRegisterRequest, whose success then continues like 1. Other values do
            // nothing beyond the logging below.
            if (resultValue == 1)
            {
                tryNetMyInfo = true;

                FenretoRankingManager.Instance.SetChannelUserId(KakaoManager.Instance.myUserId);
            }
            else if (resultValue == 2)
            {
                GameManager.Instance.isNewUser = true;
                GameManager.Instance.teamCreateStartScene = true;
                GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_CREATE);
                SceneManager.Instance.LoadLevel("TeamCreate");
            }
            else if (resultValue == 3)
            {
                GameManager.Instance.isNewUser = true;
                GameManager.Instance.teamCreateStartScene = false;
                GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_CREATE);
                SceneManager.Instance.LoadLevel("TeamCreate");
            }
            else if (resultValue == 4)
            {
                NetManager.Instance.CancelUnRegisterRequest(NetCancelUnRegisterResult);
            }

            Debug.Log("----------------- start -------------------\n");
            Debug.Log(NetManager.Instance.webClient.GameSvrURL);
            Debug.Log("ReadyScene");
        }
    }

    /// <summary>
    /// Besides clearing the PC id gate, a successful reply calls the log manager's Login.
    /// </summary>
    public void PCIDResult(bool bSuccess, int retValue)
    {
        if(bSuccess)
        {
            waitPCIDRequest = true;
            FenretoLogManager.Instance.Login();
        }
    }

    public void NetCancelUnRegisterResult(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            tryNetMyInfo = true;
        }
    }

    /// <summary>
    /// On success this starts the friend-list chain and sends the parallel requests the lobby gate
    /// waits for. Each wait flag is cleared before its request, so a reply from an earlier request
    /// cannot satisfy the gate.
    /// </summary>
    public void NetMyInfoResult(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            tryNetMyFriendList = true;

            // 초대 포인트 요청
            waitInvitePoint = false;
            NetManager.Instance.InvitePointRequest(NetInvitePointResult);

            // 이벤트 기록 요청
            tryEventRecord = false;
            NetManager.Instance.AllEventRecordRequest(ResAllEventRecord_fromNet);

            // 카드 잠금 정보
            waitPlayerLockList = false;
            NetManager.Instance.LoadPlayerCardLockRequest(NetLoadPlayerCardLockResult);

            // 튜토리얼 진행 정보
            waitTransferLocalTutorialStatus = false;
            // The tutorial status callback marks completion regardless of any result, since it
            // takes no arguments.
            TutorialManager.Instance.StartSendStatus(() =>
            {
                waitTransferLocalTutorialStatus = true;
            });

            waitPCIDRequest = false;
            NetManager.Instance.PCIDRequest(PCIDResult);

            // The two ranking fetches only store their result codes; they are not part of the
            // lobby gate.
            RankingManager.Instance.FetchGoldengoalGlobalRankingInfo((success, code, message) =>
            {
                goldengoalInfoCode = code;
            });

            RankingManager.Instance.FetchSupercupSeasonInfo((success, code, message) =>
            {
                supercupInfoCode = code;
            });

            // 마스크 특성 정보
            waitMaskAndSpecialInfo = false;
            NetManager.Instance.SpecialModeInfoRequest(NetSpecialModeInfoResult);

            // 카드 도감 정보
            waitCardBookInfo = false;
            NetManager.Instance.CardBookOwnershipListRequest(NetCardBookOwnershipListResult);

            // 공격 타입 정보
            waitDetailTacticsInfo = false;
            NetManager.Instance.DetailTacticsLoadRequest(NetDetailTacticsLoadRequest);

            // 리그/컵/네이션 컵 최초 정보.
            waitCupModeInit = false;
            NetManager.Instance.CupModeInfo(NetCupModeInfoResult);

            waitScoutInfo = false;
            NetManager.Instance.ScoutInfo(NetScoutInfoResult);

            // 우편함 정보
            if (GameManager.Instance.comeBackInActivityCheckPost)
            {
                waitPostInfo = false;
                NetManager.Instance.LoadPostBoxRequest(NetLoadPostBoxResult);
            }
            else
            {
                waitPostInfo = true;
            }

            waitTimeBoxInfo = false;
            NetManager.Instance.TimeBoxInfo_Request(NetTimeBoxInfoResult);

            // 광고배너 정보
            waitAdvBanner = false;
            NetManager.Instance.AdvBanner_Request(NetAdvBannerResult);
        }
    }

    void NetTimeBoxInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitTimeBoxInfo = true;
        }
    }

    void NetAdvBannerResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitAdvBanner = true;
        }
    }

    void NetCupModeInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitCupModeInit = true;
        }
    }

    void NetDetailTacticsLoadRequest(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitDetailTacticsInfo = true;
        }
    }

    void NetScoutInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitScoutInfo = true;
        }
    }

    void NetCardBookOwnershipListResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitCardBookInfo = true;
        }
    }

    /// <summary>
    /// On success, also updates the comeback-user post information after marking the post data
    /// ready.
    /// </summary>
    void NetLoadPostBoxResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitPostInfo = true;
            GameManager.Instance.UpdateComeBackUserPostInfo();
        }
    }

    /// <summary>
    /// waitMaskLevelUp is set true before CheckMaskLevelup, so the gate does not wait for
    /// CallbackCombineMaskResult.
    /// </summary>
    void NetSpecialModeInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitMaskAndSpecialInfo = true;

            waitMaskLevelUp = true;
            GameManager.Instance.CheckMaskLevelup(CallbackCombineMaskResult);
        }
    }

    void NetLiveBattleInfoResult(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            waitLiveBattleInfo = true;
        }
    }

    /// <summary>
    /// Sets its gate flag whether the registration succeeded or not.
    /// </summary>
    void NetRegisterChattingCacheResult(bool bSuccess, int resultValue)
    {
        waitChattingCache = true;
    }

    void CallbackCombineMaskResult(bool bSuccess)
    {
        waitMaskLevelUp = true;
    }

    void RegisterRankingResult(bool success, int value)
    {
        if (success)
        {
            rankingInitialized = true;
            NetManager.Instance.SupercupInfoRequest(NetSupercupInfoResult);
        }
    }

    public void NetSupercupInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitSupercupInfo = true;
        }
    }

    public void NetInvitePointResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitInvitePoint = true;
        }
    }

    public void NetLoadPlayerCardLockResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitPlayerLockList = true;
        }
    }

    /// <summary>
    /// Only resultValue 1 moves on to the not-installed friend list; any other value is logged and
    /// the chain stops.
    /// </summary>
    public void NetMyFriendInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if (resultValue == 1)
            {
                tryNetMyNotInstallFriendList = true;
            }
            else
            {
                Debug.Log("error7");
            }
        }
    }

    /// <summary>
    /// Only resultValue 1 starts the in-game friend requests; other values are logged and the chain
    /// stops.
    /// </summary>
    public void NetMyNotInstallFriendInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if (resultValue == 1)
            {
                tryNetIngameFriendList = true;
            }
            else
            {
                Debug.Log("error7");
            }
        }
    }

    void NetBingoInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            tryNetMyMissionInfo = true;
        }
    }

    /// <summary>
    /// Raises the equipment check and sends the group battle win request. It also starts nation
    /// club checks, and when the collabo monster event is on, it requests the collabo score. With
    /// the event off, the collabo gate is marked done immediately.
    /// </summary>
    public void NetMyMissionInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            tryNetErrorEquipInfo = true;
            waitGroupBattleContinueWinCount = false;
            NetManager.Instance.GroupBattleContinueWinInfoRequest(GroupBattleConinueWinInfoResult, false);

            GameManager.Instance.CheckNationClubPlayerInfo();
            GameManager.Instance.myNationClubInfoStart = true;

            if (GameManager.Instance.collaboMonsterEvent)
            {
                waitCollaboInfo = false;
                NetManager.Instance.MonsterCollaboScoreRequest((success, value) =>
                {
                    if(success)
                    {
                        waitCollaboInfo = true;
                    }
                });
            }
            else
            {
                waitCollaboInfo = true;
            }
        }
    }

    public void GroupBattleConinueWinInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            waitGroupBattleContinueWinCount = true;
        }
    }

    /// <summary>
    /// Only the PC login path opens the lobby from here; after sign-in, the lobby button must be
    /// pressed.
    /// </summary>
    public void NetRemoveErrorEquipInfoResult(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if(signinWithDraveLio3 == false)
            {
                goToMainLobby = true;
            }
        }
    }

    /// <summary>
    /// tryEventRecord is set on success, but nothing in this class reads it and the lobby gate does
    /// not check it.
    /// </summary>
    public void ResAllEventRecord_fromNet(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            tryEventRecord = true;
            Debug.Log(" ResAllEventRecord_fromNet - 수신성공 ");
        }
        else
        {
            Debug.Log(" ResAllEventRecord_fromNet - 수신실패");
        }
    }
}
