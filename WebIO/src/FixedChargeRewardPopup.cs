using System;
using UnityEngine;

/// <summary>
/// Lobby notice that today's reward of a fixed-charge pass (cash or gold, 30 days) has been paid.
/// NetManager sends the reward request at login; this popup only tells the player, clears the
/// flag and lets the lobby go on with its popup chain.
/// </summary>
public class FixedChargeRewardPopup : MonoBehaviour
{
	public UISprite iconSprite;
	public UILabel titleLabel;
	public UILabel remainDayLabel;

	private bool bCash;

	public void SetInfo(bool isCash)
	{
		bCash = isCash;
		GameManager gm = GameManager.Instance;
		DateTime endDate = isCash ? gm.fixedChargeEndDateCash : gm.fixedChargeEndDateGold;

		// 남은 일수는 오늘을 포함한다: 마지막 날이면 1
		DateTime today = gm.GetDateTimeNow().Date;
		int remainDays = Mathf.Max(0, (endDate.Date - today).Days + 1);

		if (iconSprite != null)
			iconSprite.spriteName = isCash ? "Popup_icon_ball_001" : "popup_icon_gold_001";
		if (titleLabel != null)
			titleLabel.text = gm.GetLocalizationSystemTxt(isCash ? 1727 : 1728);
		if (remainDayLabel != null)
			remainDayLabel.text = remainDays.ToString();
	}

	void ClickOkButton()
	{
		if (bCash)
			GameManager.Instance.fixedChargeCashIsRewardPopup = false;
		else
			GameManager.Instance.fixedChargeGoldIsRewardPopup = false;

		gameObject.SetActive(false);

		// 다음 팝업 (골드 보상이 남았으면 그것부터)
		MainLobby mainLobby = transform.parent != null ? transform.parent.GetComponent<MainLobby>() : null;
		if (mainLobby != null)
			mainLobby.ShowPopups();
	}
}
