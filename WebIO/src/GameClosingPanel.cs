/*
 * Shows the end-of-match result panel. OpenPanel picks one of three layouts (single league,
 * special stage or battle league) from the mode and flags on GameManager.Instance. It fills that
 * layout with names, scores, emblems, faces and profile pictures, and marks a win, lose or draw by
 * comparing myTeamScore with enemyTeamScore. Each opener shows its layout, spawns the Closing_EF
 * effect on a win only, and plays the first of three animator states. LoopingClosing then plays
 * the second state and shows the scene button, and ClickSceneButton plays the third and starts
 * ClosePanel, which removes the effect and hides the panel. animType and currentAnimator are
 * written by the opener and read by both later steps, so an opener must run before either one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Public fields are scene references grouped by prefix: single* for the layout used by single
/// league, friendly, world cup, collabo and cup games; special* for the special stage layout;
/// battle* for the battle league layout.
/// </summary>
public class GameClosingPanel : MonoBehaviour
{
	/// <summary>
	/// Root objects of the three layouts; each opener activates its own root and deactivates the
	/// other two, skipping any root that is unassigned.
	/// </summary>
	public GameObject singleLeagueClosingPanelObj;
	public GameObject specialLeagueClosingPanelObj;
	public GameObject battleLeagueClosingPanelObj;
	/// <summary>
	/// Hidden by every opener and by ClickSceneButton, and shown only by LoopingClosing once the
	/// second animation state starts.
	/// </summary>
	public GameObject sceneButtonObj;
	
	public Animator singleLeagueAnimator;
	public Animator specialLeagueAnimator;
	public Animator battleLeagueAnimator;
	/// <summary>
	/// Assigned to whichever layout animator is used, just before the first state is played; it
	/// must contain the League_Closing_* states that this class plays by name.
	/// </summary>
	public RuntimeAnimatorController animatorController;
	
	public UISprite singleMyEmblemSprite;
	public UISprite singleEnemyEmblemSprite;
	public UISprite singleMyNumberSprite1;
	public UISprite singleMyNumberSprite2;
	public UISprite singleEnemyNumberSprite1;
	public UISprite singleEnemyNumberSprite2;
	public UITexture singleMyProfileTexture;
	public UISprite singleEnemyProfileSprite;
	public UILabel singleMyTeamNameLabel;
	public UILabel singleEnemyTeamNameLabel;
	public UISprite singleWinSprite;
	public UISprite singleLoseSprite;
	public UISprite singleDrawSprite;
	/// <summary>
	/// Result markers that cup games toggle instead of the singleWin/Lose/Draw sprites.
	/// </summary>
	public GameObject singleWinObj;
	public GameObject singleLoseObj;
	public GameObject singleDrawObj;
	
	public UILabel singleMyTeamScoreLabel;
	public UILabel singleEnemyTeamScoreLabel;
	
	public UITexture friendlyModeEnemyProfileTexture;
	
	public UISprite specialMyNumberSprite1;
	public UISprite specialMyNumberSprite2;
	public UISprite specialEnemyNumberSprite1;
	public UISprite specialEnemyNumberSprite2;
	public UITexture specialMyProfileTexture;
	public UISprite specialEnemyProfileSprite;
	public UILabel specialMyTeamNameLabel;
	public UILabel specialEnemyTeamNameLabel;
	public UISprite specialWinSprite;
	public UISprite specialLoseSprite;
	public UISprite specialDrawSprite;
	/// <summary>
	/// The uniform sprites are tinted with each team's homeTop colour, and the face sprites show
	/// the representative faces.
	/// </summary>
	public UISprite specialMyPlayerFaceSprite;
	public UISprite specialMyPlayerUniformSprite;
	public UISprite specialEnemyPlayerFaceSprite;
	public UISprite specialEnemyPlayerUniformSprite;
	
	public GameObject specialWinObj;
	public GameObject specialLoseObj;
	public GameObject specialDrawObj;
	
	public UILabel specialMyTeamScoreLabel;
	public UILabel specialEnemyTeamScoreLabel;
	
	public UISprite battleMyEmblemSprite;
	public UISprite battleEnemyEmblemSprite;
	public UISprite battleMyNumberSprite1;
	public UISprite battleMyNumberSprite2;
	public UISprite battleEnemyNumberSprite1;
	public UISprite battleEnemyNumberSprite2;
	public UITexture battleMyProfileTexture;
	public UITexture battleEnemyProfileTexture;
	public UILabel battleMyTeamNameLabel;
	public UILabel battleEnemyTeamNameLabel;
	public UISprite battleWinSprite;
	public UISprite battleLoseSprite;
	public UISprite battleDrawSprite;
	public GameObject battleWinObj;
	public GameObject battleLoseObj;
	public GameObject battleDrawObj;
	
	public UILabel battleMyTeamScoreLabel;
	public UILabel battleEnemyTeamScoreLabel;
	
	/// <summary>
	/// Live instance of the Closing_EF prefab, or null; CreateEffect fills it and DestroyEffect
	/// clears it, so at most one instance is held at a time.
	/// </summary>
	GameObject closingEffect;
	/// <summary>
	/// Animator of the layout chosen by the last opener; LoopingClosing and ClickSceneButton play
	/// their states on it.
	/// </summary>
	Animator currentAnimator;
	
	/// <summary>
	/// Outcome of the last opened match: 0 win, 1 lose, 2 draw. It picks which state family (Win,
	/// Lose, Drow) the later stages play.
	/// </summary>
	int animType;
	/// <summary>
	/// Set false when OpenPanel starts and true as soon as the scene button is clicked, 0.35
	/// seconds before ClosePanel actually hides the panel.
	/// </summary>
	public bool bComplete;
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Loads and instantiates the effect once, then reuses that instance on later calls until
	/// DestroyEffect clears it. The parent follows the same mode tests as OpenPanel; a friendly
	/// game reaches here with specialModeGame false, so its effect goes under the single league
	/// panel, the layout OpenFriendlyModePanel shows.
	/// </summary>
	void CreateEffect()
	{
		if (closingEffect == null) {
			closingEffect = Resource.Load<GameObject>("Graphic/Effect/Prefab/Closing_EF");
			if (closingEffect != null) {
				// The loaded prefab reference is replaced by a scene copy, and renaming it keeps
				// Unity's "(Clone)" suffix off the object name.
				closingEffect = Instantiate(closingEffect) as GameObject;
				closingEffect.name = "Closing_EF";
			}
		}
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			if (GameManager.Instance.specialModeGame) {
				closingEffect.transform.parent = specialLeagueClosingPanelObj.transform;
			} else {
				closingEffect.transform.parent = singleLeagueClosingPanelObj.transform;
			}
		}
		else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			closingEffect.transform.parent = battleLeagueClosingPanelObj.transform;
		}
		// Resetting the local transform after parenting puts the effect at the panel's origin with
		// unit scale and no rotation, whatever transform the prefab or an earlier parent left.
		closingEffect.transform.localPosition = Vector3.zero;
		closingEffect.transform.localScale = Vector3.one;
		closingEffect.transform.localRotation = Quaternion.identity;
		closingEffect.SetActive(true);
	}
	
	/// <summary>
	/// Returns at once when no effect exists. Unparenting removes the instance from the panel right
	/// away, because Destroy only takes effect at the end of the frame. Clearing the field makes
	/// the next CreateEffect load a fresh copy.
	/// </summary>
	void DestroyEffect()
	{
		if (closingEffect == null) {
			return;
		}
		
		closingEffect.transform.parent = null;
		Destroy(closingEffect);
		closingEffect = null;
	}
	
	/// <summary>
	/// In single minimap mode the flags are tested in the order special, then friendly, so a game
	/// with both flags gets the special layout. Battle minimap mode gets the battle layout, and any
	/// other mode opens nothing and leaves bComplete false.
	/// </summary>
	public void OpenPanel()
	{	
		bComplete = false;
		
		if (GameManager.Instance.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			if (GameManager.Instance.specialModeGame) {
				OpenSpecialModePanel();
			} else if (GameManager.Instance.friendlyModeGame) {
				OpenFriendlyModePanel();
			} else {
				OpenSingleLeaguePanel();
			}
		}
		else if (GameManager.Instance.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE) 
		{
			OpenBattleLeaguePanel();
		}
	}
	
	/// <summary>
	/// Enemy data comes from the special stage table row at specialModeStageIndex and its team row.
	/// The player's side comes from the representative player card and the two team uniforms.
	/// </summary>
	void OpenSpecialModePanel()
	{
		GameManager gameMgr = GameManager.Instance;
		
		// The base texture shows until LoadProfileTexture receives the player's image under the
		// pmy key.
		specialMyProfileTexture.mainTexture 
			= KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, 
			LoadProfileTexture, "pmy", true);
		
		// 상대방(코치) 정보 표시
		GameManager.SpecialStage specialStage 
			= gameMgr.GetSpecialStageTable(gameMgr.specialModeStageIndex.v);
		GameManager.SpecialStageTeam specialStageTeam 
			= gameMgr.GetSpecialStageTeamTable(specialStage.teamNumber);
		
		// The enemy face is taken from an atlas prefab whose path depends on the card name, and
		// sprite names append _C to that name; a card named X uses sprite X_C. A missing team row,
		// prefab or atlas leaves the sprites as they were.
		if (specialStageTeam != null) {
			string spritePath;
			spritePath = GameManager.Instance.GetFaceSpritePath(specialStageTeam.repCardName);
			
			GameObject prefab = Resource.Load<GameObject>(spritePath);
			if (prefab != null) {
				UIAtlas atlas = prefab.GetComponent<UIAtlas>();
				if (atlas != null) {
					specialEnemyProfileSprite.atlas = atlas;
					specialEnemyProfileSprite.spriteName = specialStageTeam.repCardName + "_C";
					specialEnemyProfileSprite.MakePixelPerfect();
					// Only the profile sprite has its transform scale multiplied by 0.29 after
					// MakePixelPerfect; the face sprite keeps its pixel-perfect size.
					specialEnemyProfileSprite.transform.localScale *= 0.29f;
					
					specialEnemyPlayerFaceSprite.atlas = atlas;
					specialEnemyPlayerFaceSprite.spriteName = specialStageTeam.repCardName + "_C";
					specialEnemyPlayerFaceSprite.MakePixelPerfect();
				}
			}
		}
		
		{
			GameManager.PlayerInfo representPlayerInfo = gameMgr.GetMyRepresentPlayerCardInfo();
			if (representPlayerInfo != null) {
				string spritePath;
				spritePath = GameManager.Instance.GetFaceSpritePath(representPlayerInfo.tableOriginCardInfo.facename);
				
				GameObject prefab = Resource.Load<GameObject>(spritePath);
				if (prefab != null) {
					UIAtlas atlas = prefab.GetComponent<UIAtlas>();
					if (atlas != null) {
						specialMyPlayerFaceSprite.atlas = atlas;
						specialMyPlayerFaceSprite.spriteName = representPlayerInfo.tableOriginCardInfo.facename + "_C";
						specialMyPlayerFaceSprite.MakePixelPerfect();
					}
				}
			}
		}
		
		// Each uniform's homeTop vector is used as RGB, and the three-argument Color constructor
		// sets alpha to 1.
		GameManager.ItemUniformCard uniform = gameMgr.GetItemUniformCard(gameMgr.myTeamUniformIndex.v);
		if (uniform != null) {
			specialMyPlayerUniformSprite.color = new Color(uniform.homeTop.x, uniform.homeTop.y, uniform.homeTop.z);
		}
		
		uniform = gameMgr.GetItemUniformCard(gameMgr.enemyTeamUniformIndex.v);
		if (uniform != null) {
			specialEnemyPlayerUniformSprite.color = new Color(uniform.homeTop.x, uniform.homeTop.y, uniform.homeTop.z);
		}
		
		specialMyTeamNameLabel.text = gameMgr.myTeamName;
		specialEnemyTeamNameLabel.text = gameMgr.enemyTeamName;
		
		specialMyTeamScoreLabel.text = gameMgr.myTeamScore.v.ToString();
		specialEnemyTeamScoreLabel.text = gameMgr.enemyTeamScore.v.ToString();
		
		// Exactly one of the three result objects is left active; equal scores, including 0-0,
		// count as a draw.
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			specialWinObj.SetActive(true);
			specialLoseObj.SetActive(false);
			specialDrawObj.SetActive(false);
		} 
		else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
		{
			specialWinObj.SetActive(false);
			specialLoseObj.SetActive(true);
			specialDrawObj.SetActive(false);
		} 
		else 
		{
			specialWinObj.SetActive(false);
			specialLoseObj.SetActive(false);
			specialDrawObj.SetActive(true);
		}
		
		if (singleLeagueClosingPanelObj != null) 
		{
			singleLeagueClosingPanelObj.SetActive(false);
		}
		
		if (specialLeagueClosingPanelObj != null) 
		{
			specialLeagueClosingPanelObj.SetActive(true);
		}
		
		if (battleLeagueClosingPanelObj != null) 
		{
			battleLeagueClosingPanelObj.SetActive(false);
		}
		
		// The button stays hidden until LoopingClosing shows it, so the click cannot skip the
		// first two animation stages.
		sceneButtonObj.SetActive(false);
		
		// The panel is activated before StartCoroutine is called below, because Unity cannot start
		// a coroutine on an inactive object.
		gameObject.SetActive(true);
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			CreateEffect();
		}
		
		// The controller is assigned before Play so the named states exist on this animator. Play
		// on layer 0 with normalized time 0 restarts the state from its start.
		specialLeagueAnimator.runtimeAnimatorController = animatorController;
		currentAnimator = specialLeagueAnimator;
		
		{
			// animType is stored before the coroutine starts, so LoopingClosing and
			// ClickSceneButton pick the matching Win, Lose or Drow state.
			if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
			{
				animType = 0;
				currentAnimator.Play("League_Closing_Win01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
			{
				animType = 1;
				currentAnimator.Play("League_Closing_Lose01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else 
			{
				animType = 2;
				currentAnimator.Play("League_Closing_Drow01", 0, 0);
				StartCoroutine(LoopingClosing());
			}
		}
	}
	
	/// <summary>
	/// Emblems come from the emblem table, so sprite_number 12 gives sprite emblem_12. The player's
	/// image loads under the smy key shared with the single league. Unlike OpenSingleLeaguePanel,
	/// this sets no enemy face and always uses the win/lose/draw sprites rather than the cup
	/// objects.
	/// </summary>
	void OpenFriendlyModePanel()
	{
		GameManager gameMgr = GameManager.Instance;
		
		GameManager.Emblem myEmblem = gameMgr.GetEmblemTable(gameMgr.myEmblem.v);
		if (myEmblem != null) {
			singleMyEmblemSprite.spriteName = "emblem_" + myEmblem.sprite_number.ToString();
		}
		
		singleMyProfileTexture.mainTexture 
			= KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, 
			LoadProfileTexture, "smy", true);
		
		singleMyTeamNameLabel.text = gameMgr.myTeamName;
			
		GameManager.Emblem enemyEmblem = gameMgr.GetEmblemTable(gameMgr.enemyTeamEmblemIndex.v);
		if (enemyEmblem != null) {
			singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblem.sprite_number.ToString();
		}

		singleEnemyTeamNameLabel.text = gameMgr.enemyTeamName;
		
		// Set team score
		singleMyTeamScoreLabel.text = gameMgr.myTeamScore.v.ToString();
		singleEnemyTeamScoreLabel.text = gameMgr.enemyTeamScore.v.ToString();
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			singleWinSprite.gameObject.SetActive(true);
			singleLoseSprite.gameObject.SetActive(false);
			singleDrawSprite.gameObject.SetActive(false);
		} 
		else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
		{
			singleWinSprite.gameObject.SetActive(false);
			singleLoseSprite.gameObject.SetActive(true);
			singleDrawSprite.gameObject.SetActive(false);
		} 
		else 
		{
			singleWinSprite.gameObject.SetActive(false);
			singleLoseSprite.gameObject.SetActive(false);
			singleDrawSprite.gameObject.SetActive(true);
		}
		
		if (singleLeagueClosingPanelObj != null) 
		{
			singleLeagueClosingPanelObj.SetActive(true);
		}
		
		if (specialLeagueClosingPanelObj != null) 
		{
			specialLeagueClosingPanelObj.SetActive(false);
		}
		
		if (battleLeagueClosingPanelObj != null) 
		{
			battleLeagueClosingPanelObj.SetActive(false);
		}
		
		sceneButtonObj.SetActive(false);
		
		gameObject.SetActive(true);
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			CreateEffect();
		}
		
		singleLeagueAnimator.runtimeAnimatorController = animatorController;
		currentAnimator = singleLeagueAnimator;
		
		{
			if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
			{
				animType = 0;
				currentAnimator.Play("League_Closing_Win01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
			{
				animType = 1;
				currentAnimator.Play("League_Closing_Lose01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else 
			{
				animType = 2;
				currentAnimator.Play("League_Closing_Drow01", 0, 0);
				StartCoroutine(LoopingClosing());
			}
		}
	}
	
	/// <summary>
	/// Used for regular single league, world cup, collabo and cup games. The enemy's representative
	/// card name is resolved per game type before the face atlas is loaded.
	/// </summary>
	void OpenSingleLeaguePanel()
	{
		GameManager gameMgr = GameManager.Instance;
		
		GameManager.Emblem myEmblem = gameMgr.GetEmblemTable(gameMgr.myEmblem.v);
		if (myEmblem != null) {
			singleMyEmblemSprite.spriteName = "emblem_" + myEmblem.sprite_number.ToString();
		}
		
		GameManager.Emblem enemyEmblem = gameMgr.GetEmblemTable(gameMgr.enemyTeamEmblemIndex.v);
		if (enemyEmblem != null) {
			singleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblem.sprite_number.ToString();
		}
		
		singleMyProfileTexture.mainTexture 
				= KakaoImageManager.Instance.baseProfileTexture;
		
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, 
			LoadProfileTexture, "smy", true);


		// The game types are tested in the order world cup, either collabo flag, cup, then the
		// regular league team at GetMatchTeamIndex. World cup and collabo rows give a player code
		// that is looked up in the player card table for its facename; cup and league rows hold
		// the name directly.
		string repCardName = string.Empty;
		if (GameManager.Instance.worldcupModeGame) {
			GameManager.WorldcupTeamTable worldcupTeamTable 
				= gameMgr.GetWorldcupTeamTable(gameMgr.worldcupModeEnemyTeamIndex);
			if (worldcupTeamTable != null) {
				GameManager.PlayerCard playerCard 
					= gameMgr.GetPlayerCardTable(worldcupTeamTable.representPlayerCode);
				if (playerCard != null) {
					repCardName = playerCard.facename;
				}
			}
		}
		else if (GameManager.Instance.collaboMonsterGame || GameManager.Instance.collaboAnimationGame) {
			GameManager.CollaboTeamTable collaboTeamTable
				= gameMgr.GetCollaboTeamTable(gameMgr.collaboTeamIndex);
			if (collaboTeamTable != null) {
				GameManager.PlayerCard playerCard 
					= gameMgr.GetPlayerCardTable(collaboTeamTable.representPlayerCode);
				if (playerCard != null) {
					repCardName = playerCard.facename;
				}
			}
		}
		else if (GameManager.Instance.cupModeGame) {
			GameManager.CupTeamTable cupTeamTable 
				= gameMgr.GetCupTeamTable(gameMgr.cupModeEnemyTeamIndex);
			if (cupTeamTable != null) {
				repCardName = cupTeamTable.repCardName;
			}
		}
		else {
			GameManager.SingleLeagueTeamTable singleTeamTable 
				= gameMgr.GetSingleLeagueTeamTable(gameMgr.GetMatchTeamIndex());
			if (singleTeamTable != null) {
				repCardName = singleTeamTable.repCardName;
			}
		}
		
		string spritePath;
		spritePath = GameManager.Instance.GetFaceSpritePath(repCardName);
		
		GameObject prefab = Resource.Load<GameObject>(spritePath);
		if (prefab != null) {
			UIAtlas atlas = prefab.GetComponent<UIAtlas>();
			if (atlas != null) {
				singleEnemyProfileSprite.atlas = atlas;
				singleEnemyProfileSprite.spriteName = repCardName + "_C";
				singleEnemyProfileSprite.MakePixelPerfect();
				
				// Same 0.29 scale factor as the special layout's enemy profile sprite.
				singleEnemyProfileSprite.transform.localScale *= 0.29f;
			}
		}
		
		singleMyTeamNameLabel.text = gameMgr.myTeamName;
		singleEnemyTeamNameLabel.text = gameMgr.enemyTeamName;
		
		// Set team score
		singleMyTeamScoreLabel.text = gameMgr.myTeamScore.v.ToString();
		singleEnemyTeamScoreLabel.text = gameMgr.enemyTeamScore.v.ToString();
		
		// Cup games toggle the singleWin/Lose/Draw objects and every other game toggles the
		// sprites; either way, exactly one of the three marks in that set is shown.
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			if (!GameManager.Instance.cupModeGame) {
				singleWinSprite.gameObject.SetActive(true);
				singleLoseSprite.gameObject.SetActive(false);
				singleDrawSprite.gameObject.SetActive(false);
			}
			else {
				singleWinObj.SetActive(true);
				singleLoseObj.SetActive(false);
				singleDrawObj.SetActive(false);
			}
		} 
		else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
		{
			if (!GameManager.Instance.cupModeGame) {
				singleWinSprite.gameObject.SetActive(false);
				singleLoseSprite.gameObject.SetActive(true);
				singleDrawSprite.gameObject.SetActive(false);
			}
			else {
				singleWinObj.SetActive(false);
				singleLoseObj.SetActive(true);
				singleDrawObj.SetActive(false);
			}
		} 
		else 
		{
			if (!GameManager.Instance.cupModeGame) {
				singleWinSprite.gameObject.SetActive(false);
				singleLoseSprite.gameObject.SetActive(false);
				singleDrawSprite.gameObject.SetActive(true);
			}
			else {
				singleWinObj.SetActive(false);
				singleLoseObj.SetActive(false);
				singleDrawObj.SetActive(true);
			}
		}
		
		if (singleLeagueClosingPanelObj != null) 
		{
			singleLeagueClosingPanelObj.SetActive(true);
		}
		
		if (specialLeagueClosingPanelObj != null) 
		{
			specialLeagueClosingPanelObj.SetActive(false);
		}
		
		if (battleLeagueClosingPanelObj != null) 
		{
			battleLeagueClosingPanelObj.SetActive(false);
		}
		
		sceneButtonObj.SetActive(false);
		
		gameObject.SetActive(true);
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			CreateEffect();
		}
		
		singleLeagueAnimator.runtimeAnimatorController = animatorController;
		currentAnimator = singleLeagueAnimator;
		
		{
			if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
			{
				animType = 0;
				currentAnimator.Play("League_Closing_Win01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
			{
				animType = 1;
				currentAnimator.Play("League_Closing_Lose01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else 
			{
				animType = 2;
				currentAnimator.Play("League_Closing_Drow01", 0, 0);
				StartCoroutine(LoopingClosing());
			}
		}
	}
	
	/// <summary>
	/// Builds a digit sprite name; 7 gives Ending_num7.
	/// </summary>
	string GetNumberName(int number)
	{
		return "Ending_num" + number.ToString();
	}
	
	/// <summary>
	/// Shows a value with one or two digit sprites, clamped to at most 99. One digit uses sprite1
	/// at its current position and hides sprite2. Two digits place sprite1 17 units left and
	/// sprite2 17 units right of sprite1's current position, half of kWidth each; 42 gives
	/// Ending_num4 at -17 and Ending_num2 at +17.
	/// </summary>
	void UpdateNumber(UISprite sprite1, UISprite sprite2, int number)
	{
		number = Mathf.Min(number, 99);
		
		string numberStr = number.ToString();
		const float kWidth = 34.0f;
		
		Vector3 defaultPos = sprite1.transform.localPosition;
		if (numberStr.Length == 1) 
		{
			// Subtracting '0' turns the digit character into its int value, so '4' becomes 4.
			sprite1.spriteName = GetNumberName(numberStr[0] - '0');
			sprite1.gameObject.SetActive(true);
			sprite2.gameObject.SetActive(false);
			sprite1.transform.localPosition = defaultPos;
			sprite1.MakePixelPerfect();
		}
		else if (numberStr.Length == 2)
		{
			sprite1.spriteName = GetNumberName(numberStr[0] - '0');
			sprite1.gameObject.SetActive(true);
			sprite2.spriteName = GetNumberName(numberStr[1] - '0');
			sprite2.gameObject.SetActive(true);
			sprite1.transform.localPosition = defaultPos + new Vector3(-kWidth * 0.5f, 0, 0);
			sprite1.MakePixelPerfect();
			sprite2.transform.localPosition = defaultPos + new Vector3(kWidth * 0.5f, 0, 0);
			sprite2.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Unlike the other layouts, both sides show profile pictures here, loaded under the keys bmy
	/// and ben.
	/// </summary>
	void OpenBattleLeaguePanel()
	{
		GameManager gameMgr = GameManager.Instance;
		
		GameManager.Emblem myEmblem = gameMgr.GetEmblemTable(gameMgr.myEmblem.v);
		if (myEmblem != null) {
			battleMyEmblemSprite.spriteName = "emblem_" + myEmblem.sprite_number.ToString();
		}
		
		GameManager.Emblem enemyEmblem = gameMgr.GetEmblemTable(gameMgr.enemyTeamEmblemIndex.v);
		if (enemyEmblem != null) {
			battleEnemyEmblemSprite.spriteName = "emblem_" + enemyEmblem.sprite_number.ToString();
		}
		
		// 배틀리그
		battleMyProfileTexture.mainTexture 
			= KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, 
			LoadProfileTexture, "bmy", true);
		battleEnemyProfileTexture.mainTexture 
			= KakaoImageManager.Instance.baseProfileTexture;
		// The enemy image is requested only when a URL was stored; otherwise the base texture set
		// just above stays in place.
		if (gameMgr.enemyKakaoProfileImageURL != string.Empty) {
			// 적 팀 카카오 프로필
			KakaoImageManager.Instance.LoadImage(gameMgr.enemyKakaoProfileImageURL, 
				LoadProfileTexture, "ben", true);
		}
		
		battleMyTeamNameLabel.text = gameMgr.myTeamName;
		battleEnemyTeamNameLabel.text = gameMgr.enemyTeamName;
		
		// Set team score
		battleMyTeamScoreLabel.text = gameMgr.myTeamScore.v.ToString();
		battleEnemyTeamScoreLabel.text = gameMgr.enemyTeamScore.v.ToString();
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			if (GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE) {
				battleWinSprite.gameObject.SetActive(true);
				battleLoseSprite.gameObject.SetActive(false);
				battleDrawSprite.gameObject.SetActive(false);
			} else {
				battleWinObj.SetActive(true);
				battleLoseObj.SetActive(false);
				battleDrawObj.SetActive(false);
			}
		} 
		else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
		{
			if (GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE) {
				battleWinSprite.gameObject.SetActive(false);
				battleLoseSprite.gameObject.SetActive(true);
				battleDrawSprite.gameObject.SetActive(false);
			} else {
				battleWinObj.SetActive(false);
				battleLoseObj.SetActive(true);
				battleDrawObj.SetActive(false);
			}
		} 
		else 
		{
			if (GameManager.Instance.gameMode != GameManager.GameMode.BATTLE_MINIMAP_MODE) {
				battleWinSprite.gameObject.SetActive(false);
				battleLoseSprite.gameObject.SetActive(false);
				battleDrawSprite.gameObject.SetActive(true);
			} else {
				battleWinObj.SetActive(false);
				battleLoseObj.SetActive(false);
				battleDrawObj.SetActive(true);
			}
		}
		
		if (singleLeagueClosingPanelObj != null) 
		{
			singleLeagueClosingPanelObj.SetActive(false);
		}
		
		if (specialLeagueClosingPanelObj != null) 
		{
			specialLeagueClosingPanelObj.SetActive(false);
		}
		
		if (battleLeagueClosingPanelObj != null) 
		{
			battleLeagueClosingPanelObj.SetActive(true);
		}
		
		sceneButtonObj.SetActive(false);
		
		gameObject.SetActive(true);
		
		if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
		{
			CreateEffect();
		}
		
		battleLeagueAnimator.runtimeAnimatorController = animatorController;
		currentAnimator = battleLeagueAnimator;
		
		{
			if (gameMgr.myTeamScore.v > gameMgr.enemyTeamScore.v) 
			{
				animType = 0;
				currentAnimator.Play("League_Closing_Win01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else if (gameMgr.myTeamScore.v < gameMgr.enemyTeamScore.v) 
			{
				animType = 1;
				currentAnimator.Play("League_Closing_Lose01", 0, 0);
				StartCoroutine(LoopingClosing());
			} 
			else 
			{
				animType = 2;
				currentAnimator.Play("League_Closing_Drow01", 0, 0);
				StartCoroutine(LoopingClosing());
			}
		}
	}
	
	/// <summary>
	/// After 1.3 seconds of the first state, this requests a vibration, plays the matching 02
	/// state, and only then shows the scene button. WaitForSeconds uses scaled time, so a lower
	/// Time.timeScale stretches the delay.
	/// </summary>
	IEnumerator LoopingClosing()
	{
		yield return new WaitForSeconds(1.3f);
		
		KakaoFenreto.Instance.PlayVibrator(1000);
		
		if (animType == 0) 
		{
			currentAnimator.Play("League_Closing_Win02", 0, 0);
		}
		else if (animType == 1) 
		{
			currentAnimator.Play("League_Closing_Lose02", 0, 0);
		}
		else if (animType == 2) 
		{
			currentAnimator.Play("League_Closing_Drow02", 0, 0);
		}
		sceneButtonObj.SetActive(true);
	}
	
	/// <summary>
	/// Callback passed to LoadImage; the key given there picks which texture slot receives the
	/// image, and unknown keys are ignored. The this == null test uses Unity's overloaded equality,
	/// which is true once the component is destroyed, so a load that finishes after that returns
	/// before touching the UI references.
	/// </summary>
	public void LoadProfileTexture(string param, Texture2D texture)
	{
		if (this == null) {
			return;
		}
		
		if (param == "smy") {
			singleMyProfileTexture.mainTexture = texture;
		} else if (param == "pmy") {
			specialMyProfileTexture.mainTexture = texture;
		} else if (param == "bmy") {
			battleMyProfileTexture.mainTexture = texture;
		} else if (param == "ben") {
			battleEnemyProfileTexture.mainTexture = texture;
		}
	}
	
	/// <summary>
	/// Plays the 03 state for animType, starts ClosePanel and sets bComplete at once. Hiding the
	/// button keeps it from being clicked again until the next LoopingClosing shows it.
	/// </summary>
	void ClickSceneButton()
	{
		if (animType == 0) 
		{
			currentAnimator.Play("League_Closing_Win03", 0, 0);
		}
		else if (animType == 1) 
		{
			currentAnimator.Play("League_Closing_Lose03", 0, 0);
		}
		else if (animType == 2) 
		{
			currentAnimator.Play("League_Closing_Drow03", 0, 0);
		}
		
		StartCoroutine(ClosePanel());
		bComplete = true;
		
		sceneButtonObj.SetActive(false);
	}
	
	/// <summary>
	/// Lets the 03 state play for 0.35 seconds, then destroys the effect and deactivates the panel.
	/// Deactivating also stops any coroutine still running on this object.
	/// </summary>
	IEnumerator ClosePanel()
	{
		yield return new WaitForSeconds(0.35f);
		DestroyEffect();
		gameObject.SetActive(false);
	}
}
