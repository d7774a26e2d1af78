/*
 * Holds a flat catalogue of integer result codes and a lookup table that turns each code into a
 * message string plus a Msg_Type category. The constants are compile-time values that code
 * elsewhere compares against or returns. The table is a separate static dictionary keyed by the
 * same numbers, written as literals. Codes are grouped by range, mostly one hundred per feature
 * area, with 0 as Success and the later groups from 7101 fenced by regions. Nothing links the two
 * halves at compile time, so each new or renumbered code needs a matching dictionary edit by hand.
 */
namespace ChaGuPacketLib.WebRes
{
	/// <summary>
	/// Declared static because it carries only constants and one shared table, and a static class
	/// cannot be instantiated. Reading a const does not run the static initializer, because const
	/// values are copied into the calling code at compile time. The first access to msgDic builds
	/// the whole dictionary in one step.
	/// </summary>
	public static class ResInfo
	{
		/// <summary>
		/// Every other constant in this class is nonzero. In msgDic this code maps to
		/// Msg_Type.NONE, and the only other codes with that category are 1, 2 and 13.
		/// </summary>
		public const int Success = 0;
		/// <summary>
		/// Codes 1 to 34 form the general block shared across features: currency shortfalls,
		/// malformed header or data, session and sequence checks, database failures and storage
		/// limits. These are const, so a changed value reaches another assembly only after that
		/// assembly is recompiled. A build made against the old number keeps using the old one.
		/// </summary>
		public const int E_UnKnown = 1;
		public const int E_RequestType = 2;
		/// <summary>
		/// E_NotEnoughGold shows the lookup path. A caller holding result 3 reads msgDic[3] and
		/// gets the ResultMsg built with the gold shortage text and Msg_Type.POPUP. Codes 3, 4, 5,
		/// 32 and 34 each name a resource the account lacks, and all five map to POPUP.
		/// </summary>
		public const int E_NotEnoughGold = 3;
		public const int E_NotEnoughCash = 4;
		public const int E_NotEnoughSocialPoint = 5;
		public const int E_HeaderString = 6;
		public const int E_DataString = 7;
		/// <summary>
		/// E_Session and E_Sequece (8 and 9) both map to POPUP in msgDic. The duplicate-login code
		/// 11 below maps to FORCE_RESTART instead.
		/// </summary>
		public const int E_Session = 8;
		public const int E_Sequece = 9;
		public const int E_GameState = 10;
		/// <summary>
		/// E_DupLogin is the first code in the table with Msg_Type.FORCE_RESTART. In the general
		/// block, the other codes with that category are 18 and 25 through 31.
		/// </summary>
		public const int E_DupLogin = 11;
		public const int E_RequestData = 12;
		public const int E_DB = 13;
		/// <summary>
		/// E_RequestLimit (14) is a separate code from E_PC_ID_RequestLimit (130) further down.
		/// Both map to POPUP, so choosing one over the other changes only the message text, not the
		/// category.
		/// </summary>
		public const int E_RequestLimit = 14;
		public const int E_NotSell = 15;
		public const int E_Full_ItemStorage = 16;
		public const int E_Full_CharacterStorage = 17;
		public const int E_PriceError = 18;
		public const int E_KeyPlayerSlotInfo = 19;
		public const int E_InvalidItemCode = 20;
		public const int E_TradeItemInfo = 21;
		public const int E_SelectSvrPcInfo = 22;
		/// <summary>
		/// E_RechargeBallTime and E_RechargeBallCount (23, 24) pair with
		/// E_RechargeSuperCupTokenCount and E_RechargeSuperCupTokenTime (30, 31). The first pair is
		/// ordered time then count and the second count then time. The first pair maps to POPUP and
		/// the second to FORCE_RESTART.
		/// </summary>
		public const int E_RechargeBallTime = 23;
		public const int E_RechargeBallCount = 24;
		public const int E_InvalidShopIndex = 25;
		public const int E_EventInfo = 26;
		public const int E_XMLTable = 27;
		public const int E_MininumPlayTime = 28;
		/// <summary>
		/// In the general block, this is the only code whose msgDic message is written entirely in
		/// English.
		/// </summary>
		public const int E_ParseJsonStringError = 29;
		public const int E_RechargeSuperCupTokenCount = 30;
		public const int E_RechargeSuperCupTokenTime = 31;
		public const int E_NotEnoughVipMileage = 32;
		public const int E_NotPurchasableItem = 33;
		/// <summary>
		/// This closes the general block. Values 35 through 100 are not assigned, so the next free
		/// general code is 35.
		/// </summary>
		public const int E_NotEnoughCombineMileage = 34;


		/// <summary>
		/// Codes 101 to 132 cover version checks, external token checks, session creation, account
		/// and team-name checks, and initial data loading. Most loading and session failures here
		/// map to FORCE_RESTART. The loading codes 120 and 132 map to GO_TITLE instead.
		/// </summary>
		public const int E_Version = 101;
		/// <summary>
		/// The two codes 102 and 103 spell the prefix with a lower-case k, while 104 uses an
		/// upper-case one. C# names are case-sensitive, so each reference must match its spelling
		/// exactly.
		/// </summary>
		public const int E_kakaoTokenUnAuthorized = 102;
		public const int E_kakaoTokenUnregisteredUser = 103;
		public const int E_KakaoTokenSvrError = 104;
		public const int E_MakeSession = 105;
		public const int E_RegisterSession = 106;
		public const int E_Account = 107;
		/// <summary>
		/// E_NoTeamName through E_ProhibitPCName (108 to 111) map to FORCE_RESTART. The length
		/// check E_LengthPCName (112) maps to POPUP.
		/// </summary>
		public const int E_NoTeamName = 108;
		public const int E_NoTeamData = 109;
		public const int E_ExistPCName = 110;
		public const int E_ProhibitPCName = 111;
		public const int E_LengthPCName = 112;
		public const int E_LoadCharacter = 113;
		public const int E_LoadItem = 114;
		public const int E_LoadScore = 115;
		public const int E_LoadFriend_DB = 116;
		public const int E_FriendReqCount = 117;
		public const int E_FriendStringLen = 118;
		public const int E_SLeagueInfoError = 119;
		public const int E_TotalPlayCountInfo = 120;
		public const int E_PostInfoRecvError = 121;
		public const int E_InviteDayLimit = 122;
		public const int E_GetSelectPostData = 123;
		public const int E_AddPlayerData = 124;
		/// <summary>
		/// E_Publisher, E_StoreType and E_WithDrawAccount (125 to 127) map to POPUP.
		/// E_BannedAccount (128) maps to FORCE_RESTART.
		/// </summary>
		public const int E_Publisher = 125;
		public const int E_StoreType = 126;
		public const int E_WithDrawAccount = 127;
		public const int E_BannedAccount = 128;
		public const int E_TimeSyncInterval = 129;
		public const int E_PC_ID_RequestLimit = 130;
		/// <summary>
		/// This is a separate code from E_Version (101). 101 maps to POPUP and 131 maps to
		/// FORCE_RESTART.
		/// </summary>
		public const int E_IOS_LOW_VERSION = 131;
		public const int E_LoadBuffInfo = 132;

		/// <summary>
		/// Codes 201 to 214 cover card level-up, grade-up, the represent player, deck setup,
		/// combining and condition updates. Value 204 is not assigned, so a new code in this block
		/// can take 204 or any value from 215 up without clashing.
		/// </summary>
		public const int E_MaxLevel = 201;
		public const int E_MaterialCount = 202;
		public const int E_LevelupFail = 203;
		public const int E_GradeUp_MaxGrade = 205;
		public const int E_GradeUp_Level = 206;
		public const int E_GradeUp_Material_Item = 207;
		public const int E_GradeUp_Material_Card = 208;
		public const int E_NewRepresentPlayer = 209;
		public const int E_SetDeckInfo = 210;
		public const int E_KeyPlayerCombine = 211;
		/// <summary>
		/// The three condition codes 212 to 214 map to Msg_Type.LOG, and they are the first LOG
		/// entries in the table.
		/// </summary>
		public const int E_PlayerConditionChangeTableValue = 212;
		public const int E_UpdatePlayerCardCondition = 213;
		public const int E_UpdatePlayerCardConditionMinTime = 214;


		/// <summary>
		/// Codes 301 to 313 cover match start and league play end: slot space, ball points, boost
		/// payment, match timing, reward updates, start items, rented players and cost. 303 and 304
		/// map to LOG and 312 maps to FORCE_RESTART. Every other code in the block maps to POPUP.
		/// </summary>
		public const int E_EmptySlotCount = 301;
		public const int E_PlayNotEnoughBallPoint = 302;
		public const int E_PlayBoostPaymentType = 303;
		public const int E_DetailTeamInfo = 304;
		public const int E_LeaguePlay_TimeError = 305;
		public const int E_LeaguePlayEnd_Update_GameMoney = 306;
		public const int E_LeaguePlayEnd_Update_AddGameMoney = 307;
		public const int E_LeaguePlayEnd_Update_Item = 308;
		public const int E_SelectItem = 309;
		public const int E_RentPlayerInfo = 310;
		public const int E_RentPlayerDuplicate = 311;
		public const int E_ChangedFriendRentPlayerInfo = 312;
		public const int E_CostOver = 313;



		/// <summary>
		/// Codes 401 to 409 cover the single league, and values 402 to 404 are not assigned. msgDic
		/// has entries for 401 and for 405 to 408.
		/// </summary>
		public const int E_SingleLeagueCreateFail = 401;
		public const int E_SLeaguePlay_Content = 405;
		public const int E_SLeaguePlay_PlayerRecord = 406;
		public const int E_SLeaguePlay_PlayerRecordCount = 407;
		public const int E_SLeaguePlay_NpcPlayerRecord = 408;
		/// <summary>
		/// E_SLeaguePlay_PlayGold (409) has no entry in msgDic. msgDic[409] throws
		/// KeyNotFoundException, and TryGetValue returns false for it.
		/// </summary>
		public const int E_SLeaguePlay_PlayGold = 409;


		/// <summary>
		/// Codes 501 to 521 cover the friend and group battle leagues: rank-request state, rank
		/// reads, group membership, refresh timing, play records, play gold, open time and booster
		/// limits. 503 to 507 and 521 map to LOG, and 516 and 518 map to FORCE_RESTART. The rest of
		/// the block maps to POPUP.
		/// </summary>
		public const int E_BattleLeagueFriendRankRequestState = 501;
		public const int E_BattleLeagueGroupRankRequestState = 502;
		public const int E_BattleLeagueFriendRankDB = 503;
		public const int E_BattleLeagueGroupRankDB = 504;
		public const int E_GroupBattleNotJoined = 505;
		public const int E_LoadBattleLeagueJoin = 506;
		public const int E_LoadBattleLeagueGroup_DB = 507;
		public const int E_RefreshFriendTeamPowerTime = 508;
		public const int E_RefreshGroupTeamPowerTime = 509;
		/// <summary>
		/// Friend and group variants come in matching pairs, with the friend code one lower.
		/// Examples are 501/502, 503/504, 508/509, 510/511, 512/513 and 514/515.
		/// </summary>
		public const int E_FriendBattleLeaguePlay_PlayerRecord = 510;
		public const int E_GroupBattleLeaguePlay_PlayerRecord = 511;
		public const int E_FriendBattleLeaguePlay_PlayerRecordCount = 512;
		public const int E_GroupBattleLeaguePlay_PlayerRecordCount = 513;
		public const int E_FriendBattlePlay_PlayGold = 514;
		public const int E_GroupBattlePlay_PlayGold = 515;
		public const int E_ResetGroupBattleLeague = 516;
		public const int E_RequestInGameUseItem = 517;
		public const int E_NotOpenBattleMode = 518;
		public const int E_OverSeasonBattlePlayCount = 519;
		public const int E_OverIngameBoosterCount = 520;
		public const int E_NotCompleteGroupBattleConfig = 521;


		/// <summary>
		/// Codes 601 to 607 cover the mini game: game info, rank request state, play gold, and
		/// checks on play time, combo and score. All seven map to POPUP.
		/// </summary>
		public const int E_MiniGameInfo = 601;
		public const int E_MiniGameRankRequestState = 602;
		public const int E_MiniGame_PlayGold = 603;
		public const int E_MiniGame_PlayTimeError = 604;
		public const int E_MiniGame_ComboError = 605;
		public const int E_MiniGame_ScorePlayTimeError = 606;
		public const int E_MiniGame_LimitScoreError = 607;


		/// <summary>
		/// Codes 701 to 710 cover special mode: stage, enemy team, play gold, obstacle-stage items,
		/// social point, previous stage, item count, stage number, already open and star points.
		/// All ten map to POPUP.
		/// </summary>
		public const int E_SpecialMode_Stage = 701;
		public const int E_SpecialMode_EnemyTeam = 702;
		public const int E_SpecialMode_PlayGold = 703;
		public const int E_SpecialMode_ObstacleStage_Item = 704;
		public const int E_SpecialMode_SocialPoint = 705;
		public const int E_SpecialMode_PrevStage = 706;
		public const int E_SpecialMode_CheckItemCount = 707;
		public const int E_SpecialMode_CheckStageNo = 708;
		public const int E_SpecialMode_AlreadyOpen = 709;
		public const int E_SpecialMode_StarPoint = 710;


		/// <summary>
		/// Codes 801 to 821 cover missions: table lookup, type and number, completion and reward
		/// state, daily refresh and completion time, and concurrency and time limits on basic and
		/// open-event missions. They also cover league missions and condition numbers. 806 and 807
		/// map to FORCE_RESTART and the rest map to POPUP.
		/// </summary>
		public const int E_InvalidMission = 801;
		public const int E_MissionType = 802;
		public const int E_MissionNumber = 803;
		/// <summary>
		/// E_AleadyCompleteMission (804) concerns completion. E_AleadyRewardMission (819) concerns
		/// a second reward request for the same mission, and 818 concerns a reward request for a
		/// failed mission.
		/// </summary>
		public const int E_AleadyCompleteMission = 804;
		public const int E_MissionResult = 805;
		public const int E_RefreshDailyMissionTime = 806;
		public const int E_DailyMissionDate = 807;
		public const int E_OverConcurrentBasicMission = 808;
		public const int E_PrevMissionClear = 809;
		public const int E_PlayCountBasicMisic = 810;
		public const int E_OverConcurrenOpenEventMission = 811;
		public const int E_OverTimeOpenEventMission = 812;
		public const int E_OpenEventMissionExpired = 813;
		public const int E_CompleteChallengeMission = 814;
		public const int E_LeagueMissionExist = 815;
		public const int E_LeagueGrade = 816;
		public const int E_ReplayLeagueMissionType = 817;
		public const int E_FailMissionReward = 818;
		public const int E_AleadyRewardMission = 819;
		public const int E_FindUserMission = 820;
		public const int E_InvalidCondition = 821;

		/// <summary>
		/// Codes 901 to 911 cover purchases and billing. In msgDic, 901 to 905, 910 and 911 map to
		/// GO_TITLE, 909 maps to FORCE_RESTART, and 906 to 908 map to POPUP. This block therefore
		/// holds most of the table's GO_TITLE entries.
		/// </summary>
		public const int E_Purchase_Initialize = 901;
		public const int E_Purchase_Verify = 902;
		public const int E_Purchase_Consume = 903;
		public const int E_Purchase_String = 904;
		public const int E_BillingItemid = 905;
		public const int E_NoShopList = 906;
		public const int E_PurchasePaymentType = 907;
		public const int E_NotMatchShopIndex = 908;
		public const int E_GiftTarget = 909;
		public const int E_BillingHttpRequest = 910;
		public const int E_BuyGiveItem = 911;






		/// <summary>
		/// From here on, several features own a single short block per hundred.
		/// E_Tutorial_AlreadyComplete is the only code in the 1000 block and maps to GO_TITLE.
		/// </summary>
		public const int E_Tutorial_AlreadyComplete = 1001;

		/// <summary>
		/// E_CrossPromotion_Regist (1101) has no entry in msgDic. Code that presents results by
		/// looking them up must handle a missing key for it, as it must for 409 and 7405.
		/// </summary>
		public const int E_CrossPromotion_Regist = 1101;

		/// <summary>
		/// E_APKCERT_Failed (1201) maps to GO_TITLE, while S_APKCERT (1202) maps to FORCE_RESTART.
		/// </summary>
		public const int E_APKCERT_Failed = 1201;
		/// <summary>
		/// S_APKCERT and S_WithDraw (1301) are the only constants besides Success that lack the E_
		/// prefix. Both still map to FORCE_RESTART, so a caller cannot rely on the prefix alone to
		/// choose how a result is handled.
		/// </summary>
		public const int S_APKCERT = 1202;

		public const int S_WithDraw = 1301;

		/// <summary>
		/// E_AttendanceDay and E_AttendanceCount (1401, 1402) both map to FORCE_RESTART.
		/// </summary>
		public const int E_AttendanceDay = 1401;
		public const int E_AttendanceCount = 1402;

		/// <summary>
		/// E_VipMileageInfo takes 1403, inside the attendance hundred rather than a block of its
		/// own, and maps to LOG. It is a separate code from E_NotEnoughVipMileage (32) in the
		/// general block.
		/// </summary>
		public const int E_VipMileageInfo = 1403;

		/// <summary>
		/// This is the only code in the 1500 block, and it maps to FORCE_RESTART.
		/// </summary>
		public const int E_OtherTeamINfo = 1501;

		/// <summary>
		/// Codes 1601 to 1610 form the E_GoldenGoal group. 1601 to 1603 map to FORCE_RESTART, and
		/// 1604 to 1610 map to LOG.
		/// </summary>
		public const int E_GoldenGoal_MatchUser = 1601;
		public const int E_GoldenGoal_MatchUserCount_DB = 1602;
		public const int E_GoldenGoal_Mission_Already = 1603;
		public const int E_GoldenGoal_AccountSet = 1604;
		public const int E_GoldenGoal_SettingInfo = 1605;
		public const int E_GoldenGoal_ScoreUpdate = 1606;
		public const int E_GoldenGoal_ScoreIncrease = 1607;
		public const int E_GoldenGoal_Booster = 1608;
		public const int E_GoldenGoalRankRequestState = 1609;
		public const int E_GoldenGoalRankReceResult = 1610;


		/// <summary>
		/// The multi-deck codes 1701 to 1703 and the bingo codes 1801 and 1802 all map to LOG.
		/// </summary>
		public const int E_MultiDeck_DeckNo = 1701;
		public const int E_MultiDeck_DeckName_Len = 1702;
		public const int E_MultiDeck_UsedDeck = 1703;

		public const int E_Bingo_Alreday_Recv = 1801;
		public const int E_Bingo_CreateMission = 1802;

		/// <summary>
		/// Codes 1901 to 1907 cover the super cup: open time, rank lookups for the player and the
		/// opponent, the match-rank limit, reward state and playing against one's own team. 1902
		/// and 1903 map to LOG and 1905 maps to POPUP. The rest map to FORCE_RESTART.
		/// </summary>
		public const int E_NotOpenSuperCupMode = 1901;
		public const int E_GetSuperCupMyRank = 1902;
		public const int E_GetSuperCupEnemyRank = 1903;
		public const int E_EnableMatchRankLimit = 1904;
		public const int E_SuperCupRankRequestState = 1905;
		public const int E_SUPERCUP_IOS = 1906;
		public const int E_SuperMatchMyTeam = 1907;

		/// <summary>
		/// Codes 2001 to 2003 and 2101 to 2105 cover two card-strengthening flows. Every entry in
		/// both blocks maps to FORCE_RESTART, and each message begins with a bracketed tag that
		/// names its flow.
		/// </summary>
		public const int E_PlusLevelupFail = 2001;
		public const int E_InitPlusLevelUpFail = 2002;
		public const int E_CheckPlusLevelTryCount = 2003;

		public const int E_MasterCardGradeUp_MaxLevel = 2101;
		public const int E_MasterCardGradeUp_AlreadyMaxGrade = 2102;
		public const int E_MasterCardGradeUp_CheckTargetPlayerCard = 2103;
		public const int E_MasterCardGradeUp_CheckMaterialPlayerCard = 2104;
		public const int E_MasterCardGradeUp_CheckMaterialItemCard = 2105;

		/// <summary>
		/// Codes 2201 to 2205 cover attendance for new and inactive accounts: eligibility, expiry
		/// and the day value. All five map to FORCE_RESTART.
		/// </summary>
		public const int E_NewAccountAttendance_NotNewAccount = 2201;
		public const int E_NewAccountAttendance_Expiration = 2202;
		public const int E_InActiveAccountAttendance_NotInActiveAccount = 2203;
		public const int E_InActiveAccountAttendance_Expiration = 2204;
		public const int E_InActiveAccountAttendance_DayZero = 2205;

		/// <summary>
		/// E_SaveTactics codes 2301 and 2302 reject an invalid formation number or active preset
		/// number. Both map to FORCE_RESTART.
		/// </summary>
		public const int E_SaveTactics_Formation_Invalid = 2301;
		public const int E_SaveTactics_ActivePresetNo_Invalid = 2302;

		/// <summary>
		/// Codes 2401 to 2410 cover live battles, and value 2406 is not assigned. 2401 to 2408 map
		/// to POPUP. 2409 and 2410, which both concern the opponent's record, map to FORCE_RESTART.
		/// </summary>
		public const int E_LiveBattle_BattleType = 2401;
		public const int E_LiveBattle_EnemyAccount = 2402;
		public const int E_LiveBattle_PlayStartInterval = 2403;
		public const int E_LiveBattle_InvalidPrepareInfo = 2404;
		public const int E_LiveBattle_LiveTicket = 2405;
		public const int E_LiveBattle_GamePlayTime = 2407;
		public const int E_LiveBattle_UnUsualEnd = 2408;
		public const int E_LiveBattle_FindEnemyBattleRecord = 2409;
		public const int E_LiveBattle_ExistEnemyMatchResult = 2410;
    
		/// <summary>
		/// E_RedisCache_Connection and E_RedisCache_Set (2501, 2502) report a failed cache
		/// connection or cache write, and both map to FORCE_RESTART. After 2502 the numbering jumps
		/// to 7101, so 2503 through 7100 are unassigned.
		/// </summary>
		public const int E_RedisCache_Connection = 2501;
		public const int E_RedisCache_Set = 2502;

		#region CupMode
		/// <summary>
		/// From here, feature groups sit in regions and start at 7101. The CupMode group runs from
		/// 7101 to 7130 without gaps, and every one of its entries maps to FORCE_RESTART.
		/// </summary>
		public const int E_CupMode_PlayType_Error = 7101;
		public const int E_CupMode_Not_Created = 7102;
		public const int E_CupMode_Already_Created = 7103;
		public const int E_CupMode_InGameGold_Error = 7104;
		public const int E_CupMode_Round_Error = 7105;
		public const int E_CupMode_ReplayCount_Error = 7106;
		public const int E_CupMode_Mission_Not_Created = 7107;
		public const int E_CupMode_Use_Cash_Error = 7108;
		public const int E_CupMode_End_Type_Error = 7109;
		public const int E_CupMode_Reward_Status_Error = 7110;
		public const int E_CupMode_MissionDidnotComplete_Error = 7111;
		public const int E_CupMode_NoMissionClearInfo_Error = 7112;
		public const int E_CupMode_InvalidActIndex_Error = 7113;
		public const int E_CupMode_InvalidReqActIndex_Error = 7114;
		public const int E_CupMode_InvalidReqCupIndex_Error = 7115;
		public const int E_CupMode_InvalidCupIndex_Error = 7116;
		public const int E_CupMode_InvalidDifficulty_Error = 7117;
		public const int E_CupMode_MissionRewardInfo_Load_Fail_Error = 7118;
		public const int E_CupMode_Fail_GetNeedBallInfo_Error = 7119;
		/// <summary>
		/// The msgDic text for 7120 lists the mode values 0, 1 and 2, and the text for 7126 lists
		/// the index values 1, 2 and 3. These lists are message text only, so they change only when
		/// edited here.
		/// </summary>
		public const int E_CupMode_ModeType_Error = 7120;
		public const int E_CupMode_Fail_A_Match_Condition_Error = 7121;
		public const int E_CupMode_Fail_Mission_Condition_Error = 7122;
		public const int E_CupMode_NotEqual_DayOfWeek_Error = 7123;
		public const int E_CupMode_InvalidStage_Error = 7124;
		public const int E_CupMode_Invalid_GroupError = 7125;
		public const int E_CupMode_Invalid_ModeOpenIndexError = 7126;
		public const int E_CupMode_Fail_GetFinishNowIndex_Error = 7127;
		public const int E_CupMode_Fail_GetFinishNowTimeIndex_Error = 7128;
		public const int E_CupMode_PlayerRecord = 7129;
		public const int E_CupMode_PlayerRecordCount = 7130;
		#endregion
		
		#region Scout
		/// <summary>
		/// Scout codes 7201 to 7206 cover the send type, send timing, slot checks and scouter
		/// counts. All six map to FORCE_RESTART.
		/// </summary>
		public const int E_Scout_SendType_Error = 7201;
		public const int E_Scout_SendRequest_Time_Error = 7202;
		public const int E_Scout_Start_Slot_Error = 7203;
		public const int E_Scout_Card_Slot_Error = 7204;
		public const int E_Scout_Lack_Scouter_Error = 7205;
		public const int E_Scout_Count_Limit_Error = 7206;
		#endregion
		
		#region FsMatch
		/// <summary>
		/// FsMatch codes 7301 to 7310 cover the reward gold range, reward state, match-user lookup,
		/// team power, the round flag, the rematch opponent and end-of-game records. All ten map to
		/// FORCE_RESTART.
		/// </summary>
		public const int E_FsMatch_InGameGold_Error = 7301;
		public const int E_FsMatch_Reward_Status_Error = 7302;
		public const int E_FsMatch_MatchUser = 7303;
		public const int E_FsMatch_MatchUserCount_DB = 7304;
		public const int E_FsMatch_TeamPowerInfo = 7305;
		/// <summary>
		/// E_FsMatch_RoundFlag_0 and E_FsMatch_RoundFlag_1 report opposite states of the same
		/// check. Per their msgDic text, 7306 means the player is not in a match and 7307 means a
		/// match is still running.
		/// </summary>
		public const int E_FsMatch_RoundFlag_0 = 7306;
		public const int E_FsMatch_RoundFlag_1 = 7307;
		public const int E_FsMatch_EnemyPubID_Error = 7308;
		/// <summary>
		/// These two codes repeat the player-record and record-count pair also found at 406/407,
		/// 510 to 513 and 7129/7130, with one pair per play mode.
		/// </summary>
		public const int E_FsMatch_PlayerRecord = 7309;
		public const int E_FsMatch_PlayerRecordCount = 7310;
		#endregion
		
		#region InGame Friend
		/// <summary>
		/// In-game friend codes 7401 to 7406 cover request limits, friend-count limits on both
		/// sides, an existing request, an unknown case and targeting oneself. Every entry present
		/// in msgDic maps to FORCE_RESTART.
		/// </summary>
		public const int E_InGame_Friend_Request_Count_Limit_Error = 7401;
		public const int E_InGame_Friend_Count_Limit_Error = 7402;
		public const int E_InGame_Friend_Other_Count_Limit_Error = 7403;
		public const int E_InGame_Friend_Exist_Error = 7404;
		/// <summary>
		/// E_InGame_Friend_Unknown (7405) has no entry in msgDic, because the table jumps from 7404
		/// to 7406. msgDic[7405] throws KeyNotFoundException.
		/// </summary>
		public const int E_InGame_Friend_Unknown = 7405;
		public const int E_InGame_Friend_Self = 7406;
		#endregion
		
		#region SpecialMode - Ticket
		/// <summary>
		/// Special-mode ticket codes 7501 to 7503 cover recharge time, the purchase limit and a
		/// ticket shortage, and all three map to FORCE_RESTART. This range is separate from the 700
		/// special-mode block, which maps to POPUP.
		/// </summary>
		public const int E_SPECIAL_MODE_TICKET_RECHARGE_TIME = 7501;
		public const int E_SPECIAL_MODE_TICKET_BUY_LIMIT_ERROR = 7502;
		/// <summary>
		/// This name spells its prefix differently from its two neighbours, and every reference
		/// must use that exact spelling.
		/// </summary>
		public const int E_SPEICAL_MODE_TICKET_NOT_ENOUGH = 7503;
		#endregion
		
		/// <summary>
		/// Maps each result code to a ResultMsg built from message text and a Msg_Type, which is
		/// one of NONE, POPUP, FORCE_RESTART, GO_TITLE or LOG in this table. The keys are literals
		/// that mirror the constants above, so the two must be kept in step by hand. The collection
		/// initializer calls Add for each pair, so a repeated key throws ArgumentException during
		/// type initialization. That surfaces as TypeInitializationException on first use of
		/// msgDic. The field is public, static and not readonly, so any code can replace it or
		/// change its entries.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, ResultMsg> msgDic =
            new System.Collections.Generic.Dictionary<int, ResultMsg>
            {
            { 0        , new ResultMsg("요청 성공",                 Msg_Type.NONE    ) },
            { 1        , new ResultMsg("알수 없는 에러입니다",             Msg_Type.NONE    ) },
            { 2        , new ResultMsg("잘못된 요청 입니다.",          Msg_Type.NONE    ) },
            { 3        , new ResultMsg("골드가 부족합니다.",           Msg_Type.POPUP   ) },
            { 4        , new ResultMsg("차구볼이 부족합니다.",        Msg_Type.POPUP   ) },
            { 5        , new ResultMsg("별 포인트가 부족합니다.",         Msg_Type.POPUP   ) },
            { 6        , new ResultMsg("헤더 정보 에러 입니다",           Msg_Type.POPUP    ) },
            { 7        , new ResultMsg("데이터 정보 에러 입니다",             Msg_Type.POPUP    ) },
            { 8        , new ResultMsg("세션 에러 입니다",             Msg_Type.POPUP    ) },
            { 9        , new ResultMsg("시퀀스 에러 입니다",             Msg_Type.POPUP    ) },
            { 10        , new ResultMsg("해당 요청을 할 수 없는 상태 입니다.",  Msg_Type.POPUP    ) },
            { 11        , new ResultMsg("다른 유저가 접속 했습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 12        , new ResultMsg("요청 정보 데이터가 잘못 되었습니다.",  Msg_Type.POPUP    ) },
            { 13        , new ResultMsg("DB 에러입니다",             Msg_Type.NONE    ) },
            { 14        , new ResultMsg("더 이상 정보를 요청 할수 없습니다.",  Msg_Type.POPUP    ) },
            { 15        , new ResultMsg("팔지 않는 아이템 입니다.",  Msg_Type.POPUP    ) },
            { 16        , new ResultMsg("아이템 창고가 꽉 찻습니다.",  Msg_Type.POPUP    ) },
            { 17        , new ResultMsg("선수 창고가 꽉 찻습니다.",  Msg_Type.POPUP    ) },
            { 18        , new ResultMsg("가격 정보가 서버와 다릅니다.",  Msg_Type.FORCE_RESTART    ) },
            { 19        , new ResultMsg("주전 선수 정보가 서버와 다릅니다.",  Msg_Type.POPUP    ) },
            { 20        , new ResultMsg("아이템 코드 오류 입니다.",  Msg_Type.POPUP    ) },
            { 21        , new ResultMsg("판매 정보가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 22        , new ResultMsg("사용자 정보가 없습니다.",  Msg_Type.POPUP    ) },
            { 23        , new ResultMsg("자동 볼 충전 시간 에러.",  Msg_Type.POPUP    ) },
            { 24        , new ResultMsg("자동 볼 충전 갯수 에러.",  Msg_Type.POPUP    ) },
            { 25        , new ResultMsg("존재하지 않는 샵 인덱스.",  Msg_Type.FORCE_RESTART    ) },
            { 26        , new ResultMsg("이벤트 정보가 맞지 않습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 27        , new ResultMsg("XML Table 정보가 맞지 않습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 28        , new ResultMsg("모드별 최소 플레이 시간이 경과하지 않았습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 29        , new ResultMsg("json string error.",  Msg_Type.FORCE_RESTART    ) },
            { 30        , new ResultMsg("자동 슈퍼컵 토큰 충전 갯수 에러.",  Msg_Type.FORCE_RESTART    ) },
            { 31        , new ResultMsg("자동 슈퍼컵 토큰 충전 시간 에러.",  Msg_Type.FORCE_RESTART    ) },
            { 32        , new ResultMsg("VIP 마일리지가 부족합니다.",  Msg_Type.POPUP    ) },
            { 33        , new ResultMsg("구매 불가능 합니다.",  Msg_Type.POPUP    ) },
            { 34        , new ResultMsg("조합 마일리지가 부족합니다.",  Msg_Type.POPUP    ) },
            { 101        , new ResultMsg("버전 정보가 맞지 않습니다.",  Msg_Type.POPUP    ) },
            { 102        , new ResultMsg("access token이 유효하지 않습니다. 토큰 만기 에러등.",  Msg_Type.FORCE_RESTART    ) },
            { 103        , new ResultMsg("access token이 정보가 유저와 일치 하지 않습니다..",  Msg_Type.POPUP    ) },
            { 104        , new ResultMsg("access token이 서버 인증 에러",  Msg_Type.FORCE_RESTART    ) },
            { 105        , new ResultMsg("세션 정보 생성 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 106        , new ResultMsg("세션 정보 등록 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 107        , new ResultMsg("잘못된 계정 정보 입니다.",  Msg_Type.POPUP    ) },
            { 108        , new ResultMsg("팀 이름이 생성되지 않았습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 109        , new ResultMsg("팀이 생성되지 않았습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 110        , new ResultMsg("이미 존재하는 이름 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 111        , new ResultMsg("사용할 수 없는 이름 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 112        , new ResultMsg("사용할 수 없는 이름 길이 입니다.",  Msg_Type.POPUP    ) },
            { 113        , new ResultMsg("플레이어정보 로딩 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 114        , new ResultMsg("아이템정보 로딩 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 115        , new ResultMsg("점수 정보 로딩 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 116        , new ResultMsg("친구 정보 로딩 실패 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 117        , new ResultMsg("친구 정보 요청 갯수가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 118        , new ResultMsg("친구 정보 요청 길이가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 119        , new ResultMsg("싱글리그 정보가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 120        , new ResultMsg("누적 플레이 카운트 정보 에러가 잘못되었습니다..",  Msg_Type.GO_TITLE    ) },
            { 121        , new ResultMsg("우편함정보 에러입니다..",  Msg_Type.FORCE_RESTART    ) },
            { 122        , new ResultMsg("하루 초대할 수 있는 횟수 초과햇습니다",  Msg_Type.POPUP    ) },
            { 123        , new ResultMsg("선택한 우편 정보를 얻을수 없습니다.",  Msg_Type.POPUP    ) },
            { 124        , new ResultMsg("선수 정보 추가에 실패 했습니다..",  Msg_Type.POPUP    ) },
            { 125        , new ResultMsg("퍼블리셔 타입 정보 에러.",  Msg_Type.POPUP    ) },
            { 126        , new ResultMsg("상점  타입 정보 에러.",  Msg_Type.POPUP    ) },
            { 127        , new ResultMsg("탈퇴 신청 계정.",  Msg_Type.POPUP    ) },
            { 128        , new ResultMsg("접속 금지 계정.",  Msg_Type.FORCE_RESTART    ) },
            { 129        , new ResultMsg("시간 동기화 요청 간격에러.",  Msg_Type.POPUP    ) },
            { 130        , new ResultMsg("해당 요청 횟수 제한 에러.",  Msg_Type.POPUP    ) },
            { 131        , new ResultMsg("업데이트 필요합니다",  Msg_Type.FORCE_RESTART    ) },
            { 132        , new ResultMsg("정액제 정보 로딩 실패 입니다.",  Msg_Type.GO_TITLE    ) },
            { 201        , new ResultMsg("이미 해당 카드가 최고 레벨 입니다.",  Msg_Type.POPUP    ) },
            { 202        , new ResultMsg("해당 재료 카드가 없습니다.",  Msg_Type.POPUP    ) },
            { 203        , new ResultMsg("카드 강화에 실패 했습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 205        , new ResultMsg("더 이상 진화 할 수 없습니다.",  Msg_Type.POPUP    ) },
            { 206        , new ResultMsg("현재 최고 레벨 카드가 아닙니다. 진화 할 수 없습니다.",  Msg_Type.POPUP    ) },
            { 207        , new ResultMsg("레어 진화부터는 재료 아이템이 필요합니다. 진화 할 수 없습니다.",  Msg_Type.POPUP    ) },
            { 208        , new ResultMsg("같은 카드만 진화 재료로 사용할 수 있습니다.",  Msg_Type.POPUP    ) },
            { 209        , new ResultMsg("대표선수로 지정할 수 없는 카드 입니다.",  Msg_Type.POPUP    ) },
            { 210        , new ResultMsg("세트덱 정보 오류 입니다.",  Msg_Type.POPUP    ) },
            { 211        , new ResultMsg("주전선수 조합 에러 입니다.",  Msg_Type.POPUP    ) },
            { 212        , new ResultMsg("컨디션 변화 값 오류 입니다.",  Msg_Type.LOG    ) },
            { 213        , new ResultMsg("선수의 변화된 컨디션 저장 에러.",  Msg_Type.LOG    ) },
            { 214        , new ResultMsg("선수 컨디션 업뎃 최소 시간 에러.",  Msg_Type.LOG    ) },
            { 301        , new ResultMsg("아이템 창고 갯수가 충분하지 않습니다.",  Msg_Type.POPUP    ) },
            { 302        , new ResultMsg("볼이 없습니다.",  Msg_Type.POPUP    ) },
            { 303        , new ResultMsg("부스트 아이템 가격 오류 입니다.",  Msg_Type.LOG    ) },
            { 304        , new ResultMsg("팀 상세 정보 얻기 오류 입니다.",  Msg_Type.LOG    ) },
            { 305        , new ResultMsg("한 경기 시간이 너무 짧습니다.",  Msg_Type.POPUP    ) },
            { 306        , new ResultMsg("게임머니 갱신 중 오류.",  Msg_Type.POPUP    ) },
            { 307        , new ResultMsg("추가 보상 게임머니 갱신 중 오류.",  Msg_Type.POPUP    ) },
            { 308        , new ResultMsg("추가 아이템 보상 중 오류.",  Msg_Type.POPUP    ) },
            { 309        , new ResultMsg("게임시작 선택 아이템 오류.",  Msg_Type.POPUP    ) },
            { 310        , new ResultMsg("임대 선수 정보 에러.",  Msg_Type.POPUP    ) },
            { 311        , new ResultMsg("같은 플레이어가 같이 참가 할 수 없습니다.",  Msg_Type.POPUP    ) },
            { 312        , new ResultMsg("상대방의 대표선수 정보가 변경되었습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 313        , new ResultMsg("선수 코스트를 초과 했습니다.",  Msg_Type.POPUP    ) },
            { 401        , new ResultMsg("싱글 리그 생성에 실패 했습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 405        , new ResultMsg("게임 결과에 오류가 있습니다.",  Msg_Type.POPUP    ) },
            { 406        , new ResultMsg("플레이어의 기록 정보 오류 입니다.",  Msg_Type.POPUP    ) },
            { 407        , new ResultMsg("플레이어의 기록 정보 갯수 오류 입니다.",  Msg_Type.POPUP    ) },
            { 408        , new ResultMsg("Npc 플레이어의 기록 정보 오류 입니다.",  Msg_Type.POPUP    ) },
            { 501        , new ResultMsg("친구 배틀 리그 결과 요청 상태가 아닙니다.",  Msg_Type.POPUP    ) },
            { 502        , new ResultMsg("그룹 배틀 리그 결과 요청 상태가 아닙니다.",  Msg_Type.POPUP    ) },
            { 503        , new ResultMsg("지난주 친구 배틀 순위 조회 실패 했습니다.",  Msg_Type.LOG    ) },
            { 504        , new ResultMsg("지난주 그룹 배틀 순위 조회 실패 했습니다.",  Msg_Type.LOG    ) },
            { 505        , new ResultMsg("그룹 배틀 구성이 되지 않았습니다.",  Msg_Type.LOG    ) },
            { 506        , new ResultMsg("그룹 배틀 구성에 실패 했습니다.",  Msg_Type.LOG    ) },
            { 507        , new ResultMsg("그룹 배틀 멤버정보 조회 실패 했습니다.",  Msg_Type.LOG    ) },
            { 508        , new ResultMsg("친구 배틀 팀 전력 갱신 시간이 아직 안되었습니다.",  Msg_Type.POPUP    ) },
            { 509        , new ResultMsg("그룹 배틀 팀 전력 갱신 시간이 아직 안되었습니다.",  Msg_Type.POPUP    ) },
            { 510        , new ResultMsg("친구 배틀 플레이어의 기록 정보가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 511        , new ResultMsg("그룹 배틀 플레이어의 기록 정보가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 512        , new ResultMsg("친구 배틀 플레이어의 기록 정보 갯수가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 513        , new ResultMsg("그룹 배틀 플레이어의 기록 정보 갯수가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 514        , new ResultMsg("친구 배틀 플레이 골드 에러.",  Msg_Type.POPUP    ) },
            { 515        , new ResultMsg("그룹 배틀 플레이 골드 에러.",  Msg_Type.POPUP    ) },
            { 516        , new ResultMsg("그룹 배틀 리그 재 구성중 입니다.",  Msg_Type.FORCE_RESTART    ) },
            { 517        , new ResultMsg("게임중 사용하는 아이템 정보가 잘못되었습니다.",  Msg_Type.POPUP    ) },
            { 518        , new ResultMsg("그룹 배틀 오픈 시간이 아닙니다.",  Msg_Type.FORCE_RESTART    ) },
            { 519        , new ResultMsg("시즌 그룹배틀 플레이 횟수 초과 에러.",  Msg_Type.POPUP    ) },
            { 520        , new ResultMsg("배틀리그 인게임 부스트 아이템 3종 각 2회씩 사용 제한에러.",  Msg_Type.POPUP    ) },
            { 521        , new ResultMsg("이번주 배틀 리그 그룹 구성이 아직 끝나지 않앗다.",  Msg_Type.LOG    ) },
            { 601        , new ResultMsg("미니 게임 정보 오류.",  Msg_Type.POPUP    ) },
            { 602        , new ResultMsg("미니 게임 결과 요청 상태가 아닙니다.",  Msg_Type.POPUP    ) },
            { 603        , new ResultMsg("미니게임 플레이 골드 에러.",  Msg_Type.POPUP    ) },
            { 604        , new ResultMsg("미니게임 플레이 타임 에러.",  Msg_Type.POPUP    ) },
            { 605        , new ResultMsg("미니게임 콤보 에러.",  Msg_Type.POPUP    ) },
            { 606        , new ResultMsg("미니게임 점수 / 플레이 타임 에러.",  Msg_Type.POPUP    ) },
            { 607        , new ResultMsg("미니게임 점수 에러.",  Msg_Type.POPUP    ) },
            { 701        , new ResultMsg("스페셜 모드 스테이지 정보 에러.",  Msg_Type.POPUP    ) },
            { 702        , new ResultMsg("스페셜 모드 게임 팀 에러.",  Msg_Type.POPUP    ) },
            { 703        , new ResultMsg("스페셜 모드 플레이 골드 에러.",  Msg_Type.POPUP    ) },
            { 704        , new ResultMsg("스페셜 모드 장애물 스테이지 - 아이템 에러.",  Msg_Type.POPUP    ) },
            { 705        , new ResultMsg("스페셜 모드 어벤저스 오픈 - 소셜 포인트 오류.",  Msg_Type.POPUP    ) },
            { 706        , new ResultMsg("스페셜 모드 장애물 제거 - 이전 스테이지 클리어 전.",  Msg_Type.POPUP    ) },
            { 707        , new ResultMsg("스페셜 모드 장애물 제거 - 아이템 개수 체크.",  Msg_Type.POPUP    ) },
            { 708        , new ResultMsg("스페셜 모드 장애물 제거 - 스테이지 번호 체크.",  Msg_Type.POPUP    ) },
            { 709        , new ResultMsg("스페셜 모드 어벤저스 오픈 - 이미 열려 있음.",  Msg_Type.POPUP    ) },
            { 710        , new ResultMsg("스페셜 모드 - 별 갯수가 모자름",  Msg_Type.POPUP    ) },
            { 801        , new ResultMsg("미션 정보를 테이블에서 찾을수 없습니다.",  Msg_Type.POPUP    ) },
            { 802        , new ResultMsg("미션 타입 에러.",  Msg_Type.POPUP    ) },
            { 803        , new ResultMsg("미션 번호 에러.",  Msg_Type.POPUP    ) },
            { 804        , new ResultMsg("이미 완료한 미션 입니다.",  Msg_Type.POPUP    ) },
            { 805        , new ResultMsg("미션 결과 에러. 입니다.",  Msg_Type.POPUP    ) },
            { 806        , new ResultMsg("일일 미션 갱신 시간이 아직 안됬습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 807        , new ResultMsg("일일 미션 완료 시간이 지났습니다..",  Msg_Type.FORCE_RESTART    ) },
            { 808        , new ResultMsg("기본 미션 동시진행 갯수 초과.",  Msg_Type.POPUP    ) },
            { 809        , new ResultMsg("선행 미션 클리어 조건 에러",  Msg_Type.POPUP    ) },
            { 810        , new ResultMsg("기본 미션 플레이 횟수 조건 에러.",  Msg_Type.POPUP    ) },
            { 811        , new ResultMsg("오픈 이벤트 미션 동시진행 갯수 초과..",  Msg_Type.POPUP    ) },
            { 812        , new ResultMsg("오픈 이벤트 미션 시간 초과.",  Msg_Type.POPUP    ) },
            { 813        , new ResultMsg("오픈 이벤트 미션 날짜 초과.",  Msg_Type.POPUP    ) },
            { 814        , new ResultMsg("도전 미션 완료 실패!",  Msg_Type.POPUP    ) },
            { 815        , new ResultMsg("해당 리그 미션이 이미 존재함",  Msg_Type.POPUP    ) },
            { 816        , new ResultMsg("리그 등급에 해당하는 미션이 아닙니다.",  Msg_Type.POPUP    ) },
            { 817        , new ResultMsg("시즌 재 진행 미션 정보 오류.",  Msg_Type.POPUP    ) },
            { 818        , new ResultMsg("실패한 미션에 대해 보상 요청함.",  Msg_Type.POPUP    ) },
            { 819        , new ResultMsg("이미 보상 받은 미션에 대해 또 보상 요청함.",  Msg_Type.POPUP    ) },
            { 820        , new ResultMsg("유저의 미션 정보를 찾을수 없다.",  Msg_Type.POPUP    ) },
            { 821        , new ResultMsg("유효하지 않은 컨디션 번호.",  Msg_Type.POPUP    ) },
            { 901        , new ResultMsg("빌링 초기화 처리 실패.",  Msg_Type.GO_TITLE    ) },
            { 902        , new ResultMsg("빌링 확인 처리 실패.",  Msg_Type.GO_TITLE    ) },
            { 903        , new ResultMsg("빌링 확인 지급 확인 실패.",  Msg_Type.GO_TITLE    ) },
            { 904        , new ResultMsg("구매 관련 요청의 문자열 정보 에러",  Msg_Type.GO_TITLE    ) },
            { 905        , new ResultMsg("빌링 아이템아이디 에러",  Msg_Type.GO_TITLE    ) },
            { 906        , new ResultMsg("샵리스트에 판매 아이템이 없다",  Msg_Type.POPUP    ) },
            { 907        , new ResultMsg("결제 아이템이 아님 에러",  Msg_Type.POPUP    ) },
            { 908        , new ResultMsg("샵 인덱스와 상품 코드가 맞지 않는다",  Msg_Type.POPUP    ) },
            { 909        , new ResultMsg("선물 하려는 상대방 정보가 없습니다.",  Msg_Type.FORCE_RESTART    ) },
            { 910        , new ResultMsg("빌링 IAP HttpRequest 실패.",  Msg_Type.GO_TITLE    ) },
            { 911        , new ResultMsg("구매후 주는 아이템 찾기 실패.",  Msg_Type.GO_TITLE    ) },
            { 1001        , new ResultMsg("이미 완료한 튜토리얼.",  Msg_Type.GO_TITLE    ) },
            { 1201        , new ResultMsg("APKCERT 실패.",  Msg_Type.GO_TITLE    ) },
            { 1202        , new ResultMsg("APKCERT 성공.",  Msg_Type.FORCE_RESTART    ) },
            { 1301        , new ResultMsg("탈퇴 성공.",  Msg_Type.FORCE_RESTART    ) },
            { 1401        , new ResultMsg("출석체크 날짜오류.",  Msg_Type.FORCE_RESTART    ) },
            { 1402        , new ResultMsg("출석체크 횟수오류.",  Msg_Type.FORCE_RESTART    ) },
            { 1403        , new ResultMsg("VIP 정보 가져오기 오류.",  Msg_Type.LOG    ) },
            { 1501        , new ResultMsg("상대방 정보 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 1601        , new ResultMsg("매칭 유저가 없음.",  Msg_Type.FORCE_RESTART    ) },
            { 1602        , new ResultMsg("매칭 유저가 없음 (DB). ",  Msg_Type.FORCE_RESTART    ) },
            { 1603        , new ResultMsg("미션이 이미 존재함). ",  Msg_Type.FORCE_RESTART    ) },
            { 1604        , new ResultMsg("골든볼 계정 설정 실패 ",  Msg_Type.LOG    ) },
            { 1605        , new ResultMsg("골든볼 랭킹 설정 정보 로딩 실패 ",  Msg_Type.LOG    ) },
            { 1606        , new ResultMsg("골든볼 점수 업데이트 실패",  Msg_Type.LOG    ) },
            { 1607        , new ResultMsg("골든볼 점수 추가 실패.",  Msg_Type.LOG    ) },
            { 1608        , new ResultMsg("골든볼 - 이어하기 부스트 에러.",  Msg_Type.LOG    ) },
            { 1609        , new ResultMsg("골든볼 - 지난시즌 보상 요청 에러.",  Msg_Type.LOG    ) },
            { 1610        , new ResultMsg("골든볼 - 지난시즌 보상 정보 받기 에러.",  Msg_Type.LOG    ) },
            { 1701        , new ResultMsg("멀티덱 - 덱 번호 에러.",  Msg_Type.LOG    ) },
            { 1702        , new ResultMsg("멀티덱 - 덱 이름 길이 초과 에러.",  Msg_Type.LOG    ) },
            { 1703        , new ResultMsg("멀티덱 - 사용덱 변경 에러.",  Msg_Type.LOG    ) },
            { 1801        , new ResultMsg("빙고 - 이미 보상을 받았음.",  Msg_Type.LOG    ) },
            { 1802        , new ResultMsg("빙고 - 빙고 미션 생성 오류.",  Msg_Type.LOG    ) },
            { 1901        , new ResultMsg("슈퍼컵 진행 시간이 아님",  Msg_Type.FORCE_RESTART    ) },
            { 1902        , new ResultMsg("내 슈퍼컵 랭킹 가져오기 에러",  Msg_Type.LOG    ) },
            { 1903        , new ResultMsg("대전상대 슈퍼컵 랭킹 가져오기 에러",  Msg_Type.LOG    ) },
            { 1904        , new ResultMsg("대전상대 순위 에러",  Msg_Type.FORCE_RESTART    ) },
            { 1905        , new ResultMsg("슈퍼컵 보상을 이미 받음",  Msg_Type.POPUP    ) },
            { 1906        , new ResultMsg("",  Msg_Type.FORCE_RESTART    ) },
            { 1907        , new ResultMsg("자기 자신과 플레이.",  Msg_Type.FORCE_RESTART    ) },
            { 2001        , new ResultMsg("[플러스강화] 확률에 의한 레벨업 실패",  Msg_Type.FORCE_RESTART    ) },
            { 2002        , new ResultMsg("[플러스강화] 초기화 실패",  Msg_Type.FORCE_RESTART    ) },
            { 2003        , new ResultMsg("[플러스강화] 시도횟수 초과",  Msg_Type.FORCE_RESTART    ) },
            { 2101        , new ResultMsg("[마스터카드강화] MaxLevel이 아님.",  Msg_Type.FORCE_RESTART    ) },
            { 2102        , new ResultMsg("[마스터카드강화] 이미 Max Grade.",  Msg_Type.FORCE_RESTART    ) },
            { 2103        , new ResultMsg("[마스터카드강화] 대상 선수카드 체크.",  Msg_Type.FORCE_RESTART    ) },
            { 2104        , new ResultMsg("[마스터카드강화] 재료 선수카드 체크.",  Msg_Type.FORCE_RESTART    ) },
            { 2105        , new ResultMsg("[마스터카드강화] 재료 아이템 체크.",  Msg_Type.FORCE_RESTART    ) },
            { 2201        , new ResultMsg("[출석] 신규 유저가 아님.",  Msg_Type.FORCE_RESTART    ) },
            { 2202        , new ResultMsg("[출석] 신규유저 출석일자 초과.",  Msg_Type.FORCE_RESTART    ) },
            { 2203        , new ResultMsg("[출석] 휴먼 계정이 아님.",  Msg_Type.FORCE_RESTART    ) },
            { 2204        , new ResultMsg("[출석] 휴먼 계정 출석일자 초과.",  Msg_Type.FORCE_RESTART    ) },
            { 2205        , new ResultMsg("[출석] 휴먼 계정 출석일자 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 2301        , new ResultMsg("[전술설정] 포메이션 번호 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 2302        , new ResultMsg("[전술설정] 프리셋 번호 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 2401        , new ResultMsg("[실시간 배틀] 배틀 타입 오류",  Msg_Type.POPUP    ) },
            { 2402        , new ResultMsg("[실시간 배틀] 상대팀 계정 정보 오류",  Msg_Type.POPUP    ) },
            { 2403        , new ResultMsg("[실시간 배틀] 최소 경기 시작 시간 오류",  Msg_Type.POPUP    ) },
            { 2404        , new ResultMsg("[실시간 배틀] 준비된 경기 정보 오류",  Msg_Type.POPUP    ) },
            { 2405        , new ResultMsg("라이브 배틀 티켓 부족합니다.",  Msg_Type.POPUP    ) },
            { 2407        , new ResultMsg("최소 경기 시간 오류.",  Msg_Type.POPUP    ) },
            { 2408        , new ResultMsg("비정상 처리 요청 오류.",  Msg_Type.POPUP    ) },
            { 2409        , new ResultMsg("기권승 요청 오류( 상대방 경기 기록 가져오기 실패 ).",  Msg_Type.FORCE_RESTART    ) },
            { 2410        , new ResultMsg("기권승 요청 오류( 상대방이 이미 경기 결과가 있음 ).",  Msg_Type.FORCE_RESTART    ) },
            { 2501        , new ResultMsg("[오류] 캐쉬 연결.",  Msg_Type.FORCE_RESTART    ) },
            { 2502        , new ResultMsg("[오류] 캐쉬 셋팅.",  Msg_Type.FORCE_RESTART    ) },
            { 7101        , new ResultMsg("컵모드 play type 값(수동/자동) 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7102        , new ResultMsg("컵모드 생성 안되어 있음",  Msg_Type.FORCE_RESTART    ) },
            { 7103        , new ResultMsg("컵모드 생성 되어 있음",  Msg_Type.FORCE_RESTART    ) },
            { 7104        , new ResultMsg("요청 골드 범위 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7105        , new ResultMsg("컵모드 라운드 범위 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7106        , new ResultMsg("자동 모드 반복 경기수 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7107        , new ResultMsg("미션 미완료 상태",  Msg_Type.FORCE_RESTART    ) },
            { 7108        , new ResultMsg("자동모드 캐시로 종료시 캐시량 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7109        , new ResultMsg("자동모드 종료 타입 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7110        , new ResultMsg("컵모드 보상 상태가 아님",  Msg_Type.FORCE_RESTART    ) },
            { 7111        , new ResultMsg("컵모드. 액트에 속하는 컵모드중에 미션을 하나도 안한 컵모드가 있다.",  Msg_Type.FORCE_RESTART    ) },
            { 7112        , new ResultMsg("컵모드. 미션 클리어 정보가 없는 컵모드가 있다.",  Msg_Type.FORCE_RESTART    ) },
            { 7113        , new ResultMsg("컵모드. 액트번호가 테이블에 없다.",  Msg_Type.FORCE_RESTART    ) },
            { 7114        , new ResultMsg("컵모드. 체크할 Req Act 번호 Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7115        , new ResultMsg("컵모드. 체크할 Req cup 번호 Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7116        , new ResultMsg("컵모드. 컵모드 번호가 테이블에 없다.",  Msg_Type.FORCE_RESTART    ) },
            { 7117        , new ResultMsg("컵모드. Req 정보의 난이도 정보가 Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7118        , new ResultMsg("컵모드. MissionRewardInfo Load Fail. Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7119        , new ResultMsg("컵모드. GetNeedBallInfo Get Fail. Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7120        , new ResultMsg("컵모드. 모드값 오류 (0:정규컵, 1:요일컵, 2:스페셜컵)",  Msg_Type.FORCE_RESTART    ) },
            { 7121        , new ResultMsg("컵모드. 요일컵 생성 못함. A-Match 횟수 부족.",  Msg_Type.FORCE_RESTART    ) },
            { 7122        , new ResultMsg("컵모드. 요일컵 생성 못함. 미션 충족 못함.",  Msg_Type.FORCE_RESTART    ) },
            { 7123        , new ResultMsg("컵모드. 요일컵 생성 못함. 요일이 다르다.",  Msg_Type.FORCE_RESTART    ) },
            { 7124        , new ResultMsg("컵모드. Req 정보의 stage 정보가 Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7125        , new ResultMsg("컵모드. Req 정보의 cup 정보가 Error.",  Msg_Type.FORCE_RESTART    ) },
            { 7126        , new ResultMsg("컵모드. 모드오픈테이블의 Index가 유효하지 않다. (현재. 1,2,3 세개)",  Msg_Type.FORCE_RESTART    ) },
            { 7127        , new ResultMsg("컵모드. 자동모드 즉시완료에 사용될 해당 인덱스 정보가 없다.",  Msg_Type.FORCE_RESTART    ) },
            { 7128        , new ResultMsg("컵모드. 자동모드 즉시완료에 사용될 Time 인덱스 정보가 없다.",  Msg_Type.FORCE_RESTART    ) },
            { 7129        , new ResultMsg("컵모드 게임 종료 에러. 플레이어의 기록 정보 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 7130        , new ResultMsg("컵모드 게임 종료 에러. 플레이어의 기록 정보 갯수 오류.",  Msg_Type.FORCE_RESTART    ) },
            { 7201        , new ResultMsg("파견요청 타입값 오류",  Msg_Type.FORCE_RESTART    ) },
            { 7202        , new ResultMsg("일반 만료 파견 요청시간이 아직 되지 않음",  Msg_Type.FORCE_RESTART    ) },
            { 7203        , new ResultMsg("협상 시작시 담당 스카우터 슬랏 오류",  Msg_Type.FORCE_RESTART    ) },
            { 7204        , new ResultMsg("협상할 카드슬랏 오류",  Msg_Type.FORCE_RESTART    ) },
            { 7205        , new ResultMsg("파견할 스카우터 수 부족",  Msg_Type.FORCE_RESTART    ) },
            { 7206        , new ResultMsg("스카우터 보유제한 초과",  Msg_Type.FORCE_RESTART    ) },
            { 7301        , new ResultMsg("친선경기. 클라이언트에서 요청하는 보상용 골드값 범위 에러",  Msg_Type.FORCE_RESTART  ) },
            { 7302        , new ResultMsg("친선경기. 보상 상태가 아님",  Msg_Type.FORCE_RESTART  ) },
            { 7303        , new ResultMsg("친선경기. 매치 대상 유저가 없음.",  Msg_Type.FORCE_RESTART  ) },
            { 7304        , new ResultMsg("친선경기. 디비에서 리턴 해준 대상 유저 리스트 에러.",  Msg_Type.FORCE_RESTART  ) },
            { 7305        , new ResultMsg("친선경기. 클라이언트가 보내준 팀파워 정보 에러.",  Msg_Type.FORCE_RESTART  ) },
            { 7306        , new ResultMsg("친선경기. 친선매치 경기중 아님 에러.",  Msg_Type.FORCE_RESTART  ) },
            { 7307        , new ResultMsg("친선경기. 아직 친선 매치 경기중이다 에러.",  Msg_Type.FORCE_RESTART  ) },
            { 7308        , new ResultMsg("리매치 요청 상대방 PubID가 없다 에러.",  Msg_Type.FORCE_RESTART  ) },
            { 7309        , new ResultMsg("친선경기 게임 종료 에러. 플레이어의 기록 정보 오류.",  Msg_Type.FORCE_RESTART  ) },
            { 7310        , new ResultMsg("친선경기 게임 종료 에러. 플레이어의 기록 정보 갯수 오류.",  Msg_Type.FORCE_RESTART  ) },
            { 7401        , new ResultMsg("친구신청 최대 초과.",  Msg_Type.FORCE_RESTART    ) },
            { 7402        , new ResultMsg("친구수 최대 초과",  Msg_Type.FORCE_RESTART    ) },
            { 7403        , new ResultMsg("상대 친구수 최대 초과",  Msg_Type.FORCE_RESTART    ) },
            { 7404        , new ResultMsg("이미 신청된 친구",  Msg_Type.FORCE_RESTART    ) },
            { 7406        , new ResultMsg("자기 자신을 대상으로 할수 없음",  Msg_Type.FORCE_RESTART    ) },
            { 7501        , new ResultMsg("스페셜모드 티켓 충전 시간 에러",  Msg_Type.FORCE_RESTART    ) },
            { 7502        , new ResultMsg("스페셜모드 티켓 구매 제한 수",  Msg_Type.FORCE_RESTART    ) },
            { 7503        , new ResultMsg("스페셜모드 티켓 부족",  Msg_Type.FORCE_RESTART    ) },
        };
	}
}
