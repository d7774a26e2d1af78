/// <summary>
/// The local pushes the game registers; the number goes to the notification as its type, and
/// each one's id is kept in PlayerPrefs under its LocalPushData key.
/// </summary>
public enum LocalPushType
{
	WHISTLE,
	GROUP_BATTLE_END,
	GROUP_BATTLE_START,
}
