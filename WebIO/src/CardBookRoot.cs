/*
 * Runs a card-collection screen that shows all buyable player and manager cards matching the
 * chosen filters in a scrolling six-column grid. It reuses a fixed pool of 24 card objects. Start
 * fills category lookup arrays, builds the category-value buttons and the card grid, then filters
 * and fills the grid. Each sort button handler resets the scroll, recomputes the filtered lists
 * and refills the pool. Update watches how many rows the drag panel has scrolled past, moves the
 * whole pool down by that many rows, and refills it from that row's offset in the filtered list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class CardBookRoot : MonoBehaviour {

	/// <summary>
	/// Grid geometry: six columns by four rows gives the 24 pooled card objects, spaced in local UI
	/// units.
	/// </summary>
	private const int maxColumnCount = 6;
	private const int maxRowCount = 4;
	private const float columnGap = 210.0f;
	private const float rowGap = 290.0f;

	public GameObject scaleBaseObject;
	public Transform cardParentObject;
	
	/// <summary>
	/// Pool size, set to 24 in Start before any array that depends on it is allocated.
	/// </summary>
	private int totalCardObjectCount = 0;

	/// <summary>
	/// Parallel to cardBaseObject. Slot i holds the card component nested under grid object i.
	/// </summary>
	private CardBaseGlobal[] cardBaseClass;
	private GameObject[] cardBaseObject;
	
	private bool initializationCompleted = false;

	/// <summary>
	/// Index into the current category's code and name arrays (nationCode/nationName and so on),
	/// not a code itself.
	/// </summary>
	public int curSort2 = 0;
	public E_Sort3 curSort3 = E_Sort3.CLUB;

	/// <summary>
	/// Secondary filter by position or tournament origin. curSort1_TournamentDifficulty replaces it
	/// when the category is TOURNAMENT.
	/// </summary>
	public E_Sort1 curSort1 = E_Sort1.ALL;
	public int curSort1_TournamentDifficulty = 0;

	public List<GameManager.PlayerCard> filteringPlayerList = new List<GameManager.PlayerCard>();
	public List<GameManager.ManagerCardTable> filteringManagerList = new List<GameManager.ManagerCardTable>();
	/// <summary>
	/// Players sorted by cost, followed by managers. This is the base list the position and
	/// tournament filters narrow down.
	/// </summary>
	private List<MergerCardInfo> mergerCardInfo = new List<MergerCardInfo>();

	private List<MergerCardInfo> positionCardInfo = new List<MergerCardInfo>();
	private List<MergerCardInfo> tournamentCardInfo = new List<MergerCardInfo>();
	
	/// <summary>
	/// Card info for each visible pool slot, indexed by slot number, so a click on slot i can find
	/// which card it shows.
	/// </summary>
	private List<MergerCardInfo> cardBaseInfo = new List<MergerCardInfo>();

	private int[] nationCode;
	private int[] clubCode;
	private int[] gradeCode;
	private int[] tournamentActCode;

	private string[] nationName;
	private string[] clubName;
	private string[] gradeName;
	private string[] tournamentActName;

	private float standardX = -530f;
	private float standardY = 240f;

	private int maxNationCount;
	private int maxClubCount;
	private int maxTournamentActCount;
	private int maxTypeSortCount;

	/// <summary>
	/// Size of the list currently driving the grid. Update uses it to work out the last row the
	/// pool may scroll to.
	/// </summary>
	private int showCardCount;
	private int limitRowLine;

	/// <summary>
	/// Clip range saved after Initialize adjusts its height, so RepositionCardBookList can restore
	/// it.
	/// </summary>
	private Vector4 dragUIClipingRange = Vector4.zero;

	private string[] sort3KindString = new string[4];
	private string[] sort1KindString = new string[10];
	private string[] sort1KindString_Tournament = new string[3];

	//====================================
	public GameObject baseSortListButton;
	public GameObject sort1List;
	public GameObject sort1List_Tournament;
	public GameObject sort2List;
	public GameObject sort3List;

	public UILabel[] sort2ListLabel;
	private GameObject[] sort2ListObject;
	public UISprite[] sort3ListSprite;
	public UISprite[] sort2ListSprite;
	public UISprite[] sort1ListSprite;
	public UISprite[] sort1ListSprite_Tournament;

	public UILabel sort3Label;
	public UILabel sort2Label;
	public UILabel sort1Label;
	public UILabel sort1Label_Tournament;
	//====================================
	public Transform dragPanelParent;
	/// <summary>
	/// Number of whole rows scrolled past at the last refill, compared each frame against the
	/// current value.
	/// </summary>
	private int prePassCount = 0;
	private int curPassCount = 0;
	private float dragPanelStandardY = 0f;
	public UIPanel dragUIPanel;
	public Transform dummySprite;

	//====================================

	private int uniformCode = 0;

	//====================================

	public GameObject emptyCardParent;
	public GameObject[] emptyCard;

	//====================================

	private List<MergerCardInfo> tempSortList = new List<MergerCardInfo>();
	private List<MergerCardInfo> playerCardList;

	//====================================
	public GameObject cardDetailPopUp;
	public WideUseCardDetailPopup cardDetailClass;
	public GameObject cardDetailParentPanel;

	private Vector3 longFontSize = new Vector3(25f, 29f, 0f);
	private Vector3 normalFontSize = new Vector3(22f, 22f, 0f);
	//====================================

	public Transform tfTopDummy;
	public Transform tfBottomDummy;

	/// <summary>
	/// Caches localized labels. Entry 3 of the category labels and entry 9 of the filter labels
	/// share one text id, matching the TOURNAMENT value of each enum.
	/// </summary>
	private void Awake() {
		sort3KindString[0] = GameManager.Instance.GetLocalizationSystemTxt(1201);
		sort3KindString[1] = GameManager.Instance.GetLocalizationSystemTxt(1202);
		sort3KindString[2] = GameManager.Instance.GetLocalizationSystemTxt(1203);
		sort3KindString[3] = GameManager.Instance.GetLocalizationSystemTxt(1280);

		sort1KindString[0] = GameManager.Instance.GetLocalizationSystemTxt(1204);
		sort1KindString[1] = GameManager.Instance.GetLocalizationSystemTxt(1205);
		sort1KindString[2] = GameManager.Instance.GetLocalizationSystemTxt(1206);
		sort1KindString[3] = GameManager.Instance.GetLocalizationSystemTxt(1207);
		sort1KindString[4] = GameManager.Instance.GetLocalizationSystemTxt(1208);
		sort1KindString[5] = GameManager.Instance.GetLocalizationSystemTxt(1209);
		sort1KindString[6] = GameManager.Instance.GetLocalizationSystemTxt(1210);
		sort1KindString[7] = GameManager.Instance.GetLocalizationSystemTxt(1211);
		sort1KindString[8] = GameManager.Instance.GetLocalizationSystemTxt(1212);
		sort1KindString[9] = GameManager.Instance.GetLocalizationSystemTxt(1280);

		sort1KindString_Tournament[0] = GameManager.Instance.GetLocalizationSystemTxt(821);
		sort1KindString_Tournament[1] = GameManager.Instance.GetLocalizationSystemTxt(822);
		sort1KindString_Tournament[2] = GameManager.Instance.GetLocalizationSystemTxt(823);
	}

	/// <summary>
	/// The order matters. SortTypeInitialize sets maxTypeSortCount and the code arrays that
	/// CreateSort2ChildButton, ChangeSortLabel and SetFilteringList index into. Initialize must
	/// create the pool before SetCardObjectPairing fills it.
	/// </summary>
	private void Start () {
		uniformCode = GameManager.Instance.GetMyCurrentEquipUniformCode();
		totalCardObjectCount = 24;
		cardBaseClass = new CardBaseGlobal[totalCardObjectCount];
		cardBaseObject = new GameObject[totalCardObjectCount];
		SortTypeInitialize();
		CreateSort2ChildButton();
		Initialize();
		ChangeSortLabel();
		SetSort2ChildButton();
		SetFilteringList();
		SetCardObjectPairing();
		
		RenewalSignSortBar();
	}

	/// <summary>
	/// Recycles the pool while scrolling. Row count passed = panel y / 290, truncated. For example,
	/// y = 600 gives 2, so the pool shows cards starting at 2 * 6 = 12.
	/// </summary>
	private void Update() {
		if(!initializationCompleted)
			return;

		curPassCount = (int)(dragPanelParent.localPosition.y / rowGap);
		if(curPassCount < 0) {
			return;
		}

		if(prePassCount != curPassCount) {
			// Recycling only applies when more than one row of cards exists. The limit is the
			// index of the last row: 40 cards gives 40 / 6 = 6, and 36 cards gives 36 / 6 - 1 = 5.
			if(showCardCount > 6) {
				if(showCardCount%6 == 0) {
					limitRowLine = (showCardCount / 6) -1;
				}
				else {
					limitRowLine = showCardCount / 6;
				}
				
				if(curPassCount < limitRowLine) {
					// Any open sort dropdown is closed once scrolling moves to a new row.
					sort3List.SetActive(false);
					sort2List.SetActive(false);
					sort1List.SetActive(false);
					sort1List_Tournament.SetActive(false);

					prePassCount = curPassCount;



					// Shifts every pooled object down by the rows passed, so the pool stays under
					// the viewport as the panel moves up. With 2 rows passed, pool row 0 sits at
					// 240 - 580 = -340.
					float tempStandardY = standardY - (curPassCount * rowGap);
					float tempMovePositionY = 0;
					int rowCount = 0;
					for(int i=0; i<totalCardObjectCount; i++) {
						rowCount = i/maxColumnCount;
						tempMovePositionY = tempStandardY - (rowGap * rowCount);

						cardBaseObject[i].transform.localPosition = new Vector3(cardBaseObject[i].transform.localPosition.x, tempMovePositionY, cardBaseObject[i].transform.localPosition.z);
					}

					SetCardObjectPairing();
				}
			}
		}
	}

	//=================================================================================
	private void RepositionCardObject() {
		int rowCount = 0;
		float tempMovePositionY = 0f;
		for(int i=0; i<totalCardObjectCount; i++) {
			rowCount = i/maxColumnCount;
			tempMovePositionY = standardY - (rowGap * rowCount);

			cardBaseObject[i].transform.localPosition = new Vector3(cardBaseObject[i].transform.localPosition.x, tempMovePositionY, cardBaseObject[i].transform.localPosition.z);
		}
	}
	
	//================================================================================= 카드 그릴 틀 만드는 작업 ========
	private void Initialize() {
		dragPanelStandardY = dragPanelParent.localPosition.y;
		dragUIPanel = dragPanelParent.GetComponent<UIPanel>();
		if(dragUIPanel == null) {
			Debug.Log("#### 에러 dragUIPanel = dragPanelParent.GetComponent<UIPanel>();");
		}

		dragUIClipingRange = dragUIPanel.clipRange;
		UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		if(!!uiRoot)
		{
			// Sets the clip height to the UI root's manual height plus the span between the top
			// and bottom markers. For example, 720 - (-300) + 250 = 1270.
			dragUIClipingRange.w = uiRoot.manualHeight - tfBottomDummy.localPosition.y + tfTopDummy.localPosition.y;
			dragUIPanel.clipRange = dragUIClipingRange;
		}
		

		GameObject tempCardBaseObject = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
		if(tempCardBaseObject == null) {
			Debug.Log("Resource.Load<GameObject>(Prefabs/CardBaseObject_Global)");
			return;
		}

		int rowCount = 0;
		int columnCount = 0;
		GameObject tempScaleBase = null;
		// Lays slots out left to right, wrapping every six. Slot 7 is row 1, column 1, at x = -530
		// + 210 = -320 and y = 240 - 290 = -50.
		for(int i=0; i<totalCardObjectCount; i++) {
			if(columnCount == maxColumnCount) {
				rowCount++;
				columnCount = 0;
			}	

			tempScaleBase = Instantiate(scaleBaseObject) as GameObject;
			tempScaleBase.SetActive(true);
			tempScaleBase.transform.parent = cardParentObject.transform;
			tempScaleBase.transform.localPosition = new Vector3(standardX + (columnCount * columnGap), standardY - (rowGap * rowCount), 0);
			tempScaleBase.transform.localScale = new Vector3(0.85f, 0.85f, 1f);

			GameObject cardBaseTemp = Instantiate(tempCardBaseObject) as GameObject;
			// The card prefab sits under the slot's "Object" child. The slot carries the 0.85
			// scale, and the card keeps scale one.
			cardBaseTemp.transform.parent = tempScaleBase.transform.Find("Object").transform;
			cardBaseTemp.transform.localPosition = new Vector3(0, 0, 30f);
			cardBaseTemp.transform.localScale = Vector3.one;
			
			// The slot name is its index. CardListClick parses it back to look up cardBaseInfo.
			tempScaleBase.name = i.ToString();
			cardBaseObject[i] = tempScaleBase;
			cardBaseClass[i] = cardBaseTemp.GetComponent<CardBaseGlobal>();

			columnCount++;

			
		
			// Only the first slot carries the tall dummy sprite, stretched to 710 units and placed
			// 190 below the card.
			if(i==0)
			{
				dummySprite.parent = tempScaleBase.transform;
				dummySprite.localPosition = new Vector3(0, -190f, 0f);
				dummySprite.localScale = new Vector3(10f, 710f, 1);
			}
		}

		initializationCompleted = true;
	}
	
	//================================================================================= 정렬한 기준 카드 필터 ===========
	private void SetFilteringList() {
		filteringPlayerList.Clear();
		filteringManagerList.Clear();
		mergerCardInfo.Clear();
		tempSortList.Clear();

		foreach(KeyValuePair<int, object> pair in GameManager.Instance.playerCardMap) {
			GameManager.PlayerCard playerCardTemp = pair.Value as GameManager.PlayerCard;
			// Players with a nonzero special_npc or a zero buyable flag never appear.
			if(playerCardTemp.special_npc != 0) {
				continue;
			}
			if(playerCardTemp.buyable==0)
				continue;
			switch(curSort3) {
			case E_Sort3.TOURNAMENT:
				
					// A player matches the tournament filter if any of its cup entries resolves to
					// an act equal to the selected act code. The act's difficulty must also equal
					// the selected difficulty index plus one, so index 0 means difficulty 1. The
					// break adds the card once even if several cups match.
					for(int i=0; i<playerCardTemp.howToGet_tournamentCupIndexArr.Length; ++i) {
						if(playerCardTemp.howToGet_tournamentCupIndexArr[i] == -1 && playerCardTemp.howToGet_tournamentCupIndexArr[i] > 1000)
							continue;

						GameManager.CupActInfo cupActIndo;
						if(GameManager.Instance.GetCupActInfoTable(playerCardTemp.howToGet_tournamentCupIndexArr[i], out cupActIndo)) {
							if(cupActIndo.actnum == tournamentActCode[curSort2] 
							 && cupActIndo.difficulty == curSort1_TournamentDifficulty + 1) {
								filteringPlayerList.Add(playerCardTemp);
								break;
							}
						}
					}
			
				break;

			case E_Sort3.NATION:
					if(playerCardTemp.set_nation_code == nationCode[curSort2]) {
						filteringPlayerList.Add(playerCardTemp);
					}
			
				break;

			case E_Sort3.CLUB:
					if(playerCardTemp.set_club_code == clubCode[curSort2]) {
						filteringPlayerList.Add(playerCardTemp);
					}
			
				break;

			case E_Sort3.GRADE:
					if(playerCardTemp.grade == gradeCode[curSort2]) {
						filteringPlayerList.Add(playerCardTemp);
					}
			
				break;
			}
		}

		foreach(KeyValuePair<int, object> pair in GameManager.Instance.ManagerTableMap) {
			GameManager.ManagerCardTable managerCardTemp = pair.Value as GameManager.ManagerCardTable;
			// Managers with neither a club set code nor a nation set code, or not buyable, are
			// skipped.
			if(managerCardTemp.club_set_code == 0 && managerCardTemp.nation_set_code == 0)
				continue;
			if(managerCardTemp.buyable==0)
				continue;

			if(managerCardTemp.club_set_code == 0 && managerCardTemp.nation_set_code == 0)
				continue;

			switch(curSort3) {
			// The tournament category adds no managers, so only players appear there.
			case E_Sort3.TOURNAMENT:
				break;

			case E_Sort3.NATION:
					if(managerCardTemp.nation_code == nationCode[curSort2]) {
						filteringManagerList.Add(managerCardTemp);
					}
				break;

			case E_Sort3.CLUB:
					if(managerCardTemp.club_code == clubCode[curSort2]) {
						filteringManagerList.Add(managerCardTemp);
					}
				break;

			case E_Sort3.GRADE:
					if(managerCardTemp.grade == gradeCode[curSort2]) {
						filteringManagerList.Add(managerCardTemp);
					}
				break;
			}
		}


		foreach(GameManager.PlayerCard card in filteringPlayerList) {
			mergerCardInfo.Add(new MergerCardInfo(false, card.index, card.position, CheckOwnership(card.index), card.grade, card.cost));
		}

		// Players are ordered by descending cost. List.Sort is not stable, so cards with equal
		// cost may come out in any order.
		CardBookCostSort CostSort = new CardBookCostSort();
		CardBookGradeSort GradeSort = new CardBookGradeSort();
		mergerCardInfo.Sort(CostSort);

		foreach(GameManager.ManagerCardTable card in filteringManagerList) {
			tempSortList.Add (new MergerCardInfo(true, card.index, "MG", CheckOwnership(card.index), card.grade));
		}
		// In the grade category every manager already has the same grade, so the grade sort is
		// only done for the other categories. Managers always follow all players.
		if(curSort3 != E_Sort3.GRADE) {
			tempSortList.Sort(GradeSort);
		}
		mergerCardInfo.AddRange(tempSortList);

		showCardCount = mergerCardInfo.Count;
	}
	//================================================================================= 1차 필터링 조건 =================
	private void SetFilteringPositionList() {
		positionCardInfo.Clear();
		// Leaves positionCardInfo empty when no position filter applies. SetCardObjectPairing then
		// uses the merged list instead.
		if(curSort3 == E_Sort3.TOURNAMENT)
			return;

		if(curSort1 == E_Sort1.ALL) {
			return;
		}

		if(mergerCardInfo.Count < 1) {
			Debug.Log("ERROR 2차 정렬까지 된 리스트가 없음");
			return;
		}
		string curSort1Change = curSort1.ToString();
		foreach(MergerCardInfo card in mergerCardInfo) {
			if(card.position.CompareTo(curSort1Change) == 0) {
				positionCardInfo.Add(card);
			}
		}
		showCardCount = positionCardInfo.Count;
	}

	//================================================================================= 토나먼트 전용 필터링 조건 =================
	private void SetFilteringTournamentList() {
		tournamentCardInfo.Clear();
		if(curSort3 == E_Sort3.TOURNAMENT)
			return;

		if(curSort1 != E_Sort1.TOURNAMENT)
			return;
	
		foreach(MergerCardInfo card in mergerCardInfo) {
			if(GameManager.Instance.IsGetTournamentPlayer(card.cardIndex))
				tournamentCardInfo.Add(card);
		}

		showCardCount = tournamentCardInfo.Count;
	}

	//================================================================================= 실제 카드 만들어지는 부분 ========
	private void SetCardObjectPairing() {
		cardBaseInfo.Clear();
		int CountIndex = curPassCount * maxColumnCount;
		playerCardList = null;
		int lastLineCount = 0;
		Vector3 tempVector = Vector3.zero;
		bool on_emptyCard = true;
		
		// The list choice must match the one whose count set showCardCount, or Update's scroll
		// limit will not fit the shown cards.
		if(curSort3 == E_Sort3.TOURNAMENT || curSort1 == E_Sort1.ALL) {
			playerCardList = mergerCardInfo;
		}
		else if(curSort1 == E_Sort1.TOURNAMENT) {
			playerCardList = tournamentCardInfo;
		}
		else {
			playerCardList = positionCardInfo;
		}
		

		for(int i=0; i<totalCardObjectCount; i++) {

			if(CountIndex + i < playerCardList.Count) {
				on_emptyCard = false;
				cardBaseObject[i].SetActive(true);

				if(playerCardList[i + CountIndex].isManager) {

					cardBaseClass[i].MakeManagerCard(playerCardList[CountIndex + i].cardIndex);

					cardBaseInfo.Add(new MergerCardInfo(true, playerCardList[CountIndex + i].cardIndex, playerCardList[CountIndex + i].ownership));

					cardBaseClass[i].ShowBlind(!playerCardList[CountIndex + i].ownership);
				}
				else {

					cardBaseClass[i].MakePlayerCard(playerCardList[CountIndex + i].cardIndex, 1, 0, uniformCode, false, 0f, 0); 

					cardBaseInfo.Add(new MergerCardInfo(false, playerCardList[CountIndex + i].cardIndex, playerCardList[CountIndex + i].ownership));

					cardBaseClass[i].ShowBlind(!playerCardList[CountIndex + i].ownership);
				}
				// Remembers the column and position of the last filled slot to place the
				// empty-slot row.
				lastLineCount = i%6;
				tempVector = cardBaseObject[i].transform.localPosition;
			}
			else {
				cardBaseObject[i].SetActive(false);
			}
		}

		// Placeholders fill the rest of a partly filled last row. With 14 cards from offset 0, the
		// last slot is 13, column 13 % 6 = 1, so placeholders 2 to 5 show at that row's height. A
		// full row (column 5) or no cards hides them.
		if(lastLineCount == 5 || on_emptyCard) {
			emptyCardParent.SetActive(false);
		}
		else {
			emptyCardParent.SetActive(true);
			emptyCardParent.transform.localPosition = new Vector3(0, tempVector.y, 0f);

			for(int i=0; i<maxColumnCount; i++) {
				if(i<= lastLineCount) {
					emptyCard[i].SetActive(false);
				}
				else {
					emptyCard[i].SetActive(true);
				}
			}
		}
		dragUIPanel.Refresh();
	}

	/// <summary>
	/// Opens the detail popup for a clicked card. The clicked object must be a direct child of a
	/// slot named with its number, because that name indexes cardBaseInfo.
	/// </summary>
	private void CardListClick(GameObject obj) {
		this.sort3List.SetActive(false);
		this.sort2List.SetActive(false);
		this.sort1List.SetActive(false);
		this.sort1List_Tournament.SetActive(false);

		int tempIndex = int.Parse(obj.transform.parent.name);

		// The popup is loaded and parented once, then reused on later clicks.
		if(cardDetailPopUp == null) {
			GameObject TempCardDetail = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
			if(TempCardDetail != null) {
				cardDetailPopUp = Instantiate(TempCardDetail) as GameObject;
				cardDetailPopUp.transform.parent = cardDetailParentPanel.transform;
				cardDetailPopUp.transform.localPosition = new Vector3(0, 0, -200f);
				cardDetailPopUp.transform.localScale =Vector3.one;
				cardDetailPopUp.transform.localRotation = Quaternion.identity;
			}
		}


		cardDetailPopUp.SetActive(true);

		if(cardDetailClass == null) {
			cardDetailClass = cardDetailPopUp.GetComponent<WideUseCardDetailPopup>();
		}

		if(cardBaseInfo[tempIndex].isManager) {
			cardDetailClass.OpenManagerCardDetail(cardBaseInfo[tempIndex].cardIndex, false);	
		}
		else {
			cardDetailClass.OpenPlayerCardDetail(cardBaseInfo[tempIndex].cardIndex, 0, uniformCode, 0);
		}
	}

	//================================================================================= 버튼 눌렀을 경우 작업 ===========
	private void Sort3ListButton(GameObject clickObj) {
		int buttonIndex = int.Parse(clickObj.name);

		curSort3 = (E_Sort3)buttonIndex;
		curSort2 = 0;
		curSort1 = E_Sort1.ALL;
		curSort1_TournamentDifficulty = 0;

		RepositionCardBookList();

		RenewalSignSortBar();

		SetSort2ChildButton();
		sort3List.SetActive(false);

		ChangeSortLabel();
		SetFilteringList();
		SetCardObjectPairing();

	}
	
	/// <summary>
	/// Picks a value in the current category and clears the secondary filters. Because sort1 is
	/// ALL, only the merged list is needed.
	/// </summary>
	private void Sort2ListButton(GameObject clickiObj) {
		curSort2 = int.Parse(clickiObj.name);
		curSort1 = E_Sort1.ALL;
		curSort1_TournamentDifficulty = 0;
		
		RenewalSignSortBar();

		RepositionCardBookList();

		sort2List.SetActive(false);
		ChangeSortLabel();
		SetFilteringList();
		SetCardObjectPairing();
	}
	
	/// <summary>
	/// SetFilteringList resets showCardCount to the merged count. The position or tournament filter
	/// called after it then overwrites the count when it applies, so this call order must stay.
	/// </summary>
	private void Sort1ListButton(GameObject clickObj) {
		int buttonIndex = int.Parse(clickObj.name);

		curSort1 = (E_Sort1)buttonIndex;
		curSort1_TournamentDifficulty = 0;


		RepositionCardBookList();
		
		RenewalSignSortBar();

		sort1List.SetActive(false);

		ChangeSortLabel();
		SetFilteringList();
		SetFilteringPositionList();
		SetFilteringTournamentList();
		SetCardObjectPairing();
	}

	/// <summary>
	/// Choosing a difficulty also sets sort1 to ALL, so the pairing reads the merged list, which
	/// SetFilteringList already filtered by difficulty.
	/// </summary>
	private void Sort1ListButton_Tournament(GameObject clickObj) {
		int buttonIndex = int.Parse(clickObj.name);

		curSort1_TournamentDifficulty = buttonIndex;
		curSort1 = E_Sort1.ALL;

		RepositionCardBookList();
		
		RenewalSignSortBar();

		sort1List_Tournament.SetActive(false);

		ChangeSortLabel();
		SetFilteringList();
		SetFilteringPositionList();
		SetCardObjectPairing();
	}

	//================================================================================= 정렬버튼 선택 유무 ===============
	private void RenewalSignSortBar() {
		for(int i=0; i<sort3ListSprite.Length; i++) {
			if((int)curSort3 == i) {
				sort3ListSprite[i].spriteName = "P_Book_SortBar_Select";
			}
			else {
				sort3ListSprite[i].spriteName = "P_Book_SortBar_Default";
			}
		}

		for(int i=0; i<sort2ListSprite.Length; i++) {
			if(i == curSort2) {
				sort2ListSprite[i].spriteName = "P_Book_SortBar_Select";
			}
			else {
				sort2ListSprite[i].spriteName = "P_Book_SortBar_Default";
			}
		}

		for(int i=0; i<sort1ListSprite.Length; i++) {
			if(i==((int)curSort1)) {
				sort1ListSprite[i].spriteName = "P_Book_SortBar_Select";
			}
			else {
				sort1ListSprite[i].spriteName = "P_Book_SortBar_Default";
			}
		}

		for(int i=0; i<sort1ListSprite_Tournament.Length; i++) {
			if(i==curSort1_TournamentDifficulty) {
				sort1ListSprite_Tournament[i].spriteName = "P_Book_SortBar_Select";
			}
			else {
				sort1ListSprite_Tournament[i].spriteName = "P_Book_SortBar_Default";
			}
		}
	}

	//================================================================================= 스크롤 좌표 초기화 ==============
	private void RepositionCardBookList() {
		dragPanelParent.localPosition = new Vector3(0, dragPanelStandardY, 0);
		dragUIPanel.clipRange = dragUIClipingRange;
		curPassCount = 0;
		RepositionCardObject();
	}

	/// <summary>
	/// Toggles the dropdown for the pressed bar button and closes the others. In the tournament
	/// category the first button opens the difficulty list instead of the position list.
	/// </summary>
	private void MenuBarSortButtonClick(GameObject clickObj) {
		if(clickObj.name == "SortButton1") {
			if(curSort3 == E_Sort3.TOURNAMENT)
					sort1List_Tournament.SetActive(!sort1List_Tournament.activeSelf);
			else
				sort1List.SetActive(!sort1List.activeSelf);
			sort2List.SetActive(false);
			sort3List.SetActive(false);
		}
		if(clickObj.name == "SortButton2") {
			sort1List_Tournament.SetActive(false);
			sort1List.SetActive(false);
			sort2List.SetActive(!sort2List.activeSelf);
			sort3List.SetActive(false);
		}
		if(clickObj.name == "SortButton3") {
			sort1List_Tournament.SetActive(false);
			sort1List.SetActive(false);
			sort2List.SetActive(false);
			sort3List.SetActive(!sort3List.activeSelf);
		}
	}

	//================================================================================= 정렬버튼 결과 ==============
	private void SetSort2ChildButton() {
		switch(curSort3) {
		case E_Sort3.TOURNAMENT:
			for(int i=0; i<maxTypeSortCount; i++) {
				

				if(i<tournamentActCode.Length) {
					sort2ListObject[i].SetActive(true);
					
					sort2ListLabel[i].text = tournamentActName[i];
					sort2ListLabel[i].transform.localScale = normalFontSize;
				}
				else {
					sort2ListObject[i].SetActive(false);
				}
			}
			break;
		case E_Sort3.NATION:
			for(int i=0; i<maxTypeSortCount; i++) {
				
				
				if(i<nationCode.Length) {
					sort2ListObject[i].SetActive(true);
					
					sort2ListLabel[i].text = nationName[i];
					sort2ListLabel[i].transform.localScale = normalFontSize;
				}
				else {
					sort2ListObject[i].SetActive(false);
				}
			}
			break;
		case E_Sort3.CLUB:
			for(int i=0; i<maxTypeSortCount; i++) {
				
				if(i<clubCode.Length) {
					sort2ListObject[i].SetActive(true);
					
					sort2ListLabel[i].text = clubName[i];
					sort2ListLabel[i].transform.localScale = normalFontSize;
				}
				else {
					sort2ListObject[i].SetActive(false);
				}
			}
			break;
		case E_Sort3.GRADE:
			for(int i=0; i<maxTypeSortCount; i++) {
				if(i<gradeCode.Length) {
					sort2ListObject[i].SetActive(true);
					
					sort2ListLabel[i].text = gradeName[i];
					sort2ListLabel[i].transform.localScale = normalFontSize;
				}
				else {
					sort2ListObject[i].SetActive(false);
				}
			}
			break;
		}
	}

	//================================================================================= 정렬버튼 이름 정리 ==============
	private void ChangeSortLabel() {
		sort3Label.text = sort3KindString[(int)curSort3];

		switch(curSort3) {
		case E_Sort3.TOURNAMENT:
			sort2Label.text = tournamentActName[curSort2];
			sort1Label_Tournament.text = sort1KindString_Tournament[curSort1_TournamentDifficulty];
			break;

		case E_Sort3.NATION:
			sort2Label.text = nationName[curSort2];
			sort1Label.text = sort1KindString[(int)curSort1];
			break;
		case E_Sort3.CLUB:
			sort2Label.text = clubName[curSort2];
			sort1Label.text = sort1KindString[(int)curSort1];
			break;
		case E_Sort3.GRADE:
			sort2Label.text = gradeName[curSort2];
			sort1Label.text = sort1KindString[(int)curSort1];
			break;
		}
		sort2Label.transform.localScale = normalFontSize;
	}


	//================================================================================= 정렬버튼 만들어지는 작업 ========
	private void CreateSort2ChildButton() {
		float standardX = -212f;
		float standardY = 250f;
		float xGap = 212f;
		float yGap = 70f;

		int yCount = 0;
		int xCount = 0;


		sort2ListLabel = new UILabel[maxTypeSortCount];
		sort2ListObject = new GameObject[maxTypeSortCount];
		sort2ListSprite = new UISprite[maxTypeSortCount];

		GameObject temp = null;
		// The list is active during creation and hidden again at the end.
		sort2List.SetActive(true);
		for(int i=0; i<maxTypeSortCount; i++) {
			if(yCount == 9) {
				xCount++;
				yCount = 0;
			}
			
			temp = Instantiate(baseSortListButton) as GameObject;
			temp.transform.parent = sort2List.transform;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = new Vector3(standardX - (xCount * xGap), standardY - (yCount * yGap), 0f);
			temp.SetActive(true);
			// The name is the index that Sort2ListButton parses.
			temp.name = i.ToString();
			
			sort2ListObject[i] = temp;
			sort2ListLabel[i] = temp.GetComponentInChildren<UILabel>();
			sort2ListSprite[i] = temp.GetComponentInChildren<UISprite>();
			yCount++;
		}	 
		
		sort2List.SetActive(false);
	}

	//================================================================================= 카드 소유 여부 =================
		private bool CheckOwnership(int cardCode) {
		return GameManager.Instance.OwnershipCardCodeMap.ContainsKey(cardCode);
	}

	/// <summary>
	/// Copies each card-book map into parallel code and name arrays in enumeration order. Array
	/// position becomes the curSort2 value for that category.
	/// </summary>
	private void SortTypeInitialize() {
		maxNationCount = GameManager.Instance.cardbookNationMap.Count;
		nationCode = new int[maxNationCount];
		nationName = new string[maxNationCount];
		int setCount = 0;
		foreach(KeyValuePair<int, string> pair in GameManager.Instance.cardbookNationMap) {
			nationCode[setCount] = pair.Key;
			nationName[setCount] = pair.Value;
			setCount++;
		}
		maxClubCount = GameManager.Instance.cardbookClubMap.Count;
		clubCode = new int[maxClubCount];
		clubName = new string[maxClubCount];
		setCount = 0;
		foreach(KeyValuePair<int, string> pair in GameManager.Instance.cardbookClubMap) {
			clubCode[setCount] = pair.Key;
			clubName[setCount] = pair.Value;
			setCount++;
		}

		gradeCode = new int[7];
		gradeCode[0] = 0;
		gradeCode[1] = 1;
		gradeCode[2] = 2;
		gradeCode[3] = 3;
		gradeCode[4] = 4;
		gradeCode[5] = 5;
		gradeCode[6] = 6;

		gradeName = new string[gradeCode.Length];
		setCount = 0;
		for(; setCount<gradeCode.Length; setCount++) {
			// Grade names show the code plus one, so grade code 0 is labelled with 1.
			gradeName[setCount] = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1279), setCount+1);
		}

		maxTournamentActCount = GameManager.Instance.cardbookTournamentActMap.Count;
		tournamentActCode = new int[maxTournamentActCount];
		tournamentActName = new string[maxTournamentActCount];
		setCount = 0;
		foreach(KeyValuePair<int, string> pair in GameManager.Instance.cardbookTournamentActMap) {
			tournamentActCode[setCount] = pair.Key;
			tournamentActName[setCount] = pair.Value;
			setCount++;
		}

		// The button pool is sized to the largest of the nation, club and tournament-act counts.
		maxTypeSortCount = (maxNationCount > maxClubCount) ? maxNationCount : maxClubCount;
		maxTypeSortCount = (maxTournamentActCount > maxTypeSortCount) ? maxTournamentActCount : maxTypeSortCount;
	}

	/// <summary>
	/// Lightweight card record. The full constructor feeds the filtered lists. The short one
	/// records visible slots, leaving grade and cost at -1.
	/// </summary>
	public class MergerCardInfo {
		public bool isManager = false;
		public int cardIndex = -1;
		public string position = "";
		public bool ownership = false;
		public int grade = -1;
		public int cost = -1;

		public MergerCardInfo(bool isManager, int cardIndex, string position, bool ownership, int grade, int cost=0) {
			this.isManager = isManager;
			this.cardIndex = cardIndex;
			this.position = position;
			this.ownership = ownership;
			this.grade = grade;
			this.cost = cost;
		}

		public MergerCardInfo(bool isManager, int cardIndex, bool ownership) {
			this.isManager = isManager;
			this.cardIndex = cardIndex;
			this.position = string.Empty;
			this.ownership = ownership;
		}
	}

	/// <summary>
	/// Orders by descending cost. Cost 10 against 7 returns -1, so 10 comes first.
	/// </summary>
	public class CardBookCostSort:IComparer<MergerCardInfo> {
		public int Compare(MergerCardInfo card1, MergerCardInfo card2) {
			if(card1.cost > card2.cost)
				return -1;
			else if(card1.cost < card2.cost)
				return 1;

			return 0;
		}
	}

	/// <summary>
	/// Orders by descending grade, the same way as the cost comparer.
	/// </summary>
	public class CardBookGradeSort:IComparer<MergerCardInfo> {
		public int Compare(MergerCardInfo card1, MergerCardInfo card2) {
			if(card1.grade > card2.grade)
				return -1;
			else if(card1.grade < card2.grade)
				return 1;

			return 0;
		}
	}

	/// <summary>
	/// Values must stay in the order of sort1KindString and the sort1 button sprites, and the
	/// button names parse to these values. Position names must equal the card position strings.
	/// </summary>
	public enum E_Sort1 {
		ALL,
		CF,
		WF,
		CM,
		WM,
		CB,
		WB,
		GK,
		MG,
		TOURNAMENT
	}

	/// <summary>
	/// Values double as indexes into the category labels and buttons, so their order must match
	/// those lists.
	/// </summary>
	public enum E_Sort3 {
		NATION,
		CLUB,
		GRADE,
		TOURNAMENT
	}
}
