/*
 * Keeps per-category tutorial progress for the current team and decides when a tutorial may start.
 * A singleton that is found or created on demand and survives scene loads holds one integer per
 * category, where 0 is required for launching and -1 means completed; scene start, progress and
 * stop are forwarded to the Tutorial singleton. SaveInfo writes a value to PlayerPrefs under a
 * team-specific key, and MakeAllTutorialComplete marks prefs as done, then StartSendStatus and
 * SendLocalStatus send them to the server one category at a time before running the given
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public partial class TutorialManager : MonoBehaviour
{
	public delegate void SceneEvent( int sceneNo );
	public delegate void CutEvent( int sceneNo, int cutNo );

	static TutorialManager _instance = null;
	/// <summary>
	/// Prefers an existing component in the scene and only creates a new "TutorialManager" object
	/// when none exists; OnDestroy clears the cached reference so the next access searches again.
	/// </summary>
	public static TutorialManager Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = GameObject.FindObjectOfType( typeof( TutorialManager ) ) as TutorialManager;
				if( _instance == null )
				{              
					GameObject go = new GameObject( "TutorialManager" );
					_instance = go.AddComponent<TutorialManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Filled by ResetProperties from Awake for categories 1 to 62; reading a category that was
	/// never added throws KeyNotFoundException.
	/// </summary>
	private Dictionary<Tutorial.Category, int> mProperties;
	public  SceneEvent onEndScene;
	public  CutEvent afterEnterCut;
	private System.Action onComplete = null;
	public	System.Action onSkip = null;

	/// <summary>
	/// UNKNOWN when no Tutorial instance exists, so the parameterless GetProperty and SetProperty
	/// then use that key.
	/// </summary>
	public Tutorial.Category category
	{
		get{ return Tutorial.isInstantiated ? Tutorial.Instance.category : Tutorial.Category.UNKNOWN; }
	}

	public void SaveInfo( Tutorial.Category category )
	{   
		// Categories 28 to 31 are never stored in prefs; MakeAllTutorialComplete and
		// StartSendStatus skip the same range.
		if( (int)category > 27 && (int)category < 32 )
			return;

		// For team "Lions" and category 5 the key is "#Lions?tutorial5".
		string prefKey = string.Format( "#{0}?tutorial{1}", GameManager.Instance.myTeamName, (int)category );
		int    value = GetProperty( category );
		PlayerPrefs.SetInt( prefKey, value );
	}
	
	public void ResetProperties()
	{
		// Adds or zeroes every category from 1 to 62, then marks four categories as already
		// completed with -1.
		for( int i = 1; i < 63; ++i )
		{
			if( !mProperties.ContainsKey( (Tutorial.Category)i ) )
				mProperties.Add( (Tutorial.Category)i, 0 );
			else 
				mProperties[(Tutorial.Category)i] = 0;
		}
		mProperties[Tutorial.Category.INTRO2] 			= 		-1;
		mProperties[Tutorial.Category.BATTLE_LEAGUE2] 	= 		-1;
		mProperties[Tutorial.Category.MINIGAME2] 		= 		-1;
		mProperties[Tutorial.Category.SPECIAL_LEAGUE2] 	= 		-1;
	}

	public void SkipAllTutorial()
	{
		var enumerator = mProperties.Keys;
		// Copies the keys first so the loop writes to the dictionary without enumerating it at the
		// same time.
		Tutorial.Category[] keys = new Tutorial.Category[enumerator.Count];
		enumerator.CopyTo( keys, 0 );

		foreach( var key in keys )		
			mProperties[key] = -1;
	}

	public void DumpProperties()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine( "[TutorialManager] properties" );
		foreach( var prop in mProperties )
			sb.AppendFormat( "{0} property: {1}", prop.Key, prop.Value ).AppendLine();
		Debug.Log( sb.ToString() );
	}

	public void ClearReceiver()
	{
		this.afterEnterCut = null;
		this.onEndScene    = null;
		this.onSkip		   = null;
	}

	public bool isRunning()
	{
		// False when Tutorial has not been instantiated, so Progress and OnLeaveScene do nothing
		// then.
		return Tutorial.isInstantiated && Tutorial.Instance.isActive;
	}

	public void StartScene( Tutorial.Category category, int sceneNo = 1, int cutNo = 0 )
	{
		// Calls Tutorial.Instance without the isRunning check that Progress uses.
		Tutorial.Instance.StartScene( category, sceneNo, cutNo );
	}

	public bool Progress( bool force = false )
	{
		bool progressed = false;
		if( isRunning() )
			progressed = Tutorial.Instance.Progress( force );
		return progressed;
	}

	public int GetProperty()
	{
		return GetProperty( this.category );
	}

	public int GetProperty( Tutorial.Category category )
	{
		return mProperties[category];
	}

	public void SetProperty( int value )
	{
		SetProperty( this.category, value );
	}

	public void SetProperty( Tutorial.Category category, int value = -1 )
	{
		// The indexer adds a missing key, so this also works outside 1 to 62; the default of -1
		// marks the category completed.
		mProperties[category] = value;
	}

	public bool IsCompleted( Tutorial.Category category )
	{
		// Only -1 counts as completed; 0 and every other value do not.
		return mProperties[category] == -1;
	}

	public bool isLaunchable( Tutorial.Category cat )
	{
		// Every category first needs a property of exactly 0 and a successful login; the switch
		// can only keep or clear that result, so categories without their own test, such as
		// FRIENDS, stay launchable once both hold.
		int properties = GetProperty( cat );
		bool launchable = ( properties == 0 && NetManager.Instance.bLoginSuccess );
		if( launchable ) {
			GameManager gamemanager = GameManager.Instance;
			switch( cat ) {
				case Tutorial.Category.EQUIPMENT:			launchable = gamemanager.hasEquipableItem; break;
				case Tutorial.Category.REFRESH:				launchable = System.Array.Exists( gamemanager.myCardDeckId,
				delegate( long cardId ) { // 카드의 condition이 2보다 클 경우 컨디션 부족임.
					bool lowCondition = false;
					// Cards whose info lookup returns null do not count.
					GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( cardId );
					if( info != null )
						lowCondition = info.condition > 2;
					return lowCondition;
				} ); break;
				case Tutorial.Category.STRENGTHEN:	
				{
					const int STRENGTHEN_REQ_GAMES = 104201;
					launchable = false;
					// Needs a match count of at least GV of the constant and at least one deck
					// card that is not at max level.
					if( gamemanager.aMatchCount >= (int)gamemanager.GV( STRENGTHEN_REQ_GAMES ) )
					{               
						launchable = System.Array.Exists( gamemanager.myCardDeckId,
						delegate( long cardId ) {
							bool hasNotMaxGrade = false;
							GameManager.PlayerInfo info = GameManager.Instance.GetMyPlayerCardInfo( cardId );
							if( info != null )
								hasNotMaxGrade = !info.isMaxLevel;
							return hasNotMaxGrade;
						} );
					}	
					break;
				}
				case Tutorial.Category.COMBINE:				
				{

					const int COMBINE_REQ_GAMES = 104202;
					launchable = false;
					if( gamemanager.aMatchCount >= (int)gamemanager.GV( COMBINE_REQ_GAMES ) )
					{
						int ccount = gamemanager.myAllPlayerCardMap.Count;
						// Example: 30 cards with a slot limit of 35 passes (30 + 5 <= 35), while a
						// limit of 34 or only 29 cards fails.
						launchable = ccount >= 30 && (ccount + 5) <= gamemanager.myLimitPlayerSlot.v;
					}
					break;
				}
				case Tutorial.Category.TEAMWORK:			
				{            
					const int TEAMWORK_REQ_GAMES = 104206;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( TEAMWORK_REQ_GAMES );
					// Also needs the battle league game total to reach GV of the next constant,
					// 104207.
					launchable &= gamemanager.myTotalBattleLeagueGameCount.v >= (int)gamemanager.GV( TEAMWORK_REQ_GAMES + 1 );
					break;
				}
				case Tutorial.Category.SUITABILITY:			
				{               
					launchable = false;
					// Checks deck slots 0 to 10 and succeeds as soon as one filled slot has a
					// position matching rate of 0.8 or less for the current formation.
					for( int i = 0; i < 11; ++i )  
					{         
						GameManager.PlayerInfo info = gamemanager.GetDeckPlayerCardInfo( i );
						if( info != null )
						{
							int playerIndex  = info.tableOriginCardInfo.index;
							float matchRate  = gamemanager.GetPlayerPositionMatchingRate( playerIndex, i, gamemanager.myTeamFormation.v);
							if( matchRate <= 0.8f )
							{
								launchable = true;
								break;
							}
						}
					}
					break;
				}
				case Tutorial.Category.COACH:				
				{
					const int COACH_REQ_GAMES = 104205;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( COACH_REQ_GAMES );
					// The slot limit must exceed player plus manager cards: 40 slots with 35
					// players and 4 managers passes, with 5 managers it fails.
					launchable &= gamemanager.myLimitPlayerSlot.v > ( gamemanager.myAllPlayerCardMap.Count + gamemanager.myAllManagerCardMap.Count );
					break;
				}
				case Tutorial.Category.TOUCH_CONTROL:		
				{
					const int TOUCH_CONTROL_REQ_GAMES = 104204;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( TOUCH_CONTROL_REQ_GAMES );
					break;
				}
				case Tutorial.Category.FRIENDS:				
				{
					break;
				}
				case Tutorial.Category.EVOLUTION:			
				{
					const int EVOLUTION_REQ_GAMES = 104203;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( EVOLUTION_REQ_GAMES );
					break;
				}
				case Tutorial.Category.GAME_UI:				
				{
					const int GAME_UI_REQ_GAMES = 104208;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( GAME_UI_REQ_GAMES );
					break;
				}
				case Tutorial.Category.PASS:				
				{
					const int PASS_REQ_GAMES = 104209;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( PASS_REQ_GAMES );
					break;
				}
				case Tutorial.Category.CROSS:				
				{
					const int CROSS_REQ_GAMES = 104210;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( CROSS_REQ_GAMES );
					break;
				}
				case Tutorial.Category.MULTIDECK:			
				{
					const int MULTIDECK_REQ_GAMES = 104211;
					launchable = gamemanager.aMatchCount >= (int)gamemanager.GV( MULTIDECK_REQ_GAMES );
					// Only when exactly one team deck is active.
					launchable &= gamemanager.ActiveTeamCardDeckCount == 1;
					break;
				}
				case Tutorial.Category.OPEN_BATTLE:			
				{
					launchable = gamemanager.isBattleLeagueUnlocked;
					break;
				}
				case Tutorial.Category.OPEN_SPECIAL:			
				{
					launchable = gamemanager.isSpecialLeagueUnlocked;
					break;
				}
				case Tutorial.Category.OPEN_GOLDENGOAL:			
				{
					launchable = gamemanager.isGoldengoalBattleUnlocked;
					break;
				}
				case Tutorial.Category.OPEN_SUPERCUP:			
				{
					launchable = gamemanager.isSupercupUnlocked;
					break;
				}
				case Tutorial.Category.OPEN_COMPLETE:			
				{
					// Requires all five modes to be unlocked.
					launchable = gamemanager.isBattleLeagueUnlocked &&
					             gamemanager.isSpecialLeagueUnlocked &&
					             gamemanager.isGoldengoalBattleUnlocked &&
					             gamemanager.isSupercupUnlocked &&
					             gamemanager.isMultiGameUnlocked;
					break;
				}

				case Tutorial.Category.EVENT_MISSION:			
				{
					// Depends on OPEN_COMPLETE being completed.
					launchable = this.GetProperty( Tutorial.Category.OPEN_COMPLETE ) == -1;
					break;
				}

				case Tutorial.Category.CUP_MODE_AUTO:			
				{
					launchable = false;
					// Not launchable if no object named "Create" exists.
					GameObject createObj = GameObject.Find( "Create" );
					// Also needs a star status of at least 3 and an empty league info list.
					if( createObj != null && createObj.GetComponent<CupLeagueCreatePopup>() != null &&
						createObj.GetComponent<CupLeagueCreatePopup>().StarGetStatus >= 3 &&
					    GameManager.Instance.m_nLeagueInfoList.Count == 0 )
					{
						launchable = true;
					}
					break;
				}

				case Tutorial.Category.SELL_AND_INVENTORY:
				{
					const int SELL_INVENTORY_REQ_GAMES = 104212;
					launchable = false;
					if( gamemanager.aMatchCount >= (int)gamemanager.GV( SELL_INVENTORY_REQ_GAMES ) )
					{
						int ccount = gamemanager.myAllPlayerCardMap.Count;
						launchable = ccount >= 10;
					}
					break;
				}

				case Tutorial.Category.GOTO_TRANSFER_MARKET:		// 선수이적 시장 튜토리얼
				{
					launchable = false;
					if( GameManager.Instance.m_cEasyModeClearInfoList.Count >= 3 )
					{
						launchable = true;
					}
					break;
				}

				case Tutorial.Category.FIRST_DRAW_LOSE:		// 패 or 무승부 선수 영입 튜토리얼
				{
					launchable = false;
					// A loss or draw (own score not above the enemy's) while MANAGEMENT is not
					// completed (property 0 or above).
					if( gamemanager.myTeamScore.v <= gamemanager.enemyTeamScore.v &&
						this.GetProperty( Tutorial.Category.MANAGEMENT ) >= 0 )
					{
						launchable = true;
					}
					break;
				}

				case Tutorial.Category.GOTO_TUTORIAL_FINAL_COMMENT:	// 튜토리얼 완료 코멘트 튜토리얼
				{
					launchable = false;
					// Only after GOTO_TRANSFER_MARKET is completed.
					if( this.GetProperty( Tutorial.Category.GOTO_TRANSFER_MARKET ) == -1 )
					{
						launchable = true;
					}
					break;
				}

				case Tutorial.Category.GOTO_COLLECT_30_PLAYERS:	// 소속 카드 30개 이상 모은 유저 튜토리얼
				{
					launchable = false;
					if( GameManager.Instance.myAllPlayerCardMap.Count >= 30 )
					{
						launchable = true;
					}
					break;
				}

				case Tutorial.Category.CUP_MODE_DAYLY_CUP:	// 데일리 컵 튜토리얼
				{
					launchable = false;
					if( ActCreate.Instance != null && ActCreate.Instance.IsDailyCupOpen() )
					{
						launchable = true;
					}
					break;
				}
			}
		}
		return launchable;
	}

	public void MakeAllTutorialComplete( System.Action onComplete )
	{
		// Prefs written here mark categories done locally; the in-memory values stay as they are
		// and become -1 only when the server accepts each one in SendLocalStatus.
		string fileName = GameManager.Instance.myTeamName;
		foreach( var property in mProperties ) 
		{   
			// Skips categories already completed in memory, so StartSendStatus finds the ones
			// written here along with any other negative prefs saved through SaveInfo.
			if( property.Value > -1 )
			{
				int category = (int)property.Key;
				if( 0 < category )
				{
					if( category < 28 ||
						category >= 32 )
					{
						string prefKey = string.Format( "#{0}?tutorial{1}", fileName, category );
						PlayerPrefs.SetInt( prefKey, -1 );
					}
				}
			}
		}
		StartSendStatus( onComplete );
	}

	/// <summary>
	/// Sends only the first category that is done locally (pref below 0) but still unfinished in memory. The
	/// request callback calls this method again, so the categories are sent one at a time until
	/// none is left, and then onComplete runs.
	/// </summary>
	public void StartSendStatus( System.Action onComplete )
	{
		// Stored so the request callback can pass the same action back in; it must be non-null,
		// because it is invoked directly once nothing is pending.
		this.onComplete = onComplete;

		string fileName = GameManager.Instance.myTeamName;
		bool isNeedTransit = false;
		foreach( var property in mProperties ) 
		{
			int category = (int)property.Key;
			if( 0 < category )
			{
				if( category < 28 ||
					category >= 32 )
				{
					string prefKey = string.Format( "#{0}?tutorial{1}", fileName, category );
					// A missing key reads as 0, so only categories whose pref was saved as
					// negative are picked.
					int value = PlayerPrefs.GetInt( prefKey );

					if( ( property.Value > -1 && value < 0 ) )
					{
						Debug.Log( string.Format( "Transfering Tutorial {0}: {1}", property.Key, property.Value ) );
						isNeedTransit = true;
						SendLocalStatus( property.Key, prefKey );	// 로컬 데이터 서버에 전송함
						break;
					}
				}
			}			
		}

		if( !isNeedTransit ) this.onComplete();
	}

	private void SendLocalStatus( Tutorial.Category category, string prefKey )
	{            
		// Uses the first reward entry whose tutorialNo matches the category; its dictionary key is
		// sent as the request's data key along with the mapped reward code.
		foreach( KeyValuePair<int/*dataKey*/, object> rewardObj in GameManager.Instance.tutorialRewardMap )
		{
			GameManager.TutorialReward reward = rewardObj.Value as GameManager.TutorialReward;
			if( reward.tutorialNo == (int)category )
			{
				// reward.no is cast to Tutorial.Reward before being mapped.
				Tutorial.Reward rewardItem = (Tutorial.Reward)reward.no;
				int rewardCode = GetTutorialRewardCode(rewardItem);

				NetManager.Instance.TutorialRequest( 
				                                    delegate(bool success, int value) {
														// As the pref is deleted even on failure, the next
														// StartSendStatus pass reads 0 for this category and
														// moves on instead of sending it again.
														if( success )
														    mProperties[category] = -1;
				                                        PlayerPrefs.DeleteKey( prefKey ); // 요청 결과 상관없이 일단 지운다.
				                                        StartSendStatus( onComplete );
				                                    }, 
				                                    rewardObj.Key, rewardCode);
				break;
			}

		}            
	}

	private static int GetTutorialRewardCode( Tutorial.Reward reward )
	{
		int ret = 0;
		// Rewards without a case map to 0.
		switch( reward )
		{
			case Tutorial.Reward.INTRO:
			case Tutorial.Reward.OPEN_BATTLE:
			case Tutorial.Reward.OPEN_SPECIAL:
			case Tutorial.Reward.OPEN_MINIGAME:
			case Tutorial.Reward.OPEN_GOLDENGOAL:
			case Tutorial.Reward.OPEN_SUPERCUP:			ret = 100003352;	break;
			case Tutorial.Reward.SHOP:					ret = 500001;		break;
			case Tutorial.Reward.REFRESH:				ret = 400001;		break;
			case Tutorial.Reward.STRENGTHEN1:			ret = 400005;		break;
			case Tutorial.Reward.STRENGTHEN2:			ret = 400004;		break;
			case Tutorial.Reward.POTENTIAL:				ret = 400003;		break;
			case Tutorial.Reward.STRENGTHEN3:			ret = 100000797;	break;
			case Tutorial.Reward.COMBINE2:				ret = 400010;		break;
			case Tutorial.Reward.COACH:					ret = 200000001;	break;			
		}
		return ret;
	}

	void Awake()
	{
		// Awake also runs during AddComponent when Instance creates the object, so mProperties is
		// ready before the getter returns.
		DontDestroyOnLoad( this.gameObject );
		this.mProperties = new Dictionary<Tutorial.Category, int>();
		this.ResetProperties();
	}

	void Start()
	{
		// Stops any running tutorial scene whenever SceneManager reports leaving a scene.
		SceneManager.Instance.onLeaveScene += OnLeaveScene;   
	}

	void OnDestroy()
	{
		_instance = null;
	}

	void OnLeaveScene()
	{
		if( isRunning() )
		{								 
			Tutorial.Instance.StopScene();
		}
	}
}
