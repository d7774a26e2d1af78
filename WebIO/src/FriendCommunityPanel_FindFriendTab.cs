/*
 * Runs the in-game friend search tab, showing results from
 * GameManager.Instance.myIngameFriendSearchList in five reusable rows and sending friend requests
 * for them. ClickSearchFriendButton rejects names already known locally, then asks NetManager for
 * a search, after which ReinitScroll redraws the rows. UpdateScroll maps the panel position to the
 * first visible result and fills each row's emblem, team name, last-login hours and mini player
 * card. The five ClickRequestFriendButton handlers map a row to a list index and send a request
 * after a confirmation popup. CreateMiniPlayerCard has to run before UpdateScroll, which uses the
 * cards it creates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FriendCommunityPanel_FindFriendTab : FriendCommunityPanel_Tab
{
	public UIPanel tabPanel;

	public GameObject[] friendListObj;
	
	public GameObject[] stateInfoObj;
	public UISprite[]	emblemSprite;
	public UILabel[]	teamNameLabel;

	public UILabel[]	timeAfterLastLoginLabel;

	public UIInput findNameInput;

	public Vector3 mBaseObjPos = Vector3.zero;

	MiniPlayerCardBase[] miniPlayerCard = null;
	/// <summary>
	/// Creates one mini player card per row, and only once, since a second call finds the array
	/// non-null. Each card is parented to its row at a fixed offset and scaled to 0.65.
	/// </summary>
	public void CreateMiniPlayerCard()
	{
		if (miniPlayerCard == null)
		{
			miniPlayerCard = new MiniPlayerCardBase[5];
			var mPrefab = Resource.Load<GameObject>("Prefabs/MiniPlayerCardBase");

			for (int i = 0; i < 5; i++)
			{
				GameObject obj = GameObject.Instantiate(mPrefab) as GameObject;
				obj.transform.parent = friendListObj[i].transform;
				obj.transform.localPosition = new Vector3(-480, -59, 0);
				obj.transform.localScale = new Vector3(0.65f, 0.65f, 1);
				obj.transform.localRotation = Quaternion.identity;

				miniPlayerCard[i] = obj.GetComponent<MiniPlayerCardBase>();
			}
		}	
	}

	protected override List<GameManager.MyFriendInfo> friendInfoList
	{
		get { return GameManager.Instance.myIngameFriendSearchList; }
	}

	public override void UpdateScroll()
	{
		float localPosY = friendDraggablePanel.gameObject.transform.localPosition.y;
		float moveY = localPosY - mScrollBaseY;
		// Same mapping as the Facebook tab: moveY / mOffsetY, truncated, gives the first visible
		// index, then it is clamped so five rows fit; e.g. with 3 results it is always 0.
		int passCount = (int)(moveY / mOffsetY);
		
		if ( passCount < 0)
			return;

		passCount = Mathf.Abs(passCount);
		if( passCount+5 > friendInfoList.Count )
		{
			passCount = Mathf.Max(0,friendInfoList.Count-5);
		}
		
		if( passCount == mScrollIndex )
			return;

		// Only indexes passCount-6 through passCount+10 keep their profile texture; the rest are
		// cleared.
		var tc1 = passCount - 6;
		var tc2 = passCount + 4 + 6;
		for (int i = 0; i < friendInfoList.Count; i++)
		{
			if (i >= tc1 && i <= tc2)
				continue;

			var fi = friendInfoList[i];
			fi.profileTexture = null;
		}

		mScrollIndex = passCount;
		
		var now = GameManager.Instance.GetDateTimeNow();

		for ( int a =0; a < 5; ++a)
		{
			int index = a + passCount;
			GameManager.MyFriendInfo getInfo = GetFriendInfo(index);
			if ( getInfo == null )
			{
				friendListObj[a].SetActive(false);
				friendListObj[a].transform.localPosition = mBaseObjPos;
				continue;
			}
			else
			{
				friendListObj[a].SetActive(true);
				// Rows are placed at their absolute list position inside the dragged panel, index
				// times mOffsetY below mBaseObjPos.
				friendListObj[a].transform.localPosition = new Vector3(mBaseObjPos.x, mBaseObjPos.y - index * mOffsetY, mBaseObjPos.z);
			}

			GameManager.Emblem group = GameManager.Instance.GetEmblemTable (getInfo.emblemIndex);
			if (group != null )
			{
				emblemSprite[a].spriteName = "emblem_" + group.sprite_number.ToString();
			}
			teamNameLabel[a].text = getInfo.teamName;
			
			// Hours since last login are truncated; e.g. 49.9 hours shows as 49 in the text with
			// id 2502.
			TimeSpan tsHours = now - getInfo.lastLoginDate;		
			timeAfterLastLoginLabel[a].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2502), (int)tsHours.TotalHours);

			stateInfoObj[a].SetActive(false);

			// Depends on CreateMiniPlayerCard having filled miniPlayerCard; the card shows the
			// result's representative player code and level.
			miniPlayerCard[a].MakeCard(getInfo.representPlayerCardCode, getInfo.representPlayerLevel);
		}
		tabPanel.Refresh();
	}
	
	/// <summary>
	/// index is a position in the search list, and out-of-range values, such as a row button past
	/// the end of a short list, do nothing. Both list-full checks run before the confirmation
	/// popup, so the user gets a message and no request is sent.
	/// </summary>
	void	ClickRequestFriendButton(int index)
	{
		if ( index < 0 || index >= friendInfoList.Count )
			return;
		
		if (GameManager.Instance.IsMyIngameFriendListFull == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3082), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}

		
		if (GameManager.Instance.IsMyIngameFriendRequestListFull == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3108), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}

		GameManager.MyFriendInfo getInfo = friendInfoList[index];

		OpenConfirmCancelPopup(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2817), getInfo.teamName), string.Empty,  (btn) =>
		                       {
			popup.ClosePopup();

			// After the server answers, the rows are rebuilt with ReinitScroll and a result popup
			// opens; the failure codes listed below replace the text with a fixed English message.
			NetManager.Instance.InGameFriendAddRequest((success, errorCode) =>
			                                           {
				ReinitScroll();

				string str = GameManager.Instance.GetLocalizationSystemTxt(2818);
				if (success == false)
				{
					switch (errorCode) 
					{
						case 7402:
							str = "Count limit error";
							break;
						case 7404:
							str = "Already exists!";
							break;
						case 7403:
							str = "Count limit error!";
							break;
						case 7401:
							str = "Too many ingame friend requests";
							break;
						case 7406:
							str = "Cannot add yourself!";
							break;
						case 7405:
							str = "Cannot send ingame friend request!";
							break;
					}
				}
				popup.OpenOkPopup(str, string.Empty, (bt) => {popup.ClosePopup();});
			}, getInfo.kakaoId);
		}, (btn) => {popup.ClosePopup();});


	}
	
	/// <summary>
	/// Button N requests list entry mScrollIndex + N - 1, because mScrollIndex is the index shown
	/// in the first row.
	/// </summary>
	public void ClickRequestFriendButton1()
	{
		ClickRequestFriendButton(mScrollIndex);
	}
	public void ClickRequestFriendButton2()
	{
		ClickRequestFriendButton(mScrollIndex+1);
	}
	public void ClickRequestFriendButton3()
	{
		ClickRequestFriendButton(mScrollIndex+2);
	}
	public void ClickRequestFriendButton4()
	{
		ClickRequestFriendButton(mScrollIndex+3);
	}
	public void ClickRequestFriendButton5()
	{
		ClickRequestFriendButton(mScrollIndex+4);
	}
	/// <summary>
	/// Checks run in order and stop at the first match: empty input, own team name, then names in
	/// the Facebook, in-game, sent-request, received-request and recommended lists. Every
	/// comparison ignores case, so ABC matches abc.
	/// </summary>
	public void ClickSearchFriendButton()
	{

		if ( string.IsNullOrEmpty(findNameInput.text) )
			return;

		if (string.Compare(findNameInput.text, GameManager.Instance.myTeamName, true) == 0)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3038), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}

		if (GameManager.Instance.myFacebookFriendList.Exists(info => string.Compare(info.teamName, findNameInput.text, true) == 0) == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3078), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}

		if (GameManager.Instance.myIngameFriendList.Exists(info => string.Compare(info.teamName, findNameInput.text, true) == 0) == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3078), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}
		
		if (GameManager.Instance.myIngameFriendReqList.Exists(info => string.Compare(info.teamName, findNameInput.text, true) == 0) == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3079), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}
		
		if (GameManager.Instance.myIngameFriendRecvList.Exists(info => string.Compare(info.teamName, findNameInput.text, true) == 0) == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3080), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}
		
		if (GameManager.Instance.myIngameFriendRecommendList.Exists(info => string.Compare(info.teamName, findNameInput.text, true) == 0) == true)
		{
			OpenOkPopup( GameManager.Instance.GetLocalizationSystemTxt(3083), string.Empty, (btn) => {popup.ClosePopup();});
			return;
		}

		NetManager.Instance.InGameFriendSearchRequest((success, index) => 
		{
			// A failed search changes nothing on screen; on success a second argument of 0 hides
			// the no-result object, any other value shows it, and the rows are rebuilt.
			if (success == true)
			{
				if( index == 0 )
					FriendCommunityPanel.Instance.makeFriendsTab.noFindResultParentObj.SetActive(false);
				else 
					FriendCommunityPanel.Instance.makeFriendsTab.noFindResultParentObj.SetActive(true);

				ReinitScroll();
			}
		}, findNameInput.text);
		
	}
}
