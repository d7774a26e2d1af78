/*
 * Shows the trophy, flag and mission stars for the cup in the current schedule. SetTroghy picks a
 * branch from the schedule's cup type. For a regular cup it loads the trophy atlas from the
 * dynamic trophy folder and plays a flag animation clip named after the stored act. For a daily
 * cup it loads from the CupLeague folder, enlarges the trophy, shows a static flag sprite and
 * hides the animated flag. Both paths end in SetMissionClearInfo, which lights one star per
 * cleared mission, and ClickCupLeagueReward only opens the reward popup.
 */
using UnityEngine;

public class CupLeagueListReward : MonoBehaviour {

    public GameObject Trophy;
    public GameObject TrophyFlag;
    string spritename;
    public GameObject RewardPopup;
    public GameObject FlagAni;
    /// <summary>
    /// Three star objects lit from left to right; the star loop indexes 0 to 2, so all three slots
    /// must be assigned.
    /// </summary>
    public GameObject[] Star = new GameObject[3];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //트로피, 플래그 설정
    public void SetTroghy()
    {
        // Event cups and any other cup value skip both branches and only refresh the stars.
        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupLeagueManager.eCupLeague.Regular)
        {
            GameManager.CupActInfo tableData;
            // The act and level come from PlayerPrefs keys named by GameManager, not from the
            // schedule.
            GameManager.Instance.GetCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out tableData);
            GameObject pObject = Resource.Load<GameObject>("Graphic/UI/DynamicLoad/DynamicCupLeagueTrophy/" + tableData.atlas);
            UIAtlas atlas = pObject.GetComponent<UIAtlas>();
            // When the loaded prefab has no UIAtlas, the trophy keeps its previous sprite, but the
            // flag clip below is still played.
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                Trophy.GetComponent<UISprite>().spriteName = tableData.centercup;
            }

            int i = PlayerPrefs.GetInt(GameManager.Instance.CupAct) % 4;
            if (i == 0)
            {
                i = 4;
            }
            string strSpriteName;
            // Act numbers below 10 are zero-padded: act 3 plays "UI_flag03", act 12 plays
            // "UI_flag12".
            if (PlayerPrefs.GetInt(GameManager.Instance.CupAct) < 10)
                strSpriteName = "UI_flag0" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);
            else
                strSpriteName = "UI_flag" + PlayerPrefs.GetInt(GameManager.Instance.CupAct);

            FlagAni.GetComponent<Animator>().Play(strSpriteName);
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupLeagueManager.eCupLeague.Daily)
        {
            GameManager.CupActInfo tableData;
            // The daily table is looked up by the stored cup type instead of the act.
            GameManager.Instance.GetDailyCupActInfoTable(PlayerPrefs.GetInt(GameManager.Instance.CupType), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out tableData);
            //트로피
            GameObject pObject = Resource.Load<GameObject>("Graphic/UI/UI_Main/CupLeague/" + tableData.atlas);
            UIAtlas atlas = pObject.GetComponent<UIAtlas>();
            if (atlas != null)
            {
                Trophy.GetComponent<UISprite>().atlas = atlas;
                Trophy.GetComponent<UISprite>().spriteName = tableData.topcup;
                // Every change in the daily branch, including the flag swap, happens only when the
                // atlas is found; otherwise the animated flag stays visible.
                Trophy.transform.localScale = new Vector3(301f, 284f, 1f);
                TrophyFlag.SetActive(true);
                TrophyFlag.GetComponent<UISprite>().atlas = atlas;
                TrophyFlag.GetComponent<UISprite>().spriteName = tableData.flag;
                FlagAni.SetActive(false);
            }
        }

        SetMissionClearInfo();
    }

    //클리어 보상 표시
    public void ClickCupLeagueReward()
    {
        RewardPopup.SetActive(true);
    }

    public void SetMissionClearInfo()
    {
        // The star count is the sum of the three mission values, so each value is read as 0 or 1;
        // a sum outside 1 to 3 leaves every star off.
        int star = GameManager.Instance.m_nSchedule.m_nMission1 + GameManager.Instance.m_nSchedule.m_nMission2 + GameManager.Instance.m_nSchedule.m_nMission3;

        // All stars are cleared first, so a lower count shown after a higher one is displayed
        // correctly.
        for (int i = 0; i < 3; i++)
            Star[i].SetActive(false);

        switch (star)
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
            default:
                break;
        }
    }

    

}
