/// <summary>
/// Match-wide constants read by the result panels and the opening panel.
/// </summary>
public static class GameDefine
{
	// 경기에 나서는 선수 수 (골키퍼 포함)
	public const int MAX_PLAYER = 11;

	/// <summary>
	/// Values of GameManager.battleGameType: 0 is a battle with a friend, 1 a group battle.
	/// </summary>
	public enum BattleGameType : byte
	{
		SNS_BATTLE = 0,
		GROUP_BATTLE = 1,
	}
}
