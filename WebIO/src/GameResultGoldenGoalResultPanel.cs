/*
 * Fills a golden-goal result screen from values held on the GameManager singleton. OpenPanel runs
 * in order: it starts the profile image load and sets the emblem, builds the three hidden reward
 * cards and the result effect once, then writes gold, streak digits, three time labels and the
 * reward cards, and ends by adding a set-deck tooltip when one applies. The bInitialized flag
 * keeps the card slots and effect object across openings. The new-record effect and the tooltip
 * are created anew on every opening that qualifies.
 */
using System;
using UnityEngine;

public class GameResultGoldenGoalResultPanel : MonoBehaviour
{
	public const string ITEM_CARD_PREFAB_PATH = "Prefabs/ItemCardBaseObject";

	public const string RESULT_PANEL_EFFECT_PREFAB = "Graphic/Effect/Prefab/MiniResultPanel_EF";

	public const string NEW_RECORD_EFFECT_PREFAB = "Graphic/Effect/Prefab/Minigame_new-record_EF";

	public UITexture myProfileTexture;

	public UISprite myEmblemSprite;

	public UISprite goldIconSprite;

	public UISprite goldIconBgSprite;

	public UILabel goldValueLabel1;

	public UILabel goldValueLabel2;

	public UILabel totalTime;

	public UILabel missionCompleteReduceTime;

	public UILabel lastTotalTime;

	public UIPanel[] ItemCardObject_Panel;

	private bool bInitialized;

	public UISprite[] rankValue;

	private bool[] bReward = new bool[3];

	private ItemCardBase[] rewardItemCards = new ItemCardBase[3];

	private GameObject effectObj;

	/// <summary>
	/// Local position of the new-record effect; its z of -50 matches the depth given to the result
	/// effect.
	/// </summary>
	private Vector3 newRecordEffectPosition = new Vector3(10f, 160f, -50f);

	private void Start()
	{
	}

	/// <summary>
	/// Initialized must run before ShowResultPanel, which uses effectObj and rewardItemCards
	/// without null checks.
	/// </summary>
	public void OpenPanel()
	{
		SetMyProfile();
		Initialized();
		ShowResultPanel();
	}

	private void Initialized()
	{
		// Repeated OpenPanel calls reuse the existing cards and effect instead of stacking
		// duplicates.
		if (bInitialized)
		{
			return;
		}
		GameObject prefab = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		// Expects ItemCardObject_Panel to hold at least three panels; each gets one card scaled to
		// 0.55, hidden until ShowResultPanel decides whether its slot has a reward.
		for (int i = 0; i < 3; i++)
		{
			GameObject cardObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
			cardObject.transform.parent = ItemCardObject_Panel[i].transform;
			cardObject.transform.localPosition = Vector3.zero;
			cardObject.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
			cardObject.transform.localRotation = Quaternion.identity;
			cardObject.SetActive(value: false);
			rewardItemCards[i] = cardObject.GetComponent<ItemCardBase>();
			bReward[i] = false;
		}
		prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/MiniResultPanel_EF");
		effectObj = NGUITools.AddChild(base.gameObject, prefab);
		effectObj.transform.localPosition = new Vector3(0f, 0f, -50f);
		effectObj.SetActive(value: false);
		bInitialized = true;
	}

	private void SetMySuccessiveVictory(string rankString)
	{
		int digitCount = rankString.Length;
		// Only the first three characters are kept, so "1234" displays as 123.
		if (digitCount > 3)
		{
			digitCount = 3;
		}
		for (int i = 0; i < 3; i++)
		{
			if (i < digitCount)
			{
				rankValue[i].gameObject.SetActive(value: true);
				// Digits are filled from the right: for "47", rankValue[0] gets '7', rankValue[1]
				// gets '4', and rankValue[2] is hidden.
				rankValue[i].spriteName = "AllLeft_num" + rankString[digitCount - i - 1];
				rankValue[i].MakePixelPerfect();
			}
			else
			{
				rankValue[i].gameObject.SetActive(value: false);
			}
		}
	}

	private void ShowResultPanel()
	{
		goldValueLabel2.text = string.Empty;
		goldValueLabel1.text = GameManager.Instance.rewardGameGold.ToString();
		effectObj.SetActive(value: true);
		effectObj.GetComponent<Animator>().Play("MiniResultPanel_EF");
		if (GameManager.Instance.goldenGoalNewRecord)
		{
			GameObject newRecordPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_new-record_EF");
			GameObject newRecordEffect = NGUITools.AddChild(base.gameObject, newRecordPrefab);
			newRecordEffect.transform.localPosition = newRecordEffectPosition;
			newRecordEffect.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
		SetMySuccessiveVictory(GameManager.Instance.goldenGoalCurrentWinCount.v.ToString());
		// Times are divided by MiniMapPlay.time_variable and truncated to whole seconds.
		// finalSeconds subtracts before truncating, so it can differ from totalSeconds minus
		// reducedSeconds: with a divisor of 1, 10.6 and 0.7 give 10, 0 and 9.
		int totalSeconds = (int)(GameManager.Instance.goldenGoalTotalPlayTime.v / MiniMapPlay.time_variable.v);
		int reducedSeconds = (int)(GameManager.Instance.goldenGoalMissionReduceTime.v / MiniMapPlay.time_variable.v);
		int finalSeconds = (int)((GameManager.Instance.goldenGoalTotalPlayTime.v - GameManager.Instance.goldenGoalMissionReduceTime.v) / MiniMapPlay.time_variable.v);
		// Splits seconds into parts, e.g. 3725 gives 1 h, 2 min, 5 s; the format is picked by the
		// largest nonzero unit, so 59 uses the seconds-only text.
		int hours = totalSeconds / 3600;
		int minutes = totalSeconds % 3600 / 60;
		int seconds = totalSeconds % 60;
		if (hours > 0)
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(911), hours, minutes, seconds);
		}
		else if (minutes > 0)
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(912), minutes, seconds);
		}
		else
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(913), seconds);
		}
		hours = reducedSeconds / 3600;
		minutes = reducedSeconds % 3600 / 60;
		seconds = reducedSeconds % 60;
		if (hours > 0)
		{
			// The mission formats take the cleared mission count as their first argument, ahead of
			// the time parts.
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(914), GameManager.Instance.goldenGoalClearMissionCount.v, hours, minutes, seconds);
		}
		else if (minutes > 0)
		{
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(915), GameManager.Instance.goldenGoalClearMissionCount.v, minutes, seconds);
		}
		else
		{
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(916), GameManager.Instance.goldenGoalClearMissionCount.v, seconds);
		}
		// The net time reuses the same three formats as the total time.
		hours = finalSeconds / 3600;
		minutes = finalSeconds % 3600 / 60;
		seconds = finalSeconds % 60;
		if (hours > 0)
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(911), hours, minutes, seconds);
		}
		else if (minutes > 0)
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(912), minutes, seconds);
		}
		else
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(913), seconds);
		}
		for (int i = 0; i < 3; i++)
		{
			// A code above zero shows the slot's card; otherwise the slot is hidden, so a card
			// from an earlier opening does not linger.
			if (GameManager.Instance.rewardItemCode[i] > 0)
			{
				rewardItemCards[i].gameObject.SetActive(value: true);
				rewardItemCards[i].MakeCard(GameManager.Instance.rewardItemCode[i], GameManager.Instance.rewardItemCount[i], CardBase.UniformType.HOME_PLAYER);
			}
			else
			{
				rewardItemCards[i].gameObject.SetActive(value: false);
			}
		}
		CheckMultiDeckEffect();
	}

	private void SetMyProfile()
	{
		// The image arrives later through LoadMyProfileImage, while the emblem is set at once.
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadMyProfileImage, string.Empty, true);
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		if (emblemTable != null)
		{
			myEmblemSprite.spriteName = "emblem_" + emblemTable.sprite_number;
		}
	}

	public void LoadMyProfileImage(string param, Texture2D texture)
	{
		// Unity's overloaded equality treats a destroyed panel as null, so a load that finishes
		// after the panel is gone is ignored.
		if (!(this == null))
		{
			myProfileTexture.mainTexture = texture;
		}
	}

	private void ClickGoToLobby()
	{
		GameManager.Instance.LeaveGamePlay(false);
	}

	public void CheckMultiDeckEffect()
	{
		GameManager.MultiSetDeckTable multiSetDeckTable = null;
		// Outside single minimap mode with the golden-goal flag set, the table stays null and no
		// tooltip is shown.
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && GameManager.Instance.goldenGoalGame)
		{
			multiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(GameManager.MultiSetDeckEffectType.FIND_GOLDEN_GOAL);
		}
		if (multiSetDeckTable == null)
		{
			return;
		}
		GameObject tooltipPrefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
		// If the tooltip prefab fails to load, the tooltip is skipped without error.
		if (!(tooltipPrefab == null))
		{
			GameObject tooltipObject = UnityEngine.Object.Instantiate(tooltipPrefab) as GameObject;
			// The tooltip is reparented under this panel and placed at a fixed local offset near
			// its top left.
			tooltipObject.transform.parent = base.transform;
			tooltipObject.transform.localPosition = new Vector3(-130f, 279f, -2f);
			tooltipObject.transform.localScale = Vector3.one;
			tooltipObject.transform.localRotation = Quaternion.identity;
			MultiSetDeckTooltip tooltip = tooltipObject.GetComponent<MultiSetDeckTooltip>();
			if (tooltip != null)
			{
				tooltip.OpenTooltip(multiSetDeckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
			}
		}
	}
}
