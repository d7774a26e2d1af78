/*
 * Shows the challenge panel for one World Cup nation, where the player picks a difficulty grade,
 * toggles up to four paid boost items, buys random boosts and starts a match. OpenPanel fills the
 * team, emblem and representative-player views and starts a looping notice scroll. Boost toggles
 * keep running gold and cash deltas that preview spending on the top bar. The start button checks
 * inventory, cost, currency and whistles in order, may ask about the speed item, and then sends
 * the start request. On success a coroutine plays the whistle effect and loads the match scene.
 */
using UnityEngine;
using System.Collections;

public class WorldCupChallengePanel : MonoBehaviour
{
	// EventHandler
	public System.Action onClose;

	/// <summary>
	/// The boost arrays below are indexed 0 to 3 in step with checkBoostItem and
	/// GameManager.singleLeagueBoostItemCodeList, and the random-item arrays 0 to 1 with
	/// myWorldcupRandomItem.
	/// </summary>
	public UISprite nationEmblemSprite;
	public UILabel nationNameLabel;
	public UISprite nationTeamPowerSprite;
	public UILabel nationTeamPowerLabel;
	public UILabel nationExplainLabel;
	public UISprite[] boostItemButtonSprite;
	public UISprite[] boostItemCheckSprite;
	public UISprite[] boostCoinSprite;
	public UILabel[] boostItemPriceLabel;

	public UISprite[] randomItemSprite;
	public UISprite[] randomItemBgSprite;
	public UIButton randomItemBuyButton;
	public UILabel randomItemMovePriceLabel;

	public UISprite representPlayerFaceSprite;
	public UISprite representPlayerUniformSprite;
	public UILabel representPlayerNameLabel;

	public GameObject randomItemEffectParentObj;

	public GameObject colliderBoxObj;
	public UIButton startGameButton;

	public GameObject easyClearObj;
	public GameObject normalClearObj;
	public GameObject hardClearObj;

	public UISprite selectGradeSprite;
	public UIButton easyButton;
	public UIButton normalButton;
	public UIButton hardButton;

	GameObject randomItemEffect1;
	GameObject randomItemEffect2;

	/// <summary>
	/// Pending top-bar deltas for selected boosts: selecting a gold boost priced 300 makes
	/// addGoldValue -300, and unselecting it adds the 300 back.
	/// </summary>
	long addGoldValue = 0;
	int addCashValue = 0;

	Vector3 randomItemMovePriceBasePos = Vector3.zero;
	/// <summary>
	/// One flag per normal boost slot; StartGame sends this whole array with the start request.
	/// </summary>
	bool[] checkBoostItem = new bool[4];

	/// <summary>
	/// Grade-0 table key of the shown nation; grade variants are looked up at nationIndex + grade *
	/// 100.
	/// </summary>
	int nationIndex = 0;

	// Popup
	public NormalPopup normalPopup;
	public EnemyTeamInfoPopup enemyTeamInfoPopup;
	public ChargeCashPopup chargeCashPopup;
	public ChargeGoldPopup chargeGoldPopup;
	public OverCostPopup overCostPopup;
	public BoostItemExplainPopup boostItemExplainPopup;
	public BuyRandomBoostPopup buyRandomBoostPopup;

	// ScrollText
	public GameObject scrollObj;
	UITweener scrollTweener;
	UISprite scrollSprite;
	/// <summary>
	/// Cycles between 1 and 2 and picks which notice sprite the scroll shows.
	/// </summary>
	int scrollWidgetIndex;

	// Private
	bool bInitData;
	Vector3 baseSelectGradePos = Vector3.zero;
	NormalPopup speedUpItemPopup;

	void Awake()
	{
		// Scroll parts are cached in Awake because OpenPanel can call StartScroll before Start has
		// run.
		scrollTweener = scrollObj.GetComponent<UITweener>();
		scrollSprite = scrollObj.GetComponent<UISprite>();

		// Scroll
		scrollWidgetIndex = 1;
	}

	// Use this for initialization
	void Start ()
	{
		// Scroll
		scrollTweener.eventReceiver = gameObject;
		// The tweener calls this method by name, so renaming OnFinishTween breaks the scroll loop.
		scrollTweener.callWhenFinished = "OnFinishTween";

		normalPopup.onClickOkButton = (NormalPopup.Button button) =>
		{
			normalPopup.ClosePopup();
		};
	}

	void InitData()
	{
		// Captured once here; UpdateGradeButtons offsets the grade marker from this base, so
		// InitData must run before it.
		baseSelectGradePos = selectGradeSprite.transform.localPosition;

		// UpdateNormalBoostItemData clears all boost selections and runs only from here, so
		// selections are cleared on the first OpenPanel only.
		UpdateNormalBoostItemData();
		UpdateRandomBoostItemData();
		UpdateNormalBoostItemCheck();

		randomItemMovePriceLabel.gameObject.SetActive(false);
		randomItemMovePriceBasePos = randomItemMovePriceLabel.transform.localPosition;
	}

	public void OpenPanel(int _nationIndex)
	{
		GameManager.WorldcupTeamTable teamTable = GameManager.Instance.GetWorldcupTeamTable(_nationIndex);
		// A nation with no team table is not shown; the panel is hidden instead of opened.
		if (teamTable == null)
		{
			gameObject.SetActive(false);
			return;
		}

		if (bInitData == false)
		{
			InitData();
			bInitData = true;
		}

		// Resets the pending gold and cash deltas for this opening.
		addGoldValue = 0;
		addCashValue = 0;

		nationIndex = _nationIndex;

		colliderBoxObj.SetActive(false);

		// Activating before StartScroll makes sure Awake has cached the scroll parts and that the
		// later coroutine can run on this object.
		gameObject.SetActive(true);

		UpdateStageGrade();
		UpdateGradeButtons();

		StartScroll();

		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(teamTable.emblemIndex);
		// Emblem index 0 leaves the sprite unchanged.
		if (teamTable.emblemIndex != 0)
		{
			if (emblem != null)
				nationEmblemSprite.spriteName = "emblem_" + emblem.sprite_number;
		}

		nationNameLabel.text = teamTable.nationName;

		nationExplainLabel.text = teamTable.teamExplain;

		GameManager.PlayerCard targetPlayer = GameManager.Instance.GetPlayerCardTable(teamTable.representPlayerCode);

		if (targetPlayer != null)
		{
			representPlayerNameLabel.text = targetPlayer.targetName;

			// The face sprite is taken from an atlas prefab loaded per player; if the prefab or
			// its UIAtlas is missing, the previous face stays.
			string spritePath = GameManager.Instance.GetFaceSpritePath(targetPlayer.facename);

			GameObject faceAtlasPrefab = Resource.Load<GameObject>(spritePath);

			if (null != faceAtlasPrefab)
			{
				UIAtlas faceAtlas = faceAtlasPrefab.GetComponent<UIAtlas>();
				if (null != faceAtlas)
				{
					representPlayerFaceSprite.atlas = faceAtlas;
					representPlayerFaceSprite.spriteName = targetPlayer.facename + "_C";
					representPlayerFaceSprite.MakePixelPerfect();
				}
			}
		}

		GameManager.ItemUniformCard teamUniform = GameManager.Instance.GetItemUniformCard(teamTable.uniformCode);

		if (teamUniform != null)
		{
			// The uniform sprite is tinted with the homeTop vector's x, y and z as red, green and
			// blue.
			representPlayerUniformSprite.color = new Color(teamUniform.homeTop.x, teamUniform.homeTop.y, teamUniform.homeTop.z);
		}
	}

	void ClosePanel()
	{
		// The negated pending deltas are handed to the top bar before both are cleared and onClose
		// is raised.
		addGoldValue = -addGoldValue;
		addCashValue = -addCashValue;

		GameManager.Instance.SetTopBarAddGold(addGoldValue);
		GameManager.Instance.SetTopBarAddCash(addCashValue);
		GameManager.Instance.UpdateTopBar();

		addGoldValue = 0;
		addCashValue = 0;

		gameObject.SetActive(false);

		// EventHandler
		if (onClose != null)
			onClose();
	}

	void UpdateStageGrade()
	{
		GameManager.WorldcupTeamInfo info = null;

		bool bEasyClear = false;
		bool bNormalClear = false;
		bool bHardClear = false;

		// A nation with no info entry shows all three clear markers hidden.
		if (GameManager.Instance.worldcupWorldInfoMap.TryGetValue(nationIndex, out info))
		{
			bEasyClear = info.easyClear;
			bNormalClear = info.normalClear;
			bHardClear = info.hardClear;
		}

		easyClearObj.SetActive(bEasyClear);
		normalClearObj.SetActive(bNormalClear);
		hardClearObj.SetActive(bHardClear);
	}

	void UpdateGradeButtons()
	{
		GameManager gameMgr = GameManager.Instance;

		int gradeIndex = gameMgr.worldcupModeEnemyTeamGrade;

		// Example: nation 5 on grade 2 reads the team table at key 205; the power label keeps its
		// old text if no such table exists.
		int teamIndex = nationIndex + (gradeIndex * 100);

		GameManager.WorldcupTeamTable teamTable = GameManager.Instance.GetWorldcupTeamTable(teamIndex);

		if (teamTable != null)
		{
			int teamPower = (int)gameMgr.GetWorldcupTeamPower(teamTable);

			nationTeamPowerLabel.text = teamPower.ToString();
		}

		// Grade 0 shifts the marker 200 to the left of its base, grade 2 200 to the right, and
		// grade 1 leaves it at the base.
		Vector3 targetLocalPos = baseSelectGradePos;
		if (gradeIndex == 0)
		{
			targetLocalPos.x -= 200;
		}
		else if (gradeIndex == 2)
		{
			targetLocalPos.x += 200;
		}

		selectGradeSprite.cachedTransform.localPosition = targetLocalPos;
	}

    void UpdateNormalBoostItemCheck()
    {
        for (int indexes = 0; indexes < 4; ++indexes)
        {
            boostItemCheckSprite[indexes].gameObject.SetActive(checkBoostItem[indexes]);
        }
    }

	/// <summary>
	/// Sets each slot's icon, price and currency icon from its boost card: payType 0 shows the gold
	/// icon, 1 the cash icon, and a missing card leaves the slot as it was.
	/// </summary>
	void UpdateNormalBoostItemData()
	{
		for (int indexes = 0; indexes < 4; ++indexes)
		{
			checkBoostItem[indexes] = false;

			GameManager.ItemBoostCard normalBoost = GameManager.Instance.GetItemBoostCard(GameManager.Instance.singleLeagueBoostItemCodeList[indexes]);
			if (normalBoost != null)
			{
                boostItemButtonSprite[indexes].spriteName = normalBoost.spriteName;
                boostItemPriceLabel[indexes].text = normalBoost.price.ToString();

				if (normalBoost.payType == 0)
				{
					boostCoinSprite[indexes].spriteName = "WM_RIGHT_Minigold";
				}
				else if (normalBoost.payType == 1)
				{
					boostCoinSprite[indexes].spriteName = "WM_RIGHT_Mini_Chaguball";
				}
			}
		}
	}

	/// <summary>
	/// Each of the two random slots shows its sprite and background only when a boost card exists
	/// for the held code.
	/// </summary>
	void UpdateRandomBoostItemData()
	{
		for (int indexes = 0; indexes < 2; ++indexes)
		{
			GameManager.ItemBoostCard randomBoost = GameManager.Instance.GetItemBoostCard(GameManager.Instance.myWorldcupRandomItem[indexes]);
			// 랜덤 부스터 아이템이 있으면
			if (randomBoost != null)
			{
				randomItemSprite[indexes].gameObject.SetActive(true);
				randomItemSprite[indexes].spriteName = randomBoost.spriteName;
				randomItemBgSprite[indexes].gameObject.SetActive(true);
			}
			// 아닐 시
			else
			{
				randomItemSprite[indexes].gameObject.SetActive(false);
				randomItemBgSprite[indexes].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Totals the prices of checked boosts per currency, then runs the checks in order: full
	/// inventory, cost over, gold, cash and whistle count, each opening its own popup and stopping.
	/// </summary>
	void ClickGameStartButton()
	{
		int usedGold = 0;
		int usedCash = 0;

		// 구매한 부스터 아이템 정보
		for (int indexes = 0; indexes < 4; indexes++)
		{
			if (checkBoostItem[indexes] == true)
			{
				GameManager.ItemBoostCard boostItem = GameManager.Instance.GetItemBoostCard(GameManager.Instance.singleLeagueBoostItemCodeList[indexes]);

				//-------------------------------------------
				// App Server Check
				if (boostItem == null)
				{
					// A checked slot whose boost card cannot be found stops the start silently.
					return;
				}
				//-------------------------------------------

				if (boostItem.payType == 0)
					usedGold += boostItem.price;
				else if (boostItem.payType == 1)
					usedCash += boostItem.price;
			}
		}

		//---------------------------------------------------------------------------
		// 인벤토리 full
		if (GameManager.Instance.IsFullInventory())
		{
			// Error Popup
			normalPopup.OpenPopup(GameManager.Instance.GetLocalizationSystemTxt(22), string.Empty);
			return;
		}

		// 느림보 아이템 착용시
		if (GameManager.Instance.isCostOver == true)
		{
			overCostPopup.OpenPopup();
			return;
		}

		// Gold 부족
		if (usedGold > 0 && GameManager.Instance.myGold.v < usedGold)
		{
			chargeGoldPopup.OpenPopup();
			return;
		}

		// Cash 부족
		if (usedCash > 0 && GameManager.Instance.myCash.v < usedCash)
		{
			chargeCashPopup.OpenPopup();
			return;
		}

		// 휘슬 부족
		if (GameManager.Instance.myWhistleCount.v < 1)
		{
			// At least one whistle is required to start.
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
			return;
		}
		//---------------------------------------------------------------------------

		// 속도 증가 아이템
		if (GameManager.Instance.gameOption.autoUseGameSpeedItem == false &&
		    GameManager.Instance.IsExistItem(400026))
		{
			// The speed-item popup is built from a prefab on first need and reused; both of its
			// buttons go to ClickGameSpeedUpPopupButton.
			if (speedUpItemPopup == null)
			{
				GameObject _popupPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
				_popupPrefab = Instantiate(_popupPrefab) as GameObject;
				_popupPrefab.transform.parent = this.transform;
				_popupPrefab.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
				_popupPrefab.transform.localScale = Vector3.one;
				_popupPrefab.transform.localRotation = Quaternion.identity;

				speedUpItemPopup = _popupPrefab.GetComponent<NormalPopup>();
				speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
			}

			speedUpItemPopup.OpenPopup("[605440]경기 속도 증가 아이템을 사용 하시겠습니까?[-]\n" +
				"[31a6e1]사용 시 경기 진행 속도 상승[-]", "[8b7f6a](게임 시작 시 자동 적용은 옵션에서 설정)[-]");
		}
		else
		{
			// Without the question, item 400026 is used only when auto use is on and the item is
			// owned; otherwise no in-game item is set.
			if (GameManager.Instance.gameOption.autoUseGameSpeedItem == true &&
			    GameManager.Instance.IsExistItem(400026))
			{
				GameManager.Instance.useInGameItemCode.v = 400026;
			}
			else
			{
				GameManager.Instance.useInGameItemCode.v = 0;
			}

			StartGame();
		}
	}

	/// <summary>
	/// Callers must set useInGameItemCode before this runs.
	/// </summary>
	private void StartGame()
	{
		SceneManager.Instance.OpenBaseLoadingPanel();

		colliderBoxObj.SetActive(true);
		// The start button stays disabled until the request fails or the scene changes, so a
		// second request can't be sent while one is waiting.
		startGameButton.isEnabled = false;

		NetManager.Instance.WorldcupStartGameRequest(NetWorldcupStartGameResult, nationIndex, checkBoostItem);
	}

	/// <summary>
	/// Both answers close the popup and start the game; Confirm sets item 400026 for the match and
	/// Cancel sets 0.
	/// </summary>
	void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
	{
		if (buttonType == NormalPopup.Button.Confirm)
		{
			speedUpItemPopup.ClosePopup();

			GameManager.Instance.useInGameItemCode.v = 400026;

			StartGame();
		}
		else
		{
			speedUpItemPopup.ClosePopup();

			GameManager.Instance.useInGameItemCode.v = 0;

			StartGame();
		}
	}

	/// <summary>
	/// On failure the start button and collider box are restored so the player can try again; the
	/// loading panel is closed in both cases.
	/// </summary>
	private void NetWorldcupStartGameResult(bool bSuccess, int resultValue)
	{
		if (bSuccess == true)
		{
			// Started by name, so the coroutine name must match StartWorldcupGame.
			StartCoroutine("StartWorldcupGame");
		}
		else
		{
			startGameButton.isEnabled = true;
			colliderBoxObj.SetActive(false);
		}

		SceneManager.Instance.CloseBaseLoadingPanel();
	}

	IEnumerator StartWorldcupGame()
	{
		SoundManager.Instance.PlaySound(1010, 0.0f, 1.0f, false, 0, null);
		Animator effectAnim = GameUtils.AddWhistleEffect(startGameButton.transform);
		effectAnim.gameObject.SetActive(true);
		effectAnim.Play("Start_Button_Whistle_01_EF");

		// Waits 1 second for the whistle effect, then 0.5 seconds more after the loading panel
		// before switching scenes.
		yield return new WaitForSeconds(1.0f);

		SceneManager.Instance.OpenGameLoadingPanel(false, null);

		yield return new WaitForSeconds(0.5f);

		// worldcupModeGame is set only after ResetGameMode is called.
		GameManager.Instance.ResetGameMode();
		GameManager.Instance.worldcupModeGame = true;

		GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
		SceneManager.Instance.LoadLevel("SingleActionPlay");
	}

	/// <summary>
	/// Toggles one slot and updates the pending delta: with 1000 gold and a 300-gold boost already
	/// selected (addGoldValue -300), selecting an 800-gold boost fails since 1000 - 300 &lt; 800,
	/// so the slot is unchecked and the charge popup opens.
	/// </summary>
	void UpdateBoostItem(int index)
	{
		SoundManager.Instance.PlaySound(1022, 0.0f, 1.0f, false, 0, null);

		// Flipped first, so the branches below read the new state: true means just selected, false
		// means just unselected.
		checkBoostItem[index] = !checkBoostItem[index];

		GameManager.ItemBoostCard boostItem = GameManager.Instance.GetItemBoostCard(GameManager.Instance.singleLeagueBoostItemCodeList[index]);
		if (boostItem != null)
		{
			if (boostItem.payType == 0)
			{
				if (checkBoostItem[index] == true)
				{
					// Gold 부족
					if (GameManager.Instance.myGold.v + addGoldValue < boostItem.price)
					{
						checkBoostItem[index] = false;
						chargeGoldPopup.OpenPopup();
					}
					else
						addGoldValue -= boostItem.price;
				}
				else
				{
					// Unselecting refunds the price to the pending delta.
					addGoldValue += boostItem.price;
				}
			}
			else if (boostItem.payType == 1)
			{
				if (checkBoostItem[index] == true)
				{
					// Cash 부족
					if (GameManager.Instance.myCash.v + addCashValue < boostItem.price)
					{
						checkBoostItem[index] = false;
						chargeCashPopup.OpenPopup();
					}
					else
						addCashValue -= boostItem.price;
				}
				else
				{
					addCashValue += boostItem.price;
				}
			}

			// Top bar refresh happens only when the slot has a boost card.
			GameManager.Instance.SetTopBarAddGold(addGoldValue);
			GameManager.Instance.SetTopBarAddCash(addCashValue);
			GameManager.Instance.UpdateTopBar();
		}

		UpdateNormalBoostItemCheck();

		// The explanation popup opens on every toggle, including a failed one.
		boostItemExplainPopup.OpenPopup(GameManager.Instance.singleLeagueBoostItemCodeList[index], index);
	}

	void ClickBoostItem1()
	{
		UpdateBoostItem(0);
	}
		
    void ClickBoostItem2()
	{
		UpdateBoostItem(1);
	}

	void ClickBoostItem3()
	{
        UpdateBoostItem(2);
	}

	void ClickBoostItem4()
	{
		UpdateBoostItem(3);
	}

	void ClickRandomItem1()
	{
		// Code 0 means an empty slot; random slots use explanation indexes 4 and 5, after the four
		// normal slots 0 to 3.
		if (GameManager.Instance.myWorldcupRandomItem[0] > 0)
			boostItemExplainPopup.OpenPopup(GameManager.Instance.myWorldcupRandomItem[0], 4);
	}

	void ClickRandomItem2()
	{
		if (GameManager.Instance.myWorldcupRandomItem[1] > 0)
			boostItemExplainPopup.OpenPopup(GameManager.Instance.myWorldcupRandomItem[1], 5);
	}

	/// <summary>
	/// Loads the roulette effect once as two hidden copies at the two random-slot positions and
	/// hands them to the purchase popup; if the prefab fails to load both stay null and loading is
	/// retried next click.
	/// </summary>
	void ClickBuyRandomItem()
	{
		// 부스터 연출 이펙트 로드
		if (randomItemEffect1 == null)
		{
			GameObject effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Booster_Rouletteitem");
			if (effectObj != null)
			{
				randomItemEffect1 = Instantiate(effectObj) as GameObject;
				randomItemEffect1.transform.parent = randomItemEffectParentObj.transform;
				randomItemEffect1.transform.localPosition = new Vector3(248, -53, 0);
				randomItemEffect1.transform.localScale = Vector3.one;
				randomItemEffect1.transform.localRotation = Quaternion.identity;
				randomItemEffect1.SetActive(false);
				
				randomItemEffect2 = Instantiate(effectObj) as GameObject;
				randomItemEffect2.transform.parent = randomItemEffectParentObj.transform;
				randomItemEffect2.transform.localPosition = new Vector3(373, -53, 0);
				randomItemEffect2.transform.localScale = Vector3.one;
				randomItemEffect2.transform.localRotation = Quaternion.identity;
				randomItemEffect2.SetActive(false);
			}
		}

		// Gold 부족
		if (GameManager.Instance.myGold.v + addGoldValue < GameManager.Instance.singleLeagueRandomBoostItemPrice)
		{
			// The gold check subtracts boosts already selected on this panel, as UpdateBoostItem
			// does.
			chargeGoldPopup.OpenPopup();
		}
		else
		{
			// The price label text is set here and animated later by StartBuyRandomItem when the
			// popup begins the purchase.
			randomItemMovePriceLabel.text = string.Format("-{0}", GameManager.Instance.singleLeagueRandomBoostItemPrice);

			// 팝업 오픈
			buyRandomBoostPopup.OpenPopup(GameManager.Instance.singleLeagueRandomBoostItemPrice, StartBuyRandomItem, SuccessBuyRandomItem, randomItemEffect1, randomItemEffect2);
		}
	}

	void EndMovePriceLabel()
	{
		randomItemMovePriceLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Restarts from the base position captured in InitData, fades out over 0.6 seconds and rises
	/// 100 units in local space over 1 second.
	/// </summary>
	void StartBuyRandomItem()
	{
		randomItemMovePriceLabel.gameObject.SetActive(true);
		randomItemMovePriceLabel.transform.localPosition = randomItemMovePriceBasePos;
		randomItemMovePriceLabel.StopFadeAlpha(1f);
		randomItemMovePriceLabel.SetFadeAlpha(0, 0, 0.6f, null);

		// iTween calls EndMovePriceLabel by name on this object when the move finishes, hiding the
		// label.
		iTween.MoveTo(randomItemMovePriceLabel.gameObject, iTween.Hash("position", randomItemMovePriceBasePos + new Vector3(0, 100, 0),
			"easeType", "easeOutQuint", "time", 1f, "islocal", true, "oncompletetarget", gameObject, "onComplete", "EndMovePriceLabel"));
	}

	/// <summary>
	/// Redraws the random slots from the updated myWorldcupRandomItem and refreshes the top bar.
	/// </summary>
	void SuccessBuyRandomItem()
	{
		UpdateRandomBoostItemData();

		GameManager.Instance.UpdateTopBar();
	}

	void ClickTeamManagingButton()
	{
		GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);

		SceneManager.Instance.OpenBaseLoadingPanel();
		SceneManager.Instance.LoadLevel("TeamManaging");
	}

	void ClickTeamInfoButton()
	{
		// Uses the same grade key rule as UpdateGradeButtons, so the info popup matches the shown
		// power.
		int teamIndex = nationIndex + (GameManager.Instance.worldcupModeEnemyTeamGrade * 100);

		enemyTeamInfoPopup.OpenWorldcupPopup(teamIndex);
	}

	/// <summary>
	/// Grade buttons store the choice in GameManager, so it carries over to later panel openings.
	/// </summary>
	void ClickEasyButton()
	{
		GameManager.Instance.worldcupModeEnemyTeamGrade = 0;
		UpdateGradeButtons();
	}

	void ClickNormalButton()
	{
		GameManager.Instance.worldcupModeEnemyTeamGrade = 1;
		UpdateGradeButtons();
	}
	void ClickHardButton()
	{
		GameManager.Instance.worldcupModeEnemyTeamGrade = 2;
		UpdateGradeButtons();
	}

	/// <summary>
	/// Runs at the end of each scroll tween and keeps the loop going.
	/// </summary>
	void OnFinishTween()
	{
		StartCoroutine("WaitAndSwapScrollSprite");
	}

	IEnumerator WaitAndSwapScrollSprite()
	{
		yield return new WaitForSeconds(2.0f);

		// Toggles 1 to 2 and 2 to 1 after a 2-second pause.
		scrollWidgetIndex = (scrollWidgetIndex == 1 ? 2 : 1);

		StartScroll();
	}

	void StartScroll()
	{
		// D02 pads the index to two digits, so index 1 selects the sprite ending in 01.
		scrollSprite.spriteName = string.Format("WM_RIGHT_Notice_String{0}", scrollWidgetIndex.ToString("D02"));
		scrollSprite.MakePixelPerfect();

		// Reset rewinds the tween so each pass starts from the beginning.
		scrollTweener.Reset();
		scrollTweener.Play(true);
	}
}
