/*
 * Evaluates, for the lineup shown on the team screen, the set decks in GameManager's set deck
 * table and records the result for each. It tracks whether each set's rule is met, how many slots
 * count toward it, which set the user has chosen, and whether the manager card matches it.
 * InitializeAllSetDeck counts the nation and club rows and builds the code-to-position tables.
 * After that, UpdateAllSetDeck clears AllSetDeckMap, refills it through the nation, club and basic
 * rule updaters, marks the chosen entry active, reorders the map and tags manager matches. The
 * Check* methods apply the same rules as plain yes/no tests to any slot array and leave the map
 * alone; CheckDeactiveSetDeck and CheckDeactiveBasicSetDeck use them to report whether the chosen
 * set would be lost. The shared state is AllSetDeckMap, together with MaxNation, MaxClub and the
 * two code-index arrays that the best-club and best-nation rules read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//---------------------------------------------------------------------------------------------
//Team의 정보는 원본정보가 아니라 AllPlayerCardMap의 정보를 활용해서 처리하기로 변경/ 활용하는 모든 정보를 플레이어카드 정보로 변경한다.
//---------------------------------------------------------------------------------------------
public class SetDeckManager : MonoBehaviour 
{
	/// <summary>
	/// Keyed by the set deck table's dictionary key. Each value is rebuilt from scratch on every
	/// UpdateAllSetDeck. Sort replaces the dictionary object itself rather than reordering it in
	/// place, so a reference cached before an update points at the old, emptied dictionary
	/// afterwards.
	/// </summary>
	public Dictionary<int, SetDeckData> AllSetDeckMap = new Dictionary<int, SetDeckData>();
	public int FirstSetDeckIndex = -1;
	public int LastSetDeckIndex = -1;


    /// <summary>
    /// Holds the number of nation-type rows in the set deck table. It sizes NationCodeIndex and
    /// every per-nation group array, so it must equal the count the index array was built from.
    /// </summary>
    private int MaxNation = 0;
    /// <summary>
    /// Holds the number of club-type rows in the set deck table. It sizes ClubCodeIndex and every
    /// per-club group array built by the best-club getters.
    /// </summary>
    private int MaxClub = 0;
    /// <summary>
    /// Position k holds the set_code of the k-th club-type row in the table's enumeration order.
    /// The best-club rules collect cards into group k, so a card whose set_club_code appears
    /// nowhere in this array is left out of every group.
    /// </summary>
    private int[] ClubCodeIndex;
    /// <summary>
    /// Position k holds the set_code of the k-th nation-type row. The best-nation getters group
    /// cards by this position, matching on the card's set_nation_code.
    /// </summary>
    private int[] NationCodeIndex;


    /// <summary>
    /// Holds one evaluated set deck for the current lineup. CardCount and arrPlayerCardID depend on
    /// the rule. For plain nation and club sets they are the matching slots. For best-position sets
    /// they are the largest group. For attribute and grade sets they are the qualifying cards.
    /// bEnable is the met/not-met result, while bActive marks only the user's chosen set.
    /// </summary>
    public class SetDeckData
	{
		/// <summary>
		/// Written only by UpdateActiveSetDeckState. It can be true only for the entry whose key
		/// equals TeamManagingMain.ChangeSetDeck, and Sort places that entry first.
		/// </summary>
		public bool bActive;
		/// <summary>
		/// True when the rule is met for the current slots. UpdateActiveSetDeckState drops the
		/// chosen set when this is false, and CheckManagerSetDeck considers only entries where it
		/// is true.
		/// </summary>
		public bool bEnable;
        /// <summary>
        /// Sort uses this to rank sets that are not met. A value of zero puts the entry in the last
        /// tier; in the third tier a larger value moves it earlier.
        /// </summary>
        public int  CardCount;
		public int  DeckType;
		/// <summary>
		/// Set by CheckManagerSetDeck when the manager card's nation or club code equals this
		/// entry's SetCode and the entry is met.
		/// </summary>
		public bool bManager;
		public float ManagerBuffCount;
		/// <summary>
		/// Holds card IDs as boxed long values, not slot indexes. Some updaters leave it as the
		/// constructor's empty list when the rule is not met. The best-position updaters store null
		/// here when no slot qualifies.
		/// </summary>
		public ArrayList arrPlayerCardID;
		/// <summary>
		/// Copied from the table row's set_code. It stays -1 when the row is missing, in the rivals
		/// updater (which never assigns it), and in the single-card updater when no card matches.
		/// </summary>
		public int SetCode;
		/// <summary>
		/// Holds the manager card's nation_set_code or club_set_code while bManager is true, and 0
		/// after CheckManagerSetDeck resets a met entry.
		/// </summary>
		public int SetCodeManager;

		// DeckType 값 (세트 테이블의 set_type): 1 국가, 2 클럽, 4 기본(선수 강화), 5 멀티덱, 6 프리미엄
		public const int TYPE_PLAYER_NATIONAL = 1;
		public const int TYPE_PLAYER_CLUB = 2;
		public const int TYPE_UPGRADE_OBTAIN = 4;
		public const int TYPE_MULTI_SET_DECK = 5;
		public const int TYPE_UPGRADE_PREMIUM = 6;
		

		/// <summary>
		/// The defaults describe a set that is neither met nor chosen: zero cards, an empty ID list
		/// and SetCode -1. DeckType is not assigned here and so starts at 0. Updaters overwrite
		/// only the fields their rule uses, so any field they skip keeps these values.
		/// </summary>
		public SetDeckData()
		{
			bActive = false;
            bEnable = false;
			bManager = false;
			SetCodeManager = 0;
			ManagerBuffCount = 0;
            CardCount = 0;
			
			arrPlayerCardID = new ArrayList();

            SetCode = -1;
		}
    }

	#region Singleton
	private static SetDeckManager _instance = null;
	/// <summary>
	/// Returns the component already in the scene if there is one; otherwise it creates a new
	/// GameObject named SetDeckManager that carries the component. The result is cached in
	/// _instance until OnDestroy clears it.
	/// </summary>
	public static SetDeckManager Instance
	{
		get
		{
			if (_instance == null)
			{
				// FindObjectOfType searches the loaded scene objects, so a manager already placed
				// in the scene is reused and a second one is not created.
				_instance = FindObjectOfType(typeof(SetDeckManager)) as SetDeckManager;
				if (_instance == null)
				{
					_instance = new GameObject("SetDeckManager", typeof(SetDeckManager)).GetComponent<SetDeckManager>();
				}
			}
			return _instance;
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnDestroy() 
	{
		// Clearing the static reference lets the next Instance access find or create a live
		// component, instead of returning the destroyed one.
		_instance = null;
	}
	
	/// <summary>
	/// Must run before the best-club and best-nation rules can be evaluated, because those index
	/// ClubCodeIndex and NationCodeIndex, which are built only here. The counts are taken first
	/// because they size those arrays. The slots actually evaluated are the selection panel's
	/// PlayerCardID, which UpdateAllSetDeck reads itself.
	/// </summary>
	public void InitializeAllSetDeck(long[] playerCardID)
	{
		AllSetDeckMap.Clear();

        // Resetting before counting makes a repeated call rebuild the totals from the table,
        // instead of adding to the totals from the previous call.
        MaxNation = 0;
        MaxClub = 0;

        //동적으로 만들어지는 세트덱의 갯수를 파악한다
        foreach (KeyValuePair<int, object> item in GameManager.Instance.SetDeckTableMap)
        {
            // The as cast expects every table value to be a SetDeckTable. Any other value type
            // becomes null, and reading set_type on it throws NullReferenceException.
            GameManager.SetDeckTable setDeck = item.Value as GameManager.SetDeckTable;
            if (setDeck.set_type == (int)GameManager.SetDeckType.NATION)
            {
                MaxNation++;
            }
            else if (setDeck.set_type == (int)GameManager.SetDeckType.CLUB)
            {
                MaxClub++;
            }
        }

        //세트덱 테이블에서 얻은 정보로 인덱스 테이블을 만든다
        CreateSetCodeIndex_forBasicSetDeck();

		UpdateAllSetDeck();
	}
	
	/// <summary>
	/// Full refresh for the lineup on the selection panel, and the order of steps matters. The map
	/// is cleared so the Add calls below cannot collide with existing keys, then the three updaters
	/// fill it. UpdateActiveSetDeckState must set bActive before Sort, which ranks the active entry
	/// first. CheckManagerSetDeck then tags the sorted entries before the panel reads them.
	/// </summary>
	public void UpdateAllSetDeck()
    {
        AllSetDeckMap.Clear();

        // The nation and club updaters also recount MaxNation and MaxClub from the table. This
        // gives the same totals InitializeAllSetDeck used to size the index arrays, as long as the
        // table has not changed in between.
        UpdateNationSetDeck(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID);
        UpdateClubSetDeck(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID);

        UpdateBasicSetDeck(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID);
        // MultiSetDeckManager is refreshed at this point and sorted right after this class's own
        // Sort, so both are current when the panel update runs.
        MultiSetDeckManager.Instance.UpdateDeck();

        UpdateActiveSetDeckState();
		Sort();
        MultiSetDeckManager.Instance.Sort();
       
		// Slot 11 of the selection panel's PlayerCardID is passed as the manager card ID and is
		// looked up through GetMyManagerCardInfo rather than as a player card.
		CheckManagerSetDeck(TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[11]);

		TeamManagingMain.Instance.SelectionPlayerScript.UpdateSelectionPlayerPanel_ActiveSetDeckData();
	}

	/// <summary>
	/// Returns true only when the chosen set (ChangeSetDeck) is a nation or club set that
	/// playerCardID would no longer satisfy. This lets a candidate slot array be tested without
	/// changing AllSetDeckMap. It returns false outside the team-managing scene, when no set is
	/// chosen, when the table row is missing, or for any other set type.
	/// </summary>
	public bool CheckDeactiveSetDeck(long[] playerCardID)
	{
        // Outside the team-managing scene the answer is false, even if the lineup would in fact
        // break the chosen set.
        if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.TEAM_MANAGING)
        {
            return false;
        }

        // ChangeSetDeck 0 means no set is chosen; UpdateActiveSetDeckState writes 0 when the
        // chosen set stops being met.
        if (TeamManagingMain.Instance.ChangeSetDeck == 0)
        {
            return false;
        }
		
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(TeamManagingMain.Instance.ChangeSetDeck);
		if (setDeckTable != null)
		{
            if ((setDeckTable.set_type == (int)GameManager.SetDeckType.NATION) || (setDeckTable.set_type == (int)GameManager.SetDeckType.CLUB))
            {
                // The result is the negation of CheckDeckEnable, so true means the chosen set
                // would be lost with this lineup.
                return !CheckDeckEnable(TeamManagingMain.Instance.ChangeSetDeck, playerCardID);
            }
        }

        return false;
    }

    /// <summary>
    /// Applies the same test to the two enhancement set types and delegates to
    /// CheckBasicSetDeckEnable. Unlike CheckDeactiveSetDeck, it does not check the current scene,
    /// so it also answers outside the team-managing screen.
    /// </summary>
    public bool CheckDeactiveBasicSetDeck(long[] playerCardID)
    {
        if (TeamManagingMain.Instance.ChangeSetDeck == 0)
        {
            return false;
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(TeamManagingMain.Instance.ChangeSetDeck);
        if (setDeckTable != null)
        {
            // These are the same two set types that UpdateBasicSetDeck evaluates. A chosen set of
            // any other type makes this method return false.
            if ((setDeckTable.set_type == (int)GameManager.SetDeckType.ATHLETE_ENHANCE_SPECIMIN) || (setDeckTable.set_type == (int)GameManager.SetDeckType.MULTI_ENABLED_ATHLETE_ENHANCE_SPECMIN))
            {
                return !CheckBasicSetDeckEnable(TeamManagingMain.Instance.ChangeSetDeck, playerCardID);
            }
        }

        return false;
    }
	
	/// <summary>
	/// Adds one entry per club-type table row, keyed by the table key. Plain club sets count the
	/// slots holding an owned card whose set_club_code equals the row's set_code. S and R class
	/// club sets first require every slot to hold such a card, then count only cards at or above
	/// the grade threshold (5 for S, 7 for R). A lineup with even one card from another club
	/// therefore scores 0.
	/// </summary>
	private void UpdateClubSetDeck(long[] playerCardID)
    {
        if (AllSetDeckMap == null)
        {
            return;
        }

        MaxClub = 0;

        // Collects the names of the club rows processed in this pass; they are written to the log
        // once, after the loop.
        string strTest = string.Empty;
		foreach (KeyValuePair<int, object> item in GameManager.Instance.SetDeckTableMap)
		{
			GameManager.SetDeckTable setDeck = item.Value as GameManager.SetDeckTable;
		
			if (setDeck.set_type == (int)GameManager.SetDeckType.CLUB)
			{
                MaxClub++;

				SetDeckData data = new SetDeckData();

                // The S/R test uses the row's index field, not the dictionary key, against the
                // fixed ranges in IsSClassClubSetDeck and IsRClassClubSetDeck.
                if (IsSClassClubSetDeck(setDeck.index) || IsRClassClubSetDeck(setDeck.index))
				{
                    int InSetCount = 0;

                    // Walks every owned card rather than the slots. Each owned card of this club
                    // that sits in some slot adds one, and a slot ID that is not in
                    // myAllPlayerCardMap never counts.
                    foreach (KeyValuePair<long, object> userItem in GameManager.Instance.myAllPlayerCardMap)
                    {
                        GameManager.PlayerInfo playerInfo = userItem.Value as GameManager.PlayerInfo;

                        if (playerInfo.tableOriginCardInfo.set_club_code == setDeck.set_code)
                        {
                            for (int k = 0; k < GlobalDefine.PLAYER_DECK_SLOT_COUNT; k++)
                            {
                                GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[k]);
                                if (playerCardID[k] == userItem.Key)
                                {
                                    InSetCount++;
                                    break;
                                }
                            }
                        }
                    }

                    // Worked example for an R class row. If every slot holds a card of this club,
                    // grades 7, 8 and 9 each add to CardCount while grade 6 does not. If even one
                    // slot holds another club's card, InSetCount falls short and CardCount stays
                    // 0.
                    if (InSetCount == GlobalDefine.PLAYER_DECK_SLOT_COUNT)
                    {
                        // The threshold is reassigned for each slot, but it depends only on the
                        // row, so it is the same for all slots of one row.
                        int SClassGrade = 5;

                        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
                        {
                            if (IsSClassClubSetDeck(setDeck.index))
                            {
                                SClassGrade = 5;
                            }
                            else if (IsRClassClubSetDeck(setDeck.index))
                            {
                                SClassGrade = 7;
                            }

                            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
                            // Reached only after InSetCount showed that the slots hold as many
                            // owned cards of this club as there are slots. That is what this step
                            // relies on when it reads each slot's card info directly.
                            if (slotPlayerInfo.tableOriginCardInfo.grade >= SClassGrade)
                            {
                                data.CardCount++;
                            }
                        }
                    }
				}
				else
				{
                    // Plain club sets. Worked example: three slots holding cards of the row's club
                    // give CardCount 3, which meets any row whose set_count is 3 or less.
                    foreach (KeyValuePair<long, object> userItem in GameManager.Instance.myAllPlayerCardMap)
                    {
                        GameManager.PlayerInfo playerInfo = userItem.Value as GameManager.PlayerInfo;

                        if (playerInfo.tableOriginCardInfo.set_club_code == setDeck.set_code)
                        {
                            for (int k = 0; k < GlobalDefine.PLAYER_DECK_SLOT_COUNT; k++)
                            {
                                if (playerCardID[k] == userItem.Key)
                                {
                                    data.CardCount++;
                                    break;
                                }
                            }
                        }
                    }
                }

				// set_count is the threshold in both branches; for S and R rows, CardCount has
				// already been filtered by grade above.
				if (data.CardCount >= setDeck.set_count)
				{
				    data.bEnable = true;
				}
				else
				{
				    data.bEnable = false;
				}
				
				data.DeckType = setDeck.set_type;
				data.SetCode = setDeck.set_code;

				// Dictionary.Add throws if the key already exists. UpdateAllSetDeck clears the map
				// first, and each key has one set_type, so the nation, club and basic passes never
				// add the same key twice.
				AllSetDeckMap.Add(item.Key, data);

	            strTest += setDeck.set_name + "\n";
			}
		}

        Debug.Log(strTest);
    }
	
	/// <summary>
	/// Yes/no form of the nation and club rules for any slot array. S and R rows need at least
	/// set_count slots at or above the grade threshold, and every slot must match the row's
	/// set_code through either its nation code or its club code. Other rows need at least set_count
	/// slots that match through CheckSetDeckPlayer. A missing table row gives false.
	/// </summary>
	private bool CheckDeckEnable(int setdeckIndex, long[] playerCardID)
	{
        GameManager.SetDeckTable SetDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (SetDeckTable != null)
        {
            //S Class, R Class라면!
            if (IsSClassSetDeck(setdeckIndex) || IsRClassSetDeck(setdeckIndex))
			{
				//5강 11명에 국가 or 구단 동일
                int count = 0;
                int setCount = 0;
				for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
				{
                    // Grade and code membership are counted separately. A high-grade card from
                    // another nation still raises count, but it breaks the requirement that every
                    // slot matches.
                    if (CheckSetDeckPlayerGrade(setdeckIndex, playerCardID[i]))
                    {
                        count++;
                    }

                    // A slot counts once even when both its nation code and its club code equal
                    // set_code, because the club test runs only in the else branch.
                    if (CheckPlayerNationOrClub(setdeckIndex, playerCardID[i], (int)GameManager.SetDeckType.NATION))
					{
                        setCount++;
					}
                    else if (CheckPlayerNationOrClub(setdeckIndex, playerCardID[i], (int)GameManager.SetDeckType.CLUB))
					{
						setCount++;
                    }
                }

                // Worked example with set_count 5 and an S class row. If all slots match the code
                // and six cards have grade 5 or more, the check passes. If only four cards reach
                // grade 5, it fails even though every slot matches.
                if (count >= (SetDeckTable.set_count) && (setCount == GlobalDefine.PLAYER_DECK_SLOT_COUNT))
				{
					return true;
				}
			}
			//일반 세트덱
			else
            {
                int setCount = 0;
				for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++) 
				{
                    // For a row outside the S and R ranges, CheckSetDeckPlayer compares set_code
                    // with the card's nation code and then with its club code, so a card that
                    // matches either way counts once.
                    if (CheckSetDeckPlayer(setdeckIndex, playerCardID[i], (int)GameManager.SetDeckType.NATION))
                    {
                        setCount++;
                    }
                    else if (CheckSetDeckPlayer(setdeckIndex, playerCardID[i], (int)GameManager.SetDeckType.CLUB))
                    {
                        setCount++;
                    }
                }

                // Worked example: with set_count 6, six matching slots pass and five fail.
                if (setCount >= SetDeckTable.set_count)
                {
                    return true;
                }
            }
        }

        return false;
	}

    /// <summary>
    /// Dispatches on the set deck key to that basic set's rule check. Several keys share one rule:
    /// 566 to 569 use the rivals check with grade 5, 576 to 578 the world-class check, and 612 to
    /// 617 the paired grade checks. A key with no case leaves bResult false, so that set always
    /// reads as not met. Every false result writes the row's name to the log.
    /// </summary>
    private bool CheckBasicSetDeckEnable(int setdeckIndex, long[] playerCardID)
    {
        bool bResult = false;
        switch (setdeckIndex)
        {
            case 1:		//특별 3강 : 3강이 5명 이상
                bResult = CheckBasicSetDeck_RareMount(setdeckIndex, playerCardID);
                break;

            case 2:		//구단별 베스트 수비수 : 3강이상 5명 중 가장 많은 구단 
                bResult = CheckBasicSetDeck_BestDefense_Club(setdeckIndex, playerCardID);
                break;

            case 3:		//구단별 베스트 미드필더 : 3강이상 5명 중 가장 많은 구단 
                bResult = CheckBasicSetDeck_BestMiddle_Club(setdeckIndex, playerCardID);
                break;

            case 4:		//구단별 베스트 공격수
                bResult = CheckBasicSetDeck_BestAttack_Club(setdeckIndex, playerCardID);
                break;

            case 5:		//국가별 베스트 수비수 : 3강이상 5명 중 가장 많은 국가 
                bResult = CheckBasicSetDeck_BestDefense_Nation(setdeckIndex, playerCardID);
                break;

            case 6:		//국가별 베스트 미드필더 : 3강이상 5명 중 가장 많은 국가 
                bResult = CheckBasicSetDeck_BestMiddle_Nation(setdeckIndex, playerCardID);
                break;

            case 7:		//국가별 베스트 공격수
                bResult = CheckBasicSetDeck_BestAttack_Nation(setdeckIndex, playerCardID);
                break;

            case 8:		//신장 몬스터 : 선수종합포지션 GK중에서 '캐치' 30 이상 [7.09]캐치+캐치어빌리티 < 수정됨
                bResult = CheckBasicSetDeck_SonOfYashin(setdeckIndex, playerCardID);
                break;

            case 9:     //슈팅 몬스터 : 선수종합포지션 전체 중 '슈팅' 30 이상 [7.09]슈팅+슈팅어빌리티 <== 수정됨
                bResult = CheckBasicSetDeck_GoalGetter(setdeckIndex, playerCardID);
                break;

            case 10:    //드리블 몬스터 :  선수종합포지션 전체 중 '드리블' 30 이상 [7.09]드리블+드리블어빌리티 <== 수정됨
                bResult = CheckBasicSetDeck_ExpertiseTalent(setdeckIndex, playerCardID);
                break;

            case 11:     //패스 몬스터 :  선수종합포지션 전체 중 '패스' 30 이상 [7.09]패스+패스어빌리티 <== 수정됨
                bResult = CheckBasicSetDeck_PassRookie(setdeckIndex, playerCardID);
                break;

            case 12:     //수비 몬스터 : 선수종합포지션 전체 중 '수비' 30 이상 [7.09]수비+수비어빌리티 <== 수정됨
                bResult = CheckBasicSetDeck_ImpenetrableDefense(setdeckIndex, playerCardID);
                break;

            case 13:     //피지컬 몬스터 : 선수종합포지션 전체 중 '스태미너' 30 이상  [7.09]스태미너+체력어빌리티 <== 수정됨
                bResult = CheckBasicSetDeck_RolyPoly(setdeckIndex, playerCardID);
                break;

            case 14:    //몸값 몬스터 : 선수종합포지션 전체 중 '몸값' 15 이상
                bResult = CheckBasicSetDeck_ExpensiveMan(setdeckIndex, playerCardID);
                break;

            case 15:    //키다리 몬스터 : 185 이상
                bResult = CheckBasicSetDeck_Beanpole(setdeckIndex, playerCardID);
                break;

            case 16:	//난쟁이 몬스터 : 175 미만
                bResult = CheckBasicSetDeck_LittleMan(setdeckIndex, playerCardID);
                break;

            case 17:	//헤비급 선수단 : 80kg 이상
                bResult = CheckBasicSetDeck_HeavyField(setdeckIndex, playerCardID);
                break;

            case 18:	//라이트급 선수단 : 70kg 이하
                bResult = CheckBasicSetDeck_LightField(setdeckIndex, playerCardID);
                break;

            case 19:	//레드팀 : 3,4강
                bResult = CheckBasicSetDeck_TeamRed(setdeckIndex, playerCardID);
                break;

            case 20:	//엘리트팀 : 5,6강
                bResult = CheckBasicSetDeck_TeamElite(setdeckIndex, playerCardID);
                break;

            case 21:	//마스터팀 : 7,8강
                bResult = CheckBasicSetDeck_TeamMaster(setdeckIndex, playerCardID);
                break;

            case 22:	//레전드팀 : 전설의 9강
                bResult = CheckBasicSetDeck_TeamLegend(setdeckIndex, playerCardID);
                break;

            case 23:	//숙명의 라이벌전 : 3강 이상 3명
                // The third argument is the minimum grade a listed card must reach before its
                // table index is compared; keys 566 to 569 pass 5 instead.
                bResult = CheckBasicSetDeck_Rivals(setdeckIndex, playerCardID, 3);
                break;

            case 24:	//숨통 트이는 선수 : 3강 이상 단 1번
                bResult = CheckBasicSetDeck_AnOxygenTank(setdeckIndex, playerCardID);
                break;

            case 25:	//양반들의 리그 : 프랑스 출신
                bResult = CheckBasicSetDeck_LeagueOfGentleMan(setdeckIndex, playerCardID);
                break;

            case 26:	//용감한 녀석들의 리그 : 이탈리아 출신
                bResult = CheckBasicSetDeck_LeagueOfBrave(setdeckIndex, playerCardID);
                break;

            case 27:	//축제의 리그 : 브라질 출신
                bResult = CheckBasicSetDeck_LeagueOfFestival(setdeckIndex, playerCardID);
                break;

            case 28:	//유럽 선발 : 5대리그 선수
                bResult = CheckBasicSetDeck_EuropAllStars(setdeckIndex, playerCardID);
                break;

            case 566:	//숙명의 라이벌전 : 5강 이상 3명
                bResult = CheckBasicSetDeck_Rivals(setdeckIndex, playerCardID, 5);
                break;

            case 567:	//숙명의 라이벌전 : 5강 이상 3명
                bResult = CheckBasicSetDeck_Rivals(setdeckIndex, playerCardID, 5);
                break;

            case 568:	//숙명의 라이벌전 : 5강 이상 3명
                bResult = CheckBasicSetDeck_Rivals(setdeckIndex, playerCardID, 5);
                break;

            case 569:	//숙명의 라이벌전 : 5강 이상 3명
                bResult = CheckBasicSetDeck_Rivals(setdeckIndex, playerCardID, 5);
                break;

            case 576:		 //세계이름값 : 슈팅 월드클래스
            case 577:		 //세계이름값 : 슈팅 월드클래스
            case 578:	 //세계이름값 : 슈팅 월드클래스
                bResult = CheckBasicSetDeck_WorldStar(setdeckIndex, playerCardID);
                break;

            case 612:		// 5,6강
            case 613:	// 5,6강
                bResult = CheckBasicSetDeck_TeamElite(setdeckIndex, playerCardID);
                break;

            case 614:	// 7,8강
            case 615:	// 7,8강
                bResult = CheckBasicSetDeck_TeamMaster(setdeckIndex, playerCardID);
                break;

            case 616:	// 3,4강
            case 617: // 3,4강
                bResult = CheckBasicSetDeck_TeamRed(setdeckIndex, playerCardID);
                break;
        }

        // The log line is written for every failed check, including keys that have no case above.
        if (!bResult)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                Debug.Log("해제 " + setDeckTable.name);
            }
        }

        return bResult;
    }

    /// <summary>
    /// Counts slots whose card grade is exactly 2, the same rule as the matching update method.
    /// </summary>
    private bool CheckBasicSetDeck_RareMount(int setdeckIndex, long[] playerCardID)
    {
        // Slots whose card info is missing are skipped. Worked example: with set_count 5, six
        // grade-2 cards give count 6 and the check passes, while grade 3 cards never add.
        int count = 0;
        GameManager.PlayerInfo slotPlayerInfo = null;

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null && slotPlayerInfo.tableOriginCardInfo.grade == 2)
            {
                count++;
            }
        }

        // A missing table row makes the result false, whatever count reached.
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The arrays are sized from MaxNation and MaxClub, so those counts must come from the same
    /// table first, as InitializeAllSetDeck arranges. Worked example: rows enumerated as club A,
    /// nation X, club B give ClubCodeIndex {A's code, B's code} and NationCodeIndex {X's code}.
    /// </summary>
    private void CreateSetCodeIndex_forBasicSetDeck()
    {
        ClubCodeIndex = new int[MaxClub];
        NationCodeIndex = new int[MaxNation];

        int i = 0;
        int j = 0;

        foreach (KeyValuePair<int, object> item in GameManager.Instance.SetDeckTableMap)
        {
            GameManager.SetDeckTable setDeck = item.Value as GameManager.SetDeckTable;

            if (setDeck.set_type == (int)GameManager.SetDeckType.NATION)
            {
                NationCodeIndex[j] = setDeck.set_code;
                j++;
            }
            else if (setDeck.set_type == (int)GameManager.SetDeckType.CLUB)
            {
                ClubCodeIndex[i] = setDeck.set_code;
                i++;
            }
        }
    }

    /// <summary>
    /// Among the groups whose size equals biggestCount, returns the index of the group holding the
    /// card in the earliest slot. It returns -1 when no card of such a group is found in any slot.
    /// Slot positions are read from TeamManagingMain's selection panel, not from the array the
    /// caller evaluated. Worked example: if group 0 has its card in slot 6 and group 3 has its card
    /// in slot 2, both of size 1, it returns 3.
    /// </summary>
    private int GetPriorityBestPlayerArrayIndex(int biggestCount, int MaxCount, ArrayList[] samePlayerID)
    {
        int selectionIndex = GlobalDefine.PLAYER_DECK_SLOT_COUNT;  //최고값이 2개 이상이면 가장 앞쪽에 있는 위치에 대한 값으로 리턴한다
        int returnIndex = -1;

        for (int i = 0; i < MaxCount; i++)
        {
            if (samePlayerID[i] == null)
            {
                continue;
            }

            foreach (long cardId in samePlayerID[i])
            {
                // Groups of any other size are skipped. The size test sits inside the card loop,
                // but it gives the same answer for every card of a group.
                if (samePlayerID[i].Count == biggestCount)
                {    //카운트가 설정값과 같으면
                    for (int j = 0; j < GlobalDefine.PLAYER_DECK_SLOT_COUNT; j++)
                    {
                        if (TeamManagingMain.Instance.SelectionPlayerScript.PlayerCardID[j] == cardId)
                        {
                            if (selectionIndex > j)
                            {
                                selectionIndex = j;
                                returnIndex = i;
                            }
                            break;
                        }
                    }
                }
            }
        }

        return returnIndex;
    }

    //구단별 베스트 수비수
    private void Get_BasicSetDeck_BestDefense_Club(long[] playerCardID, out ArrayList[] retPlayerID)                                  //구단별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Groups the slots' CB and WB cards by club. Group k collects, in slot order, the IDs of
        // cards whose set_club_code equals ClubCodeIndex[k]. Groups with no card stay null, and a
        // card whose club code is not in ClubCodeIndex is dropped. Worked example: a CB and a WB
        // of the club at position 2 plus a CB of the club at position 5 give group 2 two IDs and
        // group 5 one.
        retPlayerID = new ArrayList[MaxClub];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "CB" || slotPlayerInfo.tableOriginCardInfo.position == "WB")
                {
                    for (int k = 0; k < MaxClub; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (ClubCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_club_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any club's defender group reaches set_count; the group does not have to be the
    /// largest. A missing table row gives false.
    /// </summary>
    private bool CheckBasicSetDeck_BestDefense_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestDefense_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxClub; i++)
                {
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Stores the largest club group of defenders as the entry's card list and its size as
    /// CardCount. How ties between equal largest groups are settled depends on the size. At size 1,
    /// GetPriorityBestPlayerArrayIndex picks the group whose card sits earliest in the slots.
    /// Larger ties keep the lowest group index, because the scan replaces its choice only when it
    /// finds a strictly bigger count.
    /// </summary>
    private void UpdateBasicSetDeck_BestDefense_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestDefense_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            // ForeachCnt holds set_count for the met test below; it stays 0 when the table row is
            // missing.
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxClub; firstindex++)
            {
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1)
            {
                // With single-card groups, the chosen group is the one whose card appears first in
                // the slots. A -1 result returns without adding any entry for this set, so it is
                // then absent from the map.
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxClub, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                // When no defender matched, biggestCount is 0 and every group is null, so this
                // stores null as the card list, with CardCount 0.
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            // Worked example: with set_count 3 and groups of sizes 2 and 3, biggestCount is 3,
            // CardCount becomes 3, and the entry is met and lists those three IDs.
            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }


    //구단별 베스트 미드필더
    private void Get_BasicSetDeck_BestMiddle_Club(long[] playerCardID, out ArrayList[] retPlayerID)                                  //구단별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Uses the same grouping as the club defender getter, but for WM and CM cards.
        retPlayerID = new ArrayList[MaxClub];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "WM" || slotPlayerInfo.tableOriginCardInfo.position == "CM")
                {
                    for (int k = 0; k < MaxClub; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (ClubCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_club_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as the club defender update, except that the earliest-slot tie rule applies when the
    /// largest group has one or two cards. Worked example: if the groups at positions 1 and 4 each
    /// hold two midfielders and a group-4 card sits in slot 0, group 4 is chosen.
    /// </summary>
    private void UpdateBasicSetDeck_BestMiddle_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestMiddle_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxClub; firstindex++)
            {
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1 || biggestCount == 2)
            {
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxClub, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }

    /// <summary>
    /// True when any club's midfield group reaches set_count, whether or not it is the largest.
    /// </summary>
    private bool CheckBasicSetDeck_BestMiddle_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestMiddle_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxClub; i++)
                {
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    //구단별 베스트 공격수
    private void Get_BasicSetDeck_BestAttack_Club(long[] playerCardID, out ArrayList[] retPlayerID)                                  //구단별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Groups the slots' WF and CF cards by their position in ClubCodeIndex, in slot order.
        retPlayerID = new ArrayList[MaxClub];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "WF" || slotPlayerInfo.tableOriginCardInfo.position == "CF")
                {
                    for (int k = 0; k < MaxClub; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (ClubCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_club_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any club's attacker group reaches set_count.
    /// </summary>
    private bool CheckBasicSetDeck_BestAttack_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestAttack_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxClub; i++)
                {
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same as the club defender update: the earliest-slot tie rule is used only when the largest
    /// group has a single card.
    /// </summary>
    private void UpdateBasicSetDeck_BestAttack_Club(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestAttack_Club(playerCardID, out retPlayerID);       //구단별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxClub; firstindex++)
            {
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1)
            {
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxClub, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }








    //국가별 베스트 수비수
    private void Get_BasicSetDeck_BestDefense_Nation(long[] playerCardID, out ArrayList[] retPlayerID)                                  //국가별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Groups the slots' CB and WB cards by their position in NationCodeIndex, matching on
        // set_nation_code instead of the club code.
        retPlayerID = new ArrayList[MaxNation];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "CB" || slotPlayerInfo.tableOriginCardInfo.position == "WB")
                {
                    for (int k = 0; k < MaxNation; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (NationCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_nation_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any nation's defender group reaches set_count. The scan stops at the end of the
    /// group array if that array is shorter than MaxNation.
    /// </summary>
    private bool CheckBasicSetDeck_BestDefense_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestDefense_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxNation; i++)
                {
                    if (i >= retPlayerID.Length)
                    {
                        break;
                    }
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Nation counterpart of the club defender update. The earliest-slot tie rule covers largest
    /// groups of one or two cards.
    /// </summary>
    private void UpdateBasicSetDeck_BestDefense_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestDefense_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            // resultClub holds a position in NationCodeIndex in this method.
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxNation; firstindex++)
            {
                if (firstindex >= retPlayerID.Length)
                {
                    break;
                }
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1 || biggestCount == 2)
            {
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxNation, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }


    //국가별 베스트 미드필더
    private void Get_BasicSetDeck_BestMiddle_Nation(long[] playerCardID, out ArrayList[] retPlayerID)                                  //국가별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Groups the slots' WM and CM cards by their position in NationCodeIndex.
        retPlayerID = new ArrayList[MaxNation];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "WM" || slotPlayerInfo.tableOriginCardInfo.position == "CM")
                {
                    for (int k = 0; k < MaxNation; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (NationCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_nation_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any nation's midfield group reaches set_count.
    /// </summary>
    private bool CheckBasicSetDeck_BestMiddle_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestMiddle_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxNation; i++)
                {
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Nation midfield update. The earliest-slot tie rule applies at sizes one and two, and larger
    /// ties keep the lowest nation position.
    /// </summary>
    private void UpdateBasicSetDeck_BestMiddle_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestMiddle_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxNation; firstindex++)
            {
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1 || biggestCount == 2)
            {
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxNation, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }


    //국가별 베스트 공격수
    private void Get_BasicSetDeck_BestAttack_Nation(long[] playerCardID, out ArrayList[] retPlayerID)                                  //국가별로 선수 정보를 저장한다 (셋덱 체크용)
    {
        // Groups the slots' WF and CF cards by their position in NationCodeIndex.
        retPlayerID = new ArrayList[MaxNation];

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "WF" || slotPlayerInfo.tableOriginCardInfo.position == "CF")
                {
                    for (int k = 0; k < MaxNation; k++)    //인덱스에 해당하는 set_code와 일치하는지 확인
                    {
                        if (NationCodeIndex[k] == slotPlayerInfo.tableOriginCardInfo.set_nation_code)
                        {
                            if (retPlayerID[k] == null)
                            {
                                retPlayerID[k] = new ArrayList();
                            }
                            retPlayerID[k].Add(playerCardID[i]);   //슬롯 인덱스 대신 신규 아이디가 들어가게 한다
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when any nation's attacker group reaches set_count.
    /// </summary>
    private bool CheckBasicSetDeck_BestAttack_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestAttack_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                for (int i = 0; i < MaxNation; i++)
                {
                    if (retPlayerID[i] != null && retPlayerID[i].Count >= setDeckTable.set_count)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Nation attacker update. Only single-card ties go through GetPriorityBestPlayerArrayIndex.
    /// </summary>
    private void UpdateBasicSetDeck_BestAttack_Nation(int setdeckIndex, long[] playerCardID)
    {
        ArrayList[] retPlayerID;
        Get_BasicSetDeck_BestAttack_Nation(playerCardID, out retPlayerID);       //국가별 선수 리스트를 받아 온다

        if (retPlayerID != null)
        {
            //딱 필요한만큼만 데이터셋에 넣어준다.
            SetDeckData data = new SetDeckData();
            int ForeachCnt = 0;
            GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
            if (setDeckTable != null)
            {
                ForeachCnt = setDeckTable.set_count;
                data.SetCode = setDeckTable.set_code;
            }

            int biggestCount = 0;
            int resultClub = 0;

            for (int firstindex = 0; firstindex < MaxNation; firstindex++)
            {
                if (retPlayerID[firstindex] == null)
                {
                    continue;
                }

                //가장 많은 선수를 리턴하는 인덱스를 뽑는다
                if (biggestCount < retPlayerID[firstindex].Count)
                {
                    biggestCount = retPlayerID[firstindex].Count;
                    resultClub = firstindex;
                }
            }

            //1개 이상 매칭되면 가장 앞쪽에 있는 포지션 번호에 대한 값을 데이터로 쓰면 된다.
            if (biggestCount == 1)
            {
                int priorityIndex = GetPriorityBestPlayerArrayIndex(biggestCount, MaxNation, retPlayerID);
                if (priorityIndex == -1)
                {
                    return;
                }
                data.arrPlayerCardID = retPlayerID[priorityIndex];
            }
            else
            {
                data.arrPlayerCardID = retPlayerID[resultClub];
            }

            if (biggestCount >= ForeachCnt)
            {
                data.bEnable = true;
            }
            else
            {
                data.bEnable = false;
            }

            data.CardCount = biggestCount;
            data.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, data);
        }
    }

    /// <summary>
    /// Stops at the first GK whose catch_ability plus add_catch_ability reaches 30, so the count is
    /// only 0 or 1. The result tests equality with set_count, so a row with set_count 1 passes with
    /// one such keeper, and a row with set_count 2 cannot pass. Worked example: a base of 24 plus
    /// an added 6 gives 30 and counts, while 24 plus 5 does not.
    /// </summary>
    private bool CheckBasicSetDeck_SonOfYashin(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "GK")
                {
                    if (slotPlayerInfo.tableOriginCardInfo.catch_ability + slotPlayerInfo.add_catch_ability >= 30)
                    {
                        retPlayerID.Add(nCardID);
                        // Stopping here keeps the collected list at one card, even when several
                        // keepers qualify.
                        break;
                    }
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count == setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts every slot whose shoot_ability plus add_shoot_ability is 30 or more, and passes at
    /// set_count or above. Unlike the keeper rule, there is no position filter and no early stop.
    /// </summary>
    private bool CheckBasicSetDeck_GoalGetter(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.shoot_ability + slotPlayerInfo.add_shoot_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the shooting rule to dribble_ability plus add_dribble_ability. Worked example: 28
    /// plus 2 counts, while 28 plus 1 does not.
    /// </summary>
    private bool CheckBasicSetDeck_ExpertiseTalent(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.dribble_ability + slotPlayerInfo.add_dribble_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same threshold of 30 to passing_ability plus add_passing_ability over all slots.
    /// </summary>
    private bool CheckBasicSetDeck_PassRookie(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.passing_ability + slotPlayerInfo.add_passing_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies the same threshold of 30 to defensive_ability plus add_defensive_ability over all
    /// slots, with no position filter.
    /// </summary>
    private bool CheckBasicSetDeck_ImpenetrableDefense(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.defensive_ability + slotPlayerInfo.add_defensive_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same threshold of 30 to stamina_ability plus add_stamina_ability.
    /// </summary>
    private bool CheckBasicSetDeck_RolyPoly(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.stamina_ability + slotPlayerInfo.add_stamina_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses only the table cost of the card, with no added bonus. Worked example: a cost of 15
    /// counts, while 14 does not.
    /// </summary>
    private bool CheckBasicSetDeck_ExpensiveMan(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.cost >= 15)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Worked example: a table height of 185 counts, while 184 does not.
    /// </summary>
    private bool CheckBasicSetDeck_Beanpole(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.height >= 185)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Strictly below: a height of 174 counts, while 175 does not.
    /// </summary>
    private bool CheckBasicSetDeck_LittleMan(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.height < 175)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Worked example: a weight of 80 counts, while 79 does not.
    /// </summary>
    private bool CheckBasicSetDeck_HeavyField(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData data = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.weight >= 80)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inclusive: a weight of 70 counts, while 71 does not.
    /// </summary>
    private bool CheckBasicSetDeck_LightField(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.weight <= 70)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only grades exactly 3 or 4 count, so a grade 5 card does not help this set.
    /// </summary>
    private bool CheckBasicSetDeck_TeamRed(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ((slotPlayerInfo.tableOriginCardInfo.grade == 3) || (slotPlayerInfo.tableOriginCardInfo.grade == 4))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only grades exactly 5 or 6 count. Keys 612 and 613 reuse this check.
    /// </summary>
    private bool CheckBasicSetDeck_TeamElite(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ((slotPlayerInfo.tableOriginCardInfo.grade == 5) || (slotPlayerInfo.tableOriginCardInfo.grade == 6))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only grades exactly 7 or 8 count. Keys 614 and 615 reuse this check.
    /// </summary>
    private bool CheckBasicSetDeck_TeamMaster(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ((slotPlayerInfo.tableOriginCardInfo.grade == 7) || (slotPlayerInfo.tableOriginCardInfo.grade == 8))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }
        
    /// <summary>
    /// Only grade 9 counts.
    /// </summary>
    private bool CheckBasicSetDeck_TeamLegend(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.grade == 9)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Among slot cards of at least checkGrade, requires one card for each positive playcode entry,
    /// matched on the card's table index. The all-met test runs after each non-null slot and
    /// returns true at once. Worked example: with playcode {101, 205, 0} and checkGrade 3, a grade
    /// 4 card of index 205 followed by a grade 3 card of index 101 make the result true. A grade 2
    /// card of index 101 does not help.
    /// </summary>
    private bool CheckBasicSetDeck_Rivals(int setdeckIndex, long[] playerCardID, int checkGrade)
    {
        //세트덱의 필요 인원 수
        int count = 0;
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            // count is the number of positive entries, but the loops below read playcode[0] to
            // playcode[count-1], so the positive codes are expected at the front. A missing table
            // row leaves count 0; playcode is then never read, and the method returns true at the
            // first non-null slot.
            for (int i = 0; i < setDeckTable.playcode.Length; i++)
            {
                if (setDeckTable.playcode[i] > 0)
                {
                    count++;
                }
            }
        }

        bool[] isSatisfy = new bool[count];
        for (int i = 0; i < (count); i++)
        {
            isSatisfy[i] = false;
        }

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.grade >= checkGrade)
                {
                    for (int j = 0; j < count; j++)
                    {
                        // Matching uses the card's table index field, not its card ID, so a slot
                        // counts if its card's table row is one of the listed ones.
                        if (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[j])
                        {
                            isSatisfy[j] = true;
                            break;
                        }
                    }
                }

                bool isOk = true;
                for (int j = 0; j < count; j++)
                {
                    isOk &= isSatisfy[j];
                }

                if (isOk)
                {
                    return true;
                }
            }
        }

		return false;
    }

    /// <summary>
    /// Looks for the first slot card of grade 3 or more whose table index equals playcode[0], [1]
    /// or [2], and stops there. It returns true when such a card was found, without consulting
    /// set_count. The table row is fetched once per qualifying slot, and playcode must hold at
    /// least three entries for these reads.
    /// </summary>
    private bool CheckBasicSetDeck_AnOxygenTank(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null && slotPlayerInfo.tableOriginCardInfo.grade >= 3)
            {
                GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
                if (setDeckTable != null)
                {
                    if ((slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[0]) ||
                         (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[1]) ||
                         (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[2]))
                    {
                        retPlayerID.Add(nCardID);
                        break;
                    }
                }
            }
        }

        if (retPlayerID.Count == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 양반들의 리그  	: 프랑스 출신
    /// </summary>
    private bool CheckBasicSetDeck_LeagueOfGentleMan(int setdeckIndex, long[] playerCardID)
    {
        // Counts slots whose card's league field equals 10024 and passes once that count reaches
        // set_count.
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10024)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 용감한 녀석들의 리그 :	이탈리아 출신
    /// </summary>
    private bool CheckBasicSetDeck_LeagueOfBrave(int setdeckIndex, long[] playerCardID)
    {
        // Counts slots whose league field equals 10025; it otherwise matches the 10024 check.
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10025)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 축제의 리그    	: 브라질 출신
    /// </summary>
    private bool CheckBasicSetDeck_LeagueOfFestival(int setdeckIndex, long[] playerCardID)
    {
        // Counts slots whose league field equals 10026, with the same set_count threshold.
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10026)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 유럽 선발    	: 유럽출신
    /// </summary>
    private bool CheckBasicSetDeck_EuropAllStars(int setdeckIndex, long[] playerCardID)
    {
        // Counts slots whose league field equals 10027, with the same set_count threshold.
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10027)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 세계 최고들		: 월드 클래스
    /// </summary>
    private bool CheckBasicSetDeck_WorldStar(int setdeckIndex, long[] playerCardID)
    {
        // Counts slots whose card has worldcupType 1. Keys 576 to 578 share this check.
        ArrayList retPlayerID = new ArrayList();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.worldcupType == 1)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null && retPlayerID.Count >= setDeckTable.set_count)
        {
            return true;
        }
        return false;
    }






    //S Class면 참
    public bool IsSClassSetDeck(int setdeckIndex)
    {
        // The non-short-circuit | runs both range tests every time; the result is the same as with
        // ||.
        return (IsSClassNationSetDeck(setdeckIndex) | IsSClassClubSetDeck(setdeckIndex));
    }

    /// <summary>
    /// The range is inclusive, so keys 579 and 588 are both treated as S class nation sets.
    /// </summary>
    public bool IsSClassNationSetDeck(int setdeckIndex)
    {
        //S Class 국가
        if (579 <= setdeckIndex && setdeckIndex <= 588)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inclusive range 589 to 611. Keys 612 to 617, just past this range, are handled as basic sets
    /// in the dispatch switches.
    /// </summary>
    public bool IsSClassClubSetDeck(int setdeckIndex)
    {
        //S Class 구단
        if (589 <= setdeckIndex && setdeckIndex <= 611)
        {
            return true;
        }
        return false;
    }

    //R Class면 참
    public bool IsRClassSetDeck(int setdeckIndex)
    {
        // Same form as IsSClassSetDeck, combining the nation and club R class ranges.
        return (IsRClassNationSetDeck(setdeckIndex) | IsRClassClubSetDeck(setdeckIndex));
    }

    /// <summary>
    /// Inclusive range 666 to 675.
    /// </summary>
    public bool IsRClassNationSetDeck(int setdeckIndex)
    {
        //R Class 국가
        if (666 <= setdeckIndex && setdeckIndex <= 675)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inclusive range 676 to 698.
    /// </summary>
    public bool IsRClassClubSetDeck(int setdeckIndex)
    {
        //R Class 구단
        if (676 <= setdeckIndex && setdeckIndex <= 698)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The grade threshold is 5 for S class keys, 7 for R class keys, and 5 for any other key; a
    /// missing card gives false. Worked example: a grade 6 card passes an S key and fails an R key.
    /// </summary>
    private bool CheckSetDeckPlayerGrade(int setdeckTableIndex, long playerCardID)
    {
        GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
        if (slotPlayerInfo != null)
        {
            int SClassGrade = 5;

            if (IsSClassSetDeck(setdeckTableIndex))
            {
                SClassGrade = 5;
            }
            else if (IsRClassSetDeck(setdeckTableIndex))
            {
                SClassGrade = 7;
            }

            if (slotPlayerInfo.tableOriginCardInfo.grade < SClassGrade)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares the row's set_code with the card's nation or club code, whichever deckType selects;
    /// any other deckType compares against -1. A missing row or card gives false. There is no grade
    /// check, unlike CheckSetDeckPlayer.
    /// </summary>
    private bool CheckPlayerNationOrClub(int setdeckTableIndex, long playerCardID, int deckType)
    {
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckTableIndex);
        if (setDeckTable != null)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);
            if (slotPlayerInfo != null)
            {
                int codeValue = -1;

                if (deckType == (int)GameManager.SetDeckType.NATION)
                {
                    codeValue = slotPlayerInfo.tableOriginCardInfo.set_nation_code;
                }
                else if (deckType == (int)GameManager.SetDeckType.CLUB)
                {
                    codeValue = slotPlayerInfo.tableOriginCardInfo.set_club_code;
                }

                if (setDeckTable.set_code == codeValue)
                {
                    return true;
                }
                return false;
            }
        }

        return false;
    }
    /// <summary>
    /// Tests one card against one row. For S and R keys, the card must first pass the grade
    /// threshold, and deckType must match the key's kind. For other keys only the code is compared,
    /// and a deckType other than NATION or CLUB returns false.
    /// </summary>
    public bool CheckSetDeckPlayer(int setdeckTableIndex, long playerCardID, int deckType)
    {
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckTableIndex);

        if (setDeckTable != null)
        {
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID);

            if (slotPlayerInfo != null)
            {
                if (IsSClassSetDeck(setdeckTableIndex) || IsRClassSetDeck(setdeckTableIndex))
                {
                    if (!CheckSetDeckPlayerGrade(setdeckTableIndex, playerCardID))
                    {
                        return false;
                    }

                    // A nation key asked with CLUB skips this block. Since it is not a club key
                    // either, it then reaches the final return false.
                    if (IsSClassNationSetDeck(setdeckTableIndex) || IsRClassNationSetDeck(setdeckTableIndex))
                    {
                        if (deckType == (int)GameManager.SetDeckType.NATION)
                        {
                            if (setDeckTable.set_code == slotPlayerInfo.tableOriginCardInfo.set_nation_code)
                            {
                                return true;
                            }
                            return false;
                        }
                    }

                    if (IsSClassClubSetDeck(setdeckTableIndex) || IsRClassClubSetDeck(setdeckTableIndex))
                    {
                        if (deckType == (int)GameManager.SetDeckType.CLUB)
                        {
                            if (setDeckTable.set_code == slotPlayerInfo.tableOriginCardInfo.set_club_code)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
                else
                {
                    // Code comparison for keys outside the S and R ranges, with no grade
                    // requirement.
                    int codeValue = -1;

                    if (deckType == (int)GameManager.SetDeckType.NATION)
                    {
                        codeValue = slotPlayerInfo.tableOriginCardInfo.set_nation_code;
                    }
                    else if (deckType == (int)GameManager.SetDeckType.CLUB)
                    {
                        codeValue = slotPlayerInfo.tableOriginCardInfo.set_club_code;
                    }
                    else
                    {
                        return false;
                    }

                    if (setDeckTable.set_code == codeValue)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Nation counterpart of UpdateClubSetDeck: same keying and counting, but matching on
    /// set_nation_code. S and R nation rows are identified by the index ranges of
    /// IsSClassNationSetDeck and IsRClassNationSetDeck.
    /// </summary>
    private void UpdateNationSetDeck(long[] playerCardID)
    {
        if (AllSetDeckMap == null)
        {
            return;
        }

		// Resets the nation count; the loop below rebuilds it to the number of nation rows in the
		// table.
		MaxNation = 0;

		foreach (KeyValuePair<int, object> item in GameManager.Instance.SetDeckTableMap)
        {
            GameManager.SetDeckTable setDeck = item.Value as GameManager.SetDeckTable;

			if (setDeck.set_type == (int)GameManager.SetDeckType.NATION)
			{
                MaxNation++;

				SetDeckData data = new SetDeckData();

                if (IsSClassNationSetDeck(setDeck.index) || IsRClassNationSetDeck(setDeck.index))
                {
                    int InSetCount = 0;

                    //유저의 카드에 있는 국가코드가 SD_국가코드랑 동일한걸 센다.
                    foreach (KeyValuePair<long, object> userItem in GameManager.Instance.myAllPlayerCardMap)
                    {
                        GameManager.PlayerInfo playerInfo = userItem.Value as GameManager.PlayerInfo;

                        if (playerInfo.tableOriginCardInfo.set_nation_code == setDeck.set_code)
                        {
                            for (int k = 0; k < GlobalDefine.PLAYER_DECK_SLOT_COUNT; k++)
                            {
                                GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[k]);
                                // The break means each owned card adds at most one, even if the
                                // same card ID occupies several slots.
                                if (playerCardID[k] == userItem.Key)
                                {
                                    InSetCount++;
                                    break;
                                }
                            }
                        }
                    }

                    // Worked example for an S row. If every slot holds a card of the row's nation
                    // with grades 5, 6 and 4 among them, the 5 and the 6 add to CardCount and the
                    // 4 does not. An R row would need grade 7.
                    if (InSetCount == GlobalDefine.PLAYER_DECK_SLOT_COUNT)
                    {
                        int SClassGrade = 5;

                        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
                        {
                            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[i]);

                            if (IsSClassNationSetDeck(setDeck.index))
                            {
                                SClassGrade = 5;
                            }
                            else if (IsRClassNationSetDeck(setDeck.index))
                            {
                                SClassGrade = 7;
                            }
                            if (slotPlayerInfo.tableOriginCardInfo.grade >= SClassGrade)
                            {
                                data.CardCount++;
                            }
                        }
                    }
                }
                else
                {
                    // Plain nation rows: each owned card of this nation found in a slot adds one
                    // to CardCount.
                    foreach (KeyValuePair<long, object> userItem in GameManager.Instance.myAllPlayerCardMap)
                    {
                        GameManager.PlayerInfo playerInfo = userItem.Value as GameManager.PlayerInfo;

                        if (playerInfo.tableOriginCardInfo.set_nation_code == setDeck.set_code)
                        {
                            for (int k = 0; k < GlobalDefine.PLAYER_DECK_SLOT_COUNT; k++)
                            {
                                GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(playerCardID[k]);
                                if (playerCardID[k] == userItem.Key)
                                {
                                    data.CardCount++;
                                    break;
                                }
                            }
                        }
                    }
                }

				if (data.CardCount >= setDeck.set_count)
				{
				    data.bEnable = true;
				}
				else
				{
				    data.bEnable = false;
				}

				data.DeckType = setDeck.set_type;
				data.SetCode = setDeck.set_code;

				AllSetDeckMap.Add(item.Key, data);
			}

		}
	}
    
    /// <summary>
    /// Runs only over the two enhancement set types and dispatches on the table key to the matching
    /// updater, which adds at most one entry. Keys of those types with no case get no entry, so
    /// Sort and the panel never see them. The key lists mirror CheckBasicSetDeckEnable and must be
    /// kept in step so the stored state and the yes/no check agree.
    /// </summary>
    public void UpdateBasicSetDeck(long[] playerCardID)
    {
        if (AllSetDeckMap == null)
        {
            return;
        }

        foreach (KeyValuePair<int, object> item in GameManager.Instance.SetDeckTableMap)
        {
            GameManager.SetDeckTable setDeck = item.Value as GameManager.SetDeckTable;

            if (setDeck.set_type != (int)GameManager.SetDeckType.ATHLETE_ENHANCE_SPECIMIN &&
                setDeck.set_type != (int)GameManager.SetDeckType.MULTI_ENABLED_ATHLETE_ENHANCE_SPECMIN)
            {
                continue;
            }

            // Dispatch uses the dictionary key, while the S and R range tests elsewhere use the
            // row's index field.
            switch (item.Key)
            {
                case 1:		//특별 3강 : 3강이 5명 이상
                    UpdateBasicSetDeck_Special3Star_Mount(item.Key, playerCardID);
                    break;

                case 2:		//구단별 베스트 수비수 : 3강이상 5명 중 가장 많은 구단 
                    UpdateBasicSetDeck_BestDefense_Club(item.Key, playerCardID);
                    break;

                case 3:		//구단별 베스트 미드필더 : 3강이상 5명 중 가장 많은 구단 
                    UpdateBasicSetDeck_BestMiddle_Club(item.Key, playerCardID);
                    break;

                case 4:		//구단별 베스트 공격수
                    UpdateBasicSetDeck_BestAttack_Club(item.Key, playerCardID);
                    break;

                case 5:		//국가별 베스트 수비수 : 3강이상 5명 중 가장 많은 국가 
                    UpdateBasicSetDeck_BestDefense_Nation(item.Key, playerCardID);
                    break;

                case 6:		//국가별 베스트 미드필더 : 3강이상 5명 중 가장 많은 국가 
                    UpdateBasicSetDeck_BestMiddle_Nation(item.Key, playerCardID);
                    break;

                case 7:		//국가별 베스트 공격수
                    UpdateBasicSetDeck_BestAttack_Nation(item.Key, playerCardID);
                    break;

                case 8:		//신장 몬스터 : 선수종합포지션 GK중에서 '캐치' 30 이상 [7.09]캐치+캐치어빌리티 < 수정됨
                    UpdateBasicSetDeck_SonOfYashin(item.Key, playerCardID);
                    break;

                case 9:		//슈팅 몬스터 : 선수종합포지션 전체 중 '슈팅' 30 이상 [7.09]슈팅+슈팅어빌리티 <== 수정됨
                    UpdateBasicSetDeck_GoalGetter(item.Key, playerCardID);
                    break;

                case 10:	//드리블 몬스터 :  선수종합포지션 전체 중 '드리블' 30 이상 [7.09]드리블+드리블어빌리티 <== 수정됨
                    UpdateBasicSetDeck_ExpertiseTalent(item.Key, playerCardID);
                    break;

                case 11:	//패스 몬스터 :  선수종합포지션 전체 중 '패스' 30 이상 [7.09]패스+패스어빌리티 <== 수정됨
                    UpdateBasicSetDeck_PassRookie(item.Key, playerCardID);
                    break;

                case 12:	//수비 몬스터 : 선수종합포지션 전체 중 '수비' 30 이상 [7.09]수비+수비어빌리티 <== 수정됨
                    UpdateBasicSetDeck_ImpenetrableDefense(item.Key, playerCardID);
                    break;

                case 13:	//피지컬 몬스터 : 선수종합포지션 전체 중 '스태미너' 30 이상  [7.09]스태미너+체력어빌리티 <== 수정됨
                    UpdateBasicSetDeck_RolyPoly(item.Key, playerCardID);
                    break;




                case 14:	//몸값 몬스터 : 선수종합포지션 전체 중 '몸값' 15 이상
                    UpdateBasicSetDeck_ExpensiveMan(item.Key, playerCardID);
                    break;

                case 15:	//키다리 몬스터 : 185 이상
                    UpdateBasicSetDeck_Beanpole(item.Key, playerCardID);
                    break;

                case 16:	//난쟁이 몬스터 : 175 미만
                    UpdateBasicSetDeck_LittleMan(item.Key, playerCardID);
                    break;

                case 17:	//헤비급 선수단 : 80kg 이상
                    UpdateBasicSetDeck_HeavyField(item.Key, playerCardID);
                    break;

                case 18:	//라이트급 선수단 : 70kg 이하
                    UpdateBasicSetDeck_LightField(item.Key, playerCardID);
                    break;

                case 19:	//레드팀 : 3,4강
                    UpdateBasicSetDeck_TeamRed(item.Key, playerCardID);
                    break;

                case 20:	//엘리트팀 : 5,6강
                    UpdateBasicSetDeck_TeamElite(item.Key, playerCardID);
                    break;

                case 21:	//마스터팀 : 7,8강
                    UpdateBasicSetDeck_TeamMaster(item.Key, playerCardID);
                    break;

                case 22:	//레전드팀 : 전설의 9강
                    UpdateBasicSetDeck_TeamLegend(item.Key, playerCardID);
                    break;

                case 23:	//숙명의 라이벌전 : 3강 이상 3명
                    UpdateBasicSetDeck_Rivals(item.Key, playerCardID, 3);
                    break;

                case 24:	//숨통 트이는 선수 : 3강 이상 단 1번
                    UpdateBasicSetDeck_AnOxygenTank(item.Key, playerCardID);
                    break;

                case 25:	//양반들의 리그 : 프랑스 출신
                    UpdateBasicSetDeck_LeagueOfGentleMan(item.Key, playerCardID);
                    break;

                case 26:	//용감한 녀석들의 리그 : 이탈리아 출신
                    UpdateBasicSetDeck_LeagueOfBrave(item.Key, playerCardID);
                    break;

                case 27:	//축제의 리그 : 브라질 출신
                    UpdateBasicSetDeck_LeagueOfFestival(item.Key, playerCardID);
                    break;

                case 28:	//유럽 선발 : 5대리그 선수
                    UpdateBasicSetDeck_EuropAllStars(item.Key, playerCardID);
                    break;




                case 566:	//숙명의 라이벌전 : 5강 이상 3명
                    UpdateBasicSetDeck_Rivals(item.Key, playerCardID, 5);
                    break;
                case 567:	//숙명의 라이벌전 : 5강 이상 3명
                    UpdateBasicSetDeck_Rivals(item.Key, playerCardID, 5);
                    break;
                case 568:	//숙명의 라이벌전 : 5강 이상 3명
                    UpdateBasicSetDeck_Rivals(item.Key, playerCardID, 5);
                    break;
                case 569:	//숙명의 라이벌전 : 5강 이상 3명
                    UpdateBasicSetDeck_Rivals(item.Key, playerCardID, 5);
                    break;



                case 576:		//세계이름값 : 슈팅 월드클래스
                case 577:		//세계이름값 : 슈팅 월드클래스
                case 578:	//세계이름값 : 슈팅 월드클래스
                    UpdateBasicSetDeck_WorldStar(item.Key, playerCardID);
                    break;

                case 612:		// 5,6강
                case 613:	// 5,6강
                    UpdateBasicSetDeck_TeamElite(item.Key, playerCardID);
                    break;

                case 614:	// 7,8강
                case 615:	// 7,8강
                    UpdateBasicSetDeck_TeamMaster(item.Key, playerCardID);
                    break;

                case 616:	// 3,4강
                case 617: // 3,4강
                    UpdateBasicSetDeck_TeamRed(item.Key, playerCardID);
                    break;
            }
        }
    }
	
	/// <summary>
	/// Uses the same grade-2 count as CheckBasicSetDeck_RareMount. CardCount is kept even when the
	/// set is not met, but the card list is stored only when it is met, so an unmet entry keeps the
	/// constructor's empty list. A missing table row leaves ForeachCnt at 0, which any count meets.
	/// </summary>
	private void UpdateBasicSetDeck_Special3Star_Mount(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();

        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.grade == 2)
                {
                    retPlayerID.Add(nCardID);
					setDeckData.CardCount++;
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = null;
        int ForeachCnt = 0;
        setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            ForeachCnt = setDeckTable.set_count;
			setDeckData.SetCode = setDeckTable.set_code;
        }

        // Worked example: with set_count 5, five grade-2 slot cards mark the entry met and store
        // their IDs. Four such cards give CardCount 4 and an empty list, which puts the entry in
        // Sort's third tier.
        if (retPlayerID.Count >= ForeachCnt)
        {
            setDeckData.bEnable = true;
            setDeckData.arrPlayerCardID = retPlayerID;
        }
        setDeckData.DeckType = setDeckTable.set_type;

        AllSetDeckMap.Add(setdeckIndex, setDeckData);
    }
    
    /// <summary>
    /// Mirrors the keeper check: at most one keeper is collected, and the entry is met only when
    /// set_count equals that count. No entry is added when the table row is missing.
    /// </summary>
    private void UpdateBasicSetDeck_SonOfYashin(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.position == "GK")
                {
                    if (slotPlayerInfo.tableOriginCardInfo.catch_ability + slotPlayerInfo.add_catch_ability >= 30)
                    {
                        retPlayerID.Add(nCardID);
                        break;
                    }
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count == setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;

            setDeckData.CardCount = retPlayerID.Count;

            setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.DeckType = setDeckTable.set_type;
            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }
    
    /// <summary>
    /// Stores every qualifying card and its count even when the set is not met, so Sort can rank
    /// the entry by how close it is. No entry is added when the table row is missing.
    /// </summary>
    private void UpdateBasicSetDeck_GoalGetter(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.shoot_ability + slotPlayerInfo.add_shoot_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
            setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }
    
    /// <summary>
    /// Same shape as the shooting update, using dribble_ability plus add_dribble_ability with a
    /// threshold of 30.
    /// </summary>
    private void UpdateBasicSetDeck_ExpertiseTalent(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.dribble_ability + slotPlayerInfo.add_dribble_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
            setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }
    
    /// <summary>
    /// Same shape, using passing_ability plus add_passing_ability. Worked example: with set_count
    /// 4, three qualifying cards give CardCount 3 and an unmet entry.
    /// </summary>
    private void UpdateBasicSetDeck_PassRookie(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.passing_ability + slotPlayerInfo.add_passing_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
            setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }
    
    /// <summary>
    /// Same shape, using defensive_ability plus add_defensive_ability with no position filter.
    /// </summary>
    private void UpdateBasicSetDeck_ImpenetrableDefense(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.defensive_ability + slotPlayerInfo.add_defensive_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, using stamina_ability plus add_stamina_ability.
    /// </summary>
    private void UpdateBasicSetDeck_RolyPoly(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.stamina_ability + slotPlayerInfo.add_stamina_ability >= 30)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, using the table cost alone with a threshold of 15.
    /// </summary>
    private void UpdateBasicSetDeck_ExpensiveMan(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.cost >= 15)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;

            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, with table height 185 or more.
    /// </summary>
    private void UpdateBasicSetDeck_Beanpole(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.height >= 185)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, with table height below 175.
    /// </summary>
    private void UpdateBasicSetDeck_LittleMan(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.height < 175)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }
		
		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, with table weight 80 or more.
    /// </summary>
    private void UpdateBasicSetDeck_HeavyField(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.weight >= 80)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, with table weight 70 or less.
    /// </summary>
    private void UpdateBasicSetDeck_LightField(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if (slotPlayerInfo.tableOriginCardInfo.weight <= 70)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, counting grades 3 and 4 only; keys 616 and 617 also come here.
    /// </summary>
    private void UpdateBasicSetDeck_TeamRed(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ( (slotPlayerInfo.tableOriginCardInfo.grade == 3) || ( slotPlayerInfo.tableOriginCardInfo.grade == 4))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, counting grades 5 and 6 only; keys 612 and 613 also come here.
    /// </summary>
    private void UpdateBasicSetDeck_TeamElite(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ((slotPlayerInfo.tableOriginCardInfo.grade == 5) || (slotPlayerInfo.tableOriginCardInfo.grade == 6))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }
    
    /// <summary>
    /// Same shape, counting grades 7 and 8 only; keys 614 and 615 also come here.
    /// </summary>
    private void UpdateBasicSetDeck_TeamMaster(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ( (slotPlayerInfo.tableOriginCardInfo.grade == 7) || ( slotPlayerInfo.tableOriginCardInfo.grade == 8))
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }
    
    /// <summary>
    /// Same shape, counting grade 9 only.
    /// </summary>
    private void UpdateBasicSetDeck_TeamLegend(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                if ( slotPlayerInfo.tableOriginCardInfo.grade == 9)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }

    /// <summary>
    /// Uses the same matching as CheckBasicSetDeck_Rivals, but collects the matched card IDs and
    /// stops scanning once every code is covered. A card whose code was already covered is still
    /// added, so CardCount can exceed the number of codes. SetCode is not assigned, so it stays -1.
    /// The return value is always false, and UpdateBasicSetDeck does not read it.
    /// </summary>
    private bool UpdateBasicSetDeck_Rivals(int setdeckIndex, long[] playerCardID, int checkGrade)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();

        //세트덱의 필요 인원 수
        int count = 0;
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
        if (setDeckTable != null)
        {
            for (int i = 0; i < setDeckTable.playcode.Length; i++)
            {
                if (setDeckTable.playcode[i] > 0)
                {
                    count++;
                }
            }
        }

        bool[] isSatisfy = new bool[count];
        for (int i = 0; i < (count); i++)
        {
            isSatisfy[i] = false;
        }

        // isOk starts true, so the entry is marked met when no slot has card info or when there
        // are no positive codes.
        bool isOk = true;
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                // Slots below checkGrade are not matched, but the all-met test below still runs
                // after them.
                if (slotPlayerInfo.tableOriginCardInfo.grade >= checkGrade)
                {
                    for (int j = 0; j < count; j++)
                    {
                        if (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[j])
                        {
                            isSatisfy[j] = true;
                            // IDs are added in slot order, including a second card for a code that
                            // is already covered.
                            retPlayerID.Add(nCardID);
                            break;
                        }
                    }
                }

                isOk = true;
                for (int j = 0; j < isSatisfy.Length; j++)
                {
					isOk &= isSatisfy[j];
                }

                if (isOk)
                {
                    break;
                }
            }
        }

		if(isOk)
		{
			setDeckData.bEnable = true;
		}
		else
		{
			setDeckData.bEnable = false;
		}

		setDeckData.arrPlayerCardID = retPlayerID;
        setDeckData.CardCount = retPlayerID.Count;
        setDeckData.DeckType = setDeckTable.set_type;

        AllSetDeckMap.Add(setdeckIndex, setDeckData);

		return false;
    }
    
    /// <summary>
    /// SetCode and DeckType are filled only when a matching card is found. An unmet entry therefore
    /// keeps SetCode -1 and DeckType 0, yet it is still added with an empty list and CardCount 0,
    /// which places it in Sort's last tier.
    /// </summary>
    private void UpdateBasicSetDeck_AnOxygenTank(int setdeckIndex, long[] playerCardID)
    {
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null && slotPlayerInfo.tableOriginCardInfo.grade >= 3)
            {
                GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
                if (setDeckTable != null)
                {
                    if ((slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[0]) ||
                         (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[1]) ||
                         (slotPlayerInfo.tableOriginCardInfo.index == setDeckTable.playcode[2]))
                    {
                        retPlayerID.Add(nCardID);
						setDeckData.SetCode = setDeckTable.set_code;
                        setDeckData.DeckType = setDeckTable.set_type;
                        break;
                    }
                }
            }
        }

        // The early break keeps the list at zero or one card, so this test is the same as asking
        // whether any listed card was found.
        if (retPlayerID.Count == 1)
        {
			setDeckData.bEnable = true;

        }
        else
        {
			setDeckData.bEnable = false;
		}

		setDeckData.arrPlayerCardID = retPlayerID;
        setDeckData.CardCount = retPlayerID.Count;

		AllSetDeckMap.Add(setdeckIndex, setDeckData);
    }

	/// <summary>
	/// 양반들의 리그  	: 프랑스 출신
	/// </summary>
	private void UpdateBasicSetDeck_LeagueOfGentleMan(int setdeckIndex, long[] playerCardID)
    {
        // The entry is added only when the table row exists. CardCount is the number of slots with
        // league 10024, whether or not the set is met.
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10024)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;			
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

			AllSetDeckMap.Add(setdeckIndex, setDeckData);

        }
    }

    /// <summary>
    /// 용감한 녀석들의 리그 :	이탈리아 출신
    /// </summary>
    private void UpdateBasicSetDeck_LeagueOfBrave(int setdeckIndex, long[] playerCardID)
    {
        // Same as the 10024 league update, but for league 10025.
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10025)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }
			setDeckData.SetCode = setDeckTable.set_code;

			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

			AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }

    /// <summary>
    /// 축제의 리그    	: 브라질 출신
    /// </summary>
    private void UpdateBasicSetDeck_LeagueOfFestival(int setdeckIndex, long[] playerCardID)
    {
        // Same pattern for league 10026; the card list keeps every matching slot's ID.
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10026)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }

			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

            AllSetDeckMap.Add(setdeckIndex, setDeckData);
        }
    }

    /// <summary>
    /// 유럽 선발    	: 유럽출신
    /// </summary>
    private void UpdateBasicSetDeck_EuropAllStars(int setdeckIndex, long[] playerCardID)
    {
        // Same pattern for league 10027.
        ArrayList retPlayerID = new ArrayList();
        SetDeckData setDeckData = new SetDeckData();
        for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
            if (slotPlayerInfo != null)
            {
                //변경된 부분 필요개수 확인
                if (slotPlayerInfo.tableOriginCardInfo.league == 10027)
                {
                    retPlayerID.Add(nCardID);
                }
            }
        }

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);

        if (setDeckTable != null)
        {
            if (retPlayerID.Count >= setDeckTable.set_count)
            {
                setDeckData.bEnable = true;
            }
            else
            {
                setDeckData.bEnable = false;
            }

			setDeckData.SetCode = setDeckTable.set_code;

			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

			AllSetDeckMap.Add(setdeckIndex, setDeckData);
		}
	}

    /// <summary>
    /// 세계 최고들		: 월드 클래스
    /// </summary>
    private void UpdateBasicSetDeck_WorldStar(int setdeckIndex, long[] playerCardID)
    {
		// Stores the slots whose card has worldcupType 1. Worked example: with set_count 2, one
		// such card gives CardCount 1 and an unmet entry in Sort's third tier.
		ArrayList retPlayerID = new ArrayList();
		SetDeckData setDeckData = new SetDeckData();

		for (int i = 0; i < GlobalDefine.PLAYER_DECK_SLOT_COUNT; i++)
        {
            long nCardID = playerCardID[i];
            GameManager.PlayerInfo slotPlayerInfo = GameManager.Instance.GetMyPlayerCardInfo(nCardID);
			if (slotPlayerInfo != null)
			{
				if(slotPlayerInfo.tableOriginCardInfo.worldcupType == 1)
				{
					retPlayerID.Add(nCardID);
				}
			}
		}

		GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(setdeckIndex);
		if (setDeckTable != null)
		{
			if (retPlayerID.Count >= setDeckTable.set_count)
			{
				setDeckData.bEnable = true;
			}
			else
			{
				setDeckData.bEnable = false;
			}

			setDeckData.SetCode = setDeckTable.set_code;
			setDeckData.arrPlayerCardID = retPlayerID;
            setDeckData.CardCount = retPlayerID.Count;
            setDeckData.DeckType = setDeckTable.set_type;

			AllSetDeckMap.Add(setdeckIndex, setDeckData);
		}
	}
		
	/// <summary>
	/// Only the entry keyed by ChangeSetDeck can become active. If that set is no longer met, the
	/// choice is cleared on TeamManagingMain and the panel's slot set code is reset to 0, so later
	/// passes find no chosen set. If ChangeSetDeck names a key absent from the map, every entry
	/// ends inactive and the choice is left unchanged.
	/// </summary>
	public void UpdateActiveSetDeckState()
	{
		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			if (item.Key == TeamManagingMain.Instance.ChangeSetDeck)
			{
				if (item.Value.bEnable == false)
				{
					item.Value.bActive = false;
					// Only TeamManagingMain and entry fields change inside this loop. Adding or
					// removing map entries here would break the enumeration of AllSetDeckMap.
					TeamManagingMain.Instance.ChangeSetDeck = 0;
					TeamManagingMain.Instance.SelectionPlayerScript.PlayerDeckSlot_UpdateSetDeckCode(0);
				}
				else 
				{
					item.Value.bActive = true;
				}
			}
			else 
			{
				item.Value.bActive = false;
			}
		}
    }

	/// <summary>
	/// Rebuilds the map in four tiers. First comes the active entry. Next are met but inactive
	/// entries, ordered by the table's sort value. Then come unmet entries with some matching
	/// cards, ordered by how few cards are missing. Last are unmet entries with none, again ordered
	/// by sort value. Within one bucket the earlier map order is kept, and the order exists only in
	/// the order in which entries are added to the new dictionary.
	/// </summary>
	public void Sort()
	{
		if (AllSetDeckMap == null)
		{
			return;
		}

		//1. 활성화 세트덱부터 박는다
		Dictionary<int, SetDeckData> SortSetDeckData = new Dictionary<int, SetDeckData>();
		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			if (item.Value.bActive)
			{
				SortSetDeckData.Add(item.Key, item.Value);
				
			}
		}
		
		//2. 2~10. 활성화 가능한 세트덱들 모음
		ArrayList[] ActiveEnableSetDeck = new ArrayList[AllSetDeckMap.Count];
		// Buckets are indexed directly by the row's sort value, so every sort value must be below
		// the number of map entries. Rows whose table lookup fails are left out of the sorted map.
		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			if (!item.Value.bActive && item.Value.bEnable)
			{
				GameManager.SetDeckTable setdeckTable = GameManager.Instance.GetSetDeckTableData(item.Key);
				if (setdeckTable != null)
				{
					if (ActiveEnableSetDeck[setdeckTable.sort] == null)
					{
						ActiveEnableSetDeck[setdeckTable.sort] = new ArrayList();
					}
					ActiveEnableSetDeck[setdeckTable.sort].Add((int)item.Key);
				}
			}
		}

		//3. 11. 활성화 불가능한데 개수가 부족하지 않는 세트덱들( 1개라도 잇으면 셋덱 표시 )
		ArrayList[] ActiveDisableAvailable = new ArrayList[GlobalDefine.PLAYER_DECK_SLOT_COUNT];
		// The bucket index is PLAYER_DECK_SLOT_COUNT minus CardCount, so fuller sets come first.
		// With 11 slots, for example, CardCount 9 lands in bucket 2, ahead of CardCount 4 in
		// bucket 7. The index stays in range for CardCount from 1 up to the slot count.
		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			if (!item.Value.bActive && !item.Value.bEnable && item.Value.CardCount > 0)
			{
				if (ActiveDisableAvailable[GlobalDefine.PLAYER_DECK_SLOT_COUNT-item.Value.CardCount] == null)
				{
					ActiveDisableAvailable[GlobalDefine.PLAYER_DECK_SLOT_COUNT-item.Value.CardCount] = new ArrayList();
				}
				ActiveDisableAvailable[GlobalDefine.PLAYER_DECK_SLOT_COUNT-item.Value.CardCount].Add((int)item.Key);
			}
		}
		
		//4. 12. 활성화 불가능하고 개수가 부족한 세트덱들
		ArrayList[] ActiveDisableLimitCount = new ArrayList[AllSetDeckMap.Count];
		// Holds entries with CardCount 0, bucketed by sort value like the second tier and dropped
		// if their table row is missing.
		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			if (!item.Value.bActive && !item.Value.bEnable && item.Value.CardCount == 0)
			{
				GameManager.SetDeckTable setdeckTable = GameManager.Instance.GetSetDeckTableData(item.Key);
				if (setdeckTable != null)
				{
					if (ActiveDisableLimitCount[setdeckTable.sort] == null)
					{
						ActiveDisableLimitCount[setdeckTable.sort] = new ArrayList();
					}
					ActiveDisableLimitCount[setdeckTable.sort].Add((int)item.Key);
				}
			}
		}

		// Buckets are appended in ascending index order within each tier. Each entry falls into
		// exactly one tier, so SortSetDeckData.Add never meets a duplicate key.
		for (int i = 0; i < ActiveEnableSetDeck.Length; i++)
		{
			if (ActiveEnableSetDeck[i] == null)
			{
				continue;
			}
			foreach (int setdeckindex in ActiveEnableSetDeck[i])
			{
				SetDeckData setDeckData = new SetDeckData();
				// TryGetValue replaces the freshly made SetDeckData. A key missing from the map
				// would come back as null and be skipped.
				AllSetDeckMap.TryGetValue(setdeckindex, out setDeckData);
				if (setDeckData != null)
				{
					SortSetDeckData.Add(setdeckindex, setDeckData);
				}
			}
		}

        // The third tier is appended after all met entries, so an unmet set never appears before a
        // met one.
        for (int i = 0; i < ActiveDisableAvailable.Length; i++)
		{
			if (ActiveDisableAvailable[i] == null)
			{
				continue;
			}
			foreach (int setdeckindex in ActiveDisableAvailable[i])
			{
				SetDeckData setDeckData = new SetDeckData();
				AllSetDeckMap.TryGetValue(setdeckindex, out setDeckData);
				if (setDeckData != null)
				{
					SortSetDeckData.Add(setdeckindex, setDeckData);
				}
			}
		}

		// The last tier is appended after everything else.
		for (int i = 0; i < ActiveDisableLimitCount.Length; i++)
		{
		
			if (ActiveDisableLimitCount[i] == null)
			{
				continue;
			}
			foreach (int setdeckindex in ActiveDisableLimitCount[i])
			{
				SetDeckData setDeckData = new SetDeckData();
				AllSetDeckMap.TryGetValue(setdeckindex, out setDeckData);
				if (setDeckData != null)
				{
					SortSetDeckData.Add(setdeckindex, setDeckData);
				}
			}
		}

		// Clearing empties the old dictionary object before the field is pointed at
		// SortSetDeckData, so any reference to the old map taken earlier now sees no entries.
		AllSetDeckMap.Clear();
		AllSetDeckMap = SortSetDeckData;
	}
	
	/// <summary>
	/// Marks each met nation entry whose SetCode equals the manager card's nation_code, and each
	/// met club entry whose SetCode equals its club_code. It stores the card's nation_set_code or
	/// club_set_code in SetCodeManager, and other met nation and club entries are reset. An unknown
	/// manager card ID returns without changes. Worked example: a manager with nation_code 40 tags
	/// a met nation entry whose SetCode is 40.
	/// </summary>
	public void CheckManagerSetDeck(long managerCardID)
	{
		if (AllSetDeckMap == null)
		{
			return;
		}
		


		int nSetCode = -1;
		int nSetNationType = -1;
	    GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(managerCardID);
		if (managerInfo != null)
		{
            nSetCode = managerInfo.tableOriginCardInfo.club_code;
            nSetNationType = managerInfo.tableOriginCardInfo.nation_code;
		}
		else
		{
			return;
		}


		foreach (KeyValuePair<int, SetDeckData> item in AllSetDeckMap)
		{
			// Only met entries receive manager tags. Because UpdateAllSetDeck rebuilds the map
			// just before this runs, unmet entries keep the constructor's false and 0.
			if (item.Value.bEnable)
			{
				// Basic set types match neither branch, so their manager fields are left as they
				// are.
				if (item.Value.DeckType == (int)GameManager.SetDeckType.NATION)
				{
					if (item.Value.SetCode == nSetNationType)
					{
						item.Value.bManager = true;
        				item.Value.SetCodeManager = managerInfo.tableOriginCardInfo.nation_set_code;
					}
					else
					{
						item.Value.bManager = false;
                        item.Value.SetCodeManager = 0;
                    }
				}
                else if(item.Value.DeckType == (int)GameManager.SetDeckType.CLUB)
                {
					if (item.Value.SetCode == nSetCode)
					{
						item.Value.bManager = true;
        				item.Value.SetCodeManager = managerInfo.tableOriginCardInfo.club_set_code;
					}
					else
					{
						item.Value.bManager = false;
                        item.Value.SetCodeManager = 0;
                    }
                }
            }
		}
	}

    /// <summary>
    /// Returns set_count of the chosen set, or -1 when GetSetDeckTableData finds no row for
    /// ChangeSetDeck.
    /// </summary>
    public int GetActiveSetDeckNeedPlayerCount()
    {
        GameManager.SetDeckTable setDeckTable = GameManager.Instance.GetSetDeckTableData(TeamManagingMain.Instance.ChangeSetDeck);
	    if (setDeckTable != null)
		{
            return setDeckTable.set_count;
        }

        return -1;
    }
}
