/*
 * Shows the Facebook friend list through five reusable row objects, filling each row from
 * GameManager.Instance.myFacebookFriendList according to the dragged panel's offset. UpdateScroll
 * turns the panel position into the index of the first visible friend. It then frees profile
 * textures far from that window and sets each row's league, emblem, name, picture and send-state
 * widgets. Pictures not yet loaded show a shared default and are requested asynchronously.
 * LoadFriendProfileTexture stores the result and forces a full redraw by resetting mScrollIndex.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendCommunityPanel_FacebookFriendTab : FriendCommunityPanel_Tab
{
	public UIPanel	friendTabPanel;
	
	public GameObject[]	friendListObj;
	
	// top object, left
	public UISprite[]	checkButtonSprite;
	public UILabel[]	singleLeagueLabel;
	public UISprite[]	battleLeagueSprite;
	public UISprite[]	kakaoMarkSprite;
	
	public GameObject[]	blockMarkObj;
	public GameObject[]	checkMarkObj;
	
	// top object, right
	public GameObject[] stateInfoObj;
	public UISprite[]	emblemSprite;
	public UILabel[]	teamNameLabel;
	public UILabel[]	kakaoNameLabel;
	public UILabel[]	remainTimeLabel;
	public UITexture[]	kakaoProfileTexture;
	public UILabel[]	sleepLabel;
	public UISprite[]	sleepSprite;
	
	public GameObject[] multiGameButtonObj;
	public UISprite[]	spr_VIPgrade;
	public UISprite[]   cupModeSprite;
	
	public UIButton	sendAllButton;
	public UIButton	sendSelectButton;
	
	public UILabel	sendFriendMsgObj;

	public float moveY;
	public int passCount;

	public Vector3 mBaseObjPos = Vector3.zero;

	protected override List<GameManager.MyFriendInfo> friendInfoList
	{
		get { return GameManager.Instance.myFacebookFriendList; }
	}
	
	public override void UpdateScroll()
	{
		// Scrolled distance divided by row height gives the first visible list index; e.g. moveY
		// 250 with mOffsetY 100 yields passCount 2, as the cast truncates.
		moveY = friendDraggablePanel.gameObject.transform.localPosition.y - mScrollBaseY;
		passCount = (int)(moveY / mOffsetY);
		
		if ( passCount < 0)
			return;
		
		// Clamp so the five rows never run past the end: with 6 friends a passCount of 2 becomes
		// 1, and with fewer than 5 friends it becomes 0.
		if ( passCount+5 > friendInfoList.Count )
		{
			passCount = Mathf.Max(0,friendInfoList.Count-5);
		}
		
		// Skipping when unchanged avoids rebuilding rows for every small drag;
		// LoadFriendProfileTexture sets mScrollIndex to -1 to get past this check.
		if ( passCount == mScrollIndex )
			return;


		// Textures are kept only for indexes passCount-6 through passCount+10, the five visible
		// rows plus six on each side; e.g. passCount 20 keeps 14..30 and nulls the rest, so those
		// pictures are requested again once they scroll back into view.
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
				// Rows sit at their absolute list position inside the dragged panel, so the
				// panel's own movement scrolls them; index 7 with mOffsetY 100 goes 700 units
				// below mBaseObjPos.
				friendListObj[a].transform.localPosition = new Vector3(mBaseObjPos.x, mBaseObjPos.y - index * mOffsetY, mBaseObjPos.z);
			}
			
			// A class value outside these cases leaves the label or sprite set by whichever friend
			// last used this row.
			switch ( getInfo.singleLeagueClassType )
			{
			case 0: singleLeagueLabel[a].text = "루키"; break;
			case 1: singleLeagueLabel[a].text = "아마추어"; break;
			case 2: singleLeagueLabel[a].text = "프로"; break;
			case 3: singleLeagueLabel[a].text = "올스타"; break;
			case 4: singleLeagueLabel[a].text = "슈퍼스타"; break;
			}
			
			switch (getInfo.battleGroupLeagueClassType)
			{
			case 1: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_F"; break;
			case 2: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_E"; break;
			case 3: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_D"; break;
			case 4: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_C"; break;
			case 5: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_B"; break;
			case 6: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_A"; break;
			case 7: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_S"; break;
			case 8: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_R"; break;
				
			case 9: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_V"; break;
			case 10: battleLeagueSprite[a].spriteName = "MainLobby_Friend_Class_W"; break;
			}
			
			// The act index is zero-padded to three digits; e.g. act 5, difficulty 2 gives
			// MainLobby_Friend_icon_005_2.
			cupModeSprite[a].spriteName = string.Format("MainLobby_Friend_icon_{0:D3}_{1}", getInfo.cupmode_ActIndex, getInfo.cupmode_Difficulty);
						
			kakaoMarkSprite[a].gameObject.SetActive (true);
			
			GameManager.Emblem group = GameManager.Instance.GetEmblemTable (getInfo.emblemIndex);
			if (group != null)
			{
				emblemSprite[a].spriteName = "emblem_" + group.sprite_number.ToString();
			}
			teamNameLabel[a].text = getInfo.teamName;
			kakaoNameLabel[a].text = StringUtil.MakeShortString(getInfo.kakaoNickName, 16, "...");
			
			if (getInfo.profileTexture != null)
			{
				kakaoProfileTexture[a].mainTexture = getInfo.profileTexture;
			}
			else
			{
				// Storing the default before the load starts means later redraws see a non-null
				// texture and do not request the same image again; the list index is passed as the
				// callback key.
				getInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;

				kakaoProfileTexture[a].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
				if(getInfo.bPublicProfileImage)
				{
					KakaoImageManager.Instance.LoadImage(getInfo.kakaoProfileImageURL, LoadFriendProfileTexture, index.ToString(), true);
				}
			}
			
			if (GameManager.Instance.configShowInvite == true)
			{
				stateInfoObj[a].SetActive(true);
				
				sleepSprite[a].gameObject.SetActive(false);
				// Blocked friends and unsupported devices get a disabled button and the block mark
				// instead of a timer.
				if (getInfo.kakaoBlock  || ( getInfo.kakaoSupportedDevice == false ) )
				{
					checkButtonSprite[a].spriteName = "MainLobby_Friend_btn_005_Disable";
					checkButtonSprite[a].transform.localScale = new Vector3(116,100,1);
					
					blockMarkObj[a].SetActive(true);
					checkMarkObj[a].SetActive(false);
					
					remainTimeLabel[a].gameObject.SetActive(false);
					sleepLabel[a].gameObject.SetActive(false);
				}
				else
				{
					DateTime dt = now;
					TimeSpan ts = dt - getInfo.lastSendSocialPointDate;
					// The wait ends socialCycleTime seconds after lastSendSocialPointDate; e.g. 1
					// h 5 min 30 s left prints 01:05, since hours come truncated from TotalHours
					// and seconds are dropped.
					DateTime sendDateTimeAfter = getInfo.lastSendSocialPointDate.Add(new TimeSpan(0, 0, (int)FriendCommunityPanel.socialCycleTime));
					TimeSpan sendTimeRemain = sendDateTimeAfter - dt;
					if (ts.TotalSeconds < FriendCommunityPanel.socialCycleTime)
					{
						checkButtonSprite[a].spriteName = "MainLobby_Friend_btn_005_Disable";
						blockMarkObj[a].SetActive(false);
						checkMarkObj[a].SetActive(false);
						
						sleepLabel[a].gameObject.SetActive(false);
						remainTimeLabel[a].gameObject.SetActive(true);
						remainTimeLabel[a].text = string.Format("{0:D2}:{1:D2}", (int)sendTimeRemain.TotalHours, sendTimeRemain.Minutes);

					}
					else
					{
						checkButtonSprite[a].spriteName = "MainLobby_Friend_btn_005";
						blockMarkObj[a].SetActive(false);
						checkMarkObj[a].SetActive(false);
						
						remainTimeLabel[a].gameObject.SetActive(false);
						sleepLabel[a].gameObject.SetActive(false);
					}
					checkButtonSprite[a].transform.localScale = new Vector3(116,100,1);
				}
			}
			else
			{
				stateInfoObj[a].SetActive(false);
			}
		}
		friendTabPanel.Refresh();
	}

	public void	LoadFriendProfileTexture(string param, Texture2D texture)
	{
		if (this == null) // 이미 소멸 된 상태
			return;

		// While mScrollIndex is negative the texture is not stored; otherwise param is the list
		// index given to LoadImage, and setting mScrollIndex to -1 makes UpdateScroll redraw even
		// though the scroll position has not changed.
		if (mScrollIndex >= 0)
		{
			int idx = int.Parse(param);
			if (idx >= 0 && idx < friendInfoList.Count)
			{
				friendInfoList[idx].profileTexture = texture; 
				mScrollIndex = -1;
				UpdateScroll();
			}
		}
	}
}
