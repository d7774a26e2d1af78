/*
 * One row of a Golden Goal ranking list. Each property setter pushes its value into the row's
 * sprites and labels at once and keeps a backing field for the getter. OnTextureLoaded receives
 * profile images tagged "friend", "all_" or "top_" followed by a user id. It caches each image on
 * the matching GameManager entry and shows it only when that id equals this row's userId. The info
 * button reports tabIndex, itemIndex and userId.
 */
using UnityEngine;

public class GoldengoalLobbyRankingItem : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/GoldengoalBattleLobby/GoldengoalLobbyRankingItem";

	public UISprite backgroundSprite;
	public UISprite headerSprite;
	public UISprite medalSprite;
	public GameObject rankNumberParent;
	public UISprite streakSprite;

	public UILabel nameLabel;
	public UILabel timeLabel;
	public UITexture profileTexture;
	public UISprite emblemSprite;
    
	/// <summary>
	/// Rank digits filled ones digit first, so index 0 is the ones digit.
	/// </summary>
	public UISprite[] rankNumberSprites = new UISprite[7];
	/// <summary>
	/// Streak digits, also filled ones digit first.
	/// </summary>
	public UISprite[] streakCountSprites = new UISprite[3];

	[HideInInspector]
	public int tabIndex;
	[HideInInspector]
    public int itemIndex;
    public System.Action<int, int, string> onClickInfoButton;

	private bool mPlayer;
    private bool mFriend;
	private int mRanking;
	private int mStreak;
	private int mEmblemIndex;
	private string mUserId;
    private Transform mCachedTransform;

    public Transform cachedTransform
    {
        get
        {
            if (mCachedTransform == null)
                mCachedTransform = transform;
            return mCachedTransform;
        }
    }

	/// <summary>
	/// Swaps between the yellow background with a blue ribbon for the player's own row and the
	/// white background with a red ribbon for others.
	/// </summary>
	public bool isPlayer
	{
		get
		{ return mPlayer; }
		set
		{
			string background, header, ribbon;
			if (value) // 내 아이템인 경우
			{
				background = "GB_Main_YellowList_BG";
				header = "GB_Main_CountList_YellowBG";
				ribbon = "GB_Main_WinnerBLUE_Ribbon";
			}
			else // 다른 유저의 아이템인경우
			{
				background = "GB_Main_WhiteList_BG";
				header = "GB_Main_CountList_WhiteBG";
				ribbon = "GB_Main_WinnerRED_Ribbon";
            }
            backgroundSprite.spriteName = background;
            headerSprite.spriteName = header;
            streakSprite.spriteName = ribbon;
            streakSprite.MakePixelPerfect();
			mPlayer = value;
		}
	}
	public int ranking
	{
		get
		{ return mRanking; }
		set
		{
			// Ranks below 5 use a medal named with a two-digit number: 3 becomes
			// "GB_Main_Medal03". Other ranks use digit sprites.
			if (value < 5) // 메달 사용
			{
				medalSprite.enabled = true;
				medalSprite.spriteName = string.Format("GB_Main_Medal{0}", value.ToString("D02"));
                medalSprite.MakePixelPerfect();

                rankNumberParent.SetActive(false);
			}
			else // 숫자 사용
			{
				medalSprite.enabled = false;

				// 순위 숫자 모두 비활성화
				foreach (UISprite sprite in rankNumberSprites)
				{
					sprite.enabled = false;
				}

				int remaining = value;
				int count = 0;
				do
				{
					UISprite sprite = rankNumberSprites[count];
					sprite.spriteName = string.Format("GB_Main_num{0}", remaining % 10);
					sprite.MakePixelPerfect();
					sprite.enabled = true;

					++count;
					remaining /= 10;
				}
				while (remaining > 0);

                rankNumberParent.SetActive(true);
                // Shifts the digits right by half the added width: four digits (1234) put the
                // parent at x = 3 × 12.5 = 37.5, y = -5.
                rankNumberParent.transform.localPosition = new Vector3((count - 1) * 25f * 0.5f, -5f);
			}
			mRanking = value;
		}
	}
	/// <summary>
	/// The do-while shows a single "0" for a streak of 0. A streak of 42 puts "num2" in sprite 0
	/// and "num4" in sprite 1.
	/// </summary>
	public int streak
	{
		get
		{ return mStreak; }
		set
		{
            foreach (UISprite sprite in streakCountSprites)
            {
                sprite.enabled = false;
            }

            int count = 0;
            int remaining = value;
            do
            {
                streakCountSprites[count].spriteName = string.Format("GB_Main_num{0}", remaining % 10);
                streakCountSprites[count].MakePixelPerfect();
                streakCountSprites[count].enabled = true;
                ++count;
                remaining /= 10;
            }
            while (remaining > 0);
            mStreak = value;
		}
	}
	public int emblemIndex
	{
		get
		{ return mEmblemIndex; }
		set
		{
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(value);
			// Index 0 or a missing table entry hides the emblem without storing the value, so the
			// getter keeps the previous index.
			if (value != 0 && emblem != null)
			{
				emblemSprite.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
				emblemSprite.MakePixelPerfect();
				emblemSprite.enabled = true;
				mEmblemIndex = value;
			}
			else
			{
				emblemSprite.enabled = false;
			}
		}
	}
	public string teamName
	{
		get
		{ return nameLabel.text; }
		set
		{ nameLabel.text = value; }
	}
	public string userId
	{
		get
		{ return mUserId; }
		set
		{ mUserId = value; }
	}
    public System.TimeSpan playTime
    {
        set
        {
        	// 시간 표시는 분 초 만 한다.
            timeLabel.text = string.Format("{0}:{1}", value.Minutes.ToString("D02"), value.Seconds.ToString("D02"));
        }
    }

    public void OnTextureLoaded(string param, Texture2D texture)
	{
		// Unity's overloaded equality makes this true after the row is destroyed, because an image
		// can arrive late.
		if (this == null)
		{
			return;
		}
		if (!gameObject.activeSelf)
		{
			return;
		}

		string targetId = null;
		GameManager gameManager = GameManager.Instance;
		// "friend" is six characters and "all_" and "top_" are four, so each Substring leaves the
		// user id. A friend id counts only if it is in the friend map. An "all_" or "top_" id
		// counts even when no listed ranker caches the texture.
		if (param.StartsWith("friend"))
		{
			string friendId = param.Substring(6);
			GameManager.MyFriendInfo info;
			if (gameManager.myFriendMap.TryGetValue(friendId, out info))
			{
				info.profileTexture = texture;
				targetId = friendId;
			}
		}
		else if (param.StartsWith("all_"))
		{
			targetId = param.Substring(4);
			RankingManager.GoldengoalRanker ranker = gameManager.goldenGoalTotalRankerList.Find(delegate (RankingManager.GoldengoalRanker member) { return member.userId == targetId; });
			if (ranker != null)
			{
				ranker.profileTexture = texture;
			}
		}
		else if (param.StartsWith("top_"))
		{
			targetId = param.Substring(4);
			RankingManager.GoldengoalRanker ranker = gameManager.goldenGoalTopRankerList.Find(delegate (RankingManager.GoldengoalRanker member) { return member.userId == targetId; });
			if (ranker != null)
			{
				ranker.profileTexture = texture;
			}
		}

		if (!string.IsNullOrEmpty(targetId))
		{
			if (targetId == userId)
			{
				profileTexture.mainTexture = texture;
			}
		}
	}

	/// <summary>
	/// Sets the backing fields directly, so none of the sprite updates in the setters run.
	/// </summary>
	void Awake()
	{
		mPlayer = false;
		mRanking = 1;
		mStreak = 0;
		mEmblemIndex = 0;
		mUserId = string.Empty;
	}

	void Start()
	{
		// The placeholder stays until OnTextureLoaded delivers this row's image.
		profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
	}

	void OnClickInfoButton()
	{
        if (onClickInfoButton != null)
            onClickInfoButton(tabIndex, itemIndex, userId);
	}
}
