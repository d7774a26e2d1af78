/*
 * Runs a mileage shop with four fixed items: two preservation item codes and two player card pack
 * codes. Initialize builds the four card objects once, reuses them on later calls, and refreshes
 * their prices from the combine mileage table each time. Clicking a card marks it as selected,
 * fills in its name and description, and enables Buy only when the player's combine mileage covers
 * the price. BuyItemResult shows a purchase message on success, then clears the selection and
 * hides the shop. Cards are identified by their GameObject names, so the naming set in Initialize
 * and the matching in CardClick must agree.
 */
using UnityEngine;

public class CombineMileageShopPopup : MonoBehaviour
{
	/// <summary>
	/// Sets the size of ShopItems, ShopItemsCode and the description array, and is also used as an
	/// index into MileageItemPrice_Label, which needs at least this many entries.
	/// </summary>
	private const int MaxItemCount = 4;

	private ItemCardBase[]	ShopItems;
	/// <summary>
	/// Parallel to ShopItems: index i holds the item code for card i and selects the description
	/// strExplain[i] in CardClick.
	/// </summary>
	private int[]			ShopItemsCode;

	public UIPanel			ItemsParent_Panel;
	public UIPanel			SelectBorder_Panel;

	public UIButton			Buy_Button;
	public UIButton			Cancel_Button;

	public UILabel			ItemExplain_Label;
	public UILabel			ItemName_Label;
	public UILabel[]		MileageItemPrice_Label;

	public UILabel			MyMileage_Label;
	public UILabel			MaxMileage_Label;

	/// <summary>
	/// Zero means nothing is selected; both Initialize and Clear reset it to zero.
	/// </summary>
	private int SelectItemCode;


	public static int ElitePreservationItemCode = 400007;
	public static int MasterPreservationItemCode = 400009;

	public static int EliteItemCode = 19;
	public static int MasterItemCode = 18;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	#region EventFunction
	/// <summary>
	/// The code array is rebuilt on each call, but a card object is only created for a slot that is
	/// still null, so repeated calls keep the existing cards and their click handlers.
	/// </summary>
	public void Initialize ()
	{

		ShopItemsCode = new int[MaxItemCount];

		ShopItemsCode[0] = ElitePreservationItemCode;
		ShopItemsCode[1] = MasterPreservationItemCode;
		ShopItemsCode[2] = EliteItemCode;
		ShopItemsCode[3] = MasterItemCode;

		if (ShopItems == null)
		{
			ShopItems = new ItemCardBase[MaxItemCount];
		}
		
		for (int i = 0; i < MaxItemCount; ++i)
		{
			if (ShopItems[i] == null)
			{
				ShopItems[i] = new ItemCardBase();

				GameObject item = Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" );
				item = Instantiate(item) as GameObject;
				ShopItems[i] = item.GetComponent<ItemCardBase>();
				ShopItems[i].transform.parent = ItemsParent_Panel.transform;
				ShopItems[i].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				ShopItems[i].transform.localScale = new Vector3(0.73f, 0.73f, 1);
				ShopItems[i].transform.localRotation = Quaternion.identity;
				
				// Produces names such as "ItemCard_2". CardClick finds the clicked card by
				// comparing these names.
				ShopItems[i].name = "ItemCard" + "_" + i;
				
				SetCardComponent(i);
			}

			GameManager.CombineMileageItemTable table = GameManager.Instance.GetCombineMileageItemTable(ShopItemsCode[i]);

			if (table != null)
			{
				// A price label is only updated when a table row exists for the code; otherwise it
				// keeps its previous text.
				MileageItemPrice_Label[i].text = table.mileage_count.ToString();
			}

		}


		// The cards are placed in one row, 218 units apart and centred on x = 0.
		ShopItems[0].transform.localPosition = new Vector3(-327.0f, 90.0f, 0.0f);
		ShopItems[1].transform.localPosition = new Vector3(-109.0f, 90.0f, 0.0f);
		ShopItems[2].transform.localPosition = new Vector3(109.0f, 90.0f, 0.0f);
		ShopItems[3].transform.localPosition = new Vector3(327.0f, 90.0f, 0.0f);
		
		
		for (int i = 0; i < MaxItemCount; ++i)
		{
			if (ShopItems[i] != null)
			{
				ShopItems[i].MakeCard(ShopItemsCode[i], 0);
			}
		}

		SelectItemCode = 0;

		// Buy stays disabled until CardClick confirms that there is enough mileage for a selected
		// item.
		Buy_Button.isEnabled = false;

		MyMileage_Label.color = new Color(1, 0.96f, 0.1f);

		SelectBorder_Panel.gameObject.SetActive(false);

		MaxMileage_Label.text = "/" + 1000;
		UpdateMileage();
	}
	
	void SetCardComponent(int i)
	{	
		// Sends clicks on the card to CardClick on this object, and the added collider lets the
		// card receive those clicks.
		UIButtonMessage message = ShopItems[i].gameObject.AddComponent<UIButtonMessage>();
		if (message != null)
		{
			message.target = this.gameObject;
			message.functionName = "CardClick";
		}
		
		NGUITools.AddWidgetCollider(ShopItems[i].gameObject);
	}

	void CardClick(GameObject obj)
	{
		string[] strExplain = new string[MaxItemCount];
		strExplain[0] = "카드 조합 결과를 최소 엘리트 등급으로 보장해주는 아이템\n(조합에 엘리트이상 카드 포함 시 사용 가능)";
		strExplain[1] = "카드 조합 결과를 최소 마스터 등급으로 보장해주는 아이템\n(조합에 마스터이상 카드 포함 시 사용 가능)";
		strExplain[2] = "엘리트 선수 1명을 획득할 수 있는 아이템";
		strExplain[3] = "마스터 선수 1명을 획득할 수 있는 아이템";
		
		
		for (int i = 0; i < MaxItemCount; ++i)
		{
			// Only the first card whose name matches is handled, because of the break below.
			if(ShopItems[i].name.CompareTo(obj.name) == 0)
			{
				SelectBorder_Panel.gameObject.SetActive(true);
				SelectBorder_Panel.transform.localPosition =  ShopItems[i].transform.localPosition;

				SelectItemCode = ShopItemsCode[i];
				
				if (SelectItemCode == ElitePreservationItemCode || SelectItemCode == MasterPreservationItemCode)
				{
					GameManager.ItemFunctionCard itempreservation = GameManager.Instance.GetItemFunctionCard(SelectItemCode);
					
					if (itempreservation != null)
					{
						ItemExplain_Label.text = strExplain[i];
						ItemName_Label.text = itempreservation.name;
					}
				}
				else if(SelectItemCode == EliteItemCode || SelectItemCode == MasterItemCode)
				{
					GameManager.PlayerCardPack item = GameManager.Instance.GetPlayerCardPack (SelectItemCode);

					if(item != null)
					{
						ItemExplain_Label.text = strExplain[i];
						ItemName_Label.text = item.name;
					}
				}

				GameManager.CombineMileageItemTable mileagecost = GameManager.Instance.GetCombineMileageItemTable(SelectItemCode);

				if (mileagecost != null)
				{
					// For example, with 500 mileage, a price of 300 enables Buy and turns the
					// label yellow, while a price of 600 disables it and turns the label red. If
					// no table row exists, the previous button state stays as it was.
					if (GameManager.Instance.myCombineMileage.v >= mileagecost.mileage_count)
					{
						Buy_Button.isEnabled = true;
						MyMileage_Label.color = new Color(1, 0.96f, 0.1f);
					}
					else
					{
						Buy_Button.isEnabled = false;
						MyMileage_Label.color = new Color(1, 0, 0.0F);
					}
				}
				
				break;
			}
		}

	}

	void BuyButtonDown()
	{
	}

	/// <summary>
	/// A failed purchase changes nothing. On success the message uses the item name, or is left
	/// empty if its table lookup returns null.
	/// </summary>
	void BuyItemResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			string strbuymessage = string.Empty;
			
			if (SelectItemCode == ElitePreservationItemCode || SelectItemCode == MasterPreservationItemCode)
			{
				GameManager.ItemFunctionCard itempreservation = GameManager.Instance.GetItemFunctionCard(SelectItemCode);
				
				if (itempreservation != null)
				{	
					strbuymessage = itempreservation.name;
				}
			}
			else if(SelectItemCode == EliteItemCode || SelectItemCode == MasterItemCode)
			{
				GameManager.PlayerCardPack item = GameManager.Instance.GetPlayerCardPack (SelectItemCode);

				if(item != null)
				{
					strbuymessage = item.name;
				}
			}


			// The item name has to be read before this call, because Clear sets SelectItemCode
			// back to 0.
			Clear();
			gameObject.SetActive(false);
			
			UpdateMileage();

			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty
			                                          , strbuymessage + GameManager.Instance.GetLocalizationSystemTxt(1623), string.Empty, string.Empty, 1, null, null);
		}
	}

	void UpdateMileage()
	{
	}
	
	void CancelButtonDown()
	{	
		Clear();
		gameObject.SetActive(false);
	}

	void Clear()
	{	
		SelectItemCode = 0;
	}
	

	/// <summary>
	/// Places cards in pairs. y goes 1, 1, 3, 3 and the offset alternates -109, 109, so x = -109,
	/// 109, -327, 327 with y = 90.
	/// </summary>
	void SetCardPosition()
	{
		int y = -1;
		for (int i = 0; i < MaxItemCount; ++i)
		{
			if ( (i % 2) == 0)
				y += 2;
			
			
			int Offset = 0;
			if ( (i%2) == 1)
			{
				Offset = 109;
			}
			else
			{
				Offset = -109;
			}
			
			ShopItems[i].transform.localPosition = new Vector2(Offset * y , 90);

		}

	}
	#endregion

}
