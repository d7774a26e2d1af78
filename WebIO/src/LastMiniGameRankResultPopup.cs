/*
 * Fills the result popup for the last friends' minigame from results stored in GameManager.
 * OpenPopup shows the player's own rank, score, team, emblem and profile image. It rebuilds one
 * row per result entry under a draggable grid and picks the reward card to show. Rows with no
 * matching friend are hidden, and if none match, the first row shows the player alone as rank 1.
 * The stored result list is cleared after each open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class LastMiniGameRankResultPopup : MonoBehaviour {
	public UISprite myEmblemSprite;
	/// <summary>
	/// Four digit sprites for the player's own rank, centred on the first sprite's starting
	/// position; OpenPopup caps the rank at 9999, so four digits are enough.
	/// </summary>
	public UISprite[] rankNumberSprite = new UISprite[4];
	public UISprite[] rankNumberSprites2 = new UISprite[5];
	public UILabel myScoreLabel;
	public UILabel myTeamNameLabel;
	public UITexture myProfileTexture;
	public UIButton boastButton;
	public UIButton okButton;
	public CardBase rewardPlayerCard;
    public ItemCardBase rewardItemCard;

	public enum ButtonType {
		BOAST,
		OK
	};

	public delegate void ButtonClickEvent(ButtonType buttonType);
	public ButtonClickEvent onClickBoast;
    public ButtonClickEvent onClickOk;

	public UIDraggablePanel rankPanel;
	public UIGrid rankPanelGrid;

	/// <summary>
	/// Starting local position of the first digit sprite, captured in Awake before
	/// UpdateRankNumberPos moves it; every later layout is an offset from it.
	/// </summary>
	private Vector3 numberBasePos;

	void Awake () {
		numberBasePos = this.rankNumberSprite[0].transform.localPosition;
	}

	LastMinigameRank[] lastMinigameRanks;

	/// <summary>
	/// Replaces all rows. Old rows are unparented before Destroy so the final Reposition no longer
	/// lays them out. Then count fresh prefab copies go under the grid with identity local
	/// transforms and are bound to rankPanel for dragging.
	/// </summary>
	void LoadRankPrefabs(int count) {
		if (lastMinigameRanks != null) {
			foreach (LastMinigameRank oldRank in lastMinigameRanks) {
				if (oldRank != null) {
					oldRank.transform.parent = null;
					Destroy(oldRank.gameObject);
				}
			}
		}
		lastMinigameRanks = new LastMinigameRank[count];
		GameObject lastMinigameRank = Resource.Load<GameObject>(LastMinigameRank.PREFAB_PATH);

		for (int i = 0; i < count; i++) {
			GameObject go = GameObject.Instantiate(lastMinigameRank) as GameObject;
			UnityEngine.Transform tr = go.transform;
			tr.parent = rankPanelGrid.transform;
			tr.localScale = Vector3.one;
			tr.localRotation = Quaternion.identity;
			tr.localPosition = Vector3.zero;
			go.GetComponent<UIDragPanelContents>().draggablePanel = rankPanel;
			lastMinigameRanks[i] = go.GetComponent<LastMinigameRank>();
		}

		rankPanelGrid.Reposition();
	}

	/// <summary>
	/// 랭킹 팝업 열기
	/// </summary>
	public void OpenPopup() {
		SoundManager.Instance.PlaySound(1000, 0f, 1f, false, 0f, null);

		GameManager gameManager = GameManager.Instance;
		int myRank = gameManager.myFriendMinigameResultMyRank;
		int myScore = gameManager.myFriendMinigameResultMyWinPoint;

		// Caps the rank at four digits to match rankNumberSprite; for example 12345 is shown as
		// 9999.
		myRank = Mathf.Min(myRank, 9999);
		UpdateMyInfo(myRank, myScore);

		List<GameManager.MyFriendMinigameResultInfo> rankInfos = gameManager.myFriendMinigameResultInfoList;
		// At least one row is built even for an empty list, so the fallback below always has row 0
		// to use.
		LoadRankPrefabs(Mathf.Max(rankInfos.Count, 1));

		int loadedCount = 0;
		for (int i = 0; i < rankInfos.Count; i++) {
			GameManager.MyFriendInfo myFriendInfo;
			// Only entries whose kakaoId is found in the friend map are filled in; the rest keep
			// their slot but are hidden, so row i stays matched to entry i.
			if (rankInfos[i].kakaoId != null && gameManager.myFriendMap.TryGetValue(rankInfos[i].kakaoId, out myFriendInfo)) {
				LastMinigameRank item = lastMinigameRanks[i];
				item.gameObject.SetActive(true);

				item.playerName = gameManager.ChangeShortName(myFriendInfo.kakaoNickName);
				item.rank = rankInfos[i].rank;
				item.score = rankInfos[i].winPoint;
				item.isMe = rankInfos[i].kakaoId == KakaoManager.Instance.myUserId;
				item.SetEmblem(myFriendInfo.emblemIndex);
				item.LoadDefaultTexture();

				if (myFriendInfo.bPublicProfileImage)
					item.LoadProfileTexture(myFriendInfo.kakaoProfileImageURL);

				loadedCount ++;
			} else {
				lastMinigameRanks[i].gameObject.SetActive(false);
			}
		}

		// No entry matched a friend, so row 0 shows the player's own team, emblem and score at
		// rank 1.
		if (loadedCount == 0) {
			LastMinigameRank item = lastMinigameRanks[0];
			item.gameObject.SetActive(true);

			item.playerName = gameManager.ChangeShortName(gameManager.myTeamName);
			item.rank = 1;
			item.score = myScore;
			item.isMe = true;
			item.SetEmblem(gameManager.myEmblem.v);
			item.LoadDefaultTexture();

			item.LoadProfileTexture(KakaoManager.Instance.myProfileUrl);
		}

		rankPanelGrid.Reposition();

		int itemCode = gameManager.myFriendMinigameRewardItemCode; // 보상 아이템 코드
		if(itemCode > 0) {
			// Codes above 100000000 are shown as a player card, others as an item card with the
			// remaining count; only the chosen card is active.
			if(itemCode > 100000000) {
                this.rewardPlayerCard.gameObject.SetActive(true);
                this.rewardItemCard.gameObject.SetActive(false);
                this.rewardPlayerCard.MakePlayerCard(itemCode, 1, 2, gameManager.GetMyCurrentEquipUniformCode() , false, 0, 0);
			}
			else {
                this.rewardPlayerCard.gameObject.SetActive(false);
                this.rewardItemCard.gameObject.SetActive(true);
                rewardItemCard.MakeCard(itemCode, gameManager.myFriendMinigameRewardItemRemainCount, CardBase.UniformType.HOME_PLAYER);
			}

			boastButton.gameObject.SetActive(false);
			okButton.gameObject.SetActive(true);
		}
		else {
			this.rewardPlayerCard.gameObject.SetActive(false);
            this.rewardItemCard.gameObject.SetActive(false);
			boastButton.gameObject.SetActive(false);
			okButton.gameObject.SetActive(true);
		}
	
		// Because the list is cleared here, a later OpenPopup with no new results shows only the
		// fallback row.
		GameManager.Instance.myFriendMinigameResultInfoList.Clear();
	}

	/// <summary>
	/// 프로필 이미지 로드 완료 callback
	/// </summary>
	/// <param name="param">콜백 파라메터</param>
	/// <param name="texture">이미지</param>
	public void LoadProfileTexture(string param, Texture2D texture) {
		// Guards against a popup destroyed or hidden before the asynchronous load finished;
		// Unity's overloaded equality makes a destroyed component equal null.
		if (this == null) {
			return;
		}
		
		if (this.gameObject.activeSelf == false) {
			return;
		}

		if (param == "0") {
			myProfileTexture.gameObject.SetActive(true);
			myProfileTexture.mainTexture = texture;
		}
	}

	/// <summary>
	/// Shows the base profile texture at once and requests the real image, which LoadProfileTexture
	/// puts in place later under the tag "0"; the emblem stays unchanged when the table has no
	/// entry.
	/// </summary>
	void UpdateMyInfo(int myRank, int myScore) {
		myProfileTexture.gameObject.SetActive(true);
		myProfileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
		KakaoImageManager.Instance.LoadImage(KakaoManager.Instance.myProfileUrl, LoadProfileTexture, "0");

		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(GameManager.Instance.myEmblem.v);
		if (emblem != null) {
			myEmblemSprite.spriteName = "emblem_" + emblem.sprite_number;
		}

		myScoreLabel.text = string.Format("{0}점", myScore);
		myTeamNameLabel.text = GameManager.Instance.myTeamName;

		UpdateMyRankNumberSprites(myRank);
	}

	/// <summary>
	/// Draws the rank twice. For 125, the left set shows 1, 2 and 5 in sprites 0 to 2 and hides
	/// sprite 3. The right set is built with % 10 and / 10, so index 0 gets 5, index 1 gets 2 and
	/// index 2 gets 1. The do-while always writes one digit, so 0 shows as 0.
	/// </summary>
	void UpdateMyRankNumberSprites(int myRank) {
		string rankNumber = myRank.ToString();

		for (int i = 0; i < 4; i++) {
			if (i < rankNumber.Length) {
				this.rankNumberSprite[i].enabled = true;
				this.rankNumberSprite[i].spriteName = string.Format("AllLeft_num{0}", rankNumber[i] - '0');
				this.rankNumberSprite[i].MakePixelPerfect();
			} else {
				this.rankNumberSprite[i].enabled = false;
			}
		}

		UpdateRankNumberPos(rankNumber.Length);


		foreach (var item in this.rankNumberSprites2) {
			item.enabled = false;
		}

		int rank = myRank;
		int index = 0;
		do {
			UISprite sprite = this.rankNumberSprites2[index];
			sprite.spriteName = string.Format("Ranking_AllRight_num{0}", rank % 10);
			sprite.MakePixelPerfect();
			sprite.enabled = true;
			rank /= 10;
			index++;
		} while (rank > 0);
	}

	/// <summary>
	/// Centres n digits on numberBasePos at 44 units apart: digit i sits at (i - (n - 1) / 2) * 44,
	/// so three digits land at -44, 0 and +44.
	/// </summary>
	void UpdateRankNumberPos(int numberLength) {
		float spriteWidth = 44;
		if (numberLength == 1) {
			this.rankNumberSprite[0].cachedTransform.localPosition = this.numberBasePos;
		} else if (numberLength == 2) {
			this.rankNumberSprite[0].cachedTransform.localPosition = this.numberBasePos - new Vector3(0.5f * spriteWidth, 0);
			this.rankNumberSprite[1].cachedTransform.localPosition = this.numberBasePos + new Vector3(0.5f * spriteWidth, 0);
		} else if (numberLength == 3) {
			this.rankNumberSprite[0].cachedTransform.localPosition = this.numberBasePos - new Vector3(spriteWidth, 0);
			this.rankNumberSprite[1].cachedTransform.localPosition = this.numberBasePos;
			this.rankNumberSprite[2].cachedTransform.localPosition = this.numberBasePos + new Vector3(spriteWidth, 0);
		} else if (numberLength == 4) {
			this.rankNumberSprite[0].cachedTransform.localPosition = this.numberBasePos - new Vector3(1.5f * spriteWidth, 0);
			this.rankNumberSprite[1].cachedTransform.localPosition = this.numberBasePos - new Vector3(0.5f * spriteWidth, 0);
			this.rankNumberSprite[2].cachedTransform.localPosition = this.numberBasePos + new Vector3(0.5f * spriteWidth, 0);
			this.rankNumberSprite[3].cachedTransform.localPosition = this.numberBasePos + new Vector3(1.5f * spriteWidth, 0);
		}
	}

	/// <summary>
	/// 자랑하기 버튼 클릭
	/// </summary>
	public void ClickBoastButton() {
		if (this.onClickBoast != null) {
			this.onClickBoast(ButtonType.BOAST);
		}
	}

	/// <summary>
	/// 확인하기 버튼 클릭
	/// </summary>
	public void ClickOkButton() {
		if (this.onClickOk != null) {
			this.onClickOk(ButtonType.OK);
		}
	}
}
