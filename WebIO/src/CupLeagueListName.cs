using UnityEngine;

public class CupLeagueListName : MonoBehaviour {

    public UILabel CupName;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows nothing new when the stored cup index finds no table entry.
    /// </summary>
    public void CupLeagueName()
    {
        GameManager.CupListTable CupInfo;
        GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out CupInfo);
        if (CupInfo != null)
        {
            CupName.text = CupInfo.name;
        }

    }
}
