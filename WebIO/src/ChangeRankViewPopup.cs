/*
 * Shows a popup that animates a rank change between two rows: row 1 is the player row and starts
 * at the previous rank, and row 0 holds the neighbouring entry. OpenPopup picks its data from
 * GameManager by open type (friend, group, mini game, golden goal or super cup). It fills each row
 * through UpdateItem and requests profile images, whose callbacks land in LoadProfileTexture, then
 * starts the RankChangeAnimation coroutine. That coroutine waits, plays the panel animation and
 * redraws the rank digits so the player row ends on the new rank. Awake must run before OpenPopup
 * because it records the base positions that OpenPopup and the digit layout reuse.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChangeRankViewPopup : MonoBehaviour {
    /// <summary>
    /// Open types select the data source in OpenPopup and are passed back to the click delegates;
    /// GOLDENGOAL also switches the score suffix text in UpdateItem.
    /// </summary>
    public const int OPEN_TYPE_FRIEND     = 0;
    public const int OPEN_TYPE_GROUP      = 1;
    public const int OPEN_TYPE_MINIGAME       = 2;
    public const int OPEN_TYPE_GOLDENGOAL = 3;
    public const int OPEN_TYPE_SUPERCUP = 4;



    //====================[확인 버튼 클릭시 호출되는 Event Delegate]====================
    public delegate void   ButtonClickEvent( int openType );
    //==========================================================================


    public GameObject     rankPanelObj;
    /// <summary>
    /// Each two-element array here is indexed by row: 0 is the non-player row and 1 the player row,
    /// as UpdateItem picks from isPlayer.
    /// </summary>
    public GameObject[]   listParentObj    = new GameObject[2];
    public UISprite[]     emblemSprite     = new UISprite[2];
    public UITexture[]    profileTexture   = new UITexture[2];
    public UILabel[]      scoreLabel       = new UILabel[2];
    public UILabel[]      teamNameLabel    = new UILabel[2];
    /// <summary>
    /// Digit sprites for the non-golden-goal layout: slots 0 to 3 hold up to four digits of row 0,
    /// and slots 4 to 7 hold the digits of row 1.
    /// </summary>
    public UISprite[]     rankNumberSprite = new UISprite[8];
    /// <summary>
    /// Only the group branch of OpenPopup writes these labels.
    /// </summary>
    public UILabel[]      rankNumberLabel  = new UILabel[2];

    /// <summary>
    /// Chooses the digit layout in UpdateRankSprites, independent of the open type; when set, Awake
    /// reads the parent position of myRankingSprites[0], so that array must not be empty.
    /// </summary>
    public bool goldengoalLeague;
    /// <summary>
    /// Digit sprites for the golden goal layout, filled least significant digit first; ranks are
    /// clamped to seven digits, so up to seven entries are indexed.
    /// </summary>
    public UISprite[] myRankingSprites;
    public UISprite[] enemyRankingSprites;

    public GameObject boastButtonObj;

   
    public UILabel           changeInfoLabel;


    /// <summary>
    /// Awake clears both delegates, so callers must assign them after Awake has run.
    /// </summary>
    public ButtonClickEvent  onClickOk;
    public ButtonClickEvent  onClickBoast;


    
    /// <summary>
    /// Created once by InstantiateEffect and reused on later openings; stays null if the prefab
    /// fails to load.
    /// </summary>
    GameObject      effectObj;

    /// <summary>
    /// Layout positions captured in Awake from the scene as placed, and used as fixed references
    /// afterwards.
    /// </summary>
    Vector3[]       basePos              = new Vector3[2] { Vector3.zero, Vector3.zero };
    Vector3         numberBasePos        = Vector3.zero;
    Vector3         numberParentBasePos  = Vector3.zero;

    int             saveMode;
    /// <summary>
    /// Kept so UpdateItem can choose the score suffix and the click handlers can report which
    /// ranking mode was shown.
    /// </summary>
    int             saveOpenType;
    /// <summary>
    /// Final rank that RankChangeAnimation draws on the player row; it stays 0 if no branch of
    /// OpenPopup fills the rows.
    /// </summary>
    int             saveMyRank;

    //====================================================================================
    // 초기화
    //====================================================================================
    void   Awake()
    {
        onClickOk    = null;
        onClickBoast = null;
        

        // Only slot 0's position is read, and it serves as the centre for both rows in
        // UpdateRankNumberPos.
        numberBasePos = rankNumberSprite[0].transform.localPosition;

        if (goldengoalLeague)
        {
            numberParentBasePos = myRankingSprites[0].transform.parent.localPosition;            
        }

        for( int i = 0; i < 2; ++i )
        {
            // These start positions are restored on every OpenPopup call.
            basePos[i] = listParentObj[i].transform.localPosition;
        }
    }


    //====================================================================================
    // 팝업 오픈
    //====================================================================================
    public void   OpenPopup( int openType )
    {
        boastButtonObj.SetActive(false);

        SoundManager.Instance.PlaySound(1000);
        SoundManager.Instance.PlaySound( 1025 );

        GameManager gameMgr   = GameManager.Instance;
        saveOpenType          = openType;
        // Reset here so that a failed guard below leaves the animation drawing rank 0.
        saveMyRank            = 0;

        if( openType == OPEN_TYPE_FRIEND )
        {           
            // The guard makes both list[rank] and list[rank-1] valid indexes; for example, rank 3
            // with 5 entries reads indexes 3 and 2, while rank 0 skips the fill.
            if( gameMgr.myFriendBattleLeagueRank > 0 &&
                gameMgr.myFriendBattleLeagueRank < gameMgr.myFriendList.Count )
            {
                var friendInfo = gameMgr.myFriendList[gameMgr.myFriendBattleLeagueRank];

                // The default texture goes in first, so the row shows it until the load callback
                // arrives, or keeps it when the profile is not public.
                profileTexture[0].mainTexture = KakaoImageManager.Instance.baseProfileTexture;

                if (friendInfo.bPublicProfileImage == true)
                {
                    // The tag "0" routes the loaded texture to row 0 in LoadProfileTexture.
                    KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadProfileTexture, "0");
                }
                UpdateItem( gameMgr.myFriendBattleLeagueRank, friendInfo.kakaoNickName, friendInfo.emblemIndex, friendInfo.friendLeagueWinPoint, false );


                

                // The player row takes the name and emblem from index rank-1, but its rank number
                // is the previous rank and its score is the player's own win point.
                friendInfo = gameMgr.myFriendList[gameMgr.myFriendBattleLeagueRank-1];

                profileTexture[1].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
                KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadProfileTexture, "1");

                UpdateItem( gameMgr.myFriendBattleLeaguePreRank, friendInfo.kakaoNickName, friendInfo.emblemIndex, gameMgr.myFriendBattleLeagueWinPoint, true );

                saveMyRank = gameMgr.myFriendBattleLeagueRank;
                // The change is the previous rank minus the new one; for example, going from 5 to
                // 3 fills the text with "2".
                changeInfoLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt(1056), (gameMgr.myFriendBattleLeaguePreRank - gameMgr.myFriendBattleLeagueRank).ToString() );
            }
        }
        else if( openType == OPEN_TYPE_GROUP )
        {
            if( gameMgr.myGroupBattleLeagueRank > 0 &&
                gameMgr.myGroupBattleLeagueRank < gameMgr.groupBattleTeamInfoList.Count )
            {
                var teamInfo = gameMgr.groupBattleTeamInfoList[gameMgr.myGroupBattleLeagueRank];

                profileTexture[0].mainTexture = KakaoImageManager.Instance.baseProfileTexture;

                if (teamInfo.bPublicProfileImage == true)
                {
                    KakaoImageManager.Instance.LoadImage(teamInfo.kakaoProfileImageURL, LoadProfileTexture, "0");
                }
                UpdateItem( gameMgr.myGroupBattleLeagueRank, teamInfo.teamName, teamInfo.emblemIndex, teamInfo.winPoint, false );

                

                teamInfo = gameMgr.groupBattleTeamInfoList[gameMgr.myGroupBattleLeagueRank-1];

                profileTexture[1].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
                KakaoImageManager.Instance.LoadImage(teamInfo.kakaoProfileImageURL, LoadProfileTexture, "1");

                UpdateItem( gameMgr.myGroupBattleLeaguePreRank, teamInfo.teamName, teamInfo.emblemIndex, gameMgr.myGroupBattleLeagueWinPoint, true );

                saveMyRank = gameMgr.myGroupBattleLeagueRank;
                changeInfoLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt(1056), (gameMgr.myGroupBattleLeaguePreRank - gameMgr.myGroupBattleLeagueRank).ToString() );


                rankNumberLabel[0].text = gameMgr.myGroupBattleLeagueRank.ToString();
                rankNumberLabel[1].text = gameMgr.myGroupBattleLeaguePreRank.ToString();
            }
        }
        else if( openType == OPEN_TYPE_MINIGAME )
        {
            if( gameMgr.myMiniGameRank > 0 &&
                gameMgr.myMiniGameRank < gameMgr.myFriendList.Count )
            {
                int     myRank    = gameMgr.myMiniGameRank;
                // Positive when the rank number went down, e.g. ex rank 7 and rank 4 give 3.
                int     changeVal = gameMgr.myMiniGameExRank - gameMgr.myMiniGameRank;
                var friendInfo    = gameMgr.myFriendList[myRank];


                profileTexture[0].mainTexture = KakaoImageManager.Instance.baseProfileTexture;

                if (friendInfo.bPublicProfileImage == true)
                {
                    KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadProfileTexture, "0");
                }

                UpdateItem( myRank, friendInfo.kakaoNickName, friendInfo.emblemIndex, friendInfo.miniGamePoint, false );


                friendInfo = gameMgr.myFriendList[myRank-1];
                profileTexture[1].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
                KakaoImageManager.Instance.LoadImage(friendInfo.kakaoProfileImageURL, LoadProfileTexture, "1");

                // The player row's score comes from the stored top score value rather than from
                // the list entry.
                UpdateItem( gameMgr.myMiniGameExRank, friendInfo.kakaoNickName, friendInfo.emblemIndex, gameMgr.MiniGameData_TopScore.v, true );

                saveMyRank = myRank;
                changeInfoLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt(1056), changeVal );
            }
        }
        else if(openType == OPEN_TYPE_GOLDENGOAL)
        {
            // Converts an absolute ranking to an index in goldenGoalTotalRankerList, which starts
            // at goldenGoalTotalRankerTop. The update is skipped unless arrayRank is at least 1,
            // so that arrayRank-1 is valid.
            int arrayRank = gameMgr.goldenGoalMyRanking - gameMgr.goldenGoalTotalRankerTop;
            if( arrayRank > 0 )
            {
            
            RankingManager.GoldengoalRanker ranker = gameMgr.goldenGoalTotalRankerList[arrayRank];

            // Row 0 starts at the entry's ranking minus one; for example, ranking 8 is drawn as 7
            // until the animation redraws it as saveMyRank+1.
            UpdateItem( ranker.ranking-1, ranker.nickName, ranker.emblemIndex, ranker.streak, false );

            profileTexture[0].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
            if(ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl))
            {
                KakaoImageManager.Instance.LoadImage(ranker.profileUrl, LoadProfileTexture, "0");
            }

            ranker = gameMgr.goldenGoalTotalRankerList[arrayRank-1];

            UpdateItem( gameMgr.goldenGoalMyExRanking, ranker.nickName, ranker.emblemIndex, ranker.streak, true );

            profileTexture[1].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
            if(ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl))
            {
                KakaoImageManager.Instance.LoadImage(ranker.profileUrl, LoadProfileTexture, "1");
            }

            saveMyRank = gameMgr.goldenGoalMyRanking;

            int changeVal = gameMgr.goldenGoalMyExRanking - gameMgr.goldenGoalMyRanking;
            changeInfoLabel.text = string.Format( GameManager.Instance.GetLocalizationSystemTxt(1056), changeVal );
            }
        }
        else if (openType == OPEN_TYPE_SUPERCUP)
        {
            int myRanking = (int)gameMgr.supercupMyRanking;

            string userId = KakaoManager.Instance.myUserId;

            // Find takes the first entry, in list order, whose ranking is above the player's; with
            // myRanking 12 and a first match at 13, row 0 starts at 12.
            RankingManager.SupercupRanker ranker = gameMgr.supercupRankerList.Find(member => member.ranking > myRanking);

            UpdateItem(ranker.ranking - 1, ranker.nickName, ranker.emblemIndex, ranker.winPoint, false);

            profileTexture[0].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
            if (ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl))
            {
                KakaoImageManager.Instance.LoadImage(ranker.profileUrl, LoadProfileTexture, "0");
            }

            // The player row is matched by the signed-in user id rather than by position in the
            // list.
            ranker = gameMgr.supercupRankerList.Find(member => member.userId == userId);

            UpdateItem((int)gameMgr.supercupMyExRanking, ranker.nickName, ranker.emblemIndex, ranker.winPoint, true);

            profileTexture[1].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
            if (ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl))
            {
                KakaoImageManager.Instance.LoadImage(ranker.profileUrl, LoadProfileTexture, "1");
            }

            saveMyRank = (int)gameMgr.supercupMyRanking;

            // Same sign as in the other modes: previous ranking minus current ranking.
            int changeVal = (int)gameMgr.supercupMyExRanking - (int)gameMgr.supercupMyRanking;
            changeInfoLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(1056), changeVal);
        }

        // The row parents are moved back to their Awake positions before the panel animation plays
        // again.
        for( int i = 0; i < 2; ++i )
        {
            listParentObj[i].transform.localPosition = basePos[i];
        }

        // The current ranks are copied into the previous-rank fields, so the next change is
        // measured from what was just shown; the golden goal and super cup previous rankings are
        // not touched here.
        GameManager.Instance.myFriendBattleLeaguePreRank = GameManager.Instance.myFriendBattleLeagueRank;
        GameManager.Instance.myGroupBattleLeaguePreRank  = GameManager.Instance.myGroupBattleLeagueRank;
        GameManager.Instance.myMiniGameExRank            = GameManager.Instance.myMiniGameRank;

        // The effect is instantiated only on the first opening, or retried if an earlier load
        // failed.
        if( effectObj == null )
        {
            InstantiateEffect();
        }
        
        // The animation is stopped before the coroutine calls Play again after its delay.
        rankPanelObj.animation.Stop( "ChangeRankViewPanel_RankPanel01" );
        StartCoroutine( "RankChangeAnimation" );
    }

    //==================================================================================================
    // 효과 인스턴스
    //==================================================================================================
    void   InstantiateEffect()
    {
        // When the prefab is missing, effectObj stays null; OpenPopup then retries on the next
        // call and the coroutine skips activating it.
        GameObject       effectRes = Resource.Load<GameObject>( "Graphic/Effect/Prefab/RankPanel_EF" );

        if( effectRes != null )
        {
            effectObj            = UnityEngine.Object.Instantiate( effectRes ) as GameObject;
            effectObj.name       = "RankPanel_EF";
            // The effect is parented under the rank panel with an identity local transform and
            // stays inactive until the coroutine enables it.
            effectObj.transform.parent         = rankPanelObj.transform;
            effectObj.transform.localScale     = Vector3.one;
            effectObj.transform.localRotation  = Quaternion.identity;
            effectObj.transform.localPosition  = Vector3.zero;
            effectObj.SetActive( false );
        }
    }

    //==================================================================================================
    // 순위 변경 애니매이션
    //==================================================================================================
    IEnumerator   RankChangeAnimation()
    {
        // Timing: the effect and panel animation start 1 second after opening, and the digits
        // switch 0.6 seconds later.
        yield return new WaitForSeconds( 1.0f );

        if( effectObj != null )
        {
            effectObj.SetActive( true );
        }

        rankPanelObj.animation.Play( "ChangeRankViewPanel_RankPanel01" );
        

        yield return new WaitForSeconds( 0.6f );

        // After the switch, the player row shows saveMyRank and the other row shows one rank below
        // it, e.g. 3 and 4.
        UpdateRankSprites( saveMyRank, true );
        UpdateRankSprites( saveMyRank + 1, false );


    }

    //==================================================================================================
    // 리스트 아이템 갱신
    //==================================================================================================
    void   UpdateItem( int rank, string playerName, int emblemIndex, int score, bool isPlayer )
    {
        // The rank digits are drawn before the row's labels and emblem.
        UpdateRankSprites( rank, isPlayer );

        int       itemIdx               = isPlayer ? 1 : 0;
        teamNameLabel[itemIdx].text     = playerName;
        // The suffix is localized text 1058 for golden goal and 1057 otherwise; for example, score
        // 15 shows as "15" followed by that text.
        scoreLabel[itemIdx].text        = score.ToString() + (saveOpenType != OPEN_TYPE_GOLDENGOAL ? GameManager.Instance.GetLocalizationSystemTxt(1057) : GameManager.Instance.GetLocalizationSystemTxt(1058));

        GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(emblemIndex);
        // When the emblem lookup returns null, the row keeps its previous emblem sprite.
        if (emblem != null)
        {
            emblemSprite[itemIdx].spriteName = string.Format("emblem_{0}", emblem.sprite_number);
        }
    }

    //===========================================================================================
    // 랭크 스프라이트 갱신
    //===========================================================================================
    void UpdateRankSprites( int rank, bool isPlayer )
    {
        if (!goldengoalLeague)
        {
            // Clamped because each row has only four digit slots; for example, 12345 is drawn as
            // 9999.
            rank = Mathf.Min(rank, 9999);

            string rankTxt = rank.ToString();
            int startIndex = isPlayer ? 4 : 0;
            for (int i = 0; i < 4; ++i)
            {
                int spriteIdx = (i + startIndex);
                if (i < rankTxt.Length)
                {
                    // Subtracting '0' turns the digit character into its value, so '7' selects
                    // sprite "02BattleLeague_Result_7".
                    string spriteName = string.Format("02BattleLeague_Result_{0}", rankTxt[i] - '0');
                    rankNumberSprite[spriteIdx].spriteName = spriteName;
                    rankNumberSprite[spriteIdx].MakePixelPerfect();
                    rankNumberSprite[spriteIdx].gameObject.SetActive(true);
                }
                else
                {
                    // Unused slots are hidden; for rank 42 on row 0, slots 2 and 3 are turned off.
                    rankNumberSprite[spriteIdx].gameObject.SetActive(false);
                }
            }
            UpdateRankNumberPos(rankNumberSprite, startIndex, rankTxt.Length);
        }
        else
        {
            // Clamped to seven digits, which is as many sprites as the loop below can index.
            rank = Mathf.Min(rank, 9999999);

            UISprite[] target = isPlayer ? myRankingSprites : enemyRankingSprites;

            // Every sprite is disabled first so a shorter number does not leave digits from an
            // earlier, longer one.
            foreach (UISprite sp in target)
            {
                sp.enabled = false;
            }

            int idx = 0;
            float numPosX = 0;
            // The do-while always draws at least one digit, so rank 0 shows "0"; digits go from
            // least significant leftward, each 40 units further left.
            do
            {
                UISprite sp = target[idx];
                sp.enabled = true;
                sp.spriteName = string.Format("02BattleLeague_Result_{0}", rank % 10);
                sp.cachedTransform.localPosition = new Vector3(-numPosX, 0);
                sp.MakePixelPerfect();
                rank /= 10;

                ++idx;

                if (rank > 0)
                {
                    numPosX += 40;
                }
            } while (rank > 0);

            // Long numbers are squeezed horizontally by digit count: 5 digits give 0.7, 6 give 0.6
            // and 7 give 0.5.
            float scale = 1f;
            if (idx > 6)
            {
                scale = 0.5f;
            }
            else if (idx > 5)
            {
                scale = 0.6f;
            }
            else if (idx > 4)
            {
                scale = 0.7f;
            }

            Vector3 pos = numberParentBasePos;
            // The parent is shifted right by half the scaled width to centre the digits; for rank
            // 1234, the digits sit from -120 to 0, numPosX is 120, and the parent moves 60 right.
            pos.x += numPosX * 0.5f * scale;

            Transform parent = target[0].transform.parent;
            parent.localPosition = pos;
            parent.localScale = new Vector3(scale, 1, 1);
        }
    }


    public void LoadProfileTexture( string param, Texture2D texture )
    {
        // Unity's overloaded equality makes this true after the object is destroyed, so image
        // callbacks that arrive late or while the popup is inactive are ignored.
        if( this == null ) return;
        if( !gameObject.activeSelf ) return;
        
        
        // The tag given to LoadImage picks the row; any other tag is ignored.
        if( param == "0" )
        {
            profileTexture[0].mainTexture = texture;
        }
        else if( param == "1" )
        {
            profileTexture[1].mainTexture = texture;
        }
    }

    //==================================================================================================
    // 랭킹 스프라이트 위치 갱신
    //==================================================================================================
    void   UpdateRankNumberPos( UISprite[] numberSprite, int startIndex, int numberLength )
    {
        // Digits are placed 34 units apart and symmetric about numberBasePos; for example, 3
        // digits sit at -34, 0 and +34, and lengths outside 1 to 4 move nothing.
        float spriteGap = 34;

        if( numberLength == 1 )
        {
            numberSprite[startIndex].transform.localPosition = numberBasePos;
        }
        else if( numberLength == 2 )
        {
            numberSprite[startIndex  ].transform.localPosition = numberBasePos - new Vector3( spriteGap * 0.5f, 0, 0 );
            numberSprite[startIndex+1].transform.localPosition = numberBasePos + new Vector3( spriteGap * 0.5f, 0, 0 );
        }
        else if( numberLength == 3 )
        {
            numberSprite[startIndex  ].transform.localPosition = numberBasePos - new Vector3( spriteGap, 0, 0 );
            numberSprite[startIndex+1].transform.localPosition = numberBasePos;
            numberSprite[startIndex+2].transform.localPosition = numberBasePos + new Vector3( spriteGap, 0, 0 );
        }
        else if( numberLength == 4 )
        {
            numberSprite[startIndex  ].transform.localPosition = numberBasePos - new Vector3( spriteGap * 1.5f, 0, 0 );
            numberSprite[startIndex+1].transform.localPosition = numberBasePos - new Vector3( spriteGap * 0.5f, 0, 0 );
            numberSprite[startIndex+2].transform.localPosition = numberBasePos + new Vector3( spriteGap * 0.5f, 0, 0 );
            numberSprite[startIndex+3].transform.localPosition = numberBasePos + new Vector3( spriteGap * 1.5f, 0, 0 );
        }
    }

    //==================================================================================================
    // 자랑하기 버튼 클릭시 호출
    //==================================================================================================
    void   ClickBoastButton()
    {
        // Both click handlers report saveOpenType, so the receiver knows which ranking mode the
        // popup showed.
        if( onClickBoast != null )
        {
            onClickBoast( saveOpenType );
        }
    }

    //==================================================================================================
    // 확인 버튼 클릭시 호출
    //==================================================================================================
    void   ClickOKButton()
    {
        if( onClickOk != null )
        {
            onClickOk( saveOpenType );
        }
    }
}
