/*
 * Sets the starting value of every field that the partial GameManager component assigns here, in
 * one constructor that runs before any other member of the instance. Scores, currencies, counters,
 * ids and mode state are held in SecurityInt, SecurityLong, SecurityFloat or SecurityByte objects
 * built from their first values. Lookup tables, friend lists, caches, queues and per-player arrays
 * start empty or zero-filled. Because each collection is created here, other members of the class
 * can add to it or read from it without checking for null first. Where a field starts at -1, 1, 4
 * or another value other than its type's default, the comment at that line notes it.
 */
using System;
using System.Collections.Generic;
using ChaGuPacketLib;
using UnityEngine;

using System.Security.Cryptography;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Takes no arguments and reads no field. No assignment depends on another, so the statements
	/// below can be reordered without changing the result.
	/// </summary>
	public GameManager()
	{
		// Each score and index field gets its own newly built SecurityInt. Reads and updates
		// therefore go through that object's members, not through arithmetic on a plain int field.
		this.enemyTeamScore = new SecurityInt(0);
		this.myTeamScore = new SecurityInt(0);
		this.stageTotalGold = new SecurityInt(0);
		this.enemyTeamUniformIndex = new SecurityInt(0);
		this.enemyTeamManagerIndex = new SecurityInt(0);
		this.enemyTeamManagerActiveSkill = new SecurityInt(0);
		this.enemyTeamShoesItemIndex = new SecurityInt(0);
		this.enemyTeamMaskItemIndex = new SecurityInt(0);
		// The enemy mask level starts at 1, not 0. myMaskDeckLevel also starts at 1 further down.
		// These two level fields are the only mask fields in this constructor that do not start at
		// zero.
		this.enemyTeamMaskLevel = new SecurityInt(1);
		this.enemyTeamSetDeckIndex = new SecurityInt(0);
		this.enemyTeamManagerSetDeckIndex = new SecurityInt(0);
		this.enemyTeamEmblemIndex = new SecurityInt(0);
		this.enemyTeamFormation = new SecurityInt(0);
		// The enemy team starts at defense difficulty 4. myTeamDefenseDifficulty below starts at
		// the same 4, so both sides share one value until something else assigns them.
		this.enemyTeamDefenseDifficulty = new SecurityInt(4);
		// Balance starts at 1 rather than 0. Wherever a value is multiplied by this field, that
		// first value leaves the product unchanged.
		this.enemyTeamBalance = new SecurityFloat(1f);
		this.myTeamUniformIndex = new SecurityInt(0);
		this.myTeamShoesItemIndex = new SecurityInt(0);
		this.myTeamFormation = new SecurityInt(0);
		// League streak and win or loss counters all start at zero, for both the season and the
		// overall counts.
		this.myTeamSingleLeagueSeasonRivalWinCount = new SecurityInt(0);
		this.myTeamSingleLeagueSeasonContinueWinCount = new SecurityInt(0);
		this.myTeamSingleLeagueSeasonContinueLoseCount = new SecurityInt(0);
		this.myTeamSingleLeagueContinueWinCount = new SecurityInt(0);
		this.myTeamSingleLeagueContinueLoseCount = new SecurityInt(0);
		this.myTeamBattleLeagueContinueWinCount = new SecurityInt(0);
		this.myTeamBattleLeagueContinueLoseCount = new SecurityInt(0);
		this.myTeamDefenseDifficulty = new SecurityInt(4);
		// The per-match statistics from here through the enemy counters below all start at zero. A
		// result screen read before any event is recorded therefore shows zero shots, fouls,
		// offsides and goals of each kind.
		this.myTeamShootCount = new SecurityInt(0);
		this.myTeamValidShootCount = new SecurityInt(0);
		this.myTeamFoulCount = new SecurityInt(0);
		this.myTeamOffSideCount = new SecurityInt(0);
		this.myTeamMidRangeShootGoalInCount = new SecurityInt(0);
		this.myTeamHeadingShootGoalInCount = new SecurityInt(0);
		this.myTeamFirstHalfScore = new SecurityInt(0);
		this.myTeamShootGoalInInPenaltyArea = new SecurityInt(0);
		// Counters for balls lost to special-ball effects, and for broken formations or shields,
		// also start at zero. Each is a separate SecurityInt, not a slot in one shared array.
		this.myTeamLoseBallByNuclear = new SecurityInt(0);
		this.myTeamGoalInChangedBall = new SecurityInt(0);
		this.myTeamLoseBallByRollPumpkin = new SecurityInt(0);
		this.myTeamLoseBallByFrankenBall = new SecurityInt(0);
		this.myTeamLoseBallByRugbyGoalKeeper = new SecurityInt(0);
		this.myTeamLoseBallByPharaohTornado = new SecurityInt(0);
		this.myTeamLoseBallByMummyBandage = new SecurityInt(0);
		this.myTeamLoseBallByPharaoStargate = new SecurityInt(0);
		this.myTeamLiberatePharaoCurse = new SecurityInt(0);
		this.myTeamLoseBallBySpartaArrow = new SecurityInt(0);
		this.myTeamLoseBallByOilDrum = new SecurityInt(0);
		this.myTeamLoseBallByOilFall = new SecurityInt(0);
		this.myTeamLoseBallByScorpion = new SecurityInt(0);
		this.myTeamDestroySpartaShield = new SecurityInt(0);
		this.myTeamBreakRugbyTeamFormation = new SecurityInt(0);
		this.myTeamBreakSpartaTeamFormation = new SecurityInt(0);
		this.enemyTeamShootCount = new SecurityInt(0);
		this.enemyTeamValidShootCount = new SecurityInt(0);
		this.enemyTeamFoulCount = new SecurityInt(0);
		this.enemyTeamOffSideCount = new SecurityInt(0);
		this.enemyTeamFirstHalfScore = new SecurityInt(0);
		this.enemyTeamChangeSpecialBallCount = new SecurityInt(0);
		this.enemyDribbleCountInMyPenaltyArea = new SecurityInt(0);
		// Currency and inventory limits start at zero. Gold is the only one among them built as a
		// SecurityLong from the long literal 0L; cash, whistles and the others use SecurityInt.
		this.myWhistleCount = new SecurityInt(0);
		this.myCash = new SecurityInt(0);
		this.mySocialCount = new SecurityInt(0);
		this.myGold = new SecurityLong(0L);
		this.mySupercupToken = new SecurityInt(0);
		this.mySpecialModeTicket = new SecurityInt(0);
		this.myLimitCost = new SecurityInt(0);
		this.myBuyCostCount = new SecurityInt(0);
		this.myLimitItemSlot = new SecurityInt(0);
		this.myLimitPlayerSlot = new SecurityInt(0);
		this.myEmblem = new SecurityInt(0);
		this.myMailTotalCount = new SecurityInt(0);
		this.myTodayInviteFriendCount = new SecurityInt(0);
		this.myTotalInviteFriendCount = new SecurityInt(0);
		this.myTotalSingleLeagueGameCount = new SecurityInt(0);
		this.myTotalBattleLeagueGameCount = new SecurityInt(0);
		this.myTotalSpecialLeagueGameCount = new SecurityInt(0);
		this.battleGameType = new SecurityInt(0);
		// Player and deck ids use SecurityLong, matching the long keys of myAllPlayerCardMap and
		// myAllManagerCardMap further down.
		this.representPlayerId = new SecurityLong(0L);
		this.myManagerDeckId = new SecurityLong(0L);
		this.myUniformDeckCode = new SecurityInt(0);
		this.myDefaultUniformDeckCode = new SecurityInt(0);
		this.myShoesDeckCode = new SecurityInt(0);
		this.myDefaultShoesDeckCode = new SecurityInt(0);
		this.myMaskDeckCode = new SecurityInt(0);
		this.myMaskDeckLevel = new SecurityInt(1);
		this.myManagerDeckFormationIndex = new SecurityInt(0);
		this.mySetDeckIndex = new SecurityInt(0);
		this.myManagerSetDeckIndex = new SecurityInt(0);
		this.MiniGameData_TopScore = new SecurityInt(0);
		this.MiniGameData_KickerUniqueID = new SecurityLong(0L);
		// The three mini-game upgrade levels are the only SecurityByte fields in this constructor.
		// Each is built from 0.
		this.MiniGameData_UpgradePowerLevel = new SecurityByte(0);
		this.MiniGameData_UpgradeSpeedLevel = new SecurityByte(0);
		this.MiniGameData_UpgradeStrengthLevel = new SecurityByte(0);
		this.MiniGameData_MaxCombo = new SecurityInt(0);
		this.MiniGameData_MaxPerfect = new SecurityInt(0);
		this.MiniGameData_MaxStage = new SecurityInt(0);
		this.specialModeStageIndex = new SecurityInt(0);
		this.specialModeClearStageIndex = new SecurityInt(0);
		this.specialModeSelected_SubstitutePlayer_ID = new SecurityLong(0L);
		this.specialModeSelected_LoanPlayer_UID = new SecurityLong(0L);
		this.specialModeSelected_LoanPlayerAbility = new SecurityInt(0);
		// The substituted player index starts at -1 instead of 0. Index 0 is the first slot of any
		// zero-based array, so -1 differs from every real slot until a substitution is stored.
		// specialModeSelected_SubstituteIndex below starts at -1 the same way.
		this.specialModeSubstitued_PlayerIndex = new SecurityInt(-1);
		this.specialModeSubstitued_PlayerID = new SecurityLong(0L);
		this.specialModeLoaned_FriendPlayerUID = new SecurityLong(0L);
		this.specialModeLoaned_FriendPlayerCode = new SecurityInt(0);
		this.specialStageTotalStar = new SecurityInt(0);
		this.worldcupCoinCount = new SecurityInt(0);
		// The previous coin count starts at -1 while the current count starts at 0. The two
		// therefore compare unequal even before any coins arrive.
		this.worldcupCoinPrevCount = new SecurityInt(-1);
		this.goldenGoalCurrentWinCount = new SecurityInt(0);
		this.goldenGoalClearMissionCount = new SecurityInt(0);
		this.goldenGoalMyMaxWinCount = new SecurityInt(0);
		this.goldenGoalEnemyPCId = new SecurityLong(0L);
		// Golden-goal times and the enemy power value are SecurityFloat objects starting at 0. The
		// season end timestamp is a SecurityLong starting at 0.
		this.goldenGoalTotalPlayTime = new SecurityFloat(0f);
		this.goldenGoalMissionReduceTime = new SecurityFloat(0f);
		this.goldenGoalMissionIndex = new SecurityInt(0);
		this.goldenGoalEnemyPowerValue = new SecurityFloat(0f);
		this.goldenGoalRetryCount = new SecurityInt(0);
		this.goldenGoalEnemyWinCount = new SecurityInt(0);
		this.goldenGoalMyScore = new SecurityLong(0L);
		this.goldenGoalSeasonEndTimestamp = new SecurityLong(0L);
		this.supercupMyRanking = new SecurityInt(0);
		// The ranking rate starts at 100 rather than 0. The plain float
		// supercupLastSeasonRankingRate further down gets the same first value without a wrapper.
		this.supercupMyRankingRate = new SecurityFloat(100f);
		this.supercupMyExRanking = new SecurityInt(0);
		this.supercupMyScore = new SecurityLong(0L);
		this.supercupMyStreak = new SecurityInt(0);
		this.supercupMyWinCount = new SecurityInt(0);
		this.supercupMyDrawCount = new SecurityInt(0);
		this.supercupMyLoseCount = new SecurityInt(0);
		this.supercupTotalMember = new SecurityInt(0);
		this.supercupEnemyRanking = new SecurityInt(0);
		this.comeBackInActivityUserAMatchPlayCount = new SecurityInt(0);
		// Game speed starts at 1 rather than 0. Where a duration or rate is multiplied by this
		// field, the first value leaves it unchanged.
		this.gameSpeedUp = new SecurityFloat(1f);
		this.useInGameItemCode = new SecurityInt(0);
		this.myCombineMileage = new SecurityInt(0);
		this.VIPgrade = new SecurityInt(0);
		this.VIPtotalPayment = new SecurityLong(0L);
		this.VIPmileage = new SecurityInt(0);
		this.myMultiGameTicketCount = new SecurityInt(0);
		this.myTotalFriendshipGameCount = new SecurityInt(0);
		this.myTotalCupModeGameCount = new SecurityInt(0);
		// Friend data starts empty: string-keyed dictionaries next to separate lists of the same
		// element types. Dictionary keys must be unique. Add with a key already present throws
		// ArgumentException, while assigning through the indexer replaces the stored entry.
		this.myNotInstallGameFriendMap = new Dictionary<string, GameManager.MyNotInstallGameFriendInfo>();
		this.myNotInstallGameFriendList = new List<GameManager.MyNotInstallGameFriendInfo>();
		this.myFriendMap = new Dictionary<string, GameManager.MyFriendInfo>();
		this.myFriendList = new List<GameManager.MyFriendInfo>();
		this.myFriendListIngameAndFacebook = new List<GameManager.MyFriendInfo>();
		this.myFacebookFriendList = new List<GameManager.MyFriendInfo>();
		this.myIngameFriendList = new List<GameManager.MyFriendInfo>();
		this.myIngameFriendReqList = new List<GameManager.MyFriendInfo>();
		this.myIngameFriendRecvList = new List<GameManager.MyFriendInfo>();
		this.myIngameFriendRecommendList = new List<GameManager.MyFriendInfo>();
		this.myIngameFriendSearchList = new List<GameManager.MyFriendInfo>();
		this.myFriendLeagueResultInfoList = new List<GameManager.MyFriendLeagueResultInfo>();
		// The friend league reward item code starts at -1, not 0. myFriendMinigameRewardItemCode
		// just below and myGroupLeagueRewardItemCode further down start at -1 too, so each differs
		// from an item code of zero.
		this.myFriendLeagueRewardItemCode = -1;
		this.myFriendMinigameResultInfoList = new List<GameManager.MyFriendMinigameResultInfo>();
		this.myFriendMinigameRewardItemCode = -1;
		// Five separate string lists start empty, one per friend category. Strings added to one
		// list do not appear in the others.
		this.pubIdListToNetRequest_IngameFriend = new List<string>();
		this.pubIdListToNetRequest_IngameFriendReq = new List<string>();
		this.pubIdListToNetRequest_IngameFriendRecv = new List<string>();
		this.pubIdListToNetRequest_IngameFriendRecomm = new List<string>();
		this.pubIdListToNetRequest_FacebookInviteReward = new List<string>();
		// Starts true before any invite reward request has been made in this instance.
		this.facebookInviteRewardRequested = true;
		// Most tables from here on are keyed by int and store values as object. Every read must be
		// cast to its concrete type, and a wrong explicit cast throws InvalidCastException at the
		// read, not when the entry was added. A few maps use string or long keys, so a lookup must
		// use the matching key type.
		this.realtimeBattleRewardTableMap = new Dictionary<int, object>();
		this.tacticsDetailTableMap = new Dictionary<long, object>();
		this.inActivityUserContactTableList = new List<object>();
		this.inActivityUserTableList = new List<object>();
		this.collectionTableMap = new Dictionary<int, object>();
		this.goldenGoalMissionTableMap = new Dictionary<int, object>();
		this.postReasonTableMap = new Dictionary<string, object>();
		this.worldcupTeamTableMap = new Dictionary<int, object>();
		this.worldcupPlayRewardTableMap = new Dictionary<int, object>();
		this.worldcupCompleteRewardTableMap = new Dictionary<int, object>();
		this.worldcupMaskMaterialTableList = new List<object>();
		this.chattingFilterTableMap = new Dictionary<int, object>();
		this.nicknameFilterList = new List<object>();
		this.serverNetworkErrorMessageTableMap = new Dictionary<int, object>();
		this.attendanceRewardTableMap = new Dictionary<int, object>();
		this.tipTableMap = new Dictionary<int, object>();
		this.dayMissionTableMap = new Dictionary<int, object>();
		this.basicMissionTableMap = new Dictionary<int, object>();
		this.rivalMissionTableMap = new Dictionary<int, object>();
		this.clubOwnerMissionTableMap = new Dictionary<int, object>();
		this.seasonMissionTableMap = new Dictionary<int, object>();
		this.challengeMissionTableMap = new Dictionary<int, object>();
		this.eventMissionTableMap = new Dictionary<int, object>();
		this.bingoMissionTableMap = new Dictionary<int, object>();
		this.cupmodeMissionTableMap = new Dictionary<int, object>();
		this.achievementMissionTableMap = new Dictionary<int, object>();
		this.stringTableMap = new Dictionary<int, object>();
		this.formulaBalanceTableMap = new Dictionary<int, object>();
		this.singleRewardTableMap = new Dictionary<int, object>();
		this.battleRewardTableMap = new Dictionary<int, object>();
		// This map is typed to a nested GameManager class, like the cup, transfer, scouter and
		// localization maps further down. Its values can be read without a cast.
		this.cupInGameRewardTableMap = new Dictionary<int, GameManager.CupInGameRewardTable>();
		this.SetDeckTableMap = new Dictionary<int, object>();
		this.SetCodeTeamMap = new Dictionary<int, object>();
		this.MultiSetDeckTableMap = new Dictionary<int, object>();
		this.playModeBoostTableMap = new Dictionary<int, object>();
		this.battleDummyScoreTableMap = new Dictionary<int, object>();
		this.battleDummyTeamTableMap = new Dictionary<int, object>();
		this.rewardBattleTableMap = new Dictionary<int, object>();
		this.groupRankRewardList = new List<object>();
		this.friendBattleRewardTable = new List<object>();
		this.singleLeagueRewardMap = new Dictionary<string, object>();
		this.singleLeagueHistoryList = new List<object>();
		this.cupRewardGoldTableMap = new Dictionary<int, GameManager.CupRewardGoldTable>();
		this.goldenGoalRewardList = new List<object>();
		this.superCupRewardList = new List<object>();
		this.superCupDefenseBuffMap = new Dictionary<int, object>();
		this.superCupGameRewardTableMap = new Dictionary<int, object>();
		this.singleLeagueIntroRewardMap = new Dictionary<int, object>();
		this.singleLeaguIntroRewardList = new List<object>();
		this.specialModeRewardMap = new Dictionary<int, object>();
		this.inviteFriendRewardTableMap = new Dictionary<int, object>();
		this.singleLeaguelevelTableMap = new Dictionary<int, object>();
		this.singleLeagueTeamTableMap = new Dictionary<int, object>();
		this.cupTeamTableMap = new Dictionary<int, object>();
		this.singleLeagueScheduleTableMap = new Dictionary<int, object>();
		this.announceMentTableMap = new Dictionary<int, object>();
		this.soundTableMap = new Dictionary<int, object>();
		// Only the outer dictionary exists after construction. Before an element is added under a
		// new key, a List<object> must be stored for that key, or the indexer throws
		// KeyNotFoundException. playerCardGradeMap and ChargeTable2Map follow the same rule.
		this.soundGroupMap = new Dictionary<int, List<object>>();
		this.formationMap = new Dictionary<int, object>();
		this.shopMap = new Dictionary<int, object>();
		this.billingCodeMap = new Dictionary<string, object>();
		this.specialPlayerFunctionTableMap = new Dictionary<int, object>();
		this.specialStageMap = new Dictionary<int, object>();
		this.specialStageMissionMap = new Dictionary<int, object>();
		this.specialStageTeamMap = new Dictionary<int, object>();
		this.SystemFriendMap = new Dictionary<int, object>();
		this.emblemMap = new Dictionary<int, object>();
		this.playerCardMap = new Dictionary<int, object>();
		this.playerSpecialCardList = new List<object>();
		this.playerRareCardList = new List<object>();
		this.playerEliteCardList = new List<object>();
		this.playerMasterCardList = new List<object>();
		this.playerLegendCardList = new List<object>();
		this.playerCardGradeMap = new Dictionary<int, List<object>>();
		// Both cardbook maps translate int keys to strings. They start empty, so any lookup before
		// loading throws KeyNotFoundException unless TryGetValue or ContainsKey is used.
		this.cardbookNationMap = new Dictionary<int, string>();
		this.cardbookClubMap = new Dictionary<int, string>();
		this.MiniGameDataTableMap = new Dictionary<int, object>();
		this.PotentialTableMap = new Dictionary<int, object>();
		this.PotentialGaugeTableMap = new Dictionary<int, object>();
		this.ManagerTableMap = new Dictionary<int, object>();
		this.CreateTeamTableMap = new Dictionary<int, object>();
		this.playerCardPackMap = new Dictionary<int, object>();
		this.uniformCardPackMap = new Dictionary<int, object>();
		this.magicBoxCardPackMap = new Dictionary<int, object>();
		this.itemUniformCardMap = new Dictionary<int, object>();
		this.itemUniformSpecialList = new List<object>();
		this.itemUniformRareList = new List<object>();
		this.itemShoesCardMap = new Dictionary<int, object>();
		this.itemMaskCardMap = new Dictionary<int, object>();
		this.itemFunctionCardMap = new Dictionary<int, object>();
		this.itemBoostCardMap = new Dictionary<int, object>();
		this.goldTableMap = new Dictionary<int, object>();
		this.myAllItemCardList = new List<object>();
		this.myFixedItemCardList = new List<object>();
		// The player's own manager and player cards are keyed by long ids, unlike the int-keyed
		// template tables above.
		this.myAllManagerCardMap = new Dictionary<long, object>();
		this.myAllPlayerCardMap = new Dictionary<long, object>();
		this.levelupMap = new Dictionary<string, object>();
		this.levelupExMap = new Dictionary<string, object>();
		this.levelupIndexMap = new Dictionary<string, object>();
		this.levelupExIndexMap = new Dictionary<string, object>();
		this.ChargeTableMap = new Dictionary<int, object>();
		this.ChargeTable2Map = new Dictionary<int, List<object>>();
		this.ChargeTable3Map = new Dictionary<int, object>();
		this.ChargeTable4Map = new Dictionary<int, object>();
		this.MaskMaterialMap = new Dictionary<int, object>();
		// Nests three levels: an int key leads to a dictionary, whose int key leads to a list of
		// TutorialTable. Only the outermost dictionary is created here. For a read such as
		// TutorialTableMap[1][2], the inner dictionary under key 1 and the list under key 2 must
		// both have been added first, or the indexer throws KeyNotFoundException.
		this.TutorialTableMap = new Dictionary<int, Dictionary<int, List<GameManager.TutorialTable>>>();
		this.tutorialRewardMap = new Dictionary<int, object>();
		this.buyEvent1Map = new Dictionary<int, object>();
		this.collaboAnimationRewardMap = new Dictionary<int, object>();
		this.collaboTeamTableMap = new Dictionary<int, object>();
		this.monthlyAttendanceRewardTableMap = new Dictionary<int, object>();
		this.rewardViewTableMap = new Dictionary<int, object>();
		this.shopCommentMap = new Dictionary<int, object>();
		this.ResetChargeTableMap = new Dictionary<int, object>();
		this.VIPbuffTableMap = new Dictionary<int, object>();
		this.VIPgradeTableMap = new Dictionary<int, object>();
		this.VIPshopbuyableTableMap = new Dictionary<int, object>();
		this.CombineMileageTableMap = new Dictionary<int, object>();
		this.cupCutInTableMap = new Dictionary<int, GameManager.CupCutInTable>();
		this.cupActInfoMap = new Dictionary<int, GameManager.CupActInfo>();
		this.cardbookTournamentActMap = new Dictionary<int, string>();
		this.mapActMaxInfo = new Dictionary<int, int>();
		this.cupinfoMap = new Dictionary<int, GameManager.CupInfoTable>();
		this.cupMap = new Dictionary<int, GameManager.CupListTable>();
		this.cupFinishNowMap = new Dictionary<int, GameManager.CupFinishNowTable>();
		this.cupFinishNowMap2 = new Dictionary<int, GameManager.CupFinishNowTable2>();
		this.cupmissionMap = new Dictionary<int, GameManager.CupMissionTable>();
		this.cupmissioninfoMap = new Dictionary<int, GameManager.CupMissionInfoTable>();
		this.cuprewardMap = new Dictionary<int, GameManager.CupRewardTable>();
		this.transferMarketMap = new Dictionary<int, GameManager.TransferMarketTable>();
		this.immediatelyCompleteMap = new Dictionary<int, GameManager.ImmediatelyCompleteTable>();
		this.immediatelyCompleteFormulaMap = new Dictionary<int, GameManager.ImmediatelyCompleteFormulaTable>();
		// Each scouter key maps to a list rather than to a single table, so several rows can share
		// one key.
		this.scouterMap = new Dictionary<int, List<GameManager.ScouterTable>>();
		this.modeopenRewardMap = new Dictionary<int, GameManager.ModeopenRewardTable>();
		this.localizationSystemMap = new Dictionary<int, GameManager.LocalizationSystemTable>();
		this.localizationUIMap = new Dictionary<string, GameManager.LocalizationUITable>();
		this.localizationForTableListMap = new Dictionary<string, GameManager.LocalizationForTableList>();
		// Two string-keyed levels. An outer string selects a dictionary and an inner string
		// selects the data row, and only the outer dictionary exists at this point.
		this.localizationForTableDataMap = new Dictionary<string, Dictionary<string, GameManager.LocalizationForTableData>>();
		this.localizationForPlayerMap = new Dictionary<int, GameManager.LocalizationForPlayer>();
		this.CombineMileageItemTableMap = new Dictionary<int, object>();
		this.EvolutionTableMap = new Dictionary<int, object>();
		this.evolutionItemMap = new Dictionary<int, object>();
		this.vipAttendanceRewardTableMap1 = new Dictionary<int, object>();
		this.vipAttendanceRewardTableMap2 = new Dictionary<int, object>();
		this.vipAttendanceRewardTableMap3 = new Dictionary<int, object>();
		this.newUser_AddedAttendanceRewardTableMap = new Dictionary<int, object>();
		this.comeback_AddedAttendanceRewardTableMap = new Dictionary<int, object>();
		this.luckyBoxEffectMap = new Dictionary<int, object>();
		// The StartUp localization maps are separate from localizationUIMap and
		// localizationSystemMap above and use their own value types. Filling one pair does not
		// fill the other.
		this.localizationUIMap_StartUp = new Dictionary<string, GameManager.LocalizationUITable_StartUp>();
		this.localizationSystemMap_StartUp = new Dictionary<int, GameManager.LocalizationSystemTable_StartUp>();
		// Every display and feature flag in this group starts true. configSocialAnswerType starts
		// at 1 rather than 0.
		this.bShowNewLuckyboy = true;
		this.configShowGuest = true;
		this.configShowShop = true;
		this.configShowSocial = true;
		this.configShowInvite = true;
		this.configShowCoupon = true;
		this.configShowPopup = true;
		this.configShowBoast = true;
		this.configShowGift = true;
		this.configShowTutorial = true;
		this.configShowSuperCup = true;
		this.configShowMultiGame = true;
		this.configShowGroupBattle = true;
		this.configShowSpecialGame = true;
		this.configShowInviteReward = true;
		this.configSocialAnswerType = 1;
		// Popup texts, the URL and the token start as string.Empty rather than null. Length,
		// comparison and concatenation on them work before any value is assigned.
		this.sceneNoticePopupOpenSceneName = string.Empty;
		this.sceneNoticePopupText1 = string.Empty;
		this.sceneNoticePopupText2 = string.Empty;
		this.sceneNoticePopupUrl = string.Empty;
		this.tempSecurityToken = string.Empty;
		// The five tactic settings start at 1. The enemy tactic values further down start at 1
		// too, so both teams begin with matching settings.
		this.userSettingAttack = 1;
		this.userSettingDefense = 1;
		this.userSettingShoot = 1;
		this.userSettingPass = 1;
		this.userSettingBreakthrough = 1;
		// Offense and defense totals start at -1 rather than 0. A computed total of 0 can
		// therefore be told apart from the starting value.
		this.inGameMyAllDefense = -1;
		this.inGameEnemyAllDefense = -1;
		this.inGameMyAllOffense = -1;
		this.inGameEnemyAllOffense = -1;
		this.gameOption = new GameOption();
		this.fm = new FormulaValue();
		// Each line-up array has 11 slots, indexes 0 to 10. No PlayerInfo is placed in them here,
		// so each slot holds the element type's default. myCardDeckId, cardGold, both grade-point
		// arrays and tempPlayerRecord have the same length 11, so any slot index valid in one is
		// valid in all of them.
		this.gamePlayMyTeamCardList = new GameManager.PlayerInfo[11];
		this.gamePlayEnemyTeamCardList = new GameManager.PlayerInfo[11];
		this.enemyKakaoId = string.Empty;
		this.enemyKakaoProfileImageURL = string.Empty;
		this.enemyMaskShowOption = true;
		this.enemyTacticsAttack = 1;
		this.enemyTacticsDefense = 1;
		this.enemyTacticsShoot = 1;
		this.enemyTacticsPass = 1;
		this.enemyTacticsBreakthrough = 1;
		this.enemyTeamRank = 1;
		this.bMyTeamAttackDirectionIsLeft = true;
		// Boost arrays have 4 slots and random item arrays have 2. New int arrays are zero-filled,
		// so every slot starts at 0 until a code is stored.
		this.myTeamUseBoostItemInGame = new int[4];
		this.myTeamUseRandomItemInGame = new int[2];
		// Three constant item codes. battleModeInGameBoostItemUseCount below also has length 3, so
		// any index from 0 to 2 reaches both an entry here and a count there.
		this.battleModeInGameBoostItemCode = new int[]
		{
			600027,
			600028,
			600029
		};
		this.battleModeInGameBoostItemUseCount = new int[3];
		// Starts as an empty int-to-int map. Reading a missing key through the indexer throws, so
		// a count stored under a key must be added before it can be incremented.
		this.potentailShootGoalInMap = new Dictionary<int, int>();
		this.myTeamGoalInInfoList = new List<GameManager.MyTeamGoalInInfo>();
		this.myBallPossesion = 50f;
		// Unlike the other invite counters above, this one is set after the plain fields, but it
		// is still a SecurityInt built from 0.
		this.myInvitePointCount = new SecurityInt(0);
		this.bSingleLeagueBestPlayer_Requestable = true;
		this.mySingleLeagueRandomItem = new int[2];
		this.singleLeagueBoostItemCodeList = new int[4];
		// Random boost prices are plain ints, not wrapped values: 1000 here and for the battle
		// league, 1500 for the mini-game league, and 1000 for special mode further down.
		this.singleLeagueRandomBoostItemPrice = 1000;
		this.friendGiftList = new List<FriendGift>();
		this.myBattleLeagueRandomItem = new int[2];
		this.battleLeagueBoostItemCodeList = new int[4];
		this.battleLeagueRandomBoostItemPrice = 1000;
		this.myMiniGameRandomItem = new int[2];
		this.miniGameLeagueBoostItemCodeList = new int[4];
		this.miniGameLeagueRandomBoostItemPrice = 1500;
		this.myWorldcupRandomItem = new int[2];
		this.myCardDeckId = new long[11];
		this.cardGold = new int[11];
		this.myPlayerGradePoint = new float[11];
		this.enemyPlayerGradePoint = new float[11];
		// Reward code and count arrays both have length 3, so any index from 0 to 2 is valid in
		// both.
		this.rewardItemCode = new int[3];
		this.rewardItemCount = new int[3];
		this.homeGame = true;
		// Uses a fixed constant date far later than the current time instead of default(DateTime).
		// A comparison of the current time against this field therefore finds it earlier until the
		// field is reassigned.
		this.playerCardConditionRefreshDate = new DateTime(2999, 1, 1);
		// The lucky box allows 5 opens and 3 resets. The selected item index starts at -1 so it
		// differs from every zero-based slot.
		this.luckyBox_OpenMax = 5;
		this.luckyBox_ResetMax = 3;
		this.luckyBox_ItemIndex = -1;
		this.teamCreateStartScene = true;
		// A result object exists from the start, so its members can be read before any
		// single-league game has ended.
		this.singleLeagueGameResultInfo = new WebResEndSinglePlay();
		// default on a struct gives every member its zero value. These packet structs start
		// zeroed, not null.
		this.leagueEnd_BestPlayerRecord = default(PktStruct.LEAGUE_BEST_PLAYER_RECORD);
		this.leagueEnd_Reward = default(PktStruct.SLEAGUE_END_REWARD);
		this.VIPeffectIndex = -1;
		this.comeBackUserList = new List<string>();
		this.comeBackUserMyAMatchRewardList = new List<KeyValuePair<string, int>>();
		this.comeBackUserFriendAMatchRewardList = new List<KeyValuePair<string, int>>();
		this.mySpecialModeRandomItem = new int[2];
		this.specialModeBoostItemCodeList = new int[4];
		this.specialModeRandomBoostItemPrice = 1000;
		this.MaskMaterialCount_forMaskBag = new List<PktStruct.ITEM_CARD>();
		this.MaskCount_forMaskBag = new List<PktStruct.MASK_ITEM>();
		this.newPupOnItme = default(PktStruct.ITEM_CARD);
		this.newMaskMaterialList = new List<PktStruct.ITEM_CARD>();
		this.specialModeNewMaskList = new List<int>();
		this.specialModeLoanPlayerList = new List<LoanPlayer>();
		this.specialModeSelected_SubstituteIndex = -1;
		this.specialModeSelected_LoanFriend_PID = string.Empty;
		this.specialModeLoaned_FriendPID = string.Empty;
		this.specialModeLoanPlayerCard = default(PktStruct.PLAYER_CARD);
		this.specialModeLoanPlayerAbilities = default(PktStruct.ABILITY_POINT);
		// The loan player info is created as a fresh PlayerInfo. The loan player card and
		// abilities above start as default packet structs.
		this.specialModeLoanPlayerInfo = new GameManager.PlayerInfo();
		this.gamePlayRealTime = new SecurityFloat(0f);
		// Both battle entry times start at 2, in whatever unit the code reading them uses.
		this.battleFirstEnterWaitTime = 2f;
		this.battleFirstEnterOffsetTime = 2f;
		this.OwnershipCardCodeMap = new Dictionary<int, int>();
		this.takeCardCodeList = new List<int>();
		this.myNationClubPlayerCountMap = new Dictionary<int, object>();
		this.cupmodeRewardCard1 = new List<int>();
		this.cupmodeRewardCard2 = new List<int>();
		this.TeamIndex = new List<int>();
		// The cup schedule and game specifics start as zeroed structs. The act info list and the
		// material, event and sale lists start empty.
		this.m_nSchedule = default(PktStruct.CUPMODE_SCHEDULE);
		this.m_cGameSpecifics = default(PktStruct.CUPMODE_GAME_SPECIFICS);
		this.m_cActInfoList = new List<PktStruct.CUPMODE_ACT_INFO>();
		this.m_cWorldCupMaterialList = new List<PktStruct.ITEM_CARD>();
		this.m_cEventRecordList = new List<PktStruct.EVENT_RECORD>();
		this.m_cShopSaleEventList = new List<PktStruct.EVENT_INFO.SHOP_SALE>();
		this.m_cCashItemPaymentEventList = new List<PktStruct.EVENT_INFO.CASH_ITEM_PAYMENT>();
		this.m_cEventMessageList = new List<PktStruct.EVENT_INFO.EVENT_MESSAGE>();
		this.m_tCashFirstPaymentEvent = default(PktStruct.EVENT_INFO.CASH_FIRST_PAYMENT);
		this.m_WishCardPackList = new List<PktStruct.EVENT_INFO.OPEN_PLAYER_PACK>();
		// default(DateTime) equals DateTime.MinValue. This field and worldcupDownloadDate below
		// therefore start at the same instant.
		this.m_cLastEventUpdateTime = default(DateTime);
		this.ShownCashItem_EventNo = -1;
		// The continent starts as the Unselected enum member rather than the enum's zero value.
		this.worldcupContinent = WorldCupModeMain.Continent.Unselected;
		this.worldcupWorldInfoMap = new Dictionary<int, GameManager.WorldcupTeamInfo>();
		this.worldcupDownloadDate = DateTime.MinValue;
		this.worldcupDataUrl = string.Empty;
		this.koreaDateList = new List<DateTime>();
		this.worldcupScheduleList = new List<GameManager.WorldcupScheduleInfo>();
		this.collaboList = new List<GameManager.CollaboInfo>();
		this.goldenGoalBoostItemCodeList = new int[4];
		this.goldenGoalBonusBoostItemList = new List<int>();
		// Golden-goal ranker lists start empty. The last season reward code starts at -1, in the
		// same way as the other reward codes above.
		this.goldenGoalTopRankerList = new List<RankingManager.GoldengoalRanker>();
		this.goldenGoalTotalRankerList = new List<RankingManager.GoldengoalRanker>();
		this.goldenGoalMyLastSeasonRewardCode = -1;
		this.goldenGoalLastSeasonRankers = new List<RankingManager.GoldengoalRanker>();
		this.missionBingoCreatedTime = default(DateTime);
		this.bingoSlotMap = new Dictionary<int, int>();
		this.bingoStatusMap = new Dictionary<int, GameManager.BingoStatus>();
		// Eight bingo line flags. New bool arrays are zero-filled, so every line starts false.
		this.bingoReceivedLine = new bool[8];
		// Supercup mode starts active. Its ranker, history and reward lists start empty.
		this.supercupModeActive = true;
		this.supercupRankerList = new List<RankingManager.SupercupRanker>();
		this.supercupTopRankerList = new List<RankingManager.SupercupRanker>();
		this.supercupHistoryList = new List<GameManager.GameHistoryInfo>();
		// A plain float starting at 100, the same as the SecurityFloat supercupMyRankingRate
		// above.
		this.supercupLastSeasonRankingRate = 100f;
		this.supercupLastSeasonRankers = new List<RankingManager.SupercupRanker>();
		this.supercupLastSeasonRewardList = new List<GameManager.SeasonReward>();
		this.signSpriteName1 = string.Empty;
		this.signSpriteName2 = string.Empty;
		this.signSpriteName3 = string.Empty;
		this.signSpriteName4 = string.Empty;
		this.adPanelButtonTable = new List<AdPanelButtonData>();
		this.GameScoreCardInfoMyTeam = new List<GameManager.GameScoreCardInfo>();
		this.GameScoreCardInfoEnemy = new List<GameManager.GameScoreCardInfo>();
		this.firstHalfTimeLineInfoList = new List<GameManager.GameTimeLineInfo>();
		this.secondHalfTimeLineInfoList = new List<GameManager.GameTimeLineInfo>();
		this.myGameHistoryList = new List<GameManager.GameHistoryInfo>();
		// Team caches start empty. The battle cache is keyed by string, while the single-league
		// and special-mode caches are keyed by long.
		this.battleTeamCacheInfoMap = new Dictionary<string, GameManager.BattleTeamCacheInfo>();
		this.SingleLeagueVsTeamCacheInfoMap = new Dictionary<long, GameManager.SingleLeagueVsTeamInfo>();
		this.SpecialModeVsTeamCacheInfoMap = new Dictionary<long, GameManager.SpecialModeVsTeamInfo>();
		this.groupBattleTeamInfoList = new List<GameManager.GroupBattleTeamInfo>();
		this.myGroupLeagueResultInfoList = new List<GameManager.MyGroupLeagueResultInfo>();
		this.myGroupLeagueRewardItemCode = -1;
		this.noticeInfoList = new List<GameManager.NoticeInfo>();
		this.mailInfoList = new List<GameManager.MailInfo>();
		// Both player groups start at 1 rather than 0.
		this.myPlayerGroup = 1;
		this.enemyPlayerGroup = 1;
		// Team management listings start sorted by the CREATETIME member of the sort enum.
		this.TeamManagingSortType = GameManager.TEAMMANAGING_SORTTYPE.CREATETIME;
		this.tempPlayerRecord = new GameManager.PlayerGameRecord_forTeamManaging[11];
		this.TeamManagingLockList = new List<long>();
		// The active deck index and the deck count both start at 1. With a count of 1, index 1
		// names a deck only if deck indexes count from 1.
		this.ActiveTeamCardDeckIndex = 1;
		this.ActiveTeamCardDeckCount = 1;
		// Five deck slots are allocated but none is filled here, so each slot holds the element
		// type's default.
		this.MyTeamCardDeckList_forTeamManaging = new GameManager.PlayerDeckSlotInfo[5];
		this.MyActiveMultiSetDeckCodeList = new List<int>();
		this.EnemyActiveMultiSetDeckCodeList = new List<int>();
		// Both shop selection indexes start at -1, outside every zero-based list index.
		this.nShopSelected_ItemIndex = -1;
		this.nShopSelected_RealBuyingItemIndex = -1;
		this.giftFriendID = string.Empty;
		this.giftFriendNickname = string.Empty;
		// The direct shop target starts at Max_Tab rather than at a specific tab.
		this.nGoShopDirect = GameManager.Shop_Item_Type.Max_Tab;
		// Each shop tab has its own int list, and all start empty. shopCardItemList holds CardItem
		// objects separately from these code lists.
		this.shop_PlayerCardList = new List<int>();
		this.shop_EquipmentCardList = new List<int>();
		this.shop_ItemCardList = new List<int>();
		this.shop_ChaguballCardList = new List<int>();
		this.shop_GoldCardList = new List<int>();
		this.shop_WhistleCardList = new List<int>();
		this.shop_MileageCardList = new List<int>();
		this.shopCardItemList = new List<CardItem>();
		// Purchase type and count start at -1, while the purchase list below starts empty with no
		// items.
		this.nShopBuyItemType = -1;
		this.nShopBuyItemCount = -1;
		this.shop_BuyingItemList = new List<PktStruct.BUY_ITEM_INFO>();
	}
}
