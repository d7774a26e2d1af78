/*
 * Shows a card detail panel, either for players or for managers, and lets the user pay to finish a
 * card's development at once. Each Open method loads its panel prefab the first time it is needed,
 * hides the other panel, and records which kind is open in the static bManager flag. When
 * TeamManagingMain reports the card as in development, OpenImmediate works out a cost from the
 * remaining time and shows it. The confirm step then opens a cost popup, and ClickChargeBasicOK
 * sends the end request with that stored cost. Close resets the active panel and hands control
 * back to the selection screen.
 */
using UnityEngine;

public class CardDetailPopup : MonoBehaviour {

	public PlayerCardDetailScript PlayerCardDetailPopupScript;
	public ManagerCardDetailScript ManagerCardDetailPopupScript;

	public GameObject obj_ImmediateCommit;	
	public UILabel lb_cost;

	/// <summary>
	/// A value of -1 means no card has been opened yet; each Open method sets it before
	/// OpenImmediate reads it.
	/// </summary>
	private long cardID = -1;
	private int cost = 0;
	private string contentText = string.Empty;
	/// <summary>
	/// Static, so one value is shared by every instance; Close, OpenImmediate, ClickChargeBasicOK
	/// and IsManagerEffect all branch on whichever detail was opened last.
	/// </summary>
	private static bool bManager = false;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// When bOpen is false, the player panel is still created and the popup root activated, but the
	/// panel stays hidden and is not initialized.
	/// </summary>
	public void OpenPlayerCardDetail(long id, int slotIndex, bool bOpen = true)
	{
		bManager = false;

		gameObject.SetActive (true);
		// The commit panel is hidden on every open; only OpenImmediate shows it again, so a card
		// that is not in development never shows a stale cost.
		obj_ImmediateCommit.SetActive (false);
		cardID = id;
		if( PlayerCardDetailPopupScript == null )
		{
			GameObject obj = Instantiate( Resource.Load<GameObject>( "Prefabs/TeamManaging/PlayerCardDetailPopup_Panel" ) ) as GameObject;
			if( obj != null )
			{
				obj.gameObject.transform.parent = this.transform;
				// This panel sits at z = -100 under the popup, while the manager panel uses a
				// different fixed offset.
				obj.gameObject.transform.localPosition = new Vector3 (0.0f, 0.0f, -100);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				PlayerCardDetailPopupScript = obj.GetComponent<PlayerCardDetailScript>();
			}
		}
		PlayerCardDetailPopupScript.gameObject.SetActive (bOpen);
		if(ManagerCardDetailPopupScript)
		{
			ManagerCardDetailPopupScript.gameObject.SetActive (false);
		}
		if(bOpen)
		{		
			if (TeamManagingMain.Instance.IsDevelop (id))
			{
				PlayerCardDetailPopupScript.Initialize (id, slotIndex, true);
				// This must run after cardID and bManager are set above, because OpenImmediate
				// reads both to find the card and its complete time.
				OpenImmediate ();
			}
			else
			{
				PlayerCardDetailPopupScript.Initialize (id, slotIndex, false);
			}
		}	
	}

	/// <summary>
	/// Works the same way as OpenPlayerCardDetail, but for the manager panel; it sets bManager to
	/// true and hides the player panel instead.
	/// </summary>
	public void OpenManagerCardDetail(long id, int slotIndex, bool bOpen = true)
	{
		bManager = true;

		gameObject.SetActive (true);
		obj_ImmediateCommit.SetActive (false);
		cardID = id;
		if( ManagerCardDetailPopupScript == null )
		{
			GameObject obj = Instantiate( Resource.Load<GameObject>( "Prefabs/TeamManaging/ManagerCardDetailPopup_Panel" ) ) as GameObject;
			if( obj != null )
			{
				obj.gameObject.transform.parent = this.transform;
				obj.gameObject.transform.localPosition = new Vector3 (274.0f, 33.0f, 0.0f);
				obj.transform.localScale = Vector3.one;
				obj.transform.localRotation = Quaternion.identity;
				ManagerCardDetailPopupScript = obj.GetComponent<ManagerCardDetailScript>();
			}
		}
		ManagerCardDetailPopupScript.gameObject.SetActive (bOpen);
		if(PlayerCardDetailPopupScript)
		{
			PlayerCardDetailPopupScript.gameObject.SetActive (false);
		}
		if(bOpen)
		{		
			if (TeamManagingMain.Instance.IsDevelop (id))
			{
				ManagerCardDetailPopupScript.Initialize (id, slotIndex, true);
				OpenImmediate ();
			}
			else
			{
				ManagerCardDetailPopupScript.Initialize (id, slotIndex, false);
			}
		}	
	}

	/// <summary>
	/// The selection screen is only hidden and cleared when no player change, manager change or
	/// compare mode is active. Afterwards the panel that matches bManager is reset.
	/// </summary>
	public void Close(bool bOpenAnotherPopup = false)
	{
		if (!TeamManagingMain.Instance.bPlayerChange && !TeamManagingMain.Instance.bManagerChange && !TeamManagingMain.Instance.bPlayerCompare) {
			TeamManagingMain.Instance.SelectionPlayerScript.ShowSelectionPlayer (false);
			TeamManagingMain.Instance.ClearSelectionCard ();
		}
		if (!bManager) {
			PlayerCardDetailPopupScript.ResetProcess ();
		} else {
			ManagerCardDetailPopupScript.ResetProcess ();
		}
		// With true, the selection screen reopens with false so that another popup can follow;
		// otherwise it reopens with true, and after a manager card the total team power is
		// recalculated.
		if (bOpenAnotherPopup) {
			TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize (false);
		} else {
			TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize (true);
			if (bManager) {
				TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower ();
			}
		}
		gameObject.SetActive (false);
	}

	#region UI Button RegisterDelegate
	void CloseButtonDown()
	{
		// While a tutorial is running, the popup only closes if Progress(false) returns true.
		if (TutorialManager.Instance.isRunning () == true && TutorialManager.Instance.Progress (false) == false)
		{
			return;
		}
		Close (false);
	}
	#endregion UI Button RegisterDelegate

	#region PreAndRule
	/// <summary>
	/// The cost and text are stored in fields so the later confirm and end-request steps use the
	/// same values that were shown in lb_cost.
	/// </summary>
	public void OpenImmediate()
	{
		if (bManager)
		{
			GameManager.ManagerInfo ManagerInfo = GameManager.Instance.GetMyManagerCardInfo (cardID);
			cost = GetChaguBall_TimeEnd (ManagerInfo.potentialCompleteTime, 1);
			contentText = GameManager.Instance.GetLocalizationSystemTxt (2544);
		}
		else
		{
			GameManager.PlayerInfo tmpPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo (cardID);
			cost = GetChaguBall_TimeEnd (tmpPlayerInfo.m_nEvolutionCompleteTime, 0);
			contentText = GameManager.Instance.GetLocalizationSystemTxt (1548);
		}
		obj_ImmediateCommit.SetActive (true);
		lb_cost.text = cost.ToString ();
	}

	void Click_ImmediateComplete()
	{
		// Passes this gameObject and the method name "ClickChargeBasicOK" as a string, along with
		// the cost and text stored by OpenImmediate.
		TeamManagingMain.Instance.OpenCostBasePopup (true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, contentText, string.Empty, cost, "ClickChargeBasicOK", false);
	}

	public void ClickChargeBasicOK()
	{
		TeamManagingMain.Instance.OpenCostBasePopup (false, CostCheckPopup.ChargeState.CHAGUBALL, gameObject, "0", string.Empty, 0, "0", false);

		if (bManager)
		{
			// Sends the cost worked out when OpenImmediate ran, not a fresh one, so it matches the
			// number the user saw.
			TeamManagingMain.Instance.ReaderSkillEnd (cardID, 1, cost);
		}
		else
		{
			TeamManagingMain.Instance.EvolutionEnd(cardID, 1, cost);
		}
	}

	public int GetChaguBall_TimeEnd(System.DateTime completeDate, int type)// type = 0 : 카드특훈, type = 1 : 팀장계발
	{
		// Gives the remaining seconds cut down to a whole number. For example, 90.7 s left gives
		// 90, and a complete time in the past gives a negative value and so a cost of 0.
		int remainTime = (int)(completeDate - GameManager.Instance.GetDateTimeNow()).TotalSeconds;
		if (remainTime > 0) {
			// Type 0 uses the EVOLUTION formula and type 1 uses COMMISSIONER; any other type falls
			// through and returns 0.
			switch(type) {
			case 0:
				return GameManager.Instance.GetInitImmediatelyCompleteFormula (GameManager.ImmediatelyCompleteType.EVOLUTION, remainTime);
			case 1:
				return GameManager.Instance.GetInitImmediatelyCompleteFormula (GameManager.ImmediatelyCompleteType.COMMISSIONER, remainTime);
			}
		}
		return 0;
	}

	/// <summary>
	/// Forwards to the manager panel only when the last detail opened was a manager card and that
	/// panel exists.
	/// </summary>
	public void IsManagerEffect(int potentialSlot)
	{
		if (bManager) 
		{
			if(ManagerCardDetailPopupScript)
			{
				ManagerCardDetailPopupScript.DevelopmentCompletionEffect (potentialSlot);
			}
		}
	}
	#endregion PreAndRule
}
