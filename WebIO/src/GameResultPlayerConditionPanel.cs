/*
 * Places a condition icon 42 units under each player's mini card on the result screen, once, on
 * the first OpenPanel; the sprite name is the fixed prefix plus a suffix picked by the player's
 * condition value.
 */
using UnityEngine;

public class GameResultPlayerConditionPanel : MonoBehaviour
{
  public GameResultPanel resultPanel;
  private bool bInit = false;

  public GameObject[] playerInfoObj;
  public UISprite[] playerConditionSprite;

  private string sz_img_Condition = "Card_icon_condition_";
  private string[] szCondition = { "A01", "B01", "C01", "D01", "E01" };


void Awake ()
{
}

public void OpenPanel ()
{
  if (!bInit) {
    InitPanel();
  }
}


  void InitPanel() {
    bInit = true;


    GameManager gameManager = GameManager.Instance;
    for (int i = 0; i < GameDefine.MAX_PLAYER; ++i) {
      // 選手カードと同じ位置に置く
      Vector3 tmpPos = resultPanel.miniPlayerCard[i].transform.localPosition + new Vector3(0, -42, 0);
      tmpPos.z = playerInfoObj[i].transform.localPosition.z;
      playerInfoObj[i].transform.localPosition = tmpPos;
      // E.g. condition 2 selects "Card_icon_condition_C01"; the value must be 0..4 to index the
      // suffix table.
      playerConditionSprite[i].spriteName = sz_img_Condition + szCondition[gameManager.gamePlayMyTeamCardList[i].condition];
        
    }
}


}
