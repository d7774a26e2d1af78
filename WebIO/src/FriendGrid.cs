/*
 * Shows a horizontally scrolling friend list with a fixed pool of six slot objects that are
 * repositioned and rebound as the panel scrolls. SetFriendList copies the list, fills the slots
 * and widens dummyBack so the draggable panel has room to scroll. Each frame, Update2 turns the
 * panel offset into the index of the first visible friend. When that index changes, it loads
 * profile textures near the window, drops the far ones and rebinds the slots. LoadProfileTexture
 * is the load callback, and it finds its friend by the index passed as a string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FriendGrid : MonoBehaviour
{
	public GameObject KatalkFriendObj;
	UIGrid grid;
	UIPanel panel;
	UIDraggablePanel draggablePanel;
	
	public GameObject[] KatalkFriendObj2;
	public GameObject dummyBack;
	public UIDraggablePanel draggablePanel2;
	public UIPanel panel2;
	
	Vector3 basePos = Vector3.zero;
	
	/// <summary>
	/// scrollX is the panel's x when the list was set, offsetX is the slot spacing, and scrollCount
	/// is the first visible friend index; -1 forces the next refresh.
	/// </summary>
	float scrollX, offsetX;
	int scrollCount;
	
	List<GameManager.MyFriendInfo> friendList2 = new List<GameManager.MyFriendInfo>();
	/// <summary>
	/// This is the size of the slot pool, so KatalkFriendObj2 needs at least this many entries.
	/// </summary>
	int obj_Max = 6;
	
	void Awake()
	{
		grid = GetComponent<UIGrid>();
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);	
		
		LoadPrefabs();
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
		Update2();
	}
	
	void onDestroy() 
	{
		friendList2.Clear();
	}

	void LoadPrefabs()
	{
		if (KatalkFriendObj == null) 
		{
			KatalkFriendObj = Resource.Load<GameObject>( "Prefabs/CommonPopup/KatalkFriendObj") as GameObject;
			KatalkFriendObj = (GameObject)UnityEngine.Object.Instantiate(KatalkFriendObj);
			KatalkFriendObj.SetActive(false);
		}
	}
	
	public void deleteAllItem()
	{
		int childCount = this.transform.childCount;
		if( 0 >= childCount ) return;
		
		bool widgetStatic = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		// The loop runs backwards because DestroyImmediate removes children at once, and going
		// backwards keeps the indices still to visit valid.
		for (int index = childCount - 1; index >= 0; index--)
		{
			Transform child = this.transform.GetChild(index);
			if (child == null) continue;
			
			GameObject childObj = child.gameObject;
			if (childObj == null) continue;
			NGUITools.DestroyImmediate( childObj );
		}
		
		// After clearing, the panel is pulled back within bounds and any spring target is zeroed,
		// so the list returns to its start.
		draggablePanel.RestrictWithinBounds(true);
		SpringPanel sp = panel.GetComponent<SpringPanel>();
		if (sp) 
		{
			Vector3 vec = sp.target;
			vec.Set(0, 0, 0);
			sp.target = vec;
		}
		
		panel.widgetsAreStatic = widgetStatic;
	}

	public void SetFriendList( ref List<GameManager.MyFriendInfo> friendList )
	{
		Init2();
		// A value no scroll position can produce, so the next Update2 always rebinds.
		scrollCount = -1;
		
		friendList2.Clear();
		friendList2.AddRange( friendList );
		
		for ( int i = 0; i < obj_Max; i++ ) 
		{
			if( i < friendList2.Count )
			{
				GameManager.MyFriendInfo friend = friendList2[i];
				
				KatalkFriendObj2[i].GetComponent<KatalkFriend>().Set( friend.bPublicProfileImage ? friend.kakaoProfileImageURL : string.Empty );
				
				NGUITools.AddWidgetCollider(KatalkFriendObj2[i]);
				KatalkFriendObj2[i].AddComponent<UIDragPanelContents>();
				KatalkFriendObj2[i].gameObject.SetActive( true );
			}
			else
			{
				KatalkFriendObj2[i].GetComponent<KatalkFriend>().DeleteKatalkProfileImage();
				KatalkFriendObj2[i].gameObject.SetActive( false );
			}
		}
		
		if( friendList2.Count > obj_Max )
		{
			// The width covers every friend, e.g. 20 friends give 82 * 19 = 1558. Six or fewer
			// friends need no scrolling.
			dummyBack.gameObject.transform.localScale = new Vector3( offsetX * ( friendList2.Count - 1) , 1, 1);
		}
	}

	public void Init2()
	{
		offsetX = 82;
		scrollX = draggablePanel2.gameObject.transform.localPosition.x;
	}

	void Update2()
	{
		// Dragging left makes posX negative. The cast truncates toward zero, so -250 / 82 gives
		// -3, which becomes first index 3. A positive count means the panel was dragged right past
		// its start, and nothing changes.
		float posX = draggablePanel.gameObject.transform.localPosition.x - scrollX;
		int count = (int)( posX/offsetX);
		if( count > 0 )
			return;
		
		count = Mathf.Abs( count );
		// This clamps the window of six to the list end. For example, 10 friends and count 7 give
		// 4, and fewer than six friends give 0.
		if( count + obj_Max > friendList2.Count )
		{
			count = Mathf.Max( 0, friendList2.Count - obj_Max );
		}
		
		if( count == scrollCount )
			return;
		scrollCount = count;
		
		// Friends within six places either side of the window keep textures. For example,
		// scrollCount 4 gives i from 0 to 15; the rest are set to null to release them. A
		// placeholder is assigned before loading, so the same load is not requested again on a
		// later rebind.
		int downMax = scrollCount - 6;
		int upMax = scrollCount + obj_Max + 6;
		for( int i = 0; i < friendList2.Count; i++ )
		{
			GameManager.MyFriendInfo friend = friendList2[i];
			if( downMax < i && i < upMax )
			{
				if( friend.profileTexture == null )
				{
					friend.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					if( friend.bPublicProfileImage )
					{
						KakaoImageManager.Instance.LoadImage(friend.kakaoProfileImageURL, new KakaoImageManager.LoadCompleteDelegate(LoadProfileTexture) ,i.ToString() );
					}
				}
			}
			else
			{
				friend.profileTexture = null;
			}
		}

		// 생성한 버튼 좌표와 친구정보 연결
		int count2 = 0;
		// count2 counts skipped entries for the user's own id, and i advances only when a slot is
		// filled. The x position therefore equals (i + scrollCount) * offsetX, with no gap where
		// the user was skipped.
		for( int i = 0; i < obj_Max; )
		{
			int index = i + scrollCount + count2;
			
			if( index < friendList2.Count )
			{
				GameManager.MyFriendInfo friend = friendList2[index];
				if( friend.kakaoId == KakaoManager.Instance.myUserId )
				{
					count2++;
					continue;
				}
				
				KatalkFriendObj2[i].SetActive( true );
				KatalkFriendObj2[i].transform.localPosition = new Vector3( basePos.x + (index - count2) * offsetX, basePos.y, basePos.z);
				// A loaded texture is used when present. Otherwise the slot gets the URL, or an
				// empty string for a private profile.
				if( friend.profileTexture != null )
				{
					KatalkFriendObj2[i].GetComponent<KatalkFriend>().Set( friend.bPublicProfileImage ? friend.profileTexture : KakaoImageManager.Instance.baseProfileTexture );
				}
				else
				{
					KatalkFriendObj2[i].GetComponent<KatalkFriend>().Set(friend.bPublicProfileImage ? friend.kakaoProfileImageURL : string.Empty );
				}
			}
			else
			{
				KatalkFriendObj2[i].SetActive( false );
			}
			i++;
		}
	}

	public void LoadProfileTexture( string param, Texture2D texture )
	{
		if(this == null) return;
		
		// param is the index that Update2 passed as a string. The texture is stored on the entry
		// and shows at the next rebind.
		int index = int.Parse(param);
		GameManager.MyFriendInfo friend = friendList2[index];
		friend.profileTexture = texture;
	}
}
