/*
 * Drives the half-time screen as a timed sequence of steps tracked by currentStep. Step 1 is an
 * intro that lasts 2 seconds or until a click. Step 2 shows a manager message chosen by the score,
 * with a countdown of about 11 seconds. Step 3 shows the half-time buff result for about 6
 * seconds, and step 4 plays the closing animation. Update advances a step when stepWaitTime
 * passes, and the button handlers advance it early. OpenPanel must be called first, because it
 * saves the time scale and builds the manager bodies. WaitStep3 hides the panel and starts the
 * second half, showing buff effects when a buff was granted.
 */
using UnityEngine;
using System.Collections;

public class HalfTimeBuffPanel : MonoBehaviour
{
    /// <summary>
    /// 1–3 while the panel is shown and 4 once closing; the guards in OpenStep3 and
    /// ClickStep3StartSecondHalfButton use it to stop a step from running twice.
    /// </summary>
    int currentStep;
    public TacticsDockPanel tacticsDockPanel;
    public Animator animator;
    public ManagerBody step1ManagerBody;
    public ManagerBody step2ManagerBody;
    public ManagerBody step3ManagerBody;
    public GameObject backgroundObj;
    public GameObject step1Obj;
    public GameObject step2Obj;
    public GameObject step3Obj;
    public UILabel step2EncourageLabel;
    public UILabel step2ReproveLabel;
    public UILabel step2CountDownLabel;
    public UILabel step3ManagerLabel;
    public UILabel step3BuffLabel;
    public UILabel step3CountDownLabel;
    /// <summary>
    /// Three texts per score result, filled from localization in Start; Random.Range(0, 3) picks
    /// index 0, 1 or 2.
    /// </summary>
    string[] winEncourageText = { string.Empty, string.Empty, string.Empty };
    string[] winReproveText = { string.Empty, string.Empty, string.Empty };
    string[] drawEncourageText = { string.Empty, string.Empty, string.Empty };
    string[] drawReproveText = { string.Empty, string.Empty, string.Empty };
    string[] loseEncourageText = { string.Empty, string.Empty, string.Empty };
    string[] loseReproveText = { string.Empty, string.Empty, string.Empty };
    /// <summary>
    /// Absolute Time.time at which the current step ends; a negative value means no step is
    /// running, so Update does nothing.
    /// </summary>
    float stepWaitTime = -1.0f;
    /// <summary>
    /// The time scale in effect before OpenPanel; WaitStep3 restores it when no buff was granted.
    /// </summary>
    float saveTimeScale = 1.0f;

    void Start()
    {
        winEncourageText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1801),
            GameManager.Instance.GetLocalizationSystemTxt(1802),
            GameManager.Instance.GetLocalizationSystemTxt(1803)
        };
        winReproveText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1804),
        GameManager.Instance.GetLocalizationSystemTxt(1805),
        GameManager.Instance.GetLocalizationSystemTxt(1806)
        };

        drawEncourageText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1807),
        GameManager.Instance.GetLocalizationSystemTxt(1808),
        GameManager.Instance.GetLocalizationSystemTxt(1809)
        };
        drawReproveText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1810),
        GameManager.Instance.GetLocalizationSystemTxt(1811),
        GameManager.Instance.GetLocalizationSystemTxt(1812)
        };

        loseEncourageText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1813),
        GameManager.Instance.GetLocalizationSystemTxt(1814),
        GameManager.Instance.GetLocalizationSystemTxt(1815)
        };
        loseReproveText = new string[] { GameManager.Instance.GetLocalizationSystemTxt(1816),
        GameManager.Instance.GetLocalizationSystemTxt(1817),
        GameManager.Instance.GetLocalizationSystemTxt(1818)
        };
    }

    void Update()
    {
        if (stepWaitTime >= 0.0f)
        {
            // When the deadline passes, the next step opens; step 3 expiring starts the closing
            // sequence as if the start button had been pressed.
            if (stepWaitTime < Time.time)
            {
                if (currentStep == 1)
                {
                    OpenStep2();
                }
                else if (currentStep == 2)
                {
                    OpenStep3();
                }
                else if (currentStep == 3)
                {
                    ClickStep3StartSecondHalfButton();
                }
            }
            else
            {
                if (currentStep == 1)
                {
                    // During step 1, releasing the primary mouse button skips straight to step 2.
                    if (Input.GetMouseButtonUp(0))
                    {// 어떤버튼이든 누르면
                        OpenStep2();
                    }
                }
                if (currentStep == 2)
                {
                    // The countdown is truncated, so with 10.99 s the label shows 10 at once and 0
                    // during the last second before expiry.
                    float t = stepWaitTime - Time.time;
                    int c = (int)t;
                    step2CountDownLabel.text = c.ToString();
                }
                else if (currentStep == 3)
                {
                    float t = stepWaitTime - Time.time;
                    int c = (int)t;
                    step3CountDownLabel.text = c.ToString();
                }
            }
        }
    }

    public void OpenPanel()
    {
        // The panel runs on scaled time, so the time scale is set to the current game speed while
        // it is open.
        saveTimeScale = Time.timeScale;
        Time.timeScale = 1.0f * GameManager.Instance.GetCurrentGameSpeed();
        GameManager.ManagerInfo managerInfo = GameManager.Instance.GetDeckManagerCardInfo();
        if (managerInfo != null)
        {
            int managerIndex = managerInfo.tableOriginCardInfo.index;
            step1ManagerBody.MakeBody(managerIndex);
            step2ManagerBody.MakeBody(managerIndex);
            step3ManagerBody.MakeBody(managerIndex);
            // Only the step 3 manager figure is mirrored.
            step3ManagerBody.FlipX(true);
        }

        OpenStep1();
    }

    void OpenStep1()
    {
        currentStep = 1;
        stepWaitTime = Time.time + 2.0f;
        backgroundObj.SetActive(true);
        step1Obj.SetActive(true);
        step2Obj.SetActive(false);
        step3Obj.SetActive(false);

        animator.Play("HalfTimeBuffPanel_01");
        // The coroutine waits for the length of the state read right after Play.
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        StartCoroutine(WaitStep1(state.length));
    }

    IEnumerator WaitStep1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // If step 2 has already opened, step1Obj is inactive, so the later step 1 animation does
        // not override the step 2 one.
        if (step1Obj.activeSelf == true) // 스킵 막기
        {
            animator.Play("HalfTimeBuffPanel_02");
        }
    }

    void OpenStep2()
    {
        currentStep = 2;
        // Example: opened at Time.time 100.0, the step ends at 110.99 and the countdown runs from
        // 10 to 0.
        stepWaitTime = Time.time + 10.99f;
        // A lead picks the win texts, an equal score picks the draw texts, and anything else picks
        // the lose texts.
        if (GameManager.Instance.myTeamScore.v > GameManager.Instance.enemyTeamScore.v) // 현재 우리팀이 이기고 있는 상황
        {
            step2EncourageLabel.text = winEncourageText[Random.Range(0, 3)];
            step2ReproveLabel.text = winReproveText[Random.Range(0, 3)];
        }
        else if (GameManager.Instance.myTeamScore.v == GameManager.Instance.enemyTeamScore.v) // 현재 비김상태
        {
            step2EncourageLabel.text = drawEncourageText[Random.Range(0, 3)];
            step2ReproveLabel.text = drawReproveText[Random.Range(0, 3)];
        }
        else// 졌음
        {
            step2EncourageLabel.text = loseEncourageText[Random.Range(0, 3)];
            step2ReproveLabel.text = loseReproveText[Random.Range(0, 3)];
        }

        // Calling Update directly fills the countdown label before the step becomes visible,
        // instead of a frame later.
        Update();
        backgroundObj.SetActive(true);
        step1Obj.SetActive(false);
        step2Obj.SetActive(true);
        step3Obj.SetActive(false);
        animator.Play("HalfTimeBuffPanel_03");
    }

    void OpenStep3()
    {
        // Both the timer and the two step 2 buttons lead here, so the guard stops a second call
        // from restarting step 3.
        if (currentStep >= 3)
            return;
        currentStep = 3;

        // 5.99 seconds makes the truncated countdown start at 5.
        float time = 5.99f;
        stepWaitTime = Time.time + time;

        int halfTimeBuffType = GameManager.Instance.battleModeHalfTimeBuffType;
        float halfTimeBuffValue = GameManager.Instance.battleModeHalfTimeBuffValue;
        // With no buff, the manager figure is hidden, the buff line is empty, and the fail
        // animation plays below.
        if (halfTimeBuffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_NONE_BUFF)
        {
            step3ManagerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1819);
            step3BuffLabel.text = string.Empty;
            step3ManagerBody.gameObject.SetActive(false);
        }
        else
        {
            step3ManagerLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1820);
            step3BuffLabel.text = GetHalfTimeBuffText(halfTimeBuffType, (int)halfTimeBuffValue) + " " + GameManager.Instance.GetLocalizationSystemTxt(1821);
        }

        backgroundObj.SetActive(true);
        step1Obj.SetActive(false);
        step2Obj.SetActive(false);
        step3Obj.SetActive(true);

        if (halfTimeBuffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_NONE_BUFF)
        {
            animator.Play("HalfTimeBuffPanel_04_fail");
        }
        else
        {
            animator.Play("HalfTimeBuffPanel_04");
        }
    }

    /// <summary>
    /// Formats the text for a buff type with buffValue inserted; any type not listed returns an
    /// empty string.
    /// </summary>
    public static string GetHalfTimeBuffText(int buffType, int buffValue)
    {
        string text = string.Empty;
        if (buffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_ALL_TEAM_SUBSTANCE_APPEARANCE) // 팀선수 능력치 buffValue % 증가
        {
            text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1822), buffValue);
        }
        else if (buffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_ALL_APPEARANCE)
        {
            text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1823), buffValue);
        }
        else if (buffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_DEFAULT_PLUS_PERFECTSTART_BALL)
        {
            text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1824), buffValue);
        }
        else if (buffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_ALL_TEAM_PASS_AND_PENALTY_KICK)
        {
            text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1825), buffValue);
        }
        return text;
    }

    /// <summary>
    /// Both step 2 choices lead to step 3 in the same way.
    /// </summary>
    void ClickStep2EncourageButton()
    {
        OpenStep3();
    }

    void ClickStep2ReproveButton()
    {
        OpenStep3();
    }

    void ClickStep3StartSecondHalfButton()
    {
        // The timer or the button can trigger closing, and this guard makes it run only once.
        if (currentStep >= 4)
            return;

        currentStep = 4;
        if (GameManager.Instance.battleModeHalfTimeBuffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_NONE_BUFF)
        {
            animator.Play("HalfTimeBuffPanel_05_fail");
        }
        else
        {
            animator.Play("HalfTimeBuffPanel_05");
        }

        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        StartCoroutine(WaitStep3(state.length));
    }

    /// <summary>
    /// Waits for the closing animation, then hides every part of the panel. With no buff, the saved
    /// time scale is restored and the second half starts at once. Otherwise it starts with other
    /// settings, then after 0.1 s the buff banner is shown. Effects are attached for 2 seconds to
    /// the first 11 entries of the user's team card list. Finally the referee and announcement are
    /// shown and, if a UI manager exists, the attack arrow.
    /// </summary>
    IEnumerator WaitStep3(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        backgroundObj.SetActive(false);
        step1Obj.SetActive(false);
        step2Obj.SetActive(false);
        step3Obj.SetActive(false);
        if (GameManager.Instance.battleModeHalfTimeBuffType == (int)GameManager.BattleModeHalfTimeBuffType.BATTLE_MODE_HALF_TIME_NONE_BUFF)
        {
            Time.timeScale = saveTimeScale;
            GameManager.Instance.m_MiniMapPlay.StartSecondHalf(false, true, 2.0f, true);
        }
        else
        {
            GameManager.Instance.m_MiniMapPlay.StartSecondHalf(false, false, 4.0f, false);
            yield return new WaitForSeconds(0.1f);
            tacticsDockPanel.ShowBuff(GetHalfTimeBuffText((int)GameManager.Instance.battleModeHalfTimeBuffType, (int)GameManager.Instance.battleModeHalfTimeBuffValue));

            GameObject halfTimeEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/HalfTimeBuff_EF");
            GameObject[] newEffects = new GameObject[11];
            for (int n = 0; n < 11; n++)
            {
				// Each effect is placed on the player's mini object with a local position of zero,
				// unit scale and identity rotation, so it sits on the player.
				newEffects[n] = Instantiate(halfTimeEffect) as GameObject;
				newEffects[n].transform.parent = GameManager.Instance.gamePlayMyTeamCardList[n].player.miniPlayerObj.transform;
				newEffects[n].transform.localPosition = Vector3.zero;
				newEffects[n].transform.localScale = Vector3.one;
				newEffects[n].transform.localRotation = Quaternion.identity;
            }

            SoundManager.Instance.PlaySound(1116);

            yield return new WaitForSeconds(2.0f);

            for (int n = 0; n < 11; n++)
            {
                Destroy(newEffects[n]);
                newEffects[n] = null;
            }

            GameManager.Instance.m_MiniMapPlay.ShowStartSecondHalfRefereeAndAnnounce();
            if (GameManager.Instance.uiManagerComp != null) GameManager.Instance.uiManagerComp.ShowAttackArrow();
        }
    }
}
