/*
 * Builds a post-match summary screen from match state held by the GameManager singleton: team
 * names, result badges, emblems or an opponent face, digit-sprite scores, paired stat bars, a
 * vertical timeline of match events, and grids of goal-scoring player cards. OpenPanel runs the
 * build only once, and InitPanel fills the header by game mode, then calls UpdateScore, sizes the
 * bars and walks the first-half and second-half event lists through UpdateTimeLine. That method
 * clones template labels and sprites under the template label's parent. A running y offset, passed
 * by reference, carries the row position across both halves and the separators, and its final
 * value sizes the background and the scroll collider. SetScoreBoardBGScale and SetScoreCardPos lay
 * out the scorer cards in rows of four, after which GameManager's score card lists are cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using ChaGuPacketLib;
using System;
using System.Linq;

/// <summary>
/// The public entry points are OpenPanel and the two profile-image callbacks; every other member is
/// driven from InitPanel.
/// </summary>
public class GameResultGameSummaryPanel : MonoBehaviour {

	public GameResultPanel resultPanel;
	
	/// <summary>
	/// Set at the start of InitPanel, so OpenPanel builds the panel only on its first call and
	/// later calls do nothing.
	/// </summary>
	private bool bInit = false;
	/// <summary>
	/// Scroll view whose bounds are checked once at the start of InitPanel and again after the
	/// background and collider have been resized to fit the content.
	/// </summary>
	public UIDraggablePanel draggablePanel;
	
	// UI
	public UILabel myTeamNameLabel = null;		// 좌측 팀명
	public UILabel enemyTeamNameLabel = null;	// 우측 팀명
	public UISprite myTeamResultSprite = null;
	public UILabel myTeamResultLabel = null;
	public UISprite enemyTeamResultSprite = null;
	public UILabel enemyTeamResultLabel = null;
	public UISprite myTeamEmblemSprite = null;
	public UISprite enemyTeamEmblemSprite = null;
	
	/// <summary>
	/// Set from a loaded atlas only in modes that show a representative player instead of a profile
	/// picture; it keeps its scene-set sprite when any lookup in that chain fails.
	/// </summary>
	public UISprite enemyFaceSprite = null;		// 수비 AI 캐릭터 이미지
	
	// 팀 스코어
	public UISprite myTeamScore1Sprite = null;
	/// <summary>
	/// A one-digit score shows only the first sprite and hides the second, while a two-digit score
	/// uses both, spread 28 units apart around the first sprite's starting position.
	/// </summary>
	public UISprite myTeamScore2Sprite = null;
	public UISprite enemyTeamScore1Sprite = null;
	public UISprite enemyTeamScore2Sprite = null;
	
	public UITexture myProfileTexture = null;
	public UITexture enemyProfileTexture = null;

	// MatchResult
	public GameObject myShootGraphObj = null;
	/// <summary>
	/// Bar objects whose x scale is the bar length, floored at 0.011 so a zero count still leaves a
	/// sliver.
	/// </summary>
	public GameObject myValidShootGraphObj = null;
	public GameObject myFoulGraphObj = null;
	public GameObject myOffSideGraphObj = null;
	public GameObject myBallShareGraphObj = null;
	public GameObject enemyShootGraphObj = null;
	public GameObject enemyValidShootGraphObj = null;
	public GameObject enemyFoulGraphObj = null;
	public GameObject enemyOffSideGraphObj = null;
	public GameObject enemyBallShareGraphObj = null;

	/// <summary>
	/// Value labels; my-team labels are placed left of centerX by their bar's length and enemy
	/// labels right of it, so they always sit just past the bar end.
	/// </summary>
	public UILabel myShootGraphTextLabel = null;
	public UILabel myValidShootGraphTextLabel = null;
	public UILabel myFoulGraphTextLabel = null;
	public UILabel myOffSideGraphTextLabel = null;
	public UILabel myBallShareGraphTextLabel = null;

	public UILabel enemyShootGraphTextLabel = null;
	public UILabel enemyValidShootGraphTextLabel = null;
	public UILabel enemyFoulGraphTextLabel = null;
	public UILabel enemyOffSideGraphTextLabel = null;
	public UILabel enemyBallShareGraphTextLabel = null;

	// TimeLine
	public UILabel baseObjLabel = null;
	/// <summary>
	/// Template widgets cloned once per timeline row; every clone is reparented under
	/// baseObjLabel's parent, so that parent holds the whole drawn timeline.
	/// </summary>
	public UILabel baseLeftPlayerNameLabel = null;
	public UILabel baseLeftTextLabel = null;
	public UILabel baseRightPlayerNameLabel = null;
	public UILabel baseRightTextLabel = null;
	public UILabel baseTimeLabel = null;
	
	public UISprite baseTimeSprite = null;
	public UISprite baseTimeBallSprite = null;
	
	/// <summary>
	/// Card-grade background templates indexed by shooterCardGrade; only grades 0 through 9 are
	/// drawn, and entry 0's x scale is the width used to centre a name on its card.
	/// </summary>
	public UISprite[] baseTimeCardBgSprite = null;


	/// <summary>
	/// Its y scale is set in InitPanel to the total content height, so the background stretches
	/// over the whole timeline plus the score board.
	/// </summary>
	public GameObject mainBackgroundObj = null;
	/// <summary>
	/// Its y size is recomputed from the background height so that dragging covers all the content.
	/// </summary>
	public BoxCollider scrollBoxCollider = null;
	public GameObject timeLineParentObj = null;
	public GameObject scoreCardMyTeam = null;
	public GameObject scoreCardEnemy = null;

	public GameObject scoreBoardBGMyTeam = null;
	public GameObject scoreBoardBGEnemy = null;

	/// <summary>
	/// Written by SetScoreBoardBGScale and read afterwards when the background height is computed,
	/// so that call must come first.
	/// </summary>
	private float mainBGScaleAddY = 0f;
	
	/// <summary>
	/// Subtracted from the my-team label x, added to the enemy label x, and added to the timeline
	/// parent's x.
	/// </summary>
	private float centerX 				= -122f;	// 중앙 표시 Offset X
	
	/// <summary>
	/// Captured from the templates before any clone is made; event times use timeLabelColor and the
	/// half-time and full-time separators use seperatorLabelColor.
	/// </summary>
	private Color timeLabelColor;
	private Color seperatorLabelColor;
	/// <summary>
	/// Combined with the +16 used at each placement, text sits 13 units above the row's y.
	/// </summary>
	private float timeLineTextOffsetY = -3f;
	

	void Start () {
		
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Safe to call repeatedly; only the first call builds the panel.
	/// </summary>
	public void OpenPanel()
	{
		if (bInit == false)
		{
			InitPanel();
		}
	}
		

	
	
	/// <summary>
	/// Reads everything from GameManager once; the mode branch picks how the opponent is shown,
	/// then stats, timeline and score cards follow in that order, because the timeline's final y
	/// feeds the background and collider sizes.
	/// </summary>
	void InitPanel()
	{
		bInit = true;
		
		GameManager gameManager = GameManager.Instance;
		
		// Clamps the scroll view before content is added; the call is repeated near the end once
		// the final sizes are known.
		draggablePanel.RestrictWithinBounds(true);
		
		// 라벨 색 교체
		timeLabelColor = baseTimeLabel.color;
		// Read here because the templates' colors are the source of truth; CloneTime later applies
		// them explicitly to each clone.
		seperatorLabelColor = baseObjLabel.color;
		
		
		myTeamNameLabel.text = gameManager.myTeamName;
		enemyTeamNameLabel.text = gameManager.enemyTeamName;
		
		// Higher score wins; for example 3 to 1 gives my team the Win sprite and the text id 47
		// used with it, and the enemy gets Lose with id 49, while equal scores give both sides
		// Draw with id 48.
		if( gameManager.myTeamScore.v > gameManager.enemyTeamScore.v )
		{
			myTeamResultSprite.spriteName = "GameSummary_Win";
			myTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(47);
			
			enemyTeamResultSprite.spriteName = "GameSummary_Lose";
			enemyTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(49);
		}
		else if( gameManager.myTeamScore.v < gameManager.enemyTeamScore.v )
		{
			myTeamResultSprite.spriteName = "GameSummary_Lose";
			myTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(49);
			
			enemyTeamResultSprite.spriteName = "GameSummary_Win";
			enemyTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(47);
		}
		else
		{
			myTeamResultSprite.spriteName = "GameSummary_Draw";
			myTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(48);
			
			enemyTeamResultSprite.spriteName = "GameSummary_Draw";
			enemyTeamResultLabel.text = gameManager.GetLocalizationSystemTxt(48);
		}
		
		// Resizes each sprite to the native size of its newly assigned sprite, which differs per
		// Win, Lose and Draw.
		myTeamResultSprite.MakePixelPerfect();
		enemyTeamResultSprite.MakePixelPerfect();
		
		
		// 팀 엠블렘 설정
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		// When no emblem row matches, the emblem sprite keeps whatever it showed in the scene.
		if( emblemTable != null )
		{
			myTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
		}
		
		// The default texture shows until the asynchronous load calls LoadMyProfileImage with the
		// real picture.
		myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;		// 초기 이미지는 기본 이미지로	
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadMyProfileImage);
		
		// 자유 대전인 경우
		if( gameManager.multiModeGame == true )
		{
			// Modes are tested in order and only the first true one applies; this branch, golden
			// goal, friendly and battle minimap all show the opponent's emblem and profile
			// picture.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			enemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;	
			
			// With an empty URL no load starts, and the default texture set just above stays.
			if( gameManager.enemyKakaoProfileImageURL != string.Empty )
				KakaoImageManager.Instance.LoadImage(gameManager.enemyKakaoProfileImageURL, LoadEnemyProfileImage);
			
			
		}
		// 월드컵인 경우
		else if( gameManager.worldcupModeGame == true )
		{
			// Against a table-defined team there is no emblem or picture, so both are hidden and
			// the representative player's face is shown instead.
			enemyTeamEmblemSprite.gameObject.SetActive(false);
			enemyProfileTexture.gameObject.SetActive(false);
			
			GameManager.WorldcupTeamTable worldcupTeamTable = gameManager.GetWorldcupTeamTable(gameManager.worldcupModeEnemyTeamIndex);
			
			if( worldcupTeamTable != null )
			{
				// 대표 선수 카드 정보
				GameManager.PlayerCard playerCard = gameManager.GetPlayerCardTable(worldcupTeamTable.representPlayerCode);
				
				if( playerCard != null )
				{
					// Chain of lookups: card table entry, face sprite path, prefab at that path,
					// atlas on the prefab; each step is null-checked and a miss leaves the face
					// sprite untouched.
					string path = GameManager.Instance.GetFaceSpritePath(playerCard.facename);
					GameObject objPrefab = Resource.Load<GameObject>(path);
					
					if( objPrefab != null )
					{
						UIAtlas atlas = objPrefab.GetComponent<UIAtlas>();
						if( atlas != null )
						{
							enemyFaceSprite.atlas = atlas;
							// The face's sprite name is the card's face name with a "_C" suffix
							// inside the loaded atlas.
							enemyFaceSprite.spriteName = playerCard.facename + "_C";
							enemyFaceSprite.MakePixelPerfect();
												
							// Scaled after MakePixelPerfect, so the factor applies to the native
							// size; since InitPanel runs once, it is not compounded.
							enemyFaceSprite.transform.localScale *= 0.3095f;
						}
					}
				}
			}
		}
		
		// 컬라보 대전인 경우
		else if( gameManager.collaboMonsterGame == true || gameManager.collaboAnimationGame == true ) {
			// Same representative-face logic as the world cup branch, keyed by the collabo team
			// index instead.
			enemyTeamEmblemSprite.gameObject.SetActive(false);
			enemyProfileTexture.gameObject.SetActive(false);
			
			GameManager.CollaboTeamTable collaboTeamTable = gameManager.GetCollaboTeamTable(gameManager.collaboTeamIndex);
			
			if( collaboTeamTable != null )
			{
				// 대표 선수 카드 정보
				GameManager.PlayerCard playerCard = gameManager.GetPlayerCardTable(collaboTeamTable.representPlayerCode);
				
				if( playerCard != null )
				{
					string path = GameManager.Instance.GetFaceSpritePath(playerCard.facename);
					GameObject objPrefab = Resource.Load<GameObject>(path);
					
					if( objPrefab != null )
					{
						UIAtlas atlas = objPrefab.GetComponent<UIAtlas>();
						if( atlas != null )
						{
							enemyFaceSprite.atlas = atlas;
							enemyFaceSprite.spriteName = playerCard.facename + "_C";
							enemyFaceSprite.MakePixelPerfect();	
							
							enemyFaceSprite.transform.localScale *= 0.3095f;
						}
					}
				}
			}
		}
		
		else if( gameManager.specialModeGame == true )
		{
			enemyTeamEmblemSprite.gameObject.SetActive(false);
			enemyProfileTexture.gameObject.SetActive(false);
			
			GameManager.SpecialStage specialStage = GameManager.Instance.GetSpecialStageTable(gameManager.specialModeStageIndex.v);
			// The stage row supplies the team number, which keys the team table holding the
			// representative card name used directly as the face name.
			GameManager.SpecialStageTeam specialStageTeam = gameManager.GetSpecialStageTeamTable(specialStage.teamNumber);
			
			if( specialStageTeam != null )
			{
				string path = GameManager.Instance.GetFaceSpritePath(specialStageTeam.repCardName);
				GameObject objPrefab = Resource.Load<GameObject>(path);
					
				if( objPrefab != null )
				{
					UIAtlas atlas = objPrefab.GetComponent<UIAtlas>();
					if( atlas != null )
					{
						enemyFaceSprite.atlas = atlas;
						enemyFaceSprite.spriteName = specialStageTeam.repCardName + "_C";
						enemyFaceSprite.MakePixelPerfect();
									
						enemyFaceSprite.transform.localScale *= 0.3095f;
					}
				}
			}
		}
		
		// 골든골
		else if( gameManager.goldenGoalGame == true )
		{
			// Same emblem-and-picture display as the multi-player branch.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			enemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;	
			
			if( gameManager.enemyKakaoProfileImageURL != string.Empty )
				KakaoImageManager.Instance.LoadImage(gameManager.enemyKakaoProfileImageURL, LoadEnemyProfileImage);
		}
		
		else if(gameManager.cupModeGame == true)
		{
			// Cup mode shows the opponent's emblem but replaces the profile picture with the
			// representative player's face from the cup team table.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			// Hidden here while the emblem stays visible, unlike the world cup and collabo
			// branches which hide both.
			enemyProfileTexture.gameObject.SetActive(false);
			
			
			GameManager.CupTeamTable cupTeamTable = gameManager.GetCupTeamTable( gameManager.cupModeEnemyTeamIndex );


			if(cupTeamTable != null)
			{
				// 대표 선수 카드 정보
				
				string path = GameManager.Instance.GetFaceSpritePath(cupTeamTable.repCardName);
				GameObject objPrefab = Resource.Load<GameObject>(path);
					
				if( objPrefab != null )
				{
					UIAtlas atlas = objPrefab.GetComponent<UIAtlas>();
					if( atlas != null )
					{
						enemyFaceSprite.atlas = atlas;
						enemyFaceSprite.spriteName = cupTeamTable.repCardName + "_C";
						enemyFaceSprite.MakePixelPerfect();
									
						enemyFaceSprite.transform.localScale *= 0.3095f;
					}
				}
			}
		}
		else if (gameManager.friendlyModeGame == true)
		{
			// Same emblem-and-picture display as the multi-player branch.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			enemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;	
			
			if( gameManager.enemyKakaoProfileImageURL != string.Empty )
				KakaoImageManager.Instance.LoadImage(gameManager.enemyKakaoProfileImageURL, LoadEnemyProfileImage);
		}
		else if(gameManager.gameMode == GameManager.GameMode.BATTLE_MINIMAP_MODE)
		{
			// Same emblem-and-picture display as the multi-player branch.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			enemyProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;	
			
			if( gameManager.enemyKakaoProfileImageURL != string.Empty )
				KakaoImageManager.Instance.LoadImage(gameManager.enemyKakaoProfileImageURL, LoadEnemyProfileImage);
		}
		else if(gameManager.gameMode == GameManager.GameMode.SINGLE_MINIMAP_MODE)
		{
			// Single-league mode shows the emblem plus the face of the team picked by
			// GetMatchTeamIndex.
			emblemTable = GameManager.Instance.GetEmblemTable(GameManager.Instance.enemyTeamEmblemIndex.v);
			if( emblemTable != null )
			{
				enemyTeamEmblemSprite.spriteName = "emblem_"+emblemTable.sprite_number.ToString();
			}
			
			enemyProfileTexture.gameObject.SetActive(false);
			
			// The team row is found through the current match index rather than a stored enemy
			// team index.
			GameManager.SingleLeagueTeamTable singleLeagueTeamTable = gameManager.GetSingleLeagueTeamTable(gameManager.GetMatchTeamIndex());

			// 대표 선수 이미지 교체
			if(singleLeagueTeamTable != null)
			{
				// 대표 선수 카드 정보
				
				string path = GameManager.Instance.GetFaceSpritePath(singleLeagueTeamTable.repCardName);
				GameObject objPrefab = Resource.Load<GameObject>(path);
					
				if( objPrefab != null )
				{
					UIAtlas atlas = objPrefab.GetComponent<UIAtlas>();
					if( atlas != null )
					{
						enemyFaceSprite.atlas = atlas;
						enemyFaceSprite.spriteName = singleLeagueTeamTable.repCardName + "_C";
						enemyFaceSprite.MakePixelPerfect();
									
						enemyFaceSprite.transform.localScale *= 0.3095f;
					}
				}


			}
		}
		

		
		// 골, 유효슈팅, 파울, 오프사이드
		UpdateScore();		// 점수 갱신
		
		// 획득 골, 유효슈팅, 파울, 오프사이드
		float maxLength = 300f;
		// Counts scale at 300 / 20 = 15 units each, so 4 shots give a bar of 60; nothing caps the
		// length, so counts above 20 run past 300.
		float maxValue = 20f;

		float result = 0f;
		
		// A zero count gives 0, which Max lifts to 0.011 so the bar object keeps a nonzero scale.
		result = Mathf.Max(0.011f, maxLength * gameManager.myTeamShootCount.v / maxValue);
		myShootGraphObj.transform.localScale = new Vector3(result, myShootGraphObj.transform.localScale.y, myShootGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.myTeamValidShootCount.v / maxValue);
		myValidShootGraphObj.transform.localScale = new Vector3(result, myValidShootGraphObj.transform.localScale.y, myValidShootGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.myTeamFoulCount.v / maxValue);
		myFoulGraphObj.transform.localScale = new Vector3(result, myFoulGraphObj.transform.localScale.y, myFoulGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.myTeamOffSideCount.v / maxValue);
		myOffSideGraphObj.transform.localScale = new Vector3(result, myOffSideGraphObj.transform.localScale.y, myOffSideGraphObj.transform.localScale.z);
		
		// Possession is a percentage scaled by 300 × 0.008 = 2.4, so 60% gives 144, and a full
		// 100% gives 240.
		result = Mathf.Max(0.011f, maxLength * gameManager.myBallPossesion * 0.008f);
		myBallShareGraphObj.transform.localScale = new Vector3(result, myBallShareGraphObj.transform.localScale.y, myBallShareGraphObj.transform.localScale.z);
		
		
		
		// 내줌 골, 유효슈팅, 파울, 오프사이드
		result = Mathf.Max(0.011f, maxLength * gameManager.enemyTeamShootCount.v / maxValue);
		enemyShootGraphObj.transform.localScale = new Vector3(result, enemyShootGraphObj.transform.localScale.y, enemyShootGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.enemyTeamValidShootCount.v / maxValue);
		enemyValidShootGraphObj.transform.localScale = new Vector3(result, enemyValidShootGraphObj.transform.localScale.y, enemyValidShootGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.enemyTeamFoulCount.v / maxValue);
		enemyFoulGraphObj.transform.localScale = new Vector3(result, enemyFoulGraphObj.transform.localScale.y, enemyFoulGraphObj.transform.localScale.z);
		
		result = Mathf.Max(0.011f, maxLength * gameManager.enemyTeamOffSideCount.v / maxValue);
		enemyOffSideGraphObj.transform.localScale = new Vector3(result, enemyOffSideGraphObj.transform.localScale.y, enemyOffSideGraphObj.transform.localScale.z);
		
		// The enemy bar uses the complement, so 60% for my team leaves 40% and a bar of 96.
		result = Mathf.Max(0.011f, maxLength * (100f - gameManager.myBallPossesion) * 0.008f);
		enemyBallShareGraphObj.transform.localScale = new Vector3(result, enemyBallShareGraphObj.transform.localScale.y, enemyBallShareGraphObj.transform.localScale.z);
		
		// Graph 위치 설정 (내,외에 따른....)
		
		// 수치
		float offsetTextX = 106f;
		// Both offsets are 106; ball share uses offsetTextX and skips the extra 17-unit nudge that
		// count labels get beside a near-empty bar.
		float offsetTextMaxX = 106f;
		
		myShootGraphTextLabel.text = gameManager.myTeamShootCount.v.ToString();
		// Label x = centerX − bar length − 106, minus 17 more when the bar is under 0.1; a 60-long
		// bar gives −122 − 60 − 106 = −288, and a zero count gives about −245.
		myShootGraphTextLabel.transform.localPosition = new Vector3 (centerX + -myShootGraphObj.transform.localScale.x-offsetTextMaxX-(myShootGraphObj.transform.localScale.x<0.1f?17f:0f), myShootGraphTextLabel.transform.localPosition.y, myShootGraphTextLabel.transform.localPosition.z);
		
		myValidShootGraphTextLabel.text = gameManager.myTeamValidShootCount.v.ToString();
		myValidShootGraphTextLabel.transform.localPosition = new Vector3 (centerX + -myValidShootGraphObj.transform.localScale.x-offsetTextMaxX-(myValidShootGraphObj.transform.localScale.x<0.1f?17f:0f), myValidShootGraphTextLabel.transform.localPosition.y, myValidShootGraphTextLabel.transform.localPosition.z);
		
		myFoulGraphTextLabel.text = gameManager.myTeamFoulCount.v.ToString();
		myFoulGraphTextLabel.transform.localPosition = new Vector3 (centerX + -myFoulGraphObj.transform.localScale.x-offsetTextMaxX-(myFoulGraphObj.transform.localScale.x<0.1f?17f:0f), myFoulGraphTextLabel.transform.localPosition.y, myFoulGraphTextLabel.transform.localPosition.z);
		
		myOffSideGraphTextLabel.text = gameManager.myTeamOffSideCount.v.ToString();
		myOffSideGraphTextLabel.transform.localPosition = new Vector3 (centerX + -myOffSideGraphObj.transform.localScale.x-offsetTextMaxX-(myOffSideGraphObj.transform.localScale.x<0.1f?17f:0f), myOffSideGraphTextLabel.transform.localPosition.y, myOffSideGraphTextLabel.transform.localPosition.z);
		
		// One decimal place plus a percent sign, for example 62.5%.
		myBallShareGraphTextLabel.text = string.Format("{0:F1}%", gameManager.myBallPossesion);
		myBallShareGraphTextLabel.transform.localPosition = new Vector3 (centerX + -myBallShareGraphObj.transform.localScale.x-offsetTextX, myBallShareGraphTextLabel.transform.localPosition.y, myBallShareGraphTextLabel.transform.localPosition.z);
		
		
		// 상대팀
		enemyShootGraphTextLabel.text = gameManager.enemyTeamShootCount.v.ToString();
		// Mirror of the my-team placement: bar length, 106 and the small-bar 17 are added, placing
		// the label right of the enemy bar's end.
		enemyShootGraphTextLabel.transform.localPosition = new Vector3(centerX + enemyShootGraphObj.transform.localScale.x+offsetTextMaxX+(enemyShootGraphObj.transform.localScale.x<0.1f?17f:0f), enemyShootGraphTextLabel.transform.localPosition.y, enemyShootGraphTextLabel.transform.localPosition.z);
		
		enemyValidShootGraphTextLabel.text = gameManager.enemyTeamValidShootCount.v.ToString();
		enemyValidShootGraphTextLabel.transform.localPosition = new Vector3( centerX + enemyValidShootGraphObj.transform.localScale.x+offsetTextMaxX+(enemyValidShootGraphObj.transform.localScale.x<0.1f?17f:0f), enemyValidShootGraphTextLabel.transform.localPosition.y, enemyValidShootGraphTextLabel.transform.localPosition.z);
		
		enemyFoulGraphTextLabel.text = gameManager.enemyTeamFoulCount.v.ToString();
		enemyFoulGraphTextLabel.transform.localPosition = new Vector3( centerX + enemyFoulGraphObj.transform.localScale.x+offsetTextMaxX+(enemyFoulGraphObj.transform.localScale.x<0.1f?17f:0f), enemyFoulGraphTextLabel.transform.localPosition.y, enemyFoulGraphTextLabel.transform.localPosition.z);
		
		enemyOffSideGraphTextLabel.text = gameManager.enemyTeamOffSideCount.v.ToString();
		enemyOffSideGraphTextLabel.transform.localPosition = new Vector3( centerX + enemyOffSideGraphObj.transform.localScale.x+offsetTextMaxX+(enemyOffSideGraphObj.transform.localScale.x<0.1f?17f:0f), enemyOffSideGraphTextLabel.transform.localPosition.y, enemyOffSideGraphTextLabel.transform.localPosition.z);
		
		enemyBallShareGraphTextLabel.text = string.Format("{0:F1}%", (100f-gameManager.myBallPossesion));
		enemyBallShareGraphTextLabel.transform.localPosition = new Vector3( centerX + enemyBallShareGraphObj.transform.localScale.x+offsetTextX, enemyBallShareGraphTextLabel.transform.localPosition.y, enemyBallShareGraphTextLabel.transform.localPosition.z);
		
		// TimeLine
		// 1. TimeLine 그리기		
		timeLineParentObj.transform.localPosition = new Vector3 (timeLineParentObj.transform.localPosition.x + centerX, timeLineParentObj.transform.localPosition.y, timeLineParentObj.transform.localPosition.z);
			
		// Clone 급 조각들의 Y 위치 이 변수를 이용해서 그리기 (일정거리 단위니까)
		float columnHeightOffsetY = -baseTimeSprite.transform.localScale.y;
		
		// 첫번째 라벨 위치
		float clonedLabelY = baseTimeLabel.transform.localPosition.y;
		
		// 2. 첫번째 TimeLineInfo 가져와서 그리기
		this.UpdateTimeLine(ref gameManager.firstHalfTimeLineInfoList, ref clonedLabelY, columnHeightOffsetY);
		
		
		// 3. 전반전 마무리 하기
		// 구분 주석 만들기~
		CloneTime(gameManager.GetLocalizationSystemTxt(901), clonedLabelY, seperatorLabelColor);
		// clonedLabelY began at the template time label's y and the first UpdateTimeLine call
		// lowered it one row per event; each separator then takes a row of its own, one row being
		// minus baseTimeSprite's y scale.
		clonedLabelY+=columnHeightOffsetY;
		
		// 후반전 시작
		CloneTime(gameManager.GetLocalizationSystemTxt(902), clonedLabelY, seperatorLabelColor);
		// The second-half start marker also takes a row, so second-half events begin below both
		// separators.
		clonedLabelY+=columnHeightOffsetY;
		
		
		// Continues from the same running y, so the halves stack without overlap; the full-time
		// marker that follows is drawn at the final y without advancing it.
		this.UpdateTimeLine(ref gameManager.secondHalfTimeLineInfoList, ref clonedLabelY, columnHeightOffsetY);
		
		
		// 4. 경기 종료 출력하기
		CloneTime(gameManager.GetLocalizationSystemTxt(903), clonedLabelY, seperatorLabelColor);
		
		
		// Moves the template label by −centerX, that is 122 units to the right.
		baseObjLabel.transform.localPosition += new Vector3(-centerX,0,0);
		
		// The larger of the two scorer lists minus one, so 6 my-team scorers and 2 enemy ones give
		// 5; empty lists give −1, which SetScoreBoardBGScale treats like 0.
		int cardCount = Mathf.Max( gameManager.GameScoreCardInfoMyTeam.Count, gameManager.GameScoreCardInfoEnemy.Count ) - 1;
		
		// Must run before the background sizing, which reads mainBGScaleAddY; it also resets the
		// timeline parent's y, leaving the x shift applied earlier in place.
		SetScoreBoardBGScale(cardCount);
		
		// Main BG Scale 조정
		mainBackgroundObj.transform.localScale = new Vector3(
			mainBackgroundObj.transform.localScale.x, 
			mainBackgroundObj.transform.localPosition.y - clonedLabelY + mainBGScaleAddY + 90f,
			mainBackgroundObj.transform.localScale.z);
			
		// Scroll 영역 체크하는 Box CoLlider 크기 조정
		Vector3 tempBoxSize = scrollBoxCollider.size;
		// The background height is the distance from its y down to the last row plus the score
		// board height plus 90; the collider is made twice that plus 100, so dragging reaches
		// every row.
		tempBoxSize.y = (mainBackgroundObj.transform.localScale.y + 100f) * 2f;
		scrollBoxCollider.size = tempBoxSize;
		
		// Bounds를 다시 검사하도록 명령 내림
		draggablePanel.RestrictWithinBounds(true);
		
		// One prefab serves both teams; each card is an instance of it.
		GameObject miniPlayerCardBasePrefab = Resource.Load<GameObject>("Prefabs/MiniPlayerCardBase");
		
		for (int i=0 ; i<gameManager.GameScoreCardInfoMyTeam.Count; i++) {
			// cardIndex points into the team's in-play card list, which supplies both the table
			// card index and the level.
			int cardIndex = gameManager.GameScoreCardInfoMyTeam[i].cardIndex;
			int cardResId = gameManager.gamePlayMyTeamCardList[cardIndex].tableOriginCardInfo.index;
			
			GameObject cardObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(miniPlayerCardBasePrefab) as GameObject;
			// Position and scale are set only after parenting, because assigning a parent keeps
			// world transform values and would otherwise distort them.
			cardObj.transform.parent = scoreCardMyTeam.transform;
			// Added so that dragging on a card scrolls the panel like the rest of the content.
			cardObj.AddComponent<UIDragPanelContents>();
			cardObj.GetComponent<MiniPlayerCardBase>().MakeCard( cardResId, gameManager.gamePlayMyTeamCardList[cardIndex].level );
			cardObj.GetComponent<MiniPlayerCardBase>().ShowGoalScore_myTeam( gameManager.GameScoreCardInfoMyTeam[i].goalCount );
			cardObj.transform.localScale = new Vector3(1f,1f,1f);
			// Cards fill rows of four from left to right, for example the sixth card (i = 5) lands
			// at (−867 + 180, −352 − 195) = (−687, −547).
			cardObj.transform.localPosition = SetScoreCardPos(-867, -352, i);
		}
		
		for (int i=0 ; i<gameManager.GameScoreCardInfoEnemy.Count; i++) {
			int cardIndex = gameManager.GameScoreCardInfoEnemy[i].cardIndex;
			int cardResId = gameManager.gamePlayEnemyTeamCardList[cardIndex].tableOriginCardInfo.index;
			
			GameObject cardObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(miniPlayerCardBasePrefab) as GameObject;
			cardObj.transform.parent = scoreCardEnemy.transform;
			cardObj.AddComponent<UIDragPanelContents>();
			cardObj.GetComponent<MiniPlayerCardBase>().MakeCard( cardResId, gameManager.gamePlayEnemyTeamCardList[cardIndex].level );
			cardObj.GetComponent<MiniPlayerCardBase>().ShowGoalScore_enemyTeam( gameManager.GameScoreCardInfoEnemy[i].goalCount );
			cardObj.transform.localScale = new Vector3(1f,1f,1f);
			// Enemy cards use the same grid with the left column at −74.
			cardObj.transform.localPosition = SetScoreCardPos(-74, -352, i);
		}
		
		// 스코어 보드 표시 완료 했으니까 초기화
		gameManager.GameScoreCardInfoMyTeam.Clear();
		// The lists are emptied once shown, so their contents are consumed by this panel.
		gameManager.GameScoreCardInfoEnemy.Clear();
	}
	
	/// <summary>
	/// Picks one of three board heights from the card count and moves the timeline below the board.
	/// </summary>
	private void SetScoreBoardBGScale(int count)
	{
		// Integer division gives the number of full rows of four past the first; count 5 gives 1,
		// so height 255 and timeline y −304, while 8 through 11 give 370 and −419, and anything
		// else, including −1 or 12 and up, falls back to 135 and −184.
		int scaleFactor = (int)count/4;
		
		float height = 0f;
		int posY = 0;
		
		if (scaleFactor == 2) {
			height = 370f;
			posY = -419;
		} else if (scaleFactor == 1) {
			height = 255f;
			posY = -304;
		} else {
			height = 135f;
			posY = -184;
		}
		
		// Stored for the background height computed back in InitPanel.
		mainBGScaleAddY = height;
		scoreBoardBGMyTeam.transform.localScale = new Vector3(480f, height, 1f);
		scoreBoardBGEnemy.transform.localScale = new Vector3(480f, height, 1f);
		
		// Only y is replaced, so the centerX shift applied to x earlier survives.
		timeLineParentObj.transform.localPosition = new Vector3(timeLineParentObj.transform.localPosition.x, posY, timeLineParentObj.transform.localPosition.z);
	}
	
	/// <summary>
	/// Returns the slot for the card at index count in a four-column grid, 180 units apart across
	/// and 195 down.
	/// </summary>
	private Vector3 SetScoreCardPos(int posX, int posY, int count)
	{ 
		int scaleFactor = (int)count/4;
		// Equivalent to count % 4, the column; scaleFactor is the row.
		int scaleFactor2 = int.Parse(count.ToString())%4;
		
		return new Vector3(posX+180*scaleFactor2, posY-195*scaleFactor, 0f);
	}
	
	public void LoadMyProfileImage(string param, Texture2D texture)
	{
		// Unity's overloaded equality reports a destroyed component as null, so a load finishing
		// after the panel is gone returns here instead of touching destroyed widgets.
		if( this == null ) return;		// 로딩 완료 되었는데 서버 전환 등으로 처리 안된 경우 (드물지만..)
		
		myProfileTexture.mainTexture = texture;
	}
	
	public void LoadEnemyProfileImage(string param, Texture2D texture)
	{
		if( this == null ) return;		// 로딩 완료 되었는데 서버 전환 등으로 처리 안된 경우 (드물지만..)
		
		// Called only when a non-empty enemy picture URL was requested in InitPanel.
		enemyProfileTexture.mainTexture = texture;
	}
	
	
	
	// 경기 스코어 갱신
	private void UpdateScore()
	{
		GameManager gameManager = GameManager.Instance;
		
		float spaceBetweenNumber = 28f;
		// Scores are clamped to 99 so at most two digit sprites are needed; 7 stays "7", and 123
		// becomes "99".
		string myScoreString = Mathf.Min(99, gameManager.myTeamScore.v).ToString();
		string enemyScoreString = Mathf.Min(99, gameManager.enemyTeamScore.v).ToString();
		
		if( myScoreString.Length == 1 )
		{
			// Subtracting '0' turns the digit character into its value, 0 to 9.
			myTeamScore1Sprite.spriteName = GetNumberSpriteName( myScoreString[0]-'0' );
			myTeamScore2Sprite.gameObject.SetActive(false);
		}
		else
		{
			myTeamScore1Sprite.spriteName = GetNumberSpriteName( myScoreString[0]-'0' );
			myTeamScore2Sprite.spriteName = GetNumberSpriteName( myScoreString[1]-'0' );
			
			// Offsets are taken from the first sprite's scene position, so a score of 12 puts 1 at
			// −14 and 2 at +14 around it.
			Vector3 initPos = myTeamScore1Sprite.transform.localPosition;
			
			myTeamScore1Sprite.transform.localPosition = initPos + new Vector3(-spaceBetweenNumber*0.5f, 0, 0);
			myTeamScore2Sprite.transform.localPosition = initPos + new Vector3(spaceBetweenNumber*0.5f, 0, 0);
		}
		
		
		if( enemyScoreString.Length == 1 )
		{
			enemyTeamScore1Sprite.spriteName = GetNumberSpriteName( enemyScoreString[0]-'0' );
			enemyTeamScore2Sprite.gameObject.SetActive(false);
		}
		else
		{
			enemyTeamScore1Sprite.spriteName = GetNumberSpriteName( enemyScoreString[0]-'0' );
			enemyTeamScore2Sprite.spriteName = GetNumberSpriteName( enemyScoreString[1]-'0' );
			
			Vector3 initPos = enemyTeamScore1Sprite.transform.localPosition;
			
			enemyTeamScore1Sprite.transform.localPosition = initPos + new Vector3(-spaceBetweenNumber*0.5f, 0, 0);
			enemyTeamScore2Sprite.transform.localPosition = initPos + new Vector3(spaceBetweenNumber*0.5f, 0, 0);
		}
		

		// Called on all four sprites, including a hidden second digit, which does no harm because
		// it is inactive.
		myTeamScore1Sprite.MakePixelPerfect();
		myTeamScore2Sprite.MakePixelPerfect();
		enemyTeamScore1Sprite.MakePixelPerfect();
		enemyTeamScore2Sprite.MakePixelPerfect();
	}
	
	private string GetNumberSpriteName(int number)
	{
		// Digit sprites follow one naming pattern with the number appended.
		return "GameResult_Blue_"+(number).ToString();
	}
	
	
	// 경기 타임라인 갱신
	private void UpdateTimeLine(ref List<GameManager.GameTimeLineInfo> timeLineInfoList, ref float currentOffsetY, float offsetY)
	{
		// Width of the grade-0 card sprite, used to centre every name on its card regardless of
		// grade.
		float refCardSpriteScale = baseTimeCardBgSprite[0].transform.localScale.x;
		
		for (int i = 0; i < timeLineInfoList.Count; i++)
		{
			GameManager.GameTimeLineInfo currentTimeLine = timeLineInfoList[i];
			
			// 1. 중앙 시간표시 영역 라벨 채우기
			if (currentTimeLine.goalIn == true)
			{
				// A goal row shows a ball 32 units above the row instead of the time text.
				this.CloneBall(currentOffsetY + 32f);
			}
			else
			{
				this.CloneTime(currentTimeLine.timeText, currentOffsetY, this.timeLabelColor);
			}
			
			// The centre column is flipped when the row has no left-side name or text, so it faces
			// the side that has content.
			this.CloneTimeSprite(currentOffsetY + 15f, (currentTimeLine.leftPlayerName == string.Empty && currentTimeLine.leftText == string.Empty));
			
			
			// 2. 왼쪽 라벨 출력
			Vector2 leftTextSize = Vector2.zero;
			
			if (currentTimeLine.leftText != string.Empty)
			{
				GameObject leftLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseLeftTextLabel.gameObject);
				UILabel leftLabel = leftLabelObj.GetComponent<UILabel>();
				leftLabel.text = currentTimeLine.leftText;
	
				leftLabelObj.SetActive(true);
                leftLabelObj.transform.parent = this.baseObjLabel.transform.parent;
				
				// Left text starts at x −100, and y is the row plus −3 + 16.
				leftLabelObj.transform.localPosition = new Vector3(-100f, currentOffsetY + this.timeLineTextOffsetY + 16f, this.baseLeftTextLabel.gameObject.transform.localPosition.z);
				leftLabelObj.transform.localScale = this.baseLeftTextLabel.transform.localScale;
				leftLabelObj.transform.localRotation = Quaternion.identity;
				
				// 해당 텍스트 컬러 체인지 하는 경우 여기서 체크할 것
				if (currentTimeLine.leftColorType == 1)		// 파란색 
				{
					// Types 1 to 3 select fixed colors; any other value keeps the template's
					// color.
					leftLabel.color = new Color(136f/255f, 189f/255f, 219f/255f, 1f);
				}
				else if (currentTimeLine.leftColorType == 2)		// 노란색
				{
					leftLabel.color = new Color(255f/255f, 245f/255f, 159f/255f, 1f);
				}
				else if(currentTimeLine.leftColorType == 3)	//회색(In- Game 에서 쓸 때는 Green사용)
				{
					leftLabel.color = new Color(87f/255f, 145f/255f, 159f/255f, 217f/255f);
				}
				
				// Printed size is in font units, so multiplying by font size gives local width.
				leftTextSize = leftLabel.font.CalculatePrintedSize(leftLabel.text, false, UIFont.SymbolStyle.None) * (float)leftLabel.font.size;
				// x becomes the card position: left start minus width minus a 40-unit gap, so an
				// 80-wide text gives −100 − 80 − 40 = −220; with no left text it stays 0.
				leftTextSize.x = leftLabelObj.transform.localPosition.x - leftTextSize.x - 40f;
			}
			
			
			// 3. 좌측 이름 라벨 출력
			if (currentTimeLine.leftPlayerName != string.Empty)
			{
				float nextPositionX = 0;
				
				// Grades outside 0 to 9 draw no card, and the name then sits at x 0.
				if (currentTimeLine.shooterCardGrade >= 0 && currentTimeLine.shooterCardGrade < 10)
				{
					// The pivot is set on the template before cloning so the clone inherits it;
					// the right side sets Left on the same template, so it must be reassigned
					// every time.
					baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].pivot = UIWidget.Pivot.Right;
					
					GameObject cardColorLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].gameObject);
					
					cardColorLabelObj.SetActive(true);
					cardColorLabelObj.transform.parent = this.baseObjLabel.transform.parent;
					
					cardColorLabelObj.transform.localPosition = new Vector3(leftTextSize.x, currentOffsetY + 13f, this.baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].transform.localPosition.z);
					cardColorLabelObj.transform.localScale = this.baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].transform.localScale;
					cardColorLabelObj.transform.localRotation = Quaternion.identity;
					
					// With a right pivot the card spans leftwards from its x, so half the
					// reference width puts the name at the card's centre.
					nextPositionX = cardColorLabelObj.transform.localPosition.x - refCardSpriteScale * 0.5f;
				}
				
				GameObject leftLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseLeftPlayerNameLabel.gameObject);
				UILabel leftLabel = leftLabelObj.GetComponent<UILabel>();
				
				// Names over 11 characters become their first 10 plus "...", so a 14-character
				// name shows 13 characters while an 11-character name stays whole.
				if (currentTimeLine.leftPlayerName.Length > 11)
				{
					string splitText = currentTimeLine.leftPlayerName.Substring(0, 10);
					splitText += "...";
					
					leftLabel.text = splitText;
				}
				else
				{
					leftLabel.text = currentTimeLine.leftPlayerName;
				}
				
				leftLabelObj.SetActive(true);
				leftLabelObj.transform.parent = this.baseObjLabel.transform.parent;
				
				// nextPositionX stays 0 when no card was drawn.
				leftLabelObj.transform.localPosition = new Vector3(nextPositionX, currentOffsetY + this.timeLineTextOffsetY + 16f, this.baseLeftPlayerNameLabel.transform.localPosition.z);
				leftLabelObj.transform.localScale = this.baseLeftPlayerNameLabel.transform.localScale;
				leftLabelObj.transform.localRotation = Quaternion.identity;
				
				leftLabel.color = new Color(1f, 1f, 1f, 1f);
			}


			// 4. 오른쪽 라벨 출력
			Vector2 rightTextSize = Vector2.zero;
			
			// Mirror of the left text, starting at x 100.
			if (currentTimeLine.rightText != string.Empty)
			{
				GameObject rightLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseRightTextLabel.gameObject);
				UILabel rightLabel = rightLabelObj.GetComponent<UILabel>();
				rightLabel.text = currentTimeLine.rightText;
	
				rightLabelObj.SetActive(true);
                rightLabelObj.transform.parent = this.baseObjLabel.transform.parent;
				
				rightLabelObj.transform.localPosition = new Vector3(100f, currentOffsetY + this.timeLineTextOffsetY + 16f, this.baseRightTextLabel.gameObject.transform.localPosition.z);
				rightLabelObj.transform.localScale = this.baseRightTextLabel.transform.localScale;
				rightLabelObj.transform.localRotation = Quaternion.identity;
				
				// 해당 텍스트 컬러 체인지 하는 경우 여기서 체크할 것
				if (currentTimeLine.rightColorType == 1)		// 파란색
				{
					rightLabel.color = new Color(136f/255f, 189f/255f, 219f/255f, 1f);
				}
				else if (currentTimeLine.rightColorType == 2)	// 노란색
				{
					rightLabel.color = new Color(255f/255f, 245f/255f, 159f/255f, 1f);
				}
				else if(currentTimeLine.rightColorType == 3)	//회색(In- Game 에서 쓸 때는 Green사용)
				{
					rightLabel.color = new Color(87f/255f, 145f/255f, 159f/255f, 217f/255f);
				}
				
				rightTextSize = rightLabel.font.CalculatePrintedSize(rightLabel.text, false, UIFont.SymbolStyle.None) * (float)rightLabel.font.size;
				// The right card sits at start plus width plus 40, so an 80-wide text gives 100 +
				// 80 + 40 = 220; with no right text it stays 0.
				rightTextSize.x = rightLabelObj.transform.localPosition.x + rightTextSize.x + 40f;
			}
			
			
			// 5. 오른쪽 이름 라벨 출력
			if (currentTimeLine.rightPlayerName != string.Empty)
			{
				float nextPositionX = 0;
				
				if (currentTimeLine.shooterCardGrade >= 0 && currentTimeLine.shooterCardGrade < 10)
				{
					// Left pivot makes the card extend rightwards from its x, the mirror of the
					// left side.
					baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].pivot = UIWidget.Pivot.Left;
					
					GameObject cardColorLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].gameObject);
					
					cardColorLabelObj.SetActive(true);
					cardColorLabelObj.transform.parent = this.baseObjLabel.transform.parent;
					
					cardColorLabelObj.transform.localPosition = new Vector3(rightTextSize.x, currentOffsetY + 13f, this.baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].transform.localPosition.z);
					cardColorLabelObj.transform.localScale = this.baseTimeCardBgSprite[currentTimeLine.shooterCardGrade].transform.localScale;
					cardColorLabelObj.transform.localRotation = Quaternion.identity;
					
					// Half the reference width to the right centres the name on a left-pivoted
					// card.
					nextPositionX = cardColorLabelObj.transform.localPosition.x + refCardSpriteScale * 0.5f;
				}
				
				
				
				GameObject rightLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseRightPlayerNameLabel.gameObject);
				UILabel rightLabel = rightLabelObj.GetComponent<UILabel>();
				
				// Same 11-character limit and 10-character cut as the left name.
				if (currentTimeLine.rightPlayerName.Length > 11)
				{
					string splitText = currentTimeLine.rightPlayerName.Substring(0, 10);
					splitText += "...";
					
					rightLabel.text = splitText;
				}
				else
				{
					rightLabel.text = currentTimeLine.rightPlayerName;
				}
				
				rightLabelObj.SetActive(true);
				rightLabelObj.transform.parent = this.baseObjLabel.transform.parent;
				
				rightLabelObj.transform.localPosition = new Vector3(nextPositionX, currentOffsetY + this.timeLineTextOffsetY + 16f, this.baseRightPlayerNameLabel.transform.localPosition.z);
				rightLabelObj.transform.localScale = this.baseRightPlayerNameLabel.transform.localScale;
				rightLabelObj.transform.localRotation = Quaternion.identity;
				
				rightLabel.color = new Color(1f, 1f, 1f, 1f);
			}
			
			
			// offsetY is negative, so each event moves the next row down, and the caller sees the
			// advanced value through the ref.
			currentOffsetY += offsetY;
		}
	}
	
	
	// 시간 출력 (중앙)
	private void CloneTime(string setText, float y, Color color)
	{
		// Places text at the timeline centre, x 0, 13 units above y; used both for event times and
		// for the half-time and full-time separators.
		GameObject timeLabelObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseTimeLabel.gameObject);
		UILabel timeLabel = timeLabelObj.GetComponent<UILabel>();
		timeLabel.text = setText;
		timeLabel.color = color;
		
		timeLabelObj.SetActive(true);
		// Transforms are reassigned after parenting because the parent assignment keeps world
		// values.
		timeLabelObj.transform.parent = this.baseObjLabel.transform.parent;
			
		timeLabelObj.transform.localPosition = new Vector3(0f, y+this.timeLineTextOffsetY+16f, this.baseTimeLabel.gameObject.transform.localPosition.z);
		timeLabelObj.transform.localScale = this.baseTimeLabel.transform.localScale;
		timeLabelObj.transform.localRotation = Quaternion.identity;
	}
	
	
	// Column Sprite 그리기 (중앙)
	private void CloneTimeSprite(float y, bool flip)
	{
		// Draws the centre column piece for a row at x 0, nudged 5 units toward whichever side it
		// faces.
		GameObject columnObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseTimeSprite.gameObject);
				
		columnObj.SetActive(true);
		columnObj.transform.parent = this.baseObjLabel.transform.parent;
			
		columnObj.transform.localPosition = new Vector3(0f, y, this.baseTimeSprite.gameObject.transform.localPosition.z);
		
		Vector3 scale = this.baseTimeSprite.transform.localScale;
		
		if (flip == true) 
		{
			// Negating x scale mirrors the sprite; flipped pieces shift +5 and unflipped ones −5.
			scale.x *= -1;
			columnObj.transform.localScale = scale;
			columnObj.transform.localPosition += new Vector3(5f, 0f, 0f);
		}
		else
		{
			columnObj.transform.localScale = scale;
			columnObj.transform.localPosition += new Vector3(-5f, 0f, 0f);
		}
        
        
	}
	
	
	// 공 그리기 (중앙)
	private void CloneBall(float y)
	{
		// Draws the goal marker at the timeline centre, at the given y with the template's scale.
		GameObject ballObj = (GameObject)UnityEngine.MonoBehaviour.Instantiate(this.baseTimeBallSprite.gameObject);
				
		ballObj.SetActive(true);
		ballObj.transform.parent = this.baseObjLabel.transform.parent;
			
		ballObj.transform.localPosition = new Vector3(0f, y, this.baseTimeBallSprite.gameObject.transform.localPosition.z);
		ballObj.transform.localScale = this.baseTimeBallSprite.transform.localScale;
		ballObj.transform.localRotation = Quaternion.identity;
	}
}
