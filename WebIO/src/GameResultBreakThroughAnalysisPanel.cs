/*
 * Shows, for each of the 11 players in my team's card list, a bar for their breakthrough success
 * rate, plus a team average. On the first open, InitPanel places each player's popup and bar at
 * their mini card's position. It then adds up press and tackle breakthrough successes and tries
 * over two record slots, and caches each outfield player's ratio as a target fill. StartAnim hides
 * every popup and starts a one-second ease-out that Update uses to grow the bars toward those
 * targets. ClickCard opens one player's popup, and Update closes it after 3 seconds.
 */
using UnityEngine;

public class GameResultBreakThroughAnalysisPanel : MonoBehaviour {
    public GameResultPanel resultPanel;

    bool bInit = false;
    public UILabel breakthroughPointLabel;
    public UILabel breakthroughPointPercentLabel;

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
    /// -1 means no bar animation is running.
    /// </summary>
    float animStartTime = -1;
    float[] graphDestValue = new float[11];

    void Start() {

    }

    void Update() {
        //카드정보 보이는거 타이머
        for (int i = 0; i < 11; ++i) {
            // Only popups with a set deadline that has passed are closed.
            if (0.0f <= cardShowTime[i] && cardShowTime[i] < Time.time) {
                cardShowTime[i] = -1.0f;
                playerInfoObj[i].SetActive(false);
            }
        }

        //애니메이션
        if (0 <= animStartTime) {
            // Progress from 0 to 1 over one second, clamped once it is finished.
            float ratio = Mathf.Min(1.0f, (Time.time - animStartTime) / 1.0f);
            for (int i = 0; i < 11; ++i) {
                if (0 < graphDestValue[i]) {
                    // Quadratic ease-out d*(2r - r*r): with a target of 0.8 and r = 0.5 the fill
                    // is 0.6, and at r = 1 it reaches 0.8. Bars with a target of 0 are skipped and
                    // stay empty.
                    playerGraphSprite[i].fillAmount = -graphDestValue[i] * ratio * (ratio - 2);
                }
            }

            // The animation stops only after a frame has drawn the full target value.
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
            // Goalkeepers get a hidden bar, and they add nothing to the total or the count, so
            // they are left out of the team average.
            if (player.myPositionType == Player.PositionType.GOALKEEPER) {
                //얘는 밤싸함은 무시
                graphDestValue[i] = 0;
                playerGraphSprite[i].fillAmount = 0;
                playerGraphLabel[i].text = "-";

                playerGraphObj[i].SetActive(false);
            } else {
                //성공 횟수
                playerInfoLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(936),
                                                        player.recordPressBreakThroughSuccessCount[0] + player.recordPressBreakThroughSuccessCount[1],
                                                        player.recordPressBreakThroughTryCount[0] + player.recordPressBreakThroughTryCount[1],
                                                        player.recordTackleBreakThroughSuccessCount[0] + player.recordTackleBreakThroughSuccessCount[1],
                                                        player.recordTackleBreakThroughTryCount[0] + player.recordTackleBreakThroughTryCount[1]);

                actionSuccessCount = player.recordPressBreakThroughSuccessCount[0] + player.recordPressBreakThroughSuccessCount[1]
                                   + player.recordTackleBreakThroughSuccessCount[0] + player.recordTackleBreakThroughSuccessCount[1];

                actionTryCount = player.recordPressBreakThroughTryCount[0] + player.recordPressBreakThroughTryCount[1]
                               + player.recordTackleBreakThroughTryCount[0] + player.recordTackleBreakThroughTryCount[1];

                float pointRatio = 0;
                if (0 < actionTryCount) {
                    pointRatio = (float)actionSuccessCount / (float)actionTryCount;
                    graphDestValue[i] = pointRatio;
                    playerGraphSprite[i].fillAmount = 0;
                    // The percentage is truncated, so 2 successes in 3 tries shows 66%.
                    playerGraphLabel[i].text = string.Format("{0}%", (int)(100.0f * pointRatio));
                    ++validPointCount;
                } else {
                    graphDestValue[i] = 0;
                    playerGraphSprite[i].fillAmount = 0;
                    playerGraphLabel[i].text = "-";
                }

                // Players with no tries add 0 here but are not counted, so they also do not affect
                // the average.
                totalPointUnitCount += pointRatio;
            }
        }

        if (0 < validPointCount) {
            // Average of the per-player ratios, not total successes over total tries: 1/1 and 0/3
            // give (1.0 + 0) / 2 * 100 = 50.0, not 25.
            float dispPoint = totalPointUnitCount * 100.0f / (float)validPointCount;
            // A full score is shown as 100, not 100.0.
            if (100 <= dispPoint) {
                breakthroughPointLabel.text = "100";
            } else {
                breakthroughPointLabel.text = string.Format("{0:F1}", dispPoint);
            }            
        } else {
            breakthroughPointLabel.text = "-";
        }
    }

    /// <summary>
    /// Fill amounts are not reset here; at the first Update frame the ratio is near 0, so the bars
    /// restart from empty.
    /// </summary>
    void StartAnim() {
        for (int i = 0; i < 11; ++i) {
            cardShowTime[i] = -1.0f;
            playerInfoObj[i].SetActive(false);
        }

        animStartTime = Time.time;
    }

    /// <summary>
    /// Out-of-range indexes are ignored, and only the clicked popup stays open.
    /// </summary>
    public void ClickCard(int index) {
        if (0 <= index && index < 11) {

            //골게퍼 눌렀으면 원상복구
            if (GameManager.Instance.gamePlayMyTeamCardList[index].player.myPositionType == Player.PositionType.GOALKEEPER) {
                return;
            }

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
