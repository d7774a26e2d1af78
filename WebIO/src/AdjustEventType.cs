/// <summary>
/// Names the tutorial, cup clear, match play, golden ball purchase and subscription events; with no
/// explicit values, members count up from zero in declaration order.
/// </summary>
public enum AdjustEventType
{
    BASIC_TUTORIAL
    , TOURNAMENT_TUTORIAL
    , PASSING_TUTORIAL
    , TEAM_MANAGEMENT_TUTORIAL
    , CUPMODE_2_CLEAR
    , CUPMODE_3_CLEAR
    , TOURNAMENT_PLAY
    , FRIENDLY_MATCH_PLAY
    , BATTLE_LEAUGE_PLAY
    , ADVENTURE_PLAY
    , GOLDEN_BALL_SUBCRIPTION
    , BUY_90_GOLDEN_BALL
    , BUY_270_GOLDEN_BALL
    , BUY_450_GOLDEN_BALL
    , BUY_900_GOLDEN_BALL
    , BUY_1800_GOLDEN_BALL
    , BUY_2700_GOLDEN_BALL
    , BUY_4500_GOLDEN_BALL
    , GOLD_SUBCRIPTION
};
