#region  Packet Library
//PacketLibary Name : PktStruct
//Create Day        : 2011-10-23
//Update Day        : 2012-07-30
#endregion

using System;
using System.Collections.Generic;
using ChaGuPacketLib.Define;

namespace ChaGuPacketLib.PktStruct
{
    [Serializable]
    public struct ACCUMULATE_CONDITION
    {
        public Int32 m_nConditionNumber;
        public Int32 m_nCurCount;
    }

    [Serializable]
    public struct ACHIEVE_CONDITION
    {
        public Byte m_nMissionType;
        public Int32 m_nMissionNumber;
        public Int32 m_nConditionNumber;
        public Int32 m_nCurCount;
        public Int32 m_nRound;
    }

    /// <summary>
    /// 출석 정보
    /// </summary>
    [Serializable]
    public struct ATTENDANCE_INFO
    {
        /// <summary>
        /// Week runs from 1 to 5 and day from 1 to 7; both start at 1, not 0.
        /// </summary>
        public Byte m_nWeek;                // 출석 한 주 ( 1 ~ 5 )
        public Byte m_nDay;                 // 출석 한 요일 ( 1 ~ 7 )
        public DateTime m_AttendanceDate;    // 출석 한 날             
    }

    [Serializable]
    public struct ATTENDANCE_INFO_28
    {
        /// <summary>
        /// The 28-day variant keeps a single day number instead of a week and weekday pair.
        /// </summary>
        public Byte m_nDay;                 // 출석 한 날     
        public DateTime m_AttendanceDate;    // 출석 한 날             
    }

    /// <summary>
    /// 유저 캐릭터 정보
    /// </summary>
    [Serializable]
    public struct BASE_LEAGUE_INFO
    {
        /// <summary>
        /// Grade and year are also used to raise the uniform piece drop rate.
        /// </summary>
        public Byte m_nGrade;                                //8.28 유니폼 조각 드랍률 상향을 위해서 필요한 파라메터 (리그 단계)
        public Byte m_nYear;                                 // 8.28 유니폼 조각 드랍률 상향을 위해서 필요한 파라메터 (년)
        public Byte m_nCurRound;                             // 리그 회차
        public MATCH_RECORD m_tMatchRecord;                  // 선수 경기 기록
    }

    [Serializable]
    public struct BGroupTeamInfo
    {
        public System.Byte m_nGrade;
        public System.String m_sPubID;
        /// <summary>
        /// Dummy team index; as the comment notes, it changes the search key only when the entry is
        /// a user who can be matched against.
        /// </summary>
        public System.Int32 m_nDummyTeamIndex;                                                                                      // 대전 가능 유저 일 경우에만 검색 기준 변경
        public System.String m_sProfileUrl;
        public System.String m_sTeamName;
        public System.Int32 m_nTeamPower;
        public System.Int32 m_nEmblem;
        /// <summary>
        /// Kept for the wire layout even though it is no longer used; removing it would shift the
        /// serialized shape.
        /// </summary>
        public System.Int32 m_nWinCount;                //R슈퍼컵 로그 기록을 위해 더이상 사용 되지 않지만 삭제가 불가본은 코드.. 어쩔수 없이 냅둔다..
        public System.Int32 m_nWinPoint;                //게임캐스트에서 요구하는 파라메터
        public System.Int32 m_nTotalGoal;               //R슈퍼컵 로그 기록을 위해 더이상 사용 되지 않지만 삭제가 불가본은 코드.. 어쩔수 없이 냅둔다..
        public System.Int32 m_nTotlaLoseGoal;           //R슈퍼컵 로그 기록을 위해 더이상 사용 되지 않지만 삭제가 불가본은 코드.. 어쩔수 없이 냅둔다..
        public System.Int32 m_nMatchCount;              //R슈퍼컵 로그 기록을 위해 더이상 사용 되지 않지만 삭제가 불가본은 코드.. 어쩔수 없이 냅둔다..
        /// <summary>
        /// Result codes are 0 for a draw, 1 for a win and 2 for a loss.
        /// </summary>
        public System.Byte m_nMyPlayFlag;               //게임캐스트 로그 기록을 위한 경기 결과 0(무), 1(승), 2(패)
        public System.Int32 m_nMyPlay_Goal;             //게임캐스트 로그 기록을 위한 나의 득점
        public System.Int32 m_nMyPlay_LoseGoal;          //게임캐스트 로그 기록을 위한 나의 실점
        public System.Byte m_nEnemyPlayFlag;            //게임캐스트 로그 기록을 위한 경기 결과 0(무), 1(승), 2(패)
        public System.Int32 m_nEnemyPlay_Goal;          //게임캐스트 로그 기록을 위한 나의 득점
        public System.Int32 m_nEnemyPlay_LoseGoal;      //게임캐스트 로그 기록을 위한 나의 실점
        public System.DateTime m_tCreateDate;           // 최초 생성일

        public System.Byte m_nVipGrade;
        public CLIENT_OPTION_INFO m_tClientOptionInfo;
    };

    [Serializable]
    public struct BGroupTeamRankInfo
    {
        public System.Int32 m_nRank;
        public System.Int32 m_nWinPoint;
        public System.Int32 m_nEmblem;
        public System.String m_sPubID;
        public System.Int32 m_nDummyTeamIndex;                         // 대전 가능 유저 일 경우에만 검색 기준 변경
        public System.String m_sProfileUrl;
        public System.String m_sTeamName;
        public CLIENT_OPTION_INFO m_tClientOptionInfo;
    };

    /// <summary>
    /// 리그 베스트 플레이어
    /// </summary>
    //[Serializable]
    public partial struct LEAGUE_BEST_PLAYER_RECORD
    {
        public System.Int32 m_nPlayerCardCode;
        public System.Int64 m_nPlayerUid;				    // 선수 UID
        public System.Int32 m_nLevel;							// 선수 레벨
        public System.Int32 m_nPotentialIndex;				// 선수 순수 잠재력 지수
        public System.Int64 m_nCumulativeExp;					// 선수 누적 경험치
        public System.Int32 m_nPotentialGrade;				// 잠재력 등급
        /// <summary>
        /// The X and Y completion times are counts of seconds, while m_nPotentialCompleteTime is
        /// the absolute moment of completion.
        /// </summary>
        public System.Int32 m_nPotentialCompleteTimeX;        // 잠재력 오픈하는데 필요한 시간(초단위)
        public System.Int32 m_nPotentialCompleteTimeY;        // 잠재력 오픈하는데 필요한 시간(초단위)
        public System.DateTime m_nPotentialCompleteTime;      // 잠재력 오픈하는데 필요한 시간(초단위)
        public System.Int32 m_nStarIndex;						// 스타 지수
        public System.Int32 m_nEvoPoint;						// 진화 포인트
        public System.Int64 m_nRewardGold;					// 리워드 골드
        public System.Int32 m_nRewardCash;					// 리워드 캐시
        public System.Int64 m_nPlayEndTime;					// 플레이 종료 시간
        public System.Int32 m_nPlayTime;						// 플레이 시간
        public Byte m_nPlayResult;						    // 플레이 결과
        public System.Int32 m_nScore;							    // 플레이 점수
        public System.Byte m_nLiveBattleType;                 // 라이브 배틀에서 사용하는 선수인지 or 리그 1vs1에서 사용하는 선수인지
        public System.Int64 m_lLeagueBestPlayerExp;           // 리그 경험치
        /// <summary>
        /// Lock flag stored as a byte; nonzero means locked.
        /// </summary>
        public System.Byte m_bLocked;                         // 잠금 상태
    };

    [Serializable]
    public struct BGroupTeamRankInfoPart
    {
        public System.String m_sPubID;
        public Int64 m_nPC_ID;
        public Int32 m_nDummyTeamIndex;
        public Int32 m_nRank;
        public Int32 m_nWinPoint;
    };

    /// <summary>
    /// 골드 구매 아이템 정보
    /// </summary>
    [Serializable]
    public struct BUY_ITEM_INFO
    {
        public PLAYER_CARD m_tPlayerCard;
        public ITEM_CARD m_tItemCard;
    }

    #region - 배틀리그 반환 타입 -
    /// <summary>
    /// 매치 히스토리 정보
    /// </summary>
    [Serializable]
    public struct BattleLeagueHistoryData
    {
        public System.Byte m_nType;
        public System.Int32 m_nDummyTeamIndex;
        /// <summary>
        /// Together with m_nType, this says which battle kind the history entry came from.
        /// </summary>
        public System.Byte m_nGroupBattleType;
        public System.DateTime m_tMatchDate;
        public System.String m_sProfileUrl;
        public System.String m_sTeamName;
        public System.Int32 m_nMyScore;
        public System.Int32 m_nEnemyScore;
        public System.Int32 m_nEmblem;
        public System.Byte m_nResultType;
        public CLIENT_OPTION_INFO m_tOptionInfo;
    };

    /// <summary>
    /// 매치 히스토리 정보
    /// </summary>
    [Serializable]
    public struct BattleLeagueHistoryPart
    {
        public System.Int64 m_nEnemyPC_ID;
        public System.Int32 m_nMyScore;
        public System.Int32 m_nEnemyScore;
        public System.Byte m_nResultType;
        public System.Byte m_nType;
        public System.Byte m_nGroupBattleType;
        public System.DateTime m_tMatchDate;
    };

    [Serializable]
    public struct BattleLeagueMemberPart
    {
        public System.Byte m_nGrade;
        public System.String m_sPubID;
        public System.Int64 m_nPC_ID;
        public System.Int32 m_nMemberNo;
        public System.Int32 m_nDummyTeamIndex;
        public System.Int32 m_nWinPoint;
        public System.Int32 m_nWinCount;
        public System.Int32 m_nTotalGoal;
        public System.Int32 m_nTotlaLoseGoal;
        public System.Int32 m_nTeamPower;
        public System.Int32 m_nMatchCount;
        public System.DateTime m_tCreateDate;   // 최초 생성일
        public System.Byte m_nMyPlayFlag;                 // 현재 경기 결과
        public System.Int32 m_nMyPlay_Goal;                // 현재 경기 득점
        public System.Int32 m_nMyPlay_LoseGoal;            // 현재 경기 실점
        public System.Byte m_nEnemyPlayFlag;         // 현재 경기 경기주 경기 결과
        public System.Int32 m_nEnemyPlay_Goal;        // 현재 경기 경기주 실점
        public System.Int32 m_nEnemyPlay_LoseGoal;    // 현재 경기 경기주 득점

        public System.Byte m_nVipGrade;
    };

    [Serializable]
    public struct BattlePlayTeamInfo
    {
        /// <summary>
        /// The card, ability and plus-ability lists are left null by default and are presumably
        /// parallel by player, so keep them the same length and order.
        /// </summary>
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.PLAYER_CARD> m_cPlayerCardList;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.PLAYER_ABILITY> m_cPlayerAbilityList;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.PLAYER_PLUS_ABILITY> m_PlayerPlusAbility;
        public ChaGuPacketLib.PktStruct.CLIENT_OPTION_INFO m_tOptionInfo;
        public System.Int32 m_nUniformCard;
        public System.Int32 m_nShoesCard;
        public System.Int32 m_nMaskCard;
        public System.Int32 m_nMaskLevel;
        public System.Int32 m_nFormationIndex;
        public System.Int32 m_nEmblem;
        //다중덱 추가
        public System.Int32 m_nSetDeckIndex;
        public System.Int32 m_nManagerSetDeckIndex;
        public System.String m_sPubID;
        public System.Int32 m_nTeamIndex;
        public System.Int32 m_nTeamPower;
        public System.Int64 m_nRepresentPlayerUniqueID;
        public System.Byte m_nType;
        public System.Byte m_nFaceBookAuth;
        public System.Int32 m_nWinPoint;
        public System.DateTime m_tConditionUpdateDate;
        public System.Collections.Generic.List<System.Int32> m_cMultiDeckSetCode;
    };

    #endregion

    /// <summary>
    /// 미션 완료 상황 체크 구조체
    /// </summary>
    [Serializable]
    public struct COMPLETE_MISSION
    {
        public Byte m_nType;                // 미션 타입
        public Int32 m_nMissionNumber;      // 미션 번호
        /// <summary>
        /// Holds a Mission.State.Progress value: 0 running, 1 success, 2 fail.
        /// </summary>
        public Byte m_nProgressState;      // 미션 완료 상황(=> 미션 상황으로 이름 수정 !)
        public Int32 m_nRound;
    }

    [Serializable]
    public struct DECK_INFO
    {
        public Byte m_DeckNo;
        public String m_DeckName;
        public Int32 m_TeamPower;
        /// <summary>
        /// Teamwork is a float, while the other deck scores are integers.
        /// </summary>
        public float m_fTeamWorkPoint;
        public Int32 m_AvgAbilityPoint;
        public Int32 m_Formation;
        public Int32 m_SetDeck;
        public Int32 m_SubSetDeck;
    }

    #region - DetailTeamInfo -
    [Serializable]
    public struct DetailTeamInfo
    {
        public string m_sPubID;
        public int m_nTeamIndex;
        public Int64 m_nRepresentPlayerUniqueID;
        public Byte m_nType;
        public Int32 m_nWinPoint;
        public BattlePlayTeamInfo m_tPlayTeamInfo;
        public DateTime m_tConditionUpdateDate;
    }
    #endregion
}
