/*
 * Runs the time box popup. Open chooses the general or golden box from the shared open count,
 * enables the open button only once the next open time has passed, and fills the reward list from
 * the matching card pack. Update counts down to the next open time with a label and a gauge, and
 * calls Open again when the countdown ends so the buttons refresh. ClickOpen sends the open
 * request; on success, two coroutines play the roulette effect and then show the reward card and
 * popup from the reward fields GameManager holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;
using UnityEngine;

public class TimeBoxPopup : MonoBehaviour
{
    private enum TYPE
    {
        NONE,

        GENERAL,
        GOLDEN,
    }
    /// <summary>
    /// Pack codes looked up through GetMagicBoxCardPack for each box type.
    /// </summary>
    private const int GENERAL_BOX_CODE = 30027;
    private const int GOLDEN_BOX_CODE = 30028;
    /// <summary>
    /// Full gauge scale in x, and the number of minutes that full scale maps to (480 minutes, or 8
    /// hours).
    /// </summary>
    private const int TIME_GAUGE_MAX_WIDTH = 138;
    private const int REWARD_OPEN_MINUTES_MAX = 480;

    private TYPE curType;
    public GameObject generalBG;
    public GameObject goldenBG;
    public ItemCardBase[] rewardList_ItemCards;
    public UILabel rewardList_InfoLabel;
    public UIButton generalOpenBtn;
    public UILabel generalCountLabel;
    public UIButton goldenOpenBtn;
    public GameObject rewardPopup;
    public ItemCardBase rewardItemCard;
    public ItemCardBase rewardItemCard2;
    public GameObject timer;
    public UILabel timer_Label;
    public UISprite timer_Gauge;
    /// <summary>
    /// True from ClickOpen until the reward popup shows, or until a failed request clears it.
    /// </summary>
    private bool bRewardAni;
    public GameObject mouseCover;
    public GameObject luckyBox_RoulettePanel_EF;
    private Animator luckyBox_RoulettePanel_EF_Anim;

    void Awake()
    {
        if (luckyBox_RoulettePanel_EF_Anim == null)
        {
            luckyBox_RoulettePanel_EF_Anim = luckyBox_RoulettePanel_EF.GetComponent<Animator>();
        }
    }

    public void Open()
    {
        // Resets the reward flag and hides the second reward card, the input cover and the
        // roulette effect before choosing the box type.
        bRewardAni = false;
        gameObject.SetActive(true);
        rewardItemCard2.gameObject.SetActive(false);
        mouseCover.SetActive(false);
        luckyBox_RoulettePanel_EF.SetActive(false);

        DateTime now = GameManager.Instance.GetDateTimeNow();
        int compareNextOpenTime = GameManager.Instance.timeBox_nextOpenDataTime.CompareTo(now);

        int packCode = 0;

        if (GameManager.Instance.timeBox_openCount <= TimeBoxMgr.GENERAL_OPEN_MAX)
        {
            //general
            curType = TYPE.GENERAL;
            packCode = GENERAL_BOX_CODE;
            generalBG.SetActive(true);
            goldenBG.SetActive(false);
            generalOpenBtn.gameObject.SetActive(true);
            goldenOpenBtn.gameObject.SetActive(false);

            //cycle remaining time
            if (compareNextOpenTime > 0)
            {
                generalOpenBtn.isEnabled = false;
            }
            else
            {
                generalOpenBtn.isEnabled = true;
            }

            // Counts 1 to 3 pick a localized step text; any other count leaves the label as it
            // was.
            if(GameManager.Instance.timeBox_openCount == 1)
            {
                generalCountLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1311); //1단계
            }
            else if(GameManager.Instance.timeBox_openCount == 2)
            {
                generalCountLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1312); //2단계
            }
            else if(GameManager.Instance.timeBox_openCount == 3)
            {
                generalCountLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1313); //3단계
            }
        }
        else
        {
            //golden
            curType = TYPE.GOLDEN;
            packCode = GOLDEN_BOX_CODE;
            generalBG.SetActive(false);
            goldenBG.SetActive(true);
            generalOpenBtn.gameObject.SetActive(false);
            goldenOpenBtn.gameObject.SetActive(true);

            //cycle remaining time
            if (compareNextOpenTime > 0)
            {
                goldenOpenBtn.isEnabled = false;
            }
            else
            {
                goldenOpenBtn.isEnabled = true;
            }
        }

        //show reward list
        GameManager.MagicBoxCardPack packInfo = GameManager.Instance.GetMagicBoxCardPack(packCode);
        if (packInfo != null)
        {
            int rewardItemCount = 0;
            // Only non-zero item codes are counted.
            for (int i = 0; i < packInfo.item_code.Length; i++)
            {
                if (packInfo.item_code[i] != 0)
                {
                    ++rewardItemCount;
                }
            }
            //카드 종류가 최대 개수보다 많을 경우 안내문구 출력
            if(rewardItemCount > rewardList_ItemCards.Length)
            {
                rewardList_InfoLabel.gameObject.SetActive(true);
            }
            else
            {
                rewardList_InfoLabel.gameObject.SetActive(false);
            }
            for (int x =0; x < rewardList_ItemCards.Length; x++)
            {
                // The first rewardItemCount slots show the item code and count at the same index,
                // and the rest are hidden. For example, 5 rewards with 4 slots fill all 4.
                if (x < rewardItemCount)
                {
                    rewardList_ItemCards[x].gameObject.SetActive(true);
                    rewardList_ItemCards[x].MakeCard(packInfo.item_code[x], packInfo.item_count[x]);
                }
                else
                {
                    rewardList_ItemCards[x].gameObject.SetActive(false);
                }
            }
        }
    }

    void Update()
    {
        DateTime now = GameManager.Instance.GetDateTimeNow();
        int compareNextOpenTime = GameManager.Instance.timeBox_nextOpenDataTime.CompareTo(now);

        // The flag holds the countdown back while the reward animation plays.
        if (compareNextOpenTime > 0 && bRewardAni == false) //팝업 갱신 방지
        {
            timer.SetActive(true);
            DateTime currentTime = GameManager.Instance.GetDateTimeNow();
            DateTime openTime = GameManager.Instance.timeBox_nextOpenDataTime;
            TimeSpan remainTimeSpan = openTime - currentTime;

            if(remainTimeSpan < TimeSpan.Zero)
            {
                return;
            }

            int d = remainTimeSpan.Days;
            string d_str = d.ToString();
            int h = remainTimeSpan.Hours;
            string h_str = h.ToString();
            if(h < 10)
            {
                h_str = "0" + h;
            }
            int m = remainTimeSpan.Minutes;
            string m_str = m.ToString();
            if (m < 10)
            {
                m_str = "0" + m;
            }
            int s = remainTimeSpan.Seconds;
            string s_str = s.ToString();
            if (s < 10)
            {
                s_str = "0" + s;
            }

            string timer_str;
            if (d < 1)
            {
                timer_str = h_str + ":" + m_str + ":" + s_str;
            }
            else
            {
                timer_str = d + "d " + h_str + ":" + m_str + ":" + s_str;
            }

            timer_Label.text = timer_str;

            //bar progress
            float currentMinutes = REWARD_OPEN_MINUTES_MAX - (remainTimeSpan.Hours * 60 + remainTimeSpan.Minutes);
            float gaugeWidth = (currentMinutes / REWARD_OPEN_MINUTES_MAX) * TIME_GAUGE_MAX_WIDTH;
            // More than 8 hours remaining gives a negative width, which is clamped to 0.
            if(gaugeWidth < 0)
            {
                gaugeWidth = 0;
            }
            Vector3 gaugeScale = timer_Gauge.transform.localScale;
            gaugeScale.x = gaugeWidth;
            timer_Gauge.transform.localScale = gaugeScale;
        }
        else
        {
            // Runs once as the countdown ends. Hiding the timer first stops this from repeating,
            // and Open refreshes the button state.
            if (timer.activeSelf == true)
            {                
                timer.SetActive(false);
                Open();
            }
        }
    }

    #region [인스펙터에서 버튼 클릭시 호출 함수들]
    private void ClickOpen()
    {
        // The cover blocks further input until the result arrives; the handler does not read
        // resultValue.
        NetManager.Instance.TimeBoxOpen_Request(ResultTimeBoxOpen);
        mouseCover.SetActive(true);
        bRewardAni = true;
    }

    private void ResultTimeBoxOpen(bool success, int resultValue)
    {
        if (success)
        {
            // Escape is disabled during the animation and enabled again in OpenResultPopup; on
            // failure cover and bRewardAni are reset below.
            EscapeEventManager.Instance.enabledEscapeKey = false;
            luckyBox_RoulettePanel_EF.SetActive(true);            
            luckyBox_RoulettePanel_EF_Anim.Play("UI_LuckyBox_EF_Looping");
            SoundManager.Instance.PlaySound(1394, 0f, 1f, false, 0f, null);

            // Both coroutines start together, but OpenResult fires at 1.5 s and OpenResultPopup at
            // 3 s, so the card appears on the effect before the popup does.
            StartCoroutine("OpenResult");
            StartCoroutine("OpenResultPopup");
        }
        else
        {
            mouseCover.SetActive(false);
            bRewardAni = false;
        }
    }

    public IEnumerator OpenResult()
    {
        // After 1.5 seconds, shows the reward card on the effect, reading the reward code and
        // count from GameManager.
        yield return new WaitForSeconds(1.5f);
        luckyBox_RoulettePanel_EF_Anim.Play("UI_LuckyBox_EF_Pick02");
        GameManager.BaseItemCard.ITEM_TYPE rewardItemType = GameManager.BaseItemCard.GetItemTypeByItemCode(GameManager.Instance.timeBoxOpen_rewardItemCode);
        rewardItemCard2.MakeCard(GameManager.Instance.timeBoxOpen_rewardItemCode, GameManager.Instance.timeBoxOpen_rewardCount);
        rewardItemCard2.gameObject.SetActive(true);
    }

    public IEnumerator OpenResultPopup()
    {        
        yield return new WaitForSeconds(3.0f);
        // Stops the sound started in ResultTimeBoxOpen and clears the flag so Update can show the
        // countdown again.
        SoundManager.Instance.StopSound(1394);
        rewardPopup.SetActive(true);
        bRewardAni = false;
        GameManager.BaseItemCard.ITEM_TYPE rewardItemType = GameManager.BaseItemCard.GetItemTypeByItemCode(GameManager.Instance.timeBoxOpen_rewardItemCode);
        rewardItemCard.MakeCard(GameManager.Instance.timeBoxOpen_rewardItemCode, GameManager.Instance.timeBoxOpen_rewardCount);
        EscapeEventManager.Instance.enabledEscapeKey = true;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void ClickClose()
    {
        Close();
    }

    /// <summary>
    /// Closing the reward popup also closes this popup.
    /// </summary>
    private void ClickRewardClose()
    {
        rewardPopup.SetActive(false);
        Close();
    }
    #endregion
}
