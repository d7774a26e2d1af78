/// <summary>
/// Grades and skill slots of a manager card: a normal card has one active skill, 1G two, and 2G
/// and 3G all three.
/// </summary>
public class ManagerCardInfoTable
{
	public enum CARD_GRADE
	{
		CARD_NORMAL = 0,
		CARD_1G = 1,
		CARD_2G = 2,
		CARD_3G = 3,
	}

	public enum SKILL
	{
		SKILL_03_COUNT = 3,		// 스킬 슬롯 최대 수
	}
}
