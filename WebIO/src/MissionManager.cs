/*
 * Keeps the client's mission progress and sends it to the server through a request queue that
 * handles one request at a time. Each mission category has a list of MyMissionInfo entries, and
 * each entry's conditionInfoMap counts progress per condition type. Gameplay and menu events call
 * UpdateMissionListByConditionIndex, which edits those counters and records the deltas and the
 * changed missions. RequestUpdateMission and RequestCompleteMission pack these into SendBuffers,
 * and each result callback pops the head and sends the next buffer. Most handlers run
 * ClearCheckInfo, the updates, both requests, then ClearCheckInfo again; during a match the
 * updates go to copies of the lists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ChaGuPacketLib;
using ChaGuPacketLib.PktStruct;

/// <summary>
/// Singleton component that owns every mission list, the pending-delta bookkeeping and the outgoing
/// request queue. Other code reaches it through Instance. Most public methods are event hooks that
/// translate one game event into condition updates.
/// </summary>
public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Condition types that mission tables list in missionCondition. The integer value is the key
	/// used in every conditionInfoMap and in the per-condition delta maps, so a value must match
	/// the table data exactly. The numbering has gaps; for example nothing lies between 50 and 55.
	/// Families such as CLEAR_SPECIAL_STAGE_n, ALL_PLAYER_X_GRADE_CARD_n or COLLECT_MASK_... are
	/// updated together and told apart by each mission's min/max range.
	/// </summary>
	public enum MissionConditionType
	{
		GAME_CONNECT = 1,
		PLAY_SINGLE_LEAGUE = 2,
		PLAY_FRIEND_BATTLE_LEAGUE = 3,
		PLAY_GROUP_BATTLE_LEAGUE = 4,
		PLAY_MINIGAME = 5,
		SHORT_PASS_SINGLE_LEAGUE_BY_CONTROL = 6,
		LONG_PASS_SINGLE_LEAGUE_BY_CONTROL = 7,
		THROUGH_PASS_SINGLE_LEAGUE_BY_CONTROL = 8,
		CROSS_PASS_SINGLE_LEAGUE_BY_CONTROL = 9,
		HEADING_SHOOT_SINGLE_LEAGUE_BY_CONTROL = 10,
		SHOOT_SINGLE_LEAGUE_BY_CONTROL = 11,
		BREAK_THROUGH_SUCCESS_SINGLE_LEAGUE_BY_CONTROL = 12,
		PRESS_SUCCESS_SINGLE_LEAGUE_BY_CONTROL = 13,
		TACKLE_SUCCESS_SINGLE_LEAGUE_BY_CONTROL = 14,
		DRIBBLE_SINGLE_LEAGUE_BY_CONTROL = 15,
		FOUL_SINGLE_LEAGUE_BY_CONTROL = 16,
		USE_POTENTIAL_SINGLE_LEAGUE_BY_CONTROL = 17,
		SHOW_DETAIL_PLYAER_INFO = 18,
		CHANGE_PLAYER_CARD = 19,
		COMPARE_PLAYER_CARD = 20,
		SHOW_MANAGER_INFO = 21,
		LEVEL_UP_PLYAER_CARD = 22,
		COMBINE_PLAYER_CARD = 23,
		EQUIP_UNIFORM_CARD = 24,
		EQUIP_SHOES_CARD = 25,
		RECOVERY_CONDITION = 26,
		CHANGE_FORMATION = 27,
		ACTIVE_POTENTIAL = 28,
		GET_MAIL_GIFT = 29,
		BUY_PLAYER_CARD = 30,
		BUY_UNIFORM_CARD = 31,
		BUY_SHOES_CARD = 32,
		WIN_LOSE_NO_POINT_SINGLE_LEAGUE = 33,
		WIN_X_GOALIN_SINGLE_LEAGUE = 34,
		WIN_HAT_TRICK_SINGLE_LEAGUE = 35,
		WIN_X_POINTS_SINGLE_LEAGUE = 36,
		WIN_TURN_AROUND_SINGLE_LEAGUE = 37,
		WIN_X_LOSE_POINTS_SINGLE_LEAGUE = 38,
		WIN_LEAD_FIRST_HALF_SINGLE_LEAGUE = 39,
		WIN_X_GAME_SINGLE_LEAGUE = 40,
		AWARD_MANY_GOALIN_SINGLE_LEAGUE = 41,
		AWARD_MANY_ASSIST_SINGLE_LEAGUE = 42,
		AWARD_MANY_SAVING_SINGLE_LEAGUE = 43,
		MVP_PLAYER_7_POINT = 44,
		COMPLETE_X_CLUBOWNER_MISSION = 45,
		WIN_X_RIVAL_SINGLE_LEAGUE_SEASON = 46,
		WIN_X_CONTINUE_GAME_SINGLE_LEAGUE_SEASON = 47,
		AWARD_MANY_DEFENSE_SINGLE_LEAGUE = 48,
		SINGLE_LEAGUE_SEASON_3RD = 49,
		COMPLETE_ROOKIE_LEAGUE = 50,
		WIN_FRIEND_BATTLE_LEAGUE = 55,
		WIN_GROUP_BATTLE_LEAGUE = 56,
		GROUP_BATTLE_LEAGUE_RANKING_1 = 57,
		GROUP_BATTLE_INCREASE_LEAGUE_E = 58,
		GROUP_BATTLE_DECREASE_LEAGUE = 59,
		CLEAR_SPECIAL_STAGE_1 = 60,
		CLEAR_MINIGAME_STAGE_1 = 61,
		ACCUMULATE_X_GOALIN = 62,
		ACCUMULATE_X_PASS_SUCCESS = 63,
		ACCUMULATE_X_BREAK_THROUGH_SUCCESS = 64,
		ACCUMULATE_X_PRESS_SUCCESS = 65,
		ACCUMULATE_X_TACKLE_SUCCESS = 66,
		ACCUMULATE_X_USE_POTENTIAL = 67,
		ACCUMULATE_GOALIN_BY_CONTROL = 68,
		ACCUMULATE_PASS_SUCCESS_BY_CONTROL = 69,
		ACCUMULATE_BREAK_THROUGH_SUCCESS_BY_CONTROL = 70,
		ACCUMULATE_PRESS_SUCCESS_BY_CONTROL = 71,
		ACCUMULATE_TACKLE_SUCCESS_BY_CONTROL = 72,
		ACCUMULATE_USE_POTENTIAL_SUCCESS_BY_CONTROL = 73,
		OWN_BALL_X_SECONDS_1 = 74,
		ACCUMULATE_TOTAL_WIN_GAME_COUNT = 75,
		ACCUMULATE_TOTAL_LOSE_GAME_COUNT = 76,
		WIN_CONTINUE_SINGLE_LEAGUE = 77,
		X_GOALIN_ONEGAME = 79,
		X_LOSE_GOALIN_ONEGAME = 80,
		X_INVALID_SHOOT_ONEGAME = 81,
		ACCUMULATE_TOTAL_HAT_TRICK_COUNT = 82,
		ACCUMULATE_TOTAL_WIN_GAME_LOSE_NO_POINT = 83,
		ACCUMULATE_TOTAL_FOUL_COUNT = 84,
		OWN_GOAL = 85,
		WIN_WITH_BALL_POSSESSION_X_PERCENT = 86,
		PLAYER_POSITION_MATCHING_RATE_X_BELOW_1 = 87,
		PLAYER_CONDITION_X_BELOW_1 = 88,
		PLAY_GAME_SPECIFIC_FORMATION_442 = 89,
		HAVE_X_SPECIAL_GRADE_CARD = 90,
		HAVE_X_RARE_GRADE_CARD = 91,
		HAVE_X_ELITE_GRADE_CARD = 92,
		HAVE_X_MASTER_GRADE_CARD = 93,
		GET_X_GRADE_CARD_FIRST_TIME_1 = 94,
		CLUB_OR_NATION_SETDECK_FIRST_TIME = 95,
		HAVE_X_COUNT_PLAYER_CARD_1 = 96,
		TRY_LEVEL_UP_PLAYER_CARD_X_COUNT = 97,
		TRY_EVOLUTION_PLAYER_CARD_X_COUNT = 98,
		TRY_COMBINE_PLAYER_CARD_X_COUNT = 99,
		SUCCESS_LEVEL_UP_PLAYER_CARD_X_COUNT = 100,
		ACCUMULATE_NO_POINTS_LOSE_GAME_COUNT = 101,
		BALL_POSSESSION_LUCKY_BOY_X_VALUE = 102,
		ALL_PLAYER_X_GRADE_CARD_1 = 103,
		ACCUMULATE_WIN_X_GAME_SINGLE_LEAGUE_SINCE_GET_MISSION = 104,
		ACCUMULATE_WIN_X_GAME_BATTLE_LEAGUE_SINCE_GET_MISSION = 105,
		X_SCORE_MINIGAME = 106,
		SPECIAL_STAGE_3_STAR = 107,
		WIN_GAME_X_CONTINUE_BATTLE_LEABUE = 108,
		X_COMBO_MINIGAME = 109,
		ACCUMULATE_SPECIAL_LEAGUE_TOTAL_START_X_COUNT = 110,
		ACCUMULATE_HEADING_GOALIN_X_COUNT_SINGLE_LEAGUE_BY_CONTROL = 111,
		ACCUMULATE_DIVING_HEADING_GOALIN_X_COUNT = 112,
		GET_X_GOLD = 114,
		GIFT_BALL_TO_FRIEND = 116,
		ACCUMULATE_GOALIN_X_COUNT_SINCE_GET_MISSION = 117,
		ACCUMULATE_GOALIN_X_COUNT_BY_CONTROL_SINCE_GET_MISSION = 118,
		PLAY_SPECIAL_LEAGUE = 119,
		WIN_GAME_BALL_POSSESSION_X_BELOW = 120,
		ACCUMULATE_ASSIST_X_COUNT_BY_CONTROL = 121,
		PLAY_GAME_SPECIFIC_FORMATION_433 = 122,
		PLAY_GAME_SPECIFIC_FORMATION_361 = 123,
		PLAY_GAME_SPECIFIC_FORMATION_4231 = 124,
		PLAY_GAME_SPECIFIC_FORMATION_3421 = 125,
		PLAY_GAME_SPECIFIC_FORMATION_5221 = 126,
		PLAY_GAME_SPECIFIC_FORMATION_352 = 127,
		PLAY_GAME_SPECIFIC_FORMATION_4321 = 128,
		PLAY_GAME_SPECIFIC_FORMATION_343 = 129,
		COMPLETE_ALL_DAY_MISSION = 130,
		COMPLETE_AMATEUR_LEAGUE_1 = 131,
		COMPLETE_AMATEUR_LEAGUE_2 = 132,
		COMPLETE_AMATEUR_LEAGUE_3 = 133,
		COMPLETE_PRO_LEAGUE_1 = 134,
		COMPLETE_PRO_LEAGUE_2 = 135,
		COMPLETE_PRO_LEAGUE_3 = 136,
		COMPLETE_PRO_LEAGUE_4 = 137,
		COMPLETE_ALLSTAR_LEAGUE_1 = 138,
		COMPLETE_ALLSTAR_LEAGUE_2 = 139,
		COMPLETE_ALLSTAR_LEAGUE_3 = 140,
		COMPLETE_ALLSTAR_LEAGUE_4 = 141,
		COMPLETE_ALLSTAR_LEAGUE_5 = 142,
		COMPLETE_SUPERSTAR_LEAGUE_1 = 143,
		COMPLETE_SUPERSTAR_LEAGUE_2 = 144,
		COMPLETE_SUPERSTAR_LEAGUE_3 = 145,
		COMPLETE_SUPERSTAR_LEAGUE_4 = 146,
		COMPLETE_SUPERSTAR_LEAGUE_5 = 147,
		COMPLETE_SUPERSTAR_LEAGUE_6 = 148,
		COMPLETE_SUPERSTAR_LEAGUE_7 = 149,
		COMPLETE_SUPERSTAR_LEAGUE_8 = 150,
		COMPLETE_SUPERSTAR_LEAGUE_9 = 151,
		COMPLETE_SUPERSTAR_LEAGUE_10 = 152,
		GROUP_BATTLE_LEAGUE_RANKING_2 = 153,
		GROUP_BATTLE_INCREASE_LEAGUE_D = 154,
		GROUP_BATTLE_INCREASE_LEAGUE_C = 155,
		GROUP_BATTLE_INCREASE_LEAGUE_B = 156,
		GROUP_BATTLE_INCREASE_LEAGUE_A = 157,
		GROUP_BATTLE_INCREASE_LEAGUE_S = 158,
		GROUP_BATTLE_INCREASE_LEAGUE_R = 159,
		GROUP_BATTLE_INCREASE_LEAGUE_V = 160,
		GROUP_BATTLE_INCREASE_LEAGUE_VV = 161,
		CLEAR_SPECIAL_STAGE_2 = 162,
		CLEAR_SPECIAL_STAGE_3 = 163,
		CLEAR_SPECIAL_STAGE_4 = 164,
		CLEAR_SPECIAL_STAGE_5 = 165,
		CLEAR_SPECIAL_STAGE_6 = 166,
		CLEAR_SPECIAL_STAGE_7 = 167,
		CLEAR_SPECIAL_STAGE_8 = 168,
		CLEAR_SPECIAL_STAGE_9 = 169,
		CLEAR_MINIGAME_STAGE_2 = 170,
		CLEAR_MINIGAME_STAGE_3 = 171,
		CLEAR_MINIGAME_STAGE_4 = 172,
		CLEAR_MINIGAME_STAGE_5 = 173,
		OWN_BALL_X_SECONDS_2 = 174,
		GET_X_GRADE_CARD_FIRST_TIME_2 = 175,
		GET_X_GRADE_CARD_FIRST_TIME_3 = 176,
		HAVE_X_COUNT_PLAYER_CARD_2 = 177,
		HAVE_X_COUNT_PLAYER_CARD_3 = 178,
		HAVE_X_COUNT_PLAYER_CARD_4 = 179,
		ALL_PLAYER_X_GRADE_CARD_2 = 180,
		ALL_PLAYER_X_GRADE_CARD_3 = 181,
		ALL_PLAYER_X_GRADE_CARD_4 = 182,
		PLAYER_POSITION_MATCHING_RATE_X_BELOW_2 = 183,
		PLAYER_CONDITION_X_BELOW_2 = 184,
		PLAYER_CONDITION_X_BELOW_3 = 185,
		MARKET_REVIEW = 186,
		GOLDENGOAL_X_CONTINUE_WIN = 187,
		INVITE_FRIEND = 188,
		COLLECT_MASK_ALL_1 = 189,
		COLLECT_MASK_ALL_2 = 190,
		COLLECT_MASK_ALL_3 = 191,
		COLLECT_MASK_ALL_4 = 192,
		COLLECT_MASK_BOMB_LEVEL_1 = 201,
		COLLECT_MASK_BOMB_LEVEL_5 = 202,
		COLLECT_MASK_BOMB_LEVEL_10 = 203,
		COLLECT_MASK_BOMB_LEVEL_15 = 204,
		COLLECT_MASK_BOMB_LEVEL_20 = 205,
		COLLECT_MASK_PUMPKIN_LEVEL_1 = 206,
		COLLECT_MASK_PUMPKIN_LEVEL_5 = 207,
		COLLECT_MASK_PUMPKIN_LEVEL_10 = 208,
		COLLECT_MASK_PUMPKIN_LEVEL_15 = 209,
		COLLECT_MASK_PUMPKIN_LEVEL_20 = 210,
		COLLECT_MASK_FRANKEN_LEVEL_1 = 211,
		COLLECT_MASK_FRANKEN_LEVEL_5 = 212,
		COLLECT_MASK_FRANKEN_LEVEL_10 = 213,
		COLLECT_MASK_FRANKEN_LEVEL_15 = 214,
		COLLECT_MASK_FRANKEN_LEVEL_20 = 215,
		COLLECT_MASK_RUGBY_LEVEL_1 = 216,
		COLLECT_MASK_RUGBY_LEVEL_5 = 217,
		COLLECT_MASK_RUGBY_LEVEL_10 = 218,
		COLLECT_MASK_RUGBY_LEVEL_15 = 219,
		COLLECT_MASK_RUGBY_LEVEL_20 = 220,
		COLLECT_MASK_SUPERBOMB_LEVEL_1 = 221,
		COLLECT_MASK_SUPERBOMB_LEVEL_5 = 222,
		COLLECT_MASK_SUPERBOMB_LEVEL_10 = 223,
		COLLECT_MASK_SUPERBOMB_LEVEL_15 = 224,
		COLLECT_MASK_SUPERBOMB_LEVEL_20 = 225,
		COLLECT_MASK_SUPERPUMPKIN_LEVEL_1 = 226,
		COLLECT_MASK_SUPERPUMPKIN_LEVEL_5 = 227,
		COLLECT_MASK_SUPERPUMPKIN_LEVEL_10 = 228,
		COLLECT_MASK_SUPERPUMPKIN_LEVEL_15 = 229,
		COLLECT_MASK_SUPERPUMPKIN_LEVEL_20 = 230,
		COLLECT_MASK_SUPERFRANKEN_LEVEL_1 = 231,
		COLLECT_MASK_SUPERFRANKEN_LEVEL_5 = 232,
		COLLECT_MASK_SUPERFRANKEN_LEVEL_10 = 233,
		COLLECT_MASK_SUPERFRANKEN_LEVEL_15 = 234,
		COLLECT_MASK_SUPERFRANKEN_LEVEL_20 = 235,
		COLLECT_MASK_SUPERRUGBY_LEVEL_1 = 236,
		COLLECT_MASK_SUPERRUGBY_LEVEL_5 = 237,
		COLLECT_MASK_SUPERRUGBY_LEVEL_10 = 238,
		COLLECT_MASK_SUPERRUGBY_LEVEL_15 = 239,
		COLLECT_MASK_SUPERRUGBY_LEVEL_20 = 240,
		COLLECT_MASK_ARAB_LEVEL_1 = 241,
		COLLECT_MASK_ARAB_LEVEL_5 = 242,
		COLLECT_MASK_ARAB_LEVEL_10 = 243,
		COLLECT_MASK_ARAB_LEVEL_15 = 244,
		COLLECT_MASK_ARAB_LEVEL_20 = 245,
		COLLECT_MASK_SOLDIER_LEVEL_1 = 246,
		COLLECT_MASK_SOLDIER_LEVEL_5 = 247,
		COLLECT_MASK_SOLDIER_LEVEL_10 = 248,
		COLLECT_MASK_SOLDIER_LEVEL_15 = 249,
		COLLECT_MASK_SOLDIER_LEVEL_20 = 250,
		COLLECT_MASK_MUMMY_LEVEL_1 = 251,
		COLLECT_MASK_MUMMY_LEVEL_5 = 252,
		COLLECT_MASK_MUMMY_LEVEL_10 = 253,
		COLLECT_MASK_MUMMY_LEVEL_15 = 254,
		COLLECT_MASK_MUMMY_LEVEL_20 = 255,
		COLLECT_MASK_PHARAO_LEVEL_1 = 256,
		COLLECT_MASK_PHARAO_LEVEL_5 = 257,
		COLLECT_MASK_PHARAO_LEVEL_10 = 258,
		COLLECT_MASK_PHARAO_LEVEL_15 = 259,
		COLLECT_MASK_PHARAO_LEVEL_20 = 260,
		COLLECT_MASK_LUXURY_LEVEL_1 = 261,
		COLLECT_MASK_LUXURY_LEVEL_5 = 262,
		COLLECT_MASK_LUXURY_LEVEL_10 = 263,
		COLLECT_MASK_LUXURY_LEVEL_15 = 264,
		COLLECT_MASK_LUXURY_LEVEL_20 = 265,
		COLLECT_MASK_WARRIOR_LEVEL_1 = 266,
		COLLECT_MASK_WARRIOR_LEVEL_5 = 267,
		COLLECT_MASK_WARRIOR_LEVEL_10 = 268,
		COLLECT_MASK_WARRIOR_LEVEL_15 = 269,
		COLLECT_MASK_WARRIOR_LEVEL_20 = 270,
		COLLECT_MASK_EMPEROR_LEVEL_1 = 271,
		COLLECT_MASK_EMPEROR_LEVEL_5 = 272,
		COLLECT_MASK_EMPEROR_LEVEL_10 = 273,
		COLLECT_MASK_EMPEROR_LEVEL_15 = 274,
		COLLECT_MASK_EMPEROR_LEVEL_20 = 275,
		COLLECT_MASK_BLACK_LEVEL_1 = 276,
		COLLECT_MASK_BLACK_LEVEL_5 = 277,
		COLLECT_MASK_BLACK_LEVEL_10 = 278,
		COLLECT_MASK_BLACK_LEVEL_15 = 279,
		COLLECT_MASK_BLACK_LEVEL_20 = 280,
		SUPERCUP_X_CONTINUE_WIN = 281,
		PLAY_SUPERCUP_LEAGUE = 282,
		/// <summary>
		/// Chosen by club code in CollectClubPlayer; the suffix of each name equals its value.
		/// </summary>
		COLLECT_CLUB_PLAYER_283 = 283,
		COLLECT_CLUB_PLAYER_284 = 284,
		COLLECT_CLUB_PLAYER_285 = 285,
		COLLECT_CLUB_PLAYER_286 = 286,
		COLLECT_CLUB_PLAYER_287 = 287,
		COLLECT_CLUB_PLAYER_288 = 288,
		COLLECT_CLUB_PLAYER_289 = 289,
		COLLECT_CLUB_PLAYER_290 = 290,
		COLLECT_CLUB_PLAYER_291 = 291,
		COLLECT_CLUB_PLAYER_292 = 292,
		COLLECT_CLUB_PLAYER_293 = 293,
		COLLECT_CLUB_PLAYER_294 = 294,
		COLLECT_CLUB_PLAYER_295 = 295,
		COLLECT_CLUB_PLAYER_296 = 296,
		COLLECT_CLUB_PLAYER_297 = 297,
		COLLECT_CLUB_PLAYER_298 = 298,
		COLLECT_CLUB_PLAYER_299 = 299,
		COLLECT_CLUB_PLAYER_300 = 300,
		COLLECT_CLUB_PLAYER_301 = 301,
		COLLECT_CLUB_PLAYER_302 = 302,
		COLLECT_CLUB_PLAYER_303 = 303,
		COLLECT_CLUB_PLAYER_304 = 304,
		COLLECT_CLUB_PLAYER_305 = 305,
		COLLECT_CLUB_PLAYER_306 = 306,
		/// <summary>
		/// Chosen by nation code in CollectNationPlayer, where nation code n maps to value 306 + n.
		/// </summary>
		COLLECT_NATION_PLAYER_307 = 307,
		COLLECT_NATION_PLAYER_308 = 308,
		COLLECT_NATION_PLAYER_309 = 309,
		COLLECT_NATION_PLAYER_310 = 310,
		COLLECT_NATION_PLAYER_311 = 311,
		COLLECT_NATION_PLAYER_312 = 312,
		COLLECT_NATION_PLAYER_313 = 313,
		COLLECT_NATION_PLAYER_314 = 314,
		COLLECT_NATION_PLAYER_315 = 315,
		COLLECT_NATION_PLAYER_316 = 316,
		COLLECT_NATION_PLAYER_317 = 317,
		COLLECT_NATION_PLAYER_318 = 318,
		COLLECT_NATION_PLAYER_319 = 319,
		COLLECT_NATION_PLAYER_320 = 320,
		COLLECT_NATION_PLAYER_321 = 321,
		COLLECT_NATION_PLAYER_322 = 322,
		COLLECT_NATION_PLAYER_323 = 323,
		COLLECT_NATION_PLAYER_324 = 324,
		COLLECT_NATION_PLAYER_325 = 325,
		COLLECT_NATION_PLAYER_326 = 326,
		COLLECT_NATION_PLAYER_327 = 327,
		COLLECT_NATION_PLAYER_328 = 328,
		COLLECT_NATION_PLAYER_329 = 329,
		COLLECT_NATION_PLAYER_330 = 330,
		COLLECT_NATION_PLAYER_331 = 331,
		COLLECT_NATION_PLAYER_332 = 332,
		COLLECT_NATION_PLAYER_333 = 333,
		COLLECT_NATION_PLAYER_334 = 334,
		COLLECT_NATION_PLAYER_335 = 335,
		COLLECT_NATION_PLAYER_336 = 336,
		COLLECT_NATION_PLAYER_337 = 337,
		COLLECT_NATION_PLAYER_338 = 338,
		COLLECT_NATION_PLAYER_339 = 339,
		COLLECT_NATION_PLAYER_340 = 340,
		COLLECT_NATION_PLAYER_341 = 341,
		COLLECT_NATION_PLAYER_342 = 342,
		COLLECT_NATION_PLAYER_343 = 343,
		COLLECT_NATION_PLAYER_344 = 344,
		/// <summary>
		/// Unlike the other COLLECT_NATION entries, this one is credited by CollectPlayer with a
		/// player index as the achieved value. CheckMissionFor355 gathers the indices that missions
		/// name in their min/max ranges.
		/// </summary>
		COLLECT_NATION_PLAYER_355 = 355,
		
		/// <summary>
		/// Values from 1001 up form a second block. The cup-mode group and the random-friends group
		/// each have thirteen entries in the same order. EndGame fills both groups with parallel
		/// calculations, except the GET_STAR entries; GetNewStarCupModeState credits the cup-mode
		/// one.
		/// </summary>
		PLAY_CUP_MODE_GAME = 1001,
		PLAY_CUP_MODE_WIN_STREAK = 1002,
		PLAY_CUP_MODE_GET_STAR = 1003,
		PLAY_CUP_MODE_WIN_SHUT_OUT = 1004,
		PLAY_CUP_MODE_WIN_WITH_GOAL = 1005,
		PLAY_CUP_MODE_WIN_HAT_TRICK = 1006,
		PLAY_CUP_MODE_WIN_WITH_GOAL_DIFF = 1007,
		PLAY_CUP_MODE_WIN_TURN_AROUND = 1008,
		PLAY_CUP_MODE_WIN_WITH_X_LOSE_GOAL = 1009,
		PLAY_CUP_MODE_WIN_WITH_LEAD_FIRST_HALF = 1010,
		PLAY_CUP_MODE_WIN = 1011,
		PLAY_CUP_MODE_MANUAL_HEADING_GOAL = 1012,
		PLAY_CUP_MODE_MANUAL_ASSIST = 1013,
		
		PLAY_RANDOM_FRIENDS_GAME = 1014,
		PLAY_RANDOM_FRIENDS_WIN_STREAK = 1015,
		PLAY_RANDOM_FRIENDS_GET_STAR = 1016,
		PLAY_RANDOM_FRIENDS_WIN_SHUT_OUT = 1017,
		PLAY_RANDOM_FRIENDS_WIN_WITH_GOAL = 1018,
		PLAY_RANDOM_FRIENDS_WIN_HAT_TRICK = 1019,
		PLAY_RANDOM_FRIENDS_WIN_WITH_GOAL_DIFF = 1020,
		PLAY_RANDOM_FRIENDS_WIN_TURN_AROUND = 1021,
		PLAY_RANDOM_FRIENDS_WIN_WITH_X_LOSE_GOAL = 1022,
		PLAY_RANDOM_FRIENDS_WIN_WITH_LEAD_FIRST_HALF = 1023,
		PLAY_RANDOM_FRIENDS_WIN = 1024,
		PLAY_RANDOM_FRIENDS_MANUAL_HEADING_GOAL = 1025,
		PLAY_RANDOM_FRIENDS_MANUAL_ASSIST = 1026,
		
		/// <summary>
		/// Two cup-mode progress conditions that no method in this class credits directly.
		/// </summary>
		PLAY_CUP_MODE_COMPLETE_ACT = 1027,
		PLAY_CUP_MODE_COMPLETE_ONE_CUP = 1028,
		
		CONNECT_TO_FACEBOOK = 1029,
		/// <summary>
		/// Three entries per act (easy, normal, hard) for acts 1 to 8 in order.
		/// CheckAchievementComplete credits each one when the cleared-stage count for that act and
		/// difficulty reaches the act's cup count.
		/// </summary>
		ACHIEVE_CUP_ACT1_EASY_CLEAR = 1030,
		ACHIEVE_CUP_ACT1_NORMAL_CLEAR = 1031,
		ACHIEVE_CUP_ACT1_HARD_CLEAR = 1032,
		ACHIEVE_CUP_ACT2_EASY_CLEAR = 1033,
		ACHIEVE_CUP_ACT2_NORMAL_CLEAR = 1034,
		ACHIEVE_CUP_ACT2_HARD_CLEAR = 1035,
		ACHIEVE_CUP_ACT3_EASY_CLEAR = 1036,
		ACHIEVE_CUP_ACT3_NORMAL_CLEAR = 1037,
		ACHIEVE_CUP_ACT3_HARD_CLEAR = 1038,
		ACHIEVE_CUP_ACT4_EASY_CLEAR = 1039,
		ACHIEVE_CUP_ACT4_NORMAL_CLEAR = 1040,
		ACHIEVE_CUP_ACT4_HARD_CLEAR = 1041,
		ACHIEVE_CUP_ACT5_EASY_CLEAR = 1042,
		ACHIEVE_CUP_ACT5_NORMAL_CLEAR = 1043,
		ACHIEVE_CUP_ACT5_HARD_CLEAR = 1044,
		ACHIEVE_CUP_ACT6_EASY_CLEAR = 1045,
		ACHIEVE_CUP_ACT6_NORMAL_CLEAR = 1046,
		ACHIEVE_CUP_ACT6_HARD_CLEAR = 1047,
		ACHIEVE_CUP_ACT7_EASY_CLEAR = 1048,
		ACHIEVE_CUP_ACT7_NORMAL_CLEAR = 1049,
		ACHIEVE_CUP_ACT7_HARD_CLEAR = 1050,
		ACHIEVE_CUP_ACT8_EASY_CLEAR = 1051,
		ACHIEVE_CUP_ACT8_NORMAL_CLEAR = 1052,
		ACHIEVE_CUP_ACT8_HARD_CLEAR = 1053,
		
		/// <summary>
		/// Credited once by CheckDownloadCommentary.
		/// </summary>
		DOWNLOAD_COMMENTARY = 1078,
	};
	
	
	// MyMissionInfo.missionState: 0 진행 중, 1 완료(보상 전)
	public enum MissionState
	{
		/// <summary>
		/// The only named state. The code compares missionState with bare literals, using 0 for
		/// running, 1 for this state, and 2 in sorting and in event-mission handling.
		/// </summary>
		Complete_No_Reward_Received = 1,
	}

	// SetSetDeck 의 세트 종류 (세트 테이블 set_type)
	public static class SetDeckType
	{
		/// <summary>
		/// Values accepted by SetSetDeck, which returns early for any other number.
		/// </summary>
		public const int NATION = 1;
		public const int CLUB = 2;
	}

	/// <summary>
	/// Client view of one mission: the table row it comes from, the progress state reported by the
	/// server, the reward flag, and the per-condition counters.
	/// </summary>
	public class MyMissionInfo
	{
		/// <summary>
		/// Mission number within its type. A mission is identified by this number together with
		/// missionTable.missionType, because UpdateWaitCompleteListMissionState matches server
		/// results on both.
		/// </summary>
		public int missionIndex;
		/// <summary>
		/// Table row holding the conditions, their min/max ranges, the required counts, listOrder
		/// and missionType. Most methods read it without a null check.
		/// </summary>
		public GameManager.MissionTable missionTable;
		/// <summary>
		/// 0 while running and 1 when completed. 2 can also come from the server:
		/// SortMissionCompare2 treats it as finished, and UpdateWaitCompleteListMissionState logs
		/// it as a failure for event missions. Anything above 0 stops updates and completion
		/// checks.
		/// </summary>
		public int missionState;
		/// <summary>
		/// True once the reward for a completed mission has been received. Every comparer puts
		/// missions that are complete but not yet rewarded first.
		/// </summary>
		public bool bRewardState;
		
		/// <summary>
		/// Single-league round the mission belongs to. NetResultMissionInfo overwrites it with the
		/// server's reply parsed as an int, and each ChangeConditionInfo copies it into its round
		/// field.
		/// </summary>
		public int missionRound;
		
		/// <summary>
		/// Progress per condition-type value. MakeConditionMap seeds a zero for each positive
		/// condition in the table. In-game copies also keep a snapshot of every entry under the key
		/// plus 100000000.
		/// </summary>
		public Dictionary<int, int> conditionInfoMap = new Dictionary<int, int>();
		
		/// <summary>
		/// -1 while no request is pending for this mission. CheckCompleteMission sets 1 when it
		/// queues a completion, and the expiry paths set 2. While the value is 0 or above, the
		/// mission takes no further updates or completion checks;
		/// UpdateWaitCompleteListMissionState sets it back to -1.
		/// </summary>
		public int sendMissionState = -1;
	}
	
	/// <summary>
	/// One progress delta to send in an update request: which mission and condition changed, by how
	/// much, and for which round.
	/// </summary>
	public class ChangeConditionInfo
	{
		public GameManager.MissionTable.MISSION_TYPE missionType;
		public int missionIndex;
		public int conditionIndex;
		/// <summary>
		/// The difference applied, not the new total. In max mode it is the new value minus the old
		/// one; in add mode it is the clamped amount added.
		/// </summary>
		public int changeValue;
		/// <summary>
		/// Copied from MyMissionInfo.missionRound. FB_UpdateRequest sends 0 here.
		/// </summary>
		public int round;
	}
	
	
	/// <summary>
	/// Cached singleton, filled lazily by Instance.
	/// </summary>
	private static MissionManager _instance;
	
	/// <summary>
	/// Set only by OnDestroy and never cleared in this class, so once true it stays true for the
	/// rest of the run.
	/// </summary>
	public static bool destroyThis = false;
	
	/// <summary>
	/// Resolves the singleton lazily: first any MissionManager already in the loaded scenes,
	/// otherwise a new GameObject with the component attached. Unity's overloaded null check treats
	/// a destroyed component as null, so a read after destruction runs this search again and may
	/// create a fresh, empty manager.
	/// </summary>
	public static MissionManager Instance { get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(MissionManager)) as MissionManager;
				
				if (_instance == null) {
					var obj = new GameObject("MissionManager", typeof(MissionManager));
					_instance = obj.GetComponent<MissionManager>();
				}				
			}
			return _instance;
		}
	}
	
	
	
	/// <summary>
	/// Day missions as last sent by the server. RefreshDayMissionList rebuilds this list from
	/// scratch, and CreateMission and NetResultMissionInfo can append to it.
	/// </summary>
	public List<MyMissionInfo> dayMissionList = new List<MyMissionInfo>();
	/// <summary>
	/// Time of the last day-refresh request. Update uses it to keep such requests at least 60
	/// seconds apart.
	/// </summary>
	public DateTime lastDayRefreshRequestDate;
	
	/// <summary>
	/// Basic missions. CheckBasicMission keeps at most five of them running, and only entries
	/// confirmed by a create reply are added, apart from the locally added mission 3029.
	/// </summary>
	public List<MyMissionInfo> basicMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Holds at most one running mission after CheckCreateMission prunes it. GetRunningRivalMission
	/// returns its first entry whatever its state.
	/// </summary>
	public List<MyMissionInfo> rivalMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Same single-running-mission rule as the rival list. Entries are added on a create reply from
	/// CheckClubOwnerMission.
	/// </summary>
	public List<MyMissionInfo> clubOwnerMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Season missions. They are updated like other lists but GetCurrentCompleteMissionList always
	/// skips them, and CheckCompleteAllMission does not scan them.
	/// </summary>
	public List<MyMissionInfo> seasonMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Challenge missions. CheckCreateMission adds a local entry for every table row without a
	/// create request, and their counters are taken from the server's per-condition totals.
	/// </summary>
	public List<MyMissionInfo> challengeMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Holds the current event mission. UpdateWaitCreateEventMission empties it before the next one
	/// is stored.
	/// </summary>
	public List<MyMissionInfo> eventMissionList = new List<MyMissionInfo>();
	/// <summary>
	/// Throttles the expiry completion request in Update to at most one every 10 seconds.
	/// </summary>
	public DateTime lastEventRefreshRequestDate;
	
	/// <summary>
	/// Bingo missions. They are skipped by the list-wide update while bingo clear time is on or
	/// when bExceptBingo is set.
	/// </summary>
	public List<MyMissionInfo> bingoMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Cup-mode missions. They are updated with the other lists, but neither
	/// CheckCompleteAllMission nor the in-game copy step covers them.
	/// </summary>
	public List<MyMissionInfo> cupmodeMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// Achievement missions. They are created locally like challenge missions and drive the
	/// platform achievement unlocks in CheckPlatformAchievements.
	/// </summary>
	public List<MyMissionInfo> achievementMissionList = new List<MyMissionInfo>();
	
	/// <summary>
	/// True from queuing a day-refresh request until ResultMissionDayRefresh runs, so Update does
	/// not queue a second one.
	/// </summary>
	public bool bWaitRefreshDayMission;
	/// <summary>
	/// Set when Update queues an expiry completion for the event mission. Cleared when
	/// UpdateWaitCompleteListMissionState handles any event-mission result, or by ClearAllMission.
	/// </summary>
	public bool bWaitRefreshEventMission;
	
	/// <summary>
	/// Calendar date the day missions belong to. Update compares only its year, month and day with
	/// the current time.
	/// </summary>
	public DateTime dayMissionDate;
	/// <summary>
	/// Expiry time of the running event mission, set in UpdateWaitCreateEventMission. Once the time
	/// left is negative, the mission counts as expired.
	/// </summary>
	public DateTime eventMissionDate;
	
	/// <summary>
	/// Missions whose counters changed since the last ClearCheckInfo. Only the keys are read;
	/// GetCurrentCompleteMissionList checks completion for exactly these missions.
	/// </summary>
	public Dictionary<MyMissionInfo, bool> checkCompleteMap = new Dictionary<MyMissionInfo, bool>();
	/// <summary>
	/// Pending deltas for mission types other than challenge and achievement. It holds at most one
	/// record per mission type, mission index and condition within a cycle.
	/// </summary>
	public List<ChangeConditionInfo> changeConditionInfoList = new List<ChangeConditionInfo>();
	
	/// <summary>
	/// Pending challenge deltas keyed by condition type alone. Across all challenge missions, only
	/// the first change of a given condition in a cycle is recorded.
	/// </summary>
	public Dictionary<int, ChangeConditionInfo> challengeChangeConditionInfoMap = new Dictionary<int, ChangeConditionInfo>();
	/// <summary>
	/// Same keying and first-change-wins rule as the challenge map, for achievement missions.
	/// </summary>
	public Dictionary<int, ChangeConditionInfo> achievementChangeConditionInfoMap = new Dictionary<int, ChangeConditionInfo>();
	
	public int totalDayMissionRewardCardCost;
	
	/// <summary>
	/// Game kind of the last EndGame call: 0 single league, 1 friend battle, 2 group battle, 3
	/// special, 4 cup, 5 friendly. ClearEndGameInfo reads it.
	/// </summary>
	private int lastGameEndType;
	
	/// <summary>
	/// One queued server request. SendFirstBufferToServer checks the fields in order (refresh flag,
	/// created mission, completion list, change lists) and sends only the first kind it finds.
	/// Every caller therefore fills a buffer for a single purpose.
	/// </summary>
	private class SendBuffer
	{
		public bool bRequestRefreshDayMission;
		/// <summary>
		/// Mission waiting for a create reply. NetResultMissionInfo adds it to the list of its type
		/// only when the reply is positive.
		/// </summary>
		public MyMissionInfo waitCreateMission;
		public List<MyMissionInfo> waitCompleteList = new List<MyMissionInfo>();
		/// <summary>
		/// Deltas for the non-challenge types. They hold the same ChangeConditionInfo objects as
		/// changeConditionInfoList, copied by reference when the buffer is built.
		/// </summary>
		public List<ChangeConditionInfo> waitChangeConditionList = new List<ChangeConditionInfo>();
		public List<ChangeConditionInfo> waitChallengeChangeConditionList = new List<ChangeConditionInfo>();
		public List<ChangeConditionInfo> waitAchievementChangeConditionList = new List<ChangeConditionInfo>();
	}
	/// <summary>
	/// FIFO of pending requests. Index 0 is the request in flight while bWaitServerResult is true,
	/// and every result callback removes index 0.
	/// </summary>
	private List<SendBuffer> waitBufferList = new List<SendBuffer>();
	/// <summary>
	/// Cleared buffers kept for reuse by GetSendBuffer. ReturnSendBuffer is the only method that
	/// adds to it.
	/// </summary>
	private List<SendBuffer> poolBufferList = new List<SendBuffer>();
	
	
	/// <summary>
	/// True while the request at the head of waitBufferList is outstanding. SendBufferToServer only
	/// starts sending when it is false, and the result callbacks set it from whether more buffers
	/// are queued.
	/// </summary>
	private bool bWaitServerResult;
	
	/// <summary>
	/// Set when the server answers an event-mission creation with index 0 or less.
	/// CheckEventMission then stops creating event missions, and IsFinishEventMission can report
	/// true.
	/// </summary>
	private bool bFinishEventMission;
	
	/// <summary>
	/// When true, the list-wide update goes only to the in-game copies, and EndGame skips every
	/// whole-game count.
	/// </summary>
	public bool bInGameCheck = false;	// 인게임 체크 여부
	/// <summary>
	/// Read by UpdateWaitCompleteListMissionState when it is called with bEndSingleLeague, and
	/// cleared after that call. ClearAllMission also clears it.
	/// </summary>
	public List<MyMissionInfo> singleLeagueEndGameSendCompleteList = new List<MyMissionInfo>();	// 싱글리그 종료 후 보낸 완료요청 리스트
	public List<MyMissionInfo> cupModeEndGameSendCompleteList = new List<MyMissionInfo>(); // 컵모드 경기일때는 싱글리그 기록들 모아두는 리스트
	
	/// <summary>
	/// Compared with the sum of a fixture's home and visit team indexes when choosing rival and
	/// club-owner rounds. EndGame also compares it with singleLeagueEnemyTeamIndex. It stays -1
	/// until some other code sets it.
	/// </summary>
	public int myRivalTeamIndex = -1;
	
	public bool createFirstEventMission = false;	// 최초 이벤트 미션이 발생하는 상황
	
	public bool showReviewPopupMission = false;		// 마켓 리뷰 팝업 체크 - 한번만 확인하고 끝내기 위해
	
	public bool rivalMissionComplete = false;		// 라이벌미션 달성 여부
	public GameManager.MissionTable rivalMissonCompleteTable = null;		// 라이벌미션 테이블
	
	public bool clubOwnerMissionComplete = false;	// 구단주 미션 달성 여부
	public GameManager.MissionTable clubOwnerMissonCompleteTable = null;	// 구단주 미션 테이블
	
	public bool seasonMissionComplete = false;		// 시즌미션 달성 여부
	public GameManager.MissionTable seasonMissonCompleteTable = null;	// 시즌미션 테이블
	
	/// <summary>
	/// Missions CheckBasicMission asked the server to create in its last run. Market-review and
	/// social-connect missions are left out, and the list is emptied at the start of each run.
	/// </summary>
	public List<MyMissionInfo> newBasicMissionList = new List<MyMissionInfo>();		// 이번에 추가된 기본미션들
	
	/// <summary>
	/// Set of 1-based single-league rounds in which CheckClubOwnerMission may create a club-owner
	/// mission. Only the keys are read; each value is 0.
	/// </summary>
	private Dictionary<int, int> clubOwnerMissionRoundMap = new Dictionary<int, int>();
	
	/// <summary>
	/// 24 × 60 × 60, which is 86400 seconds.
	/// </summary>
	public double eventMissionCycleSeconds = 24f*60f*60f;
	// 이벤트 미션 만료일
	public int eventMissionDays = 15;
	
	
	//										보상 : 카드, 커스텀볼
	public int[] rivalMissionRewardItemCode = new int[2];
	/// <summary>
	/// Slot 0 and slot 1 follow the comment above. ClearSingleLeagueRivalMissionRewardInfo zeroes
	/// both slots together with their codes.
	/// </summary>
	public int[] rivalMissionRewardItemCount = new int[2];
	//										보상 : 카드, 커스텀볼
	public int[] clubOwnerMissionRewardItemCode = new int[2];
	public int[] clubOwnerMissionRewardItemCount = new int[2];
	//										보상 : 카드, 커스텀볼
	public int[] seasonMissionRewardItemCode = new int[2];
	public int[] seasonMissionRewardItemCount = new int[2];
	
	
	/// <summary>
	/// Item code and count pairs. No method in this class adds to this list.
	/// </summary>
	public List<KeyValuePair<int, int>> rewardPacketItemList = new List<KeyValuePair<int, int>>();		// 미션완료 처리해서 보상받을 것들
	
	
	/// <summary>
	/// Copies of running missions used while bInGameCheck is true, so updates during a match do not
	/// touch the real lists.
	/// </summary>
	public List<MyMissionInfo> missionListForGamePlay = new List<MyMissionInfo>();
	
	/// <summary>
	/// In-game copies that took a change, keyed by missionIndex * 100 + the mission type value. For
	/// example, mission 12 of a type whose value is 3 gets key 1203.
	/// RestoreDayBasicChallengeRivalClubOwnerMissionList walks this map.
	/// </summary>
	public Dictionary<int, MyMissionInfo> changeConditionMissionMapForGamePlay = new Dictionary<int, MyMissionInfo>();
	
	/// <summary>
	/// Single slot for the club-owner or rival copy. CopyMissionForInGamePlay keeps the last such
	/// running mission it meets. The copy is not in missionListForGamePlay, so in-game updates
	/// never reach it.
	/// </summary>
	public MyMissionInfo rivalClubOwnerMissionForGamePlay = null;
	
	/// <summary>
	/// Makes CheckCompleteMissionFor355 run only once until ClearAllMission resets it.
	/// </summary>
	public bool firstCheckFor355 = false;
	/// <summary>
	/// Player indices named by COLLECT_NATION_PLAYER_355 missions, each mapped to the max bound of
	/// the same table slot.
	/// </summary>
	public Dictionary<int, int> playerMapFor355 = new Dictionary<int, int>();
	
	/// <summary>
	/// Keeps the manager alive across scene loads, so the mission lists and the request queue
	/// survive scene changes.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Start()
	{
		// Backdates both request timestamps by 60 seconds. The first day-refresh check in Update
		// is then not held back, and the 10-second event throttle passes at once.
		lastDayRefreshRequestDate = GameManager.Instance.GetDateTimeNow().Subtract(new System.TimeSpan(0, 0, 60));
		lastEventRefreshRequestDate = lastDayRefreshRequestDate;
	}
	
	void OnDestroy()
	{
		// Marks the manager as gone; nothing in this class resets the flag.
		destroyThis = true;
	}
	
	/// <summary>
	/// Runs three checks every frame: a day-mission refresh when the stored day-mission date is no
	/// longer today, an expiry completion for the running event mission, and a throttled
	/// platform-achievement sync.
	/// </summary>
	void Update()
	{
		if(bWaitRefreshDayMission == false)
		{
			// A day refresh is only considered once some day missions are loaded, so an empty list
			// never triggers one.
			if(dayMissionList.Count > 0)
			{
				DateTime currDate = GameManager.Instance.GetDateTimeNow();
				// Example: day missions dated the 3rd with the clock on the 4th differ by day. A
				// refresh is then queued, at most once per 60 seconds, until a reply clears
				// bWaitRefreshDayMission.
				if(currDate.Year != dayMissionDate.Year || currDate.Month != dayMissionDate.Month || currDate.Day != dayMissionDate.Day)
				{
					TimeSpan span = currDate - lastDayRefreshRequestDate;
					if(span.TotalSeconds > 60)
					{
						// The wait flag is set before queuing so later frames do not add another
						// refresh while this one is pending. ResultMissionDayRefresh clears the
						// flag on success and on failure.
						bWaitRefreshDayMission = true;
						lastDayRefreshRequestDate = currDate;
						SendBuffer buffer =  GetSendBuffer();
						buffer.bRequestRefreshDayMission = true;
						SendBufferToServer(buffer);
					}
				}
			}
		}
		
		// The event mission is fetched outside the flag check but used only when no expiry request
		// is outstanding.
		MyMissionInfo missionInfo = GetRunningEventMission();
		if(bWaitRefreshEventMission == false)
		{
			if(missionInfo != null)
			{
				// Only a running event mission with no request pending qualifies. sendMissionState
				// 2 marks the request as an expiry rather than a normal completion, and it blocks
				// further updates to this mission.
				if(missionInfo.missionState == 0 && missionInfo.sendMissionState < 0)
				{
					DateTime currDate = GameManager.Instance.GetDateTimeNow();
					TimeSpan tsConditionTime = eventMissionDate - currDate;
					if(tsConditionTime.TotalSeconds < 0)
					{
						TimeSpan span = currDate - lastEventRefreshRequestDate;
						if(span.TotalSeconds > 10)
						{
							bWaitRefreshEventMission = true;
							lastEventRefreshRequestDate = currDate;
							missionInfo.sendMissionState = 2;
							SendBuffer buffer =  GetSendBuffer();
							buffer.waitCompleteList.Add(missionInfo);
							SendBufferToServer(buffer);
							Debug.Log(string.Format("### 이벤트 미션 완료 요청 : {0} = (상태 : {1})", missionInfo.missionTable.name, missionInfo.sendMissionState));
						}
					}
				}
			}
		}
		
		// PeriodicAchievementCheck returns at once unless a second of real time has passed since
		// its last run, so starting it every frame costs one short coroutine start per frame.
		StartCoroutine(PeriodicAchievementCheck());
	}
	
	/// <summary>
	/// Builds a detached copy of each running mission with fresh request state. Each condition is
	/// stored twice: under its own key, where in-game updates land, and under key + 100000000 as a
	/// snapshot. For example, condition 62 at 4 gives entries 62→4 and 100000062→4. The ref list is
	/// only read.
	/// </summary>
	void CopyMissionForInGamePlay(ref List<MyMissionInfo> missionList)
	{
		for(int i=0; i<missionList.Count; ++i)
		{
			MyMissionInfo info = missionList[i];
			if(info.missionState == 0)		// 상태 안외쳐지고 수행중인 미션일때
			{
				MyMissionInfo changeInfo = new MyMissionInfo();
				changeInfo.missionIndex = info.missionIndex;
				changeInfo.missionTable = info.missionTable;
				changeInfo.missionState = 0;
				changeInfo.sendMissionState = -1;
				changeInfo.bRewardState = false;
				foreach(KeyValuePair<int, int> kp in info.conditionInfoMap)
				{
					changeInfo.conditionInfoMap.Add(kp.Key, kp.Value);
					changeInfo.conditionInfoMap.Add(kp.Key + 100000000, kp.Value);
				}
				
				// Club-owner and rival copies go to the single slot instead of the list. If
				// several such missions are running, the last one copied replaces the earlier
				// ones.
				if(info.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB ||
				   info.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
				{
					rivalClubOwnerMissionForGamePlay = changeInfo;
				}
				else
				{
					missionListForGamePlay.Add(changeInfo);
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the in-game copies from the day, basic, challenge, rival, club-owner and bingo
	/// missions. It clears the old copies first, so calling it twice does not duplicate entries.
	/// Season, event, cup and achievement missions are not copied and receive no in-game updates.
	/// </summary>
	public void MakeDayBasicChallengeRivalClubOwnerMissionListForGamePlay()
	{
		ClearDayBasicChallengeRivalClubOwnerMissionListForGamePlay();
		
		CopyMissionForInGamePlay(ref dayMissionList);
		CopyMissionForInGamePlay(ref basicMissionList);
		CopyMissionForInGamePlay(ref challengeMissionList);
		CopyMissionForInGamePlay(ref rivalMissionList);
		CopyMissionForInGamePlay(ref clubOwnerMissionList);
		CopyMissionForInGamePlay(ref bingoMissionList);
	}
	
	/// <summary>
	/// Walks only the copies that took a change during the match. A copy whose sendMissionState was
	/// set takes that value as its missionState. Its request state is then reset and every
	/// condition goes back to its snapshot under key + 100000000. The snapshot values are gathered
	/// first and written afterwards, because changing a Dictionary while enumerating it throws.
	/// </summary>
	public void RestoreDayBasicChallengeRivalClubOwnerMissionList()
	{
		List<KeyValuePair<int, int>> resetList = new List<KeyValuePair<int, int>>();
		foreach(KeyValuePair<int, MyMissionInfo> dic in changeConditionMissionMapForGamePlay)
		{
			MyMissionInfo originInfo = dic.Value;
			if(originInfo.sendMissionState > 0)
			{
				originInfo.missionState = originInfo.sendMissionState;
			}
			originInfo.sendMissionState = -1;
			originInfo.bRewardState = false;
			
			resetList.Clear();
			foreach(KeyValuePair<int, int> condition in originInfo.conditionInfoMap)
			{
				// Snapshot keys are 100000000 or above and are skipped here; they stay in the map
				// as they are.
				if(condition.Key < 100000000)
				{
					int nextValue = 0;
					if(originInfo.conditionInfoMap.TryGetValue(condition.Key + 100000000, out nextValue))
					{
						resetList.Add(new KeyValuePair<int, int>(condition.Key, nextValue));
					}
				}
			}
			
			// Remove then Add overwrites each live counter with its snapshot value, e.g. 62→7
			// becomes 62→4 again when the snapshot holds 4.
			for(int i=0; i<resetList.Count; ++i)
			{
				originInfo.conditionInfoMap.Remove(resetList[i].Key);
				originInfo.conditionInfoMap.Add(resetList[i].Key, resetList[i].Value);
			}
		}
		
		// Emptied so the next match does not start with stale copies.
		changeConditionMissionMapForGamePlay.Clear();
	}
	
	public void ClearDayBasicChallengeRivalClubOwnerMissionListForGamePlay()
	{
		// Drops only the in-game copies; the real mission lists are untouched.
		missionListForGamePlay.Clear();
		rivalClubOwnerMissionForGamePlay = null;
	}
	
	/// <summary>
	/// Forgets all pending deltas and the changed-mission set. Handlers call it before and after
	/// each update cycle, so deltas from one action never travel with another.
	/// </summary>
	public void ClearCheckInfo()
	{
		checkCompleteMap.Clear();
		changeConditionInfoList.Clear();
		challengeChangeConditionInfoMap.Clear();
		achievementChangeConditionInfoMap.Clear();
	}
	
	/// <summary>
	/// Resets both rival reward slots, the rival completion flag and the stored table.
	/// </summary>
	public void ClearSingleLeagueRivalMissionRewardInfo()
	{
		for(int i=0;i<2;++i)
		{
			rivalMissionRewardItemCode[i] = 0;
			rivalMissionRewardItemCount[i] = 0;
		}
		
		rivalMissionComplete = false;
		rivalMissonCompleteTable = null;
	}
	
	/// <summary>
	/// Same reset for the club-owner reward slots, flag and table.
	/// </summary>
	public void ClearSingleLeagueClubOwnerMissionRewardInfo()
	{
		for(int i=0;i<2;++i)
		{
			clubOwnerMissionRewardItemCode[i] = 0;
			clubOwnerMissionRewardItemCount[i] = 0;
		}
		
		clubOwnerMissionComplete = false;
		clubOwnerMissonCompleteTable = null;
	}
	
	/// <summary>
	/// Same reset for the season reward slots, flag and table.
	/// </summary>
	public void ClearSingleLeagueSeasonMissionRewardInfo()
	{
		for(int i=0;i<2;++i)
		{
			seasonMissionRewardItemCode[i] = 0;
			seasonMissionRewardItemCount[i] = 0;
		}
		
		seasonMissionComplete = false;
		seasonMissonCompleteTable = null;
	}
	
	/// <summary>
	/// Appends missions in state 1 whose reward has not been received. completeList is added to,
	/// not cleared, so callers can collect several types into one list.
	/// </summary>
	void GetCompleteMissionList(ref List<MyMissionInfo> missionList, ref List<MyMissionInfo> completeList)
	{
		for(int i = 0; i < missionList.Count; i++)
		{
			MyMissionInfo missionInfo = missionList[i];
			if(missionInfo.bRewardState == false)
			{
				if(missionInfo.missionState == 1)
				{
					completeList.Add(missionInfo);
				}
			}
		}
	}
	
	/// <summary>
	/// Dispatches to the list of the given type. A type with no case in the switch adds nothing.
	/// </summary>
	public void GetCompleteMissionList(GameManager.MissionTable.MISSION_TYPE missionType, ref List<MyMissionInfo> completeList)
	{
		switch(missionType)
		{
		case GameManager.MissionTable.MISSION_TYPE.DAY:
			GetCompleteMissionList(ref dayMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.BASIC:
			GetCompleteMissionList(ref basicMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.CHALLENGE:
			GetCompleteMissionList(ref challengeMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.CLUB:
			GetCompleteMissionList(ref clubOwnerMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.RIVAL:
			GetCompleteMissionList(ref rivalMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.SEASON:
			GetCompleteMissionList(ref seasonMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.EVENT:
			GetCompleteMissionList(ref eventMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.BINGO:
			GetCompleteMissionList(ref bingoMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.CUP:
			GetCompleteMissionList(ref cupmodeMissionList, ref completeList);
			break;
		case GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT:
			GetCompleteMissionList(ref achievementMissionList, ref completeList);
			break;
		}
	}
	
	/// <summary>
	/// Callback for the day-refresh request. It assumes the head of waitBufferList is the refresh
	/// buffer: that buffer goes back to the pool and the next queued request, if any, is sent. Both
	/// branches do the same queue work; only success asks the mission panel to redraw. resultValue
	/// is not read.
	/// </summary>
	public void ResultMissionDayRefresh(bool success, int resultValue)
	{
		if(success)
		{
			bWaitRefreshDayMission = false;
			
			if(waitBufferList.Count > 0)
			{
				ReturnSendBuffer(waitBufferList[0]);
				waitBufferList.RemoveAt(0);
			}
			
			if(waitBufferList.Count > 0)
			{
				bWaitServerResult = true;
				SendFirstBufferToServer();
			}
			else
			{
				bWaitServerResult = false;
			}
			
			if(GameManager.Instance.missionPanel != null)
			{
				GameManager.Instance.missionPanel.RefreshDayMission();
			}
		}
		else
		{
			bWaitRefreshDayMission = false;
			
			// 문제있으면 버려버림.
			if(waitBufferList.Count > 0)
			{
				ReturnSendBuffer(waitBufferList[0]);
				waitBufferList.RemoveAt(0);
			}
			
			if(waitBufferList.Count > 0)
			{
				bWaitServerResult = true;
				SendFirstBufferToServer();
			}
			else
			{
				bWaitServerResult = false;
			}
		}
	}
	
	/// <summary>
	/// Replaces dayMissionList with the server's MISSION_STATE entries, looks up each table row and
	/// seeds the condition maps. The reward flag is true only when the server's reward state is
	/// exactly 1. The ref list is only read.
	/// </summary>
	public void RefreshDayMissionList(ref List<MISSION_STATE> missionList)
	{
		dayMissionList.Clear();
		
		for(int i=0;i<missionList.Count;++i)
		{
			MyMissionInfo newMission = new MyMissionInfo();
			
			newMission.missionIndex = missionList[i].m_nNumber;
			
			byte state = missionList[i].m_nProgressState;
			// State bytes other than 0, 1 and 2 leave the new entry at its default state of 0.
			if(state == 0)
				newMission.missionState = 0;
			else if(state == 1)
				newMission.missionState = 1;
			else if(state == 2)
				newMission.missionState = 2;
			
			newMission.bRewardState = (missionList[i].m_nRewardState == 1);
			
			newMission.missionTable = GameManager.Instance.GetMissionTable(GameManager.MissionTable.MISSION_TYPE.DAY, newMission.missionIndex);
			dayMissionList.Add(newMission);
		}
		// Looks up each server index in the rebuilt list and adds a fresh running entry for any
		// index it cannot find.
		for(int i=0;i<missionList.Count;++i)
		{
			MyMissionInfo ownMission = null;
			int missionIndex = missionList[i].m_nNumber;
			
			for(int j=0;j<dayMissionList.Count;++j)
			{
				if(dayMissionList[j].missionIndex == missionIndex)
				{
					ownMission = dayMissionList[j];
					break;
				}
			}
			
			if(ownMission == null)
			{
				ownMission = new MyMissionInfo();
				
				ownMission.missionIndex = missionIndex;
				ownMission.missionState = 0;
				ownMission.bRewardState = false;
				ownMission.missionTable = GameManager.Instance.GetMissionTable(GameManager.MissionTable.MISSION_TYPE.DAY, ownMission.missionIndex);
				dayMissionList.Add(ownMission);
			}
		}
		// Seeding runs after the list is complete. MakeConditionMap only fills missions in state
		// 0, so completed day missions end up with empty condition maps.
		for(int i = 0; i < dayMissionList.Count; i++)
		{
			MakeConditionMap(dayMissionList[i]);
		}
	}
	
	/// <summary>
	/// Returns the first day mission whose table lists COMPLETE_ALL_DAY_MISSION among its
	/// conditions, or null when none does.
	/// </summary>
	public MyMissionInfo GetAllClearDayMission()
	{
		for(int i = 0; i < dayMissionList.Count; i++)
		{
			MyMissionInfo missionInfo = dayMissionList[i];
			if(missionInfo.missionTable.IsConditionType((int)MissionConditionType.COMPLETE_ALL_DAY_MISSION))
			{
				return missionInfo;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the first club-owner mission whatever its state, or null for an empty list; the loop
	/// returns on its first pass. The three getters below follow the same pattern for rival, event,
	/// season and cup lists.
	/// </summary>
	public MyMissionInfo GetRunningClubOwnerMission()
	{
		for(int i = 0; i < clubOwnerMissionList.Count; i++)
		{
			return clubOwnerMissionList[i];
		}
		return null;
	}
	
	public MyMissionInfo GetRunningRivalMission()
	{
		for(int i = 0; i < rivalMissionList.Count; i++)
		{
			return rivalMissionList[i];
		}
		return null;
	}
	
	public MyMissionInfo GetRunningEventMission()
	{
		for(int i = 0; i < eventMissionList.Count; i++)
		{
			return eventMissionList[i];
		}
		return null;
	}
	
	public MyMissionInfo GetRunningSeasonMission()
	{
		for(int i = 0; i < seasonMissionList.Count; i++)
		{
			return seasonMissionList[i];
		}
		return null;
	}
	
	public MyMissionInfo GetRunningCupModeMission()
	{
		for(int i = 0; i < cupmodeMissionList.Count; i++)
		{
			return cupmodeMissionList[i];
		}
		return null;
	}
	
	/// <summary>
	/// Returns true when there is no event mission at all. With one present, a completed or failed
	/// mission (state above 0) that is not yet rewarded gives false. Otherwise the answer is
	/// bFinishEventMission, which becomes true only when the server reports no further event
	/// mission.
	/// </summary>
	public bool IsFinishEventMission()
	{
		MyMissionInfo missionInfo = GetRunningEventMission();
		if(missionInfo != null)
		{
			if(missionInfo.missionState > 0)
			{
				if(!missionInfo.bRewardState)
					return false;
			}
		}
		else
		{
			return true;
		}
		
		return bFinishEventMission;
	}
	
	/// <summary>
	/// The event period runs eventMissionDays days from the team's creation date. With the default
	/// of 15, a team created at noon on the 1st expires at noon on the 16th, and the check is true
	/// from that moment on.
	/// </summary>
	public bool IsExpireEventMission()
	{
		DateTime expireDate = GameManager.Instance.myCreateTeamDate + TimeSpan.FromDays(eventMissionDays);
		if((expireDate-GameManager.Instance.GetDateTimeNow()).TotalSeconds <= 0)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Takes a cleared buffer from the pool, or makes a new one when the pool is empty. The caller
	/// must pass it to SendBufferToServer or give it back with ReturnSendBuffer, otherwise it is
	/// lost to the pool.
	/// </summary>
	SendBuffer GetSendBuffer()
	{
		SendBuffer ret = null;
		if(poolBufferList.Count > 0)
		{
			ret = poolBufferList[0];
			poolBufferList.RemoveAt(0);
		}
		else
		{
			ret = new SendBuffer();
		}
		
		return ret;
	}
	
	/// <summary>
	/// Clears every field before pooling, so a reused buffer cannot send leftovers from an earlier
	/// request.
	/// </summary>
	void ReturnSendBuffer(SendBuffer bufferData)
	{
		bufferData.waitCompleteList.Clear();
		bufferData.waitChangeConditionList.Clear();
		bufferData.waitChallengeChangeConditionList.Clear();
		bufferData.waitAchievementChangeConditionList.Clear();
		bufferData.waitCreateMission = null;
		bufferData.bRequestRefreshDayMission = false;
		poolBufferList.Add(bufferData);
	}
	
	/// <summary>
	/// Resets all per-account mission state, including the request queue and the platform
	/// achievement status. Queued buffers are dropped without going back to the pool. A reply that
	/// arrives afterwards finds an empty queue and returns early in NetResultMissionInfo.
	/// </summary>
	public void ClearAllMission()
	{
		dayMissionList.Clear();
		basicMissionList.Clear ();
		rivalMissionList.Clear();
		clubOwnerMissionList.Clear();
		seasonMissionList.Clear ();
		challengeMissionList.Clear();
		eventMissionList.Clear();
		bingoMissionList.Clear ();
		cupmodeMissionList.Clear();
		achievementMissionList.Clear();

		waitBufferList.Clear();
		bWaitServerResult = false;
		bWaitRefreshDayMission = false;
		bWaitRefreshEventMission = false;
		
		checkCompleteMap.Clear();
		changeConditionInfoList.Clear();
		
		challengeChangeConditionInfoMap.Clear();
		achievementChangeConditionInfoMap.Clear();
		
		singleLeagueEndGameSendCompleteList.Clear();
		
		// Lets CheckEventMission create event missions again after a finished event chain.
		bFinishEventMission = false;
		
		showReviewPopupMission = false;
		
		playerMapFor355.Clear();
		// Lets CheckCompleteMissionFor355 run once more with freshly collected player indices.
		firstCheckFor355 = false;

		// The periodic achievement sync stays off until CheckAchievementComplete turns it on
		// again, and the next sync reloads the platform list from scratch.
		enablePlatformAchievementCheck = false;
		platformAchievementsLoadStatus = 0;
		CurrentAchievements.Clear();
	}
	
	public bool IsWaitServerResult()
	{
		return bWaitServerResult;
	}
	
	/// <summary>
	/// Runs the club-owner check first, then the rival check. Each one creates nothing while a
	/// mission of its kind is already running.
	/// </summary>
	public void CreateSingleLeagueMissions()
	{
		CheckClubOwnerMission();
		CheckRivalMission();
	}
	
	/// <summary>
	/// Brings local mission lists up to date after login data arrives. It adds every challenge and
	/// achievement row with no entry yet (locally, with no create request), sorts both lists,
	/// checks the event mission, trims the rival and club-owner lists to one running mission, and
	/// rebuilds every condition map. challengeConditionMap supplies server totals per condition
	/// type, and only challenge missions take their values from it.
	/// </summary>
	public void CheckCreateMission(ref Dictionary<int, int> challengeConditionMap)
	{
		Dictionary<int, int> haveMissionMap = new Dictionary<int, int>();
		for(int i = 0; i < challengeMissionList.Count; i++)
		{
			// haveMissionMap is used as a set of existing indices; Add would throw if the list
			// held the same index twice.
			haveMissionMap.Add(challengeMissionList[i].missionIndex, 0);
		}
		foreach(KeyValuePair<int, object> kp in GameManager.Instance.challengeMissionTableMap)
		{
			int haveMissionIndex = 0;
			if(haveMissionMap.TryGetValue(kp.Key, out haveMissionIndex) == false)
			{
				MyMissionInfo missionInfo = new MyMissionInfo();
				
				missionInfo.missionIndex = kp.Key;
				missionInfo.missionTable = GameManager.Instance.GetChallengeMissionTableData(kp.Key);
				missionInfo.missionState = 0;
				missionInfo.bRewardState = false;
				
				MakeConditionMap(missionInfo);
				
				challengeMissionList.Add(missionInfo);
				
				// Records any player indices this mission names for the COLLECT_NATION_PLAYER_355
				// check.
				CheckMissionFor355(missionInfo);
			}
		}
		
		// Challenge and achievement lists use the order in which unrewarded completions come first
		// and rewarded missions come last.
		challengeMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare3));
		
		Dictionary<int, int> haveAchievementMissionMap = new Dictionary<int, int>();
		for(int i = 0; i < achievementMissionList.Count; i++)
		{
			haveAchievementMissionMap.Add(achievementMissionList[i].missionIndex, 0);
		}
		foreach(KeyValuePair<int, object> kp in GameManager.Instance.achievementMissionTableMap)
		{
			int haveMissionIndex = 0;
			if(haveAchievementMissionMap.TryGetValue(kp.Key, out haveMissionIndex) == false)
			{
				MyMissionInfo missionInfo = new MyMissionInfo();
				
				missionInfo.missionIndex = kp.Key;
				missionInfo.missionTable = GameManager.Instance.GetAchievementMissionTableData(kp.Key);
				missionInfo.missionState = 0;
				missionInfo.bRewardState = false;
				
				MakeConditionMap(missionInfo);
				
				achievementMissionList.Add(missionInfo);
				
				CheckMissionFor355(missionInfo);
			}
		}
		
		achievementMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare3));

		// Runs after the challenge and achievement lists are filled and before the rival and
		// club-owner pruning. The event request it may queue goes into the same queue as every
		// other request.
		CheckEventMission();
		
		// 라이벌, 구단주 미션은 하나만 가질수있으므로
		MyMissionInfo runningRivalMission = null;
		// Keeps the last running rival mission found. Completed rival missions are dropped from
		// the list, so only one mission of this kind survives.
		for(int i=0; i<rivalMissionList.Count; ++i)
		{
			if(rivalMissionList[i].missionState == 0)
			{
				runningRivalMission = rivalMissionList[i];
			}
		}
		rivalMissionList.Clear();
		if(runningRivalMission!=null)
			rivalMissionList.Add(runningRivalMission);
		
		MyMissionInfo runningClubOwnerMission = null;
		for(int i=0; i<clubOwnerMissionList.Count; ++i)
		{
			if(clubOwnerMissionList[i].missionState == 0)
			{
				runningClubOwnerMission = clubOwnerMissionList[i];
			}
		}
		clubOwnerMissionList.Clear();
		if(runningClubOwnerMission!=null)
			clubOwnerMissionList.Add(runningClubOwnerMission);
		
		// 확인용으로 만들어놔야함.
		MakeConditionMap(ref dayMissionList, ref challengeConditionMap, false);
		// These lists only gain zero counters for conditions they lack; the local counts already
		// present are kept.
		MakeConditionMap(ref basicMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref rivalMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref clubOwnerMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref seasonMissionList, ref challengeConditionMap, false);
		// Only the challenge list passes true, which overwrites its counters with the server
		// totals instead of keeping the local ones.
		MakeConditionMap(ref challengeMissionList, ref challengeConditionMap, true);
		MakeConditionMap(ref eventMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref bingoMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref cupmodeMissionList, ref challengeConditionMap, false);
		MakeConditionMap(ref achievementMissionList, ref challengeConditionMap, false);
	}
	
	/// <summary>
	/// Applies one of the two MakeConditionMap variants to every mission in the list. The ref
	/// parameters are only read or passed on.
	/// </summary>
	void MakeConditionMap(ref List<MyMissionInfo> missionList, ref Dictionary<int, int> challengeConditionMap, bool bIsChallenge)
	{
		for(int i = 0; i < missionList.Count; i++)
		{
			MyMissionInfo missionInfo = missionList[i];
			if(bIsChallenge)
			{
				MakeConditionMap(missionInfo, ref challengeConditionMap);
			}
			else
			{
				MakeConditionMap(missionInfo);
			}
		}
	}
	
	/// <summary>
	/// Seeds a zero counter for each positive condition in the table that the mission lacks.
	/// Existing counters keep their values, and missions not in state 0 or without a table are
	/// skipped, so calling it again changes nothing.
	/// </summary>
	void MakeConditionMap(MyMissionInfo missionInfo)
	{
		if(missionInfo.missionState == 0 && missionInfo.missionTable != null)
		{
			for(int i = 0; i < missionInfo.missionTable.missionCondition.Length; i++)
			{
				if(missionInfo.missionTable.missionCondition[i] > 0)
				{
					int value = 0;
					if(missionInfo.conditionInfoMap.TryGetValue(missionInfo.missionTable.missionCondition[i], out value) == false)
					{
						missionInfo.conditionInfoMap.Add(missionInfo.missionTable.missionCondition[i], 0);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For a running mission, replaces each positive condition's counter with the value from
	/// challengeConditionMap, or 0 when the map lacks it, since TryGetValue sets its out value to 0
	/// on a miss. Example: map {62→7} and a table listing 62 and 63 give counters 62→7 and 63→0.
	/// </summary>
	void MakeConditionMap(MyMissionInfo missionInfo, ref Dictionary<int, int> challengeConditionMap)
	{
		if(missionInfo.missionState == 0)
		{
			for(int i = 0; i < missionInfo.missionTable.missionCondition.Length; i++)
			{
				if(missionInfo.missionTable.missionCondition[i] > 0)
				{
					int value = 0;
					if(missionInfo.conditionInfoMap.TryGetValue(missionInfo.missionTable.missionCondition[i], out value) == true)
					{
						missionInfo.conditionInfoMap.Remove(missionInfo.missionTable.missionCondition[i]);
					}
					
					value = 0;
					challengeConditionMap.TryGetValue(missionInfo.missionTable.missionCondition[i], out value);
					
					missionInfo.conditionInfoMap.Add(missionInfo.missionTable.missionCondition[i], value);
				}
			}
		}
	}
	
	/// <summary>
	/// Puts one completion request in the queue for every satisfied running mission in the day,
	/// basic, rival, club-owner, challenge, event, bingo and achievement lists; season and cup
	/// missions are not scanned. It then requests the reward of a completed market-review basic
	/// mission and reruns the mask collection checks from the current mask list.
	/// </summary>
	public void CheckCompleteAllMission()
	{
		SendBuffer buffer =  GetSendBuffer();
		
		for(int i = 0; i < dayMissionList.Count; i++)
		{
			CheckCompleteMission(dayMissionList[i], ref buffer.waitCompleteList);			
		}
		for(int i = 0; i < basicMissionList.Count; i++)
		{
			CheckCompleteMission(basicMissionList[i], ref buffer.waitCompleteList);			
		}
		for(int i = 0; i < rivalMissionList.Count; i++)
		{
			CheckCompleteMission(rivalMissionList[i], ref buffer.waitCompleteList);
		}
		for(int i = 0; i < clubOwnerMissionList.Count; i++)
		{
			CheckCompleteMission(clubOwnerMissionList[i], ref buffer.waitCompleteList);
		}
		for(int i = 0; i < challengeMissionList.Count; i++)
		{
			CheckCompleteMission(challengeMissionList[i], ref buffer.waitCompleteList);
		}
		for(int i = 0; i < eventMissionList.Count; i++)
		{
			CheckCompleteMission(eventMissionList[i], ref buffer.waitCompleteList);
		}
		for(int i = 0; i < bingoMissionList.Count; i++)
		{
			CheckCompleteMission(bingoMissionList[i], ref buffer.waitCompleteList);
		}
		for(int i = 0; i < achievementMissionList.Count; i++)
		{
			CheckCompleteMission(achievementMissionList[i], ref buffer.waitCompleteList);
		}
		
		// An empty buffer goes straight back to the pool, so no empty completion request is sent.
		if(buffer.waitCompleteList.Count > 0)
			SendBufferToServer(buffer);
		else
			ReturnSendBuffer(buffer);

		// 리뷰 미션 보상받는지 확인
		for(int i = 0; i < basicMissionList.Count; i++)
		{
			MyMissionInfo missionInfo = basicMissionList[i];
			// Only the first completed, unrewarded basic mission with a MARKET_REVIEW counter is
			// sent for its reward, and the call bypasses the request queue.
			// ResultReviewMissionReward marks the mission rewarded on success.
			if(missionInfo.missionState == 1 && missionInfo.bRewardState == false)
			{
				int conditionValue = 0;
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out conditionValue))
				{
					List<MyMissionInfo> rewardMissionList = new List<MyMissionInfo>();
					rewardMissionList.Add(missionInfo);
					NetManager.Instance.MissionRewardRequest(ResultReviewMissionReward, missionInfo.missionTable.missionType, ref rewardMissionList);
					break;
				}
			}
		}

		// CollectMaskAll and each CollectMaskLevel call run their own clear, update and request
		// cycle, so the changes they make travel in separate buffers.
		CollectMaskAll();

		for ( int i = 0; i < GameManager.Instance.m_cMaskList.Count; ++i )
		{
			// One call per mask entry, with the mask's code and its remaining count as the level.
			CollectMaskLevel ( GameManager.Instance.m_cMaskList[i].m_nCode, GameManager.Instance.m_cMaskList[i].m_nRemainCount );
		}
	}
	
	/// <summary>
	/// Sums gameCount over the group-battle team entries whose id differs, ignoring case, from the
	/// logged-in user's id, which leaves out the player's own entry.
	/// </summary>
	int GetTotalGroupBattleGameCount()
	{
		GameManager gameManager = GameManager.Instance;
		
		int retVal = 0;
		for(int i=0; i<gameManager.groupBattleTeamInfoList.Count; ++i)
		{
			if(string.Compare(gameManager.groupBattleTeamInfoList[i].kakaoId, KakaoManager.Instance.myUserId, true) != 0)
			{
				retVal += gameManager.groupBattleTeamInfoList[i].gameCount;
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Tops basic missions up to five running ones. A mission counts as running while it is in
	/// state 0 or not yet rewarded, and as finished only when it is done and rewarded. A candidate
	/// must be neither, the combined game count across all modes must reach the table's threshold,
	/// and every positive precedence index must be finished.
	/// </summary>
	public void CheckBasicMission()
	{
		newBasicMissionList.Clear();
		
		Dictionary<int, int> finishMap = new Dictionary<int, int>();
		Dictionary<int, int> runningMap = new Dictionary<int, int>();
		for(int i = 0; i < basicMissionList.Count; i++)
		{
			MyMissionInfo missionInfo = basicMissionList[i];
			if(missionInfo.missionState == 0 || missionInfo.bRewardState == false)
			{
				runningMap.Add(missionInfo.missionIndex, 0);
				continue;
			}
			finishMap.Add(missionInfo.missionIndex, 0);
		}
		
		// Example: with 3 running missions needCount is 2, so the first two eligible rows in the
		// table map's enumeration order are picked. With 5 or more running, nothing is requested.
		if(runningMap.Count >= 5)
			return;
		
		int needCount = 5 - runningMap.Count;
		// Single, battle, special, friendly and cup games are added together; the threshold in
		// each table row is compared with this total.
		int total = GameManager.Instance.myTotalSingleLeagueGameCount.v + GameManager.Instance.myTotalBattleLeagueGameCount.v + GameManager.Instance.myTotalSpecialLeagueGameCount.v + GameManager.Instance.myTotalFriendshipGameCount.v + GameManager.Instance.myTotalCupModeGameCount.v;
		
		List<GameManager.MissionTable> newMissionList = new List<GameManager.MissionTable>();
		foreach(KeyValuePair<int, object> kp in GameManager.Instance.basicMissionTableMap)
		{
			int haveMissionIndex = 0;
			GameManager.MissionTable missionTable = kp.Value as GameManager.MissionTable;
			
			// 현재 진행중인가
			if(runningMap.TryGetValue(missionTable.index, out haveMissionIndex) == true)
				continue;
			
			// 최종 완료했는가
			if(finishMap.TryGetValue(missionTable.index, out haveMissionIndex) == true)
				continue;
			
			// 조건에 맞은 미션인가
			bool bSuccessCondition = false;
			if(total >= missionTable.totalGameCountForBasicMission)
			{
				bSuccessCondition = true;
				for(int i=0; i<missionTable.precedenceMissionIndex.Length; ++i)
				{
					// A zero or negative precedence index means that slot has no prerequisite.
					if(missionTable.precedenceMissionIndex[i] > 0 && !finishMap.TryGetValue(missionTable.precedenceMissionIndex[i], out haveMissionIndex))
					{
						bSuccessCondition = false;
						break;
					}
				}
			}
			
			if(bSuccessCondition)
			{
				needCount -= 1;
				newMissionList.Add(missionTable);
			}
			// Checked after every row, eligible or not, so the scan stops as soon as enough
			// missions are found.
			if(needCount <= 0)
			{
				break;
			}
		}
		
		if(newMissionList.Count > 0)
		{
			for(int i=0; i<newMissionList.Count; ++i)
			{
				MyMissionInfo missionInfo = new MyMissionInfo();
				
				missionInfo.missionIndex = newMissionList[i].index;
				missionInfo.missionTable = newMissionList[i];
				missionInfo.missionState = 0;
				missionInfo.bRewardState = false;
				
				MakeConditionMap(missionInfo);
				
				// Each pick goes out as its own create request. It joins basicMissionList only
				// when NetResultMissionInfo gets a positive result, so a second run before the
				// reply can pick the same row again.
				SendBuffer buffer =  GetSendBuffer();
				buffer.waitCreateMission = missionInfo;
				SendBufferToServer(buffer);
				
				int nextValue = 0;
				// Market-review and social-connect missions are still created but are not added to
				// newBasicMissionList.
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out nextValue))
				{
					continue;
				}
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.CONNECT_TO_FACEBOOK, out nextValue))
				{
					continue;
				}
				
				newBasicMissionList.Add(missionInfo);
			}
		}
	}
	
	/// <summary>
	/// True when the given 1-based round is one of the planned club-owner rounds.
	/// </summary>
	public bool IsClubOwnerMissionRound(int roundIndex)
	{
		int data = 0;
		if(clubOwnerMissionRoundMap.TryGetValue(roundIndex, out data))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Chooses the single-league rounds in which a club-owner mission will start and saves them in
	/// PlayerPrefs under the team name. The rounds are stored as a string of three-digit numbers,
	/// e.g. rounds 3, 7 and 11 become "003007011". The saved grade and rounds from an earlier call
	/// tell whether the current round was already planned for this grade.
	/// </summary>
	public void MakeClubOwnerRoundList()
	{
		int beforeSingleLeagueGrade = PlayerPrefs.GetInt("clubownerleague?" + GameManager.Instance.myTeamName, -1);
		string beforeClubOwnerRoundString = PlayerPrefs.GetString("clubownerround?" + GameManager.Instance.myTeamName, string.Empty);
		
		// checkResult is 0 when the saved grade differs from the current one. It is 2 when the
		// grade matches but the current round is not among the saved rounds, and 1 when the grade
		// matches and the current round was saved. Only 2 pushes a candidate off the current round
		// below.
		int checkResult = 0;
		if(beforeSingleLeagueGrade == GameManager.Instance.mySingleLeagueGrade)
		{
			checkResult = 2;
			int stringCount = beforeClubOwnerRoundString.Length / 3;
			for(int i=0; i<stringCount; ++i)
			{
				// Each three-character slice is one round number; int.Parse throws if the saved
				// text holds anything but digits.
				int tempInt = int.Parse(beforeClubOwnerRoundString.Substring(i*3, 3));
				if(tempInt == GameManager.Instance.mySingleLeagueRound)
				{
					checkResult = 1;
					break;
				}
			}
		}
		
		clubOwnerMissionRoundMap.Clear();
		
		int totalMatchCount = GameManager.Instance.singleLeagueMatchScheduleList.Count;
		int selectedMatchRoundIndex = -1;
		for(int i=0; i<totalMatchCount; ++i)
		{
			// Rounds flagged in the schedule are taken as they are, and the latest flagged round
			// becomes the base for spacing further rounds.
			if(GameManager.Instance.singleLeagueMatchScheduleList[i].m_nOwnerMission == 1)
			{
				int roundIndex = i+1;
				clubOwnerMissionRoundMap.Add(roundIndex, 0);
				
				selectedMatchRoundIndex = Mathf.Max(selectedMatchRoundIndex, roundIndex);
			}
		}
		
		// The first-pick block runs only when no club-owner mission is running and the schedule
		// flags no round.
		if(GetRunningClubOwnerMission() == null)
		{
			if(selectedMatchRoundIndex < 0)
			{
				// 첫 구단주 미션을 6경기 내에서 뽑기
				int maxCount = Mathf.Min(6, totalMatchCount+1);
				// Random.Range with int arguments excludes the upper bound. With 30 matches
				// maxCount is 6 and the pick falls in 1 to 5; it is then raised to the current
				// round if that round is later.
				selectedMatchRoundIndex = UnityEngine.Random.Range(1, maxCount);
				selectedMatchRoundIndex = Mathf.Max(selectedMatchRoundIndex, GameManager.Instance.mySingleLeagueRound);
				
				// In case 2 a pick equal to the current round moves one round later, capped at the
				// last round.
				if(checkResult == 2 && selectedMatchRoundIndex == GameManager.Instance.mySingleLeagueRound)
				{
					// 동일시즌체크하는데 후보가 현재 라운드이라면 강제로 +1시킴.
					selectedMatchRoundIndex = Mathf.Min(selectedMatchRoundIndex+1, totalMatchCount);
				}
				
				// rivalmission과  겹치는 상황 fix
				int total = GameManager.Instance.singleLeagueMatchScheduleList[selectedMatchRoundIndex-1].m_nTeamIdx_Home + GameManager.Instance.singleLeagueMatchScheduleList[selectedMatchRoundIndex-1].m_nTeamIdx_Visit;
				// The fixture's home and visit indexes are summed and compared with
				// myRivalTeamIndex, the same test CheckRivalMission uses. A match moves the pick
				// one round later, so a club-owner round does not land on a rival fixture.
				if(total == myRivalTeamIndex)
				{
					selectedMatchRoundIndex++;
				}
				
				// Past the last round, no club-owner round is stored and the method returns before
				// saving anything to PlayerPrefs.
				if(selectedMatchRoundIndex > totalMatchCount)
				{
					// 만약 278라운드로 시작함. 다음에 281라운드로 시작하게 되면 구단주 미션이 생성이 안됨.
					return;
				}
				
				clubOwnerMissionRoundMap.Add(selectedMatchRoundIndex, 0);
			}
		}
		else
		{
			// With a club-owner mission already running, the current round is recorded and serves
			// as the base for the later picks.
			selectedMatchRoundIndex = GameManager.Instance.mySingleLeagueRound;
			
			// Remove before Add avoids a duplicate-key exception when the schedule already flagged
			// this round.
			clubOwnerMissionRoundMap.Remove(selectedMatchRoundIndex);
			clubOwnerMissionRoundMap.Add(selectedMatchRoundIndex, 0);
		}
		
		// 그 다음 구단주 미션들중에서 3~5경기 간격으로 뽑기
		while(true)
		{
			// Each further pick lands 3 to 5 rounds after the previous one, because Range(3, 6)
			// excludes 6. Example with base 3, 30 matches and draws 4, 3, 5: rounds 7, 10 and 15
			// are added, and so on until a pick passes 30.
			selectedMatchRoundIndex += UnityEngine.Random.Range(3, 6);
			selectedMatchRoundIndex = Mathf.Max(selectedMatchRoundIndex, GameManager.Instance.mySingleLeagueRound);
			
			if(checkResult == 2 && selectedMatchRoundIndex == GameManager.Instance.mySingleLeagueRound)
			{
				// 동일시즌체크하는데 후보가 현재 라운드이라면 강제로 +1시킴.
				selectedMatchRoundIndex = Mathf.Min(selectedMatchRoundIndex+1, totalMatchCount);
			}
			
			
			// The rival shift can push a pick past the last round; the next test then ends the
			// loop.
			if(selectedMatchRoundIndex <= totalMatchCount)
			{
				int total = GameManager.Instance.singleLeagueMatchScheduleList[selectedMatchRoundIndex-1].m_nTeamIdx_Home + GameManager.Instance.singleLeagueMatchScheduleList[selectedMatchRoundIndex-1].m_nTeamIdx_Visit;
				if(total == myRivalTeamIndex)
				{
					selectedMatchRoundIndex++;
				}
			}
			
			if(selectedMatchRoundIndex <= totalMatchCount)
			{
				clubOwnerMissionRoundMap.Add(selectedMatchRoundIndex, 0);
			}
			else
			{
				break;
			}
		}
		
		
		beforeClubOwnerRoundString = string.Empty;
		foreach(KeyValuePair<int, int> kp in clubOwnerMissionRoundMap)
		{
			// Each key is padded to three digits with D3, so round 7 is written as 007; rounds
			// above 999 would break the fixed-width parsing above.
			beforeClubOwnerRoundString += string.Format("{0:D3}", kp.Key);
		}
		
		// The grade is saved with the rounds so the next call can tell whether the season grade
		// changed.
		PlayerPrefs.SetInt("clubownerleague?" + GameManager.Instance.myTeamName, GameManager.Instance.mySingleLeagueGrade);
		PlayerPrefs.SetString("clubownerround?" + GameManager.Instance.myTeamName, beforeClubOwnerRoundString);
	}
	
	/// <summary>
	/// When no club-owner mission is running and the current round is one of the planned rounds,
	/// picks a row from clubOwnerMissionTableMap at random. It sends a create request stamped with
	/// the current round; the mission joins clubOwnerMissionList only on a positive reply.
	/// </summary>
	public void CheckClubOwnerMission()
	{
		if(GetRunningClubOwnerMission() != null)
			return;
		
		foreach(KeyValuePair<int, int> kp in clubOwnerMissionRoundMap)
		{
			if(kp.Key == GameManager.Instance.mySingleLeagueRound)
			{
				// An empty table map gives Range(0, 0), which returns 0 and finds no row, so
				// nothing is created.
				int randomIndex = UnityEngine.Random.Range(0, GameManager.Instance.clubOwnerMissionTableMap.Count);
				GameManager.MissionTable missionTable = null;
				foreach(KeyValuePair<int, object> valueKp in GameManager.Instance.clubOwnerMissionTableMap)
				{
					// The map is walked in enumeration order while randomIndex counts down. With 4
					// rows and randomIndex 2, the third row is taken.
					if(randomIndex == 0)
					{
						missionTable = valueKp.Value as GameManager.MissionTable;
						break;
					}
					
					randomIndex -= 1;
				}
				
				if(missionTable != null)
				{
					MyMissionInfo missionInfo = new MyMissionInfo();
					
					missionInfo.missionIndex = missionTable.index;
					missionInfo.missionTable = missionTable;
					missionInfo.missionState = 0;
					missionInfo.bRewardState = false;
					missionInfo.missionRound = GameManager.Instance.mySingleLeagueRound;
					
					MakeConditionMap(missionInfo);
					
					SendBuffer buffer =  GetSendBuffer();
					buffer.waitCreateMission = missionInfo;
					SendBufferToServer(buffer);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Creates a rival mission when none is running and the current round's fixture sum equals
	/// myRivalTeamIndex. Rows with tryAgain 1 are used when the season is being replayed and rows
	/// with tryAgain 0 otherwise. One row is then chosen at random and sent as a create request.
	/// </summary>
	public void CheckRivalMission()
	{
		if(GetRunningRivalMission() != null)
			return;
		
		// Rounds are 1-based and the schedule list is 0-based, so round 1 reads entry 0.
		int myRoundIndex = GameManager.Instance.mySingleLeagueRound-1;
		int tempVal = 0;
		if(myRoundIndex < GameManager.Instance.singleLeagueMatchScheduleList.Count)
		{
			tempVal = GameManager.Instance.singleLeagueMatchScheduleList[myRoundIndex].m_nTeamIdx_Home + GameManager.Instance.singleLeagueMatchScheduleList[myRoundIndex].m_nTeamIdx_Visit;
		}
		if(myRivalTeamIndex == tempVal)
		{
			List<GameManager.MissionTable> tempList = new List<GameManager.MissionTable>();
			foreach(KeyValuePair<int, object> kp in GameManager.Instance.rivalMissionTableMap)
			{
				GameManager.MissionTable missionTable = kp.Value as GameManager.MissionTable;
				if(GameManager.Instance.mySingleLeagueReSeasonPlay)
				{
					if(missionTable.tryAgain == 1)
						tempList.Add(missionTable);
				}
				else
				{
					if(missionTable.tryAgain == 0)
						tempList.Add(missionTable);
				}
			}
			
			if(tempList.Count > 0)
			{
				int randomIndex = UnityEngine.Random.Range(0, tempList.Count);
				
				MyMissionInfo missionInfo = new MyMissionInfo();
				
				missionInfo.missionIndex = tempList[randomIndex].index;
				missionInfo.missionTable = tempList[randomIndex];
				missionInfo.missionState = 0;
				missionInfo.bRewardState = false;
				missionInfo.missionRound = GameManager.Instance.mySingleLeagueRound;
				
				MakeConditionMap(missionInfo);
				
				SendBuffer buffer =  GetSendBuffer();
				buffer.waitCreateMission = missionInfo;
				SendBufferToServer(buffer);
			}
		}
	}
	
	/// <summary>
	/// Decides whether to request a new event mission. It returns while the current mission is
	/// running and not expired, while a completed one awaits its reward, and once the event period
	/// since team creation has passed. An expired, still-running mission first gets an expiry
	/// completion, then a create request is queued with the first row of eventMissionTableMap.
	/// UpdateWaitCreateEventMission can swap that row for the mission the server names.
	/// </summary>
	public void CheckEventMission()
	{
		if(bFinishEventMission)
			return;
		
		MyMissionInfo missionInfo = GetRunningEventMission();
		if(missionInfo != null)
		{
			DateTime currDate = GameManager.Instance.GetDateTimeNow();
			TimeSpan tsConditionTime = eventMissionDate - currDate;
			
			// Example: expiry tomorrow and state 0 leave a positive time span, so nothing is
			// requested.
			if(missionInfo.missionState == 0 && tsConditionTime.TotalSeconds >= 0)
				return;
			
			if(missionInfo.missionState == 1)
			{
				if(missionInfo.bRewardState == false)
					return;
			}
		}
		if(IsExpireEventMission())
		{
			return;
		}
		
		
		SendBuffer buffer = null;
		// The expiry completion goes into the queue ahead of the create request, so the server
		// sees the old mission end before the new one starts.
		if(missionInfo != null && missionInfo.missionState == 0 && missionInfo.sendMissionState < 0)
		{
			DateTime currDate = GameManager.Instance.GetDateTimeNow();
			TimeSpan tsConditionTime = eventMissionDate - currDate;
			if(tsConditionTime.TotalSeconds < 0)
			{
					missionInfo.sendMissionState = 2;
					buffer =  GetSendBuffer();
					buffer.waitCompleteList.Add(missionInfo);
					SendBufferToServer(buffer);
					Debug.Log(string.Format(">>> 이벤트 미션 완료 요청 : {0} = (상태 : {1})", missionInfo.missionTable.name, missionInfo.sendMissionState));
			}
		}
		
		MyMissionInfo newMissionInfo = new MyMissionInfo();
		
		GameManager.MissionTable missionTable = null;
		// Takes the first row in the map's enumeration order and ignores the rest; the server
		// reply decides the actual next mission.
		foreach(KeyValuePair<int, object> kp in GameManager.Instance.eventMissionTableMap)
		{
			missionTable = kp.Value as GameManager.MissionTable;
			break;
		}
		
		newMissionInfo.missionIndex = missionTable.index;
		newMissionInfo.missionTable = missionTable;
		newMissionInfo.missionState = 0;
		newMissionInfo.bRewardState = false;
		
		buffer = GetSendBuffer();
		buffer.waitCreateMission = newMissionInfo;
		SendBufferToServer(buffer);
		
		// Marks whether this request is for the player's first event mission, i.e. no event
		// mission was held when it was made.
		if(missionInfo == null)
		{
			createFirstEventMission = true;
		}
		else
		{
			createFirstEventMission = false;
		}
	}
	
	/// <summary>
	/// Puts a create request for the given season row in the queue, with round 1; a null row does
	/// nothing. The mission joins seasonMissionList only on a positive reply.
	/// </summary>
	public void CheckSeasonMission(GameManager.MissionTable createMissionTable)
	{
		if(createMissionTable != null)
		{
			MyMissionInfo missionInfo = new MyMissionInfo();
			
			missionInfo.missionIndex = createMissionTable.index;
			missionInfo.missionTable = createMissionTable;
			missionInfo.missionState = 0;
			missionInfo.bRewardState = false;
			missionInfo.missionRound = 1;
			
			MakeConditionMap(missionInfo);
			
			SendBuffer buffer =  GetSendBuffer();
			buffer.waitCreateMission = missionInfo;
			SendBufferToServer(buffer);
		}
	}
	
	/// <summary>
	/// Applies one condition update to each running mission in missionList that has no pending
	/// request and tracks conditionIndex. achievementCount is the measured value that the table's
	/// min/max for that condition must contain; addCount is the change. Each changed counter is
	/// recorded as a delta for the next update request, and the mission goes into checkCompleteMap.
	/// During in-game checks the changed copy is also remembered for the restore step.
	/// </summary>
	void UpdateMissionListByConditionIndex(int conditionIndex, int achievementCount, ref List<MyMissionInfo> missionList, bool bSetMaxValue, int addCount)
	{
		for(int i = 0; i < missionList.Count; i++)
		{
			MyMissionInfo missionInfo = missionList[i];
			
			if(missionInfo.missionState == 0 && missionInfo.sendMissionState < 0)
			{
				int value = 0;
				if(missionInfo.conditionInfoMap.TryGetValue(conditionIndex, out value))
				{
					bool bChanged = false;
					// Max mode: the counter becomes addCount only if that is larger, so it tracks
					// a best result. Example: counter 2 and addCount 5 store 5 and record a delta
					// of 3, while addCount 1 leaves it unchanged. With achievementCount 0 or
					// above, every table slot for this condition must contain it; a negative
					// achievementCount skips the range test.
					if(bSetMaxValue)
					{
						bool bChangeable = true;
						if(achievementCount >= 0)
						{
							for(int j = 0; j < missionInfo.missionTable.missionCondition.Length; j++)
							{
								if(missionInfo.missionTable.missionCondition[j] == conditionIndex)
								{
									if(achievementCount < missionInfo.missionTable.missionConditionMin[j] || achievementCount > missionInfo.missionTable.missionConditionMax[j])
									{
										bChangeable = false;
										break;
									}
								}
							}
						}
						
						if(bChangeable)
						{
							if(addCount > value)
							{
								bool bCheckServerSendData = true;
								// A challenge or achievement delta already recorded for this
								// condition in the current cycle blocks a second record, though
								// this mission's counter still changes.
								if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE)
								{
									ChangeConditionInfo conditionInfo = null;
									if(challengeChangeConditionInfoMap.TryGetValue(conditionIndex, out conditionInfo) == true)
									{
										bCheckServerSendData = false;
									}
								}
								if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT)
								{
									ChangeConditionInfo conditionInfo2 = null;
									if(achievementChangeConditionInfoMap.TryGetValue(conditionIndex, out conditionInfo2) == true)
									{
										bCheckServerSendData = false;
									}
								}
								// Remove then Add overwrites the entry; the key is known to exist
								// here because TryGetValue found it above.
								missionInfo.conditionInfoMap.Remove(conditionIndex);
								missionInfo.conditionInfoMap.Add(conditionIndex, addCount);
								if(bCheckServerSendData)
								{
									ChangeConditionInfo conditionInfo = new ChangeConditionInfo();
									conditionInfo.missionType = missionInfo.missionTable.missionType;
									conditionInfo.missionIndex = missionInfo.missionIndex;
									conditionInfo.conditionIndex = conditionIndex;
									conditionInfo.changeValue = addCount - value;
									conditionInfo.round = missionInfo.missionRound;
									if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE)
									{
										challengeChangeConditionInfoMap.Add(conditionIndex, conditionInfo);
									}
									else if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT)
									{
										achievementChangeConditionInfoMap.Add(conditionIndex, conditionInfo);
									}
									else
									{
										// Other mission types are de-duplicated on type, index and
										// condition, and the first delta recorded in the cycle is
										// the one that gets sent.
										bool bExist = false;
										for(int j = 0; j < changeConditionInfoList.Count; j++)
										{
											ChangeConditionInfo info = changeConditionInfoList[j];
											if(info.missionType == conditionInfo.missionType &&
											   info.missionIndex == conditionInfo.missionIndex &&
											   info.conditionIndex == conditionInfo.conditionIndex)
											{
												bExist = true;
												break;
											}
										}
										if(bExist == false)
										{
											changeConditionInfoList.Add(conditionInfo);
										}
									}
								}
								bChanged = true;
								
								// 인게임 관련 보정
								if(bInGameCheck)
								{
									MyMissionInfo tempMissionInfo = null;
									// The key packs index and type as missionIndex * 100 + type
									// value. TryGetValue avoids a duplicate-key Add when the same
									// copy changes twice in one match.
									if(changeConditionMissionMapForGamePlay.TryGetValue(missionInfo.missionIndex * 100 + (int)missionInfo.missionTable.missionType, out tempMissionInfo) == false)
									{
										changeConditionMissionMapForGamePlay.Add(missionInfo.missionIndex * 100 + (int)missionInfo.missionTable.missionType, missionInfo);
									}
								}
							}
						}
					}
					else
					{
						// Add mode: only the first table slot that names this condition is used,
						// because of the break below, and achievementCount must fall inside that
						// slot's min/max.
						for(int j = 0; j < missionInfo.missionTable.missionCondition.Length; j++)
						{
							if(missionInfo.missionTable.missionCondition[j] == conditionIndex)
							{
								if(achievementCount >= missionInfo.missionTable.missionConditionMin[j] && achievementCount <= missionInfo.missionTable.missionConditionMax[j])
								{
									bool bCheckServerSendData = true;
									if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE)
									{
										ChangeConditionInfo conditionInfo = null;
										if(challengeChangeConditionInfoMap.TryGetValue(conditionIndex, out conditionInfo) == true)
										{
											bCheckServerSendData = false;
										}
									}
									if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT)
									{
										ChangeConditionInfo conditionInfo2 = null;
										if(achievementChangeConditionInfoMap.TryGetValue(conditionIndex, out conditionInfo2) == true)
										{
											bCheckServerSendData = false;
										}
									}
									int realAddCount = addCount;
									// The counter never drops below zero. Example: counter 4 and
									// addCount -99999999 give realAddCount -4 and a new counter of
									// 0, which is how streaks are reset; counter 4 and addCount 2
									// give 6.
									if(value + realAddCount < 0)
									{
										realAddCount = -value;
									}
									missionInfo.conditionInfoMap.Remove(conditionIndex);
									missionInfo.conditionInfoMap.Add(conditionIndex, value + realAddCount);
									if(bCheckServerSendData)
									{
										ChangeConditionInfo conditionInfo = new ChangeConditionInfo();
										conditionInfo.missionType = missionInfo.missionTable.missionType;
										conditionInfo.missionIndex = missionInfo.missionIndex;
										conditionInfo.conditionIndex = conditionIndex;
										conditionInfo.changeValue = realAddCount;
										conditionInfo.round = missionInfo.missionRound;
										if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CHALLENGE)
										{
											challengeChangeConditionInfoMap.Add(conditionIndex, conditionInfo);
										}
										else if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT)
										{
											achievementChangeConditionInfoMap.Add(conditionIndex, conditionInfo);
										}
										else
										{
											bool bExist = false;
											for(int k = 0; k < changeConditionInfoList.Count; k++)
											{
												ChangeConditionInfo info = changeConditionInfoList[k];
												if(info.missionType == conditionInfo.missionType &&
												   info.missionIndex == conditionInfo.missionIndex &&
												   info.conditionIndex == conditionInfo.conditionIndex)
												{
													bExist = true;
													break;
												}
											}
											if(bExist == false)
											{
												changeConditionInfoList.Add(conditionInfo);
											}
										}
									}
									
									// 인게임 관련 보정
									if(bInGameCheck)
									{
										MyMissionInfo tempMissionInfo = null;
										if(changeConditionMissionMapForGamePlay.TryGetValue(missionInfo.missionIndex * 100 + (int)missionInfo.missionTable.missionType, out tempMissionInfo) == false)
										{
											changeConditionMissionMapForGamePlay.Add(missionInfo.missionIndex * 100 + (int)missionInfo.missionTable.missionType, missionInfo);
										}
									}
									
									bChanged = true;
								}
								break;
							}
						}
					}
					
					// checkCompleteMap only holds keys, so the lookup just keeps the same mission
					// from being added twice.
					if(bChanged)
					{
						bool bExistCheck = true;
						if(checkCompleteMap.TryGetValue(missionInfo, out bExistCheck) == false)
						{
							checkCompleteMap.Add(missionInfo, true);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true once per session, for a running, unrewarded basic mission that has a
	/// MARKET_REVIEW counter. showReviewPopupMission then blocks later calls until ClearAllMission
	/// resets it.
	/// </summary>
	public bool CheckShowReviewPopup()
	{
		if(showReviewPopupMission)
			return false;
		
		for(int i = 0; i < basicMissionList.Count; i++)
		{
			MyMissionInfo missionInfo = basicMissionList[i];
			if(missionInfo.missionState == 0 && missionInfo.bRewardState == false)
			{
				int conditionValue = 0;
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out conditionValue))
				{
					showReviewPopupMission = true;
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Routes one update either to the in-game copies only or to every real list. Bingo missions
	/// are skipped while the game manager reports bingo clear time, or when bExceptBingo is set.
	/// </summary>
	void UpdateMissionListByConditionIndex(int conditionIndex, int achievementCount, bool bSetMaxValue, int addCount, bool bExceptBingo = false)
	{
		// 인게임 체크하는 상황이면 기존 미션리스트에 적용안함.
		if(bInGameCheck)
		{
			// The club-owner or rival copy sits outside missionListForGamePlay, so it receives no
			// update here.
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref missionListForGamePlay, bSetMaxValue, addCount);
		}
		else
		{
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref dayMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref basicMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref rivalMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref clubOwnerMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref seasonMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref challengeMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref eventMissionList, bSetMaxValue, addCount);
			if(GameManager.Instance.isBingoClearTime == false && bExceptBingo == false)
			{
				UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref bingoMissionList, bSetMaxValue, addCount);
			}
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref cupmodeMissionList, bSetMaxValue, addCount);
			UpdateMissionListByConditionIndex(conditionIndex, achievementCount, ref achievementMissionList, bSetMaxValue, addCount);
		}
	}
	
	/// <summary>
	/// Copies all pending deltas into one buffer and queues it, or returns the buffer to the pool
	/// when nothing changed. The ChangeConditionInfo objects are shared by reference with the
	/// buffer, so the ClearCheckInfo that handlers call next empties the source collections without
	/// touching the queued request.
	/// </summary>
	public void RequestUpdateMission()
	{
		SendBuffer buffer = GetSendBuffer();
		
		for(int i = 0; i < changeConditionInfoList.Count; i++)
		{
			buffer.waitChangeConditionList.Add(changeConditionInfoList[i]);
		}
		foreach(KeyValuePair<int, ChangeConditionInfo> kp in challengeChangeConditionInfoMap)
		{
			buffer.waitChallengeChangeConditionList.Add(kp.Value);
		}
		foreach(KeyValuePair<int, ChangeConditionInfo> kp in achievementChangeConditionInfoMap)
		{
			buffer.waitAchievementChangeConditionList.Add(kp.Value);
		}
		
		if(buffer.waitChangeConditionList.Count > 0 || buffer.waitChallengeChangeConditionList.Count > 0 || buffer.waitAchievementChangeConditionList.Count > 0)
		{
			SendBufferToServer(buffer);
		}
		else
		{
			ReturnSendBuffer(buffer);
		}
	}
	
	/// <summary>
	/// Checks for completion only the missions changed in this cycle, the keys of checkCompleteMap.
	/// Season missions are always skipped, rival and club-owner missions when their flag is set,
	/// and bingo missions during bingo clear time. When rival or club-owner missions are not
	/// excluded and none of that kind changed, the running one is added anyway with
	/// sendMissionState 2. That is how its end-of-mission request is made.
	/// </summary>
	public void GetCurrentCompleteMissionList(ref List<MyMissionInfo> completeMissionList, bool bExceptRivalMission, bool bExceptClubOwnerMission, bool bExceptSeasonMission)
	{
		// 라이벌과 구단주 미션 정보도 넣어놓음.
		
		MyMissionInfo rivalMissionInfo = null;
		MyMissionInfo clubOwnerMissionInfo = null;
		
		foreach(KeyValuePair<MyMissionInfo, bool> kp in checkCompleteMap)
		{
			MyMissionInfo missionInfo = kp.Key;
			
			if(bExceptRivalMission)
			{
				if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
					continue;
			}
			
			if(bExceptClubOwnerMission)
			{
				if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
					continue;
			}
			
			if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.SEASON)
				continue;
			
			// These record whether a rival or club-owner mission was among the changed ones, which
			// decides the fallback below.
			if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
			{
				rivalMissionInfo = missionInfo;
			}
			else if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB)
			{
				clubOwnerMissionInfo = missionInfo;
			}
			
			if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.BINGO)
			{
				if(GameManager.Instance.isBingoClearTime)
					continue;
			}
			
			CheckCompleteMission(missionInfo, ref completeMissionList);
		}
		
		// The fallback adds the running mission whether or not its conditions are met. An existing
		// pending state is kept, and state 2 is set only when none was pending.
		if(!bExceptRivalMission)
		{
			if(rivalMissionInfo == null)
			{
				MyMissionInfo templeteMissionInfo = GetRunningRivalMission();
				if(templeteMissionInfo != null)
				{
					if(templeteMissionInfo.sendMissionState < 0)
					{
						templeteMissionInfo.sendMissionState = 2;		// 완료 요청이 발생하는 시점이 만료일임.
					}
					completeMissionList.Add(templeteMissionInfo);
				}
			}
		}
		
		if(!bExceptClubOwnerMission)
		{
			if(clubOwnerMissionInfo == null)
			{
				MyMissionInfo templeteMissionInfo = GetRunningClubOwnerMission();
				if(templeteMissionInfo != null)
				{
					if(templeteMissionInfo.sendMissionState < 0)
					{
						templeteMissionInfo.sendMissionState = 2;		// 완료 요청이 발생하는 시점이 만료일임.
					}
					completeMissionList.Add(templeteMissionInfo);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds a running mission with no pending request to the list when every positive condition has
	/// a counter at least equal to its missionConditionCount; a missing counter means not complete.
	/// Example: conditions 62 and 63 needing 10 and 5, with counters 12 and 4, fail on 63.
	/// </summary>
	public void CheckCompleteMission(MyMissionInfo missionInfo, ref List<MyMissionInfo> completeMissionList)
	{
		if(missionInfo.missionState > 0)
			return;
		
		if(missionInfo.sendMissionState >= 0)
			return;
		
		bool bCheckComplete = true;
		for(int i = 0; i < missionInfo.missionTable.missionCondition.Length; i++)
		{
			if(missionInfo.missionTable.missionCondition[i] > 0)
			{
				int conditionValue = 0;
				if(missionInfo.conditionInfoMap.TryGetValue(missionInfo.missionTable.missionCondition[i], out conditionValue))
				{
					if(conditionValue < missionInfo.missionTable.missionConditionCount[i])
					{
						bCheckComplete = false;
						break;
					}
				}
				else
				{
					bCheckComplete = false;
					break;
				}
			}
			if(!bCheckComplete)
				break;
		}
		
		// sendMissionState 1 blocks further updates and a second completion for this mission until
		// the server reply sets it back to -1.
		if(bCheckComplete)
		{
			missionInfo.sendMissionState = 1;
			completeMissionList.Add(missionInfo);
		}
	}
	
	/// <summary>
	/// Sends completions for the missions changed in this cycle, leaving out rival, club-owner and
	/// season missions. An empty result is returned to the pool instead of being sent.
	/// </summary>
	public void RequestCompleteMission()
	{
		SendBuffer buffer =  GetSendBuffer();
		GetCurrentCompleteMissionList(ref buffer.waitCompleteList, true, true, true);
		
		if(buffer.waitCompleteList.Count > 0)
			SendBufferToServer(buffer);
		else
			ReturnSendBuffer(buffer);
	}
	
	/// <summary>
	/// Adds a mission locally from its table row, without any server request. It returns false when
	/// GetMissionTable finds no row, and otherwise true.
	/// </summary>
	public bool CreateMission(GameManager.MissionTable.MISSION_TYPE missionType, int missionIndex)
	{		
		GameManager.MissionTable missionTable = GameManager.Instance.GetMissionTable(missionType, missionIndex);
		if(missionTable == null)
			return false;
		
		MyMissionInfo missionInfo = new MyMissionInfo();
		
		missionInfo.missionIndex = missionIndex;
		missionInfo.missionTable = missionTable;
		missionInfo.missionState = 0;
		missionInfo.bRewardState = false;
		
		MakeConditionMap(missionInfo);
		
		switch(missionType)
		{
		case GameManager.MissionTable.MISSION_TYPE.DAY:
			dayMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.BASIC:
			basicMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.CHALLENGE:
			challengeMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.CLUB:
			clubOwnerMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.RIVAL:
			rivalMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.SEASON:
			seasonMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.EVENT:
			eventMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.BINGO:
			bingoMissionList.Add(missionInfo);
			break;
		case GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT:
			achievementMissionList.Add ( missionInfo );
			break;
		}
		
		return true;
	}
	
	/// <summary>
	/// Appends to the queue and sends only when nothing is outstanding. Otherwise the buffer waits
	/// until a result callback pops the head and calls SendFirstBufferToServer.
	/// </summary>
	void SendBufferToServer(SendBuffer buffer)
	{
		waitBufferList.Add(buffer);
		if(bWaitServerResult == false)
		{
			bWaitServerResult = true;
			SendFirstBufferToServer();
		}
	}
	
	/// <summary>
	/// Sends the head buffer as a refresh, create, complete or update request, in that order of
	/// precedence. The refresh reply goes to ResultMissionDayRefresh and every other reply to
	/// NetResultMissionInfo; both pop the head before the next send.
	/// </summary>
	void SendFirstBufferToServer()
	{
		if(waitBufferList.Count <= 0)
			return;
		
		SendBuffer buffer = waitBufferList[0];
		if(buffer.bRequestRefreshDayMission)
		{
			NetManager.Instance.MissionDayRefreshRequest(ResultMissionDayRefresh);
		}
		else
		{
			if(buffer.waitCreateMission != null)
			{
				NetManager.Instance.MissionCreateRequest(NetResultMissionInfo, buffer.waitCreateMission.missionTable.missionType, buffer.waitCreateMission.missionIndex);
			}
			else if(buffer.waitCompleteList.Count > 0)
			{
				// The completion list is passed by ref and stays owned by the buffer until
				// NetResultMissionInfo returns the buffer to the pool.
				NetManager.Instance.MissionCompleteRequest(NetResultMissionInfo, ref buffer.waitCompleteList);
			}
			else if(buffer.waitChangeConditionList.Count > 0 || buffer.waitChallengeChangeConditionList.Count > 0 || buffer.waitAchievementChangeConditionList.Count > 0)
			{
				NetManager.Instance.MissionUpdateRequest(NetResultMissionInfo, ref buffer.waitChangeConditionList, ref buffer.waitChallengeChangeConditionList, ref buffer.waitAchievementChangeConditionList);
			}
		}
	}
	
	/// <summary>
	/// Shared result callback for create, complete and update requests. It handles the head buffer,
	/// returns it to the pool and starts the next queued request.
	/// UpdateWaitCompleteListMissionState and UpdateWaitCreateEventMission read waitBufferList[0],
	/// so they only see this request's data while it is still the head, before this callback
	/// removes it.
	/// </summary>
	public void NetResultMissionInfo(bool success, int resultValue)
	{
		if(waitBufferList.Count <= 0)
			return;
		SendBuffer buffer = waitBufferList[0];
		if(success)
		{
			
			if(buffer.waitCreateMission != null)
			{
				// A failed or non-positive create leaves the mission out of every list, and the
				// buffer is still recycled below.
				if(resultValue > 0)
				{
					// The round comes from NetManager's tempSaveDataString; when it does not
					// parse, TryParse leaves missionRound at 0.
					if(buffer.waitCreateMission != null)
						int.TryParse(NetManager.Instance.tempSaveDataString, out buffer.waitCreateMission.missionRound);
					switch(buffer.waitCreateMission.missionTable.missionType)
					{
					case GameManager.MissionTable.MISSION_TYPE.DAY:
						dayMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.BASIC:
						basicMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.CHALLENGE:
						challengeMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.CLUB:
						clubOwnerMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.RIVAL:
						rivalMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.SEASON:
						seasonMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.EVENT:
						eventMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.BINGO:
						bingoMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.CUP:
						cupmodeMissionList.Add(buffer.waitCreateMission);
						break;
					case GameManager.MissionTable.MISSION_TYPE.ACHIEVEMENT:
						achievementMissionList.Add ( buffer.waitCreateMission );
						break;
					}
				}
			}
			else if(buffer.waitCompleteList.Count > 0)
			{
			}
		}
		
		// Returning the buffer clears its fields, after the created mission has already been
		// stored in its list.
		ReturnSendBuffer(buffer);
		
		waitBufferList.RemoveAt(0);
		
		if(waitBufferList.Count > 0)
		{
			bWaitServerResult = true;
			SendFirstBufferToServer();
		}
		else
		{
			bWaitServerResult = false;
		}
	}
	
	/// <summary>
	/// Applies the server's answer to a pending event-mission create: the old event mission is
	/// dropped, the expiry time is stored, and the head buffer's mission switches to the index the
	/// server gave, with a new table row and condition map. An index of 0 or less marks the event
	/// chain as finished. The head buffer must be a create request, because its waitCreateMission
	/// is read without a null check.
	/// </summary>
	public void UpdateWaitCreateEventMission(int missionIndex, DateTime missionExpireTime)
	{
		if(waitBufferList.Count <= 0)
			return;
		SendBuffer buffer = waitBufferList[0];
		
		if(buffer.waitCreateMission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.EVENT)
		{
			eventMissionList.Clear();
			
			eventMissionDate = missionExpireTime;
			
			// With no next index the placeholder keeps the first table row, and
			// NetResultMissionInfo stores it only if the result value it receives is positive.
			if(missionIndex > 0)
			{
				buffer.waitCreateMission.missionIndex = missionIndex;
				buffer.waitCreateMission.missionTable = GameManager.Instance.GetEventMissionTableData(missionIndex);
				MakeConditionMap(buffer.waitCreateMission);
			}
			else
			{
				// 최종 미션 완수
				bFinishEventMission = true;
			}
		}
	}
	
	/// <summary>
	/// Applies the server's completion results to the missions that were sent: the single-league
	/// end list when bEndSingleLeague is true, otherwise the head buffer's completion list. Each
	/// mission matched by both index and type takes the server state, is reported to SceneManager
	/// and the log manager, and, when completed, unrewarded and holding a MARKET_REVIEW counter,
	/// has its reward requested at once.
	/// </summary>
	public void UpdateWaitCompleteListMissionState(ref List<COMPLETE_MISSION> serverMissionList, bool bEndSingleLeague)
	{
		if(serverMissionList == null)
			return;
		
		List<MyMissionInfo> checkCompleteList = null;
		if(bEndSingleLeague)
		{
			checkCompleteList = singleLeagueEndGameSendCompleteList;
		}
		else
		{
			// Without bEndSingleLeague, an empty queue means there is no sent batch to match, so
			// nothing changes.
			if(waitBufferList.Count <= 0)
				return;
			
			checkCompleteList = waitBufferList[0].waitCompleteList;
		}
		
		if(checkCompleteList.Count > 0)
		{
			for(int i = 0; i < checkCompleteList.Count; i++)
			{
				MyMissionInfo missionInfo = checkCompleteList[i];
				
				Debug.Log(string.Format("$$$ 완료 요청 처리 시도 : {0} == {1} == {2}", missionInfo.missionTable.missionType, missionInfo.missionTable.index, missionInfo.missionTable.name));
				
				// Every sent mission is reset before matching, whether the server mentions it or
				// not, so an unmatched mission can be checked and sent again later.
				missionInfo.sendMissionState = -1;
				for(int j = 0; j < serverMissionList.Count; j++)
				{
					if(missionInfo.missionIndex == serverMissionList[j].m_nMissionNumber)
					{
						if((int)missionInfo.missionTable.missionType == serverMissionList[j].m_nType)
						{
							missionInfo.missionState = (int)serverMissionList[j].m_nProgressState;
							
							Debug.Log(string.Format("$$$ 완료 요청 처리 성공 : {0} == {1} == {2} == {3}", missionInfo.missionTable.missionType, missionInfo.missionTable.index, missionInfo.missionTable.name, missionInfo.missionState));
							
							SceneManager.Instance.CompleteMission(missionInfo.missionTable);
							
							if(missionInfo.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.EVENT)
							{
								bWaitRefreshEventMission = false;
								// Any event result clears bWaitRefreshEventMission, so Update may
								// request again; state 2 for an event mission is also logged as a
								// failure.
								if(missionInfo.missionState == 2)
								{
									FenretoLogManager.Instance.EventMissionFail(missionInfo.missionIndex);
								}
							}
							
							// The review reward request goes straight to NetManager rather than
							// through the queue.
							if(missionInfo.missionState == 1)
							{
								if(missionInfo.bRewardState == false)
								{
									// 리뷰 미션 보상받는지 확인
									int conditionValue = 0;
									if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out conditionValue))
									{
										List<MyMissionInfo> rewardMissionList = new List<MyMissionInfo>();
										rewardMissionList.Add(missionInfo);
										NetManager.Instance.MissionRewardRequest(ResultReviewMissionReward, missionInfo.missionTable.missionType, ref rewardMissionList);
									}
								}
							}
							
							FenretoLogManager.Instance.MissionComplete(missionInfo.missionTable.missionType, missionInfo.missionTable.index);
						}
					}
				}
			}
		}
		
		if(bEndSingleLeague)
		{
			// Emptied only on this path; the buffer path leaves its list to be cleared when
			// NetResultMissionInfo returns the buffer to the pool.
			singleLeagueEndGameSendCompleteList.Clear();	// 서버에 응답이 왔으므로 ...
		}
	}
	
	/// <summary>
	/// On success, marks every basic mission with a MARKET_REVIEW counter as rewarded whatever its
	/// state, then refreshes the top bar. On failure nothing changes, and the reward can be
	/// requested again.
	/// </summary>
	public void ResultReviewMissionReward(bool success, int resultValue)
	{
		if(success)
		{
			for(int i=0;i<basicMissionList.Count;++i)
			{
				MyMissionInfo missionInfo = basicMissionList[i];
				
				int conditionValue = 0;
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out conditionValue))
				{
					missionInfo.bRewardState = true;
				}
			}
			
			GameManager.Instance.UpdateTopBar();
		}
	}
	
	/// <summary>
	/// Counts one game start for every list except bingo, which ConnectBingo handles, then sends
	/// the changes and completions in the usual cycle.
	/// </summary>
	public void Connect()
	{
		ClearCheckInfo();
		
		// 게임 실행
		UpdateMissionListByConditionIndex((int)MissionConditionType.GAME_CONNECT, 1, false, 1, true);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	public void ConnectToFacebook(NetManager.CallBackFunc del)
	{
		// Starts the coroutine by name and passes the caller's callback, which only receives the
		// final reward result.
		StartCoroutine("ConnectToFacebook_Co", del);
	}

	/// <summary>
	/// Runs the fixed basic mission 3029 through create, update, complete and reward as a chain of
	/// direct NetManager calls that bypass the request queue. Each step starts only when the
	/// previous one succeeds, so a failure ends the chain without calling del.
	/// </summary>
	public IEnumerator ConnectToFacebook_Co(NetManager.CallBackFunc del)
	{
		// Waits one frame before building the mission.
		yield return null;
		
		MyMissionInfo missionInfo = new MyMissionInfo();
		
		missionInfo.missionIndex = 3029;
		missionInfo.missionTable = GameManager.Instance.GetMissionTable(GameManager.MissionTable.MISSION_TYPE.BASIC, 3029);
		missionInfo.missionState = 0;
		missionInfo.bRewardState = false;
		
		// The mission is added to basicMissionList only when no entry with index 3029 is there
		// yet. The condition map is still seeded on the new object either way.
		if(!basicMissionList.Exists (delegate(MyMissionInfo info) { return info.missionIndex == 3029; }))
		{
			basicMissionList.Add(missionInfo);
		}
		
		MakeConditionMap(missionInfo);
		
		NetManager.Instance.MissionCreateRequest(delegate(bool success, int resultValue) {
			if(success)
			{
				FB_UpdateRequest(del);
			}
		}, GameManager.MissionTable.MISSION_TYPE.BASIC, 3029);
	}
	
	/// <summary>
	/// Sends a single +1 delta for the CONNECT_TO_FACEBOOK condition of mission 3029 with round 0.
	/// The challenge and achievement lists are sent empty.
	/// </summary>
	void FB_UpdateRequest(NetManager.CallBackFunc del)
	{
		List<ChangeConditionInfo> waitChangeConditionList = new List<ChangeConditionInfo>();
		List<ChangeConditionInfo> waitChallengeChangeConditionList = new List<ChangeConditionInfo>();
		List<ChangeConditionInfo> waitAchievementChangeConditionList = new List<ChangeConditionInfo>();
		
		ChangeConditionInfo conditionInfo = new ChangeConditionInfo();
		conditionInfo.missionType = GameManager.MissionTable.MISSION_TYPE.BASIC;
		conditionInfo.missionIndex = 3029;
		conditionInfo.conditionIndex = (int)MissionConditionType.CONNECT_TO_FACEBOOK;
		conditionInfo.changeValue = 1;
		conditionInfo.round = 0;
		waitChangeConditionList.Add(conditionInfo);
		
		NetManager.Instance.MissionUpdateRequest(delegate(bool success, int resultValue) {
			if(success) {
				
				FB_CompleteRequest(del);
				
			}
		}, ref waitChangeConditionList, ref waitChallengeChangeConditionList, ref waitAchievementChangeConditionList);
	}
	
	/// <summary>
	/// Sends completion for a new object describing mission 3029 in state 1; the entry in
	/// basicMissionList is not changed by this step.
	/// </summary>
	void FB_CompleteRequest(NetManager.CallBackFunc del)
	{
		MyMissionInfo missionInfo = new MyMissionInfo();
		
		missionInfo.missionIndex = 3029;
		missionInfo.missionTable = GameManager.Instance.GetMissionTable(GameManager.MissionTable.MISSION_TYPE.BASIC, 3029);		
		missionInfo.missionState = 1;
		missionInfo.bRewardState = false;
		
		List<MyMissionInfo> waitCompleteList = new List<MyMissionInfo>();
		waitCompleteList.Add(missionInfo);
		
		NetManager.Instance.MissionCompleteRequest(delegate(bool success, int resultValue) {
			if(success) {
				FB_RewardRequest(del);
			}
		}, ref waitCompleteList);
	}
	
	/// <summary>
	/// Requests the reward with del as the callback.
	/// </summary>
	void FB_RewardRequest(NetManager.CallBackFunc del)
	{
		MyMissionInfo missionInfo = new MyMissionInfo();
		
		missionInfo.missionIndex = 3029;
		missionInfo.missionTable = GameManager.Instance.GetMissionTable(GameManager.MissionTable.MISSION_TYPE.BASIC, 3029);		
		missionInfo.missionState = 1;
		missionInfo.bRewardState = false;
		
		List<MyMissionInfo> missionList = new List<MyMissionInfo>();
		missionList.Add(missionInfo);
		
		NetManager.Instance.MissionRewardRequest(del, GameManager.MissionTable.MISSION_TYPE.BASIC, ref missionList);
		
		// Set on this local object right after the request is made, not when the reply arrives,
		// and not on the list entry.
		missionInfo.bRewardState = true;
	}
	
	/// <summary>
	/// Gives the same game-start credit as Connect, applied only to bingo missions. The
	/// bInGameCheck and bingo-clear-time checks are skipped because the list is passed directly.
	/// </summary>
	public void ConnectBingo()
	{
		ClearCheckInfo();
		
		// 게임 실행
		UpdateMissionListByConditionIndex((int)MissionConditionType.GAME_CONNECT, 1, ref bingoMissionList, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	public void GiveupGameFriendBattleLeague()
	{
		GiveupGame(1);
	}
	
	public void GiveupGameGroupBattleLeague()
	{
		GiveupGame(2);
	}
	
	/// <summary>
	/// Treats a forfeited friend battle (1) or group battle (2) as a loss; any other value returns
	/// before anything is cleared. For a group battle, the win-streak counter is also reset to zero
	/// through the clamped add of -99999999.
	/// </summary>
	void GiveupGame(int gameType)
	{
		if(gameType != 1 && gameType != 2)
			return;
		
		ClearCheckInfo();
		
		// 게임 패배
		UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_LOSE_GAME_COUNT, 1, false, 1);
		if(gameType == 2)
		{
			// 그룹리그 연승
			UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_GAME_X_CONTINUE_BATTLE_LEABUE, 1, false, -99999999);	// 초기화
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	public void EndGameSingleLeague()
	{
		// Each EndGame wrapper stores its game kind, so ClearEndGameInfo can tell later whether
		// completions still need to be requested.
		lastGameEndType = 0;
		EndGame(lastGameEndType);
	}
	
	public void EndGameFriendBattleLeague()
	{
		lastGameEndType = 1;
		EndGame(lastGameEndType);
	}
	
	public void EndGameGroupBattleLeague()
	{
		lastGameEndType = 2;
		EndGame(lastGameEndType);
	}
	
	public void EndGameSpecialLeague()
	{
		lastGameEndType = 3;
		EndGame(lastGameEndType);
	}
	
	public void EndGameCupLeague()
	{
		lastGameEndType = 4;
		EndGame(lastGameEndType);
	}
	
	public void EndFriendlyGame()
	{
		lastGameEndType = 5;
		EndGame(lastGameEndType);
	}
	
	/// <summary>
	/// Turns the finished match's scores and per-player records into condition updates. It only
	/// fills the pending deltas and checkCompleteMap and sends nothing; RequestUpdateMission and
	/// ClearEndGameInfo send and clear them. Whole-game counts (plays, wins, streaks) are guarded
	/// by !bInGameCheck. Per-player record counts also run during in-game checks, where they reach
	/// only the copies.
	/// </summary>
	void EndGame(int gameType)
	{
		ClearCheckInfo();
		
		GameManager gManager = GameManager.Instance;
		Player gamePlayerMVP = gManager.GetMyTeamMVP();
		Player gamePlayerLuckyBoy = null;
		// Only indexes 0 to 10 select a lineup slot; any other value leaves the lucky-boy update
		// out.
		if(gManager.myLuckyBoyIndex>=0 && gManager.myLuckyBoyIndex<=10)
		{
			gamePlayerLuckyBoy = GameManager.Instance.gamePlayMyTeamCardList[gManager.myLuckyBoyIndex].player;
		}
		
		if(gameType == 0)
		{
			// 싱글리그
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_SINGLE_LEAGUE, 1, false, 1);
			
			// In the single-league block, index 0 of each record array feeds the BY_CONTROL
			// conditions, while goals, own goals and assists add both indexes.
			int recordShortPassTryCount = 0;
			int recordLongPassTryCount = 0;
			int recordThroughPassTryCount = 0;
			int recordCrossPassTryCount = 0;
			
			int recordHeadingCount = 0;
			int recordShootCount = 0;
			
			int recordBreakThroughSuccessCount = 0;
			int recordPressSuccessCount = 0;
			int recordTackleSuccessCount = 0;
			
			float recordDribbleTime = 0;
			int recordFoulCount = 0;
			int recordUsePotentialCount = 0;
			
			int recordMaxGoalDiffCount = 0;
			
			int recordHeadingGoalInCount = 0;
			
			int recordAssistCount = 0;
			int recordOwnGoalCount = 0;
			
			// The first 11 entries of gamePlayMyTeamCardList are read, so the list must hold at
			// least 11 players with a player set.
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
				
				recordShortPassTryCount += playerInfo.player.recordShortPassTryCount[0];
				recordLongPassTryCount += playerInfo.player.recordLongPassTryCount[0];
				recordThroughPassTryCount += playerInfo.player.recordThroughPassTryCount[0];
				recordCrossPassTryCount += playerInfo.player.recordCrossPassTryCount[0];
				
				recordHeadingCount += playerInfo.player.recordHeadingCount[0];
				recordShootCount += playerInfo.player.recordShootCount[0];
				
				recordBreakThroughSuccessCount += playerInfo.player.recordPressBreakThroughSuccessCount[0] + playerInfo.player.recordTackleBreakThroughSuccessCount[0];
				recordPressSuccessCount += playerInfo.player.recordPressSuccessCount[0];
				recordTackleSuccessCount += playerInfo.player.recordTackleSuccessCount[0];
				
				recordDribbleTime += playerInfo.player.recordDribbleTime[0];
				recordFoulCount += playerInfo.player.recordFoulCount[0];
				recordUsePotentialCount += playerInfo.player.recordUseActivePotentialCount[0];
				
				int goalInCount = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
				int ownGoalCount = playerInfo.player.recordOwnGoalCount[0] + playerInfo.player.recordOwnGoalCount[1];
				// recordMaxGoalDiffCount is the best single player's goals minus own goals. A
				// player with 3 goals and no own goals gives 3, which qualifies for the hat-trick
				// update below.
				recordMaxGoalDiffCount = Mathf.Max(recordMaxGoalDiffCount, (goalInCount - ownGoalCount));
				
				recordHeadingGoalInCount += playerInfo.player.recordHeadingGoalInCount[0];
				
				recordAssistCount += playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
				recordOwnGoalCount += ownGoalCount;
			}
			
			// For these, the record count is the value matched against the mission's min/max, and
			// the counter gains 1 per game. For example, 12 short passes credit a mission whose
			// range covers 12.
			if(recordShortPassTryCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.SHORT_PASS_SINGLE_LEAGUE_BY_CONTROL, recordShortPassTryCount, false, 1);
			if(recordLongPassTryCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.LONG_PASS_SINGLE_LEAGUE_BY_CONTROL, recordLongPassTryCount, false, 1);
			if(recordThroughPassTryCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.THROUGH_PASS_SINGLE_LEAGUE_BY_CONTROL, recordThroughPassTryCount, false, 1);
			if(recordCrossPassTryCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.CROSS_PASS_SINGLE_LEAGUE_BY_CONTROL, recordCrossPassTryCount, false, 1);
			
			if(recordHeadingCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.HEADING_SHOOT_SINGLE_LEAGUE_BY_CONTROL, recordHeadingCount, false, 1);
			if(recordShootCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.SHOOT_SINGLE_LEAGUE_BY_CONTROL, recordShootCount, false, 1);
			
			if(recordBreakThroughSuccessCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.BREAK_THROUGH_SUCCESS_SINGLE_LEAGUE_BY_CONTROL, recordBreakThroughSuccessCount, false, 1);
			if(recordPressSuccessCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PRESS_SUCCESS_SINGLE_LEAGUE_BY_CONTROL, recordPressSuccessCount, false, 1);
			if(recordTackleSuccessCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.TACKLE_SUCCESS_SINGLE_LEAGUE_BY_CONTROL, recordTackleSuccessCount, false, 1);
			
			// Dribble time only decides whether to credit; the value passed is 1.
			if(recordDribbleTime > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.DRIBBLE_SINGLE_LEAGUE_BY_CONTROL, 1, false, 1);
			if(recordFoulCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.FOUL_SINGLE_LEAGUE_BY_CONTROL, recordFoulCount, false, 1);
			if(recordUsePotentialCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.USE_POTENTIAL_SINGLE_LEAGUE_BY_CONTROL, recordUsePotentialCount, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_LOSE_NO_POINT_SINGLE_LEAGUE, gManager.enemyTeamScore.v, false, 1);
			
			// Goals scored here means the team score minus the own goals recorded for this side's
			// players, e.g. score 4 with one own goal gives 3.
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_GOALIN_SINGLE_LEAGUE, (gManager.myTeamScore.v-recordOwnGoalCount), false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && recordMaxGoalDiffCount >= 3)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_HAT_TRICK_SINGLE_LEAGUE, recordMaxGoalDiffCount, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_POINTS_SINGLE_LEAGUE, gManager.myTeamScore.v-gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.enemyLeadScore)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_TURN_AROUND_SINGLE_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_LOSE_POINTS_SINGLE_LEAGUE, gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.myTeamFirstHalfScore.v > gManager.enemyTeamFirstHalfScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_LEAD_FIRST_HALF_SINGLE_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_GAME_SINGLE_LEAGUE, 1, false, 1);
			
			
			// The MVP's grade point is read by lineup index, clamped to 0..10 to stay inside the
			// array.
			if(!bInGameCheck && gamePlayerMVP != null)
				UpdateMissionListByConditionIndex((int)MissionConditionType.MVP_PLAYER_7_POINT, (int)gManager.myPlayerGradePoint[Mathf.Clamp(gamePlayerMVP.nMyIndex, 0, 10)], false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_WIN_X_GAME_SINGLE_LEAGUE_SINCE_GET_MISSION, 1, false, 1);
			
			if(recordHeadingGoalInCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_HEADING_GOALIN_X_COUNT_SINGLE_LEAGUE_BY_CONTROL, recordHeadingGoalInCount, false, 1);
			
			// Assists use the count both as the range value and as the amount added, so the
			// counter accumulates assists rather than games.
			if(recordAssistCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_ASSIST_X_COUNT_BY_CONTROL, recordAssistCount, false, recordAssistCount);
			
			// A win adds 1 to the streak; a draw or a loss clamps it back to 0.
			if(!bInGameCheck)
			{
				if(gManager.myTeamScore.v > gManager.enemyTeamScore.v)
					UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_CONTINUE_SINGLE_LEAGUE, 1, false, 1);
				else
					UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_CONTINUE_SINGLE_LEAGUE, 1, false, -99999999);
			}
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.myTeamSingleLeagueSeasonContinueWinCount.v > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_CONTINUE_GAME_SINGLE_LEAGUE_SEASON, gManager.myTeamSingleLeagueSeasonContinueWinCount.v, false, 1);
			
			// Counts a win only when the opponent's team index equals myRivalTeamIndex.
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.singleLeagueEnemyTeamIndex == myRivalTeamIndex)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_X_RIVAL_SINGLE_LEAGUE_SEASON, 1, false, 1);
		}
		else if(gameType == 1)
		{
			// 친선대결
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_FRIEND_BATTLE_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_FRIEND_BATTLE_LEAGUE, 1, false, 1);
		}
		else if(gameType == 2)
		{
			// 그룹대결
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GROUP_BATTLE_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_GROUP_BATTLE_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck)
			{
				// -99999999 is larger in magnitude than any counter, so the clamp in add mode
				// always resets the streak to zero.
				int continueWinCount = -99999999;
				if(gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				{
					continueWinCount = 1;
				}
				UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_GAME_X_CONTINUE_BATTLE_LEABUE, 1, false, continueWinCount);
			}
		}
		else if(gameType == 3)
		{
			// 스페셜리그
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_SPECIAL_LEAGUE, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
			{
				// All nine stage conditions get the stage index as the value, and each mission's
				// min/max decides which stage it accepts.
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_1, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_2, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_3, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_4, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_5, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_6, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_7, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_8, gManager.specialModeStageIndex.v, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_SPECIAL_STAGE_9, gManager.specialModeStageIndex.v, false, 1);
			}
		}
		else if(gameType == 4)
		{
			// 컵리그
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_GAME, 1, false, 1);
			
			// 추출작업
			int recordGoalDiffCount = 0;
			
			int recordHeadingGoalInCount = 0;
			
			int recordAssistCount = 0;
			int recordOwnGoalCount = 0;
			
			// The cup block repeats the single-league record extraction for goals, headers,
			// assists and own goals, then credits the cup-mode counterparts of the single-league
			// wins.
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
				
				int goalInCount = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
				int ownGoalCount = playerInfo.player.recordOwnGoalCount[0] + playerInfo.player.recordOwnGoalCount[1];
				recordGoalDiffCount = Mathf.Max(recordGoalDiffCount, (goalInCount - ownGoalCount));
				
				recordHeadingGoalInCount += playerInfo.player.recordHeadingGoalInCount[0];
				
				recordAssistCount += playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
				recordOwnGoalCount += ownGoalCount;
			}
			
			// Cup wins add to the cup win streak and any other result resets it, as for group
			// battles.
			if(!bInGameCheck)
			{
				int continueWinCount = -99999999;
				if(gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				{
					continueWinCount = 1;
				}
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_STREAK, 1, false, continueWinCount);
			}
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_SHUT_OUT, gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_WITH_GOAL, (gManager.myTeamScore.v-recordOwnGoalCount), false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v &&recordGoalDiffCount >= 3)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_HAT_TRICK, recordGoalDiffCount, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_WITH_GOAL_DIFF, gManager.myTeamScore.v-gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.enemyLeadScore)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_TURN_AROUND, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_WITH_X_LOSE_GOAL, gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.myTeamFirstHalfScore.v > gManager.enemyTeamFirstHalfScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN_WITH_LEAD_FIRST_HALF, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_WIN, 1, false, 1);
			
			if(recordHeadingGoalInCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_MANUAL_HEADING_GOAL, recordHeadingGoalInCount, false, 1);
			
			if(recordAssistCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_MANUAL_ASSIST, recordAssistCount, false, recordAssistCount);
			
		}
		else if(gameType == 5)
		{
			// 친선전
			
			if(!bInGameCheck)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_GAME, 1, false, 1);
			
			// 추출작업
			int recordGoalDiffCount = 0;
			
			int recordHeadingGoalInCount = 0;
			
			int recordAssistCount = 0;
			int recordOwnGoalCount = 0;
			
			// The friendly block repeats the cup block with the random-friends conditions.
			for(int i = 0; i < 11; i++)
			{
				GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
				
				int goalInCount = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
				int ownGoalCount = playerInfo.player.recordOwnGoalCount[0] + playerInfo.player.recordOwnGoalCount[1];
				recordGoalDiffCount = Mathf.Max(recordGoalDiffCount, (goalInCount - ownGoalCount));
				
				recordHeadingGoalInCount += playerInfo.player.recordHeadingGoalInCount[0];
				
				recordAssistCount += playerInfo.player.recordAssistCount[0] + playerInfo.player.recordAssistCount[1];
				recordOwnGoalCount += ownGoalCount;
			}
			
			if(!bInGameCheck)
			{
				int continueWinCount = -99999999;
				if(gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				{
					continueWinCount = 1;
				}
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_STREAK, 1, false, continueWinCount);
			}
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_SHUT_OUT, gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_WITH_GOAL, (gManager.myTeamScore.v-recordOwnGoalCount), false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v &&recordGoalDiffCount >= 3)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_HAT_TRICK, recordGoalDiffCount, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_WITH_GOAL_DIFF, gManager.myTeamScore.v-gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.enemyLeadScore)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_TURN_AROUND, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_WITH_X_LOSE_GOAL, gManager.enemyTeamScore.v, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.myTeamFirstHalfScore.v > gManager.enemyTeamFirstHalfScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN_WITH_LEAD_FIRST_HALF, 1, false, 1);
			
			if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_WIN, 1, false, 1);
			
			if(recordHeadingGoalInCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_MANUAL_HEADING_GOAL, recordHeadingGoalInCount, false, 1);
			
			if(recordAssistCount > 0)
				UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_RANDOM_FRIENDS_MANUAL_ASSIST, recordAssistCount, false, recordAssistCount);
			
		}
		
		// Records common to every game kind: the basic totals add both record indexes, and the
		// Real totals use index 0 only.
		int basicRecordPassSuccessCount = 0;
		int basicRecordBreakThroughSuccessCount = 0;
		int basicRecordPressSuccessCount = 0;
		int basicRecordTackleSuccessCount = 0;
		int basicRecordUseActivePotentialCount = 0;
		int basicRecordGoalInCount = 0;
		
		int recordRealPassSuccessCount = 0;
		int recordRealBreakThroughSuccessCount = 0;
		int recordRealPressSuccessCount = 0;
		int recordRealTackleSuccessCount = 0;
		int recordRealUseActivePotentialCount = 0;
		float maxOwnBallTime = 0f;
		int recordInvalidShootCount = 0;
		int totalMaxGoalInCount = 0;
		int totalFoulCount = 0;
		int totalOwnGoalCount = 0;
		
		int recordDivingHeadingGoalInCount = 0;
		
		for(int i = 0; i < 11; i++)			// 공통인 기록들 추출
		{
			GameManager.PlayerInfo playerInfo = GameManager.Instance.gamePlayMyTeamCardList[i];
			
			basicRecordPassSuccessCount += playerInfo.player.recordPassSuccessCount[0] + playerInfo.player.recordPassSuccessCount[1];
			basicRecordBreakThroughSuccessCount += playerInfo.player.recordPressBreakThroughSuccessCount[0] + playerInfo.player.recordPressBreakThroughSuccessCount[1];
			basicRecordBreakThroughSuccessCount += playerInfo.player.recordTackleBreakThroughSuccessCount[0] + playerInfo.player.recordTackleBreakThroughSuccessCount[1];
			basicRecordPressSuccessCount += playerInfo.player.recordPressSuccessCount[0] + playerInfo.player.recordPressSuccessCount[1];
			basicRecordTackleSuccessCount += playerInfo.player.recordTackleSuccessCount[0] + playerInfo.player.recordTackleSuccessCount[1];
			basicRecordUseActivePotentialCount += playerInfo.player.recordUseActivePotentialCount[0] + playerInfo.player.recordUseActivePotentialCount[1];
			basicRecordGoalInCount += playerInfo.player.recordGoalInCount[0];
			
			recordRealPassSuccessCount += playerInfo.player.recordPassSuccessCount[0];
			recordRealBreakThroughSuccessCount += playerInfo.player.recordPressBreakThroughSuccessCount[0] + playerInfo.player.recordTackleBreakThroughSuccessCount[0];
			recordRealPressSuccessCount += playerInfo.player.recordPressSuccessCount[0];
			recordRealTackleSuccessCount += playerInfo.player.recordTackleSuccessCount[0];
			recordRealUseActivePotentialCount += playerInfo.player.recordUseActivePotentialCount[0];
			
			// Ball-holding time keeps the longest single player's value, not a sum.
			maxOwnBallTime = Mathf.Max(maxOwnBallTime, playerInfo.player.recordMaxOwnBallTime);
			
			recordInvalidShootCount += playerInfo.player.recordInvalidShootCount[0] + playerInfo.player.recordInvalidShootCount[1];
			
			int goalInCount = playerInfo.player.recordGoalInCount[0] + playerInfo.player.recordGoalInCount[1];
			// The highest goal count of any one player, with own goals not subtracted; 3 or more
			// credits the hat-trick total below.
			totalMaxGoalInCount = Mathf.Max(totalMaxGoalInCount, goalInCount);
			
			totalFoulCount += playerInfo.player.recordFoulCount[0] + playerInfo.player.recordFoulCount[1];
			totalOwnGoalCount += playerInfo.player.recordOwnGoalCount[0] + playerInfo.player.recordOwnGoalCount[1];
			
			recordDivingHeadingGoalInCount += playerInfo.player.recordDivingHeadingGoalInCount[0] + playerInfo.player.recordDivingHeadingGoalInCount[1];
		}
		
		// Goals count toward ACCUMULATE_X_GOALIN only after own goals are taken off the score, but
		// the full team score is the amount added.
		if((gManager.myTeamScore.v - totalOwnGoalCount) > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_GOALIN, gManager.myTeamScore.v - totalOwnGoalCount, false, gManager.myTeamScore.v);
		
		if(basicRecordPassSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_PASS_SUCCESS, basicRecordPassSuccessCount, false, basicRecordPassSuccessCount);
		if(basicRecordBreakThroughSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_BREAK_THROUGH_SUCCESS, basicRecordBreakThroughSuccessCount, false, basicRecordBreakThroughSuccessCount);
		if(basicRecordPressSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_PRESS_SUCCESS, basicRecordPressSuccessCount, false, basicRecordPressSuccessCount);
		if(basicRecordTackleSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_TACKLE_SUCCESS, basicRecordTackleSuccessCount, false, basicRecordTackleSuccessCount);
		if(basicRecordUseActivePotentialCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_X_USE_POTENTIAL, basicRecordUseActivePotentialCount, false, basicRecordUseActivePotentialCount);
		
		if(basicRecordGoalInCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_GOALIN_BY_CONTROL, basicRecordGoalInCount, false, basicRecordGoalInCount);
		
		if(recordRealPassSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_PASS_SUCCESS_BY_CONTROL, recordRealPassSuccessCount, false, recordRealPassSuccessCount);
		if(recordRealBreakThroughSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_BREAK_THROUGH_SUCCESS_BY_CONTROL, recordRealBreakThroughSuccessCount, false, recordRealBreakThroughSuccessCount);
		if(recordRealPressSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_PRESS_SUCCESS_BY_CONTROL, recordRealPressSuccessCount, false, recordRealPressSuccessCount);
		if(recordRealTackleSuccessCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TACKLE_SUCCESS_BY_CONTROL, recordRealTackleSuccessCount, false, recordRealTackleSuccessCount);
		if(recordRealUseActivePotentialCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_USE_POTENTIAL_SUCCESS_BY_CONTROL, recordRealUseActivePotentialCount, false, recordRealUseActivePotentialCount);
		
		// Both ball-holding conditions receive the whole seconds of the longest holding time, with
		// the fraction dropped by the int cast.
		UpdateMissionListByConditionIndex((int)MissionConditionType.OWN_BALL_X_SECONDS_1, (int)maxOwnBallTime, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.OWN_BALL_X_SECONDS_2, (int)maxOwnBallTime, false, 1);
		
		if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_WIN_GAME_COUNT, 1, false, 1);
		if(!bInGameCheck && gManager.myTeamScore.v < gManager.enemyTeamScore.v)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_LOSE_GAME_COUNT, 1, false, 1);
		
		// These per-game bests use max mode with a value of -1, so no range check applies and the
		// counter keeps the highest result seen. For example, an earlier best of 3 goals followed
		// by 2 leaves 3.
		if((gManager.myTeamScore.v - totalOwnGoalCount) > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.X_GOALIN_ONEGAME, -1, true, (gManager.myTeamScore.v - totalOwnGoalCount));
		if(gManager.enemyTeamScore.v > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.X_LOSE_GOALIN_ONEGAME, -1, true, gManager.enemyTeamScore.v);
		
		if(recordInvalidShootCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.X_INVALID_SHOOT_ONEGAME, -1, true, recordInvalidShootCount);
		
		if(totalMaxGoalInCount >= 3)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_HAT_TRICK_COUNT, totalMaxGoalInCount, false, 1);
		
		if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v && gManager.enemyTeamScore.v == 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_WIN_GAME_LOSE_NO_POINT, 1, false, 1);
		
		if(totalFoulCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_TOTAL_FOUL_COUNT, totalFoulCount, false, totalFoulCount);
		
		// Own goals and diving headers each credit one game if any occurred, using the count as
		// the range value.
		if(totalOwnGoalCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.OWN_GOAL, totalOwnGoalCount, false, 1);
		
		if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
			UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_WITH_BALL_POSSESSION_X_PERCENT, (int)gManager.myBallPossesion, false, 1);
		
		if(!bInGameCheck && gManager.myTeamScore.v < gManager.enemyTeamScore.v && gManager.myTeamScore.v == 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_NO_POINTS_LOSE_GAME_COUNT, gManager.myTeamScore.v, false, 1);
		
		// The lucky boy's share of possession in percent: recordBallPossessionTime divided by
		// myBallPossesion, times 100, cut to an int.
		if(gamePlayerLuckyBoy != null)
			UpdateMissionListByConditionIndex((int)MissionConditionType.BALL_POSSESSION_LUCKY_BOY_X_VALUE, (int)(gamePlayerLuckyBoy.recordBallPossessionTime/gManager.myBallPossesion*100f), false, 1);
		
		// Battle-league wins since the mission began count friend and group battles only.
		if(!bInGameCheck)
		{
			if(gManager.myTeamScore.v > gManager.enemyTeamScore.v)
			{
				if(gameType == 1 || gameType == 2)
					UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_WIN_X_GAME_BATTLE_LEAGUE_SINCE_GET_MISSION, 1, false, 1);
			}
		}
		
		if(recordDivingHeadingGoalInCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_DIVING_HEADING_GOALIN_X_COUNT, recordDivingHeadingGoalInCount, false, 1);
		
		if(gManager.myTeamScore.v > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_GOALIN_X_COUNT_SINCE_GET_MISSION, gManager.myTeamScore.v, false, gManager.myTeamScore.v);
		
		if(basicRecordGoalInCount > 0)
			UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_GOALIN_X_COUNT_BY_CONTROL_SINCE_GET_MISSION, basicRecordGoalInCount, false, basicRecordGoalInCount);
		
		if(!bInGameCheck && gManager.myTeamScore.v > gManager.enemyTeamScore.v)
			UpdateMissionListByConditionIndex((int)MissionConditionType.WIN_GAME_BALL_POSSESSION_X_BELOW, (int)gManager.myBallPossesion, false, 1);
		
		// Formation conditions run only when gManager.gamePlay is false, with the formation value
		// as the achieved value. Each of the nine conditions' min/max decides which formation it
		// accepts.
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_442, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_433, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_361, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_4231, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_3421, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_5221, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_352, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_4321, gManager.myTeamFormation.v, false, 1);
		if(!gManager.gamePlay)
			UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GAME_SPECIFIC_FORMATION_343, gManager.myTeamFormation.v, false, 1);
	}
	
	/// <summary>
	/// Sends completions for every game kind except single league (lastGameEndType 0), then clears
	/// the cycle state. Update deltas are not sent here.
	/// </summary>
	public void ClearEndGameInfo()
	{
		if(lastGameEndType != 0)		// 0 일때는 싱글리그... 내부에서 따로 처리해널음
		{
			RequestCompleteMission();
		}
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Reads the last stage, combo and score from the mini-game result panel. Each value is matched
	/// against the missions' min/max, so one stage value serves all five stage conditions.
	/// </summary>
	public void EndMiniGame()
	{
		ClearCheckInfo();
		
		// 미니게임 진행
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_MINIGAME, 1, false, 1);
		
		int lastStage = MiniGame_UI.Instance.ResultPanelScript.lastStage;
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_MINIGAME_STAGE_1, lastStage, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_MINIGAME_STAGE_2, lastStage, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_MINIGAME_STAGE_3, lastStage, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_MINIGAME_STAGE_4, lastStage, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLEAR_MINIGAME_STAGE_5, lastStage, false, 1);
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.X_COMBO_MINIGAME, MiniGame_UI.Instance.ResultPanelScript.lastCombo, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.X_SCORE_MINIGAME, MiniGame_UI.Instance.ResultPanelScript.lastScore, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Like the single-action handlers that follow, credits one occurrence in add mode and runs the
	/// full clear, update, complete, clear cycle.
	/// </summary>
	public void ShowPlayerCardDetail()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.SHOW_DETAIL_PLYAER_INFO, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one player-card change.
	/// </summary>
	public void ChangePlayerCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.CHANGE_PLAYER_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one player-card comparison.
	/// </summary>
	public void ComparePlayerCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.COMPARE_PLAYER_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one view of the manager details.
	/// </summary>
	public void ShowManagerCardDetail()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.SHOW_MANAGER_INFO, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one level-up attempt on a player card; TryManyLevelupCard credits a separate
	/// condition for the same kind of action.
	/// </summary>
	public void TryLevelupCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.LEVEL_UP_PLYAER_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one combine attempt; TryManyCombineCard credits the separate count-based condition.
	/// </summary>
	public void TryCombineCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.COMBINE_PLAYER_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one uniform equip.
	/// </summary>
	public void EquipUniform()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.EQUIP_UNIFORM_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one shoes equip.
	/// </summary>
	public void EquipShoes()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.EQUIP_SHOES_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one condition recovery for a player.
	/// </summary>
	public void RecoveryPlayerCondition()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.RECOVERY_CONDITION, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one formation change.
	/// </summary>
	public void ChangeFormation()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.CHANGE_FORMATION, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one potential activation.
	/// </summary>
	public void ActivePotential()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.ACTIVE_POTENTIAL, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one mail gift received.
	/// </summary>
	public void GetMailGift()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.GET_MAIL_GIFT, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one player-card purchase.
	/// </summary>
	public void BuyPlayerCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.BUY_PLAYER_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one uniform-card purchase.
	/// </summary>
	public void BuyUniformCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.BUY_UNIFORM_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one shoes-card purchase.
	/// </summary>
	public void BuyShoesCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.BUY_SHOES_CARD, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// giftCount is both the range value and the amount added, so a gift of 3 adds 3 to the counter
	/// when 3 lies inside the mission's range.
	/// </summary>
	public void GiftBallToFriend(int giftCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.GIFT_BALL_TO_FRIEND, giftCount, false, giftCount);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Credits season-completion conditions by league tier, 0 rookie to 4 superstar. In the
	/// finished tier, each year from 1 to year is offered as the value; every lower tier gets the
	/// fixed values 1..n for its n conditions. Example: leagueType 2 and year 2 give rookie value
	/// 1, amateur values 1, 2 and 3, and pro values 1 and 2 to all four pro conditions.
	/// </summary>
	public void EndSeasonSingleLeague(int leagueType, int year)
	{
		ClearCheckInfo();
		
		if(leagueType == 0)
		{
			// 싱글리그 : 관리자 , 동일시즌때는 연도적용 , 다른시즌은 일괄적용
			// 싱글리그 시즌을 완료했을 경우
			for(int i=1; i<=year; ++i)
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ROOKIE_LEAGUE, i, false, 1);
		}
		else if(leagueType > 0)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ROOKIE_LEAGUE, 1, false, 1);
		}
		
		// A value of 1, 2 or 3 is sent to the matching amateur condition when a higher tier is
		// finished, so each mission's min/max selects its own level.
		if(leagueType == 1)
		{
			// 아마추어 싱글리그
			for(int i=1; i<=year; ++i)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_1, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_2, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_3, i, false, 1);
			}
		}
		else if(leagueType > 1)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_1, 1, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_2, 2, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_AMATEUR_LEAGUE_3, 3, false, 1);
		}
		
		if(leagueType == 2)
		{
			// 프로 싱글리그
			for(int i=1; i<=year; ++i)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_1, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_2, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_3, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_4, i, false, 1);
			}
		}
		else if(leagueType > 2)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_1, 1, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_2, 2, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_3, 3, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_PRO_LEAGUE_4, 4, false, 1);
		}
		
		if(leagueType == 3)
		{
			// 올스타 싱글리그
			for(int i=1; i<=year; ++i)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_1, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_2, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_3, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_4, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_5, i, false, 1);
			}
		}
		else if(leagueType > 3)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_1, 1, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_2, 2, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_3, 3, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_4, 4, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALLSTAR_LEAGUE_5, 5, false, 1);
		}
		
		// Superstar is the top tier in this method, so it has no fixed-value branch for higher
		// tiers.
		if(leagueType == 4)
		{
			// 슈퍼스타 싱글리그
			for(int i=1; i<=year; ++i)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_1, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_2, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_3, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_4, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_5, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_6, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_7, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_8, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_9, i, false, 1);
				UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_SUPERSTAR_LEAGUE_10, i, false, 1);
			}
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The rank is the value for both ranking conditions; each mission's min/max decides which
	/// ranks it accepts.
	/// </summary>
	public void BattleGroupLeagueRank(int myRank)
	{
		ClearCheckInfo();
		
		// 그룹매치 리그 랭킹
		UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_LEAGUE_RANKING_1, myRank, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_LEAGUE_RANKING_2, myRank, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Offers every class from 1 to newClass to all nine promotion conditions. Reaching class 4 can
	/// therefore satisfy missions for classes 1 to 4 in one call; newClass of 0 or less offers
	/// nothing but still sends.
	/// </summary>
	public void BattleGroupLeagueIncreaseClass(int newClass)
	{
		ClearCheckInfo();
		
		// 그룹매치 승급
		for(int i=1; i<=newClass; ++i)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_E, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_D, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_C, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_B, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_A, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_S, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_R, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_V, i, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_INCREASE_LEAGUE_VV, i, false, 1);
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one demotion.
	/// </summary>
	public void BattleGroupLeagueDecreaseClass()
	{
		ClearCheckInfo();
		
		// 그룹매치 강등
		UpdateMissionListByConditionIndex((int)MissionConditionType.GROUP_BATTLE_DECREASE_LEAGUE, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The stage index is the value, so each mission's range picks the stage whose three-star
	/// result it needs.
	/// </summary>
	public void Get3StarSpecialStage(int stageIndex)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.SPECIAL_STAGE_3_STAR, stageIndex, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The new star count is both the range value and the amount added, so the counter accumulates
	/// stars.
	/// </summary>
	public void GetNewStarSpecialState(int starCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.ACCUMULATE_SPECIAL_LEAGUE_TOTAL_START_X_COUNT, starCount, false, starCount);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Same accumulation as the special-league star handler, for the cup-mode star condition.
	/// </summary>
	public void GetNewStarCupModeState(int starCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_CUP_MODE_GET_STAR, starCount, false, starCount);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	/// <summary>
	/// The gold amount is both the range value and the amount added, so the counter sums gold
	/// earned.
	/// </summary>
	public void GetGold(int gold)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.GET_X_GOLD, gold, false, gold);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Each award list is checked at its first entry only, because every loop breaks after one
	/// pass. An award counts when GetMyPlayerCardInfo finds that player's uid among the user's
	/// cards. For the ranking, only the top three places are searched for team index 0, and the
	/// place (1 to 3) is the value.
	/// </summary>
	public void AwardSingleLeagueSeason()
	{
		ClearCheckInfo();
		
		for(int i=0; i<GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist.Count; ++i)
		{
			if(GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Assist[i].m_nUid) != null)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.AWARD_MANY_ASSIST_SINGLE_LEAGUE, 1, false, 1);
			}
			
			if(i >= 0)
				break;
		}
		for(int i=0; i<GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense.Count; ++i)
		{
			if(GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Defense[i].m_nUid) != null)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.AWARD_MANY_DEFENSE_SINGLE_LEAGUE, 1, false, 1);
			}
			
			if(i >= 0)
				break;
		}
		for(int i=0; i<GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal.Count; ++i)
		{
			if(GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Goal[i].m_nUid) != null)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.AWARD_MANY_GOALIN_SINGLE_LEAGUE, 1, false, 1);
			}
			
			if(i >= 0)
				break;
		}
		for(int i=0; i<GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving.Count; ++i)
		{
			if(GameManager.Instance.GetMyPlayerCardInfo(GameManager.Instance.leagueEnd_BestPlayerRecord.m_cBestPlayerRecord_Saving[i].m_nUid) != null)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.AWARD_MANY_SAVING_SINGLE_LEAGUE, 1, false, 1);
			}
			
			if(i >= 0)
				break;
		}
		
		for(int i=0; i<GameManager.Instance.singleLeagueTeamRankingList.Count; ++i)
		{
			if(GameManager.Instance.singleLeagueTeamRankingList[i].m_nTeamIndex == 0)
			{
				UpdateMissionListByConditionIndex((int)MissionConditionType.SINGLE_LEAGUE_SEASON_3RD, i+1, false, 1);
				break;
			}
			
			if(i >= 2)
				break;
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one completed club-owner mission toward the condition that counts them.
	/// </summary>
	public void SuccessClubOwnerMission()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_X_CLUBOWNER_MISSION, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Rounds the percentage up before matching, e.g. 72.3 becomes 73 and 72.0 stays 72. The result
	/// is offered to both matching-rate conditions.
	/// </summary>
	public void KeyPlayerAverageMatchingPercent(float percent)
	{
		int realValue = (int)percent;
		if(percent > realValue)
		{
			realValue++;
		}
		
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAYER_POSITION_MATCHING_RATE_X_BELOW_1, realValue, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAYER_POSITION_MATCHING_RATE_X_BELOW_2, realValue, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Same rounding up for the average condition, e.g. 64.1 becomes 65, which is offered to all
	/// three condition thresholds.
	/// </summary>
	public void KeyPlayerAverageCondition(float avCondition)
	{
		int realValue = (int)avCondition;
		if(avCondition > realValue)
		{
			realValue++;
		}
		
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAYER_CONDITION_X_BELOW_1, realValue, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAYER_CONDITION_X_BELOW_2, realValue, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAYER_CONDITION_X_BELOW_3, realValue, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Grades pair up as 1-2, 3-4, 5-6 and 7-8 for the ownership-count conditions, with the card
	/// count as the value. Any count above zero also offers the grade itself to the three
	/// first-time conditions.
	/// </summary>
	public void HaveManyPlayerGradeCard(int cardGrade, int cardCount)
	{
		ClearCheckInfo();
		
		if(cardGrade == 1 || cardGrade == 2)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_SPECIAL_GRADE_CARD, cardCount, false, 1);
		}
		else if(cardGrade == 3 || cardGrade == 4)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_RARE_GRADE_CARD, cardCount, false, 1);
		}
		else if(cardGrade == 5 || cardGrade == 6)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_ELITE_GRADE_CARD, cardCount, false, 1);
		}
		else if(cardGrade == 7 || cardGrade == 8)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_MASTER_GRADE_CARD, cardCount, false, 1);
		}
		
		if(cardCount > 0)
		{
			UpdateMissionListByConditionIndex((int)MissionConditionType.GET_X_GRADE_CARD_FIRST_TIME_1, cardGrade, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GET_X_GRADE_CARD_FIRST_TIME_2, cardGrade, false, 1);
			UpdateMissionListByConditionIndex((int)MissionConditionType.GET_X_GRADE_CARD_FIRST_TIME_3, cardGrade, false, 1);
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Accepts only the nation (1) and club (2) set types and credits the same condition for both.
	/// </summary>
	public void SetSetDeck(int setDeckType)
	{
		if(setDeckType != 1 && setDeckType != 2)
			return;
		
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.CLUB_OR_NATION_SETDECK_FIRST_TIME, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The card count is the value for all four count conditions; each mission's range picks the
	/// count it needs.
	/// </summary>
	public void HaveManyPlayerCard(int cardCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_COUNT_PLAYER_CARD_1, cardCount, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_COUNT_PLAYER_CARD_2, cardCount, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_COUNT_PLAYER_CARD_3, cardCount, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.HAVE_X_COUNT_PLAYER_CARD_4, cardCount, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one level-up attempt for the count-based condition.
	/// </summary>
	public void TryManyLevelupCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.TRY_LEVEL_UP_PLAYER_CARD_X_COUNT, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one evolution attempt.
	/// </summary>
	public void TryManyEvolutionCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.TRY_EVOLUTION_PLAYER_CARD_X_COUNT, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	public void TryManyCombineCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.TRY_COMBINE_PLAYER_CARD_X_COUNT, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one successful level-up.
	/// </summary>
	public void SuccessManyLevelupCard()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.SUCCESS_LEVEL_UP_PLAYER_CARD_X_COUNT, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The grade shared by the whole key lineup is the value for all four grade conditions.
	/// </summary>
	public void AllKeyPlayerSameGradeCard(int cardGrade)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.ALL_PLAYER_X_GRADE_CARD_1, cardGrade, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.ALL_PLAYER_X_GRADE_CARD_2, cardGrade, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.ALL_PLAYER_X_GRADE_CARD_3, cardGrade, false, 1);
		UpdateMissionListByConditionIndex((int)MissionConditionType.ALL_PLAYER_X_GRADE_CARD_4, cardGrade, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// completeCount is the value matched against the range, while the counter gains 1 per call.
	/// </summary>
	public void AllCompleteDayMission(int completeCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.COMPLETE_ALL_DAY_MISSION, completeCount, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Uses max mode with -1, so there is no range check and the counter is set to 1 if it was 0.
	/// </summary>
	public void MarketReview()
	{
		ClearCheckInfo();

		UpdateMissionListByConditionIndex((int)MissionConditionType.MARKET_REVIEW, -1, true, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// When the other group-battle teams have played 49 games or more in total, sets every day
	/// mission's PLAY_GROUP_BATTLE_LEAGUE counter to 99 in max mode. That satisfies any required
	/// count up to 99.
	/// </summary>
	public void AutoCompleteGroupBattleLeagueMission()
	{
		if(GetTotalGroupBattleGameCount() < 49)
			return;
		
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex((int)MissionConditionType.PLAY_GROUP_BATTLE_LEAGUE, -1, ref dayMissionList, true, 99);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The current win count is the value, so missions whose range covers it gain 1.
	/// </summary>
	public void GoldenGoalConinueWin(int winCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex (  (int)MissionConditionType.GOLDENGOAL_X_CONTINUE_WIN, winCount, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}

	/// <summary>
	/// The invite count is both the range value and the amount added.
	/// </summary>
	public void InviteFriend(int inviteCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex ( (int)MissionConditionType.INVITE_FRIEND, inviteCount, false, inviteCount);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Returns false without any update while a challenge mission is completed, unrewarded and
	/// holds a MARKET_REVIEW counter. Otherwise it credits DOWNLOAD_COMMENTARY once and returns
	/// true.
	/// </summary>
	public bool CheckDownloadCommentary()
	{
		bool bCommentaryChallengeComplete = false;
		for(int i = 0; i < challengeMissionList.Count; i++)
		{
			MyMissionInfo missionInfo = challengeMissionList[i];
			if(missionInfo.missionState == 1 && missionInfo.bRewardState == false)
			{
				int conditionValue = 0;
				if(missionInfo.conditionInfoMap.TryGetValue((int)MissionConditionType.MARKET_REVIEW, out conditionValue))
				{
					bCommentaryChallengeComplete = true;
					break;
				}
			}
		}
		
		if(bCommentaryChallengeComplete)
		{
			return false;
		}
		
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex ( (int)MissionConditionType.DOWNLOAD_COMMENTARY, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
		
		return true;
	}

	/// <summary>
	/// For each level from 1 to 20, counts how many masks have at least that remaining count and
	/// offers the level and that count to the four collect-all conditions in max mode. Example:
	/// remaining counts 3, 1 and 5 give 3 masks at level 1, 2 at levels 2 and 3, and 1 at levels 4
	/// and 5. A mission whose range covers the level keeps the highest count seen.
	/// </summary>
	public void CollectMaskAll()
	{
		ClearCheckInfo();

		for ( int i = 1; i <= 20; ++i )
		{
			int iCheck = 0;

			for ( int j = 0; j < GameManager.Instance.m_cMaskList.Count; ++j )
			{
				if ( GameManager.Instance.m_cMaskList[j].m_nRemainCount >= i )
				{
					++ iCheck;
				}
			}

			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ALL_1, i, true, iCheck );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ALL_2, i, true, iCheck );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ALL_3, i, true, iCheck );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ALL_4, i, true, iCheck );
		}
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}

	/// <summary>
	/// Thresholds are cumulative, so level 12 credits the level-1, level-5 and level-10 conditions.
	/// maskCode is the value, so each mission's min/max picks the mask it counts, and all sixteen
	/// mask families are offered at every threshold.
	/// </summary>
	public void CollectMaskLevel(int maskCode, int maskLevel)
	{
		ClearCheckInfo ();
		
		#region 팀별 마스크 획득
		if ( maskLevel >= 1 )
		{
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BOMB_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PUMPKIN_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_FRANKEN_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_RUGBY_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERBOMB_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERPUMPKIN_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERFRANKEN_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERRUGBY_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ARAB_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SOLDIER_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_MUMMY_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PHARAO_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_LUXURY_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_WARRIOR_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_EMPEROR_LEVEL_1, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BLACK_LEVEL_1, maskCode, false, 1 );
		}
		
		if ( maskLevel >= 5 )
		{
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BOMB_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PUMPKIN_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_FRANKEN_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_RUGBY_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERBOMB_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERPUMPKIN_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERFRANKEN_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERRUGBY_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ARAB_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SOLDIER_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_MUMMY_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PHARAO_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_LUXURY_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_WARRIOR_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_EMPEROR_LEVEL_5, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BLACK_LEVEL_5, maskCode, false, 1 );
		}
		
		if ( maskLevel >= 10 )
		{
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BOMB_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PUMPKIN_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_FRANKEN_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_RUGBY_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERBOMB_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERPUMPKIN_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERFRANKEN_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERRUGBY_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ARAB_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SOLDIER_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_MUMMY_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PHARAO_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_LUXURY_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_WARRIOR_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_EMPEROR_LEVEL_10, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BLACK_LEVEL_10, maskCode, false, 1 );
		}
		
		if ( maskLevel >= 15 )
		{
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BOMB_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PUMPKIN_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_FRANKEN_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_RUGBY_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERBOMB_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERPUMPKIN_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERFRANKEN_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERRUGBY_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ARAB_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SOLDIER_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_MUMMY_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PHARAO_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_LUXURY_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_WARRIOR_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_EMPEROR_LEVEL_15, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BLACK_LEVEL_15, maskCode, false, 1 );
		}
		
		if ( maskLevel >= 20 )
		{
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BOMB_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PUMPKIN_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_FRANKEN_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_RUGBY_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERBOMB_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERPUMPKIN_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERFRANKEN_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SUPERRUGBY_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_ARAB_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_SOLDIER_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_MUMMY_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_PHARAO_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_LUXURY_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_WARRIOR_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_EMPEROR_LEVEL_20, maskCode, false, 1 );
			UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_MASK_BLACK_LEVEL_20, maskCode, false, 1 );
		}

		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
		#endregion
	}
	
	/// <summary>
	/// The supercup win count is the value matched against each mission's range.
	/// </summary>
	public void SupercupConinueWin(int winCount)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex ( (int)MissionConditionType.SUPERCUP_X_CONTINUE_WIN, winCount, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts one supercup game played.
	/// </summary>
	public void SupercupPlayGame()
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex ( (int)MissionConditionType.PLAY_SUPERCUP_LEAGUE, 1, false, 1);
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Maps club codes 101 to 121 to conditions 283 to 303 in order, and codes 123, 125 and 124 to
	/// 304, 305 and 306. Any other code updates nothing, though the update and complete requests
	/// still run. playerCount is the value matched against each mission's range.
	/// </summary>
	public void CollectClubPlayer(int clubCode, int playerCount)
	{
		ClearCheckInfo();
		
		if ( clubCode == 101 ) 		UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_283, playerCount, false, 1 );
		else if ( clubCode == 102 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_284, playerCount, false, 1 );
		else if ( clubCode == 103 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_285, playerCount, false, 1 );
		else if ( clubCode == 104 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_286, playerCount, false, 1 );
		else if ( clubCode == 105 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_287, playerCount, false, 1 );
		else if ( clubCode == 106 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_288, playerCount, false, 1 );
		else if ( clubCode == 107 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_289, playerCount, false, 1 );
		else if ( clubCode == 108 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_290, playerCount, false, 1 );
		else if ( clubCode == 109 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_291, playerCount, false, 1 );
		else if ( clubCode == 110 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_292, playerCount, false, 1 );
		else if ( clubCode == 111 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_293, playerCount, false, 1 );
		else if ( clubCode == 112 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_294, playerCount, false, 1 );
		else if ( clubCode == 113 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_295, playerCount, false, 1 );
		else if ( clubCode == 114 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_296, playerCount, false, 1 );
		else if ( clubCode == 115 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_297, playerCount, false, 1 );
		else if ( clubCode == 116 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_298, playerCount, false, 1 );
		else if ( clubCode == 117 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_299, playerCount, false, 1 );
		else if ( clubCode == 118 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_300, playerCount, false, 1 );
		else if ( clubCode == 119 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_301, playerCount, false, 1 );
		else if ( clubCode == 120 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_302, playerCount, false, 1 );
		else if ( clubCode == 121 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_303, playerCount, false, 1 );
		else if ( clubCode == 123 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_304, playerCount, false, 1 );
		else if ( clubCode == 125 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_305, playerCount, false, 1 );
		else if ( clubCode == 124 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_CLUB_PLAYER_306, playerCount, false, 1 );
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Nation code n from 1 to 38 maps to condition 306 + n; e.g. code 5 gives 311. playerCount is
	/// the value, and other codes update nothing.
	/// </summary>
	public void CollectNationPlayer(int nationCode, int playerCount)
	{
		ClearCheckInfo();
		
		if ( nationCode == 1 ) 		UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_307, playerCount, false, 1 );
		else if ( nationCode == 2 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_308, playerCount, false, 1 );
		else if ( nationCode == 3 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_309, playerCount, false, 1 );
		else if ( nationCode == 4 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_310, playerCount, false, 1 );
		else if ( nationCode == 5 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_311, playerCount, false, 1 );
		else if ( nationCode == 6 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_312, playerCount, false, 1 );
		else if ( nationCode == 7 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_313, playerCount, false, 1 );
		else if ( nationCode == 8 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_314, playerCount, false, 1 );
		else if ( nationCode == 9 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_315, playerCount, false, 1 );
		else if ( nationCode == 10 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_316, playerCount, false, 1 );
		else if ( nationCode == 11 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_317, playerCount, false, 1 );
		else if ( nationCode == 12 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_318, playerCount, false, 1 );
		else if ( nationCode == 13 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_319, playerCount, false, 1 );
		else if ( nationCode == 14 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_320, playerCount, false, 1 );
		else if ( nationCode == 15 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_321, playerCount, false, 1 );
		else if ( nationCode == 16 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_322, playerCount, false, 1 );
		else if ( nationCode == 17 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_323, playerCount, false, 1 );
		else if ( nationCode == 18 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_324, playerCount, false, 1 );
		else if ( nationCode == 19 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_325, playerCount, false, 1 );
		else if ( nationCode == 20 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_326, playerCount, false, 1 );
		else if ( nationCode == 21 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_327, playerCount, false, 1 );
		else if ( nationCode == 22 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_328, playerCount, false, 1 );
		else if ( nationCode == 23 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_329, playerCount, false, 1 );
		else if ( nationCode == 24 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_330, playerCount, false, 1 );
		else if ( nationCode == 25 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_331, playerCount, false, 1 );
		else if ( nationCode == 26 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_332, playerCount, false, 1 );
		else if ( nationCode == 27 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_333, playerCount, false, 1 );
		else if ( nationCode == 28 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_334, playerCount, false, 1 );
		else if ( nationCode == 29 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_335, playerCount, false, 1 );
		else if ( nationCode == 30 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_336, playerCount, false, 1 );
		else if ( nationCode == 31 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_337, playerCount, false, 1 );
		else if ( nationCode == 32 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_338, playerCount, false, 1 );
		else if ( nationCode == 33 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_339, playerCount, false, 1 );
		else if ( nationCode == 34 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_340, playerCount, false, 1 );
		else if ( nationCode == 35 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_341, playerCount, false, 1 );
		else if ( nationCode == 36 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_342, playerCount, false, 1 );
		else if ( nationCode == 37 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_343, playerCount, false, 1 );
		else if ( nationCode == 38 ) UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_344, playerCount, false, 1 );
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// The player index is the value, so missions whose min/max range contains it are credited.
	/// </summary>
	public void CollectPlayer(int playerIndex)
	{
		ClearCheckInfo();
		
		UpdateMissionListByConditionIndex ( (int)MissionConditionType.COLLECT_NATION_PLAYER_355, playerIndex, false, 1 );
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
	}
	
	/// <summary>
	/// Counts cleared stages per act for each difficulty and credits an act's clear condition when
	/// the count reaches GetCupCount for that act. Only clear records with m_nCup equal to 0 count,
	/// each mapped to its act through GetCupIndex and GetCupActInfoTable. Act numbers are 1-based,
	/// so act 3 lands in slot 2. Finally it enables the platform achievement sync.
	/// </summary>
	public void CheckAchievementComplete()
	{
		ClearCheckInfo();
		
		int[] totalCount = new int[8] {GameManager.Instance.GetCupCount(1), GameManager.Instance.GetCupCount(2), GameManager.Instance.GetCupCount(3),
			GameManager.Instance.GetCupCount(4), GameManager.Instance.GetCupCount(5), GameManager.Instance.GetCupCount(6), GameManager.Instance.GetCupCount(7),
			GameManager.Instance.GetCupCount(8)};
		int[] EasyAct = new int[8];
		int[] NormalAct = new int[8];
		int[] HardAct = new int[8];
		
		for(int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; i++)
		{
			PktStruct.CUPMODE_CLEAR_INFO info = GameManager.Instance.m_cEasyModeClearInfoList[i];
			if(info.m_nCup != 0)
				continue;
			
			int cupIndex = GameManager.Instance.GetCupIndex(info.m_nCup, info.m_nDifficulty, info.m_nStage);
			// A negative cup index means the stage has no entry, and the record is skipped.
			if(cupIndex < 0)
				continue;
			
			GameManager.CupActInfo cupActInfo;
			if(GameManager.Instance.GetCupActInfoTable(cupIndex, out cupActInfo))
				EasyAct[cupActInfo.actnum-1]++;
		}
		for(int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
		{
			PktStruct.CUPMODE_CLEAR_INFO info = GameManager.Instance.m_cNormalModeClearInfoList[i];
			if(info.m_nCup != 0)
				continue;
			
			int cupIndex = GameManager.Instance.GetCupIndex(info.m_nCup, info.m_nDifficulty, info.m_nStage);
			if(cupIndex < 0)
				continue;
			
			GameManager.CupActInfo cupActInfo;
			if(GameManager.Instance.GetCupActInfoTable(cupIndex,out cupActInfo))
				NormalAct[cupActInfo.actnum-1]++;
			
		}
		
		for(int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
		{
			PktStruct.CUPMODE_CLEAR_INFO info = GameManager.Instance.m_cHardModeClearInfoList[i];
			if(info.m_nCup != 0)
				continue;
			
			int cupIndex = GameManager.Instance.GetCupIndex(info.m_nCup, info.m_nDifficulty, info.m_nStage);
			if(cupIndex < 0)
				continue;
			
			GameManager.CupActInfo cupActInfo;
			if(GameManager.Instance.GetCupActInfoTable(cupIndex, out cupActInfo))
				HardAct[cupActInfo.actnum-1]++;
		}
		
		// Each act and difficulty pair is checked against the act's total from the array built
		// above; the value and amount are both 1.
		if(EasyAct[0] >= totalCount[0])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT1_EASY_CLEAR, 1, false, 1);
		if(EasyAct[1] >= totalCount[1])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT2_EASY_CLEAR, 1, false, 1);
		if(EasyAct[2] >= totalCount[2])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT3_EASY_CLEAR, 1, false, 1);
		if(EasyAct[3] >= totalCount[3])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT4_EASY_CLEAR, 1, false, 1);
		if(EasyAct[4] >= totalCount[4])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT5_EASY_CLEAR, 1, false, 1);
		if(EasyAct[5] >= totalCount[5])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT6_EASY_CLEAR, 1, false, 1);
		if(EasyAct[6] >= totalCount[6])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT7_EASY_CLEAR, 1, false, 1);
		if(EasyAct[7] >= totalCount[7])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT8_EASY_CLEAR, 1, false, 1);
		
		if(NormalAct[0] >= totalCount[0])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT1_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[1] >= totalCount[1])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT2_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[2] >= totalCount[2])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT3_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[3] >= totalCount[3])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT4_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[4] >= totalCount[4])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT5_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[5] >= totalCount[5])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT6_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[6] >= totalCount[6])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT7_NORMAL_CLEAR, 1, false, 1);
		if(NormalAct[7] >= totalCount[7])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT8_NORMAL_CLEAR, 1, false, 1);
		
		if(HardAct[0] >= totalCount[0])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT1_HARD_CLEAR, 1, false, 1);
		if(HardAct[1] >= totalCount[1])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT2_HARD_CLEAR, 1, false, 1);
		if(HardAct[2] >= totalCount[2])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT3_HARD_CLEAR, 1, false, 1);
		if(HardAct[3] >= totalCount[3])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT4_HARD_CLEAR, 1, false, 1);
		if(HardAct[4] >= totalCount[4])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT5_HARD_CLEAR, 1, false, 1);
		if(HardAct[5] >= totalCount[5])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT6_HARD_CLEAR, 1, false, 1);
		if(HardAct[6] >= totalCount[6])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT7_HARD_CLEAR, 1, false, 1);
		if(HardAct[7] >= totalCount[7])
			Instance.UpdateMissionListByConditionIndex((int)MissionConditionType.ACHIEVE_CUP_ACT8_HARD_CLEAR, 1, false, 1);
		
		
		RequestUpdateMission();
		RequestCompleteMission();
		
		ClearCheckInfo();
		
		// From here on, the periodic sync in Update may load and unlock platform achievements.
		enablePlatformAchievementCheck = true;
	}
	
	/// <summary>
	/// Day missions use their own order; basic missions use listOrder with unrewarded completions
	/// first; challenge and achievement missions also push rewarded ones to the end.
	/// </summary>
	public void SortMissionList()
	{
		dayMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare2));
		basicMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare));
		challengeMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare3));
		achievementMissionList.Sort(new Comparison<MyMissionInfo>(this.SortMissionCompare3));
	}
	
	/// <summary>
	/// Basic order: completed but unrewarded first, then ascending listOrder, then ascending
	/// missionIndex.
	/// </summary>
	int SortMissionCompare(MyMissionInfo p1, MyMissionInfo p2)
	{
		bool r1 = false; bool r2 = false;
		
		if(p1.missionState == 1 && p1.bRewardState == false) r1 = true;
		if(p2.missionState == 1 && p2.bRewardState == false) r2 = true;
		
		if(r1 &&!r2)
			return -1;
		if(!r1 && r2)
			return 1;
		
		if(p1.missionTable.listOrder > p2.missionTable.listOrder)
			return 1;
		else if(p1.missionTable.listOrder < p2.missionTable.listOrder)
			return -1;
		else
		{
			if(p1.missionIndex > p2.missionIndex)
				return 1;
			else if(p1.missionIndex < p2.missionIndex)
				return -1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Day order: unrewarded completions first and finished missions (rewarded completions or state
	/// 2) last, with ascending missionIndex inside each group.
	/// </summary>
	int SortMissionCompare2(MyMissionInfo p1, MyMissionInfo p2)
	{
		bool r1 = false; bool r2 = false;
		
		if(p1.missionState == 1 && p1.bRewardState == false) r1 = true;
		if(p2.missionState == 1 && p2.bRewardState == false) r2 = true;
		
		if(r1 &&!r2)
			return -1;
		if(!r1 && r2)
			return 1;
		
		bool finish1 = false;
		bool finish2 = false;
		
		if(p1.missionState == 1 && p1.bRewardState == true || p1.missionState == 2)
			finish1 = true;
		if(p2.missionState == 1 && p2.bRewardState == true || p2.missionState == 2)
			finish2 = true;
		
		if(finish1 &&!finish2)
			return 1;
		if(!finish1 && finish2)
			return -1;
		
		if(p1.missionIndex > p2.missionIndex)
			return 1;
		else if(p1.missionIndex < p2.missionIndex)
			return -1;
		
		return 0;
	}
	
	/// <summary>
	/// Challenge and achievement order: unrewarded completions first and any rewarded mission last,
	/// then listOrder and missionIndex.
	/// </summary>
	int SortMissionCompare3(MyMissionInfo p1, MyMissionInfo p2)
	{
		bool r1 = false; bool r2 = false;
		
		if(p1.missionState == 1 && p1.bRewardState == false) r1 = true;
		if(p2.missionState == 1 && p2.bRewardState == false) r2 = true;
		
		if(r1 &&!r2)
			return -1;
		if(!r1 && r2)
			return 1;
		
		if(p1.bRewardState && !p2.bRewardState)
			return 1;
		if(!p1.bRewardState && p2.bRewardState)
			return -1;
		
		if(p1.missionTable.listOrder > p2.missionTable.listOrder)
			return 1;
		else if(p1.missionTable.listOrder < p2.missionTable.listOrder)
			return -1;
		else
		{
			if(p1.missionIndex > p2.missionIndex)
				return 1;
			else if(p1.missionIndex < p2.missionIndex)
				return -1;
		}
		return 0;
	}
	
	/// <summary>
	/// For a running mission that lists COLLECT_NATION_PLAYER_355, records every min/max pair of
	/// its table under the min value, keeping the first max seen for a repeated min. All slots are
	/// recorded, not only the slot that names condition 355.
	/// </summary>
	public void CheckMissionFor355(MyMissionInfo missionInfo)
	{
		if(missionInfo == null) return;
		if(missionInfo.missionState != 0) return;
		
		for(int i = 0; i < missionInfo.missionTable.missionCondition.Length; i++)
		{
			if(missionInfo.missionTable.missionCondition[i] == (int)MissionConditionType.COLLECT_NATION_PLAYER_355)
			{
				for(int j = 0; j < missionInfo.missionTable.missionConditionMin.Length; j++)
				{
					if(playerMapFor355.ContainsKey(missionInfo.missionTable.missionConditionMin[j]) == false)
						playerMapFor355.Add(missionInfo.missionTable.missionConditionMin[j], missionInfo.missionTable.missionConditionMax[j]);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once per session. For each recorded player index found in the ownership map, it calls
	/// CollectPlayer, which sends its own update cycle; the map is then emptied.
	/// </summary>
	public void CheckCompleteMissionFor355()
	{
		if(firstCheckFor355) return;
		firstCheckFor355 = true;
		
		foreach(KeyValuePair<int, int> kp in playerMapFor355)
		{
			int playerIndex = kp.Key;
			if(GameManager.Instance.OwnershipCardCodeMap.ContainsKey(playerIndex))
			{
				CollectPlayer(playerIndex);
			}
		}
		playerMapFor355.Clear();
	}
	
	/// <summary>
	/// Only 0 sends a new load request, and only 2 allows unlocks; the other values leave
	/// CheckPlatformAchievements idle.
	/// </summary>
	private int platformAchievementsLoadStatus = 0; // 0: None, 1: Loading, 2: Loaded, 3: Failed
	/// <summary>
	/// Parses the platform's load reply. A leading 's' marks success, and the rest is split on
	/// spaces and commas into unlocked codes, skipping the bare "s" token; a leading 'f' marks
	/// failure. Example: "s ACHIEVEMENT_ID_01,ACHIEVEMENT_ID_03" adds two codes. Any other first
	/// character leaves the status at loading.
	/// </summary>
	public void LoadPlatformAchievementStatus(string res)
	{
		Debug.Log("LoadPlatformAchievementStatus() r=" + res);
		
		if(res[0] == 's')
		{
			platformAchievementsLoadStatus = 2;
			char[] delim = new[] { ' ', ',' };
			string[] achievements = res.Split(delim);
			foreach(var achievement in achievements)
			{
				if(achievement == "s") continue;
				CurrentAchievements.Add(achievement);
				Debug.Log("Achievement " + achievement);
			}
		}
		else if(res[0] == 'f')
		{
			platformAchievementsLoadStatus = 3;
		}
	}
	
	/// <summary>
	/// Codes already unlocked or requested. CheckPlatformAchievements adds each code before
	/// unlocking it, so no code is requested twice.
	/// </summary>
	private List<string> CurrentAchievements = new List<string>();
	/// <summary>
	/// Indexed by achievement mission index. Slot 0 is never read, since only indices 1 to 24 pass
	/// the bounds test.
	/// </summary>
	private string[] AchivementCode = new string[] {"unused", "ACHIEVEMENT_ID_01", "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_03", "ACHIEVEMENT_ID_04", "ACHIEVEMENT_ID_05", "ACHIEVEMENT_ID_06", "ACHIEVEMENT_ID_07", "ACHIEVEMENT_ID_08", "ACHIEVEMENT_ID_09", "ACHIEVEMENT_ID_10", "ACHIEVEMENT_ID_11", "ACHIEVEMENT_ID_12", "ACHIEVEMENT_ID_13", "ACHIEVEMENT_ID_14", "ACHIEVEMENT_ID_15", "ACHIEVEMENT_ID_16", "ACHIEVEMENT_ID_17", "ACHIEVEMENT_ID_18", "ACHIEVEMENT_ID_19", "ACHIEVEMENT_ID_20", "ACHIEVEMENT_ID_21", "ACHIEVEMENT_ID_22", "ACHIEVEMENT_ID_23", "ACHIEVEMENT_ID_24"};
	
	/// <summary>
	/// Turned on by CheckAchievementComplete and off by ClearAllMission.
	/// </summary>
	private bool enablePlatformAchievementCheck = false;
	private bool isRunningAchievementCheck = false;
	/// <summary>
	/// Real-time stamp before which PeriodicAchievementCheck does nothing, so runs are at least one
	/// second apart.
	/// </summary>
	private float nextAchievementCheckTime = 0;
	
	/// <summary>
	/// Runs to the end in the frame it starts, at most once per second of real time. The flag and
	/// timestamp keep the per-frame start from Update cheap.
	/// </summary>
	IEnumerator PeriodicAchievementCheck()
	{
		if(isRunningAchievementCheck) yield break;
		if(Time.realtimeSinceStartup < nextAchievementCheckTime) yield break;
		nextAchievementCheckTime = Time.realtimeSinceStartup + 1;
		
		isRunningAchievementCheck = true;
		
		CheckPlatformAchievements();
		
		isRunningAchievementCheck = false;
	}
	
	/// <summary>
	/// Does nothing until the platform is connected and CheckAchievementComplete has enabled the
	/// sync. Status 0 starts the load, statuses 1 and 3 do nothing, and status 2 unlocks the code
	/// of every completed achievement mission whose index is inside the code table.
	/// </summary>
	public void CheckPlatformAchievements()
	{
		if(!KakaoManager.Instance.IsConnectedToGooglePlus) return;
		if(!enablePlatformAchievementCheck) return;
		
		if(platformAchievementsLoadStatus == 0)
		{
			platformAchievementsLoadStatus = 1;
			KakaoFenreto.Instance.LoadAchievement();
		}
		else if(platformAchievementsLoadStatus == 2)
		{
			foreach(var info in achievementMissionList)
			{
				if(info.missionState == 1 && 0 < info.missionIndex && info.missionIndex < AchivementCode.Length)
				{
					string code = AchivementCode[info.missionIndex];
					if(!CurrentAchievements.Contains(code))
					{
						CurrentAchievements.Add(code);
						KakaoFenreto.Instance.UnlockAchievement(code);
						Debug.Log("Requesting achievement unlock. " + code);
					}
				}
			}
		}
	}
}
