/*
 * Builds a weekly popup that shows one player card for each day from Monday to Sunday of the
 * current week and highlights today. Awake fills the column x positions, works out the week's
 * dates, matches each date to a wish-card pack by start day, creates the cards and lays out the
 * day labels and today's marker. This order matters, because each step reads the arrays filled by
 * the one before it. When there are too few packs or a day has no matching code, ClosePopUp hides
 * the popup and, if a MainLobby is found, lets it show its popups.
 */
using ChaGuPacketLib.PktStruct;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using System;

public class ThisWeekWishCardPopup : MonoBehaviour
{
    public Transform carBaseObjectParent;
    public Transform selectCardSprite;
    public Transform selectDaysSprite;
    public Transform effectParent;
    public UISprite[] daysTextSprite = new UISprite[7];
    public UILabel titleDuration;
    public MainLobby mainLobbyclass;

    /// <summary>
    /// Current time from GameManager, read once in Awake.
    /// </summary>
    DateTime todayTimedate;
    /// <summary>
    /// Column of today, from 0 for Monday to 6 for Sunday.
    /// </summary>
    int todayIndex;

    DateTime[] dateTimeList = new DateTime[7];
    float[] standardX = new float[7];
    /// <summary>
    /// Card code for each day. Days left unmatched keep the default 0, which SetCardIndex treats as
    /// missing.
    /// </summary>
    int[] showCardIndex = new int[7];
    CardBase[] cardBaseClass = new CardBase[7];

    DateTime mondayDate;

    void Awake()
    {
        //move standardheight to -450
        float lowx = -450.0f;
        //moveheight section value 150
        float section = 150.0f;

        // Column x is -450 + 150 * i, giving -450, -300, -150, 0, 150, 300 and 450.
        for (int i = 0; i < 7; i++)
            standardX[i] = lowx + (section * i);


        todayTimedate = GameManager.Instance.GetDateTimeNow();

        SetDateList();
        SetCardIndex();
        CreateCardObject();

        SetUI();
    }

    void Start()
    {
        // Runs after Awake, so a ClosePopUp called during Awake looks the lobby up itself.
        mainLobbyclass = transform.parent.FindChild("MainLobbyRoot").GetComponent<MainLobby>();

        if (mainLobbyclass == null)
        Debug.Log("메인로비 Null");
    }

    void SetUI()
    {
        //set dayText
        for (int i = 0; i < 7; i++)
        {
            // Day labels share the card columns. Today's label switches to the _Yellow sprite; for
            // example, Wednesday (index 2) uses Wish_Popup_Day03_Yellow.
            daysTextSprite[i].transform.localPosition = new Vector3(standardX[i], 45, 0);
            
            if (i == todayIndex)
                daysTextSprite[i].spriteName = "Wish_Popup_Day0" + (i + 1) + "_Yellow";
            else
                daysTextSprite[i].spriteName = "Wish_Popup_Day0" + (i + 1);
        }

        // Local positions are set from the local column values, like the day labels.
        selectCardSprite.localPosition = new Vector3(standardX[todayIndex], -84, 0);
        selectDaysSprite.localPosition = new Vector3(standardX[todayIndex], 46, 0);

        //set effect
        GameObject effectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/SelectUniform_EF");

        if (effectPrefab != null)
        {
            // The effect is created only when the prefab loads. Its parent is moved to today's
            // column shifted 104 to the left, for example -300 - 104 = -404 on a Wednesday.
            effectPrefab = Instantiate(effectPrefab) as GameObject;
            effectPrefab.transform.parent = effectParent;
            effectPrefab.transform.localPosition = Vector3.zero;
            effectPrefab.transform.localScale = Vector3.one;
            effectPrefab.transform.localRotation = Quaternion.identity;
            effectParent.localPosition = new Vector3(standardX[todayIndex] - 104, -43, -200);
            effectParent.localScale = new Vector3(0.65f, 0.65f, 0.65f);
        }
    }

    void SetCardIndex()
    {
        // Fewer than seven packs closes the popup and skips the matching below.
        if(GameManager.Instance.m_WishCardPackList.Count < 7)
        {
            ClosePopUp();
            return;
        }

        for (int i = 0; i < 7; i++)
        {
            // Every pack is checked for each day, so when several packs start on the same date,
            // the last one in the list wins.
            foreach (EVENT_INFO.OPEN_PLAYER_PACK eventInfo in GameManager.Instance.m_WishCardPackList)
            {
                // Only the calendar date is compared, so the time of day in mondayDate and in the
                // pack start has no effect.
                if (dateTimeList[i].Year != eventInfo.m_tStartDate.Year)
                    continue;

                if (dateTimeList[i].Month != eventInfo.m_tStartDate.Month)
                    continue;

                if (dateTimeList[i].Day != eventInfo.m_tStartDate.Day)
                    continue;

                showCardIndex[i] = eventInfo.m_nCode;
            }
        }

        // Any day still at 0, or holding any non-positive code, closes the popup; the codes after
        // it are not logged.
        foreach(int codeEventInfo in showCardIndex)
        {
            if(codeEventInfo <= 0)
            {
                ClosePopUp();
                return;
            }

            Debug.Log(codeEventInfo);
        }
    }

    void SetDateList()
    {
        //offset - bottom
        switch (todayTimedate.DayOfWeek)
        {
            case DayOfWeek.Monday:
                mondayDate = todayTimedate;
                todayIndex = 0;
                break;

            case DayOfWeek.Tuesday:
                mondayDate = todayTimedate.AddDays(-1);
                todayIndex = 1;
                break;

            case DayOfWeek.Wednesday:
                mondayDate = todayTimedate.AddDays(-2);
                todayIndex = 2;
                break;

            case DayOfWeek.Thursday:
                mondayDate = todayTimedate.AddDays(-3);
                todayIndex = 3;
                break;

            case DayOfWeek.Friday:
                mondayDate = todayTimedate.AddDays(-4);
                todayIndex = 4;
                break;

            case DayOfWeek.Saturday:
                mondayDate = todayTimedate.AddDays(-5);
                todayIndex = 5;
                break;

            case DayOfWeek.Sunday:
                mondayDate = todayTimedate.AddDays(-6);
                todayIndex = 6;
                break;
        }

        // Fills Monday to Sunday; the time of day of todayTimedate carries into every entry.
        for (int i = 0; i < 7; i++)
        {
            dateTimeList[i] = mondayDate.AddDays(i);
        }

        foreach (DateTime dateTime in dateTimeList)
        {
            Debug.Log(dateTime);
        }

        // The title shows the first and last date of the week as month and day.
        titleDuration.text = string.Format("{0}월 {1}일 ~ {2}월 {3}일",dateTimeList[0].Month, dateTimeList[0].Day, dateTimeList[6].Month, dateTimeList[6].Day);
    }

    void CreateCardObject()
    {
        GameObject cardBase = Resource.Load<GameObject>("Prefabs/CardBaseObject");
        GameObject cardBaseGameObj = null;

        // Without the prefab, no cards are made and cardBaseClass stays empty.
        if (cardBase == null)
        {
            return;
        }

        int currentUniform = GameManager.Instance.GetMyCurrentEquipUniformCode();

        for (int i = 0; i < 7; i++)
        {
            cardBaseGameObj = Instantiate(cardBase) as GameObject;
            cardBaseGameObj.transform.parent = carBaseObjectParent;
            cardBaseGameObj.transform.localScale = new Vector3(0.51f,0.51f,0.51f);
            cardBaseGameObj.transform.localRotation = Quaternion.identity;
            cardBaseGameObj.transform.localPosition = new Vector3(standardX[i], -83, 0);
            // Each card object is named by its column index, from 0 to 6.
            cardBaseGameObj.transform.name = i.ToString();

            //이벤트카드배열
            cardBaseClass[i] = cardBaseGameObj.GetComponent<CardBase>();
            // Every card uses the player's equipped uniform code; the other arguments are fixed.
            cardBaseClass[i].MakePlayerCard(showCardIndex[i], 1, 0, currentUniform, false, 0f, 0);
        }
    }

    void ClosePopUp()
    {
        // Looks up the lobby if Start has not set it yet, searching for MainLobbyRoot as a child
        // of this object's parent.
        if (mainLobbyclass == null)
            mainLobbyclass = transform.parent.FindChild("MainLobbyRoot").GetComponent<MainLobby>();

        gameObject.SetActive(false);

        // ShowPopups is skipped when no MainLobby component was found.
        if(mainLobbyclass != null)
        {
            mainLobbyclass.ShowPopups();
        }
    }
}
