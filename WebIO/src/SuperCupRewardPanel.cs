/*
 * Pages through the super cup reward list five slots at a time, skipping its first three entries.
 * Start works out the page count and each page's first index. SetArrowActive disables an arrow at
 * either end and draws the current page. ShowRenewalList moves the page and re-enables the
 * opposite arrow. Drawing a page fills each slot's sprite, rank title, reward text and optional
 * plus-card icon from GameManager.Instance.superCupRewardList.
 */
using UnityEngine;

public class SuperCupRewardPanel : MonoBehaviour {
    private int[]   pageFirstIndex;  // 페이지별 첫 아이템 인덱스.
    private int     totalPage;       // 리스트의 총 페이지 수.
    private int     curPage = 0;     // 현재 페이지 번호.
    private int     lastPageListCount = 0;

    public UISprite[] rewardImageSprite;
    public UILabel[] rewardRankLabel;

    public UIButton LeftButton;
    public UIButton RightButton;

    private int currentFirstIndex = 3;   // 현재 처음 인덱스.

    [HideInInspector]
    public Transform[] slotRewardImageParent = new Transform[5];

    private GameObject plusCardPrefabs;
    public UISprite[] slot5PlusCard = new UISprite[5];
    public UILabel[] rewardValueLabel = new UILabel[5];
    private Vector3 fontSize21 = new Vector3(21, 21, 1);
    private Vector3 fontSize17 = new Vector3(17, 17, 1);
    private Vector3 rewardImagePos1 = new Vector3(-85, 10, 0);
    private Vector3 rewardImagePos2 = new Vector3(-105, 10, 0);

    void Start() {
        // Example with 15 entries: (15-3)/5 = 2 remaining 2, so 3 pages starting at 3, 8 and 13.
        // The remainder then moves the last start back to 15-5 = 10, so the final page shows
        // entries 10 to 14 and repeats some of the page before it instead of leaving slots empty.
        // With 13 entries there is no remainder and the pages start at 3 and 8.
        totalPage = (GameManager.Instance.superCupRewardList.Count - 3) / 5;
        lastPageListCount = (GameManager.Instance.superCupRewardList.Count - 3) % 5;
        if (lastPageListCount != 0) {
            totalPage += 1;
        }

        // 첫번째 인덱스 구하기.
        pageFirstIndex = new int[totalPage];
        for (int i = 0; i < pageFirstIndex.Length; ++i) {
            pageFirstIndex[i] = 3 + (i * 5);
        }

        // totalPage 0베이스처럼쓰기위해 -1.
        totalPage -= 1;

        if (lastPageListCount > 0) {
            pageFirstIndex[totalPage] = GameManager.Instance.superCupRewardList.Count - 5;
        }

        SetArrowActive();
    }

    void ShowRenewalList(bool right) {
        // curPage is kept within 0..totalPage. Moving in one direction re-enables the other arrow,
        // because SetArrowActive only ever disables them.
        if (right) {
            ++curPage;
            if (curPage > totalPage) curPage = totalPage;
            if (LeftButton.isEnabled == false) LeftButton.isEnabled = true;
        }
        else {
            --curPage;
            if (curPage < 0) curPage = 0;
            if (RightButton.isEnabled == false) RightButton.isEnabled = true;
        }

        SetArrowActive();
    }

    /// <summary>
    /// When a second item is present, the label holds two lines (the count, then a plus-card grade)
    /// at the smaller 17 scale. Otherwise it uses the larger 21 scale. Only the three item codes
    /// matched here give a +N grade; any other code shows 0.
    /// </summary>
    void SetRewardCount(int _index, int _selectIndex) {
        GameManager.SuperCupRewardTable _table = GameManager.Instance.superCupRewardList[_selectIndex] as GameManager.SuperCupRewardTable;

        if (_table == null) {
            return;
        }

        string itemCountString = _table.itemCount.ToString();
        string itemCountString2 = _table.itemCount2.ToString();
        string rewardPlusCardString = string.Empty;

        int itemCode2 = _table.itemCode2;

        if (itemCode2 > 0 && _table.itemCount2 > 0) {
            if (itemCode2 == 400022) {
                rewardPlusCardString = "+5";
            }
            else if (itemCode2 == 400021) {
                rewardPlusCardString = "+4";
            }
            else if (itemCode2 == 400020) {
                rewardPlusCardString = "+3";
            }
            else {
                rewardPlusCardString = "0";
            }

            rewardValueLabel[_index].text = "차구볼 " + itemCountString + "개" + "\r\n" + "&플러스카드(" + rewardPlusCardString + ")";
            rewardValueLabel[_index].transform.localScale = fontSize17;
        }
        else {
            rewardValueLabel[_index].text = "차구볼" + "\r\n" + itemCountString + "개";
            rewardValueLabel[_index].transform.localScale = fontSize21;
        }
    }

    /// <summary>
    /// Fills up to five slots from startIndex and stops at the end of the list. Slots beyond that
    /// end keep whatever they showed before.
    /// </summary>
    void SetRenewalList(int startIndex) {
        for (int i = 0; i < 5; ++i) {
            if (startIndex + i > GameManager.Instance.superCupRewardList.Count - 1) {
                break;
            }

            GameManager.SuperCupRewardTable _table = GameManager.Instance.superCupRewardList[startIndex + i] as GameManager.SuperCupRewardTable;

            rewardImageSprite[i].spriteName = _table.spriteName;
            rewardImageSprite[i].MakePixelPerfect();

            rewardRankLabel[i].text = _table.rankTitle;

            SetRewardCount(i, startIndex + i);
            SetSlotPlusCard(i, startIndex + i);
        }
    }

    string GetPlusCardSpriteName(int itemCode) {
        switch (itemCode) {
            case 400022:
                return "GB_Present_Small07";
            case 400021:
                return "GB_Present_Small08";
            case 400020:
                return "GB_Present_Small09";
        }

        Debug.Log("PlusCard SpriteName ERROR");

        return string.Empty;
    }

    /// <summary>
    /// A plus card makes its icon visible and moves the slot's reward image from x -85 to x -105.
    /// An index past the list end leaves the slot untouched.
    /// </summary>
    void SetSlotPlusCard(int _index, int _selectIndex) {
        if (_selectIndex < GameManager.Instance.superCupRewardList.Count) {
            GameManager.SuperCupRewardTable _table = GameManager.Instance.superCupRewardList[_selectIndex] as GameManager.SuperCupRewardTable;

            if (_table.itemCode2 > 0 && _table.itemCount2 > 0) {
                slot5PlusCard[_index].gameObject.SetActive(true);
                slot5PlusCard[_index].spriteName = GetPlusCardSpriteName(_table.itemCode2);
                slot5PlusCard[_index].MakePixelPerfect();
                slotRewardImageParent[_index].localPosition = rewardImagePos2;
            }
            else {
                slot5PlusCard[_index].gameObject.SetActive(false);
                slotRewardImageParent[_index].localPosition = rewardImagePos1;
            }
        }
    }

    /// <summary>
    /// Disables the left arrow on the first page and the right arrow on the last page, then redraws
    /// the slots from the current page's first index.
    /// </summary>
    void SetArrowActive() {
        if (curPage <= 0) LeftButton.isEnabled = false;
        if (curPage >= totalPage) RightButton.isEnabled = false;

        SetRenewalList(pageFirstIndex[curPage]);
    }

    void OnClickRightArrow() {
        ShowRenewalList(true);
    }

    void OnClickLeftArrow() {
        ShowRenewalList(false);
    }

    void OnClickClose() {
        gameObject.SetActive(false);
    }
}
