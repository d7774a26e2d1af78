/*
 * Shows a scrolling list of friends to borrow a player from, taken from
 * GameManager.myFriendListIngameAndFacebook. It reuses four row objects (loanPlayerObj2) rather
 * than making one object per friend. Each frame Update3 handles a two-step re-sort request and the
 * selection highlight. Update2 then works out the top visible entry from the drag panel's offset
 * in steps of offsetY and rebinds the rows. UpdateLoanPlayerList then loads profile textures near
 * that window and drops them elsewhere. Entries whose kakaoId matches the local user are skipped,
 * and Init2 must run before any position math because it sets offsetY and scrollY.
 */
using UnityEngine;

public class LoanGrid : MonoBehaviour {

	/// <summary>
	/// Row-count threshold: only lists longer than this stretch dummyBack in MakeLoanPlayerList.
	/// </summary>
	public const int obj_Max = 4;

	public GameObject loanPlayerObj;
	
	UIGrid grid;
	
	UIPanel panel;

    UIDraggablePanel draggablePanel;

	/// <summary>
	/// The loops index this array from 0 to 3, so it needs at least four rows.
	/// </summary>
	public GameObject[] loanPlayerObj2 = null;
	public GameObject dummyBack = null;
	public UIDraggablePanel draggablePanel2 = null;
	public UIPanel panel2 = null;

	/// <summary>
	/// selected_kakaoID keeps the last selection applied, so Update3 updates the highlights only
	/// when GameManager's selection differs from it.
	/// </summary>
	public int nSelectedIndex = -1;
	public string selected_kakaoID = string.Empty;

	/// <summary>
	/// scrollY is the panel's starting y and offsetY is the row height. scrollCount is the top list
	/// index last bound. bScolled is true only on a frame where that index changed.
	/// </summary>
	float scrollY = 0f;
	float offsetY = 0f;
	bool bScolled = false;
	int scrollCount = 0;

	Vector3 basePos = Vector3.zero;

	void Awake()
	{
		grid = GetComponent<UIGrid> ();
		
		panel = NGUITools.FindInParents<UIPanel>(gameObject);

        draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		
		LoadPrefabs ();
	}

	// Use this for initialization
	void Start () {
        Init2();
		MakeLoanPlayerList();
    }
	
	// Update is called once per frame
	void Update () {
		// Update3 runs first so a finished re-sort rebuilds the rows before Update2.
		// UpdateLoanPlayerList reads the bScolled flag that Update2 sets in the same frame.
		Update3();
		Update2 ();
		UpdateLoanPlayerList ();
    }
    
    void OnDestroy()
    {
        //여기서 만약 goBattleScene을 호출하지 않고 글로벌 네비게이션으로 이동한다면 specialModeLoanPlayerList를 꼭 비워줘야 한다.
		if(!GameManager.destroyThis) {
        	// The shared list is cleared only when GameManager.destroyThis is false.
        	GameManager.Instance.specialModeLoanPlayerList.Clear();
		}
    }

    void LoadPrefabs() {

		if(loanPlayerObj == null) {
			loanPlayerObj = Resource.Load<GameObject>("Prefabs/SpecialMode/LoanPlayerObject");
		}
	}
	
	public void deleteAllItem() {

        int childCount = this.transform.childCount;
        if (childCount <= 0)
        {
            return;
        }

        // widgetsAreStatic is switched off while children are destroyed and restored afterwards.
        bool bStatic = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;

        // Walks backwards because destroying a child shifts the indices of the children after it.
        for (int i = childCount -1; i >= 0 ; i--)
        {
            Transform child = this.transform.GetChild(i);

            if (child == null)
            {
                continue;
            }

            GameObject delGo = child.gameObject;
            if (delGo == null)
            {
                continue;
            }

            NGUITools.DestroyImmediate(delGo);
        }

        // After clearing, the panel is pulled back inside its bounds and any spring target is
        // reset to the origin.
        draggablePanel.RestrictWithinBounds(true);


        SpringPanel springPanel = panel.GetComponent<SpringPanel>();
        if(springPanel)
        {
            Vector3 targetPos = springPanel.target;
            targetPos.Set(0.0f, 0.0f, 0.0f);
            springPanel.target = targetPos;
        }

        panel.widgetsAreStatic = bStatic;
    }

	/// <summary>
	/// Makes one row per friend and registers it in specialModeLoanPlayerList. The collider and
	/// UIDragPanelContents let dragging a row scroll the panel.
	/// </summary>
	void AddToGrid(int index, ref GameManager.MyFriendInfo info) {

		GameObject go = Instantiate(loanPlayerObj,Vector3.zero,Quaternion.identity) as GameObject;

		go.transform.parent = gameObject.transform;

		go.transform.localPosition = gameObject.transform.localPosition;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		LoanPlayer loanComp = go.GetComponent<LoanPlayer>();
        loanComp.SetLoanPlayer(index, ref info, true);

		GameManager.Instance.specialModeLoanPlayerList.Add(loanComp);

		NGUITools.AddWidgetCollider( go );
        go.AddComponent<UIDragPanelContents>();
    }
	
	void for_test() {
		

		for(int i=0; i<11; ++i)
		{
			GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.myCardDeckId[i]);
			GameObject go = Instantiate(loanPlayerObj,Vector3.zero,Quaternion.identity) as GameObject;

			go.transform.parent = gameObject.transform;

			go.transform.localPosition = gameObject.transform.localPosition;
			go.transform.localScale = new Vector3(1f, 1f, 1f);


			GameManager.MyFriendInfo carfInfo = new GameManager.MyFriendInfo();

			carfInfo.representPlayerCardCode = info.index;
			carfInfo.representPlayerUniformIndex = GameManager.Instance.myTeamUniformIndex.v;
			carfInfo.representPlayerUniqueID    = info.uniqId;
			carfInfo.representPlayerCondition   = 1;
			carfInfo.representPlayerLevel = 33;
			carfInfo.representPlayerPlusPoint = 66;
			carfInfo.emblemIndex = GameManager.Instance.myEmblem.v;
			carfInfo.kakaoNickName = "우렁";
			carfInfo.kakaoProfileImageURL = "http://profile-images.example/img/sample_110x110_c.jpg";
			carfInfo.specialModeClearStage = 3;
			carfInfo.kakaoId = "9999999999";
			carfInfo.teamName = "얼레" + i.ToString();
			carfInfo.teamPower = 55;
			carfInfo.representPlayerAverageAbility = 44;
			carfInfo.specialModeFriendRentalLastDate =  new System.DateTime(GameManager.Instance.GetDateTimeNow().Year, GameManager.Instance.GetDateTimeNow().Month, GameManager.Instance.GetDateTimeNow().Day, GameManager.Instance.GetDateTimeNow().Hour-i, GameManager.Instance.GetDateTimeNow().Minute, GameManager.Instance.GetDateTimeNow().Second);
			
			LoanPlayer loanComp = go.GetComponent<LoanPlayer>();
			// The flag is false for i = 0 and 1 and true from i = 2 on, since i/2 is 0 only for
			// those two.
			loanComp.SetLoanPlayer(i, ref carfInfo, i/2>0?true:false );
			GameManager.Instance.specialModeLoanPlayerList.Add(loanComp);

			NGUITools.AddWidgetCollider( go );
            go.AddComponent<UIDragPanelContents>();
        }

		grid.Reposition();
	}

	public void MakeSystemFriend()
	{
		// Two different entries are needed. With only one entry, the redraw loop below would draw
		// 0 forever.
		if(GameManager.Instance.SystemFriendMap.Count < 2) {
			return;
		}

		int[] randomIndex = new int[2];
		randomIndex[0]= Random.Range(0, GameManager.Instance.SystemFriendMap.Count);
		// Draws again until the second index differs from the first.
		do {
			randomIndex[1]= Random.Range(0, GameManager.Instance.SystemFriendMap.Count);
		}
		while(randomIndex[0] == randomIndex[1]);


		for(int i=0; i<2; ++i)
		{
			GameManager.SystemFriend friend = GameManager.Instance.GetSystemFriend(randomIndex[i]);
			GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable(friend.playerCode);	//시스템친구이니까 테이블정보를 참조 하게 한다.

			GameManager.MyFriendInfo friendInfo = new GameManager.MyFriendInfo();
			
			friendInfo.representPlayerCardCode = friend.playerCode;
			friendInfo.representPlayerUniformIndex = GameManager.Instance.myTeamUniformIndex.v;
			friendInfo.representPlayerUniqueID    = 0;
			friendInfo.representPlayerCondition   = 1;
			friendInfo.representPlayerLevel = 1;
			friendInfo.representPlayerPlusPoint = 0;
			friendInfo.friendType = GameManager.MyFriendInfo.FriendType.Ingame;
			friendInfo.emblemIndex = card.set_nation_code;
			friendInfo.kakaoNickName = card.targetName;
			friendInfo.kakaoProfileImageURL = string.Empty;
			friendInfo.specialModeClearStage = 0;
			friendInfo.kakaoId = card.targetName;
			friendInfo.teamName = card.targetName;
			friendInfo.teamPower = 33;
			friendInfo.representPlayerAverageAbility = 33;
			friendInfo.specialModeFriendRentalLastDate = GameManager.Instance.GetDateTimeNow().AddDays(-1.0);

			// Appending the friend to the shared list makes it show up in the rows like any other
			// friend.
			GameManager.Instance.myFriendListIngameAndFacebook.Add(friendInfo);
        }
	}

	public void Init2() {
		offsetY = 156f;
		scrollY = draggablePanel2.gameObject.transform.localPosition.y;
	}

	void Update2() {
		float distanceY = draggablePanel.gameObject.transform.localPosition.y - scrollY;
		// The distance is truncated to whole rows. For example, 400 / 156 = 2.56 becomes 2.
		int scrollCount = (int)(distanceY / offsetY);
        if (scrollCount < 0)
            return;
		scrollCount = Mathf.Abs (scrollCount);
		// Clamps so four rows still fit. With 10 friends a scrollCount of 8 becomes 6, and with 3
		// friends it becomes 0.
		if (scrollCount + 4 > GameManager.Instance.myFriendListIngameAndFacebook.Count) {
			scrollCount = Mathf.Max(0, GameManager.Instance.myFriendListIngameAndFacebook.Count - 4);
		}

		// The same top index as last time means no rebind is needed.
		if (scrollCount == this.scrollCount) {
			bScolled = false;
            return;
        }
		bScolled = true;
		this.scrollCount = scrollCount;

		int adder = 0;
		
		int i = 0;
		while (i < 4) {
			// adder skips the local user's entry, and continue retries the same row without
			// advancing i. For example, with scrollCount 4 and the own entry at 5, row 1 gets
			// index 6.
			int index = i + scrollCount + adder;
			if(index < GameManager.Instance.myFriendListIngameAndFacebook.Count)
			{
				GameManager.MyFriendInfo info = GameManager.Instance.myFriendListIngameAndFacebook[index];
				if(string.Compare(info.kakaoId, KakaoManager.Instance.myUserId, true) == 0) {
					++adder;
					continue;
				}
				else {
					loanPlayerObj2[i].SetActive(true);
				}
				
				
				// Subtracting adder closes the gap left by the skipped entry. Index 6 with adder 1
				// is placed at basePos.y - 5 * 156.
				loanPlayerObj2[i].transform.localPosition = new Vector3(basePos.x, basePos.y - (index - adder) * offsetY, basePos.z);
				loanPlayerObj2[i].GetComponent<LoanPlayer>().SetLoanPlayer(index, ref info, true);
			}
			else
			{
				loanPlayerObj2[i].SetActive(false);
			}
			++i;
		}

		panel.Refresh ();
	}

	void Update3() {
		GameManager gameManager = GameManager.Instance;
		// A sort request is split over two frames. Value 1 clears the registered rows and moves to
		// 2, and the next frame sorts, rebuilds, clears the selection and resets the panel.
		if(gameManager.specialModeLoanListSort == 1) {
			gameManager.specialModeLoanPlayerList.Clear();
			gameManager.specialModeLoanListSort = 2;
			Debug.Log("1. Sort 1->2");
		}
		else if (gameManager.specialModeLoanListSort == 2) {
			gameManager.SortMyFriendList_LoanPlayer();
			gameManager.specialModeLoanListSort = 0;
			Debug.Log("2. Sort 2->0");
			MakeLoanPlayerList();

			gameManager.specialModeSelected_LoanFriend_PID = string.Empty;
			draggablePanel2.ResetPosition();
		}



		// Walks the same visible window as Update2, without clamping or rebinding, and highlights
		// only the row whose kakaoId equals the selected id.
		if (gameManager.specialModeSelected_LoanFriend_PID != selected_kakaoID) {
			//check logic
			float distanceY = draggablePanel.gameObject.transform.localPosition.y - scrollY;
			int scrollCount = (int)(distanceY / offsetY);
			
			int adder = 0;
			int i = 0;
			while (i < 4) {
				int index = i + scrollCount + adder;
				if(index < gameManager.myFriendListIngameAndFacebook.Count)
				{
					GameManager.MyFriendInfo info = gameManager.myFriendListIngameAndFacebook[index];
					if(string.Compare(info.kakaoId, KakaoManager.Instance.myUserId, true) == 0) {
						++adder;
						continue;
					}
					
					loanPlayerObj2[i].GetComponent<LoanPlayer>().Set_Selected(info.kakaoId == gameManager.specialModeSelected_LoanFriend_PID? true:false);
					loanPlayerObj2[i].SetActive(true);
				}
				else
				{
					loanPlayerObj2[i].SetActive(false);
				}
				++i;
			}

			selected_kakaoID = gameManager.specialModeSelected_LoanFriend_PID;
		}
	}

	/// <summary>
	/// Binds the four rows at the current scroll offset and hides rows that fall past the end of
	/// the list.
	/// </summary>
	void MakeLoanPlayerList() {
		GameManager gameManager = GameManager.Instance;
		float distanceY = draggablePanel.gameObject.transform.localPosition.y - scrollY;
		int scrollCount = (int)(distanceY / offsetY);
		
		int adder = 0;
		
		int i = 0;
		while (i < 4) {
			int index = i + scrollCount + adder;
			if(index < gameManager.myFriendListIngameAndFacebook.Count)
			{
				GameManager.MyFriendInfo info = gameManager.myFriendListIngameAndFacebook[index];
				if(string.Compare(info.kakaoId, KakaoManager.Instance.myUserId, true) == 0) {
					++adder;
                    continue;
				}
				
                loanPlayerObj2[i].GetComponent<LoanPlayer>().SetLoanPlayer(index, ref info, true);
				loanPlayerObj2[i].SetActive(true);
			}
			else
			{
				loanPlayerObj2[i].SetActive(false);
			}
			++i;
		}
		// The backing widget is stretched so the scroll area spans the list. For example, 10
		// friends gives a height of 156 * 9 = 1404.
		if (GameManager.Instance.myFriendListIngameAndFacebook.Count > obj_Max) {
			dummyBack.gameObject.transform.localScale = new Vector3 (1f,
				offsetY * (GameManager.Instance.myFriendListIngameAndFacebook.Count - 1), 1f);
		}
	}

	void UpdateLoanPlayerList() {

		if (bScolled == false) {
			return;
		}

		// Keeps textures for indices strictly between scrollCount - 10 and scrollCount + 14. For
		// scrollCount 20 that is 11 to 33.
		int index_Min = scrollCount - 10;
		int index_Max = scrollCount + 4 + 10;
		for (int i = 0; i < GameManager.Instance.myFriendListIngameAndFacebook.Count; ++i) {
			GameManager.MyFriendInfo info = GameManager.Instance.myFriendListIngameAndFacebook[i];
			if(index_Min < i && i < index_Max) {
				if(info.profileTexture == null) {
					// The placeholder is set first so the entry is not requested again while its
					// image is loading.
					info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					if(info.bPublicProfileImage) {
						KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, LoadProfileTexture, i.ToString(), true);
					}
				}
			}
			else {
				// Textures outside the window are released by nulling them.
				info.profileTexture = null;
			}
		}
	}
	
	/// <summary>
	/// Callback for LoadImage, where param is the list index passed as a string.
	/// </summary>
	public void LoadProfileTexture(string param, Texture2D texture) {

		// A destroyed Unity object compares equal to null, so late callbacks return here.
		if(this == null) return;
		int index = int.Parse(param);
		GameManager.MyFriendInfo info = GameManager.Instance.myFriendListIngameAndFacebook[index];
		info.profileTexture = texture;
	}

	public void ResetLoanObject() {
		// Calling Update directly runs the first sort step at once. Because of the else-if in
		// Update3, the second step waits for the next frame.
		GameManager.Instance.specialModeLoanListSort = 1;
		Update();
	}
}
