/*
 * Keeps a newest-first list of match events and shows it as a dock. Entry 0 goes on a main card
 * and the next entries on eight card slots, with a combo counter and a typewriter-style announcer
 * line beside them. InsertNewCard is the entry point: it prepends an event, then either rebuilds
 * every slot with a slide-in tween through UpdatePlayerList or, while the row is scrolled,
 * refreshes only the main card. Update lets the player drag the row once there are more than eight
 * events, and UpdateMovePlayerList refills the slots for the scroll position. Announcements run as
 * coroutines that take turns through the shared bAnnounceOn flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PacketLib;

public class TimeLineDock : MonoBehaviour {
	static TimeLineDock _instance = null;
	/// <summary>
	/// Resolved on first use from the TimeLineDock component on the scene object named UIManager;
	/// OnDestroy clears the cache so a later access looks it up again.
	/// </summary>
	public static TimeLineDock Instance
	{
		get{ 
			if(_instance == null)
			{
				GameObject loginObj = GameObject.Find("UIManager");
				_instance = loginObj.GetComponent<TimeLineDock>();
				return _instance;
			}
			else
				return _instance;
		}
	}
	
	/// <summary>
	/// 0 shows the three timeline docks and 1 shows the tactics dock; ClickChangeTimeLine flips the
	/// value before applying it, so setting 1 and then calling it ends with the timeline visible.
	/// </summary>
	private int showType;
	public GameObject[] hideObjectsForResultView = new GameObject[2];
	public GameObject tacticsDockParentObj;
	public GameObject timelineDockParentObj1;
	public GameObject timelineDockParentObj2;
	public GameObject timelineDockParentObj3;
	public bool bAnnounceOn;
	/// <summary>
	/// Set while a forced text announcement plays; while it is set, Announce(string) neither
	/// replaces the label nor stops the running coroutine.
	/// </summary>
	bool bSetForceAnnounceMent;

	/// <summary>
	/// Offsets added to an AnnounceMentType to build the announcement table key, chosen by the
	/// announcer gender option.
	/// </summary>
	int manType = 100;
	int womanType = 200;

	public CardBase playerMainCardBase;
	public CardBaseGlobal playerMainCardBaseGolbal;
	public UILabel timeMainLabel;
	public UILabel actionMainLabel;
	public GameObject playerCardParentObj;
	/// <summary>
	/// The CardBase slots are used outside BATTLE_MINIMAP_MODE and the CardBaseGlobal ones inside
	/// it; timeLabel, actionLabel and stateSprite are shared by both sets and indexed the same way.
	/// </summary>
	public CardBase[] playerCardBase = new CardBase[8];
	public CardBaseGlobal[] playerCardBaseGolbal = new CardBaseGlobal[8];
	public UILabel[] timeLabel = new UILabel[8];
	public UILabel[] actionLabel = new UILabel[8];
	public UISprite baseStateSprite;
	public UISprite[] stateSprite = new UISprite[8];
	public GameObject dragObj;
	public Camera nguiCamera;

	public GameObject selectLineObj;
	public UISprite announceGenderSprite;
	public UILabel announceLabel;
	public UISprite actionNameSprite;
	public UILabel[] actionNameLabel = new UILabel[2];

	public GameObject baseComboObj;
	/// <summary>
	/// Combo displays now on screen; InsertNewCard reuses element 0 and sends all of them back to
	/// comboPoolList when a player's streak ends.
	/// </summary>
	List<ComboInfo> comboPlayList = new List<ComboInfo>();
	List<ComboInfo> comboPoolList = new List<ComboInfo>();

	/// <summary>
	/// Newest first: index 0 is on the main card, and indices 1 to 8 fill the slots when the row is
	/// not scrolled.
	/// </summary>
	List<TimeLineInfo> timeLineInfoList = new List<TimeLineInfo>();
	/// <summary>
	/// Resting local position of the slot row; drag clamping and the slide-in tween both return the
	/// row to it.
	/// </summary>
	Vector3 playerCardParentObjBasePos;
	bool bDrag;
	/// <summary>
	/// True while the row is scrolled away from its resting offset; InsertNewCard then skips
	/// rebuilding the slots so the cards in view don't jump.
	/// </summary>
	bool bNotBasePos;
	Vector3 dragStartMousePos;
	/// <summary>
	/// Scroll offset in reference pixels, from 0 (newest entries) down to minus one card width for
	/// each entry beyond eight.
	/// </summary>
	float dragPanelDragOffsetX;
	/// <summary>
	/// Distance between the first two slots, used as one card step for scrolling and for the
	/// slide-in animation.
	/// </summary>
	float oneCardOffsetX;
	/// <summary>
	/// Last play state seen by Update, so the first-half reset runs once per transition.
	/// </summary>
	MiniMapPlay.InPlay prePlayType;

	void Start () {
		// Because ClickChangeTimeLine toggles first, starting from 1 leaves the timeline docks
		// shown and the tactics dock hidden.
		showType = 1;
		ClickChangeTimeLine();
		
		selectLineObj.SetActive(false);
		actionNameSprite.gameObject.SetActive(false);
		actionNameLabel[0].gameObject.SetActive(false);
		actionNameLabel[1].gameObject.SetActive(false);
		// Option value 1 picks the second announcer sprite; AnnounceMent reads the same option,
		// where 0 selects manType keys.
		if(GameManager.Instance.gameOption.gameAnnounce == 1)
		{
			announceGenderSprite.spriteName = "announcer2";
		}
		else
		{
			announceGenderSprite.spriteName = "announcer1";
		}
		
		// Captured before any drag or tween moves the row.
		playerCardParentObjBasePos = playerCardParentObj.transform.localPosition;
		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			oneCardOffsetX = playerCardBase[1].transform.localPosition.x - playerCardBase[0].transform.localPosition.x;
		else
			oneCardOffsetX = playerCardBaseGolbal[1].transform.localPosition.x - playerCardBaseGolbal[0].transform.localPosition.x;
		// Each clickable card gets a TimeLineDockCardButton back-reference and a UIButtonMessage
		// that sends ClickCard to the card's own object on click; myIndex starts at 0 and is set
		// again whenever a slot is filled.
		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			TimeLineDockCardButton timeLineDockCardButton = playerMainCardBase.gameObject.AddComponent<TimeLineDockCardButton>();
			timeLineDockCardButton.timelineDock = this;
			timeLineDockCardButton.myIndex = 0;
			UIButtonMessage playerMainCardBaseButtonMessage = playerMainCardBase.GetComponent<UIButtonMessage>();
			playerMainCardBaseButtonMessage.target = playerMainCardBase.gameObject;
			playerMainCardBaseButtonMessage.functionName = "ClickCard";
			playerMainCardBaseButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
		}
		else
		{
			TimeLineDockCardButton timeLineDockCardButton = playerMainCardBaseGolbal.gameObject.AddComponent<TimeLineDockCardButton>();
			timeLineDockCardButton.timelineDock = this;
			timeLineDockCardButton.myIndex = 0;
			UIButtonMessage playerMainCardBaseButtonMessage = playerMainCardBaseGolbal.GetComponent<UIButtonMessage>();
			playerMainCardBaseButtonMessage.target = playerMainCardBaseGolbal.gameObject;
			playerMainCardBaseButtonMessage.functionName = "ClickCard";
			playerMainCardBaseButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
		}

		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			for(int i = 0; i < playerCardBase.Length; i++)
			{
				TimeLineDockCardButton timeLineDockCardButton = playerCardBase[i].gameObject.AddComponent<TimeLineDockCardButton>();
				timeLineDockCardButton.timelineDock = this;
				timeLineDockCardButton.myIndex = 0;
				UIButtonMessage playerCardBaseButtonMessage = playerCardBase[i].GetComponent<UIButtonMessage>();
				playerCardBaseButtonMessage.target = playerCardBase[i].gameObject;
				playerCardBaseButtonMessage.functionName = "ClickCard";
				playerCardBaseButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
			}
		}
		else
		{
			for(int i = 0; i < playerCardBaseGolbal.Length; i++)
			{
				TimeLineDockCardButton timeLineDockCardButton = playerCardBaseGolbal[i].gameObject.AddComponent<TimeLineDockCardButton>();
				timeLineDockCardButton.timelineDock = this;
				timeLineDockCardButton.myIndex = 0;
				UIButtonMessage playerCardBaseButtonMessage = playerCardBaseGolbal[i].GetComponent<UIButtonMessage>();
				playerCardBaseButtonMessage.target = playerCardBaseGolbal[i].gameObject;
				playerCardBaseButtonMessage.functionName = "ClickCard";
				playerCardBaseButtonMessage.trigger = UIButtonMessage.Trigger.OnClick;
			}
		}

		// Starting at zero makes the first drag read the row's actual offset from its current
		// position.
		dragPanelDragOffsetX = 0f;
		UpdatePlayerList();
	}

	void OnDestroy()
	{
		_instance = null;
	}

	void Update()
	{
		MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;
		// Fires only on the frame the minimap play state changes to FIRST_HALF, switching the dock
		// back to the timeline view.
		if(miniMapPlay != null && miniMapPlay.playState == MiniMapPlay.InPlay.FIRST_HALF && prePlayType != miniMapPlay.playState)
		{
			prePlayType = miniMapPlay.playState;
			showType = 1;
			ClickChangeTimeLine();
		}

		// Dragging is only possible once there are more entries than slots.
		if(timeLineInfoList.Count > 8)
		{
			if(!bDrag)
			{
				if(Input.GetMouseButtonDown(0))
				{
					Ray ray = nguiCamera.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					// The drag starts only when the press ray from the NGUI camera hits dragObj's
					// collider within 1000 units.
					if(dragObj.collider.Raycast(ray, out hit, 1000f))
					{
						bDrag = true;
						dragStartMousePos = Input.mousePosition;

						if(dragPanelDragOffsetX == 0f)
						{
							dragPanelDragOffsetX = playerCardParentObjBasePos.x - playerCardParentObj.transform.localPosition.x;
						}

						// Removing a running slide-in tween keeps it from fighting the drag for
						// the row's position.
						iTween iTweenScript = playerCardParentObj.GetComponent<iTween>();
						if(iTweenScript != null)
						{
							iTweenScript.enabled = false;
							Destroy(iTweenScript);
						}
					}
				}
			}
			else
			{
				if(Input.GetMouseButton(0))
				{
					// 드래그 패널은 항상 같은 카드 노래시간에 정지해 있어야 한다
					Vector3 deltaMousePos = Input.mousePosition - dragStartMousePos;
					// Resetting the start point each frame makes the delta per frame; it is then
					// scaled to a 1280-wide reference width.
					dragStartMousePos = Input.mousePosition;
					// 유니티는 언제나 적용해상도(package화면비 유지가 안될때도)를 기준으로 좌표연산을 하기때문에 마우스좌표가 Screen.width로 처리된다
					deltaMousePos.x = deltaMousePos.x / Screen.width * 1280f;
					
					Vector3 pos = playerCardParentObj.gameObject.transform.localPosition;
					// Lowest allowed offset: with 10 entries and a 100-unit card step it is -200,
					// two cards past the resting position.
					float cardParentBaseTimeLineIndex = (timeLineInfoList.Count-8) * -oneCardOffsetX;
					// Past either end, the row snaps to its base position and the offset is
					// clamped to 0 or to the lower limit.
					if(dragPanelDragOffsetX + deltaMousePos.x > 0f)
					{
						pos = playerCardParentObjBasePos;
						dragPanelDragOffsetX = 0f;
					}
					else if(dragPanelDragOffsetX + deltaMousePos.x < cardParentBaseTimeLineIndex)
					{
						pos = playerCardParentObjBasePos;
						dragPanelDragOffsetX = cardParentBaseTimeLineIndex;
					}
					else
					{
						dragPanelDragOffsetX += deltaMousePos.x;
						float setDragPanelDragOffsetX = dragPanelDragOffsetX;
						// The row itself only moves within one card width: the offset is wrapped
						// into the range from just above -oneCardOffsetX up to 0, and whole card
						// steps are handled by refilling slots. Example with a 100 step: an offset
						// of -130 wraps to -30, and UpdateMovePlayerList skips one entry.
						for(; setDragPanelDragOffsetX < -oneCardOffsetX; setDragPanelDragOffsetX += oneCardOffsetX){};
						for(; setDragPanelDragOffsetX > 0f; setDragPanelDragOffsetX -= oneCardOffsetX){};
						// An exact multiple such as -100 with a 100 step stops the first loop at
						// -100; it is shown as 0 because UpdateMovePlayerList already counts that
						// full card as skipped.
						if(setDragPanelDragOffsetX == -oneCardOffsetX)
						{
							setDragPanelDragOffsetX = 0f;
						}
						pos.x = setDragPanelDragOffsetX;
					}
					// Any nonzero offset, the lower limit included, counts as scrolled away.
					bNotBasePos = (dragPanelDragOffsetX != 0f);
					
					playerCardParentObj.gameObject.transform.localPosition = pos;
					
					UpdateMovePlayerList();
				}
			}
			
			// Letting go of the button anywhere ends the drag, and the row stays where it was
			// left.
			if(!Input.GetMouseButton(0))
			{
				bDrag = false;
			}
		}
	}

	/// <summary>
	/// Records one event for goodPlayer, raises that player's streak count, shows the event in the
	/// dock and the announcer line, and updates the combo display. The announcement text, potential
	/// sprite and first potential label are copied from CutinPlayer's static fields at call time,
	/// so those must be set before this runs. A null player is ignored and nothing changes.
	/// </summary>
	public void InsertNewCard(Player goodPlayer, string actionText, bool bPotential = false, int state = 0/*0:일반 1:과부하 2:방전*/)
	{
		if(goodPlayer == null) return;

		MiniMapPlay miniMapPlay = GameManager.Instance.m_MiniMapPlay;
		string timeText = string.Empty;
		if(miniMapPlay != null)
		{
			float play_Time = miniMapPlay.play_Time.v;
			if(MultiGameManager.IsMultiGame())
			{
				// In multiplayer the shown time is moved back by
				// MultiGameManager.multiGameDelayTime, never below zero.
				play_Time = Mathf.Max(0f, play_Time - MultiGameManager.multiGameDelayTime);
			}
			// Match minute: scaled play time divided by 60 and truncated, plus 45 in the second
			// half. Example: if play_Time times time_variable is 1500, the first half shows 25`
			// and the second half 70`.
			int time = (int)(play_Time*MiniMapPlay.time_variable.v/60f);
			if(!miniMapPlay.bFirstHalf)
				time += 45;
			timeText = time.ToString() + "`";
		}
		// The streak counter lives on the Player object, so it carries over between calls and
		// drives the combo display below.
		goodPlayer.battleModeTimeLineComboCount++;

		// 선수능력치기한만료/선수기분기한만료 액션은 표시하지 않음
		if(state == 2)
		{
			state = 0;
		}

		// Inserted at index 0, so every existing entry moves up one index.
		TimeLineInfo timeLineInfo = new TimeLineInfo();
		timeLineInfo.player = goodPlayer;
		timeLineInfo.timeText = timeText;
		timeLineInfo.actionText = actionText;
		timeLineInfo.announceText = CutinPlayer.announceMent;
		timeLineInfo.spriteName = CutinPlayer.cutinPotentialSpriteName;
		timeLineInfo.labelName = CutinPlayer.cutinPotential[0];
		timeLineInfo.state = state;
		timeLineInfoList.Insert(0, timeLineInfo);
		
		// When scrolled, only the main card is redrawn and the offset moves one card further, so
		// the entries that were on screen, now one index higher, stay in view.
		if(!bDrag && !bNotBasePos)
		{
			UpdatePlayerList();
		}
		else
		{
			UpdateBasePlayerCard();
			dragPanelDragOffsetX -= oneCardOffsetX;
		}

		// An empty potential sprite name hides the action name sprite and labels; otherwise both
		// labels get the two CutinPlayer potential strings.
		if(CutinPlayer.cutinPotentialSpriteName != string.Empty)
		{
			actionNameSprite.gameObject.SetActive(true);
			actionNameSprite.spriteName = CutinPlayer.cutinPotentialSpriteName;
			actionNameSprite.gameObject.SetActive(false);
			actionNameLabel[0].gameObject.SetActive(true);
			actionNameLabel[1].gameObject.SetActive(true);
			actionNameLabel[0].text = CutinPlayer.cutinPotential[0];
			actionNameLabel[1].text = CutinPlayer.cutinPotential[1];
		}
		else
		{
			actionNameSprite.gameObject.SetActive(false);
			actionNameLabel[0].gameObject.SetActive(false);
			actionNameLabel[1].gameObject.SetActive(false);
		}
		Announce(CutinPlayer.announceMent);

		// From the second event in a row by the same player a combo counter shows; a counter
		// already on screen is reused, placed 60 units above the template and renumbered.
		if(goodPlayer.battleModeTimeLineComboCount > 1)
		{
			ComboInfo comboInfo = null;
			if(comboPlayList.Count > 0)
			{
				comboInfo = comboPlayList[0];
			}
			else
			{
				comboInfo = GetNewComboInfo();
			}

			comboInfo.startTime = Time.time;
			comboInfo.MakeNumber(goodPlayer.battleModeTimeLineComboCount);
			comboInfo.comboParentObj.transform.localPosition = baseComboObj.transform.localPosition + new Vector3(0, 60, 0);
		}
		else
		{
			// A count of 1 means a new streak, so all visible combo displays are hidden and
			// pooled.
			for(int i = 0; i < comboPlayList.Count; i++)
			{
				ReturnComboInfo(comboPlayList[i]);
			}
			comboPlayList.Clear();
		}
	}

	/// <summary>
	/// Draws entry 0 on the main card, or hides the main card, its labels and its state sprite when
	/// the list is empty. State 1 uses the red slot frame, state 2 the green one, and any other
	/// value no frame.
	/// </summary>
	public void UpdateBasePlayerCard()
	{
		if(0 < timeLineInfoList.Count)
		{
			TimeLineInfo timeLineInfo = timeLineInfoList[0];
			if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				playerMainCardBase.gameObject.SetActive(true);
				playerMainCardBase.MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
			}
			else
			{
				playerMainCardBaseGolbal.gameObject.SetActive(true);
				playerMainCardBaseGolbal.MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
			}
			timeMainLabel.gameObject.SetActive(true);
			timeMainLabel.text = timeLineInfo.timeText;
			actionMainLabel.gameObject.SetActive(true);
			actionMainLabel.text = timeLineInfo.actionText;
			
			if(timeLineInfo.state == 1)
			{
				baseStateSprite.spriteName = "NEW_card_slot_Red";
				baseStateSprite.gameObject.SetActive(true);
			}
			else if(timeLineInfo.state == 2)
			{
				baseStateSprite.spriteName = "NEW_card_slot_Green";
				baseStateSprite.gameObject.SetActive(true);
			}
			else
			{
				baseStateSprite.gameObject.SetActive(false);
			}

			TimeLineDockCardButton playerCardBtn;
			if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				playerCardBtn = playerMainCardBase.gameObject.GetComponent<TimeLineDockCardButton>();
			}
			else
			{
				playerCardBtn = playerMainCardBaseGolbal.gameObject.GetComponent<TimeLineDockCardButton>();
			}
			playerCardBtn.myIndex = 0;
		}
		else
		{
			if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				playerMainCardBase.gameObject.SetActive(false);
			}
			else
			{
				playerMainCardBaseGolbal.gameObject.SetActive(false);
			}
			timeMainLabel.gameObject.SetActive(false);
			actionMainLabel.gameObject.SetActive(false);
			baseStateSprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refills the slots for the current scroll offset: the number of whole card widths scrolled is
	/// the number of entries skipped, so slot i shows entry skip + i + 1. Example with a 100 step:
	/// an offset of -230 skips 2, so slot 0 shows entry 3. Only slots that have an entry are
	/// rewritten, and nothing runs with eight or fewer entries.
	/// </summary>
	public void UpdateMovePlayerList()
	{
		if(timeLineInfoList.Count <= 8) return;

		int skipCardCount = 0;
		for(float setDragPanelDragOffsetX = dragPanelDragOffsetX; setDragPanelDragOffsetX <= -oneCardOffsetX; setDragPanelDragOffsetX += oneCardOffsetX)
		{
			skipCardCount++;
		}

		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			for(int i = 0; i < playerCardBase.Length; i++)
			{
				int remainCardCount = (timeLineInfoList.Count-1) - skipCardCount;
				if(i < remainCardCount)
				{
					int timeLine_InfoListIndex = skipCardCount + i + 1;
					TimeLineInfo timeLineInfo = timeLineInfoList[timeLine_InfoListIndex];
					
					playerCardBase[i].gameObject.SetActive(true);
					playerCardBase[i].MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
					timeLabel[i].gameObject.SetActive(true);
					timeLabel[i].text = timeLineInfo.timeText;
					actionLabel[i].gameObject.SetActive(true);
					actionLabel[i].text = timeLineInfo.actionText;
					
					if(timeLineInfo.state == 1)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Red";
						stateSprite[i].gameObject.SetActive(true);
					}
					else if(timeLineInfo.state == 2)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Green";
						stateSprite[i].gameObject.SetActive(true);
					}
					else
					{
						stateSprite[i].gameObject.SetActive(false);
					}
					
					TimeLineDockCardButton playerCardBtn = playerCardBase[i].gameObject.GetComponent<TimeLineDockCardButton>();
					// The button's index points back into timeLineInfoList so a click can find
					// this entry.
					playerCardBtn.myIndex = timeLine_InfoListIndex;
				}
			}
		}
		else
		{
			for(int i = 0; i < playerCardBaseGolbal.Length; i++)
			{
				int remainCardCount = (timeLineInfoList.Count-1) - skipCardCount;
				if(i < remainCardCount)
				{
					int timeLine_InfoListIndex = skipCardCount + i + 1;
					TimeLineInfo timeLineInfo = timeLineInfoList[timeLine_InfoListIndex];

					playerCardBaseGolbal[i].gameObject.SetActive(true);
					playerCardBaseGolbal[i].MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
					timeLabel[i].gameObject.SetActive(true);
					timeLabel[i].text = timeLineInfo.timeText;
					actionLabel[i].gameObject.SetActive(true);
					actionLabel[i].text = timeLineInfo.actionText;
					
					if(timeLineInfo.state == 1)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Red";
						stateSprite[i].gameObject.SetActive(true);
					}
					else if(timeLineInfo.state == 2)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Green";
						stateSprite[i].gameObject.SetActive(true);
					}
					else
					{
						stateSprite[i].gameObject.SetActive(false);
					}
					
					TimeLineDockCardButton playerCardBtn = playerCardBaseGolbal[i].gameObject.GetComponent<TimeLineDockCardButton>();
					playerCardBtn.myIndex = timeLine_InfoListIndex;
				}
			}
		}
	}

	/// <summary>
	/// Redraws the main card and all eight slots from the start of the list, hiding slots with no
	/// entry, then plays the slide-in.
	/// </summary>
	public void UpdatePlayerList()
	{
		UpdateBasePlayerCard();
		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			for(int i = 0; i < playerCardBase.Length; i++)
			{
				// Slot i shows entry i + 1 because entry 0 sits on the main card; with 3 entries
				// only slots 0 and 1 are filled.
				if(i < timeLineInfoList.Count-1)
				{
					int timeLine_InfoListIndex = i+1;
					TimeLineInfo timeLineInfo = timeLineInfoList[timeLine_InfoListIndex];
					
					playerCardBase[i].gameObject.SetActive(true);
					playerCardBase[i].MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
					timeLabel[i].gameObject.SetActive(true);
					timeLabel[i].text = timeLineInfo.timeText;
					actionLabel[i].gameObject.SetActive(true);
					actionLabel[i].text = timeLineInfo.actionText;
					
					if(timeLineInfo.state == 1)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Red";
						stateSprite[i].gameObject.SetActive(true);
					}
					else if(timeLineInfo.state == 2)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Green";
						stateSprite[i].gameObject.SetActive(true);
					}
					else
					{
						stateSprite[i].gameObject.SetActive(false);
					}

					TimeLineDockCardButton playerCardBtn = playerCardBase[i].gameObject.GetComponent<TimeLineDockCardButton>();
					playerCardBtn.myIndex = timeLine_InfoListIndex;
				}
				else
				{
					playerCardBase[i].gameObject.SetActive(false);
					timeLabel[i].gameObject.SetActive(false);
					actionLabel[i].gameObject.SetActive(false);
					stateSprite[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for(int i = 0; i < playerCardBaseGolbal.Length; i++)
			{
				if(i < timeLineInfoList.Count-1)
				{
					int timeLine_InfoListIndex = i+1;
					TimeLineInfo timeLineInfo = timeLineInfoList[timeLine_InfoListIndex];

					playerCardBaseGolbal[i].gameObject.SetActive(true);
					playerCardBaseGolbal[i].MakePlayerCard(timeLineInfo.player.playerInfo, GameManager.Instance.myTeamUniformIndex.v, false, -1f);
					timeLabel[i].gameObject.SetActive(true);
					timeLabel[i].text = timeLineInfo.timeText;
					actionLabel[i].gameObject.SetActive(true);
					actionLabel[i].text = timeLineInfo.actionText;
					
					if(timeLineInfo.state == 1)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Red";
						stateSprite[i].gameObject.SetActive(true);
					}
					else if(timeLineInfo.state == 2)
					{
						stateSprite[i].spriteName = "NEW_card_slot_Green";
						stateSprite[i].gameObject.SetActive(true);
					}
					else
					{
						stateSprite[i].gameObject.SetActive(false);
					}

					TimeLineDockCardButton playerCardBtn = playerCardBaseGolbal[i].gameObject.GetComponent<TimeLineDockCardButton>();
					playerCardBtn.myIndex = timeLine_InfoListIndex;
				}
				else
				{
					playerCardBaseGolbal[i].gameObject.SetActive(false);
					timeLabel[i].gameObject.SetActive(false);
					actionLabel[i].gameObject.SetActive(false);
					stateSprite[i].gameObject.SetActive(false);
				}
			}
		}

		//카드 움직이기 위한 연출
		if(timeLineInfoList.Count > 1)
		{
			// The row jumps one card width to the left and eases back to its base over 3.3
			// seconds, so the existing cards seem to shift over for the new entry; with one entry
			// or none it just rests at base.
			playerCardParentObj.transform.localPosition = playerCardParentObjBasePos - new Vector3(oneCardOffsetX, 0f, 0f);
			iTween.MoveTo(playerCardParentObj,iTween.Hash("position",playerCardParentObjBasePos,"easeType","easeOutQuint", "time",3.3f, "delay",0f, "islocal", true));
		}
		else
		{
			playerCardParentObj.transform.localPosition = playerCardParentObjBasePos;
		}
	}

	/// <summary>
	/// Shows the stored potential sprite name and label of the entry at clickCardIndex and replays
	/// its announcement text; indices outside the list are ignored. Both action name labels receive
	/// the same labelName.
	/// </summary>
	public void ClickCard(int clickCardIndex)
	{
		if(clickCardIndex < 0 || clickCardIndex >= timeLineInfoList.Count) return;

		TimeLineInfo timeLineInfo = timeLineInfoList[clickCardIndex];
		
		if(timeLineInfo.spriteName != string.Empty)
		{
			actionNameSprite.gameObject.SetActive(true);
			actionNameSprite.spriteName = timeLineInfo.spriteName;
			actionNameSprite.gameObject.SetActive(false);
			actionNameLabel[0].gameObject.SetActive(true);
			actionNameLabel[1].gameObject.SetActive(true);
			actionNameLabel[0].text = timeLineInfo.labelName;
			actionNameLabel[1].text = timeLineInfo.labelName;
		}
		else
		{
			actionNameSprite.gameObject.SetActive(false);
			actionNameLabel[0].gameObject.SetActive(false);
			actionNameLabel[1].gameObject.SetActive(false);
		}
		
		Announce(timeLineInfo.announceText);
	}
	
	/// <summary>
	/// Sets the label text at once; clearing bAnnounceOn here makes a running AnnounceMent
	/// coroutine stop at its next character. Does nothing while a forced text ment is playing.
	/// </summary>
	public void Announce(string mentText)
	{
		if(!bSetForceAnnounceMent)
		{
			bAnnounceOn = false;
			announceLabel.color = Color.black;
			announceLabel.text = mentText;
		}
	}
	
	/// <summary>
	/// Hides the action name display and starts a voiced announcement of the given type from the
	/// announcement table.
	/// </summary>
	public void Announce(AnnounceMentSoundPlayer.AnnounceMentType mentType)
	{
		actionNameSprite.gameObject.SetActive(false);
		actionNameLabel[0].gameObject.SetActive(false);
		actionNameLabel[1].gameObject.SetActive(false);

		StartCoroutine(AnnounceMent(mentType));
	}

	/// <summary>
	/// Plays setMent character by character without sound; the MAX type does not matter when
	/// setMent is non-empty, because forced text skips the table lookup.
	/// </summary>
	public void AnnounceOnlyTextMent(string setMent)
	{
		actionNameSprite.gameObject.SetActive(false);
		actionNameLabel[0].gameObject.SetActive(false);
		actionNameLabel[1].gameObject.SetActive(false);
		
		StartCoroutine(AnnounceMent(AnnounceMentSoundPlayer.AnnounceMentType.MAX, 0.5f, setMent));
	}

	/// <summary>
	/// Coroutine shared by both announcement paths. A table ment draws one of nine entries and its
	/// sound id; forced text blocks Announce(string) until it ends. It waits for any running
	/// announcement to finish, then shows growing prefixes of the text every 0.015 seconds and
	/// pauses at empty entries.
	/// </summary>
	IEnumerator AnnounceMent(AnnounceMentSoundPlayer.AnnounceMentType mentType, float seperatorDelayTime = 0.5f, string setForceMent = "")
	{
		// Whatever the caller passes, pauses at '#' separators last 0.1 seconds.
		seperatorDelayTime = 0.1f;

		string mentText = string.Empty;
		int mentSound = 0;
		if(setForceMent == string.Empty)
		{
			// Example: a type value of 5 reads key 105 when the option is 0 and key 205 otherwise.
			int mentKey = (int)mentType;
			if(GameManager.Instance.gameOption.gameAnnounce == 0)
			{
				mentKey += manType;
			}
			else
			{
				mentKey += womanType;
			}
			GameManager.AnnounceMentTable mentTable = GameManager.Instance.GetAnnounceMentTable(mentKey);
			if(mentTable == null) yield break;

			// Integer Range excludes the maximum, so indices 0 to 8 are drawn; the table's arrays
			// need at least nine elements.
			int mentIndex = UnityEngine.Random.Range(0, 9);

			mentText = mentTable.ments[mentIndex];
			// An empty ment at the drawn index cancels the announcement without output.
			if(mentText.Length == 0) yield break;
			mentSound = mentTable.mentSounds[mentIndex];
		}
		else
		{
			mentText = setForceMent;
			bSetForceAnnounceMent = true;
		}
		string[] mentArray = new string[mentText.Length]; // 일부러 빈칸 확보해서 글자 DELAY 에 빈문자열이 갈수 있도록 했음
		AddStringCharByChar(mentText, ref mentArray);

		// Announcements queue here: coroutines resume one after another, so the first waiting one
		// to see the flag clear claims it and the rest keep waiting.
		while(bAnnounceOn)
		{
			yield return 0;	
		}
		
		bAnnounceOn = true;
		// A sound id of 0, as with forced text, plays nothing.
		if(mentSound > 0)
		{
			SoundManager.Instance.PlaySound(mentSound);
		}
		announceLabel.gameObject.SetActive(true);
		announceLabel.color = Color.black;
		for(int i = 0; i < mentArray.Length; i++)
		{
			// Another call cleared the flag, so this announcement stops where it is.
			if(!bAnnounceOn)
			{
				bSetForceAnnounceMent = false;
				yield break;
			}
			if(mentArray[i] == string.Empty)
			{
				yield return new WaitForSeconds(seperatorDelayTime);
			}
			else
			{
				announceLabel.text = mentArray[i];
				yield return new WaitForSeconds(0.015f);
			}
		}
		// A short hold after the last character before a queued announcement can start.
		yield return new WaitForSeconds(0.1f);
		bAnnounceOn = false;
		bSetForceAnnounceMent = false;
	}

	/// <summary>
	/// Fills refStr, which must be at least as long as str, with the text to show after each
	/// character, normally the prefix since the last '#'. A '#' gives an empty entry, which
	/// AnnounceMent reads as a pause, and restarts the prefix after it; a '$' repeats the previous
	/// text for one extra step. Example: "ab#c" gives "a", "ab", "", "c".
	/// </summary>
	public static void AddStringCharByChar(string str, ref string[] refStr) // 문자열 각 글자별로 분할
	{
		int subIndex = 0;
		int subLen = 0;
		for(int i = 0; i < str.Length; i++)
		{
			if(str[i] == '#') // 칸맞춤문자용
			{
				refStr[i] = string.Empty;
				subIndex = i + 1;
				subLen = 0;
			}
			else if(str[i] == '$') // 검사문자용
			{
				refStr[i] = str.Substring(subIndex, subLen);
			}
			else
			{
				subLen = i + 1 - subIndex;
				refStr[i] = str.Substring(subIndex, subLen);
			}
		}
	}

	/// <summary>
	/// One recorded event, holding the display data captured when it was inserted.
	/// </summary>
	class TimeLineInfo
	{
		public Player player;
		/// <summary>
		/// State 1 draws the red slot frame and state 2 the green one.
		/// </summary>
		public int state; // 0:일반 1:과부하 2:방전
		public string timeText = string.Empty;
		public string actionText = string.Empty;
		public string announceText = string.Empty;
		public string spriteName = string.Empty;
		public string labelName = string.Empty;
	}

	/// <summary>
	/// A pooled combo display cloned from baseComboObj; outside BATTLE_MINIMAP_MODE it uses the
	/// sprite fields, and inside it the label fields.
	/// </summary>
	class ComboInfo
	{
		public GameObject comboParentObj;
		public UISprite comboSprite;
		public UISprite number1Sprite;
		public UISprite number2Sprite;
		public UILabel comboLabel; ///Next-gen
		public GameObject comboObj; ///Next-gen
		public float startTime;

		/// <summary>
		/// Shows number, capped at 99, as digit sprites centered on the combo image or as label
		/// text. Two digits sit 20 units to either side of the center: 12 gives combo_1 at x - 20
		/// and combo_2 at x + 20.
		/// </summary>
		public void MakeNumber(int number)
		{
			float gap = 40f;
			if(number > 99)
				number = 99;

			string numberStr = number.ToString();
			if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				if(numberStr.Length == 1)
				{
					number1Sprite.gameObject.SetActive(true);
					number2Sprite.gameObject.SetActive(false);
					number1Sprite.transform.localPosition = new Vector3(comboSprite.transform.localPosition.x, 
					                                                    number1Sprite.transform.localPosition.y, 
					                                                    number1Sprite.transform.localPosition.z);
					number1Sprite.spriteName = "combo_" + numberStr;
					number1Sprite.MakePixelPerfect();
				}
				else if(numberStr.Length == 2)
				{
					number1Sprite.gameObject.SetActive(true);
					number2Sprite.gameObject.SetActive(true);
					number1Sprite.transform.localPosition = new Vector3(comboSprite.transform.localPosition.x - gap*0.5f,
					                                                    number1Sprite.transform.localPosition.y, 
					                                                    number1Sprite.transform.localPosition.z);
					number2Sprite.transform.localPosition = new Vector3(comboSprite.transform.localPosition.x + gap*0.5f, 
					                                                    number2Sprite.transform.localPosition.y, 
					                                                    number2Sprite.transform.localPosition.z);
					number1Sprite.spriteName = "combo_" + numberStr[0].ToString();
					number2Sprite.spriteName = "combo_" + numberStr[1].ToString();
					number1Sprite.MakePixelPerfect();
					number2Sprite.MakePixelPerfect();
				}
			}
			else
			{
				comboLabel.text = numberStr;
			}
		}
	}

	/// <summary>
	/// Takes a display from the pool, or clones baseComboObj under the same parent and finds its
	/// child parts by name. It then resets position, scale, rotation and full opacity from the
	/// template and adds the display to the play list.
	/// </summary>
	ComboInfo GetNewComboInfo()
	{
		ComboInfo returnInfo = null;
		if(comboPoolList.Count > 0)
		{
			returnInfo = comboPoolList[0];
			comboPoolList.RemoveAt(0);
		}
		else
		{
			returnInfo = new ComboInfo();
			returnInfo.comboParentObj = Instantiate(baseComboObj) as GameObject;
			returnInfo.comboParentObj.transform.parent = baseComboObj.transform.parent;
			GameObject comboObj = returnInfo.comboParentObj.transform.FindChild("objs").gameObject;
			if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
			{
				returnInfo.comboSprite = comboObj.transform.FindChild("comboImage").gameObject.GetComponent<UISprite>();
				returnInfo.number1Sprite = comboObj.transform.FindChild("number1").gameObject.GetComponent<UISprite>();
				returnInfo.number2Sprite = comboObj.transform.FindChild("number2").gameObject.GetComponent<UISprite>();	
			}
			else
			{
				returnInfo.comboObj = comboObj.transform.FindChild("combo").gameObject;
				returnInfo.comboLabel = comboObj.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			}
		}
		returnInfo.comboParentObj.transform.localPosition = baseComboObj.transform.localPosition;
		returnInfo.comboParentObj.transform.localScale = baseComboObj.transform.localScale;
		returnInfo.comboParentObj.transform.localRotation = baseComboObj.transform.localRotation;
		if(GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			returnInfo.comboSprite.alpha = 1;
			returnInfo.number1Sprite.alpha = 1;
			returnInfo.number2Sprite.alpha = 1;
		}
		returnInfo.comboParentObj.SetActive(true);
		comboPlayList.Add(returnInfo);
		return returnInfo;
	}

	/// <summary>
	/// Hides the display and keeps it for reuse; the caller removes it from comboPlayList.
	/// </summary>
	void ReturnComboInfo(ComboInfo comboInfo)
	{
		comboInfo.comboParentObj.SetActive(false);
		comboPoolList.Add(comboInfo);
	}


	/// <summary>
	/// Flips showType between 0 and 1, then shows either the three timeline docks or the tactics
	/// dock, not both.
	/// </summary>
	void ClickChangeTimeLine()
	{
		if(showType == 0)
		{
			showType = 1;
		}
		else if(showType == 1)
		{
			showType = 0;
		}

		if(showType == 0)
		{
		
			tacticsDockParentObj.SetActive(false);

			timelineDockParentObj1.SetActive(true);
			timelineDockParentObj2.SetActive(true);
			timelineDockParentObj3.SetActive(true);
		}
		else if(showType == 1)
		{
			tacticsDockParentObj.SetActive(true);

			timelineDockParentObj1.SetActive(false);
			timelineDockParentObj2.SetActive(false);
			timelineDockParentObj3.SetActive(false);
		}
	}
	
	void ClickChattingButton()
	{
	}
}
