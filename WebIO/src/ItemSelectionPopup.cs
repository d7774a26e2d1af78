/*
 * Shows a scrollable list of the player's uniform, shoes or ball item cards and lets the player
 * mount, unmount or exchange one. OpenPopup builds ItemDataList from GameManager's owned cards. A
 * fixed pool of 30 card objects then shows a window of that list. While the panel is dragged,
 * Update finds the direction, moves a whole row of cards from one edge to the other, and rotates
 * DragPanelCardObjectOrderIndex and DragPanelRollCounter so the window follows the list. The
 * selection is held both as an item code (SelectItemIndex) and as the highlighted card
 * (SelectItemItem), and the buttons act on these through TeamManagingMain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemSelectionPopup : MonoBehaviour
{
	private void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Builds the card pool once and starts with the identity order, where display position i is
	/// shown by pool card i. OpenPopup indexes DragPanelItem and expects every slot to be filled by
	/// this point.
	/// </summary>
	private void Initialize()
	{
		for (int i = 0; i < itemMaxCount; i++)
		{
			DragPanelItem[i] = CratePrefab();
			DragPanelCardObjectOrderIndex[i] = i;
		}
	}

	private void Update()
	{
		UpdateCardPosition();
	}

	/// <summary>
	/// Recycles rows while the list is longer than the pool. With maxPerLine 3 and the identity
	/// order, dragging up until pool card 0 passes tfTopDummy sets the bottom y to pool card 27's y
	/// minus cellHeight. The order is then rotated to start at 3, giving [3..29,0,1,2], the counter
	/// goes from 0 to 1, and pool cards 0 to 2 are moved below. The refresh then gives them list
	/// entries 30 to 32.
	/// </summary>
	private void UpdateCardPosition()
	{
		int moveDirection = IsPananlItemMoving();
		if (moveDirection == 0)
		{
			return;
		}
		if (moveDirection == 2)
		{
			int topRowStart = DragPanelCardObjectOrderIndex[0];
			if (DragPanelItem[topRowStart].transform.position.y >= tfTopDummy.transform.position.y)
			{
				// Reads the bottom row's y before the order is rotated; after the rotation, index
				// itemMaxCount - maxPerLine no longer points at that row.
				DragPanelBottomYPosition = DragPanelItem[DragPanelCardObjectOrderIndex[itemMaxCount - grid_Item.maxPerLine]].transform.localPosition.y - grid_Item.cellHeight;
				UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[grid_Item.maxPerLine]);
				// The counter normally rises by one row, but if it is already past Count /
				// maxPerLine it is pulled back to that value instead.
				if (ItemDataList.Count / grid_Item.maxPerLine < DragPanelRollCounter)
				{
					DragPanelRollCounter = ItemDataList.Count / grid_Item.maxPerLine;
				}
				else
				{
					DragPanelRollCounter++;
				}
				for (int i = 0; i < grid_Item.maxPerLine; i++)
				{
					// Assumes topRowStart + i stays inside the pool, which holds when the top row starts
					// at a multiple of maxPerLine.
					DragPanelItem[topRowStart + i].transform.localPosition = new Vector3(DragPanelItem[topRowStart + i].transform.localPosition.x, DragPanelBottomYPosition, DragPanelItem[topRowStart + i].transform.localPosition.z);
				}
			}
		}
		else if (moveDirection == 1)
		{
			// Stops when pool card 0 holds list entry 0 (slotIndex equals the list position set in
			// OpenPopup). This return also skips the data refresh at the end.
			if (DragPanelItem[0].data.slotIndex == 0)
			{
				return;
			}
			int bottomRowStart = DragPanelCardObjectOrderIndex[itemMaxCount - grid_Item.maxPerLine];
			if (DragPanelItem[bottomRowStart].transform.position.y <= tfBottomDummy.transform.position.y)
			{
				// Mirrors the upward case: the old bottom row goes one cellHeight above the
				// current top row and becomes the first row of the order.
				DragPanelTopYPosition = DragPanelItem[DragPanelCardObjectOrderIndex[0]].transform.localPosition.y + grid_Item.cellHeight;
				UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[itemMaxCount - grid_Item.maxPerLine]);
				DragPanelRollCounter--;
				if (DragPanelRollCounter < 0)
				{
					DragPanelRollCounter = 0;
				}
				for (int j = 0; j < grid_Item.maxPerLine; j++)
				{
					DragPanelItem[bottomRowStart + j].transform.localPosition = new Vector3(DragPanelItem[bottomRowStart + j].transform.localPosition.x, DragPanelTopYPosition, DragPanelItem[bottomRowStart + j].transform.localPosition.z);
				}
			}
		}
		// Runs on every frame that has movement, even when no row crossed a dummy. The two calls
		// must run in this order, because the second one permutes what the first one wrote.
		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
	}

	/// <summary>
	/// Rotates the order so that display position 0 maps to pool card nextFirstCard. The index
	/// wraps once, which suits values from 0 to 29: for example, 5 gives [5..29,0..4].
	/// </summary>
	private void UpdateDragPanelCardOrderIndex(int nextFirstCard)
	{
		for (int i = 0; i < itemMaxCount; i++)
		{
			if (nextFirstCard + i > itemMaxCount - 1)
			{
				DragPanelCardObjectOrderIndex[i] = nextFirstCard + i - itemMaxCount;
			}
			else
			{
				DragPanelCardObjectOrderIndex[i] = nextFirstCard + i;
			}
		}
	}

	/// <summary>
	/// Takes the data that UpdateDragPanelCardOrderCode wrote by display position and moves it onto
	/// the pool card that shows that position: display i goes to pool order[i]. Pool cards left
	/// with no data are hidden. The others are rebuilt with MakeItem and highlighted when they hold
	/// the selected item code.
	/// </summary>
	private void UpdateCardObjectData()
	{
		ItemSelectionPopup.ItemData[] orderedData = new ItemSelectionPopup.ItemData[itemMaxCount];
		for (int i = 0; i < itemMaxCount; i++)
		{
			orderedData[DragPanelCardObjectOrderIndex[i]] = DragPanelItem[i].data;
		}
		for (int j = 0; j < itemMaxCount; j++)
		{
			if (orderedData[j] == null)
			{
				DragPanelItem[j].gameObject.SetActive(false);
			}
			else
			{
				DragPanelItem[j].data = orderedData[j];
				DragPanelItem[j].MakeItem();
				DragPanelItem[j].gameObject.SetActive(true);
				if (SelectItemIndex == DragPanelItem[j].data.itemIndex)
				{
					DragPanelItem[j].Select(true);
				}
				else
				{
					DragPanelItem[j].Select(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns 0 for no movement, 1 when pool card 0's world y has dropped, and 2 when it has
	/// risen. Returns 0 as well when the list fits in the pool, because no recycling is needed
	/// then.
	/// </summary>
	private int IsPananlItemMoving()
	{
		if (ItemDataList.Count <= itemMaxCount)
		{
			return 0;
		}
		float moveDelta = PrevMovePosition - DragPanelItem[0].transform.position.y;
		// A change of more than 1 in one frame is taken as a jump, such as a position reset. The
		// reference is updated but no row is moved.
		if (Mathf.Abs(moveDelta) > 1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 0;
		}
		if (moveDelta > 0.1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 1;
		}
		if (moveDelta < -0.1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 2;
		}
		// Changes within ±0.1 leave PrevMovePosition as it is, so slow drags add up across frames
		// until they pass the threshold.
		return 0;
	}

	/// <summary>
	/// Fills DragPanelItem[i].data with list entry DragPanelRollCounter * maxPerLine + i, so the
	/// array is indexed by display position only until UpdateCardObjectData reorders it. With a
	/// counter of 2 and maxPerLine 3, display 0 gets entry 6. Positions past the end of the list
	/// get null.
	/// </summary>
	private void UpdateDragPanelCardOrderCode()
	{
		for (int i = 0; i < itemMaxCount; i++)
		{
			if (ItemDataList.Count > DragPanelRollCounter * grid_Item.maxPerLine + i)
			{
				ItemSelectionPopup.ItemData itemData = ItemDataList[DragPanelRollCounter * grid_Item.maxPerLine + i];
				if (itemData != null)
				{
					DragPanelItem[i].data = itemData;
					if (SelectItemIndex == DragPanelItem[i].data.itemIndex)
					{
						// The card that shows display position i is order[i], not i, so the
						// highlight is placed there and any earlier highlighted card is cleared.
						if (SelectItemItem != null && SelectItemItem != DragPanelItem[DragPanelCardObjectOrderIndex[i]])
						{
							SelectItemItem.Select(false);
						}
						DragPanelItem[DragPanelCardObjectOrderIndex[i]].Select(true);
						SelectItemItem = DragPanelItem[DragPanelCardObjectOrderIndex[i]];
					}
				}
				else
				{
					DragPanelItem[i].data = null;
				}
			}
			else
			{
				DragPanelItem[i].data = null;
			}
		}
	}

	/// <summary>
	/// Rebuilds the list for one item type and resets the scroll to the top. Uniforms and shoes get
	/// the default deck item as entry 0, and that entry is chosen when selectIndex is 0. Balls get
	/// no default entry. After that, each owned card of the matching type is added with the next
	/// slotIndex.
	/// </summary>
	public void OpenPopup(GameManager.BaseItemCard.ITEM_TYPE getItemType, int selectIndex = 0)
	{
		int slotIndex = 0;
		ItemDataList.Clear();
		ItemSelectionPopup.ItemData itemData = new ItemSelectionPopup.ItemData();
		SelectItemIndex = selectIndex;
		switch (getItemType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			itemData.itemIndex = GameManager.Instance.myDefaultUniformDeckCode.v;
			itemData.slotIndex = slotIndex;
			ItemDataList.Add(itemData);
			slotIndex++;
			if (SelectItemIndex == 0)
			{
				SelectItemIndex = GameManager.Instance.myDefaultUniformDeckCode.v;
			}
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			itemData.itemIndex = GameManager.Instance.myDefaultShoesDeckCode.v;
			itemData.slotIndex = slotIndex;
			ItemDataList.Add(itemData);
			slotIndex++;
			if (SelectItemIndex == 0)
			{
				SelectItemIndex = GameManager.Instance.myDefaultShoesDeckCode.v;
			}
			break;
		}
		foreach (GameManager.ItemCardInfo itemCardInfo in GameManager.Instance.myAllItemCardList)
		{
			int itemCode = itemCardInfo.itemCard.GetItemCode();
			if (getItemType == GameManager.BaseItemCard.GetItemTypeByItemCode(itemCode))
			{
				itemData = new ItemSelectionPopup.ItemData();
				itemData.itemIndex = itemCode;
				itemData.slotIndex = slotIndex;
				ItemDataList.Add(itemData);
				slotIndex++;
			}
		}
		popupType = getItemType;
		DragPanelRollCounter = 0;
		// Clears the pool data so that the following fill starts from the identity order with no
		// leftover data.
		for (int i = 0; i < itemMaxCount; i++)
		{
			DragPanelItem[i].gameObject.SetActive(true);
			DragPanelCardObjectOrderIndex[i] = i;
			DragPanelItem[i].data = null;
		}
		base.gameObject.SetActive(true);
		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
		UpdateExplanationItem();
		UpdateTitle();
		// Repositions the grid and resets the draggable panel after the cards are filled, so the
		// layout starts at the top at initPanelPostion.
		grid_Item.Reposition();
		panel_Item.transform.GetComponent<UIDraggablePanel>().ResetPosition();
		panel_Item.gameObject.transform.localPosition = initPanelPostion;
	}

	/// <summary>
	/// Creates one pooled card under the grid at itemScale. The card's UIButtonMessage target is
	/// set to this popup's object, so the card's button message is sent here.
	/// </summary>
	private TeamManagingItemCard CratePrefab()
	{
		GameObject cardObject = Resource.Load<GameObject>("Prefabs/TeamManaging/TeamManaging_ItemCard");
		cardObject = (Instantiate(cardObject) as GameObject);
		cardObject.transform.parent = grid_Item.transform;
		cardObject.transform.localPosition = Vector3.zero;
		cardObject.transform.localScale = itemScale;
		cardObject.transform.localRotation = Quaternion.identity;
		cardObject.GetComponent<UIButtonMessage>().target = base.gameObject;
		return cardObject.GetComponent<TeamManagingItemCard>();
	}

	private void ClickButton_PutOn()
	{
		TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1L, -1, 0, false, new NetManager.CallBackFunc(UpdatePupOn));
	}

	/// <summary>
	/// Callback for UpdateChangeData. If the call fails, the popup stays open. The default-item
	/// checks come before the SelectItemItem check, so choosing a type's default card unmounts that
	/// type instead of mounting it. With no selected card, the item of the popup's type is
	/// unmounted.
	/// </summary>
	private void UpdatePupOn(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			if (popupType == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM && SelectItemIndex == GameManager.Instance.myDefaultUniformDeckCode.v)
			{
				TeamManagingMain.Instance.ItemMainScript.UnMountUniform();
			}
			else if (popupType == GameManager.BaseItemCard.ITEM_TYPE.SHOES && SelectItemIndex == GameManager.Instance.myDefaultShoesDeckCode.v)
			{
				TeamManagingMain.Instance.ItemMainScript.UnMountShoes();
			}
			else if (SelectItemItem != null)
			{
				TeamManagingMain.Instance.ItemMainScript.MountItem(SelectItemItem.data.itemIndex);
				SelectItemItem.Select(false);
				SelectItemItem = null;
			}
			else if (popupType == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM)
			{
				TeamManagingMain.Instance.ItemMainScript.UnMountUniform();
			}
			else if (popupType == GameManager.BaseItemCard.ITEM_TYPE.SHOES)
			{
				TeamManagingMain.Instance.ItemMainScript.UnMountShoes();
			}
			else if (popupType == GameManager.BaseItemCard.ITEM_TYPE.BALL)
			{
				TeamManagingMain.Instance.ItemMainScript.UnMountBall();
			}
			base.gameObject.SetActive(false);
		}
	}

	private void ClickButton_Cancel()
	{
		if (SelectItemItem != null)
		{
			SelectItemItem.Select(false);
		}
		SelectItemItem = null;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves the highlight only when a different item code is clicked. The description and the
	/// state of the change button are refreshed on every click.
	/// </summary>
	private void ClickItem(GameObject item)
	{
		TeamManagingItemCard itemCard = item.GetComponent<TeamManagingItemCard>();
		if (SelectItemIndex != itemCard.data.itemIndex)
		{
			SelectItemIndex = itemCard.data.itemIndex;
			if (SelectItemItem != null)
			{
				SelectItemItem.Select(false);
			}
			itemCard.Select(true);
			SelectItemItem = itemCard;
		}
		UpdateExplanationItem();
	}

	private void UpdateTitle()
	{
		switch (popupType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			lb_Title.text = GameManager.Instance.GetLocalizationSystemTxt(1513);
			return;
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			lb_Title.text = GameManager.Instance.GetLocalizationSystemTxt(1514);
			return;
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			lb_Title.text = GameManager.Instance.GetLocalizationSystemTxt(1515);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Uses item code 0 when no card is selected. The change button is enabled only when
	/// GetReChangeItem returns a nonzero value and the item is not a default deck item.
	/// </summary>
	private void UpdateExplanationItem()
	{
		int itemCode = 0;
		if (SelectItemItem != null)
		{
			itemCode = SelectItemItem.data.itemIndex;
		}
		if (TeamManagingMain.Instance.ItemMainScript.GetReChangeItem(itemCode) == 0 || itemCode == GameManager.Instance.myDefaultUniformDeckCode.v || itemCode == GameManager.Instance.myDefaultShoesDeckCode.v)
		{
			btn_Change.isEnabled = false;
		}
		else
		{
			btn_Change.isEnabled = true;
		}
		// Builds the name, the ability list and the effect text for uniforms and shoes. For a
		// ball, all three labels are set empty.
		GameManager.BaseItemCard.ITEM_TYPE itemTypeByItemCode = GameManager.BaseItemCard.GetItemTypeByItemCode(itemCode);
		string nameAndLevelText = string.Empty;
		string abilityText = string.Empty;
		string effectText = string.Empty;
		switch (itemTypeByItemCode)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		{
			GameManager.ItemUniformCard itemUniformCard = GameManager.Instance.GetItemUniformCard(itemCode);
			if (itemUniformCard != null)
			{
				// Each positive ability after the first adds "/" plus its localized label. When
				// catchAbility is 0, the text starts with a slash that is then removed. With only
				// dribble 5 and speed 2, the string builds as "/" + label 1507 + "+5/" + label
				// 1512 + "+2", and the leading "/" is removed.
				nameAndLevelText = string.Format("{0}(Lv{1})", itemUniformCard.name, SelectItemItem.data.level);
				if (itemUniformCard.catchAbility > 0f)
				{
					abilityText = string.Format("{0}+{1}", GameManager.Instance.GetLocalizationSystemTxt(1506), itemUniformCard.catchAbility);
				}
				if (itemUniformCard.defensiveAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1511), itemUniformCard.defensiveAbility);
				}
				if (itemUniformCard.dribbleAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1507), itemUniformCard.dribbleAbility);
				}
				if (itemUniformCard.passingAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1510), itemUniformCard.passingAbility);
				}
				if (itemUniformCard.shootAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1509), itemUniformCard.shootAbility);
				}
				if (itemUniformCard.speedAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1512), itemUniformCard.speedAbility);
				}
				if (itemUniformCard.staminaAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1508), itemUniformCard.staminaAbility);
				}
				if (abilityText.StartsWith("/"))
				{
					abilityText = abilityText.Remove(0, 1);
				}
				effectText = itemUniformCard.explain;
			}
			break;
		}
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
		{
			GameManager.ItemShoesCard itemShoesCard = GameManager.Instance.GetItemShoesCard(itemCode);
			if (itemShoesCard != null)
			{
				nameAndLevelText = string.Format("{0}(Lv{1})", itemShoesCard.name, SelectItemItem.data.level);
				if (itemShoesCard.catchAbility > 0f)
				{
					abilityText = string.Format("{0}+{1}", GameManager.Instance.GetLocalizationSystemTxt(1506), itemShoesCard.catchAbility);
				}
				if (itemShoesCard.defensiveAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1511), itemShoesCard.defensiveAbility);
				}
				if (itemShoesCard.dribbleAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1507), itemShoesCard.dribbleAbility);
				}
				if (itemShoesCard.passingAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1510), itemShoesCard.passingAbility);
				}
				if (itemShoesCard.shootAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1509), itemShoesCard.shootAbility);
				}
				if (itemShoesCard.speedAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1512), itemShoesCard.speedAbility);
				}
				if (itemShoesCard.staminaAbility > 0f)
				{
					abilityText = string.Format("{0}/{1}+{2}", abilityText, GameManager.Instance.GetLocalizationSystemTxt(1508), itemShoesCard.staminaAbility);
				}
				if (abilityText.StartsWith("/"))
				{
					abilityText = abilityText.Remove(0, 1);
				}
				effectText = itemShoesCard.explanation;
			}
			break;
		}
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			break;
		}
		lb_NameAndLevel.text = nameAndLevelText;
		lb_Ability.text = abilityText;
		lb_Effect.text = effectText;
	}

	/// <summary>
	/// Asks for confirmation before the exchange. The item from GetReChangeItem names the
	/// replacement, and ChangePutOnItem runs as the confirm callback. For a ball, the popup opens
	/// with empty text.
	/// </summary>
	private void ClickButton_Change()
	{
		int reChangeItem = TeamManagingMain.Instance.ItemMainScript.GetReChangeItem(SelectItemItem.data.itemIndex);
		if (reChangeItem == 0)
		{
			return;
		}
		GameManager.ItemFunctionCard itemFunctionCard = GameManager.Instance.GetItemFunctionCard(reChangeItem);
		string subText = string.Empty;
		string mainText = string.Empty;
		switch (popupType)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			mainText = GameManager.Instance.GetLocalizationSystemTxt(2520);
			subText = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2526), itemFunctionCard.GetItemName(), GameManager.Instance.GetItemUniformCard(SelectItemItem.data.itemIndex).GetItemName());
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			mainText = GameManager.Instance.GetLocalizationSystemTxt(2521);
			subText = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2527), itemFunctionCard.GetItemName(), GameManager.Instance.GetItemShoesCard(SelectItemItem.data.itemIndex).GetItemName());
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			break;
		}
		TeamManagingMain.Instance.CommonPopupScript.Open(subText, mainText, GameManager.Instance.GetLocalizationSystemTxt(1619), GameManager.Instance.GetLocalizationSystemTxt(1620), 2, new DebugCommonPopup.CallBackFunc(ChangePutOnItem), null);
	}

	/// <summary>
	/// Passes the selected item code, not the card object, to the item screen.
	/// </summary>
	public void ChangePutOnItem()
	{
		TeamManagingMain.Instance.ItemMainScript.ChangePutOnItem(SelectItemIndex);
	}

	/// <summary>
	/// Same as cancel: clears the highlight and the selected card, then hides the popup.
	/// </summary>
	public void Close()
	{
		if (SelectItemItem != null)
		{
			SelectItemItem.Select(false);
		}
		SelectItemItem = null;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Pool size. The two pool arrays below are sized with the literal 30, so all three must match.
	/// </summary>
	private const int itemMaxCount = 30;

	public UIPanel panel_Item;

	public UIGrid grid_Item;

	/// <summary>
	/// Scroll edges: when a row passes above the top dummy or below the bottom dummy, it is moved
	/// to the opposite end.
	/// </summary>
	public Transform tfTopDummy;

	public Transform tfBottomDummy;

	public UILabel lb_Title;

	public UILabel lb_NameAndLevel;

	public UILabel lb_Ability;

	public UILabel lb_Effect;

	public UIButton btn_Change;

	private int nCurrentItemCount;

	/// <summary>
	/// The highlighted pool card. Because pool cards are reused, it can end up showing other data
	/// after a scroll.
	/// </summary>
	private TeamManagingItemCard SelectItemItem;

	private GameManager.BaseItemCard.ITEM_TYPE popupType;

	/// <summary>
	/// Local position that the list panel is set back to each time the popup opens.
	/// </summary>
	private Vector3 initPanelPostion = new Vector3(0f, 61f, -10f);

	/// <summary>
	/// Item code of the current selection. A value of -1 means nothing has been chosen yet.
	/// </summary>
	private int SelectItemIndex = -1;

	private Vector3 itemScale = new Vector3(0.43f, 0.43f, 0.43f);

	/// <summary>
	/// World y of pool card 0 at the last movement check.
	/// </summary>
	private float PrevMovePosition;

	private float DragPanelTopYPosition;

	private float DragPanelBottomYPosition;

	/// <summary>
	/// Number of rows scrolled past the start; the first entry shown is DragPanelRollCounter *
	/// maxPerLine.
	/// </summary>
	private int DragPanelRollCounter;

	/// <summary>
	/// Entries in display order, each with slotIndex equal to its position in this list.
	/// </summary>
	private List<ItemSelectionPopup.ItemData> ItemDataList = new List<ItemSelectionPopup.ItemData>();

	private TeamManagingItemCard[] DragPanelItem = new TeamManagingItemCard[30];

	/// <summary>
	/// Display position to pool index; entry 0 is the pool card that shows the top-left item.
	/// </summary>
	private int[] DragPanelCardObjectOrderIndex = new int[30];

	[Serializable]
	public class ItemData
	{
		/// <summary>
		/// Defaults: slotIndex -1 until OpenPopup places the entry, and level 1, which the name
		/// label shows as Lv1.
		/// </summary>
		public ItemData()
		{
			this.itemIndex = 0;
			this.sortType = 0;
			this.count = 0;
			this.slotIndex = -1;
			this.level = 1;
		}

		public int itemIndex;

		public byte sortType;

		public int count;

		public int slotIndex;

		public int level;
	}
}
