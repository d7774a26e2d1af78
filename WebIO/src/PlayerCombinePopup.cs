/*
 * Drives the card-combine popup. The player picks player or manager cards into three material
 * slots, may attach a lucky item and a preservation item, and then starts a combine. Selections
 * are stored in SendMaterialCardData, shown by the MaterialCard widgets and counted by
 * MaterialCardCounter, and DeleteMaterialCard is the shared path for clearing a slot. Pressing
 * start runs CombineStartButtonDown and then up to two warning popups, whose confirm callback
 * re-enters CheckCombineNoticePopup, before CombineStart. CombineStart first sends the deck
 * through UpdateChangeData and then chains ReqCombine and the combine request. SetCombineCardData
 * applies the resulting card, removes the materials locally, consumes the used items and calls
 * Reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerCombinePopup : MonoBehaviour {
	/// <summary>
	/// Parent panels for the slot widgets. LoadPrefab indexes entries 0 to 2, so the inspector must
	/// supply at least three.
	/// </summary>
	public UIPanel[] MaterialCard_Panel = null;
	/// <summary>
	/// Slot widgets built by LoadPrefab. Widget i displays the card held in
	/// SendMaterialCardData[i].
	/// </summary>
	private CardBase[] MaterialCard = null;
	//3개 등록해야 합니다.

	public UIPanel PlayerCombinePopupEtcCards_Panel = null;
	private ItemCardBase LuckyCard = null; //행운의 카드
	private ItemCardBase PreservationCard = null; //보존의 카드

	public UIButton CombineStart_Button = null;
	public UIButton UseLuckyCardItem_Button = null; //행운의 카드사용 버튼
	public UIButton UsePreservationCardItem_Button = null; //보존의 카드사용 버튼
	public UIButton LuckyCardDelete_Button = null; //행운의 카드 삭제버튼
	public UIButton PreservationCardDelete_Button = null; //보존의 카드 삭제버튼
	public UILabel MaterialCardCount_Label = null; //조합 재료 카드 갯수 (0/3)장 선택 이런 것.
	public UILabel Title_Label = null; //조합 결과 라벨
	/// <summary>
	/// Count of filled slots. AddMaterialCard increments it and DeleteMaterialCard decrements it.
	/// The combine, warning and cleanup loops read slots from index 0 up to this count.
	/// </summary>
	private int MaterialCardCounter = 0;


	private int AutoCombineMininumGrade = 1;	//'자동 조합' 시 지정되는, 조합 재료 중 최대 등급이 이 등급 이상이면 '자동 조합' 하지 않도록만들기(전설카드의 경우 예외 팝업)
	//카드의 등급(레어:2, 엘리트:3, 마스터:4, 레전드:5)

	private int PreserveItemCode = 0;
	/// <summary>
	/// A value of 0 means no lucky item. AddLuckyCard sets it to UseItemPopup.CombineLuckyItemCode.
	/// It is sent with the combine request next to PreserveItemCode, where 0 likewise means no
	/// preservation item.
	/// </summary>
	private int LuckyItemCode = 0;

	private long[] materialCardID = new long[(int)GameManager.eMIXED_MATERIAL_MAX_COUNT];
	private int[] materialCardCode = new int[ (int)GameManager.eMIXED_MATERIAL_MAX_COUNT ];

	/// <summary>
	/// Per-slot selection sent to the server. A slot counts as empty when its id equals
	/// GameManager.eMY_CARDLIST_INDEX_NULL. Initialize allocates one element more than the slot
	/// count and fills only the slot entries.
	/// </summary>
	private PlayerCombinePopup.MaterialCardData[] SendMaterialCardData = null;
	

	private bool bAutoCombine = false;
	private bool bAutoReady = false;
	private float AutoReadyPressTime = 0;
	private float AutoReadyReleaseTime = 0;

	/// <summary>
	/// These flags keep each warning to at most one showing per attempt. The confirm callback
	/// re-runs CheckCombineNoticePopup, which skips any warning already marked. NoticePopupCancel
	/// and CombineStart clear both flags.
	/// </summary>
	private bool CheckPlusPointNoticePopup = false; //한번 플러스 카드 조합 주의사항 팝업을 띄우고. 혹시 뒤에 가서 레전드 카드 조합 주의사항 팝업을 또 띄워야 할 경우, 플러스 카드 조합 주의사항 팝업은 체크하지 않도록 한다.
	private bool CheckNoAnyLegendNoticePopup = false; //무조건 1번만 체크하게끔 만들기

	/// <summary>
	/// Read only by AutoAddButtonDown. When it is nonzero, auto-fill stops after two cards and then
	/// adds this card into the remaining slot.
	/// </summary>
	private long newCard;

	// Use this for initialization
	void Start () {
		// Unity calls Start once per component, so the sound plays on the first activation and not
		// on later re-activations.
		SoundManager.Instance.PlaySound( (int)eSOUND_LIST.TOWN_ENTER_POPUP );

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Lazily builds the three material slot widgets and the two item widgets from prefabs. Any
	/// widget already built is skipped, so repeated Initialize calls reuse the existing objects.
	/// Material slots route clicks to PlayerCardClicked through the prefab's own UIButtonMessage.
	/// Item widgets get a newly added UIButtonMessage plus a collider so they can be clicked.
	/// </summary>
	void LoadPrefab()
	{
		if(MaterialCard == null)
		{
			// Sized at three to match the slot panels and the "/3" shown on the count label.
			MaterialCard = new CardBase[3]; //3개 등록해야 합니다.
		}

		if(MaterialCard[0] == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
			obj = Instantiate(obj) as GameObject;
			MaterialCard[0] = obj.GetComponent<CardBase>();
			MaterialCard[0].transform.parent = MaterialCard_Panel[0].gameObject.transform;
			MaterialCard[0].transform.localPosition = Vector3.zero;
			// Scaled to 0.65 to fit the slot panel. The widget stays hidden until AddMaterialCard
			// fills it.
			MaterialCard[0].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
			MaterialCard[0].transform.localRotation = Quaternion.identity;
			// PlayerCardClicked compares the clicked object's name against this name to find the
			// slot, so every slot needs a distinct name.
			MaterialCard[0].name = "MaterialCard_" + 0;
			MaterialCard[0].gameObject.SetActive(false);

			//버튼 이벤트 추가
			UIButtonMessage button_script = MaterialCard[0].GetComponent<UIButtonMessage>();
			if(button_script != null)
			{
				// NGUI's UIButtonMessage sends functionName to target and passes the clicked
				// GameObject. That is how PlayerCardClicked receives its obj argument.
				button_script.target = this.gameObject;
				button_script.functionName = "PlayerCardClicked";
			}
		}
		
		if(MaterialCard[1] == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
			obj = Instantiate(obj) as GameObject;
			MaterialCard[1] = obj.GetComponent<CardBase>();
			MaterialCard[1].transform.parent = MaterialCard_Panel[1].gameObject.transform;
			MaterialCard[1].transform.localPosition = Vector3.zero;
			MaterialCard[1].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
			MaterialCard[1].transform.localRotation = Quaternion.identity;
			MaterialCard[1].name = "MaterialCard_" + 1;
			MaterialCard[1].gameObject.SetActive(false);

			//버튼 이벤트 추가
			UIButtonMessage button_script = MaterialCard[1].GetComponent<UIButtonMessage>();
			if(button_script != null)
			{
				button_script.target = this.gameObject;
				button_script.functionName = "PlayerCardClicked";
			}
		}
		
		if(MaterialCard[2] == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
			obj = Instantiate(obj) as GameObject;
			MaterialCard[2] = obj.GetComponent<CardBase>();
			MaterialCard[2].transform.parent = MaterialCard_Panel[2].gameObject.transform;
			MaterialCard[2].transform.localPosition = Vector3.zero;
			MaterialCard[2].transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
			MaterialCard[2].transform.localRotation = Quaternion.identity;
			MaterialCard[2].name = "MaterialCard_" + 2;
			MaterialCard[2].gameObject.SetActive(false);

			//버튼 이벤트 추가
			UIButtonMessage button_script = MaterialCard[2].GetComponent<UIButtonMessage>();
			if(button_script != null)
			{
				button_script.target = this.gameObject;
				button_script.functionName = "PlayerCardClicked";
			}
		}

		if(LuckyCard == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			obj = Instantiate(obj) as GameObject;
			LuckyCard = obj.GetComponent<ItemCardBase>();
			LuckyCard.name = "LuckyCard";
			LuckyCard.transform.parent = PlayerCombinePopupEtcCards_Panel.gameObject.transform;
			// Placed at a fixed spot in the extra-cards panel, to the left of the preservation
			// widget at x -305.
			LuckyCard.transform.localPosition = new Vector3(-474.0f, -155.0f, 100.0f);
			LuckyCard.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			LuckyCard.transform.localRotation = Quaternion.identity;
			
			//버튼 이벤트 추가
			UIButtonMessage button_script = LuckyCard.gameObject.AddComponent<UIButtonMessage>();
			if(button_script != null)
			{
				button_script.target = this.gameObject;
				button_script.functionName = "LuckyCardClick";
			}
			
			// Adds a collider sized to the widget's contents so NGUI can register clicks for the
			// UIButtonMessage added above.
			NGUITools.AddWidgetCollider(LuckyCard.gameObject);
			
			//초기화
			LuckyCard.gameObject.SetActive(false);
		}
		
		if(PreservationCard == null)
		{
			GameObject obj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			obj = Instantiate(obj) as GameObject;
			PreservationCard = obj.GetComponent<ItemCardBase>();
			PreservationCard.name = "PreservationCard";
			PreservationCard.transform.parent = PlayerCombinePopupEtcCards_Panel.gameObject.transform;
			PreservationCard.transform.localPosition = new Vector3(-305.0f, -155.0f, 100);
			PreservationCard.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			PreservationCard.transform.localRotation = Quaternion.identity;

			//버튼 이벤트 추가
			UIButtonMessage button_script = PreservationCard.gameObject.AddComponent<UIButtonMessage>();
			if(button_script != null)
			{
				button_script.target = this.gameObject;
				button_script.functionName = "PreservationCardClick";
			}

			NGUITools.AddWidgetCollider(PreservationCard.gameObject);

			//초기화
			PreservationCard.gameObject.SetActive(false);
		}
	}

	

	/// <summary>
	/// Prepares the popup for a fresh selection. It builds the widgets, replaces every slot entry
	/// with an empty MaterialCardData, clears each slot, sets the counter to 0 and shows both item
	/// use buttons. It does not clear LuckyItemCode or PreserveItemCode; Reset does that.
	/// </summary>
	public void Initialize()
	{
		LoadPrefab();

		if(SendMaterialCardData == null)
			SendMaterialCardData = new PlayerCombinePopup.MaterialCardData[(int)GameManager.eMIXED_MATERIAL_MAX_COUNT + 1];

		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
			SendMaterialCardData[i] = new MaterialCardData();

		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
		{
			MaterialCard[i].gameObject.SetActive(false);
			// DeleteMaterialCard decrements the counter for each slot it clears. That is why the
			// counter is set to 0 after this loop and not before it.
			DeleteMaterialCard(i);
		}

		MaterialCardCounter = 0;
		MaterialCardCount_Label.text = "(" + MaterialCardCounter + "/3)장 선택";


		LuckyCardDelete_Button.gameObject.SetActive(false);
		PreservationCardDelete_Button.gameObject.SetActive(false);

		UseLuckyCardItem_Button.gameObject.SetActive(true);
		UsePreservationCardItem_Button.gameObject.SetActive(true);

		bAutoCombine = false;
		AutoCombineMininumGrade = (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE;
		bAutoReady = false;
		AutoReadyPressTime = 0;
		AutoReadyReleaseTime = 0;

		Title_Label.color = new Color(1,1,1);
	}

	/// <summary>
	/// Puts a card into the first empty slot, or deselects it if it is already chosen: adding the
	/// same id again clears that slot and returns false. Locked cards are rejected with a warning.
	/// It also returns false when no slot is free. Example: with slots [A, empty, B], adding C
	/// fills index 1 and the counter goes from 2 to 3. Adding A again clears index 0 instead.
	/// </summary>
	public bool AddMaterialCard(long cardID, bool bManager )
	{
		if(TeamManagingMain.Instance.IsCardLock( cardID ))
		{
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning( string.Empty, GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_LOCKCARD_GROUP_4 ), 
			                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING ),
			                                                        string.Empty);
			return false;
		}

		// First slot whose entry is null or holds the empty id. It stays -1 when every slot is
		// taken.
		int CurrentIndex = -1;
		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
		{
			if(SendMaterialCardData[i] == null)
			{
				CurrentIndex = i;
				break;
			}
			else
			{
				if(SendMaterialCardData[i].id == GameManager.eMY_CARDLIST_INDEX_NULL)
				{
					CurrentIndex = i;
					break;
				}
			}
		}

		GameManager.PlayerInfo playerInfo = null;
		long playerCardID = GameManager.eMY_CARDLIST_INDEX_NULL;
		GameManager.ManagerInfo managerInfo = null;
		long managerCardID = GameManager.eMY_CARDLIST_INDEX_NULL;

		if(bManager == false)
		{
			playerCardID = cardID;
			playerInfo = GameManager.Instance.GetMyPlayerCardInfo( playerCardID );
			
			// Selecting a card that is already chosen deselects it. This check runs before the
			// full-slots check, so deselecting still works when all slots are filled.
			for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
			{
				if(SendMaterialCardData[i].id == playerCardID)
				{
					DeleteMaterialCard(i);
					return false;
				}
			}
		}
		else
		{
			managerCardID = cardID;
			managerInfo = GameManager.Instance.GetMyManagerCardInfo( managerCardID );
			
			for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
			{
				if(SendMaterialCardData[i].id == managerCardID)
				{
					DeleteMaterialCard(i);
					return false;
				}
			}
			
			
		}

		// No free slot, so the card is ignored without showing a message.
		if(CurrentIndex == -1)
			return false;

		if(MaterialCard[CurrentIndex] != null)
		{
			if(bManager == false)
			{
				//본인카드인 경우는 자기자신의 카드가 벌써 있으면 카드 추가 없음.
				for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
				{
					if(SendMaterialCardData[i].id == playerCardID)
					{
						TeamManagingMain.Instance.CommonPopupScript.OpenWarning( GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_COMBINE_FEED_22 ),
						                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_COMBINE_FEED_23 ),
						                                                        string.Empty, string.Empty);
						return false;
					}
				}
				
				// The widget is shown first, and MakePlayerCard then draws it using the current
				// ChangeUniform setting.
				MaterialCard[CurrentIndex].gameObject.SetActive(true);
				
				//카드 자체 만들기
				if(MaterialCard[CurrentIndex] != null && playerInfo != null && playerCardID != GameManager.eMY_CARDLIST_INDEX_NULL)
				{
					MaterialCard[CurrentIndex].MakePlayerCard( playerInfo, TeamManagingMain.Instance.ChangeUniform );
					
					SendMaterialCardData[CurrentIndex] = new MaterialCardData();
					SendMaterialCardData[CurrentIndex].id = playerCardID;
					// code holds the index of the card's origin table entry. Level and plus points
					// are narrowed to byte for the request.
					SendMaterialCardData[CurrentIndex].code = playerInfo.tableOriginCardInfo.index;
					SendMaterialCardData[CurrentIndex].level = (byte)playerInfo.level;
					SendMaterialCardData[CurrentIndex].pluspoint = (byte)playerInfo.plusPoint;
					
					MaterialCardCounter ++;
					
					if(MaterialCardCounter > 0 && CombineStart_Button != null)
						CombineStart_Button.gameObject.SetActive(true);
				}
			}
			else
			{
				//매니저카드인 경우는 매니저 카드가 벌써 있으면 추가 없음
				for(int i = 0; i < MaterialCardCounter; i ++)
				{
					if(SendMaterialCardData[i].id == managerCardID)
					{
						TeamManagingMain.Instance.CommonPopupScript.OpenWarning( GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_COMBINE_FEED_22 ),
						                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_COMBINE_FEED_23 ),
						                                                        string.Empty, string.Empty);
						return false;
					}
				}
				
				MaterialCard[CurrentIndex].gameObject.SetActive(true);
				
				//카드 자체 만들기
				if(MaterialCard[CurrentIndex] != null && managerInfo != null && managerCardID != GameManager.eMY_CARDLIST_INDEX_NULL)
				{
					MaterialCard[CurrentIndex].MakeManagerCard( managerInfo.tableOriginCardInfo.index );
					
					SendMaterialCardData[CurrentIndex] = new MaterialCardData();
					SendMaterialCardData[CurrentIndex].id = managerCardID;
					SendMaterialCardData[CurrentIndex].code = managerInfo.tableOriginCardInfo.index;
					// Manager cards carry no level or plus points, so they are sent as level 1
					// with plus point 0.
					SendMaterialCardData[CurrentIndex].level = 1;
					SendMaterialCardData[CurrentIndex].pluspoint = 0;
					
					MaterialCardCounter ++;
					
					if(MaterialCardCounter > 0 && CombineStart_Button != null)
						CombineStart_Button.gameObject.SetActive(true);
				}
			}
			
			MaterialCardCount_Label.text = "(" + MaterialCardCounter + "/3)장 선택";
			return true;
		}
		return false;
	}

	/// <summary>
	/// During the tutorial the press counts only if the tutorial accepts this step. Otherwise the
	/// item popup opens in lucky mode. AddLuckyCard is the public entry that attaches the chosen
	/// item.
	/// </summary>
	private void UseLuckyCardItemButtonDown()
	{
		if(TutorialManager.Instance.isRunning())
		{
			// 튜토리얼 진행
			if ( !TutorialManager.Instance.Progress() )
			{
				return;
			}
		}
		
		TeamManagingMain.Instance.OpenUseItemPopup(true);
		TeamManagingMain.Instance.UseItemPopupScript.OpenCombineLucky();
	}

	//보존권 아이템 상태 체크
	private bool CheckPreservationCardItemState()
	{
		//현재 조합 요소를 보지않고 사용 중인 보존권 보유 여부 확인
		bool isRare = false;
		bool isElite= false;
		bool isMaster = false;
		bool isLegend = false;
		// Each flag records whether some selected card has exactly that grade. Player and manager
		// cards are looked up separately, according to the bManager value that AllPlayer reports
		// for the id.
		for ( int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++ )
		{
			AllPlayer.ManagingPlayerCardData playerCard;
			TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(SendMaterialCardData[i].id, out playerCard);
			
			if(playerCard != null)
			{
				if(playerCard.bManager == false)
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[i].id);
					
					if (playerInfo != null)
					{
						if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE)
						{
							isRare = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_ELITE)
						{
							isElite = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
						{
							isMaster = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
						{
							isLegend = true;
						}
					}
				}
				else
				{
					GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(SendMaterialCardData[i].id);
					
					if ( managerInfo != null )
					{
						if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE)
						{
							isRare = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_ELITE)
						{
							isElite = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
						{
							isMaster = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
						{
							isLegend = true;
						}
					}
				}
			}
		}
		
		//타입 상관 없이 사용 중인 보존권이 하나라도 선택 중인 조합 요소중에 등급이 낮을경우.
		if(isRare == false && isElite == false && isMaster == false && isLegend == false && PreserveItemCode == UseItemSelectPopup.CombinePreserve_RareCardItemCode)
			return false;
		else if(isElite == false && isMaster == false && isLegend == false && (PreserveItemCode == UseItemSelectPopup.CombinePreserve_EliteCardItemCode))
			return false;
		else if(isMaster == false && isLegend == false && PreserveItemCode == UseItemSelectPopup.CombinePreserve_MasterCardItemCode)
			return false;
		else if(isLegend == false && PreserveItemCode == UseItemSelectPopup.CombinePreserve_LegendCardItemCode)
			return false;

		// Returns false only when the attached preservation item is for a grade above every
		// selected card. Example: with an Elite item and materials of Rare and Rare, isElite,
		// isMaster and isLegend are all false, so the result is false; a single Master card would
		// make it true. With code 0, none of the four branches match.
		return true;
	}

	/// <summary>
	/// Runs after every slot change through DeleteMaterialCard. It drops a preservation item that
	/// no longer fits the remaining materials.
	/// </summary>
	public void UpdatePreservationCardItemState()
	{
		//보존권 사용중
		if(CheckPreservationCardItemState() == false)
			RemovePreservationCard();
	}

	//보존권 사용버튼
	private void UsePreservationCardItemButtonDown()
	{
		//현재 조합 요소를 보지않고 사용 중인 보존권 보유 여부 확인
		bool isRare = false;
		bool isElite= false;
		bool isMaster = false;
		bool isLegend = false;
		// Unlike the check above, these flags accumulate: a card of one grade also sets every
		// lower flag. The array therefore tells which item grades the current materials can use.
		// Example: a single Master card gives {true, true, true, false}.
		for ( int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++ )
		{
			AllPlayer.ManagingPlayerCardData playerCard;
			TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(SendMaterialCardData[i].id, out playerCard);
			
			if(playerCard != null)
			{
				if(playerCard.bManager == false)
				{
					GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[i].id);
					
					if ( playerInfo != null )
					{
						if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE)
						{
							isRare = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_ELITE)
						{
							isRare = true;
							isElite = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
						{
							isRare = true;
							isElite = true;
							isMaster = true;
						}
						else if (playerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
						{
							isRare = true;
							isElite = true;
							isMaster = true;
							isLegend = true;
						}
					}
				}
				else
				{
					GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(SendMaterialCardData[i].id);
					
					if ( managerInfo != null )
					{
						if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE)
						{
							isRare = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_ELITE)
						{
							isRare = true;
							isElite = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
						{
							isRare = true;
							isElite = true;
							isMaster = true;
						}
						else if (managerInfo.tableOriginCardInfo.grade == (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
						{
							isRare = true;
							isElite = true;
							isMaster = true;
							isLegend = true;
						}
					}
				}
			}
		}

		// Opens item selection in preservation mode with the flags in Rare, Elite, Master, Legend
		// order. AddPreservationCardCard attaches the chosen item code.
		TeamManagingMain.Instance.OpenUseItemSelectPopup_Old(true);
		TeamManagingMain.Instance.UseItemSelectPopupScript.OpenCombinePreserveUse(new bool[] { isRare, isElite, isMaster, isLegend });
	}

	/// <summary>
	/// Detaches the lucky item: the code goes back to 0, the widget is hidden and the use button is
	/// shown again.
	/// </summary>
	private void LuckyCardDeleteButtonDown()
	{
		LuckyItemCode = 0;
		//행운의 카드
		LuckyCard.gameObject.SetActive(false);
		UseLuckyCardItem_Button.gameObject.SetActive(true);
		LuckyCardDelete_Button.gameObject.SetActive(false);
	}

	private void PreservationCardDeleteButtonDown()
	{
		RemovePreservationCard();
	}

	/// <summary>
	/// Shared by the delete button, the widget click and UpdatePreservationCardItemState. Clearing
	/// the code to 0 means no preservation item is sent with the combine.
	/// </summary>
	private void RemovePreservationCard()
	{
		PreserveItemCode = 0;
		//보존의 카드
		PreservationCard.gameObject.SetActive(false);
		UsePreservationCardItem_Button.gameObject.SetActive(true);
		PreservationCardDelete_Button.gameObject.SetActive(false);
	}

	/// <summary>
	/// Attaches the lucky item and hides the widget's usage count, because each combine consumes
	/// exactly one item. It advances the tutorial if one is running.
	/// </summary>
	public void AddLuckyCard()
	{
		SoundManager.Instance.PlaySound( (int)eSOUND_LIST.UI_1026);

		//행운의 카드
		LuckyCard.gameObject.SetActive(true);
		LuckyCard.MakeCard(UseItemPopup.CombineLuckyItemCode);
		LuckyCard.ShowItemUsingCountPanel(false);
		UseLuckyCardItem_Button.gameObject.SetActive(false);

		LuckyItemCode = UseItemPopup.CombineLuckyItemCode;
		LuckyCardDelete_Button.gameObject.SetActive(true);

		if(TutorialManager.Instance.isRunning())
		{
			// 튜토리얼 진행
			TutorialManager.Instance.Progress();
		}
	}

	/// <summary>
	/// Attaches the given preservation item without checking it against the materials. Later slot
	/// deletions run UpdatePreservationCardItemState, which drops the item if it stops fitting.
	/// </summary>
	public void AddPreservationCardCard( int itemCode )
	{
		//보존의 카드
		PreservationCard.gameObject.SetActive(true);
		PreservationCard.MakeCard( itemCode );
		PreservationCard.ShowItemUsingCountPanel(false);
		UsePreservationCardItem_Button.gameObject.SetActive(false);
		PreservationCardDelete_Button.gameObject.SetActive(true);

		PreserveItemCode = itemCode;
	}

	/// <summary>
	/// Gates the combine on four conditions: the tutorial step, combine mode being on, all slots
	/// filled, and no selected card having become locked since it was added. Every failure returns
	/// silently except the lock case, which shows a warning. The tutorial is advanced again before
	/// the notice popups.
	/// </summary>
	private void CombineStartButtonDown()
	{
		if(TutorialManager.Instance.isRunning())
		{
			// 튜토리얼 진행
			if ( !TutorialManager.Instance.Progress() )
			{
				return;
			}
		}

		if(TeamManagingMain.Instance.bPlayerCombine == false)
			return;
		
		//조합 조건이 안될 경우에는 리턴
		if(MaterialCardCounter != (int)GameManager.eMIXED_MATERIAL_MAX_COUNT)
			return;

		SoundManager.Instance.PlaySound( (int)eSOUND_LIST.UI_1024 );

		for(int i = 0; i < MaterialCardCounter; i ++)
		{
			AllPlayer.ManagingPlayerCardData playerCard;
			TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(SendMaterialCardData[i].id, out playerCard);

			if(playerCard != null)
			{
				if(TeamManagingMain.Instance.IsCardLock( SendMaterialCardData[i].id ))
				{
					TeamManagingMain.Instance.CommonPopupScript.OpenWarning( string.Empty, 
					                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_LOCKCARD_GROUP_4 ), 
					                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING ),
					                                                        string.Empty);
					return;
				}
			}
		}

		if ( TutorialManager.Instance.isRunning() )
		{
			TutorialManager.Instance.Progress();
		}

		//조합 재료로 선택한 카드가 1등급 이상일 경우 주의 팝업 띄우기
		CheckCombineNoticePopup();
	}

	//조합 진행 전에 주의 사항 체크
	private void CheckCombineNoticePopup()
	{
		//플러스 카드 여부 체크
		bool OpenPopup = OpenPlusPointNoticePopup();

		// Shows at most one warning per call, plus-point first and high grade second. Each
		// warning's confirm callback is this same method. Confirming re-enters here, skips the
		// warning already marked, and then either shows the next warning or calls CombineStart.
		if(OpenPopup == false)
		{
			//전설 카드 여부 체크
			OpenPopup = OpenNoAnyLegendNoticePopup();
		}

		if(OpenPopup == false)
			CombineStart();
	}
	
	//플러스 포인트 붙은 카드가 하나라도 조합 대상으로 있을 경우.
	bool OpenPlusPointNoticePopup()
	{
		if(CheckPlusPointNoticePopup == true)
			return false;
		
		// Marked as checked before scanning, so even when no plus card is found, the scan is not
		// repeated on re-entry.
		CheckPlusPointNoticePopup = true;
		
		// Only player cards are scanned, since manager cards are always stored with plus point 0.
		for(int i = 0; i < MaterialCardCounter; i ++)
		{
			AllPlayer.ManagingPlayerCardData playerCard;
			TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(SendMaterialCardData[i].id, out playerCard);
			if(playerCard != null && playerCard.bManager == false)
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[i].id);
				
				if (playerInfo != null && playerInfo.plusPoint > 0)
				{
					// Two-button popup: confirming calls CheckCombineNoticePopup again, and
					// cancelling runs NoticePopupCancel.
					TeamManagingMain.Instance.CommonPopupScript.OpenWarning( string.Empty,
					                                                        "플러스 카드가 조합 재료에 포함되어 있습니다.\n조합을 진행하시겠습니까?",
					                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING ),
					                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING_CANCEL ),
					                                                        2,
					                                                        new DebugCommonPopup.CallBackFunc(CheckCombineNoticePopup),
					                                                        new DebugCommonPopup.CallBackFunc(NoticePopupCancel) );
					return true; //플러스 카드를 조합에 넣었으면 팝업을 연 것으로 인식하여, 전설 카드 조합 주의 팝업은 넘어감.
				}
			}
		}
		
		return false;
	}

	//마스터 등급 이상 카드가 조합 대상에 있을 경우
	bool OpenNoAnyLegendNoticePopup()
	{
		if(CheckNoAnyLegendNoticePopup == true)
			return false;

		// Uses the same once-per-attempt marking. It warns when any selected player card has grade
		// Master or higher. Manager cards never trigger this warning.
		CheckNoAnyLegendNoticePopup = true;

		for(int i = 0; i < MaterialCardCounter; i ++)
		{
			AllPlayer.ManagingPlayerCardData playerCard;
			TeamManagingMain.Instance.AllPlayerScript.GetPlayerCardManagingData(SendMaterialCardData[i].id, out playerCard);
			bool bSpecialItem = false;
			if(playerCard != null && playerCard.bManager == false)
			{				
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[i].id);
				
				if (playerInfo != null && playerInfo.tableOriginCardInfo.grade >= (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER )
				{
					bSpecialItem = true;
				}
			}

			if ( bSpecialItem )
			{
				TeamManagingMain.Instance.CommonPopupScript.OpenWarning( string.Empty,
				                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LEGEND_COMBI_CONFIRM ),
				                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING ),
				                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.BLOCK_WARNING_CANCEL ),
				                                                        2,
				                                                        new DebugCommonPopup.CallBackFunc(CheckCombineNoticePopup),
				                                                        new DebugCommonPopup.CallBackFunc(NoticePopupCancel) );
				return true;

			}
		}
		
		return false;
	}
	
	//'플러스 카드' 또는 '레전드 카드'를 조합 대상으로 선정했을 때, 주의 팝업 없이(또는 취소를 누른 상태로) 진행하면 NoticePopupCancel 호출
	void NoticePopupCancel() 
	{
		// Clearing both marks lets the next start press show the warnings again.
		CheckPlusPointNoticePopup = false;
		CheckNoAnyLegendNoticePopup = false;
	}
	
	/// <summary>
	/// Resets the warning marks, then sends the current deck through UpdateChangeData with
	/// ReqCombine as its completion. This way the deck update reaches the server before the combine
	/// request.
	/// </summary>
	void CombineStart()
	{
		CheckPlusPointNoticePopup = false;
		CheckNoAnyLegendNoticePopup = false;
		
		//조합 재료가 되는 카드를 벗으면 덱에서 벗겨야 합니다. 서버에만
		TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, GameManager.eMY_CARDLIST_INDEX_NULL, GameManager.eMY_ITEMLIST_INDEX_NULL, 0, false, ReqCombine);
	}

	
	private void CombineStartButtonPress()
	{
	}
	
	private void CombineStartButtonRelease()
	{
	}
	
	/// <summary>
	/// Auto-fill clears every slot and the list selection. If combine mode is on, it then buckets
	/// eligible cards by cost (player cost or manager mix_cost) and takes up to three, cheapest
	/// bucket first, in creation-time order within each bucket. Locked cards, cards in another deck
	/// slot and player cards above Master grade are skipped. Afterwards, a preservation item above
	/// the highest chosen grade is dropped.
	/// </summary>
	private void AutoAddButtonDown()
	{
		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
		{
			SendMaterialCardData[i] = new PlayerCombinePopup.MaterialCardData();
			MaterialCard[i].gameObject.SetActive(false);
			DeleteMaterialCard(i);
		}
		
		MaterialCardCounter = 0;
		MaterialCardCount_Label.text = "(" + MaterialCardCounter + "/3)장 선택";


		TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
		TeamManagingMain.Instance.ClearSelectionCard();
		
		if(TeamManagingMain.Instance.bPlayerCombine == false)
			return;
		
		// Costs index the 30 buckets directly, so every card cost must fall within 0 to 29.
		int minCost = 30;
		
		ArrayList[] GroupbyCost = new ArrayList[minCost];
		
		//최하 코스트 멤버 골라내야 함
		TeamManagingMain.Instance.AllPlayerScript.SortByCreateTime();
		foreach(KeyValuePair<int, AllPlayer.ManagingPlayerCardData> kvPair in TeamManagingMain.Instance.AllPlayerScript.SubPlayerDataList)
		{
			if(TeamManagingMain.Instance.IsCardLock( kvPair.Value.ID ))
				continue;
			
			if( TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(kvPair.Value.ID) )
				continue;

			//등급이 전설 이상이면 셀렉트 되지 않도록 한다.
			GameManager.PlayerInfo pinfo = GameManager.Instance.GetMyPlayerCardInfo(kvPair.Value.ID);
			if(pinfo != null && pinfo.tableOriginCardInfo.grade > (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
				continue;
			
			if(kvPair.Value.bManager == false)
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(kvPair.Value.ID);
				if (playerInfo != null)
				{
					if(GroupbyCost[playerInfo.tableOriginCardInfo.cost] == null)
						GroupbyCost[playerInfo.tableOriginCardInfo.cost] = new ArrayList();
					
					GroupbyCost[playerInfo.tableOriginCardInfo.cost].Add(kvPair.Value.ID);
				}
			}
			else
			{
				GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(kvPair.Value.ID);
				if (managerInfo != null)
				{
					if(GroupbyCost[managerInfo.tableOriginCardInfo.mix_cost] == null)
						GroupbyCost[managerInfo.tableOriginCardInfo.mix_cost] = new ArrayList();
					
					GroupbyCost[managerInfo.tableOriginCardInfo.mix_cost].Add(kvPair.Value.ID);
				}
			}
		}
		
		TeamManagingMain.Instance.AllPlayerScript.SortByCurrentType();
		
		int newcnt = 0;
		
		// Keeps only the first three ids across buckets, in ascending cost. Example: buckets cost
		// 1:[A] and cost 2:[B, C, D] yield A, B, C.
		ArrayList[] AddSelectCard = new ArrayList[minCost];
		
		for(int i = 0; i < minCost; i ++)
		{
			if(GroupbyCost[i] != null)
			{
				foreach(long materialID in GroupbyCost[i])
				{
					if(newcnt > 2)
						break;

					if(AddSelectCard[i] == null)
						AddSelectCard[i] = new ArrayList();
					
					AddSelectCard[i].Add (materialID);
					newcnt ++;
				}
			}
		}
		
		
		int MaxGrade = 0;
		newcnt = 0;

		bool forceOut = false;
		
		for(int i = 0; i < minCost; i ++)
		{
			if(AddSelectCard[i] != null)
			{
				foreach(long materialID in AddSelectCard[i])
				{
					if(newcnt > 2)
						return;

					// When newCard is set, the loop stops after two cards have been added, leaving
					// the remaining slot for newCard below.
					if(newcnt > 1)
					{
						if(newCard != 0)
						{
							forceOut = true;
							break;
						}
					}

					GameManager.PlayerInfo PlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(materialID);
					if(PlayerInfo != null)
					{
						// AddMaterialCard returns false for a deselect or a full set. Only
						// accepted cards raise MaxGrade and get the check mark in the list.
						if(AddMaterialCard(materialID, false) == true)
						{
							if(PlayerInfo.tableOriginCardInfo.grade > MaxGrade)
								MaxGrade = PlayerInfo.tableOriginCardInfo.grade;

							TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(materialID);
							newcnt ++;
						}
					}
					else
					{
						GameManager.ManagerInfo ManagerInfo = GameManager.Instance.GetMyManagerCardInfo(materialID);
						if(ManagerInfo != null)
						{
							if(AddMaterialCard(materialID, true) == true)
							{
								if(ManagerInfo.tableOriginCardInfo.grade > MaxGrade)
									MaxGrade = ManagerInfo.tableOriginCardInfo.grade;

								TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(materialID);
								newcnt ++;
							}
						}
					}
				}
			}

			if(forceOut == true)
				break;
		}
		
		if(newCard != 0)
		{
			GameManager.PlayerInfo PlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(newCard);
			if(PlayerInfo != null)
			{
				if(AddMaterialCard(newCard, false) == true)
				{
					if(PlayerInfo.tableOriginCardInfo.grade > MaxGrade)
						MaxGrade = PlayerInfo.tableOriginCardInfo.grade;

					TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(newCard);
					newcnt ++;
				}
			}
			else
			{
				GameManager.ManagerInfo ManagerInfo = GameManager.Instance.GetMyManagerCardInfo(newCard);
				if(ManagerInfo != null)
				{
					if(AddMaterialCard(newCard, true) == true)
					{
						if(ManagerInfo.tableOriginCardInfo.grade > MaxGrade)
							MaxGrade = ManagerInfo.tableOriginCardInfo.grade;

						TeamManagingMain.Instance.AllPlayerScript.AddSelectCheckSprite(newCard);
						newcnt ++;
					}
				}
			}
		}
		
		// MaxGrade is the highest grade among the cards added here, and a preservation item for a
		// higher grade is cleared. Example: a Master item with cards of grades Rare and Elite has
		// its code cleared.
		if(PreserveItemCode == UseItemSelectPopup.CombinePreserve_RareCardItemCode)
		{
			//조합할 수 있는 아이템 중 가장 레벨이 높은 카드보다 등급이 낮을 경우 선택된 보존의 카드 취소.
			if(MaxGrade < (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE)
				PreserveItemCode = 0;
		}
		else if(PreserveItemCode == UseItemSelectPopup.CombinePreserve_EliteCardItemCode)
		{
			//조합할 수 있는 아이템 중 가장 레벨이 높은 카드보다 등급이 낮을 경우 선택된 보존의 카드 취소.
			if(MaxGrade < (int)GameManager.eCARD_GRADE.CARD_GRADE_ELITE)
				PreserveItemCode = 0;
		}
		else if(PreserveItemCode == UseItemSelectPopup.CombinePreserve_MasterCardItemCode)
		{
			//조합할 수 있는 아이템 중 가장 레벨이 높은 카드보다 등급이 낮을 경우 선택된 보존의 카드 취소.
			if(MaxGrade < (int)GameManager.eCARD_GRADE.CARD_GRADE_MASTER)
				PreserveItemCode = 0;
		}
		else if(PreserveItemCode == UseItemSelectPopup.CombinePreserve_LegendCardItemCode)
		{
			//조합할 수 있는 아이템 중 가장 레벨이 높은 카드보다 등급이 낮을 경우 선택된 보존의 카드 취소.
			if(MaxGrade < (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
				PreserveItemCode = 0;
		}
		

		// When the item was cleared, this also resets the widget and buttons, since
		// PreserveItemCode was set directly rather than through RemovePreservationCard.
		if(PreserveItemCode == 0)
		{
			UsePreservationCardItem_Button.gameObject.SetActive( true );
			PreservationCardDelete_Button.gameObject.SetActive( false );
			PreservationCard.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Completion of the deck update sent by CombineStart. On success it refuses the combine if any
	/// material matches one of the first 11 deck entries, showing that card's name and closing the
	/// popup. Otherwise it waits on and sends the combine request with the slots, the count and
	/// both item codes, and CombineCardResult receives the reply. On failure nothing happens.
	/// </summary>
	void ReqCombine(bool bSuccess, int resultValue)
	{
		if(bSuccess == true)
		{
			TeamManagingMain.Instance.CompleteServerRecv("ChangePlayer");
			
			for(int i = 0; i < 11; i ++)
			{
				for(int j = 0; j < MaterialCardCounter; j ++)
				{
					if(SendMaterialCardData[j].id == TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[i])
					{
						GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[j].id);
						TeamManagingMain.Instance.CommonPopupScript.OpenWarning( GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.ATTENTION ),
						                                                        GameManager.Instance.GetLocalizationSystemTxt( (int)eTEXTID.LOCAL_COMBIANDSTRENGTH_SAMECARD ) + "\r\n" + playerInfo.tableOriginCardInfo.targetName, string.Empty, string.Empty);
						CloseButtonDown();
						return;
					}
				}
			}
			
			TeamManagingMain.Instance.WaitServerRecv("CombinePlayer");


			NetManager.Instance.PlayerCardCombineRequest(CombineCardResult, SendMaterialCardData, MaterialCardCounter, PreserveItemCode, LuckyItemCode );
		}
	}

	/// <summary>
	/// Handles only the reply's status. On success it ends the wait and counts the mission
	/// attempts. The new card itself is applied by SetCombineCardData. The title color is reset on
	/// both paths.
	/// </summary>
	void CombineCardResult( bool bSuccess, int resultValue )
	{
		if(bSuccess == true)
		{
			TeamManagingMain.Instance.CompleteServerRecv("CombinePlayer 성공");
			
			MissionManager.Instance.TryCombineCard(); // 퀘스트 각성 시도
			MissionManager.Instance.TryManyCombineCard(); // 퀘스트 각성 시도(여러 번)


		}

		Title_Label.color = new Color(1,1,1);

	}


	/// <summary>
	/// Clears every slot, both items and the list selection, returning the popup to an empty state
	/// while leaving it open. CloseButtonDown calls this and also leaves combine mode.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
		{
			SendMaterialCardData[i] = new PlayerCombinePopup.MaterialCardData();
			MaterialCard[i].gameObject.SetActive(false);
			DeleteMaterialCard(i);
		}
		
		// Set to 0 after the loop, because each DeleteMaterialCard call has already decremented
		// it.
		MaterialCardCounter = 0;
		MaterialCardCount_Label.text = "(" + MaterialCardCounter + "/3)장 선택";
		
		LuckyItemCode = 0; //행운의 카드 아이템 코드
		LuckyCard.gameObject.SetActive(false);
		
		PreserveItemCode = 0; //보존의 카드 아이템 코드
		PreservationCard.gameObject.SetActive(false);


		UseLuckyCardItem_Button.gameObject.SetActive( true );
		LuckyCardDelete_Button.gameObject.SetActive( false );
		UsePreservationCardItem_Button.gameObject.SetActive( true );
		PreservationCardDelete_Button.gameObject.SetActive( false );

		TeamManagingMain.Instance.AllPlayerScript.DeleteAllSelectCheckSprite();
		TeamManagingMain.Instance.ClearSelectionCard();
	}

	/// <summary>
	/// Removes the combined materials from local data. Each id is tried as a player card first and
	/// then as a manager card, and the loss is logged either way. It depends on the slot ids and
	/// counter, so it must run before Reset clears them.
	/// </summary>
	private void DestoryMaterialCards()
	{
		for(int i = 0; i < MaterialCardCounter; i ++)
		{
			//네트워크 로그 전송: 조합 재료카드 분실(삭제). 인덱스 '1' :조합.
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(SendMaterialCardData[i].id);
			if (playerInfo != null)
			{
				FenretoLogManager.Instance.LostPlayerCard( 1, SendMaterialCardData[i].id );
				GameManager.Instance.DeletePlayerCard(SendMaterialCardData[i].id);
				TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(SendMaterialCardData[i].id);
				
			}
			else
			{
				GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(SendMaterialCardData[i].id);
				if (managerInfo != null)
				{
					FenretoLogManager.Instance.LostPlayerCard( 1, SendMaterialCardData[i].id );
					GameManager.Instance.DeleteManagerCard(SendMaterialCardData[i].id);
				}
			}
		}
	}
	
	//조합 요청 후 받는 값 처리
	public void SetCombineCardData(long id, int serverSlotIndex, int getMileage)
	{
		// Applies a combine result for the new card id, and is ignored outside combine mode. If
		// the id is known locally and auto combine is off, grades Rare through Legend open the
		// roulette, lower grades show a plain success popup, and the combine is logged. After
		// that, the materials are deleted, the new card is added to the list, used items are
		// decremented locally and the popup is reset. An unknown id only logs an error.
		if(TeamManagingMain.Instance.bPlayerCombine == false)
			return;
		
		GameManager.PlayerInfo PlayerInfo = GameManager.Instance.GetMyPlayerCardInfo( id );
		
		if (PlayerInfo != null)
		{
			if(bAutoCombine == false)
			{
				if (PlayerInfo.tableOriginCardInfo.grade >= (int)GameManager.eCARD_GRADE.CARD_GRADE_RARE && 
				    PlayerInfo.tableOriginCardInfo.grade <= (int)GameManager.eCARD_GRADE.CARD_GRADE_LEGEND)
				{
					TeamManagingMain.Instance.OpenRoulettePanel( true );

					// Stays NONE unless one of the preservation item codes checked below is
					// attached.
					CardCombineRoulettePanel.PRESERVATION_CARD_TYPE PreservationCardType =  CardCombineRoulettePanel.PRESERVATION_CARD_TYPE.NONE;
					if ( PreserveItemCode == UseItemSelectPopup.CombinePreserve_EliteCardItemCode )
					{
						PreservationCardType =  CardCombineRoulettePanel.PRESERVATION_CARD_TYPE.ELITE;
					}
					else if ( PreserveItemCode == UseItemSelectPopup.CombinePreserve_LegendCardItemCode )
					{
						PreservationCardType =  CardCombineRoulettePanel.PRESERVATION_CARD_TYPE.ELITE;
					}
					else if ( PreserveItemCode == UseItemSelectPopup.CombinePreserve_MasterCardItemCode )
					{
						PreservationCardType =  CardCombineRoulettePanel.PRESERVATION_CARD_TYPE.ELITE;
					}

					TeamManagingMain.Instance.Roulette.OpenCombinePlayerCardPanel( PlayerInfo.tableOriginCardInfo.index, PreservationCardType );
					TeamManagingMain.Instance.Roulette.StartRoulette((int)CardCombineRoulettePanel.eCARD_OPEN.COMBINE); // 조합 타입
				}
				else
				{
					SoundManager.Instance.PlaySound( (int)eSOUND_LIST.UI_1025 );
					TeamManagingMain.Instance.OpenGetCardSuccessPopup(1, id, "조합 완료", "다음 카드를 획득하였습니다.", null );
				}
				
				// Copies the slot ids for the log before DestoryMaterialCards and Reset clear
				// them.
				long[] arrayMaterialCardID = new long[(int)GameManager.eMIXED_MATERIAL_MAX_COUNT];
				for ( int i = 0; i < ((int)GameManager.eMIXED_MATERIAL_MAX_COUNT); ++i )
				{
					arrayMaterialCardID[i] = SendMaterialCardData[i].id;
				}



				//네트워크 로그 전송: 조합
				FenretoLogManager.Instance.Combination( LuckyItemCode, PreserveItemCode, arrayMaterialCardID, id, getMileage);



			}



			//조합 재료로 넣은 카드들 삭제
			DestoryMaterialCards();
			// Bounded by MaterialCardCounter, so this loop must run before Reset sets the counter
			// to 0.
			for(int i = 0; i < MaterialCardCounter; i ++)
			{
				TeamManagingMain.Instance.AllPlayerScript.RemoveCard(SendMaterialCardData[i].id);
				GameManager.Instance.CheckMySingleLeagueBestPlayer(SendMaterialCardData[i].id);
			}
			
			//결과 값 넣어 주기
			TeamManagingMain.Instance.AllPlayerScript.AddCard(id);
			
			//조합 재료 버튼 보이지 않도록 만들기
			CombineStart_Button.gameObject.SetActive(false);
			
			TeamManagingMain.Instance.AllPlayerScript.ApplySubPlayerListChange();
			TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(true);
			
			LuckyCard.gameObject.SetActive(false);
			LuckyCardDelete_Button.gameObject.SetActive(false);
			
			PreservationCard.gameObject.SetActive(false);
			PreservationCardDelete_Button.gameObject.SetActive(false);


			//사용한 행운의 카드 / 보존권은 서버에서만 +- 하는 요소가 아님. 
			//로컬에서 +- 제어해야 함.
			if ( LuckyItemCode == UseItemPopup.CombineLuckyItemCode )
			{
				GameManager.Instance.DeleteMyItemCard( LuckyItemCode, 1 ); //행운카드 잔여 갯수 -1 처리
			}

			// Only the four preservation codes are decremented. A code of 0 matches none of them,
			// so nothing is consumed.
			if ( PreserveItemCode == UseItemSelectPopup.CombinePreserve_RareCardItemCode || 
			    PreserveItemCode == UseItemSelectPopup.CombinePreserve_EliteCardItemCode || 
			    PreserveItemCode == UseItemSelectPopup.CombinePreserve_LegendCardItemCode ||
			    PreserveItemCode == UseItemSelectPopup.CombinePreserve_MasterCardItemCode)
			{
				GameManager.Instance.DeleteMyItemCard( PreserveItemCode, 1 ); //보존권 잔여 갯수 -1 처리
			}
			
			Reset();
		}
		else
		{
			Debug.Log( "조합 결과 에러 : " + id + "," + serverSlotIndex );
		}

		// Runs on both paths, so the lucky use button is visible again even after an error.
		UseLuckyCardItem_Button.gameObject.SetActive( true );

		TeamManagingMain.Instance.AllPlayerScript.SortByCurrentType();
	}

	/// <summary>
	/// Empties the popup and leaves combine mode. It re-enables the list's combine, recommend and
	/// redo buttons, restores the selection view, clears the auto flags and deactivates this
	/// object.
	/// </summary>
	public void CloseButtonDown()
	{
		Reset();
		TeamManagingMain.Instance.bPlayerCombine = false;
		TeamManagingMain.Instance.AllPlayerScript.Combine_Button.isEnabled = true;
		TeamManagingMain.Instance.AllPlayerScript.Recommend_Button.gameObject.SetActive(true);
		TeamManagingMain.Instance.AllPlayerScript.Redo_Button.gameObject.SetActive(true);

		TeamManagingMain.Instance.AllPlayerScript.ShowMultiDeckSlotPlayer(false);
		TeamManagingMain.Instance.ClearSelectionCard();
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);

		bAutoCombine = false;
		bAutoReady = false;
		AutoReadyPressTime = 0;
		AutoReadyReleaseTime = 0;

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears one slot: it removes the card's check mark in the list, resets the entry to empty
	/// values, hides the widget and decrements the counter. Out-of-range indexes and null entries
	/// are skipped, but the preservation check still runs.
	/// </summary>
	public void DeleteMaterialCard(int index)
	{
		if(0 <= index && index < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT)
		{
			if(SendMaterialCardData != null && SendMaterialCardData[index] != null)
			{
				TeamManagingMain.Instance.AllPlayerScript.DeleteSelectCheckSprite(SendMaterialCardData[index].id);
				
 				SendMaterialCardData[index].id = GameManager.eMY_CARDLIST_INDEX_NULL;
				// The empty id and code -1 match the values a new MaterialCardData holds.
				SendMaterialCardData[index].code = -1;
				SendMaterialCardData[index].level = 0;
				SendMaterialCardData[index].pluspoint = 0;
				
				MaterialCard[index].gameObject.SetActive(false);
				
				MaterialCardCounter --;
				MaterialCardCount_Label.text = "(" + MaterialCardCounter + "/3)장 선택";
			}
		}

		//보존권의 경우 조합 재료의 변경으로 보존권 사용이 적합하지 않을 경우 자동 사용 취소
		UpdatePreservationCardItemState();
	}
	
	//sendMessage로 받는 형식임.
	private void PlayerCardClicked( GameObject obj )
	{
		// Receives the clicked slot widget. Clicking a filled slot removes that card from the
		// selection.
		string ClickedObjectName = obj.name;
		
		for(int i = 0; i < (int)GameManager.eMIXED_MATERIAL_MAX_COUNT; i ++)
		{
			if(MaterialCard[i] != null)
			{
				if( ClickedObjectName.CompareTo((MaterialCard[i].gameObject).name) == 0 )
				{
					DeleteMaterialCard(i);

					//보존권의 경우 조합 재료의 변경으로 보존권 사용이 적합하지 않을 경우 자동 사용 취소
					UpdatePreservationCardItemState();
					break;
				}
			}
		}
	}
	
	//sendMessage로 받는 형식임.
	private void LuckyCardClick()
	{
		LuckyCardDeleteButtonDown();
	}
	
	//sendMessage로 받는 형식임.
	private void PreservationCardClick()
	{
		PreservationCardDeleteButtonDown();
	}

	private void UsePlusCardCancelButtonDown()
	{
	}

	private void UsePlusCardOKButtonDown()
	{
		// Goes straight to the deck update and ReqCombine, like CombineStart does, but without the
		// notice popups and without clearing the warning marks.
		TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, GameManager.eMY_CARDLIST_INDEX_NULL, GameManager.eMY_ITEMLIST_INDEX_NULL, 0, false, ReqCombine);
	}


	private void OpenCombineMileageButtonDown()
	{
		TeamManagingMain.Instance.OpenCombineMileageShop(true);
	}
	
	/// <summary>
	/// One slot of the combine request. A new instance represents an empty slot, holding the empty
	/// id and code -1.
	/// </summary>
	public class MaterialCardData {
		public long id;	//서버 카드 인덱스
		public int code = 0; //코스트 + 번호
		public byte level = 0;	//'강화수치 / 10' (소숫점 이하 버림)
		public byte pluspoint = 0;	//카드의 현재 플러스 카드 수
		
		public MaterialCardData() {
			id = GameManager.eMY_CARDLIST_INDEX_NULL;
			code = -1;
		}
	}
}
