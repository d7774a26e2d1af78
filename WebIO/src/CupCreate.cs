/*
 * Drives one cup button, identified by act index, difficulty level and cup index. On start it
 * looks up the act's table entry, shows the act's trophy sprite, lights up to three clear stars
 * from the player's clear records, and greys the button when bColorChange is set. Clicking a
 * locked button opens a timed tooltip. Clicking an unlocked one stores the chosen cup in
 * PlayerPrefs and CupLeagueManager, then opens the create popup set to its group and level.
 */
using UnityEngine;

public class CupCreate : MonoBehaviour {

	public GameObject CreateCupPopup;
	public UISprite CupSprite;
	public UISprite CupBackSprite;
	public int ActIndex;		//cupact에 해당하는 인덱스
	public int ActLevel = 1;	//cupact에 해당하는 난이도			easy = 1,..
	public int ActCupIndex;		//cupact에 해당하는 컵 인덱스
	public GameObject ClearObj;
	public GameObject[] CupMissionClear = new GameObject[3];
	public Animator[] CupMissionClearAnimator = new Animator[3];

	public bool bColorChange;
		
	private GameManager.CupActInfo cupActInfo;
	public UILabel[] cupName = new UILabel[2];
	public GameObject CupOpenTooltip;
	
	public string beforeCupName;
	
	/// <summary>
	/// Index 0 is the grey tint for a locked cup and index 1 the plain white tint; both are set in
	/// Start.
	/// </summary>
	private Color []CupColor = new Color[ 2 ];
	
	// Use this for initialization
	void Start () {
		
		CupColor[ 0 ] = new Color( 0.4f , 0.4f , 0.4f , 1f );
		CupColor[ 1 ] = new Color( 1f , 1f , 1f , 1f );
		
		// The act info must be loaded first, because SetCupSpriteChange reads its atlas and sprite
		// names.
		GameManager.Instance.GetCupActInfoTable( ActIndex, ActLevel, out cupActInfo );
		SetCupSpriteChange();
		
		SetMissionClear();
		ColorChange();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetCupSpriteChange()
	{
		GameObject prefab = Resource.Load< GameObject >( "Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + cupActInfo.atlas );
		UIAtlas getAtlas = prefab.GetComponent< UIAtlas >();
		
		if( getAtlas != null ) {
			CupSprite.atlas = getAtlas;
		}
		else {
			Debug.LogError( "getAtlas == null" );
		}
		
		// Unlike the end-of-act popup, which uses centercup, this button shows the act's bottomcup
		// sprite.
		CupSprite.spriteName = cupActInfo.bottomcup;
	}
	
	public void SetCupNameChange( string name )
	{
		cupName[ 0 ].text = name;
		cupName[ 1 ].text = name;
	}
	
	public void ColorChange()
	{
		// Greying also disables the press-scale effect, and the else branch does not re-enable it,
		// so clearing bColorChange later leaves the effect off.
		if( bColorChange )
		{
			CupSprite.color = CupColor[ 0 ];
			CupBackSprite.color = CupColor[ 0 ];
			GetComponent<UIButtonScale>().enabled = false;
		}
		else
		{
			CupSprite.color = CupColor[ 1 ];
			CupBackSprite.color = CupColor[ 1 ];			
		}
		
		// The background sprite follows the difficulty, and levels outside 1 to 3 keep the sprite
		// already assigned.
		if( ActLevel == 1 )
		{
			CupBackSprite.spriteName = "CupLeague_Lobby02_img_tree01";
		}
		else if( ActLevel == 2 )
		{
			CupBackSprite.spriteName = "CupLeague_Lobby02_img_tree02";
		}
		else if( ActLevel == 3 )
		{
			CupBackSprite.spriteName = "CupLeague_Lobby02_img_tree03";
		}
	}

	//컵리그 각 난이도 별 클리어한 스테이지 별개수 세팅
	public void SetMissionClear()
	{
		int clearStage;

		// Each difficulty has its own clear list, searched the same way. An empty list gives zero
		// stars, while a non-empty list with no record matching ActCupIndex leaves the stars
		// unchanged, since SetStar is not called.
		switch( ActLevel )
		{
		case 1 :
			if( GameManager.Instance.m_cEasyModeClearInfoList.Count != 0 )
			{
				for( int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; ++i )
				{
					if( GameManager.Instance.GetCupIndex( GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage ) == ActCupIndex )
					{
						// The star count is the sum of the three clear fields; for example, 1 + 0
						// + 1 gives 2 and lights the first two stars. Only the first matching
						// record counts.
						clearStage = GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
						SetStar( clearStage );
						break;
					}
				}
			}
			else
			{
				SetStar( 0 );
			}
			break;
		case 2 :
			if( GameManager.Instance.m_cNormalModeClearInfoList.Count != 0 )
			{
				for( int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; ++i )
				{
					if( GameManager.Instance.GetCupIndex( GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage ) == ActCupIndex )
					{
						clearStage = GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
						SetStar( clearStage );
						break;
					}
				}
			}
			else
			{
				SetStar( 0 );
			}
			break;
		case 3 :
			if( GameManager.Instance.m_cHardModeClearInfoList.Count != 0 )
			{
				for( int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; ++i )
				{
					if( GameManager.Instance.GetCupIndex( GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage ) == ActCupIndex )
					{
						clearStage = GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
						SetStar( clearStage );
						break;
					}
				}
			}
			else
			{
				SetStar( 0 );
			}
			break;
		}
	}

	//클리어한 스테이지 별개수 설정
	private void SetStar( int stage )
	{
		// Stars fill from the left, and a count outside 0 to 3 changes nothing.
		switch( stage )
		{
		case 0 :
			CupMissionClear[0].SetActive( false );
			CupMissionClear[1].SetActive( false );
			CupMissionClear[2].SetActive( false );
			break;
		case 1 :
			CupMissionClear[0].SetActive( true );
			CupMissionClear[1].SetActive( false );
			CupMissionClear[2].SetActive( false );
			break;
		case 2 :
			CupMissionClear[0].SetActive( true );
			CupMissionClear[1].SetActive( true );
			CupMissionClear[2].SetActive( false );
			break;
		case 3 :
			CupMissionClear[0].SetActive( true );
			CupMissionClear[1].SetActive( true );
			CupMissionClear[2].SetActive( true );
			break;
		}
	}

	private void ClickCupLeagueStageStart()
	{
		// Switches to the CupModeList scene only when league info exists; otherwise the click is
		// ignored. The scene state is set before the loading panel opens and the level loads.
		if( GameManager.Instance.m_nLeagueInfoList.Count != 0 )
		{
			SoundManager.Instance.PlaySound( 1010, 0.0f, 1.0f, false, 0.0f );
			
			GameManager.Instance.SetGameScene( GameManager.GameScene.CUP_MODE_LIST );
			SceneManager.Instance.OpenBaseLoadingPanel();
			SceneManager.Instance.LoadLevel( "CupModeList" );
		}
	}
	
	private void ClickCupLeagueStageIndex()
	{
		// Advances a running cup-mode tutorial step before handling the click, whether or not the
		// cup is locked.
		if( TutorialManager.Instance.isRunning () )
		{
			if( Tutorial.Instance.category == Tutorial.Category.CUP_MODE )
				TutorialManager.Instance.Progress ( false );
		}
			
		//locked
		if( bColorChange )
		{
			ActCreate.Instance.CupToolTopCheck();
			// The tooltip's first label is left empty, and the second names this act and
			// beforeCupName.
			CupOpenTooltip.GetComponent<ActiveCheck>().OpenPopup( string.Empty, string.Format( GameManager.Instance.GetLocalizationSystemTxt( 3106 ), cupActInfo.actname, beforeCupName ) );
		}
		else
		{
			GameManager.CupListTable cupList;

			foreach( System.Collections.Generic.KeyValuePair< int ,GameManager.CupListTable > cupListMap in GameManager.Instance.cupMap )
			{
				// Matches on cup index, difficulty and the act's group, and only the first match
				// writes the selection to PlayerPrefs and the league manager.
				if( cupListMap.Value.index == ActCupIndex && cupListMap.Value.difficulty == ActLevel && cupListMap.Value.group == cupActInfo.group )
				{
					GameManager.Instance.GetCupTable( cupListMap.Value.index, out cupList );
					
					PlayerPrefs.SetInt( GameManager.Instance.CupIndex, ActCupIndex );
					PlayerPrefs.SetInt( GameManager.Instance.CupType, cupList.group );
					PlayerPrefs.SetInt( GameManager.Instance.CupAuto, 0 );
					
					CupLeagueManager.Instance.CupLeagueLevel = cupList.difficulty;
					PlayerPrefs.SetInt( GameManager.Instance.CupStage, cupList.stage );
					break;
				}
			}
			
			CreateCupPopup.SetActive( true );
			// The group is read back from PlayerPrefs, so if no table entry matched, it is
			// whatever CupType already held. Group and level must be set before Set is called.
			CreateCupPopup.GetComponent<CupLeagueCreatePopup>().group = PlayerPrefs.GetInt( GameManager.Instance.CupType );
			CreateCupPopup.GetComponent<CupLeagueCreatePopup>().level = ActLevel;
			
			CreateCupPopup.GetComponent<CupLeagueCreatePopup>().Set();
			
		}
	}
}
