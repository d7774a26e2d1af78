/// <summary>
/// GameManager's own enums and constant groups. Where callers compare a value with a number,
/// cast it to int or index an array with it, the number written here is the one those callers
/// rely on; the comments name the caller that fixes it.
/// </summary>
public partial class GameManager
{
	/// <summary>
	/// The scene the game is in. Each member stands for the scene name that SceneManager.LoadLevel
	/// receives next to it. GameLoadingPanel shows tips whose "show" column equals this value
	/// minus 2, so the order must stay as it is.
	/// </summary>
	public enum GameScene
	{
		STARTUP = 0,				// "Startup" (StartupScene)
		PC_LOGIN,					// ReadyScene, the typed-in login
		TEAM_CREATE,				// "TeamCreate" (TeamCreateMain)
		MAIN_LOBBY,					// "MainLobby"
		TEAM_MANAGING,				// "TeamManaging"
		SHOP,						// "Shop"
		CARDBOOK,					// "CardBook"
		TRANSFERMARKET,				// "TransferMarket"
		SINGLE_LEAGUE,				// "SingleLeagueMode"
		BATTLE_LEAGUE,				// "BattleLeagueMode"
		SPECIAL_MODE_1,				// "SpecialModeMap"
		CUP_MODE_LIST,				// "CupModeList"
		CUP_MODE,					// "ActCupLobby"
		WORLDCUP_MODE,				// "WorldCupMode"
		GOLDENGOAL_BATTLE_LOBBY,	// "GoldengoalBattleLobby"
		SUPERCUP_LEAGUE,			// "SuperCupLeagueLobby"
		MINI_GAME_LOBBY,			// "MiniGameLobby"
		MINI_GAME,					// "MiniGame"
		SINGLE_GAME,				// "SingleActionPlay"
		BATTLE_GAME,				// "GamePlay"
		CUP_GAME,					// "SingleActionPlay", a cup match
		RESULT_GAME,				// "GameResult"
	}

	/// <summary>
	/// How the match in play is run. NONE outside a match.
	/// </summary>
	public enum GameMode
	{
		NONE = 0,
		SINGLE_MINIMAP_MODE,
		BATTLE_MINIMAP_MODE,
		SIMULATION_MINIMAP_MODE,
		PRACTICE_MODE,
		REPLAY,
		PAUSE,
		NOTHING,
	}

	/// <summary>
	/// TeamManagingMain.OnEndCombineTutorialScene indexes its button names with this value:
	/// club, nation, cost, grade up, grade down, level, position, created time. The later members
	/// have no entry there.
	/// </summary>
	public enum TEAMMANAGING_SORTTYPE
	{
		CLUB = 0,
		NATION,
		COST_UP,
		GRADE_UP,
		GRADE_DOWN,
		LEVEL,
		POSITION,
		CREATETIME,
		COST_DOWN,
		LOCK_UP,
		LOCK_DOWN,
		MAX_GRADE,
		NONE,
	}

	public enum TEAMMANAGING_OPEN_TAB
	{
		ALLPLAYER = 0,
		ITEM,
		SETDECK,
	}

	/// <summary>
	/// Shop tabs in ShopScene's order (its tab switch numbers them 0 to 6). The pack tabs come
	/// before Gold, and Max_Tab means no tab.
	/// </summary>
	public enum Shop_Item_Type
	{
		Player_Pack = 0,
		Equipment_Pack,
		Etc_Pack,
		Gold,
		ChaguBall,
		Whistle,
		Mileage,
		Max_Tab,
	}

	/// <summary>
	/// Team slots of the Sparta special team. 9 is the captain (SpartaPlayer stops his run sound
	/// at index 9), and 4 to 8 and 10 are his backups, which leaves 0 to 3 for the back line.
	/// </summary>
	public enum SpartaPosition
	{
		DORVAVAN = 0,
		LEFT_DEFENDER = 1,
		CENTER_DEFENDER = 2,
		RIGHT_DEFENDER = 3,
		CRUGER = 9,
	}

	/// <summary>
	/// Boost buttons of the in-game dock. COUNT sizes its arrays, and a selected index of TIME or
	/// more means a button is selected, so TIME is the first.
	/// </summary>
	public enum ITEM_BOOST_POSITION
	{
		TIME = 0,
		DRINK,
		SHIELD,
		COUNT,
	}

	/// <summary>
	/// Card table grades in pairs (1-2 special, 3-4 rare, 5-6 elite, 7-8 master, 9 legend); a
	/// combine result is the first grade of its pair.
	/// </summary>
	public enum eCARD_GRADE
	{
		CARD_GRADE_RARE = 3,
		CARD_GRADE_ELITE = 5,
		CARD_GRADE_MASTER = 7,
		CARD_GRADE_LEGEND = 9,
	}

	/// <summary>
	/// Older five-step grades, as SelectionplayerScript switches on them (0 to 4).
	/// </summary>
	public enum PLAYERGRADE
	{
		ORDINARY = 0,
		SPECIAL = 1,
		RARE = 2,
		ELITE = 3,
		LEGEND = 4,
	}

	/// <summary>
	/// The "set type" column of the set deck table: 1 nation and 2 club (as GameManager.ShopAndAbilities
	/// reads them), 5 and 6 the athlete sets that carry a text effect.
	/// </summary>
	public enum SetDeckType
	{
		NATION = 1,
		CLUB = 2,
		ATHLETE_ENHANCE_SPECIMIN = 5,
		MULTI_ENABLED_ATHLETE_ENHANCE_SPECMIN = 6,
	}

	/// <summary>
	/// Steps shown on the special mode map after a match. NextStep_AfterPlaying adds one, so the
	/// ten steps from StarEff_Start to WorldClear_End run in this order; None is the state before
	/// any match.
	/// </summary>
	public enum SpecialStageStep
	{
		None = -1,
		Step_NONE = 0,
		StarEff_Start,
		StarEff_ing,
		StarEff_End,
		HiddenStageOpenPopup_Start,
		HiddenStageOpenPopup_ing,
		HiddenStageEff_Start,
		HiddenStageEff_ing,
		WorldClear_Start,
		WorldClear_ing,
		WorldClear_End,
		Step_MAX,
	}

	/// <summary>
	/// VIP grades 1 to 7, the keys of the VIP shop table (ItemInGrid scans 1 to 7 in this order).
	/// </summary>
	public enum VIP
	{
		VIP = 1,
		SVIP,
		RVIP,
		SRVIP,
		SSVIP,
		SSSVIP,
		VVVIP,
	}

	public enum SlotType
	{
		NONE = 0,
		PLYAER_SLOT_EXTEND,
		ITEM_SLOT_EXTEND,
	}

	/// <summary>
	/// Group battle league classes 1 (F) to 10 (VV), as GroupBattleContinueRewardPopup names them.
	/// </summary>
	public enum LeaguClassType
	{
		k_nLEAGUE_CLASS_F = 1,
		k_nLEAGUE_CLASS_E,
		k_nLEAGUE_CLASS_D,
		k_nLEAGUE_CLASS_C,
		k_nLEAGUE_CLASS_B,
		k_nLEAGUE_CLASS_A,
		k_nLEAGUE_CLASS_S,
		k_nLEAGUE_CLASS_R,
		k_nLEAGUE_CLASS_V,
		k_nLEAGUE_CLASS_VV,
	}

	/// <summary>
	/// SingleLeagueGradeClass 0 is the first league (GetLeagueGradeString grades 0 to 4).
	/// </summary>
	public enum SingleLeagueGradeClass
	{
		Amateur = 0,
	}

	// 조합 재료는 세 장 (PlayerCombinePopup makes three material slots)
	public const int	eMIXED_MATERIAL_MAX_COUNT	= 3;
	public const long	eMY_CARDLIST_INDEX_NULL		= -1;
	public const int	eMY_ITEMLIST_INDEX_NULL		= -1;
	// 11 players and the manager in slot 11
	public const int	TEAM_LIMIT_COUNT			= 12;
	// booster slots per mode, the length of each ...BoostItemCodeList
	public const int	LeagueBoosterItemMaxTypeCount	= 4;

	/// <summary>
	/// Half-time buff of a battle match; SetHalfTimeBuff draws 0 to 3, or -1 for none, and
	/// ApplyHalfTimeBuff reads the same number as a BattleConstValue.BonusType.
	/// </summary>
	public enum BattleModeHalfTimeBuffType
	{
		BATTLE_MODE_HALF_TIME_NONE_BUFF = -1,
		BATTLE_MODE_HALF_TIME_ALL_TEAM_SUBSTANCE_APPEARANCE = 0,	// BONUSTYPE_SPEED
		BATTLE_MODE_HALF_TIME_ALL_TEAM_PASS_AND_PENALTY_KICK = 1,	// BONUSTYPE_PASS
		BATTLE_MODE_HALF_TIME_ALL_APPEARANCE = 2,					// BONUSTYPE_PRESSING
		BATTLE_MODE_HALF_TIME_DEFAULT_PLUS_PERFECTSTART_BALL = 3,	// BONUSTYPE_SHOOT
	}

	/// <summary>
	/// ApplyHalfTimeBuff matches the drawn buff type 0 to 3 against these.
	/// </summary>
	public static class BattleConstValue
	{
		public enum BonusType
		{
			BONUSTYPE_SPEED = 0,
			BONUSTYPE_PASS = 1,
			BONUSTYPE_PRESSING = 2,
			BONUSTYPE_SHOOT = 3,
		}
	}

	/// <summary>
	/// System string keys passed straight to GetLocalizationSystemTxt(int).
	/// </summary>
	public static class LocalizationSystemTextIndex
	{
		public const int T_30719 = 30719;
		public const int T_31551 = 31551;
		public const int T_32012 = 32012;
	}

	public enum LOCALIZATION_SYSTEM
	{
		UI_POPUP_4 = 4,		// Cost가 %d를 넘어갔습니다.
	}

	/// <summary>
	/// The "cost type" column of the charge tables, as the shop's PAY_TYPE counts them.
	/// </summary>
	public enum SceneTypeToCostType
	{
		Gold = 0,
		Cash = 1,
	}

	/// <summary>
	/// gameAnnounce is an int (0 first voice, 1 second, 2 off), so these are int constants.
	/// </summary>
	public static class ANNOUNCER_TYPE
	{
		public const int KOREAN = 0;
	}

	public static class AnnounceType
	{
		public const int Manual = 0;
	}

	/// <summary>
	/// The "funtion type" numbers of the Sparta men in SpecialPlayerFunctionTable.FunctionType.
	/// </summary>
	public enum SpecialPlayerFunctionCode
	{
		SPARTA_PRESS_KICK = 1012,
		SPARTA_ATTACK = 1013,
		SPARTA_SHIELD = 1014,
	}

	/// <summary>
	/// Bits of Player.SetSpecailState: 16 is the short knock-down (0.7 s), 32 the rolled-away
	/// tackler (1.5 s), as the rugby men set them.
	/// </summary>
	public enum SpecialState : uint
	{
		BEATEN = 16,
		FAKE_DEFENDER_BLOCK = 32,
	}

	/// <summary>
	/// The "special npc" column of the player card: 0 for an ordinary player.
	/// </summary>
	public enum SPECIAL_NPC_TYPE
	{
		NPC_TYPE_SMALL = 1,
		NPC_TYPE_LARGE = 2,
	}

	/// <summary>
	/// Card kinds as ChaGuPacketLib.Define.CardType returns them. GetCardType is here too because
	/// this class hides that one inside GameManager.
	/// </summary>
	public static class CardType
	{
		public const int Player = ChaGuPacketLib.Define.CardType.PLAYER;
		public const int Manager = ChaGuPacketLib.Define.CardType.MANAGER;

		public static byte GetCardType(int nCardCode)
		{
			return ChaGuPacketLib.Define.CardType.GetCardType(nCardCode);
		}
	}

	/// <summary>
	/// Rows of the immediately-complete formula table (1 is the scout, 6 the scout level-up, as
	/// TransferMarketMain passes them).
	/// </summary>
	public static class ImmediatelyCompleteType
	{
		public const int EVOLUTION = 2;
		public const int COMMISSIONER = 3;
	}

	/// <summary>
	/// Reasons sent with FenretoLogManager.LostPlayerCard (1 combine, 2 level-up, 3 and 4
	/// evolution).
	/// </summary>
	public enum IdChangedReason
	{
		SALLING = 0,
	}

	/// <summary>
	/// "effect type" numbers of the multi set deck table.
	/// </summary>
	public enum MultiSetDeckEffectGroup
	{
		SINGLE_WIN_REWARD = 2,
		REMOTE_WIN_REWARD = 3,
	}

	public static class MultiSetDeckEffectType
	{
		public const int FIND_GOLDEN_GOAL = 10;
	}

	public enum EMultiSetDecktableEffectType
	{
		BUFF_ALIVE_SINGLE_AND_SINGLELEAGUE_GOAL = 1,
	}

	public static class Define
	{
		public enum MULTI_SET_DECK_EFFECT_TYPE
		{
			FRIEND_RANK_BATTLE_RANDOM_GAME = 6,
		}
	}

	/// <summary>
	/// Item codes (the item table's 400000 range).
	/// </summary>
	public enum ItemUniqueIndex
	{
		CODE_PLAYER_UPGRADE_10P = 400018,
		CODE_PLAYER_ALINE_CHANGE = 400035,
	}

	/// <summary>
	/// The "type" column of the second charge table (4 is the condition recovery).
	/// </summary>
	public enum ChargeType
	{
		Redistribute = 5,
	}

	/// <summary>
	/// Formula balance keys for GV(int); the sound keys are the 190000s.
	/// </summary>
	public static class VALUE
	{
		public const int TeamCallPercent = 190005;
	}

	/// <summary>
	/// battleGameType values: 0 friend battle, 1 group battle (StartPopup's GAME_TYPE_*), 2 a
	/// random online match, 3 the super cup.
	/// </summary>
	public enum BATTLE_GAME_TYPE
	{
		NET_FRIEND = 0,
		NET_GROUP = 1,
	}

	public static class BattleTeamGameType
	{
		public const int ONLINE_BATTLE_LEAGUE = 2;
	}

	public static class SocketFriendBattle
	{
		public enum FRIEND_BATTLE_ROOM_TYPE
		{
			RANDOM = 2,
		}
	}

	/// <summary>
	/// The "type" byte of FriendlyMatchStart_Request: 0 random, 1 rematch, 3 friend, 4 retry;
	/// a rematch from the mailbox is 2.
	/// </summary>
	public static class GAME_PLAY_MODE
	{
		public const byte EPISODE = 2;
	}

	/// <summary>
	/// The shop card layouts ItemInGrid builds (CardItemObj2 to 4); 3 and 5 draw the picture at a
	/// fixed size.
	/// </summary>
	public enum CardItem_Type
	{
		ITEM_FULL = 2,
		ITEM_NO_PRICE = 3,
		ITEM_NO_NAME = 4,
		ITEM_NO_PRICE_SHOW_REMAIN_COUNT = 5,
	}

	/// <summary>
	/// A multi match that falls below loading has lost its peer.
	/// </summary>
	public static class NetState
	{
		public const MultiGameManager.NETSTATE LOAD_COMPLETING = MultiGameManager.NETSTATE.INGAME_WAIT_LOAD_COMPLETE;
	}

	public enum GroupBattleState
	{
		ENTRY = 1,
	}

	public static class SingleManager
	{
		public enum SetbonusType
		{
			TEAM = 2,	// a club set, as SetDeckType.CLUB
		}
	}

	public static class LobbyTeamManaging
	{
		public const int TeamDeckCount_Max = 5;
	}

	/// <summary>
	/// Sizes of the match line-up arrays; the constructor makes the same arrays with 11 entries.
	/// </summary>
	public static class GameDefaultInfo
	{
		public const int MAX_TEAM_SIZE = 11;
		public const int MAX_SUBSTITUTE_SIZE = 0;
		public const int MAX_PLAYER_INVENTORY = 11;
	}

	public partial class MissionTable
	{
		/// <summary>
		/// missionState: 0 running, 1 success, 2 failed (as NetManager.Mission.cs prints them).
		/// </summary>
		public enum RESULT
		{
			SUCCESS = 1,
		}

		public enum DIFF_TYPE
		{
			EASY = 1,
			MIDDLE = 2,
			HARD = 3,
		}

		/// <summary>
		/// Conditions kept out of the basic mission tab; they lie past MissionManager's numbers.
		/// </summary>
		public enum MISSION_CONDITION
		{
			LOGGIN_REAL_MONEY = 2001,
			EXTRACTION_REAL_MONEY = 2002,
		}
	}

	public partial class Shop
	{
		public static class VIEW_TYPE
		{
			public const int CLOSE = -1;
		}
	}

	public partial class ItemUniformCard
	{
		/// <summary>
		/// "home pattern"/"away pattern" codes: 1 none, 2 to 5 the pattern overlays 0 to 3.
		/// </summary>
		public enum Uniform_Pattern_Code
		{
			NONE = 1,
			HORIZONTAL = 2,
			VERTICAL = 3,
			DIAGONAL = 4,
			CHECK = 5,
		}
	}

	public partial class MailInfo
	{
		/// <summary>
		/// senderType: MailBoxPanel shows a friend's name for 0 and the post reason for 1.
		/// </summary>
		public enum SEND_TYPE
		{
			SEND_FRIEND = 0,
			SEND_SYSTEM = 1,
		}
	}

	public partial class MyFriendInfo
	{
		public static class TYPE
		{
			public const FriendType TYPE_KAKAOFRIEND = FriendType.Ingame;
		}
	}

	public partial class MultiSetDeckTable
	{
		public enum EffectType
		{
			EffectType_14 = 14,
		}
	}
}

public static class MissionTypeExtension
{
	/// <summary>
	/// The number the server sends as m_nMissionType.
	/// </summary>
	public static int Value(this GameManager.MissionTable.MISSION_TYPE type)
	{
		return (int)type;
	}
}
