/*
 * Moves an effect to one of four fixed spots chosen by the first league round, re-enabling it on
 * each move.
 */
using UnityEngine;

public class LoopingEffect : MonoBehaviour {

	public int nTemp;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPostion(int type)
	{
		
		// Toggling the object off and on runs its disable and enable again; a type outside 0 to 3
		// keeps the old position.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		switch(type)
		{
		case 0 :
			gameObject.transform.localPosition = new Vector3(-310, 25, -100);
		break;
		case 1 :
			gameObject.transform.localPosition = new Vector3(-150, 70, -100);
		break;		
		case 2 :
			gameObject.transform.localPosition = new Vector3(35, 125, -100);
		break;
		case 3 :
			gameObject.transform.localPosition = new Vector3(240, 170, -100);
		break;		
		}
	}
	
	public void StartLoopingEffect()
	{
		SetPostion(GameManager.Instance.m_nLeagueInfoList[0].m_nRound);
	}
	
	
}
