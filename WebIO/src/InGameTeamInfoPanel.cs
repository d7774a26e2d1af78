/*
 * Shows a team-info popup for the player's own team, the current opponent, or a battle-league team
 * looked up by id. It fills the title, name, emblem, profile picture, a representative player
 * model, the card list and the mask-level digits. Every OpenPanel overload first calls
 * CheckPrefab, so the lazily built selectionPlayer and representPlayerObject exist before they are
 * used. The battle-league path either answers from battleTeamCacheInfoMap at once or sends a
 * request whose callback, ResponseTeamInfo, fills the panel through UpdateInfo using the id and
 * power saved in fields. ClosePanel hides the panel at once or after an animation, and also hides
 * any tooltips the panel created.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 게임내 상대방, 나의 팀 정보창
/// </summary>
public class InGameTeamInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Plays the closing animation states chosen by PlayAnim.
	/// </summary>
	public Animator animator;
	/// <summary>
	/// Parent of the created player objects and tooltip; PlayAnim's fallback and OpenPanel's
	/// setBasePos both reset its local position to zero.
	/// </summary>
	public GameObject mainParentObj;

	public UISprite backgroupSprite;				// 배경 스프라이트
	public UISprite teamTitleSprite;				// 우리편, 상대편 타이틀 이미지
	public UILabel teamTitleLabel;					// 팀타이틀

	public UILabel teamNameLabel;					// 팀이름
	public UITexture profileTexture;				// 프로필 이미지

	public UISprite emblemSprite;					// 팀 엠블럼 스프라이트

	public UIButton closeButton;					// 닫기 버튼


	public GameObject playerPanelObj;				// 선수정보 출력 패널
	public UISprite collaboBackgroundSprite;		// 콜라보배경
	public UILabel collaboExplainLabel;             // 콜라보 설명

	[Header("가면강화 레벨 정보")]
	public GameObject maskLevelParentObj;			// 가면 강화 레벨 표시 부모 오브젝트
	public UISprite maskMaxLevelSprite;				// 맥스레벨 표시 이미지
	public UISprite[] maskLevelNumberSprite;			// 가면 강화 레벨 숫자 표시 이미지

	/// <summary>
	/// Vector3.zero means "not captured yet"; UpdateMaskLevelInfo copies the first digit sprite's
	/// position into it once, before that sprite is ever moved, so later offsets stay relative to
	/// the untouched layout.
	/// </summary>
	private Vector3 maskNumberBasePos = Vector3.zero;	// 가면 레벨숫자 기본 위치
	/// <summary>
	/// Both effects are instantiated on first need in UpdateMaskLevelInfo and afterwards only
	/// toggled, so each exists at most once per panel.
	/// </summary>
	private GameObject maskLevel15Effect;
	private GameObject maskLevelMaxEffect;

	/// <summary>
	/// Created by CheckPrefab; null until the first OpenPanel call.
	/// </summary>
	private SelectionPlayer selectionPlayer;
	private RepresentPlayerObject representPlayerObject;

	// 닫기 버튼 입력후 처리할 일들
	public Action closeButtonCallBack;

	/// <summary>
	/// Kept between the battle-league OpenPanel and the later ResponseTeamInfo/UpdateInfo calls,
	/// which receive no id or team power of their own.
	/// </summary>
	private string saveKakaoId = string.Empty;
	private int saveTeamPower;

	/// <summary>
	/// Parented to mainParentObj by CheckMultiDeckEffect; the LuckyBoy tooltip is parented to
	/// whatever object CheckMultiDeckEffectLuckyBoy received when it was first created.
	/// </summary>
	private MultiSetDeckTooltip multiSetDeckTooltip;
	private MultiSetDeckTooltip multiSetDeckTooltipLuckyBoy;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Instantiates each prefab only while its reference is null, parents it to mainParentObj with
	/// fixed local position, scale and identity rotation, and keeps the component; repeated calls
	/// reuse the existing objects.
	/// </summary>
	private void CheckPrefab()
	{
		if (selectionPlayer == null)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/SelectionPlayerRoot");
			prefab = Instantiate(prefab) as GameObject;

			// Local values are assigned after reparenting because setting transform.parent keeps
			// the world position; assigning them first would leave them altered by the reparent.
			prefab.transform.parent = mainParentObj.transform;
			prefab.transform.localPosition = new Vector3(-151f, 22f, 0f);
			prefab.transform.localScale = Vector3.one;
			prefab.transform.localRotation = Quaternion.identity;
			selectionPlayer = prefab.GetComponent<SelectionPlayer>();
		}

		if (representPlayerObject == null)
		{
			GameObject prefab = Resource.Load<GameObject>("Prefabs/RepresentPlayerObject");
			prefab = Instantiate(prefab) as GameObject;
			prefab.transform.parent = mainParentObj.transform;

			prefab.transform.localPosition = new Vector3(375.0f, -121.0f, 10f);
			prefab.transform.localScale = new Vector3(0.73f, 0.73f, 1.0f);
			prefab.transform.localRotation = Quaternion.identity;

			representPlayerObject = prefab.GetComponent<RepresentPlayerObject>();
		}
	}


	/// <summary>
	/// 팝업 열기
	/// </summary>
	/// <param name="openType">팝업 열기 타입 1이면 나의 정보, 2면 상대방 정보</param>
	public void OpenPanel(int openType, bool showCloseButton, bool setBasePos)
	{
		// openType 1 fills the panel from the player's own GameManager data and 2 from the stored
		// opponent data; any other value only activates the panel and sets up the close button.
		// The button is re-enabled here because the battle-league overload disables it while a
		// request is pending.
		CheckPrefab();

		gameObject.SetActive(true);
		closeButton.gameObject.SetActive(showCloseButton);
		closeButton.isEnabled = true;

		if (openType == 1)
		{
			selectionPlayer.ShowForInGameTeam(true);

			// With no representative card the player model is left as it was; the rest of the
			// panel is still filled.
			GameManager.PlayerInfo repPlayer = GameManager.Instance.GetMyRepresentPlayerCardInfo();
			if (repPlayer != null)
			{
				// Face and skin come from the card table; a missing card leaves both empty, and a
				// mask item may then replace the face.
				GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable(repPlayer.tableOriginCardInfo.index);
				GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(GameManager.Instance.myTeamUniformIndex.v);
				GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(GameManager.Instance.myShoesDeckCode.v);

				string faceName = string.Empty;
				string skinName = string.Empty;
				if (card != null)
				{
					faceName = card.facename;
					skinName = card.skinName;
				}

				bool bMask = false;

				// For the own team a mask is drawn only when gameOption.showMask is on; the
				// opponent and battle-league paths do not check this option.
				if (GameManager.Instance.gameOption.showMask)
				{
					if (GameManager.Instance.myMaskDeckCode.v > 0)				// 가면 사용
					{
						GameManager.ItemMaskCard maskItem = GameManager.Instance.GetItemMaskCard(GameManager.Instance.myMaskDeckCode.v);
						if (maskItem != null)
						{
							faceName = maskItem.myFaceName;
							bMask = true;
						}
					}
				}

				// Trace: card face F and mask code 0 give MakePlayer(F, false, ...); a positive
				// mask code with a table entry M gives MakePlayer(M.myFaceName, true, ...). Every
				// path uses HOME_PLAYER and flips the model on X.
				representPlayerObject.gameObject.SetActive(true);
				representPlayerObject.MakePlayer(faceName, bMask, uniformCard,
												RepresentPlayerObject.UniformType.HOME_PLAYER, shoesCard, skinName);
				representPlayerObject.FlipX(true);
			}


			teamNameLabel.gameObject.SetActive(true);
			teamNameLabel.text = GameManager.Instance.myTeamName;

			backgroupSprite.spriteName = "Popup_img_border_back_00E";
			teamTitleSprite.spriteName = "TeamInfo_BluePopup_MyTitle";
			teamTitleSprite.MakePixelPerfect();
			teamTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1892);

			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
			// If the emblem lookup returns null the sprite keeps its previous name but is still
			// shown.
			if (emblem != null)
				emblemSprite.spriteName = "emblem_" + emblem.sprite_number;

			emblemSprite.gameObject.SetActive(true);
			emblemSprite.MakePixelPerfect();

			// The shared base texture is shown as a placeholder until LoadProfileTexture receives
			// the downloaded image.
			profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, string.Empty, true);

			// Collabo visuals belong only to the opponent view; the own-team view always hides
			// them.
			collaboBackgroundSprite.gameObject.SetActive(false);
			collaboExplainLabel.gameObject.SetActive(false);

			// 가면 레벨정보
			UpdateMaskLevelInfo(GameManager.Instance.myMaskDeckCode.v, GameManager.Instance.myMaskDeckLevel.v);

			// Only the own-team view refreshes the multi-set-deck tooltip.
			CheckMultiDeckEffect();

		}
			
		else if (openType == 2)
		{
			selectionPlayer.ShowForInGameTeam(false);

			GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable(GameManager.Instance.enemyRepresentPlayerCode);
			GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(GameManager.Instance.enemyTeamUniformIndex);
			GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(GameManager.Instance.enemyTeamShoesItemIndex);

			string faceName = string.Empty;
			string skinName = string.Empty;
			if (card != null)
			{
				faceName = card.facename;
				skinName = card.skinName;
			}

			bool bMask = false;

			if (GameManager.Instance.enemyTeamMaskItemIndex > 0)                // 가면 사용
			{
				GameManager.ItemMaskCard maskItem = GameManager.Instance.GetItemMaskCard(GameManager.Instance.enemyTeamMaskItemIndex);
				if (maskItem != null)
				{
					faceName = maskItem.myFaceName;
					bMask = true;
				}
			}

			representPlayerObject.gameObject.SetActive(true);
			representPlayerObject.MakePlayer(faceName, bMask, uniformCard,
											RepresentPlayerObject.UniformType.HOME_PLAYER, shoesCard, skinName);
			representPlayerObject.FlipX(true);


			teamNameLabel.gameObject.SetActive(true);
			teamNameLabel.text = GameManager.Instance.enemyTeamName;

			backgroupSprite.spriteName = "Popup_img_border_back_003";
			teamTitleSprite.spriteName = "TeamInfo_RedPopup_MyTitle";
			teamTitleSprite.MakePixelPerfect();
			teamTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1893);

			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if (emblem != null)
				emblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();

			emblemSprite.gameObject.SetActive(true);
			emblemSprite.MakePixelPerfect();

			profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
			KakaoImageManager.Instance.LoadImage(GameManager.Instance.enemyKakaoProfileImageURL, LoadProfileTexture, string.Empty, true);

			// 가면 레벨정보
			UpdateMaskLevelInfo(GameManager.Instance.enemyTeamMaskItemIndex.v, GameManager.Instance.enemyTeamMaskLevel.v);

			// 특정게임에서만 연출
			if (GameManager.Instance.collaboMonsterGame)
			{
				// This runs after the emblem and player model were shown above, so collabo matches
				// override them with a fixed background and a hard-coded description.
				emblemSprite.gameObject.SetActive(false);
				representPlayerObject.gameObject.SetActive(false);
				collaboBackgroundSprite.gameObject.SetActive(true);
				collaboExplainLabel.gameObject.SetActive(true);

				collaboBackgroundSprite.spriteName = "TeamInfo_Character_BG3";
				collaboExplainLabel.text = "감       독 : 해마기수 왕\n" +
										   "주요선수 : 미나\n\n" +
										   "노바픽셀 NO.1 RPG 몬스터 길들\n" +
										   "이기의 주요 캐릭터들이 차구차\n" +
										   "구에 나타났다.\n\n" +
										   "7무해와 함께하는 즐거운 대결";
			}
			else if (GameManager.Instance.collaboAnimationGame)
			{
				emblemSprite.gameObject.SetActive(false);
				representPlayerObject.gameObject.SetActive(false);
				collaboBackgroundSprite.gameObject.SetActive(true);
				collaboExplainLabel.gameObject.SetActive(true);

				collaboBackgroundSprite.spriteName = "TeamInfo_Character_BG2";
				collaboExplainLabel.text = "감       독 : 차구\n" +
										   "주요선수 : 메이르\n\n" +
										   "승리도 중요하지만 선수와 팀의\n" +
										   "성장을 중요시하며 즐거운 축구를\n" +
										   "추구하는 구단\n\n" +
										   "유기적인 팀플레이 축구를 선호함";
			}
			else
			{
				// Normal opponents hide the collabo visuals that a previous collabo opening may
				// have left on.
				collaboBackgroundSprite.gameObject.SetActive(false);
				collaboExplainLabel.gameObject.SetActive(false);
			}


		}

		// Snaps mainParentObj back to its local origin.
		if (setBasePos)
			mainParentObj.transform.localPosition = Vector3.zero;
	}


	/// <summary>
	/// 팝업 열기 - 배틀리그 팀 정보
	/// </summary>
	public void OpenPanel(string kakaoId, string teamName, string profileUrl, int teamPower, bool showCloseButton)
	{
		// Always uses the opponent styling. The detailed part comes from battleTeamCacheInfoMap,
		// or from a server response when the id is not cached.
		CheckPrefab();

		gameObject.SetActive(true);
		closeButton.gameObject.SetActive(showCloseButton);
		saveKakaoId = kakaoId;
		saveTeamPower = teamPower;

		// The card list and extra objects stay hidden until UpdateInfo has data.
		selectionPlayer.ShowAllCard(false);
		selectionPlayer.ShowHideObjects(false);

		backgroupSprite.spriteName = "Popup_img_border_back_003";
		teamTitleSprite.spriteName = "TeamInfo_RedPopup_MyTitle";
		teamTitleSprite.MakePixelPerfect();
		teamTitleLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1893);


		collaboBackgroundSprite.gameObject.SetActive(false);
		collaboExplainLabel.gameObject.SetActive(false);


		teamNameLabel.gameObject.SetActive(true);
		teamNameLabel.text = teamName;


		profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(profileUrl, LoadProfileTexture, string.Empty, true);

		// Mask level stays hidden until the team data arrives; UpdateInfo sets it again.
		UpdateMaskLevelInfo(0, 0);


		GameManager.BattleTeamCacheInfo cacheInfo = null;
		// TryGetValue leaves cacheInfo null on a miss, which selects the request branch.
		GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(kakaoId, out cacheInfo);
		if (cacheInfo != null)
		{
			UpdateInfo(cacheInfo);
		}
		else
		{
			// While the request is pending the close button cannot be pressed, and the emblem and
			// player model from any earlier opening are hidden; UpdateInfo re-enables and reshows
			// them.
			closeButton.isEnabled = false;
			emblemSprite.gameObject.SetActive(false);
			representPlayerObject.gameObject.SetActive(false);

			NetManager.Instance.BattleTeamInfoRequest(ResponseTeamInfo, kakaoId, 0);
		}
	}

	/// <summary>
	/// Callback of BattleTeamInfoRequest; it looks the entry up again under saveKakaoId. A failed
	/// request or a missing entry closes the panel with animation 3.
	/// </summary>
	public void ResponseTeamInfo(bool success, int resultValue)
	{
		if (success)
		{
			GameManager.BattleTeamCacheInfo cacheInfo = null;
			if (GameManager.Instance.battleTeamCacheInfoMap.TryGetValue(saveKakaoId, out cacheInfo))
				UpdateInfo(cacheInfo);
			else
				ClosePanel(3);
		}
		else
		{
			ClosePanel(3);
		}
	}

	/// <summary>
	/// Null info closes with animation 3. Otherwise it turns the close button back on, shows the
	/// cards with saveTeamPower, and builds the player model from the card at representPlayerIndex.
	/// </summary>
	private void UpdateInfo(GameManager.BattleTeamCacheInfo info)
	{
		if (info == null)
		{
			ClosePanel(3);
			return;
		}

		closeButton.isEnabled = true;
		selectionPlayer.ShowAllCard(true);
		selectionPlayer.ShowHideObjects(true);
		selectionPlayer.ShowForBattleLeaguePopup(info, saveTeamPower);

		// representPlayerIndex indexes playerCardCode; for example, index 2 picks the third card
		// code.
		GameManager.PlayerCard card = GameManager.Instance.GetPlayerCardTable(info.playerCardCode[info.representPlayerIndex]);
		GameManager.ItemUniformCard uniformCard = GameManager.Instance.GetItemUniformCard(info.uniformCode);
		GameManager.ItemShoesCard shoesCard = GameManager.Instance.GetItemShoesCard(info.shoesCardIndex);

		string faceName = string.Empty;
		string skinName = string.Empty;
		if (card != null)
		{
			faceName = card.facename;
			skinName = card.skinName;
		}

		bool bMask = false;

		// Here a mask needs only a positive maskCardIndex and a table entry.
		if (info.maskCardIndex > 0) // 가면 사용
		{
			GameManager.ItemMaskCard maskItem = GameManager.Instance.GetItemMaskCard(info.maskCardIndex);
			if (maskItem != null)
			{
				faceName = maskItem.myFaceName;
				bMask = true;
			}
		}

		representPlayerObject.gameObject.SetActive(true);
		representPlayerObject.MakePlayer(faceName, bMask, uniformCard,
										RepresentPlayerObject.UniformType.HOME_PLAYER, shoesCard, skinName);
		representPlayerObject.FlipX(true);


		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(info.emblemCode);
		if (emblem != null)
			emblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();

		emblemSprite.gameObject.SetActive(true);
		emblemSprite.MakePixelPerfect();


		UpdateMaskLevelInfo(info.maskCardIndex, info.maskLevel);
	}


	/// <summary>
	/// 팝업 닫기
	/// </summary>
	/// <param name="animType">애니메이션 타입 : 닫기시 애니메이션을 사용할지 여부</param>
	public void ClosePanel(int animType = 0)
	{
		// Zero or negative values close immediately; positive values call PlayAnim and deactivate
		// the panel 0.5 s later through WaitClosePanel, including values above 3, which only reset
		// the position.
		if (animType <= 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			PlayAnim(animType);
			StartCoroutine(WaitClosePanel());
		}

		// Tooltips are hidden at once whatever animType is; the bool test uses Unity's object
		// check, so destroyed tooltips are skipped too.
		if(multiSetDeckTooltip)
			multiSetDeckTooltip.gameObject.SetActive(false);
		
		if(multiSetDeckTooltipLuckyBoy)
			multiSetDeckTooltipLuckyBoy.gameObject.SetActive(false);
	}

	private IEnumerator WaitClosePanel()
	{
		// The fixed half-second delay does not depend on the animation's actual length.
		yield return new WaitForSeconds(0.5f);

		gameObject.SetActive(false);
	}

	public void PlayAnim(int animType)
	{
		// Each state restarts from normalized time 0 on layer 0; any other type skips animation
		// and only resets mainParentObj's local position.
		if (animType == 1)
			animator.Play("InGameTeamPanel01", 0, 0f);
		else if (animType == 2)
			animator.Play("InGameTeamPanel02", 0, 0f);
		else if (animType == 3)
			animator.Play("InGameTeamPanel03", 0, 0f);
		else
			mainParentObj.transform.localPosition = Vector3.zero;
	}

	public GameObject GetPlayerCardObj(int index)
	{
		// The index is clamped to 0..10, so 14 becomes 10 and -2 becomes 0. Returns the card's
		// parent object, or null before CheckPrefab has run.
		if (selectionPlayer != null && selectionPlayer.PlayerCard != null)
		{
			return selectionPlayer.PlayerCard[Mathf.Clamp(index, 0, 10)].transform.parent.gameObject;
		}

		return null;
	}


	// 프로필 이미지 로드
	public void LoadProfileTexture(string param, Texture2D texture)
	{
		// The download can finish after this component is destroyed; Unity's overloaded == reports
		// a destroyed object as null, so the late callback is ignored.
		if (this == null)
			return;

		profileTexture.mainTexture = texture;
	}

	// 닫기버튼 이벤트
	private void ClickCloseButton()
	{
		// The close animation starts before the callback runs; the panel itself is deactivated 0.5
		// s later.
		ClosePanel(3);

		if (closeButtonCallBack != null)
			closeButtonCallBack();
	}

	public void ChangeTeamInfoAnimEvent()
	{
		StartCoroutine(WaitChangeTeamInfoAnimEvent());
	}

	private IEnumerator WaitChangeTeamInfoAnimEvent()
	{
		// yield return 0 waits one frame, then reopens the panel as the own team, without a close
		// button and without resetting the position.
		yield return 0;

		OpenPanel(1, false, false);
	}

	/// <summary>
	/// 가면 레벨정보 표시
	/// </summary>
	private void UpdateMaskLevelInfo(int maskCode, int maskLevel)
	{
		// Without the mask UI this is a no-op.
		if(maskLevelParentObj == null)
			return;

		if(maskNumberBasePos == Vector3.zero)
			maskNumberBasePos = maskLevelNumberSprite[0].transform.localPosition;

		// A code of 0 or less hides the whole mask-level block and the level is not read.
		if(maskCode <= 0)
		{
			maskLevelParentObj.SetActive(false);
		}
		else
		{
			maskLevelParentObj.SetActive(true);

			// Thresholds: 20 and above shows the max sprite and max effect and hides the 15
			// effect; 15 to 19 shows the 15 effect and hides the max one; below 15 hides both.
			maskMaxLevelSprite.gameObject.SetActive(maskLevel >= 20);
			if(maskLevel >= 20)
			{
				if(maskLevelMaxEffect == null)
				{
					GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Mask_Level_FullUp_EF");
					maskLevelMaxEffect = Instantiate(prefab) as GameObject;
					maskLevelMaxEffect.transform.parent = maskLevelParentObj.transform;
					maskLevelMaxEffect.transform.localPosition = Vector3.zero;
					maskLevelMaxEffect.transform.localScale = Vector3.one;
					maskLevelMaxEffect.transform.localRotation = Quaternion.identity;
				}
				maskLevelMaxEffect.SetActive(true);


				if (maskLevel15Effect != null)
					maskLevel15Effect.SetActive(false);
			}
			else if(maskLevel >= 15)
			{
				if (maskLevel15Effect == null)
				{
					GameObject prefab = Resource.Load<GameObject>("Graphic/Effect/Prefab/Mask_Level_15Level_EF");
					maskLevel15Effect = Instantiate(prefab) as GameObject;
					maskLevel15Effect.transform.parent = maskLevelParentObj.transform;
					maskLevel15Effect.transform.localPosition = Vector3.zero;
					maskLevel15Effect.transform.localScale = Vector3.one;
					maskLevel15Effect.transform.localRotation = Quaternion.identity;
				}

				maskLevel15Effect.SetActive(true);

				if (maskLevelMaxEffect != null)
					maskLevelMaxEffect.gameObject.SetActive(false);
			}
			else
			{
				if(maskLevel15Effect != null)
					maskLevel15Effect.SetActive(false);

				if(maskLevelMaxEffect != null)
					maskLevelMaxEffect.SetActive(false);
			}

			// Level 7 gives one sprite "TeamInfo_Num7" at the base position. Level 15 gives
			// "TeamInfo_Num1" 12 units left and "TeamInfo_Num5" 12 units right. Longer strings
			// match neither branch and leave the sprites as they were.
			string levelStr = maskLevel.ToString();
			if(levelStr.Length == 1)
			{
				maskLevelNumberSprite[0].gameObject.SetActive(true);
				maskLevelNumberSprite[1].gameObject.SetActive(false);

				maskLevelNumberSprite[0].transform.localPosition = maskNumberBasePos;
				// levelStr[0] is a char, so string.Format writes the digit itself, not its
				// character code.
				maskLevelNumberSprite[0].spriteName = string.Format("TeamInfo_Num{0}", levelStr[0]);
				maskLevelNumberSprite[0].MakePixelPerfect();
			}
			else if(levelStr.Length == 2)
			{
				maskLevelNumberSprite[0].gameObject.SetActive(true);
				maskLevelNumberSprite[1].gameObject.SetActive(true);

				maskLevelNumberSprite[0].transform.localPosition = maskNumberBasePos + new Vector3(-12f, 0f, 0f);
				maskLevelNumberSprite[0].spriteName = string.Format("TeamInfo_Num{0}", levelStr[0]);
				maskLevelNumberSprite[0].MakePixelPerfect();

				maskLevelNumberSprite[1].transform.localPosition = maskNumberBasePos + new Vector3(12f, 0f, 0f);
				maskLevelNumberSprite[1].spriteName = string.Format("TeamInfo_Num{0}", levelStr[1]);
				maskLevelNumberSprite[1].MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// Effect type 6 counts only while playing BATTLE_MINIMAP_MODE in ONLINE_BATTLE_LEAGUE; type 13
	/// is checked always. If either is found, the tooltip is created once and opened, with both
	/// texts joined on two lines when both exist. If neither is found, an existing tooltip is
	/// closed.
	/// </summary>
	public void CheckMultiDeckEffect()
	{
		GameManager.MultiSetDeckTable msdTable = null;
		GameManager.MultiSetDeckTable msdTableShootingRoom = null;

		// 미니맵 모드에서 캐치볼작전 체크.
		if(GameManager.Instance.gamePlay && GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE &&
			GameManager.Instance.battleGameType == GameManager.BattleTeamGameType.ONLINE_BATTLE_LEAGUE )
		{
			msdTable = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(6);
		}

		// 슈팅룸에서 슈팅마스터 체크.
		msdTableShootingRoom = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(13);

		if(msdTable != null || msdTableShootingRoom != null)
		{
			if(multiSetDeckTooltip == null)
			{
				GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");

				// A missing prefab leaves the tooltip null, and the text step below is skipped.
				if(prefab != null)
				{
					GameObject obj = Instantiate(prefab) as GameObject;
					obj.transform.parent = mainParentObj.transform;
					obj.transform.localPosition = new Vector3(380f, -320f, -2f);
					obj.transform.localScale = Vector3.one;
					obj.transform.localRotation = Quaternion.identity;

					multiSetDeckTooltip = obj.GetComponent<MultiSetDeckTooltip>();
				}
			}

			if(multiSetDeckTooltip != null)
			{
				string explainStr = string.Empty;
				if(msdTable != null && msdTableShootingRoom != null)
				{
					explainStr = string.Format("{0}\n{1}", msdTable.function_explanation, msdTableShootingRoom.function_explanation);
				}
				else
				{
					if(msdTable != null)
					{
						explainStr = msdTable.function_explanation;
					}
					else if(msdTableShootingRoom != null)
					{
						explainStr = msdTableShootingRoom.function_explanation;
					}
				}

				multiSetDeckTooltip.OpenTooltip(explainStr, MultiSetDeckTooltip.Align.NONE);
			}
		}
		else
		{
			if(multiSetDeckTooltip != null)
			{
				multiSetDeckTooltip.CloseTooltip();
			}
		}
			
	}
		
	/// <summary>
	/// 행운의소년부 배경에 나오는 우리나라팀 팀정보 창에 멀티덱 설명 출력
	/// </summary>
	/// <param name="parentObj"></param>
	public void CheckMultiDeckEffectLuckyBoy(GameObject parentObj)
	{
		// Effect type 5. parentObj is used only when the tooltip is first created; later calls
		// with a different parent keep it under the first one.
		GameManager.MultiSetDeckTable msdTableLuckyBoy = GameManager.Instance.GetMyActiveMultiSetDeckByEffectType(5);

		if(msdTableLuckyBoy != null)
		{
			if(multiSetDeckTooltipLuckyBoy == null)
			{
				GameObject prefab = Resource.Load<GameObject>("Prefabs/CommonPopup/MultiSetDeckTooltipPanel");

				if(prefab != null)
				{
					GameObject obj = Instantiate(prefab) as GameObject;
					obj.transform.parent = parentObj.transform;
					obj.transform.localPosition = new Vector3(0, -23, -2f);
					obj.transform.localScale = Vector3.one;
					obj.transform.localRotation = Quaternion.identity;

					multiSetDeckTooltipLuckyBoy = obj.GetComponent<MultiSetDeckTooltip>();
				}
			}

			if(multiSetDeckTooltipLuckyBoy != null)
			{
				multiSetDeckTooltipLuckyBoy.OpenTooltip(msdTableLuckyBoy.function_explanation, MultiSetDeckTooltip.Align.NONE);
			}
		}
		else
		{
			if(multiSetDeckTooltipLuckyBoy != null)
			{
				multiSetDeckTooltipLuckyBoy.CloseTooltip();
			}
		}
	}
}
