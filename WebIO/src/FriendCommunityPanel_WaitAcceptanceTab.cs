/*
 * Shows the received friend requests from GameManager as a five-row recycled window and lets the
 * player accept or decline each one. Scrolling works as in the base class: InitScroll sets the
 * spacing and calls UpdateScroll, which maps the drag offset to mScrollIndex and refills the rows.
 * Each accept or decline handler adds its row offset to mScrollIndex and asks for confirmation. It
 * then sends the choice to the server and, on success, rebuilds the list and shows a result popup.
 */
using UnityEngine;
using System;

public class FriendCommunityPanel_WaitAcceptanceTab : FriendCommunityPanel_Tab
{
	public UIPanel		tabPanel;
	public GameObject[] friendListObj;
	public GameObject[]	stateInfoObj;
	public UISprite[]	emblemSprite;
	public UILabel[]	teamNameLabel;
	public UILabel[]	timeAfterLastLoginLabel;
	/// <summary>
	/// Per-row cards, created by CreateMiniPlayerCard and filled on each refill.
	/// </summary>
	MiniPlayerCardBase[] miniPlayerCard;
	
	public Vector3		mBaseObjPos = Vector3.zero;

	protected override System.Collections.Generic.List<GameManager.MyFriendInfo> friendInfoList
	{
		get
		{
			return GameManager.Instance.myIngameFriendRecvList;
		}
	}

	public void CreateMiniPlayerCard()
	{
		// Must run before the first UpdateScroll, which calls MakeCard on each card. Repeated
		// calls do nothing.
		if (miniPlayerCard == null)
		{
			miniPlayerCard = new MiniPlayerCardBase[5];
			
			GameObject obj = Resource.Load<GameObject>("Prefabs/MiniPlayerCardBase");
			
			for (int i = 0 ; i < 5 ; i++)
			{
				GameObject c = Instantiate(obj) as GameObject;
				
				c.transform.parent = friendListObj[i].transform;
				c.transform.localPosition = new Vector3(-480, -59.0f, 0.0f);
				c.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
				c.transform.localRotation = Quaternion.identity;
				
				miniPlayerCard[i] = c.GetComponent<MiniPlayerCardBase>();
			}
		}
	}
	
	public override void UpdateScroll()
	{
		float diff = this.friendDraggablePanel.gameObject.transform.localPosition.y - mScrollBaseY;
		
		// A drag of 500 gives 500 / 135 = 3.7, truncated to 3. A drag of 135 or more in the
		// negative direction gives a negative index, and the method returns without a refill.
		int scrollIndex = (int)(diff / mOffsetY);
		if (scrollIndex < 0)
			return;
		
		scrollIndex = Mathf.Abs(scrollIndex);
		// With 4 entries, the window is pinned to 0 and the unused fifth row is hidden below.
		if ((scrollIndex + 5) > this.friendInfoList.Count)
		{
			scrollIndex = Mathf.Max(0, this.friendInfoList.Count - 5);
		}
		
		if (scrollIndex == mScrollIndex)
			return;
		// Entries outside the range from six before the window to six after it lose their profile
		// textures. Index 0 keeps entries 0 to 10.
		int invalidRangeStart = scrollIndex - (6);
		int invalidRangeEnd = scrollIndex + 4 + (6);

		for (int i = 0; i < this.friendInfoList.Count; ++i)
		{
			if (invalidRangeStart <= i && invalidRangeEnd >= i)
				continue;

			GameManager.MyFriendInfo info = this.friendInfoList[i];
			info.profileTexture = null;
		}
		
		mScrollIndex = scrollIndex;
		
		DateTime now = GameManager.Instance.GetDateTimeNow();
		
		for (int i = 0 ; i < 5 ; i++)
		{
			int idx = i + scrollIndex;
			GameManager.MyFriendInfo info = GetFriendInfo(idx);

			// Slots past the end of the list are hidden and parked at the base position.
			if (info == null || idx >= this.friendInfoList.Count)
			{
				friendListObj[i].SetActive(false);
				friendListObj[i].transform.localPosition = mBaseObjPos;
				continue;
			}
			
			friendListObj[i].SetActive(true);
			// Rows follow the entry's list position, so entry 2 sits 270 below the base.
			friendListObj[i].transform.localPosition = new Vector3(mBaseObjPos.x, mBaseObjPos.y - (idx * mOffsetY), mBaseObjPos.z);
			
			
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(info.emblemIndex);
			if (emblem != null)
				emblemSprite[i].spriteName = "emblem_" + emblem.sprite_number.ToString();
			
			teamNameLabel[i].text = info.teamName;
			
			
			
			TimeSpan diffTime = now - info.lastLoginDate;
			timeAfterLastLoginLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2502), (int)diffTime.TotalHours);

			stateInfoObj[i].SetActive(false);
			miniPlayerCard[i].MakeCard(info.representPlayerCardCode, info.representPlayerLevel);
		}
		
		tabPanel.Refresh();
	}
	
	void ClickFriendAcceptButton(int index, bool accept)
	{
		// Rejects the -1 that mScrollIndex holds before the first refill, and any slot beyond the
		// list.
		if (index < 0 || index >= friendInfoList.Count)
			return;
		
		// Only accepting checks the friend limit. Declining goes ahead even with a full list.
		if(accept == true){
			if(GameManager.Instance.IsMyIngameFriendListFull == true)
			{
				OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3082), string.Empty, ( NormalPopup.Button btn ) =>
				            {
					FriendCommunityPanel_Tab.popup.ClosePopup ();
				}
				);
				return;
			}
		}
		
		GameManager.MyFriendInfo getInfo = friendInfoList[index];
		
		// All texts are resolved before the popup opens, and the callbacks capture these strings
		// together with accept.
		string text1_yes = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2813), getInfo.teamName);
		string text1_no = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2814), getInfo.teamName);

		string text3_yes = GameManager.Instance.GetLocalizationSystemTxt(2815);
		string text3_no = GameManager.Instance.GetLocalizationSystemTxt(2816);
		string text_already_full = GameManager.Instance.GetLocalizationSystemTxt(3084);

		OpenConfirmCancelPopup(accept ? text1_yes : text1_no,
		                       string.Empty, ( NormalPopup.Button btn ) =>
		                       {
			// The confirm popup is closed before the request is sent, so the shared popup is free
			// for the result.
			FriendCommunityPanel_Tab.popup.ClosePopup();
			NetManager.Instance.InGameFriendAcceptOrDeclineRequest (
				                              	delegate(bool result, int returnValue) 
				                              	{
													// Only a successful reply rebuilds the scroll area
													// from the current list and shows text 2815 for
													// accept or 2816 for decline.
													if(result) 
													{
						                              	ReinitScroll (); 
						                              	FriendCommunityPanel_Tab.popup.OpenOkPopup(accept ? text3_yes : text3_no,
						                  				                                              		string.Empty, delegate(NormalPopup.Button  bt) {
						                  				                                              			FriendCommunityPanel_Tab.popup.ClosePopup();				                  				                                              		
						                  				                                              		}
						                  				                                              		);
													}
													else{
														// Failure code 1 shows text 3084. Any other failure
														// code opens no popup.
														if(returnValue == 1){
															FriendCommunityPanel_Tab.popup.OpenOkPopup(text_already_full,
						                  				                                              		string.Empty, delegate(NormalPopup.Button  bt) {
						                  				                                              			FriendCommunityPanel_Tab.popup.ClosePopup();				                  				                                              		
						                  				                                              		}
						                  				                                              		);
														}
													}
												}, 
		                              getInfo.kakaoId, accept);
			
		}, delegate(NormalPopup.Button btn)
		{
			FriendCommunityPanel_Tab.popup.ClosePopup();
		});
	}
	
	/// <summary>
	/// Each row has an accept handler and a decline handler, both mapping row k to entry
	/// mScrollIndex + k - 1.
	/// </summary>
	public void ClickFriendAcceptButton1()
	{ ClickFriendAcceptButton(mScrollIndex, true); }	
	
	public void ClickFriendDeclineButton1()
	{ ClickFriendAcceptButton(mScrollIndex, false); }
	
	
	public void ClickFriendAcceptButton2()
	{ ClickFriendAcceptButton(mScrollIndex + 1, true); }
	
	public void ClickFriendDeclineButton2()
	{ ClickFriendAcceptButton(mScrollIndex + 1, false); }
	
	
	public void ClickFriendAcceptButton3()
	{ ClickFriendAcceptButton(mScrollIndex + 2, true); }
	
	public void ClickFriendDeclineButton3()
	{ ClickFriendAcceptButton(mScrollIndex + 2, false); }
	
	
	public void ClickFriendAcceptButton4()
	{ ClickFriendAcceptButton(mScrollIndex + 3, true); }
	
	public void ClickFriendDeclineButton4()
	{ ClickFriendAcceptButton(mScrollIndex + 3, false); }
	
	
	public void ClickFriendAcceptButton5()
	{ ClickFriendAcceptButton(mScrollIndex + 4, true); }
	
	public void ClickFriendDeclineButton5()
	{ ClickFriendAcceptButton(mScrollIndex + 4, false); }

}
