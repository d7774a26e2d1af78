/*
 * Shows a promotion image for one ad entry and reports in-app purchase results. Open checks the
 * index, then shows the cached promotion texture or downloads it from the entry's argument,
 * keeping the buy button disabled until the image is ready. OnPurchase lowers the purchase cover
 * and opens a message popup chosen by the result code.
 */
using System;
using UnityEngine;

public class AdShopPopup : MonoBehaviour
{
    AdPanelButtonData tableData = null;

    int tableIndex = -1;

    [SerializeField]
    UITexture imgTexture;
    [SerializeField]
    GameObject iapPopup;
    [SerializeField]
    UILabel iapPopup_msgLabel;
    [SerializeField]
    GameObject loadingObj;
    [SerializeField]
    UIButton buyBtn;
    [SerializeField]
    GameObject iapCover;

    public void Open(int index)
    {
        // Stored before the check, so an invalid index is kept even though the popup isn't shown.
        tableIndex = index;
        if(tableIndex >= GameManager.Instance.adPanelButtonTable.Count || tableIndex < 0)
        {
            Debug.Log("Error : 잘못된 광고 index가 들어옴");
            return;
        }

        gameObject.SetActive(true);
        tableData = GameManager.Instance.adPanelButtonTable[tableIndex];

        if (tableData.promotion_texture == null)
        {
            if (string.IsNullOrEmpty(tableData.argument) == false)
            {
                buyBtn.isEnabled = false;
                loadingObj.SetActive(true);
                // The entry is captured so a late image is still cached on the entry it was
                // requested for, but shown only if the popup still displays that entry.
                AdPanelButtonData requested = tableData;
                KakaoImageManager.Instance.LoadImage(tableData.argument, (param, texture) =>
                {
                    requested.promotion_texture = texture;
                    if (requested == tableData)
                    {
                        LoadAdTexture(param, texture);
                    }
                }, String.Empty, true);
            }
        }
        else
        {
            loadingObj.SetActive(false);
            imgTexture.mainTexture = tableData.promotion_texture;
            buyBtn.isEnabled = true;
        }
    }

    private void LoadAdTexture(string param, Texture2D texture)
    {
        // Guards against the image arriving after the popup was destroyed.
        if (this == null)
        {
            return;
        }

        tableData.promotion_texture = texture;

        imgTexture.mainTexture = tableData.promotion_texture;
        buyBtn.isEnabled = true;
        loadingObj.SetActive(false);
    }

    void ClickPay()
    {
    }

    void ClickCancel()
    {
        gameObject.SetActive(false);
    }

    public void OnPurchase(bool bSuccess, int resultValue, string errorMessage)
    {
        iapCover.SetActive(false);

        if (bSuccess)
        {
            // Success shows one fixed message; on failure each listed result code has its own
            // message, and any other code falls back to a general one.
            OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1651));
        }
        else
        {
            switch (resultValue)
            {
                case 1:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1730));
                    break;
                case 2:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1603));
                    break;
                case 3:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1604));
                    break;
                case 4:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1605));
                    break;
                case 5:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1606));
                    break;
                case 6:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1607));
                    break;
                case 7:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1608));
                    break;
                case 8:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1609));
                    break;
                case 9:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1610));
                    break;
                case 16:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1611));
                    break;
                case -1008:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1612));
                    break;
                default:
                    OpenIAPPopup(GameManager.Instance.GetLocalizationSystemTxt(1735));
                    break;
            }
        }
    }

    /// <summary>
    /// The message popup stays open until ClickIAPPopupClose hides it.
    /// </summary>
    void OpenIAPPopup(string msg)
    {
        iapPopup.SetActive(true);
        iapPopup_msgLabel.text = msg;
    }

    void ClickIAPPopupClose()
    {
        iapPopup.SetActive(false);
    }
}
