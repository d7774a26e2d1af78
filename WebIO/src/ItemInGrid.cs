/*
 * Builds the shop's card list for the selected tab. ResetItems reads that tab's shop codes, looks
 * each up in the shop table and drops hidden entries. Each remaining entry is added as a sub-item
 * to a card that already exists, or it gets a new card made from a prefab picked by its object
 * type. Each new card is registered in GameManager.shopCardItemList, and then the grid, scroll
 * panel and spring target are reset. Init2, ResetItems_2 and Update2 build the same list and run a
 * horizontal pool of six reusable objects over it, and getCardItem finds a built card by its main
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemInGrid : MonoBehaviour {
	
	public GameObject CardItemObj;	
	public GameObject CardItemObject2;
	public GameObject CardItemObject3;
	public GameObject CardItemObject4;
	private UIGrid grid;
	private UIPanel panel;
	private UIDraggablePanel draggablePanel; 
	
	public GameObject[] CardItemObject_55;
	public GameObject dummyBack;
	public UIDraggablePanel draggablePanel2; 
	public UIPanel panel2;
	private float scrollX;
	private float offsetX;
	/// <summary>
	/// Snapshot of GameManager.shopCardItemList taken in ResetItems_2; Update2 clamps its scroll
	/// index against this count.
	/// </summary>
	private List<CardItem> cardItemList2 = new List<CardItem>();
	
	/// <summary>
	/// Starts at 0, so an Update2 pass whose clamped index is also 0 returns before binding any
	/// slot.
	/// </summary>
	private int scrollCount = 0;
	
	private Vector3 basePos = Vector3.zero;

	/// <summary>
	/// Size of the horizontal pool CardItemObject_55 and the number of cards a page is assumed to
	/// show.
	/// </summary>
	private int nBaseObjectCount = 6;

	void Awake() {
		Init();
	}

	/// <summary>
	/// Each reference is looked up only when it is still unset, so calling Init again is cheap.
	/// </summary>
	public void Init()
	{
		if (grid == null)
			grid = GetComponent<UIGrid>();
		if (panel == null)
			panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (draggablePanel == null)
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);			
	}
	// Use this for initialization
	void Start () {
		// The prefabs must be loaded before InitItem, because ResetItems picks among them for
		// every new card.
		LoadCardBasePrefab();
		InitItem();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void LoadCardBasePrefab() {
		// Prefabs assigned in the inspector are kept; only empty slots are loaded from resources.
		if (CardItemObject2 == null) CardItemObject2 = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj2");
		if (CardItemObject3 == null) CardItemObject3 = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj3");
		if (CardItemObject4 == null) CardItemObject4 = Resource.Load<GameObject>("Prefabs/Shop/CardItemObj4");	
    }

	/// <summary>
	/// Removes the current child cards and then rebuilds them from the selected tab.
	/// </summary>
	public void InitItem()
	{
        deleteAllItems();
		
		ResetItems();
	}
	public void ClearItems()
	{
		deleteAllItems();
	}
	public void ResetItems(){

		// An unmatched tab leaves this list empty, so no cards are built. The tab lists are used
		// by reference, not copied.
		List<int> cardIndex = new List<int>();
		switch(GameManager.Instance.nShopSelected_Tab){
		case GameManager.Shop_Item_Type.Player_Pack:
			cardIndex = GameManager.Instance.shop_PlayerCardList;
			break;
		case GameManager.Shop_Item_Type.Equipment_Pack:
			cardIndex = GameManager.Instance.shop_EquipmentCardList;
			break;
		case GameManager.Shop_Item_Type.Etc_Pack:
			cardIndex = GameManager.Instance.shop_ItemCardList;
			break;
		case GameManager.Shop_Item_Type.Gold:
			cardIndex = GameManager.Instance.shop_GoldCardList;
			break;
		case GameManager.Shop_Item_Type.ChaguBall:
			cardIndex = GameManager.Instance.shop_ChaguballCardList;
			break;
		case GameManager.Shop_Item_Type.Whistle:
			cardIndex =GameManager.Instance.shop_WhistleCardList;
			break;
		case GameManager.Shop_Item_Type.Mileage:
			cardIndex =GameManager.Instance.shop_MileageCardList;
			break;
		default:
			break;
		}
		// Widget updates are turned on while children are created and laid out, and the previous
		// setting is restored at the end.
		bool prev = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;

		int viewType = 0;		
		CardItem cardItem = null;
		for (int i = 0 ; i < cardIndex.Count ; ++i){			
			
			int cardCode = cardIndex[i];				
			
			//shopTable에서 정보를 긁어옴.
			GameManager.Shop info = GameManager.Instance.GetShopTable(cardCode);
			
			// Gift entries are left out unless configShowGift is set; the entry with index 169 is
			// handled the same way by configShowAstaDrink.
			if(!GameManager.Instance.configShowGift && info.present == 1)
				continue;
			
			if(!GameManager.Instance.configShowAstaDrink && info.index == 169)
				continue;			
			
			// The hundreds block of viewtype is the grouping key; for example, viewtype 305 gives
			// 3, so entries from 301 to 399 that come in a row share one card.
			int type = info.viewtype/100;
			// If GameManager already holds a card for this viewtype, the entry becomes one of that
			// card's sub-items instead of a new card.
			CardItem groupCardItem =  GameManager.Instance.GetShopGroupFirstItemList(info.viewtype);		
			
			//원패키지 제품인경우 이미 생성된 아이템에 추가한다.			
			if(groupCardItem != null){				
				CardItem.SubItem subItem = new CardItem.SubItem();
				subItem.index = info.index;
				subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;
				subItem.viewType = info.viewtype;
				subItem.viewDirect = info.viewDirect;
				groupCardItem.subItemList.Add( subItem);				
			}
			else{		

                int objType = 0;
				
				//새로운 CardItem을 만든다.	
				if(viewType != type && type != 0 ){
					objType = GameManager.Instance.GetCardItemObjectType(info.dynamic_name);
                    
					int _merchandise = 0;					
                    // Object types 2, 3 and 4 choose a prefab; any other type skips the entry
                    // without updating viewType, so the next entry is checked against the previous
                    // card again.
                    if (objType == 2) { CardItemObj = CardItemObject2; _merchandise = 2; }
                    else if (objType == 3) { CardItemObj = CardItemObject3; _merchandise = 3; }
					else if(objType == 4) { CardItemObj = CardItemObject4; _merchandise = 4; }
                    else { CardItemObj = null; _merchandise = 0; }

					if( CardItemObj == null ){ continue;}
					
					List<string> texNameList = new List<string>();                    	

					// The card is parented under the grid and its scale is forced to 1, so
					// parenting does not change its size; grid.Reposition sets its final position.
					GameObject cardItemObj1 = Instantiate(CardItemObj, Vector3.zero, Quaternion.identity) as GameObject;
					cardItemObj1.transform.parent = gameObject.transform;
					cardItemObj1.transform.localPosition = gameObject.transform.localPosition; 
					cardItemObj1.transform.localScale = new Vector3(1, 1, 1); 

					cardItem = cardItemObj1.GetComponent<CardItem>();

					NGUITools.AddWidgetCollider(cardItemObj1);

					if (objType == 5)
					{
						cardItem.buyable = GameManager.Instance.IsInVIPshopbuyableTable((int)GameManager.Instance.VIPgrade,info.itemIndex );

						if( cardItem.buyable)
						{
							cardItem.SetBuyableLabel( string.Empty );
						}
						else
						{
							string vipTable = string.Empty;

							for(int _grade = 1 ;_grade <= 7 ; _grade ++){
							
								if (vipTable != string.Empty) break;

								GameManager.VIPshopbuyableTable grade = GameManager.Instance.GetVIPshopbuyableTableData(_grade);
								
								if( grade == null )	continue;	

								for ( int j = 0 ; j < 19 ; j++)
								{		
									if (grade.purchaseableitem[j] == info.itemIndex)
									{
										switch(_grade){
	                                    case (int)GameManager.VIP.VIP:										
											vipTable = "VIP";
											break;
										case (int)GameManager.VIP.SVIP:										
											vipTable = "SVIP";
											break;
										case (int)GameManager.VIP.RVIP:										
											vipTable = "RVIP";
											break;
										case (int)GameManager.VIP.SRVIP:										
											vipTable = "SRVIP";
											break;
										case (int)GameManager.VIP.SSVIP:										
											vipTable = "SSVIP";
											break; 
										case (int)GameManager.VIP.SSSVIP:										
											vipTable = "SSSVIP";
											break;
										case (int)GameManager.VIP.VVVIP:										
											vipTable = "VVVIP";
											break;
										}
									}

								}
							}								
							cardItem.SetBuyableLabel( string.Format("{0} 등급\n이상 구매가능", vipTable));													
						}							
					}
					else
					{
						cardItem.buyable = true;
					}
					// The card's main subItem records the entry that created it; getCardItem and
					// Update2 look cards up by this index.
					cardItem.subItem.index = info.index;	
					cardItem.subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;	
					cardItem.subItem.viewType = info.viewtype;	
					cardItem.subItem.viewDirect = info.viewDirect;	
					 
					texNameList.Add(info.itemImageName);

					cardItem.SetItem(objType, (int)GameManager.Instance.nShopSelected_Tab, ref info, ref texNameList);

					// The first entry is also put in subItemList, so the list covers every entry
					// on the card, not just the ones merged later.
					CardItem.SubItem subItem = new CardItem.SubItem();
					subItem.index = cardItem.subItem.index;		
					subItem.tab = cardItem.subItem.tab;
					subItem.viewType = cardItem.subItem.viewType;
					cardItem.subItemList.Add( subItem);						
				
					// Stores this card's block so that following entries from the same block merge
					// into it.
					viewType = type ;
					// Registering the card makes it visible to group lookups for later entries and
					// to the pooled view.
					GameManager.Instance.AddShopCardItemList(cardItem);

				}
				else if (viewType == type && info.viewtype != 0 && cardItem != null)
				{	
					CardItem.SubItem subItem = new CardItem.SubItem();
					subItem.index = info.index;
					subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;
					subItem.viewType = info.viewtype;
					subItem.viewDirect = info.viewDirect;
					// cardItem is null if no card was made yet; such an entry is skipped by the
					// condition above.
					cardItem.subItemList.Add( subItem);						
				}		
				
			}
		}		
		cardItem = null;
		// Layout comes first; after that the panel is clamped, scrolled back to its start and
		// refreshed, and then the spring target is set per tab.
		grid.Reposition();
		draggablePanel.RestrictWithinBounds(true);
		draggablePanel.ResetPosition();
		
		panel.Refresh();

		reset_springPanel();		

		panel.widgetsAreStatic = prev;
	}

	/// <summary>
	/// Removes every child card from last to first. DestroyImmediate makes sure they are gone
	/// before a rebuild that follows in the same frame.
	/// </summary>
	void deleteAllItems(){
		
		int n = transform.childCount;	
		if (n <= 0){return;}
		
		bool prev = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		for(int i = n-1; i >= 0; i--)
		{
			Transform ge = transform.GetChild(i);		
			if(ge == null){continue;}
			GameObject go = ge.gameObject;
			if(go == null){continue;}
			NGUITools.DestroyImmediate(go);			
		}		
		draggablePanel.RestrictWithinBounds(true);
		panel.widgetsAreStatic = prev;
	}

	/// <summary>
	/// Sets where the spring panel settles: tabs whose enum value is below 3, and the Mileage tab,
	/// use height 10, and all others use -20, with depth -5 in every case.
	/// </summary>
	void reset_springPanel(){
		
		SpringPanel sp;
		sp = panel.GetComponent<SpringPanel>();
		if (sp)
		{
			Vector3 target = sp.target;
			if((int)GameManager.Instance.nShopSelected_Tab < 3){
				target.Set( 0, 10, -5 );
			}
			else if(GameManager.Instance.nShopSelected_Tab == GameManager.Shop_Item_Type.Mileage){
				target.Set( 0, 10, -5 );
			}
			else
			{
				target.Set( 0, -20, -5 );
			}				
			sp.target = target;

		}
	}

	void for_test(){
	}

	public void SetInactiveOthers(){
	}
	
    /// <summary>
    /// Sets the card pitch to 228 and stores the scroll panel's starting x, then binds the pool
    /// once.
    /// </summary>
    public void Init2()
    {		
		offsetX = 228f; 
		scrollX = draggablePanel2.gameObject.transform.localPosition.x;

		Update2();
	}

	void Update2() {
		float diffX =  draggablePanel.gameObject.transform.localPosition.x - scrollX;

		// Scrolling left makes diffX negative; for example, -500 / 228 = -2.19 truncates to -2,
		// and its absolute value 2 becomes the first card index.
		int ncount = (int)(diffX / offsetX) ;

		// A positive count means the panel was dragged right of its start, so the pool stays as it
		// is.
		if (ncount > 0) return;
				
	    ncount = Mathf.Abs(ncount);			

		// Keeps six cards in view at the end; with 8 cards, an index of 4 clamps to 8 - 6 = 2.
		if (ncount + nBaseObjectCount > cardItemList2.Count)
		{
			ncount =  Mathf.Max(0 , cardItemList2.Count - nBaseObjectCount);
		}

		if (ncount == scrollCount ) return;

		scrollCount = ncount;

		for (int i=0 ; i < nBaseObjectCount; i++)
		{
			// Slots are bound from shopCardItemList, while the clamp above uses cardItemList2; the
			// two only match in count after ResetItems_2 has copied one into the other.
			if ( i+ncount < GameManager.Instance.shopCardItemList.Count )
			{	
				int listIndex = i+ncount;			
				CardItem ci = GameManager.Instance.shopCardItemList[listIndex];
				
				//shopTable에서 정보를 긁어옴.
				GameManager.Shop info = GameManager.Instance.GetShopTable(ci.subItem.index);
				
				List<string> texNameList = new List<string>();                    								
				texNameList.Add(info.itemImageName);

				CardItemObject_55[i].SetActive(true);
				// Slots are placed by absolute list index; for example, card 3 sits at basePos.x +
				// 3 * 228 = 684.
				CardItemObject_55[i].transform.localPosition = new Vector3(basePos.x + listIndex*offsetX, basePos.y, basePos.z);

				CardItemObject_55[i].GetComponent<CardItem>().SetItem(0, (int)GameManager.Instance.nShopSelected_Tab, ref info, ref texNameList);
			}
			else
			{
				CardItemObject_55[i].SetActive(false);
			}			
		}
	}
	
	/// <summary>
	/// Builds the cards in the same way as ResetItems, but without the configShowAstaDrink filter
	/// or the widgetsAreStatic toggle. It then snapshots the card list and widens dummyBack for
	/// horizontal scrolling. Init2 runs first, so its Update2 uses the snapshot from the previous
	/// call.
	/// </summary>
	public void ResetItems_2()
	{
		Init2();
		
		List<int> cardIndex = new List<int>();	

		switch(GameManager.Instance.nShopSelected_Tab){
		case GameManager.Shop_Item_Type.Player_Pack:
			cardIndex = GameManager.Instance.shop_PlayerCardList;
			break;
		case GameManager.Shop_Item_Type.Equipment_Pack:
			cardIndex = GameManager.Instance.shop_EquipmentCardList;
			break;
		case GameManager.Shop_Item_Type.Etc_Pack:
			cardIndex = GameManager.Instance.shop_ItemCardList;
			break;
		case GameManager.Shop_Item_Type.Gold:
			cardIndex = GameManager.Instance.shop_GoldCardList;
			break;
		case GameManager.Shop_Item_Type.ChaguBall:
			cardIndex = GameManager.Instance.shop_ChaguballCardList;
			break;
		case GameManager.Shop_Item_Type.Whistle:
			cardIndex =GameManager.Instance.shop_WhistleCardList;
			break;
		case GameManager.Shop_Item_Type.Mileage:
			cardIndex =GameManager.Instance.shop_MileageCardList;
			break;
		default:
			break;
		}
	
		
		float diffX = draggablePanel.gameObject.transform.localPosition.x - scrollX;
		int ncount = (int)(diffX / offsetX) ;
		int viewType = 0;		
		CardItem cardItem = null;
		// The whole tab list is walked once; the group lookup merges entries already
		// seen into their existing cards.
		for (int trick = 0 ; trick < 1; trick++){
			for (int i = 0 ; i < cardIndex.Count ; ++i){			
				
				int cardCode = cardIndex[i];				

				//shopTable에서 정보를 긁어옴.
				GameManager.Shop info = GameManager.Instance.GetShopTable(cardCode);

				if(!GameManager.Instance.configShowGift && info.present == 1)
					continue;				

				int type = info.viewtype/100;
				CardItem groupCardItem =  GameManager.Instance.GetShopGroupFirstItemList(info.viewtype);		
				
				//원패키지 제품인경우 이미 생성된 아이템에 추가한다.			
				if(groupCardItem != null){				
					CardItem.SubItem subItem = new CardItem.SubItem();
					subItem.index = info.index;
					subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;
					subItem.viewType = info.viewtype;
					subItem.viewDirect = info.viewDirect;
					groupCardItem.subItemList.Add( subItem);				
				}
				else{					
					int objType = 0;
						
					//새로운 CardItem을 만든다.	
					if(viewType != type && type != 0 ){
						objType = GameManager.Instance.GetCardItemObjectType(info.dynamic_name);
	                    
						int _merchandise = 0;
						
						if (objType == 2) { CardItemObj = CardItemObject2; _merchandise = 2; }
						else if (objType == 3) { CardItemObj = CardItemObject3; _merchandise = 3; }
						else if(objType == 4) { CardItemObj = CardItemObject4; _merchandise = 4; }
						else { CardItemObj = null; _merchandise = 0; }

						if( CardItemObj == null ){ continue;}
						

						List<string> texNameList = new List<string>();                    						
						GameObject cardItemObj1 = Instantiate(CardItemObj, Vector3.zero, Quaternion.identity) as GameObject;
						cardItemObj1.transform.parent = gameObject.transform;
						cardItemObj1.transform.localPosition = gameObject.transform.localPosition; 
						cardItemObj1.transform.localScale = new Vector3(1, 1, 1); 
						
						cardItem = cardItemObj1.GetComponent<CardItem>();
						
						NGUITools.AddWidgetCollider(cardItemObj1);

						if (objType == 5)
						{
							cardItem.buyable = GameManager.Instance.IsInVIPshopbuyableTable((int)GameManager.Instance.VIPgrade,info.itemIndex );
							if( cardItem.buyable)
							{
								cardItem.SetBuyableLabel( string.Empty );
							}
							else
							{
								string vipTable = string.Empty;

								for(int _grade = 1 ;_grade <= 7 ; _grade ++){
								
									if (vipTable != string.Empty) break;

									GameManager.VIPshopbuyableTable grade = GameManager.Instance.GetVIPshopbuyableTableData(_grade);
									
									if( grade == null )	continue;	

									for ( int j = 0 ; j < 19 ; j++)
									{		
										if (grade.purchaseableitem[j] == info.itemIndex)
										{
											switch(_grade){
		                                    case (int)GameManager.VIP.VIP:										
												vipTable = "VIP";
												break;
											case (int)GameManager.VIP.SVIP:										
												vipTable = "SVIP";
												break;
											case (int)GameManager.VIP.RVIP:										
												vipTable = "RVIP";
												break;
											case (int)GameManager.VIP.SRVIP:										
												vipTable = "SRVIP";
												break;
											case (int)GameManager.VIP.SSVIP:										
												vipTable = "SSVIP";
												break;
											case (int)GameManager.VIP.SSSVIP:										
												vipTable = "SSSVIP";
												break;
											case (int)GameManager.VIP.VVVIP:										
												vipTable = "VVVIP";
												break;
											}
										}
									}
								}	
								
								
								cardItem.SetBuyableLabel( string.Format("{0} 등급\n이상 구매가능", vipTable));													
							}							
						}
						else
						{
							cardItem.buyable = true;
						}

						cardItem.subItem.index = info.index;	
						cardItem.subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;	
						cardItem.subItem.viewType = info.viewtype;	
						cardItem.subItem.viewDirect = info.viewDirect;	

						texNameList.Add(info.itemImageName);

						cardItem.SetItem(objType, (int)GameManager.Instance.nShopSelected_Tab, ref info, ref texNameList);

						CardItem.SubItem subItem = new CardItem.SubItem();
						subItem.index = cardItem.subItem.index;		
						subItem.tab = cardItem.subItem.tab;
						subItem.viewType = cardItem.subItem.viewType;
						cardItem.subItemList.Add( subItem);						
						
						viewType = type ;
						GameManager.Instance.AddShopCardItemList(cardItem);
						
					}
					else if (viewType == type && info.viewtype != 0 && cardItem != null)
					{		
						CardItem.SubItem subItem = new CardItem.SubItem();
						subItem.index = info.index;
						subItem.tab = (int)GameManager.Instance.nShopSelected_Tab;
						subItem.viewType = info.viewtype;
						subItem.viewDirect = info.viewDirect;
						cardItem.subItemList.Add( subItem);						
					}		
					
				}

			}		
		}
		
		cardItem = null;
		grid.Reposition();
		draggablePanel.RestrictWithinBounds(true);
		draggablePanel.ResetPosition();
		
		panel.Refresh();
		
		reset_springPanel();		

		// Copies the registered cards into the local list that Update2 clamps against.
		cardItemList2.Clear();
		cardItemList2.AddRange(GameManager.Instance.shopCardItemList);
		// Widens the backing only when there are at least eight cards; for example, 10 cards give
		// 228 * 9 = 2052.
		if (cardItemList2.Count - 1> nBaseObjectCount)
		{
			dummyBack.gameObject.transform.localScale = new Vector3(offsetX*(cardItemList2.Count - 1) , 1, 1);
		}
	}

		
	/// <summary>
	/// Searches child cards from last to first and returns the first one whose main subItem index
	/// matches, or null if none does; every child is expected to have a CardItem.
	/// </summary>
	public CardItem getCardItem(int index){

		int n = transform.childCount;	
		if (n <= 0){return null;}
		
		for(int i = n-1; i >= 0; i--)
		{
			Transform ge = transform.GetChild(i);		
			if(ge == null){continue;}
			GameObject go = ge.gameObject;
			if(go == null){continue;}
			CardItem card = go.GetComponent<CardItem>();
			if(card.subItem.index == index)
				return card;			
		}		

		return null;
	}

}
