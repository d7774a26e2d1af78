/*
 * Drives the panel where one owned player card is evolved by consuming a second card with the same
 * origin index, plus up to three item cards read from the evolution table for the next grade.
 * Initialize builds the views once through LoadPrefabs, prices the evolution and calls
 * UpdateEvolutionItemCard, which fills the item slots and auto-picks a material card. Pressing the
 * button opens a gold cost popup. Its confirm path saves the deck change data, then sends the
 * grade-up request, and a successful reply starts a one-second consume effect that removes the
 * material locally and closes the panel through Reset. MaterialCardID and MaterialCardInfo hold
 * the shared selection state, with -1 and null meaning no material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCardEvolutionScript : MonoBehaviour
{
	private PlayerGetPlaceInfomationPopup getPlacePopup;

	/// <summary>
	/// Stays -1 until Initialize accepts a card, and is compared against candidate IDs so the
	/// selected card can never be its own material.
	/// </summary>
	public long SelectCardID = -1L;

	private CardBaseGlobal SelectPlayerCard;

	private CardBaseGlobal SelectMaterialPlayerCard;

	/// <summary>
	/// Three pooled item card views, one per item code slot of the table row, created in
	/// LoadPrefabs and hidden when their slot's code is 0.
	/// </summary>
	private ItemCardBase[] MaterialItem_CardList = new ItemCardBase[3];

	public GameObject obj_EffectCollider;

	/// <summary>
	/// Index 0 plays for the material card and indexes 1 to 3 for the item slots, so Reset expects
	/// at least four entries.
	/// </summary>
	public GameObject[] obj_MaterialCardEffect;

	public GameObject obj_HowToGet_PlayerCard;

	public GameObject[] obj_HowToGet_Material;

	/// <summary>
	/// Anchors: 0 holds the selected card, 1 the material card, and 2 to 4 the item cards; slots 2
	/// to 4 also position the where-to-get popup.
	/// </summary>
	public GameObject[] obj_parent;

	public GameObject[] obj_CloseItem;

	public UILabel lb_Time;

	public UILabel lb_Cost;

	public UIButton btn_Evolution;

	public UILabel lb_UpgradeExplanation;

	/// <summary>
	/// Gold price after any sale discount, set in Initialize and shown in the cost popup.
	/// </summary>
	private int cost;

	private int SelectCardSlotIndex = -1;

	/// <summary>
	/// -1 means no material is chosen; AddEvolutionCard clears it when the same ID arrives again.
	/// </summary>
	private long MaterialCardID = -1L;

	private int EvolutionCardCount;

	private GameManager.PlayerInfo SelectCardInfo;

	private GameManager.PlayerInfo MaterialCardInfo;

	private int EvolutionCardGrade;

	/// <summary>
	/// Holds only the nonzero table codes in slot order, so an entry's position differs from its
	/// slot when an earlier code is 0; it is sent to the server and deleted locally after success.
	/// </summary>
	private List<int> MaterialItemCode = new List<int>();

	/// <summary>
	/// Set by the first LoadPrefabs call so the views are created once per component.
	/// </summary>
	private bool bInitialize;

	private void Start()
	{
		SoundManager.Instance.PlaySound(1000, 0f, 1f);
	}

	private void Update()
	{
	}

	public void Initialize(long playerID)
	{
		// The prefabs must exist before anything below touches SelectPlayerCard or the item slots;
		// the panel is shown even when the early returns fire.
		LoadPrefabs();
		base.gameObject.SetActive(true);
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);
		// An invalid ID or unknown card leaves the panel visible with whatever selection it had
		// before.
		if (playerID == -1)
		{
			return;
		}
		if (myPlayerCardInfo == null)
		{
			return;
		}
		SelectPlayerCard.MakePlayerCard(myPlayerCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
		SelectCardInfo = myPlayerCardInfo;
		SelectCardID = playerID;
		// Disabled here; only UpdateEvolutionItemCard or AddEvolutionCard turn it back on once the
		// evolvable check passes.
		btn_Evolution.isEnabled = false;
		lb_Time.text = StringUtil.MakeTimeString_Day(SelectCardInfo.tableOriginCardInfo.evolutionTime);
		cost = TeamManagingMain.Instance.GetGradeUpGoldCost(SelectCardInfo.tableOriginCardInfo.grade);
		float salePercent = MultiSetDeckManager.Instance.GetEffect_EvolutionSalePercent();
		if (salePercent > 0f)
		{
			// The discount is floored and subtracted: a cost of 999 with 15 percent gives
			// floor(149.85) = 149, so 850 gold.
			cost -= Mathf.FloorToInt(cost * salePercent * 0.01f);
		}
		lb_Cost.text = cost.ToString();
		obj_EffectCollider.SetActive(false);
		// At max level only the base explanation shows; below it a second line wrapped in an NGUI
		// color tag is appended.
		if (SelectCardInfo.level == SelectCardInfo.maxLevel)
		{
			lb_UpgradeExplanation.text = GameManager.Instance.GetLocalizationSystemTxt(2553);
		}
		else
		{
			lb_UpgradeExplanation.text = string.Format("{0}\n[ff6055]{1}[-]", GameManager.Instance.GetLocalizationSystemTxt(2553), GameManager.Instance.GetLocalizationSystemTxt(2554));
		}
		// Must run after SelectCardInfo is set, because it reads the grade and origin index.
		UpdateEvolutionItemCard();
	}

	private void LoadPrefabs()
	{
		// The body runs once; later Initialize calls reuse the views and only refresh their
		// content.
		if (!bInitialize)
		{
			bInitialize = true;
			if (SelectPlayerCard == null)
			{
				GameObject cardObject = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
				cardObject = (UnityEngine.Object.Instantiate(cardObject) as GameObject);
				SelectPlayerCard = cardObject.GetComponent<CardBaseGlobal>();
				// The selected card sits on obj_parent[0] and is shown, while the material card
				// goes on obj_parent[1] and starts hidden until a material is picked.
				cardObject.transform.parent = obj_parent[0].transform;
				cardObject.transform.localPosition = new Vector3(0f, 0f, -50f);
				cardObject.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
				cardObject.transform.localRotation = Quaternion.identity;
				cardObject.gameObject.SetActive(true);
			}
			if (SelectMaterialPlayerCard == null)
			{
				GameObject cardObject = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
				cardObject = (UnityEngine.Object.Instantiate(cardObject) as GameObject);
				SelectMaterialPlayerCard = cardObject.GetComponent<CardBaseGlobal>();
				cardObject.transform.parent = obj_parent[1].transform;
				cardObject.transform.localPosition = new Vector3(0f, -2f, -50f);
				cardObject.transform.localScale = new Vector3(0.58f, 0.58f, 1f);
				cardObject.transform.localRotation = Quaternion.identity;
				cardObject.gameObject.SetActive(false);
			}
			// Item card i goes under obj_parent[i + 2], so obj_parent needs at least five entries;
			// each item card gets its own UIPanel and starts hidden.
			for (int i = 0; i < 3; i++)
			{
				GameObject itemCardObject = Resource.Load<GameObject>("Prefabs/TeamManaging/TeamManaging_ItemCard");
				itemCardObject = (UnityEngine.Object.Instantiate(itemCardObject) as GameObject);
				MaterialItem_CardList[i] = itemCardObject.GetComponent<ItemCardBase>();
				itemCardObject.transform.parent = obj_parent[i + 2].transform;
				itemCardObject.transform.localPosition = new Vector3(0f, 2.5f, -50f);
				itemCardObject.transform.localScale = new Vector3(0.43f, 0.43f, 1f);
				itemCardObject.transform.localRotation = Quaternion.identity;
				itemCardObject.AddComponent<UIPanel>();
				itemCardObject.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Removes the consumed material card from the local data and from the player list, then
	/// re-sorts and redraws the list; it runs after the effect delay.
	/// </summary>
	private void UpdateEvolutionCardData()
	{
		GameManager.Instance.DeletePlayerCard(MaterialCardID);
		TeamManagingMain.Instance.AllPlayerScript.RemoveCard(MaterialCardID);
		GameManager.Instance.CheckMySingleLeagueBestPlayer(MaterialCardID);
		TeamManagingMain.Instance.AllPlayerScript.SortByCurrentType();
		TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
	}

	private void EvolutionButtonDown()
	{
		// Passes this object and the handler name ClickChargeBasicOK to the gold cost popup,
		// together with the current cost.
		TeamManagingMain.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.GOLD, base.gameObject, GameManager.Instance.GetLocalizationSystemTxt(1550), string.Empty, cost, "ClickChargeBasicOK");
	}

	private void ClickChargeBasicOK()
	{
		// Closes the cost popup first, then submits the current selection deck data with no slot
		// target; ReqEvolutionPlayerCard runs as the callback of that save.
		TeamManagingMain.Instance.OpenCostBasePopup(false, CostCheckPopup.ChargeState.GOLD, base.gameObject, string.Empty, string.Empty, cost, "ClickChargeBasicOK");
		TeamManagingMain instance = TeamManagingMain.Instance;
		long[] selectionPlayerCardID = TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID;
		long deckSeasonType_SlotIndex = -1L;
		int playerSlotType = -1;
		instance.UpdateChangeData(selectionPlayerCardID, deckSeasonType_SlotIndex, playerSlotType, 0, false, new NetManager.CallBackFunc(ReqEvolutionPlayerCard));
	}

	public bool AddEvolutionCard(long playerID)
	{
		// Passing the current material ID deselects it and returns false, so a second tap on the
		// same card acts as a toggle.
		if (MaterialCardID == playerID)
		{
			SelectMaterialPlayerCard.gameObject.SetActive(false);
			EvolutionCardCount = 0;
			MaterialCardID = -1L;
			TeamManagingMain.Instance.AllPlayerScript.DeleteSelectCheckSprite(playerID);
			btn_Evolution.isEnabled = false;
			MaterialCardInfo = null;
			return false;
		}
		// Only one material at a time: any other card is refused while one is set, including one
		// auto-picked by UpdateEvolutionItemCard.
		if (MaterialCardInfo != null)
		{
			return false;
		}
		GameManager.PlayerInfo myPlayerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(playerID);
		if (myPlayerCardInfo == null)
		{
			return false;
		}
		if (playerID == -1)
		{
			return false;
		}
		if (SelectCardID == playerID)
		{
			return false;
		}
		// The material must share the selected card's origin table index.
		if (SelectCardInfo.tableOriginCardInfo.index != myPlayerCardInfo.tableOriginCardInfo.index)
		{
			return false;
		}
		// Locked cards are refused with a warning, while cards for which IsDevelop is true are
		// refused silently.
		if (TeamManagingMain.Instance.IsCardLock(playerID))
		{
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(1618), GameManager.Instance.GetLocalizationSystemTxt(1619), string.Empty, 1);
			return false;
		}
		if (TeamManagingMain.Instance.IsDevelop(playerID))
		{
			return false;
		}
		MaterialCardID = playerID;
		MaterialCardInfo = myPlayerCardInfo;
		SelectMaterialPlayerCard.gameObject.SetActive(true);
		SelectMaterialPlayerCard.MakePlayerCard(MaterialCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
		// Enables the button when the evolvable check for the selected card passes; this path does
		// not disable it otherwise.
		if (TeamManagingMain.Instance.FindEvolvableChaeck(0L, SelectCardInfo))
		{
			btn_Evolution.isEnabled = true;
		}
		return true;
	}

	private void AddEvolutionCard_new(GameManager.PlayerInfo playerInfo = null)
	{
		// With no candidate the material view still appears, built from the selected card's origin
		// index at level 1, and the how-to-get button is shown; MaterialCardID stays -1.
		if (playerInfo == null)
		{
			MaterialCardID = -1L;
			MaterialCardInfo = null;
			SelectMaterialPlayerCard.gameObject.SetActive(true);
			SelectMaterialPlayerCard.MakePlayerCard(SelectCardInfo.tableOriginCardInfo.index, 1, SelectCardInfo.condition, TeamManagingMain.Instance.ChangeUniform);
			obj_HowToGet_PlayerCard.SetActive(true);
		}
		else
		{
			// A real candidate fills the selection state and gets a check mark in the player list.
			MaterialCardID = playerInfo.uniqId;
			MaterialCardInfo = playerInfo;
			SelectMaterialPlayerCard.gameObject.SetActive(true);
			SelectMaterialPlayerCard.MakePlayerCard(MaterialCardInfo, TeamManagingMain.Instance.ChangeUniform, false);
			obj_HowToGet_PlayerCard.SetActive(false);
			TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(playerInfo.uniqId);
		}
	}

	public void UpdateEvolutionItemCard()
	{
		// Materials come from the table row for the next grade, so a grade 3 card reads row 4.
		GameManager.EvolutionGlobal evolutionGlobalTable = GameManager.Instance.GetEvolutionGlobalTable(SelectCardInfo.tableOriginCardInfo.grade + 1);
		MaterialItemCode.Clear();
		// The three slots follow one pattern. Code 0 hides the item view and its how-to-get
		// button. Otherwise the card is drawn, the code is appended, and the how-to-get button
		// shows only when the evolvable check for that slot number fails.
		if (evolutionGlobalTable.itemCode_1 != 0)
		{
			MaterialItem_CardList[0].MakeCard(evolutionGlobalTable.itemCode_1);
			MaterialItem_CardList[0].gameObject.SetActive(true);
			MaterialItemCode.Add(evolutionGlobalTable.itemCode_1);
			if (TeamManagingMain.Instance.FindEvolvableChaeck(0L, 1, SelectCardInfo))
			{
				obj_HowToGet_Material[0].SetActive(false);
			}
			else
			{
				obj_HowToGet_Material[0].SetActive(true);
			}
		}
		else
		{
			MaterialItem_CardList[0].gameObject.SetActive(false);
			obj_HowToGet_Material[0].SetActive(false);
		}
		if (evolutionGlobalTable.itemCode_2 != 0)
		{
			MaterialItem_CardList[1].MakeCard(evolutionGlobalTable.itemCode_2);
			MaterialItem_CardList[1].gameObject.SetActive(true);
			MaterialItemCode.Add(evolutionGlobalTable.itemCode_2);
			if (TeamManagingMain.Instance.FindEvolvableChaeck(0L, 2, SelectCardInfo))
			{
				obj_HowToGet_Material[1].SetActive(false);
			}
			else
			{
				obj_HowToGet_Material[1].SetActive(true);
			}
		}
		else
		{
			MaterialItem_CardList[1].gameObject.SetActive(false);
			obj_HowToGet_Material[1].SetActive(false);
		}
		if (evolutionGlobalTable.itemCode_3 != 0)
		{
			MaterialItem_CardList[2].MakeCard(evolutionGlobalTable.itemCode_3);
			MaterialItem_CardList[2].gameObject.SetActive(true);
			MaterialItemCode.Add(evolutionGlobalTable.itemCode_3);
			if (TeamManagingMain.Instance.FindEvolvableChaeck(0L, 3, SelectCardInfo))
			{
				obj_HowToGet_Material[2].SetActive(false);
			}
			else
			{
				obj_HowToGet_Material[2].SetActive(true);
			}
		}
		else
		{
			MaterialItem_CardList[2].gameObject.SetActive(false);
			obj_HowToGet_Material[2].SetActive(false);
		}
		// Auto-picks a material that has the same origin index, is not the selected card, is not
		// IsEvolution, is unlocked and is in no multi deck slot. The lowest level wins, then the
		// lowest exp, and on a full tie the first card met stays. Levels 5, 3 (exp 80) and 3 (exp
		// 20) pick the level 3 card with exp 20.
		GameManager.PlayerInfo playerInfo = null;
		foreach (KeyValuePair<long, object> item in GameManager.Instance.myAllPlayerCardMap)
		{
			GameManager.PlayerInfo candidateInfo = item.Value as GameManager.PlayerInfo;
			if (SelectCardInfo.tableOriginCardInfo.index == candidateInfo.tableOriginCardInfo.index && SelectCardID != item.Key && !candidateInfo.IsEvolution && !TeamManagingMain.Instance.IsCardLock(candidateInfo.uniqId) && TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(candidateInfo.uniqId) == -1)
			{
				if (playerInfo == null)
				{
					playerInfo = candidateInfo;
				}
				else if (playerInfo.level > candidateInfo.level)
				{
					playerInfo = candidateInfo;
				}
				else if (playerInfo.level == candidateInfo.level && playerInfo.exp > candidateInfo.exp)
				{
					playerInfo = candidateInfo;
				}
			}
		}
		AddEvolutionCard_new(playerInfo);
		// Enables the button only at max level with the evolvable check passing; it never disables
		// it and leaves that to Initialize.
		if (TeamManagingMain.Instance.FindEvolvableChaeck(0L, SelectCardInfo) && SelectCardInfo.level == SelectCardInfo.maxLevel)
		{
			btn_Evolution.isEnabled = true;
		}
	}

	private void StartEffectMaterial()
	{
		// Swaps the material card and each visible item slot for its effect object, logs the lost
		// card, and deletes the used item cards from local data before the delayed cleanup.
		SelectMaterialPlayerCard.gameObject.SetActive(false);
		obj_MaterialCardEffect[0].SetActive(true);
		FenretoLogManager.Instance.LostPlayerCard(4, MaterialCardID);
		// Index i walks the fixed display slots, shown only for a nonzero code, and effects i+1.
		for (int i = 0; i < MaterialItem_CardList.Length; i++)
		{
			if (MaterialItem_CardList[i].gameObject.activeSelf)
			{
				MaterialItem_CardList[i].gameObject.SetActive(false);
				obj_MaterialCardEffect[i + 1].SetActive(true);
			}
		}
		foreach (int item in MaterialItemCode)
		{
			GameManager.Instance.DeleteMyItemCard(item);
		}
		// The collider stays up for the one-second effect and is turned off in EffectMaterialEnd.
		obj_EffectCollider.SetActive(true);
		StartCoroutine(EffectMaterialEnd());
	}

	private IEnumerator EffectMaterialEnd()
	{
		// After one second it refreshes the top bar, clears the list selection marks, removes the
		// material card data and closes the panel; CloseButtonDown runs Reset, which turns the
		// effects off.
		yield return new WaitForSeconds(1f);
		obj_EffectCollider.SetActive(false);
		GameManager.Instance.UpdateTopBar();
		TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
		TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
		UpdateEvolutionCardData();
		CloseButtonDown();
	}

	private void ReqEvolutionPlayerCard(bool bSuccess, int resultValue)
	{
		// Ignored while a server reply is pending; the wait is registered by WaitServerRecv below
		// and completed in EvolutionPlayerCardResult under the same key.
		if (TeamManagingMain.Instance.bWaitServerReceive)
		{
			return;
		}
		if (bSuccess)
		{
			int deckIndex = -1;
			// The server receives the current deck's server index when the card is in the current
			// multi deck slot. Otherwise it receives the card's multi deck slot plus one, or 0 if
			// the card is in none; slot 2 gives 3.
			if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(SelectCardID))
			{
				deckIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex();
			}
			else
			{
				deckIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(SelectCardID);
				if (deckIndex == -1)
				{
					deckIndex = 0;
				}
				else
				{
					deckIndex++;
				}
			}
			// Sends both cards, the item codes, the server slot of SelectCardSlotIndex and the
			// team power from the saved change data; EvolutionPlayerCardResult handles the reply.
			NetManager.Instance.PlayerCardGradeUpRequestByExp(EvolutionPlayerCardResult, SelectCardID, SelectCardInfo, MaterialCardID, MaterialCardInfo, MaterialItemCode, TeamManagingMain.GetPlayerServerSlotIndex(SelectCardSlotIndex), TeamManagingMain.Instance.GetChangeDataResultTeamPower(), deckIndex);
			TeamManagingMain.Instance.WaitServerRecv("WebReqGradeUpPlayer");
		}
	}

	public void EvolutionPlayerCardResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			TeamManagingMain.Instance.CompleteServerRecv("WebReqGradeUpPlayer");
			// On success the slot index resets and the consume effect starts; the price for the
			// log is recomputed the same way Initialize computes cost.
			SelectCardSlotIndex = -1;
			StartEffectMaterial();
			SoundManager.Instance.PlaySound(1379, 0f, 1f);
			MissionManager.Instance.TryManyEvolutionCard();
			int evolutionTime = SelectCardInfo.tableOriginCardInfo.evolutionTime;
			int gradeUpGoldCost = TeamManagingMain.Instance.GetGradeUpGoldCost(SelectCardInfo.tableOriginCardInfo.grade);
			float salePercent = MultiSetDeckManager.Instance.GetEffect_EvolutionSalePercent();
			if (salePercent > 0f)
			{
				gradeUpGoldCost -= Mathf.FloorToInt(gradeUpGoldCost * salePercent * 0.01f);
			}
			FenretoLogManager.Instance.PlayerGradeUp_Global(SelectCardID, MaterialCardID, MaterialItemCode.ToArray(), gradeUpGoldCost, evolutionTime);
		}
	}

	public void Reset()
	{
		// Clears the material selection and the effects, then returns the team screen from
		// evolution mode to the selection view; SelectCardID and SelectCardInfo keep their values.
		EvolutionCardCount = 0;
		EvolutionCardGrade = 0;
		MaterialCardID = -1L;
		MaterialCardInfo = null;
		if (SelectMaterialPlayerCard != null)
		{
			SelectMaterialPlayerCard.gameObject.SetActive(false);
		}
		for (int i = 0; i < 4; i++)
		{
			obj_MaterialCardEffect[i].SetActive(false);
		}
		TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
		TeamManagingMain.Instance.bPlayerEvolution = false;
		TeamManagingMain.Instance.ClearSelectionCard();
		TeamManagingMain.Instance.AllPlayerScript.DeleteSelectingText();
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
	}

	public void CloseButtonDown()
	{
		// Runs Reset first, then hides the multi deck slot markers and the panel itself; it is
		// also the last step of the effect coroutine.
		Reset();
		TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
		base.gameObject.SetActive(false);
	}

	public void SetEvolutionCardData(long id, int newCardCode)
	{
	}

	public void Click_GetPlaceInformation(GameObject obj)
	{
		// The player card button opens the card variant of the popup, and each material button
		// opens the item variant anchored to its slot's parent object.
		if (obj_HowToGet_PlayerCard == obj)
		{
			Open_GetPlaceInformation(false);
		}
		else if (obj_HowToGet_Material[0] == obj)
		{
			// The first material slot is shown only when its code is the first packed entry in
			// MaterialItemCode; the other slots read their codes from the table row.
			Open_GetPlaceInformation(true, obj_parent[2], MaterialItemCode[0]);
		}
		else if (obj_HowToGet_Material[1] == obj)
		{
			Open_GetPlaceInformation(true, obj_parent[3], GameManager.Instance.GetEvolutionGlobalTable(SelectCardInfo.tableOriginCardInfo.grade + 1).itemCode_2);
		}
		else if (obj_HowToGet_Material[2] == obj)
		{
			Open_GetPlaceInformation(true, obj_parent[4], GameManager.Instance.GetEvolutionGlobalTable(SelectCardInfo.tableOriginCardInfo.grade + 1).itemCode_3);
		}
	}

	private void Open_GetPlaceInformation(bool itemCard, GameObject obj = null, int itemListIndex = -1)
	{
		// The popup is created once under this panel and reused; Escape handling calls its
		// Click_Close at order 140.
		if (getPlacePopup == null)
		{
			GameObject original = (UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/PlayerGetPlaceInformation")) as GameObject);
			if (original != null)
			{
				original.gameObject.transform.parent = base.transform;
				original.transform.localScale = Vector3.one;
				original.transform.localRotation = Quaternion.identity;
				getPlacePopup = original.GetComponent<PlayerGetPlaceInfomationPopup>();
				EscapeEventObject escapeEventObject = original.AddComponent<EscapeEventObject>();
				escapeEventObject.target = original;
				escapeEventObject.functionName = "Click_Close";
				escapeEventObject.order = 140;
			}
		}
		if (!itemCard)
		{
			// The card popup uses a fixed position, while item popups sit 320 units right of the
			// clicked slot's parent x.
			getPlacePopup.gameObject.transform.localPosition = new Vector3(5f, -72f, -100f);
			getPlacePopup.Initialize(SelectCardInfo.tableOriginCardInfo, false);
		}
		else
		{
			getPlacePopup.gameObject.transform.localPosition = new Vector3(320f + obj.transform.localPosition.x, -72f, -100f);
			// itemListIndex carries an item code here, since every caller passes one.
			getPlacePopup.Initialize(itemListIndex);
		}
	}
}
