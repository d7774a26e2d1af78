/*
 * Lets the player pick a difficulty grade (teamIndex 4, 5 or 6), toggle four paid boost items, buy
 * random boost items and start a collaboration single game. OpenPanel clamps teamIndex, looks up
 * the team table, runs InitData once, clears the boost selection and the pending gold/cash deltas,
 * and fills in the representative player and description. Selecting a boost lowers addGoldValue or
 * addCashValue by its price, and the top bar shows that pending spend until ClosePanel zeroes it.
 * Starting runs a chain of checks, sends a network request carrying checkBoostItem, and loads the
 * game scene on success. Popups are created on first use and parented under this panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationCollaboMenuPanel : MonoBehaviour 
{
	public MainLobby mainLobby;
	public UILabel enemyTeamPowerLabel;
	
	/// <summary>
	/// These four arrays are indexed 0 to 3, in parallel with singleLeagueBoostItemCodeList and
	/// checkBoostItem, so each needs at least four entries.
	/// </summary>
	public UISprite[] boostItemButtonSprite;
	public UISprite[] boostItemCheckSprite;
	public UISprite[] boostCoinSprite;
	public UILabel[] boostItemPriceLabel;
	
	/// <summary>
	/// Indexed 0 and 1 against mySingleLeagueRandomItem.
	/// </summary>
	public UISprite[] randomItemSprite;
	public UISprite[] randomItemBgSprite;
	
	public UIButton randomItemBuyButton;
	public UILabel randomItemMovePriceLabel;
	
	
	public UILabel animationTeamDescription;
	public UISprite representPlayerFaceSprite;
	public UILabel representPlayerNameLabel;
	
	public GameObject randomItemEffectParentObj;
	
	public GameObject colliderBoxObj;
	public UIButton startGameButton;
	
	public UISprite selectGradeSprite;
	public UIButton easyButton;
	public UIButton normalButton;
	public UIButton hardButton;
	
	/// <summary>
	/// Created together on the first ClickBuyRandomItem and handed to buyRandomBoostPopup on every
	/// purchase.
	/// </summary>
	private GameObject randomItemEffect1 = null;
	private GameObject randomItemEffect2 = null;
	
	/// <summary>
	/// Captured in InitData; StartBuyRandomItem moves the floating price label back here before
	/// each animation.
	/// </summary>
	private Vector3 randomItemMovePriceBasePos = Vector3.zero;
	/// <summary>
	/// Which of the four boost items are selected; the array is sent as-is with the start request.
	/// </summary>
	private bool[] checkBoostItem = new bool[4];
	
	/// <summary>
	/// Pending spend, kept as negative numbers: selecting a 500-gold item takes addGoldValue from 0
	/// to -500. Affordability checks add it to the owned balance, and it is reset on open and
	/// close.
	/// </summary>
	private long addGoldValue = 0;
	private int addCashValue = 0;
	
	public ChargeCashPopup chargeCashPopup;
	public ChargeGoldPopup chargeGoldPopup;
	public BoostItemExplainPopup boostItemExplainPopup;
	public BuyRandomBoostPopup buyRandomBoostPopup;
	
	public System.Action onClose;
	
	/// <summary>
	/// Makes InitData a one-time step for the lifetime of this component.
	/// </summary>
	private bool bInitData = false;
	
	private AnimationTeamInfoPanel animationTeamInfoPanel = null;
	
	private NormalPopup speedUpItemPopup;
	
	/// <summary>
	/// The grade marker's Normal position, captured in InitData; Easy and Hard are 200 units left
	/// or right of it.
	/// </summary>
	private Vector3 baseSelectGradePos = Vector3.zero;
	
	public Transform RootAnchor;
	
	/// <summary>
	/// Grade as team index: 4 Easy, 5 Normal, 6 Hard. OpenPanel and ClickTeamInfoButton clamp it
	/// into 4..6 before use.
	/// </summary>
	private int teamIndex = 4;
	/// <summary>
	/// The intro is shown once per team name, tracked by a PlayerPrefs flag whose key contains
	/// myTeamName. The flag is set even when the prefab fails to load, so the intro is not tried
	/// again.
	/// </summary>
	void Start()
	{
		if ( PlayerPrefs.GetInt("#"+GameManager.Instance.myTeamName+"?animationIntro", 0 ) == 0 )
		{
			GameObject resLoad = Resource.Load<GameObject>("Prefabs/Collabo/Animation/ChaguAnimationIntroPanel");
			if( resLoad != null )
			{
				GameObject obj = Instantiate(resLoad) as GameObject;
				
				// Parented to this panel's parent, as a sibling, so it does not go inactive when
				// this panel is hidden.
				obj.transform.parent = this.transform.parent;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
			}
			
			PlayerPrefs.SetInt("#"+GameManager.Instance.myTeamName+"?animationIntro", 1 );
		}
		
	}
	
	/// <summary>
	/// Must run before UpdateGradeButtons, because the marker offsets are added to
	/// baseSelectGradePos captured here.
	/// </summary>
	void InitData()
	{
		if ( bInitData == true ) return;
		
		bInitData = true;
		
		baseSelectGradePos = selectGradeSprite.transform.localPosition;
		
		UpdateNormalBoostItemData();
		UpdateRandomBoostItemData();
		
		// The price label stays hidden until a random item purchase starts its animation.
		randomItemMovePriceLabel.gameObject.SetActive(false);
		randomItemMovePriceBasePos = randomItemMovePriceLabel.transform.localPosition;
	}
	
	public void OpenPanel()
	{
		// Clamps out-of-range values, so 3 becomes 4 and 7 becomes 6.
		if ( teamIndex < 4 )
		{
			teamIndex = 4;
		}
		else if ( teamIndex > 6 )
		{
			teamIndex = 6;
		}
		
		GameManager.CollaboTeamTable collaboTeamTable = GameManager.Instance.GetCollaboTeamTable(teamIndex);
		if ( collaboTeamTable == null )
		{
			// When there is no table the panel hides and returns before InitData, so nothing is
			// initialised.
			gameObject.SetActive(false);
			return;
		}
		
		InitData();
		
		addGoldValue = 0;
		addCashValue = 0;
		
		// StartGame turns on this blocker, and a failed start turns it off; clearing it here lets
		// a reopened panel take input.
		colliderBoxObj.SetActive(false);
		
		gameObject.SetActive(true);
		
		for ( int i = 0; i < 4; i++ )
		{
			checkBoostItem[i] = false;
		}
		UpdateNormalBoostItemCheck();
		
		UpdateGradeButtons();
		
		
		// When the player card, the atlas resource or the UIAtlas component is missing, the
		// previous face and name stay as they were.
		GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable(collaboTeamTable.representPlayerCode);
		if ( playerCard != null )
		{
			representPlayerNameLabel.text = playerCard.targetName;
			
			string faceResPath = GameManager.Instance.GetFaceSpritePath(playerCard.facename);
			GameObject spriteRes = Resource.Load<GameObject>(faceResPath);
			if ( spriteRes != null )
			{
				UIAtlas atlas = spriteRes.GetComponent<UIAtlas>();
				if ( atlas != null )
				{
					representPlayerFaceSprite.atlas = atlas;
					// The face sprite name is the card's facename with "_C" appended.
					representPlayerFaceSprite.spriteName = playerCard.facename + "_C";
					representPlayerFaceSprite.MakePixelPerfect();
				}
			}
		}
		
		animationTeamDescription.text = collaboTeamTable.explain;
		
	}
	
	/// <summary>
	/// Zeroes the pending deltas and pushes them to the top bar so it shows plain balances, then
	/// hides the panel and calls onClose if it is set.
	/// </summary>
	void ClosePanel()
	{
		addGoldValue = 0;
		addCashValue = 0;
		GameManager.Instance.SetTopBarAddGold(addGoldValue);
		GameManager.Instance.SetTopBarAddCash(addCashValue);
		GameManager.Instance.UpdateTopBar();
		
		gameObject.SetActive(false);
		
		if ( onClose != null )
		{
			onClose();
		}
	}
	
	void UpdateGradeButtons()
	{
		GameManager.CollaboTeamTable collaboTeamTable = GameManager.Instance.GetCollaboTeamTable(teamIndex);
		if ( collaboTeamTable != null )
		{
			// The team power is truncated to int for display.
			enemyTeamPowerLabel.text = ((int)GameManager.Instance.GetCollaboTeamPower(collaboTeamTable)).ToString();
			
			animationTeamDescription.text = collaboTeamTable.explain;
		}
		
		// Any teamIndex other than 4, 5 or 6 leaves the marker where it is.
		if ( teamIndex == 4 )
		{
			selectGradeSprite.transform.localPosition = baseSelectGradePos + new Vector3(-200f, 0f, 0f);
		}
		else if ( teamIndex == 5 )
		{
			selectGradeSprite.transform.localPosition = baseSelectGradePos;
		}
		else if ( teamIndex == 6 )
		{
			selectGradeSprite.transform.localPosition = baseSelectGradePos + new Vector3(200f, 0f, 0f);
		}
	}
	
	void UpdateNormalBoostItemCheck()
	{
		for ( int i = 0; i < 4; i++ )
		{
			// Shows each check sprite exactly when the matching checkBoostItem entry is true.
			boostItemCheckSprite[i].gameObject.SetActive(checkBoostItem[i]);
		}
	}
	
	void UpdateNormalBoostItemData()
	{
		for ( int i = 0; i < 4; i++ )
		{
			checkBoostItem[i] = false;
			
			// Fills icon, price and coin icon for each of the four boost codes. A payType of 0
			// picks the gold icon and 1 picks the cash icon; any other value leaves the coin
			// sprite unchanged.
			GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.singleLeagueBoostItemCodeList[i]);
			if ( itemBoostCard != null )
			{
				boostItemButtonSprite[i].spriteName = itemBoostCard.spriteName;
				boostItemPriceLabel[i].text = itemBoostCard.price.ToString();
				
				if ( itemBoostCard.payType == 0 )
				{
					boostCoinSprite[i].spriteName = "ChaguAni_RIGHT_Minigold";
				}
				else if ( itemBoostCard.payType == 1 )
				{
					boostCoinSprite[i].spriteName = "ChaguAni_RIGHT_Mini_Chaguball";
				}
			}
		}
	}
	
	void UpdateRandomBoostItemData()
	{
		for ( int i = 0; i < 2; i++ )
		{
			// A slot is shown only when its code resolves to a boost card, and otherwise both its
			// icon and background are hidden.
			GameManager.ItemBoostCard boostItemCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.mySingleLeagueRandomItem[i]);
			if ( boostItemCard != null )
			{
				randomItemSprite[i].gameObject.SetActive(true);
				randomItemSprite[i].spriteName = boostItemCard.spriteName;
				randomItemBgSprite[i].gameObject.SetActive(true);
			}
			else
			{
				randomItemSprite[i].gameObject.SetActive(false);
				randomItemBgSprite[i].gameObject.SetActive(false);
			}
		}
	}
	
	private void ClickGameStartButton()
	{
		// The checks run in this order, and the first one that fails ends the click without
		// starting.
		if ( GameManager.Instance.IsFullInventory() == true )
		{
			mainLobby.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22), NormalPopup.ButtonsStyle.Ok);
			return;
		}
		
		if ( GameManager.Instance.myWhistleCount.v < 1 )
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, 1);
			return;
		}
		
		if ( GameManager.Instance.CheckDeckCost() == false )
		{
			return;
		}
		
		// If item 400026 is owned and auto-use is off, the player is asked through the popup.
		// Otherwise the item is used only when auto-use is on and it is owned, and the code is set
		// to 0 when it is not used.
		if ( GameManager.Instance.gameOption.autoUseGameSpeedItem == false && GameManager.Instance.IsExistItem(400026) == true )
		{
			// The popup is built once. Both of its buttons go to ClickGameSpeedUpPopupButton,
			// which tells them apart by the button type.
			if ( speedUpItemPopup == null )
			{
				GameObject popupRes = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
				popupRes = Instantiate(popupRes) as GameObject;
				
				popupRes.transform.parent = this.transform;
				popupRes.transform.localPosition = new Vector3(0f, 0f, -10f);
				popupRes.transform.localScale = Vector3.one;
				popupRes.transform.localRotation = Quaternion.identity;
				
				speedUpItemPopup = popupRes.GetComponent<NormalPopup>();
				speedUpItemPopup.onClickConfirmButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.onClickCancelButton = ClickGameSpeedUpPopupButton;
				speedUpItemPopup.buttonsStyle = NormalPopup.ButtonsStyle.ConfirmCancel;
			}
			
			speedUpItemPopup.OpenPopup("[605440]경기 속도 증가 아이템을 사용 하시겠습니까?[-]\n[31a6e1]사용 시 경기 진행 속도 상승[-]", "[8b7f6a](게임 시작 시 자동 적용은 옵션에서 설정)[-]");
		}
		else
		{
			if ( GameManager.Instance.gameOption.autoUseGameSpeedItem == true && GameManager.Instance.IsExistItem(400026) == true )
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
	
	void StartGame()
	{
		// Input is blocked and the start button disabled until NetAnimationCollaboStartGameResult
		// answers. This keeps a second request from being sent.
		colliderBoxObj.SetActive(true);
		startGameButton.isEnabled = false;

		int passValue = 1;
		
		// Maps the grade to the request's pass value: 4 to 1, 5 to 2, 6 to 3. Any other index
		// keeps the default of 1.
		switch ( teamIndex )
		{
		case 4:
			passValue = 1;
			break;
		case 5:
			passValue = 2;
			break;
		case 6:
			passValue = 3;
			break;
		}
		
		// The loading panel opened here is closed in NetAnimationCollaboStartGameResult whether
		// the request succeeds or fails.
		SceneManager.Instance.OpenBaseLoadingPanel();
		NetManager.Instance.AnimationCollaboStartGameRequest(NetAnimationCollaboStartGameResult, passValue, teamIndex, checkBoostItem);
	}
	
	void ClickGameSpeedUpPopupButton(NormalPopup.Button buttonType)
	{
		// Both choices close the popup and start the game. Confirm sets item code 400026, and any
		// other button sets 0.
		if ( buttonType == NormalPopup.Button.Confirm )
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
	
	void NetAnimationCollaboStartGameResult(bool bSuccess, int resultValue)
	{
		if ( bSuccess == true )
		{
			StartCoroutine(DoStartGame());	
		}
		else
		{
			// On failure the blocker and the start button are released, so the player can try
			// again.
			colliderBoxObj.SetActive(false);
			startGameButton.isEnabled = true;
		}
		
		SceneManager.Instance.CloseBaseLoadingPanel();
	}
	
	/// <summary>
	/// Plays the whistle effect and waits 1 second, shows the game loading panel and waits 0.5
	/// seconds more, then resets the game mode, flags the collabo animation game and loads the
	/// single-play scene.
	/// </summary>
	IEnumerator DoStartGame()
	{
		SoundManager.Instance.PlaySound(1010);
		Animator effectAnim = GameUtils.AddWhistleEffect(startGameButton.transform, new Vector3(0f, 0f, -5f));
		effectAnim.gameObject.SetActive(true);
		effectAnim.Play("Start_Button_Whistle_01_EF");
		yield return new WaitForSeconds(1f);
		
		SceneManager.Instance.OpenGameLoadingPanel(true, transform.parent.gameObject);
		yield return new WaitForSeconds(0.5f);
		
		GameManager.Instance.ResetGameMode();
		
		GameManager.Instance.collaboAnimationGame = true;
		
		GameManager.Instance.SetGameScene(GameManager.GameScene.SINGLE_GAME);
		SceneManager.Instance.LoadLevel("SingleActionPlay");
	}
	
	/// <summary>
	/// The flag is toggled first and then charged against balance plus pending delta. With 1000
	/// gold, addGoldValue -600 and a 500-gold item, 1000 - 600 = 400 &lt; 500, so the toggle is
	/// undone and the charge popup opens. Deselecting adds the price back.
	/// </summary>
	void UpdateBoostItem(int index)
	{
		SoundManager.Instance.PlaySound(1022);
		
		checkBoostItem[index] = !checkBoostItem[index];
		
		GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.singleLeagueBoostItemCodeList[index]);
		if ( itemBoostCard != null )
		{
			if ( itemBoostCard.payType == 0 )
			{
				if ( checkBoostItem[index] == true )
				{
					if ( GameManager.Instance.myGold.v + addGoldValue < itemBoostCard.price )
					{
						checkBoostItem[index] = false;
						CreateChargeGoldPopup();
						chargeGoldPopup.OpenPopup();
					}
					else
					{
						addGoldValue -= itemBoostCard.price;
					}
				}
				else
				{
					addGoldValue += itemBoostCard.price;
				}
			}
			else if ( itemBoostCard.payType == 1 )
			{
				if ( checkBoostItem[index] == true )
				{
					if ( GameManager.Instance.myCash.v + addCashValue < itemBoostCard.price )
					{
						checkBoostItem[index] = false;
						CreateChargeCashPopup();
						chargeCashPopup.OpenPopup();
					}
					else
					{
						addCashValue -= itemBoostCard.price;
					}
				}
				else
				{
					addCashValue += itemBoostCard.price;
				}
			}
			
			// The top bar is refreshed only when a boost card was found.
			GameManager.Instance.SetTopBarAddGold(addGoldValue);
			GameManager.Instance.SetTopBarAddCash(addCashValue);
			GameManager.Instance.UpdateTopBar();
		}
		
		UpdateNormalBoostItemCheck();
		
		// The explain popup opens on every click, including a selection that was undone, with the
		// slot index 0 to 3.
		CreateBoostItemExplainPopup();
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
		// Only a slot holding a positive item code opens the explain popup. The random slots pass
		// 4 and 5, after the four boost slots.
		if ( GameManager.Instance.mySingleLeagueRandomItem[0] > 0 )
		{
			CreateBoostItemExplainPopup();
			boostItemExplainPopup.OpenPopup(GameManager.Instance.mySingleLeagueRandomItem[0], 4);
		}
	}
	
	void ClickRandomItem2()
	{
		if ( GameManager.Instance.mySingleLeagueRandomItem[1] > 0 )
		{
			CreateBoostItemExplainPopup();
			boostItemExplainPopup.OpenPopup(GameManager.Instance.mySingleLeagueRandomItem[1], 5);
		}
	}
	
	void ClickBuyRandomItem()
	{
		// The two effects are created once, hidden, and placed over the two random item slots.
		if ( randomItemEffect1 == null )
		{
			GameObject effectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Booster_Rouletteitem");
			if ( effectObj != null )
			{
				randomItemEffect1 = Instantiate(effectObj) as GameObject;
				randomItemEffect1.transform.parent = randomItemEffectParentObj.transform;
				randomItemEffect1.transform.localPosition = new Vector3(248f, -53f, 0f);
				randomItemEffect1.transform.localScale = Vector3.one;
				randomItemEffect1.transform.localRotation = Quaternion.identity;
				randomItemEffect1.SetActive(false);
				
				randomItemEffect2 = Instantiate(effectObj) as GameObject;
				randomItemEffect2.transform.parent = randomItemEffectParentObj.transform;
				randomItemEffect2.transform.localPosition = new Vector3(373f, -53f, 0f);
				randomItemEffect2.transform.localScale = Vector3.one;
				randomItemEffect2.transform.localRotation = Quaternion.identity;
				randomItemEffect2.SetActive(false);
			}
			
		}
		
		// Gold selected for boost items counts against this purchase because addGoldValue is added
		// to the balance.
		if ( GameManager.Instance.myGold.v + addGoldValue < GameManager.Instance.singleLeagueRandomBoostItemPrice )
		{
			CreateChargeGoldPopup();
			chargeGoldPopup.OpenPopup();
		}
		else
		{
			// A price of 300 produces the label text "-300".
			randomItemMovePriceLabel.text = string.Format("-{0}", GameManager.Instance.singleLeagueRandomBoostItemPrice);
			CreateBuyRandomBoostPopupPanel();
			// The popup calls back StartBuyRandomItem to animate and SuccessBuyRandomItem to
			// refresh.
			buyRandomBoostPopup.OpenPopup(GameManager.Instance.singleLeagueRandomBoostItemPrice, StartBuyRandomItem, SuccessBuyRandomItem, randomItemEffect1, randomItemEffect2);
		}
	}
	
	/// <summary>
	/// iTween calls this by its name string from StartBuyRandomItem's onComplete, so renaming it
	/// breaks the callback.
	/// </summary>
	void EndMovePriceLabel()
	{
		randomItemMovePriceLabel.gameObject.SetActive(false);
	}
	
	void StartBuyRandomItem()
	{
		randomItemMovePriceLabel.gameObject.SetActive(true);
		// The position and alpha are reset first, so a label still moving from an earlier purchase
		// starts over from the base.
		randomItemMovePriceLabel.transform.localPosition = randomItemMovePriceBasePos;
		randomItemMovePriceLabel.StopFadeAlpha(1f);
		randomItemMovePriceLabel.SetFadeAlpha(0f, 0f, 0.6f );
		// Rises 100 local units over 1 second, then EndMovePriceLabel hides it.
		iTween.MoveTo(randomItemMovePriceLabel.gameObject, iTween.Hash("position", randomItemMovePriceBasePos + new Vector3(0f, 100f, 0f),
							"easeType", "easeOutQuint",
							"time", 1f,
							"islocal", true,
							"oncompletetarget", this.gameObject,
							"onComplete", "EndMovePriceLabel"));
	}
	
	void SuccessBuyRandomItem()
	{
		UpdateRandomBoostItemData();
		
		GameManager.Instance.UpdateTopBar();
	}
	
	void ClickTeamManagingButton()
	{
		GameManager.Instance.EnterToTeamManagingScene();
	}
	
	void ClickTeamInfoButton()
	{
		// Uses the same clamp as OpenPanel before looking up the table.
		if ( teamIndex < 4 )
		{
			teamIndex = 4;
		}
		else if ( teamIndex > 6 )
		{
			teamIndex = 6;
		}
		
		GameManager.CollaboTeamTable collaboTeamTable = null;
		collaboTeamTable = GameManager.Instance.GetCollaboTeamTable(teamIndex);
		int collaboTeamPower = (int)GameManager.Instance.GetCollaboTeamPower(collaboTeamTable);
		
		// The info panel is instantiated as a child on first use and then reused.
		if ( animationTeamInfoPanel == null )
		{
			GameObject resLoad = Resource.Load<GameObject>("Prefabs/Collabo/Animation/ChaguAnimationTeamInfoPanel");
			GameObject go = Instantiate(resLoad) as GameObject;
			Transform t = go.transform;
			t.parent = transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			t.localPosition = Vector3.zero;

			animationTeamInfoPanel = go.GetComponent<AnimationTeamInfoPanel>();
		}

		// Logs and returns if the prefab has no AnimationTeamInfoPanel component.
		if ( animationTeamInfoPanel == null )
		{
			Debug.Log("NULL");
			return;
		}
		animationTeamInfoPanel.OpenPopup(teamIndex, collaboTeamPower);
	}
	
	void ClickEasyButton()
	{
		// The grade buttons set teamIndex and refresh the power, description and marker.
		teamIndex = 4;
		UpdateGradeButtons();
	}

	void ClickNormalButton()
	{
		teamIndex = 5;
		UpdateGradeButtons();
	}

	void ClickHardButton()
	{
		teamIndex = 6;
		UpdateGradeButtons();
	}
	
	/// <summary>
	/// Builds the popup only on the first call. Like the other Create methods, the popup is left
	/// inactive so that the caller can open it.
	/// </summary>
	void CreateBoostItemExplainPopup()
	{
		if ( boostItemExplainPopup != null )
		{
			return;
		}
		
		GameObject resLoad = Resource.Load<GameObject>("Prefabs/CommonPopup/BoostItemExplainPanel");
		GameObject obj = Instantiate(resLoad) as GameObject;
		
		boostItemExplainPopup = obj.GetComponent<BoostItemExplainPopup>();
		
		obj.transform.parent = transform;
		
		// Placed at z -10, the same as speedUpItemPopup. The charge popups use -90.
		obj.transform.localPosition = new Vector3(0f, 0f, -10f);
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		boostItemExplainPopup.basePos = new Vector3(-55f, 86f, 0f);
		
		
		obj.SetActive(false);
	}
	
	void CreateChargeCashPopup()
	{
		if ( chargeCashPopup != null )
		{
			return;
		}
		
		GameObject resLoad = Resource.Load<GameObject>("Prefabs/CommonPopup/ChargeCashPopupPanel");
		GameObject obj = Instantiate(resLoad) as GameObject;
		
		chargeCashPopup = obj.GetComponent<ChargeCashPopup>();
		
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0f, 0f, -90f);
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		obj.SetActive(false);
	}
	
	void CreateChargeGoldPopup()
	{
		if ( chargeGoldPopup != null )
		{
			return;
		}
		
		GameObject resLoad = Resource.Load<GameObject>("Prefabs/CommonPopup/ChargeGoldPopupPanel");
		GameObject obj = Instantiate(resLoad) as GameObject;
		
		chargeGoldPopup = obj.GetComponent<ChargeGoldPopup>();
		
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(0f, 0f, -90f);
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		obj.SetActive(false);
	}
	
	void CreateBuyRandomBoostPopupPanel()
	{
		if ( buyRandomBoostPopup != null )
		{
			return;
		}
		
		GameObject resLoad = Resource.Load<GameObject>("Prefabs/CommonPopup/BuyRandomBoostPopupPanel");
		GameObject obj = Instantiate(resLoad) as GameObject;
		
		buyRandomBoostPopup = obj.GetComponent<BuyRandomBoostPopup>();
		
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		
		obj.SetActive(false);
	}

	
}
