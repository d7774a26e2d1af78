/*
 * Shows a scrolling list of class reward rows that reuses five GroupBattleRewardClass rows for up
 * to ten classes. Awake instantiates the rows under columnParent, and Start lays them out from
 * class 10 downward. Update turns the dragged offset of columnParent into a count of rows scrolled
 * past. It then moves and relabels each row so the visible window shows the next classes.
 */
using UnityEngine;

public class GroupBattleRewardPopup : MonoBehaviour
{
    public const float COLUMN_OFFSET = 135f;        // 팝업 안 target column 시작 offset 위치
    public Transform columnParent;
    public UIDraggablePanel draggablePanel;         // 드래그 panel 정보

    private GroupBattleRewardClass[] mRewardColumns;    // 상자 컬럼 배열, class 5개
    private int mPrevPassCount;                         // draggable 사용 시 2가 이전값에서 바뀌면 data 갱신 시킴
    private Vector3 mBaseColumnPosition;                // column 최초 위치 값


    protected void Awake()
    {
        mBaseColumnPosition = Vector3.zero;
        // Five pooled rows cover the visible window; Update shifts their class numbers instead of
        // creating more rows.
        mRewardColumns = new GroupBattleRewardClass[5];

        GameObject prefab = Resource.Load<GameObject>(GroupBattleRewardClass.PREFAB_PATH);
        if (prefab != null)
        {
            GameObject prefab2 = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");

            for (int i = 0; i < 5; i++)
            {
                GameObject obj = Instantiate(prefab) as GameObject;
                Transform tr = obj.transform;
                tr.parent = columnParent;
                tr.localScale = Vector3.one;
                tr.localRotation = Quaternion.identity;
                tr.localPosition = Vector3.zero;

                mRewardColumns[i] = obj.GetComponent<GroupBattleRewardClass>();
            }
        }
    }

    void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            if (mRewardColumns[i] != null)
            {
                // Row i sits COLUMN_OFFSET minus i row heights from the top and shows class 10 -
                // i, so the rows start at classes 10 to 6.
                mRewardColumns[i].cachedTransform.localPosition = new Vector3(0f, COLUMN_OFFSET - i * GroupBattleRewardClass.HEIGHT);
                mRewardColumns[i].classNo = 10 - i;
            }
        }

        if (mRewardColumns[0] != null)
        {
            mBaseColumnPosition = mRewardColumns[0].cachedTransform.localPosition;
        }

        // No computed passCount can equal -1, so the first Update with a non-negative count always
        // lays out the rows.
        mPrevPassCount = -1;
    }

    protected void Update()
    {
        float curPos = columnParent.localPosition.y - COLUMN_OFFSET;
        // Example: columnParent at y 427.5 gives curPos 292.5 and passCount 2. The cast truncates
        // toward zero, so offsets between -117 and 0 still count as 0.
        int passCount = (int)(curPos / GroupBattleRewardClass.HEIGHT);

        if (passCount < 0 || passCount == mPrevPassCount)
        {
            return;
        }

        mPrevPassCount = passCount;

        GameManager gm = GameManager.Instance;

        for (int i = 0; i < mRewardColumns.Length; i++)
        {
            // Rows whose class index reaches highestGroupRank are hidden and parked at the first
            // row's start position. With passCount 2 and highestGroupRank 5, rows 0 to 2 show
            // classes 8, 7 and 6, and rows 3 and 4 are hidden.
            if ((i + passCount) < gm.highestGroupRank)
            {
                float columnPos = COLUMN_OFFSET - (passCount + i) * GroupBattleRewardClass.HEIGHT;

                mRewardColumns[i].gameObject.SetActive(true);
                mRewardColumns[i].cachedTransform.localPosition = new Vector3(0f, columnPos);
                mRewardColumns[i].classNo = 10 - (i + passCount);
            }
            else
            {
                mRewardColumns[i].gameObject.SetActive(false);
                mRewardColumns[i].cachedTransform.localPosition = mBaseColumnPosition;
            }
        }

        // Refreshes the draggable panel after the rows move.
        draggablePanel.panel.Refresh();
    }


    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
