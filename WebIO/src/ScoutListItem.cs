/*
 * Draws one scouter slot and keeps its level-up countdown running. Init adds the item to the
 * scouter's item list and sets its needValidating flag, so ScouterInfo.Validate can redraw every
 * item for that scouter. Validate clears the overlays and then shows the locked, not-hired (hire
 * price) or hired state, with level, working and level-up details. Each frame, UpdateScout moves a
 * pending level-up countdown forward and recomputes the ball cost to finish early. When time runs
 * out it marks the level-up as finished and sets the info popup's cost to 0. Subclasses override
 * Init, Reset and Validate for other layouts.
 */
using UnityEngine;
using System;

public class ScoutListItem : MonoBehaviour {
	public GameObject objLock;
	public GameObject objUnLock;
	public GameObject objDisabled;
	public GameObject objBtnDisabled;
	public GameObject objBall;
	public GameObject objWorking;
	public GameObject objLevel;
	public GameObject objCheck;
	public GameObject objTimer;
	public GameObject objSuccess;

	public UISprite spCharacter;
	public UISprite spProgress;
	public UILabel lbString;
	public UILabel lbLevel;
	public UILabel[] lbTime;

	public Collider colliderBox;

	protected Color colorName = new Color(0.98f, 0.99f, 0.0f);

	/// <summary>
	/// The ball cost to finish the current level-up early, refreshed by UpdateScout only while time
	/// remains.
	/// </summary>
	protected int costLeveUpCompletion;
	public int CostLevelUpCompletion { get { return costLeveUpCompletion; }  }

	//gold
	public int Gold { get { return scouterInfo.tableData.price; } }
	public int CostLevelUp { get { return scouterInfo.tableData.priceLevelUp;} }
	
	protected string characterSpriteName;

	protected ScouterInfo scouterInfo;
	public ScouterInfo Scouter { get { return scouterInfo; } }

	protected DateTime curTime;
	protected DateTime nextTime;
	protected int mRemainTotalTime_sec;

	public virtual void Init(ScouterInfo scouter)
	{
		scouterInfo = scouter;
		
		// The Contains check keeps a repeated Init from adding the same item twice.
		if(!scouterInfo.scouterItems.Contains(this))
		{
			scouterInfo.scouterItems.Add(this);
			scouterInfo.needValidating = true;
		}

		characterSpriteName = scouterInfo.tableData.spriteName;
	}

	public virtual void Reset()
	{
		colliderBox.enabled = true;
		objLock.SetActive(false);
		objUnLock.SetActive(false);
		objBall.SetActive(false);
		objDisabled.SetActive(false);
		objTimer.SetActive(false);
		objSuccess.SetActive(false);
	}

	public virtual void Validate()
	{
		// Every overlay is turned off first, so each branch below only needs to turn on what its
		// state shows.
		Reset();

		if(objWorking)
		{
			objWorking.SetActive(false);
			objDisabled.SetActive(false);
		}

		if(scouterInfo.IsLocked)
		{
			objLock.SetActive(true);
			objLevel.SetActive(false);
			colliderBox.enabled = true;
		}
		else
		{
			objUnLock.SetActive(true);
			objBtnDisabled.SetActive(false);
			if(scouterInfo.IsHired)
			{
				objLevel.SetActive(true);
				objBtnDisabled.SetActive(true);

				spCharacter.spriteName = characterSpriteName;
				// The disabled overlays use the character sprite name with "_disable" appended.
				objDisabled.transform.GetComponent<UISprite>().spriteName = string.Format("{0}_disable", characterSpriteName);
				objBtnDisabled.transform.GetComponent<UISprite>().spriteName = string.Format("{0}_disable", characterSpriteName);
				objDisabled.transform.GetComponent<UISprite>().MakePixelPerfect();
				objBtnDisabled.transform.GetComponent<UISprite>().MakePixelPerfect();

				lbString.color = colorName;
				lbString.text = scouterInfo.tableData.name;
				lbLevel.text = scouterInfo.Level.ToString();

				if(scouterInfo.IsWorking)
				{
					objWorking.SetActive(true);
					objDisabled.SetActive(true);
					// With its collider off, a working scouter's slot no longer receives clicks.
					colliderBox.enabled = false;
				}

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
			else
			{
				// An unlocked slot that is not hired shows the add image and its hire price from
				// Gold.
				spCharacter.spriteName = "Scout_img_scouter_add";
				lbString.color = Color.white;
				lbString.text = Gold.ToString();
				objBall.SetActive(true);
				objLevel.SetActive(false);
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

				// TimeSpan.Seconds is only the 0–59 seconds part of the gap: a gap of 1.4 s gives
				// 1 and runs the update, while 0.8 s gives 0 and waits.
				TimeSpan time = curTime - nextTime;
				if(time.Seconds > 0)
				{
					if(UpdateTime())
						costLeveUpCompletion = TransferMarketMain.Instance.GetChaguBall_ScoutLevelUpEnd(scouterInfo.LevelUpTime);
					// nextTime moves forward whether or not time remains, so the next check
					// measures from this frame.
					nextTime = curTime;
				}
			}
		}
	}


	public bool UpdateTime()
	{	
		if(scouterInfo.nextTableData == null)
			return false;

		// Relies on curTime having just been set by UpdateScout.
		TimeSpan remainTime = scouterInfo.LevelUpTime - curTime;
		if(remainTime.TotalSeconds <= 0)
		{
			// Ends the level-up on the client and sets the popup's cost to 0, so ClickLevelUp then
			// asks for completion without a confirm popup.
			scouterInfo.LeveUpEnd();
			if(TransferMarketMain.Instance.popupMgr.scoutInfoPopup != null)
				TransferMarketMain.Instance.popupMgr.scoutInfoPopup.Setcost(0);
			return false; // 남은 시간 없음.
		}
		
		mRemainTotalTime_sec = (int)remainTime.TotalSeconds;
		// Caps the countdown at the level-up duration: 700 s left with a 600 s duration shows 600.
		if(mRemainTotalTime_sec > scouterInfo.nextTableData.timeLevelUp)
			mRemainTotalTime_sec = scouterInfo.nextTableData.timeLevelUp;

		foreach(UILabel str in lbTime)
			str.text = StringUtil.MakeTimeString(mRemainTotalTime_sec);
		
		UpdateTimeSliderValue();
		
		return true;
	}
	
	
	public void UpdateTimeSliderValue()
	{
        if (scouterInfo.nextTableData == null)
            return;

        // Example: 300 s left of a 600 s level-up fills the progress bar to 0.5.
        float value = (float)mRemainTotalTime_sec / (float)scouterInfo.nextTableData.timeLevelUp;
		if (value < 0f) value = 0f;
		spProgress.fillAmount = value;
	}
}
