/*
 * Shows details of an opposing team in three modes: a world cup nation, a golden goal player, or a
 * friend or group battle opponent that may be a locally built dummy team. Each open path calls
 * CheckLoad before it touches the shared card view and represent-player objects, hides the cards
 * and resets the labels. World cup data comes straight from a static table. Other modes read
 * GameManager's battleTeamCacheInfoMap, and on a miss they show a loading state and send a network
 * request whose callback, ResponseTeamInfo, reads the cache again. The save fields carry the mode
 * and the id key from the open call to that callback and to UpdateInfo.
 */
using UnityEngine;

public class EnemyTeamInfoPopup : MonoBehaviour
{
	/// <summary>
	/// Mode values kept in saveGameType. UpdateInfo uses 0 and 1 to pick which cached score to
	/// show, and OpenPopup passes them on to the team info request; 100 and 200 only mark the world
	/// cup and golden goal paths.
	/// </summary>
	public const int GAME_TYPE_FRIEND_BATTLE = 0;
	public const int GAME_TYPE_GROUP_BATTLE = 1;
	public const int GAME_TYPE_WORLDCUP = 100;
	public const int GAME_TYPE_GOLDENGOAL = 200;

	public BattleModeMainUI						battleModeMainUI;
	public UILabel								rankLabel;
	public UISprite								teamEmblemSprite;
	public UILabel								teamNameLabel;
	public UILabel								teamScoreLabel;
	public UILabel								teamNameCenterLabel;
	public GameObject							teamNameBgCover;
	public UILabel								teamNameBigNameLabel;
	public GameObject							loadingObj;
	public UIButton								closeButton;
	public UIButton								requestButton;
	public GameObject							maskLevelParentObj;
	public UISprite								maskMaxLevelSprite;
	public UISprite[]							maskLevelNumberSprite;
	/// <summary>
	/// The mask level effects are created the first time UpdateMaskLevelInfo needs them and are
	/// then reused, only switched on and off.
	/// </summary>
	private GameObject							maskLevel15Effect;
	private GameObject							maskLevelMaxEffect;
	/// <summary>
	/// Created by CheckLoad, which each open path calls before using these two.
	/// </summary>
	private SelectionPlayer						selectionPlayerComp;
	private RepresentPlayerObject				representPlayerComp;
	/// <summary>
	/// Set by the open methods so that ResponseTeamInfo and UpdateInfo know which team and mode to
	/// show after a request returns.
	/// </summary>
	private int									saveGameType;
	private int									saveTeamPower;
	private int									saveDummyTeamIndex;
	private bool								saveRequestFriend;
	private string								saveKakaoId						= string.Empty;
	private int									saveStreak;
	/// <summary>
	/// Vector3.zero means the position has not been captured yet; UpdateMaskLevelInfo stores the
	/// first digit sprite's starting position here so later layouts offset from it rather than from
	/// an already moved position.
	/// </summary>
	Vector3										maskNumberBasePos				= Vector3.zero;

	/// <summary>
	/// Instantiates the card view and represent-player prefabs once and parents them under this
	/// popup, with placement that depends on the scene (BATTLE_LEAGUE scales the represent player
	/// to 0.73 instead of 0.8). If a prefab does not load, the field stays null and the next call
	/// tries again.
	/// </summary>
	void CheckLoad()
	{
		if( selectionPlayerComp == null )
		{
			UnityEngine.Object obj = Resource.Load<GameObject>( "Prefabs/SelectionPlayerRoot" );
			if( obj != null )
			{
				obj = GameObject.Instantiate( obj ) as GameObject;
				selectionPlayerComp						= ((GameObject)obj).GetComponent<SelectionPlayer>();
				selectionPlayerComp.transform.parent	= transform;
				selectionPlayerComp.transform.localScale		= Vector3.one;
				selectionPlayerComp.transform.localRotation		= Quaternion.identity;
				if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE )
					selectionPlayerComp.transform.localPosition		= new Vector3( -154f, 27f, 0f );
				else
					selectionPlayerComp.transform.localPosition		= new Vector3( -151f, 20f, 0f );
			}
		}
		
		if( representPlayerComp == null )
		{
			UnityEngine.Object obj = Resource.Load<GameObject>( "Prefabs/RepresentPlayerObject" );
			if( obj != null )
			{
				obj = GameObject.Instantiate( obj ) as GameObject;
				representPlayerComp					= ((GameObject)obj).GetComponent<RepresentPlayerObject>();
				representPlayerComp.transform.parent	= transform;
				representPlayerComp.transform.localRotation		= Quaternion.identity;
				if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_LEAGUE )
				{
					representPlayerComp.transform.localScale		= new Vector3( 0.73f, 0.73f, 1f );
					representPlayerComp.transform.localPosition		= new Vector3( 375f, -121f, 5f );
				}
				else
				{
					representPlayerComp.transform.localScale		= new Vector3( 0.8f, 0.8f, 1f );
					representPlayerComp.transform.localPosition		= new Vector3( 378f, -128f, 5f );
				}
			}
		}
	}

	/// <summary>
	/// Uses the nation's static team table instead of the battle cache, so no request is sent; an
	/// unknown nationIndex just hides the popup.
	/// </summary>
	public void OpenWorldcupPopup( int nationIndex )
	{
		GameManager.WorldcupTeamTable worldcupTable = GameManager.Instance.GetWorldcupTeamTable( nationIndex );
		if( worldcupTable == null )
		{
			gameObject.SetActive( false );
			return;
		}
	
		CheckLoad();
		gameObject.SetActive( true );
		
		SoundManager.Instance.PlaySound( 1000, 0f, 1f, false, 0f );
		selectionPlayerComp.ShowAllCard( false );
		selectionPlayerComp.ShowHideObjects( false );

		teamNameBgCover.gameObject.SetActive( true );
		teamNameBigNameLabel.gameObject.SetActive( true );
		teamNameBigNameLabel.text		= worldcupTable.teamExplain;

		saveGameType				= GAME_TYPE_WORLDCUP;
		// Team power is computed from the table here and passed to the card view by UpdateInfo.
		saveTeamPower				= (int)GameManager.Instance.GetWorldcupTeamPower( worldcupTable );
		saveKakaoId					= string.Empty;
		saveDummyTeamIndex			= 0;
		saveRequestFriend			= false;
		rankLabel.text				= string.Empty;
		teamNameLabel.text			= string.Empty;
		requestButton.gameObject.SetActive( false );
		
		// World cup teams carry no mask, so code 0 hides the mask badge.
		UpdateMaskLevelInfo( 0, 0 );
		UpdateInfo( worldcupTable );
	}
	
	/// <summary>
	/// World cup variant: hides the score label, uses shoes card 0 with no mask, and builds the
	/// table's represent player facing the other way.
	/// </summary>
	void UpdateInfo( GameManager.WorldcupTeamTable info )
	{
		if( info == null )
		{
			gameObject.SetActive( false );
			return;
		}
	
		closeButton.isEnabled					= true;
		loadingObj.SetActive( false );
		teamScoreLabel.gameObject.SetActive( false );
		teamEmblemSprite.gameObject.SetActive( true );

		teamScoreLabel.text = string.Empty;
		
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable( info.emblemIndex );
		if( emblemTable != null )
		{
			string spriteName					= "emblem_" + emblemTable.sprite_number.ToString();
			teamEmblemSprite.spriteName			= spriteName;
		}
		
		// The cards were hidden when the popup opened and are shown again only once their data is
		// set.
		selectionPlayerComp.ShowAllCard( true );
		selectionPlayerComp.ShowHideObjects( true );
		selectionPlayerComp.ShowForWorldcupPopup( info, saveTeamPower );

		GameManager.PlayerCard representPlayerCardTable			= GameManager.Instance.GetPlayerCardTable( info.representPlayerCode );
		GameManager.ItemUniformCard uniformTable					= GameManager.Instance.GetItemUniformCard( info.uniformCode );
		GameManager.ItemShoesCard shoesTable						= GameManager.Instance.GetItemShoesCard( 0 );
		
		representPlayerComp.MakePlayer( representPlayerCardTable.facename, false, uniformTable,
										RepresentPlayerObject.UniformType.HOME_PLAYER, shoesTable,
										representPlayerCardTable.skinName );

		representPlayerComp.FlipX( true );
	}

	/// <summary>
	/// Golden goal view: the score label shows the streak through localized text 1053, and
	/// UpdateInfo keeps that text because saveGameType 200 matches neither of its score branches.
	/// </summary>
	public void OpenPopupForGoldenGoal( int rank, int streak, string nickName, string kakaoId )
	{
		CheckLoad();
		gameObject.SetActive( true );
		
		SoundManager.Instance.PlaySound( 1000, 0f, 1f, false, 0f );
		selectionPlayerComp.ShowAllCard( false );
		selectionPlayerComp.ShowHideObjects( false );

		saveGameType				= GAME_TYPE_GOLDENGOAL;
		saveKakaoId					= kakaoId;
		teamNameCenterLabel.text	= GameManager.Instance.ChangeShortName( nickName );
		teamScoreLabel.text			= string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1053 ), streak );
		SetRanking( rank );
		requestButton.gameObject.SetActive( false );
		UpdateMaskLevelInfo( 0, 0 );
		
		GameManager.BattleTeamCacheInfo companyTeamCache = null;
		// Any cached entry for this id is used as it is; unlike OpenPopup, there is no score check
		// and no dummy handling.
		if( GameManager.Instance.battleTeamCacheInfoMap.TryGetValue( kakaoId, out companyTeamCache ) )
		{
			UpdateInfo( companyTeamCache );
		}
		else
		{
			// Loading state: close is disabled and the team visuals are hidden until UpdateInfo,
			// reached through ResponseTeamInfo, restores them.
			closeButton.isEnabled				= false;
			teamScoreLabel.gameObject.SetActive( false );
			teamEmblemSprite.gameObject.SetActive( false );
			loadingObj.SetActive( true );
			representPlayerComp.gameObject.SetActive( false );
			
			// The golden goal request always passes game type 0.
			NetManager.Instance.BattleTeamInfoRequest( new NetManager.CallBackFunc( ResponseTeamInfo ), kakaoId, 0 );
		}
	}

	/// <summary>
	/// Friend or group battle view. It uses a cached entry if one exists and, for a real user, has
	/// a non-negative score for this mode. Dummy teams are built from local tables and cached; any
	/// other case requests the team from the server.
	/// </summary>
	public void OpenPopup( int gameType, int rank, string name, string kakaoId, int dummyTeamIndex, int teamPower, bool friendRequest = false )
	{
		CheckLoad();
		gameObject.SetActive( true );
		
		SoundManager.Instance.PlaySound( 1000, 0f, 1f, false, 0f );
		selectionPlayerComp.ShowAllCard( false );
		selectionPlayerComp.ShowHideObjects( false );

		// An empty id, or one containing dummy_, is rebuilt from dummyTeamIndex, so index 3 gives
		// the key dummy_3 whatever suffix the incoming id had.
		bool isDummy			= kakaoId == string.Empty || kakaoId.Contains( "dummy_" );
		if( isDummy )
			kakaoId				= "dummy_" + dummyTeamIndex.ToString();

		saveGameType			= gameType;
		saveTeamPower			= teamPower;
		saveKakaoId				= kakaoId;
		saveDummyTeamIndex		= dummyTeamIndex;
		saveRequestFriend		= friendRequest;
		teamNameLabel.text		= name;

		SetRanking( rank );
		if( requestButton != null )
		{
			if( friendRequest )
			{
				// The request button is hidden when the id matches the local user's id, compared
				// case-insensitively.
				requestButton.gameObject.SetActive( string.Compare( kakaoId, KakaoManager.Instance.myUserId, true ) != 0 );
				// In friend request mode the score and rank labels are disabled rather than
				// deactivated; otherwise they are enabled again.
				teamScoreLabel.enabled		= false;
				rankLabel.enabled			= false;
			}
			else
			{
				requestButton.gameObject.SetActive( false );
				teamScoreLabel.enabled		= true;
				rankLabel.enabled			= true;
			}
		}
		
		UpdateMaskLevelInfo( 0, 0 );
		
		GameManager.BattleTeamCacheInfo companyTeamCache = null;
		GameManager.Instance.battleTeamCacheInfoMap.TryGetValue( kakaoId, out companyTeamCache );
		// For a real user, a negative friendScore or groupScore for the requested mode counts as
		// not fetched, so the team is requested again; a cached dummy entry is accepted whenever
		// it exists.
		if( companyTeamCache != null && ( isDummy || ( gameType == GAME_TYPE_FRIEND_BATTLE && companyTeamCache.friendScore >= 0 ) || ( gameType == GAME_TYPE_GROUP_BATTLE && companyTeamCache.groupScore >= 0 ) ) )
		{
			UpdateInfo( companyTeamCache );
		}
		else
		{
			if( isDummy )
			{
				//더미팀 정보를 차팀 정보(BattleTeamCacheInfo) 형식에 맞춰 만든 후, 차팀 맵 테이블(battleTeamCacheInfoMap)에 추가
				int weekday			= 0;
				System.DateTime nowDate	= GameManager.Instance.GetDateTimeNow();
				// Maps DayOfWeek to 1 for Monday through 7 for Sunday, because the enum itself
				// starts with Sunday as 0.
				switch( nowDate.DayOfWeek )
				{
				case System.DayOfWeek.Monday: weekday		= 1; break;
				case System.DayOfWeek.Tuesday: weekday		= 2; break;
				case System.DayOfWeek.Wednesday: weekday	= 3; break;
				case System.DayOfWeek.Thursday: weekday		= 4; break;
				case System.DayOfWeek.Friday: weekday		= 5; break;
				case System.DayOfWeek.Saturday: weekday		= 6; break;
				case System.DayOfWeek.Sunday: weekday		= 7; break;
				}
				
				GameManager.BattleDummyTeamTable dummyTeamTable		= GameManager.Instance.GetBattleDummyTeamTable( dummyTeamIndex );
				if( dummyTeamTable == null )
				{
					gameObject.SetActive( false );
					return;
				}
				
				// The score table key is weekday * 100 plus the hour rounded down to an even
				// number: Wednesday at 15:40 gives 3 * 100 + 15 / 2 * 2 = 314, so keys run from
				// 100 to 722 in two-hour steps.
				GameManager.BattleDummyScoreTable dummyScoreTable	= GameManager.Instance.GetBattleDummyScoreTable( weekday * 100 + nowDate.Hour / 2 * 2 );
				if( dummyScoreTable == null )
				{
					gameObject.SetActive( false );
					return;
				}
				
				GameManager.BattleTeamCacheInfo temp		= new GameManager.BattleTeamCacheInfo();
				// All eleven slots get the table's player codes, and they share a single level and
				// condition.
				for( int i = 0 ; i < 11 ; ++i )
				{
					temp.playerCardCode[i]					= dummyTeamTable.playerCode[i];
					temp.playerLevel[i]						= dummyTeamTable.playerLevel;
					temp.playerCondition[i]					= dummyTeamTable.playerCondition;
				}
				temp.dummyTeamIndex							= dummyTeamIndex;
				temp.kakaoId								= kakaoId;
				temp.uniformCode							= dummyTeamTable.uniformCode;
				temp.emblemCode								= dummyTeamTable.emblem;
				temp.managerCardCode						= dummyTeamTable.managerCode;
				temp.managerFormationIndex					= dummyTeamTable.formationIndex;
				temp.friendScore							= 0;
				// battleScoreIndex counts from 1 and is clamped into 0..4: index 1 reads
				// winPoint[0], 0 or below also reads winPoint[0], and 7 reads winPoint[4].
				temp.groupScore								= dummyScoreTable.winPoint[ Mathf.Clamp( dummyTeamTable.battleScoreIndex - 1, 0, 4 ) ];
				temp.setDeckCode							= 0;
				temp.shoesCardIndex							= 0;
				temp.maskCardIndex							= 0;
				temp.maskLevel								= 1;
				temp.showMask								= true;
				// The dummy team's power is the teamPower argument saved above.
				temp.teamPower								= saveTeamPower;
				
				// Add cannot hit a duplicate key here: a dummy that is already cached is handled
				// by the branch above, so this branch runs only on a cache miss.
				GameManager.Instance.battleTeamCacheInfoMap.Add( temp.kakaoId, temp );
				UpdateInfo( temp );
			}
			else
			{
				closeButton.isEnabled		= false;
				teamScoreLabel.gameObject.SetActive( false );
				teamEmblemSprite.gameObject.SetActive( false );
				loadingObj.SetActive( true );
				representPlayerComp.gameObject.SetActive( false );
				
				// The request carries the saved mode; ResponseTeamInfo reads the result back from
				// the cache under saveKakaoId.
				NetManager.Instance.BattleTeamInfoRequest( new NetManager.CallBackFunc( ResponseTeamInfo ), kakaoId, saveGameType );
			}
		}
	}

	/// <summary>
	/// Callback for the team info requests. On success it shows the entry cached under saveKakaoId
	/// and tells battleModeMainUI to refresh that team's scroll entry. It hides the popup on
	/// failure or when no entry is found. It reads the id saved by the most recent open call.
	/// </summary>
	public void ResponseTeamInfo( bool success, int resultValue )
	{
		if( success )
		{ 
			representPlayerComp.gameObject.SetActive( true );
			GameManager.BattleTeamCacheInfo companyTeamCache = null;
	
			if( GameManager.Instance.battleTeamCacheInfoMap.TryGetValue( saveKakaoId, out companyTeamCache ) )
			{
				UpdateInfo( companyTeamCache );
				
				if( battleModeMainUI != null )
					battleModeMainUI.UpdateScroll( companyTeamCache );
			}
			else	
			{
				gameObject.SetActive( false );
			}
		}
		else
		{
			gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// Battle cache variant: enables close again, shows the score label, cards and represent
	/// player, and sets the score text for friend or group mode; any other mode keeps the text its
	/// open method set.
	/// </summary>
	void UpdateInfo( GameManager.BattleTeamCacheInfo info )
	{
		if( info == null )
		{
			gameObject.SetActive( false );
			return;
		}
		
		closeButton.isEnabled					= true;
		loadingObj.SetActive( false );
		teamScoreLabel.gameObject.SetActive( true );
		teamEmblemSprite.gameObject.SetActive( true );
		
		selectionPlayerComp.ShowAllCard( true );
		selectionPlayerComp.ShowHideObjects( true );
		selectionPlayerComp.ShowForBattleLeaguePopup( info, info.teamPower );
		representPlayerComp.gameObject.SetActive( true );
		
		if( saveGameType == GAME_TYPE_FRIEND_BATTLE )
			teamScoreLabel.text		= string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1054 ), info.friendScore );
		else if( saveGameType == GAME_TYPE_GROUP_BATTLE )
			teamScoreLabel.text		= string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1054 ), info.groupScore );
		
		GameManager.Emblem emblemTable = GameManager.Instance.GetEmblemTable( info.emblemCode );
		if( emblemTable != null )
		{
			string spriteName					= "emblem_" + emblemTable.sprite_number.ToString();
			teamEmblemSprite.spriteName			= spriteName;
		}

		// The represent player is the card at representPlayerIndex among the team's eleven player
		// codes.
		GameManager.PlayerCard representPlayerCardTable			= GameManager.Instance.GetPlayerCardTable( info.playerCardCode[info.representPlayerIndex] );
		GameManager.ItemUniformCard uniformTable				= GameManager.Instance.GetItemUniformCard( info.uniformCode );
		GameManager.ItemShoesCard shoesTable					= GameManager.Instance.GetItemShoesCard( info.shoesCardIndex );
		
		string representPlayerFaceName		= representPlayerCardTable.facename;
		bool wearMask				= false;
		// A positive mask index with a known mask table replaces the card's face with the mask's
		// face name and marks the player as masked; otherwise the card's own face is used.
		if( info.maskCardIndex > 0 )
		{
			GameManager.ItemMaskCard maskTable			= GameManager.Instance.GetItemMaskCard( info.maskCardIndex );
			if( maskTable != null )
			{
				representPlayerFaceName					= maskTable.myFaceName;
				wearMask								= true;
			}
		}
		
		representPlayerComp.MakePlayer( representPlayerFaceName, wearMask, uniformTable, 
										RepresentPlayerObject.UniformType.HOME_PLAYER, shoesTable,
										representPlayerCardTable.skinName );
		representPlayerComp.FlipX( true );

		// The mask badge is refreshed last, replacing the 0, 0 reset done by the open method.
		UpdateMaskLevelInfo( info.maskCardIndex, info.maskLevel );
	}

	/// <summary>
	/// Narrows the rank label's x scale as the number gets longer: rank 42 uses 36, 999 uses 32,
	/// 12345 uses 24, and 1000000 or more uses 18.
	/// </summary>
	void SetRanking( int ranking )
	{
		Vector3 scale		= rankLabel.cachedTransform.localScale;
		
		if( ranking < 100 )
			scale.x			= 36f;
		else if( ranking < 1000 )
			scale.x			= 32f;
		else if( ranking < 10000 )
			scale.x			= 28f;
		else if( ranking < 100000 )
			scale.x			= 24f;
		else if( ranking < 1000000 )
			scale.x			= 20f;
		else
			scale.x			= 18f;
		rankLabel.cachedTransform.localScale	= scale;
		
		// The rank text uses localized format 1055.
		rankLabel.text			= string.Format( GameManager.Instance.GetLocalizationSystemTxt( 1055 ), ranking );
	}

	/// <summary>
	/// In the BATTLE_GAME scene, closing turns the pause button back on and, if play is paused,
	/// calls ClickPauseBtn(true) on the UI manager before hiding the popup.
	/// </summary>
	void ClickClose()
	{
		if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.BATTLE_GAME )
		{
			GameManager.Instance.EnablePauseButton( true );
			if( GameManager.Instance.pauseGamePlay && GameManager.Instance.uiManagerComp != null )
			{
				GameManager.Instance.uiManagerComp.ClickPauseBtn( true );
			}
		}
		gameObject.SetActive( false );
	}
	
	void ClickRequestFriend()
	{
		Debug.Log( "RequestFriend button was clicekd" );
	}
	
	/// <summary>
	/// Hidden for a code of 0 or less. Otherwise, level 20 and above gets the max sprite and max
	/// effect, 15 to 19 gets the 15 effect, and lower levels get neither. Does nothing when
	/// maskLevelParentObj is unset.
	/// </summary>
	void UpdateMaskLevelInfo( int maskCode, int maskLevel )
	{
		if( maskLevelParentObj == null )
			return;
		
		// Captured on the first call that gets this far, before any digit has been moved.
		if( maskNumberBasePos == Vector3.zero )
			maskNumberBasePos	= maskLevelNumberSprite[0].transform.localPosition;
		
		if( maskCode <= 0 )
		{
			maskLevelParentObj.SetActive( false );
		}
		else
		{
			maskLevelParentObj.SetActive( true );
			
			// The two effects exclude each other: switching one on switches the other off if it
			// exists.
			maskMaxLevelSprite.gameObject.SetActive( maskLevel >= 20 );
			if( maskLevel >= 20 )
			{
				if( maskLevelMaxEffect == null )
				{
					Object obj				= Resource.Load<GameObject>( "Graphic/Effect/Prefab/Mask_Level_FullUp_EF" );
					maskLevelMaxEffect		= GameObject.Instantiate( obj ) as GameObject;
					maskLevelMaxEffect.transform.parent			= maskLevelParentObj.transform;
					maskLevelMaxEffect.transform.localPosition	= Vector3.zero;
					maskLevelMaxEffect.transform.localScale		= Vector3.one;
					maskLevelMaxEffect.transform.localRotation	= Quaternion.identity;
				}
				maskLevelMaxEffect.SetActive( true );
				if( maskLevel15Effect != null )
					maskLevel15Effect.SetActive( false );
			}
			else if( maskLevel >= 15 )
			{
				if( maskLevel15Effect == null )
				{
					Object obj				= Resource.Load<GameObject>( "Graphic/Effect/Prefab/Mask_Level_15Level_EF" );
					maskLevel15Effect		= GameObject.Instantiate( obj ) as GameObject;
					maskLevel15Effect.transform.parent			= maskLevelParentObj.transform;
					maskLevel15Effect.transform.localPosition	= Vector3.zero;
					maskLevel15Effect.transform.localScale		= Vector3.one;
					maskLevel15Effect.transform.localRotation	= Quaternion.identity;
				}
				maskLevel15Effect.SetActive( true );
				if( maskLevelMaxEffect != null )
					maskLevelMaxEffect.gameObject.SetActive( false );
			}
			else
			{
				if( maskLevel15Effect != null )
					maskLevel15Effect.SetActive( false );
				if( maskLevelMaxEffect != null )
					maskLevelMaxEffect.SetActive( false );
			}
			
			// A single digit sits at the base position; two digits sit 12 units left and right of
			// it, so level 15 puts 1 at base - 12 and 5 at base + 12. Only one- and two-digit
			// levels update the digit sprites.
			string levelStr		= maskLevel.ToString();
			if( levelStr.Length == 1 )
			{
				maskLevelNumberSprite[0].gameObject.SetActive( true );
				maskLevelNumberSprite[1].gameObject.SetActive( false );
				
				maskLevelNumberSprite[0].transform.localPosition	= maskNumberBasePos;
				maskLevelNumberSprite[0].spriteName					= string.Format( "TeamInfo_Num{0}", levelStr[0] );
				maskLevelNumberSprite[0].MakePixelPerfect();
			}
			else if( levelStr.Length == 2 )
			{
				maskLevelNumberSprite[0].gameObject.SetActive( true );
				maskLevelNumberSprite[1].gameObject.SetActive( true );
				
				maskLevelNumberSprite[0].transform.localPosition	= maskNumberBasePos + new Vector3( -12f, 0f, 0f );
				maskLevelNumberSprite[0].spriteName					= string.Format( "TeamInfo_Num{0}", levelStr[0] );
				maskLevelNumberSprite[0].MakePixelPerfect();
				
				maskLevelNumberSprite[1].transform.localPosition	= maskNumberBasePos + new Vector3( 12f, 0f, 0f );
				maskLevelNumberSprite[1].spriteName					= string.Format( "TeamInfo_Num{0}", levelStr[1] );
				maskLevelNumberSprite[1].MakePixelPerfect();
			}
		}
	}
}
