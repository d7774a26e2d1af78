/*
 * Fills one row of the cup match table. SetTeamEmblem branches on the GameObject's name. The
 * "team1" row shows the player's own emblem, name and power, marks the result against the opponent
 * at the same round, and stores the next opponent's index and name in GameManager. Rows team2 to
 * team5 call Emble with stages 0 to 3, which read league entries 1 to 4, set the power-bar sprite
 * and a result marker, and set bEmblemSet. A click on such a row then opens ShowTeamInfo, which
 * builds a vs-team description from the cup team table and hands it to scene objects found by
 * name.
 */
using UnityEngine;

public class CupLeagueListStage : MonoBehaviour {
    
    public UISprite TeamPowerSprite;
    public UILabel TeamNameLabel;
    public UILabel TeamPowerLabel;
    /// <summary>
    /// Result markers from the view of the row's team: index 0 means that team scored less, 1 a
    /// draw and 2 that it scored more, as both the own row and Emble apply them.
    /// </summary>
    public GameObject[] Reault = new GameObject[3];
    public GameObject TeamEmblem;

    /// <summary>
    /// Set by Emble and read by ShowTeamInfo to look up the cup team table; the own row never sets
    /// it.
    /// </summary>
    public int TeamIndex;

    void Start()
    {
        
    }


    //현재 라운드 결과로 승패 표시
    public void Result(int result)
    {
        // Only switches the chosen marker on; markers already active stay on.
        Reault[result].SetActive(true);
    }

    void Update()
    {

    }

    //출전팀 한정 - 현재 출전 팀의 경우 엠블럼과 이름, 전력 표시 / 상대 팀은 일단 비표시
    public void SetTeamEmblem()
    {
        string spriteName = "emblem_";
        // Once the first reward list has entries, the row's BoxCollider is turned off, so the row
        // no longer receives clicks.
        if (GameManager.Instance.m_nRewardList1.Count != 0)
            GetComponent<BoxCollider>().enabled = false;
        // The row is chosen by its GameObject name; a name not listed here leaves the row
        // unchanged.
        switch (name)
        {
            case "CupLeague_MatchTable_team1":
                GameManager.Emblem tableData = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
                TeamEmblem.GetComponent<UISprite>().spriteName = spriteName + tableData.sprite_number;
                TeamEmblem.GetComponent<UISprite>().MakePixelPerfect();
                TeamNameLabel.text = GameManager.Instance.myTeamName;
                TeamPowerLabel.text = GameManager.Instance.GetMyTeamPower().ToString();
                // Entry 0 of m_nLeagueInfoList is the player's own. Once cupmodeRound is past the
                // player's recorded round, the first other entry with the same round is the
                // opponent, and both teams' scores at that round index decide the marker. Example:
                // own round 1, own score 3 against 1 → Result(2).
                if(GameManager.Instance.cupmodeRound > GameManager.Instance.m_nLeagueInfoList[0].m_nRound)
                {
                    ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO CupMode_LeagueInfo;
                    CupMode_LeagueInfo = new ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO();
                    for(int i=1;i<GameManager.Instance.m_nLeagueInfoList.Count;i++)
                    {
                        if(GameManager.Instance.m_nLeagueInfoList[0].m_nRound == GameManager.Instance.m_nLeagueInfoList[i].m_nRound)
                        {
                            if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] == GameManager.Instance.m_nLeagueInfoList[i].m_nScore[GameManager.Instance.m_nLeagueInfoList[i].m_nRound])
                                Result(1);
                            else if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] < GameManager.Instance.m_nLeagueInfoList[i].m_nScore[GameManager.Instance.m_nLeagueInfoList[i].m_nRound])
                                Result(0);
                            else if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] > GameManager.Instance.m_nLeagueInfoList[i].m_nScore[GameManager.Instance.m_nLeagueInfoList[i].m_nRound])
                                Result(2);
                            // Only the first entry with a matching round is compared.
                            break;
                        }
                    }
                }
                // When the player's round is behind cupmodeRound, the opponent is entry
                // cupmodeRound; otherwise it is entry cupmodeRound + 1. Example: both at 0 → entry
                // 1, the team that row team2 shows through Emble(0). The chosen entry must exist
                // in the list.
                if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound < GameManager.Instance.cupmodeRound)
                    GameManager.Instance.cupModeEnemyTeamIndex = GameManager.Instance.m_nLeagueInfoList[GameManager.Instance.cupmodeRound].m_nTeamIndex;
                else
                    GameManager.Instance.cupModeEnemyTeamIndex = GameManager.Instance.m_nLeagueInfoList[GameManager.Instance.cupmodeRound + 1].m_nTeamIndex;
                // The opponent's name is looked up from the index just stored, so this must run
                // after that assignment.
                GameManager.Instance.cupEnemyTeamName = GameManager.Instance.GetCupTeamTable(GameManager.Instance.cupModeEnemyTeamIndex).teamName;
                break;
            case "CupLeague_MatchTable_team2"://이놈은 라운드 1
                
                // Stage 0 reads league entry 1, because Emble adds one to skip the player's own
                // entry.
                Emble(0);
                break;
            case "CupLeague_MatchTable_team3":
                
                Emble(1);
                break;
            case "CupLeague_MatchTable_team4":
                
                Emble(2);
                break;
            case "CupLeague_MatchTable_team5":
                
                Emble(3);
                break;
        }
    }

    /// <summary>
    /// Fills an opponent row only when entry stage + 1 has reached this stage (its m_nRound equals
    /// stage). Otherwise the row is left as it was and bEmblemSet stays false, so clicks show
    /// nothing.
    /// </summary>
    public void Emble(int stage)
    {
        int index = stage + 1;
        string spriteName = "emblem_";
        if (stage == GameManager.Instance.m_nLeagueInfoList[index].m_nRound)
        {
            // Marks the row as filled, which is the only condition ClickTeamInfo checks.
            bEmblemSet = true;
            GameManager.CupTeamTable tableData = GameManager.Instance.GetCupTeamTable(GameManager.Instance.m_nLeagueInfoList[index].m_nTeamIndex);
            ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO CupMode_LeagueInfo;
            CupMode_LeagueInfo = new ChaGuPacketLib.PktStruct.CUPMODE_LEAGUE_INFO();
            GameManager.CupListTable cupData;
            GameManager.Instance.GetCupTable(GameManager.Instance.m_nLeagueInfoList[index].m_nTeamIndex, out cupData);
            GameManager.Emblem emblemData = GameManager.Instance.GetEmblemTable(tableData.markName);
            TeamEmblem.SetActive(true);
            TeamNameLabel.transform.gameObject.SetActive(true);
            TeamPowerLabel.transform.gameObject.SetActive(true);
            TeamIndex = GameManager.Instance.m_nLeagueInfoList[index].m_nTeamIndex;
            TeamEmblem.GetComponent<UISprite>().spriteName = spriteName + emblemData.sprite_number;
            TeamEmblem.GetComponent<UISprite>().MakePixelPerfect();
            TeamNameLabel.text = tableData.teamName;
            // Power is computed at level 1 and truncated to an int.
            TeamPowerLabel.text = ((int)GameManager.Instance.GetCupTeamPower(tableData, 1)).ToString();
            // The stage is already played. If the player's round equals the opponent's, the two
            // met and their scores at that round decide the marker. Otherwise the row gets the
            // "lose" power-bar variant and marker 0.
            if(GameManager.Instance.cupmodeRound > stage)
            {
                if (GameManager.Instance.m_nLeagueInfoList[0].m_nRound == GameManager.Instance.m_nLeagueInfoList[index].m_nRound)
                {
                    TeamPowerSprite.spriteName = "CupLeague_MatchTable_img_team_power_opposing";
                    if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] == GameManager.Instance.m_nLeagueInfoList[index].m_nScore[GameManager.Instance.m_nLeagueInfoList[index].m_nRound])
                        Result(1);
                    else if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] < GameManager.Instance.m_nLeagueInfoList[index].m_nScore[GameManager.Instance.m_nLeagueInfoList[index].m_nRound])
                        Result(2);
                    else if (GameManager.Instance.m_nLeagueInfoList[0].m_nScore[GameManager.Instance.m_nLeagueInfoList[0].m_nRound] > GameManager.Instance.m_nLeagueInfoList[index].m_nScore[GameManager.Instance.m_nLeagueInfoList[index].m_nRound])
                        Result(0);
                }
                else
                {
                    TeamPowerSprite.spriteName = "CupLeague_MatchTable_img_team_power_opposing_lose";
                    Result(0);
                }
            }
            else if(GameManager.Instance.m_nLeagueInfoList[0].m_nRound < stage)
            {
                // The player's round is still below this stage: normal power bar with marker 2.
                TeamPowerSprite.spriteName = "CupLeague_MatchTable_img_team_power_opposing";
                Result(2);
            }
            else
            {
                // Remaining case: the stage is current or ahead of cupmodeRound, so there is a
                // normal power bar and no marker.
                TeamPowerSprite.spriteName = "CupLeague_MatchTable_img_team_power_opposing";
            }
        }
    }
    #region 팀 정보 팝업 관련 작업

    public UILabel label_vsRank;
    public UILabel label_vsRecord;
    public UILabel label_vsScore;
    public UILabel label_vsTeamName;
    public UISprite spr_vsTeamEmlem;

    public GameObject TeamInfo;

    bool bEmblemSet = false;

    /// <summary>
    /// The popup opens only for rows that Emble filled.
    /// </summary>
    private void ClickTeamInfo()
    {
        if (bEmblemSet)
        {
            ShowTeamInfo();
        }
    }
    //팀 정보창 출력
    private void ShowTeamInfo()
    {
        TeamInfo.SetActive(true);
        GameManager.SingleLeagueVsTeamInfo cupLeagueTeamInfo = new GameManager.SingleLeagueVsTeamInfo();
        GameManager.CupTeamTable teamData = GameManager.Instance.GetCupTeamTable(TeamIndex);
        int representPlayerIndex = 0;

        // Copies the 11 player slots. representPlayerIndex ends as the last slot whose card equals
        // the representative, or 0 if none matches. Every slot gets the team's shared condition
        // and level 1.
        for (int i = 0; i < 11; i++)
        {
            cupLeagueTeamInfo.playerCardCode[i] = teamData.player[i];
            if (cupLeagueTeamInfo.playerCardCode[i] == teamData.represent_player)
                representPlayerIndex = i;
            cupLeagueTeamInfo.playerCondition[i] = teamData.condition;
            cupLeagueTeamInfo.playerLevel[i] = 1;
        }
        cupLeagueTeamInfo.representPlayerIndex = representPlayerIndex;
        cupLeagueTeamInfo.uniformCode = teamData.uniform_number;
        cupLeagueTeamInfo.managerCardCode = teamData.manager;
        cupLeagueTeamInfo.managerFormationIndex = 1;
        cupLeagueTeamInfo.vsTeamFormation = teamData.formation;
        // The record fields are fixed at zero rather than taken from league data.
        cupLeagueTeamInfo.score = 0;
        cupLeagueTeamInfo.win = 0;
        cupLeagueTeamInfo.lose = 0;
        cupLeagueTeamInfo.draw = 0;
        cupLeagueTeamInfo.emblemCode = teamData.markName;
        cupLeagueTeamInfo.setDeckCode = 0;
        cupLeagueTeamInfo.shoesCardIndex = 0;
        cupLeagueTeamInfo.maskCardIndex = 0;

        // A second lookup of the same TeamIndex; it is used only for the power value passed below.
        GameManager.CupTeamTable tableData = GameManager.Instance.GetCupTeamTable(TeamIndex);

        // GameObject.Find only returns active objects, so "SelectionPlayerRoot" and
        // "RepresentPlayerObject" must be active in the scene when this runs.
        SelectionPlayer selection = GameObject.Find("SelectionPlayerRoot").GetComponent<SelectionPlayer>();
        selection.ShowForSingleLeague(cupLeagueTeamInfo, (int)GameManager.Instance.GetCupTeamPower(tableData, 1), teamData.setDeck);

        GameManager.PlayerCard cardData = GameManager.Instance.GetPlayerCardTable(teamData.represent_player);
        GameManager.ItemUniformCard uniformData = GameManager.Instance.GetItemUniformCard(teamData.uniform_number);
        // shoesCardIndex was set to 0 above, so the shoes card for index 0 is always requested.
        GameManager.ItemShoesCard shoesData = GameManager.Instance.GetItemShoesCard(cupLeagueTeamInfo.shoesCardIndex);
        GameObject.Find("RepresentPlayerObject").GetComponent<RepresentPlayerObject>().MakePlayer(cardData.facename, false, uniformData, RepresentPlayerObject.UniformType.HOME_PLAYER, shoesData, cardData.skinName);
        // Mirrors the representative figure horizontally.
        GameObject.Find("RepresentPlayerObject").GetComponent<RepresentPlayerObject>().FlipX(true);
        
        //팀정보
        label_vsTeamName.text = teamData.teamName;

        GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(teamData.markName);
        // When no emblem entry exists, the popup keeps whatever emblem sprite it showed before.
        if (emblem != null)
        {
            spr_vsTeamEmlem.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
        }
    }
    #endregion
}
