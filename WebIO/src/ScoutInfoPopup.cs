/*
 * Shows details for one scouter and what its next step costs. Open binds the preview list item to
 * the scouter, sets the titles and the current and next level text, and picks the cost. At the top
 * level (no next table row) both action buttons are hidden. During a level-up the cost is the ball
 * price to finish early; otherwise it is the gold price of the next level. ClickLevelUp uses that
 * cost to open a confirm popup, or asks for completion directly when a running level-up costs
 * nothing; Setcost lets list items update the cost while the popup is open.
 */
using UnityEngine;

public class ScoutInfoPopup : MonoBehaviour {
	public ScoutListItem selectScout; 

	public GameObject obj_LevelUpButton; 
	public UILabel[] lb_Title;
	public UILabel lb_ScoutAbility;
	public UILabel lb_CurrentInfo;
	public UILabel lb_NextInfo;
	
	public GameObject obj_Immediately;
	public UISprite img_Cost;
	public UILabel lb_cost;
	int nCost;

	public int CompletionCost { get { return nCost; } }

	public void Open(ScouterInfo scoutInfo)
	{
		// Init runs before Validate so the preview item is registered with the scouter and has its
		// sprite name set.
		selectScout.Init(scoutInfo);

		gameObject.SetActive(true);
		selectScout.Validate();
		foreach(UILabel label in lb_Title)
			label.text = scoutInfo.tableData.name;

		if(scoutInfo.Level == 1)
		{
			lb_CurrentInfo.text = GameManager.Instance.GetLocalizationSystemTxt(417);
		}
		else
		{
			lb_CurrentInfo.text = scoutInfo.tableData.explanation;
		}

		if(scoutInfo.nextTableData == null)
		{
			lb_NextInfo.text = GameManager.Instance.GetLocalizationSystemTxt(415);
			obj_LevelUpButton.SetActive(false);
			obj_Immediately.SetActive(false);
		}
		else
		{
			lb_NextInfo.text = scoutInfo.nextTableData.explanation;
			obj_LevelUpButton.SetActive(true);
			if(scoutInfo.IsLevelUp)
			{
				img_Cost.spriteName = "Popup_icon_ball_001";
				// The early-finish ball price depends on the level-up end time; list items keep
				// refreshing it each second through Setcost.
				nCost = TransferMarketMain.Instance.GetChaguBall_ScoutLevelUpEnd(scoutInfo.LevelUpTime);
				obj_Immediately.SetActive(true);
			}
			else
			{
				img_Cost.spriteName = "popup_icon_gold_001";
				nCost = scoutInfo.nextTableData.priceLevelUp;
				obj_Immediately.SetActive(false);
			}
		}
		lb_cost.text = nCost.ToString();

		lb_ScoutAbility.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(416), scoutInfo.Level, 20);
	}

	public void Close()
	{
		TransferMarketMain.Instance.popupMgr.Click_Cancel();
	}
	
	// 스카우터 상점 버튼
	public void ClickLevelUp()
	{
		if(!selectScout.Scouter.IsLevelUp)
		{
			// Mathf.Abs makes sure the popup always receives a cost that is not negative.
			TransferMarketMain.Instance.popupMgr.OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.SCOUT_LEVELUP, selectScout.Scouter.tableData.name, Mathf.Abs(nCost));
		}
		else
		{
			if(nCost == 0)
				TransferMarketMain.Instance.ReqScoutLevelUpEnd(selectScout.Scouter.Index - 1, 1);
			else
				TransferMarketMain.Instance.popupMgr.OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.SCOUT_LEVELUPCOMPLETION, string.Empty, Mathf.Abs(nCost));
		}
	}

	public void Setcost(int cost)
	{
		lb_cost.text = cost.ToString();
		nCost = cost;
	}
}
