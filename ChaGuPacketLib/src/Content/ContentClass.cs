/*
 * Request payload classes, one per client action, made only of public fields with defaults and no
 * behaviour. Numeric fields start at 0 and strings at null. Every List field starts as an empty
 * list, so callers can Add to it at once. Fields typed from PktStruct get no initializer and hold
 * their type's default until assigned. Request wrappers in this library keep one of these objects
 * in m_Content and return it from GetContentObject, so each class's fields are the content that
 * its request exposes.
 */
using System.Collections.Generic;
using PacketLib;
using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content
{
    public class ReqLevelUpPlayer
    {
        public byte m_DeckNo = 0;
        public BaseCard m_tBaseCard;
        public int m_nSlot = 0;
        /// <summary>
        /// Level is a byte here, so it holds 0 to 255; ReqPlusLevelUpPlayer carries its level as an
        /// int instead.
        /// </summary>
        public byte m_nLevel = 0;
		public byte m_nActivePotential = 0;
        public int m_nExp = 0;
        public ABILITY_POINT m_tAbilityPoint;
		public int m_nLevelupItemCode;
		public int m_nLevelupPriceItemCode;
        public byte m_nTutorialType = 0;
		public int m_nTeamPower = 0;

        /// <summary>
        /// With no material cards this stays an empty list rather than null.
        /// </summary>
        public List<MATERIAL_CARD> m_cMaterialList = new List<MATERIAL_CARD>();
    }
    public class ReqLevelupPlayerLastAbility
    {
        public byte m_nType = 0;
        public BaseCard m_tBaseCard;
    }
    public class ReqLoadPostBox
    {
        public int m_nPage = 0;
    }
    public class ReqLogin
    {
        public byte m_nPubType = 0;
        public int m_nStoreType = 0;
        /// <summary>
        /// Stays null until the caller assigns it; nothing in this class checks for a missing ID.
        /// </summary>
        public string m_sPubID = null;
        /// <summary>
        /// The version is a 64-bit long, unlike the other numeric fields of this class.
        /// </summary>
        public long m_nVersion = 0;
        public byte m_nOSType = 0;
        public string m_sProfileUrl = null;
    }
    public class ReqMasterGradeUpPlayer
    {
        public byte m_DeckNo = 0;
		public BaseCard m_tTarGetCard;
		/// <summary>
		/// The material cards and the grade-up item codes are kept in separate lists, and both are
		/// empty until filled.
		/// </summary>
		public List<MATERIAL_CARD> m_cMaterialCardList = new List<MATERIAL_CARD>();
		public byte m_nTarGetCardLevel = 0;
		public ABILITY_POINT m_tTarGetCardAbility;
		/// <summary>
		/// Like the other PktStruct-typed fields, this holds its type's default until it is set.
		/// </summary>
		public PLAYER_PLUS_ABILITY m_tTarGetCardPlusAbility;
		public List<int> m_cGradeupItemCode = new List<int>();
		public int m_nTeamPower = 0;
    }
    public class ReqMiniGameEnd
    {
        /// <summary>
        /// The kicker is identified by a 64-bit unique ID, not an int code.
        /// </summary>
        public long m_nKickerUID = 0;
		/// <summary>
		/// ReqStartMiniGame has the same three byte fields for power, speed and strength.
		/// </summary>
		public byte m_nPowerLevel = 0;
		public byte m_nSpeedLevel = 0;
		public byte m_nStrengthLevel = 0;
        public int m_nPrevFinalKickScore = 0;
        public int m_nScore = 0;
        public int m_nCombo = 0;
        public int m_nPerfect = 0;
        public int m_nStage = 0;
		/// <summary>
		/// Boost items and random items are kept in separate lists, the same split that
		/// ReqMonsterCollaboEnd uses.
		/// </summary>
		public List<ITEM_CARD> m_cListBoostItem = new List<ITEM_CARD>();
		public List<ITEM_CARD> m_cListRandomItem = new List<ITEM_CARD>();
		/// <summary>
		/// These two condition lists have the same types as those in ReqMissionConditionUpdate, so
		/// mission progress can travel with the end-of-game request.
		/// </summary>
		public List<ACHIEVE_CONDITION> m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
		public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
    }
    public class ReqMissionConditionUpdate
    {
        public List<ACHIEVE_CONDITION> m_cAchieveConditionList = new List<ACHIEVE_CONDITION>();
        public List<ACCUMULATE_CONDITION> m_cAccumulateConditionList = new List<ACCUMULATE_CONDITION>();
    }
    public class ReqMissionReward
    {
        public List<REWARD_MISSION> m_cRewardList = new List<REWARD_MISSION>();
    }
    public class ReqModifyPacketTest
    {
        public string m_sItemId = null;
    }
    public class ReqMonsterCollaboEnd
    {
        /// <summary>
        /// m_Grade and m_nTeamIndex appear in both ReqMonsterCollaboStart and ReqMonsterCollaboEnd.
        /// </summary>
        public byte m_Grade = 0;
		public int m_nTeamIndex = 0;
        public int m_nMyTeamGoalPoint = 0;
        public int m_nLosePoint = 0;
        public List<ITEM_CARD> m_cListBoostItem = new List<ITEM_CARD>();
        public List<ITEM_CARD> m_cListRandomItem = new List<ITEM_CARD>();
        /// <summary>
        /// In-game gold is a 64-bit long, unlike the int point fields above.
        /// </summary>
        public long m_nInGameplayGold = 0;
    }
    public class ReqMonsterCollaboStart
    {
        public byte m_Grade = 0;
		public int m_nTeamIndex = 0;
		public List<byte> m_cSelectPlayItem = new List<byte>(); //List에 넣는 것은 SELECT_PLAY_ITEM_TYPE 참조
        /// <summary>
        /// The same pair of random-item ints appears in every start request in this file, and each
        /// defaults to 0 when not set.
        /// </summary>
        public int m_nRandomItem1 = 0;
        public int m_nRandomItem2 = 0;
   		public int m_nUseItemCode = 0;
    }
    public class ReqMultipleOpenPlayerPack
    {
        public int m_nCode = 0;
    }
    public class ReqObstacleStage
    {
        /// <summary>
        /// These fields, and the one in ReqOpenStage, have lower-case names and no initializer; as
        /// ints they still start at 0.
        /// </summary>
        public int stageIndex;
        public int itemCode;
    }
    public class ReqOpenPack
    {
        public int m_nItemCode = 0;
        public byte m_nCustomCategory = 0;
        public int m_nCustomCode = 0;
    }
    public class ReqOpenStage
    {
        public int stageIndex;
    }

    public class ReqPeriodEffect
    {
        public int m_nGoldBuff = 0;
        public int m_nChaguBallBuff = 0;
    }
	public class ReqPlayerCardLockList
    {
        public List<PLAYERCARD_LOCKLIST> m_PlayerCardLockList = new List<PLAYERCARD_LOCKLIST>();
    }
    public class ReqPlayerGuideBookUpdate
    {
        public List<int> m_cPlayerCodeList = new List<int>();
    }
    

    /// <summary>
    /// Unlike ReqLevelUpPlayer, this has no material list and no ability points, only one plus card
    /// code and the current plus ability.
    /// </summary>
    public class ReqPlusLevelUpPlayer
    {
        public byte m_DeckNo = 0;
        public BaseCard m_tBaseCard;
        public int m_nLevel = 0;
        public int m_nExp = 0;
		public int m_PlusCardCode = 0;
		public int m_nTeamPower = 0;
		public PLAYER_PLUS_ABILITY m_tCurrPlusAbility;
    }
    public class ReqPrepareLiveBattle
    {
        /// <summary>
        /// ReqStartLiveBattle carries the same enemy account string and battle type byte.
        /// </summary>
        public string m_sEnemyAccount = null;
        public byte m_nBattleType = 0;
    }
    public class ReqRecvPostItem
    {
        /// <summary>
        /// Post numbers are 64-bit longs; an empty list is the default.
        /// </summary>
        public List<long> m_cPostNoList = new List<long>();
    }

    public class ReqRedistributeAbility
    {
        public byte m_nDeckNo = 0;
        public byte m_nType = 0;
		public long m_nPlayerUniqueID = 0;
		public int m_nPlayerCode = 0;
        public int m_nSlot = 0; //auto인 경우는 필요 없다
        public byte m_nPlayerCurLevel = 0;
        public byte m_nRedistributePlusPoint = 0; //level skill인 경우에만
		public byte m_nActivePotential = 0;
		public int m_nUseItemCode = 0;
        public byte m_nRedistributeLevel = 0; //보낼 때에는 1-40
        public byte m_nTutorialType = 0;
    }
    /// <summary>
    /// Has the same fields as ReqRedistributeAbility, minus the current level, the plus point and
    /// the redistribute level.
    /// </summary>
    public class ReqRedistributeAbilityByExp
    {
        public byte m_nDeckNo = 0;
        public byte m_nType = 0;
		public long m_nPlayerUniqueID = 0;
	    public int m_nPlayerCode = 0;
        public int m_nSlot = 0; //auto인 경우는 필요 없다
		public byte m_nActivePotential = 0;
		public int m_nUseItemCode = 0;
        public byte m_nTutorialType = 0;
    }

    public class ReqRegisterRankServer
    {
        public int m_nNeedRegister_GoldenGoal = 0;
        public int m_nNeedRegister_SuperCup = 0;
    }
    public class ReqRentRepresentPlayer
    {
        public int m_nSlot = 0;
		public string m_sPubID = null;
		public long m_nPlayerUniqueID = 0;
    }
    public class ReqRequestFacebookInviteReward
    {
        /// <summary>
        /// The IDs are held in one string rather than a List, with their number given separately in
        /// m_nSendCount.
        /// </summary>
        public string m_sPubIDList = null;
        public int m_nSendCount = 0;
        public byte m_nLastFlag = 0;
    }
    public class ReqRequestSpecialModeTicket
    {
        /// <summary>
        /// As in ReqSendSocialPoint, the receiver IDs are one string and the count is sent
        /// alongside it.
        /// </summary>
        public string m_sRecvPubIDList = null;
        public int m_nSendCount = 0;
    }
    public class ReqReturnSingleLobby
    {
        /// <summary>
        /// A COMPLETE_MISSION value with no initializer, so it holds its type's default until set.
        /// </summary>
        public COMPLETE_MISSION m_tSeasonMission;
    }
    public class ReqSaveTactics
    {
        public TacticPresets m_TacticList;
    }
    public class ReqScoutAddScouter
    {
        public byte m_nCurrentCount = 0;
    }
	public class ReqScoutEnd
    {
        public byte m_nType = 0;
        public byte m_nScouterSlot = 0;
        public int m_nCode = 0;
    }
	public class ReqScouterLevelupEnd
    {
        public byte m_nType = 0;
        public byte m_nScouterSlot = 0;
    }
    public class ReqScouterLevelupStart
    {
        public byte m_nScouterSlot = 0;
    }
    public class ReqScoutInfo
    {
        /// <summary>
        /// This is the only field, so the request holds nothing but a single byte.
        /// </summary>
        public byte m_nDummy = 0;
    }
    public class ReqScoutSend
    {
        public byte m_nType = 0;
        /// <summary>
        /// A list of byte constraints, empty by default.
        /// </summary>
        public List<byte> m_nConstraint = new List<byte>();
    }
    public class ReqScoutStart
    {
        public byte m_nCardSlot = 0;
        public int m_nCode = 0;
        public byte m_nScouterSlot = 0;
    }
    public class ReqSelectPlayerRecord
    {
        public long m_nPlayerUniqueID = 0;
    }
    public class ReqSellPlayer
    {
        /// <summary>
        /// Cards to sell are given as MATERIAL_CARD entries; an empty list means none are listed.
        /// </summary>
        public List<MATERIAL_CARD> m_cSellList = new List<MATERIAL_CARD>();
    }
    public class ReqSendSocialPoint
    {
        public string m_sRecvPubIDList = null;
        public int m_nSendCount = 0;
    }
    public class ReqSetRepresentPlayer
    {
        public byte m_nDeckNo = 0;
        public int m_nRepresentSlot = 0;
        /// <summary>
        /// The average ability is an int, while the deck number is a byte.
        /// </summary>
        public int m_nAvgAbility = 0;
    }
    public class ReqSpecialModeTicket
    {
        public byte m_nType = 0; //Refresh=0, Add=1
    }
    public class ReqStartLiveBattle
    {
        public long m_nBattleNo = 0;  //Matching 요청 받았을 때 받은 번호
        public byte m_nBattleType = 0; //0= Guild Battle, 1=Player Battle
        public string m_sEnemyAccount = null; //공개 ID
        public byte m_nMasterFlag = 0; //마스터 넣는지 확인 값
    }

    public class ReqStartMiniGame
    {
        //HEAD에서 팀코드 받아서 선택한 팀임을 확인
        public BaseCard m_tBaseCard; //마스터카드 정보
		public byte m_nPowerLevel = 0;
		public byte m_nSpeedLevel = 0;
		public byte m_nStrengthLevel = 0;
		public List<byte> m_cSelectPlayItem = new List<byte>(); //List에 넣는 것은 SELECT_PLAY_ITEM_TYPE 참조
        public int m_nRandomItem1 = 0;
        public int m_nRandomItem2 = 0;
    }
    public class ReqStartPlaySuperCup
    {
        public string m_sEnemyPubID = null;                  //상대방 공개 ID  
        //HEAD에서 팀코드 받아서 선택한 팀임을 확인
        public List<byte> m_cSelectPlayItem = new List<byte>(); //유저가 결정한 부스터 List에 넣는 것은 SELECT_PLAY_ITEM_TYPE 참조
        public string m_sEnemyProfileUrl = null;
        public int m_nOpenImageFlag = 0; //기존값과 다를 경우만 받는다 -1이면 OldImage
        public int m_nRandomItem1 = 0;
        public int m_nRandomItem2 = 0;
		public int m_nUseItemCode = 0;
    }
    public class ReqStartSinglePlay
    {
        public int m_nOtherTeamIndex = 0;  //Select한 상대 팀 ID
        //HEAD에서 팀코드 받아서 선택한 팀임을 확인
        public List<byte> m_cSelectPlayItem = new List<byte>(); //List에 넣는 것은 SELECT_PLAY_ITEM_TYPE 참조
        public int m_nRandomItem1 = 0;
        public int m_nRandomItem2 = 0;
		public int m_nUseItemCode = 0;
    }

    public class ReqStartSpecialPlay
    {
        public int m_nStageIndex = 0;
        public int m_nTeamIndex = 0;
        //HEAD에서 팀코드 받아서 선택한 팀임을 확인
        public List<byte> m_cSelectPlayItem = new List<byte>();  //유저가 결정한 부스터 List에 넣는 것은 SELECT_PLAY_ITEM_TYPE 참조
        public int m_nRandomItem1 = 0;
        public int m_nRandomItem2 = 0;
        public int m_nUseItemCode = 0;
        public string m_sRentUserPubID = null;                  //대여자 공개 ID - 본인인 경우 NULL
		/// <summary>
		/// The rented card and its abilities have no initializer and hold their types' defaults
		/// when left unset.
		/// </summary>
		public PLAYER_CARD m_tRentPlayerCard;
		public ABILITY_POINT m_tRentPlayerAbility;
    }

    public class ReqStopPlay
    {
        public byte m_PlayMode = 0;
    }
    public class ReqSuperCupInfo
    {
        public byte m_nInitialize = 0;
    }
    public class ReqTodaySpecialChoose
    {
        public byte m_nChooseType = 0;
    }

    public class ReqUpdateCondition
    {
        public byte m_nDeckNo = 0;
		public long m_nUniqueID = 0;
        public int m_nSlot = 0; //AUTO 리빌드 인경우에는 안보낸다.
        public byte m_nCurCondition = 0;
		public int m_nUseItemCode = 0;
    }
	
	/// <summary>
	/// Has the same fields as ReqUpdateCondition plus the int m_nCode.
	/// </summary>
	public class ReqUpdateConditionByGC
    {
        public byte m_nDeckNo = 0;
		public int m_nCode = 0;
		public long m_nUniqueID = 0;
        public int m_nSlot = 0; //AUTO 리빌드 인경우에는 안보낸다.
        public byte m_nCurCondition = 0;
		public int m_nUseItemCode = 0;
    }

	
	public class ReqUpdatePotential
    {
        public byte m_nDeckNo = 0;
        public long m_nUniqueID = 0; //AUTO 리빌드 인경우에는 각성 Exp사용
		public int m_nCardCode = 0;
        public int m_nSlot = 0;
        public int m_nReqType = 0;
		public int m_nUseItemCode = 0;
		public int m_nCurPotential = 0;
		public int m_nTeamPower = 0;
    }
    /// <summary>
    /// Has exactly the same fields as ReqUpdatePotential.
    /// </summary>
    public class ReqUpdatePotentialByExp
    {
        public byte m_nDeckNo = 0;
        public long m_nUniqueID = 0; //AUTO 리빌드 인경우에는 각성 Exp사용
		public int m_nCardCode = 0;
        public int m_nSlot = 0;
        public int m_nReqType = 0;
		public int m_nUseItemCode = 0;
		public int m_nCurPotential = 0;
		public int m_nTeamPower = 0;
    }

    /// <summary>
    /// Keeps only the deck, ID, card code, slot and request type of ReqUpdatePotentialByExp,
    /// dropping the item code, the potential and the team power.
    /// </summary>
    public class ReqUpdatePotentialEndByExp
    {
        public byte m_nDeckNo = 0;
		public long m_nUniqueID = 0;
        public int m_nCardCode = 0;
        public int m_nSlot = 0;
        public int m_nReqType = 0;
    }

	public class ReqUpdateTeamPower
    {
        public byte m_nDeckNo = 0;
        public int m_nTeamPower = 0;
    }

    public class ReqUseInGameBooster
    {
        public int m_nInGameBoosterCode = 0;
        public int m_nInGameBoosterCount = 0;
    }
	
	public class ReqUseItem
    {
        public int m_nItemCode = 0;
		public int m_nTeamPower = 0;
    }
    public class ReqVerifyPurchase
    {
        /// <summary>
        /// Purchase entries are plain strings; the list starts empty.
        /// </summary>
        public List<string> m_cPurchaseList = new List<string>();
    }
    public class ReqVipMileageInfo
    {
        public byte m_nVipInfoType = 0;     //0 = Vip 종류 정보, 1 = ALL
    }
    public class ReqWithDraw
    {
        public byte m_WithDraw = 0; //1= 유저 탈퇴, 2= 운영자 탈퇴
    }
}
