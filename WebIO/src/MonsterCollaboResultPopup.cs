/*
 * Holds a title sprite and body label, and its close button only invokes onClickCloseButton when
 * one is set.
 */
using UnityEngine;

public class MonsterCollaboResultPopup : MonoBehaviour
{
    public System.Action onClickCloseButton;

    public UISprite titleSprite;
    public UILabel bodyLabel;

    void OnClickCloseButton()
    {
        if (onClickCloseButton != null)
        {
            onClickCloseButton();
        }
    }
}
