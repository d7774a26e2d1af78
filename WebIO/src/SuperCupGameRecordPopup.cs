/*
 * Shows the super cup match history as a scrolling list of recycled rows, with a second tab for
 * rules. Awake builds six row objects once. While the record tab is open, Update turns the panel's
 * scroll distance into a first-record offset and binds the rows to the records from that offset
 * on, never past the twentieth. Profile pictures are requested by record index and kept in
 * mTextureCache, so rows rebound after scrolling reuse them. OpenPopup must size that cache before
 * rows bind, and it resets the offset so the next Update redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperCupGameRecordPopup : MonoBehaviour {
	public enum Tab{
		Record = 0,
		Rule,
	}

	public UIPanel recordPanel;
	public UIButton recordTab;
	public UISprite recordTabSprite;

	public UIPanel rulePanel;
	public UIButton ruleTab;
	public UISprite ruleTabSprite;

	public Transform recordsParent;

	Tab mCurrentTab;
	SuperCupGameRecord[] mGameRecords;

	float mBaseRecordPanelPositionY;
	int mPrevRecordOffset;
	int mCurrentRecordStartIndex;
	Texture2D[] mTextureCache;

	public Tab currentTab {
		get { return mCurrentTab; }
		// Exactly one panel is active, and the active tab's button is disabled and given the on
		// sprite so it cannot be clicked again.
		set {
			if ( value == Tab.Record ){
				recordPanel.gameObject.SetActive( true );
				recordTab.isEnabled = false;
				recordTabSprite.spriteName = "BattleLeague_main_left_tab_b_on2";

				rulePanel.gameObject.SetActive( false );
				ruleTab.isEnabled = true;
				ruleTabSprite.spriteName = "BattleLeague_main_left_tab_b_off2";
			}
			else{
				recordPanel.gameObject.SetActive( false );
				recordTab.isEnabled = true;
				recordTabSprite.spriteName = "BattleLeague_main_left_tab_b_off2";

				rulePanel.gameObject.SetActive( true );
				ruleTab.isEnabled = false;
				ruleTabSprite.spriteName = "BattleLeague_main_left_tab_b_on2";
			}

			mCurrentTab = value;
		}
	}
	//------------------------------------------------------------------------
	public void OpenPopup()
	{
		int recordLength = GameManager.Instance.supercupHistoryList.Count;

		if ( recordLength > 0 ){
			// The cache only grows, to at least one slot per history entry, and a new array starts
			// empty, so pictures are requested again.
			if ( mTextureCache == null || mTextureCache.Length < recordLength ){
				Texture2D[] tempCache = mTextureCache;
				mTextureCache = new Texture2D[recordLength];
			}
		}

		// A value of -1 never equals a computed offset, which forces the next Update to rebind the
		// rows.
		mPrevRecordOffset = -1;
		gameObject.SetActive( true );
	}
	
	public void ClosePopup()
	{
		gameObject.SetActive( false );
	}
	
	
	//------------------------------------------------------------------------
	void Awake()
	{
		mCurrentTab = Tab.Record;

		mBaseRecordPanelPositionY = recordPanel.transform.localPosition.y;
		mPrevRecordOffset = -1;

		mGameRecords = new SuperCupGameRecord[6];
		GameObject prefab = Resource.Load<GameObject>( SuperCupGameRecord.PREFAB_PATH );
		
		for ( int i = 0; i < 6; ++i ){
			GameObject go = Instantiate( prefab ) as GameObject;
			Transform cachedTransform = go.transform;
			cachedTransform.parent = recordsParent;
			cachedTransform.localScale = Vector3.one;
			cachedTransform.localRotation = Quaternion.identity;
			// The rows start stacked downward from HEIGHT-1: i=0 sits at y=105, i=1 at 0 and i=2
			// at -105.
			cachedTransform.localPosition = new Vector3( 0, ( SuperCupGameRecord.HEIGHT - 1 ) * ( 1 - i ), 0f );
			
			mGameRecords[i] = go.GetComponent<SuperCupGameRecord>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( currentTab != Tab.Record ){
			return;
		}

		List<GameManager.GameHistoryInfo> recordList = GameManager.Instance.supercupHistoryList;
		float offsetY = recordPanel.transform.localPosition.y - mBaseRecordPanelPositionY;
		// Truncation counts whole rows scrolled, so an offsetY of 250 with a HEIGHT of 106 gives
		// an offset of 2.
		int offset = (int) ( offsetY / SuperCupGameRecord.HEIGHT );

		// Scrolling past the top gives a negative offset, and an unchanged offset needs no work,
		// so both skip the rebind.
		if ( offset < 0 || offset == mPrevRecordOffset ){
			return;
		}

		mPrevRecordOffset = offset;

		Vector3 position = Vector3.zero;
		// The first bound row sits offset rows below HEIGHT-1, so an offset of 2 gives
		// -212+105=-107, and each later row moves down one more HEIGHT.
		position.y = - offset * SuperCupGameRecord.HEIGHT + SuperCupGameRecord.HEIGHT - 1;

		for ( int i = 0; i < mGameRecords.Length; ++i ){
			int recordIndex = i + offset;

			// Only the first 20 records can ever show. Slots past the end are hidden and parked at
			// the top.
			if ( recordIndex < 20 && recordIndex < recordList.Count ){
				SuperCupGameRecord gameRecord = mGameRecords[i];
				GameManager.GameHistoryInfo info = recordList[recordIndex];

				gameRecord.gameObject.SetActive( true );
				gameRecord.cachedTransform.localPosition = position;
				gameRecord.index = recordIndex;
				gameRecord.teamName = info.enemyTeamName;
				gameRecord.emblemIndex = info.emblemIndex;
				
				gameRecord.SetGameDate( info.gameDate );
				gameRecord.SetGameResult( info.offense, info.giveupResult, info.myScore, info.enemyScore );
				
				// The cache is indexed by record position, so this step depends on OpenPopup
				// having sized it to the history count.
				if ( mTextureCache[recordIndex] != null ){
					gameRecord.profileTexture.mainTexture = mTextureCache[recordIndex];
				}
				else{
					gameRecord.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;

					if ( string.IsNullOrEmpty( info.enemyProfileImageURL ) == false ){
						// The record index is sent as a string param, which OnLoadedTexture parses
						// back to store the texture and find the row.
						KakaoImageManager.Instance.LoadImage( info.enemyProfileImageURL, OnLoadedTexture, recordIndex.ToString(), true );
					}
				}

				position.y -= SuperCupGameRecord.HEIGHT;
			}
			else{
				mGameRecords[i].gameObject.SetActive( false );
				mGameRecords[i].cachedTransform.localPosition = new Vector3( 0, SuperCupGameRecord.HEIGHT - 1 );
			}
		}

		recordPanel.Refresh();
	}

	void ClickTabRecord(){
		currentTab = Tab.Record;
	}
	
	void ClickTabRule(){
		currentTab = Tab.Rule;
	}

	void OnLoadedTexture( string param, Texture2D texture )
	{
		int dataIndex = int.Parse( param );

		if ( dataIndex >= 0 ){
			mTextureCache[dataIndex] = texture;

			// The loaded index is matched against each row's current index. If that row has since
			// scrolled to another record, nothing matches and only the cache is filled.
			int recordIdx = System.Array.FindIndex( mGameRecords, record => record.index == dataIndex );

			if ( recordIdx > -1 ){
				SuperCupGameRecord gameRecord = mGameRecords[recordIdx];

				if ( gameRecord != null && gameRecord.gameObject.activeSelf ){
					gameRecord.profileTexture.mainTexture = texture;
				}
			}
		}
	}
}
