/*
 * Defines the row types that the game's data tables are read into and the item cards built on
 * them, all nested in GameManager. Each table type implements TableElement and maps its fields to
 * named columns in Serialize through TableElementSerializer.Bind. Two static GetItemTypeByItemCode
 * methods sort numeric item codes into categories by range. ItemPackCard uses the pack version of
 * that method to fetch the matching pack row from the GameManager instance. Manager, uniform,
 * shoes and mask cards add their stat values onto a PlayerInfo's cards_*_ability totals through
 * GetCardAbility, so those totals grow with every call.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// One row of the manager card table: identity, set codes, formations, three skills stored as
    /// parallel arrays, art names, shop data and transfer settings.
    /// </summary>
    public class ManagerCardTable : TableElement {
        public int index;
        public string name;
        public int worldcup;
        public int grade;

        public int creat_code;
        public int nation_code;
        public int club_code;
        public int nation_set_code;
        public int club_set_code;

        public int buff_add_value;
        public int formation_1;
        public int formation_2;

        /// <summary>
        /// Index i of skill_name, skill_type, skill_value, skill_explain and skill_developmentTime
        /// describes the same skill. All five arrays have three slots to match the three skill
        /// column groups bound in Serialize.
        /// </summary>
        public string[] skill_name = new string[3];
        public int[] skill_type = new int[3];
        public float[] skill_value = new float[3];

        public string[] skill_explain = new string[3];
        public int[] skill_developmentTime = new int[3];

        public string card_image_name;
        public string uniform_image_name;
        public string nation;
        public string master_club;
        public int mix_cost;
        public string master_bonus_explain;

        public int buyable;
        public int price;

        public int transferTime;
        public int transferRound;
        public int howToGet_event;

        /// <summary>
        /// Empty; fields keep their defaults (0, null, and the three-slot arrays from the
        /// initialisers) until Serialize fills them.
        /// </summary>
        public ManagerCardTable() {
        }

        /// <summary>
        /// Binds each field to the column named by the string. The strings are the keys matched
        /// against the table, so they stay exactly as spelled, including "fomation 1" and "creat
        /// code", even where they differ from the field name.
        /// </summary>
        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.worldcup, "worldcup");
            helper.Bind(ref this.grade, "grade_global");
            helper.Bind(ref this.creat_code, "creat code");
            helper.Bind(ref this.nation_code, "nation code");
            helper.Bind(ref this.club_code, "club code");
            helper.Bind(ref this.nation_set_code, "nation set code");
            helper.Bind(ref this.club_set_code, "club set code");
            helper.Bind(ref this.buff_add_value, "buff add value");
            helper.Bind(ref this.formation_1, "fomation 1");
            helper.Bind(ref this.formation_2, "fomation 2");

            // Array elements are bound by ref, so each array must already have three slots, which
            // the field initialisers provide before Serialize runs. Float columns pass false as
            // the third argument, as every float column bound in this file does.
            helper.Bind(ref this.skill_name[0], "skill name 1");
            helper.Bind(ref this.skill_type[0], "skill type 1");
            helper.Bind(ref this.skill_value[0], "skill value 1", false);
            helper.Bind(ref this.skill_explain[0], "skill explain 1");
            helper.Bind(ref this.skill_developmentTime[0], "skill development time1");

            helper.Bind(ref this.skill_name[1], "skill name 2");
            helper.Bind(ref this.skill_type[1], "skill type 2");
            helper.Bind(ref this.skill_value[1], "skill value 2", false);
            helper.Bind(ref this.skill_explain[1], "skill explain 2");
            helper.Bind(ref this.skill_developmentTime[1], "skill development time2");

            helper.Bind(ref this.skill_name[2], "skill name 3");
            helper.Bind(ref this.skill_type[2], "skill type 3");
            helper.Bind(ref this.skill_value[2], "skill value 3", false);
            helper.Bind(ref this.skill_explain[2], "skill explain 3");
            helper.Bind(ref this.skill_developmentTime[2], "skill development time3");

            helper.Bind(ref this.card_image_name, "card image name");
            helper.Bind(ref this.uniform_image_name, "uniform image name");

            helper.Bind(ref this.nation, "nation");
            helper.Bind(ref this.master_club, "master club");
            helper.Bind(ref this.mix_cost, "mix cost");
            helper.Bind(ref this.master_bonus_explain, "master bonus explain");

            helper.Bind(ref this.buyable, "buyable");
            helper.Bind(ref this.price, "Price");

            helper.Bind(ref this.transferTime, "TransferTime(s)");
            helper.Bind(ref this.transferRound, "TransferRound");
            helper.Bind(ref this.howToGet_event, "Getevent");
        }

        /// <summary>
        /// Adds the card's skill bonuses to playerInfo and ignores a null playerInfo. Skill 0 is
        /// applied for any activeSkillIndex; skill 1 needs 2 or more and skill 2 needs 3 or more,
        /// so the value acts as a count of unlocked skills. For example, 2 applies skills 0 and 1,
        /// while 0, 1 or a negative value applies skill 0 alone.
        /// </summary>
        public void GetCardAbility(PlayerInfo playerInfo, int activeSkillIndex) {
            if(playerInfo == null) {
                return;
            }

            GetSkillAbility(this.skill_type[0], this.skill_value[0], playerInfo);

            if (activeSkillIndex >= 2) {
                GetSkillAbility(this.skill_type[1], this.skill_value[1], playerInfo);
            }

            if (activeSkillIndex >= 3) {
                GetSkillAbility(this.skill_type[2], this.skill_value[2], playerInfo);
            }

            return;
        }

        /// <summary>
        /// Adds skillValue to the one cards_*_ability total chosen by skillType, from 1 for shoot
        /// through 7 for stamina; any other type leaves playerInfo unchanged. Because it adds
        /// rather than sets, applying the same card twice doubles its effect on the totals.
        /// </summary>
        private void GetSkillAbility(int skillType, float skillValue, PlayerInfo playerInfo) {
            if (skillType == 1) /** 슛 강화.*/ {
                playerInfo.cards_shoot_ability += skillValue;
            } else if (skillType == 2) /** 드리블 강화. */{
                playerInfo.cards_dribble_ability += skillValue;
            } else if (skillType == 3) /** 수비 강화. */ {
                playerInfo.cards_defensive_ability += skillValue;
            } else if (skillType == 4) /** 패스 강화. */ {
                playerInfo.cards_passing_ability += skillValue;
            } else if (skillType == 5) /** 스피드 강화. */ {
                playerInfo.cards_speed_ability += skillValue;
            } else if (skillType == 6) /** 캐치 강화. */ {
                playerInfo.cards_catch_ability += skillValue;
            } else if (skillType == 7) /** 스테미나 강화. */ {
                playerInfo.cards_stamina_ability += skillValue;
            }

            return;
        }
    }

    /// <summary>
    /// Table row holding a formation value and one integer per position column; Serialize binds
    /// each field to the column with the same name.
    /// </summary>
    public class CreateTeamTable : TableElement {

        public int formation;
        public int cf;
        public int wf;
        public int cm;
        public int wm;
        public int cb;
        public int wb;
        public int gk;

        public CreateTeamTable() {

        }

        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.formation, "formation");
            helper.Bind(ref this.cf, "cf");
            helper.Bind(ref this.wf, "wf");
            helper.Bind(ref this.cm, "cm");
            helper.Bind(ref this.wm, "wm");
            helper.Bind(ref this.cb, "cb");
            helper.Bind(ref this.wb, "wb");
            helper.Bind(ref this.gk, "gk");
        }
    }
    //팩, 유니폼, 마스크, 공, 슈즈, 마스크 재료, 기능.
    public class BaseItemCard {
        /// <summary>
        /// Categories returned by GetItemTypeByItemCode and stored in baseItemType; each concrete
        /// card sets its own value in its constructor.
        /// </summary>
        public enum ITEM_TYPE {
            NONE = 0
            , ITEM_PACK = 1
            , UNIFORM = 2
            , SHOES = 3
            , BALL = 4
            , MASK = 5
            , MASK_MATERIAL = 6
            , FUNCTION = 7
            , EXTEND_FUNCTION = 8
            , GOLD = 9
            , CASH = 10
            , BALL_POINT = 11
            , SOCIAL_POINT = 12
            , BOOST = 13
            , MULTI_TICKET=14
        };


        /// <summary>
        /// 400013 lies between 400000 and 500000, so GetItemTypeByItemCode classes it as FUNCTION.
        /// </summary>
        public const int itemCloverCardCode = 400013;

		/// <summary>
		/// The 5xxxxx codes have no range rule: GetItemTypeByItemCode recognises only these five
		/// exact values, so 500000 or 500006 comes back as NONE.
		/// </summary>
		public const int itemGoldCardCode		= 500001;
		public const int itemCashCardCode		= 500002;
		public const int itemBallPointCardCode	= 500003;
		public const int itemSocialPointCardCode= 500004;
        public const int itemMultiTicketCardCode = 500005;

        /// <summary>
        /// All six expansion codes (700001 to 700006) fall inside the window that
        /// GetItemTypeByItemCode maps to EXTEND_FUNCTION; a code of 700007 or above would come back
        /// as NONE.
        /// </summary>
        public const int itemCostExpandCode1 = 700002;
        public const int itemCostExpandCode3 = 700004;
        public const int itemCostExpandCode5 = 700005;
        public const int itemCostExpandCode10 = 700006;

        public const int itemPlayerExpandCode = 700001;
        public const int itemSlotExpandCode = 700003;

        /// <summary>
        /// 400026 classifies as FUNCTION. 30017 lies between 1 and 99999, so it is an ITEM_PACK,
        /// and BasePackItem places it in the 30001–39999 MAGICBOX_PACK range.
        /// </summary>
        public const int itemInGameSpeedUpCode = 400026;
        public const int itemWelcomPackageCode = 30017;

        /// <summary>
        /// Category of this card; it stays NONE unless a subclass constructor sets it.
        /// </summary>
        public ITEM_TYPE baseItemType;

		/// <summary>
		/// Starts every card as NONE; subclass constructors run after this one and overwrite the
		/// value with their own category.
		/// </summary>
		public BaseItemCard() {
            this.baseItemType = ITEM_TYPE.NONE;
        }

        /// <summary>
        /// Base defaults for the virtual accessors are code 0, max count 1, use type 0, trade price
        /// 0 and an empty name; each subclass overrides only the accessors its table supplies.
        /// </summary>
        public virtual int GetItemCode() {
            return 0;
        }

		public virtual int GetMaxCount()
		{
			return 1;
		}

        public virtual int GetItemUseType()
        {
            return 0;
        }

        public virtual int GetTradePrice()
        {
            return 0;
        }

        public virtual string GetItemName() {
            return string.Empty;
        }

        /// <summary>
        /// Maps an item code to its category by range. Bounds are exclusive on both sides, so round
        /// numbers fall through: 100000, 200000, 300000, 400000, 600000 and 700000 all return NONE.
        /// So do zero, negatives, 500000–600000 apart from the five exact codes, 700007–800000, and
        /// 800100 upward. Example: 250000 is above 200000 and below 300000, giving SHOES; 800050
        /// passes every earlier test and reaches the last branch, giving MASK_MATERIAL.
        /// </summary>
        public static ITEM_TYPE GetItemTypeByItemCode(int itemCode) {
            ITEM_TYPE itemType = ITEM_TYPE.NONE;

            // The ranges and exact codes do not overlap, so at most one branch can match and the
            // order of the tests does not change the result.
            if (itemCode > 0 && itemCode < 100000) {
                itemType = ITEM_TYPE.ITEM_PACK;
            } else if (itemCode > 100000 && itemCode < 200000) {
                itemType = ITEM_TYPE.UNIFORM;
            } else if (itemCode > 200000 && itemCode < 300000) {
                itemType = ITEM_TYPE.SHOES;
            } else if (itemCode > 300000 && itemCode < 400000) {
                itemType = ITEM_TYPE.MASK;
            } else if (itemCode > 400000 && itemCode < 500000) {
                itemType = ITEM_TYPE.FUNCTION;
            } else if (itemCode > 600000 && itemCode < 700000) {
                itemType = ITEM_TYPE.BOOST;
            } else if (itemCode > 700000 && itemCode < 700007) {
                itemType = ITEM_TYPE.EXTEND_FUNCTION;
            } else if(itemCode==itemGoldCardCode) {
                itemType = ITEM_TYPE.GOLD;
            } else if (itemCode == itemCashCardCode) {
                itemType = ITEM_TYPE.CASH;
            } else if (itemCode == itemBallPointCardCode) {
                itemType = ITEM_TYPE.BALL_POINT;
            } else if (itemCode == itemSocialPointCardCode) {
                itemType = ITEM_TYPE.SOCIAL_POINT;
			} else if (itemCode == itemMultiTicketCardCode) {
				itemType = ITEM_TYPE.MULTI_TICKET;
			} else if (itemCode > 800000 && itemCode < 800100) {
                itemType = ITEM_TYPE.MASK_MATERIAL;
            }

            return itemType;
        }
    }

    /// <summary>
    /// Base for pack table rows. It carries the pack category plus default name and count
    /// accessors, which PlayerCardPack, UniformCardPack and MagicBoxCardPack override.
    /// </summary>
    public class BasePackItem {
        public enum ITEM_PACK_TYPE {
            NONE = 0
            , PLAYER_PACK = 1
            , UNIFORM_PACK = 2
            , MAGICBOX_PACK = 3
        };

        public ITEM_PACK_TYPE baseItemPackType;

        /// <summary>
        /// Runs before each pack subclass constructor, which then replaces NONE with its own
        /// category.
        /// </summary>
        public BasePackItem() {
            this.baseItemPackType = ITEM_PACK_TYPE.NONE;
        }

        /// <summary>
        /// Classifies a pack code with exclusive bounds: 1–9999 is a player pack, 20001–29999 a
        /// uniform pack and 30001–39999 a magic box. Codes 10000–20000, 30000, 40000 and above, and
        /// anything below 1 return NONE, even though BaseItemCard still types every code from 1 to
        /// 99999 as ITEM_PACK.
        /// </summary>
        public static ITEM_PACK_TYPE GetItemTypeByItemCode(int itemCode) {
            ITEM_PACK_TYPE grouptype = ITEM_PACK_TYPE.NONE;

            if (itemCode > 0 && itemCode < 10000) {
                grouptype = ITEM_PACK_TYPE.PLAYER_PACK;
            } else if (itemCode > 20000 && itemCode < 30000) {
                grouptype = ITEM_PACK_TYPE.UNIFORM_PACK;
            } else if (itemCode > 30000 && itemCode < 40000) {
                grouptype = ITEM_PACK_TYPE.MAGICBOX_PACK;
            }

            return grouptype;
        }

        public virtual string GetItemName() {
            return string.Empty;
        }

		public virtual int GetMaxCount()
        {
            return 1;
        }
    }

    //패키지 아이템
    public class PlayerCardPack : BasePackItem, TableElement {
        public int index;
        public int base_select_type;
        public string name;
        public string name_open_pack_title;
        public string name_in_inventory;
        public string title_prefab_name;

        public int direct_type;
        public int sort;
        public string atlas_name;
        public string plate_name;
        public string item_image_name;

        public int count;
        public int max_count;

        public int grade_type;
        public int grade_min;
        public int grade_max;

        public string explanation;

        public int show_pack;

        /// <summary>
        /// These four sprite names start as empty strings rather than null, so they hold a string
        /// even before Serialize has run.
        /// </summary>
        public string pack_atlas_name = string.Empty;
        public string pack_sprite_name = string.Empty;

        public string pack_head_sprite_name = string.Empty;
        public string pack_body_sprite_name = string.Empty;

        /// <summary>
        /// Sets the category to PLAYER_PACK, the one BasePackItem assigns to codes 1–9999.
        /// </summary>
        public PlayerCardPack() {
            this.baseItemPackType = ITEM_PACK_TYPE.PLAYER_PACK;
        }

        /// <summary>
        /// max_count comes from the "max count" column and is 0 until Serialize fills it.
        /// </summary>
        public override int GetMaxCount() {
            return this.max_count;
        }

        public override string GetItemName() {
            return this.name;
        }

        /// <summary>
        /// Several fields read columns with different names; for example, name_open_pack_title
        /// reads "shopopen label", name_in_inventory reads "manageteam label" and explanation reads
        /// "explanation1".
        /// </summary>
        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.base_select_type, "base select type");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.name_open_pack_title, "shopopen label");
            helper.Bind(ref this.name_in_inventory, "manageteam label");
            helper.Bind(ref this.title_prefab_name, "name prefab");

            helper.Bind(ref this.direct_type, "direct type");
            helper.Bind(ref this.sort, "sort");
            helper.Bind(ref this.atlas_name, "atlas name");
            helper.Bind(ref this.plate_name, "plate name");
            helper.Bind(ref this.item_image_name, "item image name");
            helper.Bind(ref this.count, "count");
            helper.Bind(ref this.max_count, "max count");
            helper.Bind(ref this.grade_type, "grade_type");
            helper.Bind(ref this.grade_min, "grade_min");
            helper.Bind(ref this.grade_max, "grade_max");
            helper.Bind(ref this.explanation, "explanation1");
            helper.Bind(ref this.show_pack, "show pack");
            helper.Bind(ref this.pack_atlas_name, "pack atlas name");
            helper.Bind(ref this.pack_sprite_name, "pack sprite name");
            helper.Bind(ref this.pack_head_sprite_name, "pack head sprite name");
            helper.Bind(ref this.pack_body_sprite_name, "pack body sprite name");
        }
    }

    // 유니폼 던지기
    public class UniformCardPack : BasePackItem, TableElement {
        public int index;
        public string name;

        public int durability;
        public int get_card_count;
        public int max_count;

        public string atlas_name;
        public string plate_name;
        public string item_image_name;

        public string explanation;

        /// <summary>
        /// Sets the category to UNIFORM_PACK, the one BasePackItem assigns to codes 20001–29999.
        /// </summary>
        public UniformCardPack() {
            this.baseItemPackType = ITEM_PACK_TYPE.UNIFORM_PACK;
        }

        public override int GetMaxCount() {
            return this.max_count;
        }

        public override string GetItemName() {
            return this.name;
        }

        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.durability, "durability");
            helper.Bind(ref this.get_card_count, "get card count");
            helper.Bind(ref this.max_count, "max count");

            helper.Bind(ref this.atlas_name, "atlas name");
            helper.Bind(ref this.plate_name, "plate name");
            helper.Bind(ref this.item_image_name, "item image name");

            helper.Bind(ref this.explanation, "explanation1");
        }
    }

    /// <summary>
    /// Magic box pack row: up to ten item code and count pairs held in parallel arrays, plus five
    /// gift-count percentage columns.
    /// </summary>
    public class MagicBoxCardPack : BasePackItem, TableElement {
        public int index;
        public int direct_type;
        public string name;
        public int max_count;

        /// <summary>
        /// gift_count_percent has 5 slots and item_code and item_count have 10 each, matching the
        /// fixed number of columns Serialize binds; slot i of item_code pairs with slot i of
        /// item_count.
        /// </summary>
        public int[] gift_count_percent = new int[5];
        public int[] item_code = new int[10];
        public int[] item_count = new int[10];

        public string atlas_name;
        public string plate_name;
        public string item_image_name;
        public string count_name;
        public string explanation;

        /// <summary>
        /// Sets the category to MAGICBOX_PACK, the one BasePackItem assigns to codes 30001–39999.
        /// </summary>
        public MagicBoxCardPack() {
            this.baseItemPackType = ITEM_PACK_TYPE.MAGICBOX_PACK;
        }

        public override int GetMaxCount() {
            return this.max_count;
        }

        public override string GetItemName() {
            return this.name;
        }

        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.direct_type, "direct type");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.max_count, "max count");

            helper.Bind(ref this.gift_count_percent[0], "F_gift count1 percent");
            helper.Bind(ref this.gift_count_percent[1], "F_gift count2 percent");
            helper.Bind(ref this.gift_count_percent[2], "F_gift count3 percent");
            helper.Bind(ref this.gift_count_percent[3], "F_gift count4 percent");
            helper.Bind(ref this.gift_count_percent[4], "F_gift count5 percent");

            // Column names are numbered from 1, hence i + 1: slot 0 reads "itemcode1" and
            // "count1", and slot 9 reads "itemcode10" and "count10". The loop bound must stay
            // equal to the array length, or Bind would be handed an index past the end.
            for (int i = 0; i < 10; ++i) {
                helper.Bind(ref this.item_code[i], "itemcode" + (i + 1));
                helper.Bind(ref this.item_count[i], "count" + (i + 1));
            }

            helper.Bind(ref this.atlas_name, "atlas name");
            helper.Bind(ref this.plate_name, "plate name");
            helper.Bind(ref this.item_image_name, "item image name");
            helper.Bind(ref this.count_name, "count name");
            helper.Bind(ref this.explanation, "explanation1");
        }
    }

	/// <summary>
	/// Item card that stands for a pack. It keeps the pack code and the pack table row that code
	/// resolves to, and forwards name and count queries to that row.
	/// </summary>
	public class ItemPackCard : BaseItemCard
	{
		public BasePackItem packItem;
		public int index;

		/// <summary>
		/// Resolves itemCode to a pack row. For a code outside every pack range it returns early,
		/// leaving index 0 and packItem null. Otherwise index keeps the code and packItem takes
		/// whatever the matching GameManager lookup returns; for example, 25000 goes to
		/// GetUniformCardPack.
		/// </summary>
		public ItemPackCard(int itemCode)
		{
			this.baseItemType = ITEM_TYPE.ITEM_PACK;
			this.packItem = null;
			this.index = 0;

			BasePackItem.ITEM_PACK_TYPE groupType = BasePackItem.GetItemTypeByItemCode(itemCode);

			if(groupType == BasePackItem.ITEM_PACK_TYPE.NONE)
			{
				return;
			}

			// Stored before the lookup, so GetItemCode reports the code even if the lookup returns
			// no row.
			this.index = itemCode;

			switch(groupType)
			{
			case BasePackItem.ITEM_PACK_TYPE.PLAYER_PACK:
				this.packItem = Instance.GetPlayerCardPack(itemCode);
				break;
			case BasePackItem.ITEM_PACK_TYPE.UNIFORM_PACK:
				this.packItem = Instance.GetUniformCardPack(itemCode);
				break;
			case BasePackItem.ITEM_PACK_TYPE.MAGICBOX_PACK:
				this.packItem = Instance.GetMagicBoxCardPack(itemCode);
				break;
			}
		}

		public override int GetItemCode()
		{
			return this.index;
		}

		/// <summary>
		/// Forwards to the pack row without a null check, so this method and GetItemName need a
		/// constructor call that resolved a pack row.
		/// </summary>
		public override int GetMaxCount()
		{
			return this.packItem.GetMaxCount();
		}

        public override string GetItemName() {
            return this.packItem.GetItemName();
        }
    }

	//유니폼 아이템 카드
    public partial class ItemUniformCard : BaseItemCard, TableElement {
        public int index;

		public string name;

		public string style;

		public int homePattern;
		public int awayPattern;
		public int homeKeeperPattern;
		public int awayKeeperPattern;
		public string logoSpriteName;
		public string logoCardSpriteName;

		public int grade;
		public int specialLevel;

		public int createCode;
        public int maxCount;
        public int equipSlot;

        public float shootAbility;
        public float dribbleAbility;
        public float defensiveAbility;
        public float passingAbility;
        public float speedAbility;
        public float catchAbility;
		public float staminaAbility;

		/// <summary>
		/// Each Vector3 holds one colour, with hue in x, saturation in y and lightness in z, filled
		/// from the three matching columns in Serialize.
		/// </summary>
		public Vector3 homeTop;
		public Vector3 homeBottom;
		public Vector3 homeKeeperTop;
		public Vector3 homeKeeperBottom;
		public Vector3 awayTop;
		public Vector3 awayBottom;
		public Vector3 awayKeeperTop;
		public Vector3 awayKeeperBottom;

        /// <summary>
        /// The pattern* vectors hold a second colour per garment in the same hue, saturation and
        /// lightness layout.
        /// </summary>
        public Vector3 patternHomeTop;
        public Vector3 patternHomeBottom;
        public Vector3 patternHomeKeeperTop;
        public Vector3 patternHomeKeeperBottom;
        public Vector3 patternAwayTop;
        public Vector3 patternAwayBottom;
        public Vector3 patternAwayKeeperTop;
        public Vector3 patternAwayKeeperBottom;

        public int trade_price;
        public String explain;


        /// <summary>
        /// Marks the card as UNIFORM, the category of codes 100001–199999.
        /// </summary>
        public ItemUniformCard() {
            baseItemType = ITEM_TYPE.UNIFORM;
        }

        public override int GetItemCode() {
            return this.index;
        }

        public override int GetMaxCount() {
            return this.maxCount;
        }

        public override int GetTradePrice()
        {
            return trade_price;
        }

        public override string GetItemName() {
            return this.name;
        }

        /// <summary>
        /// Vector3 components are bound one at a time by ref. This works because these are fields
        /// of this object, so ref reaches the stored struct itself rather than a copy returned from
        /// a property.
        /// </summary>
        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.style, "style");

            helper.Bind(ref this.homePattern, "home pattern");
            helper.Bind(ref this.awayPattern, "away pattern");
            helper.Bind(ref this.homeKeeperPattern, "home keeper pattern");
            helper.Bind(ref this.awayKeeperPattern, "away keeper pattern");
			// The two logo sprite names come from the "mark pattern" columns, not from columns
			// named after logos.
			helper.Bind(ref this.logoSpriteName, "mark pattern");
			helper.Bind(ref this.logoCardSpriteName, "mark pattern card");

			helper.Bind(ref this.grade, "grade");
			helper.Bind(ref this.specialLevel, "special lv");

			helper.Bind(ref this.createCode, "creat code");
            helper.Bind(ref this.maxCount, "max count");
            helper.Bind(ref this.equipSlot, "equip slot");

            helper.Bind(ref this.shootAbility, "shoot ability", false);
            helper.Bind(ref this.dribbleAbility, "dribble ability", false);
            helper.Bind(ref this.defensiveAbility, "defensive ability", false);
            helper.Bind(ref this.passingAbility, "passing ability", false);
            helper.Bind(ref this.speedAbility, "speed ability", false);
            helper.Bind(ref this.catchAbility, "catch ability", false);
			helper.Bind(ref this.staminaAbility, "stamina ability", false);

            helper.Bind(ref this.homeTop.x, "home top hue", false);
            helper.Bind(ref this.homeTop.y, "home top saturation", false);
            helper.Bind(ref this.homeTop.z, "home top lightness", false);

			helper.Bind(ref this.homeBottom.x, "home bottom hue", false);
			helper.Bind(ref this.homeBottom.y, "home bottom saturation", false);
			helper.Bind(ref this.homeBottom.z, "home bottom lightness", false);


			helper.Bind(ref this.homeKeeperTop.x, "home keeper top hue", false);
			helper.Bind(ref this.homeKeeperTop.y, "home keeper top saturation", false);
			helper.Bind(ref this.homeKeeperTop.z, "home keeper top lightness", false);

			helper.Bind(ref this.homeKeeperBottom.x, "home keeper bottom hue", false);
			helper.Bind(ref this.homeKeeperBottom.y, "home keeper bottom saturation", false);
			helper.Bind(ref this.homeKeeperBottom.z, "home keeper bottom lightness", false);

			helper.Bind(ref this.awayTop.x, "away top hue", false);
			helper.Bind(ref this.awayTop.y, "away top saturation", false);
			helper.Bind(ref this.awayTop.z, "away top lightness", false);

			helper.Bind(ref this.awayBottom.x, "away bottom hue", false);
			helper.Bind(ref this.awayBottom.y, "away bottom saturation", false);
			helper.Bind(ref this.awayBottom.z, "away bottom lightness", false);


			helper.Bind(ref this.awayKeeperTop.x, "away keeper top hue", false);
			helper.Bind(ref this.awayKeeperTop.y, "away keeper top saturation", false);
			helper.Bind(ref this.awayKeeperTop.z, "away keeper top lightness", false);

			helper.Bind(ref this.awayKeeperBottom.x, "away keeper bottom hue", false);
			helper.Bind(ref this.awayKeeperBottom.y, "away keeper bottom saturation", false);
			helper.Bind(ref this.awayKeeperBottom.z, "away keeper bottom lightness", false);

            helper.Bind(ref this.patternHomeTop.x, "pattern home top hue", false);
            helper.Bind(ref this.patternHomeTop.y, "pattern home top saturation", false);
            helper.Bind(ref this.patternHomeTop.z, "pattern home top lightness", false);

            helper.Bind(ref this.patternHomeBottom.x, "pattern home bottom hue", false);
            helper.Bind(ref this.patternHomeBottom.y, "pattern home bottom saturation", false);
            helper.Bind(ref this.patternHomeBottom.z, "pattern home bottom lightness", false);


            helper.Bind(ref this.patternHomeKeeperTop.x, "pattern home keeper top hue", false);
            helper.Bind(ref this.patternHomeKeeperTop.y, "pattern home keeper top saturation", false);
            helper.Bind(ref this.patternHomeKeeperTop.z, "pattern home keeper top lightness", false);

            helper.Bind(ref this.patternHomeKeeperBottom.x, "pattern home keeper bottom hue", false);
            helper.Bind(ref this.patternHomeKeeperBottom.y, "pattern home keeper bottom saturation", false);
            helper.Bind(ref this.patternHomeKeeperBottom.z, "pattern home keeper bottom lightness", false);

            helper.Bind(ref this.patternAwayTop.x, "pattern away top hue", false);
            helper.Bind(ref this.patternAwayTop.y, "pattern away top saturation", false);
            helper.Bind(ref this.patternAwayTop.z, "pattern away top lightness", false);

            helper.Bind(ref this.patternAwayBottom.x, "pattern away bottom hue", false);
            helper.Bind(ref this.patternAwayBottom.y, "pattern away bottom saturation", false);
            helper.Bind(ref this.patternAwayBottom.z, "pattern away bottom lightness", false);


            helper.Bind(ref this.patternAwayKeeperTop.x, "pattern away keeper top hue", false);
            helper.Bind(ref this.patternAwayKeeperTop.y, "pattern away keeper top saturation", false);
            helper.Bind(ref this.patternAwayKeeperTop.z, "pattern away keeper top lightness", false);

            helper.Bind(ref this.patternAwayKeeperBottom.x, "pattern away keeper bottom hue", false);
            helper.Bind(ref this.patternAwayKeeperBottom.y, "pattern away keeper bottom saturation", false);
            helper.Bind(ref this.patternAwayKeeperBottom.z, "pattern away keeper bottom lightness", false);

            helper.Bind(ref this.trade_price, "trade price");
            helper.Bind(ref this.explain, "explain");
        }

		/// <summary>
		/// Adds all seven uniform stat values to playerInfo's card totals once each, with no
		/// scaling; zero values leave those totals unchanged. A null playerInfo is ignored.
		/// </summary>
		public void GetCardAbility(PlayerInfo playerInfo) {
			if(playerInfo == null) {
				return;
			}
			playerInfo.cards_shoot_ability += shootAbility;
			playerInfo.cards_dribble_ability += dribbleAbility;
			playerInfo.cards_defensive_ability += defensiveAbility;
			playerInfo.cards_passing_ability += passingAbility;
			playerInfo.cards_speed_ability += speedAbility;
			playerInfo.cards_catch_ability += catchAbility;
			playerInfo.cards_stamina_ability += staminaAbility;

			return;
		}
    }

    //슈즈 아이템 카드
    public class ItemShoesCard : BaseItemCard, TableElement {
        public int index;
		public string name;

		public int grade;
        public int equipSlot;

        public float shootAbility;
        public float dribbleAbility;
        public float defensiveAbility;
        public float passingAbility;
        public float speedAbility;
        public float catchAbility;
		public float staminaAbility;
		public int maxCount;
        public int trade_price;
        public String explanation;
        public String spriteName;
        public String atlasName;
        public String plateName;
        public String shoesName;
        public String funtionName;
        public String labelName;

        /// <summary>
        /// Marks the card as SHOES, the category of codes 200001–299999.
        /// </summary>
        public ItemShoesCard() {
            this.baseItemType = ITEM_TYPE.SHOES;
        }

        public override int GetItemCode() {
            return this.index;
        }

		public override int GetMaxCount()
		{
			return this.maxCount;
		}

        public override int GetTradePrice()
        {
            return trade_price;
        }

        public override string GetItemName() {
            return this.name;
        }

        /// <summary>
        /// "funtion name" is the column key as spelled, so it must not be corrected here alone.
        /// </summary>
        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.name, "name");
			helper.Bind(ref this.grade, "grade");
            helper.Bind(ref this.equipSlot, "equip slot");

            helper.Bind(ref this.shootAbility, "shoot ability", false);
            helper.Bind(ref this.dribbleAbility, "dribble ability", false);
            helper.Bind(ref this.defensiveAbility, "defensive ability", false);
            helper.Bind(ref this.passingAbility, "passing ability", false);
            helper.Bind(ref this.speedAbility, "speed ability", false);
            helper.Bind(ref this.catchAbility, "catch ability", false);
            helper.Bind(ref this.staminaAbility, "stamina ability", false);
            helper.Bind(ref this.maxCount, "max count");
            helper.Bind(ref this.trade_price, "trade price");
            helper.Bind(ref this.explanation, "explanation1");
            helper.Bind(ref this.spriteName, "sprite name");
            helper.Bind(ref this.atlasName, "atlas name");
            helper.Bind(ref this.plateName, "plate name");
            helper.Bind(ref this.shoesName, "shoes name");
            helper.Bind(ref this.funtionName, "funtion name");
            helper.Bind(ref this.labelName, "label name");
        }

		/// <summary>
		/// Uses the same flat addition as the uniform card: each of the seven shoe values is added
		/// once to the matching total, and a null playerInfo is ignored.
		/// </summary>
		public void GetCardAbility(PlayerInfo playerInfo) {
			if (playerInfo == null) {
				return;
			}
			playerInfo.cards_shoot_ability += shootAbility;
			playerInfo.cards_dribble_ability += dribbleAbility;
			playerInfo.cards_defensive_ability += defensiveAbility;
			playerInfo.cards_passing_ability += passingAbility;
			playerInfo.cards_speed_ability += speedAbility;
			playerInfo.cards_catch_ability += catchAbility;
			playerInfo.cards_stamina_ability += staminaAbility;

			return;
		}
    }

    //마스크 아이템 카드
    public class ItemMaskCard : BaseItemCard, TableElement {
		/// <summary>
		/// Both codes lie between 300000 and 400000, so GetItemTypeByItemCode types them as MASK.
		/// </summary>
		public const int ironMaskCode	= 300020;
		public const int prostMaskCode	= 300021;

        public int index;
        public string name;

        public int equipSlot;
		public int slot_sort;
		public int open_type;
		public int clear_count;
        public int maxCount;
        public int maxLevel;
        public float shoot_ability;
        public float dribble_ability;
        public float defensive_ability;
        public float passing_ability;
        public float speed_ability;
        public float catch_ability;
        public float stamina_ability;

		public string cardName;
        public string myFaceName;
        public string enemyFaceName;
        public int specialFunction;
        public string normalfunction;
        public string speciafunction;
        public string atlas_name;
        public string maskbag_main;
        public string maskbag_deactive;
        public string explanation1;
        public string explanation2;

        /// <summary>
        /// Marks the card as MASK, the category of codes 300001–399999.
        /// </summary>
        public ItemMaskCard() {
            this.baseItemType = ITEM_TYPE.MASK;
        }

        public override int GetItemCode() {
            return this.index;
        }

        public override int GetMaxCount() {
            return this.maxCount;
        }

        public override string GetItemName() {
            return this.name;
        }

        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "code");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.equipSlot, "equip slot");
			helper.Bind(ref this.slot_sort, "slot sort");
			helper.Bind(ref this.open_type, "open type");
			helper.Bind(ref this.clear_count, "clear count");
            helper.Bind(ref this.maxCount, "max count");
            helper.Bind(ref this.maxLevel, "max level");
            helper.Bind(ref this.shoot_ability, "shoot ability", false);
            helper.Bind(ref this.dribble_ability, "dribble ability", false);
            helper.Bind(ref this.defensive_ability, "defensive ability", false);
            helper.Bind(ref this.passing_ability, "passing ability", false);
            helper.Bind(ref this.speed_ability, "speed ability", false);
            helper.Bind(ref this.catch_ability, "catch ability", false);
            helper.Bind(ref this.stamina_ability, "stamina ability", false);
            helper.Bind(ref this.cardName, "cardname");
            helper.Bind(ref this.myFaceName, "face");
            helper.Bind(ref this.enemyFaceName, "enemy face");
            helper.Bind(ref this.specialFunction, "special function");
            helper.Bind(ref this.normalfunction, "normalfunction");
            helper.Bind(ref this.speciafunction, "speciafunction");
            helper.Bind(ref this.atlas_name, "atlas name");
            helper.Bind(ref this.maskbag_main, "maskbag_main");
            helper.Bind(ref this.maskbag_deactive, "maskbag_deactive");
            helper.Bind(ref this.explanation1, "explanation1");
            helper.Bind(ref this.explanation2, "explanation2");
        }

        /// <summary>
        /// Adds the mask's seven base values, then adds a level bonus to each stat whose base value
        /// is positive. The bonus rises by 1 every five levels and stops at 4: levels 0–4 give 0,
        /// 5–9 give 1, 10–14 give 2, 15–19 give 3, and 20 and above give 4. Example: maskLevel 12
        /// with shoot_ability 3 and dribble_ability 0 adds 3 + 2 = 5 to shoot and nothing to
        /// dribble.
        /// </summary>
        public void GetCardAbility(PlayerInfo playerInfo, int maskLevel) {
            if (playerInfo == null) {
                return;
            }

            float bonusAbility = 0.0f;

            // Checked from the highest threshold down, so each level lands in exactly one tier; a
            // negative level gives no bonus.
            if (maskLevel >= 20) {
                bonusAbility = 4.0f;
            } else if (maskLevel >= 15) {
                bonusAbility = 3.0f;
            } else if (maskLevel >= 10) {
                bonusAbility = 2.0f;
            } else if (maskLevel >= 5) {
                bonusAbility = 1.0f;
            }

            playerInfo.cards_shoot_ability += shoot_ability;
            playerInfo.cards_dribble_ability += dribble_ability;
            playerInfo.cards_defensive_ability += defensive_ability;
            playerInfo.cards_passing_ability += passing_ability;
            playerInfo.cards_speed_ability += speed_ability;
            playerInfo.cards_catch_ability += catch_ability;
            playerInfo.cards_stamina_ability += stamina_ability;

            // Only stats the mask already raises get the bonus; a zero or negative base value is
            // skipped, so the bonus never creates a stat the mask lacks.
            if (bonusAbility > 0.0f) {
                if (shoot_ability > 0.0f) {
                    playerInfo.cards_shoot_ability += bonusAbility;
                }

                if (dribble_ability > 0.0f) {
                    playerInfo.cards_dribble_ability += bonusAbility;
                }

                if (defensive_ability > 0.0f) {
                    playerInfo.cards_defensive_ability += bonusAbility;
                }

                if (passing_ability > 0.0f) {
                    playerInfo.cards_passing_ability += bonusAbility;
                }

                if (speed_ability > 0.0f) {
                    playerInfo.cards_speed_ability += bonusAbility;
                }

                if (catch_ability > 0.0f) {
                    playerInfo.cards_catch_ability += bonusAbility;
                }

                if (stamina_ability > 0.0f) {
                    playerInfo.cards_stamina_ability += bonusAbility;
                }
            }

            return;
        }
    };

    //기능 카드
    public partial class ItemFunctionCard : BaseItemCard, TableElement {
        public int index;

		public string name;

		/// <summary>
		/// itemIndex is a separate field from index; GetItemCode returns index, not this value.
		/// </summary>
		public int itemIndex;
		public int maxCount;
		public int itemUseType;
        public int trade_price;

        public string atlas_path;
        public string atlas_name;
        public string plate_name;
        public string item_image_name;

        public int popup_buy;

        // 상품 등급 marketgrade.
        public int grade;

        // 상품 설명.
        public string explanation;

        public int howToGet_event;

        /// <summary>
        /// Fixed at seven slots, all starting at zero.
        /// </summary>
        public int[] howToGet_tournamentCupIndexArr = new int[7];

        /// <summary>
        /// FUNCTION is the category for codes 400001–499999, which includes the clover and in-game
        /// speed-up codes.
        /// </summary>
        public ItemFunctionCard() {
            this.baseItemType = ITEM_TYPE.FUNCTION;
        }

        public override int GetItemCode() {
            return this.index;
        }

		public override int GetMaxCount()
		{
			return this.maxCount;
		}

        /// <summary>
        /// The only class in this file that overrides GetItemUseType, so every other card shown
        /// here reports the base value 0.
        /// </summary>
        public override int GetItemUseType()
        {
            return this.itemUseType;
        }

        public override int GetTradePrice()
        {
            return this.trade_price;
        }

        public override string GetItemName() {
            return this.name;
        }
    }
};
