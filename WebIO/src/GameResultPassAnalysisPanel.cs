/*
 * Shows each squad player's pass success rate as a fill graph over their mini card on the result
 * screen, plus a team pass score. OpenPanel builds the texts and target fills once through
 * InitPanel, and StartAnim restarts the graph animation on every open. Update reads the shared
 * animStartTime and graphDestValue to grow the fills over one second. ClickCard opens one player's
 * detail box for three seconds; cardShowTime holds each box's hide time, which Update checks every
 * frame.
 */
using UnityEngine;

public class GameResultPassAnalysisPanel : MonoBehaviour {
  public GameResultPanel resultPanel;
  private bool bInit = false;

  public UILabel passPointLabel;
  public UILabel passPointPercentLabel;
  public GameObject[] playerInfoObj;
  public UILabel[] playerInfoLabel;
  public GameObject[] playerGraphObj;
  public UISprite[] playerGraphSprite;
  public UILabel[] playerGraphLabel;

  /// <summary>
  /// Time at which each player's detail box is hidden again; -1 means no box is on a timer.
  /// </summary>
  private float[] cardShowTime = new float[GameDefine.MAX_PLAYER];
  /// <summary>
  /// Time the fill animation started, or -1 when no animation is running.
  /// </summary>
  private float animStartTime = -1f;
  /// <summary>
  /// Target fill per player, the success ratio 0..1; 0 marks a player with no pass tries, whose
  /// graph Update leaves untouched.
  /// </summary>
  private float[] graphDestValue = new float[GameDefine.MAX_PLAYER];

	void Start () {
	}
	
	void Update () {
    for (int i = 0; i < GameDefine.MAX_PLAYER; ++i)
    {
      // Resetting to -1 makes the hide run once per click instead of on every later frame.
      if (cardShowTime[i] >= 0f && cardShowTime[i] < Time.time) {
        cardShowTime[i] = -1f;
        playerInfoObj[i].SetActive(false);
      }
    }

    if (animStartTime >= 0f)
    {
      // Progress f runs from 0 to 1 over one second and then stays at 1.
      float f = Mathf.Min(1f, (Time.time - animStartTime) / 1f);
      for (int i = 0; i < GameDefine.MAX_PLAYER; ++i)
      {
        if (graphDestValue[i] > 0f) {
          // Ease-out curve d(2f - f²): fast at first, slowing to exactly d at f = 1; e.g. d = 0.8
          // at f = 0.5 gives 0.6.
          playerGraphSprite[i].fillAmount = -graphDestValue[i] * f * (f - 2f);
        }
      }

      if (f >= 1f) {
        animStartTime = -1f;
      }
    }
  }

  /// <summary>
  /// Texts and positions are built only on the first open; the fill animation replays on every
  /// open.
  /// </summary>
  public void OpenPanel() {
    if (!bInit) {
      InitPanel();
    }
    StartAnim();
  }

  void InitPanel() {
    bInit = true;

    GameManager gameManager = GameManager.Instance;

    float totalPassPercent = 0f;
    int totalPassCount = 0;

    for (int i = 0; i < GameDefine.MAX_PLAYER; ++i)
    {
      // 選手カードと同じ位置に置く
      Vector3 tmpPos = resultPanel.miniPlayerCard[i].transform.localPosition;
      // Only x and y come from the card; each object keeps its own z.
      tmpPos.z = playerInfoObj[i].transform.localPosition.z;
      playerInfoObj[i].transform.localPosition = tmpPos;
      tmpPos.z = playerGraphObj[i].transform.localPosition.z;
      playerGraphObj[i].transform.localPosition = tmpPos;

      Player player = gameManager.gamePlayMyTeamCardList[i].player;

      // Each of the four pass kinds gives a success/try pair, both record entries summed, filled
      // into localization text 921 in this order.
      playerInfoLabel[i].text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(921),
                        player.recordLongPassSuccessCount[0] + player.recordLongPassSuccessCount[1], player.recordLongPassTryCount[0] + player.recordLongPassTryCount[1],
                        player.recordShortPassSuccessCount[0] + player.recordShortPassSuccessCount[1], player.recordShortPassTryCount[0] + player.recordShortPassTryCount[1],
                        player.recordThroughPassSuccessCount[0] + player.recordThroughPassSuccessCount[1], player.recordThroughPassTryCount[0] + player.recordThroughPassTryCount[1],
                        player.recordCrossPassSuccessCount[0] + player.recordCrossPassSuccessCount[1], player.recordCrossPassTryCount[0] + player.recordCrossPassTryCount[1]
      );

      int successCount = player.recordLongPassSuccessCount[0] + player.recordLongPassSuccessCount[1] + player.recordShortPassSuccessCount[0] + player.recordShortPassSuccessCount[1]
                        + player.recordThroughPassSuccessCount[0] + player.recordThroughPassSuccessCount[1] + player.recordCrossPassSuccessCount[0] + player.recordCrossPassSuccessCount[1];
      int tryCount = player.recordLongPassTryCount[0] + player.recordLongPassTryCount[1] + player.recordShortPassTryCount[0] + player.recordShortPassTryCount[1]
                        + player.recordThroughPassTryCount[0] + player.recordThroughPassTryCount[1] + player.recordCrossPassTryCount[0] + player.recordCrossPassTryCount[1];

      float passPercent = 0f;
      // Players with no tries show "-" and are left out of the team average.
      if (tryCount > 0) {
        passPercent = (float)successCount / (float)tryCount;
        graphDestValue[i] = passPercent;
        playerGraphSprite[i].fillAmount = 0f;
        // The percent is truncated, not rounded: 0.666 shows as 66%.
        playerGraphLabel[i].text = string.Format("{0}%", (int)(passPercent * 100f));
        ++totalPassCount;
      }
      else {
        graphDestValue[i] = 0f;
        playerGraphSprite[i].fillAmount = 0f;
        playerGraphLabel[i].text = "-";
      }

      totalPassPercent += passPercent;
    }

    if (totalPassCount > 0)
    {
      // Mean of the per-player ratios, not of all passes: ratios 0.5 and 1.0, with the other
      // players having no tries, give 150 / 2 = 75.0.
      float passPoint = totalPassPercent * 100f / (float)totalPassCount;
      // A perfect score shows as "100" rather than "100.0".
      if (passPoint >= 100f)
        passPointLabel.text = "100";
      else
        passPointLabel.text = string.Format("{0:F1}", passPoint);
    }
    else
    {
      passPointLabel.text = "-";
    }
  }

  void StartAnim()
  {
    // Fills need no reset here, since the first Update frame computes them from f near 0.
    for (int i = 0; i < GameDefine.MAX_PLAYER; ++i) {
      cardShowTime[i] = -1f;
      playerInfoObj[i].SetActive(false);
      playerGraphObj[i].SetActive(true);
    }

    animStartTime = Time.time;
  }

  public void ClickCard(int index)
  {
    // Shows the clicked player's box for three seconds and closes the others, so at most one is
    // open; an out-of-range index does nothing.
    if (index >= 0 && index < GameDefine.MAX_PLAYER)
    {
      cardShowTime[index] = Time.time + 3.0f;
      playerInfoObj[index].SetActive(true);

      for (int i = 0; i < GameDefine.MAX_PLAYER; ++i)
      {
        if (i != index) {
          cardShowTime[i] = -1f;
          playerInfoObj[i].SetActive(false);
        }
      }
    }
  }
}
