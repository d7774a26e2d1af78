/*
 * Single bingo board cell. It shows a mission title and a progress count, restyles its background,
 * title and check sprite whenever its status is set, and plays a one-shot completion effect.
 * PlayEffect starts DoPlayEffect, which sets the status from NowComplete to Completed partway
 * through. StopEffect cancels it, leaving the earlier status in place.
 */
using System.Collections;
using UnityEngine;

public class BingoMissionSlot : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/MainLobby/BingoMissionSlot2";
    
    public UISprite bgSprite;
    public UILabel titleLabel;
    public UILabel countLabel;
    public UISprite completeSprite;
    
    public enum Status { 
        OnGoing,
        NowComplete,
        Completed,
        Received,
    }

    private int mRow;
    private int mColumn;
    private Animator mEffectAnimator;
    private Status mStatus;

    public int row
    {
        get { return mRow; }
        set { mRow = value; }
    }
    public int column
    {
        get { return mColumn; }
        set { mColumn = value; }
    }
    public int index
    {
        // Example: row 1, column 2 gives 1 * 3 + 2 = 5.
        get { return row * 3 + column; }
    }

    public Status status
    {
        get { return mStatus; }
        set
        {
            // OnGoing and NowComplete look the same, so the completed look appears only when
            // DoPlayEffect sets Completed.
            if (value == Status.OnGoing || value == Status.NowComplete)
            {
                bgSprite.spriteName = "MainLobby_Popup_Slot_Default";
                bgSprite.color = Color.white;
                titleLabel.color = Color.white;
                completeSprite.enabled = false;
            }
            else if (value == Status.Completed)
            {
                bgSprite.spriteName = "MainLobby_Popup_Slot_Glow";
                titleLabel.color = Color.white;
                completeSprite.enabled = true;
            }
            else
            {
                bgSprite.spriteName = "MainLobby_Popup_Slot_Glow";
                bgSprite.color = Color.gray;
                titleLabel.color = Color.gray;
                completeSprite.enabled = true;
            }

            mStatus = value;
        }
    }

    public string title
    {
        get { return titleLabel.text; }
        set { titleLabel.text = value; }
    }

    public void SetCount(int current, int max)
    {
        var builder = new System.Text.StringBuilder();
        // Current is clamped to max and wrapped in an NGUI colour tag; a max of 10000 or more puts
        // "/max" on a second line. Example: 12 of 10 shows "[ACEC24]10[-]/10".
        builder.AppendFormat("[ACEC24]{0}[-]", Mathf.Min(current, max));
        if (max >= 10000)
        {
            builder.AppendLine();
        }
        builder.AppendFormat("/{0}", max);

        countLabel.text = builder.ToString();
    }

    public void PlayEffect(GameObject prefab)
    {
        if (mEffectAnimator == null)
        {
            var effectInstance = Instantiate(prefab) as GameObject;

            var tr = effectInstance.transform;
            tr.parent = this.transform;
            tr.localScale = Vector3.one;
            tr.localRotation = Quaternion.identity;
            tr.localPosition = new Vector3(3f, -7f, -20f);

            mEffectAnimator = effectInstance.GetComponent<Animator>();
            // Created once and kept hidden until DoPlayEffect shows it.
            effectInstance.SetActive(false);
        }
        
        StartCoroutine("DoPlayEffect");
    }

    public void StopEffect()
    {
        if (mEffectAnimator != null)
        {
            StopCoroutine("DoPlayEffect");
            mEffectAnimator.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        completeSprite.enabled = false;
        // Sets the field directly, bypassing the setter's restyling, so the prefab's initial look
        // stays.
        mStatus = Status.OnGoing;
    }



    IEnumerator DoPlayEffect()
    {
        mEffectAnimator.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        status = Status.Completed;

        yield return new WaitForSeconds(1f);

        mEffectAnimator.gameObject.SetActive(false);
    }
}
