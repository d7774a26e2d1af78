/*
 * Wraps one sub-mode entry in a lock state. Lock greys the background, shows the lock object and
 * disables the button, and Unlock(false) reverses each of those steps; Awake starts the item
 * unlocked.
 */
using UnityEngine;

public class SubModeSelectItem : MonoBehaviour
{
    public UISprite bgSprite;
    public GameObject lockObj;
    public UILabel lockLabel;

    public UIButton enterButton;

    public System.Action onClickEnterButon;

    private bool mLocked = false;
    public bool isLocked { get { return mLocked; } }

    public void Lock()
    {
        lockObj.SetActive(true);
        bgSprite.color = new Color32(100,100,100,255);
        enterButton.isEnabled = false;
        mLocked = true;
    }

    public void Unlock(bool effect = false)
    {
        if (effect == false)
        {
            lockObj.SetActive(false);
            bgSprite.color = Color.white;
            enterButton.isEnabled = true;
            mLocked = false;
        }
        else
        {
        }
    }

    void Awake()
    {
        Unlock(false);
    }

    #region on click
    void OnClickEnterButton()
    {
        // Forwards a click only when a callback is set and the item is unlocked.
        if(onClickEnterButon != null && isLocked == false)
        {
            onClickEnterButon();
        }
    }
    #endregion
}
