/*
 * A reusable message popup with two labels, an optional icon, and either one Ok button or a
 * Confirm and Cancel pair. Callers open it through one of the Open*Popup methods, which set the
 * labels, the buttons and the callbacks before showing it. Each click forwards its Button value to
 * the matching callback, and nothing closes the popup unless a callback or caller calls
 * ClosePopup. The buttonsStyle and innerBody setters change objects only when the new value
 * differs from the stored one.
 */
using UnityEngine;

public class NormalPopup : MonoBehaviour
{
    #region Types
    /// <summary>
    /// 버튼 종류
    /// </summary>
    public enum Button
    {
        Ok,
        Confirm,
        Cancel
    }

    /// <summary>
    /// 버튼 종류
    /// </summary>
    public enum ButtonsStyle
    {
        Ok,
        ConfirmCancel
    }

    /// <summary>
    /// 팝업 내부 본문 스타일
    /// </summary>
    public enum InnerBody
    {
        None,
        Center,
        Top,
        Bottom,
    };

    /// <summary>
    /// 일반 팝업 종류
    /// </summary>
    public enum NormalType
    {
        Inventory,
        CupReset,			// 컵배틀 시즌 초기화
        NowEnd,				// 카드 실시간만료
        CupCreate_In_BuyTicket,		// 컵 생성 중 티켓 구매
        CupPlayerCardSlotNoSlot		// 컵 진입 시 선수 카드 슬롯 부족
    }
    #endregion

    #region Fields
    /// <summary>
    /// Awake seeds these without touching any object, so the prefab's own active states must
    /// already match Ok and Center: setting the same value later does nothing.
    /// </summary>
    ButtonsStyle mButtonsStyle;
    InnerBody mInnerBody;

    /// <summary>
    /// Callbacks stay assigned after the popup closes and are replaced only by the next
    /// OpenConfirmCancelPopup or OpenOkPopup; OpenPopup leaves them as they are.
    /// </summary>
    public System.Action<Button> onClickOkButton;
    public System.Action<Button> onClickConfirmButton;
    public System.Action<Button> onClickCancelButton;

    public UISprite iconSprite;
    public UIButton okButton;
    public UIButton confirmButton;
    public UIButton cancelButton;
    public UILabel label1;
    public UILabel label2;
    public UILabel CancelLabel;//cancel 번역
    public UILabel ConfirmLabel;//confirm 번역

    /// <summary>
    /// Indexed by innerBody: 0 for Center, 1 for Top, 2 for Bottom; the setter writes all three, so
    /// every slot must be filled.
    /// </summary>
    public UISprite[] innerSprite = new UISprite[3]; // 내용 표시용 라벨 스프라이트
    #endregion

    #region Properties
    /// <summary>
    /// 버튼 종류
    /// </summary>
    public ButtonsStyle buttonsStyle
    {
        get { return mButtonsStyle; }
        set
        {
            if (buttonsStyle != value)
            {
                if (value == ButtonsStyle.Ok)
                {
                    okButton.gameObject.SetActive(true);
                    confirmButton.gameObject.SetActive(false);
                    cancelButton.gameObject.SetActive(false);
                }
                else if (value == ButtonsStyle.ConfirmCancel)
                {
                    okButton.gameObject.SetActive(false);
                    confirmButton.gameObject.SetActive(true);
                    cancelButton.gameObject.SetActive(true);
                }

                mButtonsStyle = value;
            }
        }
    }

    /// <summary>
    /// 팝업 내부 본문 스타일
    /// </summary>
    public InnerBody innerBody
    {
        get { return mInnerBody; }
        set
        {
            if (innerBody != value)
            {
                // Positions start at zero, so Bottom, which sets neither, puts both labels at the
                // origin; Center and None use y 10 and -103, and Top moves them up to 90 and -56.
                Vector3 upperPos = Vector3.zero;
                Vector3 belowPos = Vector3.zero;

                if (value == InnerBody.Center)
                {
                    innerSprite[0].enabled = true;
                    innerSprite[1].enabled = false;
                    innerSprite[2].enabled = false;
                    upperPos.y = 10.0f;
                    belowPos.y = -103.0f;
                }
                else if (value == InnerBody.Top)
                {
                    innerSprite[0].enabled = false;
                    innerSprite[1].enabled = true;
                    innerSprite[2].enabled = false;
                    upperPos.y = 90.0f;
                    belowPos.y = -56.0f;
                }
                else if (value == InnerBody.Bottom)
                {
                    innerSprite[0].enabled = false;
                    innerSprite[1].enabled = false;
                    innerSprite[2].enabled = true;
                }
                else
                {
                    innerSprite[0].enabled = false;
                    innerSprite[1].enabled = false;
                    innerSprite[2].enabled = false;
                    upperPos.y = 10.0f;
                    belowPos.y = -103.0f;
                }

                label1.cachedTransform.localPosition = upperPos;
                label2.cachedTransform.localPosition = belowPos;

                mInnerBody = value;
            }
        }
    }
    #endregion 

    #region Methods
    /// <summary>
    /// 아이콘 이미지를 보여준다
    /// </summary>
    public void ShowIconImage(string spriteName)
    {
        // Does nothing without an icon sprite. Call it after opening, because OpenPopup hides the
        // icon every time.
        if (iconSprite == null)
        {
            return;
        }

        iconSprite.spriteName = spriteName;
        // Resizes the sprite to the new image's own pixel size, so a new icon is not stretched to
        // the previous one's size.
        iconSprite.MakePixelPerfect();
        iconSprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// No open sound is played here; the icon is hidden so one set by an earlier call does not
    /// carry over.
    /// </summary>
    public void OpenPopup()
    {
        gameObject.SetActive(true);

        if (iconSprite != null)
        {
            iconSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the current button style and callbacks; if text2 is omitted, the second label is
    /// cleared.
    /// </summary>
    public void OpenPopup(string text1, string text2 = "")
    {
        label1.text = text1;
        label2.text = text2;
        OpenPopup();
    }

    public void OpenConfirmCancelPopup(string text1,
                                       string text2,
                                       System.Action<Button> onClickConfirm,
                                       System.Action<Button> onClickCancel)
    {
        // The style is set before showing, so the right buttons are already active when the popup
        // appears.
        buttonsStyle = ButtonsStyle.ConfirmCancel;
        label1.text = text1;
        label2.text = text2;
        onClickConfirmButton = onClickConfirm;
        onClickCancelButton = onClickCancel;

        OpenPopup();
    }

    public void OpenOkPopup(string text1,
                            string text2,
                            System.Action<Button> onClickOk)
    {
        buttonsStyle = ButtonsStyle.Ok;
        label1.text = text1;
        label2.text = text2;
        onClickOkButton = onClickOk;

        OpenPopup();
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region UnityMethods
    void Awake()
    {
        mButtonsStyle = ButtonsStyle.Ok;
        mInnerBody = InnerBody.Center;
    }
    #endregion

    #region UIEvents
    /// <summary>
    /// No click handler closes the popup, and a null callback makes the click do nothing.
    /// </summary>
    void OnClickOkButton()
    {
        if (onClickOkButton != null)
        {
            onClickOkButton(Button.Ok);
        }
    }

    void OnClickConfirmButton()
    {
        if (onClickConfirmButton != null)
        {
            onClickConfirmButton(Button.Confirm);
        }
    }

    void OnClickCancelButton()
    {
        if (onClickCancelButton != null)
        {
            onClickCancelButton(Button.Cancel);
        }
    }
    #endregion
    public const string PREFAB_PATH = "Prefabs/CommonPopup/NormalPopup";
}
