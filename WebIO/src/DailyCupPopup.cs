/*
 * Drives the daily cup popup: a seven-day row of reward cards with today highlighted, a choice of
 * three difficulties, and a button that launches today's cup. SetDailyCup opens the popup, checks
 * which difficulties are unlocked, and then draws the day row, the selected level and today's star
 * count. The shared DailyCupInfo row is reloaded from act table 101 for the current level by
 * SetDailyCupTrophyChange and SetDailyCupRewardCard. SetMissionClear and ClickDailyCup read that
 * row afterwards, so a level change must run those loaders first. TodayCheck numbers today as 1
 * (Sunday) through 7 (Saturday), and that number minus one is used as an array index.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyCupPopup : MonoBehaviour {
	
	#region Widget & Variable
	/// <summary>
	/// Per-difficulty label, cover, check mark and collider; index 0 is easy, 1 normal and 2 hard,
	/// which is the level minus one.
	/// </summary>
	public UILabel[] DailyCupLevel = new UILabel[3];
	public GameObject[] DailyCupLevelCoverObj = new GameObject[3];
	public GameObject[] DailyCupLevelCheck = new GameObject[3];
	public UILabel Daily;
	public BoxCollider[] DailyCupLevelBoxCollider = new BoxCollider[3];
	public UILabel DailyCupInfoLabel;
	
	/// <summary>
	/// One label and cover per weekday slot, index 0 for Sunday through 6 for Saturday, as numbered
	/// by TodayCheck.
	/// </summary>
	public UILabel[] CardDaily = new UILabel[7];
	public GameObject[] CardDailyCoverObj = new GameObject[7];
	private  System.DateTime today;
	private System.DayOfWeek dayOfWeek;
	
    public GameObject[] cardObject = new GameObject[7];
    public CardBaseGlobal[] cardBaseClass = new CardBaseGlobal[7];
	public GameObject[] cardEffect = new GameObject[7];
	
	public GameObject CreateDailyCupPopup;
	/// <summary>
	/// Selected difficulty, 1 to 3; it picks which row of act table 101 is loaded into
	/// DailyCupInfo.
	/// </summary>
	private int Cuplevel = 1;
	private int maxLevel = 3;
	private int maxDay = 7;
	public UISprite[] DailyCupSprite = new UISprite[2];
	/// <summary>
	/// Daily cup act row for the current difficulty; its cupindex array holds one cup per weekday
	/// slot.
	/// </summary>
	GameManager.CupActInfo DailyCupInfo;
	
	public GameObject[] DailyMissionClear = new GameObject[3];
	WideUseCardDetailPopup WideUseCardDetailPopup_Panel;
	
	#endregion

	#region AfterInspectorFunc
	// Use this for initialization
	void Start () {
		DailyCupLevel[0].text = GameManager.Instance.GetLocalizationSystemTxt( 821 );
		DailyCupLevel[1].text = GameManager.Instance.GetLocalizationSystemTxt( 822 );
		DailyCupLevel[2].text = GameManager.Instance.GetLocalizationSystemTxt( 823 );
		DailyCupInfoLabel.text = GameManager.Instance.GetLocalizationSystemTxt( 854 );
		dayOfWeek = GameManager.Instance.GetDateTimeNow().DayOfWeek;
		today = System.DateTime.Today;
		// Preloads DailyCupInfo for the initial level 1, so the row is filled before any level has
		// been chosen.
		GameManager.Instance.GetCupActInfoTable( 101, Cuplevel, out DailyCupInfo);
	}
	
	// Update is called once per frame
	void Update () {
	}
	#endregion
	
	public void SetDailyCup() // 메인화면 초기화
	{
		// Restores the last difficulty saved by ClickDailyCup. An unset key falls back to level 1.
		Cuplevel = PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel, 1 );
		gameObject.SetActive(true);
		DailyCupLevelOpenCheck();
		today = System.DateTime.Today;
		SetDailyCupDay(today);
		SetDailyCupLevel(Cuplevel);
		SetMissionClear(today, Cuplevel);
	}	
	
	/// <summary>
	/// Unlock flags, index 0 for normal and 1 for hard; they start false and change only when the
	/// matching clear list is non-empty.
	/// </summary>
	private bool[] isDailyCupLevel = new bool[2];
	public GameObject[] DailyCupOpenTooltip = new GameObject[2];
	/// <summary>
	/// Unlocks normal when every cup listed in act row (4, 2) is matched in the normal-mode clear
	/// list and aMatchCount is at least 100; hard uses row (6, 3), the hard-mode clear list and
	/// 200.
	/// </summary>
	private void DailyCupLevelOpenCheck()
	{
		GameManager.CupActInfo temp;
		GameManager.Instance.GetCupActInfoTable( 4, 2, out temp);
		
		if(GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
		{
			int count = 0;
			int listcount = 0;
			// The list length is the position of the first 65535 entry among the first ten; if
			// none is found, listcount stays 0, no cup is compared, and only the match count
			// decides.
			for(int i = 0; i < 10; i++)
			{
				if(temp.cupindex[i] == 65535)
				{
					listcount = i;
					break;
				}
			}
			
			for(int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
			{
				for(int j = 0; j < listcount; j++)
				{
					// Each clear entry is turned into a cup index and counted once per listed cup
					// it equals; with three listed cups and clears of exactly those three, count
					// reaches 3 and equals listcount.
					if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == temp.cupindex[j])
					{
						count++;
					}
				}
			}
			
			if(listcount == count && GameManager.Instance.aMatchCount >= 100)
			{
				DailyCupLevelCoverObj[1].SetActive(false);
				isDailyCupLevel[0] = true;
				// The stored flag makes the unlock effect play only on the first unlock; later
				// calls just remove the cover.
				if(PlayerPrefs.GetInt( GameManager.Instance.DailyCupNormalOpen ) != 1)
				{
					PlayerPrefs.SetInt( GameManager.Instance.DailyCupNormalOpen, 1);	
					DailyCupLevelOpenEffectObj[0].SetActive(true);
				}
			}
			else
			{
				isDailyCupLevel[0] = false;
			}
		}
		
		
		GameManager.CupActInfo temp2;
		GameManager.Instance.GetCupActInfoTable( 6, 3, out temp2);
		if(GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
		{
			int count = 0;
			int listcount = 0;
			for(int i = 0; i < 10; i++)
			{
				if(temp2.cupindex[i] == 65535)
				{
					listcount = i;
					break;
				}
			}
			
			for(int i = 0; i <GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
			{
				for(int j = 0; j < listcount; j++)
				{
					if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == temp2.cupindex[j])
					{
						count++;
					}
				}
			}
		
			if(listcount == count && GameManager.Instance.aMatchCount >= 200)
			{
				DailyCupLevelCoverObj[2].SetActive(false);
				isDailyCupLevel[1] = true;
				if(PlayerPrefs.GetInt( GameManager.Instance.DailyCupHardOpen ) != 1)
				{
					PlayerPrefs.SetInt( GameManager.Instance.DailyCupHardOpen, 1);	
					DailyCupLevelOpenEffectObj[1].SetActive(true);
				}
			}
			else
			{
				isDailyCupLevel[1] = false;
			}
		}
		// The UIButtonScale on the Normal child beside each tooltip is enabled only while that
		// level is unlocked.
		DailyCupOpenTooltip[0].transform.parent.FindChild("Normal").GetComponent<UIButtonScale>().enabled = isDailyCupLevel[0];
		DailyCupOpenTooltip[1].transform.parent.FindChild("Normal").GetComponent<UIButtonScale>().enabled = isDailyCupLevel[1];
	}
	/// <summary>
	/// Starts today's cup at the selected level: takes today's cup from DailyCupInfo, records its
	/// settings in PlayerPrefs, then opens the create popup.
	/// </summary>
	private void ClickDailyCup()
	{
		int day;
		day = TodayCheck(System.DateTime.Today);
		
		GameManager.CupListTable tempCupListTable;
		// Slot numbers start at 1, so a Wednesday (slot 4) reads cupindex[3].
		GameManager.Instance.GetCupTable( DailyCupInfo.cupindex[day-1], out tempCupListTable);
		GameManager.CupRewardTable pCupRotationTable;
		GameManager.Instance.GetCupRewardTable(tempCupListTable.rewardindex, out pCupRotationTable);
		
		// Written before the search, so the cup index is saved even when no cupMap entry matches.
		PlayerPrefs.SetInt(GameManager.Instance.CupIndex, tempCupListTable.index);
		
		foreach(KeyValuePair<int, GameManager.CupListTable> kvp in GameManager.Instance.cupMap)
		{
			// Only an entry with the same index, the selected difficulty and the daily group
			// writes the full set of cup settings; the loop stops at the first such entry.
			if(kvp.Value.index == tempCupListTable.index && kvp.Value.difficulty == Cuplevel && kvp.Value.group == DailyCupInfo.group)
			{
				GameManager.Instance.GetCupTable( kvp.Value.index, out tempCupListTable);
				PlayerPrefs.SetInt(GameManager.Instance.Act, PlayerPrefs.GetInt(GameManager.Instance.CupAct) );
				PlayerPrefs.SetInt(GameManager.Instance.DailyCupAct, DailyCupInfo.actnum );
				PlayerPrefs.SetInt(GameManager.Instance.CupIndex, tempCupListTable.index);
				PlayerPrefs.SetInt(GameManager.Instance.CupType, tempCupListTable.group);
				PlayerPrefs.SetInt(GameManager.Instance.CupAuto, 0);
				CupLeagueManager.Instance.CupLeagueLevel = tempCupListTable.difficulty;
				// This saved difficulty is what SetDailyCup restores the next time the popup
				// opens.
				PlayerPrefs.SetInt(GameManager.Instance.DailyCupLevel, tempCupListTable.difficulty);
				PlayerPrefs.SetInt(GameManager.Instance.CupStage, tempCupListTable.stage);
				break;
			}
		}
		
		CreateDailyCupPopup.SetActive(true);
		// tempCupListTable is still the table looked up from cupindex[day-1]; it is reloaded from
		// cupMap only when a match was found.
		CreateDailyCupPopup.GetComponent<CupLeagueCreatePopup>().group = tempCupListTable.group;
		CreateDailyCupPopup.GetComponent<CupLeagueCreatePopup>().level = Cuplevel;
		CreateDailyCupPopup.GetComponent<CupLeagueCreatePopup>().Set();
	}
	
	public GameObject[] DailyCupLevelOpenEffectObj = new GameObject[2];
	/// <summary>
	/// Hides both unlock effects before closing; because of the one-time flags, they are not shown
	/// again on later opens.
	/// </summary>
	private void ClickClose() // 닫기 버튼
	{
		DailyCupLevelOpenEffectObj[0].SetActive(false);
		DailyCupLevelOpenEffectObj[1].SetActive(false);
		gameObject.SetActive(false);
	}
	
	private void ClickClickDailyCupLevel_Easy() // 쉬움 버튼
	{
		SetDailyCupLevel( 1 );
	}
	private void ClickClickDailyCupLevel_Normal() // 보통 버튼
	{
		// A locked normal level shows its tooltip instead, first hiding the hard tooltip so that
		// only one tooltip is open.
		if(isDailyCupLevel[0])
		{
			SetDailyCupLevel( 2 );
		}
		else
		{
			if(DailyCupOpenTooltip[1].activeSelf)
				DailyCupOpenTooltip[1].SetActive(false);
			DailyCupOpenTooltip[0].GetComponent<ActiveCheck>().OpenPopup(string.Empty, GameManager.Instance.GetLocalizationSystemTxt( 3102 ));
		}
	}
	
	private void ClickClickDailyCupLevel_Hard() // 어려움 버튼
	{
		// A locked hard level shows its own tooltip after hiding the normal one.
		if(isDailyCupLevel[1])
		{
			SetDailyCupLevel( 3 );
		}
		else
		{
			if(DailyCupOpenTooltip[0].activeSelf)
				DailyCupOpenTooltip[0].SetActive(false);
			DailyCupOpenTooltip[1].GetComponent<ActiveCheck>().OpenPopup(string.Empty, GameManager.Instance.GetLocalizationSystemTxt( 3103 ));
		}
	}
	
	
	
	// 난이도 선택 함수
	private void SetDailyCupLevel( int level)
	{
		Cuplevel = level;
		
		// Clears every check mark, then shows the one at level minus one; a level outside 1 to 3
		// leaves all of them hidden.
		for( int i = 0; i < maxLevel; i++)
			DailyCupLevelCheck[i].SetActive(false);
		
		switch(level)
		{
		case 1 :
			DailyCupLevelCheck[level-1].SetActive(true);
			break;
		case 2 :
			DailyCupLevelCheck[level-1].SetActive(true);
			break;
		case 3 :
			DailyCupLevelCheck[level-1].SetActive(true);
			break;
		}
		
		// Order matters: the trophy and card steps reload DailyCupInfo for the new level, and
		// SetMissionClear then reads it to find today's cup.
		SetDailyCupTrophyChange(level);
		SetDailyCupRewardCard(level);
		SetMissionClear( today, Cuplevel );
		
	}
	
	
	// 컵 카드 뿌림
	private void SetDailyCupRewardCard( int level)
	{
		// Reloads DailyCupInfo for this level, then builds one reward card for each of the seven
		// weekday cups from that cup's reward table.
		GameManager.Instance.GetCupActInfoTable( 101, level, out DailyCupInfo);
		
		int day = TodayCheck(System.DateTime.Today);
		for(int i = 0; i < maxDay; i++)
		{
			GameManager.CupListTable tempCupListTable;
			GameManager.Instance.GetCupTable( DailyCupInfo.cupindex[i], out tempCupListTable);
					
			GameManager.CupRewardTable pCupRotationTable;
			GameManager.Instance.GetCupRewardTable(tempCupListTable.rewardindex, out pCupRotationTable);
			
			cardBaseClass[i] = cardObject[i].GetComponent<CardBaseGlobal>();

			cardBaseClass[i].MakePlayerCard( pCupRotationTable.card[8], level, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
		}
	}
	
	/// <summary>
	/// Shows today's stars at the given level: it finds the first entry in that level's clear list
	/// whose cup index equals today's cup and adds up its three clear flags.
	/// </summary>
	private void SetMissionClear(System.DateTime day, int level)
	{
		// Stars are reset first, so a missing entry or an unknown level leaves zero stars.
		SetStar(0);
		
		int dayNum;
		dayNum = TodayCheck(day);
		
		GameManager.CupListTable tempCupListTable;
		GameManager.Instance.GetCupTable( DailyCupInfo.cupindex[dayNum-1], out tempCupListTable);
		
		int i = 0;
		switch(level)
		{
			case 1 :
				if(GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
				{
					for(i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
					{
						if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == tempCupListTable.index)
						{
							int starNum;
							// Each flag adds one star, so flags 1, 0 and 1 give 2 stars.
							starNum = GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1+GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2+GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
							SetStar(starNum);
							break;
						}
					}
				}
				else
				{
					SetStar(0);
				}
				break;
			case 2 :
				if(GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
				{
					for(i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
					{
						if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == tempCupListTable.index)
						{
							int starNum;
							starNum = GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1+GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2+GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
							SetStar(starNum);
							break;
						}
					}
				}
				else
				{
					SetStar(0);
				}				
				break;
			case 3 :
				if(GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
				{
					for(i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
					{
						if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == tempCupListTable.index)
						{
							int starNum;
							starNum = GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1+GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2+GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
							SetStar(starNum);
							break;
						}
					}
				}
				else
				{
					SetStar(0);
				}
				break;
		}
		
	}
	
	/// <summary>
	/// Shows the first stage star objects and hides the rest; values outside 0 to 3 change nothing.
	/// </summary>
	private void SetStar(int stage)
	{
		switch(stage)
		{
		case 0 :
			DailyMissionClear[0].SetActive(false);
			DailyMissionClear[1].SetActive(false);
			DailyMissionClear[2].SetActive(false);
			break;
		case 1 :
			DailyMissionClear[0].SetActive(true);
			DailyMissionClear[1].SetActive(false);
			DailyMissionClear[2].SetActive(false);
			break;	
		case 2 :
			DailyMissionClear[0].SetActive(true);
			DailyMissionClear[1].SetActive(true);
			DailyMissionClear[2].SetActive(false);
			break;	
		case 3 :
			DailyMissionClear[0].SetActive(true);
			DailyMissionClear[1].SetActive(true);
			DailyMissionClear[2].SetActive(true);
			break;				
		}
	}
	
	// 7일짜리 컵 요일 뿌림
	private void SetDailyCupDay( System.DateTime day)
	{
		
		// Resets all seven day labels to dimmed green with covers on and effects off, then shows
		// today's slot in white, uncovered and with its effect active.
		int dayNum;
		dayNum = TodayCheck(day);
			
		for(int i = 0; i < maxDay; i++)
		{
			// Day names come from consecutive localization entries starting at 846, one per slot.
			CardDaily[i].text = GameManager.Instance.GetLocalizationSystemTxt( 846 + i );
			CardDaily[i].color = new Color32( 137, 192, 0, 255);
			CardDailyCoverObj[i].SetActive(true);
			cardEffect[i].SetActive(false);
		}
		CardDaily[dayNum-1].color = new Color32( 255, 255, 255, 255);
		CardDailyCoverObj[dayNum-1].SetActive(false);
		
		// The header takes one localization entry per slot, 839 for slot 1 through 845 for slot 7.
		switch(dayNum)
		{
			case 1:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 839 );
			break;
			case 2:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 840 );
			break;
			case 3:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 841 );
			break;
			case 4:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 842 );
			break;
			case 5:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 843 );
			break;
			case 6:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 844 );
			break;
			case 7:
				Daily.text = GameManager.Instance.GetLocalizationSystemTxt( 845 );
			break;
		}
		
		cardEffect[dayNum-1].SetActive(true);
		
	}
	
	// 트로피 변경
	private void SetDailyCupTrophyChange( int Cuplevel )
	{
		// The parameter hides the Cuplevel field; the call also refreshes the shared DailyCupInfo
		// row before the trophy sprite name is read from it.
		GameManager.Instance.GetCupActInfoTable( 101, Cuplevel, out DailyCupInfo);
		DailyCupSprite[1].spriteName = DailyCupInfo.topcup;		
	}
	
	/// <summary>
	/// Returns a slot from Sunday 1 through Saturday 7. The returned value comes from
	/// GameManager.GetDateTimeNow, which also refreshes the dayOfWeek field; for example, a Friday
	/// there returns 6.
	/// </summary>
	private int TodayCheck( System.DateTime day)
	{
		string todayCompareStr = day.DayOfWeek.ToString();
		int todayInt, DailyCupNumber = 1;
		
		switch( todayCompareStr )
		{
			case "Monday":
				todayInt = 2;
			break;
			case "Tuesday":
				todayInt = 3;
			break;
			case "Wednesday":
				todayInt = 4;
			break;
			case "Thursday":
				todayInt = 5;
			break;
			case "Friday":
				todayInt = 6;
			break;
			case "Saturday":
				todayInt = 7;
			break;
			case "Sunday":
				todayInt = 1;
			break;
			default :
				todayInt = 1;
			break;
		}
		
		dayOfWeek = GameManager.Instance.GetDateTimeNow().DayOfWeek;
		switch(dayOfWeek)
		{
			case System.DayOfWeek.Monday :
				DailyCupNumber = 2;
			break;			
			case System.DayOfWeek.Tuesday :
				DailyCupNumber = 3;
			break;			
			case System.DayOfWeek.Wednesday :
				DailyCupNumber = 4;
			break;			
			case System.DayOfWeek.Thursday :
				DailyCupNumber = 5;
			break;			
			case System.DayOfWeek.Friday :
				DailyCupNumber = 6;
			break;			
			case System.DayOfWeek.Saturday :
				DailyCupNumber = 7;
			break;			
			case System.DayOfWeek.Sunday :
				DailyCupNumber = 1;
			break;
		}		
		
		return DailyCupNumber;
	}
	
    /// <summary>
    /// Opens the detail popup for the reward card whose GameObject name matches the clicked object;
    /// only the first match is handled.
    /// </summary>
    void PlayerCardClicked(GameObject obj)
    {
        for(int i = 0; i < 7; i++)
        {
            if(obj.name == cardBaseClass[i].gameObject.name)
            {
                CardBaseGlobal clickPlayerCard = cardBaseClass[i].GetComponent<CardBaseGlobal>();

                if (clickPlayerCard != null)
                {
                    // The detail popup is built from its prefab on first use, parented under this
                    // popup at local z -650 with unit scale, and reused on later clicks.
                    if (WideUseCardDetailPopup_Panel == null)
                    {
                        GameObject PopupObj = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
                        PopupObj = Instantiate(PopupObj) as GameObject;
                        WideUseCardDetailPopup_Panel = PopupObj.GetComponent<WideUseCardDetailPopup>();

                        WideUseCardDetailPopup_Panel.transform.parent = gameObject.transform;
                        WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0, 0, -650);
                        WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
                        WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
                    }

                    if (WideUseCardDetailPopup_Panel != null)
                    {

                        WideUseCardDetailPopup_Panel.gameObject.SetActive(true);

                        // A card ID is preferred; otherwise the card code is used, and a card with
                        // neither closes the popup again.
                        if(clickPlayerCard.MyID > 0)
						{
							WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(clickPlayerCard.MyID, false);
						}
						else if(clickPlayerCard.MyCode > 0)
						{
							WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(clickPlayerCard.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
						}
						else
						{
							WideUseCardDetailPopup_Panel.gameObject.SetActive(false);	
						}
					}
                    break;
                }
            }
        }
    }
	
}
