/*
 * Shows three ranking lists (friends, a window of global ranks around the player, and the top
 * list) in draggable panels, each drawn by a pool of five reused rows. Start builds the rows,
 * requests the global window around the player's rank, restores the stored tab and fetches the
 * friend or top data if it is not yet cached. Each frame, Update turns the active panel's Y
 * position into a row offset. Only when that offset differs from mScrollOffset does it rebind the
 * five rows and drop textures far outside the view. Fetch callbacks reset mScrollOffset to -1 to
 * force a redraw, and a long drag on the global tab requests a neighbouring window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldengoalLobbyRankingTable : MonoBehaviour
{
	/** Consts ************************************************************************************/	
	public const int TAB_INDEX_FRIEND = 0;
	public const int TAB_INDEX_ALL = 1;
	public const int TAB_INDEX_TOP = 2;
	/// <summary>
	/// Minimum distance, in panel units, between the drag-end position and the settled position
	/// before the global tab requests a neighbouring window of rankers.
	/// </summary>
	const float REFRESH_THRESHOLD = 200f;

	/** Properties ********************************************************************************/	
	public UIButton[] tabButtons = new UIButton[3];
	/// <summary>
	/// These arrays are indexed by the TAB_INDEX constants; the currentTabIndex setter and
	/// LoadTabItems touch all three entries, so each must be assigned.
	/// </summary>
	public UISprite[] tabBGSprites = new UISprite[3];
	public UIDraggablePanel[] rankingPanels = new UIDraggablePanel[3];

	/// <summary>
	/// Raised by OnClickInfoButton with the tab index, row index and user id of the clicked row;
	/// may stay null.
	/// </summary>
	public System.Action<int, int, string> onClickTeamInfo = null;

	/** Fields ************************************************************************************/
	private int mTabIndex;
	
	/// <summary>
	/// Five pooled rows per tab; the Update*Scroll methods move and rebind them as the panel
	/// scrolls, so a list of any length uses only these five row objects.
	/// </summary>
	private GoldengoalLobbyRankingItem[] mFriendRankingItems = null;
	private GoldengoalLobbyRankingItem[] mAllRankingItems = null;
	private GoldengoalLobbyRankingItem[] mTopRankingItems = null;
	
	/// <summary>
	/// First row position and row pitch (the prefab collider height); entry n is placed at
	/// mItemBasePos.y - n * mItemBaseHeight.
	/// </summary>
	private Vector3 mItemBasePos = Vector3.zero;
	private float mItemBaseHeight = 0;
	
	/// <summary>
	/// Last row offset drawn per tab; -1 forces a redraw because a computed offset that reaches the
	/// comparison is never negative.
	/// </summary>
	private int[] mScrollOffset = null;
	/// <summary>
	/// Panel Y stored at drag end, compared with the Y after spring-back to measure how far the
	/// user pulled.
	/// </summary>
	private float[] mDraggedPositionY;
	
	/// <summary>
	/// Keeps FetchTopRanking from sending a second request while one is pending.
	/// </summary>
	private bool mTapLoadingTop = false;
	
	// Ãâ·åÇýÅÂ
	private int mTotalRankerTopTemp = 0;
	private int mTotalRankerDiff = 0;
	/// <summary>
	/// True from FetchGlobalRankers until its result callback; the global tab's redraw and
	/// spring-back refresh are skipped meanwhile.
	/// </summary>
	private bool mWaitingRankingResult = false;
	/// <summary>
	/// Rows between the first fetched ranker and the row to show after a fetch;
	/// FetchGlobalRankersResult shifts the panel by this many row heights. Only set on some paths,
	/// so it may keep a previous value.
	/// </summary>
	private int mRefreshCount;

	/** Properties ********************************************************************************/
	public int currentTabIndex {
		get { return mTabIndex; }
		// Assigning the current index does nothing. Because Awake sets mTabIndex to the friend
		// tab, restoring the friend tab in Start leaves buttons and panels as the scene set them.
		// Otherwise the chosen tab's button is disabled, it gets the on sprite and only its panel
		// is active.
		set { 
			if (mTabIndex != value) {
				for (int i = 0; i < 3; ++i) {
					if (i == value) {
						tabButtons[i].isEnabled = false;
						tabBGSprites[i].spriteName = "GB_Main_left_tab_b_on2";
						rankingPanels[i].gameObject.SetActive(true);
					} else {
						tabButtons[i].isEnabled = true;
						tabBGSprites[i].spriteName = "GB_Main_left_tab_b_off2";
						rankingPanels[i].gameObject.SetActive(false);
					}
				}
				mTabIndex = value;
			}
		}
	}
	
	/** Public Methods ****************************************************************************/
	public void UpdateFriendTab()
	{
		// Forces the next Update on the friend tab to rebind rows even if the scroll offset is
		// unchanged.
		mScrollOffset[0] = -1;
	}

	public void UpdateTopTab()
	{
		// Same forced redraw for the top tab.
		mScrollOffset[2] = -1;
	}

	/** MonoBehaviour *****************************************************************************/
	void Awake()
	{
		mTabIndex = TAB_INDEX_FRIEND;
		
		mFriendRankingItems = new GoldengoalLobbyRankingItem[5];
		mAllRankingItems = new GoldengoalLobbyRankingItem[5];
		mTopRankingItems = new GoldengoalLobbyRankingItem[5];
			
		// Every offset starts at -1 so the first Update on each tab draws it.
		mScrollOffset = new int[3];
		mDraggedPositionY = new float[3];
		for (int i = 0; i < mScrollOffset.Length; ++i) {
			mScrollOffset[i] = -1;
		}
	}
	
	IEnumerator Start()
	{
		// Rows are created first because Update and the fetch callbacks read the pooled item
		// arrays.
		LoadTabItems();
		
		// ±âº»ÀûÀ¸·Î Ä£±¸ ¹× Àü¿ø ·©Å·À» °¡Á®¿Â´Ù
		FetchDefaultRankers();

		GameManager gm = GameManager.Instance;
		currentTabIndex = gm.goldenGoalLobbyTabIndex;

		gm.SortMyFriendListGoldenballOrder();

		switch (currentTabIndex) {
			case TAB_INDEX_FRIEND:
				// The friend ranking is fetched only until GameManager marks it initialized; later
				// visits reuse the cached list.
				if (gm.goldenGoalFriendTabInitialized == false) {
					// Ä£±¸ ·©Å· ÃÊ±âÈ­
					SceneManager.Instance.OpenBaseLoadingPanel();
					FetchFriendRanking(0);
				}
				break;
			
			case TAB_INDEX_ALL:
				break;
			
			case TAB_INDEX_TOP:
				// An empty top list counts as not yet loaded.
				if (gm.goldenGoalTopRankerList.Count == 0) {
					FetchTopRanking();
				}
				break;
		}
		yield break;
	}
	
	void LoadTabItems()
	{
		GameObject prefab = Resource.Load<GameObject>("Prefabs/GoldengoalBattleLobby/GoldengoalLobbyRankingItem");
		
		// The collider's Y size becomes the row pitch used both for placement and for converting
		// panel Y into a row offset.
		Vector3 itemSize = prefab.GetComponent<BoxCollider>().size;
		float firstItemPos = 122f;
		mItemBaseHeight = itemSize.y;
		mItemBasePos = new Vector3(0, firstItemPos, 0);
		
		int friendCount = GameManager.Instance.myFriendList.Count;
		
		// Ä£±¸ ·©Å· ¾ÆÀÌÅÛ ¼¼ÆÃ
		for (int i = 0; i < 5; ++i) {
			GameObject go = Object.Instantiate(prefab) as GameObject;
			Transform t = go.transform;
			t.parent = rankingPanels[TAB_INDEX_FRIEND].transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			
			// Rows are stacked downward from the first row's Y, one pitch apart.
			t.localPosition = new Vector3(0, firstItemPos - mItemBaseHeight * i, 0);
			
			UIDragPanelContents cont = go.GetComponent<UIDragPanelContents>();
			cont.draggablePanel = rankingPanels[TAB_INDEX_FRIEND];

			GoldengoalLobbyRankingItem comp = go.GetComponent<GoldengoalLobbyRankingItem>();
			comp.tabIndex = TAB_INDEX_FRIEND;
			comp.itemIndex = i;
			comp.ranking = i + 1;
			comp.onClickInfoButton = OnClickInfoButton;
			
			mFriendRankingItems[i] = comp;
			
			// Rows past the friend count start hidden; Update activates them when it binds data.
			go.SetActive(i < friendCount);
		}
		
		// ÀüÃ¼ ·©Å· ¾ÆÀÌÅÛ ¼¼ÆÃ
		for (int i = 0; i < 5; ++i) {
			GameObject go = Object.Instantiate(prefab) as GameObject;
			Transform t = go.transform;
			t.parent = rankingPanels[TAB_INDEX_ALL].transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			
			t.localPosition = new Vector3(0, firstItemPos - mItemBaseHeight * i, 0);
			
			UIDragPanelContents cont = go.GetComponent<UIDragPanelContents>();
			cont.draggablePanel = rankingPanels[TAB_INDEX_ALL];
			
			GoldengoalLobbyRankingItem comp = go.GetComponent<GoldengoalLobbyRankingItem>();
			comp.tabIndex = TAB_INDEX_ALL;
			comp.itemIndex = i;
			comp.ranking = i + 1;
			comp.onClickInfoButton = OnClickInfoButton;
			mAllRankingItems[i] = comp;
			
			go.SetActive(i < friendCount);
		}
		// Only the global and top panels report drag end and spring-back, which drive window
		// refreshes; the friend panel has no such handlers.
		rankingPanels[TAB_INDEX_ALL].onDragFinished = OnDragFinished;
		rankingPanels[TAB_INDEX_ALL].onSpringBackFinished = OnAllTabSpringBackFinished;
		
		// Åé100
		for (int i = 0; i < 5; ++i) {
			GameObject go = Object.Instantiate(prefab) as GameObject;
			Transform t = go.transform;
			t.parent = rankingPanels[TAB_INDEX_TOP].transform;
			t.localScale = Vector3.one;
			t.localRotation = Quaternion.identity;
			
			t.localPosition = new Vector3(0, firstItemPos - mItemBaseHeight * i, 0);
			
			UIDragPanelContents cont = go.GetComponent<UIDragPanelContents>();
			cont.draggablePanel = rankingPanels[TAB_INDEX_TOP];
			
			GoldengoalLobbyRankingItem comp = go.GetComponent<GoldengoalLobbyRankingItem>();
			comp.tabIndex = TAB_INDEX_TOP;
			comp.itemIndex = i;
			comp.ranking = i + 1;
			comp.onClickInfoButton = OnClickInfoButton;
			mTopRankingItems[i] = comp;
			
			go.SetActive(i < friendCount);
		}
		rankingPanels[TAB_INDEX_TOP].onDragFinished = OnDragFinished;
		rankingPanels[TAB_INDEX_TOP].onSpringBackFinished = OnTopTabSpringBackFinished;
	}
	
	/// <summary>
	/// ·©ÅÉ 70¿¡¼­ ÀÚ½ÅÀÇ ·©Å·°ú ¾çÂÊ 50¸í¾¿¸¸ ¹Ì¸® ºÒ·¯¿Â´Ù.
	/// ÃÑ ÀÎ¿øÀÌ 100¸í ÀÌÇÏÀÏ°æ¿ì 0 ~99¼øÀ§ 100¸í ¶°¾ß ÇÑ´Ù.
	/// µð±Û½Ã¾ßµµ 101¸í ¶°¼­ ±×·¸´Ù;;¡×
	/// </summary>
	void FetchDefaultRankers()
	{
		GameManager gm = GameManager.Instance;
		
		int myRanking = gm.goldenGoalMyRanking;
		
		int upper = 0;
		int lower = 99;

		// With a positive member count, the window spans 50 ranks either side of the player's
		// ranking, clamped to 0 and the last index; otherwise it stays 0..99. Example: ranking 120
		// of 500 members gives upper 70 and lower 170.
		if (gm.goldenGoalTotalMember > 0) {
			// ÀüÃ¼ ¸â¹ö°¡ 100¸í ÀÌ»óÀÏ¶§
			upper = Mathf.Max(myRanking - 50, 0);
			lower = Mathf.Min(myRanking + 50, gm.goldenGoalTotalMember - 1);
		}
		
		// myIdx is the player's zero-based index. mRefreshCount is set only when rows exist above
		// the player and the window is wider than three. For the example it is 119 - 70 - 1 = 48
		// rows to scroll.
		int myIdx = myRanking - 1;

		// À­ºÎºÐ¿¡ refresh °¡´ÉÇÑ°ÍÀÌ ÀÖÀ»°æ¿ì
		if (upper < myIdx && upper + 3 < lower) {
			// Refresh ½Ã±æ ¼öÄ¡ Ã¼Å©. À§ÂÊÀÇ refresh Àº 1àU°í Á¤ÇØÁø´Ù. 
			// µû¶ó¼­ ÀÌ¸¶Å­ scroll À» ¾È½ÃÅ°¸é ¹«½ÃÇÏ¸é ¼¼¿ì°í °Å·¡ÁÖÀ¸·Î °¡¸é µÈ´Ù.
			mRefreshCount = myIdx - upper - 1;
			if (lower - myIdx < 2) { // ¾Æ·¡ÂÊ °ÅÀÇ °æ¿ì ÃÑ ÀÎ¿ø¾çÀ» Ã¼Å©ÇÑ´Ù.
				// When fewer than two rows lie below the player, the target moves up. Ranking 499
				// of 500 gives upper 449, lower 499 and myIdx 498, so 48 - (2 - 1) = 47.
				mRefreshCount -= 2 - (lower - myIdx);
			}
		}
		
		FetchGlobalRankers(upper, lower);
	}
	
	void FetchGlobalRankers(int upper, int lower)
	{
		// Set before the request so Update and the spring-back handler leave the global tab alone
		// until the result arrives.
		mWaitingRankingResult = true;
		
		// Spring is switched off while waiting and restored in the result callback, so the panel
		// is not pulled back during the swap.
		rankingPanels[TAB_INDEX_ALL].dragEffect = UIDraggablePanel.DragEffect.Momentum;
		
		SceneManager.Instance.OpenBaseLoadingPanel();
		
		RankingManager.Instance.FetchGoldengoalGlobalRanking(FetchGlobalRankersResult, upper, lower);
	}
	
	void FetchGlobalRankersResult(bool success, int code, string message)
	{
		// On success the offset cache is reset and the panel moves by mRefreshCount rows. For
		// example, 48 rows at a 60-unit pitch add 2880 to the panel Y.
		if (success && code == 0) {
			mScrollOffset[1] = -1;
			
			float moveY = mRefreshCount * mItemBaseHeight;
			UIPanel panel = rankingPanels[TAB_INDEX_ALL].GetComponent<UIPanel>();
			Vector3 localPos = panel.transform.localPosition;
			Vector4 clipRange = panel.clipRange;
			
			localPos.y += moveY;
			// The clip centre is set to -(panel Y + 34), so moving the panel up moves the clip
			// window down by the same amount and the visible area stays in place.
			clipRange.y = -(localPos.y + 34);
			panel.clipRange = clipRange;
			panel.transform.localPosition = localPos;
			
			SpringPanel spring = rankingPanels[TAB_INDEX_ALL].GetComponent<SpringPanel>();
			// A running SpringPanel would otherwise pull the panel back to its old target.
			if (spring != null) {
				spring.target = localPos;
			}
		}
		
		// This runs on failure too, so the drag effect, loading panel and waiting flag are
		// restored in every case.
		rankingPanels[TAB_INDEX_ALL].dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
		
		SceneManager.Instance.CloseBaseLoadingPanel();
		mWaitingRankingResult = false;
	}
	
	/** Update Methods ****************************************************************************/
	void Update ()
	{
		// Only the visible tab is rebound.
		switch (currentTabIndex) {
			case TAB_INDEX_FRIEND:
				UpdateFriendRankingScroll();
				break;
			
			case TAB_INDEX_ALL:
				UpdateAllRankingScroll();
				break;
			
			case TAB_INDEX_TOP:
				UpdateTopRankingScroll();
				break;
		}
	}
	
	void UpdateFriendRankingScroll()
	{
		int tabIndex = TAB_INDEX_FRIEND;
		List<GameManager.MyFriendInfo> myFriendList = GameManager.Instance.myFriendList;
		
		float panelY = rankingPanels[tabIndex].transform.localPosition.y;
		
		// Panel Y divided by row pitch, truncated, is the first visible entry; a negative value
		// means the list is pulled above its top, and nothing changes.
		int curOffset = (int)(panelY / mItemBaseHeight);
		
		if (curOffset < 0) {
			return;
		}
		
		int friendCount = myFriendList.Count;
		
		curOffset = Mathf.Abs(curOffset);
		
		// The offset is clamped so that five rows stay filled when possible. With 12 friends,
		// offset 9 becomes 7; fewer than five friends give 0.
		if (curOffset + 5 > friendCount) {
			curOffset = Mathf.Max(0, friendCount - 5);
		}
		
		// Unchanged offsets return early, so rows are rebound only when scrolling crosses a row
		// boundary.
		if (curOffset == mScrollOffset[tabIndex]) {
			return;
		}
		
		// Entries more than six rows outside the five shown (curOffset - 6 to curOffset + 10) have
		// their texture cleared, so only nearby textures stay referenced.
		int invalidIdxMin = curOffset - 6;
		int invalidIdxMax = curOffset + 4 + 6;
		
		// À¯È¿¹üÀ§ ¹Ù±ùÀ¸·Î ³ª°£ Ä£±¸µé Thumbnail Àº ¹«Ââ°¢ ¸ÞÅ¸ÆÄ¶ó ÅØ½ºÃÄµµ null·Î ÇØÁØ´Ù.
		for (int i = 0; i < friendCount; ++i) {
			if (i >= invalidIdxMin && i <= invalidIdxMax) {
				continue;
			}
			myFriendList[i].profileTexture = null;
		}
		
		mScrollOffset[tabIndex] = curOffset;
		
		for (int i = 0; i < 5; ++i) {
			GoldengoalLobbyRankingItem comp = mFriendRankingItems[i];
			
			// Row i shows entry curOffset + i at that entry's own Y, so the rows travel with the
			// panel content.
			if (i + curOffset < friendCount) {
				int idx = i + curOffset;
				int offsetedIdx = idx;
				
				GameManager.MyFriendInfo info = myFriendList[idx];
				
				comp.gameObject.SetActive(true);
				comp.cachedTransform.localPosition = new Vector3(mItemBasePos.x, mItemBasePos.y - offsetedIdx * mItemBaseHeight, mItemBasePos.z);
				comp.userId = info.kakaoId;
				comp.teamName = info.teamName;
				comp.ranking = idx + 1;

				comp.streak = info.goldengoalStreak;
				comp.emblemIndex = info.emblemIndex;
				comp.playTime = info.goldengoalPlayTime;
				comp.isPlayer = info.kakaoId == KakaoManager.Instance.myUserId;
				// A cached texture is reused. Otherwise the default shows and a load starts if the
				// profile is public with a URL; if not, the default is cached so no load is tried
				// again.
				if (info.profileTexture != null) {
					comp.profileTexture.mainTexture = info.profileTexture;
				} else {
					comp.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
					if (info.bPublicProfileImage && string.IsNullOrEmpty(info.kakaoProfileImageURL) == false) {
						KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, comp.OnTextureLoaded, "friend" + comp.userId, true);
					} else {
						info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					}
				}
			} else {
				// Unused rows are hidden and parked at the first row position.
				comp.gameObject.SetActive(false);
				comp.cachedTransform.localPosition = mItemBasePos;
			}
		}
		// Refresh is called after all row changes so the panel redraws the moved widgets.
		rankingPanels[tabIndex].panel.Refresh();
	}
	
	void UpdateAllRankingScroll()
	{
		// No redraw happens while a new window is being fetched.
		if (mWaitingRankingResult) {
			return;
		}
			
		int tabIndex = TAB_INDEX_ALL;
		
		List<RankingManager.GoldengoalRanker> rankerList = GameManager.Instance.goldenGoalTotalRankerList;
		float panelY = rankingPanels[tabIndex].transform.localPosition.y;
		
		GameManager gm = GameManager.Instance;
		
		int curOffset = (int)(panelY / mItemBaseHeight);
		
		if (curOffset < 0) {
			return;
		}
		
		curOffset = Mathf.Abs(curOffset);
		
		int rankerCount = rankerList.Count;
		
		if (curOffset + 5 > rankerCount) {
			curOffset = Mathf.Max(0, rankerCount - 5);
		}
		
		if (curOffset == mScrollOffset[tabIndex]) {
			return;
		}
		
		int invalidIdxMin = curOffset - 6;
		int invalidIdxMax = curOffset + 4 + 6;
		
		// À¯È¿¹üÀ§ ¹Ù±ùÀ¸·Î ³ª°£ Ä£±¸µé Thumbnail Àº ¹«Ââ°¢ ¸ÞÅ¸ÆÄ¶ó ÅØ½ºÃÄµµ null·Î ÇØÁØ´Ù.
		for (int i = 0; i < rankerCount; ++i) {
			if (i >= invalidIdxMin && i <= invalidIdxMax) {
				continue;
			}
			rankerList[i].profileTexture = null;
		}
		
		mScrollOffset[tabIndex] = curOffset;
		
		for (int i = 0; i < 5; ++i) {
			GoldengoalLobbyRankingItem comp = mAllRankingItems[i];
			
			if (i + curOffset < rankerCount) {
				int idx = i + curOffset;
				int offsetedIdx = idx;
				
				RankingManager.GoldengoalRanker ranker = rankerList[idx];
				
				comp.gameObject.SetActive(true);
				comp.cachedTransform.localPosition = new Vector3(mItemBasePos.x, mItemBasePos.y - offsetedIdx * mItemBaseHeight, mItemBasePos.z);
				comp.userId = ranker.userId;
				comp.teamName = ranker.nickName;
				// The list holds only the fetched window, so the shown rank adds
				// goldenGoalTotalRankerTop. With a top of 70, entry 0 shows 71.
				comp.ranking = idx + 1 + gm.goldenGoalTotalRankerTop;
				comp.streak = ranker.streak;
				comp.emblemIndex = ranker.emblemIndex;
				comp.playTime = ranker.playTime;
				comp.isPlayer = ranker.userId == KakaoManager.Instance.myUserId;
				// Private or URL-less profiles show the default texture; public ones reuse a
				// cached texture or start a load of the decoded URL under an "all_" key.
				if (ranker.publicImage == false || string.IsNullOrEmpty(ranker.profileUrl)) {
					comp.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
				} else if (ranker.profileTexture != null) {
					comp.profileTexture.mainTexture = ranker.profileTexture;
				} else {
					comp.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
					if (ranker.publicImage && string.IsNullOrEmpty(ranker.profileUrl) == false) {
						KakaoImageManager.Instance.LoadImage(ranker.decodedProfileUrl, comp.OnTextureLoaded, "all_" + ranker.userId, true);
					} else {
						ranker.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					}
				}
			} else {
				comp.gameObject.SetActive(false);
				comp.cachedTransform.localPosition = mItemBasePos;
			}
		}
		rankingPanels[tabIndex].panel.Refresh();
	}
	
	void UpdateTopRankingScroll()
	{
		int tabIndex = TAB_INDEX_TOP;
		
		List<RankingManager.GoldengoalRanker> rankerList = GameManager.Instance.goldenGoalTopRankerList;
		float panelY = rankingPanels[tabIndex].transform.localPosition.y;
		
		int curOffset = (int)(panelY / mItemBaseHeight);
		
		if (curOffset < 0) {
			return;
		}
		
		int rankerCount = rankerList.Count;
		
		curOffset = Mathf.Abs(curOffset);
		
		if (curOffset + 5 > rankerCount) {
			curOffset = Mathf.Max(0, rankerCount - 5);
		}
		
		if (curOffset == mScrollOffset[tabIndex]) {
			return;
		}
		
		int invalidIdxMin = curOffset - 6;
		int invalidIdxMax = curOffset + 4 + 6;
		// À¯È¿¹üÀ§ ¹Ù±ùÀ¸·Î ³ª°£ Ä£±¸µé Thumbnail Àº ¹«Ââ°¢ ¸ÞÅ¸ÆÄ¶ó ÅØ½ºÃÄµµ null·Î ÇØÁØ´Ù.
		for (int i = 0; i < rankerCount; ++i) {
			if (i >= invalidIdxMin && i <= invalidIdxMax) {
				continue;
			}
			rankerList[i].profileTexture = null;
		}
		
		mScrollOffset[tabIndex] = curOffset;
		
		for (int i = 0; i < 5; ++i) {
			GoldengoalLobbyRankingItem comp = mTopRankingItems[i];
			
			if (i + curOffset < rankerCount) {
				int idx = i + curOffset;
				int offsetedIdx = idx;
				
				RankingManager.GoldengoalRanker ranker = rankerList[idx];

				comp.gameObject.SetActive(true);
				comp.cachedTransform.localPosition = new Vector3(mItemBasePos.x, mItemBasePos.y - offsetedIdx * mItemBaseHeight, mItemBasePos.z);
				comp.userId = ranker.userId;
				comp.teamName = ranker.nickName;
				// Top list ranks are plain list positions, with no window start added.
				comp.ranking = idx + 1;
				comp.streak = ranker.streak;
				comp.emblemIndex = ranker.emblemIndex;
				comp.playTime = ranker.playTime;
				comp.isPlayer = ranker.userId == KakaoManager.Instance.myUserId;
				// Same texture choice as the global tab, keyed with "top_".
				if (string.IsNullOrEmpty(ranker.profileUrl) || ranker.publicImage == false) {
					comp.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
				} else if (ranker.profileTexture != null) {
					comp.profileTexture.mainTexture = ranker.profileTexture;
				} else {
					comp.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
					if (ranker.publicImage && string.IsNullOrEmpty(ranker.profileUrl) == false) {
						KakaoImageManager.Instance.LoadImage(ranker.decodedProfileUrl, comp.OnTextureLoaded, "top_" + ranker.userId, true);
					} else {
						ranker.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
					}
				}
			} else {
				comp.gameObject.SetActive(false);
				comp.cachedTransform.localPosition = mItemBasePos;
			}
		}
		rankingPanels[tabIndex].panel.Refresh();
	}
	
	/// <summary>
	/// Sends friend ids in batches of up to 100 from startIndex. Each successful batch calls this
	/// method again with the next start; the batch that reaches the end uses endCallback. Example:
	/// 250 friends send 0-99, 100-199, then 200-249.
	/// </summary>
	void FetchFriendRanking(int startIndex)
	{
		List<string> friendList = new List<string>();
		
		int friendCount = GameManager.Instance.myFriendList.Count;
		int idx = startIndex;
		
		// ÇÑ¹ø¿¡ 100¸íÀÇ Ä£±¸¸¦ ³Ñ±æ ¼ö ¾ø¾î¼­ ³ª´²¼­ Ã³¸®ÇÑ´Ù.
		while (idx < startIndex + 100 && idx < friendCount) {
			friendList.Add(GameManager.Instance.myFriendList[idx].kakaoId);
			++idx;
		}
		
		// 100¸íÇÑ¹ø¿¡ Ã³¸® ºÒ°¡´ÉÇÇ·Î Recursive ·Î Ã³¸®
		RankingManager.CallbackFunc callback = delegate(bool success, int value, string message) {
			if (success) {
				// idx is captured after the loop, so it is the start of the next batch. A failed
				// middle batch stops the chain and closes the loading panel.
				FetchFriendRanking(idx);
			} else {
				SceneManager.Instance.CloseBaseLoadingPanel();
			}
		};
		
		// friend Ranking ÃÖÁ¾ Ã³¸®
		RankingManager.CallbackFunc endCallback = delegate(bool success, int value, string message) {
			// Only after the last batch is the list re-sorted, the tab marked initialized and the
			// friend rows forced to redraw. The loading panel closes whether or not it succeeded.
			if (success) {
				GameManager.Instance.SortMyFriendListGoldenballOrder();
				GameManager.Instance.goldenGoalFriendTabInitialized = true;
				UpdateFriendTab();
			}
			SceneManager.Instance.CloseBaseLoadingPanel();
		};
		
		// With zero friends, idx equals friendCount at once, so a single empty request ends the
		// chain.
		RankingManager.Instance.FetchGoldengoalFriendRanking(idx == friendCount ? endCallback : callback, friendList);
	}
	
	void FetchTopRanking()
	{
		if (!mTapLoadingTop) {
			mTapLoadingTop = true;
			SceneManager.Instance.OpenBaseLoadingPanel();
			// Requests 100 top rankers. The callback redraws on success, then closes the loading
			// panel and clears the guard in either case.
			RankingManager.Instance.FetchGoldengoalTopRanking((success, value, message) => {
																  if (success) 
																  {
																	UpdateTopTab();
																  }
																  SceneManager.Instance.CloseBaseLoadingPanel();
																  mTapLoadingTop = false;
															  }, 100);
		}
	}
	
	/** Event Methods *****************************************************************************/
	void OnClickFriendTab()
	{
		// Each tab click stores the choice in GameManager so Start restores it next time.
		currentTabIndex = TAB_INDEX_FRIEND;
		
		GameManager gm = GameManager.Instance;
		gm.goldenGoalLobbyTabIndex = currentTabIndex;
		
		if (gm.goldenGoalFriendTabInitialized == false) {
			FetchFriendRanking(0);
		}
	}
	
	void OnClickAllTab()
	{
		currentTabIndex = TAB_INDEX_ALL;
		
		GameManager gm = GameManager.Instance;
		gm.goldenGoalLobbyTabIndex = currentTabIndex;
	}
	
	void OnClickTop100Tab()
	{
		currentTabIndex = TAB_INDEX_TOP;
		
		GameManager gm = GameManager.Instance;
		gm.goldenGoalLobbyTabIndex = currentTabIndex;
		
		if (gm.goldenGoalTopRankerList.Count == 0) {
			FetchTopRanking();
		}
	}
	
	void OnClickInfoButton(int tabIndex, int itemIndex, string userId)
	{
		if (onClickTeamInfo != null) {
			onClickTeamInfo(tabIndex, itemIndex, userId);
		}
	}
	
	void OnDragFinished()
	{
		// Stored for whichever tab is current; only the global and top panels call this.
		mDraggedPositionY[currentTabIndex] = rankingPanels[currentTabIndex].transform.localPosition.y;
	}
	
	void OnAllTabSpringBackFinished()
	{
		if (mWaitingRankingResult) {
			return;
		}
		
		int tabIndex = TAB_INDEX_ALL;
		
		// Delta is drag-end Y minus settled Y, and the stored value is then cleared. A drag ending
		// at -250 that settles at 0 gives -250, past the threshold, so the earlier window is
		// requested.
		float dragDelta = mDraggedPositionY[tabIndex] - rankingPanels[tabIndex].transform.localPosition.y;
		mDraggedPositionY[tabIndex] = 0;
		
		if (Mathf.Abs(dragDelta) > REFRESH_THRESHOLD) {
			GameManager gm = GameManager.Instance;
			if (dragDelta <= 0) {
				// ÀüÁø
				if (gm.goldenGoalTotalRankerTop > 0) {
					int upper = gm.goldenGoalTotalRankerTop - 50;
					int lower = gm.goldenGoalTotalRankerTop + 50;
					
					upper = Mathf.Max(0, upper);
					lower = Mathf.Min(lower, gm.goldenGoalTotalMember - 1);
					mRefreshCount = gm.goldenGoalTotalRankerTop - upper;
				
					FetchGlobalRankers(upper, lower);
				}
			} else {
				// ÈÄÅð
				if (gm.goldenGoalTotalRankerBottom < gm.goldenGoalTotalMember - 1) {
					int upper = gm.goldenGoalTotalRankerBottom - 50;
					int lower = gm.goldenGoalTotalRankerBottom + 50;
					
					upper = Mathf.Max(0, upper);
					lower = Mathf.Min(lower, gm.goldenGoalTotalMember - 1);
					mRefreshCount = gm.goldenGoalTotalRankerTop - upper;
				
					FetchGlobalRankers(upper, lower);
				}
			}
		}
	}
	
	void OnTopTabSpringBackFinished()
	{
		if (mWaitingRankingResult) {
			return;
		}
		
		int tabIndex = TAB_INDEX_TOP;
		
		float dragDelta = mDraggedPositionY[tabIndex] - rankingPanels[tabIndex].transform.localPosition.y;
		mDraggedPositionY[tabIndex] = 0;
		
		if (Mathf.Abs(dragDelta) > REFRESH_THRESHOLD) {

		}
	}
}
