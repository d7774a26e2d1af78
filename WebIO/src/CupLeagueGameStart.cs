/*
 * Handles the cup league match buttons: ready clicks open one of two ready popups, advancing the
 * cup tutorial on the first, and start and end requests go to the server with the shared round
 * counter, setting private flags when the server reports success.
 */
using UnityEngine;

public class CupLeagueGameStart : MonoBehaviour {
    
	private bool bCupModeStart;
	private bool bCupModeEnd;
	public GameObject PlayerCard;

	public GameObject[] GameReadyPopup = new GameObject[2];

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	//===========CupLeague game start=============
	private void ClickCupLeagueGameReady()
	{
		if (TutorialManager.Instance.isRunning() == true && Tutorial.Instance.category == Tutorial.Category.CUP_MODE)
		{
			// 튜토리얼 컵리그 게임스타트 진행
			TutorialManager.Instance.Progress(false);
		}

		GameReadyPopup[0].SetActive(true);
	}
	
	private void ClickCupLeagueGameReReady()
	{
		GameReadyPopup[1].SetActive(true);
	}
	//===================================

	private void CupLeagueStart()
	{ 
		bool[] bItemUse = new bool[4];
		
		// The round is increased before the request, so from 0 the first start sends round 1; all
		// four item flags are false, and the end request later reuses the same round with 500.
		GameManager.Instance.cupmodeRound += 1;
		NetManager.Instance.CupModeStart(new NetManager.CallBackFunc(NetCupModeStart), 0, bItemUse, GameManager.Instance.cupmodeRound, 0, 0);
	}

	private void NetCupModeStart(bool bSuccess , int resultValue)
	{
		if (bSuccess)
		{
			bCupModeStart = true;
		}
	}

	private void ClickCupLeagueGameEnd()
	{
		NetManager.Instance.CupModeEnd(new NetManager.CallBackFunc(CupModeEnd), GameManager.Instance.cupmodeRound, 500);
	}

	public void CupModeEnd(bool bSuccess, int resultValue)
	{
		Debug.Log(bSuccess);

		if (bSuccess)
		{
			bCupModeEnd = true;

			Debug.Log("컵모드 종료 성공");
		}
	}
}
