/*
 * Wraps the ranking server client (FenretoRankingManager) for two leaderboards, the weekly
 * "supercup" and the "goldengoal" mode, and copies each reply into GameManager state. Each public
 * Fetch method stores its caller's callback in a slot keyed by CallbackType, then issues a request
 * with a private result handler. The handler fills the matching GameManager fields or lists and
 * then invokes the stored callback with the server's code and message. Scores arrive as packed
 * longs, and the ranker classes and static helpers split them into decimal digit fields. Callers
 * must not fetch before Awake has allocated the callback slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;

/// <summary>
/// A single persistent MonoBehaviour; each request kind has one pending callback slot and, for
/// paged lists, one remembered start index.
/// </summary>
public class RankingManager : MonoBehaviour
{
    /// <summary>
    /// Signature every caller passes in; value receives the server result code, not a ranking or
    /// score.
    /// </summary>
    public delegate void CallbackFunc(bool success, int value, string message);

    /// <summary>
    /// Rank mode id sent for every goldengoal request and matched against score entries in
    /// PlayerScoreResult.
    /// </summary>
    public const string RANK_MODE_GOLDENGOAL	= "100";
	
	/// <summary>
	/// Indexes mCallbackList; MAX is not a request kind but the array length, so new kinds must go
	/// before it.
	/// </summary>
	public enum CallbackType
    {
        PLAYER_SCORE,
        SUPERCUP_SEASON_INFO,
		SUPERCUP_RANKING,
		SUPERCUP_TOP_RANKING,
		SUPERCUP_LAST_SEASON_RANKING,
		SUPERCUP_TOP_CONTENDER,		// 슈퍼컵 도전자
		GOLDENGOAL_FRIEND_RANKING,
		GOLDENGOAL_GLOBAL_INFO,
		GOLDENGOAL_GLOBAL_RANKING,
		GOLDENGOAL_TOP_RANKING,
		GOLDENGOAL_LAST_SEASON_INFO,
		GOLDENGOAL_LAST_SEASON_RANKING,
		GOLDENGOAL_ENEMY_STATUS,			// 골든골 적 유저 정보 (적 승수)
		MAX,
	}
	
	/// <summary>
	/// Zero-based start index of the last paged request, saved so the result handler can turn list
	/// positions into absolute ranks; a second request of the same kind before the reply arrives
	/// overwrites it.
	/// </summary>
	int mTempSupercupRankingUpperIndex;
	int mTempSupercupContenderUpperIndex;
	int mTempGoldenGoalRankingUpperIndex;

	#region RankingInfo
	/// <summary>
	/// Shared display data for one leaderboard row; subclasses add fields parsed from the server's
	/// extraInfo JSON.
	/// </summary>
	public abstract class Ranker
	{
		public int ranking;
		public string userId;
		public string nickName;
        public long score;
        public string profileUrl;
		public int emblemIndex;
		public bool publicImage;
		public Texture2D profileTexture;
		/// <summary>
		/// profileUrl is stored encoded as received; this decodes it on each read through
		/// DecodeProfileUrl.
		/// </summary>
		public string decodedProfileUrl
		{
			get
			{
				return RankingManager.DecodeProfileUrl(profileUrl);
			}
		}
		
		public Ranker()
		{
		}

		/// <summary>
		/// Copies the common fields from a server entry; ranking is supplied by the caller because
		/// the server list itself is positional.
		/// </summary>
		public Ranker(int ranking, FenretoRankingManager.UserRankingInfo info)
		{
			this.ranking = ranking;
			this.userId = info.channelUserId;
			this.score = info.score;
			this.nickName = info.nickName;
            this.profileUrl = info.profileUrl;
		}
	}

	/// <summary>
	/// Supercup row whose score packs several counters into decimal digit groups, read by the
	/// properties below.
	/// </summary>
	public class SupercupRanker : Ranker
	{
		public int rankClass;
		public int teamPower;
		
		public SupercupRanker()
		{
		}

		/// <summary>
		/// Missing or unparsable extraInfo leaves publicImage, emblemIndex, teamPower and rankClass
		/// at their defaults.
		/// </summary>
		public SupercupRanker(int ranking, FenretoRankingManager.UserRankingInfo info) : base(ranking, info)
		{
			if(!string.IsNullOrEmpty(info.extraInfo)) {
				JSONNode node = JSON.Parse(info.extraInfo);
				if(node != null) {
					this.publicImage = node["nOpenImageFlag"].AsBool;
					this.emblemIndex = node["nEmblem"].AsInt;
					this.teamPower = node["nTeamPower"].AsInt;
					this.rankClass = node["nRankClass"].AsInt;
				}
			}
		}
		
		/// <summary>
		/// Digits above 10^12 hold win points; scores under 10000 are treated as a bare point
		/// value. Example score 5,012,003,045,123 gives 5.
		/// </summary>
		public int winPoint { get { return (int) (this.score < 10000 ? this.score : (this.score / 1000000000000)); } }
		/// <summary>
		/// Digits 10^9 to 10^11 hold season wins; for 5,012,003,045,123 the remainder
		/// 12,003,045,123 divided by 10^9 gives 12.
		/// </summary>
		public int seasonWinCount { get { return (int) ((this.score % 1000000000000) / 1000000000); } }
		/// <summary>
		/// Digits 10^6 to 10^8 hold goal difference; 3,045,123 divided by 10^6 gives 3 for the
		/// example score.
		/// </summary>
		public int goalDifference { get { return (int) ((this.score % 1000000000) / 1000000); } }
		/// <summary>
		/// Digits 10^3 to 10^5 hold the win streak; 45,123 divided by 1000 gives 45. Scores of
		/// 10000 or less report 0.
		/// </summary>
		public int winStreak { get { return this.score > 10000 ? (((int) (this.score % 1000000)) / 1000) : 0; } }
		/// <summary>
		/// Daily wins live in the tens and hundreds digits, and the last digit records which day
		/// they were counted on. The count only applies when that day matches today's day of week.
		/// </summary>
		public int dailyWinCount
		{
			get
			{
				int dailyWinCount = 0;
				if(this.score > 10000) {
					DateTime now = GameManager.Instance.GetDateTimeNow();
					
					// For the example score the last digit 3 is DayOfWeek.Wednesday. On any other
					// day the property returns 0 even if digits are set; otherwise (123 % 1000) /
					// 10 gives 12.
					DayOfWeek itemDay = (DayOfWeek) (this.score % 10);
					if(itemDay == now.DayOfWeek)
						dailyWinCount = (int) ((this.score % 1000) / 10);
				}
				return dailyWinCount;
			}
		}
	}
	
	/// <summary>
	/// Goldengoal row; its score packs a streak and a play time, decoded through the static helpers
	/// below.
	/// </summary>
	public class GoldengoalRanker : Ranker
	{
		public GoldengoalRanker()
		{
		}
		
		public GoldengoalRanker(int ranking, FenretoRankingManager.UserRankingInfo info) : base(ranking, info)
		{
			if(!string.IsNullOrEmpty(info.extraInfo)) {
				JSONNode node = JSON.Parse(info.extraInfo);
				if(node != null) {
					this.publicImage = node["nOpenImageFlag"].AsBool;
					this.emblemIndex = node["nEmblem"].AsInt;
				}
			}
		}
		
		/// <summary>
		/// Both properties recompute from score on each read, so changing score changes them.
		/// </summary>
		public int streak { get { return ScoreToStreak(this.score); } }
		public TimeSpan playTime { get { return ScoreToPlayTime(this.score); } }
	}
	#endregion
	
	
	/// <summary>
	/// Convenience wrapper returning both decoded goldengoal fields at once.
	/// </summary>
	public static void ScoreToStreakAndPlayTime(long score, out int streak, out TimeSpan playTime)
	{
		streak = ScoreToStreak(score);
		playTime = ScoreToPlayTime(score);
	}

	/// <summary>
	/// Goldengoal streak is everything above 10^12; a score of 7,999,999,940,000 gives 7.
	/// </summary>
	public static int ScoreToStreak(long score)
	{
		return (int)(score / 1000000000000);
	}

	/// <summary>
	/// Play time sits in the lower twelve digits, stored as 999,999,999,999 minus the elapsed
	/// value. For the same streak, a shorter time therefore gives a larger score.
	/// </summary>
	public static TimeSpan ScoreToPlayTime(long score)
	{
		long time = 0;
		if (score != 0)
		{
			// For 7,999,999,940,000 the remainder is 999,999,940,000, so time becomes 59,999
			// before scaling. A zero score skips this and yields a zero TimeSpan.
			time = 999999999999 - score % 1000000000000;
			// Divides by a runtime value from MiniMapPlay; the quotient is then treated as
			// milliseconds.
			time = (long)(time / MiniMapPlay.time_variable.v);
		}
		// TimeSpan is built from ticks, so milliseconds are multiplied by TicksPerMillisecond
		// (10,000).
		TimeSpan ts = new TimeSpan(time * TimeSpan.TicksPerMillisecond);
		return ts;
	}
	
	/// <summary>
	/// Uses PacketLib.Crypt with a fixed ASCII key and IV of 16 bytes each. Must stay the inverse
	/// of EncodeProfileUrl, so both must use the same key and IV.
	/// </summary>
	public static string DecodeProfileUrl(string encodedUrl)
	{
		System.Text.Encoding encoding = System.Text.Encoding.ASCII;
		byte[] key = encoding.GetBytes("YOUR_16BYTE_KEY_");
		byte[] iv = encoding.GetBytes("YOUR_16BYTE_IV__");
		return PacketLib.Crypt.Decrypt(encodedUrl, key, iv);
	}
	
	/// <summary>
	/// Produces the form stored in Ranker.profileUrl; changing the key or IV here without changing
	/// DecodeProfileUrl breaks decoding.
	/// </summary>
	public static string EncodeProfileUrl(string profileUrl)
	{
		System.Text.Encoding encoding = System.Text.Encoding.ASCII;
		byte[] key = encoding.GetBytes("YOUR_16BYTE_KEY_");
		byte[] iv = encoding.GetBytes("YOUR_16BYTE_IV__");
		return PacketLib.Crypt.Encrypt(profileUrl, key, iv);
	}

	#region Singleton
	private static RankingManager instance;
	
	/// <summary>
	/// Lazily finds an existing component in the scene, or creates a host GameObject for one.
	/// AddComponent runs Awake at once, so the callback array exists before the first Fetch.
	/// </summary>
	public static RankingManager Instance
	{
		get
		{
			if(instance == null) {
				// Reuses a manager already placed in a scene, so at most one instance is
				// referenced through this property.
				instance = (RankingManager) GameObject.FindObjectOfType(typeof(RankingManager));
				if(instance == null) {
					var singleton = new GameObject("RankingManager");
					instance = singleton.AddComponent<RankingManager>();
				}
			}
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// One slot per CallbackType, sized MAX in Awake; a slot holds only the latest callback for
	/// that kind and is never cleared after use.
	/// </summary>
	CallbackFunc[] mCallbackList;

	/// <summary>
	/// Fetches the player's scores across rank modes; only the goldengoal entry is applied.
	/// </summary>
	public void FetchPlayerScore(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.PLAYER_SCORE] = cb;
		FenretoRankingManager.Instance.RequestScoreInfo(PlayerScoreResult);
	}

	/// <summary>
	/// Entries for other rank modes fall through the switch and are ignored.
	/// </summary>
	private void PlayerScoreResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultScoreInfo scoreInfo = result as FenretoRankingManager.ResultScoreInfo;
			if(scoreInfo != null) {
				GameManager manager = GameManager.Instance;
				foreach(FenretoRankingManager.ResultScoreInfo.ScoreInfo item in scoreInfo.scoreList) {
					// rankMode is a string, so the match is on the exact text "100".
					switch(item.rankMode) {
					
					case RANK_MODE_GOLDENGOAL:
						manager.goldenGoalMyScore.v = item.score;
						manager.goldenGoalMyMaxWinCount.v = ScoreToStreak(item.score);
						break;
					}
				}
			}
		}
		
		// The callback runs on failure too, so callers always hear back and must check success
		// themselves.
		CallbackFunc cb = mCallbackList[(int)CallbackType.PLAYER_SCORE];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Fetches the player's own standing in the current weekly supercup season.
	/// </summary>
	public void FetchSupercupSeasonInfo(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.SUPERCUP_SEASON_INFO] = cb;
		DateTime monday = GameManager.Instance.mondayOfThisWeek;
		// The season id is 200 plus the week number GameUtils derives from the day of month of
		// this week's Monday, so every day of one week maps to the same id.
		int id = 200 + GameUtils.CalculateWeekByDay(monday.Day);
		// The dev zone pins the season id to 204 regardless of date.
		if(FenretoRankingManager.Instance.zoneState == "dev") id = 204;
		FenretoRankingManager.Instance.RequestGlobalInfo(SupercupSeasonInfoResult, id.ToString());
	}
	
	/// <summary>
	/// Writes rank, rate, score, streak and member count into GameManager.
	/// </summary>
	void SupercupSeasonInfoResult(bool success, FenretoRankingManager.Result result)
	{
		if(success && result != null) {
			FenretoRankingManager.ResultGlobalInfo globalInfo = result as FenretoRankingManager.ResultGlobalInfo;
			GameManager manager = GameManager.Instance;
			manager.supercupMyRanking.v = globalInfo.rank;
			manager.supercupMyRankingRate.v = (float)globalInfo.rankRate;
			manager.supercupMyScore.v = globalInfo.score;
			// The streak uses the same digit group as SupercupRanker.winStreak: (score % 10^6) /
			// 1000.
			manager.supercupMyStreak.v = (int)(globalInfo.score % 1000000) / 1000;
			manager.supercupTotalMember.v = globalInfo.totalMember;
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.SUPERCUP_SEASON_INFO];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// upper and lower are zero-based inclusive list bounds passed straight to the server.
	/// </summary>
	public void FetchSupercupRanking(CallbackFunc cb, int upper, int lower)
	{
		// Saved before the request so SupercupRankingResult can offset positions; it must be set
		// before the reply arrives.
		mTempSupercupRankingUpperIndex = upper;
		mCallbackList[(int)CallbackType.SUPERCUP_RANKING] = cb;
		DateTime monday = GameManager.Instance.mondayOfThisWeek;
		int id = 200 + GameUtils.CalculateWeekByDay(monday.Day);
		if(FenretoRankingManager.Instance.zoneState == "dev") id = 204;
		FenretoRankingManager.Instance.RequestGlobalList(SupercupRankingResult, id.ToString(), upper, lower);
	}
	
	void SupercupRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<SupercupRanker> rankerList = GameManager.Instance.supercupRankerList;
				rankerList.Clear();

				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					// Positions are zero-based within the page. With upper 20, the first entry
					// gets rank 21.
					int rank = mTempSupercupRankingUpperIndex + i + 1;
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					SupercupRanker ranker = new SupercupRanker(rank, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.SUPERCUP_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}
	
	/// <summary>
	/// Always requests positions 0 through 99, the top hundred, into supercupTopRankerList.
	/// </summary>
	public void FetchSupercupTopRanking(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.SUPERCUP_TOP_RANKING] = cb;
		DateTime monday = GameManager.Instance.mondayOfThisWeek;
		int id = 200 + GameUtils.CalculateWeekByDay(monday.Day);
		if(FenretoRankingManager.Instance.zoneState == "dev") id = 204;
		// Bounds 0 and 99 are inclusive, so ranks run 1 to 100 from the list index.
		FenretoRankingManager.Instance.RequestGlobalList(SupercupTopRankingResult, id.ToString(), 0, 99);
	}
	
	/// <summary>
	/// The list is cleared only on a successful typed reply; on failure the previous contents
	/// remain.
	/// </summary>
	void SupercupTopRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<SupercupRanker> rankerList = GameManager.Instance.supercupTopRankerList;
				rankerList.Clear();

				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					SupercupRanker ranker = new SupercupRanker(i + 1, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.SUPERCUP_TOP_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	public void FetchSupercupLastSeasonRanking(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.SUPERCUP_LAST_SEASON_RANKING] = cb;
		DateTime monday = GameManager.Instance.mondayOfThisWeek;
		// Going back 7 days from this Monday selects the previous week's season id; in the dev
		// zone it is fixed at 203.
		int id = 200 + GameUtils.CalculateWeekByDay(monday.AddDays(-7).Day);
		int containContender = 0;						//무조건 8명 이하로 가져오는 것으로 결정
		if(FenretoRankingManager.Instance.zoneState == "dev") id = 203;
		// Bounds 0 to 7 give at most eight rankers; the extra argument is passed as 0.
		FenretoRankingManager.Instance.RequestGlobalList(SupercupLastSeasonRankingInfoResult, id.ToString(), 0, 7, containContender);
	}
	
	void SupercupLastSeasonRankingInfoResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<SupercupRanker> rankerList = GameManager.Instance.supercupLastSeasonRankers;
				rankerList.Clear();

				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					SupercupRanker ranker = new SupercupRanker(i + 1, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.SUPERCUP_LAST_SEASON_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// contenderRanking is one-based; the request asks for exactly that single position.
	/// </summary>
	public void FetchSupercupTopContender(CallbackFunc cb, int contenderRanking)
	{
		mCallbackList[(int)CallbackType.SUPERCUP_TOP_CONTENDER] = cb;
		DateTime monday = GameManager.Instance.mondayOfThisWeek;
		int id = 200 + GameUtils.CalculateWeekByDay(monday.Day);
		if(FenretoRankingManager.Instance.zoneState == "dev") id = 204;
		// Converted to a zero-based index and kept for the handler. For example, contender 5
		// requests index 4..4 and later gets rank 5.
		mTempSupercupContenderUpperIndex = contenderRanking - 1;
		FenretoRankingManager.Instance.RequestGlobalList(SupercupTopContenderResult, id.ToString(), mTempSupercupContenderUpperIndex, mTempSupercupContenderUpperIndex);
	}

	void SupercupTopContenderResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null && rankingInfo.ranking.Count > 0) {
				FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[0] as FenretoRankingManager.UserRankingInfo;
				// Only the first entry is used, ranked from the saved index plus one.
				GameManager.Instance.supercupTopContender = new SupercupRanker(mTempSupercupContenderUpperIndex + 1, ranking);;
			}
			else {
				// An empty reply or a failed request clears the contender, so stale data is not
				// shown.
				GameManager.Instance.supercupTopContender = null;
			}
		}
		else {
			GameManager.Instance.supercupTopContender = null;
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.SUPERCUP_TOP_CONTENDER];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Fetches the player's own goldengoal standing and mirrors the score into the friend map.
	/// </summary>
	public void FetchGoldengoalGlobalRankingInfo(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.GOLDENGOAL_GLOBAL_INFO] = cb;
		FenretoRankingManager.Instance.RequestGlobalInfo(GoldengoalGlobalRankingInfoResult, RANK_MODE_GOLDENGOAL);
	}
	
	void GoldengoalGlobalRankingInfoResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalInfo globalInfo = result as FenretoRankingManager.ResultGlobalInfo;
			if(globalInfo != null) {
				GameManager manager = GameManager.Instance;
				manager.goldenGoalMyRanking = globalInfo.rank;
				manager.goldenGoalMyRankingRate = (float)globalInfo.rankRate;
				manager.goldenGoalTotalMember = globalInfo.totalMember;
				manager.goldenGoalMyScore.v = globalInfo.score;
				manager.goldenGoalMyMaxWinCount.v = ScoreToStreak(globalInfo.score);

				// Keeps the player's own friend-list entry in step with the global score, so
				// friend views match.
				GameManager.MyFriendInfo myFriendInfo;
				if(manager.myFriendMap.TryGetValue(KakaoManager.Instance.myUserId, out myFriendInfo)) {
					myFriendInfo.goldengoalScore = globalInfo.score;
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_GLOBAL_INFO];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Same paging scheme as FetchSupercupRanking, but the start index is saved in its own field.
	/// </summary>
	public void FetchGoldengoalGlobalRanking(CallbackFunc cb, int upper, int lower)
	{
		mTempGoldenGoalRankingUpperIndex = upper;
		mCallbackList[(int)CallbackType.GOLDENGOAL_GLOBAL_RANKING] = cb;
		FenretoRankingManager.Instance.RequestGlobalList(GoldengoalGlobalRankingResult, RANK_MODE_GOLDENGOAL, upper, lower);
	}
	
	void GoldengoalGlobalRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<GoldengoalRanker> rankerList = GameManager.Instance.goldenGoalTotalRankerList;
				rankerList.Clear();
				
				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					// With upper 50, list index 0 becomes rank 51.
					int rank = i + 1  + mTempGoldenGoalRankingUpperIndex;
					GoldengoalRanker ranker = new GoldengoalRanker(rank, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_GLOBAL_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Requests goldengoal scores for the given ids and writes them onto matching friend records.
	/// </summary>
	public void FetchGoldengoalFriendRanking(CallbackFunc cb, List<string> friendIdList)
	{
		mCallbackList[(int)CallbackType.GOLDENGOAL_FRIEND_RANKING] = cb;
		FenretoRankingManager.Instance.RequestFriendRanking(GoldengoalFriendRankingResult, friendIdList, RANK_MODE_GOLDENGOAL);
	}
	
	void GoldengoalFriendRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultFriendList rankingInfo = result as FenretoRankingManager.ResultFriendList;
			if(rankingInfo != null) {
				GameManager manager = GameManager.Instance;

				foreach(FenretoRankingManager.RankingInfo base_ranking in rankingInfo.ranking) {
					FenretoRankingManager.UserRankingInfo ranking = base_ranking as FenretoRankingManager.UserRankingInfo;
					// Ids with no known friend record are skipped.
					GameManager.MyFriendInfo myFriendInfo = manager.GetMyFriendInfo(ranking.channelUserId);
					if(myFriendInfo != null) {
						myFriendInfo.goldengoalScore = ranking.score;
					}
				}

				// Set only after a successful typed reply, marking that friend scores have been
				// loaded at least once.
				manager.goldenGoalFriendTabInitialized = true;
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_FRIEND_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// limit is a count, converted to an inclusive last index; for example, limit 10 requests 0..9.
	/// </summary>
	public void FetchGoldengoalTopRanking(CallbackFunc cb, int limit)
	{
		mCallbackList[(int)CallbackType.GOLDENGOAL_TOP_RANKING] = cb;
		// Ranks are assigned from list order starting at 1.
		FenretoRankingManager.Instance.RequestGlobalList(GoldengoalTopRankingResult, RANK_MODE_GOLDENGOAL, 0, limit - 1);
	}
	
	void GoldengoalTopRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<GoldengoalRanker> rankerList = GameManager.Instance.goldenGoalTopRankerList;
				rankerList.Clear();
				
				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					GoldengoalRanker ranker = new GoldengoalRanker(i + 1, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_TOP_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	public void FetchGoldengoalLastSeasonInfo(CallbackFunc cb)
	{
		mCallbackList[(int)CallbackType.GOLDENGOAL_LAST_SEASON_INFO] = cb;
		// Same request as the current info, except for the trailing -1 argument that the
		// last-season calls pass.
		FenretoRankingManager.Instance.RequestGlobalInfo(GoldengoalLastSeasonInfoResult, RANK_MODE_GOLDENGOAL, -1);
	}
	
	void GoldengoalLastSeasonInfoResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalInfo globalInfo = result as FenretoRankingManager.ResultGlobalInfo;
			if(globalInfo != null) {
				GameManager manager = GameManager.Instance;
				manager.goldenGoalLastSeasonTotalMember = globalInfo.totalMember;
				manager.goldenGoalMyLastSeasonRanking = globalInfo.rank;
				manager.goldenGoalMyLastSeasonScore = globalInfo.score;
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_LAST_SEASON_INFO];
		if(cb != null) cb(success, result.code, result.message);
	}

	public void FetchGoldengoalLastSeasonRanking(CallbackFunc cb, int limit)
	{
		mCallbackList[(int)CallbackType.GOLDENGOAL_LAST_SEASON_RANKING] = cb;
		// Trailing -1 as in FetchGoldengoalLastSeasonInfo; limit works as in
		// FetchGoldengoalTopRanking.
		FenretoRankingManager.Instance.RequestGlobalList(GoldengoalLastSeasonRankingResult, RANK_MODE_GOLDENGOAL, 0, limit - 1, -1);
	}
	
	void GoldengoalLastSeasonRankingResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultGlobalList rankingInfo = result as FenretoRankingManager.ResultGlobalList;
			if(rankingInfo != null) {
				List<GoldengoalRanker> rankerList = GameManager.Instance.goldenGoalLastSeasonRankers;
				rankerList.Clear();
				
				for(int i = 0; i < rankingInfo.ranking.Count; ++i) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[i] as FenretoRankingManager.UserRankingInfo;
					GoldengoalRanker ranker = new GoldengoalRanker(i + 1, ranking);
					rankerList.Add(ranker);
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_LAST_SEASON_RANKING];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Uses the friend-ranking request with a one-element id list to read one opponent's score.
	/// </summary>
	public void FetchGoldengoalEnemyStatus(CallbackFunc cb, string enemyId)
	{
		List<string> list = new List<string>();
		list.Add(enemyId);
		mCallbackList[(int)CallbackType.GOLDENGOAL_ENEMY_STATUS] = cb;
		FenretoRankingManager.Instance.RequestFriendRanking(GoldengoalEnemyStatusResult, list, RANK_MODE_GOLDENGOAL);
	}
	
	void GoldengoalEnemyStatusResult(bool success, FenretoRankingManager.Result result)
	{
		if(success) {
			FenretoRankingManager.ResultFriendList rankingInfo = result as FenretoRankingManager.ResultFriendList;
			if(rankingInfo != null) {
				// Only the first entry is read, because exactly one id was requested.
				if(rankingInfo.ranking.Count > 0) {
					FenretoRankingManager.UserRankingInfo ranking = rankingInfo.ranking[0] as FenretoRankingManager.UserRankingInfo;
					GameManager.Instance.goldenGoalEnemyWinCount.v = ScoreToStreak(ranking.score);
				}
				else {
					// An empty reply is turned into a failure with code 1 and a not-found message,
					// and the enemy win count is reset to 0.
					success = false;
					result.code = 1;
					result.message = "해당 유저의 정보가 없습니다.";
					GameManager.Instance.goldenGoalEnemyWinCount.v = 0;
				}
			}
		}
		
		CallbackFunc cb = mCallbackList[(int)CallbackType.GOLDENGOAL_ENEMY_STATUS];
		if(cb != null) cb(success, result.code, result.message);
	}

	/// <summary>
	/// Keeps the manager across scene loads and allocates the callback slots that every Fetch
	/// method writes to.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);
		
		// The array length comes from CallbackType.MAX, so every enum kind before MAX has a slot.
		mCallbackList = new CallbackFunc[(int)CallbackType.MAX];
	}
}
