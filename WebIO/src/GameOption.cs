using UnityEngine;

/// <summary>
/// 옵션창의 게임옵션. Kept in PlayerPrefs, one int per option under the option's own name; a
/// missing key keeps the default below.
/// </summary>
public class GameOption
{
	public enum CLIENT_LANGUAGE
	{
		NONE,
		KOREAN,
		ENGLISH,
	}

	/// <summary>
	/// gameAnnounce is a plain int: 0 the first voice, 1 the second, 2 no voice.
	/// </summary>
	public static class ANNOUNCE_STATE
	{
		public const int OFF = 2;
	}

	public bool bgSound = true;
	public bool effectSound = true;
	public bool vibration = true;
	public int gameAnnounce = 0;
	public bool downloadAnnounceSnd = false;			// 해설 음성 다운로드 여부
	public CLIENT_LANGUAGE clientLanguage = CLIENT_LANGUAGE.ENGLISH;

	// These five are also kept on the server, which sends them with my team info.
	public bool pushGiftMessage = true;
	public bool pushBoastMessage = true;
	public bool publicKakaoProfileImage = true;
	public bool autoUseGameSpeedItem = false;
	public bool showMask = true;

	public bool showVIP = true;
	public bool pushAlarmNotice = true;

	public bool facebookUpdate_GoodCard = true;
	public bool facebookUpdate_CupCollection = true;
	public bool facebookUpdate_FriendlyMatch = true;
	public bool facebookUpdate_BattleLeaguePromotion = true;

	static bool Load(string key, bool value)
	{
		return PlayerPrefs.GetInt(key, value ? 1 : 0) == 1;
	}

	static void Save(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public void LoadOption()
	{
		bgSound = Load("bgSound", bgSound);
		effectSound = Load("effectSound", effectSound);
		vibration = Load("vibration", vibration);
		gameAnnounce = PlayerPrefs.GetInt("gameAnnounce", gameAnnounce);
		downloadAnnounceSnd = Load("downloadAnnounceSnd", downloadAnnounceSnd);
		clientLanguage = (CLIENT_LANGUAGE)PlayerPrefs.GetInt("clientLanguage", (int)clientLanguage);
		pushGiftMessage = Load("pushGiftMessage", pushGiftMessage);
		pushBoastMessage = Load("pushBoastMessage", pushBoastMessage);
		publicKakaoProfileImage = Load("publicKakaoProfileImage", publicKakaoProfileImage);
		autoUseGameSpeedItem = Load("autoUseGameSpeedItem", autoUseGameSpeedItem);
		showMask = Load("showMask", showMask);
		showVIP = Load("showVIP", showVIP);
		pushAlarmNotice = Load("pushAlarmNotice", pushAlarmNotice);
		facebookUpdate_GoodCard = Load("facebookUpdate_GoodCard", facebookUpdate_GoodCard);
		facebookUpdate_CupCollection = Load("facebookUpdate_CupCollection", facebookUpdate_CupCollection);
		facebookUpdate_FriendlyMatch = Load("facebookUpdate_FriendlyMatch", facebookUpdate_FriendlyMatch);
		facebookUpdate_BattleLeaguePromotion = Load("facebookUpdate_BattleLeaguePromotion", facebookUpdate_BattleLeaguePromotion);
	}

	public void SaveOption()
	{
		Save("bgSound", bgSound);
		Save("effectSound", effectSound);
		Save("vibration", vibration);
		PlayerPrefs.SetInt("gameAnnounce", gameAnnounce);
		Save("downloadAnnounceSnd", downloadAnnounceSnd);
		PlayerPrefs.SetInt("clientLanguage", (int)clientLanguage);
		Save("pushGiftMessage", pushGiftMessage);
		Save("pushBoastMessage", pushBoastMessage);
		Save("publicKakaoProfileImage", publicKakaoProfileImage);
		Save("autoUseGameSpeedItem", autoUseGameSpeedItem);
		Save("showMask", showMask);
		Save("showVIP", showVIP);
		Save("pushAlarmNotice", pushAlarmNotice);
		Save("facebookUpdate_GoodCard", facebookUpdate_GoodCard);
		Save("facebookUpdate_CupCollection", facebookUpdate_CupCollection);
		Save("facebookUpdate_FriendlyMatch", facebookUpdate_FriendlyMatch);
		Save("facebookUpdate_BattleLeaguePromotion", facebookUpdate_BattleLeaguePromotion);
	}

	/// <summary>
	/// Saves the options again when the server's copy, just read with my team info, differs from
	/// the saved one.
	/// </summary>
	public void CheckChangeOption()
	{
		GameOption saved = new GameOption();
		saved.LoadOption();
		if (saved.pushGiftMessage != pushGiftMessage || saved.pushBoastMessage != pushBoastMessage
			|| saved.publicKakaoProfileImage != publicKakaoProfileImage
			|| saved.autoUseGameSpeedItem != autoUseGameSpeedItem || saved.showMask != showMask)
		{
			SaveOption();
		}
	}
}
