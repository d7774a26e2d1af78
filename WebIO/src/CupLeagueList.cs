/*
 * Runs the cup league screen. Start caches the trophy, name and level child scripts, plays two
 * sounds, fills the screen through CupLeagueListMain, then may start the cup mode tutorial. Update
 * calls CupLeagueListUpdate again while rewards are pending and the reward popup is hidden, and
 * starts the cup's start and end story cut scenes once each. State comes from GameManager.Instance
 * and from PlayerPrefs keys that GameManager names. The cost, normal and slot-purchase popups are
 * made on first use from prefabs under the "Popup" object and then reused.
 */
using UnityEngine;
using System.Collections;

public class CupLeagueList : MonoBehaviour
{
    /// <summary>
    /// Filled on the first Instance read, not in Awake.
    /// </summary>
    private static CupLeagueList _instance = null;

    /// <summary>
    /// Returns a CupLeagueList found in the scene, or else one added to a new GameObject named
    /// "CupLeagueList".
    /// </summary>
    public static CupLeagueList Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CupLeagueList)) as CupLeagueList;
                if (_instance == null)
                {
                    GameObject go = new GameObject("CupLeagueList");
                    _instance = go.AddComponent<CupLeagueList>();
                }
            }

            return _instance;
        }
    }

	private CupLeagueListTrophy CupLeagueListTrophyScript;
	private CupLeagueListName CupLeagueListNameScript;
	private CupLeagueListLevel CupLeagueListLevelScript;
	/// <summary>
	/// CupLeagueListUpdate reads indexes 0 to 4, and each of those objects must carry a
	/// CupLeagueListStage component.
	/// </summary>
	public GameObject[] CupLeagueListStage = new GameObject[5];
	public GameObject CupLeagueListTrophy;
	public GameObject CupLeagueListName;
	public GameObject CupLeagueListLevel;
	public GameObject[] GameReadyButton = new GameObject[2];
	public GameObject[] Effect = new GameObject[2];
	public GameObject RewardPopup;

	public UILabel GameReadyCostBall;
	public bool bReTry;
	public int EffectPosTest;


	/// <summary>
	/// bCupStart and bCupWin let Update start each cut scene only while they are false. Setting
	/// them stops a repeat on later frames.
	/// </summary>
	public bool bCupStart;
	public bool bCupWin;

	/// <summary>
	/// Returns true only when this call starts a tutorial scene. Start ignores the result.
	/// </summary>
	private bool CheckTutorial()
	{
		bool check = false;

		TutorialManager tutorialManager = TutorialManager.Instance;

		// Does nothing while another tutorial is running.
		if (!tutorialManager.isRunning())
		{
			// Property 1 starts scene 2 and arranges for the cup mode tutorial to be reported
			// complete when the scene ends.
			if(tutorialManager.GetProperty(Tutorial.Category.CUP_MODE) == 1)
			{
					tutorialManager.ClearReceiver();
					tutorialManager.afterEnterCut = Tutorial.Receiver.OnEnterCupModeTutorialCut;
					tutorialManager.onEndScene = (int s) =>
					{
						Tutorial.RequestTutorialComplete(Tutorial.Category.CUP_MODE);
					};

					Tutorial.Instance.StartScene(Tutorial.Category.CUP_MODE, 2);
					check = true;
			}
			else if(tutorialManager.GetProperty(Tutorial.Category.CUP_MODE) == 2)
			{
					// The property is set to -1 before the scene starts, so this branch cannot run
					// again on a later call.
					TutorialManager.Instance.SetProperty(Tutorial.Category.CUP_MODE, -1);
				    tutorialManager.ClearReceiver();
					Tutorial.Instance.StartScene(Tutorial.Category.CUP_MODE, 4);
					check = true;

				// Adjust
				Adjust.trackCustomEvent(AdjustEventType.TOURNAMENT_TUTORIAL);
			}
		}


		return check;
	}

    // Use this for initialization
    void Start()
	{
		// All three inspector objects must be assigned and carry their scripts, or the calls in
		// CupLeagueListMain fail.
		CupLeagueListTrophyScript = CupLeagueListTrophy.GetComponent<CupLeagueListTrophy>();
		CupLeagueListNameScript = CupLeagueListName.GetComponent<CupLeagueListName>();
		CupLeagueListLevelScript = CupLeagueListLevel.GetComponent<CupLeagueListLevel>();

		SoundManager.Instance.PlaySound(14, 0.0f, 1, false);
		SoundManager.Instance.PlaySound(1009, 0.0f, 1);
		CupLeagueListMain();

		// Runs after the screen is filled, so a tutorial opens over a complete list.
		CheckTutorial();
	}

    // Update is called once per frame
    void Update()
	{
        // Refreshes every frame while rewards are pending and the popup is hidden. The refresh may
        // open the popup once StoryCutScene.Instance.cutEnd turns true.
        if (!RewardPopup.activeInHierarchy && GameManager.Instance.m_nRewardList1.Count != 0)
            CupLeagueListUpdate();

        // Cut scenes play only when no tutorial runs, league info exists, the cup type pref is 0
        // and the schedule difficulty is 1.
        if(!TutorialManager.Instance.isRunning() && GameManager.Instance.m_nLeagueInfoList.Count != 0)
        {
            if(PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            {
		        if (GameManager.Instance.m_nSchedule.m_nDifficulty == 1)
			    {
				    // For example, cupmodeRound 0 with league round 0 starts the START scene.
				    // cupmodeRound 4 with league round 4 starts the END scene.
				    if (GameManager.Instance.cupmodeRound == 0)
				    {
                        if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound == 0 && !bCupStart)
					    {
					        bCupStart = true;
						    StoryCutScene.Instance.StartScene(StoryCutScene.StoryCategoryType.CUP, StoryCutScene.StoryCategoryPoint.START, -1, PlayerPrefs.GetInt(GameManager.Instance.CupIndex), 1);
					    }
				    }

				    if (GameManager.Instance.cupmodeRound == 4)
				    {
					    if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound == 4 && !bCupWin)
					    {
					        bCupWin = true;
						    StoryCutScene.Instance.StartScene(StoryCutScene.StoryCategoryType.CUP, StoryCutScene.StoryCategoryPoint.END, -1, PlayerPrefs.GetInt(GameManager.Instance.CupIndex), 1);
					    }
				    }
			     }
            }
        }
    }

	/// <summary>
	/// Sets the trophy, name and level once, then does the per-refresh work.
	/// </summary>
	void CupLeagueListMain()
	{
		CupLeagueListTrophyScript.SetTrophy();
		CupLeagueListNameScript.CupLeagueName();
		CupLeagueListLevelScript.CupLeagueLevel();
		CupLeagueListUpdate();
	}

	/// <summary>
	/// Redraws the stage emblems, decides whether the reward popup shows, and sets the first
	/// effect's animation. It reads m_nLeagueInfoList[0], so that list must not be empty.
	/// </summary>
	public void CupLeagueListUpdate()
	{
        for (int i = 0; i < 5; i++)
            CupLeagueListStage[i].GetComponent<CupLeagueListStage>().SetTeamEmblem();

        // With rewards pending, the popup shows if the cut scene has ended. Otherwise it shows
        // only if the cup type is not 0 or the act level is not 1. So for type 0 at level 1 it
        // waits for cutEnd.
        if (GameManager.Instance.m_nRewardList1.Count != 0 && StoryCutScene.Instance.cutEnd)
        {
            RewardPopup.SetActive(true);
        }
        else if (GameManager.Instance.m_nRewardList1.Count != 0
            && (PlayerPrefs.GetInt(GameManager.Instance.CupType) != 0 || PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) != 1))
        {
            RewardPopup.SetActive(true);
        }
        else
        {
            RewardPopup.SetActive(false);
        }
        // The flag is true when the league round is behind cupmodeRound or has reached 4. For
        // example, round 2 with cupmodeRound 3 gives true, and round 3 with cupmodeRound 3 gives
        // false.
        if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound < GameManager.Instance.cupmodeRound
            || GameManager.Instance.m_nLeagueInfoList[0].m_nRound == 4)
        {
            Effect[0].GetComponent<VSEffect>().SetAnimation(GameManager.Instance.m_nLeagueInfoList[0].m_nRound, true);
        }
        else
        {
            Effect[0].GetComponent<VSEffect>().SetAnimation(GameManager.Instance.m_nLeagueInfoList[0].m_nRound, false);
        }
	}
	/// <summary>
	/// Opens the reward popup after a zero-second WaitForSeconds yield rather than on the calling
	/// frame.
	/// </summary>
	IEnumerator WaitingTime()
	{
		yield return new WaitForSeconds(0.0f);
		RewardPopup.SetActive(true);
	}
	public CostCheckPopup costCheckPopup;
	public NormalPopup normalPopup;
    /// <summary>
    /// Parents the popup under "Popup" at z -650, with unit scale and no rotation. The fourth Open
    /// argument is always empty.
    /// </summary>
    public void OpenCostBasePopup(bool bOpen, CostCheckPopup.ChargeState state, GameObject target, string content, int chargeMoney, string functionName = "ClickChargeBasicOK")
    {
        if (costCheckPopup == null)
        {
            GameObject prefab = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/CostCheckPopup")) as GameObject;
            if (prefab != null)
            {
                prefab.gameObject.transform.parent = GameObject.Find("Popup").transform;
                prefab.gameObject.transform.localPosition = new Vector3(0.0f, 60.0f, -650.0f);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.identity;
                costCheckPopup = prefab.GetComponent<CostCheckPopup>();
            }
        }
        costCheckPopup.Open(state, target, content, string.Empty, chargeMoney, functionName);
    }
    /// <summary>
    /// Reuses one NormalPopup, whose callbacks are replaced on every call.
    /// </summary>
    public void OpenNormalPopup(NormalPopup.NormalType type, NormalPopup.ButtonsStyle style, string text1, string text2)
    {
        if (normalPopup == null)
        {
            GameObject prefab = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/NormalPopup")) as GameObject;
            if (prefab != null)
            {
                prefab.gameObject.transform.parent = GameObject.Find("Popup").transform;
                prefab.gameObject.transform.localPosition = new Vector3(0, 0, -650.0f);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.identity;
                normalPopup = prefab.GetComponent<NormalPopup>();
            }
        }

        // All three buttons are reset to just close. This keeps a type override from an earlier
        // call from carrying into this one.
        normalPopup.onClickOkButton = (NormalPopup.Button button) => 
        {
            normalPopup.ClosePopup();
        };
        normalPopup.onClickCancelButton = (NormalPopup.Button button) =>
        {
            normalPopup.ClosePopup();
        };
        normalPopup.onClickConfirmButton = (NormalPopup.Button button) =>
        {
            normalPopup.ClosePopup();
        };

        normalPopup.buttonsStyle = style;
        normalPopup.OpenPopup(text1, text2);


        // Localization is turned back on for both labels because the no-slot branch below turns it
        // off to write fixed text.
        normalPopup.GetComponent<NormalPopup>().CancelLabel.GetComponent<LocalizationUI>().enabled = true;
        normalPopup.GetComponent<NormalPopup>().ConfirmLabel.GetComponent<LocalizationUI>().enabled = true;

        // Confirm opens the slot purchase and cancel goes to team management. These overrides come
        // after OpenPopup, so they replace the close-only handlers set above.
        if(type == NormalPopup.NormalType.CupPlayerCardSlotNoSlot)
        {
            normalPopup.onClickConfirmButton = (NormalPopup.Button button) =>
            {
                ClickChargePopupOpen();
            };
            normalPopup.onClickCancelButton = (NormalPopup.Button button) =>
            {
                ClickTemamManager();
            };
            normalPopup.GetComponent<NormalPopup>().CancelLabel.GetComponent<LocalizationUI>().enabled = false;
            normalPopup.GetComponent<NormalPopup>().CancelLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1652);
            normalPopup.GetComponent<NormalPopup>().ConfirmLabel.GetComponent<LocalizationUI>().enabled = false;
            // A chargetype other than 0 or 1 leaves the confirm label as it was, with localization
            // off.
            if (chargetype == 0)
            {
                normalPopup.GetComponent<NormalPopup>().ConfirmLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1653);
            }
            else if (chargetype == 1)
            {
                normalPopup.GetComponent<NormalPopup>().ConfirmLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1654);
            }
        }
        // Only confirm is replaced here. Cancel still just closes.
        if (type == NormalPopup.NormalType.CupReset)
        {
            normalPopup.onClickConfirmButton = (NormalPopup.Button button) =>
            {
                ClickCupGiveup();
            };
        }

    }

    void ClickTemamManager()
    {
        GameManager.Instance.EnterToTeamManagingScene();
    }

    /// <summary>
    /// Asks for confirmation through a CupReset popup, whose confirm button calls ClickCupGiveup.
    /// </summary>
    void ClickGiveup()
    {
        OpenNormalPopup(NormalPopup.NormalType.CupReset, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(867), GameManager.Instance.GetLocalizationSystemTxt(868));
    }

	/// <summary>
	/// Shows the loading panel, sets the scene to cup mode, and sends the give-up request. It loads
	/// "ActCupLobby" right after the send, not from the callback.
	/// </summary>
	void ClickCupGiveup()
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		SoundManager.Instance.PlaySound(1010, 0.0f, 1);
		GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE);
		NetManager.Instance.CupModeGiveUp(NetCupModeGiveUp);
		SceneManager.Instance.LoadLevel("ActCupLobby");
	}

    /// <summary>
    /// chargetype 0 selects the player slot extension and 1 the item slot extension, both in the
    /// popup text and in PlayerCardSlotChargePopup.
    /// </summary>
    public int chargetype = 0;
    public ChargeSlot BuyShopItemPopup;

    /// <summary>
    /// Places the purchase panel at z -700, against -650 for the other popups. It reactivates the
    /// panel on each call, then opens it for the item id that chargetype selects.
    /// </summary>
    void PlayerCardSlotChargePopup()
    {
        if (BuyShopItemPopup == null)
        {
            GameObject prefabPlayerCardSlot = Instantiate(Resource.Load<GameObject>("Prefabs/CommonPopup/BuyShopItem_Panel")) as GameObject;
            if (prefabPlayerCardSlot != null)
            {
                prefabPlayerCardSlot.gameObject.transform.parent = GameObject.Find("Popup").transform;
                prefabPlayerCardSlot.gameObject.transform.localPosition = new Vector3(0, 0, -700.0f);
                prefabPlayerCardSlot.transform.localScale = Vector3.one;
                prefabPlayerCardSlot.transform.localRotation = Quaternion.identity;
                BuyShopItemPopup = prefabPlayerCardSlot.GetComponent<ChargeSlot>();
            }
        }
        BuyShopItemPopup.gameObject.SetActive(true);

        if (chargetype == 0)
        {
            BuyShopItemPopup.Open(700001, GameManager.SlotType.PLYAER_SLOT_EXTEND);
        }
        else if (chargetype == 1)
        {
            BuyShopItemPopup.Open(700003, GameManager.SlotType.ITEM_SLOT_EXTEND);
        }
    }

    /// <summary>
    /// Hides the normal popup before showing the purchase panel.
    /// </summary>
    void ClickChargePopupOpen()
    {
        normalPopup.gameObject.SetActive(false);
        PlayerCardSlotChargePopup();
    }

    /// <summary>
    /// Callback for CupModeGiveUp. On success it logs the give-up, using CupAct and CupActLevel for
    /// cup type 0 and DailyCupAct and DailyCupLevel for type 1. It does nothing on failure or for
    /// other types.
    /// </summary>
    public void NetCupModeGiveUp(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            {
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
            else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
            {
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct), PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
        }
    }

    static TutorialManager.SceneEvent sm = null;
}
