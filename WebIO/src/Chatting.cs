/*
 * Single chat controller that connects ChattingManager to the chat windows. Start registers
 * callbacks with ChattingManager. Those callbacks only record a status and an error code in a Comm
 * object under a lock, and Update polls those objects every frame to apply the UI changes. A
 * channel join moves through Ready, then Waiting when requested, then Received from the callback,
 * then back to Ready or Waiting again after Update handles it. The mini window is built in Awake,
 * while the chat, channel and error popup windows are built the first time they are needed.
 */
using UnityEngine;

public class Chatting : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/Chatting/Chatting";
    const float MESSAGE_POSITION_Y_OFFSET = -250.0f;
    const int MAX_INPUT_LENGTH = 25;
    static readonly int[] errorMessages = { 3064, 3065 };
    static Chatting _instance;

    ChatWindow mChatWindow;
    ChatChannelWindow mChannelWindow;
    ChatMiniWindow mMiniWindow;
    /// <summary>
    /// Mini window created in Awake, so it can be read from Start onward.
    /// </summary>
    public ChatMiniWindow miniWindow
    {
        get { return mMiniWindow; }
    }
    EnemyTeamInfoPopup mTeamInfoPanel; //팀 뷰
    public UIPanel colliderPanel;
    public UILabel colliderLabel;

    /// <summary>
    /// 서버와 연결된 상태 관련 -------------------------
    /// </summary>
    bool mConnected;
    /// <summary>
    /// The *Prev copies let Update act only on the frame where the connected or signed-in flag
    /// changes.
    /// </summary>
    bool mConnectedPrev;

    bool mSignedIn;
    bool mSignedInPrev;

    /// <summary>
    /// Each Comm carries a result from a ChattingManager callback to Update; its status says
    /// whether the result still needs handling.
    /// </summary>
    Comm mSendMessageResult;
    Comm mReceiveMessageResult;
    Comm mJoinChannelResult;
    Comm mLeaveChannelResult;

    ChatMessage[] mChatMessages;
    DebugCommonPopup mCommonPopup = null;

    /// <summary>
    /// Both channel fields are -1 until a join happens. mTargetChannel is the channel requested,
    /// and mCurrentChannel only takes its value after a successful join.
    /// </summary>
    int mCurrentChannel;
    int mTargetChannel;

    public static Chatting Instance
    {
        get
        {
            if (_instance == null)
            {
                // Uses an existing Chatting in the scene if there is one; otherwise it
                // instantiates the prefab under the NGUI camera and copies that camera's layer so
                // NGUI renders it.
                _instance = FindObjectOfType<Chatting>();
                if (_instance == null)
                {
                    GameObject prefab = Resource.Load<GameObject>(PREFAB_PATH);
                    GameObject parent = Instantiate(prefab) as GameObject;
                    Transform tr = parent.transform;
                    tr.parent = KakaoFenreto.FindNGUICameraTransform(true);
                    tr.localPosition = new Vector3(0.0f, 0.0f, 25.0f);
                    tr.localScale = Vector3.one;
                    tr.localRotation = Quaternion.identity;

                    NGUITools.SetLayer(parent, tr.parent.gameObject.layer);
                    _instance = parent.GetComponent<Chatting>();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        mCurrentChannel = -1;
        mTargetChannel = -1;

        mConnected = mConnectedPrev = false;
        mSignedIn = mSignedInPrev = false;
        mJoinChannelResult = new Comm();
        mLeaveChannelResult = new Comm();
        mReceiveMessageResult = new Comm();

        // Reuses a ChatWindow already in the scene; otherwise InitializeChatWindow creates one
        // when the chat is first opened.
        mChatWindow = FindObjectOfType<ChatWindow>(); //씬에 ChatWindow가 있으면
        LoadMiniWindowPrefab();
    }

    void Start()
    {
        var chatMgr = ChattingManager.Instance;
        // The callback table is indexed by the CommResult value, so each assignment replaces any
        // handler set earlier for that result.
        chatMgr.callbackFunc[(int)ChattingManager.CommResult.JOIN_CHAT_ROOM] = OnJoinChannel;
        chatMgr.callbackFunc[(int)ChattingManager.CommResult.LEAVE_CHAT_ROOM] = OnLeaveChannel;
        chatMgr.callbackFunc[(int)ChattingManager.CommResult.SEND_MESSAGE] = OnSendMessage;
        chatMgr.callbackFunc[(int)ChattingManager.CommResult.RECV_MESSAGE] = OnReceiveMessage;

        mConnected = mConnectedPrev = chatMgr.isConnected;
        mSignedIn = mSignedInPrev = chatMgr.isSignedIn;
        mCurrentChannel = chatMgr.joinedChannelNo;

        //채팅서버 연결시 0번채널에 입장
        if (chatMgr.isJoinable)
        {
            mTargetChannel = 0;
            // The status is not set to Waiting here, but OnJoinChannel still marks the result
            // Received, so Update handles this first join like any other.
            chatMgr.JoinChannel(0);
        }
    }

    void Update()
    {
        if (mConnected != mConnectedPrev)
        {
            if (mConnected)
            {
                // Opens the second error message when the connection comes up while the error
                // popup is still showing.
                if (mCommonPopup != null && mCommonPopup.isOpened)
                    OpenErrorPopup(1); //입장실패 팝업
            }
            mConnectedPrev = mConnected;
        }

        if (mSignedIn != mSignedInPrev)
        {
            if (mSignedIn)
            {
                CloseErrorPopup();
            }
            mSignedInPrev = mSignedIn;
        }

#region 결과값 수신처리
        if (mLeaveChannelResult != null && mLeaveChannelResult.status == Comm.Status.Received)
        {
            // This lock pairs with the one in OnLeaveChannel; the result is only reset to Ready.
            lock (mLeaveChannelResult)
            {
                mLeaveChannelResult.status = Comm.Status.Ready;
            }
        }

        if (mJoinChannelResult != null && mJoinChannelResult.status == Comm.Status.Received)
        {
            lock (mJoinChannelResult)
            {
                // 정원이 초과한 경우 다음 번호의 채널로 넘어감
                if (mJoinChannelResult.errorCode == 0)
                {
                    mCurrentChannel = mTargetChannel;
                    if (mChannelWindow != null)
                    {
                        mChannelWindow.SelectChannel(mCurrentChannel);
                        mChannelWindow.CloseWindow();
                    }
                    if (mChatWindow != null)
                    {
                        // The title shows the channel number plus one, so channel 0 is shown as 1.
                        mChatWindow.chatTitleLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(208), mCurrentChannel + 1);
                        mChatWindow.UpdateMessages();
                    }
                    colliderPanel.gameObject.SetActive(false);
                    mJoinChannelResult.status = Comm.Status.Ready;
                }
                else if (mJoinChannelResult.errorCode == 22) //사용할 수 없는 채널
                {
                    Debug.LogWarning("사용할 수 없는 채널: " + mTargetChannel);
                    // If already in a channel, it retries that channel; otherwise it tries the
                    // next number. Example: not joined and channel 0 is full gives a retry on 1,
                    // then 2 if that also fails.
                    mTargetChannel = mCurrentChannel != -1 ? mCurrentChannel : mTargetChannel + 1;
                    ChattingManager.Instance.JoinChannel(mTargetChannel);
                    // Waiting stops Update from handling this result again until the retried
                    // join's callback sets it to Received.
                    mJoinChannelResult.status = Comm.Status.Waiting;
                }
                else if (mJoinChannelResult.errorCode == 21) //방이 꽉참
                {
                    Debug.LogWarning("사람이 꽉 차 있음: " + mTargetChannel);
                    mTargetChannel = mCurrentChannel != -1 ? mCurrentChannel : mTargetChannel + 1;
                    ChattingManager.Instance.JoinChannel(mTargetChannel);
                    mJoinChannelResult.status = Comm.Status.Waiting;
                }
                else
                {
                    // Any other error gives up without changing channels and unblocks the screen.
                    colliderPanel.gameObject.SetActive(false);
                    mJoinChannelResult.status = Comm.Status.Ready;
                }
            }
        }

        if (mReceiveMessageResult != null && mReceiveMessageResult.status == Comm.Status.Received)
        {
            lock (mReceiveMessageResult)
            {
                mReceiveMessageResult.status = Comm.Status.Ready;
                if (mChatWindow != null)
                {
                    mChatWindow.UpdateMessages();
                }
                // The mini window is refreshed every time, because it is always created in Awake.
                mMiniWindow.DisplayMessage();
            }
        }
#endregion

    }

    void OnDestroy()
    {
        // Clearing the static lets the next Instance access find or create a new controller.
        _instance = null;
    }

    /// <summary>
    /// 개인전일때 채팅창 업데이트용
    /// </summary>
    public void UpdateChattingWindow()
    {
        // Does the same refresh as the Received branch in Update, but at once, without waiting for
        // OnReceiveMessage.
        lock (mReceiveMessageResult)
        {
            mReceiveMessageResult.status = Comm.Status.Ready;
            if (mChatWindow != null)
            {
                mChatWindow.UpdateMessages();
            }
            mMiniWindow.DisplayMessage();
        }
    }

    void LoadMiniWindowPrefab()
    {
        var prefab = Resource.Load<GameObject>("Prefabs/Chatting/MiniWindow");
        var winObj = Instantiate(prefab) as GameObject;
        var tr = winObj.transform;
        tr.parent = this.transform;
        tr.localScale = Vector3.one;
        tr.localRotation = Quaternion.identity;
        tr.localPosition = Vector3.zero;
        mMiniWindow = winObj.GetComponent<ChatMiniWindow>();
    }

    void InitializeChatWindow()
    {
        var prefab = Resource.Load<GameObject>("Prefabs/Chatting/ChatWindow");
        var winObj = Instantiate(prefab) as GameObject;
        winObj.transform.parent = this.transform;
        winObj.transform.localScale = Vector3.one;
        winObj.transform.localRotation = Quaternion.identity;
        winObj.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        mChatWindow = winObj.GetComponent<ChatWindow>();
        mChatWindow.onClickCloseButton = OnClickCloseButton;
        mChatWindow.onClickChannelButton = OpenChannelWindow;
        mChatWindow.onSubmitInput = OnSubmitInput;
        mChatWindow.onClickName = OnClickMessageName;
    }
    void InitializeChannelWindow(int channelCount)
    {
        var prefab = Resource.Load<GameObject>("Prefabs/Chatting/ChatChannelWindow");
        var chObj = Instantiate(prefab) as GameObject;
        chObj.transform.parent = this.transform;
        chObj.transform.localScale = Vector3.one;
        chObj.transform.localRotation = Quaternion.identity;
        // Placed 100 units up and in front of the chat window, whose z is -10.
        chObj.transform.localPosition = new Vector3(0.0f, 100.0f, -20.0f);
        mChannelWindow = chObj.GetComponent<ChatChannelWindow>();
        // One button is made for each channel ChattingManager reports, and their clicks go to
        // OnClickChannelButton.
        mChannelWindow.CreateButtons(channelCount);
        mChannelWindow.onClickChannelButton = OnClickChannelButton;
    }

    public void OpenChatWindow()
    {
        if (ChattingManager.Instance.isSignedIn)
        {
            if (mChatWindow == null)
                InitializeChatWindow();
            mChatWindow.OpenWindow();
            if (mCurrentChannel >= 0)
                mChatWindow.chatTitleLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(208), mCurrentChannel + 1);
            else
                mChatWindow.chatTitleLabel.text = string.Empty;
        }
        else
        {
            // When not signed in, errorType 0 is used if there is no connection and 1 if connected
            // but not signed in.
            if (!ChattingManager.Instance.isConnected)
                OpenErrorPopup(0);
            else
                OpenErrorPopup(1);
        }
    }

    void OpenChannelWindow()
    {
        if (ChattingManager.Instance.isSignedIn)
        {
            if (mChannelWindow == null)
            {
                InitializeChannelWindow(ChattingManager.Instance.channelCount);
                // The current channel is only marked when the window is first built; after that,
                // successful joins in Update keep the selection up to date.
                if (mCurrentChannel >= 0)
                    mChannelWindow.SelectChannel(mCurrentChannel);
            }

            mChannelWindow.OpenWindow();
        }
    }

    void OpenErrorPopup(int errorType)
    {
        if (mCommonPopup == null)
        {
            GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/CommonPopup_Panel");
            GameObject popupObj = Instantiate(prefab) as GameObject;
            Transform tr = popupObj.transform;
            tr.parent = this.transform;
            tr.localScale = Vector3.one;
            tr.localRotation = Quaternion.identity;
            tr.localPosition = new Vector3(0.0f, 0.0f, -500.0f);
            mCommonPopup = popupObj.GetComponent<DebugCommonPopup>();
        }

        // errorType indexes errorMessages, so only 0 and 1 are valid; the chosen entry is passed
        // as a localization id.
        mCommonPopup.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(errorMessages[errorType]), string.Empty, string.Empty, 1, null, null);
    }

    void CloseErrorPopup()
    {
        if (mCommonPopup != null)
            mCommonPopup.SendMessage("OK");
    }

    /// <summary>
    /// ChatWindow 콜백 함수 정의
    /// </summary>
    public void OnClickCloseButton()
    {
        mChatWindow.CloseWindow();
        if (mChannelWindow != null)
            mChannelWindow.CloseWindow();
    }
    public void OnClickMessageName(string userId, string userName)
    {
    }
    public void OnSubmitInput(string inputText)
    {
        if (string.IsNullOrEmpty(inputText))
            return;
        // The input is cut to 25 characters, matching the ChatWindow key limit, in case longer
        // text was set another way.
        if (inputText.Length > MAX_INPUT_LENGTH)
            inputText = inputText.Substring(0, MAX_INPUT_LENGTH);

        // During a multiplayer game, the message goes through MultiGameManager instead of the chat
        // server.
        if(MultiGameManager.IsMultiGame())
            MultiGameManager.Instance.SendNormalChatting(inputText);
        else
            ChattingManager.Instance.SendChatMsg(inputText);
        if (mChatWindow != null)
            mChatWindow.chatInput.text = string.Empty;
    }

    /// <summary>
    /// ChatChannelWindow 콜백 함수 정의
    /// </summary>
    public void OnClickChannelButton(int channelNo)
    {
        // Ignores a click on the current channel and any click while a join is still pending,
        // which keeps it to one join request at a time.
        if (channelNo != mCurrentChannel && mJoinChannelResult.status == Comm.Status.Ready)
        {
            lock (mJoinChannelResult)
            {
                // The status is set to Waiting before JoinChannel is called, so a callback during
                // that call can still move it to Received.
                mJoinChannelResult.status = Comm.Status.Waiting;
                mTargetChannel = channelNo;
                // While the join is pending, the collider panel is shown; Update hides it when the
                // result is handled. If the request is not sent, the status goes back to Ready.
                if (ChattingManager.Instance.JoinChannel(channelNo))
                    colliderPanel.gameObject.SetActive(true);
                else
                    mJoinChannelResult.status = Comm.Status.Ready;
            }
        }
    }

    #region 채팅관련 callback 함수
    public void OnJoinChannel(bool success, int value)
    {
        // Only records the result. The UI work happens in Update, which reads the same Comm object
        // under the same lock.
        lock (mJoinChannelResult)
        {
            mJoinChannelResult.status = Comm.Status.Received;
            mJoinChannelResult.errorCode = value;
        }
    }

    public void OnLeaveChannel(bool success, int value)
    {
        lock (mLeaveChannelResult)
        {
            mLeaveChannelResult.status = Comm.Status.Received;
            mLeaveChannelResult.errorCode = value;
        }
    }

    public void OnSendMessage(bool success, int value)
    {
    }

    public void OnReceiveMessage(bool success, int value)
    {
        lock (mReceiveMessageResult)
        {
            // Only the status is recorded; Update then rebuilds the views from ChattingManager's
            // message history.
            mReceiveMessageResult.status = Comm.Status.Received;
        }
    }

    class SendMessageResult
    {
        public Status status;
        public int errorCode;

        public enum Status
        {
            Error = -1,
            Ready = 0,
            Waiting = 1,
            Success = 2
        }
    }

    class ReceiveMessageResult
    {
        public Status status;

        public enum Status
        {
            Error = -1,
            Ready = 0,
            Received = 1
        }
    }

    /// <summary>
    /// Result slot shared by a ChattingManager callback and Update.
    /// </summary>
    class Comm
    {
        public Status status;
        public int errorCode;

        public enum Status
        {
            Ready = 0,
            Waiting = 1,
            Received = 2
        }
    }
    #endregion
}
