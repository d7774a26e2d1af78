/*
 * A scouter slot used inside the info popup. Reset and Validate handle only the timer and success
 * overlays and the character sprite. Its own per-frame countdown also passes each recomputed
 * finish cost to the transfer market's info popup through Setcost.
 */
using UnityEngine;
using System;

public class ScoutListItem_Info : ScoutListItem {

	public override void Init (ScouterInfo scouter)
	{
		base.Init (scouter);
	}

	public override void Reset ()
	{
		// Only the two level-up overlays are reset; the lock, hire and working parts of the base
		// layout are not touched here.
		objTimer.SetActive(false);
		objSuccess.SetActive(false);
	}

	public override void Validate ()
	{
		Reset();
		spCharacter.spriteName = characterSpriteName;
		if(scouterInfo.IsHired)
		{
			if(scouterInfo.IsLevelUp)
			{
				objTimer.SetActive(true);
				if(scouterInfo.IsLevelUpSuccess)
				{
					objSuccess.SetActive(true);
					objTimer.SetActive(false);
					foreach(UILabel str in lbTime)
						str.text = StringUtil.MakeTimeString(0);
					spProgress.fillAmount = 0f;
				}
			}
		}
	}

	void Update()
	{
		UpdateScout();
	}

	public void UpdateScout()
	{
		if(scouterInfo.IsLevelUp)
		{
			if(!scouterInfo.IsLevelUpSuccess)
			{
				curTime = GameManager.Instance.GetDateTimeNow();

				TimeSpan time = curTime - nextTime;
				if(time.Seconds > 0)
				{
					if(UpdateTime())
					{
						costLeveUpCompletion = TransferMarketMain.Instance.GetChaguBall_ScoutLevelUpEnd(scouterInfo.LevelUpTime);
						// This call has no null check, so scoutInfoPopup must be set while this
						// item counts down.
						TransferMarketMain.Instance.popupMgr.scoutInfoPopup.Setcost(costLeveUpCompletion);
					}
					nextTime = curTime;
				}
			}
		}
	}
}
