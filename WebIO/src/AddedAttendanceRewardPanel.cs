/*
 * Shows a 15-day attendance board for a player who is either new or returning. It stamps today's
 * cell, then switches to a summary of today's reward. OpenPanel runs InitData once, then
 * Open_NewUser or Open_ComebackUser, which fill the day cells from that group's reward table and
 * store today's reward in the four reward fields. When GameManager.Instance.showNewAddedAttendance
 * is set, ShowStampPanel animates today's stamp, and ClickCloseButton builds the reward view from
 * those fields and clears the flag. ClickRewardPopupCloseButton adds one mail per nonzero reward
 * kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddedAttendanceRewardPanel : MonoBehaviour
{
    public MainLobby mainLobby;

    public UISprite[] dayBgSprite;
    public UISprite[] dayStampSprite;

    public UILabel[] dayLabel;
    public UISprite[] dayRewardSprite;
    public UISprite[] rewardCountSprite;

    public GameObject rewardParentObj;
    public GameObject rewardTypeObj1;
    public GameObject rewardTypeObj2;
    public GameObject rewardTypeObj3;

    public ItemCardBase bonusItemCard;
    public UILabel rewardLabel;
    public UILabel rewardMonthLabel;
    public UILabel rewardDayLabel;

    public GameObject lastDayEffectParentObj;

    /// <summary>
    /// Today's reward as chosen by Open_NewUser or Open_ComebackUser. ClickCloseButton reads these
    /// to build the summary, and ClickRewardPopupCloseButton reads the counts to raise the mail
    /// total.
    /// </summary>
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
        // Returns at once after the first call, so the last-day effect is instantiated only once
        // however often the panel opens.
        if (bInit)
            return;

        bInit = true;

        GameObject lastDayEffObj = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_dayLast_EF");

        // If the effect prefab cannot be loaded, the effect is skipped and setup continues.
        if (lastDayEffObj != null)
        {
            // The copy is parented under lastDayEffectParentObj, reset to unit scale and no
            // rotation, and placed 10 units below the parent's origin.
            lastDayEffObj = Instantiate(lastDayEffObj) as GameObject;
            lastDayEffObj.transform.parent = lastDayEffectParentObj.transform;
            lastDayEffObj.transform.localPosition = new Vector3(0f, -10f, 0f);
            lastDayEffObj.transform.localScale = Vector3.one;
            lastDayEffObj.transform.localRotation = Quaternion.identity;
            lastDayEffObj.SetActive(true);
        }

        // Captured once, before any label is shrunk, so every later fit in Open_NewUser and
        // Open_ComebackUser starts from the design-time scale. If those methods run before this,
        // the field keeps its default of Vector3.one.
        labelBaseScale = dayLabel[0].transform.localScale;
    }

    public UISprite spr_new_comback_title;
    public UISprite spr_welcome_back;

    public UISprite spr_welcome;
    public UILabel label_welcome_text;
    public UISprite spr_welcome_info_back;

    public UISprite spr_OK_button;

    public void OpenPanel()
    {
        InitData();

        // A new user takes precedence over a returning one. When neither flag is set, the day
        // cells keep whatever they showed last.
        if (GameManager.Instance.newUserAddedAttendanceReward)
        {
            Open_NewUser();
        }
        else if (GameManager.Instance.comebackAddedAttendanceReward)
        {
            Open_ComebackUser();
        }

        // The reward summary stays hidden until ClickCloseButton reveals it.
        rewardParentObj.SetActive(false);
        gameObject.SetActive(true);

        // The flag means today's stamp is still pending, so the button gets the pending-reward
        // sprite and the stamp animation starts. Otherwise the panel is view-only and
        // ClickCloseButton just hides it.
        if (GameManager.Instance.showNewAddedAttendance)
        {
            spr_OK_button.spriteName = "Attendance_Popup_ConfirmButton2";
            StartCoroutine(ShowStampPanel());
        }
        else
        {
            spr_OK_button.spriteName = "Attendance_Popup_ConfirmButton3";
        }
    }

    void ClickRewardPopupCloseButton()
    {
        // One mail is counted for each reward kind with a nonzero count, so a single day can add
        // up to three.
        if (rewardItemCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        if (rewardCashCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        if (rewardSocialCount > 0)
            GameManager.Instance.myMailTotalCount.v++;

        mainLobby.UpdateSubMenuBtnNewEffect();

        gameObject.SetActive(false);
    }

    IEnumerator ShowStampPanel()
    {
        // Waits one second after opening so the board is visible before today's stamp lands.
        yield return new WaitForSeconds(1f);

        int dayIndex = 0;

        if (GameManager.Instance.newUserAddedAttendanceReward)
        {
            // Day numbers are 1-based, so day 5 gives index 4. The clamp keeps the index within
            // the 15 cells (0 to 14).
            dayIndex = Mathf.Clamp(GameManager.Instance.newUserAddedAttendanceDay-1, 0, 14);
        }
        else if (GameManager.Instance.comebackAddedAttendanceReward)
        {
            dayIndex = Mathf.Clamp(GameManager.Instance.comebackAddedAttendanceDay-1 , 0, 14);
        }

        dayStampSprite[dayIndex].gameObject.SetActive(true);

        // The animation plays on the Animator of the stamp's parent, so each day cell's parent
        // needs one.
        Animator stampAnimator = dayStampSprite[dayIndex].transform.parent.GetComponent<Animator>();
        stampAnimator.Play("stamp");
    }

    void ClickCloseButton()
    {
        // All three layouts are hidden first; only the third is used below.
        rewardTypeObj1.SetActive(false);
        rewardTypeObj2.SetActive(false);
        rewardTypeObj3.SetActive(false);

        // With no pending stamp there is no new reward to show, so closing just hides the panel.
        if (GameManager.Instance.showNewAddedAttendance == false)
        {
            gameObject.SetActive(false);
            return;
        }

        rewardParentObj.SetActive(true);

        rewardTypeObj3.SetActive(true);

        // An item reward wins over cash. A reward with only a social count gets the empty layout,
        // with no card and the label left unchanged.
        if (rewardItemCode > 0)
        {
            // A fresh card is instantiated under rewardTypeObj3 at 60% scale each time this branch
            // runs.
            GameObject itemCardObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            GameObject temp = Instantiate(itemCardObj) as GameObject;
            temp.transform.parent = rewardTypeObj3.transform;
            temp.transform.localPosition = new Vector3(0f, 72f, 1f);
            temp.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            temp.transform.localRotation = Quaternion.identity;

            bonusItemCard = temp.GetComponent<ItemCardBase>();
            bonusItemCard.MakeCard(rewardItemCode, rewardItemCount, CardBase.UniformType.HOME_PLAYER);

            string itemName = string.Empty;

            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(rewardItemCode);

            // Gold and ball points use count-only texts (514, 515). Other items use text 516,
            // which also takes the item name; the name stays empty when GetBaseItemCard finds no
            // card.
            if (itemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD)
            {
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(514), rewardItemCount);
            }
            else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT)
            {
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(515), rewardItemCount);
            }
            else
            {
                GameManager.BaseItemCard baseItemCard = GameManager.Instance.GetBaseItemCard(rewardItemCode);
                if (baseItemCard != null)
                {
                    itemName = baseItemCard.GetItemName();
                }

                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(516), itemName, rewardItemCount);
            }
        }
        else if (rewardCashCount > 0)
        {
            GameObject itemCardObj = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            GameObject temp = Instantiate(itemCardObj) as GameObject;
            temp.transform.parent = rewardTypeObj3.transform;
            temp.transform.localPosition = new Vector3(0f, 72f, 1f);
            temp.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            temp.transform.localRotation = Quaternion.identity;

            bonusItemCard = temp.GetComponent<ItemCardBase>();
            bonusItemCard.MakeMoneyCard(rewardItemCode, rewardCashCount);

            // Cash uses a money card and text 521, which takes the cash count.
            rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(521), rewardCashCount);
        }

        // Clearing the flag marks today's reward as shown, so a later OpenPanel takes the
        // view-only path. The lobby is then told to refresh its new/comeback state.
        GameManager.Instance.showNewAddedAttendance = false;

        if (GameManager.Instance.mainLobby != null)
        {
            GameManager.Instance.mainLobby.UpdateNew_ComebackUserState();
        }
    }

    #region 신규/복귀유저 리워드 팝업 Open 

    /// <summary>
    /// Day labels wider than maxWidth are squeezed horizontally to fit. labelBaseScale is the
    /// unsqueezed scale captured by InitData.
    /// </summary>
    Vector3 labelBaseScale = Vector3.one;
    float maxWidth = 130f;

    /// <summary>
    /// Dresses the panel in the new-user art, fills the 15 day cells from the new-user reward
    /// table, and records today's reward.
    /// </summary>
    public void Open_NewUser()
    {
        spr_new_comback_title.spriteName = string.Format("Dormant_Title2");
        spr_welcome_back.spriteName = string.Format("Dormant_Character_Field2");
        spr_welcome.spriteName = string.Format("Dormant_Character2_75Scale");
        // MakePixelPerfect resets the sprite to its native size before the 1.25 enlargement, so
        // repeated opens do not compound the scale.
        spr_welcome.MakePixelPerfect();
        spr_welcome.transform.localScale = new Vector3(spr_welcome.transform.localScale.x * 1.25f, spr_welcome.transform.localScale.y * 1.25f, 1f);
        spr_welcome_info_back.spriteName = string.Format("Dormant_Description_Field2");
        label_welcome_text.text = string.Format("신규유저만 누리는 푸짐한 보상!");

        GameManager.NewUser_AddedAttendanceRewardTable table = null;

        // Cells before stampIndex show a stamp, and a pending stamp leaves today out for
        // ShowStampPanel. On day 3 with a stamp pending, cells 0 and 1 are stamped and cell 2
        // follows a second later. With nothing pending, cells 0 to 2 are stamped at once.
        int stampIndex = GameManager.Instance.newUserAddedAttendanceDay;

        if (GameManager.Instance.showNewAddedAttendance)
        {
            // 도장찍기 전이다.
            stampIndex = GameManager.Instance.newUserAddedAttendanceDay - 1;
        }

        for (int i = 0; i < 15; i++)
        {
            if (i < stampIndex)
            {
                dayStampSprite[i].gameObject.SetActive(true);
            }
            else
            {
                dayStampSprite[i].gameObject.SetActive(false);
            }

            // Tables are keyed by 1-based day. A missing row leaves that cell's label and sprites
            // as they were.
            table = GameManager.Instance.GetNewUser_AddedAttendanceRewardTable(i + 1);

            if (table != null)
            {
                dayLabel[i].text = table.itemName;

                Vector3 tempScale = labelBaseScale;
                dayLabel[i].transform.localScale = tempScale;

                // Width is the printed font size times the base x scale. For example, with a base
                // x of 1 and text 195 wide, 195/130 = 1.5, so x becomes about 0.67 and the label
                // spans 130.
                Vector2 currSize = dayLabel[i].font.CalculatePrintedSize(dayLabel[i].text, false, UIFont.SymbolStyle.None) * labelBaseScale.x;

                if (currSize.x > maxWidth)
                {
                    tempScale.x /= (currSize.x / maxWidth);
                }

                dayLabel[i].transform.localScale = tempScale;

                dayRewardSprite[i].spriteName = table.spriteName;
                dayRewardSprite[i].MakePixelPerfect();
                // Pixel-perfect size is applied first and then reduced to 80%, so every open lands
                // on the same size.
                dayRewardSprite[i].transform.localScale *= 0.8f;

                // An empty countName means that day shows no count badge.
                if (table.countName.Length > 0)
                {
                    rewardCountSprite[i].spriteName = table.countName;
                    rewardCountSprite[i].MakePixelPerfect();
                    rewardCountSprite[i].gameObject.SetActive(true);
                }
                else
                {
                    rewardCountSprite[i].gameObject.SetActive(false);
                }
            }
        }

        // Today's reward fills one field set. A positive code of any type other than cash or
        // social point is an item. Cash or social point set their own count. Anything else leaves
        // the fields untouched.
        table = GameManager.Instance.GetNewUser_AddedAttendanceRewardTable(GameManager.Instance.newUserAddedAttendanceDay);

        if (table != null)
        {
            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(table.itemCode);

            if (table.itemCode > 0 && itemType != GameManager.BaseItemCard.ITEM_TYPE.CASH && itemType != GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
            {
                rewardItemCode = table.itemCode;
                rewardItemCount = table.itemCount;
            }
            else
            {
                if (itemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)
                {
                    rewardCashCount = table.itemCount;
                }
                else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                {
                    rewardSocialCount = table.itemCount;
                }
            }
        }

        // Logs the open with group 1 and the current day; the comeback path logs group 2.
        FenretoLogManager.Instance.Event_NewOrComebackUser(1, GameManager.Instance.newUserAddedAttendanceDay);
    }

    /// <summary>
    /// Same steps as Open_NewUser, but with the comeback art, the comeback reward table, and
    /// comebackAddedAttendanceDay.
    /// </summary>
    public void Open_ComebackUser()
    {
        spr_new_comback_title.spriteName = string.Format("Dormant_Title");
        spr_welcome_back.spriteName = string.Format("Dormant_Character_Field");
        spr_welcome.spriteName = string.Format("Dormant_Character_75Scale");
        spr_welcome.MakePixelPerfect();
        spr_welcome.transform.localScale = new Vector3(spr_welcome.transform.localScale.x * 1.25f, spr_welcome.transform.localScale.y * 1.25f, 1f);
        spr_welcome_info_back.spriteName = string.Format("Dormant_Description_Field");
        label_welcome_text.text = string.Format("차구차구에 다시 돌아온걸 환영합니다.");

        GameManager.Comeback_AddedAttendanceRewardTable table = null;

        // Same stamping rule as the new-user path: with a pending stamp, today's cell is left for
        // ShowStampPanel.
        int stampIndex = GameManager.Instance.comebackAddedAttendanceDay;

        if (GameManager.Instance.showNewAddedAttendance)
        {
            // 도장찍기 전이다.
            stampIndex = GameManager.Instance.comebackAddedAttendanceDay - 1;
        }

        for (int i = 0; i < 15; i++)
        {
            if (i < stampIndex)
            {
                dayStampSprite[i].gameObject.SetActive(true);
            }
            else
            {
                dayStampSprite[i].gameObject.SetActive(false);
            }

            table = GameManager.Instance.GetComeback_AddedAttendanceRewardTable(i + 1);

            if (table != null)
            {
                dayLabel[i].text = table.itemName;

                Vector3 tempScale = labelBaseScale;
                dayLabel[i].transform.localScale = tempScale;

                Vector2 currSize = dayLabel[i].font.CalculatePrintedSize(dayLabel[i].text, false, UIFont.SymbolStyle.None) * labelBaseScale.x;

                if (currSize.x > maxWidth)
                {
                    tempScale.x /= (currSize.x / maxWidth);
                }

                dayLabel[i].transform.localScale = tempScale;

                dayRewardSprite[i].spriteName = table.spriteName;
                dayRewardSprite[i].MakePixelPerfect();
                dayRewardSprite[i].transform.localScale *= 0.8f;

                if (table.countName.Length > 0)
                {
                    rewardCountSprite[i].spriteName = table.countName;
                    rewardCountSprite[i].MakePixelPerfect();
                    rewardCountSprite[i].gameObject.SetActive(true);
                }
                else
                {
                    rewardCountSprite[i].gameObject.SetActive(false);
                }
            }
        }

        // Today's comeback reward is sorted into the item, cash or social field by type, as in
        // Open_NewUser.
        table = GameManager.Instance.GetComeback_AddedAttendanceRewardTable(GameManager.Instance.comebackAddedAttendanceDay);

        if (table != null)
        {
            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(table.itemCode);

            if (table.itemCode > 0 && itemType != GameManager.BaseItemCard.ITEM_TYPE.CASH && itemType != GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
            {
                rewardItemCode = table.itemCode;
                rewardItemCount = table.itemCount;
            }
            else
            {
                if (itemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)
                {
                    rewardCashCount = table.itemCount;
                }
                else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                {
                    rewardSocialCount = table.itemCount;
                }
            }
        }

        FenretoLogManager.Instance.Event_NewOrComebackUser(2, GameManager.Instance.comebackAddedAttendanceDay);
    }

    #endregion
}
