/*
 * Shows each player's grade point under their mini card, the team average, and a box over the best
 * player's card listing that player's nonzero record counts. Everything is built once, on the
 * first OpenPanel, from GameManager data and from the card positions and best-player index held by
 * resultPanel.
 */
using UnityEngine;

public class GameResultPlayerPointPanel : MonoBehaviour
{
  public GameResultPanel resultPanel;
  private bool bInit = false;

  public UILabel averageLabel;

  public GameObject[] playerInfoObj;
  public UILabel[] playerPointLabel;

  public GameObject mvpInfoObj;
  public UILabel mvpPointLabel;


	void Start () {
	}
	
	void Update () {
	}

  public void OpenPanel() {
    if (!bInit) {
      InitPanel();
    }
  }

  void InitPanel() {
    bInit = true;

    GameManager gameManager = GameManager.Instance;

    float tmpTotal = 0f;
    for (int i = 0; i < GameDefine.MAX_PLAYER; ++i)
    {
      // 選手カードと同じ位置に置く
      Vector3 tmpPos = resultPanel.miniPlayerCard[i].transform.localPosition + new Vector3(0, -42, 0);
      tmpPos.z = playerInfoObj[i].transform.localPosition.z;
      playerInfoObj[i].transform.localPosition = tmpPos;

      // One decimal place each; the raw values, not the rounded texts, feed the average.
      playerPointLabel[i].text = string.Format("{0:F1}", gameManager.myPlayerGradePoint[i]);
      tmpTotal += gameManager.myPlayerGradePoint[i];
    }
    // The average always divides by the full squad size: points 6.0, 7.5 and 6.5 over three
    // players give 6.7.
    averageLabel.text = string.Format("{0:F1}", tmpTotal / GameDefine.MAX_PLAYER);


    // 総合技術点最高のプレイヤー
    int bestPlayerIndex = Mathf.Clamp(resultPanel.avPointBestPlayerIndex, 0, GameDefine.MAX_PLAYER - 1);
    Player player = gameManager.gamePlayMyTeamCardList[bestPlayerIndex].player;

    // Keeps the box's own z, takes x and y from the card, then shifts it 2 left and 8 up.
    Vector3 pos = mvpInfoObj.transform.localPosition;
    pos.x = resultPanel.miniPlayerCard[bestPlayerIndex].gameObject.transform.localPosition.x;
    pos.y = resultPanel.miniPlayerCard[bestPlayerIndex].gameObject.transform.localPosition.y;
    pos += new Vector3(-2, 8, 0);
    mvpInfoObj.transform.localPosition = pos;

    // Each stat with a nonzero total, both record entries summed, adds a line from localization
    // texts 917 to 920 in this order. A newline goes only between lines, so a player with none of
    // these stats gets an empty label.
    string mvpInfo = string.Empty;
    if (player.recordGoalInCount[0] + player.recordGoalInCount[1] > 0) {
      if (mvpInfo.Length > 0)
        mvpInfo += "\n";
      mvpInfo += string.Format(GameManager.Instance.GetLocalizationSystemTxt(917), player.recordGoalInCount[0] + player.recordGoalInCount[1] 
    );
    }
    if (player.recordAssistCount[0] + player.recordAssistCount[1] > 0) {
      if (mvpInfo.Length > 0)
        mvpInfo += "\n";
      mvpInfo += string.Format(GameManager.Instance.GetLocalizationSystemTxt(918), player.recordAssistCount[0] + player.recordAssistCount[1]
    );
    }
    if (player.recordDefenseCount[0] + player.recordDefenseCount[1] > 0) {
      if (mvpInfo.Length > 0)
        mvpInfo += "\n";
      mvpInfo += string.Format(GameManager.Instance.GetLocalizationSystemTxt(919), player.recordDefenseCount[0] + player.recordDefenseCount[1]
    );
    }
    if (player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1] > 0) {
      if (mvpInfo.Length > 0)
        mvpInfo += "\n";
      mvpInfo += string.Format(GameManager.Instance.GetLocalizationSystemTxt(920), player.recordSavingSuccessCount[0] + player.recordSavingSuccessCount[1]
    );
    }

    mvpPointLabel.text = mvpInfo;
  }
}
