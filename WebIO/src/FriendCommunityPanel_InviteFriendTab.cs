/*
 * Shows contacts from GameManager.Instance.myNotInstallGameFriendList in a three-column grid,
 * using fifteen reusable slots in inviteElements indexed by row * 3 + col. InitScroll sets the
 * scroll height from the row count and then calls UpdateScroll. UpdateScroll maps the top visible
 * row to contact indices and fills each slot with a name, a profile picture and the invite button
 * state. Missing profile pictures are requested asynchronously; LoadInviteProfileTexture stores
 * the result and forces a full redraw by resetting mScrollIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using mytimespan = System.TimeSpan;
using mydatetime = System.DateTime;
using ChaGuPacketLib;

public class FriendCommunityPanel_InviteFriendTab : FriendCommunityPanel_Tab
{
    public UIPanel inviteTabPanel;

    public UIDraggablePanel inviteDraggablePanel;
    public GameObject inviteDummyObj;
    public BoxCollider inviteScrollBoxCollider;
    
    public UILabel invitedCountLabal;
    public UIButton inviteButton;

    public UISprite invitePointGauge;
    public UIButton invitePointButton;
    public UILabel invitePointLabel;

    public UILabel inviteRouletteCountLabel;

    public GameObject[] inviteAchievementObj;
    public GameObject rewardItemCardParentObj;

    public UILabel invite10RewardLabel;
    public UILabel invite20RewardLabel;
    public UILabel invite30RewardLabel;
    public UILabel invite40RewardLabel;

    public FriendInviteElement[] inviteElements;
    public ItemCardBase[] inviteRewarCard;

    public GameObject invitePointEffect;

    protected override List<GameManager.MyFriendInfo> friendInfoList
    {
        // This tab maps its rows over myNotInstallGameFriendList directly instead of going through
        // this property.
        get { return null; }
    }

    public override void InitScroll(bool isReinitializing = false)
    {
        // Initializes once; later calls do nothing unless isReinitializing is true.
        if (mScrollInitialized == true && isReinitializing == false)
        {
            return;
        }

        mScrollInitialized = true;
        mOffsetY = 105f;
        // A row index of -1 can never equal a clamped passCount, so the UpdateScroll below always
        // redraws.
        mScrollIndex = -1;
        // The base height is captured only on the first init, so a reinit keeps measuring from the
        // original top and not from the current drag offset.
        if (isReinitializing == false)
        {
            mScrollBaseY = inviteDraggablePanel.gameObject.transform.localPosition.y;
        }

        // dummy PanelObj setting.
        float itemHeight = Mathf.Max(320f, (GameManager.Instance.myNotInstallGameFriendList.Count + 2) / 3 * mOffsetY);

        // The dummy height is the row count, rounded up, times 105, with a minimum of 320. 14
        // contacts give 5 rows, or 525; 4 contacts give 2 rows, 210, which rises to 320. The
        // collider is twice that height.
        inviteDummyObj.transform.localScale = new Vector3(1, itemHeight, 1);
        inviteScrollBoxCollider.size = new Vector3(inviteScrollBoxCollider.size.x, inviteDummyObj.transform.localScale.y * 2, inviteScrollBoxCollider.size.z);

        UpdateScroll();
    }

    /// <summary>
    /// One base position per column; j % 3 picks the column for a slot.
    /// </summary>
    public Vector3[] mBaseObjPos = new Vector3[3];

    public override void UpdateScroll()
    {
        float moveY = inviteDraggablePanel.gameObject.transform.localPosition.y - mScrollBaseY;
        // Truncates toward zero, so any drag of less than one row above the start still gives 0.
        int passCount = (int)(moveY / mOffsetY);
        if (passCount < 0)
        {
            return;
        }
        passCount = Mathf.Abs(passCount);

        int visibleItemCount = 5;

        // Row count here is (count + 2) / 3; with 14 contacts that is 5 rows, so passCount is
        // clamped to 0.
        if (passCount + visibleItemCount > (GameManager.Instance.myNotInstallGameFriendList.Count + 2) / 3)
        {
            // With 30 contacts there are 10 rows, so the top row is capped at 5 and rows 5 to 9
            // stay filled.
            passCount = Mathf.Max(0, ((GameManager.Instance.myNotInstallGameFriendList.Count + 2) / 3) - visibleItemCount);
        }

        if (passCount == mScrollIndex)
        {
            return;
        }

        mScrollIndex = passCount;

        bool allWished = false;

        // make profileTexture null
        int delStart = passCount * 3 - 9;
        // Textures are kept from three rows above the view to three rows below its fifteen slots.
        // For example, passCount 4 keeps contact indices 3 to 33.
        int delEnd = passCount * 3 + 12 + 9;
        for (int i = 0; i < GameManager.Instance.myNotInstallGameFriendList.Count; i++)
        {
            if (i >= delStart && i <= delEnd)
            {
                continue;
            }

            GameManager.MyNotInstallGameFriendInfo friendInfo = GameManager.Instance.myNotInstallGameFriendList[i];
            friendInfo.profileTexture = null;
        }

        for (int row = 0; row < visibleItemCount; row++)
        {
            for (int col = 0; col < 3; col++)
            {
                int j = row * 3 + col;
                if (row * 3 + col + (passCount * 3) < GameManager.Instance.myNotInstallGameFriendList.Count)
                {
                    // The contact index is passCount * 3 plus the slot number. For passCount 2,
                    // row 1, col 2, that is 6 + 5 = 11.
                    int realFriendStart = row * 3 + col + (passCount * 3);
                    int realOffsetY = row + passCount;
                    GameManager.MyNotInstallGameFriendInfo friendInfo = GameManager.Instance.myNotInstallGameFriendList[realFriendStart];

                    inviteElements[j].inviteListObj.SetActive(true);
                    // The y position uses the absolute row (row + passCount), so the slot sits at
                    // its place in the full grid.
                    inviteElements[j].inviteListObj.transform.localPosition = new Vector3(mBaseObjPos[j % 3].x, mBaseObjPos[j % 3].y - realOffsetY * mOffsetY, mBaseObjPos[j % 3].z);
                    inviteElements[j].inviteKakaoNameLabel.text = GameManager.Instance.ChangeShortName(friendInfo.kakaoNickName);

                    if (friendInfo.profileTexture != null)
                    {
                        inviteElements[j].inviteKakaoProfileTexture.mainTexture = friendInfo.profileTexture;
                    }
                    else
                    {
                        // The placeholder is stored on the contact first, so later redraws see a
                        // non-null texture and do not request the same image again.
                        friendInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
                        inviteElements[j].inviteKakaoProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
                        // The contact index is passed as a string and parsed back in
                        // LoadInviteProfileTexture.
                        KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadInviteProfileTexture, realFriendStart.ToString(), true);
                    }

                    // 친구 초대.
                    if (friendInfo.kakaoBlock == true || friendInfo.kakaoSupportedDevice == false)
                    {
                        // Blocked or unsupported contacts show a disabled button and the block
                        // mark, with no timer.
                        inviteElements[j].inviteCheckButtonSprite.spriteName = "New_friend_InviteButton_Disable";
                        inviteElements[j].inviteBlockMarkObj.SetActive(true);
                        inviteElements[j].inviteCheckMarkObj.SetActive(false);
                        inviteElements[j].inviteRemainTimeLabel.gameObject.SetActive(false);
                    }
                    else
                    {
                        mydatetime localDate = GameManager.Instance.GetDateTimeNow();
                        mytimespan temp = localDate - friendInfo.lastSendInviteDate;
                        mydatetime waitTimeEndDate = friendInfo.lastSendInviteDate.Add(new mytimespan(0, 0, (int)FriendCommunityPanel.inviteCycleTime));
                        mytimespan remainTime = waitTimeEndDate - localDate;

                        // Within inviteCycleTime of the last invite, the button is disabled and
                        // the wait is shown: whole days when one day or more is left, otherwise
                        // hours and minutes, such as "05:07".
                        if (temp.TotalSeconds < FriendCommunityPanel.inviteCycleTime)
                        {
                            inviteElements[j].inviteCheckButtonSprite.spriteName = "New_friend_InviteButton_Disable";
                            inviteElements[j].inviteBlockMarkObj.SetActive(false);
                            inviteElements[j].inviteCheckMarkObj.SetActive(false);
                            inviteElements[j].inviteRemainTimeLabel.gameObject.SetActive(true);
                            
                            // 하루 남았을 때
                            if (remainTime.TotalDays >= 1)
                            {
                                inviteElements[j].inviteRemainTimeLabel.text = string.Format("{0:D}일", (int)remainTime.TotalDays);
                            }
                            // 하루 남지 않았을 때.
                            else
                            {
                                inviteElements[j].inviteRemainTimeLabel.text = string.Format("{0:D2}:{1:D2}", (int)remainTime.TotalHours, remainTime.Minutes);
                            }
                        }
                        else if (friendInfo.bMultiCheck_Invite == true)
                        {
                            // A contact already ticked through bMultiCheck_Invite shows the check
                            // mark on a disabled-looking button.
                            inviteElements[j].inviteCheckButtonSprite.spriteName = "New_friend_InviteButton_Disable";
                            inviteElements[j].inviteBlockMarkObj.SetActive(false);
                            inviteElements[j].inviteCheckMarkObj.SetActive(true);
                            inviteElements[j].inviteRemainTimeLabel.gameObject.SetActive(false);
                            allWished = false;
                        }
                        else
                        {
                            inviteElements[j].inviteCheckButtonSprite.spriteName = "New_friend_InviteButton";
                            inviteElements[j].inviteBlockMarkObj.SetActive(false);
                            inviteElements[j].inviteCheckMarkObj.SetActive(false);
                            inviteElements[j].inviteRemainTimeLabel.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    inviteElements[j].inviteListObj.SetActive(false);
                    // Slots beyond the last contact are hidden and parked at the first column's
                    // base position.
                    inviteElements[j].inviteListObj.transform.localPosition = mBaseObjPos[0];
                }
            }
        }

        inviteTabPanel.Refresh();
    }

    public void LoadInviteProfileTexture(string param, Texture2D texture)
    {
        // A destroyed Unity object compares equal to null, so a picture that arrives after this
        // object is gone stops here.
        if (this == null)
        {
            // 씬 이동해서 이 객체가 null인 경우가 있음.
            return;
        }

        // Applied only while a row index is set; -1 means a full redraw is already pending.
        if (mScrollIndex >= 0)
        {
            // The index came from UpdateScroll. It is range-checked because the list may have
            // shrunk while the image was loading.
            int index = int.Parse(param);
            if (index >= 0 && index < GameManager.Instance.myNotInstallGameFriendList.Count)
            {
                GameManager.Instance.myNotInstallGameFriendList[index].profileTexture = texture;
                // Resetting to -1 makes UpdateScroll redraw even though the scroll position has
                // not moved.
                mScrollIndex = -1;
                UpdateScroll();
            }
        }
    }
}
