/*
 * Shows a popup that lists event messages from GameManager, with a detail pane for the selected
 * one. OpenPopup turns each eligible message into a GMEventData, builds one row per entry under
 * the grid, selects the first one and fills the detail pane. Clicking a row calls SelectListObject
 * through the row's delegate, and Update counts down to the selected event's end every frame.
 * ClickClose destroys the rows and hides the popup. OpenPopup relies on this, because it clears
 * its lists without destroying any objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GMEventPopup : MonoBehaviour {

	public const string PREFAB_PATH = "Prefabs/MainLobby/GMEventPopup";
	
	public UIDraggablePanel draggablePanel;
	public UIGrid grid;
	
	private GMEventData selectGMEventData;
	
	public UILabel detail_titleLabel;
	public UILabel detail_descriptionLabel;
	public UILabel detail_timerLabel;
	public UITexture detail_tex;

	private List<GameObject> itemObjList = new List<GameObject>();
	private List<GMEventData> itemGMDataList = new List<GMEventData>();
	
	public void OpenPopup()
	{
		this.gameObject.SetActive(true);
		
		selectGMEventData = null;
		itemObjList.Clear();
		itemGMDataList.Clear();
		
		GameObject itemObjPrefab = Resource.Load<GameObject>("Prefabs/MainLobby/GMEventPopup_ListObject");
		
		Transform gridTr = grid.transform;
		
		for(int i=0; i<GameManager.Instance.m_cEventMessageList.Count; i++)
		{
			//팝업창이 없는 거면 스킵
			if(GameManager.Instance.m_cEventMessageList[i].m_nPopUp == 0)
			{
				continue;
			}
			
			//시작 시간 안된 이벤트 스킵
			if(GameManager.Instance.GetDateTimeNow() < GameManager.Instance.m_cEventMessageList[i].m_tStartDate)
			{
				continue;
			}
			
			GMEventData eventData = new GMEventData();
			// Stores the position in the source list. SelectListObject matches rows by this index,
			// and the texture name uses it.
			eventData.index = i;
			eventData.title = GameManager.Instance.m_cEventMessageList[i].m_sTitle;
			eventData.description = GameManager.Instance.m_cEventMessageList[i].m_sDesc;
			
			eventData.startTime = GameManager.Instance.m_cEventMessageList[i].m_tStartDate;
			eventData.endTime = GameManager.Instance.m_cEventMessageList[i].m_tEndDate;
			
			eventData.textureUrl = GameManager.Instance.m_cEventMessageList[i].m_sImageUrl;
			eventData.showPopup = true;
			// Only a title-show value of exactly 1 turns the title animation on.
			eventData.showTitleAni = (GameManager.Instance.m_cEventMessageList[i].m_nTitleShow == 1) ? true : false;
			
			itemGMDataList.Add(eventData);
		}
		
		if(itemGMDataList.Count == 0)
		{
			detail_titleLabel.text = string.Empty;
			detail_descriptionLabel.text = string.Empty;
			detail_timerLabel.text = string.Empty;
			
			detail_tex.gameObject.SetActive(false);
		}
		else
		{
			foreach (GMEventData itemGMData in itemGMDataList)
			{
				Debug.Log(itemGMData.title);
				
				GameObject itemObj = Instantiate(itemObjPrefab) as GameObject;
				
				Transform itemTr = itemObj.transform;
				
				itemTr.parent = gridTr;
				itemTr.localScale = Vector3.one;
				
				itemTr.localRotation = Quaternion.identity;
				itemTr.localPosition = Vector3.zero;
				
				// Puts the row and its children on the popup's layer, so they render with it.
				NGUITools.SetLayer(itemTr.gameObject, this.gameObject.layer);
				
				GMEventPopup_ListObject item = itemTr.GetComponent<GMEventPopup_ListObject>();
				
				item.SetData(itemGMData);
				
				item.clickDelegete = SelectListObject;
				
				itemObjList.Add(itemObj);
				
				UIDragPanelContents dragContents = itemObj.GetComponent<UIDragPanelContents>();
				dragContents.draggablePanel = draggablePanel;
			}
			
			grid.Reposition();
			
			// The first eligible event is selected when the popup opens.
			selectGMEventData = itemGMDataList[0];
			
			Vector3 pos = draggablePanel.transform.worldToLocalMatrix.MultiplyPoint3x4(itemObjList[0].transform.position);
			
			SpringPanel.Begin (draggablePanel.gameObject, new Vector3(-289f, 0, 0), 8.0f);
		}
		
		// With fewer than 4 rows, dragging is turned off for each row. This also runs when there
		// are no rows.
		if(itemObjList.Count < 4)
		{
			foreach(GameObject obj in itemObjList)
			{
				UIDragPanelContents temp_content = obj.GetComponent<UIDragPanelContents>();
				if(temp_content != null)
				{
					temp_content.enabled = false;
				}
			}
		}
		
		// With no eligible events this passes null, which leaves every row unselected and the
		// detail pane as cleared above.
		SelectListObject(selectGMEventData);
	}
	
	private void DestroyItemList()
	{
		if(itemObjList.Count > 0)
		{
			for(int i=0; i<itemObjList.Count; i++)
			{
				Destroy(itemObjList[i]);
			}
		}
		
		itemObjList.Clear();
		itemGMDataList.Clear();
		
	}
	
	private void ClickClose()
	{
		DestroyItemList();
		this.gameObject.SetActive(false);
	}
	
	public void SelectListObject(GMEventData gmEventData)
	{
		foreach(GameObject obj in itemObjList)
		{
			GMEventPopup_ListObject item = obj.GetComponent<GMEventPopup_ListObject>();
			
			// The matching row gets the darker sprites and a blue timer. Every other row gets the
			// unselected look.
			if(gmEventData != null && item.index == gmEventData.index)
			{
				item.bg1.spriteName = "Popup_img_border_back_007";
				item.bg2.spriteName = "Popup_img_border_back_009";
				
				item.timerLabel.color = new Color32(0, 93, 164, 255);
				
				SetSelectedItemDetail(gmEventData);
			}
			else
			{
				item.bg1.spriteName = "Popup_Special_img_border_back_003";
				item.bg2.spriteName = "Popup_img_border_back_008";

				item.timerLabel.color = new Color32(120, 180, 254, 255);
			}
		}
	}
	
	private void SetSelectedItemDetail(GMEventData gmEventData)
	{
		if(gmEventData == null)
			return;
		
		selectGMEventData = gmEventData;
		
		detail_titleLabel.text = gmEventData.title;
		detail_descriptionLabel.text = gmEventData.description;
		
		// The image stays hidden until LoadAdTexture receives it. Entries without an image URL
		// keep it hidden.
		detail_tex.gameObject.SetActive(false);
		
		if (string.IsNullOrEmpty(selectGMEventData.textureUrl) == false)
		{
			KakaoImageManager.Instance.LoadImage(selectGMEventData.textureUrl, LoadAdTexture, string.Empty, true);
		}
	}
	
	private void LoadAdTexture(string param, Texture2D texture)
	{
		// Unity's overloaded == makes a destroyed popup compare equal to null, so a callback that
		// arrives late does nothing.
		if (this == null)
			return;
		
		detail_tex.mainTexture = texture;
		detail_tex.mainTexture.name = "eventTex_" + this.selectGMEventData.index;
		
		detail_tex.gameObject.SetActive(true);
	}
	
	void Update()
	{
		if (selectGMEventData != null)
		{
			System.DateTime now = GameManager.Instance.GetDateTimeNow();
			
			System.DateTime dataServer_endTime = selectGMEventData.endTime;
			
			// An event that has ended shows localized text 1308 instead of a countdown.
			if(dataServer_endTime <= now)
			{
				detail_timerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1308);
				return;
			}
			
			System.TimeSpan diffEndTime = dataServer_endTime - now;
			
			if(diffEndTime < TimeSpan.Zero)
			{
				return;
			}
			
			int day = diffEndTime.Days;
			string day_str = day.ToString();
			
			int hour = diffEndTime.Hours;
			string hour_str = hour.ToString();
			
			if(hour < 10)
			{
				hour_str = "0"+hour;
			}
			
			int minute = diffEndTime.Minutes;
			string minite_str = minute.ToString();
			
			if(minute < 10)
			{
				minite_str = "0"+minute;
			}
			
			int sec = diffEndTime.Seconds;
			string sec_str = sec.ToString();
			
			if(sec < 10)
			{
				sec_str = "0"+sec;
			}
			
			string formatString = "";
			
			// Under a day, the timer shows hours, minutes and seconds: 2h 7m 4s becomes 02:07:04.
			// At a day or more it drops the seconds: 1d 3h 5m becomes 1d 03:05.
			if(day < 1)
			{
				formatString = hour_str + ":" + minite_str + ":" + sec_str;
			}
			else { 
				formatString = day + "d " + hour_str + ":" + minite_str;
			}
			
			detail_timerLabel.text = formatString;
			
		}
	}
	
}

public class GMEventData
{
	public int index;
	
	public string title;
	public string description;
	
	public string textureUrl;
	
	public DateTime startTime;
	public DateTime endTime;
	
	public bool showTitleAni;
	public bool showPopup;
	
	/// <summary>
	/// The defaults have no start bound and the latest possible end. OpenPopup overwrites every
	/// field.
	/// </summary>
	public GMEventData()
	{
		index = 0;
		
		title = string.Empty;
		description = string.Empty;
		
		textureUrl = string.Empty;
		
		startTime = DateTime.MinValue;
		endTime = DateTime.MaxValue;
		
		showTitleAni = false;
		showPopup = false;
		
	}
}
