/*
 * One page of the ad carousel: it shows an ad's title and either its banner texture or a Facebook
 * sprite, tells AdPanel it is current when near the panel centre, and runs the ad's action on tap.
 * CreateLayout must run before Update or a tap, since both depend on the adPanel and curTableData
 * it sets. Downloaded textures are cached on the shared AdPanelButtonData so rebuilt buttons reuse
 * them. OnDestroy frees the shown texture and clears that cache entry.
 */
using System;
using UnityEngine;

public class AdPanelButton : MonoBehaviour
{
    private AdPanelButtonData curTableData = null;

    private int curTableIndex = -1;

    private AdPanel adPanel;

    [SerializeField]
    UITexture adTexture;
    [SerializeField]
    UILabel[] titleLabel;
    [SerializeField]
    UISprite facebookSprite;
    [SerializeField]
    GameObject loadingObj;

    void Start()
    {
        mTrans = this.transform;
        // The clipping panel sits two levels up, above the grid that parents this button.
        mPanel = mTrans.parent.parent.GetComponent<UIPanel>();
        mWidget = GetComponent<UIWidget>();

        cellWidth = 530.0f;                                      // 0번째 칸의 크기
    }

    public void CreateLayout(AdPanel parentPanel, int table_index)
    {
        // An out-of-range index leaves adPanel null, so Update does nothing for this button.
        if (table_index >= GameManager.Instance.adPanelButtonTable.Count || table_index < 0)
        {
            Debug.Log("Error : 잘못된 광고 index !!");
            return;
        }

        adPanel = parentPanel;
        curTableIndex = table_index;
        curTableData = GameManager.Instance.adPanelButtonTable[curTableIndex];

        switch(curTableData.adType)
        {
            case AdPanelButtonData.TYPE.LOAD_LEVEL:
            case AdPanelButtonData.TYPE.OPEN_URL:
            case AdPanelButtonData.TYPE.PROMOTION_SHOP:
            case AdPanelButtonData.TYPE.SOUND_DOWNLOAD:
                adTexture.gameObject.SetActive(true);
                facebookSprite.gameObject.SetActive(false);

                // A texture already cached on the table entry is reused; otherwise it is fetched
                // from textureUrl, and with no URL the texture is left unset.
                if (curTableData.texture == null)
                {
                    if (string.IsNullOrEmpty(curTableData.textureUrl) == false)
                    {
                        loadingObj.SetActive(true);
                        KakaoImageManager.Instance.LoadImage(curTableData.textureUrl, LoadAdTexture, String.Empty, true);
                    }
                }
                else
                {
                    adTexture.mainTexture = curTableData.texture;
                }
                break;
            case AdPanelButtonData.TYPE.FACEBOOK_LOGIN:
                adTexture.gameObject.SetActive(false);
                facebookSprite.gameObject.SetActive(true);
                break;
            default:
                Debug.Log("잘못된 adType");
                break;
        }

        for (int i = 0; i < titleLabel.Length; i++)
        {
            titleLabel[i].text = curTableData.title;
        }
    }

    private void LoadAdTexture(string param, Texture2D texture)
    {
        // The image may arrive after this button was destroyed in a rebuild; Unity's == treats a
        // destroyed object as null, which stops the callback from touching it.
        if (this == null)
        {
            return;
        }

        // Stored back on the table entry so a later rebuild shows it without downloading it again.
        curTableData.texture = texture;

        adTexture.mainTexture = curTableData.texture;
        adTexture.mainTexture.name = "AdvNotice_" + curTableIndex;
        loadingObj.SetActive(false);
    }

    private float cellWidth;                                 // 칸의 가로 길이

    Vector3 pos;
    Vector3 calPos;
    private Transform mTrans;
    private UIPanel mPanel;
    private UIWidget mWidget;
    void Update()
    {
        if (adPanel == null || adPanel.curIndex == curTableIndex)
        {
            return;
        }

        // Distance along x between this button and the centre of the panel's clip area; for
        // example, clip x 530 and button x 600 give 70, which is under 150, so this ad becomes
        // current.
        calPos = new Vector3(mPanel.clipRange.x, 0, 0);
        pos = mTrans.localPosition - calPos;

        // Clamping to cellWidth (530) never changes the outcome of the 150 test.
        float calWidth = Mathf.Clamp(Mathf.Abs(pos.x), 0f, cellWidth);

        if (calWidth < 150 && adPanel.descriptionLabel != null)
        {
            adPanel.SetAdDescription(curTableIndex);
        }
    }

    void OnClickAdPanelButton()
    {
        switch (curTableData.adType)
        {
            case AdPanelButtonData.TYPE.LOAD_LEVEL:
                // Only the TransferMarket and Shop arguments do anything; any other argument is
                // ignored.
                switch(curTableData.argument)
                {
                    case "TransferMarket":
                        GameManager.Instance.EnterToTransferMarketLobby();
                        break;
                    case "Shop":
                        GameManager.Instance.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
                        GameManager.Instance.EnterShop();
                        break;
                }
                break;
            case AdPanelButtonData.TYPE.OPEN_URL:
                Application.OpenURL(curTableData.argument);
                break;
            case AdPanelButtonData.TYPE.FACEBOOK_LOGIN:
                // Asks to connect only when not yet connected; the callback just records success
                // or failure in the log.
                if (KakaoManager.Instance.IsConnectedToFacebook == false)
                {
                    KakaoManager.Instance.ConnectToFacebook(delegate(string param, bool success)
                    {
                        if (success)
                        {
                            KakaoFenreto.Instance.logMsg += "페이스북 로그인 성공.\n";
                            Debug.Log(String.Format("페이스북 로그인 성공."));
                        }
                        else
                        {
                            KakaoFenreto.Instance.logMsg += "페이스북 로그인 실패.\n";
                            Debug.Log(String.Format("페이스북 로그인 실패."));
                        }
                    }, String.Empty);
                }
                break;
            case AdPanelButtonData.TYPE.PROMOTION_SHOP:
                adPanel.OpenAdShopPopup(curTableIndex);
                break;
            case AdPanelButtonData.TYPE.SOUND_DOWNLOAD:
                adPanel.mainLobby.OpenAnnounceDownloadPanel();
                break;
        }
    }

    void OnDestroy()
    {
        if (adTexture != null && adTexture.mainTexture != null)
        {
            // The cache on the table entry is cleared when it points at the texture being
            // destroyed, so the next CreateLayout downloads it again instead of using a destroyed
            // object.
            if (adTexture.mainTexture == curTableData.texture)
            {
                curTableData.texture = null;
            }

            Destroy(adTexture.mainTexture);
        }
    }
}
