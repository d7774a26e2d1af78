/*
 * Runs the club owner's dialogue for the single-league owner mission in two flows.
 * OpenClubOwnerPanel shows an intro (step 1). A click moves to the mission text with a reward
 * preview (step 2), and another click plays a hide animation, then closes and returns to the
 * scene's popups. OpenRewardPanel shows the result (step 3); with a positive reward code, its
 * click leads to a reward popup, otherwise the panel just closes. Update polls three flags: it
 * plays the intro animation one frame after a show, and it waits for the hide animation to stop
 * before acting.
 */
using UnityEngine;
using ChaGuPacketLib;

public class ClubOwnerMissionPanel : MonoBehaviour
{
	/// <summary>
	/// Set on the first OpenClubOwnerPanel call and never reset here.
	/// </summary>
	public bool missionWasOpened
	{
		get;
		private set;
	}
	public bool rewardWasOpened
	{
		get;
		private set;
	}
	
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
	public UISprite clubOwnerSprite;
	public ItemCardBase rewardItem;
	
	public GameObject popupPanelObj;
	public GameObject popupRewardPanelObj;
	public ItemCardBase popupRewardItem;
	
	/// <summary>
	/// Taken from slot 0 of the mission manager's reward arrays; a code above 0 selects the success
	/// text and the reward popup.
	/// </summary>
	private int rewardItemCode;
	private int rewardItemCount;
	private bool bWaitShowAnim = false;
	private bool bWaitHideAnim = false;
	private bool bWaitRewardHideAnim = false;
	private string rewardText = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Callers deactivate mainPanelObj and set this flag; the next frame reactivates it and
		// plays the intro animation.
		if( bWaitShowAnim )
		{
			bWaitShowAnim = false;
			mainPanelObj.SetActive(true);
			mainPanelObj.animation.Play("ClubOwnerPanel_MainPanel01");
		}
		
		if( bWaitHideAnim )
		{
			// Polls until the hide animation stops before closing and handing back to the scene.
			if( mainPanelObj.animation.isPlaying == false )
			{
				bWaitHideAnim = false;
				gameObject.SetActive(false);
				singleLeagueScene.ShowPopups();
			}
		}
		
		if( bWaitRewardHideAnim )
		{
			if( mainPanelObj.animation.isPlaying == false )
			{
				bWaitRewardHideAnim = false;
				ShowRewardSuccessPanel();
			}
		}
	}
	
	void SetClubOwner()
	{
		// Example: previous grade 0 loads the Level01 owner atlas; if the load fails, the sprite
		// is left unchanged.
		int clubOwnerIndex = GameManager.Instance.myPreviousSingleLeagueGrade + 1;
		GameObject atlasPrefab = Resource.Load<GameObject>( string.Format("Graphic/UI/DynamicLoad/DynamicManagerOwner/Owner_Character_Level0{0}", clubOwnerIndex) );	
		if( atlasPrefab != null )
		{
			clubOwnerSprite.atlas = atlasPrefab.GetComponent<UIAtlas>();
			
			float scale = 1f;
			// Levels 1–4 use the 130% sprite with a 1.3 multiplier and level 5 uses 125%; any
			// other index keeps scale 1 and the current sprite name.
			switch( clubOwnerIndex )
			{
			case 1:
				scale = 1.3f;
				clubOwnerSprite.spriteName = string.Format("Owner_Character_Level0{0}_130Scale", clubOwnerIndex);
				break;
			case 2:
				scale = 1.3f;
				clubOwnerSprite.spriteName = string.Format("Owner_Character_Level0{0}_130Scale", clubOwnerIndex);
				break;
			case 3:
				scale = 1.3f;
				clubOwnerSprite.spriteName = string.Format("Owner_Character_Level0{0}_130Scale", clubOwnerIndex);
				break;
			case 4:
				scale = 1.3f;
				clubOwnerSprite.spriteName = string.Format("Owner_Character_Level0{0}_130Scale", clubOwnerIndex);
				break;
			case 5:
				scale = 1.25f;
				clubOwnerSprite.spriteName = string.Format("Owner_Character_Level0{0}_125Scale", clubOwnerIndex);
				break;
			}
			
			// The size is reset to native before the multiplier is applied, so calling this again
			// (OpenClubOwnerPanel and ShowStep3 both do) does not compound it.
			clubOwnerSprite.MakePixelPerfect();
			Vector3 localScale = clubOwnerSprite.transform.localScale;
			localScale.x *= scale;
			localScale.y *= scale;
			clubOwnerSprite.transform.localScale = localScale;
		}
	}
	
	public void OpenClubOwnerPanel()
	{
		missionWasOpened = true;
		SetClubOwner();
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		ShowStep1();
		gameObject.SetActive(true);
	}
	
	void ShowStep1()
	{
		step1Label.text = "오랜만이군.\n이 다음 경기에는 구단주로써 오랜만에 팀 경기를 직접 보러가려고 하네만...";
		step1obj.SetActive(true);
		step2obj.SetActive(false);
		step3obj.SetActive(false);
		
		rewardPreviewPanelObj.SetActive(false);
		
		// The panel is hidden here and reactivated by Update, so the intro animation starts from
		// an inactive panel.
		bWaitShowAnim = true;
		mainPanelObj.SetActive(false);
	}
	
	void ShowStep2()
	{
		MissionManager.MyMissionInfo missionData = MissionManager.Instance.GetRunningClubOwnerMission();
		if( null != missionData )
		{
			step2MissionLabel.text = missionData.missionTable.explain;
			// Clamped to 0..4 to index the five-entry reward arrays, e.g. grade 7 reads entry 4.
			int grade = Mathf.Clamp( GameManager.Instance.mySingleLeagueGrade, 0, 4 );
			step2RewardLabel.text = missionData.missionTable.rewardText1[grade];
			rewardItem.MakeCard( missionData.missionTable.leagueRewardItemCode1[grade], missionData.missionTable.leagueRewardItemCount1[grade], CardBase.UniformType.HOME_PLAYER );
		}
				
		step1obj.SetActive(false);
		step2obj.SetActive(true);
		step3obj.SetActive(false);
		
		rewardPreviewPanelObj.SetActive(true);
		
		// Step 2 plays its animation directly; no wait flag is needed.
		mainPanelObj.animation.Play("ClubOwnerPanel_MainPanel02");
	}
	
	void ShowStep3()
	{
		SetClubOwner();
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		
		step1obj.SetActive(false);
		step2obj.SetActive(false);
		step3obj.SetActive(true);
		
		rewardPreviewPanelObj.SetActive(false);
		
		// The reward code alone decides between the success line and the disappointment line.
		if( rewardItemCode > 0 )
		{
			step3Label.text = "모두에게 우리팀을 보여준 완벽한 경기였다네!!!";
		}
		else
		{
			step3Label.text = "흠...\n두말할것 없이 아주 실망스러운 결과라네.";
		}
	}

	void ClickStep1()
	{
		SoundManager.Instance.PlaySound( 1008, 0f, 1f, false, 0f, null );
		
		ShowStep2();
	}
	
	void ClickStep2()
	{
		SoundManager.Instance.PlaySound( 1008, 0f, 1f, false, 0f, null );
		
		// Closing is deferred to Update until this animation stops.
		bWaitHideAnim = true;
		mainPanelObj.animation.Play("ClubOwnerPanel_MainPanel03");
	}
	
	void ClickStep3()
	{
		SoundManager.Instance.PlaySound( 1008, 0f, 1f, false, 0f, null );
		// Both branches play the same hide animation; only the follow-up differs.
		if( rewardItemCode > 0 )
		{
			bWaitRewardHideAnim = true;
			mainPanelObj.animation.Play("ClubOwnerPanel_MainPanel03");
		}
		else
		{
			bWaitHideAnim = true;
			mainPanelObj.animation.Play("ClubOwnerPanel_MainPanel03");
		}
	}
	
	public void OpenPopupPanel()
	{
		// If no owner mission is running, the popup card keeps its previous contents.
		MissionManager.MyMissionInfo missionData = MissionManager.Instance.GetRunningClubOwnerMission();
		if( null != missionData )
		{
			int grade = Mathf.Clamp( GameManager.Instance.mySingleLeagueGrade, 0, 4 );
			popupRewardItem.MakeCard( missionData.missionTable.leagueRewardItemCode1[grade], missionData.missionTable.leagueRewardItemCount1[grade], CardBase.UniformType.HOME_PLAYER );
		}
		
		mainPanelObj.SetActive(false);
		popupPanelObj.SetActive(true);
		popupRewardPanelObj.SetActive(true);
		gameObject.SetActive(true);
	}
	
	public void OpenRewardPanel()
	{
		this.rewardWasOpened = true;
		rewardItemCode = MissionManager.Instance.clubOwnerMissionRewardItemCode[0];
		rewardItemCount = MissionManager.Instance.clubOwnerMissionRewardItemCount[0];
		if( null != MissionManager.Instance.clubOwnerMissonCompleteTable )
		{
			rewardText = MissionManager.Instance.clubOwnerMissonCompleteTable.explain;
		}
		
		// ShowStep3 activates the main panel; it is deactivated again below so Update can replay
		// the intro animation.
		ShowStep3();
		
		mainPanelObj.SetActive(true);
		popupPanelObj.SetActive(false);
		popupRewardPanelObj.SetActive(false);
		gameObject.SetActive(true);
		
		bWaitShowAnim = true;
		mainPanelObj.SetActive(false);
	}
	
	void ShowRewardSuccessPanel()	
	{
		// Reached from Update after the hide animation, using the reward stored by
		// OpenRewardPanel.
		popupRewardItem.MakeCard( rewardItemCode, rewardItemCount, CardBase.UniformType.HOME_PLAYER );
		
		mainPanelObj.SetActive(false);
		popupPanelObj.SetActive(true);
		popupRewardPanelObj.SetActive(true);
		gameObject.SetActive(true);
	}
	
	void ClickPopupOkButton()
	{
		singleLeagueScene.ShowPopups();
		gameObject.SetActive(false);
	}
}
