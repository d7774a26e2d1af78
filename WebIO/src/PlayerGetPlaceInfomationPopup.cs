/*
 * Shows a scrolling list of the ways a player card, manager card or item card can be obtained.
 * Each Initialize overload activates the popup, creates the row pool on first use and resets it.
 * It then adds rows for tournament cups, transfer, evolution and events as the source data asks,
 * falls back to a single impossible row, and repositions the grid. Rows are reused from
 * list_GetPlaceItem through GetItem, which returns the row at nItemObjectCount. That counter is
 * passed by reference to the IsSetting_* calls, so it can advance there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGetPlaceInfomationPopup : MonoBehaviour
{
	public GameObject obj_ItemParent;

	public UIGrid grid;

	public UIDraggablePanel dragPanel;

	public GameObject obj_colliderBox;

	/// <summary>
	/// Holds the loaded row prefab rather than an instance; it stays null until LoadDummyPrefeb
	/// runs.
	/// </summary>
	private GameObject obj_DummyItem;

	private List<GetPlaceInfomationItem> list_GetPlaceItem = new List<GetPlaceInfomationItem>();

	private int nItemObjectCount;

	public void Initialize(GameManager.PlayerCard playerCard, bool isWideUse = false)
	{
		base.gameObject.SetActive(true);
		// First use pre-creates the pool, and Reset then sets the counter back to 0 before rows
		// are filled.
		if (obj_DummyItem == null)
		{
			LoadDummyPrefeb();
		}
		Reset();
		GetPlaceInfomationItem getPlaceInfomationItem = null;
		// Entries of -1 in the cup array are skipped, as are cups the table lookup does not find.
		if (GameManager.Instance.IsGetTournamentPlayer(playerCard.index))
		{
			for (int i = 0; i < playerCard.howToGet_tournamentCupIndexArr.Length; i++)
			{
				if (playerCard.howToGet_tournamentCupIndexArr[i] == -1)
				{
					continue;
				}
				GameManager.CupActInfo activityTable_Cup;
				if (GameManager.Instance.GetCupActInfoTable(playerCard.howToGet_tournamentCupIndexArr[i], out activityTable_Cup))
				{
					getPlaceInfomationItem = GetItem();
					// Cup indexes above 1000 are shown without a position. Otherwise cupPosition is the
					// 1-based position of the index in cupindex, or its length if the index is not
					// found.
					if (playerCard.howToGet_tournamentCupIndexArr[i] > 1000)
					{
						getPlaceInfomationItem.IsSetting_Cup(activityTable_Cup, ref nItemObjectCount);
						continue;
					}
					int cupPosition = 0;
					for (int j = 0; j < activityTable_Cup.cupindex.Length; j++)
					{
						cupPosition++;
						if (activityTable_Cup.cupindex[j] == playerCard.howToGet_tournamentCupIndexArr[i])
						{
							break;
						}
					}
					getPlaceInfomationItem.IsSetting_Cup(activityTable_Cup, ref nItemObjectCount, cupPosition);
				}
			}
		}
		// Any transferRound other than 100 adds a transfer row.
		if (playerCard.transferRound != 100)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_TransferRound(ref nItemObjectCount);
		}
		if (playerCard.howToGet_evolution != 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Evolution(ref nItemObjectCount);
		}
		if (playerCard.howToGet_event != 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Event(ref nItemObjectCount);
		}
		// When no row has advanced the counter, a single impossible row is shown at position 0.
		if (nItemObjectCount == 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Impossible();
		}
		grid.Reposition();
	}

	public void Initialize(GameManager.ManagerCardTable managerCard, bool isWideUse = false)
	{
		base.gameObject.SetActive(true);
		if (obj_DummyItem == null)
		{
			LoadDummyPrefeb();
		}
		Reset();
		GetPlaceInfomationItem getPlaceInfomationItem = null;
		if (managerCard.transferRound != 100)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_TransferRound(ref nItemObjectCount);
		}
		if (managerCard.howToGet_event != 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Event(ref nItemObjectCount);
		}
		if (nItemObjectCount == 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Impossible();
		}
		grid.Reposition();
	}

	public void Initialize(int itemcode)
	{
		GameManager.ItemFunctionCard itemFunctionCard = GameManager.Instance.GetItemFunctionCard(itemcode);
		base.gameObject.SetActive(true);
		if (obj_DummyItem == null)
		{
			LoadDummyPrefeb();
		}
		Reset();
		GetPlaceInfomationItem getPlaceInfomationItem = null;
		if (GameManager.Instance.IsGetTournamentItem(itemcode))
		{
			for (int i = 0; i < itemFunctionCard.howToGet_tournamentCupIndexArr.Length; i++)
			{
				if (itemFunctionCard.howToGet_tournamentCupIndexArr[i] == -1)
				{
					continue;
				}
				GameManager.CupActInfo activityTable_Cup;
				if (GameManager.Instance.GetCupActInfoTable(itemFunctionCard.howToGet_tournamentCupIndexArr[i], out activityTable_Cup))
				{
					getPlaceInfomationItem = GetItem();
					// Cups are handled the same way as in the player card overload.
					if (itemFunctionCard.howToGet_tournamentCupIndexArr[i] > 1000)
					{
						getPlaceInfomationItem.IsSetting_Cup(activityTable_Cup, ref nItemObjectCount);
						continue;
					}
					int cupPosition = 0;
					for (int j = 0; j < activityTable_Cup.cupindex.Length; j++)
					{
						cupPosition++;
						if (activityTable_Cup.cupindex[j] == itemFunctionCard.howToGet_tournamentCupIndexArr[i])
						{
							break;
						}
					}
					getPlaceInfomationItem.IsSetting_Cup(activityTable_Cup, ref nItemObjectCount, cupPosition);
				}
			}
		}
		if (itemFunctionCard.howToGet_event != 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Event(ref nItemObjectCount);
		}
		if (nItemObjectCount == 0)
		{
			getPlaceInfomationItem = GetItem();
			getPlaceInfomationItem.IsSetting_Impossible();
		}
		grid.Reposition();
	}

	public void Reset()
	{
		// The scroll position is reset, every pooled row gets IsSetting_Enable with its index, and
		// the counter returns to 0 so rows are overwritten from the first one.
		dragPanel.ResetPosition();
		for (int i = 0; i < list_GetPlaceItem.Count; i++)
		{
			list_GetPlaceItem[i].IsSetting_Enable(i);
		}
		nItemObjectCount = 0;
	}

	public void Click_Close()
	{
		base.gameObject.SetActive(false);
	}

	public void LoadDummyPrefeb()
	{
		if (obj_DummyItem == null)
		{
			obj_DummyItem = Resource.Load<GameObject>("Prefabs/TeamManaging/New/PlayerGetPlaceInformationItem");
			// Deactivating the prefab makes each instance copied from it start inactive.
			obj_DummyItem.SetActive(false);
			// Builds four rows up front by advancing the counter after each GetItem call.
			for (int i = 0; i < 4; i++)
			{
				GetItem();
				nItemObjectCount++;
			}
		}
	}

	public GetPlaceInfomationItem GetItem()
	{
		// A new row is instantiated under the grid only when the counter reaches the pool size, so
		// the pool grows one row at a time and is never shrunk.
		if (nItemObjectCount >= list_GetPlaceItem.Count)
		{
			GameObject itemObject = UnityEngine.Object.Instantiate(obj_DummyItem) as GameObject;
			itemObject.transform.parent = grid.gameObject.transform;
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localRotation = Quaternion.identity;
			itemObject.transform.name = string.Format("PlayerGetPlaceInformationItme_{0}", nItemObjectCount);
			list_GetPlaceItem.Add(itemObject.GetComponent<GetPlaceInfomationItem>());
		}
		return list_GetPlaceItem[nItemObjectCount];
	}
}
