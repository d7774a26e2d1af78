/*
 * Pops up the newest chat message over the game screen and hides it after hideDelay seconds of
 * real time. DisplayMessage takes the last history entry and, if it validates, opens the pop-up
 * and hands it to DisplayNextMessage. DisplayNextMessage has SetMessage lay out the text row and
 * return its width, then sizes the three-part background around it and sets the hide time that
 * Update checks. SetScoreType and Start only move posParent to suit the scene and game mode. mShow
 * carries the visible state, so a message shown before Start stays visible.
 */
using UnityEngine;

public class ChatMiniWindow : MonoBehaviour
{
	public const string PREFAB_PATH = "Prefabs/Chatting/MiniWindow";

	public GameObject bgObj;
	public UISprite bgCenterSprite;
	public UISprite bgLeftSprite;
	public UISprite bgRightSprite;

	public GameObject textObj;
	public UILabel messageLabel;

	public UILabel nameLabel;
	public UISprite bubbleSprite;
	public UILabel playerLabel;
	public UISprite raritySprite;
	public Transform posParent;

	/// <summary>
	/// Seconds, compared against realtimeSinceStartup, so a change of Time.timeScale does not delay
	/// hiding.
	/// </summary>
	[Range(0f, 10f)]
	public float hideDelay = 5f;
	public string[] getWay = new string[3];
	public string[] raritySpriteName = new string[10];

	private Transform mCachedTransform;
	private bool mShow;
	private float mDestTime;

	public Transform cachedTransform
	{
		get
		{
			if (mCachedTransform == null)
			{
				mCachedTransform = transform;
			}

			return mCachedTransform;
		}
	}

	public void DisplayMessage()
	{
		ChattingManager.MessageBase message = ChattingManager.Instance.messageHistory.Last.Value;

		if (message.Validate())
		{
			OpenPopup();

			DisplayNextMessage(message);
		}
	}

	public void SetScoreType(bool big)
	{
		// Acts only in the single and cup game scenes; elsewhere the call changes nothing.
		if (GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.SINGLE_GAME ||
			GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.CUP_GAME)
		{
			MissionManager.MyMissionInfo mission = MissionManager.Instance.rivalClubOwnerMissionForGamePlay;

			Vector3 localPosition = Vector3.zero;

			// big picks the dark background set and lower positions. A club or rival mission puts
			// the row at y -160 (big) or -130 (normal), a golden goal game at -150 or -120, and
			// every other case at (-340, -89). Special mode games skip the mission check.
			if (big)
			{
				bgLeftSprite.spriteName = "Chating_String_Field_BG_Dark01";
				bgCenterSprite.spriteName = "Chating_String_Field_BG_Dark02";
				bgRightSprite.spriteName = "Chating_String_Field_BG_Dark03";

				if (!GameManager.Instance.specialModeGame && mission != null)
				{
					if (mission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB ||
						mission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
					{
						localPosition.y = -160f;
					}
					else
					{
						localPosition.x = -340f;
						localPosition.y = -89f;
					}
				}
				else if (GameManager.Instance.goldenGoalGame)
				{
					localPosition.y = -150f;
				}
				else
				{
					localPosition.x = -340f;
					localPosition.y = -89f;
				}
			}
			else
			{
				bgLeftSprite.spriteName = "Chating_String_Field_BG01";
				bgCenterSprite.spriteName = "Chating_String_Field_BG02";
				bgRightSprite.spriteName = "Chating_String_Field_BG03";

				if (!GameManager.Instance.specialModeGame && mission != null)
				{
					if (mission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.CLUB ||
						mission.missionTable.missionType == GameManager.MissionTable.MISSION_TYPE.RIVAL)
					{
						localPosition.y = -130f;
					}
					else
					{
						localPosition.x = -340f;
						localPosition.y = -89f;
					}
				}
				else if (GameManager.Instance.goldenGoalGame)
				{
					localPosition.y = -120f;
				}
				else
				{
					localPosition.x = -340f;
					localPosition.y = -89f;
				}
			}

			posParent.localPosition = localPosition;
		}
	}

	void Awake()
	{
		bgObj.SetActive(false);
		textObj.SetActive(false);

		mShow = false;
		// No hide time yet; Update ignores it while mShow is false.
		mDestTime = -1f;
	}

	void Start()
	{
		Vector3 localPos;
		localPos = new Vector3();

		// Modes not listed keep posParent where the prefab placed it.
		switch (GameManager.Instance.gameMode)
		{
			case GameManager.GameMode.NONE:
				localPos.x = -340f;
				localPos.y = -81f;
				posParent.localPosition = localPos;
				break;
			case GameManager.GameMode.BATTLE_MINIMAP_MODE:
				localPos.x = -340f;
				localPos.y = -89f;
				posParent.localPosition = localPos;
				break;
			case GameManager.GameMode.SINGLE_MINIMAP_MODE:
				localPos.x = -340f;
				localPos.y = -89f;
				posParent.localPosition = localPos;
				break;
		}

		// Reapplies mShow, so a pop-up opened before Start is not hidden again here.
		bgObj.SetActive(mShow);
		textObj.SetActive(mShow);
	}

	void Update()
	{
		// Closes once the real-time clock reaches mDestTime. Each new message pushes mDestTime
		// forward, which restarts the countdown.
		if (mShow && mDestTime <= Time.realtimeSinceStartup)
		{
			ClosePopup();
		}
	}

	void OpenPopup()
	{
		mShow = true;
		bgObj.SetActive(true);
		textObj.SetActive(true);
	}

	void ClosePopup()
	{
		bgObj.SetActive(false);
		textObj.SetActive(false);

		mShow = false;
	}

	/// <summary>
	/// Fills the labels and sprites for one message type and places them left to right with 5-unit
	/// gaps. It returns the row width measured from the row's left edge, which DisplayNextMessage
	/// uses to centre the row.
	/// </summary>
	float SetMessage(ChattingManager.MessageBase message)
	{
		float messageWidth = 0f;

		switch (message.type)
		{
			case ChattingManager.MessageType.Chat:
				nameLabel.enabled = true;
				bubbleSprite.enabled = true;
				playerLabel.enabled = false;
				raritySprite.enabled = false;

				nameLabel.text = message.name;
				messageLabel.text = message.message;

				float x = 0f;

				Vector3 localPos = nameLabel.cachedTransform.localPosition;
				localPos.x = x;
				nameLabel.cachedTransform.localPosition = localPos;

				// A 60-wide name puts the bubble at 65. A 20-wide bubble then puts the message at
				// 90, and a 100-wide message makes the width 190.
				x = nameLabel.relativeSize.x * nameLabel.cachedTransform.localScale.x;
				x += 5f;

				localPos = bubbleSprite.cachedTransform.localPosition;
				localPos.x = x;
				bubbleSprite.cachedTransform.localPosition = localPos;

				x += bubbleSprite.cachedTransform.localScale.x;
				x += 5f;

				localPos = messageLabel.cachedTransform.localPosition;
				localPos.x = x;
				messageLabel.cachedTransform.localPosition = localPos;

				x += (messageLabel.relativeSize.x * messageLabel.cachedTransform.localScale.x);

				messageWidth = x;

				break;

			case ChattingManager.MessageType.System:
				nameLabel.enabled = false;
				bubbleSprite.enabled = false;
				playerLabel.enabled = false;
				raritySprite.enabled = false;

				// System rows show only the formatted message, with the 1-based channel number,
				// starting at x 0.
				messageLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(46), message.channelNo + 1, message.message);

				Vector3 localPos2 = messageLabel.cachedTransform.localPosition;
				localPos2.x = 0f;
				messageLabel.cachedTransform.localPosition = localPos2;

				messageWidth = messageLabel.relativeSize.x * messageLabel.cachedTransform.localScale.x;

				break;

			case ChattingManager.MessageType.Noti:
				nameLabel.enabled = true;
				bubbleSprite.enabled = false;
				playerLabel.enabled = true;
				raritySprite.enabled = true;

				ChattingManager.MessageNoti noti = message as ChattingManager.MessageNoti;

				// Tried as a player card, then as a manager card. If neither matches, only a
				// warning is logged, the labels keep their earlier text and the width stays 0.
				GameManager.PlayerCard val1 = GameManager.Instance.GetPlayerCardTable(noti.itemCode);
				GameManager.ManagerCardTable val2 = GameManager.Instance.GetManagerTableData(noti.itemCode);
				if (val1 != null)
				{
					string cardName = val1.targetName;

					nameLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3054), message.name);
					playerLabel.text = cardName;
					// The grade indexes raritySpriteName, so it must be below that array's length.
					raritySprite.spriteName = raritySpriteName[val1.grade];

					// A way outside 0 to 3 leaves messageLabel with its earlier text.
					switch (noti.way)
					{
						case 0: // 강화
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3055);
							break;

						case 1: // 교환
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3056);
							break;

						case 2: // 스카우트
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3057);
							break;

						case 3: // 상점 한정 카드
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3098);
							break;
					}

					// Long player card names narrow the label: over 8 characters gives 12, 8 gives
					// 14, 7 gives 16, 6 gives 18, and shorter names keep 20. The height stays 20.
					Vector3 nameLabelSize = new Vector3(20, 20, 1f);

					if (cardName.Length > 8)
					{
						nameLabelSize.x = 12;
					}
					else if (cardName.Length > 7)
					{
						nameLabelSize.x = 14;
					}
					else if (cardName.Length > 6)
					{
						nameLabelSize.x = 16;
					}
					else if (cardName.Length > 5)
					{
						nameLabelSize.x = 18;
					}

					playerLabel.cachedTransform.localScale = nameLabelSize;

					float x2 = 0f;

					Vector3 localPos4 = nameLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					nameLabel.cachedTransform.localPosition = localPos4;

					x2 += nameLabel.relativeSize.x * nameLabel.cachedTransform.localScale.x;
					x2 += 5f;
					// The rarity icon and the card name share one centre, half an icon past the
					// name; the message follows the icon's right edge plus 5.
					x2 += (raritySprite.cachedTransform.localScale.x * 0.5f);

					localPos4 = raritySprite.cachedTransform.localPosition;
					localPos4.x = x2;
					raritySprite.cachedTransform.localPosition = localPos4;

					localPos4 = playerLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					playerLabel.cachedTransform.localPosition = localPos4;

					x2 += ((raritySprite.cachedTransform.localScale.x * 0.5f) + 5f);

					localPos4 = messageLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					messageLabel.cachedTransform.localPosition = localPos4;

					x2 += (messageLabel.relativeSize.x * messageLabel.cachedTransform.localScale.x);

					messageWidth = x2;
				}
				else if (val2 != null)
				{
					string cardName = val2.name;

					nameLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3054), message.name);
					playerLabel.text = cardName;
					raritySprite.spriteName = raritySpriteName[val2.grade];

					switch (noti.way)
					{
						case 0: // 강화
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3055);
							break;

						case 1: // 교환
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3056);
							break;

						case 2: // 스카우트
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3057);
							break;

						case 3: // 상점 한정 카드
							messageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3098);
							break;
					}

					Vector3 nameLabelSize = new Vector3(20, 20, 1f);

					// Manager card names use thresholds one character lower than player card
					// names: over 7 gives 12, down to 5 giving 18.
					if (cardName.Length > 7)
					{
						nameLabelSize.x = 12;
					}
					else if (cardName.Length > 6)
					{
						nameLabelSize.x = 14;
					}
					else if (cardName.Length > 5)
					{
						nameLabelSize.x = 16;
					}
					else if (cardName.Length > 4)
					{
						nameLabelSize.x = 18;
					}

					playerLabel.cachedTransform.localScale = nameLabelSize;

					float x2 = 0f;

					Vector3 localPos4 = nameLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					nameLabel.cachedTransform.localPosition = localPos4;

					x2 += nameLabel.relativeSize.x * nameLabel.cachedTransform.localScale.x;
					x2 += 5f;
					x2 += (raritySprite.cachedTransform.localScale.x * 0.5f);

					localPos4 = raritySprite.cachedTransform.localPosition;
					localPos4.x = x2;
					raritySprite.cachedTransform.localPosition = localPos4;

					localPos4 = playerLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					playerLabel.cachedTransform.localPosition = localPos4;

					x2 += ((raritySprite.cachedTransform.localScale.x * 0.5f) + 5f);

					localPos4 = messageLabel.cachedTransform.localPosition;
					localPos4.x = x2;
					messageLabel.cachedTransform.localPosition = localPos4;

					x2 += (messageLabel.relativeSize.x * messageLabel.cachedTransform.localScale.x);

					messageWidth = x2;
				}
				else
				{
					Debug.LogWarning("invalid code: " + noti.itemCode);
				}

				break;

			case ChattingManager.MessageType.Admin:
				playerLabel.enabled = false;
				raritySprite.enabled = false;
				nameLabel.enabled = true;
				bubbleSprite.enabled = true;

				messageLabel.text = string.Format("{0}", message.message);
				// Admin rows show only the message at a fixed position, and the name and bubble
				// end up disabled.
				messageLabel.cachedTransform.localPosition = new Vector3(0, -16f, -1f);

				messageWidth = messageLabel.relativeSize.x * messageLabel.cachedTransform.localScale.x;
				nameLabel.enabled = false;
				bubbleSprite.enabled = false;
				break;

		}

		return messageWidth;
	}

	void DisplayNextMessage(ChattingManager.MessageBase message)
	{
		float messageWidth = SetMessage(message);
		// Rounding up and then to an even number keeps the half-width whole: 101.3 becomes 102
		// with halves of 51, and 103 becomes 104.
		messageWidth = Mathf.Ceil(messageWidth);
		if ((int)messageWidth % 2 == 1) messageWidth += 1;

		// The row starts at minus half the width, the centre sprite is stretched to the full
		// width, and the end caps sit at each half, so text and background are centred on the
		// window.
		textObj.transform.localPosition = new Vector3(-messageWidth * 0.5f, 0f);

		Vector3 localScale = bgCenterSprite.cachedTransform.localScale;
		localScale.x = messageWidth;
		bgCenterSprite.cachedTransform.localScale = localScale;

		bgLeftSprite.cachedTransform.localPosition = new Vector3(-messageWidth * 0.5f, 0f);
		bgRightSprite.cachedTransform.localPosition = new Vector3(messageWidth * 0.5f, 0f);

		mDestTime = Time.realtimeSinceStartup + hideDelay;
	}
}
