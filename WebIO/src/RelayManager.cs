/*
 * Keeps one persistent client to a room relay server and steps it through a linear state machine:
 * connect to a randomly picked server, sign in with an AES-encrypted JSON user key, join a
 * channel, then relay, whisper or broadcast messages. Callers drive it by calling Connect, SignIn
 * and a join method in turn. Each request moves netState to a WAIT_ value, and the response
 * handler registered in Initialize moves it forward or back. Connect and sign-in retries use a
 * random wait plus a capped backoff. Three channel search modes share the join reply handler
 * through flags, and received payloads reach the game only through the three public callbacks.
 */
using marble.crypto;
using marble.gsf;
using marble.gsf.error;
using marble.gsf.protocol;
using dravelio.gsf.room_relay.protocol;
using RoomRelayClient;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RelayManager : MonoBehaviour
{
    /// <summary>
    /// The numeric order matters: the whisper and broadcast senders test netState &lt; SIGNIN, so
    /// every value from SIGNIN (4) up, including the channel wait states, counts as signed in.
    /// </summary>
    public enum NetState : int
    {
        NONE = 0,
        WAIT_CONNECT = 1,
        CONNECT = 2,
        WAIT_SIGNIN = 3,
        SIGNIN = 4,
        WAIT_JOINCHANNEL = 5,
        JOINCHANNEL = 6,
        WAIT_LEAVECHANNEL = 7,
    }
    public NetState netState = NetState.NONE;

    private static RelayManager _instance = null;
    /// <summary>
    /// Lazily finds an existing component in the scene or creates a GameObject carrying one. Adding
    /// the component runs Awake, so a created instance is initialized before it is returned.
    /// </summary>
    public static RelayManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(RelayManager)) as RelayManager;
                if (_instance == null)
                {
                    GameObject obj = new GameObject("RelayManager", typeof(RelayManager));
                    _instance = obj.GetComponent<RelayManager>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        // The manager and its open connection survive scene loads, so a single client serves the
        // whole session.
        DontDestroyOnLoad(gameObject);

        Initialize();
        reconnect = false;
    }

    void Start()
    {
    }
    void OnDestroy()
    {
        // Cleared before tearing down so the connection is not marked for reconnecting while the
        // object is destroyed.
        reconnect = false;
        DisConnect(true);
    }

    public string serverIp = string.Empty;
    public string serverPort = string.Empty;
    /// <summary>
    /// Owns the socket. It is created with the component, and the callbacks and dispatch handlers
    /// are attached to it in Initialize.
    /// </summary>
    RoomRelayClientAsync connectorWrapper = new RoomRelayClientAsync();

    public float pingPongCycleTime = 3.0f;
    private bool reconnect;
    public float reconnectWaitMinTime = 1.0f;
    public float reconnectWaitMaxTime = 3.0f;
    public float reSigninWaitMinTime = 1.0f;
    public float reSigninWaitMaxTime = 3.0f;
    /// <summary>
    /// Caps the total sign-in attempts counted in SignIn. It is reset only by
    /// GotoFirstSceneByNetworkError.
    /// </summary>
    public int maxTrySigninCount = 99999;

    public delegate void CallbackJoinChannel(int channelIndex, List<string> userList);
    public CallbackJoinChannel cbJoinChannel = null;
    public delegate void CallbackRelayMessage(string name, int msgType, byte[] msg);
    public CallbackRelayMessage cbRelayMessage = null;
    public delegate void CallbackSystemMessage(string name, int msgType, string msg);
    public CallbackSystemMessage cbSystemMessage = null;
    /// <summary>
    /// Each entry pairs a server IP (Key) with its port as text (Value). Connect does nothing while
    /// this list is empty.
    /// </summary>
    public List<KeyValuePair<string, string>> multiServerList = new List<KeyValuePair<string, string>>();
    /// <summary>
    /// -1 means not in a channel. lastChannelNo keeps the last joined channel after leaving it, so
    /// ChannelJoinLastChannel can rejoin it, and is reset only by DisConnect.
    /// </summary>
    private int currentChannelNo = -1;
    private int lastChannelNo = -1;

    /// <summary>
    /// Each entry maps an inclusive team power range (Key.Key to Key.Value) to a match channel
    /// index range (Value.Key to Value.Value). GetRandomMatchChannelIndex reads it.
    /// </summary>
    public List<KeyValuePair<KeyValuePair<int, int>, KeyValuePair<int, int>>> randomMatchTeamPowerList = new List<KeyValuePair<KeyValuePair<int, int>, KeyValuePair<int, int>>>();
    public int playChannelStartIndex;
    public int playChannelEndIndex;

    private bool findMatchingChannel = false;
    private int findMatchingChannelCurrentNo = -1;
    private int findMatchingStartIndex = -1;
    private int findMatchingEndIndex = -1;
    private bool findMatchingWait = false;
    public float findMatchingWaitTime = 0.1f;
    private float findMatchingWaitStartTime = 0;

    private bool findEmptyPlayChannel = false;
    private int findEmptyPlayChannelCurrentNo = -1;
    private string findEmptyMyTeamName = string.Empty;
    private bool findEmptyPlayWait = false;
    public float findEmptyWaitTime = 0.1f;
    private bool findEmptyLeaveChannel = false;
    private float findEmptyWaitStartTime = 0;

    private bool joinMasterChannel = false;
    private bool joinMasterWait = false;
    private int joinMasterChannelNo = -1;
    public float joinMasterWaitTime = 0.1f;
    private bool joinMasterLeaveChannel = false;
    private float joinMasterWaitStartTime = 0;
    private bool leaveAfterJoin = false;

    public void GotoFirstSceneByNetworkError()
    {
        // Clears every retry counter and cooldown so the next session starts without backoff.
        // nextReconnectTime and nextReSigninTime are left unchanged.
        connectFailCount = 0;
        currentTrySigninCount = 0;
        failSigninCount = 0;
        continueFailCount = 0;
        continueFailWaitTime = -1;
        sendFailSigninLog = false;
        signinString = string.Empty;

        reconnect = false;
        DisConnect(true);
    }
    public void DisConnect(bool bClose)
    {
        // bClose is false when the server side already dropped the link (OnDisconnected), so only
        // the local state is reset.
        if (bClose)
            connectorWrapper.Close();

        netState = NetState.NONE;
        currentChannelNo = -1;
        lastChannelNo = -1;

        // Search flags are cleared, but their wait and leave flags are not. ClearState clears
        // those.
        findMatchingChannel = false;
        findEmptyPlayChannel = false;
        joinMasterChannel = false;
        leaveAfterJoin = false;
    }

    private float pingpongTime = 0;
    private float nextReconnectTime = 0;
    private int connectFailCount = 0;

    private int currentTrySigninCount = 0;
    private int failSigninCount = 0;
    private int continueFailCount = 0;
    private float continueFailWaitTime = -1;
    private bool sendFailSigninLog = false;
    private float nextReSigninTime = 0;

    private string signinString = string.Empty;

    public void Initialize()
    {
        connectorWrapper.SetConnectedDelegate(new RoomRelayClientAsync.ConnectedDelegate(OnConnected));
        connectorWrapper.SetDisconnectedDelegate(new RoomRelayClientAsync.DisconnectedDelegate(OnDisconnected));
        connectorWrapper.SetIdleDelegate(new RoomRelayClientAsync.IdleDelegate(OnIdle));
        connectorWrapper.SetLogDelegate(new RoomRelayClientAsync.LogDelegate(OnLog));

        // register message handler
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnSignIn),           CipherType.eNone, HMACType.eNone, new SignInRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnChannelJoin),      CipherType.eNone, HMACType.eNone, new JoinChannelRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnChannelLeave),     CipherType.eNone, HMACType.eNone, new LeaveChannelRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnChannelRelay),     CipherType.eNone, HMACType.eNone, new SendRelayMsgRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnBroadcastNoti),    CipherType.eNone, HMACType.eNone, new BroadcastNoitMsgRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnRelayMsg),         CipherType.eNone, HMACType.eNone, new RelayMsgNoti());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnWhisperMsg),       CipherType.eNone, HMACType.eNone, new WhisperMsgNoti());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnWhisperMsgRes),    CipherType.eNone, HMACType.eNone, new SendWhisperMsgRes());
        connectorWrapper.AddDispatchDelegate(new GsfDispatcher.DispatcherFunc(OnPong),             CipherType.eNone, HMACType.eNone, new Pong());
    }
    public void Connect()
    {
        // Returns early in several cases: multiplayer is turned off in config, a connection is
        // already in progress or up, no servers are configured, or the retry wait has not passed.
        if (GameManager.Instance.configShowMultiGame == false)
            return;

        if (netState != NetState.NONE)
            return;

        if (multiServerList.Count <= 0)
            return;

        if (nextReconnectTime > Time.realtimeSinceStartup)
            return;
        // The next attempt is scheduled before this one starts, so calls in between are ignored.
        // Example: with min 1, max 3 and connectFailCount 7, the backoff term is Min(7,5)=5 times
        // a value from 0.1 to 2, giving a total wait from 1.5 to 13 seconds.
        nextReconnectTime = Time.realtimeSinceStartup + UnityEngine.Random.Range(reconnectWaitMinTime, reconnectWaitMaxTime) + Mathf.Min(connectFailCount, 5) * UnityEngine.Random.Range(0.1f, 2);

        // server list 에서 랜덤하게 추출
        KeyValuePair<string, string> serverAddress = multiServerList[UnityEngine.Random.Range(0, multiServerList.Count)];
        serverIp = serverAddress.Key;
        serverPort = serverAddress.Value;
        reconnect = true;

        int port = 0;
        // If the port text does not parse, port stays 0 and the connect is still attempted.
        int.TryParse(serverPort, out port);

        netState = NetState.WAIT_CONNECT;
        connectorWrapper.Connect(serverIp, port, 60);
    }
    /// <summary>
    /// A success resets the connect backoff. A failure returns to NONE, so Connect can try again
    /// after nextReconnectTime with a longer wait.
    /// </summary>
    public void OnConnected(RoomRelayClientAsync connector, GSFErrorCode errorCode)
    {
        if (errorCode == GSFErrorCode.NONE)
        {
            netState = NetState.CONNECT;
            connectFailCount = 0;
        }
        else
        {
            netState = NetState.NONE;
            connectFailCount++;
        }
    }
    public void OnDisconnected(RoomRelayClientAsync connector, GSFErrorCode errorCode)
    {
        DisConnect(false);
    }
    public void OnIdle(RoomRelayClientAsync connector)
    {
    }
    public void OnLog(RoomRelayClientAsync connector, string logMessage, RoomRelayClientAsync.LogLevel logLevel)
    {
    }

    public void SignIn()
    {
        // Runs only on a connected socket that is not signed in, and only under the total attempt
        // cap.
        if (netState != NetState.CONNECT)
            return;
        if (currentTrySigninCount >= maxTrySigninCount)
            return;

        // A non-negative continueFailWaitTime is a cooldown end time. Until it passes, sign-in is
        // blocked. Once it has passed, the cooldown and the consecutive failure count are cleared.
        if (continueFailWaitTime >= 0)
        {
            if (continueFailWaitTime > Time.realtimeSinceStartup)
                return;
            continueFailWaitTime = -1;
            continueFailCount = 0;
        }

        if (nextReSigninTime > Time.realtimeSinceStartup)
            return;
        // Same backoff shape as Connect, but driven by consecutive sign-in failures, so each
        // rejection lengthens the next wait by up to 2 seconds, up to 5 failures.
        nextReSigninTime = Time.realtimeSinceStartup + UnityEngine.Random.Range(reSigninWaitMinTime, reSigninWaitMaxTime) + Mathf.Min(continueFailCount, 5) * UnityEngine.Random.Range(0.1f, 2);

        currentTrySigninCount++;
        netState = NetState.WAIT_SIGNIN;
        // Entering a sign-in always drops any remembered current channel.
        currentChannelNo = -1;

        string userid = KakaoManager.Instance.myUserId;
        string teamname = GameManager.Instance.myTeamName;

        // The key is plain JSON made by string concatenation: the user id under U, a fixed R
        // object, and "userid:teamname" under T.
        string userKey = "{\"U\":\"" + userid + "\",\"R\":{\"G\":3},\"T\":\"" + userid + ":" + teamname + "\"}";
        // Kept as "guestflag:userid:teamname" and not sent. Only GotoFirstSceneByNetworkError
        // clears it.
        signinString = string.Format("{0}:{1}:{2}", GameManager.Instance.bIamGuest, userid, teamname);

        byte[] userKeyBytes = Encoding.UTF8.GetBytes(userKey);
        byte[] aesKey = Convert.FromBase64String("AES_KEY_BASE64_PLACEHOLDER");
        byte[] aesIv = Convert.FromBase64String("AES_IV_BASE64_PLACEHOLDER");
        string encnamestr = null;
        // The encrypted text comes back through the ref argument, and that string is the only
        // sign-in credential sent.
        ChattingManager.EncryptAES(userKeyBytes, aesKey, aesIv, ref encnamestr);

        connectorWrapper.SignIn(encnamestr);
    }
    public void OnSignIn(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        SignInRes res = new SignInRes();
        RoomRelayClientAsync.Deserialize_Proto<SignInRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        // On rejection the state falls back to CONNECT rather than NONE, so SignIn can retry on
        // the same socket. Both the total and the consecutive failure counters grow.
        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            netState = NetState.SIGNIN;
            continueFailCount = 0;
            continueFailWaitTime = -1;
        }
        else
        {
            netState = NetState.CONNECT;

            failSigninCount++;
            continueFailCount++;
            sendFailSigninLog = true;
        }
    }
    /// <summary>
    /// Rejoins the channel remembered by lastChannelNo. After DisConnect that value is -1.
    /// </summary>
    public void ChannelJoinLastChannel(bool echoOpt)
    {
        if (netState != NetState.SIGNIN)
            return;

        netState = NetState.WAIT_JOINCHANNEL;
        connectorWrapper.ChannelJoin(lastChannelNo, echoOpt);
    }
    public void ChannelJoin(int no, bool echoOpt)
    {
        if (netState != NetState.SIGNIN)
            return;

        netState = NetState.WAIT_JOINCHANNEL;
        connectorWrapper.ChannelJoin(no, echoOpt);
    }
    /// <summary>
    /// On success the handler first checks for a pending leave, then the active search mode in
    /// priority order: master channel, empty play channel, then any other join, including plain
    /// ChannelJoin calls. Only some of these paths fire cbJoinChannel.
    /// </summary>
    public void OnChannelJoin(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        JoinChannelRes res = new JoinChannelRes();
        RoomRelayClientAsync.Deserialize_Proto<JoinChannelRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            netState = NetState.JOINCHANNEL;
            currentChannelNo = res.channelNo;
            lastChannelNo = res.channelNo;
            // Set by ClearState when a leave was requested while the join was still pending. The
            // channel is left at once and nothing is reported.
            if (leaveAfterJoin == true)
            {
                leaveAfterJoin = false;
                LeaveChannel(false);
                return;
            }
            if (joinMasterChannel == true)
            {
                if (currentChannelNo == joinMasterChannelNo)
                {
                    // 미니게임에 있다가 메인 게임 방으로 들어온다.
                    joinMasterChannel = false;
                    if (cbJoinChannel != null)
                        cbJoinChannel(res.channelNo, res.userList);
                }
                else
                {
                    // Joined a channel other than the target. The flag marks it to be left, and
                    // the callback is not fired.
                    joinMasterLeaveChannel = true;
                }
            }
            else if (findEmptyPlayChannel == true)
            {
                findEmptyPlayWait = false;
                string findMyTeamname = string.Empty;
                // Looks for the first listed name that differs from this team. An empty user list
                // therefore counts as an empty channel.
                for (int i = 0; i < res.userList.Count; i++)
                {
                    if (res.userList[i] != findEmptyMyTeamName)
                    {
                        findMyTeamname = res.userList[i];
                        break;
                    }
                }

                // 다른 유저가 있다면 방을 나가자. 
                if (findMyTeamname != string.Empty)
                {
                    findEmptyLeaveChannel = true;
                }
                else
                {
                    // 찾았음!!!
                    findEmptyPlayChannel = false;
                    if (cbJoinChannel != null)
                        cbJoinChannel(res.channelNo, res.userList);
                }
            }
            else
            {
                findMatchingChannel = false;
                if (cbJoinChannel != null)
                    cbJoinChannel(res.channelNo, res.userList);
            }
        }
        else
        {
            // A rejected join returns to SIGNIN and clears each active search's wait flag, so the
            // search can request another join.
            netState = NetState.SIGNIN;
            currentChannelNo = -1;
            leaveAfterJoin = false;

            if (findMatchingChannel == true)
            {
                findMatchingWait = false;
            }
            if (findEmptyPlayChannel == true)
            {
                findEmptyPlayWait = false;
            }
            if (joinMasterChannel == true)
            {
                joinMasterWait = false;
            }

            Debug.Log("***** " + (res.result).ToString());
        }
    }

    public void SendRelayMsg(ref byte[] sendMsg, bool echoOpt)
    {
        // Channel relay needs an actual channel. Whisper and broadcast below only need sign-in.
        if (netState != NetState.JOINCHANNEL)
            return;
        
        connectorWrapper.ChannelRelay(dravelio.gsf.room_relay.protocol.KindOfMsg.KOM_CHANNEL, ref sendMsg, echoOpt);
    }
    public void SendRelayMsg(string sendMsg, bool echoOpt)
    {
        if (netState != NetState.JOINCHANNEL)
            return;
        // A null or empty string is dropped without sending. The byte overload above has no such
        // check.
        if (string.IsNullOrEmpty(sendMsg))
            return;
        byte[] sendMsgByte = System.Text.Encoding.UTF8.GetBytes(sendMsg);
        connectorWrapper.ChannelRelay(dravelio.gsf.room_relay.protocol.KindOfMsg.KOM_CHANNEL, ref sendMsgByte, echoOpt);
    }
    public void SendWhisperMsg(ref byte[] sendMsg, string targetName)
    {
        if (netState < NetState.SIGNIN)
            return;

        connectorWrapper.WhisperReq(targetName, ref sendMsg);
    }
    public void SendWhisperMsg(string sendMsg, string targetName)
    {
        if (netState < NetState.SIGNIN)
            return;
        if (string.IsNullOrEmpty(sendMsg))
            return;

        byte[] sendMsgByte = System.Text.Encoding.UTF8.GetBytes(sendMsg);
        connectorWrapper.WhisperReq(targetName, ref sendMsgByte);
    }
    public void OnChannelRelay(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        SendRelayMsgRes res = new SendRelayMsgRes();
        RoomRelayClientAsync.Deserialize_Proto<SendRelayMsgRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            // echoOpt가 true이므로 릴레이한 메시지 결과가 자신에게 다시 돌아온다.
        }
        else
        {
            // 전달에 실패하면 나에게 로그로 남고 상관없이 진행된다.
            Debug.Log("### fail send relay msg ### " + (res.result).ToString());
        }
    }

    /// <summary>
    /// Only acts in JOINCHANNEL. A call made during WAIT_JOINCHANNEL returns without effect, which
    /// is why ClearState also sets leaveAfterJoin.
    /// </summary>
    public void LeaveChannel(bool echoOpt)
    {
        if (netState != NetState.JOINCHANNEL)
            return;

        netState = NetState.WAIT_LEAVECHANNEL;
        connectorWrapper.ChannelLeave(currentChannelNo, echoOpt);
    }
    public void OnChannelLeave(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        LeaveChannelRes res = new LeaveChannelRes();
        RoomRelayClientAsync.Deserialize_Proto<LeaveChannelRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        // On failure netState stays WAIT_LEAVECHANNEL, so the join, relay and leave methods, which
        // test for SIGNIN or JOINCHANNEL, do nothing until the state changes.
        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            // 채널을 떠나자
            netState = NetState.SIGNIN;
            currentChannelNo = -1;
        }
        else
        {
            // 전달에 실패하면 나에게 로그로 남고 상관없이 진행된다.
            Debug.Log("### fail leave channel ### " + (res.result).ToString());
        }
    }

    public void SendBroadcastNoti(ref byte[] sendMsg)
    {
        if (netState < NetState.SIGNIN)
            return;

        connectorWrapper.BroadcastNoti(-1, ref sendMsg);
    }
    public void SendBroadcastNoti(string sendMsg)
    {
        if (netState < NetState.SIGNIN)
            return;
        if (string.IsNullOrEmpty(sendMsg))
            return;

        byte[] sendMsgByte = System.Text.Encoding.UTF8.GetBytes(sendMsg);
        connectorWrapper.BroadcastNoti(-1, ref sendMsgByte);
    }
    public void OnBroadcastNoti(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        BroadcastNoitMsgRes res = new BroadcastNoitMsgRes();
        RoomRelayClientAsync.Deserialize_Proto<BroadcastNoitMsgRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            // 모든 사용자에게 보내야 하므로 에코스 옵션은 true가 된다.
        }
        else
        {
            // 전달에 실패하면 나에게 로그로 남고 상관없이 진행된다.
            Debug.Log("### fail send broadcast ### " + (res.result).ToString());
        }
    }

    public void OnRelayMsg(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        RelayMsgNoti relayMsg = new RelayMsgNoti();
        RoomRelayClientAsync.Deserialize_Proto<RelayMsgNoti>(ref relayMsg, gsfMessage.payload, new RoomRelayProtocolSerializer());

        // Channel and whisper payloads are passed on as raw bytes. System payloads are decoded as
        // UTF-8 text first. Any other kind is dropped.
        if (relayMsg.kindOfMsg == KindOfMsg.KOM_CHANNEL)
        {
            // 라운지에서 채팅시 실행
            if (cbRelayMessage != null)
                cbRelayMessage(relayMsg.name, (int)relayMsg.kindOfMsg, relayMsg.relayMsg);
        }
        else if (relayMsg.kindOfMsg == KindOfMsg.KOM_WHISPER)
        {
            // 중계서버를 거쳐서 귓속말 요청을 받기
            if (cbRelayMessage != null)
                cbRelayMessage(relayMsg.name, (int)relayMsg.kindOfMsg, relayMsg.relayMsg);
        }
        else if (relayMsg.kindOfMsg == KindOfMsg.KOM_SYSTEM)
        {
            // 제일 처음 들어왔을 때, 입구 3개 방에서 우선적으로 들어와 있던 사용자(?)가 들어왔을 때 날린다.
            string msg = System.Text.Encoding.UTF8.GetString(relayMsg.relayMsg);
            if (cbSystemMessage != null)
                cbSystemMessage(relayMsg.name, (int)relayMsg.kindOfMsg, msg);
        }
    }

    public void OnWhisperMsg(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        WhisperMsgNoti whisperMsgNoti = new WhisperMsgNoti();
        RoomRelayClientAsync.Deserialize_Proto<WhisperMsgNoti>(ref whisperMsgNoti, gsfMessage.payload, new RoomRelayProtocolSerializer());

        // Only the whisper kind is forwarded, through the same callback as relayed messages.
        if (whisperMsgNoti.kindOfMsg == KindOfMsg.KOM_WHISPER)
        {
            // 중계서버를 거쳐서 귓속말 요청을 받기
            if (cbRelayMessage != null)
                cbRelayMessage(whisperMsgNoti.name, (int)whisperMsgNoti.kindOfMsg, whisperMsgNoti.whisperMsg);
        }       
    }
    public void OnWhisperMsgRes(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        SendWhisperMsgRes res = new SendWhisperMsgRes();
        RoomRelayClientAsync.Deserialize_Proto<SendWhisperMsgRes>(ref res, gsfMessage.payload, new RoomRelayProtocolSerializer());

        if (res.result == RelayErrorNo.RERR_ALLOW)
        {
            // echoOpt가 true이므로 릴레이한 메시지 결과가 자신에게 다시 돌아온다.
        }
        else
        {
            // 전달에 실패하면 나에게 로그로 남고 상관없이 진행된다.
            Debug.Log("### fail send whisper msg ### " + (res.result).ToString());
        }
    }

    public void OnPong(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
    }

    /// <summary>
    /// Takes the first range that contains teamPower, bounds included. Example: with
    /// ((0,100),(10,19)) and ((101,200),(20,29)), a power of 150 gives 20 and 29. If no range
    /// matches, both outputs stay 0.
    /// </summary>
    private void GetRandomMatchChannelIndex(int teamPower, out int startIndex, out int endIndex)
    {
        startIndex = 0;
        endIndex = 0;

        for (int i = 0; i < randomMatchTeamPowerList.Count; i++)
        {
            int sPower = randomMatchTeamPowerList[i].Key.Key;
            int ePower = randomMatchTeamPowerList[i].Key.Value;

            if (teamPower >= sPower && teamPower <= ePower)
            {
                startIndex = randomMatchTeamPowerList[i].Value.Key;
                endIndex = randomMatchTeamPowerList[i].Value.Value;
                break;
            }
        }
    }

    /// <summary>
    /// Cancels every search mode. If a join reply is still pending, leaveAfterJoin makes
    /// OnChannelJoin leave as soon as it arrives, because LeaveChannel alone has no effect in
    /// WAIT_JOINCHANNEL.
    /// </summary>
    public void ClearState()
    {
        findMatchingChannel = false;
        findMatchingWait = false;

        findEmptyPlayChannel = false;
        findEmptyPlayWait = false;
        findEmptyLeaveChannel = false;

        joinMasterChannel = false;
        joinMasterWait = false;

        if (netState == NetState.WAIT_JOINCHANNEL)
            leaveAfterJoin = true;
        if (netState == NetState.JOINCHANNEL || netState == NetState.WAIT_JOINCHANNEL)
            LeaveChannel(false);
    }
    public void FindMatchChannel(int teamPower)
    {
        if (netState == NetState.JOINCHANNEL || netState == NetState.WAIT_JOINCHANNEL)
            LeaveChannel(false);

        findMatchingChannel = true;
        findMatchingWait = false;
        // Keeps the earlier of the stored and current time, so a repeated call does not move the
        // start time later.
        findMatchingWaitStartTime = Mathf.Min(findMatchingWaitStartTime, Time.time);
        GetRandomMatchChannelIndex(teamPower, out findMatchingStartIndex, out findMatchingEndIndex);
        // Starts one below the range start. With the 20 to 29 range above, it starts at 19.
        findMatchingChannelCurrentNo = findMatchingStartIndex - 1;
    }
    public void FindPlayChannel()
    {
        if (netState == NetState.JOINCHANNEL || netState == NetState.WAIT_JOINCHANNEL)
            LeaveChannel(false);

        findEmptyPlayChannel = true;
        findEmptyPlayWait = false;
        // The integer Random.Range excludes playChannelEndIndex, so the first channel tried is
        // from start to end-1.
        findEmptyPlayChannelCurrentNo = UnityEngine.Random.Range(playChannelStartIndex, playChannelEndIndex);
        // The own team name is captured here so OnChannelJoin can tell whether a joined channel
        // holds anyone else.
        findEmptyMyTeamName = GameManager.Instance.myTeamName;
        findEmptyLeaveChannel = false;
        findEmptyWaitStartTime = Mathf.Min(findEmptyWaitStartTime, Time.time);
    }
    public void JoinMasterChannel(int channelNo)
    {
        if (netState == NetState.JOINCHANNEL || netState == NetState.WAIT_JOINCHANNEL)
            LeaveChannel(false);

        joinMasterChannel = true;
        joinMasterWait = false;
        // OnChannelJoin fires cbJoinChannel for this mode only when the joined channel number
        // equals this value.
        joinMasterChannelNo = channelNo;
        joinMasterWaitStartTime = Mathf.Min(joinMasterWaitStartTime, Time.time);
    }

    private void CompressByte(byte[] data, out byte[] ret)
    {
        using (System.IO.MemoryStream inStream = new System.IO.MemoryStream(data))
        {
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                // BZip2 with block size 3. The false argument means the library does not close the
                // streams, so the using blocks dispose them after the bytes are copied out.
                ICSharpCode.SharpZipLib.BZip2.BZip2.Compress(inStream, outStream, false, 3);
                ret = outStream.ToArray();
            }
        }
    }
    public void DecompressByte(byte[] data, out byte[] ret)
    {        
        using (System.IO.MemoryStream inStream = new System.IO.MemoryStream(data))
        {
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream())
            {
                // Decompresses the whole input into memory. Input that is not valid BZip2 data
                // makes the library throw.
                ICSharpCode.SharpZipLib.BZip2.BZip2.Decompress(inStream, outStream, false);
                ret = outStream.ToArray();
            }
        }
    }
}
