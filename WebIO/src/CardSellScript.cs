/*
 * Manages a sell panel of up to ten slots: cards are placed into slots one at a time through
 * AddSelllCard, or LowCardSelect fills them from the lowest-cost buckets, and the label shows a
 * running gold total. Selling is a chain of callbacks: CardSell may ask for confirmation,
 * UpdateChangeData sends pending team changes, ReqLevelUpPlayerCard builds and sends the sell
 * request, and SellPlayerCardResult plays the effects and removes the sold cards locally.
 * slotIndexList, playerCardList and playerCardEffectList are indexed by slot, while dicPlayerCard
 * holds only filled slots. Initialize creates the slot objects and empty markers that the other
 * methods index into.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardSellScript : MonoBehaviour {
	/// <summary>
	/// Number of slots, and the cap that LowCardSelect checks.
	/// </summary>
	private const int maxSellCard = 10;

	/// <summary>
	/// Maps each selected card ID to the slot card object that shows it. Holds only filled slots,
	/// and it is what cost, selling and local deletion iterate.
	/// </summary>
	Dictionary<long, CardBaseGlobal> dicPlayerCard = new Dictionary<long, CardBaseGlobal>();
	/// <summary>
	/// Card ID held in each slot, with -1 marking an empty slot. CheckEmptySlot picks the first -1.
	/// </summary>
	List<long>	slotIndexList = new List<long>();
	/// <summary>
	/// Card object for each slot, at the same index as slotIndexList. PlayerCardClicked maps a
	/// clicked card back to its slot through this list.
	/// </summary>
	List<CardBaseGlobal> playerCardList = new List<CardBaseGlobal>();
	/// <summary>
	/// Disappear effect for each slot, which StartEffect shows on slots that were sold.
	/// </summary>
	List<GameObject> playerCardEffectList = new List<GameObject>();
	/// <summary>
	/// Parent object for each slot. A slot without a parent here gets no card or effect object.
	/// </summary>
	public List<GameObject> obj_CardParentList = new List<GameObject>();

	GameObject obj_SellEffect;
	public UIButton btn_Sell;
	public UILabel lb_cost;

	/// <summary>
	/// Gold total for the selected cards, recomputed from scratch by UpdateCost.
	/// </summary>
	int cost;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Initialize ()
	{
		playerCardList.Clear();
		playerCardEffectList.Clear();

		// Each slot starts empty (-1) and gets its card and effect objects.
		for (int i=0; i<maxSellCard; i++)
		{
			slotIndexList.Add(-1);
			LoadCardPrefabs(i);
		}

		// The gold sell effect is created once, parented to the panel and kept hidden until a sale
		// succeeds.
		GameObject resTeambuildingEff = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_Gold_Sell_EF");
		obj_SellEffect = Instantiate(resTeambuildingEff) as GameObject;
		obj_SellEffect.transform.parent = this.transform;
		obj_SellEffect.transform.localScale = Vector3.one;
		obj_SellEffect.transform.localPosition = new Vector3(0.0f, 5.0f, -60.0f);
		obj_SellEffect.SetActive(false);
	}
	void LoadCardPrefabs(int index) {

		// Slots beyond the parent list are skipped, so no card or effect object is made for them.
		if (obj_CardParentList.Count-1 < index)
			return;

		// 선수카드 담을 칸
		GameObject prefabsPlayerCard = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
		
		// 선수카드 뿌리기
		GameObject cardInstance = Instantiate(prefabsPlayerCard) as GameObject;
		cardInstance.transform.parent = obj_CardParentList[index].transform;
		cardInstance.transform.localPosition = new Vector3(0, 0, -50);
		cardInstance.transform.localScale = new Vector3(0.51f, 0.51f, 1.0f);
		cardInstance.transform.localRotation = Quaternion.identity;
		// Insert puts the card at the slot's index because slots are loaded in order 0, 1, 2 and
		// so on.
		playerCardList.Insert(index, cardInstance.GetComponent<CardBaseGlobal>());
		// Sends the card's button messages to this panel rather than to the card itself.
		cardInstance.GetComponent<UIButtonMessage>().target = this.gameObject;
		playerCardList[index].gameObject.SetActive(false);

		GameObject effectPrefab = Resource.Load<GameObject>( "Graphic/Effect/Prefab/Card_Slot_Disappear_EF" );
		GameObject effectInstance = Instantiate (effectPrefab) as GameObject;
		effectInstance.transform.parent = obj_CardParentList[index].transform;
		effectInstance.transform.localPosition = new Vector3(0, 0, -50.0f);
		effectInstance.transform.localScale = Vector3.one;
		effectInstance.SetActive(false);
		playerCardEffectList.Add(effectInstance);
	}


	public void Open ()
	{
		// Clears any previous selection so the panel always opens empty, with cost 0 and selling
		// disabled.
		Reset();
		cost = 0;
		lb_cost.text = "0";
		btn_Sell.isEnabled = false;
		this.gameObject.SetActive(true);

		for (int i=0; i<obj_CardParentList.Count; i++)
		{
			if(playerCardEffectList[i] != null)
			{
				playerCardEffectList[i].SetActive(false);
			}
		}

		if (obj_SellEffect != null)
			obj_SellEffect.SetActive(false);

	}

	/// <summary>
	/// Acts as a toggle. A card that is already selected is removed and false is returned.
	/// Otherwise the card goes into the first empty slot, drawn as a player card if player data
	/// exists, or else as a manager card. Returns false when every slot is full.
	/// </summary>
	public bool AddSelllCard(long SelectCardID)
	{
		GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
		GameManager.ManagerInfo sManagerdata  = GameManager.Instance.GetMyManagerCardInfo(SelectCardID);

		if (dicPlayerCard.ContainsKey(SelectCardID))
		{
			DeleteCard(SelectCardID);
			return false;
		}

		int index = CheckEmptySlot();
		
		if (index == -1)
			return false;

		if(playerCardInfo!=null)
			playerCardList[index].MakePlayerCard (playerCardInfo, TeamManagingMain.Instance.ChangeUniform, false, -1);
		else if(sManagerdata!=null)
			playerCardList[index].MakeManagerCard (SelectCardID);

		// Filling the map and the slot marker together keeps both views of the selection in step,
		// and the sell button enables once anything is selected.
		dicPlayerCard.Add(SelectCardID, playerCardList[index]);
		slotIndexList[index] = SelectCardID;
		playerCardList[index].gameObject.SetActive(true);
		btn_Sell.isEnabled = true;
		UpdateCost();
		return true;
	}


	/// <summary>
	/// Empties every slot and the selection map. It sets the label to 0 but not the cost field.
	/// </summary>
	void Reset()
	{
		for (int i=0; i<slotIndexList.Count; i++)
		{
			slotIndexList[i] = -1;
			playerCardList[i].gameObject.SetActive(false);
		}

		dicPlayerCard.Clear();
		
		lb_cost.text = "0";
	}

	int CheckEmptySlot()
	{
		// Returns the index of the first empty slot, or -1 when all slots are filled.
		return slotIndexList.IndexOf(-1);
	}


	/// <summary>
	/// Each card adds its price divided by 200, rounded up. For example, prices 450 and 200 give 3
	/// + 1 = 4, and a price of 0 adds nothing.
	/// </summary>
	void UpdateCost()
	{
		cost = 0;
		foreach(CardBaseGlobal card in dicPlayerCard.Values) {
			if(card.IsManager)
			{
				cost += Mathf.CeilToInt(card.ManagerCardData.price / 200f);
			}
			else
			{
				cost += Mathf.CeilToInt(card.PlayerCardData.price / 200f);
			}
		}

		lb_cost.text = cost.ToString();
	}

	/// <summary>
	/// Replaces the selection with up to ten low-value cards. Eligible sub-player cards are
	/// bucketed by cost for players or by mix_cost for managers, and the buckets are then taken
	/// from the lowest index upward.
	/// </summary>
	void LowCardSelect()
	{
		Reset();
		TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
		
		// Bucket count. A cost or mix_cost must be in 0..29 to index the array.
		int playerGradeCount = 30;

		ArrayList[] playerList = new ArrayList[playerGradeCount];
		//기본선수들 중 멀티덱을 제외한 나머지선수들을 Grade별로 분류
		foreach (KeyValuePair<int,AllPlayer.ManagingPlayerCardData> temp in TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList)
		{
			// Locked cards, cards in development and cards used in another multi-deck slot are
			// never offered for sale.
			if(TeamManagingMain.Instance.IsCardLock(temp.Value.ID))
				continue;

			if(TeamManagingMain.Instance.IsDevelop(temp.Value.ID))
				continue;
			
			if(TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(temp.Value.ID))
				continue;

			if(!temp.Value.bManager)
			{
				GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(temp.Value.ID);
				
				if(playerCardInfo!=null)
				{
					if(playerList[playerCardInfo.tableOriginCardInfo.cost] == null)
						playerList[playerCardInfo.tableOriginCardInfo.cost] = new ArrayList();
					playerList[playerCardInfo.tableOriginCardInfo.cost].Add(temp.Value.ID);
				}
			}
			else
			{
				GameManager.ManagerInfo sManagerdata= GameManager.Instance.GetMyManagerCardInfo(temp.Value.ID);
				
				if(sManagerdata!=null)
				{
					if(playerList[sManagerdata.tableOriginCardInfo.mix_cost] == null)
						playerList[sManagerdata.tableOriginCardInfo.mix_cost] = new ArrayList();
					
					playerList[sManagerdata.tableOriginCardInfo.mix_cost].Add(temp.Value.ID);
				}
			}
		}

		
		// The first pass copies IDs in bucket order. The check runs before each add, so it stops
		// after 11 IDs in total.
		int totalCardcount = 0;

		ArrayList[] sellList = new ArrayList[playerGradeCount];
		for (int index = 0; index < playerGradeCount; index++)
		{
			if (playerList[index] != null)
			{
				foreach (long cardId in playerList[index])
				{
					if (totalCardcount > maxSellCard)
						break;

					if (sellList[index] == null)
						sellList[index] = new ArrayList();

					sellList[index].Add(cardId);
					totalCardcount++;
				}

				

			}
		}

		// The second pass adds the IDs through AddSelllCard. After the tenth successful add, the
		// next candidate sets bReThink, which ends both loops, so at most ten cards are selected.
		int grade = 0;
		totalCardcount = 0;
		bool bReThink = false;
		//낮은 카드부터 등급별로 다가져옴.
		for (int index = 0; index < playerGradeCount; index++)
		{
			if (sellList[index] != null)
			{
				foreach (long cardId in sellList[index])
				{
					if (totalCardcount > maxSellCard)
						return;

					if (totalCardcount > 9)
					{
						bReThink = true;
						break;
					}

					GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(cardId);

					if(playerCardInfo!=null)
					{
						// Reset ran first, so no card can be toggled off here. Only cards that
						// were actually placed are counted and marked in the card list.
						if (AddSelllCard(cardId))
						{
							if(playerCardInfo.tableOriginCardInfo.grade > grade)
							{
								grade = playerCardInfo.tableOriginCardInfo.grade;
							}

							TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(cardId);
							totalCardcount++;
						}
					}
					else
					{
						GameManager.ManagerInfo sManagerdata= GameManager.Instance.GetMyManagerCardInfo(cardId);
						if(sManagerdata!=null)
						{
							if (AddSelllCard(cardId))
							{
								if(sManagerdata.tableOriginCardInfo.grade > grade)
								{
									grade = sManagerdata.tableOriginCardInfo.grade;
								}
								
								TeamManagingMain.Instance.AllPlayerScript.AddSelectSellSprite(cardId);
								totalCardcount++;
							}
						}	
					}
				}
				
				if( bReThink )
					break;
			}
		}
	}

	/// <summary>
	/// If any selected card has a grade above 2, a warning popup with OK and Cancel buttons is
	/// shown and UpdateChangeData is passed as its callback. Otherwise the sale goes ahead at once.
	/// </summary>
	void CardSell()
	{
		bool bHighCard = false;

		foreach(long uniqueId in slotIndexList)
		{
			if(uniqueId != -1)
			{
				GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(uniqueId);
				if(playerCardInfo!=null)
				{
					if(playerCardInfo.tableOriginCardInfo.grade > 2)
					{
						bHighCard = true;
						break;
					}
				}
				else
				{
					GameManager.ManagerInfo sManagerdata= GameManager.Instance.GetMyManagerCardInfo(uniqueId);
					
					if(sManagerdata!=null)
					{
						if(sManagerdata.tableOriginCardInfo.grade > 2)
						{
							bHighCard = true;
							break;
						}
					}	
				}
			}
		}

		if (bHighCard)
		{
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, 
			                                                        GameManager.Instance.GetLocalizationSystemTxt(1646),
			                                                        GameManager.Instance.GetLocalizationSystemTxt(1619),
			                                                        GameManager.Instance.GetLocalizationSystemTxt(1620),
			                                                        (int)DebugCommonPopup.PopupButtonType.OkCancel, 
			                                                        UpdateChangeData);
		}
		else
		{
			UpdateChangeData();
		}
	}
	/// <summary>
	/// Sends pending team changes first. The sell request is made only from ReqLevelUpPlayerCard,
	/// once this step succeeds.
	/// </summary>
	void UpdateChangeData()
	{
		TeamManagingMain.Instance.UpdateChangeData( TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0,
		                                            false, ReqLevelUpPlayerCard);
	}

	void ReqLevelUpPlayerCard(bool bSuccess, int resultValue)
	{   
		if(bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
			
			// Nothing is sent when the selection is empty.
			int cardCnt = dicPlayerCard.Count;
			if(cardCnt > 0)
			{
				TutorialManager tutorialMgr = TutorialManager.Instance;
				if(tutorialMgr.isRunning() && tutorialMgr.category == Tutorial.Category.SELL_AND_INVENTORY)
				{
					tutorialMgr.StartScene(Tutorial.Category.SELL_AND_INVENTORY, 4);
				}


				// Three parallel lists with one entry per card: unique ID, table index and level.
				// Manager data is checked first, and managers are always sent as level 1.
				List<long> sellCardUniqIds = new List<long>();
				List<int> sellCardICode = new List<int>();
				List<int> sellCardLv = new List<int>();

				foreach(long uniqueId in dicPlayerCard.Keys)
				{
					GameManager.ManagerInfo sManagerdata= GameManager.Instance.GetMyManagerCardInfo(uniqueId);

					if(sManagerdata!=null)
					{
						sellCardLv.Add(1);
						sellCardUniqIds.Add(uniqueId);
						sellCardICode.Add(sManagerdata.tableOriginCardInfo.index);
					}
					else
					{
						GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(uniqueId);
						
						if(playerCardInfo != null){
							sellCardLv.Add(playerCardInfo.level);
							sellCardUniqIds.Add(playerCardInfo.uniqId);
							sellCardICode.Add(playerCardInfo.tableOriginCardInfo.index);
						}
					}
				}
				
				// Marks a wait that SellPlayerCardResult or StartEffect later completes.
				TeamManagingMain.Instance.WaitServerRecv("WebResSellPlayer");
				NetManager.Instance.SellPlayerCardRequest(SellPlayerCardResult, 
				                                          sellCardUniqIds,
				                                          sellCardICode,
				                                          sellCardLv,
				                                          cardCnt);
			}
		}
	}
	public void SellPlayerCardResult(bool bSuccess, int resultValue)
	{	   
		// 판매 성공하면 web 통하지 않고 적용
		if(bSuccess)
		{

			obj_SellEffect.SetActive(false);
            // StartEffect runs up to its first yield right away, so it reads the filled slots
            // before Reset below clears them.
            StartCoroutine(StartEffect());
            // This must run before Reset, because Reset clears the dicPlayerCard map that this
            // deletion iterates.
            DeleteMaterialCardInMyCardList();
			TeamManagingMain.Instance.AllPlayerScript.UpdateDragPanelCardOrderID();
			TeamManagingMain.Instance.AllPlayerScript.UpdateCardObjectData();
			TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
			TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
			TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
			Reset();

			SoundManager.Instance.PlaySound(1382);
		}
		else
		{
			// On failure the wait ends here. On success, StartEffect ends it after the effect
			// plays.
			TeamManagingMain.Instance.CompleteServerRecv("WebResSellPlayer");
		}
	}
	
	/// <summary>
	/// Shows the disappear effect only on slots that held sold cards and plays the gold effect.
	/// After 0.75 seconds it releases the server wait and refreshes the gold display.
	/// </summary>
	IEnumerator StartEffect()
	{
		for (int i = 0; i < obj_CardParentList.Count; i++)
		{
			playerCardEffectList[i].SetActive(false);
		}
		
		for (int i = 0; i < slotIndexList.Count; i++)
		{
			if (slotIndexList[i] != -1)
			{
				playerCardEffectList[i].SetActive(true);
			}
		}
		obj_SellEffect.SetActive(true);
        yield return new WaitForSeconds(0.75f);

        TeamManagingMain.Instance.CompleteServerRecv("WebResSellPlayer");

        TeamManagingMain.Instance.topBarMenuComp.UpdateGold(true);
    }


	//슬롯을 변경후 슬롯을 다시 카드리스트로 보내주는 경우
	void PlayerCardClicked(GameObject obj)
	{
		
		Debug.Log ("PlayerCardClicked");
		
		// Maps the clicked card object back to its slot, empties that slot and removes the card's
		// mark in the card list. The sell button then shows whether any card is still selected.
		CardBaseGlobal card = obj.GetComponent<CardBaseGlobal>();
		
		if (card != null)
		{
			int index = playerCardList.IndexOf(card);
			
			if (index != -1)
			{
				long tempCardID = slotIndexList[index];
				dicPlayerCard.Remove(tempCardID);
				playerCardList[index].gameObject.SetActive(false);
				slotIndexList[index] = -1;
				UpdateCost();
				
				TeamManagingMain.Instance.AllPlayerScript.DeleteSelectSellSprite(tempCardID);
			}
		}
		
		
		if (dicPlayerCard.Count > 0)
		{
			btn_Sell.isEnabled = true;
		}
		else
		{
			btn_Sell.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Same removal as a slot click, but the slot is found by card ID. An ID that is in no slot
	/// only refreshes the button state.
	/// </summary>
	void DeleteCard(long cardID)
	{
		int index = slotIndexList.IndexOf(cardID);
		
		if (index != -1) {
			dicPlayerCard.Remove(cardID);
			playerCardList[index].gameObject.SetActive(false);
			slotIndexList[index] = -1;
			
			UpdateCost();
			
			TeamManagingMain.Instance.AllPlayerScript.DeleteSelectSellSprite(cardID);
		}
		
		if (dicPlayerCard.Count > 0) {
			btn_Sell.isEnabled = true;
		} else {
			btn_Sell.isEnabled = false;
		}
	} 

	/// <summary>
	/// Hiding the panel also clears the sell marks and the sell-mode flag and hides the multi-deck
	/// slot markers. Slot contents stay until the next Open.
	/// </summary>
	public void Close()
	{
		this.gameObject.SetActive(false);
		
		TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectSellSprite();
		TeamManagingMain.Instance.bCardSell = false;
		TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);

		
	}

	/// <summary>
	/// Removes each sold card from local data without another server call. Managers, and players
	/// found in player data, are logged as lost and deleted when the ID is positive, and players
	/// also lose their level-up fail count. Every card is removed from the card list and checked
	/// against the single-league best player.
	/// </summary>
	void DeleteMaterialCardInMyCardList()
	{
		foreach (var pair in dicPlayerCard)
		{
			if(pair.Value.IsManager)
			{
				if (pair.Key > 0)
				{
					FenretoLogManager.Instance.LostPlayerCard( (int)GameManager.IdChangedReason.SALLING, pair.Key);
					GameManager.Instance.DeleteManagerCard(pair.Key);
				}
			}
			else
			{
				GameManager.PlayerInfo playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(pair.Key);
				
				if(playerCardInfo != null)
				{
					if (pair.Key > 0)
					{
						FenretoLogManager.Instance.LostPlayerCard( (int)GameManager.IdChangedReason.SALLING, pair.Key);
						GameManager.Instance.DeletePlayerCard(pair.Key);
						TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(pair.Key);
					}
				}
			}
			
			// 데이터 삭제
			TeamManagingMain.Instance.AllPlayerScript.RemoveCard(pair.Key);
			GameManager.Instance.CheckMySingleLeagueBestPlayer(pair.Key);
		}
	}
}
