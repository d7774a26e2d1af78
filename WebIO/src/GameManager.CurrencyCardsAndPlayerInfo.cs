/*
 * Defines game-data rows and the in-match stat block for players. Item rows are filled column by
 * column through TableElementSerializer.Bind. The currency-style cards each wrap a GoldTable row,
 * fetched from GameManager.Instance by item code when the card is constructed. PlayerInfo holds a
 * player's raw table values and the bonuses layered on them. UpdatePlayerAbilityInfo copies table
 * data, adds equipment bonuses, clears and reapplies potential and debuff effects, then calls
 * UpdateBaseAbilities, which calls Calc_abilities to derive secondary stats. That order matters
 * because each stage reads fields the previous stage has just reset or written.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ITS.GSF;
using GSFPacket;

public partial class GameManager : MonoBehaviour
{
	public partial class ItemFunctionCard : BaseItemCard, TableElement
	{
		/// <summary>
		/// Maps each field to a column name in the data table. The seven cup-index bindings index
		/// howToGet_tournamentCupIndexArr directly, so that array must already exist with at least
		/// seven slots before Serialize runs, or the binding throws.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "code");
			helper.Bind(ref name, "name");
			helper.Bind(ref itemIndex, "item index");
			helper.Bind(ref maxCount, "max count");
			helper.Bind(ref itemUseType, "item use type");
			helper.Bind(ref trade_price, "trade price");
			helper.Bind(ref atlas_path, "atlas path");
			helper.Bind(ref atlas_name, "atlas name");
			helper.Bind(ref plate_name, "plate name");
			helper.Bind(ref item_image_name, "item image name");
			helper.Bind(ref explanation, "explanation1");
			helper.Bind(ref popup_buy, "popup buy");
			helper.Bind(ref grade, "grade");
			helper.Bind(ref howToGet_tournamentCupIndexArr[0], "GetCupIndex1");
			helper.Bind(ref howToGet_tournamentCupIndexArr[1], "GetCupIndex2");
			helper.Bind(ref howToGet_tournamentCupIndexArr[2], "GetCupIndex3");
			helper.Bind(ref howToGet_tournamentCupIndexArr[3], "GetCupIndex4");
			helper.Bind(ref howToGet_tournamentCupIndexArr[4], "GetCupIndex5");
			helper.Bind(ref howToGet_tournamentCupIndexArr[5], "GetCupIndex6");
			helper.Bind(ref howToGet_tournamentCupIndexArr[6], "GetCupIndex7");
			helper.Bind(ref howToGet_event, "GetEvent");
		}
	}

	
	/// <summary>
	/// A boost item row: the constructor tags it as ITEM_TYPE.BOOST, and the overrides just return
	/// the bound code, name and max count.
	/// </summary>
	public class ItemBoostCard : BaseItemCard, TableElement
	{
		public int index;
		public string name;
		public string spriteName;
		public int payType;
		public int price;
		public int maxCount;
		public float coolTime;
		public string explain;



		public ItemBoostCard()
		{
			baseItemType = ITEM_TYPE.BOOST;
		}

		public override int GetItemCode()
		{
			return index;
		}

		public override int GetMaxCount()
		{
			return maxCount;
		}

		public override string GetItemName()
		{
			return name;
		}

		/// <summary>
		/// Binds the same "code", "name" and "max count" column names as ItemFunctionCard, plus
		/// boost-specific columns. The cooltime binding is the only one passing an extra false
		/// argument.
		/// </summary>
		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "code");
			helper.Bind(ref name, "name");
			helper.Bind(ref spriteName, "sprite name");
			helper.Bind(ref payType, "pay type");
			helper.Bind(ref price, "price");
			helper.Bind(ref maxCount, "max count");
			helper.Bind(ref coolTime, "cooltime", false);			
			helper.Bind(ref explain, "explain");
		}
	}

	/// <summary>
	/// A plain table row shared by the gold, cash, ball point, social point and multi ticket cards.
	/// Those cards differ only in their ITEM_TYPE tag and all read this row for code and name.
	/// </summary>
	public class GoldTable : TableElement
	{
		public int index;
		public string name;
		public string explanation;
		public string atlas_name;
		public string plate_name;
		public string item_image_name;

		public GoldTable()
		{
		}

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "code");
			helper.Bind(ref name, "name");
			helper.Bind(ref explanation, "explanation1");
			helper.Bind(ref atlas_name, "atlas name");
			helper.Bind(ref plate_name, "plate name");
			helper.Bind(ref item_image_name, "item image name");
		}
	}

	/// <summary>
	/// A gold card is not bound from a table itself. It is built from an item code whose row is
	/// looked up in GameManager's gold table at construction time.
	/// </summary>
	public class ItemGoldCard : BaseItemCard
	{
		public GameManager.GoldTable goldInfo;

		public ItemGoldCard(int itemCode)
		{
			baseItemType = ITEM_TYPE.GOLD;

			// Requires GameManager.Instance to exist and its gold table to be loaded before any
			// card of this kind is created, since the lookup happens only here and is never
			// retried.
			goldInfo = GameManager.Instance.GetGoldTable(itemCode);
		}

		public override int GetItemCode()
		{
			// When the lookup found no row, the card reports code 0 rather than throwing.
			if (goldInfo != null)
				return goldInfo.index;

			return 0;
		}

		public override int GetMaxCount()
		{
			// Currency cards always report a maximum stack count of 1, whatever the row says.
			return 1;
		}

		public override string GetItemName()
		{
			return goldInfo.name;
		}
	}

	/// <summary>
	/// Same construction and lookup as ItemGoldCard, but tagged ITEM_TYPE.CASH.
	/// </summary>
	public class ItemCashCard : BaseItemCard
	{
		public GameManager.GoldTable goldInfo;

		public ItemCashCard(int itemCode)
		{
			baseItemType = ITEM_TYPE.CASH;

			goldInfo = GameManager.Instance.GetGoldTable(itemCode);
		}

		public override int GetItemCode()
		{
			if (goldInfo != null)
				return goldInfo.index;

			return 0;
		}

		public override int GetMaxCount()
		{
			return 1;
		}

		public override string GetItemName()
		{
			return goldInfo.name;
		}
	}

	/// <summary>
	/// Same pattern as the other currency cards, tagged ITEM_TYPE.BALL_POINT.
	/// </summary>
	public class ItemBallPointCard : BaseItemCard
	{
		public GameManager.GoldTable goldInfo;

		public ItemBallPointCard(int itemCode)
		{
			baseItemType = ITEM_TYPE.BALL_POINT;

			goldInfo = GameManager.Instance.GetGoldTable(itemCode);
		}

		public override int GetItemCode()
		{
			if (goldInfo != null)
				return goldInfo.index;

			return 0;
		}

		public override int GetMaxCount()
		{
			return 1;
		}

		public override string GetItemName()
		{
			return goldInfo.name;
		}
	}

	/// <summary>
	/// Same pattern as the other currency cards, tagged ITEM_TYPE.SOCIAL_POINT.
	/// </summary>
	public class ItemSocialPointCard : BaseItemCard
	{
		public GameManager.GoldTable goldInfo;

		public ItemSocialPointCard(int itemCode)
		{
			baseItemType = ITEM_TYPE.SOCIAL_POINT;

			goldInfo = GameManager.Instance.GetGoldTable(itemCode);
		}

		public override int GetItemCode()
		{
			if (goldInfo != null)
				return goldInfo.index;

			return 0;
		}

		public override int GetMaxCount()
		{
			return 1;
		}

		public override string GetItemName()
		{
			return goldInfo.name;
		}
	}

	/// <summary>
	/// Same pattern as the other currency cards, tagged ITEM_TYPE.MULTI_TICKET.
	/// </summary>
	public class ItemMultiTicketCard : BaseItemCard
	{
		public GameManager.GoldTable goldInfo;

		public ItemMultiTicketCard(int itemCode)
		{
			baseItemType = ITEM_TYPE.MULTI_TICKET;

			goldInfo = GameManager.Instance.GetGoldTable(itemCode);
		}

		public override int GetItemCode()
		{
			if (goldInfo != null)
				return goldInfo.index;

			return 0;
		}

		public override int GetMaxCount()
		{
			return 1;
		}

		public override string GetItemName()
		{
			return goldInfo.name;
		}

	}

	
	/// <summary>
	/// Pairs a card with how many of it remain; a new instance starts with no card and a count of
	/// 0.
	/// </summary>
	public class ItemCardInfo
	{
		public GameManager.BaseItemCard itemCard;
		public int remainCount;

		public ItemCardInfo()
		{
			itemCard = null;
			remainCount = 0;
		}
	}

	public partial class PlayerInfo
	{
		
		/// <summary>
		/// Condition levels run from 0 (best) to 4 (worst); the constructor starts every player at
		/// CONDITION_BEST.
		/// </summary>
		public const int CONDITION_BEST = 0;
		public const int CONDITION_GOOD = 1;
		public const int CONDITION_NORMAL = 2;
		public const int CONDITION_BAD = 3;
		public const int CONDITION_WORST = 4;


		public long uniqId;


		
		public Player player;
	    
		public GameManager.PlayerCard tableOriginCardInfo;

		
		public int activePotentialIndex;
		public int condition;
		public int exp;
		public int level;
		public int plusPoint;
		public int plusLevelupTryCount;
		public int slotIndex;

		
		/// <summary>
		/// Flat per-ability additions, read through .v. In UpdateBaseAbilities they are added to
		/// the scaled table value before the condition rate is applied, so condition scales them
		/// too.
		/// </summary>
		public SecurityFloat add_shoot_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_dribble_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_defensive_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_passing_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_speed_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_stamina_ability = new SecurityFloat(0.0f);
		public SecurityFloat add_catch_ability = new SecurityFloat(0.0f);

		public SecurityFloat plus_add_shoot_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_dribble_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_defensive_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_passing_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_speed_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_stamina_ability = new SecurityFloat(0.0f);
		public SecurityFloat plus_add_catch_ability = new SecurityFloat(0.0f);

		public float record_total_assist;
		public float record_total_cum_rating;
		public float record_total_goal;
		public float record_total_mvp;
		public float record_total_pass_success;
		public float record_total_pass_count;
		public float record_total_defense_success;
		public float record_total_playe_count;
		public float record_total_saving;

		/// <summary>
		/// Half-time modifiers. halfTimeMoveSpeed is a multiplier on both move speeds in
		/// Calc_abilities, so its neutral value is 1; ClearHalfTimeValue restores that.
		/// </summary>
		public float halfTimePassSuccess;
		public float halfTimePressSuccess;
		public float halfTimeValidShoot;
		public float organizationChartPassSuccess;
		public float organizationChartPressSuccess;

	
		/// <summary>
		/// Flat bonuses added after condition scaling. They are only zeroed by ClearCardsAbility
		/// and ResetAllData; UpdatePlayerAbilityInfo adds to them with += and does not clear them
		/// first.
		/// </summary>
		public float cards_shoot_ability;
		public float cards_dribble_ability;
		public float cards_defensive_ability;
		public float cards_passing_ability;
		public float cards_speed_ability;
		public float cards_stamina_ability;
		public float cards_catch_ability;

		/// <summary>
		/// Additive potential offsets, neutral at 0. Each is added to its stat before the matching
		/// potential_Percent_ multiplier is applied.
		/// </summary>
		public float potential_Value_SHOOT_ABILITY_UP;
		public float potential_Value_DRIBBLE_ABILITY_UP;
		public float potential_Value_DEFENSE_ABILITY_UP;
		public float potential_Value_PASS_ABILITY_UP;
		public float potential_Value_SPEED_ABILITY_UP;
		public float potential_Value_CATCH_ABILITY_UP;
		public float potential_Value_STAMINA_ABILITY_UP;
		public float potential_Value_ALL_ABILITY_UP;
		public float potential_Value_BREAKTHROUGH_UP;
		public float potential_Value_STAMINA_MAX_UP;
		public float potential_Value_PRESS_UP;
		public float potential_Value_COMPETE_UP;
		public float potential_Value_BALL_SPEED_UP_BY_SHOOT;
		public float potential_Value_PASS_SPEED_UP;
		public float potential_Value_MOVE_SPEED_UP;
		public float potential_Value_DIRIBBLE_SPEED_UP;
		public float potential_Value_TACKLE_SPEED_UP;
		public float potential_Value_VALID_SHOOT_SUCCESS_UP;
		public float potential_Value_CROSS_PASS_SUCCESS_UP;
		public float potential_Value_PASS_SUCCESS_UP;
		public float potential_Value_PRESS_SUCCESS_UP;
		public float potential_Value_TACKLE_SUCCESS_UP;
		public float potential_Value_CUT_PASS_SUCCESS_UP;
		public float potential_Value_SHOOT_SUCCESS_UP;
		public float potential_Value_CATCH_SUCCESS_UP;
		public float potential_Value_SAVING_SUCCESS_UP;
		public bool potential_Value_PERPECT_SAVING;
		public float potential_Value_DEFENSE_RANGE_UP;
		public float potential_Value_PUNCHING_RANGE_UP;
		public float potential_Value_TACKLE_RANGE_UP;
		public float potential_Value_NO_SHOOT_PENALTY_BY_FIGHT;
		public float potential_Value_ENEMY_CANT_DETECT_BALL;
		public float potential_Value_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION;

		/// <summary>
		/// Multiplicative potential factors, neutral at 1. Until ClearPotential runs they keep the
		/// float default of 0, which would zero every ability computed from them. Example: base 50,
		/// value 5, percent 1.1 gives (50 + 5) * 1.1 = 55 * 1.1 = 60.5.
		/// </summary>
		public float potential_Percent_SHOOT_ABILITY_UP;
		public float potential_Percent_DRIBBLE_ABILITY_UP;
		public float potential_Percent_DEFENSE_ABILITY_UP;
		public float potential_Percent_PASS_ABILITY_UP;
		public float potential_Percent_SPEED_ABILITY_UP;
		public float potential_Percent_CATCH_ABILITY_UP;
		public float potential_Percent_STAMINA_ABILITY_UP;
		public float potential_Percent_ALL_ABILITY_UP;
		public float potential_Percent_BREAKTHROUGH_UP;
		public float potential_Percent_STAMINA_MAX_UP;
		public float potential_Percent_PRESS_UP;
		public float potential_Percent_COMPETE_UP;
		public float potential_Percent_BALL_SPEED_UP_BY_SHOOT;
		public float potential_Percent_PASS_SPEED_UP;
		public float potential_Percent_MOVE_SPEED_UP;
		public float potential_Percent_DIRIBBLE_SPEED_UP;
		public float potential_Percent_TACKLE_SPEED_UP;
		public float potential_Percent_VALID_SHOOT_SUCCESS_UP;
		public float potential_Percent_CROSS_PASS_SUCCESS_UP;
		public float potential_Percent_PASS_SUCCESS_UP;
		public float potential_Percent_PRESS_SUCCESS_UP;
		public float potential_Percent_TACKLE_SUCCESS_UP;
		public float potential_Percent_CUT_PASS_SUCCESS_UP;
		public float potential_Percent_SHOOT_SUCCESS_UP;
		public float potential_Percent_CATCH_SUCCESS_UP;
		public float potential_Percent_SAVING_SUCCESS_UP;
		public float potential_Percent_DEFENSE_RANGE_UP;
		public float potential_Percent_PUNCHING_RANGE_UP;
		public float potential_Percent_TACKLE_RANGE_UP;
		public float potential_Percent_NO_SHOOT_PENALTY_BY_FIGHT;
		public float potential_Percent_ENEMY_CANT_DETECT_BALL;
		public float potential_Percent_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION;

		/// <summary>
		/// Scales the raw table abilities before any other bonus is added.
		/// </summary>
		public float baseAbilityRate = 1.0f;

		public int index;
		public string position;
		public float shoot_ability;
		public float dribble_ability;
		public float defensive_ability;
		public float passing_ability;
		public float speed_ability;
		public float stamina_ability;
		public float catch_ability;
		public float shoot_range1;
		public float shoot_range2;

		public float dribble_rate;
		public float pass_rate;
		public float cross_rate;
		public float tackle_rate;

		public float boundary_extension_x;
		public float boundary_extension_z;

		public float forward_pass;
		public float forward_pass_type1;
		public float cross_pass;
		public float cross_pass_type1;
		public float back_pass;
		public float back_pass_type1;

		public float pass_delay;
		public float press_delay;
		public float tackle_delay;

		public float move_speed;
		
		/// <summary>
		/// Speed ability captured before the stamina penalty, so best_move_speed ignores fatigue
		/// while move_speed does not.
		/// </summary>
		private float base_best_move_speed;
		public float best_move_speed;
		public float dribble_speed;

		public float shoot_power;
		public float saving;
		public float breakthrough_ability;
		public float tackle_power;
		public float press_power;
		public float defense_range;
		public float passCut_rate;
		public float catch_rate;

		public float shoot_onTarget_rate;
		public float shoot_onTarget_rate_Heading;

		public float pass_offside_filter;
		public float compete_ablility;

		public float receiver_move_speed;

		public float stamina_now;
		public float stamina_penalty;
		public float stamina_max;
		public bool IsEvolution;

		public float halfTimeMoveSpeed = 1.0f;

		/// <summary>
		/// Stored with the evolution flag; nothing in these methods reads it.
		/// </summary>
		public DateTime m_nEvolutionCompleteTime;


		

		/// <summary>
		/// Sets starting values but does not call ClearPotential. The potential_Percent_
		/// multipliers therefore remain 0 until UpdatePlayerAbilityInfo or ResetAllData runs.
		/// </summary>
		public PlayerInfo()
		{
			player = null;

			baseAbilityRate = 1.0f;

			add_shoot_ability.v = 0;
			add_dribble_ability.v = 0;
			add_defensive_ability.v = 0;
			add_passing_ability.v = 0;
			add_speed_ability.v = 0;
			add_stamina_ability.v = 0;
			add_catch_ability.v = 0;

			plus_add_shoot_ability.v = 0;
			plus_add_dribble_ability.v = 0;
			plus_add_defensive_ability.v = 0;
			plus_add_passing_ability.v = 0;
			plus_add_speed_ability.v = 0;
			plus_add_stamina_ability.v = 0;
			plus_add_catch_ability.v = 0;

			halfTimeMoveSpeed = 1.0f;
			halfTimePassSuccess = 0;
			halfTimePressSuccess = 0;
			halfTimeValidShoot = 0;

			organizationChartPassSuccess = 0;
			organizationChartPressSuccess = 0;

			activePotentialIndex = 0; 
			condition = CONDITION_BEST;
			exp = 0;
			level = 1;
			plusPoint = 0;
			plusLevelupTryCount = 0;
			slotIndex = 0;
			stamina_now = 0.0f;
			stamina_penalty = 1.0f;
			stamina_max = 0.0f;
			index = 0;

			ClearCardsAbility();
		}

		/// <summary>
		/// Resets only modifier layers: base rate, half-time, chart, card and potential values.
		/// Player, table card, add_ abilities, level and stamina are left as they are.
		/// </summary>
		public void ResetAllData()
		{
			baseAbilityRate = 1.0f;
			ClearHalfTimeValue();

			organizationChartPassSuccess = 0;
			organizationChartPressSuccess = 0;

			cards_shoot_ability = 0;
			cards_dribble_ability = 0;
			cards_defensive_ability = 0;
			cards_passing_ability = 0;
			cards_speed_ability = 0;
			cards_stamina_ability = 0;
			cards_catch_ability = 0;

			ClearPotential();
		}

		

		/// <summary>
		/// Requires tableOriginCardInfo to be set and _player to be non-null, because both are
		/// dereferenced without checks. Distances from the table are in meters and are multiplied
		/// by Ball.oneMeter.v to convert them to world units.
		/// </summary>
		public void UpdatePlayerAbilityInfo(Player _player)
		{
			player = _player;

			index = (int)tableOriginCardInfo.index;
			position = tableOriginCardInfo.position;
			shoot_range1 = (float)tableOriginCardInfo.shoot_range1 * Ball.oneMeter.v;
			shoot_range2 = (float)tableOriginCardInfo.shoot_range2 * Ball.oneMeter.v;
			
			dribble_rate = (float)tableOriginCardInfo.dribble_rate;
			pass_rate = (float)tableOriginCardInfo.pass_rate;
			cross_rate = (float)tableOriginCardInfo.cross_rate;
			tackle_rate = (float)tableOriginCardInfo.tackle_rate;
			
			boundary_extension_x = (float)tableOriginCardInfo.boundary_extension_x * Ball.oneMeter.v;
			boundary_extension_z = (float)tableOriginCardInfo.boundary_extension_z * Ball.oneMeter.v;
			
			forward_pass = (float)tableOriginCardInfo.forward_pass;
			forward_pass_type1 = (float)tableOriginCardInfo.forward_pass_type1;
			cross_pass = (float)tableOriginCardInfo.cross_pass;
			cross_pass_type1 = (float)tableOriginCardInfo.cross_pass_type1;
			back_pass = (float)tableOriginCardInfo.back_pass;
			back_pass_type1 = (float)tableOriginCardInfo.back_pass_type1;
			
			pass_delay = (float)tableOriginCardInfo.pass_delay;
			press_delay = (float)tableOriginCardInfo.press_delay;
			tackle_delay = (float)tableOriginCardInfo.tackle_delay;

			// Only the local team gets the shoes bonus, and only when a shoes deck code above 0 is
			// equipped. The bonus is added to every ability's cards_ field.
			if (player.bMyTeam && GameManager.Instance.myShoesDeckCode.v > 0)
			{
				cards_shoot_ability += BoostManager.shoesAbilityUp;
				cards_dribble_ability += BoostManager.shoesAbilityUp;
				cards_defensive_ability += BoostManager.shoesAbilityUp;
				cards_passing_ability += BoostManager.shoesAbilityUp;
				cards_speed_ability += BoostManager.shoesAbilityUp;
				cards_stamina_ability += BoostManager.shoesAbilityUp;
				cards_catch_ability += BoostManager.shoesAbilityUp;
			}
			
			// Removes fatigue so the abilities below are recomputed at full strength.
			stamina_penalty = 1.0f;
            
			// Clears before reapplying, so potential and debuff effects from a previous update are
			// not stacked twice.
			ClearHalfTimeValue();
			ClearPotential();
			
			// Must run before UpdateBaseAbilities, because the ability formulas read the potential
			// fields it fills in.
			UpdateMyPotentialInfo();
			UpdateBaseAbilities();
			
			// UpdateBaseAbilities only clamps stamina_now down to the new maximum, so this line
			// refills stamina to full.
			stamina_now = stamina_max;
		}
		
		public void ClearHalfTimeValue()
		{
			halfTimeMoveSpeed = 1.0f;
			halfTimePassSuccess =  0;
			halfTimePressSuccess =  0;
			halfTimeValidShoot =  0;
		}

		public void ClearCardsAbility()
		{
			cards_shoot_ability = 0;
			cards_dribble_ability = 0;
			cards_defensive_ability = 0;
			cards_passing_ability = 0;
			cards_speed_ability = 0;
			cards_stamina_ability = 0;
			cards_catch_ability = 0;
		}

		/// <summary>
		/// Returns every potential effect to neutral: values to 0, percentages to 1, and the
		/// perfect-saving flag to false.
		/// </summary>
		public void ClearPotential()
		{
			potential_Value_SHOOT_ABILITY_UP = 0;
			potential_Value_DRIBBLE_ABILITY_UP = 0;
			potential_Value_DEFENSE_ABILITY_UP = 0;
			potential_Value_PASS_ABILITY_UP = 0;
			potential_Value_SPEED_ABILITY_UP = 0;
			potential_Value_CATCH_ABILITY_UP = 0;
			potential_Value_STAMINA_ABILITY_UP = 0;
			potential_Value_ALL_ABILITY_UP = 0;
			potential_Value_BREAKTHROUGH_UP = 0;
			potential_Value_STAMINA_MAX_UP = 0;
			potential_Value_PRESS_UP = 0;
			potential_Value_COMPETE_UP = 0;
			potential_Value_BALL_SPEED_UP_BY_SHOOT = 0;
			potential_Value_PASS_SPEED_UP = 0;
			potential_Value_MOVE_SPEED_UP = 0;
			potential_Value_DIRIBBLE_SPEED_UP = 0;
			potential_Value_TACKLE_SPEED_UP = 0;
			potential_Value_VALID_SHOOT_SUCCESS_UP = 0;
			potential_Value_CROSS_PASS_SUCCESS_UP = 0;
			potential_Value_PASS_SUCCESS_UP = 0;
			potential_Value_PRESS_SUCCESS_UP = 0;
			potential_Value_TACKLE_SUCCESS_UP = 0;
			potential_Value_CUT_PASS_SUCCESS_UP = 0;
			potential_Value_SHOOT_SUCCESS_UP = 0;
			potential_Value_CATCH_SUCCESS_UP = 0;
			potential_Value_SAVING_SUCCESS_UP = 0;
			potential_Value_PERPECT_SAVING = false;
			potential_Value_DEFENSE_RANGE_UP = 0;
			potential_Value_PUNCHING_RANGE_UP = 0;
			potential_Value_TACKLE_RANGE_UP = 0;
			potential_Value_NO_SHOOT_PENALTY_BY_FIGHT = 0;
			potential_Value_ENEMY_CANT_DETECT_BALL = 0;
			potential_Value_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = 0;

			potential_Percent_SHOOT_ABILITY_UP = 1;
			potential_Percent_DRIBBLE_ABILITY_UP = 1;
			potential_Percent_DEFENSE_ABILITY_UP = 1;
			potential_Percent_PASS_ABILITY_UP = 1;
			potential_Percent_SPEED_ABILITY_UP = 1;
			potential_Percent_CATCH_ABILITY_UP = 1;
			potential_Percent_STAMINA_ABILITY_UP = 1;
			potential_Percent_ALL_ABILITY_UP = 1;
			potential_Percent_BREAKTHROUGH_UP = 1;
			potential_Percent_STAMINA_MAX_UP = 1;
			potential_Percent_PRESS_UP = 1;
			potential_Percent_COMPETE_UP = 1;
			potential_Percent_BALL_SPEED_UP_BY_SHOOT = 1;
			potential_Percent_PASS_SPEED_UP = 1;
			potential_Percent_MOVE_SPEED_UP = 1;
			potential_Percent_DIRIBBLE_SPEED_UP = 1;
			potential_Percent_TACKLE_SPEED_UP = 1;
			potential_Percent_VALID_SHOOT_SUCCESS_UP = 1;
			potential_Percent_CROSS_PASS_SUCCESS_UP = 1;
			potential_Percent_PASS_SUCCESS_UP = 1;
			potential_Percent_PRESS_SUCCESS_UP = 1;
			potential_Percent_TACKLE_SUCCESS_UP = 1;
			potential_Percent_CUT_PASS_SUCCESS_UP = 1;
			potential_Percent_SHOOT_SUCCESS_UP = 1;
			potential_Percent_CATCH_SUCCESS_UP = 1;
			potential_Percent_SAVING_SUCCESS_UP = 1;
			potential_Percent_DEFENSE_RANGE_UP = 1;
			potential_Percent_PUNCHING_RANGE_UP = 1; 
			potential_Percent_TACKLE_RANGE_UP = 1; 
			potential_Percent_NO_SHOOT_PENALTY_BY_FIGHT = 1; 
			potential_Percent_ENEMY_CANT_DETECT_BALL = 1;
			potential_Percent_ENEMY_FORCE_MOVE_TO_FAKE_DIRECTION = 1;
		}

		/// <summary>
		/// Reads player.myPotentialTable. Type 2 effects are always applied, type 1 effects only
		/// while myPotentialBuffTime is 0 or more, and any other type is ignored. Every entry in
		/// the player's debuff map is then written onto this PlayerInfo after the player's own
		/// potential.
		/// </summary>
		public void UpdateMyPotentialInfo()
		{
			if (player.myPotentialTable != null)
			{
				if (player.myPotentialTable.type == 2)
				{	
					PotentialManager.UpdatePotentialValues(player.myPotentialTable, player, null);
				}
				else if (player.myPotentialBuffTime >= 0 && player.myPotentialTable.type == 1)
				{
					PotentialManager.UpdatePotentialValues(player.myPotentialTable, player, null);	
				}
			}

			foreach (KeyValuePair<int, Player.DebuffInfo> debuff in player.myDeBuffMap)
			{
				PotentialManager.SetPotentialValues(debuff.Value.abilityType, debuff.Value.debuffValue, debuff.Value.debuffPercent, this);
			}
		}
		

		/// <summary>
		/// Each main ability is computed as ((table * baseAbilityRate + add + conditionUp) *
		/// conditionRate + cards + potential values + allRankUp) * percent * allPercent *
		/// stamina_penalty. Example: table 60, rate 1, add 2, no condition effect, cards 3, no
		/// potential, penalty 0.9 gives ((60 + 2) * 1 + 3) * 0.9 = 58.5.
		/// </summary>
		public void UpdateBaseAbilities()
		{
			FormulaValue fm = GameManager.Instance.fm;
						
			float allRankUp = 0;
            if (player.bMyTeam)
            {
				// The rank-up boost applies only to the local team and is floored at 0, so it can
				// never lower an ability.
				allRankUp = Mathf.Max(0, BoostManager.ability75MinUp);
			}

			// Start neutral (nothing added, multiply by 1) in case the condition lookup leaves
			// them unchanged.
			float conditionRate = 1.0f;
			float conditionAbilityUp = 0;
            

			GetPlayerConditionValues(ref conditionAbilityUp, ref conditionRate);
			
			
			shoot_ability = GetCurrentShootAbility(conditionAbilityUp, conditionRate);
			dribble_ability = ((tableOriginCardInfo.dribble_ability * baseAbilityRate + add_dribble_ability.v + conditionAbilityUp) * conditionRate + cards_dribble_ability + potential_Value_DRIBBLE_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_DRIBBLE_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			defensive_ability = ((tableOriginCardInfo.defensive_ability * baseAbilityRate + add_defensive_ability.v + conditionAbilityUp) * conditionRate + cards_defensive_ability + potential_Value_DEFENSE_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_DEFENSE_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			passing_ability = ((tableOriginCardInfo.passing_ability * baseAbilityRate + add_passing_ability.v + conditionAbilityUp) * conditionRate + cards_passing_ability + potential_Value_PASS_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_PASS_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			stamina_ability = ((tableOriginCardInfo.stamina_ability * baseAbilityRate + add_stamina_ability.v + conditionAbilityUp) * conditionRate + cards_stamina_ability + potential_Value_STAMINA_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_STAMINA_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			speed_ability = ((tableOriginCardInfo.speed_ability * baseAbilityRate + add_speed_ability.v + conditionAbilityUp) * conditionRate + cards_speed_ability + potential_Value_SPEED_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_SPEED_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;
			catch_ability = ((tableOriginCardInfo.catch_ability * baseAbilityRate + add_catch_ability.v + conditionAbilityUp) * conditionRate + cards_catch_ability + potential_Value_CATCH_ABILITY_UP + potential_Value_ALL_ABILITY_UP + allRankUp) * potential_Percent_CATCH_ABILITY_UP * potential_Percent_ALL_ABILITY_UP;

			// Taken after potential and condition effects but before the stamina penalty, for
			// Calc_abilities' best_move_speed.
			base_best_move_speed = speed_ability;
			shoot_ability *= stamina_penalty; 
			dribble_ability *= stamina_penalty; 
			defensive_ability *= stamina_penalty;
			passing_ability *= stamina_penalty;
			speed_ability *= stamina_penalty;
			catch_ability *= stamina_penalty;
			// Built from the already penalized stamina_ability. The potential offset and factor
			// are then applied, and for the local team the boost multiplier after that.
			stamina_max = fm._103701.v + stamina_ability * fm._103702.v;
			stamina_max = (stamina_max + potential_Value_STAMINA_MAX_UP) * potential_Percent_STAMINA_MAX_UP;

			if (player.bMyTeam)
				stamina_max *= BoostManager.staminaMaxUp;
			
			// Must follow the ability assignments above, because Calc_abilities derives every
			// secondary stat from them and from base_best_move_speed.
			Calc_abilities();
			
			// Keeps current stamina within a maximum that may have just dropped.
			stamina_now = Mathf.Min(stamina_now, stamina_max);
		}
		
		/// <summary>
		/// Each secondary stat is first computed from abilities and the formula constants in
		/// GameManager.Instance.fm, then adjusted by its potential effects, and finally capped.
		/// Because the caps come last, potential bonuses cannot push speed, dribble speed, defense
		/// range, pass-cut rate, catch rate or offside filter past their caps.
		/// </summary>
		public void Calc_abilities()
		{
			FormulaValue fm = GameManager.Instance.fm;
			
			// best_move_speed uses the unpenalized base speed and no stamina_penalty factor.
			// move_speed uses the penalized speed_ability and also multiplies by stamina_penalty.
			// A heavier table weight lowers both through the weight term.
			best_move_speed = (fm._100101.v + base_best_move_speed * fm._100102.v + (fm._100103.v - (float)tableOriginCardInfo.weight) * fm._100104.v) * Ball.oneMeter.v * halfTimeMoveSpeed;
			move_speed = (fm._100101.v + speed_ability * fm._100102.v + (fm._100103.v - (float)tableOriginCardInfo.weight) * fm._100104.v) * Ball.oneMeter.v * stamina_penalty * halfTimeMoveSpeed;
			
			shoot_power = shoot_ability;
			
			saving = (speed_ability * fm._105301.v + defensive_ability * fm._105302.v + catch_ability * fm._105304.v) / fm._105303.v;
			breakthrough_ability = (dribble_ability * (float)fm._105311 + speed_ability * (float)fm._105312 + stamina_ability * fm._105314.v) / (float)fm._105313;
			tackle_power = (defensive_ability * (float)fm._105321 + speed_ability * (float)fm._105322 + stamina_ability * fm._105324.v) / (float)fm._105323;
			press_power = (defensive_ability * (float)fm._105331 + speed_ability * (float)fm._105332 + stamina_ability * fm._105334.v) / (float)fm._105333;
			
			defense_range = (fm._100401.v + defensive_ability * fm._100402.v) * Ball.oneMeter.v;
			
			passCut_rate = fm._101301.v + defensive_ability * fm._101302.v;
			
			catch_rate = fm._101401.v + catch_ability * fm._101402.v;

			shoot_onTarget_rate = fm._102001.v + shoot_power * fm._102002.v;
			shoot_onTarget_rate_Heading = shoot_onTarget_rate + (((float)tableOriginCardInfo.height - fm._102011.v) * fm._102012.v + fm._102021.v);

			pass_offside_filter = fm._103601.v + passing_ability * fm._103602.v;
			compete_ablility = (speed_ability * (float)fm._105341 + stamina_ability * (float)fm._105342) / (float)fm._105343;
			
			best_move_speed = (best_move_speed + potential_Value_MOVE_SPEED_UP) * potential_Percent_MOVE_SPEED_UP;
			move_speed = (move_speed + potential_Value_MOVE_SPEED_UP) * potential_Percent_MOVE_SPEED_UP;
			// Derived from move_speed after its potential adjustment. The dribble term is treated
			// as a percentage, hence * 0.01f.
			dribble_speed = (move_speed * (fm._100201.v + dribble_ability * fm._100202.v) * 0.01f); 
			dribble_speed = (dribble_speed + potential_Value_DIRIBBLE_SPEED_UP) * potential_Percent_DIRIBBLE_SPEED_UP;
			if (player.bMyTeam)
				dribble_speed *= BoostManager.dribbleSpeedUp;
			saving = (saving + potential_Value_SAVING_SUCCESS_UP) * potential_Percent_SAVING_SUCCESS_UP;
			if (player.bMyTeam)
            {
				// Both saving boosts are floored at 1, so a boost value below 1 leaves saving
				// unchanged instead of reducing it.
				float saveRate1 = Mathf.Max(1.0f, BoostManager.saving20MinUp);
				saving *= saveRate1;
            }

			if (player.bMyTeam)
            {
				float saveRate2 = Mathf.Max(1.0f, BoostManager.saving70MinUp);
				saving *= saveRate2;
			}
			breakthrough_ability = (breakthrough_ability + potential_Value_BREAKTHROUGH_UP) * potential_Percent_BREAKTHROUGH_UP;
			press_power = (press_power + potential_Value_PRESS_UP) * potential_Percent_PRESS_UP;
			defense_range = (defense_range + potential_Value_DEFENSE_RANGE_UP) * potential_Percent_DEFENSE_RANGE_UP;

			// The all-defense flag is checked for the player's own side and enlarges defense range
			// by 1.5x before the range cap is applied.
			if (player.bMyTeam == true && GameManager.Instance.inGameMyAllDefense == 1)
            {
				defense_range *= 1.5f;
			}
            else if (player.bMyTeam == false && GameManager.Instance.inGameEnemyAllDefense == 1)
            {
				defense_range *= 1.5f;
			}

			passCut_rate = (passCut_rate + potential_Value_CUT_PASS_SUCCESS_UP) * potential_Percent_CUT_PASS_SUCCESS_UP;
			catch_rate = (catch_rate + potential_Value_CATCH_SUCCESS_UP) * potential_Percent_CATCH_SUCCESS_UP;
			compete_ablility = (compete_ablility + potential_Value_COMPETE_UP) * potential_Percent_COMPETE_UP;

			// Caps are formula values in meters, converted to world units like the speeds they
			// limit.
			best_move_speed = Mathf.Min(best_move_speed, (fm._100105.v * Ball.oneMeter.v));
			move_speed = Mathf.Min(move_speed, (fm._100105.v * Ball.oneMeter.v));
			dribble_speed = Mathf.Min(dribble_speed, (fm._100203.v * Ball.oneMeter.v));
			
			defense_range = Mathf.Min(defense_range, (fm._100403.v * Ball.oneMeter.v));
			
			passCut_rate = Mathf.Min(passCut_rate, fm._101303.v);
			
			catch_rate = Mathf.Min(catch_rate, fm._101403.v);
			
			pass_offside_filter = Mathf.Min(pass_offside_filter, fm._103603.v);

			// Defaults to the full move speed; UpdateReceiverMoveSpeed may lower it.
			receiver_move_speed = move_speed;
			UpdateReceiverMoveSpeed();

			// Runs last, after every secondary stat has been computed and capped.
			UpdateSpecialPlayer();
		}

		/// <summary>
		/// While a pass is in flight (passingTime above 0, which also prevents dividing by zero),
		/// the receiver only needs to cover the distance to moveDestXZ in the remaining time. That
		/// speed is capped at the current speed. Example: 10 units over 2 time units gives 5, and
		/// with a current speed of 7 the result is 5.
		/// </summary>
		public void UpdateReceiverMoveSpeed()
		{			
			if (player.ball != null && player.ball.passingTime > 0)
				receiver_move_speed = Mathf.Min((Vector3.Distance(player.transform.localPosition, player.moveDestXZ) / player.ball.passingTime), player.GetCurrentSpeed());
		}
	}
}
