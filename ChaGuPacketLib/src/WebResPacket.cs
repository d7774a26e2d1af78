#region  Packet Library
//PacketLibary Name : ReturnSuccsessPacket
//Create Day        : 2011-10-23

#endregion

using PacketLib;
using System;
using System.Collections.Generic;

using ChaGuPacketLib.PktStruct;
using ChaGuPacketLib.Content;

namespace ChaGuPacketLib
{
    /// <summary>
    /// Single compile-time base address string. As a const it is copied into every assembly that
    /// references it, so changing it takes effect only after those assemblies are rebuilt.
    /// </summary>
    public static class UrlData
    {
        public const string BaseURL = "http://localhost:8013";
    }

    /// <summary>
    /// Scout state reply. Every list and the SCOUT_INFO member are created by field initializers,
    /// so a new instance has no null members even before anything is filled in. The same
    /// four-member scout bundle appears again in the scouter level-up, scout start and scout send
    /// replies below.
    /// </summary>
    public class WebResScoutInfo : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.SCOUT_CARD> m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
        public List<System.Int32> m_cProposedCards = new List<int>();
        public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
        public ChaGuPacketLib.PktStruct.SCOUT_INFO m_tScoutInfo = new PktStruct.SCOUT_INFO();
    }

    /// <summary>
    /// The four m_nFinal fields form a balance set: Int64 gold, then Int32 cash, social count and
    /// ball count. This set recurs in many replies in this file. Gold is the only 64-bit member, so
    /// it can exceed 2147483647 while the others cannot.
    /// </summary>
    public class WebResUpdatePotential : WebResultBase
    {
        public System.Int64 m_nUniqueID;
        public System.Byte m_nPotentialSlot;
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// Same fields as WebResUpdatePotential plus one more. Despite its m_n prefix,
    /// m_nPotentialCompleteTime is a DateTime, not a number.
    /// </summary>
    public class WebResUpdatePotentialByExp : WebResultBase
    {
        public System.Int64 m_nUniqueID;
        public System.Byte m_nPotentialSlot;
        public System.DateTime m_nPotentialCompleteTime;
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// Same layout as WebResUpdatePotential. It lacks the completion DateTime that the ByExp start
    /// reply carries.
    /// </summary>
    public class WebResUpdatePotentialEndByExp : WebResultBase
    {
        public System.Int64 m_nUniqueID;
        public System.Byte m_nPotentialSlot;
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// The info, choose and open replies share one shape, a single TODAY_SPECIAL_INFO, and differ
    /// only by type.
    /// </summary>
    public class WebResTodaySpecialInfo : WebResultBase
    {
        public ChaGuPacketLib.PktStruct.TODAY_SPECIAL_INFO m_tTodaySpecialInfo;
    }

    public class WebResTodaySpecialChoose : WebResultBase
    {
        public ChaGuPacketLib.PktStruct.TODAY_SPECIAL_INFO m_tTodaySpecialInfo;
    }

    public class WebResTodaySpecialOpen : WebResultBase
    {
        public ChaGuPacketLib.PktStruct.TODAY_SPECIAL_INFO m_tTodaySpecialInfo;
    }

    /// <summary>
    /// The list has no initializer, so it stays null until assigned, unlike the lists in the scout
    /// replies. The two quiescence fields pair an Int64 gold amount with an Int32 message count.
    /// </summary>
    public class WebResSendSocialPoint : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.SendSocialPointInfo> m_cSendSocialPointInfoLIst;
        public System.Int32 m_nGetSocialCount;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nDayRecvTotalSocialPoint;
        public System.Int64 m_nQuiescenceRewardGold;
        public System.Int32 m_nQuiescenceMessageCount;
    }

    /// <summary>
    /// Per-purchase results, the four balances, VIP mileage and a string result.
    /// m_cOnePurchaseResultList has no initializer and is null until assigned.
    /// </summary>
    public class WebResVerifyPurchase : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.ONE_PURCHASE_RESULT> m_cOnePurchaseResultList;
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
        public ChaGuPacketLib.PktStruct.VIP_MILEAGE_INFO m_tVipInfo;
        public System.String m_sIAPResult;
    };

    public class WebResVipMileageInfo : WebResultBase
    {
        public ChaGuPacketLib.PktStruct.VIP_MILEAGE_INFO m_tVipInfo;
    };

    public class WebResTimeSync : WebResultBase
    {
        public System.DateTime m_tCurDateTime;
    }

    /// <summary>
    /// 타임 박스 정보 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResTimeBoxInfo : WebResultBase
    {
        /// <summary>
        /// m_tInfo is created by its initializer, so the reply holds a time box object even when
        /// nothing else sets it.
        /// </summary>
        public ChaGuPacketLib.PktStruct.TIME_BOX_INFO m_tInfo = new PktStruct.TIME_BOX_INFO();
    };

    public class WebResUserEventRecord : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.EVENT_RECORD> m_cEventRecordList;
    };

    public class WebResSelectPlayerRecord : WebResultBase
    {
        public ChaGuPacketLib.PktStruct.PLAYER_RECORD m_cPlayerRecord;
    }

    /// <summary>
    /// Like WebResWithDraw and WebResAppleComVerifyPurchasePart below, this reply adds no fields to
    /// WebResultBase.
    /// </summary>
    public class WebResGPoneComVerifyPurchasePart : WebResultBase
    {
    };

    public class WebResWithDraw : WebResultBase
    {
    }

    public class WebResAppleComVerifyPurchasePart : WebResultBase
    {
    };

    /// <summary>
    /// 타임 박스 오픈 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResTimeBoxOpen : WebResultBase
    {
        /// <summary>
        /// Both members are created by initializers. The box state and the reward item object are
        /// present even when no code assigns them.
        /// </summary>
        public ChaGuPacketLib.PktStruct.TIME_BOX_INFO m_tInfo = new PktStruct.TIME_BOX_INFO();
        public ChaGuPacketLib.PktStruct.ITEM_CARD m_tRewardItem = new PktStruct.ITEM_CARD();
    };

    /// <summary>
    /// 관리자 모드에서 사자의 명예 조건 변경에 대한 응답 패킷
    /// </summary>	
    public class WebResUpdateCondition : WebResultBase
    {
        /// <summary>
        /// Pairs the 64-bit unique ID with a single condition byte.
        /// </summary>
        public System.Int64 m_nUniqueID;
        public System.Byte m_nCondition;
    }

    /// <summary>
    /// 관리자 모드에서 사자의 명예 조건 변경에 대한 응답 패킷
    /// </summary>	
    public class WebResUpdateConditionByGC : WebResultBase
    {
        public System.Int64 m_nUniqueID;                              //게임캐스트를 위한 조건 변경에도 추가합니다
        public System.Byte m_nCondition;

        /// <summary>
        /// Unlike WebResUpdateCondition, this variant also returns the four balance fields after
        /// the ID and condition.
        /// </summary>
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    public class WebResSLeagueBestPlayer : WebResultBase
    {
        /// <summary>
        /// LEAGUE_BEST_PLAYER_RECORD is a struct, so this field holds a value copy. Until set it is
        /// zeroed, and its DateTime member is DateTime.MinValue.
        /// </summary>
        public ChaGuPacketLib.PktStruct.LEAGUE_BEST_PLAYER_RECORD m_tLeagueBestPlayerInfo;
    };

    public class WebResBGroupTeamInfo : WebResultBase
    {
        /// <summary>
        /// BGroupTeamInfo is a struct, so the new() on the next line only yields a zeroed value;
        /// the two lists start empty. In the reward fields gold is Int64 and cash, social and ball
        /// are Int32.
        /// </summary>
        public List<ChaGuPacketLib.PktStruct.LEAGUE_BEST_PLAYER_RECORD> m_tLeagueBestPlayerList = new List<PktStruct.LEAGUE_BEST_PLAYER_RECORD>();
        public ChaGuPacketLib.PktStruct.BGroupTeamInfo m_tBGroupTeamInfo = new PktStruct.BGroupTeamInfo();
        public List<ChaGuPacketLib.PktStruct.BGroupTeamRankInfo> m_cBGroupTeamRankInfo = new List<PktStruct.BGroupTeamRankInfo>();
        public System.Int32 m_nSeasonRankMaxWinPoint;
        public System.Int64 m_nRewardGold;
        public System.Int32 m_nRewardCash;
        public System.Int32 m_nRewardSocialPoint;
        public System.Int32 m_nRewardBallPoint;
    };

    public class WebResSuperCupHistory : WebResultBase
    {
        /// <summary>
        /// No initializer, so this list is null until assigned. Each entry is a
        /// BattleLeagueHistoryData that holds both scores and a result type byte.
        /// </summary>
        public List<ChaGuPacketLib.PktStruct.BattleLeagueHistoryData> m_cSuperCupHistoryList;
    };

    public class WebResSuperCupInfo : WebResultBase
    {
        /// <summary>
        /// Win, loss and draw totals as plain ints. Unlike most fields in this file, they have no
        /// m_n prefix.
        /// </summary>
        public int nWin;
        public int nLose;
        public int nDraw;
    };

    /// <summary>
    /// Reply to a group battle start. Here every list and struct member is created by an
    /// initializer, whereas WebResStartPlaySuperCup declares the same fields but leaves its lists
    /// null.
    /// </summary>
    public class WebResPlayGroupBattle : WebResultBase
    {
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
        public System.Int32 m_nFinalSuperCupToken;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListBoostItem = new System.Collections.Generic.List<PktStruct.ITEM_CARD>();
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListRandomItem = new System.Collections.Generic.List<PktStruct.ITEM_CARD>();
        /// <summary>
        /// BattlePlayTeamInfo is a struct, so new() gives a zeroed value. Its own lists (player
        /// cards, abilities, plus abilities and multi-deck codes) are still null inside it.
        /// </summary>
        public ChaGuPacketLib.PktStruct.BattlePlayTeamInfo m_tTeamInfo = new PktStruct.BattlePlayTeamInfo();
        public System.Int32 m_nUsedUniform;
        public System.Int32 m_nUsedShoes;

        public System.Byte existTactics;
        public ChaGuPacketLib.PktStruct.TacticPresets m_tTacticPresets = new PktStruct.TacticPresets();
    };

    public class WebResStopGroupBattle : WebResultBase
    {
    }

    /// <summary>
    /// Same field set as WebResPlayGroupBattle but with no initializers. The lists are null and the
    /// structs are zeroed until assigned.
    /// </summary>
    public class WebResStartPlaySuperCup : WebResultBase
    {
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
        public System.Int32 m_nFinalSuperCupToken;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListBoostItem;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListRandomItem;
        public ChaGuPacketLib.PktStruct.BattlePlayTeamInfo m_tTeamInfo;
        public System.Int32 m_nUsedUniform;
        public System.Int32 m_nUsedShoes;

        public System.Byte existTactics;
        public ChaGuPacketLib.PktStruct.TacticPresets m_tTacticPresets;
    };

    public class WebResUpdateSuperCupToken : WebResultBase
    {
        /// <summary>
        /// Pairs the resulting token count with the DateTime of the last token receipt.
        /// </summary>
        public System.Int32 m_nResultSuperCupToken;
        public System.DateTime m_tLastRecvSuperCupTokenDate;
    };
    
    public class WebResUpdateTeamPower : WebResultBase
    {
    };

    public class WebResHeartBeat : WebResultBase
    {
    };

    public class WebResSetRepresentPlayer : WebResultBase
    {
    };

    /// <summary>
    /// 미니게임 시작 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResStartMiniGame : WebResultBase
    {
        /// <summary>
        /// The kicker is identified by a 64-bit UID. The three levels are bytes, listed in the same
        /// Power, Speed, Strength order as MiniGame.Ability.Type, and MiniGame.Ability.MAX_LEVEL is
        /// 20.
        /// </summary>
        public System.Int64 m_nKickerUid;
        public System.Byte m_nPowerLevel;
        public System.Byte m_nSpeedLevel;
        public System.Byte m_nStrengthLevel;

        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
        /// <summary>
        /// Both item lists have no initializer and stay null until assigned.
        /// </summary>
        public List<ITEM_CARD> m_cListBoostItem;
        public List<ITEM_CARD> m_cListRandomItem;
    }

    /// <summary>
    /// 스페셜모드 시작 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResStartSpecialPlay : WebResultBase
    {
        /// <summary>
        /// Holds the same core as WebResStartSinglePlay. It adds the represent player's card and
        /// ability, plus the special mode ticket state: final count, last receipt date and limit.
        /// </summary>
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;

        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListBoostItem;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListRandomItem;
        public System.Int32 m_nUsedUniform;
        public System.Int32 m_nUsedShoes;

        public PktStruct.PLAYER_CARD m_tRepresentPlayerCard;
        public ChaGuPacketLib.PktStruct.ABILITY_POINT m_tRepresentlayerAbility;
        public System.Int32 m_nFinalSpecialModeTicket;
        public System.DateTime m_tLastSpcialModeTicketRecvDate;
        public System.Int32 m_nFinalSpecialModeTicketLimit;
    }

    /// <summary>
    /// 무료 플레이 시작 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResStartSinglePlay : WebResultBase
    {
        /// <summary>
        /// Start-reply core shared with the special play and super cup replies: balances, booster
        /// and random item lists (null until set), and the used uniform and shoes codes.
        /// </summary>
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListBoostItem;
        public System.Collections.Generic.List<ChaGuPacketLib.PktStruct.ITEM_CARD> m_cListRandomItem;
        public System.Int32 m_nUsedUniform;
        public System.Int32 m_nUsedShoes;
    };

    /// <summary>
    /// Scout bundle with initialized members as in WebResScoutInfo, plus the scouter slot byte and
    /// the four balances. WebResScouterLevelUpEnd below has the identical layout.
    /// </summary>
    public class WebResScouterLevelUpStart : WebResultBase
    {
        public System.Byte m_nScouterSlot;
        public List<ChaGuPacketLib.PktStruct.SCOUT_CARD> m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
        public List<System.Int32> m_cProposedCards = new List<System.Int32>();
        public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
        public ChaGuPacketLib.PktStruct.SCOUT_INFO m_tScoutInfo = new PktStruct.SCOUT_INFO();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    public class WebResScouterLevelUpEnd : WebResultBase
    {
        public System.Byte m_nScouterSlot;
        public List<ChaGuPacketLib.PktStruct.SCOUT_CARD> m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
        public List<System.Int32> m_cProposedCards = new List<System.Int32>();
        public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
        public ChaGuPacketLib.PktStruct.SCOUT_INFO m_tScoutInfo = new PktStruct.SCOUT_INFO();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// Same as the scouter level-up replies minus the slot byte. WebResScoutSend below has exactly
    /// these members.
    /// </summary>
    public class WebResScoutStart : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.SCOUT_CARD> m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
        public List<System.Int32> m_cProposedCards = new List<System.Int32>();
        public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
        public ChaGuPacketLib.PktStruct.SCOUT_INFO m_tScoutInfo = new PktStruct.SCOUT_INFO();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;

    }

    public class WebResScoutSend : WebResultBase
    {
        public List<ChaGuPacketLib.PktStruct.SCOUT_CARD> m_cProcessCards = new List<PktStruct.SCOUT_CARD>();
        public List<System.Int32> m_cProposedCards = new List<System.Int32>();
        public List<ChaGuPacketLib.PktStruct.SCOUTER_INFO> m_cScouterInfo = new List<PktStruct.SCOUTER_INFO>();
        public ChaGuPacketLib.PktStruct.SCOUT_INFO m_tScoutInfo = new PktStruct.SCOUT_INFO();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// This reply, WebResPlayLeague and WebResStopPlay add no fields to WebResultBase.
    /// </summary>
    public class WebResPlayLeaguePlusMatchStop : WebResultBase
    {
    }

    public class WebResPlayLeague : WebResultBase
    {
    }

    public class WebResStopPlay : WebResultBase
    {
    }

    /// <summary>
    /// 리프레시 요청에 대한 응답패킷
    /// </summary>	
    public class WebResRefreshLeague : WebResultBase
    {
    }

    /// <summary>
    /// 라이브 배틀리그 관련 응답 패킷
    /// </summary>	
    public class WebResStartLiveBattle : WebResultBase
    {
        /// <summary>
        /// Ticket count, used equipment codes and a DateTime. int and System.Int32 are the same
        /// type, so these match the Int32 used-equipment fields in the other start replies.
        /// </summary>
        public System.Int32 m_nLiveBattleTicket;
        public int m_nUsedUniform;
        public int m_nUsedShoes;
        
        public System.DateTime m_tEnableMatchDate;
    }

    /// <summary>
    /// MyPage StageClearInfo Request의 응답패킷
    /// </summary>
    public class WebResSpecialModeInfo : WebResultBase
    {
        /// <summary>
        /// All six lists are null until assigned. Stage clear data is split into normal, hidden and
        /// obstacle lists of the same StageClearInfo type.
        /// </summary>
        public List<ITEM_CARD> m_cMaskMaterialList;
        public List<MASK_ITEM> m_cMaskList;
        public List<int> m_cBuffStageInfo;
        public List<StageClearInfo> m_cNormalStageClearInfoList;
        public List<StageClearInfo> m_cHiddenStageClearInfoList;
        public List<StageClearInfo> m_cObstacleStageClearInfoList;
    }

    public class WebResSellPlayer : WebResultBase
    {
        /// <summary>
        /// m_cSellList starts empty, followed by the usual four balances.
        /// </summary>
        public List<MATERIAL_CARD> m_cSellList = new List<MATERIAL_CARD>();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// 시즌정보 리스트 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResSingleLeagueInfo : WebResultBase
    {
        /// <summary>
        /// The best player record is a struct and is zeroed until set. The four lists have no
        /// initializer and are null until assigned.
        /// </summary>
        public LEAGUE_BEST_PLAYER_RECORD m_tLeagueBestPlayerInfo;
        public List<SINGLE_MATCH_INFO> m_cMyTeamMatchSchedule;
        public List<SINGLE_TEAM_RECORD> m_cRankingTable;
        public List<PLAYER_RECORD> m_cPlayerSeasonRecordList;
        public List<SLEAGUE_HISTORY_DATA> m_cSLeagueHistory;
        public Byte m_nSLeagueEndReward;
        public int m_nRivalTeamNumber;
        public byte m_nRepeatLeague;
    }

    /// <summary>
    /// 리그매치 진행 요청에 대한 응답패킷
    /// </summary>	
    public class WebResPlayLeagueMatch : WebResultBase
    {
    }

    public class WebResAttendance : WebResultBase
    {
        /// <summary>
        /// 초기화 기준일(월일)
        /// </summary>
        public string m_sResetDate;
        /// <summary>
        /// m_nAttendanceType 참고 (일반, 신규, 복귀)
        /// </summary>
        public byte m_nAttendanceCode;
        /// <summary>
        /// ATTENDANCE_INFO_28 is a struct holding a day byte and a date. new() gives day 0 and
        /// DateTime.MinValue until filled in.
        /// </summary>
        public ATTENDANCE_INFO_28 m_tAttendanceInfo = new ATTENDANCE_INFO_28();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    /// <summary>
    /// Mini Game 튜토리얼 리워드 요청에 대한 결과 전달 패킷
    /// </summary>
    public class WebResMinigameTutorialReward : WebResultBase
    {
        /// <summary>
        /// Gold is Int64 here, the same width as the Final gold fields elsewhere.
        /// </summary>
        public Int64 m_nResultGold;
    }

    public class WebResUpdateTutorial : WebResultBase
    {
        public Byte m_nTutorialType;                                                   //요청에서 보내왔던 튜토리얼 번호   
        public List<PLAYER_CARD> m_tPlayerCardList;
        public List<ITEM_CARD> m_cItemCardList;

        /// <summary>
        /// The constructor only chains to the WebResultBase parameterless constructor. Neither list
        /// is created, so both stay null until assigned.
        /// </summary>
        public WebResUpdateTutorial():base()
        {
        }
    }

    /// <summary>
    /// 주차별 미션 리스트 요청에 대한 응답패킷
    /// </summary>	
    public class WebResMissionList : WebResultBase
    {
        /// <summary>
        /// All three lists start empty. ACHIEVE_CONDITION entries carry mission type, mission
        /// number, condition number, current count and round; ACCUMULATE_CONDITION keeps only
        /// condition number and count.
        /// </summary>
        public List<ACHIEVE_CONDITION> m_cMissionList = new List<ACHIEVE_CONDITION>();
        public List<ACCUMULATE_CONDITION> m_cAccumulateList = new List<ACCUMULATE_CONDITION>();
        public List<MISSION_WEEKLY_DATA> m_cMissionWeeklyDataList = new List<MISSION_WEEKLY_DATA>();
    }

    /// <summary>
    /// 미션 완료 상황 확인 요청에 대한 응답패킷.
    /// 해당 주에 완료를 했고 기준 시간을 실시간이랑 비교해서 알맞으면 OK
    /// </summary>	
    public partial class WebResCompleteMission : WebResultBase
    {
    }

    /// <summary>
    /// 미션 달성 신호 요청에 대한 응답패킷
    /// </summary>	
    public class WebResFinishMission : WebResultBase
    {
        /// <summary>
        /// 미션 타입
        /// </summary>
        public System.Byte m_nMissionType;
        /// <summary>
        /// 미션 번호
        /// </summary>
        public System.Int32 m_nMissionNum;
        /// <summary>
        /// 미션 보상 획득 유무
        /// </summary>
        public System.Int16 m_nRewarded;
        /// <summary>
        /// 조건 번호
        /// </summary>
        public System.Int32 m_nConditionNumber;
        /// <summary>
        /// 조건 횟수
        /// </summary>
        public System.Int32 m_nCount;
        /// <summary>
        /// 달성한 목표 횟수
        /// </summary>
        public System.Int32 m_nRound;
    }

    public class WebResGetLiveBattleMatcResultMessage : WebResultBase
    {
        /// <summary>
        /// Result messages reuse BattleLeagueHistoryData and start as an empty list.
        /// </summary>
        public List<BattleLeagueHistoryData> m_cResultMessageList = new List<BattleLeagueHistoryData>();
    }

    public partial class WebResCreateTeam : WebResultBase
    {
        public List<ITEM_CARD> m_cListItemCard = new List<ITEM_CARD>();
        public Int64 m_nFinalGold;
        public Int32 m_nFinalCash;
        public Int32 m_nFinalSocialCount;
        public Int32 m_nFinalBallCount;

        /// <summary>
        /// Empty constructor. The item list comes from its field initializer, which runs before the
        /// constructor body.
        /// </summary>
        public WebResCreateTeam()
        {
        }
    }

    public class WebResUseInGameBooster : WebResultBase
    {
        /// <summary>
        /// Booster code and count, the crystal price, then the four balances.
        /// </summary>
        public System.Int32 m_nInGameBoosterCode;
        public System.Int32 m_nInGameBoosterCount;
        public System.Int32 m_nPrice; //크리스탈 가격
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }



    public class WebResCreateManagerCard : WebResultBase
    {
    }

    public class WebResDeleteManager : WebResultBase
    {
    }

    public class WebResRewardMail : WebResultBase
    {
        public List<POST_INFO> m_cPostInfoList = new List<POST_INFO>();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;

        /// <summary>
        /// Same constructor pattern as WebResUpdateTutorial, but here the post list is created by
        /// its initializer, so it is empty rather than null.
        /// </summary>
        public WebResRewardMail():base()
        {
        }
    }

    /// <summary>
    /// 우편 리스트 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResPostList : WebResultBase
    {
        /// <summary>
        /// The post index is Int16, narrower than most counters in this file. The post list starts
        /// empty.
        /// </summary>
        public Int16 m_nPostIndex;
        public List<POST_INFO> m_cPostInfoList = new List<POST_INFO>();
    }
    /// <summary>
    /// 우편 수령 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResGetPostReward : WebResultBase
    {
        /// <summary>
        /// Int16 reward index, an initially empty post list, then the four balances.
        /// </summary>
        public System.Int16 m_nRewardIndex;
        public List<POST_INFO> m_cPostInfoList = new List<POST_INFO>();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;
    }

    //ServerRouter와 관련된 패킷
    public class WebResReward2StorageList : WebResultBase
    {
    }

    /// <summary>
    /// 보관함 수령 요청에 대한 응답 패킷
    /// </summary>	
    public class WebResGetReward2Storage : WebResultBase
    {
        public Int32 m_nStorageIndex;
    }

    /// <summary>
    /// 스카우터 레벨업 요청 응답 패킷
    /// </summary>	
    public class WebResScouterExp : WebResultBase
    {
        /// <summary>
        /// Scouter slot byte with an initially empty scouter info list and the four balances.
        /// </summary>
        public Byte m_nScouterSlot;
        public List<SCOUTER_INFO> m_cScouterInfoList = new List<SCOUTER_INFO>();
        public System.Int64 m_nFinalGold;
        public System.Int32 m_nFinalCash;
        public System.Int32 m_nFinalSocialCount;
        public System.Int32 m_nFinalBallCount;

    }

    public class WebResMagicBoxOpen : WebResultBase
    {
        /// <summary>
        /// Two ITEM_CARD members, the box item and the reward item, with an int selected index
        /// between them.
        /// </summary>
        public ITEM_CARD m_tMagicBoxItem;
        public int m_nSelectedIdx;
        public ITEM_CARD m_tRewardItem;
    }

    public class WebResPlayMission : WebResultBase
    {
        /// <summary>
        /// The post info is created by its initializer, so the reply always holds a POST_INFO
        /// value.
        /// </summary>
        public PktStruct.POST_INFO m_tPostInfo = new POST_INFO();

    };

    //ClientAgent
    public class WebResGetNoticeMessage : WebResultBase
    {
        //PKT_SN_GET_NOTICEMESSAGE
        public string sNotice;
    };

    public class WebResGetNoticeAlarm : WebResultBase
    {
        //PKT_SN_GET_NOTICEMESSAGE
        public string sNoticeAlarmTitle;
        /// <summary>
        /// The three alarm strings have no initializers and are null until assigned.
        /// </summary>
        public string sNoticeAlarmMessage;
        public string sNoticeAlarmMain;
    };

    public class WebResGetEndTime : WebResultBase
    {
        /// <summary>
        /// Defaults to a fixed marker string rather than null. A reply whose end time is never set
        /// still carries a non-null value that can be compared against that string.
        /// </summary>
        public System.String m_sEndTime = "NULLTIME";
    };

    public class WebResFindUser : WebResultBase
    {
        /// <summary>
        /// BattlePlayTeamInfo is a struct, so this field is zeroed until set, and its inner lists
        /// are null.
        /// </summary>
        public BattlePlayTeamInfo m_tPlayerInfo;
    };

    public class WebResAddExpandCountItem : WebResultBase
    {
        public int m_nExpandCountItemCode;      //Excel에서 읽어오는 ID (Gold, Cash ...)
        public int m_nNewExpandCountItemCount;
    };

    public partial class WebResBuyItem : WebResultBase
    {
        /// <summary>
        /// Each entry is a BUY_ITEM_INFO that pairs a PLAYER_CARD with an ITEM_CARD. The list
        /// starts empty.
        /// </summary>
        public List<BUY_ITEM_INFO> m_cBuyItemResponse = new List<BUY_ITEM_INFO>();
        // The balances are declared once, in WebResBuyItem.cs.
        //public Int64 m_nFinalGold;
        //public Int32 m_nFinalCash;
        //public Int32 m_nFinalSocialCount;
        //public Int32 m_nFinalBallCount;
    };

    public class WebResUseItem : WebResultBase
    {
        public int m_nItemCode;
    };
    
    /// <summary>
    /// Like WebResAgree and WebResGetInfoReward, this reply adds no fields to WebResultBase.
    /// </summary>
    public class WebResLogout : WebResultBase
    {
    }

    /// <summary>
    /// 친구 리스트 요청에 대한 응답 패킷
    /// </summary>
    public class WebResFriendList : WebResultBase
    {
        /// <summary>
        /// Both lists start empty. Blacklist entries use UidPubInfo rather than the friend
        /// inventory type.
        /// </summary>
        public List<PktStruct.FriendInventoryInfo_New> m_cFriendInventoryInfo_New = new List<PktStruct.FriendInventoryInfo_New>();
        public List<PktStruct.UidPubInfo> m_cInGameBlackListInfo = new List<PktStruct.UidPubInfo>();
    };

    public class WebResCheckName : WebResultBase
    {
        public string m_sNickname;                               // <I: 닉네임>
    }

    public class WebResResetBattleMatchUidPool : WebResultBase
    {
        public CLIENT_OPTION_INFO m_tClientOptionInfo;
    }

    /// <summary>
    /// 주간 스페셜 매치 이벤트 보상 패킷
    /// </summary>
    public class WebResGetLPPollReward : WebResultBase
    {

    };

    /// <summary>
    /// 빙고 이벤트 보상 패킷
    /// </summary>	
    public class WebResGetBingoReward : WebResultBase
    {
        public System.Int32 m_nBingoCompleteLine;                                           //빙고 이벤트 참여해서 달성한 총 빙고 줄 수
        public System.Int16 m_nBingoLine;                                                   //빙고 줄 보상 (2줄, 3줄, 4줄)
    };

    /// <summary>
    /// 해외 경품 쿠팡 보상 패킷
    /// </summary>	
    public class WebResGetPrzReward : WebResultBase
    {
        public System.Int16 m_nPrzPrizeType;                                                 //해외 경품 쿠팡 응모권 보상 지급 유무 (1 : 지급, 0 : 미지급, 3 : 해외경품 - 해외 쿠팡n만, 4 : 해외경품 - 주차발레 쿠팡n만)
    };

    /// <summary>
    /// 보너스 보상 패킷
    /// </summary>	
    public class WebResGetBonusReward : WebResultBase
    {
    };

    /// <summary>
    /// 뽑기 이벤트 보상 패킷
    /// </summary>	
    public class WebResGetLotteryReward : WebResultBase
    {
    };

    public class WebResAgree : WebResultBase
    {
    }

    /// <summary>
    /// 공식 추천사 조회 요청에 대한 응답 패킷
    /// </summary>
    public class WebResLookUpReco : WebResultBase
    {
        public System.Int32 m_nCountOfCanAddingReco;
    };

    /// <summary>
    /// 공식 추천사 등록 요청에 대한 응답 패킷
    /// </summary>
    public class WebResAddReco : WebResultBase
    {
    };

    public class WebResGetInfoReward : WebResultBase
    {
    };

    /// <summary>
    /// 항목별 최대 랭킹 정보 요청에 대한 응답 패킷
    /// </summary>
    public class WebResGetRankingInfo : WebResultBase
    {
        /// <summary>
        /// The ranking list starts empty. WebResGetLiveBattleRanking below has the same single
        /// member.
        /// </summary>
        public List<RANKING_INFO> m_cRankInfo = new List<RANKING_INFO>();
    }

    /// <summary>
    /// 라이브배틀정보 요청에 대한 응답 패킷
    /// </summary>
    public class WebResGetLiveBattleRanking : WebResultBase
    {
        public List<RANKING_INFO> m_cRankInfo = new List<RANKING_INFO>();
    }

    /// <summary>
    /// 랭킹 추가 정보 요청에 대한 응답 패킷
    /// </summary>
    public class WebResGetRankFriends : WebResultBase
    {
          /// <summary>
          /// The first three ints repeat FenretoRankingExtraInfo.Common (emblem, open image flag,
          /// team power) as separate fields. The rest are a flat run of per-user counters and
          /// maxima with no nested grouping; the last few use lower-case names without the m_n
          /// prefix.
          /// </summary>
          public int m_nEmblem;
          public int m_nOpenImageFlag;
          public int m_nTeamPower;

          public int m_nStackCheckUpMax;
          public int m_nSchemeUseCount;
          public int m_nSpecialMode0;
          public int m_nSpecialMode1;
          public int m_nSpecialMode2;

          public int m_nEndLive;
          public int m_nWinStreakCnt;
          public int m_nMaskHp;
          public int m_nBlockSchemeUp;
          public int m_nOpenMask;

          public int m_nDebutPlayerCount;
          public int m_nEvoPlayerCount;
          public int m_nEvo3PlayerCount;
          public int m_nEvoEpicPlayerCount;
          public int m_nEvoLegendPlayerCount;

          public int m_nUseExpandedStorageCount;
          public int m_nAllPlayerMaxPotential;
          public int m_nEquipedItemMaxLevel;
          public int m_nScouterFormationLevel;
          public int m_nScouterScoutLevel;

          public int m_nScouterScoutingLevel;
          public int m_nScouterStackSum;
          public int m_nScouterSumCheck;
          public int m_nNormalPlay_MaxConti_7Lv;
          public int m_nNormalPlay_MaxConti_2Lv;

          public int m_nNormalPlay_MaxConti_1Lv;
          public int m_nPlayGoalcntInGame;
          public int m_nUseBooster;
          public int m_nStorageCount;
          public int m_nUseTatoo;

          public int m_nEquipedUniformCnt;
          public int m_nEquipedShoesCnt;
          public int m_nNpcFavorMasterCount;
          public int m_nAttributesTypeGroupSumMax;
          public int m_nAttributesGrowth;

          public int m_nAttributesElement;
          public int m_nAttributesSchool;
          public int m_nAttributesAssociation;
          public int m_nAttributesEtc;
          public int m_nNormalPlayCnt;

          public int m_nNormalPlayWinCnt;
          public int m_nLeaguePlayCnt;
          public int m_nLeaguePlayWinCnt;
          public int m_nLeaguePlusPlayCnt;
          public int m_nLeaguePlusPlayWinCnt;

          public int m_nLeaguePlayGoalCnt;
          public int m_nLiveBattlePlayCnt;
          public int m_nLiveBattlePlayWinCnt;
          public int m_nLiveBattlePassCnt;
          public int m_nLiveBattlePassPoint;

          public int m_nSuperCupPlayWinCnt;
          public int m_nLiveBattleRankingHighest;
          public int m_nLeaguePlusFinalwin;
          public int m_nMasterVariationRankMax;

          public int m_nTimeAttackExtraTime;
          public int m_nTimeAttackMessage;
          public int m_nTimeAttackCadauceus;
          public int m_nTimeAttackCollection;
          public int m_nTimeAttackTotalPlayCnt;

          public int m_nTimeAttackCumulativeRetryCnt;
          public int p2p_max_reward_num;
          public int coordinate_reward_num;
          public int ixp_KR_100027121;
          public int info_max_score;
         
          public int tmp_ranking;
    }

    /// <summary>
    /// 마스터 파브리카 선수 변신에 대한 응답 패킷
    /// </summary>
    public class WebResGetMasterPlayerVariavleInfo : WebResultBase
    {
        /// <summary>
        /// A Boolean here, whereas most flags in this file are bytes.
        /// </summary>
        public Boolean m_bisRewarded;
    }

    /// <summary>
    /// 마스터 파브리카 보상 지급에 대한 응답 패킷
    /// </summary>
    public class WebResGetMasterPlayerVariavleReward : WebResultBase
    {
    }

    /// <summary>
    /// 시즌패스 2017에 대한 민감정보를 조회하기 위한 응답 패킷 (유저의 획득현황)
    /// </summary>
    public class WebResInqSeasonPass2017Info : WebResultBase
    {
        /// <summary>
        /// Each = 0 initializer equals the default int value, so it changes nothing at runtime.
        /// </summary>
        public Int32 m_nMatchWin_Normal = 0;
        public Int32 m_nMatchWin_Liga = 0;
        public Int32 m_nMatchWin_LigaPlus = 0;
        public Int32 m_nTotalPlayCnt = 0;
        public Int32 m_nNovice_Fixed_Point = 0;
        public Int32 m_nChampion_Fixed_Point = 0;
        public Int32 m_nFinal_Fixed_Point = 0;
        public Int32 m_nPlayerCardCnt = 0;
    }

    /// <summary>
    /// 특정 골에 대한 골키퍼 정보를 전달하기 위한 패킷
    /// </summary>
    public class WebResInqGKPlayCardByGoalInfo : WebResultBase
    {
        /// <summary>
        /// The PLAYER_CARD and the ability list are both created by initializers, so neither is
        /// null on a new instance.
        /// </summary>
        public PLAYER_CARD m_cTargetPlayerCard = new PLAYER_CARD();                             //목표 선수
        public List<ABILITY_POINT> m_cPlayerAbilityList = new List<ABILITY_POINT>();                      //플레이 할 선수의 능력치 정보 (사용하는 유니폼, 신발 호칭 반영X)
    }

    public class WebResGetUsingCount : WebResultBase
    {
        public Int32 m_nUsingCount;
    }

    public class WebResGetMessageCount : WebResultBase
    {
        public Int32 m_nMessageCount;
    }

    /// <summary>
    /// 구슬상자 선수 구매에 대한 응답 패킷
    /// </summary>
    public class WebResOrbBoxPlayerChoose : WebResultBase
    {
    }

    /// <summary>
    /// 가채점 조회 요청에 대한 응답 패킷
    /// </summary>
    public class WebResRankingEventTmpVerify : WebResultBase
    {
        /// <summary>
        /// Int64 gold with Int32 cash and social counts, the same widths as the Final balance
        /// fields. The = 0 initializers match the defaults.
        /// </summary>
        public Int64 m_nRewardGold = 0;
        public Int32 m_nRewardCash = 0;
        public Int32 m_nRewardSocialCount = 0;
    }
    
    /// <summary>
    /// 유저의 게임 이벤팅 플레이(잔혹 홀 찾기) 정보를 가져오기 위한 요청에 대한 응답 패킷   
    /// </summary>
    public class WebResGetUserEventPlayInfo : WebResultBase
    {
        /// <summary>
        /// Despite its n prefix, nGameStartTime is a DateTime. The other three fields are Int32
        /// values.
        /// </summary>
        public Int32 nEventCode;                                //이벤트 코드
        public Int32 nRemainCount;                              //남은 이벤트 플레이 횟수
        public Int32 nClearStage;                               //현재 클리어 한 스테이지 번호
        public DateTime nGameStartTime;                         //게임 시작 시간
    }
}
