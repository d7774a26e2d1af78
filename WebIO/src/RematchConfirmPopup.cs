/*
 * Confirms a group battle rematch. OpenPopup stores the game type and ranking and shows the
 * current and next reward multipliers, and the start button returns the stored values through
 * onClickStartButton.
 */
using UnityEngine;

public class RematchConfirmPopup : MonoBehaviour
{
    public UILabel label1;
    public UILabel label2;

    public System.Action<int, int> onClickStartButton;
    public System.Action onClickCancelButton;

    int mGameType;
    int mRanking;

    public void OpenPopup(int gameType, int ranking)
    {
        this.gameObject.SetActive(true);

        mGameType = gameType;
        mRanking = ranking;

        int currentContinue = GameManager.Instance.currentGroupBattleRematchCount;
        // Rewards double with each rematch: with a count of 2 the labels show 4 now and 8 for
        // continuing.
        int currentResultReward = (int)Mathf.Pow(2f, (float)(currentContinue));
        int continueResultReward = (int)Mathf.Pow(2f, (float)(currentContinue + 1));

        label1.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1062), currentResultReward);
        label2.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1063), continueResultReward);

    }

    public void ClosePopup()
    {
        this.gameObject.SetActive(false);
    }

    void OnClickStartButton()
    {
        if (onClickStartButton != null)
        {
            // Passes back the values saved by OpenPopup, so OpenPopup must run before start is
            // clicked.
            onClickStartButton(mGameType, mRanking);
        }
    }

    void OnClickCancelButton()
    {
        if (onClickCancelButton != null)
        {
            onClickCancelButton();
        }
    }

}
