/*
 * Shows the player's friend list in a vertical scroll view through a fixed pool of six reusable
 * rows (friendGiftObj2) instead of one object per friend. Start reads the scroll panel's starting
 * height and fills the pool once. Each frame, Update2 turns the scroll distance into a first-row
 * index. Only when that index changes does it rebind and place the rows, and it sets or clears
 * profile textures in a window around them. Downloaded textures come back through
 * LoadProfileTexture by list index, and dummyBack is stretched so the panel can scroll the whole
 * list.
 */
using UnityEngine;

public class FriendsInGrid : MonoBehaviour {

	/// <summary>
	/// Number of pooled rows; the first-row index is also clamped so these rows never run past the
	/// end of the list.
	/// </summary>
	public const int obj_Max = 6;

	public GameObject friendGiftObj;
	private UIGrid grid;
	private UIPanel panel;
	private UIDraggablePanel draggablePanel; 
	
	public GameObject[] friendGiftObj2;
	public GameObject dummyBack;
	public UIDraggablePanel draggablePanel2; 
	public UIPanel panel2;
	/// <summary>
	/// Baseline height of the scroll panel and row pitch, both set in Init; every row position and
	/// scroll index is derived from them.
	/// </summary>
	private float scrollY;
	private float offsetY;

	public int nSelectedIndex = -1;
	public string selected_kakaoID = string.Empty;
	

	/// <summary>
	/// Starts at -1 because the clamped index in Update2 is never negative, so the first call
	/// always rebinds.
	/// </summary>
	private int scrollCount = -1;
	private Vector3 basePos = Vector3.zero;

	void Awake() {
		grid = GetComponent<UIGrid>();
		panel = NGUITools.FindInParents<UIPanel>(gameObject);
		draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);			

		// Loading the prefab in Awake makes it available before anything in Start instantiates
		// rows.
		LoadPrefabs();
	}
	// Use this for initialization
	void Start () {
		// Init must run first: offsetY is still zero until then, and MakeFriendPlayerList divides
		// by it.
		Init();
		MakeFriendPlayerList();
	}
	
	// Update is called once per frame
	void Update () {
		Update2();
	}
	void OnDestroy()
	{
	}
	void LoadPrefabs() {
		if (friendGiftObj == null) friendGiftObj = Resource.Load<GameObject>("Prefabs/Shop/FriendGift");
	}

	/// <summary>
	/// Destroys every child row, then snaps the scroll view back to the origin; widgetsAreStatic is
	/// turned off during the change and restored afterwards.
	/// </summary>
	public void deleteAllItem(){
		int n = transform.childCount;	
		if (n <= 0){return;}
		
		bool prev = panel.widgetsAreStatic;
		panel.widgetsAreStatic = false;
		
		// Walks from the last child down so removing one does not shift the indices still to be
		// visited.
		for(int i = n-1; i >= 0; i--)
		{
			Transform ge = transform.GetChild(i);		
			if(ge == null){continue;}
			GameObject go = ge.gameObject;
			if(go == null){continue;}
			NGUITools.DestroyImmediate(go);			
		}		
		draggablePanel.RestrictWithinBounds(true);
		SpringPanel sp;
		sp = panel.GetComponent<SpringPanel>();
		if (sp)
		{
			Vector3 target = sp.target;			
			target.Set( 0, 0, 0 );
			sp.target = target;
		}		
		panel.widgetsAreStatic = prev;
	}
	
	/// <summary>
	/// Adds a collider and drag contents to the new row, so pressing it can drag the panel, and
	/// registers it in GameManager.friendGiftList.
	/// </summary>
	void AddToGrid(int index, ref GameManager.MyFriendInfo info)
	{
		GameObject friendGiftObj1 = Instantiate(friendGiftObj, Vector3.zero, Quaternion.identity) as GameObject;
		friendGiftObj1.transform.parent = gameObject.transform;
		friendGiftObj1.transform.localPosition = gameObject.transform.localPosition; 
		friendGiftObj1.transform.localScale = new Vector3(1, 1, 1); 
		FriendGift friendGift = friendGiftObj1.GetComponent<FriendGift>();
		friendGift.SetFriendPlayer(index, ref info);
		GameManager.Instance.friendGiftList.Add(friendGift);
		NGUITools.AddWidgetCollider(friendGiftObj1);
		friendGiftObj1.AddComponent<UIDragPanelContents >();
	}

	/// <summary>
	/// Builds eleven rows from the first eleven deck cards with fixed sample values; myCardDeckId
	/// needs at least eleven entries.
	/// </summary>
	void for_test(){
		for(int i = 0 ; i < 11 ; i++)
		{
			GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.myCardDeckId[i]);

			GameObject friendGiftObj1 = Instantiate(friendGiftObj, Vector3.zero, Quaternion.identity) as GameObject;
			friendGiftObj1.transform.parent = gameObject.transform;
			friendGiftObj1.transform.localPosition = gameObject.transform.localPosition; 
			friendGiftObj1.transform.localScale = new Vector3(1, 1, 1); 

			GameManager.MyFriendInfo friendInfo = new GameManager.MyFriendInfo();
			friendInfo.representPlayerCardCode = info.index;
			friendInfo.representPlayerUniformIndex = GameManager.Instance.myTeamUniformIndex.v;
			friendInfo.representPlayerUniqueID = info.uniqId;
			friendInfo.representPlayerCondition = 1;
			friendInfo.representPlayerLevel = 33;
			friendInfo.representPlayerPlusPoint = 66;
			friendInfo.emblemIndex = GameManager.Instance.myEmblem.v	;
			friendInfo.kakaoNickName = "우렁";
			friendInfo.kakaoProfileImageURL = "http://profile.example/th/sample_110x110_c.jpg";
			friendInfo.specialModeClearStage = 3;
			friendInfo.kakaoId = "9999999999";
			friendInfo.teamName = "얼레"+i.ToString();
			friendInfo.teamPower = 55;
			friendInfo.representPlayerAverageAbility = 44;
			friendInfo.specialModeFriendRentalLastDate= new System.DateTime(GameManager.Instance.GetDateTimeNow().Year, GameManager.Instance.GetDateTimeNow().Month,GameManager.Instance.GetDateTimeNow().Day , GameManager.Instance.GetDateTimeNow().Hour-i, GameManager.Instance.GetDateTimeNow().Minute, GameManager.Instance.GetDateTimeNow().Second);
			
			FriendGift friendGift = friendGiftObj1.GetComponent<FriendGift>();
		
			friendGift.SetFriendPlayer(i, ref friendInfo);
			GameManager.Instance.friendGiftList.Add(friendGift);
			NGUITools.AddWidgetCollider(friendGiftObj1);
			friendGiftObj1.AddComponent<UIDragPanelContents >();
		}

		grid.Reposition();

	}

	public void Init() {
		offsetY = 92f;
		scrollY = draggablePanel2.gameObject.transform.localPosition.y;
	}
	
	void Update2() {
		float diffY = draggablePanel.gameObject.transform.localPosition.y -  scrollY;
		// Truncates toward zero; for example, a panel 200 above scrollY gives 200 / 92 = 2.17,
		// which makes row index 2.
		int ncount = (int)(diffY / offsetY) ;
		
		// A negative count means the panel was pulled above its start, so the rows stay as they
		// are.
		if (ncount < 0) return;
		ncount = Mathf.Abs(ncount);
		
		GameManager gameInstance = GameManager.Instance;
		// Keeps a full page visible at the end; with 10 friends and a count of 7, 7 + 6 > 10
		// clamps it to 4, and with fewer than six friends it becomes 0.
		if (ncount + obj_Max > gameInstance.myFriendList.Count)
		{
			ncount =  Mathf.Max(0 , gameInstance.myFriendList.Count - obj_Max);
		}
		if (ncount == scrollCount ) return;

		scrollCount = ncount;

		// Texture window runs from scrollCount - 6 to scrollCount + 12, both exclusive; with
		// scrollCount 4, entries 0 to 15 keep their textures and later ones are released.
		int from = scrollCount - obj_Max;
		int to = scrollCount + obj_Max + obj_Max;
		
		for (int i =0 ; i<gameInstance.myFriendList.Count ; i++)
		{
			GameManager.MyFriendInfo info = gameInstance.myFriendList[i];
			if (from < i	&& i < to)
			{				
				if ( info.profileTexture == null)
				{
					// The placeholder is assigned before the download starts, so the row shows
					// something meanwhile, and the non-null texture stops later passes from
					// requesting it again.
					info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;

					if(info.bPublicProfileImage){
						KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL , LoadProfileTexture , i.ToString() , true);
					}
				}
			}
			else
			{
				info.profileTexture = null;
			}
		}
		int nOffset = 0;
		int slot = 0;
		while (slot < obj_Max){
			
			int nIndex = slot+ncount + nOffset;
			if (nIndex < gameInstance.myFriendList.Count){
				GameManager.MyFriendInfo info = gameInstance.myFriendList[nIndex];

				// Entries matching the player's own id (case-insensitive) are skipped: nOffset
				// grows but slot does not, so the next friend fills the same slot.
				if (string.Compare(info.kakaoId , KakaoManager.Instance.myUserId, true) == 0){
					nOffset ++ ;
					continue;
				}
				friendGiftObj2[slot].SetActive(true);

				// Subtracting nOffset keeps rows contiguous after a skip; nIndex 5 with nOffset 1
				// places the row at basePos.y - 4 * 92 = -368.
				friendGiftObj2[slot].transform.localPosition = new Vector3(basePos.x, basePos.y - ((nIndex-nOffset)*offsetY), basePos.z);

				friendGiftObj2[slot].GetComponent<FriendGift>().SetFriendPlayer(nIndex , ref info);
				

			}
			else
			{
				// Slots past the end of the list are hidden, not destroyed, so the pool stays at
				// six rows.
				friendGiftObj2[slot].SetActive(false);
			}
			slot++;
		}
	}

	/// <summary>
	/// First binding of the pool, done like Update2 but without clamping or the texture window; it
	/// leaves scrollCount unchanged, so the first Update2 binds again.
	/// </summary>
	void MakeFriendPlayerList()
	{
		GameManager gameInstance = GameManager.Instance;	

		float diffY = draggablePanel.gameObject.transform.localPosition.y -  scrollY;
		int ncount = (int)(diffY / offsetY) ;
		int nOffset = 0;
		int i = 0;
		while (i < obj_Max){
			
			int nIndex = i+ncount + nOffset;
			if (nIndex < gameInstance.myFriendList.Count){
				GameManager.MyFriendInfo info = gameInstance.myFriendList[nIndex];

				if (string.Compare(info.kakaoId , KakaoManager.Instance.myUserId, true) == 0){
					nOffset ++ ;
					continue;
				}
				if ( info.profileTexture == null)
				{
					info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;

					if(info.bPublicProfileImage){
						KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL , LoadProfileTexture , nIndex.ToString() , true);
					}					
				}
				friendGiftObj2[i].SetActive(true);
				friendGiftObj2[i].transform.localPosition = new Vector3(basePos.x, basePos.y - ((nIndex-nOffset)*offsetY), basePos.z);

				friendGiftObj2[i].GetComponent<FriendGift>().SetFriendPlayer(nIndex , ref info);
				
			}
			else
			{
				friendGiftObj2[i].SetActive(false);
			}
			i++;
		}
		if (GameManager.Instance.myFriendList.Count > obj_Max)			
		{
			// Stretches the backing to offsetY * (count - 2) and shifts it down by half its height
			// so it starts at the top; 20 friends give 92 * 18 = 1656.
			dummyBack.gameObject.transform.localScale = new Vector3(1 , offsetY*(GameManager.Instance.myFriendList.Count - 2) , 1);

			dummyBack.gameObject.transform.localPosition = new Vector3(0 , -dummyBack.gameObject.transform.localScale.y/2, 100);				
		}

	}
	
    public void LoadProfileTexture(System.String param , Texture2D texture)
    {
        // Unity's overloaded null check is true once the component is destroyed, so a download
        // that finishes after that is ignored.
        if (this == null) return;

		// The parameter is the list index sent with the request; it must still be a valid index
		// into myFriendList.
		int index = System.Int32.Parse(param);
		GameManager.MyFriendInfo info = GameManager.Instance.myFriendList[index];

		info.profileTexture = texture;			
    }
    
}
