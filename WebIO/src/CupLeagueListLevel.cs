/*
 * Shows the cup difficulty level as localized text and sets the matching background sprite,
 * reading the level saved for the active cup type.
 */
using UnityEngine;

public class CupLeagueListLevel : MonoBehaviour {

    public UILabel Level;
    public UISprite[] LevelBG = new UISprite[2];
    /// <summary>
    /// Default suffix. It stays in place when the saved level matches no LevelCategory case.
    /// </summary>
    private string stLv = "easy";
    private string spriteName = "CupLeague_MatchTable_img_half_levelbg_";

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CupLeagueLevel()
    {
        // Temp stays 0 if m_nCup is neither cup type. A value that matches no case leaves the
        // label text and the previous suffix unchanged.
        int Temp=0;

        if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.CUP)
        {
            Temp = PlayerPrefs.GetInt(GameManager.Instance.CupActLevel); 
        }
        else if (GameManager.Instance.m_nSchedule.m_nCup == (int)CupListCategory.DAILYCUP)
        {
            Temp = PlayerPrefs.GetInt(GameManager.Instance.DailyCupLevel);
        }
        switch (Temp)
        {
            case (int)LevelCategory.EASY:
                Level.text = GameManager.Instance.GetLocalizationSystemTxt(821);
                stLv = "easy";
                break;
            case (int)LevelCategory.NORMAL:
                Level.text = GameManager.Instance.GetLocalizationSystemTxt(822);
                stLv = "normal";
                break;
            case (int)LevelCategory.HARD:
                Level.text = GameManager.Instance.GetLocalizationSystemTxt(823);
                stLv = "hard";
                break;
        }

        for (int i = 0; i < 2; i++ )
        {
            // Both backgrounds get the same sprite: the shared prefix plus the suffix, for example
            // the prefix followed by "normal".
            LevelBG[i].spriteName = spriteName + stLv;
        }
    }
}
