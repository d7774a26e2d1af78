/*
 * Drives the world cup lobby screen. It shows the coin count as digit sprites and the clear count
 * for each difficulty, switches between the world view and one continent view, and opens the gacha
 * raffle panel. Startup popups go through ShowPopups, which opens at most one of intro, coin gain,
 * nation reward or level reward per call. It is called again from each popup's close path, so the
 * popups appear one after another, and the lobby effect plays only when none is pending. Shown
 * flags and month stamps are kept in PlayerPrefs keys prefixed with the team name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WorldCupModeMain : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 4 index continentObjs and continentLayers directly, so the array order must
	/// match this enum; Unselected (-1) must never reach an index.
	/// </summary>
	public enum Continent
	{
		Unselected = -1,

		Europe = 0,
		Africa,
		Asia,
		NorthAmerica,
		SouthAmerica,
	};

	private const string LOBBY_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_Worldcup_Lobby_EF";
	private const string COIN_EFFECT_PREFAB_PATH = "Graphic/Effect/Prefab/UI_WR_GoldCoin_EF";

	public GameObject[] continentObjs = new GameObject[5];
	public GameObject[] continentLayers = new GameObject[5];
	public GameObject worldObj;
	public GameObject seaObj;
	public GameObject worldLayer; // 중앙 버튼으로 월드와 서로 전환하기 위해서 필요

	/// <summary>
	/// Digit sprites ordered from the ones place upward; there must be at least as many as the
	/// largest coin value has digits, or the setter indexes past the end.
	/// </summary>
	public UISprite[] coinCountSprites;

	public UILabel[] clearCountLabel = new UILabel[3];
	public UISprite[] allClearSprite = new UISprite[3];
	public GameObject maskGetPopupObj;
	public WorldCupRewardPopup rewardPopup;

	public Color ongoingLabelColor;
	public Color completeLabelColor;

	[HideInInspector]
	public GameObject introPanelObj;
	public TopBarMenu topBarMenu;
	public WorldCupChallengePanel worldCupChallengePanel;
	public UIButton backButton;
	public GameObject maskPreviewParentObj;
	public UISprite maskPreviewSprite;
	private int preMaskLevel;
	public GameObject maskItemPopup;

	/// <summary>
	/// Writes the value least significant digit first: 305 sets sprite 0 to 5, sprite 1 to 0 and
	/// sprite 2 to 3, and leaves the rest hidden. The do-while still shows one "0" sprite for zero.
	/// </summary>
	public int coin
	{
		get { return mCoinCount; }
		set
		{
			int _num = value;

			// Hide every digit first so that a shorter number leaves no stale digits from a longer
			// one.
			foreach (var sprite in coinCountSprites)
			{
				sprite.enabled = false;
			}

			int i = 0;
			do
			{
				var sprite = coinCountSprites[i];

				sprite.enabled = true;
				sprite.spriteName = string.Format("WC_num{0}_80scale", _num % 10);
				sprite.MakePixelPerfect();
				_num /= 10;
				++i;
			}
			while (_num > 0);

			mCoinCount = value;
		}
	}


	private int mCoinCount;
	private Continent mSelectedContinental;
	private BallRaffle mRaffle;

	private Animator mEffectAnimator;
	/// <summary>
	/// Holds the effect's Left_UI and Right_UI children, which are hidden while a continent is open
	/// and shown again in the world view.
	/// </summary>
	private GameObject[] mEffectSubObj;

	/// <summary>
	/// Creates the lobby effect once under this object and keeps it inactive until PlayLobbyEffect
	/// or a return to the world view turns it on. Unity runs Awake before Start, so SelectContinent
	/// in Start can rely on mEffectSubObj and mEffectAnimator.
	/// </summary>
	private void Awake()
	{
		mCoinCount = 0;
		mSelectedContinental = Continent.Unselected;
		mEffectSubObj = new GameObject[2];

		var effectPrefab = Resource.Load<GameObject>(LOBBY_EFFECT_PREFAB_PATH);
		var effect = Instantiate(effectPrefab) as GameObject;
		var effectTransform = effect.transform;

		effectTransform.parent = transform;
		effectTransform.localScale = Vector3.one;
		effectTransform.localRotation = Quaternion.identity;
		effectTransform.localPosition = new Vector3(0, 0, 50);

		// left, right
		mEffectSubObj[0] = effectTransform.Find("Left_UI").gameObject;
		mEffectSubObj[1] = effectTransform.Find("Right_UI").gameObject;
		mEffectAnimator = effect.GetComponent<Animator>();

		effect.SetActive(false);
	}

	// Use this for initialization
	private void Start()
	{
		// The collider is switched on only while CoinEffect runs.
		collider.enabled = false;

		GameManager gm = GameManager.Instance;

		SoundManager.Instance.PlaySound(3, 0f, 1f, false, 0f, null);
		// Shows the current count at once; CheckGetWorldCoin may swap in the previous count for
		// the gain animation.
		coin = gm.worldcupCoinCount.v;

		int easy = 0;
		int normal = 0;
		int hard = 0;
		
		// Each team entry adds one to every difficulty it has cleared, so each total is a number
		// of teams.
		foreach (var item in gm.worldcupWorldInfoMap)
		{
			var info = item.Value;
			
			if (info.easyClear)
			{
				++easy;
			}
			
			if (info.normalClear)
			{
				++normal;
			}
			
			if (info.hardClear)
			{
				++hard;
			}
		}

		SetClearCount(easy, normal, hard);

		// Each layer is activated briefly because GetComponentsInChildren without includeInactive
		// skips inactive objects. Every country icon gets OnClickCountry, then the layer is hidden
		// until its continent is chosen.
		foreach (var go in continentLayers)
		{
			go.SetActive(true);

			var countryIcons = go.GetComponentsInChildren<WorldCupModeCountryIcon>();
			
			foreach (var icon in countryIcons)
			{
				icon.onClick = OnClickCountry;
			}
			
			go.SetActive(false);
		}

		// The world view is the default. It stays if the restored continent is Unselected, because
		// SelectContinent ignores a value equal to mSelectedContinental, which Awake set to
		// Unselected.
		worldLayer.SetActive(true);
		backButton.gameObject.SetActive(false);
		rewardPopup.onClickCloseButton = OnClickRewardPopupCloseButton;

		InitMaskPreview();

		SelectContinent(GameManager.Instance.worldcupContinent);

		ShowPopups();
	}

	// Update is called once per frame
	private void Update()
	{	
	}



	// 팝업들
	private void ShowPopups()
	{
		// The order is intro, coin gain, nation reward, level reward. Each check returns true when
		// it opened something, which stops the chain until that popup's close path calls
		// ShowPopups again.
		bool open = CheckIntroPopup();
		
		if (!open)
		{
			open = CheckGetWorldCoin();
		}

		if (!open)
		{
			open = CheckNationPopup();
		}
		
		if (!open)
		{
			open = CheckLevelPopup();
		}

		if (!open)
		{
			PlayLobbyEffect();
		}
	}
	
	private bool CheckIntroPopup()
	{
		bool open = false;

		// 0 means the intro has not been dismissed for this team; ClickCloseIntroButton stores 1.
		int showIntroPopUp = PlayerPrefs.GetInt("#" + GameManager.Instance.myTeamName + "?worldcupintro", 0);

		if (showIntroPopUp == 0)
		{
			GameObject IntroPopupObj = Resource.Load<GameObject>("Prefabs/WorldCup/WorldcupIntroPanel");
			if(IntroPopupObj != null)
			{
				introPanelObj = GameObject.Instantiate (IntroPopupObj) as GameObject;
				introPanelObj.transform.parent = transform.parent;
				introPanelObj.transform.localPosition = new Vector3 (0, 0, -600f);
				introPanelObj.transform.localScale = Vector3.one;
				introPanelObj.transform.localRotation = Quaternion.identity;
			}

			introPanelObj.SetActive (true);
			// The OkButton message is routed to ClickCloseIntroButton on this object, which hides
			// the panel and resumes the chain.
			Transform closeBtn = introPanelObj.transform.FindChild ("OkButton");
			if(closeBtn != null)
			{
				UIButtonMessage msgBtn =  closeBtn.GetComponent<UIButtonMessage>();
				if(msgBtn != null)
				{
					msgBtn.target = gameObject;
					msgBtn.functionName= "ClickCloseIntroButton";
				}
			}

			open = true;
		}

		return open;
	}

	private bool CheckGetWorldCoin()
	{
		bool open = false;

		var gm = GameManager.Instance;
		
		// A previous count of -1 means there is no baseline, so no animation plays. Otherwise any
		// difference from the current count triggers it.
		if (gm.worldcupCoinPrevCount.v != -1 && gm.worldcupCoinPrevCount.v != gm.worldcupCoinCount.v)
		{
			// 코인 획득 이벤트 실행
			var effectPrefab = Resource.Load<GameObject>(COIN_EFFECT_PREFAB_PATH);
			var effect = Instantiate(effectPrefab) as GameObject;
			var effetnTransform = effect.transform;

			effetnTransform.parent = transform;
			effetnTransform.localScale = Vector3.one;
			effetnTransform.localRotation = Quaternion.identity;
			effetnTransform.localPosition = Vector3.zero;

			effect.SetActive (false);

			// The old count is shown first; CoinEffect switches to the new count partway through
			// the animation.
			coin = gm.worldcupCoinPrevCount.v;
			
			StartCoroutine("CoinEffect", effect);

			open = true;
		}
		else
		{
			coin = gm.worldcupCoinCount.v;
		}

		// The baseline is updated on every call. When CoinEffect later calls ShowPopups, this
		// check returns false and the chain moves on.
		gm.worldcupCoinPrevCount.v = gm.worldcupCoinCount.v;

		return open;
	}

	/// <summary>
	/// Timeline: wait 0.5 s, show the effect, wait 1.5 s and show the new count, wait 2 s, then
	/// turn the collider off and resume the chain, 4 s in total.
	/// </summary>
	private IEnumerator CoinEffect(GameObject effect)
	{
		GameManager gm =  GameManager.Instance;

		collider.enabled = true;
		yield return new WaitForSeconds(0.5f);

		effect.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		coin = gm.worldcupCoinCount.v;

		yield return new WaitForSeconds(2.0f);
		collider.enabled = false;
		ShowPopups();
	}

	private bool CheckNationPopup()
	{
		bool open = false;

		DateTime date = GameManager.Instance.GetDateTimeNow();
		// Month stamp Y*100+M orders months correctly with <. For example, December of year Y
		// gives Y*100+12, which is less than January of Y+1, Y*100+101.
		int nowLocalTime = date.Year * 100 + date.Month;

		foreach (var item in GameManager.Instance.worldcupWorldInfoMap)
		{
			var teamInfo = item.Value;

			if (teamInfo.allClear)
			{
				int idx = item.Key;

				// 이미 획득했는지 체크한다.
				string key = string.Format("#{0}?worldcupClearTeam{1}", GameManager.Instance.myTeamName, idx);
				int v1 = PlayerPrefs.GetInt(key, 0);

				string key2 = string.Format("#{0}?worldcupClearTimeTeam{1}", GameManager.Instance.myTeamName, idx);
				int v2 = PlayerPrefs.GetInt(key2, 0);

				// Grants when the flag was never set or the stamp is from an earlier month, so a
				// cleared team's reward returns each new month. Writing both keys prevents a
				// repeat within the month, and break limits each call to one team.
				if(v1 == 0 || v2 < nowLocalTime)
				{
					// State != Complete || Old Rewards 
					var data = GameManager.Instance.worldcupCompleteRewardTableMap[0] as GameManager.WorldcupCompleteRewardTable;
					rewardPopup.Open(WorldCupRewardPopup.PopupType.Nation, idx, data.itemCode, data.count);

					PlayerPrefs.SetInt(key, 1);
					PlayerPrefs.SetInt (key2, nowLocalTime);

					open = true;
					break;
				}
			}
		}

		return open;
	}

	private bool CheckLevelPopup()
	{
		bool open = false;

		var gm = GameManager.Instance;

		// The all-clear tier below is reached only when at least one of these three difficulty
		// flags is set.
		if (gm.worldcupModeEasyAllClear || gm.worldcupModeNormalAllClear || gm.worldcupModeHardAllClear)
		{
			DateTime date = GameManager.Instance.GetDateTimeNow();
			int nowLocalTime = date.Year * 100 + date.Month;

			string key = string.Format("#{0}?worldcupClearLevel", GameManager.Instance.myTeamName);
			// v is a bit set shared by four tiers: 0x01 easy, 0x02 normal, 0x04 hard, 0x08 all
			// clear. Each tier also has its own month stamp key, ending 0 to 3, and its own reward
			// table entry, 1 to 4.
			int v = PlayerPrefs.GetInt(key, 0);

			if (gm.worldcupModeEasyAllClear)
			{
				string key2 = string.Format("#{0}?worldcupClearTime0", gm.myTeamName);
				int v2 = PlayerPrefs.GetInt(key2, 0);

				// Example: if v already has 0x01 and this month's stamp is stored, easy is skipped
				// and normal is checked next.
				if(v2 < nowLocalTime || (v & 0x01) == 0)
				{
					var data = gm.worldcupCompleteRewardTableMap[1] as GameManager.WorldcupCompleteRewardTable;
					rewardPopup.Open(WorldCupRewardPopup.PopupType.Level, 0, data.itemCode, data.count);
					
					v = v | 0x01;
					PlayerPrefs.SetInt(key, v);
					PlayerPrefs.SetInt (key2, nowLocalTime);
					
					open = true;
				}
			}

			// The !open guard on each later tier keeps this to one popup per call.
			if(!open  && gm.worldcupModeNormalAllClear)
			{
				string key2 = string.Format("#{0}?worldcupClearTime1", gm.myTeamName);
				int v2 = PlayerPrefs.GetInt(key2, 0);

				if(v2 < nowLocalTime || (v & 0x02) == 0)
				{
					var data = gm.worldcupCompleteRewardTableMap[2] as GameManager.WorldcupCompleteRewardTable;
					rewardPopup.Open(WorldCupRewardPopup.PopupType.Level, 1, data.itemCode, data.count);
					
					v = v | 0x02;
					PlayerPrefs.SetInt(key, v);
					PlayerPrefs.SetInt (key2, nowLocalTime);
					
					open = true;
				}
			}

			if(!open && gm.worldcupModeHardAllClear)
			{
				string key2 = string.Format("#{0}?worldcupClearTime2", gm.myTeamName);
				int v2 = PlayerPrefs.GetInt(key2, 0);

				if(v2 < nowLocalTime || (v & 0x04) == 0)
				{
					var data = gm.worldcupCompleteRewardTableMap[3] as GameManager.WorldcupCompleteRewardTable;
					rewardPopup.Open(WorldCupRewardPopup.PopupType.Level, 2, data.itemCode, data.count);
					
					v = v | 0x04;
					PlayerPrefs.SetInt(key, v);
					PlayerPrefs.SetInt (key2, nowLocalTime);
					
					open = true;
				}
			}

			if(!open && gm.worldcupModeAllClear)
			{
				string key2 = string.Format("#{0}?worldcupClearTime3", gm.myTeamName);
				int v2 = PlayerPrefs.GetInt(key2, 0);

				if(v2 < nowLocalTime || (v & 0x08) == 0)
				{
					var data = gm.worldcupCompleteRewardTableMap[4] as GameManager.WorldcupCompleteRewardTable;
					rewardPopup.Open(WorldCupRewardPopup.PopupType.AllClear, 0, data.itemCode, data.count);
					
					v = v | 0x08;
					PlayerPrefs.SetInt(key, v);
					PlayerPrefs.SetInt (key2, nowLocalTime);
					
					open = true;
				}
			}
		}
		
		return open;
	}

	/// <summary>
	/// Returns m_nRemainCount of the owned mask whose code matches material table entry 0, treated
	/// here as the mask level, or 0 if no such mask is owned.
	/// </summary>
	private int GetWorldcupMaskLevel()
	{
		for (int i=0; i<GameManager.Instance.m_cMaskList.Count; ++i)
		{
			var table = GameManager.Instance.GetWorldcupMaskMaterialTable(0);
			if (GameManager.Instance.m_cMaskList[i].m_nCode == table.maskCode)
			{
				return GameManager.Instance.m_cMaskList[i].m_nRemainCount;
			}
		}

		return 0;
	}

	/// <summary>
	/// Compares the level with the snapshot taken by CheckMaskGet_before at gacha start. Only a
	/// rise shows the mask popup and lowers the raffle's material count by one.
	/// </summary>
	private void CallbackMaskLevelup(bool bSuccess)
	{
		int level = GetWorldcupMaskLevel();
		if (preMaskLevel < level)
		{
			ShowEventMask();
			mRaffle.MinusEventMaskMaterialCount(1);
		}
	}

	private void CheckMaskGet_before()
	{
		preMaskLevel = GetWorldcupMaskLevel();
	}

	/// <summary>
	/// Wired as the raffle's onGacha2; the result arrives later through CallbackMaskLevelup.
	/// </summary>
	private void CheckMaskGet()
	{
		// 마스크 레벨업 체크
		GameManager.Instance.CheckMaskLevelup (CallbackMaskLevelup);
	}

	private void PlayLobbyEffect()
	{
		mEffectAnimator.gameObject.SetActive(true);
	}

	/// <summary>
	/// Index 0 is easy, 1 normal, 2 hard. Only a count of exactly 32 shows the complete color and
	/// sprite; any other count, including one above 32, shows ongoing.
	/// </summary>
	private void SetClearCount(int easy, int normal, int hard)
	{
		if (easy != 32)
		{
			clearCountLabel[0].color = ongoingLabelColor;
			allClearSprite[0].spriteName = "WC_status board_state01";
		}
		else
		{
			clearCountLabel[0].color = completeLabelColor;
			allClearSprite[0].spriteName = "WC_status board_state02";
		}
		
		if(normal != 32)
		{
			clearCountLabel[1].color = ongoingLabelColor;
			allClearSprite[1].spriteName = "WC_status board_state01";
		}
		else
		{
			clearCountLabel[1].color = completeLabelColor;
			allClearSprite[1].spriteName = "WC_status board_state02";
		}
		
		if (hard != 32)
		{
			clearCountLabel[2].color = ongoingLabelColor;
			allClearSprite[2].spriteName = "WC_status board_state01";
		}
		else
		{
			clearCountLabel[2].color = completeLabelColor;
			allClearSprite[2].spriteName = "WC_status board_state02";
		}
		
		clearCountLabel[0].text = easy.ToString();
		clearCountLabel[1].text = normal.ToString();
		clearCountLabel[2].text = hard.ToString();
	}

	/// <summary>
	/// Does nothing when the requested continent is already selected.
	/// </summary>
	private void SelectContinent(Continent continent)
	{
		if (mSelectedContinental != continent)
		{
			if (continent != Continent.Unselected)
			{
				// select
				int index = (int)continent;
				
				seaObj.SetActive(true);
				continentObjs[index].SetActive(true);
				continentLayers[index].SetActive(true);
				worldLayer.SetActive(false);
				backButton.gameObject.SetActive(true);
				mEffectSubObj[0].SetActive(false);
				mEffectSubObj[1].SetActive(false);
				maskPreviewParentObj.SetActive (false);
			}
			else
			{
				// unselect
				seaObj.SetActive(false);
				// Uses the previous selection's index. The outer guard means it is not Unselected
				// here, since both would have to be Unselected.
				continentObjs[(int)mSelectedContinental].SetActive(false);
				continentLayers[(int)mSelectedContinental].SetActive(false);
				worldLayer.SetActive(true);
				backButton.gameObject.SetActive(false);
				mEffectSubObj[0].SetActive(true);
				mEffectSubObj[1].SetActive(true);
				mEffectAnimator.gameObject.SetActive(false); // 다시 플레이 하기위해 nActive한번
				mEffectAnimator.gameObject.SetActive(true);
				maskPreviewParentObj.SetActive (true);
			}
			
			mSelectedContinental = continent;
			// Stored so that Start restores the same view when the scene opens again.
			GameManager.Instance.worldcupContinent = continent;
		}
	}

	// 북아메리카
	private void OnClickNorthAmerica()
	{
		SelectContinent(Continent.NorthAmerica);
	}

	// 남아메리카
	private void OnClickSouthAmerica()
	{
		SelectContinent(Continent.SouthAmerica);
	}
	
	// 유럽
	private void OnClickEurope()
	{
		SelectContinent(Continent.Europe);
	}
	
	// 아시아
	private void OnClickAsia()
	{
		SelectContinent(Continent.Asia);
	}
	
	// 아프리카
	private void OnClickAfrica()
	{
		SelectContinent(Continent.Africa);
	}
	
	// 메인
	private void OnClickWorld()
	{
		SelectContinent(Continent.Unselected);
	}
	
	// 가챠
	private void OnClickMaskRottery()
	{
		// The raffle panel is created on first use, its callbacks are wired once, and the panel is
		// reused afterwards.
		if (mRaffle == null)
		{
			var obj = Resource.Load<GameObject>("Prefabs/WorldCup/BallRaffleMainPanel");
			var raffle = Instantiate(obj) as GameObject;
			var raffleTransform = raffle.transform;
			
			raffleTransform.parent = transform;
			raffleTransform.localScale = Vector3.one;
			raffleTransform.localRotation = Quaternion.identity;
			raffleTransform.localPosition = new Vector3(0, 0,-100);

			mRaffle = raffle.GetComponent<BallRaffle>();
			mRaffle.onClose = OnCloseGatchWindow;
			mRaffle.onGacha = UpdateCoin;
			mRaffle.onGacha2 = CheckMaskGet;
			mRaffle.onGachaStart = CheckMaskGet_before;
			
			// The mask popup is created under the raffle panel only when no popup was assigned in
			// the scene.
			if(maskItemPopup == null)
			{
				maskItemPopup = Resource.Load<GameObject>("Prefabs/CommonPopup/GetMaskItemPopup");
				maskItemPopup = Instantiate(maskItemPopup) as GameObject;
				maskItemPopup.transform.parent = mRaffle.transform;
				maskItemPopup.transform.localPosition = new Vector3(0, 0, -100);
				maskItemPopup.transform.localScale = Vector3.one;
				maskItemPopup.transform.localRotation = Quaternion.identity;
				maskItemPopup.SetActive(false);
			}
		}
		
		// The top bar is hidden while the raffle is open; OnCloseGatchWindow shows it again and
		// refreshes the coin count.
		topBarMenu.gameObject.SetActive(false);
		mRaffle.gameObject.SetActive(true);
		
		mRaffle.Set_WorldCoin();
	}
	
	private void OnCloseGatchWindow()
	{
		topBarMenu.gameObject.SetActive(true);
		coin = GameManager.Instance.worldcupCoinCount.v;
	}

	private void UpdateCoin()
	{
		coin = GameManager.Instance.worldcupCoinCount.v;
	}
	
	private void OnClickCountry(int teamIndex)
	{
		worldCupChallengePanel.OpenPanel(teamIndex);
	}

	private void OnClickBackbutton()
	{
		SelectContinent(Continent.Unselected);
	}

	private void OnClickMaskPopupCloseButton()
	{
		maskGetPopupObj.SetActive(false);
	}

	private void OnClickRewardPopupCloseButton()
	{
		// Closing a reward popup continues the chain so the next pending reward can open.
		rewardPopup.Close();
		ShowPopups();
	}

	private void ClickCloseIntroButton()
	{
		if (introPanelObj != null)
		{
			introPanelObj.SetActive (false);
		}
		
		PlayerPrefs.SetInt ("#" + GameManager.Instance.myTeamName + "?worldcupintro", 1);
		
		ShowPopups();
	}

	/// <summary>
	/// Returns false and changes nothing when the popup is already visible, so a second level-up
	/// does not reopen it.
	/// </summary>
	public bool ShowEventMask()
	{
		if (maskItemPopup.activeSelf)
		{
			return false;
		}

		maskItemPopup.SetActive(true);

		GameManager.WorldcupMaskMaterialTable maskData = GameManager.Instance.GetWorldcupMaskMaterialTable(0);
		maskItemPopup.GetComponent<GetMaskItemPopup>().Open2(maskData.maskCode);

		return true;
	}

	// 마스크 미리보기
	private void InitMaskPreview()
	{
		// Each missing piece returns early and leaves the sprite as it was set in the scene.
		if (maskPreviewSprite == null)
		{
			return;
		}
		
		GameManager.WorldcupMaskMaterialTable maskData = GameManager.Instance.GetWorldcupMaskMaterialTable(0);
		if (maskData == null)
		{
			return;
		}

		GameManager.ItemMaskCard maskCard = GameManager.Instance.GetItemMaskCard(maskData.maskCode);
		if (maskCard == null)
		{
			return;
		}
		
		// Loads the atlas prefab for the mask card's face name, then selects the sprite named
		// after the card.
		GameObject iconMaskpath = Resource.Load<GameObject>(GameManager.Instance.GetFaceSpritePath(maskCard.myFaceName));
		if (iconMaskpath != null)
		{
			UIAtlas maskAtlas = iconMaskpath.GetComponent<UIAtlas>();
			if (maskAtlas != null)
			{
				maskPreviewSprite.atlas = maskAtlas;
				maskPreviewSprite.spriteName = maskCard.cardName;
				maskPreviewSprite.MakePixelPerfect();
			}
		}
	}
}
