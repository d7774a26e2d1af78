using System;
using UnityEngine;

/// <summary>
/// Lobby panel of the event mission (the missions a new team gets for its first days). The time
/// button opens the running mission with the time left before the event ends
/// (MissionManager.eventMissionDays after the team was made).
/// </summary>
public class EventMissionPanel : MonoBehaviour
{
	public UIButton timeButton;
	public GameObject timeMissionObj;
	public UILabel missionNameLabel;
	public UILabel missionExplainLabel;
	public UILabel remainTimeLabel;

	void Update()
	{
		if (timeMissionObj != null && timeMissionObj.activeSelf)
			UpdateRemainTime();
	}

	/// <summary>
	/// Toggles the mission box; with no running mission there is nothing to show.
	/// </summary>
	public void ClickTimeMissionButton()
	{
		if (timeMissionObj == null)
			return;

		if (timeMissionObj.activeSelf)
		{
			timeMissionObj.SetActive(false);
			return;
		}

		MissionManager.MyMissionInfo missionInfo = MissionManager.Instance.GetRunningEventMission();
		if (missionInfo == null || missionInfo.missionTable == null)
			return;

		if (missionNameLabel != null)
			missionNameLabel.text = missionInfo.missionTable.name;
		if (missionExplainLabel != null)
			missionExplainLabel.text = missionInfo.missionTable.explain;

		timeMissionObj.SetActive(true);
		UpdateRemainTime();
	}

	void UpdateRemainTime()
	{
		if (remainTimeLabel == null)
			return;

		DateTime expireDate = GameManager.Instance.myCreateTeamDate + TimeSpan.FromDays(MissionManager.Instance.eventMissionDays);
		TimeSpan remain = expireDate - GameManager.Instance.GetDateTimeNow();
		if (remain.TotalSeconds < 0)
			remain = TimeSpan.Zero;
		remainTimeLabel.text = string.Format("{0}:{1:00}:{2:00}:{3:00}", remain.Days, remain.Hours, remain.Minutes, remain.Seconds);
	}
}
