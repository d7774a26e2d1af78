/*
 * Serializable value structs that group related fields, with helpers that reset, compare or change
 * them. Most expose an Init, InitData or Clear method that sets starting values. Several nest one
 * another: PLAYER_CARD holds a BaseCard, REWARD_ITEM holds an ITEM_CARD, and the reward structs
 * hold REWARD_ITEMs. Their reset methods call the nested struct's own reset. Structs holding
 * Lists, arrays or dictionaries get them only from Init or Alloc, so that call must come before
 * Clear or any use of the collection, and copying such a struct copies only the reference. The
 * card and scouter timers treat default(DateTime) as "nothing running".
 */
using PacketLib;

using System;
using System.Collections.Generic;

namespace ChaGuPacketLib.PktStruct
{
    /// <summary>
    /// Limit Packet Struct ::: PLAYER_POINT
    /// </summary>
    [Serializable]
    public struct ABILITY_POINT
    {
        /// <summary>
        /// Seven byte stats. AddPoint picks them by index 0 to 6 in declaration order, and every
        /// other method here walks all seven.
        /// </summary>
        public byte m_nShoot;
        public byte m_nDribble;
        public byte m_nPass;
        public byte m_nDefense;
        public byte m_nSpeed;
        public byte m_nStrength;
        public byte m_nCatch;

        /// <summary>
        /// After this runs, EmptyData returns true.
        /// </summary>
        public void InitData()
        {
            m_nShoot = m_nDribble = m_nPass = m_nDefense = m_nSpeed = m_nStrength = m_nCatch = 0;
        }

        /// <summary>
        /// Returns false at the first non-zero stat, and true only when all seven are zero. For
        /// example, one point in m_nCatch alone makes it false.
        /// </summary>
        public bool EmptyData()
        {
            if (m_nShoot != 0)
                return false;

            if (m_nDribble != 0)
                return false;

            if (m_nPass != 0)
                return false;

            if (m_nDefense != 0)
                return false;

            if (m_nSpeed != 0)
                return false;

            if (m_nStrength != 0)
                return false;

            if (m_nCatch != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Compares the seven stats one at a time and stops at the first mismatch. Both operands
        /// are values, so neither is changed.
        /// </summary>
        public bool IsEqual(ABILITY_POINT tAbilityPoint)
        {
            if (tAbilityPoint.m_nShoot != m_nShoot)
                return false;

            if (tAbilityPoint.m_nDribble != m_nDribble)
                return false;

            if (tAbilityPoint.m_nPass != m_nPass)
                return false;

            if (tAbilityPoint.m_nDefense != m_nDefense)
                return false;

            if (tAbilityPoint.m_nSpeed != m_nSpeed)
                return false;

            if (tAbilityPoint.m_nStrength != m_nStrength)
                return false;

            if (tAbilityPoint.m_nCatch != m_nCatch)
                return false;

            return true;
        }

        /// <summary>
        /// Index mapping: 0 shoot, 1 dribble, 2 pass, 3 defense, 4 speed, 5 strength, 6 catch. Any
        /// index above 6 reaches the default branch and returns without changing anything or
        /// raising an error.
        /// </summary>
        public void AddPoint(byte nTypeIdx, byte nPoint)
        {
            switch (nTypeIdx)
            {
                case 0:
                    {
                        // Byte compound assignment. In C#'s default unchecked context, 250 + 10
                        // wraps to 4 rather than stopping at 255, and each case below behaves the
                        // same way.
                        m_nShoot += nPoint;
                        break;
                    }
                case 1:
                    {
                        m_nDribble += nPoint;
                        break;
                    }
                case 2:
                    {
                        m_nPass += nPoint;
                        break;
                    }
                case 3:
                    {
                        m_nDefense += nPoint;
                        break;
                    }
                case 4:
                    {
                        m_nSpeed += nPoint;
                        break;
                    }
                case 5:
                    {
                        m_nStrength += nPoint;
                        break;
                    }
                case 6:
                    {
                        m_nCatch += nPoint;
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Uses AddPoint with a step of one, so the same index mapping applies and an out-of-range
        /// index is ignored.
        /// </summary>
        public void IncreasePoint(byte nTypeIdx)
        {
            AddPoint(nTypeIdx, 1);
        }

        /// <summary>
        /// The bytes are promoted to int before they are added, so the sum cannot wrap. It ranges
        /// from 0 to 7 × 255 = 1785.
        /// </summary>
        public int GetTotal()
        {
            return m_nShoot + m_nDribble + m_nPass + m_nDefense + m_nSpeed + m_nStrength + m_nCatch;
        }

        /// <summary>
        /// Integer division truncates: a total of 20 gives 3, not 3.33.
        /// </summary>
        public int GetAvgPoint()
        {
            return GetTotal() / 6; //! 패시브를 제외하고 있으므로 6으로 나눔
        }

        /// <summary>
        /// One line listing the stats in index order, shoot through catch, each with a label.
        /// </summary>
        public string ToAbilityString()
        {
            return string.Format("shoot:{0}, dribble:{1}, pass:{2}, defense:{3}, speed:{4}, stength:{5}, catch:{6}",
                m_nShoot, m_nDribble, m_nPass, m_nDefense, m_nSpeed, m_nStrength, m_nCatch);
        }

    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_BaseCard
    /// </summary>
    [Serializable]
    public struct BaseCard
    {
        /// <summary>
        /// A card matches another only when both the unique ID and the code are equal, as IsEqual
        /// checks.
        /// </summary>
        public long m_nUniqueID;
        public int m_nCode;

        public void InitData()
        {
            m_nUniqueID = 0;
            m_nCode = 0;
        }

        public bool IsEqual(BaseCard tBaseCard)
        {
            if (m_nUniqueID != tBaseCard.m_nUniqueID)
                return false;

            if (m_nCode != tBaseCard.m_nCode)
                return false;

            return true;
        }
    }

    [Serializable]
    public struct BINGO_INFO
    {
        public byte m_BingoIdx;
        public int m_MissionNo;
        public string m_MissionName;
        public byte m_Grade;
        public int m_Count;

        /// <summary>
        /// Resets only m_BingoIdx. Mission number, name, grade and count keep whatever values they
        /// held.
        /// </summary>
        public void Init()
        {
            m_BingoIdx = 0;
        }
    }

    [Serializable]
    public struct BINGO_MISSION_INFO
    {
        public int m_MissionNo;   // 미션 번호(PK)
        public int m_CurrCount;   // 달성횟수
        public byte m_IsReward;   // 보상수령 여부

        public void Init()
        {
            
        }
    }

    [Serializable]
    public struct BUFF_INFO
    {
        public int m_nGoldItemCode;
        public int m_nChaguBallItemCode;
        public DateTime m_tGoldStartDate;
        public DateTime m_tChaguBallStartDate;
        // 보상받는 날엔 응모권 지급하지 않기 위해 보상 받은 날을 저장
        public DateTime m_tGoldRecvDate;
        public DateTime m_tChaguBallRecvDate;


        /// <summary>
        /// These four dates start at one fixed early date set here. The PLAYER_CARD and
        /// SCOUTER_INFO timers below use default(DateTime) as their unset value instead.
        /// </summary>
        public void Init()
        {
            m_nGoldItemCode = m_nChaguBallItemCode = 0;
            m_tGoldStartDate = m_tChaguBallStartDate = m_tGoldRecvDate = m_tChaguBallRecvDate = new DateTime(1900, 1, 1);
        }
    }

    [Serializable]
    public struct CLIENT_OPTION_INFO
    {
        public int m_nRecvGameMsgFlag;
        public int m_nRecvBoastMsgFlag;
        public int m_nOpenImageFlag;
        public byte m_nMaskVisible;     // 1:보이기 0:감추기
        public byte m_nVipVisible;      // 1:보이기 0:감추기

        public byte m_nAutoUseSpeedItem; // 자동으로 속도 아이템 사용 여부

        public byte m_nAttackTactic;        // 공격전술 추가
        public byte m_nDefenceTactic;       // 수비전술 추가
        public byte m_nShootTactic;         // 슈팅전술 추가
        public byte m_nPassTactic;          // 패스전술 추가
        public byte m_nBreakthroughTactic;  // 돌파전술 추가

        public int m_nGroupBtlAtkDefType;  // 그룹전 공격수비 타입

        /// <summary>
        /// The three int flags all take nFlag, and every other field gets a fixed start value. On
        /// C# versions before 11, a struct constructor must assign every field, so a new field
        /// needs a line here too.
        /// </summary>
        public CLIENT_OPTION_INFO(int nFlag)
        {
            m_nRecvGameMsgFlag = m_nRecvBoastMsgFlag = m_nOpenImageFlag = nFlag;
            m_nMaskVisible = 1; // default visible
            m_nVipVisible = 1; // default visible
            m_nAutoUseSpeedItem = 0; // default off

            m_nAttackTactic = 0;        // 공격전술           공격:0          수비:1
            m_nDefenceTactic = 0;       // 수비전술           수비타입:0      협력수비:1
            m_nShootTactic = 0;         // 슈팅전술           슈팅:0          파워슈팅:1
            m_nPassTactic = 0;          // 패스전술           패스:0          개인플레이:1
            m_nBreakthroughTactic = 0;  // 돌파전술           드리블:0        감아돌리기:1

            m_nGroupBtlAtkDefType = 0;  // 그룹전 공격대형은 공격VS공격, 수비대형은 공격VS수비
        }

    }

    [Serializable]
    public struct CUPMODE_ACT_INFO
    {
        public int m_nIndex;            // 기본 인덱스
        public byte m_nType;            // 완료 타입 (1:컵대회)
        public byte m_nInfo;            // 타입별 내부 정보 (1:컵대회 => cup)

        public void Clear()
        {
            m_nIndex = 0;
            m_nType = 0;
            m_nInfo = 0;
        }
    }

    [Serializable]
    public struct CUPMODE_CLEAR_INFO
    {
        public byte m_nCup;
        public byte m_nDifficulty;
        public int m_nStage;
        public byte m_nClear_1;
        public byte m_nClear_2;
        public byte m_nClear_3;

        public void Clear()
        {
            m_nCup = m_nDifficulty = 0;
            m_nStage = 0;
            m_nClear_1 = m_nClear_2 = m_nClear_3 = 0;
        }
    }

    [Serializable]
    public struct CUPMODE_GAME_SPECIFICS
    {
        public int m_nHattrick;
        public int m_nLosePoint;
        public int m_nGoalGap;
        public int m_nHeading;
        public int m_nTackle;
        public int m_nPressure;
        public int m_nGoal;
        public int m_nPass;
        public int m_nBreakthrough;
        public int m_nPenaltyAreaGoal;

        public void Clear()
        {
            m_nHattrick = 0;
            m_nLosePoint = 0;
            m_nGoalGap = 0;
            m_nHeading = 0;
            m_nTackle = 0;
            m_nPressure = 0;
            m_nGoal = 0;
            m_nPass = 0;
            m_nBreakthrough = 0;
            m_nPenaltyAreaGoal = 0;
        }
    }

    [Serializable]
    public struct CUPMODE_LEAGUE_INFO
    {
        public byte m_nTeamOrder;
        public int m_nTeamIndex;
        public int[] m_nScore;
        public byte m_nRound;

        /// <summary>
        /// Allocates the four-slot score array. On a default-constructed struct, m_nScore is null
        /// until this runs.
        /// </summary>
        public void Init()
        {
            m_nTeamOrder = 0;
            m_nTeamIndex = 0;
            m_nScore = new int[4];
            m_nRound = 0;
        }

        /// <summary>
        /// Zeroes the existing array in place and keeps its length. Init must run first: with a
        /// null m_nScore, reading m_nScore.Length throws NullReferenceException.
        /// </summary>
        public void Clear()
        {
            m_nTeamOrder = 0;
            m_nTeamIndex = 0;
            Array.Clear(m_nScore, 0, m_nScore.Length);
            m_nRound = 0;
        }
    }

    [Serializable]
    public struct CUPMODE_SCHEDULE
    {
        public int m_nActIndex;
        public int m_nCupIndex;
        public byte m_nCup;
        public byte m_nMode;
        public byte m_nDifficulty;
        public int m_nStage;
        public byte m_nRound;
        public byte m_nReplayCnt;
        public DateTime m_tStartTime;
        public DateTime m_tEndTime;
        public byte m_nMission1;
        public byte m_nMission2;
        public byte m_nMission3;

        /// <summary>
        /// Resets every field except m_nCup and m_tStartTime, which keep their values. m_tEndTime
        /// goes to default(DateTime).
        /// </summary>
        public void Clear()
        {
            m_nActIndex = m_nCupIndex = 0;
            m_nMode = m_nDifficulty = 0;
            m_nStage = 0;
            m_nRound = m_nReplayCnt = 0;
            m_nMission1 = m_nMission2 = m_nMission3 = 0;
            m_tEndTime = new DateTime();
        }
    }

    // 그룹전에 등록한 선수 정보
    [Serializable]
    public struct DECK_PLAYER_INFO
    {
        public byte m_DeckNo;   // 덱번호
        public List<PLAYER_CARD> m_PlayerList;
        public long m_RepresentPlayerUniqueID;

        /// <summary>
        /// m_PlayerList is null until this runs. The struct holds only a reference to the list, so
        /// copies of the struct share one list, and an add through any copy shows in all of them.
        /// </summary>
        public void Init()
        {
            m_DeckNo = 0;
            m_PlayerList = new List<PLAYER_CARD>();
            m_RepresentPlayerUniqueID = 0;
        }
    }
    
    [Serializable]
    public struct GOLDENGOAL_INFO
    {
        public int weeklyNo { get; set; }
        public int playNo { get; set; }
        public int stageNo { get; set; }
        public int winningStreak { get; set; }
        public float playTime { get; set; }
        public byte playState { get; set; }
        public int retryCount { get; set; }
        public List<ITEM_CARD> rewardList { get; set; }
        public List<ITEM_CARD> m_cListBoostItem { get; set; }
        public List<ITEM_CARD> m_cListBonusBoost { get; set; }
        public int multiDeckEffectFreeNormalRetry { get; set; }
        public int multiDeckEffectFreePlusRetry { get; set; }
        public int missionIndex { get; set; }
        public Dictionary<int, float> missionCompleteList { get; set; }

        public int totalWinningStreak { get; set; }

        public float totalPlayTime { get; set; }

        public bool m_IsFactor { get; set; }
        public float m_fFactor { get; set; }


        /// <summary>
        /// Allocates all four collections. Every counter starts at 0 and m_fFactor starts at 1.0.
        /// m_IsFactor is left as it was.
        /// </summary>
        public void Init()
        {
            this.weeklyNo = 0;
            this.playNo = 0;
            this.stageNo = 0;
            this.winningStreak = 0;
            this.playTime = 0;
            this.totalWinningStreak = 0;
            this.totalPlayTime = 0;
            this.missionIndex = 0;
            this.playState = 0;
            this.retryCount = 0;
            this.m_fFactor = 1.0f;
            this.rewardList = new List<ITEM_CARD>();
            this.missionCompleteList = new Dictionary<int, float>();
            this.m_cListBoostItem = new List<ITEM_CARD>();
            this.m_cListBonusBoost = new List<ITEM_CARD>();
            this.multiDeckEffectFreeNormalRetry = 0;
            this.multiDeckEffectFreePlusRetry = 0;
        }

        /// <summary>
        /// Same resets as Init, except that missionIndex keeps its value and the collections are
        /// emptied in place rather than replaced. Init must have run first, because calling Clear
        /// on a null collection throws NullReferenceException. Any struct copy sharing these
        /// collections also sees them emptied.
        /// </summary>
        public void Clear()
        {
            this.weeklyNo = 0;
            this.playNo = 0;
            this.stageNo = 0;
            this.winningStreak = 0;
            this.playTime = 0;
            this.totalWinningStreak = 0;
            this.totalPlayTime = 0;
            this.playState = 0;
            this.retryCount = 0;
            this.m_fFactor = 1.0f;
            this.rewardList.Clear();
            this.missionCompleteList.Clear();
            this.m_cListBoostItem.Clear();
            this.m_cListBonusBoost.Clear();
            this.multiDeckEffectFreeNormalRetry = 0;
            this.multiDeckEffectFreePlusRetry = 0;
        }

        public int GetMissionIndex()
        {
            return this.missionIndex;
        }

        public void SetMissionIndex( int missionIndex)
        {
            this.missionIndex = missionIndex;
        }


        public float GetFactor()
        {
            return this.m_fFactor;
        }

        /// <summary>
        /// Stores the value as given, with no range check.
        /// </summary>
        public void SetFactor(float fFactor )
        {
            this.m_fFactor = fFactor;
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_ItemCard
    /// </summary>
    [Serializable]
    public struct ITEM_CARD
    {
        public int m_nCode;
        public int m_nRemainCount;

        public ITEM_CARD(int nCode, int nRemainCount)
        {
            m_nCode = nCode;
            m_nRemainCount = nRemainCount;
        }

        public void InitData()
        {
            m_nCode = 0;
            m_nRemainCount = 0;
        }
    }

    [Serializable]
    public struct MATCH_BASE_REWARD
    {
        public long m_nGold;
        public REWARD_ITEM m_cWinItem;
        public REWARD_ITEM m_cWinWithoutLosePoint;
        public REWARD_ITEM m_cWinOver3PointGap;

        /// <summary>
        /// The three rewards are fields, so InitData changes the stored values in place. If they
        /// became properties, InitData would change a returned copy and leave the stored value as
        /// it was.
        /// </summary>
        public void Init()
        {
            this.m_nGold = 0;
            this.m_cWinItem = new REWARD_ITEM();
            this.m_cWinItem.InitData();
            this.m_cWinWithoutLosePoint = new REWARD_ITEM();
            this.m_cWinWithoutLosePoint.InitData();
            this.m_cWinOver3PointGap = new REWARD_ITEM();
            this.m_cWinOver3PointGap.InitData();
        }
    }

    [Serializable]
    public struct MINIGAME_BASE_REWARD
    {
        public long m_nGold;
        public REWARD_ITEM m_cComboItem;
        public REWARD_ITEM m_cPerfectItem;
        public REWARD_ITEM m_cStageItem;

        /// <summary>
        /// Same pattern as MATCH_BASE_REWARD.Init: gold goes to 0, and each reward item is replaced
        /// and then zeroed through its field.
        /// </summary>
        public void Init()
        {
            this.m_nGold = 0;
            this.m_cComboItem = new REWARD_ITEM();
            this.m_cComboItem.InitData();
            this.m_cPerfectItem = new REWARD_ITEM();
            this.m_cPerfectItem.InitData();
            this.m_cStageItem = new REWARD_ITEM();
            this.m_cStageItem.InitData();
        }
    }

    [Serializable]
    public struct MISSION_DATA
    {
        public byte m_nType;
        public List<MISSION_STATE> m_cMissionStateList;
        public List<MISSION_CONDITION> m_cMissionConditionList;

        /// <summary>
        /// Sets the type and gives both lists fresh empty instances. Both lists are null until
        /// Alloc runs, and calling it again discards any entries they held.
        /// </summary>
        public void Alloc(byte nType)
        {
            m_nType = nType;
            m_cMissionStateList = new List<MISSION_STATE>();
            m_cMissionConditionList = new List<MISSION_CONDITION>();
        }
    }

    // 컵대회 플레이 전에 설정할 아이템
    [Serializable]
    public struct PLAY_RANDOM_ITEM
    {
        public int m_nItem1;
        public int m_nItem2;

        public void Clear()
        {
            m_nItem1 = m_nItem2 = 0;
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_PlayRecord
    /// </summary>
    [Serializable]
    public struct PLAY_RECORD : INIT_STRUCT
    {
        public int m_nPlayCount;
        public int m_nGoal;
        public int m_nAssist;
        public int m_nSaving;
        public int m_nPassCount;
        public int m_nPassSuccessCount;
        public int m_nDefenseSuccess;
        public int m_nMVP;
        public float m_fCumRating;

        public void InitData()
        {
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_PlayerAbility
    /// </summary>
    [Serializable]
    public struct PLAYER_ABILITY
    {
        public long m_nUniqueID;
        public ABILITY_POINT m_tAddAbility;

        /// <summary>
        /// Zeroes only the seven added stats. m_nUniqueID keeps its value.
        /// </summary>
        public void InitData()
        {
            m_tAddAbility.InitData();
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_PlayerCard
    /// </summary>
    [Serializable]
    public struct PLAYER_CARD
    {
        /// <summary>
        /// A nested struct field, so InitData and IsEqual reach it in place.
        /// </summary>
        public BaseCard m_tBaseCard;
        public int m_nSlot;
        public byte m_nActivePotentialIdx;
        public byte m_nCondition;
        public byte m_nLevel;
        public int m_nExp;
        public byte m_nPlusLvUpTryCount;
        public DateTime m_nPotentialCompleteTime;
        public DateTime m_nEvolutionCompleteTime;

        /// <summary>
        /// Resets the counters and the base card, but sets m_nLevel to 1 rather than 0. Both
        /// completion times are left untouched, so a running timer survives this reset.
        /// </summary>
        public void InitData()
        {
            m_nSlot = m_nExp = 0;
            m_nActivePotentialIdx = m_nCondition = m_nPlusLvUpTryCount = 0;
            m_nLevel = 1;
            m_tBaseCard.InitData();
        }

        // for playerrent.
        public void InitForRent()
        {
            // InitData must come first, because it sets the level to 1; the next line then
            // overrides it to 0. Swapping the two lines would leave the level at 1.
            InitData();
            m_nLevel = 0;
        }

        /// <summary>
        /// Checks the base card and six scalar fields in turn. The two completion times are not
        /// compared, so cards that differ only in their timers count as equal.
        /// </summary>
        public bool IsEqual(PLAYER_CARD tPlayerCard)
        {
            if (!m_tBaseCard.IsEqual(tPlayerCard.m_tBaseCard))
                return false;

            if (m_nSlot != tPlayerCard.m_nSlot)
                return false;

            if (m_nActivePotentialIdx != tPlayerCard.m_nActivePotentialIdx)
                return false;

            if (m_nCondition != tPlayerCard.m_nCondition)
                return false;

            if (m_nLevel != tPlayerCard.m_nLevel)
                return false;

            if (m_nExp != tPlayerCard.m_nExp)
                return false;

            if (m_nPlusLvUpTryCount != tPlayerCard.m_nPlusLvUpTryCount)
                return false;

            return true;
        }

        /// <summary>
        /// Any non-default time counts as in progress, whether it is past or future. An expired
        /// time still reads true until ClearGradeUpTime runs.
        /// </summary>
        public bool IsInGradeUpProcess()
        {
            return (default(DateTime) != m_nEvolutionCompleteTime);
        }

        public void ClearGradeUpTime()
        {
            m_nEvolutionCompleteTime = default(DateTime);
        }

        /// <summary>
        /// Same rule for the potential timer: it reads true for any non-default time until
        /// ClearManagerLevelUpTime resets it.
        /// </summary>
        public bool IsInManagerLevelUpProcess()
        {
            return (default(DateTime) != m_nPotentialCompleteTime);
        }

        public void ClearManagerLevelUpTime()
        {
            m_nPotentialCompleteTime = default(DateTime);
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: PLAYER_CARD_CONDITION
    /// </summary>
    [Serializable]
    public struct PLAYER_CARD_CONDITION
    {
        public long m_nUniqueID;
        public int m_nSlot;
        public byte m_nCondition;

        public void InitData()
        {
            m_nUniqueID = 0;
            m_nSlot = 0;
            m_nCondition = 0;
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: PLAYER_PLUS_ABILITY
    /// </summary>
    [Serializable]
    public struct PLAYER_PLUS_ABILITY
    {
        public long m_nUniqueID;
        public ABILITY_POINT m_tAddAbility;
        public byte m_nTryCount;

        /// <summary>
        /// Zeroes only the added stats. m_nUniqueID and m_nTryCount keep their values.
        /// </summary>
        public void InitData()
        {
            m_tAddAbility.InitData();
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_PostAgentInfo
    /// </summary>
    [Serializable]
    public struct PostAgentInfo
    {
        public string m_sPubID;
        public long m_nPC_ID;
        public string m_sTeamName;

        public PostAgentInfo(string sPubID, long nPC_ID, string sTeamName)
        {
            m_sPubID = sPubID;
            m_nPC_ID = nPC_ID;
            m_sTeamName = sTeamName;
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_RewardItem
    /// </summary>
    [Serializable]
    public struct REWARD_ITEM
    {
        public byte m_nRewardStorageType;
        public ITEM_CARD m_tItemCard;

        /// <summary>
        /// Builds the nested ITEM_CARD from the code and count in one step.
        /// </summary>
        public REWARD_ITEM(byte nStorageType, int nCode, int nRemainCount)
        {
            m_nRewardStorageType = nStorageType;
            m_tItemCard = new ITEM_CARD(nCode, nRemainCount);
        }

        /// <summary>
        /// Zeroes the storage type and, in place, the nested card.
        /// </summary>
        public void InitData()
        {
            m_nRewardStorageType = 0;
            m_tItemCard.InitData();
        }
    }

    [Serializable]
    public struct REWARD_MISSION
    {
        public byte m_nType;
        public int m_nMissionNumber;
        public int m_nRound;

        public REWARD_MISSION(byte nType, int nMissionNumber, int nRound)
        {
            m_nType = nType;
            m_nMissionNumber = nMissionNumber;
            m_nRound = nRound;
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_ScoutInfo
    /// </summary>
    [Serializable]
    public struct SCOUT_INFO
    {
        //! 확장 슬롯 만료 시간
        public DateTime m_tExpiredTime;
        //! 확장된 스카우터 갯수
        public byte m_nScouterCount;
        //! 출장 중인 스카우터 갯수
        public byte m_nScouterInChargeCount;
        //! 이미 출장을 다녀와 결과를 획득한 스카우터 갯수
        public byte m_nNormalSendCount;
        //! 출장 경험이 있는 특수 가챠 스카우터 갯수
        public byte m_nSpecialSendCount;

        /// <summary>
        /// With no argument, the scouter count starts at 1. m_nSpecialSendCount starts at 255 (the
        /// byte maximum) rather than 0, and the expiry starts at a fixed early date rather than
        /// default(DateTime).
        /// </summary>
        public void Init(byte defaultScouterCount = 1)
        {
            m_nScouterCount = defaultScouterCount;
            m_nScouterInChargeCount = m_nNormalSendCount = 0;
            m_nSpecialSendCount = 255;
            m_tExpiredTime = new DateTime(1900, 1, 1);
        }
    }

    /// <summary>
    /// Limit Packet Struct ::: LPS_ScouterInfo
    /// </summary>
    [Serializable]
    public struct SCOUTER_INFO
    {
        public byte m_nSlot;
        public byte m_nLevel;
        public DateTime m_tLevelUpCompleteDate;

        /// <summary>
        /// True whenever the completion date is not default(DateTime), even if that date has
        /// passed. ClearLevelUpTime restores the default.
        /// </summary>
        public bool IsInLevelUpProcees()
        {
            return (default(DateTime) != m_tLevelUpCompleteDate);
        }

        public void ClearLevelUpTime()
        {
            m_tLevelUpCompleteDate = default(DateTime);
        }
    }

    [Serializable]
    public struct SLEAGUE_END_REWARD
    {
        public byte m_nCheckReward;
        public long m_nGold;
        public int m_nGoalPlayer_Code;
        public int m_nAssistPlayer_Code;
        public int m_nDefensePlayer_Code;
        public int m_nSavingPlayer_Code;
        public REWARD_ITEM m_tRewardItem;

        /// <summary>
        /// Resets the flag, the gold and the four player codes. m_tRewardItem is left as it was.
        /// </summary>
        public void Init()
        {
            this.m_nCheckReward = 0;
            this.m_nGold = 0;
            this.m_nGoalPlayer_Code = this.m_nAssistPlayer_Code = this.m_nDefensePlayer_Code = this.m_nSavingPlayer_Code = 0;
        }
    }

    [Serializable]
    public struct SPECIAL_PLAY_BASE_REWARD
    {
        public long m_nGold;
        public REWARD_ITEM m_cMission1Reward;
        public REWARD_ITEM m_cMission2Reward;
        public REWARD_ITEM m_cMission3Reward;

        /// <summary>
        /// Same pattern as MATCH_BASE_REWARD.Init: gold goes to 0, and each of the three mission
        /// rewards is replaced and zeroed.
        /// </summary>
        public void Init()
        {
            this.m_nGold = 0;
            this.m_cMission1Reward = new REWARD_ITEM();
            this.m_cMission1Reward.InitData();
            this.m_cMission2Reward = new REWARD_ITEM();
            this.m_cMission2Reward.InitData();
            this.m_cMission3Reward = new REWARD_ITEM();
            this.m_cMission3Reward.InitData();
        }
    }

    /// <summary>
    /// Limit Packet Struct ::::StageClearInfo
    /// </summary>
    [Serializable]
    public struct StageClearInfo
    {
        public int m_nStageIdx;
        public byte m_nClear_1;
        public byte m_nClear_2;
        public byte m_nClear_3;
        public string m_sStatus;

        /// <summary>
        /// m_sStatus becomes an empty string rather than null, so string members can be called on
        /// it right after Init.
        /// </summary>
        public void Init()
        {
            this.m_nStageIdx = 0;
            this.m_nClear_1 = this.m_nClear_2 = this.m_nClear_3 = 0;
            this.m_sStatus = String.Empty;
        }
    }

    // 정규리그 작전 프리셋 저장 구조체
    [Serializable]
    public struct TacticPresets
    {
        public byte activePresetNo;
        public int formation; // 정규리그 포메이션
        public List<string> presetNameList;
        public List<PresetPlayerDetail> presetPlayerDetailList1;
        public List<PresetPlayerDetail> presetPlayerDetailList2;
        public List<PresetPlayerDetail> presetPlayerDetailList3;
        public List<PresetPlayerDetail> presetPlayerDetailList4;
        public List<PresetPlayerDetail> presetPlayerDetailList5;

        /// <summary>
        /// activePresetNo starts at 255 (the byte maximum) rather than a small number. The name
        /// list and all five detail lists start as empty instances.
        /// </summary>
        public void Init()
        {
            this.activePresetNo = 255;
            this.formation = 0;
            this.presetNameList = new List<string>() { };
            this.presetPlayerDetailList1 = new List<PresetPlayerDetail>();
            this.presetPlayerDetailList2 = new List<PresetPlayerDetail>();
            this.presetPlayerDetailList3 = new List<PresetPlayerDetail>();
            this.presetPlayerDetailList4 = new List<PresetPlayerDetail>();
            this.presetPlayerDetailList5 = new List<PresetPlayerDetail>();
        }
    }

    [Serializable]
    public struct TEAM_STAT_VAR
    {
        public int m_nUniformCode;
        public int m_nShoesCode;
        public int m_nMaskCode;
        public int m_nSetDeck;
        public int m_nManagerSetDeck;
        // Deck 
        //------------------------------------------------------------------------------
        public int m_nFormation; // 포메이션 0: 4,4,2, 1: 4,3,3, 2: 4, 2, 4, 3: 4,1,4,1
        public int m_nTeamPower;
        public List<int> m_MultiSetDeckList;

        /// <summary>
        /// Joins the seven int fields in declaration order. m_MultiSetDeckList is not included.
        /// </summary>
        public string DebugString()
        {
            return "m_nUniformCode = " + m_nUniformCode.ToString() +
                ", m_nShoesCode = " + m_nShoesCode.ToString() +
                ", m_nMaskCode = " + m_nMaskCode.ToString() +
                ", m_nSetDeck = " + m_nSetDeck.ToString() +
                ", m_nManagerSetDeck = " + m_nManagerSetDeck.ToString() +
                ", m_nFormation = " + m_nFormation.ToString() +
                ", m_nTeamPower = " + m_nTeamPower.ToString();
        }
    }
}
