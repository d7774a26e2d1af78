/*
 * Builds a grid of mask slots from GameManager's mask card table and the player's mask and
 * material lists, and handles slot clicks, mounting and a short message popup. SetMaskData
 * rebuilds MaskItemInfoMap, keyed by slot_sort - 1. It marks new materials and masks by comparing
 * current counts with the snapshot lists MaskMaterialCount_forMaskBag and MaskCount_forMaskBag,
 * then pushes each slot's state into its MaskItemObject. MaskBagClose_Button copies the current
 * lists into those snapshots, so the next SetMaskData flags only what changed after that point.
 * Mount and UnMount update TeamManagingMain and then move the mount marker through
 * UpdateActiveSprite.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class MaskBag : MonoBehaviour {

	public MaskItemObject MaskItemObject_Original;
	
	public UIGrid Grid;

	public UIPanel MessagePopup_Panel;

	public UILabel MessagePopup_Label;

	public UISprite MessagePopup_Sprite;

	public UIPanel MountSprit_Panel;
	 
	/// <summary>
	/// SetMaskData sets the slot count to the number of mask cards plus seven. For example, 12
	/// cards give 19 slots, and 7 of those get empty items.
	/// </summary>
	int MaxStage = 0;
	
	/// <summary>
	/// Per-slot state, recreated on every SetMaskData call. A code of 0 means no mask card sits in
	/// the slot, and clicks on such a slot show the lock message.
	/// </summary>
	public class MaskItemInfo
	{
		public int code = 0;
		
		public bool bStageClear = false;

		public bool newMaterialCheck = false;
		
		public bool newMaskCheck = false;

		public bool getFirstMask = false;

		/// <summary>
		/// Holds the owned count for each material of this slot's mask, at index (code - 800001) %
		/// 5. For example, code 800008 lands at index 2.
		/// </summary>
		public int[] materialCount = new int[5];
		
		public string objectName = string.Empty;
		
		public MaskItemInfo()
		{
			code = 0;
			materialCount = new int[5];
			objectName = string.Empty;
			bStageClear = false;
			newMaterialCheck = false;
			newMaskCheck = false;
			getFirstMask = false;
		}
		
		/// <summary>
		/// Does a linear search of the player's mask list and returns the first matching remaining
		/// count, or 0 when the mask is not owned.
		/// </summary>
		public int GetMaskCount()
		{
			foreach(ChaGuPacketLib.PktStruct.MASK_ITEM item in GameManager.Instance.m_cMaskList)
			{
				if(item.m_nCode == code)
					return item.m_nRemainCount;
			}
			return 0;
		}
		
		public bool IsCollectComplete()
		{
			if(MaskBag.bAllMaskOn)
				return true;
			
			return GetMaskCount() >0 ? true : false;
		}
	}
	
	Dictionary<int, MaskItemInfo> MaskItemInfoMap = new Dictionary<int, MaskItemInfo>();
	
	MaskItemObject[] Items = null;

	public MaskInfoPopup MaskInfoPopupScript;

	/// <summary>
	/// The field is static, so it is shared by every MaskBag and is read inside MaskItemInfo.
	/// Nothing here sets it back to false.
	/// </summary>
	public static bool bAllMaskOn = false;

	int[,] StageMaterialCount;

	void Start () {
	
	}
	
	bool bShowMessage = false;
	
	float fShowMessageStartTime = 0.0f;
	
	/// <summary>
	/// Set when a message appears and cleared by EndMessageTween when the fade ends. While it is
	/// set, new messages are ignored.
	/// </summary>
	bool bShowMessageTweenPlaying = false;

	// Update is called once per frame
	void Update () {
		// PlayMessageHideTween clears bShowMessage, so each message starts its fade only once,
		// after 1 second of accumulated time.
		if(bShowMessage)
		{
			fShowMessageStartTime += Time.deltaTime;
			
			if(fShowMessageStartTime >= 1.0f)
			{
				PlayMessageHideTween();
			}
		}
	}
	
	public void SetMaskData()
	{
		MaxStage = GameManager.Instance.itemMaskCardMap.Count + 7;
		
		MaskItemInfoMap.Clear();

		for(int i = 0; i < MaxStage; i++)
		{
			MaskItemInfo info = new MaskItemInfo();
			MaskItemInfoMap.Add(i, info);
		}
		
		foreach(KeyValuePair<int, object> ele in GameManager.Instance.itemMaskCardMap)
		{
			GameManager.ItemMaskCard mask = ele.Value as GameManager.ItemMaskCard;
			
			MaskItemInfo info = null;
			
			// slot_sort is 1-based. A card whose slot_sort - 1 falls outside 0 to MaxStage - 1
			// finds no entry and is skipped. A later card with the same slot_sort overwrites the
			// code.
			MaskItemInfoMap.TryGetValue(mask.slot_sort-1, out info);
			
			if(info != null)
			{
				info.code = ele.Key;
			}
		}
		
		StageMaterialCount = new int[MaxStage, 5];

		string materiallist = string.Empty;

		foreach(ChaGuPacketLib.PktStruct.ITEM_CARD mat in GameManager.Instance.m_cMaskMaterialList)
		{
			materiallist += mat.m_nCode + " : " + mat.m_nRemainCount + "\r\n";
		}

		Debug.Log("Material : \r\n" + materiallist);

		materiallist = string.Empty;

		foreach(ChaGuPacketLib.PktStruct.ITEM_CARD mat in GameManager.Instance.MaskMaterialCount_forMaskBag)
		{
			materiallist += mat.m_nCode + " : " + mat.m_nRemainCount + "\r\n";
		}
		
		Debug.Log("Material for bag : \r\n" + materiallist);

		int stage = 0;

		foreach(ChaGuPacketLib.PktStruct.ITEM_CARD item in GameManager.Instance.m_cMaskMaterialList)
		{
			GameManager.ItemMaskMaterial material = GameManager.Instance.GetMaskMaterial(item.m_nCode);

			if(material != null)
			{
				GameManager.ItemMaskCard mask = GameManager.Instance.GetItemMaskCard(material.GetMaskCode());

				if(mask != null)
				{
					stage = mask.slot_sort-1;
				}
			}
					
			MaskItemInfo info = null;
			
			MaskItemInfoMap.TryGetValue(stage, out info);
			
			
			if(info != null)
			{

				info.materialCount[(item.m_nCode - 800001) % 5] = item.m_nRemainCount;

				bool materialFind = false;

				// The flag is raised when the snapshot holds a smaller count (for example 2, then
				// 3 now) or lacks the code entirely. Once raised, later materials of the same slot
				// leave it set.
				foreach(ChaGuPacketLib.PktStruct.ITEM_CARD first in GameManager.Instance.MaskMaterialCount_forMaskBag)
				{
					if(item.m_nCode == first.m_nCode)
					{
							materialFind = true;

						if(first.m_nRemainCount < item.m_nRemainCount && info.newMaterialCheck == false)
						{
							Debug.Log(stage + ":" + item.m_nCode + ":" + first.m_nRemainCount + "," + item.m_nRemainCount);

							info.newMaterialCheck = true;
						}
						
						break;
					}
				}

				if(materialFind == false)
					info.newMaterialCheck = true;
			}
		}

		stage = 0;

		foreach(ChaGuPacketLib.PktStruct.MASK_ITEM item in GameManager.Instance.m_cMaskList)
		{
			GameManager.ItemMaskMaterial material = GameManager.Instance.GetMaskMaterial(item.m_nCode);
			
			if(material != null)
			{
				GameManager.ItemMaskCard mask = GameManager.Instance.GetItemMaskCard(material.GetMaskCode());
				
				if(mask != null)
				{
					stage = mask.slot_sort-1;
				}
			}

			// A slot at or past the map size ends the whole loop, so the masks after it are not
			// checked.
			if(stage >= MaskItemInfoMap.Count)
				break;

			MaskItemInfo info = null;
			
			MaskItemInfoMap.TryGetValue(stage, out info);
			
			if(info == null)
				break;


			bool maskFind = false;

			foreach(ChaGuPacketLib.PktStruct.MASK_ITEM first in GameManager.Instance.MaskCount_forMaskBag)
			{
				if(item.m_nCode == first.m_nCode)
				{
					maskFind = true;

					//Check NewMask
					if(first.m_nRemainCount < item.m_nRemainCount && (info.newMaskCheck == false || info.getFirstMask == false))
					{
						info.newMaskCheck = true;
						if(first.m_nRemainCount == 0)
							info.getFirstMask = true;
						else
							info.getFirstMask = false;
					}
					else
					{
						info.newMaskCheck = false;
						info.getFirstMask = false;
					}
					
					break;
				}
			}

			// A mask missing from the snapshot is treated as obtained for the first time.
			if(maskFind == false)
			{
				info.getFirstMask = true;
				info.newMaskCheck = true;
			}
			
		}

		// Slot objects are created only on the first call. Later calls reuse them, indexing Items
		// up to the current MaxStage.
		if(Items == null)
		{
			Items = new MaskItemObject[MaxStage];

			for(int i =0; i < MaxStage; i++)
			{
				if(Items[i] == null)
				{
					Items[i] = UnityEngine.Object.Instantiate(MaskItemObject_Original) as MaskItemObject;

					Items[i].gameObject.SetActive(true);
					Items[i].transform.parent = Grid.transform;
					Items[i].transform.localScale = Vector3.one;
					Items[i].transform.localPosition = new Vector3(Items[i].transform.localPosition.x, Items[i].transform.localPosition.y,0);
					
					// This name is copied into objectName, which lets MaskItemClicked match a
					// clicked object to its slot.
					Items[i].name = "Mask_" + i;
				}
			}
		
		}
		
		foreach(KeyValuePair<int, object> ele in GameManager.Instance.itemMaskCardMap)
		{
			GameManager.ItemMaskCard mask = ele.Value as GameManager.ItemMaskCard;
			
			int maskStage = mask.slot_sort-1;

			if(maskStage > MaxStage)
				break;

			MaskItemInfo info = null;
			
			MaskItemInfoMap.TryGetValue(maskStage, out info);
			
			if(info != null)
			{

				// With the override, card slots show count 1, collected and cleared, with no new
				// flags.
				if(bAllMaskOn)
				{
					info.bStageClear = true;
					info.objectName = Items[maskStage].name;
					
					Items[maskStage].MakeMaskItem(info.code, 1, true, false, false, true, false);
				}
				else
				{
			
					info.objectName = Items[maskStage].name;

					// open_type 0 counts as cleared only when a special-stage entry whose
					// m_nStageIdx equals clear_count has m_nClear_1 equal to 1. open_type 1 is
					// always cleared. Any other value stays not cleared.
					if(mask.open_type == 0)
					{

						info.bStageClear = false;

						foreach(KeyValuePair<int, ChaGuPacketLib.PktStruct.StageClearInfo> ele1 in GameManager.Instance.m_specialStageClearInfoMap)
						{
							if(ele1.Value.m_nStageIdx == mask.clear_count)
							{
								if(ele1.Value.m_nClear_1 == 1)
								{
									info.bStageClear = true;
									break;
								}
							}
						}

						
					}
					else if(mask.open_type == 1)
					{
						info.bStageClear = true;
					}

					
					
					Items[maskStage].MakeMaskItem(info.code, info.GetMaskCount(), info.IsCollectComplete(), info.newMaterialCheck, info.newMaskCheck, info.bStageClear, info.getFirstMask);
				}
			}
			
		}

		// Slots from the card count up to MaxStage get an empty item with code 0.
		for(int i = GameManager.Instance.itemMaskCardMap.Count; i < MaxStage; i ++)
		{
			Items[i].MakeMaskItem(0,0,false,false,false,false,false);
		}
		
		Grid.Reposition();
		
		UpdateActiveSprite();
		
	}
	
	/// <summary>
	/// ChangeMask 0 means no mask is mounted, so the marker is hidden and moved back under this
	/// object. Otherwise the marker is attached to the first slot holding that code. If no slot
	/// matches, the marker stays as it was.
	/// </summary>
	void UpdateActiveSprite()
	{
		if(TeamManagingMain.Instance.ChangeMask == 0)
		{
			MountSprit_Panel.gameObject.SetActive(false);
			MountSprit_Panel.transform.parent = this.gameObject.transform;
			return;
		}

		for(int i=0 ; i < MaxStage; i++)
		{
			MaskItemInfo info = null;

			MaskItemInfoMap.TryGetValue(i, out info);

			if(info != null && info.code == TeamManagingMain.Instance.ChangeMask)
			{
				MountSprit_Panel.gameObject.SetActive(true);
				MountSprit_Panel.transform.parent = Items[i].transform;
				MountSprit_Panel.transform.localPosition = new Vector3(2, 4, 30);
				break;
			}
		}

	}
	
	/// <summary>
	/// Finds the slot by object name. A slot that is not cleared shows the lock text when its code
	/// is 0, or else the card's explanation1. A cleared slot with a code opens MaskInfoPopup with
	/// the slot key and its info.
	/// </summary>
	void MaskItemClicked(GameObject obj)
	{
		if(obj != null)
		{
			foreach(KeyValuePair<int,MaskItemInfo> ele in MaskItemInfoMap)
			{
				if(ele.Value.objectName.CompareTo(obj.name) == 0)
				{

					if(ele.Value.bStageClear == false)
					{
						if(ele.Value.code == 0)
						{
							ShowStageLockMessage();
						}
						else
						{
							ShowStageNotClearMessage(ele.Value.code);
						}
						return;
					}

					if(ele.Value.code == 0)
					{
						ShowStageLockMessage();
					}
					else
					{
						MaskInfoPopupScript.gameObject.SetActive(true);
						
						MaskInfoPopupScript.Open(ele.Key, ele.Value);
					}
					
					break;
				}
			}
		}
	}
	
	public void UpdateMaskItemUseState(bool bUse)
	{
		if(bUse == true)
		{
		}
		else
		{
		}
	}
	
	/// <summary>
	/// The matching slot's code becomes ChangeMask, and its owned count becomes ChangeMaskLevel;
	/// the level is left unchanged if the mask is absent from the list. Every other slot is set to
	/// unmounted.
	/// </summary>
	public void Mount(int maskcode)
	{
		foreach(KeyValuePair<int,MaskItemInfo> ele in MaskItemInfoMap)
		{
			if(ele.Value.code == maskcode)
			{
				TeamManagingMain.Instance.ChangeMask = maskcode ;

				for(int i =0; i < GameManager.Instance.m_cMaskList.Count; i++)
				{
					if(GameManager.Instance.m_cMaskList[i].m_nCode == maskcode)
					{
						TeamManagingMain.Instance.ChangeMaskLevel = GameManager.Instance.m_cMaskList[i].m_nRemainCount;
						break;
					}
				}

				TeamManagingMain.Instance.ItemMainScript.MountMask(maskcode);

				TeamManagingMain.Instance.ItemMainScript.UpdatePlayerCos();
			}
			else
			{
				Items[ele.Key].ChangeMountState(false);
			}

		}
		
		UpdateActiveSprite();
	}
	
	public void UnMount(int maskcode)
	{
		foreach(KeyValuePair<int,MaskItemInfo> ele in MaskItemInfoMap)
		{
			if(ele.Value.code == maskcode)
			{
				Items[ele.Key].ChangeMountState(false);

				TeamManagingMain.Instance.ItemMainScript.UnMountMask();

				TeamManagingMain.Instance.ItemMainScript.UpdatePlayerCos();
				break;
			}
		}
		
		UpdateActiveSprite();
	}
	
	/// <summary>
	/// Snapshots the current material and mask lists so the next SetMaskData flags only counts that
	/// rise later, then updates the team power label and hides the bag.
	/// </summary>
	void MaskBagClose_Button()
	{
		GameManager.Instance.MaskMaterialCount_forMaskBag.Clear();
		GameManager.Instance.MaskMaterialCount_forMaskBag.AddRange(GameManager.Instance.m_cMaskMaterialList);
		
		GameManager.Instance.MaskCount_forMaskBag.Clear();
		GameManager.Instance.MaskCount_forMaskBag.AddRange(GameManager.Instance.m_cMaskList);
		
		TeamManagingMain.Instance.ItemMainScript.UpdateTeamPowerLabel();
		
		this.gameObject.SetActive(false);
	}
	
	#region Message functions
	

	/// <summary>
	/// Restarts the TweenAlpha from its reset state. Its onFinished handler, EndMessageTween, lets
	/// new messages show again.
	/// </summary>
	void PlayMessageHideTween()
	{

		if(MessagePopup_Panel != null)
		{
			TweenAlpha tweenAlpha = MessagePopup_Panel.GetComponent<TweenAlpha>();
			
			if(tweenAlpha != null)
			{
				tweenAlpha.Reset();
				tweenAlpha.Play(true);

				tweenAlpha.onFinished = EndMessageTween;
			}
		}
		
		bShowMessage = false;
		fShowMessageStartTime = 0.0f;
	}
	
	void ResetMessageTween()
	{
		TweenAlpha tweenAlpha = MessagePopup_Panel.GetComponent<TweenAlpha>();
		
		if(tweenAlpha != null)
		{
			tweenAlpha.gameObject.SetActive(false);
			tweenAlpha.Reset();
		}
		
		fShowMessageStartTime = 0.0f;
		bShowMessage = false;
	}
	
	void EndMessageTween (UITweener tweener)
	{
		bShowMessageTweenPlaying = false;
	}
	
	
	/// <summary>
	/// Ignored while a message is still showing or fading. An unknown code shows nothing and leaves
	/// the flags unchanged.
	/// </summary>
	void ShowStageNotClearMessage(int code)
	{

		if(bShowMessageTweenPlaying)
			return;

		GameManager.ItemMaskCard mask = GameManager.Instance.GetItemMaskCard(code);

		if(mask != null)
		{
			bShowMessageTweenPlaying = true;

			MessagePopup_Panel.alpha = 1;
			
			MessagePopup_Panel.gameObject.SetActive(true);

			MessagePopup_Label.text = mask.explanation1;
			
			fShowMessageStartTime = 0.0f;
			
			bShowMessage = true;
		}

	}

	void ShowStageLockMessage()
	{
		if(bShowMessageTweenPlaying)
			return;
		
		bShowMessageTweenPlaying = true;

		MessagePopup_Panel.alpha = 1;
		
		MessagePopup_Panel.gameObject.SetActive(true);
		
		MessagePopup_Label.text = "곧 업데이트 할 예정입니다.\r\n 기대해 주세요.";
		
		fShowMessageStartTime = 0.0f;
		
		bShowMessage = true;
	}
	#endregion

	/// <summary>
	/// Sets the static override before rebuilding, so SetMaskData shows card slots as collected and
	/// cleared.
	/// </summary>
	public void AllMaskOn()
	{
		MaskBag.bAllMaskOn = true;

		SetMaskData();
	}
}
