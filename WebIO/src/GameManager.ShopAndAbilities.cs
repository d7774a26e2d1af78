/*
 * Handles the shop, team-strength and lobby work on the shared GameManager instance: it applies
 * purchase results to owned cards, items and limits, resolves shop card views and pay icons,
 * scores a lineup, and layers equipment and set effects onto the 11 match players. It also runs
 * the mask level-up request, counts owned players per nation and club for missions, and routes
 * supercup entry. GetOrganizationChart calls GetPlayerPositionMatchingRate for each slot, and
 * SetGamePlayerOrganizationChart writes its result into the same gamePlayMyTeamCardList or
 * gamePlayEnemyTeamCardList arrays that SetPlayerCardsAbility clears and then fills.
 * CheckMaskLevelup parks its caller's callback in maskLevelupCallBack, and NetCombineMaskResult
 * hands the server result to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Define;

/// <summary>
/// 메인 루틴
/// </summary>
public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Reorders the list in place by win points, then goal difference, then goals scored, then
	/// fewest goals conceded. Lists that are null or empty are left unchanged.
	/// </summary>
	public void SortSingleLeagueRank(ref List<SINGLE_TEAM_RECORD> rankingList)
	{
		if (rankingList == null || rankingList.Count <= 0)
			return;
		// 포인트로 소팅하되
		// 포인트 같으면 골득실로
		// 골득실 같으면 득점으로
		// 득점 같으면 실점이 적은 팀이 위로
		List<SINGLE_TEAM_RECORD> sortingList = rankingList;

		SINGLE_TEAM_RECORD temp = new SINGLE_TEAM_RECORD();
		for (int i = 0; i < rankingList.Count - 1; i++)
		{
			// Selection pass: temp holds the best team found so far from i onward and minIndex
			// holds its position. Each later entry is compared with that running best, not with
			// the entry at i.
			int minIndex = i;
			temp = rankingList[i];

			for (int k = i + 1; k < rankingList.Count; k++)
			{
				bool swap = false;
				// Each tie-break is checked only when every earlier key is equal. For example, two
				// teams on 10 points with goal difference +3 are then ordered by goals scored.
				if (temp.m_tMatchRecord.m_nWinPoint < sortingList[k].m_tMatchRecord.m_nWinPoint)
				{
					swap = true;
				}
				else if (temp.m_tMatchRecord.m_nWinPoint == sortingList[k].m_tMatchRecord.m_nWinPoint && 
					(temp.m_nScore - temp.m_nLosePoint) < (sortingList[k].m_nScore - sortingList[k].m_nLosePoint))
				{
					swap = true;
				}
				else if (temp.m_tMatchRecord.m_nWinPoint == sortingList[k].m_tMatchRecord.m_nWinPoint &&
					(temp.m_nScore - temp.m_nLosePoint) == (sortingList[k].m_nScore - sortingList[k].m_nLosePoint) &&
					temp.m_nScore < sortingList[k].m_nScore)
				{
					swap = true;
				}
				else if (temp.m_tMatchRecord.m_nWinPoint == sortingList[k].m_tMatchRecord.m_nWinPoint &&
					(temp.m_nScore - temp.m_nLosePoint) == (sortingList[k].m_nScore - sortingList[k].m_nLosePoint) &&
					temp.m_nScore == sortingList[k].m_nScore &&
					temp.m_nLosePoint > sortingList[k].m_nLosePoint)
				{
					swap = true;
				}

				if (swap)
				{
					temp = sortingList[k];
					minIndex = k;
				}
			}
			// 스왑
			rankingList.RemoveAt(minIndex);
			rankingList.Insert(minIndex, rankingList[i]);
			rankingList.RemoveAt(i);
			rankingList.Insert(i, temp);
		}
	}
	/// <summary>
	/// Keeps a copy of the purchased entries in shop_BuyingItemList, then applies each entry to
	/// local state. An entry with a nonzero player-card code is treated as a card; any other entry
	/// is handled as an item card.
	/// </summary>
	public void CardShop_BuyingResult(List<BUY_ITEM_INFO> itemList)
	{
		shop_BuyingItemList.Clear();
		shop_BuyingItemList.AddRange(itemList);

		foreach (BUY_ITEM_INFO item in itemList)
		{
			int itemType = -1;
			if (item.m_tPlayerCard.m_tBaseCard.m_nCode != 0)
			{
				itemType = CardType.GetCardType(item.m_tPlayerCard.m_tBaseCard.m_nCode);

				// Card purchases record the number of entries in the list, while item purchases
				// record the item's remaining count. Because this runs for every entry, the last
				// entry sets the value that remains.
				Instance.nShopBuyItemCount = itemList.Count;

				switch (itemType)
				{
					case (int)Cha.Define.ciPRODUCT_TYPE.PLAYER: // 카드
					{
							// The new card is created from its unique ID and code, and the
							// purchased stats are then copied onto it so the local copy matches
							// the server's card.
							PlayerInfo temp = Instance.AddNewMyPlayerCard(item.m_tPlayerCard.m_tBaseCard.m_nUniqueID, item.m_tPlayerCard.m_tBaseCard.m_nCode);
							temp.activePotentialIndex = item.m_tPlayerCard.m_nActivePotentialIdx;
							temp.condition = item.m_tPlayerCard.m_nCondition;
							temp.exp = item.m_tPlayerCard.m_nExp;
							temp.level = item.m_tPlayerCard.m_nLevel;
							temp.slotIndex = item.m_tPlayerCard.m_nSlot;

							FenretoLogManager.Instance.GetPlayerCard(1, item.m_tPlayerCard.m_tBaseCard.m_nUniqueID); // 선수 카드 획득 로그.

							MissionManager.Instance.BuyPlayerCard();
						}
						break;
					case ((int)Cha.Define.ciPRODUCT_TYPE.MANAGER): // 매니저
					{
							Instance.AddNewMyManagerCard(item.m_tPlayerCard.m_tBaseCard.m_nUniqueID, item.m_tPlayerCard.m_tBaseCard.m_nCode);
							FenretoLogManager.Instance.GetPlayerCard(1, item.m_tPlayerCard.m_tBaseCard.m_nUniqueID); // 매니저 카드 획득 로그.
					}
						break;

					default:
						break;
				}
			}
			else
			{
				itemType = CardType.GetCardType(item.m_tItemCard.m_nCode);

				Instance.nShopBuyItemCount = item.m_tItemCard.m_nRemainCount;

				switch (itemType)
				{
					case ((int)Cha.Define.ciPRODUCT_TYPE.COMMON_CONSUMABLE):
					case ((int)Cha.Define.ciPRODUCT_TYPE.CLUB):
					case ((int)Cha.Define.ciPRODUCT_TYPE.UNIFORM):
					case ((int)Cha.Define.ciPRODUCT_TYPE.SHOES):
					case ((int)Cha.Define.ciPRODUCT_TYPE.SHOP_ETC_EQUIP):
					case ((int)Cha.Define.ciPRODUCT_TYPE.MASK):
					case ((int)Cha.Define.ciPRODUCT_TYPE.MASK_MATERIAL):
					{
							Instance.AddNewMyItemCard(item.m_tItemCard.m_nCode, item.m_tItemCard.m_nRemainCount);
					}
						break;

					// Currency product types change no local inventory here.
					case ((int)Cha.Define.ciPRODUCT_TYPE.GOLD_MONEY):
					case ((int)Cha.Define.ciPRODUCT_TYPE.CASH):
					case ((int)Cha.Define.ciPRODUCT_TYPE.CHAGUBALL):
					case ((int)Cha.Define.ciPRODUCT_TYPE.SOCIALPOINT):
						break;
					case ((int)Cha.Define.ciPRODUCT_TYPE.LIMIT_SLOT):
					{
						// Slot and cost purchases apply only when the remaining count is positive.
						// Each cost code adds the same amount to both myLimitCost and
						// myBuyCostCount, so one code adds 1, another 3, and so on.
						if (item.m_tItemCard.m_nRemainCount > 0)
						{
								// 코스팅 퓨즈 충전
								if (item.m_tItemCard.m_nCode == 700002)
								{
									Instance.myLimitCost.v ++;
									Instance.myBuyCostCount.v ++;
								}
								else if(item.m_tItemCard.m_nCode == 700004)
								{
									Instance.myLimitCost.v += 3;
									Instance.myBuyCostCount.v += 3;
								}
								else if(item.m_tItemCard.m_nCode == 700005)
								{
									Instance.myLimitCost.v += 5;
									Instance.myBuyCostCount.v += 5;
								}
								else if(item.m_tItemCard.m_nCode == 700006)
								{
									Instance.myLimitCost.v += 10;
									Instance.myBuyCostCount.v += 10;
								}
								// 플레이어 슬롯
								else if (item.m_tItemCard.m_nCode == 700001)
								{
									// Both slot codes widen their limit by MAX_INGAME_FRIENDS for
									// each purchase.
									Instance.myLimitPlayerSlot.v += MAX_INGAME_FRIENDS;
								}
								// 아이템 슬롯
								else if (item.m_tItemCard.m_nCode == 700003)
								{
									Instance.myLimitItemSlot.v += MAX_INGAME_FRIENDS;
								}
						}
					}
						break;

					default:
						break;
				}

				// Separate switch so the uniform and shoes mission hooks run after the item is
				// already added to inventory.
				switch (itemType)
				{
					case (int)Cha.Define.ciPRODUCT_TYPE.UNIFORM:
						MissionManager.Instance.BuyUniformCard();
						break;
					case (int)Cha.Define.ciPRODUCT_TYPE.SHOES:
						MissionManager.Instance.BuyShoesCard();
						break;
				}
			}
			// Like the count above, the last entry in the list decides the type that remains.
			Instance.nShopBuyItemType = itemType;
		}
	}

	public void SetInactiveOther_ShopCard()
	{
		List<int> cardList = new List<int>();
		switch (Instance.nShopSelected_Tab)
		{
			case Shop_Item_Type.Player_Pack:
				cardList = Instance.shop_PlayerCardList;
				break;
			case Shop_Item_Type.Equipment_Pack:
				cardList = Instance.shop_EquipmentCardList;
				break;
			case Shop_Item_Type.Etc_Pack:
				cardList = Instance.shop_ItemCardList;
				break;
			case Shop_Item_Type.Gold:
				cardList = Instance.shop_GoldCardList;
				break;
			case Shop_Item_Type.ChaguBall:
				cardList = Instance.shop_ChaguballCardList;
				break;
			case Shop_Item_Type.Whistle:
				cardList = Instance.shop_WhistleCardList;
				break;
			case Shop_Item_Type.Mileage:
				cardList = Instance.shop_MileageCardList;
				break;
		}
	}
	/// <summary>
	/// Maps a payment type to a sprite name. SYSTEM_GIFT shares the social-point heart icon, and
	/// any unlisted type falls back to the chaguball icon. Formatting with "{0}" yields the literal
	/// unchanged.
	/// </summary>
	public string GetPayTypeImage(Shop.PAY_TYPE nPayType)
	{
		string strImageName = null;

		switch (nPayType)
		{
			case Shop.PAY_TYPE.GOLD:
				strImageName = string.Format("{0}", "Market02_Market_GoldIcon");
				break;
			case Shop.PAY_TYPE.CHAGUBALL:
				strImageName = string.Format("{0}", "Market02_Market_Chaguball");
				break;
			case Shop.PAY_TYPE.REAL_CASH:
				strImageName = string.Format("{0}", "dollar_icon");
				break;

			case Shop.PAY_TYPE.SOCIAL_POINT:
				strImageName = string.Format("{0}", "Market02_Market_HeartIcon");
				break;

			case Shop.PAY_TYPE.MILEAGE:
				strImageName = string.Format("{0}", "Market02_VIP_PointIcon");
				break;

			case Shop.PAY_TYPE.SYSTEM_GIFT:
				strImageName = string.Format("{0}", "Market02_Market_HeartIcon");
				break;
			default:
				strImageName = string.Format("{0}", "Market02_Market_Chaguball");
				break;
		}
		return strImageName;
	}

	public void AddShopCardItemList(CardItem item)
	{
		shopCardItemList.Add(item);
	}
	public void ResetShopCardItemList()
	{
		shopCardItemList.Clear();
	}
	/// <summary>
	/// Linear search by subItem.index that returns the first match, or null when no shop card
	/// carries that index.
	/// </summary>
	public CardItem GetShopCardItemList(int nIndex)
	{
		foreach (CardItem item in shopCardItemList)
		{
			if (item.subItem.index == nIndex)
				return item;
		}
		return null;
	}
	public CardItem GetShopGroupFirstItemList(int viewType)
	{
		// Groups are hundreds of viewType, so for example 305 and 399 both fall in group 3. A
		// viewType below 100 gives group 0 and returns null at once.
		int group = viewType / 100;   
		if(group == 0)
			return null;

		foreach (CardItem item in shopCardItemList) 
		{
			if (item.subItem.viewType / 100 == group)
				return item;
		}   
		return null;
	}

	public void SetCheckBox_ShopCardItemList(int exceptIndex)
	{
		// Unchecks every shop card except the one whose index equals exceptIndex. Passing an index
		// that no card has unchecks them all.
		foreach (CardItem item in shopCardItemList)
		{
			if (item.subItem.index == exceptIndex)
				continue;

			item.SetCheckBox(false);
		}
	}

	/// <summary>
	/// Branches are tested in order. On tabs ordered before Gold, showName 0 gives ITEM_NO_NAME and
	/// 1 gives ITEM_NO_PRICE. The Mileage branch is reached only when Mileage is not ordered before
	/// Gold. Any other combination below Gold returns 0.
	/// </summary>
	public int GetCardItemObjectType(int showName)
	{
		int objectType = 0;
		if (showName == 0 && (int)Instance.nShopSelected_Tab < (int)Shop_Item_Type.Gold)
		{
			objectType = (int)CardItem_Type.ITEM_NO_NAME;
		}
		else if (showName == 1 && (int)Instance.nShopSelected_Tab < (int)Shop_Item_Type.Gold)
		{
			objectType = (int)CardItem_Type.ITEM_NO_PRICE;
		}
        else if (showName == 1 && Instance.nShopSelected_Tab == Shop_Item_Type.Mileage)
        {
            objectType = (int)CardItem_Type.ITEM_NO_PRICE_SHOW_REMAIN_COUNT;
        }
		else if ((int)Instance.nShopSelected_Tab >= (int)Shop_Item_Type.Gold)
		{
			objectType = (int)CardItem_Type.ITEM_FULL;
		}
		
		return objectType;
	}

	/// <summary>
	/// The target tab is stored before EnterShop runs, so it is already in place during shop entry.
	/// </summary>
	public void Go_ShopDirect(Shop_Item_Type type)
	{
		Instance.nGoShopDirect = type;
		Instance.EnterShop();
	}
	public void UpdateEnemyTactics(int enemyTacticsType)
	{
	}

	public void UpdateCurrentTactics()
	{
	}

	public void SetTacticsManagerType(int setType)
	{
		SetTaticsType(setType);
		UpdateCurrentTactics();
	}

	public void SetTaticsType(int _value)
	{
	}

	public int GetTacticsType()
	{
		return taticsType;
	}

	/// <summary>
	/// True only while a tutorial is running and its category is one of the seven gameplay
	/// categories listed; every other category, or no tutorial, gives false.
	/// </summary>
	public bool IsTutorialForGamePlay()
	{
		bool isTutorialPlay = false;
		if (TutorialManager.Instance.isRunning())
		{
			Tutorial.Category tutorialCategory = Tutorial.Instance.category;

			isTutorialPlay = (tutorialCategory == Tutorial.Category.INTRO ||
				 tutorialCategory == Tutorial.Category.BATTLE_LEAGUE ||
				 tutorialCategory == Tutorial.Category.TOUCH_CONTROL ||
				 tutorialCategory == Tutorial.Category.PASS ||
				 tutorialCategory == Tutorial.Category.CROSS ||
				 tutorialCategory == Tutorial.Category.INTRO2 ||
				 tutorialCategory == Tutorial.Category.BATTLE_LEAGUE2);
		}
		return isTutorialPlay;
	}

	// 포메이션에서의 현재 위치가 선수 디폴트 포지션과 얼마나 잘 맞는지 확인.
	// 리턴 값은 0~1 사이의 float.. 1에 가까울수록 포지션이 맞다.
	public float GetPlayerPositionMatchingRate(int cardCode, int cardSlotIndex, int formation)
	{
		// Without a table row for the card code the result is 0. The formation slot's position
		// comes from the first formationMap entry whose formation and playerIndex match.
		PlayerCard p = GetPlayerCardTable(cardCode);

		if (p != null)
		{
			string formationPosition = string.Empty;

			foreach (KeyValuePair<int, System.Object> pair in formationMap)
			{
				Formation formationTable = pair.Value as Formation;
				if (formationTable.formation == formation
					&&
					formationTable.playerIndex == cardSlotIndex)
				{
					formationPosition = formationTable.position;
					break;
				}
			}

			// Rows are the card's own position and columns are the slot's position, in posType
			// order. For example, a CF card in a CB slot gives row 0, column 5, which is 0.6. Any
			// mismatch involving a goalkeeper gives 0.1.
			float[,] rateTable =
			{
						//CF		WF		WM		CM		WB		CB		GK
						{1f,	0.9f,	0.8f,	0.8f,	0.6f,	0.6f,	0.1f},	//CF
						{0.9f,	1f,		0.8f,	0.8f,	0.6f,	0.6f,	0.1f},	//WF
						{0.8f,	0.8f,	1f,		0.9f,	0.6f,	0.6f,	0.1f},	//WM
						{0.8f,	0.8f,	0.9f,	1f,		0.6f,	0.6f,	0.1f},	//CM
						{0.6f,	0.6f,	0.8f,	0.8f,	1f,		0.9f,	0.1f},	//WB
						{0.6f,	0.6f,	0.8f,	0.8f,	0.9f,	1f,		0.1f},	//CB
						{0.1f,	0.1f,	0.1f,	0.1f,	0.1f,	0.1f,	1f}		//GK
			};

			string[] posType = { "CF", "WF", "WM", "CM", "WB", "CB", "GK" };

			int cardPosIndex = -1;
			int formationPosIndex = -1;

			for (int i = 0; i < 7; i++)
			{
				if (posType[i].CompareTo(p.position) == 0)
				{
					cardPosIndex = i;
				}
				if (posType[i].CompareTo(formationPosition) == 0)
				{
					formationPosIndex = i;
				}
			}

			// If either position string is not one of the seven codes, including a slot not found
			// in formationMap, the lowest rate 0.1 is returned instead of indexing the table.
			if (cardPosIndex < 0 || formationPosIndex < 0)
			{
				return 0.1f;
			}

			return rateTable[cardPosIndex, formationPosIndex];
		}

		return 0f;
	}

	// formationIndex : 포메이션의 인덱스(105, 209)
	// playerList : 포메이션이 보여주고 있는 11개의 카드리스트
	public float GetOrganizationChart(int formationIndex, int[] playerList)
	{
		// Returns 0 unless all 11 slots resolve to table cards and every slot has a formation row.
		// Otherwise the result is 50, plus link bonuses, minus 5 for each full point of position
		// mismatch.
		if (playerList.Length < 11)
			return 0;

		Dictionary<int, int> chemistryCheckList = new Dictionary<int, int>();

		PlayerCard[] cards = new PlayerCard[11];
		for (int i = 0; i < 11; i++)
		{
			// 지원 선수 화학 계산 추가
			if (Instance.GetCurrentGameScene() == GameScene.SPECIAL_MODE_1 && specialModeSubstitued_PlayerIndex.v > -1)
			{
				if(specialModeSubstitued_PlayerIndex.v == i)
				{
					cards[i] = GetPlayerCardTable(specialModeLoaned_FriendPlayerCode.v);
				}
				else
				{
					cards[i] = GetPlayerCardTable(playerList[i]);
				}
			}
			else
			{
				cards[i] = GetPlayerCardTable(playerList[i]);
			}

			if (cards[i] == null)
				return 0;
		}

		float composition = 0;   // 구성
		float adaptationRate = 0;   // 적응도

		for (int i = 0; i < 11; i++)
		{
			// Formation rows are keyed by formation index times 100 plus slot. For example,
			// formation 105 uses keys 10500 through 10510.
			Formation formation = Instance.GetFormationTable((formationIndex * 100) + i);
			if (formation == null)
				return 0;

			// chemistryBase splits 50 points over the slot's chemistryCount links. With 4 links
			// each is worth 12.5, so a matching club and nation adds 12.5 and a single match adds
			// 6.25.
			float chemistryBase = 50.0f / (float)formation.chemistryCount;
			for (int j = 0; j < formation.chemistry.Length; j++)
			{
				if (formation.chemistry[j] < 0)
					continue;

				int chemistryKey = 0;

				// The key puts the lower slot first, so the link from 3 to 7 and the link from 7
				// to 3 both map to 307. The dictionary then scores each pair only once.
				if (i < formation.chemistry[j])
				{
					chemistryKey = (i * 100) + formation.chemistry[j];
				}
				else
				{
					chemistryKey = (formation.chemistry[j] * 100) + i;
				}

				int chemistryConut = 0;
				if (chemistryCheckList.TryGetValue(chemistryKey, out chemistryConut)) // 이미 연계평가한 부분이면 넘어감
				{
					continue;
				}
				chemistryCheckList.Add(chemistryKey, 0);

				int pureIndex = i;
				// The clamp keeps the partner index inside the 11-card array; negative entries
				// were already skipped above.
				int chemistryIndex = Mathf.Clamp(formation.chemistry[j], 0, 10);
				if (cards[pureIndex].set_club_code == cards[chemistryIndex].set_club_code
					&&
					cards[pureIndex].set_nation_code == cards[chemistryIndex].set_nation_code)
				{
					composition += chemistryBase;
					// 클럽o, 국가o
				}
				else if (cards[pureIndex].set_club_code != cards[chemistryIndex].set_club_code
					&&
					cards[pureIndex].set_nation_code == cards[chemistryIndex].set_nation_code)
				{
					composition += chemistryBase * 0.5f;
					// 클럽x, 국가o
				}
				else if (cards[pureIndex].set_club_code == cards[chemistryIndex].set_club_code
					&&
					cards[pureIndex].set_nation_code != cards[chemistryIndex].set_nation_code)
				{
					composition += chemistryBase * 0.5f;
					// 클럽o, 국가x
				}
				else if (cards[pureIndex].set_club_code != cards[chemistryIndex].set_club_code
					&&
					cards[pureIndex].set_nation_code != cards[chemistryIndex].set_nation_code)
				{
					// With no shared club or nation, the highest grade found on either card
					// decides the fraction, from 0.45 for grade 9 down to 0.3 for grades 3 and 4.
					// Other grades add nothing.
					if (cards[pureIndex].grade == 9 ||
						cards[chemistryIndex].grade == 9)
					{
						composition += chemistryBase * 0.45f;
					}
					else if (cards[pureIndex].grade == 7 ||
						cards[chemistryIndex].grade == 7 ||
						cards[pureIndex].grade == 8 ||
						cards[chemistryIndex].grade == 8)
					{
						composition += chemistryBase * 0.4f;
					}
					else if (cards[pureIndex].grade == 5 ||
						cards[chemistryIndex].grade == 5 ||
						cards[pureIndex].grade == 6 ||
						cards[chemistryIndex].grade == 6)
					{
						composition += chemistryBase * 0.35f;
					}
					else if (cards[pureIndex].grade == 3 ||
						cards[chemistryIndex].grade == 3 ||
						cards[pureIndex].grade == 4 ||
						cards[chemistryIndex].grade == 4)
					{
						composition += chemistryBase * 0.3f;
					}

					// 클럽x, 국가x
				}
			}

			// 적응도    ~ 테이블과 비교
			adaptationRate += (1f - GetPlayerPositionMatchingRate(playerList[i], i, formationIndex));
		}

		// A result above 100, meaning more than 50 over the base, is only logged; the value is
		// still returned unchanged.
		if (composition - (adaptationRate * 5) > 50.0f)
		{
			Debug.Log("GetOrganizationChart Error   " + composition + "," + adaptationRate);
		}

		return 50 + composition - (adaptationRate * 5);
	}

	public void SetGamePlayerOrganizationChart(bool bMyTeam)
	{
		// Builds the 11 table card indices from the chosen side's players and formation. The chart
		// is then scaled down tenfold into the pass and press success fields, so a chart of 60
		// sets both to 6.
		int[] playerList = new int[11];

		PlayerInfo[] gamePlayerMyList = null;
		int targetFormation = 0;
		if (bMyTeam)
		{
			gamePlayerMyList = gamePlayMyTeamCardList;
			targetFormation = myTeamFormation.v;
		}
		else
		{
			gamePlayerMyList = gamePlayEnemyTeamCardList;
			targetFormation = enemyTeamFormation.v;
		}

		for (int i = 0; i < 11; i++)
		{
			playerList[i] = gamePlayerMyList[i].tableOriginCardInfo.index;
		}

		float chart = GetOrganizationChart(targetFormation, playerList);
		for (int i = 0; i < 11; i++)
		{
			//새로운 값에 의한 어빌리티 값
			gamePlayerMyList[i].organizationChartPassSuccess = chart * 0.1f;
			gamePlayerMyList[i].organizationChartPressSuccess = chart * 0.1f;
		}
	}

	public void EnablePauseButton(bool enable)
	{
		if (uiManagerComp != null)
		{
			uiManagerComp.EnablePauseButton(enable);
		}
	}
	/// <summary>
	/// Each of the 11 players is cleared first so this pass starts from a reset state. The effects
	/// are then applied through GetCardAbilities without a position list.
	/// </summary>
	public void SetPlayerCardsAbility(bool bMyTeam, int managerCardCode,
		int managerActiveSkill, int uniformCardCode,
		int shoesCardCode, int maskCardCode, int maskLevel, int setDeckCode)
	{
		PlayerInfo[] targetPlayerInfo = null;
		if (bMyTeam)
			targetPlayerInfo = gamePlayMyTeamCardList;
		else
			targetPlayerInfo = gamePlayEnemyTeamCardList;

		for (int i = 0; i < 11; i++)
		{
			targetPlayerInfo[i].ClearCardsAbility();
		}

		GetCardAbilities(targetPlayerInfo, managerCardCode, 
			managerActiveSkill, uniformCardCode, shoesCardCode, maskCardCode, maskLevel, setDeckCode, null);
	}
	public void GetCardAbilities(PlayerInfo[] getPlayerInfo, int managerCardCode,
		int managerActiveSkill, int uniformCardCode, int shoesCardCode, int maskCardCode, int maskLevel, int setDeckCode
		,string[] playerPositionList)
	{
		// Each effect source is looked up once and skipped when its lookup returns null. The
		// manager's set effect is the set-deck row found by
		// GetManagerSetDeckCodeByManagerCodeAndSetDeckCode for this manager and deck.
		ManagerCardTable managerCard = GetManagerTableData(managerCardCode);
		ItemUniformCard uniformCard = GetItemUniformCard(uniformCardCode);
		ItemShoesCard shoesCard = GetItemShoesCard(shoesCardCode);
		ItemMaskCard maskCard = GetItemMaskCard(maskCardCode);
		SetDeckTable allSetEffect = GetSetDeckTableData(setDeckCode);
		
		int nSetEffect = GetManagerSetDeckCodeByManagerCodeAndSetDeckCode(managerCardCode, setDeckCode);
		SetDeckTable managerSetEffect = GetSetDeckTableData(nSetEffect);


		for (int i = 0; i < 11; i++)
		{
			// Dribble and catch are captured before any effect is applied, so the cases below can
			// restore the unmodified value.
			float dribble = getPlayerInfo[i].cards_dribble_ability;
			float catchflat = getPlayerInfo[i].cards_catch_ability;

			if (managerCard != null)
				managerCard.GetCardAbility(getPlayerInfo[i], managerActiveSkill);

			if (uniformCard != null)
				uniformCard.GetCardAbility(getPlayerInfo[i]);

			if (shoesCard != null)
				shoesCard.GetCardAbility(getPlayerInfo[i]);

			if (maskCard != null)
				maskCard.GetCardAbility(getPlayerInfo[i], maskLevel);

			if (allSetEffect != null)
				allSetEffect.GetCardAbility(getPlayerInfo[i]);

			if (managerSetEffect != null)
				managerSetEffect.GetCardAbility(getPlayerInfo[i]);

			// 포지션 체인지는 항상 마지막.
			if (getPlayerInfo[i].tableOriginCardInfo != null)
				{
					if (getPlayerInfo[i].tableOriginCardInfo.position == "GK")
					{
						getPlayerInfo[i].cards_dribble_ability = 0;
					}
					else
					{
						getPlayerInfo[i].cards_catch_ability = 0;
					}
				}
			else if (playerPositionList != null)
			{
				if (playerPositionList[i] == "GK")
				{
						getPlayerInfo[i].cards_dribble_ability = dribble;
				}
				else
				{
						getPlayerInfo[i].cards_catch_ability = catchflat;
				}
			}
			else
			{
					if (i == 0)
					{
						getPlayerInfo[i].cards_dribble_ability = dribble;
					}
					else
					{
						getPlayerInfo[i].cards_catch_ability = catchflat;
					}
			}
		}
	}

	// 세트이펙트 인덱스 찾기.
	public int GetManagerSetDeckCodeByManagerCodeAndSetDeckCode(int managerCode, int setDeckCode)
	{
		// Returns the key of the manager's own set row, or 0. Set type 1 is matched when the
		// manager's nation equals the deck's set code, and type 2 when the manager's club does.
		// The result is then the first SetDeckTableMap key whose set_code equals the manager's
		// nation_set_code or club_set_code, respectively.
		SetDeckTable setDeckTable = GetSetDeckTableData(setDeckCode);
		if (setDeckTable == null)
		{
			return 0;
		}

		ManagerCardTable managerTable = GetManagerTableData(managerCode);

		if (managerTable == null)
			return 0;

		if (setDeckTable.set_type==1 && managerTable.nation_code == setDeckTable.set_code)
		{
			foreach (KeyValuePair<int, System.Object> pair in SetDeckTableMap)
			{
				SetDeckTable _setDeckTable = pair.Value as SetDeckTable;

				if (managerTable.nation_set_code == _setDeckTable.set_code)
				{
					return pair.Key;
				}
			}
		}

		if (setDeckTable.set_type == 2 && managerTable.club_code == setDeckTable.set_code)
		{
			foreach (KeyValuePair<int, System.Object> pair in SetDeckTableMap)
			{
				SetDeckTable _setDeckTable = pair.Value as SetDeckTable;

				if (managerTable.club_set_code == _setDeckTable.set_code)
				{
					return pair.Key;
				}
			}
		}

		return 0;
	}
	public bool UseEquipItemByPlayGame(int uniformCode, int shoesCode)
	{
		// Logs and returns false when the uniform or shoes equipped in the deck differ from the
		// codes the game was started with.
		if (myUniformDeckCode.v != uniformCode
			||
			myShoesDeckCode.v != shoesCode)
		{
			Debug.Log(string.Format("게임 시작시 아이템 착용 정보 다름"));

			return false;
		}
		else
		{
			int tempUniform = myUniformDeckCode.v;
			int tempShoes = myShoesDeckCode.v;

			if (myUniformDeckCode.v != tempUniform || myShoesDeckCode.v != tempShoes)
			{
				NetManager.Instance.ChangeTeamStatRequest(NetChangeTeamStatResult,
					myManagerDeckFormationIndex.v,
					mySetDeckIndex.v, 
					myManagerSetDeckIndex.v,
					myShoesDeckCode.v, 
					myUniformDeckCode.v, 
					myMaskDeckCode.v, GetMyTeamPower(),0,null);

				UpdateMyGroupBattleTeamPower();

				return true;
			}
		}
		return false;
	}
	public void UseItemByPlayGame(int useItemCode)
	{
		// A code of 0 means no item was used, so nothing is deducted; otherwise exactly one unit
		// is removed.
		if (useItemCode == 0)
			return;

		DeleteMyItemCard(useItemCode, 1); // 인 게임
	}
	public void UpdateMyGroupBattleTeamPower()
	{
		// Team power is computed once and written to the player's own friend-map entry and to the
		// first group-battle entry whose ID matches, ignoring case.
		int teamPower = GetMyTeamPower();
		MyFriendInfo friendInfo = null;
		if (myFriendMap.TryGetValue(KakaoManager.Instance.myUserId, out friendInfo))
		{
			if (friendInfo != null)
				friendInfo.teamPower = teamPower;
		}

		for (int i = 0; i < groupBattleTeamInfoList.Count; i++)
		{
			if (String.Compare(groupBattleTeamInfoList[i].kakaoId, KakaoManager.Instance.myUserId, true) == 0)
			{
				groupBattleTeamInfoList[i].teamPower = teamPower;
				break;
			}
		}
	}

	public void NetChangeTeamStatResult(bool bSuccess, int resultValue)
	{

	}
	public void OnResumeApp()
	{
		// Only after team info has arrived: the whistle recharge baseline is reset to the current
		// realtime clock before the server time sync is requested.
		if (receiveMyTeamInfo)
		{
			lastSendReChargeWhistleTime = Time.realtimeSinceStartup;
			NetManager.Instance.ServerTimeSyncRequest(NetServerTimeSyncResult);
		}
	}

	public void OnPushMessage(string msg)
	{
		if (receiveMyTeamInfo)
		{
			NetManager.Instance.LoginConnectRewardRequest(NetLoginConnectRewardResult);
		}
	}
	public void NetLoginConnectRewardResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			// A successful connect reward bumps the local mail total by one, and the lobby badge
			// is refreshed only when the lobby is the current scene.
			myMailTotalCount.v = myMailTotalCount.v + 1;


			// 메인 노티 갱신
			if (GetCurrentGameScene() == GameScene.MAIN_LOBBY)
			{	
				mainLobby.UpdateSubMenuBtnNewEffect();
			}
		}
	}

	public string GetFaceSpritePath(string faceName)
	{
		string prefix = string.Empty;
		// The folder is chosen from the first two characters of the name; names shorter than that
		// compare with an empty prefix.
		if (faceName.Length >= 2)
			prefix = faceName.Substring(0, 2);

		if (prefix == prefixForKoreanPlayer)
		{
			return "Graphic/UI/DynamicLoad/DynamicFacePlayer1/Player_Face_" + faceName;
		}
		else if (prefix == prefixForGlobalPlayer)
		{
			return "Graphic/UI/DynamicLoad/DynamicFacePlayerGlobal/Player_Face_" + faceName;
		}
		else if(prefix == prefixForForeignPlayer || prefix == prefixForLegendPlayer)
		{
			return "Graphic/UI/DynamicLoad/DynamicFacePlayer2/Player_Face_" + faceName;
		}
		else if (prefix == prefixForMask)
		{
			return "Graphic/UI/DynamicLoad/DynamicFacePlayerS/Player_Face_" + faceName;
		}
		else if (prefix == prefixForManager)
		{
			return "Graphic/UI/DynamicLoad/DynamicFaceManager/Manager_Face_" + faceName;
		}
		else if (prefix == prefixForCollaboCharacter)
		{
			// For collaboration faces the third character is read as a digit. A value above 0
			// selects the animated folder, while a missing or non-numeric character leaves 0 and
			// selects the event folder.
			int animationFlag = 0;
			if (faceName.Length >= 3)
				int.TryParse(faceName.Substring(2, 1), out animationFlag);

			if (animationFlag > 0)
				return "Graphic/UI/DynamicLoad/DynamicFacePlayerAnimation/Player_Face_" + faceName;
			else
				return "Graphic/UI/DynamicLoad/DynamicFacePlayerEvent/Player_Face_" + faceName;

		}

		return string.Empty;
	}

	// 마스크 재료 개수 확인.
	public int GetMaskMaterialCount(int maskMaterialCode)
	{
		// Returns the remaining count of the first material entry with this code, or 0 when none
		// is owned.
		for (int i = 0; i < m_cMaskMaterialList.Count; i++)
		{
			if (m_cMaskMaterialList[i].m_nCode == maskMaterialCode)
			{
				return m_cMaskMaterialList[i].m_nRemainCount;
			}
		}
		return 0;
	}

	// 마스크 레벨업.
	public void CheckMaskLevelup(Action<bool> callBack)
	{
		// Each collection can level up as many times as its scarcest nonzero material allows,
		// capped by the mask's remaining level headroom. Its index is added once per level, so the
		// request lists repeats.
		List<int> maskIndexList = new List<int>();

		foreach (var item in collectionTableMap)
		{
			CollectionTable collectionTable = item.Value as CollectionTable;

			// 카드코드 0은 받지 않는다.
			int matCount = Int32.MaxValue;
			// matCount stays at Int32.MaxValue only when the collection lists no positive material
			// code, and such collections are skipped below.
			for (int i = 0; i < collectionTable.cards.Length; i++)
			{
				if (collectionTable.cards[i] > 0)
				{
					int ownedMaterialCount = GetMaskMaterialCount(collectionTable.cards[i]);
					matCount = Mathf.Min(matCount, ownedMaterialCount);
				}
			}

			// 레벨업이 가능할 때 마스크를 가지고 있는지 확인하여 리스트에 추가한다.
			if (matCount < Int32.MaxValue)
			{
				int maxMaskLevel = 20; // 기본 최대 레벨 20		
				
				ItemMaskCard itemMaskCard = GetItemMaskCard(collectionTable.maskCode);
				if(itemMaskCard != null)
				{
					maxMaskLevel = itemMaskCard.maxLevel;
				}

				for (int j = 0; j < m_cMaskList.Count; j++)
				{
					if (m_cMaskList[j].m_nCode == collectionTable.maskCode)
					{
						// An owned mask's remain count is subtracted from the max level as its
						// current level. For example, max 20 with level 18 leaves headroom 2, so
						// materials 5, 3 and 7 (min 3) add the index twice.
						maxMaskLevel -= m_cMaskList[j].m_nRemainCount;
						break;
					}
				}

				// 보유하고 있는 마스크의 레벨을 확인하여 최대 레벨에 못 미친 경우만 리스트에 추가한다
				for (int i = 0; i < matCount && i < maxMaskLevel; i++)
				{
					maskIndexList.Add(collectionTable.index);
				}
			}
		}

		// 레벨업 할 마스크가 있다면 레벨업 시키고 없다면 콜백을 보낸다.
		if (maskIndexList.Count > 0)
		{
			// The callback is held until NetCombineMaskResult arrives. When nothing can level up
			// it is called immediately with true and no request is sent.
			maskLevelupCallBack = callBack;
			NetManager.Instance.CombineMaskRequest(NetCombineMaskResult, maskIndexList);
		}
		else
		{
			if (callBack != null)
				callBack(true);
		}
	}
	void NetCombineMaskResult(bool bSuccess, int resultValue)
	{
		if (maskLevelupCallBack != null)
		{
			// Cleared after the call so a repeated result cannot invoke the same callback again.
			maskLevelupCallBack(bSuccess);
			maskLevelupCallBack = null;
		}
	}

	void AddNationClubPlayerInfo(int playerIndex)
	{
		int nationCode = 0;
		int clubCode = 0;
		// Only indices below DASH_BORED_ITEM_INDEX_DEFAULT are player cards; anything else returns
		// without counting.
		if (playerIndex < (int)Cha.Define.GameDefine.DASH_BORED_ITEM_INDEX_DEFAULT)
		{
			PlayerCard playerCard = GetPlayerCardTable(playerIndex);
			if (playerCard != null)
			{
				nationCode = playerCard.set_nation_code;
				clubCode = playerCard.set_club_code;
			}
		}
		else
		{
			// Player Card Index가 아님
			return;
		}

		// Nation and club codes share one map and are both counted for the same card. Codes of 0
		// or below, including those of cards missing from the table, are not counted.
		object o = null;
		if (nationCode > 0)
		{
			if (myNationClubPlayerCountMap.TryGetValue(nationCode, out o))
			{
				NationClubCounter nationClubCounter = o as NationClubCounter;
				nationClubCounter.count++;
			}
			else
			{
				NationClubCounter nationClubCounter = new NationClubCounter();
				nationClubCounter.count++;
				myNationClubPlayerCountMap.Add(nationCode, nationClubCounter);
			}
		}

		if (clubCode > 0)
		{
			if (myNationClubPlayerCountMap.TryGetValue(clubCode, out o))
			{
				NationClubCounter nationClubCounter = o as NationClubCounter;
				nationClubCounter.count++;
			}
			else
			{
				NationClubCounter nationClubCounter = new NationClubCounter();
				nationClubCounter.count++;
				myNationClubPlayerCountMap.Add(clubCode, nationClubCounter);
			}
		}
	}
	public void CheckNationClubPlayerInfo()
	{
		// The map is built from owned card codes only while it is empty, so later calls reuse the
		// existing counts.
		if (myNationClubPlayerCountMap.Count <= 0)
		{
			foreach (var pair in OwnershipCardCodeMap)
			{
				AddNationClubPlayerInfo(pair.Key);
			}
		}

		foreach (var pair in myNationClubPlayerCountMap)
		{
			NationClubCounter nationClubCounter = pair.Value as NationClubCounter;
			// Keys below NATION_MAX are reported as nation counts and all other keys as club
			// counts, so nation and club codes must stay on their own sides of that limit.
			if (pair.Key < (int)Cha.Define.LimitDefine.NATION_MAX)
			{
				MissionManager.Instance.CollectNationPlayer(pair.Key, nationClubCounter.count);
			}
			else
			{
				MissionManager.Instance.CollectClubPlayer(pair.Key, nationClubCounter.count);
			}
		}
	}

	/// <summary>
	/// These top-bar wrappers do nothing, or return 0, while topBarMenu is null.
	/// </summary>
	public void UpdateTopBar()
	{
		if (topBarMenu != null)
		{
			topBarMenu.UpdateAll();
		}
	}

	public void ResetTopBarValue()
	{
		if (topBarMenu != null)
		{
			topBarMenu.ResetAddValue();
		}
	}

	public void SetTopBarAddGold(Int64 setValue)
	{
		if (topBarMenu != null)
		{
			topBarMenu.SetAddGold(setValue);
		}
	}

	public void SetTopBarAddCash(int setValue)
	{
		if (topBarMenu != null)
		{
			topBarMenu.SetAddCash(setValue);
		}
	}

	public Int64 GetTopBarAddGold()
	{
		if (topBarMenu != null)
		{
			return topBarMenu.GetAddGold();
		}

		return 0;
	}

	public Int64 GetTopBarAddCash()
	{
		if (topBarMenu != null)
		{
			return topBarMenu.GetAddCash();
		}

		return 0;
	}

	public void OpenScarcityWarningPopup(Shop.CHARGE_TYPE type, int scarcityAmount)
	{
		if (topBarMenu != null)
		{
			topBarMenu.OpenScarcityPopup(type, scarcityAmount);
		}
	}

	// 미니샵 팝업 연결
	public void OpenMiniShopPopup(Shop.CHARGE_TYPE type)
	{
		if (topBarMenu != null)
		{
			topBarMenu.OpenMiniShop_chargePopup(type);
		}
	}
	public int GetSigleLeagueVsPlayerLevel()
	{
		int level = 0;
		// The table key packs grade, round and year into one number. For example, grade 2, round 5
		// and year 3 give 200503. A key with no table row gives level 0.
		int key = Instance.mySingleLeagueGrade * 100000 + Instance.mySingleLeagueRound * 100 + Instance.mySingleLeagueYear;
		SingleLeaguelevelTable tableInfo = Instance.GetSingleLeaguelevelTable(key);
		if (tableInfo != null)
			level = tableInfo.level;

		return level;
	}
	public int GetMyPlayerLevel(Int64 playerIndex)
	{
		int level = 0;
		// Returns 0 when the player card is not found among owned cards.
		PlayerInfo orgInfo = Instance.GetMyPlayerCardInfo(playerIndex);
		if (orgInfo != null)
			level = orgInfo.level;

		return level;
	}

	public void EnterToSuperCupLobby()
	{
		// The loading panel opens before the branch, so every path below starts behind it. During
		// ranking cleaning the player is sent to the main lobby; otherwise the last season reward
		// is requested when needed, or the season ranking info is fetched.
		SceneManager.Instance.OpenBaseLoadingPanel();
		if (isSupercupRankingCleaningTime)
		{
			EnterToMainLobby();
		}
		else
		{
			if (NeedSupercupLastReward())
			{
				NetManager.Instance.SupercupLastSeasonRequest(SupercupLastSeasonRewardResult);
			}
			else
			{
				RankingManager.Instance.FetchSupercupSeasonInfo(SupercupRankingInfoResult);
			}
		}
	}
}
