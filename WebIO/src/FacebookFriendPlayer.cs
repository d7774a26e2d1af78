/*
 * Fills one friend row in a ticket-request list. It shows the friend's profile image and names,
 * the 24-hour send cooldown and a checkbox. The profile image is cached in friendInfo. Until it
 * loads, a default texture is shown, and it is fetched asynchronously only when the friend's image
 * is public. UpdateTicketTimer recomputes the cooldown label. It keeps Update running each frame
 * only while less than a minute remains. Sending a request shows the map's waiting state until the
 * network result returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookFriendPlayer : MonoBehaviour
{
	public int slotIndex;

	public GameManager.MyFriendInfo friendInfo;
	public UITexture tex_FacebookImage;
	public UILabel lb_UserName;
	public UILabel lb_TeamName;
	public UILabel lb_btnLabel;
	public UIButton btn_RequestTicket;
	public UICheckbox check_RequestTicket;
	public GameObject obj_Select;
	public GameObject obj_disable;

	bool bRequestTicket = false;
	bool bCheck = false;
	/// <summary>
	/// True only in the final-minute branch of UpdateTicketTimer, so the per-frame refresh happens
	/// only then.
	/// </summary>
	bool bTimer = false;

	private void Start()
	{
	}

	private void Update()
	{
		if (bTimer)
		{
			UpdateTicketTimer();
		}
	}

	public void Click_RequestTicket()
	{
	}

	public void SetFacebookPlayer(GameManager.MyFriendInfo fInfo)
	{
		friendInfo = fInfo;
		if (fInfo.profileTexture != null)
		{
			this.tex_FacebookImage.mainTexture = fInfo.profileTexture;
		}
		else
		{
			// The default texture is stored into friendInfo, so later rows reuse it unless the
			// load replaces it.
			fInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
			this.tex_FacebookImage.mainTexture = KakaoImageManager.Instance.baseProfileTexture;

			if (fInfo.bPublicProfileImage)
			{
				KakaoImageManager.Instance.LoadImage(fInfo.kakaoProfileImageURL, LoadProfileTexture, slotIndex.ToString(), true);
			}
		}

		this.lb_UserName.text = string.Format("{0}", fInfo.kakaoNickName);
		this.lb_TeamName.text = string.Format("{0}", fInfo.teamName);
		UpdateTicketTimer();
	}

	private void LoadProfileTexture(string param, Texture2D texture)
	{
		// Unity's overloaded equality makes this true after the row is destroyed, so a late
		// callback does nothing.
		if (this == null || friendInfo == null)
		{
			return;
		}
		Debug.Log(string.Format("katalk nick : {0}", this.friendInfo.kakaoNickName));

		// The result is ignored while the row is inactive, so friendInfo keeps the default
		// texture.
		if (!base.gameObject.activeSelf)
		{
			return;
		}

		this.tex_FacebookImage.gameObject.SetActive(true);
		this.tex_FacebookImage.mainTexture = texture;
		friendInfo.profileTexture = texture;
	}

	public void UpdateTicketTimer()
	{
		// 24시간 체크
		bTimer = false;
		// Time left is send time plus 24 hours minus now. For example, a ticket sent 10 hours ago
		// leaves 14 hours.
		TimeSpan tempTime = friendInfo.sendTicketData - GameManager.Instance.GetDateTimeNow() + new TimeSpan(24, 0, 0);
		if (tempTime.TotalSeconds > 0)
		{
			obj_disable.SetActive(true);
			// Update Timer..
			if (tempTime.TotalHours > 1)
			{
				// More than an hour shows whole hours; 14.5 hours shows 14. Between one and 60
				// minutes shows whole minutes. Between one and 60 seconds shows seconds and keeps
				// the per-frame update running.
				lb_btnLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2704), (int)tempTime.TotalHours);
			}
			else if (tempTime.TotalMinutes > 1)
			{
				lb_btnLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2705), (int)tempTime.TotalMinutes);
			}
			else if (tempTime.TotalSeconds > 1)
			{
				lb_btnLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2706), (int)tempTime.TotalSeconds);
				bTimer = true;
			}
			// During the cooldown the checkbox is cleared, but friendInfo's multi-check flag is
			// left as it was.
			check_RequestTicket.isChecked = false;
		}
		else
		{
			obj_disable.SetActive(false);
			lb_btnLabel.text = string.Empty;
			// Once the cooldown has passed, the checkbox shows the stored multi-check choice.
			check_RequestTicket.isChecked = friendInfo.bMultiCheck_SendTicket;
		}
	}

	public void Send_RequestTicket(string pubID)
	{
		GameManager.Instance.specialModeMapInstance.SetWaiting(true);
		List<string> friendsPids = new List<string>();
		friendsPids.Add(pubID);

		// Sends a list holding just this one ID. ResultRequestTicket clears the waiting state.
		NetManager.Instance.TicketRequestToFriend(ResultRequestTicket, friendsPids);
	}

	public void ResultRequestTicket(bool bSuccess, int resultValue)
	{
		GameManager.Instance.specialModeMapInstance.SetWaiting(false);
		if (bSuccess)
		{
			UpdateTicketTimer();
		}
	}

	public void OnActivate(bool isActive)
	{
		// The check is kept only when the popup's CheckTicketCount allows it. Otherwise the box is
		// forced back to unchecked.
		if (isActive == true && GameManager.Instance.specialModeMapInstance.facebookRequestPopup.CheckTicketCount())
		{
			// Check 되었으면 단지 ActiveInfo만 저장하고 보내지는 않는다.
			friendInfo.bMultiCheck_SendTicket = true;
		}
		else
		{
			friendInfo.bMultiCheck_SendTicket = false;
		}
		check_RequestTicket.isChecked = friendInfo.bMultiCheck_SendTicket;
	}
}
