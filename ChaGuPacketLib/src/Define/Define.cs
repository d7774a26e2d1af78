/*
 * Shared constants and small lookups for card codes, events and the single league.
 * CardType.GetCardType and ItemPackType.GetItemPackType map an int code to a byte category by
 * testing numeric ranges in order, so each code lands in exactly one category. ChaGuEvent only
 * nests int constants, with IsValidType helpers that compare a value against their group's INVALID
 * constant. League.Single supplies grade constants and a next-grade step. SINGLE_LEAGUE_INFO is a
 * mutable struct that keeps a grade, year and round and moves them forward through its methods.
 */
namespace ChaGuPacketLib.Define
{
    public static class CardType
    {
        /// <summary>
        /// The player/manager range is checked first, so the else-if chain only sees codes up to
        /// 100000000 and walks upward through exclusive upper bounds. Examples: 150000000 gives
        /// PLAYER, 200000001 gives MANAGER, 0 or any negative code gives PACK_ITEM, and anything
        /// from 900001 to 100000000 gives BUFF_ITEM.
        /// </summary>
        public static byte GetCardType(int nCardCode)
        {
            if (100000001 <= nCardCode)
            {
                if (200000001 <= nCardCode)
                {
                    return MANAGER;
                }
                return PLAYER;
            }
            else if (nCardCode < 100001)
            {
                return PACK_ITEM;
            }
            else if (nCardCode < 200001)
            {
                return UNIFORM;
            }
            else if (nCardCode < 300001)
            {
                return SHOES;
            }
            else if (nCardCode < 400001)
            {
                return MASK;
            }
            else if (nCardCode < 500001)
            {
                return FUNCTION;
            }
            else if (nCardCode < 500002)
            {
                return GOLD;
            }
            else if (nCardCode < 500003)
            {
                return CASH;
            }
            else if (nCardCode < 500004)
            {
                return BALL_POINT;
            }
            else if (nCardCode < 500005)
            {
                return SOCIAL_POINT;
            }
            else if (nCardCode < 500006)
            {
                return SPECIAL_MODE_TICKET;
            }
            else if (nCardCode < 600001)
            {
                return LIVE_BATTLE_TICKET;
            }
            else if (nCardCode < 700001)
            {
                return BOOST;
            }
            else if (nCardCode < 800001)
            {
                return EXPAND_COUNT_ITEM;
            }
            else if (nCardCode < 900001)
            {
                return MASK_MATERIAL;
            }
            else
            {
                return BUFF_ITEM;
            }
        }
        /// <summary>
        /// Category values do not follow the range order: LIVE_BATTLE_TICKET is 15 although its
        /// codes sit below BOOST (11), and SPECIAL_MODE_TICKET is 101, outside the run from 0 to
        /// 15.
        /// </summary>
        public const byte PLAYER = 0;
        public const byte MANAGER = 1;
        public const byte PACK_ITEM = 2;
        public const byte UNIFORM = 3;
        public const byte SHOES = 4;
        public const byte MASK = 5;
        public const byte FUNCTION = 6;
        public const byte GOLD = 7;
        public const byte CASH = 8;
        public const byte BALL_POINT = 9;
        public const byte SOCIAL_POINT = 10;
        public const byte BOOST = 11;
        public const byte EXPAND_COUNT_ITEM = 12;
        public const byte MASK_MATERIAL = 13;
        public const byte BUFF_ITEM = 14;
        public const byte LIVE_BATTLE_TICKET = 15; //라이브 배틀 이용권
        public const byte SPECIAL_MODE_TICKET = 101; //스페셜 모드 이용권
    }
    public static class ChaGuEvent
    {
        public class Type
        {
            public const int BONUS = 0;
            public const int SHOP_SALE = 1;
            public const int CONNECT = 2;
            public const int SHOP_ADD_ITEM = 3;
            public const int CASH_PAYMENT = 4;
            public const int OPEN_PLAYER_PACK = 5;
            public const int SCOUT = 6;
            public const int INVALID = 7;
        }
        public class BonusEvent
        {
            public class Type
            {
                public const int INCREASE_GOLD_RATIO = 0;
                public const int INCREASE_WIN_POINT_RATIO = 1;
                public const int GRADEUP_MATERIAL_RATIO = 2;
                public const int PLUS_CARD_RATIO = 3;
                public const int MASK_MATERIAL_RATIO = 4;
                public const int LEVELUP_LUCKY_RATIO = 5;
                //애니콜라보 드농률 이벤트 추가
                public const int ANI_COLLABO_INCREASE_SPECIAL_PACK_DROP = 6;
                public const int ANI_COLLABO_INCREASE_RARE_PACK_DROP = 7;

                public const int INVALID = 8;

                /// <summary>
                /// Only the upper bound is tested: 7 returns true, 8 returns false, and any
                /// negative number also returns true.
                /// </summary>
                public static bool IsValidType(int nType)
                {
                    return (nType < INVALID);
                }

            }
            /// <summary>
            /// This group has no IsValidType; the values jump from 11 to 21, and INVALID is 23.
            /// </summary>
            public class PlayMode
            {
                public const int ALL = 0;
                public const int SINGLE_LEAGUE = 1;
                public const int FRIEND_BATTLE = 2;
                public const int GROUP_BATTLE = 3;
                public const int MINI_GAME = 4;
                public const int SPECIAL_MODE = 5;
                public const int WORLDCUP_MODE = 6;
                public const int MONSTER_COLLABO = 7;
                public const int ANIMATION_COLLABO = 8;
                public const int GOLDEN_GOAL = 9;
                public const int SUPER_CUP = 10;
                public const int LIVE_BATTLE = 11;
                public const int CUPMODE = 21;
                public const int FRIENDSHIP_MATCH = 22;

                public const int INVALID = 23;
            }

        }

        public class ScoutEvent
        {
            public class Type
            {
                public const int POSITION_GRADE = 0;
                public const int CLUB = 1;
                public const int PRICE_DISCOUNT = 2;
                public const int INVALID = 3;

                /// <summary>
                /// Uses the same upper-bound-only test, so 3 and above are rejected and negative
                /// values pass.
                /// </summary>
                public static bool IsValidType(int nType)
                {
                    return (nType < INVALID);
                }
            }

            public class POSITION_GRADE //POSITION or GRADE
            {
                public const int POSITION = 0;
                public const int GRADE = 1;

                public const int INVALID = 2;

                public const int MANAGER_GRADE_DELIMITER = 20; //감독은 최소 20 이상

                /// <summary>
                /// Here 0 and 1 pass and 2 fails; the MANAGER_GRADE_DELIMITER value is not part of
                /// this check.
                /// </summary>
                public static bool IsValidType(int nType)
                {
                    return (nType < INVALID);
                }
            }

            public class PRICE_DISCOUNT
            {
                public const int SCOUTER_LEVEL_UP_COST = 0;
                public const int SCOUTER_LEVEL_UP_IMMEDIATELY_COMPLTE_COST = 1;
                public const int SCOUTER_LEVEL_UP_TIME_REDUCTION = 2;
                public const int REFRESH_COST = 3;
                public const int CARD_SCOUT_COST = 4;
                public const int CARD_SCOUT_IMMEDIATELY_COMPLTE_COST = 5;
                public const int CARD_SCOUT_TIME_REDUCTION = 6;

                public const int INVALID = 7;
                public static bool IsValidType(int nType)
                {
                    return (nType < INVALID);
                }
            }
        }

        public class CashPaymentEvent
        {
            public class Type
            {
                /// <summary>
                /// These values start at 1, not 0, and this group has no INVALID constant.
                /// </summary>
                public const int FIRST_PAYMENT = 1;
                public const int ITEM_ID = 2;
            }
        }

        public class OpenPlayerPackEvent
        {
            public class Type
            {
                public const int ALL_PACK = 0;
                public const int SPECIFIC_PACK = 1;
            }
            public class DetailType
            {
                public const int CARD_PROBABILITY = 0;
                public const int GRADE_PROBABILITY = 1;
                public const int POSITION_PROBABILITY = 2;
            }
        }
    }
    public static class ItemPackType
    {
        /// <summary>
        /// Example: 15000 gives PlayerPack, 25000 gives UniformPack, and 30001 or more gives
        /// MagicboxPack; codes of 0 or below count as PlayerPack.
        /// </summary>
        public static byte GetItemPackType(int nCardCode)
        {
            if (nCardCode < 20001)
            {
                return PlayerPack;
            }
            else if (nCardCode < 30001)
            {
                return UniformPack;
            }
            else
            {
                return MagicboxPack;
            }
        }
        public const byte PlayerPack = 0;
        public const byte UniformPack = 2;
        public const byte MagicboxPack = 3;
    }
    public static class League
    {
        public static class Single
        {
            //문서화 된 내용을 토대로 Lookie(0) -> Start(0)의 명칭 및 값 변경
            public static class Grade
            {
                /// <summary>
                /// LOOKIE and START share the value 0, so either name tests the same grade.
                /// </summary>
                public const byte LOOKIE = 0;
                public const byte START = 0;
                public const byte AMA = 1;
                public const byte PRO = 2;
                public const byte ALL_STAR = 3;
                public const byte SUPER_STAR = 4;
                public const byte INVALID_MAX_GRADE = 5;
            }

            /// <summary>
            /// Steps up one grade. SUPER_STAR and any unknown value, such as 9, map to SUPER_STAR,
            /// so the top grade stays put. Only START appears as a case label, because a second
            /// label with the value 0 would not compile.
            /// </summary>
            public static byte GetNextLeagueGrade(byte nLeageGrade)
            {
                switch (nLeageGrade)
                {
                    case Grade.START: return Grade.AMA;
                    case Grade.AMA: return Grade.PRO;
                    case Grade.PRO: return Grade.ALL_STAR;
                    case Grade.ALL_STAR: return Grade.SUPER_STAR;
                    default: return Grade.SUPER_STAR;
                }
            }
        }

        /// <summary>
        /// As a struct, calling its methods on a copy, such as one read from a List indexer or a
        /// property, changes only that copy.
        /// </summary>
        [System.Serializable]
        public struct SINGLE_LEAGUE_INFO
        {
            public byte m_nSLeagueGrade;
            public byte m_nSLeagueYear;
            public byte m_nSLeagueRound;

            /// <summary>
            /// Sets the year to 1 instead of the 0 that a default struct holds.
            /// </summary>
            public void Init()
            {
                m_nSLeagueGrade = League.Single.Grade.START;
                m_nSLeagueYear = 1;
                m_nSLeagueRound = 0;
            }
            public void Set(byte nLeagueGrade, byte nYear, byte nRound)
            {
                m_nSLeagueGrade = nLeagueGrade;
                m_nSLeagueYear = nYear;
                m_nSLeagueRound = nRound;
            }
            /// <summary>
            /// The round is a byte, so in an unchecked context 255 wraps to 0.
            /// </summary>
            public void SetNextRound()
            {
                ++m_nSLeagueRound;
            }

            public void SetNextYear()
            {
                ++m_nSLeagueYear;
                m_nSLeagueRound = 0;
            }

            /// <summary>
            /// The new grade comes from nCurGrade, not from m_nSLeagueGrade: passing PRO sets
            /// ALL_STAR whatever the field held.
            /// </summary>
            public void SetNextGrade(byte nCurGrade)
            {
                m_nSLeagueGrade = Single.GetNextLeagueGrade(nCurGrade);
                m_nSLeagueYear = 1;
                m_nSLeagueRound = 0;
            }
            //다시 시작
            public void SetReStartLeague()
            {
                // Resets only the round and keeps the current year and grade.
                m_nSLeagueRound = 0;
            }
        }
    }
}
