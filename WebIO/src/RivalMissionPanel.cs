/*
 * Runs the rival-match dialog as three steps plus a reward popup. OpenRivalPanel shows step 1,
 * ClickStep1 moves to step 2 with the running rival mission's text and reward preview, and
 * ClickStep2 plays the closing clip. After the match, OpenRewardPanel shows step 3, and ClickStep3
 * either closes or, when a reward code was set, goes on to the reward popup. Update ties the steps
 * to animation: it starts the intro clip one frame after an open, and while a hide flag is set it
 * polls until the clip stops before closing or showing the popup. Every close hands control back
 * through singleLeagueScene.ShowPopups and deactivates this object.
 */
using UnityEngine;

public class RivalMissionPanel : MonoBehaviour {
	public SingleLeagueScene singleLeagueScene;

	public GameObject mainPanelObj;
	public GameObject step1obj;
	public GameObject step2obj;
	public GameObject step3obj;
	public GameObject rewardPreviewPanelObj;

	public UILabel step1Label;
	public UILabel step2MissionLabel;
	public UILabel step2RewardLabel;
	public UILabel step3Label;
	public ManagerBody managerBody;
	public UISprite rewardItemCountSprite;
	public UISprite rewardItemSprite;
	public UILabel rewardItemCountLabel;
	
	public GameObject popupPanelObj;
	public GameObject popupRewardPanelObj;
	public UISprite popupRewardItemCountSprite;

	
	/// <summary>
	/// Set only by OpenRewardPanel. A value above 0 picks step 3's first message set and makes
	/// ClickStep3 go on to the reward popup.
	/// </summary>
	private int rewardItemCode = 0;
	private int rewardItemCount = 0;

	private string rewardText = string.Empty;

	/// <summary>
	/// These flags are consumed by Update: each is set by a handler and cleared when Update acts on
	/// it.
	/// </summary>
	private bool bWaitShowAnim = false;
	private bool bWaitHideAnim = false;
	private bool bWaitRewardHideAnim = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Update runs only while this object is active, so the openers activate it. The main
		// panel, left inactive by the opener, is switched back on here on the next frame, and the
		// intro clip plays.
		if( bWaitShowAnim ){
			bWaitShowAnim = false;
			mainPanelObj.SetActive(true);
			mainPanelObj.animation.Play("RivalPanel_MainPanel01");
		}
		if( bWaitHideAnim ){
			// Polls each frame until the closing clip ends, then returns to the scene's popups and
			// hides this panel.
			if( mainPanelObj.animation.isPlaying == false ){
				bWaitHideAnim = false;
				singleLeagueScene.ShowPopups();
				this.gameObject.SetActive(false);
			}
		}
		if( bWaitRewardHideAnim ){
			if( mainPanelObj.animation.isPlaying == false ){
				bWaitRewardHideAnim = false;
				ShowRewardSuccessPanel();
			}
		}
	}

	void SetManager(){
		GameManager.ManagerInfo tempGameManager = GameManager.Instance.GetDeckManagerCardInfo();
		if (tempGameManager != null)
		{
			managerBody.MakeBody( tempGameManager.tableOriginCardInfo.index );
		}
	}

	public void OpenRivalPanel(){
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		ShowStep1();
		this.gameObject.SetActive(true);
	}
	 
	void ShowStep1(){
		step1Label.text = "이번 경기는 절대 질 수 없는 라이벌전이다.\n\n패배하면 주급 없다!!!";
		step1obj.SetActive(true);
		step2obj.SetActive(false);
		step3obj.SetActive(false);
		rewardPreviewPanelObj.SetActive(false);
		bWaitShowAnim = true;
		mainPanelObj.SetActive(false);
	}
	
	void ShowStep2(){
		MissionManager.MyMissionInfo tempMissionInfo = MissionManager.Instance.GetRunningRivalMission();
		// With no running rival mission, the step 2 texts keep their earlier values, but the step
		// is still shown.
		if( tempMissionInfo != null ){
			step2MissionLabel.text = tempMissionInfo.missionTable.explain;
			step2RewardLabel.text = tempMissionInfo.missionTable.rewardText1[0];
			// Only the first reward entry is shown. For a cash reward of 3 the count sprite
			// becomes Count_x3; for gold the label reads x3. Other item types leave the icon and
			// count as they were.
			GameManager.BaseItemCard tempBaseItemCard = GameManager.Instance.GetBaseItemCard( tempMissionInfo.missionTable.leagueRewardItemCode1[0] );
			if( tempBaseItemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.CASH ){
				rewardItemSprite.spriteName = "Charge_Ball";
				rewardItemSprite.MakePixelPerfect();
				rewardItemCountSprite.gameObject.SetActive(true);
				rewardItemCountSprite.spriteName = string.Format("Count_x{0}", tempMissionInfo.missionTable.leagueRewardItemCount1[0] );
				rewardItemCountSprite.MakePixelPerfect();
				rewardItemCountLabel.gameObject.SetActive(false);
			}
			else if( tempBaseItemCard.baseItemType == GameManager.BaseItemCard.ITEM_TYPE.GOLD ){
				rewardItemSprite.spriteName = "Charge_Gold";
				rewardItemSprite.MakePixelPerfect();
				rewardItemCountSprite.gameObject.SetActive(false);
				rewardItemCountLabel.gameObject.SetActive(true);
				rewardItemCountLabel.text = string.Format("x{0}", tempMissionInfo.missionTable.leagueRewardItemCount1[0] );
			}
		}

		step1obj.SetActive(false);
		step2obj.SetActive(true);
		step3obj.SetActive(false);
		rewardPreviewPanelObj.SetActive(true);
		mainPanelObj.animation.Play("RivalPanel_MainPanel02");
	}
	
	void ShowStep3(){
		SetManager();
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		step1obj.SetActive(false);
		step2obj.SetActive(false);
		step3obj.SetActive(true);
		rewardPreviewPanelObj.SetActive(false);

		if( rewardItemCode > 0 ){
			// Random.Range with int arguments excludes the upper bound, so the cases are 0, 1 and
			// 2, each giving one of three lines.
			switch( UnityEngine.Random.Range(0, 3) ){
			case 0:
				step3Label.text = "수고했어!! 정말 멋진 경기였다.";
				break;
			case 1:
				step3Label.text = "환상적인 경기였어~ 정말 수고 했다.";
				break;
			case 2:
				step3Label.text = "잘 했어~ 다음 라이벌전도 기대 한다.";
				break;
			}
		}else{
			switch( UnityEngine.Random.Range(0, 3) ){
			case 0:
				step3Label.text = "아쉽지만 다음에는 반드시 승리하자~";
				break;
			case 1:
				step3Label.text = "결과는 실망스럽지만 힘내자.";
				break;
			case 2:
				step3Label.text = "다음 경기에서 오늘의 설욕을 갚아주자~";
				break;
			}
		}

	}
	
	void ClickStep1(){
		ShowStep2();
	}
	
	void ClickStep2(){
		bWaitHideAnim = true;
		mainPanelObj.animation.Play("RivalPanel_MainPanel03");
	}
	
	void ClickStep3(){
		// Both branches play the same closing clip; only the flag differs, choosing between the
		// reward popup and closing.
		if( rewardItemCode > 0 ){
			bWaitRewardHideAnim = true;
			mainPanelObj.animation.Play("RivalPanel_MainPanel03");
		}else{
			bWaitHideAnim = true;
			mainPanelObj.animation.Play("RivalPanel_MainPanel03");
		}
	}
	
	public void OpenPopupPanel(){
		MissionManager.MyMissionInfo tempMissionInfo = MissionManager.Instance.GetRunningRivalMission();
		if( tempMissionInfo != null ){
			// Shows the running mission's first reward count, so 2 gives Count_x2, then opens the
			// popup without the main panel.
			popupRewardItemCountSprite.spriteName = string.Format("Count_x{0}", tempMissionInfo.missionTable.leagueRewardItemCount1[0] );
			popupRewardItemCountSprite.MakePixelPerfect();
		}
		mainPanelObj.SetActive(false);
		popupPanelObj.SetActive(true);
		popupRewardPanelObj.SetActive(true);
		this.gameObject.SetActive(true);
	}
	
	public void OpenRewardPanel(){
		// Only index 0 of the reward arrays is read. A code of 0 makes step 3 use the second
		// message set, and ClickStep3 then closes without the popup.
		rewardItemCode = MissionManager.Instance.rivalMissionRewardItemCode[0];
		rewardItemCount = MissionManager.Instance.rivalMissionRewardItemCount[0];
		if( MissionManager.Instance.rivalMissonCompleteTable != null ){
			rewardText = MissionManager.Instance.rivalMissonCompleteTable.explain;
		}
		// ShowStep3 turns the main panel on. It is switched off again below with bWaitShowAnim
		// set, so Update replays the intro clip once this object is active.
		ShowStep3();
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		popupRewardPanelObj.SetActive(false);
		this.gameObject.SetActive(true);
		bWaitShowAnim = true;
		mainPanelObj.SetActive(false);
	}
	
	void ShowRewardSuccessPanel(){
		// Uses the count stored by OpenRewardPanel, so 5 gives Count_x5.
		popupRewardItemCountSprite.spriteName = string.Format("Count_x{0}", rewardItemCount );
		popupRewardItemCountSprite.MakePixelPerfect();
		mainPanelObj.SetActive(false);
		popupPanelObj.SetActive(true);
		popupRewardPanelObj.SetActive(true);
		this.gameObject.SetActive(true);
	}
	
	void ClickPopupOkButton(){
		// Same hand-back as the end of the closing animation in Update.
		singleLeagueScene.ShowPopups();
		this.gameObject.SetActive(false);
	}
	
}
