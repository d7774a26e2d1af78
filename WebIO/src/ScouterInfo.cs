/*
 * Holds the client-side state for one scouter slot and the list items that draw it. Init turns the
 * 0-based array slot into a 1-based Index and loads the table rows for the current and next level.
 * The setters chain upward (working implies hired, hired implies unlocked), and each one sets
 * needValidating. Validate redraws every registered item and clears the flag, so calling it again
 * without a state change does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScouterInfo
{
	public GameManager.ScouterTable tableData;
	public GameManager.ScouterTable nextTableData;
	
	public int nIndex;

    public int Index {get { return nIndex; } }
	/// <summary>
	/// A new scouter starts at level 1 and locked; SetLevelUp is the only place the level changes.
	/// </summary>
	int nLevel = 1; 
	public int Level { get { return nLevel; } }
	bool isHired;
	public bool IsHired { get { return isHired; } }
	bool isWorking;
	public bool IsWorking { get { return isWorking; } }
	bool isLocked = true;
	public bool IsLocked { get { return isLocked; } }

	bool isLevelUp;
	public bool IsLevelUp { get { return isLevelUp; } }

	bool isLeveUpSuccess;
	public bool IsLevelUpSuccess { get { return isLeveUpSuccess; } }

	System.DateTime tLevelUpTime;
	public System.DateTime LevelUpTime { get { return tLevelUpTime; } }

	// 스카우터 아이템에서 사용.
	public bool needValidating = true;
	public List<ScoutListItem> scouterItems = new List<ScoutListItem>();
	public void Init(int arrIdx)
	{
		nIndex = arrIdx + 1;
		GameManager.Instance.GetScouterTable( nIndex, nLevel, out tableData);
		GameManager.Instance.GetScouterTable( nIndex, nLevel + 1, out nextTableData);
	}
	
	
	public void SetLocked(bool locked)
	{
		isLocked = locked;
		needValidating = true;
	}

	public void SetHired()
	{
		if(isLocked)
			SetLocked(false);
		isHired = true;
		needValidating = true;
	}
	
	public void SetWorking( bool working)
	{
		if(!isHired)
			SetHired();

		isWorking = working;
		needValidating = true;
	}

	public void SetLevelUp(bool bLevelUp, int curLevel, System.DateTime endTime)
	{
		if(isLocked)
			SetLocked(false);

		isLevelUp = bLevelUp;
		if(!isLevelUp)
		{
			// When a level-up stops, the success flag is cleared too, because isLevelUp is false
			// here.
			isLeveUpSuccess = isLevelUp;
		}
		else
		{
			tLevelUpTime = endTime;
		}
		nLevel = curLevel;
		needValidating = true;
		// Reloads both table rows for the new level; for example curLevel 3 loads rows 3 and 4.
		GameManager.Instance.GetScouterTable( nIndex, curLevel, out tableData);
		GameManager.Instance.GetScouterTable( nIndex, nLevel + 1, out nextTableData);
	}

	public void LeveUpEnd()
	{
		if(isLocked)
			SetLocked(false);

		// Leaves isLevelUp true and sets success, so items show the finished state until
		// SetLevelUp(false, ...) clears both flags.
		isLevelUp = true;
		isLeveUpSuccess = true;
		needValidating = true;
	}

	public void Validate()
	{
		if(needValidating)
		{
			for(int i = 0; i < scouterItems.Count; i++)
				scouterItems[i].Validate();

			needValidating = false;
		}
	}
}
