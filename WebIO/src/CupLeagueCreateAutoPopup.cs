/*
 * Lets the player set up a cup-league auto run: choose how many repetitions, pick boost items and
 * see the whistle, gold and cash cost and the play time. Repetition buttons and boost item
 * callbacks both update shared state (nRepetitionCount, GameGold, GameCash, BoosItemCheck) and
 * then call UpdateUseCost, which writes the totals into Total and the labels. ClickGameStart
 * checks those totals against the player's balances and sends the start request; its callback
 * waits briefly, then swaps this popup for the AutoMode progress view.
 */
using System;
using System.Collections;
using UnityEngine;

public class CupLeagueCreateAutoPopup : MonoBehaviour
{
	/// <summary>
	/// The four repetition options map in order to counts 1, 3, 5 and 10.
	/// </summary>
	public GameObject[] RepetitionCount = new GameObject[4];

	public GameObject[] RepetitionCheck = new GameObject[4];

	public UILabel[] UseCost = new UILabel[3];

	public UILabel UseTime;

	private int nRepetitionCount = 1;

	private bool bCupModeAutoStart;

	public GameObject[] BoostItem = new GameObject[4];

	public GameObject BoostItemBaseObject;

	public GameObject[] PopupObj = new GameObject[4];

	public bool[] BoosItemCheck = new bool[4];

	private long addGoldValue;

	private int addCashValue;

	public int GameGold;

	public int GameCash;

	public GameObject AutoModeProgress;

	/// <summary>
	/// Minutes per game, as used in the play-time display.
	/// </summary>
	private int GamePlayTime = 5;

	/// <summary>
	/// Cost totals by currency: index 0 is whistles, 1 is gold, 2 is cash.
	/// </summary>
	public int[] Total = new int[3];

	private void Start()
	{
		// InitBoostItem instantiates from this prefab, so it must run after Start.
		this.BoostItemBaseObject = Resource.Load<GameObject>("Prefabs/SingleLeagueMode/BoostItem");
		this.UpdateUseCost(this.nRepetitionCount);
	}

	private void Update()
	{
	}

	private void ClickRepetition_1()
	{
		this.ClickRepetitionCount(1);
	}

	private void ClickRepetition_2()
	{
		this.ClickRepetitionCount(3);
	}

	private void ClickRepetition_3()
	{
		this.ClickRepetitionCount(5);
	}

	private void ClickRepetition_4()
	{
		this.ClickRepetitionCount(10);
	}

	/// <summary>
	/// Clears all four check marks, then shows only the one whose count matches; any other count
	/// leaves none shown.
	/// </summary>
	private void ClickRepetitionCount(int count)
	{
		this.nRepetitionCount = count;
		this.UpdateUseCost(count);
		for (int i = 0; i < 4; i++)
		{
			this.RepetitionCheck[i].SetActive(false);
		}
		switch (count)
		{
		case 1:
			this.RepetitionCheck[0].SetActive(true);
			break;
		case 3:
			this.RepetitionCheck[1].SetActive(true);
			break;
		case 5:
			this.RepetitionCheck[2].SetActive(true);
			break;
		case 10:
			this.RepetitionCheck[3].SetActive(true);
			break;
		}
	}

	private void ClickPopupClose()
	{
		base.gameObject.SetActive(false);
	}

	private void UpdateUseCost(int count)
	{
		GameManager.CupListTable cupListTable;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupListTable);
		// Only the whistle cost scales with repetitions; gold and cash are the selected boost item
		// prices, counted once.
		this.Total[0] = cupListTable.needwhistl * (count * 4);
		this.UseCost[0].text = this.Total[0].ToString();
		this.Total[1] = this.GameGold;
		this.UseCost[1].text = this.Total[1].ToString();
		this.Total[2] = this.GameCash;
		this.UseCost[2].text = this.Total[2].ToString();
		// Play time is minutes per game times four games times count: count 10 gives 200 minutes,
		// shown as "3Hour20Min00Sec"; count 1 gives 20 minutes, shown as "20Min00Sec" with no hour
		// part.
		int totalMinutes = this.GamePlayTime * 4 * count;
		int hours = totalMinutes / 60;
		string hourText;
		if (hours == 0)
		{
			hourText = string.Empty;
		}
		else
		{
			hourText = hours + "Hour";
		}
		int minutes = totalMinutes % 60;
		string minuteText;
		if (minutes == 0)
		{
			minuteText = "00Min";
		}
		else
		{
			minuteText = minutes + "Min";
		}
		this.UseTime.text = hourText + minuteText + "00Sec";
	}

	private void ClickGameStart()
	{
		// Balances are checked in the order whistle, gold, cash; the first shortfall opens a
		// charge popup for the missing amount, and the start request is sent only when all three
		// suffice.
		if (GameManager.Instance.myWhistleCount.v < this.Total[0])
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.WHISTLE, this.Total[0] - (int)GameManager.Instance.myWhistleCount.v);
		}
		else if (GameManager.Instance.myGold.v < this.Total[1])
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.GOLD, (int)(this.Total[1] - GameManager.Instance.myGold.v));
		}
		else if (GameManager.Instance.myCash.v < this.Total[2])
		{
			GameManager.Instance.OpenScarcityWarningPopup(GameManager.Shop.CHARGE_TYPE.CHAGUBALL, this.Total[2] - (int)GameManager.Instance.myCash.v);
		}
		else
		{
			NetManager.Instance.CupModeAutoStart(new NetManager.CallBackFunc(this.NetCupModeStart), 0, this.BoosItemCheck, 1, this.nRepetitionCount);
		}
	}

	private void NetCupModeStart(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			this.bCupModeAutoStart = true;
			FenretoLogManager.Instance.CupStartAuto_Global(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupIndex), this.nRepetitionCount, this.nRepetitionCount * 4);
			// The coroutine is started by name, so the string must match the method name.
			base.StartCoroutine("StartAutoModeProgress");
		}
	}

	private IEnumerator StartAutoModeProgress()
	{
		// Waits TimeGap seconds before hiding this popup and the "Create" object and showing the
		// progress view.
		yield return new WaitForSeconds(GameManager.Instance.TimeGap);
		base.gameObject.SetActive(false);
		GameObject.Find("Create").SetActive(false);
		this.AutoModeProgress.SetActive(true);
		this.AutoModeProgress.GetComponent<CupLeagueAutoModeProgress>().SetAutoModeProgress();
		yield break;
	}

	public void InitBoostItem()
	{
		for (int i = 0; i < 4; i++)
		{
			// Reads the first four codes of the single-league boost item list, one per slot.
			int itemCode = GameManager.Instance.singleLeagueBoostItemCodeList[i];
			GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(itemCode);
			this.BoostItem[i] = (UnityEngine.Object.Instantiate(this.BoostItemBaseObject, Vector3.zero, Quaternion.identity) as GameObject);
			this.BoostItem[i].GetComponent<SingleLeagueBoostItem>().SetBoostItem(i, itemCode, itemBoostCard.spriteName, itemBoostCard.price, itemBoostCard.payType, itemBoostCard.maxCount, false, false, new SingleLeagueBoostItem.ClickItemDelegate(this.ClickBoostItem));
			this.BoostItem[i].transform.parent = base.gameObject.transform;
			// Items are laid out 125 units apart from x = -350: -350, -225, -100 and 25.
			this.BoostItem[i].transform.localPosition = new Vector3(-350f + (float)i * 125f, -55f, -100f);
			this.BoostItem[i].transform.localScale = new Vector3(1f, 1f, 1f);
			this.BoostItem[i].transform.localRotation = Quaternion.identity;
			this.BoostItem[i].GetComponent<UIButtonMessage>().functionName = "onClick";
		}
	}

	private void ClickBoostItem(int index, bool bSelect, int itemPrice, int itemPayType, int itemCode, SingleLeagueBoostItem boostItemComp)
	{
		SoundManager.Instance.PlaySound(1022, 0f, 1f, false, 0f, null);
		// Pay type 0 adjusts the gold total and 1 the cash total; other pay types change no cost
		// but still set the item flag. Selecting a 500-gold item raises GameGold by 500, and
		// deselecting it takes the 500 off again.
		switch (itemPayType)
		{
		case 0:
			if (bSelect)
			{
				this.GameGold += itemPrice;
			}
			else
			{
				this.GameGold -= itemPrice;
			}
			break;
		case 1:
			if (bSelect)
			{
				this.GameCash += itemPrice;
			}
			else
			{
				this.GameCash -= itemPrice;
			}
			break;
		}
		// Indexes outside 0 to 3 leave BoosItemCheck unchanged; the flags are sent with the start
		// request.
		switch (index)
		{
		case 0:
			this.BoosItemCheck[0] = bSelect;
			break;
		case 1:
			this.BoosItemCheck[1] = bSelect;
			break;
		case 2:
			this.BoosItemCheck[2] = bSelect;
			break;
		case 3:
			this.BoosItemCheck[3] = bSelect;
			break;
		}
		boostItemComp.SetSelectValue(bSelect);
		this.UpdateUseCost(this.nRepetitionCount);
	}
}
