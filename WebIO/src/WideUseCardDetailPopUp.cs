/*
 * Shows one detail popup that can hold either a player card or a manager card, and swaps the view
 * between the two. The Open methods pass the card to the matching detail script and set the Close,
 * Submit and Cancel buttons and the background size. The `_Old` variants fill this class's own
 * labels and sprites from the player table. `CardID` and `bManager`, stored when a popup opens,
 * decide where the lock button's toggle goes and which code `GetOpenCardCode` returns. Coroutines
 * scroll long club names inside a clipping panel. Potential buttons open a three-part explanation
 * bubble placed under the tapped button.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Popup component. The buttons and potential slots reach the handlers below by name, because these
/// handlers are not public and are not called anywhere in this class.
/// </summary>
public class WideUseCardDetailPopup : MonoBehaviour{
	// 가차 결과의 선수 카드 (OpenPlayerCardDetail 의 condition 자리, 0 = 기본)
	public enum PLAYER_CARD_TYPE
	{
		PLAYER = 0,
	}


	//Player Card Info Detail
	public PlayerCardDetailScript playerCardDetail;
	public ManagerCardDetailScript managerCardDetail;
	public UIPanel PlayerCardDetailPopup_Panel;
	public UIPanel PlayerCard_Panel;
	/// <summary>
	/// Card view built on first use by OpenPlayerCardDetail_Old and reused after that. It is null
	/// until that method runs.
	/// </summary>
	private CardBase Information_PlayerCard;
	public UILabel Information_Nation_Label;
	public UILabel Information_Weight_Label;
	public UILabel Information_Height_Label;
	public UILabel Information_ClubName_Label;
	public UILabel Information_DayOfBirth_Label;
	public UILabel Information_Stamina_Label;
	public UILabel Information_Dribble_Label;
	public UILabel Information_Shoot_Label;
	public UILabel Information_Defence_Label;
	public UILabel Information_Pass_Label;
	public UILabel Information_Speed_Label;
	public UILabel Information_PotentialName_Label;
	public UILabel Information_PotentialExplain_Label;
	public UILabel Information_AverageAbility_Label;
	public UILabel Information_Condition_Label;
	public UILabel Information_Level_Label;
	public UILabel DribbleTitle_Label;
	public UISprite Information_GradeButton_Sprite;
	public UISprite Information_MaxGradeButton_Sprite;
	public UISprite Information_AverageAbility_Sprite;
	public UISprite Information_Condition_Sprite;
	

	//Manager Card Info Detail
	public UIPanel ManagerCardDetailPopup_Panel;
	public UIPanel ManagerCard_Panel;
	/// <summary>
	/// Manager card view built on first use by OpenManagerCardDetail_Old, in the same way as
	/// `Information_PlayerCard`.
	/// </summary>
	private CardBase Information_ManagerCard;
	public UILabel Nation_Label;
	public UILabel ClubName_Label;

	public UIPanel FormationExplain_Panel;	
	public UISprite FormationExplainArrow_Sprite;
	public UILabel FormationExplain_Label;
	/// <summary>
	/// Indexed 0 to 2. The skill handlers read each button's local x to place the explanation
	/// arrow.
	/// </summary>
	public UIButton[] ManagerSkill_Button;
	public UILabel ManagerSkill1Button_Label; 
	public UILabel ManagerSkill2Button_Label;
	public UILabel ManagerSkill3Button_Label;
	public UIPanel Formation1_Panel;
	public UILabel Formation1_Label;
	public UISprite Formation1_Sprite;
	public UIPanel Formation2_Panel;
	public UILabel Formation2_Label;
	public UISprite Formation2_Sprite;



	//common
	public UISprite Background_Sprite;
	public UIButton Cancel_Button;
	public UIButton Submit_Button;
	public UIButton Close_Button;
    /// <summary>
    /// Clipping panels for the club-name scroll. Their `clipRange.z` is the visible width used to
    /// work out how far the label moves.
    /// </summary>
    public UIPanel PlayerClubNameLabel_ClippingPanel;
    public UIPanel ManagerClubNameLabel_ClippingPanel;


	//guard
	private long CardID;
	/// <summary>
	/// True after a manager open and false after a player open. It routes lock toggles and
	/// GetOpenCardCode to `managerCardDetail` or `playerCardDetail`.
	/// </summary>
	private bool bManager;

	// 카드 잠금, 잠금 버튼 State
	[SerializeField] public GameObject obj_LockBtn;
	[SerializeField] public UISprite LockButtonImage_Sprite;
	[SerializeField] public UISprite LockButtonBackground_Sprite;

	public GameObject potential_Panel;
	public UILabel potential_ExplanationNameLabel;
	public UILabel potential_ExplanationLabel;
	public UISprite potential_TypeSprite;
	public GameObject potential_ExplanationObject;
	private float potential_ExplanationDelayTime;
	private const float potential_ExplanationTargerTime = 2f;

	/// <summary>
	/// The potential arrays run in parallel over three slots. Index i of the buttons, labels,
	/// sprites, explanation texts and `IsPassive` all describe the same potential.
	/// `potential_Explanation` instead holds the left, middle and right parts of one bubble.
	/// </summary>
	public Transform[] potential_Button = new Transform[3];
	public Transform[] potential_Explanation = new Transform[3];
	public UISprite[] potential_ButtonSprite = new UISprite[3];
	public UILabel[] potential_ButtonLabel = new UILabel[3];
	public string[] potential_ExplanationValue = new string[3];
	public bool[] IsPassive = new bool[3];
	private string[] SkillExplain = new string[3];

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Looks up the owned player card by ID and forwards its table index and condition to the
	/// current OpenPlayerCardDetail, with the default uniform and type 0. If the ID is not owned,
	/// nothing happens.
	/// </summary>
	public void OpenPlayerCardDetailByID_Old( long id){
		CardID = id;
		GameManager.PlayerInfo playerCardInfo =GameManager.Instance.GetMyPlayerCardInfo (id);
		if (playerCardInfo != null) {
			OpenPlayerCardDetail( playerCardInfo.tableOriginCardInfo.index,playerCardInfo.condition);
		}
	}

	/// <summary>
	/// Fills this class's own labels directly from the player table for `code`. In order, it builds
	/// the card view once, lays out the buttons, decides the lock button for the scene, writes the
	/// stats, grade and condition, restarts the club-name scroll, and sets up the potential panel
	/// when in the card book.
	/// </summary>
	public void OpenPlayerCardDetail_Old(int code , int condition = 0 , int uniformIndex = 0, bool bUseButton = false){
		if (Information_PlayerCard == null) {
			// The prefab is instantiated only the first time. Later calls reuse the same card and
			// only call MakePlayerCard on it again.
			GameObject cardBaseObject = Resource.Load<GameObject> ("Prefabs/CardBaseObject");
			cardBaseObject = GameObject.Instantiate (cardBaseObject) as GameObject;
			Information_PlayerCard = cardBaseObject.GetComponent<CardBase> ();
			Information_PlayerCard.transform.parent = PlayerCard_Panel.transform;
			Information_PlayerCard.transform.localPosition = Vector3.zero;
			Information_PlayerCard.transform.localScale = new Vector3(0.65f , 0.65f , 1f);
			Information_PlayerCard.transform.localRotation = Quaternion.identity;
			Information_PlayerCard.gameObject.SetActive(true);
		}

		// The button view needs a taller background. Submit/Cancel uses 600 high at y -30, and
		// Close alone uses 530 at y 8.
		if(bUseButton){
			Close_Button.gameObject.SetActive(false);
			Submit_Button.gameObject.SetActive(true);
			Cancel_Button.gameObject.SetActive(true);

			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 600f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , -30f, 0f);
		}else{
			Close_Button.gameObject.SetActive(true);
			Submit_Button.gameObject.SetActive(false);
			Cancel_Button.gameObject.SetActive(false);

			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , 8f, 0f);
		}

		//팀관리 or 상점에서만 사용 가능하도록 카드잠금버튼 ON
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING ||
            GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
        {
			ShowLockButton(true);
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 600f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , -30f, 0f);

            if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
            {
				// The lock overlay on the card reflects `CardID` as last stored, not `code`.
				if (TeamManagingMain.Instance.IsCardLock (CardID)) {
					Information_PlayerCard.ShowLock(true);
				} else {
					Information_PlayerCard.ShowLock(false);
				}
            }else if(GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
            {
                if (GameManager.Instance.shopScene.IsCardLock(CardID))
                {
					Information_PlayerCard.ShowLock(true);
				} else {
					Information_PlayerCard.ShowLock(false);
				}
            }
			UpdateLockButtonSpriteState();

		} else if (GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.SINGLE_GAME &&
                   GameManager.Instance.GetCurrentGameScene() != GameManager.GameScene.MAIN_LOBBY)
        {
			ShowLockButton(false);
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , 8f, 0f);
		}

		bManager = false;
		
		GameManager.PlayerCard playerCard = GameManager.Instance.GetPlayerCardTable (code);
		if (playerCard != null) {
			ManagerCardDetailPopup_Panel.gameObject.SetActive(false);
			PlayerCardDetailPopup_Panel.gameObject.SetActive(true);
			// A uniform index of -1 means use the player's current uniform deck code.
			if(uniformIndex == -1){
				uniformIndex = GameManager.Instance.myUniformDeckCode.v ; 
			}
			Information_PlayerCard.MakePlayerCard( code , 1 , condition, uniformIndex);
			Information_Nation_Label.text = playerCard.nation.ToString();
			Information_Weight_Label.text = ((int)playerCard.weight).ToString () + "kg";
			Information_Height_Label.text = ((int)playerCard.height).ToString ()+ "cm/";
			Information_ClubName_Label.text =playerCard.master_club;
			Information_DayOfBirth_Label.text = playerCard.birthday;
			int Defence = ((int)playerCard.defensive_ability);
			int Dribble = ((int)playerCard.dribble_ability);
			int Stamina = ((int)playerCard.stamina_ability);
			int Pass = ((int)playerCard.passing_ability);
			int Shoot = ((int)playerCard.shoot_ability);
			int Speed = ((int)playerCard.speed_ability);
			int Catch = ((int)playerCard.catch_ability);
			
			//dribble
			
			if(playerCard.position.CompareTo( "GK") == 0 ){
				DribbleTitle_Label.text = "캐칭";
				if( Information_Dribble_Label != null)
					Information_Dribble_Label.text = Catch.ToString ();
				
			}else{
				DribbleTitle_Label.text = "드리블";
				if( Information_Dribble_Label != null)
					Information_Dribble_Label.text = Dribble.ToString ();
				
			}
			
			if( Information_Defence_Label != null)
				Information_Defence_Label.text = Defence.ToString ();
			if( Information_Stamina_Label != null)
				Information_Stamina_Label.text = Stamina.ToString ();
			
			if( Information_Shoot_Label != null)
				Information_Shoot_Label.text = Shoot.ToString ();
			
			if( Information_Pass_Label != null)
				Information_Pass_Label.text = Pass.ToString ();
			
			if( Information_Speed_Label != null)
				Information_Speed_Label.text = Speed.ToString ();
			
			
			if (Information_AverageAbility_Label != null) {
				// The average is floored for display. For example, 72.9 shows as 72.
				Information_AverageAbility_Label.text = Mathf.FloorToInt(GameManager.Instance.GetAverageAbility(code , 1f)).ToString ();
			}
			
			
			// Max grades 0 to 5 each map to one sprite. Any other value leaves the sprite name
			// from the previous open.
			switch (playerCard.maxgrade) {
			case 0:
				Information_MaxGradeButton_Sprite.spriteName = "level_nomal";
				break;
			case 1:
				Information_MaxGradeButton_Sprite.spriteName = "level_special";
				break;
			case 2:
				Information_MaxGradeButton_Sprite.spriteName = "level_rare";
				break;
			case 3:
				Information_MaxGradeButton_Sprite.spriteName = "level_elite";
				break;
			case 4:
				Information_MaxGradeButton_Sprite.spriteName = "level_master";
				break;
			case 5:
				Information_MaxGradeButton_Sprite.spriteName = "level_legend";
				break;
				
			}
			
			// Grades come in pairs that share a sprite. For example, grade 4 falls in the 3–4 case
			// and shows "level_rare", and only 9 shows "level_legend". Values outside 0 to 9 leave
			// the previous sprite.
			switch (playerCard.grade) {
			case 0:
				Information_GradeButton_Sprite.spriteName = "level_nomal";
				break;
			case 1:
			case 2:
				Information_GradeButton_Sprite.spriteName = "level_special";
				break;
			case 3:
			case 4:
				Information_GradeButton_Sprite.spriteName = "level_rare";
				break;
			case 5:
			case 6:
				Information_GradeButton_Sprite.spriteName = "level_elite";
				break;
			case 7:
			case 8:
				Information_GradeButton_Sprite.spriteName = "level_master";
				break;
			case 9:
				Information_GradeButton_Sprite.spriteName = "level_legend";
				break;
				
			}
			
			
			if( GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.CARDBOOK){
				Information_PotentialExplain_Label.text = "잠재력 개발은 레어 등급 이상의\r\n선수만 가능합니다.";
				Information_PotentialExplain_Label.color = new Color32(226, 112, 85, 255);
				
			}else{
				
				Information_PotentialExplain_Label.text = "현재 활성화된 잠재력이 없습니다\r\n선수의 잠재력을 개발해주세요";
				Information_PotentialExplain_Label.color = new Color32(96, 84, 64, 255);
				
			}
			// Level is always shown as 1 out of the grade's maximum. GetMaxLevel returns 0 for
			// grades above 5, which gives "1/0".
			Information_Level_Label.text = "1/" + GetMaxLevel(playerCard.grade);
			
			// Conditions 0 (best) to 4 (worst) pick an arrow sprite and a label coloured with
			// NGUI's [rrggbb]…[-] markup. Any other value leaves both unchanged.
			switch(condition){
			case 0:
				Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow01";
				Information_Condition_Label.text = "[f01c0c]아주좋음[-]";
				break;

			case 1:
				Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow02";
				Information_Condition_Label.text = "[eaac05]좋음[-]";
				break;

			case 2:
				Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow03";
				Information_Condition_Label.text = "[25c723]보통[-]";
				break;

			case 3:
				Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow04";
				Information_Condition_Label.text = "[21b2f8]나쁨[-]";
				break;
			
			case 4:
				Information_Condition_Sprite.spriteName = "New_Popup_Condition_Arrow05";
				Information_Condition_Label.text = "[4012ff]아주나쁨[-]";
				break;
			}

		}
		// The scroll restarts even when the table lookup failed. In that case the label keeps its
		// previous text.
		iTween.Stop(Information_ClubName_Label.gameObject);
		PlayPlayerClubNameTween();

		// playerCard is read here only when the table lookup above found it.
		if( playerCard != null && GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.CARDBOOK){
			// Only grade 3 and above show the potential buttons. Lower grades show the explanation
			// label instead.
			if( playerCard.grade < 3){
				potential_Panel.SetActive( false);
				Information_PotentialExplain_Label.gameObject.SetActive(true);

			}else{
				Information_PotentialExplain_Label.gameObject.SetActive(false);
				potential_Panel.SetActive( true);
				
				PotentialInitialize( playerCard);
			}
			
		}else{
			potential_Panel.SetActive( false);
		}
	}



	public void OpenManagerCardDetailByID_Old( long id, bool bUseButton = false){
	}

	/// <summary>
	/// Legacy manager view. It hides the player detail script, shows the manager panel, builds the
	/// manager card view once, and sets Submit and Cancel with the matching background. It does not
	/// change Close_Button, and it always hides the lock button.
	/// </summary>
	public void OpenManagerCardDetail_Old(int code , bool bUseButton = false){
		if (playerCardDetail != null) {
			playerCardDetail.gameObject.SetActive (false);
		}

		GameManager.ManagerCardTable managerTable = GameManager.Instance.GetManagerCardTableByCode (code);
		ManagerCardDetailPopup_Panel.gameObject.SetActive(true);	
		PlayerCardDetailPopup_Panel.gameObject.SetActive(false);
		if (Information_ManagerCard == null) {
			GameObject managerCardObject = Resource.Load<GameObject> ("Prefabs/ManagerCardBaseObject");
			managerCardObject = GameObject.Instantiate (managerCardObject) as GameObject;
			Information_ManagerCard = managerCardObject.GetComponent<CardBase> ();
			Information_ManagerCard.transform.parent = ManagerCard_Panel.transform;
			Information_ManagerCard.transform.localPosition = Vector3.zero;
			Information_ManagerCard.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
			Information_ManagerCard.transform.localRotation = Quaternion.identity;
			Information_ManagerCard.gameObject.SetActive(true);
		}
		
		Information_ManagerCard.MakeManagerCard(code);
		
		if (bUseButton) {
			Submit_Button.gameObject.SetActive (true);
			Cancel_Button.gameObject.SetActive (true);
			
			Background_Sprite.transform.localScale = new Vector3 (Background_Sprite.transform.localScale.x, 600f, 1f);
			Background_Sprite.transform.localPosition = new Vector3 (Background_Sprite.transform.localPosition.x, -30f, 0f);
		} else {
			Submit_Button.gameObject.SetActive (false);
			Cancel_Button.gameObject.SetActive (false);
			
			Background_Sprite.transform.localScale = new Vector3 (Background_Sprite.transform.localScale.x, 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3 (Background_Sprite.transform.localPosition.x, 8f, 0f);
		}
		ShowLockButton(false);
	}

	/// <summary>
	/// Opens an owned player card by its ID through `playerCardDetail`. This path always uses the
	/// Close-only background (530 at y 8), hides Submit and Cancel, and leaves Close_Button
	/// unchanged.
	/// </summary>
	public void OpenPlayerCardDetailByID( long id, bool bLockBtnEnable = false){
		// 카드 ID 저장 (잠금 버튼을 위하여)
		CardID = id;

		bManager = false;
		if( playerCardDetail != null){
			playerCardDetail.gameObject.SetActive(true);
			managerCardDetail.gameObject.SetActive(false);
			playerCardDetail.Initialize_WideUseCard(id);

		}	

		Submit_Button.gameObject.SetActive (false);
		Cancel_Button.gameObject.SetActive (false);
		
		Background_Sprite.transform.localScale = new Vector3 (Background_Sprite.transform.localScale.x, 530f, 1f);
		Background_Sprite.transform.localPosition = new Vector3 (Background_Sprite.transform.localPosition.x, 8f, 0f);

		// 잠금 버튼 표시 여부
		if (bLockBtnEnable) {
			ShowLockButton(bLockBtnEnable);
			UpdateLockButtonSpriteState();
		}
	}

	/// <summary>
	/// Opens a player card by table code. `type` 0 shows Close only, 1 shows Submit and Cancel with
	/// the taller background, and any other value hides all three buttons. `CardID` is not set
	/// here, and the lock button is always hidden.
	/// </summary>
	public void OpenPlayerCardDetail(int code, int condition = 0, int uniformIndex = 0 , int type=0){
		bManager = false;
		if( playerCardDetail != null){
			playerCardDetail.gameObject.SetActive(true);
			// Unlike the ByID path, a missing manager detail script is tolerated here.
			if (managerCardDetail) {
				managerCardDetail.gameObject.SetActive(false);
			}
			playerCardDetail.Initialize_WideUseCard(code, condition, uniformIndex);
		}

		if(type == 0 /* Normal */){
			Close_Button.gameObject.SetActive(true);
			Submit_Button.gameObject.SetActive(false);
			Cancel_Button.gameObject.SetActive(false);
			
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , 8f, 0f);
		}
		else if (type == 1 /* Use Button */){
			Close_Button.gameObject.SetActive(false);
			Submit_Button.gameObject.SetActive(true);
			Cancel_Button.gameObject.SetActive(true);
			
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 600f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , -30f, 0f);
		}
		else {
			Close_Button.gameObject.SetActive(false);
			Submit_Button.gameObject.SetActive(false);
			Cancel_Button.gameObject.SetActive(false);
			
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , 8f, 0f);
		}

		ShowLockButton(false);
	}




	/// <summary>
	/// Resets the player club label to x -90 and starts a new scroll cycle. The cycle calls back
	/// into this method, so the scroll repeats until the popup's GameObject is deactivated, which
	/// stops its coroutines.
	/// </summary>
	private void PlayPlayerClubNameTween()
	{
		iTween.Stop(Information_ClubName_Label.gameObject);
		
		Information_ClubName_Label.transform.localPosition = new Vector3(-90f, 0f, 0f);
		
		StartCoroutine(WaitPlayerClubNameTween());
	}
	
	private IEnumerator WaitPlayerClubNameTween()
	{
		// The printed width is in font-size units, so it is multiplied by `font.size` to get
		// pixels. Subtracting 1.5 times the clip width sets how far left the label travels. For
		// example, a width of 300 with a clip of 120 gives 300 − 180 = 120, so the label moves
		// from -90 to -210. A short name gives a negative value and moves the label right.
		float size = Information_ClubName_Label.font.CalculatePrintedSize(Information_ClubName_Label.text, false, UIFont.SymbolStyle.None).x * Information_ClubName_Label.font.size;
		size -= PlayerClubNameLabel_ClippingPanel.clipRange.z + (PlayerClubNameLabel_ClippingPanel.clipRange.z/2f);
		// Moves linearly in local space over 3 seconds after a 1-second delay. The 7-second wait
		// below leaves about 3 seconds at the end before the reset.
		iTween.MoveTo(Information_ClubName_Label.gameObject, iTween.Hash("position", new Vector3(Information_ClubName_Label.transform.localPosition.x - size, 0f, 0f),
		                                                                 "time", 3f,
		                                                                 "delay", 1,
		                                                                 "islocal", true,
		                                                                 "easetype", "linear", "looptype", "none"));
		yield return new WaitForSeconds(7f);
		
		PlayPlayerClubNameTween();
	}
	
	/// <summary>
	/// Manager version of the club-name scroll. It starts at x -70 and measures against the manager
	/// clipping panel, with the same timing and width rule.
	/// </summary>
	private void PlayManagerClubNameTween()
	{
		iTween.Stop(ClubName_Label.gameObject);
		
		ClubName_Label.transform.localPosition = new Vector3(-70f, 0f, 0f);
		
		StartCoroutine(WaitManagerClubNameTween());
	}
	
	private IEnumerator WaitManagerClubNameTween()
	{
		float size = ClubName_Label.font.CalculatePrintedSize(ClubName_Label.text, false, UIFont.SymbolStyle.None).x * ClubName_Label.font.size;
		size -= ManagerClubNameLabel_ClippingPanel.clipRange.z + (ManagerClubNameLabel_ClippingPanel.clipRange.z/2f);
		iTween.MoveTo(ClubName_Label.gameObject, iTween.Hash("position", new Vector3(ClubName_Label.transform.localPosition.x - size, 0f, 0f),
		                                                                 "time", 3f,
		                                                                 "delay", 1,
		                                                                 "islocal", true,
		                                                                 "easetype", "linear", "looptype", "none"));
		yield return new WaitForSeconds(7f);
		
		PlayManagerClubNameTween();
	}
	
	
	
	/// <summary>
	/// Opens an owned manager card by its ID through `managerCardDetail`. The layout and lock
	/// handling are the same as OpenPlayerCardDetailByID. If `managerCardDetail` is missing, the
	/// player detail script is not hidden either.
	/// </summary>
	public void OpenManagerCardDetailByID( long id, bool bLockBtnEnable = false){
		// 카드 ID 저장 (잠금 버튼을 위하여)
		CardID = id;

		bManager = true;
		if( managerCardDetail != null){
			if( playerCardDetail){
				playerCardDetail.gameObject.SetActive(false);
			}			
			managerCardDetail.gameObject.SetActive(true);
			managerCardDetail.Initialize_WideUseCard(id);
		}

		Submit_Button.gameObject.SetActive (false);
		Cancel_Button.gameObject.SetActive (false);
		
		Background_Sprite.transform.localScale = new Vector3 (Background_Sprite.transform.localScale.x, 530f, 1f);
		Background_Sprite.transform.localPosition = new Vector3 (Background_Sprite.transform.localPosition.x, 8f, 0f);

		// 잠금 버튼 표시 여부
		if (bLockBtnEnable) {
			ShowLockButton(bLockBtnEnable);
			UpdateLockButtonSpriteState();
		}
	}

	/// <summary>
	/// Opens a manager card by table code. With `bUseButton`, Submit and Cancel appear with the
	/// taller background and Close_Button is left as it was. Otherwise only Close shows. The lock
	/// button is always hidden.
	/// </summary>
	public void OpenManagerCardDetail(int code, bool bUseButton = false){
		bManager = true;

		if( managerCardDetail != null){
			if( playerCardDetail){
				playerCardDetail.gameObject.SetActive(false);
			}			
			managerCardDetail.gameObject.SetActive(true);
			managerCardDetail.Initialize_WideUseCard(code);
		}

		if( bUseButton){
			Submit_Button.gameObject.SetActive(true);
			Cancel_Button.gameObject.SetActive(true);
			
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 600f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , -30f, 0f);
		}else{
			Close_Button.gameObject.SetActive(true);
			Submit_Button.gameObject.SetActive(false);
			Cancel_Button.gameObject.SetActive(false);
			
			Background_Sprite.transform.localScale = new Vector3(Background_Sprite.transform.localScale.x , 530f, 1f);
			Background_Sprite.transform.localPosition = new Vector3(Background_Sprite.transform.localPosition.x , 8f, 0f);
		}
		
		ShowLockButton(false);
	}

	/// <summary>
	/// Shows the skill explanation panel with `SkillExplain[0]` and moves the arrow to this
	/// button's x. The other two handlers do the same for indices 1 and 2.
	/// </summary>
	void ManagerSkillt1ButtonDown(){
		FormationExplain_Panel.gameObject.SetActive(true);
		FormationExplain_Label.text = SkillExplain[0];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3 (ManagerSkill_Button[0].transform.localPosition.x,
			FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
	}
	void ManagerSkillt2ButtonDown(){
		FormationExplain_Panel.gameObject.SetActive(true);
		FormationExplain_Label.text = SkillExplain[1];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3 (ManagerSkill_Button[1].transform.localPosition.x,
			FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
	}
	void ManagerSkillt3ButtonDown(){
		FormationExplain_Panel.gameObject.SetActive(true);
		FormationExplain_Label.text = SkillExplain[2];
		FormationExplainArrow_Sprite.transform.localPosition = new Vector3 (ManagerSkill_Button[2].transform.localPosition.x,
			FormationExplainArrow_Sprite.transform.localPosition.y, FormationExplainArrow_Sprite.transform.localPosition.z);
	}
	
	/// <summary>
	/// Maps a formation written as digits, such as 4231, to its sprite name "formation_4-2-3-1".
	/// Unlisted values return an empty string.
	/// </summary>
	string GetFormationSpriteName( int formation){
		switch( formation){
		case 442:		return "formation_4-4-2";
		case 433:		return "formation_4-3-3";
		case 343:		return "formation_3-4-3";
		case 361:		return "formation_3-6-1";
		case 4231:		return "formation_4-2-3-1";
		case 3421:		return "formation_3-4-2-1";
		case 5221:		return "formation_5-2-2-1";
		case 352:		return "formation_3-5-2";
		case 4321:		return "formation_4-3-2-1";
		case 532:		return "formation_5-3-2";
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Same digit mapping as GetFormationSpriteName, but it returns only the dashed text, for
	/// example 352 gives "3-5-2". Unlisted values return an empty string.
	/// </summary>
	string GetFormationString( int formation){
		switch( formation){
		case 442:		return "4-4-2";
		case 433:		return "4-3-3";
		case 343:		return "3-4-3";
		case 361:		return "3-6-1";
		case 4231:		return "4-2-3-1";
		case 3421:		return "3-4-2-1";
		case 5221:		return "5-2-2-1";
		case 352:		return "3-5-2";
		case 4321:		return "4-3-2-1";
		case 532:		return "5-3-2";
		}
		return string.Empty;
	}
	
	
	
	/// <summary>
	/// Reads the per-grade level caps from PlayerCardEvolutionPopup for grades 0 to 5. Any other
	/// grade returns 0.
	/// </summary>
	int GetMaxLevel( int grade){
		switch( grade){
		case 0:			return PlayerCardEvolutionPopup.NormalGradeMaxLevel;
		case 1:			return PlayerCardEvolutionPopup.SpecialGradeMaxLevel;
		case 2:				return PlayerCardEvolutionPopup.RareGradeMaxLevel;
		case 3:			return PlayerCardEvolutionPopup.EliteGradeMaxLevel;
		case 4:			return PlayerCardEvolutionPopup.MasterGradeMaxLevel;
		case 5:			return PlayerCardEvolutionPopup.LegendGradeMaxLevel;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Closing deactivates the whole popup, which also stops the club-name scroll coroutines.
	/// </summary>
	void CloseButtonDown(){
		gameObject.SetActive(false);
	}
	void CancelButtonDown(){
		gameObject.SetActive(false);
	}




	/// <summary>
	/// Sets the lock icon and background from the current lock state of `CardID`, which the scene's
	/// own store (team managing or shop) reports. In any other scene it returns early and leaves
	/// the sprites unchanged.
	/// </summary>
	void UpdateLockButtonSpriteState()
	{
		bool bLock = false;

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING)
        {
			bLock = TeamManagingMain.Instance.IsCardLock(CardID);
		}
        else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP)
        {
			bLock = GameManager.Instance.shopScene.IsCardLock(CardID);
		}else{
            return;
        }

		if (LockButtonImage_Sprite != null && LockButtonBackground_Sprite != null) {
            if (bLock) {
                LockButtonImage_Sprite.spriteName = "Icon_lock_002";
                LockButtonBackground_Sprite.spriteName = "Info_bt_003";
            } else {
                LockButtonImage_Sprite.spriteName = "Icon_lock_003";
                LockButtonBackground_Sprite.spriteName = "Info_bt_001";
            }
        }
	}

	/// <summary>
	/// Toggles the lock on `CardID` in the current scene's store. It first checks that the ID is an
	/// owned player or manager card, and returns if it is neither.
	/// </summary>
	void LockButtonDown()
	{
        string name = string.Empty;
        GameManager.PlayerInfo playerInfo = GameManager.Instance.GetMyPlayerCardInfo(CardID);
        if (playerInfo == null) {
            GameManager.ManagerInfo managerInfo = GameManager.Instance.GetMyManagerCardInfo(CardID);
            if (managerInfo == null) {
                return;
            }
            name = managerInfo.tableOriginCardInfo.name;
        } else {
            name = playerInfo.tableOriginCardInfo.targetName;
        }

        

        if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.TEAM_MANAGING) {
            if (TeamManagingMain.Instance.IsCardLock(CardID)) {
                TeamManagingMain.Instance.ReleaseCardLock(CardID);
                // `bManager` picks which detail script mirrors the new lock state, so it must
                // match the kind of card last opened.
                if (!bManager) {
                    playerCardDetail.IsCardLock(false);
                } else {
                    managerCardDetail.IsCardLock(false);
                }
            }
            else {
                TeamManagingMain.Instance.SetCardLock(CardID);
                if (!bManager) {
                    playerCardDetail.IsCardLock(true);
                } else {
                    managerCardDetail.IsCardLock(true);
                }
            }

            // Refreshes the button sprite and then the pack-opening result popup so both show the
            // new lock state. Outside team managing and the shop, the toggle does nothing.
            UpdateLockButtonSpriteState();
            TeamManagingMain.Instance.PackItemOpenResultPopupScript.UpdateLockState();
        } else if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SHOP) {
            if (GameManager.Instance.shopScene.IsCardLock(CardID)) {
                GameManager.Instance.shopScene.ReleaseCardLock(CardID);
                if (!bManager) {
                    playerCardDetail.IsCardLock(false);
                } else {
                    managerCardDetail.IsCardLock(false);
                }
            }
            else {
                GameManager.Instance.shopScene.SetCardLock(CardID);
                if (!bManager) {
                    playerCardDetail.IsCardLock(true);
                } else {
                    managerCardDetail.IsCardLock(true);
                }
            }

            UpdateLockButtonSpriteState();
            GameManager.Instance.shopScene.PackItemOpenResult.UpdateLockState();
        }
	}
	
	/// <summary>
	/// Returns the code shown by the active detail script. It returns 0 when the popup is inactive
	/// or the script matching `bManager` is missing.
	/// </summary>
	public int GetOpenCardCode(){
		int ret = 0;
		if( gameObject.activeSelf){
			
			if( bManager && managerCardDetail != null){
				ret = managerCardDetail.GetManagerCode;
			}else{
				if( !bManager && playerCardDetail != null){
					ret = playerCardDetail.GetplayerCardCode;
				}
				
			}
			
			
		}
		
		return ret;
	}


	

	/// <summary>
	/// Fills the three potential buttons from the player's `potential` IDs, which must hold at
	/// least three entries. A slot whose table lookup fails keeps the label, text and type from an
	/// earlier card. Table type 2 is marked passive.
	/// </summary>
	void PotentialInitialize( GameManager.PlayerCard playerCard){
		potential_ExplanationObject.SetActive( false);
		
		GameManager.PotentialTable potentialTable = null;
		
		for( int i = 0; i < 3; i++){
			potentialTable = GameManager.Instance.GetPotentialTable( playerCard.potential[i]);
			if( potentialTable != null){
				
				potential_ButtonLabel[i].text = potentialTable.name;
				potential_ExplanationValue[i] = potentialTable.explanation;
				
				if( potentialTable.type == 2 ){
					IsPassive[i] = true;
				}else{
					IsPassive[i] = false;
				}
			}
		}
		SetButtonTypeBG();
		
	}
	/// <summary>
	/// The clicked button's object name must be its slot index ("0" to "2"). Any other name makes
	/// int.Parse throw before the bubble appears.
	/// </summary>
	void ClickPotentialButton( GameObject clickObj){
		int selectIndex = int.Parse( clickObj.name);
		potential_ExplanationObject.SetActive( true);
		SetExplanation( selectIndex);
		
		
		// Restarts the explanation timer from zero on each click.
		potential_ExplanationDelayTime = 0f;
	}
	
	/// <summary>
	/// Centers the bubble's middle part under the chosen button. The left and right parts are then
	/// stretched to fill the gaps to their fixed ends.
	/// </summary>
	void SetExplanation( int selectIndex){
		potential_Explanation[1].transform.localPosition = new Vector3( potential_Button[selectIndex].localPosition.x, potential_Explanation[1].localPosition.y, potential_Explanation[1].localPosition.z);
		
		float left = potential_Explanation[0].localPosition.x - potential_Explanation[1].localPosition.x;
		float right = potential_Explanation[2].localPosition.x - potential_Explanation[1].localPosition.x;
		
		left = Mathf.Abs( left);
		right = Mathf.Abs( right);
		
		// Each gap is the distance from an end to the middle, minus half the middle's width. For
		// example, with ends at -200 and 200, the button at 50 and a middle 40 wide, the left part
		// becomes 250 − 20 = 230 and the right part 150 − 20 = 130.
		left = left - (potential_Explanation[1].localScale.x / 2f);
		right = right - (potential_Explanation[1].localScale.x / 2f);
		potential_Explanation[0].localScale = new Vector3( left, potential_Explanation[0].localScale.y, 1f);
		potential_Explanation[2].localScale = new Vector3( right, potential_Explanation[2].localScale.y, 1f);
		
		potential_ExplanationNameLabel.text = potential_ButtonLabel[selectIndex].text;
		potential_ExplanationLabel.text = potential_ExplanationValue[selectIndex];
		
		// The mini type sprite matches the button colour: blue for passive and green otherwise.
		if( IsPassive[selectIndex]){
			potential_TypeSprite.spriteName = "NEW_Popup_Potential_Blue_Mini";
		}else{
			potential_TypeSprite.spriteName = "NEW_Popup_Potential_Green_Mini";
		}
		
	}
	
	
	/// <summary>
	/// Colours each of the three potential buttons blue if passive and green otherwise. Call it
	/// after `IsPassive` is filled.
	/// </summary>
	void SetButtonTypeBG(){
		for( int i = 0; i < 3; i++){
			if( IsPassive[i]){
				potential_ButtonSprite[i].spriteName = "NEW_Popup_Potential_Blue";
			}else{
				potential_ButtonSprite[i].spriteName = "NEW_Popup_Potential_Green";
			}
		}
	}


	/// <summary>
	/// Shows or hides the lock button. Nothing happens if it is not assigned.
	/// </summary>
	public void ShowLockButton( bool bShow)
	{
		if (obj_LockBtn != null)
		{
			obj_LockBtn.SetActive(bShow);
		}
	}
}
