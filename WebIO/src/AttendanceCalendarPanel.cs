/*
 * Shows a seven-day weekly attendance calendar, stamps today's cell after a short delay, then
 * reports today's reward. OpenPanel runs InitData once to attach the day-7 effect. It then fills
 * each cell from the reward table for attendanceWeek and stores today's reward, from up to three
 * slots, in the four reward fields. ClickCloseButton switches to an item layout or a
 * cash-and-social layout built from those fields. ClickRewardPopupCloseButton adds one mail per
 * nonzero reward kind, refreshes the lobby, calls mainLobby.ShowPopups and sets
 * bCheckEvent_CashItemPayment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttendanceCalendarPanel : MonoBehaviour
{
    public MainLobby mainLobby;

    public UISprite[] dayBgSprite;
    public UISprite[] dayStampSprite;

    public UILabel[] dayLabel;
    public UISprite[] dayRewarSprite;

    public GameObject rewardParentObj;
    public GameObject rewardTypeObj1;
    public GameObject rewardTypeObj2;

    public ItemCardBase bonusItemCard;
    public UILabel rewardLabel;

    public UILabel rewardDayLabel;

    public GameObject day7EffectParentObj;

    int rewardItemCode = 0;
    int rewardItemCount = 0;
    int rewardCashCount = 0;
    int rewardSocialCount = 0;

    bool bInit = false;

    void Start()
    {

    }

    void Update()
    {

    }

    void InitData()
    {
        // Returns after the first call, so the day-7 effect is created only once.
        if (bInit)
            return;

        bInit = true;

        GameObject day7EffObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_day7_EF");

        // If the prefab cannot be loaded, the effect is skipped.
        if (day7EffObj != null)
        {
            day7EffObj = Instantiate(day7EffObj) as GameObject;
            day7EffObj.transform.parent = day7EffectParentObj.transform;
            day7EffObj.transform.localPosition = new Vector3(0f, -10f, 0f);
            day7EffObj.transform.localScale = Vector3.one;
            day7EffObj.transform.localRotation = Quaternion.identity;
            day7EffObj.SetActive(true);
        }
    }

    public void OpenPanel()
    {
        InitData();

        GameManager.AttendanceRewardTable table = null;

        for (int i = 0; i < 7; i++)
        {
            // Only days before today are stamped here. On attendanceDay 4, cells 0 to 2 are
            // stamped and cell 3 is stamped later by ShowStampPanel.
            if (i < (GameManager.Instance.attendanceDay - 1))
            {
                dayStampSprite[i].gameObject.SetActive(true);
            }
            else
            {
                dayStampSprite[i].gameObject.SetActive(false);
            }

            // Rows are looked up by week and 1-based day. A missing row leaves the cell unchanged.
            table = GameManager.Instance.GetAttendanceRewardTable(GameManager.Instance.attendanceWeek, i + 1);

            if (table != null)
            {
                dayLabel[i].text = table.itemName;
                dayRewarSprite[i].spriteName = table.spriteName;
                dayRewarSprite[i].MakePixelPerfect();
            }
        }

        rewardDayLabel.text = GameManager.Instance.attendanceDay.ToString();

        table = GameManager.Instance.GetAttendanceRewardTable(GameManager.Instance.attendanceWeek, GameManager.Instance.attendanceDay);

        if (table != null)
        {
            // Each of the three slots is sorted by type. A positive code other than cash or social
            // point becomes the item reward, so a later item slot overwrites an earlier one. Cash
            // and social-point slots set their own counts.
            for (int i = 0; i < 3; i++)
            {
                GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(table.itemCode[i]);

                if (table.itemCode[i] > 0 && itemType != GameManager.BaseItemCard.ITEM_TYPE.CASH && itemType != GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                {
                    rewardItemCode = table.itemCode[i];
                    rewardItemCount = table.itemCount[i];
                }
                else
                {
                    if (itemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)
                    {
                        rewardCashCount = table.itemCount[i];
                    }
                    else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                    {
                        rewardSocialCount = table.itemCount[i];
                    }
                }
            }
        }

        rewardParentObj.SetActive(false);
        gameObject.SetActive(true);

        // Unlike the added-attendance panel, this always stamps today on open.
        StartCoroutine(ShowStampPanel());
    }

    void ClickRewardPopupCloseButton()
    {
        if (rewardItemCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        if (rewardCashCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        if (rewardSocialCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        mainLobby.UpdateSubMenuBtnNewEffect();
        mainLobby.ShowPopups();

        gameObject.SetActive(false);

        // Set after the panel hides, once lobby popups have been requested.
        GameManager.Instance.bCheckEvent_CashItemPayment = true;
    }

    IEnumerator ShowStampPanel()
    {
        yield return new WaitForSeconds(1f);

        // Day numbers are 1-based, so day 1 maps to cell 0.
        int dayIndex = Mathf.Clamp(GameManager.Instance.attendanceDay-1 , 0, 7);

        dayStampSprite[dayIndex].gameObject.SetActive(true);

        // The stamp animation plays on the Animator of the stamp's parent.
        Animator stampAnimator = dayStampSprite[dayIndex].transform.parent.GetComponent<Animator>();
        stampAnimator.Play("stamp");
    }

    void ClickCloseButton()
    {
        // An item reward selects the first layout with a card; otherwise the second layout shows
        // text only.
        if (rewardItemCode > 0)
        {
            rewardTypeObj1.SetActive(true);
            rewardTypeObj2.SetActive(false);

            rewardParentObj.SetActive(true);

            GameObject itemCardObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            GameObject temp = Instantiate(itemCardObj) as GameObject;
            temp.transform.parent = rewardTypeObj1.transform;
            temp.transform.localPosition = new Vector3(65f, 72f, 5f);
            temp.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            temp.transform.localRotation = Quaternion.identity;

            bonusItemCard = temp.GetComponent<ItemCardBase>();
            bonusItemCard.MakeCard(rewardItemCode, rewardItemCount, CardBase.UniformType.HOME_PLAYER);

            string itemName = string.Empty;

            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(rewardItemCode);

            // Texts 517 and 518 take the cash count, social count and item count. Text 519 also
            // takes the item name, which stays empty if no base card is found.
            if (itemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD)
            {
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(517), rewardCashCount, rewardSocialCount, rewardItemCount);
            }
            else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT)
            {
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(518), rewardCashCount, rewardSocialCount, rewardItemCount);
            }
            else
            {
                GameManager.BaseItemCard baseItemCard = GameManager.Instance.GetBaseItemCard(rewardItemCode);
                if (baseItemCard != null)
                {
                    itemName = baseItemCard.GetItemName();
                }

                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(519), rewardCashCount, rewardSocialCount, itemName, rewardItemCount);
            }
        }
        else
        {
            rewardTypeObj1.SetActive(false);
            rewardTypeObj2.SetActive(true);

            rewardParentObj.SetActive(true);

            // Text 520 takes only the cash and social counts.
            rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(520), rewardCashCount, rewardSocialCount);
        }
    }
}
