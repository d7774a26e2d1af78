/*
 * Shows one scouting confirmation dialog at a time and routes the chosen button back into the
 * transfer market. Open records the requested mode and creates two child popups under this object
 * the first time they are needed: a generic dialog with one or two buttons and a cost-confirmation
 * dialog. It then fills one of them with localized text, a player name and an amount, or for one
 * mode hands off to a GameManager warning. The generic dialog receives ClickRight and ClickLeft as
 * delegates, while the cost dialog receives this object and the method name ClickRight. Those
 * handlers switch on the stored mode to close the owning manager and send the matching
 * TransferMarketMain request.
 */
using UnityEngine;

public class TransferMarketPopupBasic : MonoBehaviour {
    /// <summary>
    /// Dialog kinds. Each bracketed number in the trailing comments appears as a localization id in
    /// Open's case for that entry. NONE is the idle value held between dialogs.
    /// </summary>
    public enum BasicPopup
    {
        NEED_TO_HIRE_MORE_SCOUTER,  //[406]
        TMBASIC_POPOP_1,            //[407]
        TMBASIC_POPOP_2,            //[403]  {0}님을 스카우트 하시겠습니까?
        TMBASIC_POPOP_3,            //[404]  {0}님을 스카우트 하지 않겠습니까? 지불했던 비용을 돌려받으실 수 있습니다. (임시 팝업)
        TMBASIC_POPOP_4,            //[402]  {0}님을 스카우트하시겠습니까? 스카우터는 {0}님이 스카우트 되기 전까지 \n다시 스카우트 할 수 없습니다.
        TMBASIC_POPOP_5,            //[414]  이미 새로고침 시간이 지났습니다. 새로고침을 하시겠습니까?
        ALL_SCOUTER_IS_WORKING,     //[410]  모든 스카우터가 업무 중입니다. 스카우터 이용권을 구매하여 계속해서 스카우터를 이용하세요!
        DISPATCH_CASH_NOT_ENOUGH,   //             보유한 창구볼이 부족할경우 -> 재화 부족 인적 사항의 팝업 사용.(텍스트로 호출) 
        SCOUT_LEVELUP,              //[418]           {0} 스카우트를 등급업 하시겠습니까?
        SCOUT_LEVELUPCOMPLETION,    //[419]           등급업을 완료하시겠습니까?
        TIMEWARNING,

        ENOUGH_PLAYERCARDSLOT,      //[830]  활동카드 슬롯을 추가하시겠습니까?
        NONE,
    }

    /// <summary>
    /// Owning manager. Both click handlers call its ClosePopup, and ClickRight reads the selected
    /// scouter from its scoutInfoPopup.
    /// </summary>
    public TransferMarketPopupMgr popupMgr;

    /// <summary>
    /// Created on the first Open by LoadPopupPrefabs and reused for the one- and two-button dialogs
    /// and the warning dialog.
    /// </summary>
    private DebugCommonPopup CommonPopupScript;
    /// <summary>
    /// Created lazily like the common dialog. It is given a target object and a method name to call
    /// back, not a delegate.
    /// </summary>
    private CostCheckPopup costCheckPopup;

    /// <summary>
    /// Tells ClickLeft and ClickRight which dialog is answering. Only Open sets a value other than
    /// NONE.
    /// </summary>
    private BasicPopup popupMode = BasicPopup.NONE;

    /// <summary>
    /// Hides this object and any cost popup and returns the mode to NONE. The common dialog's own
    /// active state is not changed here.
    /// </summary>
    public void Reset()
    {
        popupMode = BasicPopup.NONE;

        gameObject.SetActive(false);

        // The helper checks for the popup itself, so calling Reset before any prefab has been
        // loaded is harmless.
        CloseCostBasePopup();
    }

    public void Open(BasicPopup mode, string playerName = "", int gold = 0)
    {
        gameObject.SetActive(true);

        // Only CommonPopupScript is tested here. LoadPopupPrefabs then creates whichever of the
        // two popups is still missing, and OpenCostBasePopup repeats the check for its own popup.
        if (CommonPopupScript == null)
        {
            LoadPopupPrefabs();
        }

        switch(mode)
        {
            case BasicPopup.NEED_TO_HIRE_MORE_SCOUTER:
                // Cost-dialog cases pass a ChargeState, the localized text and the amount, and
                // name ClickRight on this object as the confirm callback.
                OpenCostBasePopup(CostCheckPopup.ChargeState.CHAGUBALL, this.gameObject, GameManager.Instance.GetLocalizationSystemTxt(406), gold, "ClickRight");
                break;

            case BasicPopup.TMBASIC_POPOP_1:
                OpenCostBasePopup(CostCheckPopup.ChargeState.CHAGUBALL, this.gameObject, GameManager.Instance.GetLocalizationSystemTxt(407), gold, "ClickRight");
                break;

            case BasicPopup.TMBASIC_POPOP_2:                    
                // playerName fills the {0} slot of the localized format string. With the default
                // empty name, that slot is left blank.
                OpenCostBasePopup(CostCheckPopup.ChargeState.CHAGUBALL, this.gameObject, string.Format(GameManager.Instance.GetLocalizationSystemTxt(403), playerName), gold, "ClickRight");
                break;

            case BasicPopup.TMBASIC_POPOP_4:                    
                OpenCostBasePopup(CostCheckPopup.ChargeState.GOLD, this.gameObject, string.Format(GameManager.Instance.GetLocalizationSystemTxt(402), playerName), gold, "ClickRight");
                break;

            // Two-button form: title, body, two button labels, a button count of 2, then the right
            // and left handlers. The amount is only written to the log.
            case BasicPopup.TMBASIC_POPOP_3: 
                CommonPopupScript.Open (GameManager.Instance.GetLocalizationSystemTxt(408),
                                        string.Format ( GameManager.Instance.GetLocalizationSystemTxt(404), playerName),
                                        GameManager.Instance.GetLocalizationSystemTxt(1619),
                                        GameManager.Instance.GetLocalizationSystemTxt(1620),
                                        2,
                                        ClickRight,
                                        ClickLeft);
                Debug.Log ("돌려받는 비용( " + gold + " Gold )");
                break;

            case BasicPopup.TMBASIC_POPOP_5:
                // One-button form: an empty second label, a count of 1 and a null left handler, so
                // only ClickRight can follow.
                CommonPopupScript.Open (GameManager.Instance.GetLocalizationSystemTxt(414),
                                        GameManager.Instance.GetLocalizationSystemTxt(413),
                                        GameManager.Instance.GetLocalizationSystemTxt(1619),
                                        string.Empty,
                                        1,
                                        ClickRight,
                                        null);
                break;

            case BasicPopup.ALL_SCOUTER_IS_WORKING:
                CommonPopupScript.Open (GameManager.Instance.GetLocalizationSystemTxt(410),
                                        GameManager.Instance.GetLocalizationSystemTxt(409),
                                        GameManager.Instance.GetLocalizationSystemTxt(1619),
                                        string.Empty,
                                        1,
                                        ClickRight,
                                        null);
                break;
                
            case BasicPopup.TIMEWARNING:
                // Same one-button layout, shown through OpenWarning with an empty title.
                CommonPopupScript.OpenWarning(  string.Empty,
                                                GameManager.Instance.GetLocalizationSystemTxt(420),
                                                GameManager.Instance.GetLocalizationSystemTxt(1619),
                                                string.Empty,
                                                1,
                                                ClickRight,
                                                null);
                break;

            case BasicPopup.SCOUT_LEVELUP:
                OpenCostBasePopup(CostCheckPopup.ChargeState.GOLD, this.gameObject, string.Format(GameManager.Instance.GetLocalizationSystemTxt(418), playerName), gold, "ClickRight");
                break;

            case BasicPopup.SCOUT_LEVELUPCOMPLETION:
                OpenCostBasePopup(CostCheckPopup.ChargeState.CHAGUBALL, this.gameObject, GameManager.Instance.GetLocalizationSystemTxt(419), gold, "ClickRight");
                break;

            case BasicPopup.DISPATCH_CASH_NOT_ENOUGH:
                // The shortfall is the requested amount minus current cash; for example, gold 500
                // with 120 cash held gives 380. No dialog of this class is shown, yet popupMode
                // still becomes DISPATCH_CASH_NOT_ENOUGH below.
                int cost = gold - GameManager.Instance.myCash.v;
                GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, cost);
                break;

            case BasicPopup.ENOUGH_PLAYERCARDSLOT:
                // Here the right button leads to the slot-charge popup and the left button enters
                // the team-managing scene (see both click handlers).
                CommonPopupScript.Open(GameManager.Instance.GetLocalizationSystemTxt(831), 
                    GameManager.Instance.GetLocalizationSystemTxt(830),
                    GameManager.Instance.GetLocalizationSystemTxt(1653), //이동
                    GameManager.Instance.GetLocalizationSystemTxt(1652), //취소 
                    2,
                    ClickRight,
                    ClickLeft);
                break;
        }

        // Set after the dialog is opened. A mode with no case above, such as NONE, only updates
        // this field.
        popupMode = mode;
    }

    /// <summary>
    /// Handles the secondary button. Most modes just close the manager, and ENOUGH_PLAYERCARDSLOT
    /// changes scene first. TMBASIC_POPOP_2 and _3 call Reset and return before ClosePopup, so the
    /// manager object stays active.
    /// </summary>
    public void ClickLeft()
    {
        switch(popupMode)
        {
            case BasicPopup.NEED_TO_HIRE_MORE_SCOUTER:
            case BasicPopup.TMBASIC_POPOP_1:
                break;

            case BasicPopup.TMBASIC_POPOP_2:
            case BasicPopup.TMBASIC_POPOP_3:
                Reset();
                return;

			case BasicPopup.TMBASIC_POPOP_4:
			case BasicPopup.TMBASIC_POPOP_5:
            case BasicPopup.ALL_SCOUTER_IS_WORKING:
            case BasicPopup.DISPATCH_CASH_NOT_ENOUGH:
            case BasicPopup.SCOUT_LEVELUP:
            case BasicPopup.SCOUT_LEVELUPCOMPLETION:
                break;            

            case BasicPopup.ENOUGH_PLAYERCARDSLOT:
                GameManager.Instance.EnterToTeamManagingScene();
                break;
        }

        popupMgr.ClosePopup();
    }

    /// <summary>
    /// Closes the manager first, then sends the request for the stored mode. popupMode is not
    /// cleared here; it keeps its value until the next Reset or Open.
    /// </summary>
    public void ClickRight()
    {
        popupMgr.ClosePopup();

        switch(popupMode)
        {
            case BasicPopup.NEED_TO_HIRE_MORE_SCOUTER:
            case BasicPopup.TMBASIC_POPOP_1:
                TransferMarketMain.Instance.reqAddScout();
                break;

            case BasicPopup.TMBASIC_POPOP_2:
                // reqScoutEnd receives 2 here, 0 for TMBASIC_POPOP_3, and 1 when
                // TransferMarketPopupMgr closes its success popup.
                TransferMarketMain.Instance.reqScoutEnd(2);
                break;

            case BasicPopup.TMBASIC_POPOP_3:
                TransferMarketMain.Instance.reqScoutEnd(0);
                break;

			case BasicPopup.TMBASIC_POPOP_4:
                TransferMarketMain.Instance.reqScout();
                break;

            case BasicPopup.TMBASIC_POPOP_5:
                TransferMarketMain.Instance.TryFreeRefresh();
                break;

            case BasicPopup.ALL_SCOUTER_IS_WORKING:
                break;

            case BasicPopup.TIMEWARNING:
                // Reopens the manager through its refresher selection, which resets it and
                // activates it again after the ClosePopup above.
                popupMgr.OpenPopup_SelectRefresher();
                break;

            case BasicPopup.SCOUT_LEVELUP:
                // Scouter.Index is sent minus one; for example, Index 3 sends 2. The scouter comes
                // from the manager's info popup, so that popup must hold a selection.
                TransferMarketMain.Instance.ReqScoutLevelUp(popupMgr.scoutInfoPopup.selectScout.Scouter.Index-1);
                break;

            case BasicPopup.SCOUT_LEVELUPCOMPLETION:
                // The second argument is 1 when the level-up succeeded and 2 otherwise, and the
                // same zero-based scouter index is sent.
                if(popupMgr.scoutInfoPopup.selectScout.Scouter.IsLevelUpSuccess == true){
                    TransferMarketMain.Instance.ReqScoutLevelUpEnd(popupMgr.scoutInfoPopup.selectScout.Scouter.Index-1,1);
                }
                else{
                    TransferMarketMain.Instance.ReqScoutLevelUpEnd(popupMgr.scoutInfoPopup.selectScout.Scouter.Index-1,2);
                }
                break;
            case BasicPopup.ENOUGH_PLAYERCARDSLOT:
                // Reached through TransferMarketMain's popupMgr rather than the local popupMgr
                // field.
                TransferMarketMain.Instance.popupMgr.PlayerCardSlotChargePopup();
                break;
        }
    }

    /// <summary>
    /// Makes sure the cost popup exists, then opens it with an empty second text. Every call in
    /// Open passes ClickRight explicitly instead of the default name.
    /// </summary>
    private void OpenCostBasePopup(CostCheckPopup.ChargeState state, GameObject target, string content, int chargeMoney, string functionName = "ClickChargeBasicOK")
    {
        if (costCheckPopup == null)
        {
            LoadPopupPrefabs();
        }

        costCheckPopup.Open(state, target, content, string.Empty, chargeMoney, functionName);
    }
    /// <summary>
    /// Uses Unity's object truth test, so a missing or destroyed popup is skipped.
    /// </summary>
    private void CloseCostBasePopup()
    {
        if(costCheckPopup)
        {
            costCheckPopup.Close();
        }
    }

    /// <summary>
    /// For each popup still missing, instantiates its prefab under this transform at local z -150
    /// with unit scale and no rotation, and copies this object's layer onto it. It then hides the
    /// popup and attaches an EscapeEventObject with order 101 that targets the popup and names its
    /// Close method.
    /// </summary>
    private void LoadPopupPrefabs()
    {
        if(CommonPopupScript == null)
        {
            GameObject obj = Resource.Load<GameObject>("Prefabs/CommonPopup/CommonPopup_Panel");
            GameObject obj_ = (GameObject)Object.Instantiate(obj);
            Transform my = obj_.transform;

            // The parent is set before the local values, so position, scale and rotation are
            // relative to this object.
            my.parent =transform;
            my.localScale = Vector3.one;
            my.localRotation = Quaternion.identity;
            my.localPosition = new Vector3(0, 0, -150);

            CommonPopupScript = obj_.GetComponent<DebugCommonPopup>();

            // NGUITools.SetLayer applies the layer to the whole instantiated hierarchy, so every
            // child renders with this object's UI layer.
            NGUITools.SetLayer(obj_, this.gameObject.layer);

            // Kept hidden until one of the Open calls shows it.
            CommonPopupScript.gameObject.SetActive(false);            

            EscapeEventObject escapeObj = obj_.AddComponent<EscapeEventObject>();
            escapeObj.order = 101;
            escapeObj.target = obj_;
            escapeObj.functionName = "Close";
        }

        if(costCheckPopup == null)
        {
            GameObject obj = Resource.Load<GameObject>("Prefabs/CommonPopup/CostCheckPopup");
            GameObject temp = (GameObject)Object.Instantiate(obj);
            // Only this branch checks the instantiated object for null before configuring it.
            if (temp != null)
            {
                temp.gameObject.transform.parent = transform;
                temp.gameObject.transform.localPosition = new Vector3(0, 0, -150);
                temp.transform.localScale = Vector3.one;
                temp.transform.localRotation = Quaternion.identity;

                costCheckPopup = temp.GetComponent<CostCheckPopup>();
                NGUITools.SetLayer(temp, this.gameObject.layer);

                temp.SetActive(false);

                EscapeEventObject escapeObj = temp.AddComponent<EscapeEventObject>();
                escapeObj.order = 101;
                escapeObj.target = temp;
                escapeObj.functionName = "Close";
            }
        }
    }
}
