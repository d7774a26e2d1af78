/*
 * Drives one row of a battle league ranking list built from NGUI widgets: callers fill it through
 * property setters and methods, and each setter writes straight into the labels and sprites it
 * owns. Most setters compare with a backing field first and touch the widgets only on change, so
 * Awake seeds those fields with values that let the first real assignment show. isPlayer switches
 * the row between two looks and hides the challenge button when set true. The click handlers pass
 * the row's rank number back through the two public callbacks, and the match result popup reads
 * the scores that SetRecord last stored.
 */
using System;
using UnityEngine;

public class BattleLeagueRankElement : MonoBehaviour {
	public UITexture profileTexture;
	public UISprite emblemSprite;
	public UISprite classSprite;
	public UISprite challengeButtonSprite;
	public UISprite teamPowerSprite;
	public UISprite teamPointSprite;
	public UISprite recordBgSprite;
	public UISprite diffBgSprite;
	public UILabel teamNameLabel;
	public UILabel teamPowerLabel;
	public UILabel teamPointLabel;
	public UILabel offenseResultLabel;
	public UILabel offenseLabel;
	public UILabel defenseResultLabel;
	public UILabel defenseLabel;
	public UILabel diffLabel;
	public UILabel diffWinLabel;
	public UILabel diffLossLabel;
	public UILabel classLabel;
	public UILabel challengeButtonLabel;
	public UILabel rankLabel;
	public UIButton challengeButton;
	/// <summary>
	/// Digit sprites laid out by UpdateRankNumberPos; indices 0 to 3 are used for up to four
	/// digits.
	/// </summary>
	public UISprite[] rankSprites;
	public UISprite[] teamPowerSprites = new UISprite[2];
	public UISprite bgSprite;
	public UISprite normalHeadSprite;
	public UISprite[] playerHeadSprite;
	/// <summary>
	/// Background parts indexed 0 to 3 by isPlayer; parts 2 and 3 are shown only on a player row.
	/// </summary>
	public UISprite[] bgSprites = new UISprite[4];
	public GameObject[] recordObj = new GameObject[2];
	public GameObject normalTailObj;
	public GameObject playerTailObj;
	public GameObject rankClassObj;
	
	private int mIndex;
	private int mTeamPower;
	private int mTeamPoint;
	private int mRank;
	private int mClass;
	private int mEmblemIndex;
	/// <summary>
	/// Holds the inverse of isPlayer; Awake sets it true, so a fresh row reports isPlayer as false
	/// before any setter runs.
	/// </summary>
	private bool mTeamInfoButtonActive;
	private bool mMatchButtonActive;
	private bool mRematch;
	private bool mGroupBattle;
	
	public Action<int> onClickTeamInfoButton;
	public Action<int, bool> onClickChallengeButton;

	public UISprite rankUpDown;

	/// <summary>
	/// Filled by SetRecord and passed to the result popup by ClickMatchResult; they stay 0 until
	/// SetRecord is called.
	/// </summary>
	public int MatchResultOffence, MatchResultDefence, MatchResultTotalScore;
	public GameObject matchResult;
	
	private Transform mCachedTransform;

	public UISprite spr_VIPgrade;

	/// <summary>
	/// Shows the badge only for a positive grade with bShow set; the grade is formatted after a
	/// literal 0, so grade 3 gives Market02_VIP_Grade03, and the scale is reset to 88 by 42 each
	/// time it is shown.
	/// </summary>
	public void setVIP(int grade , bool bShow){
		if (grade > 0 && bShow) {
			spr_VIPgrade.spriteName = string.Format("Market02_VIP_Grade0{0}",grade);
			spr_VIPgrade.transform.localScale = new Vector3(88, 42, 1);
			spr_VIPgrade.gameObject.SetActive(true);
		} else {
			spr_VIPgrade.gameObject.SetActive (false);
		}
	}

	
	/// <summary>
	/// Looks up transform once and reuses the stored reference on later reads.
	/// </summary>
	public Transform cachedTransform {
		get
		{
			if (mCachedTransform == null)
			{
				mCachedTransform = transform;
			}
			return mCachedTransform;
		}
	}
	
	public int index {
		get {
			return mIndex;
		}
		set {
			this.mIndex = value;
		}
	}
	
	public string teamName {
		get {
			return teamNameLabel.text;
		}
		set {
			teamNameLabel.text = value;
		}
	}
	
	public int teamPower {
		get {
			return mTeamPower;
		}
		set {
			// The label is rewritten only on change; Awake seeds -1, so the first non-negative
			// power always shows.
			if (value != teamPower) {
				teamPowerLabel.text = value.ToString();
				mTeamPower = value;
			}
		}
	}
	
	public int teamPoint {
		get {
			return mTeamPoint;
		}
		set {
			// Same change check as teamPower, with -1 seeded in Awake.
			if (value != teamPoint) {
				teamPointLabel.text = value.ToString();
				mTeamPoint = value;
			}
		}
	}
	
	public int rankClass {
		get {
			return mClass;
		}
		set {
			// Awake seeds 5, so assigning 5 to a fresh row changes nothing and the class widgets
			// keep whatever state they started with.
			if (value != rankClass)
			{
				string classSpriteName = null;
			
				rankClassObj.SetActive(true);
				
				switch (value)
				{
					case 1 : classSpriteName = "Spe_Player_Loan_Icon_F"; classLabel.text = "F"; break;
					case 2 : classSpriteName = "Spe_Player_Loan_Icon_E"; classLabel.text = "E"; break;
					case 3 : classSpriteName = "Spe_Player_Loan_Icon_D"; classLabel.text = "D"; break;
					case 4 : classSpriteName = "Spe_Player_Loan_Icon_C"; classLabel.text = "C"; break;
					case 5 : classSpriteName = "Spe_Player_Loan_Icon_B"; classLabel.text = "B"; break;
					case 6 : classSpriteName = "Spe_Player_Loan_Icon_A"; classLabel.text = "A"; break;
					case 7 : classSpriteName = "Spe_Player_Loan_Icon_S"; classLabel.text = "S"; break;
					case 8 : classSpriteName = "Spe_Player_Loan_Icon_R"; classLabel.text = "R"; break;
					case 9 : classSpriteName = "Spe_Player_Loan_Icon_V"; classLabel.text = "V"; break;
					case 10 : classSpriteName = "Spe_Player_Loan_Icon_VV"; classLabel.text = "W"; break;
					
					// Values outside 1 to 10 hide the class object and leave classSpriteName null,
					// which is still written to the sprite below.
					default : rankClassObj.SetActive(false);	break;
				}
				classSprite.spriteName = classSpriteName;
				
				this.mClass = value;
			}
		}
	}
	
	public int rankNumber {
		get {
			return mRank;
		}
		set {
			// Awake seeds 9999, so only a different rank rewrites the label.
			if (value != rankNumber) {
				string rankNumberStr = value.ToString();
				rankLabel.text = rankNumberStr;
				this.mRank = value;
			}
		}
	}
	/// <summary>
	/// 1, 0 and -1 pick the up, equal and down arrow; any other value leaves the current sprite as
	/// it is.
	/// </summary>
	public void SetRankUpDown(int updown)
	{ 
		switch (updown) {
		case 1:	// up
			rankUpDown.spriteName = "Battle_Lobby_but_up";
			break;
		case 0:	// equal
			rankUpDown.spriteName = "Battle_Lobby_but_equal";
			break;
		case -1:	// down
			rankUpDown.spriteName = "Battle_Lobby_but_down";
			break;
		default:
			break;
		}
	}
	public int emblemIndex {
		get {
			return mEmblemIndex;
		}
		set {
			// The table is queried for every value, including 0; the emblem is shown only when the
			// index is non-zero and the lookup returns an entry, and the index is stored either
			// way.
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(value);
			
			if (value != 0 && emblem != null) {
				emblemSprite.spriteName = "emblem_" + emblem.sprite_number;
				emblemSprite.enabled = true;
			} else {
				emblemSprite.enabled = false;
			}
			
			this.mEmblemIndex = value;
		}
	}
	
	public bool isPlayer {
		get {
			return !mTeamInfoButtonActive;
		}
		set {
			// Unlike most setters here, this applies the whole look on every assignment, with no
			// change check.
			if (value) {
				bgSprites[0].spriteName = "Battle_Lobby_img_border_backyellow_002";
				bgSprites[1].spriteName = "Battle_Lobby_img_border_backbeige_001";
				bgSprites[1].color = new Color32(0, 121, 213, 255);
				bgSprites[2].gameObject.SetActive(true);
				bgSprites[3].gameObject.SetActive(true);
				
				normalHeadSprite.spriteName = "Battle_Lobby_icon_patten_next";
				
				teamPowerSprites[0].spriteName = "Battle_Lobby_img_border_power_me";
				teamPowerSprites[1].spriteName = "Battle_Lobby_icon_power_me";
				
				// A player row has no challenge button and hides the first record block; the else
				// branch turns both back on.
				challengeButton.gameObject.SetActive(false);
				recordObj[0].SetActive(false);
				
			} else {
				bgSprites[0].spriteName = "Battle_Lobby_img_border_backbeige_002";
				bgSprites[1].spriteName = "Battle_Lobby_img_border_backbeige_001";
				bgSprites[1].color = new Color32(18, 49, 99, 255);
				bgSprites[2].gameObject.SetActive(false);
				bgSprites[3].gameObject.SetActive(false);
				
				normalHeadSprite.spriteName = "Battle_Lobby_icon_patten_normal";
				
				teamPowerSprites[0].spriteName = "Battle_Lobby_img_border_power_you";
				teamPowerSprites[1].spriteName = "Battle_Lobby_icon_power_you";
				
				challengeButton.gameObject.SetActive(true);
				recordObj[0].SetActive(true);
			}
			
			mTeamInfoButtonActive = !value;
		}
	}
	
	public bool isRematch {
		get {
			return mRematch;
		}
		set {
			string buttonSpriteName;
			
			// Runs on every assignment; the stored flag is what ClickChallengeButton hands to
			// onClickChallengeButton.
			if (value) {
				buttonSpriteName = "Battle_Lobby_but_rechallenger";
				challengeButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1003); // 再戦
			} else {
				buttonSpriteName = "Battle_Lobby_but_challenger";
				challengeButtonLabel.text = GameManager.Instance.GetLocalizationSystemTxt(1002); // 挑戦
			}
			
			challengeButtonSprite.spriteName = buttonSpriteName;
			
			this.mRematch = value;
		}
	}
	
	public bool isGroupBattle {
		get {
			return mGroupBattle;
		}
		set {
			// Awake seeds true, so the widgets change only once false is assigned, and assigning
			// true afterwards enables them again.
			if (isGroupBattle != value) {
				recordBgSprite.enabled = value;
				diffBgSprite.enabled = value;
				offenseLabel.enabled = value;
				defenseLabel.enabled = value;
				
				mGroupBattle = value;
			}
		}
	}
	
	/// <summary>
	/// Turns the offense and defense results into a point difference: offense 1, 2, 3 add 3, 2, 1
	/// and defense 2, 3 subtract 1, 2; other values add nothing. For example offense 1 with defense
	/// 2 gives +2, offense 2 with defense 3 gives 0, and offense 3 with defense 3 gives -1.
	/// </summary>
	public void SetRecord(int offense, int defense)
	{
		int diff = 0;
		if( offense == 1 )      diff += 3;
		else if( offense == 2 ) diff += 2;
		else if( offense == 3 ) diff += 1;
		if( defense == 2 )      diff -= 1;
		else if( defense == 3 ) diff -= 2;
		
		MatchResultOffence = offense;
		MatchResultDefence = defense;
		MatchResultTotalScore = diff;
		
		// Positive, negative and zero differences each pick their own board background and show at
		// most one of the two labels.
		if( diff > 0 ) {
			diffBgSprite.spriteName = "BattleLeague_WinnerPointBoard_BG02";
			diffWinLabel.text = "+" + diff;
			diffWinLabel.enabled = true;
			diffLossLabel.enabled = false;
		}
		else if( diff < 0 ) {
			diffBgSprite.spriteName = "BattleLeague_WinnerPointBoard_BG03";
			// The magnitude is negated back to positive so the minus sign is written explicitly,
			// just as the win label writes its plus sign.
			diffLossLabel.text = "-" + (-diff);
			diffWinLabel.enabled = false;
			diffLossLabel.enabled = true;
		}
		else
		{
			diffBgSprite.spriteName = "BattleLeague_WinnerPointBoard_BG01";
			diffWinLabel.enabled = false;
			diffLossLabel.enabled = false;
		}
	}
	
	/// <summary>
	/// Seeds the backing fields so the setters' change checks fire on the first real value; see
	/// each setter for the value that would be skipped.
	/// </summary>
	void Awake()
	{
		mTeamPoint = -1;
		mTeamPower = -1;
		mRank = 9999;
		mClass = 5;
		mTeamInfoButtonActive = true;
		mMatchButtonActive = true;
		mRematch = false;
		mGroupBattle = true;
	}
	
	/// <summary>
	/// Reports the row by its rank number, so receivers identify rows by rank rather than by index.
	/// </summary>
	void ClickTeamInfoButton()
	{
		if (onClickTeamInfoButton != null) {
			onClickTeamInfoButton(this.rankNumber);
		}
	}
	
	void ClickChallengeButton()
	{
		if (onClickChallengeButton != null) {
			onClickChallengeButton(this.rankNumber, this.isRematch);
		}
	}
	
	/// <summary>
	/// Shows the popup and feeds it the total, offense and defense values last stored by SetRecord.
	/// </summary>
	void ClickMatchResult() {
		matchResult.SetActive(true);
		matchResult.GetComponent<BattleLeagueMatchResult>().SetBattleLeagueMatchResult(this.MatchResultTotalScore, this.MatchResultOffence, this.MatchResultDefence);
	}
	
	void ClickClose() {
		matchResult.SetActive(false);
	}
	
	/// <summary>
	/// Centers the rank digit sprites around zero for 1 to 4 digits: two digits sit at -15 and +15,
	/// three at -30, 0 and +30, and four use the tighter 24 step at -36, -12, +12 and +36 with each
	/// current scale multiplied by 0.8. Other lengths leave the sprites untouched.
	/// </summary>
	private void UpdateRankNumberPos(int numberLength)
	{
		float xOffset = 30;
		float smallXOffset = 24;
		
		if (numberLength == 1) {
			rankSprites[0].cachedTransform.localPosition = Vector3.zero;
		} else if (numberLength == 2) {
			rankSprites[0].cachedTransform.localPosition = Vector3.zero - new Vector3(xOffset * 0.5f, 0);
			rankSprites[1].cachedTransform.localPosition = Vector3.zero + new Vector3(xOffset * 0.5f, 0);
		} else if (numberLength == 3) {
			rankSprites[0].cachedTransform.localPosition = Vector3.zero - new Vector3(xOffset, 0);
			rankSprites[1].cachedTransform.localPosition = Vector3.zero;
			rankSprites[2].cachedTransform.localPosition = Vector3.zero + new Vector3(xOffset, 0);
		} else if (numberLength == 4) {
			rankSprites[0].cachedTransform.localPosition = Vector3.zero - new Vector3(smallXOffset * 1.5f, 0);
			rankSprites[0].cachedTransform.localScale    = rankSprites[0].cachedTransform.localScale * 0.8f;
			rankSprites[1].cachedTransform.localPosition = Vector3.zero - new Vector3(smallXOffset * 0.5f, 0);
			rankSprites[1].cachedTransform.localScale    = rankSprites[1].cachedTransform.localScale * 0.8f;
			rankSprites[2].cachedTransform.localPosition = Vector3.zero + new Vector3(smallXOffset * 0.5f, 0);
			rankSprites[2].cachedTransform.localScale    = rankSprites[2].cachedTransform.localScale * 0.8f;
			rankSprites[3].cachedTransform.localPosition = Vector3.zero + new Vector3(smallXOffset * 1.5f, 0);
			rankSprites[3].cachedTransform.localScale    = rankSprites[3].cachedTransform.localScale * 0.8f;
		}
	}
}
