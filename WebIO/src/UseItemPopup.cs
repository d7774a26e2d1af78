/*
 * Shows a popup for one consumable item, made up of a card display, a use button, an optional buy
 * button and an explanation label. Each Open method stores the item code and popup kind, then runs
 * the same steps: create the card display if needed, find the owned count in GameManager's item
 * list, draw the card, enable use when enough are owned, show the buy button from the item's
 * function-card entry, and fill in the explanation. The button handlers read that stored state.
 * Use either applies a level-up lucky card or sends a server request for an extend item, whose
 * reply raises a cost or slot limit, while buy and cancel hand off to other popups. Close hides
 * the popup but keeps the stored code and kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class UseItemPopup : MonoBehaviour {
	/// <summary>
	/// Card display created on the first open by LoadItemBaseObject and reused afterwards. Refresh
	/// calls MakeCard on it without creating it, so Refresh depends on some Open method having run
	/// first.
	/// </summary>
	ItemCardBase ItemCard = null;
	
	public  UILabel Explain_Label;

	public UILabel UseItemTitle_Label;
	public UILabel UseItemTopNotice_Label;

	public UIButton UseItem_Button;
	public UIButton UseItemBuy_Button;

	/// <summary>
	/// Written by OpenPotentialDev and OpenLeaderShipDev; OpenPotentialDev reads it, where true
	/// picks the development item code and false the reset item code.
	/// </summary>
	bool bDevOrReset;
	/// <summary>
	/// Item code the popup currently shows. Refresh, the buy button and the extend-use flow all act
	/// on it, and a successful extend use sets it to -1.
	/// </summary>
	int ItemCardCode;

	/// <summary>
	/// Records which flow opened the popup. It decides what the use and cancel buttons do, which
	/// detail popup a potential result is routed to, and which localized text extend items get in
	/// SetExplain.
	/// </summary>
	TeamManagingMain.PopupType OpenPopupType;
	/// <summary>
	/// Card ID kept by OpenPotentialDev and OpenLeaderShipDev so that UpdatePotenDevOpenData and
	/// the cancel path can find the same card again later.
	/// </summary>
	long SelectCardID;

	/// <summary>
	/// Fixed item codes compared against itemCard.GetItemCode() in the owned list. Being public
	/// static, they are shared by every instance, so changing one changes the item every popup of
	/// that kind uses.
	/// </summary>
	public static int PotentialDevItemCode = 400003;
	public static int PotentialInitItemCode = 400002;
	public static int LeaderShipDevItemCode = 400016;
	public static int AbilityRedistributeItemCode = 400004;
	public static int LevelupLuckyItemCode = 400005;
	public static int CombineLuckyItemCode = 400010;
	public static int PlusLevelupInitItemCode = 400028;
	public static int RareLevelupInitItemCode = 400027;
	public static int EliteLevelupInitItemCode = 400029;
	public static int MasterLevelupInitItemCode = 400030;
	public static int LegendLevelupInitItemCode = 400031;

	// Use this for initialization
	void Start () {
		// Start runs once per component, so this sound plays when the popup first becomes active,
		// not on later reopens.
		SoundManager.Instance.PlaySound(1000);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Creates the card display only once; later calls leave the existing instance and its
	/// placement untouched.
	/// </summary>
	void LoadItemBaseObject()
	{
		if(ItemCard == null) {
			// The prefab is loaded and cloned, then parented under this popup so it is shown and
			// hidden together with it.
			GameObject obj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			obj = Object.Instantiate(obj) as GameObject;
			
			ItemCard = obj.GetComponent<ItemCardBase>();
			ItemCard.transform.parent = this.gameObject.transform;
			// The card sits at a fixed offset left of the popup's centre at 0.65 scale; rotation
			// is reset so it takes the parent's orientation.
			ItemCard.transform.localPosition = new Vector3(-180f, 58f, -50f);
			ItemCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
			ItemCard.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// The owned count is the remainCount of the first entry in myAllItemCardList with this code,
	/// or 0 when none matches; use is enabled only for a nonzero count.
	/// </summary>
	public void OpenLevelupLucky()
	{
		LoadItemBaseObject();

		int OwnAmount = 0;
		ItemCardCode = LevelupLuckyItemCode;
		OpenPopupType = TeamManagingMain.PopupType.LEVELUPLUCKY;

		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));

		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}

		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			// Only the entry whose key equals ItemCardCode is looked at, and a nonzero popup_buy
			// shows the buy button. When no key matches, the button keeps the active state left by
			// the previous open.
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}

		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Unlike the opens that scan the owned list, this one takes the owned count from the caller,
	/// and use is enabled for any count other than 0. devOrReset picks development or reset for
	/// both the popup kind and the item code.
	/// </summary>
	public void OpenPotentialDev(long cardID, int count, bool devOrReset)
	{
		// Saved first so that UpdatePotenDevOpenData and CancelButtonDown can look the card up
		// again.
		SelectCardID = cardID;

		LoadItemBaseObject();

		if (devOrReset == true)
		{
			OpenPopupType = TeamManagingMain.PopupType.POTENTIALDEV;
		} 
		else
		{
			OpenPopupType = TeamManagingMain.PopupType.POTENTIALINIT;
		}
		bDevOrReset = devOrReset;
		
		if (bDevOrReset)
			ItemCardCode = UseItemPopup.PotentialDevItemCode;
		else
			ItemCardCode = UseItemPopup.PotentialInitItemCode;



		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));

		//사용할수 있는지 여부
		if (count == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}

		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}

		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Re-opens the development popup for the saved card with a fresh count from the owned list. If
	/// the list holds no development item, nothing is redrawn.
	/// </summary>
	public void UpdatePotenDevOpenData()
	{
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList)
		{
			if (item.itemCard.GetItemCode() == PotentialDevItemCode)
			{
				// Passing true always selects development, so a popup that was opened in reset
				// mode switches to development here.
				OpenPotentialDev(SelectCardID, item.remainCount, true);
				break;
			}
		}
	}

	/// <summary>
	/// A count of -1, the default, means the caller gave no count, and the owned count is read from
	/// the list instead.
	/// </summary>
	public void OpenLeaderShipDev(long cardID, int count = -1)
	{
		SelectCardID = cardID;
		LoadItemBaseObject();

		if (count == -1) {
			foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
				if (item.itemCard.GetItemCode() == LeaderShipDevItemCode) {
					// OpenUseItemPopup(true) is reached only when a leadership item entry exists
					// in the owned list.
					TeamManagingMain.Instance.OpenUseItemPopup(true);
					count = item.remainCount;
					break;
				}
			}
		}

		OpenPopupType = TeamManagingMain.PopupType.LEADERSHIPDEV;

		bDevOrReset = true;
		ItemCardCode = LeaderShipDevItemCode;

		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (count == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	public void OpenRedistributeAbility(int type = 0)
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.REDISTRIBUTEABILITY;
		
		int OwnAmount = 0;
		ItemCardCode = AbilityRedistributeItemCode;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == AbilityRedistributeItemCode)
			{
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0)
		{
			UseItem_Button.isEnabled = false;
		}
		else
		{
			UseItem_Button.isEnabled = true;
		}
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}

		// type chooses the notice above the card: 0 and 1 each show a fixed Korean progress notice
		// for the two redistribution modes, and any other value hides it. Close clears and hides
		// this notice again.
		if (type == 0)
		{
			this.UseItemTopNotice_Label.gameObject.SetActive(true);
			this.UseItemTopNotice_Label.text = "(일반 재분배 진행 중)";
		}
		else if (type == 1)
		{
			this.UseItemTopNotice_Label.gameObject.SetActive(true);
			this.UseItemTopNotice_Label.text = "(전체 재분배 진행 중)";
		}
		else
		{
			this.UseItemTopNotice_Label.gameObject.SetActive(false);
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	public void OpenCombineLucky()
	{
		LoadItemBaseObject();

		OpenPopupType = TeamManagingMain.PopupType.COMBINELUCKY;

		int OwnAmount = 0;
		// UseItemButtonDown does nothing for this kind beyond closing; the combine popup gets the
		// card only through UseCombineLuckyCard.
		ItemCardCode = CombineLuckyItemCode;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		

		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));

		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}

		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}

		//설명
		SetExplain(ItemCardCode);
	}

	public void OpenCostExtend()
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.COST_EXTEND;
		
		int OwnAmount = 0;
		// The extend item codes are written as literals here and again in UseExtendItem and
		// UseExtendItemResult, so all of these places must change together.
		ItemCardCode = 700002;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}

		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}


		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}


	public void OpenPlayerSlotExtend()
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.PLYAER_SLOT_EXTEND;
		
		int OwnAmount = 0;
		ItemCardCode = 700001;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}
		
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}
	
	public void OpenItemSlotExtend()
	{
		LoadItemBaseObject();

		OpenPopupType = TeamManagingMain.PopupType.ITEM_SLOT_EXTEND;
		
		int OwnAmount = 0;
		ItemCardCode = 700003;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}
		
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Grades 2 to 5 map to their level-up reset codes. Any other grade, including 1, leaves
	/// ItemCardCode as the previous open set it, so the popup shows that earlier item.
	/// </summary>
	public void OpenItemLevelUpInit(int grade)
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.INIT_LEVELUP;
		
		int OwnAmount = 0;
		switch (grade)
		{
		case 2:
			ItemCardCode = RareLevelupInitItemCode;
			break;

		case 3:
			ItemCardCode = EliteLevelupInitItemCode;
			break;

		case 4:
			ItemCardCode = MasterLevelupInitItemCode;
			break;

		case 5:
			ItemCardCode = LegendLevelupInitItemCode;
			break;
		}
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		

		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Cancelling this kind opens the cash-payment version of the plus level-up reset in the
	/// level-up popup.
	/// </summary>
	public void OpenItemPlusLevelUpInit()
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.INIT_LEVELUPPLUS;
		
		int OwnAmount = 0;
		ItemCardCode = PlusLevelupInitItemCode;

		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount == 0) {
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}
		
		
		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// The item code comes from the caller, and use needs at least needItemCount owned rather than
	/// just one.
	/// </summary>
	public void OpenMasterEvolutionMaterialItem(int itemCode, int needItemCount)
	{
		LoadItemBaseObject();
		
		OpenPopupType = TeamManagingMain.PopupType.MASTER_EVOLUTION_MATERIAL_ITEM;
		
		int OwnAmount = 0;
		ItemCardCode = itemCode;
		
		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}
		
		
		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));
		
		//사용할수 있는지 여부
		if (OwnAmount < needItemCount) {
			// For example, 2 owned with 3 needed disables use, while 3 owned enables it.
			UseItem_Button.isEnabled = false;
		}
		else {
			UseItem_Button.isEnabled = true;
		}

		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap) {
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode) {
				if (ifc.popup_buy != 0) {
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else {
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Redraws for the current ItemCardCode without changing OpenPopupType. It tests the owned
	/// count against 0 only, so the need count from OpenMasterEvolutionMaterialItem is no longer
	/// applied.
	/// </summary>
	public void Refresh()
	{
		int OwnAmount = 0;

		//아이템 갯수정보 업데이트
		foreach (GameManager.ItemCardInfo item in GameManager.Instance.myAllItemCardList) {
			if (item.itemCard.GetItemCode() == ItemCardCode) {
				OwnAmount = item.remainCount;
				break;
			}
		}

		//값 셋팅
		ItemCard.MakeCard(ItemCardCode, TeamManagingMain.Instance.GetItemTotalCount(ItemCardCode));

		//사용할수 있는지 여부
		if (OwnAmount == 0)
		{
			UseItem_Button.isEnabled = false;
		}
		else
		{
			UseItem_Button.isEnabled = true;
		}

		//구매여부
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.itemFunctionCardMap)
		{
			GameManager.ItemFunctionCard ifc = shop.Value as GameManager.ItemFunctionCard;
			if (shop.Key == ItemCardCode)
			{
				if (ifc.popup_buy != 0)
				{
					UseItemBuy_Button.gameObject.SetActive(true);
				}
				else
				{
					UseItemBuy_Button.gameObject.SetActive(false);
				}
				break;
			}
		}

		//설명
		SetExplain(ItemCardCode);
	}

	/// <summary>
	/// Chooses the explanation layout by the item type of code. Pack, uniform and shoes show the
	/// title with empty text. Function items get the card's explanation text and are left unchanged
	/// when no function card is found. Extend items hide the title and take a localized text chosen
	/// by OpenPopupType, so callers set that field before this runs. Other types, and an extend
	/// item opened as COST_EXTEND, change nothing here.
	/// </summary>
	void SetExplain(int code)
	{
		GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(code);

		switch (itemType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			this.UseItemTitle_Label.gameObject.SetActive(true);
			Explain_Label.text = string.Empty;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
			GameManager.ItemFunctionCard card = GameManager.Instance.GetItemFunctionCard(code);
			if (card != null) { 
				this.UseItemTitle_Label.gameObject.SetActive(true);
				Explain_Label.transform.localPosition = new Vector3(118f, -18.5f, -191f);
		        Explain_Label.lineWidth = 380;
				Explain_Label.text = card.explanation;
			}
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION:
			switch (OpenPopupType)
			{
			case TeamManagingMain.PopupType.PLYAER_SLOT_EXTEND:
				this.UseItemTitle_Label.gameObject.SetActive(false);

		        // With the title hidden, the label moves up from the y of -18.5 used for function
		        // items to 95.
		        Explain_Label.transform.localPosition = new Vector3(95f, 95f, -191f);
				Explain_Label.lineWidth = 380;
				Explain_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2532);
				break;
			case TeamManagingMain.PopupType.ITEM_SLOT_EXTEND:
				this.UseItemTitle_Label.gameObject.SetActive(false);

		        Explain_Label.transform.localPosition = new Vector3(95f, 95f, -191f);
				Explain_Label.lineWidth = 380;
				Explain_Label.text = GameManager.Instance.GetLocalizationSystemTxt(2533);
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Presses are ignored while a server reply is pending, and during a tutorial unless
	/// Progress(false) returns true. Only level-up lucky and the three extend kinds act; every
	/// other kind just closes.
	/// </summary>
	void UseItemButtonDown()
	{
		if (TeamManagingMain.Instance.bWaitServerReceive == true) return;
		if (TutorialManager.Instance.isRunning() == true && TutorialManager.Instance.Progress(false) == false) return;

		if (OpenPopupType ==TeamManagingMain.PopupType.LEVELUPLUCKY)
		{
			UseLevelUpLuckyCard();
		}
		else if (OpenPopupType == TeamManagingMain.PopupType.COST_EXTEND
			|| OpenPopupType == TeamManagingMain.PopupType.PLYAER_SLOT_EXTEND
			|| OpenPopupType == TeamManagingMain.PopupType.ITEM_SLOT_EXTEND)
		{
			UseExtendItem(ItemCardCode);
		}
		
		// The popup closes right after UseExtendItem sends its request, before the reply arrives;
		// UseExtendItemResult then closes it again.
		Close();
	}

	/// <summary>
	/// Reply for potential requests. On success, ItemCardCode goes to the player or manager detail
	/// popup according to OpenPopupType. The "ChangePlayer" wait is completed whether or not the
	/// request succeeded.
	/// </summary>
	void UpdatePotentialRequest(bool bSuccess, int resultValue)
	{
		if (bSuccess == true)
		{
			switch (this.OpenPopupType)
			{
			case TeamManagingMain.PopupType.POTENTIALDEV:
				TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.UpdatePotentialRequest(this.ItemCardCode);
				break;
				
			case TeamManagingMain.PopupType.LEADERSHIPDEV:
				TeamManagingMain.Instance.CardDetail.ManagerCardDetailPopupScript.UpdatePotentialRequest(this.ItemCardCode);
				break;

			case TeamManagingMain.PopupType.POTENTIALINIT:
				TeamManagingMain.Instance.CardDetail.PlayerCardDetailPopupScript.InitializePotentialRequest(this.ItemCardCode);
				break;
			}
		}

		TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
	}
	
	void RedistAbilityRequest(bool bSuccess, int resultValue)
	{
		if (bSuccess == true)
		{
		}
	}
	
	/// <summary>
	/// Reply for UseExtendItem. It first releases the same wait key that UseExtendItem set, on
	/// success and failure alike. On success, and only for card type 12, it raises the matching
	/// limit by TeamManagingMain's configured amount and refreshes that view; for example, 700004
	/// adds CostExtend3Count to myLimitCost.v.
	/// </summary>
	void UseExtendItemResult(bool bSuccess, int resultValue)
	{
		TeamManagingMain.Instance.CompleteServerRecv("WebReqUseItemRequest");

		if(bSuccess)
		{
			byte itemType = ChaGuPacketLib.Define.CardType.GetCardType(ItemCardCode);
			if (itemType == 12)
			{
				if (this.ItemCardCode == 700002)
				{
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend1Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
				}
				else if (this.ItemCardCode == 700004)
				{
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend3Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
				}
				else if (this.ItemCardCode == 700005)
				{
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend5Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
				}
				else if (this.ItemCardCode == 700006)
				{
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend10Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
				}
				else if (this.ItemCardCode == 700001)
				{
					GameManager.Instance.myLimitPlayerSlot.v += TeamManagingMain.Instance.PlayerSlotExtendCount;
					TeamManagingMain.Instance.AllPlayerScript.UpdateOwnCardCount();
				}
				else if (this.ItemCardCode == 700003)
				{
					GameManager.Instance.myLimitItemSlot.v += TeamManagingMain.Instance.ItemSlotExtendCount;
					TeamManagingMain.Instance.ItemMainScript.UpdateOwnCardCount();
				}
			}

			// Set to -1 only after a successful use; on failure the code stays as it was.
			ItemCardCode = -1;
		}

		Close();
	}

	/// <summary>
	/// Hands the lucky card to the combine popup and closes.
	/// </summary>
	void UseCombineLuckyCard()
	{
		TeamManagingMain.Instance.PlayerCombinePopupScript.AddLuckyCard();
		Close();
	}

	/// <summary>
	/// Unlike UseCombineLuckyCard, this does not close the popup itself; UseItemButtonDown closes
	/// it after this returns.
	/// </summary>
	void UseLevelUpLuckyCard()
	{
		TeamManagingMain.Instance.PlayerLevelUpPopupScript.AddLuckyCard();
	}

	/// <summary>
	/// Checks the cap before asking the server. Cost items may not lift myLimitCost.v past 220, and
	/// slot items may not lift a slot limit past 200. For example, a cost of 218 with 700004 gives
	/// 221, which is over 220, so notice 1724 shows and nothing is sent. Codes not listed skip the
	/// check.
	/// </summary>
	void UseExtendItem(int itemCode)
	{
		if(itemCode == 700002)
		{
			if(GameManager.Instance.myLimitCost.v + 1 > 220)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1724);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		else if(itemCode == 700004)
		{
			if(GameManager.Instance.myLimitCost.v + 3 > 220)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1724);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		else if(itemCode == 700005)
		{
			if(GameManager.Instance.myLimitCost.v + 5 > 220)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1724);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		else if(itemCode == 700006)
		{
			if(GameManager.Instance.myLimitCost.v + 10 > 220)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1724);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		else if(itemCode == 700001)
		{
			// Slot items are checked in steps of 50: at 151, adding 50 gives 201, which is over
			// 200, so the notice shows.
			if(GameManager.Instance.myLimitPlayerSlot.v + 50 > 200)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1725);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		else if(itemCode == 700003)
		{
			if(GameManager.Instance.myLimitItemSlot.v + 50 > 200)
			{
				string msg = GameManager.Instance.GetLocalizationSystemTxt(1726);
				TeamManagingMain.Instance.OpenNoticePopup(msg);
				Close();
				return;
			}
		}
		// The request goes out only if shopMap has an entry whose itemIndex equals the code;
		// otherwise nothing is sent and no wait is registered. The wait is registered before the
		// request, so its key exists when UseExtendItemResult completes it.
		foreach (KeyValuePair<int, object> shop in GameManager.Instance.shopMap) {
			GameManager.Shop sp = shop.Value as GameManager.Shop;
			if (sp.itemIndex == itemCode) {
				TeamManagingMain.Instance.WaitServerRecv("WebReqUseItemRequest");
				NetManager.Instance.UseItemRequest(UseExtendItemResult, itemCode);
				break;				
			}
		}
	}

	/// <summary>
	/// When configShowShop is off, the block panel opens if one exists and no buy popup appears.
	/// Otherwise the buy popup opens with the current code and popup kind.
	/// </summary>
	void BuyItemButtonDown()
	{
		//구매안함
		if (GameManager.Instance.configShowShop == false) {
			if (GameManager.Instance.blockShopPopup != null) {
				GameManager.Instance.blockShopPopup.OpenPanel();
			}
			return;
		}
		TeamManagingMain.Instance.OpenBuyShopItem(true);
		TeamManagingMain.Instance.BuyShopItemPopup.Open(ItemCardCode, OpenPopupType);
	}

	/// <summary>
	/// For leadership and potential flows whose card is still found by SelectCardID, cancelling
	/// opens the gold-payment popup with that card's grade. Kinds with a bare break do nothing
	/// extra before closing.
	/// </summary>
	void CancelButtonDown() {
		switch (OpenPopupType) {
		case TeamManagingMain.PopupType.COMBINELUCKY:
			break;
		case TeamManagingMain.PopupType.COMBINEPRESERVE:
			break;
		case TeamManagingMain.PopupType.CONDITIONRECOVERY:
			break;
		case TeamManagingMain.PopupType.COST_EXTEND:
			break;
		case TeamManagingMain.PopupType.EVOLUTION_MATERIAL:
			break;
		case TeamManagingMain.PopupType.ITEM_SLOT_EXTEND:
			break;
		case TeamManagingMain.PopupType.LEADERSHIPDEV:
			GameManager.ManagerInfo manager = GameManager.Instance.GetMyManagerCardInfo(SelectCardID);
			if (manager != null) {
				TeamManagingMain.Instance.OpenUseGoldPopup(true);
				TeamManagingMain.Instance.UseGoldPopupScript.OpenLeaderShipDev(manager.tableOriginCardInfo.grade);
			}
			break;
		case TeamManagingMain.PopupType.LEVELUPLUCKY:
			break;
		case TeamManagingMain.PopupType.LEVELUPPRICESALE:
			break;
		case TeamManagingMain.PopupType.PLYAER_SLOT_EXTEND:
			break;
		case TeamManagingMain.PopupType.POTENTIALDEV:
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
			if (playerInfo != null) {
				TeamManagingMain.Instance.OpenUseGoldPopup(true);
				TeamManagingMain.Instance.UseGoldPopupScript.OpenPotentialDev(playerInfo.tableOriginCardInfo.grade);
			}
			break;
		case TeamManagingMain.PopupType.POTENTIALINIT:
			playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SelectCardID);
			if (playerInfo != null) {
				TeamManagingMain.Instance.OpenUseGoldPopup(true);
				TeamManagingMain.Instance.UseGoldPopupScript.OpenPotentialInit(playerInfo.tableOriginCardInfo.grade);
			}
			break;
		case TeamManagingMain.PopupType.REDISTRIBUTEABILITY:
			break;
		case TeamManagingMain.PopupType.INIT_LEVELUP:
			break;
		case TeamManagingMain.PopupType.INIT_LEVELUPPLUS:
			TeamManagingMain.Instance.PlayerLevelUpPopupScript.OpenInitPlusLeveupPopupUseCash();
			break;
		}
		
		// Cleared so that UpdatePotentialRequest and the use button no longer match the cancelled
		// flow.
		OpenPopupType = TeamManagingMain.PopupType.NONE;
		
		Close();
	}

	/// <summary>
	/// Clears the redistribution notice, shows the speech in the team-managing scene and hides the
	/// popup. ItemCardCode, OpenPopupType and the card display are kept for the next open or
	/// Refresh.
	/// </summary>
	void Close()
	{
		this.UseItemTopNotice_Label.gameObject.SetActive(false);
		this.UseItemTopNotice_Label.text = string.Empty;

		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
		}

		this.gameObject.SetActive(false);
	}
}
