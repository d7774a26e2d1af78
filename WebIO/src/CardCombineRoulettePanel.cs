/*
 * Runs a horizontal card roulette for three cases: combined player cards, uniform cards, and
 * invite-point reward items. It scrolls a randomly built strip of cards and stops on a chosen
 * result. Each Open method fills a data strip (playerCardIndex or itemCardIndex) with the result
 * at a random resultIndex and filler cards in the other slots, sets panelType, and lays the strip
 * out at rest. StartRoulette must follow, because it picks the end style, the travel count and
 * startTime, and Update only advances the roulette once startTime is 0 or more. UpdateRoulette
 * maps an out-cubic eased distance onto five pooled card objects and may hand the last stretch to
 * a spring clip. It then calls EndEffect, which stops the run and shows the result UI, the
 * particles and, for player or manager cards of grade 5 and up, a chat broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardCombineRoulettePanel : MonoBehaviour
{
    /// <summary>
    /// Clip names under which Awake registers the two spring clips on springDummyObj.
    /// UpdateRoulette plays endAnim1 for endType 1 and endAnim2 for endType 2.
    /// </summary>
    private const string endAnim1 = "CardBaseObject_RoulettePanel_NotOverSelect";
    private const string endAnim2 = "CardBaseObject_RoulettePanel_OverSelect";

    /// <summary>
    /// 0 is the player strip (rouletteCardBase and playerCardIndex). 1 is the uniform strip and 2
    /// the invite-point strip, both on rouletteItemCardBase and itemCardIndex. The Open method sets
    /// it, and UpdateRoulette and EndEffect read it to pick the pool and the result UI.
    /// </summary>
    private int panelType;

    /// <summary>
    /// Every Open method sets this to 170, so neighbouring slots sit 170 apart in x.
    /// </summary>
    private float cardOffsetX;		// 슬롯간 가로 간격
    private float rouletteMoveLength;	// 현재 이동값:  값 = 회전수 * 카드간격(cardOffsetX)
    /// <summary>
    /// Length of the data strip, and every slot index wraps modulo it. It is 12, 9, 6 or 3 for
    /// players by preservation type, 15 for uniforms, and candidates plus one for invite points.
    /// </summary>
    private int totalCardCount;		// 전체 카드팩 개수
    /// <summary>
    /// StartRoulette sets this to totalCardCount * nMultiCount + resultIndex, plus 1 for endType 1.
    /// It is therefore congruent to resultIndex, or resultIndex + 1, modulo the strip length.
    /// </summary>
    private int rouletteMoveCount;	// 최대 회전수

    /// <summary>
    /// EndEffect compares each visible card's MyCode with this code to choose which card gets its
    /// emblem shown. Only the player panel sets it.
    /// </summary>
    private int finalPlayerCardCode; // 최종 획득 선수 카드 코드
    
    // StartRoulette 에 넘기는 회전 수 (조합은 기본값 4)
    public enum eCARD_OPEN
    {
        COMBINE = 4,
    }

    /// <summary>
    /// Chooses how many slots the player strip has and which grades fill them in
    /// OpenCombinePlayerCardPanel.
    /// </summary>
    public enum PRESERVATION_CARD_TYPE
    {
        NONE = 0,
        ELITE,
        MASTER,
        LEGEND,
    }

    public GameObject cardParentObj;
    public UIButton boastButton;		// 자랑하기 버튼
    public UIButton playerOkButton;		// 확인 버튼
    public UIButton uniformOkButton;	// 확인 버튼
	public UIButton invitePointOkButton;// 확인 버튼

	public GameObject uniformImageObj;
    public UILabel uniformLabel;
    public GameObject playerTitleObj;	// 선수 획득 타이틀
    public GameObject uniformTitleObj;	// 유니폼 획득 타이틀
	public GameObject invitePointTitleObj;	// 초대 포인트 획득 타이틀

	/// <summary>
	/// Created once in Awake. Every Open method stops its animation, and StartRoulette plays it.
	/// </summary>
	private GameObject effectBackgroundObj;
    /// <summary>
    /// Created on the first StartRoulette. Its four directional particle children are hidden while
    /// the strip spins and shown again in EndEffect.
    /// </summary>
    private GameObject effectParentObj;
    /// <summary>
    /// Child of effectParentObj named RoulettePanel_Background_root. It is looked up only when
    /// effectParentObj is first created.
    /// </summary>
    private GameObject effectChildObj;	// 효과 배경
	/// <summary>
	/// Shown for the invite-point panel. The player panel hides it if it already exists.
	/// </summary>
	private GameObject rouletteChanceEffect;

    /// <summary>
    /// Becomes true once the scroll hands the cards over to the spring clip. While it is set,
    /// UpdateRoulette positions the cards from springDummyObj instead of from the eased distance.
    /// It is cleared when the clip stops playing.
    /// </summary>
    private bool bLastSpring;

    /// <summary>
    /// Empty object whose Animation plays the end clips. Only its localPosition.x is read, as an
    /// offset added to every card during the spring.
    /// </summary>
    private GameObject springDummyObj;
    /// <summary>
    /// 0 stops straight on the eased curve; 1 and 2 finish with endAnim1 or endAnim2. StartRoulette
    /// draws it at random for each run.
    /// </summary>
    private int endType;
    /// <summary>
    /// x of slot 0 when the spring starts, equal to cardSpringIndex * -cardOffsetX, so the frozen
    /// slot sits at the dummy's x. For example, slot 2 gives -340.
    /// </summary>
    private float endBaseX;

	/// <summary>
	/// Five pooled objects that show a moving window onto the data strip. They are created on first
	/// use and reused across opens.
	/// </summary>
	CardBase[] rouletteCardBase;
	ItemCardBase[] rouletteItemCardBase;

    /// <summary>
    /// Works as a set of codes already placed on the strip, and its values are always 0. It is
    /// cleared on each open and seeded with the result code, so the random pickers never place that
    /// code again.
    /// </summary>
    Dictionary<int, int> useCardCodeMap = new Dictionary<int, int>();

    /// <summary>
    /// Indexed by strip position. A value of 0 marks an empty slot for InsertDummyPlayerCards to
    /// fill.
    /// </summary>
    int[] playerCardIndex;	// 선수 카드id
    /// <summary>
    /// Every slot gets TeamManagingMain.Instance.ChangeUniform.
    /// </summary>
    int[] uniformIndex;		// 유니폼 id
    int[] cardLevel;	// 카드 레벨
    /// <summary>
    /// Remaining filler quotas per grade. The Open methods set them, each placement decrements one,
    /// and the Insert methods use up what is left.
    /// </summary>
    int specialCount;
    int rareCount;
    int eliteCount;
    int masterCount;
    int legendCount;

    /// <summary>
    /// Strip position of the result, drawn at random on each open. StartRoulette adds it to the
    /// travel count, and EndEffect reads the result from this slot.
    /// </summary>
    int resultIndex;


    /// <summary>
    /// Item code per slot for invite points, or uniform code per slot for uniforms. A value of 0
    /// marks a slot still to be filled.
    /// </summary>
    int[] itemCardIndex;	// 아이템 카드 index
    /// <summary>
    /// Invite-point quantity per slot, shown as the card count. Uniforms ignore it and always show
    /// 10.
    /// </summary>
    int[] itemCardCount;	// 아이템 카드 갯수

    /// <summary>
    /// -1 means idle. EndEffect sets it back to -1, which stops Update from driving the roulette.
    /// </summary>
    float startTime = -1f;	// 회전 시작 시간
    /// <summary>
    /// Holds baseIdx as of the last tick sound, so the tick plays once per card passing. Each open
    /// resets it to 0.
    /// </summary>
    int prePassCount;
    /// <summary>
    /// Vertical position shared by all card objects; every open sets it to -10.
    /// </summary>
    float cardBaseY;

    // Use this for initialization
    void Awake()
    {
        // 배경 이펙트
        if (effectBackgroundObj == null)
        {
			// The loaded prefab reference is replaced by its instance, which is parented under the
			// panel at z 150 with unit scale.
			effectBackgroundObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/RoulettePanel_Background_root");
			effectBackgroundObj = Instantiate(effectBackgroundObj) as GameObject;
			effectBackgroundObj.gameObject.transform.parent = gameObject.transform;
			effectBackgroundObj.gameObject.transform.localPosition = new Vector3(0, 0, 150);
			effectBackgroundObj.gameObject.transform.localScale = Vector3.one;
			effectBackgroundObj.gameObject.transform.localRotation = Quaternion.identity;
		}
		// Kept still until StartRoulette plays it.
		effectBackgroundObj.animation.Stop();

		// 회전 카운팅 이펙트
		if (springDummyObj == null)
		{
		    // Only the Animation clips move this object, and UpdateRoulette reads its x as the
		    // spring offset.
		    springDummyObj = new GameObject("dummySpring");
			springDummyObj.gameObject.transform.parent = gameObject.transform;
			springDummyObj.gameObject.transform.localPosition = Vector3.zero;
		    springDummyObj.gameObject.transform.localScale = Vector3.one;
		    springDummyObj.gameObject.transform.localRotation = Quaternion.identity;

		    springDummyObj.AddComponent<Animation>();

			// Both clips are added under the endAnim names so Play can find them by name. Each is
			// stopped right away, so nothing moves before a run.
			AnimationClip clip = Resource.Load<AnimationClip>("Animation/CardBaseObject_RoulettePanel_NotOverSelect");
			springDummyObj.animation.AddClip(clip, endAnim1);
		    springDummyObj.animation.Stop(endAnim1);

			clip = Resource.Load<AnimationClip>("Animation/CardBaseObject_RoulettePanel_OverSelect");
			springDummyObj.animation.AddClip(clip, endAnim2);
		    springDummyObj.animation.Stop(endAnim2);
		}
	}

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // 회전 진행 
        if (startTime >= 0)
        {
            // Passes the seconds elapsed since StartRoulette, because the easing depends on total
            // elapsed time, not on frame time.
            UpdateRoulette(Time.time - startTime);
        }
    }

	/// <summary>
	/// Builds the invite-point strip. Every entry of pack 30013, except those equal to the result
	/// in both code and count, becomes one slot, and the result takes one more slot at a random
	/// position. The strip is then laid out at rest, and the panel activates itself at the end.
	/// </summary>
	public void OpenInvitePointReward(int resultCardCode, int resultCardCount)
	{
		// 선수 보상 이펙트
		if (rouletteChanceEffect == null)
		{
			// Created once and then reused; the player panel hides it.
			rouletteChanceEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Roulettechance_EF");
			rouletteChanceEffect = Instantiate(rouletteChanceEffect) as GameObject;
			rouletteChanceEffect.transform.parent = transform;
			rouletteChanceEffect.transform.localPosition = new Vector3(0, 0, 0);
			rouletteChanceEffect.transform.localScale = Vector3.one;
			rouletteChanceEffect.transform.localRotation = Quaternion.identity;
		}

		// 아이템 카드
		if (rouletteItemCardBase == null)
		{
			// Five objects are enough for the window, because UpdateRoulette spaces slots 170
			// apart and hides any card beyond x ±235.
			rouletteItemCardBase = new ItemCardBase[5];
			
			GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			
			for (int i = 0; i < rouletteItemCardBase.Length; ++i)
			{
				GameObject newObj = Instantiate(cardPrefab) as GameObject;
				rouletteItemCardBase[i] = newObj.GetComponent<ItemCardBase>();
				rouletteItemCardBase[i].gameObject.name = "RuletteCard_" + i;
				rouletteItemCardBase[i].gameObject.transform.parent = cardParentObj.transform;
				rouletteItemCardBase[i].gameObject.transform.localPosition = Vector3.zero;
				rouletteItemCardBase[i].gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
				rouletteItemCardBase[i].gameObject.transform.localRotation = Quaternion.identity;
				rouletteItemCardBase[i].gameObject.SetActive(true);
			}
		}

		rouletteChanceEffect.SetActive(true);
		
		// 카드 위치 초기화
		cardBaseY = -10f;
		cardOffsetX = 170f;
		// Resetting startTime stops any run that was in progress until StartRoulette is called
		// again.
		startTime = -1f;
		
		// 선수 카드 off
		if (rouletteCardBase != null)
		{
			// Hides the player pool so that only the item cards show.
			for (int i = 0; i < rouletteCardBase.Length; ++i)
			{
				rouletteCardBase[i].gameObject.SetActive(false);
			}
		}
		
		// 아이템 카드 on
		for (int i = 0; i < rouletteItemCardBase.Length; ++i)
		{
			rouletteItemCardBase[i].gameObject.SetActive(true);
		}
		
		effectBackgroundObj.animation.Stop();
		
		// 중복 방지 목록 초기화
		useCardCodeMap.Clear();
		
		// A pack entry equal to the result in both code and count is skipped, so it appears only
		// at resultIndex. The same code with a different count stays a candidate.
		GameManager.MagicBoxCardPack boxcardpack = GameManager.Instance.GetMagicBoxCardPack(30013);
		List<KeyValuePair<int, int>> cardList = new List<KeyValuePair<int, int>>();
		
		for (int i = 0; i < boxcardpack.item_code.Length; ++i)
		{
			if (boxcardpack.item_code[i] == resultCardCode && boxcardpack.item_count[i] == resultCardCount)
				continue;
			cardList.Add(new KeyValuePair<int, int>(boxcardpack.item_code[i], boxcardpack.item_count[i]));
		}

		prePassCount = 0;


		// One slot per candidate plus the result. For example, a 6-entry pack that holds the
		// result once gives 5 candidates and 6 slots, so the fill loop below uses up cardList
		// exactly.
		totalCardCount = cardList.Count + 1;
		
		
		// 선물 리스트 초기화
		itemCardIndex = new int[totalCardCount];
		itemCardCount = new int[totalCardCount];
		for (int i = 0; i < totalCardCount; ++i)
		{
			// 0 marks a free slot. The count of 1 is overwritten for every slot below, either by
			// the result count or by a candidate's count.
			itemCardIndex[i] = 0;
			itemCardCount[i] = 1;
		}
		
		// 최종 결과에 표시되는 위치는 랜덤값
		resultIndex = Random.Range(0, totalCardCount);
		
		// 최종 획득 선수 카드를 위치에 삽입. 
		useCardCodeMap.Add(resultCardCode, 0);
		itemCardIndex[resultIndex] = resultCardCode;
		itemCardCount[resultIndex] = resultCardCount;
        
		// 받은 선물 리스트에 목록을 채워 넣음
		for (int i = 0; i < totalCardCount; ++i)
		{
			if (itemCardIndex[i] != 0)
				continue;
			
			// Draws without replacement: the picked candidate is removed, so each candidate entry
			// fills exactly one slot, in random order.
			int cardIndex = Random.Range(0, cardList.Count);
			itemCardIndex[i] = cardList[cardIndex].Key;
			itemCardCount[i] = cardList[cardIndex].Value;
			cardList.RemoveAt(cardIndex);
		}
		
		// Selects the item pool in UpdateRoulette and the invite-point result UI in EndEffect.
		panelType = 2;
		
		// With moveTime 0 the eased distance is 0, so baseIdx and offset are 0 and the strip is
		// laid out at rest around data index 0.
		UpdateRoulette(0);
		
		// The result UI stays hidden until EndEffect; only the invite-point title is shown now.
		uniformImageObj.SetActive(false);
		uniformLabel.gameObject.SetActive(false);
		boastButton.gameObject.SetActive(false);
		playerOkButton.gameObject.SetActive(false);
		uniformOkButton.gameObject.SetActive(false);
		invitePointOkButton.gameObject.SetActive(false);
		playerTitleObj.gameObject.SetActive(false);
		uniformTitleObj.gameObject.SetActive(false);
		invitePointTitleObj.gameObject.SetActive(true);
		
        gameObject.SetActive(true);
	}

    // 합성 선수 카드 선택 화면
    public void OpenCombinePlayerCardPanel(int resultCardCode, PRESERVATION_CARD_TYPE preservationType)
    {
        // 선수 카드
        if (rouletteCardBase == null)
        {
            // Five pooled player cards, built on first use in the same way as the item pool.
            rouletteCardBase = new CardBase[5];
            
            GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/CardBaseObject");
            
            for (int i = 0; i < rouletteCardBase.Length; ++i)
            {
                GameObject newObj = Instantiate(cardPrefab) as GameObject;
                rouletteCardBase[i] = newObj.GetComponent<CardBase>();
                rouletteCardBase[i].gameObject.name = "RuletteCard_" + i;
                rouletteCardBase[i].gameObject.transform.parent = cardParentObj.transform;
                rouletteCardBase[i].gameObject.transform.localPosition = Vector3.zero;
                rouletteCardBase[i].gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                rouletteCardBase[i].gameObject.transform.localRotation = Quaternion.identity;
                rouletteCardBase[i].gameObject.SetActive(true);
            }
        }
        
        // 보상 이펙트 off
        if (rouletteChanceEffect != null)
        {
            rouletteChanceEffect.SetActive(false);
        }

        // 카드 위치 초기화
        cardBaseY = -10f;
        cardOffsetX = 170f;
        startTime = -1f;
        
        // 선수 카드 on
        for (int i = 0; i < rouletteCardBase.Length; ++i)
        {
            rouletteCardBase[i].gameObject.SetActive(true);
            // Emblems stay hidden while the strip spins. EndEffect calls this with true only for
            // the visible card that matches finalPlayerCardCode.
            rouletteCardBase[i].ShowNationClubEmblem(false, true);
        }
        
        // 아이템 카드 off
        if (rouletteItemCardBase != null)
        {
            for (int i = 0; i < rouletteItemCardBase.Length; ++i)
            {
                rouletteItemCardBase[i].gameObject.SetActive(false);
            }
        }

        effectBackgroundObj.animation.Stop();
        
        // 중복 방지 목록 초기화
        useCardCodeMap.Clear();
        
        // Only rankData.grade is read. It decides which grades are placed next to the result.
        GameManager.PlayerCard rankData = GameManager.Instance.GetPlayerCardTable(resultCardCode);
        finalPlayerCardCode = resultCardCode;

        prePassCount = 0;
        
        // These defaults hold only if preservationType matches none of the cases below.
        totalCardCount = 12;
        rareCount = 0;
        eliteCount = 0;
        masterCount = 0;
        legendCount = 0;
    
        // Each preset's quotas add up to its slot count (7+3+2 = 12, 6+3 = 9, 6, 3). Higher
        // preservation types give fewer slots and a higher lowest grade.
        switch (preservationType)
        {
        case PRESERVATION_CARD_TYPE.NONE:
            totalCardCount = 12;
            rareCount = 7;
            eliteCount = 3;
            masterCount = 2;
            legendCount = 0;
            break;
        case PRESERVATION_CARD_TYPE.ELITE:
            totalCardCount = 9;
            rareCount = 0;
            eliteCount = 6;
            masterCount = 3;
            legendCount = 0;
            break;
        case PRESERVATION_CARD_TYPE.MASTER:
            totalCardCount = 6;
            rareCount = 0;
            eliteCount = 0;
            masterCount = 6;
            legendCount = 0;
            break;
        case PRESERVATION_CARD_TYPE.LEGEND:
            // LEGEND fills its three slots, the result and its two neighbours, with legend cards.
            totalCardCount = 3;
            rareCount = 0;
            eliteCount = 0;
            masterCount = 0;
            legendCount = 3;
            break;
        }

        
        // 선물 리스트 초기화
        playerCardIndex = new int[totalCardCount];
        uniformIndex    = new int[totalCardCount];
        cardLevel = new int[totalCardCount];

        for (int i = 0; i < totalCardCount; ++i)
        {
            playerCardIndex[i] = 0;
            
            uniformIndex[i] = TeamManagingMain.Instance.ChangeUniform;
            
            cardLevel[i] = 1;
        }
        
        // 최종 결과에 표시되는 위치는 랜덤값
        resultIndex = Random.Range(0, totalCardCount);
        
        // Places the result at resultIndex and spends its quota. The two neighbours, wrapping
        // around the strip, are then drawn from grades chosen by the result's grade. For example,
        // resultIndex 0 of 12 has neighbours 11 and 1.
        switch (preservationType)
        {
        case PRESERVATION_CARD_TYPE.NONE:
            switch (rankData.grade)
            {
            case 3: // Rare 선수
            case 4:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --rareCount;
                
                // Left neighbour: a coin flip between elite and master, placed only if that grade
                // still has quota. Otherwise the slot stays 0 for InsertDummyPlayerCards.
                if (Random.Range(0, 2) == 0)
                {
                    if (eliteCount > 0)
                    {
                        // Adding totalCardCount keeps the index non-negative, because C# % of -1
                        // is -1; resultIndex 0 of 12 maps to 11.
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerEliteCardList);
                        --eliteCount;
                    }
                }
                else
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                
                // Right neighbour: the same coin flip, but with quotas already reduced by the left
                // pick.
                if (Random.Range(0, 2) == 0)
                {
                    if (eliteCount > 0)
                    {
                        // Wraps from the last slot to 0; for example, 11 of 12 maps to 0.
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerEliteCardList);
                        --eliteCount;
                    }
                }
                else
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                break;
            case 5:	// Elite 선수
            case 6:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --eliteCount;
                
                // An elite result gets rare or master neighbours, each side chosen by its own coin
                // flip.
                if (Random.Range(0, 2) == 0)
                {
                    if (rareCount > 0)
                    {
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                        --rareCount;
                    }
                }
                else
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                
                if (Random.Range(0, 2) == 0)
                {
                    if (rareCount > 0)
                    {
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                        --rareCount;
                    }
                }
                else
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                break;
            case 7:	//Master 선수
            case 8:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --masterCount;
                
                // A master result gets rare neighbours on both sides. The rare quota of 7 covers
                // both, leaving 5 for the filler.
                if (rareCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                    --rareCount;
                }
                
                if (rareCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                    --rareCount;
                }
                break;
            // legendCount is 0 in this preset, so it drops to -1 here. InsertDummyPlayerCards
            // ignores quotas that are not positive, so no legend filler is added.
            case 9:	// 레전드 선수
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --legendCount;
                
                if (rareCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                    --rareCount;
                }
                
                if (rareCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                    --rareCount;
                }
                break;
            }
            break;
        case PRESERVATION_CARD_TYPE.ELITE:
            switch (rankData.grade)
            {
            case 5: // Elite 선수
            case 6:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --eliteCount;
                
                // Left neighbour: master or legend. legendCount is 0 in the ELITE preset, so a
                // legend flip leaves the slot for the filler.
                if (Random.Range(0, 2) == 0)
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                else
                {
                    if (legendCount > 0)
                    {
                        playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                        --legendCount;
                    }
                }
                
                if (Random.Range(0, 2) == 0)
                {
                    if (masterCount > 0)
                    {
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                        --masterCount;
                    }
                }
                else
                {
                    if (legendCount > 0)
                    {
                        playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                        --legendCount;
                    }
                }
                break;
            case 7:	//Master 선수
            case 8:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --masterCount;
                
                // legendCount is 0 in the ELITE preset, so both neighbours are left for
                // InsertDummyPlayerCards.
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                break;
            case 9:	// 레전드 선수
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --legendCount;
                
                // A legend result gets elite neighbours, taken from the quota of 6.
                if (eliteCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerEliteCardList);
                    --eliteCount;
                }
                
                if (eliteCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerEliteCardList);
                    --eliteCount;
                }
                break;
            }
            break;
        case PRESERVATION_CARD_TYPE.MASTER:
            switch (rankData.grade)
            {
            case 7:	//Master 선수
            case 8:
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --masterCount;
                
                // legendCount is 0 in the MASTER preset, so these neighbours are left to the
                // filler as well.
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                break;
            case 9:	// 레전드 선수
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --legendCount;
                
                // A legend result gets master neighbours, taken from the quota of 6.
                if (masterCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                    --masterCount;
                }
                
                if (masterCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                    --masterCount;
                }
                break;
            }
            break;
        case PRESERVATION_CARD_TYPE.LEGEND:
            switch (rankData.grade)
            {
            case 9:	// 레전드 선수
                // 최종 획득 선수 카드 삽입. 
                useCardCodeMap.Add(resultCardCode, 0);
                playerCardIndex[resultIndex] = resultCardCode;
                --legendCount;
                
                // With 3 slots, the two neighbours are the other two slots; for example,
                // resultIndex 2 gives slots 1 and 0.
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex - 1 + totalCardCount) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                
                if (legendCount > 0)
                {
                    playerCardIndex[(resultIndex + 1) % totalCardCount] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                    --legendCount;
                }
                break;
            }
            break;
        }
        
        // Fills the slots still holding 0 from the remaining grade quotas.
        InsertDummyPlayerCards();
        
        // Selects the player pool in UpdateRoulette and the player result UI in EndEffect.
        panelType = 0;
        
        // Lays the strip out at rest, the same way as the other Open methods.
        UpdateRoulette(0);
        
        uniformImageObj.SetActive(false);
        uniformLabel.gameObject.SetActive(false);
        boastButton.gameObject.SetActive(false);
        playerOkButton.gameObject.SetActive(false);
        uniformOkButton.gameObject.SetActive(false);
		invitePointOkButton.gameObject.SetActive(false);
        playerTitleObj.gameObject.SetActive(true);
        uniformTitleObj.gameObject.SetActive(false);
		invitePointTitleObj.gameObject.SetActive(false);
	}
    
    // 유니폼 선수 카드 선택 화면
    public void OpenCombineUniformCardPanel(int resultCardCode)
    {
        // 아이템 카드
        if (rouletteItemCardBase == null)
        {
            // Same five-object item pool as the invite-point panel, created on first use.
            rouletteItemCardBase = new ItemCardBase[5];
            
            GameObject cardPrefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            
            for (int i = 0; i < rouletteItemCardBase.Length; ++i)
            {
                GameObject newObj = Instantiate(cardPrefab) as GameObject;
                rouletteItemCardBase[i] = newObj.GetComponent<ItemCardBase>();
                rouletteItemCardBase[i].gameObject.name = "RuletteCard_" + i;
                rouletteItemCardBase[i].gameObject.transform.parent = cardParentObj.transform;
                rouletteItemCardBase[i].gameObject.transform.localPosition = Vector3.zero;
                rouletteItemCardBase[i].gameObject.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                rouletteItemCardBase[i].gameObject.transform.localRotation = Quaternion.identity;
                rouletteItemCardBase[i].gameObject.SetActive(true);
            }
        }
        
        // 카드 위치 초기화
        cardBaseY = -10f;
        cardOffsetX = 170f;
        startTime = -1f;
        
        // 선수 카드 off
        if (rouletteCardBase != null)
        {
            for (int i = 0; i < rouletteCardBase.Length; ++i)
            {
                rouletteCardBase[i].gameObject.SetActive(false);
            }
        }
        
        // 아이템 카드 on
        for (int i = 0; i < rouletteItemCardBase.Length; ++i)
        {
            rouletteItemCardBase[i].gameObject.SetActive(true);
        }
        
        effectBackgroundObj.animation.Stop();
        
        // 중복 방지 목록 초기화
        useCardCodeMap.Clear();
        
        // Only the grade and ability fields of rankData are read.
        GameManager.ItemUniformCard rankData = GameManager.Instance.GetItemUniformCard(resultCardCode);
        
        prePassCount = 0;
        
        // 15 slots are split into 10 special and 5 rare. A grade-1 result uses a special quota and
        // a grade-2 result a rare one; for example, grade 2 leaves 10 special and 4 rare for the
        // 14 other slots.
        totalCardCount = 15;
        specialCount = 10;
        rareCount = 5;
        
        // 선물 리스트 초기화
        itemCardIndex = new int[totalCardCount];
        
        for (int i = 0; i < totalCardCount; ++i)
            itemCardIndex[i] = 0;
        
        // 최종 결과에 표시되는 위치는 랜덤값
        resultIndex = Random.Range(0, totalCardCount);
        
        // 최종 획득 선수 카드를 위치에 삽입. 
        useCardCodeMap.Add(resultCardCode, 0);
        itemCardIndex[resultIndex] = resultCardCode;
        
        if (rankData.grade == 1)
        {
            --specialCount;
        }
        else if (rankData.grade == 2)
        {
            --rareCount;
        }
        
        // Fills the slots still holding 0 from the special and rare quotas.
        InsertDummyUniformCards();

        // Makes UpdateRoulette draw uniform cards with a count of 10.
        panelType = 1;

        UpdateRoulette(0);

        if (rankData != null)
        {
            // Joins every ability above 0, in field order. The ternary adds ", " only after
            // something has been written, so two abilities come out as "label +a, label +b".
            string ability = string.Empty;
            
            if (rankData.catchAbility > 0.0f)
                ability = string.Format("{0}{1}캐치 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.catchAbility);
            if (rankData.defensiveAbility > 0.0f)
                ability = string.Format("{0}{1}수비 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.defensiveAbility);
            if (rankData.dribbleAbility > 0.0f)
                ability = string.Format("{0}{1}드리블 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.dribbleAbility);		
            if (rankData.passingAbility > 0.0f)
                ability = string.Format("{0}{1}패스 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.passingAbility);		
            if (rankData.shootAbility > 0.0f)
                ability = string.Format("{0}{1}슛 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.shootAbility);			
            if (rankData.speedAbility > 0.0f)		
                ability = string.Format("{0}{1}스피드 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.speedAbility);			
            if (rankData.staminaAbility > 0.0f)		
                ability = string.Format("{0}{1}체력 +{2}", ability, (ability.Length > 0 ? ", " : string.Empty), rankData.staminaAbility);
            
            // The label stays hidden until EndEffect shows it for panelType 1.
            uniformLabel.text = ability;
        }
        
        uniformImageObj.SetActive(false);
        uniformLabel.gameObject.SetActive(false);
        boastButton.gameObject.SetActive(false);
        playerOkButton.gameObject.SetActive(false);
        uniformOkButton.gameObject.SetActive(false);
        invitePointOkButton.gameObject.SetActive(false);
        playerTitleObj.gameObject.SetActive(false);
        uniformTitleObj.gameObject.SetActive(true);
		invitePointTitleObj.gameObject.SetActive(false);
	}

    // 남은 자리에 더미 선수 카드를 채우는 함수
    private void InsertDummyPlayerCards()
    {
        // Buckets of (tag, remaining quota). Tags 2 to 5 only select a grade list in the switch
        // below, and quotas that are not positive get no bucket.
        List<KeyValuePair<int, int>> cardList = new List<KeyValuePair<int, int>>();
        
        if (rareCount > 0)
            cardList.Add(new KeyValuePair<int, int>(2, rareCount));
        if (eliteCount > 0)
            cardList.Add(new KeyValuePair<int, int>(3, eliteCount));
        if (masterCount > 0)
            cardList.Add(new KeyValuePair<int, int>(4, masterCount));
        if (legendCount > 0)
            cardList.Add(new KeyValuePair<int, int>(5, legendCount));
        
        for (int i = 0; i < totalCardCount; ++i)
        {
            if (playerCardIndex[i] != 0)
                continue;
            
            // A bucket is chosen with equal odds whatever its quota. For example, rare 5 and
            // master 1 are each picked half the time until master runs out.
            int index = Random.Range(0, cardList.Count);
            switch (cardList[index].Key)
            {
            case 2: // '레어'
                playerCardIndex[i] = GetRandomPlayerCardCode(ref GameManager.Instance.playerRareCardList);
                break;
            case 3: // '엘리트'
                playerCardIndex[i] = GetRandomPlayerCardCode(ref GameManager.Instance.playerEliteCardList);
                break;
            case 4: // '마스터'
                playerCardIndex[i] = GetRandomPlayerCardCode(ref GameManager.Instance.playerMasterCardList);
                break;
            case 5: // '레전드'
                playerCardIndex[i] = GetRandomPlayerCardCode(ref GameManager.Instance.playerLegendCardList);
                break;
            }
            
            // KeyValuePair cannot be changed in place, so a quota is decremented by replacing the
            // entry at the same index. A bucket at its last unit is removed instead, so it cannot
            // be chosen again.
            int key   = cardList[index].Key;
            int value = cardList[index].Value;
            
            if (value <= 1)
            {
                cardList.RemoveAt(index);
            }
            else
            {
                cardList.RemoveAt(index);
                
                cardList.Insert(index, new KeyValuePair<int, int>(key, value - 1));
            }
        }
    }
    
    // 선수 카드 중복되지 않게 랜덤으로 선정해주는 함수
    private int GetRandomPlayerCardCode(ref List<object> cardList)
    {
        // Starts at a random index, then steps forward with wraparound until a card passes every
        // filter. The filters are worldcupType not 1, combineAble not 0, special_npc not 2, and a
        // code not yet in useCardCodeMap. An eligible card right after a run of rejected entries
        // is reached from every start inside that run.
        int index = Random.Range(0, cardList.Count);
        GameManager.PlayerCard card = cardList[index] as GameManager.PlayerCard;
        int code = card.index;
        
        int dummy = 0;
        
        while (card.worldcupType == 1 || card.combineAble == 0 || card.special_npc == 2 || useCardCodeMap.TryGetValue(code, out dummy))
        {
            index = (index + 1) % cardList.Count;
            card = cardList[index] as GameManager.PlayerCard;
            code = card.index;
        }
        
        // Recording the code keeps later picks, from any grade list, from repeating it on the
        // strip.
        useCardCodeMap.Add(code, 0);
        
        return code;
    }
    
    // 남은 자리에 더미 유니폼 카드를 채우는 함수
    private void InsertDummyUniformCards()
    {
        // Same bucket scheme as InsertDummyPlayerCards, with tag 1 for the special list and tag 2
        // for the rare list.
        List<KeyValuePair<int, int>> cardList = new List<KeyValuePair<int, int>>();
        
        if (specialCount > 0)
            cardList.Add(new KeyValuePair<int, int>(1, specialCount));
        if (rareCount > 0)
            cardList.Add(new KeyValuePair<int, int>(2, rareCount));
        
        for (int i = 0; i < totalCardCount; ++i)
        {
            if (itemCardIndex[i] != 0)
                continue;
            
            int index = Random.Range(0, cardList.Count);
            switch (cardList[index].Key)
            {
            case 1: // '스페셜'
                itemCardIndex[i] = GetRandomUniformCardCode(ref GameManager.Instance.itemUniformSpecialList);
                break;
            case 2: // '레어'
                itemCardIndex[i] = GetRandomUniformCardCode(ref GameManager.Instance.itemUniformRareList);
                break;
            }
            
            int key   = cardList[index].Key;
            int value = cardList[index].Value;
            
            if (value <= 1)
            {
                cardList.RemoveAt(index);
            }
            else
            {
                cardList.RemoveAt(index);
                
                cardList.Insert(index, new KeyValuePair<int, int>(key, value - 1));
            }
        }
    }
    
    // 유니폼 카드 중복되지 않게 랜덤으로 선정해주는 함수
    private int GetRandomUniformCardCode(ref List<object> cardList)
    {
        // Steps forward from a random start past codes already on the strip, with no other filter.
        // An entry that is not an ItemUniformCard leaves code unchanged, so stepping continues
        // past it.
        int index = Random.Range(0, cardList.Count);
        GameManager.ItemUniformCard card = cardList[index] as GameManager.ItemUniformCard;
        int code = card.index;
        
        int dummy = 0;
        
        while (useCardCodeMap.TryGetValue(code, out dummy))
        {
            index = (index + 1) % cardList.Count;
            GameManager.ItemUniformCard nextCard = cardList[index] as GameManager.ItemUniformCard;

            if (nextCard != null)
                code = nextCard.index;
        }
        
        useCardCodeMap.Add(code, 0);
        
        return code;
    }

    // 자랑하기
    void ClickBoastButton()
    {
    }

    // 최종 획득 선수 카드에서 확인 버튼 클릭 시
    void ClickPlayerOkButton()
    {
        // Outside the team-managing scene, the panel just closes.
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        
        gameObject.SetActive(false);
    }

    // 최종 획득 유니폼 카드에서 확인 버튼 클릭 시
    void ClickUniformOkButton()
    {
        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
        
        gameObject.SetActive(false);
    }

	// 최종 초대 포인트 확인 버튼 클릭 시
	void ClickInvitePointButton()
	{
		// Closes the panel without the scene check that the other OK handlers make.
		gameObject.SetActive(false);
	}

    // 최종 카드 선정 이펙트나 회전을 시키는 함수
    public void StartRoulette(int nMultiCount = 4)
    {
        // The effect prefab is instantiated only once. effectChildObj is looked up only here, so
        // it stays unset unless a child with that name exists at creation.
        if (effectParentObj == null)
        {
            effectParentObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/RoulettePanel_EF");
            effectParentObj = Instantiate(effectParentObj) as GameObject;
            effectParentObj.gameObject.transform.parent = gameObject.transform;
            effectParentObj.gameObject.transform.localPosition = Vector3.zero;
            effectParentObj.gameObject.transform.localScale = Vector3.one;
            effectParentObj.gameObject.transform.localRotation = Quaternion.identity;

            for (int i = 0; i < effectParentObj.transform.childCount; i++) 
            {
                Transform child = effectParentObj.transform.GetChild (i);
                if (child.name == "RoulettePanel_Background_root") 
                {
                    effectChildObj = child.gameObject;
                    break;
                }
            }
        }

        // The four directional particle systems stay off while spinning; EndEffect turns the same
        // four back on.
        for (int i = 0; i < effectParentObj.transform.childCount; i++) 
        {
            Transform child = effectParentObj.transform.GetChild (i);
            if (child.name == "Up_Particle System") 
            {
                 child.gameObject.SetActive(false);
            } 
            else if (child.name == "Down_Particle System") 
            {
                child.gameObject.SetActive(false);
            } 
            else if (child.name == "Right_Particle System") 
            {
                child.gameObject.SetActive(false);
            } 
            else if (child.name == "Left_Particle System") 
            {
                child.gameObject.SetActive(false);
            } 
        }
        effectParentObj.animation.Play("RoulettePanel_EF_Looping");

		effectChildObj.animation.Play ("RoulettePanel_Background_root");
		effectBackgroundObj.animation.Play();
        
        // Random.Range with int arguments excludes the upper bound, so endType is 0, 1 or 2 with
        // equal odds.
        endType = Random.Range(0, 3);
        
        // From this point on, Update feeds elapsed time to UpdateRoulette every frame.
        startTime = Time.time;

        // Cleared so that the finishing frame in UpdateRoulette rebuilds the cards once more and
        // the spring can trigger again.
        lastMakeCardIndex = -1;
        bLastSpring = false;
        
        // Travel is nMultiCount full laps plus resultIndex steps. With 12 slots, 4 laps and
        // resultIndex 5, that gives 53 steps, and 53 mod 12 = 5. endType 1 travels one step
        // further (54), and its spring triggers when step 53, the result card, reaches the centre.
        if (endType == 0)
        {
            rouletteMoveCount = (totalCardCount * nMultiCount) + resultIndex;
        }
        else if (endType == 1)
        {
            rouletteMoveCount = (totalCardCount * nMultiCount) + resultIndex + 1;
        }
        else if (endType == 2)
        {
            rouletteMoveCount = (totalCardCount * nMultiCount) + resultIndex;
        }
    }

    /// <summary>
    /// Step index of the last card object built. It is -1 after StartRoulette and equals
    /// rouletteMoveCount after the finishing frame, so the cards are not rebuilt again.
    /// </summary>
    int lastMakeCardIndex = -1;
    
    // 회전 업데이트
    private void UpdateRoulette(float moveTime)
    {
        // Game time at timeScale 0 leaves the layout frozen.
        if(Time.timeScale <= 0)
            return;
        
        // http://easings.net/ 에서 OutCubic 커브
        float endPos = rouletteMoveCount * cardOffsetX;

        // Duration grows with travel, at 0.2 s per step at timeScale 1; for example, 53 steps take
        // 10.6 s. When rouletteMoveCount is 0, maxTime is 0 and timeT stays 0.
        float maxTime = rouletteMoveCount * Time.timeScale * 0.2f;
        float timeT = 0;
        if (maxTime > 0)
        {
            timeT = Mathf.Min(1.0f, moveTime / maxTime);
        }

        float t = timeT;
        
        // Out-cubic ease: (t-1)^3 + 1 runs from 0 to 1, starting fast and ending at zero speed.
        // Halfway through the time (t = -0.5) it gives 0.875 of endPos.
        t = t - 1;
        
        rouletteMoveLength = (endPos * ((t) * t * t + 1));
        
        // baseIdx counts whole steps travelled, and offset is the leftover distance in [0,
        // cardOffsetX). For example, a length of 1000 gives baseIdx 5 and offset 150.
        int baseIdx = (int)(rouletteMoveLength / cardOffsetX);
        float offset = rouletteMoveLength - baseIdx * cardOffsetX;
        // Data index for slot 0. Slot i shows entry (baseIdx + i - 2) mod totalCardCount, so slot
        // 2 holds the card at step baseIdx, at x = -offset.
        int fillIdx = (baseIdx + (totalCardCount - 2)) % totalCardCount;
        
        // Set to the slot that has reached the centre when the spring should take over, and left
        // at -1 otherwise.
        int cardSpringIndex = -1; 

        // 스프링 커브를 위해 체크 한계선을 정함
        if (!bLastSpring || endType == 0)
        {
            // endType 0 always takes this branch, because bLastSpring is set only for endTypes 1
            // and 2.
            bool rouletteFinish = false;
            // At timeT 1 the eased length equals endPos, so the last frame reaches baseIdx ==
            // rouletteMoveCount with offset 0.
            if (baseIdx == rouletteMoveCount)
            {
                rouletteFinish = true;
            }

            if (panelType == 0)
            {
                for(int i = 0; i < rouletteCardBase.Length; ++i)
                {
                    if (!rouletteFinish)
                    {
                        int cardIdx = (fillIdx + i) % totalCardCount;
                        // Absolute step index of this slot. The spring trigger below uses it, and
                        // the finish branch checks it.
                        lastMakeCardIndex = baseIdx + i - 2;
                        rouletteCardBase[i].MakePlayerCard(playerCardIndex[cardIdx], cardLevel[cardIdx], (int)CardBase.CardGrade.WINED, uniformIndex[cardIdx], false, 0);
                        rouletteCardBase[i].transform.localPosition = new Vector3(-offset + (i - 2) * cardOffsetX, cardBaseY, 0);

                        // For spring ends, the slot showing step rouletteMoveCount - 1 at or left
                        // of the centre hands over to the spring. For endType 1 that card is the
                        // result; for endType 2 it is the card before the result.
                        if (endType != 0 && lastMakeCardIndex == rouletteMoveCount - 1)
                        {
                            if (rouletteCardBase[i].transform.localPosition.x <= 0)
                            {
                                cardSpringIndex = i;
                            }
                        }
                    }
                    else
                    {
                        // Cards are built only on the first finishing frame. After that,
                        // lastMakeCardIndex equals rouletteMoveCount and only the positions are
                        // reapplied.
                        if (lastMakeCardIndex < rouletteMoveCount)
                        {
                            // The finish layout is shifted by one slot: slot i shows step baseIdx
                            // + i - 3 at x = (i - 3) * cardOffsetX. That puts slot 3, showing step
                            // rouletteMoveCount, at x 0.
                            int cardIdx = (fillIdx + i + totalCardCount - 1) % totalCardCount;
                            rouletteCardBase[i].MakePlayerCard(playerCardIndex[cardIdx], cardLevel[cardIdx], (int)CardBase.CardGrade.WINED, uniformIndex[cardIdx], false, 0);
                        }
                        rouletteCardBase[i].transform.localPosition = new Vector3(-offset + (i - 3) * cardOffsetX, cardBaseY, 0);
                    }

                    // Only cards within ±235 of the centre are shown, so with 170 spacing at most
                    // three are visible. An offset of 100 leaves only x -100 and 70 on screen.
                    if (rouletteCardBase[i].transform.localPosition.x < -235 || rouletteCardBase[i].transform.localPosition.x > 235)
                    {
                        rouletteCardBase[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        rouletteCardBase[i].gameObject.SetActive(true);
                    }
                }
            }
            else if (panelType == 1 || panelType == 2)
            {
                // Item cards show a count: 10 for uniforms, or the per-slot quantity for invite
                // points.
                int cnt = 1;
                for(int i = 0; i < rouletteItemCardBase.Length; ++i)
                {
                    if (!rouletteFinish)
                    {
                        int cardIdx = (fillIdx + i) % totalCardCount;

                        if (panelType == 1)
                        {
                            cnt = 10;
                        }
                        else if (panelType == 2)
                        {
                            cnt = itemCardCount[cardIdx];
                        }

                        lastMakeCardIndex = baseIdx + i - 2;
                        rouletteItemCardBase[i].MakeCard(itemCardIndex[cardIdx], cnt, CardBase.UniformType.HOME_PLAYER);
                        rouletteItemCardBase[i].transform.localPosition = new Vector3(-offset + (i - 2) * cardOffsetX, cardBaseY, 0);

                        if (endType != 0 && lastMakeCardIndex == rouletteMoveCount - 1)
                        {
                            if (rouletteItemCardBase[i].transform.localPosition.x <= 0)
                            {
                                cardSpringIndex = i;
                            }
                        }
                    }
                    else
                    {
                        if (lastMakeCardIndex < rouletteMoveCount)
                        {
                            int cardIdx = (fillIdx + i + totalCardCount - 1) % totalCardCount;

                            if (panelType == 1)
                            {
                                cnt = 10;
                            }
                            else if (panelType == 2)
                            {
                                cnt = itemCardCount[cardIdx];
                            }

                            rouletteItemCardBase[i].MakeCard(itemCardIndex[cardIdx], cnt, CardBase.UniformType.HOME_PLAYER);
                        }
                        rouletteItemCardBase[i].transform.localPosition = new Vector3(-offset + (i - 3) * cardOffsetX, cardBaseY, 0);
                    }

                    if (rouletteItemCardBase[i].transform.localPosition.x < -235 || rouletteItemCardBase[i].transform.localPosition.x > 235)
                    {
                        rouletteItemCardBase[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        rouletteItemCardBase[i].gameObject.SetActive(true);
                    }
                }
            }

            if (rouletteFinish)
            {
                // Marks the cards as built, so later frames skip rebuilding them.
                lastMakeCardIndex = rouletteMoveCount;
            }
        }
        else   // 스프링 커브 하이라이트 애니메이션
        {
            // Cards move as one rigid row: slot i sits at i * cardOffsetX + endBaseX plus the
            // dummy's animated x. The frozen slot cardSpringIndex therefore sits exactly at the
            // dummy's x.
            if (panelType == 0)
            {
                for(int i = 0; i < rouletteCardBase.Length; ++i)
                {
                    Vector3 pos = rouletteCardBase[i].gameObject.transform.localPosition;
                    pos.x = i * cardOffsetX + endBaseX + springDummyObj.transform.localPosition.x;
                    rouletteCardBase[i].gameObject.transform.localPosition = pos;
                }
            }
            else if (panelType == 1 || panelType == 2)
            {
                for(int i = 0; i < rouletteItemCardBase.Length; ++i)
                {
                    Vector3 pos = rouletteItemCardBase[i].gameObject.transform.localPosition;
                    pos.x = i * cardOffsetX + endBaseX + springDummyObj.transform.localPosition.x;
                    rouletteItemCardBase[i].gameObject.transform.localPosition = pos;
                }
            }
        }
        
        // Visibility is checked again here because the spring branch moves cards without checking
        // it.
        if (panelType == 0)
        {
            for(int i = 0; i < rouletteCardBase.Length; ++i)
            {
                if (rouletteCardBase[i].transform.localPosition.x < -235 || rouletteCardBase[i].transform.localPosition.x > 235)
                {
                    rouletteCardBase[i].gameObject.SetActive(false);
                }
                else
                {
                    rouletteCardBase[i].gameObject.SetActive(true);
                }
            }
        }
        else if (panelType == 1 || panelType == 2)
        {
            for(int i = 0; i < rouletteItemCardBase.Length; ++i)
            {
                if (rouletteItemCardBase[i].transform.localPosition.x < -235 || rouletteItemCardBase[i].transform.localPosition.x > 235)
                {
                    rouletteItemCardBase[i].gameObject.SetActive(false);
                }
                else
                {
                    rouletteItemCardBase[i].gameObject.SetActive(true);
                }
            }
        }

        // With maxTime 0, nothing ends, springs or ticks. This covers the UpdateRoulette(0) calls
        // made before the first StartRoulette.
        if (maxTime > 0)
        {
            // endType 0 ends as soon as the ease has run its full time.
            if (endType == 0 && moveTime >= maxTime)
            {
                EndEffect();
            }
            else if (cardSpringIndex >= 0 && !bLastSpring)
            {
                // Freezes the row with the spring slot at the dummy's x, then starts the clip that
                // matches endType.
                bLastSpring = true;
                endBaseX = cardSpringIndex * -cardOffsetX;
                
                // 스프링 애니메이션 시작
                if (endType == 1)
                {
                    springDummyObj.animation.Play(endAnim1);
                }
                else if (endType == 2)
                {
                    springDummyObj.animation.Play(endAnim2);
                }
            }
            else if (endType == 0 && moveTime < maxTime && baseIdx != prePassCount || endType == 1 && baseIdx != prePassCount || endType == 2 && !bLastSpring && baseIdx != prePassCount)
            {
                SoundManager.Instance.PlaySound(1051, 0);
                prePassCount = baseIdx;
            }
            
            // The spring's end is detected when the clip stops playing. bLastSpring is cleared
            // after EndEffect so the next run starts on the scroll branch.
            if (bLastSpring && !springDummyObj.animation.isPlaying)
            {
                EndEffect();
                bLastSpring = false;
            }
        }
    }
    
    // 회전 종료 이펙트
    private void EndEffect()
    {
        // Stops Update from driving the roulette; a new run needs StartRoulette.
        startTime = -1;
        SoundManager.Instance.PlaySound(1052, 0);
        
        if (panelType == 0)
        {
            for(int i = 0; i < rouletteCardBase.Length; ++i)
            {
                // Only a visible card with the final code gets its emblem, and only the first
                // match.
                if(rouletteCardBase[i].gameObject.activeSelf && rouletteCardBase[i].MyCode == finalPlayerCardCode)
                {
                    rouletteCardBase[i].ShowNationClubEmblem(true, true);
                    break;
                }
            }

            // Whether the boast button appears depends on GameManager.Instance.configShowBoast.
            boastButton.gameObject.SetActive(GameManager.Instance.configShowBoast);
            playerOkButton.gameObject.SetActive(true);
        }
        else if (panelType == 1)
        {
            uniformImageObj.SetActive(true);
            uniformLabel.gameObject.SetActive(true);
            uniformOkButton.gameObject.SetActive(true);
        }
		else if (panelType == 2)
		{
			invitePointOkButton.gameObject.SetActive(true);
		}

        effectChildObj.animation.Stop("RoulettePanel_EF_Looping");
        // Switches the effect object to its pick animation for the result.
        effectParentObj.animation.Play("RoulettePanel_EF_Pick");
        
        
        effectChildObj.animation.Stop("RoulettePanel_Background_root");
        
        // Turns back on the same four directional particle systems that StartRoulette turned off.
        for (int i = 0; i < effectParentObj.transform.childCount; i++) 
        {
            Transform child = effectParentObj.transform.GetChild (i);
            if (child.name == "Up_Particle System") 
            {
                child.gameObject.SetActive(true);
                
            } 
            else if (child.name == "Down_Particle System") 
            {
                child.gameObject.SetActive(true);
            } 
            else if (child.name == "Right_Particle System") 
            {
                child.gameObject.SetActive(true);
                
            } 
            else if (child.name == "Left_Particle System") 
            {
                child.gameObject.SetActive(true);
            } 
        }


        // 합성에 의해 생성된 선수 카드인 경우에 대한 월드방 노티 메세지 전송 처리
        if (panelType == 0)
        {
            // The result is read from resultIndex in the data strip, not from the card object at
            // the centre.
            int selectedCardCode = playerCardIndex[resultIndex];
            
            // Player and manager codes are looked up in different tables; any other card type
            // sends nothing.
            int cardType = GameManager.GetCardType(selectedCardCode);
            
            switch(cardType)
            {
                case (int)GameManager.CardType.Player:
                {
                    GameManager.PlayerCard pCard = GameManager.Instance.GetPlayerCardTable(selectedCardCode);
                    // Grade 5 or higher is broadcast with the current user's id. Grades above 6
                    // are flagged as especial, so grade 6 is sent unflagged and grade 7 flagged.
                    if (pCard != null && pCard.grade >= 5)
                    {                        
                        bool isEspecial = (pCard.grade > 6);
                        ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, selectedCardCode, 1, isEspecial);
                    }
                    break;
                }
                case (int)GameManager.CardType.Manager:
                {
                    GameManager.ManagerCardTable mCard = GameManager.Instance.GetManagerTableData(selectedCardCode);
                    if (mCard != null && mCard.grade >= 5)
                    {
                        bool isEspecial = (mCard.grade > 6);
                        ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, selectedCardCode, 1, isEspecial);
                    }
                    break;
                }
            }
        }
    }
}
