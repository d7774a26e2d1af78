/// <summary>
/// Row classes of the tables GameManager loads that no other file holds. Each Serialize binds
/// one row's columns in file order, the columns being those the callers read.
/// </summary>
public partial class GameManager
{
	#region Cup mode tables
	/// <summary>
	/// Cash to finish a cup at once. time[k - 1] belongs to CupFinishNow2 row k.
	/// </summary>
	public class CupFinishNowTable : TableElement
	{
		public int		index;
		public int[]	time = new int[10];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			for (int i = 0; i < time.Length; ++i)
			{
				helper.Bind(ref time[i], "time" + (i + 1));
			}
		}
	}

	/// <summary>
	/// Remaining-time steps in seconds, keyed 1, 2, ... in ascending value order.
	/// </summary>
	public class CupFinishNowTable2 : TableElement
	{
		public int index;
		public int value;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref value, "value");
		}
	}

	/// <summary>
	/// The three missions of a cup: condition i (a CupMissionInfo row) with its values and reward.
	/// </summary>
	public class CupMissionTable : TableElement
	{
		public int		index;
		public int[]	condition = new int[3];
		public int[]	value1 = new int[3];
		public int[]	value2 = new int[3];
		public int[]	rewardvalue = new int[3];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			for (int i = 0; i < 3; ++i)
			{
				helper.Bind(ref condition[i], "condition" + (i + 1));
				helper.Bind(ref value1[i], "value" + (i + 1) + "_1");
				helper.Bind(ref value2[i], "value" + (i + 1) + "_2");
				helper.Bind(ref rewardvalue[i], "reward" + (i + 1));
			}
		}
	}

	/// <summary>
	/// Mission text with factornum format arguments ({0}, {1}).
	/// </summary>
	public class CupMissionInfoTable : TableElement
	{
		public int		index;
		public string	text;
		public int		factornum;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref text, "text");
			helper.Bind(ref factornum, "factor num");
		}
	}

	/// <summary>
	/// Reward card codes of a cup; daily cups show entries 8 and 9.
	/// </summary>
	public class CupRewardTable : TableElement
	{
		public int		index;
		public int[]	card = new int[10];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			for (int i = 0; i < card.Length; ++i)
			{
				helper.Bind(ref card[i], "card" + (i + 1));
			}
		}
	}
	#endregion Cup mode tables

	#region Transfer market tables
	/// <summary>
	/// The price of refresh number index, with the ability and potential ranges offered.
	/// </summary>
	public class TransferMarketTable : TableElement
	{
		public int		index;
		public int		price;
		public int[]	ability = new int[6];
		public int[]	potential = new int[6];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref price, "price");
			for (int i = 0; i < 6; ++i)
			{
				helper.Bind(ref ability[i], "ability" + (i + 1));
			}
			for (int i = 0; i < 6; ++i)
			{
				helper.Bind(ref potential[i], "potential" + (i + 1));
			}
		}
	}

	/// <summary>
	/// One level of a scouter slot; rows of one index come in level order. type[0] picks what
	/// value[0] (a percent) discounts: 1 refresh cost, 2 scouting time, 8 scouting cost.
	/// </summary>
	public class ScouterTable : TableElement
	{
		public int		index;
		public string	name;
		public string	spriteName;
		public string	explanation;
		public int		price;
		public int		priceLevelUp;
		public int		timeLevelUp;
		public int[]	type = new int[2];
		public int[]	value = new int[2];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref name, "name");
			helper.Bind(ref spriteName, "sprite name");
			helper.Bind(ref explanation, "explanation");
			helper.Bind(ref price, "price");
			helper.Bind(ref priceLevelUp, "levelup price");
			helper.Bind(ref timeLevelUp, "levelup time");
			for (int i = 0; i < type.Length; ++i)
			{
				helper.Bind(ref type[i], "type" + (i + 1));
				helper.Bind(ref value[i], "value" + (i + 1));
			}
		}
	}
	#endregion Transfer market tables

	#region Immediately complete tables
	public class ImmediatelyCompleteTable : TableElement
	{
		public int index;
		public int time;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref time, "time");
		}
	}

	/// <summary>
	/// Cost = ceil(time * f0 * f1 * (1 - f2 * time)). Rows of set 4 belong to the cup auto mode
	/// list listNo.
	/// </summary>
	public class ImmediatelyCompleteFormulaTable : TableElement
	{
		public int		index;
		public int		set;
		public int		listNo;
		public float[]	f_value = new float[3];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref set, "set");
			helper.Bind(ref listNo, "list no");
			for (int i = 0; i < f_value.Length; ++i)
			{
				helper.Bind(ref f_value[i], "F_value" + (i + 1), false);
			}
		}
	}
	#endregion Immediately complete tables

	/// <summary>
	/// The popup shown when a game mode opens; index is GameModeOpen.GameModeOpenState.
	/// </summary>
	public class ModeopenRewardTable : TableElement
	{
		public int		index;
		public string	title_name;
		public string	message1;
		public string	message2;
		public string	open_sprite;
		public int		count;
		public string	button1_txt;
		public string	button2_txt;
		public string	open_message;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref title_name, "title name");
			helper.Bind(ref message1, "message1");
			helper.Bind(ref message2, "message2");
			helper.Bind(ref open_sprite, "open sprite");
			helper.Bind(ref count, "count");
			helper.Bind(ref button1_txt, "button1 txt");
			helper.Bind(ref button2_txt, "button2 txt");
			helper.Bind(ref open_message, "open message");
		}
	}

	#region Localization tables
	public class LocalizationSystemTable : TableElement
	{
		public int		key;
		public string	kor;
		public string	eng;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref key, "key");
			helper.Bind(ref kor, "kor");
			helper.Bind(ref eng, "eng");
		}
	}

	public class LocalizationUITable : TableElement
	{
		public string	key;
		public string	kor;
		public string	eng;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref key, "key");
			helper.Bind(ref kor, "kor");
			helper.Bind(ref eng, "eng");
		}
	}

	/// <summary>
	/// The start-up copies, shipped with the client, have the same layouts.
	/// </summary>
	public class LocalizationSystemTable_StartUp : LocalizationSystemTable
	{
	}

	public class LocalizationUITable_StartUp : LocalizationUITable
	{
	}

	/// <summary>
	/// Which table file and column get translated; enable "o" switches a row on.
	/// </summary>
	public class LocalizationForTableList : TableElement
	{
		public string	bytesFileName;
		public string	column;
		public string	enable;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref bytesFileName, "file name");
			helper.Bind(ref column, "column");
			helper.Bind(ref enable, "enable");
		}
	}

	/// <summary>
	/// The translation of the text key found in a table file's column.
	/// </summary>
	public class LocalizationForTableData : TableElement
	{
		public string	bytesFileName;
		public string	column;
		public string	key;
		public string	kor;
		public string	eng;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref bytesFileName, "file name");
			helper.Bind(ref column, "column");
			helper.Bind(ref key, "key");
			helper.Bind(ref kor, "kor");
			helper.Bind(ref eng, "eng");
		}
	}

	public class LocalizationForPlayer : TableElement
	{
		public int		targetNameIndex;
		public string	kor;
		public string	eng;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref targetNameIndex, "target name index");
			helper.Bind(ref kor, "kor");
			helper.Bind(ref eng, "eng");
		}
	}
	#endregion Localization tables

	public class CombineMileageItemTable : TableElement
	{
		public int itemcode;
		public int mileage_count;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref itemcode, "item code");
			helper.Bind(ref mileage_count, "mileage count");
		}
	}

	#region Evolution tables
	/// <summary>
	/// Master evolution of the card evolution_play_code and the two items it takes.
	/// </summary>
	public class EvolutionTable : TableElement
	{
		public int index;
		public int evolution_play_code;
		public int high_clover;
		public int high_clover_need_count;
		public int gold_armband;
		public int gold_armband_need_count;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref evolution_play_code, "evolution play code");
			helper.Bind(ref high_clover, "high clover");
			helper.Bind(ref high_clover_need_count, "high clover need count");
			helper.Bind(ref gold_armband, "gold armband");
			helper.Bind(ref gold_armband_need_count, "gold armband need count");
		}
	}

	/// <summary>
	/// Items an evolution to grade takes; a code of 0 is an unused slot.
	/// </summary>
	public class EvolutionGlobal : TableElement
	{
		public int grade;
		public int itemCode_1;
		public int itemCodeCount_1;
		public int itemCode_2;
		public int itemCodeCount_2;
		public int itemCode_3;
		public int itemCodeCount_3;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref grade, "grade");
			helper.Bind(ref itemCode_1, "itemcode1");
			helper.Bind(ref itemCodeCount_1, "count1");
			helper.Bind(ref itemCode_2, "itemcode2");
			helper.Bind(ref itemCodeCount_2, "count2");
			helper.Bind(ref itemCode_3, "itemcode3");
			helper.Bind(ref itemCodeCount_3, "count3");
		}
	}
	#endregion Evolution tables

	#region Attendance reward tables
	/// <summary>
	/// A day of a VIP attendance calendar, laid out like MonthlyAttendanceRewardTable.
	/// </summary>
	public class VipAttendanceRewardTable : TableElement
	{
		public int		day;
		public string	spriteName;
		public string	itemName;
		public string	countName;
		public int[]	itemCode = new int[3];
		public int[]	itemCount = new int[3];

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref day, "day");
			for (int i = 0; i < 3; ++i)
			{
				helper.Bind(ref itemCode[i], "itemcode" + (i + 1));
				helper.Bind(ref itemCount[i], "count" + (i + 1));
			}
			helper.Bind(ref spriteName, "sprite name");
			helper.Bind(ref itemName, "item2 name");
			helper.Bind(ref countName, "lable name");
		}
	}

	/// <summary>
	/// A day of the new player's added attendance; one reward a day.
	/// </summary>
	public class NewUser_AddedAttendanceRewardTable : TableElement
	{
		public int		day;
		public int		itemCode;
		public int		itemCount;
		public string	spriteName;
		public string	itemName;
		public string	countName;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref day, "day");
			helper.Bind(ref itemCode, "itemcode");
			helper.Bind(ref itemCount, "count");
			helper.Bind(ref spriteName, "sprite name");
			helper.Bind(ref itemName, "item2 name");
			helper.Bind(ref countName, "lable name");
		}
	}

	/// <summary>
	/// The returning player's calendar, laid out like the new player's.
	/// </summary>
	public class Comeback_AddedAttendanceRewardTable : NewUser_AddedAttendanceRewardTable
	{
	}
	#endregion Attendance reward tables

	/// <summary>
	/// The animation state played when the lucky box lands on slot index (1 to 10).
	/// </summary>
	public class LuckyBoxEffect : TableElement
	{
		public int		index;
		public string	effect;

		public void Serialize(TableElementSerializer helper)
		{
			helper.Bind(ref index, "index");
			helper.Bind(ref effect, "effect");
		}
	}
}
