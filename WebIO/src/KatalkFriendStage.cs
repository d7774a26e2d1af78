/*
 * A stage marker that groups friends in friendList, shows the first friend's picture with an own
 * or other frame, and shows a count badge once more than one friend shares it. Create adds the
 * first friend and builds the profile; Add appends more and refreshes the badge. A click opens the
 * group popup only when the list holds two or more friends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 전우(?) 프로필
/// </summary>

public class KatalkFriendStage : MonoBehaviour {
	public UITexture katalk_Image;
	public UISprite count_Back;
	public UISprite image_Frame;
	public UILabel label_Count;

	public bool bMe;
	public int	nClearStage;
	/// <summary>
	/// Index 0 drives the picture, and the badge shows the list length.
	/// </summary>
	public List<GameManager.MyFriendInfo> friendList = new List<GameManager.MyFriendInfo>();

	// Use this for initialization
	void Awake()
	{
		// The badge starts hidden; ResetCount only ever shows it, never hides it.
		if(count_Back != null)
			count_Back.gameObject.SetActive(false);

		if(label_Count != null)
			label_Count.text = string.Empty;
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnDestroy()
    {
        friendList.Clear();
    }

	void on_Click()
	{
		Debug.Log ("on_Click()");
		if (friendList.Count > 1)
		{
			// The list is passed by ref together with this marker's local position.
			GameManager.Instance.specialModeMapInstance.ShowKatalkFriendsPopup(gameObject.transform.localPosition, ref friendList);
		}
	}
	public int GetStage()
	{
		return nClearStage;
	}
	public void Add(GameManager.MyFriendInfo info)
	{
		friendList.Add(info);
		ResetCount();
	}
	
	private void ResetCount()
	{
		// For example, 3 friends show badge "3"; 1 friend leaves the badge as it was.
		if (friendList.Count > 1)
		{
			count_Back.gameObject.SetActive(true);
			label_Count.text = string.Format("{0}", friendList.Count);
		}
	}

	public void Create(GameManager.MyFriendInfo info, bool me = false)
	{
		bMe = me;
		// Set(info) only appends, so CreateFirstProfile reads this info only if the list was empty
		// before.
		nClearStage	= info.specialModeClearStage;
		Set (info);
		CreateFirstProfile();
	}
	public void CreateFirstProfile()
	{
		if (friendList.Count == 0)
			return;
		//------------------------------------------
		GameManager.MyFriendInfo info = friendList[0];
		//------------------------------------------
		if(katalk_Image.mainTexture	== null)
		{
			katalk_Image.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			if(info.bPublicProfileImage)
				KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, LoadKatalkProfileTexture, string.Empty, true);
			ResetCount();

			// marker_A_1 is used for the own player and marker_B_1 for others.
			if (bMe)
			{
				image_Frame.spriteName = "marker_A_1";
			}
			else
			{
				image_Frame.spriteName = "marker_B_1";
			}
		}
	}

	public void DeleteProfileImage()
	{
		katalk_Image.mainTexture = null;
	}

	public void Set(GameManager.MyFriendInfo info)
	{
		friendList.Add(info);
	}

	public void Set(string katalkImageURL, bool bMe, int clearStage = 0)
	{
	}

	public void Set(Vector3 position, UITexture katalk, bool bMe, int nIndex, int nCount = 0)
	{
		if (bMe)
		{
			KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadKatalkProfileTexture, string.Empty, true);
		}
		else 
		{
			// nIndex must be a valid index into friendList.
			GameManager.MyFriendInfo info = friendList[nIndex];
			KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, LoadKatalkProfileTexture, string.Empty, true);
		}
	}

	public void Set(string katalkImageURL, bool bMe, int clearStage = 0, int nCount = 0)
	{
		nClearStage = clearStage;
		// Resets the badge first; only other players with a positive nCount get it shown again.
		count_Back.gameObject.SetActive(false);
		label_Count.text = string.Empty;
		
		if (bMe)
		{
			image_Frame.spriteName = "marker_A_1";
		}
		else 
		{
			image_Frame.spriteName = "marker_B_1";
			if (nCount > 0)
			{
				count_Back.gameObject.SetActive(true);
				label_Count.text = string.Format("{0}", nCount);
			}
		}
	}
	
	public void Set(Vector3 position, string katalkImageURL, bool bMe, int nCount = 0)
	{
		// Same frame and badge rules as the overload above, plus moving the marker.
		this.gameObject.transform.localPosition = new Vector3 (position.x, position.y, position.z);
		count_Back.gameObject.SetActive(false);
		label_Count.text = string.Empty;

		if (bMe)
		{
			image_Frame.spriteName = "marker_A_1";
		}
		else 
		{
			image_Frame.spriteName = "marker_B_1";
			if (nCount > 0)
			{
				count_Back.gameObject.SetActive(true);
				label_Count.text = string.Format("{0}", nCount);
			}
		}
	}

	// 프로필 이미지 로드
	public void LoadKatalkProfileTexture(string param, Texture2D texture)
	{
		// Ignores callbacks that arrive after the component is destroyed.
		if(this == null)
			return;
		
		katalk_Image.mainTexture = texture;		
	}
}
