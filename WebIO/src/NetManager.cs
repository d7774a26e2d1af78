/*
 * Routes the game's web requests through one persistent WebClient and hands each reply back to its
 * caller as a (success, value) pair. A request method stores the caller's delegate in a slot
 * indexed by CallBackType. SendMessageToServer keeps the request and its reply handler in matching
 * slots so the same packet can be sent again. Each reply handler passes the raw string to
 * CheckResult, which decrypts and deserializes it and opens the error popup for timeouts,
 * unreadable data or login failures. The handler then calls ProcessCallBack, which counts
 * consecutive failures, resends on -100 and otherwise frees the slots before invoking the
 * delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WebIO;
using PacketLib;
using SimpleJSON;
using ChaGuPacketLib;
using ChaGuPacketLib.WebRes;

public partial class NetManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for the singleton; OnDestroy sets it back to null so the next Instance access
    /// searches the scene again.
    /// </summary>
    private static NetManager _instance = null;
    /// <summary>
    /// Lazily resolves the singleton: it first looks for an existing NetManager in the scene and
    /// only creates a new GameObject carrying one when none is found, so every caller shares one
    /// WebClient and one set of callback slots.
    /// </summary>
    public static NetManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(NetManager)) as NetManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("NetManager");
                    _instance = container.AddComponent<NetManager>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// resultValue carries the outcome code: negative values are treated as errors by
    /// ProcessCallBack (-100 resends, -1 only counts), while positive values such as 2, 3 or 4 are
    /// delivered to the caller even when bSuccess is false.
    /// </summary>
    public delegate void CallBackFunc(bool bSuccess, int resultValue);
    /// <summary>
    /// One pending delegate per CallBackType; a second request of the same type before the reply
    /// arrives overwrites the slot, so only the latest delegate is invoked.
    /// </summary>
    CallBackFunc[] callbackFuncs;
    /// <summary>
    /// Last request sent per type, kept so ReSendMessageToServer can send the identical packet
    /// again after a timeout or a -100 failure.
    /// </summary>
    WebRequestBase[] saveRequestData;
    OnWebResult[] saveResultFunc;
    /// <summary>
    /// The type of the current run of failures; CallBackType.MAX is used as the value for no run,
    /// since it is one past the last array index.
    /// </summary>
    CallBackType continueErrorType = CallBackType.MAX;
    int continueErrorCount = 0;
    /// <summary>
    /// Counts empty (timeout) responses in CheckResult; it returns to 0 once a response parses and
    /// is not a login failure.
    /// </summary>
    int continueTimeoutCount;

    public WebClient webClient;
    /// <summary>
    /// Overwritten by the client version reply and copied into the login request's m_bSSL flag.
    /// </summary>
    public bool loginSSL = true;
    /// <summary>
    /// Set only by LoginResult, and cleared again by GotoFirstSceneByNetworkError or when the
    /// account reports m_WithDraw.
    /// </summary>
    public bool bLoginSuccess = false;
    
    /// <summary>
    /// Stays null until InitErrorPopup finds the popup in the scene; until then every popup call in
    /// this class does nothing and IsOpenErrorPopup returns false.
    /// </summary>
    NetworkErrorPopup networkErrorPopup = null;

    public List<string> multiDeletePlayerIdList = new List<string>();

    public string tempSaveDataString = string.Empty;

    // RC8_010_4 AABCDD Offline ReservedBug
    public Int32 reserved_TeamManagingMain_ChangeDataResultTeamPower = -1;
    Int32 friendyMatch_RetryFindCount = 0;

    public NetManager()
    {
        // All three arrays share the length CallBackType.MAX, so any CallBackType cast to int
        // other than MAX is a valid index into each of them.
        callbackFuncs = new CallBackFunc[(int)CallBackType.MAX];
        saveRequestData = new WebRequestBase[(int)CallBackType.MAX];
        saveResultFunc = new OnWebResult[(int)CallBackType.MAX];
    }

    void Awake()
    {
        // Keeps the manager, its WebClient and any pending callbacks alive across scene loads.
        DontDestroyOnLoad(gameObject);

        // The WebClient is added to this same GameObject, so it shares the manager's lifetime.
        webClient = gameObject.AddComponent<WebClient>();

        for (int i = 0; i < callbackFuncs.Length; ++i)
        {
            callbackFuncs[i] = null;
            saveRequestData[i] = null;
            saveResultFunc[i] = null;
        }

        bLoginSuccess = false;
    }

    public string GetSaveRandK()
    {
        if (webClient != null)
        {
            return webClient.SaveRandK;
        }
        return "";
    }

    public void InitErrorPopup()
    {
        if (networkErrorPopup != null)
        {
            return;
        }
        // Searches for the popup once by fixed hierarchy path and child name; if either is missing
        // the field stays null and a later call can try again.
        GameObject anchor = GameObject.Find("ScreenCoverCamera/ScreenCamera/ScreenAnchor");
        if (anchor != null)
        {
            for (int i = 0; i < anchor.transform.childCount; ++i)
            {
                Transform childTF = anchor.transform.GetChild(i);
                if (childTF.name == "NetworkErrorPopup")
                {
                    networkErrorPopup = childTF.gameObject.GetComponent<NetworkErrorPopup>();
                    break;
                }
            }
        }
    }

    private bool IsOpenErrorPopup()
    {
        if (networkErrorPopup != null)
        {
            return networkErrorPopup.IsOpenErrorPopup();
        }
        return false;
    }

    public void OpenErrorPopup(string text, int sendType, int openType)
    {
        if (networkErrorPopup != null)
        {
            networkErrorPopup.OpenPanel(text, sendType, openType);
        }
    }

    private void CloseErrorPopup()
    {
        if (networkErrorPopup != null)
        {
            networkErrorPopup.ClosePopup();
        }
    }

    /// <summary>
    /// Called with the sendType and openType that were passed to OpenErrorPopup. Open type 2
    /// resends the saved packet for that type, type 200 does nothing, and types 1, 3, 100, 101 and
    /// 201 all return to the first scene.
    /// </summary>
    public void ProcessErrorPopup(int sendType, int openType)
    {
        // 1. Fail -> First Scene
        if (openType == 1)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
        // 2. Timeout -> Request Process
        else if (openType == 2)
        {
            ReSendMessageToServer(sendType);
        }
        // 3. Fail Count -> First Scene
        else if (openType == 3)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
        // 100. Fail Login   // 해당 계정에서 문제가 생겼을 경우
        else if (openType == 100)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
        // 101. Ban   // 유저 계정에 BAN 설정한 경우
        else if (openType == 101)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
        // 200. WorldCup Msg Close //월드컵 종료된 경우 -> 패킷 처리안함.
        else if (openType == 200)
        {
        }
        // 201. CRC Error
        else if (openType == 201)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
    }

    /// <summary>
    /// Reports false when there is no WebClient, so callers cannot tell a missing client from an
    /// idle one.
    /// </summary>
    public bool IsBusy()
    {
        if (webClient != null)
        {
            return webClient.IsBusy();
        }
        return false;
    }

    public void SetGameSvrUrl(string sURL)
    {
        if (webClient != null)
        {
            webClient.GameSvrURL = sURL;
            Debug.Log("serverIpPort : " + sURL);
        }
        else
        {
            Debug.Log("fail set serverIpPort (webClient is null)");
        }
    }
    public string GetGameSvrUrl()
    {
        if (webClient != null)
        {
            return webClient.GameSvrURL;
        }
        return string.Empty;
    }

    /// <summary>
    /// Clearing _instance lets the Instance getter rebuild the manager if something asks for it
    /// after destruction.
    /// </summary>
    void OnDestroy()
    {
        networkErrorPopup = null;
        webClient = null;

        _instance = null;
    }

    /// <summary>
    /// Gate between a parsed reply and the caller's delegate. Only a failure with a negative value
    /// is treated as a network error; any other outcome resets the error run and is delivered.
    /// </summary>
    private void ProcessCallBack(CallBackType callbackType, bool bSuccess, int resultValue)
    {
        // Example: three consecutive -100 failures for LOGIN raise the count to 1, 2 and 3 and
        // resend each time. A failure of another type restarts the count at 1 for that type, and
        // the tenth consecutive failure of one type opens popup type 3 instead of resending.
        if (bSuccess == false && resultValue < 0)
        {
            if (continueErrorType != callbackType)
            {
                continueErrorType = callbackType;
                continueErrorCount = 1;
            }
            else
            {
                ++continueErrorCount;
            }

            if (continueErrorCount >= 10)
            {
                OpenErrorPopup(GameManager.Instance.GetLocalizationSystemTxt(3005), (int)callbackType, 3);
                return;   // Offline Mode라면 이쪽으로 들어오면 안됨(return before)
            }
            else if(resultValue == -100)
            {
                ReSendMessageToServer((int)callbackType);
                return; // Offline Mode라면 이쪽으로 들어오면 안됨(return before)
            }
            // Other negative values, such as -1 from a null CheckResult, only count toward the
            // run; the delegate stays registered and the saved packet is kept for a resend from
            // the popup.
            return;
        }
        else
        {
            continueErrorType = CallBackType.MAX;
            continueErrorCount = 0;
        }

        // The saved packet is cleared first, so a ReSendMessageToServer for this type after
        // delivery finds nothing to send.
        ClearSavePacket((int)callbackType);;

        CallBackFunc callBackFunc = callbackFuncs[(int)callbackType];
        // The slot is emptied before the delegate runs, so a delegate that starts a new request of
        // the same type keeps its new registration.
        callbackFuncs[(int)callbackType] = null;
        if (callBackFunc != null)
        {
            callBackFunc(bSuccess, resultValue);
        }
    }

    /// <summary>
    /// Returns null whenever the reply must not reach the normal handling: when an error popup is
    /// already open, on an empty response, on an unreadable payload and on every Fail_Login result.
    /// Callers answer null with ProcessCallBack(false, -1).
    /// </summary>
    public T CheckResult<T>(string funcName, string resString, int sendType) where T : WebResultBase
    {
        T dat = null;
        if (IsOpenErrorPopup() == true)
        {
            return null;
        }

        // An empty string stands for a timeout or network error; popup type 2 lets the player
        // trigger a resend through ProcessErrorPopup.
        if (string.IsNullOrEmpty(resString) == true)
        {
            ++continueTimeoutCount;

            if (continueTimeoutCount == 0)
            {
                ReSendMessageToServer(sendType);
            }
            else
            {
                OpenErrorPopup(GameManager.Instance.GetLocalizationSystemTxt(3006), sendType, 2);
            }

            string text = "[" + funcName + "] Timeout or Network Error";

            Debug.Log(text);

            return null;
        }

        // Only PLAY_RANDOM replies are decoded by hand from JSON; for every other type
        // CheckJsonErrorPacket returns null and the generic deserializer runs with the current key
        // and IV.
        dat = CheckJsonErrorPacket<T>(resString, sendType);
        if (dat == null)
            dat = PacketMethods.DeSerialize<T>(webClient.CryptKey, webClient.CryptIV, resString);

        if (dat == null)
        {
            OpenErrorPopup(GameManager.Instance.GetLocalizationSystemTxt(3007), sendType, 1);
            return null;
        }

        ResultMsg resultMsg = null;
        // The lookup only chooses the log text; a m_nResKey missing from ResInfo.msgDic is still
        // processed.
        if(ResInfo.msgDic.TryGetValue(dat.m_nResKey, out resultMsg) == true)
        {
            if(dat.m_nResKey == 0)
            {
                Debug.Log("[" + funcName + "] " + resultMsg.msg + "  /   " + dat.m_nResKey);
            }
            else
            {
                Debug.LogWarning("[" + funcName + "] " + resultMsg.msg + "  /   " + dat.m_nResKey);
            }
        }
        else
        {
            Debug.Log(string.Format("[{0}] 알수없음({1})", funcName, dat.m_nResKey));
        }

        // 네스킬주소 로그
        FenretoLogManager.Instance.SetWebServerIP(dat.m_IPAddress);

        // Login failures are split by m_nResKey into the ban popup (101), the 1201 popup (201) and
        // a generic popup (100). ProcessErrorPopup sends all three back to the first scene.
        if (dat.m_nResult == WebResultBase.Fail_Login)
        {
            if (dat.m_nResKey == ResInfo.E_BannedAccount)  // 해당 계정이 밴인 경우
            {
                WebResLogin loginResult = dat as WebResLogin;
                // The format text receives the ban reason and the expiry year, month and day as
                // arguments 0 to 3.
                string err = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3008), loginResult.m_sBannedReason, loginResult.m_tBanExpireDateTime.Year, loginResult.m_tBanExpireDateTime.Month, loginResult.m_tBanExpireDateTime.Day);
                OpenErrorPopup(err, sendType, 101);
                return null;
            }
            else if (dat.m_nResKey == 1201)
            {
                // CRC Error, send NGMD
                KakaoFenreto.Instance.NmssMid_SendDetectAppFalsification();
                OpenErrorPopup(GameManager.Instance.GetLocalizationSystemTxt(3009), sendType, 201);
                return null;
            }
            else
            {
                string text = "ResKey " + dat.m_nResKey + " Error Type : " + funcName;
                FenretoLogManager.Instance.DebugLog(text);

                OpenErrorPopup(GameManager.Instance.GetServerNetworkErrorMessage(dat.m_nFailLoginVal) + string.Format(" ({0})", dat.m_nResKey), sendType, 100);
                return null;
            }
        }

        // Reached only by a reply that was parsed and is not a login failure, so the timeout count
        // restarts and any open popup closes.
        continueTimeoutCount = 0;
        CloseErrorPopup();
        
        // 월드컵 종료시 패킷 무시
        // 특별한 상황으로 반드시 팝업창이 나와야한다...
        if (dat.m_nResult == WebResultBase.Fail && dat.m_nResKey == 1501)
        {
            // A Fail with key 1501 shows popup type 200, which ProcessErrorPopup ignores when it
            // closes.
            OpenErrorPopup(GameManager.Instance.GetLocalizationSystemTxt(3010), sendType, 200);
            
            // 1. 패킷 처리 무시하는 코드
            ProcessCallBack((CallBackType)sendType, false, 9999);
            // The delegate has already been called with (false, 9999); because 9999 is positive,
            // ProcessCallBack delivers it and clears the slot. The overwritten m_nResult keeps the
            // caller's Success and Fail branches from running, provided neither constant equals
            // this value.
            dat.m_nResult = -987456;
        }

        

        return dat;
    }

    /// <summary>
    /// Builds a WebRes_WorldCupInfo by hand from decrypted JSON for PLAY_RANDOM only and returns
    /// null for every other sendType. The result becomes null if T cannot hold a
    /// WebRes_WorldCupInfo.
    /// </summary>
    private T CheckJsonErrorPacket<T>(string resString, int sendType) where T : WebResultBase
    {
        T dat = null;
        // The payload is decrypted with the same CryptKey and CryptIV the login response
        // copied into webClient, so it decodes only after a successful login.
        if (sendType == (int)CallBackType.PLAY_RANDOM)
        {
            string decrypted = Crypt.Decrypt(resString, webClient.CryptKey, webClient.CryptIV);
            JSONNode node = JSON.Parse(decrypted);
            WebRes_WorldCupInfo webResult = new WebRes_WorldCupInfo();
            webResult.m_nFailLoginVal = node["m_nFailLoginVal"].AsInt;
            webResult.m_nResKey = node["m_nResKey"].AsInt;
            webResult.m_nResult = node["m_nResult"].AsInt;

            webResult.m_WorldCupCoin = node["m_WorldCupCoin"].AsInt;
            
            JSONNode serverTime = node["m_tServerTime"];
            int year = 0, month = 0, day = 0, hour = 0, min = 0, sec = 0;
            // Fixed character positions: month at 0-1, day at 3-4, year at 6-9, hour at 11-12,
            // minutes at 14-15 and seconds at 17-18. A value shorter than 19 characters throws
            // from Substring, and a field that fails to parse stays 0, which makes the DateTime
            // constructor throw for month or day.
            int.TryParse(serverTime.Value.Substring(0, 2), out month);
            int.TryParse(serverTime.Value.Substring(3, 2), out day);
            int.TryParse(serverTime.Value.Substring(6, 4), out year);
            int.TryParse(serverTime.Value.Substring(11, 2), out hour);
            int.TryParse(serverTime.Value.Substring(14, 2), out min);
            int.TryParse(serverTime.Value.Substring(17, 2), out sec);
            webResult.m_tServerTime = new System.DateTime(year, month, day, hour, min, sec);
            

            JSONNode worldCupList = node["m_WorldCupInfoList"];
            webResult.m_WorldCupInfoList = new List<PktStruct.WORLDCUP_SCHEDULE>();
            int infoListCount = worldCupList.Count;
            for (int loop = 0; loop < infoListCount; ++loop)
            {
                JSONNode worldCupListNode = worldCupList[loop];
                // Missing entries are skipped, so the list can be shorter than worldCupList.Count.
                if (worldCupListNode == null) continue;

                PktStruct.WORLDCUP_SCHEDULE data;
                data = new PktStruct.WORLDCUP_SCHEDULE();
                // The flags arrive as JSON integers and are narrowed to byte; values outside 0-255
                // keep only their low 8 bits.
                data.isHighGradeClear = (byte)worldCupListNode["isHighGradeClear"].AsInt;
                data.isLowGradeClear = (byte)worldCupListNode["isLowGradeClear"].AsInt;
                data.isNormalGradeClear = (byte)worldCupListNode["isNormalGradeClear"].AsInt;
                data.nationCode = worldCupListNode["nationCode"].AsInt;
                data.result_type = (byte)worldCupListNode["result_type"].AsInt;

                webResult.m_WorldCupInfoList.Add(data);
            }
            JSONNode boosterNode = node["m_RandomBoosterItem"];
            webResult.m_RandomBoosterItem = new PktStruct.PLAY_RANDOM_ITEM();
            webResult.m_RandomBoosterItem.m_nItem1 = boosterNode["m_nItem1"].AsInt;
            webResult.m_RandomBoosterItem.m_nItem2 = boosterNode["m_nItem2"].AsInt;

            JSONNode rewardHistList = node["m_RewardHistList"];
            webResult.m_RewardHistList = new List<PktStruct.WORLDCUP_REWARD_HIST>();
            infoListCount = rewardHistList.Count;
            for (int loop = 0; loop < infoListCount; ++loop)
            {
                JSONNode rewardHistNode = rewardHistList[loop];
                if (rewardHistNode == null) continue;

                PktStruct.WORLDCUP_REWARD_HIST data;
                data = new PktStruct.WORLDCUP_REWARD_HIST();
                data.isRewardRecv = (byte)rewardHistNode["isRewardRecv"].AsInt;
                data.rewardCode = (byte)rewardHistNode["rewardCode"].AsInt;

                webResult.m_RewardHistList.Add(data);
            }

            dat = webResult as T;
        }
        return dat;
    }


    /// <summary>
    /// Drops every pending delegate and saved packet so that no reply arriving after the reset
    /// reaches a caller, then closes the popup and reinitialises the WebClient.
    /// </summary>
    public void GotoFirstSceneByNetworkError()
    {
        // Request Callback 모두 취소
        for (int i = 0; i < callbackFuncs.Length; ++i)
        {
            callbackFuncs[i] = null;
            saveRequestData[i] = null;
            saveResultFunc[i] = null;
        }

        bLoginSuccess = false;
        continueErrorCount = 0;
        CloseErrorPopup();

        // webClient 비우기
        if (webClient != null)
        {
            webClient.Init();
        }
    }

    /// <summary>
    /// The request and handler are saved before the send, so a reply that reports a timeout can
    /// resend through the popup or through ProcessCallBack.
    /// </summary>
    void SendMessageToServer(WebRequestBase sendPacket, OnWebResult callBackFunc, int sendType)
    {
        // For Error Popup
        saveRequestData[sendType] = sendPacket;
        saveResultFunc[sendType] = callBackFunc;

        webClient.Request(sendPacket, callBackFunc);
    }

    /// <summary>
    /// Sends only when both the request and the handler are saved; a half-filled slot is cleared
    /// instead. After a delivered reply both are null, so a late resend for that type does nothing.
    /// </summary>
    void ReSendMessageToServer(int sendType)
    {
        if (saveRequestData[sendType] != null && saveResultFunc[sendType] != null)
        {
            SendMessageToServer(saveRequestData[sendType], saveResultFunc[sendType], sendType);
        }
        else
        {
            saveRequestData[sendType] = null;
            saveResultFunc[sendType] = null;
        }
    }

    void ClearSavePacket(int sendType)
    {
        saveRequestData[sendType] = null;
        saveResultFunc[sendType] = null;
    }

    // client value +1 = server value
    byte ClientToServerOptionValue(int clientValue)
    {
        // Example: client value 2 becomes server value 3. The byte cast keeps only the low 8 bits,
        // so 255 becomes 0.
        return (byte)(clientValue + 1);
    }

    /// <summary>
    /// Reverses ClientToServerOptionValue for non-zero input (3 becomes 2). A server value of 0
    /// maps to baseValue instead, 1 by default.
    /// </summary>
    public static int ServerToClientOptionValue(byte serverValue, byte baseValue = 1)
    {
        if (serverValue > 0)
        {
            serverValue -= 1;
        }
        else
        {
            serverValue = baseValue;
        }
        return (int)serverValue;
    }

    #region WEB

    public void ClientVersionRequest(CallBackFunc del)
    {
        // The delegate is registered before the send, so it is in place when the reply handler
        // runs.
        callbackFuncs[(int)CallBackType.CHECK_CLIENT_VERSION] = del;

        // Crypt info is reset before the first request of a session; LoginResult later copies new
        // key and IV bytes over it.
        webClient.InitCryptInfo();

        WebReqClientVersion req = new WebReqClientVersion();

        SendMessageToServer(req, ClientVersionResult, (int)CallBackType.CHECK_CLIENT_VERSION);
    }

    public void ClientVersionResult(string resString)
    {
        WebResClientVersion result = CheckResult<WebResClientVersion>("ClientVersionResult", resString, (int)CallBackType.CHECK_CLIENT_VERSION);
        if (result == null)
        {
            ProcessCallBack(CallBackType.CHECK_CLIENT_VERSION, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
			int resultValue = 0;

            // The version number holds two parts: the digits above 10^10 and the remainder below
            // it. Example: 20000010005 splits into forceVersion 2 and minorVersion 10005.
            long forceVersion = result.android_version / 10000000000;
            long minorVersion = result.android_version % 10000000000;
            
            // SSL여부 설정
            this.loginSSL = result.bLoginSSL;

			// Example with forceVersion 2 and minorVersion 10005: client version 10005 or more
			// gives 1, version 2 up to 10004 gives 2, and a lower version gives 3.
			if (GameManager.clientVersion.v >= minorVersion)
            {
				resultValue = 1;		//normal
			} 
            else if (GameManager.clientVersion.v >= forceVersion)
            {
				resultValue = 2;		//skip version
			}
            else
            {
				resultValue = 3;		//have to update
			}

            // Server time is stored together with the realtimeSinceStartup at which it arrived, so
            // elapsed time can later be added to it.
            GameManager.Instance.saveServerTime = result.server_datetime;
            GameManager.Instance.saveClientRealTimeSinceStartUp = Time.realtimeSinceStartup;

            GameManager.Instance.lastSendReChargeWhistleTime = Time.realtimeSinceStartup;

            ProcessCallBack(CallBackType.CHECK_CLIENT_VERSION, true, resultValue);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            // -100 makes ProcessCallBack resend the version request until the tenth consecutive
            // failure opens the popup instead.
            ProcessCallBack(CallBackType.CHECK_CLIENT_VERSION, false, -100);
        }
    }

    public void SecurityCertRequest(CallBackFunc del, string certValue)
    {
        callbackFuncs[(int)CallBackType.SECURITY_CERT] = del;

        WebReqCert req = new WebReqCert();
        req.m_Content.m_sCertValue = certValue;

        SendMessageToServer(req, SecurityCertResult, (int)CallBackType.SECURITY_CERT);
    }

    public void SecurityCertResult(string resString)
    {
        WebResCert result = CheckResult<WebResCert>("SecurityCertResult", resString, (int)CallBackType.SECURITY_CERT);
        if (result == null)
        {
            ProcessCallBack(CallBackType.SECURITY_CERT, false, -1);
            return;
        }


        if (result.m_nResult == WebResultBase.Success)
        {
            // On success the result value depends only on m_nResKey: 1202 gives 1, 1201 gives 2
            // and any other key gives 3.
            if (result.m_nResKey == 1202)
            {
                ProcessCallBack(CallBackType.SECURITY_CERT, true, 1);
            }
            else if (result.m_nResKey == 1201)
            {
                ProcessCallBack(CallBackType.SECURITY_CERT, true, 2);
            }
            else
            {
                ProcessCallBack(CallBackType.SECURITY_CERT, true, 3);
            }
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.SECURITY_CERT, false, -100);
        }
    }

    public void UnregisterRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.UNREGISTER] = del;

        WebReqWithDraw req = new WebReqWithDraw();
        req.m_Content.m_WithDraw = 1;

        SendMessageToServer(req, UnregisterResult, (int)CallBackType.UNREGISTER);
    }

    public void UnregisterResult(string resString)
    {
        WebResWithDraw result = CheckResult<WebResWithDraw>("UnregisterResult", resString, (int)CallBackType.UNREGISTER);
        if (result == null)
        {
            ProcessCallBack(CallBackType.UNREGISTER, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            // The withdrawal is passed to the log manager before the caller's delegate runs.
            FenretoLogManager.Instance.Withdrawal();
            ProcessCallBack(CallBackType.UNREGISTER, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.UNREGISTER, false, -100);
        }
    }

    public void CancelUnRegisterRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.CANCEL_UNREGISTER] = del;

        WebReqCancelWithDraw req = new WebReqCancelWithDraw();
        req.m_Content.m_CancelWithDraw = 1;

        SendMessageToServer(req, CancelUnRegisterResult, (int)CallBackType.CANCEL_UNREGISTER);
    }

    public void CancelUnRegisterResult(string resString)
    {
        WebResCancelWithDraw result = CheckResult<WebResCancelWithDraw>("CancelUnRegisterResult", resString, (int)CallBackType.CANCEL_UNREGISTER);
        if (result == null)
        {
            ProcessCallBack(CallBackType.CANCEL_UNREGISTER, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CANCEL_UNREGISTER, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            ProcessCallBack(CallBackType.CANCEL_UNREGISTER, false, -100);
        }
    }

    public void LoginRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.LOGIN] = del;

        WebReqLogin req = new WebReqLogin();
        // Uses the SSL flag taken from the client version reply; it stays true if that reply never
        // arrived.
        req.m_bSSL = loginSSL;
        req.m_Content.m_nPubType = (int)0;
        req.m_Content.m_sPubID = KakaoManager.Instance.myUserId;
        req.m_Content.m_sProfileUrl = KakaoManager.Instance.myProfileUrl;
        req.m_Content.m_nVersion = GameManager.clientVersion.v;
        req.m_Content.m_nOSType = (int)0; // Android
        req.m_Content.m_nStoreType = (int)0; // Android
		
        // The WebClient is reset before the login is sent, and LoginResult then refills its
        // SaveRandK, key and IV.
        webClient.Init();

        SendMessageToServer(req, LoginResult, (int)CallBackType.LOGIN);
    }

    public void LoginResult(string resString)
    {
        WebResLogin result = CheckResult<WebResLogin>("LoginResult", resString, (int)CallBackType.LOGIN);
        if (result == null)
        {
            ProcessCallBack(CallBackType.LOGIN, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            webClient.SaveRandK = result.m_sUTeamIax;
            // Copies exactly Crypt.CRYPT_KEY_LEN and Crypt.CRYPT_IV_LEN bytes into the WebClient's
            // existing arrays. Later replies are decrypted with these bytes in CheckResult and
            // CheckJsonErrorPacket, and BlockCopy throws if a source array is shorter.
            System.Buffer.BlockCopy(result.m_sTeamIax, 0, webClient.CryptKey, 0, Crypt.CRYPT_KEY_LEN);
            System.Buffer.BlockCopy(result.m_sFlowIax, 0, webClient.CryptIV, 0, Crypt.CRYPT_IV_LEN);

            GameManager.Instance.tempSecurityToken = result.m_sToken;

            Debug.Log(string.Format("### 지난번 로그인 시간 : {0} {1}", result.m_tLastLoginDate.ToShortDateString(), result.m_tLastLoginDate.ToShortTimeString()));
            GameManager.Instance.myLastLoginDate = result.m_tLastLoginDate;
            GameManager.Instance.comeBackInActivityUser = result.m_nQuiescenceStatus == 1;
            GameManager.Instance.comeBackInActivityUserAMatchPlayCount.v = result.m_nAMatchCount;

            //=============================================================================================
            // 옵션 세팅

            GameManager.Instance.gameOption.pushGiftMessage = result.m_tClientOptionInfo.m_nRecvGameMsgFlag == 1;
            GameManager.Instance.gameOption.pushBoastMessage = result.m_tClientOptionInfo.m_nRecvBoastMsgFlag == 1;
            GameManager.Instance.gameOption.publicKakaoProfileImage = result.m_tClientOptionInfo.m_nOpenImageFlag == 1;;

            GameManager.Instance.gameOption.autoUseGameSpeedItem = result.m_tClientOptionInfo.m_nAutoUseSpeedItem == 1;
            // The mask option is stored in the server's shifted form and is converted back before
            // it is compared with VALUE_ON.
            GameManager.Instance.gameOption.showMask = ServerToClientOptionValue(result.m_tClientOptionInfo.m_nMaskVisible) == (int)OPT_VALUE.VALUE_ON;

            GameManager.Instance.taticsType                 = result.m_tClientOptionInfo.m_nGroupBtlAtkDefType;
            GameManager.Instance.tacticsAttack              = result.m_tClientOptionInfo.m_nAttackTactic;
            GameManager.Instance.tacticsDefense             = result.m_tClientOptionInfo.m_nDefenceTactic;
            GameManager.Instance.tacticsShoot               = result.m_tClientOptionInfo.m_nShootTactic;
            GameManager.Instance.tacticsPass                = result.m_tClientOptionInfo.m_nPassTactic;
            GameManager.Instance.tacticsBreakthrough        = result.m_tClientOptionInfo.m_nBreakthroughTactic;
            //=============================================================================================


            // 이벤트에 관한 정보를 서버에게 받아와 저장
            if (result.m_cEventRecordList != null)
            {
                // The records are appended rather than replacing the list, so each successful
                // login adds its own copy.
                GameManager.Instance.m_cEventRecordList.AddRange(result.m_cEventRecordList);
            }

            // A pending withdrawal takes priority over every m_nResKey: the caller gets 4 and
            // bLoginSuccess stays false. Otherwise the result is 1 for key 0, 3 for no team data
            // (the team name is also stored) and 2 for no team name.
            if (result.m_WithDraw == 1)
            {
                bLoginSuccess = false;
                ProcessCallBack(CallBackType.LOGIN, true, 4);
            }
            else if (result.m_nResKey == 0)
            {
                bLoginSuccess = true;
                ProcessCallBack(CallBackType.LOGIN, true, 1);
            }
            else if (result.m_nResKey == ResInfo.E_NoTeamData)
            {
                bLoginSuccess = true;
                GameManager.Instance.myTeamName = result.m_sPCName;
                ProcessCallBack(CallBackType.LOGIN, true, 3);
            }
            else if (result.m_nResKey == ResInfo.E_NoTeamName)
            {
                bLoginSuccess = true;
                ProcessCallBack(CallBackType.LOGIN, true, 2);
            }
        }
        else
        {
            // Unlike the other handlers, every non-success result lands here, and -100 sends the
            // login again.
            ProcessCallBack(CallBackType.LOGIN, false, -100);
        }
    }

    public void PCIDRequest(CallBackFunc del)
    {
        callbackFuncs[(int)CallBackType.PC_ID] = del;

        WebReqPCID req = new WebReqPCID();

        SendMessageToServer(req, PCIDResult, (int)CallBackType.PC_ID);
    }

    public void PCIDResult(string resString)
    {
        WebResPCID result = CheckResult<WebResPCID>("PCIDResult", resString, (int)CallBackType.PC_ID);
        if (result == null)
        {
            ProcessCallBack(CallBackType.PC_ID, false, -1);
            return;
        }

        // Only a success reply calls the delegate; after a Fail result the delegate stays
        // registered in its slot.
        if (result.m_nResult == WebResultBase.Success)
        {
            FenretoLogManager.Instance.SetPCID(result.m_nPC_ID);

            // Client Log Setting
            FenretoLogManager.Instance.UserAchieveInfo();
            ProcessCallBack(CallBackType.PC_ID, true, 1);
        }
    }

    public void CheckTeamNameRequest(CallBackFunc del, string teamName)
    {
        callbackFuncs[(int)CallBackType.CHECK_TEAM_NAME] = del;

        WebReqCheckTeamName req = new WebReqCheckTeamName();
        req.m_Content.m_sPCName = teamName;

        SendMessageToServer(req, CheckTeamNameResult, (int)CallBackType.CHECK_TEAM_NAME);
    }

    public void CheckTeamNameResult(string resString)
    {
        WebResCheckTeamName result = CheckResult<WebResCheckTeamName>("CheckTeamNameResult", resString, (int)CallBackType.CHECK_TEAM_NAME);
        if (result == null)
        {
            ProcessCallBack(CallBackType.CHECK_TEAM_NAME, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            ProcessCallBack(CallBackType.CHECK_TEAM_NAME, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            // The name rejections use positive values 2 to 4, so ProcessCallBack delivers them to
            // the caller without counting an error. Any other failure key gives -100 and a resend.
            if (result.m_nResKey == ResInfo.E_ExistPCName)
            {
                //사용중인 팀 이름입니다.
                ProcessCallBack(CallBackType.CHECK_TEAM_NAME, false, 2);
            }
            else if (result.m_nResKey == ResInfo.E_ProhibitPCName)
            {
                //사용할 수 없는 단어가 포함되어 있습니다.
                ProcessCallBack(CallBackType.CHECK_TEAM_NAME, false, 3);
            }
            else if (result.m_nResKey == ResInfo.E_LengthPCName)
            {
                //팀 이름이 최대 길이를 넘었습니다.
                ProcessCallBack(CallBackType.CHECK_TEAM_NAME, false, 4);
            }
            else
            {
                ProcessCallBack(CallBackType.CHECK_TEAM_NAME, false, -100);
            }
        }
    }

    public void CreateTeamNameRequest(CallBackFunc del, string teamName)
    {
        callbackFuncs[(int)CallBackType.CREATE_TEAM_NAME] = del;

        WebReqCreateTeamName req = new WebReqCreateTeamName();
        req.m_Content.m_sPCName = teamName;

        SendMessageToServer(req, CreateTeamNameResult, (int)CallBackType.CREATE_TEAM_NAME);
    }

    public void CreateTeamNameResult(string resString)
    {
        WebResCreateTeamName result = CheckResult<WebResCreateTeamName>("CreateTeamNameResult", resString, (int)CallBackType.CREATE_TEAM_NAME);
        if (result == null)
        {
            ProcessCallBack(CallBackType.CREATE_TEAM_NAME, false, -1);
            return;
        }

        if (result.m_nResult == WebResultBase.Success)
        {
            // A successful team name creation replaces the SaveRandK received at login.
            webClient.SaveRandK = result.m_sExtraCMOX;

            ProcessCallBack(CallBackType.CREATE_TEAM_NAME, true, 1);
        }
        else if (result.m_nResult == WebResultBase.Fail)
        {
            if (result.m_nResKey == ResInfo.E_ExistPCName)
            {
                //사용중인 팀 이름입니다.
                ProcessCallBack(CallBackType.CREATE_TEAM_NAME, false, 2);
            }
            else if (result.m_nResKey == ResInfo.E_ProhibitPCName)
            {
                //사용할 수 없는 단어가 포함되어 있습니다.
                ProcessCallBack(CallBackType.CREATE_TEAM_NAME, false, 3);
            }
            else if (result.m_nResKey == ResInfo.E_LengthPCName)
            {
                //팀 이름이 최대 길이를 넘었습니다.
                ProcessCallBack(CallBackType.CREATE_TEAM_NAME, false, 4);
            }
            else
            {
                ProcessCallBack(CallBackType.CREATE_TEAM_NAME, false, -100);
            }
        }
    }

    /// <summary>
    /// Character cards are sent in a fixed order: manager first, then main players, then
    /// substitutes. Example: manager 7, main players [1, 2] and substitutes [3] give the list [7,
    /// 1, 2, 3].
    /// </summary>
    public void CreateTeamRequest(CallBackFunc del, int manager, int uniform, int[] mainPlayers, int[] subPlayers, int emblemIndex, float organization, int teamPower)
    {
        callbackFuncs[(int)CallBackType.CREATE_TEAM] = del;

        WebReqCreateTeam req = new WebReqCreateTeam();
        req.m_Content.m_nUnitformCard = uniform;
        req.m_Content.m_cCharacterCardList.Add(manager);
        req.m_Content.m_nEmblem = emblemIndex;
        req.m_Content.m_fOrganizationValue = organization;
        req.m_Content.m_nTeamPower = teamPower;
        for (int i = 0; i < mainPlayers.Length; ++i)
        {
            req.m_Content.m_cCharacterCardList.Add(mainPlayers[i]);
        }
        for (int i = 0; i < subPlayers.Length; ++i)
        {
            req.m_Content.m_cCharacterCardList.Add(subPlayers[i]);
        }

        SendMessageToServer(req, CreateTeamResult, (int)CallBackType.CREATE_TEAM);
    }
    #endregion
}
