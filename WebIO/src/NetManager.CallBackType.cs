public partial class NetManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Every request the client can send and await a reply for has one member here. Values run
    /// without gaps from 0 up to MAX, so a member's number equals its position in the list.
    /// </summary>
    public enum CallBackType
    {
        /// <summary>
        /// Explicit values fix each member's number regardless of declaration order. Reordering,
        /// inserting or deleting a line does not renumber the others, but reusing a number makes
        /// two names share one value.
        /// </summary>
        CHEAT = 0,
        CHECK_CLIENT_VERSION = 1,
        SECURITY_CERT = 2,
        LOGIN = 3,
        LOG_OUT = 4,
        PC_ID = 5,
        INVITE_POINT = 6,
        USE_INVITE_POINT = 7,
        UNREGISTER = 8,
        CANCEL_UNREGISTER = 9,
        CHECK_TEAM_NAME = 10,
        CREATE_TEAM_NAME = 11,
        CREATE_TEAM = 12,
        KEYPLAYER_RECORD = 13,
        RECHARGE_BALLPOINT = 14,
        SERVERTIME_SYNC = 15,
        LOGIN_CONNECT_REWARD = 16,
        CHANGE_OPTION_STATE = 17,
        REFRESH_PLAYERCARD_CONDITION = 18,
        REFRESH_PLAYERCARD_CONDITION_END_GAME = 19,
        CHECK_ATTENDANCE = 20,
        CHECK_ATTENDANCE_REWARD = 21,
        CHECK_MONTHLY_ATTENDANCE = 22,
        CHECK_MONTHLY_ATTENDANCE_REWARD = 23,
        CHANGE_PLAYER = 24,
        CHANGE_TEAM_STAT = 25,
        LOAD_PLAYERCARDLOCK = 26,
        SAVE_PLAYERCARDLOCK = 27,
        SELECT_PLAYER_RECORD = 28,
        REPRESENT_PLAYER = 29,
        PLAYER_LEVELUP = 30,
        PLAYER_INITLEVELUP = 31,
        PLAYER_PLUSLEVELUP = 32,
        PLAYER_INITPLUSLEVELUP = 33,
        UPDATE_TEAMPOWER = 34,
        PLAYER_GRADEUP = 35,
        PLAYER_GRADEUPEND = 36,
        MASTER_GRADEUP = 37,
        PLAYER_COMBINE = 38,
        PLAYER_POTENTIALUPDATE = 39,
        PLAYER_POTENTIALUPDATE_END = 40,
        PLAYER_REDISTRIBUTEABILITY = 41,
        PLAYER_RECENTREDISTRIBUTEABILITY = 42,
        PLAYER_LEVELUPFAILCOUNT = 43,
        SEND_SOCIALPOINT = 44,
        SOCIAL_POINT_SEND = SEND_SOCIALPOINT,    // the same slot under the name the send request files it by
        LOAD_POSTBOX = 45,
        RECEIVE_POSTITEM = 46,
        INVITE_KAKAO_FRIEND = 47,
        OPEN_PLAYERPACK = 48,
        OPEN_MULTIPLAYERPACK = 49,
        OPEN_ITEMPACK = 50,
        OPEN_TODAYPACK = 51,
        /// <summary>
        /// The three TODAYSPECIAL members form one flow: info, then open (purchase), then choose
        /// (the selection result).
        /// </summary>
        TODAYSPECIAL_INFO = 52, // 오늘의 스페셜 백 안내
        TODAYSPECIAL_OPEN = 53, // 오늘의 스페셜 백 구매
        TODAYSPECIAL_CHOOSE = 54, // 오늘의 스페셜 백 선택 결과
        OPEN_UNIFORMPACK = 55,
        USE_ITEM = 56,
        SELL_ITEM = 57,
        RECHANGE_ITEM = 58,
        SELL_PLAYERCARD = 59,
        RECOVER_PLAYERCONDITION = 60,
        MINIGAME_CHANGE_KICKER = 61,
        MINIGAME_START = 62,
        MINIGAME_LEVELUP = 63,
        MINIGAME_END = 64,
        MINIGAME_LASTFRIENDRESULT = 65,
        MY_INFO = 66,
        FRIEND_INFO = 67,
        TUTORIAL = 68,
        MISSION_INFO = 69,
        MISSION_CREATE = 70,
        MISSION_UPDATE = 71,
        MISSION_COMPLETE = 72,
        MISSION_DAY_REFRESH = 73,
        MISSION_REWARD = 74,
        GROUPBATTLE_CONTINUE_WIN = 75,
        GROUP_BATTLE_WINNING_STREAK = GROUPBATTLE_CONTINUE_WIN,
        NOT_JOIN_FRIEND_INFO = 76,
        LAST_FRIEND_LEAGUE_RESULT = 77,
        LAST_GROUP_LEAGUE_RESULT = 78,
        CURRENT_GROUP_LEAGUE_INFO = 79,
        BATTLE_GAME_HISTORY = 80,
        BATTLE_TEAM_INFO = 81,
        FRIEND_TEAM_POWER = 82,
        GROUP_TEAM_POWER = 83,
        STOP_GAME_PLAY = 84,
        USE_BATTLELEAGUE_INGAME_ITEM = 85,

        // 친선리그 게임 start, end
        FRIEND_BATTLE_START_GAME = 86,
        /// <summary>
        /// Each game mode is split into a START member and an END member with adjacent values. A
        /// handler for one mode usually expects both.
        /// </summary>
        FRIEND_BATTLE_END_GAME = 87,

        // 조별리그 게임 start, end
        GROUP_BATTLE_START_GAME = 88,
        GROUP_BATTLE_END_GAME = 89,

        // 스페셜모드 게임 start, end
        SPECIAL_START_GAME = 90,
        SPECIAL_END_GAME = 91,

        SPECIAL_RECHARGE_TICKET = 92,   // 스페셜모드 충전
        TICKET_REQUEST_FRIEND = 93,      // 친구에게 리저브 선수 요청

        BUY_RANDOM_BOOSTITEM = 94,      // 구입물품 가챠요청
        BUY_ITEM = 95,                  // bDirectConfirm일때, 일반 구매
        REBUYING_END = 96,              // 구입물품 가챠 끝 리스트에 반영하려고 보냄

        // 싱글모드
        SINGLE_LEAGUE_INFO = 97,          // 싱글모드 안내
        SINGLE_LEAGUE_GAME_START = 98,    // 싱글모드 게임시작
        SINGLE_LEAGUE_GAME_END = 99,      // 싱글모드 게임끝
        /// <summary>
        /// The two SINGLE_LEAGUE decision steps are numbered in order: BESTPLAYER is step 1 and
        /// REWARD is step 2.
        /// </summary>
        SINGLE_LEAGUE_BESTPLAYER = 100,    // 싱글모드 선수 결정 1 (BestPlayer) 
        SINGLE_LEAGUE_REWARD = 101,    // 싱글모드 선수 결정 2 (Reward)
        SINGLE_LEAGUE_RETURN_TO_LOBBY = 102,    // 싱글모드 메인으로
        SINGLE_LEAGUE_NEXT_LEAGUE_INFO = 103,   // 싱글모드 다음 리그 안내

        // 스페셜모드
        SPECIAL_MODE_INFO = 104,        // 스페셜모드 안내
        LOAN_PLAYER_DETAIL_INFO = 105,  // 빌려준 선수 상세 정보
        CANCEL_LOAN = 106,              // 임대 취소
        COMBINE_MASK = 107,           // 마스크 합성
        SPECIAL_CLEAR_OBSTACLE = 108,   // 장애물 제거
        SPECIAL_MODE_NEXTWORLD_OPEN = 109,   // 새로운 월드 오픈

        SPECIAL_MODE_OPENSTAGE = 110,   // 스페셜 모드 스테이지 오픈
        SPECIAL_MODE_BUFFINFO = 111,   // 스페셜 모드 보조 기능 구매

        BUY_REALCASH_INIT = 112,        // 실물결제
        /// <summary>
        /// From here on the members are written with leading commas. A new member needs its own
        /// leading comma and must go above MAX.
        /// </summary>
        BUY_REALCASH_VERIFY = 113

        , USEREVENT_RECORD = 114              // 유저 이벤트 기록
        , ALLEVENT_RECORD = 115              // 전체 이벤트 기록

        , MULTIDECK_EXPANSION = 116         // 멀티덱 확장
        , CHANGE_USE_MULTIDECK = 117         // 멀티덱을 변경
        , MULTIDECK_CHANGE_NAME = 118         // 멀티덱 이름 변경
        , GOLDENGOAL_ENTER_GAME = 119         // 결승골대결 입장 
          
        , GOLDENGOAL_START_GAME = 120         // 결승골대결 게임 시작
        , GOLDENGOAL_END_GAME = 121         // 결승골대결 게임 종료
        , GOLDENGOAL_CHANGE_ENEMY = 122         // 결승골대결 상대 재결정
        , GOLDENGOAL_CHANGE_OTHERTEAM = GOLDENGOAL_CHANGE_ENEMY
        , GOLDENGOAL_CREATE_MISSION = 123         // 결승골대결 미션 재생성
        , LAST_GOLDENGOAL_RESULT = 124         // 지난 결승골대결 결과.

        , WORLDCUP_INFO = 125               // 월드컵 정보.
        , PLAY_RANDOM = WORLDCUP_INFO       // the world cup info reply, which CheckJsonErrorPacket reads by hand
        , WORLDCUP_START_GAME = 126         // 월드컵 게임 시작
        , WORLDCUP_END_GAME = 127         // 월드컵 게임 종료
        , WORLDCUP_GACHA = 128         // 월드컵 가챠 뽑기

        , MONSTER_COLLABO_SCORE = 129         // 몬스터GT 컬래버 정보 및 랭킹.
        , MONSTER_COLLABO_START_GAME = 130         // 몬스터GT 컬래버 시작.
        , MONSTER_COLLABO_END_GAME = 131         // 몬스터GT 컬래버 종료.

        , ANIMATION_COLLABO_START_GAME = 132         // 타니포 컬래버 시작.
        , ANIMATION_COLLABO_END_GAME = 133         // 타니포 컬래버 종료.

        , REGISTER_RANKING = 134         // 일반 랭킹 등록

        , BINGO_INFO = 135         // 빙고 정보.
        , BINGO_REWARD = 136         // 빙고 보상 수령.

        , CARDBOOKSYNC = 137           // 카드북 연결 동기화
        , CARDBOOKADD = 138           // 카드북 등록

        , SUPERCUP_INFO                  = 139 // 슈퍼컵 정보
        , SUPERCUP_START_GAME            = 140 // 슈퍼컵 게임 시작 
        , SUPERCUP_END_GAME              = 141 // 슈퍼컵 게임 종료 
        , SUPERCUP_RECHARGE_TOKEN        = 142 // 슈퍼컵 토큰 충전 
        , SUPERCUP_HISTORY               = 143 // 슈퍼컵 히스토리 
        , SUPERCUP_LAST_SEASON_RESULT    = 144 // 슈퍼컵 지난 시즌 결과 

        // 회수 충전하기 (구매물품)
        , FIXEDCHARGECHECK               = 145 // 회수 충전하기 체크  

        , DETAILTACTICSTLOAD             = 146 // 세부전술로드
        , DETAILTACTICSTSAVE             = 147 // 세부전술저장

        // 실시간 대전
        , LIVEBATTLE_INFO                = 148 //앵방 문 || 낚시 문
        , LIVEBATTLE_READY_MASTER        = 149 // 대표팀
        , LIVEBATTLE_READY_CHALLENGER    = 150 // 도전팀
        , LIVEBATTLE_START               = 151 // 하트 차감
        , LIVEBATTLE_END                 = 152 // 이팩트와 스탬프
        , CHANGEPRESETNAME               = 153 // 덱세팅 1준비(이름)
        , CHANGEPRESETINDEX              = 154 // 덱세팅 2확정(인덱스)
        , SINGLE_LEAGUE_RESET            = 155 // 싱글블럭 초기화

        // 추가 기능
        , VIP_MILEAGE_INFO = 156         // VIP마일리지 정보
        , CHECK_NEWUSER_ADDEDATTENDANCE_REWARD = 157
        , CHECK_NEWUSER_ADDEDATTENDANCE_REWARD_STEP2 = 158
        , CHECK_COMEBACK_ADDEDATTENDANCE_REWARD = 159
        , CHECK_COMEBACK_ADDEDATTENDANCE_REWARD_STEP2 = 160

        // 럭키박스
        , LUCKYBOX_INFO = 161
        , LUCKYBOX_OPEN = 162
        , LUCKYBOX_RESET = 163

        , REGISTER_CHATTING_CACHE = 164

        // 승급전
        // 대회 시작, 대회정보, 1라운드 시작, 1라운드끝, 2라운드시작, 2라운드끝.....
        , CUPMODE_INFO                  = 165   // 대회 정보 요청 
        , CUPMODE_CREATE                = 166   // 대회 생성 
        , CUPMODE_START                 = 167   // 대회 시작(1라운드)
        , CUPMODE_AUTO_START            = 168   // 대회 자동 시작 요청 
        , CUPMODE_END                   = 169   // 대회 종료 
        , CUPMODE_AUTO_END              = 170   // 대회 자동 종료 요청 
        , CUPMODE_REWARD                = 171   // 대회 보상 요청 
        , CUPMODE_GIVEUP                = 172   // 대회 을 포기 
        , CUPMODE_CUTSCENE              = 173   // 컷씬 
        //  Scout 시스템
        , SCOUT_INFO                    = 174   // 스카웃 정보 요청 
        , SCOUT_ADDSCOUT                = 175   // 스카웃 추가 
        , SCOUT_STARTSCOUT              = 176   // 스카웃(대결) 시작
        , SCOUT_ENDSCOUT                = 177   // 스카웃(대결) 종료
        , SCOUT_DISPATCHSCOUT           = 178   // 스카웃 파견
        , SCOUT_LEVELUPSCOUT            = 179   // 스카웃 승급
        , SCOUT_LEVELUPSCOUTEND         = 180   // 스카웃 승급 종료

        , CUT_IN_UI                     = 181   // 컷인 UI (상대팀 UI 완료) 

        // 격림전
        , FRIENDLY_MATCH_START          = 182   // 격림전 시작
        , FRIENDLY_MATCH_END            = 183   // 격림전 종료

        , TIMEBOX_INFO                  = 184   // 타임박스 정보
        , TIMEBOX_OPEN                  = 185   // 타임박스 구매

        // 인게임 친구 기능
        , INGAME_FRIEND_INFO                = 186
        , INGAME_FRIEND_INFO_INGAME         = 187
        , INGAME_FRIEND_INFO_INGAME_REQ     = 188
        , INGAME_FRIEND_INFO_INGAME_RECV    = 189
        , INGAME_FRIEND_INFO_INGAME_RECOMM  = 190
        , INGAME_FRIEND_ADD                 = 191
        , INGAME_FRIEND_ACCEPT_OR_DECLINE   = 192
        , INGAME_FRIEND_DELETE              = 193
        , INGAME_FRIEND_SEARCH              = 194

        // 광고 배너
        , ADV_BANNER_INFO                   = 195
        , FACEBOOK_INVITE_REWARD            = 196   // 페북 초대, 수락, 첫결제 보상

        // GM 이벤트 
        , GM_EVENT_INFO                     = 197

        , MAX
    };
}
