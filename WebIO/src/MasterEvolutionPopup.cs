/*
 * Runs a popup that consumes two material player cards and two item cards to raise one player
 * card's grade. Initialize looks up the evolution-table row whose evolution_play_code matches the
 * card's origin index. SortMaterialPlayer then fills MaterialPlayerID, and
 * SetMaterialPlayerCardState derives bEvolutionPossible. Item picks arrive through
 * AddMaterialItemCard, and the button is enabled only when both items match the table row and both
 * materials qualify. MasterEvloutionButtonDown checks stock and opens a gold popup. Evolution goes
 * through UpdateChangeData to ReqEvolutionPlayerCard, a server request, and
 * EvolutionPlayerCardResult, which starts a timed coroutine chain and updates inventory; closing
 * destroys the card views.
 */
using UnityEngine;
using System.Collections;

public class MasterEvolutionPopup : MonoBehaviour
{
	/// <summary>
	/// Large view of the card being evolved; created on first Initialize, destroyed by
	/// ReleasePrefab, and reused by PlayEffect2 to show the result card.
	/// </summary>
	private CardBase EvolutionPlayerCard;
	/// <summary>
	/// Views for the material slots; the array survives closing, but ReleasePrefab nulls its
	/// entries so Initialize re-creates them.
	/// </summary>
	private CardBase[] MaterialPlayerCard;
	/// <summary>
	/// Two item views: slot 0 holds the table's high_clover item and slot 1 its gold_armband item,
	/// the mapping AddMaterialItemCard uses.
	/// </summary>
	private ItemCardBase[] MaterialItemCard;

	/// <summary>
	/// Set by UpdateCost to DefaultCost minus the deck sale discount and handed to the gold popup.
	/// </summary>
	private int Cost;										//진화비용
	/// <summary>
	/// Key into EvolutionTableMap found in Initialize; every later table lookup uses it, and
	/// nothing resets it if no row matches.
	/// </summary>
	private int EvolutionTableIndex;						//진화테이블 인덱스

	/// <summary>
	/// Chosen item code per item slot, where 0 means empty; Evolution sends it to the server as is.
	/// </summary>
	int[] MaterialItemCode;
	/// <summary>
	/// Filled with the table's need counts only in MasterEvloutionButtonDown, then used to delete
	/// that many items after a successful result.
	/// </summary>
	int[] MaterialItemCount;
	
	/// <summary>
	/// Undiscounted gold cost that UpdateCost subtracts the sale percentage from.
	/// </summary>
	public static int DefaultCost = 500000;		//디폴트 비용 

	/// <summary>
	/// Arrays and loops are sized by this, but the layout in Initialize and PlayEffect address
	/// slots 0 and 1 directly, so it must stay 2.
	/// </summary>
	private int MaterialPlayerCardNum = 2;
	/// <summary>
	/// ID of the card being evolved; SortMaterialPlayer excludes it from material candidates.
	/// </summary>
	private long EvolutionPlayerID;
	/// <summary>
	/// Origin card index shared by the evolving card and its materials; also used to build
	/// placeholder cards for empty slots.
	/// </summary>
	private int EvolutionPlayerCode;
	/// <summary>
	/// Material card IDs sent with the request and deleted on success; 0 means the slot is empty.
	/// </summary>
	private long[] MaterialPlayerID;

	/// <summary>
	/// True only when every material slot holds an owned card at
	/// PlayerCardEvolutionPopup.MasterGradeMaxLevel; deck and lock state are checked separately by
	/// CheckMaterialPlayerCardState.
	/// </summary>
	private bool bEvolutionPossible;
	
	public UIButton[] MaterialItemCardDelete_Button;
	public UIButton[] MaterialItemCardSelect_Button;
	
	public UIButton MasterEvolution_Button;
	
	public UISprite[] MasterEvolutionPopupMaterialNotice_Sprite;
	public UISprite[] MaterialPlayerCardDeactive_Sprite;
	/// <summary>
	/// Three button sprites that SetMasterEvolutionButtonEnable tints grey or white together.
	/// </summary>
	public UISprite[] MasterEvolutionButtonBackground_Sprite;
	public UISprite[] MasterEvolutionPopupBackgroundSpotlight_Sprite;
	public UISprite[] MasterEvolutionPopupMaterialItemBack_Sprite;
	
	public UILabel[] MasterEvolutionPopupMaterialNotice_Label;
	public UILabel MasterEvolutionButtonCost_Label;
	
	/// <summary>
	/// Shown while the button is disabled so it covers the button.
	/// </summary>
	public UIPanel MasterEvolutionButtonBlock_Panel;
	
	public UISprite MasterEvolutionMainExplain_Sprite;
	
	//마스터 진화 연출용.
	private GameObject MasterEvolution_EF = null;
	/// <summary>
	/// Animator taken from the effect object in LoadEffect, fetched only once.
	/// </summary>
	private Animator MasterEvolution_EF_Anim = null;
	
	/// <summary>
	/// Set from outside through SetEvolutionResultData; the result callback and the effect
	/// coroutines read it seconds later.
	/// </summary>
	private long EvolutionResultPlayerCardID;
	/// <summary>
	/// Client-side slot of the result card, converted from the server slot; it stays -1 until
	/// SetEvolutionResultData runs.
	/// </summary>
	private int ResultCardSlot = -1;
	/// <summary>
	/// Lock state of the evolving card captured just before the request, so the lock can be
	/// re-applied to the result card.
	/// </summary>
	bool bLock;

	// Use this for initialization
	public void Initialize(long evolutionPlayerCardID) {
		// Null only on the first open or after ReleasePrefab; otherwise the existing view is
		// reused and only redrawn.
		if(EvolutionPlayerCard == null) {
			GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
			obj = (GameObject)Instantiate(obj) as GameObject;
			
			EvolutionPlayerCard = obj.GetComponent<CardBase>();
			EvolutionPlayerCard.name = "EvolutionPlayerCard";
			EvolutionPlayerCard.transform.parent = transform;
			EvolutionPlayerCard.transform.localPosition = Vector3.zero;
			EvolutionPlayerCard.transform.localScale = Vector3.one;
			EvolutionPlayerCard.transform.localRotation = Quaternion.identity;
			
			EvolutionPlayerCard.gameObject.SetActive(true);
		}
		
		// If no info comes back, the view keeps whatever it showed before.
		GameManager.PlayerInfo cardInfo = GameManager.Instance.GetMyPlayerCardInfo(evolutionPlayerCardID);
		if(cardInfo != null) {
			EvolutionPlayerCard.MakePlayerCard( cardInfo, TeamManagingMain.Instance.ChangeUniform, false );
		}

		EvolutionPlayerID = evolutionPlayerCardID;
		if(MaterialPlayerCard == null) {
			MaterialPlayerCard = new CardBase[MaterialPlayerCardNum];
		}
		// IDs are reallocated on each open while the card view array is kept, so earlier
		// selections never leak into a new popup.
		MaterialPlayerID = new long[MaterialPlayerCardNum];

		MaterialItemCode = new int[2];
		MaterialItemCount = new int[2];
		
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			MasterEvolutionPopupMaterialNotice_Sprite[i].gameObject.SetActive(false);
			MasterEvolutionPopupMaterialNotice_Label[i].gameObject.SetActive(false);
			MasterEvolutionPopupBackgroundSpotlight_Sprite[i].gameObject.SetActive(false);
			MasterEvolutionPopupBackgroundSpotlight_Sprite[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			MaterialPlayerID[i] = 0;
		}

		// Takes the first row whose evolution_play_code equals the card's origin index.
		// EvolutionPlayerCode then equals that origin index, which is the filter
		// SortMaterialPlayer uses.
		foreach(var item in GameManager.Instance.EvolutionTableMap) {
			GameManager.EvolutionTable data = ((GameManager.EvolutionTable)(item.Value));
			if(data.evolution_play_code == cardInfo.tableOriginCardInfo.index) {
				EvolutionPlayerCode = data.evolution_play_code;
				EvolutionTableIndex = item.Key;
				break;
			}
		}

		// Must follow the table scan, which sets EvolutionPlayerCode, and precede the slot loop,
		// which reads MaterialPlayerID.
		SortMaterialPlayer();

		string debugLog = string.Empty;
		
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			if(MaterialPlayerCard[i] == null) {
				GameObject obj = Resource.Load<GameObject>("Prefabs/CardBaseObject");
				obj = (GameObject)Instantiate(obj) as GameObject;
				MaterialPlayerCard[i] = obj.GetComponent<CardBase>();
				MaterialPlayerCard[i].name = "MaterialPlayerCard" + i;
				MaterialPlayerCard[i].transform.parent = transform;
				MaterialPlayerCard[i].transform.localPosition = Vector3.zero;
				MaterialPlayerCard[i].transform.localScale = Vector3.one;
				MaterialPlayerCard[i].transform.localRotation = Quaternion.identity;
			}
			MaterialPlayerCard[i].gameObject.SetActive(true);
			
			// An empty slot keeps ID 0; when no info is found, the else branch draws a level-30
			// card of the origin code as a placeholder.
			GameManager.PlayerInfo materialCardInfo = GameManager.Instance.GetMyPlayerCardInfo(MaterialPlayerID[i]);
			
			int materialSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(MaterialPlayerID[i]);
			if(materialCardInfo != null && materialSlotIndex > -1) {
				debugLog += "x [" + materialSlotIndex + "] , " + materialCardInfo.tableOriginCardInfo.targetName + "\n";
			}

			if(materialCardInfo != null) {
				MaterialPlayerCard[i].MakePlayerCard( materialCardInfo, TeamManagingMain.Instance.ChangeUniform, false );

				if(materialSlotIndex == 0) {
					debugLog += "o [" + materialSlotIndex + "] , " + materialCardInfo.tableOriginCardInfo.targetName + "\n";
				}
			}
			else {
				GameManager.PlayerCard info = GameManager.Instance.GetPlayerCardTable(EvolutionPlayerCode);
				if(info != null) {
					MaterialPlayerCard[i].MakePlayerCard(EvolutionPlayerCode, 30, 0, TeamManagingMain.Instance.ChangeUniform, false, 0, 0);
				}
			}
			
			// The grey cover keeps this fixed size; SetMaterialPlayerCardState hides it only for
			// slots holding an owned card.
			MaterialPlayerCardDeactive_Sprite[i].transform.localScale = new Vector3(133, 175, 1);
		}

		Debug.Log(debugLog);
		
		// Item views stay hidden until AddMaterialItemCard fills a slot.
		if(MaterialItemCard == null) {
			MaterialItemCard = new ItemCardBase[2];
		}
		for(int i = 0; i < 2; i++) {
			if(MaterialItemCard[i] == null) {
				GameObject obj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
				obj = (GameObject)Instantiate(obj) as GameObject;
				MaterialItemCard[i] = obj.GetComponent<ItemCardBase>();
				MaterialItemCard[i].name = "MaterialItemCard" + i;
				MaterialItemCard[i].transform.parent = transform;
				MaterialItemCard[i].transform.localPosition = Vector3.zero;
				MaterialItemCard[i].transform.localScale = Vector3.one;
				MaterialItemCard[i].transform.localRotation = Quaternion.identity;
			}
			MaterialItemCard[i].gameObject.SetActive(false);
		}

		//카드 크기 되돌림.
		EvolutionPlayerCard.transform.localPosition = new Vector3(-376.0f, 36.0f, 0.0f);
		// PlayEffect0 and PlayEffect2 move and scale this card, so its layout position and scale
		// are set here.
		EvolutionPlayerCard.transform.localScale = new Vector3(0.77f, 0.77f, 1);
		
		MaterialPlayerCard[0].transform.localPosition = new Vector3(-63.0f, -7.0f, 0.0f);
		MaterialPlayerCard[1].transform.localPosition = new Vector3(84.0f, -7.0f, 0.0f);
		
		MaterialPlayerCard[0].transform.localScale = new Vector3(0.53f, 0.53f, 1);
		MaterialPlayerCard[1].transform.localScale = new Vector3(0.53f, 0.53f, 1);
		
		MaterialItemCard[0].transform.localPosition = new Vector3(272.0f, -12.0f, 80.0f);
		MaterialItemCard[0].transform.localScale = new Vector3(0.53f, 0.53f, 1);
		MaterialItemCard[1].transform.localPosition = new Vector3(418.0f, -12.0f, 80.0f);
		MaterialItemCard[1].transform.localScale = new Vector3(0.53f, 0.53f, 1);
		
		MaterialItemCardDelete_Button[0].gameObject.SetActive(false);
		MaterialItemCardDelete_Button[1].gameObject.SetActive(false);

		// Depends on MaterialPlayerID being filled by SortMaterialPlayer above.
		SetMaterialPlayerCardState();
		
		// Starts disabled because both item slots are empty at this point.
		SetMasterEvolutionButtonEnable( false );

		for(int i = 0; i < 2; i++) {
			MaterialItemCode[i] = 0;
			MaterialItemCount[i] = 0;
		}

		MasterEvolutionPopupMaterialItemBack_Sprite[0].gameObject.SetActive(true);
		MasterEvolutionPopupMaterialItemBack_Sprite[1].gameObject.SetActive(true);
		MaterialItemCardSelect_Button[0].gameObject.SetActive(true);
		MaterialItemCardSelect_Button[1].gameObject.SetActive(true);

		MasterEvolutionMainExplain_Sprite.gameObject.SetActive(false);

		// Creates the effect object before any PlayEffect call can need it.
		LoadEffect();

		//Cost 업데이트.
		UpdateCost();
	}
	
	//진화 비용 업데이트.
	void UpdateCost() {
		// Worked example: salePercent 10 gives diffValue 500000 × 0.1 = 50000, so Cost is 450000;
		// the int cast drops any fraction.
		int salePercent = MultiSetDeckManager.Instance.GetEffect_EvolutionSalePercent();
		float diffValue = DefaultCost * (salePercent*0.01f);

		//할인 적용 툴팁.
		if(salePercent > 0) {
			// The discount tooltip is shared with the team screen, so PlayEffect and the close
			// handler hide it again.
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(true);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].transform.localPosition = new Vector3(330.0f, -210.0f, 400.0f);
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].OpenTooltip(salePercent+"% 할인", MultiSetDeckTooltip.Align.BOTTOM);
		}
		else {
			TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);
		}

		Cost = DefaultCost - ((int)diffValue);
		MasterEvolutionButtonCost_Label.text = Cost.ToString();
	}
	
	//진화재료 선수들을 정렬하여 초기화.
	private void SortMaterialPlayer() {

		// Ends as the highest level below 30 among the candidates; for levels 12, 25 and 30 it
		// becomes 25. It stays 1 if no candidate is below 30.
		int minLevel = 1;

		//전체 선수중 주전 멤버보유 여부에 따라 boolean.
		int maxMultiDeckIndex = 5;
		bool bAllLock = true;

		// Holds every owned card of the same origin, including the evolving card itself, which the
		// later checks skip by ID.
		System.Collections.Generic.Dictionary<long,GameManager.PlayerInfo> collectMaterialPlayerMap = new System.Collections.Generic.Dictionary<long, GameManager.PlayerInfo>();
		foreach(var item in GameManager.Instance.myAllPlayerCardMap) {
			GameManager.PlayerInfo data = ((GameManager.PlayerInfo)(item.Value));
			if(data.tableOriginCardInfo.index == EvolutionPlayerCode) {
				collectMaterialPlayerMap.Add(item.Key, data);
			}
		}
		foreach(var item in collectMaterialPlayerMap) {
			if(EvolutionPlayerCode == item.Value.tableOriginCardInfo.index && item.Key != EvolutionPlayerID) {

				if(minLevel < item.Value.level && item.Value.level < 30) {
					minLevel = item.Value.level;
				}

				if(maxMultiDeckIndex > TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key)) {
					maxMultiDeckIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key);
				}

				if(!(TeamManagingMain.Instance.IsCardLock(item.Key))) {
					bAllLock = false;
				}
			}
		}
		
		string debugLog = string.Empty;

		// Four ordered buckets. Each later bucket skips IDs already placed in an earlier one, so
		// every candidate lands in at most one bucket, and Sort orders each bucket by ID
		// ascending.
		System.Collections.ArrayList firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList = new System.Collections.ArrayList();
		System.Collections.ArrayList secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList = new System.Collections.ArrayList();
		System.Collections.ArrayList firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList = new System.Collections.ArrayList();
		System.Collections.ArrayList secondLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList = new System.Collections.ArrayList();

		foreach(var item in collectMaterialPlayerMap) {
			// Bucket 1: level 30, in the lowest slot index found (normally out of any deck), and
			// not locked.
			if(item.Value.level == 30 && maxMultiDeckIndex == TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key) && !(TeamManagingMain.Instance.IsCardLock(item.Key)) && item.Key != EvolutionPlayerID) {
				bool bInsert = false;
				if(firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(bInsert == false) {
					firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.Add(item.Key);
				}
			}
		}
		firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.Sort();

		foreach(var item in collectMaterialPlayerMap) {
			// Bucket 2: same level and slot test with the lock ignored, so locked cards from that
			// group end up here.
			if(item.Value.level == 30 && maxMultiDeckIndex == TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key) && item.Key != EvolutionPlayerID) {
				bool bInsert = false;
				if(firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(bInsert == false) {
					secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.Add(item.Key);
				}
			}
		}
		secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.Sort();

		foreach(var item in collectMaterialPlayerMap) {
			// Bucket 3: level-30 cards in a higher slot index, which puts deck members after free
			// cards.
			if(item.Value.level == 30 && maxMultiDeckIndex < TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key) && item.Key != EvolutionPlayerID) {
				bool bInsert = false;
				if(firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(bInsert == false) {
					firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.Add(item.Key);
				}
			}
		}
		firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.Sort();

		foreach(var item in collectMaterialPlayerMap) {
			// Bucket 4: cards at minLevel. Example: A is level 30 and free, B is level 30, free
			// and locked, C is level 30 in slot 2, and D is level 25; the order is A, B, C, D, and
			// A and B fill the slots.
			if(item.Value.level == minLevel && item.Key != EvolutionPlayerID) {
				bool bInsert = false;
				if(firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(secondLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.IndexOf(item.Key) > -1) {
					bInsert = true;
				}
				if(bInsert == false) {
					secondLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.Add(item.Key);
				}
			}
		}
		secondLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList.Sort();
		
		// 정렬 순서
		// first lock check max lv ans multi deck index ans non lock card
		// second lock check max lv ans multi deck index ans non lock card
		// first lock check max lv and non multi deck index ans non lock card
		// second lock check max lv and non multi deck index ans non lock card
		
		System.Collections.ArrayList totalLockAnsMaxLv = new System.Collections.ArrayList();
		totalLockAnsMaxLv.AddRange(firstLockCheckMaxLvAnsSlotIndexAnsNonLockCardList);
		totalLockAnsMaxLv.AddRange(secondLockCheckMaxLvAnsSlotIndexAnsNonLockCardList);
		totalLockAnsMaxLv.AddRange(firstLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList);
		totalLockAnsMaxLv.AddRange(secondLockCheckMaxLvAndNonSlotIndexAnsNonLockCardList);

		int materialCardCount = 0;
		// Only the first MaterialPlayerCardNum IDs are used; with fewer candidates, the remaining
		// slots keep the 0 that Initialize wrote.
		foreach(long collectPlayerID in totalLockAnsMaxLv) {
			if(materialCardCount >= MaterialPlayerCardNum) {
				break;
			}
			MaterialPlayerID[materialCardCount] = collectPlayerID;
			materialCardCount++;
		}
		
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(MaterialPlayerID[i]);
			if(info != null) {
				debugLog += MaterialPlayerID[i] + " : " + info.tableOriginCardInfo.targetName + "," + TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(MaterialPlayerID[i]) + "," + info.level + "\n";
			}
		}
		Debug.Log(debugLog);
	}
	
	//연출용 Prefab 생성.
	void LoadEffect() {
		// The effect object is created once and kept across opens, since ReleasePrefab does not
		// destroy it; it stays hidden until PlayEffect runs.
		if(MasterEvolution_EF == null) {
			GameObject obj = Resource.Load<GameObject>("Graphic/Effect/Prefab/MasterEvolution_EF");
			// If the prefab fails to load, the object stays null and every effect step that guards
			// on it is skipped.
			if(obj != null) {
				MasterEvolution_EF = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
				MasterEvolution_EF.name = obj.name;
				MasterEvolution_EF.transform.parent = gameObject.transform;
				MasterEvolution_EF.transform.localPosition = new Vector3(-260, 0, 0);
				MasterEvolution_EF.transform.localScale = Vector3.one;
				MasterEvolution_EF.transform.localRotation = Quaternion.identity;
				
				MasterEvolution_EF.SetActive(false);
			}
		}
		
		if(MasterEvolution_EF != null) {
			if(MasterEvolution_EF_Anim == null) {
				MasterEvolution_EF_Anim = MasterEvolution_EF.GetComponent<Animator>();
			}
			if(MasterEvolution_EF_Anim != null) {
				MasterEvolution_EF_Anim.StopPlayback();
			}
		}
	}
	
	//연출 플레이.
	public void PlayEffect() {
		// Timeline from this call: at 1.35 s the card is enlarged, at 3.25 s it is hidden, at 6.5
		// s the result card is shown, and at 10.5 s the success popup opens and this popup closes.
		TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);

		// Hides the material views so that only the evolving card appears during the effect.
		MaterialPlayerCard[0].gameObject.SetActive(false);
		MaterialPlayerCard[1].gameObject.SetActive(false);

		if(MasterEvolution_EF != null) {
			MasterEvolution_EF.SetActive(true);
			MasterEvolution_EF_Anim.Play("MasterEvolution_EF");
		}
		
		StartCoroutine(PlayEffect0());

		// Sound is started together with the animation, not at a later step.
		SoundManager.Instance.PlaySound(1333, 0.0f, 1.0f, false, 0.0f, null);
	}
	
	//마스터 연출
	private IEnumerator PlayEffect0() {
		// Each step waits, then starts the next step itself, so the chain runs only when begun
		// from PlayEffect.
		yield return new WaitForSeconds(1.35f);
		
		//진화 합성을 플레이카드를 크게.
		EvolutionPlayerCard.transform.localPosition = new Vector3(13.0f, 35.0f, -200.0f);
		EvolutionPlayerCard.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
		
		StartCoroutine(PlayEffect1());
	}
	
	//마스터 연출
	private IEnumerator PlayEffect1() {
		yield return new WaitForSeconds(1.90f);
		EvolutionPlayerCard.gameObject.SetActive(false);
		
		StartCoroutine(PlayEffect2());
	}
	
	//마스터 연출
	private IEnumerator PlayEffect2() {
		yield return new WaitForSeconds(3.25f);
		
		// The table row only gates whether the result card is drawn; the result comes from
		// EvolutionResultPlayerCardID.
		GameManager.EvolutionTable data = GameManager.Instance.GetEvolutioTableData(EvolutionTableIndex);
		if(data != null)
		{
			// The result is drawn from EvolutionResultPlayerCardID, so this depends on that ID's card
			// info being present when the step runs.
			GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(EvolutionResultPlayerCardID);
			if(playerInfo != null)
			{
				EvolutionPlayerCard.gameObject.SetActive(true);
				EvolutionPlayerCard.MakePlayerCard( playerInfo, TeamManagingMain.Instance.ChangeUniform, false );
				// Drawn larger than the 1.1 used in PlayEffect0, for the reveal.
				EvolutionPlayerCard.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
				ChattingManager.Instance.BroadcastNotiMessage(KakaoManager.Instance.myUserId, playerInfo.tableOriginCardInfo.index,2, true);
			}
		}
		
		StartCoroutine(PlayEffect3());
	}
	
	private IEnumerator PlayEffect3() {
		yield return new WaitForSeconds(4.0f);
		
		if(MasterEvolution_EF != null){
			MasterEvolution_EF.SetActive(false);
			MasterEvolution_EF_Anim.StopPlayback();
		}
		
		// Opens the success popup for the result ID, then closes this popup, which destroys the
		// card views and deactivates this object.
		TeamManagingMain.Instance.OpenGetCardSuccessPopup(2, EvolutionResultPlayerCardID, "진화 완료", "다음 카드를 획득하였습니다.", null);
		MasterEvolutionPopupCloseButtonDown();
	}

	//재료 선수 카드의 상태에 따라 스프라이트 활성
	private void SetMaterialPlayerCardState() {

		// Set to -1 per slot; a slot gets its card ID only when that card is at max level, so a
		// slot with ID 0 or a low-level card keeps -1.
		long[] costMaterial = new long[MaterialPlayerCardNum];
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			costMaterial[i] = -1;
		}

		// Scans every owned card and matches it to slots by ID; a slot whose ID is not owned keeps
		// its grey cover.
		foreach(var item in GameManager.Instance.myAllPlayerCardMap) {
			GameManager.PlayerInfo playerInfo = ((GameManager.PlayerInfo)(item.Value));
			for(int i = 0; i < MaterialPlayerCardNum; i++) {
				if(MaterialPlayerID[i] == item.Key) {

					MaterialPlayerCardDeactive_Sprite[i].gameObject.SetActive(false);
					
					bool bCheck = false;
					string message = string.Empty;
					int checkCount = 0;

					// Only the level affects bEvolutionPossible; the deck and lock reasons below
					// add to the notice text only.
					if(playerInfo.level == PlayerCardEvolutionPopup.MasterGradeMaxLevel) {
						costMaterial[i] = item.Key;
						MasterEvolutionPopupBackgroundSpotlight_Sprite[i].gameObject.SetActive(true);
					}
					else {
						bCheck = true;
						message += "레벨부족";
						checkCount += 1;
					}

					int multiDeckSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(item.Key);
					if(multiDeckSlotIndex > -1) {
						if(checkCount > 0) {
							message += "\n";
						}
						bCheck = true;
						message += "주전";
						checkCount += 1;

					}
					
					if(TeamManagingMain.Instance.IsCardLock(item.Key)) {
						if(checkCount > 0) {
							message += "\n";
						}
						bCheck = true;
						message += "잠김";
						checkCount += 1;
					}

					if(bCheck) {
						MasterEvolutionPopupMaterialNotice_Sprite[i].gameObject.SetActive(true);
						// Height grows by 20 for each extra reason: one reason gives 43 and three
						// reasons give 83; the label shows the reasons one per line.
						MasterEvolutionPopupMaterialNotice_Sprite[i].transform.localScale = new Vector3(136, 43 + (checkCount-1)*20, 1);

						MasterEvolutionPopupMaterialNotice_Label[i].gameObject.SetActive(true);
						MasterEvolutionPopupMaterialNotice_Label[i].text = message.ToString();
					}

					// Stops checking slots for this card, so one card fills at most one slot.
					break;
				}
			}			
		}

		//마스터 진화 가능 여부 체크.
		bEvolutionPossible = true;
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			if(costMaterial[i] == -1) {
				bEvolutionPossible = false;
			}
		}
	}

	void MaterialItemCard0SelectButtonDown() {
		// Opens the item picker limited to this slot's table item and its needed count; nothing
		// happens if the table row is missing.
		GameManager.EvolutionTable evolutionTable = GameManager.Instance.GetEvolutioTableData(EvolutionTableIndex);
		if(evolutionTable != null)
		{
			TeamManagingMain.Instance.OpenUseItemPopup(true);
			TeamManagingMain.Instance.UseItemPopupScript.OpenMasterEvolutionMaterialItem(evolutionTable.high_clover, evolutionTable.high_clover_need_count);
		}
	}
	
	void MaterialItemCard1SelectButtonDown() {
		
		GameManager.EvolutionTable evolutionTable = GameManager.Instance.GetEvolutioTableData(EvolutionTableIndex);
		if(evolutionTable != null)
		{
			TeamManagingMain.Instance.OpenUseItemPopup(true);
			TeamManagingMain.Instance.UseItemPopupScript.OpenMasterEvolutionMaterialItem(evolutionTable.gold_armband, evolutionTable.gold_armband_need_count);
		}
	}
	
	void MasterEvolutionPopupCloseButtonDown() {
		// Destroying the views here means the next Initialize builds fresh ones.
		ReleasePrefab();

		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			MaterialPlayerID[i] = 0;
		}

		for(int i = 0; i < 2; i++) {
			MaterialItemCode[i] = 0;
		}

		// Returns to the player selection list without re-initializing it.
		TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);

		//할인 적용 툴팁.
		TeamManagingMain.Instance.MultiSetDeckTooltipPanel[0].gameObject.SetActive(false);

		gameObject.SetActive(false);
	}
	
	//진화 재료 카드 선택 삭제.
	void MaterialItemCard0DeleteButtonDown() {
		// Clearing either item disables the button, because both items are required, and hides the
		// explain sprite.
		MaterialItemCode[0] = 0;
		MaterialItemCard[0].gameObject.SetActive(false);
		MaterialItemCount[0] = 0;
		SetMasterEvolutionButtonEnable( false );

		MaterialItemCardDelete_Button[0].gameObject.SetActive(false);
		MaterialItemCardSelect_Button[0].gameObject.SetActive(true);
		
		MasterEvolutionPopupMaterialItemBack_Sprite[0].gameObject.SetActive(true);

		MasterEvolutionMainExplain_Sprite.gameObject.SetActive(false);
	}
	
	//진화 재료 카드 선택 삭제.
	void MaterialItemCard1DeleteButtonDown() {
		MaterialItemCode[1] = 0;
		MaterialItemCard[1].gameObject.SetActive(false);
		MaterialItemCount[1] = 0;
		SetMasterEvolutionButtonEnable( false );

		MaterialItemCardDelete_Button[1].gameObject.SetActive(false);
		MaterialItemCardSelect_Button[1].gameObject.SetActive(true);
		
		MasterEvolutionPopupMaterialItemBack_Sprite[1].gameObject.SetActive(true);

		MasterEvolutionMainExplain_Sprite.gameObject.SetActive(false);
	}

	//인벤토리에서 카드 선택 시.
	public void AddMaterialItemCard(int itemCode) {
		// Codes matching neither table item leave itemIndex at -1 and are ignored.
		int itemIndex = -1;
		int needItemCount = 0;
		
		GameManager.EvolutionTable evolutionTable = GameManager.Instance.GetEvolutioTableData(EvolutionTableIndex);
		if(evolutionTable != null)
		{
			if(itemCode == evolutionTable.high_clover) {
				itemIndex = 0;
				needItemCount = evolutionTable.high_clover_need_count;
			}
			else if(itemCode == evolutionTable.gold_armband) {
				itemIndex = 1;
				needItemCount = evolutionTable.gold_armband_need_count;
			}
			
			if(itemIndex == -1) {
				return;
			}

			MaterialItemCode[itemIndex] = itemCode;

			// The card shows the needed count, not the owned count; stock is checked only in
			// MasterEvloutionButtonDown.
			MaterialItemCard[itemIndex].MakeCard(itemCode, needItemCount);
	
			MaterialItemCard[itemIndex].gameObject.SetActive(true);
			
			MaterialItemCardDelete_Button[itemIndex].gameObject.SetActive(true);
			MaterialItemCardSelect_Button[itemIndex].gameObject.SetActive(false);

			MasterEvolutionPopupMaterialItemBack_Sprite[itemIndex].gameObject.SetActive(false);

			// Enabled only when both materials are at max level and both slots hold the exact
			// table items; picking only one item leaves the button disabled.
			if(bEvolutionPossible == true) {
				if(MaterialItemCode[0] == evolutionTable.high_clover && MaterialItemCode[1] == evolutionTable.gold_armband) {
					//선수선택 마스터 진화 버튼 활성.
					SetMasterEvolutionButtonEnable( true );
					
					//Lizenz 카드와 완장이 장착 된 경우.
					if(CheckMaterialPlayerCardState() == true) {
						//주전 선수 등록 필요.
						MasterEvolutionMainExplain_Sprite.gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	private void ReleasePrefab() {
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			if(MaterialPlayerCard[i] != null) {
				// Detaches before Destroy so the object leaves the popup's hierarchy at once,
				// since Unity destroys it at the end of the frame.
				MaterialPlayerCard[i].transform.parent = null;
				Destroy(MaterialPlayerCard[i].gameObject);
				// Nulling the reference is what makes Initialize re-create the view next time.
				MaterialPlayerCard[i] = null;
			}
		}
		
		if(EvolutionPlayerCard != null) {
			EvolutionPlayerCard.gameObject.transform.parent = null;
			Destroy(EvolutionPlayerCard.gameObject);
			EvolutionPlayerCard = null;
		}
		
		for(int i = 0; i < 2; i++) {
			if(MaterialItemCard[i] != null) {
				MaterialItemCard[i].gameObject.transform.parent = null;
				Destroy(MaterialItemCard[i].gameObject);
				MaterialItemCard[i] = null;
			}
		}
	}

	private void SetMasterEvolutionButtonEnable(bool bEnable) {
		// The block panel and the 0.5 grey tint are set together; the code expects exactly three
		// background sprites.
		MasterEvolutionButtonBlock_Panel.gameObject.SetActive( !bEnable );

		if(!bEnable) {
			MasterEvolutionButtonBackground_Sprite[0].color = new Color(0.5f, 0.5f, 0.5f);
			MasterEvolutionButtonBackground_Sprite[1].color = new Color(0.5f, 0.5f, 0.5f);
			MasterEvolutionButtonBackground_Sprite[2].color = new Color(0.5f, 0.5f, 0.5f);
		}
		else {
			MasterEvolutionButtonBackground_Sprite[0].color = new Color(1f, 1f, 1f);
			MasterEvolutionButtonBackground_Sprite[1].color = new Color(1f, 1f, 1f);
			MasterEvolutionButtonBackground_Sprite[2].color = new Color(1f, 1f, 1f);
		}
	}

	//마스터 진화 요청.
	void MasterEvloutionButtonDown() {
		int[] haveItemCount = new int[2];

		// Adds remainCount over all item stacks of each code; for example, stacks of 3 and 4 give
		// 7, which covers a need of 5.
		foreach(GameManager.ItemCardInfo itemInfo in GameManager.Instance.myAllItemCardList) {
			if(itemInfo.itemCard.GetItemCode() == MaterialItemCode[0]) {
				haveItemCount[0] += itemInfo.remainCount;
			}
			if(itemInfo.itemCard.GetItemCode() == MaterialItemCode[1]) {
				haveItemCount[1] += itemInfo.remainCount;
			}
		}

		bool bNeedItem = false;

		GameManager.EvolutionTable evolutionTable = GameManager.Instance.GetEvolutioTableData(EvolutionTableIndex);
		if(evolutionTable != null)
		{
			if(MaterialItemCode[0] == evolutionTable.high_clover) {
				if(evolutionTable.high_clover_need_count > haveItemCount[0]) {
					bNeedItem = true;
				}
				// Need counts are recorded here even when stock is short; they decide how many
				// items EvolutionPlayerCardResult deletes.
				MaterialItemCount[0] = evolutionTable.high_clover_need_count;
			}
			if(MaterialItemCode[1] == evolutionTable.gold_armband) {
				if(evolutionTable.gold_armband_need_count > haveItemCount[1]) {
					bNeedItem = true;
				}
				MaterialItemCount[1] = evolutionTable.gold_armband_need_count;
			}
		}
		
		if(bNeedItem) {
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(GameManager.Instance.GetLocalizationSystemTxt(1626), GameManager.Instance.GetLocalizationSystemTxt(1625));
		}
		else {
			TeamManagingMain.Instance.OpenUseGoldPopup(true);
			// On sufficient stock, only the gold popup opens here; Evolution sends the actual
			// request.
			TeamManagingMain.Instance.UseGoldPopupScript.OpenMasterEvolution(Cost);
		}
	}

	//재료 선수들이 출장 명단인지 검사, 잠겨있는 카드인지 검사
	private bool CheckMaterialPlayerCardState() {
		for(int i = 0; i < MaterialPlayerCardNum; i++) {
			int playerDeckSlot = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(MaterialPlayerID[i]);
			bool bLock = TeamManagingMain.Instance.IsCardLock(MaterialPlayerID[i]);

			if(playerDeckSlot > -1 || bLock) {
				return false;
			}
		}
		return true;
	}
	
	//진화 요청.
	public void Evolution() {
		// Checked again here because deck or lock state can change after the items were chosen.
		if(CheckMaterialPlayerCardState() == false) {
			TeamManagingMain.Instance.CommonPopupScript.OpenWarning(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(1627));
			return;
		}
		
		// Sends the current selection's changes first; ReqEvolutionPlayerCard runs as its
		// callback.
		TeamManagingMain.Instance.UpdateChangeData(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID, -1, -1, 0, false, ReqEvolutionPlayerCard );
	}
	
	private void ReqEvolutionPlayerCard(bool bSuccess, int resultValue)
	{
		// Ignores the callback while another server reply is pending.
		if(TeamManagingMain.Instance.bWaitServerReceive) {
			return;
		}
		if(bSuccess) {
			// Captured before the request because EvolutionPlayerCardResult moves the lock onto
			// the new card ID.
			bLock = TeamManagingMain.Instance.IsCardLock(EvolutionPlayerID);

			int serverSlotIndex = -1;
			
			// Server slot rule: if the card is in the current deck, that slot's server index is
			// used; otherwise client slot 2 becomes 3 and a card in no deck becomes 0.
			if(TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(EvolutionPlayerID)) {
				serverSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetCurrentPlayerDeckSlotServerIndex();
			}
			else {
				serverSlotIndex = TeamManagingMain.Instance.SelectionPlayerScript.GetPlayerMultiDeckSlotIndex(EvolutionPlayerID); 
				if(serverSlotIndex == -1) {
					serverSlotIndex = 0;
				}
				else {
					serverSlotIndex += 1;
				}
			}
			
			NetManager.Instance.MasterPlayerCardGradeUpRequest(EvolutionPlayerCardResult, EvolutionPlayerID, serverSlotIndex, TeamManagingMain.Instance.GetChangeDataResultTeamPower(), MaterialPlayerID, MaterialItemCode);
			// The tag must match the CompleteServerRecv call in EvolutionPlayerCardResult.
			TeamManagingMain.Instance.WaitServerRecv("WebReqMasterGradeUpPlayer");
		}
	}
	
	public void SetEvolutionResultData(long resultPlayerCardID, int serverSlotIndex) {
		EvolutionResultPlayerCardID = resultPlayerCardID;
		// Converted to the client numbering that EvolutionPlayerCardResult compares against -1.
		ResultCardSlot = TeamManagingMain.GetPlayerClientSlotIndex(serverSlotIndex);
	}
	
	//진화 응답.
	private void EvolutionPlayerCardResult(bool bSuccess, int resultValue)
	{
		if(bSuccess) {
			// Clears the wait started in ReqEvolutionPlayerCard.
			TeamManagingMain.Instance.CompleteServerRecv("WebReqMasterGradeUpPlayer");
			
			// The effect starts before inventory is updated. Its coroutines read
			// EvolutionResultPlayerCardID seconds later.
			PlayEffect();
			
			// A result slot of -1 means the card is in no lineup, so the list entry is swapped
			// from the old ID to the result ID; any other slot is a lineup slot.
			if(ResultCardSlot == -1) {
				TeamManagingMain.Instance.AllPlayerScript.RemoveCard(EvolutionPlayerID);					
				TeamManagingMain.Instance.AllPlayerScript.AddCard(EvolutionResultPlayerCardID, false);
			}
			else if(ResultCardSlot >= 0) {
				GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(EvolutionResultPlayerCardID);
				if(playerInfo != null) {
					if(TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(EvolutionResultPlayerCardID)) {
						TeamManagingMain.Instance.SelectionPlayerScript.ChangeCardData(ResultCardSlot, EvolutionResultPlayerCardID, playerInfo.tableOriginCardInfo.index);
					}
					// Deletes and then sets the lock so that the result card gets the evolving
					// card's lock.
					if(bLock) {
						TeamManagingMain.Instance.DeleteCardLock(EvolutionResultPlayerCardID);
						TeamManagingMain.Instance.SetCardLock(EvolutionResultPlayerCardID);
					}
				}
			}

			// Each material is removed from the card map, the level-up fail list, and the visible
			// list, and its loss is logged.
			for(int i = 0; i < MaterialPlayerCardNum; i++) {
				GameManager.Instance.DeletePlayerCard(MaterialPlayerID[i]);
				TeamManagingMain.Instance.Delete_RecieceLevelUpFailCountPlayer(MaterialPlayerID[i]);
				FenretoLogManager.Instance.LostPlayerCard(3, MaterialPlayerID[i]);
				TeamManagingMain.Instance.AllPlayerScript.RemoveCard(MaterialPlayerID[i]);
			}

			TeamManagingMain.Instance.topBarMenuComp.UpdateAll();

			TeamManagingMain.Instance.AllPlayerScript.RefreshAllPlayerList();
			
			// Uses the counts set in MasterEvloutionButtonDown.
			GameManager.Instance.DeleteMyItemCard(MaterialItemCode[0], MaterialItemCount[0]);
			GameManager.Instance.DeleteMyItemCard(MaterialItemCode[1], MaterialItemCount[1]);

			int resultBaseCardID = 0;
			// Stays -1 in the log when the result card info is missing.
			int useZem = -1;
			
			GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(EvolutionResultPlayerCardID);
			if(info != null) {
				resultBaseCardID = info.tableOriginCardInfo.index;
				useZem = TeamManagingMain.Instance.GetGradeUpGoldCost(info.tableOriginCardInfo.grade);
			}
			
			int[] haveItemCount = new int[2];
			// Read after the deletion, so the log records the remaining stock.
			haveItemCount[0] = GameManager.Instance.GetMyItemTotalRemainCount(MaterialItemCode[0]);
			haveItemCount[1] = GameManager.Instance.GetMyItemTotalRemainCount(MaterialItemCode[1]);
			
			FenretoLogManager.Instance.PlayerMasterGradeUp(EvolutionPlayerID, MaterialPlayerID, MaterialItemCode, haveItemCount, useZem, resultBaseCardID);
			FenretoLogManager.Instance.LostPlayerCard(4, EvolutionPlayerID);
			
			// Codes and counts are cleared only after logging, which still needs them.
			MaterialItemCode[0] = 0;
			MaterialItemCount[0] = 0;
			
			MaterialItemCode[1] = 0;
			MaterialItemCount[1] = 0;
		}
	}
}
