// Stand-in for the publisher's ranking service client: it keeps the game code, zone and player it
// is given, and as no ranking server is reachable here every request answers at once with a failed
// Result (code -1) and no rankings.

using System.Collections.Generic;
using UnityEngine;

public class FenretoRankingManager
{
	public delegate void ResultDelegate(bool success, Result result);

	public class Result
	{
		public int code;
		public string message;
	}

	public class RankingInfo
	{
	}

	public class UserRankingInfo : RankingInfo
	{
		public string channelUserId;
		public long score;
		public string nickName;
		public string profileUrl;
		public string extraInfo;
	}

	public class ResultScoreInfo : Result
	{
		public class ScoreInfo
		{
			public string rankMode;
			public long score;
		}
		public List<ScoreInfo> scoreList = new List<ScoreInfo>();
	}

	public class ResultGlobalInfo : Result
	{
		public int rank;
		public double rankRate;
		public long score;
		public int totalMember;
	}

	public class ResultGlobalList : Result
	{
		public List<RankingInfo> ranking = new List<RankingInfo>();
	}

	public class ResultFriendList : Result
	{
		public List<RankingInfo> ranking = new List<RankingInfo>();
	}

	public static FenretoRankingManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new FenretoRankingManager();
			}
			return instance;
		}
	}

	public string zoneState = string.Empty;
	private string gameCode = string.Empty;
	private string channelUserId = string.Empty;

	public void SetGameCode(string gameCode) { this.gameCode = gameCode; }
	public void SetZoneState(string zoneState) { this.zoneState = zoneState; }
	public string GetZoneState() { return zoneState; }
	public void SetChannelUserId(string channelUserId) { this.channelUserId = channelUserId; }

	public void ResetInfo()
	{
		channelUserId = string.Empty;
	}

	public void RequestScoreInfo(ResultDelegate callback)
	{
		Unreachable(callback, "score info");
	}

	public void RequestGlobalInfo(ResultDelegate callback, string rankMode, int season = 0)
	{
		Unreachable(callback, "global info " + rankMode + " season " + season);
	}

	public void RequestGlobalList(ResultDelegate callback, string rankMode, int upper, int lower, int option = 0)
	{
		Unreachable(callback, "global list " + rankMode + " " + upper + "-" + lower + " option " + option);
	}

	public void RequestFriendRanking(ResultDelegate callback, List<string> friendIdList, string rankMode)
	{
		Unreachable(callback, "friend ranking " + rankMode + " of " + (friendIdList != null ? friendIdList.Count : 0));
	}

	private void Unreachable(ResultDelegate callback, string request)
	{
		Debug.Log(string.Format("[FenretoRankingManager] {0} ({1}, {2}): no ranking server", request, gameCode, channelUserId));
		if (callback != null)
		{
			callback(false, new Result() { code = -1, message = "no ranking server" });
		}
	}

	private static FenretoRankingManager instance;
}
