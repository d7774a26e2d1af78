using UnityEngine;

/// <summary>
/// Named sound table indexes for PlaySound. Each value is the index the same sound has where the
/// code plays it by number (popup 1000, card swap 1005, cut-in 1058, roulette 1051/1052...).
/// </summary>
public partial class SoundManager : MonoBehaviour
{
	public static class Concept
	{
		public const int BACKGROUND_BGM_LOBBY = 1;		// 장면 BGM 은 작은 번호 (상점 3, 싱글 리그 5 ...)
		public const int UI_TOUCH_S = 1001;
		public const int UI_TOUCH_XL = 1010;
		public const int FANFARE_SET_02 = 1314;
	}

	// 파라오 (특수 선수) 효과음: 미라 1193~1201 과 저주 1208 사이
	public static class eSE
	{
		public const int TORNADO = 1203;
		public const int GATE = 1204;
		public const int GATE_APPEAR_DISAPPEAR = 1205;
		public const int ELECTRIC_HIT = 1206;
		public const int SPECIAL_THROWING = 1207;
	}

	public enum EFFECT_INDEX
	{
		BOMB_EXPLOSION = 1061,
		MUMMY_STUN = 1196,
	}

	public static class EFFECT_TYPE
	{
		public const int EFFECT_TYPE_UI_TOUCH_EQUIP_ITEM = 1001;
		public const int EFFECT_TYPE_UI_KICKER_LEVELUP = 1322;
	}

	public static class OptionalSound
	{
		public const int BREAK_THROUGH_CUTIN = 1058;
	}

	public static class SOUND_EFFECT
	{
		public const int CHARACTER_MOVE1 = 1005;
	}

	// 행운의 선수 룰렛
	public static class Sound
	{
		public const int SE_MENU_38 = 1051;
		public const int SE_MENU_39 = 1052;
		public const int SE_MENU_45_1_0 = 1050;
	}
}
