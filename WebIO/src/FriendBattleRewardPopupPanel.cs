/*
 * Builds the friend battle reward board. It creates four reward columns under columnParent and
 * collects the distinct rankMaxCount values from the reward table. It then stacks the columns
 * vertically and gives each one its index and its friend-count bracket.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendBattleRewardPopupPanel : MonoBehaviour 
{
	public const float COLUMN_OFFSET = 117f;

	public Transform columnParent;
	public UIDraggablePanel draggablePanel;
	public FriendBattleRewardClass[] rewardColumns;
	int totalKindCount;
	List<int> maxCounts = new List<int>();

	void Start()
	{
		rewardColumns = new FriendBattleRewardClass[4] ;
		Object obj = Resource.Load<GameObject>("Prefabs/BattleLeagueMode/FriendBattleRewardClass");
		if( obj != null )
		{
			for (int i = 0; i < 4 ;  i++) 
			{
				GameObject go = GameObject.Instantiate(obj) as GameObject;
				Transform cachedTransform = go.transform;
				cachedTransform.parent = columnParent;
				cachedTransform.localScale = Vector3.one;
				cachedTransform.localRotation = Quaternion.identity;
				cachedTransform.localPosition = Vector3.zero;
				rewardColumns[i] = go.GetComponent<FriendBattleRewardClass>();
				go.SetActive(true);
			}
		}

		int beforeCount = 0;
		foreach( object attrObj in GameManager.Instance.friendBattleRewardTable)
		{
			GameManager.FriendBattleRewardTable table = attrObj as GameManager.FriendBattleRewardTable; 

			// A new bracket is recorded whenever rankMaxCount differs from the previous row's, so
			// rows must be grouped by it: 10, 10, 20, 30 gives [10, 20, 30].
			if (beforeCount != table.rankMaxCount)
			{
				totalKindCount++;
				maxCounts.Add(table.rankMaxCount);
			}
			beforeCount = table.rankMaxCount;

		}

		for (int i = 0; i < 4; i ++) 
		{
			if (rewardColumns[i] != null)
			{
			// Columns step down by HEIGHT from COLUMN_OFFSET, giving y = 117, -42, -201 and -360.
			rewardColumns[i].cachedTransform.localPosition = new Vector3(0 , COLUMN_OFFSET - (i * FriendBattleRewardClass.HEIGHT));
			rewardColumns[i].classNo = i;
			rewardColumns[i].currentMaxCount = maxCounts[i];
			}
		}
	}
}
