/*
 * Runs the team-creation card pack. The first tap on the pack draws a random manager, which sets
 * the formation and a random squad from the GameManager tables. A timed chain of coroutines then
 * opens the pack and drops 17 card sprites into their slots: 11 starters, the manager, the uniform
 * and 4 extras. The manager draw feeds GetPlayerCards, which loads CreateTeamData and calls
 * GetRandomPickOutPlayer to fill myPlayerCards; SetPlayerCardFormation then fills FormationOrder,
 * and SetPlayerCardToEachPosition matches the two slot by slot and renders them. The Empty_Count
 * fields are shared by the pick-out helpers to cap draws per position, and the reroll button
 * repeats the whole pipeline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Card slots share one index from 0 to 16: 0–10 are the starters in AssignedCard, 11 is the
/// manager card, 12 is the uniform card and 13–16 are ExtraCard[0..3]. CardInCardPack_Sprite,
/// CardpackSetupAnimations, SetViewCardActive and ShowCardPositioningEffect all follow this
/// numbering.
/// </summary>
public class SelectCoachAndPlayer : MonoBehaviour
{
    private const float PlayerChangeButtonPressDelayTime = 1.0f;	// 선수 교체하기 부스트값이 통과되지 않아 딜레이 처리를 넣는다.
    public UIPanel PackCardPackPanel;					// 패킹된 카드 패널
    public UIPanel UnPackCardPackPanel;					// 언패킹된 카드 패널
    public UIPanel ViewAllCardPanel;					// 모든 카드가 보이는 패널
    public UIPanel PlayerCardsPanel;					// 플레이어 카드들이 포함된 패널   

    public GameManager.ManagerCardTable ManagerData;
    /// <summary>
    /// Starter cards, filled in FormationOrder slot order; PlayerCardClicked and
    /// SetPlayerCardToEachPosition index 0–10 directly, so at least eleven entries are needed.
    /// </summary>
    public GameObject[] AssignedCard;
    /// <summary>
    /// Bench cards for the squad members left over after the starters are placed; the code
    /// addresses entries 0–3.
    /// </summary>
    public GameObject[] ExtraCard;

    public GameObject ManagerCard;
    public GameObject UniformCard;

    /// <summary>
    /// Slot holders moved into formation layout by SetPlayerCardFormation through each formation
    /// row's playerIndex; a starter's landing effect is parented to the holder with the same card
    /// index.
    /// </summary>
    public UIPanel[] AssignedCardPanel;

    public TeamCreateMain teamCreateMainComp = null;

    [HideInInspector]
    public int[] myPlayerCards;
    [HideInInspector]
    public int[] myPlayerCardIndexPositionOrder;
    [HideInInspector]
    public int[] ExtraPlayerCardIndex;
    [HideInInspector]
    public int ManagerCardIndex;
    [HideInInspector]
    public int FormationIndex;
    public UILabel TeamName_Label = null;
    public UISprite BackSpotLight_Sprite;				// .뒤쪽의 스포트라이트

    public UIPanel CardPackagePanel;					// 카드 패키지 판넬
    public UISprite UnPackCardPackCap_Sprite;				// 카드 패키지의 Cap

    public UIPanel FieldPanel;							// 플레이어 카드들이 배치된 필드판넬
    public GameObject mainPlayerCardParent;



    /// <summary>
    /// Team-creation row for the manager's formation. It supplies the per-position counts and the
    /// formation code, so GetPlayerCards must set it before the pick-out, layout or deal code reads
    /// it.
    /// </summary>
    GameManager.CreateTeamTable CreateTeamData;

    public GameObject cardpackOpenEffectParentObj = null;
    Animation CardPack_Open_EF = null;
    GameObject FingerAnimation = null;
    GameObject CardPack_particlesystem = null;


    /// <summary>
    /// Pack sprites that fly from the opened pack to the slots, one per shared card index; the deal
    /// code addresses all 17.
    /// </summary>
    public UISprite[] CardInCardPack_Sprite;

    /// <summary>
    /// Places left per position in the current draw. GetRandomPickOutPlayer resets them from
    /// CreateTeamData, UpdateEmptyPositionCount lowers them and IsEmptyPosition tests them.
    /// </summary>
    int CF_Empty_Count = 0;
    int WF_Empty_Count = 0;
    int CM_Empty_Count = 0;
    int WM_Empty_Count = 0;
    int CB_Empty_Count = 0;
    int WB_Empty_Count = 0;
    int GK_Empty_Count = 0;

    public UISprite emblemSprite;
    public UISprite formationSprite;

    public UILabel formationLabel;
    public UILabel teamPowerLabel;

    public RepresentPlayerObject representPlayerComp = null;

    bool bShowPickoutCardLog = false;
    
    public UISprite UniformHome_Sprite;
    public UISprite UniformAwaySprite;
    public UISprite UniformKeeper_Sprite;

    /// <summary>
    /// Position strings of the formation's slots in formationMap order; SetPlayerCardFormation
    /// builds it and SetPlayerCardToEachPosition matches cards against it.
    /// </summary>
    ArrayList FormationOrder;

    /// <summary>
    /// Set by the first pack tap so that the open sequence and the first draw happen once.
    /// </summary>
    bool bCardPackOpened = false;

    float PlayerChangeButtonLastPressTime = 0.0f;    

    /// <summary>
    /// Timer and switch for automatic redraws in Update about every 0.1 s; the consistency checks
    /// in SetPlayerCardToEachPosition and GetRandomPickOutPlayer clear the switch when they log a
    /// problem.
    /// </summary>
    float AutoRePickupElapsedTime = 0f;
    bool AutoRePickup = false;

    /// <summary>
    /// Detail popup, instantiated on first use by OpenCardDetailPopup and reused after that.
    /// </summary>
    WideUseCardDetailPopup WideUseCardDetailPopup_Panel = null;

    /// <summary>
    /// Prefab for a slot's landing effect. ShowCardPositioningEffect makes one copy per card and
    /// keeps its Animation in CardpackSetupAnimations under the card's shared index, so the reroll
    /// button can replay it.
    /// </summary>
    GameObject CardpackSetupEffect = null;
    Animation[] CardpackSetupAnimations = null;

    public GameObject joystickAni;

    [HideInInspector]
    public bool bBlocked = false;
    public Tips tips = null;

    /// <summary>
    /// Builds the effect objects once. The open effect starts hidden under its parent until
    /// PlayEffect shows it, while the particle loop and the finger hint stay visible until
    /// CardPackClicked hides them. The setup effect is only loaded here, because one copy per card
    /// is made later.
    /// </summary>
    void Awake()
    {
        GameObject EffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/CardPack_Open_EF") as GameObject;
        EffectObj = Instantiate(EffectObj) as GameObject;
        EffectObj.transform.parent = cardpackOpenEffectParentObj.transform;
        EffectObj.transform.localPosition = new Vector3(0f, 72f, -50f);
        EffectObj.transform.localScale = Vector3.one;
        EffectObj.transform.localRotation = Quaternion.identity;
        EffectObj.SetActive(false);

        CardPack_Open_EF = EffectObj.animation;


        CardPack_particlesystem = Resource.Load<GameObject>("Graphic/Effect/Prefab/CardPack_particlesystem") as GameObject;
        CardPack_particlesystem = Instantiate(CardPack_particlesystem) as GameObject;
        CardPack_particlesystem.transform.parent = transform;
        CardPack_particlesystem.transform.localPosition = Vector3.zero;
        CardPack_particlesystem.transform.localScale = Vector3.one;
        CardPack_particlesystem.transform.localRotation = Quaternion.identity;
        CardPack_particlesystem.SetActive(true);

        CardpackSetupEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/CardPack_Setup_EF") as GameObject;
        // One entry per shared card index; an entry stays null until that card's landing effect
        // has been spawned.
        CardpackSetupAnimations = new Animation[17];

        FingerAnimation = Resource.Load<GameObject>("Graphic/Effect/Prefab/Finger_Ani") as GameObject;
        FingerAnimation = Instantiate(FingerAnimation) as GameObject;
        FingerAnimation.transform.parent = transform;
        FingerAnimation.transform.localPosition = new Vector3(50f, -100f, -30f);
        // Tilted 30° about z; the negative x scale mirrors the finger hint.
        FingerAnimation.transform.localRotation = Quaternion.AngleAxis(30f, Vector3.forward);
        FingerAnimation.transform.localScale = new Vector3(-0.66f, 0.66f, 1f);

        bBlocked = false;
    }

    /// <summary>
    /// Does nothing unless AutoRePickup is set; then it redraws the manager, the squad and the slot
    /// assignment once the accumulated frame time passes 0.1 s, and restarts the timer.
    /// </summary>
    void Update()
    {
        if (AutoRePickup)
        {
            AutoRePickupElapsedTime += Time.deltaTime;
            if (AutoRePickupElapsedTime > 0.1f)
            {
                // GetRandomManagerCard already draws a squad; the next call replaces that squad
                // before the slots are filled.
                GetRandomManagerCard();
                GetRandomPickOutPlayer();
                SetPlayerCardToEachPosition();
                AutoRePickupElapsedTime = 0f;
            }
        }
    }

    /// <summary>
    /// Writes to the Unity console only when bShowPickoutCardLog is true; callers still build their
    /// log strings either way.
    /// </summary>
    void Log(string log)
    {
        if (bShowPickoutCardLog)
        {
            Debug.Log(log);
        }
    }


    void ClickTips()
    {
        tips.OpenFixingTips(3);
    }

    /// <summary>
    /// Finds the clicked card by comparing GameObject names: starters first, then the extras, then
    /// the manager. The first name match that has a CardBaseGlobal wins, so a duplicate name
    /// resolves to the earlier group. The uniform card is not compared, so clicking it opens
    /// nothing.
    /// </summary>
    void PlayerCardClicked(GameObject obj)
    {
        if (bBlocked)
            return;
        for (int i = 0; i < 11; i++)
        {
            if (AssignedCard[i].name == obj.name)
            {
                CardBaseGlobal cardComp = AssignedCard[i].GetComponent<CardBaseGlobal>();
                if (cardComp != null)
                {
                    // Player cards are shown in the current shared default uniform.
                    OpenCardDetailPopup(cardComp.MyCode, GameManager.Instance.myDefaultUniformDeckCode.v, false);
                    return;
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            if (ExtraCard[i].name == obj.name)
            {
                CardBaseGlobal cardComp = ExtraCard[i].GetComponent<CardBaseGlobal>();
                if (cardComp != null)
                {
                    OpenCardDetailPopup(cardComp.MyCode, GameManager.Instance.myDefaultUniformDeckCode.v, false);
                    return;
                }
            }
        }  
        if (ManagerCard.name == obj.name)
        {
            CardBaseGlobal cardComp = ManagerCard.GetComponent<CardBaseGlobal>();
            if (cardComp != null)
            {
                // The manager view takes no uniform, so 0 is passed and the manager flag selects
                // OpenManagerCardDetail.
                OpenCardDetailPopup(cardComp.MyCode, 0 , true);
                return;
            }
        }      
    }

    /// <summary>
    /// Instantiates the popup prefab on the first call, parents it to this object at z −700 and
    /// keeps it for later calls. Each call reactivates it and opens either the player view or the
    /// manager view.
    /// </summary>
    void OpenCardDetailPopup(int cardCode, int uniformIndex, bool manager)
    {
        if (WideUseCardDetailPopup_Panel == null)
        {
            GameObject popup = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel") as GameObject;
            popup = Instantiate(popup) as GameObject;
            WideUseCardDetailPopup_Panel = popup.GetComponent<WideUseCardDetailPopup>();
            WideUseCardDetailPopup_Panel.transform.parent = gameObject.transform;
            WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0f, 0f, -700f);
            WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
            WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
        }
        WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
        if (!manager)
        {
            WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(cardCode, 0, uniformIndex, 0);
        }
        else
        {
            WideUseCardDetailPopup_Panel.OpenManagerCardDetail(cardCode, false);
        }

    }  

    /// <summary>
    /// The particle loop is hidden on every tap. Only the first tap draws the manager, which
    /// cascades into the squad draw and the formation layout, and starts the open sequence; later
    /// taps do nothing else.
    /// </summary>
    public void CardPackClicked()
    {
        CardPack_particlesystem.SetActive(false);

		if (bCardPackOpened == false)                                               // 첫 카드 열기일 경우에만
		{
			GetRandomManagerCard();                                                 // 감독 카드를 가져온다.
			// Delay 0 starts the chain PlayEffect, then PlayTween after 1.25 s, then
			// PlayCardDownTween after 2.2 s. Each step is started by name with a single argument.
			StartCoroutine("PlayEffect", 0);
			bCardPackOpened = true;
			FingerAnimation.SetActive(false);

			SoundManager.Instance.PlaySound(1002, 0f, 1f, false, 0f, null);
		}
    }

    /// <summary>
    /// Shows or hides every real card, including the manager and uniform cards.
    /// </summary>
    void SetViewAllCardActive(bool bActive)
    {
        for (int i = 0; i < AssignedCard.Length; i++)
        {
            AssignedCard[i].SetActive(bActive);    
        }
        ManagerCard.SetActive(bActive);
        UniformCard.SetActive(bActive);
        for (int i = 0; i < ExtraCard.Length; i++)
        {
            ExtraCard[i].SetActive(bActive);
        }
    }

    /// <summary>
    /// Maps a shared card index to its real card: 0–10 a starter, 11 the manager, 12 the uniform
    /// and 13–16 ExtraCard[index − 13]; other values are ignored. For example, 15 toggles
    /// ExtraCard[2].
    /// </summary>
    void SetViewCardActive(int cardIndex, bool bActive)
    {
        if (0 <= cardIndex && cardIndex < 11)
        {
            AssignedCard[cardIndex].SetActive(bActive);
        }
        else if (cardIndex == 11)
        {
            ManagerCard.gameObject.SetActive(bActive);
        }
        else if (cardIndex == 12)
        {
            UniformCard.gameObject.SetActive(bActive);
        }
        else if (13 <= cardIndex && cardIndex < 17)
        {
            ExtraCard[cardIndex - 13].gameObject.SetActive(bActive);
        }
    }

	/// <summary>
	/// After the delay it sets the emblem sprite from the selected emblem, plays the open effect,
	/// shows every pack sprite and schedules PlayTween 1.25 s later.
	/// </summary>
	IEnumerator PlayEffect(float delayTime)                                  // 카드패키지 열기
	{
		yield return new WaitForSeconds(delayTime);                                             // Effect을 View하기 전에 약간의 딜레이를 준다.
		SoundManager.Instance.PlaySound(1003, 0f, 1f, false, 0f, null);
		GameManager.Emblem getEmblem = GameManager.Instance.GetEmblemTable(teamCreateMainComp.selectEmblemIndex);
		if (getEmblem != null)
		{
			// The sprite name is the prefix plus the emblem's sprite number; for example,
			// sprite_number 12 gives emblem_12.
			emblemSprite.spriteName = "emblem_" + getEmblem.sprite_number.ToString();
		}

		CardPack_Open_EF.gameObject.SetActive(true);                                            // Effect을 활성화한 다음
		CardPack_Open_EF.Play();                                                                // Effect을 보여준다.


		// 카드를 보여준다.
		for (int i = 0; i < CardInCardPack_Sprite.Length; i++)                                  // 카드들을 보여준다.
		{
			CardInCardPack_Sprite[i].gameObject.SetActive(true);
		}
		StartCoroutine("PlayTween", 1.25f);
	}

	/// <summary>
	/// Swaps the closed pack panel for the opened one, then schedules the deal 2.2 s later.
	/// </summary>
	IEnumerator PlayTween(float delayTime)                                   // Tween작업진행
	{
		yield return new WaitForSeconds(delayTime);					// Tween작업을 위한 딜레이 타임

		PackCardPackPanel.gameObject.SetActive(false);				// 카드 팩 오픈전 패널을 비활성화한다.
		UnPackCardPackPanel.gameObject.SetActive(true);				// 카드 팩 오픈후 패널을 활성화한다.        

		StartCoroutine("PlayCardDownTween", 2.2f);				// 카드들이 내려온다.
	}

	/// <summary>
	/// Hides the pack and shows the card panel with every real card hidden. It then drops each of
	/// the 17 pack sprites from 1000 units above its slot onto it, one every 0.1 s, and starts a
	/// ShowCardPositioningEffect per card to swap the sprite for the real card.
	/// SetPlayerCardToEachPosition runs at the end, so the real cards already hold the drawn squad
	/// when they appear.
	/// </summary>
	IEnumerator PlayCardDownTween(float delayTime)                           // 카드 내려오는 작업
	{
		yield return new WaitForSeconds(delayTime);								// 카드 내려오는 딜레이 타임

		teamCreateMainComp.ShowCoachAndPlayerPanel();

		UnPackCardPackCap_Sprite.gameObject.SetActive(false);

		CardPack_Open_EF.gameObject.SetActive(false);
		CardPackagePanel.gameObject.SetActive(false);				// 카드셋업으로 플레이어 카드들을 분배하기 전에 process panel은 끈다.
		ViewAllCardPanel.gameObject.SetActive(true);				// 모든 카드가 보이는 판넬을 활성화

		// Real cards start hidden; ShowCardPositioningEffect reveals each one after its sprite has
		// landed.
		SetViewAllCardActive(false);

		// Reparents each sprite into the same space as its target so that target local positions
		// can be reused. Starters go under mainPlayerCardParent and the others under their real
		// card's parent, and the deal size is set to 114×155.
		for (int i = 0; i < 17; i++)
		{
			if (CardInCardPack_Sprite[i] != null)
			{
				CardInCardPack_Sprite[i].transform.localScale = new Vector3(114f, 155f, 1f);
				if (i < 11)
				{
					CardInCardPack_Sprite[i].transform.parent = mainPlayerCardParent.transform;
				}
				else if (i < 12)
				{
					CardInCardPack_Sprite[i].transform.parent = ManagerCard.transform.parent;
				}
				else if (i < 13)
				{
					CardInCardPack_Sprite[i].transform.parent = UniformCard.transform.parent;
				}
				else
				{
					CardInCardPack_Sprite[i].transform.parent = ExtraCard[i - 13].transform.parent;
				}
			}
		}


		// 11명에 대한 포지션을 찾아 카드들이 있는 위치만 바꾸며 위치를 찾는다.
		int Formation = CreateTeamData.formation;
		int counter = 0;
		Vector3[] PlayerCardEndPosition = new Vector3[11];		// Player Card 11개의 위치

		// Start and end points for the starters come from the formationMap rows of this formation,
		// in map order. Each point is offset by (−193, 25), and the start is 1000 higher. For
		// example, a row at card_x 100 and card_y 50 starts at (−93, 1075) and ends at (−93, 75).
		foreach (KeyValuePair<int, object> entry in GameManager.Instance.formationMap)
		{
			GameManager.Formation getObjectTable = entry.Value as GameManager.Formation;
			// Tested before the match, so no more than 11 rows are used even if the map holds more
			// for this formation.
			if (counter > 10) break;

			if (getObjectTable.formation == Formation)
			{
				// 카드 컨베이어 벨트 위를 움직여서 각 위치로 정렬함
				CardInCardPack_Sprite[counter].transform.localPosition = new Vector3((float)getObjectTable.card_x, (float)(getObjectTable.card_y + 1000), -0.1f) + new Vector3(-193f, 25f, 0);
				PlayerCardEndPosition[counter] = new Vector3((float)getObjectTable.card_x, (float)getObjectTable.card_y, -0.1f) + new Vector3(-193f, 25f, 0);
				counter++;
			}
		}

		Vector3[] ExtraEndPosition = new Vector3[4];                                        // extra card 4개
		// The manager, uniform and extra sprites end on their real card's current local position
		// and start 1000 units above it.
		Vector3 ManagerCardEndPosition = ManagerCard.transform.localPosition;
		Vector3 UniformCardEndPosition = UniformCard.transform.localPosition;
		ExtraEndPosition[0] = ExtraCard[0].transform.localPosition;
		ExtraEndPosition[1] = ExtraCard[1].transform.localPosition;
		ExtraEndPosition[2] = ExtraCard[2].transform.localPosition;
		ExtraEndPosition[3] = ExtraCard[3].transform.localPosition;
		CardInCardPack_Sprite[11].transform.localPosition = new Vector3(ManagerCardEndPosition.x, (ManagerCardEndPosition.y + 1000), 0f);
		CardInCardPack_Sprite[12].transform.localPosition = new Vector3(UniformCardEndPosition.x , (UniformCardEndPosition.y + 1000),  0f);
		CardInCardPack_Sprite[13].transform.localPosition = new Vector3(ExtraEndPosition[0].x, (ExtraEndPosition[0].y + 1000), 0f);
		CardInCardPack_Sprite[14].transform.localPosition = new Vector3(ExtraEndPosition[1].x, (ExtraEndPosition[1].y + 1000), 0f);
		CardInCardPack_Sprite[15].transform.localPosition = new Vector3(ExtraEndPosition[2].x, (ExtraEndPosition[2].y + 1000), 0f);
		CardInCardPack_Sprite[16].transform.localPosition = new Vector3(ExtraEndPosition[3].x, (ExtraEndPosition[3].y + 1000), 0f);

		// Player card 11개, Manager Card 1개, UniformCard 1개, extracard 4개가 있음
		float movetime = 0.2f;
		float delaytime = 0.1f;
		// Each tween is delayed by the running AddDealyTime, which then grows by 0.1 s, so the
		// cards fall in index order. StartCoroutine runs ShowCardPositioningEffect up to its first
		// yield at once, so it reads the delay after the increment. On a first deal, card 0 tweens
		// from 0 to 0.2 s, sounds at 0.1 s and swaps at 0.6 s; card 16 tweens from 1.6 s and swaps
		// at 2.2 s.
		for (int i = 0; i < 11; i++)
		{
			iTween.MoveTo(CardInCardPack_Sprite[i].gameObject,
						iTween.Hash("position", PlayerCardEndPosition[i],
									"time", movetime,
									"delay", AddDealyTime,
									"easetype", "easeInQuad",
									"islocal", true));		// 옮겨야 할 Actor 객체의 포지션
			AddDealyTime += delaytime;

			StartCoroutine("ShowCardPositioningEffect", i);
		}
		// Same pattern for the manager sprite, index 11.
		iTween.MoveTo(CardInCardPack_Sprite[11].gameObject,
				   iTween.Hash("position", ManagerCardEndPosition,
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 11);



		// Uniform sprite, index 12.
		iTween.MoveTo(CardInCardPack_Sprite[12].gameObject,
				   iTween.Hash("position", UniformCardEndPosition,
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 12);




		// Extra sprites 13–16 go to ExtraCard[0..3].
		iTween.MoveTo(CardInCardPack_Sprite[13].gameObject,
				   iTween.Hash("position", ExtraEndPosition[0],
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 13);



		iTween.MoveTo(CardInCardPack_Sprite[14].gameObject,
				   iTween.Hash("position", ExtraEndPosition[1],
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 14);


		iTween.MoveTo(CardInCardPack_Sprite[15].gameObject,
				   iTween.Hash("position", ExtraEndPosition[2],
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 15);


		iTween.MoveTo(CardInCardPack_Sprite[16].gameObject,
				   iTween.Hash("position", ExtraEndPosition[3],
						   "time", movetime,
						   "delay", AddDealyTime,
						   "easetype", "easeInQuad",
						   "islocal", true));		// 옮겨야 할 Actor 객체의 포지션
		AddDealyTime += delaytime;

		StartCoroutine("ShowCardPositioningEffect", 16);

		// Fills the real cards with the drawn squad now, while they are still hidden.
		SetPlayerCardToEachPosition();
	}	

    /// <summary>
    /// Running delay shared by the deal tweens and ShowCardPositioningEffect. Nothing in this class
    /// resets it, so it starts at 0 only for the first deal, and CardPackClicked starts the deal
    /// once.
    /// </summary>
    float AddDealyTime = 0f;
	/// <summary>
	/// For one card index it waits the current AddDealyTime, plays the landing sound, waits 0.5 s
	/// more, hides the pack sprite, spawns a landing effect and shows the real card. A starter's
	/// effect sits at the origin of AssignedCardPanel[cardIndex]. Other effects take the real
	/// card's parent and local position, so they cover the card.
	/// </summary>
	IEnumerator ShowCardPositioningEffect(int cardIndex)
	{
		yield return new WaitForSeconds(AddDealyTime);

		SoundManager.Instance.PlaySound(1004, 0f, 1f, false, 0f, null);

		yield return new WaitForSeconds(0.5f);
		CardInCardPack_Sprite[cardIndex].gameObject.SetActive(false);
		GameObject OriginalPrefab = CardpackSetupEffect;
		if (OriginalPrefab != null)
		{
			GameObject EffectInstance = Instantiate(OriginalPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			if (EffectInstance != null)
			{
				Vector3 targetPosition = Vector3.zero;
				if (0 <= cardIndex && cardIndex < 11)
				{
					targetPosition = Vector3.zero;
					EffectInstance.transform.parent = AssignedCardPanel[cardIndex].transform;
				}
				else if (cardIndex == 11)
				{
					targetPosition = ManagerCard.transform.localPosition;
					EffectInstance.transform.parent = ManagerCard.transform.parent;
				}
				else if (cardIndex == 12)
				{
					targetPosition = UniformCard.transform.localPosition;
					EffectInstance.transform.parent = UniformCard.transform.parent;
				}
				else if (13 <= cardIndex && cardIndex < 17)
				{
					targetPosition = ExtraCard[cardIndex - 13].transform.localPosition;
					EffectInstance.transform.parent = ExtraCard[cardIndex - 13].transform.parent;
				}
				EffectInstance.transform.localScale = Vector3.one;

				EffectInstance.transform.localPosition = targetPosition;

				// Kept so that PlayerChangeButtonDown can rewind and replay this slot's effect.
				CardpackSetupAnimations[cardIndex] = EffectInstance.animation;
			}
		}
		SetViewCardActive(cardIndex, true);
	}	

    /// <summary>
    /// Returns to the closed-pack view.
    /// </summary>
    public void DeactiveteAllCardPanel()
    {
        ViewAllCardPanel.gameObject.SetActive(false);
        PackCardPackPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reroll: draws a new manager, formation and squad, refills the slots and replays every stored
    /// landing effect except index 12. The uniform is the one card the reroll leaves unchanged.
    /// </summary>
    public void PlayerChangeButtonDown()
    {
        joystickAni.animation.Play("SelectCoachAndPlayerPanel_Joystick");
        // GetRandomManagerCard also draws a squad and lays out the formation; the following call
        // draws the squad again, and that second draw is the one placed.
        GetRandomManagerCard();
        GetRandomPickOutPlayer();
        SetPlayerCardToEachPosition();

        for (int i = 0; i < CardpackSetupAnimations.Length; i++)
        {
            if (i == 12)
                continue;
            Animation anim = CardpackSetupAnimations[i];
            if (anim != null)
            {
                // Rewinding first makes an effect that is still playing restart from its
                // beginning.
                CardpackSetupAnimations[i].Rewind();
                CardpackSetupAnimations[i].Play();
            }
        }
        SoundManager.Instance.PlaySound(1005, 0f, 1f, false, 0f, null);
    }

    void SetTeamName()
    {
        TeamName_Label.text = GameManager.Instance.myTeamName;
    }

    /// <summary>
    /// Renders the manager card for a manager index; nothing happens if the card has no
    /// CardBaseGlobal.
    /// </summary>
    public void SetManagerCard(int index)
    {
        CardBaseGlobal cardComp = ManagerCard.GetComponent<CardBaseGlobal>();
        if (cardComp != null)
            cardComp.MakeManagerCard(index);
    }

    /// <summary>
    /// Turns a uniform selection index into a card code through SelectUniform and stores it in
    /// GameManager.myDefaultUniformDeckCode. Player cards, the detail popup and the team power in
    /// this class read that shared value, so it must be set before SetPlayerCardToEachPosition
    /// runs.
    /// </summary>
    public void SetUniformCard(int index)
    {
        ItemCardBase cardComp = UniformCard.GetComponent<ItemCardBase>();
        if (cardComp != null)
        {
            GameManager.Instance.myDefaultUniformDeckCode.v = SelectUniform.GetUniformCardCode(index);
            cardComp.MakeCard(GameManager.Instance.myDefaultUniformDeckCode.v);
            GameManager.ItemUniformCard itemUniformCard = GameManager.Instance.GetItemUniformCard(GameManager.Instance.myDefaultUniformDeckCode.v);
            if (itemUniformCard != null)
            {
                representPlayerComp.ChangeFace("2041", false);
                representPlayerComp.ChangeUniform(itemUniformCard, RepresentPlayerObject.UniformType.HOME_PLAYER);
                // Each uniform colour is a vector whose x, y and z become the red, green and blue
                // of a swatch sprite.
                UniformHome_Sprite.color = new Color(itemUniformCard.homeTop.x, itemUniformCard.homeTop.y, itemUniformCard.homeTop.z);
                UniformAwaySprite.color = new Color(itemUniformCard.awayTop.x, itemUniformCard.awayTop.y, itemUniformCard.awayTop.z);
                UniformKeeper_Sprite.color = new Color(itemUniformCard.homeKeeperTop.x, itemUniformCard.homeKeeperTop.y, itemUniformCard.homeKeeperTop.z);
            }
        }
    }
   
    /// <summary>
    /// Assigns the drawn squad to the formation slots and renders it. Slot i takes the first
    /// remaining card whose position equals FormationOrder[i], so earlier draws (the club cards
    /// come first) win slots and later ones fall to the bench. Paired slots may then trade cards,
    /// duplicates are logged, 11 starters and the leftovers are rendered, and the team power is
    /// updated. It needs FormationOrder and myPlayerCards from the draw.
    /// </summary>
    void SetPlayerCardToEachPosition()                              // 포지션에 따른 플레이어 카드를 지정
    {
        SetTeamName();
        // New arrays on each call, so a reroll keeps no slot from the previous assignment.
        myPlayerCardIndexPositionOrder = new int[11]; ;
        ExtraPlayerCardIndex = new int[4];

        ViewAllCardPanel.gameObject.SetActive(true);

        // Working copy of the squad, including any 0 entries of myPlayerCards that no draw
        // reached; matched cards are removed, and what is left becomes the bench.
        ArrayList remainedCardIndex = new ArrayList();
        for (int i = 0; i < myPlayerCards.Length; i++)
            remainedCardIndex.Add(myPlayerCards[i]);


        CardBaseGlobal cardComp = null;

        string log = string.Empty;
        for (int i = 0; i < remainedCardIndex.Count; i++)
        {
            int targetCardIndex = int.Parse(remainedCardIndex[i].ToString());
            GameManager.PlayerCard cardTable = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
            if (cardTable != null)
            {
                log += cardTable.position + ", ";
            }
        }
        Log(log);

        log = string.Empty;
        string[] playerNames = new string[11];
        // Greedy matching. For example, with FormationOrder [GK, CB, CB] and remaining cards [CB
        // #a, GK #b, CB #c], slot 0 takes #b, slot 1 takes #a and slot 2 takes #c. A slot with no
        // remaining match keeps code 0 and a null name.
        for (int i = 0; i < FormationOrder.Count; i++)
        {
            for (int ii = 0; ii < remainedCardIndex.Count; ii++)
            {
                int targetCardIndex = int.Parse(remainedCardIndex[ii].ToString());
                GameManager.PlayerCard cardTable = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
                string position = string.Empty;
                if (cardTable != null)
                {
                    position = cardTable.position;
                }
                if (FormationOrder[i].ToString().CompareTo(position) == 0)
                {
                    // Removing inside the loop is harmless here because the break follows at once.
                    remainedCardIndex.RemoveAt(ii);
                    myPlayerCardIndexPositionOrder[i] = targetCardIndex;

                    GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
                    if (playerTable != null) playerNames[i] = playerTable.targetName;

                    GameManager.PlayerCard playTable = GameManager.Instance.GetPlayerCardTable(myPlayerCardIndexPositionOrder[i]);
                    if (playTable != null) log += playTable.position + "," + myPlayerCardIndexPositionOrder[i] + "\r\n";

                    break;
                }
            }
        }
        Log(log);

        // swapTargetIndex[i] = j names slot j as the one slot that slot i may trade with in the
        // manager's formation; −1 means none. Formations not listed get no trades.
        int[] swapTargetIndex = new int[11];
        for (int i = 0; i < 11; i++)
            swapTargetIndex[i] = -1;
        if(ManagerData.formation_1 == 442)
        {
            swapTargetIndex[1] = 4;
            swapTargetIndex[2] = 3;
            swapTargetIndex[5] = 8;
            swapTargetIndex[6] = 7;
            swapTargetIndex[4] = 1;
        }
        else if (ManagerData.formation_1 == 433)
        {
            swapTargetIndex[1] = 4;
            swapTargetIndex[2] = 3;
            swapTargetIndex[5] = 7;
            swapTargetIndex[8] = 10;
        }
        else if (ManagerData.formation_1 == 361)
        {
            swapTargetIndex[1] = 3;
            swapTargetIndex[4] = 5;
            swapTargetIndex[6] = 7;
            swapTargetIndex[8] = 9;
        }
        else if (ManagerData.formation_1 == 4231)
        {
            swapTargetIndex[1] = 4;
            swapTargetIndex[2] = 3;
            swapTargetIndex[5] = 6;
            swapTargetIndex[7] = 9;
        }
        else if (ManagerData.formation_1 == 3421)
        {
            swapTargetIndex[1] = 3;
            swapTargetIndex[4] = 7;
            swapTargetIndex[5] = 6;
            swapTargetIndex[8] = 9;
        }
        else if (ManagerData.formation_1 == 5221)
        {
            swapTargetIndex[1] = 5;
            swapTargetIndex[2] = 4;
            swapTargetIndex[6] = 7;
            swapTargetIndex[8] = 9;
        }
        else if (ManagerData.formation_1 == 352)
        {
            swapTargetIndex[1] = 3;
            swapTargetIndex[4] = 5;
            swapTargetIndex[6] = 8;
        }
        else if (ManagerData.formation_1 == 4321)
        {
            swapTargetIndex[1] = 4;
            swapTargetIndex[2] = 3;
            swapTargetIndex[5] = 7;
            swapTargetIndex[8] = 9;
        }
        else if (ManagerData.formation_1 == 343)
        {
            swapTargetIndex[1] = 3;
            swapTargetIndex[5] = 6;
            swapTargetIndex[8] = 10;
        }

        // A later slot j trades with slot i when j is i's swap target, both cards have the same
        // position, at least one card is grade 1 or 2, and Random.Range(0f, 1f) > 0.5 passes,
        // which happens about half the time. For example, in formation 442, if slots 1 and 4 hold
        // the same position and slot 4 holds a grade 1 card, it moves to slot 1 about half the
        // time.
        for (int i = 0; i < FormationOrder.Count; i++)
        {
            GameManager.PlayerCard p0 = GameManager.Instance.GetPlayerCardTable(myPlayerCardIndexPositionOrder[i]);
            string position = p0.position;
            int card = myPlayerCardIndexPositionOrder[i];
            for (int j = i; j < FormationOrder.Count; j++)
            {
                GameManager.PlayerCard p1 = GameManager.Instance.GetPlayerCardTable(myPlayerCardIndexPositionOrder[j]);
                if (p0.position.CompareTo(p1.position) == 0)
                {
                    if (p0.grade == 1 || p1.grade == 1 || p0.grade == 2 || p1.grade == 2)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                        {
                            if(swapTargetIndex[i] == j)
                            {
                                myPlayerCardIndexPositionOrder[i] = myPlayerCardIndexPositionOrder[j];
                                myPlayerCardIndexPositionOrder[j] = card;
                            }                            
                        }
                    }
                }
            }
        }

        bool ssame = false;

        // Two slots with the same card code or the same player name produce a debug log and stop
        // AutoRePickup, but the assignment is still rendered. Slots left unmatched share code 0
        // and a null name, so they also meet this condition.
        for (int i = 0; i < FormationOrder.Count; i++)
        {
            for (int ii = 0; ii < FormationOrder.Count; ii++)
            {
                if (i == ii) continue;

                if(myPlayerCardIndexPositionOrder[i] == myPlayerCardIndexPositionOrder[ii])
                {
                    Debug.Log("Error!!!!!!!!!!!!!!!!!!!!!!!!!!!!   " + myPlayerCardIndexPositionOrder[i]);
                    AutoRePickup = false;
                    break;
                }

                if (playerNames[i] == playerNames[ii])
                {
                    Debug.Log("Error!!!!!!!!!!!!!!!!!!!!!!!!!!!!   " + playerNames[i]);
                    AutoRePickup = false;
                    ssame = true;
                    break;
                }
            }
        }

        log = string.Empty;
        for (int i = 0; i < FormationOrder.Count; i++)
        {
            // Starters render with the shared default uniform code.
            cardComp = AssignedCard[i].GetComponent<CardBaseGlobal>();
            if (cardComp != null)
            {
                cardComp.MakePlayerCard(myPlayerCardIndexPositionOrder[i], 1, 0, GameManager.Instance.myDefaultUniformDeckCode.v, false, 0f, 0);

                GameManager.PlayerCard p = GameManager.Instance.GetPlayerCardTable(myPlayerCardIndexPositionOrder[i]);
                if (p != null)
                {
                    log += p.grade + "," + p.position + "," + p.targetName + "," + myPlayerCardIndexPositionOrder[i] + "\r\n";
                }
            }
        }
        Log("&& " + log);

        // Pickout되지 않은 카드
        log = string.Empty;
        for (int i = 0; i < remainedCardIndex.Count; i++)
        {
            int targetCardIndex = int.Parse(remainedCardIndex[i].ToString());
            GameManager.PlayerCard cardTable = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
            if (cardTable != null)
            {
                log += cardTable.position + ", ";
            }
        }
        Log(log);

        // The rest go to the bench in order. remainedCardIndex can hold no more than four entries
        // here, the length of ExtraPlayerCardIndex; a false result from MakePlayerCard is only
        // logged with the player's name.
        for (int i = 0; i < remainedCardIndex.Count; i++)
        {
            cardComp = ExtraCard[i].GetComponent<CardBaseGlobal>();
            int targetCardIndex = int.Parse(remainedCardIndex[i].ToString()); 
            ExtraPlayerCardIndex[i] = targetCardIndex;
            if (!cardComp.MakePlayerCard(targetCardIndex, 1, 0, GameManager.Instance.myDefaultUniformDeckCode.v, false, 0f, 0))
            {
                GameManager.PlayerCard p = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
                if (p != null)
                {
                    Log("failed : " + p.targetName);
                }
            }
        }

        // Team power is computed from the starters in slot order, the manager's index, the default
        // uniform and the manager's formation.
        teamPowerLabel.text = GameManager.Instance.GetCurrentTeamPowerForTeamCreate(myPlayerCardIndexPositionOrder, ManagerData.index, GameManager.Instance.myDefaultUniformDeckCode.v, ManagerData.formation_1);
    }

    /// <summary>
    /// Draws a manager at random among ManagerTableMap entries with grade 0 and creat_code 1. It
    /// then loads the formation data and squad (GetPlayerCards) and lays out the slots
    /// (SetPlayerCardFormation), in that order because the layout reads CreateTeamData. The int
    /// form of Random.Range excludes its max, so any index from 0 to Count−1 can come up, and at
    /// least one candidate must exist.
    /// </summary>
    void GetRandomManagerCard()                                 // 등급과 결합된 매니저카드 리턴
    {
        List<int> targetMap = new List<int>();
        foreach (KeyValuePair<int, object> entry in GameManager.Instance.ManagerTableMap)
        {
            GameManager.ManagerCardTable manager = entry.Value as GameManager.ManagerCardTable;
            if (manager.grade == 0 &&
                manager.creat_code == 1)
            {
                targetMap.Add(entry.Key);
            }
        }

        int randomRet = UnityEngine.Random.Range(0, targetMap.Count);
        int resultCard = targetMap[randomRet];

        ManagerData = GameManager.Instance.GetManagerTableData(resultCard);
        if (ManagerData != null)
        {
            SetManagerCard(ManagerData.index);
            ManagerCardIndex = resultCard;
            FormationIndex = ManagerData.formation_1;
        }
        if (ManagerData != null)
        {
            Log(ManagerData.name + "," + ManagerData);
        }
        else
        {
            Log("error : Manager Card Create Failed ");
        }
        GetPlayerCards();
        SetPlayerCardFormation();
    }

    /// <summary>
    /// Loads the team-creation row for the manager's formation_1, draws the squad from it and shows
    /// the formation as its digits joined by dashes.
    /// </summary>
    void GetPlayerCards()                                       // TeamCreateConfigTable 에서 formation code를 얻어온다.
    {
        if (ManagerData != null)
        {
            CreateTeamData = GameManager.Instance.GetCreateTeamTableData(ManagerData.formation_1);
            if (CreateTeamData != null)
            {
                GetRandomPickOutPlayer();

                // For example, 4231 becomes "4-2-3-1", which gives the label 4-2-3-1 and the
                // sprite formation_4-2-3-1.
                string formationCode = CreateTeamData.formation.ToString();
                int formlength = formationCode.Length;
                string formation = formationCode.Substring(0, 1);
                for (int i = 1; i < formlength; i++)
                {
                    formation = formation + "-" + formationCode.Substring(i, 1);
                }
                formationLabel.text = formation;
                formationSprite.spriteName = "formation_" + formation;
                formationSprite.MakePixelPerfect();
                // MakePixelPerfect sets the sprite to its native size, which is then shrunk to
                // 80%.
                formationSprite.transform.localScale = formationSprite.transform.localScale * 0.8f;
            }
        }
    }

    /// <summary>
    /// Collects the slot position strings and moves the AssignedCardPanel named by each row's
    /// playerIndex to the row's card_x and card_y plus (−193, 25). The depth is z = 10 × slot
    /// number, so the third slot gets z 20. Rows are taken in formationMap order, 11 at most.
    /// </summary>
    void SetPlayerCardFormation()                               // 위 정보로 포지션배치 순서를 정의 해 줌
    {
        FormationOrder = new ArrayList();
        int Formation = CreateTeamData.formation;
        int counter = 0;
        foreach (KeyValuePair<int, object> entry in GameManager.Instance.formationMap)
        {
            GameManager.Formation getObjectTable = entry.Value as GameManager.Formation;
            if (counter > 10) break;

            if (getObjectTable.formation == Formation)
            {
                FormationOrder.Add(getObjectTable.position);
                AssignedCardPanel[getObjectTable.playerIndex].transform.localPosition =
                    new Vector3((float)getObjectTable.card_x, (float)getObjectTable.card_y, (float)(10*counter)) +
                    new Vector3(-193f, 25f, 0);
                counter++;
            }
        }
    }

    /// <summary>
    /// Draws the squad into myPlayerCards. Cards with type2 1 are sorted into pools: grade 0 by
    /// fixed position/creat_code pairs and by broad position group, and grade 1–2 of the selected
    /// emblem's set into the club pool. It then draws three club cards of distinct positions, one
    /// bonus card from the first non-empty group pool and the configured count for each position,
    /// skipping any player name already drawn.
    /// </summary>
    void GetRandomPickOutPlayer()                               // CreaTeamTable에서 포지션,갯수 데이터를 얻어온다.
    {
        myPlayerCards = new int[15];

        //포지션별 갯수 지정
        CF_Empty_Count = CreateTeamData.cf;
        // Place limits are reset from the formation row on each draw; of the draws below, only the
        // checked ones lower them.
        WF_Empty_Count = CreateTeamData.wf;
        CM_Empty_Count = CreateTeamData.cm;
        WM_Empty_Count = CreateTeamData.wm;
        CB_Empty_Count = CreateTeamData.cb;
        WB_Empty_Count = CreateTeamData.wb;
        GK_Empty_Count = CreateTeamData.gk;

        ArrayList fourstarIndexArray = new ArrayList();
        ArrayList clubIndexArray = new ArrayList();
        ArrayList nationIndexArray = new ArrayList();
        ArrayList hofIndexArray = new ArrayList();
        ArrayList fwIndexArray = new ArrayList();
        ArrayList mfIndexArray = new ArrayList();
        ArrayList defenderIndexArray = new ArrayList();
        ArrayList gkIndexArray = new ArrayList();
        ArrayList cbIndexArray = new ArrayList();
        ArrayList cfIndexArray = new ArrayList();
        ArrayList cmIndexArray = new ArrayList();
        ArrayList wbIndexArray = new ArrayList();
        ArrayList wfIndexArray = new ArrayList();
        ArrayList wmIndexArray = new ArrayList();

        // The emblem chosen on the team screen decides which club cards qualify. It must exist,
        // because its set_code is read for every grade 1 or 2 card.
        GameManager.Emblem getEmblem = GameManager.Instance.GetEmblemTable(teamCreateMainComp.selectEmblemIndex);
        
            
        foreach (KeyValuePair<int, object> entry in GameManager.Instance.playerCardMap)
        {
            GameManager.PlayerCard getObjectTable = entry.Value as GameManager.PlayerCard;
            if (getObjectTable.type2 != 1)
                continue;

            // A grade 0 card joins a position pool only when its creat_code is that position's own
            // code: CB 7, CF 3, CM 5, GK 9, WB 8, WF 4 and WM 6.
            if (getObjectTable.grade == 0)                  //4성카드
            {
                // 포지션별 인덱스
                if (getObjectTable.position.CompareTo("CB") == 0 &&
                         getObjectTable.creat_code == 7)
                {
                    cbIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("CF") == 0 &&
                            getObjectTable.creat_code == 3)
                {
                    cfIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("CM") == 0 &&
                            getObjectTable.creat_code == 5)
                {
                    cmIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("GK") == 0 &&
                            getObjectTable.creat_code == 9)
                {
                    gkIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("WB") == 0 &&
                            getObjectTable.creat_code == 8)
                {
                    wbIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("WF") == 0 &&
                            getObjectTable.creat_code == 4)
                {
                    wfIndexArray.Add(getObjectTable.index);
                }
                else if (getObjectTable.position.CompareTo("WM") == 0 &&
                            getObjectTable.creat_code == 6)
                {
                    wmIndexArray.Add(getObjectTable.index);
                }


                // 타입으로 분류하기
                if (getObjectTable.creat_code != 0)                 // 감독(국가대표) 선수
                {
                    nationIndexArray.Add(getObjectTable.index);
                }


                // A nonzero creat_code also puts the card into one group pool by position name:
                // forwards, midfielders, defenders, or keepers in hofIndexArray. These group pools
                // feed the single bonus draw.
                if (getObjectTable.creat_code != 0)                 // level로 구분된 4성 선수
                {
                    if (getObjectTable.position.CompareTo("ST") == 0 ||
                        getObjectTable.position.CompareTo("FW") == 0 ||
                        getObjectTable.position.CompareTo("WF") == 0 || 
                        getObjectTable.position.CompareTo("CF") == 0)
                    {
                        fwIndexArray.Add(getObjectTable.index);                     // FW
                    }
                    else if (getObjectTable.position.CompareTo("LM") == 0 ||
                        getObjectTable.position.CompareTo("MC") == 0 ||
                        getObjectTable.position.CompareTo("RM") == 0 ||
                        getObjectTable.position.CompareTo("CM") == 0 ||
                        getObjectTable.position.CompareTo("WM") == 0)
                    {
                        mfIndexArray.Add(getObjectTable.index);                     // MF
                    }
                    else if (getObjectTable.position.CompareTo("LB") == 0 ||
                        getObjectTable.position.CompareTo("CB") == 0 ||
                        getObjectTable.position.CompareTo("RB") == 0 ||
                        getObjectTable.position.CompareTo("WB") == 0 ||
                        getObjectTable.position.CompareTo("FB") == 0)
                    {
                        defenderIndexArray.Add(getObjectTable.index);               // DF
                    }
                    else if (getObjectTable.position.CompareTo("GK") == 0)
                    {
                        hofIndexArray.Add(getObjectTable.index);                    // GK
                    }
                }
            }
            else
            {
                if (getObjectTable.grade == 1 || 
                    getObjectTable.grade == 2 )
                {
                    // A club card needs both creat_code and set_club_code equal to the emblem's
                    // set_code. Positions whose place count is already 0 are left out, while
                    // positions not listed here are kept.
                    if (getObjectTable.creat_code == getEmblem.set_code &&
                        getObjectTable.set_club_code == getEmblem.set_code)
                    {
                        if (getObjectTable.position.CompareTo("CB") == 0 &&
                            CB_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("CF") == 0 &&
                            CF_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("CM") == 0 &&
                            CM_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("GK") == 0 &&
                            GK_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("WB") == 0 &&
                            WB_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("WF") == 0 &&
                            WF_Empty_Count <= 0)
                            continue;
                        else if (getObjectTable.position.CompareTo("WM") == 0 &&
                            WM_Empty_Count <= 0)
                            continue;

                        clubIndexArray.Add(getObjectTable.index);
                        continue;
                    }
                }

                if (getObjectTable.grade == 3 || 
                    getObjectTable.grade == 4 )
                {
                    if (getObjectTable.creat_code == 1)
                    {
                        fourstarIndexArray.Add(getObjectTable.index);
                        continue;
                    }
                }
            }
        }

        int allCardCount = 0;
        
        

        // Pickout Formation
        string[] tst = new string[1];
        // Three club draws with no place check. After each one, every remaining club card with the
        // drawn card's position leaves the pool, so the three cards have distinct positions; if
        // the first is a CM, all CM club cards are gone before the second draw. The pool must be
        // non-empty at each draw, and allCardCount − 1 assumes the draw added a card.
        for (int i = 0; i < 3; i++)
        {
            PickoutPosition(1, clubIndexArray, ref myPlayerCards, ref allCardCount, false, false);
            int pickedCardIndex = myPlayerCards[allCardCount - 1];
            GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(pickedCardIndex);
            
            if (pc != null)
                tst[0] = pc.position;
            RemoveSamePositionCardIndex(ref clubIndexArray, tst);
        }
        // The bonus pool is the forward pool minus every position already held. If that is empty,
        // the midfield pool is tried, then the defenders, then the keepers, each filtered the same
        // way.
        for (int i = 0; i < allCardCount; i++)
        {
            GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(myPlayerCards[i]);
            
            if (pc != null)
                tst[0] = pc.position;
            RemoveSamePositionCardIndex(ref fwIndexArray, tst);
        }
        ArrayList rat = fwIndexArray;
        if(rat.Count == 0)
        {
            for (int i = 0; i < allCardCount; i++)
            {
                GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(myPlayerCards[i]);
                
                if (pc != null)
                    tst[0] = pc.position;
                RemoveSamePositionCardIndex(ref mfIndexArray, tst);
            }
            rat = mfIndexArray;

            if(rat.Count == 0)
            {
                for (int i = 0; i < allCardCount; i++)
                {
                    GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(myPlayerCards[i]);
                    
                    if (pc != null)
                        tst[0] = pc.position;
                    RemoveSamePositionCardIndex(ref defenderIndexArray, tst);
                }
                rat = defenderIndexArray;

                if(rat.Count == 0)
                {
                    for (int i = 0; i < allCardCount; i++)
                    {
                        GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(myPlayerCards[i]);
                        
                        if (pc != null)
                            tst[0] = pc.position;
                        RemoveSamePositionCardIndex(ref hofIndexArray, tst);
                    }

                    rat = hofIndexArray;
                }
            }
        }
        
        // The bonus draw checks and uses a place. It succeeds only for one of the seven tracked
        // positions that still has room, and it then takes one place from that position's draw
        // below.
        PickoutPosition(1, rat, ref myPlayerCards, ref allCardCount, true, true);
        // One draw per position with the count from the formation row; a card whose position has
        // no place left is skipped.
        PickoutPosition(CreateTeamData.gk, gkIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.cb, cbIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.cf, cfIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.cm, cmIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.wb, wbIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.wf, wfIndexArray, ref myPlayerCards, ref allCardCount, true, true);
        PickoutPosition(CreateTeamData.wm, wmIndexArray, ref myPlayerCards, ref allCardCount, true, true);

        // Pickout end

        int empty = 0;
        // The first drawn card with creat_code 0 is logged and stops AutoRePickup; the squad is
        // kept as drawn.
        for (int i = 0; i < allCardCount; i++)
        {
            GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(myPlayerCards[i]);
            if (pc != null)
            {
                Log(i.ToString() + "  :  " + pc.grade + "[=] [" + pc.position + "][" + pc.targetName + "][등급 : " + pc.grade + "][생성코드 : " + pc.creat_code + "][강화가능 : " + pc.maxgrade + "]");
            }
            if (pc != null && pc.creat_code == 0)
                empty++;
            if (empty > 0)
            {
                Debug.Log(myPlayerCards[i] + " : " + empty + "," + pc.grade + "," + pc.maxgrade);
                AutoRePickup = false;
                break;
            }
        }
    }


    /// <summary>
    /// Uses one place of the given position without going below 0; positions other than the seven
    /// tracked ones are ignored.
    /// </summary>
    void UpdateEmptyPositionCount(string position)
    {
        if (position.CompareTo("CF") == 0)
        {
            CF_Empty_Count--;
            if (CF_Empty_Count < 0)
            {
                CF_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("WF") == 0)
        {
            WF_Empty_Count--;
            if (WF_Empty_Count < 0)
            {
                WF_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("CM") == 0)
        {
            CM_Empty_Count--;
            if (CM_Empty_Count < 0)
            {
                CM_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("WM") == 0)
        {
            WM_Empty_Count--;
            if (WM_Empty_Count < 0)
            {
                WM_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("WB") == 0)
        {
            WB_Empty_Count--;
            if (WB_Empty_Count < 0)
            {
                WB_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("CB") == 0)
        {
            CB_Empty_Count--;
            if (CB_Empty_Count < 0)
            {
                CB_Empty_Count = 0;
            }
        }
        else if (position.CompareTo("GK") == 0)
        {
            GK_Empty_Count--;
            if (GK_Empty_Count < 0)
            {
                GK_Empty_Count = 0;
            }
        }
    }

    /// <summary>
    /// True when the position still has a place. Positions outside the seven tracked ones give
    /// false, so a checked draw never takes them.
    /// </summary>
    bool IsEmptyPosition(string position)
    {
        if (position.CompareTo("CF") == 0)
        {
            if (CF_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("WF") == 0)
        {
            if (WF_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("CM") == 0)
        {
            if (CM_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("WM") == 0)
        {
            if (WM_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("WB") == 0)
        {
            if (WB_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("CB") == 0)
        {
            if (CB_Empty_Count > 0)
                return true;
            else
                return false;
        }
        else if (position.CompareTo("GK") == 0)
        {
            if (GK_Empty_Count > 0)
                return true;
            else
                return false;
        }        
        return false;
    }

    /// <summary>
    /// Removes in place every pool card whose position equals one of the given positions; the
    /// decrement of i re-examines the element that shifted into the freed index. Cards without a
    /// table row stay in the pool.
    /// </summary>
    void RemoveSamePositionCardIndex(ref ArrayList arrIndex, string[] position)            // 내가 가진 카드를 포지션별로 정렬한 인덱스 배열 중 특정 포지션이 있는 경우 제거
    {
        for (int i = 0; i < arrIndex.Count; i++)
        {
            int targetCardIndex = int.Parse(arrIndex[i].ToString());

            for(int j = 0; j < position.Length; j++)
            {
                GameManager.PlayerCard cardTable = GameManager.Instance.GetPlayerCardTable(targetCardIndex);
                if (cardTable != null)
                {
                    if (cardTable.position.CompareTo(position[j]) == 0)
                    {
                        // 인덱스 배열에서 제거
                        arrIndex.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws positionPickCount cards from playerIndex into allCards at allCardCount. GetRandom
    /// returns distinct indices, so no pool element repeats within a round. A card that fails the
    /// place check is skipped and not replaced, so fewer cards can be added than asked. If a card's
    /// player name is already in allCards, it leaves the pool and the round restarts from counter 0
    /// with a fresh draw; cards this call already added stay.
    /// </summary>
    void PickoutPosition(int positionPickCount, ArrayList playerIndex, ref int[] allCards, ref int allCardCount, bool bCheckEmptyPosition, bool bEmptyPostionUpdate)
    {
        if (positionPickCount == 0)
            return;     // 뽑기 설정값이 0이면 그냥 리턴
        
        int[] pickoutTable = new int[positionPickCount];    // 몇개를 뽑아야 하는가
        int[] randomRetArray;
        // playerIndex.Count must be at least positionPickCount for GetRandom to finish.
        GetRandom(positionPickCount, playerIndex.Count, out randomRetArray);
        int[] lastpick = new int[positionPickCount];
        string log = string.Empty, log2 = string.Empty;

        int counter = 0;
        string position = string.Empty;
        while (counter < randomRetArray.Length)
        {
            pickoutTable[counter] = int.Parse(playerIndex[randomRetArray[counter]].ToString());
            GameManager.PlayerCard pTable = GameManager.Instance.GetPlayerCardTable(pickoutTable[counter]);
            if (pTable != null)
            {
                position = pTable.position;
            }
            // position keeps its previous value when the card has no table row.
            if (bCheckEmptyPosition && !IsEmptyPosition(position))
            {
                // 채우려는 포지션 자리가 없는 경우
                Log("Pickout Failed " + position);
                counter++;
                continue;
            }

            bool bSame = false;
            for (int i = 0; i < allCardCount; i++)
            {
                GameManager.PlayerCard pCheckTable = GameManager.Instance.GetPlayerCardTable(allCards[i]);

                if (pCheckTable != null && pTable != null && pCheckTable.targetName == pTable.targetName)
                {
                    string log3 = string.Empty;
                    for(int j = 0; j < playerIndex.Count; j++)
                    {
                        GameManager.PlayerCard pp = GameManager.Instance.GetPlayerCardTable((int)playerIndex[j]);
                        if(pp != null)
                            log3 += (int)playerIndex[j] + "," + pp.targetName + "," + pp.position + "\r\n";
                    }

                    log = string.Empty;
                    for (int j = 0; j < positionPickCount; j++)
                    {
                        log += (randomRetArray[j]) + "\r\n";
                    }

                    // ArrayList.Remove matches the boxed card code by Equals, so the duplicate
                    // leaves the pool and cannot be drawn again in the redraw.
                    playerIndex.Remove(pickoutTable[counter]);
                    GetRandom(positionPickCount, playerIndex.Count, out randomRetArray);
                    counter = 0;

                    bSame = true;
                    break;
                }
            }

            if (bSame == true)
                continue;

            // allCards needs room at allCardCount; myPlayerCards holds 15.
            allCards[allCardCount] = pickoutTable[counter];
            allCardCount++;

            // empty position count update
            if (bEmptyPostionUpdate && pTable != null)
                UpdateEmptyPositionCount(pTable.position);

            log2 += "[" + pTable.grade + "," + pickoutTable[counter] + "," + pTable.targetName + "," + pTable.position + "," + pTable.creat_code + "]\r\n";
            counter++;
        }
        if (randomRetArray.Length == 0)
        {
            log2 = "PickoutPosition() Error : " + positionPickCount + "," + playerIndex;
        }

        Log(log2);
    }



    /// <summary>
    /// Fills retArray with pickCount distinct indices from 0 to randomMax − 1 by rejection. Each
    /// test of the while condition draws a fresh index, so the increment inside is replaced by the
    /// next draw, and the loop ends on the first unused index. pickCount must not exceed randomMax,
    /// and randomMax must be positive when pickCount is. For example, pickCount 2 and randomMax 3
    /// might give [2, 0].
    /// </summary>
    void GetRandom(int pickCount, int randomMax, out int[] retArray)                      // 선수 카드 중 포지션별 인원에 따른 ArrayList중 랜덤으로 뽑을 인덱스를 가져온다.
    {
        retArray = new int[pickCount];      // 총 몇명이 필요하지?
        int[] pickout = new int[pickCount];

        bool[] pickoutCheck = new bool[randomMax];
        for (int i = 0; i < randomMax; i++)
            pickoutCheck[i] = false;

        int target = 0;

        string retlog = string.Empty;
        for (int counter = 0; counter < pickCount; counter++)
        {
            while (pickoutCheck[target = UnityEngine.Random.Range(0, randomMax)]) { target++; }
            retArray[counter] = target;                         // 포지션별 ArrayList에 저장된 배열번호 저장
            retlog += target + ",";
            pickoutCheck[target] = true;
        }
    }
}
