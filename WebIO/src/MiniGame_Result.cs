/*
 * Shows the result panel at the end of a mini game. RequestResultData stores the run's numbers in
 * the SecurityInt fields and sends them to the server. On success, RequestResultDataResult
 * activates the panel and starts WaitMissionAfterMiniGameOver, which waits for missions and then
 * starts one timed reveal coroutine per section. SetResultData takes the rewards and gold, builds
 * the cards once through Initialize, fills the labels, raises the local records and sets
 * bNewRecord. It reads the run values that RequestResultData stored, so RequestResultData must run
 * first.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_Result : MonoBehaviour {
    public const string ITEM_CARD_PREFAB_PATH = "Prefabs/ItemCardBaseObject";
    public const string RESULT_PANEL_EFFECT_PREFAB = "Graphic/Effect/Prefab/MiniResultPanel_EF";
    public const string NEW_RECORD_EFFECT_PREFAB = "Graphic/Effect/Prefab/Minigame_new-record_EF";

    public UISprite GoldSprite;
    public UILabel Gold_Label;
    public UILabel GoldPlus_Label;
    public GameObject PlayerCard_Object;
    public UILabel ClearStage_Label;
    public UILabel HighestCombo_Label;
    public UILabel PerfectShoot_Label;
    public UISprite[] Highscore_Sprites;
    public UISprite[] DummyCard_Sprites;

    public UIPanel[] ItemCardObject_Panel;
    /// <summary>
    /// Slot i of this array matches slot i of ItemCardObject_Panel, bReward and DummyCard_Sprites,
    /// so those arrays need at least three entries.
    /// </summary>
    private ItemCardBase[] rewardItemCards = new ItemCardBase[3];

    private GameObject effectObj;

    private bool bInitialized = false;

    /// <summary>
    /// RequestResultData fills these run values, and SetResultData, the labels and the score
    /// sprites later read them through .v.
    /// </summary>
    private SecurityInt
    PrevFinalKickScore = new SecurityInt(0),
    LastScore = new SecurityInt(0),
    PerfectCount = new SecurityInt(0),
    ComboCount = new SecurityInt(0),
    LastStage = new SecurityInt(0);

    /// <summary>
    /// bReward[i] is true when slot i holds a real item, and ShowResultRewardCard uses it to choose
    /// between the item card and the dummy sprite.
    /// </summary>
    private bool[] bReward = new bool[3];
    private bool bNewRecord = false;

    // Result timing
    public float resultScoreDelay       = 0.3f;
    /// <summary>
    /// Every delay counts from the same start. With the defaults, the score digits appear at 0.3 s,
    /// the record effect at 0.4 s, the stage at 0.5 s, the combo at 0.7 s, perfects at 0.9 s, gold
    /// at 1.3 s and the cards at 2.0 s.
    /// </summary>
    public float resultRecordDelay      = 0.4f;
    public float resultStageDelay       = 0.5f;
    public float resultComboDelay       = 0.7f;
    public float resultPerfectDelay     = 0.9f;
    public float resultRewardGoldDelay  = 1.3f;
    public float resultRewardCardDelay  = 2.0f;

    /// <summary>
    /// This is a local position, because ShowResultRecord parents the effect under this object
    /// before setting it.
    /// </summary>
    public Vector3 newRecordEffectPosition = new Vector3(10, 230, -5);

    /// <summary>
    /// Read-only views of the stored run values, taken through .v.
    /// </summary>
    public int lastScore
    {
        get
        {
            return LastScore.v;
        }
    }

    public int lastStage
    {
        get
        {
            return LastStage.v;
        }
    }

    public int lastCombo
    {
        get
        {
            return ComboCount.v;
        }
    }

    /// <summary>
    /// The cards and effect are created only once, so SetResultData may run more than once without
    /// duplicating them.
    /// </summary>
    void Initialize()
    {
        // Later calls return here, so the cards and the effect made below keep their state.
        if (bInitialized)
            return;

        GameObject itemCardPrefab = Resource.Load<GameObject>(ITEM_CARD_PREFAB_PATH);
        // Each slot gets one card under its own panel, scaled to 0.55, and stays hidden until
        // ShowResultRewardCard reveals it.
        for (int i = 0; i < rewardItemCards.Length; i++)
        {
            GameObject itemCardInstance = Instantiate(itemCardPrefab) as GameObject;
            itemCardInstance.transform.parent = ItemCardObject_Panel[i].transform;
            itemCardInstance.transform.localPosition = Vector3.zero;
            itemCardInstance.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
            itemCardInstance.transform.localRotation = Quaternion.identity;
            itemCardInstance.SetActive(false);

            rewardItemCards[i] = itemCardInstance.GetComponent<ItemCardBase>();
            bReward[i] = false;
        }

        GameObject effectPrefab = Resource.Load<GameObject>(RESULT_PANEL_EFFECT_PREFAB);
        // The effect is parented under this object and stays inactive until
        // WaitMissionAfterMiniGameOver turns it on and plays its animation.
        effectObj = NGUITools.AddChild(gameObject, effectPrefab);
        effectObj.SetActive(false);

        bInitialized = true;
    }
    public void RequestResultData(int prevFinalKickScore, int score, int comboCount, int perfectCount, int lastStage)
    {
        PrevFinalKickScore.v = prevFinalKickScore;
        LastScore.v = score;
        PerfectCount.v = perfectCount;
        ComboCount.v = comboCount;
        LastStage.v = lastStage;

        // This runs before the server request, and the result coroutine waits until the missions
        // have got their server result.
        MissionManager.Instance.EndMiniGame();

        // The stage sent to the server is LastStage-1, the number of stages cleared, which matches
        // the labels and records.
        NetManager.Instance.MiniGameEndRequest(RequestResultDataResult,
            GameManager.Instance.MiniGameData_KickerUniqueID.v,
            LastScore.v,
            PrevFinalKickScore.v,
            ComboCount.v,
            PerfectCount.v,
            LastStage.v-1);
    }

    /// <summary>
    /// If the request fails, nothing is shown here and the panel stays as it was.
    /// </summary>
    void RequestResultDataResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            // so that you know it has a record
            GameManager.Instance.myMiniGamePlayed = true;

            ShowResultPanel();
        }
    }

    IEnumerator WaitMissionAfterMiniGameOver()
    {
        // Yielding 0 waits one frame between checks, so the reveal begins on the first frame after
        // the missions finish.
        while (MissionManager.Instance.IsWaitServerResult())
            yield return 0;

        // The in-game panel is hidden only once the missions are done, so it stays on screen
        // during the wait.
        MiniGame_UI.Instance.InGame_Panel.gameObject.SetActive(false);

        effectObj.SetActive(true);

        Animator animator = effectObj.GetComponent<Animator>();
        animator.Play("MiniResultPanel_EF");

        // All reveal coroutines start together; the order on screen comes only from the delay
        // fields, so keep those ascending.
        StartCoroutine("ShowResultScore");
        StartCoroutine("ShowResultStage");
        StartCoroutine("ShowResultCombo");
        StartCoroutine("ShowResultPerfect");
        StartCoroutine("ShowResultRewardGold");
        StartCoroutine("ShowResultRewardCard");

        // bNewRecord is set in SetResultData, so that call must come before this point for the
        // record effect to play.
        if (bNewRecord)
            StartCoroutine("ShowResultRecord");
    }

    void ShowResultPanel()
    {
        // The object is activated before the coroutine starts, because Unity cannot start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);

        StartCoroutine("WaitMissionAfterMiniGameOver");
    }

    public void SetResultData(int itemcode1, int itemcode2, int itemcode3, int itemcount1, int itemcount2, int itemcount3, long gold)
	{
        Initialize();
		
        // Cleared stages are the last stage minus one. For example, LastStage 5 shows "4".
        ClearStage_Label.text = (LastStage.v - 1).ToString();
        HighestCombo_Label.text = ComboCount.v.ToString();
        PerfectShoot_Label.text = PerfectCount.v.ToString();
        Gold_Label.text = gold.ToString();

        string goldIconSpriteName;
        // The icon variant depends only on BoostManager.finalGoldUp and does not change the gold
        // amount shown.
        if (BoostManager.finalGoldUp)
        {
            goldIconSpriteName = "AllRight_Goldicon02";
        }
        else
        {
            goldIconSpriteName = "AllRight_Goldicon";
        }
        GoldSprite.spriteName = goldIconSpriteName;
        GoldSprite.MakePixelPerfect();

        // local data update
        
        string myId = KakaoManager.Instance.myUserId;
        // This indexer needs the player's own entry to be in myFriendMap already.
        GameManager.MyFriendInfo myFriendInfo = GameManager.Instance.myFriendMap[myId];
        
        // The test is a strict less-than, so a score equal to the top score is not a new record.
        // Only a higher score updates both the stored value and the friend entry and starts the
        // record effect.
        if (GameManager.Instance.MiniGameData_TopScore.v < LastScore.v)
        {
            GameManager.Instance.MiniGameData_TopScore.v = LastScore.v;
            myFriendInfo.miniGamePoint = LastScore.v;
            bNewRecord = true;
        }

        if (GameManager.Instance.MiniGameData_MaxCombo.v < ComboCount.v)
        {
            GameManager.Instance.MiniGameData_MaxCombo.v = ComboCount.v;
            myFriendInfo.miniGameMaxCombo = ComboCount.v;
        }

        // Stages are stored as cleared count.
        if (GameManager.Instance.MiniGameData_MaxStage.v < LastStage.v - 1)
        {
            GameManager.Instance.MiniGameData_MaxStage.v = LastStage.v - 1;
            myFriendInfo.miniGameMaxStage = LastStage.v - 1;
        }

        if (GameManager.Instance.MiniGameData_MaxPerfect.v < PerfectCount.v)
        {
            GameManager.Instance.MiniGameData_MaxPerfect.v = PerfectCount.v;
            myFriendInfo.miniGameMaxPerfect = PerfectCount.v;
        }

        // If no player info is found, the player card is left as it is.
        GameManager.PlayerInfo pi = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.MiniGameData_KickerUniqueID.v);
        if (pi != null)
        {
            CardBase card = PlayerCard_Object.GetComponent<CardBase>();
            if (card != null)
                card.MakePlayerCard(pi, GameManager.Instance.myTeamUniformIndex.v, false);
        }

        // Item code 0 or below means no reward in that slot, and a dummy card is shown there
        // instead.
        if (itemcode1 > 0)
        {
            // Each filled slot passes 1 as the second argument to MakeCard, and the itemcount
            // values go only to the log call.
            ItemCardBase itemCard = rewardItemCards[0];
            if (itemCard != null)
            {
                itemCard.MakeCard(itemcode1, 1);
                bReward[0] = true;
            }
        }
        if (itemcode2 > 0)
        {
            ItemCardBase itemCard = rewardItemCards[1];
            if (itemCard != null)
            {
                itemCard.MakeCard(itemcode2, 1);
                bReward[1] = true;
            }
        }
        if (itemcode3 > 0)
        {
            ItemCardBase itemCard = rewardItemCards[2];
            if (itemCard != null)
            {
                itemCard.MakeCard(itemcode3, 1);
                bReward[2] = true;
            }
        }

        // 미니게임 결과 로그
        FenretoLogManager.Instance.MiniGameEnd(pi.tableOriginCardInfo.index, LastScore.v, ComboCount.v, LastStage.v, PerfectCount.v,
                                                       itemcode1, itemcode2, itemcode3,
                                                       itemcount1, itemcount2, itemcount3,
                                                       gold, GameManager.Instance.gamePlayRealTime.v);
	}

    IEnumerator ShowResultScore()
    {
        // The digits are hidden first, so none show before the delay, even after an earlier run.
        foreach (UISprite sprite in Highscore_Sprites)
            sprite.gameObject.SetActive(false);
        yield return new WaitForSeconds(resultScoreDelay);
        SetScoreSprite(LastScore.v);
        
    }

    IEnumerator ShowResultRecord()
    {
        yield return new WaitForSeconds(resultRecordDelay);
        GameObject prefab = Resource.Load<GameObject>(NEW_RECORD_EFFECT_PREFAB);
        GameObject scorePanel = transform.Find("Score_Panel").gameObject;
        // The effect is added as a new child on each call, and its position is set after parenting
        // so that newRecordEffectPosition is local to this object.
        GameObject instance = NGUITools.AddChild(gameObject, prefab);
        instance.transform.localPosition = newRecordEffectPosition;
    }

    IEnumerator ShowResultStage()
    {
        ClearStage_Label.enabled = false;
        yield return new WaitForSeconds(resultStageDelay);
        ClearStage_Label.enabled = true;
    }

    IEnumerator ShowResultCombo()
    {
        HighestCombo_Label.enabled = false;
        yield return new WaitForSeconds(resultComboDelay);
        HighestCombo_Label.enabled = true;
    }

    IEnumerator ShowResultPerfect()
    {
        PerfectShoot_Label.enabled = false;
        yield return new WaitForSeconds(resultPerfectDelay);
        PerfectShoot_Label.enabled = true;
    }

    IEnumerator ShowResultRewardGold()
    {
        Gold_Label.enabled = false;
        GoldPlus_Label.enabled = false;
        yield return new WaitForSeconds(resultRewardGoldDelay);
        Gold_Label.enabled = true;
        GoldPlus_Label.enabled = true;
    }

    IEnumerator ShowResultRewardCard()
    {
        // Every card is hidden at the start, whatever bReward says, so the slots appear only after
        // the delay.
        foreach (ItemCardBase card in rewardItemCards)
            card.gameObject.SetActive(false);
        yield return new WaitForSeconds(resultRewardCardDelay);
        // After the delay, each slot shows exactly one of the two: the item card when rewarded, or
        // the dummy sprite otherwise.
        for (int i = 0; i < rewardItemCards.Length; i++)
        {
            bool rew = bReward[i];
            DummyCard_Sprites[i].gameObject.SetActive(!rew);
            rewardItemCards[i].gameObject.SetActive(rew);
        }
    }

    void GotoMainLobbyButtonDown()
    {
        // The game scene state is set before the lobby level loads.
        GameManager.Instance.SetGameScene(GameManager.GameScene.MINI_GAME_LOBBY);
        SceneManager.Instance.LoadLevel("MiniGameLobby");
    }

    /// <summary>
    /// Writes the digits from least significant to most, so sprite 0 holds the units digit. For
    /// example, 305 sets sprite 0 to "AllLeft_num5", sprite 1 to "AllLeft_num0" and sprite 2 to
    /// "AllLeft_num3". The do-while lets a score of 0 still show one "0" digit. Highscore_Sprites
    /// needs at least as many entries as the score has digits.
    /// </summary>
    void SetScoreSprite(int score)
    {
        int i = 0;

        // init
        for (i = 0; i < Highscore_Sprites.Length; i++)
            Highscore_Sprites[i].gameObject.SetActive(false);

        // The index is reset because the hiding loop left it at the array length.
        i = 0;

        // reverse score then calc
        do
        {
            Highscore_Sprites[i].gameObject.SetActive(true);
            Highscore_Sprites[i].spriteName = string.Format("AllLeft_num{0}", score % 10);
            Highscore_Sprites[i].MakePixelPerfect();
            score /= 10;
            i++;
        } while (score > 0);
    }
}
