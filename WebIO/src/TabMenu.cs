/*
 * Drives the three-tab bar of the team managing screen, switching among the all-player list, the
 * item panel and the set-deck panel. Each tab handler first passes any tutorial gate, then uses
 * CurrentTabIndex to ignore a repeat click, swaps the tab sprites, tells the TeamManagingMain
 * singleton which panels to open or hide, and disables its own button while enabling the other
 * two. Initialize picks the starting tab from GameManager's remembered tab, and the item and
 * set-deck handlers reset that value to ALLPLAYER. The two PlusLevelUp methods open the player or
 * item list directly, hiding popups one by one, and leave CurrentTabIndex at -1 so the next tab
 * click is not treated as a repeat.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabMenu : MonoBehaviour
{
	/// <summary>
	/// The disabled state marks the active tab: each handler disables its own button and enables
	/// the other two, and returns early if its own button is already disabled.
	/// </summary>
	public UIButton		AllPlayerTab_Button;
	public UIButton		ItemTab_Button;
	public UIButton		SetDeckTab_Button;
	
	public UISprite		AllPlayerTab_Sprite;
	public UISprite		ItemTab_Sprite;
	public UISprite		SetDeckTab_Sprite;
	
	public UISprite		BottomBlind_Sprite;
	/// <summary>
	/// The handlers change only the local y of this sprite and keep x and z: -73 for the all-player
	/// and item views, -81 for the set-deck view.
	/// </summary>
	public UISprite		TopBlind_Sprite;
	
	public UISprite		AllPlayerTabLabel_Sprite;
	public UISprite		ItemTabLabel_Sprite;
	public UISprite		SetDeckTabLabel_Sprite;
	
	// ⓘ 버튼의 여부에 따라서 탭의 수가 늘어날 수 있는 상황이 있어서 집어놨음.
	public int			CurrentTabIndex = 0;
	
	private string		szOnButtonSpriteName = "TeamManager_but_tap_001_01";
	private string 		szOffButtonSpriteName = "TeamManager_but_tap_001_02";
	
	
	/// <summary>
	/// Hides the three tab label sprites; no method in this class turns them back on.
	/// </summary>
	void Awake () 
	{
		AllPlayerTabLabel_Sprite.gameObject.SetActive(false);
		ItemTabLabel_Sprite.gameObject.SetActive(false);
		SetDeckTabLabel_Sprite.gameObject.SetActive(false);
	}

	public void Initialize()
	{
		// If the remembered tab matches none of the three values, no tab is selected and nothing
		// opens.
		if(GameManager.Instance.TeamManagingOpenTab == GameManager.TEAMMANAGING_OPEN_TAB.ALLPLAYER)
			AllPlayerTabButtonDown();
		else if(GameManager.Instance.TeamManagingOpenTab == GameManager.TEAMMANAGING_OPEN_TAB.ITEM)
			ItemTabButtonDown();
		else if(GameManager.Instance.TeamManagingOpenTab == GameManager.TEAMMANAGING_OPEN_TAB.SETDECK)
			SetDeckTabButtonDown();
	}

	/// <summary>
	/// Only the EQUIPMENT tutorial gates this tab; when Progress returns false the click is dropped
	/// before any state changes.
	/// </summary>
	public void AllPlayerTabButtonDown()
	{
		// 튜토리얼 체크
		if(TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.EQUIPMENT)
		{
			// 튜토리얼에서는 강화 탭 클릭 시 강화 진행
			if(!TutorialManager.Instance.Progress(false))
				return;
		}

		// CurrentTabIndex is 0 for all-player, 1 for item, 2 for set deck and -1 after a
		// PlusLevelUp opener; a click on the tab already shown returns here.
		if(CurrentTabIndex == 0)
			return;
		
		// The index is stored before the enabled check, so with the button disabled the method
		// records tab 0 and returns; e.g. right after OpenAllPlayerListForPlusLevelUp the index
		// goes from -1 to 0 with no panel changes.
		CurrentTabIndex = 0;
		
		if(AllPlayerTab_Button.isEnabled == false)
			return;
		
		AllPlayerTab_Sprite.spriteName = szOnButtonSpriteName;
		ItemTab_Sprite.spriteName = szOffButtonSpriteName;
		SetDeckTab_Sprite.spriteName = szOffButtonSpriteName;

		TeamManagingMain.Instance.ClearNewNoticeEffect();
		
		// These later assignments win, so the tab sprites left showing are these names, not the
		// values of the on/off fields set above.
		AllPlayerTab_Sprite.spriteName = "tab_b_on2";
		ItemTab_Sprite.spriteName = "tab_b_off2";
		SetDeckTab_Sprite.spriteName = "tab_b_off2";
		
		// Popups are closed before the all-player view opens; the selection panel is opened
		// without reinitializing, and its speech, tactics and formation controls are turned on.
		TeamManagingMain.Instance.CloseAllPopupPanel();
		TeamManagingMain.Instance.OpenSetDeckPanel(false);
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
		TeamManagingMain.Instance.ShowAllPlayerPanel(true);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(true);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSetDeckAbility(false, string.Empty);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowTacticsBtn(true);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowFormation(true);

		// Unlike the PlusLevelUp opener, the tab click hides the multi-deck slot players.
		TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
		TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
		
		
		TopBlind_Sprite.transform.localPosition = new Vector3(TopBlind_Sprite.transform.localPosition.x, -73f, TopBlind_Sprite.transform.localPosition.z);
		
		AllPlayerTab_Button.isEnabled = false;
		ItemTab_Button.isEnabled = true;
		SetDeckTab_Button.isEnabled = true;
		
		// The list is refreshed last, after the button states are set.
		TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
	}
	
	/// <summary>
	/// Opens the all-player list without the tutorial check or the same-tab guard, closing each
	/// popup singly instead of through CloseAllPopupPanel.
	/// </summary>
	public void OpenAllPlayerListForPlusLevelUp()
	{
		AllPlayerTab_Sprite.spriteName = szOnButtonSpriteName;
		ItemTab_Sprite.spriteName = szOffButtonSpriteName;
		SetDeckTab_Sprite.spriteName = szOffButtonSpriteName;
		
		// The two tooltip panels are reached only when CardDetail exists, and the array must hold
		// at least two entries.
		if(TeamManagingMain.Instance.CardDetail != null) 
		{
			TeamManagingMain.Instance.CardDetail.gameObject.SetActive(false);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PlayerComparePopupScript != null)
		{
			TeamManagingMain.Instance.PlayerComparePopupScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PlayerCombinePopupScript != null)
		{
			// The combine and evolution popups are Reset before being hidden; the other popups are
			// only deactivated.
			TeamManagingMain.Instance.PlayerCombinePopupScript.Reset();
			TeamManagingMain.Instance.PlayerCombinePopupScript.gameObject.SetActive(false);			
		}
		
		if(TeamManagingMain.Instance.ItemMainScript != null)
		{
			TeamManagingMain.Instance.ItemMainScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PotentialDevPopupScript != null)
		{
			TeamManagingMain.Instance.PotentialDevPopupScript.gameObject.SetActive(false);			
		}
		
		if(TeamManagingMain.Instance.GotoShopPopupScript != null)
		{
			TeamManagingMain.Instance.GotoShopPopupScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.SetDeckMainScript != null)
		{
			TeamManagingMain.Instance.SetDeckMainScript.gameObject.SetActive(false);			
		}

		if(TeamManagingMain.Instance.PlayerEvolutionPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerEvolutionPopupScript.Reset ();
			TeamManagingMain.Instance.PlayerEvolutionPopupScript.gameObject.SetActive(false);
		}
		
		
		TeamManagingMain.Instance.OpenSetDeckPanel(false);
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(false);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSetDeckAbility(false, string.Empty);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(false);
		TeamManagingMain.Instance.ShowAllPlayerPanel(true);
		TeamManagingMain.Instance.AllPlayerScript.ExceptCurrentPlayerDeckSlotPlayer();
		TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
		
		TopBlind_Sprite.transform.localPosition = new Vector3(TopBlind_Sprite.transform.localPosition.x, -73f, TopBlind_Sprite.transform.localPosition.z);
		
		AllPlayerTab_Button.isEnabled = false;
		ItemTab_Button.isEnabled = true;
		SetDeckTab_Button.isEnabled = true;
		
		TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
		
		// Setting -1 makes any later tab click pass its repeat check.
		CurrentTabIndex = -1;
	}

	#region TabSetting
	public void ItemTabButtonDown()
	{
		// 튜토리얼 체크
		if(TutorialManager.Instance.isRunning())
		{
			// Unlike the all-player tab, any running tutorial category gates this tab through
			// Progress.
			if(!TutorialManager.Instance.Progress(false))
			{
				return;
			}
		}
		
		if(CurrentTabIndex == 1)
			return;
		
		CurrentTabIndex = 1;
		
		
		if(ItemTab_Button.isEnabled == false)
			return;
		
		AllPlayerTab_Sprite.spriteName = szOffButtonSpriteName;
		ItemTab_Sprite.spriteName = szOnButtonSpriteName;
		SetDeckTab_Sprite.spriteName = szOffButtonSpriteName;
		
		TeamManagingMain.Instance.ClearNewNoticeEffect();

		AllPlayerTab_Sprite.spriteName = "tab_b_off2";
		ItemTab_Sprite.spriteName = "tab_b_on2";
		SetDeckTab_Sprite.spriteName = "tab_b_off2";
		
		TeamManagingMain.Instance.CloseAllPopupPanel();

		TopBlind_Sprite.transform.localPosition = new Vector3(TopBlind_Sprite.transform.localPosition.x, -73f, TopBlind_Sprite.transform.localPosition.z);
		
		// Recommendations and card selections on both player panels are cleared before the item
		// view opens.
		TeamManagingMain.Instance.SelectionPlayerScript.ClearRecommendCard();
		TeamManagingMain.Instance.AllPlayerScript.ClearRecommendCard();
		
		TeamManagingMain.Instance.AllPlayerScript.ClearSelectedCardIndex();
		TeamManagingMain.Instance.SelectionPlayerScript.ClearSelectedCardIndex();
		TeamManagingMain.Instance.ResetPlayerSelectAction();
		
		TeamManagingMain.Instance.OpenSetDeckPanel(false);
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(false);
		TeamManagingMain.Instance.ShowAllPlayerPanel(false);
		TeamManagingMain.Instance.OpenItemPanel(true);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSetDeckAbility(false, string.Empty);
		// 아이템 오브젝트는 보이도록
		TeamManagingMain.Instance.ItemMainScript.ShowMyPlayerObjectPanel(true);
		// PlayerCos, owned items and the full item list are refreshed in that order on every
		// item-tab open.
		TeamManagingMain.Instance.ItemMainScript.UpdatePlayerCos();
		TeamManagingMain.Instance.ItemMainScript.InitMyItem();
		TeamManagingMain.Instance.ItemMainScript.InitItemList();
		// 아이템 화면에서 팀파워가 최신화 되지 않는 문제
		TeamManagingMain.Instance.ItemMainScript.UpdateTeamPowerLabel_NotEffect();
		
		// 화면 조정
		AllPlayerTab_Button.isEnabled = true;
		ItemTab_Button.isEnabled = false;
		SetDeckTab_Button.isEnabled = true;
		
		TeamManagingMain.Instance.ItemMainScript.RefreshAllItemList();
		
		// Resets the remembered tab, so a later Initialize opens the all-player tab rather than
		// this one.
		GameManager.Instance.TeamManagingOpenTab = GameManager.TEAMMANAGING_OPEN_TAB.ALLPLAYER;
	}
	
	/// <summary>
	/// Item-list counterpart of OpenAllPlayerListForPlusLevelUp: same popup hiding, but it clears
	/// only the selection panel's recommendation and does not initialise item data or change the
	/// remembered tab.
	/// </summary>
	public void OpenItemListForPlusLevelUp()
	{
		AllPlayerTab_Sprite.spriteName = szOffButtonSpriteName;
		ItemTab_Sprite.spriteName = szOnButtonSpriteName;
		SetDeckTab_Sprite.spriteName = szOffButtonSpriteName;
		
		if(TeamManagingMain.Instance.CardDetail != null) 
		{
			TeamManagingMain.Instance.CardDetail.gameObject.SetActive(false);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PlayerComparePopupScript != null)
		{
			TeamManagingMain.Instance.PlayerComparePopupScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PlayerCombinePopupScript != null)
		{
			TeamManagingMain.Instance.PlayerCombinePopupScript.Reset();
			TeamManagingMain.Instance.PlayerCombinePopupScript.gameObject.SetActive(false);			
		}
		
		if(TeamManagingMain.Instance.ItemMainScript != null)
		{
			// The item GameObject is deactivated here, and OpenItemPanel(true) runs further down.
			TeamManagingMain.Instance.ItemMainScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.PotentialDevPopupScript != null)
		{
			TeamManagingMain.Instance.PotentialDevPopupScript.gameObject.SetActive(false);			
		}
		
		if(TeamManagingMain.Instance.GotoShopPopupScript != null)
		{
			TeamManagingMain.Instance.GotoShopPopupScript.gameObject.SetActive(false);
		}
		
		if(TeamManagingMain.Instance.SetDeckMainScript != null)
		{
			TeamManagingMain.Instance.SetDeckMainScript.gameObject.SetActive(false);			
		}

		if(TeamManagingMain.Instance.PlayerEvolutionPopupScript != null)
		{
			TeamManagingMain.Instance.PlayerEvolutionPopupScript.Reset ();
			TeamManagingMain.Instance.PlayerEvolutionPopupScript.gameObject.SetActive(false);
		}
		
		TopBlind_Sprite.transform.localPosition = new Vector3(TopBlind_Sprite.transform.localPosition.x, -73f, TopBlind_Sprite.transform.localPosition.z);
		
		TeamManagingMain.Instance.SelectionPlayerScript.ClearRecommendCard();
		TeamManagingMain.Instance.ResetPlayerSelectAction();
		
		TeamManagingMain.Instance.OpenSetDeckPanel(false);
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(false);
		TeamManagingMain.Instance.ShowAllPlayerPanel(false);
		TeamManagingMain.Instance.OpenItemPanel(true);
		// 아이템 오브젝트는 보이지 않도록
		TeamManagingMain.Instance.ItemMainScript.ShowMyPlayerObjectPanel(false);
		
		// 화면 조정
		AllPlayerTab_Button.isEnabled = true;
		ItemTab_Button.isEnabled = false;
		SetDeckTab_Button.isEnabled = true;
		
		TeamManagingMain.Instance.ItemMainScript.RefreshAllItemList();
		
		CurrentTabIndex = -1;
	}
	#endregion
	
	#region SetDeck
	/// <summary>
	/// Private, so within this class it is reached only through Initialize.
	/// </summary>
	private void SetDeckTabButtonDown()
	{
		if(CurrentTabIndex == 2)
			return;
		
		CurrentTabIndex = 2;
		
		if(SetDeckTab_Button.isEnabled == false)
			return;
		
		AllPlayerTab_Sprite.spriteName = szOffButtonSpriteName;
		ItemTab_Sprite.spriteName = szOffButtonSpriteName;
		SetDeckTab_Sprite.spriteName = szOnButtonSpriteName;
		
		TeamManagingMain.Instance.ClearNewNoticeEffect();

		AllPlayerTab_Sprite.spriteName = "tab_b_off2";
		ItemTab_Sprite.spriteName = "tab_b_off2";
		SetDeckTab_Sprite.spriteName = "tab_b_on2";
		
		// Speech, tactics and formation controls on the selection panel are hidden here, the
		// reverse of the all-player tab.
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech(false);
		TeamManagingMain.Instance.SelectionPlayerScript.ClearRecommendCard();
		TeamManagingMain.Instance.SelectionPlayerScript.ShowTacticsBtn(false);
		TeamManagingMain.Instance.SelectionPlayerScript.ShowFormation(false);
		TeamManagingMain.Instance.AllPlayerScript.ClearRecommendCard();
		
		TeamManagingMain.Instance.AllPlayerScript.ClearSelectedCardIndex();
		TeamManagingMain.Instance.SelectionPlayerScript.ClearSelectedCardIndex();
		TeamManagingMain.Instance.ResetPlayerSelectAction();
		
		TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
		TeamManagingMain.Instance.MultiSetDeckTooltipPanel[1].gameObject.SetActive(false);
		
		TeamManagingMain.Instance.CloseAllPopupPanel();
		TeamManagingMain.Instance.ShowAllPlayerPanel(false);
		TeamManagingMain.Instance.OpenCardDetailPopup(false);
		
		TopBlind_Sprite.transform.localPosition = new Vector3(TopBlind_Sprite.transform.localPosition.x, -81f, TopBlind_Sprite.transform.localPosition.z);
		
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
		// Set-deck data is updated and sorted before the panel opens and runs Initialize, tab
		// setup and drag-panel positioning.
		SetDeckManager.Instance.UpdateAllSetDeck();
		SetDeckManager.Instance.Sort ();
		TeamManagingMain.Instance.OpenSetDeckPanel(true);
		TeamManagingMain.Instance.SetDeckMainScript.Initialize();
		TeamManagingMain.Instance.SetDeckMainScript.SetPremiumSetDeckTab();
		TeamManagingMain.Instance.SetDeckMainScript.MoveDragPanelStartPosition();
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateSelectionPlayerPanel_ActiveSetDeckData();
		
		
		
		AllPlayerTab_Button.isEnabled = true;
		ItemTab_Button.isEnabled = true;
		SetDeckTab_Button.isEnabled = false;
		
		
		TutorialManager tm = TutorialManager.Instance;
		// The chemistry tutorial starts only when no tutorial is running, it is launchable, and
		// some set deck is enabled but not active; break stops the loop after the first match so
		// it starts once.
		if(!tm.isRunning() && tm.isLaunchable(Tutorial.Category.CHEMISTRY))
		{
			foreach (KeyValuePair<int, SetDeckManager.SetDeckData> kv in SetDeckManager.Instance.AllSetDeckMap)
			{
				if (kv.Value.bEnable && !kv.Value.bActive)
				{
					// Switches the set-deck panel to its basic tab before the tutorial scene
					// starts.
					TeamManagingMain.Instance.SetDeckMainScript.SetBasicSetDeckTab();
					tm.ClearReceiver();
					tm.afterEnterCut = OnEnterChemistryTutorialCut;
					
					tm.StartScene(Tutorial.Category.CHEMISTRY, 1, 0);
					tm.SetProperty(Tutorial.Category.CHEMISTRY, -1);
					// With a network connection the tutorial step is reported through NetManager;
					// offline, the CHEMISTRY progress is saved through TutorialManager instead.
					if(Application.internetReachability != NetworkReachability.NotReachable)
						NetManager.Instance.TutorialRequest(null, 17, 0);
					else
						tm.SaveInfo(Tutorial.Category.CHEMISTRY);
					break;
				}
			}
		}
		
		GameManager.Instance.TeamManagingOpenTab = GameManager.TEAMMANAGING_OPEN_TAB.ALLPLAYER;
	}
	
	private void OnEnterChemistryTutorialCut(int sceneNo, int cutNo)
	{
		// Only scene 1 is handled; cuts of other scenes leave the drag panel as it is.
		if(sceneNo == 1)
		{
#region 드래그 패널 관련
			// Any cut other than 4 re-enables dragging, so moving past cut 4 restores scrolling.
			UIDraggablePanel pan = TeamManagingMain.Instance.SetDeckMainScript.DraggableItemList_Panel.GetComponent<UIDraggablePanel>();

			// chemistry의 드래그가 되지 않도록
			if(cutNo == 4)
				pan.enabled = false;
			else
				pan.enabled = true;
#endregion

		}
	}
	#endregion
}
