/*
 * Runs the full chat panel: Awake builds a fixed pool of message rows, and UpdateMessages refills
 * them from ChattingManager's message history, newest first. Clicks, submits and name taps are
 * passed on through public delegates that the owning controller assigns. A click on a card in a
 * message opens a card detail popup that is created once and then reused.
 */
using UnityEngine;

public class ChatWindow : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/Chatting/ChatWindow";
    const float MESSAGE_POSITION_Y_OFFSET = -240.0f;
    public const string CARD_DETAIL_POPUP_PREFAB_PATH = "Prefabs/WideUseCardDetailPopup_Panel";
    const int MESSAGE_COUNT = 50;
    const int MAX_INPUT_LENGTH = 25;

    public UILabel chatTitleLabel;
    public UIInput chatInput;
    public UIPanel chatMessagePanel;
    public OnClickButton onClickCloseButton;
    public OnClickButton onClickChannelButton;
    public OnSubmitInput onSubmitInput;
    public ChatMessage.ClickNameEvent onClickName;
    /// <summary>
    /// Pool of MESSAGE_COUNT rows built in Awake; UpdateMessages rewrites these rows instead of
    /// creating a row for each message.
    /// </summary>
    ChatMessage[] mChatMessages;
    WideUseCardDetailPopup mCardDetailPopup = null;

    public void OpenWindow()
    {
        gameObject.SetActive(true);
        UpdateMessages();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void UpdateMessages()
    {
        // Walks the history from newest to oldest, so the newest valid message goes into slot 0,
        // the bottom row. Entries that fail Validate are skipped and use no slot.
        var node = ChattingManager.Instance.messageHistory.Last;
        int index = 0;
        while (node != null)
        {
            if (node.Value.Validate())
            {
                mChatMessages[index].SetMessage(node.Value);
                ++index;
            }
            node = node.Previous;
        }
    }

    void Awake()
    {
        mChatMessages = new ChatMessage[MESSAGE_COUNT];

        var messagePref = Resource.Load<GameObject>("Prefabs/Chatting/ChatMessage");
        for (int i = 0; i < MESSAGE_COUNT; i++)
        {
            var messageObj = NGUITools.AddChild(chatMessagePanel.gameObject, messagePref);

            var chatMessage = messageObj.GetComponent<ChatMessage>();

            Vector3 messagePos;
            messagePos.x = 0;
            // Rows stack upward 50 units apart: row 0 sits at -240, row 1 at -190 and row 49 at
            // 2210.
            messagePos.y = MESSAGE_POSITION_Y_OFFSET + 50 * i;
            messagePos.z = -1;
            chatMessage.cachedTransform.localPosition = messagePos;
            // Each row reports card and name clicks back to this window, which forwards them to
            // the delegates set by the owner.
            chatMessage.onClickCard = OpenCardDetailPopup;
            chatMessage.onClickName = OnClickMessageName;

            mChatMessages[i] = chatMessage;
        }

    }

    void Start()
    {
        chatInput.validator = InputValidator;
    }

    /// <summary>
    /// Set as the UIInput validator in Start. Returning '\0' drops the typed character, so once the
    /// text holds 25 characters, further keystrokes are ignored.
    /// </summary>
    char InputValidator(string currentText, char nextChar)
    {
        if (currentText.Length >= MAX_INPUT_LENGTH)
            return '\0';
        return nextChar;
    }

    /// <summary>
    /// The UI handlers below do nothing until their delegates are assigned.
    /// </summary>
    void OnSubmit()
    {
        if (onSubmitInput != null)
            onSubmitInput(chatInput.text);
    }
    void OnClickCloseButton()
    {
        if (onClickCloseButton != null)
            onClickCloseButton();
    }
    void OnClickChannelButton()
    {
        if (onClickChannelButton != null)
            onClickChannelButton();
    }

    void OnClickMessageName(string userId, string userName)
    {
        if (onClickName != null)
            onClickName(userId, userName);
    }

    void OpenCardDetailPopup(int cardCode)
    {
        // Built on the first card click under this window, in front of it at z -500, and kept for
        // later clicks.
        if (mCardDetailPopup == null)
        {
            GameObject prefab = Resource.Load<GameObject>(CARD_DETAIL_POPUP_PREFAB_PATH);
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localPosition = new Vector3(0.0f, 0.0f, -500.0f);
            mCardDetailPopup = obj.GetComponent<WideUseCardDetailPopup>();
        }

        mCardDetailPopup.gameObject.SetActive(true);
        mCardDetailPopup.ShowLockButton(false);

        // Codes above 200000000 open the manager detail view; all other codes open the player
        // detail view.
        if (cardCode > 200000000)
            mCardDetailPopup.OpenManagerCardDetail(cardCode, false);
        else
            mCardDetailPopup.OpenPlayerCardDetail(cardCode, 0, 0, 0);
    }

    public delegate void OnClickButton();
    public delegate void OnSubmitInput(string text);
}
