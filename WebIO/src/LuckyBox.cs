/*
 * Runs a daily lucky-box panel. It shows whichever of the open, reset or limit-reached buttons
 * applies, asks for confirmation in one shared popup, and sends open, reset or info requests
 * through NetManager. It then plays a roulette animation that reveals the won card. Counters and
 * limits live on GameManager, and every successful callback redraws the buttons from them through
 * Init_Status. normalPopupCase records which action the popup is asking about, so it is set right
 * after each OpenNormalPopup call and read by the confirm and OK handlers. Open must run before
 * any callback touches ResultCard, because LoadCardObjects creates it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LuckyBox : MonoBehaviour {

	public GameObject luckyBoxOpen_btnObj;
	public GameObject luckyBoxReset_btnObj;
	public GameObject luckyBoxUseMax_btnObj;
	public GameObject luckyBoxOpen_FreeObj;
	public GameObject luckyBoxClose_btnObj;

	/// <summary>
	/// Six cards showing the box contents, built once by LoadCardObjects in a grid of two rows and
	/// three columns.
	/// </summary>
	private ItemCardBase[]	luckyBoxItemCard;
	public NormalPopup normalPopup;

	public UILabel label_openCount;
	public UILabel label_resetCount;

	/// <summary>
	/// The roulette effect instance and its Animator are created lazily by LoadEffectPrefab and
	/// reused on every later open.
	/// </summary>
	private GameObject luckyBox_RoulettePanel_EF = null;
	private Animator luckyBox_RoulettePanel_EF_Anim = null;

	/// <summary>
	/// Animator state name for the reveal; when it is empty, WaitEffect0 plays the default
	/// "UI_LuckyBox_EF_Pick" state.
	/// </summary>
	private string last_PickEffect = string.Empty;

	/// <summary>
	/// Large card for the item just won; it stays hidden until WaitEffect0 reveals it.
	/// </summary>
	private ItemCardBase 	ResultCard = null;

	//is new day ?
	private bool bNewDay = false;

	//popup case
	private int normalPopupCase = 0;

	/// <summary>
	/// Found once in Awake and used only for the gold and cash deficit popups.
	/// </summary>
	private ShopScene shopScene = null;

	void Awake()
	{
		shopScene = FindObjectOfType(typeof(ShopScene)) as ShopScene;
	}

	/// <summary>
	/// Picks one of three button layouts from the counters. With OpenMax 5: openCount 3 shows Open;
	/// openCount 5 with resetCount below ResetMax shows Reset; both at their max shows a disabled
	/// Reset plus the UseMax button. The free badge appears only while both counters are zero.
	/// </summary>
	void Init_Status()
	{
		//show button
		if(GameManager.Instance.luckyBox_openCount < GameManager.Instance.luckyBox_OpenMax)
		{
			luckyBoxOpen_btnObj.SetActive(true);
			luckyBoxReset_btnObj.SetActive(false);
			luckyBoxUseMax_btnObj.SetActive(false);
		}
		else
		{
			if(GameManager.Instance.luckyBox_resetCount < GameManager.Instance.luckyBox_ResetMax)
			{
				luckyBoxOpen_btnObj.SetActive(false);
				luckyBoxReset_btnObj.SetActive(true);
				luckyBoxUseMax_btnObj.SetActive(false);
			}
			else
			{
				luckyBoxOpen_btnObj.SetActive(false);
				luckyBoxReset_btnObj.SetActive(true);
				luckyBoxReset_btnObj.GetComponent<UIButton>().isEnabled = false;
				luckyBoxUseMax_btnObj.SetActive(true);
			}
		}//end if(GameManager.Instance.luckyBox_openCount < GameManager.Instance.luckyBox_OpenMax)

		//show free
		if(GameManager.Instance.luckyBox_openCount == 0 
		&& GameManager.Instance.luckyBox_resetCount == 0)
		{
			luckyBoxOpen_FreeObj.SetActive(true);
		}
		else
		{
			luckyBoxOpen_FreeObj.SetActive(false);
		}

		luckyBoxClose_btnObj.SetActive(true);

		//set label
		set_Labels();
	}//end Init_Status()
	
	/// <summary>
	/// Cards are loaded before the status is drawn and the panel shown, so ResultCard exists before
	/// any network callback uses it.
	/// </summary>
	public void Open()
	{
		LoadCardObjects();

		//show button status
		Init_Status();

		gameObject.SetActive(true);
	}//end Open()

	/// <summary>
	/// Dispatches on the pending popup case: 1 opens a box, 2 resets, 3 fetches info.
	/// </summary>
	private void onClick_LuckyBoxConfirm(NormalPopup.Button clickButton)
	{
		if(normalPopup != null)
		{
			normalPopup.ClosePopup();
		}

		switch(normalPopupCase)
		{
		case 1 :
			LuckyBox_Open();
			break;
		case 2 :
			LuckyBox_Reset();
			break;
		case 3 :
			LuckyBox_Info();
			break;
		}//end switch(normalPopupCase)
	}//end onClick_LuckyBoxConfirm()

	private void onClick_LuckyBoxCancel(NormalPopup.Button clickButton)
	{
		if(normalPopup != null)
		{
			normalPopup.ClosePopup();
		}
	}//end onClick_LuckyBoxCancel()

	/// <summary>
	/// Only case 3, the midnight notice, does work here, by fetching fresh info. The case is
	/// cleared afterwards, so a later OK does nothing unless a new popup sets it again.
	/// </summary>
	private void onClick_LuckyBoxOK(NormalPopup.Button clickButton)
	{
		if(normalPopup != null)
		{
			normalPopup.ClosePopup();
		}

		switch(normalPopupCase)
		{
		case 0 :
			break;
		case 1 :
			break;
		case 2 :
			break;
		case 3 :
			NetManager.Instance.LuckyBoxInfo_Request(new NetManager.CallBackFunc(LuckyBoxInfo_Result_fromNet));
			break;
		}//end switch(normalPopupCase)

		normalPopupCase = 0;
	}//end onClick_LuckyBoxOK

	/// <summary>
	/// Hides the panel and lets the shop scene refresh its free-draw indicator, since the counters
	/// may have changed.
	/// </summary>
	void onClick_LuckyBoxExit()
	{
		gameObject.SetActive(false);

		if(GameManager.Instance.shopScene != null)
		{
			GameManager.Instance.shopScene.update_LuckyBoxFree();
		}
	}//end onClick_LuckyBoxExit()

	void onClick_LuckyBoxOpen()
	{
		// Both limits are used up, so only the limit message is shown.
		if(GameManager.Instance.luckyBox_openCount == GameManager.Instance.luckyBox_OpenMax
		&& GameManager.Instance.luckyBox_resetCount == GameManager.Instance.luckyBox_ResetMax)
		{
			OpenNormalPopup("1일 [ff0000]최대 이용 횟수[-]를 초과했습니다.  \n\n내일 다시 이용해 주시길 바랍니다.", NormalPopup.ButtonsStyle.Ok);
			normalPopupCase = 0;
		}
		else
		{
			if(GameManager.Instance.luckyBox_openCount == 0 
			&& GameManager.Instance.luckyBox_resetCount == 0)
			{
				//최초 1회 한정

				OpenNormalPopup("첫 뽑기는 무료입니다.\n\n진행 하시겠습니까?", NormalPopup.ButtonsStyle.ConfirmCancel);
				normalPopupCase = 1;
			}
			else
			{
				// useValue counts today's opens across all resets. Example: OpenMax 5, resetCount
				// 1, openCount 2 gives 7, and that row of the charge table sets the price of the
				// next open.
				int useValue = GameManager.Instance.luckyBox_openCount 
							+ (GameManager.Instance.luckyBox_resetCount * GameManager.Instance.luckyBox_OpenMax);

				GameManager.ChargeTable3 change = GameManager.Instance.GetLuckyBoxResetChargeTable(useValue);


				if(change.costType == (int)GameManager.SceneTypeToCostType.Gold)
				{
					// The deficit popup gets cost minus balance. Example: cost 300 and 120 gold
					// gives 180.
					if(GameManager.Instance.myGold.v <= 0 
					|| GameManager.Instance.myGold.v < change.cost)
					{
						shopScene.ShowGoldDeficitPopup(change.cost - (int)GameManager.Instance.myGold.v);
					}
					else
					{
						string desc = string.Format("뽑기 진행시 [4f732b]{0}골드[-]를 사용합니다.\n\n진행 하시겠습니까?", change.cost);
						OpenNormalPopup(desc, NormalPopup.ButtonsStyle.ConfirmCancel);
						normalPopupCase = 1;
					}
				}
				else if(change.costType == (int)GameManager.SceneTypeToCostType.Cash)
				{
					if(GameManager.Instance.myCash.v <= 0 
					|| GameManager.Instance.myCash.v < change.cost)
					{
						shopScene.ShowCashDeficitPopup(change.cost - GameManager.Instance.myCash.v);
					}
					else
					{
						string desc = string.Format("뽑기 진행시 [4f732b]{0}차구볼[-]을 사용합니다. \n\n진행 하시겠습니까?", change.cost);
						OpenNormalPopup(desc, NormalPopup.ButtonsStyle.ConfirmCancel);
						normalPopupCase = 1;
					}
				}
			}//end if(openCount == 0)
		}//end if(GameManager.Instance.luckyBox_openCount == GameManager.Instance.luckyBox_OpenMax)
	}//end onClick_LuckyBoxOpen

	/// <summary>
	/// Reads two rows of the charge table. The row at useValue - 1 gives the reset price, and the
	/// row at useValue gives the price of the first draw after the reset, which the popup quotes.
	/// Example: OpenMax 5, openCount 5, resetCount 0 reads rows 4 and 5.
	/// </summary>
	void onClick_LuckyBoxReset()
	{
		if(GameManager.Instance.luckyBox_openCount == GameManager.Instance.luckyBox_OpenMax
		&& GameManager.Instance.luckyBox_resetCount == GameManager.Instance.luckyBox_ResetMax)
		{
			SeeYouTomorrow();
		}
		else
		{
			int useValue = GameManager.Instance.luckyBox_openCount 
						+ (GameManager.Instance.luckyBox_resetCount * GameManager.Instance.luckyBox_OpenMax);

			GameManager.ChargeTable3 use = GameManager.Instance.GetLuckyBoxResetChargeTable(useValue - 1);
			
			GameManager.ChargeTable3 change = GameManager.Instance.GetLuckyBoxResetChargeTable(useValue);

			

			// Only a cash reset price leads to a confirmation popup; a gold price just writes a
			// log line.
			if(use.costType == (int)GameManager.SceneTypeToCostType.Cash)
			{
				if(GameManager.Instance.myCash.v <= 0 
				|| GameManager.Instance.myCash.v < use.cost)
				{
					shopScene.ShowCashDeficitPopup(use.cost - GameManager.Instance.myCash.v);
				}
				else
				{
					string nextDesc = "";

					if(change.costType == (int)GameManager.SceneTypeToCostType.Gold)
					{
						nextDesc = string.Format("[ff0000]뽑기 5회를 다시 진행할 수 있으며, 리셋후 첫 뽑기에는 {0}골드가 필요합니다.[-]", change.cost);
					}
					else if(change.costType == (int)GameManager.SceneTypeToCostType.Cash)
					{
						nextDesc = string.Format("[ff0000]뽑기 5회를 다시 진행할 수 있으며, 리셋후 첫 뽑기에는 차구볼{0}개가 필요합니다.[-]", change.cost);
					}

					string desc = string.Format("리셋 진행시 [4f732b]차구볼 {0}개[-]를 사용합니다.\n진행 하시겠습니까? \n\n{1}", use.cost, nextDesc);
					OpenNormalPopup(desc, NormalPopup.ButtonsStyle.ConfirmCancel);

					normalPopupCase = 2;
				}
			}
			else if(use.costType == (int)GameManager.SceneTypeToCostType.Gold)
			{
				Debug.Log(" == lucky box reset 은 골드로 안하는거 아니었나? == ");
			}
		}//end if(GameManager.Instance.luckyBox_openCount == GameManager.Instance.luckyBox_OpenMax)
	}//end onClick_LuckyBoxReset

	void onClick_LuckyBoxUseMax()
	{
		SeeYouTomorrow();
	}//end onClick_LuckyBoxUseMax

	/// <summary>
	/// Shows the limit popup only when both counters are at their max; otherwise it does nothing.
	/// </summary>
	void SeeYouTomorrow()
	{
		if(GameManager.Instance.luckyBox_openCount == GameManager.Instance.luckyBox_OpenMax
		&& GameManager.Instance.luckyBox_resetCount == GameManager.Instance.luckyBox_ResetMax)
		{
			OpenNormalPopup("1일 [ff0000]최대 이용 횟수[-]를 초과했습니다.  \n\n내일 다시 이용해 주시길 바랍니다.", NormalPopup.ButtonsStyle.Ok);
			normalPopupCase = 0;
		}
	}//end SeeYouTomorrow()

	/// <summary>
	/// The popup is created once as a child of this panel at z -80, and its OK, confirm and cancel
	/// buttons are wired to this class. Later calls reuse it and change only the button style and
	/// text.
	/// </summary>
	public void OpenNormalPopup(string text, NormalPopup.ButtonsStyle buttonStyle = NormalPopup.ButtonsStyle.Ok)
	{
		if(normalPopup == null)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup");
			GameObject obj = Instantiate(prefab) as GameObject; 
			
			Transform mTransform = obj.transform;
			mTransform.parent = this.gameObject.transform;
			mTransform.localScale = Vector3.one;
			mTransform.localRotation = Quaternion.identity;
			mTransform.localPosition = Vector3.zero + new Vector3(0, 0, -80);
			
			normalPopup =  obj.GetComponent<NormalPopup>();
			normalPopup.onClickOkButton = onClick_LuckyBoxOK;
			normalPopup.onClickConfirmButton = onClick_LuckyBoxConfirm;
			normalPopup.onClickCancelButton = onClick_LuckyBoxCancel;
		}
		
		normalPopup.buttonsStyle = buttonStyle;
		normalPopup.OpenPopup(text, string.Empty);
	}//end OpenNormalPopup()

	/// <summary>
	/// These handlers send their requests directly, skipping the confirmation popup and the cost
	/// checks.
	/// </summary>
	private void onClick_Test1()
	{
		NetManager.Instance.LuckyBoxInfo_Request(new NetManager.CallBackFunc(LuckyBoxInfo_Result_fromNet));
	}

	private void onClick_Test2()
	{
		NetManager.Instance.LuckyBoxOpen_Request(new NetManager.CallBackFunc(LuckyBoxOpen_Result_fromNet));
	}

	private void onClick_Test3()
	{
		NetManager.Instance.LuckyBoxReset_Request(new NetManager.CallBackFunc(LuckyBoxReset_Result_fromNet));
	}
	
	/// <summary>
	/// On success the buttons and labels are redrawn from the updated counters; a failure is only
	/// logged.
	/// </summary>
	public void LuckyBoxInfo_Result_fromNet(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			Init_Status();

			Debug.Log("LuckyBoxInfo_Result_fromNet - 수신 성공");
		}
		else
		{
			Debug.Log("LuckyBoxInfo_Result_fromNet - 수신 실패");
		}
	}//end LuckyBoxInfo_Result_fromNet()

	/// <summary>
	/// Looks for the box slot whose item code and count both match the item just won, among the
	/// first ten slots. It then reads the effect for that 1-based slot: a match at i = 2 reads
	/// GetLuckyBoxEffect(3). With no match or no effect row, last_PickEffect stays empty.
	/// </summary>
	void SetLuckyBoxItemPickEffect()
	{
		last_PickEffect = string.Empty;

		GameManager.MagicBoxCardPack boxItems = 
		GameManager.Instance.GetMagicBoxCardPack(30025);

		for(int i = 0; i < 10; i++)
		{
			if(boxItems.item_code[i] == GameManager.Instance.luckyBox_ItemIndex
			&& boxItems.item_count[i] == GameManager.Instance.luckyBox_ItemCount)
			{
				GameManager.LuckyBoxEffect data = GameManager.Instance.GetLuckyBoxEffect(i + 1);
				if(data != null)
				{
					last_PickEffect = data.effect; 
				}

				break;
			}//end if(boxItems.item_code[i] == GameManager.Instance.luckyBox_ItemIndex)
		}//end for(int i = 0; i < 10; i++)

	}//end void SetLuckyBoxItemPickEffect()

	/// <summary>
	/// On success the result card is filled but kept hidden, and the open, reset and close buttons
	/// are hidden so nothing else can be sent while the animation runs. WaitEffect1 brings the
	/// buttons back through Init_Status.
	/// </summary>
	public void LuckyBoxOpen_Result_fromNet(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			GameManager.Instance.UpdateTopBar ();

			if(ResultCard != null)
			{
				ResultCard.MakeCard(GameManager.Instance.luckyBox_ItemIndex, GameManager.Instance.luckyBox_ItemCount);
				ResultCard.gameObject.SetActive(false);
			}

			//박스 효과 보여주기
			SetLuckyBoxItemPickEffect();
			StartLuckyBoxEffect();

			//팝업의 버튼 숨김
			luckyBoxOpen_btnObj.SetActive(false);
			luckyBoxReset_btnObj.SetActive(false);
			luckyBoxClose_btnObj.SetActive(false);

			Debug.Log("LuckyBoxOpen_Result_fromNet - 수신 성공");
		}
		else
		{
			Debug.Log("LuckyBoxOpen_Result_fromNet - 수신 실패");
		}
	}//end LuckyBoxOpen_Result_fromNet()

	/// <summary>
	/// Redraws the buttons for the new counters, refreshes the top bar and hides the previous
	/// result card.
	/// </summary>
	public void LuckyBoxReset_Result_fromNet(bool bSuccess, int resultValue)
	{
		if(bSuccess)
		{
			Init_Status();

			GameManager.Instance.UpdateTopBar ();

			ResultCard.gameObject.SetActive(false);

			Debug.Log("LuckyBoxReset_Result_fromNet - 수신 성공");
		}
		else
		{
			Debug.Log("LuckyBoxReset_Result_fromNet - 수신 실패");
		}
	}//end LuckyBoxReset_Result_fromNet()

	void set_Labels()
	{
		label_openCount.text = GameManager.Instance.luckyBox_openCount.ToString();
		label_resetCount.text = GameManager.Instance.luckyBox_resetCount.ToString();
	}//end set_Labels()

	/// <summary>
	/// The grid is built only on the first call. Card i*3+j sits at (92 + 162j, 118 - 182i): index
	/// 4 (i = 1, j = 1) lands at (254, -64, -30).
	/// </summary>
	void LoadCardObjects()
	{
		if(luckyBoxItemCard == null)
		{
			//set card objects
			luckyBoxItemCard = new ItemCardBase[6];

			GameObject prefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			GameObject obj;

			int index = 0;
			for(int i = 0; i < 2; i++)
			{
				for(int j = 0; j < 3; j++)
				{
					obj = Instantiate(prefab) as GameObject;
					obj.transform.parent = this.gameObject.transform;
					obj.transform.localPosition = new Vector3(92.0f + (j*162), 118.0f + (i*-182), -30);
					obj.transform.localScale = new Vector3(0.5f,0.5f,1);
					obj.transform.localRotation = Quaternion.identity;
					obj.SetActive(true);

					luckyBoxItemCard[index] = obj.GetComponent<ItemCardBase>();
					index++;
				}//end for(int j = 0; j < 3; j++)
			}//end for(int i = 0; i < 2; i++)

			//set item values
			//(Tables : MagicBox)
			GameManager.MagicBoxCardPack boxItems = 
			GameManager.Instance.GetMagicBoxCardPack(30025);
			
			for(index = 0; index < 6; index++)
			{
				// The cards take the first six slots of the same pack that
				// SetLuckyBoxItemPickEffect scans.
				luckyBoxItemCard[index].MakeCard(boxItems.item_code[index], boxItems.item_count[index]);
			}//end for(index = 0; index < 6; index++)
		}//end if(luckyBoxItemCard == null)

		if(ResultCard == null)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
			GameObject obj = Instantiate(prefab) as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(-281, 37, -30);
			obj.transform.localScale = new Vector3(0.75f,0.75f,1);
			obj.transform.localRotation = Quaternion.identity;
			obj.SetActive(true);
			
			ResultCard = obj.GetComponent<ItemCardBase>();
		}

		// Every open starts with the result card hidden.
		ResultCard.gameObject.SetActive(false);
	}//end LoadCardObjects()

	/// <summary>
	/// Instantiates the effect once at z -50. Each call then deactivates it and stops playback, so
	/// every roulette starts from the same state.
	/// </summary>
	void LoadEffectPrefab()
	{
		if(luckyBox_RoulettePanel_EF == null)
		{
			GameObject prefab = 
			Resource.Load<GameObject>("Graphic/Effect/Prefab/" + "UI_LuckyBox_EF");
			
			if(prefab != null)
			{
				luckyBox_RoulettePanel_EF = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				luckyBox_RoulettePanel_EF.name = prefab.name;
				
				luckyBox_RoulettePanel_EF.transform.parent = this.gameObject.transform;
				luckyBox_RoulettePanel_EF.transform.localPosition = new Vector3(0, 0, -50);
				luckyBox_RoulettePanel_EF.transform.localScale = Vector3.one;
				luckyBox_RoulettePanel_EF.transform.localRotation = Quaternion.identity;
			}
		}
		
		if(luckyBox_RoulettePanel_EF != null)
		{
			luckyBox_RoulettePanel_EF.SetActive(false);
		}
		
		if(luckyBox_RoulettePanel_EF_Anim == null)
		{
			luckyBox_RoulettePanel_EF_Anim = luckyBox_RoulettePanel_EF.GetComponent<Animator>();
		}
		
		if(luckyBox_RoulettePanel_EF_Anim != null)
		{
			luckyBox_RoulettePanel_EF_Anim.StopPlayback();
		}
	}//end LoadEffectPrefab()

	/// <summary>
	/// Plays the looping roulette, and WaitEffect0 switches it to the pick animation.
	/// </summary>
	void StartLuckyBoxEffect()
	{
		LoadEffectPrefab();
		
		//just set
		luckyBox_RoulettePanel_EF.gameObject.SetActive(true);

		//룰렛 roll
		luckyBox_RoulettePanel_EF_Anim.Play("UI_LuckyBox_EF_Looping");

		StartCoroutine(WaitEffect0());
	}//end StartLuckyBoxEffect

	/// <summary>
	/// After 1.5 seconds the loop is replaced by the pick animation and the won card is shown, then
	/// WaitEffect1 is chained.
	/// </summary>
	IEnumerator WaitEffect0()
	{
		yield return new WaitForSeconds(1.5f);

		luckyBox_RoulettePanel_EF_Anim.StopPlayback();
		
		if(last_PickEffect.Length == 0)
		{
			luckyBox_RoulettePanel_EF_Anim.Play("UI_LuckyBox_EF_Pick");
		}
		else
		{
			luckyBox_RoulettePanel_EF_Anim.Play(last_PickEffect);
		}
		
		ResultCard.gameObject.SetActive(true);
		
		StartCoroutine(WaitEffect1());
	}//end Eroutine WaitEffect0()

	/// <summary>
	/// At about 3 seconds after the start, the effect is hidden and Init_Status restores the
	/// buttons hidden by LuckyBoxOpen_Result_fromNet.
	/// </summary>
	IEnumerator WaitEffect1()
	{
		yield return new WaitForSeconds(1.5f);
		
		//turn off
		luckyBox_RoulettePanel_EF.gameObject.SetActive(false);
		ResultCard.gameObject.SetActive(true);

		Init_Status();
	}//end Eroutine WaitEffect1()


	/// <summary>
	/// The free first draw is sent without the date check. Any other open first compares the last
	/// box time with now. If the date looks newer, the midnight notice is shown with case 3, so OK
	/// fetches fresh info instead of opening.
	/// </summary>
	private void LuckyBox_Open()
	{
		DateTime now = GameManager.Instance.GetDateTimeNow();
		
		//take first free chance
		if(GameManager.Instance.luckyBox_openCount == 0 
		&& GameManager.Instance.luckyBox_resetCount == 0)
		{
			NetManager.Instance.LuckyBoxOpen_Request(new NetManager.CallBackFunc(LuckyBoxOpen_Result_fromNet));
		}
		else
		{
			//1 compare date
			if(GameManager.Instance.luckyBox_lastTime.Year < now.Year
			|| GameManager.Instance.luckyBox_lastTime.Month < now.Month
			|| GameManager.Instance.luckyBox_lastTime.Day < now.Day)
			{
				//popup
				OpenNormalPopup("자정이 지나 럭키 박스가 초기화 되었습니다. \n\n[0000f0][확인]을 누르면 상점으로 이동합니다.[-] ", NormalPopup.ButtonsStyle.Ok);
				normalPopupCase = 3;
			}
			else
			{
				NetManager.Instance.LuckyBoxOpen_Request(new NetManager.CallBackFunc(LuckyBoxOpen_Result_fromNet));
			}
		}
	}//end LuckyBox_Open()

	/// <summary>
	/// When the date looks newer, fresh info is fetched in place of sending the reset request.
	/// </summary>
	private void LuckyBox_Reset()
	{
		DateTime now = GameManager.Instance.GetDateTimeNow();

		//1 compare date
		if(GameManager.Instance.luckyBox_lastTime.Year < now.Year
		|| GameManager.Instance.luckyBox_lastTime.Month < now.Month
		|| GameManager.Instance.luckyBox_lastTime.Day < now.Day)
		{
			NetManager.Instance.LuckyBoxInfo_Request(new NetManager.CallBackFunc(LuckyBoxInfo_Result_fromNet));
		}
		else
		{
			NetManager.Instance.LuckyBoxReset_Request(new NetManager.CallBackFunc(LuckyBoxReset_Result_fromNet));
		}
	}//end LuckyBox_Reset()

	private void LuckyBox_Info()
	{
		NetManager.Instance.LuckyBoxInfo_Request(new NetManager.CallBackFunc(LuckyBoxInfo_Result_fromNet));
	}//end LuckyBox_Info()
}//end class LuckyBox
