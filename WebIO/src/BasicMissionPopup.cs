/*
 * Shows newly received missions one at a time. OpenPanel queues each mission's table and shows the
 * first, and every OK press shows the next one, playing a sound and raising onShowMission. When
 * the queue runs out, the popup hides and onClose fires, so two missions take two OK presses to
 * close.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicMissionPopup : MonoBehaviour
{
    public UILabel missionNameLabel;
    public UILabel missionContentLabel;
    public UILabel missionRewardLabel;

    public System.Action<GameManager.MissionTable> onShowMission;   // 미션을 보여줄 때 호출
    public System.Action onClose;
    private List<GameManager.MissionTable> newMissionList = new List<GameManager.MissionTable>();

    public void OpenPanel(ref List<MissionManager.MyMissionInfo> missionList)
    {
        for (int i = 0; i < missionList.Count; i++)
        {
            // Appends without clearing, so any missions still queued from an earlier open are
            // shown before these.
            newMissionList.Add(missionList[i].missionTable);
        }
        ShowNextMission();

        gameObject.SetActive(true);
    }

    void ShowNextMission()
    {
        if (newMissionList.Count > 0)
        {
            GameManager.MissionTable missionTable = newMissionList[0];
            newMissionList.RemoveAt(0);

            missionNameLabel.text = missionTable.name;
            missionContentLabel.text = missionTable.explain;
            // The reward line fills localized text 1061 with the first entry of rewardText1.
            missionRewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1061), missionTable.rewardText1[0]);

            SoundManager.Instance.PlaySound(1313, 0, 1, false, 0, null);

            if (onShowMission != null)
                onShowMission(missionTable);
        }
        else
        {
            gameObject.SetActive(false);

            if (onClose != null)
                onClose();
        }
    }

    // 확인 버튼 클릭
    void ClickOkButton()
    {
        ShowNextMission();
    }
}
