/*
 * Drives the lobby time box icon each frame from GameManager's open count and next open time.
 * Update picks one of four states: general or golden, by whether the open count has passed
 * GENERAL_OPEN_MAX, and waiting or ready, by whether the next open time is still ahead.
 * ChangeState plays the matching animation only when the state changes. While the timer object is
 * shown, Update also writes the remaining time into the label, and clicking the box opens
 * TimeBoxPopup.
 */
using System;
using UnityEngine;

public class TimeBoxMgr : MonoBehaviour
{
    /// <summary>
    /// Open counts up to and including this value use the general box; TimeBoxPopup reads the same
    /// value.
    /// </summary>
    public static int GENERAL_OPEN_MAX = 3;
    //time box state
    public enum STATE
    {
        NONE,

        GENERAL_IDLE,
        GENERAL_FULL,
        GOLDEN_APPEAR,
        GOLDEN_IDLE,
    }
    public GameObject timeBox;
    public Animator timeBox_Animator;
    public GameObject remainTimerObj;
    public UILabel remainTimerLabel;
    public TimeBoxPopup timeBoxPopup;

    /// <summary>
    /// Starts at NONE, the enum default, so the first Update always runs ChangeState's switch.
    /// </summary>
    [NonSerialized]
    public STATE curState;

    void Awake()
    {
        if (timeBox_Animator == null)
        {
            timeBox_Animator = timeBox.GetComponent<Animator>();
        }
    }

    void Update()
    {
        DateTime now = GameManager.Instance.GetDateTimeNow();
        // Positive when the next open time is still in the future.
        int compareNextOpenTime = GameManager.Instance.timeBox_nextOpenDataTime.CompareTo(now);

        //time box current openable state
        if (GameManager.Instance.timeBox_openCount <= GENERAL_OPEN_MAX)
        {
            //general
            //3cycle until golden appear
            if (compareNextOpenTime > 0)
            {
                //not full state
                ChangeState(STATE.GENERAL_IDLE);
            }
            else
            {
                //full state
                ChangeState(STATE.GENERAL_FULL);
            }
        }
        else
        {
            //golden
            if (compareNextOpenTime > 0)
            {
                ChangeState(STATE.GOLDEN_APPEAR);
            }
            else
            {
                ChangeState(STATE.GOLDEN_IDLE);
            }
        }


        //timer
        if (remainTimerObj.activeSelf == true)
        {
            DateTime currentTime = GameManager.Instance.GetDateTimeNow();
            DateTime openTime = GameManager.Instance.timeBox_nextOpenDataTime;
            TimeSpan remainTimeSpan = openTime - currentTime;

            // A time already past leaves the last label text in place.
            if (remainTimeSpan < TimeSpan.Zero)
            {
                return;
            }

            int d = remainTimeSpan.Days;
            string d_str = d.ToString();
            int h = remainTimeSpan.Hours;
            string h_str = h.ToString();
            if (h < 10)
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
            // For example, 1 day 2 h 5 m 9 s shows as 1d 02:05:09, while 3 h 4 m 5 s shows as
            // 03:04:05. Hours, minutes and seconds are zero-padded to two digits.
            if (d < 1)
            {
                timer_str = h_str + ":" + m_str + ":" + s_str;
            }
            else
            {
                timer_str = d + "d " + h_str + ":" + m_str + ":" + s_str;
            }

            remainTimerLabel.text = timer_str;
        }
    }

    void ChangeState(STATE newState)
    {
        // Skipping an unchanged state keeps Play from restarting the animation every frame.
        if(curState == newState)
            {
            return;
            }
        curState = newState;
        switch (curState)
        {
            // The general waiting state and the golden appear state show the countdown; the two
            // ready states hide it.
            case STATE.GENERAL_IDLE:
                timeBox_Animator.Play("UI_Global_TimeBox01_Empty");
                remainTimerObj.SetActive(true);
                break;
            case STATE.GENERAL_FULL:
                timeBox_Animator.Play("UI_Global_TimeBox01_Full");
                remainTimerObj.SetActive(false);
                break;
            case STATE.GOLDEN_APPEAR:
                timeBox_Animator.Play("UI_Global_TimeBox02_Appear");
                remainTimerObj.SetActive(true);
                break;
            case STATE.GOLDEN_IDLE:
                timeBox_Animator.Play("UI_Global_TimeBox02_Looping");
                remainTimerObj.SetActive(false);
                break;
        }
    }

    #region [인스펙터에서 버튼 클릭시 호출 함수들]
    private 
        void ClickTimeBox()
    {
        timeBoxPopup.Open();
    }

    #endregion
}
