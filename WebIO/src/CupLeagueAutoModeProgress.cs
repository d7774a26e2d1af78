/*
 * Runs the cup league auto-mode progress panel, reading the start and end times and reward lists
 * from GameManager. Start caches two localized fragments and calls SetAutoModeProgress, which sets
 * the trophy and bar. Update then calls UpdateProgressInfo each frame while a run is active,
 * redrawing the countdown, bar, buttons and finish-now cost. The run can end three ways through
 * NetManager. ClickFinish opens a cost popup tied to ClickImmediatelyComplete. ClickNowFinish
 * opens a confirmation popup that ClickNowComplete closes before it ends or gives up the cup.
 * ClickAutoModeFinish ends a finished run or shows rewards already held. CupModeEnd takes the end
 * reply and shows the reward panel through CupLeagueAutoModeResult.Set.
 */
using UnityEngine;

public class CupLeagueAutoModeProgress : MonoBehaviour
{        
    /// <summary>
    /// Hours, minutes and seconds of the countdown, each padded to two digits.
    /// </summary>
    public UILabel[] Time = new UILabel[3];
    /// <summary>
    /// Text fragments set in Start and placed around the round number in the running progress
    /// label.
    /// </summary>
    string[] stProgress = new string[2];

    public UILabel[] gameProgressLabel = new UILabel[2];
    public UISprite gameProgressingSprite;

    string spritename;

    /// <summary>
    /// Entries 0 to 2 are shown while the run is in progress; entry 3 is shown only once it has
    /// finished.
    /// </summary>
    public UnityEngine.GameObject[] Button = new UnityEngine.GameObject[4];

    public UnityEngine.GameObject[] CompletePopup = new UnityEngine.GameObject[2];

    public UISprite Trophy;
    public UISprite TrophyBack;
    public UISprite TrophyFlag;
    
    public UnityEngine.GameObject AutoModeProgress;
    public UnityEngine.GameObject AutoModeReward;

    // Use this for initialization
    void Start()
    {
        stProgress[0] = GameManager.Instance.GetLocalizationSystemTxt(802);
        stProgress[1] = GameManager.Instance.GetLocalizationSystemTxt(803);

        SetAutoModeProgress();
    }

    bool bCupModeEnd;
    public UILabel StartTime;
    public UILabel EndTime;
    public UILabel ProgressTime;
    public UILabel Progress;
    public UILabel SpendCash;

    public UnityEngine.GameObject ProgressBar;
    public UnityEngine.GameObject FlagAni;

    void Update()
    {
      
         // Refreshes every frame while the start and end times differ and the league info list is
         // empty, so the countdown ticks.
         if(GameManager.Instance.m_tStartTime != GameManager.Instance.m_tEndTime && GameManager.Instance.m_nLeagueInfoList.Count == 0)
             UpdateProgressInfo();
    }

    public void SetAutoModeProgress()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();
                
        // Reset first, so the bar stays empty when there is no run to show.
        ProgressBar.GetComponent<UISlider>().sliderValue = 0f;
               
        // Fills the panel when a run exists or reward cards are waiting, and only if the league
        // info list is empty.
        if(GameManager.Instance.m_tStartTime != GameManager.Instance.m_tEndTime || GameManager.Instance.cupmodeRewardCard1.Count != 0)
        {
            if (GameManager.Instance.m_nLeagueInfoList.Count == 0)
            {
                StartTime.text = GameManager.Instance.m_tStartTime.ToString();
                EndTime.text = GameManager.Instance.m_tEndTime.ToString();
                ProgressTime.text = (GameManager.Instance.m_tEndTime - GameManager.Instance.m_tStartTime).ToString();

                double AllMinutes = (GameManager.Instance.m_tEndTime - GameManager.Instance.m_tStartTime).TotalMinutes;
                double RemainMinutes = (GameManager.Instance.m_tEndTime - Now).TotalMinutes;

                Progress.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(808), (1 - (RemainMinutes / AllMinutes)) * 0.8f);
                float value;
                float.TryParse(Progress.text, out value);
                
                if(value == 0)
                {
                    value = 0.01f;
                }
                
                // Maps the elapsed share onto the bar as share × 0.8 + 0.12. For example, 120
                // minutes in total with 30 left gives 0.75 × 0.8 + 0.12 = 0.72. A running bar
                // stays between 0.12 and 0.92.
                ProgressBar.GetComponent<UISlider>().sliderValue = ((1f - (float)(RemainMinutes / AllMinutes))*0.8f) + 0.12f;
                AutoModeProgress.SetActive(true);
                
                // The trophy is set once here. UpdateProgressInfo then fills the countdown and
                // buttons at once rather than waiting for Update.
                SetTrophy();

                UpdateProgressInfo();
            }
        }
        
    }

    void SetTrophy()
    {
        GameManager.CupActInfo cupactinfo = new GameManager.CupActInfo();
        // Act and level come from PlayerPrefs under key names held by GameManager; the row gives
        // the atlas, trophy sprite and flag names.
        GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);

        // Loads the atlas prefab named by the table row; the trophy sprite changes only if that
        // prefab carries a UIAtlas.
        GameObject go = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupactinfo.atlas);
        UIAtlas atlas = go.GetComponent<UIAtlas>();

        if(atlas != null)
        {
            Trophy.atlas = atlas;
            Trophy.spriteName = cupactinfo.bottomcup;

            if(TrophyBack != null)
            {
                // Levels 1 to 3 each have a background sprite; any other level leaves the current
                // one.
                if (PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 1)
                    TrophyBack.spriteName = "CupLeague_Lobby02_img_tree01";
                else if(PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 2)
                    TrophyBack.spriteName = "CupLeague_Lobby02_img_tree02";
                else if (PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) == 3)
                    TrophyBack.spriteName = "CupLeague_Lobby02_img_tree03";
            }
        }

        TrophyFlag.spriteName = cupactinfo.flag;

        int flagIndex = PlayerPrefs.GetInt(GameManager.Instance.CupAct) % 4;

        if (flagIndex == 0)
            flagIndex = 4;

        string act = "";

        // Builds the animation state name, zero-padding acts below 10: act 7 plays "UI_flag07" and
        // act 12 plays "UI_flag12".
        if (PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
            act = "UI_flag0" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
        else
            act = "UI_flag" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);

        FlagAni.GetComponent<Animator>().Play(act);
        
    }

    void UpdateProgressInfo()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();
        
        // The run counts as finished once the end time has passed or reward cards are waiting. In
        // that case the countdown shows a fixed text, the bar sits at 0.9, and only the last
        // button is shown.
        if(GameManager.Instance.m_tEndTime < Now || (GameManager.Instance.cupmodeRewardCard1.Count != 0))
        {
            Time[0].text = GameManager.Instance.GetLocalizationSystemTxt(804);
            Time[1].text = GameManager.Instance.GetLocalizationSystemTxt(804);
            Time[2].text = GameManager.Instance.GetLocalizationSystemTxt(804);
            gameProgressLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt(805);
            gameProgressLabel[1].text = GameManager.Instance.GetLocalizationSystemTxt(806);

            ProgressBar.GetComponent<UISlider>().sliderValue = 0.9f;

            Button[0].SetActive(false);
            Button[1].SetActive(false);
            Button[2].SetActive(false);
            Button[3].SetActive(true);
        }
        else
        {
            // Hours include whole days, so the countdown can exceed 24: 1 day 3 hours shows "27",
            // and 5 hours shows "05".
            if ((GameManager.Instance.m_tEndTime - Now).Days * 24 + (GameManager.Instance.m_tEndTime - Now).Hours < 10)
                Time[0].text = "0" + ((GameManager.Instance.m_tEndTime - Now).Days * 24 + (GameManager.Instance.m_tEndTime - Now).Hours).ToString();
            else
                Time[0].text = ((GameManager.Instance.m_tEndTime - Now).Days * 24 + (GameManager.Instance.m_tEndTime - Now).Hours).ToString();

            if ((GameManager.Instance.m_tEndTime - Now).Minutes < 10)
                Time[1].text = "0" + (GameManager.Instance.m_tEndTime - Now).Minutes.ToString();
            else
                Time[1].text = (GameManager.Instance.m_tEndTime - Now).Minutes.ToString();

            if ((GameManager.Instance.m_tEndTime - Now).Seconds < 10)
                Time[2].text = "0" + (GameManager.Instance.m_tEndTime - Now).Seconds.ToString();
            else
                Time[2].text = (GameManager.Instance.m_tEndTime - Now).Seconds.ToString();

            gameProgressLabel[0].text = GameManager.Instance.GetLocalizationSystemTxt(807);
            // The round number is the count of whole 20-minute blocks elapsed plus one: 45 minutes
            // in gives 3.
            gameProgressLabel[1].text = GameManager.Instance.m_nSchedule.m_nReplayCnt.ToString() + stProgress[0] + string.Format(GameManager.Instance.GetLocalizationSystemTxt(808), (int)(((Now - GameManager.Instance.m_tStartTime).TotalMinutes) / 20d + 1)) + stProgress[1];
            
            ProgressTime.text = (GameManager.Instance.m_tEndTime - Now).ToString();

            double AllMinutes = (GameManager.Instance.m_tEndTime - GameManager.Instance.m_tStartTime).TotalMinutes;
            double RemainMinutes = (GameManager.Instance.m_tEndTime - Now).TotalMinutes;

            Progress.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(808), (1f - (float)(RemainMinutes / AllMinutes)) * 0.8f);
            float value;
            float.TryParse(Progress.text, out value);
            

            ProgressBar.GetComponent<UISlider>().sliderValue = ((1f - (float)(RemainMinutes / AllMinutes)) * 0.8f) + 0.12f;

            GameManager.CupListTable cup = new GameManager.CupListTable();

            GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cup);

            int finishNow = GameManager.Instance.GetCupFinishNowTable(cup.finishnow, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);
            
            GameManager.CupActInfo cupactinfo = new GameManager.CupActInfo();
            GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);
            
            // The cost to finish now comes from the act row's index and the seconds remaining, and
            // is shown in SpendCash.
            int Cash = GameManager.Instance.GetInitImmediatelyCompleteAutoModeProgress(cupactinfo.index, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);

            SpendCash.text = Cash.ToString();

            Button[0].SetActive(true);
            Button[1].SetActive(true);
            Button[2].SetActive(true);
            Button[3].SetActive(false);
        }
    }

    /// <summary>
    /// Works out the cost at click time and opens the cost popup with it, passing this object and
    /// the method name ClickImmediatelyComplete.
    /// </summary>
    void ClickFinish()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();
        GameManager.CupListTable cup = new GameManager.CupListTable();

        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cup);

        int finishNow = GameManager.Instance.GetCupFinishNowTable(cup.finishnow, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);
        
        GameManager.CupActInfo cupactinfo = new GameManager.CupActInfo();
        GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);
        
        int Cash = GameManager.Instance.GetInitImmediatelyCompleteAutoModeProgress(cupactinfo.index, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);

        //소모화구 표기       
        ActCreate.Instance.OpenCostBasePopup(true, CostCheckPopup.ChargeState.CHAGUBALL, gameObject,
                                            GameManager.Instance.GetLocalizationSystemTxt(836), Cash, "ClickImmediatelyComplete");
    }

    

    /// <summary>
    /// Only opens the confirm/cancel popup; ClickNowComplete does the ending.
    /// </summary>
    void ClickNowFinish()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();
        
        Debug.LogError("ClickNowFinish");
        ActCreate.Instance.OpenNormalPopup(NormalPopup.NormalType.NowEnd, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(834), GameManager.Instance.GetLocalizationSystemTxt(835));

        int leagueCnt = (int)((Now - GameManager.Instance.m_tStartTime).TotalMinutes / 20d);
    }

    /// <summary>
    /// Closes the progress panel and ActCreate's normal popup before sending.
    /// </summary>
    public void ClickNowComplete()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();

        AutoModeProgress.SetActive(false);
        ActCreate.Instance.normalPopup.ClosePopup();

        // Counts whole 20-minute blocks elapsed, so 65 minutes gives 3. With none played, the cup
        // is given up instead of ended.
        int leagueCnt = (int)((Now - GameManager.Instance.m_tStartTime).TotalMinutes / 20d);

        if(leagueCnt != 0)
            NetManager.Instance.CupModeAutoEnd(CupModeEnd, 2, 0, leagueCnt, 0);
        else
            NetManager.Instance.CupModeGiveUp(NetCupModeGiveUp);
    }

    /// <summary>
    /// On success, logs the give-up. Cup type 0 reads the regular act and level keys, type 1 reads
    /// the daily ones, and other types log nothing.
    /// </summary>
    public void NetCupModeGiveUp(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 0)
            {
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct),
                                                              PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
            else if (PlayerPrefs.GetInt(GameManager.Instance.CupType) == 1)
            {
                FenretoLogManager.Instance.CupGiveup_Global(PlayerPrefs.GetInt(GameManager.Instance.DailyCupAct),
                                                              PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex));
            }
        }
    }

    /// <summary>
    /// Recomputes the cost from the current time rather than reusing the popup's figure, then sends
    /// the end request with the replay count and that cost.
    /// </summary>
    public void ClickImmediatelyComplete()
    {
        System.DateTime Now = GameManager.Instance.GetDateTimeNow();
        AutoModeProgress.SetActive(false);
        ActCreate.Instance.costCheckPopup.Close();

        GameManager.CupListTable cup = new GameManager.CupListTable();

        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cup);

        int finishNow = GameManager.Instance.GetCupFinishNowTable(cup.finishnow, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);

        GameManager.CupActInfo cupactinfo = new GameManager.CupActInfo();
        GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupactinfo);

        int Cash = GameManager.Instance.GetInitImmediatelyCompleteAutoModeProgress(cupactinfo.index, (int)(GameManager.Instance.m_tEndTime - Now).TotalSeconds);
        NetManager.Instance.CupModeAutoEnd(CupModeEnd, 1, 0, GameManager.Instance.m_nSchedule.m_nReplayCnt, Cash);
    }

    void ClickLobby()
    {
        GameManager.Instance.EnterToMainLobby();
    }

    /// <summary>
    /// With no rewards in m_nRewardList1 it asks the server to end the run; otherwise it shows the
    /// stored rewards without a request.
    /// </summary>
    void ClickAutoModeFinish()
    {
        if(GameManager.Instance.m_nRewardList1.Count == 0)
        { 
            NetManager.Instance.CupModeAutoEnd(CupModeEnd, 0, 0, GameManager.Instance.m_nSchedule.m_nReplayCnt, 0);
            AutoModeProgress.SetActive(false);
        }
        else
        {
            // Copies the rewards only into an empty list, so repeated clicks do not add them
            // twice.
            if(GameManager.Instance.cupmodeRewardCard1.Count == 0)
            {
                for (int cnt = 0; cnt < GameManager.Instance.m_nRewardList1.Count; cnt++)
                {
                    GameManager.Instance.cupmodeRewardCard1.Add(GameManager.Instance.m_nRewardList1[cnt]);
                }
            }

            AutoModeProgress.SetActive(false);
            AutoModeReward.SetActive(true);
            AutoModeReward.GetComponent<CupLeagueAutoModeResult>().Set();
        }
    }

    /// <summary>
    /// On success, shows the reward panel. On failure nothing changes, and the progress panel stays
    /// hidden as the callers left it.
    /// </summary>
    public void CupModeEnd(bool bSuccess, int resultValue)
    {
        if(bSuccess == true)
        {
            bCupModeEnd = true;

            AutoModeReward.SetActive(true);
            AutoModeReward.GetComponent<CupLeagueAutoModeResult>().Set();
        }
    }
}
