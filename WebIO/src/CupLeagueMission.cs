/*
 * Persistent component that accumulates cup mission statistics over matches. CupLeagueMissionCheck
 * adds the current match's figures to running totals and logs them. The figures come from the
 * first 11 own-team player records and the team scores in GameManager. Nothing here resets the
 * totals, and Start calls DontDestroyOnLoad, so the object and its counts survive scene loads.
 */
using UnityEngine;

public class CupLeagueMission : MonoBehaviour
{

    //득점

    //해트트릭

    //클린시트

    //2골차승

    //헤딩골

    //태클

    //압박

    //돌파

    //페널티에어리어골


    public bool recordVictory = false;
    /// <summary>
    /// Each field is a running total that only CupLeagueMissionCheck adds to.
    /// </summary>
    public int recordHattrick = 0;
    public int recordCleanSheet = 0;
    public int recordPointsDifference = 0;
    public int recordHeadingGoal = 0;
    public int recordTackle = 0;
    public int recordPress = 0;
    public int recordGoal = 0;
    public int recordPass = 0;
    public int recordBreakthrough = 0;
    public int recordPenaltyAreaGoal = 0;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CupLeagueMissionCheck()
    {
        GameManager game = GameManager.Instance;
        #region 국내 팀 기록 구하기
        // Only the first 11 own-team entries are read; each record stat is a two-element array
        // whose entries are summed.
        for (int i = 0; i < 11; ++i)
        {
            GameManager.PlayerInfo info = GameManager.Instance.gamePlayMyTeamCardList[i];

            recordPass += info.player.recordPassSuccessCount[0] + info.player.recordPassSuccessCount[1];

            // Breakthroughs count both press and tackle breakthrough successes.
            recordBreakthrough += info.player.recordPressBreakThroughSuccessCount[0] + info.player.recordPressBreakThroughSuccessCount[1]
                                + info.player.recordTackleBreakThroughSuccessCount[0] + info.player.recordTackleBreakThroughSuccessCount[1];

            recordPress += info.player.recordPressSuccessCount[0] + info.player.recordPressSuccessCount[1];

            recordTackle += info.player.recordTackleSuccessCount[0] + info.player.recordTackleSuccessCount[1];

            // Heading goals include diving headers.
            recordHeadingGoal += info.player.recordHeadingGoalInCount[0] + info.player.recordHeadingGoalInCount[1]
                               + info.player.recordDivingHeadingGoalInCount[0] + info.player.recordDivingHeadingGoalInCount[1];
            // A player with three or more goals adds one hat-trick, so two such players in one
            // match add two.
            if (info.player.recordGoalInCount[0] + info.player.recordGoalInCount[1] > 2)
            {
                recordHattrick++;
            }
        }
        recordGoal += game.myTeamScore.v;//득점
        recordPenaltyAreaGoal += game.myTeamShootGoalInInPenaltyArea.v;

        // Counts a win with nothing conceded: 2-0 counts, 0-0 does not.
        if (game.myTeamScore.v > game.enemyTeamScore.v && game.enemyTeamScore.v == 0)//클린시트
        {
            recordCleanSheet++;
        }
        // Counts a win by two or more goals: 3-1 counts, 2-1 does not.
        if (game.myTeamScore.v > game.enemyTeamScore.v && game.myTeamScore.v - game.enemyTeamScore.v > 1)//2골차승
        {
            recordPointsDifference++;
        }
        Debug.LogWarning("골 : " + recordGoal);
        Debug.LogWarning("헤딩골 : " + recordHeadingGoal);
        Debug.LogWarning("해트트릭 : " + recordHattrick);
        Debug.LogWarning("패널티에어리어골 : " + recordPenaltyAreaGoal);
        Debug.LogWarning("태클 : " + recordTackle);
        Debug.LogWarning("압박 : " + recordPress);
        Debug.LogWarning("돌파 : " + recordBreakthrough);
        Debug.LogWarning("무실점승 : " + recordCleanSheet);
        Debug.LogWarning("2골차승 : " + recordPointsDifference);
        #endregion
    }
}
