/*
 * Tracks a potential meter that fills from in-match actions and is spent in whole bars. Each Add
 * method scales its action counter by BoostManager.potentialGaugeUp and turns the whole counter
 * into points through the table row that Start loads for that action. It then runs
 * UpdatePotentialGauge, which recomputes the capped total and redraws the gauge. The total is the
 * nine point values summed minus usedGaugeValue, so the counters keep growing while spending only
 * raises the spent amount. Until Start fills gaugeTable, Add calls still grow their counters but
 * skip the point update.
 */
using UnityEngine;

public class PotentialGaugeData : MonoBehaviour
{
    /// <summary>
    /// Each value is both an index into gaugeTable and the row number passed to
    /// GetPotentialGaugeTableData; MAX (10) is the row count and matches the gaugeTable length.
    /// </summary>
    private enum POTENTIAL_TYPE
    {
        POTEN_NONE,
        POTEN_DRIBBLE,
        POTEN_SHORTPASS,
        POTEN_LONGPASS,
        POTEN_SHOOT,
        POTEN_BREAKTHROUGH,
        POTEN_TACKLE,
        POTEN_PRESSURE,
        POTEN_CUTOFF,
        POTEN_SAVING,
        MAX
    }

    /// <summary>
    /// Points per full bar; with UserGaugeFullCountMax the total is capped at 100 × 3 = 300.
    /// </summary>
    private int GaugeMax = 100;

    //100% 게이지를 최대 3개까지 대기하고 있을 수 있다.
    private int UserGaugeFullCountMax = 3;
    /// <summary>
    /// Scaled seconds of dribbling, kept as a float so fractions carry over between calls before
    /// AddDribbleTime truncates them into points.
    /// </summary>
    private float DribbleTime = 0.0f;

    /// <summary>
    /// Cumulative action counters, only ever increased, each step scaled by the boost multiplier.
    /// </summary>
    private int ShortPassCount = 0;
    private int LongPassCount = 0;
    private int ShootingCount = 0;
    private int BreakthroughCount = 0;
    /// <summary>
    /// Points per action, rebuilt from the whole counter on each Add call rather than incremented,
    /// so a changed table value reprices all past actions.
    /// </summary>
    public int GaugeValueDirbble = 0;
    public int GaugeValueShortPass = 0;
    public int GaugeValueLongPass = 0;
    public int GaugeValueShooting = 0;
    public int GaugeValueBreaktrough = 0;

    private int TackleCount = 0;
    private int PressureCount = 0;
    private int CutOffCount = 0;
    private int SavingCount = 0;
    public int GaugeValueTackle = 0;
    public int GaugeValuePressure = 0;
    public int GaugeValueCutOff = 0;
    public int GaugeValueSaving = 0;

    private int totalGaugeValue = 0; //이모든 변수 합친거.

    /// <summary>
    /// Grows by GaugeMax on each use and by any points past the cap, and is subtracted from the raw
    /// sum, so spending never resets the action counters.
    /// </summary>
    private int usedGaugeValue = 0;
    /// <summary>
    /// Set from outside; when true, the next AddShootingCount clears it and does not count that
    /// shot.
    /// </summary>
    public bool PotentialShooted = false;

    /// <summary>
    /// Snapshot of usedGaugeValue taken by BackupUsedGaugeValue and written back by
    /// RestoreUsedGaugeValue.
    /// </summary>
    private int backupUsedGaugeValue = 0;

    public GameObject backgroundPanelObj;
    public GameObject counterPanelObj;
    public GameObject effectPanelObj;
    public UISprite PotentialGauge;
    public UILabel PotentialGauge_label;
    public UISprite[] PotentialCounterSprite;

    /// <summary>
    /// Filled in Start; a null row makes the matching Add method skip its point update.
    /// </summary>
    private GameManager.PotentialGaugeTable[] gaugeTable = new GameManager.PotentialGaugeTable[10];
    
    public PotentialGaugeData()
    {
        
    }

    private Player lastBallOwner = null;
    private Ball ball = null;

    /// <summary>
    /// Full-bar count seen at the last switch between zero and some full bars; UpdateUI uses it
    /// only to detect that switch.
    /// </summary>
    private int prevGaugeFullCount = 0;

    private static PotentialGaugeData _instance = null;
    public static PotentialGaugeData Instance { get { return _instance; } }

    /// <summary>
    /// Registers the static instance and starts with all three panels hidden; IsShowPanel reports
    /// the background panel's state.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        
        this.backgroundPanelObj.SetActive(false);
        this.counterPanelObj.SetActive(false);
        this.effectPanelObj.SetActive(false);
    }

    /// <summary>
    /// Needs GameManager.Instance to be ready; the closing UpdatePotentialGauge draws the empty
    /// gauge once so the UI matches the zero totals.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < (int)POTENTIAL_TYPE.MAX; i++)
        {
            this.gaugeTable[i] = GameManager.Instance.GetPotentialGaugeTableData(i);
        }

        UpdatePotentialGauge();
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    private void Update()
    {
    }

    public bool IsShowPanel()
    {
        return this.backgroundPanelObj.activeSelf;
    }

    /// <summary>
    /// Points past 300 after subtracting used points are added to the used amount. Example: raw
    /// 420, used 100, gives 320; used becomes 120 and the total 300.
    /// </summary>
    private void UpdateTotalValue()
    {
        totalGaugeValue = 
            GaugeValueDirbble + GaugeValueShortPass + GaugeValueLongPass + GaugeValueShooting + GaugeValueBreaktrough
            + GaugeValueTackle + GaugeValuePressure + GaugeValueCutOff + GaugeValueSaving
            - usedGaugeValue;

        // Points past the cap are discarded by adding them to the used amount, so spending a
        // gauge at the cap always lowers the total.
        if (totalGaugeValue > GaugeMax * UserGaugeFullCountMax)
        {
            usedGaugeValue += totalGaugeValue - GaugeMax * UserGaugeFullCountMax;
        }
        totalGaugeValue = Mathf.Min(totalGaugeValue, GaugeMax * UserGaugeFullCountMax);
    }

    private void UpdateUI()
    {
        // Integer division gives whole bars, e.g. a total of 250 gives 2.
        int currentGaugeFullCount = this.totalGaugeValue / GaugeMax;

        // Only a change between zero and non-zero bars toggles the player effect; going from 1 to
        // 2 bars leaves prevGaugeFullCount and the effect unchanged.
        if ((this.prevGaugeFullCount == 0 && currentGaugeFullCount > 0) || (this.prevGaugeFullCount > 0 && currentGaugeFullCount == 0))
        {
            this.prevGaugeFullCount = currentGaugeFullCount;

            for  (int i = 0; i < 11; ++i)
            {
                GameManager.Instance.m_MiniMapPlay.player[i].ShowPotentialActiveEffect(currentGaugeFullCount > 0);
            }
        }
        
        // At the cap the main bar is animated rather than held full: each call adds 0.2 to its
        // fill and wraps to 0 once it reaches 1, so repeated updates cycle it.
        if (totalGaugeValue >= GaugeMax * 3)
        {
            if ( PotentialGauge.fillAmount < 1.0f )
            {
                PotentialGauge.fillAmount += 0.2f; 
            }
            else if ( PotentialGauge.fillAmount >= 1.0f) 
            {
                PotentialGauge.fillAmount = 0.0f; 
            }

            PotentialCounterSprite[ 2 ].fillAmount = 1f;
            PotentialCounterSprite[ 1 ].fillAmount = 1f;
            PotentialCounterSprite[ 0 ].fillAmount = 1f;
        }
        else if (totalGaugeValue >= GaugeMax * 2)
        {
            // Shows progress inside the third bar, e.g. 250 gives (250 − 200) / 100 = 0.5 with two
            // counters lit.
            PotentialGauge.fillAmount = ( (float)totalGaugeValue - (GaugeMax*2) ) / (float)GaugeMax;

            PotentialCounterSprite[ 2 ].fillAmount = 0.0f;
            PotentialCounterSprite[ 1 ].fillAmount = 1f;
            PotentialCounterSprite[ 0 ].fillAmount = 1f;
        }
        else if (totalGaugeValue >= GaugeMax)
        {
            PotentialGauge.fillAmount = ( (float)totalGaugeValue-GaugeMax ) / (float)GaugeMax;

            PotentialCounterSprite[ 2 ].fillAmount = 0.0f;
            PotentialCounterSprite[ 1 ].fillAmount = 0.0f;
            PotentialCounterSprite[ 0 ].fillAmount = 1f;
        }
        else
        {
            // Below one bar, the fill is a plain ratio, e.g. 40 gives 0.4 and no counters lit.
            PotentialGauge.fillAmount = ( (float)totalGaugeValue ) / (float)GaugeMax;

            PotentialCounterSprite[ 2 ].fillAmount = 0.0f;
            PotentialCounterSprite[ 1 ].fillAmount = 0.0f;
            PotentialCounterSprite[ 0 ].fillAmount = 0.0f;
        }
    }

    private void UpdatePotentialGauge()
    {
        // Bar count before recomputing, so the sound plays only when a bar is gained, e.g. 180 to
        // 210 goes from 1 to 2; spending or capping never plays it.
        int preGaugeCnt = totalGaugeValue / GaugeMax;

        UpdateTotalValue();

        if (preGaugeCnt < this.totalGaugeValue / GaugeMax)
        {
            SoundManager.Instance.PlaySound(1048 );
        }

        UpdateUI();
    }

    //일어나는 액션
    public void AddDribbleTime(float time)
    {
        // During the gameplay tutorial nothing is counted, so no points from it remain afterwards.
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.DribbleTime += time * BoostManager.potentialGaugeUp;

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_DRIBBLE] != null)
        {
            // Points are whole multiples of the table time, e.g. 7.5 scaled seconds with time 2.5
            // gives 3 points.
            GaugeValueDirbble = (int)(this.DribbleTime / this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_DRIBBLE].time);
            UpdatePotentialGauge();
        }
    }

    public void AddLongPassCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.LongPassCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_LONGPASS] != null)
        {
            // Points are counter times table value, e.g. 4 long passes at value 5 give 20.
            GaugeValueLongPass = this.LongPassCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_LONGPASS].value;
            UpdatePotentialGauge();
        }
    }

    public void AddShortPassCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.ShortPassCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_SHORTPASS] != null)
        {
            GaugeValueShortPass = this.ShortPassCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_SHORTPASS].value;
            UpdatePotentialGauge();
        }
    }

    public void AddShootingCount()
    {   
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        // Consumes the flag so exactly one shot is skipped per setting.
        if(PotentialShooted)
        {
            PotentialShooted = false;
            return;
        }
        
        this.ShootingCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_SHOOT] != null)
        {
            GaugeValueShooting = this.ShootingCount * gaugeTable[(int)POTENTIAL_TYPE.POTEN_SHOOT].value;
            UpdatePotentialGauge();
        }
    }

    public void AddBreakthroughCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.BreakthroughCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_BREAKTHROUGH] != null)
        {
            GaugeValueBreaktrough = this.BreakthroughCount * gaugeTable[(int)POTENTIAL_TYPE.POTEN_BREAKTHROUGH].value;
            UpdatePotentialGauge();
        }
    }

    public void AddTackleCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.TackleCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_TACKLE] != null)
        {
            GaugeValueTackle = this.TackleCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_TACKLE].value;
            UpdatePotentialGauge();
        }
    }

    public void AddPressureCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.PressureCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_PRESSURE] != null)
        {
            this.GaugeValuePressure = this.PressureCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_PRESSURE].value;
            UpdatePotentialGauge();
        }
    }

    public void AddCutOffCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.CutOffCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_CUTOFF] != null)
        {
            this.GaugeValueCutOff = this.CutOffCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_CUTOFF].value;
            UpdatePotentialGauge();
        }
    }

    public void AddSavingCount()
    {
        if(GameManager.Instance.IsTutorialForGamePlay())
            return;
        this.SavingCount += (1 * BoostManager.potentialGaugeUp);

        if (this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_SAVING] != null)
        {
            this.GaugeValueSaving = this.SavingCount * this.gaugeTable[(int)POTENTIAL_TYPE.POTEN_SAVING].value;
            UpdatePotentialGauge();
        }
    }

    /// <summary>
    /// True once at least one full bar (100 points) remains after spending.
    /// </summary>
    public bool IsUsablePotentail()
    {
        return this.totalGaugeValue >= GaugeMax;
    }

    //포텐셜온 버튼이 눌렸을때
    public void UsePotential()
    {
        this.usedGaugeValue += GaugeMax;
        UpdatePotentialGauge();
    }

    /// <summary>
    /// Pairs with RestoreUsedGaugeValue so spending can be rolled back to this point.
    /// </summary>
    public void BackupUsedGaugeValue()
    {
        backupUsedGaugeValue = this.usedGaugeValue;
    }

    /// <summary>
    /// Only the spent amount changes; totalGaugeValue and the gauge show it after the next
    /// UpdatePotentialGauge, run by any Add call or UsePotential.
    /// </summary>
    public void RestoreUsedGaugeValue()
    {
        this.usedGaugeValue = this.backupUsedGaugeValue;
    }
}
