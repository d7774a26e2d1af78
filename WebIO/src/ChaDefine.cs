namespace Cha
{
	/// <summary>
	/// Client-side defines that GameManager reads as Cha.Define.
	/// </summary>
	public static class Define
	{
		/// <summary>
		/// Bought product kinds, compared with what ChaGuPacketLib.Define.CardType.GetCardType
		/// returns for the bought code: club packs are its pack items, shop equipment its boosts,
		/// the limit slot its count expansions (codes 700001 to 800000).
		/// </summary>
		public enum ciPRODUCT_TYPE
		{
			PLAYER = ChaGuPacketLib.Define.CardType.PLAYER,
			MANAGER = ChaGuPacketLib.Define.CardType.MANAGER,
			CLUB = ChaGuPacketLib.Define.CardType.PACK_ITEM,
			UNIFORM = ChaGuPacketLib.Define.CardType.UNIFORM,
			SHOES = ChaGuPacketLib.Define.CardType.SHOES,
			MASK = ChaGuPacketLib.Define.CardType.MASK,
			COMMON_CONSUMABLE = ChaGuPacketLib.Define.CardType.FUNCTION,
			GOLD_MONEY = ChaGuPacketLib.Define.CardType.GOLD,
			CASH = ChaGuPacketLib.Define.CardType.CASH,
			CHAGUBALL = ChaGuPacketLib.Define.CardType.BALL_POINT,
			SOCIALPOINT = ChaGuPacketLib.Define.CardType.SOCIAL_POINT,
			SHOP_ETC_EQUIP = ChaGuPacketLib.Define.CardType.BOOST,
			LIMIT_SLOT = ChaGuPacketLib.Define.CardType.EXPAND_COUNT_ITEM,
			MASK_MATERIAL = ChaGuPacketLib.Define.CardType.MASK_MATERIAL,
		}

		public static class GameDefine
		{
			// player card codes lie below this; manager codes start here
			public const int DASH_BORED_ITEM_INDEX_DEFAULT = 200000001;
		}

		public static class LimitDefine
		{
			// nation codes lie below this; club codes start at 101
			public const int NATION_MAX = 101;
		}
	}
}
