/// <summary>
/// Set deck tabs. The values are the set table's set_type, so a tab index and a deck's DeckType
/// compare directly: 1 national, 2 club, 4 basic (athlete enhance), 5 multi deck, 6 premium.
/// </summary>
public enum CardDeckType
{
	National = 1,
	Club = 2,
	Basic = 4,
	Multi = 5,
	Premium = 6,
}

/// <summary>
/// Order of the ability labels in the set deck detail box.
/// </summary>
public enum AbilityType
{
	Stamina,
	Shoot,
	Dribble,
	Passing,
	Defensive,
	Speed,
	Catch,
}

/// <summary>
/// Index into SetDeckMain.abilityColor: cyan values, yellow for a bonus, white names.
/// </summary>
public enum AbilityColor
{
	Normal,
	Special,
	White,
}

/// <summary>
/// System text keys of the set deck screen; the same keys SetDeckBase shows for each deck type.
/// </summary>
public enum DefineLocalTextType
{
	MENU_SETDECK_TYPE_NATIONAL = 1201,
	MENU_SETDECK_TYPE_CLUB = 1202,
	SEASON_PACKAGE_PRODUCT_PRICE_TYPE_NAME_PREMIUM = 1557,
	MENU_SETDECK_TYPE_BASIC = 1558,
	SETDECK_DETAIL_MASTERCARD = 1559,
}

public static class GlobalDefine
{
	// 덱 슬롯 수 (선발 11명)
	public const int PLAYER_DECK_SLOT_COUNT = 11;
}
