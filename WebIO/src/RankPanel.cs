/*
 * Shows the friend ranking with six pooled rows that are reused as the list scrolls. Awake creates
 * the rows under the scroll collider, and Start sizes the dummy object and collider to the friend
 * count. Each Update turns the panel's scroll offset into the first visible friend index and
 * refills the rows only when that index changes. Profile images load asynchronously, and
 * LoadFriendProfileTexture stores each one and forces a refill.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankPanel : MonoBehaviour
{
	/// <summary>
	/// Row height in local units, used both to place rows and to turn scroll offset into a friend
	/// index.
	/// </summary>
	private const float friendOffsetY = 105.0f;
	Vector3 baseFriendObjPos = Vector3.zero;
	/// <summary>
	/// Index of the friend shown in the first pooled row. A value of -1 makes the next
	/// UpdateFriendScroll refill the rows.
	/// </summary>
	private int friendScrollIndex = 0;
	
	public GameObject friendDummyObj;
	public UIDraggablePanel friendDraggablePanel;
	public BoxCollider friendScrollBoxCollider;
	private float friendScrollBaseY;
	public GameObject[] friendListObj;
	private UIPanel scrollPanel;

	struct FrinedMiniGameData
	{
		public int index;
		public int point;
	}
	
	MinigameFriendInfo[] friendInfo;
	// Use this for initialization
	void Awake () 
	{
		friendInfo = new MinigameFriendInfo[6];
		
		GameObject prefabObject = Resource.Load<GameObject>("Prefabs/MiniGameLobby/MinigameFriendInfo");
		for( int index = 0 ; index < 6 ; ++index )
		{
			GameObject instObject = Instantiate(prefabObject) as GameObject;
			Transform instTransform = instObject.transform;
			
			instTransform.parent = friendScrollBoxCollider.transform;
			instTransform.localScale = Vector3.one;
			instTransform.localRotation = Quaternion.identity;
			// Rows start 177 units up and step down by the row height; for example, row 2 sits at
			// 177 - 210 = -33.
			instTransform.localPosition = new Vector3(0.0f, 177.0f-(friendOffsetY*index));
			
			friendListObj[index] = instObject;
			friendInfo[index] = instObject.GetComponent<MinigameFriendInfo>();
		}
		
		scrollPanel = friendDraggablePanel.GetComponent<UIPanel>();
		
		baseFriendObjPos = friendListObj[0].transform.localPosition;
		friendScrollIndex = -1;
		
		friendScrollBaseY = friendDraggablePanel.transform.localPosition.y;
	}
	
	// Use this for initialization
	void Start () 
	{
		List<GameManager.MyFriendInfo> friendList = GameManager.Instance.myFriendList;
		// Content height is the friend count times the row height, with 514 as the minimum; for
		// example, 3 friends give 315, so 514 is used.
		float height = Mathf.Max( 514.0f, friendList.Count * friendOffsetY );
		friendDummyObj.transform.localScale = new Vector3(1.0f, height, 1.0f);
		
		Vector3 newFriendBoxColliderSize = friendScrollBoxCollider.size;
		newFriendBoxColliderSize.y = height * 2.0f;
		friendScrollBoxCollider.size = newFriendBoxColliderSize;

		for( int index = 0 ; index < friendList.Count ; ++index )
		{
			GameManager.MyFriendInfo friendInfo = friendList[index];
			// Clears every cached texture so each one is set again when its row becomes visible.
			friendInfo.profileTexture = null;
		}
	}
	
	void Update()
	{
		UpdateFriendScroll();
	}

	private void UpdateFriendScroll()
	{
		// Offset from the start divided by row height, truncated, gives the first visible friend;
		// for example, an offset of 230 gives 2.
		float scrollOffset = (friendDraggablePanel.transform.localPosition.y - friendScrollBaseY);
		int scrollIndex = (int)(scrollOffset/friendOffsetY);
		
		if( scrollIndex < 0 ) return;
		
		scrollIndex = Mathf.Abs(scrollIndex);
		// Clamps the index so the six rows never run past the list end; for example, 8 friends at
		// index 4 become 2. With six or fewer friends the index is 0.
		if( scrollIndex+6 > GameManager.Instance.myFriendList.Count ) scrollIndex = Mathf.Max(0, GameManager.Instance.myFriendList.Count-6);
		
		if( scrollIndex == friendScrollIndex ) return;
		
		// Keeps textures for friends from six before to twelve after the start index and nulls the
		// rest; for example, a start of 10 keeps 4 through 22.
		int profileStartIndex = scrollIndex-6;
		int profileEndIndex = scrollIndex+6+6;
		for( int index = 0 ; index < GameManager.Instance.myFriendList.Count ; ++index )
		{
			if( index >= profileStartIndex && index <= profileEndIndex ) continue;
			
			GameManager.MyFriendInfo friendInfo = GameManager.Instance.myFriendList[index];
			friendInfo.profileTexture = null;
		}

		friendScrollIndex = scrollIndex;
		
		for( int index = 0 ; index < 6 ; ++index )
		{
			if( (index+scrollIndex) < GameManager.Instance.myFriendList.Count )
			{
				int dataIndex = index+scrollIndex;
				int realIndex = dataIndex;
				GameManager.MyFriendInfo friendInfo = GameManager.Instance.myFriendList[dataIndex];
				
				friendListObj[index].SetActive(true);
				// Each row moves to its friend's absolute position in the content, so a reused row
				// appears in the right place.
				friendListObj[index].transform.localPosition = new Vector3(baseFriendObjPos.x, baseFriendObjPos.y-(realIndex*friendOffsetY), baseFriendObjPos.z);
				this.friendInfo[index].isPlayer = friendInfo.kakaoId == KakaoManager.Instance.myUserId;
				this.friendInfo[index].nameLabel.text = GameManager.Instance.ChangeShortName(friendInfo.kakaoNickName);
				this.friendInfo[index].scoreLabel.text = friendInfo.miniGamePoint.ToString();
				this.friendInfo[index].comboLabel.text = friendInfo.miniGameMaxCombo.ToString(); 
				
				GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable( friendInfo.emblemIndex );
				if( emblem != null )
				{
					this.friendInfo[index].emblemSprite.spriteName = "emblem_"+emblem.sprite_number.ToString();
				}
				
				if( friendInfo.profileTexture != null ) {
					this.friendInfo[index].profileTexture.mainTexture = friendInfo.profileTexture;
				}
				else
				{
					// The placeholder is stored on the friend before the load starts, so a later
					// refill finds a texture and does not request the image again.
					friendInfo.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					this.friendInfo[index].profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
					
					if( friendInfo.bPublicProfileImage )
					{
						// The friend's list index is passed as text, and LoadFriendProfileTexture
						// parses it back.
						KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadFriendProfileTexture, realIndex.ToString(), true);
					}
				}
				
				// The rank is list position plus one, capped at 9999.
				this.friendInfo[index].rank = Mathf.Min(realIndex+1, 9999);
			}
			else
			{
				// Rows with no friend left are hidden and parked at the base position.
				friendListObj[index].SetActive(false);
				friendListObj[index].transform.localPosition = baseFriendObjPos;
			}
		}
		
		scrollPanel.Refresh();
	}

	public void UpdateList()
	{
		friendScrollIndex = -1;
		UpdateFriendScroll();
	}
	
	public void LoadFriendProfileTexture(string param, Texture2D texture)
	{
		// Unity reports a destroyed component as null here, so image results that arrive after the
		// panel is destroyed are dropped.
		if (this == null) 
		{
			return;
		}
		
		// Results are applied only once a refill has run. A valid index stores the texture and
		// forces a refill so the row shows it.
		if( friendScrollIndex >= 0 )
		{
			int index = int.Parse(param);
			if( index >= 0 && index < GameManager.Instance.myFriendList.Count )
			{
				GameManager.Instance.myFriendList[index].profileTexture = texture;
				
				friendScrollIndex = -1;
				UpdateFriendScroll();
			}
		}
	}
}
