/*
 * Coordinates the transfer market's popups under one parent object. Most openers reset every child
 * popup, activate this object and then show a single child. Cost and confirmation prompts go to
 * TransferMarketPopupBasic through OpenBasicPopup, which skips the reset for the two scout-end
 * prompts. The success popup also decides whether to offer a Facebook feed post for
 * grade-5-or-higher cards, and when it closes it sends reqScoutEnd(1) unless it was opened for an
 * immediate end. Most flows read TransferMarketMain.Instance.SelectedPlayerItem and do nothing
 * when it is null.
 */
using UnityEngine;

public class TransferMarketPopupMgr : MonoBehaviour {
    public TransferMarketPopupBasic basicPopup;

    //▶ 스카우트 팝업
    public GameObject objReansferSuccess_Popup;// ● 성공 팝업
    public GameObject objPlayerInformation_Popup;// ● 상세정보 팝업    
    public GameObject objETC;
    //☆ 스카우트 팝업

    //▶ 스카우터 새로고침,인적사항 , 성공 New
    public GameObject objScoutInfo_Popup;
    public GameObject obj_ScoutAdd_Popup;
    public GameObject obj_ScoutLock_Popup;
	public UISprite imageScout;
	public UILabel labelScoutMessage;
	public CardBaseGlobal ReansferSuccessCardBase;
    public Animator ani_FinalResultPanel_Nodelay_EF;
    
    //▶ 스카우트로 높은 등급 카드 획득 시 추천하는 페이스북 피드 체크 팝업
    public GameObject facebookFeedbackUI;                           //유니티 움직이는 팝업이라 이벤트시에는 오브젝트 에니메이터 off
    public UICheckbox facebookFeedCheck;
    /// <summary>
    /// Filled by OpenPopup_Ransfersuccess from the player-card table. Click_RansfersuccessOK uses
    /// whether it is null to choose between the player-card and manager-card paths.
    /// </summary>
    public GameManager.PlayerCard facebookFeedPlayerCardinfo;       //선수카드 피드백
    /// <summary>
    /// Looked up only when the player-card record is null or below grade 5.
    /// </summary>
    public GameManager.ManagerCardTable facebookFeedManagerCardinfo;//감독카드 피드백

    //▶ 상세정보 팝업
    public GameObject objButton;
    public GameObject objScoutButton;
    public WideUseCardDetailPopup WideUseCardDetail;

    //▶ 스카우팅 관련
    public SelectScouterPopup selectScouterPopup;
    public SelectRefresherPopup selectRefresherPopup;
    /// <summary>
    /// Set by OpenPopup_Ransfersuccess. When true, closing the success popup skips reqScoutEnd(1).
    /// </summary>
    private bool IsImmediatelyEnd;    
    public ScoutInfoPopup scoutInfoPopup;
    public ScoutAddPopup scoutAddPopup;
    public ScoutLockPopup scoutLockPopup;
    /// <summary>
    /// Created on the first call to PlayerCardSlotChargePopup and reused afterwards.
    /// </summary>
    private ChargeSlot BuyShopItemPopup; // + 버튼을 눌렀을 때 상점으로 이동하는 팝업

    //▶ 팝업 컬러
    private Color colorButtonClick = new Color (0.44f, 0.44f, 0.44f);
    private Color colorLabelDefault = new Color (0.65f, 0.98f, 0.2f);

    /// <summary>
    /// Hides every child popup and resets the basic popup, but leaves this object's own active
    /// state alone. Callers activate it afterwards when needed.
    /// </summary>
    public void Reset()
    {
        objReansferSuccess_Popup.SetActive (false);
        objPlayerInformation_Popup.SetActive (false);
        selectScouterPopup.gameObject.SetActive (false);
        selectRefresherPopup.gameObject.SetActive (false);
        
        objScoutInfo_Popup.gameObject.SetActive (false);
        obj_ScoutAdd_Popup.gameObject.SetActive (false);
        obj_ScoutLock_Popup.gameObject.SetActive (false);

        basicPopup.Reset();
    }

    /// <summary>
    /// Hides the whole manager and, with it, whichever child is showing. Child active states are
    /// left as they are until the next Reset.
    /// </summary>
    public void ClosePopup()
    {
        gameObject.SetActive (false);
    }

    public void OpenBasicPopup(TransferMarketPopupBasic.BasicPopup _mode, string playerName = "", int gold = 0)
    {
        // Skipping Reset for these two modes keeps the player-information popup on screen, since
        // Click_ScoutOK and Click_ScoutCancel open them from there.
        if (_mode != TransferMarketPopupBasic.BasicPopup.TMBASIC_POPOP_2 && _mode != TransferMarketPopupBasic.BasicPopup.TMBASIC_POPOP_3) 
        {
            Reset();
        }
        gameObject.SetActive (true);

        basicPopup.Open(_mode,playerName,gold);
    }
    //▶ 스카우트 팝업
    //● 성공 팝업
    public void OpenPopup_Ransfersuccess(bool immediatelyEnd = false)
    {
        // Nothing is shown without a selected item, so IsImmediatelyEnd keeps its previous value
        // in that case.
        if(TransferMarketMain.Instance.SelectedPlayerItem == null)
        {
            return;
        }
        SoundManager.Instance.PlaySound (1385, 0, 1);
		IsImmediatelyEnd = immediatelyEnd;
        Reset();
        gameObject.SetActive (true);
        objReansferSuccess_Popup.SetActive (true);

		// Restarts the effect animation on layer 0 from normalized time 0 each time the popup
		// opens.
		ani_FinalResultPanel_Nodelay_EF.Play("UI_30_FinalResultPanel_Nodelay_EF", 0, 0f);

		// Manager items build a manager card. All other items build a player card wearing the
		// currently equipped uniform.
		if (TransferMarketMain.Instance.SelectedPlayerItem.IsManager) {
			ReansferSuccessCardBase.MakeManagerCard(TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex);
		} else {
			ReansferSuccessCardBase.MakePlayerCard(
                TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex, 
                1, 
                0,
                GameManager.Instance.GetMyCurrentEquipUniformCode()
                );
		}

        // 스카우터 설정
		imageScout.spriteName = TransferMarketMain.Instance.SelectedPlayerItem.Scouter.tableData.spriteName;
		// Fills the {0} slot of localized text 401 with the selected player's name.
		labelScoutMessage.text = string.Format (GameManager.Instance.GetLocalizationSystemTxt(401), TransferMarketMain.Instance.SelectedPlayerItem.PlayerName);

        bool PlayerCheck = false;

        //선수카드 먼저 체크
        facebookFeedPlayerCardinfo = GameManager.Instance.GetPlayerCardTable(TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex);
        //선수카드의 등급이 5 이상인지 체크
        if (facebookFeedPlayerCardinfo !=null && facebookFeedPlayerCardinfo.grade >= 5)
        {
            PlayerCheck = true;
        }
        else //감독카드체크
        {
            //감독카드 테이블
            facebookFeedManagerCardinfo = GameManager.Instance.GetManagerTableData(TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex);
            if (facebookFeedManagerCardinfo !=null)
            {
                if(facebookFeedManagerCardinfo.grade >= 5)
                {
                    PlayerCheck = true;
                }
            }
        }

        //페이스북 체크팝업 오픈 및 오픈 전 데이터를 읽어와서 체크 될 리스트를 체크박스 OFF
        if (PlayerCheck)
        {
            facebookFeedbackUI.gameObject.SetActive(true);
            facebookFeedCheck.gameObject.SetActive(true);
            // The checkbox starts from the saved game option rather than from the last choice on
            // this popup.
            facebookFeedCheck.isChecked = GameManager.Instance.gameOption.facebookUpdate_GoodCard;
        }

        else //등급 5 이상의 카드가 아닐경우 데이터 체크를 초기화, 피드백 PopUp 보류
        {
            // Unchecked and hidden so that Click_RansfersuccessOK, which needs the box both active
            // and checked, will not post.
            facebookFeedCheck.isChecked = false;
            facebookFeedCheck.gameObject.SetActive(false);
            facebookFeedbackUI.SetActive(false);

        }
    }

    /// <summary>
    /// Posts a feed and leaves closing to the dialog callback when the card is grade 5 or above and
    /// the checkbox is visible and ticked; otherwise it closes at once. A non-null player record
    /// below grade 5 closes directly without trying the manager branch.
    /// </summary>
    public void Click_RansfersuccessOK()
    {
        //선수카드일경우!
        if(facebookFeedPlayerCardinfo !=null)
        {
            //> 등급 5 이상인지 확인 체크
            if(facebookFeedPlayerCardinfo.grade >= 5)
            {
                if (facebookFeedCheck.gameObject.activeSelf && facebookFeedCheck.isChecked)
                {
                    SendFacebookSocialFeedback(facebookFeedPlayerCardinfo);
                    return;
                }
            }
        }
        //감독카드일경우!
        else //감독카드
        {
            if(facebookFeedManagerCardinfo != null)
            {
                if(facebookFeedManagerCardinfo.grade >= 5)
                {
                    if(facebookFeedCheck.gameObject.activeSelf && facebookFeedCheck.isChecked)
                    {
                        SendFacebookSocialFeedback(facebookFeedManagerCardinfo);
                        return;
                    }
                }
            }
        }
        CloseTransferSuccessPopup();
    }

    private void SendFacebookSocialFeedback(GameManager.PlayerCard info)
    {
        // The grade is shown plus one; for example, stored grade 5 is formatted as 6. The card
        // index fills the format string used for the media link.
        string message = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3095),info.grade+1,info.targetName);
        string mediaContent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3032));
        string mediaUrl = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3110),info.index);

        // CloseTransferSuccessPopup runs from the dialog callback whatever arguments it receives,
        // so the scout-end request waits until the dialog finishes.
        KakaoManager.Instance.FacebookFeedDialog(message, mediaContent, mediaUrl, (p,s) => CloseTransferSuccessPopup());
    }
    /// <summary>
    /// Same as the player-card version, but it takes the displayed name from the manager table.
    /// </summary>
    private void SendFacebookSocialFeedback(GameManager.ManagerCardTable minfo)
    {
        string message = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3095), minfo.grade+1, minfo.name);
        string mediaContent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3032));
        string mediaUrl = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3110),minfo.index);

        KakaoManager.Instance.FacebookFeedDialog(message, mediaContent, mediaUrl, (p,s) => CloseTransferSuccessPopup());
    }

    private void CloseTransferSuccessPopup()
    {
        ClosePopup();

        // Only the success popup sends 1. The other reqScoutEnd values are sent from
        // TransferMarketPopupBasic.
        if (IsImmediatelyEnd == false)
        	TransferMarketMain.Instance.reqScoutEnd (1);
    }

    //● 상세정보 팝업
    public void OpenPopup_PlayerInfomation(bool bScout = false)
    {
        if(TransferMarketMain.Instance.SelectedPlayerItem == null)
        {
            return;
        }
        Reset();
        gameObject.SetActive(true);
        objPlayerInformation_Popup.SetActive (true);

        if (TransferMarketMain.Instance.SelectedPlayerItem.IsManager) 
        {
            WideUseCardDetail.OpenManagerCardDetail(TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex, false);
        }
        else 
        {
            WideUseCardDetail.OpenPlayerCardDetail(TransferMarketMain.Instance.SelectedPlayerItem.PlayerCardIndex,
                                               0,
                                               GameManager.Instance.GetMyCurrentEquipUniformCode(),
                                               2); //Via Scouter
        }

        // 레이어를 맞춰 스카우터가 정상 출력되도록 함.
        NGUITools.SetLayer(WideUseCardDetail.playerCardDetail.gameObject, gameObject.layer);

        // Exactly one button set is visible: the scout buttons when bScout is true, the plain
        // button otherwise.
        objButton.SetActive (!bScout);
        objScoutButton.SetActive (bScout);
    }

    // * 확인(카드 상세정보)
    public void Click_PlayerInfomationOK()        
    {
        if(TransferMarketMain.Instance.SelectedPlayerItem == null)
        {
            return;
        }

        // Two results are special: -2 opens the all-busy notice, and -1 finds the first non-hired
        // slot and opens the add popup. Any other value goes to scouter selection.
        int slotIndex = TransferMarketMain.Instance.FindFirstIdleScouterSlot();
        if(slotIndex == -2)
        {
            OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.ALL_SCOUTER_IS_WORKING);    
        }
        else if(slotIndex == -1)
        {
            slotIndex = TransferMarketMain.Instance.FindFirstNonHiredScouterSlot();
            // The add popup receives a one-based slot with popup type 1; for example, found slot 0
            // opens slot 1.
            OpenPopup_AddPopup (slotIndex + 1, 1);
        }
        else
        {
            OpenPopup_SelectScouter();
        }
    }

    // * 확인(선수 상세 팝업) -  스카우트시도 클릭하면 [403]텍스트가 나오는 팝업
    public void Click_ScoutOK()
    {
        if(TransferMarketMain.Instance.SelectedPlayerItem == null)
        {
            return;
        }
		// Opens the confirmation with the item's scouting cost, and OpenBasicPopup leaves the
		// information popup visible for this mode.
		OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.TMBASIC_POPOP_2, TransferMarketMain.Instance.SelectedPlayerItem.PlayerName,
			               TransferMarketMain.Instance.SelectedPlayerItem.ScoutingCost);
    }
    // * 취소(선수 상세 팝업) - 스카우트 취소 클릭하면 [404]텍스트가 나오는 팝업
    public void Click_ScoutCancel()
    {
        if(TransferMarketMain.Instance.SelectedPlayerItem == null)
        {
            return;
        }

		// Passes ScoutingCancelCost, which TransferMarketPopupBasic only writes to the log for
		// this mode.
		OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.TMBASIC_POPOP_3, TransferMarketMain.Instance.SelectedPlayerItem.PlayerName,
			               TransferMarketMain.Instance.SelectedPlayerItem.ScoutingCancelCost);
    }
    public void Click_Cancel()
    {
        ClosePopup();
    }

    //▶ 선수팝업에서 비어있는 슬롯의 +버튼을 눌렀을때, 선수 카드가 가득찼습니다.상점으로 이동하시겠습니까? 챠구볼 or 다이아몬드사용해서 선수 카드 추가함
    public void OpenPopup_EnoughPlayerCardSlot()
    {
        // The right button of this prompt leads back here to PlayerCardSlotChargePopup, and the
        // left button enters the team-managing scene.
        OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.ENOUGH_PLAYERCARDSLOT);
    }

    //▶ 스카우터 선텍 팝업		/ScouterDetailPopup/ScoutBase/Grid/LockSlot_4/
    public void OpenPopup_SelectScouter()
    {
        // Unlike the other openers, this does not activate the manager object, so the selection
        // only shows if the manager is already active.
        Reset();
        selectScouterPopup.gameObject.SetActive(true);
        selectScouterPopup.Initialize();
    }

    /// <summary>
    /// The cost comes from the scouter selection and is shown as a GOLD charge. Confirming it in
    /// TransferMarketPopupBasic calls reqScout.
    /// </summary>
    public void Click_SelectScouterOK(int scotingCost)
    {
        // 스카우트시도 클릭하면 [402]텍스트가 나오는 골드사용 팝업
        OpenBasicPopup(TransferMarketPopupBasic.BasicPopup.TMBASIC_POPOP_4,
                       TransferMarketMain.Instance.SelectedPlayerItem.PlayerName,
                       scotingCost);
    }

    //▶ 스카우터 새로고침 팝업		/ScouterDetailPopup/ScoutBase/Grid/LockSlot_4/
    public void OpenPopup_SelectRefresher()
    {
        Reset();
        gameObject.SetActive(true);
        selectRefresherPopup.gameObject.SetActive (true);
        selectRefresherPopup.Initialize();
    }

    public void Click_SelectRefresherOK()
    {
        // Uses dispatch type 2 and converts the chosen scouter number to a zero-based slot; for
        // example, number 3 becomes slot 2. Both fields must be set before reqDispatch reads them.
        TransferMarketMain.Instance.DispatchType = 2;
        TransferMarketMain.Instance.DispatchScouterSlotIndex = selectRefresherPopup.SelectedScouterNumber - 1;
        TransferMarketMain.Instance.reqDispatch();
        // The manager is hidden only after the request has been sent.
        ClosePopup();
    }
    
    //▶ 스카우터 인적사항 팝업
    public void OpenPopup_ScouterInfo(ScouterInfo scoutInfo)
    {
        Reset();
        gameObject.SetActive(true);
        scoutInfoPopup.Open(scoutInfo);
    }

    /// <summary>
    /// slotIndex is passed through unchanged. Click_PlayerInfomationOK hands it a one-based slot
    /// with popupType 1.
    /// </summary>
    public void OpenPopup_AddPopup(int slotIndex,int popupType = 0)
    {
        Reset();
        gameObject.SetActive(true);
        scoutAddPopup.Open(slotIndex,popupType);
    }

    public void OpenPopup_LockPopup(int slotIndex)
    {
        Reset();
        gameObject.SetActive(true);
        scoutLockPopup.Open(slotIndex);
    }

    ////▶ 선수팝업에서 비어있는 슬롯의 +버튼을 눌렀을때 PlayerDetailPopup.cs에서 이미지 관련만 빼서 만들어 놓은 팝업
    public void PlayerCardSlotChargePopup()
    {		
        // On the first call, the prefab is instantiated under objETC at local z -100, opened, and
        // the method returns. Later calls reactivate and reopen the cached popup with the same
        // item id and slot type.
        if(BuyShopItemPopup == null)
        {
            GameObject obj = Resource.Load<GameObject>("Prefabs/CommonPopup/BuyShopItem_Panel");
            GameObject temp = (GameObject)Object.Instantiate(obj);

            if (temp != null)
            {
                temp.gameObject.transform.parent = objETC.transform;
                temp.gameObject.transform.localPosition = new Vector3(0f, 0f, -100f);
                temp.transform.localScale = Vector3.one;
                temp.transform.localRotation = Quaternion.identity;

                BuyShopItemPopup = temp.GetComponent<ChargeSlot>();
                BuyShopItemPopup.gameObject.SetActive(true);
                BuyShopItemPopup.Open(700001, GameManager.SlotType.PLYAER_SLOT_EXTEND);

                // The layer comes from objETC, the new parent, not from this manager object.
                NGUITools.SetLayer(temp, objETC.layer);

                return;
            }
        }

        // Reached on every call after the first, reopening the same item id and slot type.
        BuyShopItemPopup.gameObject.SetActive(true);
        BuyShopItemPopup.Open(700001, GameManager.SlotType.PLYAER_SLOT_EXTEND);


    }


}
