#region  Packet Library
//PacketLibary Name : Define
//Create Day        : 2011-10-23
//Update Day        : 2012-02-01
#endregion

namespace ChaGuPacketLib.Define
{
    /// <summary>
    /// Byte codes for the seven ability categories, numbered 0 through 6 with no gaps.
    /// INVALID_MAX_TYPE is 7, which equals the count, so it works as an exclusive upper bound when
    /// looping over or range-checking a type code.
    /// </summary>
    public static class AbilityType
    {
        public const byte SHOOT = 0;
        public const byte DRIBBLE = 1;
        public const byte PASS = 2;
        public const byte DEFENSE = 3;
        public const byte SPEED = 4;
        public const byte STRENGTH = 5;
        public const byte CATCH = 6;
        public const byte INVALID_MAX_TYPE = 7;
    }

    /// <summary>
    /// Int codes for special mode events. NONE is 0 and the named events run contiguously from 1 to
    /// 17, so any value outside 0 to 17 matches no constant here.
    /// </summary>
    public static class SpecialModeEventType
    {
        public const int NONE               = 0;
        public const int NUCLEUS_BOMB       = 1;
        public const int PUMPKIN_CHANGE_BALL= 2;
        public const int PUMPKIN_ROLL       = 3;
        public const int PUMPKIN_THORW      = 4;
        public const int FRANKEN_BALL       = 5;
        public const int RUGBY_BALL         = 6;
        public const int RUGBY_BREAK_FORAMTION = 7;
        public const int WARRIOR_BREAK_FORMATION = 8;
        public const int OILPUMP            = 9;
        public const int SCPRPION           = 10;
        public const int SANDSTORM          = 11;
        public const int SHIEL_BREAK        = 12;
        public const int DRUMCAN_ROLL       = 13;
        public const int ARROWBOMB          = 14;
        public const int MUMMY_THROW_BANDAGE = 15;
        public const int STARGATE_BALL_ABSORB = 16;
        public const int EMANCIPATION_OF_PHARAOH_CURSE = 17;
    }

    /// <summary>
    /// Byte-typed lower and upper limits for a team name's length, 2 and 8.
    /// </summary>
    public static class TeamNameLength
    {
        public const byte MIN = 2;
        public const byte MAX = 8;
    }

    /// <summary>
    /// The nested static classes give the mini game constants a dotted path such as
    /// MiniGame.Ability.Type.Power. This keeps them apart from the top-level AbilityType codes,
    /// which use some of the same names.
    /// </summary>
    public static class MiniGame
    {
        public static class Ability
        {
            /// <summary>
            /// Mini game ability codes 0 to 2. These do not line up with AbilityType, where SPEED
            /// is 4 and STRENGTH is 5, so a value from one set cannot be read as the other.
            /// </summary>
            public static class Type
            {
                public const byte Power = 0;
                public const byte Speed = 1;
                public const byte Strength = 2;
            }

            public const byte MAX_LEVEL = 20;       // 최대 레벨
            public const byte MAX_STAGE = 5;        // 최대 스테이지
        }
    }

    /// <summary>
    /// 튜토리얼 밸류 비트셋
    /// </summary>
    public static class SvrRewardTutorial
    {
        /// <summary>
        /// Two-state byte flag. The summary above calls the tutorial value a bit set, but only the
        /// values 0 and 1 are defined here.
        /// </summary>
        public static class CompleteFlag
        {
            public const byte NotComplete = 0;
            public const byte Complete = 1;
        }

        /// <summary>
        /// 튜토리얼 유형
        /// </summary>
        public static class Type
        {
            public const byte Base = 0;
            public const byte Shop = 1;
            public const byte ManagerFormation = 2;
        }
    }

    public static class FenretoRankingExtraInfo 
    {
        /// <summary>
        /// Three ints grouped as one struct. The same three values, emblem, open image flag and
        /// team power, are the first fields of WebResGetRankFriends.
        /// </summary>
        public struct Common { public int nEmblem; public int nOpenImageFlag; public int nTeamPower; }
    }


    /// <summary>
    /// 부스터
    /// </summary>
    public static class BoostType
    {
        /// <summary>
        /// Int booster codes from 0 to 14 with no gaps, which makes fifteen kinds in total.
        /// </summary>
        public const int DOUBLE_GOLD = 0;
        public const int DOUBLE_POTENTIAL = 1;
        public const int STAMINA_RECOVERY = 2;//체력 회복
        public const int FAST_BALL = 3;//무브 스피드 업
        public const int FLASH_MOVE = 4;
        public const int KIND_LEFEREE = 5;
        public const int AMAZING_GOLDEN_BOY = 6;
        public const int STAMINA_UP = 7;
        public const int SHOOSE_UP = 8;
        public const int DOUBLE_POINT = 9;
        public const int VICTORY_SHOOT = 10;
        public const int LAST_SPURT = 11;
        public const int FIRST_SAVER = 12;
        public const int LAST_SAVER = 13;
        public const int STUN_TACKLE = 14;
    }

    /// <summary>
    /// 아이템 팩 코드
    /// </summary>
    public static class ItemPackCode
    {
        /// <summary>
        /// Each constant is the first code of a range. For example, a pack code of 20005 lies
        /// between the uniform start, 20001, and the magic box start, 30001.
        /// </summary>
        public const int PACK_PLAYER_START_CODE = 1;
        public const int PACK_UNIFORM_START_CODE = 20001;
        public const int PACK_MAGICBOX_START_CODE = 30001;
    }

    /// <summary>
    /// First code of each card category. Most categories are spaced 100000 apart (uniform 100001,
    /// shoes 200001, mask 300001). The 5000xx currency and ticket codes sit one apart, which leaves
    /// no room for a range between them. The player and manager starts, 100000001 and 200000001,
    /// still fit in Int32, whose maximum is 2147483647.
    /// </summary>
    public static class CardCode
    {
        public const int PACK_ITEM_START_CODE = 1;           //팩의 어떠한 의미가 아닌 업체에게 받은 excel상 인덱스 번호
        public const int UNIFORM_START_CODE = 100001;
        public const int SHOES_START_CODE = 200001;
        public const int MASK_START_CODE = 300001;
        public const int FUNCTION_ITEM_START_CODE = 400001;

        public const int GOLD_START_CODE = 500001;
        public const int CASH_START_CODE = 500002;
        public const int BALL_POINT_START_CODE = 500003;
        public const int SOCIAL_POINT_START_CODE = 500004;
        public const int SPECIAL_MODE_TICKET_START_CODE = 500005;
        public const int LIVE_BATTLE_TICKET_START_CODE = 500006;                //라이브 배틀 시 참가 티켓
        public const int BOOST_START_CODE = 600001;
        public const int EXPAND_COUNT_ITEM_START_CODE = 700001;
        public const int MASK_MATERAIL_CODE = 800001;
        public const int BUFF_CODE = 900001;
        public const int PLAYER_START_CODE = 100000001;
        public const int MANAGER_START_CODE = 200000001;
    }

    /// <summary>
    /// OS 종류
    /// </summary>
    public static class OSType
    {
        public const byte ANDROID = 0;
        public const byte IOS = 1;
    }

    public static class PostType
    {
        public const byte System = 0;
        public const byte User = 1;
    }

    public static class RewardType
    {
        public const byte REWARD_STORAGE_TYPE_ITEM_STORAGE = 0;
        public const byte REWARD_STORAGE_TYPE_POST = 1;
    }

    /// <summary>
    /// Limits for friend data. MaxSize_OneFriendString is 34, the sum of the 16-character ID and
    /// the 18-character team name in its comment. A full packet of 30 friends can therefore carry
    /// up to 30 × 34 = 1020 characters of friend strings.
    /// </summary>
    public static class Friend
    {
        public const int MaxCount_OnPacket = 30;         //한 패킷에 들어가는 친구의 수 
        public const int MaxSize_OneFriendString = 34;   //친구 1명의 String (캐릭터 ID 16자 + 팀명 18자)
        public const int MAX_INGAME_FRIENDS = 50;        //최대 인게임 친구 수
        public const int MAX_INGAME_FRIENDS_REQ = 30;    //인게임 친구 이전 요청 수
    }

    /// <summary>
    /// Slot indexes 0, 1 and 2, written in hex. The order Uniform, Shoes, Mask follows the
    /// m_nUniformCard, m_nShoesCard, m_nMaskCard field order of BattlePlayTeamInfo.
    /// </summary>
    public static class EquipSlotIdx
    {
        public const byte Uniform = 0x0;
        public const byte Shoes = 0x1;
        public const byte Mask = 0x2;
    }

    public static class PubType
    {
        public const byte KAKAO = 0;
        public const byte DraveLio = 1;
    }

    #region - 미션 상수 -
    /// <summary>
    /// Progress state and reward state are separate bytes. A mission can therefore be Success while
    /// its reward is still Before, meaning the goal is reached but the reward is not yet received.
    /// </summary>
    public static class Mission
    {
        public static class State
        {
            public static class Progress
            {
                public const byte Run = 0;//진행 상태
                public const byte Success = 1;//목표 달성
                public const byte Fail = 2;
            }

            public static class Reward
            {
                public const byte Before = 0;//수령 전
                public const byte After = 1;//수령 후
            }
        }

        /// <summary>
        /// Mission type codes start at 1, not 0, and jump from Bingo (8) to StoreAchievement (20).
        /// A default byte of 0 matches no type.
        /// </summary>
        public static class Type
        {
            public const byte Daily= 1;
            public const byte Basic = 2;
            public const byte Challenge = 3;
            public const byte ClubOwner = 4;
            public const byte Rival = 5;
            public const byte Season = 6;
            public const byte OpenEvent = 7;
            public const byte Bingo = 8;
            public const byte StoreAchievement = 20;
        }

        /// <summary>
        /// Event mission types are int, unlike the byte Mission.Type above. OpenEvent is 1 here but
        /// 7 in Mission.Type, so the two sets cannot be compared directly.
        /// </summary>
        public static class EventMission
        {
            public static class Type
            {
                public const int OpenEvent = 1;
            }
        }
    }
    #endregion

    /// <summary>
    /// 결제 관련 상수
    /// </summary>
    public static class AppStoreType
    {
        /// <summary>
        /// Int store codes from 0 through 10 with no gaps.
        /// </summary>
        public const int GOOGLEPLAY = 0;
        public const int APPSTORE = 1;
        public const int TSTORE = 2;
        public const int UPLUS = 3;
        public const int OLLEH = 4;
        public const int NSTORE = 5;
        public const int QIHOO360 = 6;
        public const int CAYENNE = 7;
        public const int FET = 8;
        public const int NMPAY = 9;
        public const int ASHOP = 10;
    }

    /// <summary>
    /// 출석 타입
    /// </summary>
    public static class Attendance
    {
        /// <summary>
        /// Attendance kinds 0 to 2. The comment on WebResAttendance.m_nAttendanceCode names the
        /// same three kinds.
        /// </summary>
        public static class Type
        {
            public const byte Normal = 0;
            public const byte New = 1;
            public const byte InActive = 2;
        }
    }

    /// <summary>
    /// 플레이 포스트 리워드 상수
    /// </summary>
    public static class PlayPostReward
    {
        /// <summary>
        /// The reward item is the gold card code, 500001, granted ItemCount times (10). Because
        /// this is a const that refers to another const, the value is fixed at compile time in
        /// every assembly that uses it. A change to CardCode.GOLD_START_CODE therefore needs those
        /// assemblies rebuilt.
        /// </summary>
        public const int ItemCode = CardCode.GOLD_START_CODE;
        public const int ItemCount = 10;//디버깅될까봐 수동으로 적음
    }

    /// <summary>
    /// GoalTimeType, GoalHeadingType and GoalDistanceType each use only the bytes 0 and 1. The same
    /// byte therefore means different things depending on which of the three it is read as.
    /// </summary>
    public static class GoalTimeType
    {
        public const byte GOAL_TIME_FIRST_HALF = 0;     // 전반
        public const byte GOAL_TIME_SECOND_HALF = 1;    // 후반
    }

    public static class GoalHeadingType
    {
        public const byte KICK = 0;     // 킥
        public const byte HEADING = 1;  // 헤딩
    }

    public static class GoalDistanceType
    {
        public const byte DISTANCE_IN_PENALTY = 0;     // 페널티 내
        public const byte DISTANCE_LONG_DISTANCE = 1;    // 장거리
    }
}
