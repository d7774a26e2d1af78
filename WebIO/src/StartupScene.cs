/*
 * Runs the game's startup scene as a per-frame state machine driven by boolean flags. Update first
 * plays a timed 27-frame logo and then checks network reachability. After that it walks a fixed
 * chain: server info download and parsing, asset bundle download and table loading, client version
 * check, sign-in, profile and friends, game login, security certificate check, then a cascade of
 * info requests. Callbacks from the managers only set or clear flags, and Update acts on them on a
 * later pass, so the order of the if blocks in Update is the order in which steps can advance
 * within one frame. Once every wait flag is true, the main lobby is entered exactly once.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Raven;
using PacketLib;

/// <summary>
/// The public GameObject, label, sprite and button fields are assigned in the scene. Awake and the
/// Open/Click methods switch whole panels on and off to show one startup stage at a time.
/// </summary>
public class StartupScene : MonoBehaviour 
{
	/// <summary>
	/// Filled from the &lt;checkservertext&gt; section of the server info. It is the text shown by
	/// the notice popup, both when the server check flag is on and when a non-GM user is refused.
	/// </summary>
	private string configShowCheckServerText = string.Empty;
	/// <summary>
	/// Set from &lt;checkserver&gt;. When true, the client version step opens the notice popup
	/// instead of sending the version request, so startup stops there.
	/// </summary>
	private bool configShowCheckServer = false;

	#region 컴포넌트 변수

	public GameObject infoPanelObj;
	public GameObject loadingBarPanelObj;
	public GameObject kakaoLoginButtonParentObj;
	public GameObject kakaoLoginButtonObj;
	public GameObject kakaoGuestLoginButtonObj;
	public GameObject facebookButtonParent;
	public UILabel progressMessageLabel;
	public UISprite downloadGaugeSprite;
	public Collider touchScreenCollider;
	public UILabel percentNumberLabel;
	public UILabel fileNumberLabel;
	
	public GameObject cancelUnRegisterPopupPanelObj;
	public UILabel cancelUnRegisterPopupLabel;
	public UIButton cancelUnRegisterPopupCancelButton;
	public UIButton cancelUnRegisterPopupOkButton1;
	public UIButton cancelUnRegisterPopupOkButton2;
	
	public GameObject termsPanelObj;
	public UILabel termsLabel1;
	public UILabel termsLabel2;
	public GameObject checkSpriteObj1;
	public GameObject checkSpriteObj2;
	public UIButton termsOkButton;
	/// <summary>
	/// Becomes true only after both terms texts are downloaded. The terms OK button stays disabled
	/// until then, even if both check boxes are ticked.
	/// </summary>
	private bool loadCompleteTermsText = false;
	
	public GameObject noticePopupPanelObj;
	public UILabel noticePopupLabel;
	
	public GameObject appUpdatePopupPanelObj;
	public GameObject appUpdatePopupOkButtonObj;
	public GameObject appUpdatePopupCancelButtonObj;
	public UILabel appUpdatePopupLabel;
	
	public GameObject checksumFailedPanelObj;
	
	public GameObject internetReachabilityFailedPanelObj;
	public GameObject internetReachabilityRetryPanelObj;
	
	public GameObject guestWarningPopupPanelObj;
	public UILabel guestWarningPopupLabel;

	public GameObject wifiWarningPopupPanelObj;

	public Animator logoAnimator;
	
	#endregion
	
	/// <summary>
	/// Local x scale of the download gauge at 100% progress. For example, a current-file progress
	/// of 0.5 gives an x scale of 381.
	/// </summary>
	private const float DOWNLOAD_GAUGE_MAX_WIDTH = 762f;

	private bool tryDownLoadAssetBundle;
	private bool tryCheckClientVersion;
	/// <summary>
	/// Set just before the RAM size request in Start and cleared by GetTotalRamSizeResult.
	/// DownloadServerInfo spins on it, so the server info download never starts before the RAM size
	/// has been reported.
	/// </summary>
	private bool tryGetDeviceTotalRamSize;
	/// <summary>
	/// Raw RAM value parsed from the platform callback. GetTotalRamSizeResult divides it by 1024
	/// twice to get GameManager.myRamSize.
	/// </summary>
	private double devieceTotalRamSize;
	
	// 클릭 체크
	private bool screenClicked;
	
	// 게임 로직 관련
	private bool tryKakaoInit;
	/// <summary>
	/// Each try flag in this group is set by the callback of the previous step and cleared by the
	/// Update block that sends the next request. A request is therefore sent once each time its
	/// flag is raised, and a step that never succeeds leaves the chain stalled.
	/// </summary>
	private bool tryFacebookRequestMyProfile;
	private bool tryKakaoLogin;
	private bool tryKakaoSetInfoForFenreto;
	private bool tryFacebookRequestFriends;
	private bool tryNetLogin;
	private bool tryNetMyInfo;
	private bool tryNetMyFriendList;
	private bool tryNetMyNotInstallFriendList;
	private bool tryNetIngameFriendList;
	private bool tryNetIngameFriendInfo;
	private bool tryNetIngameFriendReqInfo;
	private bool tryNetIngameFriendRecvInfo;
	private bool tryNetIngameFriendRecommInfo;
	private bool tryNetBingoInfo;
	private bool tryNetMyMissionInfo;
	private bool tryNetErrorEquipInfo;
	/// <summary>
	/// Raised by NetRemoveErrorEquipInfoResult and cleared the moment the lobby is entered, so
	/// EnterToMainLobby runs once even though the gate in Update is checked every frame.
	/// </summary>
	private bool goToMainLobby;
	/// <summary>
	/// Works as a wait flag despite its name: NetMyInfoResult clears it and the event record
	/// callback sets it to the request's success value. It is one of the lobby gate conditions.
	/// </summary>
	private bool tryEventRecord = false;
	private bool tryNetAdvBanner = false;

	// 로딩 상태
	private bool waitDownloadServerInfo;
	/// <summary>
	/// True from the version-asset request until AssetBundleManager reports that download complete.
	/// Update then decides between downloading all bundles and showing the Wi-Fi warning.
	/// </summary>
	private bool waitDownloadVersionAssetBundle;
	/// <summary>
	/// True while DownloadAllAssets runs. It drives the gauge in Update, and when IsDownLoading
	/// turns false it triggers CompleteDownloadAssetBundle once.
	/// </summary>
	private bool waitDownloadAssetBundle;
	/// <summary>
	/// Each wait flag from here on is cleared just before its request and set in that request's
	/// callback. All of them must be true at once for the lobby gate in Update to pass.
	/// </summary>
	private bool waitPCIDRequest;
	private bool waitGroupBattleContinueWinCount;
	private bool waitInvitePoint;
	private bool waitPlayerLockList;
	private bool waitTransferLocalTutorialStatus;
	private bool waitLiveBattleInfo;
	private bool waitCollaboInfo;
	private bool waitMaskAndSpecialInfo;
	private bool waitMaskLevelUp;
	private bool waitPostInfo;
	private bool waitCardBookInfo;
	private bool waitDetailTacticsInfo;
	private bool waitChattingCache;
	private bool waitTimeBoxInfo;
	private bool waitAdvBanner;
	private bool waitCupModeInit;
	private bool waitScoutInfo;
	
	private bool showNetworkDisabledMessage;
	private bool showChoiceClearCachedAssetbundle;
	/// <summary>
	/// Cleared when the push-state query starts and set when KakaoFenreto.PushGetState calls back,
	/// whatever the result. It is part of the lobby gate.
	/// </summary>
	private bool receivePushState;
	/// <summary>
	/// Holds the login result code between NetLoginResult and ContinueGameLogin, across the
	/// security certificate round trip. ContinueGameLogin resets it to 0 after dispatching.
	/// </summary>
	private int netLoginResultValue;

	private string guestGUID = string.Empty;
	
	//base
	private string serverIpPort = string.Empty;

	//fenretoBI
	private float startTime = 0.0f;
	/// <summary>
	/// Display time in seconds for each of the 27 logo frames: alternating 0.066 and 0.067 for 26
	/// frames, then 0.999 for the last one.
	/// </summary>
	private float[] frameTime = new float[27] {0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.066f, 0.067f, 0.999f};
	/// <summary>
	/// Cumulative end time of each logo frame, filled by StartFenretoLogo. The first entry carries
	/// an extra 1.0 s lead-in.
	/// </summary>
	private float[] accTime = new float[27];
	public GameObject fenretoBIPanelObj;
	public UISprite fenretoBISprite;
	/// <summary>
	/// Set when the promotion view is requested. Whichever of OnOpenGameMainPopup or
	/// OnCloseGameMainPopup acts first clears it, so the notice view is shown at most once per
	/// request.
	/// </summary>
	private bool bShowGameMainPopup = false;

	/// <summary>
	/// Result code from the golden goal ranking fetch. It stays -1 until that callback arrives and
	/// does not take part in the lobby gate.
	/// </summary>
	private int goldengoalInfoCode = -1;
	private bool rankingInitialized = false;

	/// <summary>
	/// Result code from the supercup season fetch. Like goldengoalInfoCode, it stays -1 until the
	/// callback and is not waited on.
	/// </summary>
	private int supercupInfoCode = -1;
	private bool waitSupercupInfo = false;

	/// <summary>
	/// 샤구 로고 노출 여부.
	/// </summary>
	private bool bShowBI = false;

	/// <summary>
	/// NOMAL shows only the OK button, and its cancel path quits the app. COMPULSION shows OK and
	/// cancel, and cancel continues the startup. NetClientVersionResult picks COMPULSION for
	/// GMRRES_VERSION_WARNING and NOMAL for any other non-success code.
	/// </summary>
	private enum APP_UPDATE_TYPE
	{
		NOMAL = 0,
		COMPULSION
	};
	/// <summary>
	/// Stored by OpenAppUpdatePopupPanel so that ClickAppUpdatePopupCancelButton knows which
	/// behaviour applies.
	/// </summary>
	private int appUpdatePopupType = (int)APP_UPDATE_TYPE.NOMAL;
	
	/// <summary>
	/// Starts as "dev" and is overwritten by the &lt;zoneState&gt; section. It is passed to
	/// KakaoFenretoInit and FenretoLogManager, so it must be parsed before serverIpPort releases
	/// the Update step that uses it.
	/// </summary>
	private string zoneState = "dev";

	/// <summary>
	/// Holds the certificate value from OnSecurityTokenResult until the server answers in
	/// NetSecurityCertValueResult, which clears it.
	/// </summary>
	private string tempCertValue = string.Empty;
	
	// GM 만 입장
	private bool checkGM = false;
	/// <summary>
	/// Filled from the decrypted GM file, one entry per CRLF-separated line. When checkGM is set,
	/// RequestMyProfileResult lets a user through only if their user id equals one of these entries
	/// exactly.
	/// </summary>
	private List<string> gmList = new List<string>();

	/// <summary>
	/// Logo progress: 0 means not started, 1 means frames are running, 2 means the logo sound has
	/// started, and 3 means the info panel is shown. Update starts the logo only while this is 0.
	/// </summary>
	private int logoAniStatus = 0;
	/// <summary>
	/// Set by ShowInfo after 5.9 s. Until then Update returns before any network or loading logic.
	/// </summary>
	private bool completeLogoAni = false;
	public UISprite backgroundSprite;

	#region 네트워크 환경 체크 관련 변수
	/// <summary>
	/// Once set, by either the failed or the retry panel, it stays true for the rest of the scene.
	/// Update then stops before every later step, and the panel shows only once.
	/// </summary>
	private bool networkNonReachabilityDetected = false;
	/// <summary>
	/// Starts at 10000 so the first reachability check happens on the first eligible frame instead
	/// of after 3 seconds.
	/// </summary>
	private float timeAfterNetworkReachabilityCheck = 10000f;
	#endregion

	/// <summary>
	/// Creates sessions and managers, hides every panel except the logo panel, and disables the
	/// touch collider. Until the logo finishes and a later step turns something on, nothing but the
	/// logo is visible or clickable.
	/// </summary>
	private void Awake()
	{
		NMSession.CreateSession();
		NMConfiguration.SetLanguage (NMLanguage.English);
		NMConfiguration.SetZone ("real");

		GrowMobileSDK.reportOpen();

		RavenManager.Instance.CreateIAP();
		SetClientVersion.SetClienVersion();

		// Keeps the display from sleeping during the long downloads and login steps of this scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SceneManager.Instance.MakeScreenCover();
		SceneManager.Instance.MakeSceneNoticePopup();
		NetManager.Instance.InitErrorPopup();

		// Marks the STARTUP scene in GameManager before any table load or network step runs.
		GameManager.Instance.SetGameScene(GameManager.GameScene.STARTUP);
		timeAfterNetworkReachabilityCheck = 10000f;
		this.networkNonReachabilityDetected = false;

		this.termsPanelObj.SetActive(false);
		this.cancelUnRegisterPopupPanelObj.SetActive(false);
		this.noticePopupPanelObj.SetActive(false);
		this.kakaoLoginButtonParentObj.SetActive(false);
		this.infoPanelObj.SetActive(false);
		this.loadingBarPanelObj.SetActive(false);
		this.fenretoBIPanelObj.SetActive(true);
		this.facebookButtonParent.SetActive(false);
		this.logoAnimator.enabled = false;

		// Screen taps are ignored until ShowTouchScreenUI or the guest info callback enables this
		// collider again.
		touchScreenCollider.enabled = false;
		GameManager.Instance.LoadTable_StartUp();
	}

	// Use this for initialization
	void Start () 
	{
		// Scales the background so its height equals UIRoot.manualHeight and multiplies x by the
		// same factor to keep the aspect ratio. For example, a scale of (2, 1) with manualHeight
		// 720 becomes (1440, 720, 1).
		UIRoot root = GameObject.FindObjectOfType(typeof(UIRoot)) as UIRoot;
		this.backgroundSprite.gameObject.transform.localScale = new Vector3(this.backgroundSprite.gameObject.transform.localScale.x * (root.manualHeight/this.backgroundSprite.gameObject.transform.localScale.y), root.manualHeight, 1f);

		// Game options are loaded here only in asset bundle builds.
		if (Resource.useAssetBundle) 
		{
			GameManager.Instance.gameOption.LoadOption();
		}

		// The flag must be raised before the request so DownloadServerInfo waits even if the
		// callback comes late.
		tryGetDeviceTotalRamSize = true;
		KakaoFenreto.Instance.GetTotalRamSize(GetTotalRamSizeResult);

		FenretoRankingManager.Instance.SetGameCode("goley");

		// Frame 00 is shown until UpdateBI runs on the first Update and replaces it.
		this.fenretoBISprite.spriteName = "fenreto_bi_00";
	}

	/// <summary>
	/// Called from Update while logoAniStatus is 0. It builds the cumulative frame timeline from
	/// the current real time, then starts CloseBI (at 3.6 s) and ShowInfo (at 5.9 s), which end the
	/// logo and start the server info download.
	/// </summary>
	private void StartFenretoLogo()
	{
		// Only the first frame gets this 1.0 s lead-in, because the value is zeroed after the
		// first pass. For example, accTime[0] = 0 + 0.066 + 1.0 = 1.066, accTime[1] = 1.133,
		// accTime[25] = 2.729 and accTime[26] = 3.728.
		float accTimeAcc = 1.0f;
		this.startTime = Time.realtimeSinceStartup;
		
		float acc = 0f;
		for(int i = 0 ; i < 27 ; i++)
		{
			this.accTime[i] = acc + this.frameTime[i] + accTimeAcc;
			acc = this.accTime[i];
			
			accTimeAcc = 0f;
		}

		// Status 1 lets UpdateBI start the logo sound once, when the first frame boundary passes.
		logoAniStatus = 1;
		StartCoroutine(CloseBI());
		StartCoroutine(ShowInfo());
	}

	/// <summary>
	/// After 5.9 s it marks the logo as complete, shows the info panel with startup text 1 and
	/// starts the server info download. Update does nothing beyond the logo until this runs.
	/// </summary>
	private IEnumerator ShowInfo()
	{
		yield return new WaitForSeconds(5.9f);

		completeLogoAni = true;
		logoAniStatus = 3;

		this.infoPanelObj.SetActive(true);
		ChangeInfoMsgSprite(0);

		if (Resource.useAssetBundle)
		{
			StartDownloadServerInfo();
		}
		else 
		{
			StartDownloadServerInfo();
		}
	}

	/// <summary>
	/// After 3.6 s it switches to the title music, hides the logo panel and enables the logo
	/// animator. Hiding fenretoBIPanelObj is what stops Update from returning right after UpdateBI.
	/// </summary>
	private IEnumerator CloseBI()
	{
		// At 3.6 s the timeline is inside the last frame, which lasts from 2.729 to 3.728, so the
		// logo panel closes while frame 27 is showing.
		yield return new WaitForSeconds(3.6f);

		SoundManager.Instance.StopBgSound(false);
		SoundManager.Instance.PlayBgSoundForOnlyStartUp("BaseResourcesForRelease/Sound/TITLE", 3.0f, true);
		
		this.kakaoLoginButtonParentObj.SetActive(false);
		this.loadingBarPanelObj.SetActive(false);
		this.fenretoBIPanelObj.SetActive(false);
		this.facebookButtonParent.SetActive(false);

		this.logoAnimator.enabled = true;
	}
	
	/// <summary>
	/// Called every frame while the logo panel is active. It picks the sprite from the elapsed real
	/// time since StartFenretoLogo and starts the logo sound once.
	/// </summary>
	private void UpdateBI()
	{
		float currentTime = Time.realtimeSinceStartup - this.startTime;
		// The sound starts on the first frame after 1.066 s. Moving to status 2 keeps it from
		// restarting.
		if((accTime[0] <= currentTime) && (logoAniStatus == 1))
		{
			logoAniStatus = 2;
			SoundManager.Instance.StopBgSound(false);
			SoundManager.Instance.PlayBgSoundForOnlyStartUp("BaseResourcesForRelease/Sound/fenreto_bi_sound", 0.01f, false);	
		}
		
		int i = 0;
		// Frame index i+1 is shown for the first frame whose end time has not passed. For example,
		// at t = 1.1 s, accTime[0] = 1.066 has passed but accTime[1] = 1.133 has not, so
		// fenreto_bi_02 is shown; before 1.066 s, fenreto_bi_01 is shown.
		for(i = 0 ; i < 27 ; i++)
		{
			if(currentTime < accTime[i])
			{
				this.fenretoBISprite.spriteName = string.Format("fenreto_bi_{0:D2}", i + 1);
				break;
			}
		}
		
		// Past accTime[26] no entry matches and i ends at 27, so the last sprite stays.
		if(i >= 27)
		{
			this.fenretoBISprite.spriteName = "fenreto_bi_27";
		}
	}

	/// <summary>
	/// Samples reachability once every 3 s of accumulated frame time instead of every frame. A
	/// NotReachable result opens the failure panel and latches networkNonReachabilityDetected.
	/// </summary>
	private void CheckNetworkReachability()
	{
		this.timeAfterNetworkReachabilityCheck += Time.deltaTime;
		if (this.timeAfterNetworkReachabilityCheck >= 3f)
		{
			this.timeAfterNetworkReachabilityCheck = 0f;
			if (Application.internetReachability == NetworkReachability.NotReachable)
				this.ShowReachabilityFailedPanel();
		}
	}
	
	/// <summary>
	/// Opens the failure panel only on the first detection. Setting the latch afterwards makes
	/// Update stop all further steps.
	/// </summary>
	private void ShowReachabilityFailedPanel()
	{
		if (this.networkNonReachabilityDetected == false)
			this.internetReachabilityFailedPanelObj.SetActive(true);
		this.networkNonReachabilityDetected = true;
	}
	
	/// <summary>
	/// 0 means not yet checked, 1 makes Update return early, and 2 lets Update go on.
	/// CheckGoogleOBB sets it to 2 on its first call whatever the retry count.
	/// </summary>
	private int obbCheckState = 0;

	private int obbRetryCount = 0;
	private void CheckGoogleOBB()
	{
		if (obbCheckState > 0) {
			return;
		}

		if (obbRetryCount >= 10) {
			obbCheckState = 2;
			return;
		}

		obbCheckState = 2;
	}
	
	/// <summary>
	/// Runs WaitOBBRestart, which after 0.3 s resets obbCheckState to 0 and runs the check again.
	/// </summary>
	private void OBBDownloadCallback(string res) {
		Debug.Log ("OBBDownloadCallback() " + res);
		StartCoroutine (WaitOBBRestart ());
	}
	
	private IEnumerator WaitOBBRestart() {
		yield return new WaitForSeconds (0.3f);
		this.obbCheckState = 0;
		this.CheckGoogleOBB();
	}

	/// <summary>
	/// Each frame runs the logo, the reachability latch and the OBB state first; any of them can
	/// end the frame early. The remaining blocks each consume a flag and start the next
	/// asynchronous step, and the final block enters the main lobby once all wait flags are true.
	/// </summary>
	private void Update() 
	{
		// The first frame starts the logo timeline and coroutines.
		if(logoAniStatus == 0) StartFenretoLogo();

		// The existing comment applies; after CloseBI hides the panel, completeLogoAni still holds
		// everything back until ShowInfo runs.
		if(this.fenretoBIPanelObj.activeSelf)
		{
			UpdateBI();
			return; // bi가 노출된 동안은 다른 로직이 수행되면 안됨.
		}
		if (!completeLogoAni) {
			return;
		}
		// The check runs only until the first failure. After that, the second test returns every
		// frame, so the startup freezes behind the failure panel.
		if (!this.networkNonReachabilityDetected) 
			this.CheckNetworkReachability();
		if (this.networkNonReachabilityDetected)
			return;

		// The first pass runs the OBB check; later passes return only while the state is 1.
		if (this.obbCheckState == 0) {
			this.CheckGoogleOBB();
		} else  {
			if (this.obbCheckState < 2)
				return;
		}

		// Updates the gauge only while the loading bar is visible, which happens only when bundles
		// are not all cached.
		if (loadingBarPanelObj.activeSelf && waitDownloadAssetBundle)
		{
			int totalFileCount = AssetBundleManager.Instance.GetTotalDownFileCount();
			// The file number counts the file in progress, capped at the total. For example, with
			// 3 of 3 complete, it shows min(4, 3) = 3.
			int currentFileNumber = Mathf.Min(AssetBundleManager.Instance.GetCompleteDownFileCount() + 1, totalFileCount);
			
			float currentFileProgress = 0f;
			if (AssetBundleManager.Instance.GetCurrentDownFileProgress(ref currentFileProgress) == true)
			{
				Vector3 calcLocalScale = this.downloadGaugeSprite.transform.localScale;
				// The gauge keeps its last scale when no current progress is reported, but the
				// percentage label is still written from the default 0.
				calcLocalScale.x = DOWNLOAD_GAUGE_MAX_WIDTH * currentFileProgress;
				this.downloadGaugeSprite.transform.localScale = calcLocalScale;
			}
			
			SetPercentNumber ((int)(currentFileProgress * 100f));
			SetFileNumber(currentFileNumber, totalFileCount);
		}
		
		// serverIpPort is assigned at the very end of DownloadServerInfo, so a non-empty value
		// means all server settings have been applied. If the <serveraddress> section is missing,
		// it stays empty and startup waits here.
		if (waitDownloadServerInfo && serverIpPort != string.Empty)
		{
			waitDownloadServerInfo = false;
			NetManager.Instance.SetGameSvrUrl(serverIpPort);

			// OnKakaoFenretoInit raises tryDownLoadAssetBundle on success; on failure nothing
			// advances.
			KakaoFenreto.Instance.KakaoFenretoInit(OnKakaoFenretoInit, zoneState);
		}
		
		// Without asset bundles this goes straight to CompleteDownloadAssetBundle in the same
		// frame.
		if (tryDownLoadAssetBundle)
		{
			tryDownLoadAssetBundle = false;
			ChangeInfoMsgSprite(4);

			if (Resource.useAssetBundle)
			{
				KakaoFenreto.Instance.logMsg += "try DownloadVersionAsset\n";
				waitDownloadVersionAssetBundle = true;
				AssetBundleManager.Instance.startupScene = this;
				AssetBundleManager.Instance.DownloadVersionAsset();
			}
			else
			{
				CompleteDownloadAssetBundle();
			}	
		}

		// Runs once, after the version asset has arrived.
		if (waitDownloadVersionAssetBundle && AssetBundleManager.Instance.IsCompleteDownloadVersionAsset())
		{
			waitDownloadVersionAssetBundle = false;

			bool isAllCached = AssetBundleManager.Instance.IsAllCachedAssetBundles();
			// The full download starts by itself only if everything is already cached or the
			// device is on a local area network. Otherwise the Wi-Fi warning popup is shown, and
			// its OK button starts the same download.
			if (isAllCached || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				KakaoFenreto.Instance.logMsg += "try StartDownloadAllAssetBundles\n";
				StartDownloadAllAssetBundles();
				// The loading bar replaces the info panel only when something actually needs
				// downloading.
				if (!isAllCached)
				{
					this.kakaoLoginButtonParentObj.SetActive(false);
					this.infoPanelObj.SetActive(false);
					this.loadingBarPanelObj.SetActive(true);
					this.fenretoBIPanelObj.SetActive(false);
					this.facebookButtonParent.SetActive(false);
				}
			}
			else
			{
				OpenWifiWarningPopupPanel();
			}
		}
		
		// Polled every frame; the first frame with no download running finishes loading.
		if (waitDownloadAssetBundle && AssetBundleManager.Instance.IsDownLoading() == false)
		{
			waitDownloadAssetBundle = false;
			CompleteDownloadAssetBundle();	
		}
		// Raised at the end of CompleteDownloadAssetBundle. The flag is cleared before branching,
		// so the server check popup ends startup for good.
		if(this.tryCheckClientVersion)
		{
			this.tryCheckClientVersion = false;

			// The return also skips the rest of this frame's blocks.
			if(configShowCheckServer)
			{
				OpenNoticePopup();
				return;
			}
			else
			{
				KakaoFenreto.Instance.logMsg += "try ClientVersionRequest\n";
				NetManager.Instance.ClientVersionRequest(NetClientVersionResult);
			}
		}
		
		// NetClientVersionResult raises this on success, and so does the cancel button of the
		// COMPULSION update popup. KakaoInitResult takes over from here.
		if (tryKakaoInit)
		{
			this.kakaoLoginButtonParentObj.SetActive(false);
			this.infoPanelObj.SetActive(true);
			this.loadingBarPanelObj.SetActive(false);
			this.fenretoBIPanelObj.SetActive(false);
			this.facebookButtonParent.SetActive(false);

			KakaoFenreto.Instance.logMsg += "try init kakao\n";
			tryKakaoInit = false;
			KakaoManager.Instance.SignIn(KakaoInitResult);
		}
		
		// Raised by KakaoInitResult and by the terms OK button. Its callback shows the touch
		// screen UI that waits for a tap.
		if (tryKakaoSetInfoForFenreto)
		{
			KakaoFenreto.Instance.logMsg += "try KakaoSetInfoForFenreto\n";
			tryKakaoSetInfoForFenreto = false;
			KakaoManager.Instance.SetKakaoInfoForFenreto(SetKakaoInfoForFenretoResult);
		}

		// ClickScreen raises screenClicked. It is turned into a pending profile request, and the
		// return delays that request by at least one frame.
		if (screenClicked)
		{
			this.tryFacebookRequestMyProfile = true;
			screenClicked = false;
			return;
		}
		else if (tryFacebookRequestMyProfile && !KakaoManager.Instance.IsWaitingAutoSignInFacebook && !FacebookAccountUI.Instance.IsConnectingToFacebook)
		{	
			// Reached only once no automatic sign-in or account connection is in progress, so the
			// profile request does not overlap them.
			KakaoFenreto.Instance.logMsg += "try RequestMyProfile\n";
			ChangeInfoMsgSprite(3);
			tryFacebookRequestMyProfile = false;
			KakaoManager.Instance.RequestMyProfile(RequestMyProfileResult);
		}
		
		// Raised by RequestMyProfileResult for allowed users. FriendsResult retries on failure and
		// raises tryNetLogin on success.
		if (tryFacebookRequestFriends)
		{
			KakaoFenreto.Instance.logMsg += "try RequestFriends\n";
			tryFacebookRequestFriends = false;
			KakaoManager.Instance.RequestFriends(FriendsResult);
		}
		
		// Login leads to NetLoginResult and the security certificate round trip before
		// ContinueGameLogin picks the next step.
		if (tryNetLogin)
		{
			KakaoFenreto.Instance.logMsg += "try NetLogin\n";
			ChangeInfoMsgSprite(2);
			tryNetLogin = false;
			NetManager.Instance.LoginRequest(NetLoginResult);
		}
		
		// Raised by ContinueGameLogin for existing users and by OK button 2 of the
		// cancel-unregister popup. Its callback starts the friend chain and the parallel info
		// requests.
		if (tryNetMyInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetMyInfo\n";
			tryNetMyInfo = false;
			NetManager.Instance.MyTeamInfoRequest(NetMyInfoResult);
		}

		if (tryNetAdvBanner)
		{
			KakaoFenreto.Instance.logMsg += "try tryNetAdvBanner\n";
			tryNetAdvBanner = false;
			NetManager.Instance.AdvBanner_Request((bool success, int resValue) => { if (success) tryNetAdvBanner = true; });
		}


		// This is the start of a strictly serial chain: friends, not-installed friends, in-game
		// friend list, in-game friends, received requests, sent requests, recommendations, bingo,
		// and missions. Each callback raises the next flag only on success, so one failure stops
		// the chain and the lobby gate never opens.
		if (tryNetMyFriendList)
		{
			KakaoFenreto.Instance.logMsg += "try NetMyFriendList\n";
			tryNetMyFriendList = false;
			// The lists are cleared before each request so a repeated run does not add duplicates.
			GameManager.Instance.myFriendMap.Clear();
			GameManager.Instance.myFriendList.Clear();
			NetManager.Instance.FriendInfoRequest(delegate(bool succ, int resV) { if (succ && resV == (int)NetManager.GMR_RESULT.GMRRES_SUCCESS) tryNetMyNotInstallFriendList = true;});
		}
		
		if (tryNetMyNotInstallFriendList)
		{
			KakaoFenreto.Instance.logMsg += "try NetMyNotInstallFriendList\n";
			tryNetMyNotInstallFriendList = false;
			GameManager.Instance.myNotInstallGameFriendList.Clear();
			GameManager.Instance.myNotInstallGameFriendMap.Clear();
			NetManager.Instance.NotJoinFriendInfoRequest(delegate(bool succ, int resV) { if (succ && resV == (int)NetManager.GMR_RESULT.GMRRES_SUCCESS) tryNetIngameFriendList = true;});
		}
		
		if (tryNetIngameFriendList)
		{
			KakaoFenreto.Instance.logMsg += "try NetIngameFriendList\n";
			tryNetIngameFriendList = false;
			GameManager.Instance.myIngameFriendList.Clear();
			GameManager.Instance.myIngameFriendReqList.Clear();
			GameManager.Instance.myIngameFriendRecvList.Clear();
			GameManager.Instance.myIngameFriendRecommendList.Clear();
			GameManager.Instance.myIngameFriendSearchList.Clear();
			// The list request is sent with argument 0; the sub-list requests that follow are sent
			// separately.
			NetManager.Instance.InGameFriendInfoRequest(delegate(bool s, int r) { if (s) tryNetIngameFriendInfo = s;}, 0);
		}
		
		if (tryNetIngameFriendInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetIngameFriendInfo\n";
			tryNetIngameFriendInfo = false;
			NetManager.Instance.InGameFriendInfoRequest_InGameFriend(delegate(bool s, int r) { if (s) tryNetIngameFriendRecvInfo = s;});
		}
		
		if (tryNetIngameFriendRecvInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetIngameFriendRecvInfo\n";
			tryNetIngameFriendRecvInfo = false;
			NetManager.Instance.InGameFriendInfoRequest_InGameFriendRecv(delegate(bool s, int r) { if (s) tryNetIngameFriendReqInfo = s;});
		}
		
		if (tryNetIngameFriendReqInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetIngameFriendReqInfo\n";
			tryNetIngameFriendReqInfo = false;
			NetManager.Instance.InGameFriendInfoRequest_InGameFriendReq(delegate(bool s, int r) { if (s) tryNetIngameFriendRecommInfo = s;});
		}
		
		if (tryNetIngameFriendRecommInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetIngameFriendRecommInfo\n";
			tryNetIngameFriendRecommInfo = false;
			NetManager.Instance.InGameFriendInfoRequest_InGameFriendRecomm(delegate(bool s, int r) { if (s) tryNetBingoInfo = s;});
		}
		
		// Clearing tryNetMyMissionInfo first means the mission step runs only from this bingo
		// callback, and only when it reports success.
		if (tryNetBingoInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetBingoInfo\n";
			this.tryNetMyMissionInfo = false;
			tryNetBingoInfo = false;
			
			GameManager.Instance.bingoSlotMap.Clear();
			GameManager.Instance.bingoStatusMap.Clear();

			NetManager.Instance.FetchBingoInfoRequest(delegate(bool succ, int resV) { this.tryNetMyMissionInfo = succ; });
		}
		
		// Besides the mission request, this block sets waitLiveBattleInfo directly and requests
		// the chatting cache, whose callback sets its flag whatever the result.
		if (tryNetMyMissionInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetMyMissionInfo\n";
			tryNetMyMissionInfo = false;
			NetManager.Instance.MissionInfoRequest(delegate(bool succ, int resV) 
			{
				if (succ)
				{
					// A successful mission response starts the equipment check and the follow-up
					// requests whose flags the lobby gate waits on.
					tryNetErrorEquipInfo = true;
					waitGroupBattleContinueWinCount = false;
					NetManager.Instance.GroupBattleContinueWinInfoRequest(delegate(bool succ_groupBattle, int resV_groupBattle) 
					{
						waitGroupBattleContinueWinCount = succ_groupBattle;
					}, false);
					GameManager.Instance.CheckNationClubPlayerInfo();
					GameManager.Instance.myNationClubInfoStart = true;

					// The collabo score is requested only during the collabo event; otherwise its
					// wait flag is satisfied at once.
					if(GameManager.Instance.collaboMonsterEvent)
					{
						waitCollaboInfo = false;
						NetManager.Instance.MonsterCollaboScoreRequest(delegate(bool success, int value){
							if (success) {
								waitCollaboInfo = true;
							}
						});
					}
					else
					{
						waitCollaboInfo = true;
					}
				}
			});
			waitLiveBattleInfo = true;
			waitChattingCache = false;
			NetManager.Instance.RegisterChattingCacheRequest(delegate(bool succ, int resV) {
				waitChattingCache = true;
			});
		}
		
		// Checks the equipped items and ends in NetRemoveErrorEquipInfoResult, which raises
		// goToMainLobby.
		if (tryNetErrorEquipInfo)
		{
			KakaoFenreto.Instance.logMsg += "try NetErrorEquipInfo\n";
			tryNetErrorEquipInfo = false;
			SendMyBaseEquipInfo();
		}

		// Every condition must hold in the same frame, including no pending mission result.
		// goToMainLobby is cleared inside, so the lobby is entered once.
		if (goToMainLobby
		    && receivePushState 
			&& waitPCIDRequest
		    && waitInvitePoint
		    && waitPlayerLockList
			&& tryEventRecord
		    && waitTransferLocalTutorialStatus
		    && waitCollaboInfo
		    && waitGroupBattleContinueWinCount
		    && waitMaskAndSpecialInfo
		    && waitMaskLevelUp
			&& waitPostInfo
			&& waitCardBookInfo
			&& waitDetailTacticsInfo
			&& waitLiveBattleInfo
			&& waitChattingCache
		    && !MissionManager.Instance.IsWaitServerResult()
			&& waitCupModeInit
			&& waitScoutInfo
			&& waitTimeBoxInfo
			&& waitAdvBanner
		   )
		{
			KakaoFenreto.Instance.logMsg += "try goToMainLobby\n";
			goToMainLobby = false;
			GameManager.Instance.EnterToMainLobby();
		}
	}
	
	#region 네트워크 콜백
	/// <summary>
	/// Waits for the RAM size, downloads the version-specific server info text, and optionally
	/// downloads and decrypts the GM list. It then copies each tagged section into GameManager,
	/// managers or fields, and assigns serverIpPort last, which lets Update continue.
	/// </summary>
	private IEnumerator DownloadServerInfo()
	{
		// Yields one frame at a time until GetTotalRamSizeResult clears the flag.
		while (tryGetDeviceTotalRamSize)
		{
			yield return 0;
		}
		
		KakaoFenreto.Instance.logMsg += "DownloadServerInfo\n";
		string cdnServer = "https://legacy.cdn.example/chagugb/Real/Android/ServerInfo/";

		// The base address is adjusted by two Replace calls before any file name is appended.
		cdnServer = cdnServer.Replace("legacy.cdn", "game.cdn");
		cdnServer = cdnServer.Replace("/chagugb/", "/goley/");

		// The file name includes the client version, so each client version reads its own server
		// info file.
		string downInfoUrl = cdnServer + string.Format("serverinfo_{0}.txt", GameManager.clientVersion.v);
		WWW www = null;
		
		// This loop runs once. A failure ends the whole coroutine with the reachability panel,
		// leaving serverIpPort empty so Update never moves on.
		for (;;)
		{
			// Every request URL gets the string from AssetBundleManager.GetRandomUrlString
			// appended.
			www = new WWW(downInfoUrl + AssetBundleManager.GetRandomUrlString());
			while (!www.isDone)
			{
				if (www.error != null)
					break;
				if (Application.internetReachability == NetworkReachability.NotReachable)
					break;
				yield return 0;
			}
			// The wait loop can exit early on an error or lost connectivity, so isDone is checked
			// again to tell completion from an abort.
			if (www.error != null || !www.isDone || Application.internetReachability == NetworkReachability.NotReachable)
			{
				KakaoFenreto.Instance.logMsg += "Err : " + www.error + "\n";
				Debug.Log("neterror. " + www.error + " " + (Application.internetReachability == NetworkReachability.NotReachable ? "IUnreachable" : "IReachable"));
				ShowReachabilityFailedPanel();
				yield break;
			}
			break;
		}
		// The response is decoded as UTF-8 before the tag search.
		string downText = Encoding.UTF8.GetString(www.bytes);
		
		int findIndex1 = 0;
		int findIndex2 = 0;
		string sTxt = string.Empty;
		string eTxt = string.Empty;
		
		// These key and IV bytes are used only to decrypt the GM list below.
		byte[] key = Encoding.Default.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
		byte[] iv = Encoding.Default.GetBytes("IV_PLACEHOLDER16");
		
		// Each setting is read the same way: the text between the first "<tag>" and the first
		// "</tag>". For example, "<checkgm>1</checkgm>" gives "1", which means true. A missing tag
		// leaves the current value unchanged.
		sTxt = "<checkgm>";
		eTxt = "</checkgm>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			this.checkGM = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
			
		// In GM mode, access is limited to listed user ids. A user who is not listed gets the
		// notice popup in RequestMyProfileResult, and guest login is refused.
		if (this.checkGM)
		{
			downInfoUrl = cdnServer + "serverinfo_gm.dat";
			WWW gmWWW = null;
			
			// Unlike the main file, a failed GM list download is retried after one frame, as often
			// as needed.
			for (;;)
			{
				gmWWW = new WWW(downInfoUrl + AssetBundleManager.GetRandomUrlString());
				while (!gmWWW.isDone)
				{
					if (gmWWW.error != null)
						break;
					if (Application.internetReachability == NetworkReachability.NotReachable)
						break;
					yield return 0;
				}
				if (gmWWW.error != null || !gmWWW.isDone || Application.internetReachability == NetworkReachability.NotReachable)
				{
					KakaoFenreto.Instance.logMsg += "DownloadServerInfo - Error2\n";
					Debug.Log("neterrorgm. " + gmWWW.error + " " + (Application.internetReachability == NetworkReachability.NotReachable ? "IUnreachable" : "IReachable"));
					gmWWW = null;
					yield return 0;
					continue;
				}
				break;
			}
			
			// The downloaded text is decrypted with PacketLib.Crypt using the key and IV above.
			string getString = Encoding.UTF8.GetString(gmWWW.bytes);
			string convertString = PacketLib.Crypt.Decrypt (getString, key, iv);
			
			// Splits the decrypted text on CRLF. For example, "a\r\nb" gives "a" and then "b",
			// with the last piece taken when no further CRLF is found. A trailing CRLF adds an
			// empty entry.
			int currentIndex = 0;
			while (true)
			{
				findIndex1 = convertString.IndexOf("\r\n", currentIndex);
				if (findIndex1 >= 0)
					this.gmList.Add(convertString.Substring(currentIndex, findIndex1 - currentIndex));
				else
					this.gmList.Add(convertString.Substring(currentIndex));
				// When no CRLF was found, this value is never used, because the loop breaks right
				// after.
				currentIndex = findIndex1 + 2;
				if (findIndex1 < 0)
					break;
			}
		}
		
		bool bDataTypeHigh = true; // A_AssetBundle 은 High로 올리므로 고정시킨다. 또한 A_ 이므로 패치 받아온 값함 무시한다.
		
		if(bDataTypeHigh)
		{
			sTxt = "<patchaddresshigh>";
			eTxt = "</patchaddresshigh>";
			findIndex1 = downText.IndexOf(sTxt);
			findIndex2 = downText.IndexOf(eTxt);
			if (findIndex1 >= 0 && findIndex2 >= 0)
			{
				// The patch base URL comes from the high-quality section; because bDataTypeHigh is
				// fixed, the low-quality branch below never runs.
				AssetBundleManager.Instance.baseURL = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
			}
		}
		else
		{
			sTxt = "<patchaddresslow>";
			eTxt = "</patchaddresslow>";
			findIndex1 = downText.IndexOf(sTxt);
			findIndex2 = downText.IndexOf(eTxt);
			if (findIndex1 >= 0 && findIndex2 >= 0)
			{
				AssetBundleManager.Instance.baseURL = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
			}
		}
		
		// shop : 샵 노출여부 설정
		sTxt = "<shop>";
		eTxt = "</shop>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// Feature switches use the same rule: only the exact text "1" enables them, and any
			// other content disables them.
			GameManager.Instance.configShowShop = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// vip : VIP 노출 여부 설정
		sTxt = "<vip>";
		eTxt = "</vip>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowVip = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// gift : 선물기능 사용 여부 설정
		sTxt = "<gift>";
		eTxt = "</gift>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowGift = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// social : 소셜 노출 여부 설정
		sTxt = "<social>";
		eTxt = "</social>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowSocial = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// invite : 초대하기 노출 여부 설정
		sTxt = "<invite>";
		eTxt = "</invite>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowInvite = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// coupon : 쿠폰 등록 노출 여부 설정
		sTxt = "<coupon>";
		eTxt = "</coupon>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowCoupon = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// invitereward : 초대하기 보상 노출 여부 설정
		sTxt = "<invitereward>";
		eTxt = "</invitereward>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowInviteReward = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// popup : 팝업 노출 여부 설정
		sTxt = "<popup>";
		eTxt = "</popup>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowPopup = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// boast : 우편함 포스트 노출 여부 설정
		sTxt = "<boast>";
		eTxt = "</boast>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowBoast = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// tutorial : 튜토리얼 설정
		sTxt = "<tutorial>";
		eTxt = "</tutorial>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowTutorial = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}
		
		// answer : 소셜 기본 대답 설정
		sTxt = "<answer>";
		eTxt = "</answer>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// int.TryParse overwrites getValue even when it fails, so the starting value only
			// matters as a declaration. An unparsable value keeps the existing
			// configSocialAnswerType.
			int getValue = 1;
			if (int.TryParse(downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length), out getValue))
			{
				GameManager.Instance.configSocialAnswerType = getValue;
			}
		}
		
		// zoneState : 존 이름 여부 설정
		sTxt = "<zoneState>";
		eTxt = "</zoneState>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// zoneState is read later by KakaoFenretoInit (through Update) and by
			// FenretoLogManager.SetZoneState below.
			this.zoneState = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		// Show 랭킹 페이지
		sTxt = "<ranking>";
		eTxt = "</ranking>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// The ranking manager gets the raw text of this section as its zone.
			FenretoRankingManager.Instance.SetZoneState(downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length));
		}
		
		// 서버 체크
		sTxt = "<checkserver>";
		eTxt = "</checkserver>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// Read in Update at the client version step; when it is "1", the notice popup ends
			// startup.
			this.configShowCheckServer = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}

		sTxt = "<checkservertext>";
		eTxt = "</checkservertext>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// The text shown by OpenNoticePopup. If the section is missing, the field keeps its
			// initial value.
			this.configShowCheckServerText = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		// 씬에 따른 팝업 설정
		sTxt = "<scenepopupscenename>";
		eTxt = "</scenepopupscenename>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.sceneNoticePopupOpenSceneName = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}

		// 씬에 따른 팝업 설정
		sTxt = "<scenepopuptext1>";
		eTxt = "</scenepopuptext1>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.sceneNoticePopupText1 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		// 씬에 따른 팝업 설정
		sTxt = "<scenepopuptext2>";
		eTxt = "</scenepopuptext2>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.sceneNoticePopupText2 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		// 씬에 따른 팝업 설정
		sTxt = "<scenepopupurl>";
		eTxt = "</scenepopupurl>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.sceneNoticePopupUrl = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}

		// 씬에 따른 팝업 설정
		sTxt = "<scenepopuptype>";
		eTxt = "</scenepopuptype>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			int getValue = 0;
			if (int.TryParse(downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length), out getValue))
			{
				GameManager.Instance.sceneNoticePopupOpenType = getValue;
			}
		}

		// 씬에 따른 팝업 설정
		sTxt = "<scenepopupdaycount>";
		eTxt = "</scenepopupdaycount>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			int getValue = 0;
			if (int.TryParse(downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length), out getValue))
			{
				GameManager.Instance.sceneNoticePopupOpenDayCount = getValue;
			}
		}
		
		// 채팅 서버 주소
		sTxt = "<chattingserveraddress>";
		eTxt = "</chattingserveraddress>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			// The section holds bracketed "host:port" pairs, for example
			// "[hostA:5000][hostB:5001]", which become ("hostA", "5000") and ("hostB", "5001").
			// The server list is cleared first, so only the pairs from this file remain.
			string chatText = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
			int startIndex = 0;
			int findIndex3 = 0;
			string mTxt = ":";
			ChattingManager.Instance.serverList.Clear();
			// Each pass searches from startIndex for "[", ":" and "]". The loop ends as soon as
			// any of them is not found.
			while (true)
			{
				sTxt = "[";
				eTxt = "]";
				findIndex1 = chatText.IndexOf(sTxt, startIndex);
				findIndex2 = chatText.IndexOf(mTxt, startIndex);
				findIndex3 = chatText.IndexOf(eTxt, startIndex);
				
				// Moves past the current "]". When "]" is missing, the condition below is false
				// and the loop breaks.
				startIndex = findIndex3 + 1;
				
				// All three markers must be present for a pair to be added.
				if (findIndex1 >= 0 && findIndex2 >= 0 && findIndex3 >= 0)
				{
					string getIp = chatText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
					string getPort = chatText.Substring(findIndex2 + mTxt.Length, findIndex3 - findIndex2 - mTxt.Length);
					ChattingManager.Instance.serverList.Add(new KeyValuePair<string, string>(getIp, getPort));
				}
				else
				{
					break;
				}
			}
		}
		
		// 그룹전 노출 여부 설정
		sTxt = "<groupbattle>";
		eTxt = "</groupbattle>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowGroupBattle = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}

		sTxt = "<specialgame>";
		eTxt = "</specialgame>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.configShowSpecialGame = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length) == "1";
		}

		// 컬래버 정보 초기화
		GameManager.Instance.collaboList.Clear();
			
		// 광고 메달 sprite
		sTxt = "<ad_sign1>";
		eTxt = "</ad_sign1>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.signSpriteName1 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		sTxt = "<ad_sign2>";
		eTxt = "</ad_sign2>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.signSpriteName2 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		sTxt = "<ad_sign3>";
		eTxt = "</ad_sign3>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.signSpriteName3 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}
		
		sTxt = "<ad_sign4>";
		eTxt = "</ad_sign4>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			GameManager.Instance.signSpriteName4 = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}

		// 팀 파워별 강화그룹 설정 - 서버에서 기본값이 ban 레벨로 설정되어 있음. 각 parts, level에 따른 팀파워를 ban 포맷으로 받아서 체크해서 사용하도록 한다.
		sTxt = "<team_group_num>";
		eTxt = "</team_group_num>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		
		// When the group count section is missing, the count stays 0, teampowerGroups is not
		// replaced, and both loops below are skipped.
		int	nGroupNum = 0;
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			string strGroupNum = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
			// An unparsable count gives 0 and so an empty array.
			int.TryParse(strGroupNum, out nGroupNum);
			GameManager.Instance.teampowerGroups = new int[nGroupNum];
		}
		
		// Reads "<team_group_i>" for i from 0 to count-1. Missing or unparsable entries leave 0 in
		// that slot.
		for(int i = 0; i < nGroupNum; i++)
		{
			sTxt = "<team_group_" + i + ">";		//동/서/남/북
			eTxt = "</team_group_" + i + ">";
			findIndex1 = downText.IndexOf(sTxt);
			findIndex2 = downText.IndexOf(eTxt);
			
			if (findIndex1 >= 0 && findIndex2 >= 0)
			{
				string strGroupStartPower = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
				int nGroupStartPower = 0;
				int.TryParse(strGroupStartPower, out nGroupStartPower);
				GameManager.Instance.teampowerGroups[i] = nGroupStartPower;
			}
		}
		
		// Forces the starting powers upward from left to right. Each entry lower than the previous
		// one becomes the previous one plus 1; for example, [100, 50, 300] becomes [100, 101,
		// 300].
		for(int i = 0; i < nGroupNum - 1; i++)
		{
			if (GameManager.Instance.teampowerGroups[i] > GameManager.Instance.teampowerGroups[i+1])
			{
				GameManager.Instance.teampowerGroups[i+1] = GameManager.Instance.teampowerGroups[i] + 1;
			}
		}
		
		//20150520_LoggingBQ_NM_ZoneState
		FenretoLogManager.Instance.SetZoneState(zoneState);
		
		// The scene notice popup is opened after its scene name, texts, URL, type and day count
		// have been parsed above.
		SceneManager.Instance.OpenSceneNoticePopup();
		
		// This is parsed last on purpose: a non-empty serverIpPort is what Update waits for before
		// using everything set above.
		sTxt = "<serveraddress>";
		eTxt = "</serveraddress>";
		findIndex1 = downText.IndexOf(sTxt);
		findIndex2 = downText.IndexOf(eTxt);
		if (findIndex1 >= 0 && findIndex2 >= 0)
		{
			serverIpPort = downText.Substring(findIndex1 + sTxt.Length, findIndex2 - findIndex1 - sTxt.Length);
		}

		KakaoFenreto.Instance.logMsg += "serverIpPort : " + serverIpPort + "\n";
	}
	
	// 기초 장비 문제 되었을때 해결하기 위한 코드들
	private void SendMyBaseEquipInfo()
	{
		// Reads the current deck and equipment codes from GameManager and logs them. Shoes or a
		// uniform that equal the default code, or that the player does not own, are reset to 0. If
		// anything was reset, the team stats are sent to the server; otherwise the result callback
		// is called directly with success, so both paths continue to the lobby the same way.
		int formationIndex = GameManager.Instance.myManagerDeckFormationIndex.v;
		int mySetDeckIndex = GameManager.Instance.mySetDeckIndex.v;
		int myManagerSetDeckIndex = GameManager.Instance.myManagerSetDeckIndex.v;
		int myShoesCode = GameManager.Instance.myShoesDeckCode.v;
		int myUniformCode = GameManager.Instance.myUniformDeckCode.v;
		int maskCode = GameManager.Instance.myMaskDeckCode.v;		//20150402_MaskUpgrade
		
		string log = "*WebReqChangeTeamStat*" + "\r\n";
		log = log + "m_nFormation : " + formationIndex + "\r\n";
		log = log + "m_nSetDeck : " + mySetDeckIndex + "\r\n";
		log = log + "m_nManagerSetDeck : " + myManagerSetDeckIndex + "\r\n";
		log = log + "m_nShoesCode  : " + myShoesCode + "\r\n";
		log = log + "m_nUniformCode  : " + myUniformCode + "\r\n";
		log = log + "m_nMaskCode  : " + maskCode + "\r\n";
		Debug.Log(log);

		// Becomes true when at least one slot was reset and the server needs the corrected
		// equipment.
		bool bIsErrorEquip = false;
		
		// This amounts to: the shoe code equals the default, or the item is not owned.
		if (myShoesCode == GameManager.Instance.myDefaultShoesDeckCode.v || (myShoesCode != GameManager.Instance.myDefaultShoesDeckCode.v && !GameManager.Instance.IsExistItem(myShoesCode)))
		{
			myShoesCode = 0;
			bIsErrorEquip = true;	// 에러있었다고 체크
		}

		// 모델명을 기준으로 가져오기를 사용하므로 dfaultCode가 0이다.
		if (myUniformCode != 0)
		{
			// The uniform is checked only when a uniform code is set; a code of 0 is left alone.
			if (myUniformCode == GameManager.Instance.myDefaultUniformDeckCode.v || (myUniformCode != GameManager.Instance.myDefaultUniformDeckCode.v && !GameManager.Instance.IsExistItem(myUniformCode)))
			{
				myUniformCode = 0;
				bIsErrorEquip = true;	// 에러있었다고 체크
			}
		}
		
		// 마스크는 기본 코드가 원래 0이다.
		if (bIsErrorEquip)
		{
			// The mask code is sent unchanged; the two zeros and the null are passed as given.
			NetManager.Instance.ChangeTeamStatRequest(NetRemoveErrorEquipInfoResult, formationIndex, mySetDeckIndex, myManagerSetDeckIndex, myShoesCode, myUniformCode, maskCode, 0, 0, null);
		}
		else
		{
			// Calling the result handler directly keeps one path into the lobby whether or not the
			// server was asked.
			NetRemoveErrorEquipInfoResult(true, (int)NetManager.GMR_RESULT.GMRRES_SUCCESS);
		}
	}
	#endregion

	/// <summary>
	/// Same as StartDownloadServerInfo, without any network state check of its own.
	/// </summary>
	private void CheckNetworkStateAndStartDownloadServerInfo()
	{
		StartDownloadServerInfo();
	}

	/// <summary>
	/// waitDownloadServerInfo must be true before the coroutine assigns serverIpPort, otherwise
	/// Update would not move on.
	/// </summary>
	private void StartDownloadServerInfo()
	{
		showNetworkDisabledMessage = false;
		waitDownloadServerInfo = true;
		StartCoroutine(DownloadServerInfo());
	}

	/// <summary>
	/// Public counterpart of ShowReachabilityFailedPanel: it shows the retry panel instead and also
	/// stops further startup steps.
	/// </summary>
	public void ShowReachabilityRetryPanel()
	{
		if (this.networkNonReachabilityDetected == false)
			this.internetReachabilityRetryPanelObj.SetActive(true);
		this.networkNonReachabilityDetected = true;
	}

	/// <summary>
	/// The flag must be set before the download starts so that Update tracks the gauge and detects
	/// the end.
	/// </summary>
	private void StartDownloadAllAssetBundles()
	{
		waitDownloadAssetBundle = true;
		AssetBundleManager.Instance.DownloadAllAssets();
	}
	
	/// <summary>
	/// In asset bundle builds, it checks the data checksums, loads the tables, avatars and texture
	/// data, then asks for the client version check. A checksum failure shows its panel and stops
	/// here. A table load exception is shown in the progress label with its stack trace, but
	/// startup still continues.
	/// </summary>
	private void CompleteDownloadAssetBundle()
	{
		Debug.LogWarning("CompleteDownloadAssetBundle CompleteDownloadAssetBundle CompleteDownloadAssetBundle CompleteDownloadAssetBundle CompleteDownloadAssetBundle");
		if (Resource.useAssetBundle)
		{
			// On a checksum mismatch nothing below runs, so tryCheckClientVersion is never raised
			// and startup waits on the checksum panel.
			if (AssetBundleManager.Instance.CheckDataMD5() == false)
			{
				OpenChecksumFailedPanel();
				return;
			}
			try
			{
				GameManager.Instance.PreLoadTables();
			}
			catch ( Exception e )
			{
				this.infoPanelObj.SetActive(true);
				progressMessageLabel.text =  "PreLoadTables() 실패:" + e.StackTrace;
				
			}
			
			try
			{
				GameManager.Instance.LoadTables();
			}
			catch ( Exception e )
			{
				this.infoPanelObj.SetActive(true);
				progressMessageLabel.text =  "LoadTables() 실패:" + e.StackTrace;
				
			}
			
			GameManager.Instance.LoadAvatarManager();
			AssetBundleManager.Instance.UnloadAssetBundleForInitList();

			UITextureManager.Instance.InitTextureData();
		}
		
		SceneManager.Instance.MakeMissionCompleteNotificationPopup();
		
		// Picked up by Update on a later pass to send the client version request.
		tryCheckClientVersion = true;
	}
	
	#region 네트워크 콜백
	/// <summary>
	/// A failed sign-in is retried at once, with no limit or delay.
	/// </summary>
	public void KakaoInitResult(string param, bool success)
	{
		if (success)
		{
			tryKakaoSetInfoForFenreto = true;
		}
		else
		{
			KakaoManager.Instance.SignIn(KakaoInitResult);
		}
	}
	
	/// <summary>
	/// On success it applies the GM rule: with checkGM, the user id must appear in gmList; without
	/// it, every user is allowed. Allowed users move on to the friends request. On failure the
	/// terms panel and login buttons are shown instead, and the terms OK button later raises
	/// tryKakaoSetInfoForFenreto.
	/// </summary>
	public void RequestMyProfileResult(string param, bool success)
	{
		if (success)
		{
			bool isGM = false;
			// The comparison is an exact string match against each decrypted line.
			if (this.checkGM)
			{
				for (int i = 0; i < this.gmList.Count; i++)
				{
					if (this.gmList[i] == KakaoManager.Instance.myUserId)
					{
						isGM = true;
						break;
					}
				}
			}
			else
			{
				isGM = true;
			}
				
			// A user who is not allowed sees the notice popup, and the chain stops here.
			if (!isGM)
			{
				OpenNoticePopup();
				
				return; // END.
			}
			
			tryFacebookRequestFriends = true;
			FenretoRankingManager.Instance.SetChannelUserId(KakaoManager.Instance.myUserId);
			GameManager.Instance.bIamGuest = false;
		}
		else
		{
			// The login buttons stay visible behind the terms panel.
			OpenTermsPanel();
			this.kakaoLoginButtonParentObj.SetActive(true);
			this.infoPanelObj.SetActive(false);
			this.loadingBarPanelObj.SetActive(false);
			this.fenretoBIPanelObj.SetActive(false);
			this.facebookButtonParent.SetActive(false);
		}
	}

	/// <summary>
	/// Success shows the touch screen. Failure leaves startup waiting with no retry.
	/// </summary>
	public void SetKakaoInfoForFenretoResult(string param, bool success)
	{
		if (success)
		{
			ShowTouchScreenUI();
		}
	}

	/// <summary>
	/// Used by guest login: it only enables the tap collider, without the promotion popup.
	/// </summary>
	public void SetKakaoInfoForFenretoResultForGuest(string param, bool success)
	{
		if (success)
		{
			touchScreenCollider.enabled = true;
		}
	}
	
	/// <summary>
	/// Failure retries at once, with no limit.
	/// </summary>
	public void FriendsResult(string param, bool success)
	{
		if (success)
		{
			tryNetLogin = true;
		}
		else
		{
			KakaoManager.Instance.RequestFriends(FriendsResult);
		}
	}

	/// <summary>
	/// Shows the info panel with the account buttons and enables the tap collider. Non-guests also
	/// get the promotion view when the popup setting is on.
	/// </summary>
	private void ShowTouchScreenUI()
	{
		this.kakaoLoginButtonParentObj.SetActive(false);
		this.infoPanelObj.SetActive(true);
		this.loadingBarPanelObj.SetActive(false);
		this.fenretoBIPanelObj.SetActive(false);
		this.facebookButtonParent.SetActive(true);
		FacebookAccountUI.Instance.RefreshAccountUI();
		ChangeInfoMsgSprite(1);
		
		
		// 공지사항 팝업 노출
		if (GameManager.Instance.configShowPopup && !GameManager.Instance.bIamGuest)
		{
			// Set before the view opens so that its open and close callbacks can tell this request
			// apart.
			bShowGameMainPopup = true;
			KakaoFenreto.Instance.ShowPromotionView_Main(OnOpenGameMainPopup, OnCloseGameMainPopup);
		}
		
		// The tap that continues startup goes through ClickScreen.
		touchScreenCollider.enabled = true;
	}

	/// <summary>
	/// Acts only if the promotion view failed to open. It then falls back to the notice view and
	/// clears the flag so the close callback does nothing more.
	/// </summary>
	public void OnOpenGameMainPopup(bool bSuccess)
	{
		if (!bSuccess && GameManager.Instance.configShowPopup && !GameManager.Instance.bIamGuest && bShowGameMainPopup)
		{
			bShowGameMainPopup = false;
			touchScreenCollider.enabled = true;

			// 플랫폼 공지사항
			KakaoFenreto.Instance.ShowNoticeView();
		}
	}
	
	/// <summary>
	/// Shows the notice view once the promotion view closes, unless the open callback already
	/// handled it.
	/// </summary>
	public void OnCloseGameMainPopup()
	{
		if (GameManager.Instance.configShowPopup && !GameManager.Instance.bIamGuest && bShowGameMainPopup)
		{
			bShowGameMainPopup = false;
			touchScreenCollider.enabled = true;

			// 플랫폼 공지사항
			KakaoFenreto.Instance.ShowNoticeView();
		}
	}

	/// <summary>
	/// Refused in GM mode. Otherwise it marks the user as a guest, requests the account info with
	/// the guest callback, and shows the guest warning popup.
	/// </summary>
	public void ClickGuestLogin()
	{
		if (checkGM)
		{
			OpenNoticePopup();
			return;
		}
		this.kakaoLoginButtonParentObj.SetActive(false);
		this.infoPanelObj.SetActive(true);
		this.loadingBarPanelObj.SetActive(false);
		this.fenretoBIPanelObj.SetActive(false);
		this.facebookButtonParent.SetActive(true);
		ChangeInfoMsgSprite(1);
		
		// Must be set before ShowTouchScreenUI could run, because it suppresses the promotion
		// popup for guests.
		GameManager.Instance.bIamGuest = true;
		KakaoManager.Instance.SetKakaoInfoForFenreto(SetKakaoInfoForFenretoResultForGuest);

		// *** 게스트 유저 안내 ***
		OpenGuestWarningPopup();
	}
	
	/// <summary>
	/// Failure leaves startup waiting with no retry.
	/// </summary>
	public void OnKakaoFenretoInit(bool bSuccess)
	{
		if (bSuccess)
		{
			tryDownLoadAssetBundle = true;
		}
	}

	/// <summary>
	/// Transport failure does nothing. A success code continues to sign-in. A version warning
	/// offers an optional update. Any other code offers an update whose cancel quits.
	/// </summary>
	public void NetClientVersionResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			if (resultValue == (int)NetManager.GMR_RESULT.GMRRES_SUCCESS)
			{
				tryKakaoInit = true;
			}
			else if (resultValue == (int)NetManager.GMR_RESULT.GMRRES_VERSION_WARNING)
			{
				OpenAppUpdatePopupPanel((int)APP_UPDATE_TYPE.COMPULSION);
			}
			else
			{
				OpenAppUpdatePopupPanel((int)APP_UPDATE_TYPE.NOMAL);
			}
		}
	}

	/// <summary>
	/// Keeps the login result code and asks for a security certificate value. ContinueGameLogin is
	/// reached only after the server accepts the certificate.
	/// </summary>
	public void NetLoginResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			KakaoFenreto.Instance.logMsg += "GetSecurityCertValue\n";
			KakaoFenreto.Instance.logMsg += "resultValue : " + resultValue.ToString() + "\n";
			
			// Read by ContinueGameLogin after the certificate round trip.
			netLoginResultValue = resultValue;
			
			Debug.Log("ServerToken received");

			// Fixed to true, so the ContinueGameLogin branch here is never taken.
			bool useSecurityCert = true;
			if (useSecurityCert)
			{
				KakaoFenreto.Instance.NmssMid_GetSecurityCertValue(GameManager.Instance.tempSecurityToken, OnSecurityTokenResult);
			}
			else
			{
				ContinueGameLogin();
			}	
		}
	}

	/// <summary>
	/// On success it sends the certificate value to the server; on failure it reports app
	/// tampering, and login does not continue.
	/// </summary>
	public void OnSecurityTokenResult(bool bSuccess, string certValue)
	{
		if (bSuccess)
		{
			KakaoFenreto.Instance.logMsg += "OnSecurityTokenResult\n";
			Debug.Log("ReceivedCertValue");
			// The temporary token is cleared once it has been exchanged for a certificate value.
			GameManager.Instance.tempSecurityToken = string.Empty;
			tempCertValue = certValue;
			
			NetManager.Instance.SecurityCertRequest(NetSecurityCertValueResult, certValue);
		}
		else
		{
			// 20150521_LoggingBQ_DetectAppFalsification 
			KakaoFenreto.Instance.NmssMid_SendDetectAppFalsification();
		}
	}

	/// <summary>
	/// Only a result value of 1 continues the login; any other value reports tampering and login
	/// stops.
	/// </summary>
	public void NetSecurityCertValueResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			KakaoFenreto.Instance.logMsg += "NetSecurityCertValueResult : " + resultValue.ToString() + "\n";
			
			tempCertValue = string.Empty;
			// 20150521_LoggingBQ_DetectAppFalsification
			if (resultValue == 1)
			{
				ContinueGameLogin();
			}
			else
			{
				KakaoFenreto.Instance.NmssMid_SendDetectAppFalsification();
			}
		}
	}
	
	/// <summary>
	/// Dispatches on the stored login code. Cancel-unregister shows a popup, success continues to
	/// team info, and new users are sent to the TeamCreate scene with teamCreateStartScene true or
	/// false. Other codes do nothing. The stored code is reset afterwards.
	/// </summary>
	public void ContinueGameLogin()
	{
		// 셧다운 정책으로 미성년자 계정 탈퇴 처리.
		if (netLoginResultValue == (int) NetManager.GMR_RESULT.GMRRES_OK_FOR_CANCEL_UNREGISTER)
		{
			OpenCancelUnRegisterPopup1();
		}
		// 정상 처리
		else if (netLoginResultValue == (int) NetManager.GMR_RESULT.GMRRES_SUCCESS)
		{
			tryNetMyInfo = true; //일반적으로 쓰러간다.
		}
		// 신규 가입기본 유저
		else if (netLoginResultValue == (int) NetManager.GMR_RESULT.GMRRES_OK_FOR_NEW_USER)
		{
			GameManager.Instance.isNewUser = true;
			GameManager.Instance.teamCreateStartScene = true;
			GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_CREATE);
			SceneManager.Instance.LoadLevel("TeamCreate");
		}
		// 신규 가입 프리미엄 유저
		else if (netLoginResultValue == (int) NetManager.GMR_RESULT.GMRRES_OK_FOR_NEW_USER_PREMIUM)
		{
			GameManager.Instance.isNewUser = true;
			GameManager.Instance.teamCreateStartScene = false;
			GameManager.Instance.SetGameScene(GameManager.GameScene.TEAM_CREATE);
			SceneManager.Instance.LoadLevel("TeamCreate");
		}
		// Reset so a later call cannot act on an old login result.
		netLoginResultValue = 0;
	}
	
	/// <summary>
	/// On success it starts the serial friend chain and fires the parallel info requests. Each wait
	/// flag is cleared right before its request. Some callbacks set their flag only on success
	/// (invite points, card locks, event record, mask info, card book, tactics, post box), so a
	/// failure there keeps the lobby gate closed. Cup mode, scout, time box and ad banner set their
	/// flag whatever the result.
	/// </summary>
	public void NetMyInfoResult(bool bSuccess, int resultValue)
	{
		if (!bSuccess)
		{
			return;	
		}

		// Picked up by Update on a later pass, independently of the requests below.
		tryNetMyFriendList = true;
		GameManager.Instance.gameOption.CheckChangeOption();

		// 초대 보상 가능 횟수
		waitInvitePoint = false;
		// The invite point flag takes the callback's success value.
		NetManager.Instance.InvitePointRequest(delegate(bool succ, int resV) { waitInvitePoint = succ;} );

		// 카드 잠금 목록
		waitPlayerLockList = false;
		NetManager.Instance.LoadPlayerCardLockRequest(delegate(bool succ, int resV) { waitPlayerLockList = succ;} );

		// 누적 출석 이벤트 리스트
		tryEventRecord = false;
		NetManager.Instance.AllEventRecordRequest(delegate(bool succ, int resV) { tryEventRecord = succ; });

		// 튜토리얼 상태(log, received 결과를 서버로 전송한 뒤 본게임에 진입해야 함 + 현재 localtutorial이 없다면 그냥 통과되도록 함)
		waitTransferLocalTutorialStatus = false;
		TutorialManager.Instance.StartSendStatus(
			() => { waitTransferLocalTutorialStatus = true;});

		//해당 유저의 pcid 가져오기
		waitPCIDRequest = false;
		// Its flag is set from the outer bSuccess, which is already known to be true here.
		NetManager.Instance.PCIDRequest(delegate (bool succ, int resV) { 
			if (bSuccess) 
			{
				waitPCIDRequest = true;
				//20150520_LoggingBQ_NM_PCInfo
				FenretoLogManager.Instance.Login();
			}
		});
		
		//월드 랭킹 정보
		RankingManager.Instance.FetchGoldengoalGlobalRankingInfo(delegate(bool success, int code, string message) {
			// Ranking result codes are stored but are not lobby gate conditions.
			goldengoalInfoCode = code;
		});
		
		//서포터 컵
		RankingManager.Instance.FetchSupercupSeasonInfo(delegate(bool success, int code, string message) {
		
            supercupInfoCode = code;
		
		});
		
		//마스크 & 스패셜 리그 정보		//20150402_1d
		waitMaskAndSpecialInfo = false;
		// Both mask flags become true only when the special mode info succeeds.
		NetManager.Instance.SpecialModeInfoRequest(delegate(bool succ, int resV) {
			if (succ)
			{
				waitMaskAndSpecialInfo = true;
				// waitMaskLevelUp is set before CheckMaskLevelup runs, so the gate does not wait
				// on the level-up callback.
				waitMaskLevelUp = true;
				GameManager.Instance.CheckMaskLevelup(delegate(bool b) {
					waitMaskLevelUp = true;
				});
			}
		});

		// 카드인생 도감 정보
		waitCardBookInfo = false;
		// Takes the callback's success value; a failed request keeps the gate closed.
		NetManager.Instance.CardBookOwnershipListRequest(delegate(bool succ, int resV) { waitCardBookInfo = succ; });

		// 컵모드 정보
		waitCupModeInit = false;
		// Set in the callback whatever the result, so only a missing callback keeps the gate
		// closed.
		NetManager.Instance.CupModeInfo(delegate (bool succ, int resV)
		{
			waitCupModeInit = true;
		});
		
		// 스카우트 정보
		waitScoutInfo = false;
		NetManager.Instance.ScoutInfo(delegate (bool succ, int resV)
		                              {
			waitScoutInfo = true;
		});
		
		// 선수길들이기 전술 조합 정보
		waitDetailTacticsInfo = false;
		NetManager.Instance.DetailTacticsLoadRequest(delegate(bool succ, int resV) { waitDetailTacticsInfo = succ; });

		// The post box is loaded only when GameManager.comeBackInActivityCheckPost is set;
		// otherwise its wait flag is satisfied at once.
		if (GameManager.Instance.comeBackInActivityCheckPost)
		{
			waitPostInfo = false;
			NetManager.Instance.LoadPostBoxRequest(delegate(bool succ, int resV)
			                                       {
				if (succ)
				{
					waitPostInfo = true;
					GameManager.Instance.UpdateComeBackUserPostInfo();
				}
			});
		}
		else
		{
			// Set directly so the gate does not wait on a request that was never sent.
			waitPostInfo = true;
		}

		waitTimeBoxInfo = false;
		NetManager.Instance.TimeBoxInfo_Request(delegate(bool succ, int resV)
		                                       {
			waitTimeBoxInfo = true;
		});

		waitAdvBanner = false;
		NetManager.Instance.AdvBanner_Request((bool succ, int resV) =>
		{
			waitAdvBanner = true;
		});
	}
	
	private void NetCupModeInfoResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
			waitCupModeInit = true;
	}
	
	// 에러 체크 후 문제가 있었다면 기초장비로 다시 변경
	public void NetRemoveErrorEquipInfoResult(bool bSuccess, int resultValue)
	{
		// Success raises the lobby flag and requests the push state, whose callback stores the
		// push setting and releases receivePushState. A failed team stat change leaves the lobby
		// gate closed.
		if (bSuccess)
		{
			// Still held back by every wait flag in the gate, including receivePushState, which is
			// cleared on the next line.
			goToMainLobby = true;
			receivePushState = false;
			
			KakaoFenreto.Instance.PushGetState(delegate(bool succ) {
				receivePushState = true;
				GameManager.Instance.gameOption.pushAlarmNotice = succ;
			});

			// When the server info turns tutorials off, all tutorials are marked as skipped before
			// entering the lobby.
			if (GameManager.Instance.configShowTutorial == false)
				TutorialManager.Instance.SkipAllTutorial();
		}
	}
	#endregion
	
	/// <summary>
	/// Disables the collider first so a second tap cannot start a second profile request.
	/// screenClicked then hands control to Update.
	/// </summary>
	private void ClickScreen()
	{
			SceneManager.Instance.OpenBaseLoadingPanel();
			touchScreenCollider.enabled = false;
			screenClicked = true;
			this.kakaoLoginButtonParentObj.SetActive(false);
			this.infoPanelObj.SetActive(true);
			this.loadingBarPanelObj.SetActive(false);
			this.fenretoBIPanelObj.SetActive(false);
			this.facebookButtonParent.SetActive(false);
	}
	
	/// <summary>
	/// Sets the progress label from the startup texts: types 0 to 4 use text ids 1 to 5. Any other
	/// value leaves the label unchanged.
	/// </summary>
	private void ChangeInfoMsgSprite(int spriteType)
	{
		switch(spriteType)
		{
		case 0:
			progressMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(1);
			break;
		case 1:
			progressMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(2);	
			break;
		case 2:
			progressMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(3);
			break;
		case 3:
			progressMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(4);
			break;
		case 4:
			progressMessageLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(5);
			break;
		}
	}
	
	/// <summary>
	/// Shows the percentage without a "%" sign; for example, a progress of 0.42 shows "42".
	/// </summary>
	private void SetPercentNumber(int number)
	{
		percentNumberLabel.text = number.ToString();
	}
	
	/// <summary>
	/// For example, 3 of 10 shows "(3/10)".
	/// </summary>
	private void SetFileNumber(int curNumber, int maxNumber)
	{
		fileNumberLabel.text = "(" + curNumber + "/" + maxNumber + ")";
	}
	
	#region UICollider에 부착시킬 함수
	/// <summary>
	/// First cancel-unregister popup: it shows cancel and OK 1 with startup text 6. The font is
	/// applied only if the resource loads.
	/// </summary>
	private void OpenCancelUnRegisterPopup1()
	{
		cancelUnRegisterPopupCancelButton.gameObject.SetActive(true);
		cancelUnRegisterPopupOkButton1.gameObject.SetActive(true);
		cancelUnRegisterPopupOkButton2.gameObject.SetActive(false);

		GameObject fontObj = Resource.Load<GameObject>("Font/NotoSansKR-Bold21");
		if (fontObj != null)
		{
			cancelUnRegisterPopupLabel.font = fontObj.GetComponent<UIFont>();
		}
		cancelUnRegisterPopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(6);
		cancelUnRegisterPopupPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Second stage: only OK 2, with startup text 7.
	/// </summary>
	private void OpenCancelUnRegisterPopup2()
	{
		cancelUnRegisterPopupCancelButton.gameObject.SetActive(false);
		cancelUnRegisterPopupOkButton1.gameObject.SetActive(false);
		cancelUnRegisterPopupOkButton2.gameObject.SetActive(true);
		cancelUnRegisterPopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(7);
		cancelUnRegisterPopupPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Switches to the second popup and keeps OK 2 disabled until NetCancelUnRegisterResult reports
	/// success, so startup cannot continue before the server confirms.
	/// </summary>
	private void ClickUnRegisterPopupOkButton1()
	{
		OpenCancelUnRegisterPopup2();
		cancelUnRegisterPopupOkButton2.isEnabled = false;
		NetManager.Instance.CancelUnRegisterRequest(NetCancelUnRegisterResult);			
	}
	
	/// <summary>
	/// Continues the normal login path by requesting team info.
	/// </summary>
	private void ClickUnRegisterPopupOkButton2()
	{
		cancelUnRegisterPopupPanelObj.SetActive(false);
		tryNetMyInfo = true;
	}

	/// <summary>
	/// Completes the unregistration and returns to the first scene.
	/// </summary>
	private void ClickUnRegisterPopupCancelButton()
	{
		cancelUnRegisterPopupPanelObj.SetActive(false);
		KakaoManager.Instance.Unregister(null, string.Empty);
		GameManager.Instance.GotoFirstSceneByNetworkError();	
	}

	/// <summary>
	/// Failure leaves OK 2 disabled, so the user cannot continue from this popup.
	/// </summary>
	public void NetCancelUnRegisterResult(bool bSuccess, int resultValue)
	{
		if (bSuccess)
		{
			cancelUnRegisterPopupOkButton2.isEnabled = true;

			//20150520_LoggingBQ_NM_BillingWithdrawer
			FenretoLogManager.Instance.WithdrawalCancel();
		}
	}
	
	private void OpenTermsPanel()
	{
		// 로그인 기본 개인정보 공개 수정 BEGIN
		this.loadCompleteTermsText = false;
		// Sets the font, fills both labels with startup text 8 as a placeholder, clears both check
		// marks and disables OK until the real texts arrive.
		GameObject fontObj = Resource.Load<GameObject>("Font/NotoSansKR-Bold21");
		if (fontObj != null)
		{
			UIFont uiFont = fontObj.GetComponent<UIFont>();
			this.termsLabel1.font = uiFont;
			this.termsLabel2.font = uiFont;
		}
		this.termsLabel1.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(8);
		this.termsLabel2.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(8);
		this.checkSpriteObj1.gameObject.SetActive(false);
		this.checkSpriteObj2.gameObject.SetActive(false);
		this.termsPanelObj.SetActive(true);
		// OK stays disabled until GetTermsText finishes and both boxes are checked.
		this.termsOkButton.isEnabled = false;
		StartCoroutine(GetTermsText());
		// 로그인 기본 개인정보 공개 수정 END
	}

	// 로그인 기본 개인정보 공개 BEGIN
	private IEnumerator GetTermsText()
	{
		// Downloads the two terms pages one after the other, retrying each on error with no limit.
		// Each page is converted from HTML to text before display.
		WWW www = null;
		for(;;)
		{
			www = new WWW("http://static.example/mobile/help/html/policy02_2_kakao.html" + AssetBundleManager.GetRandomUrlString());
			while (!www.isDone)
			{
				if (www.error != null)
					break;
				yield return 0;
			}
			// A failed request is dropped and a new one starts on the next pass.
			if (www.error != null || !www.isDone)
			{
				www = null;
				continue;
			}
			break;
		}
		HtmlToText convertText = new HtmlToText();
		this.termsLabel1.text = convertText.Convert(www.text);

		for(;;)
		{
			www = new WWW("http://static.example/mobile/help/html/policy_kakao.html" + AssetBundleManager.GetRandomUrlString());
			while (!www.isDone)
			{
				if (www.error != null)
					break;
				yield return 0;
			}
			if (www.error != null || !www.isDone)
			{
				www = null;
				continue;
			}
			break;
		}
		this.termsLabel2.text = convertText.Convert(www.text);
		www = null;
		
		// Boxes ticked while the texts were loading are honoured here, so OK turns on as soon as
		// loading completes.
		if (this.checkSpriteObj1.activeSelf && this.checkSpriteObj2.activeSelf)
		{
			this.termsOkButton.isEnabled = true;
		}
		else
		{
			this.termsOkButton.isEnabled = false;
		}
		this.loadCompleteTermsText = true;
	}
	// 로그인 기본 개인정보 공개 END

	private void ClickTermsCheckButton1()
	{
		// Toggles the check mark. OK is enabled only when the texts are loaded and both boxes are
		// ticked; ClickTermsCheckButton2 follows the same rule.
		this.checkSpriteObj1.SetActive(! this.checkSpriteObj1.activeSelf);
		
		if (this.loadCompleteTermsText && this.checkSpriteObj1.activeSelf && this.checkSpriteObj2.activeSelf)
		{
			this.termsOkButton.isEnabled = true;
		}
		else
		{
			this.termsOkButton.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Same rule as the first check button, for the second box.
	/// </summary>
	private void ClickTermsCheckButton2()
	{
		this.checkSpriteObj2.SetActive(! this.checkSpriteObj2.activeSelf);

		if (this.loadCompleteTermsText && this.checkSpriteObj1.activeSelf && this.checkSpriteObj2.activeSelf)
		{
			this.termsOkButton.isEnabled = true;
		}
		else
		{
			this.termsOkButton.isEnabled = false;
		}
	}
	
	/// <summary>
	/// Closes the terms panel and continues with the account info step.
	/// </summary>
	private void ClickTermsOkButton()
	{
		this.termsPanelObj.SetActive(false);
		tryKakaoSetInfoForFenreto = true;
	}

	/// <summary>
	/// NOMAL centres a single OK button. COMPULSION moves OK 80 units to the right to make room for
	/// the cancel button. Each type uses its own startup text.
	/// </summary>
	private void OpenAppUpdatePopupPanel(int appUpdateType)
	{
		GameObject fontObj = Resource.Load<GameObject>("Font/NotoSansKR-Bold21");
		if (fontObj != null)
		{
			this.appUpdatePopupLabel.font = fontObj.GetComponent<UIFont>();
		}
		if (appUpdateType == (int)APP_UPDATE_TYPE.NOMAL)
		{
			this.appUpdatePopupOkButtonObj.transform.localPosition = Vector3.zero;
			this.appUpdatePopupOkButtonObj.SetActive(true);
			this.appUpdatePopupCancelButtonObj.SetActive(false);
			this.appUpdatePopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(9);
		}
		else if (appUpdateType == (int)APP_UPDATE_TYPE.COMPULSION)
		{
			this.appUpdatePopupOkButtonObj.transform.localPosition = new Vector3(80, 0, 0);
			this.appUpdatePopupOkButtonObj.SetActive(true);
			this.appUpdatePopupCancelButtonObj.SetActive(true);
			this.appUpdatePopupLabel.text = GameManager.Instance.GetLocalizationSystemTxt_StartUp(10);
		}
		
		// Stored so the cancel button can tell the two types apart.
		this.appUpdatePopupType = appUpdateType;
		this.appUpdatePopupPanelObj.SetActive(true);
	}

	/// <summary>
	/// Opens the app's store page; startup does not continue from here.
	/// </summary>
	private void ClickAppUpdatePopupOkButton()
	{
		Application.OpenURL("market://details?id=com.example.goley");
	}

	/// <summary>
	/// NOMAL quits the app. COMPULSION closes the popup and continues with sign-in.
	/// </summary>
	private void ClickAppUpdatePopupCancelButton()
	{
		if (this.appUpdatePopupType == (int)APP_UPDATE_TYPE.NOMAL)
		{
			Application.Quit();
		}
		else if (this.appUpdatePopupType == (int)APP_UPDATE_TYPE.COMPULSION)
		{
			tryKakaoInit = true;
			this.appUpdatePopupPanelObj.SetActive(false);
		}
	}

	/// <summary>
	/// Startup stays here, because the client version step is never raised after a checksum
	/// failure.
	/// </summary>
	private void OpenChecksumFailedPanel()
	{
		this.checksumFailedPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Returns to the first scene through the network error path.
	/// </summary>
	private void ClickWarningPopupOkButton()
	{
		GameManager.Instance.GotoFirstSceneByNetworkError();
	}
	
	/// <summary>
	/// Shows the server check text without setting the font.
	/// </summary>
	private void OpenNotGMPopup()
	{
		this.noticePopupLabel.text = this.configShowCheckServerText;
		this.noticePopupPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Shows the text from &lt;checkservertext&gt;. Its OK button kills the app.
	/// </summary>
	private void OpenNoticePopup()
	{
		GameObject fontObj = Resource.Load<GameObject>("Font/NotoSansKR-Bold21");
		if (fontObj != null)
		{
			this.noticePopupLabel.font = fontObj.GetComponent<UIFont>();
		}
		
		this.noticePopupLabel.text = this.configShowCheckServerText;
		
		this.noticePopupPanelObj.SetActive(true);
	}
	
	/// <summary>
	/// Closes the app.
	/// </summary>
	private void ClickNoticePopupOkButton()
	{
		KakaoFenreto.Instance.KillApp();
	}

	/// <summary>
	/// The popup's text is not changed here; only the font is set when the resource loads.
	/// </summary>
	private void OpenGuestWarningPopup()
	{
		GameObject fontObj = Resource.Load<GameObject>("Font/NotoSansKR-Bold21");
		if (fontObj != null)
		{
			this.guestWarningPopupLabel.font = fontObj.GetComponent<UIFont>();
		}
		
		this.guestWarningPopupPanelObj.SetActive(true);
	}
	
	private void ClickGuestWarningPopupOkButton()
	{
		this.guestWarningPopupPanelObj.SetActive(false);
	}
	#endregion

	#region global call back
	/// <summary>
	/// Clears the wait flag before parsing, so DownloadServerInfo goes on even if the value cannot
	/// be parsed, in which case the size becomes 0.
	/// </summary>
	public void GetTotalRamSizeResult(string ramSize)
	{
		tryGetDeviceTotalRamSize = false;
		double.TryParse(ramSize, out devieceTotalRamSize);
		// Divides by 1024 twice and truncates; for example, "3145728" becomes 3.
		GameManager.Instance.myRamSize = (int)(devieceTotalRamSize / 1024d / 1024d);
		UITextureManager.TextureMemoryHint(GameManager.Instance.myRamSize);
	}
	#endregion

	#region 와이파이 접속 경고
	/// <summary>
	/// Shown when bundles need downloading on a network other than a local area network. Startup
	/// waits until OK is pressed.
	/// </summary>
	private void OpenWifiWarningPopupPanel()
	{
		this.wifiWarningPopupPanelObj.SetActive(true);
	}

	/// <summary>
	/// Starts the same full download that Update starts directly on a local area network, and
	/// switches to the loading bar.
	/// </summary>
	private void ClickWifiWarningPopupOkButton()
	{
		this.wifiWarningPopupPanelObj.SetActive(false);
		StartDownloadAllAssetBundles();
		this.kakaoLoginButtonParentObj.SetActive(false);
		this.infoPanelObj.SetActive(false);
		this.loadingBarPanelObj.SetActive(true);
		this.fenretoBIPanelObj.SetActive(false);
		this.facebookButtonParent.SetActive(false);
	}

	/// <summary>
	/// Shows the platform's exit popup.
	/// </summary>
	private void QuitGame()
	{
		// 종료 팝업을 노출시킵니다.
		KakaoFenreto.Instance.ShowMarblePop_Webview_ExitPopup();
	}
	#endregion
}
