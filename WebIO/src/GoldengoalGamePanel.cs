/*
 * Drives the pre-match lobby panel of the golden goal mode. It shows the current round, both
 * teams' win counts, power and profile images, and lets the player toggle four boost items, swap
 * the equipped uniform or shoes, pay to change the opponent, or ask the server to start or end the
 * run. OpenPanel must run first: it resets boost and popup state, fills every widget from
 * GameManager, and starts a coroutine that hides sibling UI objects, which ClosePanel later
 * restores. Network requests lock the relevant buttons while they are pending, and their callbacks
 * either unlock them or move on to the next scene. An enemy change uses two info slots: slot 2 is
 * filled from the server result, ChangeEnemyTeamPreEvent and ChangeEnemyTeamEvent then copy the
 * new enemy into slot 1 and hide slot 2, and a ranking fetch refreshes the win counts according to
 * changeTeamAniState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldengoalGamePanel : MonoBehaviour
{
	/// <summary>
	/// Digit sprites for the round about to be played (wins plus one); index 0 holds the ones
	/// digit, as UpdateNumberSprite writes them.
	/// </summary>
	public UISprite[] currentRoundNumberSprite;
	public Animator animator;
	public RuntimeAnimatorController animatorController;

	public UISprite[] myWinNumberSprite;
	public UITexture myProfileTexture;
	public UISprite myEmblemSprite;
	public UILabel myTeamNameLabel;
	public UILabel myTeamPowerLabel;
	public UISprite myTeamPowerBG;

	public GameObject enemyInfoParentObj;
	public UISprite[] enemyWinNumberSprite;
	public UITexture enemyProfileTexture;
	public UISprite enemyEmblemSprite;
	public UILabel enemyTeamNameLabel;
	public UILabel enemyTeamPowerLabel;
	public GameObject enemyTeamPowerObj;
	public UISprite[] enemyTeamPowerNumberSprite;
	public UISprite enemyTeamPowerBG;

	/// <summary>
	/// Second enemy info slot, shown while a changed or next opponent animates in; the fields below
	/// mirror slot 1 and are written by the setType or index 2 branches.
	/// </summary>
	public GameObject enemyInfoParentObj2;

	public UISprite[] enemyWinNumberSprite2;
	public UITexture enemyProfileTexture2;
	public UISprite enemyEmblemSprite2;
	public UILabel enemyTeamNameLabel2;
	public UILabel enemyTeamPowerLabel2;
	public GameObject enemyTeamPowerObj2;
	public UISprite[] enemyTeamPowerNumberSprite2;
	public UISprite enemyTeamPowerBG2;

	public UIButton exitButton;
	public UIButton nextButton;
	public UIButton changeEnemyButton;
	/// <summary>
	/// The boost buttons and price labels are indexed 0 to 3 in step with
	/// GameManager.goldenGoalBoostItemCodeList; the loops in this class assume four entries each.
	/// </summary>
	public UIButton[] boostButton;
	public UILabel[] boostPriceLabel;
	public UILabel totalPlayTimeLabel;

	public ItemCardBase uniformCard;
	public ItemCardBase shoesCard;
	public ItemCardBase ballCard;
	public GameObject uniformCollider;
	public GameObject shoesCollider;
	public GameObject ballCollider;

	public GameObject[] boostCheckObj;
	public GameObject[] bonustBoostCheckObj;
	/// <summary>
	/// Boosts the player has chosen to pay for; cleared on every OpenPanel.
	/// </summary>
	private bool[] selectBoostItem = new bool[4];
	/// <summary>
	/// Boosts whose code appears in the bonus list; these are sent as active without any gold check
	/// and can't be toggled.
	/// </summary>
	private bool[] bonusBoostItem = new bool[4];
	/// <summary>
	/// Gold sum of the selected non-bonus boosts, used only to check whether the next selection is
	/// affordable; the start request receives only flags.
	/// </summary>
	private System.Int64 boostTotalGoldPrice = 0;

	public GameObject missionPanelObj;
	public UILabel missionNameLabel;
	public UILabel missionRewardLabel;

	/// <summary>
	/// Created on the first new record, then only toggled.
	/// </summary>
	private GameObject newRecordEffectObj = null;

	public GameObject changeItemPopupObj;
	public GameObject[] checkItemObj;
	public GameObject uniformPopupTitleObj;
	public GameObject shoesPopupTitleObj;
	public GameObject ballPopupTitleObj;
	public ItemCardBase[] changeItemCard;
	public GameObject[] selectItemButtonObj;
	public GameObject leftPageButtonObj;
	public GameObject rightPageButtonObj;
	/// <summary>
	/// Zero-based page of the change-item popup, six cards per page.
	/// </summary>
	private int currentPageIndex = 0;
	private int openPopupType = 0; // 1:유니폼, 2:신발, 3:공
	/// <summary>
	/// Pairs of item code and remaining count, in the order of myAllItemCardList, filtered by the
	/// popup type.
	/// </summary>
	private List<KeyValuePair<int,int>> changeItemCodeList = new List<KeyValuePair<int,int>>();
	/// <summary>
	/// Position in changeItemCodeList of the currently equipped item, or -1 when it isn't in the
	/// list.
	/// </summary>
	private int currentItemIndex = -1;

	/// <summary>
	/// 0 before any change, 1 once the server accepts an enemy change, 2 after slot 1 is refreshed,
	/// 3 after slot 2 starts hiding; UpdateEnemyWinCountForRankserverInfo reads it to choose which
	/// slots to refresh.
	/// </summary>
	private int changeTeamAniState = 0;
	/// <summary>
	/// True from the ranking fetch request until its callback; EndEnemyTeamAnim keeps the buttons
	/// locked while it is true.
	/// </summary>
	private bool waitRankingServer = false;

	private GameObject powerfullEffect1 = null;
	private GameObject powerfullEffect2 = null;

	public GameObject confirmPopupObj;
	public ItemCardBase confirmPopupItemCard;
	public UIButton confirmPopupUseButton;
	public UIButton confirmPopupCancelButton;
	public UILabel confirmPopupLable;
	/// <summary>
	/// Code of the item waiting in the confirm popup, sent in the change request when Use is
	/// pressed.
	/// </summary>
	private int confirmItemCode = 0;

	public GameObject changeEnemyTeamConfirmPopupObj;
	public UIButton changeEnemyTeamConfirmPopupChangeButton;
	public UIButton changeEnemyTeamConfirmPopupCancelButton;

	public GameObject boostItemTooltipObj;
	public UILabel boostItemTooltipNameLabel;
	public UILabel boostItemTooltipExplainLabel;
	/// <summary>
	/// Time.time at which the tooltip closes itself; a negative value means no countdown is
	/// running.
	/// </summary>
	private float boostTooltipShowTime = -1.0f;

	public GameObject warningPopupObj;

	/// <summary>
	/// Siblings hidden by HideHideObjList; ClosePanel shows them again and clears the list.
	/// </summary>
	private List<GameObject> hideObjList = new List<GameObject>();
	/// <summary>
	/// A single instance that SetBonusEffect reparents to whichever bonus slot it received last.
	/// </summary>
	private GameObject bonusBoosterEffect = null;

	private GameObject openingEffect = null;
	#region Unity event functions (Have to be public)
	void Start()
	{
	}

	void Update()
	{
		// Closes the tooltip once its deadline has passed; the >= 0 test skips the check after
		// CloseTooltip has stored -1.
		if (boostTooltipShowTime >= 0 &&
			boostTooltipShowTime < Time.time)
		{
			CloseTooltip();
		}
	}

	void OnDestroy()
	{
		// The manager is touched only when GameManager.destroyThis is false, and the reference is
		// cleared only if it still points at this instance, so a reference to another panel is
		// left in place.
		if (GameManager.destroyThis == false)
		{
			if (GameManager.Instance.goldengoalGamePanel == this)
			{
				GameManager.Instance.goldengoalGamePanel = null;
			}
		}
	}
	#endregion Unity event functions (Have to be public)

	public void OpenPanel()
	{
		gameObject.SetActive(true);

		// The opening effect is created once and parented under the panel with an identity local
		// transform.
		if(openingEffect == null)
		{
			GameObject openingEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Opening_EF");
			openingEffect = Instantiate(openingEffectPrefab) as GameObject;
			openingEffect.name = "Opening_EF";

			openingEffect.transform.parent	 = this.transform;
			openingEffect.transform.localPosition = Vector3.zero;
			openingEffect.transform.localScale	  = Vector3.one;
			openingEffect.transform.localRotation = Quaternion.identity;
		}

		// Turning the effect off and then on again restarts it, so it plays on every open and not
		// only the first.
		openingEffect.SetActive(false);
		openingEffect.SetActive(true);

		// Reassigning the controller resets the animator before the opening clips are played.
		animator.runtimeAnimatorController = animatorController;
		// Closing every popup and the tooltip first keeps a popup left open on an earlier visit
		// from showing over the fresh panel.
		CloseWarningPopup();
		CloseTooltip();
		CloseChangeItemPopup();
		CloseItemChangeConfirmPopup();
		CloseChangeEnemyTeamConfirmPopup();

		waitRankingServer = false;
		boostTotalGoldPrice = 0;
		// For each of the four slots: clear the selection, show the price from the boost table
		// (the label is left as is when there is no card), and mark the slot as bonus if its code
		// is in the bonus list.
		for (int i = 0; i < 4; i ++)
		{
			selectBoostItem[i] = false;

			bonusBoostItem[i] = false;

			GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.goldenGoalBoostItemCodeList[i]);
			if (itemBoostCard != null)
			{
				boostPriceLabel[i].text = itemBoostCard.price.ToString();
			}

			for (int j = 0; j < GameManager.Instance.goldenGoalBonusBoostItemList.Count; j ++)
			{
				if (GameManager.Instance.goldenGoalBoostItemCodeList[i] == GameManager.Instance.goldenGoalBonusBoostItemList[j])
				{
					bonusBoostItem[i] = true;
					break;
				}
			}
		}

		// The effect is hidden here, and UpdateCheckBoostItem turns it back on only if some slot
		// is a bonus; the activeSelf test below depends on that order.
		if (bonusBoosterEffect != null)
		{
			bonusBoosterEffect.SetActive(false);
		}

		UpdateCheckBoostItem();

		uniformCollider.SetActive(true);
		shoesCollider.SetActive(true);
		UpdateUniformItem();
		UpdateShoesItem();
		UpdateBallItem();

		EnableButtons(true);

		UpdateCurrentWinCount();

		UpdateMissionInfo();

		UpdateMyTeamInfo();
		UpdateMyTeamPower();

		// Opening fills only slot 1; the powerful-enemy badge shows when the enemy power value is
		// above 1.0.
		UpdateEnemyTeamInfo(1);
		ShowPowerfullEnemy(1, (GameManager.Instance.goldenGoalEnemyPowerValue.v > 1.0f));

		enemyInfoParentObj2.SetActive(false);

		// The siblings are collected and hidden one frame later inside the coroutine.
		hideObjList.Clear();
		StartCoroutine(HideHideObjList());

		if (bonusBoosterEffect != null && bonusBoosterEffect.activeSelf)
		{
			StartCoroutine(ShowBonusEffectAnim());
		}

		// The tutorial check runs last, so a tutorial starts only after the panel has been filled.
		CheckTutorial();
	}

	void ClosePanel()
	{
		// Restores the hidden siblings before deactivating the panel, then writes the current
		// enemy into slot 2 while the panel is inactive.
		ShowHideObjList(true);
		hideObjList.Clear();

		gameObject.SetActive(false);

		UpdateEnemyTeamInfo(2);
		ShowPowerfullEnemy(2, (GameManager.Instance.goldenGoalEnemyPowerValue.v > 1.0f));
	}

	/// <summary>
	/// Keeps the effect hidden for 0.5 s, then shows it, plays the intro state from the start for 1
	/// s and switches to the looping state on layer 0; without an Animator the effect simply
	/// reappears.
	/// </summary>
	private IEnumerator ShowBonusEffectAnim()
	{
		if (bonusBoosterEffect == null)
		{
			yield break;
		}

		bonusBoosterEffect.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		bonusBoosterEffect.SetActive(true);

		Animator getAnimator = bonusBoosterEffect.GetComponent<Animator>();
		if (getAnimator != null)
		{
			getAnimator.Play("GoldenGoal_BusterBonus_EF", 0, 0);
			yield return new WaitForSeconds(1.0f);
			getAnimator.Play("GoldenGoal_BusterBonus_Looping_EF", 0, 0);
		}
	}

	/// <summary>
	/// Waits one frame, then hides every active sibling except this panel and any object with a
	/// Tutorial component. With at least one win it shows slot 2 and plays NextEnemy, otherwise
	/// Start; after 2 s the Looping clip starts on layer 1, leaving layer 0 untouched.
	/// </summary>
	private IEnumerator HideHideObjList()
	{
		yield return 0;

		for (int i = 0; i < transform.parent.childCount; i ++)
		{
			Transform child = transform.parent.GetChild(i);
			if (child.gameObject != this.gameObject &&
				child.gameObject.activeSelf &&
				child.GetComponent<Tutorial>() == null)
			{
				hideObjList.Add(child.gameObject);
			}
		}

		ShowHideObjList(false);

		if (GameManager.Instance.goldenGoalCurrentWinCount.v > 0)
		{
			enemyInfoParentObj2.SetActive(true);

			animator.Play("GoldenGoalPanel_NextEnemy", 0, 0);
			yield return new WaitForSeconds(2.0f);
			animator.Play("GoldenGoalPanel_Looping", 1, 0);
		}
		else
		{
			enemyInfoParentObj2.SetActive(false);

			animator.Play("GoldenGoalPanel_Start", 0, 0);
			yield return new WaitForSeconds(2.0f);
			animator.Play("GoldenGoalPanel_Looping", 1, 0);
		}
	}

	private void ShowHideObjList(bool bShow)
	{
		for (int i = 0; i < hideObjList.Count; i ++)
		{
			hideObjList[i].SetActive(bShow);
		}
	}

	/// <summary>
	/// index 1 updates slot 1 and index 2 updates slot 2; any other value does nothing. The effect
	/// is created once per slot under that slot's power object.
	/// </summary>
	private void ShowPowerfullEnemy(int index, bool bShow)
	{
		if (index == 1)
		{
			enemyTeamPowerObj.SetActive(bShow);

			if (bShow)
			{
				if (powerfullEffect1 == null)
				{					
					GameObject powerfullEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/GoldenGoalPanel_PowerfulEnemy_EF");
					powerfullEffect1 = Instantiate(powerfullEffectPrefab) as GameObject;
					powerfullEffect1.transform.parent = enemyTeamPowerObj.transform;
					powerfullEffect1.transform.localPosition = new Vector3(0, 0, 0);
					powerfullEffect1.transform.localScale = Vector3.one;
					powerfullEffect1.transform.localRotation = Quaternion.identity;
				}

				powerfullEffect1.SetActive(true);

				// The value is shown as two digits of ten times itself, truncated, with each digit
				// capped at 9. For example, 1.5 gives 15, shown as 1 and 5; 12.3 gives 123, whose
				// tens part 12 is capped to 9 and whose ones digit is 3.
				int powerValue = (int)(GameManager.Instance.goldenGoalEnemyPowerValue.v * 10.0f);
				int firstNumberValue = Mathf.Min(9, powerValue / 10);
				int secondNumberValue = Mathf.Min(9, powerValue % 10);
				enemyTeamPowerNumberSprite[0].spriteName = string.Format("GB_Opening_Buff_Num{0}", firstNumberValue);
				enemyTeamPowerNumberSprite[1].spriteName = string.Format("GB_Opening_Buff_Num{0}", secondNumberValue);
			}
			else
			{
				if (powerfullEffect1 != null)
				{
					powerfullEffect1.SetActive(false);
				}
			}
		}
		else if (index == 2)
		{
			enemyTeamPowerObj2.SetActive(bShow);

			if (bShow)
			{
				if (powerfullEffect2 == null)
				{
					GameObject powerfullEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/GoldenGoalPanel_PowerfulEnemy_EF");
					powerfullEffect2 = Instantiate(powerfullEffectPrefab) as GameObject;
					powerfullEffect2.transform.parent = enemyTeamPowerObj2.transform;
					powerfullEffect2.transform.localPosition = new Vector3(0, 0, 0);
					powerfullEffect2.transform.localScale = Vector3.one;
					powerfullEffect2.transform.localRotation = Quaternion.identity;
				}

				powerfullEffect2.SetActive(true);

				int powerValue = (int)(GameManager.Instance.goldenGoalEnemyPowerValue.v * 10.0f);
				int firstNumberValue = Mathf.Min(9, powerValue / 10);
				int secondNumberValue = Mathf.Min(9, powerValue % 10);
				enemyTeamPowerNumberSprite2[0].spriteName = string.Format("GB_Opening_Buff_Num{0}", firstNumberValue);
				enemyTeamPowerNumberSprite2[1].spriteName = string.Format("GB_Opening_Buff_Num{0}", secondNumberValue);
			}
			else
			{
				if (powerfullEffect2 != null)
				{
					powerfullEffect2.SetActive(false);
				}
			}
		}
	}

	private void UpdateMyTeamInfo()
	{
		UpdateMyWinCount();

		// The emblem sprite is named from the table's sprite_number and is left unchanged when
		// there is no table entry.
		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable((int)GameManager.Instance.myEmblem);
		if (emblem != null)
		{
			myEmblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();
			myEmblemSprite.MakePixelPerfect();
		}

		myTeamNameLabel.text = GameManager.Instance.myTeamName;

		// The default texture is shown until the asynchronous load calls LoadProfileTexture with
		// the tag "my".
		myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "my", true);

		// The play time is the total minus the mission reduction, divided by
		// MiniMapPlay.time_variable and truncated to whole seconds. For example, 3725 gives 1 h 2
		// m 5 s and 125 gives 2 m 5 s; larger units are left out only when they and every larger
		// unit are zero.
		int timeDiff = (int)((GameManager.Instance.goldenGoalTotalPlayTime.v - GameManager.Instance.goldenGoalMissionReduceTime.v) / MiniMapPlay.time_variable.v);
		int hour = timeDiff / 3600;
		int minute = (timeDiff % 3600) / 60;
		int second = timeDiff % 60;

		if (hour > 0)
		{
			totalPlayTimeLabel.text = string.Format("{0}시간 {1}분 {2}초", hour, minute, second);
		}
		else if (minute > 0)
		{
			totalPlayTimeLabel.text = string.Format("{0}분 {1}초", minute, second);
		}
		else
		{
			totalPlayTimeLabel.text = string.Format("{0}초", second);
		}

		// The new-record effect is created once at a fixed local offset, then shown or hidden
		// according to goldenGoalNewRecord.
		if (GameManager.Instance.goldenGoalNewRecord)
		{
			if (newRecordEffectObj == null)
			{
				GameObject newRecordEffectPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Minigame_new-record_EF");
				newRecordEffectObj = Instantiate(newRecordEffectPrefab) as GameObject;
				newRecordEffectObj.transform.parent = this.gameObject.transform;
				newRecordEffectObj.transform.localPosition = new Vector3(-190,210,59);
				newRecordEffectObj.transform.localScale = new Vector3(0.7f,0.7f,1f);
				newRecordEffectObj.transform.localRotation = Quaternion.identity;
			}

			newRecordEffectObj.SetActive(true);
		}
		else
		{
			if (newRecordEffectObj != null)
			{
				newRecordEffectObj.SetActive(false);
			}
		}
	}

	private void UpdateMyTeamPower()
	{
		// A power of 1000 or more selects the Master background; MakePixelPerfect resizes the
		// sprite to the new art.
		int myTeamPower = GameManager.Instance.GetMyTeamPower();
		if (myTeamPower >= 1000.0f)
		{
			myTeamPowerBG.spriteName = "GB_Opening_TeamPower_Blue_Master";
		}
		else
		{
			myTeamPowerBG.spriteName = "GB_Opening_TeamPower_Blue";
		}
		myTeamPowerBG.MakePixelPerfect();

		myTeamPowerLabel.text = myTeamPower.ToString();
	}

	/// <summary>
	/// setType 1 writes slot 1 and setType 2 writes slot 2, both from the same GameManager enemy
	/// fields and with win counts first; any other value writes nothing.
	/// </summary>
	private void UpdateEnemyTeamInfo(int setType)
	{
		UpdateEnemyWinCount(setType);

		int enemyTeamPower = 0;
		if (setType == 1)
		{
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable((int)GameManager.Instance.enemyTeamEmblemIndex);
			if (emblem != null)
			{
				enemyEmblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();
				enemyEmblemSprite.MakePixelPerfect();
			}

			enemyTeamPower = GameManager.Instance.goldenGoalEnemyServerTeampower;

			enemyTeamNameLabel.text = GameManager.Instance.enemyTeamName;
			enemyTeamPowerLabel.text = enemyTeamPower.ToString();

			if (enemyTeamPower >= 1000.0f)
			{
				enemyTeamPowerBG.spriteName = "GB_Opening_TeamPower_Red_Master";
			}
			else
			{
				enemyTeamPowerBG.spriteName = "GB_Opening_TeamPower_Red";
			}
			enemyTeamPowerBG.MakePixelPerfect();

			// The tags "en1" and "en2" route the loaded image to the matching slot.
			enemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			KakaoImageManager.Instance.LoadImage(GameManager.Instance.enemyKakaoProfileImageURL, LoadProfileTexture, "en1", true);
		}
		else if (setType == 2)
		{
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable((int)GameManager.Instance.enemyTeamEmblemIndex);
			if (emblem != null)
			{
				enemyEmblemSprite2.spriteName = "emblem_" + emblem.sprite_number.ToString();
				enemyEmblemSprite2.MakePixelPerfect();
			}

			enemyTeamPower = GameManager.Instance.goldenGoalEnemyServerTeampower;

			enemyTeamNameLabel2.text = GameManager.Instance.enemyTeamName;
			enemyTeamPowerLabel2.text = enemyTeamPower.ToString();

			if (enemyTeamPower >= 1000.0f)
			{
				enemyTeamPowerBG2.spriteName = "GB_Opening_TeamPower_Red_Master";
			}
			else
			{
				enemyTeamPowerBG2.spriteName = "GB_Opening_TeamPower_Red";
			}
			enemyTeamPowerBG2.MakePixelPerfect();

			enemyProfileTexture2.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			KakaoImageManager.Instance.LoadImage(GameManager.Instance.enemyKakaoProfileImageURL, LoadProfileTexture, "en2", true);
		}
	}

	/// <summary>
	/// Unity's overloaded equality makes this == null true once the component is destroyed, so an
	/// image that finishes loading after the panel is gone is dropped. Unknown tags are ignored.
	/// </summary>
	public void LoadProfileTexture(string param, Texture2D texture)
	{
		if (this == null)
		{
			return;
		}

		if (param == "my")
		{
			myProfileTexture.mainTexture = texture;
		}
		else if (param == "en1")
		{
			enemyProfileTexture.mainTexture = texture;
		}
		else if (param == "en2")
		{
			enemyProfileTexture2.mainTexture = texture;
		}
	}

	#region button click events

	/// <summary>
	/// Creates the effect on the first call, clamps index to 0..3 and reparents the effect under
	/// that slot's bonus marker with a fixed offset and scale. UpdateCheckBoostItem calls this in
	/// slot order, so with several bonus slots the effect ends up under the highest one.
	/// </summary>
	private void SetBonusEffect(int index)
	{
		if (bonusBoosterEffect == null)
		{
			GameObject bonusBoosterPrefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/GoldenGoal_BusterBonus_EF");
			if (bonusBoosterPrefab != null)
			{
				bonusBoosterEffect = Instantiate(bonusBoosterPrefab) as GameObject;
			}
		}

		index = Mathf.Clamp(index, 0, 3);

		bonusBoosterEffect.transform.parent = bonustBoostCheckObj[index].transform;
		bonusBoosterEffect.transform.localPosition = new Vector3(0, 0, 3);
		bonusBoosterEffect.transform.localScale = new Vector3(0.7f, 0.7f, 1.0f);
		bonusBoosterEffect.transform.localRotation = Quaternion.identity;

		if (bonusBoosterEffect.activeSelf == false)
		{
			bonusBoosterEffect.SetActive(true);
		}
	}

	/// <summary>
	/// Bonus takes precedence: a bonus slot shows only the bonus marker; otherwise the selection
	/// marker shows if the slot is selected, and neither marker shows if it isn't.
	/// </summary>
	private void UpdateCheckBoostItem()
	{
		for (int i = 0; i < 4; i++)
		{
			if (bonusBoostItem[i])
			{
				bonustBoostCheckObj[i].SetActive(true);
				boostCheckObj[i].SetActive(false);
				SetBonusEffect(i);
			}
			else
			{
				if (selectBoostItem[i])
				{
					bonustBoostCheckObj[i].SetActive(false);
					boostCheckObj[i].SetActive(true);
				}
				else
				{
					bonustBoostCheckObj[i].SetActive(false);
					boostCheckObj[i].SetActive(false);
				}
			}
		}
	}

	private void ClickChangeEnemy()
	{
		OpenChangeEnemyTeamConfirmPopup();
	}

	/// <summary>
	/// Moves to state 3 and starts hiding slot 2.
	/// </summary>
	public void ChangeEnemyTeamEvent()
	{
		changeTeamAniState = 3;
		StartCoroutine(EndEnemyTeamAnim());
	}

	/// <summary>
	/// Moves to state 2 and copies the new enemy, already stored in GameManager, into slot 1.
	/// </summary>
	public void ChangeEnemyTeamPreEvent()
	{
		changeTeamAniState = 2;

		UpdateEnemyTeamInfo(1);
		ShowPowerfullEnemy(1, (GameManager.Instance.goldenGoalEnemyPowerValue.v > 1.0f));
	}

	/// <summary>
	/// Waits a frame, hides slot 2, then polls every frame until the ranking callback clears
	/// waitRankingServer before unlocking the buttons that NetGoldenGoalChangeOtherTeamResult
	/// locked.
	/// </summary>
	private IEnumerator EndEnemyTeamAnim()
	{
		yield return 0;
		enemyInfoParentObj2.SetActive(false);

		while (waitRankingServer)
		{
			yield return 0;
		}

		EnableButtons(true);
	}

	private void ClickBooster1()
	{
		ClickBoostItem(0);
	}

	private void ClickBooster2()
	{
		ClickBoostItem(1);
	}

	private void ClickBooster3()
	{
		ClickBoostItem(2);
	}

	private void ClickBooster4()
	{
		ClickBoostItem(3);
	}

	/// <summary>
	/// The tooltip opens for any slot that has a boost card, bonus slots included, but bonus slots
	/// return before toggling. Selecting needs gold for the running total plus this price: with 500
	/// gold, a total of 300 and a price of 250, 550 is more than 500, so the warning opens and
	/// nothing changes. Deselecting subtracts the price; a missing card counts as price 0. An index
	/// out of range still refreshes the markers.
	/// </summary>
	private void ClickBoostItem(int index)
	{
		if (index >= 0 && index < 4)
		{
			int price = 0;
			GameManager.ItemBoostCard itemBoostCard = GameManager.Instance.GetItemBoostCard(GameManager.Instance.goldenGoalBoostItemCodeList[index]);
			if (itemBoostCard != null)
			{
				price = itemBoostCard.price;
				OpenTooltip(itemBoostCard);
			}

			if (bonusBoostItem[index])
			{
				return;
			}

			if (selectBoostItem[index] == false)
			{
				if (GameManager.Instance.myGold.v < (boostTotalGoldPrice + price))
				{
					OpenWarningPopup();
					return;
				}

				boostTotalGoldPrice += price;
			}
			else
			{
				boostTotalGoldPrice -= price;
			}

			selectBoostItem[index] = !selectBoostItem[index];
		}

		UpdateCheckBoostItem();
	}

	/// <summary>
	/// The buttons stay locked until NetGoldenGoalEndResult runs.
	/// </summary>
	private void ClickExitButton()
	{
		EnableButtons(false);
		NetManager.Instance.GoldenGoalEndRequest(NetGoldenGoalEndResult, 2, 0);
	}

	/// <summary>
	/// Only a success with result value 3 leaves the panel, resetting the mission index first: with
	/// no wins it returns to the battle lobby, otherwise it loads the result scene. Any other
	/// outcome unlocks the buttons.
	/// </summary>
	private void NetGoldenGoalEndResult(bool bSuccess, int resultValue)
	{
		if (bSuccess && resultValue == 3)
		{
			if (GameManager.Instance.goldenGoalCurrentWinCount.v <= 0)
			{
				GameManager.Instance.goldenGoalMissionIndex.v = 0;
				GameManager.Instance.EnterToGoldengoalBattleLobby();
			}
			else
			{
				GameManager.Instance.goldenGoalMissionIndex.v = 0;
				GameManager.Instance.SetGameScene(GameManager.GameScene.RESULT_GAME);
				SceneManager.Instance.LoadLevel("GameResult");
			}
		}
		else
		{
			EnableButtons(true);
		}
	}

	private void ClickNextButton()
	{
		EnableButtons(false);

		// Each flag is the player's selection OR the bonus mark, so bonus boosts are requested
		// without passing the gold check.
		bool[] boostItemArray = new bool[4];
		for (int i = 0; i < 4; i ++)
		{
			boostItemArray[i] = selectBoostItem[i] || bonusBoostItem[i];
		}

		NetManager.Instance.GoldenGoalStartRequest(NetGoldenGoalStartResult, 0, boostItemArray);
	}

	private void NetGoldenGoalStartResult(bool bSuccess, int resultValue)
	{
		// On success the tooltip and the new-record effect are hidden and the battle-start clip
		// plays; on failure nothing is changed here.
		if (bSuccess)
		{
			CloseTooltip();

			if (newRecordEffectObj != null &&
			    newRecordEffectObj.activeSelf)
			{
				newRecordEffectObj.SetActive(false);
			}
			
			animator.Play("GoldenGoalPanel_BattleStart", 0, 0);
			StartCoroutine(WaitStart());
		}
	}

	/// <summary>
	/// The 0.25 s delay lets the battle-start clip begin before ClosePanel deactivates the panel
	/// and ReadyGame is called.
	/// </summary>
	private IEnumerator WaitStart()
	{
		yield return new WaitForSeconds(0.25f);

		ClosePanel();
		GameManager.Instance.ReadyGame();
	}

	private void ClickBallCard()
	{
	}

	private void ClickShoesCard()
	{
		OpenChangeItemPopup(2);
	}

	private void ClickUniformCard()
	{
		OpenChangeItemPopup(1);
	}

	private void UpdateUniformItem()
	{
		int uniformCode = GameManager.Instance.GetMyCurrentEquipUniformCode();
		// An equipped code of 0 or less hides the card; a uniform is drawn as a home-player card.
		if (uniformCode > 0)
		{
			uniformCard.gameObject.SetActive(true);
			uniformCard.MakeCard(uniformCode, CardBase.UniformType.HOME_PLAYER);
		}
		else
		{
			uniformCard.gameObject.SetActive(false);
		}
	}

	private void UpdateShoesItem()
	{
		int shoesCode = GameManager.Instance.GetMyCurrentEquipShoesCode();
		if (shoesCode > 0)
		{
			shoesCard.gameObject.SetActive(true);
			shoesCard.MakeCard(shoesCode);
		}
		else
		{
			shoesCard.gameObject.SetActive(false);
		}
	}

	private void UpdateBallItem()
	{
		// The ball card and its collider are hidden whenever the panel refreshes its equipment.
		ballCard.gameObject.SetActive(false);
		ballCollider.SetActive(false);
	}
	#endregion button click events

	/// <summary>
	/// Locks or unlocks the exit, next and change-enemy buttons, the four boost buttons and the
	/// uniform and shoe colliders together; the ball collider is not included.
	/// </summary>
	private void EnableButtons(bool bEnable)
	{
		exitButton.isEnabled = bEnable;
		nextButton.isEnabled = bEnable;
		changeEnemyButton.isEnabled = bEnable;
		for (int i = 0; i < 4; i ++)
		{
			boostButton[i].isEnabled = bEnable;
		}

		uniformCollider.SetActive(bEnable);
		shoesCollider.SetActive(bEnable);
	}

	private void UpdateCurrentWinCount()
	{
		// The round shown is wins plus one, so after 2 wins it reads 3.
		UpdateNumberSprite(GameManager.Instance.goldenGoalCurrentWinCount.v + 1, currentRoundNumberSprite);
	}

	private void UpdateMyWinCount()
	{
		UpdateNumberSprite(GameManager.Instance.goldenGoalCurrentWinCount.v, myWinNumberSprite);
	}

	public void UpdateEnemyWinCountForRankserverInfo()
	{
		// States 0 and 1 refresh only slot 2, because slot 1 still shows the old enemy until the
		// pre-event; state 2 refreshes both slots; state 3 refreshes only slot 1, because slot 2
		// is being hidden.
		if (changeTeamAniState == 0 ||
		    changeTeamAniState == 1)
		{
			UpdateEnemyWinCount(2);
		}
		else if (changeTeamAniState == 2)
		{
			UpdateEnemyWinCount(1);
			UpdateEnemyWinCount(2);
		}
		else if (changeTeamAniState == 3)
		{
			UpdateEnemyWinCount(1);
		}
	}

	private void UpdateEnemyWinCount(int setType)
	{
		if (setType == 1)
		{
			UpdateNumberSprite(GameManager.Instance.goldenGoalEnemyWinCount.v, enemyWinNumberSprite);
		}
		else if (setType == 2)
		{
			UpdateNumberSprite(GameManager.Instance.goldenGoalEnemyWinCount.v, enemyWinNumberSprite2);
		}
	}

	private void UpdateNumberSprite(int number, UISprite[] numberSprites)
	{
		// Clamps the number to 0..999 and writes digits from the least significant: 42 puts "2" in
		// sprite 0 and "4" in sprite 1 and hides sprite 2; 0 shows a single "0". At least three
		// sprites are expected.
		number = Mathf.Clamp(number, 0, 999);

		string numberStr = number.ToString();
		for (int i = 0; i < 3; i ++)
		{
			if (i < numberStr.Length)
			{
				numberSprites[i].gameObject.SetActive(true);
				numberSprites[i].spriteName = string.Format("GB_Opening_num{0}", numberStr[numberStr.Length - i - 1]);
				numberSprites[i].MakePixelPerfect();
			}
			else
			{
				numberSprites[i].gameObject.SetActive(false);
			}
		}
	}

	// 유니폼/신발 바꾸기
	private void OpenChangeItemPopup(int openType)
	{
		// Resets paging and the equipped index and shows the title for the type. The loop below
		// collects items only for types 1 and 2, so type 3 leaves the list empty.
		changeItemPopupObj.SetActive(true);
		openPopupType = openType;
		currentPageIndex = 0;
		currentItemIndex = -1;

		if (openType == 1)
		{
			uniformPopupTitleObj.SetActive(true);
			shoesPopupTitleObj.SetActive(false);
			ballPopupTitleObj.SetActive(false);
		}
		else if (openType == 2)
		{
			uniformPopupTitleObj.SetActive(false);
			shoesPopupTitleObj.SetActive(true);
			ballPopupTitleObj.SetActive(false);
		}
		else if (openType == 3)
		{
			uniformPopupTitleObj.SetActive(false);
			shoesPopupTitleObj.SetActive(false);
			ballPopupTitleObj.SetActive(true);
		}

		changeItemCodeList.Clear();
		for (int i = 0; i < GameManager.Instance.myAllItemCardList.Count; i ++)
		{
			// For a matching item, its index is recorded before it is added, so currentItemIndex
			// points at the equipped item's own entry.
			GameManager.ItemCardInfo itemCardInfo = GameManager.Instance.myAllItemCardList[i] as GameManager.ItemCardInfo;

			if (openType == 1)
			{
				if (itemCardInfo.itemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.UNIFORM)
				{
					int itemCode = itemCardInfo.itemCard.GetItemCode();
					int remainCount = itemCardInfo.remainCount;
					if (itemCode == GameManager.Instance.GetMyCurrentEquipUniformCode())
					{
						currentItemIndex = changeItemCodeList.Count;
					}
					changeItemCodeList.Add(new KeyValuePair<int, int>(itemCode, remainCount));
				}
			}
			else if (openType == 2)
			{
				if (itemCardInfo.itemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.SHOES)
				{
					int itemCode = itemCardInfo.itemCard.GetItemCode();
					int remainCount = itemCardInfo.remainCount;
					if (itemCode == GameManager.Instance.GetMyCurrentEquipShoesCode())
					{
						currentItemIndex = changeItemCodeList.Count;
					}
					changeItemCodeList.Add(new KeyValuePair<int, int>(itemCode, remainCount));
				}
			}
		}

		UpdateChangeItemPopupPage();
	}

	private void CloseChangeItemPopup()
	{
		changeItemPopupObj.SetActive(false);
	}

	/// <summary>
	/// Returns the equipped code for the popup's type, or 0 for any other type.
	/// </summary>
	private int GetChangeItemPopupMyItemCode()
	{
		int itemCode = 0;
		if (openPopupType == 1)
		{
			itemCode = GameManager.Instance.GetMyCurrentEquipUniformCode();
		}
		else if (openPopupType == 2)
		{
			itemCode = GameManager.Instance.GetMyCurrentEquipShoesCode();
		}

		return itemCode;
	}

	/// <summary>
	/// Slot i shows entry 6 * page + i, with a check on the equipped item. The left button shows
	/// past page 0; the right button shows while entries remain past this page: with 13 entries,
	/// page 1 covers 6..11 and 13 &gt; 12, so it shows, while on page 2, 13 &gt; 18 fails.
	/// </summary>
	private void UpdateChangeItemPopupPage()
	{
		int myItemCode = GetChangeItemPopupMyItemCode();

		for (int i = 0; i < 6; i ++)
		{
			int checkItemIndex = 6 * currentPageIndex + i;
			if (checkItemIndex < changeItemCodeList.Count)
			{
				int itemCode = changeItemCodeList[checkItemIndex].Key;
				int remainCount = changeItemCodeList[checkItemIndex].Value;
				changeItemCard[i].MakeCard(itemCode, remainCount, CardBase.UniformType.HOME_PLAYER);
				changeItemCard[i].gameObject.SetActive(true);
				selectItemButtonObj[i].SetActive(true);

				if (itemCode == myItemCode)
				{
					checkItemObj[i].SetActive(true);
				}
				else
				{
					checkItemObj[i].SetActive(false);
				}
			}
			else
			{
				changeItemCard[i].gameObject.SetActive(false);
				selectItemButtonObj[i].SetActive(false);
				checkItemObj[i].SetActive(false);
			}
		}

		if (currentPageIndex > 0)
		{
			leftPageButtonObj.SetActive(true);
		}
		else
		{
			leftPageButtonObj.SetActive(false);
		}

		if (changeItemCodeList.Count > (6 * (currentPageIndex + 1)))
		{
			rightPageButtonObj.SetActive(true);
		}
		else
		{
			rightPageButtonObj.SetActive(false);
		}
	}

	private void ClickChangeItemPopupLeftButton()
	{
		currentPageIndex = Mathf.Max(currentPageIndex - 1, 0);
		UpdateChangeItemPopupPage();
	}

	private void ClickChangeItemPopupRightButton()
	{
		// Clamps to the last page, (count - 1) / 6: 13 entries give page 2, and an empty list
		// gives page 0.
		currentPageIndex = Mathf.Min(currentPageIndex + 1, Mathf.Max(0, changeItemCodeList.Count - 1) / 6);
		UpdateChangeItemPopupPage();
	}

	private void ClickChangeItemPopupCancelButton()
	{
		CloseChangeItemPopup();
	}

	/// <summary>
	/// Closes the popup and does nothing if nothing is equipped or the equipped code equals
	/// myDefaultUniformDeckCode. Otherwise it sends the team stat change with 0 for the cleared
	/// item and the current code for the other, then keeps the buttons locked until
	/// NetChangeTeamStatResult.
	/// </summary>
	private void ClickChangeItemPopupClearButton()
	{
		CloseChangeItemPopup();

		int myItemCode = GetChangeItemPopupMyItemCode();
		if (myItemCode <= 0)
		{
			return;
		}

		if (myItemCode == (int)GameManager.Instance.myDefaultUniformDeckCode)
		{
			return;
		}

		EnableButtons(false);
		if (openPopupType == 1)
		{
			NetManager.Instance.ChangeTeamStatRequest(NetChangeTeamStatResult,
			                                          GameManager.Instance.myManagerDeckFormationIndex.v,
			                                          GameManager.Instance.mySetDeckIndex.v,
			                                          GameManager.Instance.myManagerSetDeckIndex.v,
			                                          GameManager.Instance.myShoesDeckCode.v,
			                                          0,
			                                          GameManager.Instance.myMaskDeckCode.v,
			                                          GameManager.Instance.GetMyTeamPower(),
			                                          0,
			                                          null);
		}
		else if (openPopupType == 2)
		{
			NetManager.Instance.ChangeTeamStatRequest(NetChangeTeamStatResult,
			                                          GameManager.Instance.myManagerDeckFormationIndex.v,
			                                          GameManager.Instance.mySetDeckIndex.v,
			                                          GameManager.Instance.myManagerSetDeckIndex.v,
			                                          0,
			                                          GameManager.Instance.myUniformDeckCode.v,
			                                          GameManager.Instance.myMaskDeckCode.v,
			                                          GameManager.Instance.GetMyTeamPower(),
			                                          0,
			                                          null);
		}
	}

	/// <summary>
	/// Success closes both popups and redraws the equipment cards and team power; failure
	/// re-enables the confirm popup buttons so the player can retry or cancel. The main buttons are
	/// unlocked in both cases.
	/// </summary>
	public void NetChangeTeamStatResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			EnableButtons(true);
			CloseChangeItemPopup();
			CloseItemChangeConfirmPopup();
			UpdateUniformItem();
			UpdateShoesItem();
			UpdateBallItem();
			UpdateMyTeamPower();
		}
		else
		{
			EnableButtons(true);
			confirmPopupUseButton.isEnabled = true;
			confirmPopupCancelButton.isEnabled = true;
		}
	}

	private void ClickChangeItemPopupItem1()
	{
		ChangeItemPopupItem(0);
	}
	private void ClickChangeItemPopupItem2()
	{
		ChangeItemPopupItem(1);
	}
	private void ClickChangeItemPopupItem3()
	{
		ChangeItemPopupItem(2);
	}
	private void ClickChangeItemPopupItem4()
	{
		ChangeItemPopupItem(3);
	}
	private void ClickChangeItemPopupItem5()
	{
		ChangeItemPopupItem(4);
	}
	private void ClickChangeItemPopupItem6()
	{
		ChangeItemPopupItem(5);
	}
	/// <summary>
	/// Maps the tapped slot to a list index; empty slots and the already-equipped item are ignored.
	/// </summary>
	private void ChangeItemPopupItem(int index)
	{
		int myItemCode = GetChangeItemPopupMyItemCode();
		int changeItemIndex = (currentPageIndex * 6) + index;
		if (changeItemIndex >= changeItemCodeList.Count)
		{
			return;
		}

		int itemCode = changeItemCodeList[changeItemIndex].Key;

		if (myItemCode == itemCode)
		{
			return;
		}

		OpenItemChangeConfirmPopup(itemCode);
	}

	/// <summary>
	/// For a uniform, each ability above zero is listed as a truncated integer, so the label is
	/// empty when none is positive. For shoes, a single line is built from catchAbility. The label
	/// keeps its old text when there is no table row.
	/// </summary>
	private void OpenItemChangeConfirmPopup(int itemCode)
	{
		confirmPopupObj.SetActive(true);
		confirmItemCode = itemCode;
		confirmPopupItemCard.MakeCard(confirmItemCode);
		confirmPopupUseButton.isEnabled = true;
		confirmPopupCancelButton.isEnabled = true;

		if (openPopupType == 1)
		{
			GameManager.ItemUniformCard uniformTable = GameManager.Instance.GetItemUniformCard(confirmItemCode);
			if (uniformTable != null)
			{
				string str = string.Empty;
				if (uniformTable.catchAbility > 0.0f)
				{
					str += string.Format("캐칭+{0}\n", (int)uniformTable.catchAbility);
				}

				if (uniformTable.defensiveAbility > 0.0f)
				{
					str += string.Format("수비+{0}\n", (int)uniformTable.defensiveAbility);
				}

				if (uniformTable.dribbleAbility > 0.0f)
				{
					str += string.Format("드리블+{0}\n", (int)uniformTable.dribbleAbility);
				}

				if (uniformTable.passingAbility > 0.0f)
				{
					str += string.Format("패스+{0}\n", (int)uniformTable.passingAbility);
				}

				if (uniformTable.shootAbility > 0.0f)
				{
					str += string.Format("슛+{0}\n", (int)uniformTable.shootAbility);
				}

				if (uniformTable.speedAbility > 0.0f)
				{
					str += string.Format("스피드+{0}\n", (int)uniformTable.speedAbility);
				}

				if (uniformTable.staminaAbility > 0.0f)
				{
					str += string.Format("체력+{0}\n", (int)uniformTable.staminaAbility);
				}

				confirmPopupLable.text = str;
			}
		}
		else if (openPopupType == 2)
		{
			GameManager.ItemShoesCard shoesTable = GameManager.Instance.GetItemShoesCard(confirmItemCode);
			if (shoesTable != null)
			{
				confirmPopupLable.text = string.Format("모든 능력+{0}\n", (int)shoesTable.catchAbility);
			}
		}
	}

	private void CloseItemChangeConfirmPopup()
	{
		confirmPopupObj.SetActive(false);
	}

	/// <summary>
	/// Locks only the confirm buttons and sends confirmItemCode for the popup's item type, keeping
	/// the current code for the other.
	/// </summary>
	private void ClickItemChangeUseButton()
	{
		confirmPopupUseButton.isEnabled = false;
		confirmPopupCancelButton.isEnabled = false;

		if (openPopupType == 1)
		{
			NetManager.Instance.ChangeTeamStatRequest(NetChangeTeamStatResult,
			                                          GameManager.Instance.myManagerDeckFormationIndex.v,
			                                          GameManager.Instance.mySetDeckIndex.v,
			                                          GameManager.Instance.myManagerSetDeckIndex.v,
			                                          GameManager.Instance.myShoesDeckCode.v,
			                                          confirmItemCode,
			                                          GameManager.Instance.myMaskDeckCode.v,
			                                          GameManager.Instance.GetMyTeamPower(),
			                                          0,
			                                          null);
		}
		else if (openPopupType == 2)
		{
			NetManager.Instance.ChangeTeamStatRequest(NetChangeTeamStatResult,
			                                          GameManager.Instance.myManagerDeckFormationIndex.v,
			                                          GameManager.Instance.mySetDeckIndex.v,
			                                          GameManager.Instance.myManagerSetDeckIndex.v,
			                                          confirmItemCode,
			                                          GameManager.Instance.myUniformDeckCode.v,
			                                          GameManager.Instance.myMaskDeckCode.v,
			                                          GameManager.Instance.GetMyTeamPower(),
			                                          0,
			                                          null);
		}
}

	private void ClickItemChangeCancelButton()
	{
		CloseItemChangeConfirmPopup();
	}

	private void OpenChangeEnemyTeamConfirmPopup()
	{
		changeEnemyTeamConfirmPopupObj.SetActive(true);
		changeEnemyTeamConfirmPopupChangeButton.isEnabled = true;
		changeEnemyTeamConfirmPopupCancelButton.isEnabled = true;
	}

	private void CloseChangeEnemyTeamConfirmPopup()
	{
		changeEnemyTeamConfirmPopupObj.SetActive(false);
	}

	private void ClickChangeEnemyPopupChangeButton()
	{
		// Changing the enemy needs cash above zero; otherwise the charge popup opens. While the
		// request is pending, both popup buttons are locked.
		if (GameManager.Instance.myCash.v > 0)
		{
			changeEnemyTeamConfirmPopupChangeButton.isEnabled = false;
			changeEnemyTeamConfirmPopupCancelButton.isEnabled = false;

			NetManager.Instance.GoldenGoalChangeOtherTeamRequest(NetGoldenGoalChangeOtherTeamResult, true);
		}
		else
		{
			GameManager.Instance.CheckChargePopup(null);
			GameManager.Instance.goldengoalChargePopup.OpenPopup();
		}
	}

	private void NetGoldenGoalChangeOtherTeamResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			// Slot 2 receives the new enemy, state becomes 1 and the change clip plays.
			// waitRankingServer is set before the fetch, so EndEnemyTeamAnim can't unlock the
			// buttons until the fetch result arrives. Failure unlocks the popup buttons.
			enemyInfoParentObj2.SetActive(true);

			UpdateEnemyTeamInfo(2);
			ShowPowerfullEnemy(2, (GameManager.Instance.goldenGoalEnemyPowerValue.v > 1.0f));

			changeTeamAniState = 1;
			animator.Play("GoldenGoalPanel_ChangeEnemy", 0, 0);
			
			CloseChangeEnemyTeamConfirmPopup();

			EnableButtons(false);

			waitRankingServer = true;
			RankingManager.Instance.FetchGoldengoalEnemyStatus(ResultFetchGoldengoalEnemyStatus, GameManager.Instance.enemyKakaoId);
		}
		else
		{
			changeEnemyTeamConfirmPopupChangeButton.isEnabled = true;
			changeEnemyTeamConfirmPopupCancelButton.isEnabled = true;
		}
	}

	public void ResultFetchGoldengoalEnemyStatus(bool success, int value, string message)
	{
		// The success flag is not checked; the wait always ends and the win counts are refreshed
		// from whatever GameManager holds.
		waitRankingServer = false;
		UpdateEnemyWinCountForRankserverInfo();
	}

	private void ClickChangeEnemyPopupCancelButton()
	{
		CloseChangeEnemyTeamConfirmPopup();
	}

	private void OpenTooltip(GameManager.ItemBoostCard boostTable)
	{
		if (boostTable != null)
		{
			boostItemTooltipObj.SetActive(true);
			boostItemTooltipNameLabel.text = boostTable.name;
			boostItemTooltipExplainLabel.text = boostTable.explain;
			// Each tap restarts the 3-second countdown that Update checks.
			boostTooltipShowTime = Time.time + 3.0f;
		}
	}

	private void CloseTooltip()
	{
		boostTooltipShowTime = -1;
		boostItemTooltipObj.SetActive(false);
	}

	private void ClickEnemyTeamPowerButton()
	{
		// Opens the team info panel for the current enemy only when a UI manager component exists.
		if (GameManager.Instance.uiManagerComp != null)
		{
			GameManager.Instance.uiManagerComp.OpenTeamInfoPanel(GameManager.Instance.enemyKakaoId,
			                                                     GameManager.Instance.enemyTeamName,
			                                                     GameManager.Instance.enemyKakaoProfileImageURL,
			                                                     GameManager.Instance.goldenGoalEnemyServerTeampower,
			                                                     true,
			                                                     1);
		}
	}

	private void OpenWarningPopup()
	{
		warningPopupObj.SetActive(true);
	}

	private void CloseWarningPopup()
	{
		warningPopupObj.SetActive(false);
	}

	private void ClickWarningPopupCloseButton()
	{
		CloseWarningPopup();
	}

	private void UpdateMissionInfo()
	{
		GameManager.GoldenGoalMissionTable missionTable = GameManager.Instance.GetGoldenGoalMissionTable(GameManager.Instance.goldenGoalMissionIndex.v);
		// When there is no mission row, the labels keep their previous text.
		if (missionTable != null)
		{
			missionNameLabel.text = missionTable.missionName;
			missionRewardLabel.text = missionTable.rewardName;
		}
	}

	#region ---- tutorial
	private void CheckTutorial()
	{
		var tm = TutorialManager.Instance;
		int sceneNo = (int)tm.GetProperty(Tutorial.Category.GOLDENGOAL);
		// A property of -1 or less means the tutorial is not pending; otherwise the earlier
		// receivers are cleared and OnEndTutorial is registered before the scene starts.
		if (-1 < sceneNo)
		{
			tm.ClearReceiver();
			tm.onEndScene = OnEndTutorial;
			tm.StartScene(Tutorial.Category.GOLDENGOAL, 1, 0);
		}
	}

	private void OnEndTutorial(int sceneNo)
	{
		// Shows the loading panel while the completion is reported; the callback sets the property
		// to -1 and closes the loading panel whatever the success value, so CheckTutorial won't
		// start the tutorial again.
		SceneManager.Instance.OpenBaseLoadingPanel();

		NetManager.Instance.TutorialRequest((success,value)=>{
			TutorialManager.Instance.SetProperty(Tutorial.Category.GOLDENGOAL, -1);
			SceneManager.Instance.CloseBaseLoadingPanel();
		}, (int)Tutorial.Category.GOLDENGOAL, 0);
	}
	#endregion
}
