using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameManager members that its files and the screens use and that no other file holds.
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// One multi deck of the team managing screen. A struct, because NetManager fills the slots of
	/// MyTeamCardDeckList_forTeamManaging in place without creating them.
	/// </summary>
	public struct PlayerDeckSlotInfo
	{
		public long[]	PlayerCardID;			// TEAM_LIMIT_COUNT ids, the manager in slot 11
		public long		LeaderPlayerCardID;
		public int		SetDeckIndex;
		public int		ManagerSetDeckIndex;
		public int		nFormationIndex;
		public string	DeckName;
	}

	/// <summary>
	/// The club's latest group battle, read by the group battle local pushes.
	/// </summary>
	public class OrganizationInfoData
	{
		public DateTime	latestGroupBattleStartTime;
		public DateTime	latestGroupBattleEndTime;
		public int		latestGroupBattleReadyState;	// GroupBattleState
		public int		latestGroupBattleRound;
	}

	public OrganizationInfoData	myOrganizationInfoData	= new OrganizationInfoData();

	/// <summary>
	/// Minute values by key (for example "groupbattle_group_rest_time"); a key not held reads 0.
	/// </summary>
	public Dictionary<string, int>	keyValueDateTimeMap	= new Dictionary<string, int>();

	/// <summary>
	/// The push ids are saved in PlayerPrefs under these keys, so they can be cancelled after a
	/// restart.
	/// </summary>
	static GameManager()
	{
		pushData = new Dictionary<LocalPushType, LocalPushData>();
		pushData.Add(LocalPushType.WHISTLE, new LocalPushData("LocalPush_Whistle"));
		pushData.Add(LocalPushType.GROUP_BATTLE_END, new LocalPushData("LocalPush_GroupBattleEnd"));
		pushData.Add(LocalPushType.GROUP_BATTLE_START, new LocalPushData("LocalPush_GroupBattleStart"));
	}

	public int GetKeyValueDateTime(string key)
	{
		int value = 0;
		keyValueDateTimeMap.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// True from the start of the club's latest group battle until its end.
	/// </summary>
	public bool IsGroupBattleMatchProceeding()
	{
		DateTime now = GetDateTimeNow();
		return myOrganizationInfoData.latestGroupBattleStartTime <= now && now < myOrganizationInfoData.latestGroupBattleEndTime;
	}

	/// <summary>
	/// Outline colour of a single league grade label (grades 0 to 4, as the ribbons); any other
	/// grade leaves the colour as passed.
	/// </summary>
	public void GetLeagueGradeShadowColor(ref Color color, int grade)
	{
		switch (grade)
		{
		case 0:	color = new Color(0.18f, 0.35f, 0.12f);	break;
		case 1:	color = new Color(0.10f, 0.24f, 0.45f);	break;
		case 2:	color = new Color(0.33f, 0.13f, 0.45f);	break;
		case 3:	color = new Color(0.50f, 0.25f, 0.05f);	break;
		case 4:	color = new Color(0.45f, 0.07f, 0.07f);	break;
		}
	}

	/// <summary>
	/// The manager card table is keyed by the card code.
	/// </summary>
	public ManagerCardTable GetManagerCardTableByCode(int code)
	{
		return GetManagerTableData(code);
	}
}
