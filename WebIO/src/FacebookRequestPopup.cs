/*
 * Shows a friend list popup for requesting tickets from friends. It uses a fixed pool of 12
 * recycled item objects in a scrolling grid, not one object per friend. OpenPopup copies the
 * game's friend list and clears each friend's send-ticket check, then either shows an empty state
 * or builds the list through OpenFreindList. Each frame, Update checks how far the first pooled
 * item moved; when a row scrolls past the top or bottom dummy, the row is moved to the other end,
 * the visual order array is rotated, the row counter changes and friend data is reassigned to the
 * pool. ClickSendTicket sends the checked friends' ids, and the result callback clears the checks
 * and refreshes the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookRequestPopup : MonoBehaviour
{
	private const int itemMaxCount = 12;

	public GameObject obj_EmptyFriend;

	public GameObject obj_ItemPanel;

	public GameObject[] obj_bonus;

	public GameObject obj_facebookConnect;

	public GameObject obj_moveFriend;

	public GameObject obj_sendTicket;

	public GameObject obj_moveFriend2;

	public UILabel lb_noFriendText;

	public UILabel[] lb_bonus;

	public UISprite img_bonus;

	public UIPanel panel_Item;

	public UIGrid grid_Item;

	public Transform tfTopDummy;

	public Transform tfBottomDummy;

	/// <summary>
	/// The popup's own copy of the game's friend list, sorted here; the send-ticket check flags
	/// live on the friend entries themselves.
	/// </summary>
	public List<GameManager.MyFriendInfo> myFriendList = new List<GameManager.MyFriendInfo>();

	/// <summary>
	/// Limit that CheckTicketCount applies to how many friends may be checked at once.
	/// </summary>
	public static int nTicketRequestMaxCount = 20;

	/// <summary>
	/// Pool of 12 list items, created once by Initialize and reused for every friend by rewriting
	/// their data and positions.
	/// </summary>
	private FacebookFriendPlayer[] DragPanelItem = new FacebookFriendPlayer[12];

	/// <summary>
	/// Maps visual position to pool index: entry 0 is the item now at the top, and
	/// UpdateDragPanelCardOrderIndex keeps the array a rotation of 0..11.
	/// </summary>
	private int[] DragPanelCardObjectOrderIndex = new int[12];

	/// <summary>
	/// World y of pool item 0 at the last sample, used by IsPananlItemMoving to tell the scroll
	/// direction.
	/// </summary>
	private float PrevMovePosition;

	private float DragPanelTopYPosition;

	private float DragPanelBottomYPosition;

	/// <summary>
	/// Row of myFriendList shown at visual position 0; the friend index for position i is this
	/// value times maxPerLine plus i.
	/// </summary>
	private int DragPanelRollCounter;

	private bool bFriendInitialize;

	private void Start()
	{
	}

	private void Update()
	{
		UpdateCardPosition();
	}

	public void OpenPopup()
	{
		base.gameObject.SetActive(true);
		myFriendList.Clear();
		// Clearing every check on open keeps CheckTicketCount and ClickSendTicket from counting
		// checks left from an earlier open.
		foreach (GameManager.MyFriendInfo myFacebookFriend in GameManager.Instance.myFacebookFriendList)
		{
			myFriendList.Add(myFacebookFriend);
			myFacebookFriend.bMultiCheck_SendTicket = false;
		}
		if (myFriendList.Count < 1)
		{
			obj_EmptyFriend.SetActive(true);
			obj_ItemPanel.SetActive(false);
			obj_sendTicket.SetActive(false);
			obj_moveFriend2.SetActive(false);
			if (KakaoManager.Instance.IsConnectedToFacebook)
			{
				obj_facebookConnect.SetActive(false);
				lb_noFriendText.text = GameManager.Instance.GetLocalizationSystemTxt(2701);
				if (GameManager.Instance.configShowInvite)
				{
					obj_moveFriend.SetActive(true);
					if (GameManager.Instance.configShowInviteReward)
					{
						obj_bonus[0].SetActive(true);
						img_bonus.spriteName = "MainLobby_Friend_icon_gold";
						img_bonus.MakePixelPerfect();
						foreach (UILabel label in lb_bonus)
						{
							label.gameObject.SetActive(true);
							label.text = "5000";
						}
					}
					else
					{
						obj_bonus[0].SetActive(false);
					}
				}
				else
				{
					obj_moveFriend.SetActive(false);
				}
			}
			else
			{
				obj_facebookConnect.SetActive(true);
				obj_moveFriend.SetActive(false);
				obj_sendTicket.SetActive(false);
				obj_bonus[0].SetActive(true);
				lb_noFriendText.text = GameManager.Instance.GetLocalizationSystemTxt(2702);
				img_bonus.spriteName = "MainLobby_Friend_icon_item_1";
				img_bonus.MakePixelPerfect();
			}
			return;
		}
		obj_sendTicket.SetActive(true);
		obj_facebookConnect.SetActive(false);
		obj_moveFriend.SetActive(false);
		obj_EmptyFriend.SetActive(false);
		if (GameManager.Instance.configShowInvite)
		{
			obj_moveFriend2.SetActive(true);
			if (GameManager.Instance.configShowInviteReward)
			{
				obj_bonus[1].SetActive(true);
				foreach (UILabel label in lb_bonus)
				{
					label.gameObject.SetActive(true);
					label.text = "5000";
				}
			}
			else
			{
				obj_bonus[1].SetActive(false);
			}
		}
		else
		{
			obj_moveFriend2.SetActive(false);
		}
		obj_ItemPanel.SetActive(true);
		obj_EmptyFriend.SetActive(false);
		OpenFreindList();
	}

	public void ClosePopup()
	{
		base.gameObject.SetActive(false);
	}

	private void OpenFreindList()
	{
		if (!bFriendInitialize)
		{
			Initialize();
		}
		SortList();
		// Resets the pool to identity order and row 0, so each open starts at the top of the
		// sorted list.
		for (int i = 0; i < 12; i++)
		{
			DragPanelItem[i].slotIndex = i;
			DragPanelCardObjectOrderIndex[i] = i;
		}
		DragPanelRollCounter = 0;
		grid_Item.Reposition();
		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
		grid_Item.Reposition();
		// Moves the drag panel back to its start so its offset matches a DragPanelRollCounter of
		// 0.
		panel_Item.transform.GetComponent<UIDraggablePanel>().ResetPosition();
		panel_Item.gameObject.transform.localPosition = new Vector3(0f, -5f, -1f);
	}

	private void Initialize()
	{
		for (int i = 0; i < 12; i++)
		{
			DragPanelItem[i] = CratePrefab();
			DragPanelItem[i].slotIndex = i;
			DragPanelCardObjectOrderIndex[i] = i;
		}
		bFriendInitialize = true;
	}

	private void UpdateCardPosition()
	{
		// 0 means no scroll work this frame, 1 means the items moved down and 2 means they moved
		// up.
		int moveDirection = IsPananlItemMoving();
		if (moveDirection == 0)
		{
			return;
		}
		if (moveDirection == 2)
		{
			// Scrolling up: once the top row passes above tfTopDummy, it is recycled below the
			// bottom row. Example with maxPerLine 3 and identity order: the bottom row starts at
			// order[9] and the new top is order[3]=3. The order becomes 3..11,0,1,2, and items 0
			// to 2 move one cellHeight below item 9.
			int topItem = DragPanelCardObjectOrderIndex[0];
			if (DragPanelItem[topItem].transform.position.y >= tfTopDummy.transform.position.y)
			{
				DragPanelBottomYPosition = DragPanelItem[DragPanelCardObjectOrderIndex[12 - grid_Item.maxPerLine]].transform.localPosition.y - grid_Item.cellHeight;
				UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[grid_Item.maxPerLine]);
				// The counter stops at the last row index, (Count - 1) / maxPerLine; with 25
				// friends and 3 per row that is 8.
				if ((myFriendList.Count - 1) / grid_Item.maxPerLine <= DragPanelRollCounter)
				{
					DragPanelRollCounter = (myFriendList.Count - 1) / grid_Item.maxPerLine;
				}
				else
				{
					DragPanelRollCounter++;
				}
				for (int i = 0; i < grid_Item.maxPerLine; i++)
				{
					// The moved row is taken as topItem..topItem+maxPerLine-1, which relies on each
					// row's items being contiguous in DragPanelItem.
					DragPanelItem[topItem + i].transform.localPosition = new Vector3(DragPanelItem[topItem + i].transform.localPosition.x, DragPanelBottomYPosition, DragPanelItem[topItem + i].transform.localPosition.z);
				}
			}
		}
		else if (moveDirection == 1)
		{
			// Stops recycling at the top of the list: the slotIndex that
			// UpdateDragPanelCardOrderCode writes to item 0 is the first visible friend index, so
			// 0 means row 0 is shown.
			if (DragPanelItem[0].slotIndex == 0)
			{
				return;
			}
			// Mirrors the upward case: the last row, starting at order position 12 - maxPerLine,
			// becomes the new order[0] once it falls below tfBottomDummy. It is placed one
			// cellHeight above the current top row.
			int bottomItem = DragPanelCardObjectOrderIndex[12 - grid_Item.maxPerLine];
			if (DragPanelItem[bottomItem].transform.position.y <= tfBottomDummy.transform.position.y)
			{
				DragPanelTopYPosition = DragPanelItem[DragPanelCardObjectOrderIndex[0]].transform.localPosition.y + grid_Item.cellHeight;
				UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[12 - grid_Item.maxPerLine]);
				DragPanelRollCounter--;
				if (DragPanelRollCounter < 0)
				{
					DragPanelRollCounter = 0;
				}
				for (int j = 0; j < grid_Item.maxPerLine; j++)
				{
					DragPanelItem[bottomItem + j].transform.localPosition = new Vector3(DragPanelItem[bottomItem + j].transform.localPosition.x, DragPanelTopYPosition, DragPanelItem[bottomItem + j].transform.localPosition.z);
				}
			}
		}
		// Data is reassigned on every frame the panel moves, not only when a row is recycled.
		UpdateDragPanelCardOrderCode();
		UpdateCardObjectData();
	}

	private void UpdateCardObjectData()
	{
		// Works in two passes. UpdateDragPanelCardOrderCode leaves the friend for visual position
		// i in DragPanelItem[i].friendInfo, and this pass hands it to the pool item order[i] that
		// actually sits at that position. Example: with order 3..11,0,1,2, the friend for position
		// 0 goes to item 3. Items with no friend are hidden.
		GameManager.MyFriendInfo[] friendsByItem = new GameManager.MyFriendInfo[12];
		for (int i = 0; i < 12; i++)
		{
			int orderIndex = DragPanelCardObjectOrderIndex[i];
			friendsByItem[orderIndex] = DragPanelItem[i].friendInfo;
		}
		int itemIndex = 0;
		while (itemIndex < 12)
		{
			if (friendsByItem[itemIndex] == null)
			{
				DragPanelItem[itemIndex].gameObject.SetActive(false);
			}
			else
			{
				DragPanelItem[itemIndex].gameObject.SetActive(true);
				DragPanelItem[itemIndex].SetFacebookPlayer(friendsByItem[itemIndex]);
			}
			itemIndex++;
		}
	}

	private void UpdateDragPanelCardOrderCode()
	{
		for (int i = 0; i < 12; i++)
		{
			// Positions past the end of the list get null, which hides those items; slotIndex
			// changes only when a friend exists.
			int friendIndex = DragPanelRollCounter * grid_Item.maxPerLine + i;
			if (myFriendList.Count > friendIndex)
			{
				GameManager.MyFriendInfo myFriendInfo = myFriendList[friendIndex];
				if (myFriendInfo != null)
				{
					DragPanelItem[i].friendInfo = myFriendInfo;
					DragPanelItem[i].slotIndex = friendIndex;
				}
				else
				{
					DragPanelItem[i].friendInfo = null;
				}
			}
			else
			{
				DragPanelItem[i].friendInfo = null;
			}
		}
	}

	private void UpdateDragPanelCardOrderIndex(int nextFirstCard)
	{
		// Sets order[i] to (nextFirstCard + i) mod 12, so nextFirstCard becomes position 0 and the
		// rest follow cyclically.
		for (int i = 0; i < 12; i++)
		{
			if (nextFirstCard + i > 11)
			{
				DragPanelCardObjectOrderIndex[i] = nextFirstCard + i - 12;
			}
			else
			{
				DragPanelCardObjectOrderIndex[i] = nextFirstCard + i;
			}
		}
	}

	private int IsPananlItemMoving()
	{
		// A list of 12 or fewer fits the pool, so no recycling is needed.
		if (myFriendList.Count <= 12)
		{
			return 0;
		}
		// A positive delta means item 0 moved down since the last sample. A jump of over 1 world
		// unit, such as a panel reset, only resamples. A change within 0.1 is treated as still and
		// not resampled, so slow movement adds up until it passes the threshold.
		float moveDelta = PrevMovePosition - DragPanelItem[0].transform.position.y;
		if (Mathf.Abs(moveDelta) > 1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 0;
		}
		if (moveDelta > 0.1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 1;
		}
		if (moveDelta < -0.1f)
		{
			PrevMovePosition = DragPanelItem[0].transform.position.y;
			return 2;
		}
		return 0;
	}

	private void SortList()
	{
		myFriendList.Sort(SortCompare);
	}

	private int SortCompare(GameManager.MyFriendInfo p1, GameManager.MyFriendInfo p2)
	{
		// Orders friends by sendTicketData ascending: both times are measured against now, so the
		// earlier time sorts first.
		double totalSeconds = (p1.sendTicketData - GameManager.Instance.GetDateTimeNow()).TotalSeconds;
		double totalSeconds2 = (p2.sendTicketData - GameManager.Instance.GetDateTimeNow()).TotalSeconds;
		if (totalSeconds == totalSeconds2)
		{
			return 0;
		}
		if (totalSeconds > totalSeconds2)
		{
			return 1;
		}
		if (totalSeconds < totalSeconds2)
		{
			return -1;
		}
		return 0;
	}

	private FacebookFriendPlayer CratePrefab()
	{
		// Instantiates the item prefab as a child of the grid with an identity local transform.
		GameObject friendObject = Resource.Load<GameObject>("Prefabs/SpecialMode/FriendPlayerObject");
		friendObject = UnityEngine.Object.Instantiate(friendObject) as GameObject;
		friendObject.transform.parent = grid_Item.transform;
		friendObject.transform.localPosition = Vector3.zero;
		friendObject.transform.localScale = Vector3.one;
		friendObject.transform.localRotation = Quaternion.identity;
		return friendObject.GetComponent<FacebookFriendPlayer>();
	}

	private void ClickConnectToFacebook()
	{
		// The invite callback only logs, and the popup closes at once without waiting for it.
		KakaoManager.Instance.InviteFriends(delegate(string p, bool s)
		{
			Debug.Log("invite");
		}, string.Empty);
		ClosePopup();
	}

	private void ClickInviteFriends()
	{
		// Makes the same call as ClickConnectToFacebook.
		KakaoManager.Instance.InviteFriends(delegate(string p, bool s)
		{
			Debug.Log("invite");
		}, string.Empty);
		ClosePopup();
	}

	private void ClickSendTicket()
	{
		// Collects the ids of checked friends; nothing is sent when none are checked.
		List<string> kakaoIds = new List<string>();
		foreach (GameManager.MyFriendInfo myFriend in myFriendList)
		{
			if (myFriend.bMultiCheck_SendTicket)
			{
				kakaoIds.Add(myFriend.kakaoId);
			}
		}
		if (kakaoIds.Count > 0)
		{
			Send_RequestTicket(kakaoIds);
		}
	}

	public void Send_RequestTicket(List<string> pubList)
	{
		// The waiting state is cleared when the result arrives, in ResultRequestTicket.
		GameManager.Instance.specialModeMapInstance.SetWaiting(true);
		NetManager.Instance.TicketRequestToFriend(ResultRequestTicket, pubList);
	}

	public void ResultRequestTicket(bool bSuccess, int resultValue)
	{
		// On failure the checks stay set and the list is not redrawn. On success the checks are
		// cleared, and the list is resorted and redrawn at the current scroll row.
		GameManager.Instance.specialModeMapInstance.SetWaiting(false);
		if (bSuccess)
		{
			foreach (GameManager.MyFriendInfo myFriend in myFriendList)
			{
				myFriend.bMultiCheck_SendTicket = false;
			}
			SortList();
			UpdateDragPanelCardOrderCode();
			UpdateCardObjectData();
		}
	}

	public bool CheckTicketCount()
	{
		int checkedCount = 0;
		foreach (GameManager.MyFriendInfo myFriend in myFriendList)
		{
			if (myFriend.bMultiCheck_SendTicket)
			{
				checkedCount++;
			}
		}
		// True while fewer than nTicketRequestMaxCount friends are checked: with a limit of 20, 19
		// checked gives true and 20 gives false.
		return checkedCount < nTicketRequestMaxCount;
	}
}
