/*
 * Drives an inventory screen for item cards. It lists owned items in a scrolling grid, shows the
 * equipped uniform, shoes and mask with their stat bonuses, and lets the player use, equip, open
 * or sell an item through popups and server requests. Owned items are copied from GameManager into
 * ItemDataList, keyed by slot; uniforms, shoes and whatever is equipped are left out. A fixed pool
 * of 15 card objects then shows a five-row window of that list, and Update recycles whole rows of
 * three as the panel is dragged. Selecting a card stores its code in SelectItemIndex, which the
 * popup buttons, the request methods and their result callbacks all read. Each server request is
 * bracketed by WaitServerRecv and CompleteServerRecv with a matching key, and most successful
 * results delete the used items locally and call RefreshAllItemList.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ChaGuPacketLib;
using ChaGuPacketLib.Define;

public class ItemMain : MonoBehaviour {
	/// <summary>
	/// One list entry: the item code, the card-type byte used for sorting, the owned count, the
	/// name of the pooled card object currently showing it, and its position in the list. A fresh
	/// entry has code 0, which UpdateCardObjectData treats as an empty slot, and slotIndex -1.
	/// </summary>
	private class ItemData {
		public int code;
		public byte sortType;
		public int count;
		public string CardObjectName;
		public int slotIndex;

		public ItemData() {
			code = 0;
			sortType = 0;
			count = 0;
			CardObjectName = string.Empty;
			slotIndex = -1;
		}
	}

	/// <summary>
	/// Size of the card pool: 15 objects laid out as five rows of three. This is why row moves
	/// shift indices by 3 and why the bottom row starts at order slot 12.
	/// </summary>
	private const int MaxDragCardNum = 15;

	/// <summary>
	/// Card-type bytes as returned by CardType.GetCardType. Sort compares ItemData.sortType against
	/// them, and OpenUseItemPopup switches on them.
	/// </summary>
	private const int ItemSortType_CardPack 		= 2;
	private const int ItemSortType_Shoes			= 4;
	private const int ItemSortType_Uniform			= 3;
	private const int ItemSortType_Etc				= 6;	

	/// <summary>
	/// Cards on the equipped-item panels, built once in Initialize. The uniform, shoes and ball
	/// cards are kept as GameObjects and the mask card as its ItemCardBase.
	/// </summary>
	private GameObject MyItemUniformCard;
	private GameObject MyItemShoesCard;
	private GameObject MyItemBallCard;
	private ItemCardBase MyItemMaskCard;

	/// <summary>
	/// Objects held here are destroyed by Clear. The pooled list cards are held in CardObject and
	/// are not touched by it.
	/// </summary>
	private List<GameObject> ItemCardBaseObjectList = new List<GameObject>();

	//ui panel
	public GameObject uniformPanelObj;
	public GameObject shoesPanelObj;
	public GameObject ballPanelObj;
	public GameObject myPlayerPanelObj;
	public GameObject myCharacterObj;

	//ui label
	public UILabel ItemCount_Label;

	public UILabel ItemUniformAbility_Label;
	public UILabel Item0Type_Label;
	public UILabel ItemShoesAbility_Label;
	public UILabel Item1Type_Label;

	public UILabel ItemMaskAbility_Label;
	public UILabel Item2Type_Label;
	public UILabel ItemBallAbility_Label;

	//status
	public UILabel SellItemPopupRemainCount_Label;
	public UILabel ItemSellValueGold_Label;

	public UILabel UseItemPopupExplain_Label;
	public UILabel UseItemPopupQuestion_Label;

	public UILabel TeamPower_Label;

	public GameObject obj_ChangePutOnPopup;
	public GameObject obj_ItemCardParent;	//itemCard.prefab 부모
	public GameObject obj_ItemCardParent_SellPopup;	//sell popup의 itemcard부모

	//PopUp
	public UIPanel SellItemPopup_Panel;
	public UIPanel UseItemPopup_Panel;
	public UIPanel ItemSortButtons_Panel;
	public UIPanel ItemList_Panel;
	public UIButton UseItem_Button;
	public UIButton UseItemPopupSell_Button;
	public UIGrid Grid;
	public UIInput SellCount_Input;

	public ItemCardBase SellItemPopupCard;
	public ItemCardBase UseItemPopupCard;

	public RepresentPlayerObject MyPlayerBodyObject;

	public Transform tfTopLeftDummy;
	public Transform tfBottomRightDummy;

	/// <summary>
	/// Code of the item the popups act on, not a list position; -1 means nothing is selected. It is
	/// set by ItemCardClicked, MountItem(int) and ChangePutOnItem, read by the request methods and
	/// their callbacks, and reset after a sale, a mount and an extend result.
	/// </summary>
	private int SelectItemIndex = -1;
	private int ItemCount;

	private int SelectItemRemainCount;
	private int SelectItemSellCount;
	private int TradePrice;
	/// <summary>
	/// How many packs the pending player-pack request opens (1 or 10), so the result callback
	/// deletes that many from the local inventory.
	/// </summary>
	private int OpenRequestPlayerCardPackCount;

	private Animator ItemMountEffectAnim;
	private GameObject Item_Panel_Wear_EF;

	private bool bShowSortButtons = false;

	/// <summary>
	/// The 15 pooled list cards, created in Initialize. Their array index never changes; which list
	/// slot each one shows is decided by DragPanelCardObjectOrderIndex.
	/// </summary>
	private ItemCardBase[] CardObject;

	/// <summary>
	/// Listed items keyed by slot position 0..n-1. InitItemList, UpdateItemDataList and Sort keep
	/// each key equal to the entry's slotIndex, and the pool reads items by key.
	/// </summary>
	private Dictionary<int, ItemData> ItemDataList = new Dictionary<int, ItemData>();

	/// <summary>
	/// Ring of pool indices in on-screen order: entry i is the CardObject index drawn at visible
	/// position i. It starts as 0..14 and turns by a whole row of three on each recycle.
	/// </summary>
	private int[] DragPanelCardObjectOrderIndex = new int[MaxDragCardNum];
	/// <summary>
	/// For each visible position, a copy of the ItemData it shows plus the pooled object's name.
	/// ItemCardClicked finds the clicked item by that name.
	/// </summary>
	private ItemData[] DragPanelCardData9 = new ItemData[MaxDragCardNum];
	/// <summary>
	/// Number of rows scrolled past the top. Visible position i shows the list entry with key
	/// DragPanelRollCounter*3 + i.
	/// </summary>
	private int DragPanelRollCounter = 0;	// 한줄에 3개씩 있다.

	/// <summary>
	/// Local y at which a recycled row is placed: 220 above the current top row, or 220 below the
	/// row at order slot 12.
	/// </summary>
	private float DragPanelTopYPosition = 0.0f;
	private float DragPanelBottomYPosition = 0.0f;
	/// <summary>
	/// Codes of the first and last listed items, set by UpdateItemDataList.
	/// </summary>
	private long DragPanelFirstCardCode;
	private long DragPanelLastCardCode;
	/// <summary>
	/// Scroll-bar sprite, sized by UpdateInvisibleScrollBarSize and shown while the list moves. Its
	/// BoxCollider, when present, is resized along with it.
	/// </summary>
	public UISprite InvisibleScrollBar_Sprite;
	private BoxCollider InvisibleScrollBarBoxCollider;
	/// <summary>
	/// Position and scale restored when the list is too short to scroll.
	/// </summary>
	private Vector3 InvisibleScrollBarDefaultPosition = new Vector3(0, -125, 0);
	private Vector3 InvisibleScrollBarDefaultScale = new Vector3(1.0f, 440, 0);

	/// <summary>
	/// When set, each successful single player-pack open immediately requests the next one for the
	/// same code. Initialize clears it.
	/// </summary>
	public bool bAutoNextCardPackOpen;

	/// <summary>
	/// Time the use button was pressed, set by UseItemButtonPress.
	/// </summary>
	private float AutoReadyStartTime;

	/// <summary>
	/// Builds all card objects and effects in Awake, so they exist before Start runs on other
	/// components.
	/// </summary>
	private void Awake() {
		Initialize();
	}

	private void Start() {
	
	}

	/// <summary>
	/// Runs the scroll check every frame. Row recycling depends on seeing how far the first pooled
	/// card moved since the last frame.
	/// </summary>
	private void Update () {
		UpdateCardPosition();
	}

	/// <summary>
	/// Sizes and places the scroll-bar sprite from the number of rows of three.
	/// </summary>
	private void UpdateInvisibleScrollBarSize() {
		if( ItemDataList == null ) { return;}

		//3개의 카드가 붙는다.
		if( ItemDataList.Count / 3 <= 1 ) {
			// With fewer than six items, integer division gives 0 or 1 rows. The bar is then
			// hidden and returned to its default position and scale.
			InvisibleScrollBar_Sprite.gameObject.SetActive( false );
			InvisibleScrollBar_Sprite.transform.localPosition = InvisibleScrollBarDefaultPosition;
			InvisibleScrollBar_Sprite.transform.localScale = InvisibleScrollBarDefaultScale;
			return;
		}

		int CardLineNumber = 0;
		// The row count is Count/3 plus the scrolled rows, capped at Count/3. Since the roll
		// counter is kept at zero or above, the cap leaves Count/3 here. Example: 20 items give 6
		// rows.
		CardLineNumber = (ItemDataList.Count / 3) + DragPanelRollCounter;
		if( CardLineNumber > (ItemDataList.Count / 3) ) { CardLineNumber = ItemDataList.Count / 3; }

		// The cast applies to cellHeight before the division, so the halving is integer. With a
		// cell height of 220 and 6 rows this gives -660, and the scale below becomes 220 * 5 =
		// 1100.
		int adder = (int)Grid.cellHeight/2 * CardLineNumber * -1;

		InvisibleScrollBar_Sprite.transform.localPosition = new Vector3( 176, adder, 0 );
		InvisibleScrollBar_Sprite.transform.localScale = new Vector3( InvisibleScrollBar_Sprite.transform.localScale.x, Grid.cellHeight * (CardLineNumber - 1), InvisibleScrollBar_Sprite.transform.localScale.z );

		if( InvisibleScrollBarBoxCollider != null ) {
			InvisibleScrollBarBoxCollider.size = InvisibleScrollBar_Sprite.transform.localScale;
		}
	}

	private bool bFirstTouch;
	/// <summary>
	/// World y of pool card 0 at the previous check, used to tell the drag direction.
	/// </summary>
	private float PrevMovePosition = 0.0f;
	// return 0 : No Move / 1: Swipe to down / 2: Swipe to up
	private int IsPananlItemMoving() {
		// With 15 items or fewer, every item has its own pooled card, so nothing is ever recycled.
		if( ItemDataList.Count <= MaxDragCardNum ) { return 0; }

		// The value is positive when card 0 moved down since the last check. A change over 1.0
		// world unit counts as a jump, not a drag: the reference is resynced and no movement is
		// reported. Changes within ±0.1 are ignored and leave the reference unchanged, so a slow
		// drag adds up until it crosses 0.1.
		float MoveValue = PrevMovePosition - CardObject[0].transform.position.y;
		if( Mathf.Abs( MoveValue ) > 1.0f ) {
			PrevMovePosition = CardObject[0].transform.position.y;
			return 0;
		}

		if( MoveValue > 0.1f ) {
			PrevMovePosition = CardObject[0].transform.position.y;
			return 1;
		} else if( MoveValue < -0.1f ) {
			PrevMovePosition = CardObject[0].transform.position.y;
			return 2; 
		}
		
		return 0;
	}

	public int FirstCardIndex;

	public int LastCardIndex;
	/// <summary>
	/// Recycles one row of three pooled cards when the list is dragged far enough, so 15 objects
	/// can show any number of items.
	/// </summary>
	private void UpdateCardPosition() {
		// Scroll Panel을 움직이는 방향을 감지하여 오브젝트를 배치한다.
		int IsItemPanelMoving = 0;
		IsItemPanelMoving = IsPananlItemMoving();
	
		//////////////////////////////////////////////////////////////////////// 스크롤 바가 움직이는지?
		if (IsItemPanelMoving != 0) {
			// The bar is only turned on here. MoveDragPanelStartPosition and
			// UpdateInvisibleScrollBarSize hide it.
			InvisibleScrollBar_Sprite.gameObject.SetActive (true);
		}
		//////////////////////////////////////////////////////////////////// 스크롤 바가 움직이는지?

		// Swipe to Up
		if( IsItemPanelMoving == 2 ) {
			// Stops recycling once the last pooled slot shows the final item or lies past it, so
			// the list cannot scroll past its end.
			if( DragPanelCardData9[MaxDragCardNum-1].slotIndex >= ItemDataList.Count - 1 ) {
				return;
			}

			if( DragPanelCardData9[0].slotIndex == 0 && ItemDataList.Count <= 6 ) {
				return;
			}

			// The top row leaves the window once its first card rises 0.3 above the top-left
			// marker; its three cards are then moved under the row at order slot 12. Order[0] is
			// always a multiple of 3, because the ring only ever turns by 3 starting from 0..14.
			// So FirstCardIndex+1 and +2 are the same row's other cards.
			FirstCardIndex = DragPanelCardObjectOrderIndex[0];
			if (CardObject [FirstCardIndex].transform.position.y >= tfTopLeftDummy.position.y + 0.3f) {
				DragPanelBottomYPosition = CardObject[DragPanelCardObjectOrderIndex[12]].transform.localPosition.y - 220;
				// order[2]+1 is the first pool index of the second row, so the ring turns one row
				// forward. Example: 0..14 becomes 3..14,0,1,2.
				int nextFirstCardorderIndex = DragPanelCardObjectOrderIndex[2]+1;
				UpdateDragPanelCardOrderIndex(nextFirstCardorderIndex);

				// If the counter has already passed Count/3 it is clamped to Count/3; otherwise it
				// advances by one row.
				if( ItemDataList.Count / 3 < DragPanelRollCounter ) {
					DragPanelRollCounter = (ItemDataList.Count / 3);
				}
				else {
					DragPanelRollCounter++;
				}

				// 한줄에 3개씩 있다.
				CardObject[FirstCardIndex].transform.localPosition = new Vector3(CardObject[FirstCardIndex].transform.localPosition.x, DragPanelBottomYPosition, CardObject[FirstCardIndex].transform.localPosition.z);
				CardObject[FirstCardIndex + 1].transform.localPosition = new Vector3(CardObject[FirstCardIndex + 1].transform.localPosition.x, DragPanelBottomYPosition, CardObject[FirstCardIndex + 1].transform.position.z);
				CardObject[FirstCardIndex + 2 ].transform.localPosition = new Vector3(CardObject[FirstCardIndex + 2].transform.localPosition.x, DragPanelBottomYPosition, CardObject[FirstCardIndex + 2].transform.localPosition.z);

				// UpdateCardObjectData reads what UpdateDragPanelCardOrderCode writes, so the slot
				// copies are refreshed first. The cards are then redrawn from them, and the bar is
				// resized last.
				UpdateDragPanelCardOrderCode();
				UpdateCardObjectData();
				UpdateInvisibleScrollBarSize();
			}
		}
		// Swipe to Down
		else if( IsItemPanelMoving == 1 ) {
			// The window already shows the first item, so there is nothing above to bring back.
			if( DragPanelCardData9[0].slotIndex == 0 ) {
				return;
			}

			// Mirror of the upward case. The bottom row, at order slot 12, is moved 220 above the
			// top row once its first card drops 0.3 below the bottom-right marker. Making
			// order[12] the new order[0] turns the ring back one row: 3..14,0,1,2 returns to
			// 0..14.
			LastCardIndex = DragPanelCardObjectOrderIndex[MaxDragCardNum-3];
			if (CardObject [LastCardIndex].transform.position.y <= tfBottomRightDummy.position.y - 0.3f) {
				DragPanelTopYPosition = CardObject[DragPanelCardObjectOrderIndex[0]].transform.localPosition.y + 220;
				int nextFirstCardorderIndex = DragPanelCardObjectOrderIndex[12];
				UpdateDragPanelCardOrderIndex(nextFirstCardorderIndex);

				// Steps back one row, never below zero.
				DragPanelRollCounter--;
				if( DragPanelRollCounter < 0 ) {
					DragPanelRollCounter = 0;
				}

				// 한줄에 3개씩 있다.
				CardObject[LastCardIndex].transform.localPosition = new Vector3(CardObject[LastCardIndex].transform.localPosition.x, DragPanelTopYPosition, CardObject[LastCardIndex].transform.localPosition.z);
				CardObject[LastCardIndex + 1].transform.localPosition = new Vector3(CardObject[LastCardIndex + 1].transform.localPosition.x, DragPanelTopYPosition, CardObject[LastCardIndex + 1].transform.localPosition.z);
				CardObject[LastCardIndex + 2 ].transform.localPosition = new Vector3(CardObject[LastCardIndex + 2].transform.localPosition.x, DragPanelTopYPosition, CardObject[LastCardIndex + 2].transform.localPosition.z);
			
				UpdateDragPanelCardOrderCode();
				UpdateCardObjectData();
				UpdateInvisibleScrollBarSize();
			}
		}
	}

	/// <summary>
	/// Rebuilds the ring so visible position 0 holds pool index nextFirstCard and the rest follow,
	/// wrapping past 14 back to 0. Example: nextFirstCard 12 gives 12,13,14,0,1,...,11.
	/// </summary>
	private void UpdateDragPanelCardOrderIndex(int nextFirstCard) {
		// 14까지 있어서 인덱스 nextFirstCard 부터 14까지 넣고 15 이후로 다시 넣어준다.
		int index = nextFirstCard;
		string log = "DragPanelCardObjectOrderIndex : ";
		for( int i=0; i<MaxDragCardNum; i++ ) {
			if( (index + i) > 14 ) {
				DragPanelCardObjectOrderIndex[i] = (index+i) - MaxDragCardNum;
			}
			else {
				DragPanelCardObjectOrderIndex[i] = index + i;
			}

			log += DragPanelCardObjectOrderIndex[i] + ",";
		}
	}

	/// <summary>
	/// Copies into each visible position the list entry with key DragPanelRollCounter*3 + i,
	/// together with the name of the pooled card drawn there. TryGetValue sets data to null when a
	/// key is missing. So past the end of the list, a slot gets code 0 (hidden) and a slotIndex
	/// equal to that key, while its count, type and object name keep their earlier values.
	/// </summary>
	private void UpdateDragPanelCardOrderCode() {
		ItemData data = null;
		string log = "UpdateDragPanelCardOrderCode\r\n";
		for( int i=0; i<MaxDragCardNum; i++ ) {
			ItemDataList.TryGetValue( DragPanelRollCounter*3 + i, out data );
			if( data != null ) {
				DragPanelCardData9[i].code = data.code;
				DragPanelCardData9[i].sortType = data.sortType;
				DragPanelCardData9[i].count = data.count;
				DragPanelCardData9[i].CardObjectName = CardObject[ DragPanelCardObjectOrderIndex[i] ].name;
				DragPanelCardData9[i].slotIndex = data.slotIndex;

				log += (DragPanelRollCounter*3 + i).ToString() + "," + data.code + "\r\n";
			}
			else {
				DragPanelCardData9[i].code = 0;
				DragPanelCardData9[i].slotIndex = DragPanelRollCounter*3 + i;
				log += (DragPanelRollCounter*3 + i).ToString() + ", 0\r\n";
			}
		}
	}

	/// <summary>
	/// Draws every pooled card from its matching DragPanelCardData9 entry. Code 0 hides the card;
	/// any other code rebuilds it with MakeCard and the stored count.
	/// </summary>
	private void UpdateCardObjectData() {
		string output = string.Empty;

		for( int i=0; i<MaxDragCardNum; i++ ) {
			int cardIndex = DragPanelCardObjectOrderIndex[i];
			int itemCode = DragPanelCardData9[i].code;
			
			string itemName = string.Empty;
			foreach( GameManager.ItemCardInfo item_card in GameManager.Instance.myAllItemCardList ) {
				if( item_card.itemCard.GetItemCode() == itemCode ) {
					itemName = item_card.itemCard.GetItemName();
				}
			}
			output += ( itemName + "," + cardIndex + "," + itemCode + "," + DragPanelCardData9[i].CardObjectName + "," + DragPanelCardData9[i].count + "\r\n");

			if( itemCode == 0 ) {
				CardObject[cardIndex].gameObject.SetActive( false );
			}
			else {
				CardObject[cardIndex].gameObject.SetActive( true );
				CardObject[cardIndex].MakeCard( itemCode, DragPanelCardData9[i].count );
			}
		}
	}

	/// <summary>
	/// Returns the list to its top. The grid is laid out again, the NGUI draggable panel is reset
	/// and kept within its bounds, and the scroll bar is recomputed.
	/// </summary>
	private void MoveDragPanelStartPosition() {
		InvisibleScrollBar_Sprite.gameObject.SetActive( false );

		Grid.Reposition();

		UIDraggablePanel dragPanel = ItemList_Panel.GetComponent<UIDraggablePanel>();
		dragPanel.ResetPosition();
		dragPanel.RestrictWithinBounds(true);

		UpdateInvisibleScrollBarSize();
	}

	/// <summary>
	/// Resets the ring to 0..14 and replaces each visible-slot copy with a new empty ItemData, then
	/// fills and draws them. It leaves DragPanelRollCounter as it is, so a caller that wants the
	/// top of the list sets it to 0 first.
	/// </summary>
	private void InitializeDragPanelValue() {
		for( int i=0; i<MaxDragCardNum; i++ ) {
			DragPanelCardObjectOrderIndex[i] = i;
			DragPanelCardData9[i] = new ItemData();
		}

		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
	}

	// ========================================================================
	// ========================================================================
	private ITEM_SORT_TYPE LastSortType = ITEM_SORT_TYPE.SORT_ETC;
	/// <summary>
	/// One-time setup run from Awake. The clip height of the list panel becomes the UI root's
	/// manual height minus the bottom marker's local y plus the top marker's local y; for example,
	/// 640 - (-280) + 300 = 1220. Then it creates the pooled list cards, the equipped-item cards,
	/// the character model, the two popup cards, the mask card and the effects.
	/// </summary>
	private void Initialize()
	{
		UIRoot ui = (UIRoot)FindObjectOfType(typeof(UIRoot));
		Vector4 pos = ItemList_Panel.clipRange;
		if (ui) {
			pos.w = ui.manualHeight - tfBottomRightDummy.localPosition.y + tfTopLeftDummy.localPosition.y;
			ItemList_Panel.clipRange = pos;
		}

		InvisibleScrollBarBoxCollider = InvisibleScrollBar_Sprite.GetComponent<BoxCollider>();
		InvisibleScrollBar_Sprite.gameObject.SetActive( false );
		// Defaults are taken from the sprite only when the field values are zero vectors.
		if( InvisibleScrollBarDefaultPosition == Vector3.zero ) {
			InvisibleScrollBarDefaultPosition = InvisibleScrollBar_Sprite.transform.localPosition;
		}
		if( InvisibleScrollBarDefaultScale == Vector3.zero ) {
			InvisibleScrollBarDefaultScale = InvisibleScrollBar_Sprite.transform.localScale;
		}

		GameObject cardobj = null;

		if( CardObject == null ) {
			CardObject = new ItemCardBase[MaxDragCardNum];
			for (int i=0; i < MaxDragCardNum; i++) {
				if (CardObject[i] == null) {
					cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
					CardObject[i] = cardobj.GetComponent<ItemCardBase>();
					CardObject[i].transform.parent = Grid.transform;
					CardObject[i].transform.localPosition = Vector3.zero;
					CardObject[i].transform.localScale = new Vector3(0.65f, 0.65f, 1f);

					// UIDragPanelContents lets a drag that starts on a card move the list panel.
					cardobj.AddComponent<UIDragPanelContents>();

					// Cards are named ItemCard0..ItemCard14. ItemCardClicked matches clicks by
					// these names, so they must stay unique.
					CardObject [i].name = "ItemCard" + i;
				}
			}
		}

		// Lays the new cards out on the grid before any scrolling code reads their positions.
		Grid.Reposition ();
		
			// The three equipped-item cards share scale 0.44 and local position (49,4,-70) under
			// their own panels.
			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			MyItemUniformCard = cardobj;
			MyItemUniformCard.transform.parent = uniformPanelObj.transform;
			MyItemUniformCard.transform.localScale = new Vector3(0.44f, 0.44f, 1f);
			MyItemUniformCard.transform.localPosition = new Vector3(49,4,-70);
			MyItemUniformCard.gameObject.SetActive (true);
			MyItemUniformCard.name = "UniformCard";

			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			MyItemShoesCard = cardobj;
			MyItemShoesCard.transform.parent = shoesPanelObj.transform;
			MyItemShoesCard.transform.localScale = new Vector3(0.44f, 0.44f, 1f);
			MyItemShoesCard.transform.localPosition = new Vector3(49,4,-70);
			MyItemShoesCard.gameObject.SetActive (true);
			MyItemShoesCard.name = "ItemShoesCardBaseObject";

			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			MyItemBallCard = cardobj;
			MyItemBallCard.transform.parent = ballPanelObj.transform;
			MyItemBallCard.transform.localScale = new Vector3(0.44f, 0.44f, 1f);
			MyItemBallCard.transform.localPosition = new Vector3(49,4,-70);
			MyItemBallCard.gameObject.SetActive (true);
			MyItemBallCard.name = "ItemBallCardBaseObject";
			
			// The character model, which UpdatePlayerCos dresses with the leader's face and the
			// chosen uniform and shoes.
			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/RepresentPlayerObject" )) as GameObject;
			cardobj.transform.parent = myCharacterObj.transform;
			cardobj.transform.localScale = new Vector3( 0.8f, 0.8f, 1f);
			cardobj.transform.localPosition = Vector3.zero;
			cardobj.gameObject.SetActive (true);
			cardobj.name = "RepresentPlayerObject";
			MyPlayerBodyObject = cardobj.GetComponent<RepresentPlayerObject> ();
		//팝업창 아이템 만들기
		cardobj = null;
			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			SellItemPopupCard = cardobj.GetComponent<ItemCardBase>()
				;
			SellItemPopupCard.transform.parent = obj_ItemCardParent_SellPopup.transform;
			SellItemPopupCard.transform.localScale = new Vector3( 0.65f, 0.65f, 1f);
			SellItemPopupCard.transform.localPosition = Vector3.zero;
			SellItemPopupCard.gameObject.SetActive (true);
			SellItemPopupCard.name = "SellItemPopupCard";

		cardobj = null;
			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			UseItemPopupCard = cardobj.GetComponent<ItemCardBase>();
			UseItemPopupCard.transform.parent = obj_ItemCardParent.transform;
			UseItemPopupCard.transform.localScale = new Vector3( 0.65f, 0.65f, 1f);
			UseItemPopupCard.transform.localPosition = Vector3.zero;
			UseItemPopupCard.gameObject.SetActive (true);
			UseItemPopupCard.name = "UseItemPopupCard";

		cardobj = null;
			cardobj = Instantiate(Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" )) as GameObject;
			MyItemMaskCard = cardobj.GetComponent<ItemCardBase>();
			MyItemMaskCard.transform.parent = this.gameObject.transform;
			MyItemMaskCard.transform.localScale = new Vector3( 0.44f, 0.44f, 1f);
			MyItemMaskCard.transform.localPosition = new Vector3(-92,48,400);
			MyItemMaskCard.gameObject.SetActive (false);
			MyItemMaskCard.name = "MaskCard";
			// MakeCardBoxCollider needs CardObject filled and UpdatePlayerCos needs
			// MyPlayerBodyObject, so both run only after those objects exist. The shoes, ball and
			// mask cards start hidden until they are set.
			MakeCardBoxCollider ();
			MyItemShoesCard.SetActive(false);
			MyItemBallCard.SetActive (false);
			MyItemMaskCard.gameObject.SetActive (false);
			UseItemPopup_Panel.gameObject.SetActive (false);
			UpdatePlayerCos ();

		bAutoNextCardPackOpen = false;

		// Each effect is created only if it does not exist yet. The wear effect is parented here
		// and hidden, and its Animator is kept for MountItem.
		if (Item_Panel_Wear_EF == null) {
			Item_Panel_Wear_EF = Instantiate(Resource.Load<GameObject>( "Graphic/Effect/Prefab/Item_Panel_Wear_EF" )) as GameObject;
		}
		Item_Panel_Wear_EF.transform.parent = this.gameObject.transform;
		Item_Panel_Wear_EF.transform.localScale = Vector3.one;
		Item_Panel_Wear_EF.SetActive (false);
		ItemMountEffectAnim = Item_Panel_Wear_EF.GetComponent<Animator> ();

		// The normal power-up effect is created here under the team power panel; the 1000+ effect
		// is created later, on first need.
		if (TeamPower_Panel_EF == null) {
			TeamPower_Panel_EF = Instantiate(Resource.Load<GameObject>( "Graphic/Effect/Prefab/TeamPower_Panel_EF02" )) as GameObject;
			TeamPower_Panel_EF.transform.parent = TeamPower_Panel.gameObject.transform;
			TeamPower_Panel_EF.transform.localScale = Vector3.one;
			TeamPower_Panel_EF.transform.localPosition = Vector3.zero;
		}

		if (eff_GoldSell == null) {
			GameObject obj = Instantiate(Resource.Load<GameObject>( "Graphic/Effect/Prefab/UI_Gold_Sell_EF" )) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			eff_GoldSell = obj.transform.GetComponent<Animator> ();
			eff_GoldSell.gameObject.SetActive (false);
		}

		// Seeding PrevTeamPower with the current value makes the rise test in UpdateTeamPowerLabel
		// fail, so no power-up effect plays at start.
		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		UpdateTeamPowerLabel ();		
	}

	private ItemSelectionPopup itemSelectionPopup;

	/// <summary>
	/// Creates the item selection popup under this object on first use. The added EscapeEventObject
	/// gets the popup as its target, ClickButton_Cancel as the function and order 110.
	/// </summary>
	private void LoadItemPopup(){
		GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/TeamManager_ItemPopup" )) as GameObject;
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(280f,0 - 35,-100);
		obj.transform.localScale = Vector3.one;
		itemSelectionPopup = obj.GetComponent<ItemSelectionPopup>();

		EscapeEventObject e = obj.AddComponent<EscapeEventObject>();
		e.target = obj;
		e.functionName = "ClickButton_Cancel";
		e.order = 110;
	}

	/// <summary>
	/// Hooks every pooled card to ItemCardClicked through NGUI's UIButtonMessage, reusing a
	/// component that already exists, and gives each card a collider so it can be clicked. NGUI
	/// passes the card's GameObject, which ItemCardClicked matches by name.
	/// </summary>
	private void MakeCardBoxCollider() {
		for (int i=0; i < 15; i++) {
			UIButtonMessage msg = CardObject[i].GetComponent<UIButtonMessage>();
			if (msg == null) {
				msg = CardObject[i].gameObject.AddComponent<UIButtonMessage>();
			}

			msg.target = this.gameObject;
			msg.functionName = "ItemCardClicked";

			NGUITools.AddWidgetCollider(CardObject[i].gameObject);
		}
	}

	/// <summary>
	/// Dresses the character model as the leader of the active deck; ActiveTeamCardDeckIndex is
	/// 1-based, hence the -1. The mask's face is used when a mask is chosen and masks are shown. If
	/// that mask code has no table entry, the face stays empty and isMask false. Otherwise the
	/// player card's own face is used. Nothing happens when the leader card is not found.
	/// </summary>
	public void UpdatePlayerCos() {
		if (MyPlayerBodyObject != null) {
			int cardDeckIndex = GameManager.Instance.ActiveTeamCardDeckIndex-1;
			long leaderObjectID = GameManager.Instance.MyTeamCardDeckList_forTeamManaging [cardDeckIndex].LeaderPlayerCardID;
			GameManager.PlayerInfo cardInfo = GameManager.Instance.GetMyPlayerCardInfo (leaderObjectID);
			if (cardInfo != null) {
				GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable (cardInfo.tableOriginCardInfo.index);
				GameManager.ItemUniformCard changeUniform = GameManager.Instance.GetItemUniformCard(TeamManagingMain.Instance.ChangeUniform);
				GameManager.ItemShoesCard changeShoes = GameManager.Instance.GetItemShoesCard(TeamManagingMain.Instance.ChangeShoes);
				string faceName = string.Empty;
				bool isMask = false;
				if (TeamManagingMain.Instance.ChangeMask != 0 && GameManager.Instance.gameOption.showMask) {
					GameManager.ItemMaskCard changeMask = GameManager.Instance.GetItemMaskCard (TeamManagingMain.Instance.ChangeMask);
					if (changeMask != null) {
						faceName = changeMask.myFaceName;
						isMask = true;
					}
				} else {
					faceName = card.facename;
				}
				MyPlayerBodyObject.MakePlayer(faceName, isMask, changeUniform, RepresentPlayerObject.UniformType.HOME_PLAYER, changeShoes, card.skinName);
			}
		}
	}

	/// <summary>
	/// Refreshes the equipped-item panels from TeamManagingMain's chosen codes. The uniform is
	/// drawn with count -1. The shoes are first drawn with -1, then redrawn with the owned
	/// remainCount if an owned item has that code and is shoes. The mask panel is set only when a
	/// mask code is chosen.
	/// </summary>
	public void InitMyItem() {
		SetMyUniformItemInfo (TeamManagingMain.Instance.ChangeUniform, -1);
		SetMyShoesItemInfo (TeamManagingMain.Instance.ChangeShoes, -1);

		if (TeamManagingMain.Instance.ChangeShoes > 0) {
			foreach (GameManager.ItemCardInfo info in GameManager.Instance.myAllItemCardList) {
				if (info.itemCard.GetItemCode () == TeamManagingMain.Instance.ChangeShoes) {
					GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (TeamManagingMain.Instance.ChangeShoes);
					if (type == GameManager.BaseItemCard.ITEM_TYPE.SHOES) {
						SetMyShoesItemInfo (TeamManagingMain.Instance.ChangeShoes, info.remainCount);
						break;
					}
				}
			}
		}

		if (TeamManagingMain.Instance.ChangeMask > 0) {
			SetMyMaskItemInfo(TeamManagingMain.Instance.ChangeMask);
		}

		Item_Panel_Wear_EF.gameObject.SetActive (false);

		if (eff_GoldSell != null) {
			eff_GoldSell.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Rebuilds ItemDataList from GameManager's item list, with keys 0..n-1 in list order. Uniforms
	/// and shoes are left out by type, and so is any item whose code is the chosen uniform, shoes
	/// or mask, so equipped items never appear in the grid. Then the count label, the first and
	/// last codes and the pool are refreshed.
	/// </summary>
	public void InitItemList() {
		int index = 0;
		Clear();
		ItemDataList.Clear();

		//MyService.MyCardInfo를 대신해 my item 정보를 넣을 리스트
		foreach (GameManager.ItemCardInfo item_card in GameManager.Instance.myAllItemCardList) {
			if (item_card.itemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SHOES) {
				continue;
			}
			else if (item_card.itemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM) {
				continue;
			}
			else if (item_card.itemCard.GetItemCode () == TeamManagingMain.Instance.ChangeShoes) {
				continue;
			}
			else if (item_card.itemCard.GetItemCode () == TeamManagingMain.Instance.ChangeUniform) {
				continue;
			}
			else if (item_card.itemCard.GetItemCode () == TeamManagingMain.Instance.ChangeMask) {
				continue;
			}

			ItemData data = new ItemData();
			data.code = item_card.itemCard.GetItemCode();
			// sortType is the card-type byte that Sort compares against the ItemSortType_
			// constants.
			data.sortType = CardType.GetCardType( data.code );
			int maxCount = item_card.itemCard.GetMaxCount ();
			data.count = item_card.remainCount;
			data.slotIndex = index;
			ItemDataList.Add( index, data );
			index++;
		}

		UpdateOwnCardCount();
		UpdateItemDataList();

		InitializeDragPanelValue();
	}

	/// <summary>
	/// Shows listed entries over the item slot limit, e.g. 37/100. Uniforms, shoes and equipped
	/// items are not listed, so they are not counted here.
	/// </summary>
	public void UpdateOwnCardCount() {
		ItemCount_Label.text = ItemDataList.Count + "/" + GameManager.Instance.myLimitItemSlot.v;
	}

	/// <summary>
	/// The effect plays only when there was a positive previous value and the whole-number part
	/// rose: 95.7 to 96.1 compares 95 with 96 and plays, while 95.2 to 95.9 does not. The new value
	/// is then stored for the next call. For this reason, callers store PrevTeamPower before
	/// recomputing the power.
	/// </summary>
	public void UpdateTeamPowerLabel() {
		if (TeamManagingMain.Instance.SelectionPlayerScript != null) {
			TeamPower_Label.text = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower.ToString ();

			if (PrevTeamPower > 0 && (int)TeamManagingMain.Instance.SelectionPlayerScript.TeamPower > (int)PrevTeamPower) {
				PlayTeamPowerUpEffect ();
			}
			PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		}
	}

	/// <summary>
	/// Same label update without the effect. The stored value is still refreshed, so a later call
	/// does not replay this rise.
	/// </summary>
	public void UpdateTeamPowerLabel_NotEffect() {
		if (TeamManagingMain.Instance.SelectionPlayerScript != null) {
			TeamPower_Label.text = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower.ToString ();
			PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		}
	}

	private float PrevTeamPower = 0f;
	public GameObject TeamPower_Panel_EF;
	public GameObject TeamPower_Panel_1000_EF;
	public UIPanel TeamPower_Panel;
	public Animator eff_GoldSell;

	/// <summary>
	/// Values of 1000 or more use a second effect, created on first need. Each effect is switched
	/// off and on again so it restarts even while still active.
	/// </summary>
	private void PlayTeamPowerUpEffect() {
		if (TeamManagingMain.Instance.SelectionPlayerScript.TeamPower >= 1000f) {
			if (TeamPower_Panel_1000_EF == null) {
				TeamPower_Panel_1000_EF = Instantiate(Resource.Load<GameObject>( "Graphic/Effect/Prefab/TeamPower_Panel_1000_EF" )) as GameObject;
				TeamPower_Panel_1000_EF.transform.parent = TeamPower_Panel.gameObject.transform;
				TeamPower_Panel_1000_EF.transform.localScale = Vector3.one;
				TeamPower_Panel_1000_EF.transform.localPosition = Vector3.zero;
			}

			TeamPower_Panel_1000_EF.SetActive (false);
			TeamPower_Panel_1000_EF.SetActive (true);
		} 
		else {
			TeamPower_Panel_EF.SetActive (false);
			TeamPower_Panel_EF.SetActive (true);
		}
	}
	
	/// <summary>
	/// Reinserts every entry under its own slotIndex in enumeration order, then records the codes
	/// of the first and last listed items. Those codes are read by keys 0 and n-1, which works
	/// because InitItemList and Sort number slotIndex 0..n-1. With a single item only the first
	/// code is set.
	/// </summary>
	private void UpdateItemDataList() {
		ItemData[] itemDataArray = new ItemData[ItemDataList.Count];
		int index = 0;
		foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
			ItemData temp = new ItemData();
			temp.CardObjectName = pair.Value.CardObjectName;
			temp.code = pair.Value.code;
			temp.count = pair.Value.count;
			temp.slotIndex = index;
			temp.sortType = pair.Value.sortType;
			
			itemDataArray[index] = pair.Value;
			index++;	
		}

		ItemDataList.Clear();

		for( int i=0; i<index; i++ ) {
			ItemDataList.Add( itemDataArray[i].slotIndex, itemDataArray[i] );	// 1 2 3 4 5 6 7 8 9 10 11...
			if( i == 0 ) {
				DragPanelFirstCardCode = ItemDataList[i].code;
			}
			else if( i == index-1 ) {
				DragPanelLastCardCode = ItemDataList[i].code;
			}
		}
	}

	/// <summary>
	/// Adds deletecount to the count of the first entry with that code (a negative value removes
	/// items) and redraws the pool from the top of the ring. If no entry has the code, nothing
	/// changes. Only this list is changed, not GameManager's data.
	/// </summary>
	public void ItemRecount(int code, int deletecount) {
		foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
            if (pair.Value.code == code) {
				pair.Value.count += deletecount;
				
				UpdateItemDataList();
				UpdateOwnCardCount();
				InitializeDragPanelValue();
				break;
			}
		}
	}

	/// <summary>
	/// Full refresh after an inventory change: rebuild from GameManager, scroll back to the first
	/// row, then reapply the last sort. The sort rebuilds the list once more and resets the pool
	/// and panel again.
	/// </summary>
	public void RefreshAllItemList() {
		InitItemList ();
		DragPanelRollCounter = 0;
		UpdateInvisibleScrollBarSize();
		MoveDragPanelStartPosition();

		SortbyLastSortType();
	}

	/// <summary>
	/// Detaches each object from its parent before destroying it, then empties the list.
	/// </summary>
	public void Clear() {
		foreach (GameObject obj in ItemCardBaseObjectList) {
			if (obj != null) {
				obj.transform.parent = null;
				GameObject.DestroyObject(obj);
			} 
		}
		ItemCardBaseObjectList.Clear ();
	}

	/// <summary>
	/// True while ItemCount is 100 or less.
	/// </summary>
	public bool CheckItemAdd() {
		if (ItemCount > 100) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Handles a click on a pooled card. It hides the sort buttons, finds which visible slot that
	/// object shows by comparing names, and opens the use popup for its item. A click on an item
	/// whose code equals the chosen uniform, shoes or mask does nothing. A running tutorial is
	/// advanced.
	/// </summary>
	private void ItemCardClicked(GameObject obj) {
		bShowSortButtons = false;
		ItemSortButtons_Panel.gameObject.SetActive(false);

		int clickItemCode = -1;
		int clickSlotIndex = -1;
		int clickItemCount = 0;

		for( int i=0; i<MaxDragCardNum; i++ ) {
			if( DragPanelCardData9[i] == null ) { continue; }
			if( DragPanelCardData9[i].CardObjectName.CompareTo( obj.name ) == 0 ) {
				clickItemCode = DragPanelCardData9[i].code;
				clickSlotIndex = DragPanelCardData9[i].slotIndex;
				clickItemCount = DragPanelCardData9[i].count;
				break;
			}
		}
		if (TeamManagingMain.Instance.ChangeUniform == clickItemCode) return;
		else if (TeamManagingMain.Instance.ChangeShoes == clickItemCode) return;
		else if (TeamManagingMain.Instance.ChangeMask == clickItemCode) return;

		// The item code, not the slot, becomes the selection that the popup buttons act on.
		SelectItemIndex = clickItemCode; 
		OpenUseItemPopup(clickItemCode, clickSlotIndex, clickItemCount);
		if (TutorialManager.Instance.isRunning ())
			TutorialManager.Instance.Progress (false);
	}

	// 카드 팝업창 보여주는 곳
	private void OpenUseItemPopup(int itemIndex, int slotIndex, int itemCount) {
		// Fills the use popup for one item. The remaining count shown comes from itemCount when
		// the code is owned in GameManager's list; otherwise the earlier SelectItemRemainCount is
		// kept.
		UseItemPopup_Panel.gameObject.SetActive(true);

		if (UseItemPopupCard != null) {
			int SelectItemPrice = -1;
			foreach( GameManager.ItemCardInfo item_card in GameManager.Instance.myAllItemCardList ) {
				if( item_card.itemCard.GetItemCode() == SelectItemIndex ) {
					SelectItemPrice = item_card.itemCard.GetTradePrice();
					SelectItemRemainCount = itemCount;
					break;
				}
			}

			// 현재 카드의 타입
			foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
				if( pair.Value.code == itemIndex ) {

					// Buttons by card-type byte: 2 and 5 show Use only, 3 and 4 show both, 6 shows
					// Sell only, and 12 shows Use only. Any other type closes the popup again. The
					// item-type checks below can then turn the Use button back on or off.
					byte cardType = CardType.GetCardType( itemIndex );
					switch( cardType ) {
					case ItemSortType_CardPack:
					case 5:
						UseItem_Button.gameObject.SetActive( true );
						UseItemPopupSell_Button.gameObject.SetActive( false );
						break;
					case ItemSortType_Uniform:
					case ItemSortType_Shoes:
						UseItem_Button.gameObject.SetActive( true );
						UseItemPopupSell_Button.gameObject.SetActive( true );
						break;
					case ItemSortType_Etc:
						UseItem_Button.gameObject.SetActive( false );
						UseItemPopupSell_Button.gameObject.SetActive( true );
						break;
					case 12:
						UseItem_Button.gameObject.SetActive( true );
						UseItemPopupSell_Button.gameObject.SetActive( false );
						break;
					default:
						UseItemPopup_Panel.gameObject.SetActive( false );
						break;
					}
				
					// Uniforms put the item text in the question label and list each positive
					// stat, one per line, in the explain label. The other types put their text in
					// the explain label. Function items hide the Use button.
					GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (SelectItemIndex);
					if (type == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM) {
						UseItem_Button.gameObject.SetActive (true);
						GameManager.ItemUniformCard card = GameManager.Instance.GetItemUniformCard (SelectItemIndex);
						if (card != null) {
							UseItemPopupQuestion_Label.text = card.explain;
							UseItemPopupExplain_Label.gameObject.SetActive (true);

							UseItemPopupExplain_Label.text = string.Empty;
							if (card.catchAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1506) + "+" + card.catchAbility.ToString () + "\r\n";
							if (card.defensiveAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1511) + "+" + card.defensiveAbility.ToString () + "\r\n";
							if (card.dribbleAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1507) + "+" + card.dribbleAbility.ToString () + "\r\n";
							if (card.passingAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1510) + "+" + card.passingAbility.ToString () + "\r\n";
							if (card.shootAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1509) + "+" + card.shootAbility.ToString () + "\r\n";
							if (card.speedAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1512) + "+" + card.speedAbility.ToString () + "\r\n";
							if (card.staminaAbility > 0)
								UseItemPopupExplain_Label.text += GameManager.Instance.GetLocalizationSystemTxt (1508) + "+" + card.staminaAbility.ToString () + "\r\n";
						}
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.SHOES) {
						UseItem_Button.gameObject.SetActive (true);
						GameManager.ItemShoesCard card = GameManager.Instance.GetItemShoesCard (SelectItemIndex);
						if (card != null) {
							UseItemPopupExplain_Label.text = card.explanation;
							// The switch above has already ended, so this break leaves the
							// ItemDataList loop.
							break;
						}
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.MASK) {
						UseItem_Button.gameObject.SetActive (true);
						GameManager.ItemMaskCard card = GameManager.Instance.GetItemMaskCard (SelectItemIndex);
						if (card != null) {
							UseItemPopupExplain_Label.text = card.explanation1;
							break;
						}
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.FUNCTION) {
						UseItem_Button.gameObject.SetActive (false);
						GameManager.ItemFunctionCard card = GameManager.Instance.GetItemFunctionCard (SelectItemIndex);
						if (card != null) {
							UseItemPopupExplain_Label.text = card.explanation;
						}
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK) {
						UseItem_Button.gameObject.SetActive (true);
						GameManager.BasePackItem.ITEM_PACK_TYPE itemPackType = GameManager.BasePackItem.GetItemTypeByItemCode (SelectItemIndex);
						switch (itemPackType) {
						case GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK:
							GameManager.MagicBoxCardPack pack2 = GameManager.Instance.GetMagicBoxCardPack (SelectItemIndex);
							if (pack2 != null) {
								UseItemPopupExplain_Label.text = pack2.explanation;
							}
							break;

						case GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK:
							GameManager.PlayerCardPack pack = GameManager.Instance.GetPlayerCardPack (SelectItemIndex);
							if (pack != null) {
								UseItemPopupExplain_Label.text = pack.explanation;
							}
							break;
						case GameManager.BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK:
							GameManager.UniformCardPack pack1 = GameManager.Instance.GetUniformCardPack (SelectItemIndex);
							if (pack1 != null) {
								UseItemPopupExplain_Label.text = pack1.explanation;
							}
							break;
						}
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION) {
						UseItem_Button.gameObject.SetActive (true);
						GameManager.ItemFunctionCard card = GameManager.Instance.GetItemFunctionCard (SelectItemIndex);
						if (card != null) {
							UseItemPopupExplain_Label.text = card.explanation;
						}
					}
				}
			}
			// Drawn after the loop from the given code and the remaining count chosen above.
			UseItemPopupCard.MakeCard( itemIndex, SelectItemRemainCount);
		}

		// The wear effect from an earlier mount is hidden while the popup is up.
		Item_Panel_Wear_EF.SetActive (false);
	}

	private void UseItemPopupClose() {
		UseItemPopup_Panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sends the open request that matches the pack type; any other type sends nothing.
	/// </summary>
	private void CheckUseAble(int itemIndex) {
		GameManager.BasePackItem.ITEM_PACK_TYPE itemPackType = GameManager.BasePackItem.GetItemTypeByItemCode (itemIndex);
		switch(itemPackType)
		{
		case GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK:
			OpenPlayerCardPackRequest(itemIndex);
			break;
		case GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK:
			OpenMagicBoxPackRequest(itemIndex);
			break;
		case GameManager.BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK:
			OpenUniformPackRequest(itemIndex);
			break;
		}	
	}

	//아이템을 장착하거나 오픈합니다.
	public void UseItemButtonDown() {
		// Acts on SelectItemIndex. While the tutorial runs, the action goes ahead only if the
		// tutorial accepts the step. Equipment is mounted and the team power recomputed;
		// PrevTeamPower is stored before the recompute so the label can detect a rise.
		if (TutorialManager.Instance.isRunning ())
			if (TutorialManager.Instance.Progress(false) != true)
				return;
		GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (SelectItemIndex);
		switch(type)
		{
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
		case GameManager.BaseItemCard.ITEM_TYPE.MASK:	
			MountItem();
			UpdatePlayerCos();
			PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
			TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
			UpdateTeamPowerLabel();
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.ITEM_PACK:
			// A player pack whose base_select_type is 5 opens the custom player panel instead of
			// sending a request. Other player packs, and codes with no player pack entry, go
			// through OpenPackRequest.
			GameManager.PlayerCardPack card = GameManager.Instance.GetPlayerCardPack(SelectItemIndex);
			if (card != null) {
				if (card.base_select_type == 5) {
					TeamManagingMain.Instance.OpenGetCustomPlayerPackPanel (SelectItemIndex);
					UseItemPopupClose ();
				} else {
					OpenPackRequest (SelectItemIndex);
				}
			} else {
				OpenPackRequest(SelectItemIndex);	
			}		
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION:
			UseExtendItemRequest(SelectItemIndex);
			break;
		}

		// The list is rebuilt right away, before any server reply; the result callbacks refresh it
		// again.
		RefreshAllItemList();
	}

	private void UseItemButtonPress() {
		// Only records the press time; the release handler does nothing.
		AutoReadyStartTime = Time.time;
	}

	private void UseItemButtonRelease() {
	
	}

	//판매 처리
	private void SellItemButtonDown() {
		// Swaps the use popup for the sell popup, keeping the same selection. The input starts
		// with a localized text rather than a number, so a count must be typed or set with the max
		// button. The gold shown starts at 0.
		UseItemPopup_Panel.gameObject.SetActive(false);
		
		SellItemPopup_Panel.gameObject.SetActive(true);
		SellItemPopupCard.MakeCard(SelectItemIndex, SelectItemRemainCount);

		SellItemPopupCard.ShowItemUsingCountPanel(false);

		SellItemPopupRemainCount_Label.text = SelectItemRemainCount + GameManager.Instance.GetLocalizationSystemTxt(1568);
		SellCount_Input.text = GameManager.Instance.GetLocalizationSystemTxt(1569);
		ItemSellValueGold_Label.text = "0";
	}

	/// <summary>
	/// Sends the sale only for a count typed as plain digits within 1..remaining. Because bIsError
	/// stays false, bCompare turns true only when the character equals one of 0..9, so any other
	/// character returns at once. Example with 5 remaining: "3" sends, while "12" and "0" are
	/// ignored. Empty text passes the loop but fails TryParse.
	/// </summary>
	private void ItemSellPopupSellButtonDown(){
		bool bIsError = false;
		for( int i=0; i<SellCount_Input.text.Length; i++ ) {
			bool bCompare = false;
			
			for( int j=0; j<10; j++ ) {
				if( SellCount_Input.text[i].ToString().CompareTo( j.ToString() ) != 0 ) {
					bCompare |= bIsError;
				}
				else {
					bCompare |= !bIsError;
				}
			}
			
			if( bCompare == false ) {
				return;
			}
		}

		int inputValue;
		if( !int.TryParse( SellCount_Input.text, out inputValue ) ) {
			return;
		}
		if( 0 < inputValue && inputValue <= SelectItemRemainCount ) {
			SellItemRequest( SelectItemIndex, inputValue );
		}
	}

	private void ItemSellPopupCloseButtonDown(){
		SellItemPopup_Panel.gameObject.SetActive(false);
	}


	/// <summary>
	/// Fills in the full remaining count and runs the submit handler so the price updates at once.
	/// </summary>
	private void SellItemPopupMaxCountButtonDown() {
		SellCount_Input.text = SelectItemRemainCount.ToString();
		
		OnSellItemCountSubmit();
	}

	private void SellItemPopupUserInputCountButtonDown() {
		
	}

	/// <summary>
	/// Checks the typed count and shows the total price: the count times the item's trade price for
	/// shoes, uniforms and function items, e.g. 3 × 150 = 450. For other types TradePrice keeps its
	/// earlier value. An out-of-range count instead turns the remaining label and the input text
	/// red with NGUI colour markup.
	/// </summary>
	private void OnSellItemCountSubmit() {
		int inputValue;
		if( !int.TryParse( SellCount_Input.text, out inputValue ) ) {
			return;
		}
		
		if( 0 < inputValue && inputValue <= SelectItemRemainCount ) {
			//send cost
			GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode(SelectItemIndex);
			switch(type){
			case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
				GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(SelectItemIndex);
				if(shoesCard != null){
                    TradePrice = inputValue * shoesCard.GetTradePrice();
				}
				break;
			case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
				GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(SelectItemIndex);
				if(uniformCard != null){
					TradePrice = inputValue * uniformCard.GetTradePrice();
				}
				break;
			case GameManager.BaseItemCard.ITEM_TYPE.FUNCTION:
				GameManager.ItemFunctionCard functionCard = GameManager.Instance.GetItemFunctionCard(SelectItemIndex);
				if(functionCard != null){
					TradePrice = inputValue * functionCard.GetTradePrice();
				}
				break;
			}

			SellItemPopupRemainCount_Label.text = SelectItemRemainCount + GameManager.Instance.GetLocalizationSystemTxt(1568);
			SellItemPopupRemainCount_Label.color = new Color32( 149, 187, 199, 255 );
			
			UILabel label = SellCount_Input.GetComponent<UILabel>();
			if( label != null ){
				label.text = inputValue.ToString();
				label.color = Color.white;
			}
			
			ItemSellValueGold_Label.text = TradePrice.ToString();
		}
		else {
			SellItemPopupRemainCount_Label.text =  "[ff0000]" + SelectItemRemainCount + GameManager.Instance.GetLocalizationSystemTxt(1568);
			UILabel label = SellCount_Input.GetComponent<UILabel>();
			if( label != null ){
				label.text = "[ff0000]" + inputValue + "[-]";
			}
		}
	}	

	/// <summary>
	/// The wait key WebResItemSellRequest must match the one that SellItemResult or SellEffectStart
	/// releases. The sold count is kept for the result callback.
	/// </summary>
	private void SellItemRequest(int itemCode, int sellCount) {
		if( sellCount <= SelectItemRemainCount ) {
			TeamManagingMain.Instance.WaitServerRecv("WebResItemSellRequest");
			NetManager.Instance.SellItemRequest(SellItemResult, itemCode, sellCount);		
			
			SelectItemSellCount = sellCount;
		}
	}

	/// <summary>
	/// On success, removes the sold amount locally and clears the selection before the refresh, so
	/// the rebuilt list already reflects the sale. The server wait is released in SellEffectStart
	/// after the effect, and it is released directly on failure.
	/// </summary>
	private void SellItemResult( bool bSuccess, int resultValue ) {
		if( bSuccess == true ) {
			eff_GoldSell.gameObject.SetActive (false);
			// TradePrice is the total from the last count submit.
			FenretoLogManager.Instance.ItemSell(SelectItemIndex, SelectItemSellCount, TradePrice);

			GameManager.Instance.DeleteMyItemCard(SelectItemIndex, SelectItemSellCount);			
			SelectItemIndex = -1;
			SelectItemRemainCount = 0;
			SelectItemSellCount = 0;

			RefreshAllItemList ();

			StartCoroutine (SellEffectStart ());
		} else {
			TeamManagingMain.Instance.CompleteServerRecv("WebResItemSellRequest");
		}
	}

	/// <summary>
	/// Plays the gold effect for 0.75 seconds when it exists. Then it closes the sell popup,
	/// releases the sell wait and refreshes the gold in the top bar.
	/// </summary>
	private IEnumerator SellEffectStart() {
		if (eff_GoldSell != null) {
			eff_GoldSell.gameObject.SetActive (true);
			eff_GoldSell.Play ("UI_Gold_Sell_ItemCard_EF");
			yield return new WaitForSeconds (0.75f);
		}

		SellItemPopup_Panel.gameObject.SetActive(false);

		TeamManagingMain.Instance.CompleteServerRecv("WebResItemSellRequest");
		TeamManagingMain.Instance.topBarMenuComp.UpdateGold (true);
	}
	
	/// <summary>
	/// Chooses the open request by pack type; codes of any other pack type are ignored.
	/// </summary>
	private void OpenPackRequest(int itemCode) {
		GameManager.BasePackItem.ITEM_PACK_TYPE itemPackType = GameManager.BasePackItem.GetItemTypeByItemCode (itemCode);
		switch(itemPackType)
		{
		case GameManager.BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK:
			OpenPlayerCardPackRequest(itemCode);
			break;
		case GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK:
			OpenMagicBoxPackRequest(itemCode);
			break;
		case GameManager.BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK:
			OpenUniformPackRequest(itemCode);
			break;
		}
	}

	/// <summary>
	/// Opens ten player packs of the selected code in one request. CheckMaxPlayerSlot is asked
	/// about ten times the pack's card count, and when it returns true nothing is sent. In that
	/// case a notice is shown if a 50-slot extension would pass 200 slots (a limit of 160 gives
	/// 210). Otherwise the slot-extension popup opens: at a limit of 150, 200 is not over 200.
	/// </summary>
	public void Open10PlayerCardPackRequest() {
		GameManager.PlayerCardPack card = GameManager.Instance.GetPlayerCardPack( SelectItemIndex );
		if( card != null ) {
			if(TeamManagingMain.Instance.CheckMaxPlayerSlot(card.count*10)) {
				if (GameManager.Instance.myLimitPlayerSlot.v + 50 > 200) {
					string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1725);
					TeamManagingMain.Instance.OpenNoticePopup(tempStr);
					UseItemPopupClose();
				} else {
					TeamManagingMain.Instance.OpenUseItemPopup (true);
					TeamManagingMain.Instance.UseItemPopupScript.OpenPlayerSlotExtend ();
					UseItemPopup_Panel.gameObject.SetActive (false);
					TeamManagingMain.Instance.OpenPackItemOpenResult (false);
				}
			} else {
				TeamManagingMain.Instance.WaitServerRecv("WebReqOpenPlayerPack");
				NetManager.Instance.OpenMultiplePlayerPack(Open10PlayerCardPackResult, SelectItemIndex);
				// Recorded so the result callback deletes ten packs.
				OpenRequestPlayerCardPackCount = 10;
			}
		}
	}

	/// <summary>
	/// Single-pack version of the same checks. The pack's card count is checked, and one pack is
	/// recorded for deletion.
	/// </summary>
	private void OpenPlayerCardPackRequest(int itemCode) {
		GameManager.PlayerCardPack card = GameManager.Instance.GetPlayerCardPack( itemCode );
		if( card != null ) {
			if(TeamManagingMain.Instance.CheckMaxPlayerSlot(card.count)) {
				if (GameManager.Instance.myLimitPlayerSlot.v + 50 > 200) {
					string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1725);
					TeamManagingMain.Instance.OpenNoticePopup(tempStr);
					UseItemPopupClose();
				} else {
					TeamManagingMain.Instance.OpenUseItemPopup (true);
					TeamManagingMain.Instance.UseItemPopupScript.OpenPlayerSlotExtend ();
					UseItemPopup_Panel.gameObject.SetActive (false);
					TeamManagingMain.Instance.OpenPackItemOpenResult (false);
				}
			} else {
				TeamManagingMain.Instance.WaitServerRecv("WebReqOpenPlayerPack");
				NetManager.Instance.OpenPlayerPackRequest(OpenPlayerCardPackResult, itemCode, 0, 0);
				OpenRequestPlayerCardPackCount = 1;
			}
		}
	}

	/// <summary>
	/// Blocks an extension item before asking the server if its effect would pass a cap. Codes
	/// 700002, 700004, 700005 and 700006 are checked as adding 1, 3, 5 and 10 to the cost limit
	/// against 220: a limit of 218 blocks 700004 (221) but allows 700002 (219). The player and item
	/// slot extensions are checked against 200 using SelectItemIndex.
	/// </summary>
	private void UseExtendItemRequest(int itemCode) {
		if (itemCode == 700002 && GameManager.Instance.myLimitCost.v + 1 > 220) {
			string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1724);
			TeamManagingMain.Instance.OpenNoticePopup(tempStr);
			UseItemPopupClose();
			return;
		} 
		if (itemCode == 700004 && GameManager.Instance.myLimitCost.v + 3 > 220) {
			string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1724);
			TeamManagingMain.Instance.OpenNoticePopup(tempStr);
			UseItemPopupClose();
			return;
		} 
		if (itemCode == 700005 && GameManager.Instance.myLimitCost.v + 5 > 220) {
			string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1724);
			TeamManagingMain.Instance.OpenNoticePopup(tempStr);
			UseItemPopupClose();
			return;
		} 
		if (itemCode == 700006 && GameManager.Instance.myLimitCost.v + 10 > 220) {
			string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1724);
			TeamManagingMain.Instance.OpenNoticePopup(tempStr);
			UseItemPopupClose();
			return;
		}

		if (SelectItemIndex == 700001) {//Player Extend
			if (GameManager.Instance.myLimitPlayerSlot.v + 50 > 200) {
				string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1725);
				TeamManagingMain.Instance.OpenNoticePopup(tempStr);
				UseItemPopupClose();
				return;
			} 
		} 
		else if (SelectItemIndex == 700003) {//Item Extend
			if (GameManager.Instance.myLimitItemSlot.v + 50 > 200) {
				string tempStr = GameManager.Instance.GetLocalizationSystemTxt (1726);
				TeamManagingMain.Instance.OpenNoticePopup(tempStr);
				UseItemPopupClose();
				return;
			} 
		}

		// The request is sent only if some shop entry lists this item code. With no such entry,
		// nothing happens and no wait is started.
		foreach( KeyValuePair<int, object> pair in GameManager.Instance.shopMap ) {
			GameManager.Shop shopInfo = pair.Value as GameManager.Shop;
			if( shopInfo.itemIndex == itemCode ) {
				TeamManagingMain.Instance.WaitServerRecv("WebReqBuyItem");
				NetManager.Instance.UseItemRequest( UseExtendItemResult, itemCode );
				break;
			}
		}
	}

	/// <summary>
	/// Releases the wait before looking at the result. On success the list is rebuilt. For card
	/// type 12, the limit that matches the selected code is raised by TeamManagingMain's extension
	/// amount, and the related counts and the result screen are updated. The selection is cleared
	/// in every case.
	/// </summary>
	private void UseExtendItemResult( bool bSuccess, int resultValue ) {
		TeamManagingMain.Instance.CompleteServerRecv("WebReqBuyItem");

		if (bSuccess) {
			InitItemList ();
			UseItemPopupClose ();

			RefreshAllItemList ();

			var cardType = CardType.GetCardType (SelectItemIndex);
			if (cardType == 12) {
				//cost extend
				if (SelectItemIndex == 700002) {
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend1Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();					
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				} else if (SelectItemIndex == 700004) {
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend3Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				} else if (SelectItemIndex == 700005) {
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend5Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				} else if (SelectItemIndex == 700006) {
					GameManager.Instance.myLimitCost.v += TeamManagingMain.Instance.CostExtend10Count;
					TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				} else if (SelectItemIndex == 700001) {//player extend
					GameManager.Instance.myLimitPlayerSlot.v += TeamManagingMain.Instance.PlayerSlotExtendCount;
					TeamManagingMain.Instance.AllPlayerScript.UpdateOwnCardCount();
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				} else if (SelectItemIndex == 700003) {//item extend
					GameManager.Instance.myLimitItemSlot.v += TeamManagingMain.Instance.ItemSlotExtendCount;
					UpdateOwnCardCount();
					TeamManagingMain.Instance.OpenShowResult(SelectItemIndex);
				}
			}
		}

		SelectItemIndex = -1;
	}

	/// <summary>
	/// Reads the total owned count of the selected code from GameManager; true when it is above
	/// zero.
	/// </summary>
	public bool CheckItemRemain () {
		int count = GameManager.Instance.GetMyItemTotalRemainCount (SelectItemIndex);
		return (count > 0) ? true : false;
	}

	/// <summary>
	/// Total owned count of the selected code, from GameManager.
	/// </summary>
	public int GetItemRemain() {		
		return GameManager.Instance.GetMyItemTotalRemainCount( SelectItemIndex );
	}
	
	/// <summary>
	/// Used by the automatic chain after each successful open. It goes through the same slot checks
	/// as a manual open.
	/// </summary>
	public void ReOpenPlayerCardPackRequest() {
		OpenPlayerCardPackRequest(SelectItemIndex);
	}

	/// <summary>
	/// Releases the wait first, whatever the result. On success, the result popup is filled unless
	/// auto-open is on; direct_type 0 or 1 decides its last argument. The opened packs are then
	/// removed locally and the list is rebuilt. With auto-open set, the same code is requested
	/// again, until a request fails or the slot checks send nothing.
	/// </summary>
	private void OpenPlayerCardPackResult( bool bSuccess, int resultValue ) {
		TeamManagingMain.Instance.CompleteServerRecv("WebReqOpenPlayerPack");
		if( bSuccess == true ) {
			if (bAutoNextCardPackOpen == false) {
				GameManager.PlayerCardPack card = GameManager.Instance.GetPlayerCardPack (SelectItemIndex);
				if (card != null) {
					if (card.direct_type == 0) {
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (0, SelectItemIndex, false);
					} else if (card.direct_type == 1) {
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (0, SelectItemIndex, true);
					}
				}
			}

			GameManager.Instance.DeleteMyItemCard(SelectItemIndex, OpenRequestPlayerCardPackCount);
			InitItemList();
			
			UseItemPopupClose();
			
			RefreshAllItemList();	

			if (bAutoNextCardPackOpen == true) {
				ReOpenPlayerCardPackRequest();
			}
		}
	}

	/// <summary>
	/// Ten-pack version. The wait is released inside the success branch, and auto-open continues
	/// with the single-pack request.
	/// </summary>
	private void Open10PlayerCardPackResult( bool bSuccess, int resultValue ) {
		if( bSuccess == true ) {
			TeamManagingMain.Instance.CompleteServerRecv("WebReqOpenPlayerPack");
			if (bAutoNextCardPackOpen == false) {
				GameManager.PlayerCardPack card = GameManager.Instance.GetPlayerCardPack (SelectItemIndex);
				if (card != null) {
					if (card.direct_type == 0) {
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (0, SelectItemIndex, false);
					} else if (card.direct_type == 1) {
						TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (0, SelectItemIndex, true);
					}
				}
			}

			GameManager.Instance.DeleteMyItemCard(SelectItemIndex, OpenRequestPlayerCardPackCount);
			InitItemList();
			
			UseItemPopupClose();
			
			RefreshAllItemList();	

			if (bAutoNextCardPackOpen == true) {
				ReOpenPlayerCardPackRequest();
			}
		}
	}

	/// <summary>
	/// Checks item room before opening a uniform pack. Room is counted as all items minus fixed
	/// ones plus the cards the pack gives: 180 - 10 + 25 = 195 is not over 200. But with a slot
	/// limit of 190, the slot-extension popup opens instead of the request.
	/// </summary>
	private void OpenUniformPackRequest(int itemCode) {
		GameManager.UniformCardPack card = GameManager.Instance.GetUniformCardPack (itemCode);
		if (card != null) {
			GameManager.UniformCardPack uniformCardPack = GameManager.Instance.GetUniformCardPack (itemCode);
			if (uniformCardPack != null) {
				if (GameManager.Instance.myAllItemCardList.Count - GameManager.Instance.myFixedItemCardList.Count + uniformCardPack.get_card_count > 200) {
					TeamManagingMain.Instance.CommonPopupScript.OpenWarning (string.Empty, GameManager.Instance.GetLocalizationSystemTxt (1624), string.Empty, string.Empty, 1);
					return;
				} else if (GameManager.Instance.myAllItemCardList.Count - GameManager.Instance.myFixedItemCardList.Count + uniformCardPack.get_card_count > GameManager.Instance.myLimitItemSlot.v) {
					TeamManagingMain.Instance.OpenUseItemPopup(true);
					TeamManagingMain.Instance.UseItemPopupScript.OpenItemSlotExtend();
					return;
				}
			}

			TeamManagingMain.Instance.WaitServerRecv("WebReqOpenUniformPack");
			NetManager.Instance.OpenItemPackRequest(OpenUniformPackResult, itemCode);
		}
	}

	public void ReOpenUniformCardPackRequest() {
		OpenUniformPackRequest(SelectItemIndex);
	}
	private void OpenUniformPackResult( bool bSuccess, int resultValue ) {
		TeamManagingMain.Instance.CompleteServerRecv("WebReqOpenUniformPack");
		if( bSuccess == true ) {
			// One pack is removed per successful open.
			GameManager.Instance.DeleteMyItemCard(SelectItemIndex, 1);
			InitItemList();
			
			UseItemPopupClose();
			
			RefreshAllItemList();
		}
	}

	/// <summary>
	/// Shows the result popup with every received item (value 0) only when the selected code is
	/// 20001 or 20002; for any other code nothing is shown.
	/// </summary>
	public void SetUniformBoxOpenData(int[] item) {
		if (SelectItemIndex == 20001 || SelectItemIndex == 20002) {
			TeamManagingMain.Instance.OpenPackItemOpenResult (true);
			TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetPackItemCode (SelectItemIndex);
			for (int i=0; i < item.Length; i++) {
				TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddItemCard (item[i], 0);
			}
			TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (1, SelectItemIndex, true);
		} 
	}

	/// <summary>
	/// Needs one slot for each of the first five reward entries with a positive percentage;
	/// percentages 30, 0, 50, 20, 0 need 3. The same 200-item cap and slot-limit checks as for
	/// uniform packs follow. Hitting the cap also closes the magic box panel.
	/// </summary>
	private void OpenMagicBoxPackRequest(int itemCode) {
		GameManager.MagicBoxCardPack card = GameManager.Instance.GetMagicBoxCardPack(itemCode);
		if (card != null) {
			int etcSlotUseCount = 0;
			for (int i = 0; i < 5; i++) {
				if( card.gift_count_percent[i] > 0 ) {
					etcSlotUseCount++;
				}
			}

			Debug.Log (GameManager.Instance.myAllItemCardList.Count - GameManager.Instance.myFixedItemCardList.Count + " + "+ etcSlotUseCount + " / " + GameManager.Instance.myLimitItemSlot.v);
			if (GameManager.Instance.myAllItemCardList.Count - GameManager.Instance.myFixedItemCardList.Count + etcSlotUseCount > 200) {
				TeamManagingMain.Instance.OpenMagicBoxOpenPanel (false);
				TeamManagingMain.Instance.CommonPopupScript.OpenWarning (string.Empty, GameManager.Instance.GetLocalizationSystemTxt (1624), string.Empty, string.Empty, 1);
				return;
			} else if (GameManager.Instance.myAllItemCardList.Count + etcSlotUseCount - GameManager.Instance.myFixedItemCardList.Count > GameManager.Instance.myLimitItemSlot.v) {
				TeamManagingMain.Instance.OpenUseItemPopup(true);
				TeamManagingMain.Instance.UseItemPopupScript.OpenItemSlotExtend();
				
				return;
			}

			TeamManagingMain.Instance.WaitServerRecv("WebReqOpenMagicBoxPack");
			NetManager.Instance.OpenItemPackRequest(OpenMagicBoxPackResult, itemCode);
		}
	}

	public void ReOpenMagixBoxPackRequest() {
		// Requests again only when something is selected and it is a magic box pack.
		if( SelectItemIndex != 0 ) {
			GameManager.BasePackItem.ITEM_PACK_TYPE	packType = GameManager.BasePackItem.GetItemTypeByItemCode( SelectItemIndex );
			if( packType == GameManager.BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK ) {
				OpenMagicBoxPackRequest(SelectItemIndex);
			}
		}
	
	}
	/// <summary>
	/// Removes one box locally and refreshes; RefreshAllItemList also rebuilds the list from
	/// GameManager.
	/// </summary>
	private void OpenMagicBoxPackResult( bool bSuccess, int resultValue ) {
		TeamManagingMain.Instance.CompleteServerRecv("WebReqOpenMagicBoxPack");
		if( bSuccess == true ) {
			GameManager.Instance.DeleteMyItemCard(SelectItemIndex, 1);
			
			UseItemPopupClose();
			
			RefreshAllItemList();	
		}
	}

	/// <summary>
	/// Shows what a magic box gave. With direct_type 1, every received item is listed with its
	/// value in the result popup. Otherwise the opening animation plays for the first item only and
	/// is told whether the player still owns a box of this code. Code 30001 uses the magic
	/// animation and 30002 to 30006 the royal one; other codes just open the panel.
	/// </summary>
	public void SetMagicBoxOpenData(int[] item, long[] parValue) {
		GameManager.MagicBoxCardPack card = GameManager.Instance.GetMagicBoxCardPack(SelectItemIndex);
		if (card == null) {
			return;
		}

		if (card.direct_type == 1) {
			TeamManagingMain.Instance.OpenPackItemOpenResult (true);
			TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetPackItemCode (SelectItemIndex);
			for (int i=0; i < item.Length; i++) {
				TeamManagingMain.Instance.PackItemOpenResultPopupScript.AddItemCard (item[i], (int)parValue[i]);
			}
			TeamManagingMain.Instance.PackItemOpenResultPopupScript.SetResult (1, SelectItemIndex, true);
		} else {
			bool bExistCard = false;

			// Only the first list entry with the code is checked.
			foreach (GameManager.ItemCardInfo item_card in GameManager.Instance.myAllItemCardList) {
				if (item_card.itemCard.GetItemCode () == SelectItemIndex) {
					if (item_card.remainCount > 0) {
						bExistCard = true;
					}
					break;
				}
			}

			TeamManagingMain.Instance.OpenMagicBoxOpenPanel (true);
			if (SelectItemIndex == 30001) {
				TeamManagingMain.Instance.MagicBoxOpen.StartOpenMagicItem (item [0], parValue[0], bExistCard);

				FenretoLogManager.Instance.OpenRandomBox(SelectItemIndex, item[0], (int)parValue[0]);
			} else if (SelectItemIndex >= 30002 && SelectItemIndex <= 30006) {
				TeamManagingMain.Instance.MagicBoxOpen.StartOpenRoyalItem (item [0], SelectItemIndex, parValue[0], bExistCard);

				FenretoLogManager.Instance.OpenRandomBox(SelectItemIndex, item[0], (int)parValue[0]);
			}
		}
	}

	/// <summary>
	/// Finds a listed function item to pair with an equipped item. It must have use type 1101..1200
	/// for uniforms or 1201..1300 for shoes, and a grade one above the item's: a grade 2 uniform
	/// needs a grade 3 card. Returns the first match in enumeration order, or 0 when none matches
	/// or for other types.
	/// </summary>
	public int GetReChangeItem(int itemcode){
		GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (itemcode);
		switch(type){
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			GameManager.ItemUniformCard uniformcard = GameManager.Instance.GetItemUniformCard (itemcode);
			foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
				GameManager.ItemFunctionCard card1 = GameManager.Instance.GetItemFunctionCard(pair.Value.code);
				if (card1 != null && card1.GetItemUseType() > 1100 && card1.GetItemUseType() < 1201 && card1.grade-1 == uniformcard.grade) {
					return pair.Value.code;
				}
			}
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			GameManager.ItemShoesCard shoescard = GameManager.Instance.GetItemShoesCard (itemcode);
			foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
				GameManager.ItemFunctionCard card1 = GameManager.Instance.GetItemFunctionCard(pair.Value.code);
				if (card1 != null && card1.GetItemUseType() > 1200 && card1.GetItemUseType() < 1301 && card1.grade-1 == shoescard.grade) {
					return  pair.Value.code;
				}
			}
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			return 0;
		default :
			return 0;
		}
		return 0;
	}

	public void ChangePutOnItem(int index) {
		// Selects the item and saves the current change data for the selected player, with
		// ReChangeItem as the callback.
		SelectItemIndex = index;
		TeamManagingMain.Instance.UpdateChangeData (TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, new NetManager.CallBackFunc(ReChangeItem));
	}

	public void ReChangeItem(bool bSuccess, int resultValue) {
		// Sends the rechange request only when the save succeeded and a matching function item
		// exists.
		if (bSuccess == true) {
			int itemcode2;
			itemcode2 = GetReChangeItem (SelectItemIndex);
			if (itemcode2 != 0) {
				TeamManagingMain.Instance.WaitServerRecv ("WebReqReChangeItem");
				NetManager.Instance.ReChangeItemRequest (ReChangeItemResult, SelectItemIndex, itemcode2);
			}
		}
	}
	
	public void ReChangeItemResult(bool bSuccess, int resultValue) {
		// Stores the old power before recomputing it so the label update can play the rise effect.
		// The wait is released only on success.
		if (bSuccess == true) {
			PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
			TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
			UpdateTeamPowerLabel ();
			TeamManagingMain.Instance.CompleteServerRecv ("WebReqReChangeItem");
		}
	}

	/// <summary>
	/// Logs a rechange with slot 0 for uniform, 1 for shoes, 2 for ball and -1 otherwise, plus the
	/// matching function item from GetReChangeItem.
	/// </summary>
	public void SetLog(int itemcode) {
		int j = -1;
		GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (SelectItemIndex);
		int itemcode2 = GetReChangeItem (SelectItemIndex);
		switch(type){
		case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
			j = 0;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
			j = 1;
			break;
		case GameManager.BaseItemCard.ITEM_TYPE.BALL:
			j = 2;
			break;
		}
		FenretoLogManager.Instance.ReChangeItem(SelectItemIndex, itemcode, j, itemcode2);
	}
					
	
	public void OpenReChangeItmePopup(int itemcode) {
		
		// Closes the item selection popup, so the popup must already have been loaded by one of
		// the equipped-card clicks. Then it opens the reward popup for the code.
		itemSelectionPopup.Close ();//이 팝업화면이 닫힘
		
		obj_ChangePutOnPopup.transform.GetComponent<GetRewardItemPopup>().OpenbyChangePutOnItem (itemcode);

	}

	//item mount
	public void MountItem(int itemIndex) {
		// Mounts a given code outside the use popup, in the same order as UseItemButtonDown:
		// mount, redress the model, store the old power, recompute, update the label.
		SelectItemIndex = itemIndex;
		
		MountItem ();
		UpdatePlayerCos();
		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
		UpdateTeamPowerLabel ();
	}

	/// <summary>
	/// Equips the selected code if it is in GameManager's item list. Uniforms and shoes update
	/// their panel and TeamManagingMain's chosen code, then play a sound and the wear effect at
	/// that panel's position; balls only play a sound. The selection and the popup are cleared even
	/// when nothing was found.
	/// </summary>
	public void MountItem() {
		if (SelectItemIndex != -1) {
			foreach (GameManager.ItemCardInfo item_card in GameManager.Instance.myAllItemCardList) {
				if (item_card.itemCard.GetItemCode () == SelectItemIndex) {

					GameManager.BaseItemCard.ITEM_TYPE type = GameManager.BaseItemCard.GetItemTypeByItemCode (SelectItemIndex);
					if (type == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM) {
						SetMyUniformItemInfo (SelectItemIndex, GameManager.Instance.GetMyItemTotalRemainCount (SelectItemIndex));
						TeamManagingMain.Instance.ChangeUniform = SelectItemIndex;

						SoundManager.Instance.PlaySound(1304, 0, 1.0f, false, 0, null);

						Item_Panel_Wear_EF.SetActive (true);
						Item_Panel_Wear_EF.transform.localPosition = new Vector3 (-450, 180, 300);
						ItemMountEffectAnim.Play ("Item_Panel_Wear_EF");
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.SHOES) {
						SetMyShoesItemInfo (SelectItemIndex, GameManager.Instance.GetMyItemTotalRemainCount (SelectItemIndex));
						TeamManagingMain.Instance.ChangeShoes = SelectItemIndex;

						SoundManager.Instance.PlaySound(1305, 0, 1.0f, false, 0, null);

						Item_Panel_Wear_EF.SetActive (true);
						Item_Panel_Wear_EF.transform.localPosition = new Vector3 (-450, 15, 300);
						ItemMountEffectAnim.Play ("Item_Panel_Wear_EF");
					} else if (type == GameManager.BaseItemCard.ITEM_TYPE.BALL) {

						SoundManager.Instance.PlaySound(1306, 0, 1.0f, false, 0, null);
					}
					break;
				}
			}
		}

		SelectItemIndex = -1;
		SelectItemRemainCount = 0;
		
		UseItemPopup_Panel.gameObject.SetActive(false);
	}

	public void MountMask(int itemCode) {
		// Shows the mask and recomputes the team power; the label is not refreshed here.
		SetMyMaskItemInfo (itemCode);

		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
	}

	//item unmount
	public void UnMountUniform() {
		// Setting the chosen code to 0 makes SetMyUniformItemInfo draw the default uniform. The
		// power is stored before the recompute so the label can show a rise.
		ItemUniformAbility_Label.text = string.Empty;
		TeamManagingMain.Instance.ChangeUniform = 0;
		SetMyUniformItemInfo(0, -1);
		UpdatePlayerCos ();
		RefreshAllItemList ();

		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
		UpdateTeamPowerLabel ();
	}

	public void UnMountShoes() {
		// Same as the uniform case; code 0 draws the default shoes.
		ItemShoesAbility_Label.text = string.Empty;
		TeamManagingMain.Instance.ChangeShoes = 0;
		SetMyShoesItemInfo(0, -1);
		UpdatePlayerCos ();
		RefreshAllItemList ();

		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
		UpdateTeamPowerLabel ();
	}

	public void UnMountMask() {
		// Clears the chosen mask and its level, and the mask card is simply hidden. The list
		// refresh lets the mask's code appear in the grid again, because InitItemList leaves out
		// only the chosen mask, not masks by type.
		MyItemMaskCard.gameObject.SetActive(false);
		ItemMaskAbility_Label.text = string.Empty;
		TeamManagingMain.Instance.ChangeMask = 0;
		TeamManagingMain.Instance.ChangeMaskLevel = 0;
		RefreshAllItemList ();

		PrevTeamPower = TeamManagingMain.Instance.SelectionPlayerScript.TeamPower;
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
		UpdateTeamPowerLabel ();
	}

	public void UnMountBall() {
		// Hides the ball card and clears its text; no chosen code or team power changes.
		MyItemBallCard.gameObject.SetActive(false);
		ItemBallAbility_Label.text = string.Empty;
		RefreshAllItemList ();
	}

	/// <summary>
	/// Draws the uniform panel, with code 0 mapped to the default deck uniform. The code is also
	/// applied to all players on both player screens. Stats above zero are listed one per line with
	/// localized names. The click handler is added only when none exists, so its target is set
	/// once. The mission hook is called on every draw, including from InitMyItem and unmount.
	/// </summary>
	private void SetMyUniformItemInfo(int index, int count) {
		if( MyItemUniformCard != null ) {
			int UniformIndex = index;
			ItemCardBase cardBase = MyItemUniformCard.GetComponent<ItemCardBase>();
			if( cardBase != null ) {
				if( index == 0 ) {
					UniformIndex = GameManager.Instance.myDefaultUniformDeckCode.v;
				}
				
				cardBase.MakeCard( UniformIndex, count );
				TeamManagingMain.Instance.SelectionPlayerScript.ChangeUniformAllPlayer(UniformIndex);
				TeamManagingMain.Instance.AllPlayerScript.ChangeUniformAllPlayer(UniformIndex);
			}

			GameManager.ItemUniformCard cardOrigin = GameManager.Instance.GetItemUniformCard(UniformIndex);
			if( cardOrigin != null ) {
				MyItemUniformCard.SetActive (true);

				ItemUniformAbility_Label.text = string.Empty;
				if( cardOrigin.catchAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1506) + "+" + cardOrigin.catchAbility.ToString() + "\r\n";
				if( cardOrigin.defensiveAbility > 0 )	 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1511) + "+" + cardOrigin.defensiveAbility.ToString() + "\r\n";
				if( cardOrigin.dribbleAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1507) + "+" + cardOrigin.dribbleAbility.ToString() + "\r\n";
				if( cardOrigin.passingAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1510) + "+" + cardOrigin.passingAbility.ToString() + "\r\n";
				if( cardOrigin.shootAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1509) + "+" + cardOrigin.shootAbility.ToString() + "\r\n";
				if( cardOrigin.speedAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1512) + "+" + cardOrigin.speedAbility.ToString() + "\r\n";
				if( cardOrigin.staminaAbility > 0 )		 ItemUniformAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1508) + "+" + cardOrigin.staminaAbility.ToString() + "\r\n";

				UIButtonMessage msg = MyItemUniformCard.GetComponent<UIButtonMessage>();
				if( msg == null ) {
					msg = MyItemUniformCard.AddComponent<UIButtonMessage>();
					msg.target = gameObject;
					msg.functionName = "MyUniformCardClicked";
				}

				NGUITools.AddWidgetCollider( MyItemUniformCard );
			}

			//Tutorial Mission
			MissionManager.Instance.EquipUniform ();
		}
	}

	private void SetMyShoesItemInfo(int index, int count) {
		// Shoes version of the same drawing, with code 0 mapped to the default deck shoes. It does
		// not change the players' uniforms.
		MyItemShoesCard.SetActive (true);

		ItemCardBase cardBase = MyItemShoesCard.GetComponent<ItemCardBase>();
		int ShoesIndex = index;
		if( index == 0 ) {
			ShoesIndex = GameManager.Instance.myDefaultShoesDeckCode.v;
		}
		
		if( cardBase != null ) {
			cardBase.MakeCard( ShoesIndex, count );
		}

		GameManager.ItemShoesCard cardOrigin = GameManager.Instance.GetItemShoesCard(ShoesIndex);
		if( cardOrigin != null ) {
			
			ItemShoesAbility_Label.text = string.Empty;

			if( cardOrigin.catchAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1506) + "+" + cardOrigin.catchAbility.ToString() + "\r\n";
			if( cardOrigin.defensiveAbility > 0 )	 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1511) + "+" + cardOrigin.defensiveAbility.ToString() + "\r\n";
			if( cardOrigin.dribbleAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1507) + "+" + cardOrigin.dribbleAbility.ToString() + "\r\n";
			if( cardOrigin.passingAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1510) + "+" + cardOrigin.passingAbility.ToString() + "\r\n";
			if( cardOrigin.shootAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1509) + "+" + cardOrigin.shootAbility.ToString() + "\r\n";
			if( cardOrigin.speedAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1512) + "+" + cardOrigin.speedAbility.ToString() + "\r\n";
			if( cardOrigin.staminaAbility > 0 )		 ItemShoesAbility_Label.text += GameManager.Instance.GetLocalizationSystemTxt(1508) + "+" + cardOrigin.staminaAbility.ToString() + "\r\n";
		}

		UIButtonMessage msg = MyItemShoesCard.GetComponent<UIButtonMessage>();
		if( msg == null ) {
			msg = MyItemShoesCard.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "MyShoesCardClicked";					
		}
		
		NGUITools.AddWidgetCollider( MyItemShoesCard );

		//Tutorial Mission
		MissionManager.Instance.EquipShoes ();
	}

	/// <summary>
	/// Draws the mask panel. The remaining count comes from the first m_cMaskList entry with the
	/// code, or 0 if there is none. Each stat above zero is shown as base + remaining/5 with
	/// integer division: 12 remaining and a base of 3 gives 3 + 2 = 5. The stat names here are
	/// fixed strings rather than localized text.
	/// </summary>
	private void SetMyMaskItemInfo(int index) {
		int itemremain = 0;
		for (int i = 0; i < GameManager.Instance.m_cMaskList.Count; i++) {
			PktStruct.MASK_ITEM MaskItem = GameManager.Instance.m_cMaskList[i];
			if (MaskItem.m_nCode == index) {
				PktStruct.MASK_ITEM MaskItem2 = GameManager.Instance.m_cMaskList[i];
				itemremain = MaskItem2.m_nRemainCount;
				break;
			}
		}
		
		MyItemMaskCard.gameObject.SetActive(true);
		MyItemMaskCard.MakeCard(index, itemremain);
		
		UIButtonMessage msg = MyItemMaskCard.GetComponent<UIButtonMessage>();
		if(msg == null) {
			msg = MyItemMaskCard.gameObject.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "MyMaskCardClicked";					
		}

		GameManager.ItemMaskCard card = GameManager.Instance.GetItemMaskCard(index);
		if (card != null) {
			ItemMaskAbility_Label.text = string.Empty;
			if (card.shoot_ability > 0)
				ItemMaskAbility_Label.text += "슛 +" + (itemremain / 5 + card.shoot_ability) + "\n";
			if (card.dribble_ability > 0)
				ItemMaskAbility_Label.text += "드리블 +" + (itemremain / 5 + card.dribble_ability) + "\n";
			if (card.defensive_ability > 0)
				ItemMaskAbility_Label.text += "수비 +" + (itemremain / 5 + card.defensive_ability) + "\n";
			if (card.passing_ability > 0)
				ItemMaskAbility_Label.text += "패스 +" + (itemremain / 5 + card.passing_ability) + "\n";
			if (card.speed_ability > 0)
				ItemMaskAbility_Label.text += "스피드 +" + (itemremain / 5 + card.speed_ability) + "\n";
			if (card.catch_ability > 0)
				ItemMaskAbility_Label.text += "캐치 +" + (itemremain / 5 + card.catch_ability) + "\n";
			if (card.stamina_ability > 0)
				ItemMaskAbility_Label.text += "체력 +" + (itemremain / 5 + card.stamina_ability) + "\n";
		}
		
		NGUITools.AddWidgetCollider( MyItemMaskCard.gameObject );
	}
	

	private void MyUniformCardClicked() {
		// Each equipped-card click loads the selection popup on first use, then opens it for that
		// slot's type and chosen code.
		Item_Panel_Wear_EF.SetActive (false);
		
		if (itemSelectionPopup == null) {
			LoadItemPopup();
		}
		
		itemSelectionPopup.OpenPopup(GameManager.BaseItemCard.ITEM_TYPE.UNIFORM, TeamManagingMain.Instance.ChangeUniform);
	}

	private void MyShoesCardClicked() {
		Item_Panel_Wear_EF.SetActive (false);

		if (itemSelectionPopup == null) {
			LoadItemPopup();
		}
		
		itemSelectionPopup.OpenPopup(GameManager.BaseItemCard.ITEM_TYPE.SHOES, TeamManagingMain.Instance.ChangeShoes);
	}

	private void MyMaskCardClicked() {
		Item_Panel_Wear_EF.SetActive (false);
		if (itemSelectionPopup == null) {
			LoadItemPopup();
		}
		// The mask card opens the popup with the BALL type and code 0.
		itemSelectionPopup.OpenPopup(GameManager.BaseItemCard.ITEM_TYPE.BALL, 0);
	}

	private void ShowMaskBagButtonDown() {
		// Opens the mask bag and hides the sort buttons.
		TeamManagingMain.Instance.ShowMaskBag(true);

		bShowSortButtons = false;
		ItemSortButtons_Panel.gameObject.SetActive(false);
	}

	public void ShowMyPlayerObjectPanel( bool bShow ) {
		// InitMyItem runs whether the panel is shown or hidden, and the uniform card follows
		// bShow.
		myPlayerPanelObj.SetActive( bShow );
		TeamPower_Panel.gameObject.SetActive(bShow);

		InitMyItem();
		MyItemUniformCard.SetActive( bShow );
	}

	/// <summary>
	/// Values run 0..3. SortItems casts a plain int to this type, so callers pass 0 for card packs,
	/// 1 shoes, 2 uniforms and 3 others. Any other value matches no sort but still triggers the
	/// rebuild.
	/// </summary>
	private enum ITEM_SORT_TYPE : int
	{
		SORT_CARDPACK,
		SORT_SHOES,
		SORT_UNIFORM,
		SORT_ETC
	};

	private void ItemSortButtonDown() {
		// Toggles the sort button panel; a card click, a sort or the mask bag button closes it.
		bShowSortButtons = !bShowSortButtons;

		ItemSortButtons_Panel.gameObject.SetActive(bShowSortButtons);
	}

	/// <summary>
	/// Applies the stored sort and resets the view to the top. Order matters: UpdateItemDataList
	/// settles the keys, the roll counter is zeroed, and only then does InitializeDragPanelValue
	/// refill the pool from row 0, before the bar and panel are reset.
	/// </summary>
	private void SortbyLastSortType() {
		if( LastSortType == ITEM_SORT_TYPE.SORT_CARDPACK ) { Sort_CardPack(); }
		else if( LastSortType == ITEM_SORT_TYPE.SORT_SHOES ) { Sort_Shoes(); }
		else if( LastSortType == ITEM_SORT_TYPE.SORT_UNIFORM ) { Sort_Uniform(); }
		else if( LastSortType == ITEM_SORT_TYPE.SORT_ETC ) { Sort_Etc(); }

		bShowSortButtons = false;
		ItemSortButtons_Panel.gameObject.SetActive( false );

		UpdateItemDataList();
		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
		DragPanelRollCounter = 0;
		InitializeDragPanelValue();
		UpdateInvisibleScrollBarSize();
		MoveDragPanelStartPosition();		
	}
	private void SortButtonDown( GameObject obj ) {
		// Maps the pressed button's object name to a sort. An unknown name keeps the previous
		// sort, which is applied again.
		if( obj.name == "ItemSortButtonCardPack_Button" ) {
			LastSortType = ITEM_SORT_TYPE.SORT_CARDPACK;
		}
		else if( obj.name == "ItemSortButtonEtc_Button" ) {
			LastSortType = ITEM_SORT_TYPE.SORT_ETC;
		}
		else if( obj.name == "ItemSortButtonShoes_Button" ) {
			LastSortType = ITEM_SORT_TYPE.SORT_SHOES;
		}
		else if( obj.name == "ItemSortButtonUniform_Button" ) {
			LastSortType = ITEM_SORT_TYPE.SORT_UNIFORM;
		}

		SortbyLastSortType();
	}

	public void SortItems( int intType ) {
		LastSortType = (ITEM_SORT_TYPE)intType;

		SortbyLastSortType();
	}

	/// <summary>
	/// Puts items whose sortType is in sortType first and the rest after, each group in the
	/// dictionary's enumeration order, and renumbers slotIndex and keys from 0. It starts from a
	/// fresh InitItemList, so counts come from GameManager. Example: enumerated as A(etc), B(pack),
	/// C(etc), D(pack), a card-pack sort gives B0, D1, A2, C3.
	/// </summary>
	private void Sort( int[] sortType ) {
		InitItemList ();
		List<ItemData> TempItemList = new List<ItemData>();

		int slotIndex = 0;
		foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
			for( int k=0; k<sortType.Length; k++ ) {
				if( pair.Value.sortType == sortType[k] ) {
					ItemData data = new ItemData();
					data.CardObjectName = pair.Value.CardObjectName;
					data.code = pair.Value.code;
					data.count = pair.Value.count;
					data.slotIndex = slotIndex;
					data.sortType = pair.Value.sortType;

					TempItemList.Add( data ); 	//추출한 원하는 데이터를 임시 리스트에 넣는다. 
					slotIndex++;
				}
			}
		}
		
		// Matched entries are removed by code, one removal per matched copy. The break right after
		// Remove keeps the enumerator from being advanced after the dictionary changes.
		foreach( ItemData dataList in TempItemList ) {
			foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
				if( pair.Value.code == dataList.code ) {
					ItemDataList.Remove( pair.Key );
					break;
				}
			}
		}

		// 임시 리스트에 있는 list의 정보를 나중에 넣는다.
		foreach( KeyValuePair<int, ItemData> pair in ItemDataList ) {
			ItemData data = new ItemData();
			data.CardObjectName = pair.Value.CardObjectName;
			data.code = pair.Value.code;
			data.count = pair.Value.count;
			// Numbering continues from the end of the matched group, so keys stay 0..n-1 with no
			// gaps.
			data.slotIndex = slotIndex;
			data.sortType = pair.Value.sortType;
			TempItemList.Add( data );
			slotIndex++;
		}

		ItemDataList.Clear();
		
		int beginindex = 0;
		foreach( ItemData dataList in TempItemList ) {
			ItemDataList.Add(dataList.slotIndex, dataList);
			++beginindex;
		}
	}

	/// <summary>
	/// Each wrapper sorts by one card-type constant; the array parameter lets Sort take several
	/// types at once.
	/// </summary>
	private void Sort_CardPack() {
		int[] sortType = { ItemSortType_CardPack };
		Sort( sortType );
	}

	private void Sort_Shoes() {
		int[] sortType = { ItemSortType_Shoes };
		Sort( sortType );
	}
	
	private void Sort_Uniform() {		
		int[] sortType = { ItemSortType_Uniform };
		Sort( sortType );
	}
	
	private void Sort_Etc() {
		int[] sortType = { ItemSortType_Etc };

		Sort( sortType );
	}
}
