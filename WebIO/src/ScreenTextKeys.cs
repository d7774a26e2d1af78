/// <summary>
/// System text keys the screens name instead of writing the number. Where a name carries the
/// number, that is the key; the others are the keys the same texts have where other screens use
/// them by number (1618/1619/1620 lock warning with OK and cancel, 1628/1629 same-card warning).
/// </summary>
public enum eTEXTID
{
	LOCAL_LOCKCARD_GROUP_4 = 1618,
	BLOCK_WARNING = 1619,
	BLOCK_WARNING_CANCEL = 1620,
	LEGEND_COMBI_CONFIRM = 1627,
	ATTENTION = 1628,
	LOCAL_COMBINE_FEED_22 = 1628,
	LOCAL_COMBIANDSTRENGTH_SAMECARD = 1629,
	LOCAL_COMBINE_FEED_23 = 1629,
}

public enum LOCALIZATION_SYSTEM_TXT
{
	STRING_861 = 861,
	STRING_1553 = 1553,
	STRING_1554 = 1554,
	STRING_1555 = 1555,
	STRING_1556 = 1556,
}

public static class TEXT
{
	public const int BUYITEM_COUNT = 1701;		// 상점 수량 "{0}"
	public const int ALARM_1643 = 1643;
}

public static class ConstantsGlobal
{
	public const int localization_1756 = 1756;
	public const int localization_1757 = 1757;
	public const int localization_1758 = 1758;
}

public enum TextDataIdSys
{
	BUTTON_GOAL = 1830,		// CutinPlayer.MYTEAM_GOALIN_TEXT 와 같은 키
}

public static class PacketData
{
	// 보관함(잠금) 카드를 재료로 쓰려 할 때: 1618 경고, 1619 확인
	public static class LocalizationSystemIndex
	{
		public const int MULTIDECK_WARNING2 = 1618;
		public const int MULTIDECK_WARNING3 = 1619;
	}
}
