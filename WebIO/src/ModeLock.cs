/*
 * Drives a lock overlay on a lobby mode button, made of a lock sprite and a balloon that names the
 * mode which unlocks it. lockType applies one of three fixed layouts to the balloon and lock
 * transforms, and SetUnlockRequiremnet fills in the balloon text. When autoHideBalloon is on, a
 * click shows the balloon again and Update hides it after two seconds.
 */
using UnityEngine;

public class ModeLock : MonoBehaviour
{
    public enum LockType
    {
        MainLarge = 0,
        MainSmall = 1,
        SubMode = 2,
    }
    public enum Requirement
    {
        SINGLE_LEAGUE = 0,
        BATTLE_LEAGUE = 1,
        SPECIAL_LEAGUE = 2,
        GOLDENGOAL_BATTLE = 3,
        SUPERCUP = 4,
    }

    public Transform balloonParent;
    public UILabel balloonLabel;
    public Transform lockParent;
    public UISprite lockSprite;

    private GameObject mBalloonCache;
    private bool mAutoHide;
    private LockType mLockType;
    private float mElapsed;

    public LockType lockType
    {
        get { return mLockType; }
        // SubMode leaves lockParent's scale alone, so it keeps whatever an earlier layout set. The
        // setter needs balloonParent, lockParent and lockSprite to be assigned.
        set
        {
            if (value == LockType.MainLarge)
            {
                balloonParent.localScale = new Vector3(0.9f, 0.9f, 1f);
                balloonParent.localPosition = new Vector3(0f, 46f, 0f);
                lockParent.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                lockSprite.enabled = true;
            }
            else if (value == LockType.MainSmall)
            {
                balloonParent.localScale = new Vector3(0.9f, 0.9f, 1f);
                balloonParent.localPosition = new Vector3(0f, 37f);
                lockParent.localScale = new Vector3(0.9f, 0.9f, 1f);
                lockSprite.enabled = true;
            }
            else if (value == LockType.SubMode)
            {
                balloonParent.localScale = Vector3.one;
                balloonParent.localPosition = new Vector3(0f, 46f, 0f);
                lockSprite.enabled = false;
            }
            mLockType = value;
        }
    }

    public bool autoHideBalloon
    {
        get { return mAutoHide; }
        set
        {
            // Turning auto-hide on hides the balloon at once, and turning it off shows it. Setting
            // the value it already has leaves visibility alone. mBalloonCache is set in Awake, so
            // this must run after Awake.
            if (autoHideBalloon != value)
                mBalloonCache.SetActive(!value);
            mAutoHide = value;
        }
    }

    public void SetCollider(Vector3 center, Vector3 size)
    {
        // The object's collider has to be a BoxCollider.
        BoxCollider boxCol = collider as BoxCollider;
        boxCol.center = center;
        boxCol.size = size;
    }

    public void SetUnlockRequiremnet(Requirement requirement)
    {
        string modeName = string.Empty;
        if (requirement == Requirement.SINGLE_LEAGUE)
        {
            modeName = "싱글리그";
        }
        else if (requirement == Requirement.BATTLE_LEAGUE)
        {
            modeName = "배틀리그";
        }
        else if (requirement == Requirement.SPECIAL_LEAGUE)
        {
            modeName = "스페셜리그";
        }
        else if (requirement == Requirement.GOLDENGOAL_BATTLE)
        {
            modeName = "골든골배틀";
        }
        else if (requirement == Requirement.SUPERCUP)
        {
            modeName = "슈퍼컵";
        }

        // [DCFF00] and [-] are NGUI color markup around the mode name. A Requirement not matched
        // above leaves the name empty.
        balloonLabel.text = string.Format("[DCFF00]{0}[-] 3경기\n플레이하면 열려요", modeName);
    }

    private void Awake()
    {
        mBalloonCache = balloonParent.gameObject;
        mAutoHide = false;
        // Stores the type without applying any layout; the transforms change only when lockType is
        // set.
        mLockType = LockType.MainLarge;
    }

    private void Update()
    {
        if (mAutoHide && mBalloonCache.activeSelf)
        {
            // The timer advances only while the balloon is visible, and only OnClick sets it back
            // to zero.
            mElapsed += Time.deltaTime;
            if (mElapsed >= 2f)
            {
                mBalloonCache.SetActive(false);
            }
        }
    }

    private void OnClick()
    {
        if (mAutoHide)
        {
            // A click shows the balloon and restarts the two-second countdown. With auto-hide off,
            // clicks change nothing.
            mBalloonCache.SetActive(true);
            mElapsed = 0f;
        }
    }
}
