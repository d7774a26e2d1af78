/*
 * Manages the five scouter rows. Init binds each list item to the scouter in the same slot,
 * GetFindHiredScout finds a free scouter, and SetCheckMark marks one item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScoutList : MonoBehaviour {
	public List<ScoutListItem> ItemList;

	public void Init()
	{
		// The count is fixed at five, so ItemList and scouterInfo both need at least five entries.
		for( int i = 0; i<5; i++)
		{
			ItemList[i].Init(TransferMarketMain.Instance.scouterInfo[i]);
		}
	}

	public int GetFindHiredScout()
	{
		for( int i = 0; i<5; i++)
		{
			if(TransferMarketMain.Instance.scouterInfo[i].IsHired)
			if(!TransferMarketMain.Instance.scouterInfo[i].IsWorking)
			if(!TransferMarketMain.Instance.scouterInfo[i].IsLevelUp)
			{
				// Returns the 1-based Index of the first scouter that is hired, not working and
				// not levelling up, or -1 if there is none.
				return TransferMarketMain.Instance.scouterInfo[i].Index;
			}
		}

		return -1;
	}

	public void SetCheckMark( int tableIndex )
	{
		for(int i = 0; i < ItemList.Count; i++)
		{
			ScoutListItem item = ItemList[i];
			if(item.objCheck == null)
				continue;

			// tableIndex is 1-based: a value of 2 checks ItemList[1] and unchecks all the others.
			if(i + 1 == tableIndex)
			{
				item.objCheck.SetActive(true);
			}
			else
			{
				item.objCheck.SetActive(false);
			}
		}
	}
}
