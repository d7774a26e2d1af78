/*
 * Sets up a cup list entry's trophy, backing flag and mission stars when the component starts.
 * SetTrophy follows the same regular/daily branching as CupLeagueListReward, with smaller fixed
 * positions and scales. For regular cups it reads the act and difficulty from the schedule.
 * SetMissionClearInfo then looks up the clear record for the stored cup index in the clear list of
 * the current difficulty from CupLeagueManager and passes the summed clear flags to SetStar.
 */
using UnityEngine;

public class CupLeagueListTrophy : MonoBehaviour {

    public GameObject Trophy;
    public GameObject TrophyBack;
    string spritename;
    public GameObject FlagAni;
    public GameObject[] Star = new GameObject[3];

    static string trophyFolderPath = "Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/";

    // Use this for initialization
    void Start()
    {
        // Start runs SetTrophy once; later changes to the schedule need an explicit call.
        SetTrophy();
    }

    public void SetTrophy()
    {
        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupLeagueManager.eCupLeague.Regular)
        {
            GameManager.CupActInfo tableData;
            // The flag clip below still reads the act from PlayerPrefs, not from the schedule used
            // here.
            GameManager.Instance.GetCupActInfoTable(GameManager.Instance.m_nSchedule.m_nActIndex, (int)GameManager.Instance.m_nSchedule.m_nDifficulty, out tableData);
            GameObject pObject = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + tableData.atlas);
            UIAtlas atlas = pObject.GetComponent<UIAtlas>();
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                // Regular cups use the bottomcup sprite at a fixed local position and scale.
                Trophy.GetComponent<UISprite>().spriteName = tableData.bottomcup;
                Trophy.transform.localPosition = new Vector3(-8f, 79f, -1f);
                Trophy.transform.localScale = new Vector3(166f, 177f, 1f);
            }

            int i = GameManager.Instance.m_nSchedule.m_nActIndex % 4;
            if (i == 0)
            {
                i = 4;
            }
            string strSpriteName;
            // Acts below 10 are zero-padded in the clip name, for example "UI_flag07".
            if (PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
                strSpriteName = "UI_flag0" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            else
                strSpriteName = "UI_flag" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);

            FlagAni.GetComponent<Animator>().Play(strSpriteName);
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupLeagueManager.eCupLeague.Daily)
        {
            GameManager.CupActInfo tableData;
            // Daily cups take the cup type and level from PlayerPrefs.
            GameManager.Instance.GetDailyCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out tableData);
            //트로피
            GameObject pObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/CupLeague/" + tableData.atlas);
            UIAtlas atlas = pObject.GetComponent<UIAtlas>();
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                Trophy.GetComponent<UISprite>().spriteName = tableData.topcup;
                // The local scale set just after this fixes the trophy's final transform scale.
                Trophy.GetComponent<UISprite>().MakePixelPerfect();
                Trophy.transform.localPosition = new Vector3(-8f, 80f, -1f);
                Trophy.transform.localScale = new Vector3(145f, 193f, 1f);
                TrophyBack.SetActive(true);
                TrophyBack.GetComponent<UISprite>().atlas = atlas;
                TrophyBack.GetComponent<UISprite>().spriteName = tableData.flag;
                FlagAni.SetActive(false);
            }
        }

        SetMissionClearInfo();
    }

    public void SetMissionClearInfo()
    {
        int star;
        GameManager.CupListTable cupData;
        // The table for the stored cup index gives cupData.index, which each clear record is
        // matched against.
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupData);
        // The level is cast to the enum; a value matching no case leaves the stars as they were.
        switch ((CupLeagueManager.eCupLeagueLevel)CupLeagueManager.Instance.CupLeagueLevel)
        {
            case CupLeagueManager.eCupLeagueLevel.Easy:
                // An empty list clears all stars. A non-empty list with no matching record calls
                // SetStar at all, so the stars keep their previous state.
                if (GameManager.Instance.m_cEasyModeClearInfoList.Count != 0)
                {
                    for(int i=0;i< GameManager.Instance.m_cEasyModeClearInfoList.Count;i++)
                    {
                        // GetCupIndex turns a record's cup, difficulty and stage into a cup table
                        // index to compare.
                        if(GameManager.Instance.GetCupIndex(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nCup, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage) == cupData.index)
                        {
                            star = GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3;
                            SetStar(star);
                            break;
                        }
                    }
                    
                }
                else
                {
                    SetStar(0);
                }
                break;
            case CupLeagueManager.eCupLeagueLevel.Normal:
                // Same lookup as Easy, applied to the Normal clear list.
                if (GameManager.Instance.m_cNormalModeClearInfoList.Count != 0)
                {
                    for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; i++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nCup, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage) == cupData.index)
                        {
                            star = GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3;
                            SetStar(star);
                            break;
                        }
                    }
                    
                }
                else
                {
                    SetStar(0);
                }
                break;
            case CupLeagueManager.eCupLeagueLevel.Hard:
                // Same lookup as Easy, applied to the Hard clear list.
                if (GameManager.Instance.m_cHardModeClearInfoList.Count != 0)
                {
                    for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; i++)
                    {
                        if (GameManager.Instance.GetCupIndex(GameManager.Instance.m_cHardModeClearInfoList[i].m_nCup, GameManager.Instance.m_cHardModeClearInfoList[i].m_nDifficulty, GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage) == cupData.index)
                        {
                            star = GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3;
                            SetStar(star);
                            break;
                        }
                    }
                    
                }
                else
                {
                    SetStar(0);
                }
                break;
        }
    }

    /// <summary>
    /// The argument is the star count despite its name. All stars are cleared, then 1 to 3 light
    /// the first N stars; for example, 2 lights Star[0] and Star[1]. Zero or any other value leaves
    /// them all off.
    /// </summary>
    private void SetStar(int stage)
    {
        for (int i = 0; i < 3; i++)
            Star[i].SetActive(false);

        switch (stage)
        {
            case 0:
                break;
            case 1:
                Star[0].SetActive(true);
                break;
            case 2:
                Star[0].SetActive(true);
                Star[1].SetActive(true);
                break;
            case 3:
                Star[0].SetActive(true);
                Star[1].SetActive(true);
                Star[2].SetActive(true);
                break;
        }
    }

}
