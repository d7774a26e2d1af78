/*
 * Shows the player's last-season super cup result: their own name, score, emblem, profile picture
 * and rank, up to two reward cards, and the top five rankers. OpenPopup runs the base setup and
 * then fills each part in turn. CheckRankingList must run before UpdateRankersInfo, so that an
 * empty ranking shows the player as a single rank-1 entry. The rank is drawn twice with digit
 * sprites, once centered from left to right and once starting from the lowest digit. Profile
 * pictures load asynchronously and are routed by param, which is "my" for the player and a user id
 * otherwise, and ClosePopup clears the stored textures.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SuperCupLastSeasonResultPopup : LastSeasonResultPopup {
	public UISprite[] myRankingNumberSprite = new UISprite[7]; // 7자리까지 표시가능
	/// <summary>
	/// This second digit row is filled by UpdateMyRanking with the ones digit at index 0 and higher
	/// digits after it.
	/// </summary>
	public UISprite[] myRankingNumberSprites2 = new UISprite[7];
	public Transform rewardCardParent;
	public UIDraggablePanel rankingPanel;
	public UIGrid rankingGrid;

	public Action onClickConfirmButton;

	float mDefaultPanelPosition;
	float mGridHeight;
	int mScrollOffset;

	/// <summary>
	/// This is captured in Awake before any digit moves. UpdateRankNumberPos offsets every digit
	/// from it, so it must stay the unmoved position of digit 0.
	/// </summary>
	Vector3 mRankingNumberBasePos;
	Transform mRankingNumbersParent1;
	Transform mRankingNumbersParent2;

	GoldengoalLobbyLastSeasonRankingItem[] mTopRankers;
	List<GameObject> mRewardCards = new List<GameObject>();

	//-------------------------------------------------------
	public override void OpenPopup(){
		base.OpenPopup();
		
		mDefaultPanelPosition = rankingPanel.transform.localPosition.y;
		mGridHeight = rankingGrid.cellHeight;

		UpdateMyInfo();
		UpdateRewards();
		// This must run before UpdateRankersInfo, because on an empty list it inserts the player
		// so the top list has one entry.
		CheckRankingList();
		UpdateRankersInfo();
		
		mScrollOffset = -1;
	}
	
	public void ClosePopup()
	{
		// Dropping the stored textures means a reopen requests the pictures again through
		// UpdateRankersInfo.
		foreach ( RankingManager.SupercupRanker ranker in GameManager.Instance.supercupLastSeasonRankers ){
			ranker.profileTexture = null;
		}
		
		foreach ( GoldengoalLobbyLastSeasonRankingItem item in mTopRankers ){
			item.profileTexture = null;
		}
		
		gameObject.SetActive( false );
	}
	//-------------------------------------------------------
	void Awake()
	{
		// Element 0 supplies the anchor and the parent of each digit row, and scaling that parent
		// resizes every digit in the row.
		mRankingNumberBasePos = myRankingNumberSprite[0].cachedTransform.localPosition;
		mRankingNumbersParent1 = myRankingNumberSprite[0].cachedTransform.parent;
		mRankingNumbersParent2 = myRankingNumberSprites2[0].cachedTransform.parent;
	}

	void UpdateRankersInfo()
	{
		List<RankingManager.SupercupRanker> rankers = GameManager.Instance.supercupLastSeasonRankers;

		if ( rankers.Count > 0 ){
			// At most five rankers are shown. Earlier items are destroyed first, so a reopen does
			// not stack duplicates in the grid.
			int length = Mathf.Min( rankers.Count, 5 );
			if ( mTopRankers != null ){
				foreach ( GoldengoalLobbyLastSeasonRankingItem oldItem in mTopRankers ){
					if ( oldItem != null ){
						// Unity destroys objects only at the end of the frame, so the old item is
						// detached first; otherwise the Reposition call below would still lay it
						// out.
						oldItem.transform.parent = null;
						Destroy( oldItem.gameObject );
					}
				}
			}
			mTopRankers = new GoldengoalLobbyLastSeasonRankingItem[length];

			GameObject prefab = Resource.Load<GameObject>( "Prefabs/GoldengoalBattleLobby/GoldengoalLobbyLastSeasonRankingItem" );

			for ( int i = 0; i < length; ++ i ){
				GameObject go = Instantiate( prefab ) as GameObject;
				Transform cachedTransform = go.transform;
				cachedTransform.parent = rankingGrid.transform;
				cachedTransform.localScale = Vector3.one;
				cachedTransform.localRotation = Quaternion.identity;
				cachedTransform.localPosition = Vector3.zero;

				RankingManager.SupercupRanker ranker = rankers[i];
				GoldengoalLobbyLastSeasonRankingItem rankerItem = go.GetComponent<GoldengoalLobbyLastSeasonRankingItem>();
				rankerItem.scene = GoldengoalLobbyLastSeasonRankingItem.Scene.Supercup;
				rankerItem.nickname = ranker.nickName;
				rankerItem.SetEmblem( ranker.emblemIndex );
				rankerItem.SetScore( ranker.winPoint );
				rankerItem.SetRanking( ranker.ranking );

				// A texture kept on the ranker from an earlier load is reused. Otherwise the
				// default picture is shown, and the real one is requested, keyed by user id, only
				// for public images that have a URL.
				if ( ranker.profileTexture != null ){
					rankerItem.profileTexture.mainTexture = ranker.profileTexture;
				}
				else{
					rankerItem.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
					
					if ( ranker.publicImage && string.IsNullOrEmpty( ranker.profileUrl ) == false )
					{
						KakaoImageManager.Instance.LoadImage( ranker.decodedProfileUrl, OnLoadedProfileTexture, ranker.userId, true );
					}
				}
				
				mTopRankers[i] = rankerItem;
			}
			
			// Lays out the newly parented items in grid order.
			rankingGrid.Reposition();
		}
	}

	void FetchCallback( bool success, int value, string message )
	{
		if ( success ){
		}
		
		// After a fetch, this makes sure again that the list is not empty and resets the scroll
		// offset to -1, as OpenPopup does.
		CheckRankingList();

		mScrollOffset = -1;
	}

	void CheckRankingList()
	{
		List<RankingManager.SupercupRanker> rankerList = GameManager.Instance.supercupLastSeasonRankers;

		// The fallback entry is built from the player's own data. It is added to GameManager's
		// shared list, so any later reader of supercupLastSeasonRankers sees it too.
		if ( rankerList.Count == 0 ){
			GameManager gm = GameManager.Instance;
			KakaoManager km = KakaoManager.Instance;

			RankingManager.SupercupRanker ranker = new RankingManager.SupercupRanker();
			ranker.ranking = 1;
			ranker.userId = km.myUserId;
			ranker.nickName = km.myNickName;
			ranker.score = 0;
			ranker.profileUrl = RankingManager.EncodeProfileUrl( km.myProfileUrl );
			ranker.emblemIndex = gm.myEmblem.v;
			ranker.publicImage = true;
			ranker.teamPower = gm.GetMyTeamPower();
			rankerList.Add( ranker );
		}
	}

	void UpdateMyInfo(){
		GameManager gm = GameManager.Instance;
		KakaoManager km = KakaoManager.Instance;
		
		myTeamNameLabel.text = km.myNickName;

		long myScore = gm.supercupLastSeasonScore;

		if ( myScore >= 10000 ){
			myScore /= 1000000000000L;
		}

		myScoreLabel.text = myScore.ToString();
		UpdateMyRanking( gm.supercupLastSeasonRanking );
		
		// A missing emblem table entry hides the sprite instead of setting a sprite name that does
		// not resolve.
		GameManager.Emblem emblem = gm.GetEmblemTable( gm.myEmblem.v );

		if ( emblem != null ){
			myEmblemSprite.enabled = true;
			myEmblemSprite.spriteName = string.Format( "emblem_{0}", emblem.sprite_number );
		}
		else{
			myEmblemSprite.enabled = false;
		}

		// The param "my" tells OnLoadedProfileTexture to set the player's own picture instead of
		// searching the rankers.
		KakaoImageManager.Instance.LoadImage( km.myProfileUrl, OnLoadedProfileTexture, "my", true );
	}

	void UpdateMyRanking( int myRank )
	{
		// The rank is clamped to 1..9999999 so it fits the seven sprites: 0 or a negative rank
		// shows as 1, and 12345678 shows as 9999999.
		myRank = Mathf.Max( 1, myRank );
		myRank = Mathf.Min( myRank, 9999999 );
		
		string rankText = ( myRank ).ToString();

		foreach ( UISprite sprite in myRankingNumberSprite ){
			sprite.enabled = false;
		}

		for ( int i = 0; i < 7; ++i ){
			if ( i < rankText.Length ){
				myRankingNumberSprite[i].enabled = true;
				// Subtracting '0' turns a digit char into 0-9, so rank 305 gives num3, num0 and
				// num5 from left to right.
				myRankingNumberSprite[i].spriteName = string.Format( "AllLeft_num{0}", rankText[i] - '0' );
				myRankingNumberSprite[i].MakePixelPerfect();
			}
			else{
				myRankingNumberSprite[i].enabled = false;
			}
		}

		UpdateRankNumberPos( rankText.Length );

		//----------------------------------
		foreach ( UISprite sprite in myRankingNumberSprites2 ){
			sprite.enabled = false;
		}

		int curRank = myRank;
		int count2 = 0;
		
		// The do-while always writes at least one digit and takes the digits from the lowest, so
		// 305 fills slots 0, 1 and 2 with 5, 0 and 3. The clamp above keeps count2 within the
		// seven sprites.
		do{
			UISprite sprite = myRankingNumberSprites2[count2];
			sprite.spriteName = string.Format( "Ranking_AllRight_num{0}", curRank % 10 );
			sprite.MakePixelPerfect();
			sprite.enabled = true;
			
			curRank /= 10;
			++count2;
		}while( curRank > 0 );

		//-----------------------------------
		if ( count2 > 5 ){
			mRankingNumbersParent2.localScale = new Vector3( 0.75f, 1f, 1f );
		}
		else{
			mRankingNumbersParent2.localScale = Vector3.one;
		}
	}
	
	void UpdateRankNumberPos( int numberLength )
	{
		// This is the spacing between digits. Digit k of n is placed at (k - (n-1)/2) * 44 from
		// the base, so 4 digits sit at -66, -22, 22 and 66.
		const float BASE_PIXEL = 44;
		
		if ( numberLength == 1 ){
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos;
		}
		else if ( numberLength == 2 ){
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 0.5f, 0 );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 0.5f, 0 );
		}
		else if ( numberLength == 3 ){
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL, 0 );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos;
			myRankingNumberSprite[2].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL, 0 );
		}
		else if ( numberLength == 4 ){
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 1.5f, 0f );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 0.5f, 0f );
			myRankingNumberSprite[2].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 0.5f, 0f );
			myRankingNumberSprite[3].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 1.5f, 0f );
		}
		else if ( numberLength == 5)
		{
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 2f, 0 );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL, 0 );
			myRankingNumberSprite[2].cachedTransform.localPosition = mRankingNumberBasePos;
			myRankingNumberSprite[3].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL , 0 );
			myRankingNumberSprite[4].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 2f, 0 );
		}
		else if ( numberLength == 6)
		{
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 2.5f, 0f );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 1.5f, 0f );
			myRankingNumberSprite[2].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 0.5f, 0f );
			myRankingNumberSprite[3].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 0.5f, 0f );
			myRankingNumberSprite[4].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 1.5f, 0f );
			myRankingNumberSprite[5].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 2.5f, 0f );
		}
		else if ( numberLength == 7)
		{
			myRankingNumberSprite[0].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 3f, 0 );
			myRankingNumberSprite[1].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL * 2f, 0 );
			myRankingNumberSprite[2].cachedTransform.localPosition = mRankingNumberBasePos - new Vector3( BASE_PIXEL, 0 );
			myRankingNumberSprite[3].cachedTransform.localPosition = mRankingNumberBasePos;
			myRankingNumberSprite[4].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL, 0 );
			myRankingNumberSprite[5].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 2f, 0 );
			myRankingNumberSprite[6].cachedTransform.localPosition = mRankingNumberBasePos + new Vector3( BASE_PIXEL * 3f, 0 );
		}

		// Longer ranks get a smaller scale. The centers of 4 digits span 132 units, about 106
		// after 0.8, and the centers of 7 digits span 264, about 119 after 0.45.
		float numberScale;

		if ( numberLength < 5 ){
			numberScale = 0.8f;
		}
		else if ( numberLength == 5 ){
			numberScale = 0.65f;
		}
		else if ( numberLength == 6 ){
			numberScale = 0.55f;
		}
		else{
			numberScale = 0.45f;
		}
		
		mRankingNumbersParent1.localScale = Vector3.one * numberScale;
	}

	void UpdateRewards()
	{
		List<GameManager.SeasonReward> rewards = GameManager.Instance.supercupLastSeasonRewardList;
		
		// Old cards are destroyed and the list cleared, so each open shows only the current
		// rewards.
		foreach ( GameObject oldCard in mRewardCards ){
			if ( oldCard != null ){
				Destroy( oldCard );
			}
		}
		mRewardCards.Clear();
		
		// Only the first two rewards are shown. One reward gets a centered card; with a second
		// reward, the first card moves to x=-120 and the second goes to x=120.
		if ( rewards.Count > 0 ){
			GameObject cardPrefab = Resource.Load<GameObject>( "Prefabs/ItemCardBaseObject" );
			
			GameObject go = Instantiate( cardPrefab ) as GameObject;
			Transform cacheTrans = go.transform;
			cacheTrans.parent = rewardCardParent;
			cacheTrans.localScale = Vector3.one;
			cacheTrans.localRotation = Quaternion.identity;
			cacheTrans.localPosition = Vector3.zero;
			
			ItemCardBase card = go.GetComponent<ItemCardBase>();
			card.MakeCard( rewards[0].rewardCode, rewards[0].rewardCount );
			mRewardCards.Add( go );

			if ( rewards.Count > 1 ){
				cacheTrans.localPosition = new Vector3( -120, 0 );
				
				go = Instantiate( cardPrefab ) as GameObject;
				cacheTrans = go.transform;
				cacheTrans.parent = rewardCardParent;
				cacheTrans.localScale = Vector3.one;
				cacheTrans.localRotation = Quaternion.identity;
				cacheTrans.localPosition = new Vector3( 120, 0 );
				
				card = go.GetComponent<ItemCardBase>();
				card.MakeCard( rewards[1].rewardCode, rewards[1].rewardCount );
				mRewardCards.Add( go );
			}
		}
	}

	//----------------------------------------------------------------
	void OnClickNextButton()
	{

	}

	void OnClickBoastButton()
	{

	}
	
	void OnClickConfirmButton()
	{
		if ( onClickConfirmButton != null ){
			onClickConfirmButton();
		}
	}
	//----------------------------------------------------------------
	void OnLoadedProfileTexture( string param, Texture2D texture ){
		// Unity's overloaded equality catches a destroyed popup, for loads that finish after it is
		// gone.
		if ( this == null ){
			return;
		}
		
		if ( param == "my" ){
			myProfileTexture.mainTexture = texture;
		}
		else{
			// The ranker is found by user id and given the texture, so a later UpdateRankersInfo
			// reuses it. The grid item is then matched by nickname, so two rankers with the same
			// nickname resolve to the first matching item.
			RankingManager.SupercupRanker ranker = GameManager.Instance.supercupLastSeasonRankers.Find( member => member.userId == param );
			
			if ( ranker != null ){
				ranker.profileTexture = texture;
				
				GoldengoalLobbyLastSeasonRankingItem item = System.Array.Find( mTopRankers, member => member.nickname == ranker.nickName );
				
				if ( item != null && item.gameObject.activeSelf ){
					item.profileTexture.mainTexture = texture;
				}
			}
		}
	}
}
