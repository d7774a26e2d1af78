/*
 * Drives one row of a super cup ranking list: each property setter stores its value and
 * immediately updates the matching NGUI sprites, labels and buttons. isPlayer and isChallengable
 * together decide the buttons: the player's own row hides both, and other rows show either the
 * info or the challenge button. isPlayer reads teamPower to pick its sprite, so teamPower should
 * be set first. A profile image is requested with SetProfileTexture, and OnLoadedProfileTexture
 * applies it only if the row still shows the same user, then caches it on the matching ranker.
 * Button handlers report the row's ranking and userId to whoever subscribed.
 */
using UnityEngine;

public class SuperCupRanking : MonoBehaviour {
	#region CONSTANTS
	public const string PREFAB_PATH = "Prefabs/SuperCupLeagueLobby/SuperCupRankingObj";
	#endregion

	#region PUBLIC_FIELDS
	/// <summary>
	/// 랭킹 버튼 클릭 되었을 때
	/// </summary>
	public System.Action<int, string> onClickInfoButton;
	/// <summary>
	/// 도전 버튼 클릭 되었을 때
	/// </summary>
	public System.Action<int, string> onClickChallengeButton;

	/// <summary>
	/// 배경 스프라이트
	/// </summary>
	public UISprite backgroundSprite;
	/// <summary>
	/// 헤더 스프라이트
	/// </summary>
	public UISprite headerSprite;

	/// <summary>
	/// 메달 이미지
	/// </summary>
	public UISprite medalSprite;
	/// <summary>
	/// 팀 파워 스프라이트
	/// </summary>
	public UISprite teamPowerSprite;
	/// <summary>
	/// 팀 포인트 스프라이트
	/// </summary>
	public UISprite teamScoreSprite;
	/// <summary>
	/// 랭킹 숫자부모
	/// </summary>
	public Transform rankNumberParent;
	/// <summary>
	/// 랭킹 숫자 이미지 배열( 0:1의자리수, 1:10의자리수, 2:100의자리수)
	/// </summary>
	public UISprite[] rankNumberSprites = new UISprite[7];

	/// <summary>
	/// 캐릭터 텍스쳐
	/// </summary>
	public UITexture profileTexture;
	/// <summary>
	/// 문장 스프라이트
	/// </summary>
	public UISprite emblemSprite;
	/// <summary>
	/// 캐릭터 클래스 스프라이트
	/// </summary>
	public UISprite classSprite;
	/// <summary>
	/// 유저 이름 라벨
	/// </summary>
	public UILabel nameLabel;
	/// <summary>
	/// 팀 파워 라벨
	/// </summary>
	public UILabel teamPowerLabel;
	/// <summary>
	/// 포인트 라벨
	/// </summary>
	public UILabel teamPointLabel;
	/// <summary>
	/// 정보 버튼
	/// </summary>
	public UIButton infoButton;
	/// <summary>
	/// 도전 버튼
	/// </summary>
	public UIButton challengeButton;

	/// <summary>
	/// 버프 오브젝트
	/// </summary>
	public GameObject buffObj;
	/// <summary>
	/// 버프 라벨
	/// </summary>
	public UILabel buffLabel;
	#endregion
	#region PRIVATE_FIELDS
	/// <summary>
	/// Backing fields for the properties below; Awake gives them their starting values.
	/// </summary>
	bool mChallengeable;
	bool mPlayer;
	int mRanking;
	int mEmblemIndex;
	string mUserId;
	int mTeamPower;
	int mWinPoint;
	int mWinCount;
	int mClass;

	/// <summary>
	/// Filled in Awake, so cachedTransform returns null until Awake has run.
	/// </summary>
	Transform mCachedTransform;

	#endregion
	
	
	#region PUBLIC_PROPERTIES
	/// <summary>
	/// Transform 프로퍼티
	/// </summary>
	public Transform cachedTransform { get { return mCachedTransform; } }
	/// <summary>
	/// 박스 콜라이더 사이즈
	/// </summary>
	public Vector3 size { get { return (this.collider as BoxCollider).size; } }

	/// <summary>
	/// 팀 네임 라벨
	/// </summary>
	public string teamName {
		set { nameLabel.text = value; }
		get { return nameLabel.text; }
	}

	/// <summary>
	/// 유저 아이디
	/// </summary>
	public string userId {
		set { mUserId = value; }
		get { return mUserId; }
	}

	/// <summary>
	/// 플레이어 여부
	/// </summary>
	public bool isPlayer {
		// The colours and sprites switch at a team power of 1000. For example, 999 keeps the plain
		// sprite at x 0 and the label at y -35, while 1000 uses the Master sprite shifted to x -5
		// and the label at y -33.
		set
		{
			if (value)
			{
				nameLabel.color = new Color32(0x8A, 0x7F, 0x6A, 0xFF);
				backgroundSprite.spriteName = "GB_Main_YellowList_BG";
				headerSprite.spriteName = "GB_Main_CountList_YellowBG";
				teamScoreSprite.spriteName = "BattleLeague_WinnerPoint_Yellow";

				if (teamPower < 1000)
				{
					teamPowerSprite.spriteName = "BattleLeague_TeamPower_ME";
					teamPowerSprite.cachedTransform.localPosition = new Vector3(0, 0, -1);
					teamPowerLabel.color = Color.white;
					teamPowerLabel.cachedTransform.localPosition = new Vector3(0, -35, -5);
				}
				else
				{
					teamPowerSprite.spriteName = "BattleLeague_TeamPower_ME_Master";
					teamPowerSprite.cachedTransform.localPosition = new Vector3(-5, 0, -1);
					teamPowerLabel.color = new Color32(0x92, 0xE2, 0xFB, 0xFF);
					teamPowerLabel.cachedTransform.localPosition = new Vector3(0, -33, -5);
				}

				teamPowerSprite.MakePixelPerfect();

				infoButton.gameObject.SetActive(false);
				challengeButton.gameObject.SetActive(false);
			}
			else
			{
				nameLabel.color = new Color32(0x51, 0x46, 0x33, 0xFF);
				backgroundSprite.spriteName = "GB_Main_WhiteList_BG";
				headerSprite.spriteName = "GB_Main_CountList_WhiteBG";
				teamScoreSprite.spriteName = "BattleLeague_WinnerPoint";

				if (teamPower < 1000)
				{
					teamPowerSprite.spriteName = "BattleLeague_TeamPower";
					teamPowerSprite.cachedTransform.localPosition = new Vector3(0, 0, -1);
					teamPowerLabel.color = Color.white;
					teamPowerLabel.cachedTransform.localPosition = new Vector3(0, -35, -5);
				}
				else
				{
					teamPowerSprite.spriteName = "BattleLeague_TeamPower_Master";
					teamPowerSprite.cachedTransform.localPosition = new Vector3(-5, 0, -1);
					teamPowerLabel.color = new Color32(0xF8, 0x8F, 0x8E, 0xFF);
					teamPowerLabel.cachedTransform.localPosition = new Vector3(0, -33, -5);
				}

				teamPowerSprite.MakePixelPerfect();

				// 상태에 따라 정보 or 도전 버튼설정
				if (isChallengable)
				{
					infoButton.gameObject.SetActive(false);
					challengeButton.gameObject.SetActive(true);
				}
				else
				{
					infoButton.gameObject.SetActive(true);
					challengeButton.gameObject.SetActive(false);
				}
			}
			mPlayer = value;
		}
		get { return mPlayer; }
	}
	/// <summary>
	/// 도전하기 가능 여부
	/// </summary>
	public bool isChallengable {
		set {
			// Only other users' rows get buttons here. The value is still stored on the player's
			// row, so that a later isPlayer = false shows the right button.
			if (isPlayer == false)
			{
				if (value)
				{
					infoButton.gameObject.SetActive(false);
					challengeButton.gameObject.SetActive(true);
				}
				else
				{
					infoButton.gameObject.SetActive(true);
					challengeButton.gameObject.SetActive(false);
				}
			}
			mChallengeable = value;
		}
		get { return mChallengeable; }
	}
	/// <summary>
	/// 팀 랭킹
	/// </summary>
	public int ranking {
		set {
			// Ranks below 5 show a medal, with the number padded to two digits; for example, 3
			// gives "GB_Main_Medal03". Higher ranks are drawn as digit sprites.
			bool isMedal = System.Convert.ToBoolean(value < 5);
			if (isMedal)
			{
				medalSprite.enabled = true;
				medalSprite.spriteName = string.Format("GB_Main_Medal{0}", value.ToString("D02"));
				medalSprite.MakePixelPerfect();
				rankNumberParent.gameObject.SetActive(false);
			}
			else
			{
				medalSprite.enabled = false;
				// Hides every digit slot first, so a shorter number leaves no digits behind from
				// an earlier, longer one.
				foreach (var rankNumberSprite in rankNumberSprites)
				{
					rankNumberSprite.gameObject.SetActive(false);
				}
				// Writes the lowest digit first into slot 0, and at least one digit is always
				// written. For example, 123 sets slot 0 to "3", slot 1 to "2" and slot 2 to "1",
				// leaving nIndex at 3.
				int number = value, nIndex = 0;
				do {
					var rankNumberSprite = rankNumberSprites[nIndex];
					rankNumberSprite.spriteName = string.Format("GB_Main_num{0}", number % 10);
					rankNumberSprite.MakePixelPerfect();
					rankNumberSprite.gameObject.SetActive(true);
					++nIndex;
					number /= 10;
				} while (number > 0);
				// Moves the digit group right by 12.5 for each digit after the first, so 123 gives
				// x = (3-1)*25*0.5 = 25 and a single digit gives x = 0.
				rankNumberParent.localPosition = new Vector3((nIndex-1) * 25 * 0.5f, -5);
				rankNumberParent.gameObject.SetActive(true);
			}
			mRanking = value;
		}
		get { return mRanking; }
	}

	/// <summary>
	/// 문장 인덱스
	/// </summary>
	public int emblemIndex
	{
		get { return mEmblemIndex; }
		set
		{
			// Emblem 정보
			GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(value);
			// Index 0, or an index with no emblem table entry, hides the emblem and stores 0
			// instead of the given value.
			if (value != 0 && emblem != null)
			{
				emblemSprite.spriteName = string.Format("emblem_{0}", emblem.sprite_number);
				emblemSprite.enabled = true;
				mEmblemIndex = value;
			}
			else
			{
				emblemSprite.enabled = false;
				mEmblemIndex = 0;
			}
		}
	}

	/// <summary>
	/// 등급 인덱스
	/// </summary>
	public int rankClass
	{
		get { return mClass; }
		set
		{
			// Skips the update when the value has not changed. Since Awake starts mClass at 1,
			// assigning 1 to a new row leaves classSprite as it was.
			if (value != rankClass)
			{
				string spritName = null;
				switch (value)
				{
				case (int)E_RANKCLASS.F: spritName = "Spe_Player_Loan_Icon_F"; break;
				case (int)E_RANKCLASS.E: spritName = "Spe_Player_Loan_Icon_E"; break;
				case (int)E_RANKCLASS.D: spritName = "Spe_Player_Loan_Icon_D"; break;
				case (int)E_RANKCLASS.C: spritName = "Spe_Player_Loan_Icon_C"; break;
				case (int)E_RANKCLASS.B: spritName = "Spe_Player_Loan_Icon_B"; break;
				case (int)E_RANKCLASS.A: spritName = "Spe_Player_Loan_Icon_A"; break;
				case (int)E_RANKCLASS.S: spritName = "Spe_Player_Loan_Icon_S"; break;
				case (int)E_RANKCLASS.SS: spritName = "Spe_Player_Loan_Icon_R"; break;
				case (int)E_RANKCLASS.SSS: spritName = "Spe_Player_Loan_Icon_V"; break;
				case (int)E_RANKCLASS.SPECIAL: spritName = "Spe_Player_Loan_Icon_VV"; break;
				}
				// A value with no matching case hides the class icon, but it is still stored.
				if (string.IsNullOrEmpty(spritName) == false)
				{
					classSprite.enabled = true;
					classSprite.spriteName = spritName;
					mClass = value;
				}
				else
				{
					classSprite.enabled = false;
					mClass = value;
				}
			}
		}
	}

	/// <summary>
	/// 팀 파워
	/// </summary>
	public int teamPower {
		set {
			// Updates only the label; the power sprite chosen in isPlayer is not picked again
			// here.
			teamPowerLabel.text = value.ToString();
			mTeamPower = value;
		}
		get { return mTeamPower; }
	}
	
	/// <summary>
	/// 팀 포인트
	/// </summary>
	public int winPoint {
		set { teamPointLabel.text = value.ToString(); mWinPoint = value; }
		get { return mWinPoint; }
	}
	
	/// <summary>
	/// 승리 횟수
	/// </summary>
	public int winCount {
		set {
			// The buff object is shown only for a positive count; zero or a negative count hides
			// it.
			if (value > 0)
			{
				buffObj.SetActive(true);
				buffLabel.text = value.ToString();
			}
			else
				buffObj.SetActive(false);

			mWinCount = value;
		}
		get { return mWinCount; }
	}	
	#endregion
	
	/// <summary>
	/// param is passed back to OnLoadedProfileTexture. It should be a four-character prefix ("all_"
	/// or "top_") followed by the user id.
	/// </summary>
	public void SetProfileTexture(string profileImageUrl, string param)
	{
		KakaoImageManager.Instance.LoadImage(profileImageUrl, OnLoadedProfileTexture, param, true);
	}

	#region UNITY_CALLBACKS
	void Awake()
	{
		// Defaults for a new row: not the player, ranked 1, no emblem, empty id and class 1.
		mPlayer = false;
		mRanking = 1;
		mEmblemIndex = 0;
		mUserId = string.Empty;
		mClass = 1;

		mCachedTransform = transform;
	}
	#endregion
	
	#region EVENTS
	/// <summary>
	/// Passes the current ranking and userId to the subscriber; if nobody subscribed, the click
	/// does nothing.
	/// </summary>
	void OnClickInfoButton()
	{
		if (onClickInfoButton != null)
		{
			onClickInfoButton(ranking, userId);
		}
	}

	void OnClickChallengeButton()
	{
		if (onClickChallengeButton != null)
		{
			onClickChallengeButton(ranking, userId);
		}
	}

	void OnLoadedProfileTexture(string param, Texture2D texture)
	{
		// The load can finish after the row has been destroyed or hidden. this == null catches a
		// destroyed Unity object.
		if (this == null || gameObject.activeSelf == false)
			return;

		// For example, "all_abc" splits into the prefix "all_" and the id "abc". param must be at
		// least four characters long for Substring to succeed.
		string prefix = param.Substring(0, 4);
		string strUserID = param.Substring(4);

		// The row may have been given to another user while the image loaded, so an image for any
		// other user is ignored.
		if (strUserID != userId)
			return;

		profileTexture.mainTexture = texture;

		// Saves the texture on the ranker in the list named by the prefix. With any other prefix,
		// only this row's texture is set.
		RankingManager.SupercupRanker ranker = null;
		if (prefix == "all_")	// 전체 리스트에서 받아옴
		{
			ranker = GameManager.Instance.supercupRankerList.Find(member => member.userId == userId);
		}
		else if (prefix == "top_")	// tab 리스트에서 받아옴
		{
			ranker = GameManager.Instance.supercupTopRankerList.Find(member => member.userId == userId);
		}
		if (ranker != null)
			ranker.profileTexture = texture;
	}
	#endregion
}
