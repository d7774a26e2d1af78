/*
 * Shows a one-time auto-mode notice naming the current cup. VisiblePopup acts only while
 * GameManager.AutoModeOnOff is true; it looks up the cup for the index stored in PlayerPrefs,
 * fills CupNameLable and clears the flag. ClickClose hides the panel.
 */
using UnityEngine;

public class CupLeagueAutoModeFirst : MonoBehaviour
{
    public GameObject Obj;

    public UILabel CupNameLable;

    string[] st = new string[2];

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void VisiblePopup()
    {
        if(GameManager.Instance.AutoModeOnOff == true)
        {
            GameManager.CupListTable cuptable = new GameManager.CupListTable();

            GameManager.Instance.GetCupTable(PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cuptable);

            st[0] = GameManager.Instance.GetLocalizationSystemTxt(827);
            st[1] = GameManager.Instance.GetLocalizationSystemTxt(828);

            Obj.SetActive(true);

            CupNameLable.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(801), cuptable.name);

            // Clearing the flag makes later calls do nothing until it is set again.
            GameManager.Instance.AutoModeOnOff = false;
        }
    }

    void ClickClose()
    {
        Obj.SetActive(false);
    }
}
