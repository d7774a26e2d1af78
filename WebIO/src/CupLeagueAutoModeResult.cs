/*
 * Shows the result panel for a finished cup-league auto run and handles claiming its reward. Set
 * fills the trophy, cup name, reward cards and gold label from GameManager tables, which are keyed
 * by cup values saved in PlayerPrefs. SetCard builds the card objects and cardBaseClass entries
 * that PlayerCardClicked later matches by name and CupModeReward destroys after the server accepts
 * the claim. ClickCupLeagueAutoModeResultClose checks inventory room before sending the claim
 * request, and ClickClose hands control back to the AutoMode progress view.
 */
using System;
using UnityEngine;

public class CupLeagueAutoModeResult : MonoBehaviour
{
	public UISprite[] Star = new UISprite[3];

	public UISprite Trophy;

	public UISprite TrophyFlag;

	private string spritename;

	public UILabel CupName;

	private GameObject prefab;

	/// <summary>
	/// Indexed like cupmodeRewardCard1; SetCard fills one slot per reward card, so the reward list
	/// is expected to hold at most ten cards.
	/// </summary>
	public GameObject[] cardObject = new GameObject[10];

	public CardBaseGlobal[] cardBaseClass = new CardBaseGlobal[10];

	public GameObject chargeInventoryPopup;

	public UILabel GetRewardGold;

	public GameObject FlagAni;

	private WideUseCardDetailPopup WideUseCardDetailPopup_Panel;

	private void Start()
	{
		this.prefab = Resource.Load<GameObject>("Prefabs/CardBaseObject_Global");
	}

	private void Update()
	{
	}

	/// <summary>
	/// Call after the reward card list is filled, since both SetCard and the gold label read its
	/// count.
	/// </summary>
	public void Set()
	{
		this.SetTroghy();
		this.SetCupName();
		this.SetCard();
		GameManager.CupRewardGoldTable cupRewardGoldTable;
		GameManager.Instance.GetCupRewardGoldTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupRewardGoldTable);
		int rewardGold = cupRewardGoldTable.gold;
		float goldBonusPercent = MultiSetDeckManager.Instance.GetEffect_CupModeGameGoldGet();
		// The bonus is a percentage, rounded down: base gold 100 with a bonus of 15 gives 100 +
		// floor(15.0) = 115.
		rewardGold += Mathf.FloorToInt(rewardGold * goldBonusPercent * 0.01f);
		Debug.LogError(string.Concat(new object[]
		{
			goldBonusPercent,
			"  /   ",
			rewardGold
		}));
		// The label shows the bonus-adjusted gold times the reward card count times four, so 115
		// gold with 3 cards shows 1380.
		this.GetRewardGold.text = (rewardGold * GameManager.Instance.cupmodeRewardCard1.Count * 4).ToString();
	}

	public void SetTroghy()
	{
		GameManager.CupActInfo cupActInfo;
		GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupActInfo);
		// The atlas prefab is chosen by the act table's atlas name; the trophy keeps its current
		// atlas if the loaded object has no UIAtlas.
		GameObject trophyAtlasObject = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupActInfo.atlas);
		UIAtlas trophyAtlas = trophyAtlasObject.GetComponent<UIAtlas>();
		if (trophyAtlas != null)
		{
			this.Trophy.atlas = trophyAtlas;
			this.Trophy.spriteName = cupActInfo.centercup;
		}
		this.TrophyFlag.spriteName = cupActInfo.flag;
		string value;
		// Animator state names use two-digit act numbers: act 7 plays "UI_flag07" and act 12 plays
		// "UI_flag12".
		if (PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
		{
			value = "UI_flag0" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
		}
		else
		{
			value = "UI_flag" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
		}
		this.FlagAni.GetComponent<Animator>().Play(value);
	}

	private void SetCupName()
	{
		GameManager.CupListTable cupListTable;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupListTable);
		// A null table entry falls back to a fixed cup name, so an unknown cup index still shows a
		// title.
		if (cupListTable != null)
		{
			this.CupName.text = cupListTable.name;
		}
		else
		{
			this.CupName.text = "Winner Cup";
		}
	}

	private void ClickCupLeagueAutoModeResultClose()
	{
		// Compares the card count after this claim, including every pending reward card, with the
		// player's slot limit; over the limit, an inventory popup opens and no request is sent.
		if (GameManager.Instance.myAllPlayerCardMap.Count + GameManager.Instance.myAllManagerCardMap.Count - 12 + GameManager.Instance.cupmodeRewardCard1.Count > GameManager.Instance.myLimitPlayerSlot.v)
		{
			ActCreate.Instance.OpenNormalPopup(NormalPopup.NormalType.Inventory, NormalPopup.ButtonsStyle.ConfirmCancel, GameManager.Instance.GetLocalizationSystemTxt(830), GameManager.Instance.GetLocalizationSystemTxt(831));
		}
		else
		{
			GameManager.CupListTable cupListTable;
			GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupListTable);
			GameManager.CupMissionTable cupMissionTable;
			GameManager.Instance.GetCupMissionTable(cupListTable.missionindex, out cupMissionTable);
			// Reward type and ball use are zeroed on GameManager before the request is sent.
			GameManager.Instance.rewardtype = 0;
			GameManager.Instance.rewarduseball = 0;
			NetManager.Instance.CupModeReward(new NetManager.CallBackFunc(this.CupModeReward), 0, cupMissionTable.index);
		}
	}

	/// <summary>
	/// Hides this panel and reopens the AutoMode progress view, refreshing its state.
	/// </summary>
	private void ClickClose()
	{
		base.gameObject.SetActive(false);
		GameObject.Find("AutoMode").GetComponent<CupLeagueAutoModeProgress>().AutoModeProgress.SetActive(true);
		GameObject.Find("AutoMode").GetComponent<CupLeagueAutoModeProgress>().SetAutoModeProgress();
	}

	private void SetCard()
	{
		GameManager.CupListTable cupListTable;
		GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupListTable);
		GameManager.CupRewardTable cupRewardTable;
		GameManager.Instance.GetCupRewardTable(cupListTable.rewardindex, out cupRewardTable);
		for (int i = 0; i < GameManager.Instance.cupmodeRewardCard1.Count; i++)
		{
			// Card objects are reused across calls and only instantiated when a slot is empty,
			// which it is again after CupModeReward destroys them.
			if (this.cardObject[i] == null)
			{
				this.cardObject[i] = (UnityEngine.Object.Instantiate(Resource.Load<GameObject>("Prefabs/CardBaseObject_Global")) as GameObject);
			}
			// Parent slot names are two-digit and one-based: i = 0 goes under "[27-28]Slot_01", i
			// = 9 under "[27-28]Slot_10".
			if (i < 9)
			{
				this.cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_0" + (i + 1)).transform;
			}
			else
			{
				this.cardObject[i].transform.parent = GameObject.Find("[27-28]Slot_" + (i + 1)).transform;
			}
			this.cardObject[i].transform.localPosition = new Vector3(0f, -2f, -100f);
			this.cardObject[i].transform.localScale = new Vector3(0.55f, 0.55f, 1f);
			// The index becomes the object name, which PlayerCardClicked compares against the
			// clicked object's name.
			this.cardObject[i].name = i.ToString();
			if (this.cardBaseClass[i] == null)
			{
				this.cardBaseClass[i] = this.cardObject[i].GetComponent<CardBaseGlobal>();
			}
			UIButtonMessage buttonMessage = this.cardBaseClass[i].GetComponent<UIButtonMessage>();
			if (buttonMessage != null)
			{
				// Routes card click messages to the "AutoModeReward" object.
				buttonMessage.target = GameObject.Find("AutoModeReward");
			}
			this.cardBaseClass[i].MakePlayerCard(GameManager.Instance.cupmodeRewardCard1[i], 1, 0, GameManager.Instance.myUniformDeckCode.v, false, 0f, 0);
		}
	}

	/// <summary>
	/// Network callback for the reward claim; on failure nothing changes and the panel stays open.
	/// </summary>
	public void CupModeReward(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			DateTime dateTimeNow = GameManager.Instance.GetDateTimeNow();
			// Destroying the cards and nulling their components lets the next SetCard build fresh
			// ones; this runs before ClearCupModeList, using the current reward count.
			for (int i = 0; i < GameManager.Instance.cupmodeRewardCard1.Count; i++)
			{
				UnityEngine.Object.DestroyImmediate(this.cardObject[i]);
				this.cardBaseClass[i] = null;
			}
			base.gameObject.SetActive(false);
			// Start and end time are set to the same moment.
			GameManager.Instance.m_tStartTime = (GameManager.Instance.m_tEndTime = dateTimeNow);
			GameManager.Instance.ClearCupModeList();
		}
	}

	private void PlayerCardClicked(GameObject obj)
	{
		// Finds the card whose object name matches the clicked one, then opens the detail popup
		// for it.
		for (int i = 0; i < 10; i++)
		{
			if (obj.name == this.cardBaseClass[i].gameObject.name)
			{
				CardBaseGlobal clickedCard = this.cardBaseClass[i].GetComponent<CardBaseGlobal>();
				if (clickedCard != null)
				{
					// The detail popup is created once, parented under this panel and reused on
					// later clicks.
					if (this.WideUseCardDetailPopup_Panel == null)
					{
						GameObject popupObject = Resource.Load<GameObject>("Prefabs/WideUseCardDetailPopup_Panel");
						popupObject = (UnityEngine.Object.Instantiate(popupObject) as GameObject);
						this.WideUseCardDetailPopup_Panel = popupObject.GetComponent<WideUseCardDetailPopup>();
						this.WideUseCardDetailPopup_Panel.transform.parent = base.gameObject.transform;
						this.WideUseCardDetailPopup_Panel.transform.localPosition = new Vector3(0f, 0f, -650f);
						this.WideUseCardDetailPopup_Panel.transform.localScale = Vector3.one;
						this.WideUseCardDetailPopup_Panel.transform.localRotation = Quaternion.identity;
					}
					if (this.WideUseCardDetailPopup_Panel != null)
					{
						this.WideUseCardDetailPopup_Panel.gameObject.SetActive(true);
						// A positive card ID opens the owned-card view, otherwise a positive card
						// code opens the code view; with neither, the popup is hidden again.
						if (clickedCard.MyID > 0L)
						{
							this.WideUseCardDetailPopup_Panel.OpenPlayerCardDetailByID(clickedCard.MyID, false);
						}
						else if (clickedCard.MyCode > 0)
						{
							this.WideUseCardDetailPopup_Panel.OpenPlayerCardDetail(clickedCard.MyCode, 0, (int)GameManager.Instance.myUniformDeckCode, 0);
						}
						else
						{
							this.WideUseCardDetailPopup_Panel.gameObject.SetActive(false);
						}
					}
					break;
				}
			}
		}
	}
}
