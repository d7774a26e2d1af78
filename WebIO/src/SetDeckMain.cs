/*
 * Runs a scrolling list of set-deck entries split into Basic, Club, National, Premium and Multi
 * tabs. CreateSetDeckObject builds one pool of SetDeckBase items sized to the largest tab.
 * Initialize then sizes the slot arrays and loads the glow effects, and a tab setter fills the
 * pool from SetDeckManager or, for Multi, from MultiSetDeckManager. ArrSetDeckTableIndex links
 * each pool slot to its deck key and is read by the click, detail and activation code. While the
 * panel scrolls, Update shows only items inside a world-space band and moves up to six glow
 * effects onto them. Clicking an item opens a detail panel below it, and the activate button
 * stores the chosen deck on TeamManagingMain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Several handlers here are private and are reached by name as NGUI messages: SetDeckClicked is
/// wired in CreateSetDeckObject, and the *ButtonDown methods are presumably bound the same way in
/// the scene. Renaming any of them breaks those links without a compile error.
/// </summary>
public class SetDeckMain : MonoBehaviour {
    int ActiveFirstSetDeckIndex = 999; // 팀 구성 중 FirstSetDeck을 활성화 시켜 주어야하는 경우 0 ~ 5까지 설정 (팀 구성에서 나갔을때 초기화 해 주어야함)

	private const float ItemChangeHeignt	= 100.0f; //표시되는 객체가 N 만큼 변경시 아이템 갯수/위치 재 배치 int(이동거리 / ItemChangeHeignt)
	
	public UIGrid			Grid;
	public UIPanel			DraggableItemList_Panel;
	
	/// <summary>
	/// Pool of list items, one per slot. The length is MaximumSetDeckObjectCount, so the same
	/// objects are refilled whenever the tab changes rather than being created per deck.
	/// </summary>
	private SetDeckBase[]	SetDeckBaseObject = null;
	/// <summary>
	/// Six pooled glow effects per kind (National, Club, Premium). An effect is parented under a
	/// visible slot while shown and returned under this object when hidden.
	/// </summary>
	private GameObject[]	SClassNationSetDeckEffect = null;
	private GameObject[]	SClassClubSetDeckEffect = null;
	private GameObject[]	PremiumSetDeckEffect = null;
	private bool[]			ActiveSClassEffectSetDeckIndex = null;
	public UISprite			ActiveSetdeckBoder_Sprite;

	/// <summary>
	/// Maps a slot index to the deck key shown in that slot. It holds -1 for every slot from
	/// CurrentSetDeckCount to the end of the pool.
	/// </summary>
	int[]					ArrSetDeckTableIndex = null;
	/// <summary>
	/// Slot-to-order table. ChangeSetDeckObjectData fills it with the identity (slot n holds n), so
	/// an order index and a slot index have the same value.
	/// </summary>
	int[]					ArrSetDeckIndexOrder = null;
	/// <summary>
	/// Deck key whose item is currently expanded by SetDeckReposition, or -1 when none is expanded.
	/// SelectedSetDeckOrderIndex holds the same selection as a slot index.
	/// </summary>
	public int				ClickedSetDeckTableIndex = -1;
	private int				SelectedSetDeckOrderIndex = -1;
	/// <summary>
	/// Slot whose detail panel is open, or -1. SetActiveButtonDown uses it to decide which deck to
	/// activate.
	/// </summary>
	public int				ShowSetDeckDetailIndex = -1;

	/// <summary>
	/// Total number of decks in SetDeckManager.AllSetDeckMap. UpdateSClassSetDeckEffect uses it as
	/// the upper bound for a valid slot index.
	/// </summary>
	private int				MaxSetDeck = 0;
	private int				MaximumSetDeckObjectCount = 0;

	private float			GridFirstTopY;
	private float			GridLastBottomY;
	private float			DragStartY;

	private int				BasicDeckCount = 0;
	private int				NationDeckCount = 0;
	private int				ClubDeckCount = 0;
	private int				MultiDeckCount = 0;
	private int				PremiumDeckCount = 0;
	public bool				bPopupOpen = false;

	public UIButton			BasicSetDeck_Button;
	public UIButton			ClubSetDeck_Button;
	public UIButton			NationSetDeck_Button;

	public UISprite			BasicSetDeckBackground_Sprite;
	public UISprite			ClubSetDeckBackground_Sprite;
	public UISprite			NationSetDeckBackground_Sprite;
	public UISprite			MultiSetDeckBackground_Sprite;
	public UISprite			PremiumDeckBackground_Sprite;

	private int				CurrentSetDeckTabIndex;	//현재 설정된 셋덱의 Tab Index
	public GameObject		DetailInfoObject;
	public UILabel			DetailInfo_Label;
	public UILabel[]		abilityInfo_Label = null;
	public UILabel[]		abilityInfoData_Label = null;
	public GameObject[]		obj_Detail = null;
	public UILabel			DetailInfoExplain_Label;
	public UILabel			DetailInfoManagerEffect_Label;
	public UISprite			DetailInfoMedal_Sprite;
	public UISprite			ManagerEffectTitle_Sprite;
	private Color32[]				abilityColor = new Color32[3] { new Color32(5, 233, 253, 255), new Color32(252, 249, 42, 255), new Color32(255, 255, 255, 255) };

	public GameObject		ActiveSprite_Panel;
	public GameObject[]		obj_SetActiveButton = null;
	public GameObject		obj_SetActive;
	public UISprite			SetActiveButtonBackground_Sprite;
	public UIButton			SetActive_Button;
	public UISprite			InvisibleScrollBar_Sprite;
	private int				CurrentSetDeckCount = 0;	// 현재 화면에 보여질 셋덱의 개수 판단

	private int				MaxMultiSetDeck = 0;	// 멀티 셋덱의 개수
	
	public Transform		tfTopLeftDummy;
	public Transform		tfBottomRightDummy;
	
	/// <summary>
	/// Last world y of the first pool item, read by IsPananlItemMoving. A value of 0 counts as "not
	/// yet recorded".
	/// </summary>
	private float			PrevMovePosition	= 0f;

	private bool			bTypeSortPanelOpen = false;
	public GameObject		obj_TypeSortButtons;
	public UILabel			lb_typeSortText;

	/// ////////////////////////////////////////////////////
	/// 
	void Start()
	{
		// Start widens the list panel's clip area to the screen height taken from UIRoot, so the
		// grid's fixed spacing leaves no empty strip at the ends.
		UIRoot root = ( UIRoot )FindObjectOfType( typeof( UIRoot ) );

		Vector4 tempClipRange = DraggableItemList_Panel.clipRange;

		if( root )
		{
			// Gird 를 앞뒤로 배치시 DraggablePanel에 규칙성을 가지고 배치하기 때문에 
			// ClipRnage에서 비어있는 곳이 발샐할 수 있기에 ClipRnage의 높이를 늘려주고 	
			// 늘린 부분만큼 위치 값을 변경시킴
			tempClipRange.w = root.manualHeight - tfBottomRightDummy.localPosition.y + tfTopLeftDummy.localPosition.y;

			// Continuing the example: 1780 * 0.5 - 245 = 645. The clip centre moves down 645 and
			// the panel moves up 645, so panel position plus clip centre is unchanged and the
			// window stays where it was while its contents shift.
			float NextClipPosition = tempClipRange.w * 0.5f - 245.0f;
			tempClipRange.y -= ( NextClipPosition );
            DraggableItemList_Panel.transform.localPosition = new Vector3( DraggableItemList_Panel.transform.localPosition.x, DraggableItemList_Panel.transform.localPosition.y + NextClipPosition, DraggableItemList_Panel.transform.localPosition.z );

			DraggableItemList_Panel.clipRange = tempClipRange;
		}
	}

	void UpdateInvisibleScrollBarPosition()
	{
		// Places the invisible scrollbar sprite at the middle of the filled rows, measured
		// downward. The cast applies only to cellHeight, so the division is on integers:
		// cellHeight 101 and 4 decks give 101 * 5 / 2 = 252, so y is -252.
		int heightPosition = (int)Grid.cellHeight * (CurrentSetDeckCount + 1) / 2 * -1;
		InvisibleScrollBar_Sprite.transform.localPosition = new Vector3( 0, heightPosition, 0 );
	}

	void UpdateInvisibleScrollBarSize()	//useable check 용
	{
		// Stretches the sprite to two more rows than the decks on the current tab. Example:
		// cellHeight 100 and 5 decks give a height of 700. It is called by every tab setter after
		// CurrentSetDeckCount is refreshed.
		InvisibleScrollBar_Sprite.transform.localScale = new Vector3( InvisibleScrollBar_Sprite.transform.localScale.x, Grid.cellHeight * (CurrentSetDeckCount + 2), InvisibleScrollBar_Sprite.transform.localScale.z );
	}

	/// ////////////////////////////////////////////////////
	/// 
	int IsPananlItemMoving()
	{
		// Reports how the first pool item moved since the last call: 0 for none or under 0.1 world
		// units, 1 for moved down, 2 for moved up. Each non-zero result also stores the new
		// position.
		if( SetDeckBaseObject[0] == null )
			return 0;

		// While the stored value is 0, the call only records the position and reports no movement.
		// An item resting exactly at world y 0 is therefore re-recorded each frame.
		if( PrevMovePosition == 0.0f )
		{
			PrevMovePosition = SetDeckBaseObject[0].transform.position.y;
			return 0;
		}
		else if( PrevMovePosition - SetDeckBaseObject[0].transform.position.y > 0.1f )
		{
			PrevMovePosition = SetDeckBaseObject[0].transform.position.y;
			return 1;
		}
		else if( PrevMovePosition - SetDeckBaseObject[0].transform.position.y < -0.1f )
		{
			PrevMovePosition = SetDeckBaseObject[0].transform.position.y;
			return 2;
		}
		return 0;
	}

	/// ////////////////////////////////////////////////////
	/// 
	public void UpdateShowSetDeckObject()
	{
		// Counts how many visible slots have been queued for a glow effect. It is capped at 6
		// because each effect kind has six pooled objects.
		int tempOrderByIndex = 0;
		// Slots to receive effects, in order. An entry left at -1 tells UpdateSClassSetDeckEffect
		// to hide the effect at that position.
		int[]	activeSetDeckIndex = new int[6];

		for( int i = 0; i < 6; ++i )
			activeSetDeckIndex[i] = -1;

		int curSetDeckCount = 0;
		// These four tabs read AllSetDeckMap, while Multi reads its own map. In both cases
		// curSetDeckCount advances only on matching deck types, so it visits the slots in the same
		// map order that ChangeSetDeckObjectData used to fill them.
		if( CurrentSetDeckTabIndex == (int)CardDeckType.National	||
			CurrentSetDeckTabIndex == (int)CardDeckType.Club		||
			CurrentSetDeckTabIndex == (int)CardDeckType.Basic		||
			CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
		{
			foreach( KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in SetDeckManager.Instance.AllSetDeckMap )
			{
				if( curSetDeckCount >= CurrentSetDeckCount )
					break;

				if( setDeck.Value.DeckType == CurrentSetDeckTabIndex )
				{
					// Visibility is tested in world space: only items with y from -3.6 to 0.7 stay
					// active, and the others are hidden to save drawing. The Multi tab uses a
					// narrower band starting at -1.2.
					if( -3.6f <= SetDeckBaseObject[curSetDeckCount].transform.position.y &&
						SetDeckBaseObject[curSetDeckCount].transform.position.y <= 0.7f )
					{
						SetDeckBaseObject[curSetDeckCount].gameObject.SetActive( true );

						if( CurrentSetDeckTabIndex == (int)CardDeckType.National ||
							CurrentSetDeckTabIndex == (int)CardDeckType.Club )
						{
							// On National and Club tabs, only S- or R-class decks get a glow.
							// Premium decks always get one, and Basic decks never do because no
							// branch handles that tab.
							if( SetDeckManager.Instance.IsSClassSetDeck( setDeck.Key ) ||
								SetDeckManager.Instance.IsRClassSetDeck( setDeck.Key ) )
							{
								if( 0 <= tempOrderByIndex &&
									tempOrderByIndex < 6 )
								{
									activeSetDeckIndex[tempOrderByIndex] = curSetDeckCount;
									tempOrderByIndex++;
								}
							}
						}
						else if( CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
						{
							if( 0 <= tempOrderByIndex &&
								tempOrderByIndex < 6 )
							{
								activeSetDeckIndex[tempOrderByIndex] = curSetDeckCount;
								tempOrderByIndex++;
							}
						}

					}
					else
						SetDeckBaseObject[curSetDeckCount].gameObject.SetActive( false );

					curSetDeckCount++;
				}
			}
		}
		else if( CurrentSetDeckTabIndex == (int)CardDeckType.Multi )
		{
			foreach( KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in MultiSetDeckManager.Instance.MultiSetDeckMap )
			{
				if( curSetDeckCount >= CurrentSetDeckCount )
					break;

				if( setDeck.Value.DeckType == CurrentSetDeckTabIndex )
				{
					if( -1.2f <= SetDeckBaseObject[curSetDeckCount].transform.position.y &&
						SetDeckBaseObject[curSetDeckCount].transform.position.y <= 0.7f )
					{
						SetDeckBaseObject[curSetDeckCount].gameObject.SetActive( true );

						if( SetDeckManager.Instance.IsSClassSetDeck( setDeck.Key ) ||
							SetDeckManager.Instance.IsRClassSetDeck( setDeck.Key ) )
						{
							if( 0 <= tempOrderByIndex &&
								tempOrderByIndex < 6 )
							{
								activeSetDeckIndex[tempOrderByIndex] = curSetDeckCount;
								tempOrderByIndex++;
							}
						}
					}
					else
						SetDeckBaseObject[curSetDeckCount].gameObject.SetActive( false );

					curSetDeckCount++;
				}
			}
		}

		//화면에 뿌려지지 않은 객체 정리
		for( int j = curSetDeckCount; j < MaximumSetDeckObjectCount; ++j )
			SetDeckBaseObject[j].gameObject.SetActive( false );
		

		// Runs after the loop, so effects follow this frame's visible set. For example, visible
		// S-class slots 2 and 5 give {2, 5, -1, -1, -1, -1}.
		UpdateSClassSetDeckEffect( activeSetDeckIndex );
	}

	void Update()
	{
		//움직이지 않았을 경우 Update를 실행하지 않음
		if( IsPananlItemMoving() == 0 )
			return;

		// Movement was detected, so the scrollbar sprite is shown again; SetDeckChangeClear hides
		// it on each tab change.
		InvisibleScrollBar_Sprite.gameObject.SetActive( true );
		UpdateShowSetDeckObject();
		UpdateInvisibleScrollBarPosition();
	}

	#region 국대, 구단 S클래스 셋덱 효과
	/// ////////////////////////////////////////////////////
	/// 
	void LoadSClassSetDeckEffect()
	{
		// All six flags are reset on each call, but the effect objects are built only while their
		// array is null. Calling Initialize again therefore reuses the existing instances.
		ActiveSClassEffectSetDeckIndex = new bool[6];
		for( int i = 0; i < 6; ++i )
		{
			ActiveSClassEffectSetDeckIndex[i] = false;
		}

		if( SClassNationSetDeckEffect == null )
		{
			GameObject asset;

			SClassNationSetDeckEffect = new GameObject[6];
			for( int i = 0; i < 6; ++i )
			{
				// If the prefab fails to load, that entry stays null. Every later use checks the
				// entry for null before touching it.
				asset = Resource.Load<GameObject>( "Graphic/Effect/Prefab/SetDeckBackground_A02_EF" );
				if( asset != null )
				{
					SClassNationSetDeckEffect[i] = Instantiate( asset ) as GameObject;
					// The effect starts under this object at its local origin, hidden, until
					// UpdateSClassSetDeckEffect moves it onto a list item.
					SClassNationSetDeckEffect[i].transform.parent = this.gameObject.transform;
					SClassNationSetDeckEffect[i].transform.localScale = Vector3.one;
					SClassNationSetDeckEffect[i].transform.localPosition = Vector3.zero;
					SClassNationSetDeckEffect[i].SetActive( false );
				}
			}
		}

		if( SClassClubSetDeckEffect == null )
		{
			GameObject asset;

			SClassClubSetDeckEffect = new GameObject[6];
			for( int i = 0; i < 6; ++i )
			{
				asset = Resource.Load<GameObject>( "Graphic/Effect/Prefab/SetDeckBackground_B02_EF" );
				if( asset != null )
				{
					SClassClubSetDeckEffect[i] = Instantiate( asset ) as GameObject;
					SClassClubSetDeckEffect[i].transform.parent = this.gameObject.transform;
					SClassClubSetDeckEffect[i].transform.localScale = Vector3.one;
					SClassClubSetDeckEffect[i].transform.localPosition = Vector3.zero;
					SClassClubSetDeckEffect[i].SetActive( false );
				}
			}
		}

		if( PremiumSetDeckEffect == null )
		{
			GameObject asset;

			PremiumSetDeckEffect = new GameObject[6];
			for( int i = 0; i < 6; ++i )
			{
				asset = Resource.Load<GameObject>( "Graphic/Effect/Prefab/SetDeckBackground_C02_EF" );
				if( asset != null )
				{
					PremiumSetDeckEffect[i] = Instantiate( asset ) as GameObject;
					PremiumSetDeckEffect[i].transform.parent = this.gameObject.transform;
					PremiumSetDeckEffect[i].transform.localScale = Vector3.one;
					PremiumSetDeckEffect[i].transform.localPosition = Vector3.zero;
					PremiumSetDeckEffect[i].SetActive( false );
				}
			}
		}
	}

	void UpdateSClassSetDeckEffect( int[] activeSetDeckIndex )
	{
		// Nothing happens until LoadSClassSetDeckEffect has built all three arrays, which
		// Initialize does.
		if( SClassNationSetDeckEffect == null ||
			SClassClubSetDeckEffect == null ||
			PremiumSetDeckEffect == null )
			return;

		// Effect i goes to the slot in activeSetDeckIndex[i]. With {2, 5, -1, -1, -1, -1} on the
		// Club tab, Club effect 0 is parented to slot 2 and effect 1 to slot 5, and effects 2 to 5
		// are hidden and sent back under this object. On the Basic and Multi tabs no branch
		// matches, so the effects are left untouched.
		for( int i = 0; i < activeSetDeckIndex.Length; ++i )
		{
			if( 0 <= activeSetDeckIndex[i] &&
				activeSetDeckIndex[i] < MaxSetDeck )
			{
				if( CurrentSetDeckTabIndex == (int)CardDeckType.National )
				{
					if( SClassNationSetDeckEffect[i] != null &&
						SetDeckBaseObject[activeSetDeckIndex[i]] != null )
					{
						SClassNationSetDeckEffect[i].gameObject.SetActive( true );
						// Parenting the effect to the item makes it scroll with that item. The
						// local position is reset to zero because reparenting keeps the old world
						// position.
						SClassNationSetDeckEffect[i].transform.parent = SetDeckBaseObject[activeSetDeckIndex[i]].transform;
						SClassNationSetDeckEffect[i].transform.localPosition = Vector3.zero;
					}
				}
				else if( CurrentSetDeckTabIndex == (int)CardDeckType.Club )
				{
					if( SClassClubSetDeckEffect[i] != null &&
						SetDeckBaseObject[activeSetDeckIndex[i]] != null )
					{
						SClassClubSetDeckEffect[i].gameObject.SetActive( true );
						SClassClubSetDeckEffect[i].transform.parent = SetDeckBaseObject[activeSetDeckIndex[i]].transform;
						SClassClubSetDeckEffect[i].transform.localPosition = Vector3.zero;
					}
				}
				else if( CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
				{
					if( PremiumSetDeckEffect[i] != null &&
						SetDeckBaseObject[activeSetDeckIndex[i]] != null )
					{
						PremiumSetDeckEffect[i].gameObject.SetActive( true );
						PremiumSetDeckEffect[i].transform.parent = SetDeckBaseObject[activeSetDeckIndex[i]].transform;
						PremiumSetDeckEffect[i].transform.localPosition = Vector3.zero;
					}
				}
			}
			else
			{
				if( CurrentSetDeckTabIndex == (int)CardDeckType.National )
				{
					if( SClassNationSetDeckEffect[i] != null )
					{
						SClassNationSetDeckEffect[i].gameObject.SetActive( false );
						// Hidden effects return under this object so they do not stay attached to
						// an item that is later refilled with another deck.
						SClassNationSetDeckEffect[i].transform.parent = this.gameObject.transform;
					}
				}
				else if( CurrentSetDeckTabIndex == (int)CardDeckType.Club )
				{
					if( SClassClubSetDeckEffect[i] != null )
					{
						SClassClubSetDeckEffect[i].gameObject.SetActive( false );
						SClassClubSetDeckEffect[i].transform.parent = this.gameObject.transform;
					}
				}
				else if( CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
				{
					if( PremiumSetDeckEffect[i] != null )
					{
						PremiumSetDeckEffect[i].gameObject.SetActive( false );
						PremiumSetDeckEffect[i].transform.parent = this.gameObject.transform;
					}
				}
			}
		}
	}
	#endregion

	/// ////////////////////////////////////////////////////
	/// 
	public void CreateSetDeckObject()
	{
		// 최대 표시될 객체의 갯수 설정 (MaximumSetDeckObjectCount)
		SetMaximumObjectCount();
		MaxSetDeck = SetDeckManager.Instance.AllSetDeckMap.Count;

		// 셋덱객체 초기화 
		SetDeckBaseObject = new SetDeckBase[MaximumSetDeckObjectCount];

		// 표시되는 객체 정보를 설정한다.
		GameObject asset = Resource.Load<GameObject>("Prefabs/SetDeckBaseObject");
		// The component is cloned directly, so each new item is a full copy of the prefab returned
		// as its SetDeckBase.
		SetDeckBase preFead = asset.GetComponent<SetDeckBase>();
        for ( int i = 0; i < MaximumSetDeckObjectCount; ++i )
        {
			// 각 객체에 이벤트 설정
			if ( SetDeckBaseObject[i] == null )
			{
				SetDeckBaseObject[i] = Instantiate( preFead ) as SetDeckBase;
				// SetDeckClicked finds the clicked slot by comparing names, so every name has to
				// be unique within the pool.
				SetDeckBaseObject[i].name = "SetDeckObject_" + i;
				SetDeckBaseObject[i].transform.parent = Grid.transform;
                SetDeckBaseObject[i].transform.localScale = Vector3.one;
                // z -100 puts the item in front of the grid's other layers. Grid.Reposition later
                // sets its real place in the list.
                SetDeckBaseObject[i].transform.localPosition = new Vector3( 0, 0, -100 );

				UIButtonMessage btnMessage = SetDeckBaseObject[i].GetComponent< UIButtonMessage >();
				if ( null != btnMessage )
				{
					// Clicking the item sends the message SetDeckClicked to this object, passing
					// the item's GameObject.
					btnMessage.target = this.gameObject;
					btnMessage.functionName = "SetDeckClicked";
				}
			}
        }
	}

	/// ////////////////////////////////////////////////////
	/// 
	public void MoveDragPanelStartPosition()
	{
		// Lays out the grid again, then scrolls the draggable panel back to its start and clamps
		// it inside its bounds, so a newly filled tab opens at the top.
		Grid.Reposition();

		UIDraggablePanel DragPanel = DraggableItemList_Panel.GetComponent<UIDraggablePanel>();
		DragPanel.ResetPosition();
		DragPanel.RestrictWithinBounds( true );
		
	}

	/// ////////////////////////////////////////////////////
	/// 예비셋덱 페이지가 선택했을 때 호출됨.
	public void Initialize()
	{
		// Called each time the page opens. It clears every selection, hides the detail panel and
		// builds the effect pool. SetDeckChangeClear indexes the effect arrays without a null
		// check, so tab setters should only be called after this method.
		MaxSetDeck = SetDeckManager.Instance.AllSetDeckMap.Count;

		// The length comes from the pool size found by CreateSetDeckObject. With a count of 0 the
		// arrays are empty, and any deck on a tab would overrun them.
		ArrSetDeckTableIndex = new int[MaximumSetDeckObjectCount];
		ArrSetDeckIndexOrder = new int[MaximumSetDeckObjectCount];

		// 최상단 및 최하단 Grid 위치 값 설정
		GridFirstTopY = 0;
		GridLastBottomY = 0;
        DragStartY = 0;

		// 현재 선택된 오브젝트 인덱스 설정
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		SelectedSetDeckOrderIndex = -1;

		// 첫 출력을 위한 기본 셋팅
		CurrentSetDeckTabIndex = 0;
		ShowDetailInfo(-1, false, 0.0f);

		CloseTypeSortButton();

		LoadSClassSetDeckEffect();
	}

	public void UpdateActiveSetDeckSprite()
	{
		if( CurrentSetDeckTabIndex == (int)CardDeckType.National ||
			CurrentSetDeckTabIndex == (int)CardDeckType.Club ||
			CurrentSetDeckTabIndex == (int)CardDeckType.Basic ||
			CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
		{
			// Reads the set deck assigned to the selected player deck slot. A value above 0 means
			// a deck is assigned.
			int deckNo = TeamManagingMain.Instance.SelectionPlayerScript.CurrentPlayerDeckSlotIndex;
			int setDeckIndex = GameManager.Instance.MyTeamCardDeckList_forTeamManaging[deckNo].SetDeckIndex;

			if( 0 < setDeckIndex )
			{
				// Converts the deck key to a slot on the current tab. The result is -1 if that
				// deck is not on the tab, and ActiveSetDeckSprite then hides the marker.
				int tempSetDecIndex = GetSetDeckObjectIndexOrder( setDeckIndex );
				ActiveSetDeckSprite( true, tempSetDecIndex );
			}
			else
			{
				ActiveSetDeckSprite( false, 0 );
			}
		}
		else
			ActiveSetDeckSprite( false, 0 );
	}



	void SetMaximumObjectCount()
	{
		// Counts decks of each type. The counts are added to the field values, which nothing here
		// resets.
		foreach (KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in SetDeckManager.Instance.AllSetDeckMap)
		{
			if (setDeck.Value.DeckType == (int)CardDeckType.National)
				NationDeckCount++;
			else if (setDeck.Value.DeckType == (int)CardDeckType.Club)
				ClubDeckCount++;
			else if (setDeck.Value.DeckType == (int)CardDeckType.Basic)
				BasicDeckCount++;
			else if (setDeck.Value.DeckType == (int)CardDeckType.Multi)
				MultiDeckCount++;
			else if (setDeck.Value.DeckType == (int)CardDeckType.Premium)
				PremiumDeckCount++;
		}

		// Takes the largest count. Example: National 3, Club 7, Basic 2, Multi 4, Premium 5 gives
		// a pool of 7.
		MaximumSetDeckObjectCount = NationDeckCount;
		if (MaximumSetDeckObjectCount < NationDeckCount)
			MaximumSetDeckObjectCount = NationDeckCount;
		if (MaximumSetDeckObjectCount < ClubDeckCount)
			MaximumSetDeckObjectCount = ClubDeckCount;
		if (MaximumSetDeckObjectCount < BasicDeckCount)
			MaximumSetDeckObjectCount = BasicDeckCount;
		if (MaximumSetDeckObjectCount < MultiDeckCount)
			MaximumSetDeckObjectCount = MultiDeckCount;
		if( MaximumSetDeckObjectCount < PremiumDeckCount )
			MaximumSetDeckObjectCount = PremiumDeckCount;
	}

	void ChangeSetDeckObjectData()
	{
		// Slot counter. It advances only when an item was filled, so a missing SetDeckBase
		// component lets the next deck overwrite that slot's array entries.
		int cnt = 0;
		// 셋덱 카드를 SetDeckManager의 SetDeckBase에 정보를 이행시킨다.
		if( CurrentSetDeckTabIndex == (int)CardDeckType.National		||
			CurrentSetDeckTabIndex == (int)CardDeckType.Club			||
			CurrentSetDeckTabIndex == (int)CardDeckType.Basic			||
			CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
		{
			foreach (KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in SetDeckManager.Instance.AllSetDeckMap)
			{
				if (setDeck.Value.DeckType == CurrentSetDeckTabIndex)
				{
					// Records which deck key sits in this slot. Click, detail, mark and activation
					// code all look up decks through this array.
					ArrSetDeckTableIndex[cnt] = setDeck.Key;
					ArrSetDeckIndexOrder[cnt] = cnt;

					if ( SetDeckBaseObject[cnt] != null )
					{
						SetDeckBase objBaseOb = SetDeckBaseObject[cnt].GetComponent<SetDeckBase>();
						if ( objBaseOb != null )
						{
							// Make copies the deck's key and data into the item's display before
							// the item is shown.
							objBaseOb.Make( setDeck.Key, setDeck.Value );
							SetDeckBaseObject[cnt].gameObject.SetActive( true );
							++cnt;
						}
					}
				}
			}
		}
		else if( CurrentSetDeckTabIndex == (int)CardDeckType.Multi )
		{
			foreach( KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in MultiSetDeckManager.Instance.MultiSetDeckMap )
			{
				if( setDeck.Value.DeckType == CurrentSetDeckTabIndex )
				{
					ArrSetDeckTableIndex[cnt] = setDeck.Key;
					ArrSetDeckIndexOrder[cnt] = cnt;

					if( SetDeckBaseObject[cnt] != null )
					{
						SetDeckBase objBaseOb = SetDeckBaseObject[cnt].GetComponent<SetDeckBase>();
						if( objBaseOb != null )
						{
							objBaseOb.Make( setDeck.Key, setDeck.Value );
							SetDeckBaseObject[cnt].gameObject.SetActive( true );
							++cnt;
						}
					}
				}
			}
		}

		// Sets how many slots are in use. Most loops here stop at this count instead of at the
		// pool size.
		CurrentSetDeckCount = cnt;
		for ( int i = cnt; i < MaximumSetDeckObjectCount; ++i )
		{
			ArrSetDeckTableIndex[i] = -1;
			ArrSetDeckIndexOrder[i] = -1;
			SetDeckBaseObject[i].gameObject.SetActive( false );
		}

		// 변경된 데이터로 Grid 재정렬
		Grid.Reposition();
	}

	/// <summary>
	/// Linear search over the filled slots for a deck key. It returns that slot's order index,
	/// which equals the slot index, or -1 when the key is not on the current tab.
	/// </summary>
	int GetSetDeckObjectIndexOrder( int tableIndex )
	{
		for ( int i = 0; i < CurrentSetDeckCount; ++i )
		{
			if ( ArrSetDeckTableIndex[i] == tableIndex )
				return ArrSetDeckIndexOrder[i];
		}
		return -1;
	}

	public void ShowDetailInfo( int setdeckIndex, bool bShow, float deckObjectY )
	{
		// The panel is first reset to y -100, z -80. When shown, it is offset by the clicked
		// item's local y, so it opens just below that item.
		DetailInfoObject.SetActive( bShow );
		DetailInfoObject.transform.localPosition = new Vector3( DetailInfoObject.transform.localPosition.x, -100, -80 );
		if ( bShow )
		{
			DetailInfoObject.transform.localPosition = new Vector3( DetailInfoObject.transform.localPosition.x, DetailInfoObject.transform.localPosition.y + deckObjectY, -80.0f );

			string explain1 = string.Empty;
			string explain2 = string.Empty;
			string managerExplain = string.Empty;

			bool bEnable	= false;
			bool bActive	= false;

			// 색변경
			for( int i = 0; i < abilityInfoData_Label.Length; ++i )
			{
				abilityInfoData_Label[i].color	= abilityColor[(int)AbilityColor.Normal];
				abilityInfo_Label[i].color		= abilityColor[(int)AbilityColor.White];
			}

			if( CurrentSetDeckTabIndex == (int)CardDeckType.National ||
				CurrentSetDeckTabIndex == (int)CardDeckType.Club ||
				CurrentSetDeckTabIndex == (int)CardDeckType.Basic ||
				CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
			{
				GameManager.SetDeckTable data		= GameManager.Instance.GetSetDeckTableData( setdeckIndex );
				GameManager.SetDeckTable codeTeam	= null;

				if( data != null )
				{
					SetDeckManager.SetDeckData setDeck;
					// TryGetValue leaves setDeck null for a missing key. In that case bEnable and
					// bActive stay false and codeTeam stays null, so the base values are shown.
					SetDeckManager.Instance.AllSetDeckMap.TryGetValue( setdeckIndex, out setDeck );

					if( setDeck != null )
					{
						bEnable		= setDeck.bEnable;
						bActive		= setDeck.bActive;

						codeTeam	= GameManager.Instance.GetSetCodeTeamData( setDeck.SetCodeManager );
					}

					explain1		= data.set_effect_explain;
					explain2		= data.explanation;

					// Only an active deck with a manager code team shows bonuses. Otherwise the
					// table's base stats are shown as "+n".
					if( codeTeam == null || !bActive )
					{
						abilityInfoData_Label[(int)AbilityType.Stamina].text = string.Format( "+{0}", data.stamina_ability );
						abilityInfoData_Label[(int)AbilityType.Shoot].text = string.Format( "+{0}", data.shoot_ability );
						abilityInfoData_Label[(int)AbilityType.Dribble].text = string.Format( "+{0}", data.dribble_ability );
						abilityInfoData_Label[(int)AbilityType.Passing].text = string.Format( "+{0}", data.passing_ability );
						abilityInfoData_Label[(int)AbilityType.Defensive].text = string.Format( "+{0}", data.defensive_ability );
						abilityInfoData_Label[(int)AbilityType.Speed].text = string.Format( "+{0}", data.speed_ability );
						abilityInfoData_Label[(int)AbilityType.Catch].text = string.Format( "+{0}", data.catch_ability );
						managerExplain	= data.master_bonus_comment;
					}
					else
					{
						// MasterCard
						if( codeTeam.stamina_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Stamina].text = string.Format( "+{0}", ( data.stamina_ability + codeTeam.stamina_ability ) );
							abilityInfoData_Label[( int )AbilityType.Stamina].color = abilityColor[( int )AbilityColor.Special];
                            abilityInfo_Label[ ( int )AbilityType.Stamina].color = abilityColor[ ( int )AbilityColor.Special];
						}
						if( codeTeam.shoot_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Shoot].text = string.Format( "+{0}", ( data.shoot_ability + codeTeam.shoot_ability ) );
							abilityInfoData_Label[( int )AbilityType.Shoot].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Shoot].color = abilityColor[(int)AbilityColor.Special];
						}
						if( codeTeam.dribble_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Dribble].text = string.Format( "+{0}", ( data.dribble_ability + codeTeam.dribble_ability ) );
							abilityInfoData_Label[( int )AbilityType.Dribble].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Dribble].color = abilityColor[(int)AbilityColor.Special];
						}
						if( codeTeam.passing_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Passing].text = string.Format( "+{0}", ( data.passing_ability + codeTeam.passing_ability ) );
							abilityInfoData_Label[( int )AbilityType.Passing].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Passing].color = abilityColor[(int)AbilityColor.Special];
						}
						if( codeTeam.defensive_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Defensive].text = string.Format( "+{0}", ( data.defensive_ability + codeTeam.defensive_ability ) );
							abilityInfoData_Label[( int )AbilityType.Defensive].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Defensive].color = abilityColor[(int)AbilityColor.Special];
						}
						if( codeTeam.speed_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Speed].text = string.Format( "+{0}", ( data.speed_ability + codeTeam.speed_ability ) );
							abilityInfoData_Label[( int )AbilityType.Speed].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Speed].color = abilityColor[(int)AbilityColor.Special];
						}
						if( codeTeam.catch_ability > 0 )
						{
							abilityInfoData_Label[( int )AbilityType.Catch].text = string.Format( "+{0}", ( data.catch_ability + codeTeam.catch_ability ) );
							abilityInfoData_Label[( int )AbilityType.Catch].color = abilityColor[( int )AbilityColor.Special];
							abilityInfo_Label[(int)AbilityType.Catch].color = abilityColor[(int)AbilityColor.Special];
						}
						
						// The manager line becomes the bonus comment followed by the localized
						// master-card text in parentheses.
						managerExplain	= string.Format( "{0}({1})", data.master_bonus_comment, GameManager.Instance.GetLocalizationSystemTxt( (int)DefineLocalTextType.SETDECK_DETAIL_MASTERCARD ) );

					}

					// The activate control is shown only when the deck is enabled.
					obj_SetActive.gameObject.SetActive( bEnable );
				}
				else
				{
					// With no table row, every stat shows "+0" and the method returns early. The
					// background, manager text, activate button and explanation labels then keep
					// their previous state.
					DetailInfo_Label.text = string.Empty;
					for( int i = 0; i < abilityInfoData_Label.Length; ++i )
						abilityInfoData_Label[i].text = string.Format( "+{0}", 0 );

					return;
				}

				SetDetailBackground( true );
 				DetailInfoManagerEffect_Label.text = managerExplain;
			}
			else if( CurrentSetDeckTabIndex == (int)CardDeckType.Multi )
			{
				// Multi decks use their own table and never offer the activate control. They show
				// the second detail background.
				GameManager.MultiSetDeckTable multiDeckInfo = GameManager.Instance.GetMultiSetDeckTableData( setdeckIndex );

				if( multiDeckInfo != null )
				{
					explain1 = multiDeckInfo.function_explanation;
					explain2 = multiDeckInfo.explanation;
					managerExplain = multiDeckInfo.master_bonus_comment;

					SetDeckManager.SetDeckData setDeck;
					MultiSetDeckManager.Instance.MultiSetDeckMap.TryGetValue( setdeckIndex, out setDeck );

					if( setDeck != null )
					{
						bEnable = setDeck.bEnable;
						bActive = setDeck.bEnable;
					}
				}

				obj_SetActive.gameObject.SetActive( false );
				SetDetailBackground( false );
				DetailInfoManagerEffect_Label.text = managerExplain;
			}
			
			DetailInfo_Label.text				= explain2;

			// The button state is the reverse of the deck's active flag: obj_SetActiveButton[0]
			// appears while the deck is not active.
			SetActiveButton( !bActive );

			// Opening or closing details also closes the type-sort menu and clears the player
			// marks.
			CloseTypeSortButton();

			DetailInfoExplain_Label.text		= explain1;
		}
	}

	void SetDetailBackground( bool bActive )
	{
		// obj_Detail[0] is the layout for the four single-deck tabs and obj_Detail[1] is the Multi
		// layout. Exactly one of the two is shown.
		obj_Detail[0].SetActive( bActive );
		obj_Detail[1].SetActive( !bActive );
	}

	/// <summary>
	/// Toggles the gap under one item by moving every later item 166 units. Clicking the item that
	/// is already selected closes the gap; any other item opens one.
	/// </summary>
	public void SetDeckReposition( int setdeckIndex )
	{
		if( ArrSetDeckTableIndex == null ) return;

		// Only filled slots are searched. A key of -1, as passed by the tab setters, finds nothing
		// unless some deck's key is -1, so those calls do nothing.
		for( int i = 0; i < CurrentSetDeckCount; ++i )
		{
			if( ArrSetDeckTableIndex[i] == setdeckIndex )
			{
				bool bClosedAll = false;
				if( SelectedSetDeckOrderIndex == i )
				{
					bClosedAll = true;
				}
				else
				{
					bClosedAll = false;
				}

				// Example with five slots: opening slot 1 moves slots 2 to 4 down 166. Opening it
				// again moves them back up 166 and clears both selection fields.
				for( int j = i + 1; j < CurrentSetDeckCount; ++j )
				{
					float moveNext = SetDeckBaseObject[ArrSetDeckIndexOrder[j]].transform.localPosition.y;
					if( bClosedAll )
					{
						moveNext += (166);
					}
					else
					{
						moveNext -= (166);
					}
					SetDeckBaseObject[ArrSetDeckIndexOrder[j]].transform.localPosition = new Vector3( SetDeckBaseObject[ArrSetDeckIndexOrder[j]].transform.localPosition.x, moveNext, SetDeckBaseObject[ArrSetDeckIndexOrder[j]].transform.localPosition.z );
				}

				if( bClosedAll )
				{
					ClickedSetDeckTableIndex = -1;
					SelectedSetDeckOrderIndex = -1;
				}
				else
				{
					ClickedSetDeckTableIndex = setdeckIndex;
					SelectedSetDeckOrderIndex = i;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Despite the parameter name, the value is a slot index. The marker is parented to that item
	/// at a fixed offset so it scrolls with it, and is returned under the grid when hidden.
	/// </summary>
	void ActiveSetDeckSprite( bool bShow, int setdecktableIndex )
	{
		if( bShow )
		{
			// A slot of -1, for example when the player deck's set deck is not on this tab, hides
			// the marker.
			if( setdecktableIndex == -1 ) //선수 덱 초기화의 경우
			{
				ActiveSprite_Panel.SetActive( false );
				return;
			}

			ActiveSprite_Panel.SetActive( true );
			ActiveSprite_Panel.transform.parent = SetDeckBaseObject[setdecktableIndex].transform;
			ActiveSprite_Panel.transform.localPosition = new Vector3( -222.0f, 51.0f, -1.0f );
		}
		else
		{
			ActiveSprite_Panel.transform.parent = Grid.transform;
			ActiveSprite_Panel.SetActive( false );
		}
	}

	public void SetDeckObjectRePosition( int setdeckIndex )
	{
		// An open item is closed before a different one opens. Otherwise both gaps would stay open
		// and the later items would be shifted twice. Example: slot 1 open, click slot 3: slots 2
		// to 4 move up 166, then slot 4 moves down 166.
		if ( ClickedSetDeckTableIndex != setdeckIndex && ClickedSetDeckTableIndex > -1 )
		{
			SetDeckReposition( ClickedSetDeckTableIndex );
		}
		SetDeckReposition( setdeckIndex );
	}

	#region 셋덱 타입 버튼 컨트롤
	// 기본
	void BasicSetDeckButtonDown()
	{
		// 이미 해당 탭이 선택되어있으면 리턴
		if ( CurrentSetDeckTabIndex == (int)CardDeckType.Basic )
			return;

		SetBasicSetDeckTab();
		CloseTypeSortButton();

	}

	void UpdateActiveSetDeckObject()
	{
		//화면에 보이는 리스트 갱신
		UpdateShowSetDeckObject();

		// 리스트에 국대 활성화 Sprite 설정
		UpdateActiveSetDeckSprite();
	}

	/// <summary>
	/// Used only by the Multi tab. StartCoroutine runs the code up to the first yield immediately,
	/// so the refresh below runs one frame later, after the immediate refresh in
	/// SetMultiSetDeckTab. The team power is also recalculated.
	/// </summary>
	IEnumerator WaitForUpdateActiveSetDeckObject()
	{
		yield return 0;

		//화면에 보이는 리스트 갱신
		UpdateShowSetDeckObject();

		// 리스트에 국대 활성화 Sprite 설정
		UpdateActiveSetDeckSprite();

		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
	}

	void OpenTypeSortButtonDown()
	{
		// The player speech bubble is shown only while the sort menu is closed.
		bTypeSortPanelOpen = !bTypeSortPanelOpen;
		obj_TypeSortButtons.SetActive( bTypeSortPanelOpen );
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( !bTypeSortPanelOpen );
	}

	void CloseTypeSortButton()
	{
		// Closing the menu also removes the set-deck marks from all 11 player cards.
		ClearMark();
		bTypeSortPanelOpen = false;
		obj_TypeSortButtons.SetActive( bTypeSortPanelOpen );
		TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( !bTypeSortPanelOpen );
	}
	/// <summary>
	/// Each tab setter follows the same order: clear effects and marks, set the tab sprites and
	/// CurrentSetDeckTabIndex, refill the slots, hide the detail panel, rewind the scroll, resize
	/// the scrollbar, then recompute visible items, effects and the active marker. The Premium and
	/// Multi setters set all three sub-tab sprites to Default.
	/// </summary>
	public void SetPremiumSetDeckTab()
	{
		SetDeckChangeClear();
		BasicSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		ClubSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		NationSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		CurrentSetDeckTabIndex = (int)CardDeckType.Premium;
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		// Must come after CurrentSetDeckTabIndex is set, because the refill reads which deck type
		// to take.
		ChangeSetDeckObjectData();
		SetDeckReposition( ClickedSetDeckTableIndex );
		SelectedSetDeckOrderIndex = -1;
		ShowDetailInfo( -1, false, 0.0f );
		MoveDragPanelStartPosition();
		UpdateInvisibleScrollBarSize();
		ActiveSprite_Panel.SetActive( false );

		// Visibility is recomputed immediately, because Update acts only after the list moves.
		UpdateActiveSetDeckObject();
		lb_typeSortText.text = GameManager.Instance.GetLocalizationSystemTxt( (int)DefineLocalTextType.SEASON_PACKAGE_PRODUCT_PRICE_TYPE_NAME_PREMIUM );
	}
	public void SetBasicSetDeckTab()
	{
		SetDeckChangeClear();
		BasicSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Active";
		ClubSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		NationSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		CurrentSetDeckTabIndex = (int)CardDeckType.Basic;
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		ChangeSetDeckObjectData();
		SetDeckReposition( ClickedSetDeckTableIndex );
		SelectedSetDeckOrderIndex = -1;
		ShowDetailInfo( -1, false, 0.0f );
		MoveDragPanelStartPosition();
		UpdateInvisibleScrollBarSize();
		ActiveSprite_Panel.SetActive( false );

		UpdateActiveSetDeckObject();
		lb_typeSortText.text = GameManager.Instance.GetLocalizationSystemTxt( (int)DefineLocalTextType.MENU_SETDECK_TYPE_BASIC );
	}
	
	// 구단
	void ClubSetDeckButtonDown()
	{
		// 이미 해당 탭이 선택되어있으면 리턴
		if ( CurrentSetDeckTabIndex == (int)CardDeckType.Club )
			return;

		SetClubSetDeckTab();
		CloseTypeSortButton();
	}

	// 멀티토너먼트
	void MultiSetDeckButtonDown()
	{
		if( CurrentSetDeckTabIndex == (int)CardDeckType.Multi )
			return;

		SetMultiSetDeckTab();
		CloseTypeSortButton();
	}

	void SetMultiSetDeckTab()
	{
		SetDeckChangeClear();
		BasicSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		ClubSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		NationSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		CurrentSetDeckTabIndex = (int)CardDeckType.Multi;
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		ChangeSetDeckObjectData();
		SetDeckReposition( ClickedSetDeckTableIndex );
		SelectedSetDeckOrderIndex = -1;
		ShowDetailInfo( -1, false, 0.0f );
		MoveDragPanelStartPosition();
		UpdateInvisibleScrollBarSize();
		ActiveSprite_Panel.SetActive( false );

		// The coroutine repeats the refresh one frame later; the call below covers the current
		// frame.
		StartCoroutine( WaitForUpdateActiveSetDeckObject() );
		UpdateActiveSetDeckObject();

	}

	void SetClubSetDeckTab()
	{
		SetDeckChangeClear();
		BasicSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		ClubSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Active";
		NationSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		CurrentSetDeckTabIndex = (int)CardDeckType.Club;
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		ChangeSetDeckObjectData();
		SetDeckReposition( ClickedSetDeckTableIndex );
		SelectedSetDeckOrderIndex = -1;
		ShowDetailInfo( -1, false, 0.0f );
		MoveDragPanelStartPosition();
		UpdateInvisibleScrollBarSize();
		ActiveSprite_Panel.SetActive( false );

		UpdateActiveSetDeckObject();
		lb_typeSortText.text = GameManager.Instance.GetLocalizationSystemTxt( (int)DefineLocalTextType.MENU_SETDECK_TYPE_CLUB );

	}
	// 국대
	void NationSetDeckButtonDown()
	{
		// 이미 해당 탭이 선택되어있으면 리턴
		if ( CurrentSetDeckTabIndex == (int)CardDeckType.National )
			return;

		SetNationSetDeckTab();
		CloseTypeSortButton();
	}

	/// <summary>
	/// Hides the scrollbar sprite until the next scroll movement. It also returns all 18 effects
	/// under this object, so none stays on an item that the new tab refills.
	/// </summary>
	void SetDeckChangeClear()
	{
		InvisibleScrollBar_Sprite.gameObject.SetActive( false );

		for ( int i = 0; i < 6; i++ )
		{
			//효과 원래대로 원위치
			if( SClassClubSetDeckEffect[i] != null )
			{
				SClassClubSetDeckEffect[i].gameObject.SetActive( false );
				SClassClubSetDeckEffect[i].transform.parent = this.gameObject.transform;
			}
			
			if( SClassNationSetDeckEffect[i] != null )
			{
				SClassNationSetDeckEffect[i].gameObject.SetActive( false );
				SClassNationSetDeckEffect[i].transform.parent = this.gameObject.transform;
			}
			
			if( PremiumSetDeckEffect[i] != null )
			{
				PremiumSetDeckEffect[i].gameObject.SetActive( false );
				PremiumSetDeckEffect[i].transform.parent = this.gameObject.transform;
			}
		}
		ClearMark();
	}

	void SetNationSetDeckTab()
	{
		SetDeckChangeClear();
		BasicSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		ClubSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Default";
		NationSetDeckBackground_Sprite.spriteName = "setdeck_Subtab_Active";
		CurrentSetDeckTabIndex = (int)CardDeckType.National;
		ShowSetDeckDetailIndex = -1;
		ClickedSetDeckTableIndex = -1;
		ChangeSetDeckObjectData();
		SetDeckReposition( ClickedSetDeckTableIndex );
		SelectedSetDeckOrderIndex = -1;
		ShowDetailInfo( -1, false, 0.0f );
		MoveDragPanelStartPosition();
		UpdateInvisibleScrollBarSize();
		ActiveSprite_Panel.SetActive( false );

		UpdateActiveSetDeckObject();
		lb_typeSortText.text = GameManager.Instance.GetLocalizationSystemTxt( (int)DefineLocalTextType.MENU_SETDECK_TYPE_NATIONAL );

	}
	// 프리미엄
	void PremiumSetDeckButtonDown()
	{
		// 이미 해당 탭이 선택되어있으면 리턴
		if( CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
			return;

		SetPremiumSetDeckTab();
		CloseTypeSortButton();
	}

	void SetActiveButtonDown()
	{
		// During a tutorial the press counts only if TutorialManager.Progress(false) accepts it;
		// otherwise it is ignored.
		if( TutorialManager.Instance.isRunning() )
		{
			//Do not progress
			if( TutorialManager.Instance.Progress( false ) == false )
				return;
		}
		CloseTypeSortButton();

		bool bFind = false;

		// ArrSetDeckIndexOrder is the identity, so the nested loops match at i = 0, j = 0 whenever
		// any slot is filled. The block then runs once on ShowSetDeckDetailIndex, and with an
		// empty tab nothing is toggled.
		for ( int i = 0; i < CurrentSetDeckCount; ++i )
		{
			for( int j = 0; j < CurrentSetDeckCount; ++j )
			{
				if ( ArrSetDeckIndexOrder[j] == i )
				{
					// OrderIndex[i] = i 번째 순서의 인덱스
					SetDeckBase baseObj = SetDeckBaseObject[i].GetComponent<SetDeckBase>();
					if ( baseObj != null )
					{
						if( ShowSetDeckDetailIndex != -1 )
						{
							// Pressing on the deck that is already chosen deactivates it.
							// ChangeSetDeck is set to 0 and that deck's active flag is cleared.
							if( TeamManagingMain.Instance.ChangeSetDeck == ArrSetDeckTableIndex[ShowSetDeckDetailIndex] )
							{
								TeamManagingMain.Instance.ChangeSetDeck = 0;
								ActiveSetDeckSprite( false, ShowSetDeckDetailIndex );
								SetActiveButton( true );
								SetDeckManager.SetDeckData setDeck;
								SetDeckManager.Instance.AllSetDeckMap.TryGetValue(ArrSetDeckTableIndex[ShowSetDeckDetailIndex], out setDeck);
								setDeck.bActive = false;

								//사운드
								SoundManager.Instance.PlaySound(1319, 0f, 1f, false);
							}
							else
							{
								// Choosing a deck makes it the only active one: every entry in
								// AllSetDeckMap, whatever its type, has its active flag set to
								// match only this key.
								TeamManagingMain.Instance.ChangeSetDeck = ArrSetDeckTableIndex[ShowSetDeckDetailIndex];
								ActiveSetDeckSprite( true, ShowSetDeckDetailIndex );
								SetActiveButton( false );

								foreach (KeyValuePair<int, SetDeckManager.SetDeckData> setDeck in SetDeckManager.Instance.AllSetDeckMap)
								{
									if(setDeck.Key == ArrSetDeckTableIndex[ShowSetDeckDetailIndex])
									{
										setDeck.Value.bActive = true;
									}
									else
									{
										setDeck.Value.bActive = false;
									}
								}

								//사운드
								SoundManager.Instance.PlaySound(1318, 0f, 1f, false);
								
								TeamManagingMain.Instance.SelectionPlayerScript.UpdateSelectionPlayerPanel_ActiveSetDeckData();
							}

							// Both player-panel calls receive the new ChangeSetDeck, which is 0
							// after a deactivation.
							TeamManagingMain.Instance.SelectionPlayerScript.UpdateSetDeck( TeamManagingMain.Instance.ChangeSetDeck );
							TeamManagingMain.Instance.SelectionPlayerScript.PlayerDeckSlot_UpdateSetDeckCode( TeamManagingMain.Instance.ChangeSetDeck );
						}
						bFind = true;
						break;
					}
				}
			}
			if ( bFind ) 
				break;
		}

		//페이지 갱신
		SetDeckManager.Instance.Sort();
		if( CurrentSetDeckTabIndex == (int)CardDeckType.Basic )
		{
			SetBasicSetDeckTab();
		}
		else if( CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
		{
			SetPremiumSetDeckTab();
		}
		else if ( CurrentSetDeckTabIndex == (int)CardDeckType.Club )
		{
			SetClubSetDeckTab();
		}
		else if ( CurrentSetDeckTabIndex == (int)CardDeckType.National )
		{
			SetNationSetDeckTab();
		}
		else if ( CurrentSetDeckTabIndex == (int)CardDeckType.Multi )
		{
			SetMultiSetDeckTab();
		}

		ShowDetailInfo( -1, false, 0.0f );

		UpdateActiveSetDeckSprite();

		// The multi-set manager and total team power are refreshed last, after the active flags
		// have changed.
		MultiSetDeckManager.Instance.UpdateDeck();
		MultiSetDeckManager.Instance.Sort();
		TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalTeamPower();
	}
	void SetActiveButton( bool bActive )
	{
		obj_SetActiveButton[0].SetActive( bActive );
		obj_SetActiveButton[1].SetActive( !bActive );
	}
	#endregion

	#region 버튼 클릭
	// 셋덱객체 클릭
	void SetDeckClicked( GameObject obj )
	{
		if( TutorialManager.Instance.isRunning() )
		{
			//Do not progress
			if( TutorialManager.Instance.Progress( false ) == false )
				return;
		}

		int clickedOrderIndex = -1;
		bool showDetail = false;

		// The clicked object is matched by its unique pool name. Its order index j equals the slot
		// index i because the order table is the identity.
		for ( int i = 0; i < CurrentSetDeckCount; ++i )
		{
			if ( SetDeckBaseObject[i].name.CompareTo( obj.name ) == 0 )
			{
				for ( int j = 0; j < CurrentSetDeckCount; ++j )
				{
					if ( ArrSetDeckIndexOrder[j] == i )
					{
						clickedOrderIndex = j;
						// OrderIndex[i] = i 번째 순서의 인덱스
						break;
					}
				}

				
				if ( ShowSetDeckDetailIndex != -1 )
				{
					// The previously open item's detail flag is cleared before the new state is
					// chosen.
					SetDeckBaseObject[ShowSetDeckDetailIndex].IsDetailInfo( false );
				}

				// Clicking the open item closes it and clears the marks; clicking any other item
				// opens that one.
				if ( ShowSetDeckDetailIndex == clickedOrderIndex )
				{
					showDetail = false;
					ShowSetDeckDetailIndex = -1;
					ClearMark();
				}
				else
				{
					showDetail = true;
					ShowSetDeckDetailIndex = clickedOrderIndex;
				}

				SetDeckObjectRePosition( ArrSetDeckTableIndex[i] );
				// The gap is adjusted first, so the y read here is the item's position after any
				// earlier gap has closed, and the panel lands under its current place.
				ShowDetailInfo( ArrSetDeckTableIndex[i], showDetail, SetDeckBaseObject[ArrSetDeckIndexOrder[i]].transform.localPosition.y );

				if ( showDetail )
				{
					MarkSetDeckPlayer( ArrSetDeckTableIndex[i] );
				}

				// Visibility is recomputed because moving items can change which ones fall inside
				// the visible band.
				UpdateShowSetDeckObject();
				obj.GetComponent<SetDeckBase>().IsDetailInfo( showDetail );
				break;
			}
		}
	}
	public void ClearMark()
	{
		// Marks are per player-card position on the selected lineup, positions 0 to 10.
		for( int i = 0; i < 11; i++ )
		{

			TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( i, false );
		}
	}
	void MarkSetDeckPlayer( int deckTableIndex )
	{
        // 마크 초기화
        ClearMark();

		if( CurrentSetDeckTabIndex == (int)CardDeckType.National || 
			CurrentSetDeckTabIndex == (int)CardDeckType.Club ||
			CurrentSetDeckTabIndex == (int)CardDeckType.Basic ||
			CurrentSetDeckTabIndex == (int)CardDeckType.Premium )
		{
			GameManager.SetDeckTable deckTable = GameManager.Instance.GetSetDeckTableData( deckTableIndex );
			if ( deckTable != null )
			{
				// The branch follows the table's set_type, not the current tab. Basic and Premium
				// decks share the routine that reads card IDs from the deck itself.
				switch ( deckTable.set_type )
				{
				case (int)CardDeckType.National:
					MarkNationDeckPlayer( deckTableIndex );
					break;
				case (int)CardDeckType.Club:
					MarkClubDeckPlayer( deckTableIndex );
					break;
				case (int)CardDeckType.Basic:
				case (int)CardDeckType.Premium:
					MarkBasicDeckPlayer( deckTableIndex );
					break;
				}
			}
		}
	}

	/// <summary>
	/// 국대 셋덱에 있는 유저의 마크를 표시
	/// </summary>
	/// <param name="deckTableIndex">덱 테이블 인덱스</param>
	void MarkNationDeckPlayer( int deckTableIndex )
	{
		GameManager.SetDeckTable deckTable = GameManager.Instance.GetSetDeckTableData( deckTableIndex );
		if ( deckTable == null )
			return;

		// Checks each of the 11 lineup positions with SetDeckManager.CheckSetDeckPlayer for
		// National decks. A position whose card has no player info keeps its current mark.
		for ( int i = 0; i < 11; ++i )
		{
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i] );
			if ( playerInfo != null )
			{
				if( SetDeckManager.Instance.CheckSetDeckPlayer( deckTableIndex, TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i], (int)CardDeckType.National ) )
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( i, true );
				}
				else
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( i, false );
				}
			}
		}
	}
	/// <summary>
	/// 구단 셋덱에 있는 유저의 마크를 표시
	/// </summary>
	/// <param name="deckTableIndex">덱 테이블 인덱스</param>
	void MarkClubDeckPlayer( int deckTableIndex )
	{
		GameManager.SetDeckTable deckTable = GameManager.Instance.GetSetDeckTableData( deckTableIndex );
		if ( deckTable == null )
			return;

		// Same check as for National decks, asked for the Club type.
		for ( int i = 0; i < 11; ++i )
		{
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i] );
			if ( playerInfo != null )
			{
				if( SetDeckManager.Instance.CheckSetDeckPlayer( deckTableIndex, TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i], (int)CardDeckType.Club ) )
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( i, true );
				}
				else
				{
					TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( i, false );
				}
			}
		}
	}
	/// <summary>
	/// 기본 셋덱에 있는 유저의 마크를 표시
	/// </summary>
	/// <param name="deckTableIndex">덱 테이블 인덱스</param>
	void MarkBasicDeckPlayer( int deckTableIndex )
	{
		GameManager.SetDeckTable deckTable = GameManager.Instance.GetSetDeckTableData( deckTableIndex );
		if ( deckTable == null )
			return;

		// Finds the Basic or Premium entry whose key equals the table's index. Each card ID in
		// that deck marks every lineup position holding the same card, and the search stops after
		// the first matching entry with a card list. Unmatched positions are not cleared here, so
		// MarkSetDeckPlayer clears all marks first.
		foreach( KeyValuePair< int, SetDeckManager.SetDeckData > _deckInfo in SetDeckManager.Instance.AllSetDeckMap )
		{
			if ( _deckInfo.Value.DeckType == (int)CardDeckType.Basic || _deckInfo.Value.DeckType == (int)CardDeckType.Premium )
			{
				if ( _deckInfo.Key == deckTable.index )
				{
					if ( _deckInfo.Value.arrPlayerCardID != null )
					{
						for ( int i = 0; i < _deckInfo.Value.arrPlayerCardID.Count; i++ )
						{
							for ( int j = 0; j < 11; ++j )
							{
								if ( TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[j] == (long)_deckInfo.Value.arrPlayerCardID[i] )
								{
									TeamManagingMain.Instance.SelectionPlayerScript.ShowCardSetDeckMark( j, true );
								}
							}
						}
						break;
					}
				}
			}
		}
	}
	#endregion
}
