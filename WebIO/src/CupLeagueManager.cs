/*
 * Lazily created singleton holding the selected cup type and cup difficulty. Each value is cached
 * in a field and persisted to PlayerPrefs. A getter loads from PlayerPrefs while its field holds
 * the unset marker, and a setter writes only when the value changes.
 */
using UnityEngine;

public class CupLeagueManager {

    public enum eCupLeague
    {
        Regular,        //정규
        Daily,          //일일
        Event,          //이벤트
    }

    /// <summary>
    /// -1 means not loaded yet; it is also the fallback, so while no cup type is stored, every read
    /// goes back to PlayerPrefs.
    /// </summary>
    private int mCupLeague = -1;
    public int CupLeague
    {
        get
        {
            if (mCupLeague == -1)
            {
                mCupLeague = PlayerPrefs.GetInt(GameManager.Instance.CupType, -1);
                if (mCupLeague == -1)
                {
                    mCupLeague = -1;
                    // When no key is stored, -1 is written as the cup type, matching what the
                    // getter returns.
                    PlayerPrefs.SetInt(GameManager.Instance.CupType, mCupLeague);
                }
            }
            return mCupLeague;
        }
        set
        {
            if (value != mCupLeague)
            {
                mCupLeague = value;
                PlayerPrefs.SetInt(GameManager.Instance.CupType, mCupLeague);
            }
        }
    }

    public enum eCupLeagueLevel
    {
        NONE,
        Easy,
        Normal,
        Hard,
        /// <summary>
        /// COUNT equals Hard (3), the number of levels excluding NONE.
        /// </summary>
        COUNT = Hard,
    }

    private int mCupLeagueLevel = 0;

    public int CupLeagueLevel
    {
        get
        {
            // NONE (0) doubles as the not-loaded marker. A stored or assigned 0 is replaced by
            // Easy and saved on the next read, so the getter never returns NONE.
            if (mCupLeagueLevel == (int)eCupLeagueLevel.NONE)
            {
                mCupLeagueLevel = PlayerPrefs.GetInt("CupLeagueLevel", (int)eCupLeagueLevel.NONE);
                if (mCupLeagueLevel == (int)eCupLeagueLevel.NONE)
                {
                    mCupLeagueLevel = (int)eCupLeagueLevel.Easy;
                    PlayerPrefs.SetInt("CupLeagueLevel", mCupLeagueLevel);
                }
            }
            return mCupLeagueLevel;
        }

        set
        {
            if (value != mCupLeagueLevel)
            {
                mCupLeagueLevel = value;
                PlayerPrefs.SetInt("CupLeagueLevel", mCupLeagueLevel);
            }
        }
    }


    /// <summary>
    /// Created on the first access to Instance; the class is a plain object, not a scene component.
    /// </summary>
    private static CupLeagueManager _instance = null;
    public static CupLeagueManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CupLeagueManager();
            }
            return _instance;
        }
    }
}
