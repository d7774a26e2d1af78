// The same manager under the name the purchase code uses.
global using NetmarbleLogManager = FenretoLogManager;

using System.Collections.Generic;

#region cs file comment
/*
 
 Class Func : 게임 로그 기록. 각 기록을 이름 붙은 값으로 묶어 NMLogManager 로 보낸다.
*/
#endregion cs file comment
/// <summary>
/// Every call is one game log: a log id for the group, a detail id for the call, and the call's
/// values under their names, sent through NMLogManager with the player's PC id as its sequence.
/// Values are logged as the callers pass them (numbers, strings, arrays).
/// </summary>
public class FenretoLogManager
{
	/// <summary>
	/// Controller in play, logged with a game's end.
	/// </summary>
	public enum ControllType
	{
		/// <summary>
		/// These values reach the log only through GameEnd's controll argument. That argument is an
		/// object, so the log holds whatever the caller passes there: the enum member itself or its
		/// number.
		/// </summary>
		AI = 0,
		ANALOG = 1,
		TOUCH = 2,
	}

	/// <summary>
	/// Game mode letters logged with a game's start, end and cancel.
	/// </summary>
	public enum GameType
	{
		/// <summary>
		/// The member's number is the char code of 'P'. A caller passes
		/// (char)GameType.SpecialLeague to the char mode parameter of GameStart, GameEnd or
		/// GameCancel, because an enum does not convert to char without a cast.
		/// </summary>
		SpecialLeague = 'P',
	}

	/// <summary>
	/// Unlike the GameType members, these letters are char constants. They go straight into any
	/// char mode parameter with no cast.
	/// </summary>
	public static class ModeName
	{
		/// <summary>
		/// Usable as the mode of the booster logs or the game start, end and cancel logs.
		/// </summary>
		public const char GOLDENGOAL = 'D';
	}

	/// <summary>
	/// How a card was got: 1 bought or from a pack, 2 combined, 3 evolved, 6 scouted.
	/// </summary>
	public enum PlayerCardKind
	{
		/// <summary>
		/// GetPlayerCard and LostPlayerCard take an int, so this member is passed as
		/// (int)PlayerCardKind.OPENBOX and the log holds 5.
		/// </summary>
		OPENBOX = 5,			// 우편함에서 받음
	}

	// Log ids, one per group.
	const int LOG_ACCOUNT = 100;
	/// <summary>
	/// The group ids step by 100. Each Send pairs one of them with a detail id counted from 1
	/// inside its group: account 1 to 7, goods 1 to 30, card 1 to 22, scout 1 to 7, game 1 to 14,
	/// cup 1 to 8, season 1 to 4. A new log takes the next free detail id of its group, so no two
	/// methods share a pair.
	/// </summary>
	const int LOG_GOODS = 200;
	const int LOG_CARD = 300;
	const int LOG_SCOUT = 400;
	const int LOG_GAME = 500;
	const int LOG_CUP = 600;
	const int LOG_SEASON = 700;

	/// <summary>
	/// Instance creates this on first read and then keeps it. With the constructor private,
	/// Instance is the only way to get the manager, so the three settings below are shared by every
	/// log.
	/// </summary>
	private static FenretoLogManager instance;
	/// <summary>
	/// Sent as the sequence of every log. It holds the decimal text of the id given to SetPCID, so
	/// logs sent before that call carry the initial value.
	/// </summary>
	private string pcSeq = string.Empty;
	/// <summary>
	/// Added to every log under the key "webServerIP".
	/// </summary>
	private string webServerIP = string.Empty;
	/// <summary>
	/// Added to every log under the key "zone".
	/// </summary>
	private string zoneState = string.Empty;

	private FenretoLogManager()
	{
	}

	public static FenretoLogManager Instance
	{
		get
		{
			// Created lazily: the first access builds the manager, and later accesses return the
			// same object.
			if (instance == null)
			{
				instance = new FenretoLogManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// keyValues holds name, value pairs. The zone and the web server's address go with every log.
	/// </summary>
	void Send(int logID, int detailID, params object[] keyValues)
	{
		// Each call builds a new dictionary and hands it to SendGameLog. Nothing here keeps it
		// after the call.
		var logDataDic = new Dictionary<string, object>();
		// Walks keyValues two items at a time. ("a", 1, "b", 2) sets a to 1, then b to 2. With an
		// odd count the last item has no value and is skipped, so a five-item call logs two pairs.
		for (int i = 0; i + 1 < keyValues.Length; i += 2)
		{
			// Every even item must be a string, or the cast throws InvalidCastException. A
			// repeated key keeps the later value, and a null value is stored as null.
			logDataDic[(string)keyValues[i]] = keyValues[i + 1];
		}
		// Set after the caller's pairs, so a caller key named "zone" or "webServerIP" is
		// overwritten by the stored setting.
		logDataDic["zone"] = zoneState;
		logDataDic["webServerIP"] = webServerIP;

		// pcSeq is read at send time, so a later SetPCID changes only the logs sent after it.
		NMLogManager.Instance.SendGameLog(logID, detailID, pcSeq, logDataDic);
	}

	#region 설정
	/// <summary>
	/// Stored as text because SendGameLog takes the sequence as a string.
	/// </summary>
	public void SetPCID(long pcID) { pcSeq = pcID.ToString(); }
	/// <summary>
	/// A null ip becomes an empty string, so the "webServerIP" entry always holds a string.
	/// SetZoneState treats the zone the same way.
	/// </summary>
	public void SetWebServerIP(string ip) { webServerIP = ip ?? string.Empty; }
	public void SetZoneState(string zone) { zoneState = zone ?? string.Empty; }

	/// <summary>
	/// Debug text goes to NMLogManager's internal log, not to the game log.
	/// </summary>
	public void DebugLog(string text) { NMLogManager.Instance.AddInternalLog(text); }
	#endregion

	#region 계정
	/// <summary>
	/// Details 1 to 5 all log only the signed-in user id. The detail id alone tells a join from a
	/// login, logout, withdrawal or withdrawal cancel.
	/// </summary>
	public void Join() { Send(LOG_ACCOUNT, 1, "userID", KakaoManager.Instance.myUserId); }
	public void Login() { Send(LOG_ACCOUNT, 2, "userID", KakaoManager.Instance.myUserId); }
	public void Logout() { Send(LOG_ACCOUNT, 3, "userID", KakaoManager.Instance.myUserId); }
	public void Withdrawal() { Send(LOG_ACCOUNT, 4, "userID", KakaoManager.Instance.myUserId); }
	public void WithdrawalCancel() { Send(LOG_ACCOUNT, 5, "userID", KakaoManager.Instance.myUserId); }
	/// <summary>
	/// Reads the user id and GameManager's myCash.v at the moment of the call.
	/// </summary>
	public void UserAchieveInfo() { Send(LOG_ACCOUNT, 6, "userID", KakaoManager.Instance.myUserId, "cash", GameManager.Instance.myCash.v); }
	/// <summary>
	/// Unlike the other account logs, detail 7 carries no user id, only GameManager's
	/// specialModeStageIndex.v.
	/// </summary>
	public void UserAchieveInfoSpecialLeagueStage() { Send(LOG_ACCOUNT, 7, "stage", GameManager.Instance.specialModeStageIndex.v); }
	#endregion

	#region 재화 / 아이템
	/// <summary>
	/// The goods logs take object parameters, so ints, strings or arrays pass into the dictionary
	/// unchanged. Every value is logged under the key written beside it.
	/// </summary>
	public void CashCharge(object itemIndex, object giftFriendID, object receipt) { Send(LOG_GOODS, 1, "itemIndex", itemIndex, "giftFriendID", giftFriendID, "receipt", receipt); }
	public void CashExchange(object itemIndex, object type, object payType) { Send(LOG_GOODS, 2, "itemIndex", itemIndex, "type", type, "payType", payType); }
	public void EnlargeFacility(object itemIndex) { Send(LOG_GOODS, 3, "itemIndex", itemIndex); }
	public void ItemBuy(object itemIndex, object count, object price, object payType) { Send(LOG_GOODS, 4, "itemIndex", itemIndex, "count", count, "price", price, "payType", payType); }
	public void ItemSell(object itemIndex, object count, object price) { Send(LOG_GOODS, 5, "itemIndex", itemIndex, "count", count, "price", price); }
	/// <summary>
	/// Only mode is typed as char. Gold, cash and the item codes are logged as the caller passes
	/// them, so an array of codes stays one value under "itemCodes".
	/// </summary>
	public void BuyBooster(char mode, object gold, object cash, object itemCodes) { Send(LOG_GOODS, 6, "mode", mode, "gold", gold, "cash", cash, "itemCodes", itemCodes); }
	public void BuyIngameBooster(char mode, object price, object itemCode) { Send(LOG_GOODS, 7, "mode", mode, "price", price, "itemCode", itemCode); }
	public void BuyRandomBooster(char mode, object gold, object cash, object itemCodes) { Send(LOG_GOODS, 8, "mode", mode, "gold", gold, "cash", cash, "itemCodes", itemCodes); }
	public void ReChangeItem(object itemIndex, object itemCode, object slot, object newItemCode) { Send(LOG_GOODS, 9, "itemIndex", itemIndex, "itemCode", itemCode, "slot", slot, "newItemCode", newItemCode); }
	public void OpenRandomBox(object itemIndex, object itemCode, object count) { Send(LOG_GOODS, 10, "itemIndex", itemIndex, "itemCode", itemCode, "count", count); }
	/// <summary>
	/// Details 11 and 12 each send at once, and nothing is stored between them. The pack code and
	/// the opened card ids therefore arrive as two separate logs.
	/// </summary>
	public void SetOpenPlayerPackItemCode(object itemCode) { Send(LOG_GOODS, 11, "packItemCode", itemCode); }
	public void OpenPlayerPack(object cardIDs) { Send(LOG_GOODS, 12, "cardIDs", cardIDs); }
	public void OpenUniformPack(object packCode, object itemCode) { Send(LOG_GOODS, 13, "packCode", packCode, "itemCode", itemCode); }
	public void GetLuckyBoxItem(object type, object gold, object cash, object itemCode) { Send(LOG_GOODS, 14, "type", type, "gold", gold, "cash", cash, "itemCode", itemCode); }
	public void GetTimeBoxItem(object itemCode) { Send(LOG_GOODS, 15, "itemCode", itemCode); }
	public void WorldCupCoin(object coin, object totalCoin) { Send(LOG_GOODS, 16, "coin", coin, "totalCoin", totalCoin); }
	public void GetWorldCupGachaItem(object itemCodes, object counts) { Send(LOG_GOODS, 17, "itemCodes", itemCodes, "counts", counts); }
	public void GetWorldClearItem(object stage, object reward1, object reward2) { Send(LOG_GOODS, 18, "stage", stage, "reward1", reward1, "reward2", reward2); }
	public void InvitePointReward(object itemCode, object count) { Send(LOG_GOODS, 19, "itemCode", itemCode, "count", count); }
	/// <summary>
	/// Seven values in a fixed order. All parameters are objects, so swapping two arguments
	/// compiles, and the values would be logged under each other's keys.
	/// </summary>
	public void MailBox_Reward(object cash, object gold, object ball, object itemCodes, object itemCounts, object collectTypes, object collectTimes) { Send(LOG_GOODS, 20, "cash", cash, "gold", gold, "ball", ball, "itemCodes", itemCodes, "itemCounts", itemCounts, "collectTypes", collectTypes, "collectTimes", collectTimes); }
	public void MailBox_Present(object cash, object postIDs) { Send(LOG_GOODS, 21, "cash", cash, "postIDs", postIDs); }
	public void MailBox_SPoint(object socialPoint) { Send(LOG_GOODS, 22, "socialPoint", socialPoint); }
	public void SendSPoint(object friendIDs, object socialPoint) { Send(LOG_GOODS, 23, "friendIDs", friendIDs, "socialPoint", socialPoint); }
	public void InviteFriend(object friendKey) { Send(LOG_GOODS, 24, "friendKey", friendKey); }
	public void MissionReward(object cash, object gold, object whistle, object itemCodes) { Send(LOG_GOODS, 25, "cash", cash, "gold", gold, "whistle", whistle, "itemCodes", itemCodes); }
	public void RechargeSpecialLeagueTicket(object type, object ticket, object payType, object cost) { Send(LOG_GOODS, 26, "type", type, "ticket", ticket, "payType", payType, "cost", cost); }
	public void RequestSpecialLeagueTicket(object friendIDs) { Send(LOG_GOODS, 27, "friendIDs", friendIDs); }
	/// <summary>
	/// Detail 28 logs only the attendance day. Detail 29 adds a type beside it.
	/// </summary>
	public void Event(object attendanceDay) { Send(LOG_GOODS, 28, "attendanceDay", attendanceDay); }
	public void Event_NewOrComebackUser(object type, object attendanceDay) { Send(LOG_GOODS, 29, "type", type, "attendanceDay", attendanceDay); }
	public void ActiveNewPlayerDeckSlot(object cash, object deckCount) { Send(LOG_GOODS, 30, "cash", cash, "deckCount", deckCount); }
	#endregion

	#region 선수 카드
	/// <summary>
	/// kind and reason are ints, unlike the other card parameters. kind takes the values listed on
	/// PlayerCardKind.
	/// </summary>
	public void GetPlayerCard(int kind, object cardID) { Send(LOG_CARD, 1, "kind", kind, "cardID", cardID); }
	public void LostPlayerCard(int reason, object cardID) { Send(LOG_CARD, 2, "reason", reason, "cardID", cardID); }
	public void PlayerLevelUp(object cardID, object materialIDs, object luckyItemCode, object saleItemCode, object gold, object beforeLevel, object level, object needs) { Send(LOG_CARD, 3, "cardID", cardID, "materialIDs", materialIDs, "luckyItemCode", luckyItemCode, "saleItemCode", saleItemCode, "gold", gold, "beforeLevel", beforeLevel, "level", level, "needs", needs); }
	/// <summary>
	/// The _Global forms have their own detail ids (4, 9, 10, 16, 18, 20, 21), distinct from the
	/// plain forms, so the two kinds of log are told apart by id alone.
	/// </summary>
	public void PlayerLevelUp_Global(object cardID, object materials, object cardCode, object saleItemCode, object cost, object beforeLevel, object levels, object beforeExp, object exp, object greatSuccess, object details) { Send(LOG_CARD, 4, "cardID", cardID, "materials", materials, "cardCode", cardCode, "saleItemCode", saleItemCode, "cost", cost, "beforeLevel", beforeLevel, "levels", levels, "beforeExp", beforeExp, "exp", exp, "greatSuccess", greatSuccess, "details", details); }
	public void PlayerPlusLevelUp(object cardID, object itemCode, object gold, object needs, object plusPoint, object tryCount, object success) { Send(LOG_CARD, 5, "cardID", cardID, "itemCode", itemCode, "gold", gold, "needs", needs, "plusPoint", plusPoint, "tryCount", tryCount, "success", success); }
	public void InitLevelUp(object cardID, object itemCode) { Send(LOG_CARD, 6, "cardID", cardID, "itemCode", itemCode); }
	public void InitPlusLevelUp(object cardID, object cash, object count) { Send(LOG_CARD, 7, "cardID", cardID, "cash", cash, "count", count); }
	public void PlayerGradeUp(object cardID, object materialID, object itemCode, object gold, object targetCode) { Send(LOG_CARD, 8, "cardID", cardID, "materialID", materialID, "itemCode", itemCode, "gold", gold, "targetCode", targetCode); }
	/// <summary>
	/// The global grade up is logged in two steps: this start (detail 9) and
	/// PlayerGradeUpEnd_Global (detail 10). Both carry cardID.
	/// </summary>
	public void PlayerGradeUp_Global(object cardID, object materialID, object itemCodes, object gold, object time) { Send(LOG_CARD, 9, "cardID", cardID, "materialID", materialID, "itemCodes", itemCodes, "gold", gold, "time", time); }
	public void PlayerGradeUpEnd_Global(object cardID, object endType, object cost, object newCardCode) { Send(LOG_CARD, 10, "cardID", cardID, "endType", endType, "cost", cost, "newCardCode", newCardCode); }
	public void PlayerMasterGradeUp(object cardID, object materialIDs, object itemCodes, object itemCounts, object cash, object resultCardCode) { Send(LOG_CARD, 11, "cardID", cardID, "materialIDs", materialIDs, "itemCodes", itemCodes, "itemCounts", itemCounts, "cash", cash, "resultCardCode", resultCardCode); }
	public void Combination(object luckyItemCode, object preserveItemCode, object materialIDs, object cardID, object mileage) { Send(LOG_CARD, 12, "luckyItemCode", luckyItemCode, "preserveItemCode", preserveItemCode, "materialIDs", materialIDs, "cardID", cardID, "mileage", mileage); }
	public void PotentialDev(object cardID, object itemCode, object cost, object potentialIndex) { Send(LOG_CARD, 13, "cardID", cardID, "itemCode", itemCode, "cost", cost, "potentialIndex", potentialIndex); }
	public void PotentialInit(object cardID, object itemCode, object cost, object potentialIndex) { Send(LOG_CARD, 14, "cardID", cardID, "itemCode", itemCode, "cost", cost, "potentialIndex", potentialIndex); }
	public void AbilityReDistribution(object type, object cardID, object itemCode, object before, object after) { Send(LOG_CARD, 15, "type", type, "cardID", cardID, "itemCode", itemCode, "before", before, "after", after); }
	public void AbilityReDistribution_Global(object cardID, object before, object after, object type, object cost) { Send(LOG_CARD, 16, "cardID", cardID, "before", before, "after", after, "type", type, "cost", cost); }
	public void Condition(object cardID, object itemCode, object before, object after) { Send(LOG_CARD, 17, "cardID", cardID, "itemCode", itemCode, "before", before, "after", after); }
	public void Condition_Global(object cardID, object cost, object before, object after) { Send(LOG_CARD, 18, "cardID", cardID, "cost", cost, "before", before, "after", after); }
	public void LeaderShipDev(object managerID, object itemCode, object gold, object ink) { Send(LOG_CARD, 19, "managerID", managerID, "itemCode", itemCode, "gold", gold, "ink", ink); }
	/// <summary>
	/// Like the grade up, the global leadership development has a start (detail 20) and an end
	/// (detail 21). Both carry managerID.
	/// </summary>
	public void LeaderShipDev_Global(object managerID, object cost, object step, object hour) { Send(LOG_CARD, 20, "managerID", managerID, "cost", cost, "step", step, "hour", hour); }
	public void LeaderShipDevEnd_Global(object managerID, object endType, object cost, object skillCount) { Send(LOG_CARD, 21, "managerID", managerID, "endType", endType, "cost", cost, "skillCount", skillCount); }
	public void PlayerLoan(object friendID, object cost, object position) { Send(LOG_CARD, 22, "friendID", friendID, "cost", cost, "position", position); }
	#endregion

	#region 스카웃
	/// <summary>
	/// Scout logs 1 to 7 carry the slot where one applies. TryRecruit keys its entry by cardIndex.
	/// </summary>
	public void AddScout(object slot, object gold) { Send(LOG_SCOUT, 1, "slot", slot, "gold", gold); }
	public void TryRecruit(object cardIndex, object scouter, object cost, object time) { Send(LOG_SCOUT, 2, "cardIndex", cardIndex, "scouter", scouter, "cost", cost, "time", time); }
	/// <summary>
	/// cost defaults to null. When a caller omits it, the "cost" key is still sent, holding null.
	/// </summary>
	public void TryRecruitEnd(object cardIndex, object slot, object endType, object cost = null) { Send(LOG_SCOUT, 3, "cardIndex", cardIndex, "slot", slot, "endType", endType, "cost", cost); }
	public void CancelRecruit(object cardIndex, object slot) { Send(LOG_SCOUT, 4, "cardIndex", cardIndex, "slot", slot); }
	public void ScoutDispatch(object type, object slot, object cost) { Send(LOG_SCOUT, 5, "type", type, "slot", slot, "cost", cost); }
	public void ScoutLevelUp(object slot, object level, object cost) { Send(LOG_SCOUT, 6, "slot", slot, "level", level, "cost", cost); }
	/// <summary>
	/// As in TryRecruitEnd, an omitted cost is still logged, as a null value under "cost".
	/// </summary>
	public void ScoutLevelEnd(object slot, object level, object endType, object cost = null) { Send(LOG_SCOUT, 7, "slot", slot, "level", level, "endType", endType, "cost", cost); }
	#endregion

	#region 경기
	/// <summary>
	/// Start, end and cancel are details 1 to 3 of the game group. Each carries the char mode, so
	/// the three can be matched by mode in the log.
	/// </summary>
	public void GameStart(char mode, object matchType, object enemyID1, object enemyID2, object maxChallenge, object stage, object value1, object value2)
	{
		Send(LOG_GAME, 1, "mode", mode, "matchType", matchType, "enemyID1", enemyID1, "enemyID2", enemyID2, "maxChallenge", maxChallenge, "stage", stage, "value1", value1, "value2", value2);
	}

	/// <summary>
	/// Nineteen positional object values. A caller that swaps two of them gets no compile error, so
	/// each value must follow the parameter order to land under the right key.
	/// </summary>
	public void GameEnd(char mode, object rewardCodes, object rewardCounts, object gold, object myScore, object enemyScore, object free, object weakTeam,
		object matchType, object enemyID1, object enemyID2, object stage, object value1, object controll, object playTime, object value2, object value3, object value4, object value5)
	{
		Send(LOG_GAME, 2, "mode", mode, "rewardCodes", rewardCodes, "rewardCounts", rewardCounts, "gold", gold, "myScore", myScore, "enemyScore", enemyScore,
			"free", free, "weakTeam", weakTeam, "matchType", matchType, "enemyID1", enemyID1, "enemyID2", enemyID2, "stage", stage, "value1", value1,
			"controll", controll, "playTime", playTime, "value2", value2, "value3", value3, "value4", value4, "value5", value5);
	}

	/// <summary>
	/// A cancel logs only the mode letter.
	/// </summary>
	public void GameCancel(char mode) { Send(LOG_GAME, 3, "mode", mode); }
	/// <summary>
	/// The golden goal logs, details 4 to 7, carry no mode letter.
	/// </summary>
	public void GoldenStartGame(object winCount, object continuePlay, object cash, object ball) { Send(LOG_GAME, 4, "winCount", winCount, "continuePlay", continuePlay, "cash", cash, "ball", ball); }
	public void GoldenEndGame(object winningStreak, object myScore, object enemyScore, object cash, object rewardCodes, object playTime) { Send(LOG_GAME, 5, "winningStreak", winningStreak, "myScore", myScore, "enemyScore", enemyScore, "cash", cash, "rewardCodes", rewardCodes, "playTime", playTime); }
	public void GoldenGoalChangeTeam(object cash, object enemyID) { Send(LOG_GAME, 6, "cash", cash, "enemyID", enemyID); }
	public void GoldenGoalCreateMission(object missionIndex) { Send(LOG_GAME, 7, "missionIndex", missionIndex); }
	public void MiniGameStart(object kickerItemCode) { Send(LOG_GAME, 8, "kickerItemCode", kickerItemCode); }
	/// <summary>
	/// Three fixed item slots: itemCode1 pairs with itemCount1, and so on up to 3.
	/// </summary>
	public void MiniGameEnd(object kicker, object score, object combo, object stage, object perfect, object itemCode1, object itemCode2, object itemCode3, object itemCount1, object itemCount2, object itemCount3, object gold, object playTime)
	{
		Send(LOG_GAME, 9, "kicker", kicker, "score", score, "combo", combo, "stage", stage, "perfect", perfect, "itemCode1", itemCode1, "itemCode2", itemCode2, "itemCode3", itemCode3,
			"itemCount1", itemCount1, "itemCount2", itemCount2, "itemCount3", itemCount3, "gold", gold, "playTime", playTime);
	}
	public void MiniGameKickerLevelup(object itemIndex, object level, object price) { Send(LOG_GAME, 10, "itemIndex", itemIndex, "level", level, "price", price); }
	public void SpecialLeagueStageOpen(object stage, object blueStar, object heart) { Send(LOG_GAME, 11, "stage", stage, "blueStar", blueStar, "heart", heart); }
	public void EventMissionStart(object missionNo) { Send(LOG_GAME, 12, "missionNo", missionNo); }
	public void EventMissionFail(object missionIndex) { Send(LOG_GAME, 13, "missionIndex", missionIndex); }
	/// <summary>
	/// Detail 14 keys a completed mission by type and index. The event mission start (detail 12)
	/// logs missionNo instead.
	/// </summary>
	public void MissionComplete(object missionType, object missionIndex) { Send(LOG_GAME, 14, "missionType", missionType, "missionIndex", missionIndex); }
	#endregion

	#region 대회
	/// <summary>
	/// Cup logs are details 1 to 8. The auto-play forms, details 3 and 5, add the repeat and play
	/// counts.
	/// </summary>
	public void CupCreate_Global(object act, object level, object type, object cupIndex) { Send(LOG_CUP, 1, "act", act, "level", level, "type", type, "cupIndex", cupIndex); }
	public void CupStart_Global(object cupIndex, object round, object whistle, object useBall, object ball) { Send(LOG_CUP, 2, "cupIndex", cupIndex, "round", round, "whistle", whistle, "useBall", useBall, "ball", ball); }
	public void CupStartAuto_Global(object act, object level, object type, object cupIndex, object repeat, object whistle) { Send(LOG_CUP, 3, "act", act, "level", level, "type", type, "cupIndex", cupIndex, "repeat", repeat, "whistle", whistle); }
	public void CupEnd_Global(object cupIndex, object myScore, object enemyScore, object gold, object itemCodes, object stars) { Send(LOG_CUP, 4, "cupIndex", cupIndex, "myScore", myScore, "enemyScore", enemyScore, "gold", gold, "itemCodes", itemCodes, "stars", stars); }
	/// <summary>
	/// endType and value are logged as passed, beside the number of balls used and games played.
	/// </summary>
	public void CupEndAuto_Global(object cupIndex, object endType, object useBall, object playCount, object value) { Send(LOG_CUP, 5, "cupIndex", cupIndex, "endType", endType, "useBall", useBall, "playCount", playCount, "value", value); }
	public void CupGiveup_Global(object act, object level, object type, object cupIndex) { Send(LOG_CUP, 6, "act", act, "level", level, "type", type, "cupIndex", cupIndex); }
	public void CupReward_Global(object cupIndex, object rewardType, object useBall, object missionCount, object rewardCards1, object rewardCards2) { Send(LOG_CUP, 7, "cupIndex", cupIndex, "rewardType", rewardType, "useBall", useBall, "missionCount", missionCount, "rewardCards1", rewardCards1, "rewardCards2", rewardCards2); }
	public void CupPresentment_Global(object cutsceneType, object act, object cutsceneInfo) { Send(LOG_CUP, 8, "cutsceneType", cutsceneType, "act", act, "cutsceneInfo", cutsceneInfo); }
	#endregion

	#region 시즌 종료
	/// <summary>
	/// Season-end logs are details 1 to 4, one per mode. Each holds the rank and the reward item
	/// code and count as the caller passes them.
	/// </summary>
	public void GroupBattleSeasonOff(object grade, object winPoint, object rank, object type, object itemCode, object itemCount) { Send(LOG_SEASON, 1, "grade", grade, "winPoint", winPoint, "rank", rank, "type", type, "itemCode", itemCode, "itemCount", itemCount); }
	public void SingleLeagueSeasonOff(object grade, object rank, object gold, object mvpPlayers, object itemCode, object itemCount) { Send(LOG_SEASON, 2, "grade", grade, "rank", rank, "gold", gold, "mvpPlayers", mvpPlayers, "itemCode", itemCode, "itemCount", itemCount); }
	public void GoldengoalBattleSeasonOff(object score, object rank, object rankRate, object itemCode, object itemCount) { Send(LOG_SEASON, 3, "score", score, "rank", rank, "rankRate", rankRate, "itemCode", itemCode, "itemCount", itemCount); }
	/// <summary>
	/// Unlike the other season logs, this one takes plural itemCodes and itemCounts, each logged as
	/// a single value under its key.
	/// </summary>
	public void SupercupSeasonOff(object score, object rank, object rankRate, object itemCodes, object itemCounts) { Send(LOG_SEASON, 4, "score", score, "rank", rank, "rankRate", rankRate, "itemCodes", itemCodes, "itemCounts", itemCounts); }
	#endregion
}
