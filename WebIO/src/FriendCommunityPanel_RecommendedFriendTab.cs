/*
 * Shows the recommended-friend list from GameManager as a five-row recycled window over a
 * draggable panel, and lets the player send a friend request from any row. The base class's
 * InitScroll sets the row spacing and base position and then calls UpdateScroll. UpdateScroll maps
 * the panel's drag offset to the first visible list index, stores it in mScrollIndex and refills
 * the five rows. The five public request handlers add their row offset to mScrollIndex to reach a
 * list entry, so they act on whatever the last refill showed.
 */
using UnityEngine;
using System;

public class FriendCommunityPanel_RecommendedFriendTab : FriendCommunityPanel_Tab
{
	public UIPanel		tabPanel;
	public GameObject[] friendListObj;
	public GameObject[]	stateInfoObj;
	public UISprite[]	emblemSprite;
	public UILabel[]	teamNameLabel;
	public UILabel[]	timeAfterLastLoginLabel;
	/// <summary>
	/// One card per row, filled by CreateMiniPlayerCard. UpdateScroll calls MakeCard on these, so
	/// CreateMiniPlayerCard has to run before the first refill.
	/// </summary>
	MiniPlayerCardBase[] miniPlayerCard;

	/// <summary>
	/// Local position of the top row. Entry n of the list sits n times mOffsetY below it.
	/// </summary>
	public Vector3		mBaseObjPos = Vector3.zero;

	protected override System.Collections.Generic.List<GameManager.MyFriendInfo> friendInfoList
	{
		get
		{
			return GameManager.Instance.myIngameFriendRecommendList;
		}
	}

	public void CreateMiniPlayerCard()
	{
		// Runs once per tab. Later calls see the array and do nothing, so the cards are not
		// duplicated.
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

		// The cast truncates toward zero. With mOffsetY 135, a drag of 300 gives 2 and a drag of
		// -100 gives 0. A drag of -135 or further gives a negative index, and the rows are left as
		// they are.
		int scrollIndex = (int)(diff / mOffsetY);
		if (scrollIndex < 0)
			return;

		scrollIndex = Mathf.Abs(scrollIndex);
		// Keeps the window inside the list. With 6 entries, an index of 2 becomes 1, so the rows
		// show entries 1 to 5. With fewer than 5 entries, the index becomes 0.
		if ((scrollIndex + 5) > this.friendInfoList.Count)
		{
			scrollIndex = Mathf.Max(0, this.friendInfoList.Count - 5);
		}

		// Skips the refill when the window has not moved. InitScroll sets mScrollIndex to -1, so
		// its call gets past this check.
		if (scrollIndex == mScrollIndex)
			return;
		// Entries from six before the window to six after its last row keep their profile
		// textures, and every other entry has its texture set to null. For index 10, entries 4 to
		// 20 are kept.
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

			if (info == null || idx >= this.friendInfoList.Count)
			{
				friendListObj[i].SetActive(false);
				friendListObj[i].transform.localPosition = mBaseObjPos;
				continue;
			}

			friendListObj[i].SetActive(true);
			// Places the row at the entry's own list position rather than its slot, so it moves
			// with the dragged content; entry 3 sits 405 below the base.
			friendListObj[i].transform.localPosition = new Vector3(mBaseObjPos.x, mBaseObjPos.y - (idx * mOffsetY), mBaseObjPos.z);

			
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(info.emblemIndex);
			if (emblem != null)
				emblemSprite[i].spriteName = "emblem_" + emblem.sprite_number.ToString();

			teamNameLabel[i].text = info.teamName;
			
			
			
			TimeSpan diffTime = now - info.lastLoginDate;
			// Shows the whole hours since last login, truncated, through localized format 2502.
			timeAfterLastLoginLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2502), (int)diffTime.TotalHours);

			stateInfoObj[i].SetActive(false);
			miniPlayerCard[i].MakeCard(info.representPlayerCardCode, info.representPlayerLevel);
		}

		tabPanel.Refresh();
	}

	void ClickRequestFriendButton(int index)
	{
		// Also rejects the -1 that mScrollIndex holds when UpdateScroll returned before any
		// refill.
		if (index < 0 || index >= friendInfoList.Count)
			return;

		// Both capacity checks come before the confirmation popup. A full friend list or a full
		// request list only shows a notice and sends nothing.
		if(GameManager.Instance.IsMyIngameFriendListFull == true)
		{
			OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3082), string.Empty, ( NormalPopup.Button btn ) =>
													{
														FriendCommunityPanel_Tab.popup.ClosePopup ();
													}
			);
			return;
		}

		if(GameManager.Instance.IsMyIngameFriendRequestListFull == true)
		{
			OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3108), string.Empty, ( NormalPopup.Button btn ) =>
			                                        {
				FriendCommunityPanel_Tab.popup.ClosePopup ();
			}
			           );
			return;
		}

		GameManager.MyFriendInfo getInfo = friendInfoList[index];

		OpenConfirmCancelPopup(string.Format(GameManager.Instance.GetLocalizationSystemTxt(2817), getInfo.teamName),
			string.Empty, ( NormalPopup.Button btn ) =>
		                       {
									FriendCommunityPanel_Tab.popup.ClosePopup();
									NetManager.Instance.InGameFriendAddRequest (delegate(bool result, int returnValue)
									                             {
		                              	// The list is rebuilt on every reply, success or failure,
		                              	// before the result popup opens.
		                              	ReinitScroll ();

										string text_send = GameManager.Instance.GetLocalizationSystemTxt(2818);
										// A failure code listed in the switch replaces the text
										// with the shown English message. Any other code keeps
										// localized text 2818.
										if(result == false)
										{
											switch(returnValue)
											{
											case 7402:
												text_send = "Count limit error";
												break;
											case 7404:
												text_send = "Already exists!";
												break;
											case 7403:
												text_send = "Count limit error!";
												break;
											case 7401:
												text_send = "Too many ingame friend requests";
												break;
											case 7406:
												text_send = "Cannot add yourself!";
												break;
											case 7405:
												text_send = "Cannot send ingame friend request!";
												break;
											}
										}

										FriendCommunityPanel_Tab.popup.OpenOkPopup(text_send,
					           string.Empty, delegate(NormalPopup.Button bt) {
					              	FriendCommunityPanel_Tab.popup.ClosePopup();
					                      		         	}
					           );

											}, getInfo.kakaoId);
											
		}, delegate(NormalPopup.Button btn)
		{
			FriendCommunityPanel_Tab.popup.ClosePopup();
		});
	}

	/// <summary>
	/// The button in row k maps to list entry mScrollIndex + k - 1.
	/// </summary>
	public void ClickRequestFriendButton1()
	{ ClickRequestFriendButton(mScrollIndex); }	
	
	public void ClickRequestFriendButton2()
	{ ClickRequestFriendButton(mScrollIndex + 1); }
	
	public void ClickRequestFriendButton3()
	{ ClickRequestFriendButton(mScrollIndex + 2); }
	
	public void ClickRequestFriendButton4()
	{ ClickRequestFriendButton(mScrollIndex + 3); }
	
	public void ClickRequestFriendButton5()
	{ ClickRequestFriendButton(mScrollIndex + 4); }
}
