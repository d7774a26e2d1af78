/*
 * Builds and drives one player's tactics-tuning widget: a 5x5 grid of cloned sprites for the
 * player's field position, plus cycling selectors for attack, pass and three tendency values. The
 * grid is created once in Start, and the position-display methods do nothing until it exists.
 * Positions are stored in tacticsInfo as offsets from -2 to 2 around the grid centre, and
 * ConvertPosToIndex and ShowCurTunePos(int) convert between those offsets and cell indices 0–24.
 * RefreshTacticsPanel shows the sub-panel for TacticsManager's current tune type, and each click
 * handler checks that this sub-panel is active before it changes a value. ClickTuneObject also
 * sets flags on the shared root parent and triggers avatar animations on up to ten tuning objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class TacticsTuning : MonoBehaviour
{
    public int myIndex;

    /// <summary>
    /// Holds 25 cells laid out row-major in a 5x5 grid: cell i sits in column i % 5 and row i / 5.
    /// The clones replace whatever this array held before.
    /// </summary>
    public UISprite[] tacticsArray = new UISprite[25];
    public GameObject baseTacitcsArray;
    public UILabel plyaerNameLabel;
    public Transform tacticsParent;
    public Transform attackParent;

    int curTunePosX, curTunePosY;

    public TacticsManager.TacticsPlayerInfo tacticsInfo;

    /// <summary>
    /// Rebuilt on every ShowCurTunePos(X, Y) call with the indices of the selected column and row.
    /// The centre cell is added twice, which is harmless because it is only used to activate
    /// objects.
    /// </summary>
    private List<int> ActiveTuneGrid = new List<int>();

    int curAttackIndex, curPassIndex, curTendency;

    private bool isCreate = false;

    #region Tune

    public GameObject[] tacticsTypeParent = new GameObject[4];
    public Transform[] attackSprite = new Transform[3];

    public GameObject[] typeAttackUI = new GameObject[3];
    public GameObject[] typePassUI = new GameObject[3];
    public UISprite[] typeTendency = new UISprite[5];

    public BoxCollider tuneBoxCollider;
    public Transform tuneMoveUIParent;

    int typeIndex;

    /// <summary>
    /// The two flip vectors differ only in the sign of Y, so a flipped sprite is mirrored
    /// vertically at the same size.
    /// </summary>
    Vector3 topSprite1Pos = new Vector3(0, 30, 0);
    Vector3 flipFalse = new Vector3(80, 36, 0);
    Vector3 flipTrue = new Vector3(80, -36, 0);

    /// <summary>
    /// Colours differ only in alpha: 100 dims unselected grid cells, 255 marks the selected one,
    /// and 180 is used for every tendency sprite.
    /// </summary>
    Color32 inactivation = new Color32(255, 255, 255, 100);
    Color32 activation = new Color32(255, 255, 255, 255);
    Color32 tendencyColor = new Color32(255, 255, 255, 180);
    #endregion

    void Awake()
    {
        // Replaces any inspector-assigned value with a fresh instance before Start reads its
        // positions.
        tacticsInfo = new TacticsManager.TacticsPlayerInfo();
    }

    void Start()
    {
        // Must run before ShowCurTunePos, because that method returns early until isCreate is set.
        CreateTacticsArray();

        if(TacticsManager.Instance.tacticsRootParent.isTacticsKindAttak == true)
        {
            ShowCurTunePos(tacticsInfo.attackPosX, tacticsInfo.attackPosY);
        }
        else
        {
            ShowCurTunePos(tacticsInfo.defensePosX, tacticsInfo.defensePosY);
        }
    }

    void Update()
    {
        
    }

    #region Make Tactics Array
    void CreateTacticsArray()
    {
        // Origin of cell 0. Each later cell is offset by one grid meter per column and per row, so
        // cell 7 lands at (x + 2*meterX, y + 1*meterY).
        float x = -12.3f * GameManager.Instance.fm.panelH.v;
        float y = -13.3f * GameManager.Instance.fm.panelV.v;
        float meterX = TacticsManager.Instance.tacticsRootParent.gridMeterX;
        float meterY = TacticsManager.Instance.tacticsRootParent.gridMeterY;

        GameObject objSpr = null;

        for(int i = 0 ; i < tacticsArray.Length; i++)
        {
            objSpr = Instantiate(baseTacitcsArray) as GameObject;
            tacticsArray[i] = objSpr.GetComponent<UISprite>();
            objSpr.transform.parent = tacticsParent;
            objSpr.transform.localPosition = new Vector3((x + (meterX * (i % 5))), (y + (meterY * (i / 5))), 0);
            // Each cell is scaled to one grid meter, so neighbouring cells tile without gaps.
            objSpr.transform.localScale = new Vector3(meterX, meterY, 1);
            // Cells are named by their index.
            objSpr.name = i.ToString();
        }

        isCreate = true;
        // The template is destroyed after cloning, so calling this method a second time would fail
        // to instantiate.
        Destroy(baseTacitcsArray);
    }
    #endregion

    #region Tactics Question
    /// <summary>
    /// Converts a cell index into centre-relative offsets and stores them as the attack or defense
    /// position. Example: index 13 gives column 3 and row 2, which becomes (1, 0).
    /// </summary>
    public void ShowCurTunePos(int valueIndex)
    {
        int x = valueIndex % 5;
        int y = valueIndex / 5;

        x -= 2;
        y -= 2;

        if (TacticsManager.Instance.tacticsRootParent.isTacticsKindAttak == true)
        {
            tacticsInfo.attackPosX = x;
            tacticsInfo.attackPosY = y;
        }
        else
        {
            tacticsInfo.defensePosX = x;
            tacticsInfo.defensePosY = y;
        }

        ShowCurTunePos(x, y);
    }

    /// <summary>
    /// Takes centre-relative offsets, shows only the cross formed by the selected column and row,
    /// and gives full alpha to the selected cell only. Example: (1, 0) becomes column 3, row 2,
    /// which shows cells 3, 8, 13, 18, 23 and 10–14 and highlights cell 13. Offsets outside -2..2
    /// match no column or row, so no cell is shown.
    /// </summary>
    public void ShowCurTunePos(int X, int Y)
    {
        if(isCreate == false)
        {
            return;
        }

        X += 2;
        Y += 2;

        ActiveTuneGrid.Clear();

        int ttt = (Y * 5);

        int K2 = ((Y * 5) + X);

        // Collects the column. X moves forward by 5 after each match, so the loop picks up X, X+5,
        // X+10 and so on, up to 24.
        for(int i = 0;  i< tacticsArray.Length; i ++)
        {
            if(X == i)
            {
                ActiveTuneGrid.Add(i);
                X += 5;
            }
        }


        for (int i = 0; i < tacticsArray.Length; i++)
        {
           
            // ttt / 5 equals Y, so this collects the five cells of the selected row.
            if(i / 5 == ttt / 5)
            {
                ActiveTuneGrid.Add(i);
                
            }
        }

        // Every cell is hidden first so that only the newly collected cross stays visible.
        for (int i = 0; i < tacticsArray.Length; i++)
        {
            tacticsArray[i].gameObject.SetActive(false);
        }


        foreach (int K3 in (ActiveTuneGrid))
        {
            tacticsArray[K3].gameObject.SetActive(true);
        }

        for (int i = 0; i < tacticsArray.Length; i++)
        {
            if(K2 != i)
            {
                tacticsArray[i].color = inactivation;
            }
            else
            {
                tacticsArray[i].color = activation;
            }
        }
    }

    /// <summary>
    /// Swaps the local positions of sprites 0 and 1 and mirrors sprites 1 and 2 vertically when
    /// isFlip is true. Sprite 0's scale is never changed.
    /// </summary>
    public void SetAttackSprite(bool isFlip = false)
    {
        if (isFlip)
        {
            attackSprite[0].transform.localPosition = topSprite1Pos;
            attackSprite[1].transform.localPosition = Vector3.zero;
            attackSprite[1].transform.localScale = flipTrue;
            attackSprite[2].transform.localScale = flipTrue;
        }
        else
        {
            attackSprite[0].transform.localPosition = Vector3.zero;
            attackSprite[1].transform.localPosition = topSprite1Pos;
            attackSprite[1].transform.localScale = flipFalse;
            attackSprite[2].transform.localScale = flipFalse;
        }
    }
    #endregion

    #region Tune Function

    void ClickTuneObject(GameObject obj)
    {
        TacticsManager.Instance.tacticsRootParent.isChangeTuneValue = true;
        // int.Parse throws if the clicked object's parent name is not numeric.
        TacticsManager.Instance.tacticsRootParent.curTuneObjSelectIndex = int.Parse(obj.transform.parent.name);

        switch (TacticsManager.Instance.curTuneType)
        {
            case TacticsManager.TuneType.TACTICS:
                if (TacticsManager.Instance.tacticsRootParent.isTacticsKindAttak == true)
                {
                    // For TACTICS a click only opens the detail popup, passing this player's index
                    // and the current attack or defense cell index. The position itself is not
                    // changed here.
                    TacticsManager.Instance.tacticsRootParent.ShowDetailGridPopup(myIndex, ConvertPosToIndex(tacticsInfo.attackPosX, tacticsInfo.attackPosY));
                }
                else
                {
                    TacticsManager.Instance.tacticsRootParent.ShowDetailGridPopup(myIndex, ConvertPosToIndex(tacticsInfo.defensePosX, tacticsInfo.defensePosY));
                }
                break;

            case TacticsManager.TuneType.ATTACK:
                ClickAttackTune();
                break;

            case TacticsManager.TuneType.PASS:
                ClickPassTune();
                break;

            case TacticsManager.TuneType.SHOOTING:
                ClickTendencyTune();
                break;

            case TacticsManager.TuneType.BREAKTHROUGH:
                ClickTendencyTune();
                break;

            case TacticsManager.TuneType.DEFENSE:
                ClickTendencyTune();
                break;
        }

        if(TacticsManager.Instance.curTuneType == TacticsManager.TuneType.SHOOTING)
        {
            // Runs after the tendency value has changed, so it animates every one of the first ten
            // tuning objects whose shooting type now equals this one's, then animates this object
            // again by myIndex.
            for(int i = 0; i < 10; i++)
            {
                if(TacticsManager.Instance.tacticsRootParent.tuneClass[i].tacticsInfo.shootType == this.tacticsInfo.shootType)
                {
                    TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(i);
                }
            }
            
            TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(myIndex);
        }
        else if (TacticsManager.Instance.curTuneType == TacticsManager.TuneType.BREAKTHROUGH)
        {
            for (int i = 0; i < 10; i++)
            {
                if (TacticsManager.Instance.tacticsRootParent.tuneClass[i].tacticsInfo.breakThroughType == this.tacticsInfo.breakThroughType)
                {
                    TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(i);
                }
            }

            TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(myIndex);
        }
        else if (TacticsManager.Instance.curTuneType == TacticsManager.TuneType.DEFENSE)
        {
            for (int i = 0; i < 10; i++)
            {
                if (TacticsManager.Instance.tacticsRootParent.tuneClass[i].tacticsInfo.defenseType == this.tacticsInfo.defenseType)
                {
                    TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(i);
                }
            }

            TacticsManager.Instance.tacticsRootParent.TuneObjCallAvatarAnimation(myIndex);
        }

        if(TacticsManager.Instance.curTuneType == TacticsManager.TuneType.TACTICS)
        {
            // The manager speech object is hidden for grid tuning and shown for every other tune
            // type. The speech is then refreshed either way.
            TacticsManager.Instance.tacticsRootParent.managerSpeach.SetActive(false);
        }
        else
        {
            TacticsManager.Instance.tacticsRootParent.managerSpeach.SetActive(true);
        }
        
        TacticsManager.Instance.tacticsRootParent.ChangeManagerSpeach();
    }

    /// <summary>
    /// Cycles attackType through 1, 2, 3 and back to 1. A starting value of 0 also moves to 1.
    /// Clicks are ignored unless the attack sub-panel is active.
    /// </summary>
    void ClickAttackTune()
    {
        if (tacticsTypeParent[1].activeSelf == false)
        {
            return;
        }

        curAttackIndex = (int)tacticsInfo.attackType;
        curAttackIndex++;

        if (curAttackIndex > 3)
        {
            curAttackIndex = 1;
        }

        this.tacticsInfo.attackType = (TacticsManager.TacticsPlayerInfo.AttackType)curAttackIndex;
        ChangeAttackUI();
    }

    /// <summary>
    /// Maps attackType 1..3 to UI slot 0..2 and shows only that slot. The clamp sends 0 or negative
    /// values to slot 0 and anything above 3 to slot 2.
    /// </summary>
    public void ChangeAttackUI()
    {
        curAttackIndex = (int)tacticsInfo.attackType;
        curAttackIndex--;
        curAttackIndex = Mathf.Clamp(curAttackIndex, 0, 2);

        for (int i = 0; i < 3; i++)
        {
            if (curAttackIndex == i)
            {
                typeAttackUI[i].SetActive(true);
            }
            else
            {
                typeAttackUI[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Follows the same 1..3 cycle as ClickAttackTune, but for passType, and is gated on sub-panel
    /// 2.
    /// </summary>
    void ClickPassTune()
    {
        if (tacticsTypeParent[2].activeSelf == false)
        {
            return;
        }

        curPassIndex = (int)tacticsInfo.passType;
        curPassIndex++;

        if (curPassIndex > 3)
        {
            curPassIndex = 1;
        }

        this.tacticsInfo.passType = (TacticsManager.TacticsPlayerInfo.PassType)curPassIndex;
        ChangePassUI();
    }

    void ChangePassUI()
    {
        curPassIndex = (int)tacticsInfo.passType;
        curPassIndex--;
        curPassIndex = Mathf.Clamp(curPassIndex, 0, 2);

        for (int i = 0; i < 3; i++)
        {
            if (curPassIndex == i)
            {
                typePassUI[i].SetActive(true);
            }
            else
            {
                typePassUI[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// All three tendency types share sub-panel 3, which RefreshTacticsPanel activates for any tune
    /// type whose value clamps to 3.
    /// </summary>
    void ClickTendencyTune()
    {
        if (tacticsTypeParent[3].activeSelf == false)
        {
            return;
        }

        if(TacticsManager.Instance.curTuneType == TacticsManager.TuneType.SHOOTING)
        {
            ClickShootingTune();
        }
        else if (TacticsManager.Instance.curTuneType == TacticsManager.TuneType.BREAKTHROUGH)
        {
            ClickBreakThoughTune();
        }
        else if (TacticsManager.Instance.curTuneType == TacticsManager.TuneType.DEFENSE)
        {
            ClickDefenseTune();
        }
    }

    /// <summary>
    /// Cycles shootType through 1..5 and wraps back to 1. The breakthrough and defense versions
    /// below follow the same pattern for their own fields.
    /// </summary>
    void ClickShootingTune()
    {
        curTendency = (int)tacticsInfo.shootType;
        curTendency++;

        if (curTendency > 5)
        {
            curTendency = 1;
        }

        this.tacticsInfo.shootType = (TacticsManager.TacticsPlayerInfo.ShootType)curTendency;
        ChangeTendencyUI();
    }
    void ClickBreakThoughTune()
    {
        curTendency = (int)tacticsInfo.breakThroughType;
        curTendency++;

        if (curTendency > 5)
        {
            curTendency = 1;
        }

        this.tacticsInfo.breakThroughType = (TacticsManager.TacticsPlayerInfo.BreakThroughType)curTendency;
        ChangeTendencyUI();
    }
    void ClickDefenseTune()
    {
        curTendency = (int)tacticsInfo.defenseType;
        curTendency++;

        if (curTendency > 5)
        {
            curTendency = 1;
        }

        this.tacticsInfo.defenseType = (TacticsManager.TacticsPlayerInfo.DefenseType)curTendency;
        ChangeTendencyUI();
    }

    /// <summary>
    /// Fills a five-step bar: slots 0 through value-1 all get the sprite chosen by the value, and
    /// the rest get Guide01. Example: value 3 gives tempIndex 2, so slots 0–2 use Guide04 and slots
    /// 3–4 use Guide01. A value of 0 leaves every slot on Guide01. For a non-tendency tune type,
    /// tempIndex stays 0 and only slot 0 is filled.
    /// </summary>
    void ChangeTendencyUI()
    {
        int tempIndex = 0;

        switch(TacticsManager.Instance.curTuneType)
        {
            case TacticsManager.TuneType.SHOOTING:
                tempIndex = (int)tacticsInfo.shootType;
                tempIndex--;
                break;

            case TacticsManager.TuneType.BREAKTHROUGH:
                tempIndex = (int)tacticsInfo.breakThroughType;
                tempIndex--;
                break;

            case TacticsManager.TuneType.DEFENSE:
                tempIndex = (int)tacticsInfo.defenseType;
                tempIndex--;
                break;
        }

        for (int i = 0; i < typeTendency.Length; i++)
        {
            if (i <= tempIndex)
            {
                switch(tempIndex)
                {
                    case 0:
                        typeTendency[i].spriteName = "Tatics_tendency_Guide06_M";
                        break;
                    case 1:
                        typeTendency[i].spriteName = "Tatics_tendency_Guide05_M";
                        break;
                    case 2:
                        typeTendency[i].spriteName = "Tatics_tendency_Guide04_M";
                        break;
                    case 3:
                        typeTendency[i].spriteName = "Tatics_tendency_Guide03_M";
                        break;
                    case 4:
                        typeTendency[i].spriteName = "Tatics_tendency_Guide02_M";
                        break;
                }
            }
            else
            {
                typeTendency[i].spriteName = "Tatics_tendency_Guide01_M";
            }

            // Resizes each sprite to its new sprite's native size, since the sprites can differ in
            // size, before the shared 180-alpha colour is applied.
            typeTendency[i].MakePixelPerfect();
            typeTendency[i].color = tendencyColor;
        }
    }
    #endregion

    #region Refresh
    public void RefreshTacticsPanel()
    {
        // Clamping means every tune type numbered 3 or above shares the last sub-panel. Only one
        // sub-panel is ever active after this loop.
        typeIndex = (int)TacticsManager.Instance.curTuneType;

        typeIndex = Mathf.Clamp(typeIndex, 0, 3);

        for (int i = 0; i < tacticsTypeParent.Length; i++)
        {
            if (typeIndex == i)
            {
                tacticsTypeParent[i].gameObject.SetActive(true);
            }
            else
            {
                tacticsTypeParent[i].gameObject.SetActive(false);
            }
        }

        // Redraws only the widget for the current tune type, from the values already stored in
        // tacticsInfo.
        switch (TacticsManager.Instance.curTuneType)
        {
            case TacticsManager.TuneType.TACTICS:
                if (TacticsManager.Instance.tacticsRootParent.isTacticsKindAttak == true)
                {
                    ShowCurTunePos(tacticsInfo.attackPosX, tacticsInfo.attackPosY);
                }
                else
                {
                    ShowCurTunePos(tacticsInfo.defensePosX, tacticsInfo.defensePosY);
                }
                break;

            case TacticsManager.TuneType.ATTACK:
                ChangeAttackUI();
                break;

            case TacticsManager.TuneType.PASS:
                ChangePassUI();
                break;
            case TacticsManager.TuneType.SHOOTING:
            case TacticsManager.TuneType.BREAKTHROUGH:
            case TacticsManager.TuneType.DEFENSE:
                ChangeTendencyUI();
                break;
        }
    }

    /// <summary>
    /// The inverse of ShowCurTunePos(int): the offsets (1, 0) become (3, 2), which gives 2*5 + 3 =
    /// 13.
    /// </summary>
    private int ConvertPosToIndex(int x, int y)
    {
        x += 2;
        y += 2;

        int K = y * 5;
        K += x;

        return K;
    }

    #endregion
}
