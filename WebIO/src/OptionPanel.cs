/*
 * Drives a two-tab options window: the game-info tab shows sound, vibration, announcer, privacy,
 * push, language and social-update toggles, and the setting tab shows version, player ID and
 * linked-account controls. Each toggle is an on/off checkbox pair indexed from the shared
 * onCheckBox/offCheckBox arrays and backed by a field of GameManager.Instance.gameOption, which
 * the click handlers write and save. Some changes go through a network or platform call whose
 * callback redraws the boxes from the stored option. Language changes, account unlinking, account
 * deletion and tutorial replays each open a confirmation popup first, and the popup's OK or Cancel
 * handler finishes the flow.
 */
using UnityEngine;
using facebookplugin;

public class OptionPanel : MonoBehaviour
{
    // 1. game info tap
    public GameObject gameInfoTabParentObj;

    public GameObject settingTabParentObj;

    public UIButton gameInfoButton;
    public UIButton settingButton;
    public UISprite gameInfoButtonSprite;
    public UISprite settingButtonSprite;

    /// <summary>
    /// Index per setting, as the handlers use it: 0 background sound, 1 effect sound, 2 vibration,
    /// 3 announcer (male on / female off), 4 public profile image, 5 show mask, 6 push notices, 7
    /// gift messages, 8 boast messages, 9–12 the four social-update toggles. Both arrays must hold
    /// at least 13 elements, or SelectGameInfoTab throws on the first missing index.
    /// </summary>
    public UICheckbox[] onCheckBox;
    /// <summary>
    /// Mirrors onCheckBox index for index; each pair is kept so that exactly one box is checked,
    /// except at index 3 where the announcer's third choice lives in gameAnnounceCheckBox.
    /// </summary>
    public UICheckbox[] offCheckBox;

    /// <summary>
    /// Third announcer choice (gameAnnounce == 2, no announcer), shown next to the male/female pair
    /// at index 3.
    /// </summary>
    public UICheckbox gameAnnounceCheckBox;
    /// <summary>
    /// Index 0 is English and index 1 is Korean, matching ClickLanguageEnglish and
    /// ClickLanguageKorean.
    /// </summary>
    public UICheckbox[] checkBoxLanguage;

    /// <summary>
    /// Language picked but not yet confirmed; written by the language click handlers, read by the
    /// confirm handler and reset to NONE on cancel.
    /// </summary>
    private GameOption.CLIENT_LANGUAGE tempCheckedLanguage;

    // 2. setting tap
    public UILabel versionLabel;
    public UILabel playerIdLabel;
    public UILabel kakaoLabel;
    public UILabel googleORgamecenterTitle;
    public UILabel googleOrgamecenterID;
    public UIButton guideButton;
    public UIButton tutorialButton;
    public UIButton logoutButton;
    public UIButton retutorialButton;
    public UIButton login_googlePlusBtn;
    public UIButton logout_googlePlusBtn;
    public UIButton login_gamecenterBtn;
    public UIButton logout_gamecenterBtn;
    public GameObject popupPanelObj;
    public UILabel popupLabel;
    public UIButton popupOkButton;
    public UIButton popupCancelButton;
    public GameObject popupLogoutPanelObj;
    public UIButton popupLogoutOkButton;
    public UIButton popupLogoutCancelButton;
    public GameObject popupGoogleLogoutPanelObj;
    public UIButton popupGoogleLogoutOkButton;
    public UIButton popupGoogleLogoutCancelButton;
    public GameObject popupGameCenterLogoutPanelObj;
    public UIButton popupGameCenterLogoutOkButton;
    public UIButton popupGameCenterLogoutCancelButton;
    public GameObject popupKakaoBlockPanelObj;
    public GameObject popupTutorialPanelObj;


    /// <summary>
    /// One button per replayable tutorial: 0 intro, 1 battle league, 2 special league, 3 minigame,
    /// in the order ClickReTutorialButton enables them.
    /// </summary>
    public UIButton[] popupTutorialButtons = new UIButton[4];
    public GameObject popupLanguageChangePanelObj;


    /// <summary>
    /// Shown instead of AnnounceChkBoxes while the announcer sound pack has not been downloaded;
    /// SelectGameInfoTab toggles the two.
    /// </summary>
    public GameObject AnnounceDownloadBtn;
    public GameObject AnnounceChkBoxes;
    public GameObject facebookLoginBtn;
    public GameObject facebookLogoutBtn;

    /// <summary>
    /// Scene reference used for the announce download panel and the social mission request; the
    /// tutorial replay handlers look up their lobby with FindObjectOfType instead.
    /// </summary>
    public MainLobby mainLobby;

    /// <summary>
    /// Entry point for showing the panel: it always opens on the game-info tab with the
    /// account-deletion and the three unlink popups hidden.
    /// </summary>
    public void OpenOptionPanel()   //Create
    {
        // Filling the tab before activation means the first visible frame already shows the stored
        // option values.
        SelectGameInfoTab();
        gameObject.SetActive(true);
        popupPanelObj.SetActive(false);
        popupLogoutPanelObj.SetActive(false);
        popupGoogleLogoutPanelObj.SetActive(false);
        popupGameCenterLogoutPanelObj.SetActive(false);
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Redraws the game-info tab entirely from the stored GameOption, so any box a handler left out
    /// of sync is corrected on every visit.
    /// </summary>
    private void SelectGameInfoTab()
    {
        // Until the announcer download has happened, its checkboxes are hidden and only the
        // download button (OnDownloadAnnounce) is offered.
        if ( !GameManager.Instance.gameOption.downloadAnnounceSnd )
        {
            AnnounceDownloadBtn.SetActive(true);
            AnnounceChkBoxes.SetActive(false);
        }
        else
        {
            AnnounceDownloadBtn.SetActive(false);
            AnnounceChkBoxes.SetActive(true);
        }
        // The active tab's button is disabled so it can't be clicked again; SelectSettingTab does
        // the reverse.
        gameInfoButton.isEnabled = false;
        settingButton.isEnabled = true;
        gameInfoButtonSprite.spriteName = "Option_tab_b_on2";
        settingButtonSprite.spriteName = "Option_tab_b_off2";

        GameOption gameOption = GameManager.Instance.gameOption;

        // For plain booleans the off box is the negation, e.g. bgSound false gives on unchecked,
        // off checked.
        onCheckBox[0].SetCheckAndNoNotify(gameOption.bgSound);
        offCheckBox[0].SetCheckAndNoNotify(!gameOption.bgSound);
        onCheckBox[1].SetCheckAndNoNotify(gameOption.effectSound);
        offCheckBox[1].SetCheckAndNoNotify(!gameOption.effectSound);
        onCheckBox[2].SetCheckAndNoNotify(gameOption.vibration);
        offCheckBox[2].SetCheckAndNoNotify(!gameOption.vibration);
        // gameAnnounce is a three-way value: 0 checks onCheckBox[3], 1 checks offCheckBox[3], 2
        // checks gameAnnounceCheckBox; any other value leaves all three unchecked.
        onCheckBox[3].SetCheckAndNoNotify(gameOption.gameAnnounce == 0);
        offCheckBox[3].SetCheckAndNoNotify(gameOption.gameAnnounce == 1);
        gameAnnounceCheckBox.SetCheckAndNoNotify(gameOption.gameAnnounce == 2);
        onCheckBox[4].SetCheckAndNoNotify(gameOption.publicKakaoProfileImage);
        offCheckBox[4].SetCheckAndNoNotify(!gameOption.publicKakaoProfileImage);
        onCheckBox[5].SetCheckAndNoNotify(gameOption.showMask);
        offCheckBox[5].SetCheckAndNoNotify(!gameOption.showMask);
        onCheckBox[6].SetCheckAndNoNotify(gameOption.pushAlarmNotice);
        offCheckBox[6].SetCheckAndNoNotify(!gameOption.pushAlarmNotice);
        onCheckBox[7].SetCheckAndNoNotify(gameOption.pushGiftMessage);
        offCheckBox[7].SetCheckAndNoNotify(!gameOption.pushGiftMessage);
        onCheckBox[8].SetCheckAndNoNotify(gameOption.pushBoastMessage);
        offCheckBox[8].SetCheckAndNoNotify(!gameOption.pushBoastMessage);

        // 언어
        checkBoxLanguage[0].SetCheckAndNoNotify(gameOption.clientLanguage == GameOption.CLIENT_LANGUAGE.ENGLISH);
        checkBoxLanguage[1].SetCheckAndNoNotify(gameOption.clientLanguage == GameOption.CLIENT_LANGUAGE.KOREAN);

        // Indices 9–12 are the social-update toggles; they are only saved locally, with no network
        // request in their handlers.
        onCheckBox[9].SetCheckAndNoNotify(gameOption.facebookUpdate_CupCollection);
        offCheckBox[9].SetCheckAndNoNotify(!gameOption.facebookUpdate_CupCollection);
        onCheckBox[10].SetCheckAndNoNotify(gameOption.facebookUpdate_BattleLeaguePromotion);
        offCheckBox[10].SetCheckAndNoNotify(!gameOption.facebookUpdate_BattleLeaguePromotion);
        onCheckBox[11].SetCheckAndNoNotify(gameOption.facebookUpdate_FriendlyMatch);
        offCheckBox[11].SetCheckAndNoNotify(!gameOption.facebookUpdate_FriendlyMatch);
        onCheckBox[12].SetCheckAndNoNotify(gameOption.facebookUpdate_GoodCard);
        offCheckBox[12].SetCheckAndNoNotify(!gameOption.facebookUpdate_GoodCard);

        settingTabParentObj.SetActive(false);
        gameInfoTabParentObj.SetActive(true);
    }

    /// <summary>
    /// Shows the version, player ID and linked accounts; the account rows are refreshed on every
    /// visit through SetSettingTab_LoginObjs.
    /// </summary>
    private void SelectSettingTab()
    {
        gameInfoButton.isEnabled = true;
        settingButton.isEnabled = false;
        gameInfoButtonSprite.spriteName = "Option_tab_b_off2";
        settingButtonSprite.spriteName = "Option_tab_b_on2";

        // The version number packs minor and patch into one integer: a value of 23 shows "1.2.3",
        // and 105 shows "1.10.5", because only the last digit is taken as the patch.
        int productFullVersion = (int)GameManager.clientVersion.v;
        versionLabel.text = string.Format("1.{0}.{1}", productFullVersion / 10, productFullVersion % 10);
        playerIdLabel.text = NMSession.GetInstance().GetPlayerID();

        gameInfoTabParentObj.SetActive(false);
        settingTabParentObj.SetActive(true);

        retutorialButton.isEnabled = false; // Temp

        // Run last so the login rows match the current connection state each time the tab opens.
        SetSettingTab_LoginObjs();
    }

    /// <summary>
    /// Single place that syncs the account rows with KakaoManager's connection flags; every connect
    /// and disconnect callback calls it again afterwards.
    /// </summary>
    private void SetSettingTab_LoginObjs()
    {
        // facebookkakao
        if (KakaoManager.Instance.IsConnectedToFacebook)
        {
            // When linked, the label shows the channel ID from the session; when not, it shows
            // localized system text 3058, and the login/logout buttons swap.
            kakaoLabel.text = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
            facebookLoginBtn.SetActive(false);
            facebookLogoutBtn.SetActive(true);
        }
        else
        {
            kakaoLabel.text = GameManager.Instance.GetLocalizationSystemTxt(3058);
            facebookLoginBtn.SetActive(true);
            facebookLogoutBtn.SetActive(false);
        }

        // google_plus, gamecenter
        googleORgamecenterTitle.text = GameManager.Instance.GetLocalizationSystemTxt(3059); // "google + / game center"
        
        // Same pattern as the social row above, using GooglePlus connection state and channel ID.
        if (KakaoManager.Instance.IsConnectedToGooglePlus)
        {
            googleOrgamecenterID.text = NMSession.GetInstance().GetChannelID(NMChannel.GooglePlus);
            login_googlePlusBtn.gameObject.SetActive(false);
            logout_googlePlusBtn.gameObject.SetActive(true);
        }
        else
        {
            googleOrgamecenterID.text = GameManager.Instance.GetLocalizationSystemTxt(3058);
            login_googlePlusBtn.gameObject.SetActive(true);
            logout_googlePlusBtn.gameObject.SetActive(false);
        }

        // game center 지원 안하기로 함.
        login_gamecenterBtn.gameObject.SetActive(false);
        // Both Game Center buttons are hidden in every case, so the Game Center login and logout
        // handlers below can't be reached from this row.
        logout_gamecenterBtn.gameObject.SetActive(false);
    }

    private void ClickCloseButton()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each sound toggle updates the checkbox pair, stores and saves the flag, then applies it
    /// right away as full (1.0) or zero volume.
    /// </summary>
    private void ClickOnBgSound()
    {
        onCheckBox[0].SetCheckAndNoNotify(true);
        offCheckBox[0].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.bgSound = true;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetBgVolume(1.0f);
    }

    private void ClickOffBgSound()
    {
        onCheckBox[0].SetCheckAndNoNotify(false);
        offCheckBox[0].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.bgSound = false;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetBgVolume(0.0f);
    }

    private void ClickOnEffectSound()
    {
        onCheckBox[1].SetCheckAndNoNotify(true);
        offCheckBox[1].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.effectSound = true;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetEffectVolume(1.0f);
    }

    private void ClickOffEffectSound()
    {
        onCheckBox[1].SetCheckAndNoNotify(false);
        offCheckBox[1].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.effectSound = false;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetEffectVolume(0.0f);
    }

    private void ClickOnVibration()
    {
        onCheckBox[2].SetCheckAndNoNotify(true);
        offCheckBox[2].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.vibration = true;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOffVibration()
    {
        onCheckBox[2].SetCheckAndNoNotify(false);
        offCheckBox[2].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.vibration = false;
        GameManager.Instance.gameOption.SaveOption();
    }

    /// <summary>
    /// Male and female both keep the announcer at full volume and differ only in the stored value
    /// (0 or 1); ClickGameAnnounceNo stores 2 and mutes it.
    /// </summary>
    private void ClickGameAnnounceMale()
    {
        onCheckBox[3].SetCheckAndNoNotify(true);
        offCheckBox[3].SetCheckAndNoNotify(false);
        gameAnnounceCheckBox.SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.gameAnnounce = 0;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetMentVolume(1.0f);
    }

    private void ClickGameAnnounceFemale()
    {
        onCheckBox[3].SetCheckAndNoNotify(false);
        offCheckBox[3].SetCheckAndNoNotify(true);
        gameAnnounceCheckBox.SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.gameAnnounce = 1;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetMentVolume(1.0f);
    }

    private void ClickGameAnnounceNo()
    {
        onCheckBox[3].SetCheckAndNoNotify(false);
        offCheckBox[3].SetCheckAndNoNotify(false);
        gameAnnounceCheckBox.SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.gameAnnounce = 2;
        GameManager.Instance.gameOption.SaveOption();
        SoundManager.Instance.SetMentVolume(0.0f);
    }

    /// <summary>
    /// Profile image, show mask, gift and boast toggles save locally first and then report the
    /// option state to the server; NetChangeOptionState redraws their boxes when the reply arrives.
    /// </summary>
    private void ClickOnPublicKakaoProfileImage()
    {
        onCheckBox[4].SetCheckAndNoNotify(true);
        offCheckBox[4].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.publicKakaoProfileImage = true;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOffPublicKakaoProfileImage()
    {
        onCheckBox[4].SetCheckAndNoNotify(false);
        offCheckBox[4].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.publicKakaoProfileImage = false;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOnShowMask()
    {
        onCheckBox[5].SetCheckAndNoNotify(true);
        offCheckBox[5].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.showMask = true;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOffShowMask()
    {
        onCheckBox[5].SetCheckAndNoNotify(false);
        offCheckBox[5].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.showMask = false;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    /// <summary>
    /// The boxes are flipped at once, but the stored option only changes in OnPushSetOn after the
    /// platform call reports success.
    /// </summary>
    private void ClickOnPushAlarmNotice()
    {
		onCheckBox[6].SetCheckAndNoNotify(true);
		offCheckBox[6].SetCheckAndNoNotify(false);
        // If notices are already on, no request is made and the boxes simply stay checked on.
        if (GameManager.Instance.gameOption.pushAlarmNotice)
            return;

        // The requested state goes out with OnPushSetOn as the callback; ClickOffPushAlarmNotice
        // mirrors this with false and OnPushSetOff.
        KakaoFenreto.Instance.SetUserPushNotification(OnPushSetOn, true);
    }

    private void ClickOffPushAlarmNotice()
    {
        onCheckBox[6].SetCheckAndNoNotify(false);
        offCheckBox[6].SetCheckAndNoNotify(true);
        if (!GameManager.Instance.gameOption.pushAlarmNotice)
            return;

        KakaoFenreto.Instance.SetUserPushNotification( OnPushSetOff, false );
	}

	/// <summary>
	/// On success the option is stored and saved; in every case the pair is then redrawn from the
	/// stored flag, so a failed request puts the boxes back to their earlier state.
	/// </summary>
	private void OnPushSetOn(bool bSuccess)
	{
		if( bSuccess )
		{
			onCheckBox[6].SetCheckAndNoNotify(true);
			offCheckBox[6].SetCheckAndNoNotify(false);
			GameManager.Instance.gameOption.pushAlarmNotice = true;
			GameManager.Instance.gameOption.SaveOption();
		}

		// E.g. notices stored off and the request fails: pushAlarmNotice stays false, so the off
		// box is checked again even though the user pressed on.
		if( GameManager.Instance.gameOption.pushAlarmNotice )
		{
			onCheckBox[6].SetCheckAndNoNotify(true);
			offCheckBox[6].SetCheckAndNoNotify(false);
		}
		else
		{
			onCheckBox[6].SetCheckAndNoNotify(false);
			offCheckBox[6].SetCheckAndNoNotify(true);
		}
	}

	/// <summary>
	/// Mirror of OnPushSetOn for turning notices off; a failure leaves the flag true and the on box
	/// checked.
	/// </summary>
	private void OnPushSetOff(bool bSuccess)
	{
		if(bSuccess)
		{
			onCheckBox[6].SetCheckAndNoNotify(false);
			offCheckBox[6].SetCheckAndNoNotify(true);
			GameManager.Instance.gameOption.pushAlarmNotice = false;
			GameManager.Instance.gameOption.SaveOption();
		}

		if(GameManager.Instance.gameOption.pushAlarmNotice)
		{
			onCheckBox[6].SetCheckAndNoNotify(true);
			offCheckBox[6].SetCheckAndNoNotify(false);
		}
		else
		{
			onCheckBox[6].SetCheckAndNoNotify(false);
			offCheckBox[6].SetCheckAndNoNotify(true);
		}
	}

    /// <summary>
    /// Gift and boast handlers share one guard: while myMessageBlocked is set, both the on and off
    /// buttons force the pair to off, change no stored value, send no request and open the block
    /// popup.
    /// </summary>
    private void ClickOnReceiveGiftMessage()
    {
		if( KakaoManager.Instance.myMessageBlocked )
        {
            onCheckBox[7].SetCheckAndNoNotify(false);
            offCheckBox[7].SetCheckAndNoNotify(true);
            OpenKakaoBlockPopup();
            return;
        }
            
        onCheckBox[7].SetCheckAndNoNotify(true);
        offCheckBox[7].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.pushGiftMessage = true;
        GameManager.Instance.gameOption.SaveOption();

        // Option is already saved locally; the reply only triggers a redraw of boxes 4, 7 and 8.
        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOffReceiveGiftMessage()
    {
		if( KakaoManager.Instance.myMessageBlocked )
		{
			onCheckBox[7].SetCheckAndNoNotify(false);
			offCheckBox[7].SetCheckAndNoNotify(true);
			OpenKakaoBlockPopup();
			return;
		}

        onCheckBox[7].SetCheckAndNoNotify(false);
        offCheckBox[7].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.pushGiftMessage = false;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOnPushBoastMessage()
    {
		if( KakaoManager.Instance.myMessageBlocked )
		{
			onCheckBox[8].SetCheckAndNoNotify(false);
			offCheckBox[8].SetCheckAndNoNotify(true);
			OpenKakaoBlockPopup();
			return;
		}

        onCheckBox[8].SetCheckAndNoNotify(true);
        offCheckBox[8].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.pushBoastMessage = true;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    private void ClickOffPushBoastMessage()
    {
		if( KakaoManager.Instance.myMessageBlocked )
		{
			onCheckBox[8].SetCheckAndNoNotify(false);
			offCheckBox[8].SetCheckAndNoNotify(true);
			OpenKakaoBlockPopup();
			return;
		}

        onCheckBox[8].SetCheckAndNoNotify(false);
        offCheckBox[8].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.pushBoastMessage = false;
        GameManager.Instance.gameOption.SaveOption();

        NetManager.Instance.ChangeOptionStateRequest(NetChangeOptionState);
    }

    /// <summary>
    /// Language is not applied directly: a different language opens the confirm popup and is held
    /// in tempCheckedLanguage until OK or Cancel.
    /// </summary>
    private void ClickLanguageEnglish()
    {
        // 체크박스 리셋
        ResetLanguageChechBoxes();
        // Checking the box first means it shows the picked language while the popup is open.
        checkBoxLanguage[0].SetCheckAndNoNotify(true);

        // 클라 언어 변경 : 선택한 언어하고 설정된 언어하고 다른 경우 팝업 띄우고 서버 재접속하기
        if (GameManager.Instance.gameOption.clientLanguage == GameOption.CLIENT_LANGUAGE.ENGLISH)
        {
            return;
        }

        // Reached only when English differs from the stored language; picking the stored language
        // returns before this with just the boxes updated.
        tempCheckedLanguage = GameOption.CLIENT_LANGUAGE.ENGLISH;
        popupLanguageChangePanelObj.SetActive(true);
    }

    private void ClickLanguageKorean()
    {
        // 체크박스 리셋
        ResetLanguageChechBoxes();
        checkBoxLanguage[1].SetCheckAndNoNotify(true);

        // 클라 언어 변경 : 선택한 언어하고 설정된 언어하고 다른 경우 팝업 띄우고 서버 재접속하기
        if (GameManager.Instance.gameOption.clientLanguage == GameOption.CLIENT_LANGUAGE.KOREAN)
        {
            return;
        }

        tempCheckedLanguage = GameOption.CLIENT_LANGUAGE.KOREAN;
        popupLanguageChangePanelObj.SetActive(true);
    }

    /// <summary>
    /// Social-update toggles (indices 9–12) follow the local-only pattern: update the pair, store
    /// the flag, save, with nothing sent to the server.
    /// </summary>
    private void ClickOnCupCollection()
    {
        onCheckBox[9].SetCheckAndNoNotify(true);
        offCheckBox[9].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.facebookUpdate_CupCollection = true;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOffCupCollection()
    {
        onCheckBox[9].SetCheckAndNoNotify(false);
        offCheckBox[9].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.facebookUpdate_CupCollection = false;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOnBattleLeaguePromotion()
    {
        onCheckBox[10].SetCheckAndNoNotify(true);
        offCheckBox[10].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.facebookUpdate_BattleLeaguePromotion = true;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOffBattleLeaguePromotion()
    {
        onCheckBox[10].SetCheckAndNoNotify(false);
        offCheckBox[10].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.facebookUpdate_BattleLeaguePromotion = false;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOnFriendlyMatch()
    {
        onCheckBox[11].SetCheckAndNoNotify(true);
        offCheckBox[11].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.facebookUpdate_FriendlyMatch = true;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOffFriendlyMatch()
    {
        onCheckBox[11].SetCheckAndNoNotify(false);
        offCheckBox[11].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.facebookUpdate_FriendlyMatch = false;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOnGoodCard()
    {
        onCheckBox[12].SetCheckAndNoNotify(true);
        offCheckBox[12].SetCheckAndNoNotify(false);
        GameManager.Instance.gameOption.facebookUpdate_GoodCard = true;
        GameManager.Instance.gameOption.SaveOption();
    }

    private void ClickOffGoodCard()
    {
        onCheckBox[12].SetCheckAndNoNotify(false);
        offCheckBox[12].SetCheckAndNoNotify(true);
        GameManager.Instance.gameOption.facebookUpdate_GoodCard = false;
        GameManager.Instance.gameOption.SaveOption();
    }

    /// <summary>
    /// Clears every language box so exactly one can be checked by the caller afterwards; an empty
    /// array leaves nothing to clear.
    /// </summary>
    private void ResetLanguageChechBoxes()
    {
        if (checkBoxLanguage.Length > 0)
        {
            foreach (var value in checkBoxLanguage)
            {
                value.SetCheckAndNoNotify(false);
            }
        }
    }

    /// <summary>
    /// Confirms the pending language: it is saved before GotoFirstSceneByNetworkError is called, so
    /// the stored value is already in place when that scene change runs.
    /// </summary>
    private void ClickReconnectionByChangeLanguageOK()
    {
        GameManager.Instance.gameOption.clientLanguage = tempCheckedLanguage;
        GameManager.Instance.gameOption.SaveOption();

            GameManager.Instance.GotoFirstSceneByNetworkError();
    }

    /// <summary>
    /// Restores the boxes to the stored language by reusing the click handlers; because the stored
    /// language equals the one clicked, those handlers return early after setting the boxes.
    /// </summary>
    private void ClickReconnectionByChangeLanguageCancel()
    {
        // 선택하기 이전의 값으로 체크박스 설정
        switch (GameManager.Instance.gameOption.clientLanguage)
        {
            // E.g. stored KOREAN and the user picked English then cancels: ClickLanguageKorean
            // checks box 1 and returns, since the stored language is already KOREAN.
            case GameOption.CLIENT_LANGUAGE.ENGLISH:
                {
                    ClickLanguageEnglish();
                }
                break;
            case GameOption.CLIENT_LANGUAGE.KOREAN:
                {
                    ClickLanguageKorean();
                }
                break;
            // For any other stored language, ClickLanguageEnglish checks box 0 but also sets
            // tempCheckedLanguage and shows the popup, which the two lines after the switch then
            // undo.
            default:
                {
                    ClickLanguageEnglish();
                }
                break;
        }

        // Clearing the pending value and hiding the popup last overrides anything the reused
        // handlers set.
        tempCheckedLanguage = GameOption.CLIENT_LANGUAGE.NONE;
        popupLanguageChangePanelObj.SetActive(false);
    }

    /// <summary>
    /// Bound to AnnounceDownloadBtn, which is only visible while the announcer pack is not
    /// downloaded.
    /// </summary>
    private void OnDownloadAnnounce()
    {
        mainLobby.OpenAnnounceDownloadPanel();
    }

    #region NetCallFunction
    /// <summary>
    /// Server reply to ChangeOptionStateRequest; it ignores bSuccess and resultValue and redraws
    /// pairs 4, 7 and 8 from the values the handlers already saved.
    /// </summary>
    public void NetChangeOptionState(bool bSuccess, int resultValue)
    {
        // All three pairs are redrawn whichever option triggered the request, so any of those
        // handlers can share this callback.
        if (GameManager.Instance.gameOption.publicKakaoProfileImage)
        {
            onCheckBox[4].SetCheckAndNoNotify(true);
            offCheckBox[4].SetCheckAndNoNotify(false);
        }
        else
        {
            onCheckBox[4].SetCheckAndNoNotify(false);
            offCheckBox[4].SetCheckAndNoNotify(true);
        }
        if (GameManager.Instance.gameOption.pushGiftMessage)
        {
            onCheckBox[7].SetCheckAndNoNotify(true);
            offCheckBox[7].SetCheckAndNoNotify(false);
        }
        else
        {
            onCheckBox[7].SetCheckAndNoNotify(false);
            offCheckBox[7].SetCheckAndNoNotify(true);
        }
        if (GameManager.Instance.gameOption.pushBoastMessage)
        {
            onCheckBox[8].SetCheckAndNoNotify(true);
            offCheckBox[8].SetCheckAndNoNotify(false);
        }
        else
        {
            onCheckBox[8].SetCheckAndNoNotify(false);
            offCheckBox[8].SetCheckAndNoNotify(true);
        }
    }
    #endregion

    /// <summary>
    /// Argument 1 opens the guide page; ClickFAQButton passes 0 to the same call.
    /// </summary>
    private void ClickGuideButton()
    {
        KakaoFenreto.Instance.ShowCustomerSupportPage(1);
    }

    /// <summary>
    /// Opens the replay popup with each button enabled only if its tutorial has been completed.
    /// </summary>
    private void ClickReTutorialButton()
    {
        popupTutorialPanelObj.SetActive(true);
        TutorialManager manager = TutorialManager.Instance;
        // IsCompleted gates each replay: e.g. a player who never finished the minigame tutorial
        // gets button 3 disabled.
        popupTutorialButtons[0].isEnabled = manager.IsCompleted(Tutorial.Category.INTRO);
        popupTutorialButtons[1].isEnabled = manager.IsCompleted(Tutorial.Category.BATTLE_LEAGUE);
        popupTutorialButtons[2].isEnabled = manager.IsCompleted(Tutorial.Category.SPECIAL_LEAGUE);
        popupTutorialButtons[3].isEnabled = manager.IsCompleted(Tutorial.Category.MINIGAME);
    }

    private void ClickProvisionButton()
    {
        Application.OpenURL("http://help.fenreto.com/policy/privacy_policy.asp");
    }

    private void ClickServicesButton()
    {
        Application.OpenURL("http://help.fenreto.com/policy/terms_of_service.asp");
    }

    /// <summary>
    /// Guests have no account ID to copy, so the button does nothing for them.
    /// </summary>
    private void ClickCopyKakaoButton()
    {
        if (!GameManager.Instance.bIamGuest)
        {
            KakaoFenreto.Instance.CopyKakaoIdClipboard();
        }
    }

    private void ClickFAQButton()
    {
        KakaoFenreto.Instance.ShowCustomerSupportPage(0);
    }

    /// <summary>
    /// Result arrives in ConnectToFacebook_Result; the empty string is passed through as the
    /// callback's param.
    /// </summary>
    private void ClickFacebookLoginButton()
    {
		KakaoManager.Instance.ConnectToFacebook(ConnectToFacebook_Result, string.Empty);
	}

	/// <summary>
	/// Refreshes the account rows whether or not linking worked, then asks the lobby for the social
	/// mission only when linked and the current scene is the main lobby.
	/// </summary>
	private void ConnectToFacebook_Result( string param, bool success )
	{
		SetSettingTab_LoginObjs();
		if(KakaoManager.Instance.IsConnectedToFacebook && 
			GameManager.Instance.GetCurrentGameScene() == GameManager.GameScene.MAIN_LOBBY)
			mainLobby.RequestFacebookMission( false );
	}

	private void ClickFacebookLogOutButton()
    {
        OpenFacebookLogoutPopup();
    }

    /// <summary>
    /// Unlike the social login, the rows are refreshed here only when linking succeeds; on failure
    /// the tab keeps its previous state.
    /// </summary>
    private void ClickGooglePlusLogin()
    {
        KakaoManager.Instance.ConnectToGooglePlus( (string param, bool success)=>
        {
            if(success)
                SetSettingTab_LoginObjs();
        }, string.Empty);
    }

    private void ClickGooglePlusLogout()
    {
        OpenGooglePlusLogoutPopup();
    }

    /// <summary>
    /// Same success-only refresh as the GooglePlus login; its buttons are always hidden by
    /// SetSettingTab_LoginObjs.
    /// </summary>
    private void ClickGameCenterLogin()
    {
        KakaoManager.Instance.ConnectToAppleGameCenter( (string param, bool success)=>
        {
            if(success)
                SetSettingTab_LoginObjs();
        }, string.Empty);
    }

    private void ClickGameCenterLogout()
    {
        OpenGameCenterLogoutPopup();
    }

    /// <summary>
    /// Account deletion only opens its confirm popup here; the request is sent by
    /// ClickPopupOkButton.
    /// </summary>
    private void ClickUnRegisterButton()
    {
        OpenPopup();
    }

    #region NetworkCallback
    /// <summary>
    /// Only a successful logout sends the client to the first scene; on failure the panel stays as
    /// it is.
    /// </summary>
    public void NetLogoutResult(bool bSuccess, int resultValue)
    {
        if (bSuccess)
        {
            GameManager.Instance.GotoFirstSceneByNetworkError();
        }
    }

    private void KakaoUnRegister(string param, bool success)
    {
        //Logout 처리
        GameManager.Instance.GotoFirstSceneByNetworkError();
    }
    #endregion

    #region 회원탈퇴 팝업
    /// <summary>
    /// Re-enables both buttons each time, since ClickPopupOkButton disables them while its request
    /// is pending.
    /// </summary>
    private void OpenPopup()
    {
        popupOkButton.isEnabled = true;
        popupCancelButton.isEnabled = true;
        popupPanelObj.SetActive(true);
    }

    /// <summary>
    /// Disabling both buttons stops repeated taps from sending more unregister requests while one
    /// is in flight.
    /// </summary>
    private void ClickPopupOkButton()
    {
        popupOkButton.isEnabled = false;
        popupCancelButton.isEnabled = false;
        NetManager.Instance.UnregisterRequest(NetUnregisterResult);
    }

    private void ClickPopupCancelButton()
    {
        popupPanelObj.SetActive(false);
    }

    #region NetworkCallback

    public void NetUnregisterResult(bool bSuccess, int resultValue)
    {
        
    }
    #endregion
    #endregion

    #region 페이스북 로그아웃 팝업
    /// <summary>
    /// Each unlink popup re-enables its buttons on open, because its OK handler disables them until
    /// the disconnect callback runs.
    /// </summary>
    private void OpenFacebookLogoutPopup()
    {
        popupLogoutOkButton.isEnabled = true;
        popupLogoutCancelButton.isEnabled = true;
        popupLogoutPanelObj.SetActive(true);
    }
    private void OpenGooglePlusLogoutPopup()
    {
        popupGoogleLogoutOkButton.isEnabled = true;
        popupGoogleLogoutCancelButton.isEnabled = true;
        popupGoogleLogoutPanelObj.SetActive(true);
        
    }

    private void OpenGameCenterLogoutPopup()
    {
        popupGameCenterLogoutOkButton.isEnabled = true;
        popupGameCenterLogoutCancelButton.isEnabled = true;
        popupGameCenterLogoutPanelObj.SetActive(true);
    }

    /// <summary>
    /// Buttons stay disabled until DisconnectFromFacebook_Result hides the popup.
    /// </summary>
    private void ClickLogoutPopupOkButton()
    {
        popupLogoutOkButton.isEnabled = false;
        popupLogoutCancelButton.isEnabled = false;
        KakaoManager.Instance.DisconnectFromFacebook(DisconnectFromFacebook_Result, string.Empty);

    }

	/// <summary>
	/// Runs whatever the success flag says: hides the popup, clears the stored social friends and
	/// KakaoFriends info, then redraws the account rows.
	/// </summary>
	private void DisconnectFromFacebook_Result(string param, bool success)
	{
        popupLogoutPanelObj.SetActive(false);
		GameManager.Instance.RemoveFacebookFriends();
        KakaoFriends.Instance.ResetAllInfo();
		SetSettingTab_LoginObjs();
	}

    /// <summary>
    /// The GooglePlus and Game Center unlink callbacks hide their popup and redraw the rows whether
    /// or not the disconnect succeeded.
    /// </summary>
    private void ClickGooglePlusLogoutPopupOkButton()
    {
        popupGoogleLogoutOkButton.isEnabled = false;
        popupGoogleLogoutCancelButton.isEnabled = false;
        KakaoManager.Instance.DisconnectFromGooglePlus( (string param, bool success)=>
        {
            popupGoogleLogoutPanelObj.SetActive(false);
		    SetSettingTab_LoginObjs();            
        }, string.Empty);
    }

    private void ClickGameCenterLogoutPopupOkButton()
    {
        popupGameCenterLogoutOkButton.isEnabled = false;
        popupGameCenterLogoutCancelButton.isEnabled = false;
        KakaoManager.Instance.DisconnectFromAppleGameCenter( (string param, bool success)=>
        {
            popupGameCenterLogoutPanelObj.SetActive(false);
		    SetSettingTab_LoginObjs();
        }, string.Empty);
    }

    private void ClickLogoutPopupCancelButton()
    {
        popupLogoutPanelObj.SetActive(false);
    }
    private void ClickGooglePlusLogoutPopupCancelButton()
    {
        popupGoogleLogoutPanelObj.SetActive(false);
    }

    private void ClickGameCenterLogoutPopupCancelButton()
    {
        popupGameCenterLogoutPanelObj.SetActive(false);
    }
    #endregion

    #region 카카오 차단 상태 팝업
    /// <summary>
    /// Opened by the gift and boast toggles whenever messages are blocked; only closed by its OK
    /// button.
    /// </summary>
    private void OpenKakaoBlockPopup()
    {
        popupKakaoBlockPanelObj.SetActive(true);
    }

    private void ClickKakaoBlockPopupOkButton()
    {
        popupKakaoBlockPanelObj.SetActive(false);
    }
    #endregion

    #region 튜토리얼 팝업
    /// <summary>
    /// Called first by every replay handler so the popup doesn't stay open over the replayed
    /// tutorial.
    /// </summary>
    public void CloseTutorialPopup()
    {
        popupTutorialPanelObj.SetActive(false);
    }

    /// <summary>
    /// Each replay closes the popup and the whole panel before starting, then resets the matching
    /// tutorial property to 0.
    /// </summary>
    public void OnClickTutorialSingleLeagueButton()
    {
        CloseTutorialPopup();
        ClickCloseButton();
        TutorialManager manager = TutorialManager.Instance;
        // The intro replay runs directly through TutorialManager: reset, clear receivers, then
        // start INTRO2 at arguments 1 and 0.
        manager.SetProperty(Tutorial.Category.INTRO2, 0);
        manager.ClearReceiver();
        manager.StartScene(Tutorial.Category.INTRO2, 1, 0);
    }

    /// <summary>
    /// The battle, special league and minigame replays reset their property and then enter the
    /// matching lobby flow, so a MainLobby must exist in the loaded scene.
    /// </summary>
    public void OnClickTutorialBattleLeagueButton()
    {
        CloseTutorialPopup();
        ClickCloseButton();
        TutorialManager.Instance.SetProperty(Tutorial.Category.BATTLE_LEAGUE2, 0);
        // Looked up in the scene here instead of using the mainLobby field.
        MainLobby lobby = FindObjectOfType<MainLobby>();
        lobby.ClickEnterBattleLeagueButton();
    }

    public void OnClickTutorialSpecialLeagueButton()
    {
        CloseTutorialPopup();
        ClickCloseButton();
        TutorialManager.Instance.SetProperty(Tutorial.Category.SPECIAL_LEAGUE2, 0);
        MainLobby lobby = FindObjectOfType<MainLobby>();
        lobby.DoEnterSpecialLeagueProcess();
    }

    /// <summary>
    /// Minigame replay enters through the lobby's tournament button handler.
    /// </summary>
    public void OnClickTutorialMiniGameButton()
    {
        CloseTutorialPopup();
        ClickCloseButton();
        TutorialManager.Instance.SetProperty(Tutorial.Category.MINIGAME2, 0);
        MainLobby lobby = FindObjectOfType<MainLobby>();
        lobby.ClickTournamentButton();
    }

    #endregion
}
