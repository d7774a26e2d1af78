/*
 * Draws the single-league match schedule as a vertically scrolling list that reuses a small pool
 * of row objects instead of creating one object per match. On first use, ShowPanel caches layout
 * positions, InitPanel sizes the scroll area once, and ShowPanel then forces a redraw. From then
 * on, Update calls UpdateScroll every frame. UpdateScroll turns the draggable panel's offset into
 * the first visible schedule index and refills the pooled slots only when that index changes. Slot
 * i shows schedule entry scrollIndex + i, styled as an upcoming or a finished match, and the row
 * after the last match becomes a reset entry. The per-slot team-info buttons are routed by name to
 * ClickTeamInfoButtonN, which use scrollIndex to find the match and fill the opponent view on the
 * scene.
 */
using UnityEngine;

public class ScheduleInGrid : MonoBehaviour 
{
    public const int resetObjCount = 1;

    /// <summary>
    /// Local position of slot 0's row, captured on the first ShowPanel; every row is placed at an
    /// offset below it.
    /// </summary>
    private Vector3 baseObjPos = Vector3.zero;

    /// <summary>
    /// Number of pooled slots that UpdateScroll fills; InitPanel sets it to 7, so listObj and every
    /// per-slot array need at least that many entries.
    /// </summary>
    private int ObjectCount = 5;

    private bool bInitSetBasePos = false;
    
    private bool bInitPanel = false;
    /// <summary>
    /// Schedule index shown in slot 0, or -1 to force the next UpdateScroll to refill every slot
    /// even if the computed index has not moved.
    /// </summary>
    private int scrollIndex = 0;
    public UIPanel scrollPanel = null;
    public GameObject dummyObj = null;
    public UIDraggablePanel draggablePanel = null;
    public BoxCollider scrollBoxCollider = null;
    /// <summary>
    /// Draggable panel y at which the list counts as scrolled to the top; InitPanel sets it from
    /// the root height and the top-left marker.
    /// </summary>
    private float scrollBaseY = 0;
    /// <summary>
    /// Vertical spacing between rows, 130 after InitPanel; it is used both to place rows and to
    /// convert scroll distance into a row index.
    /// </summary>
    private float objOffsetY = 0;
    /// <summary>
    /// Row roots of the pool; this array and every per-slot array below are indexed by slot, not by
    /// schedule entry.
    /// </summary>
    public GameObject[] listObj = null;

    public UISprite[] bg1Sprite = null;
    public UISprite[] bg2Sprite = null;
    public UISprite[] bgMark = null;

    public GameObject[] commonParentObj = null;
    public GameObject[] commonOwnerObj = null;
    public GameObject[] commonRivalObj = null;

    public GameObject[] futureParentObj = null;
    public GameObject[] futureMissionRoundParentObj = null;
    public GameObject[] futureNormalRoundParentObj = null;
    public UISprite[] futureMissionEmblemSprite = null;
    public UISprite[] futureNormalEmblemSprite = null;
    public UISprite[] futureRoundNumberSprite1 = null;
    public UISprite[] futureRoundNumberSprite2 = null;
    public UILabel[] futureTeamNameLabel = null;
    public UISprite[] futureTeamPowerSprite = null;
    public UILabel[] futureTeamPowerLabel = null;
    public UISprite[] futureNextMatchSprite = null;

    public GameObject[] pastParentObj = null;
    public UISprite[] pastEmblemSprite = null;
    public UISprite[] pastEnemyTeamScoreSprite1 = null;
    public UISprite[] pastEnemyTeamScoreSprite2 = null;
    public UISprite[] pastMyTeamScoreSprite1 = null;
    public UISprite[] pastMyTeamScoreSprite2 = null;
    public UILabel[] pastTeamNameLabel = null;
    public UISprite[] pastResultSprite = null;
    public UILabel[] pastResultLabel = null;
    public UILabel[] pastTeamPowerLabel = null;
    public UISprite[] pastTeamPowerSprite = null;

    /// <summary>
    /// Base positions of the digit sprites, captured from slot 0 so that one- and two-digit numbers
    /// can be centred around them.
    /// </summary>
    private Vector3 roundNumberBasePos = Vector3.zero;
    private Vector3 myScoreNumberBasePos = Vector3.zero;
    private Vector3 enemyScoreNumberBasePos = Vector3.zero;
    private Color pastNormalRoundColor = Color.white;
    private Color pastMissionRoundColor = Color.white;

    /// <summary>
    /// One button per slot; ShowPanel points each one at ClickTeamInfoButton1, 2 and so on by array
    /// position, so the array order must match the slot order.
    /// </summary>
    public UIButtonMessage[] temaInfoButtonMessage = null;

    public SingleLeagueScene scene = null;

    public GameObject teamInfoPanel = null;

    public GameObject nextGameEffectObj = null;

    public GameObject[] resetObj;
    public GameObject resetPopup;
    /// <summary>
    /// Markers whose local y values, together with the root's manual height, define the visible
    /// clip height and the scroll origin.
    /// </summary>
    public Transform tfTopLeftDummy = null;
    public Transform tfBottomRightDummy = null;
    private float offsetInitY = 0;
	void Start () 
	{
        nextGameEffectObj.SetActive(false);
	}
	
	/// <summary>
	/// Polls the scroll position every frame while the object is active; UpdateScroll returns early
	/// unless the first visible row has changed, so most frames do no refill.
	/// </summary>
	void Update () 
	{
        if (gameObject.activeSelf)
        {
            UpdateScroll();
        }
	}

    public void ShowPanel()
    {
        // First-call setup: base positions are read from slot 0 before UpdateScroll or the digit
        // helpers move those objects.
        if (bInitSetBasePos == false)
        {
            bInitSetBasePos = true;
            baseObjPos = listObj[0].transform.localPosition;
            roundNumberBasePos = futureRoundNumberSprite1[0].transform.localPosition;
            myScoreNumberBasePos = pastMyTeamScoreSprite1[0].transform.localPosition;
            enemyScoreNumberBasePos = pastEnemyTeamScoreSprite1[0].transform.localPosition;

            pastNormalRoundColor = new Color(0.654902f, 0.6039216f, 0.5137255f);
            pastMissionRoundColor = new Color(0.99607843f, 0.9882353f, 0.98039216f);

            // Slot i's button calls ClickTeamInfoButton{i+1}; for example, slot 0 calls
            // ClickTeamInfoButton1. Seven such handlers are defined below.
            for (int i = 0; i < temaInfoButtonMessage.Length; ++i)
            {
                temaInfoButtonMessage[i].functionName = string.Format("ClickTeamInfoButton{0}", i + 1);
            }
        }

        // Resetting to -1 makes the following UpdateScroll redraw all slots, so the list is
        // rebuilt from the current schedule data each time the panel is shown.
        scrollIndex = -1;

        InitPanel();

        gameObject.SetActive(true);
    }

    private Vector3 masterPos = new Vector3(-168f, -88f, 8f);
    private Vector3 normalPos = new Vector3(-168f, -80f, 8f);

    private void InitPanel()
    {
        // Layout is computed once per component; later ShowPanel calls reuse the sizes computed
        // here even if the schedule length has changed.
        if (bInitPanel)
        {
            return;
        }

        bInitPanel = true;
        UIRoot ROOT = NGUITools.FindInParents<UIRoot>(gameObject);
        {
            // The clip height (w of clipRange) becomes manualHeight - bottomRight.y + topLeft.y;
            // for example, with a height of 720, topLeft.y of 0 and bottomRight.y of 300, the
            // visible area is 420 tall.
            Vector4 region = scrollPanel.clipRange;
            region.w = ROOT.manualHeight - tfBottomRightDummy.localPosition.y + tfTopLeftDummy.localPosition.y;
            scrollPanel.clipRange = region;
        }
        objOffsetY = 130f;

        scrollIndex = -1;
        ObjectCount = 7;
        // Scroll origin is half the root height plus topLeft.y minus one row, and UpdateScroll
        // measures the draggable panel's y against it; with height 720 and topLeft.y 0 it is 360 -
        // 130 = 230.
        scrollBaseY = ROOT.manualHeight * 0.5f + (tfTopLeftDummy.localPosition.y - objOffsetY);

        // Content height is one row per match plus the reset row, but never less than the clip
        // height; 20 matches give 21 * 130 = 2730.
        float viewExtraRegion = Mathf.Max(scrollPanel.clipRange.w, ((GameManager.Instance.singleLeagueMatchScheduleList.Count + 1)* objOffsetY));

        // The dummy's y scale and the collider, which is twice that tall, stretch the draggable
        // area to the content height so every row can be reached by dragging.
        dummyObj.transform.localScale = new Vector3(1, viewExtraRegion, 1);
        scrollBoxCollider.size = new Vector3(scrollBoxCollider.size.x, dummyObj.transform.localScale.y * 2, scrollBoxCollider.size.z);
        UpdateScroll();
    }

    /// <summary>
    /// Picks the background pair and mark for a slot: UpdateScroll passes 0 for plain rows, 1 for
    /// club-owner rounds, 2 for rival matches and 3 for the next match; any other value leaves the
    /// sprites unchanged.
    /// </summary>
    private void SetBgSprite(int index, int bgType)
    {
        if (bgType == 0)
        {
            bg1Sprite[index].spriteName = "Single_main_img_border_backbeige_001";
            bg2Sprite[index].spriteName = "Single_main_img_border_backbeige_002";
            bgMark[index].spriteName = "Single_main_icon_patten_normal";
        }
        else if (bgType == 1)
        {
            bg1Sprite[index].spriteName = "Single_main_img_border_backblue_001";
            bg2Sprite[index].spriteName = "Single_main_img_border_backblue_002";
            bgMark[index].spriteName = "Single_main_icon_patten_rival";
        }
        else if (bgType == 2)
        {
            bg1Sprite[index].spriteName = "Single_main_img_border_backgreen_001";
            bg2Sprite[index].spriteName = "Single_main_img_border_backgreen_002";
            bgMark[index].spriteName = "Single_main_icon_patten_club";
        }
        else if (bgType == 3)
        {
            bg1Sprite[index].spriteName = "Single_main_img_border_backyellow_001";
            bg2Sprite[index].spriteName = "Single_main_img_border_backyellow_002";
            bgMark[index].spriteName = "Single_main_icon_patten_next";
        }
    }

    private void UpdateScroll()
    {
        // Scroll distance is converted to rows by integer truncation: 390 gives row 3 and 129
        // gives row 0. Anything above -130 also truncates to 0, so only scrolling at least one
        // full row past the top returns early.
        float scrollY = draggablePanel.gameObject.transform.localPosition.y - scrollBaseY;
        int currentIndex = (int)(scrollY / objOffsetY);
        if (currentIndex < 0)
        {
            return;
        }
        currentIndex = Mathf.Abs(currentIndex);

        // Clamps the window so the last slot lands on the last row (matches plus reset row); with
        // 20 matches and index 18, 18 + 7 > 21, so the index becomes 21 - 7 = 14, and fewer rows
        // than slots gives 0.
        if ((currentIndex + ObjectCount) > (GameManager.Instance.singleLeagueMatchScheduleList.Count + 1))
        {
            currentIndex = Mathf.Max(0, (GameManager.Instance.singleLeagueMatchScheduleList.Count + 1) - ObjectCount);
        }
        // Nothing is redrawn while the first visible row is unchanged; ShowPanel and
        // SetPosNextGame set scrollIndex to -1 to bypass this check.
        if (scrollIndex == currentIndex)
        {
            return;
        }
        scrollIndex = currentIndex;

        for (int i = 0; i < ObjectCount; ++i)
        {
            // Clears any reset state left on this slot from a previous window before deciding what
            // the slot shows.
            Show_Reset(i, false);

            if ((i + currentIndex) < (GameManager.Instance.singleLeagueMatchScheduleList.Count + 1))
            {
                int index = i + currentIndex;
                int count = index;
                listObj[i].SetActive(true);
                // Rows sit at their absolute position in the content (row index * 130 below the
                // base), so the scrolling panel moves them and only the mapping from slot to row
                // changes.
                listObj[i].transform.localPosition = new Vector3(baseObjPos.x, baseObjPos.y - (count * objOffsetY), baseObjPos.z);
                
                // The row just past the last match is the reset entry, and the loop stops there
                // without touching any later slots.
                if (index == GameManager.Instance.singleLeagueMatchScheduleList.Count)
                {
                    Show_Reset(i, true);
                    break;
                }

                ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO scheduleInfo = GameManager.Instance.singleLeagueMatchScheduleList[index];
                int viewMyTeamScore = 0;
                int viewEnmeyTeamScore = 0;
                GameManager.SingleLeagueTeamTable revertTeamTable = null;
                // Team index 0 stands for the player's own side: the opponent is the other team,
                // and the scores are swapped as needed so the "my" value is the player's score.
                if (scheduleInfo.m_nTeamIdx_Home == 0)
                {
                    revertTeamTable = GameManager.Instance.GetSingleLeagueTeamTable(scheduleInfo.m_nTeamIdx_Visit);
                    viewMyTeamScore = scheduleInfo.m_nScore_Home;
                    viewEnmeyTeamScore = scheduleInfo.m_nScore_Visit;
                }
                else if (scheduleInfo.m_nTeamIdx_Visit == 0)
                {
                    revertTeamTable = GameManager.Instance.GetSingleLeagueTeamTable(scheduleInfo.m_nTeamIdx_Home);
                    viewMyTeamScore = scheduleInfo.m_nScore_Visit;
                    viewEnmeyTeamScore = scheduleInfo.m_nScore_Home;
                }

                // The emblem sprite name is built from the table's sprite number; with no matching
                // emblem table it stays empty and the emblem sprite gets an empty name.
                GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(revertTeamTable.markName);
                string emblemSpriteName = string.Empty;
                if (emblemTable != null)
                {
                    emblemSpriteName = string.Format("emblem_{0}", emblemTable.sprite_number);
                }

                //미래스케쥴
                if ((index + 1) >= GameManager.Instance.mySingleLeagueRound)
                {
                    //라이벌 경기
                    if (MissionManager.Instance.myRivalTeamIndex == revertTeamTable.index)
                    {
                        // Reached for rows whose 1-based round (index + 1) is at or after the
                        // player's current round, meaning upcoming matches; a rival opponent takes
                        // precedence over the club-owner check.
                        SetBgSprite(i, 2);

                        commonParentObj[i].SetActive(true);
                        commonOwnerObj[i].SetActive(false);
                        commonRivalObj[i].SetActive(true);

                        futureParentObj[i].SetActive(true);
                        futureTeamNameLabel[i].text = revertTeamTable.teamName;
                        futureTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                        
                        futureMissionRoundParentObj[i].SetActive(true);
                        futureNormalRoundParentObj[i].SetActive(false);
                        futureMissionEmblemSprite[i].spriteName = emblemSpriteName;

                        pastParentObj[i].SetActive(false);
                    }
                    //클럽라운드 경기
                    else if (MissionManager.Instance.IsClubOwnerMissionRound(index + 1) && (index + 1) <= GameManager.Instance.mySingleLeagueRound)
                    {
                        // Among upcoming rows, the extra round <= current round test means a
                        // club-owner round is highlighted only when it is the current round; with
                        // current round 5, round 5 qualifies but round 7 falls through to the
                        // normal style.
                        SetBgSprite(i, 1);

                        commonParentObj[i].SetActive(true);
                        commonOwnerObj[i].SetActive(true);
                        commonRivalObj[i].SetActive(false);

                        futureParentObj[i].SetActive(true);
                        futureTeamNameLabel[i].text = revertTeamTable.teamName;
                        futureTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                        
                        futureMissionRoundParentObj[i].SetActive(true);
                        futureNormalRoundParentObj[i].SetActive(false);
                        futureMissionEmblemSprite[i].spriteName = emblemSpriteName;

                        pastParentObj[i].SetActive(false);
                    }
                    //일반 경기
                    else
                    {
                        //다음경기 표시
                        if ((index + 1) == GameManager.Instance.mySingleLeagueRound)
                        {
                            SetBgSprite(i, 3);
                        }
                        else
                        {
                            SetBgSprite(i, 0);
                        }

                        // Normal rows hide the shared owner and rival badge group altogether.
                        commonParentObj[i].SetActive(false);

                        futureParentObj[i].SetActive(true);
                        futureTeamNameLabel[i].text = revertTeamTable.teamName;
                        futureTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                        
                        futureMissionRoundParentObj[i].SetActive(false);
                        futureNormalRoundParentObj[i].SetActive(true);
                        futureNormalEmblemSprite[i].spriteName = emblemSpriteName;

                        pastParentObj[i].SetActive(false);
                    }
                    
                    //다음경기
                    if ((index + 1) == GameManager.Instance.mySingleLeagueRound)
                    {
                        // The next-match marker is set for the current round whatever the row
                        // style, including rival and club-owner rows.
                        futureNextMatchSprite[i].enabled = true;
                    }
                    else
                    {
                        futureNextMatchSprite[i].enabled = false;
                    }

                    SetFutureRoundNumber(i, index + 1);

                    // The power text written above is parsed back to choose the badge: 1000 or
                    // more uses the master sprite at masterPos, and lower values use the HUD
                    // sprite at normalPos, which sits 8 units higher.
                    if (int.Parse(futureTeamPowerLabel[i].text) >= 1000)
                    {
                        futureTeamPowerSprite[i].spriteName = "02Mainpage_TeamStrength_Master";
                        futureTeamPowerSprite[i].transform.localPosition = masterPos;
                    }
                    else
                    {
                        futureTeamPowerSprite[i].spriteName = "02Mainpage_TeamStrength_HUD";
                        futureTeamPowerSprite[i].transform.localPosition = normalPos;
                    }
                    futureTeamPowerSprite[i].MakePixelPerfect();
                }
                //지난스케쥴
                else
                {
                    //라이벌 경기
                    if (MissionManager.Instance.myRivalTeamIndex == revertTeamTable.index)
                    {
                        // Finished rounds (before the current one) show the opponent emblem, both
                        // scores and the team name; here the round <= current test in the
                        // club-owner branch is always true, so any club-owner round is
                        // highlighted.
                        SetBgSprite(i, 2);
                        
                        commonParentObj[i].SetActive(true);
                        commonOwnerObj[i].SetActive(false);
                        commonRivalObj[i].SetActive(true);

                        futureParentObj[i].SetActive(false);
                        pastParentObj[i].SetActive(true);
                        pastEmblemSprite[i].spriteName = emblemSpriteName;
                        // Scores use the swapped values from above, so the player's side is drawn
                        // in the "my" digit sprites.
                        SetTeamScore(viewMyTeamScore, pastMyTeamScoreSprite1[i], pastMyTeamScoreSprite2[i], myScoreNumberBasePos);
                        SetTeamScore(viewEnmeyTeamScore, pastEnemyTeamScoreSprite1[i], pastEnemyTeamScoreSprite2[i], enemyScoreNumberBasePos);
                        pastTeamNameLabel[i].text = revertTeamTable.teamName;
                        pastTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                    }
                    //클럽라운드 경기
                    else if (MissionManager.Instance.IsClubOwnerMissionRound(index + 1) && (index + 1) <= GameManager.Instance.mySingleLeagueRound)
                    {
                        SetBgSprite(i, 1);

                        commonParentObj[i].SetActive(true);
                        commonOwnerObj[i].SetActive(true);
                        commonRivalObj[i].SetActive(false);

                        futureParentObj[i].SetActive(false);
                        pastParentObj[i].SetActive(true);
                        pastEmblemSprite[i].spriteName = emblemSpriteName;
                        SetTeamScore(viewMyTeamScore, pastMyTeamScoreSprite1[i], pastMyTeamScoreSprite2[i], myScoreNumberBasePos);
                        SetTeamScore(viewEnmeyTeamScore, pastEnemyTeamScoreSprite1[i], pastEnemyTeamScoreSprite2[i], enemyScoreNumberBasePos);
                        pastTeamNameLabel[i].text = revertTeamTable.teamName;
                        pastTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                    }
                    //일반 경기
                    else
                    {
                        SetBgSprite(i, 0);

                        commonParentObj[i].SetActive(false);

                        futureParentObj[i].SetActive(false);
                        pastParentObj[i].SetActive(true);
                        pastEmblemSprite[i].spriteName = emblemSpriteName;
                        SetTeamScore(viewMyTeamScore, pastMyTeamScoreSprite1[i], pastMyTeamScoreSprite2[i], myScoreNumberBasePos);
                        SetTeamScore(viewEnmeyTeamScore, pastEnemyTeamScoreSprite1[i], pastEnemyTeamScoreSprite2[i], enemyScoreNumberBasePos);
                        pastTeamNameLabel[i].text = revertTeamTable.teamName;
                        pastTeamPowerLabel[i].text = ((int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1)).ToString();
                    }

                    // The result comes from comparing the two shown scores: higher means the win
                    // sprite, equal means draw and lower means lose, each paired with its own
                    // system text entry.
                    if (viewMyTeamScore > viewEnmeyTeamScore)
                    {
                        pastResultLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(41);
                        pastResultSprite[i].spriteName = "Single_main_icon_patten_win";
                    }
                    else if (viewMyTeamScore == viewEnmeyTeamScore)
                    {
                        pastResultLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(42);
                        pastResultSprite[i].spriteName = "Single_main_icon_patten_draw";
                    }
                    else
                    {
                        pastResultLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(43);
                        pastResultSprite[i].spriteName = "Single_main_icon_patten_lose";
                    }
                    pastResultSprite[i].MakePixelPerfect();

                    // Uses the same 1000 threshold as upcoming rows, but with the mini badge
                    // variants and no change of position.
                    if (int.Parse(pastTeamPowerLabel[i].text) >= 1000)
                    {
                        pastTeamPowerSprite[i].spriteName = "02Mainpage_TeamStrength_HUD_Mini_Master";
                    }
                    else
                    {
                        pastTeamPowerSprite[i].spriteName = "02Mainpage_TeamStrength_HUD_Mini";
                    }
                    pastTeamPowerSprite[i].MakePixelPerfect();
                }
            }
            else
            {
                // Slots beyond the last row are hidden and parked at the base position.
                listObj[i].SetActive(false);
                listObj[i].transform.localPosition = baseObjPos;
            }
        }

        // Asks the clipping panel to refresh once all slots have been changed.
        scrollPanel.Refresh();
    }

    /// <summary>
    /// 넥스트 경기 해당 인덱스로 이동
    /// </summary>
    public void SetPosNextGame()
    {
        Vector3 videPos = Vector3.zero;
        // The target offset is one row above the next match, clamped to the content: with current
        // round 5, (5 - 1) * 130 - 130 = 390, and the upper limit is the height of the match rows
        // minus the clip height.
        videPos.y = Mathf.Clamp(((GameManager.Instance.mySingleLeagueRound - 1) * objOffsetY) - objOffsetY, 0f, (GameManager.Instance.singleLeagueMatchScheduleList.Count * objOffsetY) - scrollPanel.clipRange.w);
        // MoveRelative takes a delta, so the panel's current y is subtracted from the target.
        videPos.y = videPos.y - draggablePanel.gameObject.transform.localPosition.y;

        // Shifts by half the gap between 380 and the clip height; with a clip 420 tall, (380 -
        // 420) * 0.5 = -20 is subtracted, adding 20 to the delta.
        videPos.y -= (380f - scrollPanel.clipRange.w) * 0.5f;

        draggablePanel.MoveRelative(videPos);
        // Forces a full refill right away, even if the first visible row ends up the same as
        // before.
        scrollIndex = -1;
        UpdateScroll();
    }

    /// <summary>
    /// Draws a 1-based round number with digit sprites, capped at 99; one digit sits on the base
    /// position, and two digits are placed 15 units either side, so 12 puts 1 at -15 and 2 at +15.
    /// </summary>
    private void SetFutureRoundNumber(int index, int number)
    {
        number = Mathf.Min(number, 99);
        string numberString = number.ToString();

        float wordSpace = 30f;

        if (numberString.Length == 1)
        {
            futureRoundNumberSprite1[index].spriteName = GetNumberName(numberString[0] - '0');
            futureRoundNumberSprite1[index].gameObject.SetActive(true);
            futureRoundNumberSprite2[index].gameObject.SetActive(false);
            futureRoundNumberSprite1[index].transform.localPosition = roundNumberBasePos;
            futureRoundNumberSprite1[index].MakePixelPerfect();
        }
        else if (numberString.Length == 2)
        {
            futureRoundNumberSprite1[index].spriteName = GetNumberName(numberString[0] - '0');
            futureRoundNumberSprite1[index].gameObject.SetActive(true);
            futureRoundNumberSprite2[index].spriteName = GetNumberName(numberString[1] - '0');
            futureRoundNumberSprite2[index].gameObject.SetActive(true);

            futureRoundNumberSprite1[index].transform.localPosition = roundNumberBasePos + new Vector3(-wordSpace * 0.5f, 0, 0);
            futureRoundNumberSprite1[index].MakePixelPerfect();
            futureRoundNumberSprite2[index].transform.localPosition = roundNumberBasePos + new Vector3(wordSpace * 0.5f, 0, 0);
            futureRoundNumberSprite2[index].MakePixelPerfect();
        }
    }

    /// <summary>
    /// Works like SetFutureRoundNumber, but two-digit scores are shrunk to 88%: the offsets become
    /// 13.2 either side, and the scale is applied after MakePixelPerfect because that call resets
    /// the sprite size. A later one-digit score calls MakePixelPerfect without the shrink,
    /// restoring full size.
    /// </summary>
    private void SetTeamScore(int score, UISprite sprite1, UISprite sprite2, Vector3 basePos)
    {
        score = Mathf.Min(score, 99);
        string scoreString = score.ToString();

        float wordSpace = 30f;

        if (scoreString.Length == 1)
        {
            sprite1.spriteName = GetNumberName(scoreString[0] - '0');
            sprite1.gameObject.SetActive(true);
            sprite2.gameObject.SetActive(false);
            sprite1.transform.localPosition = basePos;
            sprite1.MakePixelPerfect();
        }
        else if (scoreString.Length == 2)
        {
            sprite1.spriteName = GetNumberName(scoreString[0] - '0');
            sprite1.gameObject.SetActive(true);
            sprite2.spriteName = GetNumberName(scoreString[1] - '0');
            sprite2.gameObject.SetActive(true);
            float scale = 0.88f;
            sprite1.transform.localPosition = basePos + new Vector3(-wordSpace * scale * 0.5f, 0, 0);
            sprite1.MakePixelPerfect();
            Vector3 v3 = sprite1.transform.localScale * scale;
            v3.z = 1f;
            sprite1.transform.localScale = v3;
            sprite2.transform.localPosition = basePos + new Vector3(wordSpace * scale * 0.5f, 0, 0);
            sprite2.MakePixelPerfect();
            v3 = sprite2.transform.localScale * scale;
            v3.z = 1f;
            sprite2.transform.localScale = v3;
        }
    }

    /// <summary>
    /// Maps a digit to its sprite name; the callers pass values taken from single digit characters.
    /// </summary>
    private string GetNumberName(int number)
    {
        return string.Format("Single_main_img_number_{0}", number);
    }

    /// <summary>
    /// Slot buttons map to schedule entries through the current window: button N opens entry
    /// scrollIndex + N - 1, so a click relies on the scrollIndex set by the last redraw.
    /// </summary>
    private void ClickTeamInfoButton1()
    {
        ShowTeamInfo(scrollIndex + 0);
    }

    private void ClickTeamInfoButton2()
    {
        ShowTeamInfo(scrollIndex + 1);
    }

    private void ClickTeamInfoButton3()
    {
        ShowTeamInfo(scrollIndex + 2);
    }

    private void ClickTeamInfoButton4()
    {
        ShowTeamInfo(scrollIndex + 3);
    }

    private void ClickTeamInfoButton5()
    {
        ShowTeamInfo(scrollIndex + 4);
    }

    private void ClickTeamInfoButton6()
    {
        ShowTeamInfo(scrollIndex + 5);
    }

    private void ClickTeamInfoButton7()
    {
        ShowTeamInfo(scrollIndex + 6);
    }

    private void ShowTeamInfo(int index)
    {
        // Opens the opponent panel for a schedule index, finding the opponent with the same team-0
        // rule that UpdateScroll uses.
        teamInfoPanel.SetActive(true);

        ChaGuPacketLib.PktStruct.SINGLE_MATCH_INFO single_match_Info = GameManager.Instance.singleLeagueMatchScheduleList[index];

        GameManager.SingleLeagueTeamTable revertTeamTable = null;
        if (single_match_Info.m_nTeamIdx_Home == 0)
        {
            revertTeamTable = GameManager.Instance.GetSingleLeagueTeamTable(single_match_Info.m_nTeamIdx_Visit);
        }
        else if (single_match_Info.m_nTeamIdx_Visit == 0)
        {
            revertTeamTable = GameManager.Instance.GetSingleLeagueTeamTable(single_match_Info.m_nTeamIdx_Home);
        }

        GameManager.SingleLeagueVsTeamInfo vsTeamInfo = new GameManager.SingleLeagueVsTeamInfo();

        // The level table key packs grade, round and year: grade 2, round 5 and year 3 give 200000
        // + 500 + 3 = 200503, and every listed player gets that table's level.
        int singleLevelTableIndex = GameManager.Instance.mySingleLeagueGrade * 100000 + (index + 1) * 100 + GameManager.Instance.mySingleLeagueYear;
        GameManager.SingleLeaguelevelTable singleLevelTable = GameManager.Instance.GetSingleLeaguelevelTable(singleLevelTableIndex);
        int representIdx = 0;
        // Fills the eleven player slots; the captain index is the last slot whose card equals the
        // representative player, or 0 if none matches.
        for (int i = 0; i < 11; ++i)
        {
            vsTeamInfo.playerCardCode[i] = revertTeamTable.player[i];
            if (vsTeamInfo.playerCardCode[i] == revertTeamTable.represent_player)
            {
                representIdx = i;
            }
            vsTeamInfo.playerLevel[i] = singleLevelTable.level;
            vsTeamInfo.playerCondition[i] = revertTeamTable.condition;
        }
        vsTeamInfo.representPlayerIndex = representIdx;
        vsTeamInfo.uniformCode = revertTeamTable.uniform_number;
        vsTeamInfo.managerCardCode = revertTeamTable.manager;
        vsTeamInfo.managerFormationIndex = 1;
        vsTeamInfo.vsTeamFormation = revertTeamTable.formation;
        vsTeamInfo.score = 0;
        vsTeamInfo.win = 0;
        vsTeamInfo.lose = 0;
        vsTeamInfo.draw = 0;
        vsTeamInfo.emblemCode = revertTeamTable.markName;
        vsTeamInfo.setDeckCode = 0;
        vsTeamInfo.shoesCardIndex = 0;
        vsTeamInfo.maskCardIndex = 0;


        SelectionPlayer selectionPlayer = scene.obj_SingleLeagueSelectionPlayer.GetComponent<SelectionPlayer>();

        // Hands the built info and the round's team power to the selection view, then highlights
        // the captain slot.
        selectionPlayer.ShowForSingleLeague(vsTeamInfo, (int)GameManager.Instance.GetTeamPower(revertTeamTable, index + 1), revertTeamTable.setDeck);

        selectionPlayer.SetLeaderSprite_byIndex(representIdx);

        // The representative player's card, the team uniform and the shoes entry for index 0 build
        // the player model, which is then shown mirrored.
        GameManager.PlayerCard pc = GameManager.Instance.GetPlayerCardTable(revertTeamTable.represent_player);
        GameManager.ItemUniformCard uniformTable = GameManager.Instance.GetItemUniformCard(revertTeamTable.uniform_number);
        GameManager.ItemShoesCard shoesTable = GameManager.Instance.GetItemShoesCard(vsTeamInfo.shoesCardIndex);
        scene.obj_SingleLeagueRepresentPlayer.MakePlayer(pc.facename, false, uniformTable, RepresentPlayerObject.UniformType.HOME_PLAYER, shoesTable, pc.skinName);
        scene.obj_SingleLeagueRepresentPlayer.FlipX(true);

        scene.updateVsTeamInfo(revertTeamTable.index, pc.targetName);
    }
    /// <summary>
    /// Switches a slot between the reset entry and a match row. Showing the reset entry hides the
    /// team-info button and all three content groups; hiding it only turns the reset object off and
    /// the button on, leaving the content to UpdateScroll.
    /// </summary>
    public void Show_Reset(int index, bool bShow)
    {
        resetObj[index].SetActive(bShow);
        temaInfoButtonMessage[index].gameObject.SetActive(!bShow);
        if (bShow)
        {
            commonParentObj[index].SetActive(false);
            futureParentObj[index].SetActive(false);
            pastParentObj[index].SetActive(false);
        }
    }

    /// <summary>
    /// The reset entry opens a confirmation popup; onClick_Init closes it and asks the scene to run
    /// the reset, while onCllick_Cancel only closes it.
    /// </summary>
    public void onClick_Reset()
    {
        resetPopup.SetActive(true);
    }

    public void onClick_Init()
    {
        // The popup is closed before control passes to the scene.
        onCllick_Cancel();
        scene.Show_ResetAgain();
    }

    public void onCllick_Cancel()
    {
        resetPopup.SetActive(false);
    }
}
