/*
 * Shows the player's result for the previous Golden Goal season. It reads the player's ranking,
 * packed score, ranking rate and reward from the GameManager singleton, fills the player's own
 * block, builds one row per listed ranker and shows the reward card. Once all of this is shown,
 * OpenPopup clears the shared ranker list and resets the stored last-season fields. Profile images
 * load asynchronously through KakaoImageManager with a tag ("player" or "ranking" plus a row
 * index), and LoadProfileTexture uses that tag to send each image to the right place. Clicks on
 * the two buttons are forwarded to onClickButton as BOAST or OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldengoalLobbyLastSeasonResultPopup : LastSeasonResultPopup
{
	/// <summary>
	/// Identifies the pressed button to the onClickButton callback.
	/// </summary>
	public enum ButtonType
	{
		BOAST,
        OK,
	}
	public delegate void OnClickButton(ButtonType buttonType);

    public CardBase rewardPlayerCard;
    public ItemCardBase rewardItemCard;
	/// <summary>
	/// Left-to-right digits of the player's rank. OpenPopup clamps the rank to 9999999, which has
	/// exactly seven digits, so these seven sprites are enough.
	/// </summary>
	public UISprite[] rankNumberSprite = new UISprite[7];
	/// <summary>
	/// A second digit display filled from the least significant digit, so index 0 holds the ones
	/// digit.
	/// </summary>
	public UISprite[] rankNumberSprites2 = new UISprite[7];
	public UILabel myPlayTimeLabel;
	public Transform rankNumberParent;
	public Transform rankNumberParent2;
	public UILabel rankRateLabel;

	/// <summary>
	/// Local position of the first digit sprite as it was in the prefab; UpdateRankNumberPos
	/// centres the digits around it.
	/// </summary>
	private Vector3 mNumberBasePos;
	/// <summary>
	/// Rows made by LoadRankPrefabs, at the same indices as the ranker list at open time; that
	/// index is also the number in each row's image tag.
	/// </summary>
	private GoldengoalLobbyLastSeasonRankingItem[] mRankingItems;

	public UIDraggablePanel rankPanel;
	public UIGrid rankPanelGrid;

	/// <summary>
	/// Receives both button clicks; while it is null, clicks do nothing.
	/// </summary>
	public OnClickButton onClickButton;

	public void ClickBoastButton()
	{
		if (onClickButton != null)
		{
			onClickButton(ButtonType.BOAST);
		}
	}

	public void ClickOkButton()
	{
		if (onClickButton != null)
		{
			onClickButton(ButtonType.OK);
		}
	}

	public override void OpenPopup()
	{
		base.OpenPopup();

		var gameManager = GameManager.Instance;

		// Clamps the rank to 1..9999999: the reset value 0 shows as 1, and 12345678 shows as
		// 9999999.
		int myRanking = Mathf.Max(1, Mathf.Min(gameManager.goldenGoalMyLastSeasonRanking, 9999999));
		long myScore = gameManager.goldenGoalMyLastSeasonScore;
        int myStreak;
        System.TimeSpan playTime;
        // The stored score is packed; the streak it yields is what the score label shows.
        RankingManager.ScoreToStreakAndPlayTime(myScore, out myStreak, out playTime);

		UpdateMyInfo(myRanking, myStreak, playTime);
		UpdateRankRateLabel();

		List<RankingManager.GoldengoalRanker> rankers = gameManager.goldenGoalLastSeasonRankers;
		// Rows from an earlier open are destroyed and exactly rankers.Count new ones are made, so
		// mRankingItems[i] exists for every i in this loop.
		LoadRankPrefabs(rankers.Count);
		for (int i = 0; i < rankers.Count; ++i)
        {
			GoldengoalLobbyLastSeasonRankingItem item = mRankingItems[i];
			RankingManager.GoldengoalRanker ranker = rankers[i];
			item.gameObject.SetActive(true);
			item.nickname = gameManager.ChangeShortName(ranker.nickName);
			item.SetRanking(ranker.ranking);
			item.SetScore(ranker.score);
            item.isPlayer = (ranker.userId == KakaoManager.Instance.myUserId);
			item.SetEmblem(ranker.emblemIndex);

			// A texture cached on the ranker is reused. Otherwise the row gets the placeholder,
			// and a public image with a URL is requested with the tag "ranking"+i.
			if (ranker.profileTexture != null)
			{
				item.profileTexture.mainTexture = ranker.profileTexture;
			}
			else
			{
				item.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
				if (ranker.publicImage && !string.IsNullOrEmpty(ranker.profileUrl))
				{
					KakaoImageManager.Instance.LoadImage(ranker.decodedProfileUrl, LoadProfileTexture, "ranking" + i, true);
				}
			}
		}
		// The grid is laid out again after every row has been activated and filled.
		rankPanelGrid.Reposition();

		int rewardCode = gameManager.goldenGoalMyLastSeasonRewardCode;
		int rewardCount = gameManager.goldenGoalMyLastSeasonRewardCount;

		if (UpdateReward(rewardCode, rewardCount))
        {
            okButton.gameObject.SetActive(true);
        }
		else
        {
            okButton.gameObject.SetActive(true);
        }

		// Resets the shared state to "no data" values: the next OpenPopup then hides both reward
		// cards (code -1), shows rank 1 (0 clamped) and builds no rows.
		rankers.Clear();
		gameManager.goldenGoalMyLastSeasonScore = 0;
		gameManager.goldenGoalMyLastSeasonRewardCode = -1;
		gameManager.goldenGoalMyLastSeasonRewardCount = 0;
		gameManager.goldenGoalMyLastSeasonRanking = 0;
	}
    
	/// <summary>
	/// Only deactivates the object; image callbacks that arrive afterwards return early on the
	/// activeSelf check.
	/// </summary>
	public void ClosePopup()
	{
        gameObject.SetActive(false);
	}

	/// <summary>
	/// Captures the base position before UpdateRankNumberPos moves this sprite; taking it later
	/// would centre the digits on a shifted point.
	/// </summary>
	void Awake()
	{
		mNumberBasePos = rankNumberSprite[0].transform.localPosition;
	}

	/// <summary>
	/// Replaces every row with count fresh rows; count 0 leaves an empty array. Old rows are
	/// detached before Destroy because Unity destroys them only at the end of the frame, and while
	/// still parented they would be counted by the grid's Reposition.
	/// </summary>
	void LoadRankPrefabs(int count)
	{
		if (mRankingItems != null)
		{
			foreach (GoldengoalLobbyLastSeasonRankingItem oldItem in mRankingItems)
			{
				if (oldItem != null)
				{
					oldItem.transform.parent = null;
					Destroy(oldItem.gameObject);
				}
			}
		}
		mRankingItems = new GoldengoalLobbyLastSeasonRankingItem[count];
		GameObject prefabObj = Resource.Load<GameObject>("Prefabs/GoldengoalBattleLobby/GoldengoalLobbyLastSeasonRankingItem");

		for (int i = 0; i < count; ++i)
		{
			GameObject obj = Instantiate(prefabObj) as GameObject;
			Transform trans = obj.transform;
			// Each row is parented under the grid with an identity local transform so the grid
			// alone decides where it goes.
			trans.parent = rankPanelGrid.transform;
			trans.localScale = Vector3.one;
			trans.localRotation = Quaternion.identity;
			trans.localPosition = Vector3.zero;

			// Links the row to the scroll panel so dragging a row scrolls the list.
			obj.GetComponent<UIDragPanelContents>().draggablePanel = rankPanel;
			mRankingItems[i] = obj.GetComponent<GoldengoalLobbyLastSeasonRankingItem>();
		}
		rankPanelGrid.Reposition();
	}

	/// <summary>
	/// Callback for the image loads started in OpenPopup and UpdateMyInfo. The this == null test
	/// uses Unity's overloaded equality, which is true once the component is destroyed, because an
	/// image can arrive after the popup is gone.
	/// </summary>
	void LoadProfileTexture(string param, Texture2D texture)
	{
		if (this == null)
		{
			return;
		}
		if (!gameObject.activeSelf)
		{
			return;
		}
		if (param == "player")
		{
			myProfileTexture.gameObject.SetActive(true);
			myProfileTexture.mainTexture = texture;
		}
		else if (param.StartsWith("ranking"))
		{
			// "ranking" is seven characters, so the tag "ranking12" gives Substring(7) = "12" and
			// index 12.
			int index = int.Parse(param.Substring(7));
			// The ranker list is cleared when the popup opens, so the row is found by its index in
			// the rows made on open; the texture is cached on the ranker only while it is listed.
			if (mRankingItems == null || index >= mRankingItems.Length)
			{
				return;
			}

			var rankers = GameManager.Instance.goldenGoalLastSeasonRankers;
			if (index < rankers.Count)
			{
				var ranker = rankers[index];
				ranker.profileTexture = texture;
			}
			// The row is updated even when the ranker is no longer listed to take the cache.
			mRankingItems[index].profileTexture.mainTexture = texture;
		}
	}

	/// <summary>
	/// Shows the placeholder first, then requests the real image with the tag "player". The emblem
	/// sprite is left as it was if the table lookup returns null. Days are dropped from the
	/// minutes: 1h 5m 30s gives 65 minutes and 30 seconds.
	/// </summary>
	void UpdateMyInfo(int myRanking, int myStreak, System.TimeSpan playTime)
	{
		myProfileTexture.gameObject.SetActive(true);
		myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "player", true);

		var emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		if (emblem != null)
		{
			myEmblemSprite.spriteName = "emblem_" + emblem.sprite_number.ToString();
		}
		int myPlayTimeMinutes = playTime.Hours * 60 + playTime.Minutes;
		int myPlayTimeSeconds = playTime.Seconds;

		myScoreLabel.text = myStreak.ToString();
		myTeamNameLabel.text = GameManager.Instance.myTeamName;
		myPlayTimeLabel.text = string.Format("{0}분 {1}초", myPlayTimeMinutes, myPlayTimeSeconds);

		UpdateMyRankNumberSprites(myRanking);
	}

	/// <summary>
	/// Fills both digit displays from the same rank. For 305, the first set shows 3,0,5 in sprites
	/// 0..2, using rankText[i] - '0' to turn each character into its digit value. The second set
	/// gets 5,0,3, ones digit first.
	/// </summary>
	void UpdateMyRankNumberSprites(int myRank)
	{
		string rankText = myRank.ToString();
		foreach (UISprite sprite in rankNumberSprite)
        {
            sprite.enabled = false;
        }

		for (int i = 0; i < 7; ++i)
		{
			if (i < rankText.Length)
			{
				rankNumberSprite[i].enabled = true;
				rankNumberSprite[i].spriteName = string.Format("AllLeft_num{0}", rankText[i] - '0');
                rankNumberSprite[i].MakePixelPerfect();
			}
			else
			{
				rankNumberSprite[i].enabled = false;
			}
		}

		UpdateRankNumberPos(rankText.Length);

        foreach (UISprite sprite in rankNumberSprites2)
        {
            sprite.enabled = false;
        }

        int remainingRank = myRank;
        int count = 0;
        // The do-while writes at least one digit.
        do
        {
            UISprite sprite = rankNumberSprites2[count];
            sprite.spriteName = string.Format("Ranking_AllRight_num{0}", remainingRank % 10);
            sprite.MakePixelPerfect();
            sprite.enabled = true;
            remainingRank /= 10;
            ++count;
        }
        while (remainingRank > 0);

        // Six or more digits (a rank of 100000 or more) squeeze the second display to 75% of its
        // width.
        if (count > 5)
        {
            rankNumberParent2.localScale = new Vector3(0.75f, 1f, 1f);
        }
        else
        {
            rankNumberParent2.localScale = Vector3.one;
        }
	}

	/// <summary>
	/// Places digit i at an offset of (i - (n-1)/2) * 44 from the base. For n = 4 the offsets are
	/// -66, -22, 22 and 66. A length outside 1..7 leaves the positions unchanged.
	/// </summary>
	void UpdateRankNumberPos(int numberLength)
	{
		float interval = 44f;

		if (numberLength == 1)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos;
		}
		else if (numberLength == 2)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 0.5f, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 0.5f, 0f);
		}
		else if (numberLength == 3)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos;
			rankNumberSprite[2].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval, 0f);
		}
		else if (numberLength == 4)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 1.5f, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 0.5f, 0f);
			rankNumberSprite[2].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 0.5f, 0f);
			rankNumberSprite[3].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 1.5f, 0f);
		}
		else if (numberLength == 5)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 2f, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 1f, 0f);
			rankNumberSprite[2].cachedTransform.localPosition = mNumberBasePos;
			rankNumberSprite[3].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 1f, 0f);
			rankNumberSprite[4].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 2f, 0f);
		}
		else if (numberLength == 6)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 2.5f, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 1.5f, 0f);
			rankNumberSprite[2].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 0.5f, 0f);
			rankNumberSprite[3].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 0.5f, 0f);
			rankNumberSprite[4].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 1.5f, 0f);
			rankNumberSprite[5].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 2.5f, 0f);
		}
		else if (numberLength == 7)
		{
			rankNumberSprite[0].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 3f, 0f);
			rankNumberSprite[1].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 2f, 0f);
			rankNumberSprite[2].cachedTransform.localPosition = mNumberBasePos - new Vector3(interval * 1f, 0f);
			rankNumberSprite[3].cachedTransform.localPosition = mNumberBasePos;
			rankNumberSprite[4].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 1f, 0f);
			rankNumberSprite[5].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 2f, 0f);
			rankNumberSprite[6].cachedTransform.localPosition = mNumberBasePos + new Vector3(interval * 3f, 0f);
		}

		float scale;
		// Seven digits span 6 × 44 = 264 units before scaling and 118.8 after the 0.45 scale.
		if (numberLength < 5) scale = 0.8f;
		else if (numberLength == 5) scale = 0.65f;
		else if (numberLength == 6) scale = 0.55f;
		else scale = 0.45f;

		rankNumberParent.localScale = Vector3.one * scale;
	}

	/// <summary>
	/// Clamps the rate to 0..100. A rate in (i, i+0.1] for a whole number i is raised to i+0.1, so
	/// 0.05 shows as 0.1 rather than 0.0. Exactly 0 matches no range. The value is then truncated
	/// to one decimal, so 12.37 becomes 123.7, then 123, then 12.3. A value of 100 uses the fixed
	/// 100% text.
	/// </summary>
	void UpdateRankRateLabel()
	{
		float rankingRate = Mathf.Clamp(GameManager.Instance.goldenGoalMyLastSeasonRankingRate, 0f, 100f);
		for (int i = 0; i < 100; ++i)
		{
			float floor = (float)i;
			float ceil = floor + 0.1f;
			if (rankingRate > floor && rankingRate <= ceil)
			{
				rankingRate = ceil;
				break;
			}
		}

		rankingRate = (Mathf.FloorToInt(rankingRate * 10f)) / 10f;
		if (rankingRate >= 100f)
			rankRateLabel.text = "상위 100%";
		else
            rankRateLabel.text = string.Format("상위 {0:F1}%", rankingRate);
	}

	/// <summary>
	/// A code of 0 or less, including the reset value -1, hides both cards and returns false. A
	/// code above 100000000 is built as a player card in the player's equipped uniform. Any other
	/// positive code becomes an item card with rewardCount. Returns true whenever a card is shown.
	/// </summary>
	protected bool UpdateReward(int rewardCode, int rewardCount)
    {
        if (rewardCode > 0)
        {
            if (rewardCode > 100000000)
            {
                rewardPlayerCard.gameObject.SetActive(true);
                rewardItemCard.gameObject.SetActive(false);

                rewardPlayerCard.MakePlayerCard(rewardCode, 1, 2, GameManager.Instance.GetMyCurrentEquipUniformCode());
            }
            else
            {
                rewardPlayerCard.gameObject.SetActive(false);
                rewardItemCard.gameObject.SetActive(true);

                rewardItemCard.MakeCard(rewardCode, rewardCount);
            }
            return true;
        }
        else
        {
            rewardPlayerCard.gameObject.SetActive(false);
            rewardItemCard.gameObject.SetActive(false);
            return false;
        }
    }
}
