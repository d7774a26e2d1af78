/*
 * Fills lookup maps from binary data tables and declares the plain data holders and table row
 * types that the rest of GameManager shares. Each Init method clears its map, opens a
 * BinaryTableReader on a resource path, and on failure logs the path and returns, which leaves the
 * map empty. Otherwise it reads a leading Int32 row count, builds that many row objects and has
 * each one fill itself through Serialize, keying the map by the row's day, index or key. The Get
 * methods read those maps afterwards and return null, false or a marker string on a miss, so an
 * Init must run before lookups return real data. Row types that implement TableElement bind each
 * field to a named column through TableElementSerializer.Bind.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class GameManager : MonoBehaviour {

	#region VipAttendanceRewardTable
	/// <summary>
	/// Rebuilds the first VIP attendance map from its table file, keyed by each row's day. The
	/// clear comes first, so a reload that fails leaves an empty map rather than stale rows.
	/// </summary>
	private void InitVipAttendanceRewardTable_1() {
		vipAttendanceRewardTableMap1.Clear();
		// The using block disposes the reader on every path, including the early return below.
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/VipAttendanceRewardTable1", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/VipAttendanceRewardTable1");
				return;
			}
			// The row count is the first Int32 in the file, and the rows follow it directly. A
			// count of zero leaves the map empty without reading any rows.
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				VipAttendanceRewardTable table = new VipAttendanceRewardTable();
				// Serialize advances the shared reader, so rows must be read one after another in
				// file order.
				table.Serialize(reader);
				vipAttendanceRewardTableMap1.Add(table.day, table);
			}
		}
	}

	/// <summary>
	/// Same load sequence as InitVipAttendanceRewardTable_1, applied to the second table file and
	/// the second map.
	/// </summary>
	private void InitVipAttendanceRewardTable_2() {
		vipAttendanceRewardTableMap2.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/VipAttendanceRewardTable2", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/VipAttendanceRewardTable2");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				VipAttendanceRewardTable table = new VipAttendanceRewardTable();
				table.Serialize(reader);
				vipAttendanceRewardTableMap2.Add(table.day, table);
			}
		}
	}

	/// <summary>
	/// Same load sequence applied to the third table file and map. GetVipAttendanceRewardTable
	/// selects between these three maps by tier number.
	/// </summary>
	private void InitVipAttendanceRewardTable_3() {
		vipAttendanceRewardTableMap3.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/VipAttendanceRewardTable3", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/VipAttendanceRewardTable3");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				VipAttendanceRewardTable table = new VipAttendanceRewardTable();
				table.Serialize(reader);
				vipAttendanceRewardTableMap3.Add(table.day, table);
			}
		}
	}

	/// <summary>
	/// Picks the map for tier 1, 2 or 3 and looks up the day in it. Any other vip value, including
	/// the 0 that GetVipAttendanaceGrade returns for non-VIPs, falls out of the switch and returns
	/// null, as does a day missing from the chosen map.
	/// </summary>
	public VipAttendanceRewardTable GetVipAttendanceRewardTable( int vip, int day ) {
		// The maps hand back values as object, so each hit is cast back with as, which also yields
		// null if the stored value is some other type.
		object table = null;
		switch(vip) {
		case 1:
			if(vipAttendanceRewardTableMap1.TryGetValue(day, out table)) {
				return table as VipAttendanceRewardTable;
			}
			break;
		case 2:
			if(vipAttendanceRewardTableMap2.TryGetValue(day, out table)) {
				return table as VipAttendanceRewardTable;
			}
			break;
		case 3:
			if(vipAttendanceRewardTableMap3.TryGetValue(day, out table)) {
				return table as VipAttendanceRewardTable;
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Folds the singleton's VIP grade into the three attendance tiers that
	/// GetVipAttendanceRewardTable accepts. Grades above 6 give tier 3, grades 4 to 6 give tier 2,
	/// grades 1 to 3 give tier 1, and zero or negative gives 0. For example, a grade of 5 fails the
	/// first test, passes the second and returns 2.
	/// </summary>
	public int GetVipAttendanaceGrade() {
		// This reads the static Instance rather than this object, so it always reflects the
		// singleton's grade.
		if(Instance.VIPgrade.v > 6) {
			return 3;
		} else if(Instance.VIPgrade.v > 3) {
			return 2;
		} else if(Instance.VIPgrade.v > 0) {
			return 1;
		}
		return 0;
	}
	#endregion VipAttendanceRewardTable

	#region Added Attendance Reward Table
	/// <summary>
	/// Loads the new-user bonus attendance rewards, keyed by day, using the same clear, validate,
	/// count and read sequence as the VIP tables.
	/// </summary>
	private void InitNewUser_AddedAttendanceRewardTable() {
		newUser_AddedAttendanceRewardTableMap.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/NewUser_AddedAttendanceRewardTable", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/NewUser_AddedAttendanceRewardTable");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				NewUser_AddedAttendanceRewardTable table = new NewUser_AddedAttendanceRewardTable();
				table.Serialize(reader);
				newUser_AddedAttendanceRewardTableMap.Add(table.day, table);
			}
		}
	}

	/// <summary>
	/// Returns the new-user bonus row for a day, or null when the day is absent or the table failed
	/// to load.
	/// </summary>
	public NewUser_AddedAttendanceRewardTable GetNewUser_AddedAttendanceRewardTable( int day ) {
		object table = null;
		if(newUser_AddedAttendanceRewardTableMap.TryGetValue(day, out table)) {
			return table as NewUser_AddedAttendanceRewardTable;
		}
		return null;
	}

	/// <summary>
	/// Loads the comeback bonus attendance rewards, keyed by day, using the same sequence as the
	/// other attendance tables.
	/// </summary>
	private void InitComeback_AddedAttendanceRewardTable() {
		comeback_AddedAttendanceRewardTableMap.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/Comeback_AddedAttendanceRewardTable", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/Comeback_AddedAttendanceRewardTable");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				Comeback_AddedAttendanceRewardTable table = new Comeback_AddedAttendanceRewardTable();
				table.Serialize(reader);
				comeback_AddedAttendanceRewardTableMap.Add(table.day, table);
			}
		}
	}

	/// <summary>
	/// Returns the comeback bonus row for a day, or null on a miss.
	/// </summary>
	public Comeback_AddedAttendanceRewardTable GetComeback_AddedAttendanceRewardTable( int day ) {
		object table = null;
		if(comeback_AddedAttendanceRewardTableMap.TryGetValue(day, out table)) {
			return table as Comeback_AddedAttendanceRewardTable;
		}
		return null;
	}
	#endregion Added Attendance Reward Table

	#region LuckyBoxEffect
	/// <summary>
	/// Loads lucky box effect rows keyed by their index column rather than by day.
	/// </summary>
	private void InitLuckyBoxEffectTable() {
		luckyBoxEffectMap.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("DataTable/LuckyBoxEffect", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load DataTable/LuckyBoxEffect");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				LuckyBoxEffect table = new LuckyBoxEffect();
				table.Serialize(reader);
				luckyBoxEffectMap.Add(table.index, table);
			}
		}
	}

	/// <summary>
	/// Returns the effect row for an index, or null when the index is not present.
	/// </summary>
	public LuckyBoxEffect GetLuckyBoxEffect( int index ) {
		object table = null;
		if(luckyBoxEffectMap.TryGetValue(index, out table)) {
			return table as LuckyBoxEffect;
		}
		return null;
	}
	#endregion LuckyBoxEffect

	#region Localization StartUp
	/// <summary>
	/// Plain lookup on the start-up UI text map. It returns false, with table left at its default,
	/// when the key is missing.
	/// </summary>
	public bool GetLocalizationUITable_StartUp( string key, out LocalizationUITable_StartUp table ) {
		return localizationUIMap_StartUp.TryGetValue(key, out table);
	}

	/// <summary>
	/// Resolves a start-up UI string for the current client language. The three fallbacks can be
	/// told apart in the output: one for an empty table, one for a missing key and one for an
	/// unsupported language.
	/// </summary>
	public string GetLocalizationUITxt_StartUp( string key ) {
		// Checking the count first separates "table never loaded" from "key not found".
		if(localizationUIMap_StartUp.Count > 0) {
			LocalizationUITable_StartUp table;
			if(GetLocalizationUITable_StartUp(key, out table)) {
				switch(Instance.gameOption.clientLanguage) {
				case GameOption.CLIENT_LANGUAGE.KOREAN:
					// An empty translation returns a marker followed by the key instead of a
					// blank, so untranslated entries stay visible on screen. For example, key "ok"
					// with an empty kor field yields "ⓚ-UI:ok".
					return table.kor.Length > 0 ? table.kor : "ⓚ-UI:" + key;
				case GameOption.CLIENT_LANGUAGE.ENGLISH:
					return table.eng.Length > 0 ? table.eng : "ⓔ-UI:" + key;
				default:
					// Any client language other than the two handled cases gets this fixed text.
					return "language error";
				}
			}
			// Reached only when the table has rows but none matches the key.
			return "key가 없음:" + key;
		}
		return "LocalizationUI_StartUp Table is Empty!";
	}

	/// <summary>
	/// Loads the start-up UI text from the translation resource path, keyed by string key.
	/// </summary>
	private void InitLocalizationUITable_StartUp() {
		localizationUIMap_StartUp.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("BaseResourcesForRelease/Translation/LocalizationUI_StartUp", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load BaseResourcesForRelease/Translation/LocalizationUI_StartUp");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				LocalizationUITable_StartUp table = new LocalizationUITable_StartUp();
				table.Serialize(reader);
				localizationUIMap_StartUp.Add(table.key, table);
			}
		}
	}

	/// <summary>
	/// Plain lookup on the start-up system text map, keyed by an int.
	/// </summary>
	public bool GetLocalizationSystemTable_StartUp( int key, out LocalizationSystemTable_StartUp table ) {
		return localizationSystemMap_StartUp.TryGetValue(key, out table);
	}

	/// <summary>
	/// Resolves start-up system text the same way the UI version does, except that it looks up the
	/// map directly and uses the "System" markers.
	/// </summary>
	public string GetLocalizationSystemTxt_StartUp( int key ) {
		if(localizationSystemMap_StartUp.Count > 0) {
			LocalizationSystemTable_StartUp table;
			if(localizationSystemMap_StartUp.TryGetValue(key, out table)) {
				switch(Instance.gameOption.clientLanguage) {
				case GameOption.CLIENT_LANGUAGE.KOREAN:
					// An empty field gives a marker plus the numeric key. For example, key 12 with
					// empty kor text yields "ⓚ-System:12".
					return table.kor.Length > 0 ? table.kor : "ⓚ-System:" + key;
				case GameOption.CLIENT_LANGUAGE.ENGLISH:
					return table.eng.Length > 0 ? table.eng : "ⓔ-System:" + key;
				// For a language outside these two cases, control leaves the switch and reaches
				// the final return below.
				default:
					break;
				}
			} else {
				// Reached only when the table has rows but none matches the key.
				return "System key가 없음:" + key;
			}
		}
		return "LocalizationSystem_StartUp Table is Empty!";
	}

	/// <summary>
	/// Loads the start-up system text from the translation resource path, keyed by int key.
	/// </summary>
	private void InitLocalizationSystemTable_StartUp() {
		localizationSystemMap_StartUp.Clear();
		using(BinaryTableReader reader = new BinaryTableReader("BaseResourcesForRelease/Translation/LocalizationSystem_StartUp", true)) {
			if(!reader.valid) {
				Debug.Log("ERROR - cannot load BaseResourcesForRelease/Translation/LocalizationSystem_StartUp");
				return;
			}
			int count = reader.reader.ReadInt32();
			for(int i = 0; i < count; i++) {
				LocalizationSystemTable_StartUp table = new LocalizationSystemTable_StartUp();
				table.Serialize(reader);
				localizationSystemMap_StartUp.Add(table.key, table);
			}
		}
	}
	#endregion Localization StartUp

	#region Local Notice
	/// <summary>
	/// Describes one goal scored by the local team. It defaults to a first-half, non-header,
	/// mid-range shot until those flags are set.
	/// </summary>
	public class MyTeamGoalInInfo {
		public int playerSlotIndex;
		public int playerCardCode;
		public long playerServerId;
		public bool bFirstHalfTime = true;
		public bool bHeadingShoot = false;
		public bool bMidRangeShoot = true;
		public int potentialIndex;
		public int functionType;
	}
	#endregion Local Notice

	#region Cup Mission Clear

	#region Cup Mission Clear Table
	/// <summary>
	/// Mission results for one cup stage and difficulty, plus the auto-mode flag.
	/// </summary>
	public struct CupMissionClear
	{
		public int MissionClear_Stage;
		public int MissionClear_Difficulty;
		public int MissionClear_1;
		public int MissionClear_2;
		public int MissionClear_3;
		public int MissionClear_Count;
		public bool AutoModeOnOff;

		public CupMissionClear(int stage = 0, int level = 0, int clear1 = 0, int clear2 = 0, int clear3 = 0, int clearcount = 0, bool onoff = false)
		{
			this.MissionClear_Stage = stage;
			this.MissionClear_Difficulty = level;
			this.MissionClear_1 = clear1;
			this.MissionClear_2 = clear2;
			this.MissionClear_3 = clear3;
			// The count is derived from the three clear values. For example, clear values 1, 0 and
			// 1 give a count of 2.
			this.MissionClear_Count = clear1 + clear2 + clear3;
			this.AutoModeOnOff = onoff;
		}
	}

	/// <summary>
	/// Because this is a class, a single instance can sit in a collection and have its count
	/// changed in place without being stored again.
	/// </summary>
	private class NationClubCounter
	{
		public int count;
	}
	#endregion Cup Mission Clear Table

	#region WorldcupTeamInfo
	/// <summary>
	/// Clear flags for one world cup team across the three difficulties.
	/// </summary>
	public class WorldcupTeamInfo {
		public int index;
		public bool easyClear = false;
		public bool normalClear = false;
		public bool hardClear = false;

		/// <summary>
		/// True only when all three difficulty flags are set. Clearing easy and normal alone still
		/// reads false.
		/// </summary>
		public bool allClear {
			get {
				return easyClear && normalClear && hardClear;
			}
		}
	}

	/// <summary>
	/// Pairs two team indices with the date of their match.
	/// </summary>
	public class WorldcupScheduleInfo {
		public DateTime date;
		public int team1Index;
		public int team2Index;
	}

	/// <summary>
	/// One collaboration entry with its display name and its start and end times.
	/// </summary>
	public class CollaboInfo {
		public int index;
		public DateTime startTime;
		public DateTime endTime;
		public string collaboName;
	}
	#endregion WorldcupTeamInfo
	#endregion Cup Mission Clear

	#region Bingo
	/// <summary>
	/// Bingo state for one mission number: a progress count and whether the reward has been taken.
	/// </summary>
	public class BingoStatus {
		public bool reward = false;
		public int count = 0;
		public int missionNo = 0;
	}
	#endregion  Bingo

	#region Season
	/// <summary>
	/// A reward item code and its count. The constructor's itemCode and itemCount parameters fill
	/// rewardCode and rewardCount.
	/// </summary>
	public struct SeasonReward {
		public int rewardCode;
		public int rewardCount;
		public SeasonReward( int itemCode = 0, int itemCount = 0) {
			this.rewardCode = itemCode;
			this.rewardCount = itemCount;
		}
	}
	#endregion Season


	#region GameInfo
	/// <summary>
	/// One past match result. The three constants are the values used for gameType.
	/// </summary>
	public class GameHistoryInfo {
		public const int GAME_TYPE_FRIEND = 0;
		public const int GAME_TYPE_GROUP = 1;
		public const int GAME_TYPE_SUPERCUP = 2;

		public int gameType;
		public string enemyTeamName = string.Empty;
		public string enemyProfileImageURL = string.Empty;
		public int emblemIndex = 1;

		public int myScore;
		public int enemyScore;
		public bool offense = true;
		/// <summary>
		/// Points depend on side and result, and a give-up is checked before the scores. On offense
		/// a give-up scores 1, a win 3, a draw 2 and a loss 1. On defense a give-up scores 0, a win
		/// -2, a draw -1 and a loss 0. For example, defending with a 2 to 1 score returns -2.
		/// </summary>
		public int point {
			get {
				if(offense) {
					if(this.giveupResult) {
						return 1;
					}
					else if(this.myScore > this.enemyScore) {
						return 3;
					} else if(this.myScore == this.enemyScore) {
						return 2;
					} else {
						return 1;
					}
				} else {
					if(this.giveupResult) {
						return 0;
					}
					else if(myScore > enemyScore) {
						return -2;
					} else if(myScore == enemyScore) {
						return -1;
					} else {
						return 0;
					}
				}
			}
		}
		public DateTime gameDate;
		/// <summary>
		/// Overrides the score comparison in point whenever it is set.
		/// </summary>
		public bool giveupResult;
	}

	/// <summary>
	/// Goal count credited to one card index in a match.
	/// </summary>
	public class GameScoreCardInfo {
		public int cardIndex;
		public int goalCount;
	}
	/// <summary>
	/// One timeline row, with text and a colour type for each side and a flag for whether the row
	/// is a goal.
	/// </summary>
	public class GameTimeLineInfo {
		public string timeText = string.Empty;
		public string leftPlayerName = string.Empty;
		public string leftText = string.Empty;
		public bool goalIn = false;
		public int shooterCardGrade = 0;
		public string rightPlayerName = string.Empty;
		public string rightText = string.Empty;
		public int leftColorType;
		public int rightColorType;
	}
	#endregion GameInfo

	#region Battle Team Cache
	/// <summary>
	/// Cached snapshot of an opposing team used for battles.
	/// </summary>
	public class BattleTeamCacheInfo {
		public int dummyTeamIndex;

		public int representPlayerIndex;

		public int uniformCode;
		public int managerCardCode;
		public int managerFormationIndex;
		public int emblemCode;
		public int setDeckCode;

		public int managerSetDeckCode;

		public int shoesCardIndex;
		public int maskCardIndex;

		public int teamPower;

		/// <summary>
		/// Each of these four arrays holds one entry per slot, 11 slots in all, so index i in each
		/// describes the same player.
		/// </summary>
		public int[] playerCardCode = new int[11];
		public int[] playerLevel = new int[11];
		public int[] playerCondition = new int[11];
		public int[] playerPlusPoint = new int[11];

		public string kakaoId = string.Empty;
		public int friendScore = -1;
		public int groupScore = -1;
		public int maskLevel = 1;
		public bool showMask = true;
		public bool showVIP = true;
	}
	#endregion Battle Team Cache

	#region Single League Vs Team
	/// <summary>
	/// Opponent data for single league play. The per-player arrays are sized 11, and the team
	/// carries its win, loss and draw record.
	/// </summary>
	public class SingleLeagueVsTeamInfo {
		public int representPlayerIndex;
		public int uniformCode;
		public int managerCardCode;
		public int managerFormationIndex;
		public int score;
		public int win;
		public int lose;
		public int draw;

		public int emblemCode;
		public int setDeckCode;

		public int shoesCardIndex;
		public int maskCardIndex;

		public int[] playerCardCode = new int[11];
		public int[] playerLevel = new int[11];
		public int[] playerCondition = new int[11];

		public int vsTeamFormation = 442;
	}
	#endregion Single League Vs Team

	#region Special Mode Vs Team
	/// <summary>
	/// Same layout as SingleLeagueVsTeamInfo, used for special mode opponents.
	/// </summary>
	public class SpecialModeVsTeamInfo {  
		public int representPlayerIndex;
		public int uniformCode;
		public int managerCardCode;
		public int managerFormationIndex;
		public int score;
		public int win;
		public int lose;
		public int draw;

		public int emblemCode;
		public int setDeckCode;

		public int shoesCardIndex;
		public int maskCardIndex;

		public int[] playerCardCode = new int[11];
		public int[] playerLevel = new int[11];
		public int[] playerCondition = new int[11];

		public int vsTeamFormation = 442;
	}
	#endregion Special Mode Vs Team

	#region Group Battle Team Cache
	/// <summary>
	/// One team's entry in a group league listing, with old and new rank, points, goal totals and
	/// an optional loaded profile texture.
	/// </summary>
	public class GroupBattleTeamInfo {
		public int dummyTeamIndex;
		public string kakaoId = string.Empty;
		public string kakaoProfileImageURL = string.Empty;
		public string teamName = string.Empty;
		public bool bPublicProfileImage = true;
		public UnityEngine.Texture2D profileTexture;

		public int oldRank;
		public int newRank;

		public int winPoint;
		public int teamPower;
		public int gameCount;
		public int VIPgrade;
		public DateTime createAccountDate;

		public int goalInCount;
		public int loseGoalCount;
		public int winGameCount;

		public int emblemIndex;
		public int offenseResult;
		public int defenseResult;
	}
	/// <summary>
	/// The local team's summary in group league results.
	/// </summary>
	public class MyGroupLeagueResultInfo {
		public int winPoint;
		public int rank;
		public int emblemIndex;

		public string kakaoProfileImageURL = string.Empty;
		public string teamName = string.Empty;
	}
	#endregion Group Battle Team Cache

	#region MyGroupInfo
	/// <summary>
	/// Ends on its first step, so a caller that yields on this coroutine resumes at once without
	/// waiting for any image.
	/// </summary>
	public IEnumerator WaitGroupLeagueProfileImage( bool reload ) {
		yield break;
	}
	#endregion MyGroupInfo

	#region NoticeInfo
	/// <summary>
	/// A notice's type and title.
	/// </summary>
	public class NoticeInfo {
		public int type;
		public string title = string.Empty;
	}
	#endregion NoticeInfo

	#region My Mail
	public partial class MailInfo
	{
		/// <summary>
		/// Mail fields start as empty strings rather than null, so string reads work before the
		/// mail is populated.
		/// </summary>
		public string postCode = string.Empty;
		public long mailIndex;
		public string senderKakaoId = string.Empty;
		public string senderKakaoNickName = string.Empty;
		public string senderKakaoProfileImageUrl = string.Empty;
		public string senderTeamName = string.Empty;
		public int myScore;
		public int enemyScore;

		public int senderType;
		public int senderEmblemIndex;
		
		public int giftItemCode;
		public int giftItemCount;
		public UnityEngine.Texture2D tempSaveTexture;
		

		public DateTime expireTime;

		public int friendlyMode_enemyTeamPower;
		public int friendlyMode_enemyTeamIndex;
	}
	#endregion My Mail

	#region PlayerGameRecord_forTeamManaging
	/// <summary>
	/// Accumulated per-card statistics, stored as floats.
	/// </summary>
	public struct PlayerGameRecord_forTeamManaging
	{
		public long playerCardID;
		public float assist;
		public float cum_rating;
		public float goal;
		public float mvp;
		public float pass_success;
		public float pass_count;
		public float defense_success;
		public float play_count;
		public float saving;
		/// <summary>
		/// Zeroes every statistic but keeps playerCardID. Because this is a struct, calling Clear
		/// on a copy, such as one read out of a list by value, leaves the stored record unchanged.
		/// </summary>
		public void Clear() {
			assist = 0.0f;
			cum_rating = 0.0f;
			goal = 0.0f;
			mvp = 0.0f;
			pass_success = 0.0f;
			pass_count = 0.0f;
			defense_success = 0.0f;
			play_count = 0.0f;
			saving = 0.0f;
		}
	}
	#endregion PlayerGameRecord_forTeamManaging


	#region My Not Install Game Friend
	/// <summary>
	/// A contact who has not installed the game, with invite state and a multi-select flag.
	/// </summary>
	public class MyNotInstallGameFriendInfo {
		public string kakaoId = string.Empty;
		public string kakaoNickName = string.Empty;
		public string kakaoProfileImageURL = string.Empty;
		public UnityEngine.Texture2D profileTexture;
		public bool kakaoBlock;
		public bool kakaoSupportedDevice = true;

		public DateTime lastSendInviteDate;

		public bool bMultiCheck_Invite;
	}
	#endregion My Not Install Game Friend

	#region My Friend Info
	public partial class MyFriendInfo {
		/// <summary>
		/// Each value has an explicit number, so renumbering changes the int each member converts
		/// to.
		/// </summary>
		public enum FriendType
		{
			Facebook = 0,
			Ingame = 1,
			Ingame_Requested = 2,
			Ingame_Received = 3,
			Ingame_Recommended = 4,
			FindResult = 5,
		};

		/// <summary>
		/// Selects which FriendType list this entry belongs to.
		/// </summary>
		public FriendType friendType;

		public string kakaoId = string.Empty;
		public string kakaoNickName = string.Empty;
		public string kakaoProfileImageURL = string.Empty;
        public bool kakaoSupportedDevice = true;

		public string teamName = string.Empty;
        public UnityEngine.Texture2D profileTexture;
		public bool bPushGiftMessage = true;
		public bool bPushBoastMessage = true;
		public bool bPublicProfileImage = true;
		public bool bVipVisible = true;

		public DateTime lastLoginDate;
        public bool kakaoBlock;
        public DateTime sendInActivityDate;

		public bool bMultiCheck_SendSocialPoint;
		public bool bMultiCheck_Delete;
		public bool bMultiCheck_SendTicket;

		public int teamPower;

		public int miniGamePoint;
		public int miniGameMaxStage;
        public int miniGameMaxCombo;    // 친구 컴보 콜렉션 랭킹
        public int miniGameMaxPerfect;  // 친구 퍼팩트 콜렉션 랭킹

		public int friendLeagueWinPoint;

		public DateTime createAccountDate;
		public DateTime lastSendSocialPointDate;
		public DateTime sendTicketData;

		public int emblemIndex;

		public int singleLeagueClassType;
		public int battleGroupLeagueClassType;

		public int maskIndex;
		public long goldengoalScore;
		/// <summary>
		/// Both derived values are computed from goldengoalScore on every read, so setting the
		/// score alone updates them.
		/// </summary>
		public int goldengoalStreak {
			get { return RankingManager.ScoreToStreak(goldengoalScore); }
		}

		public TimeSpan goldengoalPlayTime {
			get { return RankingManager.ScoreToPlayTime(goldengoalScore); }
		}
		public int defaultUniformCode;
		public int equipUniformCode;

		public int goalInCount;
		public int loseGoalCount;
		public int winGameCount;

		public int specialModeClearStage;

		public DateTime specialModeFriendRentalLastDate;

		public int representPlayerAverageAbility;
		public long representPlayerUniqueID;
		public int representPlayerCardCode;
		public int representPlayerCondition;
		public int representPlayerLevel;
		public int representPlayerPlusPoint;
		public int representPlayerUniformIndex;

		public int oldRank;
		public int newRank;

		public int VIPgrade;

		/// <summary>
		/// Cup mode progress defaults to act 1 at difficulty 1.
		/// </summary>
		public int cupmode_ActIndex = 1;
		public byte cupmode_Difficulty = 1;
	}


	/// <summary>
	/// One row of the friend league ranking.
	/// </summary>
	public class MyFriendLeagueResultInfo {
		public int winPoint;
		public int rank;
		public int emblemIndex;
		public string kakaoId = string.Empty;
	}

	/// <summary>
	/// One row of the friend mini-game ranking, with the same fields as the friend league row.
	/// </summary>
	public class MyFriendMinigameResultInfo
	{
		public int winPoint;
		public int rank;
		public int emblemIndex;
		public string kakaoId = string.Empty;
	}
	#endregion My Friend Info

	#region Local Push
    /// <summary>
    /// Pairs a push notification key with an id.
    /// </summary>
    internal class LocalPushData {
        public int    id;
        public string key;
        /// <summary>
        /// Sets only the key, so id stays 0 until it is assigned.
        /// </summary>
        public LocalPushData(string _key) {
            this.key = _key;
        }
    }
	#endregion Local Push

	#region Realtime Battle Reward
	/// <summary>
	/// Row of ten reward item codes under one index.
	/// </summary>
	public class RealtimeBattleRewardTable : TableElement {
		public int index;
		public int[] itemCode = new int[10];
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");

			// Column names run from itemcode1 to itemcode10, so array slot 0 maps to "itemcode1"
			// and slot 9 to "itemcode10".
			for(int i = 0; i < 10; ++i) {
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
			}
		}
	}
	#endregion Realtime Battle Reward

    #region TacticsPresetData
	/// <summary>
	/// One player's tactical settings within a formation preset, including attack and defense
	/// positions and behaviour types.
	/// </summary>
	public class TacticsDetailTable : TableElement {
		public long index;
		public int formation;
		public int presetIndex;        
		public int playerIndex;
		public int attackPosX;
		public int attackPosY;
		public int defensePosX;
		public int defensePosY;
		public int attackType;
		public int passType;
		public int shootType;
		public int breakthroughType;
		public int defenseType;
		public string presetName;

		/// <summary>
		/// Each field binds to a lowercase column name. That name must match the table's column
		/// name exactly.
		/// </summary>
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref formation, "formation");
			helper.Bind(ref presetIndex, "presetindex");
			helper.Bind(ref playerIndex, "playerindex");
			helper.Bind(ref attackPosX, "attackposx");
			helper.Bind(ref attackPosY, "attackposy");
			helper.Bind(ref defensePosX, "defenseposx");
			helper.Bind(ref defensePosY, "defenseposy");
			helper.Bind(ref attackType, "attacktype");
			helper.Bind(ref passType, "passtype");
			helper.Bind(ref shootType, "shoottype");
			helper.Bind(ref breakthroughType, "breakthroughtype");
            helper.Bind(ref defenseType, "defensetype");
			helper.Bind(ref presetName, "presetname");
		}
	}
	#endregion TacticsPresetData

	#region InActivityUserConactTable
	/// <summary>
	/// Reward row for contacting an inactive user: a give type and two item code and count pairs.
	/// </summary>
	public class InActivityUserContactTable : TableElement {
		public int giveType;
		public int[] itemCode = new int[2];
		public int[] itemCount = new int[2];

		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref giveType, "give type");
			// Code and count are bound in pairs, so the columns run itemcode1, count1, itemcode2,
			// count2.
			for(int i = 0; i < 2; ++i) {
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
				helper.Bind(ref itemCount[i], "count" + (i + 1));
			}
		}
	}
	#endregion InActivityUserConactTable

    #region InActivityUserMissionTable
	/// <summary>
	/// Like InActivityUserContactTable, with an added mission count bound before the item pairs.
	/// </summary>
	public class InActivityUserTable : TableElement {
		public int giveType;
		public int missionCount;
		public int[] itemCode = new int[2];
		public int[] itemCount = new int[2];

		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref giveType, "give type");
			helper.Bind(ref missionCount, "mission count");
			for(int i = 0; i < 2; ++i) {
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
				helper.Bind(ref itemCount[i], "count" + (i + 1));
			}
		}
	}

	#endregion InActivityUserMissionTable

    /// <summary>
    /// A collection of five card codes and the mask it grants.
    /// </summary>
    public class CollectionTable : TableElement
    {
        public int index;
        public int[] cards = new int[5];
        public int maskCode;

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref index, "index");
            for (int i = 0; i < 5; ++i)
            {
                // Slots 0 to 4 read columns card1 to card5.
                helper.Bind(ref cards[i], "card" + (i + 1));
            }
            // The granted mask code is read from the "getmask" column.
            helper.Bind(ref maskCode, "getmask");
        }
    }

	#region GoldenGoalMissionTable
	/// <summary>
	/// One golden goal mission: a condition with its min, max, count and compare type, and a named
	/// reward value.
	/// </summary>
	public class GoldenGoalMissionTable : TableElement {
		public int index;
		public string missionName;
		public int missionCondition;
		public int conditionMin;
		public int conditionMax;
		public int conditionCount;
		public int conditionCompareType;
		public string rewardName;
		public float rewardValue;

		/// <summary>
		/// Each field is read from a column with a "1" in its name, such as "mission1 name" and
		/// "con1 min", and this row has only one condition and one reward.
		/// </summary>
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref missionName, "mission1 name");
			helper.Bind(ref missionCondition, "mission condition1");
			helper.Bind(ref conditionMin, "con1 min");
			helper.Bind(ref conditionMax, "con1 max");
			helper.Bind(ref conditionCount, "con1 count");
			helper.Bind(ref conditionCompareType, "con1 compare");
			helper.Bind(ref rewardName, "reward1 name");
			helper.Bind(ref rewardValue, "reward1 value", false);
		}
	}
	#endregion GoldenGoalMissionTable

	#region PostReasonTable
	/// <summary>
	/// Maps a post reason code to a message.
	/// </summary>
	public class PostReasonTable : TableElement {
		public string code;
		public string message;
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref code, "code");
			// The message is bound to the column spelled "masage", and the name has to match the
			// table exactly.
			helper.Bind(ref message, "masage");
		}
	}
	#endregion PostReasonTable

	#region WorldcupTeamTable
	/// <summary>
	/// One world cup opponent team: nation, group, difficulty, lineup, manager, formation and
	/// balance.
	/// </summary>
	public class WorldcupTeamTable : TableElement {
		public int index;
		public string nationName;
		public int nationCode;
		public string teamName;
		public string teamExplain;
		public string group;
		public int difficulty;
		public int emblemIndex;
		public int playerCondition;
		public int[] playerCode = new int[11];
		public int managerCode;
		public int formation;
		public float teamBalance;

		public int representPlayerCode;
		public int uniformCode;
		public int defenseType;
		public int playerLevel;
		public int setDeckCode;

		public void Serialize( TableElementSerializer helper ) {
			// The row index comes from the "team number" column, and the other columns use spaced
			// names such as "nation code".
			helper.Bind(ref index, "team number");
			helper.Bind(ref nationName, "nation");
			helper.Bind(ref nationCode,"nation code");
			helper.Bind(ref teamName, "team name");
			helper.Bind(ref teamExplain, "team explain");
			helper.Bind(ref group, "group");
			helper.Bind(ref difficulty, "diffiiculty");
			helper.Bind(ref emblemIndex, "emblem number");
			helper.Bind(ref playerCondition, "condition");
			// Eleven player codes bind to columns player1 to player11.
			for(int i = 0; i < 11; ++i) {
				helper.Bind(ref playerCode[i], "player" + (i + 1));
			}
			helper.Bind(ref managerCode, "manager");
			helper.Bind(ref formation, "formation");
			helper.Bind(ref teamBalance, "team balance", false);

			helper.Bind(ref representPlayerCode, "rep player");
			helper.Bind(ref uniformCode, "uniform number");
			helper.Bind(ref defenseType, "defence type");
			helper.Bind(ref playerLevel, "lv");
			helper.Bind(ref setDeckCode, "set code");
		}
	}
	#endregion WorldcupTeamTable

	#region WorldcupPlayRewardTable
	/// <summary>
	/// Ten reward item codes per index, with the same column naming as RealtimeBattleRewardTable.
	/// </summary>
	public class WorldcupPlayRewardTable : TableElement {
		public int index;
		public int[] itemCode = new int[10];
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			for(int i = 0; i < 10; ++i) {
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
			}
		}
	}
	#endregion WorldcupPlayRewardTable

	#region WorldcupCompleteRewardTable
	/// <summary>
	/// A single completion reward: an item code and a count under one index.
	/// </summary>
	public class WorldcupCompleteRewardTable : TableElement {
		public int index;
		public int itemCode;
		public int count;
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref itemCode, "item");
			helper.Bind(ref count, "count");
		}
	}
	#endregion WorldcupCompleteRewardTable
	#region WorldcupMaskMaterialTable
	/// <summary>
	/// The five material item codes needed for one mask.
	/// </summary>
	public class WorldcupMaskMaterialTable : TableElement {
		
		public int maskCode;
		public int[] itemCode = new int[5];
		public void Serialize( TableElementSerializer helper ) {
			// The item columns are bound before the mask code, the reverse of the declaration
			// order, and the column names contain a space, as in "item code1".
			for(int i = 0; i < 5; ++i) {
				helper.Bind(ref itemCode[i], "item code" + (i + 1));
			}
			helper.Bind(ref maskCode, "mask code");
		}
	}
	#endregion WorldcupMaskMaterialTable
	#region ChattingFilterTable
	/// <summary>
	/// One chat filter entry: text to match and the text that replaces it.
	/// </summary>
	public class ChattingFilterTable : TableElement {
		public int index;
		public string filterText;
		public string replaceText;
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref filterText, "value");
			helper.Bind(ref replaceText, "replace");
		}
	}
	#endregion ChattingFilterTable
    #region NicknameFilterTable
	/// <summary>
	/// One nickname filter word with a type.
	/// </summary>
	public class NicknameFilterTable : TableElement {
		public int index;
		public int type;
		public string filterText;
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref type, "type");
			helper.Bind(ref filterText, "word");
		}
	}
	#endregion NicknameFilterTable
	#region ServerNetworkErrorMessageTable
	/// <summary>
	/// Error message text keyed by number.
	/// </summary>
	public class ServerNetworkErrorMessageTable : TableElement {
		public int index;
		public string errorText;
		public void Serialize( TableElementSerializer helper ) {
			// These two column names are capitalised, unlike the lowercase names used elsewhere.
			helper.Bind(ref index, "Number");
			helper.Bind(ref errorText, "Message");
		}
	}
	#endregion ServerNetworkErrorMessageTable

	#region AttendanceRewardTable
	/// <summary>
	/// One attendance reward day, placed by week and day, with up to three item code and count
	/// pairs and display names.
	/// </summary>
	public class AttendanceRewardTable : TableElement {
		public int index;
		public string spriteName;
		public string itemName;
		public int week;
		public int day;

		public int[] itemCode = new int[3];
		public int[] itemCount = new int[3];

		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref week, "week");
			helper.Bind(ref day, "day");

			// The item pairs are bound interleaved, so the columns run itemcode1, count1 through
			// itemcode3, count3.
			for(int i = 0; i < 3; ++i) {
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
				helper.Bind(ref itemCount[i], "count" + (i + 1));
			}

			// The display strings are bound after the item pairs, and the item name comes from the
			// "item2 name" column.
			helper.Bind(ref spriteName, "sprite name");
			helper.Bind(ref itemName, "item2 name");
		}
	}

	#endregion AttendanceRewardTable

	#region TipTable
	/// <summary>
	/// A tip's text and a show value read from the "show" column.
	/// </summary>
	public class TipTable : TableElement {
		public int index;
		public string content;
		public int show;
		public void Serialize( TableElementSerializer helper ) {
			helper.Bind(ref index, "index");
			helper.Bind(ref content, "tip");
			helper.Bind(ref show, "show");
		}
	}
	#endregion TipTable

	#region MissionTable
	public partial class MissionTable : TableElement {
		/// <summary>
		/// Field declarations for a mission row.
		/// </summary>
		public int index;

		public int tempMissionType;
		public MISSION_TYPE missionType;
		
		public int randomType;
		public int tryAgain;
		public int rewardLeagueType;
		public int leagueGradeCheck;
        public string name;

		public int diffType;
		public int missionConditionViewNumberForGamePlay;
		public int missionConditionViewFailForGamePlay;
		public int totalGameCountForBasicMission;

		public string explain;
		public int listOrder;
		public int rewardGrade;
		public string rewardSpriteName;
		/// <summary>
		/// Each condition array holds five entries, one per condition slot.
		/// </summary>
		public int[] missionCondition = new int[5];
		public int[] missionConditionMin = new int[5];
		public int[] missionConditionMax = new int[5];
		public int[] missionConditionCount = new int[5];
		public int[] missionConditionCardCode = new int[5];

		/// <summary>
		/// Two sets of reward text, five entries each.
		/// </summary>
		public string[] rewardText1 = new string[5];
		public string[] rewardText2 = new string[5];

		/// <summary>
		/// Two item code and count pairs, five entries per array.
		/// </summary>
		public int[] leagueRewardItemCode1 = new int[5];
		public int[] leagueRewardItemCount1 = new int[5];
		public int[] leagueRewardItemCode2 = new int[5];
		public int[] leagueRewardItemCount2 = new int[5];

		/// <summary>
		/// Three preceding mission indices.
		/// </summary>
		public int[] precedenceMissionIndex = new int[3];
		public string[] conditionText = new string[2];
	}
	#endregion MissionTable
}
