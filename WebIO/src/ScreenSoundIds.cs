/// <summary>
/// Sound table indexes the screens name. Popups open with 1000 and scene BGMs are small numbers,
/// as where the code plays them by number; the mini game sounds sit in the free slots of the
/// 15xx block the mini game plays by number (1506...1528).
/// </summary>
public enum SoundId
{
	MG_GAME_BGM = 9,
	MG_KICK_SMALL = 1500,
	MG_KICK_MIDDLE = 1501,
	MG_KICK_LARGE = 1502,
	MG_KICK_MISS = 1503,
	MG_BOMB_TOUCH = 1504,
	MG_BALLOON_TOUCH = 1505,
	MG_GOAL_SETUP = 1507,
	MG_ULTIMATE_ATTACK = 1509,
	MG_HERO_OUT = 1510,
	MG_VOICE_ATTACK_CUTE_01 = 1515,
	MG_VOICE_ATTACK_CUTE_GREAT = 1516,
	MG_VOICE_SPECIAL_ATTACK = 1517,
	MG_VOICE_MISSION_IN = 1518,
}

public enum eSOUND_LIST
{
	TOWN_ENTER_POPUP = 1000,
	UI_1024 = 1024,
	UI_1025 = 1025,
	UI_1026 = 1026,
}

public static class GAME_SOUND_ID
{
	public static class SOUND_ENUM
	{
		public const int DLG_OPEN = 1000;
	}
}

public static class SoundID
{
	public const int U_ALLIN = 1000;
}

// 스페셜 모드 지도
public static class ESoundId
{
	public const int bgm_map_spring = 4;
	public const int sfx_amb_before_gs_sp = 8;			// 경기장 효과음
	public const int sfx_btn_whistle_start = 1010;		// 출격 버튼
}

public static class SoundPackage
{
	public static class Sound
	{
		public const int EndOfGame_Star = 1055;
		public const int EndOfGame_Card = 1056;
	}
}

public enum SoundListInGame
{
	SFX_WhistleBlow = 1031,
	SFX_BasicMissionComplete = 1314,
}
