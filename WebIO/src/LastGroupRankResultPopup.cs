/*
 * Fills the result popup for the group league. After the player's panel, it compares the current
 * grade with the result grade to pick one of three outcome texts, and it shows a Facebook share
 * option only for the first outcome. It fills up to ten ranker rows and the reward, then clears
 * the result list. Its ClickOkButton posts a Facebook feed before closing when that option is
 * visible and checked.
 */
using UnityEngine;

public class LastGroupRankResultPopup : LastBattleLeagueResultPopup
{
	public UISprite rewardlabelSprite1;
	public UISprite rewardlabelSprite2;
	public UISprite rewardlabelSprite3;
    public UILabel rewardlabel;

	// 페북 팝업.
	public GameObject facebookFeedbackUI;
	public UICheckbox check_facebook;

	public override void OpenPopup()
	{
		base.OpenPopup ();

		GameManager gm = GameManager.Instance;

		int myRank = gm.myGroupLeagueResultMyRank;
		int myScore = gm.myGroupLeagueResultMyWinPoint;
		string myTeamname = gm.myTeamName;
		
		UpdateMyInfo(myRank, myScore, myTeamname);
		
		int winCaseby = 0;
		// The outcome is 0 when the current grade is above the result grade, 1 when they are
		// equal, and 2 when it is below.
		if (gm.myGroupBattleLeagueGrade > gm.myGroupLeagueResultGrade)
		{
			winCaseby = 0;  // win
		}
		else if (gm.myGroupBattleLeagueGrade == gm.myGroupLeagueResultGrade)
		{
			winCaseby = 1;	// draw
		}
		else
		{
			winCaseby = 2;	// lose
		}

		if (winCaseby == 0)
		{
			facebookFeedbackUI.SetActive (true);
			// The share checkbox starts from the saved game option; for other outcomes it is
			// unchecked and hidden, so ClickOkButton skips the share.
			check_facebook.isChecked = GameManager.Instance.gameOption.facebookUpdate_BattleLeaguePromotion;
		}
		else
		{
			// 해제.
			check_facebook.isChecked = false;
			facebookFeedbackUI.SetActive (false);
		}

		SetRewardLabelSprite1 (gm.myGroupBattleLeagueGrade);
		SetRewardlabelSprite3(winCaseby);
		
		Debug.Log("gameManager.myGroupLeagueResultInfoList.Count : " + gm.myGroupLeagueResultInfoList.Count);
		
		for (int i = 0; i < 10; ++i)
		{
			if (i < gm.myGroupLeagueResultInfoList.Count)
			{
				GameManager.MyGroupLeagueResultInfo myGroupLeagueResultInfo = gm.myGroupLeagueResultInfoList[i];
				
				// gets rank data.
				int winPoint = myGroupLeagueResultInfo.winPoint;
				string teamName = myGroupLeagueResultInfo.teamName;
				string profileImageUrl = myGroupLeagueResultInfo.kakaoProfileImageURL;
				int emblemIndex = myGroupLeagueResultInfo.emblemIndex;
				
				UpdateRanker(i, winPoint, teamName, profileImageUrl, emblemIndex);
			}
			else
			{
				rankListObject[i].SetActive(false);
			}
		}
		
		UpdateReward (gm.myGroupLeagueRewardItemCode, gm.myGroupLeagueRewardItemRemainCount);
		
		// Clears the list after use so a later opening does not show old rows.
		GameManager.Instance.myGroupLeagueResultInfoList.Clear ();
	}

	void SetRewardlabelSprite3(int caseby)
	{
		// Clamping keeps the switch below on one of its three cases.
		caseby = Mathf.Clamp (caseby, 0, 2);

		string sprName = null;
        GameManager gm = GameManager.Instance;

		switch (caseby)
		{
        case 0: { rewardlabel.text = gm.GetLocalizationSystemTxt(1078); break; }
        case 1: { rewardlabel.text = gm.GetLocalizationSystemTxt(1079); break; }
        case 2: { rewardlabel.text = gm.GetLocalizationSystemTxt(1080); break; }
		}
	}

	void SetRewardLabelSprite1(int grade)
	{
		string gradeString = string.Empty;
		
		switch (grade)
		{
		case 1: gradeString = "F"; break;
		case 2: gradeString = "E"; break;
		case 3: gradeString = "D"; break;
		case 4: gradeString = "C"; break;
		case 5: gradeString = "B"; break;
		case 6: gradeString = "A"; break;
		case 7: gradeString = "S"; break;
		case 8: gradeString = "R"; break;
		case 9: gradeString = "V"; break;
		case 10: gradeString = "W"; break;
		}

		// Unknown grades leave gradeString empty, which gives the sprite name "Class_".
		string sprName = "Class_" + gradeString;
		rewardlabelSprite1.spriteName = sprName;
		rewardlabelSprite1.MakePixelPerfect ();
	}

	public override void ClickOkButton ()
	{
		//페북 팝업 체크 확인.
		if (facebookFeedbackUI.activeSelf && check_facebook.isChecked) {
			string message = string.Empty;
			string caption = string.Empty;
			string description = string.Empty;

			// 2. 등급.
			string gradeString = string.Empty; 
			switch (GameManager.Instance.myGroupBattleLeagueGrade)
			{
			// Unlike the other grade maps in this class, unknown grades fall back to F here.
			case 1:
			default: gradeString = "F"; break;
			case 2: gradeString = "E"; break;
			case 3: gradeString = "D"; break;
			case 4: gradeString = "C"; break;
			case 5: gradeString = "B"; break;
			case 6: gradeString = "A"; break;
			case 7: gradeString = "S"; break;
			case 8: gradeString = "R"; break;
			case 9: gradeString = "V"; break;
			case 10: gradeString = "W"; break;
			}
			
			// 3. 랭킹 내용 넣기.
			int myRank = GameManager.Instance.myGroupLeagueResultMyRank;
			// Ranks 1 to 3 use one set of texts that includes the rank number; every other rank
			// uses a second set with only the grade.
			if (myRank >= 1 && myRank <= 3)
			{
				// 2. 1등, 2등, 3등일 경우.
				message = string.Format (GameManager.Instance.GetLocalizationSystemTxt(3047), myRank, gradeString);
				caption = string.Format (GameManager.Instance.GetLocalizationSystemTxt(3048));
				description = GameManager.Instance.GetLocalizationSystemTxt(3069);
			}
			else
			{
				// 3. 4등 이상일 경우.
				// 내가 4등 이상일 때.
				message = string.Format (GameManager.Instance.GetLocalizationSystemTxt(3049), gradeString);
				caption = string.Format (GameManager.Instance.GetLocalizationSystemTxt(3050));
				description = GameManager.Instance.GetLocalizationSystemTxt(3070);
			}
			
			// 5. 페이스북 요청.
			KakaoManager.Instance.FacebookFeedDialog(message, caption, description, (string _param, bool _isSuccess) =>
			                                         {
				base.ClickOkButton();
		});
        }
        else
        {
            // When no share is requested, the popup closes at once.
            base.ClickOkButton();
        }
    }
}
