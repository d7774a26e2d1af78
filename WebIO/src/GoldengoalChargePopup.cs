using UnityEngine;
using System.Collections.Generic;

public class GoldengoalChargePopup : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/Goldengoal/GoldengoalChargePopup";

    public UIDraggablePanel draggablePanel;
    public UIGrid grid;

    public UIButton chargeButton;
    public UIButton cancelButton;

    private int selectItemIndex = 0;

    /// 결제 결과 팝업창
    public GameObject iapPopupObj;
    public UILabel iapPopupLabel;

    /// <summary>
    /// 선택한 아이템 정보 라벨
    /// </summary>
    public UILabel[] infoLabel = new UILabel[2];


	public void OpenPopup()
    {
        // A result message left from an earlier purchase is hidden before the popup shows again.
        CloseIAPPopup();
        gameObject.SetActive(true);
        
        chargeButton.isEnabled = true;
        cancelButton.isEnabled = true;

        //초기 설정
        OnSelectItem(0);
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {
    }

    void OnDestroy()
    {
        // This check runs only while GameManager is not being destroyed, so the clear is skipped
        // during that teardown. The reference is cleared only if it still points to this popup, so
        // a newer popup that replaced it is left untouched.
        if(!GameManager.destroyThis)
            if (GameManager.Instance.goldengoalChargePopup == this)
                GameManager.Instance.goldengoalChargePopup = null;
    }

	// Use this for initialization
	void Start () 
    {
        GameObject itemPrefab = Resource.Load<GameObject>("Prefabs/Goldengoal/GoldengoalChargeItem");
        GameManager gameManager = GameManager.Instance;

        Transform gridTransform = grid.transform;

        //////////////////////////////////////////////////////////////////////
        // 아이템 초기화
        //
        foreach (KeyValuePair<int, object> pair in gameManager.shopMap)
        {
            GameManager.Shop shop = pair.Value as GameManager.Shop;

            // Only CHAGUBALL packs become list rows; shop entries of other charge types are
            // skipped.
            if(shop.chargePopup == GameManager.Shop.CHARGE_TYPE.CHAGUBALL)
            {
                GameObject item = Instantiate(itemPrefab) as GameObject;
                Transform t = item.transform;
                t.parent = gridTransform;
                t.localScale = Vector3.one;
                t.localRotation = Quaternion.identity;
                t.localPosition = Vector3.zero;
                NGUITools.SetLayer(t.gameObject, gameObject.layer);


                GoldengoalChargeItem chargeItem = t.GetComponent<GoldengoalChargeItem>();
                // The shop map key is kept as the item index so a click can look the row up again
                // through GetShopTable.
                chargeItem.ItemIndex = pair.Key;
                chargeItem.Price = shop.price;
                chargeItem.Amount = shop.showCount;
                // Bonus is the extra count on top of the advertised amount; e.g. count 120 with
                // showCount 100 shows 100 plus a bonus of 20.
                chargeItem.Bonus = shop.count - shop.showCount;
                chargeItem.onClickSelectButton = OnSelectItem;

                UIDragPanelContents contents = item.GetComponent<UIDragPanelContents>();
                contents.draggablePanel = draggablePanel;


            }

        }

        // Reposition runs once after all rows are parented, so the grid lays out the full list in
        // one pass.
        grid.Reposition();
	}

    #region Button Event
    
    /// <summary>
    /// Runs for row clicks and with index 0 from OpenPopup. If index 0 is not in the shop table,
    /// the info labels hide and charging is disabled, but cancel stays enabled so the popup can
    /// still be closed.
    /// </summary>
    private void OnSelectItem(int itemIndex)
    {
        GameManager.Shop shop = GameManager.Instance.GetShopTable(itemIndex);
        if (shop != null)
        {
            // 선택한 아이템 정보 표시
            foreach (UILabel temp in infoLabel)
            {
                temp.enabled = true;
            }

            //젬 구입하시겠습니까?
            infoLabel[0].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1601), shop.count, shop.price);

            chargeButton.isEnabled = true;
            cancelButton.isEnabled = true;

            // selectItemIndex changes only when the lookup succeeds, so an unknown index keeps the
            // previous selection.
            selectItemIndex = itemIndex;
        }
        else
        {
            // 선택한 아이템 정보 숨김
            foreach (UILabel temp in infoLabel)
            {
                temp.enabled = false;
            }

            chargeButton.isEnabled = false;
            cancelButton.isEnabled = true;
        }
    }

    private void OnClickCancelButton()
    {
        gameObject.SetActive(false);
    }

    private void OnClickChargeButton()
    {
        // Both buttons stay disabled until OnPurchase runs, so a second purchase cannot start
        // while one is pending. If the shop lookup fails, no callback arrives and they stay
        // disabled until OpenPopup or a successful OnSelectItem re-enables them.
        chargeButton.isEnabled = false;
        cancelButton.isEnabled = false;

        GameManager.Shop shop = GameManager.Instance.GetShopTable(selectItemIndex);

        if (shop != null)
        {
            // OnPurchase is the completion callback and is the only place that re-enables the
            // buttons after a purchase starts.
            RavenManager.Instance.BuyItem(shop.product_id, string.Empty, selectItemIndex, OnPurchase);
        }
    }

    // 결제 이벤트
    // OnPurchase : 결제 결과 메시지를 화면에 표시한다
    public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
    {
        // Buttons are re-enabled on every result, success or failure, so the popup can be used
        // again after the result message.
        chargeButton.isEnabled = true;
        cancelButton.isEnabled = true;

        if (bSuccess)
        {
            // 충전 성공 메시지를 표시하고 상단 바를 갱신합니다
            OpenIAPPopup(string.Format("차구볼 {0}개가 충전 되었습니다.", resultValue));

            // The top bar refreshes only on success; failures change no displayed balance.
            GameManager.Instance.UpdateTopBar();
        }

        // 안드로이드 : bSuccess=False ResultValue=1 IAP처리에 실패하였으나 구매는 성공 결제 취소
        // 안드로이드 : bSuccess=False ResultValue=2 사용자가 취소하였습니다. 결제 취소
        // 안드로이드 : bSuccess=False ResultValue=3 Google 결제 서버 오류 입니다. 잠시 후 다시 시도해주세요
        // 안드로이드 : bSuccess=False ResultValue=4 시스템에서 거부했습니다
        // 안드로이드 : bSuccess=False ResultValue=5 아이템이 유효하지 않습니다
        // 안드로이드 : bSuccess=False ResultValue=6 결제에 실패하였습니다
        // 안드로이드 : bSuccess=False ResultValue=7 이미 보유한 아이템입니다
        // 안드로이드 : bSuccess=False ResultValue=8 계정에서 아무런 아이템을 구매하지 않았기 때문에 아이템을 소비할 수 없습니다.
        // 안드로이드 : bSuccess=False ResultValue=16 알수 없는 문제로 결제에 실패하였습니다.

        // 안드로이드 : bSuccess=False ResultValue=-1008 결제앱의 버전이 너무 낮습니다.
        // 결제 실패

        else if (resultValue == 1)
        {
            // "아이템 지급에 실패하였으나 구매는 성공 하였습니다".
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1602));
        }
        else if (resultValue == 2)
        {
            //구매가 취소 되었습니다
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1603));
        }
        else if (resultValue == 3)
        {
            //구글 결제 서버 오류입니다. 잠시 후 다시 시도해 주세요
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1604));
        }
        else if (resultValue == 4)
        {
            //시스템에서 거부하였습니다 상점을 다시 확인해 주세요
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1605));
        }
        else if (resultValue == 5)
        {
            // 존재하지 않는 아이템 입니다. 
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1606));
        }
        else if (resultValue == 6)
        {
            //"아이템 지급에 실패하였습니다. 고객센터에 문의해 주세요."
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1607));
        }
        else if (resultValue == 7)
        {
            //이미 지급받은 아이템 입니다.  
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1608));
        }
        else if (resultValue == 8)
        {
            //지급 받을 수 있는 아이템이 없습니다. 
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1609));
        }
        else if (resultValue == 9)
        {
            //IAP 유저 체크 문제입니다.
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1610));
        }
        else if (resultValue == 16)
        {
            //알 수 없는 문제로 인해 결제에 실패하였습니다
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1611));
        }
        else if (resultValue == -1008)
        {
            //구글 Play 버전이 너무 낮습니다. 구글 Play를 최신 버전으로 업데이트 해주십시요
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1612));
        }
        else
        {
            // Any code not listed above, including the unlisted codes between 10 and 15, falls
            // through to this generic failure message.
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1735));
        }
    }

    /// <summary>
    /// In-App Purchase 결제 결과창
    /// </summary>
    /// <param name="msg"></param>
    void OpenIAPPopup(string msg)
    {
        iapPopupObj.SetActive(true);
        iapPopupLabel.text = msg;
    }

    void CloseIAPPopup()
    {
        iapPopupObj.SetActive(false);
    }

    void ClickIAPCloseButton()
    {
        CloseIAPPopup();
    }

    #endregion
}
