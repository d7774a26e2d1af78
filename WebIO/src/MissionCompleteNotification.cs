/*
 * Queues mission-complete notices and shows them one at a time in a panel that slides in from
 * local x 500, stays for 5 seconds, and slides back out. CompleteMission filters and enqueues
 * notices and starts the panel if it is idle. ShowPanel dequeues the oldest notice, fills in the
 * visuals and starts the slide-in tween. Update drives the sequence from bMoveInScreen, waitTime
 * and whether an iTween component is still on moveObj: that component's presence means a slide is
 * still running.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionCompleteNotification : MonoBehaviour {
	public GameObject moveObj;
	public UILabel missionLabel;
	public UISprite missionTypeSprite;
	public UISprite missionIconSprite;
	public UILabel[] missionTypeLabel;


	bool bMoveInScreen = false;
	/// <summary>
	/// A value of -1 means the 5-second display timer has not started, and any other value is the
	/// Time.time at which the slide-out begins.
	/// </summary>
	float waitTime= -1.0f;

	List<GameManager.MissionTable> missionList = new List<GameManager.MissionTable>();
	// Use this for initialization
	void Start () {
		moveObj.SetActive(false);
	}

	void Update () {
		// An inactive panel means the queue is idle, so Update does nothing until CompleteMission
		// or ShowPanel activates it.
		if (moveObj.activeSelf)
		{	
			//완전히 화면에 나온 상태
			if (bMoveInScreen)
			{
				// The timer starts only once the slide-in tween has finished, so the 5 seconds
				// count from when the panel is fully on screen.
				if (waitTime < 0.0f && moveObj.GetComponent<iTween>() == null) waitTime = Time.time + 5.0f;
				else if (waitTime >= 0.0f && waitTime < Time.time)
				{
					bMoveInScreen = false;
					waitTime = -1.0f;
					iTween.MoveTo(moveObj, iTween.Hash("position", new Vector3(500.0f,0.0f,0.0f), "easeType", "easeOutQuint", "time", 0.5f, "islocal", true));
				}
			}
			//이동 중인 상태
			else
			{	
				// Once the slide-out has finished, the next queued notice slides in, or the panel
				// hides if the queue is empty.
				if (moveObj.GetComponent<iTween>() == null) {
					if( missionList.Count > 0) ShowPanel();
					else moveObj.SetActive(false);
				}
			}
		}


	}

	/// <summary>
	/// Emptying the queue and hiding the panel stops Update from showing any further notices.
	/// </summary>
	public void Clear()
	{
		missionList.Clear();
		moveObj.SetActive(false);
	}

	public void CompleteMission (GameManager.MissionTable completeMission)
	{
		if (completeMission == null) return;
		// Notices for any mission type other than DAY, BASIC, CHALLENGE or BINGO are dropped.
		if (completeMission.missionType != GameManager.MissionTable.MISSION_TYPE.DAY
		    && completeMission.missionType != GameManager.MissionTable.MISSION_TYPE.BASIC
		    && completeMission.missionType != GameManager.MissionTable.MISSION_TYPE.CHALLENGE
		    && completeMission.missionType != GameManager.MissionTable.MISSION_TYPE.BINGO
		    ) return;


		// Type and index are combined into one key. For example, a type value of 2 with index 35
		// gives 20000035.
		int missionUniqcCode = (int) (completeMission.missionType)*10000000 + completeMission.index;

		GameManager.MissionTable tableMission = null;
		if (MissionCompleteInGamePopup.inGameMissionCompleteMap.TryGetValue(missionUniqcCode ,out tableMission)) return; //인게임에서 완료한 미션을 만들어야 한다면 스킵한다.

		missionList.Add(completeMission);
		// While the panel is active, the new entry just waits in the queue, and Update shows it
		// after the current notice leaves.
		if (moveObj.activeSelf) return; //이미 출력중이면 return. update에서 순차적으로 출력할 것임.
		
		
		//모든 숨겨져 있던 요소들을 표시
		ShowPanel();
		moveObj.SetActive(true);
	}

	void ShowPanel()
	{	
		if (missionList.Count <= 0)	return;

		// Entries are taken from the front, so notices appear in the order they were completed.
		GameManager.MissionTable completeMission = missionList[0];
		missionList.RemoveAt(0);

		//이름 표시
		missionLabel.text = completeMission.name;
		
		if (completeMission.missionType == GameManager.MissionTable.MISSION_TYPE.DAY )
		{
			missionIconSprite.spriteName = "Top_Hud_Mission_Icon01";
			missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for(int i = 0; i < missionTypeLabel.Length; ++i) missionTypeLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(103);
		}
		else if (completeMission.missionType == GameManager.MissionTable.MISSION_TYPE.BASIC )
		{
			missionIconSprite.spriteName = "Top_Hud_Mission_Icon06";
			missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for(int i = 0; i < missionTypeLabel.Length; ++i) missionTypeLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(104);
		}
		else if (completeMission.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE )
		{
			// A diffType other than 1, 2 or 3 leaves the icon from the previous notice.
			if (completeMission.diffType == 3) missionIconSprite.spriteName = "Top_Hud_Mission_Icon02";
			else if (completeMission.diffType == 2)missionIconSprite.spriteName = "Top_Hud_Mission_Icon03";
			else if (completeMission.diffType == 1)missionIconSprite.spriteName = "Top_Hud_Mission_Icon04";
			missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for(int i = 0; i < missionTypeLabel.Length; ++i) missionTypeLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(105);
		}
		else if (completeMission.missionType == GameManager.MissionTable.MISSION_TYPE.BINGO )
		{
			missionIconSprite.spriteName = "Top_Hud_Mission_Icon07";
			missionTypeSprite.spriteName = "Top_Hud_Mission_Title01";
			for(int i = 0; i < missionTypeLabel.Length; ++i) missionTypeLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(110);
		}

		missionTypeSprite.MakePixelPerfect();
		moveObj.SetActive(true);
		bMoveInScreen = true;
		waitTime = -1.0f;
		// The panel is placed at the slide-out end position before tweening to zero, so each
		// notice enters from the same side.
		moveObj.transform.localPosition = new Vector3(500.0f,0.0f,0.0f);
		iTween.MoveTo(moveObj, iTween.Hash("position", Vector3.zero, "easeType", "easeOutQuint", "time", 0.5f, "islocal", true));

		SoundManager.Instance.PlaySound(1312, 0f, 1f, false, 0f, null);
	}
}
