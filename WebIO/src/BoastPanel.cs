/*
 * Shows the player's friend list in a scrolling panel built from six reused row objects, where the
 * user can tick friends for sending points. OpenBoastPanel clears each friend's tick and cached
 * picture and finds the local user's own entry so it can be left out. On first use it also sizes
 * the scroll area. Update calls UpdateFriendScroll every frame, which works out the first visible
 * friend from the drag offset and refills the rows only when that index changes. A changed tick or
 * a newly loaded picture sets friendScrollIndex to -1, so the next refresh redraws every row.
 */
using UnityEngine;

public class BoastPanel : MonoBehaviour
{
	bool bInitSetBasePos = false;
	public UIPanel scrollPanel;

	public GameObject popupPanelParentObj;
	public UILabel popupPanel_Label1;
	public UILabel popupPanel_Label2;

	bool bInitFriendPanel = false;
	/// <summary>
	/// First friend shown in the top pooled row. A computed index is never -1, so setting -1 makes
	/// the next UpdateFriendScroll redraw all rows.
	/// </summary>
	int friendScrollIndex = 0;
	public GameObject friendDummyObj;
	public UIDraggablePanel friendDraggablePanel;
	public BoxCollider friendScrollBoxCollider;
	float friendScrollBaseY;
	float friendOffsetY;
	Vector3 baseFriendObjPos = Vector3.zero;
	public GameObject[] friendListObj;

	public UISprite[] checkButtonSprite;
	public GameObject[] blockMarkObj;
	public GameObject[] checkMarkObj;

	public UILabel[] kakaoNameLabel;
	public UITexture[] kakaoProfileTexture;

	/// <summary>
	/// Position of the local user in the shared friend list; on-screen indices at or past it are
	/// shifted up by one, so the user's own entry is skipped.
	/// </summary>
	int myInfoIndex = -1;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateFriendScroll();
	}
	
	public void OpenBoastPanel()
	{
		// Returns at once if the panel is already showing, so ticks and pictures are left as they
		// are.
		if(this.gameObject.activeSelf)
			return;

		if(bInitSetBasePos == false)
		{
			bInitSetBasePos = true;
			baseFriendObjPos = friendListObj[0].transform.localPosition;
		}

		for(int i=0; i<GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[i];
			// Case-insensitive id match against the signed-in user marks which entry to skip.
			if(string.Compare(info.kakaoId, KakaoManager.Instance.myUserId, true) == 0)
			{
				myInfoIndex = i;
			}

			info.bMultiCheck_SendSocialPoint = false;
			// Dropping the cached picture makes the next refresh show the placeholder and request
			// the image again.
			info.profileTexture = null;
		}

		friendScrollIndex = -1;

		if(bInitFriendPanel == false)
			InitFriendPanel();

		this.gameObject.SetActive(true);
	}

	void ClickCloseButton()
	{
		for(int i=0; i<GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[i];
			info.bMultiCheck_SendSocialPoint = false;
			info.profileTexture = null;
		}

		this.gameObject.SetActive(false);
	}

	void InitFriendPanel()
	{
		bInitFriendPanel = true;

		friendOffsetY = 105f;
		friendScrollIndex = -1;
		friendScrollBaseY = friendDraggablePanel.gameObject.transform.localPosition.y;

		// Content height is one 105-unit row per friend other than the user, never less than 444;
		// for example, 11 entries give 10*105 = 1050.
		float tempScale = Mathf.Max(444f, (GameManager.Instance.myFriendList.Count-1)*friendOffsetY);
		friendDummyObj.transform.localScale = new Vector3(1f, tempScale, 1f);
		friendScrollBoxCollider.size = new Vector3(friendScrollBoxCollider.size.x, friendDummyObj.transform.localScale.y*2f, friendScrollBoxCollider.size.z);

		UpdateFriendScroll();
	}

	void UpdateFriendScroll()
	{
		// Distance dragged since setup divided by the row height gives the first index, so 320
		// gives 3. A drag above the start gives a negative index, and the rows stay as they are.
		float tempScroll = friendDraggablePanel.gameObject.transform.localPosition.y - friendScrollBaseY;
		int index = (int)(tempScroll/friendOffsetY);
		if(index < 0)
			return;
		
		index = Mathf.Abs(index);

		// Keeps six rows inside the Count-1 friends other than the user. With 10 entries (9
		// others), an index of 5 becomes max(0, 9-6) = 3; with 5 entries it becomes 0, and rows 4
		// and 5 are hidden below.
		if(index + 6 > GameManager.Instance.myFriendList.Count-1)
			index = Mathf.Max(0, GameManager.Instance.myFriendList.Count-1 - 6);

		
		if(index == friendScrollIndex)
			return;

		friendScrollIndex = index;

		for(int i=0; i<6; i++)
		{
			if(i+index < GameManager.Instance.myFriendList.Count-1)
			{
				int count = i+index;
				int gameCount = count;
				// gameCount keeps the on-screen position, used for placement, while count becomes
				// the real list index after skipping the user.
				if(count >= myInfoIndex)
					count++;
				GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[count];


				friendListObj[i].SetActive(true);
				friendListObj[i].transform.localPosition = new Vector3(baseFriendObjPos.x, baseFriendObjPos.y - (gameCount*friendOffsetY), baseFriendObjPos.z);
				kakaoNameLabel[i].text = GameManager.Instance.ChangeShortName(info.kakaoNickName);

				if(info.profileTexture != null)
				{
					kakaoProfileTexture[i].mainTexture = info.profileTexture;
				}
				else
				{
					// The placeholder is stored on the entry before loading, so later refreshes
					// don't request the same image again; the real list index is passed as the
					// load tag.
					info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					kakaoProfileTexture[i].mainTexture = KakaoImageManager.Instance.baseProfileTexture;

					if(info.bPublicProfileImage)
						KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, LoadFriendProfileTexture, count.ToString(), true);
				}

				// Blocked friends show the inactive heart with the block mark; otherwise a ticked
				// friend shows the check mark and an unticked one the active heart.
				if(info.kakaoBlock)
				{
					checkButtonSprite[i].spriteName = "Friend_HeartIcon_Deactive";
					blockMarkObj[i].SetActive(true);
					checkMarkObj[i].SetActive(false);
				}
				else
				{
					if(info.bMultiCheck_SendSocialPoint)
					{
						checkButtonSprite[i].spriteName = "Friend_HeartIcon_Deactive";
						blockMarkObj[i].SetActive(false);
						checkMarkObj[i].SetActive(true);
					}
					else
					{
						checkButtonSprite[i].spriteName = "Friend_HeartIcon_Active";
						blockMarkObj[i].SetActive(false);
						checkMarkObj[i].SetActive(false);
					}
				}
			}
			else
			{
				friendListObj[i].SetActive(false);
				friendListObj[i].transform.localPosition = baseFriendObjPos;
			}
		}

		scrollPanel.Refresh();
	}

	public void LoadFriendProfileTexture(string param, Texture2D texture)
	{
		// Unity reports a destroyed component as equal to null, so a load that finishes after this
		// panel is gone is dropped.
		if(this == null)
			return;

		if(friendScrollIndex >= 0)
		{
			// The tag is the list index given to LoadImage. After the texture is stored, the rows
			// are forced to redraw.
			int listIndex = int.Parse(param);

			if(listIndex < 0 || listIndex >= GameManager.Instance.myFriendList.Count)
				return;

			GameManager.Instance.myFriendList[listIndex].profileTexture = texture;

			friendScrollIndex = -1;
			UpdateFriendScroll();
		}
	}

	void ClickSendButton()
	{
		for(int i=0; i<GameManager.Instance.myFriendList.Count; i++)
		{
			GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[i];
			if(info.kakaoBlock == false && info.bMultiCheck_SendSocialPoint)
			{
			}
		}
	}

	/// <summary>
	/// Button N acts on its pooled row, the friend at on-screen index friendScrollIndex + N - 1.
	/// </summary>
	void ClickFriendCheckButton1()
	{
		CheckFriendState(friendScrollIndex);
	}

	void ClickFriendCheckButton2()
	{
		CheckFriendState(friendScrollIndex+1);
	}

	void ClickFriendCheckButton3()
	{
		CheckFriendState(friendScrollIndex+2);
	}

	void ClickFriendCheckButton4()
	{
		CheckFriendState(friendScrollIndex+3);
	}

	void ClickFriendCheckButton5()
	{
		CheckFriendState(friendScrollIndex+4);
	}

	void CheckFriendState(int index)
	{
		
		// index is an on-screen position among the Count-1 other friends; it is bounds-checked
		// before being shifted past the user's own entry.
		if(index < 0 || index >= GameManager.Instance.myFriendList.Count-1)
			return;

		if(index >= myInfoIndex)
			index++;
		
		GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[index];
		// Other friends toggle, while blocked ones are always left unticked.
		if(info.kakaoBlock == false)
			info.bMultiCheck_SendSocialPoint = !info.bMultiCheck_SendSocialPoint;
		else
			info.bMultiCheck_SendSocialPoint = false;

		friendScrollIndex = -1;
		UpdateFriendScroll();
	}

	void OpenPopupPanel1(string text1, string text2)
	{
		popupPanel_Label1.text = text1;
		popupPanel_Label2.text = text2;
		popupPanelParentObj.SetActive(true);
	}

	void ClickPopupOkButton()
	{
		popupPanelParentObj.SetActive(false);
	}

}
