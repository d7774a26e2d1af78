/*
 * Shows, for each of the 11 players in my team's card list, a bar for their defensive success
 * rate, plus a team average shown with one decimal place. The first open runs InitPanel, which
 * places each player's popup and bar at their mini card's position. It then builds each player's
 * ratio from two record slots: saves for goalkeepers, and pass cuts, tackles, presses and competes
 * for everyone else. StartAnim hides every popup, shows every bar and starts a one-second ease-out
 * that Update uses to fill the bars. ClickCard opens one player's popup, and Update closes it 3
 * seconds later.
 */
using UnityEngine;

public class GameResultDefenseAnalysisPanel : MonoBehaviour {
    public GameResultPanel resultPanel;

    bool bInit = false;
    public UILabel defensePointLabel;
    public UILabel defensePointPercentLabel;

    public GameObject[] playerInfoObj;
    public UILabel[] playerInfoLabel;

    public GameObject[] playerGraphObj;
    public UISprite[] playerGraphSprite;
    public UILabel[] playerGraphLabel;

    /// <summary>
    /// Per player: -1 means the popup is closed; otherwise it holds the Time.time at which Update
    /// closes it.
    /// </summary>
    float[] cardShowTime = new float[11];

    /// <summary>
    /// -1 means no fill animation is running.
    /// </summary>
    float animStartTime = -1;
    float[] graphDestValue = new float[11];

    void Start() {

    }

    void Update() {
        //카드정보 보이는거 타이머
        for (int i = 0; i < 11; ++i) {
            // Only popups with a set deadline that has already passed are closed.
            if (0.0f <= cardShowTime[i] && cardShowTime[i] < Time.time) {
                cardShowTime[i] = -1.0f;
                playerInfoObj[i].SetActive(false);
            }
        }

        //애니메이션
        if (0 <= animStartTime) {
            // Progress from 0 to 1 over one second, clamped so the bars do not overshoot.
            float ratio = Mathf.Min(1.0f, (Time.time - animStartTime) / 1.0f);
            for (int i = 0; i < 11; ++i) {
                if (0 < graphDestValue[i]) {
                    // Ease-out d*(2r - r*r): with a target of 0.5 and r = 0.5 the fill is 0.375,
                    // and at r = 1 it is exactly 0.5. Entries with a target of 0 keep their fill
                    // of 0.
                    playerGraphSprite[i].fillAmount = -graphDestValue[i] * ratio * (ratio - 2);
                }
            }

            if (1.0f <= ratio) {
                animStartTime = -1;
            }
        }
    }

    public void OpenPanel() {
        if (bInit == false) {
            InitPanel();
        }
        StartAnim();
    }

    void InitPanel() {
        bInit = true;

        GameManager gm = GameManager.Instance;

        float totalPointUnitCount = 0;
        int validPointCount = 0;
        for (int i = 0; i < 11; ++i) {
            //포지션 참조
            Vector3 localPos = resultPanel.miniPlayerCard[i].transform.localPosition;
            localPos.z = playerInfoObj[i].transform.localPosition.z;
            playerInfoObj[i].transform.localPosition = localPos;

            localPos.z = playerGraphObj[i].transform.localPosition.z;
            playerGraphObj[i].transform.localPosition = localPos;


            Player player = gm.gamePlayMyTeamCardList[i].player;

            int actionSuccessCount = 0;
            int actionTryCount = 0;
            // Goalkeepers are rated only on saves, so they do take part in the team average.
            if (player.myPositionType == Player.PositionType.GOALKEEPER) {
                //성공 횟수
                playerInfoLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(934),
                                                        player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1],
                                                        player.recordSavingTryCount[0] + player.recordSavingTryCount[1]);

                // Both record slots are added, for successes and for tries.
                actionSuccessCount = player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1];

                actionTryCount = player.recordSavingTryCount[0] + player.recordSavingTryCount[1];
            } else {
                //성공 횟수
                playerInfoLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(933),
                                                        player.recordPassCutSuccessCount[0] + player.recordPassCutSuccessCount[1],
                                                        player.recordPassCutTryCount[0] + player.recordPassCutTryCount[1],
                                                        player.recordTackleSuccessCount[0] + player.recordTackleSuccessCount[1],
                                                        player.recordTackleTryCount[0] + player.recordTackleTryCount[1],
                                                        player.recordPressSuccessCount[0] + player.recordPressSuccessCount[1],
                                                        player.recordPressTryCount[0] + player.recordPressTryCount[1],
                                                        player.recordCompeteSuccessCount[0] + player.recordCompeteSuccessCount[1],
                                                        player.recordCompeteTryCount[0] + player.recordCompeteTryCount[1]);

                // All four defensive actions count with equal weight, e.g. 3 tackles won in 4 plus
                // 1 press won in 4 gives 4/8 = 0.5.
                actionSuccessCount = player.recordPressSuccessCount[0] + player.recordPressSuccessCount[1]
                                   + player.recordTackleSuccessCount[0] + player.recordTackleSuccessCount[1]
                                   + player.recordCompeteSuccessCount[0] + player.recordCompeteSuccessCount[1]
                                   + player.recordPassCutSuccessCount[0] + player.recordPassCutSuccessCount[1];

                actionTryCount = player.recordPressTryCount[0] + player.recordPressTryCount[1]
                               + player.recordTackleTryCount[0] + player.recordTackleTryCount[1]
                               + player.recordCompeteTryCount[0] + player.recordCompeteTryCount[1]
                               + player.recordPassCutTryCount[0] + player.recordPassCutTryCount[1];
            }

            float pointRatio = 0;
            // With no tries, the bar shows "-" and the player is not counted toward the average.
            if (0 < actionTryCount) {
                pointRatio = (float)actionSuccessCount / (float)actionTryCount;
                graphDestValue[i] = pointRatio;
                playerGraphSprite[i].fillAmount = 0;
                // Truncated, so a ratio of 0.999 shows as 99%.
                playerGraphLabel[i].text = string.Format("{0}%", (int)(100.0f * pointRatio));
                ++validPointCount;
            } else {
                graphDestValue[i] = 0;
                playerGraphSprite[i].fillAmount = 0;
                playerGraphLabel[i].text = "-";
            }

            // Adding 0 for a player with no tries has no effect, because validPointCount was not
            // increased for them.
            totalPointUnitCount += pointRatio;
        }

        if (0 < validPointCount) {
            // Mean of the per-player ratios: 1.0, 0.5 and 0.0 give 150 / 3 = 50.0.
            float dispPoint = totalPointUnitCount * 100.0f / (float)validPointCount;
            // A perfect score is shown as 100, without a decimal.
            if (100 <= dispPoint) {
                defensePointLabel.text = "100";
            } else {
                defensePointLabel.text = string.Format("{0:F1}", dispPoint);
            }            
        } else {
            defensePointLabel.text = "-";
        }
    }

    /// <summary>
    /// Every bar is made visible again on each open, and every popup is closed.
    /// </summary>
    void StartAnim() {
        for (int i = 0; i < 11; ++i) {
            cardShowTime[i] = -1.0f;
            playerInfoObj[i].SetActive(false);
            playerGraphObj[i].SetActive(true);
        }

        animStartTime = Time.time;
    }

    /// <summary>
    /// Any valid index opens its popup, goalkeepers included. Opening one closes all the others, so
    /// at most one is visible at a time.
    /// </summary>
    public void ClickCard(int index) {
        if (0 <= index && index < 11) {
            cardShowTime[index] = Time.time + 3.0f;
            playerInfoObj[index].SetActive(true);

            for (int i = 0; i < 11; ++i) {
                if (i != index) {
                    cardShowTime[i] = -1.0f;
                    playerInfoObj[i].SetActive(false);
                }
            }
        }
    }
}
