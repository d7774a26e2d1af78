/// <summary>
/// Index of RedistributionPopup.AbilityChangeCheck (r_Health, r_Shoot, r_Dribble, r_Pass,
/// r_Defence, r_Speed).
/// </summary>
public enum ABILITY_TYPE
{
	Health,
	Shoot,
	Dribble,
	Pass,
	Defence,
	Speed,
}

public static class DefinePlayer
{
	/// <summary>
	/// Buckets of Player.GetDirrectionByDirVec: 0 faces +Z (up the screen), 4 faces -Z.
	/// </summary>
	public enum DIRECTION
	{
		INDEX_UP = 0,
		INDEX_UP_SIDE = 1,
		INDEX_SIDE = 2,
		INDEX_DOWN_SIDE = 3,
		INDEX_DOWN = 4,
	}
}

/// <summary>
/// Multi set deck codes whose effect MultiSetDeckManager reads. The codes come from the multi deck
/// table, which is not in this copy; they are numbered here in the order the code lists them.
/// </summary>
public static class Consts
{
	public enum MULTI_EFFECT
	{
		EVOLUTION_BLUE_SALE = 1,
		EVOLUTION_SILVER_SALE,
		EVOLUTION_GOLD_SALE,
		EVOLUTION_RED_SALE,
		LVUP_GOLD_REDUCE_BLUE,
		LVUP_GOLD_REDUCE_SILVER,
		LVUP_GOLD_REDUCE_GOLD,
		LVUP_GOLD_REDUCE_RED,
		LVUP_BLUE_RATE,
		LVUP_RED_RATE,
		CONDITION_BONUS_SALE_THREE,
		CONDITION_BONUS_SALE_FOUR,
		CUP_GOLD_MANY_RED,
		CUP_GOLD_MANY_BLUE,
	}
}

/// <summary>
/// Battle group league class, as BattleLeagueRankElement numbers it (1 F ... 10 VV).
/// </summary>
public enum E_RANKCLASS
{
	F = 1,
	E,
	D,
	C,
	B,
	A,
	S,
	SS,
	SSS,
	SPECIAL,
}

public static class BaseCardInfo
{
	// 카드 등급: GameManager.PlayerCard.GRADE_NORMAL_1 (0) ... GRADE_LEGEND_10 (9)
	public enum Grade
	{
		NORMAL = 0,
		STRONG,
		FASCINATE,
		RARE,
		HERO,
		STAR,
		SUPERSTAR,
		SUPERRARE,
		MOSTRARE,
		ULTIMATE,
	}
}

// m_nSchedule.m_nCup: 0 컵, 1 데일리 컵
public enum CupListCategory
{
	CUP = 0,
	DAILYCUP = 1,
}

public enum ePLAYER_LEAGUE_GRADE : byte
{
	GRADE_NOVICE = 0,
	GRADE_SEMI_PRO,
	GRADE_FANTASTIC,
	GRADE_PRO,
	GRADE_WORLD_CLASS,
}

// 스페셜 티켓 충전 요청의 m_nType: Refresh=0, Add=1
public enum eCHARGE_TICKET_TYPE
{
	NORMAL = 0,
	SPECIAL_TICKET = 1,
}

/// <summary>
/// Player.SetSpecailState bits of the Franken stage: a thrown player carries the throw bit,
/// blinding by the fence takes a bit of its own.
/// </summary>
public enum SpecialState : uint
{
	SIZE_MIX_UP = (uint)Player.SpecailState.FRANKEN_THROW_PLAYER,
	BLIND = 0x00040000,
}

// 파라오 마스크가 건너뛰는 선수: 토네이도에 붙잡히거나 저주로 굳은 상태 (둘 합쳐 6144)
public static class BasicProtocol
{
	public static class HealingState
	{
		public const uint CANT_MOVE_HOLD = (uint)Player.SpecailState.PHARAOH_TORNADO;
		public const uint FROZEN = (uint)Player.SpecailState.PHARAOH_CURSE;
	}
}

// Player.myDeBuffMap 의 키 (PotentialManager.ABILITY_TYPE)
public static class DebuffProtocol
{
	public enum EffectType
	{
		STAMINA_COST_INCREASE = (int)PotentialManager.ABILITY_TYPE.STAMINA_DECREASE_UP,
	}
}

// 멀티 세트덱 효과 종류 (effect_type)
public static class CotosProtocol
{
	public enum EffectType
	{
		STAMINA_COST_DECREASE = 1,		// ACTIVE 카드 1
	}
}

public enum SetDeckEffect
{
	APPLY_LOAN_POSITION = 16,
}

public enum PURCHASE_MONEY_TYPE
{
	GOLD = 0,
	CASH = 1,
	CP = 2,
	RP = 3,
}

public enum PriceType
{
	GOLD = 0,
	CASH = 1,
}

public static class ItemInfo
{
	public enum eCOUNT
	{
		MAX = 99,		// 한 슬롯에 쌓이는 수
	}
}

public static class GameIDEnum
{
	// cupmodeRound: 0 16강 ... 3 결승
	public enum eRound
	{
		SIXTEEN = 0,
		EIGHT,
		FOUR,
		TWO,
	}
}

public enum ShopItem_type
{
	TOP_LINE = 3,
	MID_LINE = 4,
	BOTTOM_LINE = 5,
}

// 컵 레벨 (PlayerPrefs 에 저장, 처음 값 1)
public enum LevelCategory
{
	EASY = 1,
	NORMAL = 2,
	HARD = 3,
}

public static class Config
{
	// 컵 액트 테이블의 difficulty (821/822/823 텍스트 순서)
	public enum CUP_DIFFICULTY
	{
		NORMAL = 1,
		HARD = 2,
		HELL = 3,
	}
}

// 튜토리얼 장면 번호
public enum BoundProcess
{
	BLANK = 1,
	POPUP = 2,
}

public static class RewardTable
{
	// 골든골 보상 테이블 rank type: 순위 / 비율
	public enum RankType
	{
		Integer = 0,
		Float = 1,
	}
}

public enum PUMPKIN_DIR
{
	RANDON = 0,
}

public enum MissionIndex
{
	BASIC_TEAMWORK = 1575,		// 골든골 리드 튜토리얼을 여는 기본 미션
}

public enum ESCAPE_EVENT_OBJECT_ORDER
{
	SHOP_CASH = 140,
}

public static class PlayerCard
{
	// GameManager.PlayerInfo.condition (낮을수록 좋다)
	public enum Condition
	{
		good = 1,
	}
}
