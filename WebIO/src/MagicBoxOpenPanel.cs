/*
 * Runs a five-card box-opening reveal. A start method stores five item codes: the code passed in
 * goes first, and the other four are drawn from fixed code pools. Update then walks the integer
 * playState through showing the cards, enabling the card buttons, waiting for a pick, flipping the
 * remaining cards and showing the next/quit buttons. SelectCard gives the picked card the first
 * code and OpenAllCard gives the rest theirs. MagicBoxCardEvent.BoxOpenPanel_CardChange forwards a
 * card's index and code to ChangeCardFace, which a frame later draws the face using the magic or
 * royal rules chosen by boxType. Both start methods call InitData first because every card array
 * is indexed 0–4 and itemCard is empty until it runs.
 */
using UnityEngine;
using System.Collections;

public class MagicBoxOpenPanel : MonoBehaviour {
	
	/// <summary>
	/// One entry per card slot, indexed 0–4 like cardButton and itemCard; each holds the code its
	/// face will show and the Animation that flips it.
	/// </summary>
	public MagicBoxCardEvent[]		magicBoxCardEventComp;
	
	// 대화 표시
	public UILabel		nextLabel1		= null;
	public UILabel		nextLabel2		= null;
	
	// 버튼
	public UIButton		nextButton		= null;
	public UIButton		quitButton		= null;
	
	// 선택 카드 애니메이션
	public GameObject	selectCardSpriteObj	= null;	
	
	/// <summary>
	/// Enabled only once the panel animation has finished (state 2), and disabled again as soon as
	/// a card is picked or the start methods reset the round.
	/// </summary>
	public UIButton[]	cardButton	= new UIButton[5];	// 카드를 눌럿는지
	
	public UISprite		BoxTitle			= null;
	
	/// <summary>
	/// Filled by InitData with the ItemCardBase of each instantiated card prefab, in the same slot
	/// order as magicBoxCardEventComp.
	/// </summary>
	ItemCardBase[]		itemCard	= new ItemCardBase[5];
	
	/// <summary>
	/// startEffectObj points at whichever of the two effect objects the current start method
	/// activated; each effect is created on first use and reused afterwards.
	/// </summary>
	GameObject			startEffectObj		= null;
	GameObject			magicBoxEffectObj	= null;
	GameObject			royalBoxEffectObj	= null;
	
	public GameObject 	QuitButtonParentObject = null;
	/// <summary>
	/// Written back into QuitButtonParentObject at every start, which undoes the move to x = 0 that
	/// state 6 makes when there is no next box.
	/// </summary>
	Vector3 			QuitButtonStartPosition = new Vector3(177f, -279f, 0f);
	
	/// <summary>
	/// Time.time after which state 1 reveals the cards; the start methods set it 1.3 seconds after
	/// playing the intro effect.
	/// </summary>
	float				effectStartTime = -1;
	/// <summary>
	/// Update's states: 1 waits for the intro effect, 2 waits for the panel animation and enables
	/// the cards, 3 waits for a pick, 4 waits on OpenAllCard, 5 waits for the flips, 6 shows the
	/// buttons, 7 idles, and 8 replays the panel for a follow-up open.
	/// </summary>
	int					playState = 0;
	
	/// <summary>
	/// Stays -1 until a card is picked. SelectCard ignores clicks while it is 0 or more, and the
	/// start methods reset it.
	/// </summary>
	int 				selectCardIndex = -1;
	
	/// <summary>
	/// Decides which face routine DelayChangeMagicBoxCardFace calls and which card back
	/// NextOpenChangeCardEvent draws.
	/// </summary>
	int					boxType = 1;		// 1: CHECK_TYPE_MAGIC, 2: CHECK_TYPE_ROYAL,
	
	/// <summary>
	/// When true, state 6 shows the next button beside quit; otherwise only quit is shown.
	/// </summary>
	bool				saveNextBox = false;
	/// <summary>
	/// Slot 0 is the code passed to the start method; slots 1–4 come from the pools and go to the
	/// unpicked cards in ascending card order.
	/// </summary>
	int[]				saveItemCode = null;
	/// <summary>
	/// Amount drawn on a picked gold/cash card. The face routines overwrite it while choosing
	/// amounts for unpicked gold/cash cards.
	/// </summary>
	long				saveParValue = 0;
	
	// -----------------------------------------------------------------------------------------------
	public	UIPanel				Info_Panel		= null;
	public	UILabel				RemainBoxCount_Label = null;
	public	UILabel				RemainSlotCount_Label = null;
	
	public UISprite 			InfoBack1_Sprite 	= null;
	public UISprite 			InfoBack2_Sprite 	= null;
	
	/// <summary>
	/// Set by OnEnable and cleared in state 1, so only the first open after the panel is enabled
	/// plays the intro effect.
	/// </summary>
	private bool				magicBoxFirstOpen	= false;
	
	// -----------------------------------------------------------------------------------------------
	// 가짜로 보여줄 아이템
	private int[]				fakeUseItemCode = new int[3]{400005, 400006, 400014};
	/// <summary>
	/// The face routines test pool membership by the range between the first and last entries, so
	/// each pool must stay in ascending order.
	/// </summary>
	private int[]				fakePlayerPackItemCode1 = new int[3]{1, 2, 3};
	private int[]				fakePlayerPackItemCode2 = new int[2]{65,66};
	/// <summary>
	/// The face routines also compare against the literals 500001 and 500002, so these codes must
	/// match those literals.
	/// </summary>
	private int					fakeGoldCode = 500001;
	private int					fakeCashCode = 500002;
	private int[]				fakeParValue;
	
	/// <summary>
	/// For the royal box, this decides whether slot 3 holds cash (30004–30006) or gold, and which
	/// amount table the unpicked gold/cash cards use.
	/// </summary>
	private int					royalBoxOpenItemCode = 0;
	
	// -----------------------------------------------------------------------------------------------
	// 초기화가 한번만 되도록
	private bool				bInit = false;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Re-arms the intro each time the panel is reactivated, for example after ClickQuitButton
	/// deactivates it.
	/// </summary>
	void OnEnable() {
		// 첨 활성화 됐을때...
		magicBoxFirstOpen = true;
	}
		
	// Update is called once per frame
	void Update () {
		// The start methods hid the cards; they stay hidden until the intro effect has run for 1.3
		// seconds.
		if (playState == 1) {
			if (effectStartTime < Time.time) {
				for (int i = 0; i < 5; i++) {
					itemCard[i].gameObject.SetActive(true);
				}
			
				animation.Stop("BoxOpenPanel_End");
				animation.Play("BoxOpenPanel_Start");
				
				// 한번 했다고 표시해줌
				magicBoxFirstOpen = false;
				playState = 2;
			}
		}
		else if (playState == 2) {
			// Checks the panel's own Animation, playing either BoxOpenPanel_Start from state 1 or
			// BoxOpenPanel_Next from state 8.
			if(animation.isPlaying == false) {
				for (int i = 0; i < 5; i++) {
					cardButton[i].isEnabled = true;
				}
				
				selectCardSpriteObj.SetActive(true);
				playState = 3;
			}
		}
		else if (playState == 3) {
			// Waits until a card is picked and all five card animations are idle, so the picked
			// card's flip finishes before the others start.
			if (selectCardIndex >= 0) {
				bool bIsPlaying = false;
				
				for (int i = 0; i < 5; i++) {
					if(magicBoxCardEventComp[i].animation.isPlaying == true) {
						bIsPlaying = true;
						break;
					}
				}
				
				if(bIsPlaying == false) {
					for (int i = 0; i < 5; i++) {
						cardButton[i].isEnabled = false;
					}
					
					playState = 4;
					
					// State 4 has no work, so the coroutine is started once; OpenAllCard moves on
					// to state 5 when it is done.
					StartCoroutine(OpenAllCard());
				}
			}
		}
		else if (playState == 4) {
			
		}
		else if (playState == 5) {
			bool bIsPlaying = false;
			
			for (int i = 0; i < 5; i++) {
				if(magicBoxCardEventComp[i].animation.isPlaying == true) {
					bIsPlaying = true;
					break;
				}
			}
			
			if(bIsPlaying == false ) {
				playState = 6;
			}
		}
		else if (playState == 6) {
			if(saveNextBox == true) {
				nextButton.gameObject.SetActive(true);
				quitButton.gameObject.SetActive(true);
			}
			else {
				nextButton.gameObject.SetActive(false);
				quitButton.gameObject.SetActive(true);
				
				// 금액카드가 하나 더 나타나서, 버튼 위치를 이동시킨다.
				QuitButtonParentObject.gameObject.transform.position = new Vector3(0f, QuitButtonParentObject.gameObject.transform.position.y, QuitButtonParentObject.gameObject.transform.position.z);
				
			}
			
			// State 7 has no branch, so the panel stays as it is until a button handler or a start
			// method changes it.
			playState = 7;
		}
		else if (playState == 8) {
			// Reached from a start method when the intro has already played; it skips the effect
			// wait and re-enters state 2 to re-enable the cards.
			animation.Play("BoxOpenPanel_Next");
			playState = 2;
		}
	}
	
	/// <summary>
	/// After 0.5 seconds, gives saveItemCode[1..4] to the unpicked cards in index order. For
	/// example, if card 2 was picked, cards 0, 1, 3 and 4 get codes 1, 2, 3 and 4, and each then
	/// plays its flip.
	/// </summary>
	IEnumerator OpenAllCard() {
		yield return new WaitForSeconds(0.5f);
		
		int 	index = 1;
		
		for (int i = 0; i < 5; i ++) {
			
			if (selectCardIndex != i) {
				magicBoxCardEventComp[i].itemCode = saveItemCode[index];
				magicBoxCardEventComp[i].animation.Play("BoxOpenPanel_CardChange_NoSelete");
				index ++;
			}
			
		}
		
		playState = 5;
	}
	
	/// <summary>
	/// bInit is set before the prefab load, so a later call does nothing even if the load returned
	/// null and itemCard was left empty.
	/// </summary>
	public void InitData() {
		if(bInit == true) {
			return;
		}
		
		bInit = true;
		
		GameObject	itemBaseCard = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		
		if(itemBaseCard != null) {
			for (int i = 0; i < 5; i ++) {
				GameObject card = Instantiate(itemBaseCard) as GameObject;
				
				card.transform.parent = magicBoxCardEventComp[i].transform;
				card.transform.localScale = new Vector3(0.72f, 0.72f, 1f);
				card.transform.localRotation = Quaternion.identity;
				card.name = "card";
				
				itemCard[i] = card.GetComponent<ItemCardBase>();
				
				// The x position is (i - 2) * 217: i = 0 gives -434 and i = 4 gives 434, all at y
				// = -42.
				switch (i) {
					case 0:
						card.transform.localPosition = new Vector3(-434f, -42f, 0f);
						break;
					case 1:
						card.transform.localPosition = new Vector3(-217f, -42f, 0f);
						break;
					case 2:
						card.transform.localPosition = new Vector3(0f, -42f, 0f);
						break;
					case 3:
						card.transform.localPosition = new Vector3(217f, -42f, 0f);
						break;
					case 4:
						card.transform.localPosition = new Vector3(434f, -42f, 0f);
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Same flow as StartOpenMagicItem, but it records the royal box code and uses the royal
	/// effect, title and card backs.
	/// </summary>
	public void StartOpenRoyalItem(int selectItemCode, int royalBoxCode, long parValue, bool bNextBox) {
		
		InitData();
		
		QuitButtonParentObject.transform.localPosition = QuitButtonStartPosition;
		
		boxType = 2;
		saveNextBox = bNextBox;
		
		royalBoxOpenItemCode = royalBoxCode;
		
		saveParValue = parValue;
		
		saveItemCode = new int[5];
		saveItemCode[0] = selectItemCode;
		// Random.Range with int arguments excludes its maximum, so (0, 3) covers all three pool
		// entries and (0, 2) both entries of the second player pool.
		saveItemCode[1] = fakeUseItemCode[Random.Range(0, 3)];
		saveItemCode[2] = fakePlayerPackItemCode1[Random.Range(0, 3)];
		
		// An inclusive range: box codes 30004, 30005 and 30006 put the cash code in slot 3, and
		// any other code puts gold there.
		if (royalBoxOpenItemCode >= 30004 && royalBoxOpenItemCode <= 30006) {
			saveItemCode[3] = fakeCashCode;
		}
		else {
			saveItemCode[3] = fakeGoldCode;
		}
		
		saveItemCode[4] = fakePlayerPackItemCode2[Random.Range(0, 2)];
		
		// Created once under a new "effectParent" object at local z = 15 and kept for later opens.
		if (royalBoxEffectObj == null) {
			GameObject effectParent = new GameObject("effectParent");
			
			effectParent.transform.parent = transform;
			effectParent.transform.localPosition = new Vector3(0f, 0f, 15f);
			effectParent.transform.localScale = Vector3.one;
			effectParent.transform.localRotation = Quaternion.identity;
			
			royalBoxEffectObj= Resource.Load<GameObject>("Graphic/Effect/Prefab/Royalbox");
			royalBoxEffectObj = Instantiate(royalBoxEffectObj) as GameObject;
			royalBoxEffectObj.transform.parent = effectParent.transform;
			royalBoxEffectObj.transform.localPosition = Vector3.one;
			royalBoxEffectObj.transform.localScale = Vector3.one;
			royalBoxEffectObj.transform.localRotation = Quaternion.identity;
		}
		
		if (magicBoxEffectObj != null) {
			magicBoxEffectObj.SetActive(false);
		}
		
		if (royalBoxEffectObj != null) {
			royalBoxEffectObj.SetActive(true);
		}
		
		startEffectObj = royalBoxEffectObj;	
		BoxTitle.spriteName = "Market06_RoyalboxEvent_Title";
		BoxTitle.MakePixelPerfect();
		
		// The first open after enabling runs the intro through state 1; later opens go to state 8.
		if (magicBoxFirstOpen == true) {
			playState = 1;
		}
		else {
			playState = 8;
		}
		
		selectCardIndex = -1;
		for (int i = 0; i < 5; i ++) {
			// Only the first open hides the cards and draws fresh backs; on later opens
			// NextOpenChangeCardEvent is the routine that redraws the backs.
			if (magicBoxFirstOpen == true) {
				itemCard[i].gameObject.SetActive(false);
				
				itemCard[i].MakeRoyalBoxItemBack();
			}
			
			// Stops any card flip left over from the previous round, so the checks in states 3 and
			// 5 see the cards as idle.
			magicBoxCardEventComp[i].animation.Stop();
			
			cardButton[i].isEnabled = false;
		}
		
		if (magicBoxFirstOpen == true) {
			// Turns the effect object off and on before playing its animation, so the effect
			// restarts from its beginning.
			startEffectObj.SetActive(false);
			startEffectObj.SetActive(true);
			startEffectObj.animation.Play();
			
			effectStartTime = Time.time + 1.3f;
		}
		
		selectCardSpriteObj.SetActive(false);
		
		nextButton.gameObject.SetActive(false);
		quitButton.gameObject.SetActive(false);
	}
	
	public void StartOpenMagicItem(int selectItemCode, long parValue, bool bNextBox) {
		
		InitData();
			
		QuitButtonParentObject.transform.localPosition = QuitButtonStartPosition;
		
		boxType = 1;
		saveNextBox = bNextBox;
		
		saveItemCode = new int[5];
		saveItemCode[0] = selectItemCode;
		
		saveParValue = parValue;
		
		saveItemCode[1] = fakeUseItemCode[Random.Range(0, 3)];
		saveItemCode[2] = fakePlayerPackItemCode1[Random.Range(0, 3)];
		saveItemCode[3] = fakeGoldCode;
		saveItemCode[4] = fakePlayerPackItemCode2[Random.Range(0, 2)];
		
		
		if (magicBoxEffectObj == null) {
			GameObject effectParent = new GameObject("effectParent");
			
			effectParent.transform.parent = transform;
			effectParent.transform.localPosition = new Vector3(0f, 0f, 15f);
			effectParent.transform.localScale = Vector3.one;
			effectParent.transform.localRotation = Quaternion.identity;
			
			magicBoxEffectObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/Magicbox");
			magicBoxEffectObj = Instantiate(magicBoxEffectObj) as GameObject;
			magicBoxEffectObj.transform.parent = effectParent.transform;
			magicBoxEffectObj.transform.localPosition = Vector3.one;
			magicBoxEffectObj.transform.localScale = Vector3.one;
			magicBoxEffectObj.transform.localRotation = Quaternion.identity;
		}
		
		if (magicBoxEffectObj != null) {
			magicBoxEffectObj.SetActive(true);
		}
		if (royalBoxEffectObj != null) {
			royalBoxEffectObj.SetActive(false);
		}
		
		startEffectObj = magicBoxEffectObj;
		BoxTitle.spriteName = "Market06_MagicboxEvent_Title";
		BoxTitle.MakePixelPerfect();
		
		if (magicBoxFirstOpen == true) {
			playState = 1;
		}
		else {
			playState = 8;
		}
		
		selectCardIndex = -1;
		for (int i = 0; i < 5; i ++) {
			if (magicBoxFirstOpen == true) {
				itemCard[i].gameObject.SetActive(false);
				
				// boxType was set to 1 above, so only the magic-box back is drawn here.
				if (boxType == 1) {
					itemCard[i].MakeMagicBoxItemBack();
				}
				else if (boxType == 2) {
					itemCard[i].MakeRoyalBoxItemBack();
				}
			}
			
			magicBoxCardEventComp[i].animation.Stop();
			
			cardButton[i].isEnabled = false;
		}
		
		if (magicBoxFirstOpen == true) {
			startEffectObj.SetActive(false);
			startEffectObj.SetActive(true);
			startEffectObj.animation.Play();
			
			effectStartTime = Time.time + 1.3f;
		}
		
		selectCardSpriteObj.SetActive(false);
		
		nextButton.gameObject.SetActive(false);
		quitButton.gameObject.SetActive(false);
		
	}
	
	
	/// <summary>
	/// The picked card shows its real code, with saveParValue as the amount for gold. An unpicked
	/// gold card scans {500, 2000, 10000} from the end and takes the first amount unlike
	/// saveParValue: with 10000 it shows 2000. Any other unpicked code inside a pool's range is
	/// swapped for a pool entry that differs from the picked card's code.
	/// </summary>
	void ChangeMagicBoxCardFace(int index, int itemCode) {	
		if (index >= 0 && index < 5) {
			if (index == selectCardIndex) {
				if (itemCode == 500001) {
					itemCard[index].MakeCard(itemCode, (int)saveParValue);
				}
				else {
					itemCard[index].MakeCard(itemCode, CardBase.UniformType.HOME_PLAYER);
				}
			}
			else {
				if (itemCode == 500001 && index != selectCardIndex) {
					int[]	goldValue = new int[3]{500,2000,10000};
					
					for (int i = 2; i >= 0; i--) {
						if (goldValue[i] != saveParValue) {
							saveParValue = goldValue[i];
							
							itemCard[index].MakeCard(itemCode, (int)saveParValue);
							
							break;
						}
					}
				}
				else {
					// For example, if the picked card holds 400005, the scan skips it and an
					// unpicked card with any code in 400005–400014 shows 400006.
					if (fakeUseItemCode[0] <= itemCode && itemCode <= fakeUseItemCode[fakeUseItemCode.Length - 1]) {
						for (int i = 0; i < fakeUseItemCode.Length; i ++) {
							
							if (fakeUseItemCode[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakeUseItemCode[i];
								break;
							}
							
						}
					}
					// 플레이어팩 아이템1 이면...
					if (fakePlayerPackItemCode1[0] <= itemCode && itemCode <= fakePlayerPackItemCode1[fakePlayerPackItemCode1.Length - 1]) {
						// This pool is scanned from the end: if the picked card is 3, unpicked
						// cards in this pool show 2; otherwise they show 3.
						for (int i = (fakePlayerPackItemCode1.Length - 1); i >= 0; i--) {
							
							if (fakePlayerPackItemCode1[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakePlayerPackItemCode1[i];
								break;
							}
							
						}
					}
					// 플레이어팩 아이템2 이면...
					if (fakePlayerPackItemCode2[0] <= itemCode && itemCode <= fakePlayerPackItemCode2[fakePlayerPackItemCode2.Length - 1]) {
						for (int i = 0; i < fakePlayerPackItemCode2.Length; i ++) {
							
							if (fakePlayerPackItemCode2[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakePlayerPackItemCode2[i];
								break;
							}
							
						}
					}	
					
	    			itemCard[index].MakeCard(itemCode, CardBase.UniformType.HOME_PLAYER);
				}
			}
			
			// Runs for every face drawn here, picked or not.
			itemCard[index].ShowItemUsingCountPanel(false);
		}
	}
	
	/// <summary>
	/// Like ChangeMagicBoxCardFace, but both gold and cash count as amount cards and the amount
	/// table depends on royalBoxOpenItemCode. For box 30004 with saveParValue 10, the scan skips 10
	/// and shows 3500.
	/// </summary>
	void ChangeRoyalBoxCarFace(int index, int itemCode) {
		if (index >= 0 && index < 5) {
			if (index == selectCardIndex) {
				if (itemCode == 500001 || itemCode == 500002) {
					itemCard[index].MakeCard(itemCode, (int)saveParValue);
				}
				else {
					itemCard[index].MakeCard(itemCode, CardBase.UniformType.HOME_PLAYER);
				}
			}
			else {
				if (itemCode == 500001 || itemCode == 500002) {
					if (index != selectCardIndex) {
						int[]	cashValue = new int[3];
						
						switch (royalBoxOpenItemCode) {
							case 30002:
								cashValue [0] = 1000;
								cashValue [1] = 2500;
								cashValue [2] = 10000;
								break;
							case 30003:
								cashValue [0] = 1500;
								cashValue [1] = 3000;
								cashValue [2] = 10000;
								break;
							case 30004:
								cashValue [0] = 2000;
								cashValue [1] = 3500;
								cashValue [2] = 10;
								break;
							case 30005:
								cashValue [0] = 2500;
								cashValue [1] = 4000;
								cashValue [2] = 30;
								break;
							case 30006:
								cashValue [0] = 3000;
								cashValue [1] = 4500;
								cashValue [2] = 50;
								break;
						}
						
						for (int i = 2; i >= 0; i--) {
							if (cashValue[i] != saveParValue) {
								saveParValue = cashValue[i];
								
								itemCard[index].MakeCard(itemCode, (int)saveParValue);
								
								break;
							}
						}
					}
				}
				else {
					if (fakeUseItemCode[0] <= itemCode && itemCode <= fakeUseItemCode[fakeUseItemCode.Length - 1]) {
						for (int i = 0; i < fakeUseItemCode.Length; i ++) {
							
							if (fakeUseItemCode[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakeUseItemCode[i];
								break;
							}
							
						}
					}
					// 플레이어팩 아이템1 이면...
					if (fakePlayerPackItemCode1[0] <= itemCode && itemCode <= fakePlayerPackItemCode1[fakePlayerPackItemCode1.Length - 1]) {
						for (int i = (fakePlayerPackItemCode1.Length - 1); i >= 0; i--) {
							
							if (fakePlayerPackItemCode1[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakePlayerPackItemCode1[i];
								break;
							}
							
						}
					}
					// 플레이어팩 아이템2 이면...
					if (fakePlayerPackItemCode2[0] <= itemCode && itemCode <= fakePlayerPackItemCode2[fakePlayerPackItemCode2.Length - 1]) {
						for (int i = 0; i < fakePlayerPackItemCode2.Length; i ++) {
							
							if (fakePlayerPackItemCode2[i] != magicBoxCardEventComp[selectCardIndex].itemCode) {
								itemCode = fakePlayerPackItemCode2[i];
								break;
							}
							
						}
					}	
					
	    			itemCard[index].MakeCard(itemCode, CardBase.UniformType.HOME_PLAYER);
				}
			}
			
			itemCard[index].ShowItemUsingCountPanel(false);
		}
	}
	
	
	/// <summary>
	/// Called from MagicBoxCardEvent.BoxOpenPanel_CardChange; the face is drawn one frame later.
	/// </summary>
	public void ChangeCardFace(int index, int itemCode) {
		StartCoroutine(DelayChangeMagicBoxCardFace(index, itemCode));
	}
	
	IEnumerator DelayChangeMagicBoxCardFace(int index, int itemCode) {
		
		// Yielding 0 resumes on the next frame, and then the routine for the current boxType runs.
		yield return 0;
		
		if (boxType == 1) {
			ChangeMagicBoxCardFace(index, itemCode);	
		}
		else if (boxType == 2) {
			ChangeRoyalBoxCarFace(index, itemCode);
		}
	}
	
	/// <summary>
	/// Asks the item script for another open and hides the info panel.
	/// </summary>
	void ClicNextButton() {
		TeamManagingMain.Instance.ItemMainScript.ReOpenMagixBoxPackRequest();
		
		ShowInfoPanel(false);
	}
	
	/// <summary>
	/// Refreshes the top bar and deactivates the panel; the next activation runs OnEnable, so the
	/// intro plays again.
	/// </summary>
	void ClickQuitButton() {
		TeamManagingMain.Instance.topBarMenuComp.UpdateAll();
		
		ShowInfoPanel(false);
		
		gameObject.SetActive(false);
	}
	
	void ClickCardButton1() {
		SelectCard(0);
	}
	
	void ClickCardButton2() {
		SelectCard(1);
	}
	
	void ClickCardButton3() {
		SelectCard(2);
	}
	
	void ClickCardButton4() {
		SelectCard(3);
	}
	
	void ClickCardButton5() {
		SelectCard(4);
	}
	
	/// <summary>
	/// Only the first valid pick in a round takes effect. ShowInfoPanel(true) still runs when a
	/// click is ignored.
	/// </summary>
	void SelectCard(int index) {
		if (index >= 0 && index < 5 && selectCardIndex < 0 ) {
			selectCardIndex = index;
			
			// The code is stored before the flip starts, so MagicBoxCardEvent forwards the real
			// item code when it calls ChangeCardFace.
			magicBoxCardEventComp[index].itemCode = saveItemCode[0];
			magicBoxCardEventComp[index].animation.Play("BoxOpenPanel_CardChange_Selete");
			
			selectCardSpriteObj.SetActive(false);
			
			for (int i = 0; i < 5; i ++) {
				
				cardButton[i].isEnabled = false;
			}
		}
		
		ShowInfoPanel(true);
	}

	// -----------------------------------------------------------------------------------------------
	// 연속 열기일때, 카드 뒤집기 처리
	public void NextOpenChangeCardEvent() {
		// The coroutine is started by name and waits one frame before redrawing all five backs for
		// the current boxType.
		StartCoroutine("NextOpenChangeCardEventOneFrame");
	}
	
	IEnumerator NextOpenChangeCardEventOneFrame() {
		yield return 0;
		
		for (int i = 0; i < 5; i ++) {
			if (boxType == 1) {
				itemCard[i].MakeMagicBoxItemBack();
			}
			else if (boxType == 2) {
				itemCard[i].MakeRoyalBoxItemBack();			
			}
		}		
	}
	
	
	// -----------------------------------------------------------------------------------------------
	void ShowInfoPanel(bool bShow) {
		// Outside the TEAM_MANAGING scene this does nothing, so the info panel keeps whatever
		// state it had.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING) {
			Info_Panel.gameObject.SetActive(bShow);	
			
			if (bShow == true) {
				// Shows the count returned by GetItemRemain, and copies the slot count straight
				// from the item script's own label.
				RemainBoxCount_Label.text = string.Format("{0}", TeamManagingMain.Instance.ItemMainScript.GetItemRemain());
				RemainSlotCount_Label.text = TeamManagingMain.Instance.ItemMainScript.ItemCount_Label.text;
			}
		}
	}
	
}
