/*
 * Fills a scrollable NGUI grid with one TeamHistory row per entry in GameManager's league history
 * list. On Start, InitItemLeagueHistory copies the live win, draw, loss and rank counts into the
 * entry for the current grade and year, zeroing them first if the grade or year changed from the
 * previous season. SetHistory then clears every child and builds the rows again, filling each
 * through its SingleLeagueHistoryInfo component before the grid is repositioned. deleteAllItem
 * also sends the scroll view back to its start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleLeagueHistoryInGrid : MonoBehaviour
{
    public GameObject objTeamHistory;

    /// <summary>
    /// Found in Awake: the grid on this object, and the panel and draggable panel in its parents.
    /// SetHistory uses panel without a null check.
    /// </summary>
    private UIGrid grid;
    private UIPanel panel;
    private UIDraggablePanel draggablePanel;
     
    void Awake()
    {
        grid = GetComponent<UIGrid>();
        panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
    }

    void Start()
    {
        InitItemLeagueHistory();
    }

    void Update()
    {
    }

    public void InitItemLeagueHistory()
    {
        List<ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA> arr_TeamHistory = GameManager.Instance.singleLeagueTeamHistoryList;

        // When the grade or year has changed since the previous season, the live record still holds
        // that season's numbers, so it is reset to zero before it is copied into history.
        if (GameManager.Instance.myPreviousSingleLeagueGrade != GameManager.Instance.mySingleLeagueGrade || GameManager.Instance.myPreviousSingleLeagueYear != GameManager.Instance.mySingleLeagueYear)
        {
            GameManager.Instance.mySingleLeagueWin = 0;
            GameManager.Instance.mySingleLeagueDraw = 0;
            GameManager.Instance.mySingleLeagueLose = 0;
            GameManager.Instance.mySingleLeagueRank = 0;

            if (GameManager.Instance.singleLeagueScene != null)
            {
                GameManager.Instance.singleLeagueScene.updateMyTeamInfo_RightUp();
            }
        }

        for (int i = 0; i < arr_TeamHistory.Count; i++)
        {
            ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA data = arr_TeamHistory[i];
            // Only the first entry that matches both the current grade and year is updated.
            // Removing and inserting at the same index keeps its position in the list.
            if (data.m_nLeagueGrade == GameManager.Instance.mySingleLeagueGrade && data.m_nLeagueYear == GameManager.Instance.mySingleLeagueYear)
            {
                arr_TeamHistory.RemoveAt(i);
                data.m_nWinCount = GameManager.Instance.mySingleLeagueWin;
                data.m_nDrawCount = GameManager.Instance.mySingleLeagueDraw;
                data.m_nLoseCount = GameManager.Instance.mySingleLeagueLose;
                data.m_nRank = GameManager.Instance.mySingleLeagueRank;
                arr_TeamHistory.Insert(i, data);
                break;
            }
        }

        SetHistory(GameManager.Instance.mySingleLeagueGrade, GameManager.Instance.mySingleLeagueYear);
    }

    // 모든 아이템을 삭제합니다.
    public void deleteAllItem()
    {
        int childCount = transform.childCount;
        // Nothing happens when there are no children or no panel, so the scroll position is left
        // unchanged in those cases.
        if (childCount <= 0 || panel == null) return;

        // widgetsAreStatic is turned off while children change and restored afterwards, so the
        // panel keeps its own setting.
        bool bBackup = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;

        // Delete all the children
        for (int i = childCount - 1; i >=0; --i)
        {
            // The loop walks from the last child down, because each immediate destroy shifts the
            // indexes of the children after it.
            Transform t = transform.GetChild(i);
            if (t == null) continue;

            GameObject obj = t.gameObject;
            if (obj == null) continue;

            NGUITools.DestroyImmediate(obj);
        }

        // 드레그 패널이 있다면 초기값으로 옮겨준다
        // Reset the scroll view position to the top horizontally and vertically
        
        if (draggablePanel != null)
            draggablePanel.RestrictWithinBounds(true);

        // Setting the spring target to zero lets a running spring carry the view back to its
        // start.
        SpringPanel sp = panel.GetComponent<SpringPanel>();
        if (sp)
        {
            Vector3 v = sp.target;
            v.Set(0f, 0f, 0f);
            sp.target = v;
        }

        panel.widgetsAreStatic = bBackup;
    }

    // 시즌에 해당되는 아이템을 생성합니다.
    public void SetHistory(int nCurGrade, int nCurYear)
    {
        List<ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA> arr_History = GameManager.Instance.singleLeagueTeamHistoryList;
        // An empty list is reloaded through GameManager before any rows are built.
        if (arr_History.Count == 0)
        {
            Debug.Log(" 싱글리그 리스트 정보가 없다.. 다시 로드");
            GameManager.Instance.InitSingleLeagueTeamHistoryData();
            arr_History = GameManager.Instance.singleLeagueTeamHistoryList;
        }
        // 배열이 들어올때마다 삭제부터 실행하자.
        deleteAllItem();

        // The prefab is loaded on every call, replacing any objTeamHistory assigned in the
        // inspector.
        objTeamHistory = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/TeamHistory");

        bool bBackup = panel.widgetsAreStatic;
        panel.widgetsAreStatic = false;
        // Rows are built from the last entry to the first, so the last list entry becomes the
        // first child.
        for (int i = arr_History.Count - 1; i >= 0; --i)
        {
            GameObject go = Instantiate(objTeamHistory, Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.parent = this.gameObject.transform;
            go.transform.localPosition = this.gameObject.transform.localPosition;
            go.transform.localScale = new Vector3(1f, 1f, 1f);

            ChaGuPacketLib.PktStruct.SLEAGUE_HISTORY_DATA data = arr_History[i];
            string strGrade = null;
            GameManager.Instance.GetLeagueGradeString(ref strGrade, data.m_nLeagueGrade);

            string strDivision = string.Format(GameManager.Instance.GetLocalizationSystemTxt(23), data.m_nLeagueYear);

            UISprite tmpSpr = go.transform.Find("LeagueNameBG").gameObject.GetComponent<UISprite>();
            if (tmpSpr != null)
            {
                switch (data.m_nLeagueGrade) //GRADE_NOVICE, GRADE_SEMI_PRO, GRADE_FANTASTIC, GRADE_PRO, GRADE_WORLD_CLASS
                {
                    case (byte)ePLAYER_LEAGUE_GRADE.GRADE_NOVICE: tmpSpr.spriteName = "Popup_img_border_ribbon_001"; break;
                    case (byte)ePLAYER_LEAGUE_GRADE.GRADE_SEMI_PRO: tmpSpr.spriteName = "Popup_img_border_ribbon_002"; break;
                    case (byte)ePLAYER_LEAGUE_GRADE.GRADE_FANTASTIC: tmpSpr.spriteName = "Popup_img_border_ribbon_003"; break;
                    case (byte)ePLAYER_LEAGUE_GRADE.GRADE_PRO: tmpSpr.spriteName = "Popup_img_border_ribbon_004"; break;
                    case (byte)ePLAYER_LEAGUE_GRADE.GRADE_WORLD_CLASS: tmpSpr.spriteName = "Popup_img_border_ribbon_005"; break;
                    default: tmpSpr.spriteName = "Popup_img_border_ribbon_001"; break;
                }
            }

            bool bOnGoing = false;
            // Only the row matching the grade and year passed in is marked ongoing.
            if (data.m_nLeagueGrade == nCurGrade && data.m_nLeagueYear == nCurYear)
            {
                bOnGoing = true;
            }

            bool bBelowOnGoing = false;
            // True for any grade numerically above GRADE_SEMI_PRO, whatever the season.
            // SingleLeagueHistoryInfo shows its Spr_Bling sprite for such rows.
            if (data.m_nLeagueGrade > (byte)ePLAYER_LEAGUE_GRADE.GRADE_SEMI_PRO)
            {
                bBelowOnGoing = true;
            }

            // 여기서 팀 정보에 세팅하자.
            go.GetComponent<SingleLeagueHistoryInfo>().SetLeagueHistory(strGrade, data.m_nLeagueGrade, strDivision, bOnGoing, data.m_nWinCount, data.m_nDrawCount, data.m_nLoseCount, data.m_nRank, bBelowOnGoing);

            // 캐릭터 콜라이더 기능 추가
            NGUITools.AddWidgetCollider(go);
            // The collider and UIDragPanelContents let a drag that starts on the row scroll the
            // panel.
            go.AddComponent<UIDragPanelContents>();
        }

        // Lays out the newly added children in the grid.
        grid.Reposition();

        panel.widgetsAreStatic = bBackup;
    }

    /// <summary>
    /// Performs the same spring reset as deleteAllItem, returning early when there is no panel.
    /// </summary>
    private void reset_springPanel()
    {
        if (panel == null) return;

        SpringPanel sp = panel.GetComponent<SpringPanel>();
        if (sp)
        {
            Vector3 v = sp.target;
            v.Set(0f, 0f, 0f);
            sp.target = v;
        }
    }

    public void Reset_GridPosition()
    {
        if( grid == null ) return;

        grid.Reposition();
    }
}
