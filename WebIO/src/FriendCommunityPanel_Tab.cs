/*
 * Base for the friend-community tabs: holds the scroll state that the subclasses' UpdateScroll
 * reads, sizes the scrollable area, and turns row buttons into list actions. A subclass supplies
 * friendInfoList and UpdateScroll. InitScroll, or ReinitScroll after the list changes, recomputes
 * the content size and then calls UpdateScroll. Row handlers add a slot offset to mScrollIndex,
 * check the index against the current list, and then show team info, send social points, start a
 * friendly match or open a popup. Every tab shares one static NormalPopup, created on first use
 * and moved under whichever tab opens it.
 */
using UnityEngine;
using System;

public abstract class FriendCommunityPanel_Tab : MonoBehaviour
{
	protected bool				mScrollInitialized = false;
	/// <summary>
	/// First list index shown in the top row. It is -1 after InitScroll until UpdateScroll fills
	/// the rows.
	/// </summary>
	public int					mScrollIndex = 0;
	/// <summary>
	/// Panel y at the first initialization. Drag offsets are measured from it.
	/// </summary>
	protected float				mScrollBaseY = 0.0f;
	protected float				mOffsetY = 0.0f;
	public GameObject			friendDummyObj;
	public UIDraggablePanel		friendDraggablePanel;
	public BoxCollider			friendScrollBoxCollider;
	public EnemyTeamInfoPopup	friendTeamInfoPopup;
	/// <summary>
	/// Static, so every tab instance uses the same popup.
	/// </summary>
	public static NormalPopup	popup = null;
	protected abstract System.Collections.Generic.List<GameManager.MyFriendInfo> friendInfoList { get; }
	public abstract void UpdateScroll();
	
	public virtual void InitScroll(bool isReinitializing = false)
	{
		// Without the reinit flag this runs only once. ReinitScroll passes true to redo the
		// sizing.
		if (mScrollInitialized && isReinitializing == false)
			return;
		
		mScrollInitialized = true;
		
		mOffsetY = 135.0f;
		mScrollIndex = -1;
		
		// Keeps the base from the first call, so a reinit does not treat the current drag position
		// as zero offset.
		if (isReinitializing == false)
			mScrollBaseY = this.friendDraggablePanel.gameObject.transform.localPosition.y;

		// Content height is 135 per entry with a floor of 472: 2 entries give 472 and 10 give
		// 1350. The collider is made twice that height.
		float heightSize = Mathf.Max(472.0f, (this.friendInfoList.Count * mOffsetY));
		this.friendDummyObj.transform.localScale = new Vector3(1.0f, heightSize, 1.0f);
		this.friendScrollBoxCollider.size = new Vector3(this.friendScrollBoxCollider.size.x, this.friendDummyObj.transform.localScale.y * 2f, this.friendScrollBoxCollider.size.z);
		
		UpdateScroll();
	}
	
	public void ReinitScroll()
	{
		this.InitScroll(true);
	}

	protected GameManager.MyFriendInfo GetFriendInfo(int scrollIndex)
	{
		int realIndex = scrollIndex;

		// Returns null past the end of the list. The UpdateScroll methods shown pass only indices
		// of zero or more.
		if (realIndex >= this.friendInfoList.Count)
			return null;

		return this.friendInfoList[realIndex];
	}

	protected void ShowFriendTeamInfo(int index)
	{
		if (index < 0 || index >= this.friendInfoList.Count)
			return;
		
		GameManager.MyFriendInfo getInfo = this.friendInfoList[index];
		
		var t = getInfo.teamName;
		
		// Passes the one-based position, index + 1, as the second argument.
		this.friendTeamInfoPopup.OpenPopup (0, index + 1, t, getInfo.kakaoId, 0, getInfo.teamPower, false);
	}
	
	
	protected void ClickFriendTeamInfoButton1()
	{ ShowFriendTeamInfo(mScrollIndex); }
	
	protected void ClickFriendTeamInfoButton2()
	{ ShowFriendTeamInfo(mScrollIndex + 1); }
	
	protected void ClickFriendTeamInfoButton3()
	{ ShowFriendTeamInfo(mScrollIndex + 2); }
	
	protected void ClickFriendTeamInfoButton4()
	{ ShowFriendTeamInfo(mScrollIndex + 3); }
	
	protected void ClickFriendTeamInfoButton5()
	{ ShowFriendTeamInfo(mScrollIndex + 4); }

	protected virtual void SendSocialPoint(int index)
	{
		if (index < 0 || index >= this.friendInfoList.Count)
			return;
		
		GameManager.MyFriendInfo getInfo = friendInfoList[index];

		DateTime now = GameManager.Instance.GetDateTimeNow();
		TimeSpan diff = now - getInfo.lastSendSocialPointDate;
		// Returns silently, with no popup, until socialCycleTime seconds have passed since the
		// last send to this friend.
		if (diff.TotalSeconds < FriendCommunityPanel.socialCycleTime)
			return;

		OpenConfirmCancelPopup (string.Format(GameManager.Instance.GetLocalizationSystemTxt(3030), getInfo.teamName),
			string.Empty, delegate(NormalPopup.Button btn) {
			popup.ClosePopup ();
			FriendCommunityPanel.Instance.SendSocialPointToInGameFriend (getInfo);

		}, delegate(NormalPopup.Button btn) {
			popup.ClosePopup ();

		});
	}

	void ClickSendSocialPointButton1()
	{ SendSocialPoint(mScrollIndex); }
	
	void ClickSendSocialPointButton2()
	{ SendSocialPoint(mScrollIndex + 1); }
	
	void ClickSendSocialPointButton3()
	{ SendSocialPoint(mScrollIndex + 2); }
	
	void ClickSendSocialPointButton4()
	{ SendSocialPoint(mScrollIndex + 3); }
	
	void ClickSendSocialPointButton5()
	{ SendSocialPoint(mScrollIndex + 4); }
	
	protected void ChallengeMultiGame(int index)
	{
		if (index < 0 || index >= this.friendInfoList.Count)
			return;
		
		GameManager.MyFriendInfo info = this.friendInfoList[index];
		
		FriendCommunityPanel.Instance.mainLobby.OpenFriendlyPopupMode(MainLobby.FRIENDLY_POPUP_MODE.APPOINT_TARGET, info);
	}
	
	void ClickFriendMultiGameButton1()
	{ ChallengeMultiGame(mScrollIndex); }
	
	void ClickFriendMultiGameButton2()
	{ ChallengeMultiGame(mScrollIndex + 1); }
	
	void ClickFriendMultiGameButton3()
	{ ChallengeMultiGame(mScrollIndex + 2); }
	
	void ClickFriendMultiGameButton4()
	{ ChallengeMultiGame(mScrollIndex + 3); }
	
	void ClickFriendMultiGameButton5()
	{ ChallengeMultiGame(mScrollIndex + 4); }

	protected void OpenConfirmCancelPopup(string text1, string text2, Action<NormalPopup.Button> onConfirm, Action<NormalPopup.Button> onCancel)
	{
		// Created on the first popup request from any tab, then reused.
		if(popup == null)
		{
			GameObject o = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
			o = Instantiate(o) as GameObject;
			
			popup = o.GetComponent<NormalPopup>();
		}
		
		
		GameObject popupObj = popup.gameObject;
		// Moves the shared popup under the calling tab each time, at local z -10 with unit scale
		// and no rotation.
		popupObj.transform.parent	= this.transform;
		popupObj.transform.localPosition = new Vector3(0, 0, -10);
		popupObj.transform.localScale = Vector3.one;
		popupObj.transform.localRotation = Quaternion.identity;
		
		popup.OpenConfirmCancelPopup(text1, text2, onConfirm, onCancel);
	}
	
	protected void OpenOkPopup(string text1, string text2, Action<NormalPopup.Button> onOk)
	{
		if(popup == null)
		{
			GameObject o = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
			o = Instantiate(o) as GameObject;
			
			popup = o.GetComponent<NormalPopup>();
		}
		
		
		GameObject popupObj = popup.gameObject;
		popupObj.transform.parent	= this.transform;
		popupObj.transform.localPosition = new Vector3(0, 0, -10);
		popupObj.transform.localScale = Vector3.one;
		popupObj.transform.localRotation = Quaternion.identity;
		
		popup.OpenOkPopup(text1, text2, onOk);
	}
}
