/*
 * Shows the owned player and manager cards in a three-column scrolling grid backed by only twelve
 * pooled card objects, and routes taps on them into the team-management modes. SubPlayerDataList
 * holds the whole list keyed by position; each sort fills ordered buckets of its keys,
 * UpdateSortResult rebuilds the dictionary, and UpdateSubPlayerList renumbers the keys. Each frame
 * UpdateCardPosition moves a row that has left the view to the other end and shifts
 * DragPanelRollCounter. UpdateDragPanelCardOrderID copies the entries from key
 * DragPanelRollCounter*3 onward into DragPanelPlayerData9, and UpdateCardObjectData redraws them
 * one frame later. Selection, sell, recommend, emblem and new-card badges are reapplied from
 * shared ID arrays after each change.
 */
using UnityEngine;

public class AllPlayer : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// One list entry. ID is the owned card's unique id, and every GameManager lookup and every
    /// search in this class goes through it. Code is the card's table index, and SelectSpriteIndex
    /// is the marker slot it holds, with -1 for none. The same type also serves as the twelve
    /// visible-window records in DragPanelPlayerData9, where ID -1 marks a position past the end of
    /// the list.
    /// </summary>
    public class ManagingPlayerCardData
    {
        public long ID;
        public int Code;
        public bool bManager;
        public bool bDevelopment;
        public string CardObjectName;

        public int SelectSpriteIndex;

        // 0 : 포지션 추천 없음, 1 : 포지션 추천, 2 : 포지션 완전 추천
        public int RecommendPosition;

        /// <summary>
        /// Empty entry with -1 ids and no marker. A window record left like this counts as an empty
        /// position in the redraw.
        /// </summary>
        public ManagingPlayerCardData()
        {
            ID = -1;
            Code = -1;
            bManager = false;
            bDevelopment = false;
            CardObjectName = string.Empty;
            SelectSpriteIndex = -1;
            RecommendPosition = 0;
        }

        /// <summary>
        /// Takes the id, table code and manager flag. Every other field starts as in the
        /// parameterless constructor, and CardObjectName is filled only when the entry is used as a
        /// window record.
        /// </summary>
        public ManagingPlayerCardData( long id, int code, UnityEngine.GameObject obj, bool manager = false )
        {
            ID = id;
            Code = code;
            bManager = manager;
            bDevelopment = false;
            CardObjectName = string.Empty;
            SelectSpriteIndex = -1;
            RecommendPosition = 0;
        }
    }

    private const string CardObjectName = "";

    // 한번에 선택할 수 있는 카드수.
    public const int CheckMaxCount = 10;

    /// <summary>
    /// Size of the card-object pool: four rows of three. Only these twelve objects exist, however
    /// long the list is. UpdateCardPosition recycles them one row at a time, and every loop over
    /// the visible window runs over this count.
    /// </summary>
    private const int MaxDragCardNum            = 12;
    
    public UIGrid Grid;
    public UIPanel ItemList_Panel;
    public UIPanel ScrollView_Panel;
    public UIPanel TopMostButtons_Panel;
    public UIPanel SortButtons_Panel;
    public UIPanel CardObjectOriginal_Panel;
    public UIPanel TypeSortButtons_Panel;
    /// <summary>
    /// Three markers, one for each entry of SelectCheckPlayerCardID. Marker k is placed over
    /// whichever visible card has the ID SelectCheckPlayerCardID[k], and it is hidden while that
    /// entry is -1.
    /// </summary>
    public UIPanel[] MultiSelection_Panel;
    public UIPanel SelectingText_Panel;
    /// <summary>
    /// Initialize gives the count label a right pivot and the limit label a left pivot, so the
    /// count grows leftward and the limit rightward from their anchors.
    /// </summary>
    public UILabel Counter_Label;
    public UILabel MaxCounter_Label;
    public UILabel SortButton_Label;
    public UILabel TypeSortButton_Label;
    public UIButton Combine_Button;
    public UIButton Recommend_Button;
    public UIButton Redo_Button;
    public UIButton TypeSort_Button;
    /// <summary>
    /// Open state of the nation/club/position choice panel. OpenTypeSortButtonDown toggles it, and
    /// every choice or CloseTypeSortButtonPanel sets it back to false.
    /// </summary>
    private bool bTypeSortPanelOpen = false;

    /// <summary>
    /// Counter of marked cards shared by two systems. AddSelectCheckSprite and AddSelectSellSprite
    /// both increment it, so it counts sell or level-up checks in those modes and multi-selection
    /// markers otherwise. The delete methods decrement it.
    /// </summary>
    public int              SelectCheckCount = 0;
    /// <summary>
    /// IDs under the three multi-selection markers. -1 marks a free marker, which is why Initialize
    /// fills the array with -1 instead of leaving the default zeros, which would count as occupied.
    /// </summary>
    public long[]           SelectCheckPlayerCardID = new long[3];
    /// <summary>
    /// Card whose "selecting" label is shown. 0 stands for no card, which is the value
    /// DeleteSelectingText writes.
    /// </summary>
    public long SelectingTextPlayerCardID = 0;

    /// <summary>
    /// Corner markers whose local y positions Initialize combines with the UIRoot height to size
    /// the list's clip window.
    /// </summary>
    public UnityEngine.Transform tfTopLeftDummy;
    public UnityEngine.Transform tfBottomRightDummy;
    
    // 리스트 전체를 저장하는 변수
    public System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> SubPlayerDataList = null;

    // 리스트 변경 취소를 위한 변수
    public System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> LastSavedPlayerDataList = null;

    /// <summary>
    /// Direction toggles that flip on each press of the grade, cost and lock sort buttons. They
    /// live only in this component and start at false, while GameManager keeps the chosen sort
    /// type.
    /// </summary>
    private bool        bGradeOrder     = false;
    private bool        bCostOrder      = false;
    private bool        bLockOrder      = false;

    /// <summary>
    /// List keys of the first and second tapped card, not window positions, with -1 for none.
    /// PlayerCardClicked fills the second only while a first exists, the second is empty and no
    /// deck slot is selected.
    /// </summary>
    private int FirstSelectedCardIndex = -1;
    private int SecondSelectedCardIndex = -1;

    /// <summary>
    /// Templates cloned by InitTypeSortButtonObject. Each choice is a copy of the parent object
    /// with a copy of the button placed under it.
    /// </summary>
    public UIButton OriginalTypeSort_Button;
    public UnityEngine.GameObject OriginalTypeSortButtonParent_Object;
    /// <summary>
    /// Pools of MaxTypeSortCount choice buttons. They are created once and reused by
    /// CreatSortButton for whichever list is shown: nation, club or position.
    /// </summary>
    private UIButton[] TypeSortButtons;
    private UnityEngine.GameObject[] TypeSortButtonObject;
    /// <summary>
    /// Set by InitializeSortInfo to the larger of the nation and club table sizes, so one pool fits
    /// either list. It must be set before InitTypeSortButtonObject sizes the pools.
    /// </summary>
    private int MaxTypeSortCount = 0;
    

    /// <summary>
    /// Uniform passed to MakePlayerCard for every drawn player card. It is set from the scene in
    /// Initialize or through ChangeUniformAllPlayer, and it takes effect at the next redraw.
    /// </summary>
    private int UniformIndex = 0;

    /// <summary>
    /// Twelve scene containers, one per pooled card. Their positions form the grid and their names
    /// identify taps. CardBaseObject[i] is parented under CardBaseParentObject[i].
    /// </summary>
    public UnityEngine.GameObject[] CardBaseParentObject;
    /// <summary>
    /// Card visuals created once in Initialize from the prefab. Index i here always pairs with
    /// container i, so one physical index addresses both arrays.
    /// </summary>
    private CardBaseGlobal[] CardBaseObject;

    /// <summary>
    /// Number of rows scrolled past the top; the visible window starts at list key
    /// DragPanelRollCounter*3. Scrolling down increments it, scrolling up decrements it with a
    /// floor of 0, and RefreshAllPlayerList resets it.
    /// </summary>
    private int             DragPanelRollCounter = 0;
    /// <summary>
    /// Local y targets for a row being wrapped: 220 above the current top row, or 220 below the
    /// current bottom row.
    /// </summary>
    private float           DragPanelTopYPosition = 0.0f;
    private float           DragPanelBottomYPosition = 0.0f;
    /// <summary>
    /// Data for the twelve visible positions in on-screen order. Position i holds list key
    /// DragPanelRollCounter*3+i and is drawn on container DragPanelCardObjectOrderIndex[i].
    /// InitializeDragPanelValue creates these objects; later calls only overwrite their fields.
    /// </summary>
    private ManagingPlayerCardData[]    DragPanelPlayerData9 = new ManagingPlayerCardData[MaxDragCardNum];
    /// <summary>
    /// IDs at list keys 0 and n-1, recorded by UpdateSubPlayerList. UpdateCardPosition stops
    /// wrapping rows once the window shows either end.
    /// </summary>
    private long DragPanelFirstCardID = -1;
    private long DragPanelLastCardID = -1;
    private bool MouseButtonDown = false;

    /// <summary>
    /// Maps each on-screen position to a pooled container index. It is always a rotation of 0..11
    /// by a multiple of three, so positions 0-2 form one row and entry 0 is a row start.
    /// UpdateCardPosition relies on this when it moves currentLine, currentLine+1 and currentLine+2
    /// together.
    /// </summary>
    private int[]           DragPanelCardObjectOrderIndex = new int[MaxDragCardNum];
    /// <summary>
    /// Sprite whose position and height UpdateInvisibleScrollBarSize sets from the list length. Its
    /// BoxCollider is resized to the same scale.
    /// </summary>
    public UISprite InvisibleScrollBar_Sprite;
    private UnityEngine.BoxCollider InvisibleScrollBarBoxCollider;
    /// <summary>
    /// Captured on the first Initialize while still zero, and restored when the list is too short
    /// to scroll.
    /// </summary>
    private UnityEngine.Vector3 InvisibleScrollBarDefaultPosition = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 InvisibleScrollBarDefaultScale = UnityEngine.Vector3.zero;

    /// <summary>
    /// IDs of the first and second tapped card, paired with the index fields above. Compare mode
    /// sends these IDs rather than the keys.
    /// </summary>
    private long SecondSelectedCardID = -1;
    private long FirstSelectedCardID = -1;

    private UnityEngine.Vector3 ItemListPanelDefaultPosition = UnityEngine.Vector3.zero;
    
    /// <summary>
    /// IDs that show the "new" badge. AddCard adds each new card, and tapping or removing a card
    /// takes it out. AddShowNewSpritePlayerCard keeps the entries unique.
    /// </summary>
    private System.Collections.Generic.List<long> NewSpriteCardList = new System.Collections.Generic.List<long>();

    //국가
    private int             MaxNationNum = 0;
    /// <summary>
    /// Nation and club choice tables built by InitializeSortInfo. Index 0 is a code-0 entry and
    /// indexes from 1 follow the cardbook maps, so choice indexes, codes and names are all
    /// translated through these arrays.
    /// </summary>
    private int             MaxClubNum = 0;
    private int[]           NationCode = null;
    private string[]        NationName = null;
    private int[]           ClubCode = null;
    private string[]        ClubName = null;

    /// <summary>
    /// IDs checked for selling or as level-up material, up to CheckMaxCount of them, with -1
    /// marking a free slot. ClearSelectedCardIndex and DeleteAllSelectSellSprite reset every slot
    /// to -1. Each checked card shows its own selection overlay instead of a shared marker.
    /// </summary>
    public long[] SelectSellCheckPlayerCardID = new long[CheckMaxCount];
    /// <summary>
    /// Last positions passed to UpdateRecommendCard. They are kept so that sorts and type-sort
    /// choices can re-apply recommend badges to rebuilt entries. ClearRecommendCard empties them.
    /// </summary>
    private string currentCompleteRecommendPosition = string.Empty;
    private string currentRecommendPosition = string.Empty;

    // Debug -----------------------------------
    private float           PrevMovePosition = 0.0f;
    /// <summary>
    /// Last y recorded for a downward move [0] and for an upward move [1]. IsPananlItemMoving uses
    /// the pair to cancel a report when the two records straddle zero.
    /// </summary>
    private float[]         PanelMoveCheck = new float[2] { 0.0f, 0.0f };
    private float           logtime = 0.0f;
    private string          log = string.Empty;
    // Debug -----------------------------------

    private string[] TypeSortButtonName = null;

    /// <summary>
    /// Initialization runs in Awake, so the list, the card pool and the sort buttons exist by the
    /// time other components' Start methods run.
    /// </summary>
    private void Awake()
    {
        Initialize();
        logtime = UnityEngine.Time.time;
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // Each frame checks the drag direction and wraps one row if it has left the view; row
        // recycling depends entirely on this call.
        UpdateCardPosition();
    }

    /// <summary>
    /// Sizes the scroll-bar sprite from the row count. With count/3 at 1 or less (five cards or
    /// fewer) it hides the bar and restores its default transform. Otherwise rollCounter is count/3
    /// plus DragPanelRollCounter, capped at count/3. The bar sits at x 176 and y
    /// -(cellHeight/2)*rollCounter, with height cellHeight*(rollCounter+1). Example: 30 cards at
    /// roll 2 give 10+2, capped to 10; with a 200 cell height, y is -1000 and the height is 2200.
    /// </summary>
    private void UpdateInvisibleScrollBarSize()
    {
        // Null until Initialize creates the dictionary.
        if (SubPlayerDataList == null)
            return;

        if (SubPlayerDataList.Count / 3 <= 1)
        {
            InvisibleScrollBar_Sprite.gameObject.SetActive(false);
            InvisibleScrollBar_Sprite.transform.localPosition = InvisibleScrollBarDefaultPosition;
            InvisibleScrollBar_Sprite.transform.localScale = InvisibleScrollBarDefaultScale;

            return;
        }

        int rollCounter = 0;
        rollCounter = (SubPlayerDataList.Count / 3) + DragPanelRollCounter;
        if (rollCounter > SubPlayerDataList.Count / 3)
            rollCounter = SubPlayerDataList.Count / 3;
        
        // cellHeight is truncated to int before halving, so a height of 211 gives 105 per row.
        int position = ((int)Grid.cellHeight / 2) * rollCounter * -1;
        InvisibleScrollBar_Sprite.transform.localPosition = new UnityEngine.Vector3(176, position, 0.0f);
        InvisibleScrollBar_Sprite.transform.localScale = new UnityEngine.Vector3(InvisibleScrollBar_Sprite.transform.localScale.x, Grid.cellHeight * (rollCounter + 1), InvisibleScrollBar_Sprite.transform.localScale.z);
        if (InvisibleScrollBarBoxCollider != null)
        {
            // Keeps the collider the same size as the sprite's new scale.
            InvisibleScrollBarBoxCollider.size = InvisibleScrollBar_Sprite.transform.localScale;
        }
    }

    /* Left   = 1
     * Right  = 2
     * else   = 0
    */
    private int IsPananlItemMoving()
    {
        // With twelve cards or fewer the whole list fits in the pool, so no row ever needs
        // wrapping.
        if (SubPlayerDataList.Count <= 12)
        {
            return 0;
        }

        int returnValue = 0;
        // Compares the first container's world y with the last recorded value. A drop of more than
        // 0.1 returns 1 and a rise of more than 0.1 returns 2. The recorded value moves only when
        // one of these fires, so slow drifts add up until they pass 0.1. Example: recorded 0.30
        // and now 0.15 gives a difference of 0.15, which returns 1 and records 0.15.
        if (PrevMovePosition - CardBaseParentObject[0].transform.position.y > 0.1f)
        {
            PrevMovePosition = CardBaseParentObject[0].transform.position.y;
            PanelMoveCheck[0] = PrevMovePosition;
            returnValue = 1;
        }
        else if (PrevMovePosition - CardBaseParentObject[0].transform.position.y < -0.1f)
        {
            PrevMovePosition = CardBaseParentObject[0].transform.position.y;
            PanelMoveCheck[1] = PrevMovePosition;
            returnValue = 2;
        }

        // If the last downward record is below -0.1 and the last upward record is above 0.1, both
        // are cleared and this frame reports no movement.
        if (PanelMoveCheck[0] < -0.1f && PanelMoveCheck[1] > 0.1f)
        {
            PanelMoveCheck[0] = 0.0f;
            PanelMoveCheck[1] = 0.0f;
            returnValue = 0;
        }

        return returnValue;
    }

    /// <summary>
    /// Recycles rows. Status 2 (content moved up) takes the top row once its first container's
    /// world y reaches 0.7, places it 220 below the bottom row and advances the window one row.
    /// Status 1 (content moved down) takes the bottom row once it falls to -1.2, places it 220
    /// above the top row and moves the window back one row. After either move it refreshes, in
    /// order, the window data, card visuals, scroll bar, selection markers and blinds.
    /// </summary>
    private void UpdateCardPosition()
    {
        int mouseStatus = IsPananlItemMoving();
        if (mouseStatus == 2)
        {
            // The last row already shows the last card, so there is nothing below to
            // bring in.
            if (DragPanelPlayerData9[MaxDragCardNum - 3].ID == DragPanelLastCardID ||
                DragPanelPlayerData9[MaxDragCardNum - 2].ID == DragPanelLastCardID ||
                DragPanelPlayerData9[MaxDragCardNum - 1].ID == DragPanelLastCardID)
            {
                return;
            }

            // Physical index of the top row's first container. The row's other two containers are
            // currentLine+1 and +2, because rows always start at a multiple of three.
            int currentLine = DragPanelCardObjectOrderIndex[0];
            if (CardBaseParentObject[currentLine].transform.position.y >= (0.7f))
            {
                // Measured before the order is rotated, while entry 9 still names the current
                // bottom row.
                DragPanelBottomYPosition = CardBaseParentObject[DragPanelCardObjectOrderIndex[9]].transform.localPosition.y - 220.0f;

                // order[2]+1 is the container after the top row, so the old second row becomes the
                // first. Example: order 0..11 becomes 3,4,...,11,0,1,2, which puts the old top row
                // last.
                UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[2] + 1);

                // Caps the counter at count/3 rows; otherwise one more row has scrolled past the
                // top.
                if (SubPlayerDataList.Count/3 < DragPanelRollCounter)
                {
                    DragPanelRollCounter = SubPlayerDataList.Count / 3;
                }
                else
                {
                    DragPanelRollCounter++;
                }

                // The old top row is now entries 9-11 of the order, so moving it to the bottom y
                // matches the rotated mapping before the data is reloaded.
                CardBaseParentObject[currentLine].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine].transform.localPosition.x, DragPanelBottomYPosition, CardBaseParentObject[currentLine].transform.localPosition.z);
                CardBaseParentObject[currentLine + 1].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine + 1].transform.localPosition.x, DragPanelBottomYPosition, CardBaseParentObject[currentLine + 1].transform.localPosition.z);
                CardBaseParentObject[currentLine + 2].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine + 2].transform.localPosition.x, DragPanelBottomYPosition, CardBaseParentObject[currentLine + 2].transform.localPosition.z);

                // Must follow the rotation and the counter change, because it reads both to decide
                // which list keys go into which containers.
                UpdateDragPanelCardOrderID();
                UpdateCardObjectData();
                UpdateInvisibleScrollBarSize();
                UpdateSelectSprite();
                ShowMultiDeckSlotPlayer();
            }                                                  
        }
        else if (mouseStatus == 1)
        {
            // Already at the top: the first visible position holds the list's first card.
            if (DragPanelPlayerData9[0].ID == DragPanelFirstCardID)
            {
                return;
            }

            // order[9] is the first container of the bottom row.
            int currentLine = DragPanelCardObjectOrderIndex[9];
            if (CardBaseParentObject[currentLine].transform.position.y <= (-1.2f))
            {
                DragPanelTopYPosition = CardBaseParentObject[DragPanelCardObjectOrderIndex[0]].transform.localPosition.y + 220.0f;

                // Rotating so that order[9] becomes entry 0 moves the bottom row to the front.
                // Example: 0..11 becomes 9,10,11,0,...,8.
                UpdateDragPanelCardOrderIndex(DragPanelCardObjectOrderIndex[9]);

                // Steps the window back one row, never below key 0.
                DragPanelRollCounter--;

                if (DragPanelRollCounter < 0)
                {
                    DragPanelRollCounter = 0;
                }

                CardBaseParentObject[currentLine].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine].transform.localPosition.x, DragPanelTopYPosition, CardBaseParentObject[currentLine].transform.localPosition.z);
                CardBaseParentObject[currentLine + 1].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine + 1].transform.localPosition.x, DragPanelTopYPosition, CardBaseParentObject[currentLine + 1].transform.localPosition.z);
                CardBaseParentObject[currentLine + 2].transform.localPosition = new UnityEngine.Vector3(CardBaseParentObject[currentLine + 2].transform.localPosition.x, DragPanelTopYPosition, CardBaseParentObject[currentLine + 2].transform.localPosition.z);

                UpdateDragPanelCardOrderID();
                UpdateCardObjectData();
                UpdateInvisibleScrollBarSize();
                UpdateSelectSprite();
                ShowMultiDeckSlotPlayer();
            }
        }
    }

    /// <summary>
    /// Rebuilds the order as a rotation that starts at nextFirstCard and wraps past 11 back to 0.
    /// Example: nextFirstCard 9 gives 9,10,11,0,1,...,8. A value of 12 wraps to the identity order.
    /// </summary>
    private void UpdateDragPanelCardOrderIndex(int nextFirstCard)
    {
        int startCard = nextFirstCard;

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (startCard + i > (MaxDragCardNum - 1))
            {
                DragPanelCardObjectOrderIndex[i] = startCard + i - MaxDragCardNum;
            }
            else
            {
                DragPanelCardObjectOrderIndex[i] = startCard + i;
            }
        }
    }
    
    /// <summary>
    /// Loads list keys DragPanelRollCounter*3 through +11 into the window records; for example,
    /// roll 4 reads keys 12-23. Fields are copied into the existing objects, so
    /// InitializeDragPanelValue must have created them first. A missing key only sets ID to -1 and
    /// leaves the other fields as they were.
    /// </summary>
    public void UpdateDragPanelCardOrderID()
    {
        if (SubPlayerDataList == null)
        {
            return;
        }

        ManagingPlayerCardData outData;
        
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            // TryGetValue sets outData to null for a missing key, so the previous iteration's
            // entry never carries over.
            SubPlayerDataList.TryGetValue(DragPanelRollCounter*3+i, out outData);
            
            if (outData != null )
            {
                DragPanelPlayerData9[i].ID                    = outData.ID;
                DragPanelPlayerData9[i].bManager              = outData.bManager;
                DragPanelPlayerData9[i].Code                  = outData.Code;
                // Binds the name of the container now showing this position; PlayerCardClicked
                // matches taps against it.
                DragPanelPlayerData9[i].CardObjectName        = CardBaseParentObject[DragPanelCardObjectOrderIndex[i]].name;
                DragPanelPlayerData9[i].SelectSpriteIndex     = outData.SelectSpriteIndex;
                DragPanelPlayerData9[i].RecommendPosition     = outData.RecommendPosition;
            }
            else
            {
                // Past the end of the list; the redraw hides this container.
                DragPanelPlayerData9[i].ID = -1;
            }
        }
    }

    /// <summary>
    /// Redraws one visible card from current GameManager data. It finds the card's window position,
    /// rebuilds it as a player or manager card, and hides the container if GameManager no longer
    /// has the card. Cards outside the window are skipped and get drawn when they scroll in.
    /// </summary>
    public void UpdatePlayerCardData( long id )
    {
        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            // slot index 찾기
            if ( DragPanelPlayerData9[i].ID == id )
            {
                // 선수 카드 라면
                if ( DragPanelPlayerData9[i].bManager == false )
                {
                    GameManager.PlayerInfo uniqInfo = GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
                    if ( uniqInfo != null )
                    {
                        // The container comes from the order map rather than from i, because rows
                        // are recycled.
                        int slotIndex = DragPanelCardObjectOrderIndex[i];
                        CardBaseParentObject[slotIndex].SetActive( true );
                        CardBaseObject[slotIndex].MakePlayerCard( uniqInfo, UniformIndex, false, -1);
                        CardBaseObject[slotIndex].ShowLock(IsCardLock(uniqInfo.uniqId));
                    }
                    else
                    {
                        // 카드를 판매 했거나.
                        // 데브 강화를 했거나.
                        // 데이터가 제대로 넘어오지 않았을때 빈 슬롯으로 처리.
                        CardBaseParentObject[DragPanelCardObjectOrderIndex[i]].SetActive( false );
                    }
                }
                // 감독 카드 라면
                else
                {
                    GameManager.ManagerInfo uniqInfo = GameManager.Instance.GetMyManagerCardInfo( DragPanelPlayerData9[i].ID );
                    if ( uniqInfo != null )
                    {
                        int slotIndex = DragPanelCardObjectOrderIndex[i];
                        CardBaseParentObject[slotIndex].SetActive( true );
                        CardBaseObject[slotIndex].MakeManagerCard(DragPanelPlayerData9[i].ID);
                        CardBaseObject[slotIndex].ShowLock(IsCardLock(DragPanelPlayerData9[i].ID));
                    }
                    else
                    {
                        // 카드를 판매 했거나.
                        // 데브 강화를 했거나.
                        // 데이터가 제대로 넘어오지 않았을때 빈 슬롯으로 처리.
                        CardBaseParentObject[DragPanelCardObjectOrderIndex[i]].SetActive( false );
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes only the lock icon of one visible card and leaves the rest of the visual as it is.
    /// Nothing happens if the card is off screen or its info is gone.
    /// </summary>
    public void UpdatePlayerCardLock( long id )
    {
        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            // slot index 찾기
            if ( DragPanelPlayerData9[i].ID == id )
            {
                // 선수 카드 라면
                if ( DragPanelPlayerData9[i].bManager == false )
                {
                    GameManager.PlayerInfo uniqInfo = GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
                    if ( uniqInfo != null )
                    {
                        int slotIndex = DragPanelCardObjectOrderIndex[i];
                        CardBaseObject[slotIndex].ShowLock(IsCardLock(DragPanelPlayerData9[i].ID));
                    }
                }
                // 감독 카드 라면
                else
                {
                    GameManager.ManagerInfo uniqInfo = GameManager.Instance.GetMyManagerCardInfo( DragPanelPlayerData9[i].ID );
                    if ( uniqInfo != null )
                    {
                        int slotIndex = DragPanelCardObjectOrderIndex[i];
                        CardBaseObject[slotIndex].ShowLock( IsCardLock( DragPanelPlayerData9[i].ID ) );
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Same lock refresh for all twelve window positions; positions with no matching info are
    /// skipped.
    /// </summary>
    public void UpdateAllPlayerCardLock()
    {
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            // 선수 카드 라면
            if (DragPanelPlayerData9[i].bManager == false)
            {
                GameManager.PlayerInfo uniqInfo = GameManager.Instance.GetMyPlayerCardInfo(DragPanelPlayerData9[i].ID);
                if (uniqInfo != null)
                {
                    int slotIndex = DragPanelCardObjectOrderIndex[i];
                    CardBaseObject[slotIndex].ShowLock(IsCardLock(uniqInfo.uniqId));
                }
            }
            // 감독 카드 라면
            else
            {
                GameManager.ManagerInfo uniqInfo = GameManager.Instance.GetMyManagerCardInfo(DragPanelPlayerData9[i].ID);
                if (uniqInfo != null)
                {
                    int slotIndex = DragPanelCardObjectOrderIndex[i];
                    CardBaseObject[slotIndex].ShowLock(IsCardLock(DragPanelPlayerData9[i].ID));
                }
            }
        }
    }

    /// <summary>
    /// In the team-management scene the lock state comes from TeamManagingMain. In any other scene
    /// it is a linear search of GameManager.TeamManagingLockList.
    /// </summary>
    private bool IsCardLock( long id )
    {
        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            return TeamManagingMain.Instance.IsCardLock( id );
        }
        else
        {
            foreach ( var lockId in GameManager.Instance.TeamManagingLockList )
            {
                if ( id == lockId )
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Adds an ID only once; adding the same ID again does nothing.
    /// </summary>
    private void AddShowNewSpritePlayerCard(long id)
    {
        foreach (long cardID in NewSpriteCardList)
        {
            if (id == cardID)
            {
                return;
            }
        }
        NewSpriteCardList.Add(id);
    }

    /// <summary>
    /// Returns right after Remove. Continuing a foreach over a List after changing it would throw
    /// on the next step.
    /// </summary>
    private void RemoveShowNewSpritePlayerCard(long id)
    {
        foreach (long cardID in NewSpriteCardList)
        {
            if (id == cardID)
            {
                NewSpriteCardList.Remove(id);
                return;
            }
        }
    }

    /// <summary>
    /// Overload keyed by list position; an unknown key does nothing.
    /// </summary>
    public void RemoveShowNewSpritePlayerCard(int slotIndex)
    {
        ManagingPlayerCardData playerCardData = null;
        
        SubPlayerDataList.TryGetValue(slotIndex, out playerCardData);
        
        if (playerCardData != null)
        {
            RemoveShowNewSpritePlayerCard(playerCardData.ID);
        }
    }

    /// <summary>
    /// Turns each container's "new" badge on or off according to whether the card at that window
    /// position is in NewSpriteCardList.
    /// </summary>
    public void UpdateAllNewSprite()
    {
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            long ID = DragPanelPlayerData9[i].ID;
            int index = DragPanelCardObjectOrderIndex[i];

            bool bExist = false;
            foreach (long cardID in NewSpriteCardList)
            {
                if (ID == cardID)
                {
                    CardBaseObject[index].ShowNew(true);
                    bExist = true;
                    break;
                }
            }

            if (!bExist)
            {
                CardBaseObject[index].ShowNew(false);
            }
        }
    }

    /// <summary>
    /// Re-places markers after the window changes. For each window position, every in-use marker
    /// whose ID matches is moved over that container at an offset of (+3, -2) with z -70, and free
    /// markers are hidden. In sell or level-up mode each card's selection overlay is also set by
    /// whether its ID is in SelectSellCheckPlayerCardID.
    /// </summary>
    private void UpdateSelectSprite()
    {
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            int index = DragPanelCardObjectOrderIndex[i];

            for (int check = 0; check < 3; ++check)
            {
                if (SelectCheckPlayerCardID[check] == -1)
                {
                    MultiSelection_Panel[check].gameObject.SetActive(false);
                }
                else if (DragPanelPlayerData9[i].ID == SelectCheckPlayerCardID[check])
                {
                    UnityEngine.Vector3 cardPosition = new UnityEngine.Vector3(CardBaseParentObject[index].transform.localPosition.x, CardBaseParentObject[index].transform.localPosition.y - 1.0f, -150.0f);
                    MultiSelection_Panel[check].gameObject.SetActive(true);
                    MultiSelection_Panel[check].transform.localPosition = new UnityEngine.Vector3(cardPosition.x + 3.0f, cardPosition.y - 1.0f, -70.0f);
                }
            }

            // Card Sell
            if (TeamManagingMain.Instance.bCardSell == true || TeamManagingMain.Instance.bPlayerLevelUp == true)
            {
                bool isCheck = false;
                for (int check = 0; check < CheckMaxCount; ++check)
                {
                    if (DragPanelPlayerData9[i].ID == SelectSellCheckPlayerCardID[check])
                    {
                        isCheck = true;
                        break;
                    }
                }

                // The order map gives the container that shows position i.
                CardBaseObject[DragPanelCardObjectOrderIndex[i]].ShowSelection(isCheck);
            }
        }
    }

    //선수 선택 텍스트 출력 코루틴
    public void UpdateSelectingTextSprite()
    {
        // Acts only while tab 0 is showing. The coroutine waits one frame before placing the
        // label.
        if(TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex == 0)
            StartCoroutine(WaitUpdateSelectingTextSprite());
    }

    /// <summary>
    /// Hides the label, then shows it at z -100 over the container of the window position holding
    /// SelectingTextPlayerCardID. If that card is not in the window, the label stays hidden.
    /// </summary>
    private System.Collections.IEnumerator WaitUpdateSelectingTextSprite()
    {
        yield return 0;

        SelectingText_Panel.gameObject.SetActive( false );

        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            int index = DragPanelCardObjectOrderIndex[i];
            if ( DragPanelPlayerData9[i].ID == SelectingTextPlayerCardID )
            {
                UnityEngine.Vector3 cardPosition = new UnityEngine.Vector3( CardBaseParentObject[index].transform.localPosition.x, CardBaseParentObject[index].transform.localPosition.y, -100f );
                SelectingText_Panel.gameObject.SetActive( true );
                SelectingText_Panel.transform.localPosition = cardPosition;
            }
        }
    }

    /// <summary>
    /// Schedules a full redraw of the window. In the team-management scene it runs only while tab 0
    /// is active, in the mini-game lobby it always runs, and in other scenes nothing happens. The
    /// redraw itself waits one frame.
    /// </summary>
    public void UpdateCardObjectData()
    {
        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            if ( TeamManagingMain.Instance.TabMenu_Panel == null || TeamManagingMain.Instance.TabMenu_Panel.CurrentTabIndex != 0 )
                return;

            StartCoroutine( WaitUpdateCardObjectData() );
        }
        else if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MINI_GAME_LOBBY )
        {
            StartCoroutine( WaitUpdateCardObjectData() );
        }
    }

    /// <summary>
    /// For each window position it clears the emblem, then either hides an empty position or
    /// rebuilds the card, sets recommend badges, places the selecting label, chooses the emblem and
    /// updates player condition. Records are read after the one-frame wait, so the drawing reflects
    /// what they hold at that point, not when the redraw was scheduled.
    /// </summary>
    private System.Collections.IEnumerator WaitUpdateCardObjectData()
    {
        yield return 0;

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            int index = DragPanelCardObjectOrderIndex[i];
            CardBaseObject[index].ShowEmblem(false, -1);

            if (DragPanelPlayerData9[i].ID == -1)
            {
                // ID -1 marks a position past the end of the list.
                CardBaseParentObject[index].SetActive(false);
            }
            else
            {
                if (DragPanelPlayerData9[i].bManager == true)
                {
                    CardBaseParentObject[index].SetActive( true );
                    CardBaseObject[index].MakeManagerCard( DragPanelPlayerData9[i].ID );
                    CardBaseObject[index].ShowLock( IsCardLock( DragPanelPlayerData9[i].ID ) );
                }
                else
                {
                    GameManager.PlayerInfo info =
                        GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );

                    if ( info != null )
                    {
                        CardBaseParentObject[index].SetActive( true );
                        CardBaseObject[index].MakePlayerCard( info, UniformIndex, false, -1 );
                        CardBaseObject[index].ShowLock( IsCardLock( info.uniqId ) );
                    }
                    else
                    {
                        // A player card that GameManager no longer knows is hidden instead of
                        // being drawn.
                        CardBaseParentObject[index].SetActive( false );
                    }
                }

                // Level 2 shows the complete-recommend badge and level 1 the recommend badge. A
                // card with IsTimer set receives ShowCompleteRecommend(false) instead. Level 0
                // turns both badges off.
                if ( DragPanelPlayerData9[i].RecommendPosition == 2 )
                {
                    if ( !CardBaseObject[index].IsTimer )
                    {
                        CardBaseObject[index].ShowCompleteRecommend( true );
                    }
                    else
                    {
                        CardBaseObject[index].ShowCompleteRecommend( false );
                    }
                }
                else if ( DragPanelPlayerData9[i].RecommendPosition == 1 )
                {
                    if ( !CardBaseObject[index].IsTimer )
                    {
                        CardBaseObject[index].ShowRecommend( true );
                    }
                    else
                    {
                        CardBaseObject[index].ShowCompleteRecommend( false );
                    }
                }
                else if ( DragPanelPlayerData9[i].RecommendPosition == 0 )
                {
                    CardBaseObject[index].ShowRecommend( false );
                    CardBaseObject[index].ShowCompleteRecommend( false );
                }

                if ( DragPanelPlayerData9[i].ID == SelectingTextPlayerCardID )
                {
                    UnityEngine.Vector3 cardPosition =
                        new UnityEngine.Vector3( CardBaseParentObject[index].transform.localPosition.x,
                            CardBaseParentObject[index].transform.localPosition.y, -100f );
                    SelectingText_Panel.gameObject.SetActive( true );
                    SelectingText_Panel.transform.localPosition = cardPosition;
                }

                // Emblem precedence: show-all-nation (kind 0) first, then show-all-club (kind 1),
                // then a sort by a single nation or club code, which marks only cards with that
                // code. Managers are matched on nation_code and club_code, players on
                // set_nation_code and set_club_code. Only players get kind 2, under MAX_GRADE.
                if ( DragPanelPlayerData9[i].bManager == true )
                {
                    GameManager.ManagerInfo info =
                        GameManager.Instance.GetMyManagerCardInfo( DragPanelPlayerData9[i].ID );

                    if ( info != null )
                    {
                        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 0 );
                        }
                        else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 1 );
                        }
                        else if ( GameManager.Instance.TeamManagingSortType ==
                                  GameManager.TEAMMANAGING_SORTTYPE.NATION )
                        {
                            if ( info.tableOriginCardInfo.nation_code == GameManager.Instance.TeamManagingSortNationCode )
                                CardBaseObject[index].ShowEmblem( true, 0 );
                        }
                        else if ( GameManager.Instance.TeamManagingSortType ==
                                  GameManager.TEAMMANAGING_SORTTYPE.CLUB )
                        {
                            if ( info.tableOriginCardInfo.club_code == GameManager.Instance.TeamManagingSortClubCode )
                                CardBaseObject[index].ShowEmblem( true, 1 );
                        }
                    }
                }
                else
                {
                    GameManager.PlayerInfo info =
                        GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
                    if ( info != null )
                    {
                        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 0 );
                        }
                        else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 1 );
                        }
                        else if ( GameManager.Instance.TeamManagingSortType ==
                                  GameManager.TEAMMANAGING_SORTTYPE.NATION )
                        {
                            if ( info.tableOriginCardInfo.set_nation_code ==
                                 GameManager.Instance.TeamManagingSortNationCode )
                                CardBaseObject[index].ShowEmblem( true, 0 );
                        }
                        else if ( GameManager.Instance.TeamManagingSortType ==
                                  GameManager.TEAMMANAGING_SORTTYPE.CLUB )
                        {
                            if ( info.tableOriginCardInfo.set_club_code == GameManager.Instance.TeamManagingSortClubCode )
                                CardBaseObject[index].ShowEmblem( true, 1 );
                        }
                        else if ( GameManager.Instance.TeamManagingSortType ==
                                  GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE )
                        {
                            CardBaseObject[index].ShowEmblem( true, 2 );
                        }

                        CardBaseObject[index].UpdateConditionSprite( info.condition );
                    }
                }
            }
        }

        // Reapplied after the rebuild loop so each container's badge matches the card it now
        // shows.
        UpdateAllNewSprite();
    }

    /// <summary>
    /// Gives every list entry a recommend level. If the complete position is "M", every manager
    /// gets 1 and every player 0. Otherwise a player whose table position equals
    /// completeRecommendPosition gets 2, one equal to recommendPosition gets 1, and any other gets
    /// 0; entries with no player info keep their level. Example: ("CB","WB") gives a CB 2, a WB 1
    /// and a GK 0. Both strings are stored for later sorts, then the window is reloaded and
    /// redrawn.
    /// </summary>
    public void UpdateRecommendCard(string completeRecommendPosition, string recommendPosition)
    {
        if (completeRecommendPosition == "M")
        {
            foreach (var playerData in SubPlayerDataList)
            {
                if (playerData.Value.bManager == true)
                {
                    playerData.Value.RecommendPosition = 1;
                }
                else
                {
                    playerData.Value.RecommendPosition = 0;
                }
            }
        }
        else
        {
            foreach (var playerData in SubPlayerDataList)
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(playerData.Value.ID);
                if (info != null)
                {
                    if (completeRecommendPosition == info.tableOriginCardInfo.position)
                    {
                        playerData.Value.RecommendPosition = 2;
                    }
                    else if (recommendPosition == info.tableOriginCardInfo.position)
                    {
                        playerData.Value.RecommendPosition = 1;
                    }
                    else
                    {
                        playerData.Value.RecommendPosition = 0;
                    }
                }
            }
        }

        currentCompleteRecommendPosition = completeRecommendPosition;
        currentRecommendPosition = recommendPosition;
        
        UpdateDragPanelCardOrderID();
        UpdateCardObjectData();
    }

    /// <summary>
    /// Resets every entry to level 0 and forgets the stored positions, so later sorts have nothing
    /// to re-apply.
    /// </summary>
    public void ClearRecommendCard()
    {
        foreach (var playerData in SubPlayerDataList)
        {
            playerData.Value.RecommendPosition = 0;
        }

        currentCompleteRecommendPosition = string.Empty;
        currentRecommendPosition = string.Empty;
        
        UpdateDragPanelCardOrderID();
        UpdateCardObjectData();
    }

    /// <summary>
    /// Shows or hides the uniform shader sprite and effect objects of the top and bottom rows by
    /// their world y. At 0.5 or above, or at -1.0 or below, both are hidden; between those values
    /// both are shown. Each row is handled as three consecutive containers from its row start.
    /// </summary>
    private void UpdateDoNotClippingObjectVisible()
    {
        int firstCard = DragPanelCardObjectOrderIndex[0];
        if (CardBaseParentObject[firstCard].transform.position.y >= 0.5)
        {
            CardBaseObject[firstCard].VisibleUniformShaderSprite(false);
            CardBaseObject[firstCard].VisibleEffectObject(false);

            CardBaseObject[firstCard + 1].VisibleUniformShaderSprite(false);
            CardBaseObject[firstCard + 1].VisibleEffectObject(false);

            CardBaseObject[firstCard + 2].VisibleUniformShaderSprite(false);
            CardBaseObject[firstCard + 2].VisibleEffectObject(false);
        }
        else if (CardBaseParentObject[firstCard].transform.position.y <= -1.0f)
        {
            CardBaseObject[firstCard].VisibleEffectObject(false);
            CardBaseObject[firstCard + 1].VisibleEffectObject(false);
            CardBaseObject[firstCard + 2].VisibleEffectObject(false);

            if (CardBaseParentObject[firstCard].transform.position.y <= -0.65f)
            {
                CardBaseObject[firstCard].VisibleUniformShaderSprite(false);
                CardBaseObject[firstCard + 1].VisibleUniformShaderSprite(false);
                CardBaseObject[firstCard + 2].VisibleUniformShaderSprite(false);
            }
        }
        else if (CardBaseParentObject[firstCard].transform.position.y < 0.5)
        {
            CardBaseObject[firstCard].VisibleUniformShaderSprite(true);
            CardBaseObject[firstCard].VisibleEffectObject(true);

            CardBaseObject[firstCard + 1].VisibleUniformShaderSprite(true);
            CardBaseObject[firstCard + 1].VisibleEffectObject(true);

            CardBaseObject[firstCard + 2].VisibleUniformShaderSprite(true);
            CardBaseObject[firstCard + 2].VisibleEffectObject(true);
        }
        else if (CardBaseParentObject[firstCard].transform.position.y > -1.0f)
        {
            CardBaseObject[firstCard].VisibleEffectObject(true);
            CardBaseObject[firstCard + 1].VisibleEffectObject(true);
            CardBaseObject[firstCard + 2].VisibleEffectObject(true);

            if (CardBaseParentObject[firstCard].transform.position.y > -0.65f)
            {
                CardBaseObject[firstCard].VisibleUniformShaderSprite(true);
                CardBaseObject[firstCard + 1].VisibleUniformShaderSprite(true);
                CardBaseObject[firstCard + 2].VisibleUniformShaderSprite(true);
            }
        }

        int lastCard = DragPanelCardObjectOrderIndex[9];
        if (CardBaseParentObject[lastCard].transform.position.y >= 0.5)
        {
            CardBaseObject[lastCard].VisibleUniformShaderSprite(false);
            CardBaseObject[lastCard].VisibleEffectObject(false);

            CardBaseObject[lastCard + 1].VisibleUniformShaderSprite(false);
            CardBaseObject[lastCard + 1].VisibleEffectObject(false);

            CardBaseObject[lastCard + 2].VisibleUniformShaderSprite(false);
            CardBaseObject[lastCard + 2].VisibleEffectObject(false);
        }
        else if (CardBaseParentObject[lastCard].transform.position.y <= -1.0f)
        {
            CardBaseObject[lastCard].VisibleEffectObject(false);
            CardBaseObject[lastCard + 1].VisibleEffectObject(false);
            CardBaseObject[lastCard + 2].VisibleEffectObject(false);

            if (CardBaseParentObject[lastCard].transform.position.y <= -0.65f)
            {
                CardBaseObject[lastCard].VisibleUniformShaderSprite(false);
                CardBaseObject[lastCard + 1].VisibleUniformShaderSprite(false);
                CardBaseObject[lastCard + 2].VisibleUniformShaderSprite(false);
            }
        }
        else if (CardBaseParentObject[lastCard].transform.position.y < 0.5)
        {
            CardBaseObject[lastCard].VisibleUniformShaderSprite(true);
            CardBaseObject[lastCard].VisibleEffectObject(true);

            CardBaseObject[lastCard + 1].VisibleUniformShaderSprite(true);
            CardBaseObject[lastCard + 1].VisibleEffectObject(true);

            CardBaseObject[lastCard + 2].VisibleUniformShaderSprite(true);
            CardBaseObject[lastCard + 2].VisibleEffectObject(true);
        }
        else if (CardBaseParentObject[lastCard].transform.position.y > -1.0f)
        {
            CardBaseObject[lastCard].VisibleEffectObject(true);
            CardBaseObject[lastCard + 1].VisibleEffectObject(true);
            CardBaseObject[lastCard + 2].VisibleEffectObject(true);

            if (CardBaseParentObject[lastCard].transform.position.y > -0.65f)
            {
                CardBaseObject[lastCard].VisibleUniformShaderSprite(true);
                CardBaseObject[lastCard + 1].VisibleUniformShaderSprite(true);
                CardBaseObject[lastCard + 2].VisibleUniformShaderSprite(true);
            }
        }
    }

    /// <summary>
    /// Snaps the list back to its start. It hides the scroll bar and markers, repositions the grid
    /// and resets the draggable panel, then restores the clip range's earlier x. The scroll bar is
    /// shown only for ten or more entries, with CheckMaxCount serving as the threshold, and is then
    /// resized.
    /// </summary>
    public void MoveDragPanelStartPosition()
    {
        InvisibleScrollBar_Sprite.gameObject.SetActive(false);
        MultiSelection_Panel[0].gameObject.SetActive(false);
        MultiSelection_Panel[1].gameObject.SetActive(false);
        MultiSelection_Panel[2].gameObject.SetActive(false);
        float oldx = ItemList_Panel.clipRange.x;
        Grid.Reposition();
        UIDraggablePanel draggablePanel = ItemList_Panel.GetComponent<UIDraggablePanel>();
        draggablePanel.ResetPosition();
        draggablePanel.RestrictWithinBounds(true);
        // The x saved before the reset is written back, so only the clip range's other components
        // keep the result of the reset.
        var old = ItemList_Panel.clipRange;
        old.x = oldx;
        ItemList_Panel.clipRange = old;

        UpdateInvisibleScrollBarSize();
        if (SubPlayerDataList.Count < CheckMaxCount)
        {
            InvisibleScrollBar_Sprite.gameObject.SetActive(false);
        }
        else
        {
            InvisibleScrollBar_Sprite.gameObject.SetActive(true);
        }

        UpdateInvisibleScrollBarSize();
    }

    /// <summary>
    /// Resets the window to the identity order with fresh empty records, then loads and redraws it
    /// from the current DragPanelRollCounter. Callers that want the top of the list reset the
    /// counter first, as RefreshAllPlayerList does.
    /// </summary>
    public void InitializeDragPanelValue()
    {
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            DragPanelCardObjectOrderIndex[i] = i;
            DragPanelPlayerData9[i] = new ManagingPlayerCardData();
        }

        UpdateDragPanelCardOrderID();
        UpdateCardObjectData();

        if (SubPlayerDataList.Count < CheckMaxCount)
        {
            InvisibleScrollBar_Sprite.gameObject.SetActive(false);
        }
        else
        {
            InvisibleScrollBar_Sprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only stores the index; cards show the new uniform at their next redraw.
    /// </summary>
    public void ChangeUniformAllPlayer(int uniformIndex)
    {
        UniformIndex = uniformIndex;
    }

    /// <summary>
    /// Builds everything in dependency order: uniform, clip window, scroll-bar defaults, the list
    /// from GameManager, card pool, sort tables, window, sort, renumbering, type-sort buttons and
    /// finally their labels. InitializeSortInfo must come before InitTypeSortButtonObject, which
    /// needs the pool size, and before SetSortButtonText, which fills those buttons. The card pool
    /// must exist before InitializeDragPanelValue draws.
    /// </summary>
    public void Initialize()
    {
        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            UniformIndex = TeamManagingMain.Instance.ChangeUniform;
        }
        else
        {
            UniformIndex = (int)GameManager.Instance.myUniformDeckCode;
        }

        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 2501 );

        UIRoot uiRoot = FindObjectOfType( typeof( UIRoot ) ) as UIRoot;
        UnityEngine.Vector4 clipRange = ItemList_Panel.clipRange;
        if ( uiRoot )
        {
            // The clip height is the UIRoot height minus the bottom-right dummy's y plus the
            // top-left dummy's y. addY moves the clip centre down and the panel up by the same
            // amount, so the window stays in place within the parent while the content inside it
            // moves up. Example: a height of 600 gives addY = 300 - 200 = 100.
            clipRange.w = uiRoot.manualHeight - tfBottomRightDummy.localPosition.y + tfTopLeftDummy.localPosition.y;
            float addY = ( clipRange.w * 0.5f - 200f );
            clipRange.y -= addY;
            ItemList_Panel.transform.localPosition = new UnityEngine.Vector3( ItemList_Panel.transform.localPosition.x, ItemList_Panel.transform.localPosition.y + addY, ItemList_Panel.transform.localPosition.z );
            ItemList_Panel.clipRange = clipRange;
        }

        InvisibleScrollBarBoxCollider = InvisibleScrollBar_Sprite.GetComponent<UnityEngine.BoxCollider>();
        InvisibleScrollBar_Sprite.gameObject.SetActive(false);
        SortButtons_Panel.gameObject.SetActive(false);
        // Captured only while still zero, so a repeated Initialize keeps the first values instead
        // of ones UpdateInvisibleScrollBarSize has since changed.
        if (InvisibleScrollBarDefaultPosition == UnityEngine.Vector3.zero)
        {
            InvisibleScrollBarDefaultPosition = InvisibleScrollBar_Sprite.transform.localPosition;
        }

        if (InvisibleScrollBarDefaultScale == UnityEngine.Vector3.zero)
        {
            InvisibleScrollBarDefaultScale = InvisibleScrollBar_Sprite.transform.localScale;
        }

        ItemListPanelDefaultPosition = new UnityEngine.Vector3(-170.0f, -68.5f, 0.0f);

        Counter_Label.pivot = UIWidget.Pivot.Right;
        MaxCounter_Label.pivot = UIWidget.Pivot.Left;

        
        // New dictionaries on every Initialize. SetSubPlayerList fills the live list next, and the
        // undo snapshot stays empty until ApplySubPlayerListChange.
        SubPlayerDataList = new System.Collections.Generic.Dictionary<int, ManagingPlayerCardData>();
        LastSavedPlayerDataList = new System.Collections.Generic.Dictionary<int, ManagingPlayerCardData>();
        SetSubPlayerList();

        for (int i = 0; i < 3; ++i)
        {  
            // All three markers start free.
            SelectCheckPlayerCardID[i] = -1;
        }

        for (int i = MaxDragCardNum; i < MaxDragCardNum; ++i)
        {
            CardBaseParentObject[i].transform.parent = null;
            CardBaseParentObject[i].SetActive(false);
        }
        Grid.Reposition();

        // The combine, recommend and redo buttons stay active in every scene except the mini-game
        // lobby.
        if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MINI_GAME_LOBBY)
        {
            Combine_Button.gameObject.SetActive( false );
            Recommend_Button.gameObject.SetActive( false );
            Redo_Button.gameObject.SetActive( false );
        }

        UpdateOwnCardCount();

        UnityEngine.GameObject obj = null;
        // The pool is built only once; a repeated Initialize reuses the existing twelve objects.
        if (CardBaseObject == null)
        {
            CardBaseObject = new CardBaseGlobal[MaxDragCardNum];
            for (int i = 0; i < MaxDragCardNum; ++i)
            {
                if (CardBaseObject[i] == null)
                {
                    obj = UnityEngine.Object.Instantiate( Resource.Load<UnityEngine.GameObject>( "Prefabs/CardBaseObject_Global" ) ) as UnityEngine.GameObject;
                    CardBaseObject[i] = obj.GetComponent<CardBaseGlobal>();
                    CardBaseObject[i].transform.parent = CardBaseParentObject[i].transform;
                    CardBaseObject[i].transform.localPosition = UnityEngine.Vector3.zero;
                    // Cards are scaled to 0.65 and given UIDragPanelContents so that a drag
                    // starting on a card moves the panel.
                    CardBaseObject[i].transform.localScale = new UnityEngine.Vector3(0.65f, 0.65f, 1.0f);
                    CardBaseObject[i].gameObject.AddComponent<UIDragPanelContents>();
                    // All twelve share this name; taps are matched by container name instead.
                    CardBaseObject[i].name = "CardBaseObject";
                }
            }
        }

        // Sort tables come first because the nation and club sorts read them. The window is
        // created before sorting because UpdateSortResult reloads it through UpdateRecommendCard,
        // which writes into the window records.
        InitializeSortInfo();
        InitializeDragPanelValue();
        SortByCurrentType();

        // Renumbers after the sort so that development cards, which UpdateSortResult inserts
        // first, take the lowest keys; this also records the first and last IDs.
        UpdateSubPlayerList();
        InitTypeSortButtonObject();
        SetSortButtonText();

        // Hidden again at the end, overriding what InitializeDragPanelValue set.
        InvisibleScrollBar_Sprite.gameObject.SetActive( false );
    }

    /// <summary>
    /// Sets the development flag on the first entry with this ID. The order does not change until
    /// the next sort.
    /// </summary>
    public void ReChangeDevelopment(long id, bool bDevelopement)
    {
        foreach ( var data in SubPlayerDataList )
        {
            if ( data.Value.ID == id )
            {
                data.Value.bDevelopment = bDevelopement;
                return;
            }
        }
    }

    /// <summary>
    /// Finds the list key for the ID and removes that entry, then drops the card's new-card badge.
    /// The return right after the call is needed because RemoveCard(int) changes the dictionary
    /// being enumerated.
    /// </summary>
    public void RemoveCard(long id)
    {
        foreach ( var data in SubPlayerDataList )
        {
            if ( data.Value.ID == id )
            {
                RemoveCard( data.Key );
                RemoveShowNewSpritePlayerCard( id );
                return;
            }
        }
    }

    /// <summary>
    /// Removes the entry at a list key. Whether or not the key existed, the list is then renumbered
    /// to 0..n-1 and the owned count refreshed; the window is not redrawn here.
    /// </summary>
    public void RemoveCard(int slotIndex)
    {
        ManagingPlayerCardData outData = null;
        SubPlayerDataList.TryGetValue(slotIndex, out outData);

        if (outData != null)
        {
            GameManager.PlayerCard pcinfo = GameManager.Instance.GetPlayerCardTable(outData.Code);
            GameManager.ManagerCardTable mcInfo = GameManager.Instance.GetManagerTableData(outData.Code);

            // The table lookups only decide whether a message is logged; the entry is removed
            // either way.
            if (pcinfo != null || mcInfo != null)
            {
                if (pcinfo != null)
                {
                }
                if (mcInfo != null)
                {
                }
            }
            else
            {
                Debug.Log("삭제 실패 : " + outData.ID + "," + outData.Code);
            }

            outData = null;
            // Leaves a gap in the keys, which the following UpdateSubPlayerList closes.
            SubPlayerDataList.Remove(slotIndex);
        }

        UpdateSubPlayerList();
        UpdateOwnCardCount();
    }

    /// <summary>
    /// Makes the current list the undo point. It renumbers, then stores field-by-field copies so
    /// that later edits to live entries do not reach the snapshot. RecommendPosition is not copied,
    /// so it restores as 0.
    /// </summary>
    public void ApplySubPlayerListChange()
    {
        UpdateSubPlayerList();
        LastSavedPlayerDataList.Clear();

        foreach (var saveTarget in SubPlayerDataList)
        {
            ManagingPlayerCardData newData = new ManagingPlayerCardData();
            newData.bManager = saveTarget.Value.bManager;
            newData.bDevelopment = saveTarget.Value.bDevelopment;
            newData.CardObjectName = saveTarget.Value.CardObjectName;
            newData.Code = saveTarget.Value.Code;
            newData.ID = saveTarget.Value.ID;
            newData.SelectSpriteIndex = saveTarget.Value.SelectSpriteIndex;
            LastSavedPlayerDataList.Add(saveTarget.Key, newData);
        }
    }

    // 선수 슬롯 변경 취소
    private bool UndoLastListChange()
    {
        // Returns true when there is nothing to undo. Only keys present in both the snapshot and
        // the live list are compared, and a different ID at any shared key counts as a change.
        // Example: a snapshot of {0:A,1:B} against a live list of {0:B,1:A} differs at both keys,
        // so the list is restored. After restoring, it returns false.
        bool bUndoResult = true;
        foreach (var lastList in LastSavedPlayerDataList)
        {
            foreach (var currentList in SubPlayerDataList)
            {
                if ((lastList.Key == currentList.Key) && (lastList.Value.ID != currentList.Value.ID))
                {
                    bUndoResult = false;
                }
            }

            if (!bUndoResult)
            {
                break;
            }
        }

        if (bUndoResult)
        {
            return true;
        }

        // 리스트 변경전 리스트 다엎어쓰기
        SubPlayerDataList.Clear();
        // Copies again so the snapshot stays intact for a later undo.
        foreach (var lastList in LastSavedPlayerDataList)
        {
            ManagingPlayerCardData newData = new ManagingPlayerCardData();
            newData.bManager = lastList.Value.bManager;
            newData.bDevelopment = lastList.Value.bDevelopment;
            newData.CardObjectName = lastList.Value.CardObjectName;
            newData.Code = lastList.Value.Code;
            newData.ID = lastList.Value.ID;
            newData.SelectSpriteIndex = lastList.Value.SelectSpriteIndex;
            SubPlayerDataList.Add(lastList.Key, newData);
        }

        // Re-sorts the restored entries by the current sort type before renumbering them and
        // reloading the window.
        SortByCurrentType();
        UpdateSubPlayerList();
        UpdateDragPanelCardOrderID();

        // Redraws only entries that are in the window; restored player cards also have their
        // team-leader sprite turned off.
        foreach ( var list in SubPlayerDataList )
        {
            if ( list.Value.bManager == false )
            {
                for ( int i = 0; i < MaxDragCardNum; ++i )
                {
                    if ( DragPanelPlayerData9[i].ID == list.Value.ID )
                    {
                        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
                        if ( playerInfo != null )
                        {
                            CardBaseObject[DragPanelCardObjectOrderIndex[i]].MakePlayerCard(playerInfo, UniformIndex, false, -1);
                            CardBaseObject[DragPanelCardObjectOrderIndex[i]].SetTeamLaederSprite(false);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < MaxDragCardNum; ++i)
                {
                    if (DragPanelPlayerData9[i].ID == list.Value.ID)
                    {
                        CardBaseObject[DragPanelCardObjectOrderIndex[i]].MakeManagerCard(list.Value.ID);
                    }
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// Builds the list from GameManager, players first and then managers, with keys 0,1,2,... in
    /// map enumeration order. In the team-management scene, a player whose ID is in any of the
    /// first eleven deck slots is left out. The manager in the manager deck slot is left out in
    /// every scene.
    /// </summary>
    private void SetSubPlayerList()
    {
        if (SubPlayerDataList == null)
        {
            return;
        }

        int index = 0;
        SubPlayerDataList.Clear();

        // 선수 카드 리스트
        foreach ( var obj in GameManager.Instance.myAllPlayerCardMap )
        {
            GameManager.PlayerInfo info = obj.Value as GameManager.PlayerInfo;
            
            bool bUsingPlayer = false;
            // Deck entries 0 to 10 are checked; a player found there counts as in use.
            for ( int i = 0; i < 11; i++ )
            {
                if (GameManager.Instance.myCardDeckId[ i ] == obj.Key)
                {
                    bUsingPlayer = true;
                    break;
                }
            }

            if ( ( bUsingPlayer == true ) && ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING ) )
                continue;

            ManagingPlayerCardData managingPlayer = new ManagingPlayerCardData();
            managingPlayer.bManager = false;
            managingPlayer.Code = info.tableOriginCardInfo.index;
            managingPlayer.ID = obj.Key;
            managingPlayer.bDevelopment = info.IsEvolution;
            SubPlayerDataList.Add( index, managingPlayer );
            ++index;
        }

        // 감독 카드 리스트
        foreach ( var obj in GameManager.Instance.myAllManagerCardMap )
        {
            GameManager.ManagerInfo info = obj.Value as GameManager.ManagerInfo;
            if ( GameManager.Instance.myManagerDeckId.v == obj.Key )
                continue;

            ManagingPlayerCardData managingPlayer = new ManagingPlayerCardData();
            managingPlayer.bManager = true;
            managingPlayer.Code = info.tableOriginCardInfo.index;
            managingPlayer.ID = obj.Key;
            managingPlayer.bDevelopment = info.IsPotential;
            SubPlayerDataList.Add( index, managingPlayer );
            ++index;
        }

    }

    /// <summary>
    /// Updates the condition sprite of every visible player card; positions with no player info are
    /// skipped.
    /// </summary>
    public void RefreshAllCardCondition()
    {
        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
            if ( info != null )
            {
                int slotIndex = DragPanelCardObjectOrderIndex[i];
                CardBaseObject[slotIndex].UpdateConditionSprite( info.condition );
            }
        }
    }

    // 전체 카드 데이터 저장
    // 카드정렬시 카드 정보가 데이터에 남지 않는 버그 존재
    // 데이터 변경시 강제로 정렬시키고 배열에 다시 넣어줌.
    // 각각의 카드는 Code를 가지고 있으며 이는 PlayerTable의 index를 뜻함
    public void UpdateSubPlayerList()
    {
        if (SubPlayerDataList == null)
        {
            return;
        }

        // Renumbering: values are copied out in the order the dictionary enumerates them, the
        // dictionary is cleared, and they go back under keys 0..n-1. Example: keys {0,2,5} become
        // {0,1,2} with the same order. Duplicate IDs are only logged, not removed.
        ManagingPlayerCardData[] tempManagingPlayerData = new ManagingPlayerCardData[SubPlayerDataList.Count];
        
        int index = 0;
        foreach (var listData in SubPlayerDataList)
        {
            tempManagingPlayerData[index] = listData.Value;
            ++index;
        }

        SubPlayerDataList.Clear();

        string log = string.Empty;

        for( int i = 0; i < tempManagingPlayerData.Length; ++i )
        {
            for( int j = 0; j < tempManagingPlayerData.Length; ++j )
            {
                if( i == j )
                    continue;

                if( tempManagingPlayerData[i].ID == tempManagingPlayerData[j].ID )
                {
                    log += (i + "," + j + "  같은 id 존재  " + tempManagingPlayerData[j].ID + "\r\n");
                    break;
                } 
            }

        }

        if( log.Length > 0 )
        {
            Debug.Log( log );
        }


        for (int i = 0; i < tempManagingPlayerData.Length; ++i)
        {
            SubPlayerDataList.Add(i, tempManagingPlayerData[i]);

            // The IDs at key 0 and key n-1 mark the ends of the list for UpdateCardPosition.
            if (i == 0)
            {
                DragPanelFirstCardID = tempManagingPlayerData[i].ID;
            }
            else if (i == tempManagingPlayerData.Length - 1)
            {
                DragPanelLastCardID = tempManagingPlayerData[i].ID;
            }
        }
    }

    /// <summary>
    /// Appends the card at key Count, which is free while keys run 0..n-1, marks it new, then
    /// renumbers and re-sorts by the current type. If GameManager has no info for the ID, Code
    /// stays -1, so sorts that go through GetSortDataByCardCode put it in no bucket and
    /// UpdateSortResult appends it after the sorted cards.
    /// </summary>
    public void AddCard(long id, bool bManager = false)
    {
        ManagingPlayerCardData newPlayerCard = new ManagingPlayerCardData();

        newPlayerCard.ID = id;
        newPlayerCard.bManager = bManager;

        if (!bManager)
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(id);
            if (info != null)
            {
                newPlayerCard.Code = info.tableOriginCardInfo.index;
                newPlayerCard.bDevelopment = info.IsEvolution;
            }
        }
        else
        {
            GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(id);
            if (info != null)
            {
                newPlayerCard.Code = info.tableOriginCardInfo.index;
                newPlayerCard.bDevelopment = info.IsPotential;
            }
        }

        SubPlayerDataList.Add(SubPlayerDataList.Count, newPlayerCard);
        AddShowNewSpritePlayerCard(id);

        UpdateSubPlayerList();
        SortByCurrentType();
    }

    /// <summary>
    /// Plays or stops the "CardBaseObject_Active" animation. Stopping with id -1 stops pooled cards
    /// 0-8 and returns. Stopping one ID searches the window and falls through to the final loop
    /// when the card is not visible or has no Animation. The final loop plays or stops the visible
    /// card with that ID and does nothing if it is off screen.
    /// </summary>
    public void PlayCardClickAnimation(long id, bool bPlay)
    {
        if (!bPlay)
        {
            if (id == -1)
            {
                for (int i = 0; i < 9; ++i)
                {
                    UnityEngine.Animation playAnimation = CardBaseObject[i].GetComponent<UnityEngine.Animation>();
                    if (playAnimation != null)
                    {
                        if (bPlay)
                        {
                            playAnimation.Play("CardBaseObject_Active");
                        }
                        else
                        {
                            playAnimation.Stop();
                        }
                    }
                }
                return;
            }
            else
            {
                for (int i = 0; i < MaxDragCardNum; ++i)
                {
                    if (DragPanelPlayerData9[i].ID == id)
                    {
                        int index = DragPanelCardObjectOrderIndex[i];
                        UnityEngine.Animation playAnimation = CardBaseObject[index].GetComponent<UnityEngine.Animation>();
                        if (playAnimation != null)
                        {
                            if (bPlay)
                            {
                                playAnimation.Play("CardBaseObject_Active");
                            }
                            else
                            {
                                playAnimation.Stop();
                            }
                            return;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i].ID == id)
            {
                int index = DragPanelCardObjectOrderIndex[i];
                UnityEngine.Animation playAnimation = CardBaseObject[index].GetComponent<UnityEngine.Animation>();
                if (playAnimation != null)
                {
                    if (bPlay)
                    {
                        playAnimation.Play("CardBaseObject_Active");
                    }
                    else
                    {
                        playAnimation.Stop();
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Handles a tap on a card container. The container is matched by name to its window position,
    /// the list entry with that ID is found, and the tap is recorded as the first or second
    /// selection. At most one mode then runs, tested in this order: compare, player change, manager
    /// change, level-up, sell, and otherwise evolution, combine or the default view. The click
    /// sound plays unless a branch returned early.
    /// </summary>
    private void PlayerCardClicked( UnityEngine.GameObject obj )
    {
        if ( TutorialManager.Instance.isRunning() )
        {
            if ( TutorialManager.Instance.category == Tutorial.Category.COACH )
            {
                if ( TutorialManager.Instance.Progress() == false )
                    return;
            }

            if ( TutorialManager.Instance.category == Tutorial.Category.MANAGEMENT )
            {
                if ( TutorialManager.Instance.Progress() == false )
                    return;
            }
        }

        CloseSortButtonPanel();
        int index = -1;
        ManagingPlayerCardData outData = null;
        // Matching is by container name, so container names must be unique and the first match
        // wins. index is the physical container, used for the card's flags and position.
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i] == null)
            {
                continue;
            }

            if (DragPanelPlayerData9[i].CardObjectName.CompareTo(obj.name) == 0)
            {
                outData = DragPanelPlayerData9[i];
                index = DragPanelCardObjectOrderIndex[i];                
                break;
            }
        }

        // A tap with no visible match, or on a card flagged as an error card, is ignored without
        // the sound.
        if ((index < 0) || (CardBaseObject[index].bErrorCard))
            return;

        if ( TutorialManager.Instance.isRunning() )
        {
            // In the sell and strengthen tutorials only grade-0 cards accept taps, and in the sell
            // tutorial such a tap also moves to scene 3.
            if ( TutorialManager.Instance.category == Tutorial.Category.SELL_AND_INVENTORY ||
                 TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN )
            {
                // 하급 카드가 아니면 anchor 조정해 줌
                bool bLowerCard = false;
                if ( CardBaseObject[index].PlayerCardData != null && CardBaseObject[index].PlayerCardData.grade == 0 )
                    bLowerCard = true;
                if ( CardBaseObject[index].ManagerCardData != null && CardBaseObject[index].ManagerCardData.grade == 0 )
                    bLowerCard = true;

                if ( bLowerCard )
                {
                    if ( TutorialManager.Instance.category == Tutorial.Category.SELL_AND_INVENTORY )
                        TutorialManager.Instance.StartScene( Tutorial.Category.SELL_AND_INVENTORY, 3 );
                }
                else
                {
                    return;
                }
            }
        }
        
        // Finds the list entry of the tapped card to get its key; the loop breaks after the first
        // match, so only one entry is handled.
        foreach (var obj2 in SubPlayerDataList)
        {
            if (obj2.Value.ID != outData.ID)
            {
                continue;
            }

            UnityEngine.Vector3 cardPosition = new UnityEngine.Vector3(CardBaseParentObject[index].transform.localPosition.x + 3.0f, CardBaseParentObject[index].transform.localPosition.y - 1.0f, -50.0f);
            // -1 when no deck slot is selected in the selection view.
            int selectPlayerIndex = TeamManagingMain.Instance.GetSelectMainPlayerIndex();
            int selectedCardIndex = -1;
            
            // A tap becomes the second selection only while a first exists, the second is empty
            // and no deck slot is chosen; otherwise it replaces the first. Example: tapping A then
            // B gives First=A and Second=B. A third tap on C replaces First with C while Second
            // stays B.
            if (FirstSelectedCardIndex >= 0 && SecondSelectedCardID == -1 && selectPlayerIndex == -1)
            {
                SecondSelectedCardID = obj2.Value.ID;
                SecondSelectedCardIndex = obj2.Key;
                selectedCardIndex = SecondSelectedCardIndex;
            }
            else
            {
                FirstSelectedCardID = obj2.Value.ID;
                FirstSelectedCardIndex = obj2.Key;
                selectedCardIndex = FirstSelectedCardIndex;
            }

            // 이 코드에서만 컴페어를 열지않으면 이후 로직 실행이 불가능함. 그로 인해서 이런 방식을 사용할수 밖에없음.
            // 근본은 전체 슬롯 닫기에서도 컴페어가 true일때는 클로즈 하지 않도록 작업을 해야할것으로 보임.
            if (TeamManagingMain.Instance.bPlayerCompare == true)
            {
                if (CardBaseObject[index].IsFinishTime == true)
                {
                    return;
                }

                // With a deck slot chosen, that slot is compared with this card. With two
                // different list cards selected, the pair is compared. Otherwise compare mode ends
                // and the selection is cleared.
                if ( FirstSelectedCardIndex >= 0 )
                {                    
                    // 감독 카드 슬롯에 선수카드가 들어가 있을때.
                    if ( selectPlayerIndex >= 0 )
                    {
                        // 감독이나 선수 카드 모두 비교 되도록 수정.
                        TeamManagingMain.Instance.OpenComparePopup( selectPlayerIndex, obj2.Value.ID );
                    }
                    else if ( SecondSelectedCardID >= 0 ) // 2개의 카드 선택.
                    {
                        if ( FirstSelectedCardID != SecondSelectedCardID )
                        {
                            TeamManagingMain.Instance.OpenComparePopup(FirstSelectedCardID, SecondSelectedCardID);
                        }
                    }
                    else // 2개중 하나가 선택 되었을때.
                    {
                        TeamManagingMain.Instance.ClearSelectionCard();
                        TeamManagingMain.Instance.bPlayerCompare = false;
                    }
                }
                else
                {
                    TeamManagingMain.Instance.ClearSelectionCard();
                    TeamManagingMain.Instance.bPlayerCompare = false;
                }
            }
            else if (TeamManagingMain.Instance.bPlayerChange == true)
            {            
                if ( TeamManagingMain.Instance.IsDevelop( obj2.Value.ID ) )
                {
                    return;
                }

                // A chosen deck slot plus this card asks TeamManagingMain to swap them. Two list
                // cards without a deck slot show a warning, end player-change mode and clear
                // recommend badges on both views.
                if ( selectPlayerIndex >= 0 && FirstSelectedCardIndex >= 0 )
                {
                    // 덱에 듣어가 있는 카드는 바꾸기, 감독 자리 선택
                    TeamManagingMain.Instance.TryChangePlayerCardSlot( selectPlayerIndex, FirstSelectedCardIndex );
                    TeamManagingMain.Instance.ClearSelectionCard();
                }
                else if ( FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0 )
                {
                    // 덱에 듣어가 있지 않으면 두개, 하나만 선택 되었다면 그것으로 슬롯에 집어 넣음
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        GameManager.Instance.GetLocalizationSystemTxt( 1615 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1616 ), string.Empty, string.Empty, 1 );
                    TeamManagingMain.Instance.ClearSelectionCard();
                    TeamManagingMain.Instance.bPlayerChange = false;
                    TeamManagingMain.Instance.SelectionPlayerScript.ClearRecommendCard();
                    ClearRecommendCard();
                }
            }
            else if (TeamManagingMain.Instance.bManagerChange == true)
            {
                if ( TeamManagingMain.Instance.IsDevelop(obj2.Value.ID) )
                {
                    return;
                }

                // The same card as both first and second, which happens when it is tapped twice,
                // shows a warning and ends the mode. With a deck slot chosen, a manager card goes
                // to TryChangeManagerCardSlot with MaxDragCardNum - 1 as the slot, and a player
                // card gets the warning. Two list cards without a deck slot warn if either is a
                // manager and otherwise do nothing here.
                if (FirstSelectedCardIndex == SecondSelectedCardIndex)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        GameManager.Instance.GetLocalizationSystemTxt( 1614 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1616 ), string.Empty, string.Empty, 1 );
                    TeamManagingMain.Instance.ClearSelectionCard();
                    TeamManagingMain.Instance.ClearRecommendCard();
                    TeamManagingMain.Instance.bManagerChange = false;
                }
                else if (selectPlayerIndex >= 0 && FirstSelectedCardIndex >= 0)
                {
                    // 덱에 듣어가 있는 카드는 바꾸기, 감독 자리 선택
                    if (SubPlayerDataList[FirstSelectedCardIndex].bManager == true)
                    {
                        TeamManagingMain.Instance.TryChangeManagerCardSlot(MaxDragCardNum - 1, FirstSelectedCardIndex);
                        TeamManagingMain.Instance.ClearSelectionCard();
                        TeamManagingMain.Instance.ClearRecommendCard();
                    }
                    else
                    {
                        TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                            GameManager.Instance.GetLocalizationSystemTxt( 1614 ),
                            GameManager.Instance.GetLocalizationSystemTxt( 1616 ), string.Empty, string.Empty, 1 );
                        TeamManagingMain.Instance.ClearSelectionCard();
                        TeamManagingMain.Instance.ClearRecommendCard();
                        TeamManagingMain.Instance.bManagerChange = false;
                        TeamManagingMain.Instance.SelectionPlayerScript.ClearRecommendCard();
                        ClearRecommendCard();
                    }
                }
                else if (selectPlayerIndex == -1 && FirstSelectedCardIndex >= 0 && SecondSelectedCardIndex >= 0)
                {
                    // 덱에 듣어가 있지 않으면 두개, 하나만 선택 되었다면 그것으로 슬롯에 집어 넣음
                    if ((SubPlayerDataList[FirstSelectedCardIndex].bManager == true)
                        || (SubPlayerDataList[SecondSelectedCardIndex].bManager == true))
                    {
                        TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                            GameManager.Instance.GetLocalizationSystemTxt( 1614 ),
                            GameManager.Instance.GetLocalizationSystemTxt( 1616 ), string.Empty, string.Empty, 1 );
                        TeamManagingMain.Instance.ClearSelectionCard();
                        TeamManagingMain.Instance.ClearRecommendCard();
                        TeamManagingMain.Instance.bManagerChange = false;
                    }
                }
            }
            else if (TeamManagingMain.Instance.bPlayerLevelUp == true && selectedCardIndex >= 0)
            {
                // Refuses cards in development, any tap while the level-up type is 1, locked
                // cards, and cards used in another multi-deck; the last two also show a warning.
                // Nothing is added if the card being levelled is already at its maximum level.
                // Otherwise the tapped card is offered as material and checked only if the popup
                // accepts it.
                if ( TeamManagingMain.Instance.IsDevelop( obj2.Value.ID ) )
                {
                    return;
                }

                if (TeamManagingMain.Instance.PlayerLevelUpPopupScript.CurrentLevelUpType == 1)
                {
                    return;
                }

                if (IsCardLock(obj2.Value.ID))
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        string.Empty,
                        GameManager.Instance.GetLocalizationSystemTxt( 1618 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                    return;
                }

                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(obj2.Value.ID) == true)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        string.Empty,
                        GameManager.Instance.GetLocalizationSystemTxt( 1621 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                    return;
                }

                // 레벨업을 위한 해당 카드의 최대 레벨까지 소모하려는 경우는 추가하지 않음
                GameManager.PlayerInfo info =
                    GameManager.Instance.GetMyPlayerCardInfo( TeamManagingMain.Instance.PlayerLevelUpPopupScript.SelectCardID );
                if ( info != null )
                {
                    if ( TeamManagingMain.Instance.CheckMaxLevel( info.tableOriginCardInfo.grade, info.level ) )
                        return;
                }

                // Level-up material is passed by list key, while combine material is passed by ID.
                if (TeamManagingMain.Instance.PlayerLevelUpPopupScript.AddMaterialCard( selectedCardIndex, SubPlayerDataList[ selectedCardIndex ].bManager ) )
                {
                    AddSelectSellSprite(obj2.Value.ID);
                }

                if ( TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.STRENGTHEN )
                {
                    // The strengthen tutorial advances once three materials are in.
                    if ( TeamManagingMain.Instance.PlayerLevelUpPopupScript.GetMaterialCardCounter() >= 3 )
                    {
                        TutorialManager.Instance.Progress();
                    }
                }
            }
            else if (TeamManagingMain.Instance.bCardSell == true)
            {
                // Same refusals as in level-up for development, lock and other multi-decks. The
                // sell check appears only if the sell popup accepts the card.
                if (TeamManagingMain.Instance.IsDevelop(obj2.Value.ID))
                {
                    return;
                }

                if (IsCardLock(obj2.Value.ID))
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        string.Empty,
                        GameManager.Instance.GetLocalizationSystemTxt( 1618 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                    return;
                }

                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(obj2.Value.ID) == true)
                {
                    TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                        string.Empty,
                        GameManager.Instance.GetLocalizationSystemTxt( 1621 ),
                        GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                    return;
                }

                if (TeamManagingMain.Instance.CardSellPopup.AddSelllCard(obj2.Value.ID))
                {
                    AddSelectSellSprite(obj2.Value.ID);
                }
            }
            else
            {
                // In evolution mode, once a first card is chosen further taps are ignored.
                if ( TeamManagingMain.Instance.bPlayerEvolution == true && FirstSelectedCardIndex >= 0 )
                {
                    return;
                }

                // Combine mode with a first card refuses finished-timer cards, locked cards, cards
                // in another multi-deck and player cards above grade 8. Otherwise it adds the
                // tapped card as material and marks it with a multi-selection marker if the popup
                // accepts it.
                if (TeamManagingMain.Instance.bPlayerCombine == true && FirstSelectedCardIndex >= 0)
                {                    
                    if (CardBaseObject[index].IsFinishTime == true)
                    {
                        return;
                    }

                    if (IsCardLock(obj2.Value.ID))
                    {
                        TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                            string.Empty,
                            GameManager.Instance.GetLocalizationSystemTxt( 1618 ),
                            GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                        return;
                    }

                    if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(obj2.Value.ID) == true)
                    {
                        TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                            string.Empty,
                            GameManager.Instance.GetLocalizationSystemTxt( 1621 ),
                            GameManager.Instance.GetLocalizationSystemTxt( 1619 ), string.Empty, 1 );
                        return;
                    }

                    GameManager.PlayerInfo info =
                        GameManager.Instance.GetMyPlayerCardInfo( obj2.Value.ID );
                    if ( info != null )
                    {
                        if ( info.tableOriginCardInfo.grade > 8 )
                        {
                            TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
                                string.Empty,
                                GameManager.Instance.GetLocalizationSystemTxt( 1622 ),
                                string.Empty, string.Empty, 1 );
                            return;
                        }
                    }

                    if (SubPlayerDataList[FirstSelectedCardIndex] != null && TeamManagingMain.Instance.PlayerCombinePopupScript.AddMaterialCard(SubPlayerDataList[selectedCardIndex].ID, SubPlayerDataList[selectedCardIndex].bManager))
                    {
                        AddSelectCheckSprite(obj2.Value.ID);
                    }
                }
                else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
                {
                    // A finished-timer card ends its evolution (player) or leader skill (manager);
                    // any other card opens its detail popup.
                    TeamManagingMain.Instance.SelectionPlayerScript.ClearSelectedCardIndex();

                    if (CardBaseObject[index].IsFinishTime == true)
                    {
                        if (!obj2.Value.bManager)
                        {
                            TeamManagingMain.Instance.EvolutionEnd(obj2.Value.ID);
                        }
                        else
                        {
                            TeamManagingMain.Instance.ReaderSkillEnd(obj2.Value.ID);
                        }
                    }
                    else
                    {
                        OpenCardDetailPopup(obj2.Key);
                    }

                    // Selection now holds only this card with one marker, so the next tap in a
                    // pairing mode starts from it.
                    FirstSelectedCardID = obj2.Value.ID;
                    FirstSelectedCardIndex = obj2.Key;
                    SecondSelectedCardID = -1;
                    SecondSelectedCardIndex = -1;

                    DeleteAllSelectCheckSprite();
                    AddSelectCheckSprite(obj2.Value.ID);
                    
                    RemoveShowNewSpritePlayerCard(obj2.Value.ID);
                    UpdateAllNewSprite();
                }
                else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MINI_GAME_LOBBY)
                {
                    // In the mini-game lobby a tap opens the player change popup for this card.
                    MiniGameLobbyMain.Instance.OpenPlayerChangePopup( obj2.Value.ID );
                }
            }


            break;
        }

        // 선수 클릭 버튼사운드
        SoundManager.Instance.PlaySound( 1001, 0f, 1f, false, 0f, null );
    }

    /// <summary>
    /// Assigns the first free of the three markers to this ID. The scan stops at the first free
    /// slot and returns early if the ID is found in an occupied slot before it. The marker is
    /// placed over the card only if the card is visible and fewer than three are counted. The
    /// entry's SelectSpriteIndex, the ID array and the count change only if the ID is in the list.
    /// </summary>
    public void AddSelectCheckSprite(long id)
    {
        int index = -1;
        ManagingPlayerCardData outData = null;
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i] == null)
            {
                continue;
            }

            if (DragPanelPlayerData9[i].ID == id)
            {
                outData = DragPanelPlayerData9[i];
                index = DragPanelCardObjectOrderIndex[i];
                break;
            }
        }

        int emptySpriteIndex = -1;

        for (int i = 0; i < 3; ++i)
        {
            if (SelectCheckPlayerCardID[i] == -1)
            {
                emptySpriteIndex = i;
                break;
            }

            if (SelectCheckPlayerCardID[i] == id)
            {
                return;
            }
        }

        if (index >= 0)
        {
            UnityEngine.Vector3 cardPosition = new UnityEngine.Vector3(CardBaseParentObject[index].transform.localPosition.x, CardBaseParentObject[index].transform.localPosition.y - 1.0f, -150.0f);
            // emptySpriteIndex picks which marker to use; SelectCheckCount limits how many are
            // shown.
            if (0 <= SelectCheckCount && SelectCheckCount < 3 && MultiSelection_Panel[emptySpriteIndex] != null)
            {
                if (SelectCheckCount < 3)
                {
                    MultiSelection_Panel[emptySpriteIndex].gameObject.SetActive( true );
                    MultiSelection_Panel[emptySpriteIndex].transform.localPosition = new UnityEngine.Vector3( cardPosition.x + 3.0f, cardPosition.y - 1.0f, -70.0f );
                }
            }
        }

        foreach (var obj in SubPlayerDataList)
        {
            if (obj.Value.ID == id)
            {
                obj.Value.SelectSpriteIndex = emptySpriteIndex;
                SelectCheckPlayerCardID[emptySpriteIndex] = id;
                ++SelectCheckCount;
                break;
            }
        }
    }

    /// <summary>
    /// Frees the marker holding this ID: hides it, resets its position, clears the entry's
    /// SelectSpriteIndex and decrements the count, which is clamped at 0 below.
    /// </summary>
    public void DeleteSelectCheckSprite(long id)
    {
        if ( SubPlayerDataList == null )
        {
            return;
        }

        foreach ( var obj in SubPlayerDataList )
        {
            if ( obj.Value.ID == id )
            {
                for ( int i = 0; i < 3; ++i )
                {
                    if ( SelectCheckPlayerCardID[i] == id )
                    {
                        MultiSelection_Panel[i].gameObject.SetActive( false );
                        MultiSelection_Panel[i].transform.localPosition = UnityEngine.Vector3.zero;
                        SelectCheckPlayerCardID[i] = -1;
                        obj.Value.SelectSpriteIndex = -1;
                        --SelectCheckCount;
                        break;
                    }
                }
            }
        }

        if (SelectCheckCount < 0)
        {
            SelectCheckCount = 0;
        }
    }

    /// <summary>
    /// Frees all three markers, clears SelectSpriteIndex on window records and list entries, and
    /// sets the count to 0. Sell checks are not touched.
    /// </summary>
    public void DeleteAllSelectCheckSprite()
    {
        for (int i = 0; i < 3; ++i)
        {
            MultiSelection_Panel[i].gameObject.SetActive(false);
            MultiSelection_Panel[i].transform.localPosition = UnityEngine.Vector3.zero;
            SelectCheckPlayerCardID[i] = -1;
        }

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i] != null)
            {
                 DragPanelPlayerData9[i].SelectSpriteIndex = -1;
            }
        }

        if (SubPlayerDataList != null)
        {
            foreach (var playerData in SubPlayerDataList)
            {
                playerData.Value.SelectSpriteIndex = -1;
            }
        }
        SelectCheckCount = 0;
    }

    /// <summary>
    /// Sell and level-up counterpart of AddSelectCheckSprite, with CheckMaxCount slots. The
    /// selection overlay is turned on directly on the visible card. SelectSpriteIndex stores the
    /// sell slot number, and SelectCheckCount is shared with the markers.
    /// </summary>
    public void AddSelectSellSprite(long id)
    {
        int index = -1;
        ManagingPlayerCardData outData = null;
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i] == null)
            {
                continue;
            }

            if (DragPanelPlayerData9[i].ID == id)
            {
                outData = DragPanelPlayerData9[i];
                index = DragPanelCardObjectOrderIndex[i];
                break;
            }
        }

        int emptySpriteIndex = -1;


        for (int i = 0; i < CheckMaxCount; ++i)
        {
            if (SelectSellCheckPlayerCardID[i] == -1)
            {
                emptySpriteIndex = i;
                break;
            }

            if (SelectSellCheckPlayerCardID[i] == id)
            {
                return;
            }
        }
        

        if (index >= 0)
        {
            if (0 <= SelectCheckCount && SelectCheckCount <= CheckMaxCount)
            {
                CardBaseObject[index].ShowSelection(true);
            }
        }

        foreach (var obj in SubPlayerDataList)
        {
            if (obj.Value.ID == id)
            {
                obj.Value.SelectSpriteIndex = emptySpriteIndex;
                SelectSellCheckPlayerCardID[emptySpriteIndex] = id;
                ++SelectCheckCount;
                break;
            }
        }
    }


    /// <summary>
    /// Clears every sell slot holding the ID, since the loop does not stop at the first, and
    /// decrements the count once for each. It then turns off the overlay if the card is visible.
    /// </summary>
    public void DeleteSelectSellSprite(long id)
    {
        if (SubPlayerDataList == null)
        {
            return;
        }

        foreach (var obj in SubPlayerDataList)
        {
            if (obj.Value.ID == id)
            {
                for (int i = 0; i < CheckMaxCount; ++i)
                {
                    if (SelectSellCheckPlayerCardID[i] == id)
                    {
                        SelectSellCheckPlayerCardID[i] = -1;
                        obj.Value.SelectSpriteIndex = -1;
                        --SelectCheckCount;
                    }
                }
            }
        }

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i].ID == id)
            {
                CardBaseObject[DragPanelCardObjectOrderIndex[i]].ShowSelection(false);
                break;
            }
        }
    }

    /// <summary>
    /// Frees all sell slots and turns off the overlay on each pooled card whose window record
    /// exists. All twelve are covered, so indexing the pool directly instead of through the order
    /// map reaches the same objects.
    /// </summary>
    public void DeleteAllSelectSellSprite()
    {
        for (int i = 0; i < CheckMaxCount; ++i)
        {
            
            SelectSellCheckPlayerCardID[i] = -1;
        }

        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i] != null)
            {
                 DragPanelPlayerData9[i].SelectSpriteIndex = -1;
                 CardBaseObject[i].ShowSelection(false);
            }
        }

        if (SubPlayerDataList != null)
        {
            foreach (var playerData in SubPlayerDataList)
            {
                playerData.Value.SelectSpriteIndex = -1;
            }
        }
        SelectCheckCount = 0;
    }
    
    
    /// <summary>
    /// Full refresh without re-sorting. It renumbers, updates the count, jumps the window to the
    /// top, reloads and redraws it, then on the next frame snaps the panel back and re-places
    /// markers. The selecting label is shown again for the same card.
    /// </summary>
    public void RefreshAllPlayerList()
    {
        UpdateSubPlayerList();
        UpdateOwnCardCount();
        DragPanelRollCounter = 0;
        InitializeDragPanelValue();

        StartCoroutine(WaitRefreshAllPlayerList());
        SetSelectingText(SelectingTextPlayerCardID);
    }

    private System.Collections.IEnumerator WaitRefreshAllPlayerList()
    {
        yield return 0;
        MoveDragPanelStartPosition();
        UpdateSelectSprite();
    }

    /// <summary>
    /// The count label shows owned players plus managers minus MaxDragCardNum, and the limit label
    /// shows "/" followed by the slot limit. Example: 40 players and 5 managers show 33.
    /// </summary>
    public void UpdateOwnCardCount()
    {
        Counter_Label.text = ( GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - MaxDragCardNum ).ToString();
        MaxCounter_Label.text = "/" + GameManager.Instance.myLimitPlayerSlot.v;
    }
    

    private void OpenCardDetailPopup( int slotIndex )
    {
        // SelectedCardIndex   -> 첫번째 선택된 카드 / 강화 할 대상(강화되는 카드)
        // SecondSelectedCardIndex -> 두번째 선택된 카드 / 강화 재료(강화에 사용되는 재료 카드)

        // 강제 선택 카드가 없다면 우선 첫번째 카드 선택.
        if ( slotIndex == -1 )
        {
            slotIndex = FirstSelectedCardIndex;
        }

        // Closes other popups first, then opens the manager or player detail; an unknown key opens
        // nothing.
        TeamManagingMain.Instance.CloseAllPopupPanel();

        ManagingPlayerCardData outData = null;
        SubPlayerDataList.TryGetValue( slotIndex, out outData );

        if ( outData != null )
        {
            if ( outData.bManager == true )
            {
                TeamManagingMain.Instance.OpenManagerCardDetail( outData.ID );
            }
            else
            {
                TeamManagingMain.Instance.OpenPlayerCardDetail( outData.ID );
            }
        }
    }

    // 감독 슬롯에 필드 카드 들어갔을때 사용.
    public bool ChangeManagerCardData(int slotIndex, long newManagerCardID, int newManagerCardCode)
    {
        
        // Rewrites the entry at a list key with a new manager ID and code, renumbers, reloads the
        // window, and redraws the card if it is among the first nine window positions. Returns
        // true only when the card was redrawn; an out-of-range key returns false and changes
        // nothing.
        if (slotIndex >= 0 && slotIndex < SubPlayerDataList.Count)
        {
            ManagingPlayerCardData outData = null;
            SubPlayerDataList.TryGetValue(slotIndex, out outData);

            if ( outData != null )
            {
                outData.ID = newManagerCardID;
                outData.Code = newManagerCardCode;

                UpdateSubPlayerList();
                UpdateDragPanelCardOrderID();

                for ( int i = 0; i < MaxDragCardNum - 3; ++i )
                {
                    if ( DragPanelPlayerData9[i].ID == outData.ID )
                    {
                        CardBaseObject[DragPanelCardObjectOrderIndex[i]].MakeManagerCard( outData.ID );
                        return true;
                    }
                }
            }
        }

        return false;
    }

    // 선수 슬롯에 필드 카드 들어갔을때 사용.
    public bool ChangeCardData( int slotIndex, long newPlayerCardID, int newPlayerCardCode )
    {
        // Player counterpart: rewrites the ID and code, renumbers, reloads, and redraws the card
        // in any of the twelve positions with its team-leader sprite off. Returns true only if the
        // card was visible and its info was found.
        if ( slotIndex >= 0 && slotIndex < SubPlayerDataList.Count )
        {
            ManagingPlayerCardData outData = null;
            SubPlayerDataList.TryGetValue( slotIndex, out outData );

            if ( outData != null )
            {
                outData.ID = newPlayerCardID;
                outData.Code = newPlayerCardCode;

                UpdateSubPlayerList();
                UpdateDragPanelCardOrderID();

                for ( int i = 0; i < MaxDragCardNum; ++i )
                {
                    if ( DragPanelPlayerData9[i].ID == outData.ID )
                    {
                        GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( DragPanelPlayerData9[i].ID );
                        if ( info != null )
                        {
                            CardBaseObject[DragPanelCardObjectOrderIndex[i]].MakePlayerCard(info, UniformIndex, false, -1);
                            CardBaseObject[DragPanelCardObjectOrderIndex[i]].SetTeamLaederSprite(false);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    // 전체 선수 목록의 ID와 slotIndex를 이용해서 해당 카드의 정보를 가저옴
    public void GetPlayerCardInfo(int allPlayerIndex, ref GameManager.PlayerInfo playerInfo, ref long playerID)
    {
        // An unknown key leaves both ref arguments unchanged, so callers see their own starting
        // values.
        ManagingPlayerCardData outData = null;
        SubPlayerDataList.TryGetValue(allPlayerIndex, out outData);

        if (outData != null)
        {
            playerID = outData.ID;
            playerInfo = GameManager.Instance.GetMyPlayerCardInfo( outData.ID );
        }
    }

    public int GetPlayerCardSlotIndex( long id )
    {
        // Linear search of the whole list; returns -1 when the ID is absent.
        foreach ( var data in SubPlayerDataList )
        {
            if ( data.Value.ID == id )
            {
                return data.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the live entry rather than a copy, so changes made through it change the list; null
    /// when the ID is absent.
    /// </summary>
    public void GetPlayerCardManagingData( long id, out ManagingPlayerCardData data )
    {
        foreach ( var d in SubPlayerDataList )
        {
            if ( d.Value.ID == id )
            {
                data = d.Value;
                return;
            }
        }

        data = null;
    }

    public void GetManagerCardInfo(int allPlayerIndex, ref GameManager.ManagerInfo managerInfo, ref long managerID)
    {
        // An unknown key leaves both ref arguments unchanged.
        ManagingPlayerCardData outData = null;
        SubPlayerDataList.TryGetValue(allPlayerIndex, out outData);

        if (outData != null)
        {
            managerID = outData.ID;
            managerInfo = GameManager.Instance.GetMyManagerCardInfo(managerID);
        }
    }

    // 선수의 ID를 이용하여 Grid내의 현재 카드들의 위치를 반환
    public UnityEngine.Vector3 GetPlayerCardPosition(long id)
    {
        // World position of the card's container if the card is in the window; Vector3.zero if
        // not, which callers cannot tell apart from a card at the origin.
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i].ID == id)
            {
                int index = DragPanelCardObjectOrderIndex[i];
                return CardBaseParentObject[index].transform.position;
            }
        }

        return UnityEngine.Vector3.zero;
    }

    public int GetPlayerCardCode(long id)
    {
        // Searches only the twelve window records, so a card scrolled out of view returns -1.
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            if (DragPanelPlayerData9[i].ID == id)
            {
                return DragPanelPlayerData9[i].Code;
            }
        }

        return -1;
    }

    public int GetSelectedCardIndex()
    {
        return FirstSelectedCardIndex;
    }

    public int GetSecondSelectedCardIndex()
    {
        return SecondSelectedCardIndex;
    }

    /// <summary>
    /// True if the ID is anywhere in the list, visible or not.
    /// </summary>
    public bool IsSubPlayer(long playerID)
    {
        foreach (var subPlayer in SubPlayerDataList)
        {
            if (playerID == subPlayer.Value.ID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Clears both selections, the marker IDs and the sell slots, and hides their visuals. The
    /// arrays are reset here and again inside the Delete methods.
    /// </summary>
    public void ClearSelectedCardIndex()
    {
        FirstSelectedCardIndex = -1;
        FirstSelectedCardID = -1;
        SecondSelectedCardIndex = -1;
        SecondSelectedCardID = -1;
        SelectCheckCount = 0;
        for (int i = 0; i < 3; ++i)
        {
            SelectCheckPlayerCardID[i] = -1;
        }
        DeleteAllSelectCheckSprite();

        for (int i = 0; i < CheckMaxCount; ++i)
        {
            SelectSellCheckPlayerCardID[i] = -1;
        }
        DeleteAllSelectSellSprite();
    }

    //선수 선택 텍스트 보이기 함수
    public void SetSelectingText(long playerID)
    {
        // Stores the ID and shows the label; the label appears only while tab 0 is showing.
        SelectingTextPlayerCardID = playerID;
        UpdateSelectingTextSprite();
    }

    //선수 선택 텍스트 끄기 함수
    public void DeleteSelectingText()
    {
        SelectingText_Panel.gameObject.SetActive(false);
        SelectingTextPlayerCardID = 0;
    }

    /// <summary>
    /// The sell tutorial moves to scene 2; then the sell popup opens with selection and recommend
    /// badges cleared.
    /// </summary>
    private void SellButtonDown()
    {
        if ( TutorialManager.Instance.isRunning() && TutorialManager.Instance.category == Tutorial.Category.SELL_AND_INVENTORY )
        {
            TutorialManager.Instance.StartScene( Tutorial.Category.SELL_AND_INVENTORY, 2 );
        }

        TeamManagingMain.Instance.CloseAllPopupPanel();
        TeamManagingMain.Instance.OpenSellPopup( true );
        TeamManagingMain.Instance.ClearSelectionCard();
        TeamManagingMain.Instance.ClearRecommendCard();
    }

    /// <summary>
    /// Does nothing further when UndoLastListChange finds no change. After a restore it also undoes
    /// the deck slot change, recomputes cost and emblems, reopens the selection view and refreshes
    /// the set decks.
    /// </summary>
    private void UndoButtonDown()
    {
        if (UndoLastListChange() == true)
            return;

        TeamManagingMain.Instance.CloseAllPopupPanel();
        TeamManagingMain.Instance.SelectionPlayerScript.UndoLastSlotChange();
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateTotalCost();

        UpdateAllEmblem();
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateAllEmblem();
        TeamManagingMain.Instance.OpenSelectionPlayer_NotInitialize(true);
        TeamManagingMain.Instance.ClearSelectionCard();

        SetDeckManager.Instance.UpdateAllSetDeck();
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateCurrentMultiDeckSetDeck();
        TeamManagingMain.Instance.SelectionPlayerScript.UndoReset();
    }

    private void RecommendButtonDown()
    {
        // During a tutorial the button works only if the tutorial advances; the confirmation popup
        // receives SetRecommendPlayerCard as its callback.
        if ( TutorialManager.Instance.isRunning() && !TutorialManager.Instance.Progress() )
            return;

        TeamManagingMain.Instance.CommonPopupScript.OpenWarning(
            string.Empty,
            GameManager.Instance.GetLocalizationSystemTxt( 1641 ),
            GameManager.Instance.GetLocalizationSystemTxt( 1642 ),
            GameManager.Instance.GetLocalizationSystemTxt( 1620 ),
            2,
            SetRecommendPlayerCard );
    }

    /// <summary>
    /// Clears badges, selection and popups, then asks TeamManagingMain for a recommendation. The
    /// result is applied right away only when CheckAndResetOutLeader returns false.
    /// </summary>
    public void SetRecommendPlayerCard()
    {
        TeamManagingMain.Instance.ClearRecommendCard();
        TeamManagingMain.Instance.ClearSelectionCard();
        TeamManagingMain.Instance.CloseAllPopupPanel();
        if (TeamManagingMain.Instance.SetRecommendPlayerCard() == true)
        {
            if ( !TeamManagingMain.Instance.CheckAndResetOutLeader( TeamManagingMain.Instance.RecommendPlayerCard ) )
            {
                ApplyRecommendPlayerCard();
            }
        }
    }

    /// <summary>
    /// Applies the recommended team, sets the leader, refreshes emblems, re-sorts and renumbers,
    /// takes a new undo snapshot, and then rebuilds and repositions the window.
    /// </summary>
    public void ApplyRecommendPlayerCard()
    {
        TeamManagingMain.Instance.ApplyRecommendResult();
        TeamManagingMain.Instance.SetChangeLeader( TeamManagingMain.Instance.ChangeLeaderID );

        UpdateAllEmblem();
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateAllEmblem();
        SortByCurrentType();
        TypeSortButtons_Panel.gameObject.SetActive(false);

        UpdateSubPlayerList();
        // The snapshot is taken after the re-sort, so Undo returns to the list as recommended.
        ApplySubPlayerListChange();
        InitializeDragPanelValue();

        MoveDragPanelStartPosition();
        SetDeckManager.Instance.UpdateAllSetDeck();
        TeamManagingMain.Instance.SelectionPlayerScript.UpdateSetDeck( TeamManagingMain.Instance.ChangeSetDeck );
        // 추천 선수 버튼사운드
        SoundManager.Instance.PlaySound( 1301, 0f, 1f, false, 0f, null );
    }

    /* 재사용 가능한 멋진 코딩 방식이지만 애석하게도 텍스트가 중앙축을 기준으로 돌아가지 않기에 다른 방식을 사용해야함 */
    private void SortPopupListClick()
    {
        // Under the child named "Drop-down List", moves each child named "Label" down 20 and each
        // child named "Sprite" up 20.
        for (int i = 0; i < TopMostButtons_Panel.transform.childCount; ++i)
        {
            UnityEngine.Transform obj1 = TopMostButtons_Panel.transform.GetChild(i);
            if (obj1.name.CompareTo("Drop-down List") == 0)
            {
                for (int j = 0; j < TopMostButtons_Panel.transform.childCount + 2; ++j)
                {
                    UnityEngine.Transform obj2 = obj1.transform.GetChild(j);

                    if (obj2.name.CompareTo("Label") == 0)
                    {
                        obj2.transform.localPosition = new UnityEngine.Vector3(obj2.transform.localPosition.x, obj2.transform.localPosition.y - 20, obj2.transform.localPosition.z);
                    }

                    if (obj2.name.CompareTo("Sprite") == 0)
                    {
                        obj2.transform.localPosition = new UnityEngine.Vector3(obj2.transform.localPosition.x, obj2.transform.localPosition.y + 20, obj2.transform.localPosition.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the container of a visible card by ID. Off-screen cards are not affected, and
    /// the next redraw sets each container's visibility from its data again.
    /// </summary>
    public void ShowCard( long id, bool bShow )
    {
        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            if ( DragPanelPlayerData9[i].ID == id )
            {
                int index = DragPanelCardObjectOrderIndex[i];
                CardBaseParentObject[index].gameObject.SetActive( bShow );
                break;
            }
        }
    }
    /// <summary>
    /// Same as the ID version, but the list key is first turned into an ID, which is then looked up
    /// in the window.
    /// </summary>
    public void ShowCard( int index, bool bShow )
    {
        ManagingPlayerCardData outData;
        SubPlayerDataList.TryGetValue( index, out outData );

        for ( int i = 0; i < MaxDragCardNum; ++i )
        {
            if ( DragPanelPlayerData9[i].ID == outData.ID )
            {
                int cardIndex = DragPanelCardObjectOrderIndex[i];
                CardBaseParentObject[cardIndex].gameObject.SetActive( bShow );
                break;
            }
        }
    }

    /// <summary>
    /// Passes bShow on to the selection view's emblems. For this list it reloads and redraws the
    /// window, where emblems follow GameManager's flags and sort type rather than bShow.
    /// </summary>
    private void ShowEmblemForSort( bool bShow )
    {
        if ( TeamManagingMain.Instance.SelectionPlayerScript != null )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowEmblem( bShow );
        }

        UpdateDragPanelCardOrderID();
        UpdateCardObjectData();
    }

    /// <summary>
    /// Recomputes emblems for visible player cards directly, without a full redraw; positions with
    /// no player info end up with the emblem hidden.
    /// </summary>
    public void UpdateAllEmblem()
    {
        for (int i = 0; i < MaxDragCardNum; ++i)
        {
            int index = DragPanelCardObjectOrderIndex[i];
            CardBaseObject[index].ShowEmblem(false, -1);

            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(DragPanelPlayerData9[i].ID);
            if (info != null)
            {
                if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
                {
                        CardBaseObject[index].ShowEmblem( true, 0 );
                }
                else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
                {
                    CardBaseObject[index].ShowEmblem( true, 1 );
                }
                else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION)
                {
                    if (info.tableOriginCardInfo.set_nation_code == GameManager.Instance.TeamManagingSortNationCode)
                        CardBaseObject[index].ShowEmblem(true, 0);
                }
                else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB)
                {
                    if(info.tableOriginCardInfo.set_club_code == GameManager.Instance.TeamManagingSortClubCode)
                        CardBaseObject[index].ShowEmblem(true, 1);
                }
                else if ( GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE )
                {
                    CardBaseObject[index].ShowEmblem( true, 2 );
                }

            }
        }
    }

    /// <summary>
    /// Emblem refresh for one list key if the card is visible. It tries player info first and falls
    /// back to manager info, which gets no MAX_GRADE emblem.
    /// </summary>
    public void UpdateEmblemForPlayerChange(int slotIndex)
    {
        ManagingPlayerCardData outData = null;
        SubPlayerDataList.TryGetValue(slotIndex, out outData);

        if (outData != null)
        {
            for (int i = 0; i < MaxDragCardNum; ++i)
            {
                if (DragPanelPlayerData9[i].ID == outData.ID)
                {
                    int index = DragPanelCardObjectOrderIndex[i];
                    CardBaseObject[index].ShowEmblem(false, -1);

                    GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo(DragPanelPlayerData9[i].ID);
                    if (info != null)
                    {
                        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 0 );
                        }
                        else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
                        {
                            CardBaseObject[index].ShowEmblem( true, 1 );
                        }
                        else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION)
                        {
                            if (info.tableOriginCardInfo.set_nation_code == GameManager.Instance.TeamManagingSortNationCode)
                                CardBaseObject[index].ShowEmblem(true, 0);
                        }
                        else if (GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB)
                        {
                            if(info.tableOriginCardInfo.set_club_code == GameManager.Instance.TeamManagingSortClubCode)
                                CardBaseObject[index].ShowEmblem(true, 1);
                        }
                        else if ( GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE )
                        {
                            CardBaseObject[index].ShowEmblem( true, 2 );
                        }
                    }
                    else
                    {
                        GameManager.ManagerInfo manageInfo = GameManager.Instance.GetMyManagerCardInfo(DragPanelPlayerData9[i].ID);
                        if ( manageInfo != null )
                        {
                            if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
                            {
                                CardBaseObject[index].ShowEmblem( true, 0 );
                            }
                            else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
                            {
                                CardBaseObject[index].ShowEmblem( true, 1 );
                            }
                            else if ( GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.NATION )
                            {
                                if ( manageInfo.tableOriginCardInfo.nation_code == GameManager.Instance.TeamManagingSortNationCode )
                                    CardBaseObject[index].ShowEmblem( true, 0 );
                            }
                            else if ( GameManager.Instance.TeamManagingSortType == GameManager.TEAMMANAGING_SORTTYPE.CLUB )
                            {
                                if ( manageInfo.tableOriginCardInfo.club_code == GameManager.Instance.TeamManagingSortClubCode )
                                    CardBaseObject[index].ShowEmblem( true, 1 );
                            }
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets the blind overlay, in the team-management scene only. In combine, level-up or sell mode
    /// with bShow, cards used by another multi-deck are blinded. Otherwise, in evolution mode,
    /// every card except the one being evolved is blinded. With bShow false and neither case
    /// applying, all blinds are removed; bShow true outside these modes changes nothing.
    /// </summary>
    public void ShowMultiDeckSlotPlayer( bool bShow = true )
    {
        if ( GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING )
            return;

        if (bShow == true && 
            (TeamManagingMain.Instance.bPlayerCombine == true || TeamManagingMain.Instance.bPlayerLevelUp == true ||
            TeamManagingMain.Instance.bCardSell == true))
        {
            for (int i = 0; i < MaxDragCardNum; ++i)
            {
                int index = DragPanelCardObjectOrderIndex[i];

                if (TeamManagingMain.Instance.SelectionPlayerScript.CheckMultiDeckSlotPlayerExceptCurrentDeck(DragPanelPlayerData9[i].ID) == true)
                {
                    CardBaseObject[index].ShowBlind(true);
                }
                else
                {
                    CardBaseObject[index].ShowBlind(false);
                }
            }
        }
        else if (TeamManagingMain.Instance.bPlayerEvolution == true)
        {
            for (int i = 0; i < MaxDragCardNum; ++i)
            {
                int index = DragPanelCardObjectOrderIndex[i];

                if (TeamManagingMain.Instance.PlayerEvolutionPopupScript.SelectCardID != DragPanelPlayerData9[i].ID)
                {
                    CardBaseObject[index].ShowBlind(true);
                }
                else
                {
                    CardBaseObject[index].ShowBlind(false);
                }
            }
        }
        else if (bShow == false)
        {
            for (int i = 0; i < MaxDragCardNum; ++i)
            {
                int index = DragPanelCardObjectOrderIndex[i];
                CardBaseObject[index].ShowBlind(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the list like SetSubPlayerList, but leaves out every player and manager in the
    /// current multi-deck whatever the scene, then sorts and refreshes from the top.
    /// </summary>
    public void ExceptCurrentPlayerDeckSlotPlayer()
    {
        SubPlayerDataList.Clear();

        int index = 0;
        foreach (var subPlayer in GameManager.Instance.myAllPlayerCardMap)
        {
            if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(subPlayer.Key))
            {
                continue;
            }

            GameManager.PlayerInfo info = subPlayer.Value as GameManager.PlayerInfo;
            
            ManagingPlayerCardData managingPlayer = new ManagingPlayerCardData();
            managingPlayer.bManager         = false;
            managingPlayer.Code             = info.tableOriginCardInfo.index;
            managingPlayer.ID               = subPlayer.Key;
            managingPlayer.bDevelopment     = info.IsEvolution;
            SubPlayerDataList.Add(index, managingPlayer);
            ++index;
        }

        foreach (var manager in GameManager.Instance.myAllManagerCardMap)
        {
            GameManager.ManagerInfo info = manager.Value as GameManager.ManagerInfo;

            if (TeamManagingMain.Instance.SelectionPlayerScript.CheckCurrentMultiDeckSlotPlayer(manager.Key))
            {
                continue;
            }

            ManagingPlayerCardData managingPlayer = new ManagingPlayerCardData();
            managingPlayer.bManager         = true;
            managingPlayer.Code             = info.tableOriginCardInfo.index;
            managingPlayer.ID               = manager.Key;
            managingPlayer.bDevelopment     = info.IsPotential;
            SubPlayerDataList.Add(index, managingPlayer);
            ++index;
        }

        SortByCurrentType();
        RefreshAllPlayerList();
    }

    /// <summary>
    /// Creates MaxTypeSortCount hidden choice objects under the template's parent, each holding a
    /// clone of the button. Objects and buttons are named by their index, which TypeSortButtonDown
    /// reads back with int.Parse. Each call creates a new set.
    /// </summary>
    private void InitTypeSortButtonObject()
    {
        TypeSortButtons = new UIButton[MaxTypeSortCount];
        TypeSortButtonObject = new UnityEngine.GameObject[MaxTypeSortCount];
        for ( int i = 0; i < MaxTypeSortCount; i++ )
        {
            TypeSortButtonObject[i] = UnityEngine.Object.Instantiate( OriginalTypeSortButtonParent_Object ) as UnityEngine.GameObject;
            TypeSortButtonObject[i].name = i.ToString();
            TypeSortButtonObject[i].transform.parent = OriginalTypeSortButtonParent_Object.transform.parent;
            TypeSortButtonObject[i].transform.localPosition = OriginalTypeSortButtonParent_Object.transform.localPosition;
            TypeSortButtonObject[i].transform.localScale = OriginalTypeSortButtonParent_Object.transform.localScale;
            TypeSortButtonObject[i].gameObject.SetActive( false );

            // Instantiate on a component clones that component's whole GameObject and returns the
            // clone's component.
            TypeSortButtons[i] = Instantiate( OriginalTypeSort_Button ) as UIButton;
            TypeSortButtons[i].name = i.ToString();
            TypeSortButtons[i].transform.parent = TypeSortButtonObject[i].transform;
            TypeSortButtons[i].transform.localPosition = UnityEngine.Vector3.zero;
            TypeSortButtons[i].transform.localScale = OriginalTypeSort_Button.transform.localScale;
            TypeSortButtons[i].gameObject.SetActive( true );
        }
    }

    /// <summary>
    /// Restores the sort label and choice list from the state saved in GameManager. Show-all-nation
    /// or show-all-club mode takes precedence over the sort type. Otherwise the label follows the
    /// type, and for nation, club and position the choice buttons are rebuilt.
    /// </summary>
    private void SetSortButtonText()
    {
        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem || GameManager.Instance.bTeamManagingShowAllClubEmblem )
        {
            if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
            {
                SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1560 );
                CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE.NATION );
                TypeSortButtons_Panel.gameObject.SetActive( false );
                // Set after CreatSortButton, which resets the choice label to entry 0.
                TypeSortButton_Label.text = GetNationNameByCode( GameManager.Instance.TeamManagingSortNationCode );
            }
            else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
            {
                SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1559 );
                CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE.CLUB );
                TypeSortButtons_Panel.gameObject.SetActive( false );
                TypeSortButton_Label.text = GetClubNameByCode( GameManager.Instance.TeamManagingSortClubCode );
            }
        }
        else
        {
            switch ( GameManager.Instance.TeamManagingSortType )
            {
                // 현재 리스트 정렬 방식
                case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1559 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1560 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.LOCK_UP:
                case GameManager.TEAMMANAGING_SORTTYPE.LOCK_DOWN:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1561 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.COST_UP:
                case GameManager.TEAMMANAGING_SORTTYPE.COST_DOWN:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1562 );//"등급변경 코스트로 정렬";
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.LEVEL:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1563 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.POSITION:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1564 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.CREATETIME:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1565 );//"최근 획득키드 모아보기";
                    break;
                    // 개발 리스트 정렬 방식
                    // GRADE         
                case GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE:
                    SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1566 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.NONE:
                    SortButton_Label.text = string.Empty;
                    break;
            }

            if ( GameManager.Instance.TeamManagingSortType ==
                 GameManager.TEAMMANAGING_SORTTYPE.NATION )
            {
                CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE.NATION );
                TypeSortButtons_Panel.gameObject.SetActive( false );
                TypeSortButton_Label.text = GetNationNameByCode( GameManager.Instance.TeamManagingSortNationCode );
            }
            else if ( GameManager.Instance.TeamManagingSortType ==
                      GameManager.TEAMMANAGING_SORTTYPE.CLUB )
            {
                CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE.CLUB );
                TypeSortButtons_Panel.gameObject.SetActive( false );
                TypeSortButton_Label.text = GetClubNameByCode( GameManager.Instance.TeamManagingSortClubCode );
            }
            else if ( GameManager.Instance.TeamManagingSortType ==
                      GameManager.TEAMMANAGING_SORTTYPE.POSITION )
            {
                CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE.POSITION );
                TypeSortButtons_Panel.gameObject.SetActive( false );
                // A saved position of -1, meaning no priority, matches no case and leaves the
                // label as CreatSortButton set it.
                switch ( GameManager.Instance.TeamManagingSortPosition )
                {
                    case 0:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1205 );
                        break; //"CF";
                    case 1:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1206 );
                        break; //"WF";
                    case 2:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1207 );
                        break; //"CM";
                    case 3:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1208 );
                        break; //"WM";
                    case 4:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1209 );
                        break; //"CB";
                    case 5:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1210 );
                        break; //"WB";
                    case 6:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1211 );
                        break; //"GK";
                    case 7:
                        TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1212 );
                        break; //"전체";
                }
            }
        }
    }

    private void TypeSortPosition( int sortIndex )
    {
        // The choice index is the position priority that SortByPosition expects.
        SortByPosition( sortIndex );
    }

    private void TypeSortNation( int sortIndex )
    {
        // Turns the choice index into a nation code through the table; an index past the table
        // gives code 0.
        SortByNation( GetNationCodeForSort( sortIndex ) );
    }

    /// <summary>
    /// Builds the nation and club tables, each with a code-0 entry at index 0 followed by the
    /// cardbook maps in enumeration order, then sizes the choice-button pool to the longer table.
    /// Example: 20 nations and 35 clubs give tables of 21 and 36 entries and a pool of 36.
    /// </summary>
    private void InitializeSortInfo()
    {
        MaxNationNum = GameManager.Instance.cardbookNationMap.Count + 1;
        NationCode = new int[MaxNationNum];
        NationName = new string[MaxNationNum];

        NationCode[0] = 0;
        NationName[0] = GameManager.Instance.GetLocalizationSystemTxt( 1567 );

        int index = 1;
        foreach ( var list in GameManager.Instance.cardbookNationMap )
        {
            NationCode[index] = list.Key;
            NationName[index] = list.Value;
            ++index;
        }
        
        MaxClubNum = GameManager.Instance.cardbookClubMap.Count + 1;
        ClubCode = new int[MaxClubNum];
        ClubName = new string[MaxClubNum];

        ClubCode[0] = 0;
        ClubName[0] = GameManager.Instance.GetLocalizationSystemTxt( 1567 );

        index = 1;
        foreach ( var list in GameManager.Instance.cardbookClubMap )
        {
            ClubCode[index] = list.Key;
            ClubName[index] = list.Value;
            ++index;
        }

        MaxTypeSortCount = MaxNationNum > MaxClubNum ? MaxNationNum : MaxClubNum;
    }

    // 국가 정렬에 필요한 Sort index를 파라미터 nationCode로 찾는 함수
    private int GetNationSortIndex( int nationCode )
    {
        // Linear search of the nation table for a code; returns -1 when the code is absent.
        int[] list = new int[MaxNationNum];
        for ( int i = 0; i < MaxNationNum; ++i )
        {
            if ( GetNationCodeForSort( i ) == nationCode )
            {
                return i;
            }
        }
        return -1;
    }

    private int GetNationCodeForSort( int sortIndex )
    {
        // An index past the table maps to code 0, the same code as the index-0 entry; SortByNation
        // reads one index past the table and relies on this.
        if ( sortIndex >= MaxNationNum )
        {
            return 0;
        }
        return NationCode[sortIndex];
    }

    private string GetNationNameForSort( int sortIndex )
    {
        return NationName[sortIndex];
    }

    /// <summary>
    /// Code to name by way of its table index.
    /// </summary>
    private string GetNationNameByCode( int nationCode )
    {
        return GetNationNameForSort( GetNationSortIndex( nationCode ) );
    }

    private int GetClubSortIndex( int clubCode )
    {
        // Linear search of the club table for a code; returns -1 when the code is absent.
        int[] list = new int[MaxClubNum];
        for ( int i = 0; i < MaxClubNum; ++i )
        {
            if ( GetClubCodeForSort( i ) == clubCode )
            {
                return i;
            }
        }
        return -1;
    }

    private int GetClubCodeForSort( int sortIndex )
    {
        // An index past the table maps to code 0, which SortByClub reads for its extra slot.
        if ( sortIndex >= MaxClubNum )
        {
            return 0;
        }
        return ClubCode[sortIndex];
    }

    private string GetClubNameForSort( int sortIndex )
    {
        return ClubName[sortIndex];
    }

    private string GetClubNameByCode( int clubCode )
    {
        return GetClubNameForSort( GetClubSortIndex( clubCode ) );
    }


    private void TypeSortClub( int sortIndex )
    {
        // Turns the choice index into a club code through the table.
        SortByClub( GetClubCodeForSort( sortIndex ) );
    }

    /// <summary>
    /// Toggles the choice panel and hides the selection view's speech bubble while the panel is
    /// open. Nation, club and their show-all modes place the panel at (130, 95), position at (-32,
    /// 95); other sort types only log.
    /// </summary>
    private void OpenTypeSortButtonDown()
    {
        bTypeSortPanelOpen = !bTypeSortPanelOpen;
        TypeSortButtons_Panel.gameObject.SetActive( bTypeSortPanelOpen );
        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( !bTypeSortPanelOpen );
        }

        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
        {
            TypeSortButtons_Panel.transform.localPosition = new UnityEngine.Vector3(130, 95, 0);
        }
        else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
        {
            TypeSortButtons_Panel.transform.localPosition = new UnityEngine.Vector3(130, 95, 0);
        }
        else
        {
            switch ( GameManager.Instance.TeamManagingSortType )
            {
                case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                    TypeSortButtons_Panel.transform.localPosition = new UnityEngine.Vector3( 130, 95, 0 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                    TypeSortButtons_Panel.transform.localPosition = new UnityEngine.Vector3( 130, 95, 0 );
                    break;
                case GameManager.TEAMMANAGING_SORTTYPE.POSITION:
                    TypeSortButtons_Panel.transform.localPosition = new UnityEngine.Vector3( -32, 95, 0 );
                    break;
                default:
                    Debug.Log( "######################   Position Error" );
                    break;
            }

        }

        SetSelectingText(SelectingTextPlayerCardID);

    }

    /// <summary>
    /// Hides every pooled choice object without destroying it.
    /// </summary>
    private void ClearTypeSortButtonObject()
    {
        for ( int i = 0; i < MaxTypeSortCount; i++ )
        {
            if ( TypeSortButtonObject[i] != null )
            {
                TypeSortButtonObject[i].gameObject.SetActive( false );
            }
        }
    }

    /// <summary>
    /// Applies a choice. In a show-all mode the sort type is first set to that mode, and the
    /// show-all flag stays on only for index 0. Nation or club index 0 keeps show-all with code 0
    /// and does not re-sort; other indexes sort with that code first and clear both show-all flags.
    /// Position sorts with the index as priority. Afterwards the panel closes, the list refreshes
    /// from the top and recommend badges are re-applied.
    /// </summary>
    private void TypeSortButtonDown( UnityEngine.GameObject obj )
    {
        // The index is parsed from the tapped object's name, which only the pooled choices carry
        // as a number; any other name makes int.Parse throw.
        int index = int.Parse( obj.name );

        if ( GameManager.Instance.bTeamManagingShowAllNationEmblem || GameManager.Instance.bTeamManagingShowAllClubEmblem )
        {
            if ( GameManager.Instance.bTeamManagingShowAllNationEmblem )
            {
                GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.NATION;

                if ( index == 0 )
                {
                    GameManager.Instance.bTeamManagingShowAllNationEmblem = true;
                }
                else
                {
                    GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
                }
            }
            else if ( GameManager.Instance.bTeamManagingShowAllClubEmblem )
            {
                GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.CLUB;
                if ( index == 0 )
                {
                    GameManager.Instance.bTeamManagingShowAllClubEmblem = true;
                }
                else
                {
                    GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
                }
            }
        }

        switch ( GameManager.Instance.TeamManagingSortType )
        {
            case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                if ( index > 0 )
                {
                    TypeSortClub( index );
                    TypeSortButton_Label.text = TypeSortButtonName[index];

                    GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
                    GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
                    ShowEmblemForSort( true );
                }
                else
                {
                    TypeSortButton_Label.text = TypeSortButtonName[index];

                    GameManager.Instance.bTeamManagingShowAllClubEmblem = true;
                    GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
                    GameManager.Instance.TeamManagingSortClubCode = 0;
                    ShowEmblemForSort( true );
                }
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                if ( index > 0 )
                {
                    TypeSortNation( index );
                    TypeSortButton_Label.text = TypeSortButtonName[index];

                    GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
                    GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
                    ShowEmblemForSort( true );
                }
                else
                {
                    TypeSortButton_Label.text = TypeSortButtonName[index];

                    GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
                    GameManager.Instance.bTeamManagingShowAllNationEmblem = true;
                    GameManager.Instance.TeamManagingSortNationCode = 0;
                    ShowEmblemForSort( true );
                }
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.POSITION:

                    // Index 7 moves the "MG" group, which holds the managers, to the front; see
                    // SortByPosition.
                    TypeSortPosition( index );
                    TypeSortButton_Label.text = TypeSortButtonName[index];

                    GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
                    GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
                break;
        }

        bTypeSortPanelOpen = false;
        TypeSortButtons_Panel.gameObject.SetActive( false );
        // The refresh resets the window to the top after the sort.
        RefreshAllPlayerList();
        UpdateRecommendCard(currentCompleteRecommendPosition, currentRecommendPosition);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    /// <summary>
    /// Applies a choice index directly, without the show-all handling, so index 0 here sorts with
    /// code 0 first instead of entering show-all mode.
    /// </summary>
    private void TypeSortButtonDownByIndex(int index)
    {
        switch (GameManager.Instance.TeamManagingSortType)
        {
            case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                {
                    TypeSortClub(index);
                    TypeSortButton_Label.text = TypeSortButtonName[index];
                }
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                {
                    TypeSortNation(index);
                    TypeSortButton_Label.text = TypeSortButtonName[index];
                }
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.POSITION:
                {
                    TypeSortPosition(index);
                    TypeSortButton_Label.text = TypeSortButtonName[index];
                }
                break;
        }

        bTypeSortPanelOpen = false;
        TypeSortButtons_Panel.gameObject.SetActive(false);
        RefreshAllPlayerList();
        UpdateRecommendCard(currentCompleteRecommendPosition, currentRecommendPosition);
    }

    public void CloseSortButtonPanel()
    {
        SortButtons_Panel.gameObject.SetActive(false);
    }

    private void CloseTypeSortButtonPanel()
    {
        // Also hides the button that opens the panel; CreatSortButton shows it again when a
        // nation, club or position list is built.
        bTypeSortPanelOpen = false;
        TypeSort_Button.gameObject.SetActive( false );
        TypeSortButtons_Panel.gameObject.SetActive( false );
    }

    /// <summary>
    /// Fills TypeSortButtonName for the type and lays out that many pooled buttons; other types
    /// return before touching the pool. Buttons go in columns of seven spaced 71 apart vertically,
    /// with columns 211 apart extending left so that the last column sits at the template's x.
    /// Example: 15 entries give value 2, with entries 0-6 at x-422, 7-13 at x-211 and 14 at x. The
    /// pool must hold at least count objects, which is 8 for positions.
    /// </summary>
    private void CreatSortButton( GameManager.TEAMMANAGING_SORTTYPE type )
    {
        int count = 0;
        // 국가별, 소속팀별, 포지션별
        switch ( type )
        {
            case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                TypeSortButtonName = new string[MaxClubNum];
                for ( int i = 0; i < MaxClubNum; ++i )
                {
                    TypeSortButtonName[i] = GetClubNameForSort( i );
                }

                TypeSortButton_Label.text = GetClubNameForSort(0);

                count = MaxClubNum;
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                TypeSortButtonName = new string[MaxNationNum];
                for ( int i = 0; i < MaxNationNum; ++i )
                {
                    TypeSortButtonName[i] = GetNationNameForSort( i );
                }

                TypeSortButton_Label.text = GetNationNameForSort(0);

                count = MaxNationNum;
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.POSITION:
                // 최대 8개 이므로 배열에 저장.
                count = 8;

                TypeSortButtonName = new string[8];
                TypeSortButtonName[0] = GameManager.Instance.GetLocalizationSystemTxt( 1205 );//"CF";
                TypeSortButtonName[1] = GameManager.Instance.GetLocalizationSystemTxt( 1206 );//"WF";
                TypeSortButtonName[2] = GameManager.Instance.GetLocalizationSystemTxt( 1207 );//"CM";
                TypeSortButtonName[3] = GameManager.Instance.GetLocalizationSystemTxt( 1208 );//"WM";
                TypeSortButtonName[4] = GameManager.Instance.GetLocalizationSystemTxt( 1209 );//"CB";
                TypeSortButtonName[5] = GameManager.Instance.GetLocalizationSystemTxt( 1210 );//"WB";
                TypeSortButtonName[6] = GameManager.Instance.GetLocalizationSystemTxt( 1211 );//"GK";
                TypeSortButtonName[7] = GameManager.Instance.GetLocalizationSystemTxt( 1212 );//"전체";

                TypeSortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1205 );//"CF";
                break;
            default:
                break;
        }

        if ( count == 0 )
        {
            return;
        }

        TypeSort_Button.gameObject.SetActive( true );
        int value = count / 7;
        for ( int i = 0; i < count; ++i )
        {
            float x = 0;
            float y = 0;

            // Seven entries already count as more than six, so value is 1 and all seven sit at
            // x-211.
            if ( count > 6 )
            {
                x = OriginalTypeSortButtonParent_Object.transform.localPosition.x + ( ( (i / 7) - value ) * 211 );
                y = OriginalTypeSortButtonParent_Object.transform.localPosition.y - ( 71 * ( i % 7 ) );
            }
            else
            {
                x = OriginalTypeSortButtonParent_Object.transform.localPosition.x;
                y = OriginalTypeSortButtonParent_Object.transform.localPosition.y - (71 * i);
            }

            TypeSortButtonObject[i].transform.localPosition = new UnityEngine.Vector3( x, y, OriginalTypeSortButtonParent_Object.transform.localPosition.z );
            TypeSortButtonObject[i].gameObject.SetActive( true );
            // Sets the text of the first child named "Label".
            for ( int j = 0; j < TypeSortButtons[i].transform.childCount; ++j )
            {
                UnityEngine.Transform childObj = TypeSortButtons[i].transform.GetChild( j );
                if ( childObj != null )
                {
                    if ( childObj.name.CompareTo( "Label" ) == 0 )
                    {
                        UILabel label = childObj.GetComponent<UILabel>();
                        if ( label != null )
                        {
                            label.text = TypeSortButtonName[i];
                        }

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-runs the saved sort. GRADE_UP, GRADE_DOWN and NONE have no case and leave the order
    /// unchanged. Every sort ends in UpdateSortResult, which needs the window records to exist.
    /// </summary>
    public void SortByCurrentType()
    {
        switch( GameManager.Instance.TeamManagingSortType )
        {
            // 리스트
            case GameManager.TEAMMANAGING_SORTTYPE.CLUB:
                SortByClub( GameManager.Instance.TeamManagingSortClubCode );
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.NATION:
                SortByNation( GameManager.Instance.TeamManagingSortNationCode );
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.COST_UP:
                SortByCost(false);
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.COST_DOWN:
                SortByCost(true);
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.LOCK_UP:
                SortByLock(true);
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.LOCK_DOWN:
                SortByLock(false);
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.LEVEL:
                SortByUpgradeLevel();
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.POSITION:
                SortByPosition( GameManager.Instance.TeamManagingSortPosition );
                break;
            case GameManager.TEAMMANAGING_SORTTYPE.CREATETIME:
                SortByCreateTime();
                break;
                // 개발 리스트
            case GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE:
                SortByMaxGrade();
                break;
        }
    }

    private void SortButtonDown()
    {
        // Toggles the sort menu and closes the choice panel; the speech bubble is hidden while the
        // menu is open.
        SortButtons_Panel.gameObject.SetActive(!SortButtons_Panel.gameObject.active);
        CloseTypeSortButtonPanel();

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( !SortButtons_Panel.gameObject.active );
        }
    }

    private void ClubButtonDown()
    {
        // Enters show-all-club mode with code 0. The sort type and order are not changed; the
        // refresh renumbers and redraws so club emblems appear on every card, and the club choice
        // list is built.
        GameManager.Instance.bTeamManagingShowAllClubEmblem = true;
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        GameManager.Instance.TeamManagingSortClubCode = 0;
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1559 );
        RefreshAllPlayerList();
        CreatSortButton(GameManager.TEAMMANAGING_SORTTYPE.CLUB);
        ShowEmblemForSort(true);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void NationButtonDown()
    {
        // Nation counterpart of the club button: show-all-nation mode with code 0, with no re-sort
        // and no speech-bubble change.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = true;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        GameManager.Instance.TeamManagingSortNationCode = 0;
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1560 );
        RefreshAllPlayerList();
        ShowEmblemForSort(true);
        CreatSortButton(GameManager.TEAMMANAGING_SORTTYPE.NATION);
    }

    private void CostButtonDown()
    {
        // Each press flips direction. The first press gives COST_DOWN with SortByCost(true), the
        // next gives COST_UP with SortByCost(false), which matches the mapping in
        // SortByCurrentType.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        bCostOrder = !bCostOrder;
        if (!bCostOrder)
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.COST_UP;
        }
        else
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.COST_DOWN;
        }

        SortByCost(bCostOrder);
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1562 );
        RefreshAllPlayerList();
        CloseTypeSortButtonPanel();
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void LockButtonDown()
    {
        // The first press sets bLockOrder to true for LOCK_UP, locked cards first; the next press
        // gives LOCK_DOWN, unlocked cards first. CreatSortButton with a lock type builds no choice
        // list.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        bLockOrder = !bLockOrder;

        if (!bLockOrder)
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.LOCK_DOWN;
        }
        else
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.LOCK_UP;
        }

        SortByLock(bLockOrder);
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1561 );
        RefreshAllPlayerList();
        CreatSortButton(GameManager.Instance.TeamManagingSortType);
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    // 개발용 등급 별 모아보기
    private void GradeButtonDown()
    {
        // Toggles grade direction the same way as the cost button. SortByCurrentType has no case
        // for the GRADE types, so a later re-sort leaves the order as it is.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        bGradeOrder = !bGradeOrder;
        if (!bGradeOrder)
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.GRADE_UP;
        }
        else
        {
            GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.GRADE_DOWN;
        }

        SortByGrade(bGradeOrder);
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1562 );
        RefreshAllPlayerList();
        CreatSortButton(GameManager.Instance.TeamManagingSortType);
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void LevelUpLevelButtonDown()
    {
        // Sorts by level, highest first, and closes the choice panel.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.LEVEL;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        SortByUpgradeLevel();
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1563 );
        RefreshAllPlayerList();
        CloseTypeSortButtonPanel();
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void PositionButtonDown()
    {
        // Sorts by position with no priority, which stores -1 as the saved position.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.POSITION;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        SortByPosition();
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1564 );
        RefreshAllPlayerList();
        CreatSortButton(GameManager.Instance.TeamManagingSortType);        
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void RecentButtonDown()
    {
        // Sorts by card ID, highest first; see SortByCreateTime.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.CREATETIME;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive(false);
        SortByCreateTime();
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1565 );
        RefreshAllPlayerList();
        CloseTypeSortButtonPanel();
        ShowEmblemForSort(false);

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }

    private void MaxGradeButtonDown()
    {
        // Sorts by max grade and shows the MAX_GRADE emblem on player cards.
        GameManager.Instance.bTeamManagingShowAllNationEmblem = false;
        GameManager.Instance.bTeamManagingShowAllClubEmblem = false;
        GameManager.Instance.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.MAX_GRADE;
        ClearTypeSortButtonObject();
        SortButtons_Panel.gameObject.SetActive( false );
        SortByMaxGrade();
        SortButton_Label.text = GameManager.Instance.GetLocalizationSystemTxt( 1566 );
        RefreshAllPlayerList();
        CloseTypeSortButtonPanel();
        ShowEmblemForSort( true );

        if ( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING )
        {
            TeamManagingMain.Instance.SelectionPlayerScript.ShowSpeech( true );
        }
    }


    /// <summary>
    /// Collects into ArrayForSort, in card-code order, the list keys of player cards with
    /// IsEvolution and manager cards with IsPotential. GetSortDataByCardCode replaces the
    /// dictionary argument, so what the caller passes has no effect.
    /// </summary>
    private void UpdateSortTopLevel( System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData, ref System.Collections.ArrayList ArrayForSort )
    {
        // 전체 선수 리스트를 리프레시
        GetSortDataByCardCode( out outData );

        foreach ( var obj in outData )
        {
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo( obj.Value.ID );
                if ( info != null )
                {
                    // 강화 배열중 최고 등급일때.
                    if ( info.IsEvolution )
                    {
                        ArrayForSort.Add( obj.Key );
                    }
                }
            }
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( obj.Value.ID );
                if ( info != null )
                {
                    if ( info.IsPotential )
                    {
                        ArrayForSort.Add( obj.Key );
                    }
                }
            }
        }
    }

    // 정렬 결과를 리스트에 등록
    private void UpdateSortResult( int maxCount, System.Collections.ArrayList[] SortedData )
    {
        string debug = string.Empty;

        // Rebuilds the list from buckets of list keys. Buckets 0..maxCount-1 are read in order
        // into fresh entries, and entries in no bucket are appended in enumeration order. Each
        // entry keeps its sorted position as its key, but development cards are inserted first, so
        // a later renumbering puts them in front. Example: buckets [[2],[0,4]] over five entries
        // give e2,e0,e4 at keys 0-2 and e1,e3 at keys 3-4; with e0 and e3 in development,
        // insertion order is e0,e3,e2,e4,e1.
        ManagingPlayerCardData[] newSubPlayerData = new ManagingPlayerCardData[SubPlayerDataList.Count];

        // Debug 용 --------------------------------------
        int addCount = 0;
        debug = string.Empty;
        // -----------------------------------------------

        for (int i = 0; i < maxCount; ++i)
        {
            if (SortedData[i] == null)
            {
                continue;
            }

            foreach (var index in SortedData[i])
            {
                // Stops without changing the list if more keys arrive than there are entries.
                if (addCount > SubPlayerDataList.Count)
                {
                    Debug.Log("정렬 실패");
                    return;
                }

                // Fresh entries keep only ID, Code, bManager and bDevelopment; UpdateRecommendCard
                // at the end restores the recommend levels.
                newSubPlayerData[addCount] = new ManagingPlayerCardData();
                newSubPlayerData[addCount].ID = SubPlayerDataList[(int)index].ID;
                newSubPlayerData[addCount].Code = SubPlayerDataList[(int)index].Code;
                newSubPlayerData[addCount].bManager = SubPlayerDataList[(int)index].bManager;
                newSubPlayerData[addCount].bDevelopment = SubPlayerDataList[(int)index].bDevelopment;

                // Debug -------------------------------------------------------------
                if ( newSubPlayerData[addCount].bManager )
                {
                    GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( newSubPlayerData[addCount].ID );
                    if ( info != null)
                    {
                        debug += "[" + addCount + ":" + info.tableOriginCardInfo.name + ",MG]\r\n";
                    }
                }
                else
                {
                    GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( newSubPlayerData[addCount].ID );
                    if ( info != null)
                    {
                    }
                }
                // -------------------------------------------------------------------

                ++addCount;
            }
        }

        // 정렬이 되지 않은 카드목록을 가진 배열 선언
        int restFromSortCount = SubPlayerDataList.Count - addCount;

        int subAddCount = 0;
        ManagingPlayerCardData[] restPlayerData = new ManagingPlayerCardData[restFromSortCount];
        if (restFromSortCount > 0)
        {
            // Cards that no bucket took, such as those whose code is outside the tables, keep
            // their relative order here.
            foreach (var pData in SubPlayerDataList)
            {
                if (subAddCount >= restFromSortCount)
                {
                    break;
                }
                bool bExist = false;
                for (int i = 0; i < addCount; ++i)
                {
                    if (pData.Value.ID == newSubPlayerData[i].ID)
                    {
                        bExist = true;
                        break;
                    }
                }

                if (!bExist)
                {
                    restPlayerData[subAddCount] = new ManagingPlayerCardData();
                    restPlayerData[subAddCount].ID = pData.Value.ID;
                    restPlayerData[subAddCount].Code = pData.Value.Code;
                    restPlayerData[subAddCount].bManager = pData.Value.bManager;
                    restPlayerData[subAddCount].bDevelopment = pData.Value.bDevelopment;
                    ++subAddCount;
                }
            }
        }

        SubPlayerDataList.Clear();

        // 강화 가능 카드 리스트 먼저 추가
        for (int i = 0; i < addCount; ++i)
        {
            if ((newSubPlayerData[i] != null) && (newSubPlayerData[i].bDevelopment))
            {
                SubPlayerDataList.Add(i, newSubPlayerData[i]);
            }
        }

        for (int i = 0; i < subAddCount; ++i)
        {
            if ((restPlayerData[i] != null) && (restPlayerData[i].bDevelopment))
            {
                SubPlayerDataList.Add(addCount + i, restPlayerData[i]);
            }
        }

        // 전체 리스트 추가
        for (int i = 0; i < addCount; ++i)
        {
            if ((newSubPlayerData[i] != null) && (!newSubPlayerData[i].bDevelopment))
            {
                SubPlayerDataList.Add(i, newSubPlayerData[i]);
            }
        }

        for (int i = 0; i < subAddCount; ++i)
        {
            if ((restPlayerData[i] != null) && (!restPlayerData[i].bDevelopment))
            {
                SubPlayerDataList.Add(addCount + i, restPlayerData[i]);
            }
        }

        // Duplicate IDs are only logged.
        for ( int i = 0; i < SubPlayerDataList.Count; ++i )
        {
            for ( int j = 0; j < SubPlayerDataList.Count; ++j )
            {
                if ( i == j )
                    continue;

                if ( SubPlayerDataList[i].ID == SubPlayerDataList[j].ID )
                {
                    Debug.Log( "Error    " + i + "," + j + " : " + SubPlayerDataList[i].ID );    
                }
            }

        }

        // Reloads and redraws the window through UpdateRecommendCard and refreshes the blinds, so
        // every sort updates the screen without a separate call.
        UpdateRecommendCard(currentCompleteRecommendPosition, currentRecommendPosition);
        ShowMultiDeckSlotPlayer(true);
    }

    /// <summary>
    /// Groups cards by table position in the order CF, WF, CM, WM, CB, WB, GK, MG, with managers in
    /// MG. A priority index moves that position to the front and shifts the ones before it down by
    /// one: priority 4 gives CB, CF, WF, CM, WM, WB, GK, MG. Within a group, cards follow the
    /// card-code order from GetSortDataByCardCode. The priority is saved in GameManager.
    /// </summary>
    private void SortByPosition(int priority = -1)
    {
        GameManager.Instance.TeamManagingSortPosition = priority;

        const int MaxPosition = 8;
        string[] position = new string[MaxPosition]
        {
            "CF", "WF", "CM", "WM", "CB", "WB", "GK", "MG",
        };

        // 포지션 별 우선순위 조정
        if (priority != -1)
        {
            int fowardPosition1 = priority;
            int fowardPosition2 = -1;

            string[] tempPosition = new string[MaxPosition];
            for (int i = 0; i < MaxPosition; ++i)
            {
                tempPosition[i] = position[i];
            }

            if (fowardPosition2 != -1)
            {
                position[0] = tempPosition[fowardPosition1];
                position[1] = tempPosition[fowardPosition2];
                for (int i = 0; i < MaxPosition; ++i)
                {
                    if (i + 2 >= MaxPosition)
                    {
                        break;
                    }
                    if (i == fowardPosition1)
                    {
                        continue;
                    }
                    if (i == fowardPosition2)
                    {
                        break;
                    }

                    position[i + 2] = tempPosition[i];
                }
            }
            else
            {
                position[0] = tempPosition[fowardPosition1];
                for (int i = 0; i < MaxPosition; ++i)
                {
                    if (i == fowardPosition1)
                    {
                        break;
                    }

                    position[i + 1] = tempPosition[i];
                }
            }
        }

        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxPosition];
        for (int i = 0; i < MaxPosition; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        // 카드별 index값만 SortArrayList[n]에 추가
        int addCount = 0;
        foreach (var obj in outData)
        {
            string tempPosition = string.Empty;
            int sortIndex = 0;
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);

                if (info != null)
                {
                    for (int i = 0; i < MaxPosition; ++i)
                    {
                        if (info.tableOriginCardInfo.position == position[i])
                        {
                            tempPosition = position[i];
                            sortIndex = i;
                            break;
                        }
                    }
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    for (int i = 0; i < MaxPosition; ++i)
                    {
                        if ("MG" == position[i])
                        {
                            tempPosition = position[i];
                            sortIndex = i;
                            break;
                        }
                    }
                }
            }
            // sortIndex starts at 0, so a player whose position matches none, or a manager without
            // info, joins the first group.
            SortArrayList[sortIndex].Add(obj.Key);
            ++addCount;
        }

        string log = string.Empty;
        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    { 
                        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo( outData2.ID );
                        if ( playerInfo != null )
                        {
                            log += outData2.Code + "," + playerInfo.tableOriginCardInfo.targetName + "\r\n";
                        }
                    }
                    else
                    {
                        GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo( outData2.ID );
                        if ( info != null )
                        {
                            log += outData2.Code + "," + info.tableOriginCardInfo.name + "\r\n";
                        }
                    }
                }
            }
        }

        UpdateSortResult( MaxPosition, SortArrayList );
    }

    /// <summary>
    /// Ten grade groups, 9 down to 0 when bSortOrder is true and 0 up to 9 otherwise, each in
    /// card-code order. Cards with any other grade or no info fall into no group and are appended
    /// after the sorted ones by UpdateSortResult.
    /// </summary>
    private void SortByGrade(bool bSortOrder)
    {

        const int MaxGrade = 10;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxGrade];

        for (int i = 0; i < MaxGrade; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        int[] grade = new int[MaxGrade];

        if (bSortOrder)
        {
            grade[0] = 9;
            grade[1] = 8;
            grade[2] = 7;
            grade[3] = 6;
            grade[4] = 5;
            grade[5] = 4;
            grade[6] = 3;
            grade[7] = 2;
            grade[8] = 1;
            grade[9] = 0;
        }
        else
        {
            grade[0] = 0;
            grade[1] = 1;
            grade[2] = 2;
            grade[3] = 3;
            grade[4] = 4;
            grade[5] = 5;
            grade[6] = 6;
            grade[7] = 7;
            grade[8] = 8;
            grade[9] = 9;
        }

        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);
        if (outData == null)
            return;

        foreach (var obj in outData)
        {
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);

                if (info != null)
                {
                    for (int i = 0; i < grade.Length; ++i)
                    {
                        if (info.tableOriginCardInfo.grade == grade[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            break;
                        }
                    }
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    for (int i = 0; i < grade.Length; ++i)
                    {
                        if (info.tableOriginCardInfo.grade == grade[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            break;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    {
                        continue;
                    }

                    GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(outData2.ID);
                    if (info != null)
                    {

                    }
                }
            }
        }

        UpdateSortResult(MaxGrade, SortArrayList);
    }

    /// <summary>
    /// Groups player cards by maxLevel - level so that higher levels come first; all managers share
    /// the last group. If maxLevel is 10, a level-7 card goes to group 3 and a level-10 card to
    /// group 0. Levels must stay within 0..maxLevel to give a valid group.
    /// </summary>
    private void SortByUpgradeLevel()
    {
        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        int maxLevel = PlayerCardEvolutionPopup.LegendGradeMaxLevel;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[maxLevel + 1];

        for (int i = 0; i < maxLevel + 1; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        string log = string.Empty;

        foreach (var obj in outData)
        {
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);

                if (info != null)
                {
                    log = log + info.tableOriginCardInfo.targetName + ", ";
                    SortArrayList[maxLevel - info.level].Add(obj.Key);
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    log = log + info.tableOriginCardInfo.name + ", ";
                    // Managers all go to the last group, after every player level.
                    SortArrayList[maxLevel].Add(obj.Key);
                }
            }
        }

        log = string.Empty;
        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    {
                        log += outData2.Code + "," + GameManager.Instance.GetMyPlayerCardInfo( outData2.ID ).tableOriginCardInfo.targetName + "\r\n";
                    }
                    else
                    {
                        GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(outData2.ID);
                        if (info != null)
                        {
                            log += outData2.Code + "," + info.tableOriginCardInfo.name + "\r\n";
                        }
                    }
                }
            }
        }

        UpdateSortResult(maxLevel + 1, SortArrayList);
    }


    /// <summary>
    /// Reorders list keys by card code. Each entry's code minus a fixed base, one base for managers
    /// and one for players, picks a bucket, and codes outside the table range are skipped. The
    /// result holds all player entries by ascending code, then all managers, under their original
    /// keys. Example: a player code equal to the base plus 4 goes to bucket 4. Returns null only
    /// when both tables are empty.
    /// </summary>
    private void GetSortDataByCardCode(out System.Collections.Generic.Dictionary<int, AllPlayer.ManagingPlayerCardData> outData)
    {
        System.Collections.ArrayList[] playerList = new System.Collections.ArrayList[GameManager.Instance.playerCardMap.Count];
        System.Collections.ArrayList[] managerList = new System.Collections.ArrayList[GameManager.Instance.ManagerTableMap.Count];
        string log = string.Empty;

        foreach (var obj in SubPlayerDataList)
        {
            if (obj.Value.bManager)
            {
                // A zero-based table position; a negative value or one past the table count is
                // skipped.
                int tempIndex = obj.Value.Code - 200000001;
                if ( tempIndex < 0 || GameManager.Instance.ManagerTableMap.Count - 1 < tempIndex )
                    continue;

                if (managerList[obj.Value.Code - 200000001] == null)
                {
                    managerList[obj.Value.Code - 200000001] = new System.Collections.ArrayList();
                }
                managerList[obj.Value.Code - 200000001].Add(obj.Key);
            }
            else
            {
                int tempIndex = obj.Value.Code - 100000001;
                if ( tempIndex < 0 || GameManager.Instance.playerCardMap.Count - 1 < tempIndex )
                    continue;

                if (playerList[obj.Value.Code - 100000001] == null)
                {
                    playerList[obj.Value.Code - 100000001] = new System.Collections.ArrayList();
                }
                playerList[obj.Value.Code - 100000001].Add(obj.Key);
            }
        }

        if (playerList.Length == 0 && managerList.Length == 0)
        {
            outData = null;
            return;
        }
        // 선수 리스트 모두 outData에 순서대로 넣기
        outData = new System.Collections.Generic.Dictionary<int, ManagingPlayerCardData>();
        int addCount = 0;
        for (int i = 0; i < playerList.Length; ++i)
        {
            if (playerList[i] == null)
            {
                continue;
            }

            foreach (var obj in playerList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)obj, out outData2);

                if (outData2 != null)
                {
                    log = log + outData2.Code + " : " + (outData2.Code - 100000001) + "," + obj + "\r\n";
                    // The same object as in SubPlayerDataList, stored under its existing key.
                    outData.Add((int)obj, outData2);
                    ++addCount;
                }
            }
        }


        // 감독 리스트 모두 outData에 순서대로 넣기
        for (int i = 0; i < managerList.Length; ++i)
        {
            if (managerList[i] == null)
            {
                continue;
            }

            foreach (var obj in managerList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)obj, out outData2);

                if (outData2 != null)
                {
                    log = log + outData2.Code + " : " + (outData2.Code - 200000001) + "," + obj + "\r\n";
                    outData.Add((int)obj, outData2);
                    ++addCount;
                }
            }
        }
    }

    /// <summary>
    /// Orders cards by nation, with an optional nation code first. The order array has one more
    /// slot than the table: slot 0 gets code 0 from the past-the-table lookup, then the table
    /// follows in reverse. With table codes [0,10,20] the order is [0,20,10,0], and priority 10
    /// moves to the front to give [10,0,20,0]. When the priority occurs twice, the last occurrence
    /// is moved. Cards whose code is in no slot are appended after the sorted ones.
    /// </summary>
    private void SortByNation(int priority)
    {
        GameManager.Instance.TeamManagingSortNationCode = priority;

        int MaxNation = MaxNationNum + 1;
        int[] nation = new int[MaxNation];

        for ( int i = 0; i < MaxNation; ++i )
        {
            // Writing index i to the slot MaxNation-1-i reverses the table into the order array.
            nation[MaxNation - 1 - i] = GetNationCodeForSort(i);
        }

        // 우선순위가 있을때
        if (priority != -1)
        {
            int first = -1;
            int[] temp = new int[MaxNation];
            for (int j = 0; j < MaxNation; ++j)
            {
                if (priority == nation[j])
                {
                    first = j;
                }
                temp[j] = nation[j];
            }

            nation[0] = nation[first];
            for (int j = 0; j < MaxNation; ++j)
            {
                if (j == first)
                {
                    break;
                }

                nation[j + 1] = temp[j];
            }
        }

        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxNation];
        for (int i = 0; i < MaxNation; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        int addCount = 0;
        foreach (var obj in outData)
        {
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    bool bError = true;
                    for (int i = 0; i < MaxNation; ++i)
                    {
                        // Players are matched on set_nation_code and managers on nation_code; each
                        // card takes the first slot holding its code.
                        if (info.tableOriginCardInfo.set_nation_code == nation[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            ++addCount;
                            bError = false;
                            break;
                        }
                    }
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    bool bError = true;
                    for (int i = 0; i < MaxNation; ++i)
                    {
                        if (info.tableOriginCardInfo.nation_code == nation[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            ++addCount;
                            bError = false;
                            break;
                        }
                    }
                }
            }
        }

        string log = string.Empty;
        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    {
                        log += outData2.Code + "," + GameManager.Instance.GetMyPlayerCardInfo( outData2.ID ).tableOriginCardInfo.targetName + "\r\n";
                    }
                    else
                    {
                        GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(outData2.ID);
                        if (info != null)
                        {
                            log += outData2.Code + "," + info.tableOriginCardInfo.name + "\r\n";
                        }
                    }
                }
            }
        }

        // The emblem refresh runs first; UpdateSortResult then reloads the window with the new
        // order.
        ShowEmblemForSort(true);
        UpdateSortResult(MaxNation, SortArrayList);
    }

    /// <summary>
    /// Same scheme as SortByNation, using club codes. Players are matched on set_club_code and
    /// managers on club_code, and a card whose code is in no slot is logged.
    /// </summary>
    private void SortByClub(int priority)
    {
        GameManager.Instance.TeamManagingSortClubCode = priority;

        int MaxClub = MaxClubNum + 1;
        int[] club = new int[MaxClub];

        for ( int i = 0; i < MaxClub; ++i )
        {
            club[MaxClub - 1 - i] = GetClubCodeForSort(i);
        }

        // 우선순위가 있을때
        if (priority != -1)
        {
            int first = -1;
            int[] temp = new int[MaxClub];
            for ( int j = 0; j < MaxClub; ++j )
            {
                if ( priority == club[j] )
                {
                    first = j;
                }
                temp[j] = club[j];
            }

            club[0] = club[first];
            for ( int j = 0; j < MaxClub; ++j )
            {
                if ( j == first )
                {
                    break;
                }

                club[j+1] = temp[j];
            }
        }

        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxClub];
        for (int i = 0; i < MaxClub; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        foreach (var obj in outData)
        {
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    bool bError = true;
                    for (int i = 0; i < MaxClub; ++i)
                    {
                        if (info.tableOriginCardInfo.set_club_code == club[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            bError = false;
                            break;
                        }
                    }

                    if ( bError )
                    {
                        Debug.Log( "club code not found : " + info.tableOriginCardInfo.set_club_code );
                    }
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    bool bError = true;
                    for (int i = 0; i < MaxClub; ++i)
                    {
                        if (info.tableOriginCardInfo.club_code == club[i])
                        {
                            SortArrayList[i].Add(obj.Key);
                            bError = false;
                            break;
                        }
                    }

                    if ( bError )
                    {
                        Debug.Log( "club code not found : " + info.tableOriginCardInfo.club_code );
                    }
                }
            }
        }

        string log = string.Empty;
        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    {
                        log += outData2.Code + "," + GameManager.Instance.GetMyPlayerCardInfo( outData2.ID ).tableOriginCardInfo.targetName + "\r\n";
                    }
                    else
                    {
                        GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(outData2.ID);
                        if (info != null)
                        {
                            log += outData2.Code + "," + info.tableOriginCardInfo.name + "\r\n";
                        }
                    }
                }
            }
        }

        ShowEmblemForSort(true);
        UpdateSortResult(MaxClub, SortArrayList);
    }

    /// <summary>
    /// Groups cards by table grade into 14 groups. With bSortOrder the group is 13 - grade, so
    /// grade 12 goes to group 1 and grade 3 to group 10, putting higher grades first; otherwise the
    /// group is the grade itself, lower grades first. Grades must lie within 0..13.
    /// </summary>
    private void SortByCost(bool bSortOrder)
    {
        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        const int MaxCost = 14;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxCost];

        for (int i = 0; i < MaxCost; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        foreach (var obj in outData)
        {
            // 선수 카드 일때
            if (!obj.Value.bManager)
            {
                GameManager.PlayerInfo info = null;
                info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);

                if (info != null)
                {
                    int sortIndex = 0;
                    // 등급 낮은순으로 배열 정렬(바꿈)
                    if (bSortOrder)
                    {
                        sortIndex = 14 - info.tableOriginCardInfo.grade - 1;
                    }
                    // 등급 높은순으로 배열 정렬
                    else
                    {
                        sortIndex = info.tableOriginCardInfo.grade;
                    }

                    if (SortArrayList[sortIndex] == null)
                    {
                        SortArrayList[sortIndex] = new System.Collections.ArrayList();
                    }
                    SortArrayList[sortIndex].Add(obj.Key);
                }
            }
            // 감독 카드 일때
            else
            {
                GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                if (info != null)
                {
                    int sortIndex = 0;
                    // 등급 낮은순으로 배열 정렬(바꿈)
                    if (bSortOrder)
                    {
                        sortIndex = 14 - info.tableOriginCardInfo.grade - 1;
                    }
                    // 등급 높은순으로 배열 정렬
                    else
                    {
                        sortIndex = info.tableOriginCardInfo.grade;
                    }

                    if (SortArrayList[sortIndex] == null)
                    {
                        SortArrayList[sortIndex] = new System.Collections.ArrayList();
                    }
                    SortArrayList[sortIndex].Add(obj.Key);
                }
            }
        }

        for (int i = 0; i < SortArrayList.Length; ++i)
        {
            if (SortArrayList[i] == null)
            {
                continue;
            }

            foreach (var index in SortArrayList[i])
            {
                ManagingPlayerCardData outData2;
                SubPlayerDataList.TryGetValue((int)index, out outData2);

                if (outData2 != null)
                {
                    if (!outData2.bManager)
                    {
                        continue;
                    }

                    GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(outData2.ID);
                    if (info != null)
                    {
                       
                    }
                }
            }
        }

        UpdateSortResult(MaxCost, SortArrayList);
    }

    /// <summary>
    /// Orders cards by ID, highest first. A SortedList keyed by ID maps each card to its list key
    /// and is read backwards, one card per group. It reads the whole list, including cards whose
    /// code is outside the tables. IDs must be unique, since SortedList.Add throws on a repeated
    /// key.
    /// </summary>
    public void SortByCreateTime()
    {
        if (SubPlayerDataList == null)
        {
            return;
        }

        int size = SubPlayerDataList.Count;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[size];
        for (int i = 0; i < size; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        string log = string.Empty;
        int index = 0;
        System.Collections.SortedList createSortList = new System.Collections.SortedList();
        foreach ( var list in SubPlayerDataList )
        {
            GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( list.Value.ID );
            if ( info != null )
            {
                log = log + index + " : " + info.tableOriginCardInfo.targetName + "," + info.uniqId + "," + info.tableOriginCardInfo.index + "\r\n";
            }
            else
            {
                log = log + index + " : " + "empty\r\n";
            }
            ++index;

            createSortList.Add( list.Value.ID, list.Key );
        }

        log = string.Empty;
        index = 0;
        // Reading from the end gives descending IDs.
        for ( int i = createSortList.Count - 1; i >= 0; --i )
        {
            SortArrayList[index].Add( createSortList.GetByIndex( i ) );
            ++index;
        }

        UpdateSortResult( size, SortArrayList );
    }

    /// <summary>
    /// With bSortOrder only locked cards are grouped, otherwise only unlocked ones, each by 13 -
    /// grade so higher grades come first. The cards not taken are appended after them, so LOCK_UP
    /// lists locked cards first and LOCK_DOWN unlocked cards first.
    /// </summary>
    private void SortByLock(bool bSortOrder)
    {
        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode(out outData);

        if (outData == null)
            return;

        const int MaxCost = 14;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxCost];

        for (int i = 0; i < MaxCost; ++i)
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        foreach (var obj in outData)
        {
            bool bAdd = false;

            // 잠금
            if (bSortOrder == true)
            {
                bAdd = IsCardLock(obj.Value.ID);
            }
            // 잠금 상태 아님
            else
            {
                bAdd = !IsCardLock(obj.Value.ID);
            }

            if (bAdd == true)
            {
                // 선수 카드 일때
                if (!obj.Value.bManager)
                {
                    GameManager.PlayerInfo info = null;
                    info = GameManager.Instance.GetMyPlayerCardInfo(obj.Value.ID);

                    if (info != null)
                    {
                        int sortIndex = 13 - info.tableOriginCardInfo.grade;

                        if (SortArrayList[sortIndex] == null)
                        {
                            SortArrayList[sortIndex] = new System.Collections.ArrayList();
                        }
                        SortArrayList[sortIndex].Add(obj.Key);
                    }
                }
                // 감독 카드 일때
                else
                {
                    GameManager.ManagerInfo info = GameManager.Instance.GetMyManagerCardInfo(obj.Value.ID);
                    if (info != null)
                    {
                        int sortIndex = 13 - info.tableOriginCardInfo.grade;

                        if (SortArrayList[sortIndex] == null)
                        {
                            SortArrayList[sortIndex] = new System.Collections.ArrayList();
                        }
                        SortArrayList[sortIndex].Add(obj.Key);
                    }
                }
            }
        }

        UpdateSortResult(MaxCost, SortArrayList);
    }


    /// <summary>
    /// Runs a full descending grade sort first, so the cards this pass leaves out keep that grade
    /// order in the appended rest. Player cards below their max grade are then grouped by
    /// CheckMaxCount - maxgrade, higher max grades first; maxgrade 8 goes to group 2. Players
    /// already at max grade and all managers follow in the order the grade sort left them.
    /// </summary>
    private void SortByMaxGrade()
    {
        SortByGrade(true);

        System.Collections.Generic.Dictionary<int, ManagingPlayerCardData> outData;
        GetSortDataByCardCode( out outData );

        if ( outData == null )
            return;

        const int MaxCost = 11;
        System.Collections.ArrayList[] SortArrayList = new System.Collections.ArrayList[MaxCost];

        for ( int i = 0; i < MaxCost; ++i )
        {
            SortArrayList[i] = new System.Collections.ArrayList();
        }

        foreach ( var obj in outData )
        {
            // 선수 카드 일때 (감독은 최고 등급이 별로 의미가 없음)
            if ( !obj.Value.bManager )
            {
                GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( obj.Value.ID );

                if ( info != null )
                {
                    // A card already at its max grade is skipped and ends up in the appended rest.
                    if ( info.tableOriginCardInfo.maxgrade == info.tableOriginCardInfo.grade )
                         continue;

                    int sortIndex = CheckMaxCount - info.tableOriginCardInfo.maxgrade;

                    if ( SortArrayList[sortIndex] == null )
                    {
                        SortArrayList[sortIndex] = new System.Collections.ArrayList();
                    }
                    SortArrayList[sortIndex].Add( obj.Key );
                }
            }
        }

        ShowEmblemForSort( true );
        UpdateSortResult( CheckMaxCount, SortArrayList );
    }
}
