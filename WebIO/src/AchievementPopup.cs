/*
 * Shows the achievement list and lets the player claim rewards for finished achievements, one at a
 * time or all at once. It also links to the platform achievement and leaderboard screens. Open
 * fills the rows from MissionManager's achievementMissionList and enables the claim-all button. A
 * claim goes through GetReward, a coroutine that waits for any pending server reply, gathers the
 * claimable entries into completeList and sends them to NetManager. The reply handler marks them
 * claimed and shows the reward popup; the rows and button are refreshed only once that popup is
 * confirmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementPopup : MonoBehaviour
{
    /// <summary>
    /// Excluded from serialization, so it must be assigned in code before a claim succeeds, because
    /// ResultChallengeReward calls it.
    /// </summary>
    [NonSerialized]
    public MainLobby mainLobby;

    public UIDraggablePanel draggablePanel;
    public UIGrid grid;
    public UIButton rewardAllBtn;

    public GameObject iosGameCenterBtn;
    public GameObject androidAchieveBtn;
    public GameObject androidLeaderBoardBtn;

    public GameObject loadingCoverObj;

    /// <summary>
    /// One row per achievement, created on the first SetScrollInfo and reused afterwards; after
    /// each refresh row i shows achievementMissionList[i].
    /// </summary>
    private List<AchievementPopup_ListItem> itemList = new List<AchievementPopup_ListItem>();

    /// <summary>
    /// Number of achievements granted by the last successful claim, kept because completeList is
    /// cleared before the reward popup reads the count.
    /// </summary>
    private int completeMissionCount = 0;
    /// <summary>
    /// Created on first use by OpenRewardPanel and kept for later claims.
    /// </summary>
    private MissionRewardPopup resultPopup = null;
    /// <summary>
    /// Entries being claimed: filled by the coroutine, passed by ref to the reward request, then
    /// read again in ResultChallengeReward, so it must keep the sent entries until the reply
    /// arrives.
    /// </summary>
    private List<MissionManager.MyMissionInfo> completeList = new List<MissionManager.MyMissionInfo>();

    public void Open()
    {
        gameObject.SetActive(true);

        // The iOS button is always hidden and both Android buttons are shown, whatever the
        // platform.
        iosGameCenterBtn.SetActive(false);
        androidAchieveBtn.SetActive(true);
        androidLeaderBoardBtn.SetActive(true);

        SetScrollInfo();
        SetAllRewardBtn();
    }

    private void SetScrollInfo()
    {
        // Rows are built only while the list is empty, one per achievement at that moment; later
        // calls reuse them by index, so they expect the achievement count not to have grown.
        if (itemList.Count == 0)
        {
            GameObject res = Resource.Load<GameObject>("Prefabs/MainLobby/AchievememtPopup_ListItem");
            Transform gridTrans = grid.transform;
            for (int i = 0; i < MissionManager.Instance.achievementMissionList.Count; i++)
            {
                MissionManager.MyMissionInfo info = MissionManager.Instance.achievementMissionList[i];
                var obj = Instantiate(res) as GameObject;
                var trans = obj.transform;
                // Parented under the grid with an identity local transform and the popup's layer,
                // so the grid can lay it out and the same camera draws it.
                trans.parent = gridTrans;
                trans.localScale = Vector3.one;
                trans.localRotation = Quaternion.identity;
                trans.localPosition = Vector3.zero;
                NGUITools.SetLayer(trans.gameObject, gameObject.layer);

                AchievementPopup_ListItem item = trans.GetComponent<AchievementPopup_ListItem>();
                itemList.Add(item);

                // Linking each row to the draggable panel lets a drag that starts on a row scroll
                // the list.
                var dragContents = obj.GetComponent<UIDragPanelContents>();
                dragContents.draggablePanel = draggablePanel;
            }
        }
        grid.Reposition();

        // Sorting comes before filling so that the row order follows the sorted list; scrollIndex
        // records each row's position in it, which GetReward later uses as its index.
        MissionManager.Instance.SortMissionList();

        for (int i = 0; i < MissionManager.Instance.achievementMissionList.Count; i++)
        {
            MissionManager.MyMissionInfo info = MissionManager.Instance.achievementMissionList[i];
            itemList[i].scrollIndex = i;
            itemList[i].achievementPopup = this;

            // State 0 is in progress and state 1 is finished, split by whether the reward was
            // taken; any other state leaves the row showing whatever it showed before.
            if (info.missionState == 0)
            {
                // The row reads "(count/max)" for the first condition; one with no count yet reads 0.
                int doCnt = 0;
                info.conditionInfoMap.TryGetValue(info.missionTable.missionCondition[0], out doCnt);
                itemList[i].SetState_OnGoing(info.missionTable.name, info.missionTable.explain, info.missionTable.leagueRewardItemCount1[0], info.missionTable.missionConditionCount[0], doCnt, info.missionIndex);
            }
            else if (info.missionState == 1)
            {
                if (info.bRewardState == false)
                {
                    // Finished but not yet claimed, so the row offers its claim button.
                    itemList[i].SetState_GetReward(info.missionTable.name, info.missionTable.explain, info.missionTable.leagueRewardItemCount1[0], info.missionIndex);
                }
                else
                {
                    itemList[i].SetState_Complete(info.missionTable.name, info.missionTable.explain, info.missionTable.leagueRewardItemCount1[0], info.missionIndex);
                }
            }
        }
    }

    private void SetAllRewardBtn()
    {
        // The claim-all button is enabled when at least one achievement is finished and unclaimed;
        // with an empty list it stays disabled.
        bool bEnable = false;

        for (int i = 0; i < MissionManager.Instance.achievementMissionList.Count; i++)
        {
            MissionManager.MyMissionInfo info = MissionManager.Instance.achievementMissionList[i];
            if (info.missionState == 1 && info.bRewardState == false)
            {
                bEnable = true;
                break;
            }
        }

        rewardAllBtn.isEnabled = bEnable;
    }

    private void ClickGetAllReward()
    {
        // -1 asks for every claimable achievement rather than a single row.
        GetReward(-1);
    }

    private void ClickIOSGameCenter()
    {
        Debug.Log("ClickIOSGameCenter");
        if (KakaoManager.Instance.IsConnectedToAppleGameCenter)
        {
            KakaoManager.Instance.ShowAchievementProgress();
        }
        else
        {
            // When not connected, only a connection is requested; its callback is empty, so
            // nothing more runs here when it completes.
            KakaoManager.Instance.ConnectToAppleGameCenter(delegate(string param, bool success)
            {
            }, String.Empty);
        }
    }

    private void ClickAndroidAchieveBtn()
    {
        Debug.Log("ClickAndroidAchieveBtn");
        if (KakaoManager.Instance.IsConnectedToGooglePlus)
        {
            KakaoManager.Instance.ShowAchievementProgress();
        }
        else
        {
            KakaoManager.Instance.ConnectToGooglePlus(delegate(string param, bool success)
            {
            }, String.Empty);
        }
    }

    private void ClickAndroidLeaderBoardBtn()
    {
        Debug.Log("ClickAndroidLeaderBoardBtn");
        if (KakaoManager.Instance.IsConnectedToGooglePlus)
        {
            KakaoManager.Instance.ShowLeaderboard();
        }
        else
        {
            KakaoManager.Instance.ConnectToGooglePlus(delegate(string param, bool success)
            {
            }, String.Empty);
        }
    }

    private void ClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The loading cover blocks further taps until the request finishes. It is lowered when nothing
    /// is claimable, or when the result arrives.
    /// </summary>
    public void GetReward(int index)
    {
        loadingCoverObj.SetActive(true);
        StartCoroutine(AchievementButtonWaitMission(index));
    }

    IEnumerator AchievementButtonWaitMission(int index)
    {
        // Polls once per frame until MissionManager has no outstanding server reply, so a new
        // request isn't sent on top of an earlier one.
        while (MissionManager.Instance.IsWaitServerResult())
        {
            yield return 0;
        }

        completeList.Clear();

        // A negative index claims every finished achievement; an index in range claims only that
        // entry, and only if it also appears in the complete list.
        if (index < 0)
        {
            MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT, ref completeList);
        }
        else if (index >= 0 && index < MissionManager.Instance.achievementMissionList.Count)
        {
            MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT, ref completeList);
            MissionManager.MyMissionInfo getInfo = MissionManager.Instance.achievementMissionList[index];

            // The chosen entry is kept only if the complete list holds one with the same
            // missionIndex; otherwise completeList ends up empty and nothing is sent.
            bool bFind = false;
            for (int i = 0; i < completeList.Count; i++)
            {
                if (completeList[i].missionIndex == getInfo.missionIndex)
                {
                    bFind = true;
                    break;
                }
            }

            completeList.Clear();
            if (bFind == true)
            {
                completeList.Add(getInfo);
            }
        }

        // An out-of-range index, or nothing claimable, leaves the list empty, so the cover drops
        // without a request.
        if (completeList.Count > 0)
        {
            SoundManager.Instance.PlaySound(1314, 0.0f, 1.0f, false);

            // completeList must stay as sent until ResultChallengeReward runs, since that handler
            // marks the same entries.
            NetManager.Instance.MissionRewardRequest(this.ResultChallengeReward, GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT, ref completeList);
        }
        else
        {
            loadingCoverObj.SetActive(false);
        }
    }

    private void ResultChallengeReward(bool success, int resultValue)
    {
        // The cover is lowered on failure too; in that case completeList keeps the sent entries
        // until the next claim clears it.
        loadingCoverObj.SetActive(false);
        if (success)
        {
            for (int i = 0; i < completeList.Count; i++)
            {
                // Marking the entries claimed is what moves their rows to the Complete state on
                // the next refresh, and what stops SetAllRewardBtn from counting them.
                completeList[i].bRewardState = true;
            }

            completeMissionCount = completeList.Count;

            completeList.Clear();

            MissionManager.Instance.SortMissionList();
            OpenRewardPanel();

            // The reward items are cleared only after OpenRewardPanel has handed them to the
            // popup.
            MissionManager.Instance.rewardPacketItemList.Clear();

            GameManager.Instance.UpdateTopBar();

            mainLobby.UpdateAchievementCount();
        }
    }

    private void OpenRewardPanel()
    {
        // Built once under this popup, with the confirm callback wired at creation.
        if (resultPopup == null)
        {
            GameObject res = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
            GameObject obj = Instantiate(res) as GameObject;
            Transform tf = obj.transform;
            tf.parent = transform;
            tf.localScale = Vector3.one;
            tf.localRotation = Quaternion.identity;
            tf.localPosition = new Vector3(0.0f, 0.0f, -100.0f);

            resultPopup = obj.GetComponent<MissionRewardPopup>();
            resultPopup.onClickConfirmButton = OnClickConfirmButton;
        }

        resultPopup.OpenPopup(completeMissionCount, MissionManager.Instance.rewardPacketItemList);
    }

    /// <summary>
    /// The rows and claim-all button are refreshed only here, when the player closes the reward
    /// popup, so until then the list still shows the claimed rows as claimable.
    /// </summary>
    private void OnClickConfirmButton()
    {
        resultPopup.ClosePopup();

        SetScrollInfo();
        SetAllRewardBtn();
    }
}
