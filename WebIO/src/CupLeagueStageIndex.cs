/*
 * Drives one stage button in the cup league list. The GameObject's name gives the stage number,
 * and three star sprites show how many of that stage's clear conditions are met at the current
 * difficulty. Each frame, Update compares the cached level with CupLeagueManager and redraws the
 * stars when the level changes. Clicking the button stores the matching cup's index, group,
 * difficulty and stage in PlayerPrefs and opens the create popup, while the start click loads the
 * cup mode list scene.
 */
using UnityEngine;

public class CupLeagueStageIndex : MonoBehaviour
{

    public UISprite[] Star = new UISprite[3];

    public int cupleagueStageIndex = 0;

    public int cupleagueLevel;
    public GameObject CreatePopup;
	void Start()
    {
        int index;

        // A name that is not an integer leaves index at 0, so the button is treated as stage 0.
        int.TryParse(this.name, out index);
        cupleagueStageIndex = index;
        SetMissionClear();
	}
	
	void Update()
    {
        if (cupleagueLevel != CupLeagueManager.Instance.CupLeagueLevel)
            SetMissionClear();
	}

    public void SetMissionClear()
    {
        // Caching the level first stops Update from calling this again every frame, even for
        // levels the switch does not handle.
        cupleagueLevel = CupLeagueManager.Instance.CupLeagueLevel;
        
         // Levels 1, 2 and 3 read the easy, normal and hard clear lists; any other level leaves
         // the stars as they were.
         switch(CupLeagueManager.Instance.CupLeagueLevel)
            {
                //easy
                case 1:
                     // When the list is not empty but has no entry for this stage, the stars are
                     // shown empty.
                     if (GameManager.Instance.m_cEasyModeClearInfoList.Count > 0)
                        {
                            SetStar(0);

                            for (int i = 0; i < GameManager.Instance.m_cEasyModeClearInfoList.Count; ++i)
                            {
                                if (GameManager.Instance.m_cEasyModeClearInfoList[i].m_nStage == cupleagueStageIndex)
								{
                                    // The star count is the sum of the three clear values, so 1 +
                                    // 0 + 1 shows two stars; the first entry found for the stage
                                    // is the one used.
                                    SetStar(GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cEasyModeClearInfoList[i].m_nClear_3);
									break;
								}
                            }
                        }
                        else
                            SetStar(0);
                   break;
               case 2:
                    if (GameManager.Instance.m_cNormalModeClearInfoList.Count > 0)
                        {
                            SetStar(0);
                            
                           
                            for (int i = 0; i < GameManager.Instance.m_cNormalModeClearInfoList.Count; ++i)
                            {
                                if (GameManager.Instance.m_cNormalModeClearInfoList[i].m_nStage == cupleagueStageIndex)
                                {
                                    SetStar(GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cNormalModeClearInfoList[i].m_nClear_3);
                                    break;
                                }
                            }
                        }
                        else
                            SetStar(0);
                   break;
              case 3:
                    if (GameManager.Instance.m_cHardModeClearInfoList.Count > 0)
                        {
                            SetStar(0);
                           
                           
                            for (int i = 0; i < GameManager.Instance.m_cHardModeClearInfoList.Count; ++i)
                            {
                                if (GameManager.Instance.m_cHardModeClearInfoList[i].m_nStage == cupleagueStageIndex)
                            {
                                SetStar(GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_1 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_2 + GameManager.Instance.m_cHardModeClearInfoList[i].m_nClear_3);
                                break;
                            }
                           }
                        }
                        else
                            SetStar(0);
                   break;
            }
    }

    void SetStar(int stage)
    {
        // Only counts 0 to 3 change the sprites; any other count, such as a sum above 3, leaves
        // the previous sprites showing.
        switch (stage)
        {
            case 0:
                Star[0].spriteName = Star[1].spriteName = Star[2].spriteName = "CupLeague_icon_star_empty";
                break;

            case 1:
                Star[0].spriteName = "CupLeague_icon_star";

                Star[1].spriteName = Star[2].spriteName = "CupLeague_icon_star_empty";
                break;
            case 2:
                Star[0].spriteName = Star[1].spriteName = "CupLeague_icon_star";
                Star[2].spriteName = "CupLeague_icon_star_empty";
                break;
            case 3:
                Star[1].spriteName = Star[2].spriteName = Star[0].spriteName = "CupLeague_icon_star";

                break;

        }

    }

    void ClickCupLeagueStageStart()
    {
        // The scene change happens only when the league info list is not empty.
        if (GameManager.Instance.m_nLeagueInfoList.Count > 0)
        {
            SoundManager.Instance.PlaySound(1010, 0.0f, 1.0f, false, 0.0f, null);
            GameManager.Instance.SetGameScene(GameManager.GameScene.CUP_MODE_LIST);
            SceneManager.Instance.OpenBaseLoadingPanel();
            SceneManager.Instance.LoadLevel("CupModeList");
        }
    }
    void ClickCupLeagueStageIndex()
    {
        // Every matching cup rewrites the same PlayerPrefs keys, so the last match in map order
        // wins; with no match, the earlier values stay.
        foreach (System.Collections.Generic.KeyValuePair<int, GameManager.CupListTable> pairCup in GameManager.Instance.cupMap)
		{
            if (pairCup.Value.stage == cupleagueStageIndex && pairCup.Value.difficulty == CupLeagueManager.Instance.CupLeagueLevel && pairCup.Value.group == CupLeagueManager.Instance.CupLeague)
            {
                GameManager.CupListTable tmpCup;
                GameManager.Instance.GetCupTable(pairCup.Value.index, out tmpCup);

                PlayerPrefs.SetInt(GameManager.Instance.CupIndex, tmpCup.index);
                PlayerPrefs.SetInt(GameManager.Instance.CupType, tmpCup.group);
				// CupAuto is reset to 0 for each selected cup.
				PlayerPrefs.SetInt(GameManager.Instance.CupAuto, 0);
				CupLeagueManager.Instance.CupLeagueLevel = tmpCup.difficulty;
				PlayerPrefs.SetInt(GameManager.Instance.CupStage, tmpCup.stage);
            }
        }
        // The popup is activated and Set is then called, whether or not any cup matched.
        CreatePopup.SetActive(true);
        CreatePopup.GetComponent<CupLeagueCreatePopup>().Set();
    }
}
