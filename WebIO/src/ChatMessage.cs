/*
 * Renders one chat log entry as one of four child layouts, chosen by message type, and lays out
 * its pieces left to right by measured widths. SetMessage maps the manager's message type to Type,
 * whose numeric value is also the index into subObj. SetupSubObj then shows that child and hides
 * the rest. For card notices, the card code, user id and name are kept so that OnClickName and
 * OnClickCard can pass them to their delegates.
 */
using UnityEngine;

public class ChatMessage : MonoBehaviour
{
	public enum Type
	{
		Unknown = -1,
		Chat = 0,
		System,
		Noti,
		Admin
	}

	public const string PREFAB_PATH = "Prefabs/Chatting/ChatMessage";

	public delegate void ClickNameEvent(string userId, string userName);
	public ClickNameEvent onClickName;
	public delegate void ClickCardEvent(int cardCode);
	public ClickCardEvent onClickCard;

	public GameObject dummyObj;
	public UILabel chatNameLabel;
	public UISprite chatNameSprite;
	public UILabel chatMessageLabel;
	public UISprite chatVipSprite;

	public UILabel systemLabel;

	public BoxCollider notiUserCollider;
	public UILabel notiUserLabel;
	public BoxCollider notiCardCollider;
	public UILabel notiCardLabel;
	public UISprite notiCardSprite;
	public UILabel notiMessageLabel;
	public UISprite notiVipSprite;

	public UILabel adminLabel;

	public BoxCollider nameCollider;

	/// <summary>
	/// Indexed by the numeric Type value: chat 0, system 1, notice 2, admin 3.
	/// </summary>
	public GameObject[] subObj = new GameObject[4];

	private Type mType;
	private Transform mCachedTransform;
	private int mCardCode;
	private string mUserId;
	private string mUserName;

	/// <summary>
	/// Static, so all instances share it, and each Awake refills it.
	/// </summary>
	private static string[] cardSpriteName = null;

	public Type type
	{
		get
		{
			return mType;
		}
	}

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

	public void SetMessage(ChattingManager.MessageBase message)
	{
		#region Message Type By Channel Setting

		// A type outside these four leaves mType unchanged; while it is Unknown, no child is
		// shown.
		switch (message.type)
		{
			case ChattingManager.MessageType.Chat:
				mType = Type.Chat;
				break;
			case ChattingManager.MessageType.System:
				mType = Type.System;
				break;
			case ChattingManager.MessageType.Noti:
				mType = Type.Noti;
				break;
			case ChattingManager.MessageType.Admin:
				mType = Type.Admin;
				break;
		}

		#endregion

		dummyObj.SetActive(false);

		if (type != Type.Unknown)
		{
			#region 오브젝트 보여주기 작업

			SetupSubObj(message);

			#endregion
		}
	}

	void SetupSubObj(ChattingManager.MessageBase message)
	{
		int channelNo = message.channelNo;

		for (int i = 0; i < subObj.Length; i++)
		{
			if (i == (int)type)
			{
				subObj[i].SetActive(true);

				#region 채팅

				if (type == Type.Chat)
				{
					chatNameLabel.text = message.name;
					chatMessageLabel.text = message.message;

					ChattingManager.MessageChat data1 = message as ChattingManager.MessageChat;

					// x is the running left edge. It starts at the VIP badge width minus 5 when a
					// badge shows, else at 0.
					float x = 0f;

					if (data1.vipGrade > 0)
					{
						chatVipSprite.spriteName = string.Format("Market02_VIP_Grade{0:D2}", data1.vipGrade);
						chatVipSprite.enabled = true;
						x = -5f + chatVipSprite.cachedTransform.localScale.x;
					}
					else
					{
						chatVipSprite.enabled = false;
					}

					Vector3 localPos = chatNameLabel.cachedTransform.localPosition;
					localPos.x = x;
					chatNameLabel.cachedTransform.localPosition = localPos;

					// With a 30-wide badge, a 60-wide name and a 20-wide name sprite, the name
					// sits at 25, the sprite at 90, and the right edge at 110.
					x += chatNameLabel.relativeSize.x * chatNameLabel.cachedTransform.localScale.x;
					x += 5f;

					localPos = chatNameSprite.cachedTransform.localPosition;
					localPos.x = x;
					chatNameSprite.cachedTransform.localPosition = localPos;

					x += (chatNameSprite.cachedTransform.localScale.x);

					float nameColliderSizeX = x;

					// The name hit box spans from 0 to the end of the name sprite, so an edge of
					// 110 gives size 110 centred at 55; the message then starts at 115.
					nameCollider.size = new Vector3(nameColliderSizeX, 32f, 1f);
					nameCollider.center = new Vector3(nameColliderSizeX / 2, 0f);

					x += 5f;

					localPos = chatMessageLabel.cachedTransform.localPosition;
					localPos.x = x;
					chatMessageLabel.cachedTransform.localPosition = localPos;
				}

				#endregion

				#region 시스템

				else if (type == Type.System)
				{
					systemLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(45), channelNo + 1, message.message);

				}

				#endregion

				#region Noti

				else if (type == Type.Noti)
				{
					ChattingManager.MessageNoti noti = message as ChattingManager.MessageNoti;

					// Tried first as a player card, then as a manager card. If neither matches, a
					// warning is logged, the notice child is hidden, and the stored card code,
					// user id and name keep their earlier values.
					GameManager.PlayerCard val1 = GameManager.Instance.GetPlayerCardTable(noti.itemCode);
					GameManager.ManagerCardTable val2 = GameManager.Instance.GetManagerTableData(noti.itemCode);
					if (val1 != null)
					{
						mCardCode = noti.itemCode;
						mUserId = noti.userId;
						mUserName = message.name;

						MakeNotiMessage(noti.vipGrade, noti.way, val1.targetName, val1.grade);
					}
					else if (val2 != null)
					{
						mCardCode = noti.itemCode;
						mUserId = noti.userId;
						mUserName = message.name;

						MakeNotiMessage(noti.vipGrade, noti.way, val2.name, val2.grade);
					}
					else
					{
						Debug.LogWarning("invalid cardCode: " + noti.itemCode);
						subObj[i].SetActive(false);
					}
				}

				#endregion

				#region Notice

				else if (type == Type.Admin)
				{
					adminLabel.text = "[공지] " + message.message;
				}

				#endregion
			}
			else
			{
				subObj[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// A chat row is the name width plus a 5 gap, the sprite width, another 5 gap and the message
	/// width. A system row is its label width. Notice, admin and unknown rows return 0.
	/// </summary>
	public float GetMessageWidth()
	{
		float width = 0f;

		switch (type)
		{
			case Type.Chat:
				width = chatNameLabel.relativeSize.x * chatNameLabel.cachedTransform.localScale.x;
				width += 5f;
				width += chatNameSprite.cachedTransform.localScale.x;
				width += 5f;
				width += chatMessageLabel.relativeSize.x * chatMessageLabel.cachedTransform.localScale.x;
				break;

			case Type.System:
				width = systemLabel.relativeSize.x * systemLabel.cachedTransform.localScale.x;
				break;

			case Type.Admin:
				break;
		}

		return width;
	}

	void Awake()
	{
		mType = Type.Unknown;

		mCardCode = -1;

		foreach (GameObject obj in subObj)
		{
			obj.SetActive(false);
		}

		// The grade is the index here, so MakeNotiMessage needs a grade from 0 to 9, or the lookup
		// throws.
		cardSpriteName = new string[10];
		cardSpriteName[0] = "Chating_CardGRADE_Icon_NORMAL_70Scale";
		cardSpriteName[1] = "Chating_CardGRADE_Icon_SPECIAL_70Scale";
		cardSpriteName[2] = "Chating_CardGRADE_Icon_SPECIAL_70Scale";
		cardSpriteName[3] = "Chating_CardGRADE_Icon_RARE_70Scale";
		cardSpriteName[4] = "Chating_CardGRADE_Icon_RARE_70Scale";
		cardSpriteName[5] = "Chating_CardGRADE_Icon_ELITE_70Scale";
		cardSpriteName[6] = "Chating_CardGRADE_Icon_ELITE_70Scale";
		cardSpriteName[7] = "Chating_CardGRADE_Icon_MASTER_70Scale";
		cardSpriteName[8] = "Chating_CardGRADE_Icon_MASTER_70Scale";
		cardSpriteName[9] = "Chating_CardGRADE_Icon_LEGEND_70Scale";
	}

	/// <summary>
	/// Lays out a card notice from left to right: an optional VIP badge, the user label, the grade
	/// icon centred on the card collider, then the way-specific text 5 units past the icon.
	/// </summary>
	void MakeNotiMessage(int vipGrade, int wayIndex, string cardName, int grade)
	{
		Vector3 localPos, localScale;
		float x = 0f;

		if (vipGrade > 0)
		{
			notiVipSprite.spriteName = string.Format("Market02_VIP_Grade{0:D2}", vipGrade);
			notiVipSprite.enabled = true;
			x = -5f + chatVipSprite.cachedTransform.localScale.x;
		}
		else
		{
			notiVipSprite.enabled = false;
		}

		localPos = notiUserLabel.cachedTransform.localPosition;
		localPos.x = x;
		notiUserLabel.cachedTransform.localPosition = localPos;
		notiUserLabel.text = string.Format(GameManager.Instance.GetLocalizationSystemTxt(3089), mUserName);
		x += notiUserLabel.relativeSize.x * notiUserLabel.cachedTransform.localScale.x;

		localScale = new Vector3(21f, 21f, 1f);
		localPos = new Vector3(0f, 0f, -1f);

		// Longer card names get a narrower label: over 10 characters gives 15 by 18, exactly 10
		// gives 16 by 19, exactly 9 gives 18 by 21, and anything shorter stays 21 by 21.
		if (cardName.Length > 10)
		{
			localScale.x = 15f;
			localScale.y = 18f;
		}
		else if (cardName.Length > 9)
		{
			localScale.x = 16f;
			localScale.y = 19f;
		}
		else if (cardName.Length > 8)
		{
			localScale.x = 18f;
		}

		notiCardLabel.cachedTransform.localScale = localScale;
		notiCardLabel.cachedTransform.localPosition = localPos;

		notiCardLabel.text = cardName;
		notiCardSprite.spriteName = cardSpriteName[grade];

		localScale = notiCardSprite.cachedTransform.localScale;

		// The collider is centred half an icon width past the user label. A 40-wide icon after a
		// 100-wide label puts the collider at 120 and the message at 145.
		x += localScale.x * 0.5f;
		localPos = notiCardCollider.transform.localPosition;
		localPos.x = x;
		notiCardCollider.transform.localPosition = localPos;
		x += localScale.x * 0.5f;
		x += 5f;

		localPos = notiMessageLabel.cachedTransform.localPosition;
		localPos.x = x;
		notiMessageLabel.cachedTransform.localPosition = localPos;

		// Ways 0 to 3 each pick their own text; any other value gets a fallback text.
		switch (wayIndex)
		{
			case 0: // 강화
				notiMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3090);
				break;

			case 1: // 교환
				notiMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3091);
				break;

			case 2: // 스카우트
				notiMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3092);
				break;
			// 상점 한정 카드
			case 3:
				notiMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3093);
				break;

			default:
				notiMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3094);
				break;
		}
	}

	void OnClickName()
	{
		if (onClickName != null)
		{
			onClickName(mUserId, mUserName);
		}
	}

	void OnClickCard()
	{
		// mCardCode starts at -1 and is set only for a notice whose card was found, so clicks on
		// other entries report nothing.
		if (mCardCode != -1 && onClickCard != null)
		{
			onClickCard(mCardCode);
		}
	}
}
