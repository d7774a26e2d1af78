/*
 * Displays one league match's point change and the home and away results; result codes 1, 2 and 3
 * show WIN, DRAW and LOSE, and any other code hides that label.
 */
using UnityEngine;

public class BattleLeagueMatchResult : MonoBehaviour 
{
	public UILabel getScore;
	public UILabel homeResult;
	public UILabel awayResult;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetBattleLeagueMatchResult(int score, int home, int away)
	{
		homeResult.enabled = true;
		awayResult.enabled = true;
		
		// A negative score keeps its minus, for example -7 shows "-7", and a positive one gains a
		// plus; zero shows "0" only when the home code is nonzero, otherwise the label is blank.
		if(score < 0) getScore.text = "-" + Mathf.Abs(score);
		else if(score > 0) getScore.text = "+" + score;
		else if(home != 0) getScore.text = "" + score;
		else getScore.text = "";
		
		switch (home) 
		{
		case 1:
			homeResult.text = "WIN";
			break;
		case 2:
			homeResult.text = "DRAW";
			break;
		case 3:
			homeResult.text = "LOSE";
			break;
		default:
			homeResult.enabled = false;
			break;
		}
		
		switch (away) 
		{
		case 1:
			awayResult.text = "WIN";
			break;
		case 2:
			awayResult.text = "DRAW";
			break;
		case 3:
			awayResult.text = "LOSE";
			break;
		default:
			awayResult.enabled = false;
			break;
		}
	}
	
	void ClickClose()
	{
		gameObject.SetActive(false);
	}
}
