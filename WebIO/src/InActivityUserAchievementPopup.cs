/*
 * Fills up to five reward rows from the game manager's inactive-user table list, using only
 * entries whose giveType is 1, and shows an achieved mark on each row whose mission count the
 * player's A-match play count has reached. One index walks the list across all rows, so matching
 * entries fill rows in list order. Rows left over once the list runs out are blanked and unmarked.
 */
using UnityEngine;

public class InActivityUserAchievementPopup : MonoBehaviour {

    public UILabel aMatchLabel;

    public UILabel[] rewardNameLabel;
    public UILabel[] rewardItemLabel;

    public GameObject[] achievementMarkObj;


	void Start () {
	
	}
	
	void Update () {
	
	}



    public void OpenPanel() {
        gameObject.SetActive(true);

        int aMatchCount = GameManager.Instance.comeBackInActivityUserAMatchPlayCount.v;
        aMatchLabel.text = aMatchCount.ToString();

        // j carries over between rows. The while loop skips entries that are not
        // InActivityUserTable or whose giveType is not 1, and the j++ at the end of each row steps
        // past the entry just used. For example, giveTypes [2, 1, 1] fill row 0 from index 1 and
        // row 1 from index 2, and rows 2 to 4 are blanked.
        int j = 0;
        for (int i = 0; i < 5; i++) {

            GameManager.InActivityUserTable table = null;

            while (j < GameManager.Instance.inActivityUserTableList.Count) {
                table = GameManager.Instance.inActivityUserTableList[j] as GameManager.InActivityUserTable;
                if (table != null && table.giveType == 1) {
                    break;
                }
                table = null;
                j++;
            }

            if (table != null) {

                rewardNameLabel[i].text = string.Format("A매치\n{0}경기 완료시", table.missionCount);                

                int itemCode = 0;
                int count = 0;
                // Only the first slot with a positive code is shown, so a second item is never
                // listed when the first slot is set.
                for (int t = 0; t < 2; t++) { // 아이템 보상은 2개 까지 가능하다.
                    if (table.itemCode[t] > 0 ) {
                        itemCode = table.itemCode[t];
                        count = table.itemCount[t];
                        break;
                    }
                }

                if (itemCode > 0) {
                    GameManager.BaseItemCard card = GameManager.Instance.GetBaseItemCard(itemCode);
                    if (card != null) {
                        rewardItemLabel[i].text = string.Format("{0} {1}개", card.GetItemName(), count);
                    }
                    else {
                        rewardItemLabel[i].text = string.Empty;
                    }
                } else {
                    rewardItemLabel[i].text = string.Empty;
                }

                // Equal counts count as achieved: missionCount 10 with a play count of 10 shows
                // the mark.
                if (table.missionCount <= aMatchCount) {
                    achievementMarkObj[i].SetActive(true);
                } else {
                    achievementMarkObj[i].SetActive(false);
                }
            } else {
                achievementMarkObj[i].SetActive(false);
                rewardNameLabel[i].text = string.Empty;
                rewardItemLabel[i].text = string.Empty;
            }

            j++;
        }
    }

    public void ClosePanel() {
        gameObject.SetActive(false);
    }

    void ClickOkButton() {
        ClosePanel();
    }
}
