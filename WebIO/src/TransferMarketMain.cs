/*
 * Runs the transfer-market screen in Unity: up to MAX_SCOUT scouters are hired, levelled and sent
 * to recruit player or manager cards, and the cards come from GameManager lists. Click handlers
 * open popups through popupMgr. The req/Req methods send a NetManager call with a callback and
 * activate objReceiveColliderBox, and most callbacks log to FenretoLogManager, rebuild the cards
 * with TransferMarketReset and deactivate it again. Update polls the clock once a second for
 * countdowns and completion costs. When the dispatch expiry passes, a free refresh runs through
 * DispatchStartEffect, UpdatePanelAnimation and DispatchEndEffect. Scouter state is cached in
 * scouterInfo, whose array position is one less than each ScouterInfo.Index.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ChaGuPacketLib;

public class TransferMarketMain : MonoBehaviour
{
#region Variable_
	public ScoutList mainScouterList;					// 방출 리스트
	public TransferMarketPopupMgr popupMgr;				// 팝업 메니져 컴포넌트
	
	public UILabel lbDispatchTime;						// 리프레쉬 타이머
	public UIGrid cardGrid;								// 카드 그리드
	public UIDraggablePanel cardPanel;					// 카드 패널
	public GameObject objReceiveColliderBox;
	public List<PlayerScoutItem> cardList;				// 방출 카드 리스트
	
	public Animator ani_cardReflash;					// 카드리프레시 에니매이션
	public Tips timeTips;
	
	/// <summary>
	/// Sizes scouterInfo and bounds the slot checks in SetScouterWorking and SetScouterLevel; slot
	/// indexes passed around here run 0 to MAX_SCOUT-1.
	/// </summary>
	[System.NonSerialized]
	public const int MAX_SCOUT = 5;

	[System.NonSerialized]
	public ScouterInfo[] scouterInfo = new ScouterInfo[MAX_SCOUT];

	/// <summary>
	/// Refreshed every frame in Update; UpdateDispatchTime and the GetChaguBall_ methods measure
	/// remaining time against it.
	/// </summary>
	private DateTime curTime;							// 현재 시간
	/// <summary>
	/// Time of the last once-per-second tick in Update.
	/// </summary>
	private DateTime nextTime;							// 다음번 작업 시간
	/// <summary>
	/// -1 means no dispatch type is chosen; reqDispatch sends nothing until both this and
	/// mDispatchScouterSlotIndex differ from -1.
	/// </summary>
	private int mDispatchType;							// 방출 타입
	/// <summary>
	/// Set once the expiry has passed and cleared in DispatchEndEffect; while it is set,
	/// UpdateDispatchTime returns at once, so the expiry branch fires only once per expiry.
	/// </summary>
	private bool mIsFreeRefreshEnabled;					// 리프레시 무료(버튼 제어 해야함)
	/// <summary>
	/// Makes DispatchRefresh choose the animated refresh over an immediate list rebuild.
	/// </summary>
	private bool bRefreshClick;							// 리프레시 클릭

	private int mDispatchScouterSlotIndex;				// 스카우터 슬롯 인덱스
	private PlayerScoutItem mSelectedPlayerItem;		// 선택된 카드

	/// <summary>
	/// Saved at request time so the asynchronous callbacks can log which completion path was taken;
	/// ReqScoutLevelUpEnd also stores its type here.
	/// </summary>
	private int saveScoutEndType = -1;                  // 거래소 완료처리 타입 (0:일반, 1:계약성공, 2:차구볼계약성공)
	/// <summary>
	/// Read from scoutInfoPopup when the level-up end is requested and logged later in
	/// IsSetScoutLevelUp.
	/// </summary>
	private int saveScoutLevelUpCost = 0;
	private int saveFinalDispatchCost = 0;              // 방출 금액


	public GameObject eff_ScoutOpen;
	public GameObject eff_ScoutLevelUp;
	private float fAnimationTime = 0.5f;				// 패널 이동 애니메이션 시간
	/// <summary>
	/// Normalised animation progress; reaches 1 after fAnimationTime seconds.
	/// </summary>
	private float fTempTime;							// 합산 시간
	private float fOffSet;								// 이동 병위
	private bool bPlayAnimaintPanel;					// 패널 애니메이션
	
	/// <summary>
	/// Distance the panel must travel back to its origin, captured in DispatchStartEffect.
	/// </summary>
	private float fBasicPoint;							// 패널 애니메이션 기준점
	private float fTempMove;							// 기준점에 따른 이동 길이
							

	private NoticePopup noticePopup;
#endregion

#region LIFECYCLE
	/// <summary>
	/// Lazily found in the scene; if none exists, a bare GameObject with this component is created,
	/// whose inspector references stay unset.
	/// </summary>
	static TransferMarketMain _instance = null;
	public static TransferMarketMain Instance {
		get {
			if( _instance == null) {
				_instance = FindObjectOfType(typeof(TransferMarketMain)) as TransferMarketMain;
				if( _instance == null) {
					GameObject container = new GameObject ("TransferMarketMain");
					_instance = container.AddComponent<TransferMarketMain>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Write-only; set before reqDispatch, which needs both this and DispatchScouterSlotIndex set.
	/// </summary>
	public int DispatchType {
		set { mDispatchType = value; }
	}

	public int DispatchScouterSlotIndex {
		set { mDispatchScouterSlotIndex = value; }
	}

	public PlayerScoutItem SelectedPlayerItem {
		get { return mSelectedPlayerItem; }
	}

	public int SaveFinalDispatchCost {
		set { saveFinalDispatchCost = value; }
	}
	
	/// <summary>
	/// Order matters: scouterInfo must exist and curTime must be set before TransferMarketInit,
	/// which hires scouters, indexes scouterInfo and compares expiry and completion times with
	/// curTime.
	/// </summary>
	void Start () 
	{
		// 스카우터 정보 초기화
		for( int i = 0 ; i < scouterInfo.Length ; i ++ ) {
			scouterInfo[i] = new ScouterInfo();
			scouterInfo[i].Init(i);
		}	

		bRefreshClick = false;										//리프레시(방출) 버튼 클릭
		popupMgr.gameObject.SetActive(false);

		// Setting both clocks to now delays the first per-second tick in Update until a full
		// second has passed.
		curTime = GameManager.Instance.GetDateTimeNow();
		nextTime = GameManager.Instance.GetDateTimeNow();

		mDispatchType = -1;
		mDispatchScouterSlotIndex = -1;

		mainScouterList.Init();										// 스카우터 리스트 초기화, 이벤트 리스너 등록
		TransferMarketInit();

		if (null != ani_cardReflash)
		{
			ani_cardReflash.enabled = false;
		}
		
		mIsFreeRefreshEnabled = false;

		// 패널 포지션 이동 애니메이션 기본 셋팅 값
		bPlayAnimaintPanel = false;

		if (eff_ScoutOpen) eff_ScoutOpen.SetActive(false);
		if (eff_ScoutLevelUp) eff_ScoutLevelUp.SetActive(false);

		CheckTutorial();
	}
	
    /// <summary>
    /// Starts the transfer-market tutorial only when no tutorial is running and this category is
    /// launchable. It registers OnEnterTransferMarketCut for cut events and requests tutorial
    /// completion before starting scene 1. Returns true when started.
    /// </summary>
    bool CheckTutorial()
    {
    	bool isRunning = false;
        TutorialManager tutorialMgr = TutorialManager.Instance;
        if(tutorialMgr.isRunning() == false && tutorialMgr.isLaunchable(Tutorial.Category.TRANSFER_MARKET))
        {
            tutorialMgr.ClearReceiver();
            TutorialManager.Instance.afterEnterCut = OnEnterTransferMarketCut;
            TutorialManager.Instance.SetProperty(Tutorial.Category.TRANSFER_MARKET);
            Tutorial.RequestTutorialComplete(Tutorial.Category.TRANSFER_MARKET);
            Tutorial.Instance.StartScene(Tutorial.Category.TRANSFER_MARKET, 1);
            isRunning = true;
        }
        return isRunning;
    }
    
    void OnEndTransferMarketScene( int sceneNo )
	{
    }
    
    /// <summary>
    /// Scene 1 cut 2 opens the info popup for each card that is neither scouting nor scouted; each
    /// call replaces mSelectedPlayerItem, so the last such card stays selected. Cut 4 closes the
    /// popup.
    /// </summary>
    void OnEnterTransferMarketCut( int sceneNo, int cutNo )
	{
      if(sceneNo == 1)
      {
		if(cutNo == 2)
		{
		  foreach(PlayerScoutItem o in cardList)
		  {
		    if(!o.IsScouting && !o.IsScouted)
		    {
		    	PlayerCardClicked(o.gameObject);
		    }
		  }
		}
		else if(cutNo == 4)
		{
          popupMgr.ClosePopup();
		}
	  }
	}
	
  	public void TransferMarketTutorialRewardResult( bool success, int value )
	{
	}
	
	void OnLeaveTransferMarket()
	{
		// 리프레시 했으면 방출시킨다. (시간을 넘기지 않았으면 미리 방출시킨다.)
		if (mIsFreeRefreshEnabled)
		{
			List<System.Byte> slotIndexArr = new List<System.Byte>();
			slotIndexArr.Add((byte)0);

			NetManager.Instance.ScoutDispatch(null, 0, slotIndexArr);
		}
	}

	// Update is called once per frame
	void Update () {
		curTime = GameManager.Instance.GetDateTimeNow();
		// Uses the Seconds component of the difference; for example, 1.2 s after nextTime it is 1,
		// so the tick runs.
		if ((curTime - nextTime).Seconds > 0)
		{
			UpdateDispatchTime();

			foreach( PlayerScoutItem item in cardList ) {
				// Only cards whose scouting is still running need their remaining time and
				// instant-finish cost refreshed.
				if( item.IsScouting == false || item.IsScouted )
					continue;

				if( item.UpdateTime(curTime) == true ) {
					// When UpdateTime reports a change, the cash price for finishing now is
					// recomputed from the time left.
					item.SetCost_Cash(GetChaguBall_ScoutEnd(item.ScoutingFinishTime));
				}
			}

			nextTime = curTime;
		}

		// update scouter time
		for (int i = 0; i < MAX_SCOUT; i ++)
		{
			// Runs every frame, independent of the one-second tick.
			scouterInfo[i].Validate();
		}

		// 패널 애니메이션 진행
		UpdatePanelAnimation();
	}
	
#endregion //LIFECYCLE

#region UI
	/// <summary>
	/// Shows the time until GameManager's dispatch expiry as zero-padded hh:mm:ss, e.g. 1 h 5 m 9 s
	/// gives "01:05:09". Hours is a component, so whole days are not shown. At or past expiry it
	/// sets bRefreshClick so the refresh animates, sends the free refresh and cancels any open
	/// popup.
	/// </summary>
	void UpdateDispatchTime() {
		if (mIsFreeRefreshEnabled)
		{
			return;
		}

		TimeSpan time = GameManager.Instance.m_tExpiredTime - curTime;
		if( time.TotalSeconds <= 0.0 ) {
			lbDispatchTime.text = "00:00:00";
			mIsFreeRefreshEnabled = true;
			bRefreshClick = true;
			TryFreeRefresh();
			popupMgr.Click_Cancel();
		} else {
			string hour = time.Hours.ToString();
			string minute = time.Minutes.ToString();
			string second = time.Seconds.ToString();

			if( time.Hours < 10 )
				hour = string.Format("0{0}", time.Hours);
			if( time.Minutes < 10 )
				minute = string.Format("0{0}", time.Minutes);
			if( time.Seconds < 10 )
				second = string.Format("0{0}", time.Seconds);
			lbDispatchTime.text = string.Format("{0}:{1}:{2}", hour, minute, second);
		}
	}

	// 스카우터 슬롯에서 잘못 타격한 경우 무시한다.
	public void ClickScout(GameObject obj)
	{
		if (mainScouterList)
		{
			ScoutListItem item = obj.GetComponent<ScoutListItem>();
			if (item != null)
			{
				if (!item.Scouter.IsLocked)
				{
					if (!item.Scouter.IsHired)
					{
						// 미 고용 - 스카우트 고용 확인 팝업 오픈
						popupMgr.OpenPopup_AddPopup(item.Scouter.Index);
					}
					else
					{
						// 고용중
						if ((item.Scouter.IsLevelUp) && (item.Scouter.IsLevelUpSuccess))
							ReqScoutLevelUpEnd(item.Scouter.Index - 1, 1); // 성공체크 타입
						else popupMgr.OpenPopup_ScouterInfo(item.Scouter);
					}
				}
				else
				{
					Debug.Log("OpenScout : " + item.Scouter.Index);
					popupMgr.OpenPopup_LockPopup(item.Scouter.Index);
				}
			}
		}
	}

	/// <summary>
	/// bRefreshClick is set first so the later dispatch result animates; with under 10 minutes to
	/// expiry, e.g. 9.5, the time warning is shown instead of the refresher choice.
	/// </summary>
	public void ClickRefresh()
	{
		bRefreshClick = true;
		// 만료 10분전에는 팝업 보여 주지 않는다.
		if ((GameManager.Instance.m_tExpiredTime - curTime).TotalMinutes < 10)
		{
			popupMgr.OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.TIMEWARNING);
		}
		else popupMgr.OpenPopup_SelectRefresher();
	}

	/// <summary>
	/// Only runs while a free refresh is pending; it uses dispatch type 0 on slot 0.
	/// </summary>
	public void TryFreeRefresh()
	{
		if (mIsFreeRefreshEnabled)
		{
			// back ground process (no care about result)
			mDispatchType = 0;
			mDispatchScouterSlotIndex = 0;
			reqDispatch();
		}
	}

	/// <summary>
	/// Sends a one-element slot list and raises the collider box and loading panel; on the animated
	/// path DispatchEndEffect closes both.
	/// </summary>
	public void reqDispatch()
	{
		// 방출타입과 방출 대상 카는 스카우터 슬롯 인덱스가 있어야 한다.
		if (mDispatchType != -1 && mDispatchScouterSlotIndex != -1)
		{
			List<System.Byte> slotIndexArr = new List<System.Byte>();
			slotIndexArr.Add((byte)mDispatchScouterSlotIndex);

			NetManager.Instance.ScoutDispatch(DispatchRefresh, (byte)mDispatchType, slotIndexArr);
			ReceiveCheckOn();
			SceneManager.Instance.OpenBaseLoadingPanel();
		}
	}
	/// <summary>
	/// On success it first snaps the panel to its origin so the animation starts from a known
	/// position. A free refresh (type 0) is logged with zeros; other types log the one-based slot
	/// and the saved dispatch cost.
	/// </summary>
	public void DispatchRefresh(bool success, int value)
	{
		if (success)
		{
			// 패널이 리셋 안되어 있으면 일단 원위치 시킨다.
			cardPanel.MoveRelative(-cardPanel.transform.localPosition);
			cardPanel.ResetPosition();
            cardGrid.Reposition();
			
			if( bRefreshClick ) {
				// 이펙트 실행 후 변경
				StartCoroutine(DispatchStartEffect());
			} else {
				TransferMarketReset(true);
			}

	        #region FenretoLog
	        if (mDispatchType != 0)        // 무료갱신은 제외
            {
		        FenretoLogManager.Instance.ScoutDispatch(mDispatchType, mDispatchScouterSlotIndex + 1, saveFinalDispatchCost);
			}
			else
			{
				FenretoLogManager.Instance.ScoutDispatch(mDispatchType, 0, 0);
            }
			#endregion

			bRefreshClick = false;
		}	
	}

	// 신규 영입 에정 카드 에니매이션 처리
	IEnumerator DispatchStartEffect() {
		if( ani_cardReflash == null ) {
			yield return null;
			yield break;
		}
		
		string EffectPlayName = string.Format("obj_Ef_Card06");
		
		// 패널 애니메이션 처리
		cardPanel.MoveRelative(new Vector3(-(GameManager.Instance.m_cScout_List.Count * 218), 0, 0));
		
		ani_cardReflash.enabled = true;
		ani_cardReflash.Play(EffectPlayName, 0, 0f);

		// 방출하기 사운드
		SoundManager.Instance.PlaySound(1384, 0, 1f, false, 0f);
		
		yield return new WaitForSeconds(0.5f);
		
		TransferMarketReset(false);
		
		fTempTime = 0;
		fOffSet = 0;
		fTempMove = 0;
		fBasicPoint = -cardPanel.transform.localPosition.x; 
		
		yield return new WaitForSeconds (1.5f);
		
		bPlayAnimaintPanel = true;
	}	

	// 패널 에니매이션 진행, 완료시까지 반복
	void UpdatePanelAnimation () {
		if( bPlayAnimaintPanel == false )
			return;
		
		// t climbs at 1/fAnimationTime per second, i.e. by 2 each second with the 0.5 s setting;
		// Lerp clamps it at 1.
		fTempTime += Time.deltaTime / fAnimationTime;
		fTempMove = Mathf.Lerp(0, fBasicPoint, fTempTime);
		fOffSet += fTempMove;
		
		if( fOffSet >= fBasicPoint ) {
			DispatchEndEffect();	
		} else {
			cardPanel.MoveRelative(new Vector3(fTempMove, 0, 0));
		}
		
	}
	
	// 에니매이션 종료, 포지션,플레그 초기화
	void DispatchEndEffect() {	
		// 신규 영입 카드 패널 처리.
		cardPanel.MoveRelative(-cardPanel.transform.localPosition);
		cardPanel.ResetPosition();
        cardGrid.Reposition();
		
		bPlayAnimaintPanel = false;
		mIsFreeRefreshEnabled = false;

		ReceiveCheckOff();
		SceneManager.Instance.CloseBaseLoadingPanel();
	}
	
	// 스카우트 리스트 클릭.
	public void PlayerCardClicked(GameObject obj)
	{
		PlayerScoutItem item = obj.GetComponent<PlayerScoutItem>();
		if (item != null)
		{
			mSelectedPlayerItem = item;

			if (item.IsScouted)
			{
				// 이미 스카우트 완료된 카드면.
				// 다른 팝업을 보여준다.(r_ansferEndPopup)
				popupMgr.OpenPopup_Ransfersuccess(false);
			}
			else if (item.IsScouting)
			{
				// 스카우트가 진행중인 카무면 스카우트 정보 팝업을 보여준다.
				popupMgr.OpenPopup_PlayerInfomation(true);
			}
			else
			{
				// 일반 카드면 영입할지 확인하는 팝업을 보여준다.
				popupMgr.OpenPopup_PlayerInfomation(false);
			}
		}
	}

	public void reqScout()
	{
		if (mSelectedPlayerItem)
		{
			// SelectedScouterNumber is one-based; 0 or less gives a negative slot and no request.
			int scouterSlot = (popupMgr.selectScouterPopup.SelectedScouterNumber - 1);
			if (scouterSlot >= 0)
			{
				NetManager.Instance.StartScout(Scout, (byte)mSelectedPlayerItem.PlayerSlotIndex, mSelectedPlayerItem.PlayerCardIndex, (byte)scouterSlot);
				ReceiveCheckOn();
			}
		}
	}
	/// <summary>
	/// Looks the scouter up again from the popup selection so the log records the discounted cost
	/// and time that applied.
	/// </summary>
	public void Scout(bool success, int value)
	{
		if (success)
		{
			ScouterInfo info = scouterInfo[popupMgr.selectScouterPopup.SelectedScouterNumber - 1];

			#region FenretoLog			
			FenretoLogManager.Instance.TryRecruit(mSelectedPlayerItem.PlayerCardIndex, popupMgr.selectScouterPopup.SelectedScouterNumber, GetScoutingCost(info, mSelectedPlayerItem.ScoutingCost), GetScoutingTime(info, mSelectedPlayerItem.ScoutingTime));
			#endregion			

			TransferMarketReset(true);

			ReceiveCheckOff();
		}
	}

	/// <summary>
	/// FindFirstNonHiredScouterSlot returns -1 when every slot is hired, and then no request is
	/// sent.
	/// </summary>
	public void reqAddScout()
	{
		int index = FindFirstNonHiredScouterSlot();
		if (index >= 0)
		{
			NetManager.Instance.AddScout(AddScout, (byte)index);
			ReceiveCheckOn();

			if (eff_ScoutOpen) eff_ScoutOpen.SetActive(false);
        }
	}
	/// <summary>
	/// HireNextScouter marks the first unhired slot and returns its one-based number. The open
	/// effect shows only for slot 2 and up, at x = (hired-1)*150+102; for example, slot 3 gives
	/// 402.
	/// </summary>
	public void AddScout(bool success, int value)
	{
		if (success)
		{
			// 고용 자고 정보 갱신하고 팝업 닫는다.
			GameManager.Instance.UpdateTopBar();
			int hired = HireNextScouter();
			ReceiveCheckOff();

			if (hired > 1)
			{
				if (eff_ScoutOpen)
				{
					eff_ScoutOpen.SetActive(true);
					eff_ScoutOpen.transform.localPosition = new Vector3((hired - 1) * 150 + 102, -85, 0);
					SoundManager.Instance.PlaySound(1386, 0, 1f, false, 0f);
				}
			}

			#region FenretoLog
			FenretoLogManager.Instance.AddScout(hired, mainScouterList.ItemList[hired - 1].Gold);
			#endregion
		}
	}

	/// <summary>
	/// Type 0 is sent without a capacity check. Types 1 and 2 need free card room, and type 1 is
	/// answered by ScoutEnd while any other type is answered by ScoutImmediatelyEnd. When full: if
	/// the limit plus 50 would exceed 200 (e.g. 160+50), a localized notice is shown; otherwise the
	/// EnoughPlayerCardSlot popup opens.
	/// </summary>
	public void reqScoutEnd(byte scoutType)
	{
		// 스카우트 완료 요청
		if ( mSelectedPlayerItem )
		{
			saveScoutEndType = scoutType;
			if (scoutType == 0) {
				NetManager.Instance.EndScout(ScoutEnd, scoutType, (byte)mSelectedPlayerItem.ScouterSlotIndex, mSelectedPlayerItem.PlayerCardIndex);
				ReceiveCheckOn();
			} else if( CheckMaxPlayerSlot() == false ) {
				if (scoutType == 1)
				{
					NetManager.Instance.EndScout(ScoutEnd, scoutType, (byte)mSelectedPlayerItem.ScouterSlotIndex, mSelectedPlayerItem.PlayerCardIndex);
				}
				else
				{
					NetManager.Instance.EndScout(ScoutImmediatelyEnd, scoutType, (byte)mSelectedPlayerItem.ScouterSlotIndex, mSelectedPlayerItem.PlayerCardIndex);
				}
				ReceiveCheckOn();
			} else {
				// 선수 카드만 체크함.
				if (GameManager.Instance.myLimitPlayerSlot.v + 50 > 200)
				{
					string message = GameManager.Instance.GetLocalizationSystemTxt(1725);
					OpenNoticePopup(message);
				}
				else popupMgr.OpenPopup_EnoughPlayerCardSlot();
			}
		}
	}
	/// <summary>
	/// Type 1 is logged as a finished recruit and may be broadcast; any other type is logged as a
	/// cancel. The scouter is freed explicitly because TransferMarketReset only ever marks scouters
	/// as working.
	/// </summary>
	public void ScoutEnd(bool success, int value)
	{
		if (success)
		{
			#region FenretoLog
			if (saveScoutEndType == 1)
			{
				FenretoLogManager.Instance.TryRecruitEnd(mSelectedPlayerItem.PlayerCardIndex, mSelectedPlayerItem.ScouterSlotIndex+1, saveScoutEndType);
				IsCheckBroadcastNotiMessage();
			}
			else
			{
				FenretoLogManager.Instance.CancelRecruit(mSelectedPlayerItem.PlayerCardIndex, mSelectedPlayerItem.ScouterSlotIndex+1);
			}
			#endregion
			
			SetScouterWorking(mSelectedPlayerItem.ScouterSlotIndex, false);
			TransferMarketReset(true);

			ReceiveCheckOff();
		}
	}
	/// <summary>
	/// The broadcast check and SetScouterWorking read mSelectedPlayerItem, so they must run before
	/// TransferMarketReset clears it.
	/// </summary>
	public void ScoutImmediatelyEnd(bool success, int value)
	{
		if (success)
		{
			#region FenretoLog
			FenretoLogManager.Instance.TryRecruitEnd(mSelectedPlayerItem.PlayerCardIndex, mSelectedPlayerItem.ScouterSlotIndex+1, saveScoutEndType, Instance.GetScoutingCost(mSelectedPlayerItem.Scouter, mSelectedPlayerItem.ScoutingCost));
			#endregion
			
			// 영입 카드 완료처리 - 스카우트 완료 됨으로 카드 셋팅값 변경
			popupMgr.OpenPopup_Ransfersuccess(false);
			IsCheckBroadcastNotiMessage();

			SetScouterWorking(mSelectedPlayerItem.ScouterSlotIndex, false);
			TransferMarketReset(true);

			ReceiveCheckOff();
		}
	}

	/// <summary>
	/// Uses the manager or player table by card type; grade 5 and up is broadcast with the local
	/// user's id, and above 6 is flagged special (grade 6 is not special, grade 7 is).
	/// </summary>
	public void IsCheckBroadcastNotiMessage()
	{
		if (mSelectedPlayerItem.IsManager)
		{
			GameManager.ManagerCardTable selectedCardTable = GameManager.Instance.GetManagerTableData(mSelectedPlayerItem.PlayerCardIndex);
			if (null != selectedCardTable && selectedCardTable.grade >= 5)
			{
				bool isSpecial = selectedCardTable.grade > 6;
				//Report to all users that you've received a card.
				ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, selectedCardTable.index, 3, isSpecial);
			}
		}
		else
		{
			GameManager.PlayerCard selectedCardTable = GameManager.Instance.GetPlayerCardTable(mSelectedPlayerItem.PlayerCardIndex);
			if (null != selectedCardTable && selectedCardTable.grade >= 5)
			{
				bool isSpecial = selectedCardTable.grade > 6;
				//Report to all users that you've received a card.
				ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, selectedCardTable.index, 3, isSpecial);
			}
		}
	}

	// scoutSlot : (Client Index)
	public void ReqScoutLevelUp(int scoutSlot)
	{
		if (scoutSlot >= 0)
		{
			NetManager.Instance.LevelUpScout(ScoutLevelUp, scoutSlot);
			ReceiveCheckOn();
		}
	}
	public void ScoutLevelUp(bool success, int value)
	{
		// 레벨업 요쳥 성공 - 탑바 갱신
		if (success)
		{
			GameManager.Instance.UpdateTopBar();
			ReceiveCheckOff();
		}
	}
	
	/// <summary>
	/// The type and completion cost are saved before the request because ScoutLevelUpEnd and the
	/// logging in IsSetScoutLevelUp run later.
	/// </summary>
	public void ReqScoutLevelUpEnd(int scoutSlot, int type)
	{
		if (scoutSlot >= 0)
		{
			if (eff_ScoutLevelUp) eff_ScoutLevelUp.SetActive(false);
			saveScoutEndType = type;
			saveScoutLevelUpCost = popupMgr.scoutInfoPopup.CompletionCost;

			NetManager.Instance.LevelUpScoutEnd(ScoutLevelUpEnd, scoutSlot, type);
			ReceiveCheckOn();
		}
	}
	public void ScoutLevelUpEnd(bool success, int value)
	{
		if (success)
		{
			// 스카우트 레벨업 완료 사운드
			SoundManager.Instance.PlaySound(1396, 0, 1f, false, 0f);

			GameManager.Instance.UpdateTopBar();
			ReceiveCheckOff();
		}
	}
	/// <summary>
	/// Applies the server's level data for the slot, passing levelUpEnd as SetScouterLevel's
	/// levelUp flag. When false, it shows the level-up effect at x = slot*150+102 and logs
	/// ScoutLevelEnd, adding the saved cost unless the type was 1. When true, it logs ScoutLevelUp
	/// with the next level's price.
	/// </summary>
	public void IsSetScoutLevelUp(int scoutSlot, bool levelUpEnd = false)
	{
		PktStruct.SCOUTER_INFO info = GameManager.Instance.m_cScoutInfo_List[scoutSlot];
		SetScouterLevel(scoutSlot, levelUpEnd, info.m_nLevel, info.m_tLevelUpCompleteDate);


		// 레벨업 요청
		if (levelUpEnd == false)
		{
			// 라틴성 셋팅
			if (scoutSlot >= 0)
			{
				if (eff_ScoutLevelUp)
				{
					eff_ScoutLevelUp.SetActive(true);
					eff_ScoutLevelUp.transform.localPosition = new Vector3(scoutSlot * 150 + 102, -85, 0);
				}
			}

			#region FenretoLog
			if (saveScoutEndType == 1)
			{
				FenretoLogManager.Instance.ScoutLevelEnd(scoutSlot + 1, info.m_nLevel, saveScoutEndType);
			}
			else
			{
				FenretoLogManager.Instance.ScoutLevelEnd(scoutSlot + 1, info.m_nLevel, saveScoutEndType, saveScoutLevelUpCost);
			}
		}
		else
		{
			FenretoLogManager.Instance.ScoutLevelUp(scoutSlot + 1, info.m_nLevel, scouterInfo[scoutSlot].nextTableData.priceLevelUp);
			#endregion
		}
	}
#endregion //UI

#region etc
	// 스카우트 시 플레이어 카드슬롯 확이히교 장수를 맞춰 리턴한다.
	public bool CheckMaxPlayerSlot()
	{
		// 스카우트 시 매지져, 선수 카드가 가득 차면 안됨.
		int curPlayerCount = GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count + 1;	// +1은 선수 방출 대기 중 포함
		if (curPlayerCount <= GameManager.Instance.myLimitPlayerSlot.v + 12)
			return false;

		return true;
	}
	
	/// <summary>
	/// Hires m_nScouterCount scouters in slot order, each unlocking the next, before the reset so
	/// card setup sees the hired slots. Then it starts the countdown, which may mark a free refresh
	/// as pending.
	/// </summary>
	public void TransferMarketInit() {
		#region InitScouterData
		for (int i = 0; i < GameManager.Instance.m_nScouterCount; i ++)
		{
			HireNextScouter();
		}
		#endregion

		TransferMarketReset();

		#region InitOpposite
		// 리프레시 시간 초기화
		UpdateDispatchTime();
		TryFreeRefresh();
		#endregion
	}
	
	/// <summary>
	/// Clears the selection and applies the server's scouter levels. It fills cardList first with
	/// cards in progress, using the scout-list position as the card slot, then with available cards
	/// numbered from 0, and disables the rest. cardList needs at least as many entries as both
	/// lists together; codes above 200000000 are treated as manager cards.
	/// </summary>
	public void TransferMarketReset(bool bReposition = true) {
		mSelectedPlayerItem = null;
		
		int cardSlotCount = cardList.Count;
		int index = 0;

		// set according to scouter data.
		foreach (PktStruct.SCOUTER_INFO scouter in GameManager.Instance.m_cScoutInfo_List)
		{
			SetScouterLevel(scouter.m_nSlot, scouter.IsInLevelUpProcees(), scouter.m_nLevel, scouter.m_tLevelUpCompleteDate);
		}

		GameManager.ManagerCardTable manager;
		GameManager.PlayerCard mainScout;

		index = 0;
		foreach (PktStruct.SCOUT_CARD obj in GameManager.Instance.m_cScout_List) {
			if (obj.m_nCode > 200000000)
			{
				manager = GameManager.Instance.GetManagerTableData(obj.m_nCode);

				cardList[index].SetScoutingTime(manager.transferTime);
				cardList[index].SetPlayerCard(obj.m_nCode, index, true);
			}
			else
			{
				mainScout = GameManager.Instance.GetPlayerCardTable(obj.m_nCode);

				cardList[index].SetScoutingTime(mainScout.transferTime);
				cardList[index].SetPlayerCard(obj.m_nCode, index, false);
			}

			// Cash price for finishing now, from the time left before m_tCompleteDate.
			cardList[index].SetCost_Cash(GetChaguBall_ScoutEnd(obj.m_tCompleteDate));

			cardList[index].SetScoutingFinishTime(obj.m_tCompleteDate);
			cardList[index].SetScouting(obj.m_nSlot);
			cardList[index].SetCost_CancelCost(obj.m_nCost);

			// Marks the scouter named by the card's slot as busy; out-of-range slots are ignored.
			SetScouterWorking(obj.m_nSlot, true);
			
			++ index;
		}
		
		// Available cards get their own numbering from 0, separate from the cardList position.
		int normIndex = 0;
		foreach( int obj in GameManager.Instance.m_nPlayerIndexCard ) {
			if (obj > 200000000)
			{
				GameManager.ManagerCardTable managerTable = GameManager.Instance.GetManagerTableData(obj);

				cardList[index].SetCost_Gold(managerTable.price);

				cardList[index].SetScoutingTime(managerTable.transferTime);
				cardList[index].SetPlayerCard(obj, normIndex ++, true);
			}
			else
			{
				GameManager.PlayerCard playerTable = GameManager.Instance.GetPlayerCardTable(obj);

				cardList[index].SetCost_Gold(playerTable.price);

				cardList[index].SetScoutingTime(playerTable.transferTime);
				cardList[index].SetPlayerCard(obj, normIndex ++, false);
			}

			// Available cards carry no cancel cost.
			cardList[index].SetCost_CancelCost(0);

			++index;
		}

		for (;index < cardList.Count; ++index) {
			cardList[index].SetEnable(false);
		}
		
		GameManager.Instance.UpdateTopBar();

		if (bReposition)
		{
			// 패널이 리셋 안되어 있으면 일단 원위치 시킨다.
			cardPanel.MoveRelative(-cardPanel.transform.localPosition);
			cardPanel.ResetPosition();
            cardGrid.Reposition();
        }
	}

	/// <summary>
	/// Activated while a request is outstanding; ReceiveCheckOff deactivates it, and both tolerate
	/// a missing object.
	/// </summary>
	void ReceiveCheckOn()
	{
		if (objReceiveColliderBox != null)
		{
			objReceiveColliderBox.SetActive(true);
		}
	}
	void ReceiveCheckOff()
	{
		if (objReceiveColliderBox != null)
		{
			objReceiveColliderBox.SetActive(false);
		}
	}

	/// <summary>
	/// Instantiates the notice prefab once under this object's parent and reuses the cached
	/// component afterwards.
	/// </summary>
	private void OpenNoticePopup(string message)
	{
		if (noticePopup == null)
		{
			GameObject noticeObj = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NoticePopupPanel"), Vector3.zero, Quaternion.identity) as GameObject;
			if (noticeObj != null)
			{
				noticeObj.transform.parent = base.gameObject.transform.parent;
				noticeObj.transform.localPosition = Vector3.zero;
				noticeObj.transform.localScale = Vector3.one;
			}
			noticePopup = noticeObj.GetComponent<NoticePopup>();
		}
		noticePopup.OpenPopup(message);
	}
#endregion

#region SCOUTER

	public void CilckTimeTips() {
		timeTips.OpenFixingTips(2f);
	}

	/// <summary>
	/// Remaining seconds are truncated (e.g. 90.7 gives 90); zero or negative time costs nothing.
	/// The level-up variant below differs only in the formula type.
	/// </summary>
	public int GetChaguBall_ScoutEnd(DateTime completeDate) {
		int elapsedTime = (int)(completeDate - curTime).TotalSeconds;
		if (elapsedTime > 0) {
			return GameManager.Instance.GetInitImmediatelyCompleteFormula(1, elapsedTime);
		}
		return 0;
	}

	public int GetChaguBall_ScoutLevelUpEnd(DateTime completeDate) {
		int elapsedTime = (int)(completeDate - curTime).TotalSeconds;
		if (elapsedTime > 0) {
			return GameManager.Instance.GetInitImmediatelyCompleteFormula(6, elapsedTime);
		}
		return 0;
	}
	
	/// <summary>
	/// Checks slots in order and returns the zero-based slot of the first hired scouter that is
	/// neither working nor levelling. Otherwise it returns -1 if any slot is unhired and -2 if all
	/// are hired, e.g. hired-busy, hired-busy, unhired gives -1.
	/// </summary>
	public int FindFirstIdleScouterSlot()
	{
		// 미 고용인 스키우터가 존재하면 -1 return
		// 모두 고용중이면 -2 return
		int index = -2;

		// 우선순위는 1,2,3,4,5 임으로 순서대로 체크한다.
		foreach (ScouterInfo info in scouterInfo)
		{
			if (!info.IsHired) index = -1;
			
			if (info.IsHired && !info.IsWorking && !info.IsLevelUp)
			{
				return info.Index - 1;
			}
		}
		return index;
	}

	public void SetScouterWorking(int arrIdx, bool working)
	{
		// 파라메터 인덱스는 Clinet의 index이다.
		if (arrIdx < 0 || arrIdx >= MAX_SCOUT) return;
		scouterInfo[arrIdx].SetWorking(working);
	}

	public void SetScouterLevel(int arrIdx, bool levelUp, int level, DateTime endTime)
	{
		// 파라메터 인덱스는 Clinet의 index이다.
		if (arrIdx < 0 || arrIdx >= MAX_SCOUT) return;
		scouterInfo[arrIdx].SetLevelUp(levelUp, level, endTime);
	}

	/// <summary>
	/// Returns the zero-based slot of the first unhired scouter, or -1 when all are hired.
	/// </summary>
	public int FindFirstNonHiredScouterSlot() {
		// cache된 정보를 이용하여 고용되지 않은 첫좌석 인덱스 리턴
		foreach (ScouterInfo info in scouterInfo) {
			if (!info.IsHired) {
				return info.Index - 1;
			}
		}
		return -1;
	}

	// return : clietn slot index. ( 1 <= i <= 5 )
	public int HireNextScouter() {
		for (int i = 0; i < MAX_SCOUT; i ++) {
			ScouterInfo info = scouterInfo[i];
			if (!info.IsHired) {
				// lock 해지
				if (info.Index < MAX_SCOUT) {
					scouterInfo[i+1].SetLocked(false); // 다음 스카우터 lock 해지. 항상 				
				}
				
				info.SetHired();
				return info.Index;
			}
		}
		return 0;
	}

	// return refreshing cost apply percentage discount
	public int GetRefreshingCost(int originalCost, int scouterSlotIndex, int level) {
		GameManager.ScouterTable table = GetScoutingTableData(scouterSlotIndex, level);
		if (null == table) return originalCost;

		if (1 == table.type[0]) {
			return originalCost - Mathf.FloorToInt(originalCost * (table.value[0] / 100f));
		}
		return originalCost;
	}
	public int GetRefreshingCost(ScouterInfo info, int originalCost) {
		return GetRefreshingCost(originalCost, info.Index, info.Level);
	}

	// return refreshing time apply percentage discount
	public int GetScoutingTime(int originalTime_sec, int scouterSlotIndex, int level) {
		GameManager.ScouterTable table = GetScoutingTableData(scouterSlotIndex, level);
		if (null == table) return originalTime_sec;

		if (2 == table.type[0]) {
			return Mathf.FloorToInt(originalTime_sec * ( 1 - (table.value[0] / 100f) ));
		}
		return originalTime_sec;
	}
	public int GetScoutingTime(ScouterInfo info, int originalTime_sec) {
		return GetScoutingTime(originalTime_sec, info.Index, info.Level);
	}

	/// <summary>
	/// Type 8 discounts the scouting cost the same way the refresh cost is discounted.
	/// </summary>
	public int GetScoutingCost(int originalCost, int scouterSlotIndex, int level) {
		GameManager.ScouterTable table = GetScoutingTableData(scouterSlotIndex, level);
		if (null == table) return originalCost;

		if (8 == table.type[0]) {
			return originalCost - Mathf.FloorToInt(originalCost * (table.value[0] / 100f));
		}
		return originalCost;
	}
	public int GetScoutingCost(ScouterInfo info, int originalCost) {
		return GetScoutingCost(originalCost, info.Index, info.Level);
	}

	/// <summary>
	/// Returns null when GameManager supplies no table, which makes the callers keep the original
	/// value.
	/// </summary>
	private GameManager.ScouterTable GetScoutingTableData(int scouterSlotIndex, int level) {
		GameManager.ScouterTable table = null;
		GameManager.Instance.GetScouterTable(scouterSlotIndex, level, out table);
		return table;
	}

#endregion
	
}
