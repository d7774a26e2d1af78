/*
 * Runs the cup-mode act screen. It chooses the current act and difficulty tier from the server
 * schedule and the saved PlayerPrefs keys, builds that act's cup list, works out which tiers and
 * the next act are cleared, and sets the flag, trophy, background, tier buttons and act arrows to
 * match. ActReSet is the single rebuild path: Start, the tier buttons and the act arrows change
 * CurrentAct or CurrentActLevel, save them, then call it. When first-clear rewards are pending,
 * Update plays a staged sequence gated by four wait flags: mission-clear effect, act-clear cup,
 * mission completion and tier open, then story cut scenes, reward and mode-open popups, ending by
 * clearing the reward list. Cut scenes that were shown are sent to the server and mirrored into
 * GameManager's act info list, which the search helpers read so that none plays twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActCreate : MonoBehaviour
{
	/// <summary>
	/// Both background sprites receive the same atlas and sprite name in SetActBG.
	/// </summary>
	public UISprite[] CupActBgSprite = new UISprite[2];
	public UISprite FlagSprite;
	public UnityEngine.GameObject FlagAni;
	public UnityEngine.GameObject FlagEffect;
	public UnityEngine.GameObject FlagEffect2;
	public UnityEngine.GameObject ActClearAni;
	public UnityEngine.GameObject ActClearCupAni;
	/// <summary>
	/// Entry 0 plays after the easy tier is cleared and entry 1 after the normal tier; clearing the
	/// hard tier records a tier-open entry but plays no animation.
	/// </summary>
	public UnityEngine.GameObject[] ActCupLevelOpenAniObj = new UnityEngine.GameObject[2];
	public UISprite FlagCupSprite;
	public UISprite BottomBG;
	/// <summary>
	/// Entry 0 is shown while the current tier is not cleared and entry 1 once it is;
	/// SetActTopLeftSprite keeps exactly one of them active.
	/// </summary>
	public UnityEngine.GameObject[] ClearCupActTopLeftObj = new UnityEngine.GameObject[2];
	public UISprite Clear_CupActSprite;
	public UISprite[] NonClear_CupActSprite = new UISprite[2];
	public UILabel[] NonClear_CupActNameLabel = new UILabel[3];
	public UILabel[] Clear_CupActNameLabel = new UILabel[3];
	public UnityEngine.GameObject ActAllClearObj;
	/// <summary>
	/// The tier arrays here and below are indexed by level minus one: 0 easy, 1 normal, 2 hard.
	/// </summary>
	public UIButton[] ActLevelButton = new UIButton[3];
	public UnityEngine.GameObject[] ActLevelButtonDisable = new UnityEngine.GameObject[3];
	public UnityEngine.GameObject[] ActLevelCheckSprite = new UnityEngine.GameObject[3];
	/// <summary>
	/// Ten slot parents for cup instances. ActReSet destroys their children before each rebuild;
	/// three-cup acts use slots 1 to 3 and five-cup acts use slots 0 to 4.
	/// </summary>
	public UnityEngine.GameObject[] ActCupList = new UnityEngine.GameObject[10];
	/// <summary>
	/// Per-tier flag, true when every cup of the current act on that tier appears in the matching
	/// clear list. CurrentActLevelClear sets it, and most Set methods index it with CurrentActLevel
	/// - 1, so the level must stay within 1..3.
	/// </summary>
	public bool[] bActClear = new bool[3];
	/// <summary>
	/// Act arrows: SetActSelect hides entry 0 on act 1 and entry 1 on act MaxAct, so entry 0 leads
	/// back and entry 1 forward.
	/// </summary>
	public UnityEngine.GameObject[] ActSelectObj = new UnityEngine.GameObject[2];
	/// <summary>
	/// Act and tier are 1-based and are written back to the CupAct and CupActLevel keys whenever a
	/// handler changes them.
	/// </summary>
	private int CurrentAct = 1;
	private int CurrentActLevel = 1;
	/// <summary>
	/// Act whose trophy atlas is loaded. It starts at 0, so the first ActReSet loads the atlas, and
	/// later rebuilds reload it only when the act changes.
	/// </summary>
	private int BeforeAct;
	public int[] ActLastClear = new int[3];
	public bool bNextActClear;
	public bool bCurrentActAllClear;
	public bool bClear = true;
	public int nMission1Clear = 1;
	public int nMission2Clear;
	public int nMission3Clear;
	/// <summary>
	/// Table row for the current act and tier. Its cupindex list ends at the first entry equal to
	/// 65535, and that position is the cup count.
	/// </summary>
	private GameManager.CupActInfo cupActInfo;
	private GameManager.CupActInfo cupActInfoEasy;
	private GameManager.CupActInfo cupActInfoNormal;
	private GameManager.CupActInfo cupActInfoHard;
	/// <summary>
	/// Easy row of the following act. NextActLevelClear compares its actnum with the current row to
	/// tell whether a distinct next act exists.
	/// </summary>
	private GameManager.CupActInfo cupActInfoNextActEasy;
	private UnityEngine.GameObject CupObj;
	private UnityEngine.GameObject ArrowObj;
	/// <summary>
	/// Single arrow instance, reparented to whichever slot holds the cup the server schedule is
	/// running, and hidden otherwise.
	/// </summary>
	private UnityEngine.GameObject ArrowEffectObj;
	public UnityEngine.GameObject[] CupType = new UnityEngine.GameObject[2];
	public UISprite[] DailyCupSprite = new UISprite[2];
	public UILabel[] DailyCupLabel = new UILabel[1];
	public UnityEngine.GameObject PopupChargeParent;
	public CostCheckPopup costCheckPopup;
	public NormalPopup normalPopup;
	public ChargeSlot BuyShopItemPopup;
	public GameModeOpen gameModeOpenPopup;
	public UnityEngine.GameObject PopupCreate;
	public UnityEngine.GameObject DailyCup;
	public UnityEngine.GameObject AutoModeOnPopup;
	public UnityEngine.GameObject FirstMissionClear;
	/// <summary>
	/// Becomes true once FirstMissionClearCheck has run, which stops Update from opening the reward
	/// popup again; Start resets it.
	/// </summary>
	public bool bFirstMissionClear;
	public bool bModeOpen;
	/// <summary>
	/// Set once the pending first-clear reward list has been cleared at the end of the sequence.
	/// </summary>
	public bool bMissionClear;
	public int[] ActProgress = new int[3];
	public int nCheckCount;
	public int nActMissionClearCount;
	/// <summary>
	/// Entry 0 is a dim grey used for an uncleared or not yet revealed cup, entry 1 is untinted
	/// white for a cleared one.
	/// </summary>
	private Color32[] CupColor = new Color32[2];
	/// <summary>
	/// Number of cups in the current act and tier, found by SetActCupList; CurrentActLevelClear
	/// uses it as the loop bound for all three tiers.
	/// </summary>
	private int actCupMax;
	/// <summary>
	/// bActStart and bActEnd keep the start and end story cut scenes from firing twice on one
	/// visit. bActEndStart marks a tier just completed with rewards pending, and bActEndBoast
	/// requests the trophy popup.
	/// </summary>
	public bool bActStart;
	public bool bActEnd;
	public bool bActEndStart;
	public bool bActEndBoast;
	public UnityEngine.GameObject MissionClearEffect;
	/// <summary>
	/// Missions newly cleared on the highlighted cup, from 0 to 3. At zero, Update sets all four
	/// wait flags at once and skips the animation sequence.
	/// </summary>
	private int nMissionClearCount;
	private string stActStart = "ActStart";
	private string stActEnd = "ActEnd";
	private bool bCupListCheck;
	private bool bActEndCheck;
	/// <summary>
	/// Highest act reachable with the arrows; Start sets it to 8 whatever the Inspector holds.
	/// </summary>
	public int MaxAct = 8;
	private bool isDailyCup;
	public UnityEngine.GameObject DailyCupOpenTooltip;
	public UnityEngine.GameObject[] CupOpenTooltip = new UnityEngine.GameObject[2];
	/// <summary>
	/// Time.time at which the flag cup turns white during the act-clear stage; -1 means nothing is
	/// scheduled.
	/// </summary>
	private float showTime = -1f;
	/// <summary>
	/// These cached animator states have length 0 until read. Update keeps re-reading each one
	/// every frame until it is nonzero and only then starts the wait for that length.
	/// </summary>
	private AnimatorStateInfo CupAnimState;
	private AnimatorStateInfo animState;
	private AnimatorStateInfo LevelOpenanimState;
	public UnityEngine.Animator MissionCompletionanimator;
    private AnimatorStateInfo MissionCompletionanimState;
	public bool bMissionCompletion;
	/// <summary>
	/// Bit set of tiers whose missions are all complete (easy 1, normal 2, hard 4).
	/// MissionCompletionSerch fills it and WaitAnimator sends and stores it.
	/// </summary>
	public int MissionCompletionIndex;
	private bool animStateCheck;
	/// <summary>
	/// Stage flags for the Update sequence, set in this order: mission-clear effect, act-clear cup,
	/// tier open, mission completion. The closing popups run only when all four are true.
	/// </summary>
	private bool bWaitingTime;
	private bool bWaitingTimeCup;
	private bool bWaitingLevelOpen;
	private bool bWaitingMissionCompletion;
    private bool[] isCupLevel = new bool[2];
	/// <summary>
	/// Cup instances made by the last SetActCupList; cleared at the start of each rebuild and used
	/// by CupToolTopCheck.
	/// </summary>
	public List<UnityEngine.GameObject> Tooltip;
    /// <summary>
    /// Enabled while the mission-clear effect plays and disabled once all four stage flags are set.
    /// </summary>
    public BoxCollider collider;
	/// <summary>
	/// Type and info of the most recent cut-scene request, read back by the CupModeCutScene
	/// callback for logging.
	/// </summary>
	private int cutscenetype;
	private int cutsceneinfo;
    public UnityEngine.GameObject GetActTrophyObj;

    /// <summary>
    /// Lazy singleton: returns the cached instance, else the first ActCreate in the scene, else a
    /// new object carrying a fresh component.
    /// </summary>
    public static ActCreate Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ActCreate)) as ActCreate;
                if (_instance == null)
                {
                    UnityEngine.GameObject singleton = new UnityEngine.GameObject("ActCreateMain");
                    _instance = singleton.AddComponent<ActCreate>();
                }
            }
            return _instance;
        }
    }
	private static ActCreate _instance = null;

    /// <summary>
    /// Reflects the last DailyCupOpenCheck, which runs at the end of every ActReSet.
    /// </summary>
    public bool IsDailyCupOpen()
    {
        return isDailyCup;
    }

    // Use this for initialization
    private void Start()
    {
        MaxAct = 8;
        // Loads the cup slot and arrow prefabs and makes one hidden arrow instance; SetActCupList
        // reloads them if they are missing.
        CupObj = Resource.Load<UnityEngine.GameObject>("Prefabs/CupLeague/ActCupListIndex") as UnityEngine.GameObject;
        ArrowObj = Resource.Load<UnityEngine.GameObject>("Graphic/Effect/Prefab/UI_ActCupListIndex_Arrow_EF") as UnityEngine.GameObject;
        ArrowEffectObj = Instantiate(ArrowObj, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        ArrowEffectObj.SetActive(false);
        CupColor[0] = new Color32(102, 102, 102, 255);
        CupColor[1] = new Color32(255, 255, 255, 255);
        nCheckCount = 0;
        bNextActClear = false;
        bCurrentActAllClear = false;
        bFirstMissionClear = false;
        bModeOpen = false;
        bMissionClear = false;
        animStateCheck = false;
        MissionCompletionIndex = 0;
        SoundManager.Instance.PlaySound(14, 0f, 1f, false, 0f, null);
        SoundManager.Instance.PlaySound(1009, 0f, 1f, false, 0f, null);
        // PlayerPrefs.GetInt returns 0 for a missing key, so zero is read as unset and the keys
        // are seeded with their defaults here.
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.Act) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.Act, 1);
        }
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, 1);
        }
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupAct, 101);
        }
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, 1);
        }
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupLevel, 1);
        }
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupStage) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupStage, 1);
        }

        // No scheduled act and no easy clears means a fresh account, so every cup-mode key,
        // including the mode-open flags, goes back to its starting value.
        if (GameManager.Instance.m_nSchedule.m_nActIndex == 0 && GameManager.Instance.m_cEasyModeClearInfoList.Count == 0)
        {
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.Act, 1);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, 1);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupAct, 101);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupIndex, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, 1);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupLevel, 1);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupType, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAuto, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen1, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen2, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen3, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupStage, 1);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupNormalOpen, 0);
            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.DailyCupHardOpen, 0);
        }

        // A nonzero act index means the server schedule has a cup running; m_nCup 0 pairs with the
        // act-cup keys and 1 with the daily-cup keys elsewhere in this class.
        if (GameManager.Instance.m_nSchedule.m_nActIndex != 0)
        {
            if (GameManager.Instance.m_nSchedule.m_nCup == 0)
            {
                // A saved act within 1..MaxAct is replaced by the scheduled act, and with league
                // info present the scheduled difficulty becomes the saved tier as well.
                if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) <= MaxAct && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) > 0)
                {
                    UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, GameManager.Instance.m_nSchedule.m_nActIndex);
                    CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);

                    if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
                    {
                        CurrentAct = GameManager.Instance.m_nSchedule.m_nActIndex;
                        CurrentActLevel = GameManager.Instance.m_nSchedule.m_nDifficulty;
                        UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, CurrentAct);
                        UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, CurrentActLevel);
                    }
                }
                else if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) > MaxAct)
                {
                    CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.Act);
                    CurrentActLevel = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);
                    UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, CurrentAct);
                    UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, CurrentActLevel);
                }
                else
                {
                    // A saved act of zero or less resets the act and tier to 1.
                    UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, 1);
                    UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, 1);
                }
            }
            else if (GameManager.Instance.m_nSchedule.m_nCup == 1)
            {
                // A daily-cup schedule keeps the act-cup selection: the CupAct key is used when it
                // is within MaxAct, else the Act key.
                CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.Act);
                CurrentActLevel = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);

                if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) <= MaxAct)
                {
                    CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
                }
            }

            // The saved tier must be at least 1 and below maxActLevel, or it is reset to 1; with
            // league info on an act-cup schedule the scheduled difficulty is taken instead.
            if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) < GameManager.Instance.maxActLevel && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) > 0)
            {
                CurrentActLevel = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);

                if (GameManager.Instance.m_nLeagueInfoList.Count != 0 && GameManager.Instance.m_nSchedule.m_nCup == 0)
                {
                    CurrentActLevel = GameManager.Instance.m_nSchedule.m_nDifficulty;
                }
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, 1);
            }
            // Both values are read back from the keys, so whatever the branches above saved is
            // what the screen uses.
            CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            CurrentActLevel = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);
        }
        else if (GameManager.Instance.m_nSchedule.m_nActIndex == 0)
        {
            CurrentAct = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            CurrentActLevel = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel);
        }


        Debug.LogError(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel));
		// Marks the saved tier's button before the rebuild; the value must be 1..3 for
		// SetLevelCheck's index.
		SetLevelCheck(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel));
        
        // ActReSet fills the table rows, cup list, clear flags and visuals; Update depends on the
        // flags it sets.
        ActReSet();
        // When a tier was just completed, the tutorial waits; Update offers it once the animation
        // stages have finished.
        if (!bActEndStart)
        {
            CheckTutorial();
        }
    }

    /// <summary>
    /// The daily cup opens once four or more easy clears exist. It enables the named button's scale
    /// effect, tints the daily-cup sprites and label outline, and places the arrow when a daily cup
    /// is running.
    /// </summary>
    private void DailyCupOpenCheck()
    {
        GameManager.CupActInfo dailyCupInfo;
        GameManager.Instance.GetCupActInfoTable(1, 1, out dailyCupInfo);
        // The test counts entries in the easy clear list, not distinct acts; for example, four
        // cleared easy cups open it.
        if (GameManager.Instance.m_cEasyModeClearInfoList.Count >= 4)
        {
            isDailyCup = true;
            UnityEngine.GameObject.Find("[10-12]Btn02").GetComponent<UIButtonScale>().enabled = true;
        }
        else
        {
            isDailyCup = false;
            UnityEngine.GameObject.Find("[10-12]Btn02").GetComponent<UIButtonScale>().enabled = false;
        }

        for (int i = 0; i < 2; i++)
        {
            if (isDailyCup)
            {
                // Full white when open, a dimmer grey when closed.
                DailyCupSprite[i].color = new UnityEngine.Color32(255, 255, 255, 255);
            }
            else
            {
                DailyCupSprite[i].color = new UnityEngine.Color32(123, 123, 123, 255);
            }
        }

        for (int i = 0; i < 1; i++)
        {
            DailyCupLabel[i].text = GameManager.Instance.GetLocalizationSystemTxt(860);
            if (isDailyCup)
            {
                DailyCupLabel[i].effectStyle = UILabel.Effect.Outline2;
            }
            else
            {
                DailyCupLabel[i].effectStyle = UILabel.Effect.None;
            }
        }

        // When the running schedule is a daily cup, the arrow moves beside the daily-cup entry if
        // the scheduled cup index is among the first seven entries of the scheduled act and
        // difficulty row.
        if (GameManager.Instance.m_nLeagueInfoList.Count != 0 && GameManager.Instance.m_nSchedule.m_nCup == 1)
        {
            GameManager.CupActInfo curActInfo;
            GameManager.Instance.GetCupActInfoTable(GameManager.Instance.m_nSchedule.m_nActIndex, (int)GameManager.Instance.m_nSchedule.m_nDifficulty, out curActInfo);

            for (int i = 0; i < 7; i++)
            {
                if (curActInfo.cupindex[i] == GameManager.Instance.m_nSchedule.m_nCupIndex)
                {
                    ArrowEffectObj.transform.parent = CupType[1].transform.parent;
                    ArrowEffectObj.transform.localPosition = new UnityEngine.Vector3(-135f, -170f, -20f);
                    ArrowEffectObj.transform.localScale = UnityEngine.Vector3.one;
                    ArrowEffectObj.SetActive(true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns whether a tutorial started. It does nothing while another tutorial runs, and the
    /// cup-mode tutorial takes priority over the daily-cup one.
    /// </summary>
    private bool CheckTutorial()
    {
        bool bStart = false;

        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.isRunning()) {
            return bStart;
        }

        if (tutorialManager.isLaunchable(Tutorial.Category.CUP_MODE))
        {
            tutorialManager.ClearReceiver();
            tutorialManager.afterEnterCut = new TutorialManager.CutEvent(Tutorial.Receiver.OnEnterCupModeTutorialCut);
            Tutorial.Instance.StartScene(Tutorial.Category.CUP_MODE, 1);
            bStart = true;
        }
        else if (tutorialManager.isLaunchable(Tutorial.Category.CUP_MODE_DAYLY_CUP))
        {
            // The daily-cup tutorial has its property set to -1 and completion requested before
            // the scene starts, so it is not offered again.
            tutorialManager.ClearReceiver();
            tutorialManager.SetProperty(Tutorial.Category.CUP_MODE_DAYLY_CUP, -1);
            Tutorial.RequestTutorialComplete(Tutorial.Category.CUP_MODE_DAYLY_CUP);
            Tutorial.Instance.StartScene(Tutorial.Category.CUP_MODE_DAYLY_CUP, 1);
            bStart = true;
            return bStart;
        }

        return bStart;
    }

    /// <summary>
    /// True when the act info list holds a type-1 (story cut scene) record for this act whose info
    /// equals the argument: 1 after the start scene, 2 after the end scene.
    /// </summary>
    private bool CutSceneSerch(int index, int cutscene)
    {
        if (GameManager.Instance.m_cActInfoList != null)
        {
            for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
            {
                if (GameManager.Instance.m_cActInfoList[i].m_nIndex == index)
                {
                    if (GameManager.Instance.m_cActInfoList[i].m_nType == 1)
                    {
                        if(cutscene == GameManager.Instance.m_cActInfoList[i].m_nInfo)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when the act holds a type-2 (tier open) record whose info equals the given level;
    /// Update keeps one such record per act, holding the highest tier opened.
    /// </summary>
    private bool LevelOpenSerch(int index, int level)
    {
        if (GameManager.Instance.m_cActInfoList != null)
        {
            for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
            {
                if (GameManager.Instance.m_cActInfoList[i].m_nIndex == index)
                {
                    if (GameManager.Instance.m_cActInfoList[i].m_nType == 2)
                    {
                        if (level == GameManager.Instance.m_cActInfoList[i].m_nInfo)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the act's type-3 record already contains this tier's bit (easy 1, normal
    /// 2, hard 4). Otherwise it returns false and leaves MissionCompletionIndex as the record's
    /// bits plus this tier's bit. Example: a record with info 3 and level 3 gives 7 and false,
    /// while level 2 returns true; with no type-3 record the tier's bit alone is used.
    /// </summary>
    private bool MissionCompletionSerch(int index, int level)
    {
        if (GameManager.Instance.m_cActInfoList != null)
        {
            for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
            {
                if (GameManager.Instance.m_cActInfoList[i].m_nIndex == index)
                {
                    if (GameManager.Instance.m_cActInfoList[i].m_nType == 3)
                    {
                        // Reset so that a record value outside 0..7, which matches no branch
                        // below, leaves nothing stale; the scan then goes on and the level
                        // fallback at the end sets the index.
                        MissionCompletionIndex = 0;

                        if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 0)
                        {
                            if (level == 1)
                            {
                                MissionCompletionIndex = 1;
                            }
                            else if (level == 2)
                            {
                                MissionCompletionIndex = 2;
                            }
                            else if (level == 3)
                            {
                                MissionCompletionIndex = 4;
                            }

                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 1)
                        {
                            if (level == 1)
                            {
                                return true;
                            }
                            else if (level == 2)
                            {
                                MissionCompletionIndex = 3;
                            }
                            else if (level == 3)
                            {
                                MissionCompletionIndex = 5;
                            }

                            return false;
                        } 
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 2)
                        {
                            if (level == 2)
                            {
                                return true;
                            }
                            else if (level == 1)
                            {
                                MissionCompletionIndex = 3;
                            }
                            else if (level == 3)
                            {
                                MissionCompletionIndex = 6;
                            }

                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 3)
                        {
                            if (level == 1 || level == 2)
                            {
                                return true;
                            }

                            // With easy and normal already recorded, any other level gives the
                            // full set 7.
                            MissionCompletionIndex = 7;
                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 4)
                        {
                            if (level == 3)
                            {
                                return true;
                            }
                            else if (level == 1)
                            {
                                MissionCompletionIndex = 5;
                            }
                            else if (level == 2)
                            {
                                MissionCompletionIndex = 6;
                            }

                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 5)
                        {
                            if (level == 1 || level == 3)
                            {
                                return true;
                            }

                            MissionCompletionIndex = 7;
                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 6)
                        {
                            if (level == 2 || level == 3)
                            {
                                return true;
                            }

                            MissionCompletionIndex = 7;
                            return false;
                        }
                        else if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 7)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        // No usable type-3 record: the index is this tier's bit alone, for example 4 for hard.
        if(level == 1)
        {
            MissionCompletionIndex = 1;
        }
        else if (level == 2)
        {
            MissionCompletionIndex = 2;
        }
        else if (level == 3)
        {
            MissionCompletionIndex = 4;
        }

        return false;
    }

    /// <summary>
    /// Server callback for cut-scene reports. On success it logs the type and info fields as they
    /// stand when the reply arrives, so they match the most recent request.
    /// </summary>
    public void CupModeCutScene(bool bSuccess, int resultValue)
	{
		if(bSuccess == true)
        {
            FenretoLogManager.Instance.CupPresentment_Global(cutscenetype, CurrentAct, cutsceneinfo);
        }
	}

	/// <summary>
	/// Waits, then sets one stage flag: 1 mission-clear effect, 2 act-clear cup, 3 tier open.
	/// Update polls these flags to move to the next stage.
	/// </summary>
	private IEnumerator WaitAnimAndHideObject(float waitTime, int type)
	{
		yield return new WaitForSeconds(waitTime);
		switch (type)
		{
		case 1:
			bWaitingTime = true;
			break;
		case 2:
			bWaitingTimeCup = true;
			break;
        case 3:
            bWaitingLevelOpen = true;
            break;
        }
        StopCoroutine("WaitAnimAndHideObject");
	}

    /// <summary>
    /// Waits for the completion animation. If the current tier's missions are all done and the
    /// stage flag is still unset, it reports cutscene type 3 with the bit set in
    /// MissionCompletionIndex and stores the same record locally.
    /// </summary>
    private IEnumerator WaitAnimator(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if(bWaitingMissionCompletion == false)
        {
            if(bCurrentActAllClear == true)
            {
                if(CurrentActLevel == 1)
                {
					cutscenetype = 3;
					cutsceneinfo = MissionCompletionIndex;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), MissionCompletionIndex);

                    ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
                    actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
                    actinfo.m_nType = 3;
                    actinfo.m_nInfo = (byte)MissionCompletionIndex;

                    // For easy the record is appended; normal and hard first remove the act's
                    // earlier type-3 record.
                    GameManager.Instance.m_cActInfoList.Add(actinfo);
                }
                else if (CurrentActLevel == 2)
                {
					cutscenetype = 3;
					cutsceneinfo = MissionCompletionIndex;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), MissionCompletionIndex);

					ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
					actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
					actinfo.m_nType = 3;
					actinfo.m_nInfo = (byte)MissionCompletionIndex;

					// Removes the act's earlier type-3 record, whose bits MissionCompletionIndex
					// already holds, then appends the new one. The break stops the scan right after
					// RemoveAt, so the loop never walks over the shifted items.
					for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
					{
						if (GameManager.Instance.m_cActInfoList[i].m_nIndex == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct))
						{
							if (GameManager.Instance.m_cActInfoList[i].m_nType == 3)
							{
								GameManager.Instance.m_cActInfoList.RemoveAt(i);
								break;
							}
						}
					}

					GameManager.Instance.m_cActInfoList.Add(actinfo);
				}
                else if (CurrentActLevel == 3)
                {
					cutscenetype = 3;
					cutsceneinfo = MissionCompletionIndex;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), MissionCompletionIndex);

					ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
					actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
					actinfo.m_nType = 3;
					actinfo.m_nInfo = (byte)MissionCompletionIndex;

					for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
					{
						if (GameManager.Instance.m_cActInfoList[i].m_nIndex == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct))
						{
							if (GameManager.Instance.m_cActInfoList[i].m_nType == 3)
							{
								GameManager.Instance.m_cActInfoList.RemoveAt(i);
								break;
							}
						}
					}
					GameManager.Instance.m_cActInfoList.Add(actinfo);
				}

            }
        }

        // Set after the report so that a later WaitAnimator, started on another frame, skips the
        // report block.
        bWaitingMissionCompletion = true;
		
		StopCoroutine("WaitAnimator");
    }

	/// <summary>
	/// Fallback wait that sets the first stage flag still false, in stage order. Update starts it
	/// with 0 seconds when no clear-effect object is left to time.
	/// </summary>
	private IEnumerator WaitingTime(float waitTime)
	{
		if(bWaitingTime == false)
		{
			yield return new WaitForSeconds(waitTime);

			bWaitingTime = true;
		}
		else if (bWaitingTimeCup == false)
		{
			yield return new WaitForSeconds(waitTime);

            bWaitingTimeCup = true;
		}
        else if (bWaitingLevelOpen == false)
        {
            yield return new WaitForSeconds(waitTime);

            bWaitingLevelOpen = true;
        }
        else if (bWaitingMissionCompletion == false)
        {
            yield return new WaitForSeconds(waitTime);

            bWaitingMissionCompletion = true;
        }
        StopCoroutine("WaitingTime");
	}

	/// <summary>
	/// Frame-by-frame driver for the reveal sequence. It acts only with no tutorial running and on
	/// an act cup within MaxAct, and steps through the stages by which wait flags are already true.
	/// </summary>
	void Update()
	{
		if(TutorialManager.Instance.isRunning() == false)
		{
			// Both the saved cup type and the current cup type must be 0 (act cup); otherwise the
			// else branch at the end only shows the flag cup and the first-clear popup.
			if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0 && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) <= MaxAct && GameManager.Instance.CurrentCupType == 0)
			{
				// Nothing newly cleared: every stage is marked done so that the closing checks
				// below run at once.
				if(nMissionClearCount == 0)
				{
					bWaitingTime = true;
					bWaitingTimeCup = true;
                    bWaitingLevelOpen = true;
                    bWaitingMissionCompletion = true;
					FlagCupSprite.enabled = true;
				}

                // First stage: the highlighted cup's mission-clear animation, which SetActCupList
                // started.
                if (MissionClearEffect != null && nMissionClearCount != 0)
                {
                    collider.enabled = true;
                    animStateCheck = true;

                    // A length of 0 means the state has not been read yet, and the else branch
                    // reads it again next frame.
                    if (animState.length != 0)
                    {
                        // Started on every frame this branch runs, so several waits can be
                        // pending; the first to finish sets bWaitingTime, and MissionClearEffect
                        // is then nulled so this branch stops.
                        StartCoroutine(WaitAnimAndHideObject(animState.length, 1));

                        if (bWaitingTime == true)
                        {
                            // A fresh tier clear plays the act-clear cup next, and the flag cup
                            // turns white one second later through showTime.
                            if(bActEndStart == true)
                            {
                                ActClearCupAni.SetActive(true);
                                showTime = Time.time + (1f);
                                CupAnimState = ActClearCupAni.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                            }
                            else if (bMissionCompletion == true)
                            {
                                // Completion without a tier clear: show the all-clear object and
                                // mark the cup and tier-open stages done, so the completion branch
                                // below is next.
                                ActAllClearObj.SetActive(true);
                                MissionCompletionanimState = MissionCompletionanimator.GetCurrentAnimatorStateInfo(0);

                                bWaitingTimeCup = true;
                                bWaitingLevelOpen = true;
                            }
                            else
                            {
                                // Nothing more to play, so the remaining stages are marked done
                                // and the tutorial check runs.
                                CheckTutorial();
                                bWaitingTimeCup = true;
                                bWaitingLevelOpen = true;
                                bWaitingMissionCompletion = true;
                            }

                            MissionClearEffect = null;
                        }
                    }
                    else
                    {
                        animState = MissionClearEffect.GetComponent<CupCreate>().ClearObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    }
                }
                else if (bActEndStart == true && bWaitingTime == true && bWaitingTimeCup == false && nMissionClearCount != 0)
                {
                    // At showTime the dimmed flag cup becomes white and a sound plays; showTime
                    // goes back to -1 so this fires once.
                    if (FlagCupSprite.enabled && showTime >= 0f && showTime < Time.time)
                    {
                        showTime = -1f;
                        FlagCupSprite.color = CupColor[1];
                        FlagCupSprite.enabled = true;
                        SoundManager.Instance.PlaySound(1391, 0f, 1f, false, 0f, null);
                    }

                    // Second stage waits for the act-clear cup animation, reading its length first
                    // if needed.
                    if (CupAnimState.length != 0)
                    {
                        StartCoroutine(WaitAnimAndHideObject(CupAnimState.length, 2));
                    }
                    else
                    {
                        CupAnimState = ActClearCupAni.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    }
                }
                else if (bActEndStart == true && bWaitingTime == true && bWaitingTimeCup == true && nMissionClearCount != 0 && bWaitingMissionCompletion == false)
                {
                    // Third stage after a tier clear: play the completion animation if one is
                    // pending, or skip straight to the tier-open stage.
                    if (bMissionCompletion == true)
                    {
                        ActAllClearObj.SetActive(true);

                        if (MissionCompletionanimState.length != 0)
                        {
                            SoundManager.Instance.PlaySound(1393, 0f, 1f, false, 0f, null);
                            StartCoroutine(WaitAnimator(MissionCompletionanimState.length));
                        }
                        else
                        {
                            MissionCompletionanimState = MissionCompletionanimator.GetCurrentAnimatorStateInfo(0);
                        }
                    }
                    else
                    {
                        bWaitingMissionCompletion = true;
                    }
                }
                else if (bActEndStart == false && bWaitingTime == true && bWaitingTimeCup == true && nMissionClearCount != 0 && bWaitingMissionCompletion == false)
                {
                    // Completion stage when no tier was cleared on this visit; WaitAnimator sends
                    // the completion record once the animation length is known.
                    if (MissionCompletionanimState.length != 0)
                    {
                        SoundManager.Instance.PlaySound(1393, 0f, 1f, false, 0f, null);
                        StartCoroutine(WaitAnimator(MissionCompletionanimState.length));

                        // True here only when an earlier WaitAnimator has already finished.
                        if(bWaitingMissionCompletion == true)
                        {
                            CheckTutorial();
                        }
                    }
                    else
                    {
                        MissionCompletionanimState = MissionCompletionanimator.GetCurrentAnimatorStateInfo(0);
                    }
                }
                else if (bActEndStart == true && bWaitingTime == true && bWaitingTimeCup == true && nMissionClearCount != 0 && bWaitingMissionCompletion == true)
                {
                    // Fourth stage: clearing easy opens normal, so the first open animation plays
                    // and a type-2 record with info 1 is reported and appended.
                    if (CurrentActLevel == 1)
                    {                       
                        SoundManager.Instance.PlaySound(1392, 0f, 1f, false, 0f, null);
                        ActCupLevelOpenAniObj[0].SetActive(true);
                        LevelOpenanimState = ActCupLevelOpenAniObj[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

						cutscenetype = 2;
						cutsceneinfo = 1;
						NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 2, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 1);
						
						ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
						actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
						actinfo.m_nType = 2;
						actinfo.m_nInfo = 1;
						GameManager.Instance.m_cActInfoList.Add(actinfo);
					}
					else if (CurrentActLevel == 2)
                    {
                        // Clearing normal opens hard; the act's info-1 tier-open record is
                        // replaced by info 2, so the act keeps one record holding the highest tier
                        // opened.
                        SoundManager.Instance.PlaySound(1392, 0f, 1f, false, 0f, null);
                        ActCupLevelOpenAniObj[1].SetActive(true);
						LevelOpenanimState = ActCupLevelOpenAniObj[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

						cutscenetype = 2;
						cutsceneinfo = 2;
						NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 2, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2);

						ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
						actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
						actinfo.m_nType = 2;
						actinfo.m_nInfo = 2;

						for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
						{
							if (GameManager.Instance.m_cActInfoList[i].m_nIndex == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct))
							{
								if (GameManager.Instance.m_cActInfoList[i].m_nType == 2)
								{
									if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 1)
									{
										GameManager.Instance.m_cActInfoList.RemoveAt(i);
										break;
									}
								}
							}
						}
						GameManager.Instance.m_cActInfoList.Add(actinfo);				
                    }
                    else if (CurrentActLevel == 3)
                    {
						// Hard has no tier to open, so only the record is updated, replacing info
						// 2 with info 3.
						cutscenetype = 2;
						cutsceneinfo = 3;
						NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 2, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 3);

						ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
						actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
						actinfo.m_nType = 2;
						actinfo.m_nInfo = 3;

						for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
						{
							if (GameManager.Instance.m_cActInfoList[i].m_nIndex == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct))
							{
								if (GameManager.Instance.m_cActInfoList[i].m_nType == 2)
								{
									if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 2)
									{
										GameManager.Instance.m_cActInfoList.RemoveAt(i);
										break;
									}
								}
							}
						}
						GameManager.Instance.m_cActInfoList.Add(actinfo);
					}

                    // Hard finishes the stage at once with a zero wait; the other tiers wait for
                    // their open animation's length, which the else branch reads when it is still
                    // 0.
                    if (CurrentActLevel == 3)
                    {
						StartCoroutine(WaitAnimAndHideObject(0f, 3));
                        CheckTutorial();
                    }
                    else if (LevelOpenanimState.length != 0)
					{
						StartCoroutine(WaitAnimAndHideObject(LevelOpenanimState.length, 3));
                        CheckTutorial();
                    }
                    else
                    {
                        if (CurrentActLevel == 1)
                        {
							LevelOpenanimState = ActCupLevelOpenAniObj[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                        } else if (CurrentActLevel == 2) {
							LevelOpenanimState = ActCupLevelOpenAniObj[1].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                        }
                    }
                }
                else if (MissionClearEffect == null)
                {
                    // No clear-effect object is left but a stage is still unset, so the
                    // zero-second WaitingTime marks the next one done.
                    if (bWaitingTime == false || bWaitingTimeCup == false || bWaitingLevelOpen == false || bWaitingMissionCompletion == false)
                    {
                        if (animStateCheck == false && nMissionClearCount != 0)
                        {
                            StartCoroutine(WaitingTime(0));
                        }
                    }
                }

                // Closing stage, once the cup creation popup is closed and every animation stage
                // is done.
                if (PopupCreate.activeSelf == false && bWaitingTime == true && bWaitingTimeCup == true && bWaitingLevelOpen == true && bWaitingMissionCompletion == true)
                {
                    collider.enabled = false;

                    // The start story plays on the easy tier when the act has no type-1 record at
                    // all, and a type-1 record with info 1 is reported and stored.
                    if (CutSceneSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 1) == false &&
                        CutSceneSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2) == false &&
                        bActStart == false &&
                        CurrentActLevel == 1)
                    {
                        bActStart = true;
                        StoryCutScene.Instance.StartScene(StoryCutScene.StoryCategoryType.ACT, StoryCutScene.StoryCategoryPoint.START, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), -1, 1);

                        cutscenetype = 1;
                        cutsceneinfo = 1;
                        NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 1, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 1);

                        ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
                        actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
                        actinfo.m_nType = 1;
                        actinfo.m_nInfo = 1;
                        GameManager.Instance.m_cActInfoList.Add(actinfo);
                    }
                    else if (CutSceneSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2) == false && bActEnd == false && CurrentActLevel == 1 && bActEndStart == true)
                    {
                        bActEnd = true;
                        StoryCutScene.Instance.StartScene(StoryCutScene.StoryCategoryType.ACT, StoryCutScene.StoryCategoryPoint.END, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), -1, 1);

                        cutscenetype = 1;
                        cutsceneinfo = 2;
                        NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 1, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2);

                        ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
                        actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
                        actinfo.m_nType = 1;
                        actinfo.m_nInfo = 2;

                        for (int i = 0; i < GameManager.Instance.m_cActInfoList.Count; i++)
                        {
                            if (GameManager.Instance.m_cActInfoList[i].m_nIndex == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct))
                            {
                                if (GameManager.Instance.m_cActInfoList[i].m_nType == 1)
                                {
                                    if (GameManager.Instance.m_cActInfoList[i].m_nInfo == 1)
                                    {
                                        GameManager.Instance.m_cActInfoList.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                        GameManager.Instance.m_cActInfoList.Add(actinfo);
                        bActEndStart = false;
                    }
                    else if (bFirstMissionClear == false && bActEnd == false)
                    {
                        // With no story playing, the first-clear reward popup opens; otherwise it
                        // waits for the cut scene to end, as tested just below.
                        FirstMissionClearCheck();
                    }

                    if (StoryCutScene.Instance.cutEnd == true && bFirstMissionClear == false)
                    {
                        FirstMissionClearCheck();
                    }
                    else if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && bFirstMissionClear == true && this.FirstMissionClear.activeSelf == false && GameManager.Instance.m_nFirstCompleteRewardList[3] == 1 && GameManager.Instance.AutoModeOnOff == true)
                    {
                        // After the reward popup closes, the auto-mode popup opens when entry 3 of
                        // the reward list is 1 and auto mode is on.
                        AutoModeOnPopup.GetComponent<CupLeagueAutoModeFirst>().VisiblePopup();
                    }

                    // The trophy popup opens once, after the reward and auto-mode popups have
                    // closed and no mode-open popup has been raised.
                    if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && bFirstMissionClear == true && this.FirstMissionClear.activeSelf == false && AutoModeOnPopup.GetComponent<CupLeagueAutoModeFirst>().Obj.activeSelf == false && bModeOpen == false && bActEndBoast == true)
                    {
                        GetActTrophyObj.GetComponent<ActEndBoast>().ChangeAtlas_Sprite();
                        bActEndBoast = false;
                    }

                    // On the easy tier, after the trophy popup, the saved cup index 0, 1 or 2
                    // opens the matching game-mode popup and tutorial once, guarded by its
                    // ModeOpen key.
                    if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && bFirstMissionClear == true && this.FirstMissionClear.activeSelf == false && AutoModeOnPopup.GetComponent<CupLeagueAutoModeFirst>().Obj.activeSelf == false && bModeOpen == false && CurrentActLevel == 1 && bActEndBoast == false && GetActTrophyObj.activeSelf == false)
                    {
                        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex) == 0 && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.ModeOpen1) != 1)
                        {
                            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen1, 1);
                            OpenGameModePopup(GameModeOpen.GameModeOpenState.WITHMYPLAY);
							TutorialManager.Instance.ClearReceiver();
							TutorialManager.Instance.SetProperty(Tutorial.Category.MODE_OPEN_1, -1);
							Tutorial.RequestTutorialComplete(Tutorial.Category.MODE_OPEN_1);
							Tutorial.Instance.StartScene(Tutorial.Category.MODE_OPEN_1, 1);
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex) == 1 && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.ModeOpen2) != 1)
                        {
                            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen2, 1);
                            OpenGameModePopup(GameModeOpen.GameModeOpenState.DUALMODE);
							TutorialManager.Instance.ClearReceiver();
							TutorialManager.Instance.SetProperty(Tutorial.Category.MODE_OPEN_2, -1);
							Tutorial.RequestTutorialComplete(Tutorial.Category.MODE_OPEN_2);
							Tutorial.Instance.StartScene(Tutorial.Category.MODE_OPEN_2, 1);
                        }
                        else if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex) == 2 && UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.ModeOpen3) != 1)
                        {
                            UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.ModeOpen3, 1);
                            OpenGameModePopup(GameModeOpen.GameModeOpenState.SPECIALMODE);
							TutorialManager.Instance.ClearReceiver();
							TutorialManager.Instance.SetProperty(Tutorial.Category.MODE_OPEN_3, -1);
							Tutorial.RequestTutorialComplete(Tutorial.Category.MODE_OPEN_3);
							Tutorial.Instance.StartScene(Tutorial.Category.MODE_OPEN_3, 1);
                        }

                        // Set even when no mode popup applied, so this block runs once per visit.
                        bModeOpen = true;
                    }

                    // Last step: with every popup closed, the reward list is cleared, which turns
                    // off each reward-dependent check above since they all need Count > 0.
                    if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && bFirstMissionClear == true && this.FirstMissionClear.activeSelf == false && AutoModeOnPopup.GetComponent<CupLeagueAutoModeFirst>().Obj.activeSelf == false && bMissionClear == false && bActEndBoast == false && GetActTrophyObj.activeSelf == false)
					{
						if(gameModeOpenPopup == null)
						{
							bMissionClear = true;
							GameManager.Instance.m_nFirstCompleteRewardList.Clear();
						}
						else if(gameModeOpenPopup != null && gameModeOpenPopup.gameObject.activeSelf == false)
						{
							bMissionClear = true;
							GameManager.Instance.m_nFirstCompleteRewardList.Clear();
						}				
                    }
                }
            }
            else
            {
                // Daily cup or another cup type: keep the flag cup visible and open the
                // first-clear reward popup once.
                if(TutorialManager.Instance.isRunning() == false)
				{
					if(GameManager.Instance.m_nSchedule.m_nCup != 0 || GameManager.Instance.CurrentCupType == 1)
                    {
                        FlagCupSprite.enabled = true;
                         
                        if (bFirstMissionClear == false)
                        {
                            FirstMissionClearCheck();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the screen for CurrentAct and CurrentActLevel. It clears the old cup instances and
    /// stage flags, loads the act's table rows, and calls the setters in an order where each reads
    /// state set by the previous ones.
    /// </summary>
    private void ActReSet()
    {
        nCheckCount = 0;

        // Destroys every child of the ten slots, so SetActCupList starts from empty slots.
        for (int i = 0; i < 10; i++)
        {
            if (ActCupList[i] != null && ActCupList[i].transform.GetChildCount() != 0)
            {
                for (int j = 0; j < ActCupList[i].transform.GetChildCount(); j++)
                {
                    UnityEngine.Object.Destroy(ActCupList[i].transform.GetChild(j).gameObject);
                }
            }
        }

        // Stage flags and the mission-clear count start at zero; SetActCupList sets the count
        // again if rewards are pending.
        bCupListCheck = false;
        bWaitingTime = false;
        bWaitingTimeCup = false;
        animStateCheck = false;
        bWaitingLevelOpen = false;
        bWaitingMissionCompletion = false;
        nMissionClearCount = 0;

        // Rows for the shown tier, all three tiers of this act, and the next act's easy tier; the
        // clear checks compare the clear lists against these.
        GameManager.Instance.GetCupActInfoTable(CurrentAct, CurrentActLevel, out cupActInfo);
        GameManager.Instance.GetCupActInfoTable(CurrentAct, 1, out cupActInfoEasy);
        GameManager.Instance.GetCupActInfoTable(CurrentAct, 2, out cupActInfoNormal);
        GameManager.Instance.GetCupActInfoTable(CurrentAct, 3, out cupActInfoHard);
        GameManager.Instance.GetCupActInfoTable(CurrentAct + 1, 1, out cupActInfoNextActEasy);
        stActStart = "ActStart" + CurrentAct;
        stActEnd = "ActEnd" + CurrentAct;

        // The trophy atlas is swapped before any sprite name is assigned, so the new names resolve
        // in the right atlas.
        if (CurrentAct != BeforeAct)
        {
            SetAtlasChange();
        }

        // SetActCupList must come first because it sets actCupMax, which CurrentActLevelClear
        // uses. That method then sets bActClear, bActEndStart and bMissionCompletion, which the
        // visual setters and ActAllClear read.
        SetActCupList();
        CurrentActLevelClear();
        NextActLevelClear();
        SetActBG();
        SetActCenterSprite();
        SetActTopLeftSprite();
        ActAllClear();
        SetActLevel();
        SetActSelect();

        // Flag and lobby effect animations for this act, then the daily-cup state and arrow.
        SetAnimation(CurrentAct);

        DailyCupOpenCheck();
    }

    /// <summary>
    /// Plays the flag state named after the saved CupAct key and a lobby effect chosen from the
    /// act's position in a cycle of four. Numbers below 10 are zero-padded: act 3 plays UI_flag03
    /// and UI_ActCupLobby_EF03.
    /// </summary>
    public void SetAnimation(int act)
    {
        // Maps the act to 1..4, so act 4 gives 4 rather than 0.
        int actMod = act % 4;
        if (actMod == 0)
        {
            actMod = 4;
        }

        string flagState;
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
        {
            flagState = "UI_flag0" + UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        }
        else
        {
            flagState = "UI_flag" + UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        }
        int tempExtraActMod = actMod;
        // Any act above 4 uses effect 1; for example, act 6 gives 2 from the modulo but plays
        // UI_ActCupLobby_EF01.
        if (act > 4)
        {
            tempExtraActMod = 1;
        }
        string effectState;
        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
        {
            effectState = "UI_ActCupLobby_EF0" + tempExtraActMod;
        }
        else
        {
            effectState = "UI_ActCupLobby_EF" + tempExtraActMod;
        }
        FlagAni.GetComponent<Animator>().Play(flagState);
        FlagEffect.GetComponent<Animator>().Play(effectState);
    }

    /// <summary>
    /// Loads the act's trophy atlas by the name in the table row and applies it to the flag cup and
    /// the top-left cup sprites; BeforeAct records which act is loaded.
    /// </summary>
    public void SetAtlasChange()
    {
        BeforeAct = CurrentAct;
        var getAtlas = Resource.Load<UnityEngine.GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupActInfo.atlas);
        var atlasPath = getAtlas.GetComponent<UIAtlas>() as UIAtlas;
        if (atlasPath != null)
        {
            FlagCupSprite.atlas = atlasPath;
            Clear_CupActSprite.atlas = atlasPath;
            NonClear_CupActSprite[0].atlas = atlasPath;
            NonClear_CupActSprite[1].atlas = atlasPath;
        }
        else
        {
            Debug.LogError("getAtlas == null");
        }
    }

    /// <summary>
    /// Sets the flag and centre cup sprites for the current tier and tints the cup white when the
    /// tier is cleared, grey otherwise.
    /// </summary>
    public void SetActCenterSprite()
    {
        FlagCupSprite.enabled = true;
        FlagSprite.spriteName = cupActInfo.flag;
        FlagCupSprite.spriteName = cupActInfo.centercup;

        if (bActClear[CurrentActLevel - 1])
        {
            FlagCupSprite.color = CupColor[1];
        }
        else if (!bActClear[CurrentActLevel - 1])
        {
            FlagCupSprite.color = CupColor[0];
        }

        // A tier just completed is shown grey, and Update turns it white during the act-clear cup
        // stage.
        if (bActEndStart == true)
        {
            FlagCupSprite.color = CupColor[0];
        }

        // Outside the act cup there is no reveal sequence, so a cleared tier is shown white
        // straight away.
        if (GameManager.Instance.m_nSchedule.m_nCup != 0 || GameManager.Instance.CurrentCupType == 1)
        {
            if (bActClear[CurrentActLevel - 1] == true)
            {
                FlagCupSprite.color = CupColor[1];
            }
        }
    }

    /// <summary>
    /// Shows the cleared or uncleared top-left panel and fills its cup sprite and three name labels
    /// from the current row.
    /// </summary>
    public void SetActTopLeftSprite()
    {
        ClearCupActTopLeftObj[0].SetActive(false);
        ClearCupActTopLeftObj[1].SetActive(false);

        if (bActClear[CurrentActLevel - 1])
        {
            ClearCupActTopLeftObj[1].SetActive(true);
            Clear_CupActSprite.spriteName = cupActInfo.bottomcup;

            Clear_CupActNameLabel[0].text = cupActInfo.actname;
            Clear_CupActNameLabel[1].text = cupActInfo.actname;
            Clear_CupActNameLabel[2].text = cupActInfo.actname;
        }
        else if (!bActClear[CurrentActLevel - 1])
        {
            ClearCupActTopLeftObj[0].SetActive(true);
            NonClear_CupActSprite[0].spriteName = cupActInfo.bottomcup;
            NonClear_CupActSprite[1].spriteName = cupActInfo.topcupbg;

            NonClear_CupActNameLabel[0].text = cupActInfo.actname;
            NonClear_CupActNameLabel[1].text = cupActInfo.actname;
            NonClear_CupActNameLabel[2].text = cupActInfo.actname;
        }
    }

    /// <summary>
    /// Chooses the cleared or uncleared background atlas and sprite from the table row. The bottom
    /// strip is shown only while the tier is uncleared.
    /// </summary>
    public void SetActBG()
    {       
        if (bActClear[CurrentActLevel - 1])
        {
            var getAtlas = Resource.Load<UnityEngine.GameObject>("Graphic/UI/UI_Main/CupLeague/" + cupActInfo.clearatlas) as UnityEngine.GameObject;
            var atlasPath = getAtlas.GetComponent<UIAtlas>() as UIAtlas;
            if (atlasPath != null)
            {
                CupActBgSprite[0].atlas = atlasPath;
                CupActBgSprite[1].atlas = atlasPath;
            }
            else
            {
                Debug.LogError("getclearAtlas == null");
            }
            CupActBgSprite[0].spriteName = cupActInfo.clearback;
            CupActBgSprite[1].spriteName = cupActInfo.clearback;
        }
        else if (!bActClear[CurrentActLevel - 1])
        {
            var getAtlas = Resource.Load<UnityEngine.GameObject>("Graphic/UI/UI_Main/CupLeague/" + cupActInfo.nonclearatlas) as UnityEngine.GameObject;
            var atlasPath = getAtlas.GetComponent<UIAtlas>() as UIAtlas;
            if (atlasPath != null)
            {
                CupActBgSprite[0].atlas = atlasPath;
                CupActBgSprite[1].atlas = atlasPath;
            }
            else
            {
                Debug.LogError("getnonclearAtlas == null");
            }
            CupActBgSprite[0].spriteName = cupActInfo.nonclearback;
            CupActBgSprite[1].spriteName = cupActInfo.nonclearback;
        }
        BottomBG.spriteName = cupActInfo.bottombg;
        BottomBG.enabled = true;
        if (bActClear[CurrentActLevel - 1])
        {
            BottomBG.enabled = false;
        }
    }

    /// <summary>
    /// Unlocks tiers in sequence: easy is always active, normal once easy is cleared, hard once
    /// normal is cleared.
    /// </summary>
    public void SetActLevel()
    {
        // Colliders stay on even for locked tiers, so a click still reaches the handlers, which
        // show a tooltip instead of switching.
        ActLevelButton[0].GetComponent<BoxCollider>().enabled = true;
        ActLevelButton[1].GetComponent<BoxCollider>().enabled = true;
        ActLevelButton[2].GetComponent<BoxCollider>().enabled = true;
        ActLevelButton[1].GetComponent<UIButtonScale>().enabled = false;
        ActLevelButton[2].GetComponent<UIButtonScale>().enabled = false;

        ActLevelButtonDisable[0].SetActive(false);
        ActLevelButtonDisable[1].SetActive(true);
        ActLevelButtonDisable[2].SetActive(true);
        if (bActClear[0])
        {
            ActLevelButton[1].GetComponent<UIButtonScale>().enabled = true;
            ActLevelButton[1].GetComponent<BoxCollider>().enabled = true;
            ActLevelButtonDisable[1].SetActive(false);
        }
        if (bActClear[1])
        {
            ActLevelButton[2].GetComponent<UIButtonScale>().enabled = true;
            ActLevelButton[2].GetComponent<BoxCollider>().enabled = true;
            ActLevelButtonDisable[2].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the all-clear object for the current tier. A completion that has not been recorded yet
    /// is either left hidden for Update to reveal or, with no mission-clear effect to play, shown
    /// at once and recorded here.
    /// </summary>
    public void ActAllClear()
    {
        if(bMissionCompletion == false)
        {
            if (bCurrentActAllClear == true)
            {
                ActAllClearObj.SetActive(true);

                // Already recorded, so the object is shown in its end state with the animator off.
                MissionCompletionanimator.enabled = false;
            }
            else
            {
                ActAllClearObj.SetActive(false);
            }
        }
        else
        {
            // Update reveals it later, in the completion stage.
            if(nMissionClearCount != 0)
            {
                ActAllClearObj.SetActive(false);
            }
            else
            {
                ActAllClearObj.SetActive(true);
                MissionCompletionanimator.enabled = false;

                // No animation stage runs, so the completion is reported with this tier's single
                // bit: easy 1, normal 2, hard 4.
                if (CurrentActLevel == 1)
                {
					cutscenetype = 3;
					cutsceneinfo = 1;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 1);

					ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
					actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
					actinfo.m_nType = 3;
					actinfo.m_nInfo = 1;
					GameManager.Instance.m_cActInfoList.Add(actinfo);
				}
				else if (CurrentActLevel == 2)
				{
					cutscenetype = 3;
					cutsceneinfo = 2;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2);

					ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
					actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
					actinfo.m_nType = 3;
					actinfo.m_nInfo = 2;
					GameManager.Instance.m_cActInfoList.Add(actinfo);
				}
				else if (CurrentActLevel == 3)
				{
					cutscenetype = 3;
					cutsceneinfo = 4;
					NetManager.Instance.CupModeCutScene(new NetManager.CallBackFunc(CupModeCutScene), 3, UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 4);

					ChaGuPacketLib.PktStruct.CUPMODE_ACT_INFO actinfo;
					actinfo.m_nIndex = UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct);
					actinfo.m_nType = 3;
					actinfo.m_nInfo = 4;
					GameManager.Instance.m_cActInfoList.Add(actinfo);
				}
			}
        }


    }

    /// <summary>
    /// Easy is always selectable.
    /// </summary>
    public void ClickActLevel_Easy()
    {
        SetActLevel(1);
    }
    /// <summary>
    /// Switches to normal if easy is cleared; otherwise shows the locked tooltip with the act name,
    /// closing the hard tooltip first so only one is open.
    /// </summary>
    public void ClickActLevel_Normal()
    {
        if (bActClear[0])
        {
            SetActLevel(2);
        }
        else
        {
            if (CupOpenTooltip[1].activeSelf == true)
            {
                CupOpenTooltip[1].SetActive(false);
            }

            CupOpenTooltip[0].GetComponent<ActiveCheck>().OpenPopup(string.Empty, string.Format(GameManager.Instance.GetLocalizationSystemTxt(3104), cupActInfo.actname));
        }
    }

    /// <summary>
    /// Same as normal, but requires a normal clear and closes the normal tooltip first.
    /// </summary>
    public void ClickActLevel_Hard()
    {
        if (bActClear[1])
        {
            SetActLevel(3);
        }
        else
        {
            if (CupOpenTooltip[0].activeSelf == true)
            {
                CupOpenTooltip[0].SetActive(false);
            }

            CupOpenTooltip[1].GetComponent<ActiveCheck>().OpenPopup(string.Empty, string.Format(GameManager.Instance.GetLocalizationSystemTxt(3105), cupActInfo.actname));
        }
    }

    /// <summary>
    /// Shows only the check mark of the given tier; level must be 1..3.
    /// </summary>
    public void SetLevelCheck(int level)
    {
        ActLevelCheckSprite[0].SetActive(false);
        ActLevelCheckSprite[1].SetActive(false);
        ActLevelCheckSprite[2].SetActive(false);

        ActLevelCheckSprite[level - 1].SetActive(true);
    }

    /// <summary>
    /// Switches tier. The same tier does nothing; otherwise the act-end and completion flags are
    /// cleared, the tier is saved and the screen is rebuilt.
    /// </summary>
    public void SetActLevel(int level)
    {      
        if(CurrentActLevel == level)
        {
            return;
        }

        // These flags belong to the previous tier's reveal, and CurrentActLevelClear sets them
        // again if the new tier needs them.
        bActStart = false;
        bActEnd = false;
        bActEndStart = false;
        bMissionCompletion = false;

        FlagCupSprite.enabled = true;
        ActLevelCheckSprite[0].SetActive(false);
        ActLevelCheckSprite[1].SetActive(false);
        ActLevelCheckSprite[2].SetActive(false);
        ActLevelCheckSprite[level - 1].SetActive(true);
        CurrentActLevel = level;
        UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupActLevel, CurrentActLevel);
        ActReSet();
    }


    /// <summary>
    /// Act arrows appear only on the easy tier. The forward arrow shows when the next act is
    /// cleared, or when this act's easy tier is cleared and it is not the last act; the back arrow
    /// hides on act 1.
    /// </summary>
    public void SetActSelect()
    {
        if (CurrentActLevel == 1)
        {
            if (bNextActClear)
            {
                if (CurrentAct != 1)
                {
                    ActSelectObj[0].SetActive(true);
                    ActSelectObj[1].SetActive(true);
                }
                else
                {
                    ActSelectObj[0].SetActive(false);
                    ActSelectObj[1].SetActive(true);
                }
            }
            else if (!bNextActClear)
            {
                // Next act not cleared but this act's easy tier is: forward is allowed except at
                // MaxAct.
                if (bActClear[0])
                {
                    if (CurrentAct != 1 && CurrentAct != MaxAct)
                    {
                        ActSelectObj[0].SetActive(true);
                        ActSelectObj[1].SetActive(true);
                    }
                    else if (CurrentAct == 1)
                    {
                        ActSelectObj[0].SetActive(false);
                        ActSelectObj[1].SetActive(true);
                    }
                    else if (CurrentAct == MaxAct)
                    {
                        ActSelectObj[0].SetActive(true);
                        ActSelectObj[1].SetActive(false);
                    }
                }
                else if (!bActClear[0])
                {
                    // Easy tier not cleared: only the back arrow, and none at all on act 1.
                    if (CurrentAct != 1)
                    {
                        ActSelectObj[0].SetActive(true);
                        ActSelectObj[1].SetActive(false);
                    }
                    else
                    {
                        ActSelectObj[0].SetActive(false);
                        ActSelectObj[1].SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Normal and hard tiers hide both arrows.
            ActSelectObj[0].SetActive(false);
            ActSelectObj[1].SetActive(false);
        }
    }

    /// <summary>
    /// Moves back one act with the tier unchanged. There is no bound check here; SetActSelect hides
    /// this arrow on act 1.
    /// </summary>
    void ClickLeftActSelect()
    {
        bActStart = false;
        bActEnd = false;
        bActEndStart = false;
        bMissionCompletion = false;
        FlagCupSprite.enabled = true;
        CurrentAct -= 1;
        UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, CurrentAct);
        ActReSet();
    }

    /// <summary>
    /// Moves forward one act; SetActSelect hides this arrow when moving on is not allowed.
    /// </summary>
    void ClickRightActSelect()
    {
        bActStart = false;
        bActEnd = false;
        bActEndStart = false;
        bMissionCompletion = false;
        FlagCupSprite.enabled = true;
        CurrentAct += 1;
        UnityEngine.PlayerPrefs.SetInt(GameManager.Instance.CupAct, CurrentAct);
        ActReSet();
    }

    /// <summary>
    /// Creates one cup instance per entry of the current row, places them in the slots and
    /// configures each. It also marks where the scheduled cup is and starts the mission-clear
    /// effect on the cup whose rewards are pending.
    /// </summary>
    public void SetActCupList()
    {
        Tooltip.Clear();

        if (CupObj == null)
        {
            CupObj = Resource.Load<UnityEngine.GameObject>("Prefabs/CupLeague/ActCupListIndex") as UnityEngine.GameObject;
        }
        
        if (ArrowObj == null)
        {
            ArrowObj = Resource.Load<UnityEngine.GameObject>("Graphic/Effect/Prefab/UI_ActCupListIndex_Arrow_EF") as UnityEngine.GameObject;
        }

        if(ArrowEffectObj == null)
        {
            ArrowEffectObj = Instantiate(ArrowObj, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        }

        ArrowEffectObj.SetActive(false);

        bool checkTemp = false;

        // The first entry equal to 65535 ends the list, and its position is the count: a sentinel
        // at index 5 gives five cups. If none appears in the first ten, actCupMax keeps its
        // previous value.
        for (int i = 0; i < 10; i++)
        {
            if (cupActInfo.cupindex[i] == 65535)
            {
                actCupMax = i;
                break;
            }
        }

        UnityEngine.GameObject[] Cup = new UnityEngine.GameObject[actCupMax];
        for (int i = 0; i < actCupMax; i++)
        {
            Cup[i] = Instantiate(CupObj, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
        }

        // Only counts 3 and 5 have a layout: three cups take the middle slots 1 to 3, five take
        // slots 0 to 4.
        switch (actCupMax)
        {
            case 3:
                Cup[0].transform.parent = ActCupList[1].transform;
                Cup[1].transform.parent = ActCupList[2].transform;
                Cup[2].transform.parent = ActCupList[3].transform;
                
                for (int i = 0; i < actCupMax; i++)
                {
                    Cup[i].transform.localPosition = new UnityEngine.Vector3(-129f, -268f, -10f);
                    Cup[i].transform.localScale = UnityEngine.Vector3.one;
                    Cup[i].name = cupActInfo.cupindex[i].ToString();

                    Cup[i].GetComponent<CupCreate>().CreateCupPopup = PopupCreate;

                    Cup[i].GetComponent<CupCreate>().bColorChange = false;
                    Cup[i].GetComponent<CupCreate>().ActIndex = CurrentAct;
                    Cup[i].GetComponent<CupCreate>().ActCupIndex = cupActInfo.cupindex[i];
                    Cup[i].GetComponent<CupCreate>().ActLevel = CurrentActLevel;
                    // Once one cup is locked, every later cup copies that state without calling
                    // ProgressCheck, so its clear counter stays in step with the slot order.
                    if (checkTemp == false)
                    {
                        Cup[i].GetComponent<CupCreate>().bColorChange = ProgressCheck(i);
                        checkTemp = Cup[i].GetComponent<CupCreate>().bColorChange;
                    }
                    else
                    {
                        Cup[i].GetComponent<CupCreate>().bColorChange = checkTemp;
                    }

                    // Display names are zero-padded positions: the third cup gets 03 and its
                    // previous name 02.
                    Cup[i].GetComponent<CupCreate>().SetCupNameChange("0" + (i + 1));
                    Cup[i].GetComponent<CupCreate>().beforeCupName = "0" + (i);

                    Tooltip.Add(Cup[i]);

                    // The arrow goes over the cup the server schedule is running, when league info
                    // exists.
                    if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
                    {
                        if (cupActInfo.cupindex[i] == GameManager.Instance.m_nSchedule.m_nCupIndex)
                        {
                            ArrowEffectObj.transform.parent = Cup[i].transform.parent;
                            ArrowEffectObj.transform.localPosition = new UnityEngine.Vector3(-129, -220, -20f);
                            ArrowEffectObj.transform.localScale = UnityEngine.Vector3.one;
                            ArrowEffectObj.SetActive(true);
                        }
                    }

                    // With rewards pending, the reward list's first three entries give the number
                    // of missions newly cleared. The cup whose index equals the saved CupIndex
                    // gets its clear object and that many mission animators, for example two
                    // animators for a sum of 2.
                    if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0)
                    {
                        SoundManager.Instance.PlaySound(1390, 0f, 1f, false, 0f, null);
                        int missionClear = GameManager.Instance.m_nFirstCompleteRewardList[0] + GameManager.Instance.m_nFirstCompleteRewardList[1] + GameManager.Instance.m_nFirstCompleteRewardList[2];
                        for (int j = 0; j < actCupMax; j++)
                        {
                            if (cupActInfo.cupindex[i] == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex))
                            {
                                MissionClearEffect = Cup[i];
                                nMissionClearCount = missionClear;

                                switch (missionClear)
                                {
                                    case 1:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        break;
                                    case 2:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[1].enabled = true;
                                        break;
                                    case 3:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[1].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[2].enabled = true;
                                        break;
                                    default:
                                        break;
                                }
                                
                                // Capturing the clear object's animator state and
                                // MissionClearEffect here is what starts the first stage in
                                // Update.
                                animState = MissionClearEffect.GetComponent<CupCreate>().ClearObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                            }
                        }
                    }
                }
                bCupListCheck = true;
                break;
            // Five-cup layout; the per-cup setup below matches the three-cup case.
            case 5:
                Cup[0].transform.parent = ActCupList[0].transform;
                Cup[1].transform.parent = ActCupList[1].transform;
                Cup[2].transform.parent = ActCupList[2].transform;
                Cup[3].transform.parent = ActCupList[3].transform;
                Cup[4].transform.parent = ActCupList[4].transform;

                for (int i = 0; i < actCupMax; i++)
                {
                    Cup[i].transform.localPosition = new UnityEngine.Vector3(-129f, -268f, -10f);
                    Cup[i].transform.localScale = UnityEngine.Vector3.one;
                    Cup[i].name = cupActInfo.cupindex[i].ToString();

                    Cup[i].GetComponent<CupCreate>().CreateCupPopup = PopupCreate;

                    Cup[i].GetComponent<CupCreate>().bColorChange = false;
                    Cup[i].GetComponent<CupCreate>().ActIndex = CurrentAct;
                    Cup[i].GetComponent<CupCreate>().ActCupIndex = cupActInfo.cupindex[i];
                    Cup[i].GetComponent<CupCreate>().ActLevel = CurrentActLevel;
                    if (checkTemp == false)
                    {
                        Cup[i].GetComponent<CupCreate>().bColorChange = ProgressCheck(i);
                        checkTemp = Cup[i].GetComponent<CupCreate>().bColorChange;
                    }
                    else
                    {
                        Cup[i].GetComponent<CupCreate>().bColorChange = checkTemp;
                    }

                    Cup[i].GetComponent<CupCreate>().SetCupNameChange("0" + (i + 1));
                    Cup[i].GetComponent<CupCreate>().beforeCupName = "0" + (i);

                    Tooltip.Add(Cup[i]);

                    if (GameManager.Instance.m_nLeagueInfoList.Count != 0)
                    {
                        if (cupActInfo.cupindex[i] == GameManager.Instance.m_nSchedule.m_nCupIndex)
                        {
                            ArrowEffectObj.transform.parent = Cup[i].transform.parent;
                            ArrowEffectObj.transform.localPosition = new UnityEngine.Vector3(-129, -220, -20f);
                            ArrowEffectObj.transform.localScale = UnityEngine.Vector3.one;
                            ArrowEffectObj.SetActive(true);
                        }
                    }

                    if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0)
                    {
                        SoundManager.Instance.PlaySound(1390, 0f, 1f, false, 0f, null);
                        int missionClear = GameManager.Instance.m_nFirstCompleteRewardList[0] + GameManager.Instance.m_nFirstCompleteRewardList[1] + GameManager.Instance.m_nFirstCompleteRewardList[2];
                        for (int j = 0; j < actCupMax; j++)
                        {
                            if (cupActInfo.cupindex[i] == UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex))
                            {
                                MissionClearEffect = Cup[i];
                                nMissionClearCount = missionClear;

                                switch (missionClear)
                                {
                                    case 1:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        break;
                                    case 2:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[1].enabled = true;
                                        break;
                                    case 3:
                                        Cup[i].GetComponent<CupCreate>().ClearObj.gameObject.SetActive(true);
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[0].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[1].enabled = true;
                                        Cup[i].GetComponent<CupCreate>().CupMissionClearAnimator[2].enabled = true;
                                        break;
                                    default:
                                        break;
                                }

                                animState = MissionClearEffect.GetComponent<CupCreate>().ClearObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                            }
                        }
                    }
                }
                bCupListCheck = true;
                break;
        }
    }

    /// <summary>
    /// Returns true when the cup in slot cupSlot should be shown as locked. A cup is open when it
    /// was already cleared on this tier, when it is the first cup, or when every cup before it was
    /// cleared. nCheckCount counts clears across calls and is reset in ActReSet. For example, with
    /// cups 0 and 1 cleared, nCheckCount is 2 when cupSlot is 2, so cup 2 is open and cup 3 is locked.
    /// </summary>
    private bool ProgressCheck(int cupSlot)
    {
        // Starts locked; the switch clears the flag when the slot qualifies.
        bool check = true;

        // The row's difficulty picks which clear list to search: 1 easy, 2 normal, 3 hard.
        switch (cupActInfo.difficulty)
        {
            case 1:
                if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
                {
                    for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupActInfo.cupindex[cupSlot])
                        {
                            check = false;
                            nCheckCount++;
                            break;
                        }
                    }
                }

                // The first slot is always open, and a later slot opens once the counter shows
                // that every earlier slot was cleared.
                if (cupSlot == 0 || nCheckCount == cupSlot)
                {
                    check = false;
                }
                break;
            case 2:
                if (GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
                {
                    for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == cupActInfo.cupindex[cupSlot])
                        {
                            check = false;
                            nCheckCount++;
                            break;
                        }
                    }
                }
                if (cupSlot == 0 || nCheckCount == cupSlot)
                {
                    check = false;
                }
                break;
            case 3:
                if (GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
                {
                    for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == cupActInfo.cupindex[cupSlot])
                        {
                            check = false;
                            nCheckCount++;
                            break;
                        }
                    }
                }
                if (cupSlot == 0 || nCheckCount == cupSlot)
                {
                    check = false;
                }
                break;
        }

        return check;
    }

    /// <summary>
    /// Sets bNextActClear when every easy cup of the next act appears in the easy clear list. With
    /// no distinct next act it is false; with an empty easy list it keeps its previous value.
    /// </summary>
    private void NextActLevelClear()
    {
        if (cupActInfo.actnum != cupActInfoNextActEasy.actnum)
        {
            if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
            {
                int temp = 0;
                int Max = 0;

                // Counts the next act's cups up to the 65535 end marker.
                for (int i = 0; i < 10; i++)
                {
                    if (cupActInfoNextActEasy.cupindex[i] == 65535)
                    {
                        Max = i;
                        break;
                    }
                }

                // Counts matches between clear entries and cup indices; for example, three cups
                // with three matching entries makes Max equal temp.
                for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
                {
                    for (int j = 0; j < Max; j++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupActInfoNextActEasy.cupindex[j])
                        {
                            temp++;
                        }
                    }
                }

                if (Max == temp)
                {
                    bNextActClear = true;
                }
                else
                {
                    bNextActClear = false;
                }
            }
        }
        else
        {
            bNextActClear = false;
        }
    }

    /// <summary>
    /// For each tier, checks whether all of this act's cups are in that tier's clear list and sets
    /// bActClear. It also decides whether a fresh clear starts the act-end sequence, and whether
    /// the saved tier has every mission done.
    /// </summary>
    private void CurrentActLevelClear()
    {
        int missionClear = 0;
        int currentMissionClear = 0;

        if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
        {
            int checkTemp = 0;
            for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
            {
                // Matches are counted up to actCupMax, the cup count of the shown tier, for all
                // three tiers.
                for (int j = 0; j < actCupMax; j++)
                {
                    if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupActInfoEasy.cupindex[j])
                    {
                        checkTemp++;
                        // missionClear sums the three missions over every tier;
                        // currentMissionClear counts only the tier saved in CupActLevel.
                        missionClear += GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
                        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 1)
                        {
                            currentMissionClear += GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
                        }
                    }
                }
            }

            if (actCupMax == checkTemp)
            {
                bActClear[0] = true;

                // With rewards pending on the act cup, the easy tier starts the act end only while
                // the start-scene record has info 1, which stops once the end scene replaces it.
                if(GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && GameManager.Instance.CurrentCupType == 0 && CutSceneSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 1) == true)
                {
                    bActEndStart = true;
                    bActEndBoast = true;
                }
            }
            else
            {
                bActClear[0] = false;
            }

            // Assigned before the normal and hard sums are added, so it holds the easy-tier total.
            nActMissionClearCount = missionClear;
        }
        else
        {
            bActClear[0] = false;
        }

        if (GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
        {
            int checkTemp = 0;
            for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
            {
                for (int j = 0; j < actCupMax; j++)
                {
                    if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == cupActInfoNormal.cupindex[j])
                    {
                        checkTemp++;
                        missionClear += GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
                        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 2)
                        {
                            currentMissionClear += GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
                        }
                    }
                }
            }

            if (actCupMax == checkTemp)
            {
                bActClear[1] = true;
                // Normal and hard start the act end when their tier-open record is missing.
                if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && GameManager.Instance.CurrentCupType == 0 && LevelOpenSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 2) == false)
                {
                    Debug.LogError(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct));
                    bActEndStart = true;
                    bActEndBoast = true;
                }
            }
            else
            {
                bActClear[1] = false;
            }
        }
        else
        {
            bActClear[1] = false;
        }

        if (GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
        {
            int checkTemp = 0;
            for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
            {
                for (int j = 0; j < actCupMax; j++)
                {
                    if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == cupActInfoHard.cupindex[j])
                    {
                        checkTemp++;
                        missionClear += GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
                        if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 3)
                        {
                            currentMissionClear += GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
                        }
                    }
                }
            }

            if (actCupMax == checkTemp)
            {
                bActClear[2] = true;
                if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0 && GameManager.Instance.CurrentCupType == 0 && LevelOpenSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), 3) == false)
                {
                    bActEndStart = true;
                    bActEndBoast = true;
                }
            }
            else
            {
                bActClear[2] = false;
            }
        }
        else
        {
            bActClear[2] = false;
        }

        // Clear animation and flag effect follow the saved tier's clear state.
        if (bActClear[UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) - 1])
        {
            ActClearAni.SetActive(true);
            FlagEffect2.SetActive(true);
        }
        else if (!bActClear[UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) - 1])
        {
            ActClearAni.SetActive(false);
            FlagEffect2.SetActive(false);
        }

        // Every cup has three missions, so five cups need 15 completed missions for the tier to
        // count as all clear.
        if((actCupMax * 3) == currentMissionClear)
        {
            bCurrentActAllClear = true;

            // bMissionCompletion marks a completion not yet recorded, which ActAllClear and Update
            // then reveal; when the tier is not all clear, it keeps its previous value.
            if (MissionCompletionSerch(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel)) == false)
            {
                bMissionCompletion = true;
            }
            else
            {
                bMissionCompletion = false;
            }
        }
        else
        {
            bCurrentActAllClear = false;
        }
    }

    /// <summary>
    /// Creates the cost popup once under the Popup object, caches it, and opens it with the given
    /// state, target, text, amount and callback name.
    /// </summary>
    public void OpenCostBasePopup(bool bOpen, CostCheckPopup.ChargeState state, UnityEngine.GameObject target, string content, int chargeMoney, string functionName = "ClickChargeBasicOK")
    {
        if (costCheckPopup == null)
        {
            UnityEngine.GameObject popup = Instantiate(Resource.Load<UnityEngine.GameObject>("Prefabs/CommonPopup/CostCheckPopup")) as UnityEngine.GameObject;
            if (popup != null)
            {
                popup.gameObject.transform.parent = UnityEngine.GameObject.Find("Popup").transform;
                popup.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 60, -650);
                popup.transform.localScale = UnityEngine.Vector3.one;
                popup.transform.localRotation = UnityEngine.Quaternion.identity;
                costCheckPopup = popup.GetComponent<CostCheckPopup>();
            }
        }
        costCheckPopup.Open(state, target, content, string.Empty, chargeMoney, functionName);
    }

    /// <summary>
    /// Creates and caches the normal popup on first use. It resets its three buttons to plain close
    /// handlers, then sets the type-specific handlers and opens it with the two texts.
    /// </summary>
    public void OpenNormalPopup(NormalPopup.NormalType type, NormalPopup.ButtonsStyle style, string text1, string text2)
    {
        if (normalPopup == null)
        {
            UnityEngine.GameObject popup = Instantiate(Resource.Load<UnityEngine.GameObject>("Prefabs/CommonPopup/NormalPopup")) as UnityEngine.GameObject;
            if (popup != null)
            {
                popup.gameObject.transform.parent = UnityEngine.GameObject.Find("Popup").transform;
                popup.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, -650);
                popup.transform.localScale = UnityEngine.Vector3.one;
                popup.transform.localRotation = UnityEngine.Quaternion.identity;
                normalPopup = popup.GetComponent<NormalPopup>();
            }
        }

        // Handlers are reassigned on each call, so handlers from an earlier type do not carry
        // over.
        normalPopup.onClickOkButton = delegate (NormalPopup.Button button) { normalPopup.ClosePopup(); };
        normalPopup.onClickCancelButton = delegate (NormalPopup.Button button) { normalPopup.ClosePopup(); };
        normalPopup.onClickConfirmButton = delegate (NormalPopup.Button button) { normalPopup.ClosePopup(); };
        normalPopup.buttonsStyle = style;

        // Localization is switched back on here because the ticket case below turns it off.
        normalPopup.GetComponent<NormalPopup>().CancelLabel.GetComponent<LocalizationUI>().enabled = true;
        normalPopup.GetComponent<NormalPopup>().ConfirmLabel.GetComponent<LocalizationUI>().enabled = true;

        if (type == NormalPopup.NormalType.CupReset)
        {
            normalPopup.onClickConfirmButton = delegate (NormalPopup.Button button) { ClickCupReset(); };
        }
        else if (type == NormalPopup.NormalType.CupCreate_In_BuyTicket)
        {
            // Confirm opens the slot-charge popup and cancel leaves for team management; the label
            // localization is turned off before the two labels receive explicit texts.
            normalPopup.onClickConfirmButton = delegate (NormalPopup.Button button) { ClickChargePopupOpen(); };
            normalPopup.onClickCancelButton = delegate (NormalPopup.Button button) { ClickTemamManager(); };
            normalPopup.GetComponent<NormalPopup>().CancelLabel.GetComponent<LocalizationUI>().enabled = false;
            normalPopup.GetComponent<NormalPopup>().CancelLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1652);
            normalPopup.GetComponent<NormalPopup>().ConfirmLabel.GetComponent<LocalizationUI>().enabled = false;
            normalPopup.GetComponent<NormalPopup>().ConfirmLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1653);
        }
        else if (type == NormalPopup.NormalType.NowEnd)
        {
            // Confirm completes the running auto mode through the AutoMode object's progress
            // component.
            normalPopup.onClickConfirmButton = delegate (NormalPopup.Button button) { UnityEngine.GameObject.Find("AutoMode").GetComponent<CupLeagueAutoModeProgress>().ClickNowComplete(); };
        }

        normalPopup.OpenPopup(text1, text2);
    }

    /// <summary>
    /// Gives up the current cup. Without auto mode it also requests a new cup at once; with auto
    /// mode it closes the popup and opens the auto-mode popup instead.
    /// </summary>
    private void ClickCupReset()
    {
        if(UnityEngine.GameObject.Find("Create").GetComponent<CupLeagueCreatePopup>().bAutoMode == false)
        {
            NetManager.Instance.CupModeGiveUp(NetCupModeGiveUp);

            NetManager.Instance.CupModeCreate(NetCupModeCreate);
        }
        else
        {
            NetManager.Instance.CupModeGiveUp(NetCupModeGiveUp);

            normalPopup.ClosePopup();
            UnityEngine.GameObject.Find("Create").GetComponent<CupLeagueCreatePopup>().CupLeagueAutoModePopup.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves the cup screen for team management.
    /// </summary>
    private void ClickTemamManager()
    {
        GameManager.Instance.EnterToTeamManagingScene();
    }

    /// <summary>
    /// Hides the normal popup and opens the slot-charge popup.
    /// </summary>
    private void ClickChargePopupOpen()
    {
        normalPopup.gameObject.SetActive(false);
        PlayerCardSlotChargePopup();
    }

    /// <summary>
    /// Creates and caches the shop-item popup under the Popup object, then opens it for the player
    /// slot extension item.
    /// </summary>
    private void PlayerCardSlotChargePopup()
    {
        if (BuyShopItemPopup == null)
        {
            UnityEngine.GameObject obj = Instantiate(Resource.Load<UnityEngine.GameObject>("Prefabs/CommonPopup/BuyShopItem_Panel")) as UnityEngine.GameObject;
            if (obj != null)
            {
                obj.gameObject.transform.parent = UnityEngine.GameObject.Find("Popup").transform;
                obj.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, -700);
                obj.transform.localScale = UnityEngine.Vector3.one;
                obj.transform.localRotation = UnityEngine.Quaternion.identity;
                BuyShopItemPopup = obj.GetComponent<ChargeSlot>();
            }
        }

        BuyShopItemPopup.gameObject.SetActive(true);

        BuyShopItemPopup.Open(700001, GameManager.SlotType.PLYAER_SLOT_EXTEND);
    }

    /// <summary>
    /// Ends auto mode early. Whole 20-minute blocks since the start time are counted; 45 minutes
    /// gives 2, which is sent as an auto end with the reward view shown.
    /// </summary>
    private void ClickNowEnd()
    {
        System.DateTime now = GameManager.Instance.GetDateTimeNow();
        normalPopup.ClosePopup();

        int timeValue = (int)((now - GameManager.Instance.m_tStartTime).TotalMinutes / 20);

        // Under 20 minutes gives 0, and the cup is given up instead.
        if (timeValue != 0)
        {
            NetManager.Instance.CupModeAutoEnd(CupModeEnd, 2, 0, timeValue);

            UnityEngine.GameObject.Find("AutoMode/GameObject").SetActive(false);
            UnityEngine.GameObject.Find("AutoModeReward").SetActive(true);
        }
        else
        {
            UnityEngine.GameObject.Find("AutoMode/GameObject").SetActive(false);
            NetManager.Instance.CupModeGiveUp(NetCupModeGiveUp);
        }
    }
    
    /// <summary>
    /// Creates the game-mode popup under the Camera object on first use and opens it in the given
    /// state.
    /// </summary>
    public void OpenGameModePopup(GameModeOpen.GameModeOpenState state)
    {
        if (gameModeOpenPopup == null)
        {
            UnityEngine.GameObject popup = Instantiate(Resource.Load<UnityEngine.GameObject>("Prefabs/CupLeague/Main_GameMode_popup")) as UnityEngine.GameObject;
            if (popup != null)
            {
                popup.gameObject.transform.parent = UnityEngine.GameObject.Find("Camera").transform;
                popup.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, -500);
                popup.transform.localScale = UnityEngine.Vector3.one;
                popup.transform.localRotation = UnityEngine.Quaternion.identity;
                gameModeOpenPopup = popup.GetComponent<GameModeOpen>();
            }
        }

        if (gameModeOpenPopup != null)
        {
            gameModeOpenPopup.OpenGameMode(state);
        }
    }

    /// <summary>
    /// Opens the first-clear reward popup when the pending reward list holds any newly cleared
    /// missions. It sets bFirstMissionClear on every path, so Update runs it once.
    /// </summary>
    public void FirstMissionClearCheck()
    {
        if (GameManager.Instance.m_nFirstCompleteRewardList != null && GameManager.Instance.m_nFirstCompleteRewardList.Count > 0)
        {
            if (GameManager.Instance.m_nFirstCompleteRewardList[0] + GameManager.Instance.m_nFirstCompleteRewardList[1] + GameManager.Instance.m_nFirstCompleteRewardList[2] > 0)
            {
                FirstMissionClear.SetActive(true);
                // Each cleared mission counts twice: two missions give a reward count of 4.
                int rewardCount = (GameManager.Instance.m_nFirstCompleteRewardList[0] + GameManager.Instance.m_nFirstCompleteRewardList[1] + GameManager.Instance.m_nFirstCompleteRewardList[2]) * 2;
                GameManager.CupActInfo act;
                GameManager.CupListTable cupName;
                string actname = string.Empty;
                string cupname = string.Empty;
                string setLevel = string.Empty;

                // The act name comes from the act-cup keys for cup type 0 and the daily-cup keys
                // for type 1; the cup name comes from the saved CupIndex in both cases.
                if (GameManager.Instance.CurrentCupType == 0)
                {
                    GameManager.Instance.GetCupActInfoTable(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out act);
                    GameManager.Instance.GetCupTable(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupName);
                    actname = act.actname;
                    cupname = cupName.name;
                }
                else if (GameManager.Instance.CurrentCupType == 1)
                {
                    GameManager.Instance.GetCupActInfoTable(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), out act);
                    GameManager.Instance.GetCupTable(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupName);
                    actname = act.actname;
                    cupname = cupName.name;
                }

                // The tier text follows the saved CupActLevel key, also for daily cups.
                switch (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel))
                {
                    case 1:
                        setLevel = GameManager.Instance.GetLocalizationSystemTxt(821);
                        break;
                    case 2:
                        setLevel = GameManager.Instance.GetLocalizationSystemTxt(822);
                        break;
                    case 3:
                        setLevel = GameManager.Instance.GetLocalizationSystemTxt(823);
                        break;
                }

                string rewardMent = string.Format(GameManager.Instance.GetLocalizationSystemTxt(869), actname, cupname, setLevel, GameManager.Instance.GetLocalizationSystemTxt(818));
                FirstMissionClear.GetComponent<GetRewardItemPopup>().OpenFirstMissionReward(rewardMent, rewardCount, GameManager.Instance.m_nFirstCompleteRewardList[0], GameManager.Instance.m_nFirstCompleteRewardList[1], GameManager.Instance.m_nFirstCompleteRewardList[2]);
                bFirstMissionClear = true;
            }
            else
            {
                // Rewards exist but no mission was newly cleared, so the popup stays hidden.
                FirstMissionClear.SetActive(false);
                bFirstMissionClear = true;
            }
        }
        else
        {
            bFirstMissionClear = true;
        }
    }

    /// <summary>
    /// On success, fills the auto-mode result view.
    /// </summary>
    public void CupModeEnd(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            UnityEngine.GameObject.Find("AutoModeReward").GetComponent<CupLeagueAutoModeResult>().Set();
        }
    }

    /// <summary>
    /// Advances the daily-cup tutorial if it is running, then opens the daily-cup popup when
    /// unlocked or shows the locked tooltip.
    /// </summary>
    private void ClickDailyCupOpen()
    {
		if(TutorialManager.Instance.isRunning())
		{
			if (TutorialManager.Instance.category == Tutorial.Category.CUP_MODE_DAYLY_CUP)
				TutorialManager.Instance.Progress(false);
		}

		if (isDailyCup)
        {
            DailyCup.GetComponent<DailyCupPopup>().SetDailyCup();
        }
        else
        {
            DailyCupOpenTooltip.GetComponent<ActiveCheck>().OpenPopup(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(3107));
        }
    }

    /// <summary>
    /// Hides the open-cup tooltip on every cup of the current list.
    /// </summary>
    public void CupToolTopCheck()
    {
        for (int i = 0; i < Tooltip.Count; i++)
        {
            Tooltip[i].GetComponent<CupCreate>().CupOpenTooltip.SetActive(false);
        }
    }
    /// <summary>
    /// On success, logs the created cup with the act and tier keys that match the saved cup type.
    /// </summary>
    public void NetCupModeCreate(bool bSuccess, int resultValue)
    {

        if(bSuccess == true)
        {
            if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            {
                FenretoLogManager.Instance.CupCreate_Global(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
            else if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
            {
                FenretoLogManager.Instance.CupCreate_Global(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
        }
    }

    /// <summary>
    /// On success, logs the given-up cup with the act and tier keys that match the saved cup type.
    /// </summary>
    public void NetCupModeGiveUp(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            {
                FenretoLogManager.Instance.CupGiveup_Global(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
            else if (UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
            {
                FenretoLogManager.Instance.CupGiveup_Global(UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupType), UnityEngine.PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
        }
    }
}
