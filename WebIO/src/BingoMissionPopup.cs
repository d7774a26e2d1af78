/*
 * Drives a 3×3 bingo mission board. It builds the slot grid once. On each open it refreshes slot
 * states from mission data and works out which of the eight lines and the full board are complete.
 * It then plays staggered reveal effects for anything newly finished. Three claim buttons, indexed
 * by reward type, send requests whose answer ReceiveRewardResult turns into a result card popup
 * and received flags. Per-line and whole-board progress sit in mLineStatus and mCompleteStatus as
 * STATUS_* values that persist between opens, so an effect that already reached its reveal point
 * is not replayed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BingoMissionPopup : MonoBehaviour
{
    /// <summary>
    /// Resource paths for the popup itself and for the three effects, which are loaded lazily the
    /// first time each is played.
    /// </summary>
    public const string PREFAB_PATH = "Prefabs/MainLobby/BingoMissionPopup2";
    public const string MISSION_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_Bingo_MissionComplete";
    public const string LINE_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_Bingo_LineComplete";
    public const string COMPLETE_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_Bingo_AllMissionComplete";

    /// <summary>
    /// Both dimensions also drive the slot placement, the line checks and the slot index mapping in
    /// UpdateSlots.
    /// </summary>
    public const int MAX_ROWS = 3;
    public const int MAX_COLUMNS = 3;

    
    /// <summary>
    /// Progress of one line or the whole board: not done, done but its reveal effect not yet
    /// played, revealed, and claimed. UpdateLines sets 0 and 1, the effects set 2, and a successful
    /// claim sets 3.
    /// </summary>
    public const int STATUS_INCOMPLETED = 0;
    public const int STATUS_HAS_COMPLETED = 1;
    public const int STATUS_COMPLETED = 2;
    public const int STATUS_RECEIVED = 3;

    /// <summary>
    /// These values also index receiveButtons and the rows built by InitRewardPopup, so their order
    /// must stay 0, 1, 2.
    /// </summary>
    public const int REWARD_TYPE_NORMAL = 0;
    public const int REWARD_TYPE_LINE = 1;
    public const int REWARD_TYPE_COMPLETE = 2;

    
    /// <summary>
    /// Invoked after a claim that succeeded or was answered as already received, with the reward
    /// type and the server's value.
    /// </summary>
    public Action<int, int> onReceiveReward;
    /// <summary>
    /// Index 0 shows completed slots, 1 shows completed lines, and 2 shows "1" only when all eight
    /// lines are done.
    /// </summary>
    public UILabel[] completeCountLabels = new UILabel[3];
    /// <summary>
    /// Line indices: 0 to 2 are columns 2, 1, 0; 3 is the main diagonal; 4 to 6 are rows 0 to 2; 7
    /// is the anti-diagonal. An enabled sprite means the line is complete.
    /// </summary>
    public UISprite[] lineSprites = new UISprite[8];
    /// <summary>
    /// Crown icon per line, using the same indices as lineSprites.
    /// </summary>
    public UISprite[] laurelSprites = new UISprite[8];
    /// <summary>
    /// Four labels per reward row, so row r uses labels r*4 to r*4+3.
    /// </summary>
    public UILabel[] rewardLabels = new UILabel[12];
    /// <summary>
    /// Indexed by REWARD_TYPE_*.
    /// </summary>
    public UIButton[] receiveButtons = new UIButton[3];
    public Transform slotParent;
    public GameObject rewardPopup;
    public GameObject resultPopup;
    public UIPanel resultRewardPanel;
    public UILabel resultPopopupTitleLabel;

    /// <summary>
    /// Indexed [row, column], filled once in Awake.
    /// </summary>
    private BingoMissionSlot[,] mMissionSlots;
    /// <summary>
    /// Holds the reward type of the pending claim; -1 after opening, and reset to
    /// REWARD_TYPE_NORMAL after each answer.
    /// </summary>
    private int mRequestRewardType;

    private GameObject[] mMissionEffectObj = new GameObject[9];
    private GameObject mMissionEffectPrefab;
    private GameObject mLineEffectPrefab;
    private GameObject mAllCompleteEffect;
    /// <summary>
    /// One effect per line, created on first use and then reused.
    /// </summary>
    private Animator[] mLineEffectAnimator = new Animator[8];
    private ItemCardBase[] mRewardCards = new ItemCardBase[3];
    /// <summary>
    /// STATUS_* value for the whole board.
    /// </summary>
    private int mCompleteStatus;
    /// <summary>
    /// STATUS_* value per line, indexed like lineSprites.
    /// </summary>
    private int[] mLineStatus = new int[8];
    /// <summary>
    /// Completed but unclaimed line indices, rebuilt by UpdateLines and read by ReceiveReward and
    /// OpenResultPopup.
    /// </summary>
    private List<int> mCompleteLineList;
    
    
    public void OpenPopup()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // object.
        gameObject.SetActive(true);

        // -1 matches no reward type, marking that nothing has been claimed since opening.
        mRequestRewardType = -1;

        CloseRewardPopup();
        CloseResultPopup();

        UpdateSlots();
        UpdateLines();

        // Effects start only after both refresh passes have set the slot, line and board statuses
        // they read.
        StartCoroutine("PlayOpenEffect");
    }

    public void ClosePopup()
    {
        // Coroutines and effect objects are cleared before deactivating; an effect cut short
        // leaves its status unrevealed, so it plays again on the next open.
        StopAllEffects();

        gameObject.SetActive(false);
    }

    // MonoBehaviour
    void Awake()
    {
        mCompleteLineList = new List<int>();

        mRequestRewardType = -1;

        mMissionSlots = new BingoMissionSlot[MAX_ROWS, MAX_COLUMNS];
        // Same path as BingoMissionSlot.PREFAB_PATH.
        var slotPrefab = Resource.Load<GameObject>("Prefabs/MainLobby/BingoMissionSlot2");
        for (int i = 0; i < MAX_ROWS; i++)
        {
            for (int j = 0; j < MAX_COLUMNS; j++)
            {
                var slotObj = Instantiate(slotPrefab) as GameObject;

                // Columns 0, 1, 2 get x = -161, 0, 161 and rows 0, 1, 2 get y = 156, 0, -156, so
                // [1, 1] sits at the centre and row 0 has the largest y.
                float x = (j - 1) * 161f;
                float y = (1 - i) * 156f;

                var tr = slotObj.transform;
                tr.parent = slotParent;
                tr.localScale = Vector3.one;
                tr.localRotation = Quaternion.identity;
                tr.localPosition = new Vector3(x, y, -5f);

                var slot = slotObj.GetComponent<BingoMissionSlot>();
                // Row and column are stored on the slot so it can report its own grid position.
                slot.row = i;
                slot.column = j;

                mMissionSlots[i, j] = slot;
            }
        }        
    }

    void Start()
    {
        InitRewardPopup();
    }
    
    // lineIndex    : (0 ~ 7)
    IEnumerator PlayLineEffect(int lineIndex)
    {
        // The line effect prefab is loaded and instantiated only for the first play of this line.
        if (mLineEffectAnimator[lineIndex] == null)
        {
            if (mLineEffectPrefab == null)
            {
                mLineEffectPrefab = Resource.Load<GameObject>(LINE_EFFECT_PREFAB_PATH);
            }

            var effectInstance = Instantiate(mLineEffectPrefab) as GameObject;

            // Every line effect is anchored at laurelSprites[3]'s local position, offset by (1, 2)
            // and 20 lower in z. Lines are told apart by the animation state played below.
            var laurelTransform = laurelSprites[3].transform;

            var pos = laurelTransform.localPosition;
            pos.x += 1;
            pos.y += 2;
            pos.z -= 20;

            var effectTransform = effectInstance.transform;
            effectTransform.parent = laurelTransform.parent;
            effectTransform.localScale = Vector3.one;
            effectTransform.localRotation = Quaternion.identity;
            effectTransform.localPosition = pos;

            mLineEffectAnimator[lineIndex] = effectInstance.GetComponent<Animator>();
        }

        mLineEffectAnimator[lineIndex].gameObject.SetActive(true);
        mLineEffectAnimator[lineIndex].Play(string.Format("UI_Bingo_LineComplete0{0}", lineIndex + 1));

        // wait effect
        yield return new WaitForSeconds(0.8f);

        // active crown
        laurelSprites[lineIndex].spriteName = "MainLobby_Popup_CrownIcon_Active";
        lineSprites[lineIndex].enabled = true;

        // Once this runs, UpdateLines keeps the crown active and PlayOpenEffect skips the line. If
        // the coroutine is stopped before this point, the line stays HAS_COMPLETED and replays on
        // the next open.
        mLineStatus[lineIndex] = STATUS_COMPLETED;

        // wait and hide
        yield return new WaitForSeconds(2.0f);
        mLineEffectAnimator[lineIndex].gameObject.SetActive(false);
    }

    void PlayAllCompleteEffect()
    {
        // Created once as a child of the popup and reused on later plays.
        if (mAllCompleteEffect == null)
        {
            var prefab = Resource.Load<GameObject>(COMPLETE_EFFECT_PREFAB_PATH);
            mAllCompleteEffect = Instantiate(prefab) as GameObject;
            
            var effectTransform = mAllCompleteEffect.transform;
            effectTransform.parent = this.transform;
            effectTransform.localScale = Vector3.one;
            effectTransform.localRotation = Quaternion.identity;

            effectTransform.localPosition = new Vector3(0f, 0f, -20f);
        }

        mAllCompleteEffect.SetActive(true);
        // COMPLETED stops later opens from replaying the effect while the board is still
        // unclaimed.
        mCompleteStatus = STATUS_COMPLETED;
    }

    void AttachNewLabel(int buttonIndex)
    {
        // The receive button index equals the reward type, so the "new" marker is placed on that
        // reward's button at half scale, offset to its upper left.
        var scale = Vector3.one * 0.5f;
        var localPos = new Vector3(-55f, 25f, -5f);
        LabelEffect.AttachLabel(receiveButtons[buttonIndex].transform, LabelEffect.LabelAnimation.NewMini, scale, localPos);
    }
    
    void DetachLabel(int buttonIndex)
    {
        LabelEffect.DetachLabel(receiveButtons[buttonIndex].transform);
    }

    // callback
    void ReceiveInvidualRewards()
    {
        // Slot rewards claim every completed bingo mission through the generic mission reward
        // request. Lines and the full board use ReceiveBingoRewardRequest instead.
        mRequestRewardType = REWARD_TYPE_NORMAL;

        SceneManager.Instance.OpenBaseLoadingPanel();

        var missionList = new List<MissionManager.MyMissionInfo>();
        MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.BINGO, ref missionList);

        NetManager.Instance.MissionRewardRequest(ReceiveRewardResult, GameManager.MissionTable.MISSION_TYPE.BINGO, ref missionList);
    }

    // callback
    void ReceiveLineRewards()
    {
        ReceiveReward(REWARD_TYPE_LINE);
    }

    // callback
    void ReceiveCompleteReward()
    {
        ReceiveReward(REWARD_TYPE_COMPLETE);
    }

    void ReceiveReward(int rewardType)
    {
        // The loading panel stays open until ReceiveRewardResult closes it.
        SceneManager.Instance.OpenBaseLoadingPanel();

        this.mRequestRewardType = rewardType;

        // correspond RewardType
        var rewardIndexList = new List<int>();
        if (rewardType == REWARD_TYPE_LINE)
        {
            // Each unclaimed line index is converted by GameUtils.BingoLineIndexToNumber; negative
            // results are left out of the request.
            foreach (var lineIndex in mCompleteLineList)
            {
                var rewardIndex = GameUtils.BingoLineIndexToNumber(lineIndex);
                if (rewardIndex > -1)
                {
                    rewardIndexList.Add(rewardIndex);
                }
            }
        }
        else if (rewardType == REWARD_TYPE_COMPLETE)
        {
            // The full board is requested with a single fixed entry, 9999.
            rewardIndexList.Add(9999);
        }

        NetManager.Instance.ReceiveBingoRewardRequest(ReceiveRewardResult, rewardType, rewardIndexList);
    }

    /// <summary>
    /// Handles the answer to every claim. OpenResultPopup runs before the state updates below
    /// because it counts slots still NowComplete or Completed, and reads mCompleteLineList, as the
    /// reward multiplier.
    /// </summary>
    void ReceiveRewardResult(bool success, int value)
    {
        // The result pop-up is only shown on success. Local claimed state below is updated on
        // success and when the server answers that the reward was already received (2).
        if (success)
        {
            OpenResultPopup(mRequestRewardType);
        }
        else if (value != 2)
        {
            // On any other failure no local state changes; only the pending type and the loading
            // panel are reset.
            mRequestRewardType = REWARD_TYPE_NORMAL;
            SceneManager.Instance.CloseBaseLoadingPanel();
            return;
        }

        if (mRequestRewardType == REWARD_TYPE_NORMAL)
        {
            foreach (var missionInfo in MissionManager.Instance.bingoMissionList)
            {
                // missionState 1 marks a finished mission, as in UpdateSlots.
                if (missionInfo.missionState == 1)
                {
                    missionInfo.bRewardState = true;
                }
            }            

            foreach (var slot in mMissionSlots)
            {
                // Only finished, unclaimed slots change; slots still OnGoing keep their status.
                if (slot.status == BingoMissionSlot.Status.NowComplete || slot.status == BingoMissionSlot.Status.Completed)
                {
                    slot.status = BingoMissionSlot.Status.Received;
                    slot.StopEffect();
                }
            }
        }
        else if (mRequestRewardType == REWARD_TYPE_LINE)
        {
            for (int i = 0; i < mLineStatus.Length; i++)
            {
                // Every non-zero status counts, including lines already claimed, so all completed
                // lines are flagged received together.
                if (mLineStatus[i] != 0)
                {
                    GameManager.Instance.bingoReceivedLine[i] = true;

                    // 3 is STATUS_RECEIVED.
                    mLineStatus[i] = 3;

                    laurelSprites[i].spriteName = "MainLobby_Popup_CrownIcon_Active";
                    lineSprites[i].enabled = true;

                    if (mLineEffectAnimator[i] != null)
                    {
                        mLineEffectAnimator[i].gameObject.SetActive(false);
                    }
                }
            }

            // Stops every pending PlayLineEffect. Otherwise a running one would later write
            // STATUS_COMPLETED over the received status just set.
            StopCoroutine("PlayLineEffect");
        }
        else if (mRequestRewardType == REWARD_TYPE_COMPLETE)
        {
            GameManager.Instance.bingoReceivedCompleted = true;

            mCompleteStatus = STATUS_RECEIVED;

            if (mAllCompleteEffect != null)
            {
                mAllCompleteEffect.SetActive(false);
            }
        }

        // Reward type doubles as the button index.
        receiveButtons[mRequestRewardType].isEnabled = false;
        DetachLabel(mRequestRewardType);

        if (onReceiveReward != null)
        {
            onReceiveReward(mRequestRewardType, value);
        }

        // Reset to NORMAL so a later answer without a fresh request is treated as a slot claim.
        mRequestRewardType = REWARD_TYPE_NORMAL;

        SceneManager.Instance.CloseBaseLoadingPanel();
    }
    
    void OpenResultPopup(int rewardType)
    {
        resultPopup.SetActive(true);

        // The three cards are created once, and the first card doubles as the marker that creation
        // has happened.
        if (mRewardCards[0] == null)
        {
            var cardPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");

            for (int i = 0; i < mRewardCards.Length; i++)
            {
                var cardObj = Instantiate(cardPrefab) as GameObject;
                var tr = cardObj.transform;
                tr.parent = resultRewardPanel.transform;
                tr.localScale = new Vector3(0.65f, 0.65f, 1f);
                tr.localRotation = Quaternion.identity;
                tr.localPosition = Vector3.zero;
                mRewardCards[i] = cardObj.GetComponent<ItemCardBase>();
            }
        }

        // All cards are hidden first so a reward with fewer items leaves no stale cards.
        foreach (var card in mRewardCards)
        {
            card.gameObject.SetActive(false);
        }
        
        // Multiplier for each card's count: finished unclaimed slots for NORMAL, unclaimed lines
        // for LINE, and 1 for COMPLETE.
        int completedSlotCount = 0;
        if (rewardType == REWARD_TYPE_NORMAL)
        {
            resultPopopupTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1303);

            foreach (var slot in mMissionSlots)
            {
                if (slot.status == BingoMissionSlot.Status.NowComplete || slot.status == BingoMissionSlot.Status.Completed)
                {
                    completedSlotCount++;
                }
            }
        }
        else if (rewardType == REWARD_TYPE_LINE)
        {
            resultPopopupTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1304);

            completedSlotCount = mCompleteLineList.Count;
        }
        else if (rewardType == REWARD_TYPE_COMPLETE)
        {
            resultPopopupTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1305);

            completedSlotCount = 1;
        }

        int[] rewardCodes;
        int[] rewardCounts;
        // When the table entry is missing, the popup stays open with its title and no cards.
        if (GetReward(rewardType, out rewardCodes, out rewardCounts))
        {
            int rewardN = 0;
            // Codes of zero or below are not counted as rewards.
            foreach (var code in rewardCodes)
            {
                if (code > 0)
                {
                    rewardN++;
                }
            }

            // Layouts: one card is centred, two sit at x = ±95, three are centred plus ±190, all
            // at y 10.
            if (rewardN == 1)
            {
                mRewardCards[0].transform.localPosition = new Vector3(0f, 10f, 0f);
            }
            else if (rewardN == 2)
            {
                mRewardCards[0].transform.localPosition = new Vector3(-95f, 10f, 0f);
                mRewardCards[1].transform.localPosition = new Vector3(95f, 10f, 0f);
            }
            else if (rewardN == 3)
            {
                mRewardCards[0].transform.localPosition = new Vector3(0f, 10f, 0f);
                mRewardCards[1].transform.localPosition = new Vector3(-190f, 10f, 0f);
                mRewardCards[2].transform.localPosition = new Vector3(190f, 10f, 0f);
            }

            for (int i = 0; i < rewardN; i++)
            {
                mRewardCards[i].gameObject.SetActive(true);
                // Example: a per-unit count of 50 with 4 finished slots shows 200.
                mRewardCards[i].MakeCard(rewardCodes[i], rewardCounts[i] * completedSlotCount);
            }
        }
    }

    bool GetReward(int rewardType, out int[] rewardCodes, out int[] rewardCounts)
    {
        bool success = false;

        // Table keys 1, 85 and 93 are the same ones InitRewardPopup shows for the NORMAL, LINE and
        // COMPLETE rows.
        int missionIndex = 1;
        if (rewardType == REWARD_TYPE_LINE)
        {
            missionIndex = 85;
        }
        if (rewardType == REWARD_TYPE_COMPLETE)
        {
            missionIndex = 93;
        }

        object data = null;        
        if (GameManager.Instance.bingoMissionTableMap.TryGetValue(missionIndex, out data))
        {
            var table = data as GameManager.MissionTable;

            // Only the first element of each reward code and count list is used, giving two reward
            // entries.
            rewardCodes = new int[2];
            rewardCodes[0] = table.leagueRewardItemCode1[0];
            rewardCodes[1] = table.leagueRewardItemCode2[0];
            rewardCounts = new int[2];
            rewardCounts[0] = table.leagueRewardItemCount1[0];
            rewardCounts[1] = table.leagueRewardItemCount2[0];

            success = true;
        }
        else
        {
            rewardCodes = null;
            rewardCounts = null;
        }

        return success;
    }

    void OpenRewardPopup()
    {
        rewardPopup.SetActive(true);
    }

    void CloseRewardPopup()
    {
        rewardPopup.SetActive(false);
    }

    void InitRewardPopup()
    {
        // Labels are cleared first, so a row with no table entry stays blank.
        foreach (var label in rewardLabels)
        {
            label.text = string.Empty;
        }

        // Rows follow the REWARD_TYPE order: slot, line, full board.
        UpdateRewardRow(1, 0);
        UpdateRewardRow(85, 1);
        UpdateRewardRow(93, 2);
    }

    void UpdateRewardRow(int missionIndex, int rowIndex)
    {
        var tableMap = GameManager.Instance.bingoMissionTableMap;

        object data = null;
        // Example: row 2 starts at label 8 and uses labels 8 to 11.
        int startLabelIndex = rowIndex * 4;

        if (tableMap.TryGetValue(missionIndex, out data))
        {
            var table = data as GameManager.MissionTable;

            for (int i = 0; i < table.leagueRewardItemCode1.Length; i++)
            {
                int itemCode = table.leagueRewardItemCode1[i];
                // Zero codes are skipped. Codes 500003, 500001 and 500002 put a bare count into
                // the row's first three labels. Any other code writes its reward text plus the
                // localized count format into the fourth label.
                if (itemCode != 0)
                {
                    int itemCount = table.leagueRewardItemCount1[i];
                    UILabel label = null;
                    string text = null;
                    if (itemCode == 500003)
                    {
                        label = rewardLabels[startLabelIndex];
                        text = itemCount.ToString();
                    }
                    else if (itemCode == 500001)
                    {
                        label = rewardLabels[startLabelIndex + 1];
                        text = itemCount.ToString();
                    }
                    else if (itemCode == 500002)
                    {
                        label = rewardLabels[startLabelIndex + 2];
                        text = itemCount.ToString();
                    }
                    else
                    {
                        label = rewardLabels[startLabelIndex + 3];
                        text = table.rewardText1[i] + " " + string.Format(GameManager.Instance.GetLocalizationSystemTxt(1301), itemCount);
                    }

                    if (!string.IsNullOrEmpty(text))
                    {
                        label.text = text;
                    }                    
                }
            }
            // The second reward list follows the same rules; a code that maps to an already filled
            // label overwrites it.
            for (int i = 0; i < table.leagueRewardItemCode2.Length; i++)
            {
                int itemCode = table.leagueRewardItemCode2[i];
                if (itemCode != 0)
                {
                    int itemCount = table.leagueRewardItemCount2[i];
                    UILabel label = null;
                    string text = null;
                    if (itemCode == 500003)
                    {
                        label = rewardLabels[startLabelIndex];
                        text = itemCount.ToString();
                    }
                    else if (itemCode == 500001)
                    {
                        label = rewardLabels[startLabelIndex + 1];
                        text = itemCount.ToString();
                    }
                    else if (itemCode == 500002)
                    {
                        label = rewardLabels[startLabelIndex + 2];
                        text = itemCount.ToString();
                    }
                    else
                    {
                        label = rewardLabels[startLabelIndex + 3];
                        text = table.rewardText2[i] + " " + string.Format(GameManager.Instance.GetLocalizationSystemTxt(1301), itemCount);
                    }

                    if (!string.IsNullOrEmpty(text))
                    {
                        label.text = text;
                    }
                }
            }
        }
    }

    void UpdateSlots()
    {
        int completedSlotCount = 0;
        bool isReceivable = false; 

        foreach (var slotInfo in GameManager.Instance.bingoSlotMap)
        {
            // bingoSlotMap values are one-based grid positions read row by row: value 6 gives
            // index 5, which is row 5 / 3 = 1 and column 5 % 3 = 2.
            int slotIndex = slotInfo.Value - 1;
            var slot = mMissionSlots[slotIndex / MAX_ROWS, slotIndex % MAX_ROWS];

            int current = 0;
            int max = 0;
            object data = null;
            if (GameManager.Instance.bingoMissionTableMap.TryGetValue(slotInfo.Key, out data))
            {
                var table = data as GameManager.MissionTable;
                slot.title = table.name;
                // The default maximum comes from the first condition count; a matching condition
                // below replaces it.
                max = table.missionConditionCount[0];
            }

            // When no mission info exists, the slot keeps its status and shows 0 against the table
            // maximum.
            var missionInfo = MissionManager.Instance.bingoMissionList.Find(member => member.missionIndex == slotInfo.Key);
            if (missionInfo != null)
            {
                if (missionInfo.missionState == 1)
                {
                    completedSlotCount++;

                    if (missionInfo.bRewardState == false)
                    {
                        isReceivable = true;

                        // Only OnGoing slots become NowComplete. A slot already revealed as
                        // Completed is not sent back to replay its effect, and one left
                        // NowComplete by a stopped effect plays again.
                        if (slot.status == BingoMissionSlot.Status.OnGoing)
                        {
                            slot.status = BingoMissionSlot.Status.NowComplete;
                        }
                    }
                    else
                    {
                        slot.status = BingoMissionSlot.Status.Received;
                    }
                }
                else
                {
                    slot.status = BingoMissionSlot.Status.OnGoing;
                }

                foreach (var condition in missionInfo.conditionInfoMap)
                {
                    // Progress comes from the first tracked condition that also appears in the
                    // mission's table conditions.
                    int findIndex = Array.FindIndex(missionInfo.missionTable.missionCondition, v => v == condition.Key);
                    if (findIndex > -1)
                    {
                        current = condition.Value;
                        max = missionInfo.missionTable.missionConditionCount[findIndex];
                        break;
                    }
                }
            }

            slot.SetCount(current, max);
        }

        completeCountLabels[0].text = completedSlotCount.ToString();
        // The button is enabled when at least one finished mission is still unclaimed.
        receiveButtons[REWARD_TYPE_NORMAL].isEnabled = isReceivable;
        if (isReceivable)
        {
            AttachNewLabel(REWARD_TYPE_NORMAL);
        }
    }

    void UpdateLines()        
    {
        // Every line starts as complete, and any line crossing an OnGoing slot is disabled below.
        // NowComplete, Completed and Received slots all count as done.
        foreach (var obj in lineSprites)
        {
            obj.enabled = true;
        }

        for (int i = 0; i < MAX_ROWS; i++)
        {
            if (mMissionSlots[0, i].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[4].enabled = false;
            }
            if (mMissionSlots[1, i].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[5].enabled = false;
            }
            if (mMissionSlots[2, i].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[6].enabled = false;
            }

            if (mMissionSlots[i, 0].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[2].enabled = false;
            }
            if (mMissionSlots[i, 1].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[1].enabled = false;
            }
            if (mMissionSlots[i, 2].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[0].enabled = false;
            }

            // For i = 0 to 2 these test (0,0), (1,1), (2,2) for the main diagonal and (0,2),
            // (1,1), (2,0) for the anti-diagonal.
            if (mMissionSlots[i, i].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[3].enabled = false;
            }            
            if (mMissionSlots[i, (MAX_COLUMNS - 1) - i].status == BingoMissionSlot.Status.OnGoing)
            {
                lineSprites[7].enabled = false;
            }
        }

        int enabledLineCount = 0;
        bool isReceivable = false;

        mCompleteLineList.Clear();
        for (int i = 0; i < lineSprites.Length; i++)
        {
            if (lineSprites[i].enabled)
            {
                if (GameManager.Instance.bingoReceivedLine[i])
                {
                    mLineStatus[i] = STATUS_RECEIVED;
                    laurelSprites[i].spriteName = "MainLobby_Popup_CrownIcon_Active";
                }
                else
                {
                    // A line already revealed by PlayLineEffect keeps its active crown; otherwise
                    // it becomes HAS_COMPLETED with the default crown so PlayOpenEffect animates
                    // it.
                    if (mLineStatus[i] == STATUS_COMPLETED)
                    {
                        laurelSprites[i].spriteName = "MainLobby_Popup_CrownIcon_Active";
                    }
                    else
                    {
                        mLineStatus[i] = STATUS_HAS_COMPLETED;
                        laurelSprites[i].spriteName = "MainLobby_Popup_CrownIcon_Default";
                    }

                    isReceivable = true;
                    mCompleteLineList.Add(i);
                }

                // Claimed lines are included, so the label shows every completed line.
                enabledLineCount++;
            }
            else
            {
                mLineStatus[i] = STATUS_INCOMPLETED;
                laurelSprites[i].spriteName = "MainLobby_Popup_CrownIcon_Default";
            }
        }

        completeCountLabels[1].text = enabledLineCount.ToString();
        if (isReceivable)
        {
            receiveButtons[REWARD_TYPE_LINE].isEnabled = true;
            AttachNewLabel(REWARD_TYPE_LINE);
        }
        else
        {
            receiveButtons[REWARD_TYPE_LINE].isEnabled = false;
            DetachLabel(REWARD_TYPE_LINE);
        }

        // All eight lines complete only when every slot is done.
        completeCountLabels[2].text = enabledLineCount < 8 ? "0" : "1";
        if (enabledLineCount == 8)
        {
            if (GameManager.Instance.bingoReceivedCompleted)
            {
                mCompleteStatus = STATUS_RECEIVED;
                receiveButtons[REWARD_TYPE_COMPLETE].isEnabled = false;
            }
            else
            {
                // COMPLETED is kept as it is, so an already played board effect is not repeated.
                if (mCompleteStatus == 0)
                {
                    mCompleteStatus = 1;
                }                

                receiveButtons[REWARD_TYPE_COMPLETE].isEnabled = true;
                AttachNewLabel(REWARD_TYPE_COMPLETE);
            }
        }
        else
        {
            mCompleteStatus = STATUS_INCOMPLETED;
            receiveButtons[REWARD_TYPE_COMPLETE].isEnabled = false;
            DetachLabel(REWARD_TYPE_COMPLETE);
        }
    }

    void CloseResultPopup()
    {
        resultPopup.SetActive(false);
    }

    void StopAllEffects()
    {
        // Stops PlayOpenEffect and any PlayLineEffect run on this component. Slot effects run on
        // each slot's own component and are stopped separately.
        StopAllCoroutines();

        foreach (var slot in mMissionSlots)
        {
            slot.StopEffect();
        }

        foreach (var effect in mLineEffectAnimator)
        {
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
        }

        if (mAllCompleteEffect != null)
        {
            mAllCompleteEffect.SetActive(false);
        }
    }

    IEnumerator PlayOpenEffect()
    {
        if (mMissionEffectPrefab == null)
        {
            mMissionEffectPrefab = Resource.Load<GameObject>(MISSION_EFFECT_PREFAB_PATH);
        }

        int slotCount = 0;
        for (int i = 0; i < MAX_ROWS; i++)
        {
            for (int j = 0; j < MAX_COLUMNS; j++)
            {
                var slot = mMissionSlots[i, j];
                // Each NowComplete slot plays its effect and switches itself to Completed partway
                // through.
                if (slot.status == BingoMissionSlot.Status.NowComplete)
                {
                    slot.PlayEffect(mMissionEffectPrefab);
                    slotCount++;
                }
            }
        }

        // The half-second wait happens only when some slot effect started.
        if (slotCount > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }

        for (int i = 0; i < mLineStatus.Length; i++)
        {
            if (mLineStatus[i] == STATUS_HAS_COMPLETED)
            {
                // Line effects are started one second apart, in line index order.
                StartCoroutine("PlayLineEffect", i);
                yield return new WaitForSeconds(1f);
            }
        }

        // The board effect follows the last line effect's one-second wait.
        if (mCompleteStatus == STATUS_HAS_COMPLETED)
        {
            PlayAllCompleteEffect();
        }
    }
}
