/*
 * Shows a 28-day monthly attendance calendar and a popup for today's reward, driven by
 * GameManager's attendanceDay and its per-day reward tables. OpenPanel runs the one-time InitData,
 * fills each day cell, sets the month and day texts, and stores today's reward in fields split
 * into item, cash and social-point counts. ClickRewardButton reads those fields to build the
 * reward popup, and ClickRewardPopupCloseButton reads them to raise the mail count before handing
 * control back to the lobby. When the panel is opened from the lobby rather than the sub-menu, the
 * ShowStampPanel coroutine stamps today's cell after one second.
 */
using UnityEngine;
using System.Collections;
using System;

public class MonthlyAttendanceCalendarPanel : MonoBehaviour
{

    public MainLobby mainLobby;

    //출석달력 UI 관련
    public UISprite[] dayBgSprite;
    public UISprite[] dayStampSprite;
    public UILabel[] dayLabel;
    public UISprite[] dayRewardSprite;
    public UISprite[] rewardCountSprite;
    public GradeIconForAttendance[] gradeIconForAttendance;

    //출석 보상 팝업
    public GameObject rewardParentObj;
    public GameObject rewardTypeObj1;
    public GameObject rewardTypeObj2;
    public ItemCardBase bonusItemCard;
    public UILabel rewardLabel;
    public UILabel rewardMonthLabel;
    public UILabel[] rewardDayLabel;
    public GameObject lastDayEffectParentObj;
    public GameObject rewardBtn;
    public GameObject closeBtn;

    //출석 보상 정보
    private int rewardItemCode; //보상 아이템 테이블코드(코인, 축구볼, 각종 카드포함)
    /// <summary>
    /// These reward fields keep their values across opens and are overwritten only by the slots
    /// found in today's table.
    /// </summary>
    private int rewardItemCount = 0; //보상 아이템 갯수
    private int rewardCashCount = 0; //캐시아이템 갯수
    private int rewardSocialCount = 0; //소셜포인트 갯수

    //초기화 여부
    private bool bInit;

    //칸 크기 조정을 위한 데이터(숫자에 따라서 조금씩 크기를달리 한다.
    private Vector3 labelBaseScale = Vector3.one;
    /// <summary>
    /// The widest a day's count label may print before its x scale is shrunk to fit.
    /// </summary>
    float maxWidth = 135f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitData()
    {
        // Runs once per component, so later opens neither instantiate the effect again nor record
        // the base scale again.
        if (bInit) return;
        bInit = true;

        //마지막 보상 이펙트
        GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/UI_dayLast_EF");
        if (prefab != null)
        {
            prefab = Instantiate(prefab) as GameObject;
            prefab.transform.parent = lastDayEffectParentObj.transform;
            prefab.transform.localPosition = new Vector3(0, -10, 0);
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localRotation = Quaternion.identity;
            prefab.SetActive(true);
        }

        // All day labels are taken to share dayLabel[0]'s scale. OpenPanel resets each label to
        // this scale before measuring it, so the shrinking never builds up across opens.
        labelBaseScale = dayLabel[0].transform.localScale;
    }

    public void OpenPanel(bool bShowSubMene = false)
    {
        InitData();

        GameManager.MonthlyAttendanceRewardTable rewardTable = null;

        //달력보드 아이콘과 글자를 변경한다.
        for (int i = 0; i < 28; ++i)
        {
            // From the lobby, today's cell is left unstamped so that ShowStampPanel can animate
            // it; from the sub-menu, today is already stamped. For example, attendanceDay 5 stamps
            // indices 0–3 from the lobby and 0–4 from the sub-menu.
            if (i < (bShowSubMene ? GameManager.Instance.attendanceDay : GameManager.Instance.attendanceDay - 1))
            {
                dayStampSprite[i].gameObject.SetActive(true);
            }
            else
            {
                dayStampSprite[i].gameObject.SetActive(false);
            }

            // Tables are looked up by day number 1 to 28. A null table leaves that cell's label,
            // sprite and grade icon as they were.
            rewardTable = GameManager.Instance.GetMonthlyAttendanceRewardTable(i + 1);

            if (rewardTable != null)
            {
                // The cell shows the count from the table's second slot, index 1.
                dayLabel[i].text = string.Format("x{0}", rewardTable.itemCount[1]);

                Vector3 labelScale = labelBaseScale;
                dayLabel[i].transform.localScale = labelScale;
                // Measures the printed width at base scale. For example, a width of 180 against
                // maxWidth 135 divides the x scale by 1.333, to 0.75 of base, so the text prints
                // at about 135.
                Vector2 size = dayLabel[i].font.CalculatePrintedSize(dayLabel[i].text, false, UIFont.SymbolStyle.None) * labelBaseScale.x;
                if (size.x > maxWidth)
                {
                    labelScale.x /= size.x / maxWidth;
                }
                dayLabel[i].transform.localScale = labelScale;

                dayRewardSprite[i].spriteName = rewardTable.spriteName;
                dayRewardSprite[i].MakePixelPerfect();
                dayRewardSprite[i].transform.localScale *= 0.9f;

                // Only grades 0 to 9 get a grade icon; any other value hides it.
                if (rewardTable.grade >= 0 && rewardTable.grade < 10)
                {
                    gradeIconForAttendance[i].gameObject.SetActive(true);
                    gradeIconForAttendance[i].SetGradeIcon(rewardTable.grade);
                }
                else
                {
                    gradeIconForAttendance[i].gameObject.SetActive(false);
                }
            }
        }

        //리워드 설명에 현재월 표시
        DateTime dateTime = GameManager.Instance.GetDateTimeNow();
        // Months 1 to 12 map to localization ids 501 to 512.
        switch (dateTime.Month)
        {
            case 1: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(501); break;
            case 2: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(502); break;
            case 3: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(503); break;
            case 4: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(504); break;
            case 5: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(505); break;
            case 6: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(506); break;
            case 7: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(507); break;
            case 8: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(508); break;
            case 9: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(509); break;
            case 10: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(510); break;
            case 11: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(511); break;
            case 12: rewardMonthLabel.text = GameManager.Instance.GetLocalizationSystemTxt(512); break;
            default: rewardMonthLabel.text = "Month Error!"; break;
        }

        for (int i = 0; i < rewardDayLabel.Length; ++i)
        {
            // Every reward day label shows today's attendance day through text 513.
            rewardDayLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(513), GameManager.Instance.attendanceDay);
        }

        //오늘 출석한 보상 정보
        rewardTable = GameManager.Instance.GetMonthlyAttendanceRewardTable(GameManager.Instance.attendanceDay);
        if (rewardTable != null)
        {
            // Checks the three reward slots. A positive code that is neither cash nor social point
            // becomes the item reward, and a later such slot replaces an earlier one. Cash and
            // social-point slots set their own counts.
            for (int i = 0; i < 3; ++i)
            {
                GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(rewardTable.itemCode[i]);

                if (rewardTable.itemCode[i] > 0 && itemType != GameManager.BaseItemCard.ITEM_TYPE.CASH && itemType != GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                {    //아이템
                    rewardItemCode = rewardTable.itemCode[i];
                    rewardItemCount = rewardTable.itemCount[i];

                }
                else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.CASH)
                {    //캐시
                    rewardCashCount = rewardTable.itemCount[i];
                }
                else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.SOCIAL_POINT)
                {    //소셜포인트
                    rewardSocialCount = rewardTable.itemCount[i];
                }
            }
        }

        //기존에 떠 있던 보상 팝업 닫기
        rewardParentObj.SetActive(false);

        gameObject.SetActive(true);

        // Opened from the sub-menu, the panel only offers a close button. Opened from the lobby,
        // it offers the reward button and plays the stamp.
        if (bShowSubMene)
        {
            closeBtn.SetActive(true);
            rewardBtn.SetActive(false);
        }
        else
        {
            closeBtn.SetActive(false);
            rewardBtn.SetActive(true);
        }

        if (!bShowSubMene)
        {
            //적립하기, 자동 보상은 하지 않도록 한다.
            StartCoroutine(ShowStampPanel());
        }
    }

    private void ClickRewardPopupCloseButton()
    {
        // Closing the reward popup advances the intro tutorial when that tutorial is running.
        if (TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.INTRO)
            TutorialManager.Instance.Progress(false);

        //보상 지급
        if (rewardItemCount > 0)
        {
            GameManager.Instance.myMailTotalCount.v++;
        }
        if (rewardCashCount > 0)
        {
            GameManager.Instance.myMailTotalCount.v++;
        }
        if (rewardSocialCount > 0)
        {
            GameManager.Instance.myMailTotalCount.v++;
        }

        // Refreshes the lobby's sub-menu effect after the mail count changes, then lets the lobby
        // show its pending popups.
        mainLobby.UpdateSubMenuBtnNewEffect();

        //팝업을 띄운다.
        mainLobby.ShowPopups();

        gameObject.SetActive(false);

        //보상팝업을 닫으면 결재 관련 팝업을 띄워본다.
        GameManager.Instance.bCheckEvent_CashItemPayment = true;
    }

    // 스탬프 찍는 캘린더(출석한 날)을 보여준다
    IEnumerator ShowStampPanel()
    {
        //열리고 좀 있다가 출석 도장을 찍는다.
        yield return new WaitForSeconds(1.0f);

        // Clamped to the 28 cells, so attendanceDay 0 stamps index 0 and attendanceDay 30 stamps
        // index 27.
        int dayIndex = Mathf.Clamp(GameManager.Instance.attendanceDay - 1, 0, 27);
        dayStampSprite[dayIndex].gameObject.SetActive(true);
        // The stamp animation lives on the Animator of the cell's parent, which has to exist and
        // have a state named stamp.
        Animator stampAnimator = dayStampSprite[dayIndex].transform.parent.GetComponent<Animator>();
        stampAnimator.Play("stamp");
    }

    //리워드 팝업을 띄운다.
    private void ClickRewardButton()
    {
        // A positive rewardItemCode selects the layout with an item card. Otherwise only the cash
        // and social-point counts are shown, through text 520.
        if (rewardItemCode > 0)
        {
            rewardTypeObj1.SetActive(true);
            rewardTypeObj2.SetActive(false);

            rewardParentObj.SetActive(true);

            //아이템 표기
            GameObject prefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
            // Each call creates a new card object under rewardTypeObj1, and that card becomes
            // bonusItemCard.
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = rewardTypeObj1.transform;
            obj.transform.localPosition = new Vector3(65f, 72f, 1);
            obj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            obj.transform.localRotation = Quaternion.identity;

            bonusItemCard = obj.GetComponent<ItemCardBase>();
            bonusItemCard.MakeCard(rewardItemCode, rewardItemCount, CardBase.UniformType.HOME_PLAYER);

            string itemName = string.Empty;
            //코인, 볼 들인 문구 변경
            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(rewardItemCode);
            // Gold and ball-point rewards use texts 517 and 518, filled with cash, social and item
            // counts. Any other item uses 519, which also takes the item name, left empty when
            // GetBaseItemCard returns null.
            if (itemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD)
            {  //코인 표시
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(517), rewardCashCount, rewardSocialCount, rewardItemCount);
            }
            else if (itemType == GameManager.BaseItemCard.ITEM_TYPE.BALL_POINT)
            {    //볼표시
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(518), rewardCashCount, rewardSocialCount, rewardItemCount);
            }
            else
            {
                GameManager.BaseItemCard itemCard = GameManager.Instance.GetBaseItemCard(rewardItemCode);
                if (itemCard != null)
                {
                    itemName = itemCard.GetItemName();
                }
                rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(519), rewardCashCount, rewardSocialCount, itemName, rewardItemCount);
            }
        }
        else
        {
            rewardTypeObj1.SetActive(false);
            rewardTypeObj2.SetActive(true);

            rewardParentObj.SetActive(true);

            rewardLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(520), rewardCashCount, rewardSocialCount);
        }
    }

    private void ClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
