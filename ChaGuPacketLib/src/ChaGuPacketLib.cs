/*
 * Defines plain data carriers shared across the program: a table of integer error-level constants
 * and a set of serializable value-type records for users, teams, matches, missions, mail, friends
 * and timed events. None of the types contain logic; they only group fields, and many embed others
 * by value, so USER_DATA carries EQUIP_SLOT, MINI_GAME_INFO and VIP_MILEAGE_INFO inside it, while
 * EVENT_INFO holds nothing but nested event structs. Because every record is a struct, an
 * assignment or a by-value parameter copies all of its fields, but string and List fields still
 * refer to the same objects after the copy. Defaults are zero for numbers, null for strings and
 * lists, and DateTime.MinValue for dates.
 */
using System;
using System.Collections.Generic;

//using PktDef;

namespace ChaGuPacketLib
{
	namespace WebRes
	{
		/// <summary>
		/// Severity codes held as int constants rather than an enum. Each CRITICAL_ value is its
		/// GENERAL_ counterpart plus 3 (GENERAL_NETWORK 1 pairs with CRITICAL_NETWORK 4), and HACK
		/// is the highest at 7. Because these are const, the compiler copies their values into
		/// every assembly that uses them, so changing a number here takes effect in a caller only
		/// after that caller is rebuilt.
		/// </summary>
		public static class ErrLevel
		{
			/// <summary>
			/// Zero is also the default of an unassigned int, so any level field that is never set
			/// reads as UNDEFINED.
			/// </summary>
			public const int UNDEFINED = 0;
			
			public const int GENERAL_NETWORK = 1;
			public const int GENERAL_SYSTEM = 2;
			public const int GENERAL_GAME = 3;
			
			public const int CRITICAL_NETWORK = 4;
			public const int CRITICAL_SYSTEM = 5;
			public const int CRITICAL_GAME = 6;
			
			public const int HACK = 7;
		}
	}

	namespace PktStruct
	{
		//using dcs;

		internal interface INIT_STRUCT
		{
			/// <summary>
			/// The interface is internal, so it is visible only inside this assembly. If a struct
			/// implements it and InitData is called through an INIT_STRUCT reference, the call runs
			/// on a boxed copy, and whatever it changes does not reach the original variable.
			/// </summary>
			void InitData();
		}
		
		/// <summary>
		/// [Serializable] lets runtime formatters such as BinaryFormatter write every field, public
		/// or private. With formatters that key on field names, renaming or retyping a field
		/// changes the stored form, and this holds for each struct below that carries the
		/// attribute.
		/// </summary>
		[Serializable]
		public struct GOLDENGOAL_MATCHUSERINFO
		{
			public string m_sPubID;
			public Int64 m_nPC_ID;
		    public string m_sTeamName;
		    /// <summary>
		    /// This field is a byte, so it holds 0 to 255, and unchecked arithmetic past 255 wraps
		    /// back to 0.
		    /// </summary>
		    public byte m_nDB_No;
		    public int m_nTeamPower;
		    public int m_nEmblem;
		    public string m_sProfileUrl;
		    public PktStruct.CLIENT_OPTION_INFO m_tOptionInfo;
		}
		
		/// <summary>
		/// Its first fields share names and types with GOLDENGOAL_MATCHUSERINFO, but it is a
		/// separate type with no conversion between the two, so moving data from one to the other
		/// means copying each field by hand.
		/// </summary>
		[Serializable]
		public struct GameImageInfo
		{
			public string m_sPubID;
			public Int64 m_nPC_ID;
			public string m_sTeamName;
			public string m_sProfileUrl;
			public PktStruct.CLIENT_OPTION_INFO m_tOptionInfo;
			public int m_nEmblem;
			public byte m_nVipGrade;
		}

		[Serializable]
		public struct SvrPCInfo
		{
			public string m_sPubID;
			public int m_nServerID;
			public Int64 m_nPC_ID;
			public string m_sTeamName;
			public PktStruct.CLIENT_OPTION_INFO m_tOptionInfo;
			/// <summary>
			/// A DateTime cannot be null, so a record with no login date shows DateTime.MinValue
			/// here.
			/// </summary>
			public DateTime m_tLastLoginDate;
		}

		[Serializable]
		public struct TeamPower
		{
			public string m_sPubID;
			public int m_nDummyTeamIndex;
			public int m_nTeamPower;
		}

		/// <summary>
		/// The largest record here, holding scalar counters and date stamps alongside embedded
		/// fields of type EQUIP_SLOT, BASE_LEAGUE_INFO, MINI_GAME_INFO, BUFF_INFO and
		/// VIP_MILEAGE_INFO. Every assignment copies the whole record. A field of an element taken
		/// from a List&lt;USER_DATA&gt; indexer cannot be assigned in place: the element has to be
		/// read into a variable, changed there and stored back.
		/// </summary>
		[Serializable]
		public struct USER_DATA
		{				
			public string m_sTeamName;
			public int m_nLimitCost;
			public long m_nGold;
			public int m_nCash;
			public int m_nSocialCount;
			public int m_nDayRecvSocialPoint;
			public DateTime m_tLastRecvSocialPointDate;
			public int m_nBallCount;
			public int m_nSpecialModeTicket;
			public int m_nSpecialModeTicketLimit;
			/// <summary>
			/// Its type is DateTime even though it carries the m_n prefix, so its default is
			/// DateTime.MinValue rather than 0.
			/// </summary>
			public DateTime m_nSpecialModeTicketDate;
			public int m_nLimitItemSlot;
			public int m_nLimitPlayerSlot;
			public int m_nSetDeckIndex;
			public int m_nManagerSetDeckIndex;
			public int m_nDefaultUniform;
			public int m_nTeamPower;
			public DateTime m_tLastBallPointRecvDate;
			public Int64 m_nRepresentPlayerUniqueID;
			public int m_nFormationIndex;
			public int m_nEmblem;
			/// <summary>
			/// Byte counters such as this one and the next top out at 255 and wrap to 0 on an
			/// unchecked increment past that value.
			/// </summary>
			public byte m_nBuyCostCount;
			public byte m_nRecvDailyMissionRewardCost;
			public int m_nTotalSpecialPlayCount;
			public int m_nTotSinglePlayCount;
			public int m_nTotBattlePlayCount;
			public int m_nTotCupModePlayCount;
			public int m_nTotFsMatchPlayCount;
		    public int m_nTotFsMatchWinStrakCount;
		    public int m_nConSLeagueSeasonWin;
		    public int m_nConSLeagueSeasonLose;
		    public int m_nConTotSLeagueWin;
		    public int m_nConTotSLeagueLose;
		    public int m_nConTotBLeagueWin;
		    public int m_nConTotBLeagueLose;
			
			public PktStruct.EQUIP_SLOT m_tEquipSlot;
			public BASE_LEAGUE_INFO m_tSingleLeague;
			public MINI_GAME_INFO m_tMiniGameInfo;
			public DateTime m_tCreateAccountDate;
			public DateTime m_tCreateTeamDate;
			public DateTime m_tMiniGameLastRecvRewardDate;
			public DateTime m_tFriendBtlGameLastRecvRewardDate;
			public DateTime m_tGroupBtlGameLastRecvRewardDate;
			public DateTime m_tGoldenGoalRecvRewardDate;
			public DateTime m_tSuperCupLastRecvRewardDate;
			public DateTime m_tConditionUpdateDate;
			
			public byte m_UsedDeckNo;
			public int m_nResetSingleLeagueCount;
			public int m_nSuperCupTokenCount;
			public DateTime m_tLastRecvSuperCupTokenDate;
			public BUFF_INFO m_tBuffInfo;
			public VIP_MILEAGE_INFO m_tVipInfo;
			public int m_nCombineMileage;
			
			public DateTime m_tTodayPackOpenDate;
			public int m_nTutoSelectedPlayerCard;
			/// <summary>
			/// These two flags are bytes, not bools, so any value from 0 to 255 fits; nothing in
			/// the struct limits them to 0 and 1.
			/// </summary>
			public byte m_FacebookAuthComplete;
			public byte m_facebookAuthReward;
		}

		/// <summary>
		/// The grade is a single byte, while the payment total is a long, so the sum can pass int's
		/// 2,147,483,647 ceiling without overflowing.
		/// </summary>
		[Serializable]
		public struct VIP_MILEAGE_INFO
		{
			public byte m_nVipGrade; // VIP 등급
			public int m_nVipMileage; // VIP 마일리지(통합)
			public long m_nTotalPayment; // 누적 결제 금액
			public DateTime m_tGradeEndDateTime; // 등급 유지 날짜
		}

		/// <summary>
		/// It holds only three int codes and no references, so a copy of it is fully independent of
		/// its source.
		/// </summary>
		[Serializable]
		public struct EQUIP_SLOT
		{
			public int m_nUniformCode;
			public int m_nShoesCode;
			public int m_nMaskItemCode;
		}

		[Serializable]
		public struct EVENT_RECORD
		{
			public int m_nEventType; // 이벤트 타입.
			public int m_nEventNo; // 이벤트 번호.
			public int m_nCount; // 카운트 
		}

		/// <summary>
		/// The three level fields are bytes (0 to 255), scores and counts are ints, and the kicker
		/// id is 64-bit.
		/// </summary>
		[Serializable]
		public struct MINI_GAME_INFO
		{
			public int m_nTopScore;
			
			public Int64 m_nKickerUniqueID;
			public byte m_nPowerLevel;
			public byte m_nSpeedLevel;
			public byte m_nStrengthLevel;

			public int m_nMaxCombo;
			public int m_nMaxPerfect; // 최대 퍼펙트 카운트
			public int m_nMaxStage; // 도전 스테이지
		}

		/// <summary>
		/// Three structs below embed it by value (SINGLE_TEAM_RECORD and both lobby league infos),
		/// so each of them keeps its own separate counts.
		/// </summary>
		[Serializable]
		public struct MATCH_RECORD
		{
			public int m_nWinCount; // 승리
			public int m_nDrawCount; // 무승부
			public int m_nLoseCount;
			public int m_nWinPoint;
		}

		[Serializable]
		public struct GOAL_INFO
		{
			public int m_nPlayerSlot; // 득점한 선수 포지션 슬롯
			public BaseCard m_tPlayerInfo; // 득점 선수 정보
			public byte m_nGoalTimeType; // 0:총 1:세컨드 2:서드
			public byte m_nGoalDistanceType; // 0:카운터매치 총 1:스트라이킹 2:롱샷 3:에어리얼샷 4:컨트롤링
		    public byte m_nHeadingType;
		    public byte m_nPotentialGoalType;
			public int m_nEventBallType;
		}

		[Serializable]
		public struct MATERIAL_CARD
		{
			public BaseCard m_tBaseCard;
			public byte m_nLevel;
		}

		[Serializable]
		public struct PLAYER_RECORD
		{
			public BaseCard m_tBaseCard;
			public PLAY_RECORD m_tRecord;
		}

		[Serializable]
		public struct PLAYERCARD_LOCKLIST
		{
			public long playerCardUid;
			public byte isLock;
		}

		/// <summary>
		/// The four position fields are sbyte, which is signed and ranges from -128 to 127, so
		/// offsets on either side of zero fit in one byte each; the behaviour fields that follow
		/// are unsigned bytes.
		/// </summary>
		[Serializable]
		public struct PresetPlayerDetail
		{
			public sbyte attackPosX;
			public sbyte attackPosY;
			public sbyte defensePosX;
			public sbyte defensePosY;
			public byte attackType;
			public byte passType;
			public byte shootType;
			public byte breakThroughType;
			public byte defenseType;
			public byte passTarget;
		}

		[Serializable]
		public struct SINGLE_MATCH_INFO
		{
			public int m_nTeamIdx_Home; // 홈 팀 인덱스
			public int m_nTeamIdx_Visit; // 방문 팀 인덱스
			/// <summary>
			/// Scores are stored as bytes and top out at 255, while the team indices above them are
			/// full ints.
			/// </summary>
			public byte m_nScore_Home; // 홈 팀 점수
			public byte m_nScore_Visit; // 방문 팀 점수
			public byte m_nOwnerMission; // 홈팀 입장을 기준으로한 미션 성공여부 0:실패 1:성공
			public byte m_nResultType; // 0:일반결과 1:승부차기 승리 2:승부차기 패
		}

		/// <summary>
		/// Its four fields match the first four of SINGLE_MATCH_INFO in name, type and order, yet
		/// it is a distinct type, so converting between the two means copying field by field.
		/// </summary>
		[Serializable]
		public struct SINGLE_SCHEDULE
		{
			public int m_nTeamIdx_Home; // 홈 팀 인덱스
			public int m_nTeamIdx_Visit; // 방문 팀 인덱스
			public byte m_nScore_Home; // 홈 팀 점수
			public byte m_nScore_Visit; // 방문 팀 점수
		}

		[Serializable]
		public struct SINGLE_TEAM_RECORD
		{
			public int m_nTeamIndex;
			public int m_nScore; // 승점
			public int m_nLosePoint; // 실식
			public MATCH_RECORD m_tMatchRecord; // 경기 기록
		}

		/* 슈퍼리그 시즌기록 */
		[Serializable]
		public struct SLEAGUE_HISTORY_DATA
		{
		    /// <summary>
		    /// The grade is a byte, while the win, draw, loss and rank figures below are ints.
		    /// </summary>
		    public byte m_nLeagueGrade;
			public byte m_nLeagueYear; // 슈퍼리그  년차
			public int m_nWinCount;
			public int m_nDrawCount;
			public int m_nLoseCount;
		    public int m_nRank;
		}

		[Serializable]
		public struct LobbyFriendBLeagueInfo
		{
			public MATCH_RECORD m_tMatchRecord;
		    public int m_nScore;
		    public int m_nLosePoint;
		    public int m_nTotalMatchCount;
            public DateTime m_tNextLeagueStartDate;
		}

		[Serializable]
		public struct LobbyGroupBLeagueInfo
		{
			public byte m_nGrade;
			public MATCH_RECORD m_tMatchRecord;
		    public int m_nScore;
		    public int m_nLosePoint;
		    public int m_nTotalMatchCount;
			public DateTime m_tNextLeagueStartDate;
		}

		[Serializable]
		public struct RewardRankInfo
		{
			public int m_nRank;
			public string m_sPubID;
			public int m_nWinPoint;
			public int m_nEmblem;
		}

		/* 미션 조건 */
		[Serializable]
		public struct MISSION_CONDITION
		{
			public byte m_nMissionType; // 0:개인미션 1:팀미션
			public int m_nNumber; // 카드 타입, 미션 내부 번호
			public int m_nRound; // 경기 라운드
			public int m_nConditionNumber; // 조건번호
			public int m_nCurCount; // 현재 카운트
		}

		/* 미션 보상 */
		[Serializable]
		public struct MISSION_REWARD
		{
			public byte m_nType; // 미션 타입
			public int m_nMissionNumber; // 카드 타입, 미션 내부 번호
			public int m_nRound; // 미션 ROUND
			public REWARD_ITEM m_tRewardItem1; // 보상 리스트 1
			public REWARD_ITEM m_tRewardItem2; // 보상 리스트 2
		}

		/* 미션 상태 */
		[Serializable]
		public struct MISSION_STATE
		{
			public byte m_nMissionType; // 0:개인미션 1:팀미션
			public int m_nNumber; // 카드 타입, 미션 내부 번호
			public int m_nRound; // 경기 라운드
			public byte m_nProgressState; // 0:업데이트안됨 1:진행중 2:완료요청 3:완료완료
			public byte m_nRewardState; // 0=안받음, 1=받음!
			public DateTime m_tExpireTime; // 만료시간
		}

		/// <summary>
		/// Its fields mix names with and without the m_ prefix; formatters that key on field names
		/// write each one exactly as spelled.
		/// </summary>
		[Serializable]
		public struct ONE_PURCHASE_RESULT
		{
			public string transactionId;
			public int result;
			public int m_nPresent;
			public REWARD_ITEM m_tRewardItem;
		}

		[Serializable]
		public struct TODAY_SPECIAL_INFO
		{
			public byte m_nOpenState;
			public byte m_nOpenChanceCount;
			public int m_nOpenPlayerCode;
			public DateTime m_tScoutDate;
			public DateTime m_tLastOpenDate;
		}

		[Serializable]
		public struct MASK_ITEM
		{
			public byte m_nConfirmFlag;
			public int m_nConfirmCount;
			public int m_nCode;
			public int m_nRemainCount;
		}

		[Serializable]
		public struct LUCKY_BOX_INFO
		{
			/// <summary>
			/// Both counts are bytes, so each is limited to 255.
			/// </summary>
			public byte m_nTodayOpenCount; // 한정 시간에 오픈한 횟수  --> 운영 3회 / 하루(한정시간에서)
			public byte m_nTodayResetCount; // 갱신한 횟수 2회
			public DateTime m_tLastOpenTime;
			public DateTime m_tLastResetTime;
		    public DateTime m_tLastInfoTime;
		}

		[Serializable]
		public struct TIME_BOX_INFO
		{
			public DateTime m_NextOpenDateTime; // 오픈가능한 시간
			public int m_nOpenCount; // (if 23:45로부터 1분간 open시, 23:45를 기준으로부터 expire를계산한다. 1일)		
		}

		[Serializable]
		public struct POST_DATA
		{
			/// <summary>
			/// A 64-bit number, so the post number range is not bounded by int.
			/// </summary>
			public Int64 m_nPostNo; // B우편 번호
			public string m_sPostCode;
			public byte m_nPostType; // 1:공통우편 2:등급별우편 3:팀별우편
			public PostAgentInfo m_tSender; // 발송자 정보
			public PostAgentInfo m_tReceiver; // 수신자 정보
			public ITEM_CARD m_tItemCard; // B선수카드
			public DateTime m_tExpireDate; // 만료 시간
		}


		[Serializable]
        public struct SCOUT_CARD
		{
			public int m_nCode;
			public byte m_nSlot;
			public DateTime m_tCompleteDate;
			public int m_nCost;
		}

		[Serializable]
		public struct FriendInviteInfo
		{
			public string m_sPubID;
			public DateTime m_tLastInviteTime;
		}

		/// <summary>
		/// Every copy duplicates this wide record, including the embedded PLAYER_CARD and
		/// CLIENT_OPTION_INFO fields, while its two strings keep pointing at the same string
		/// objects.
		/// </summary>
		[Serializable]
		public struct FriendInfo
		{
            public string m_sPubID;
            public DateTime m_tCreateDate;
		    public DateTime m_tSendSocialPointDate;
		    public DateTime m_tSendReturnMessageDate;
		    public DateTime m_tLastLoginDate;
		    public string m_sTeamName;
		    public int m_nTeamPower;
		    public int m_nEmblem;
		    public byte m_nSingleLeagueGrade;
		    public byte m_nBGroupLeagueGrade;
		    public int m_nBLeagueWinPoint;
		    public int m_nBLeagueWinCount;
		    public int m_nBLeagueTotalGoal;
		    public int m_nBLeagueTotalLoseGoal;
            public int m_nMiniGamePoint;
            public int m_nMiniGameMaxComobo;
            public int m_nMiniGameMaxPerfect;
            public int m_nMiniGameClearStage;
            public int m_nSpecialModeClearStage;
            public DateTime m_tUseSPModePlay;
            public PktStruct.PLAYER_CARD m_tRepresentPlayerCard;
            public int m_nRepresentAvrAbility;
            public int m_nDefaultUniformCode;
            public int m_nEquipUniformCode; // 장착 중인 특정 유니폼
            public int m_nMask;
            public byte m_nVipGrade;// VIP 등급(1 : 일반 , VIP... 8)
            public PktStruct.CLIENT_OPTION_INFO m_tOptionInfo;
            public DateTime m_tSendTicketDate;
            public int m_nActIndex;
            public byte m_nDifficulty;
		}

		[Serializable]
		public struct SendSocialPointInfo
		{
			public string m_sPubID;
			public DateTime m_tLastSendSocialPointDate;
		}

		[Serializable]
		public struct GAME_PLAY_NPC_BEST_RECORD
		{
			public int m_nCode;
			public int m_nGoalCount;
			public int m_nAssistCount;
			public int m_nSaveCount;
			public int m_nDefenseCount;
		}

		[Serializable]
		public partial struct LEAGUE_BEST_PLAYER_RECORD
		{
			/// <summary>
			/// The struct is declared partial, so its members may be split across several
			/// declarations in the same assembly. All four lists are null in a default instance
			/// until assigned, and copying the struct shares the same List objects, so adding to a
			/// copy's list also changes the original's.
			/// </summary>
			public List<PLAYER_POINT_RECORD> m_cBestPlayerRecord_Goal;
			public List<PLAYER_POINT_RECORD> m_cBestPlayerRecord_Assist;
			public List<PLAYER_POINT_RECORD> m_cBestPlayerRecord_Saving;
			public List<PLAYER_POINT_RECORD> m_cBestPlayerRecord_Defense;
		}

		[Serializable]
        public struct PLAYER_POINT_RECORD
		{
			public int m_nTeamIndex;
			public Int64 m_nUid;
			public int m_nCode;
			public int m_nCount;
		}

		public struct LIVE_BTL_RECORD
		{
			public int m_nWin;
			public int m_nLose;
			public int m_nDraw;
			public int m_nGiveup;
		}

		/// <summary>
		/// It holds five fields of the same type, one per mode named in the field, each stored by
		/// value.
		/// </summary>
		[Serializable]
		public struct EQUIP_RANDOM_ITEM
		{
			public PktStruct.PLAY_RANDOM_ITEM m_tMiniGamePlayRandItem;
			public PktStruct.PLAY_RANDOM_ITEM m_tSLeaguePlayRandItem;
			public PktStruct.PLAY_RANDOM_ITEM m_tBLeaguePlayRandItem;
			public PktStruct.PLAY_RANDOM_ITEM m_tSpecialPlayRandItem;
            public PktStruct.PLAY_RANDOM_ITEM m_tCupModePlayRandItem;
		}

		[Serializable]
        public struct TUTORIAL_INFO
		{
			public int m_nNo;
			public byte m_nRewardFlag;
		}

		[Serializable]
		public struct WORLDCUP_REWARD_HIST
		{
			/// <summary>
			/// The receive flag is a byte rather than a bool, and the struct does not restrict its
			/// value.
			/// </summary>
			public int rewardCode;
			public byte isRewardRecv;
		}

		[Serializable]
		public struct WORLDCUP_SCHEDULE
		{
			public int nationCode;
			public byte isLowGradeClear;
			public byte isNormalGradeClear;
			public byte isHighGradeClear;
			public byte result_type;
		}

		/// <summary>
		/// It has no fields of its own; it only scopes the event record types nested inside it,
		/// which are referred to as EVENT_INFO.SHOP_SALE and so on. Several of them share leading
		/// fields (OS type, event type, start and end dates), but structs cannot inherit, so code
		/// that handles them in a common way has to deal with each type separately.
		/// </summary>
		[Serializable]
		public struct EVENT_INFO
		{
			[Serializable]
			public struct CASH_ITEM_PAYMENT
			{
				// 캐시 아이템 결제 이벤트
				public byte m_nOSType;
				public int m_nEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public int m_nEventNo; // 이벤트 번호(개별 쿼리용)
				public int m_nShopIndex; // 상점인덱스
				public int m_nMaxBuyCount; // 최대 구매 가능수
				public string m_sProfileUrl; // 이미지url
			}
			[Serializable]
			public struct CASH_FIRST_PAYMENT
			{
				// 캐시 첫 결제 이벤트
				public byte m_nOSType;
				public int m_nEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public int m_nEventNo; // 이벤트 번호(개별 쿼리용)
				public int m_nMaxBuyCount; // 최대 구매 가능수
				public string m_sProfileUrl; // 이미지url
			}
			[Serializable]
			public struct SHOP_SALE
			{
				// 상점 할인 이벤트
				public byte m_nOSType;
				public int m_nEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public int m_nShopIndex; // 상점 할인 대상 인덱스
				/// <summary>
				/// A float keeps about seven significant decimal digits, so the rate is
				/// approximate. The price below is a separate int field and is not computed from
				/// the rate here.
				/// </summary>
				public float m_fDiscountRate; // 할인율
				public int m_nPrice; // 할인 가격
			}
			[Serializable]
			public struct INCREASE_GRADE_RATIO
			{
				public byte m_nTableGradeIdx;
				public int m_nAddRatio;
			}
			[Serializable]
			public struct INCREASE_CARD_RATIO
			{
				public int m_nPlayerCode;
				public int m_nAddRatio;
			}
			[Serializable]
			public struct INCREASE_POSITION_RATIO
			{
				public int m_nPositionType;
				public int m_nAddRatio;
			}
			[Serializable]
			public struct SHOP_ITEMADD
			{
				// 상점 리스트 이미지 추가
				public byte m_nOSType;
				public int m_nEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public int m_nShopIndex; // 상점
				/// <summary>
				/// This list is null in a default instance, and a copied SHOP_ITEMADD shares the
				/// same List object.
				/// </summary>
				public List<PktStruct.ITEM_CARD> m_cRewardList;
			}
			[Serializable]
			public struct EVENT_MESSAGE
			{
				// 상대전 메시지 팝업 및 알림
				public byte m_nOSType;
				public int m_nEventType;
				public int m_nSubEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public string m_sMessageString; // 내용
				public byte m_nPopUp; // 팝업open여부 open:1 / nonopen:0
				public byte m_nTitleShow; // 상대방팀명 표시 유무 0/1
				public string m_sImageUrl; // 이미지 url
				public string m_sTitle; // 문구 제목 1
				public string m_sDesc; // 세부문구 제목 1
				/// <summary>
				/// Titles and descriptions come as five fixed numbered pairs rather than a list, so
				/// a sixth pair would need new fields.
				/// </summary>
				public string m_sTitle2;
				public string m_sDesc2;
				public string m_sTitle3;
				public string m_sDesc3;
				public string m_sTitle4;
				public string m_sDesc4;
				public string m_sTitle5;
				public string m_sDesc5;
			}
			[Serializable]
			public struct OPEN_PLAYER_PACK
			{
				// 선수팩 이벤트
				public byte m_nOSType;
				public int m_nEventType;
				public int m_nSubEventType;
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;
				public int m_nEventNo;
				public int m_nCode;
				public int m_nRatio;
			}

            /// <summary>
            /// Here the sub-event type follows the dates, whereas in EVENT_MESSAGE and
            /// OPEN_PLAYER_PACK it comes before them. The bonus ratio is a float, and the level-up
            /// grade is a byte.
            /// </summary>
            [Serializable]
	        public struct BONUS
	        {
				/* 포지션&달성 */
				public byte m_nOSType;
				public int m_nEventType;
				
				public DateTime m_tStartDate;
				public DateTime m_tEndDate;			
				
				public int m_nSubEventType;
				public float m_fBonusRatio;
		        public int m_nPlayMode;
		        public byte m_nLevelUpGrade;
	        }
		}
	}
}
