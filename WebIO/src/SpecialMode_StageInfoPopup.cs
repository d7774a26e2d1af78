/*
 * Fills and drives the popup for one special-mode stage. OpenPopup reads the stage table for the
 * tapped index and fills the title, thumbnail, team power, the three mission texts and the earned
 * stars. It then stores the index in nButtonIndex and picks which of the reward, open-condition,
 * ask-opening and insufficient-heart panels to show, using the map's entrance, opening, star and
 * heart checks. Later handlers (game ready, team info, open stage, exit) act on that stored
 * nButtonIndex, so OpenPopup must run before them. Init_Event2x separately toggles the event2x
 * panel and its countdown.
 */
using UnityEngine;

public class SpecialMode_StageInfoPopup : MonoBehaviour {
	/// <summary>
	/// Lit left to right for the number of cleared missions, so star i means at least i+1 missions
	/// are done, not that mission i is done.
	/// </summary>
	public UISprite[] spr_Star = new UISprite[3];
	/// <summary>
	/// Mission rows 0..2 follow clearType indices 0..2 and the m_nClear_1..3 flags; SetClearState
	/// swaps them between the uncleared (001/003) and cleared (002/004) sprite pairs.
	/// </summary>
	public UISprite[] spr_MissionBack = new UISprite[3];
	public UISprite[] spr_MissionBack1 = new UISprite[3];
	public UISprite[] spr_MissionBack2 = new UISprite[3];
	public GameObject[] spr_Clear = new GameObject[3];
    public SpecialModeMap specialModeMap;
    public GameObject teamInfoPanel;
    public GameObject teamExplain_Panel;
	public UILabel label_StageTitle;
	public UILabel label_StageInfo;
	public UILabel label_TeamPower;
	public UILabel label_Mission1;
	public UILabel label_Mission2;
	public UILabel label_Mission3;
    public UILabel label_TeamExplain;
	public UILabel label_Reward;

	public UISprite spr_Thumbnail;
	public GameObject obj_Star_back;

    /// <summary>
    /// Stage index of the popup as last opened; ShowReward, ShowAvengersStage and the click
    /// handlers read it instead of taking an argument.
    /// </summary>
    public int nButtonIndex;

    /// <summary>
    /// Lock overlay; ShowReward shows it for stages that are not yet enterable and hides it for
    /// enterable ones.
    /// </summary>
    public GameObject obj_butLock;
    public UIButton btn_ShowReady;
    public UIButton btn_ShowReward;

    public GameObject showRewardPanel;
    public ItemCardBase rewardItem;
    public GameObject[] rewardItemObject;

    public GameObject[] rewardItems;
    public UILabel[] rewardItemsName;
    public UILabel showRewardItemExplanation;
    public UILabel showRewardItemClear;
    public static float RI_leftTop_X = 123;
    public static float RI_leftTop_Y = 48;
    public static float RI_Gap_X = 125;
    public static float RI_Gap_Y = -168;


    /// <summary>
    /// Panel for the stage's entrance condition text, filled by ShowOpenCondition or, with a heart
    /// message, by ShowAvengersStage.
    /// </summary>
    public GameObject showOpenConditionPanel;
    public UILabel label_OpenStageTitle;
    public UILabel label_OpenStageExplanation;

    /// <summary>
    /// Panel asking to open a locked stage, shared by ShowAskOpening, ShowInsufficientHeart and
    /// ShowAvengersStage; btn_OpenStage inside it leads to onClick_OpenStage.
    /// </summary>
    public GameObject showAskOpenStagePanel;
    public UILabel label_OpenCondition;
	public UILabel label_OpenCount;
	public UILabel label_OpenCountBack;
    public UIButton btn_OpenStage;

    /// <summary>
    /// One label per stage grade; at the end of OpenPopup exactly one is shown when the stage is
    /// not yet enterable, and none otherwise.
    /// </summary>
    public UILabel[] lb_StageGrade;
    public UISprite spr_StageGrade;
    public UISprite spr_StageGrade2;
	public GameObject event2x_Panel;
	public UILabel label_remainTime;
	public UISprite[] spr_event2x;
	/// <summary>
	/// True while the shown stage is in the buff list and the countdown label should still be
	/// written; cleared once the buff day has passed.
	/// </summary>
	bool bEvent2x;
	
	
	Vector3 randomItemMovePriceBasePos = Vector3.zero;

	// Use this for initialization
	void Awake () {
		// Hidden before any popup opens; nothing in this class shows it again.
		btn_ShowReady.gameObject.SetActive(false);
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The panel and flag are reset first so a previous stage's state does not carry over, then
	/// turned on only if buttonIndex appears in m_cBuffStageInfo. The countdown is written once at
	/// the end.
	/// </summary>
	public void Init_Event2x(int buttonIndex) {
		event2x_Panel.SetActive(false);
				
		bEvent2x = false;
		
		foreach(int i in GameManager.Instance.m_cBuffStageInfo) {
			if(buttonIndex == i) {
				event2x_Panel.SetActive(true);
				bEvent2x = true;
				break;
			}
		}
		UpdateEventTime();
	}
	
	void UpdateEventTime() {
		if (bEvent2x) {
			System.DateTime nowDt = GameManager.Instance.GetDateTimeNow();
			
			// Remaining time runs to one minute past midnight: at 22:30:15 it is 24:01:00 minus
			// 22:30:15 = 1:30:45, shown as "01:30" because TotalHours is truncated and seconds are
			// dropped.
			System.TimeSpan ts = new System.TimeSpan(24, 1, 0) - new System.TimeSpan(nowDt.Hour, nowDt.Minute, nowDt.Second);
			
			string timeString = string.Format("{0:D2}:{1:D2}", Mathf.Max(0, (int)ts.TotalHours), Mathf.Max(0, ts.Minutes));
			label_remainTime.text = timeString;
			
			// Once the day of gotBuffTime differs from today, later calls stop writing the label;
			// the panel itself is left as it is.
			if(GameManager.Instance.gotBuffTime.Day != GameManager.Instance.GetDateTimeNow().Day)
				bEvent2x = false;
		}
	}

    public void OpenPopup(int buttonIndex) {
        // Cleared here because ShowReward leaves the text untouched when there is no reward item
        // or its record is missing.
        showRewardItemExplanation.text = string.Empty;
        // Init_Star resets stars and mission rows first, since SetClearState changes nothing for a
        // stage without a clear record.
        Init_Star();

        SoundManager.Instance.PlaySound(1000, 0f, 1f);

        GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(buttonIndex);
        if (sData != null) {
            label_StageTitle.text = string.Format("{0}", sData.stageName);
            label_StageInfo.text = string.Format("{0}", sData.stageExplain);
            // The team explanation repeats the stage text above the team text, separated by a
            // blank line; its panel starts hidden on every open.
            label_TeamExplain.text = string.Format("{0}\n\n{1}", sData.stageExplain, sData.teamExplain);

            teamExplain_Panel.gameObject.SetActive(false);
            // The thumbnail atlas is loaded per stage from a prefab under DynamicETC named by the
            // stage table, then the sprite is picked inside it.
            string aName = "Graphic/UI/DynamicLoad/DynamicETC/" + sData.stageAtalsName;
            GameObject atlasObject = Resource.Load<GameObject>(aName);
            UIAtlas atlas = atlasObject.GetComponent<UIAtlas>();
            spr_Thumbnail.atlas = atlas;
            spr_Thumbnail.spriteName = sData.statgeThumbnail;
            
            GameManager.SpecialStageTeam teamData = GameManager.Instance.GetSpecialStageTeamTable(sData.teamNumber);
            // Power comes from the team table entry referenced by teamNumber and is truncated to
            // an int for display.
            label_TeamPower.text = string.Format("{0}", (int)GameManager.Instance.GetTeamPower(teamData));

            GameManager.SpecialStage stageStep = GameManager.Instance.GetSpecialStageTable(GameManager.Instance.specialModeStageIndex.v);
            // Each mission label is built from clearType[0..2] by GetClearTypeString.
            label_Mission1.text = GetClearTypeString(sData, 0);
            label_Mission2.text = GetClearTypeString(sData, 1);
            label_Mission3.text = GetClearTypeString(sData, 2);

            // The mission rows are recoloured first; the loop then lights spr_Star[0] up to
            // spr_Star[clearCount-1], so two clears light the first two stars.
            SetClearState(buttonIndex);
            int clearCount = GetClearCount(buttonIndex);
            for (int i = 0; i < clearCount; i++)
                spr_Star[i].gameObject.SetActive(true);
            obj_Star_back.SetActive(true);

            // With all three missions cleared, the clear label is enlarged from 18 to 25 and shows
            // localized text 2820 with its own colour tag; otherwise it shows text 2819.
            if (clearCount >= 3) {
                showRewardItemClear.transform.localScale = new Vector3(25f, 25f, 1f);
                showRewardItemClear.text = string.Format(
                "[fdff6d]{0}", 
                GameManager.Instance.GetLocalizationSystemTxt(2820));
            }

            else {
                showRewardItemClear.transform.localScale = new Vector3(18f, 18f, 1f);
                showRewardItemClear.text = string.Format(
                "[a1dd02]{0}", 
                GameManager.Instance.GetLocalizationSystemTxt(2819));
            }
                
            GameManager.SpecialModeRewardTable rewardItemData = GameManager.Instance.GetSpecialModeRewardTable(sData.stageNumber);

        }

        // Must be stored before the branch below, since ShowReward looks up the stage through
        // nButtonIndex rather than through an argument.
        nButtonIndex = buttonIndex;

        bool bOpened = false;

        // Already enterable: every info panel is hidden and ShowReward(false) also hides the lock
        // overlay.
        if (specialModeMap.IsAbleToEntrance(buttonIndex)) {
            ShowOpenCondition(false);
            ShowAskOpening(false);
            ShowReward(false, true);
            bOpened = true;
        }
        else {
            // The stage still has to be opened; the ask-opening panel appears only when the
            // previous stage is cleared and IsAbleToOpen passes.
            if (specialModeMap.IsNeedToOpenStage(buttonIndex)) {

                if (specialModeMap.IsClearedPrevStage(buttonIndex)
                    && specialModeMap.IsAbleToOpen(buttonIndex)) {

                    ShowReward(true);
                    //information(보상, 입장조건, 개방문의) -> (보상, 개방문의) 의 케이스
                    ShowOpenCondition(false);//판을 보여주지않음.
                    ShowAskOpening(true, buttonIndex);

                }
                //이전 스테이지 클리어하지 않음. 

                else {

                    ShowReward(true);
                    // Previous stage cleared with enough stars but too few hearts: the ask panel
                    // is reused with a disabled open button. Every other failure falls back to the
                    // entrance condition text.
                    if (specialModeMap.IsClearedPrevStage(buttonIndex)
                    && !specialModeMap.IsSufficientHeart(buttonIndex)
                    && specialModeMap.IsSufficientStar(buttonIndex)) {
                       
                        ShowOpenCondition(false);
                        ShowInsufficientHeart(true, buttonIndex);
                    }
                    else {
                        ShowOpenCondition(true, buttonIndex);
                        ShowAskOpening(false);
                    }
                }
            }

            else {
                // Not openable from here: the reward and the stage's entrance condition text are
                // shown.
                ShowReward(true);

                ShowOpenCondition(true, buttonIndex);
                ShowAskOpening(false);
            }

        }

        // All grade labels are hidden first so that only the one picked below stays on.
        lb_StageGrade[0].gameObject.SetActive(false);
        lb_StageGrade[1].gameObject.SetActive(false);
        lb_StageGrade[2].gameObject.SetActive(false);

        if (bOpened) {
            spr_StageGrade.gameObject.SetActive(false);
            spr_StageGrade2.gameObject.SetActive(false);
        }
        else {
            // Checked in order, so a stage numbered above 10000 gets grade 3 even when it also
            // needs heart points; grade 2 means a heart cost, grade 1 neither.
            if (sData.stageNumber > 10000) {
                spr_StageGrade.spriteName = "Popup_Special_img_border_stage_003";
                spr_StageGrade2.spriteName = "Popup_Special_icon_stage_003";
                lb_StageGrade[2].gameObject.SetActive(true);
            }
            else if (sData.needHeartPoint > 0) {
                spr_StageGrade.spriteName = "Popup_Special_img_border_stage_002";
                spr_StageGrade2.spriteName = "Popup_Special_icon_stage_002";
                lb_StageGrade[1].gameObject.SetActive(true);
            }
            else {
                spr_StageGrade.spriteName = "Popup_Special_img_border_stage_001";
                spr_StageGrade2.spriteName = "Popup_Special_icon_stage_001";
                lb_StageGrade[0].gameObject.SetActive(true);
            }
            spr_StageGrade.gameObject.SetActive(true);
            spr_StageGrade2.gameObject.SetActive(true);
        }

        // The popup is made visible only after every panel has been set.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Takes the same path as the exit button, including the top bar reset.
    /// </summary>
    public void ClosePopup() {
        onClick_Exit();
    }

	/// <summary>
	/// Counts the m_nClear flags equal to 1 for the stage, giving 0 to 3; a stage with no clear
	/// record counts 0.
	/// </summary>
	public int GetClearCount(int index) {
		int nRtn = 0 ;
		ChaGuPacketLib.PktStruct.StageClearInfo scinfo;
		if (GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(index, out scinfo)) {
			if (scinfo.m_nClear_1 == 1) nRtn ++;
			if (scinfo.m_nClear_2 == 1) nRtn ++;
			if (scinfo.m_nClear_3 == 1) nRtn ++;
		}
		return nRtn;
	}


	/// <summary>
	/// For each of the three missions, sets the cleared or uncleared backgrounds and the clear mark
	/// from m_nClear_1..3. With no clear record nothing changes, which relies on Init_Star having
	/// reset the rows.
	/// </summary>
	private void SetClearState(int index) {
        //스페셜 클리어 정보.
        ChaGuPacketLib.PktStruct.StageClearInfo scinfo;
        if (GameManager.Instance.m_specialStageClearInfoMap.TryGetValue(index, out scinfo)) {
			if (scinfo.m_nClear_1 == 1) {
				spr_MissionBack[0].spriteName = "Popup_Special_img_mission_back_002";
				spr_MissionBack1[0].spriteName = "Popup_Special_img_mission_back_004";
				spr_MissionBack2[0].spriteName = "Popup_Special_img_mission_back_004";
				spr_Clear[0].SetActive(true);
			}
			else {
				spr_MissionBack[0].spriteName = "Popup_Special_img_mission_back_001";
				spr_MissionBack1[0].spriteName = "Popup_Special_img_mission_back_003";
				spr_MissionBack2[0].spriteName = "Popup_Special_img_mission_back_003";
				spr_Clear[0].SetActive(false);
			}
			if (scinfo.m_nClear_2 == 1) {
				spr_MissionBack[1].spriteName = "Popup_Special_img_mission_back_002";
				spr_MissionBack1[1].spriteName = "Popup_Special_img_mission_back_004";
				spr_MissionBack2[1].spriteName = "Popup_Special_img_mission_back_004";
				spr_Clear[1].SetActive(true);
			}
			else {
				spr_MissionBack[1].spriteName = "Popup_Special_img_mission_back_001";
				spr_MissionBack1[1].spriteName = "Popup_Special_img_mission_back_003";
				spr_MissionBack2[1].spriteName = "Popup_Special_img_mission_back_003";
				spr_Clear[1].SetActive(false);
			}
			if (scinfo.m_nClear_3 == 1) {
				spr_MissionBack[2].spriteName = "Popup_Special_img_mission_back_002";
				spr_MissionBack1[2].spriteName = "Popup_Special_img_mission_back_004";
				spr_MissionBack2[2].spriteName = "Popup_Special_img_mission_back_004";
				spr_Clear[2].SetActive(true);
			}
			else {
				spr_MissionBack[2].spriteName = "Popup_Special_img_mission_back_001";
				spr_MissionBack1[2].spriteName = "Popup_Special_img_mission_back_003";
				spr_MissionBack2[2].spriteName = "Popup_Special_img_mission_back_003";
				spr_Clear[2].SetActive(false);
			}
		}
	}

    /// <summary>
    /// Builds the text of mission index 0..2 by formatting the mission table's explain template;
    /// any index outside that range gives an empty string.
    /// </summary>
    public static string GetClearTypeString(GameManager.SpecialStage stageTable, int index) {
        if (index < 0 || index >= 3)
            return string.Empty;

        GameManager.SpecialStageMission data = GameManager.Instance.GetSpecialStageMissionTable(stageTable.clearType[index]);
        string result = string.Empty;

        // Type 10 fills the template with clearValue and a list of potential names. Each of the
        // three slots takes the name of the first PotentialTable met while enumerating whose
        // specialMissionType matches that slot's value.
        if (stageTable.clearType[index] == 10) {
            //특성 미션 타입.
            string potentialName1 = string.Empty, potentialName2 = string.Empty, potentialName3 = string.Empty;
            foreach (var pnode in GameManager.Instance.PotentialTableMap) {
                var ptable = pnode.Value as GameManager.PotentialTable;
                if (ptable != null) {
                    if (potentialName1 == string.Empty && ptable.specialMissionType == stageTable.clearPotential1[index])
                        potentialName1 = ptable.name;
                    if (potentialName2 == string.Empty && ptable.specialMissionType == stageTable.clearPotential2[index])
                        potentialName2 = ptable.name;
                    if (potentialName3 == string.Empty && ptable.specialMissionType == stageTable.clearPotential3[index])
                        potentialName3 = ptable.name;
                }
            }

            // Non-empty names are joined with ", " in slot order and empty slots are skipped:
            // names A, none and C give "A, C".
            string fullPotentialName = string.Empty;
            if (potentialName1 != string.Empty) {
                if (fullPotentialName == string.Empty)
                    fullPotentialName = potentialName1;
                else
                    fullPotentialName = fullPotentialName + ", " + potentialName1;
            }
            if (potentialName2 != string.Empty) {
                if (fullPotentialName == string.Empty)
                    fullPotentialName = potentialName2;
                else
                    fullPotentialName = fullPotentialName + ", " + potentialName2;
            }
            if (potentialName3 != string.Empty) {
                if (fullPotentialName == string.Empty)
                    fullPotentialName = potentialName3;
                else
                    fullPotentialName = fullPotentialName + ", " + potentialName3;
            }

            result = string.Format(data.explain, stageTable.clearValue[index], fullPotentialName);
        } else if (stageTable.clearType[index] == 12) {
            //마스크 미션 타입.
            GameManager.ItemMaskCard data2 = GameManager.Instance.GetItemMaskCard(stageTable.clearValue[index]);
            // Type 12 treats clearValue as a mask card code and shows that card's name instead of
            // the number.
            result = string.Format(data.explain, data2.name);
        } else {
            // Every other type fills the template's first placeholder with clearValue alone.
            result = string.Format(data.explain, stageTable.clearValue[index]);
        }

        return result;
    }


	/// <summary>
	/// Resets the pending gold and cash additions both on the top bar and in the map before hiding,
	/// so the next popup starts from zero.
	/// </summary>
	private void onClick_Exit() {

        GameManager.Instance.SetTopBarAddGold(0);
        GameManager.Instance.SetTopBarAddCash(0);
        GameManager.Instance.UpdateTopBar();

		specialModeMap.addGoldValue = 0;
		specialModeMap.addCashValue = 0;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Used as the callback of the no-ticket message: closes this popup, opens ticket charging,
    /// then closes the map's normal popup.
    /// </summary>
    public void OpenTicketChage() {
        ClosePopup();
        specialModeMap.OnClick_TicKetChage();
        specialModeMap.normalPopup.ClosePopup();
    }
    /// <summary>
    /// Same idea as OpenTicketChage, but leads to the map's FaceBook request popup; used when
    /// SpecialModeTicketLimit is 3 or more.
    /// </summary>
    public void OpenFaceBookRequestPopup() {
        ClosePopup();
        specialModeMap.normalPopup.ClosePopup();
        specialModeMap.Click_OpenFaceBookRequestPopup();
    }

    /// <summary>
    /// Entry checks run in order: tickets first, then inventory space. Only when both pass is the
    /// popup hidden and GameReady started for nButtonIndex.
    /// </summary>
    private void onClick_GameReady() {

        if (GameManager.Instance.mySpecialModeTicket.v < 1) {
            // Out of tickets: with SpecialModeTicketLimit at 3 or more, the message's button leads
            // to the request popup; otherwise it leads to ticket charging.
            if (GameManager.Instance.SpecialModeTicketLimit >= 3)
                specialModeMap.OpenNormalPopup(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(2714), (button) => {
                    OpenFaceBookRequestPopup();
                });
            else
                specialModeMap.OpenNormalPopup(string.Empty, GameManager.Instance.GetLocalizationSystemTxt(2722), (button) => {
                    OpenTicketChage();
                });

        }
        else if (GameManager.Instance.IsFullInventory()) {
            // A full inventory blocks entry with localized message 22.
            specialModeMap.OpenNormalPopup(GameManager.Instance.GetLocalizationSystemTxt(22));
        }
        else {
            gameObject.SetActive(false);
            specialModeMap.GameReady(nButtonIndex);
        }
    }

    private void onClick_TeamInfo() {
        // Opens the opposing team view for the stage stored by OpenPopup.
        specialModeMap.OpenVsTeamInfo(nButtonIndex);
    }

    //적용완료.
    public void Init_Star() {
        // Returns all three stars, clear marks and mission backgrounds to the uncleared look that
        // SetClearState would set for a stage with no clears.
        for (int i = 0; i < 3; ++i) {
            spr_Star[i].gameObject.SetActive(false);
            spr_Clear[i].gameObject.SetActive(false);
			spr_MissionBack[i].spriteName = "Popup_Special_img_mission_back_001";
			spr_MissionBack1[i].spriteName = "Popup_Special_img_mission_back_003";
			spr_MissionBack2[i].spriteName = "Popup_Special_img_mission_back_003";
        }
		
		obj_Star_back.SetActive(false);
    }
    public void Set_Title(string title) {

    }
    public void Set_Emblem(int emblem) {

    }
    public void Set_StageInformation(string info) {

    }
    public void Set_Mission(int index, string mission) {

    }
    public void Set_TeamPower(int power) {

    }
    //적용완료.
    public void UpdateTopBarMenu() {

    }

    private void onClick_TeamInfoPlus() {
        // The team explanation panel is opened here and closed by onClick_TeamExplainClose;
        // OpenPopup also hides it on every open.
        teamExplain_Panel.gameObject.SetActive(true);
    }
	
	
    private void onClick_TeamExplainClose() {
        teamExplain_Panel.gameObject.SetActive(false);
    }



    private void onClick_TeamManagement() {
        //팀 편성을 하고 다시 돌아와야 한다.
        GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_MANAGING);
        SceneManager.Instance.LoadLevel("TeamManaging");
    }


    private void onClick_ShowReady() {

    }

    private void onClick_ShowReward() {
        
    }




    /// <summary>
    /// Shows or hides the lock overlay, then describes only the first reward item. A code of 0 or
    /// less leaves the explanation untouched. Uniform and shoes rewards list each positive ability;
    /// other item types set an empty explanation. A missing item record returns early, keeping the
    /// text OpenPopup cleared.
    /// </summary>
    private void ShowReward(bool bShow, bool bOpened = false) {
        obj_butLock.SetActive(bShow);
        GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(nButtonIndex);

        if (sData.rewardItems[0] > 0) {
            rewardItem.MakeCard(sData.rewardItems[0]);
            GameManager.BaseItemCard.ITEM_TYPE itemType = GameManager.BaseItemCard.GetItemTypeByItemCode(sData.rewardItems[0]);
            string itemExplanation = string.Empty;
            switch (itemType) {
                    case GameManager.BaseItemCard.ITEM_TYPE.UNIFORM:
                        GameManager.ItemUniformCard itemUniformData = GameManager.Instance.GetItemUniformCard(sData.rewardItems[0]);
                        if (itemUniformData == null)
                            return;
                        
                        // The trailing newline plus the one in each format leaves a blank line
                        // before the abilities: explain "X" with catch 2 gives "X", an empty line,
                        // then the catch label followed by "+2".
                        itemExplanation = itemUniformData.explain + "\n";
                        if (itemUniformData.catchAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1506), itemUniformData.catchAbility);
                        if (itemUniformData.defensiveAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1511), itemUniformData.defensiveAbility);
                        if (itemUniformData.dribbleAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1507), itemUniformData.dribbleAbility);
                        if (itemUniformData.passingAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1510), itemUniformData.passingAbility);
                        if (itemUniformData.shootAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1509), itemUniformData.shootAbility);
                        if (itemUniformData.speedAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1512), itemUniformData.speedAbility);
                        if (itemUniformData.staminaAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1508), itemUniformData.staminaAbility);
                        break;
                    case GameManager.BaseItemCard.ITEM_TYPE.SHOES:
                        GameManager.ItemShoesCard itemShoesData = GameManager.Instance.GetItemShoesCard(sData.rewardItems[0]);
                        if (itemShoesData == null)
                            return;

                        itemExplanation = itemShoesData.explanation + "\n";
                        if (itemShoesData.catchAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1506), itemShoesData.catchAbility);
                        if (itemShoesData.defensiveAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1511), itemShoesData.defensiveAbility);
                        if (itemShoesData.dribbleAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1507), itemShoesData.dribbleAbility);
                        if (itemShoesData.passingAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1510), itemShoesData.passingAbility);
                        if (itemShoesData.shootAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1509), itemShoesData.shootAbility);
                        if (itemShoesData.speedAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1512), itemShoesData.speedAbility);
                        if (itemShoesData.staminaAbility > 0f)
                            itemExplanation = string.Format("{0}\n{1}+{2}", itemExplanation, GameManager.Instance.GetLocalizationSystemTxt(1508), itemShoesData.staminaAbility);
                        break;
            }
            Set_ItemExplanation(itemExplanation);
        }
    }

    /// <summary>
    /// Showing fills the explanation from the stage's entrance text and blanks the title; hiding
    /// clears both labels.
    /// </summary>
    public void ShowOpenCondition(bool bShow, int stageIndex = 0) {
        if (bShow) {
            showOpenConditionPanel.SetActive(true);
            // A missing stage record still shows the panel, but leaves its labels as they were.
            GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(stageIndex);
            if (sData != null) {
                label_OpenStageTitle.text = string.Empty;
                label_OpenStageExplanation.text = string.Format("{0}", sData.entrance);
            }
        }
            
        else {
            showOpenConditionPanel.SetActive(false);
            label_OpenStageTitle.text = string.Empty;
            label_OpenStageExplanation.text = string.Empty;
        }
    }

    /// <summary>
    /// Shows the player's stars against needMissionStar and decides whether the open button
    /// appears. The button stays hidden unless the stars suffice and mySocialCount covers
    /// needHeartPoint.
    /// </summary>
    public void ShowAskOpening(bool bShow, int stageIndex = 0) {
        if (bShow) {
            showAskOpenStagePanel.SetActive(true);
            // Hidden by default so that it only appears in the branch where both requirements are
            // met.
            btn_OpenStage.gameObject.SetActive(false);

            GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(stageIndex);
            // The star total across all stages, from the map, is what needMissionStar is compared
            // against.
            int myStar = specialModeMap.GetAllStarCount();
			label_OpenCount.text = string.Format("{0}", myStar);
			label_OpenCountBack.text = string.Format("{0}", sData.needMissionStar);

			// With 24 stars against 30 needed, text 2732 is formatted with the missing 6, and the
			// heart check is skipped.
			if (sData.needMissionStar > myStar) {
				// 스타량이 부족하다.
				label_OpenCondition.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2732), sData.needMissionStar - myStar);
			}
			else if (sData.needHeartPoint <= GameManager.Instance.mySocialCount.v) {
				// Both stars and hearts suffice, so the button is shown enabled and its colour
				// refreshed to the active state.
				btn_OpenStage.gameObject.SetActive(true);
				btn_OpenStage.isEnabled = true;
				btn_OpenStage.GetComponent<UIButton>().UpdateColor(true, true);
				
                label_OpenCondition.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2731), sData.needHeartPoint);
            }
            else {
                // Here the stars suffice but the hearts fall short; the message carries the heart
                // deficit, e.g. 5 needed with 2 owned gives 3.
                label_OpenCondition.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2730), sData.needHeartPoint - GameManager.Instance.mySocialCount.v);
            }
        }

        else {
            showAskOpenStagePanel.SetActive(false);
            btn_OpenStage.gameObject.SetActive(false);
            label_OpenCondition.text = string.Empty;
            label_OpenCount.text = string.Empty;
        }
    }

    /// <summary>
    /// Reuses the ask-opening panel, but shows the open button disabled and greyed, with text 2729
    /// naming the required hearts.
    /// </summary>
    public void ShowInsufficientHeart(bool bShow, int stageIndex = 0) {
        if (bShow) {
            GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(stageIndex);

            showAskOpenStagePanel.SetActive(true);
            btn_OpenStage.gameObject.SetActive(true);
            // Shown yet disabled, so the player sees the action without being able to trigger it.
            btn_OpenStage.isEnabled = false;
            btn_OpenStage.GetComponent<UIButton>().UpdateColor(false, true);

            int myStar = specialModeMap.GetAllStarCount();
			label_OpenCount.text = string.Format("{0}", myStar);
			label_OpenCountBack.text = string.Format("{0}", sData.needMissionStar);
			label_OpenCondition.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2729), sData.needHeartPoint);
        }

        else {
            showAskOpenStagePanel.SetActive(false);
            btn_OpenStage.gameObject.SetActive(false);
            label_OpenCondition.text = string.Empty;
            label_OpenCount.text = string.Empty;
        }
    }

    /// <summary>
    /// Uses nButtonIndex, so it depends on OpenPopup having run. With enough hearts, the ask panel
    /// is shown with an active open button. Otherwise the heart requirement goes into the
    /// open-condition panel, the lock overlay is hidden and the button is shown disabled.
    /// </summary>
    public void ShowAvengersStage() {
        GameManager.SpecialStage sData = GameManager.Instance.GetSpecialStageTable(nButtonIndex);
        if (sData.needHeartPoint <= GameManager.Instance.mySocialCount.v) {
            showAskOpenStagePanel.SetActive(true);
            label_OpenCondition.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2729), sData.needHeartPoint);
			label_OpenCount.text = string.Format("{0}", specialModeMap.GetAllStarCount());
			label_OpenCountBack.text = string.Format("{0}", sData.needMissionStar);
            btn_OpenStage.gameObject.SetActive(true);
            btn_OpenStage.isEnabled = true;
            btn_OpenStage.GetComponent<UIButton>().UpdateColor(true, true);
            showOpenConditionPanel.SetActive(false);
        }
        else {
            obj_butLock.SetActive(false);
            showOpenConditionPanel.SetActive(true);
            label_OpenStageTitle.text = string.Empty;
            label_OpenStageExplanation.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(2728), sData.needHeartPoint);
            showAskOpenStagePanel.SetActive(false);
            btn_OpenStage.gameObject.SetActive(true);
            btn_OpenStage.isEnabled = false;
            btn_OpenStage.GetComponent<UIButton>().UpdateColor(false, true);
        }
    }

    /// <summary>
    /// The button is greyed before the map's StageOpen runs for the stored stage; isEnabled itself
    /// is left unchanged.
    /// </summary>
    public void onClick_OpenStage() {
        btn_OpenStage.GetComponent<UIButton>().UpdateColor(false, true);
        specialModeMap.StageOpen(nButtonIndex);
    }


    public void Set_ItemExplanation(string explanation) {

        // Written by ShowReward and cleared at the start of OpenPopup.
        showRewardItemExplanation.text = explanation;

    }
}
