using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 메인로비 미션관련 클래스.
/// </summary>
public class MissionPanel : MonoBehaviour
{
	// 탭 선택 변수. 0(Day탭), 1(Base탭), 2(Challenge탭)
	private int showTab;

	// 스크롤 초기 세팅이 잡혀있는지 체크(스크롤 개체 밑에 있는 모든 하위 개체들의 z포지션이 -30으로 들어가 있어서 이떄 초기 세팅값 잡았다면 다시 00으로 셋해줘야 함).
	private bool bInitSetBasePos = false;

	/// <summary>
	/// 메인로비 객체.
	/// </summary>
	public MainLobby mainLobby;

	/// <summary>
	/// 컨텐츠 오브젝트.
	/// </summary>
	public GameObject mainPanelObj;

	/// <summary>
	/// 일일 탭 버튼 스프라이트.
	/// </summary>
	public UISprite dayTabButtonSprtite;

	/// <summary>
	/// 일일 탭 버튼 눌렸을 때 보이는 커버 스프라이트.
	/// </summary>
	public UISprite dayTabButtonWhistleCover;

	/// <summary>
	/// 기본 탭 버튼 스프라이트.
	/// </summary>
	public UISprite baseTabButtonSprite;

	/// <summary>
	/// 기본 탭 버튼 눌렸을 때 보이는 커버 스프라이트.
	/// </summary>
	public UISprite baseTabButtonWhistleCover;

	/// <summary>
	/// 챌린지 탭 버튼 스프라이트
	/// </summary>
	public UISprite challengeTabButtonSprite;

	/// <summary>
	/// 일일 탭 버튼.
	/// </summary>
	public UIButton dayTabButton;

	/// <summary>
	/// 기본 탭 버튼.
	/// </summary>
	public UIButton baseTabButton;

	/// <summary>
	/// 챌린지 탭 버튼.
	/// </summary>
	public UIButton challengeTabButton;

	/// <summary>
	/// 일일 미션 해당 오브젝트.
	/// </summary>
	public GameObject dayTabParentObj;

	/// <summary>
	/// 기본 미션 해당 오브젝트.
	/// </summary>
	public GameObject baseTabParentObj;

	/// <summary>
	/// 챌린지 미션 해당 오브젝트.
	/// </summary>
	public GameObject challengeTabParentObj;

	/// <summary>
	/// 일일퀘스트 일괄 보상받기 버튼.
	/// </summary>
	public UIButton dayAllButton;

	/// <summary>
	/// 기본퀘스트 일괄 보상받기 버튼.
	/// </summary>
	public UIButton baseAllButton;

	/// <summary>
	/// 챌린지퀘스트 일괄 보상받기 버튼.
	/// </summary>
	public UIButton challengeAllButton;

	/// <summary>
	/// 닫기 버튼.
	/// </summary>
	public UIButton closeButton;

	/// <summary>
	/// 리워드 팝업이 나올때 UI뒤에 텀을 두기 위해 생성된 콜라이더 커버 오브젝트.
	/// </summary>
	public GameObject boxColliderCoverObj;

	// 완료된 미션 개수
	private int completeMissionCount;

	/// <summary>
	/// 예외사항을 알려줄 팝업 객체.
	/// </summary>
	public GameObject popupPanelParentObj;

	/// <summary>
	/// 팝업 - "보상이 없습니다."
	/// </summary>
	public UILabel popupPanel_Label1;

	/// <summary>
	/// 팝업 - "반복 퀘스트가 갱신되었습니다."
	/// </summary>
	public UILabel popupPanel_Label2;

	/// <summary>
	/// 데일리 새 임무 Notice 오브젝트.
	/// </summary>
	public GameObject dayNoticeObj;

	/// <summary>
	/// 데일리 새 임무 Notice 개수 라벨 오브젝트.
	/// </summary>
	public UILabel dayNoticeLabel;

	// 스크롤할 임무 UI
	private int dayScrollIndex;

	/// <summary>
	/// 스크롤 임무 공통 패널.
	/// </summary>
	public UIPanel dayScrollPanel;

	/// <summary>
	/// 임무 스크롤 드래그용 파라미터 더미 오브젝트.
	/// </summary>
	public GameObject dayDummyObj;

	/// <summary>
	/// 스크롤 임무 드래그 패널.
	/// </summary>
	public UIDraggablePanel dayDraggablePanel;

	/// <summary>
	/// 스크롤 임무 드래그 콜라이더.
	/// </summary>
	public BoxCollider dayScrollBoxCollider;

	// 스크롤 플리킹을 위한 처음 위치값
	private float dayScrollBaseY;

	// 스크롤 애니메이션 간격 값
	private float dayOffsetY;

	/// <summary>
	/// 스크롤 될 미션리스트 담는 오브젝트들.
	/// </summary>
	public GameObject[] dayListObj;

	/// <summary>
	/// 미션 종류 스프라이트.
	/// </summary>
	public UISprite[] dayTypeSprite;

	/// <summary>
	/// 해당 임무가 모두 달성되었을 표시하는 이펙트 포인터.
	/// </summary>
	public GameObject[] dayClearObj;

	/// <summary>
	/// 임무 완료 표시 오브젝트.
	/// </summary>
	public GameObject[] dayCompleteObj;

	/// <summary>
	/// 임무가 클리어 되면 아이콘 이미지가 작아지면서 회색이 되는 스프라이트
	/// </summary>
	public UISprite[] dayDarkCoverSprite;

	/// <summary>
	/// 임무명.
	/// </summary>
	public UILabel[] dayNameLabel;

	/// <summary>
	/// 임무 상세.
	/// </summary>
	public UILabel[] dayContentLabel;

	/// <summary>
	/// 일일 미션 리워드 내용.
	/// </summary>
	public UILabel[] dayRewardLabel;

	/// <summary>
	/// 일일 미션 리워드 스프라이트.
	/// </summary>
	public UISprite[] dayRewardSprite;

	/// <summary>
	/// 리워드 등급 오브젝트.
	/// </summary>
	public GameObject[] dayGradeIcon;

	/// <summary>
	/// 보상 별 갯수 등급.
	/// </summary>
	public UILabel[] dayGradeIcon_label;

	/// <summary>
	/// 리워드 등급 별 아이콘(A, B, C).
	/// </summary>
	public UISprite[] dayGradeIcon_sprite;

	/// <summary>
	/// 임무 보상 수령조건.
	/// </summary>
	public UILabel[] dayConditionLabel;

	/// <summary>
	/// 총 달성 미션 개수를 알려줄 라벨.
	/// </summary>
	public UILabel dayMissionCountLabel;

	/// <summary>
	/// 기본 새 임무 Notice 오브젝트.
	/// </summary>
	public GameObject basicNoticeObj;

	/// <summary>
	/// 기본 새 임무 Notice 개수 라벨 오브젝트.
	/// </summary>
	public UILabel basicNoticeLabel;

	// 스크롤할 임무 UI
	private int basicScrollIndex;

	/// <summary>
	/// 스크롤 임무 공통 패널.
	/// </summary>
	public UIPanel basicScrollPanel;

	/// <summary>
	/// 임무 스크롤 드래그용 파라미터 더미 오브젝트.
	/// </summary>
	public GameObject basicDummyObj;

	/// <summary>
	/// 스크롤 임무 드래그 패널.
	/// </summary>
	public UIDraggablePanel basicDraggablePanel;

	/// <summary>
	/// 스크롤 임무 드래그 콜라이더.
	/// </summary>
	public BoxCollider basicScrollBoxCollider;

	// 스크롤 플리킹을 위한 처음 위치값
	private float basicScrollBaseY;

	// 스크롤 애니메이션 간격 값
	private float basicOffsetY;

	/// <summary>
	/// 스크롤 될 미션리스트 담는 오브젝트들.
	/// </summary>
	public GameObject[] basicListObj;	

	/// <summary>
	/// 미션 종류
	/// </summary>
	public UISprite[] basicTypeSprite;

	/// <summary>
	/// 해당 임무가 모두 달성되었을 표시하는 이펙트 포인터.
	/// </summary>
	public GameObject[] basicClearObj;

	/// <summary>
	/// 임무 완료 표시 오브젝트.
	/// </summary>
	public GameObject[] basicCompleteObj;

	/// <summary>
	/// 임무가 클리어 되면 아이콘 이미지가 작아지면서 회색이 되는 스프라이트
	/// </summary>
	public UISprite[] basicDarkCoverSprite;

	/// <summary>
	/// 임무명.
	/// </summary>
	public UILabel[] basicNameLabel;

	/// <summary>
	/// 임무 상세.
	/// </summary>
	public UILabel[] basicContentLabel;

	/// <summary>
	/// 기본 미션 리워드 내용.
	/// </summary>
	public UILabel[] basicRewardLabel;

	/// <summary>
	/// 리워드.
	/// </summary>
	public UISprite[] basicRewardSprite;

	/// <summary>
	/// 리워드 등급 오브젝트.
	/// </summary>
	public GameObject[] basicGradeIcon;

	/// <summary>
	/// 보상 별 갯수 등급.
	/// </summary>
	public UILabel[] basicGradeIcon_label;

	/// <summary>
	/// 리워드 등급 별 아이콘(A, B, C).
	/// </summary>
	public UISprite[] basicGradeIcon_sprite;

	/// <summary>
	/// 임무 보상 수령조건.
	/// </summary>
	public UILabel[] basicConditionLabel;

	/// <summary>
	/// 총 달성 미션 개수를 알려줄 라벨.
	/// </summary>
	public UILabel basicMissionCountLabel;

	/// <summary>
	/// 챌린지 새 임무 Notice 오브젝트.
	/// </summary>
	public GameObject challengeNoticeObj;

	/// <summary>
	/// 챌린지 새 임무 Notice 개수 라벨 오브젝트.
	/// </summary>
	public UILabel challengeNoticeLabel;

	// 스크롤할 임무 UI
	private int challengeScrollIndex;

	/// <summary>
	/// 스크롤 임무 공통 패널.
	/// </summary>
	public UIPanel challengeScrollPanel;

	/// <summary>
	/// 임무 스크롤 드래그용 파라미터 더미 오브젝트.
	/// </summary>
	public GameObject challengeDummyObj;

	/// <summary>
	/// 스크롤 임무 드래그 패널.
	/// </summary>
	public UIDraggablePanel challengeDraggablePanel;

	/// <summary>
	/// 스크롤 임무 드래그 콜라이더.
	/// </summary>
	public BoxCollider challengeScrollBoxCollider;

	// 스크롤 플리킹을 위한 처음 위치값
	private float challengeScrollBaseY;

	// 스크롤 애니메이션 간격 값
	private float challengeOffsetY;

	/// <summary>
	/// 스크롤 될 미션리스트 담는 오브젝트들.
	/// </summary>
	public GameObject[] challengeListObj;	

	/// <summary>
	/// 미션 종류
	/// </summary>
	public UISprite[] challengeTypeSprite;

	/// <summary>
	/// 해당 임무가 모두 달성되었을 표시하는 이펙트 포인터.
	/// </summary>
	public GameObject[] challengeClearObj;

	/// <summary>
	/// 임무 완료 표시 오브젝트.
	/// </summary>
	public GameObject[] challengeCompleteObj;

	/// <summary>
	/// 임무가 클리어 되면 아이콘 이미지가 작아지면서 회색이 되는 스프라이트
	/// </summary>
	public UISprite[] challengeDarkCoverSprite;

	/// <summary>
	/// 임무명.
	/// </summary>
	public UILabel[] challengeNameLabel;

	/// <summary>
	/// 임무 상세.
	/// </summary>
	public UILabel[] challengeContentLabel;

	/// <summary>
	/// 챌린지 미션 리워드 내용.
	/// </summary>
	public UILabel[] challengeRewardLabel;

	/// <summary>
	/// 리워드.
	/// </summary>
	public UISprite[] challengeRewardSprite;

	/// <summary>
	/// 리워드 등급 오브젝트.
	/// </summary>
	public GameObject[] challengeGradeIcon;

	/// <summary>
	/// 보상 별 갯수 등급.
	/// </summary>
	public UILabel[] challengeGradeIcon_label;

	/// <summary>
	/// 리워드 등급 별 아이콘(A, B, C).
	/// </summary>
	public UISprite[] challengeGradeIcon_sprite;

	/// <summary>
	/// 임무 보상 수령조건.
	/// </summary>
	public UILabel[] challengeConditionLabel;

	/// <summary>
	/// 총 달성 미션 개수를 알려줄 라벨.
	/// </summary>
	public UILabel challengeMissionCountLabel;

	// 수령미션 분류
	private List<MissionManager.MyMissionInfo> completeList = new List<MissionManager.MyMissionInfo>();

	/// <summary>
	/// 일일 퀘스트 리워드 팝업 전체 부모 객체
	/// </summary>
	public GameObject rewardParentObj;

	/// <summary>
	/// 보상 획득 안내 문구.
	/// </summary>
	public UILabel rewardLabel;

	/// <summary>
	/// 보상 UI 확인 버튼.
	/// </summary>
	public UIButton rewardOkButton;

	/// <summary>
	/// 보상 UI 왼쪽 버튼.
	/// </summary>
	public UIButton rewardLeftButton;

	/// <summary>
	/// 보상 UI 오른쪽 버튼.
	/// </summary>
	public UIButton rewardRightButton;

	/// <summary>
	/// 일일 미션 완료 보상 아이템 카드 3개.
	/// </summary>
	private ItemCardBase[] rewardItemCard;

	/// <summary>
	/// 카드 가로 간격.
	/// </summary>
	private float rewardCardOffsetX;

	/// <summary>
	/// 현재 보상 페이지 번호.
	/// </summary>
	private int rewardPageIndex;

	// 보상 팝업.
	private MissionRewardPopup resultPopup;

	private Vector3 baseDayObjPos = Vector3.zero;		// 리스트 기본 위치
	public List<MissionManager.MyMissionInfo> dayMissionShowList = new List<MissionManager.MyMissionInfo>();
	private Vector3 baseBasicObjPos = Vector3.zero;		// 리스트 기본 위치
	public List<MissionManager.MyMissionInfo> basicMissionActiveList = new List<MissionManager.MyMissionInfo>();
	private Vector3 baseChallengeObjPos = Vector3.zero;		// 리스트 기본 위치
	private Vector3 rewardCenterCardPos = Vector3.zero;		// 보상 화면 카드 중앙 위치
	// 획득 아이템 리스트.
	private List<KeyValuePair<int, int>> rewardItemList = new List<KeyValuePair<int, int>>();



	/// <summary>
	/// 초기화.
	/// </summary>
	private void Start()
	{
		// This registers itself as the game manager's panel; OpenMissionPanel registers it again,
		// and OnDestroy clears the reference only if it still points here.
		GameManager.Instance.missionPanel = this;
		rewardCenterCardPos = new Vector3(-4.0f, -82.0f, 0.0f);
		rewardCardOffsetX = 166.0f;

		// Three reward cards are pooled because one reward page shows at most three items.
		rewardItemCard = new ItemCardBase[3];
		GameObject ItemCardObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		for (int i = 0; i < 3; i++)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(ItemCardObj);
			obj.transform.parent = rewardParentObj.transform;
			obj.transform.localPosition = rewardCenterCardPos;
			obj.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
			obj.transform.localRotation = Quaternion.identity;
			rewardItemCard[i] = obj.GetComponent<ItemCardBase>();
		}

		// The pools are fixed at six rows per tab; each scroll method writes to indices 0 to 5 of
		// every row array, so each array needs at least six elements.
		for (int i = 0; i < 6; ++i)
		{
			dayDarkCoverSprite[i].alpha = 0.549019622f;
			basicDarkCoverSprite[i].alpha = 0.549019622f;
			challengeDarkCoverSprite[i].alpha = 0.549019622f;
		}

		// 일괄 보상받기 버튼 업데이트
		UpdateDayAllButton();
	}

	private void OnDestroy()
	{
		// The reference is left alone while the game manager is being destroyed, and is not
		// cleared if another panel has registered since.
		if (GameManager.destroyThis == false && GameManager.Instance.missionPanel == this)
			GameManager.Instance.missionPanel = null;
	}

	/// <summary>
	/// 스크롤 업데이트.
	/// </summary>
	private void Update()
	{
		if (dayTabParentObj.activeSelf)
		{
			UpdateDayScroll();
		}
		else if (baseTabParentObj.activeSelf)
		{
			UpdateBasicScroll();
		}
		else if (challengeTabParentObj.activeSelf)
		{
			UpdateChallengeScroll();
		}
	}



	/// <summary>
	/// 미션 패널을 연다
	/// </summary>
	public void OpenMissionPanel()
	{
		GameManager.Instance.missionPanel = this;

		// If the panel is already open this only re-registers and returns, so the coroutine never
		// runs twice at once.
		if (base.gameObject.activeSelf)
		{
			return;
		}

		boxColliderCoverObj.SetActive(true);						// 콜라이더 커버 오브젝트 켜서 여러입력을 막음.
		// The missions are sorted before the tabs are built, because the day list copies the
		// manager's list in its current order.
		MissionManager.Instance.SortMissionList();					// 요일 체크 및 퀘스트 분류
		// 일단 탭은 끄고
		dayTabParentObj.SetActive(false);
		baseTabParentObj.SetActive(false);
		challengeTabParentObj.SetActive(false);
		base.gameObject.SetActive(true);
		mainPanelObj.SetActive(false);
		StartCoroutine(WaitMission());
	}

	/// <summary>
	/// 미션 텀코루틴.
	/// </summary>
	/// <returns>The mission.</returns>
	private IEnumerator WaitMission()
	{
		// 모두 완료 미션이 있을 경우 완료시키고 통신이 끝난 후 통과
		MissionManager.MyMissionInfo getAllClearMission = MissionManager.Instance.GetAllClearDayMission();
		// A daily all-clear mission that is not yet done or sent is completed first, counting the
		// other day missions whose state is above 0. The tab build waits for that request to
		// finish.
		if(getAllClearMission != null && getAllClearMission.missionState == 0 && getAllClearMission.sendMissionState < 0)
		{
			int iCompleteCount = 0;
			for(int i = 0; i < MissionManager.Instance.dayMissionList.Count; ++i)
			{
				MissionManager.MyMissionInfo getMission = MissionManager.Instance.dayMissionList[i];
				if(getMission.missionIndex == getAllClearMission.missionIndex)
				{ 
					continue;
				}
				if(getMission.missionState > 0)
				{
					iCompleteCount += 1;
				}
			}
			MissionManager.Instance.AllCompleteDayMission(iCompleteCount);
			while(MissionManager.Instance.IsWaitServerResult())
			{
				yield return 0;
			}
		}

		while (MissionManager.Instance.IsWaitServerResult()) { yield return 0; }

		// Base positions are captured only on the first open, after the server wait. Later opens
		// reuse them, because the rows have since been moved by scrolling.
		if(bInitSetBasePos == false)
		{
			bInitSetBasePos = true;
			baseDayObjPos = dayListObj[0].transform.localPosition;														// 첫번째 리스트의 Position 값을 기본값으로 잡아놓음.	
			baseBasicObjPos = basicListObj[0].transform.localPosition;
			baseChallengeObjPos = challengeListObj[0].transform.localPosition;

			dayScrollBaseY = dayDraggablePanel.gameObject.transform.localPosition.y;									// 처음 스크롤의 기본 위치값 할당
			basicScrollBaseY = basicDraggablePanel.gameObject.transform.localPosition.y;
			challengeScrollBaseY = challengeDraggablePanel.gameObject.transform.localPosition.y;
		}

		// Resetting the indices to -1 makes the next scroll update rebuild every row instead of
		// returning early.
		dayScrollIndex = -1;
		basicScrollIndex = -1;
		challengeScrollIndex = -1;
		// 탭 초기화 시키고
		if (showTab == 0)
		{
			ClickDayTabButton();
		}
		else if (showTab == 1)
		{
			ClickBaseTabButton();
		}
		else if (showTab == 2)
		{
			ClickChallengeTabButton();
		}
		// 컨텐츠 보여주고
		mainPanelObj.SetActive(true);
		boxColliderCoverObj.SetActive(false);
		popupPanelParentObj.SetActive(false);											// 늦게 뜨는 팝업을 미리 꺼놓음.
		rewardParentObj.SetActive(false);
		if ((bool)resultPopup)															// 늦게 뜨는 결과창 미리 꺼놓음.
		{
			resultPopup.ClosePopup();
		}
		// The cover is turned off only after the stale popups are hidden, so input stays blocked
		// until the panel is in a clean state.
		boxColliderCoverObj.SetActive(false);
		UpdateMissionCount();
	}

	/// <summary>
	/// 닫기 버튼을 클릭하면 팝업을 닫는다.
	/// </summary>
	public void ClickCloseButton()
	{
		mainLobby.UpdateSubMenuBtnNewEffect();
		// The cached lists are cleared on close, so the next open rebuilds them from the manager.
		dayMissionShowList.Clear();

		basicMissionActiveList.Clear();

		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// 일일미션 탭을 선택하면 스크롤 초기세팅.
	/// </summary>
	private void ClickDayTabButton()
	{
		showTab = 0;
		// 첫 시작값 정해주기
		InitDayTab();

		// The show list is built only when empty, so reopening the tab keeps its order until a
		// claim or a day change clears it.
		if(dayMissionShowList.Count <= 0)
		{
			MakeDayShowList();
		}

		dayTabButtonSprtite.spriteName = "Popup_but_tap_001_01";						// 탭 스프라이트 
		dayTabButtonWhistleCover.gameObject.SetActive(false);
		baseTabButtonSprite.spriteName = "Popup_but_tap_001_02";
		baseTabButtonWhistleCover.gameObject.SetActive(true);
		challengeTabButtonSprite.spriteName = "Popup_but_tap_001_02";
		// 탭 열리고
		dayTabButton.isEnabled = false;
		baseTabButton.isEnabled = true;
		challengeTabButton.isEnabled = true;
		// 컨텐츠 나오고
		dayTabParentObj.SetActive(true);
		baseTabParentObj.SetActive(false);
		challengeTabParentObj.SetActive(false);

		// 일괄 보상받기 버튼 업데이트
		UpdateDayAllButton();
	}

	/// <summary>
	/// 기본미션 탭을 선택하면 스크롤 초기세팅.
	/// </summary>
	private void ClickBaseTabButton()
	{
		showTab = 1;
		// 첫 시작값 정해주기
		InitBaseTab();

		if(basicMissionActiveList.Count <= 0)
		{
			MakeBasicActiveList();
		}

		dayTabButtonSprtite.spriteName = "Popup_but_tap_001_02";						// 탭 스프라이트 
		dayTabButtonWhistleCover.gameObject.SetActive(true);
		baseTabButtonSprite.spriteName = "Popup_but_tap_001_01";
		baseTabButtonWhistleCover.gameObject.SetActive(false);
		challengeTabButtonSprite.spriteName = "Popup_but_tap_001_02";
		// 탭 열리고
		dayTabButton.isEnabled = true;
		baseTabButton.isEnabled = false;
		challengeTabButton.isEnabled = true;
		// 컨텐츠 나오고
		dayTabParentObj.SetActive(false);
		baseTabParentObj.SetActive(true);
		challengeTabParentObj.SetActive(false);

		UpdateBaseAllButton();
	}

	/// <summary>
	/// 챌린지미션 탭을 선택하면 스크롤 초기세팅.
	/// </summary>
	private void ClickChallengeTabButton()
	{
		showTab = 2;
		// 첫 시작값 정해주기
		InitChallengeTab();

		dayTabButtonSprtite.spriteName = "Popup_but_tap_001_02";						// 탭 스프라이트 
		dayTabButtonWhistleCover.gameObject.SetActive(true);
		baseTabButtonSprite.spriteName = "Popup_but_tap_001_02";
		baseTabButtonWhistleCover.gameObject.SetActive(true);
		challengeTabButtonSprite.spriteName = "Popup_but_tap_001_01";
		// 탭 열리고
		dayTabButton.isEnabled = true;
		baseTabButton.isEnabled = true;
		challengeTabButton.isEnabled = false;
		// 컨텐츠 나오고
		dayTabParentObj.SetActive(false);
		baseTabParentObj.SetActive(false);
		challengeTabParentObj.SetActive(true);

		UpdateChallengeAllButton();
	}

	/// <summary>
	/// 일일 미션 보여줄 리스트 생성.
	/// </summary>
	private void MakeDayShowList()
	{
		dayMissionShowList.Clear();
		
		for (int i = 0; i < MissionManager.Instance.dayMissionList.Count; i++)
		{
			MissionManager.MyMissionInfo getInfo = MissionManager.Instance.dayMissionList[i];
			dayMissionShowList.Add(getInfo);
		}

		// 스크롤 초기화 세팅
		InitDayTab();
	}

	/// <summary>
	/// 기본 미션 보여줄 리스트 생성.
	/// </summary>
	private void MakeBasicActiveList()
	{
		basicMissionActiveList.Clear();

		MissionManager.MyMissionInfo getMissionInfo;
		int iMissionCounter;
		bool isResetMissionFlag;
		
		for (int i = 0; i < MissionManager.Instance.basicMissionList.Count; i++)
		{
			getMissionInfo = MissionManager.Instance.basicMissionList[i];
			if(getMissionInfo.missionState != 0 && getMissionInfo.bRewardState == true)		// 완료상태이고 리워드까지 받은 기본임무는 숨기자
				continue;
			// 미션 리셋 필요한 미션 필터링.
			iMissionCounter = 0;
			isResetMissionFlag = false;
			// Missions with either of these two conditions never appear in the basic tab, whatever
			// their state.
			if (getMissionInfo.conditionInfoMap.TryGetValue((int)GameManager.MissionTable.MISSION_CONDITION.EXTRACTION_REAL_MONEY, out iMissionCounter))
				isResetMissionFlag = true;
			if (getMissionInfo.conditionInfoMap.TryGetValue((int)GameManager.MissionTable.MISSION_CONDITION.LOGGIN_REAL_MONEY, out iMissionCounter))
				isResetMissionFlag = true;
			if (isResetMissionFlag == true)
				continue;

			basicMissionActiveList.Add(getMissionInfo);					// 기본임무 리스트.
		}
		
		// 기본 미션 Tap에 보여질 List 정리
		InitBaseTab();
	}





	/// <summary>
	/// 스크롤 변수 초기화.
	/// </summary>
	private void InitDayTab()
	{			
		dayOffsetY = 105.0f;
		dayScrollIndex = -1;

		// 더미 크기는 472 아래로 내려가지 못하게 함
		float dummyHeight = Mathf.Max(472.0f, dayMissionShowList.Count * dayOffsetY);			// 눈대중 Guid

		// 스크롤 드래그 파라미터를 위한 더미 오브젝트 정의
		dayDummyObj.transform.localScale = new Vector3(1.0f, dummyHeight, 1.0f);

		// 스크롤 Collider 높이 정정
		dayScrollBoxCollider.size = new Vector3(dayScrollBoxCollider.size.x, dayDummyObj.transform.localScale.y * 2.0f, dayScrollBoxCollider.size.z);

		UpdateDayScroll();
	}

	/// <summary>
	/// 스크롤 변수 초기화.(기본)
	/// </summary>
	private void InitBaseTab()
	{			
		basicOffsetY = 105.0f;
		basicScrollIndex = -1;
		// 더미 크기는 472 아래로 내려가지 못하게 함
		float dummyHeight = Mathf.Max(472.0f, basicMissionActiveList.Count * basicOffsetY);			// 눈대중 Guid

		// 스크롤 드래그 파라미터를 위한 더미 오브젝트 정의
		basicDummyObj.transform.localScale = new Vector3(1.0f, dummyHeight, 1.0f);
		
		// 스크롤 Collider 높이 정정
		basicScrollBoxCollider.size = new Vector3(basicScrollBoxCollider.size.x, basicDummyObj.transform.localScale.y * 2.0f, basicScrollBoxCollider.size.z);

		UpdateBasicScroll();
	}

	/// <summary>
	/// 스크롤 변수 초기화.(챌린지)
	/// </summary>
	private void InitChallengeTab()
	{			
		challengeOffsetY = 105.0f;
		challengeScrollIndex = -1;
		// 더미 크기는 472 아래로 내려가지 못하게 함
		float dummyHeight = Mathf.Max(472.0f, MissionManager.Instance.challengeMissionList.Count * challengeOffsetY);			// 눈대중 Guid

		// 스크롤 드래그 파라미터를 위한 더미 오브젝트 정의
		challengeDummyObj.transform.localScale = new Vector3(1.0f, dummyHeight, 1.0f);
		
		// 스크롤 Collider 높이 정정
		challengeScrollBoxCollider.size = new Vector3(challengeScrollBoxCollider.size.x, challengeDummyObj.transform.localScale.y * 2.0f, challengeScrollBoxCollider.size.z);

		UpdateChallengeScroll();
	}





	/// <summary>
	/// 스크롤 갱신.
	/// </summary>
	private void UpdateDayScroll()
	{
		// 스크롤 갯수 인덱스 곱하기 보정 값.
		float offsetY = dayDraggablePanel.transform.localPosition.y - dayScrollBaseY;
		// Integer division truncates toward zero, so with a row height of 105 an offset of 230
		// gives index 2 and an offset of -50 gives 0; only offsets at or beyond -105 yield a
		// negative index and return early without touching the rows.
		int scrollIndex = (int)(offsetY / dayOffsetY);
		if (scrollIndex < 0)
		{
			// 스크롤은 마이너스 값이 아니다!
			return;
		}

		// 스크롤 배열은 6개가 고정. 작정히 커버하지 못할 만큼 늘려서 스크롤 드래그가 작동하지 않게 함.
		scrollIndex = Mathf.Abs(scrollIndex);

		// 6칸을 벗어나면 끝까지 도달했다고 의사결정. 보고싶은 임무 리스트 크기 보다 크면 끝까지 도달!
		if (scrollIndex + 6 > dayMissionShowList.Count)
		{
			// Clamps the window so the six pooled rows end on the last mission: with 10 missions
			// and index 7, the window starts at 4 and shows entries 4 to 9. With fewer than six
			// missions it stays at 0.
			scrollIndex = Mathf.Max(0, dayMissionShowList.Count - 6);
		}

		// 인덱스가 갱신 될때 갱신.
		if (scrollIndex == dayScrollIndex)
		{
			return;
		}

		dayScrollIndex = scrollIndex;
		
		// 스크롤 오프셋 반영해서 스크롤 리스트 갱신!

		for (int i = 0; i < 6; i++)
		{
			// 해당 오브젝트에 대해 실행할지 여부.
			if (i + scrollIndex < dayMissionShowList.Count)
			{
				int dataIndex = i + scrollIndex;
				// Position follows the data index, not the pool slot, so row i is placed at baseY
				// - dataIndex * 105 and the pooled rows slide with the content as the draggable
				// panel moves.
				int posIndex = dataIndex;

				MissionManager.MyMissionInfo getInfo = dayMissionShowList[dataIndex];

				// 리워드 등급.
				dayRewardSprite[i].spriteName = getInfo.missionTable.rewardSpriteName;
				// Grades 0 to 9 are shown as 1 to 10 stars on an A sprite for 0 to 4, B for 5 and
				// 6, and C for 7 to 9; any other grade hides the grade icon.
				if(getInfo.missionTable.rewardGrade >= 0 && getInfo.missionTable.rewardGrade < 10)
				{
					dayGradeIcon[i].gameObject.SetActive(true);
					dayGradeIcon_label[i].text = (getInfo.missionTable.rewardGrade + 1).ToString();
					switch(getInfo.missionTable.rewardGrade)
					{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
						dayGradeIcon_sprite[i].spriteName = "Card_icon_star_A";
						break;
					case 5:
					case 6:
						dayGradeIcon_sprite[i].spriteName = "Card_icon_star_B";
						break;
					case 7:
					case 8:
					case 9:
						dayGradeIcon_sprite[i].spriteName = "Card_icon_star_C";
						break;
					}
				}
				else
				{
					dayGradeIcon[i].gameObject.SetActive(false);
				}
				
				string rewardText = getInfo.missionTable.rewardText1[0];
				if (getInfo.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS)
				{
					dayCompleteObj[i].SetActive(true);					// 완료 띠
					dayConditionLabel[i].gameObject.SetActive(false);			// 수령조건
				}
				else
				{
					dayCompleteObj[i].SetActive(false);					// 완료 띠
					dayConditionLabel[i].gameObject.SetActive(true);			// 수령조건
					
					// 지금 임무 조건 하나 뿐인 경우 와 여러개인 경우
					if (getInfo.conditionInfoMap.Count == 1)
					{					
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									dayConditionLabel[i].text = string.Format("({0}/{1})",
																		  Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		  getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
					else
					{
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									// The first two table conditions carry a name text. This tab's
									// label still prints only the counts, while the basic and
									// challenge tabs put that name in front of them.
									string specialName = string.Empty;
									if (j < 2)		// 구매/사용 임무는 유닛 파츠 아이템 어떤것이냐에 따라 text가 달라짐.
									{
										specialName = getInfo.missionTable.conditionText[j];
									}

									dayConditionLabel[i].text = string.Format("({0}/{1})",
																		   Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		   getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
				}

				// 받았는지 안 받았는지 여부에 따른 구분.
				if (getInfo.bRewardState == true)
				{
					dayClearObj[i].SetActive(true);						// 이펙트 껏다 키기
					dayDarkCoverSprite[i].gameObject.SetActive(true);					// 회색커버 켜기

					dayRewardLabel[i].gameObject.SetActive(false);					// 리워드 내용
					dayCompleteObj[i].SetActive(false);					// 완료 띠
					dayConditionLabel[i].gameObject.SetActive(false);					// 수령조건
				}
				else
				{
					dayClearObj[i].SetActive(false);						// 이펙트 껏다 키기
					dayDarkCoverSprite[i].gameObject.SetActive(false);					// 회색커버 끄기
				}
				// This runs after the claimed branch, so the reward label is always visible and
				// the earlier hide in that branch never lasts.
				dayRewardLabel[i].gameObject.SetActive(true);										// 리워드 내용

				dayRewardLabel[i].text = rewardText;
				dayNameLabel[i].text = getInfo.missionTable.name;
				dayContentLabel[i].text = getInfo.missionTable.explain;

				// 임무 리스트 보이기.
				dayListObj[i].SetActive(true);

				// 리스트 위치 조정.
				dayListObj[i].transform.localPosition = new Vector3(baseDayObjPos.x,
														   baseDayObjPos.y - (posIndex * dayOffsetY),
														   baseDayObjPos.z);
			}
			else
			{
				// Unused pool slots are parked at the base position and hidden, so a later shorter
				// list leaves no row at an old offset.
				dayListObj[i].SetActive(false);

				// 리스트 위치 초기화.
				dayListObj[i].transform.localPosition = baseDayObjPos;
			}
		}

		// The clipping panel is refreshed after moving the rows so NGUI redraws them inside the
		// scroll area.
		dayScrollPanel.Refresh();

	}
	// 기본 임무 스크롤 갱신.
	private void UpdateBasicScroll()
	{
		float offsetY = basicDraggablePanel.gameObject.transform.localPosition.y - basicScrollBaseY;
		// The basic tab uses the same windowing as the day tab, with basicMissionActiveList as the
		// data.
		int scrollIndex = (int)(offsetY / basicOffsetY);
		if (scrollIndex < 0)
		{
			// 스크롤은 마이너스 값이 아니다!
			return;
		}

		// 스크롤 배열은 6개가 고정. 작정히 커버하지 못할 만큼 늘려서 스크롤 드래그가 작동하지 않게 함.
		scrollIndex = Mathf.Abs(scrollIndex);

		// 6칸을 벗어나면 끝까지 도달했다고 의사결정. 보고싶은 임무 리스트 크기 보다 크면 끝까지 도달!
		if (scrollIndex + 6 > basicMissionActiveList.Count)
		{
			scrollIndex = Mathf.Max(0, basicMissionActiveList.Count - 6);
		}

		// 인덱스가 갱신 될때 갱신.
		if (scrollIndex == basicScrollIndex)
		{
			return;
		}

		basicScrollIndex = scrollIndex;

		// 스크롤 오프셋 반영해서 스크롤 리스트 갱신!

		for (int i = 0; i < 6; i++)
		{
			// 해당 오브젝트에 대해 실행할지 여부.
			if (i + scrollIndex < basicMissionActiveList.Count)
			{
				int dataIndex = i + scrollIndex;
				int posIndex = dataIndex;

				MissionManager.MyMissionInfo getInfo = basicMissionActiveList[dataIndex];

				// 리워드 등급.
				basicRewardSprite[i].spriteName = getInfo.missionTable.rewardSpriteName;
				if(getInfo.missionTable.rewardGrade >= 0 && getInfo.missionTable.rewardGrade < 10)
				{
					basicGradeIcon[i].gameObject.SetActive(true);
					basicGradeIcon_label[i].text = (getInfo.missionTable.rewardGrade + 1).ToString();
					switch(getInfo.missionTable.rewardGrade)
					{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
						basicGradeIcon_sprite[i].spriteName = "Card_icon_star_A";
						break;
					case 5:
					case 6:
						basicGradeIcon_sprite[i].spriteName = "Card_icon_star_B";
						break;
					case 7:
					case 8:
					case 9:
						basicGradeIcon_sprite[i].spriteName = "Card_icon_star_C";
						break;
					}
				}
				else
				{
					basicGradeIcon[i].gameObject.SetActive(false);
				}
				
				string rewardText = getInfo.missionTable.rewardText1[0];
				if (getInfo.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS)
				{
					basicCompleteObj[i].SetActive(true);				// 완료 띠
					basicConditionLabel[i].gameObject.SetActive(false);					// 수령조건.
				}
				else
				{
					basicCompleteObj[i].SetActive(false);				// 완료 띠
					basicConditionLabel[i].gameObject.SetActive(true);					// 수령조건.
					
					// 지금 임무 조건 하나 뿐인 경우 와 여러개인 경우
					if (getInfo.conditionInfoMap.Count == 1)
					{					
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									basicConditionLabel[i].text = string.Format("({0}/{1})",
																		  Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		  getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
					else
					{
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									string specialName = string.Empty;
									if (j < 2)		// 구매/사용 임무는 유닛 파츠 아이템 어떤것이냐에 따라 text가 달라짐.
									{
										specialName = getInfo.missionTable.conditionText[j];
									}

									basicConditionLabel[i].text = string.Format("{0} ({1}/{2})", 
																		   specialName, 
																		   Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		   getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
				}

				// 받았는지 안 받았는지 여부에 따른 구분.
				if (getInfo.bRewardState == true)
				{
					basicClearObj[i].SetActive(true);						// 이펙트 껏다 키기
					basicDarkCoverSprite[i].gameObject.SetActive(true);							// 회색커버 켜기

					basicRewardLabel[i].gameObject.SetActive(false);					// 리워드 내용
					basicCompleteObj[i].SetActive(false);				// 완료 띠
					basicConditionLabel[i].gameObject.SetActive(false);					// 수령조건.
				}
				else
				{
					basicClearObj[i].SetActive(false);						// 이펙트 껏다 키기
					basicDarkCoverSprite[i].gameObject.SetActive(false);							// 회색커버 끄기
				}
				basicRewardLabel[i].gameObject.SetActive(true);										// 리워드 내용

				basicRewardLabel[i].text = rewardText;
				basicNameLabel[i].text = getInfo.missionTable.name;
				basicContentLabel[i].text = getInfo.missionTable.explain;

				// 임무 리스트 보이기.
				basicListObj[i].SetActive(true);

				// 리스트 위치 조정.
				basicListObj[i].transform.localPosition = new Vector3(baseBasicObjPos.x,
														   baseBasicObjPos.y - (posIndex * basicOffsetY),
														   baseBasicObjPos.z);
			}
			else
			{
				basicListObj[i].SetActive(false);
				basicListObj[i].transform.localPosition = baseBasicObjPos;
			}
		}

		basicScrollPanel.Refresh();
	}
	/// <summary>
	/// 챌린지 임무 스크롤 갱신.
	/// </summary>
	private void UpdateChallengeScroll()
	{
		float offsetY = challengeDraggablePanel.gameObject.transform.localPosition.y - challengeScrollBaseY;
		// The challenge tab reads MissionManager.challengeMissionList directly and keeps no local
		// copy, so its window follows any change the manager makes to that list.
		int scrollIndex = (int)(offsetY / challengeOffsetY);
		if (scrollIndex < 0)
		{
			// 스크롤은 마이너스 값이 아니다!
			return;
		}

		// 스크롤 배열은 6개가 고정. 작정히 커버하지 못할 만큼 늘려서 스크롤 드래그가 작동하지 않게 함.
		scrollIndex = Mathf.Abs(scrollIndex);

		// 6칸을 벗어나면 끝까지 도달했다고 의사결정. 보고싶은 임무 리스트 크기 보다 크면 끝까지 도달!
		if (scrollIndex + 6 > MissionManager.Instance.challengeMissionList.Count)
		{
			scrollIndex = Mathf.Max(0, MissionManager.Instance.challengeMissionList.Count - 6);
		}

		// 인덱스가 갱신 될때 갱신.
		if (scrollIndex == challengeScrollIndex)
		{
			return;
		}

		challengeScrollIndex = scrollIndex;

		// 스크롤 오프셋 반영해서 스크롤 리스트 갱신!

		for (int i = 0; i < 6; i++)
		{
			// 해당 오브젝트에 대해 실행할지 여부.
			if (i + scrollIndex < MissionManager.Instance.challengeMissionList.Count)
			{
				int dataIndex = i + scrollIndex;
				int posIndex = dataIndex;

				MissionManager.MyMissionInfo getInfo = MissionManager.Instance.challengeMissionList[dataIndex];

				// 리워드 등급.
				challengeRewardSprite[i].spriteName = getInfo.missionTable.rewardSpriteName;
				if(getInfo.missionTable.rewardGrade >= 0 && getInfo.missionTable.rewardGrade < 10)
				{
					challengeGradeIcon[i].gameObject.SetActive(true);
					challengeGradeIcon_label[i].text = (getInfo.missionTable.rewardGrade + 1).ToString();
					switch(getInfo.missionTable.rewardGrade)
					{
					case 0:
					case 1:
					case 2:
					case 3:
					case 4:
						challengeGradeIcon_sprite[i].spriteName = "Card_icon_star_A";
						break;
					case 5:
					case 6:
						challengeGradeIcon_sprite[i].spriteName = "Card_icon_star_B";
						break;
					case 7:
					case 8:
					case 9:
						challengeGradeIcon_sprite[i].spriteName = "Card_icon_star_C";
						break;
					}
				}
				else
				{
					challengeGradeIcon[i].gameObject.SetActive(false);
				}

				// The difficulty icon is only set for the three known types; any other value
				// leaves the sprite from whatever mission last used this slot.
				if(getInfo.missionTable.diffType == (int)GameManager.MissionTable.DIFF_TYPE.HARD)		// 하드
				{
					challengeTypeSprite[i].spriteName = "Popup_Mission_icon_sub_002";
				}
				else if(getInfo.missionTable.diffType == (int)GameManager.MissionTable.DIFF_TYPE.MIDDLE)	// 미들
				{
					challengeTypeSprite[i].spriteName = "Popup_Mission_icon_sub_003";
				}
				else if(getInfo.missionTable.diffType == (int)GameManager.MissionTable.DIFF_TYPE.EASY)	// 이지
				{
					challengeTypeSprite[i].spriteName = "Popup_Mission_icon_sub_004";
				}

				string rewardText = getInfo.missionTable.rewardText1[0];
				if (getInfo.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS)
				{
					challengeCompleteObj[i].SetActive(true);				// 완료 띠
					challengeConditionLabel[i].gameObject.SetActive(false);					// 수령조건.
				}
				else
				{
					challengeCompleteObj[i].SetActive(false);				// 완료 띠
					challengeConditionLabel[i].gameObject.SetActive(true);					// 수령조건.
					
					// 지금 임무 조건 하나 뿐인 경우 와 여러개인 경우
					if (getInfo.conditionInfoMap.Count == 1)
					{					
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									challengeConditionLabel[i].text = string.Format("({0}/{1})",
																		  Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		  getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
					else
					{
						foreach (KeyValuePair<int, int> keyValue in getInfo.conditionInfoMap)
						{
							// 해당 임무 타입의 테이블 인덱스번호와 같은 번호에 적혀있는 Max값(필요개수) => missionConditionCount[]
							for (int j = 0; j < getInfo.missionTable.missionCondition.Length; ++j)
							{
								// 임무 조건식
								if (getInfo.missionTable.missionCondition[j] == keyValue.Key)
								{
									string specialName = string.Empty;
									if (j < 2)		// 구매/사용 임무는 유닛 파츠 아이템 어떤것이냐에 따라 text가 달라짐.
									{
										specialName = getInfo.missionTable.conditionText[j];
									}

									challengeConditionLabel[i].text = string.Format("{0} ({1}/{2})", 
																		   specialName, 
																		   Mathf.Min(keyValue.Value, getInfo.missionTable.missionConditionCount[j]),   // Min(현재 개수, 전체 개수)
																		   getInfo.missionTable.missionConditionCount[j]);
									break;
								}
							}
						}
					}
				}

				// 받았는지 안 받았는지 여부에 따른 구분.
				if (getInfo.bRewardState == true)
				{
					challengeClearObj[i].SetActive(true);						// 이펙트 껏다 키기
					challengeDarkCoverSprite[i].gameObject.SetActive(true);							// 회색커버 켜기

					challengeRewardLabel[i].gameObject.SetActive(false);					// 리워드 내용
					challengeCompleteObj[i].SetActive(false);				// 완료 띠
					challengeConditionLabel[i].gameObject.SetActive(false);					// 수령조건.
				}
				else
				{
					challengeClearObj[i].SetActive(false);						// 이펙트 껏다 키기
					challengeDarkCoverSprite[i].gameObject.SetActive(false);							// 회색커버 끄기
				}
				challengeRewardLabel[i].gameObject.SetActive(true);										// 리워드 내용

				challengeRewardLabel[i].text = rewardText;
				challengeNameLabel[i].text = getInfo.missionTable.name;
				challengeContentLabel[i].text = getInfo.missionTable.explain;

				// 임무 리스트 보이기.
				challengeListObj[i].SetActive(true);

				// 리스트 위치 조정.
				challengeListObj[i].transform.localPosition = new Vector3(baseChallengeObjPos.x,
														   baseChallengeObjPos.y - (posIndex * challengeOffsetY),
														   baseChallengeObjPos.z);
			}
			else
			{
				challengeListObj[i].SetActive(false);
				challengeListObj[i].transform.localPosition = baseChallengeObjPos;
			}
		}

		challengeScrollPanel.Refresh();
	}



	/// <summary>
	/// 일일미션 리스트 일괄 보상받기 버튼.
	/// </summary>
	private void ClickDayAllButton()
	{
		// Day 리스트 전체 완료,보상획득.
		GetDayMissionReward(-1);
	}

	// 일일미션 보상받기.
	private void GetDayMissionReward(int index)
	{
		// The input cover and the disabled buttons block a second claim or tab switch until the
		// result comes back or the empty case resets them.
		boxColliderCoverObj.SetActive(true);									// 콜라이더 커버 오브젝트 켜서 여러입력을 막음.
		UpdateDayAllButton();
		closeButton.isEnabled = false;
		dayTabButton.isEnabled = false;
		baseTabButton.isEnabled = false;
		challengeTabButton.isEnabled = false;
		StartCoroutine(DayButtonWaitMission(index));
	}
	// 일일미션 보상 텀코루틴 (서버통신 끝난 후 결과 알려줌).
	private IEnumerator DayButtonWaitMission(int index)
	{
		while (MissionManager.Instance.IsWaitServerResult())
		{
			yield return 0;
		}
		TutorialManager tutorialManager = TutorialManager.Instance;
		// During the mission tutorial the property is set to 1 and the scene is stopped. Both
		// result paths below treat a value above 0 as the signal to resume the tutorial.
		if(tutorialManager.isRunning() && tutorialManager.category == Tutorial.Category.MISSION)
		{
			tutorialManager.SetProperty(Tutorial.Category.MISSION, 1);
			Tutorial.Instance.StopScene(); // 튜토리얼 진행 시 미션 보상 받기 터치 금지
		}
		
		completeList.Clear();

		if (index < 0)
		{
			MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.DAY, ref completeList); // 전체 보상 받기
		}
		else
		{
			// A row button passes its pool slot from 0 to 5, and adding the current first visible
			// index turns it into the data index of the row that was tapped.
			int dataIndex = index + dayScrollIndex;
			if (dataIndex >= 0 && dataIndex < dayMissionShowList.Count)
			{
				// The reward goes only to the tapped mission if it is also in the manager's
				// claimable list; otherwise the list ends empty and no request is sent.
				MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.DAY, ref completeList); // 밀린 미션이 우선하므로 굳이 id로 처리 하지 않고 list를 검색한다.

				MissionManager.MyMissionInfo getInfo = dayMissionShowList[dataIndex];
				bool bFind = false;
				for(int i = 0; i < completeList.Count; ++i)
				{
					if(completeList[i] == getInfo)
					{
						bFind = true;
						break;
					}
				}
				completeList.Clear();
				if(bFind)
					completeList.Add(getInfo); // 해당 위치 미션만 포함
			}
		}
		
		// With nothing to claim, the input cover and buttons are restored right here, because
		// ResultDayReward will not run to do it.
		if (completeList.Count > 0)
		{
			SoundManager.Instance.PlaySound(1314);
			NetManager.Instance.MissionRewardRequest(ResultDayReward, GameManager.MissionTable.MISSION_TYPE.DAY, ref completeList);
		}
		else
		{
			boxColliderCoverObj.SetActive(false);
			UpdateDayAllButton();
			closeButton.isEnabled = true;
			// The day tab button stays disabled because it is the current tab; the other tabs are
			// enabled again.
			dayTabButton.isEnabled = false;
			baseTabButton.isEnabled = true;
			challengeTabButton.isEnabled = true;
			int replayValue = tutorialManager.GetProperty(Tutorial.Category.MISSION);
			if(replayValue > 0)
			{
				// An empty claim resumes the tutorial at step 7, while a real claim resumes it at
				// step 6 in ResultDayReward. The property is then set to -1 so the resume happens
				// only once.
				tutorialManager.StartScene(Tutorial.Category.MISSION, 1, 7); // 모두받기와 0개 받기는 동일한 결과! >> 툴팁 표시로 넘어감.
				tutorialManager.SetProperty(Tutorial.Category.MISSION, -1);

				// Tutorial progress is sent to the server when a network is reachable and saved
				// locally otherwise.
				if(Application.internetReachability != NetworkReachability.NotReachable)
					NetManager.Instance.TutorialRequest(null, 22, 0);
				else
					tutorialManager.SaveInfo(Tutorial.Category.MISSION);
			}
		}
	}

	// 일일미션 보상받기 통신 결과 (스킵).
	public void ResultDayReward(bool success, int resultValue)
	{		
		// On failure nothing is restored, so the input cover and the disabled close and tab
		// buttons stay as GetDayMissionReward left them.
		if (success)
		{
			boxColliderCoverObj.SetActive(false);
			
			// completeList still holds exactly the missions sent in the request, so only those are
			// marked as claimed before the list is cleared.
			for (int i = 0; i < completeList.Count; ++i)
			{
				completeList[i].bRewardState = true;			// 완료된 미션 리워드 받은 처리.
			}

			// The count has to be taken before the Clear, because OpenRewardPanel reads it to say
			// how many missions were rewarded.
			completeMissionCount = completeList.Count;	// 완료된 미션 수.
			completeList.Clear();

			MissionManager.Instance.SortMissionList();			// 리셋할 퀘스트 정렬.
			MakeDayShowList();
			UpdateDayAllButton();
			closeButton.isEnabled = true;
			dayTabButton.isEnabled = false;
			baseTabButton.isEnabled = true;
			challengeTabButton.isEnabled = true;
			
			// The popup reads rewardPacketItemList, so it must open before that list is cleared on
			// the next line.
			OpenRewardPanel();
			MissionManager.Instance.rewardPacketItemList.Clear(); 	// 보상이 넣어진 리스트 유효성 제거.
			GameManager.Instance.UpdateTopBar();

			TutorialManager tutorialManager = TutorialManager.Instance;
			int replayValue = tutorialManager.GetProperty(Tutorial.Category.MISSION);
			if(replayValue > 0)
			{
				tutorialManager.StartScene(Tutorial.Category.MISSION, 1, 6); // 재시작.
				tutorialManager.SetProperty(Tutorial.Category.MISSION, -1);

				if(Application.internetReachability != NetworkReachability.NotReachable)
					NetManager.Instance.TutorialRequest(null, 22, 0);
				else
					tutorialManager.SaveInfo(Tutorial.Category.MISSION);
			}
			mainLobby.UpdateSubMenuBtnNewEffect();
			UpdateMissionCount();
		}
	}
	/// <summary>
	/// 기본미션 리스트 일괄 보상받기 버튼.
	/// </summary>
	private void ClickBasicAllButton()
	{
		// Basic 리스트 전체 완료,보상획득.
		GetBasicMissionReward(-1);
	}

	// 기본미션 보상받기.
	private void GetBasicMissionReward(int index)
	{
		boxColliderCoverObj.SetActive(true);									// 콜라이더 커버 오브젝트 켜서 여러입력을 막음.
		UpdateBaseAllButton();
		closeButton.isEnabled = false;
		dayTabButton.isEnabled = false;
		baseTabButton.isEnabled = false;
		challengeTabButton.isEnabled = false;
		StartCoroutine(BasicButtonWaitMission(index));
	}
	// 기본미션 보상 텀코루틴 (서버통신 끝난 후 결과 알려줌).
	private IEnumerator BasicButtonWaitMission(int index)
	{
		while (MissionManager.Instance.IsWaitServerResult())
		{
			yield return 0;
		}
		
		completeList.Clear();

		if (index < 0)
		{
			MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.BASIC, ref completeList); // 전체 보상 받기
		}
		else
		{
			int dataIndex = index + basicScrollIndex;
			if (dataIndex >= 0 && dataIndex < basicMissionActiveList.Count)
			{
				MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.BASIC, ref completeList); // 밀린 미션이 우선하므로 굳이 id로 처리 하지 않고 list를 검색한다.

				MissionManager.MyMissionInfo getInfo = basicMissionActiveList[dataIndex];
				bool bFind = false;
				for(int i = 0; i < completeList.Count; ++i)
				{
					if(completeList[i] == getInfo)
					{
						bFind = true;
						break;
					}
				}
				completeList.Clear();
				if(bFind)
					completeList.Add(getInfo); // 해당 위치 미션만 포함
			}
		}
		
		if (completeList.Count > 0)
		{
			SoundManager.Instance.PlaySound(1314);
			NetManager.Instance.MissionRewardRequest(ResultBasicReward, GameManager.MissionTable.MISSION_TYPE.BASIC, ref completeList);
		}
		else
		{
			boxColliderCoverObj.SetActive(false);
			UpdateBaseAllButton();
			closeButton.isEnabled = true;
			dayTabButton.isEnabled = true;
			baseTabButton.isEnabled = false;
			challengeTabButton.isEnabled = true;
		}
	}

	// 기본미션 보상받기 통신 결과 (스킵).
	public void ResultBasicReward(bool success, int resultValue)
	{		
		if (success)
		{
			boxColliderCoverObj.SetActive(false);
			
			for (int i = 0; i < completeList.Count; ++i)
			{
				completeList[i].bRewardState = true;			// 완료된 미션 리워드 받은 처리.
			}

			completeMissionCount = completeList.Count;	// 완료된 미션 수.
			completeList.Clear();

			MissionManager.Instance.SortMissionList();			// 리셋할 퀘스트 정렬.
			// Rebuilding the list drops the missions that were just claimed, since
			// MakeBasicActiveList skips completed missions whose reward is taken.
			MakeBasicActiveList();
			UpdateBaseAllButton();
			closeButton.isEnabled = true;
			dayTabButton.isEnabled = true;
			baseTabButton.isEnabled = false;
			challengeTabButton.isEnabled = true;
			
			OpenRewardPanel();
			MissionManager.Instance.rewardPacketItemList.Clear(); 	// 보상이 넣어진 리스트 유효성 제거.
			GameManager.Instance.UpdateTopBar();
			mainLobby.UpdateSubMenuBtnNewEffect();
			UpdateMissionCount();
		}
	}
	/// <summary>
	/// 챌린지미션 리스트 일괄 보상받기 버튼.
	/// </summary>
	private void ClickChallengeAllButton()
	{
		// Challenge 리스트 전체 완료,보상획득.
		GetChallengeMissionReward(-1);
	}

	// 챌린지미션 보상받기.
	private void GetChallengeMissionReward(int index)
	{
		boxColliderCoverObj.SetActive(true);									// 콜라이더 커버 오브젝트 켜서 여러입력을 막음.
		UpdateChallengeAllButton();
		closeButton.isEnabled = false;
		dayTabButton.isEnabled = false;
		baseTabButton.isEnabled = false;
		challengeTabButton.isEnabled = false;
		StartCoroutine(ChallengeButtonWaitMission(index));
	}
	// 챌린지미션 보상 텀코루틴 (서버통신 끝난 후 결과 알려줌).
	private IEnumerator ChallengeButtonWaitMission(int index)
	{
		while (MissionManager.Instance.IsWaitServerResult())
		{
			yield return 0;
		}
		
		completeList.Clear();

		if (index < 0)
		{
			MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.CHALLENGE, ref completeList); // 전체 보상 받기
		}
		else
		{
			int dataIndex = index + challengeScrollIndex;
			if (dataIndex >= 0 && dataIndex < MissionManager.Instance.challengeMissionList.Count)
			{
				MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.CHALLENGE, ref completeList); // 밀린 미션이 우선하므로 굳이 id로 처리 하지 않고 list를 검색한다.

				MissionManager.MyMissionInfo getInfo = MissionManager.Instance.challengeMissionList[dataIndex];
				bool bFind = false;
				for(int i = 0; i < completeList.Count; ++i)
				{
					if(completeList[i] == getInfo)
					{
						bFind = true;
						break;
					}
				}
				completeList.Clear();
				if(bFind)
					completeList.Add(getInfo); // 해당 위치 미션만 포함
			}
		}
		
		if (completeList.Count > 0)
		{
			SoundManager.Instance.PlaySound(1314);
			NetManager.Instance.MissionRewardRequest(ResultChallengeReward, GameManager.MissionTable.MISSION_TYPE.CHALLENGE, ref completeList);
		}
		else
		{
			boxColliderCoverObj.SetActive(false);
			UpdateChallengeAllButton();

			closeButton.isEnabled = true;
			dayTabButton.isEnabled = true;
			baseTabButton.isEnabled = true;
			challengeTabButton.isEnabled = false;
		}
	}

	// 챌린지미션 보상받기 통신 결과 (스킵).
	public void ResultChallengeReward(bool success, int resultValue)
	{		
		if (success)
		{
			boxColliderCoverObj.SetActive(false);
			
			for (int i = 0; i < completeList.Count; ++i)
			{
				completeList[i].bRewardState = true;			// 완료된 미션 리워드 받은 처리.
			}

			completeMissionCount = completeList.Count;	// 완료된 미션 수.
			completeList.Clear();

			// The challenge tab has no local list to rebuild; its rows redraw from the manager's
			// list when the popup is confirmed.
			MissionManager.Instance.SortMissionList();			// 리셋할 퀘스트 정렬.
			
			UpdateChallengeAllButton();
			closeButton.isEnabled = true;
			dayTabButton.isEnabled = true;
			baseTabButton.isEnabled = true;
			challengeTabButton.isEnabled = false;
			
			OpenRewardPanel();
			MissionManager.Instance.rewardPacketItemList.Clear(); 	// 보상이 넣어진 리스트 유효성 제거.
			GameManager.Instance.UpdateTopBar();
			mainLobby.UpdateSubMenuBtnNewEffect();
			UpdateMissionCount();
		}
	}

	/// <summary>
	/// 예외사항을 알려줄 팝업 출력.
	/// </summary>
	/// <param name="text1">Text1.</param>
	/// <param name="text2">Text2.</param>
	private void OpenPopupPanel(string text1, string text2)
	{
		popupPanel_Label1.text = text1;
		popupPanel_Label2.text = text2;
		popupPanelParentObj.SetActive(true);
		rewardParentObj.SetActive(false);
		if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
		{
			resultPopup.ClosePopup();
		}
	}

	/// <summary>
	/// 예외사항 팝업 확인 버튼을 누르면 컨텐츠로 돌아간다.
	/// </summary>
	private void ClickPopupOkButton()
	{
		popupPanelParentObj.SetActive(false);
	}





	/// <summary>
	/// 보상화면을 연다.
	/// </summary>
	private void OpenRewardPanel()
	{
		if (resultPopup == null)
		{
			GameObject missionRewardPopup = Resource.Load<GameObject>("Prefabs/MainLobby/MissionRewardPopup");
			GameObject missionRewardPopupObj;
			missionRewardPopupObj = (GameObject)Instantiate(missionRewardPopup);

			Transform missionRewardPopupTransform = missionRewardPopupObj.transform;
			missionRewardPopupTransform.parent = transform;
			missionRewardPopupTransform.localScale = Vector3.one;
			missionRewardPopupTransform.localRotation = Quaternion.identity;
			missionRewardPopupTransform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);

			resultPopup = missionRewardPopupObj.GetComponent<MissionRewardPopup>();
			resultPopup.onClickConfirmButton = OnClickConfirmButton;
		}

		// The popup is built once under this panel at z -300, and later claims reuse it and only
		// call OpenPopup.
		resultPopup.OpenPopup(completeMissionCount,
			MissionManager.Instance.rewardPacketItemList);
		popupPanelParentObj.SetActive(false);                                       // 늦게 뜨는 팝업 미리 꺼놓음.	
	}

	/// <summary>
	/// 보상을 받고 Ok 버튼을 누른 경우.
	/// </summary>
	private void OnClickConfirmButton()
	{
		// 튜토리얼 진행 중에 미션 버튼, 미션 항목 터치시 예외 처리
		if(	TutorialManager.Instance.isRunning() &&
			Tutorial.Instance.category == Tutorial.Category.MISSION &&
			TutorialManager.Instance.Progress(false) == false)
			return;

		resultPopup.ClosePopup();
		rewardOkButton.isEnabled = false;
		rewardLeftButton.isEnabled = false;
		rewardRightButton.isEnabled = false;
		// 일일 퀘스트
		if(showTab == 0)
		{
			dayScrollIndex = -1;
			UpdateDayScroll();

			rewardParentObj.SetActive(false);
			if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
			{
				resultPopup.ClosePopup();
			}

			// 120 is the cap on cost gained from daily mission rewards. The notice appears only
			// once, on the confirm that pushes the running total from below 120 to 120 or more.
			int MaxCost = 120;																	// 일일 미션으로 추가 획득 가능한 모든 코스트의 최대치.
			int saveMissionCost = MissionManager.Instance.totalDayMissionRewardCardCost;										// 팝업이 실행되는 시점에서 일일 미션으로 추가 획득된 모든 코스트의 수치를 담아놓는다.
			
			// 일일 미션 보상 카드 중 코스트를 일일 미션으로 추가로 획득되었다면 리스트를 돌며 실제로 얼마나 눈에 띄지 않게 코스트가 증가되었는지 확인한다.
			for(int i = 0; i < rewardItemList.Count; ++i)
			{
				// These four item keys are counted toward the daily mission cost total, and each
				// entry's value is added to it.
				if(	rewardItemList[i].Key == 700002 || 
					rewardItemList[i].Key == 700004 ||
					rewardItemList[i].Key == 700005 ||
					rewardItemList[i].Key == 700006)
				{
					MissionManager.Instance.totalDayMissionRewardCardCost += rewardItemList[i].Value;					// 이후에 다시 한 번 일일 미션으로 추가 획득된 모든 코스트의 수치를 확인해서 더해준다.
				}
			}

			// Both parts are needed: the total must have grown during this confirm and must now be
			// at or above the cap, so totals already past 120 do not show the notice again.
			if(saveMissionCost < MissionManager.Instance.totalDayMissionRewardCardCost && MissionManager.Instance.totalDayMissionRewardCardCost >= MaxCost)				// 팝업이 실행되는 시점의 코스트와 리스트로 체크된 변화된 코스트 수치에 차이가 있는지와 최대로 증가 가능한 코스트 수치를 넘었는지 체크해서 팝업을 출력한다.
			{
				OpenPopupPanel("일일 미션으로 확장 가능한 모든 코스트를 획득(총120개)하였습니다.\n\n추후 해당 미션에 대한 보상은 3000골드로 변경됩니다.", string.Empty);
			}

			UpdateDayAllButton();
		}
		// 기본 퀘스트
		else if(showTab == 1)
		{
			// CheckBasicMission can start a server request, so the coroutine waits for it to
			// finish before reading the new basic missions.
			MissionManager.Instance.CheckBasicMission();		// 기본 임무 리셋.

			StartCoroutine(WaitCreateNewBasicMission());
		}
		// 챌린지 퀘스트
		else if(showTab == 2)
		{
			challengeScrollIndex = -1;
			UpdateChallengeScroll();

			if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
			{
				resultPopup.ClosePopup();
			}
			rewardParentObj.SetActive(false);

			UpdateChallengeAllButton();
		}
	}
	/// <summary>
	/// 종료 시점에서 리워드 팝업메뉴의 개체 갱신.
	/// </summary>
	private void UpdateRewardPage()
	{
		if (rewardPageIndex == 0)
		{
			rewardLeftButton.gameObject.SetActive(false);
		}
		else
		{
			rewardLeftButton.gameObject.SetActive(true);
		}

		// Right arrow logic: with 7 items, page 0 covers items up to 3 and page 1 up to 6, both
		// fewer than 7, so the arrow shows; on page 2 the limit is 9, which is at least 7, so it
		// hides.
		if (rewardItemList.Count <= (rewardPageIndex * 3) + 3)
		{
			rewardRightButton.gameObject.SetActive(false);
		}
		else
		{
			rewardRightButton.gameObject.SetActive(true);
		}


		// This is the number of items on or after the current page; only the first three fill the
		// cards. For example, 7 items on page 2 leave 1.
		int getItemCount = rewardItemList.Count - (rewardPageIndex * 3);
		for (int i = 0; i < 3; i++)
		{
			if(i < getItemCount)
			{
				int itemIndex = (rewardPageIndex * 3) + i;
				rewardItemCard[i].MakeCard(rewardItemList[itemIndex].Key,
										   rewardItemList[itemIndex].Value,
										   CardBase.UniformType.HOME_PLAYER);

				rewardItemCard[i].gameObject.SetActive(true);
			}
			else
			{
				rewardItemCard[i].gameObject.SetActive(false);
			}
		}

		// 카드 위치 조정.
		if (getItemCount == 1)
		{
			// Cards are centered on rewardCenterCardPos: one card at the center, two at ±83, three
			// at -166, 0 and +166.
			rewardItemCard[0].transform.localPosition = rewardCenterCardPos;
		}
		else if (getItemCount == 2)
		{
			rewardItemCard[0].transform.localPosition = rewardCenterCardPos + new Vector3(-1.0f * rewardCardOffsetX * 0.5f, 0.0f, 0.0f);
			rewardItemCard[1].transform.localPosition = rewardCenterCardPos + new Vector3(rewardCardOffsetX * 0.5f, 0.0f, 0.0f);
		}
		else if (getItemCount >= 3)
		{
			rewardItemCard[0].transform.localPosition = rewardCenterCardPos + new Vector3(-1.0f * rewardCardOffsetX, 0.0f, 0.0f);
			rewardItemCard[1].transform.localPosition = rewardCenterCardPos;
			rewardItemCard[2].transform.localPosition = rewardCenterCardPos + new Vector3(rewardCardOffsetX, 0.0f, 0.0f);
		}
	}

	/// <summary>
	/// 보상 리스트 왼쪽 이동 버튼.
	/// </summary>
	private void ClickRewardLeftButton()
	{
		rewardPageIndex = Mathf.Max(0, rewardPageIndex-1);
		UpdateRewardPage();
	}

	/// <summary>
	/// 보상 리스트 오른쪽 이동 버튼.
	/// </summary>
	private void ClickRewardRightButton()
	{
		// The last page is (count - 1) / 3, so 7 items give pages 0 to 2. With 0 items this is 0,
		// which keeps the page at 0.
		rewardPageIndex = Mathf.Clamp(rewardPageIndex+1, 0, (rewardItemList.Count-1) / 3);
		UpdateRewardPage();
	}
	/// <summary>
	/// OK 버튼에 팝업 뜨는 문제로 별도로 Unity에 만들어줌.
	/// </summary>
	private void ClickRewardOkButton()
	{
		// 튜토리얼 진행 중에 미션 버튼, 미션 항목 터치시 예외 처리
		if(	TutorialManager.Instance.isRunning() &&
			TutorialManager.Instance.category == Tutorial.Category.MISSION &&
			TutorialManager.Instance.Progress(false) == false)
			return;

		rewardOkButton.isEnabled = false;
		rewardLeftButton.isEnabled = false;
		rewardRightButton.isEnabled = false;
		if(showTab == 0)
		{
			dayScrollIndex = -1;
			UpdateDayScroll();

			rewardParentObj.SetActive(false);
			if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
			{
				resultPopup.ClosePopup();
			}

			int MaxCost = 120;																	// 일일 미션으로 추가 획득 가능한 모든 코스트의 최대치.
			int saveMissionCost = MissionManager.Instance.totalDayMissionRewardCardCost;										// 팝업이 실행되는 시점에서 일일 미션으로 추가 획득된 모든 코스트의 수치를 담아놓는다.
			
			// 일일 미션 보상 카드 중 코스트를 일일 미션으로 추가로 획득되었다면 리스트를 돌며 실제로 얼마나 눈에 띄지 않게 코스트가 증가되었는지 확인한다.
			for(int i = 0; i < rewardItemList.Count; ++i)
			{
				if(	rewardItemList[i].Key == 700002 || 
					rewardItemList[i].Key == 700004 ||
					rewardItemList[i].Key == 700005 ||
					rewardItemList[i].Key == 700006)
				{
					MissionManager.Instance.totalDayMissionRewardCardCost += rewardItemList[i].Value;					// 이후에 다시 한 번 일일 미션으로 추가 획득된 모든 코스트의 수치를 확인해서 더해준다.
				}
			}

			if(saveMissionCost < MissionManager.Instance.totalDayMissionRewardCardCost && MissionManager.Instance.totalDayMissionRewardCardCost >= MaxCost)				// 팝업이 실행되는 시점의 코스트와 리스트로 체크된 변화된 코스트 수치에 차이가 있는지와 최대로 증가 가능한 코스트 수치를 넘었는지 체크해서 팝업을 출력한다.
			{
				OpenPopupPanel("일일 미션으로 확장 가능한 모든 코스트를 획득(총120개)하였습니다.\n\n추후 해당 미션에 대한 보상은 3000골드로 변경됩니다.", string.Empty);
			}

			UpdateDayAllButton();
		}
		// 기본 퀘스트
		else if(showTab == 1)
		{
			MissionManager.Instance.CheckBasicMission();		// 기본 임무 리셋.

			StartCoroutine(WaitCreateNewBasicMission());
		}
		// 챌린지 퀘스트
		else if(showTab == 2)
		{
			challengeScrollIndex = -1;
			UpdateChallengeScroll();

			if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
			{
				resultPopup.ClosePopup();
			}
			rewardParentObj.SetActive(false);

			UpdateChallengeAllButton();
		}
	}

	// 새로 생긴 기본임무를 팝업 띄우기(코루틴으로 서버통신이 끝나면 확인 후 출력).
	private IEnumerator WaitCreateNewBasicMission()
	{
		while (MissionManager.Instance.IsWaitServerResult())
		{
			yield return 0;
		}
		
		// New basic missions are shown in the lobby popup and then removed from the manager's
		// list, so they are shown only once.
		if(MissionManager.Instance.newBasicMissionList.Count > 0)
		{
			mainLobby.GetBasicMissionPopup().OpenPanel(ref MissionManager.Instance.newBasicMissionList);

			MissionManager.Instance.newBasicMissionList.Clear();
		}

		// The list is rebuilt after the reset so missions that were reset or just claimed are
		// dropped from the tab.
		MakeBasicActiveList();						// 보관했던 기본임무 List들 리셋 시키고 다시 만들기.
		UpdateBaseAllButton();
		
		rewardParentObj.SetActive(false);
		if ((bool)resultPopup)					// 늦게 뜨는 결과창 미리 꺼놓음.
		{
			resultPopup.ClosePopup();
		}
	}
	/// <summary>
	/// 일일 미션 갱신(날짜가 바뀐 걸 감지해서 판단).
	/// </summary>
	public void RefreshDayMission()
	{
		// Clearing the list first makes ClickDayTabButton rebuild it from the manager, because it
		// rebuilds only when the list is empty.
		dayMissionShowList.Clear();
		ClickDayTabButton();
	}



	/// <summary>
	/// 일일 임무 일괄보상 버튼 상황 업데이트.
	/// </summary>
	private void UpdateDayAllButton()
	{
		// The claim-all button is enabled only if at least one mission in the tab is successful
		// and its reward is not yet claimed.
		bool bEnable = false;
		for (int i = 0; i < dayMissionShowList.Count; i++)
		{
			MissionManager.MyMissionInfo info = dayMissionShowList[i];
			if ((info.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS) && (info.bRewardState == false))
			{
				bEnable = true;
				break;
			}
		}

		dayAllButton.isEnabled = bEnable;
	}
	/// <summary>
	/// 기본 임무 일괄보상 버튼 상황 업데이트.
	/// </summary>
	private void UpdateBaseAllButton()
	{
		bool bEnable = false;
		for (int i = 0; i < basicMissionActiveList.Count; i++)
		{
			MissionManager.MyMissionInfo info = basicMissionActiveList[i];
			if ((info.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS) && (info.bRewardState == false))
			{
				bEnable = true;
				break;
			}
		}

		baseAllButton.isEnabled = bEnable;
	}
	/// <summary>
	/// 챌린지 임무 일괄보상 버튼 상황 업데이트.
	/// </summary>
	private void UpdateChallengeAllButton()
	{
		bool bEnable = false;
		for (int i = 0; i < MissionManager.Instance.challengeMissionList.Count; i++)
		{
			MissionManager.MyMissionInfo info = MissionManager.Instance.challengeMissionList[i];
			if ((info.missionState == (int)GameManager.MissionTable.RESULT.SUCCESS) && (info.bRewardState == false))
			{
				bEnable = true;
				break;
			}
		}

		challengeAllButton.isEnabled = bEnable;
	}





	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton1()
	{
		GetBasicMissionReward(0);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton2()
	{
		GetBasicMissionReward(1);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton3()
	{
		GetBasicMissionReward(2);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton4()
	{
		GetBasicMissionReward(3);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton5()
	{
		GetBasicMissionReward(4);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickBaseListButton6()
	{
		GetBasicMissionReward(5);
	}


	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton1()
	{
		GetDayMissionReward(0);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton2()
	{
		GetDayMissionReward(1);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton3()
	{
		GetDayMissionReward(2);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton4()
	{
		GetDayMissionReward(3);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton5()
	{
		GetDayMissionReward(4);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickDayListButton6()
	{
		GetDayMissionReward(5);
	}
	
	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton1()
	{
		GetChallengeMissionReward(0);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton2()
	{
		GetChallengeMissionReward(1);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton3()
	{
		GetChallengeMissionReward(2);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton4()
	{
		GetChallengeMissionReward(3);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton5()
	{
		GetChallengeMissionReward(4);
	}

	/// <summary>
	/// 리스트 항목에 버튼을 누른 경우.
	/// </summary>
	private void ClickChallengeListButton6()
	{
		GetChallengeMissionReward(5);
	}





	/// <summary>
	/// 탭별 달성 임무 개수와 달성률 표시 갱신.
	/// </summary>
	public void UpdateMissionCount()
	{
		List<MissionManager.MyMissionInfo> getList = new List<MissionManager.MyMissionInfo>();
		MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.DAY, ref getList);
		if (getList.Count > 0)
		{
			dayNoticeLabel.text = getList.Count.ToString();
			dayNoticeLabel.gameObject.SetActive(true);
			dayNoticeObj.SetActive(true);
		}
		else
		{
			dayNoticeLabel.gameObject.SetActive(false);
			dayNoticeObj.SetActive(false);
		}
		
		getList.Clear();
		MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.BASIC, ref getList);
		
		if (getList.Count > 0)
		{
			basicNoticeLabel.text = getList.Count.ToString();
			basicNoticeLabel.gameObject.SetActive(true);
			basicNoticeObj.SetActive(true);
		}
		else
		{
			basicNoticeLabel.gameObject.SetActive(false);
			basicNoticeObj.SetActive(false);
		}
		
		getList.Clear();
		MissionManager.Instance.GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE.CHALLENGE, ref getList);

		if (getList.Count > 0)
		{
			challengeNoticeLabel.text = getList.Count.ToString();
			challengeNoticeLabel.gameObject.SetActive(true);
			challengeNoticeObj.SetActive(true);
		}
		else
		{
			challengeNoticeLabel.gameObject.SetActive(false);
			challengeNoticeObj.SetActive(false);
		}

		// (기본 미션팝업 없앰)
		basicMissionCountLabel.text = string.Empty;

		// 일일 미션 달성률
		int getCompleteCount = 0;
		for(int i = 0; i < MissionManager.Instance.dayMissionList.Count; ++i)
		{
			if(MissionManager.Instance.dayMissionList[i].bRewardState == true)				// 수령 완료된 건만 표시
			{
				getCompleteCount += 1;
			}
		}
		// The daily rate counts claimed missions against the whole day list, using localized
		// format text 101 with the claimed count and the total.
		dayMissionCountLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(101), getCompleteCount, MissionManager.Instance.dayMissionList.Count);
		
		// 챌린지 미션 달성률
		getCompleteCount = 0;
		for(int i = 0; i < MissionManager.Instance.challengeMissionList.Count; ++i)
		{
			if(MissionManager.Instance.challengeMissionList[i].bRewardState == true)				// 수령 완료된 건만 표시
			{
				getCompleteCount += 1;
			}
		}
		challengeMissionCountLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(101), getCompleteCount, MissionManager.Instance.challengeMissionList.Count);
	}
}
