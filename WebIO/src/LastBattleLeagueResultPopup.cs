/*
 * Serves as the shared base for end-of-season league result popups. Subclasses call UpdateMyInfo,
 * then UpdateRanker for each row, then UpdateReward, and this class fills the player's own panel,
 * the ranker rows and the reward card. Profile images load asynchronously through
 * KakaoImageManager. Each load is tagged "0" for the player or the row index plus one for a
 * ranker, and LoadProfileTexture uses that tag to route the returned texture. ClickOkButton fires
 * onClose and hides the popup.
 */
using UnityEngine;
using System;

public class LastBattleLeagueResultPopup : LastSeasonResultPopup
{
    public BattleModeMainUI battleModeMainUI;

	public CardBase rewardPlayerCard;
    public CardBaseGlobal rewardPlayerCardGlobal;
	public ItemCardBase rewardItemCard;

	public UISprite[] playerEmblemSprite;
	public UILabel[] playerNameLabel;
	public UILabel[] playerScoreLabel;
	public UITexture[] playerProfileTexture;

    public GameObject[] rankListObject;

	public UISprite rightBottomExplanation;

	public UISprite[] rightPanelMyRankSprite;
	public UISprite[] leftPanelMyRankSprite;

	public UILabel rightPanelMyRankLabel;
	public UILabel leftPanelMyRankLabel;

	public UILabel rightBottomExplanationLabel;

	/// <summary>
	/// Called by ClickOkButton before the popup deactivates; it may be left null.
	/// </summary>
	public System.Action onClose;

	protected void UpdateMyInfo(int myRank, int myScore, string myTeamName)
	{
		// The base profile texture is shown until the loaded image arrives in LoadProfileTexture.
		myProfileTexture.gameObject.SetActive (true);
		myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage (KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "0", true);


		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		if (emblem != null)
		{
			myEmblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();
		}
		
        
        // Clamps the shown rank to 1 to 9999: 0 becomes 1 and 12345 becomes 9999.
        myRank = Mathf.Max( 1, Mathf.Min(myRank, 9999));

		string rankNumberString = myRank.ToString();
		SetRightPanelMyRank(rankNumberString);
		SetLeftPanelMyRank(rankNumberString);

		myScoreLabel.text = string.Format("{0}", myScore);
		myTeamNameLabel.text = myTeamName;
	}

	protected void UpdateReward(int rewardCode, int rewardCount)
	{
		if (rewardCode > 0)
		{
            // Codes above 100000000 are shown through the global player card view; other positive
            // codes go to the item card.
            if (rewardCode > 100000000)
            {
                rewardPlayerCardGlobal.gameObject.SetActive(true);
                rewardItemCard.gameObject.SetActive(false);
                rewardPlayerCardGlobal.MakePlayerCard(rewardCode, 1, 2, GameManager.Instance.GetMyCurrentEquipUniformCode(), false, 0f, 0);
            }
            else
            {
                rewardPlayerCardGlobal.gameObject.SetActive(false);
                rewardItemCard.gameObject.SetActive(true);
                rewardItemCard.MakeCard(rewardCode, rewardCount, CardBase.UniformType.HOME_PLAYER);
            }
			
			// The OK button and explanation are shown only when there is a reward to display.
			okButton.gameObject.SetActive (true);
			rightBottomExplanationLabel.enabled = true;
		}
		else
		{
            // A code of zero or below means no reward, so both card views and the explanation are
            // hidden instead.
            ShowNextPage();
        }
	}

	protected void UpdateRanker(int index, int winPoint, string teamName, string profileImageUrl, int emblemIndex)
	{
		playerNameLabel [index].text = teamName;
		playerScoreLabel [index].text = string.Format ("{0}", winPoint);

		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(emblemIndex);
		if (emblem != null)
		{
			playerEmblemSprite[index].spriteName = "emblem_" + emblem.sprite_number.ToString();
		}

		playerProfileTexture [index].gameObject.SetActive (true);
		// The base texture stays when profileImageUrl is empty, because no load is requested then.
		playerProfileTexture [index].mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		if (string.IsNullOrEmpty (profileImageUrl) == false) {
			// Passing index + 1 keeps "0" reserved for the player's own image.
			KakaoImageManager.Instance.LoadImage (profileImageUrl, LoadProfileTexture, (index + 1).ToString (), true);
		}
			
	}
	protected void LoadProfileTexture(string param, Texture2D texture)
	{
        // Unity reports a destroyed component as equal to null, so a load that finishes after the
        // popup is destroyed is ignored here.
        if (this == null)
        {
            return;
        }
        
        if (this.gameObject.activeSelf == false)
        {
            return;
        }

		if (string.IsNullOrEmpty (param))
		{
			return;
		}

		if (param == "0")          // Me.
		{
			myProfileTexture.gameObject.SetActive (true);
			myProfileTexture.mainTexture = texture;
		}
		else                                    // My Friend List.
		{
			// Turns the tag back into the row index; tags come from UpdateRanker, so they start at
			// 1.
			int index = int.Parse (param) - 1;
			if (index < playerProfileTexture.Length) {
				playerProfileTexture [index].gameObject.SetActive (true);
				playerProfileTexture [index].mainTexture = texture;
			}
		}
	}

	public void ShowNextPage()
	{
        rewardPlayerCardGlobal.gameObject.SetActive(false);
        rewardItemCard.gameObject.SetActive(false);

		rightBottomExplanationLabel.enabled = false;

	}

    void ClickNextButton()
    {
        ShowNextPage();
    }

	public virtual void ClickOkButton()
	{
		if (this.onClose != null)
		{
			this.onClose();
		}

		this.gameObject.SetActive (false);
	}

	void SetRightPanelMyRank(string rankNumberString)
	{
		rightPanelMyRankLabel.text = rankNumberString;
	}

	/// <summary>
	/// Builds the sprite name by appending the digit character, so '7' gives Ranking_AllRight_num7.
	/// </summary>
	void SetRightPanelRankNumber(int _index, char _value)
	{
		string spriteName = "Ranking_AllRight_num" + _value;
		rightPanelMyRankSprite[_index].spriteName = spriteName;
		rightPanelMyRankSprite[_index].MakePixelPerfect();
	}

	public void SetLeftPanelMyRank(string rankNumberString)
	{
        leftPanelMyRankLabel.text = rankNumberString;
	}

	void SetLeftPanelRankNumber(int _index, char _value)
	{
		string spriteName = "AllLeft_num" + _value;
		leftPanelMyRankSprite[_index].spriteName = spriteName;
		leftPanelMyRankSprite[_index].MakePixelPerfect();
	}
}
