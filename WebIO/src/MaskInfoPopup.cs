/*
 * Fills the detail popup for one mask slot. It chooses the use or release button by comparing the
 * slot's code with the mounted mask, and shows one MaskItemObject created lazily from a prefab. It
 * lays out up to five material icons with owned counts and writes ability bonuses that grow with
 * the owned count. Open records each icon's material code in MaterialCode so MaterialClicked can
 * show that material's explanation. The use and release buttons call MaskBag.Mount or UnMount and
 * close the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MaskInfoPopup : MonoBehaviour {

	public UILabel MaskInfoNomalFunctionAbility_Label;

	public UILabel MaskInfoNomalFunctionExplain_Label;
	
	public UILabel MaskInfoSpecialFunctionExplain_Label;
	
	/// <summary>
	/// Created on the first Open and reused on later calls.
	/// </summary>
	MaskItemObject MaskItem = null;

	public UISprite[] MaskMaterialItem_Sprite;

	public UIPanel MaskInfoExplainPopup_Panel;

	public UILabel MaskInfoExplainPopup_Label;
	
	public UIPanel MaskInfoSelection_Panel;
	
	public UIPanel[] MaskMaterialItem_Panel;
	
	public UILabel[] MaskMaterialItemCount_Label;

	public UILabel[] MaskMaterialItemName_Label;
	
	public UIButton MaskInfoUseItem_Button;

	public UIButton MaskInfoReleaseItem_Button;

	public UISprite[] MaskMaterialItemDeActive_Sprite;

	public UIPanel MaskFunctionUseMethod_Panel;

	public UIPanel MaskUseMethodPopup_Panel;

	public UIPanel MaskItemObjectParent_Panel;

	int MaskCode = 0;
	
	/// <summary>
	/// Material code per icon position, in the order Open meets them in MaskMaterialMap.
	/// MaterialClicked reads it by panel index.
	/// </summary>
	int[] MaterialCode = new int[5];

	/// <summary>
	/// Name of the last clicked material panel. Clicking the same panel again hides the selection
	/// and the explanation.
	/// </summary>
	string CurrentSelectMaterialName = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
	
	public void Open(int stageCount, MaskBag.MaskItemInfo info)
	{
		// The release button appears only when this slot's mask is the one mounted; otherwise the
		// use button appears.
		if(info.code == TeamManagingMain.Instance.ChangeMask)
		{
			MaskInfoReleaseItem_Button.gameObject.SetActive(true);
			MaskInfoUseItem_Button.gameObject.SetActive(false);
		}
		else
		{
			MaskInfoReleaseItem_Button.gameObject.SetActive(false);
			MaskInfoUseItem_Button.gameObject.SetActive(true);
		}
		
		MaskInfoSelection_Panel.gameObject.SetActive(false);
		MaskInfoExplainPopup_Panel.gameObject.SetActive(false);
		MaskCode = info.code;
		
		if(MaskItem == null)
		{
			// The prefab copy is placed at a fixed position under this object, then reparented
			// under MaskItemObjectParent_Panel.
			GameObject obj = UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Prefabs/MaskItemObject")) as GameObject;
			
			if(obj != null)
			{
				obj.gameObject.SetActive(true);
				obj.gameObject.transform.parent = this.gameObject.transform;
				obj.gameObject.transform.localPosition = new Vector3(-460, 77, 0);
				obj.gameObject.transform.localScale = Vector3.one;
				
				MaskItem = obj.GetComponent<MaskItemObject>() as MaskItemObject;

				MaskItem.transform.parent = MaskItemObjectParent_Panel.gameObject.transform;
			}
		}
		
		if(MaskItem != null)
		{
			// Shown as cleared with no new flags, using the slot's owned count.
			MaskItem.MakeMaskItem(MaskCode, info.GetMaskCount(), info.IsCollectComplete(), false, false, true, false);
		}
		
		int count = 0;
		
		// Materials whose mask_code matches fill icon positions 0, 1, 2 and so on, in dictionary
		// iteration order. count is the current position.
		foreach(KeyValuePair<int, object> ele in GameManager.Instance.MaskMaterialMap)
		{
			GameManager.ItemMaskMaterial material = ele.Value as GameManager.ItemMaskMaterial;
			
			if(material.mask_code == MaskCode)
			{

				GameObject obj = null;

				GameManager.ItemMaskMaterial targetMaterial = GameManager.Instance.GetMaskMaterial(material.code);
				if(targetMaterial != null)
				{
		
					obj = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicETC/" + targetMaterial.atlas_name);

					// A sixth matching material (count 5 > 4) hides the popup and returns before
					// the use button state and the ability text are set.
					if(count > (MaterialCode.Length -1))
					{
						this.gameObject.SetActive(false);
						return;
					}


					if(obj != null)
					{
						UIAtlas atlas = obj.GetComponent<UIAtlas>();

						if(atlas != null)
						{
							MaskMaterialItem_Sprite[count].atlas = atlas;
						}
					}

					MaskMaterialItem_Sprite[count].spriteName = targetMaterial.item_image_name;
					
					MaskMaterialItemName_Label[count].text = targetMaterial.name;
					
					MaskMaterialItem_Sprite[count].MakePixelPerfect();

					// Codes 800116 to 800120 keep the pixel-perfect size and hide the grey
					// overlay. Other codes shrink to 0.8111 of that scale in x and y, with z
					// forced to 1, and show the overlay.
					if(800116 <= material.code && material.code <= 800120)
					{
						MaskMaterialItem_Sprite[count].MakePixelPerfect();
						MaskMaterialItemDeActive_Sprite[count].gameObject.SetActive(false);
					}
					else
					{
						Vector3 localScale = MaskMaterialItem_Sprite[count].transform.localScale;
						
						localScale *= 0.8111f;
						
						localScale.z = 1.0f;
						
						MaskMaterialItem_Sprite[count].transform.localScale = localScale;

						MaskMaterialItemDeActive_Sprite[count].gameObject.SetActive(true);
					}
				}
				
				
				// An owned count above zero hides the overlay and shows the count. A zero count or
				// a missing entry hides the count label and leaves the overlay as set above.
				bool bHaveMaterialData = false;
				foreach(ChaGuPacketLib.PktStruct.ITEM_CARD item in GameManager.Instance.m_cMaskMaterialList)
				{
					if(item.m_nCode == material.code)
					{
						bHaveMaterialData = true;
						
						if(item.m_nRemainCount > 0)
						{
							MaskMaterialItemDeActive_Sprite[count].gameObject.SetActive(false);
							
							MaskMaterialItemCount_Label[count].gameObject.SetActive(true);
							MaskMaterialItemCount_Label[count].text = item.m_nRemainCount.ToString();
						}
						else
						{
							MaskMaterialItemCount_Label[count].gameObject.SetActive(false);
						}
						
						break;
					}
				}
				
				
				if(bHaveMaterialData == false)
				{
					MaskMaterialItemCount_Label[count].gameObject.SetActive(false);
				}
				
				// Recorded even when the table lookup above failed, so this position still maps to
				// the code.
				MaterialCode[count] = material.code;
				
				count ++;
			}
		}
		
		// Enabled only when the mask counts as collected: its owned count is above zero or the
		// static bAllMaskOn is set.
		MaskInfoUseItem_Button.isEnabled = info.IsCollectComplete();
		
		//Skill
		GameManager.ItemMaskCard mask = GameManager.Instance.GetItemMaskCard(info.code);
		
		string str = string.Empty;
		
		if(mask != null)
		{
			// Each bonus is the base value plus the owned count divided by 5 in integer division.
			// For example, count 12 and base 2 show +4. Abilities with a base of 0 or below are
			// left out, and each segment ends with three spaces.
			if(mask.shoot_ability > 0)
			{
				str = str + "\uC288" + " +" + ( (info.GetMaskCount()/5) + mask.shoot_ability )	+ "   ";
			}
			
			if(mask.dribble_ability > 0)
			{
				str = str + "\uB4DC\uB9AC\uBE14" + " +" + ((info.GetMaskCount()/5) + mask.dribble_ability)   + "   ";
			}
			
			if(mask.defensive_ability > 0)
			{
				str = str + "\uC218\uBE44" + " +" + ((info.GetMaskCount()/5) + mask.defensive_ability)  + "   ";
			}
			
			if(mask.passing_ability > 0)
			{
				str = str + "\uD328\uC2A4" + " +" + ((info.GetMaskCount()/5) + mask.passing_ability)  + "   ";
			}
			
			if(mask.speed_ability > 0)
			{
				str = str + "\uC2A4\uD53C\uB4DC" + " +" + ((info.GetMaskCount()/5) + mask.speed_ability)   + "   ";
			}
			
			if(mask.catch_ability > 0)
			{
				str = str + "\uCE90\uCE58" + " +" + ( (info.GetMaskCount()/5) + mask.catch_ability )+ "   ";
			}
			
			if(mask.stamina_ability > 0)
			{
				str = str + "\uCCB4\uB825" + " +" + ((info.GetMaskCount()/5) + mask.stamina_ability)  + "   ";
			}
			
			MaskInfoNomalFunctionAbility_Label.text = str;
			
			MaskInfoNomalFunctionExplain_Label.text = mask.normalfunction;
			MaskInfoSpecialFunctionExplain_Label.text = mask.speciafunction;
		}
	}
	
	/// <summary>
	/// Panel names MaskMaterialItem0_Panel to MaskMaterialItem4_Panel map to MaterialCode indexes 0
	/// to 4, and the selection frame moves to that panel's local position. Any other name is
	/// recorded but opens nothing.
	/// </summary>
	void MaterialClicked(GameObject obj)
	{
		if(CurrentSelectMaterialName == obj.name)
		{
			MaskInfoSelection_Panel.gameObject.SetActive(false);
			MaskInfoExplainPopup_Panel.gameObject.SetActive(false);
			return;
		}
		else
		{
			CurrentSelectMaterialName = obj.name;
		}
		
		if(obj.name.CompareTo("MaskMaterialItem0_Panel") == 0)
		{
			OpenExplainPopup(MaterialCode[0]);
			MaskInfoSelection_Panel.gameObject.SetActive(true);
			MaskInfoSelection_Panel.transform.localPosition = MaskMaterialItem_Panel[0].transform.localPosition;
			MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		}
		else if(obj.name.CompareTo("MaskMaterialItem1_Panel") == 0)
		{
			OpenExplainPopup(MaterialCode[1]);
			MaskInfoSelection_Panel.gameObject.SetActive(true);
			MaskInfoSelection_Panel.transform.localPosition = MaskMaterialItem_Panel[1].transform.localPosition;
			MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		}
		else if(obj.name.CompareTo("MaskMaterialItem2_Panel") == 0)
		{
			OpenExplainPopup(MaterialCode[2]);
			MaskInfoSelection_Panel.gameObject.SetActive(true);
			MaskInfoSelection_Panel.transform.localPosition = MaskMaterialItem_Panel[2].transform.localPosition;
			MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		}
		else if(obj.name.CompareTo("MaskMaterialItem3_Panel") == 0)
		{
			OpenExplainPopup(MaterialCode[3]);
			MaskInfoSelection_Panel.gameObject.SetActive(true);
			MaskInfoSelection_Panel.transform.localPosition = MaskMaterialItem_Panel[3].transform.localPosition;
			MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		}
		else if(obj.name.CompareTo("MaskMaterialItem4_Panel") == 0)
		{
			OpenExplainPopup(MaterialCode[4]);
			MaskInfoSelection_Panel.gameObject.SetActive(true);
			MaskInfoSelection_Panel.transform.localPosition = MaskMaterialItem_Panel[4].transform.localPosition;
			MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// The panel opens even when the code has no table entry. In that case the label keeps its
	/// previous text.
	/// </summary>
	void OpenExplainPopup(int materialcode)
	{
		MaskInfoExplainPopup_Panel.gameObject.SetActive(true);
		
		GameManager.ItemMaskMaterial mat = GameManager.Instance.GetMaskMaterial(materialcode);
		
		if(mat != null)
		{
			MaskInfoExplainPopup_Label.text = mat.explanation1;
		}
	}
	
	void CancelButtonDown()
	{
		this.gameObject.SetActive(false);
	}
	
	void UseItemButtonDown()
	{
		// Mount updates the mounted mask and the slot grid before this popup closes.
		TeamManagingMain.Instance.MaskBagScript.Mount(MaskCode);		
		
		this.gameObject.SetActive(false);
	}
	
	void ReleaseItemButtonDown()
	{
		TeamManagingMain.Instance.MaskBagScript.UnMount(MaskCode);		
		
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the usage help popup; UseMethodPopupCloseButtonDown hides it again.
	/// </summary>
	void UseMethodButtonDown()
	{
		MaskUseMethodPopup_Panel.gameObject.SetActive(true);
	}

	void UseMethodPopupCloseButtonDown()
	{
		MaskUseMethodPopup_Panel.gameObject.SetActive(false);
	}

}
