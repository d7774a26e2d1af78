/*
 * Shows the player's in-game friend list, read live from GameManager.Instance.myIngameFriendList,
 * through five reusable row slots that are moved and refilled as the draggable panel scrolls.
 * After the inherited InitScroll, a "count / 50" label is written. On each scroll, UpdateScroll
 * works out the first visible list index, drops profile textures far from view, and fills every
 * slot with league, cup, emblem, social-cooldown and player-card data. CreateMiniPlayerCard must
 * have run before a slot is filled, because each filled slot calls miniPlayerCard[j].MakeCard.
 * Delete checkboxes store a flag on the shared friend info, and ClickMultiDeleteButton sends those
 * friends' kakaoId values after a confirmation popup.
 */
using UnityEngine;
using System.Collections.Generic;
using mytimespan = System.TimeSpan;
using mydatetime = System.DateTime;
using ChaGuPacketLib;

public class FriendCommunityPanel_GameFriendTab : FriendCommunityPanel_Tab
{
    public UIPanel friendTabPanel;

    /// <summary>
    /// The five row slots. Slot j shows list index j + mScrollIndex, so every per-slot array below
    /// is indexed by the slot, not by the friend's list position.
    /// </summary>
    public GameObject[] friendListObj;

    public UISprite[] checkButtonSprite;
    public UILabel[] singleLeagueLabel;
    public UISprite[] battleLeagueSprite;
    public UISprite[] kakaoMarkSprite;
    public GameObject[] blockMarkObj;
    public GameObject[] checkMarkObj;

    public GameObject[] stateInfoObj;
    public UISprite[] emblemSprite;
    public UILabel[] teamNameLabel;
    public UILabel[] kakaoNameLabel;
    public UILabel[] remainTimeLabel;
    public UITexture[] kakaoProfileTexture;

    public UILabel[] sleepLabel;
    public UISprite[] sleepSprite;

    public GameObject[] multiGameButtonObj;

    public UISprite[] spr_VIPgrade;

    public UICheckbox[] deleteCheckBox;

    public UISprite[] cupModeSprite;

    public UIButton deleteFriendButton;

    public UILabel gameFriendTabMessage;

    /// <summary>
    /// Stays null until CreateMiniPlayerCard runs, and UpdateScroll dereferences it for every
    /// filled slot.
    /// </summary>
    MiniPlayerCardBase[] miniPlayerCard;

    protected override List<GameManager.MyFriendInfo> friendInfoList
    {
        get
        {
            return GameManager.Instance.myIngameFriendList;
        }
    }

    public override void InitScroll(bool isReinitializing = false)
    {
        base.InitScroll(isReinitializing);

        // Written after base.InitScroll, so the count reflects the list at init time; later list
        // changes are not shown until the next InitScroll.
        gameFriendTabMessage.text = string.Format("{0} / 50", GameManager.Instance.myIngameFriendList.Count);
    }

    public void CreateMiniPlayerCard()
    {
        // The null guard lets this be called repeatedly without creating a second set of cards
        // under the rows.
        if (miniPlayerCard == null)
        {
            miniPlayerCard = new MiniPlayerCardBase[5];
            GameObject temporaryObj = Resource.Load<GameObject>("Prefabs/MiniPlayerCardBase");
            for (int i = 0; i < 5; i++)
            {
                GameObject obj = Instantiate(temporaryObj) as GameObject;
                // The parent is set first so that the local position, scale and rotation that
                // follow are measured in the row's space.
                obj.transform.parent = friendListObj[i].transform;
                obj.transform.localPosition = new Vector3(-445f, -59f, 0f);
                obj.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                obj.transform.localRotation = Quaternion.identity;
                miniPlayerCard[i] = obj.GetComponent<MiniPlayerCardBase>();
            }
        }
    }

    /// <summary>
    /// Local position of the row at list index 0; the row for index i is placed mOffsetY * i below
    /// it.
    /// </summary>
    public Vector3 mBaseObjPos = Vector3.zero;

    public float moveY = 0;
    public int passCount;
    public override void UpdateScroll()
    {
        // mScrollBaseY and mOffsetY are inherited; moveY is how far the panel has been dragged
        // from its starting height.
        moveY = friendDraggablePanel.gameObject.transform.localPosition.y - mScrollBaseY;
        // The int cast truncates toward zero. With mOffsetY 100, moveY 250 gives 2, and moveY -50
        // gives 0, so only a drag of a full row or more above the start returns early.
        passCount = (int)(moveY / mOffsetY);
        if (passCount < 0)
        {
            return;
        }

        // Keeps five rows filled at the bottom of the list. With 12 friends, passCount is capped
        // at 7 so slots show indices 7 to 11; with fewer than 5 friends it becomes 0.
        if (passCount + 5 > friendInfoList.Count)
        {
            passCount = Mathf.Max(0, friendInfoList.Count - 5);
        }

        // Redraws only when the top index changes. Because passCount is never negative here, an
        // mScrollIndex of -1 always forces a redraw.
        if (passCount == mScrollIndex)
        {
            return;
        }

        // make profileTexture null
        int start = passCount - 6;
        // Textures are kept from six rows above the view to six rows below its last row, and
        // cleared for every other friend. For example, passCount 10 keeps indices 4 to 20.
        int end = passCount + 4 + 6;
        for (int i = 0; i < friendInfoList.Count; i++)
        {
            if (i >= start && i <= end)
            {
                continue;
            }

            GameManager.MyFriendInfo friendInfo = friendInfoList[i];
            friendInfo.profileTexture = null;
        }
        // Stored before the slots are filled; the OnCheckMultiDelete handlers use it to turn a
        // slot number into a list index.
        mScrollIndex = passCount;
        // Read once, so every slot's cooldown is measured against the same instant.
        mydatetime dateTimeNow = GameManager.Instance.GetDateTimeNow();

        for (int j = 0; j < 5; j++)
        {
            int realIndex = j + passCount;
            GameManager.MyFriendInfo friendInfo = GetFriendInfo(realIndex);
            if (friendInfo == null)
            {
                friendListObj[j].SetActive(false);
                // An empty slot is hidden and parked at the first row's position.
                friendListObj[j].transform.localPosition = mBaseObjPos;
                continue;
            }

            friendListObj[j].SetActive(true);
            // Positioned by the absolute list index, not the slot. With realIndex 7 and mOffsetY
            // 100, the row sits 700 below mBaseObjPos.
            friendListObj[j].transform.localPosition = new Vector3(mBaseObjPos.x, mBaseObjPos.y - realIndex * mOffsetY, mBaseObjPos.z);


            // 싱글 리그
            switch (friendInfo.singleLeagueClassType)
            {
                // Only values 0 to 4 write a label; any other value leaves the text this reused
                // slot last showed.
                case 0:
                    singleLeagueLabel[j].text = "루키";
                    break;

                case 1:
                    singleLeagueLabel[j].text = "아마추어";
                    break;

                case 2:
                    singleLeagueLabel[j].text = "프로";
                    break;

                case 3:
                    singleLeagueLabel[j].text = "올스타";
                    break;

                case 4:
                    singleLeagueLabel[j].text = "슈퍼스타";
                    break;
            }

            // 배틀 리그
            switch (friendInfo.battleGroupLeagueClassType)
            {
                // Only values 1 to 10 set a sprite; 0 or anything larger keeps the sprite the slot
                // already had.
                case 1:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_F";
                    break;

                case 2:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_E";
                    break;

                case 3:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_D";
                    break;

                case 4:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_C";
                    break;

                case 5:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_B";
                    break;

                case 6:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_A";
                    break;

                case 7:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_S";
                    break;

                case 8:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_R";
                    break;

                case 9:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_V";
                    break;

                case 10:
                    battleLeagueSprite[j].spriteName = "MainLobby_Friend_Class_W";
                    break;
            }

            // 컵 던전 아이콘
            cupModeSprite[j].spriteName = string.Format("MainLobby_Friend_icon_{0:D3}_{1}", friendInfo.cupmode_ActIndex, friendInfo.cupmode_Difficulty);
            
            // 카카오 마크
            kakaoMarkSprite[j].gameObject.SetActive(true);

            // 팀 엠블렘
            GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(friendInfo.emblemIndex);
            // When no emblem row is found, the slot keeps its previous emblem sprite.
            if (emblem != null)
            {
                emblemSprite[j].spriteName = "emblem_" + emblem.sprite_number.ToString();
            }

            // 팀 이름
            teamNameLabel[j].text = friendInfo.teamName;

            // 자신의 삭제 활성 여부.
            if (friendInfo.bMultiCheck_Delete == true)
            {
                // The checkbox is restored from the stored flag because slots are reused; the flag
                // on the friend info, not the checkbox, holds the selection while scrolling.
                deleteCheckBox[j].SetCheckAndNoNotify(true);
            }
            else
            {
                deleteCheckBox[j].SetCheckAndNoNotify(false);
            }

            // 소셜 포인트.
            if (GameManager.Instance.configShowSocial == true)
            {
                // The whole social-point block is shown only when configShowSocial is on;
                // otherwise it is hidden in the final else.
                stateInfoObj[j].SetActive(true);

                bool sleepActive = false;
                sleepSprite[j].gameObject.SetActive(sleepActive);

                // 수면 상태인가?
                if (sleepActive == true)
                {
                    // Time left until three days after sendInActivityDate; a positive value means
                    // that window is still running.
                    mytimespan tempTimeSpan = friendInfo.sendInActivityDate.AddDays(3).Subtract(dateTimeNow);

                    checkButtonSprite[j].MakePixelPerfect();

                    // 카카오 차단이거나, 카카오 게임친구 미지원 단말기인경우.
                    if (friendInfo.kakaoBlock == true || friendInfo.kakaoSupportedDevice == false)
                    {
                        blockMarkObj[j].SetActive(true);
                        checkMarkObj[j].SetActive(false);
                        remainTimeLabel[j].gameObject.SetActive(false);
                        sleepLabel[j].gameObject.SetActive(false);
                    }
                    // 3일 미접속으로 차단.
                    else if (tempTimeSpan.TotalSeconds > 0)
                    {
                        blockMarkObj[j].SetActive(true);
                        checkMarkObj[j].SetActive(false);
                        remainTimeLabel[j].gameObject.SetActive(false);
                        sleepLabel[j].gameObject.SetActive(true);

                        // Picks the largest unit. 1 day 5 h gives text 2201 with 1; 3 h 20 m gives
                        // 2202 with 3; 45 m gives 2203 with 45.
                        if (tempTimeSpan.TotalDays >= 1)
                        {
                            sleepLabel[j].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2201), (int)tempTimeSpan.TotalDays);
                        }
                        else if (tempTimeSpan.Hours > 0)
                        {
                            sleepLabel[j].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2202), tempTimeSpan.Hours);
                        }
                        else if (tempTimeSpan.Minutes > 0)
                        {
                            sleepLabel[j].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2203), tempTimeSpan.Minutes);
                        }
                        else
                        {
                            sleepLabel[j].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2204), Mathf.Max(0, tempTimeSpan.Hours));
                        }
                    }
                    else
                    {
                        blockMarkObj[j].SetActive(false);
                        checkMarkObj[j].SetActive(false);
                        remainTimeLabel[j].gameObject.SetActive(false);
                        sleepLabel[j].gameObject.SetActive(false);
                    }
                }
                // 카카오 차단이거나, 카카오 게임친구 미지원 단말기인경우.
                else if (friendInfo.kakaoBlock == true || friendInfo.kakaoSupportedDevice == false)
                {
                    // Friends with kakaoBlock set or an unsupported device get a disabled button
                    // and the block mark, with no timer.
                    checkButtonSprite[j].spriteName = "MainLobby_Friend_btn_005_Disable";
                    checkButtonSprite[j].transform.localScale = new Vector3(116f, 100f, 1f);
                    blockMarkObj[j].SetActive(true);
                    checkMarkObj[j].SetActive(false);
                    remainTimeLabel[j].gameObject.SetActive(false);
                    sleepLabel[j].gameObject.SetActive(false);
                }
                // 하트 선물 쿨타임
                else
                {
                    mydatetime localDate = dateTimeNow;
                    // temp is the time elapsed since the last social-point send. waitTimeEndDate
                    // is that send time plus socialCycleTime seconds, cast to int.
                    mytimespan temp = localDate - friendInfo.lastSendSocialPointDate;
                    mydatetime waitTimeEndDate = friendInfo.lastSendSocialPointDate.Add(new mytimespan(0, 0, (int)FriendCommunityPanel.socialCycleTime));
                    mytimespan remainTime = waitTimeEndDate - localDate;

                    // Still cooling down. With a cycle of 3600 and a send 20 min ago, temp is 1200
                    // and remainTime is 40 min, giving "00:40". TotalHours is not wrapped, so 26 h
                    // 5 m shows "26:05".
                    if (temp.TotalSeconds < FriendCommunityPanel.socialCycleTime)
                    {
                        checkButtonSprite[j].spriteName = "MainLobby_Friend_btn_005_Disable";
                        blockMarkObj[j].SetActive(false);
                        checkMarkObj[j].SetActive(false);
                        sleepLabel[j].gameObject.SetActive(false);
                        remainTimeLabel[j].gameObject.SetActive(true);
                        remainTimeLabel[j].text = string.Format("{0:D2}:{1:D2}", (int)remainTime.TotalHours, remainTime.Minutes);
                    }
                    else
                    {
                        checkButtonSprite[j].spriteName = "MainLobby_Friend_btn_005";
                        blockMarkObj[j].SetActive(false);
                        checkMarkObj[j].SetActive(false);
                        remainTimeLabel[j].gameObject.SetActive(false);
                        sleepLabel[j].gameObject.SetActive(false);
                    }

                    // Applied after both cooldown branches, so the button has the same size
                    // whether enabled or disabled.
                    checkButtonSprite[j].transform.localScale = new Vector3(116f, 100f, 1f);
                }
            }
            else
            {
                stateInfoObj[j].SetActive(false);
            }

            // Runs for every filled slot, which is why CreateMiniPlayerCard must come first.
            miniPlayerCard[j].MakeCard(friendInfo.representPlayerCardCode, friendInfo.representPlayerLevel);
        }

        // One panel refresh after all five slots are set.
        friendTabPanel.Refresh();
    }

    void OnCheckMultiDelete(int index, bool state)
    {
        // Slot handlers can pass an index past the end when fewer than five friends are shown, so
        // out-of-range indices are ignored.
        if (index < 0 || index >= friendInfoList.Count)
        {
            return;
        }

        GameManager.MyFriendInfo info = friendInfoList[index];
        // The flag lives on the shared friend info. The delete button is enabled while
        // GetMultiDeleteTargetList is non-empty.
        info.bMultiCheck_Delete = state;

        if (GameManager.Instance.GetMultiDeleteTargetList().Count > 0)
        {
            deleteFriendButton.isEnabled = true;
        }
        else
        {
            deleteFriendButton.isEnabled = false;
        }
    }

    /// <summary>
    /// Each of the five handlers is bound to one slot and adds that slot's number to mScrollIndex,
    /// the top index used by the last fill.
    /// </summary>
    public void OnCheckMultiDelete1(bool state)
    {
        OnCheckMultiDelete(mScrollIndex, state);
    }

    public void OnCheckMultiDelete2(bool state)
    {
        OnCheckMultiDelete(mScrollIndex + 1, state);
    }

    public void OnCheckMultiDelete3(bool state)
    {
        OnCheckMultiDelete(mScrollIndex + 2, state);
    }

    public void OnCheckMultiDelete4(bool state)
    {
        OnCheckMultiDelete(mScrollIndex + 3, state);
    }

    public void OnCheckMultiDelete5(bool state)
    {
        OnCheckMultiDelete(mScrollIndex + 4, state);
    }

    private int deleteCandidateIndex = -1;
    public void ClickMultiDeleteButton()
    {
        // The first delegate runs on confirm and the second on cancel; both close the popup before
        // doing anything else.
        OpenConfirmCancelPopup(
            string.Format(GameManager.Instance.GetLocalizationSystemTxt(3028)),
            string.Empty,
            delegate(NormalPopup.Button btn)
            {
                popup.ClosePopup();

                // The targets are collected at confirm time, so boxes changed while the popup was
                // open are included.
                List<GameManager.MyFriendInfo> deltarget = GameManager.Instance.GetMultiDeleteTargetList();
                List<string> target = new List<string>();
                foreach (GameManager.MyFriendInfo comp in deltarget)
                {
                    target.Add(comp.kakaoId);
                }

                // When the reply arrives, the list is rebuilt with ReinitScroll before the
                // completion popup opens.
                NetManager.Instance.InGameFriendMultiDeleteRequest(
                    delegate(bool s, int r)
                    {
                        ReinitScroll();

                        popup.OpenOkPopup(GameManager.Instance.GetLocalizationSystemTxt(3029),
                        string.Empty, delegate(NormalPopup.Button bt)
                        {
                            popup.ClosePopup();
                        });
                    }
                    , target);
            }
            ,
            delegate(NormalPopup.Button btn)
            {
                popup.ClosePopup();
            }
            );
    }
}
