/*
 * Selects the cup league difficulty: a click stores this button's level in the shared manager and
 * shows only the matching check, while Awake shows the current level's check unless this button's
 * level is 0.
 */
using UnityEngine;

public class CupLeagueLevelButton : MonoBehaviour {

	public int levelForThisButton;
	
	public GameObject[] CupleagueLevelCheck = new GameObject[3];
	// Use this for initialization
	void Awake () {
		if (levelForThisButton == 0)
			return;
	
		CupleagueLevelCheck[CupLeagueManager.Instance.CupLeagueLevel-1].SetActive(true);
	}
	
	void ClickCupLeagueLevel () {
		CupLeagueManager.Instance.CupLeagueLevel = levelForThisButton;

		for (int i = 0; i < 3; i++)
		{
			if (CupleagueLevelCheck[i] == null)
			{
				continue;
			}

			if ((i + 1) == levelForThisButton)
			{
				CupleagueLevelCheck[i].SetActive(true);
			}
			else
			{
				CupleagueLevelCheck[i].SetActive(false);
			}
		}
	}



}
