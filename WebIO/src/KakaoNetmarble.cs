/*
 * Bridges the game to the native Android activity and to the platform SDK's session, channel,
 * UI-view, push and Facebook calls, and hands each outcome to KakaoManager, GameManager,
 * MissionManager or a caller-supplied delegate. Calls to Java go out through the activity fetched
 * in Awake. Answers come back into the public on…/…_Callback methods as strings whose first
 * character 's' means success and whose text from index 2 is the payload. Each kind of request
 * keeps one pending delegate field that is overwritten by the next request and cleared once
 * answered, so overlapping requests of the same kind only notify the latest caller. SDK view
 * callbacks are converted into the same "s,…"/"f,…" strings so both paths share one handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using DraveLio3;
using DraveLio3.Billing;
using DraveLio3.Notification;
using DraveLio3.Util;
using KakaoNetmarble = KakaoFenreto;

/// <summary>
/// The alias declared above makes KakaoNetmarble and KakaoFenreto the same type, so both names are
/// used for it throughout.
/// </summary>
public class KakaoFenreto : MonoBehaviour
{
	public delegate void KakaoNermarbleInitDelegate( bool bSuccess );
	public delegate void PushLoginDelegate( bool bSuccess );
	public delegate void PushGetStateDelegate( bool bSuccess );
	public delegate void PushSetStateDelegate( bool bSuccess );
	public delegate void SecurityDelegate( bool bSuccess, string certValue );	
	public delegate void CouponDelegate( bool bSuccess );
	public delegate void ReviewDelegate( bool bSuccess );
	public delegate void NetmarblePopupOpenDelegate( bool bSuccess );
	public delegate void NetmarblePopupCloseDelegate( );
	public delegate void TotalRamSizeDelegate( string ramSize );
	
	/// <summary>
	/// Backing field for Instance. It is filled lazily from the scene or by creating a new manager
	/// object.
	/// </summary>
	private static KakaoNetmarble _Instance = null;
  	public AndroidJavaObject activity;
    
	public bool showLog = true;
    
    String KAKAO_CLIENT_ID = string.Empty;
    String KAKAO_CLIENT_SECRET = string.Empty;
    
	public string logMsg = string.Empty;
		
	/// <summary>
	/// Counts successful init responses. Once it reaches initSuccessNeedCount, later init calls
	/// answer true at once without calling Java again.
	/// </summary>
	int initSuccessCount = 0;
	private int initSuccessNeedCount = 1;
	public KakaoNetmarble.CouponDelegate couponDel;
	public KakaoNetmarble.ReviewDelegate reviewDel;
	public KakaoNetmarble.SecurityDelegate securityDel;
	public KakaoNetmarble.KakaoNermarbleInitDelegate initDel;	
	public KakaoNetmarble.NetmarblePopupOpenDelegate popupOpenDel;
	public KakaoNetmarble.NetmarblePopupCloseDelegate popupCloseDel;			
	public KakaoNetmarble.PushLoginDelegate pushLoginDel;
	public KakaoNetmarble.PushGetStateDelegate pushGetStateDel;
	public KakaoNetmarble.PushSetStateDelegate pushSetStateDel;
    public KakaoNetmarble.TotalRamSizeDelegate totalRamSizeDel;
	
	/// <summary>
	/// Loaded when the component is created. ShowChannelSelectionPopup instantiates it; the second
	/// popup prefab is loaded lazily instead.
	/// </summary>
	GameObject prefab_ChannelSelectionPopup = 
		Resource.Load<GameObject>("Prefabs/DraveLioDK/P_ChannelConnectionModified");
		
	GameObject prefab_ChannelSelectionPopup2;
	
	bool checkGameCenterConnected;	
	bool IsRunningCheckGameCenterConnected;
	
	/// <summary>
	/// Cached after the first successful search in ShowMarblePop_Webview_ExitPopup, so the
	/// hierarchy is walked only until it is found.
	/// </summary>
	QuitGamePopup quitGamePopup;
		
	/// <summary>
	/// Set by the REWARDED view state and read when the review view closes; reset at the start of
	/// each review request.
	/// </summary>
	bool reviewRewarded;
	
	/// <summary>
	/// Holds whether the coupon view reported REWARDED before CLOSED; reset at the start of each
	/// coupon request.
	/// </summary>
	bool inputResult;
	
	public string leaderboardId = "CgkIp5m-s9AbEAIQAQ";

	void Awake()
	{
		// Keeps this bridge alive across scene loads so pending delegates and the activity
		// reference survive.
		DontDestroyOnLoad( this );
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// Every later activity.Call depends on this reference, so bridge methods must not run
		// before Awake.
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public static KakaoNetmarble Instance
    {
        get
        {
            // Prefers an existing component in the scene. A new GameObject is created only if none
            // exists, which then runs Awake and fetches the activity.
            if( _Instance == null )
            {
                _Instance = FindObjectOfType( typeof( KakaoNetmarble ) ) as KakaoNetmarble;
                if( _Instance == null )
                {
                    _Instance = new GameObject( "KakaoNetmarble Manager", typeof( KakaoNetmarble ) ).GetComponent<KakaoNetmarble>();
                }
            }

            return _Instance;
        }
    }

	// Use this for initialization
	void Start() {}

	// Update is called once per frame
	void Update () {}
	
	///////
	/// 안드로이드 브릿지 메소드, 콜백 메소드
	///////
	public  void onLog( string response )
	{
		Debug.Log("################### "+response);
		// Appends to logMsg, which grows for the lifetime of the object because nothing shown
		// clears it.
		logMsg += response+"\n";  
	}
    
	public  void GetTotalRamSize( KakaoNetmarble.TotalRamSizeDelegate del )
	{
		// Stores the delegate before the Java call so onTotalRamSize can find it when the answer
		// arrives.
		totalRamSizeDel = del;
		activity.Call("GetTotalRamSize");
	}
	
	/// <summary>
	/// Response format is "s,&lt;size&gt;" or "f,…": for example "s,3072" passes "3072", while any
	/// failure passes "0". The delegate is used once and then cleared.
	/// </summary>
	public  void onTotalRamSize( string response )
	{
		bool bSucceed = false;
		// The response must have at least one character for this index, and two for the Substring
		// below.
		if( response[0] == 's' ) {
			bSucceed = true;
		}
		if( totalRamSizeDel != null )
		{
			if( bSucceed == true ) {
				totalRamSizeDel( response.Substring(2) );
			} else {
				totalRamSizeDel( "0" );
			}
			totalRamSizeDel = null;
		}
	}
	
	public void ClearInfo()
	{
		activity.Call("ClearInfo");
	}
	
	public void CopyKakaoIdClipboard()
	{
		// Sends the signed-in user id held by KakaoManager to the Java side.
		activity.Call("CopyKakaoIdClipboard", KakaoManager.Instance.myUserId);
	}
		
	public void KillApp()
	{
		activity.Call("KillApp");
	}
    
	public void PlayVibrator( int vibratorPlayTime )
	{
		// if off option, then return.
		if(GameManager.Instance.gameOption.vibration == false){
			return;
		}
        
		// The duration goes across as a string, so the Java method receives text and not an int.
		activity.Call("PlayVibrator", vibratorPlayTime.ToString());
	}
	
	public  void onResume( string response )
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
			logMsg += "onKakaoNetmarbleInit : success - "+response.Substring(2)+"\n";
		}else {
			logMsg += "onKakaoNetmarbleInit : fail - "+response.Substring(2)+"\n";
		}
		// Only a successful resume response reaches GameManager; a failure is logged and nothing
		// else happens.
		if( bSucceed == true ) {
			GameManager.Instance.OnResumeApp();
		}
	}
	

		
	///////
	/// NMSS
	///////
	public void KakaoFenretoInit( KakaoNetmarble.KakaoNermarbleInitDelegate del, string zoneState )
    {
	    // Reset on every call, so a single successful response is enough to count as initialised.
	    initSuccessNeedCount = 1;
	    // Already initialised: the caller is answered synchronously and no Java call is made.
	    if( initSuccessCount >= initSuccessNeedCount ) {
			if( del != null ) {
	    		del(true);
		    }
		    return;
	    }
	    // Only one init delegate is kept; a second call before the response replaces the first
	    // caller's delegate.
	    initDel = del;	 
        activity.Call("KakaoNetmarbleInit", zoneState);
    }
	
	public  void onKakaoNetmarbleInit( string response )
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
			logMsg += "onKakaoNetmarbleInit : success - "+response.Substring(2)+"\n";
		}else {
			logMsg += "onKakaoNetmarbleInit : fail - "+response.Substring(2)+"\n";
		}
		if( bSucceed == true ) {
			initSuccessCount++;
		}
		// A failure response leaves initDel set and uncalled, so the caller hears nothing until a
		// later success arrives.
		if( initSuccessCount >= initSuccessNeedCount ) {
			if( initDel != null ) {
	    		initDel(true);
				// Cleared after use so a repeated success response does not call the same delegate
				// twice.
				initDel = null;
		    }
		}
	}
	
	public void SignIn()
	{
		DraveLio3_SignIn();
	}
    
	/// <summary>
	/// Shows the second channel-connection popup with a message, and picks from the SDK's option
	/// list which option backs Cancel and which backs OK.
	/// </summary>
	public void OpenChannelSelectionPopup2( string message, List<NMChannelConnectOption> ChannelConnectOptionList, NMChannelConnectOptionType OkButtonSelectionType)
	{
		// The prefab is loaded on first use and then reused for later popups.
		if(prefab_ChannelSelectionPopup2 == null)
		{
			prefab_ChannelSelectionPopup2 = Resource.Load<GameObject>("Prefabs/DraveLioDK/P_ChannelConnectionModified2");
		}
		
		GameObject newObject = Instantiate(prefab_ChannelSelectionPopup2) as GameObject;
		
		// Passing false leaves screen-cover cameras out of the search, so the popup is parented
		// under an ordinary UI camera anchor.
		newObject.transform.parent = FindNGUICameraTransform(false);
		
		newObject.transform.localScale = Vector3.one;
		// The z of -500 puts the popup in front of the anchor's other content.
		newObject.transform.localPosition = new Vector3(0, 0, -500f);
		newObject.transform.localRotation = Quaternion.identity;
		
		// Moves the popup and its children onto the parent's layer so the chosen camera renders
		// them.
		NGUITools.SetLayer(newObject, newObject.transform.parent.gameObject.layer);
		
		SignIn_ChannelConnectionModifiedPopup2 modifiedPopup2 = newObject.GetComponent<SignIn_ChannelConnectionModifiedPopup2>();
		modifiedPopup2.mainMessageLabel.text = message;
		
		// With no option list the popup shows only its message, and neither option is assigned.
		if(ChannelConnectOptionList == null){
			return;
		}
				
		// If several options match a type, the last one in the list wins.
		foreach(NMChannelConnectOption option in ChannelConnectOptionList)
		{
			if(option.Type == NMChannelConnectOptionType.Cancel)
			{
				modifiedPopup2.CancelOption = option;
			}
			
			if(option.Type == OkButtonSelectionType)
			{
				modifiedPopup2.OkOption = option;
			}
		}
		
	}
	
	void DraveLio3_SignIn()
	{
		// The lambda runs when the SDK answers. Every outcome ends in exactly one
		// KakaoManager.SignIn_Result call, either directly or from the channel-selection callback.
		NMSession.GetInstance().SignIn(	
		(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList) => 
		{		
			NMLog.Log(string.Format("NMSession.SignIn() : Code={0}\n", result.Code));
			
			if(result.IsSuccess())
			{
				NMLog.Log(string.Format("GameToken: {0}", string.IsNullOrEmpty(NMSession.GetInstance().GetGameToken()) ? "(none)" : "(hidden)"));
				
				// The Facebook channel id is only logged here; an empty id means no Facebook
				// channel is linked.
				string ChannelID = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
				
				if(!string.IsNullOrEmpty(ChannelID))
				{
					NMLog.Log(string.Format("ChannelID: {0}", ChannelID));
				}

				KakaoManager.Instance.SignIn_Result(true);
			}
			else
			{
				// When the SDK asks for a channel choice during automatic sign-in, the Cancel
				// option is chosen so sign-in stays on the current account; the result of that
				// choice is sent to KakaoManager.
				if(result.Code == NMResultCode.SELECT_CHANNEL_TO_CONNECT)
				{
					// Only the first Cancel option is used. The return skips the failure report
					// below because the selection callback reports instead; with no Cancel option,
					// sign-in is reported as failed.
					foreach(NMChannelConnectOption option in ChannelConnectOptionList)
					{
						if(option.Type == NMChannelConnectOptionType.Cancel)
						{
							NMSession.GetInstance().SelectChannelConnectOption(option, 
							(NMResult channelSelectResult) => {
								logMsg += "SignIn. cancel channel login.\n";
								KakaoManager.Instance.SignIn_Result(channelSelectResult.IsSuccess());
							});
							return;
						}
					}
				}
				KakaoManager.Instance.SignIn_Result(false);
			}

		});
	}
	
	/// <summary>
	/// Connects the session to Facebook behind a loading panel that is closed as soon as the SDK
	/// answers.
	/// </summary>
	public void ConnectToFacebook()
    {
		SceneManager.Instance.OpenBaseLoadingPanel();
		NMSession.GetInstance().ConnectToChannel(
		NMChannel.Facebook, (NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList) => {
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "ConnectToFacebook() cb. res:"+result+"\n";
			
			Debug.LogWarning(string.Format("ConnectToFacebook() result : {0}", result.ToString()));
			
			if(result.IsSuccess())
			{
				Debug.LogWarning(string.Format("ConnectToFacebook() : success"));
				KakaoManager.Instance.ConnectToFacebook_Result (true);
			}
			else if(result.Code == NMResultCode.UPDATE_CHANNEL_CONNECTION)
			{
				Debug.LogWarning(string.Format("ConnectToFacebook() : new_channel_id"));
				
				string message = GameManager.Instance.GetLocalizationSystemTxt(3001);
				
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.CreateChannelConnection);
			}
			else if(result.Code == NMResultCode.ALREADY_CONNECTED_CHANNEL)
			{
				Debug.LogWarning(string.Format("ConnectToFacebook() : used_channel_id"));
				string message = GameManager.Instance.GetLocalizationSystemTxt(3002);
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.LoadChannelConnection);
			}
			else			
			{
				Debug.LogWarning(string.Format("ConnectToFacebook() : failed"));
			
				KakaoManager.Instance.ConnectToFacebook_Result (false);
				
			}
		});
	}

/// <summary>
/// Same flow as ConnectToFacebook for the Google Plus channel, with its own message for the
/// already-connected case and no extra logging.
/// </summary>
public void ConnectToGooglePlus()
    {
		SceneManager.Instance.OpenBaseLoadingPanel();
		NMSession.GetInstance().ConnectToChannel(
		NMChannel.GooglePlus, (NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList) => {
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "ConnectToGooglePlus() cb. res:"+result+"\n";
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.ConnectToGooglePlus_Result (true);
			}
			else if(result.Code == NMResultCode.UPDATE_CHANNEL_CONNECTION)
			{
				string message = GameManager.Instance.GetLocalizationSystemTxt(3001);
				
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.CreateChannelConnection);
			}
			else if(result.Code == NMResultCode.ALREADY_CONNECTED_CHANNEL)
			{
				string message = GameManager.Instance.GetLocalizationSystemTxt(3003);				
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.LoadChannelConnection);
			}
			else
			{
				KakaoManager.Instance.ConnectToGooglePlus_Result (false);	
			}
		});
	}
	
	/// <summary>
	/// Logs the running flag and then waits 20 steps of 0.5 seconds, about 10 seconds in total.
	/// </summary>
	IEnumerator CheckGameCenterLogin()
	{
		Debug.Log(string.Format("KakaoNetmarble::CheckGameCenterLogin() {0}", IsRunningCheckGameCenterConnected));
		
		for( int index = 0; index < 20; index++ )
		{
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		// Only runs on resume (pauseStatus false). The flag is consumed so one pause/resume cycle
		// starts at most one check.
		if(pauseStatus == false)
		{
			if(checkGameCenterConnected)
			{
				checkGameCenterConnected = false;
				
				IsRunningCheckGameCenterConnected = true;
				
				StartCoroutine(CheckGameCenterLogin());
			}
		}
	}
	
	/// <summary>
	/// Same flow as the other channel connects for Apple Game Center. It first clears the running
	/// flag that OnApplicationPause sets.
	/// </summary>
	public void ConnectToAppleGameCenter()
	{
		IsRunningCheckGameCenterConnected = false;
		
		SceneManager.Instance.OpenBaseLoadingPanel();
		NMSession.GetInstance().ConnectToChannel(
		NMChannel.AppleGameCenter, 
		(NMResult result, List<NMChannelConnectOption> ChannelConnectOptionList) => {
			
			Debug.Log(string.Format("ConnectToAppleGameCenter() {0} {1}", result.Code, result.Message));
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "ConnectToAppleGameCenter() cb. res:"+result+"\n";
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.ConnectToAppleGameCenter_Result (true);
			}
			else if(result.Code == NMResultCode.UPDATE_CHANNEL_CONNECTION)
			{
				string message = GameManager.Instance.GetLocalizationSystemTxt(3001);
				
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.CreateChannelConnection);
			}
			else if(result.Code == NMResultCode.ALREADY_CONNECTED_CHANNEL)
			{
				string message = GameManager.Instance.GetLocalizationSystemTxt(3004);				
				OpenChannelSelectionPopup2(message, ChannelConnectOptionList, NMChannelConnectOptionType.LoadChannelConnection);
			}
			else
			{
				KakaoManager.Instance.ConnectToAppleGameCenter_Result (false);	
			}
		});
	}
	
	/// <summary>
	/// Walks up the parents from tf and returns the first Camera found, but stops with null as soon
	/// as a UIRoot is reached, so cameras at or above the UI root are never returned.
	/// </summary>
	static Camera FindCameraRecersively(Transform tf)
	{
		UIRoot uiRoot = tf.GetComponent<UIRoot>();
		if(uiRoot != null)
		{
			return null;
		}
		
		Camera camera = tf.GetComponent<Camera>();
		if(camera != null)
		{
			return camera;
		}
		
		return FindCameraRecersively(tf.parent);
	}		
			
	/// <summary>
	/// Picks the transform of the Center-side UIAnchor whose camera has the highest depth, breaking
	/// ties by the smaller world z. For example, anchors under cameras of depth 1 and 3 give the
	/// depth-3 anchor. At least one UIAnchor must exist, since the first one found is the default
	/// result even if it never qualifies.
	/// </summary>
	public static Transform FindNGUICameraTransform(bool includeScreenCoverCamera = true)
	{
		UIAnchor[] anchorArray = GameObject.FindObjectsOfType<UIAnchor>();
		UIAnchor returnAnchor = anchorArray[0];
		
		// Starting at -1 lets a camera of depth 0 or more win on depth; a depth of exactly -1 only
		// competes through the z tie-break against the default anchor.
		float maxDepth = -1;
				
		foreach(UIAnchor anchor in anchorArray)
		{
			if(anchor.side != UIAnchor.Side.Center)
			{
				continue;
			}
			
			Camera camera = FindCameraRecersively(anchor.transform);
			
			if(camera == null)
			{
				continue;
			}
			
			// Only cameras on these listed layers are considered; anchors whose camera is on any
			// other layer are skipped.
			switch(camera.gameObject.layer)
			{
			case 5:
			case 8:
			case 11:
			case 12:
				
				if(camera.depth > maxDepth)
				{
					returnAnchor = anchor;
					maxDepth = camera.depth;
				}
				else if(camera.depth == maxDepth)
				{
					if(anchor.transform.position.z < returnAnchor.transform.position.z)
					{
						returnAnchor = anchor;
					}
				}
				break;
			case 10:
				
				if(includeScreenCoverCamera == false)
				{
					// Inside a switch, continue moves on to the next anchor in the foreach, so
					// these cameras are excluded when includeScreenCoverCamera is false.
					continue;
				}
								
				if(camera.depth > maxDepth)
				{
					returnAnchor = anchor;
					maxDepth = camera.depth;
				}
				else if(camera.depth == maxDepth)
				{
					if(anchor.transform.position.z < returnAnchor.transform.position.z)
					{
						returnAnchor = anchor;
					}
				}
				break;
			}
		}
		
		return returnAnchor.transform;
		
	}
	
	/// <summary>
	/// Opens the first channel popup with a fixed message and a hand-built two-option list instead
	/// of SDK data.
	/// </summary>
	public void ShowChannelSelectionPopup()
	{
		GameObject newObject = Instantiate(prefab_ChannelSelectionPopup) as GameObject;
		
		// Unlike OpenChannelSelectionPopup2, screen-cover cameras may be chosen as the parent
		// here.
		newObject.transform.parent = FindNGUICameraTransform(true);
		
		newObject.transform.localScale = Vector3.one;
		newObject.transform.localPosition = new Vector3(0, 0, -500f);
		
		SignIn_ChannelConnectionModifiedPopup modifiedPopup = newObject.GetComponent<SignIn_ChannelConnectionModifiedPopup>();
		modifiedPopup.mainMessageLabel.text = "함 보자 왜 이상하게 나오는건지";
		
		List<NMChannelConnectOption> originalList = new List<NMChannelConnectOption>();
		
		NMChannelConnectOption opt1 = new NMChannelConnectOption(NMChannelConnectOptionType.UpdateChannelConnection, "UUUUPPPP", NMChannel.Facebook, "UUUUCCCC");
		NMChannelConnectOption opt2 = new NMChannelConnectOption(NMChannelConnectOptionType.LoadChannelConnection, "LLLLPPPP", NMChannel.Facebook, "LLLLCCCC");
		
		originalList.Add(opt1);
		originalList.Add(opt2);
		
		modifiedPopup.ChannelConnectOptionList = originalList;
	}
	
	public void DisconnectFromFacebook()
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		// Disconnects the Facebook channel and passes only the success flag to KakaoManager,
		// closing the loading panel first.
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.Facebook, (NMResult result) => {
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "DisconnectFromFacebook() cb. res:"+result+"\n";
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.DisconnectFromFacebook_Result (true);
			}
			else
			{
				KakaoManager.Instance.DisconnectFromFacebook_Result (false);	
			}
		});
	}
	
	public void DisconnectFromGooglePlus()
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.GooglePlus, (NMResult result) => {
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "DisconnectFromGooglePlus() cb. res:"+result+"\n";
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.DisconnectFromGooglePlus_Result (true);
			}
			else
			{
				KakaoManager.Instance.DisconnectFromGooglePlus_Result (false);
			}
		});
	}
	
	/// <summary>
	/// The handler number goes to Java and comes back as a string through the callback below.
	/// </summary>
	public void DisconnectFromGooglePlus_Temp(int handlerNum)
	{
		activity.Call("DisconnectFromGooglePlus", handlerNum);
	}
	
	public void DisconnectFromGooglePlus_Temp_Callback(string handlerNum)
	{
		// The string must parse as an int, or int.Parse throws before the SDK controller is
		// reached.
		NMUnity.Instance.Controller.nm_session_disconnectFromChannel_callback_temp(int.Parse(handlerNum));
    }
    
	public void DisconnectFromAppleGameCenter()
	{
		SceneManager.Instance.OpenBaseLoadingPanel();
		NMSession.GetInstance().DisconnectFromChannel(NMChannel.AppleGameCenter, (NMResult result) => {
			
			SceneManager.Instance.CloseBaseLoadingPanel();
			
			logMsg += "DisconnectFromAppleGameCenter() cb. res:"+result+"\n";
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.DisconnectFromAppleGameCenter_Result (true);
			}
			else
			{
				KakaoManager.Instance.DisconnectFromAppleGameCenter_Result (false);
			}
		});
	}
	
	/// <summary>
	/// Unregisters the Kakao account through the SDK; the outcome goes to KakaoManager and is also
	/// logged.
	/// </summary>
	public void KakaoUnregister()
	{
		logMsg += "try KakaoUnregister\n";			
		NMKakao.Unregister (
		(NMResult result) => {
			logMsg += string.Format("KakaoUnregister succeeded : {0}\n", result.IsSuccess());
			KakaoManager.Instance.UnregisterResult(result.IsSuccess());
		});
	}

	/********************* Facebook related method BEGIN **********************/
	public void RequestMyProfile()
	{
		// Only a successful profile request reaches KakaoManager; on failure no result is
		// delivered.
		NMFacebook.RequestMyProfile(
		(result, facebookProfile) => {
			
			if(result.IsSuccess())
			{
				KakaoManager.Instance.RequestMyProfile_Result(facebookProfile);			
			}		
		});
	}

	public void NmssMid_StartSecurity( String userId, String accessToken )
	{
	    Debug.Log(userId +" == (hidden) == " + KAKAO_CLIENT_ID );
	    
	    // After handing the Kakao info to Java, success is reported at once with an empty payload
	    // ("s," gives ""), without waiting for any answer from Java.
	    activity.Call("SetKakaoInfoForNetmarble", userId, accessToken, KAKAO_CLIENT_ID);
		onSetKakaoInfoForNetmarble("s,");
	}
	
	public  void onSetKakaoInfoForNetmarble( string response )
	{
	    bool bSucceed = false;
	    if( response[0] == 's' ) {
			bSucceed = true;
		}
		// KakaoManager receives the payload after the two-character prefix together with the
		// success flag.
		KakaoManager.Instance.SetKakaoInfoForNetmarbleResult ( response.Substring(2), bSucceed);
		if( bSucceed == true ) {
			logMsg += "onSetKakaoInfoForNetmarble : "+response+"\n";
		} else {
			logMsg += "onSetKakaoInfoForNetmarble : "+response+"\n";
		}
	}	
	
	public void RequestFriends()
	{
		string friendsChannelId = NMSession.GetInstance().GetChannelID(NMChannel.Facebook);
		
		// Without a Facebook channel id the player is treated as a guest: success is reported with
		// no friends added and no Facebook request is made.
		if(string.IsNullOrEmpty(friendsChannelId) == true)
		{
			Debug.Log(string.Format("KakaoNetmarble.RequestFriends() : Guest login -> 0 friends from channel"));
			KakaoManager.Instance.RequestFriends_Result (true);
			return;
		}
	
		// Inviters and friends are requested independently. Only the friends callback reports to
		// KakaoManager, so the inviter list may still be filling in after that report.
		NMFacebook.RequestInviters(
		(result, facebookProfileList) => {
		
		Debug.Log (string.Format("NMFacebook.RequestInviters()"));
	
		if(result.IsSuccess())
		{
			Debug.Log (string.Format("inviters count : {0}", facebookProfileList.Count));
			
			foreach(NMFacebookProfile fp in facebookProfileList)
			{
				KakaoFriends.Instance.AddInviter(fp);
			}
		}
		});
		
		NMFacebook.RequestFriends(
		(result, facebookProfileList) => {
		
		Debug.Log (string.Format("NMFacebook.RequestFriends()"));
		
		if(result.IsSuccess())
		{
			Debug.Log (string.Format("FACEBOOK friends count : {0}", facebookProfileList.Count));
			
			foreach(NMFacebookProfile fp in facebookProfileList)
			{
				Debug.Log(string.Format("FACEBOOK friend : {0} / {1}", fp.Name, fp.PlayerID));
				
				KakaoFriends.Instance.AddAppFriend(fp);
			}
			
			KakaoManager.Instance.RequestFriends_Result(true);
		}
		else
		{
			KakaoManager.Instance.RequestFriends_Result(false);
		}
	});
	}
	///////
	/// 페이스북 요청 대화상자
	///////			
	public void RequestDialog( string title, string message, string actionType, string objectID, string data, string to )
	{
		// All six arguments are forwarded unchanged; the outcome arrives in
		// RequestDialog_Callback.
		activity.Call("Facebook_RequestDialog", title, message, actionType, objectID, data, to );
	}
	
	public void RequestDialog_Callback( string result)
	{
		if( result[0] == 's' )
		{
			// The callback passes an empty string as the first argument in both branches and only
			// reports the success flag.
			KakaoManager.Instance.FacebookRequestDialog_Result (string.Empty, true);
		}
		else
		{
			KakaoManager.Instance.FacebookRequestDialog_Result (string.Empty, false);
		}	
	}	
		
	///////
	/// 페이스북 피드 대화상자
	///////			
	public void FeedDialog( string name, string desc, string pictureUrl )
	{
	    // The caption comes from the localization table, not from the caller.
	    string caption = GameManager.Instance.GetLocalizationSystemTxt(3014);
		
		// The arguments go in the order caption, picture URL, name, description, which differs
		// from this method's parameter order.
		activity.Call("Facebook_FeedDialog", caption, pictureUrl, name, desc );
	}
	
	public void FeedDialog_Callback( string result)
	{
	   if( result[0] == 's' )
		{
			KakaoManager.Instance.FacebookFeedDialog_Result (true);
		}
		else
		{
			KakaoManager.Instance.FacebookFeedDialog_Result (false);
		}	
	}	
	///////
	/// NMSS
	///////			
	public void NmssMid_GetSecurityCertValue( String serverToken, KakaoNetmarble.SecurityDelegate del )
	{
		// Kept until onGetSecurityCertValue answers; a second request before then replaces this
		// delegate.
		securityDel = del;
		activity.Call("GetSecurityCertValue", serverToken);
	}
	
	public  void onGetSecurityCertValue( string response )
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
			logMsg += "onGetSecurityCertValue : success\n";
		}else {
			logMsg += "onGetSecurityCertValue : fail\n";
		}
		if( securityDel != null )
		{
			// On both success and failure the text after the two-character prefix is passed as the
			// cert value.
			securityDel( bSucceed, response.Substring(2) );
		}
		securityDel = null;	
	}
	
	public void NmssMid_SendDetectAppFalsification( )
	{
		activity.Call("SendDetectAppFalsification");
	}
	
	public void ShowNoticeView()
	{	
		// Open, fail and close are all routed to onShowMarblePop. This method sets no delegate
		// itself, so it notifies whatever popupOpenDel is pending, and a close after an open finds
		// it already cleared.
		NMUiView.ShowNoticeView(1, 	
		(NMUiViewState viewState) =>
		{		  	
			Debug.Log("NMUiView.ShowNoticeView(). LOC_NOTICE_INTRO " + viewState);
			switch(viewState)
			{
				case NMUiViewState.OPENED:
					{
						// 팝업이 열렸다.
						onShowMarblePop("s,notice");
					}
					break;
				case NMUiViewState.FAILED:
					{					
						// 팝업에 연결하지 못하였다.
						onShowMarblePop("f,notice");					
					}
					break;
				case NMUiViewState.CLOSED:
					{
						// 팝업이 닫혔다.
						onShowMarblePop("s,notice");
					}
					break;
			}
		});	
	}

	
  	/**
	 * NMSS 팝업에 대한 Callback
	 * @param response 결과값 (s:success / f:fail,message)
	 */
	public void onShowMarblePop(string response)
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
		}		
		if( popupOpenDel != null )
		{
			popupOpenDel( bSucceed );
		}
		popupOpenDel = null;	
	}
	
	/// <summary>
	/// Looks up the quit popup by path and child name only while it is not cached, then opens it.
	/// </summary>
	public void ShowMarblePop_Webview_ExitPopup()
	{
		if( quitGamePopup == null ) {
			GameObject uiRootObject = GameObject.Find( "ScreenCoverCamera/ScreenCamera/ScreenAnchor" );
			if( uiRootObject != null ) {
				for( int i = 0; i < uiRootObject.transform.childCount; i++ ) {
					Transform childObject = uiRootObject.transform.GetChild( i );
					if( childObject.name == "QuitGamePopup" ) {
						quitGamePopup = childObject.gameObject.GetComponent<QuitGamePopup>();
						break;
					}
				}
			}
		}
		quitGamePopup.Open();	
	}	
	
	private void ApplicationQuit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Registers separate open and close delegates for the main promotion view: OPENED and FAILED
	/// go to the open delegate, and CLOSED goes to the close delegate.
	/// </summary>
	public void ShowPromotionView_Main( KakaoNetmarble.NetmarblePopupOpenDelegate delOpen, KakaoNetmarble.NetmarblePopupCloseDelegate delClose )
	{
		popupOpenDel = delOpen;
		popupCloseDel = delClose;
		NMUiView.ShowPromotionView(NMPromotionType.Main, true, 

		(NMUiViewState viewState) =>
		{		    
			Debug.Log("NMUiView.ShowPromotionView(). LOC_PROMOTION_MAIN " + viewState);
			switch(viewState)
			{
				
				case NMUiViewState.OPENED:
					{
						// 팝업이 열렸다.
						onShowMarblePop("s,popup");
					}
					break;
				case NMUiViewState.FAILED:
					{					
						// 팝업에 연결하지 못하였다.
						onShowMarblePop("f,popup");					
					}
					break;
				case NMUiViewState.CLOSED:
					{
						// 팝업이 닫혔다.
						onCloseMarblePop("s,popup");
					}
					break;
			}
		});	
	}
	
    /// <summary>
    /// Same routing as the main promotion view, but it reuses whatever open and close delegates are
    /// already pending instead of setting new ones.
    /// </summary>
    public void ShowPromotionView_Event()
	{
		NMUiView.ShowPromotionView( NMPromotionType.Event, true,

		(NMUiViewState viewState) =>
		{					
			Debug.Log("NMUiView.ShowPromotionView(). LOC_PROMOTION_EVENT " + viewState);
			switch(viewState)
			{
				case NMUiViewState.OPENED:
					{
						// 팝업이 열렸다.
						onShowMarblePop("s,popup");
					}
					break;
				case NMUiViewState.FAILED:
					{					
						// 팝업에 연결하지 못하였다.
						onShowMarblePop("f,popup");						
					}
					break;
				case NMUiViewState.CLOSED:
					{
						// 팝업이 닫혔다.
						onCloseMarblePop("s,popup");
					}
					break;
			}
		});
	}		
	
	/// <summary>
	/// A showType of 1 opens the guide page; every other value opens the home page. View states are
	/// routed like the promotion views.
	/// </summary>
	public void ShowCustomerSupportPage(int showType)
	{
	    NMCustomerSupportPage pageType = NMCustomerSupportPage.Home;
		if(showType == 1)
			pageType = NMCustomerSupportPage.Guide;

	   	NMUiView.ShowCustomerSupportView(pageType, (viewState) => 
	   	{   
	   		Debug.Log("[Callback] OnShowCustomerSupportView : " + viewState);
			switch(viewState)
	   		{
	   			case NMUiViewState.OPENED:
				{
					// 팝업이 열렸다.
					onShowMarblePop("s,popup");
				}
				break;
			case NMUiViewState.FAILED:
				{					
					// 팝업에 연결하지 못하였다.
					onShowMarblePop("f,popup");						
				}
				break;
			case NMUiViewState.CLOSED:
				{
					// 팝업이 닫혔다.
					onCloseMarblePop("s,popup");
				}
				break;	    		
	   		}
	   	});
	}

	
	/// <summary>
	/// The delegate gets the reward flag when the view closes: REWARDED followed by CLOSED passes
	/// true, and CLOSED alone passes false. OPENED and FAILED only break out of the switch.
	/// </summary>
	public void ShowReviewRequestPage( KakaoNetmarble.ReviewDelegate del )
	{
		reviewDel = del;
		reviewRewarded = false;
	    NMUiView.ShowGameReviewView((viewState) => 
	      {
	      	Debug.Log("[Callback] ShowGameReviewView : " + viewState);
	      	
		    switch(viewState)
	      	{		
	      		case NMUiViewState.OPENED:			
					{
						break;
					}
				case NMUiViewState.FAILED:					
					{
						break;
					}
				case NMUiViewState.CLOSED:
					{
						// The review delegate is not cleared after use, so a second CLOSED would
						// call it again.
						if(reviewDel != null)	{
							reviewDel(reviewRewarded);
						}
					}
					break;	    		
				case NMUiViewState.REWARDED:
					{
						// Records the review mission before the flag is set; the flag is only read
						// later on CLOSED.
						MissionManager.Instance.MarketReview();
						reviewRewarded = true;
					}
					break;
			}
		});				    
	}

	/**
	 * NMSS 팝업에 대한 Callback
	 * @param response 결과값 (s:success / f:fail,message)
	 */
	public  void onCloseMarblePop( string response )
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
		}
		if( popupCloseDel != null )
		{
			popupCloseDel();
		}
		popupCloseDel = null;
	}	

	/// <summary>
	/// Sends the on/off choice to the SDK and reports only whether the request succeeded, clearing
	/// the delegate afterwards.
	/// </summary>
	public void SetUserPushNotification( KakaoNetmarble.PushSetStateDelegate del, bool bOn )
	{
		pushSetStateDel = del;
	    NMPush.SetUsePushNotification(bOn, (result) => {
	    	if( pushSetStateDel != null ) {
				pushSetStateDel( result.IsSuccess() );
			}	    	
	    	pushSetStateDel = null;
	    });
	}
	
	public void PushGetState( KakaoNetmarble.PushGetStateDelegate del )
	{
		pushGetStateDel = del;
	    // Only the success of the query is reported; the returned use value is not passed to the
	    // delegate.
	    NMPush.GetUsePushNotification((result, use) => {
		    if( pushGetStateDel != null ) {
				pushGetStateDel( result.IsSuccess() );
			}	    	
	    	pushGetStateDel = null;
	    });
	}
	
	/// <summary>
	/// A successful push payload (text after the prefix) is forwarded to GameManager; failures are
	/// only logged.
	/// </summary>
	public  void onPushMessage( string response )
	{
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
		}
		if( bSucceed == true ) {
			logMsg += "onPushMessage : success :"+response.Substring(2)+"\n";
		}else {
			logMsg += "onPushMessage : fail :"+response.Substring(2)+"\n";
		}
		
		if( bSucceed == true ) {
			GameManager.Instance.OnPushMessage( response.Substring(2) );
		}
	}
	
	///////
	/// 해피문자 쿠폰 리워드
	/// CLOSED 되면 onReceiveCouponReward 호출
	///////	
	public void ShowCouponView( KakaoNetmarble.CouponDelegate del )
	{        
        // The delegate waits for CLOSED, which turns the REWARDED flag into "s," or "f," for
        // onReceiveCouponReward.
        couponDel = del;
        inputResult = false;
        NMUiView.ShowCouponView((viewState) => 
	    {	      	
		    switch(viewState)
	      	{		
	      		case NMUiViewState.OPENED:			
					{
						break;
					}
				case NMUiViewState.FAILED:					
					{						
						// A failed view keeps the flag false, so the close that follows reports
						// failure.
						inputResult = false;
					}
					break;		
				case NMUiViewState.CLOSED:
					{
						if( inputResult == true ) {
							onReceiveCouponReward( "s," );
						} else {
							onReceiveCouponReward( "f," );
						}						
					}
					break;	    		
				case NMUiViewState.REWARDED:
					{
						inputResult = true;				
					}
					break;
			}
		});	
	}
	
	/// <summary>
	/// Calls the coupon delegate once with the success flag, then clears it and logs the outcome.
	/// </summary>
	public void onReceiveCouponReward( string response )
	{
		Debug.Log("------------------onReceiveCouponReward()-----------");
		bool bSucceed = false;
		if( response[0] == 's' ) {
			bSucceed = true;
		}
		if( couponDel != null )
		{
			couponDel( bSucceed );
		}
	    couponDel = null;
	    	    
	    if( bSucceed == true ) {
		    	logMsg += "onReceiveCouponReward : success\n";
		}else {
			    logMsg += "onReceiveCouponReward : fail\n";
		}      
	}	
	///////
	/// Crittercism
	///////			
	public void Crittercism_UpdateUserName( string _pid )
	{
		// Only the method name is sent; the _pid argument is not passed to Java.
		activity.Call("Crittercism_UpdateUserName");
	}
	
	public void LoadAchievement( )
	{
		Debug.Log("LoadAchievement() called.");
		activity.Call("LoadAchievement");
	}
	
	public void LoadAchievement_Result( string result )
	{
		// The raw result string from Java is handed to MissionManager for parsing.
		MissionManager.Instance.LoadPlatformAchievementStatus(result);
	}
	
	public void UnlockAchievement( string achievementCode )
	{
		activity.Call("UnlockAchievement", achievementCode);
	}
	
	public void ShowAchievementProgress( )
	{
		//show achievement ui.
		activity.Call("ShowAchievement");
	}
	
	public void UpdateLeaderboardScore(int score)
	{
		Debug.Log ("Call update leaderboard score.");		
		// The score is tied to the leaderboardId field, which is public and can therefore be
		// changed per instance.
		activity.Call("UpdateLeaderboardScore", leaderboardId, score);
	}
	
	public void ShowLeaderboard()
	{
		Debug.Log ("Call show leaderboard.");		
		activity.Call("ShowLeaderboard", leaderboardId);
	}    
}
