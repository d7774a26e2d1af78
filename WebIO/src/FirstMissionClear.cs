/*
 * Fills the first-clear result panel: SetInfo builds the score, the act, stage and difficulty
 * line, and the cleared-mission line from the cup settings stored in PlayerPrefs, and ClickClose
 * hides the panel.
 */
using UnityEngine;

public class FirstMissionClear : MonoBehaviour {

	public UILabel FirstClearInfo;
	public UILabel FirstClear;
	public UILabel ActCupInfo;
	public UILabel MissionClearInfo;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetInfo(int mission1, int mission2, int mission3)
	{
		int score;
		
		// Each mission flag counts twice, so flags 1, 1 and 0 give a score of 4.
		score = ((mission1 + mission2 + mission3)*2);
		
		GameManager.CupActInfo cupActInfo;
		GameManager.Instance.GetCupActInfoTable( PlayerPrefs.GetInt(GameManager.Instance.CupAct), PlayerPrefs.GetInt(GameManager.Instance.CupActLevel), out cupActInfo);
		
		GameManager.CupListTable cupListTable;
		GameManager.Instance.GetCupTable( PlayerPrefs.GetInt(GameManager.Instance.CupIndex), out cupListTable );
		
		string actname = cupActInfo.actname;
		string stagename = cupListTable.name;
		string difficulty = string.Empty;
		
		string[] missionTemp = new string[3];
		
		// Difficulty text exists only for levels 1 to 3; any other stored level leaves it empty.
		switch( PlayerPrefs.GetInt(GameManager.Instance.CupActLevel) )
		{
		case 1:
			difficulty =  GameManager.Instance.GetLocalizationSystemTxt( 821 );
			break;
		case 2:
			difficulty =  GameManager.Instance.GetLocalizationSystemTxt( 822 );
			break;
		case 3:
			difficulty =  GameManager.Instance.GetLocalizationSystemTxt( 823 );
			break;
		}
		
		// A mission line is filled only when its flag is exactly 1; any other value leaves an
		// empty slot in the format string.
		if(mission1 == 1)
			missionTemp[0] = GameManager.Instance.GetLocalizationSystemTxt( 824 );
		else
			missionTemp[0] = string.Empty;
		if(mission2 == 1)
			missionTemp[1] = GameManager.Instance.GetLocalizationSystemTxt( 825 );
		else
			missionTemp[1] = string.Empty;
		if(mission3 == 1)
			missionTemp[2] = GameManager.Instance.GetLocalizationSystemTxt( 826 );
		else
			missionTemp[2] = string.Empty;
			
		
		FirstClearInfo.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt( 817 ), score );
		FirstClear.text = GameManager.Instance.GetLocalizationSystemTxt( 818 );
		ActCupInfo.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt( 819 ), actname, stagename, difficulty );
		MissionClearInfo.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt( 820 ), missionTemp[0], missionTemp[1], missionTemp[2] );
		
	}
	
	private void ClickClose()
	{
		gameObject.SetActive(false);
	}
}
