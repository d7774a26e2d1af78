/*
 * Runs the result screen shown after a card pack or item pack opens. Callers fill up to ten result
 * slots through the Add methods, then call SetResult, which lays the slots out and starts a timed
 * chain of coroutines and tweens that ends with the cards revealed and the follow-up buttons
 * arranged for the current scene. Initialize must run first, because it creates the ten player
 * cards, ten item cards, per-slot grade effects and the pack-open effect that every later method
 * indexes. ResultCardCounter, CardID and CardCode are the shared slot state: an Add call that
 * accepts a card writes at the counter and advances it, and the reveal, lock, grade-effect and
 * detail-popup code reads those slots back. The button handlers reopen a pack, rebuy in the shop,
 * post a feed, or close and Clear the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sits on the panel's root object, and every pooled card and effect is parented under it, so
/// deactivating this object in Close hides the whole screen at once.
/// </summary>
public class PackItemOpenResultPanel : MonoBehaviour {
	// 상수
	private const int MaxCardNum = 10;

	// Result card type
	private const int CARD_TYPE_PLAYER = 0;
	/// <summary>
	/// OpenCardType is compared against these two values; any other value matches no branch in
	/// SetResultCardsPosition or PlayEffectCardAlphaTween, so no card is placed or revealed.
	/// </summary>
	private const int CARD_TYPE_ITEM = 1;
	
    // Effect관련
    public UISprite PlayerPack_Sprite;
    public UISprite OpenPlayerPack_Sprite;
    public UISprite OpenPlayerPackCab_Sprite;
    public UISprite UnknownPlayerCard_Sprite;

    /// <summary>
    /// One pack-open effect, created once in Initialize and parented to this panel; SetResult plays
    /// it, and the down-only path and PlayCardDownEffect stop and hide it again.
    /// </summary>
    private GameObject CardPack_Open_EF;
    private Animation CardPack_Open_EF_Anim;
    public UIPanel CardPackOpen_Panel;
	
	public GameObject NextPackOpenButtonParentObject;
	public GameObject QuitButtonParentObject;
	public UIButton   NextPackOpenButton;
	public UIButton   Next10PackOpenButton;
	
	// UI관련
	public GameObject obj_btnParent;
	public GameObject obj_btnParent_Basic;
	public GameObject obj_NextPackOpenButton;
	public GameObject obj_Next10PackOpenButton;
	public GameObject obj_QuitButton;
	public GameObject obj_DetailButton;
	public GameObject obj_DetailButton_Simple;
	
	public UISprite[]	EffectCard_Sprite;
	public UIPanel	    EffectCard_Panel;
	public UIPanel		OpenCardPackBody_Panel;
	public UIPanel		OpenCardPackHead_Panel;
	public UISprite     CardPack_Sprite;
    public GameObject   CardPackTitleContainer;
    private GameObject cardPackTitleObj;
    public UISprite		OpenCardPackBody_Sprite;
	public UISprite		OpenCardPackHead_Sprite;
	
	
	// 리소스
	private GameObject[] LoadPlayerCardObject = new GameObject[MaxCardNum];
	/// <summary>
	/// Pools of ten card objects per kind. Slot i of each pool pairs with ResultCardsPosition[i],
	/// CardID[i], CardCode[i], EffectCard_Sprite[i] and CardPack_Open_Set_EF[i].
	/// </summary>
	private GameObject[] LoadItemCardObject = new GameObject[MaxCardNum];
	
	// 결과 컨테이너
	private Vector2[]			ResultCardsPosition = new Vector2[MaxCardNum];
	/// <summary>
	/// Number of filled slots, which is also the index the next Add call writes to. Only Initialize
	/// and Clear reset it to 0, and it is not checked against MaxCardNum, so an Add made when it is
	/// already 10 indexes past the ten-slot card pools.
	/// </summary>
	private int				ResultCardCounter = 0;
	public  CardBaseGlobal	CardBaseOriginal;
	private CardBaseGlobal[]		ResultPlayerCards = new CardBaseGlobal[MaxCardNum];
	public  ItemCardBase	ItemCardBaseOriginal;
	private ItemCardBase[]			ResultItemCards = new ItemCardBase[MaxCardNum];
	
	private int				OpenCardType = -1;			// 카드팩 오픈시 오픈하는 카드의 종류
	/// <summary>
	/// ReOpenPackItemIndex is read later by ShowResultCard and by the next-open handlers to choose
	/// the buttons and which reopen request to send.
	/// </summary>
	private int				ReOpenPackItemIndex = -1;	// 카드팩 오픈시 오픈하는 카드팩의 아이템 번호
	
	/// <summary>
	/// Eleven entries, one more than the slot count. Clear does not reset them, so entries past
	/// ResultCardCounter keep values from an earlier opening. A CardID of 0 marks a card built from
	/// a table code rather than an owned card, and item slots store the item code in CardID.
	/// </summary>
	private long[]			CardID = new long[MaxCardNum+1];
	private int[]			CardCode	= new int[MaxCardNum+1];
	
	/// <summary>
	/// The next-open and rebuy handlers set this before sending a new request. The next SetResult
	/// consumes it only when the pack art is shown, and then resets it.
	/// </summary>
	private bool			bReOpenPlayerCardPackDownOnly = false;	//플레이어 카드팩은 레어리티 이펙트까지만 보여줌	
	
	/// <summary>
	/// Backing value for CheckCardDetail; neither Clear nor Initialize resets it, so the
	/// detail-icon choice carries over between openings.
	/// </summary>
	private bool			bCheckCardDetail = true;

    // 토끼인 카드팩 관련
    private GameObject[] CardPack_Open_Set_EF;
    private Animator[] CardPack_Open_Set_EF_Anim;

	//유니폼 팩 - 정보 패널
	public UIPanel		UniformPackOpenInfo_Panel;
	public UILabel		UniformPackOpenInfoRemainSlotCount_Label;
	public UILabel		UniformPackOpenInfoRemainPackCount_Label;
	
	//매직박스 패널 - 정보 패널
	public UIPanel 		MagixBoxPackOpenInfo_Panel;

	public UISprite 	Spr_HudBack1;
	public UISprite 	Spr_HudBack2;
	public UILabel 		PlayerPackOpenNotice_Label;
	
	//Discount PackOpen for Shop Logic <<
	public ShopScene	shop_Scene;
	
	public GameObject	forShop_Panel;
	public UILabel		label_PlayerCount;
	public UILabel		label_Money;
	public GameObject	forShop_ChaguBall;
	public GameObject	forShop_Gold;
	public UILabel		label_Howmuch;		//착불 sposition에 가격 정보 표현
	public UISprite		spr_PayType;		//<<optimize
	public UISprite		spr_PayType_RT;		//>>optimize
	public GameObject	discountObj;
	
	//>>light version processing
	public GameObject	forPackOpen_Panel;
	public UILabel		label_PlayerCount2;
	public UILabel		label_PackCount;

	//PlayerCardPack 
	private int PackItemCode;
	
	/// <summary>
	/// Created on the first card click in PlayerCardClicked and reused for later clicks.
	/// </summary>
	private WideUseCardDetailPopup WideUseCardDetailPopup_Panel;

    public UIPanel PackEmblem_Panel;
    public UISprite PackEmblem_Sprite;

	/// <summary>
	/// Read only at the end of ShowResultCard. SetResult and Initialize reset it to false, so a
	/// caller must set it after SetResult and before the reveal delay ends for it to hide the
	/// next-open buttons.
	/// </summary>
	public bool bHideNextOpenButton = false;

	public UICheckbox					check_facebook;
	public GameObject					facebookFeedbackUI;
	/// <summary>
	/// The Add methods set these when they add a card of grade 5 or higher. SubmitButtonDown builds
	/// the feed text from them and prefers playCardFeed when both are set; Clear and Initialize
	/// null both.
	/// </summary>
	public GameManager.PlayerCard		playCardFeed;
	public GameManager.ManagerCardTable	managerCardFeed;

	/// <summary>
	/// Setting this keeps the two detail buttons in step: the simple button is active when the
	/// value is true and the full button when it is false. Reading it has no side effects.
	/// </summary>
	private bool	CheckCardDetail
	{
		get
		{
			return bCheckCardDetail;
		}
		set
		{
			obj_DetailButton_Simple.SetActive(value);
			obj_DetailButton.SetActive(!value);
			
			bCheckCardDetail= value;
		}
	}

	/// <summary>
	/// Local x positions for obj_btnParent_Basic. ShowResultCard and Set_forShop pick one according
	/// to which buttons are visible.
	/// </summary>
	private float	fPositionBtnCount4 = 44f;
	private float	fPostionBtnCount3 = -50;
	private float	fPositionBtnCount2 = -144f;
	private float	fPositionBtnCount2_Item = -144f;
	private float	fPositionBtnCount1_ball = 37f;
	private float	fPositionBtnCount1_gold = -144f;

	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlaySound(1000, 0.0f, 1.0f, false, 0.0f);	// 로비 BGM으로 돌아가기
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Sets the slot count back to 0, hides the player result cards and effect cards, zeroes the
	/// target positions, and rewinds each effect card's alpha tween so the next reveal fades from
	/// the start. It also hides the info panels and HUD, destroys the pack title and drops the feed
	/// cards. It dereferences every pooled card, so Initialize must have run before it.
	/// </summary>
	void Clear()
	{
		// 결과값 숨기기
		ResultCardCounter = 0;
		for (int i=0; i < MaxCardNum; i++)
		{
			ResultPlayerCards[i].gameObject.SetActive(false);
			ResultCardsPosition[i] = Vector2.zero;
			EffectCard_Sprite[i].transform.localPosition = Vector3.zero;
			TweenAlpha tn = EffectCard_Sprite[i].GetComponent<TweenAlpha>();
			if (tn != null) tn.Reset();
			EffectCard_Sprite[i].gameObject.SetActive(false);
		}
		
		//>> light mode
		forPackOpen_Panel.gameObject.SetActive(false);
		
		//유니폼팩도 동일처리
		UniformPackOpenInfo_Panel.gameObject.SetActive(false);
		
		//타이틀은 항상 끈다.
		Spr_HudBack1.gameObject.SetActive(false);
		Spr_HudBack2.gameObject.SetActive(false);
		PlayerPackOpenNotice_Label.gameObject.SetActive(false);
		// The title is destroyed rather than hidden because SetResult only instantiates a title
		// when none exists; destroying it lets the next opening load the title prefab of a
		// different pack.
		if (cardPackTitleObj != null)
		{
			Object.Destroy(cardPackTitleObj);
			cardPackTitleObj = null;
		}

		playCardFeed = null;
		managerCardFeed = null;
		facebookFeedbackUI.SetActive(false);
	}
	
	//프리팹에의한 오브젝트를 준비해두어야 한다.
	public void Initialize()
	{
		// Each creation step below is guarded by a null check. Calling Initialize again before
		// every opening therefore only resets state, and the existing pack effect, cards and grade
		// effects are reused. Initialize must run before any Add, SetResult or Clear call, since
		// all of them index these pools.
		ResultCardCounter = 0;
		
		///////////////카드팩 오픈 이펙트 생성과 초기화
		if (CardPack_Open_EF == null)
		{
			//리소스 로드
			CardPack_Open_EF = (GameObject)Resource.Load("Graphic/Effect/Prefab/CardPack_Open_EF");
			// The loaded prefab is replaced in the same field by its instance, so only the
			// instance is kept.
			CardPack_Open_EF = (GameObject)GameObject.Instantiate(CardPack_Open_EF);
			CardPack_Open_EF.transform.parent = this.gameObject.transform;
			CardPack_Open_EF.transform.localPosition = new Vector3(0f, 86.29949f, -50f);
			CardPack_Open_EF.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			CardPack_Open_EF.name = "CardPack_Open_EF";
		}
		// Caches the legacy Animation component, then stops and hides it so the effect only
		// appears when SetResult plays it.
		CardPack_Open_EF_Anim = CardPack_Open_EF.animation;	
		CardPack_Open_EF_Anim.Stop();
        CardPack_Open_EF_Anim.gameObject.SetActive(false);
		CardPack_Open_EF.gameObject.SetActive(false);
		
		
		
		//결과창 카드영역은 카드 10개를 준비해둔다.( 이펙트 카드도 10개)
		for (int i=0; i < MaxCardNum; i++)
		{
			//1. 플레이어
			if (LoadPlayerCardObject[i] == null && ResultPlayerCards[i] == null)
			{
				//리소스 로드
		     	LoadPlayerCardObject[i]	= (GameObject)Resource.Load("Prefabs/CardBaseObject_Global");
				
				// prefab 프리팹으로 부터 인스턴스(카드팩)
				LoadPlayerCardObject[i] = (GameObject)GameObject.Instantiate(LoadPlayerCardObject[i]);
				// Both the object and its component are created together when both are null, which
				// keeps them in step for each slot.
				ResultPlayerCards[i] = LoadPlayerCardObject[i].GetComponent<CardBaseGlobal>();
				ResultPlayerCards[i].transform.parent = this.gameObject.transform;
				ResultPlayerCards[i].transform.localPosition = Vector3.zero;
				ResultPlayerCards[i].transform.localScale = new Vector3(0.65f, 0.65f, 1);
				ResultPlayerCards[i].gameObject.SetActive(false);
				// This name is unique per slot, and PlayerCardClicked relies on it to find which
				// slot was clicked.
				ResultPlayerCards[i].name = "CardBaseObject_"+i;
				
				//ButtonMeesage 처리(한번만)
				UIButtonMessage bt = ResultPlayerCards[i].GetComponent<UIButtonMessage>();
				// Clicks on a player card are sent by message name to PlayerCardClicked on this
				// panel. Item cards get no such hookup.
				if (bt != null)
				{
					bt.target = this.gameObject;
					bt.functionName = "PlayerCardClicked";
				}
			}
			
			//2. 아이템
			if (LoadItemCardObject[i] == null && ResultItemCards[i] == null)
			{
				//리소스 로드
		     	LoadItemCardObject[i] = (GameObject)Resource.Load("Prefabs/ItemCardBaseObject");

				// prefab 프리팹으로 부터 인스턴스(카드팩)
				LoadItemCardObject[i] = (GameObject)GameObject.Instantiate(LoadItemCardObject[i]);
				ResultItemCards[i] = LoadItemCardObject[i].GetComponent<ItemCardBase>();
				ResultItemCards[i].transform.parent = this.gameObject.transform;
				ResultItemCards[i].transform.localPosition = Vector3.zero;
				ResultItemCards[i].transform.localScale = new Vector3(0.65f, 0.65f, 1f);
				ResultItemCards[i].gameObject.SetActive(false);
			}
			
			//3. Effect card
			EffectCard_Sprite[i].transform.localPosition = Vector3.zero;
			EffectCard_Sprite[i].gameObject.SetActive(false);
		}
		
		//Open Pack Sprite 비주얼화
		CardPack_Sprite.gameObject.SetActive(true);
        if (cardPackTitleObj)
        {
            cardPackTitleObj.SetActive(true);
        }
        
        //NextCardPack Button은 Off시킨다.
		obj_btnParent.SetActive(false);	

        //CardPackOpenEffect 생성2 (토끼인 카드망 이펙트)
        if (CardPack_Open_Set_EF == null)
        {
            // The array and each grade effect inside it are created only on first use.
            CardPack_Open_Set_EF = new GameObject[MaxCardNum];
        }
        for (int i = 0; i < MaxCardNum; i++)
        {
            if (CardPack_Open_Set_EF[i] == null)
            {
                var prefab = (GameObject)Resource.Load("Graphic/Effect/Prefab/CardPack_Open_Set_EF");
                CardPack_Open_Set_EF[i] = (GameObject)GameObject.Instantiate(prefab);
				// The effect is parented under the player card of the same slot, so it follows the
				// card to wherever SetResultCardsPosition places it. It is offset 30 along z from
				// the card.
				CardPack_Open_Set_EF[i].transform.parent = ResultPlayerCards[i].transform;
                CardPack_Open_Set_EF[i].transform.localScale = Vector3.one;
                CardPack_Open_Set_EF[i].transform.localPosition = new Vector3(0f, 0f, 30f);
                CardPack_Open_Set_EF[i].SetActive(false);
                Animator anim = CardPack_Open_Set_EF[i].GetComponent<Animator>();
                if (anim != null)
                {
                    anim.StopPlayback();
                }          
            }
        }
		// Outside the shop the shop-only panel is hidden. Inside the shop it is left as it is, and
		// Set_forShop turns it on at reveal time.
		if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.SHOP)
		{
			forShop_Panel.SetActive(false);	
		}
		
		bHideNextOpenButton = false;
		playCardFeed		= null;
		managerCardFeed 	= null;
		facebookFeedbackUI.SetActive(false);

		// Assigning the current value back runs the setter, which syncs the two detail buttons
		// with the remembered choice.
		CheckCardDetail = bCheckCardDetail;
	}
	
	//Playercardpack만 가능
	public void SetPackItemCode(int code)
	{
		// PackItemCode is read only by AddItemCard for uniform items, to fetch the uniform pack's
		// durability, so it must be set before those cards are added.
		PackItemCode = code;
	}

	/// <summary>
	/// Returns the live array rather than a copy, including all eleven entries. Entries past
	/// ResultCardCounter may still hold values from earlier openings.
	/// </summary>
	public int[] GetCardCode()
	{
		return CardCode;
	}
	
	/// <summary>
	/// Adds an owned manager card by id and also decides whether the feed option is offered.
	/// </summary>
	public void AddManagerCard(long id)
	{
		CardID[ResultCardCounter] = id;
		GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(id);
		if (info != null)
		{
			// If the id is not found, CardCode keeps whatever this slot held before, because Clear
			// does not reset it.
			CardCode[ResultCardCounter] = info.tableOriginCardInfo.index;
		}
		
		ResultPlayerCards[ResultCardCounter].MakeManagerCard(id);
		ResultPlayerCards[ResultCardCounter].ShowDetailIcon(bCheckCardDetail);
		ResultCardCounter++;
		
		// Every call that reaches this check overwrites the feed UI state, so only the last card
		// added decides whether the option shows. For example, adding a grade 6 card and then a
		// grade 3 card leaves it hidden.
		if(info != null && info.tableOriginCardInfo.grade >= 5)
		{
			facebookFeedbackUI.SetActive(true);
			check_facebook.isChecked = GameManager.Instance.gameOption.facebookUpdate_GoodCard;
			managerCardFeed = info.tableOriginCardInfo;
		}
		else
		{
			check_facebook.isChecked = false;
			facebookFeedbackUI.SetActive(false);
		}
	}

	/// <summary>
	/// Adds a manager card from a table code with CardID 0, which PlayerCardClicked treats as not
	/// owned. This overload does not touch the feed UI.
	/// </summary>
	public void AddManagerCard(int code)
	{
		CardID[ResultCardCounter] = 0;
		CardCode[ResultCardCounter] = code;
		
		ResultPlayerCards[ResultCardCounter].MakeManagerCard(code);
		ResultPlayerCards[ResultCardCounter].ShowDetailIcon(bCheckCardDetail);
		ResultCardCounter++;
	}
	
	/// <summary>
	/// Unknown ids are ignored: no card is added and the counter does not move.
	/// </summary>
	public void AddPlayerCard(long id)
	{
		GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(id);
		if (info != null)
		{
			AddPlayerCard(info);
		}
	}

	public void AddPlayerCard(GameManager.PlayerInfo info)
	{
		if (info != null)
		{
			// Hides every pooled card so that nothing shows before the reveal.
			// PlayEffectCardAlphaTween turns each card on as its effect card lands.
			for (int i = 0; i < MaxCardNum; i++)
			{
				ResultPlayerCards[i].gameObject.SetActive(false);
				ResultItemCards[i].gameObject.SetActive(false);
			}
			
			CardID[ResultCardCounter] = info.uniqId;
			CardCode[ResultCardCounter] = info.tableOriginCardInfo.index;
			// Cards show the player's active uniform, except in team management, where the uniform
			// currently chosen there is used instead.
			int activeUniform = GameManager.Instance.myUniformDeckCode.v;
			if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
			{
				activeUniform = TeamManagingMain.Instance.ChangeUniform;
			}
			ResultPlayerCards[ResultCardCounter].MakePlayerCard(info, activeUniform, false);
			ResultPlayerCards[ResultCardCounter].ShowDetailIcon(bCheckCardDetail);
			ResultCardCounter++;
			
			if(info.tableOriginCardInfo.grade >= 5)
			{
				facebookFeedbackUI.SetActive(true);
				check_facebook.isChecked = GameManager.Instance.gameOption.facebookUpdate_GoodCard;
				playCardFeed = info.tableOriginCardInfo;
			}
			else
			{
				check_facebook.isChecked = false;
				facebookFeedbackUI.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Adds a player card from a table code with CardID 0, so its detail popup opens by code. This
	/// overload does not touch the feed UI.
	/// </summary>
	public void AddPlayerCard(int code)
	{
		for (int i = 0; i < MaxCardNum; i++)
		{
			ResultPlayerCards[i].gameObject.SetActive(false);
			ResultItemCards[i].gameObject.SetActive(false);
		}
		
		CardID[ResultCardCounter] = 0;
		CardCode[ResultCardCounter] = code;
		ResultPlayerCards[ResultCardCounter].MakePlayerCard(code, 1, 2, GameManager.Instance.myUniformDeckCode.v);
		ResultPlayerCards[ResultCardCounter].ShowDetailIcon(bCheckCardDetail);
		ResultCardCounter++;
	}
	
	//Card Type이란 - CARD_TYPE_ITEM, CARD_TYPE_ATTRIBUTE_CARD, CARD_TYPE_SPECIAL_ITEM...
	public void AddItemCard(int itemCode, int money = 0)
	{
		// Hides all pooled cards, as AddPlayerCard does, then fills the slot according to the item
		// type of itemCode. CardID receives the item code itself, and CardCode is left unchanged.
		// Item types not listed in the switch add no card and leave the counter where it was.
		for (int i = 0; i < MaxCardNum; i++)
		{
			ResultPlayerCards[i].gameObject.SetActive(false);
			ResultItemCards[i].gameObject.SetActive(false);
		}
		
		CardID[ResultCardCounter] = itemCode;
		
		GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(itemCode);
		switch(itemType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			// durability stays -1 when no uniform pack matches PackItemCode.
			int durability = -1;
			GameManager.UniformCardPack uCardPack = GameManager.Instance.GetUniformCardPack(PackItemCode);
			if(uCardPack != null)
			{
				durability = uCardPack.durability;
			}
			ResultItemCards[ResultCardCounter].MakeCard(itemCode, durability);
			ResultCardCounter++;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.GOLD:
			ResultItemCards[ResultCardCounter].MakeCard(itemCode, money);
			ResultCardCounter++;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
			GameManager.BasePackItem.ITEM_PACK_TYPE itemPackType = GameManager.BasePackItem.GetItemTypeByItemCode(itemCode);
			// Player card packs pass money through, like the currency cases; every other pack type
			// builds its card from the code alone.
			if( itemPackType == GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK )
			{
				// 피스카 카드팩의 경우 리턴 받은 코드를 사용
				ResultItemCards[ResultCardCounter].MakeCard(itemCode, money);
				ResultCardCounter++;
			}else{
				ResultItemCards[ResultCardCounter].MakeCard(itemCode);
				ResultCardCounter++;
			}
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT:
			ResultItemCards[ResultCardCounter].MakeCard(itemCode, money);
			ResultCardCounter++;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.CASH:			
			ResultItemCards[ResultCardCounter].MakeCard(itemCode, money);
			ResultCardCounter++;
			break;
		// Ticket and function items share the money-carrying form of MakeCard.
		case GameManager.BaseItemCard.ITEM_TYPE.MULTI_TICKET:	
		case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
			ResultItemCards[ResultCardCounter].MakeCard(itemCode, money);
			ResultCardCounter++;
			break;
		}
	}
	
	///결과 수행
	public void SetResult(int cardType, int itemIndex, bool	bDownOnly = false)
	{
		// Starts the reveal for the slots filled since the last Clear. cardType picks which pool
		// is placed and revealed. itemIndex picks the pack art and is kept for the follow-up
		// buttons. bDownOnly skips the pack-opening animation and drops the cards straight in.
		obj_btnParent.SetActive(false);	// 결과 표시가 완료될 때 표시함
        PackEmblem_Panel.gameObject.SetActive(false);

		// 선수팩 오픈 성공 로그
		if (cardType == CARD_TYPE_PLAYER) 
		{
			// The whole CardID array is passed, all eleven entries, not only the filled slots.
			FenretoLogManager.Instance.OpenPlayerPack( CardID );
		}
		
		//Playercardpack, UniformCardPack, Tutorial보상 - 오브젝트의 컨셉변경
		string strUply_name = string.Empty;
		
		// Pack art changes only when itemIndex names a player card pack; otherwise the sprites
		// keep their current state.
		GameManager.PlayerCardPack cardPack = GameManager.Instance.GetPlayerCardPack(itemIndex);
		
		if (cardPack != null)
		{
			// A show_pack of 1 swaps in the pack's atlas and sprites, 0 hides the pack sprites,
			// and any other value leaves them alone.
			if (cardPack.show_pack == 1)
            {
                var pack = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/StoreItem/" + cardPack.pack_atlas_name);
                UIAtlas atlasPack = null;
                // If the atlas prefab or its UIAtlas is missing, the title, emblem and atlas swaps
                // are skipped, but the sprite names below are still set.
                if (pack != null)
                {
                    atlasPack = pack.GetComponent<UIAtlas>();

                    if (atlasPack != null)
                    {
                        CardPack_Sprite.atlas = atlasPack;

                        //titile 프리팹 & 스프라이트 세팅
                        if (cardPackTitleObj == null)
                        {
                            // The title is built only when none exists. Clear destroys it, so an
                            // opening that follows a Clear gets its own pack's title prefab.
                            var title = (GameObject)Resource.Load("Prefabs/Shop/CardPackTitles/" + cardPack.title_prefab_name);

                            cardPackTitleObj = (GameObject)GameObject.Instantiate(title);
                            cardPackTitleObj.transform.parent = CardPackTitleContainer.transform;
                            cardPackTitleObj.transform.localScale = Vector3.one;
                            cardPackTitleObj.transform.localRotation = Quaternion.identity;
                            cardPackTitleObj.transform.localPosition = new Vector3(0, -22, -30f);
                        }
                        CardPackTitle cardTitle = cardPackTitleObj.GetComponent<CardPackTitle>();
                        cardTitle.SetTitle(cardPack.name_open_pack_title);

                        OpenCardPackBody_Sprite.atlas = atlasPack;
                        OpenCardPackHead_Sprite.atlas = atlasPack;

                        // Indices 41 to 59 show an emblem. Indices 41 to 56 map in runs of four to
                        // variants A to D; for example, 47 gives B. Indices 57 to 59 match no
                        // branch and keep whatever sprite name was set before.
                        if (41 <= itemIndex && itemIndex <= 59)
                        {
                            PackEmblem_Panel.gameObject.SetActive(true);
                            PackEmblem_Sprite.atlas = atlasPack;

                            if (41 <= itemIndex && itemIndex <= 44)
                            {
                                PackEmblem_Sprite.spriteName = "cardpack_Club_emb_A";
                            }
                            else if (45 <= itemIndex && itemIndex <= 48)
                            {
                                PackEmblem_Sprite.spriteName = "cardpack_Club_emb_B";
                            }
                            else if (49 <= itemIndex && itemIndex <= 52)
                            {
                                PackEmblem_Sprite.spriteName = "cardpack_Club_emb_C";
                            }
                            else if (53 <= itemIndex && itemIndex <= 56)
                            {
                                PackEmblem_Sprite.spriteName = "cardpack_Club_emb_D";
                            }
                        }
                        else
                        {
                            PackEmblem_Panel.gameObject.SetActive(false);
                        }
                    }
                }

				//open pack sprite 변경
				CardPack_Sprite.gameObject.SetActive(true);
	            OpenCardPackBody_Sprite.gameObject.SetActive(true);
            	
				CardPack_Sprite.spriteName 	   			= cardPack.pack_sprite_name;
				OpenCardPackBody_Sprite.spriteName 		= cardPack.pack_body_sprite_name;
				OpenCardPackHead_Sprite.spriteName 		= cardPack.pack_head_sprite_name;
				
				//다운되는 처리를 하지 않는경우
				if (bReOpenPlayerCardPackDownOnly)
				{
					// A pending down-only request from a reopen or rebuy applies only when the
					// pack art is shown.
					bDownOnly = true;
				}
			}
			else if (cardPack.show_pack == 0)
			{
				CardPack_Sprite.gameObject.SetActive(false);
	            OpenCardPackBody_Sprite.gameObject.SetActive(false);
			}
		}
		
		// OpenCardType must be set before SetResultCardsPosition, because that method branches on
		// it to choose which pool to place.
		OpenCardType = cardType;
		ReOpenPackItemIndex = itemIndex;
		
		SetResultCardsPosition();
		
		if (!bDownOnly)
		{
			CardPack_Open_EF.SetActive(true);
	        CardPack_Open_EF_Anim.gameObject.SetActive(true);
			CardPack_Open_EF_Anim.Play();
			
			// Started by name. The chain runs PlayCardPackOpenEffect, then PlayCardDownEffect,
			// then ShowResultCard, each started by the one before it.
			StartCoroutine("PlayCardPackOpenEffect", 1.0f);		// CardPack 오픈 연출이 끝나고 -> 슬라이스가 이동
			
			//Open voice
			if (this.ResultCardCounter == 1)
			{
				SoundManager.Instance.PlaySound(1083, 0, 1, false, 0);	// 팩오픈 연출 중(단일), BGM On 상태
			}else if (this.ResultCardCounter == 10){
				SoundManager.Instance.PlaySound(1085, 0, 1, false, 0);	// 팩오픈 연출 중(10개), BGM On 상태
			}else{
				SoundManager.Instance.PlaySound(1084, 0, 1, false, 0);	// 팩오픈 연출 중(여러개), BGM On 상태
			}
		}else{
			// Down-only path: the closed pack is hidden and the open panel is shown right away,
			// with no opening animation.
			CardPack_Sprite.gameObject.SetActive(false);
			CardPackOpen_Panel.gameObject.SetActive(true);
			
			//선택된 슬롯만 Active & 화면에서 보이지 않게 한다.
			int i = 0;
			// The filled effect cards are placed at y 700, the height the open effect raises them
			// to, so the drop starts from the same place on both paths.
			for(; i < ResultCardCounter; i++)
			{
				EffectCard_Sprite[i].gameObject.SetActive(true);
				EffectCard_Sprite[i].transform.localPosition = new Vector3(EffectCard_Sprite[i].transform.localPosition.x, 700, EffectCard_Sprite[i].transform.localPosition.z);
			}
			
			//나머지는 Deactive
			for (int j = i; j < MaxCardNum; j++)
			{
				EffectCard_Sprite[j].gameObject.SetActive(false);
			}
	        CardPack_Open_EF_Anim.Stop();
	        CardPack_Open_EF_Anim.gameObject.SetActive(false);
			CardPack_Open_EF.SetActive(false);
			// With zero delay, the cards begin falling at once.
			StartCoroutine("PlayCardDownEffect", 0);
		}
		
		//플레이어 카드팩은 레어리티 이펙트까지만 보여줌	
		bReOpenPlayerCardPackDownOnly = false;
		//설정값 reset
		bHideNextOpenButton = false;

		// Both flags were reset just above, so a reopen request affects only this opening, and
		// bHideNextOpenButton has to be set after this call. Lock icons are refreshed for the
		// filled slots now, before the reveal.
		UpdateLockState();
	}

	///결과 수행
	public void SetResult_forShop(int cardType, int itemIndex, int packType, bool bDownOnly = false)
	{	
		// packType is not used; this behaves exactly like SetResult.
		SetResult(cardType, itemIndex, bDownOnly);
	}

	//카드팩 오픈 연출(여러개, 토끼인 계열만) - 0.2초 늦춘다.
	IEnumerator PlayCardPackOpenEffect(float delayTime)
	{
		// After the delay, hides the closed pack and shows the filled effect cards with the open
		// pack panels and title. It then raises each card to y 700 with a 0.1 s stagger.
		// TotalDelayTime ends as 0.1 times the card count, so with 10 cards the last rise starts
		// at 0.9 s and ends at 1.0 s, and the drop starts 1 s after that.
		yield return new WaitForSeconds(delayTime);
        
		CardPack_Sprite.gameObject.SetActive(false);
		
		for(int i = 0; i < ResultCardCounter; i++)
		{
			EffectCard_Sprite[i].gameObject.SetActive(true);
		}
		OpenCardPackBody_Panel.gameObject.SetActive(true);
		OpenCardPackHead_Panel.gameObject.SetActive(true);
		CardPackOpen_Panel.gameObject.SetActive(true);
       
        if (cardPackTitleObj)
        {
            cardPackTitleObj.SetActive(true);
        }
		
		//선택된 슬롯만 Visible & Position을 이동한다.
		float TotalDelayTime = 0;
		
		for(int i = 0; i < ResultCardCounter; i++)
		{
			TotalDelayTime += 0.1f;
            //iTween 적용, y값의 700은 임의.
			iTween.MoveTo(EffectCard_Sprite[i].gameObject, iTween.Hash("position", new Vector3(EffectCard_Sprite[i].transform.localPosition.x, 700, EffectCard_Sprite[i].transform.localPosition.z), "time", 0.1f, "delay", 0.1f * i, "easetype", "easeInQuad", "islocal", true));
		}

		//코루틴 원복
		StartCoroutine("PlayCardDownEffect", TotalDelayTime + 1f);
	}

	//카드 팩 오픈 연출(여러개, 토끼인 계열만) - 0.2초 늦춘다. 
	IEnumerator PlayCardDownEffect(float delayTime)
	{
		// After the delay, hides the open pack, title and pack effect. It then drops each filled
		// effect card onto its ResultCardsPosition slot with a 0.1 s stagger, and each finished
		// drop calls PlayEffectCardAlphaTween with its slot index. ShowResultCard is scheduled at
		// TotalDelayTime, when the last drop ends.
		yield return new WaitForSeconds(delayTime);
		
		OpenCardPackBody_Panel.gameObject.SetActive(false);
        if (cardPackTitleObj)
        {
            cardPackTitleObj.SetActive(false);
        }
		OpenCardPackHead_Panel.gameObject.SetActive(false);
        CardPack_Open_EF_Anim.Stop();
        CardPack_Open_EF_Anim.gameObject.SetActive(false);
		CardPack_Open_EF.SetActive(false);
		 
		float TotalDelayTime = 0;
		//카드를 down 시킴
		for (int i = 0; i < ResultCardCounter; i++)
		{
			TotalDelayTime += 0.1f;
			
			// Stops any tween still running on this card, such as an unfinished rise, before the
			// drop starts.
			iTween.Stop(EffectCard_Sprite[i].gameObject);
			
			// Only x and y come from the layout; the effect card keeps its own z.
			iTween.MoveTo(EffectCard_Sprite[i].gameObject, iTween.Hash("position", new Vector3(ResultCardsPosition[i].x, ResultCardsPosition[i].y, EffectCard_Sprite[i].transform.localPosition.z), "time", 0.1f, "delay", 0.1f * i, "easetype", "easeInQuad", "islocal", true, 
				"oncomplete", "PlayEffectCardAlphaTween", "oncompleteparams", i, "oncompletetarget", base.gameObject));
		}
		
		//코루틴 원복
		StartCoroutine("ShowResultCard", TotalDelayTime);
	}
	
    /// <summary>
    /// iTween calls this when a slot's drop ends, passing the boxed slot index, which is read back
    /// through its string form. It fades the effect card and shows the result card of OpenCardType
    /// in the same slot. This is the first time that card becomes visible after the Add calls hid
    /// it.
    /// </summary>
    void PlayEffectCardAlphaTween(object param)
	{
		int index = int.Parse(param.ToString());
		TweenAlpha t = EffectCard_Sprite[index].GetComponent<TweenAlpha>();
		if (t != null)
		{
			t.Reset();
			t.gameObject.SetActive(true);
			t.Play(true);
		}
		
		//카드팩 슬롯 카드 결과를 셋팅
		if (OpenCardType == CARD_TYPE_PLAYER)
		{
			ResultPlayerCards[index].gameObject.SetActive(true);
			ResultItemCards[index].gameObject.SetActive(false);
		}
		else if (OpenCardType == CARD_TYPE_ITEM)
		{
			ResultPlayerCards[index].gameObject.SetActive(false);
			ResultItemCards[index].gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Runs after the last card has landed, plus 0.3 s; with 10 cards that is 1.0 s + 0.3 s. It
	/// arranges the follow-up buttons by scene, may start the next shop tutorial scene, plays grade
	/// effects and chat broadcasts for cards of grade 5 and up, and finally applies
	/// bHideNextOpenButton.
	/// </summary>
	IEnumerator ShowResultCard(float delayTime)
	{
        // The emblem is hidden at once, before the wait.
        PackEmblem_Panel.gameObject.SetActive(false);

		yield return new WaitForSeconds(delayTime + 0.3f);
	
		//판매 버튼 활성화 로직 <<
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
		{
			//판매 버튼 On 로직
			obj_btnParent.SetActive(true);
			// In the shop, the button layout is left to Set_forShop.
			Set_forShop();
		}else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY)
		{
			//로비에서 열때는 오타쿠팩 버튼이 없어야 함	
			obj_btnParent.SetActive(true);
			obj_QuitButton.SetActive(true);
			obj_NextPackOpenButton.SetActive(false);
			obj_Next10PackOpenButton.SetActive(false);	
			// Only the quit button remains, shifted to x -240.
			obj_btnParent_Basic.transform.localPosition = new Vector3(-240, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
		}else if (TeamManagingMain.Instance != null && TeamManagingMain.Instance.ItemMainScript != null)
		{
			// Other scenes need a live team-management item script; without one, no buttons are
			// arranged here.
			GameManager.PlayerCardPack findPack = GameManager.Instance.GetPlayerCardPack(ReOpenPackItemIndex);
			if (findPack != null)	//playercard pack
			{
				obj_btnParent.SetActive(true);
				
				// For pack 1 or 5 with a count of 1, the remaining count chooses the buttons. 10
				// or more shows both next buttons at x 44; 1 to 9 shows only the single next
				// button at x -50; 0 or below shows none at x -144. If the count is not 1, the
				// buttons keep their previous state.
				if (ReOpenPackItemIndex == 1 || ReOpenPackItemIndex == 5)	//오타쿠 수당 팩만
				{
					//오타쿠수당팩 하나인 경우
					if (findPack.count == 1)
					{
						int remainCount = TeamManagingMain.Instance.ItemMainScript.GetItemRemain();
						if (remainCount >= MaxCardNum)
						{
							obj_NextPackOpenButton.SetActive(true);
							obj_Next10PackOpenButton.SetActive(true);
							obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount4, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
						}else if (1 <= remainCount && remainCount < MaxCardNum){
							obj_NextPackOpenButton.SetActive(true);
							obj_Next10PackOpenButton.SetActive(false);
							obj_btnParent_Basic.transform.localPosition = new Vector3(fPostionBtnCount3, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
						}else{
							obj_NextPackOpenButton.SetActive(false);
							obj_Next10PackOpenButton.SetActive(false);	
							obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount2, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
						}
					}
				}else{
					// Other player packs show the single next button at x -50 while items remain,
					// and no next button at x -144 otherwise.
					if (TeamManagingMain.Instance.ItemMainScript.CheckItemRemain() == true)
					{
						obj_NextPackOpenButton.SetActive(true);
						obj_Next10PackOpenButton.SetActive(false);	
						obj_btnParent_Basic.transform.localPosition = new Vector3(fPostionBtnCount3, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
					}else{
						obj_NextPackOpenButton.SetActive(false);
						obj_Next10PackOpenButton.SetActive(false);
						obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount2, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
					}	
				}
			}else{
				// Non-player packs stay at x -144 either way; only the single next button depends
				// on whether items remain.
				if (TeamManagingMain.Instance.ItemMainScript.CheckItemRemain() == true)
				{
					//버튼 표시
					obj_NextPackOpenButton.SetActive(true);
					obj_Next10PackOpenButton.SetActive(false);
					obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount2, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
				}else{
					obj_NextPackOpenButton.SetActive(false);
					obj_Next10PackOpenButton.SetActive(false);
					obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount2, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
				}
			}
			
			// The player info panel is shown for every pack in this branch, whatever its type.
			ShowPlayerPackInfoPanel();
		}
		
		//카드팩 오픈 이후 튜토리얼 진입 조건을 충족한 경우만
		if(TutorialManager.Instance.GetProperty(Tutorial.Category.SHOP) == (int)Tutorial.Status.PROGRESS)
		{
			TutorialManager.Instance.StartScene(Tutorial.Category.SHOP, 3, 1);
		}
		
		// 공용 유니폼 획득 이펙트
		if(OpenCardType == 0){
			// 결과 카드가 선수 카드 인 경우
			for(int i = 0 ; i < ResultCardCounter ; ++i){
				// Grade is looked up by CardID, first as a player card and then as a manager card.
				// A card with no owned record keeps grade -1 and gets no effect.
				GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(CardID[i]);
				
				bool bShowEffect = false;
				
				int CardGrade = -1;
				if(info != null){
					CardGrade = info.tableOriginCardInfo.grade;
				}else{
					GameManager.ManagerInfo minfo = GameManager.Instance.GetMyManagerCardInfo(CardID[i]);
					if(minfo != null){
						CardGrade = minfo.tableOriginCardInfo.grade;
					}
				}
				if(CardGrade >= 5){
					CardPack_Open_Set_EF[i].SetActive(true);
					Animator A = CardPack_Open_Set_EF[i].GetComponent<Animator>();
					if( A != null){
						A.Play("CardPack_Open_Set_EF");
					}
					// Grade 7 and above broadcasts to all channels; grades 5 and 6 broadcast with
					// allChannel false.
					bool allChannel =  ((CardGrade >6) ? true : false );
					ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, CardCode[i], (int)ChattingManager.BroadcastCode.CARD_DRAW, allChannel);
				}else{
					CardPack_Open_Set_EF[i].SetActive(false);
					Animator A = CardPack_Open_Set_EF[i].GetComponent<Animator>();
					if( A != null){
						A.StopPlayback();
					}
				}
			}			
		}
		
		// 선수 카드 구매 하지 않음
		if(bHideNextOpenButton){
			// Applied last so it overrides any scene layout above, moving the row to x -144.
			obj_NextPackOpenButton.SetActive(false);
			obj_Next10PackOpenButton.SetActive(false);
			obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount2, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
		}
	}
	
	//카드 위치 처리 <<
	private void SetResultCardsPosition()
	{
		//위쪽 5개 카드는 정렬처리, 나머지는 아래쪽 가운데 정렬
		if (ResultCardCounter > 5)
		{
			//5장 작업 후 나머지..6~10번 카드 끝에 작업
			int exceedCardCount = ResultCardCounter - 5;
			// Places each filled slot of the pool chosen by OpenCardType and records the spot in
			// ResultCardsPosition for the drop tween. Cards sit 200 apart and fill outward from
			// the centre, alternating sides. Up to five cards form one row at y 0; more than five
			// form a top row of five at y 120 with the rest below. With 0 cards nothing is placed,
			// and with any other OpenCardType the positions keep their previous values.
			int plusCount = 0;
	    	// Top row: plusCount grows by 2 on odd i and j alternates -100 and 100, so x runs 0,
	    	// 200, -200, 400, -400.
	    	for (int i = 0; i < 5; i++)
			{
				if (i%2 == 1)
				{
					plusCount+=2;
		    	}	
				
				int	j=0;
		    	if (i%2 == 0)
				{
		    		j = -100;
		    	}else{
		    		j = 100;
		    	}
				
				if (OpenCardType == CARD_TYPE_PLAYER)
				{
					ResultPlayerCards[i].transform.localPosition = new Vector2(j * plusCount, 120);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 120);
				}
				else if (OpenCardType == CARD_TYPE_ITEM)
				{
					ResultItemCards[i].transform.localPosition = new Vector2(j * plusCount, 120);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 120);
				}
			}
			
			//나머지..
			if (exceedCardCount % 2 == 0)	// ex: 6, 8, 10 카드
			{
				// Even remainder, as with 7 or 9 cards: plusCount starts at -1, giving x 100,
				// -100, 300, -300, centred on 0 with no middle card, at y -120.
				plusCount = -1;
				for (int i = 0; i < exceedCardCount; i++)
				{
					if (i%2 == 0)
					{
						plusCount+=2;
					}
					
					int	j=0;
					if (i%2 == 1)
					{
						j = -100;
					}else{
						j = 100;
					}
					
					if (OpenCardType == CARD_TYPE_PLAYER)
					{
						ResultPlayerCards[i+5].transform.localPosition = new Vector2(j * plusCount, -120);
						ResultCardsPosition[i+5] = new Vector2(j * plusCount, -120);
					}
					else if (OpenCardType == CARD_TYPE_ITEM)
					{
						ResultItemCards[i+5].transform.localPosition = new Vector2(j * plusCount, -120);
						ResultCardsPosition[i+5] = new Vector2(j * plusCount, -120);
					}
				}
			}
			else
			{
				// Odd remainder, as with 6, 8 or 10 cards: same pattern as the top row, x 0, 200,
				// -200 and so on, at y -100 for player cards and y -120 for item cards.
				plusCount = 0;
				for (int i = 0; i < exceedCardCount; i++)
				{
					if (i%2 == 1)
					{
						plusCount+=2;
					}
					
					int	j=0;
					if (i%2 == 0)
					{
						j = -100;
					}else{
						j = 100;
					}
					
					if (OpenCardType == CARD_TYPE_PLAYER)
					{
						ResultPlayerCards[i+5].transform.localPosition = new Vector2(j * plusCount, -100);
						ResultCardsPosition[i+5] = new Vector2(j * plusCount, -100);
					}
					else if (OpenCardType == CARD_TYPE_ITEM)
					{
						ResultItemCards[i+5].transform.localPosition = new Vector2(j * plusCount, -120);
						ResultCardsPosition[i+5] = new Vector2(j * plusCount, -120);
					}
				}
			}
		}
    	else if (ResultCardCounter % 2 == 0)
		{
Debug.Log("1짝수 "+ResultCardCounter);
		
			// Even counts up to 4: 2 cards land at x 100 and -100, and 4 cards at 100, -100, 300,
			// -300, all at y 0. A count of 0 also lands here, and the loop does nothing.
			int							plusCount = -1;
	    	for (int i = 0; i < ResultCardCounter; i++)
			{
				if (i%2 == 0)
				{
					plusCount+=2;
		    	}	
				
				int	j=0;
		    	if (i%2 == 1)
				{
		    		j = -100;
		    	}else{
		    		j = 100;
		    	}

				if (OpenCardType == CARD_TYPE_PLAYER)
				{
					ResultPlayerCards[i].transform.localPosition = new Vector2(j * plusCount, 0);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 0);
				}
				else if (OpenCardType == CARD_TYPE_ITEM)
				{
					ResultItemCards[i].transform.localPosition = new Vector2(j * plusCount, 0);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 0);
				}
			}
	    }
    	else
		{
			// Odd counts up to 5: 1 card at x 0, 3 at 0, 200, -200, and 5 at 0, 200, -200, 400,
			// -400.
			int							plusCount = 0;
	    	for (int i = 0; i < ResultCardCounter; i++)
			{
				if (i%2 == 1)
				{
					plusCount+=2;
		    	}	
				
				int	j=0;
		    	if (i%2 == 0)
				{
		    		j = -100;
		    	}else{
		    		j = 100;
		    	}
				
				if (OpenCardType == CARD_TYPE_PLAYER)
				{
					ResultPlayerCards[i].transform.localPosition = new Vector2(j * plusCount, 0);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 0);
				}
				else if (OpenCardType == CARD_TYPE_ITEM)
				{
					ResultItemCards[i].transform.localPosition = new Vector2(j * plusCount, 0);
					ResultCardsPosition[i] = new Vector2(j * plusCount, 0);
				}
		    }
	    }
	}
		
	/// <summary>
	/// Closes the result screen. It ends a shop rebuy session if one is open and may start the
	/// combine tutorial. It then closes either at once or after the feed dialog, when a high-grade
	/// card's feed option is checked. Clear runs right after, without waiting for the dialog.
	/// </summary>
	public void SubmitButtonDown()
	{
		// While a tutorial runs, the button does nothing unless the tutorial accepts the step.
		if (TutorialManager.Instance.isRunning() == true && TutorialManager.Instance.Progress() == false)
		{
			return;
		}	
			
		for (int i = 0; i< MaxCardNum; i++) 
		{
			// Grade effects are turned off for all ten slots, not only the filled ones.
			CardPack_Open_Set_EF[i].SetActive(false);
		}
	
		if (forShop_Panel.activeSelf)
		{
			// The shop reference is dropped once the rebuy session ends; onClick_ReBuying does
			// nothing until it is set again.
			shop_Scene.ReBuyingEnd();
			forShop_Panel.gameObject.SetActive(false);
			shop_Scene = null;
		}
		
		//libght mode
		if (forPackOpen_Panel.activeSelf)
		{
			forPackOpen_Panel.SetActive(false);
		}
		
		//합성 튜토리얼 진입
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING && !TutorialManager.Instance.isRunning() && TutorialManager.Instance.isLaunchable(Tutorial.Category.COMBINE))
		{
			// Tutorial receivers are cleared before the combine tutorial's callbacks are attached.
			TutorialManager.Instance.ClearReceiver();
			TutorialManager.Instance.afterEnterCut = new TutorialManager.CutEvent(TeamManagingMain.Instance.OnEnterCombineTutorialCut);
			TutorialManager.Instance.onEndScene = new TutorialManager.SceneEvent(TeamManagingMain.Instance.OnEndCombineTutorialScene);
			TutorialManager.Instance.StartScene(Tutorial.Category.COMBINE, 1, 0);
		}
		
		bReOpenPlayerCardPackDownOnly = false;
		
		Spr_HudBack1.gameObject.SetActive(false);
		Spr_HudBack2.gameObject.SetActive(false);
		forPackOpen_Panel.gameObject.SetActive(false);
		UniformPackOpenInfo_Panel.gameObject.SetActive(false);
		
		if(facebookFeedbackUI.activeSelf && check_facebook.isChecked)
		{
			// The player feed wins when both feeds are set. With neither set, grade 0, an empty
			// name and index 0 are formatted.
			int grade = 0;
			string name = string.Empty;
			int index = 0;
			if(playCardFeed != null)
			{
				grade = playCardFeed.grade +1;
				name = playCardFeed.targetName;
				index = playCardFeed.index;
			}
			else if(managerCardFeed != null)
			{
				grade = managerCardFeed.grade +1;
				name = managerCardFeed.name;
				index = managerCardFeed.index;
			}
			
			name = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3096), grade, name);						
			string caption = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3032));
			string content = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3110), index);
			
			
			// Close runs in the dialog callback whatever its succeed value is.
			KakaoManager.Instance.FacebookFeedDialog(name, caption, content, delegate(string text, bool succeed)
			{
				Close();
			});
		}
		else
		{
			Close();
		}
		// This runs before the dialog callback, but the feed text has already been built, so
		// nulling the feeds here does not change it.
		Clear();
	}

	public void Close()
	{
		// Deactivating the object also stops coroutines started on it, so closing in the middle of
		// a reveal halts the chain.
		this.gameObject.SetActive(false);
	}

	//For Shop
	public void SubmitButtonDown_forShop()
	{
		// Shop variant of closing: unlike SubmitButtonDown, it does not call ReBuyingEnd, start
		// tutorials or post a feed.
		Clear();
		forShop_Panel.gameObject.SetActive(false);
		shop_Scene = null;
		this.gameObject.SetActive(false);
	}
	
	//다음 10개 팩 오픈
	void Next10PackOpenButtonDown()
	{
		// Clears the panel first. Only packs 1 and 5 request ten more, flagged down-only so the
		// next SetResult drops the cards without the pack animation. Any other pack returns right
		// after the Clear, before the grade effects are turned off.
		Clear();		
		
		if (TeamManagingMain.Instance != null && TeamManagingMain.Instance.ItemMainScript != null)
		{
			switch(ReOpenPackItemIndex)
			{
			case 1:
			case 5:
				//Next에서 보여지는 DownOnly True처리.
				if (ReOpenPackItemIndex == 1 || ReOpenPackItemIndex == 5)
				{
					//플레이어 카드팩은 레어리티 이펙트까지만 보여줌	
					bReOpenPlayerCardPackDownOnly = true;
				}
				
				TeamManagingMain.Instance.ItemMainScript.Open10PlayerCardPackRequest();		//해외유저 - B
				break;
			default:
				return;
			}
		}
		
		for (int i = 0; i< MaxCardNum; i++) 
		{
			CardPack_Open_Set_EF[i].SetActive(false);
			Animator anim = CardPack_Open_Set_EF[i].GetComponent<Animator>();
            if (anim != null)
            {
                anim.StopPlayback();
            }            
		}
	}
	
	//다음 팩 오픈
	void NextPackOpenButtonDown()
	{
		// Clears the panel and asks the team-management item script to reopen a pack of the same
		// kind as ReOpenPackItemIndex. Player packs 1 to 8 are flagged down-only, and other types
		// are requested without the flag. A type matching none of the three branches requests
		// nothing. Grade effects are turned off in every case.
		Clear();		
		
		if (TeamManagingMain.Instance != null && TeamManagingMain.Instance.ItemMainScript != null)
		{
			GameManager.BasePackItem.ITEM_PACK_TYPE pack_type = GameManager.BasePackItem.GetItemTypeByItemCode(ReOpenPackItemIndex);
			
			if (pack_type == GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK)
			{
				// 선수 카드 팩인 경우
				if ( 1 <= ReOpenPackItemIndex && ReOpenPackItemIndex <= 8 ) {
					//플레이어 카드팩은 레어리티 이펙트까지만 보여줌	
					bReOpenPlayerCardPackDownOnly = true;
				}
				TeamManagingMain.Instance.ItemMainScript.ReOpenPlayerCardPackRequest();		//해외유저 - B
			}else if (pack_type == GameManager.BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK){
				// 유니폼 카드 팩인 경우
				TeamManagingMain.Instance.ItemMainScript.ReOpenUniformCardPackRequest();
			}else if (pack_type == GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK)
			{
				TeamManagingMain.Instance.ItemMainScript.ReOpenMagixBoxPackRequest();		//해외유저 - B
			}
		}
		
		//선수 카드팩 - 다음팩 오픈 변경사항처리
		for (int i = 0; i< MaxCardNum; i++) 
		{
			CardPack_Open_Set_EF[i].SetActive(false);
			Animator anim = CardPack_Open_Set_EF[i].GetComponent<Animator>();
            if (anim != null)
            {
                anim.StopPlayback();
            }     
		}
	}
	
	void DetailButtonDown()
	{
		// Toggles the choice and applies it to all ten pooled player cards, including hidden ones.
		CheckCardDetail = !bCheckCardDetail;
		foreach( CardBaseGlobal card in ResultPlayerCards)
		{
			card.ShowDetailIcon(bCheckCardDetail);
		}
	}
	
	/// <summary>
	/// Opens the detail popup for the clicked result card, matched by the slot name set in
	/// Initialize; clicks are ignored while the shop tutorial is in progress. Owned cards (CardID
	/// above 0) open by id, cards added by code open by CardCode, and a slot with neither closes
	/// the popup.
	/// </summary>
	private void PlayerCardClicked(GameObject obj)
	{
		//튜토리얼 - 튜토리얼 중 카드팩 교체 관련
		if(TutorialManager.Instance.GetProperty(Tutorial.Category.SHOP) == (int)Tutorial.Status.PROGRESS)
		{
			return;
		}
		
		for (int i =0; i < ResultCardCounter; i++)
		{
			if (obj.name == ResultPlayerCards[i].gameObject.name)
			{
				//PlayerCardInfo,ManagerCardInfo구분
				CardBaseGlobal tempCard = ResultPlayerCards[i].GetComponent<CardBaseGlobal>();
				if (tempCard != null)
				{
					if (!tempCard.IsManager)
					{
						//Player Card - uniform, additional Info etc.. (non-function type) 
						if (WideUseCardDetailPopup_Panel == null)
						{
							GameObject Prefab = (GameObject)Resource.Load("Prefabs/WideUseCardDetailPopup_Panel");
							Prefab = (GameObject)GameObject.Instantiate(Prefab);
							WideUseCardDetailPopup_Panel = Prefab.GetComponent<WideUseCardDetailPopup>();
							WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
							WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0, 0, -500f);
							WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
							WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
						}
						if (WideUseCardDetailPopup_Panel != null)
						{
							WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
							
							if (CardID[i] > 0)	//보유 플레이어 카드
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(CardID[i], true);
							}else if(CardCode[i] > 0)		//가차안의 카드 표시(CardID 0 이상한 플레이어 카드)
							{
								WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(CardCode[i], (int)WideUseCardDetailPopup.PLAYER_CARD_TYPE.PLAYER, (int)GameManager.Instance.myUniformDeckCode, 0);
							}else{
								WideUseCardDetailPopup_Panel.gameObject.SetActive(false);
							}
						}
					}
					else
					{
						//Manager Card
						if (WideUseCardDetailPopup_Panel == null)
						{
							GameObject Prefab = (GameObject)Resource.Load("Prefabs/WideUseCardDetailPopup_Panel");
							Prefab = (GameObject)GameObject.Instantiate(Prefab);
							WideUseCardDetailPopup_Panel = Prefab.GetComponent<WideUseCardDetailPopup>();
							WideUseCardDetailPopup_Panel.transform.parent = this.gameObject.transform;
							WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0, 0, -500f);
							WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
							WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
						}
						if (WideUseCardDetailPopup_Panel != null)
						{
							WideUseCardDetailPopup_Panel.gameObject.SetActive(true);	
							
							if (CardID[i] > 0)		//보유 매니져 카드
							{
								WideUseCardDetailPopup_Panel.OpenManagerCardDetailByID(CardID[i], true);
							}else if(CardCode[i] > 0){	//가차안의 카드 표시(CardID 0 이상한 매니져 카드)
								WideUseCardDetailPopup_Panel.OpenManagerCardDetail(CardCode[i], false);
							}else{
								WideUseCardDetailPopup_Panel.gameObject.SetActive(false);
							}
						}
					}
					// Stops at the first slot whose name matches.
					break;
				}
			}
		}
	}
	
	//레이아웃 세팅 <<
	//For PackOpen
	private void Set_forPackOpen()
	{
		// Chooses the info panel by pack index: 1 to 16 and 32 to 56 show the player-pack panel,
		// and 20001 shows the uniform panel. Any other index shows neither.
		switch(ReOpenPackItemIndex)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
		case 16:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 37:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
		case 43:
		case 44:
		case 45:
		case 46:
		case 47:
		case 48:
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
		case 54:
		case 55:
		case 56:
			ShowPlayerPackInfoPanel();
			break;
		//유니폼
		case 20001:
			ShowUniformPackInfoPanel();
			break;
		}
	}
	
	//플레이어 팩 - 정보 패널 보여줌
	private void ShowPlayerPackInfoPanel()
	{
		//구분에 따른 panel on/off 처리
		UniformPackOpenInfo_Panel.gameObject.SetActive(false);		//유니폼
		// Needs TeamManagingMain and its item script, since the remaining pack count comes from
		// there.
		forPackOpen_Panel.gameObject.SetActive(true);	//플레이어
		
		GameManager	gMgr = GameManager.Instance;

		// Shows owned players plus managers minus 12, over the slot limit. For example, 30 players
		// and 2 managers with a limit of 50 show (20/50).
		label_PlayerCount2.text	=  string.Format("({0}/{1})", (gMgr.myAllPlayerCardMap.Count + gMgr.myAllManagerCardMap.Count - 12), gMgr.myLimitPlayerSlot.v);
		label_PackCount.text	=  string.Format("{0}", TeamManagingMain.Instance.ItemMainScript.GetItemRemain());	//packCount 는 1 과 10의 차이가 있어 main 에서 가져옴			
		
		Spr_HudBack1.gameObject.SetActive(true);	
		Spr_HudBack2.gameObject.SetActive(true);	
		PlayerPackOpenNotice_Label.gameObject.SetActive(true);	
	}
	
	//유니폼 팩 - 정보 패널 보여줌	Uniform
	private void ShowUniformPackInfoPanel()
	{
		//구분에 따른 panel on/off 처리
		forPackOpen_Panel.gameObject.SetActive(false);	//플레이어
		// Outside team management, this only hides the player panel.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			//유니폼팩이면서 , 팀관리에서 보유제한 슬롯 늘리기 이용중오픈 했을 때
			UniformPackOpenInfo_Panel.gameObject.SetActive(true);		//유니폼
			// Copies the item script's own count label text rather than computing the count.
			UniformPackOpenInfoRemainSlotCount_Label.text = TeamManagingMain.Instance.ItemMainScript.ItemCount_Label.text;
            UniformPackOpenInfoRemainPackCount_Label.text = string.Format("{0}", TeamManagingMain.Instance.ItemMainScript.GetItemRemain());

			Spr_HudBack1.gameObject.SetActive(true);	
			Spr_HudBack2.gameObject.SetActive(true);	
		}
	}

	/// <summary>
	/// Sets the lock icon on each filled player-card slot from the current scene's lock list, keyed
	/// by CardID. In any scene other than team management or shop it returns at the first slot and
	/// changes nothing. With no filled slots it does nothing at all.
	/// </summary>
	public void UpdateLockState()
	{
		for (int i =0; i < ResultCardCounter; i++)
		{
			bool	isLock = false;
			if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
			{
				isLock = TeamManagingMain.Instance.IsCardLock(CardID[i]);
			}else if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP){
				isLock = GameManager.Instance.shopScene.IsCardLock(CardID[i]);
			}else{
				return;
			}
			
			ResultPlayerCards[i].ShowLock(isLock);
		}
	}
	
	//레이아웃 세팅 <<
	//For Shop
	public void Set_forShop()
	{
		// Shop layout for the reveal: shows the shop panel and the slot count, hides the next-open
		// buttons, and picks the pay-type widgets from the shop entry selected for buying.
		forShop_Panel.gameObject.SetActive(true);		//이펙트 확인
		
		Spr_HudBack1.gameObject.SetActive(true);	//디테일 보기
		Spr_HudBack2.gameObject.SetActive(false);	//튜토리얼 카드 처리로 off
		PlayerPackOpenNotice_Label.gameObject.SetActive(true);	
		
		GameManager	gMgr = GameManager.Instance;

		label_PlayerCount.text	=  string.Format("({0}/{1})", (gMgr.myAllPlayerCardMap.Count + gMgr.myAllManagerCardMap.Count - 12), gMgr.myLimitPlayerSlot.v);
		
		discountObj.SetActive(false);
		label_Howmuch.gameObject.SetActive(false);
		forShop_ChaguBall.SetActive(false);
		forShop_Gold.SetActive(false);
		
		GameManager.Shop shopInfo = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
		
		//버튼 배치
		obj_btnParent.SetActive(true);			
		obj_QuitButton.SetActive(true);			
		obj_NextPackOpenButton.SetActive(false);	
		obj_Next10PackOpenButton.SetActive(false);	
		
		// Ball payment shows the repurchase price and the discount marker, with the row at x 37.
		// Gold payment shows the gold widget with the row at x -144. Other pay types leave the row
		// where it was.
		if (shopInfo.payType == GameManager.Shop.PAY_TYPE.CHAGUBALL)
		{
			forShop_ChaguBall.SetActive(true);
			//Howmuch_Label에 착불 금액 표현
			label_Howmuch.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1703), shopInfo.repurchasePrice);
			label_Howmuch.gameObject.SetActive(true);
			discountObj.SetActive(true);
			obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount1_ball, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);
		}else if (shopInfo.payType == GameManager.Shop.PAY_TYPE.GOLD){
			forShop_Gold.SetActive(true);
			obj_btnParent_Basic.transform.localPosition = new Vector3(fPositionBtnCount1_gold, obj_btnParent_Basic.transform.localPosition.y, obj_btnParent_Basic.transform.localPosition.z);	
		}
	}
	
	//For Shop clear
	public void Clear_forShop()
	{
		// Hides what Set_forShop showed, apart from the buttons.
		forShop_Panel.gameObject.SetActive(false);		
		
		Spr_HudBack1.gameObject.SetActive(false);	
		Spr_HudBack2.gameObject.SetActive(false);	
		PlayerPackOpenNotice_Label.gameObject.SetActive(false);
	}
	
	//--- Rebuying >> 
	//For Shop
	public void onClick_ReBuying()
	{
		// Starts a repeat purchase through the shop scene and clears the panel for the next
		// result. A gold purchase flags the next SetResult as down-only. Without a shop scene
		// reference, only the grade effects are turned off.
		Debug.Log( "재구매 - 패킷 전송 & Receive" );
		
		for (int i = 0; i< MaxCardNum; i++) 
		{
			CardPack_Open_Set_EF[i].SetActive(false);
		}
		
		if(shop_Scene != null)
		{
			//DiscountPack사용시 : 재구매시 "Gamemanager.Shop의 index값(index값의 10000) * 2을 arrChagu에 넣어주어야 한다." 그게아니면 재구매시 구매 카드팩 Type으로 잘못된다.
			//결제 페이지로 전환
			shop_Scene.BuyingItem(2);		//JSONRebuying 할 시 shopMananger의 재구매 listbox를 재호출 시킴.

			obj_btnParent.SetActive(false);
			Clear();
			Clear_forShop();
			
		    GameManager.Shop shopInfo = GameManager.Instance.GetShopTable(GameManager.Instance.nShopSelected_RealBuyingItemIndex);
		
			// Looked up after the Clear calls, from the same shop entry that Set_forShop used.
			if (shopInfo.payType == GameManager.Shop.PAY_TYPE.GOLD)
			{
				bReOpenPlayerCardPackDownOnly = true;
			}
		}
	}
	//--- Rebuying <<
	
	//For Shop
	public void onClick_GoTeamManagement()
	{
		// Drops any pending down-only request. In the shop it first leaves through the shop's exit
		// process, then switches the scene state and loads the team management level.
		bReOpenPlayerCardPackDownOnly = false;
		
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
		{
			GameManager.Instance.shopScene.ExitShopProcess(ShopScene.ShopExitType.TEAMMANAGING);	//선수 상자 여러개 오픈 중 팀관리 바로 이동
		}
		
		GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
		SceneManager.Instance.LoadLevel( "TeamManaging" );
		Debug.Log("팀관리로 이동");
	}
}
