using ChaGuPacketLib.WebRes;
using PacketLib;
using WebIO;

/// <summary>
/// The slot names and result codes the request files use. A request files its callback, its saved
/// packet and its resend under one slot, so every slot name here is the CallBackType member whose
/// result the reply is processed under. Result codes follow ProcessCallBack: -1 when the reply
/// could not be read, -100 for a server Fail (resent), and a value of 0 or more reaches the caller.
/// </summary>
public partial class NetManager
{
    /// <summary>
    /// Returned to callers when the reply could not be read.
    /// </summary>
    public const int MSG_RECV_ERROR_CODE = -1;

    public enum GMR_RESULT
    {
        GMRRES_SUCCESS = 1,
        GMRRES_OK_FOR_NEW_USER = 2,                 // login key 108, no team name
        GMRRES_OK_FOR_NEW_USER_PREMIUM = 3,         // login key 109, no team data
        GMRRES_OK_FOR_CANCEL_UNREGISTER = 4,        // withdrawn account
        /// <summary>
        /// The client version check answers 3 when the client is below the forced version.
        /// </summary>
        GMRRES_VERSION_WARNING = 3,
    }

    public enum CallBackReturnCode
    {
        RECV = 1,
    }

    public enum WebErrorCode
    {
        INVALID_ERROR = -1,
        CHECK_TEAM = -100,
    }

    public enum CALLBACK_RESULT
    {
        NONE = 0,
        SUCCESS = 1,
        FAIL = -1,
        INVALID_PARAM = -100,
    }

    public enum WebResultPacket
    {
        SUCCESS = 1,
        FAIL = -1,
        GSFFAIL = -100,
    }

    public enum NetResultCode
    {
        NO_RESULT = 0,
        SUCCESS = 1,
        WRONG_TID = -1,
        FAIL = -100,
    }

    public enum GAME_RES_CODE
    {
        SUCCESS = 1,
        FAILED = -100,
    }

    /// <summary>
    /// Purchase and event failures the caller has to see, so they are positive.
    /// </summary>
    public enum ERROR_CODE
    {
        ERROR_ALEADY_PURCHASED = 9997,
        ERROR_GET_APPROVAL = 9998,
        ERROR_UNDEFINED = 9999,
    }

    public class WebPacket
    {
        public enum NoType
        {
            MY_TEAM_INFO_RES = CallBackType.MY_INFO,
        }
    }

    public enum WebPROTOCOL
    {
        WEB_REQLASTGROUPBLEAGUERESULT = CallBackType.LAST_GROUP_LEAGUE_RESULT,
        WEB_REQCURGROUPBLEAGUEINFO = CallBackType.CURRENT_GROUP_LEAGUE_INFO,
        WEB_REQBATTLELEAGUEHISTORY = CallBackType.BATTLE_GAME_HISTORY,
        WEB_REQDETAILTEAMINFO_V2 = CallBackType.BATTLE_TEAM_INFO,
        WEB_REQREFRESHFRIENDSCORE = CallBackType.FRIEND_TEAM_POWER,
        WEB_REQSTOPPLAY = CallBackType.STOP_GAME_PLAY,
        WEB_REQUSEINGAMEBOOSTER = CallBackType.USE_BATTLELEAGUE_INGAME_ITEM,
    }

    public enum PACKET_TYPE_CLIENT
    {
        CHANGE_PLAYER = CallBackType.CHANGE_PLAYER,
        CHANGE_TEAM_STAT = CallBackType.CHANGE_TEAM_STAT,
        LOAD_PLAYERCARDLOCKLIST = CallBackType.LOAD_PLAYERCARDLOCK,
        SAVE_PLAYERCARDLOCKLIST = CallBackType.SAVE_PLAYERCARDLOCK,
        SELECT_PLAYER_RECORD = CallBackType.SELECT_PLAYER_RECORD,
        PLAYER_INITLEVEL = CallBackType.PLAYER_INITLEVELUP,
        PLAYER_PLUSLEVELUP = CallBackType.PLAYER_PLUSLEVELUP,
    }

    public enum EWebPacketProtocol
    {
        WEB_REQ_COMBINE_PLAYER = CallBackType.PLAYER_COMBINE,
        WEB_REQ_UPDATE_POTENTIAL = CallBackType.PLAYER_POTENTIALUPDATE,
        WEB_REQ_LEVELUP_PLAYER_LASTABILITY = CallBackType.PLAYER_RECENTREDISTRIBUTEABILITY,
        WEB_REQ_LEVELUP_FAILCOUNT = CallBackType.PLAYER_LEVELUPFAILCOUNT,
        WEB_REQ_OPEN_PLAYER_PACK = CallBackType.OPEN_PLAYERPACK,
        WEB_REQ_MPLAYER_OPEN_PLAYER_PACK = CallBackType.OPEN_MULTIPLAYERPACK,
        WEB_REQ_OPEN_ITEM_PACK = CallBackType.OPEN_ITEMPACK,
        WEB_REQ_OPEN_TODAY_PACK = CallBackType.OPEN_TODAYPACK,
        WEB_REQ_TODAY_SPECIAL_INFO = CallBackType.TODAYSPECIAL_INFO,
        WEB_REQ_TODAY_SPECIAL_OPEN = CallBackType.TODAYSPECIAL_OPEN,
    }

    public enum EVENT_NAME
    {
        BUY_REALCASH_INIT = CallBackType.BUY_REALCASH_INIT,
        BUY_REALCASH_VERIFY = CallBackType.BUY_REALCASH_VERIFY,
        ALLEVENT_RECORD_REQUEST = CallBackType.ALLEVENT_RECORD,
        PLAYER_MULTIDECK_EXPANSION = CallBackType.MULTIDECK_EXPANSION,
        PLAYER_MULTIDECK_CHANGE = CallBackType.CHANGE_USE_MULTIDECK,
        PLAYER_MULTIDECK_CHANGE_NAME = CallBackType.MULTIDECK_CHANGE_NAME,
        BINGO_INFO_REQUEST = CallBackType.BINGO_INFO,
        BINGO_REWARD_REQUEST = CallBackType.BINGO_REWARD,
        CARDBOOK_OWNERSHIP_LIST_REQUEST = CallBackType.CARDBOOKSYNC,
        SUPERCUP_END_GAME_RESULT = CallBackType.SUPERCUP_END_GAME,
        SUPERCUP_UPDATE_TOKEN_REQUEST = CallBackType.SUPERCUP_RECHARGE_TOKEN,
        SEASON_INIT_REQUEST = CallBackType.SINGLE_LEAGUE_RESET,
    }

    public enum UniqueWebID
    {
        CARDBOOK_ADD = CallBackType.CARDBOOKADD,
        SUPERCUP_HISTORY = CallBackType.SUPERCUP_HISTORY,
        SUPERCUP_LAST_SEASON_RESULT = CallBackType.SUPERCUP_LAST_SEASON_RESULT,
        FIXEDCHARGECHECK = CallBackType.FIXEDCHARGECHECK,
        LIVEBATTLE_INFO = CallBackType.LIVEBATTLE_INFO,
        LIVEBATTLE_READY_MASTER = CallBackType.LIVEBATTLE_READY_MASTER,
        LIVEBATTLE_READY_CHALLENGER = CallBackType.LIVEBATTLE_READY_CHALLENGER,
    }

    public enum EProtocolType
    {
        SUPERCUP_INFO = CallBackType.SUPERCUP_INFO,
        FRIENDLY_MATCH_START = CallBackType.FRIENDLY_MATCH_START,
        FRIENDLY_MATCH_END = CallBackType.FRIENDLY_MATCH_END,
        TIMEBOX_INFO = CallBackType.TIMEBOX_INFO,
        TIMEBOX_OPEN = CallBackType.TIMEBOX_OPEN,
        ADV_BANNER = CallBackType.ADV_BANNER_INFO,
    }

    // These three are passed as plain ints, without a cast.
    public static class SMessage
    {
        public const int SuperCupInfo = (int)CallBackType.SUPERCUP_INFO;
        public const int SupercupGameStart = (int)CallBackType.SUPERCUP_START_GAME;
        public const int SuperCupGameEnd = (int)CallBackType.SUPERCUP_END_GAME;
        public const int RegisterRanking = (int)CallBackType.REGISTER_RANKING;
        public const int AnimationCollabo_StartGameResult = (int)CallBackType.ANIMATION_COLLABO_START_GAME;
        public const int AnimationCollabo_EndGame = (int)CallBackType.ANIMATION_COLLABO_END_GAME;
    }

    public static class _WEB_MessageType
    {
        public const int SOCIAL_POINT_SEND = (int)CallBackType.SEND_SOCIALPOINT;
        public const int GROUP_BATTLE_CONTINUE_WIN = (int)CallBackType.GROUPBATTLE_CONTINUE_WIN;
        public const int SPECIAL_GAME_START = (int)CallBackType.SPECIAL_START_GAME;
        public const int SPECIAL_GAME_END = (int)CallBackType.SPECIAL_END_GAME;
        public const int BUY_RANDOM_BOOSTERITEM = (int)CallBackType.BUY_RANDOM_BOOSTITEM;
    }

    public static class PKTNDEF
    {
        public const int PKT_CS_GOLDENGOAL_START = (int)CallBackType.GOLDENGOAL_START_GAME;
        public const int PKT_CS_GOLDENGOAL_END = (int)CallBackType.GOLDENGOAL_END_GAME;
        public const int PKT_CS_GOLDENGOAL_CHANGE_OTHER_TEAM = (int)CallBackType.GOLDENGOAL_CHANGE_ENEMY;
        public const int PKT_CS_GOLDENGOAL_CREATE_MISSION = (int)CallBackType.GOLDENGOAL_CREATE_MISSION;
        public const int PKT_CS_LAST_GOLDENGOAL_RESULT = (int)CallBackType.LAST_GOLDENGOAL_RESULT;
        public const int PKT_CS_WORLDCUP_INFO = (int)CallBackType.WORLDCUP_INFO;
        public const int PKT_CS_WORLDCUP_START = (int)CallBackType.WORLDCUP_START_GAME;
        /// <summary>
        /// The key a last-season reward request gets before the season's rewards are out.
        /// </summary>
        public const int RESCODE_CMN_REWARD_NOT_TIME = ResInfo.E_GoldenGoalRankRequestState;
    }

    public enum PktDefWebFailReason
    {
        DiffireentEntryBgroup = ResInfo.E_ResetGroupBattleLeague,
    }

    // Server values the replies carry.
    public enum GoldenGoalPlayState
    {
        CONTINUE_WIN = 1,       // 2 is a broken streak, 3 a new boss
    }

    public enum ContinueType
    {
        HALF_TIME = 2,          // a plus retry goes on with the half-time buff
    }

    public enum FinishType
    {
        NORMAL = 0,
    }

    public enum OPT_VALUE
    {
        VALUE_ON = 1,
    }

    public enum REWARD_STORAGE_TYPE
    {
        REWARD_STORAGE_TYPE_DIRECT = 0,
    }

    public enum EPC_RewardStorageType
    {
        INVENTORY = 0,
    }

    public enum BINGO_REWARD_TYPE
    {
        BINGO_REWARD_TYPE_REWARD = 1,
    }

    public enum PlayerSlotIndex
    {
        REPRESENT = 11,         // the manager card after the eleven players
    }

    public static class MatchMode
    {
        public const int SUPERCUP = GameManager.GameHistoryInfo.GAME_TYPE_SUPERCUP;
    }

    public static class MatchResult
    {
        public const int ENEMY_GIVE_UP = 4;
    }

    public static class BattleGroupType
    {
        public const int MY_HOME = 0;
    }

    // Compared with a goal's special-ball function type, so numbered apart from those (0-8,
    // 1000s and 5000s): no special-ball goal is taken for a penalty.
    public enum eHeadingType
    {
        PENALTY = 9001,
        PENALTYSHOOTOUT = 9002,
    }

    /// <summary>
    /// A stage's clear types, numbered as the lose-ball and create-item event types they are
    /// reported as.
    /// </summary>
    public enum eSpecialModeEventType
    {
        SORCERER_APPRENTICE_NUCLEAR_BALL = 1,
        HARRY_OWL = 2,
        HALLOWEEN_ROLLING_PUMPKIN = 3,
        FRANKENSTEIN_BALL = 5,
        RUGBY_SALVAGE = 6,
        RUGBY_PARRY = 7,
        SPARTA_SHIELD = 8,
        OIL_FALL = 9,
        SCORPION_HIJACK = 10,
        PHARAOH_TORNADO = 11,
        BROKE_SPARTA_SHIELD = 12,
        OIL_DRUM = 13,
        SPARTA_ARROW = 14,
        MUMMY_BANDAGE = 15,
        PHARAOH_STARGATE = 16,
        PHARAOH_CURSE = 17,
    }

    /// <summary>
    /// The same send, for the calls that name the request's type.
    /// </summary>
    void SendMessageToServer<T>(T sendPacket, OnWebResult callBackFunc, int sendType) where T : WebRequestBase
    {
        SendMessageToServer((WebRequestBase)sendPacket, callBackFunc, sendType);
    }
}
