/*
 * Keeps one chat connection alive across scenes and moves it through three stages: connecting to a
 * server from serverList, signing in, and joining a channel. Update starts the connect and sign-in
 * stages by moving them from Ready to Waiting. The client's asynchronous callbacks then set each
 * stage to Connected or Error, and LateUpdate turns Error back into Ready with a retryDelay pause,
 * so failures retry on a timer. A successful sign-in requests the channel the server names.
 * Received and local messages become MessageBase objects in a bounded messageHistory, with raw
 * text in chattingHistory, and outcomes reach listeners through the callbackFunc slot indexed by
 * CallBackType.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using marble.crypto;
using marble.gsf.error;
using marble.gsf.protocol;
using ChatClient_Unity;
using dravelio.gsf.chat.protocol;
using SimpleJSON;
using System.IO;
using System.Text;
using PacketLib;
using ChaGuPacketLib;


/// <summary>
/// Reach this component through Instance, which finds an existing one or creates one, and Awake
/// keeps its GameObject alive across scene loads.
/// </summary>
public class ChattingManager : MonoBehaviour
{
    public const int DEFAULT_MAX_CHANNEL = 1000;

    private const int IDLE_TIME = 60;
    private const int CONNECT_STATUS_ERROR = -1;
    private const int CONNECT_STATUS_READY = 0;
    private const int CONNECT_STATUS_WAITING = 1;
    private const int CONNECT_STATUS_CONNECTED = 2;

    /// <summary>
    /// -1 means no channel is joined; LeaveChannel and SendChatMsg refuse to act at -1, and
    /// isJoined also needs a non-negative value.
    /// </summary>
    private int mJoinChannelNo = -1;

    /// <summary>
    /// Seconds added to Time.realtimeSinceStartup after a failed or errored stage; a failure at
    /// 10.0 means the next attempt comes no earlier than 13.0.
    /// </summary>
    public float retryDelay = 3.0f;
    /// <summary>
    /// Key holds the host and Value the port as text, which ConnectToServer parses with
    /// Convert.ToInt32; an empty list makes every connect attempt fail and retry.
    /// </summary>
    public List<KeyValuePair<string, string>> serverList = new List<KeyValuePair<string, string>>();
    /// <summary>
    /// Counts only sign-ins the server rejected in OnSignIn; once the count reaches this, Update
    /// stops every stage until GotoFirstSceneByNetworkError resets it.
    /// </summary>
    private const int maxTrySigninCount = 5;

    /// <summary>
    /// Raw message text, capped at maxSaveHistory by AddHistory, which drops the oldest entry
    /// before adding.
    /// </summary>
    public List<string> chattingHistory = new List<string>();

    public const int maxSaveHistory = 50;

    /// <summary>
    /// Appended from the dispatch handlers under lock(messageHistory), with the oldest entry
    /// dropped when the count goes over maxSaveHistory.
    /// </summary>
    public System.Collections.Generic.LinkedList<MessageBase> messageHistory = new System.Collections.Generic.LinkedList<MessageBase>();
    /// <summary>
    /// Index into serverList read by ConnectToServer; a value outside the list makes each connect
    /// attempt return false.
    /// </summary>
    private int currentConnectServerIndex;

    private ChattingClientAsync connectorWrapper;

    /// <summary>
    /// Set once Connect has been issued so later ConnectToServer calls don't connect again; a
    /// failed connect or a close clears it so a new Connect can go out.
    /// </summary>
    private bool mConnectorInitialized;
    private bool mMessageReceived;
    private bool mIdleFlag;
    private float mTimeForIdle;
    /// <summary>
    /// Channel count taken from a successful sign-in response.
    /// </summary>
    private int mChannelCount;
    
	/// <summary>
	/// Ready means a stage may be started, Waiting means a request is pending, Connected means it
	/// succeeded, and Error means it failed and LateUpdate should schedule a retry.
	/// </summary>
	private enum ConnectStatus
	{
		Error = CONNECT_STATUS_ERROR,
		Ready = CONNECT_STATUS_READY,
		Waiting = CONNECT_STATUS_WAITING,
		Connected = CONNECT_STATUS_CONNECTED
	}
    
    private ConnectStatus serverStatus;
    private ConnectStatus signinStatus;
    private ConnectStatus joinStatus;
    
    /// <summary>
    /// Starting at -1 lets the first attempts run at once, since Time.realtimeSinceStartup is never
    /// negative.
    /// </summary>
    float connectRetryTime = -1;
    float signinRetyTime = -1;
    float joinRetryTime = -1;
    
    int currentTrySigninCount = 0;

    /// <summary>
    /// Localized texts reloaded in each Update that gets past the GameManager check; OnJoinChannel
    /// uses them as system messages, and they stay null until that check first passes.
    /// </summary>
    private string Msg2809;
    private string Msg2810;
    private string Msg2811;
    private string Msg2812;

    /// <summary>
    /// The int carries a different value per slot: the connect error code, the server result code,
    /// or, for RECEIVE_MESSAGE, the message kind.
    /// </summary>
    public delegate void CallBackFunc( bool success, int value );
    // callback 함수 리스트
    public const int MAX_CALLBACKFUNC = 7;
    /// <summary>
    /// One listener per CallBackType index; assigning a slot replaces the previous listener, and
    /// empty slots are skipped when an event fires.
    /// </summary>
    public CallBackFunc[] callbackFunc = new CallBackFunc[MAX_CALLBACKFUNC];
    public enum CallBackType
    {
        CONNECT = 0,
        CLOSE = 1,
        SIGN_IN = 2,
        JOIN_CHANNEL = 3,
        LEAVE_CHANNEL = 4,
        SEND_MESSAGE = 5,
        RECEIVE_MESSAGE = 6,
        /// <summary>
        /// MAX equals the array length and is not a slot itself.
        /// </summary>
        MAX = MAX_CALLBACKFUNC,
    }

    // Chatting 화면이 callbackFunc 에 거는 자리 (CallBackType 과 같은 번호)
    public enum CommResult
    {
        JOIN_CHAT_ROOM = (int)CallBackType.JOIN_CHANNEL,
        LEAVE_CHAT_ROOM = (int)CallBackType.LEAVE_CHANNEL,
        SEND_MESSAGE = (int)CallBackType.SEND_MESSAGE,
        RECV_MESSAGE = (int)CallBackType.RECEIVE_MESSAGE,
    }

    // 알림 메시지의 way (ChatMiniWindow: 0 강화, 1 교환, 2 스카우트, 3 상점 한정 카드)
    public enum BroadcastCode
    {
        CARD_DRAW = 2,
    }
    
    //인스펙터에서 referencing을 해도되지만 여차하면 사라지는 경우가 있어서 이 방법을 고안함
    private static ChattingManager _instance = null;
	/// <summary>
	/// A lookup only runs while the cached reference is null. If the scene has no ChattingManager,
	/// a new GameObject is created, and AddComponent runs Awake at once, so the client is built
	/// before the getter returns.
	/// </summary>
	public static ChattingManager Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType(typeof(ChattingManager)) as ChattingManager;
				if (_instance == null) 
				{
					GameObject go = new GameObject("ChattingManager");
					_instance = go.AddComponent<ChattingManager>();
				}
			}
			return _instance;
		}
	}

    public int joinedChannelNo
    {
        get
        {
            return mJoinChannelNo;
        }
    }

	public bool isConnected
	{
		get
		{
			return serverStatus == ConnectStatus.Connected;
		}
	}

    public bool isSignedIn
	{
        get
        {
            return signinStatus == ConnectStatus.Connected;
        }
	}

    public bool isJoined
	{
        get
        {
            return joinStatus == ConnectStatus.Connected && (mJoinChannelNo >= 0 );
        }
	}

    /// <summary>
    /// True only while signed in and no join has succeeded, so a second join is not offered after a
    /// channel is entered.
    /// </summary>
    public bool isJoinable
	{
        get
        {
            return isSignedIn && joinStatus == ConnectStatus.Ready;
        }
	}
    public int channelCount
    {
        get
        {
            return mChannelCount;
        }
    }

    /// <summary>
    /// Creates the client and registers every delegate before any Update can start a connection;
    /// DontDestroyOnLoad keeps the socket and state across scene changes.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        mConnectorInitialized = false;

        serverStatus = ConnectStatus.Ready;
        signinStatus = ConnectStatus.Ready;
        joinStatus = ConnectStatus.Ready;

        connectorWrapper = new ChattingClientAsync();
        Initialize();
    }

    void Update()
    {
        // Nothing runs until GameManager reports team info received and the chat cache registered,
        // because sign-in needs the team name.
        if (GameManager.Instance.receiveMyTeamInfo == false || GameManager.Instance.registeredChattingCache == false)
            return;

        Msg2809 = GameManager.Instance.GetLocalizationSystemTxt(2809);
        Msg2810 = GameManager.Instance.GetLocalizationSystemTxt(2810);
        Msg2811 = GameManager.Instance.GetLocalizationSystemTxt(2811);
        Msg2812 = GameManager.Instance.GetLocalizationSystemTxt(2812);
        
        if( mIdleFlag )
        {
            mIdleFlag = false;
        }

        //5회 이상 접속 실패했으면 모두 중단!
        if( currentTrySigninCount >= maxTrySigninCount )
        {
            // Stays in this branch each frame until GotoFirstSceneByNetworkError sets the counter
            // back to zero.
            if( isConnected ) DisconnectServer();
            return;
        }

        if( serverStatus == ConnectStatus.Ready && connectRetryTime < Time.realtimeSinceStartup )
        {
            // Waiting is set before the call so later frames don't start a second connect; a true
            // result only means Connect was requested, and OnConnectedCallback decides the final
            // state.
            serverStatus = ConnectStatus.Waiting;

            // ConnectToServer returns false only when the server index is out of range.
            if( ! ConnectToServer() )
            {
				serverStatus = ConnectStatus.Ready;
                connectRetryTime = Time.realtimeSinceStartup + retryDelay;
            }
        }

        // Sign-in starts only after the connect callback has set Connected. If Signin returns
        // false, for example because there is no session token yet, a try at 20.0 is followed by
        // the next one no earlier than 23.0.
        if( isConnected && signinStatus == ConnectStatus.Ready && signinRetyTime < Time.realtimeSinceStartup )
        {
            signinStatus = ConnectStatus.Waiting;

            if( ! Signin() )
            {
                signinStatus = ConnectStatus.Ready;
                signinRetyTime = Time.realtimeSinceStartup + retryDelay;
            }
        }
    }

    /// <summary>
    /// Running after Update, this turns Error into Ready with a delay, so a stage that failed this
    /// frame waits retryDelay before its next attempt. joinStatus is not handled here, so a failed
    /// join is not retried automatically.
    /// </summary>
    void LateUpdate()
    {
        //통신 에러시 재접속 초기화 처리
        if ( serverStatus == ConnectStatus.Error )
		{
			serverStatus = ConnectStatus.Ready;
            connectRetryTime = Time.realtimeSinceStartup + retryDelay;
        }
        if ( signinStatus == ConnectStatus.Error )
        {
            signinStatus = ConnectStatus.Ready;
            signinRetyTime = Time.realtimeSinceStartup + retryDelay;
        }
    }

    void OnDestroy()
    {
        DisconnectServer();
    }


    /// <summary>
    /// Resets all stages and the rejection counter, so the next Update connects again without
    /// waiting for LateUpdate's delay; Ready here replaces the Error that DisconnectServer sets.
    /// </summary>
    public void GotoFirstSceneByNetworkError()
    {
        DisconnectServer();
        currentTrySigninCount = 0;
        serverStatus = ConnectStatus.Ready;
        signinStatus = ConnectStatus.Ready;
        joinStatus = ConnectStatus.Ready;
    }

    /// <summary>
    /// Each dispatch handler is registered with a response instance that pairs it with its message
    /// type, and all of them use no cipher and no HMAC.
    /// </summary>
    public void Initialize()
    {
    	//callback delegate들 설정
    	connectorWrapper.SetConnectedDelegate(OnConnectedCallback);
    	connectorWrapper.SetDisconnectedDelegate(OnCloseCallback);
    	connectorWrapper.SetIdleDelegate(OnIdleCallback);
    	connectorWrapper.SetLogDelegate(OnLogCallback);
    
    	//dispatch delegate들 등록
    	connectorWrapper.AddDispatchDelegate(OnSignIn, CipherType.NONE, HMACType.NONE, new SignInRes());
    	connectorWrapper.AddDispatchDelegate(OnJoinChannel, CipherType.NONE, HMACType.NONE, new JoinChannelRes());
    	connectorWrapper.AddDispatchDelegate(OnLeaveChannel, CipherType.NONE, HMACType.NONE, new LeaveChannelRes());
    	connectorWrapper.AddDispatchDelegate(OnSendChatMsg, CipherType.NONE, HMACType.NONE, new SendChatMsgRes());
    	connectorWrapper.AddDispatchDelegate(OnBroadcastNotiMessage, CipherType.NONE, HMACType.NONE, new BroadcastNoitMsgRes());
    	connectorWrapper.AddDispatchDelegate(OnReceiveChattingMessage, CipherType.NONE, HMACType.NONE, new ChatMsgNoti());
        
    }

    /// <summary>
    /// Returns true without reconnecting when a Connect is already pending or done, so the stage
    /// stays Waiting until the client's callback fires.
    /// </summary>
    private bool ConnectToServer()
	{
        if( currentConnectServerIndex < 0 || currentConnectServerIndex >= serverList.Count )
            return false;

        if( ! mConnectorInitialized )
        {
            string ip = serverList[currentConnectServerIndex].Key;
            string port = serverList[currentConnectServerIndex].Value;

            Debug.Log( string.Format( "chatting server IP - {0}:{1}", ip, port ) );

            // A port string that isn't a number makes Convert.ToInt32 throw here, out through
            // Update.
            connectorWrapper.Connect(ip, System.Convert.ToInt32(port), IDLE_TIME);

            mConnectorInitialized = true;
        }
        return true;
    }
    
   	
	/// <summary>
	/// Close runs whatever the state is, but the status change and CLOSE callback happen only while
	/// Connected. Setting Error lets LateUpdate schedule a reconnect.
	/// </summary>
	public void DisconnectServer()
	{
        connectorWrapper.Close();
		if( isConnected )
		{
            mConnectorInitialized = false;
            serverStatus = ConnectStatus.Error;
            if (callbackFunc[(int)CallBackType.CLOSE] != null)
                callbackFunc[(int)CallBackType.CLOSE](true, 0);
		}
	}

    /// <summary>
    /// On success the sign-in stage is set to Ready so the next Update signs in. On failure the
    /// stage becomes Error and mConnectorInitialized is cleared so the retry issues a new Connect.
    /// </summary>
    private void OnConnectedCallback(ChattingClientAsync connector, GSFErrorCode errorCode)
    {
        bool result;
        if (errorCode == GSFErrorCode.NONE)
        {
            result = true;
            serverStatus = ConnectStatus.Connected;
            signinStatus = ConnectStatus.Ready;
            Debug.Log("connected to chatting server");
        }
        else
        {
            result = false;
            serverStatus = ConnectStatus.Error;
            mConnectorInitialized = false;
            Debug.LogWarning(string.Format("connected failed: {0}", errorCode));
        }
        if (callbackFunc[(int)CallBackType.CONNECT] != null)
            callbackFunc[(int)CallBackType.CONNECT](result, (int)errorCode);
    }

    /// <summary>
    /// Resets every stage and the channel so the whole chain repeats. Error on the server stage
    /// makes LateUpdate wait retryDelay before reconnecting.
    /// </summary>
    private void OnCloseCallback(ChattingClientAsync connector, GSFErrorCode errorCode)
    {
        mConnectorInitialized = false;
        mJoinChannelNo = -1;
        serverStatus = ConnectStatus.Error;
        signinStatus = ConnectStatus.Ready;
        joinStatus = ConnectStatus.Ready;
        if (callbackFunc[(int)CallBackType.CLOSE] != null)
            callbackFunc[(int)CallBackType.CLOSE](true, 0);

        Debug.Log("### 채팅서버 접속 끊김 ###");
    }

    private void OnIdleCallback(ChattingClientAsync connector)
    {
    }

    private void OnLogCallback(ChattingClientAsync connector, string logMessage, ChattingClientAsync.LogLevel logLevel)
	{
		
	}
	
    /// <summary>
    /// Builds an AES cipher in CBC mode with the given key and IV and its default padding. The
    /// bytes are decoded as UTF-8 text and written back through the StreamWriter as UTF-8. The
    /// writer and CryptoStream must be disposed before ToArray, because the final padded block is
    /// written only then. Any exception, such as a key of the wrong length, is logged and returns
    /// false with cipherText unchanged.
    /// </summary>
    public static bool EncryptAES( byte[] plainText, byte[] key, byte[] iv, ref string cipherText )
    {
        try
        {
            Aes aes = Aes.Create();
			aes.Key = key;
			aes.IV = iv;
			aes.Mode = CipherMode.CBC;
			
			//바이너리 테이터로 변형
            ICryptoTransform encryptor = aes.CreateEncryptor();
            using (MemoryStream msEncrypt = new MemoryStream())
            {
				using( CryptoStream cs = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write) )
				using (StreamWriter sw = new StreamWriter( cs))
				{
					string strPlainText = System.Text.Encoding.UTF8.GetString(plainText);
					sw.Write(strPlainText);
				}

			    //출력값을 base64로 변형
                cipherText = Convert.ToBase64String( msEncrypt.ToArray() ); 
            }
        }
        catch( Exception e )
        {
            Debug.LogException( e );
            return false;
        }
        return true;
    }

    /// <summary>
    /// True means only that the request was sent. OnSignIn receives the server's answer and sets
    /// the sign-in stage.
    /// </summary>
    public bool Signin()
    {
        if( ! isConnected )
        {
            Debug.LogWarning( "채팅서버에 접속되지 않은 상태로 로그인을 시도했습니다." );
            return false;
        }

        // Sign-in waits until NetManager holds this value; here it is only checked for being
        // non-empty.
        string sessionToken = NetManager.Instance.GetSaveRandK();

        if (string.IsNullOrEmpty(sessionToken))
        {
            Debug.LogWarning("세션 토큰이 존재하지 않습니다.");
            return false;
        }

        string gamerId = KakaoManager.Instance.myUserId;
        string teamName = GameManager.Instance.myTeamName;

        // With gamer id u1 and team Tigers this builds {"U":"u1","R":{"G":3},"T":"u1:Tigers"};
        // escaping keeps a quote in a team name from ending the JSON string early.
        string payload = "{"
            + "\"U\":\"" + EscapeJsonString(gamerId) + "\","
            + "\"R\":{\"G\":3},"
            + "\"T\":\"" + EscapeJsonString(gamerId + ":" + teamName) + "\""
            + "}";

        string cipher;

        byte[] plainText = System.Text.Encoding.UTF8.GetBytes( payload );

        byte[] key = Convert.FromBase64String("KEYPLACEHOLDERKEYPLACE==");
        byte[] iv = Convert.FromBase64String("IVPLACEHOLDERIVPLACEHO==");
        
        byte[] cipherBinary;
        // The encrypted bytes are base64-encoded before sending, so the connector receives text.
        Crypt.Encrypt(payload, key, iv, out cipherBinary);
        cipher = Convert.ToBase64String(cipherBinary);
        connectorWrapper.SignIn(cipher); //  로그인을 AES 적용
        return true;
    }

    private static string EscapeJsonString( string value )
    {
        if( value == null )
            return string.Empty;

        StringBuilder sb = new StringBuilder( value.Length );
        foreach( char c in value )
        {
            switch( c )
            {
                case '\\': sb.Append( "\\\\" ); break;
                case '"': sb.Append( "\\\"" ); break;
                case '\n': sb.Append( "\\n" ); break;
                case '\r': sb.Append( "\\r" ); break;
                case '\t': sb.Append( "\\t" ); break;
                case '\b': sb.Append( "\\b" ); break;
                case '\f': sb.Append( "\\f" ); break;
                default:
                    if( c < 0x20 )
                        sb.AppendFormat( "\\u{0:x4}", (int)c );
                    else
                        sb.Append( c );
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Success clears the rejection counter and immediately requests the channel the server
    /// assigned. A rejection sets Error, which LateUpdate turns into a retry, and counts toward
    /// maxTrySigninCount, so five rejections in a row stop Update. The SIGN_IN listener receives
    /// isSignedIn and the server result code.
    /// </summary>
    private void OnSignIn( GSFMessage gsfMessage, GSFErrorCode gsfErrorCode )
    {
        SignInRes res = new SignInRes();
        ChattingClientAsync.Deserialize_Proto(ref res, gsfMessage.payload, new ChatProtocolSerializer());

        if( res.result == ChatErrorNo.None )
        {
            currentTrySigninCount = 0;
            signinStatus = ConnectStatus.Connected;

            mChannelCount = res.channelCount;

            JoinChannel( res.channelNo );

            Debug.Log( string.Format( "Chatting Server Sign in succeeded.", mChannelCount ) );
            
        }
        else
        {
            Debug.LogWarning( string.Format( "Chatting Server Sign in failed {0} - {1}", currentTrySigninCount, res.result ) );
            signinStatus = ConnectStatus.Error;
            currentTrySigninCount++;
        }

        if (callbackFunc[(int)CallBackType.SIGN_IN] != null)
            callbackFunc[(int)CallBackType.SIGN_IN](isSignedIn, (int)res.result);
    }

    /// <summary>
    /// Only sends the request; joinStatus is left unchanged here, and OnJoinChannel records the
    /// outcome.
    /// </summary>
    public bool JoinChannel( int channelNo )
    {
        if( ! isSignedIn )
        {
            Debug.LogWarning( "로그인되지 않은 상태에서 채널 조인을 시도했습니다." );
            return false;
        }
        connectorWrapper.ChannelJoin(channelNo);
        return true;
    }

    /// <summary>
    /// Success stores the channel number from the response and adds a localized system line.
    /// Failure resets the stage to Ready and the channel to -1, and adds a system line only for the
    /// three error codes handled below.
    /// </summary>
    private void OnJoinChannel(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        JoinChannelRes res = new JoinChannelRes();
        ChattingClientAsync.Deserialize_Proto(ref res, gsfMessage.payload, new ChatProtocolSerializer());

        bool result;
        if( res.result == ChatErrorNo.None )
        {
            result = true;
            joinStatus = ConnectStatus.Connected;

            mJoinChannelNo = res.channelNo;
            Debug.Log( string.Format( "채널 {0} 입장 성공 {1}", mJoinChannelNo, res.result.ToString() ) );
            MessageSystem msg = new MessageSystem();
            msg.channelNo = res.channelNo;
            msg.name = string.Empty;
            msg.message = Msg2809;  // 채팅 채널에 입장했습니다
            messageHistory.AddLast( msg );
        }
        else
        {
            result = false;
            joinStatus = ConnectStatus.Ready;
            mJoinChannelNo = -1;

            MessageBase msg = null;
            if( res.result == ChatErrorNo.IncorrectChannelNo )
            {
                msg = new MessageSystem();
                msg.channelNo = res.channelNo;
                msg.name = string.Empty;
                msg.message = Msg2810; // 채팅 버그
            }
            else if( res.result == ChatErrorNo.ChannelIsFull )
            {
                msg = new MessageSystem();
                msg.channelNo = res.channelNo;
                msg.name = string.Empty;
                msg.message = Msg2811; // 채팅혼잡
            }
            else if( res.result == ChatErrorNo.InvalidToken )
            {
                msg = new MessageSystem();
                msg.channelNo = res.channelNo;
                msg.name = string.Empty;
                msg.message = Msg2812; // 로그인 상태이상
            }

            if( msg != null )
            {
                // Appends, then drops the oldest entry when the count passes the cap, so a 51st
                // entry brings the count back to 50.
                lock( messageHistory )
                {
                    messageHistory.AddLast( msg );

                    if( messageHistory.Count > maxSaveHistory )
                        messageHistory.RemoveFirst();
                }
            }

            Debug.LogWarning( string.Format( "채널 {0} 입장 실패 {1}", res.channelNo, res.result.ToString() ) );
        }

        if (callbackFunc[(int)CallBackType.JOIN_CHANNEL] != null)
            callbackFunc[(int)CallBackType.JOIN_CHANNEL](result, (int)res.result);
    }

    /// <summary>
    /// Returns false when not signed in or no channel is joined; the state changes only when
    /// OnLeaveChannel gets a success response.
    /// </summary>
    public bool LeaveChannel()
    {
        if( ! isSignedIn || mJoinChannelNo == -1 )
            return false;
        connectorWrapper.ChannelLeave(mJoinChannelNo);
        return true;
    }

    /// <summary>
    /// Success sets joinStatus to Ready and the channel to -1, so isJoinable is true again. A
    /// failure leaves the joined state as it was.
    /// </summary>
    private void OnLeaveChannel(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        LeaveChannelRes res = new LeaveChannelRes();
        ChattingClientAsync.Deserialize_Proto(ref res, gsfMessage.payload, new ChatProtocolSerializer());
        bool result;
        if( res.result == ChatErrorNo.None )
        {
            result = true;
            joinStatus = ConnectStatus.Ready;
            mJoinChannelNo = -1;
        }
        else
        {
            result = false;
            Debug.Log( string.Format( "채널퇴장 실패 {0}", res.result.ToString() ) );
        }

        if (callbackFunc[(int)CallBackType.LEAVE_CHANNEL] != null)
            callbackFunc[(int)CallBackType.LEAVE_CHANNEL](result, (int)res.result);
    }

    /// <summary>
    /// Filters the text, keeps at most 25 characters, escapes it, and wraps it in a JSON object
    /// with kind chat, an optional vipGrade and the message. Truncating before escaping means an
    /// escape sequence is never cut in half, though the escaped text can be longer than 25
    /// characters.
    /// </summary>
    public void SendChatMsg( string msgText )
    {
        if( ! isSignedIn || mJoinChannelNo == -1 )
            return;

		GameManager GMinst = GameManager.Instance;
		string filterText =  GMinst.ChattingFilterText( msgText ); // 비속어 필터링

        if (filterText.Length > 25)
            filterText = filterText.Substring(0, 25);

        filterText = EscapeJsonString(filterText);
        
		StringBuilder sb = new StringBuilder();
		sb.Append('{').AppendLine();
		sb.Append('\t').AppendFormat("\"kind\": \"{0}\",", "chat").AppendLine();
        
        if (GameManager.Instance.gameOption.showVIP == true)
        {
            sb.Append('\t').AppendFormat("\"vipGrade\": \"{0}\",", GMinst.VIPgrade.v).AppendLine();
        }

		sb.Append('\t').AppendFormat("\"message\": \"{0}\"", filterText ).AppendLine();
        
		sb.Append('}');

        // Incoming CHAT notifications read this JSON's kind field in OnReceiveChattingMessage.
        connectorWrapper.ChannelChat(KindOfMsg.CHAT, sb.ToString());
    }

    /// <summary>
    /// Sends msgText as it is, with no filtering, length limit or JSON wrapping, so the caller must
    /// supply the format that receivers parse.
    /// </summary>
    public void SendChatMsgNoFilter(string msgText)
    {
        if (!isSignedIn || mJoinChannelNo == -1)
            return;

        connectorWrapper.ChannelChat(KindOfMsg.CHAT, msgText);
    }

    /// <summary>
    /// Only reports the server's result to the SEND_MESSAGE listener; nothing is added to either
    /// history here.
    /// </summary>
    private void OnSendChatMsg(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        SendChatMsgRes res = new SendChatMsgRes();
        ChattingClientAsync.Deserialize_Proto(ref res, gsfMessage.payload, new ChatProtocolSerializer());
        bool result = ( res.result == ChatErrorNo.None );
        
        if( !result )
        {
            Debug.Log( string.Format( "채팅전송 실패 {0}", res.result.ToString() ) );
        }

        if (callbackFunc[(int)CallBackType.SEND_MESSAGE] != null)
            callbackFunc[(int)CallBackType.SEND_MESSAGE](result, (int)res.result);
    }

    /// <summary>
    /// Requires a joined channel. Builds a JSON object with kind noti, an optional vipGrade, the
    /// escaped userId and an item object; it has no message field.
    /// </summary>
    public bool BroadcastNotiMessage(  string userId, int itemCode, int way, bool allChannel = false )
    {
        if( !isJoined ) 
            return false;

        StringBuilder sb = new StringBuilder();
        sb.Append('{').AppendLine();
        sb.Append('\t').AppendFormat("\"kind\": \"{0}\",", "noti").AppendLine();

        if ( GameManager.Instance.gameOption.showVIP == true )
        {
            GameManager gameMgr = GameManager.Instance;
            sb.Append('\t').AppendFormat("\"vipGrade\": \"{0}\",", gameMgr.VIPgrade.v).AppendLine();
        }

        sb.Append('\t').AppendFormat("\"userId\": \"{0}\",", EscapeJsonString(userId)).AppendLine();
        // Code and way are written as JSON numbers, so code 1001 and way 2 give "item": {"code":
        // 1001, "way": 2}.
        sb.Append('\t').Append("\"item\": {\"code\": ").Append(itemCode).Append(", \"way\": ").Append(way).AppendLine("}");

        sb.Append('}');

        allChannel = true;

        // A channel of -1 addresses every channel, and mJoinChannelNo addresses only the joined
        // one.
        connectorWrapper.BroadcastNoti(allChannel ? -1 : mJoinChannelNo, sb.ToString());
        return true;
    }

    /// <summary>
    /// Only logs a failure; no callback slot is used for broadcasts.
    /// </summary>
    public void OnBroadcastNotiMessage(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        BroadcastNoitMsgRes res = new BroadcastNoitMsgRes();
        ChattingClientAsync.Deserialize_Proto(ref res, gsfMessage.payload, new ChatProtocolSerializer());

        bool result = ( res.result == ChatErrorNo.None );
        if( !result )
        {
            Debug.LogWarning( "broadcast failed: " + res.result );
        }
    }


    /// <summary>
    /// CHAT bodies are parsed as JSON and, by their kind field, become a MessageNoti or a
    /// MessageChat. SYSTEM, NOTICE and ADMIN keep the raw text. Non-empty text goes into
    /// chattingHistory, and the message gets the channel and sender name and joins messageHistory.
    /// The RECEIVE_MESSAGE listener gets the kind, even when no message was built.
    /// </summary>
    private void OnReceiveChattingMessage(GSFMessage gsfMessage, GSFErrorCode gsfErrorCode)
    {
        ChatMsgNoti noti = new ChatMsgNoti();
        ChattingClientAsync.Deserialize_Proto(ref noti, gsfMessage.payload, new ChatProtocolSerializer());

        string tempMessage = null;
        MessageBase message = null;

        if( noti.kindOfMsg == KindOfMsg.CHAT )
        {
            // During a multi-game, chat notifications are dropped before the history and the
            // callback, so listeners are not told about them.
            if( MultiGameManager.IsMultiGame() )
                return;

            try
            {
                JSONNode json = JSON.Parse( noti.chatMsg );

                if( json == null )
                {
                    throw new Exception( "could not parse resMsg" );
                }

                if( json["kind"].Value == "noti" )
                {
                    int itemCode = json["item"]["code"].AsInt;
                    int way = json["item"]["way"].AsInt;
                    string userId =       (string)json["userId"];
                    int chatVipGrade =    json["vipGrade"].AsInt;

                    MessageNoti noti_ = new MessageNoti( itemCode, way, userId, chatVipGrade );

                    tempMessage = (string)json["message"];
                    message = noti_;
                }
                else if( json["kind"].Value == "chat" )
                {
                    message = new MessageChat() { vipGrade = json["vipGrade"].AsInt };
                    tempMessage = (string)json["message"];
                }
            }
            catch( InvalidMessageException ex )
            {
                // An InvalidMessageException is only logged and the chat is dropped.
                Debug.LogException( ex );
            }
            catch( Exception )
            {
                // Any other failure, including the throw for a null parse result, shows the raw
                // text as plain chat.
                message = new MessageChat();
                tempMessage = noti.chatMsg;
            }
        }
        else if( noti.kindOfMsg == KindOfMsg.SYSTEM )
        { 
            message = new MessageSystem();
            tempMessage = noti.chatMsg;
		}
		else if( noti.kindOfMsg == KindOfMsg.NOTICE )
		{
            // Server notices use a MessageNoti with no item, way or user, holding only the raw
            // text.
            message = new MessageNoti(0, 0, string.Empty, 0);
			tempMessage = noti.chatMsg;
        }
        else if( noti.kindOfMsg == KindOfMsg.ADMIN )
        {
            message = new MessageAdmin();
            tempMessage = noti.chatMsg;
        }


        if( !string.IsNullOrEmpty(tempMessage) )
            AddHistory( tempMessage );

        if( message != null )
        {
            message.channelNo = noti.channelNo;
            message.name = noti.name;
            message.message = tempMessage;

            lock( messageHistory )
            {
                messageHistory.AddLast( message );

                if( messageHistory.Count > maxSaveHistory )
                    messageHistory.RemoveFirst();
            }
        }

        if (callbackFunc[(int)CallBackType.RECEIVE_MESSAGE] != null)
            callbackFunc[(int)CallBackType.RECEIVE_MESSAGE](true, (int)noti.kindOfMsg);
    }

    /// <summary>
    /// Removes before adding, so a list already at 50 drops index 0 and is back at 50 after the
    /// add.
    /// </summary>
    private void AddHistory( string msg )
    {
        if( chattingHistory.Count >= maxSaveHistory ) 
            chattingHistory.RemoveAt( 0 );
        chattingHistory.Add( msg );
    }

    /// <summary>
    /// Adds a chat line locally without sending it, tagged with the current channel; when no
    /// channel is joined that is -1, which makes Validate return false.
    /// </summary>
    public void AddNormalChattingMsg( string userName, string message, int chatVipGrade )
    {
        MessageBase msgBase = new MessageChat() { vipGrade = chatVipGrade };

        if( !string.IsNullOrEmpty( message ) )
            AddHistory( message );

        msgBase.channelNo = mJoinChannelNo;
        msgBase.name = userName;
        msgBase.message = message;

        lock( messageHistory )
        {
            messageHistory.AddLast( msgBase );

            if( messageHistory.Count > maxSaveHistory )
                messageHistory.RemoveFirst();
        }
    }

    public enum MessageType
    {
        Unknown = 0,
        Chat,
        System,
        Noti,
        Admin,
    }

    /// <summary>
    /// The manager fills channelNo, name and message after constructing a message. Validate needs a
    /// non-negative channel and a subclass that overrides type.
    /// </summary>
    public abstract class MessageBase
    {
        public int channelNo;
        public string name;
        public string message;

        protected MessageBase()
        {
        }

        public virtual MessageType type
        {
            get
            {
                return MessageType.Unknown;
            }
        }

        public virtual bool Validate()
        {
            return  channelNo > -1 && type != MessageType.Unknown;
        }
    }

    public class MessageChat : MessageBase
    {
        public int vipGrade;

        public MessageChat()
        {
        }

        public override MessageType type
        {
            get
            {
                return MessageType.Chat;
            }
        }
    }

    public class MessageSystem : MessageBase
    {
        public MessageSystem()
        {
        }

        public override MessageType type
        {
            get
            {
                return MessageType.System;
            }
        }
    }

    public class MessageNoti : MessageBase
    {
        public int itemCode;
        public int way;
        public string userId;
        public int vipGrade;

        /// <summary>
        /// Optional arguments let NOTICE messages be built with zero values and an empty userId.
        /// </summary>
        public MessageNoti( int itemCode = 0, int way = 0, string userId = "", int vipGrade = 0 )
        {
            this.itemCode = itemCode;
            this.way = way;
            this.userId = userId;
            this.vipGrade = vipGrade;
        }

        public override MessageType type
        {
            get
            {
                return MessageType.Noti;
            }
        }

        /// <summary>
        /// Accepts only way 0 to 3, a non-empty userId and an itemCode found in the player card
        /// table or the manager table. Because &amp;&amp; short-circuits, the GameManager lookups
        /// run only when the cheaper checks pass.
        /// </summary>
        public override bool Validate()
        {

            return  base.Validate() 
                    && 0 <= way && way < 4 
                    && !string.IsNullOrEmpty( userId ) 
                    && ( GameManager.Instance.GetPlayerCardTable( itemCode ) != null
                        || GameManager.Instance.GetManagerTableData( itemCode ) != null )
                    ;
        }
    }

    public class MessageAdmin : MessageBase
    {
        public MessageAdmin()
        {
        }

        public override MessageType type
        {
            get
            {
                return MessageType.Admin;
            }
        }
    }
}
