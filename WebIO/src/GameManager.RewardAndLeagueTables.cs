/*
 * Defines the row classes that load game data tables: reward tables, league and cup data, dummy
 * opponent teams, set decks, sounds, announcements, formations and shop items, all nested in
 * GameManager. Most classes bind their public fields to named columns in a Serialize method
 * through TableElementSerializer.Bind(ref field, key). Array fields are bound slot by slot, with
 * keys built from the loop counter, so each key must match its column name exactly. Arrays are
 * created in field initializers or constructors before Serialize runs, because Bind takes a
 * reference to an element and a null array would throw. SetDeckTable, MissionTable and Shop also
 * compute values from the data they hold.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Schema;

public partial class GameManager : MonoBehaviour {
    public partial class MissionTable : TableElement {
        /// <summary>
        /// Mission categories, read from the "type" column as an int and cast. NONE is 0 and DAY
        /// through CUP run from 1 to 9. ACHIEVEMENT is set to 20, so MAX is 21, and 10 to 19 have
        /// no name. A cast from any int still succeeds, so a value with no name can reach
        /// missionType.
        /// </summary>
        public enum MISSION_TYPE {
            NONE = 0,
            DAY,
            BASIC,
            CHALLENGE,
            CLUB,
            RIVAL,
            SEASON,
            EVENT,
            BINGO,
            CUP,
            ACHIEVEMENT = 20,
            MAX
        }

        /// <summary>
        /// Binds the mission columns in a fixed sequence. The loops share one counter between two
        /// key styles. Condition keys start at 1, as in "mission condition1" and "con1 min". League
        /// reward keys use the raw counter, as in "league0 reward1". At i = 4 the keys are "con5
        /// count" and "league4 count2".
        /// </summary>
        public void Serialize(TableElementSerializer helper) {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.tempMissionType, "type");
            // The cast runs after the Bind, so missionType reflects whatever tempMissionType holds
            // after that Bind. Moving this line above the Bind would cast the old value.
            this.missionType = (MissionTable.MISSION_TYPE)this.tempMissionType;
            helper.Bind(ref this.randomType, "rand type");
            helper.Bind(ref this.tryAgain, "try again");
            helper.Bind(ref this.rewardLeagueType, "reward league type");
            helper.Bind(ref this.leagueGradeCheck, "league grade check");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.diffType, "diffi type");
            helper.Bind(ref this.missionConditionViewNumberForGamePlay, "condition count view");
            helper.Bind(ref this.missionConditionViewFailForGamePlay, "condition result view");
            // Five condition slots, and five league reward slots in the same pass. Each pass binds
            // one slot of eleven parallel arrays, so all of those arrays need at least five
            // elements.
            for (int i = 0; i < 5; i++)
            {
                helper.Bind(ref this.missionCondition[i], string.Format("mission condition{0}", i + 1));
                helper.Bind(ref this.missionConditionMin[i], string.Format("con{0} min", i + 1));
                helper.Bind(ref this.missionConditionMax[i], string.Format("con{0} max", i + 1));
                helper.Bind(ref this.missionConditionCount[i], string.Format("con{0} count", i + 1));
                helper.Bind(ref this.missionConditionCardCode[i], string.Format("con{0} cardcode", i + 1));
                // The league keys use i, not i + 1, so the first league reward columns are named
                // "league0 ...", while the condition columns of the same pass end in 1.
                helper.Bind(ref this.rewardText1[i], string.Format("league{0} reward1 name", i));
                helper.Bind(ref this.rewardText2[i], string.Format("league{0} reward2 name", i));
                helper.Bind(ref this.leagueRewardItemCode1[i], string.Format("league{0} reward1", i));
                helper.Bind(ref this.leagueRewardItemCount1[i], string.Format("league{0} count1", i));
                helper.Bind(ref this.leagueRewardItemCode2[i], string.Format("league{0} reward2", i));
                helper.Bind(ref this.leagueRewardItemCount2[i], string.Format("league{0} count2", i));
            }
            // One scalar column sits between the array loops. The three prerequisite slots come
            // next as "prerequisite index1" to "prerequisite index3".
            helper.Bind(ref this.totalGameCountForBasicMission, "match count");
            for (int j = 0; j < 3; j++)
            {
                helper.Bind(ref this.precedenceMissionIndex[j], string.Format("prerequisite index{0}", j + 1));
            }
            // Two progress names, keyed "progress1 name" and "progress2 name".
            for (int k = 0; k < 2; k++)
            {
                helper.Bind(ref this.conditionText[k], string.Format("progress{0} name", k + 1));
            }
            helper.Bind(ref this.explain, "explain");
            helper.Bind(ref this.listOrder, "list order");
            helper.Bind(ref this.rewardGrade, "reward grade");
            helper.Bind(ref this.rewardSpriteName, "reward image");
        }
        /// <summary>
        /// Scans the five condition slots in order and returns true at the first slot equal to
        /// checkType, otherwise false. For example, slots {3, 7, 0, 0, 0} with checkType 7 return
        /// true at i = 1. A checkType of 0 matches any slot that holds 0.
        /// </summary>
        public bool IsConditionType(int checkType)
        {
            for (int i = 0; i < 5; i++)
            {
                // Exact int comparison. No range or enum check is made on checkType.
                if (this.missionCondition[i] == checkType)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// A row that pairs an int index with a text content, both read from columns of the same name.
    /// </summary>
    public class StringTable : TableElement {
        public int index;
        public string content;

        public StringTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.content, "content");
        }
    }
    /// <summary>
    /// A row that pairs an index with one float value.
    /// </summary>
    public class FormulaBalanceTable : TableElement {
        public int index;
        public float value;

        public FormulaBalanceTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            // Float columns in this file pass a third argument of false to Bind, and int and
            // string columns pass none. New float columns follow the same form.
            helper.Bind(ref this.value, "value", false);
        }
    }
    /// <summary>
    /// A row of ten item codes under one index.
    /// </summary>
    public class SingleRewardTable : TableElement {
        public int index;
        public int[] itemCode = new int[10];
        public SingleRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            // The index column key is used as written here, and it differs from the plain "index"
            // used by BattleRewardTable.
            helper.Bind(ref this.index, "Cilent ndex");
            // Keys run from "itemcode1" to "itemcode10": the counter plus one, turned into text
            // with no padding.
            for (int i = 0; i < 10; i++)
            {
                helper.Bind(ref this.itemCode[i], "itemcode" + ((i + 1)).ToString());
            }
        }
    }
    /// <summary>
    /// Same layout as SingleRewardTable, but the index is read from a column named "index".
    /// </summary>
    public class BattleRewardTable : TableElement {
        public int index;
        public int[] itemCode = new int[10];
        public BattleRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            for (int i = 0; i < 10; i++)
            {
                helper.Bind(ref this.itemCode[i], "itemcode" + ((i + 1)).ToString());
            }
        }
    }
    /// <summary>
    /// A reward row holding ten item codes, each paired with a percentage in getpercent at the same
    /// slot.
    /// </summary>
    public class CupInGameRewardTable : TableElement {
        public int index;
        public string name;
        public string explanation;
        public int[] itemCode = new int[10];
        public int[] getpercent = new int[10];
        public CupInGameRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.name, "name");
            // Slot i binds "itemcode{i+1}" and "F_getpercent{i+1}" together, so itemCode[2] and
            // getpercent[2] describe the same entry. The explanation column is bound only after
            // the loop.
            for (int i = 0; i < 10; i++)
            {
                helper.Bind(ref this.itemCode[i], "itemcode" + ((i + 1)).ToString());
                helper.Bind(ref this.getpercent[i], "F_getpercent" + ((i + 1)).ToString());
            }
            helper.Bind(ref this.explanation, "explanation1");
        }
    }
    /// <summary>
    /// A set deck row: identity and text columns, seven float ability bonuses plus a total, and
    /// eleven play codes.
    /// </summary>
    public class SetDeckTable : TableElement {
        public int index;
        public int set_code;
        public int sort;
        public string name;
        public string semi_name;
        public string set_name;
        public int set_type;
        public int set_count;
        public float shoot_ability;
        public float passing_ability;
        public float dribble_ability;
        public float defensive_ability;
        public float speed_ability;
        public float catch_ability;
        public float stamina_ability;
        public float total;
        public string explanation;
        public string set_effect_explain;
        public string master_bonus_comment;

        /// <summary>
        /// Created with eleven elements in the constructor, to match the eleven explicit binds in
        /// Serialize. A shorter array would throw at the first missing index.
        /// </summary>
        public int[] playcode;
        public SetDeckTable()
        {
            this.playcode = new int[11];
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.set_code, "set code");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.sort, "sort");
            helper.Bind(ref this.semi_name, "semi name");
            helper.Bind(ref this.set_name, "set name");
            helper.Bind(ref this.set_type, "set type");
            helper.Bind(ref this.set_count, "set count");
            helper.Bind(ref this.shoot_ability, "shoot ability", false);
            helper.Bind(ref this.passing_ability, "passing ability", false);
            helper.Bind(ref this.dribble_ability, "dribble ability", false);
            helper.Bind(ref this.defensive_ability, "defensive ability", false);
            helper.Bind(ref this.speed_ability, "speed ability", false);
            helper.Bind(ref this.catch_ability, "catch ability", false);
            helper.Bind(ref this.stamina_ability, "stamina ability", false);
            helper.Bind(ref this.total, "total", false);
            // The play codes are bound one by one, from "playcode1" into slot 0 through
            // "playcode11" into slot 10.
            helper.Bind(ref this.playcode[0], "playcode1");
            helper.Bind(ref this.playcode[1], "playcode2");
            helper.Bind(ref this.playcode[2], "playcode3");
            helper.Bind(ref this.playcode[3], "playcode4");
            helper.Bind(ref this.playcode[4], "playcode5");
            helper.Bind(ref this.playcode[5], "playcode6");
            helper.Bind(ref this.playcode[6], "playcode7");
            helper.Bind(ref this.playcode[7], "playcode8");
            helper.Bind(ref this.playcode[8], "playcode9");
            helper.Bind(ref this.playcode[9], "playcode10");
            helper.Bind(ref this.playcode[10], "playcode11");
            helper.Bind(ref this.explanation, "explanation");

            helper.Bind(ref this.set_effect_explain, "set effect explain");
            helper.Bind(ref this.master_bonus_comment, "master bonus comment");
        }
        /// <summary>
        /// Adds this set's seven ability bonuses to the matching cards_* totals on playerInfo. A
        /// null playerInfo returns with nothing changed.
        /// </summary>
        public void GetCardAbility(PlayerInfo playerInfo)
        {
            if (playerInfo == null)
            {
                return;
            }
            // Each line adds to the total rather than replacing it, so a second call for the same
            // player adds the bonus again. For example, shoot_ability 1.5 on a total of 10 gives
            // 11.5, and a second call gives 13. The total field is not added.
            playerInfo.cards_shoot_ability += this.shoot_ability;
            playerInfo.cards_dribble_ability += this.dribble_ability;
            playerInfo.cards_defensive_ability += this.defensive_ability;
            playerInfo.cards_passing_ability += this.passing_ability;
            playerInfo.cards_speed_ability += this.speed_ability;
            playerInfo.cards_catch_ability += this.catch_ability;
            playerInfo.cards_stamina_ability += this.stamina_ability;
        }
    }
    public partial class MultiSetDeckTable : TableElement {
        /// <summary>
        /// A row for a set built from several decks, with up to five deck codes and two float
        /// values, plus grade, effect and sort data.
        /// </summary>
        public int index;
        public string name;
        public int function_type1;
        public int set_type;
        public int deck_type;
        public int deck_count;
        public int grade;
        public int percent1;
        public int effect_type;
        public int effect_lv;
        public string function_explanation;
        public string explanation;
        public string master_bonus_comment;
        public int sort;

        /// <summary>
        /// Five deck code slots and two float value slots, both created by the constructor before
        /// Serialize binds into them.
        /// </summary>
        public int[] deck_code;
        public float[] deck_value;

        public MultiSetDeckTable()
        {
            this.deck_code = new int[5];
            this.deck_value = new float[2];
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.name, "name");
            helper.Bind(ref this.function_type1, "function type1");
            helper.Bind(ref this.set_type, "set type");
            helper.Bind(ref this.deck_type, "deck type");
            helper.Bind(ref this.deck_count, "deck count");
            // Deck codes map one to one from "deck code1" through "deck code5" into slots 0 to 4.
            helper.Bind(ref this.deck_code[0], "deck code1");
            helper.Bind(ref this.deck_code[1], "deck code2");
            helper.Bind(ref this.deck_code[2], "deck code3");
            helper.Bind(ref this.deck_code[3], "deck code4");
            helper.Bind(ref this.deck_code[4], "deck code5");
            // The two float values come from the columns with the F_ prefix.
            helper.Bind(ref this.deck_value[0], "F_value1", false);
            helper.Bind(ref this.deck_value[1], "F_value2", false);
            helper.Bind(ref this.grade, "grade");
            helper.Bind(ref this.percent1, "percent1");
            helper.Bind(ref this.effect_type, "effect type");
            helper.Bind(ref this.effect_lv, "effect lv");
            helper.Bind(ref this.function_explanation, "function explanation");
            helper.Bind(ref this.explanation, "explanation");
            helper.Bind(ref this.master_bonus_comment, "master bonus comment");

            helper.Bind(ref this.sort, "sort");
        }
    }
    /// <summary>
    /// The index is read from the "play mode" column, and the row holds four item codes.
    /// </summary>
    public class PlayModeBoostTable : TableElement {
        public int index;
        public int[] itemCode = new int[4];

        public PlayModeBoostTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "play mode");
            for (int i = 0; i < 4; i++)
            {
                // Keys run from "item1" to "item4".
                helper.Bind(ref this.itemCode[i], "item" + ((i + 1)).ToString());
            }
        }
    }
    /// <summary>
    /// A row of dummy score data keyed by day and time, with no index column. It holds five
    /// parallel arrays of win, lose, draw and win point counts.
    /// </summary>
    public class BattleDummyScoreTable : TableElement {
        public int day;
        public int time;
        public int[] win = new int[5];
        public int[] lose = new int[5];
        public int[] draw = new int[5];
        public int[] winPoint = new int[5];

        public BattleDummyScoreTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.day, "day");
            helper.Bind(ref this.time, "time");
            // Slot i binds win, lose, draw and winpoint with suffix i + 1, so slot 0 reads "win1",
            // "lose1", "draw1" and "winpoint1" together.
            for (int i = 0; i < 5; i++)
            {
                helper.Bind(ref this.win[i], "win" + (i + 1).ToString());
                helper.Bind(ref this.lose[i], "lose" + (i + 1).ToString());
                helper.Bind(ref this.draw[i], "draw" + (i + 1).ToString());
                helper.Bind(ref this.winPoint[i], "winpoint" + (i + 1).ToString());
            }
        }
    }
    /// <summary>
    /// A dummy opponent team: team number, name, emblem, eleven player codes and settings for
    /// manager, formation, uniform, level and condition, plus score, defence and balance values.
    /// </summary>
    public class BattleDummyTeamTable : TableElement {
        public int index;
        public string teamName;
        public int emblem;
        public int managerCode;
        public int formationIndex;
        public int representPlayerCode;
        public int uniformCode;
        public int[] playerCode = new int[11];
        public int playerLevel;
        public int playerCondition;
        public int battleScoreIndex;
        public int defenseType;
        public float teamBalance;

        public BattleDummyTeamTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            // The index comes from the "team number" column, and the emblem from "mark name".
            helper.Bind(ref this.index, "team number");
            helper.Bind(ref this.teamName, "team name");
            helper.Bind(ref this.emblem, "mark name");
            for (int i = 0; i < 11; i++)
            {
                // Player keys have no padding ("player1" to "player11"). The league and cup team
                // tables use two-digit keys instead.
                helper.Bind(ref this.playerCode[i], "player" + ((i + 1)).ToString());
            }
            helper.Bind(ref this.managerCode, "manager");
            helper.Bind(ref this.formationIndex, "formation");
            helper.Bind(ref this.representPlayerCode, "rep player");
            helper.Bind(ref this.uniformCode, "uniform number");
            helper.Bind(ref this.playerLevel, "lv");
            helper.Bind(ref this.playerCondition, "condition");
            helper.Bind(ref this.battleScoreIndex, "battlescore index");
            helper.Bind(ref this.defenseType, "defence type");
            helper.Bind(ref this.teamBalance, "team balance", false);
        }
    }
    /// <summary>
    /// A row that pairs an index from the "class" column with a battle name and two gold amounts.
    /// minGold comes from "lost three point" and maxGold from "win three over".
    /// </summary>
    public class RewardBattleTable : TableElement {
        public int index;
        public string className;
        public int minGold;
        public int maxGold;

        public RewardBattleTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "class");
            helper.Bind(ref this.className, "battle name");
            helper.Bind(ref this.minGold, "lost three point");
            helper.Bind(ref this.maxGold, "win three over");
        }
    }
    /// <summary>
    /// A reward row for a rank range in a class. rank_min and rank_max bound the range, and item,
    /// count and sprite name describe what is given.
    /// </summary>
    public class GroupRankRewardTable : TableElement {
        public int classNumber;
        public string className;
        public int rank_min;
        public int rank_max;
        public int item;
        public int count;
        public string spriteName;
        public string rankExplain;
        public string rewardExplain;

        public GroupRankRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.classNumber, "class number");
            helper.Bind(ref this.className, "class name");
            helper.Bind(ref this.rank_min, "rank min");
            helper.Bind(ref this.rank_max, "rank max");
            helper.Bind(ref this.item, "item");
            helper.Bind(ref this.count, "count");
            helper.Bind(ref this.spriteName, "sprite name");
            helper.Bind(ref this.rankExplain, "rank explain");
            helper.Bind(ref this.rewardExplain, "Reward explain");
        }
    }
    /// <summary>
    /// A reward row keyed by a minimum and maximum rank count, with the rank, item code, sprite
    /// name and count.
    /// </summary>
    public class FriendBattleRewardTable : TableElement {
        public int rankMinCount;
        public int rankMaxCount;
        public int rank;
        public int item;
        public string spriteName;
        public int count;

        public FriendBattleRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.rankMinCount, "rank min count");
            helper.Bind(ref this.rankMaxCount, "rank max count");
            helper.Bind(ref this.rank, "rank");
            helper.Bind(ref this.item, "item");
            helper.Bind(ref this.spriteName, "sprite name");
            helper.Bind(ref this.count, "count");
        }
    }
    /// <summary>
    /// A league reward row keyed by grade and year. minPoint and maxPoint use the same column keys
    /// that RewardBattleTable uses for its gold.
    /// </summary>
    public class SingleLeagueRewardTable : TableElement {
        public int grade;
        public int year;
        public string leagueName;
        public int minPoint;
        public int maxPoint;

        public SingleLeagueRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.grade, "league grade");
            helper.Bind(ref this.year, "year");
            helper.Bind(ref this.leagueName, "league name");
            helper.Bind(ref this.minPoint, "lost three point");
            helper.Bind(ref this.maxPoint, "win three over");
        }
    }
    /// <summary>
    /// Gold per cup. The index comes from "CupIndex" and the gold from "win one point".
    /// </summary>
    public class CupRewardGoldTable : TableElement {
        public int index;
        public int gold;

        public CupRewardGoldTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "CupIndex");
            helper.Bind(ref this.gold, "win one point");
        }
    }
    /// <summary>
    /// A reward for one rank entry: rank type, a float rank value from "F_rank value", one item
    /// code with its count, a sprite name and a title.
    /// </summary>
    public class GoldenGoalRewardTable : TableElement {
        public int index;
        public int rankType;
        public float rankValue;
        public int itemCode;
        public int itemCount;
        public string spriteName;
        public string rankTitle;

        public GoldenGoalRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.rankType, "rank type");
            helper.Bind(ref this.rankValue, "F_rank value", false);
            helper.Bind(ref this.itemCode, "get item code");
            helper.Bind(ref this.itemCount, "get item count");
            helper.Bind(ref this.spriteName, "sprite name");
            helper.Bind(ref this.rankTitle, "rank title");
        }
    }
    /// <summary>
    /// Same columns as GoldenGoalRewardTable, plus a second item code and count, from "get item
    /// code2" and "get item count2".
    /// </summary>
    public class SuperCupRewardTable : TableElement {
        public int index;
        public int rankType;
        public float rankValue;
        public int itemCode;
        public int itemCount;
        public int itemCode2;
        public int itemCount2;
        public string spriteName;
        public string rankTitle;

        public SuperCupRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.rankType, "rank type");
            helper.Bind(ref this.rankValue, "F_rank value", false);
            helper.Bind(ref this.itemCode, "get item code");
            helper.Bind(ref this.itemCount, "get item count");
            helper.Bind(ref this.itemCode2, "get item code2");
            helper.Bind(ref this.itemCount2, "get item count2");
            helper.Bind(ref this.spriteName, "sprite name");
            helper.Bind(ref this.rankTitle, "rank title");
        }
    }
    /// <summary>
    /// Float ability buffs keyed by a win count, one for each of the seven abilities that
    /// SetDeckTable also carries.
    /// </summary>
    public class SuperCupDefenseBuffTable : TableElement {
        public int winCount;
        public float shootAbility;
        public float passingAbility;
        public float defensiveAbility;
        public float dribbleAbility;
        public float speedAbility;
        public float staminaAbility;
        public float catchAbility;

        public SuperCupDefenseBuffTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.winCount, "wincount");
            helper.Bind(ref this.shootAbility, "shoot ability", false);
            helper.Bind(ref this.passingAbility, "passing ability", false);
            helper.Bind(ref this.defensiveAbility, "defensive ability", false);
            helper.Bind(ref this.dribbleAbility, "dribble ability", false);
            helper.Bind(ref this.speedAbility, "speed ability", false);
            helper.Bind(ref this.staminaAbility, "stamina ability", false);
            helper.Bind(ref this.catchAbility, "catch ability", false);
        }
    }
    /// <summary>
    /// A row of ten item codes under an index, with keys "itemcode1" to "itemcode10".
    /// </summary>
    public class SuperCupGameRewardTable : TableElement {
        public int index;
        public int[] itemCode = new int[10];

        public SuperCupGameRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            for (int i = 0; i < 10; i++)
            {
                helper.Bind(ref this.itemCode[i], "itemcode" + ((i + 1)).ToString());
            }
        }
    }
    /// <summary>
    /// Intro reward data for one league grade and year: the values top1 to top3 and normal, and two
    /// items, each with an item code, a count and a sprite name.
    /// </summary>
    public class SingleLeagueIntroRewardTable : TableElement {
        public int index;
        public int leagueGrade;
        public int year;
        public string leagueName;
        public int top1;
        public int top2;
        public int top3;
        public int normal;
        public int itemImage1;
        public int itemCount1;
        public int itemImage2;
        public int itemCount2;
        public string spriteName1;
        public string spriteName2;

        public SingleLeagueIntroRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.leagueGrade, "league grade");
            helper.Bind(ref this.year, "year");
            helper.Bind(ref this.leagueName, "league name");
            helper.Bind(ref this.top1, "top1");
            helper.Bind(ref this.top2, "top2");
            helper.Bind(ref this.top3, "top3");
            helper.Bind(ref this.normal, "normal");
            // The binds follow the item image, then its count, then its sprite name for item 1,
            // and repeat that order for item 2. The fields are declared in a different order.
            helper.Bind(ref this.itemImage1, "item image1");
            helper.Bind(ref this.itemCount1, "item count1");
            helper.Bind(ref this.spriteName1, "sprite name1");
            helper.Bind(ref this.itemImage2, "item image2");
            helper.Bind(ref this.itemCount2, "item count2");
            helper.Bind(ref this.spriteName2, "sprite name2");
        }
    }
    /// <summary>
    /// A row keyed by stage number, with a base reward and three reward values.
    /// </summary>
    public class SpecialModeRewardTable : TableElement {
        public int stage_number;
        public int base_reward;
        public int reward1;
        public int reward2;
        public int reward3;

        public SpecialModeRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.stage_number, "stage num");
            helper.Bind(ref this.base_reward, "base reward");
            helper.Bind(ref this.reward1, "reward1");
            helper.Bind(ref this.reward2, "reward2");
            helper.Bind(ref this.reward3, "reward3");
        }
    }
    /// <summary>
    /// A reward row keyed by count, with two item code and count pairs and a reward text.
    /// </summary>
    public class InviteFriendRewardTable : TableElement {
        public int count;
        public int itemCode1;
        public int itemCount1;
        public int itemCode2;
        public int itemCount2;
        public string rewardText;

        public InviteFriendRewardTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.count, "count");
            helper.Bind(ref this.itemCode1, "itemcode1");
            helper.Bind(ref this.itemCount1, "count1");
            helper.Bind(ref this.itemCode2, "itemcode2");
            helper.Bind(ref this.itemCount2, "count2");
            helper.Bind(ref this.rewardText, "reward text");
        }
    }
    /// <summary>
    /// Ability levels for a league, round and year. The level comes from the "lv" column and the
    /// seven abilities are floats.
    /// </summary>
    public class SingleLeaguelevelTable : TableElement {
        public int index;
        public int league;
        public int round;
        public int year;
        public int level;
        public float shoot_ability;
        public float dribble_ability;
        public float defensive_ability;
        public float passing_ability;
        public float speed_ability;
        public float catch_ability;
        public float stamina_ability;

        public SingleLeaguelevelTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.league, "league");
            helper.Bind(ref this.round, "round");
            helper.Bind(ref this.year, "year");
            helper.Bind(ref this.level, "lv");
            helper.Bind(ref this.shoot_ability, "shoot ability", false);
            helper.Bind(ref this.dribble_ability, "dribble ability", false);
            helper.Bind(ref this.defensive_ability, "defensive ability", false);
            helper.Bind(ref this.passing_ability, "passing ability", false);
            helper.Bind(ref this.speed_ability, "speed ability", false);
            helper.Bind(ref this.catch_ability, "catch ability", false);
            helper.Bind(ref this.stamina_ability, "stamina ability", false);
        }
    }
    /// <summary>
    /// A league opponent team: league index, year, eleven players, manager, formation, AI and
    /// tactics columns, and a sprite collection path.
    /// </summary>
    public class SingleLeagueTeamTable : TableElement {
        public int index;
        public int league;
        public int year;
        public string teamName;
        public int markName;
        public int condition;

        public int[] player = new int[11];

        public int manager;
        public int formation;
        public int team_balance;
        public int represent_player;
        public string description;
        public int uniform_number;
        public int aiType;
        public string repCardName;
        public int setDeck;
        public int tacticsAttack;
        public int tacticsDefense;
        public int tacticsShoot;
        public int tacticsPass;
        public int tacticsBreakthrough;
        public string fieldSpriteCollectionPath;
        public SingleLeagueTeamTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "team number");
            helper.Bind(ref this.league, "league index");
            helper.Bind(ref this.year, "year");
            helper.Bind(ref this.teamName, "team name");
            helper.Bind(ref this.markName, "mark name");
            helper.Bind(ref this.condition, "condition");
            // The "{0:D2}" format pads to two digits, so the keys are "player01" through
            // "player11".
            for (int i = 0; i < 11; i++)
            {
                helper.Bind(ref this.player[i], string.Format("player{0:D2}", i + 1));
            }
            helper.Bind(ref this.manager, "manager");
            helper.Bind(ref this.formation, "formation");
            helper.Bind(ref this.team_balance, "team balance");
            helper.Bind(ref this.represent_player, "rep player");
            helper.Bind(ref this.description, "description");
            helper.Bind(ref this.uniform_number, "uniform number");
            // aiType comes from the "defence type" column, and the five tactics fields come from
            // "ai type1" through "ai type5", in the order attack, defense, shoot, pass,
            // breakthrough.
            helper.Bind(ref this.aiType, "defence type");
            helper.Bind(ref this.repCardName, "rep cardname");
            helper.Bind(ref this.setDeck, "set deck");
            helper.Bind(ref this.tacticsAttack, "ai type1");
            helper.Bind(ref this.tacticsDefense, "ai type2");
            helper.Bind(ref this.tacticsShoot, "ai type3");
            helper.Bind(ref this.tacticsPass, "ai type4");
            helper.Bind(ref this.tacticsBreakthrough, "ai type5");
            helper.Bind(ref this.fieldSpriteCollectionPath, "sprite collection path");
        }
    }
    /// <summary>
    /// Same team layout and column keys as SingleLeagueTeamTable, without the league and year
    /// columns.
    /// </summary>
    public class CupTeamTable : TableElement {
        public int index;
        public string teamName;
        public int markName;
        public int condition;

        public int[] player = new int[11];

        public int manager;
        public int formation;
        public int team_balance;
        public int represent_player;
        public string description;
        public int uniform_number;
        public int aiType;
        public string repCardName;
        public int setDeck;
        public int tacticsAttack;
        public int tacticsDefense;
        public int tacticsShoot;
        public int tacticsPass;
        public int tacticsBreakthrough;
        public string fieldSpriteCollectionPath;
        public CupTeamTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "team number");
            helper.Bind(ref this.teamName, "team name");
            helper.Bind(ref this.markName, "mark name");
            helper.Bind(ref this.condition, "condition");
            // Two-digit player keys, as in SingleLeagueTeamTable: "player01" to "player11".
            for (int i = 0; i < 11; i++)
            {
                helper.Bind(ref this.player[i], string.Format("player{0:D2}", i + 1));
            }
            helper.Bind(ref this.manager, "manager");
            helper.Bind(ref this.formation, "formation");
            helper.Bind(ref this.team_balance, "team balance");
            helper.Bind(ref this.represent_player, "rep player");
            helper.Bind(ref this.description, "description");
            helper.Bind(ref this.uniform_number, "uniform number");
            helper.Bind(ref this.aiType, "defence type");
            helper.Bind(ref this.repCardName, "rep cardname");
            helper.Bind(ref this.setDeck, "set deck");
            helper.Bind(ref this.tacticsAttack, "ai type1");
            helper.Bind(ref this.tacticsDefense, "ai type2");
            helper.Bind(ref this.tacticsShoot, "ai type3");
            helper.Bind(ref this.tacticsPass, "ai type4");
            helper.Bind(ref this.tacticsBreakthrough, "ai type5");
            helper.Bind(ref this.fieldSpriteCollectionPath, "sprite collection path");
        }
    }
    /// <summary>
    /// One schedule round for a year, with up to ten matches. team1[i] and team2[i] hold the two
    /// sides of match i + 1.
    /// </summary>
    public class SingleLeagueScheduleTable : TableElement {
        public int index;
        public int round;
        public int year;

        public int[] team1 = new int[10];
        public int[] team2 = new int[10];

        /// <summary>
        /// Every slot starts at -1 rather than the int default of 0. Any slot that Serialize leaves
        /// unchanged therefore still holds -1.
        /// </summary>
        public SingleLeagueScheduleTable()
        {
            for (int i = 0; i < 10; i++)
            {
                this.team1[i] = -1;
                this.team2[i] = -1;
            }
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.round, "round");
            helper.Bind(ref this.year, "year");
            for (int i = 0; i < 10; i++)
            {
                // Match keys count from 1. Slot 0 reads "match1 team1" and "match1 team2".
                helper.Bind(ref this.team1[i], string.Format("match{0} team1", i + 1));
                helper.Bind(ref this.team2[i], string.Format("match{0} team2", i + 1));
            }
        }
    }
    /// <summary>
    /// Up to nine announcement lines for an index and gender, each paired with a sound value at the
    /// same slot.
    /// </summary>
    public class AnnounceMentTable : TableElement {
        public int index;
        public int gender;
        public string[] ments = new string[9];
        public int[] mentSounds = new int[9];

        public AnnounceMentTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.gender, "gender");

            // Both loops run over the array lengths (nine each), so resizing an array changes how
            // many columns are bound. The keys are "ment1" to "ment9".
            for (int i = 0; i < this.ments.Length; i++) {
                helper.Bind(ref this.ments[i], "ment" + (i + 1).ToString());
            }
            // Sound keys put the number in the middle, as in "ment1sound".
            for (int i = 0; i < this.mentSounds.Length; i++) {
                helper.Bind(ref this.mentSounds[i], "ment" + (i + 1).ToString() + "sound");
            }
        }
    }
    /// <summary>
    /// A sound entry: name, resource and several int settings (use, sound type, gender, group,
    /// rand, play percent, loop, overlap, priority), plus a float distance.
    /// </summary>
    public class SoundTable : TableElement {
        public int index;
        public string name;
        public int useType;
        public int soundType;
        public int gender;
        public int groupType;
        public int random;
        public int playPercent;
        public int loop;
        public int overlap;
        public int priority;
        public float maxSoundDistance;
        public string resource;

        public SoundTable()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.name, "name");
            // resource is bound right after name, ahead of the int settings, although it is
            // declared last.
            helper.Bind(ref this.resource, "resource");
            helper.Bind(ref this.useType, "use type");
            helper.Bind(ref this.soundType, "sound type");
            helper.Bind(ref this.gender, "gender");
            helper.Bind(ref this.groupType, "group");
            helper.Bind(ref this.random, "rand");
            helper.Bind(ref this.playPercent, "prob");
            helper.Bind(ref this.loop, "loop");
            helper.Bind(ref this.overlap, "overlap");
            helper.Bind(ref this.priority, "priority");
            // maxSoundDistance is read from the "ddistance" column key as written.
            helper.Bind(ref this.maxSoundDistance, "ddistance", false);
        }
    }
    /// <summary>
    /// One player slot in a formation: its position name, float x/z targets and boundaries for the
    /// start, defense, attacking movement and defensive movement, a card grid position, and up to
    /// six chemistry links.
    /// </summary>
    public class Formation : TableElement {
        public int index;
        public int formation;
        public int playerIndex;
        public string position;
        public float init_x;
        public float init_z;
        public float defense_x;
        public float defense_z;
        public float defense_boundary_x;
        public float defense_boundary_z;
        public float move_attack_x;
        public float move_attack_z;
        public float move_defense_x;
        public float move_defense_z;
        public float move_attack_boundary_x;
        public float move_attack_boundary_z;
        public float move_defense_boundary_x;
        public float move_defense_boundary_z;
        public int card_x;
        public int card_y;
        public int chemistryCount;
        /// <summary>
        /// A fixed six slots. chemistryCount is read separately, and the loop always binds all six
        /// slots whatever that count holds.
        /// </summary>
        public int[] chemistry = new int[6];
        /// <summary>
        /// Serialize does not bind this field, so a newly built row holds 0f here.
        /// </summary>
        public float noBallCoverRangeHalfZ;
        public Formation()
        {
        }

        public void Serialize(TableElementSerializer helper)
        {
            helper.Bind(ref this.index, "index");
            helper.Bind(ref this.formation, "formation");
            helper.Bind(ref this.playerIndex, "player index");
            helper.Bind(ref this.position, "position");
            helper.Bind(ref this.init_x, "init x", false);
            helper.Bind(ref this.init_z, "init z", false);
            helper.Bind(ref this.defense_x, "defense x", false);
            helper.Bind(ref this.defense_z, "defense z", false);
            helper.Bind(ref this.defense_boundary_x, "defense boundary x", false);
            helper.Bind(ref this.defense_boundary_z, "defense boundary z", false);
            helper.Bind(ref this.move_attack_x, "move attack x", false);
            helper.Bind(ref this.move_attack_z, "move attack z", false);
            helper.Bind(ref this.move_defense_x, "move defense x", false);
            helper.Bind(ref this.move_defense_z, "move defense z", false);
            helper.Bind(ref this.move_attack_boundary_x, "move attack boundary x", false);
            helper.Bind(ref this.move_attack_boundary_z, "move attack boundary z", false);
            helper.Bind(ref this.move_defense_boundary_x, "move defense boundary x", false);
            helper.Bind(ref this.move_defense_boundary_z, "move defense boundary z", false);
            helper.Bind(ref this.card_x, "card x");
            helper.Bind(ref this.card_y, "card y");
            helper.Bind(ref this.chemistryCount, "chemistry count");
            for (int i = 0; i < 6; i++)
            {
                // Concatenating an int gives keys "chemistry1" to "chemistry6".
                helper.Bind(ref this.chemistry[i], "chemistry" + ((i + 1)));
            }
        }
    }
    /// <summary>
    /// Holds shared item code constants and no instance data.
    /// </summary>
    public class ShopBaseItem
    {
        public ShopBaseItem()
        {
        }

        /// <summary>
        /// These are const, so code that uses them gets the values compiled in. Changing one
        /// requires rebuilding every user.
        /// </summary>
        public const int itemCostExpandCode1 = 113;
        public const int itemCostExpandCode2 = 114;
        public const int itemCostExpandCode3 = 150;
        public const int itemCostExpandCode5 = 151;
        public const int itemCostExpandCode10 = 152;
        public const int itemPlayerExpandCode = 115;
        public const int itemSlotExpandCode = 116;
    }
    public partial class Shop : TableElement {
        /// <summary>
        /// Shop item categories 0 to 5, compared against the type field.
        /// </summary>
        public const int TYPE_PLAYER = 0;
        public const int TYPE_EQUIPMENT = 1;
        public const int TYPE_CONSUMABLE = 2;
        public const int TYPE_GOLD = 3;
        public const int TYPE_CHAGUBALL = 4;
        public const int TYPE_WHISTLE = 5;
        public int index;
        public string name;
        public string name_pack_title;
        public string title_prefab_name;
        public int present;
        public int viewtype;
        public int viewDirect;
        public int type;
        private int tempPayType;
        public PAY_TYPE payType;
        public string product_id;
        public int showCount;
        public int count;
        public int addMark;
        public int basePrice;
        public float iosPrice;
        public int repurchasePrice;
        public int itemIndex;
        public string atlas;
        public string itemImageName;
        public string plateName;
        public int dynamic_name;
        public string explanation1;
        public string explanation2;
        public int sortValue;
        public int eventmarkType;
        private int tempChargePopup;
        public CHARGE_TYPE chargePopup;
        public int defaultBasePrice;
        public int minStar;
        public int maxStar;

        public Shop()
        {
        }

        /// <summary>
        /// Returns basePrice, converted to float, when product_id is exactly "none", and iosPrice
        /// otherwise. For example, product_id "none" with basePrice 300 returns 300f. Any other id,
        /// null included, returns iosPrice.
        /// </summary>
        public float price
        {
            get
            {
                // An exact, case-sensitive string equality check.
                if (this.product_id == "none")
                {
                    return this.basePrice;
                }
                return this.iosPrice;
            }
        }
        /// <summary>
        /// Returns null for "none" products. Otherwise asks RavenManager for the display amount of
        /// product_id and returns it when that call reports success, or null when it does not.
        /// </summary>
        public string defaultPriceString
        {
            get
            {
                if (this.product_id == "none")
                {
                    return null;
                }
                string result;
                // The out value is used only when the call returns true, so a failed lookup never
                // returns a partial value.
                if (RavenManager.Instance.GetItemDisplayAmount(this.product_id, out result))
                {
                    return result;
                }
                return null;
            }
        }
    }
}
