/*
 * Shows VIP information. Open shows the player's grade and its end time, then draws the buffs and
 * the newly buyable mileage-shop items for the grade held in popup_grade. Next and Prev move that
 * grade within its bounds and redraw both lists. ShowBuyableItem destroys the old item cards
 * before it instantiates ItemCardBaseObject again, so LoadCardBasePrefab must run first, which
 * Open does.
 */
using UnityEngine;

public class VIPinformationPopup : MonoBehaviour 
{

	public GameObject ItemCardBaseObject; 
	public GameObject Btn_GoVIPShop;
	public GameObject mileageAvailableItemPanel;

	public UILabel[] label_effect_info;
	public UILabel[] label_item;

	public UILabel label_VIP_Info;

	public GameObject	gradePopupObject;
	public UISprite 	spr_Grade;
	public UIButton		btn_Previous;
	public UIButton		btn_Next;

	/// <summary>
	/// Grade being browsed. Open sets it to the player's grade, which can be 0.
	/// </summary>
	private int popup_grade;

	/// <summary>
	/// Browsing bounds. ShowBuyableItem draws nothing for a grade outside them.
	/// </summary>
	private int VIP_Grade_Max=7;
	private int VIP_Grade_Min=1;

	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	public void Open(int grade)
	{

		this.gameObject.SetActive(true);

		//카드 아이템 기본 프리펩부터 로딩합니다.
		LoadCardBasePrefab();

		//vip 상점에서 vip 상점으로보내기
		if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
		{
			// Outside the shop scene, the button is shown only for a grade above 0. Otherwise it
			// keeps its earlier state.
			Btn_GoVIPShop.SetActive(false);
		}
		else if((int)GameManager.Instance.VIPgrade > 0)
		{
			Btn_GoVIPShop.SetActive(true);
		}

		gradePopupObject.SetActive(false);

		//팝업 켜질때 현재 계급을 보여주기
		popup_grade = (int)GameManager.Instance.VIPgrade;
		// With grade 0, ShowBuyableItem returns early, so the buttons, cards and grade sprite keep
		// their last state.
		if(popup_grade > 0)
		{
			label_VIP_Info.text	= string.Format("현재 [f3b330]{0}[-] 등급 , {1}월 {2}일 {3}시 {4}분까지 유지됩니다.", GameManager.Instance.GetVIPgradeTableData((int)GameManager.Instance.VIPgrade).title,GameManager.Instance.VIP_GradeEndDateTime.Month, GameManager.Instance.VIP_GradeEndDateTime.Day, GameManager.Instance.VIP_GradeEndDateTime.Hour, GameManager.Instance.VIP_GradeEndDateTime.Minute);
		}
		else
		{
			label_VIP_Info.text	= string.Format("현재 등급이 없습니다.");
		}

		ShowEffectText();
		ShowBuyableItem();
	}

	public void SetItem(int index1, int index2, int index3, int index4)
	{

	}

	void LoadCardBasePrefab()
	{
		if(ItemCardBaseObject == null)
			ItemCardBaseObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
	}

	public void onClick_GoVipShop()
	{
		//mileage tab shop -> vip 상점으로보내기
		this.gameObject.SetActive(false);
		GameManager.Instance.Go_ShopDirect(GameManager.Shop_Item_Type.Mileage);
		print("VIP 마일리지 샵 이동");
	}

	public void onClick_Close()
	{
		this.gameObject.SetActive(false);
	}

	public void onClick_Next()
	{
		// Clamped at the maximum, so pressing Next at grade 7 just redraws grade 7.
		popup_grade += 1;
		if(popup_grade > VIP_Grade_Max)
			popup_grade = VIP_Grade_Max;

		ShowEffectText();
		ShowBuyableItem();
	}

	public void onClick_Prev()
	{
		popup_grade -= 1;
		if(popup_grade < VIP_Grade_Min)
			popup_grade = VIP_Grade_Min;
		
		ShowEffectText();
		ShowBuyableItem();
	}
	public void onClick_VIPgrade()
	{
		gradePopupObject.SetActive(true);
	}

	public void onClick_GradeInfoConfirm()
	{
		gradePopupObject.SetActive(false);
	}

	void ShowEffectText()
	{
		//팝업에 표시될 등급에 대한 효과 목록 보여주기

		GameManager.VIPgradeTable gradeData = GameManager.Instance.GetVIPgradeTableData(popup_grade);
		// A grade has five buff slots. A slot of 0 or less blanks its label. Otherwise the label
		// shows the slot's 1-based number and the buff name, for example i = 2 gives "3." followed
		// by the name.
		for(int i=0; i<5; i++)
		{
			if(gradeData.buff[i] > 0)
			{
				GameManager.VIPbuffTable buffdata = GameManager.Instance.GetVIPbuffTableData(gradeData.buff[i]);
				label_effect_info[i].text = string.Format("{0}. {1}", (i+1), buffdata.name);
			}
			else
			{
				label_effect_info[i].text = string.Empty;
			}
		}

	}

	void ShowBuyableItem()
	{

		if(popup_grade < VIP_Grade_Min || popup_grade > VIP_Grade_Max)
			return;

		//버튼 상태 정의
		if(popup_grade == VIP_Grade_Min)
		{
			set_popupbuttons(false, true);
		}
		else if(popup_grade == VIP_Grade_Max)
		{
			set_popupbuttons(true, false);
		}
		else
		{
			set_popupbuttons(true, true);
		}


		//기존에 생성된 아이템을 지움
		deleteAllItems();

		// Four card slots 106 units apart at y -92. j picks both the slot and the matching
		// label_item entry.
		int[] pos_x = new int[]{-6, 100, 206, 312};
		int	  pos_y = -92;

		GameManager.VIPshopbuyableTable vipshopitemlist = GameManager.Instance.GetVIPshopbuyableTableData(popup_grade);

		// Grade 1 lists every nonzero entry among the 19 checked. A higher grade lists only
		// entries that are zero at the grade below and nonzero at this grade, which are the items
		// this grade unlocks.
		if(popup_grade == VIP_Grade_Min)
		{
			int j=0;
			for(int i=0; i<19; i++)
			{
				if(vipshopitemlist.purchaseableitem[i] != 0)
				{
					GameObject newItem = Instantiate(ItemCardBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
					newItem.transform.parent = mileageAvailableItemPanel.transform;
					newItem.transform.localPosition = new Vector3( pos_x[j], pos_y, 0 );
					newItem.transform.localScale = new Vector3( 0.4f, 0.4f, 1f );
					newItem.transform.localRotation = Quaternion.identity;
					newItem.name = "new_buyable" + j;


					ItemCardBase newItemCard = newItem.GetComponent<ItemCardBase>();
					newItemCard.MakeCard(vipshopitemlist.purchaseableitem[i], 1);		

					// Read after MakeCard so the label copies the card's filled-in name.
					label_item[j].text = newItemCard.Name_Label.text;

					j += 1;

				}
			}
		}
		else
		{

			GameManager.VIPshopbuyableTable previousitemlist = GameManager.Instance.GetVIPshopbuyableTableData(popup_grade-1);

			int j=0;
			for(int i=0; i<19; i++)
			{
				if(previousitemlist.purchaseableitem[i] == 0 && vipshopitemlist.purchaseableitem[i] != 0)
				{
					GameObject newItem = Instantiate(ItemCardBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
					newItem.transform.parent = mileageAvailableItemPanel.transform;
					newItem.transform.localPosition = new Vector3( pos_x[j], pos_y, 0 );
					newItem.transform.localScale = new Vector3( 0.4f, 0.4f, 1f );
					newItem.transform.localRotation = Quaternion.identity;
					newItem.name = "new_buyable" + j;


					ItemCardBase newItemCard = newItem.GetComponent<ItemCardBase>();
					newItemCard.MakeCard(vipshopitemlist.purchaseableitem[i], 1);		

					label_item[j].text = newItemCard.Name_Label.text;

					j += 1;

				}
			}
		}

		// For example, grade 3 gives "Market02_VIP_Grade03".
		spr_Grade.spriteName = string.Format("Market02_VIP_Grade0{0}", popup_grade);
	}

	void deleteAllItems()
	{
		//우선 기존에 생성된 아이템을 모두 지움

		int children_number = mileageAvailableItemPanel.transform.childCount;
		if(children_number <= 0)
			return;

		// Runs from the last child down, so destroying one child does not shift the indexes still
		// to visit.
		for(int i=children_number-1; i>=0; i--)
		{
			Transform t = mileageAvailableItemPanel.transform.GetChild(i);			

			if(t == null)
				continue;

			GameObject go = t.gameObject;

			if(go == null)
				continue;

			
			NGUITools.DestroyImmediate(go);
		}
	}

	private void set_popupbuttons(bool prev, bool next)
	{
		btn_Previous.isEnabled = prev;
		btn_Next.isEnabled = next;
	}
	void test_itemavailable()
	{
		int[] pos_x = new int[]{-6, 100, 206, 312};
		int	  pos_y = -92;

		int tst_itemIndex=0;


		GameObject newItem = Instantiate(ItemCardBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
		newItem.transform.parent = mileageAvailableItemPanel.transform;
		newItem.transform.localPosition = new Vector3( pos_x[tst_itemIndex], pos_y, 0 );
		newItem.transform.localScale = new Vector3( 0.4f, 0.4f, 1f );
		newItem.transform.localRotation = Quaternion.identity;
		newItem.name = "BuyingItem" + 0;


		ItemCardBase newItemCard = newItem.GetComponent<ItemCardBase>();
		newItemCard.MakeCard(400017, 9);

		label_item[0].text = newItemCard.Name_Label.text;
		label_VIP_Info.text	= string.Format("현재 [f3b330]{0}[-] 등급 , {1}일 {2}시 {3}분까지 유지됩니다.", GameManager.Instance.GetVIPgradeTableData(3).title, 15, 20, 43);
	}
}
