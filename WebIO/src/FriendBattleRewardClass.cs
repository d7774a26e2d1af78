/*
 * Fills one column of the friend battle reward board with the reward rows whose rankMaxCount
 * equals currentMaxCount. Ranks 1 to 4 go into slots 0 to 3, each with an item sprite, a name and
 * a count drawn from digit sprites. The parent panel sets classNo and currentMaxCount right after
 * instantiation, and Start reads them. Refresh then clears every slot, fills the matching ones and
 * picks the highlighted background when the local friend count falls inside this column's range.
 */
using UnityEngine;

public class FriendBattleRewardClass : MonoBehaviour 
{
	public const string PREFAB_PATH = "Prefabs/BattleLeagueMode/FriendBattleRewardClass";
	/// <summary>
	/// HEIGHT is the vertical step the panel leaves between columns.
	/// </summary>
	public const float WIDTH = 1060;
	public const float HEIGHT = 159;

	public UISprite[] BG;
	public UISprite[] rewardSprite;
	public UILabel[] rewardLabel;

	public UISprite[] value1;
	public UISprite[] value2;
	public UISprite[] unit;
	public UISprite titleBG;
	public UISprite titleName;
	
	private Transform mCachedTransform;
	private int mClassNo;
	public int currentMaxCount;
	public bool myClass;
	

	private int myFriendCount;

	
	public Transform cachedTransform
	{
		get
		{
			if( mCachedTransform == null )
			{
				mCachedTransform = transform;
			}
			return mCachedTransform;
		}
	}

	public int classNo
	{
		get
		{
			return mClassNo;
		}
		set
		{
			 mClassNo = value;
		}
	}


	void Start()
	{
		// The friend count is one less than the number of entries in myFriendList, so 21 entries
		// give 20.
		myFriendCount		= GameManager.Instance.myFriendList.Count - 1;
		// classNo 0 gives the sprite ending SubTitle05, and classNo 3 gives SubTitle08.
		titleName.spriteName = "FriendBattle_Present_SubTitle0" + (5 + mClassNo);
		titleName.MakePixelPerfect();
		Refresh();
	}

	void SetMyclass()
	{	
		titleBG.spriteName = "FriendBattle_Present_Me_VColumn01";

		// Every background piece gets the middle sprite except the last, which gets the end
		// sprite.
		for (int i = 0; i < BG.Length; i++) 
		{
				BG[i].spriteName = "FriendBattle_Present_Me_VColumn02";

				if (i == BG.Length -1 ) {
						BG [i].spriteName = "FriendBattle_Present_Me_VColumn03";
				}
		}
	}

	void SetOtherClass()
	{
		titleBG.spriteName = "FriendBattle_Present_VColumn01";

		for (int i = 0; i < BG.Length; i++) 
		{
				BG[i].spriteName = "FriendBattle_Present_VColumn02";
				
				if(i == BG.Length -1 )
				{
						BG[i].spriteName = "FriendBattle_Present_VColumn03";
				}
		}
	}


	void Refresh()
	{
		AllInfoObjectOFF ();
		foreach( object attrObj in GameManager.Instance.friendBattleRewardTable)
		{
			GameManager.FriendBattleRewardTable table = attrObj as GameManager.FriendBattleRewardTable; 
			// Rows ranked above 4 have no slot and are skipped.
			if (table.rank > 4) 
			{
				continue;
			} 
			else if (table.rankMaxCount == currentMaxCount) 
			{
				// myClass is only ever set to true, when the friend count lies within this row's
				// min and max, both inclusive.
				if ((table.rankMinCount <= myFriendCount)&& ( myFriendCount <= table.rankMaxCount)) 
				{
					myClass = true;
				}
				
				if (table.rank == 1 ) {
	
						SetInfoObject(0,table.item,table.spriteName,table.count);
				
				} else if (table.rank == 2 ) {
			
					SetInfoObject(1,table.item,table.spriteName,table.count);
					
				} else if (table.rank == 3 ) {
				
				SetInfoObject(2,table.item,table.spriteName,table.count);

				
				} else if (table.rank == 4 ) {
				
					SetInfoObject(3,table.item,table.spriteName,table.count);
				}
			}
				
		}

		if (myClass) {
		
						SetMyclass (); 
				} else {
		
						SetOtherClass ();
				}
	}

	void SetItemCountSprite(int _index, int _count)
	{
		// A count of 25 shows 2 in value2 and 5 in value1; counts below 10 hide value2.
		int firstValue = _count % 10;
		int secondValue = _count / 10;

		if( _count >= 10 )	// 2자리수
		{
			value2[_index].gameObject.SetActive( true );
			value2[_index].spriteName = "BattleLeague_Present_Count" + secondValue;
			value2[_index].MakePixelPerfect();
		}
		else
		{
			value2[_index].gameObject.SetActive( false );
		}

		unit[_index].gameObject.SetActive(true);
		value1[_index].gameObject.SetActive(true);
		value1[_index].spriteName = "BattleLeague_Present_Count" + firstValue;
		value1[_index].MakePixelPerfect();
	}

	void SetInfoObject(int _index,int _itemCode,string _spriteName, int _itemCount)
	{
		rewardSprite[_index].gameObject.SetActive(true);
		rewardSprite[_index].spriteName = _spriteName;
		rewardSprite[_index].MakePixelPerfect();
		
		GameManager.BaseItemCard itemCard = null;
		itemCard = GameManager.Instance.GetBaseItemCard(_itemCode);

		// The name label is shown only when the item card lookup finds the item.
		if (itemCard != null )
		{
			rewardLabel[_index].gameObject.SetActive(true);
			rewardLabel[_index].text = itemCard.GetItemName();
		}

		SetItemCountSprite(_index, _itemCount);

	}

	void AllInfoObjectOFF()
	{
		// The loop runs over rewardSprite's length, so the other four arrays need at least that
		// many entries.
		for (int i = 0; i < rewardSprite.Length; i++)
		{
			rewardSprite[i].gameObject.SetActive(false);
			rewardLabel[i].gameObject.SetActive(false);
			value2[i].gameObject.SetActive(false);
			value1[i].gameObject.SetActive(false);
			unit[i].gameObject.SetActive(false);
		}	
	}
}
