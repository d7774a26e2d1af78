/*
 * Holds the cup league's bracket state in a singleton that is found in the scene or created on
 * first access. The bracket is sixteen TeamData slots plus a list of sixteen team indexes.
 * Entering the mode sets a PlayerPrefs flag and fills BaseTeamList with the fixed index 1024
 * followed by the cup's first fifteen teams. Shuffle then randomizes slots 1 to 15 and copies each
 * team's name into the matching BaseTeamData slot. Network result callbacks raise private flags on
 * success, and starting a round increments GameManager's round counter before the request is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupLeagueScene : MonoBehaviour {

    private static CupLeagueScene _instance = null;
    public static CupLeagueScene Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looks for an existing component in the scene first, and creates a new GameObject
                // named CupLeagueScene only when none is found.
                _instance = FindObjectOfType(typeof(CupLeagueScene)) as CupLeagueScene;
                if (_instance == null)
                {
                    _instance = new GameObject("CupLeagueScene", typeof(CupLeagueScene)).GetComponent<CupLeagueScene>(); 
                }
            }

            return _instance;
        }
    }

    private bool bCupModeCreate = false;
    private bool bCupModeEnd = false;
    private bool bCupModeReward = false;
    private bool bCupModeStart = false;
    
    private int nRoundCount = 1;

    /// <summary>
    /// Team indexes in bracket order; once BaseTeamListSetting runs, slot 0 holds 1024, and Shuffle
    /// never moves that slot.
    /// </summary>
    public List<int> BaseTeamList = new List<int>();
    public List<TeamData> BaseTeamData = new List<TeamData>();

    /// <summary>
    /// One bracket slot: nCount is the slot position and TeamIndex is the team table key (0 while
    /// empty), alongside the team's name, score and round.
    /// </summary>
    public class TeamData
    {
        public int nCount;
        public int TeamIndex;
        public string TeamName = string.Empty;
        public int TeamScore;
        public int TeamRound;
    }


	void Start () {
        // Pre-creates sixteen empty slots so that Shuffle can write by index without adding
        // entries.
        for (int i = 0; i < 16; i++)
        {
            TeamData tmpTeam = new TeamData();
            tmpTeam.nCount = i;
            tmpTeam.TeamIndex = 0;
            tmpTeam.TeamName = string.Empty;
            tmpTeam.TeamScore = 0;
            tmpTeam.TeamRound = 0;

            BaseTeamData.Add(tmpTeam);
        }
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void CupModeCreateResult(bool bSuccess, int resultValue)
    {
        Debug.Log(bSuccess);

        if (bSuccess == true)
        {
            bCupModeCreate = true;
            Debug.Log("컵모드 생성 성공");
        }
    }

    public void CupModeEnd(bool bSuccess, int resultValue)
    {
        Debug.Log(bSuccess);

        if (bSuccess == true)
        {
            bCupModeEnd = true;
            Debug.Log("컵모드 종료 성공");
        }
    }

    public void CupModeReward(bool bSuccess, int resultValue)
    {
        Debug.Log(bSuccess);

        if (bSuccess == true)
        {
            bCupModeReward = true;
            Debug.Log("컵모드 보상 성공");
        }
    }

    void CupLeagueMain()
    {
        // GetInt returns 0 when the key was never set, so a first run also takes this branch;
        // ClickCupModeEnter sets the key to 1.
        if (PlayerPrefs.GetInt("CupLeagueenter") == 0) //모드 선택
        {
            //팝업인 상태에서 enter를 누루면 모드 선택과 레벨 배너가 셋팅 되도록 한다.
            ClickMode(PlayerPrefs.GetInt("CupLeagueMode"));
            ClickCupLevel(CupLeagueManager.Instance.CupLeagueLevel);
            // The current level is also stored as the stage number under the CupStage key.
            ClickCupList(CupLeagueManager.Instance.CupLeagueLevel);
        }
    }
    void ClickMode(int cupMode)
    {
        PlayerPrefs.SetInt("CupLeagueMode", cupMode);

    }
    void ClickCupList(int index)
    {
        PlayerPrefs.SetInt(GameManager.Instance.CupStage, index);
    }
    void ClickCupLevel(int level)
    {
        CupLeagueManager.Instance.CupLeagueLevel = level;
    }
    void ClickCupModeEnter()
    {
        PlayerPrefs.SetInt("CupLeagueenter", 1);
        BaseTeamListSetting();
    }

    public void BaseTeamListSetting()
    {
        // Appends sixteen more empty slots to BaseTeamData; the entries already added by Start
        // stay in place ahead of them.
        for (int i = 0; i < 16; i++)
        {
            TeamData tmpTeam = new TeamData();
            tmpTeam.nCount = i;
            tmpTeam.TeamIndex = 0;
            tmpTeam.TeamName = string.Empty;
            tmpTeam.TeamScore = 0;
            tmpTeam.TeamRound = 0;

            BaseTeamData.Add(tmpTeam);
        }

        BaseTeamList.Clear();

        GameManager.CupListTable tmpCup;
        // Looks up the cup chosen in PlayerPrefs; its teams array must hold at least fifteen
        // entries for the loop below.
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out tmpCup);

		// Index 1024 takes slot 0 ahead of the cup's fifteen teams, which gives sixteen entries in
		// total.
		BaseTeamList.Add(1024);
        for (int i = 0; i < 15; i++)
        {
            GameManager.CupTeamTable tmpTable;
            tmpTable = GameManager.Instance.GetCupTeamTable(tmpCup.teams[i]);

            BaseTeamList.Add(tmpCup.teams[i]);
        }
    }

    void Shuffle(List<int> baseTeamList)
    {
        BaseTeamData[0].nCount = 0;
        BaseTeamData[0].TeamIndex = 1024;
        BaseTeamData[0].TeamName = "WinnerTeam";
        BaseTeamData[0].TeamScore = 0;
        BaseTeamData[0].TeamRound = 0;

        for (int i = 1; i < baseTeamList.Count; i++)
        {
            int tmp = baseTeamList[i];
            // Random.Range with int arguments excludes the upper bound, so the partner is drawn
            // from 1 to Count-1 and slot 0 is never swapped; with 16 entries, i = 3 may swap with
            // any slot from 1 to 15.
            int RandomNumber = Random.Range(1, baseTeamList.Count);
            baseTeamList[i] = baseTeamList[RandomNumber];
            baseTeamList[RandomNumber] = tmp;

            GameManager.CupTeamTable tmpTable1;
            tmpTable1 = GameManager.Instance.GetCupTeamTable(baseTeamList[i]);

            // Both swapped positions are rewritten so that BaseTeamData mirrors the list after
            // every swap, with score and round reset to zero.
            BaseTeamData[i].nCount = i;
            BaseTeamData[i].TeamIndex = baseTeamList[i];
            BaseTeamData[i].TeamName = tmpTable1.teamName;
            BaseTeamData[i].TeamScore = 0;
            BaseTeamData[i].TeamRound = 0;

            GameManager.CupTeamTable tmpTable2;
            tmpTable2 = GameManager.Instance.GetCupTeamTable(baseTeamList[RandomNumber]);
            BaseTeamData[RandomNumber].nCount = RandomNumber;
            BaseTeamData[RandomNumber].TeamIndex = baseTeamList[RandomNumber];
            BaseTeamData[RandomNumber].TeamName = tmpTable2.teamName;
            BaseTeamData[RandomNumber].TeamScore = 0;
            BaseTeamData[RandomNumber].TeamRound = 0;
        }
    }

    void CupLeagueStart()
    {
        // A new bool array, so all four values are false.
        bool[] Isforee = new bool[4];
        
            // The round counter is incremented before the request and passed as its round
            // argument; for example, a counter of 2 becomes 3 and round 3 is sent.
            GameManager.Instance.cupmodeRound = GameManager.Instance.cupmodeRound + 1;
			Debug.LogWarning(GameManager.Instance.cupmodeRound);

            NetManager.Instance.CupModeStart(new NetManager.CallBackFunc(NetCupModeStart), 0, Isforee, GameManager.Instance.cupmodeRound, 0,0);
    }

    void CupLeagueAutoStart(int playcount)
    {
        bool[] Isforee = new bool[4];
        // Passes a fixed 1 where CupLeagueStart passes the incremented round, and adds the play
        // count; both methods share NetCupModeStart as their callback.
        NetManager.Instance.CupModeAutoStart(new NetManager.CallBackFunc(NetCupModeStart), 0, Isforee, 1,playcount);
    }

    /// <summary>
    /// A failed start leaves bCupModeStart as it was; nothing here resets the flag.
    /// </summary>
    void NetCupModeStart(bool bSuccess, int resultValue)
    {
        if (bSuccess == true)
        {
            bCupModeStart = true;
        }
    }
}
