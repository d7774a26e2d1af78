/*
 * Shows one reward popup for a cleared nation, a cleared difficulty level or a full clear. Open
 * chooses the title sprite, description text, visible widget and reward card position from the
 * type, builds the card, and activates the popup. The close button only forwards to
 * onClickCloseButton, and the owner then hides the popup with Close and continues its own flow.
 */
using System;
using UnityEngine;

public class WorldCupRewardPopup : MonoBehaviour
{
	public enum PopupType
	{
		Nation,
		Level,
		AllClear,
	}
	
	public UISprite titleTextSprite;
	public UILabel descLabel;
	
	public GameObject nationWidgetObj;
	public UISprite nationSprite;
	
	public GameObject levelWidgetObj;
	public UISprite levelSprite;
	
	public GameObject allClearWidgetObj;
	
	public UIPanel cardPanel;
	public ItemCardBase itemCard;
	
	public Action onClickCloseButton;
	
	private PopupType mType;

	/// <summary>
	/// nationOrLevel is a team index for Nation and a level index from 0 to 2 for Level; AllClear
	/// ignores it.
	/// </summary>
	public void Open(PopupType type, int nationOrLevel, int rewardCardCode, int rewardCount)
	{
		string titleText;
		// The card's x stays 0 for AllClear; Nation moves it to -21 and Level to -64.
		Vector3 cardPos = new Vector3(0, -56f, -100);
		
		if (type == PopupType.Nation)
		{
			titleText = "WC_Popup_Title1";
			cardPos.x = -21.0f;
			descLabel.text = "국가 완료 보상은 1회만 지급됩니다.";
			
			var teamTable = GameManager.Instance.GetWorldcupTeamTable(nationOrLevel);
			var emblemTable = GameManager.Instance.GetEmblemTable(teamTable.emblemIndex);
			nationSprite.spriteName = "emblem_" + emblemTable.sprite_number;
			
			nationWidgetObj.SetActive(true);
			levelWidgetObj.SetActive(false);
			allClearWidgetObj.SetActive(false);
		}
		else if (type == PopupType.Level)
		{
			titleText = "WC_Popup_Title2";
			cardPos.x = -64f;
			descLabel.text = "난이도 완료 보상은 1회만 지급됩니다.";
			
			// Level index 0 becomes "WM_LEFT_LevelButton01" through the two-digit format.
			int levelNumber = nationOrLevel + 1;
			levelSprite.spriteName = string.Format("WM_LEFT_LevelButton{0}", levelNumber.ToString("D02"));
			
			nationWidgetObj.SetActive(false);
			levelWidgetObj.SetActive(true);
			allClearWidgetObj.SetActive(false);
		}
		else
		{
			titleText = "WC_Popup_Title4";
			descLabel.text = "모든 국가 완료 보상은 1회만 지급됩니다.";
			
			nationWidgetObj.SetActive(false);
			levelWidgetObj.SetActive(false);
			allClearWidgetObj.SetActive(true);
		}
		
		titleTextSprite.spriteName = titleText;
		titleTextSprite.MakePixelPerfect();
		
		cardPanel.transform.localPosition = cardPos;
		itemCard.MakeCard(rewardCardCode, rewardCount);
		
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	// Use this for initialization
	private void Awake()
	{
		mType = PopupType.Nation;
	}
	
	private void Start()
	{
	}

	/// <summary>
	/// Does nothing without a handler, and the popup stays open until its owner calls Close.
	/// </summary>
	private void OnClickCloseButton()
	{
		if (onClickCloseButton != null)
		{
			onClickCloseButton();
		}
	}
}
