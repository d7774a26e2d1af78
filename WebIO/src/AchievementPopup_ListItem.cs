/*
 * Draws one achievement row in one of three states (in progress with a count, claimable, or
 * claimed) and forwards its claim tap to the owning popup by its position. Each SetState method
 * writes the text first and then calls InitDisplay, which only toggles visibility, so the text
 * survives the reset.
 */
using UnityEngine;
using System;

public class AchievementPopup_ListItem : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefabs/MainLobby/AchievememtPopup_ListItem";

    /// <summary>
    /// Position in the popup's sorted achievement list as of the last refresh, passed back to
    /// GetReward when the row is tapped.
    /// </summary>
    [NonSerialized]
    public int scrollIndex = 0;

    public UILabel[] title_label;
    public UILabel[] description_label;
    public UILabel rewardCnt_lable;
    public UISprite icon;

    public GameObject cover_obj;
    public GameObject textType1_obj;
    public GameObject textType2_obj;
    public GameObject onGoing_obj;
    public UILabel onGoingCnt;
    public GameObject getReward_obj;
    public GameObject complete_obj;

    [NonSerialized]
    public AchievementPopup achievementPopup;

    private void InitDisplay()
    {
        cover_obj.SetActive(false);

        textType1_obj.SetActive(false);
        textType2_obj.SetActive(false);

        onGoing_obj.SetActive(false);
        getReward_obj.SetActive(false);
        complete_obj.SetActive(false);

        rewardCnt_lable.gameObject.SetActive(false);
    }

    public void SetState_OnGoing(string title, string description, int rewardCnt, int maxCnt, int doCnt, int tableIndex)
    {
        // The in-progress layout uses the first title and description labels; the other two states
        // use the second pair.
        title_label[0].text = title;
        description_label[0].text = description;
        rewardCnt_lable.text = "X" + rewardCnt;

        InitDisplay();

        cover_obj.SetActive(true);
        textType1_obj.SetActive(true);

        onGoing_obj.SetActive(true);
        rewardCnt_lable.gameObject.SetActive(true);

        // For example, doCnt 3 and maxCnt 10 read (3/10).
        onGoingCnt.text = "(" + doCnt + "/" + maxCnt + ")";

        // The icon sprite is chosen by mission index, so mission 7 uses Achievement_icon7.
        icon.spriteName = "Achievement_icon" + tableIndex;
    }

    public void SetState_GetReward(string title, string description, int rewardCnt, int tableIndex)
    {
        title_label[1].text = title;
        description_label[1].text = description;
        rewardCnt_lable.text = "X" + rewardCnt;

        InitDisplay();

        textType2_obj.SetActive(true);

        getReward_obj.SetActive(true);
        rewardCnt_lable.gameObject.SetActive(true);

        icon.spriteName = "Achievement_icon" + tableIndex;
    }

    public void SetState_Complete(string title, string description, int rewardCnt, int tableIndex)
    {
        title_label[1].text = title;
        description_label[1].text = description;
        rewardCnt_lable.text = "X" + rewardCnt;

        InitDisplay();

        textType2_obj.SetActive(true);

        // The claimed state hides the reward count that the other two states show.
        complete_obj.SetActive(true);

        icon.spriteName = "Achievement_icon" + tableIndex;
    }

    private void ClickReward()
    {
        achievementPopup.GetReward(scrollIndex);
    }
}
