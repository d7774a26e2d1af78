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

	private Vector3 newRecordEffectPosition = new Vector3(10f, 160f, -50f);

	private void Start()
	{
	}

	public void OpenPanel()
	{
		// Initialized must run before ShowResultPanel, which uses effectObj and rewardItemCards.
		SetMyProfile();
		Initialized();
		ShowResultPanel();
	}

	/// <summary>
	/// Builds the three reward cards and the result effect once; repeated OpenPanel calls reuse
	/// them instead of stacking duplicates.
	/// </summary>
	private void Initialized()
	{
		if (bInitialized)
		{
			return;
		}
		GameObject gameObject = Resource.Load<GameObject>("Prefabs/ItemCardBaseObject");
		for (int i = 0; i < 3; i++)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			// Each card is parented under its own panel, so ItemCardObject_Panel must have at
			// least three entries.
			gameObject2.transform.parent = ItemCardObject_Panel[i].transform;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale = new Vector3(0.55f, 0.55f, 1f);
			gameObject2.transform.localRotation = Quaternion.identity;
			// Cards start hidden and are shown only when a reward code is present.
			gameObject2.SetActive(value: false);
			rewardItemCards[i] = gameObject2.GetComponent<ItemCardBase>();
			bReward[i] = false;
		}
		gameObject = Resource.Load<GameObject>("Graphic/Effect/Prefab/MiniResultPanel_EF");
		effectObj = NGUITools.AddChild(base.gameObject, gameObject);
		effectObj.transform.localPosition = new Vector3(0f, 0f, -50f);
		effectObj.SetActive(value: false);
		bInitialized = true;
	}

	private void SetMySuccessiveVictory(string rankString)
	{
		// Only the last three digits of the streak can be shown; a longer string is clamped to
		// three, so 1234 displays its first three characters reversed by position.
		int num = rankString.Length;
		if (num > 3)
		{
			num = 3;
		}
		for (int i = 0; i < 3; i++)
		{
			if (i < num)
			{
				rankValue[i].gameObject.SetActive(value: true);
				// Sprite slot 0 holds the rightmost digit, so slots fill from the ones place
				// leftward; unused higher slots are hidden.
				rankValue[i].spriteName = "AllLeft_num" + rankString[num - i - 1];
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
		Animator component = effectObj.GetComponent<Animator>();
		component.Play("MiniResultPanel_EF");
		// The new-record effect is added fresh on each show and never stored or removed.
		if (GameManager.Instance.goldenGoalNewRecord)
		{
			GameObject original = Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_new-record_EF");
			GameObject gameObject = NGUITools.AddChild(base.gameObject, original);
			gameObject.transform.localPosition = newRecordEffectPosition;
			gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
		SetMySuccessiveVictory(GameManager.Instance.goldenGoalCurrentWinCount.v.ToString());
		// Times are stored scaled by MiniMapPlay.time_variable; dividing and truncating to int
		// gives whole seconds for display.
		int num = (int)(GameManager.Instance.goldenGoalTotalPlayTime.v / MiniMapPlay.time_variable.v);
		int num2 = (int)(GameManager.Instance.goldenGoalMissionReduceTime.v / MiniMapPlay.time_variable.v);
		// Final time is total minus mission reduction, computed before truncation so rounding
		// happens once; a reduction larger than the total yields a negative value.
		int num3 = (int)((GameManager.Instance.goldenGoalTotalPlayTime.v - GameManager.Instance.goldenGoalMissionReduceTime.v) / MiniMapPlay.time_variable.v);
		// Split seconds into h/m/s, e.g. 3725 -> 1 h, 2 m, 5 s. The widest non-zero unit picks the
		// format string, so zero hours drops the hour field.
		int num4 = num / 3600;
		int num5 = num % 3600 / 60;
		int num6 = num % 60;
		if (num4 > 0)
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(911), num4, num5, num6);
		}
		else if (num5 > 0)
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(912), num5, num6);
		}
		else
		{
			totalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(913), num6);
		}
		num4 = num2 / 3600;
		num5 = num2 % 3600 / 60;
		num6 = num2 % 60;
		if (num4 > 0)
		{
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(914), GameManager.Instance.goldenGoalClearMissionCount.v, num4, num5, num6);
		}
		else if (num5 > 0)
		{
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(915), GameManager.Instance.goldenGoalClearMissionCount.v, num5, num6);
		}
		else
		{
			missionCompleteReduceTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(916), GameManager.Instance.goldenGoalClearMissionCount.v, num6);
		}
		num4 = num3 / 3600;
		num5 = num3 % 3600 / 60;
		num6 = num3 % 60;
		if (num4 > 0)
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(911), num4, num5, num6);
		}
		else if (num5 > 0)
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(912), num5, num6);
		}
		else
		{
			lastTotalTime.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(913), num6);
		}
		for (int i = 0; i < 3; i++)
		{
			// A code of zero or less means no reward in that slot.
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
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadMyProfileImage, string.Empty, true);
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		if (emblemTable != null)
		{
			myEmblemSprite.spriteName = "emblem_" + emblemTable.sprite_number;
		}
	}

	/// <summary>
	/// The image arrives asynchronously; the check skips assignment if this panel was destroyed
	/// before the load finished.
	/// </summary>
	public void LoadMyProfileImage(string param, Texture2D texture)
	{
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
		// The bonus tooltip applies only to single mini-map golden-goal games with an active deck
		// of that effect type; otherwise nothing is shown.
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE && GameManager.Instance.goldenGoalGame)
		{
			multiSetDeckTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(GameManager.MultiSetDeckEffectType.FIND_GOLDEN_GOAL);
		}
		if (multiSetDeckTable == null)
		{
			return;
		}
		GameObject gameObject = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");
		// A missing tooltip prefab is skipped silently rather than failing the result screen.
		if (!(gameObject == null))
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(gameObject) as GameObject;
			gameObject2.transform.parent = base.transform;
			gameObject2.transform.localPosition = new Vector3(-130f, 279f, -2f);
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localRotation = Quaternion.identity;
			MultiSetDeckTooltip component = gameObject2.GetComponent<MultiSetDeckTooltip>();
			if (component != null)
			{
				component.OpenTooltip(multiSetDeckTable.function_explanation, MultiSetDeckTooltip.Align.NONE);
			}
		}
	}
}
