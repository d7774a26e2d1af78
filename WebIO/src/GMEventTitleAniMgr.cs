/*
 * Collects the titles of event messages that are flagged for title display and whose start time
 * has passed. It shows them one at a time in a label and moves on with each
 * ChangeNextGMEventShowTitle call. The object hides itself when no title qualifies.
 */
using UnityEngine;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using System.Collections.Generic;

public class GMEventTitleAniMgr : MonoBehaviour {
	public UILabel titleLabel;

	List<GMEventData> showTitleList = new List<GMEventData>();
	int curShowTitleIndex = -1;

	void Start () {
		ResetShowTitleList();
	}

	public void ResetShowTitleList() {
		showTitleList.Clear();

		foreach(EVENT_INFO.EVENT_MESSAGE msg in GameManager.Instance.m_cEventMessageList) {
			if(msg.m_nTitleShow == 0)
				continue;
			if(GameManager.Instance.GetDateTimeNow() < msg.m_tStartDate)
				continue;

			Debug.Log("메인로비에 노출되는 gm event title : " + msg.m_sTitle);

			GMEventData gmEventData = new GMEventData();
			gmEventData.title = msg.m_sTitle;
			showTitleList.Add(gmEventData);
		}

		ChangeNextGMEventShowTitle();

		if(showTitleList.Count == 0) {
			gameObject.SetActive(false);
		}
		else {
			gameObject.SetActive(true);
		}
	}

	public void ChangeNextGMEventShowTitle() {
		if(showTitleList.Count == 0)
			return;

		// Wraps back to the first title after the last one. Because the index starts at -1, the
		// first call shows index 0.
		if(curShowTitleIndex >= showTitleList.Count-1) {
			curShowTitleIndex = 0;
		}
		else {
			curShowTitleIndex++;
		}
		titleLabel.text = showTitleList[curShowTitleIndex].title;
	}

	void Update () {
	}
}
