/*
 * Loads the game's binary data tables into lookup maps on the GameManager and hands out typed
 * records from them. Each Init method follows one path: it empties its map, opens a
 * BinaryTableReader on a DataTable resource, reads a 32-bit record count, and lets each new record
 * fill itself from the same reader. The record is then filed under a key taken from one of its
 * fields, under its row number, or, for the tutorial table, into nested groups. If the reader is
 * not valid, the failure is logged and the map stays empty, so lookups return null. Most getters
 * look a key up and cast the stored object with as; GetBaseItemCard sits above the item maps and
 * chooses which map or shared virtual card answers an item code.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
/// <summary>
/// 잠재력 게이지 테이블
/// </summary>
private void InitPotentialGaugeTable()
{
	// Clearing first lets the loader run again without Add meeting keys from an earlier load, and
	// a failed open leaves the map empty rather than half-old.
	PotentialGaugeTableMap.Clear();
	// The using block disposes the reader whether the loop finishes or throws partway through.
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/PotentialGaugeTable", true))
	{
		if (reader.valid)
		{
			// The file starts with a 32-bit record count, and the loop reads exactly that many
			// records from the one reader. Each Serialize call must consume exactly its own
			// record, or every later record is read out of step.
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				PotentialGaugeTable newData = new PotentialGaugeTable();
				newData.Serialize(reader);
				// Records are keyed by their own index field, and there is no duplicate check here
				// as there is in the tutorial loader, so each index in the file is expected to be
				// distinct.
				PotentialGaugeTableMap.Add(newData.index, newData);
			}
		}
		else
		{
			// Failure is only logged; callers find out through the getters returning null.
			Debug.Log("ERROR - cannot load DataTable/PotentialGaugeTable");
		}
	}
}

/// <summary>
/// 잠재력 게이지 테이블
/// </summary>
public PotentialGaugeTable GetPotentialGaugeTableData(int Index)
{
	object newData = null;
	// TryGetValue yields the stored object, and as turns it into a PotentialGaugeTable or into
	// null if it holds another type. A null result therefore means either a missing index or an
	// entry of the wrong type.
	if (PotentialGaugeTableMap.TryGetValue(Index, out newData))
	{
		return newData as PotentialGaugeTable;
	}

	return null;
}


/// <summary>
/// 감독카드 테이블
/// </summary>
private void InitManagerCardTable()
{
	ManagerTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/ManagerCardTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ManagerCardTable newData = new ManagerCardTable();
				newData.Serialize(reader);
				ManagerTableMap.Add(newData.index, newData);

				// Besides filling the card map, this builds the cardbook's nation list from the
				// cards themselves. A code of 0 is skipped, and the first card seen with a code
				// decides the stored name: two cards with nation_code 5 but different nation text
				// keep only the first card's text.
				if (newData.nation_code != 0 && cardbookNationMap.ContainsKey(newData.nation_code) == false)
				{					
					// cardbookNationMap and cardbookClubMap are not cleared in this method, so on
					// a repeat load the entries from the first load stay and are not replaced.
					cardbookNationMap.Add(newData.nation_code, newData.nation);
				}

				// Clubs follow the same rule as nations: a zero club_code is skipped, and the
				// first master_club seen for a code is kept.
				if (newData.club_code != 0 && cardbookClubMap.ContainsKey(newData.club_code) == false)
				{
					cardbookClubMap.Add(newData.club_code, newData.master_club);
				}
				
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/ManagerCardTable");
		}
	}
}

/// <summary>
/// 감독 카드 테이블
/// </summary>
public ManagerCardTable GetManagerTableData(int Index)
{
	object newData = null;
	if (ManagerTableMap.TryGetValue(Index, out newData))
	{
		return newData as ManagerCardTable;
	}

	return null;
}

/// <summary>
/// 포메이션별 팀 생성 테이블
/// </summary>
private void InitCreateTeamTable()
{
	CreateTeamTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/CreateTeamTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				CreateTeamTable newData = new CreateTeamTable();
				newData.Serialize(reader);
				// Team-creation rows are keyed by formation rather than by an index, so the file
				// should hold one row per formation value.
				CreateTeamTableMap.Add(newData.formation, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/CreateTeamTable");
		}
	}
}

/// <summary>
/// Index is the formation value used as the key in InitCreateTeamTable.
/// </summary>
public CreateTeamTable GetCreateTeamTableData(int Index)
{
	object newData = null;
	if (CreateTeamTableMap.TryGetValue(Index, out newData))
	{
		return newData as CreateTeamTable;
	}

	return null;
}


/// <summary>
/// 아이템 카드 생성
/// </summary>
/// <param name="itemCode"></param>
/// <returns></returns>
public BaseItemCard GetBaseItemCard(int itemCode)
{
	// The item type is derived from the code alone. The switch then decides whether the answer
	// comes from a table map, from a freshly built object, or from a shared virtual card.
	BaseItemCard.ITEM_TYPE item_type = BaseItemCard.GetItemTypeByItemCode(itemCode);

	BaseItemCard itemCard = null;
	switch (item_type)
	{
		case BaseItemCard.ITEM_TYPE.ITEM_PACK:
			// Packs are not cached: each call builds a new ItemPackCard from the code, so two
			// calls return two different objects.
			itemCard = new ItemPackCard(itemCode);
			break;

		case BaseItemCard.ITEM_TYPE.UNIFORM:
			// Table-backed types use the full itemCode as the table index, so the code must equal
			// a row's index or the result is null.
			itemCard = GetItemUniformCard(itemCode);
			break;

		case BaseItemCard.ITEM_TYPE.SHOES:
			itemCard = GetItemShoesCard(itemCode);
			break;

		case BaseItemCard.ITEM_TYPE.MASK:
			itemCard = GetItemMaskCard(itemCode);
			break;

		case BaseItemCard.ITEM_TYPE.FUNCTION:
			// FUNCTION and EXTEND_FUNCTION both resolve through the use-item table.
			itemCard = GetItemFunctionCard(itemCode);
			break;
		case BaseItemCard.ITEM_TYPE.EXTEND_FUNCTION:
			itemCard = GetItemFunctionCard(itemCode);
			break;
		case BaseItemCard.ITEM_TYPE.GOLD:
			// Gold, cash, ball point, social point and multi ticket ignore itemCode and return the
			// single shared card for their type.
			itemCard = GetItemGoldCard();
			break;

		case BaseItemCard.ITEM_TYPE.CASH:
			itemCard = GetItemCashCard();
			break;

		case BaseItemCard.ITEM_TYPE.BALL_POINT:
			itemCard = GetItemBallPointCard();
			break;

		case BaseItemCard.ITEM_TYPE.SOCIAL_POINT:
			itemCard = GetItemSocialPointCard();
			break;
		case BaseItemCard.ITEM_TYPE.MULTI_TICKET:
			itemCard = GetItemMultiTicketCard();
			break;
		case BaseItemCard.ITEM_TYPE.BOOST:
			itemCard = GetItemBoostCard(itemCode);
			break;
        case BaseItemCard.ITEM_TYPE.MASK_MATERIAL:
            // Mask materials are looked up by the code field that InitMaskMaterialTable used as
            // the key.
            itemCard = GetMaskMaterial(itemCode);
            break;  // 마스크재료
	}

	// A type not handled by the switch leaves itemCard null, as does a miss in any table lookup.
	return itemCard;
}

/// <summary>
/// 선수카드 팩 테이블
/// </summary>
private void InitPlayerCardPack()
{
	playerCardPackMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/PlayerPack", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				PlayerCardPack newData = new PlayerCardPack();
				newData.Serialize(reader);
				// Keyed by pack index, the pack ID that GetPlayerCardPack takes.
				playerCardPackMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/PlayerPack");
		}
	}
}

/// <summary>
/// 선수 팩 ID 로 카드팩 테이블 데이터 얻음
/// </summary>
public PlayerCardPack GetPlayerCardPack(int index)
{
	object newData = null;
	if (playerCardPackMap.TryGetValue(index, out newData))
	{
		return newData as PlayerCardPack;
	}

	return null;
}

/// <summary>
/// 유니폼 카드팩 테이블
/// </summary>
private void InitUniformCardPack()
{
	uniformCardPackMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/UniformPack", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				UniformCardPack newData = new UniformCardPack();
				newData.Serialize(reader);
				// Keyed by pack index, the ID passed to GetUniformCardPack.
				uniformCardPackMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/UniformPack");
		}
	}
}

/// <summary>
/// 유니폼 팩 ID로 카드팩 테이블 데이터 얻음
/// </summary>
public UniformCardPack GetUniformCardPack(int index)
{
	object newData = null;
	if (uniformCardPackMap.TryGetValue(index, out newData))
	{
		return newData as UniformCardPack;
	}

	return null;
}



/// <summary>
/// 매직박스 카드팩 테이블
/// </summary>
private void InitMagicBoxCardPack()
{
	magicBoxCardPackMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/MagicboxPack", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				MagicBoxCardPack newData = new MagicBoxCardPack();
				newData.Serialize(reader);
				// Keyed by pack index, the ID passed to GetMagicBoxCardPack.
				magicBoxCardPackMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/MagicboxPack");
		}
	}
}

/// <summary>
/// 매직박스 카드팩 팩 ID로 카드팩 테이블 데이터 얻음
/// </summary>
public MagicBoxCardPack GetMagicBoxCardPack(int index)
{
	object newData = null;
	if (magicBoxCardPackMap.TryGetValue(index, out newData))
	{
		return newData as MagicBoxCardPack;
	}

	return null;
}


/// <summary>
/// 유니폼 카드 테이블
/// </summary>
private void InitUniformCardTable()
{
	// The map and both grade lists are filled in the same pass, so they are cleared together.
	// Clearing only the map would leave the lists doubled on reload.
	itemUniformCardMap.Clear();
	itemUniformSpecialList.Clear();
	itemUniformRareList.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/UniformTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ItemUniformCard newData = new ItemUniformCard();
				newData.Serialize(reader);
				// Each colour field is scaled by 1/255 right after reading: a stored 255 becomes
				// 1.0 and 51 becomes 0.2. The scaling happens once per fresh object, so reloading
				// does not divide twice.
				newData.homeTop/= 255f;
				newData.homeBottom/= 255f;
				newData.homeKeeperTop/= 255f;
				newData.homeKeeperBottom/= 255f;
				newData.awayTop/= 255f;
				newData.awayBottom/= 255f;
				newData.awayKeeperTop/= 255f;
				newData.awayKeeperBottom/= 255f;
				newData.patternHomeTop/= 255f;
				newData.patternHomeBottom/= 255f;
				newData.patternHomeKeeperTop/= 255f;
				newData.patternHomeKeeperBottom/= 255f;
				newData.patternAwayTop/= 255f;
				newData.patternAwayBottom/= 255f;
				newData.patternAwayKeeperTop/= 255f;
				newData.patternAwayKeeperBottom/= 255f;
				itemUniformCardMap.Add(newData.index, newData);

                // Grade 1 uniforms also go into the special list and grade 2 uniforms into the
                // rare list, each in file order. Any other grade is reachable only through the
                // map.
                if (newData.grade == 1)
                {
	                itemUniformSpecialList.Add(newData);
                }
                else if (newData.grade == 2)
                {
	                itemUniformRareList.Add(newData);
                }
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/UniformTable");
		}
	}
}

/// <summary>
/// 유니폼 카드 얻기
/// </summary>
public ItemUniformCard GetItemUniformCard(int index)
{
	object newData = null;
	if (itemUniformCardMap.TryGetValue(index, out newData))
	{
		return newData as ItemUniformCard;
	}

	return null;
}

/// <summary>
/// 스파이크 카드 테이블
/// </summary>
private void InitItemShoesCard()
{
	itemShoesCardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/BootsTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ItemShoesCard newData = new ItemShoesCard();
				newData.Serialize(reader);
				// Keyed by index, which is also the item code that GetBaseItemCard passes for
				// SHOES.
				itemShoesCardMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/BootsTable");
		}
	}
}

/// <summary>
/// 스파이크 카드 얻기
/// </summary>
public ItemShoesCard GetItemShoesCard(int index)
{
	object newData = null;
	if (itemShoesCardMap.TryGetValue(index, out newData))
	{
		return newData as ItemShoesCard;
	}

	return null;
}

/// <summary>
/// 마스크 카드 테이블
/// </summary>
private void InitItemMaskCard()
{
	itemMaskCardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/MaskTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ItemMaskCard newData = new ItemMaskCard();
				newData.Serialize(reader);
				// Keyed by index, which is also the item code that GetBaseItemCard passes for
				// MASK.
				itemMaskCardMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/MaskTable");
		}
	}	
}

/// <summary>
/// 마스크 카드 얻기
/// </summary>
public ItemMaskCard GetItemMaskCard(int index)
{
	object newData = null;
	if (itemMaskCardMap.TryGetValue(index, out newData))
	{
		return newData as ItemMaskCard;
	}

	return null;
}

/// <summary>
/// 등급 변경 카드 테이블
/// </summary>
private void InitItemFunctionCard()
{
	itemFunctionCardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/UseitemTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ItemFunctionCard newData = new ItemFunctionCard();
				newData.Serialize(reader);
				// One map serves both FUNCTION and EXTEND_FUNCTION codes in GetBaseItemCard, and
				// IsGetTournamentItem also reads from it.
				itemFunctionCardMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/UseitemTable");
		}
	}
}

/// <summary>
/// 등급 변경 카드 얻기
/// </summary>
public ItemFunctionCard GetItemFunctionCard(int index)
{
	object newData = null;
	if (itemFunctionCardMap.TryGetValue(index, out newData))
	{
		return newData as ItemFunctionCard;
	}

	return null;
}

/// <summary>
/// Scans the item's howToGet_tournamentCupIndexArr and returns true at the first slot that is not
/// -1, so -1 marks an empty slot. For example, {-1, 3, -1} gives true, while an unknown item or an
/// array holding only -1 gives false.
/// </summary>
public bool IsGetTournamentItem(int itemIndex)
{
	ItemFunctionCard itemData = GetItemFunctionCard(itemIndex);

	if (itemData != null)
	{
		for (int i = 0; i < itemData.howToGet_tournamentCupIndexArr.Length; ++i)
		{
			if (itemData.howToGet_tournamentCupIndexArr[i] != -1)
				return true;
		}
	}			

	return false;
}

/// <summary>
/// 부스트 테이블
/// </summary>
private void InitItemBoostCard()
{
	itemBoostCardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/Boost", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ItemBoostCard newData = new ItemBoostCard();
				newData.Serialize(reader);
				// Keyed by index, matching the item code that GetBaseItemCard passes for BOOST.
				itemBoostCardMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/Boost");
		}
	}
}

/// <summary>
/// 부스트 얻기
/// </summary>
public ItemBoostCard GetItemBoostCard(int index)
{
	object newData = null;
	if (itemBoostCardMap.TryGetValue(index, out newData))
	{
		return newData as ItemBoostCard;
	}

	return null;
}

/// <summary>
/// 골드 획득량 변경 테이블 (마법,포지션,코칭스탭)
/// </summary>
void InitGoldTable()
{
	goldTableMap.Clear();	
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/GoldTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				GoldTable newData = new GoldTable();
				newData.Serialize(reader);
				// Keyed by index; the shown code has no link between this table and the virtual
				// gold card below.
				goldTableMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/GoldTable");
		}
	}
}

/// <summary>
/// 골드 획득량 변경 테이블 (마법,포지션,코칭스탭)
/// </summary>
public GoldTable GetGoldTable(int index)
{
	object newData = null;
	if (goldTableMap.TryGetValue(index, out newData))
	{
		return newData as GoldTable;
	}

	return null;
}

/// <summary>
/// 가상 골드 카드 
/// </summary>
/// <returns></returns>
public ItemGoldCard GetItemGoldCard()
{
	// The card is built on first request and reused afterwards. Every caller, including
	// GetBaseItemCard for gold codes, shares this one instance, so a change made by one caller is
	// seen by all.
	if (null == staticItemGoldCard)
	{
		staticItemGoldCard = new ItemGoldCard(500001);
	}
	return staticItemGoldCard;
}

/// <summary>
/// 가상 캐시 카드 
/// </summary>
/// <returns></returns>
public ItemCashCard GetItemCashCard()
{	
	// The cash card uses the same lazy single instance as the gold card.
	if (null == staticItemCashCard)
	{
		staticItemCashCard = new ItemCashCard(500002);
	}
	return staticItemCashCard;
}

/// <summary>
/// 가상 구슬 카드 
/// </summary>
/// <returns></returns>
public ItemBallPointCard GetItemBallPointCard()
{
	// The ball point card uses the same lazy single instance, shared by all callers.
	if (null == staticItemBallPointCard)
	{
		staticItemBallPointCard = new ItemBallPointCard(500003);
	}
	return staticItemBallPointCard;
}

/// <summary>
/// 가상 소셜포인트 카드
/// </summary>
/// <returns></returns>
public ItemSocialPointCard GetItemSocialPointCard()
{
	// The social point card uses the same lazy single instance, shared by all callers.
	if (null == staticItemSocialPointCard)
	{
		staticItemSocialPointCard = new ItemSocialPointCard(500004);
	}
	return staticItemSocialPointCard;
}

/// <summary>
/// 가상 멀티뽑기권 카드
/// </summary>
/// <returns></returns>
public ItemMultiTicketCard GetItemMultiTicketCard()
{
	// The multi ticket card uses the same lazy single instance, shared by all callers.
	if (null == staticItemMultiTicketCard)
	{
		staticItemMultiTicketCard = new ItemMultiTicketCard(500005);
	}
	return staticItemMultiTicketCard;
}

/// <summary>
/// 레벨업에 필요한 비용 (선수 노멀)
/// </summary>
void InitLevelupTable()
{
	levelupMap.Clear();	
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/LevelupTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				LevelupTable newData = new LevelupTable();
				newData.Serialize(reader);
				// Keyed by the record's index field while GetLevelupTable looks up by a grade
				// string, so index must hold exactly the grade text callers pass.
				levelupMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/LevelupTable");
		}
	}
}

public LevelupTable GetLevelupTable(string grade)
{
	object newData = null;
	if (levelupMap.TryGetValue(grade, out newData))
	{
		return newData as LevelupTable;
	}

	return null;
}

/// <summary>
/// 레벨업에 필요한 비용 (선수 엘리트)
/// </summary>
void InitLevelupExTable()
{
	levelupExMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/LevelupEXTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				LevelupExTable newData = new LevelupExTable();
				newData.Serialize(reader);
				// Keyed the same way as levelupMap: the index field must match the grade string
				// given to GetLevelupExTable.
				levelupExMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/LevelupEXTable");
		}
	}
}

public LevelupExTable GetLevelupExTable(string grade)
{
	object newData = null;
	if (levelupExMap.TryGetValue(grade, out newData))
	{
		return newData as LevelupExTable;
	}

	return null;
}

/// <summary>
/// 레벨업에 필요한 비용 index (선수 노멀)
/// </summary>
void InitLevelupIndexTable()
{
	levelupIndexMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/Levelupindex", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				LevelupIndexTable newData = new LevelupIndexTable();
				newData.Serialize(reader);
				// Keyed by index, looked up by grade string in GetLevelupIndexTable.
				levelupIndexMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/Levelupindex");
		}
	}
}

public LevelupIndexTable GetLevelupIndexTable(string grade)
{
	object newData = null;
	if (levelupIndexMap.TryGetValue(grade, out newData))
	{
		return newData as LevelupIndexTable;
	}

	return null;
}

/// <summary>
/// 레벨업에 필요한 비용 (선수 엘리트)
/// </summary>
void InitLevelupExIndexTable()
{
	levelupExIndexMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/LevelupEXindex", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				LevelupIndexExTable newData = new LevelupIndexExTable();
				newData.Serialize(reader);
				// Keyed by index, looked up by grade string in GetLevelupExIndexTable.
				levelupExIndexMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/LevelupEXindex");
		}
	}
}

public LevelupIndexExTable GetLevelupExIndexTable(string grade)
{
	object newData = null;
	if (levelupExIndexMap.TryGetValue(grade, out newData))
	{
		return newData as LevelupIndexExTable;
	}

	return null;
}

/// <summary>
/// 
/// 차지 테이블 (일반)
/// 
/// </summary>
void InitChargeTable()
{
	ChargeTableMap.Clear();	

	using (BinaryTableReader reader = new BinaryTableReader("DataTable/charge", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ChargeTable newData = new ChargeTable();
				newData.Serialize(reader);
				// Rows are keyed by their position in the file, 0 to count-1, not by a field.
				// GetChargeTable(index) therefore takes a row number, and reordering the file
				// changes what each number returns.
				ChargeTableMap.Add(i, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/charge");
		}
	}
}

public ChargeTable GetChargeTable(int index)
{
	object newData = null;
	if (ChargeTableMap.TryGetValue(index, out newData))
	{
		return newData as ChargeTable;
	}

	return null;
}

/// <summary>
/// 
/// 차지 테이블 (종류,순서)
/// 
/// </summary>
void InitChargeTable2()
{
	// Each old list is emptied before the map is cleared, so a caller still holding a list from
	// the previous load sees it empty rather than stale.
	foreach(List<object> table in ChargeTable2Map.Values)
	{
		table.Clear();	
	}
	ChargeTable2Map.Clear();

	using (BinaryTableReader reader = new BinaryTableReader("DataTable/charge2", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ChargeTable2 newData = new ChargeTable2();
				newData.Serialize(reader);

				List<object> tableList;

				// Rows are grouped by type, keeping file order within each group. For example,
				// rows of types 1, 2, 1 give type 1 the list [row 0, row 2] and type 2 the list
				// [row 1].
				if (ChargeTable2Map.TryGetValue(newData.type, out tableList))
				{
					tableList.Add(newData);
				}
				else
				{
					tableList = new List<object>();
					tableList.Add(newData);
					ChargeTable2Map.Add(newData.type, tableList);
				}
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/charge(Svr_charge2)");
		}
	}	
}

/// <summary>
/// Returns the index-th row of the given type, counting only rows of that type in file order. With
/// the rows above, (1, 1) gives row 2, while an unknown type or an index at or past the list's
/// length gives null.
/// </summary>
public ChargeTable2 GetChargeDataListTable(int type,int index)
{
	List<object> newData = null;	
	ChargeTable2 newData2 = null;
	if (ChargeTable2Map.TryGetValue(type, out newData))
	{
		if(index < newData.Count)
			return newData[index] as ChargeTable2;		
	}
	return newData2;
}

/// <summary>
/// 
/// 차지 테이블 (행운의 상자용)
/// 
/// </summary>
void InitChargeTable3()
{
	ChargeTable3Map.Clear();	

	using (BinaryTableReader reader = new BinaryTableReader("DataTable/charge3",true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ChargeTable3 newData = new ChargeTable3();
				newData.Serialize(reader);
				// Keyed by row number, like the general charge table.
				ChargeTable3Map.Add(i, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/ChargeTable3");
		}
	}
}

/// <summary>
/// This overload takes a row number, not a round.
/// </summary>
public ChargeTable3 GetLuckyBoxResetChargeTable(int index)
{
	object newData = null;
	if (ChargeTable3Map.TryGetValue(index, out newData))
	{
		return newData as ChargeTable3;
	}

	return null;
}

public ChargeTable3 GetLuckyBoxResetChargeTable(int round, int tryIndex)
{
	object tableData = null;
	

	// The scan visits keys 0 to Count-1, which covers every row because InitChargeTable3 used
	// contiguous row numbers as keys. The first row matching both round and tryIndex is returned,
	// and no match gives null.
	for (int i=0; i < ChargeTable3Map.Count; i++)
	{
		
		if (ChargeTable3Map.TryGetValue(i, out tableData))
		{
			ChargeTable3 tempData = tableData as ChargeTable3;

			if (tempData.round == round && tempData.tryIndex == tryIndex)
			{
				return tempData;
			}
		}
	}

	return null;	
}

/// <summary>
/// 
/// 차지 테이블 (뽑기 차수별 비용)
/// 
/// </summary>
void InitChargeTable4()
{
	ChargeTable4Map.Clear();	

	using (BinaryTableReader reader = new BinaryTableReader("DataTable/charge4", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ChargeTable4 newData = new ChargeTable4();
				newData.Serialize(reader);
				// Keyed by row number so that GetCostbyTryRoundTable can walk the rows in file
				// order.
				ChargeTable4Map.Add(i, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/ChargeTable4");
		}
	}
}


public ChargeTable4 GetCostbyTryRoundTable(int round, int tryIndex)
{
	object tableData = null;
	

	// This is the same linear scan over row-number keys as the lucky-box lookup; the first row
	// matching round and tryIndex is returned.
	for (int i=0; i < ChargeTable4Map.Count; i++)
	{
		
		if (ChargeTable4Map.TryGetValue(i, out tableData))
		{
			ChargeTable4 tempData = tableData as ChargeTable4;

			if (tempData.round == round && tempData.tryIndex == tryIndex)
			{
				return tempData;
			}
		}
	}

	return null;	
}




    void InitMaskMaterialTable()  // 마스크재료
    {
        MaskMaterialMap.Clear();
        using (BinaryTableReader reader = new BinaryTableReader("DataTable/MaskmaterialTable", true))
        {
            if (reader.valid)
            {
                int count = reader.reader.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    ItemMaskMaterial newData = new ItemMaskMaterial();
                    newData.Serialize(reader);
                    // Keyed by the code field, not by an index, which matches the item code
                    // GetBaseItemCard passes for MASK_MATERIAL.
                    MaskMaterialMap.Add(newData.code, newData);
                }
            }
            else
            {
                Debug.Log("ERROR - cannot load DataTable/MaskmaterialTable");
            }
        }
    }

    public ItemMaskMaterial GetMaskMaterial(int index)
    {
        object newData = null;
        if (MaskMaterialMap.TryGetValue(index, out newData))
        {
            return newData as ItemMaskMaterial;
        }

        return null;
    }



/// <summary>
/// 튜토리얼 테이블
/// </summary>
private void InitTutorialTable()
{
	TutorialTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/Tutorial", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				TutorialTable	newData	= new TutorialTable();
				newData.Serialize(reader);


				Dictionary<int, List<TutorialTable>>	sceneDic;
				List<TutorialTable>						cutList;


				// Rows are filed two levels deep, by category then by scene, and each level is
				// created on first use. A scene's list therefore holds its cuts in file order.
				if (TutorialTableMap.TryGetValue(newData.category, out sceneDic) == false)
				{
					sceneDic	= new Dictionary<int, List<TutorialTable>>();

					TutorialTableMap.Add(newData.category, sceneDic);
				}

				if (sceneDic.TryGetValue(newData.scene, out cutList) == false)
				{
					cutList	= new List<TutorialTable>();

					sceneDic.Add(newData.scene, cutList);
				}

				// A later row whose cut number already exists in its scene is dropped with a
				// warning, so the first row read keeps that cut. Exists scans the whole list, so
				// each insert costs time in proportion to the scene's size.
				if (cutList.Exists(data => data.cut == newData.cut) == false)
				{
					cutList.Add(newData);
				}
				else
				{
					Debug.LogWarning("컷 번호가 중복된 컷이 있습니다 - tittle:" + newData.category + ", scene:" + newData.scene + ", cut:" + newData.cut);
				}
			}
		}
		else
		{
			// Uses LogError, unlike most other loaders, so a missing tutorial table shows as an
			// error.
			Debug.LogError("ERROR - cannot load DataTable/Tutorial");
		}
	}
}

/// <summary>
/// 튜토리얼 보상 테이블
/// </summary>
private void InitTutorialRewardTable()
{
	tutorialRewardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/TutorialReward", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				TutorialReward newData = new TutorialReward();
				newData.Serialize(reader);
				// Keyed by the no field, which is the index GetTutorialReward expects.
				tutorialRewardMap.Add(newData.no, newData);
			}
		}
		else
		{
			Debug.LogError("ERROR - cannot load DataTable/TutorialReward");
		}
	}
}

/// <summary>
/// 튜토리얼 보상 테이블 얻기
/// </summary>
public TutorialReward GetTutorialReward(int index)
{
	object newData = null;
	if (tutorialRewardMap.TryGetValue(index, out newData))
	{
		return newData as TutorialReward;
	}

	return null;
}

/// <summary>
/// 구매 이벤트
/// </summary>
private void InitBuyEvent1Table()
{
	buyEvent1Map.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/BuyEventTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				BuyEvent1 newData = new BuyEvent1();
				newData.Serialize(reader);
				// Keyed by index, the value GetBuyEvent1Table takes.
				buyEvent1Map.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/BuyEventTable");
		}
	}
}

public BuyEvent1 GetBuyEvent1Table(int index)
{
	object newData = null;
	if (buyEvent1Map.TryGetValue(index, out newData))
	{
		return newData as BuyEvent1;
	}

	return null;
}

/// <summary>
/// 콜라보 시간 레벨별 종목 보상 테이블
/// </summary>
void InitCollaboAnimationReward()
{
	collaboAnimationRewardMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/CollaboAnimationReward", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				CollaboAnimationReward newData = new CollaboAnimationReward();
				newData.Serialize(reader);
				// Keyed by index; each index must be unique in the file.
				collaboAnimationRewardMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/CollaboAnimationReward");
		}
	}
}

/// <summary>
/// 콜라보 스쿼드 테이블
/// </summary>
void InitCollaboTeamTable()
{
	collaboTeamTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/CollaboTeamTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				CollaboTeamTable newData = new CollaboTeamTable();
				newData.Serialize(reader);
				// Keyed by index, the value GetCollaboTeamTable takes.
				collaboTeamTableMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/CollaboTeamTable");
		}
	}
}

public CollaboTeamTable GetCollaboTeamTable(int index)
{
	object newData;
	if (collaboTeamTableMap.TryGetValue(index, out newData))
	{
		return newData as CollaboTeamTable;
	}

	return null;
}

/// <summary>
/// 월정액 출석이벤트
/// </summary>
private void InitMonthlyAttendanceRewardTable()
{
	monthlyAttendanceRewardTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/MonthlyAttendanceRewardTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				MonthlyAttendanceRewardTable newData = new MonthlyAttendanceRewardTable();
				newData.Serialize(reader);
				// Keyed by day, so the file holds one reward row per day number, and
				// GetMonthlyAttendanceRewardTable takes that day.
				monthlyAttendanceRewardTableMap.Add(newData.day, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/MonthlyAttendanceRewardTable");
		}
	}
}
public MonthlyAttendanceRewardTable GetMonthlyAttendanceRewardTable(int day)
{
	object newData = null;
	if (monthlyAttendanceRewardTableMap.TryGetValue(day, out newData))
	{
		return newData as MonthlyAttendanceRewardTable;
	}

	return null;
}

/// <summary>
/// 시간 이벤트
/// </summary>
private void InitRewardViewTable()
{
	rewardViewTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/RewardViewTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				RewardViewTable newData = new RewardViewTable();
				newData.Serialize(reader);
				// Keyed by type, so each type has one row and GetRewardViewTable looks it up by
				// that type.
				rewardViewTableMap.Add(newData.type, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/RewardViewTable");
		}
	}
}
public RewardViewTable GetRewardViewTable(int type)
{
	object newData = null;
	if (rewardViewTableMap.TryGetValue(type, out newData))
	{
		return newData as RewardViewTable;
	}

	return null;
}

/// <summary>
/// 상점에 보이는 유저 구매내역 table
/// </summary>
private void InitShopCommentTable()
{
	shopCommentMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/ShopCommentTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ShopCommentTable newData = new ShopCommentTable();
				newData.Serialize(reader);
				// Keyed by shop_page, one comment row per page, which is the page number
				// GetShopCommentTable takes.
				shopCommentMap.Add(newData.shop_page, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/ShopCommentTable");
		}
	}
}
public ShopCommentTable GetShopCommentTable(int page)
{
	object newData = null;
	if (shopCommentMap.TryGetValue(page, out newData))
	{
		return newData as ShopCommentTable;
	}

	return null;
}

private void InitResetChargeTable()
{
	ResetChargeTableMap.Clear();

	using (BinaryTableReader reader = new BinaryTableReader("DataTable/resetcharge", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				ResetChargeTable newData = new ResetChargeTable();
				newData.Serialize(reader);
				// Keyed by row number in file order, like the charge tables.
				ResetChargeTableMap.Add(i, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/resetcharge");
		}
	}
}

public ResetChargeTable GetResetChargeTable(int index)
{
	return null;
}

public ResetChargeTable GetResetChargeTable(int grade, int year)
{
	return null;
}

/// <summary>
/// VIP 버프 테이블
/// </summary>
private void InitVIPbuffTable()
{
	VIPbuffTableMap.Clear();
	using (BinaryTableReader reader = new BinaryTableReader("DataTable/VIPbuffTable", true))
	{
		if (reader.valid)
		{
			int count = reader.reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				VIPbuffTable newData = new VIPbuffTable();
				newData.Serialize(reader);
				// Keyed by index, the value GetVIPbuffTableData takes; a missing index or a failed
				// load gives null.
				VIPbuffTableMap.Add(newData.index, newData);
			}
		}
		else
		{
			Debug.Log("ERROR - cannot load DataTable/VIPbuffTable");
		}
	}
}

public VIPbuffTable GetVIPbuffTableData(int index)
{
	object newData = null;
	if (VIPbuffTableMap.TryGetValue(index, out newData))
	{
		return newData as VIPbuffTable;
	}

	return null;
}
}
