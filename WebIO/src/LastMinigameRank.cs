/*
 * One row of the ranking list. Its property setters write straight into the row's labels and
 * sprites, and the profile image loads asynchronously into profileTexture through
 * TextureLoadCallback.
 */
using UnityEngine;

public class LastMinigameRank : MonoBehaviour {
	public const string PREFAB_PATH = "Prefabs/MiniGameLobby/LastMinigameRank";
	public UISprite bgSprite;
	public UISprite rankSprite;
	public UISprite emblemSprite;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public UITexture profileTexture;

	private bool mMe;
	private int mScore;
	private int mRank;

	public string playerName {
		get {
			return this.nameLabel.text;
		}
		set {
			this.nameLabel.text = value;
		}
	}

	public int score {
		get {
			return this.mScore;
		}
		set {
			// The label is rewritten only when the value changes; Awake's -1 lets a first score of
			// 0 still be drawn.
			if (score != value) {
				this.scoreLabel.text = value + "점";
				this.mScore = value;
			}
		}
	}

	public int rank {
		get {
			return this.mRank;
		}
		set {
			// Accepts only ranks 1 to 9. Ranks 1–2 and ranks 3–4 use two trophy sprite formats
			// with a two-digit number, and 5–9 use a plain digit sprite. Any other value, or an
			// unchanged one, only logs a warning.
			if (rank != value && 0<value&&value<10) {
				if (value < 3) {
					this.rankSprite.spriteName = string.Format("Ranking_AllLeft_trophy{0}", value.ToString("D02"));
					rankSprite.MakePixelPerfect();
				} else if(value < 5) {
					this.rankSprite.spriteName = string.Format("Ranking_AllLeft_ trophy{0}", value.ToString("D02"));
					rankSprite.MakePixelPerfect();
				} else {//(value < 10)
					this.rankSprite.spriteName = string.Format("AllLeft_num{0}", value);
					rankSprite.MakePixelPerfect();
				}
				this.mRank = value;
			} else {
				Debug.LogWarning("rank is smaller than 1 or bigger than 9.");
			}
		}
	}

	public bool isMe {
		get {
			return this.mMe;
		}
		set {
			// The background changes only when the value changes, so setting false first after
			// Awake leaves it untouched.
			if (this.isMe != value) {
				this.bgSprite.spriteName = value == true ? "02BattleLeague_Result_Column02" : "02BattleLeague_Result_Column01";
				this.mMe = value;
			}
		}
	}



	public void SetEmblem(int emblemIndex) {
		GameManager.Emblem emblem = GameManager.Instance.GetEmblemTable(emblemIndex);
		if (emblem != null) {
			this.emblemSprite.spriteName = "emblem_" + emblem.sprite_number;
		}
	}

	public void LoadDefaultTexture() {
		this.profileTexture.gameObject.SetActive(true);
		this.profileTexture.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
	}

	public void LoadProfileTexture(string url) {
		if (url != null) {
			KakaoImageManager.Instance.LoadImage(url, TextureLoadCallback);
		}
	}

	public void TextureLoadCallback(string param, Texture2D texture) {
		// Skips a row destroyed or deactivated while its image was loading; param is not used.
		if (this == null) {
			return;
		}

		if (this.gameObject.activeSelf == false) {
			return;
		}

		profileTexture.mainTexture = texture;
	}

	void Awake() {
		this.mMe = false;
		this.mScore = -1;
		this.mRank = 1;
		this.profileTexture.gameObject.SetActive(false);
	}
}
