/*
 * Creates the team-managing screen's popups and panels from prefabs under this object or its
 * parent, and keeps track of which cards are locked. Most Open methods build their panel the first
 * time they are called, store its component in a field and reuse it later, while LoadPrefab and
 * Initialize build the always-present panels and objects during scene setup. Card locks are held
 * in two lists: CardLockList is the working set edited through SetCardLock and ReleaseCardLock,
 * and GameManager.Instance.TeamManagingLockList holds the snapshot written by
 * SaveChangeLastPlayerCardLockList. ChangeCardLockRequest_BeforeExit compares the two for every
 * owned player and manager card and either sends the differences to the server or calls the exit
 * callback directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public partial class TeamManagingMain : MonoBehaviour
{
	#region 팝업
	/// <summary>
	/// Shows or hides the pack result popup, building it on first use; Initialize runs only when
	/// the instance is created, not on later calls.
	/// </summary>
	public void OpenPackItemOpenResult(bool bOpen = true)
	{
		if ( null == this.PackItemOpenResultPopupScript )
		{
			GameObject obj = Instantiate( Resource.Load<GameObject>("Prefabs/PackItemOpenResult") ) as GameObject;
			if ( null != obj ) {
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3(0f, 0f, 100f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				this.PackItemOpenResultPopupScript = obj.GetComponent<PackItemOpenResultPanel>();
				this.PackItemOpenResultPopupScript.Initialize();
			}
		}

		this.PackItemOpenResultPopupScript.gameObject.SetActive( bOpen );
	}

	/// <summary>
	/// Shows or hides the magic box panel, creating it once as a child of this object on first use.
	/// </summary>
	public void OpenMagicBoxOpenPanel(bool bOpen = true)
	{
		if(MagicBoxOpen == null)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/MagicBoxOpenPanel" ) ) as GameObject;
			if(obj != null)
			{
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3(0, 0, 270.0f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				MagicBoxOpen = obj.GetComponent<MagicBoxOpenPanel>();
			}
		}
		MagicBoxOpen.gameObject.SetActive(bOpen);
	}

	/// <summary>
	/// Always opens the panel, then calls Initialize with the pack code each time, so the panel is
	/// refreshed for the given pack even when it already exists.
	/// </summary>
	public void OpenGetCustomPlayerPackPanel(int packItemCode)
	{
		if(GetCustomRareScript == null)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/GetCustomRare_Panel" ) ) as GameObject;
			if(obj != null)
			{
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3(0, 0, 400.0f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				GetCustomRareScript = obj.GetComponent<GetCustomRarePanel>();

				// Registers the panel's CancelButtonDown method through AddEscapeEvent, only once,
				// when the instance is first made.
				AddEscapeEvent(obj, obj, 130, "CancelButtonDown");
			}
		}
		GetCustomRareScript.gameObject.SetActive(true);
		GetCustomRareScript.Initialize(packItemCode);
	}

	/// <summary>
	/// Creates the item panel only when opening; a close request never instantiates it.
	/// </summary>
	public void OpenItemPanel(bool bOpen = true)
	{
		if(ItemMainScript == null && bOpen)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/Item_Panel" ) ) as GameObject;
			if(obj != null)
			{
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3(0, 0, 270.0f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				ItemMainScript = obj.GetComponent<ItemMain>();
			}
		}
		// Both team power effects are switched off on every open or close, so the panel never
		// shows a leftover effect; the second is optional on the prefab and is null-checked.
		this.ItemMainScript.TeamPower_Panel_EF.SetActive(false);
		if(this.ItemMainScript.TeamPower_Panel_1000_EF != null)
		{
			this.ItemMainScript.TeamPower_Panel_1000_EF.SetActive(false);
		}
		this.ItemMainScript.gameObject.SetActive(bOpen);
	}

	/// <summary>
	/// Opening builds the panel and its set deck objects once, then activates it; closing does not
	/// call SetActive but clears marks and resets the deck view.
	/// </summary>
	public void OpenSetDeckPanel(bool bOpen = true)
	{
		if(SetDeckMainScript == null &&  bOpen){
			GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/SetDeck_Panel" ) ) as GameObject;
			if(obj != null)
			{
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3(0.0f,0.0f, 270.0f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				SetDeckMainScript = obj.GetComponent<SetDeckMain>();	
				SetDeckMainScript.CreateSetDeckObject();	
			}
		}
		if(bOpen == false){
			if(SetDeckMainScript != null){
				SetDeckMainScript.ClearMark();	
				// The -1 arguments here and in ShowDetailInfo pass no slot, resetting the position
				// and detail view.
				SetDeckMainScript.SetDeckReposition(-1);	
				SetDeckMainScript.ShowDetailInfo(-1, false,0 );
			}
		}
		else{
			if(SetDeckMainScript != null){
				SetDeckMainScript.gameObject.SetActive(bOpen);	
			}
		}
	}

	/// <summary>
	/// Toggles the selection panel without reloading cards or slots; SelectionPlayerScript must
	/// already exist, which OpenSelectionPlayer ensures.
	/// </summary>
	public void OpenSelectionPlayer_NotInitialize(bool bOpen = true)
	{
		SelectionPlayerScript.gameObject.SetActive(bOpen);
		SelectionPlayerScript.ShowTeamPowerButtonEffect(false);
	}

	/// <summary>
	/// Opens or closes the formation panel; bMyPlayer decides whether the player's own cards,
	/// slots, chart, team power, cost and set deck are reloaded before the panel is shown.
	/// </summary>
	public void OpenSelectionPlayer(bool bMyPlayer = true, bool bOpen = true)
	{
		if(SelectionPlayerScript == null)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/SelectionPlayer")) as GameObject;
			if (obj != null)
			{
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3(-258.0f, -17.0f, 1500);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				SelectionPlayerScript = obj.GetComponent<SelectionplayerScript>();
			}
		}

		SelectionPlayerScript.gameObject.SetActive(bOpen);
		if(bOpen)
		{
			if(bMyPlayer)
			{
				SelectionPlayerScript.InitializeMyPlayerCards();
				SelectionPlayerScript.InitializePlayerDeckSlot();
				SelectionPlayerScript.UpdateOrganizationChart();
				SelectionPlayerScript.UpdateTotalTeamPower();
				SelectionPlayerScript.UpdateTotalCost();
				// The set deck index comes from GameManager, so the panel reflects the stored
				// choice rather than any local state.
				SelectionPlayerScript.UpdateSetDeck(GameManager.Instance.mySetDeckIndex.v);           // 세트덱
			}

			SelectionPlayerScript.ShowManager(true);
			SelectionPlayerScript.UpdateMask(0);
			// Finds the slot of the card whose id equals ChangeLeaderID among the 11 formation
			// slots and keeps the first match; for example, if it sits in slot 4, ChangeLeaderSlot
			// becomes 4. With no match, ChangeLeaderSlot keeps its previous value.
			for(int i = 0; i < 11; ++i)
			{
				if(SelectionPlayerScript.PlayerCardID[i] == ChangeLeaderID)
				{
					ChangeLeaderSlot = i;
					break;
				}
			}
			SelectionPlayerScript.ShowEmblem(true);
			SelectionPlayerScript.ShowOrganizationButton(true);
			SelectionPlayerScript.bOrganizationButtonVisible = true;
		}
		else
		{
			SelectionPlayerScript.ShowTeamPowerButtonEffect(false);
		}
	}

	/// <summary>
	/// Shared detail popup for player and manager cards; built once, but its position is reset on
	/// every call.
	/// </summary>
	public void OpenCardDetailPopup(bool bOpen = true)
	{
		if(CardDetail == null)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/CardDetailPopup_Panel")) as GameObject;
			if (obj != null)
			{
				obj.gameObject.transform.parent = this.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				CardDetail = obj.GetComponent<CardDetailPopup>();

				// Registers CloseButtonDown through AddEscapeEvent once, when the popup is
				// created.
				AddEscapeEvent(obj, obj, 130, "CloseButtonDown");
			}
		}
		CardDetail.transform.localPosition = new Vector3(-274.0f, -33.0f, 800.0f);
		CardDetail.gameObject.SetActive(bOpen);
	}

	/// <summary>
	/// Opens or closes the shared popup, then fills it as a player card; slotIndex defaults to -1
	/// when the card is not taken from a formation slot.
	/// </summary>
	public void OpenPlayerCardDetail(long id, int slotIndex = -1, bool bOpen = true)
	{
		OpenCardDetailPopup( bOpen );
		CardDetail.OpenPlayerCardDetail(id, slotIndex,bOpen);

	}

	public void OpenManagerCardDetail(long id, int slotIndex = -1, bool bOpen = true)
	{
		// While a tutorial is running, opening manager details is refused unless Progress()
		// returns true; closing is never blocked. Player card details have no such gate.
		if (bOpen && TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress())
			return;

		OpenCardDetailPopup( bOpen );
		CardDetail.OpenManagerCardDetail(id, slotIndex, bOpen);
	}

	/// <summary>
	/// The popup is created in LoadPrefab, so this only works after LoadPrefab has run in the
	/// team-managing scene.
	/// </summary>
	public void OpenLevelupResultPopup(bool bOpen = true)
	{
		LevelupResultPopupScript.gameObject.SetActive(bOpen);
	}

	/// <summary>
	/// Does nothing when the evolution notice was never created, such as outside the team-managing
	/// scene.
	/// </summary>
	public void OpenNotice_EvolutionPopup(long playerID)
	{
		if (this.Notice_EvolutionPopup != null)
			this.Notice_EvolutionPopup.Open(playerID);
	}

	/// <summary>
	/// Opens the compare popup only when CheckCanCompare accepts the two ids; otherwise it shows a
	/// warning and clears the card selection.
	/// </summary>
	public void OpenComparePopup( long player1ID, long player2ID)
	{
		if( CheckCanCompare( player1ID, player2ID) == true )
		{   
			OpenPlayerComparePopup();
			PlayerComparePopupScript.Initialize();
			PlayerComparePopupScript.SetComparePlayersInfo(player1ID,player2ID);
		}
		else
		{
			CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt( 1636 ));
			ClearSelectionCard();
		}

		// Runs on both paths, so the compare mode flag is cleared and the mission hook fires
		// whether or not the comparison opened.
		bPlayerCompare = false;

		MissionManager.Instance.ComparePlayerCard();
	}
	/// <summary>
	/// Looks up the card id in the given formation slot and compares it with subid; mainSlotIndex
	/// must be a valid index into PlayerCardID.
	/// </summary>
	public void OpenComparePopup(int mainSlotIndex, long subid)
	{
		long player1ID = SelectionPlayerScript.PlayerCardID[mainSlotIndex];
		long player2ID = subid;

		OpenComparePopup(player1ID, player2ID);
	}

	/// <summary>
	/// Shows the purchase result card for a known item code; each branch formats the option text
	/// with the limit before and after the purchase. For example, with myLimitCost 60 and item
	/// 700004, the arguments are 57 and 60.
	/// </summary>
	public void OpenShowResult(int itemIndex)
	{
		if(itemIndex == 700002)
		{
			// BuyingItemShowCardObject is built in Initialize, so this relies on Initialize having
			// run first.
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), (GameManager.Instance.myLimitCost.v-1), GameManager.Instance.myLimitCost.v);
			// Only the four cost branches play this sound; the slot branches are silent.
			SoundManager.Instance.PlaySound(1308);
		}
		else if(itemIndex == 700004)
		{
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), (GameManager.Instance.myLimitCost.v-3), GameManager.Instance.myLimitCost.v);
			SoundManager.Instance.PlaySound(1308);
		}
		else if(itemIndex == 700005)
		{
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), (GameManager.Instance.myLimitCost.v-5), GameManager.Instance.myLimitCost.v);
			SoundManager.Instance.PlaySound(1308);
		}
		else if(itemIndex == 700006)
		{
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1711);
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1712), (GameManager.Instance.myLimitCost.v-10), GameManager.Instance.myLimitCost.v);
			SoundManager.Instance.PlaySound(1308);
		}
		else if(itemIndex == 700001)
		{
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1713);
			// The player slot branch subtracts 50 from the current slot limit to get the earlier
			// value, for example 150 becomes 100 and 150.
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1714), (GameManager.Instance.myLimitPlayerSlot.v - 50), (GameManager.Instance.myLimitPlayerSlot.v));
		}
		else if(itemIndex == 700003)
		{
			BuyingItemShowCardObject.MakeCard(itemIndex);
			buyingItemShowPanel.gameObject.SetActive(true);
			label_BuyingItem.text = GameManager.Instance.GetLocalizationSystemTxt(1715);
			label_Option.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1716), (GameManager.Instance.myLimitItemSlot.v - 50), (GameManager.Instance.myLimitItemSlot.v));
		}
		// Runs for every code, so an unknown code only hides the speech bubble and opens nothing.
		SelectionPlayerScript.ShowSpeech(false);
	}

	/// <summary>
	/// Builds the help popup on first use as a sibling of this object, under its parent, then opens
	/// it on each call.
	/// </summary>
	public void OpenHelpPagePopup()
	{
		if(HelpPagePopupScript == null)
		{
			GameObject obj = Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/HelpPage_Panel") ) as GameObject;
			if(obj != null)
			{
				obj.transform.parent = this.gameObject.transform.parent;
				obj.transform.localPosition = new Vector3(0, 0, 350);
				obj.transform.localScale = Vector3.one;

				// Registers ClosePopup through AddEscapeEvent once, at creation.
				AddEscapeEvent(obj, obj, 130, "ClosePopup");
			}
			HelpPagePopupScript = obj.GetComponent<HelpPagePopup>();
		}
		HelpPagePopupScript.OpenPopup();
	}

	/// <summary>
	/// The bOpen argument is not read, so OpenHelpPage(false) also opens the popup; it always hides
	/// the speech bubble.
	/// </summary>
	public void OpenHelpPage(bool bOpen)
	{
		OpenHelpPagePopup();
		SelectionPlayerScript.ShowSpeech(false);
	}

	/// <summary>
	/// Closes help through SelectionPlayerScript and brings the speech bubble back.
	/// </summary>
	public void CloseHelpPage()
	{
		SelectionPlayerScript.CloseHelpPopup();
		SelectionPlayerScript.ShowSpeech(true);
	}

	/// <summary>
	/// Builds the shared notice popup once as a sibling of this object, under its parent, and shows
	/// the given message on each call.
	/// </summary>
	public void OpenNoticePopup(string message)
	{
		if( noticePopup == null )
		{
			GameObject obj = Instantiate( Resource.Load<GameObject>("Prefabs/CommonPopup/NoticePopupPanel"), Vector3.zero, Quaternion.identity ) as GameObject;
			if( obj != null )
			{
				obj.transform.parent = gameObject.transform.parent;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				AddEscapeEvent( obj, obj, 140, "onClick_Ok");
			}
			noticePopup = obj.GetComponent<NoticePopup>();
		}

		noticePopup.OpenPopup( message );
	}
	#endregion 팝업

	/// <summary>
	/// Replaces the saved lock snapshot with the current working list, so later calls to
	/// ChangeCardLockRequest_BeforeExit compare against this state. It then logs each id with its
	/// card name.
	/// </summary>
	public void SaveChangeLastPlayerCardLockList()
	{
		GameManager.Instance.TeamManagingLockList.Clear();
		GameManager.Instance.TeamManagingLockList.AddRange(CardLockList);

		string msg = "잠김\r\n";
		foreach (var set in GameManager.Instance.TeamManagingLockList)
		{
			// Each id is first looked up as a player card, then as a manager card, then logged
			// with fixed text when neither matches.
			var playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(set);
			if (playerCardInfo != null)
			{
				msg += set + "," + playerCardInfo.tableOriginCardInfo.targetName + "\r\n";
			}
			else
			{
				var managerCardInfo = GameManager.Instance.GetMyManagerCardInfo(set);
				if (managerCardInfo != null)
				{
					msg += set + "," + managerCardInfo.tableOriginCardInfo.name + "\r\n";
				}
				else
				{
					msg += set + "," + "없는 선수" + "\r\n";
				}
			}
		}
		Debug.Log(msg);
	}

	/// <summary>
	/// Writes straight into the saved snapshot without touching CardLockList and without checking
	/// whether the id is already present.
	/// </summary>
	public void AddImmediatelySaveCardLock(long id)
	{
		GameManager.Instance.TeamManagingLockList.Add(id);
	}

	/// <summary>
	/// Checks the saved snapshot, not the working list; returns false when the snapshot is empty.
	/// </summary>
	public bool IsImmediatelySaveCardLock(long id)
	{
		foreach (var set in GameManager.Instance.TeamManagingLockList)
		{
			if (id == set)
				return true;
		}
		return false;
	}


	/// <summary>
	/// Adds to the working list with no duplicate check.
	/// </summary>
	public void SetCardLock(long id)
	{
		CardLockList.Add(id);
	}
	/// <summary>
	/// Removes the id from the working list once, if present; an absent id leaves the list
	/// unchanged.
	/// </summary>
	public void ReleaseCardLock(long id)
	{
		foreach (var set in CardLockList)
		{
			if (id == set)
			{
				// The break ends the loop right after the removal, so enumeration never continues
				// over the changed collection.
				CardLockList.Remove(id);
				break;
			}
		}
	}
	/// <summary>
	/// Removes the id from both the working list and the saved snapshot, so no lock difference
	/// remains for it at exit.
	/// </summary>
	public void DeleteCardLock(long id)
	{
		ReleaseCardLock(id);
		foreach (var set in GameManager.Instance.TeamManagingLockList)
		{
			if (id == set)
			{
				GameManager.Instance.TeamManagingLockList.Remove(id);
				break;
			}
		}

	}
	/// <summary>
	/// Linear search of the working list; an empty list gives false.
	/// </summary>
	public bool IsCardLock(long id)
	{
		foreach(var set in CardLockList)
		{
			if(id == set)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns IsEvolution for a player card, IsPotential for a manager card, and false when the id
	/// matches neither.
	/// </summary>
	public bool IsDevelop(long id)
	{
		var info = GameManager.Instance.GetMyPlayerCardInfo(id);
		if (info == null)
		{
			var managerInfo = GameManager.Instance.GetMyManagerCardInfo(id);
			if (managerInfo == null)
				return false;
			else
				return managerInfo.IsPotential;
		}
		return info.IsEvolution;
	}

	/// <summary>
	/// Compares the working list with the saved snapshot for each owned card; ids that are not in
	/// the player or manager card maps are ignored.
	/// </summary>
	void ChangeCardLockRequest_BeforeExit(NetManager.CallBackFunc exitFunc)
	{
		List<long> lockList = new List<long>();
		List<long> unLockList = new List<long>();

		foreach(var set in GameManager.Instance.myAllPlayerCardMap)
		{
			var oldLock = false;
			foreach(var curLock in CardLockList)
			{
				if(set.Key == curLock)
				{
					oldLock = true;
					break;
				}
			}
			var nextLock = false;
			foreach(var nextLockId in GameManager.Instance.TeamManagingLockList)
			{
				if(set.Key == nextLockId)
				{
					nextLock = true;
					break;
				}

			}
			// Only cards whose state differs are sent: an id in CardLockList but not in the
			// snapshot goes to lockList, and one only in the snapshot goes to unLockList. For
			// example, if working is {5} and snapshot is {7}, lockList is {5} and unLockList is
			// {7}.
			if(oldLock != nextLock)
			{
				if (oldLock)
					lockList.Add(set.Key);
				else if(nextLock)
					unLockList.Add(set.Key);
				
			}
		}
		// Same comparison as above, repeated over manager cards, so both card kinds end up in the
		// same two lists.
		foreach (var set in GameManager.Instance.myAllManagerCardMap)
		{
			var oldLock = false;
			foreach (var curLock in CardLockList)
			{
				if (set.Key == curLock)
				{
					oldLock = true;
					break;
				}
			}
			var nextLock = false;
			foreach (var nextLockId in GameManager.Instance.TeamManagingLockList)
			{
				if (set.Key == nextLockId)
				{
					nextLock = true;
					break;
				}
			}
			if (oldLock != nextLock)
			{
				if (oldLock)
					lockList.Add(set.Key);
				else if (nextLock)
					unLockList.Add(set.Key);

			}
		}

		// The log lists only the lockList ids, with names resolved the same way as in
		// SaveChangeLastPlayerCardLockList.
		string log = "ChangeCardLockRequest_BeforeExit\r\n";
		foreach (var set in lockList)
		{
			var playerCardInfo = GameManager.Instance.GetMyPlayerCardInfo(set);
			if (playerCardInfo != null)
			{
				log += set + "," + playerCardInfo.tableOriginCardInfo.targetName + "\r\n";
			}
			else
			{
				var managerCardInfo = GameManager.Instance.GetMyManagerCardInfo(set);
				if (managerCardInfo != null)
				{
					log += set + "," + managerCardInfo.tableOriginCardInfo.name + "\r\n";
				}
				else
				{
					log += set + "," + "없는 선수" + "\r\n";
				}
			}
		}
		Debug.Log(log);

		// With no differences, no request is sent and exitFunc is called at once with true and -1;
		// otherwise exitFunc is handed to the request.
		if (lockList.Count > 0 || unLockList.Count > 0)
		{
			NetManager.Instance.SavePlayerCardLockRequest(exitFunc, lockList, unLockList);
		}
		else
		{
			exitFunc(true, -1);
		}
	}

	/// <summary>
	/// Sums the table cost of the cards in the 11 formation slots; ids without player info are
	/// skipped and add nothing. For example, slots costing 5 and 7 with nine unknown ids give 12.
	/// </summary>
	private int GetCurrentPlayerCost()
	{
		int tempCost = 0;
		for (int i = 0; i < 11; ++i)
		{
			GameManager.PlayerInfo player = GameManager.Instance.GetMyPlayerCardInfo(SelectionPlayerScript.PlayerCardID[i]);

			if (player == null)
				continue;

			tempCost += player.tableOriginCardInfo.cost;
		}

		return tempCost;
	}

	/// <summary>
	/// Handles OK on the card result popup; GetCardSuccesType picks the follow-up, and any other
	/// value only runs the callback and hides the popup.
	/// </summary>
	void GerCardSuccessPopupSubmitButtonDown()
	{
		if (GetCardSuccesType == 1)
		{
			// Type 1 resets the combine popup, turns the combine button back on and clears the
			// selection.
			PlayerCombinePopupScript.Reset();
			AllPlayerScript.Combine_Button.isEnabled = true;
			ClearSelectionCard();
		}
		else if (GetCardSuccesType == 2)
		{
			PlayerEvolutionPopupScript.CloseButtonDown();
			if (SelectionPlayerScript != null)
			{
				SelectionPlayerScript.UpdateTotalCost();
				// Type 2 closes the evolution popup and, if the new total breaks the cost limit,
				// shows the warning with the current cost and the limit in parentheses.
				if(SelectionPlayerScript.CheckCostLimit() == false)
				{
					CostWarning_Panel.gameObject.SetActive(true);
					CostWarningOver_Label.text = GetCurrentPlayerCost().ToString();
					CostWarningMax_Label.text = "(" + GameManager.Instance.myLimitCost.v.ToString() + ")";
				}
		            
			}
		}
		// The optional callback runs before the popup is hidden, for every type.
		GetCaredSuccessOkCallBackFunc?.Invoke();

		GetCardSuccessPopup_Panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds the panels that stay alive for the whole screen; it returns at once outside the
	/// team-managing scene, leaving those fields unset.
	/// </summary>
	void LoadPrefab()
	{
		if(GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING )
			return;

		//---------------------------------------------------------------

		GameObject obj = Instantiate(Resource.Load<GameObject>( "Prefabs/TeamManaging/TabMenu_Panel" ) ) as GameObject;
		if(obj != null)
		{
			obj.gameObject.transform.parent = this.transform;
			obj.gameObject.transform.localPosition = new Vector3( 0f, 0f, 720.0f );
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			TabMenu_Panel = obj.GetComponent<TabMenu>();
			TabMenu_Panel.gameObject.SetActive(true);
		}

		//---------------------------------------------------------------

		obj	= Instantiate( Resource.Load<GameObject>( "Prefabs/TeamManaging/AllPlayer_Panel" ) ) as GameObject;
		if ( null != obj ) 
		{
			obj.gameObject.transform.parent = transform;
			obj.gameObject.transform.localPosition = new Vector3( 365f, 15f, 270f );
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			AllPlayerScript	= obj.GetComponent<AllPlayer>();
			AllPlayerScript.gameObject.SetActive(true);
		}
		//---------------------------------------------------------------

		obj	= Instantiate( Resource.Load<GameObject>( "Prefabs/TeamManaging/PlayerEvolutionPopup_Panel" ) ) as GameObject;
		if ( null != obj )
		{
			obj.gameObject.transform.parent = transform;
			obj.gameObject.transform.localPosition = new Vector3( 0f, 0f, 700 );
			obj.transform.localScale = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			PlayerEvolutionPopupScript = obj.GetComponent<PlayerCardEvolutionScript>();
			// The evolution popup starts hidden and is opened by other code; Escape is registered
			// with CloseButtonDown.
			PlayerEvolutionPopupScript.gameObject.SetActive( false );

			AddEscapeEvent(obj, obj, 140, "CloseButtonDown");
		}

		//---------------------------------------------------------------
		obj = Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/StatusRedistribution")) as GameObject;

		// The redistribution popup, used by OpenLevelupResultPopup, is stored and set up only when
		// the field is still empty.
		if (null == LevelupResultPopupScript)
		{
			LevelupResultPopupScript = obj.GetComponent<RedistributionPopup>();
			LevelupResultPopupScript.transform.parent = gameObject.transform;
			LevelupResultPopupScript.transform.localPosition = new Vector3(0f, 0f, 420);
			LevelupResultPopupScript.transform.localScale = new Vector3(1f, 1f, 1f);
			LevelupResultPopupScript.gameObject.SetActive(false);
			AddEscapeEvent(obj, obj, 145, "LevelUpResultSubmiButtonDown");
		}

		//---------------------------------------------------------------
		obj = Instantiate(Resource.Load<GameObject>("Prefabs/TeamManaging/New/P_Card_Notice_Evolution")) as GameObject;
		// The evolution notice, used by OpenNotice_EvolutionPopup, is stored and set up only when
		// the field is still empty.
		if (null == Notice_EvolutionPopup)
		{
			Notice_EvolutionPopup = obj.GetComponent<Notice_EvolutionPopup>();
			Notice_EvolutionPopup.transform.parent = gameObject.transform;
			Notice_EvolutionPopup.transform.localPosition = new Vector3(0f, 0f, 420);
			Notice_EvolutionPopup.transform.localScale = new Vector3(1f, 1f, 1f);
			Notice_EvolutionPopup.gameObject.SetActive(false);
			AddEscapeEvent(obj, obj, 140, "Close");
		}

		// Two hidden card objects are placed left and right at different scales (0.45 and 0.65);
		// each is created only if its field is empty.
		if (CardBaseObject0_for_ChangeMoveTween == null)
		{
			obj = Instantiate( Resource.Load<GameObject>("Prefabs/CardBaseObject_Global") ) as GameObject;
			CardBaseObject0_for_ChangeMoveTween = obj.GetComponent<CardBaseGlobal>();
			CardBaseObject0_for_ChangeMoveTween.transform.parent = gameObject.transform;
			CardBaseObject0_for_ChangeMoveTween.transform.localScale = new Vector3(0.45f,0.45f, 1);
			CardBaseObject0_for_ChangeMoveTween.transform.localPosition = new Vector3(-270, -50, 270);
			CardBaseObject0_for_ChangeMoveTween.gameObject.SetActive(false);
		}
		if (CardBaseObject1_for_ChangeMoveTween == null)
		{
			obj = Instantiate( Resource.Load<GameObject>("Prefabs/CardBaseObject_Global") ) as GameObject;
			CardBaseObject1_for_ChangeMoveTween = obj.GetComponent<CardBaseGlobal>();
			CardBaseObject1_for_ChangeMoveTween.transform.parent = gameObject.transform;
			CardBaseObject1_for_ChangeMoveTween.transform.localScale = new Vector3(0.65f,0.65f, 1);
			CardBaseObject1_for_ChangeMoveTween.transform.localPosition = new Vector3(360, -50, 270);
			CardBaseObject1_for_ChangeMoveTween.gameObject.SetActive(false);
		}

		// Fills both entries of MultiSetDeckTooltipPanel, leaving any existing entry as it is;
		// each new tooltip starts hidden at this object's origin.
		for (int i = 0; i < 2; i++)
		{
			if (MultiSetDeckTooltipPanel[i] == null)
			{
				obj = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel")) as GameObject;
				if (obj != null)
				{
					MultiSetDeckTooltipPanel[i] = obj.GetComponent<MultiSetDeckTooltip>();
					MultiSetDeckTooltipPanel[i].transform.parent = gameObject.transform;
					MultiSetDeckTooltipPanel[i].transform.localScale = Vector3.one;
					MultiSetDeckTooltipPanel[i].transform.localPosition = Vector3.zero;
					MultiSetDeckTooltipPanel[i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Scene setup for team managing: requests key player records once and builds the card object
	/// that OpenShowResult fills.
	/// </summary>
	void Initialize()
	{
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
		{
			//키 플레이어 기록 요청
			if(GameManager.Instance.bRecvRecordKeyPlayer == false)
			{
				// Sent only while bRecvRecordKeyPlayer is false; NetKeyPlayerRecordResult receives
				// the reply and WaitServerRecv is started under the KeyPlayerRecord key.
				NetManager.Instance.KeyPlayerRecordRequest(NetKeyPlayerRecordResult);
				WaitServerRecv("KeyPlayerRecord");
				// The record list is replaced with a fresh ArrayList right after the request is
				// sent.
				GameManager.Instance.RecvRecordKeyPlayerList = new ArrayList();
			}

			if(BuyingItemShowCardObject == null)
			{
				// Creates the card shown in the purchase result panel, placing it under
				// buyingItemShowPanel at 0.7 scale; it is made only once.
				GameObject obj = Instantiate( Resource.Load<GameObject>("Prefabs/ItemCardBaseObject") ) as GameObject;
				obj.transform.parent = buyingItemShowPanel.transform;
				obj.transform.localScale = new Vector3(0.7f, 0.7f, 1);
				obj.transform.localPosition = new Vector3(0,52, 0);
				obj.gameObject.SetActive(true);
				obj.name = "BuyingItemShowCardObject";
				BuyingItemShowCardObject =  obj.GetComponent<ItemCardBase>();
			}
		}
	}

	/// <summary>
	/// Calls OpenHelpPage, which opens the help popup even though false is passed.
	/// </summary>
	private void HelpPanelClicked()
	{
		OpenHelpPage(false);
	}
}
