/*
 * Connects C# game code to a Java activity class on Android. Static wrappers forward each request
 * by method name through AndroidJavaClass.CallStatic, and the public *_callback methods receive
 * the replies as strings and decode them. An asynchronous request carries an int handler number
 * taken from getHandlerNum, and the caller keeps its delegate in the shared static sHandlerMap
 * under that number. The matching callback reads the number first, looks up the delegate and
 * checks its type, then reads the remaining fields in a fixed order before invoking it. Awake must
 * run before any static wrapper, because it creates the one Java class reference they all share.
 */
using System.Collections.Generic;
using UnityEngine;
using NMEveryNetmarble = NMEveryFenreto;
using NMEveryNetmarbleProfile = NMEveryFenretoProfile;

/// <summary>
/// Outgoing calls are static and need no instance beyond the one whose Awake prepared the Java
/// class. The replies are public instance methods, so they run on whichever live component is
/// invoked.
/// </summary>
public class NMUnityController : MonoBehaviour
{
    /// <summary>
    /// Shared by every static wrapper below. It stays null until some instance's Awake runs, so a
    /// wrapper called earlier throws NullReferenceException. A second controller's Awake replaces
    /// it with a new reference to the same Java class.
    /// </summary>
    private static AndroidJavaClass _activityClass;

    /// <summary>
    /// HideInInspector keeps this public field out of the Inspector while Unity still serializes
    /// it, so it is normally changed from code rather than in the editor.
    /// </summary>
    [HideInInspector]
    public bool fbLoginForcingWebView = false;

    /// <summary>
    /// Public serialized settings. A value saved in the Inspector for this component replaces the
    /// default written here when the component is loaded.
    /// </summary>
    public string gameCode = "coconut";
    public string zone = "dev";
    public bool useLog = true;
    /// <summary>
    /// Units are in the names: seconds for the HTTP timeout, minutes for the game-log send
    /// interval, and a plain count for the game-log batch size.
    /// </summary>
    public int httpTimeOutSec = 15;
    public int maxGameLogDataCount = 1;
    public int sendGameLogDataIntervalMin = 30;
    public bool isGlobalGame = true;
    public bool useHeartBeat = true;

    /// <summary>
    /// Maps each handler number to the delegate waiting for that request's reply. Values are typed
    /// object so one map can hold every delegate type; each callback recovers the type with an is
    /// check before casting. Being static, the map is shared by all instances and survives scene
    /// loads.
    /// </summary>
    public static Dictionary<int,object> sHandlerMap = new Dictionary<int, object>();
    /// <summary>
    /// Next handler number to hand out; it starts at 0 and only moves forward through getHandlerNum
    /// or direct assignment.
    /// </summary>
    public static int sHandlerNum = 0;
    /// <summary>
    /// Post-increment returns the current value and then advances the field, so successive calls
    /// yield 0, 1, 2 and so on. With sHandlerNum at 5, the caller gets 5 and the field becomes 6.
    /// Past int.MaxValue, C#'s default unchecked arithmetic wraps the field to int.MinValue.
    /// </summary>
    public static int getHandlerNum() {
        return sHandlerNum++;
    }

    /// <summary>
    /// Unity runs Awake once when the component loads, before Start. This is where the setup that
    /// every other member depends on happens.
    /// </summary>
    public void Awake()
    {
        // Keeps this GameObject alive across scene loads, so the controller and its registration
        // in NMUnity outlive the scene that created it.
        DontDestroyOnLoad(gameObject);
        // Registers this instance as the active controller. A later instance's Awake overwrites
        // this, which is why OnDestroy checks identity before clearing.
        NMUnity.Instance.Controller = this;
        
        // Binds the fixed Java class name once. Every static wrapper calls static Java methods on
        // this class, so the class must exist in the Android build for any of them to work.
        _activityClass = new AndroidJavaClass("net.netmarble.NMUnityPlayerActivity");
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Clears the shared controller reference only while it still points at this instance. This
    /// way, destroying an older or duplicate controller does not unregister the one that replaced
    /// it.
    /// </summary>
    private void OnDestroy()
    {
        if( NMUnity.Instance.Controller == this )
        {
            NMUnity.Instance.Controller = null;
        }
    }

    private void OnApplicationQuit()
    {
    }
	
	/// <summary>
	/// Synchronous: the bool comes straight back from the Java method. cbGameObject is sent as a
	/// plain string, and C# does not check that a GameObject with that name exists.
	/// </summary>
	public static bool nm_session_createSession(string cbGameObject) {
        return _activityClass.CallStatic<bool>("nm_session_createSession", cbGameObject);
    }

    /// <summary>
    /// Asynchronous: nothing comes back here, and the outcome arrives later in
    /// nm_session_signIn_callback. That callback reads handlerNum back and indexes sHandlerMap with
    /// it, so a SignInDelegate must already be stored under that number when this is called.
    /// </summary>
    public static void nm_session_signIn(int handlerNum) {
        _activityClass.CallStatic("nm_session_signIn", handlerNum);
    }
    
    /// <summary>
    /// The reply comes through nm_session_setChannelSignIn_callback, which expects a
    /// SetChannelSignInDelegate stored under handlerNum.
    /// </summary>
    public static void nm_session_setChannelSignIn(int handlerNum) {
        _activityClass.CallStatic("nm_session_setChannelSignIn", handlerNum);
    }
    
    /// <summary>
    /// channel is sent as a plain int. The reply in nm_session_connectToChannel_callback turns its
    /// channel fields back into NMChannel with a cast, so both sides must use the same numbering.
    /// </summary>
    public static void nm_session_connectToChannel(int channel, int handlerNum) {
        _activityClass.CallStatic("nm_session_connectToChannel", channel, handlerNum);
    }
    
    /// <summary>
    /// All five values go to Java in this order. CallStatic resolves the Java method by name and
    /// argument types at run time, so a mismatch with the Java signature shows up only when the
    /// call is made.
    /// </summary>
    public static void nm_session_selectChannelConnectOption(int type, int channel, string playerID, string channelID, int handlerNum) {
        _activityClass.CallStatic("nm_session_selectChannelConnectOption", type, channel, playerID, channelID, handlerNum);
    }
    
    /// <summary>
    /// The usual reply handler is nm_session_disconnectFromChannel_callback.
    /// nm_session_disconnectFromChannel_callback_temp can also complete the same
    /// DisconnectFromChannelDelegate without any payload.
    /// </summary>
    public static void nm_session_disconnectFromChannel(int channel, int handlerNum) {
        _activityClass.CallStatic("nm_session_disconnectFromChannel", channel, handlerNum);
    }
    
    /// <summary>
    /// Takes no handler number, so no callback in this class answers it.
    /// </summary>
    public static void nm_session_resetSession() {
        _activityClass.CallStatic("nm_session_resetSession");
    }
    
    /// <summary>
    /// The session getters are synchronous: CallStatic&lt;string&gt; converts the Java return value
    /// to a C# string before returning.
    /// </summary>
    public static string nm_session_getPlayerID() {
        return _activityClass.CallStatic<string>("nm_session_getPlayerID");
    }
    
    public static string nm_session_getGameToken()
    {
        return _activityClass.CallStatic<string>("nm_session_getGameToken");
    }
    
    /// <summary>
    /// cipherType is forwarded unchanged as an int; C# attaches no meaning to its values.
    /// </summary>
    public static string nm_session_getCipherData(int cipherType) {
        return _activityClass.CallStatic<string>("nm_session_getCipherData", cipherType);
    }
    
    /// <summary>
    /// Uses the same int channel numbering that the session callbacks cast to NMChannel.
    /// </summary>
    public static string nm_session_getChannelID(int channel) {
        return _activityClass.CallStatic<string>("nm_session_getChannelID", channel);
    }
    
    public static string nm_session_getCountryCode() {
        return _activityClass.CallStatic<string>("nm_session_getCountryCode");
    }
    
    /// <summary>
    /// The configuration getters and setters that follow read and write state held on the Java
    /// side. The public fields of this component are separate values that live in Unity's
    /// serialized data.
    /// </summary>
    public static string nm_configuration_getSDKVersion() {
        return _activityClass.CallStatic<string>("nm_configuration_getSDKVersion");
    }
    
    /// <summary>
    /// Language travels as an int in both directions; no C# enum is applied on this side.
    /// </summary>
    public static int nm_configuration_getLanguage() {
        return _activityClass.CallStatic<int>("nm_configuration_getLanguage");
    }
    
    public static void nm_configuration_setLanguage(int language) {
        _activityClass.CallStatic("nm_configuration_setLanguage", language);
    }
    
    public static string nm_configuration_getGameCode() {
        return _activityClass.CallStatic<string>("nm_configuration_getGameCode");
    }
    
    public static void nm_configuration_setGameCode(string gameCode) {
        _activityClass.CallStatic("nm_configuration_setGameCode", gameCode);
    }
    
    public static string nm_configuration_getZone() {
        return _activityClass.CallStatic<string>("nm_configuration_getZone");
    }
    /// <summary>
    /// Calls a different Java method from nm_configuration_setZone_Internal below; the two are
    /// separate entry points on the Java class.
    /// </summary>
    public static void nm_configuration_setZone(string zone)
    {
        _activityClass.CallStatic("nm_configuration_setZone", zone);
    }

    /// <summary>
    /// Passes zone through unchanged to its own Java method, separate from
    /// nm_configuration_setZone.
    /// </summary>
    public static void nm_configuration_setZone_Internal(string zone) {
        _activityClass.CallStatic("nm_configuration_setZone_Internal", zone);
    }
    
    public static string nm_configuration_getMarket() {
        return _activityClass.CallStatic<string>("nm_configuration_getMarket");
    }
    /// <summary>
    /// market is forwarded as given; C# applies no check on the string.
    /// </summary>
    public static void nm_configuration_setMarket(string market) {
        _activityClass.CallStatic("nm_configuration_setMarket", market);
    }
    
    public static bool nm_configuration_getUseLog() {
        return _activityClass.CallStatic<bool>("nm_configuration_getUseLog");
    }
    /// <summary>
    /// A C# bool is passed as a Java boolean; the getter above reads the value back from Java, not
    /// from the useLog field.
    /// </summary>
    public static void nm_configuration_setUseLog(bool use){
        _activityClass.CallStatic("nm_configuration_setUseLog", use);
    }
    
    public static int nm_configuration_getHttpTimeOutSec() {
        return _activityClass.CallStatic<int>("nm_configuration_getHttpTimeOutSec");
    }
    /// <summary>
    /// sec is forwarded without a range check, so zero or negative values reach Java unchanged.
    /// </summary>
    public static void nm_configuration_setHttpTimeOutSec(int sec) {
        _activityClass.CallStatic("nm_configuration_setHttpTimeOutSec", sec);
    }
    
    public static int nm_configuration_getMaxGameLogDataCount() {
        return _activityClass.CallStatic<int>("nm_configuration_getMaxGameLogDataCount");
    }
    /// <summary>
    /// count is forwarded without a range check; any int, including 0, reaches the Java setter.
    /// </summary>
    public static void nm_configuration_setMaxGameLogDataCount(int count) {
        _activityClass.CallStatic("nm_configuration_setMaxGameLogDataCount", count);
    }
    
    public static int nm_configuration_getSendGameLogDataIntervalMin() {
        return _activityClass.CallStatic<int>("nm_configuration_getSendGameLogDataIntervalMin");
    }
    
    /// <summary>
    /// min is forwarded unchanged; the unit is minutes, as in the matching getter's name.
    /// </summary>
    public static void nm_configuration_setSendGameLogDataIntervalMin(int min) {
        _activityClass.CallStatic("nm_configuration_setSendGameLogDataIntervalMin", min);
    }
    
    public static bool nm_configuration_getUseHeartBeat() {
        return _activityClass.CallStatic<bool>("nm_configuration_getUseHeartBeat");
    }
    
    public static void nm_configuration_setUseHeartBeat(bool use) {
        _activityClass.CallStatic("nm_configuration_setUseHeartBeat", use);
    }
    
    /// <summary>
    /// Answered in C# without calling Java; the result is always true.
    /// </summary>
    public static bool nm_configuration_getUseFacebookLoginViewInApp() {
		return true;
    }
    
    public static void nm_configuration_setUseFacebookLoginViewInApp(bool use){
    }
    
    public static bool nm_configuration_isGlobalGame() {
        return _activityClass.CallStatic<bool>("nm_configuration_isGlobalGame");
    }
    
    public static void nm_configuration_setGlobalGame(bool isGlobalGame) {
        _activityClass.CallStatic("nm_configuration_setGlobalGame", isGlobalGame);
    }
    
    /// <summary>
    /// location is forwarded as an int. The reply arrives in nm_uiview_showNoticeView_callback as
    /// an NMUiViewState for a ShowViewDelegate.
    /// </summary>
    public static void nm_uiview_showNoticeView(int location, int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showNoticeView", location, handlerNum);
    }
    
    public static void nm_uiview_showPromotionView(int location, int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showPromotionView", location, handlerNum);
    }
    
    /// <summary>
    /// Only a handler number is sent; the view state comes back through
    /// nm_uiview_showCouponView_callback.
    /// </summary>
    public static void nm_uiview_showCouponView(int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showCouponView", handlerNum);
    }
    
    /// <summary>
    /// page is an int chosen by the caller and passed through; the reply is a view state for a
    /// ShowViewDelegate.
    /// </summary>
    public static void nm_uiview_showCustomerSupportView(int page, int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showCustomerSupportView", page, handlerNum);
    }
    
    public static void nm_uiview_showGameReviewView(int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showGameReviewView", handlerNum);
    }

    /// <summary>
    /// No handler number is sent, so no reply is routed back for this view. gameLinkUrl is
    /// forwarded as given.
    /// </summary>
    public static void nm_uiview_showExitView(string gameLinkUrl) {
        _activityClass.CallStatic("nm_uiview_showExitView", gameLinkUrl);
    }

    /// <summary>
    /// jsonRewardCodeArray is passed through as an already-built string; C# neither builds nor
    /// checks the JSON. The list of NMRewardViewData comes back through
    /// nm_uiview_requestRewardViewData_callback.
    /// </summary>
    public static void nm_uiview_requestRewardViewData(string jsonRewardCodeArray, int handlerNum) {
        _activityClass.CallStatic("nm_uiview_requestRewardViewData", jsonRewardCodeArray, handlerNum);
    }

    /// <summary>
    /// Takes the same JSON input as the reward-data request, but its reply is decoded as a view
    /// state for a ShowViewDelegate.
    /// </summary>
    public static void nm_uiview_showRewardView(string jsonRewardCodeArray, int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showRewardView", jsonRewardCodeArray, handlerNum);
    }
    
    public static void nm_uiview_showFreeChargeView(int handlerNum) {
        _activityClass.CallStatic("nm_uiview_showFreeChargeView", handlerNum);
    }

    /// <summary>
    /// message and jsonPlayerIDArray go through untouched. The reply carries only an NMResult for a
    /// SendPushNotificationDelegate.
    /// </summary>
    public static void nm_push_sendPushNotification(string message, string jsonPlayerIDArray, int handlerNum) {
        _activityClass.CallStatic("nm_push_sendPushNotification", message, jsonPlayerIDArray, handlerNum);
    }

    /// <summary>
    /// Same as nm_push_sendPushNotification with notificationID inserted between message and the
    /// player array; the argument order must match the Java method.
    /// </summary>
    public static void nm_push_sendPushNotificationWithNotificationID(string message, int notificationID, string jsonPlayerIDArray, int handlerNum) {
        _activityClass.CallStatic("nm_push_sendPushNotificationWithNotificationID", message, notificationID, jsonPlayerIDArray, handlerNum);
    }

    /// <summary>
    /// The reply carries only an NMResult, decoded in nm_push_setUsePushNotification_callback.
    /// </summary>
    public static void nm_push_setUsePushNotification(bool use, int handlerNum) {
        _activityClass.CallStatic("nm_push_setUsePushNotification", use, handlerNum);
    }

    public static void nm_push_setUsePushNotificationWithNotificationID(bool use, int notificationID, int handlerNum) {
        _activityClass.CallStatic("nm_push_setUsePushNotificationWithNotificationID", use, notificationID, handlerNum);
    }

    /// <summary>
    /// The answer is not returned here: it arrives as an NMResult plus one bool in
    /// nm_push_getUsePushNotification_callback.
    /// </summary>
    public static void nm_push_getUsePushNotification(int handlerNum) {
        _activityClass.CallStatic("nm_push_getUsePushNotification", handlerNum);
    }

    /// <summary>
    /// The answer arrives as a list of NMUsePush in nm_push_getUsePushNotificationList_callback.
    /// </summary>
    public static void nm_push_getUsePushNotificationList(int handlerNum) {
        _activityClass.CallStatic("nm_push_getUsePushNotificationList", handlerNum);
    }

    /// <summary>
    /// Synchronous, with five arguments in a fixed order; the int comes straight from Java.
    /// jsonExtras, like the other JSON parameters here, is forwarded as an unparsed string.
    /// </summary>
    public static int nm_push_setLocalNotification(int sec, string message, int notificationID, string soundFileName, string jsonExtras) {
        return _activityClass.CallStatic<int>("nm_push_setLocalNotification", sec, message, notificationID, soundFileName, jsonExtras);
    }

    /// <summary>
    /// Synchronous; the bool from Java is returned as is.
    /// </summary>
    public static bool nm_push_cancelLocalNotification(int localPushID) {
        return _activityClass.CallStatic<bool>("nm_push_cancelLocalNotification", localPushID);
    }

    /// <summary>
    /// The profile comes back through nm_facebook_requestMyProfile_callback, which may hand the
    /// delegate null instead of a profile.
    /// </summary>
    public static void nm_facebook_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_facebook_requestMyProfile", handlerNum);
    }

    public static void nm_facebook_requestFriends(int handlerNum) {
        _activityClass.CallStatic("nm_facebook_requestFriends", handlerNum);
    }

    /// <summary>
    /// The invite IDs come back as a list of strings in nm_facebook_inviteFriends_callback.
    /// </summary>
    public static void nm_facebook_inviteFriends(string message, string title, int handlerNum) {
        _activityClass.CallStatic("nm_facebook_inviteFriends", message, title, handlerNum);
    }

    public static void nm_facebook_requestInviters(int handlerNum) {
        _activityClass.CallStatic("nm_facebook_requestInviters", handlerNum);
    }

    /// <summary>
    /// The player IDs travel as one JSON string; the reply carries only an NMResult.
    /// </summary>
    public static void nm_facebook_deleteInviters(string jsonplayerIDArray, int handlerNum) {
        _activityClass.CallStatic("nm_facebook_deleteInviters", jsonplayerIDArray, handlerNum);
    }

    /// <summary>
    /// imagePath is forwarded as a string; C# does not open or check the file.
    /// </summary>
    public static void nm_facebook_postPhoto(string message, string imagePath, int handlerNum) {
        _activityClass.CallStatic("nm_facebook_postPhoto", message, imagePath, handlerNum);
    }

    /// <summary>
    /// Seven arguments in the order the Java method expects; any of the text fields is passed
    /// through exactly as given.
    /// </summary>
    public static void nm_facebook_postStatusUpdate(string message, string name, string picture, string link, string caption, string description, int handlerNum) {
        _activityClass.CallStatic("nm_facebook_postStatusUpdate", message, name, picture, link, caption, description, handlerNum);
    }

    public static void nm_kakao_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_kakao_requestMyProfile", handlerNum);
    }

    public static void nm_kakao_requestFriends(int handlerNum) {
        _activityClass.CallStatic("nm_kakao_requestFriends", handlerNum);
    }

    /// <summary>
    /// jsonTagDic is passed as an unparsed string. The reply, decoded in
    /// nm_kakao_sendMessage_callback, carries only an NMResult.
    /// </summary>
    public static void nm_kakao_sendMessage(string kakaoID, string templateID, string executeURL, string jsonTagDic, int handlerNum) {
        _activityClass.CallStatic("nm_kakao_sendMessage", kakaoID, templateID, executeURL, jsonTagDic, handlerNum);
    }

    /// <summary>
    /// Adds imagePath between templateID and executeURL; the argument order must match the Java
    /// method's parameter list.
    /// </summary>
    public static void nm_kakao_sendMessageWithBitmap(string kakaoID, string templateID, string imagePath, string executeURL, string jsonTagDic, int handlerNum) {
        _activityClass.CallStatic("nm_kakao_sendMessageWithBitmap", kakaoID, templateID, imagePath, executeURL, jsonTagDic, handlerNum);
    }

    public static void nm_kakao_postStory(string imagePath, string message, string executeURL, int handlerNum) {
        _activityClass.CallStatic("nm_kakao_postStory", imagePath, message, executeURL, handlerNum);
    }

    /// <summary>
    /// The reply carries only an NMResult for an UnregisterDelegate.
    /// </summary>
    public static void nm_kakao_unregister(int handlerNum) {
        _activityClass.CallStatic("nm_kakao_unregister", handlerNum);
    }

    /// <summary>
    /// Synchronous getter; the string comes straight from Java.
    /// </summary>
    public static string nm_kakao_getExecuteURL()
    {
        return _activityClass.CallStatic<string>("nm_kakao_getExecuteURL");
    }

    public static void nm_naver_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_naver_requestMyProfile", handlerNum);
    }

    public static void nm_googlePlus_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_googlePlus_requestMyProfile", handlerNum);
    }

    public static void nm_googlePlus_requestFriends(int handlerNum) {
        _activityClass.CallStatic("nm_googlePlus_requestFriends", handlerNum);
    }

    public static void nm_everyNetmarble_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_everyNetmarble_requestMyProfile", handlerNum);
    }

    public static void nm_everyNetmarble_requestFriends(int handlerNum) {
        _activityClass.CallStatic("nm_everyNetmarble_requestFriends", handlerNum);
    }

    public static void nm_appleGameCenter_requestMyProfile(int handlerNum) {
        _activityClass.CallStatic("nm_appleGameCenter_requestMyProfile", handlerNum);
    }

    public static void nm_appleGameCenter_requestFriends(int handlerNum) {
        _activityClass.CallStatic("nm_appleGameCenter_requestFriends", handlerNum);
    }

    public static void nm_appleGameCenterProfile_loadProfileImage(string appleFameCenterID, int handlerNum) {
    }

    public static void nm_appleGameCenterProfile_loadProfileThumbnailImage(string appleFameCenterID, int handlerNum) {
    }

    /// <summary>
    /// No handler number: game logs are sent without a reply to C#. jsonLogDataDic is forwarded as
    /// a string.
    /// </summary>
    public static void nm_log_sendGameLog(int logID, int detailID, string pcSeq, string jsonLogDataDic) {
        _activityClass.CallStatic("nm_log_sendGameLog", logID, detailID, pcSeq, jsonLogDataDic);
    }

    /// <summary>
    /// The work happens in Java. C# passes only the text and the cipher type number and returns
    /// Java's string as is.
    /// </summary>
    public static string nm_cipher_encrypt(string cleartext, int cipherTypeNum) {
        return _activityClass.CallStatic<string>("nm_cipher_encrypt", cleartext, cipherTypeNum);
    }

	/// <summary>
	/// Mirrors nm_cipher_encrypt: the encrypted string and cipherTypeNum go to Java, and its result
	/// is returned directly.
	/// </summary>
	public static string nm_cipher_decrypt(string encrypted, int cipherTypeNum) {
        return _activityClass.CallStatic<string>("nm_cipher_decrypt", encrypted, cipherTypeNum);
    }

    // Facebook
    public void nm_facebookJS_signIn_callback(string res) {
        // Unlike the callbacks further down, the facebookJS callbacks do no parsing. After
        // logging, each hands the raw res string to the matching NMFacebookManager method, which
        // does the decoding.
        NMLog.Log("nm_facebookJS_signIn_callback : " + res);
        
        NMFacebookManager.Instance.OnSignIn(res);
    }

    /// <summary>
    /// Same pass-through pattern: log, then forward res unchanged to NMFacebookManager.Instance.
    /// </summary>
    public void nm_facebookJS_requestMyProfile_callback(string res) {
        NMLog.Log("nm_facebookJS_requestMyProfile_callback : " + res);
        
        NMFacebookManager.Instance.OnRequestMyProfile(res);
    }

    public void nm_facebookJS_requestFriends_callback(string res) {
        NMLog.Log("nm_facebookJS_requestFriends_callback : " + res);
        
        NMFacebookManager.Instance.OnRequestFriends(res);
    }

    public void nm_facebookJS_inviteFriends_callback(string res) {
        NMLog.Log("nm_facebookJS_inviteFriends_callback : " + res);
        
        NMFacebookManager.Instance.OnInviteFriends(res);
    }

    public void nm_facebookJS_requestInviters_callback(string res) {
        NMLog.Log("nm_facebookJS_requestInviters_callback : " + res);
        
        NMFacebookManager.Instance.OnRequestInviters(res);
    }

    public void nm_facebookJS_deletableInviters_callback(string res) {
        NMLog.Log("nm_facebookJS_deletableInviters_callback : " + res);
        
        NMFacebookManager.Instance.OnDeletableInviters(res);
    }

    public void nm_facebookJS_deleteInviters_callback(string res) {
        NMLog.Log("nm_facebookJS_deleteInviters_callback : " + res);
        
        NMFacebookManager.Instance.OnDeleteInviters(res);
    }

    public void nm_facebookJS_postStatusUpdate_callback(string res) {
        NMLog.Log("nm_facebookJS_postStatusUpdate_callback : " + res);
        
        NMFacebookManager.Instance.OnPostStatusUpdate(res);
    }

    public void nm_facebookJS_postPhoto_callback(string res) {
        NMLog.Log("nm_facebookJS_postPhoto_callback : " + res);
        
        NMFacebookManager.Instance.OnPostPhoto(res);
    }

    // Session
    public void nm_session_signIn_callback(string res) {
        // The raw reply is logged before any field is read, so the log shows the complete payload
        // as received.
        NMLog.Log("nm_session_signIn_callback : " + res);

        // -1 is only the starting value. The handler number is the first field read in every
        // string callback in this class, and every later read depends on it coming first.
        int handlerNum = -1;
        // Each NMUnity.Get...Value call receives res by reference, and the calls run in a fixed
        // sequence. A field's position in that sequence therefore decides what it is read as, and
        // the order must match the Java side exactly.
        NMUnity.GetIntValue(ref res, ref handlerNum);

        // Indexing a Dictionary with a missing key throws KeyNotFoundException, so the delegate
        // must be stored under this number before the request goes out. A stored null passes the
        // lookup and is skipped by the check below.
        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            // A delegate of any other type ends the method without invoking anything and without
            // reading the rest of the payload.
            if (handler is NMSession.SignInDelegate)
            {

                // The NMResult comes right after the handler number, before the option count.
                NMResult result = NMUnity.GetResultValue(ref res);

                int channelConnectOptionListLength = 0;
                NMUnity.GetIntValue(ref res, ref channelConnectOptionListLength);

                // This list stays null when the count is zero or negative, so the SignInDelegate
                // receives null rather than an empty list when there are no options. The list
                // callbacks further down pass empty lists instead.
                List<NMChannelConnectOption> channelConnectOptionList = null;
                if (channelConnectOptionListLength > 0)
                {
                    channelConnectOptionList = new List<NMChannelConnectOption>();
                    // Each option takes four reads in the order type, playerID, channel,
                    // channelID. With a count of 2, eight reads follow the count, and the second
                    // option's type is the fifth of them.
                    for (int item = 0; item < channelConnectOptionListLength; item++)
                    {
                        int channelConnectOptionType = 0;
                        string playerID = null;
                        int channel = 0;
                        string channelID = null;

                        NMUnity.GetIntValue(ref res, ref channelConnectOptionType);
                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetIntValue(ref res, ref channel);
                        NMUnity.GetStringValue(ref res, ref channelID);

                        // Enum casts do not validate, so an int with no named NMChannel or
                        // NMChannelConnectOptionType member still converts and is passed along.
                        NMChannel ch = (NMChannel)channel;
                        NMChannelConnectOptionType ccot =
                            (NMChannelConnectOptionType)channelConnectOptionType;
                        NMChannelConnectOption co = new NMChannelConnectOption(ccot, playerID, ch, channelID);
                        channelConnectOptionList.Add(co);
                    }
                }

                ((NMSession.SignInDelegate)handler)(result, channelConnectOptionList);
            }
        }
    }

    /// <summary>
    /// Reply to nm_session_setChannelSignIn. After the handler number and NMResult, one int is read
    /// and cast to NMChannel for the SetChannelSignInDelegate.
    /// </summary>
    public void nm_session_setChannelSignIn_callback(string res) {
        NMLog.Log("nm_session_setChannelSignIn_callback : " + res);
        
        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMSession.SetChannelSignInDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int channel = 0;
                NMUnity.GetIntValue(ref res, ref channel);
                // The cast keeps any int value, named member or not, so the delegate may receive a
                // channel value that has no NMChannel name.
                NMChannel nMChannel = (NMChannel)channel;

                ((NMSession.SetChannelSignInDelegate)handler)(result, nMChannel);
            }
        }
    }

    /// <summary>
    /// Decodes the same layout as nm_session_signIn_callback for a ConnectToChannelDelegate:
    /// handler number, NMResult, option count, then four fields per option. A count of zero or less
    /// yields a null list here too.
    /// </summary>
    public void nm_session_connectToChannel_callback(string res) {
        NMLog.Log("nm_session_connectToChannel_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMSession.ConnectToChannelDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int channelConnectOptionListLength = 0;
                NMUnity.GetIntValue(ref res, ref channelConnectOptionListLength);

                List<NMChannelConnectOption> channelConnectOptionList = null;
                if (channelConnectOptionListLength > 0)
                {
                    channelConnectOptionList = new List<NMChannelConnectOption>();
                    for (int item = 0; item < channelConnectOptionListLength; item++)
                    {
                        int channelConnectOptionType = 0;
                        string playerID = null;
                        int channel = 0;
                        string channelID = null;

                        NMUnity.GetIntValue(ref res, ref channelConnectOptionType);
                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetIntValue(ref res, ref channel);
                        NMUnity.GetStringValue(ref res, ref channelID);

                        NMChannel ch = (NMChannel)channel;
                        NMChannelConnectOptionType ccot =
                            (NMChannelConnectOptionType)channelConnectOptionType;
                        NMChannelConnectOption co = new NMChannelConnectOption(ccot, playerID, ch, channelID);
                        channelConnectOptionList.Add(co);
                    }
                }

                ((NMSession.ConnectToChannelDelegate)handler)(result, channelConnectOptionList);
            }
        }
    }

    /// <summary>
    /// Only the handler number and NMResult are read; anything after them in res is left unread.
    /// </summary>
    public void nm_session_selectChannelConnectOption_callback(string res) {
        NMLog.Log("nm_session_selectChannelConnectOption_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMSession.SelectChannelConnectOptionDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMSession.SelectChannelConnectOptionDelegate)handler)(result);
            }
        }
    }

    /// <summary>
    /// Status-only reply: handler number, then NMResult, then the DisconnectFromChannelDelegate is
    /// invoked.
    /// </summary>
    public void nm_session_disconnectFromChannel_callback(string res) {
        NMLog.Log("nm_session_disconnectFromChannel_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMSession.DisconnectFromChannelDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMSession.DisconnectFromChannelDelegate)handler)(result);
            }
        }
    }

    /// <summary>
    /// Completes a DisconnectFromChannelDelegate without any Java payload. The handler number
    /// arrives directly as an int, and the NMResult is built locally with code 0 and message
    /// "Success" instead of being parsed.
    /// </summary>
    public void nm_session_disconnectFromChannel_callback_temp(int handlerNum) {
        NMLog.Log("nm_session_disconnectFromChannel_callback_temp : " + handlerNum.ToString());

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMSession.DisconnectFromChannelDelegate)
            {
                // Every call builds the same NMResult, so the delegate sees identical values each
                // time this path runs.
                NMResult result = new NMResult("DRAVELIO_DOMAIN", 0, "Success");

                ((NMSession.DisconnectFromChannelDelegate)handler)(result);
            }
        }
    }

    // UiView
    public void nm_uiview_showNoticeView_callback(string res) {
        // The show-view callbacks share one layout: the handler number, then a single int cast to
        // NMUiViewState. No NMResult is read, unlike the request callbacks.
        NMLog.Log("nm_uiview_showNoticeView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            // Every show-view reply expects the same ShowViewDelegate type, so one delegate shape
            // serves all these views.
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                // The later cast to NMUiViewState is unchecked, so any int the Java side sends
                // reaches the delegate.
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    /// <summary>
    /// Same layout and handling as the notice-view callback above.
    /// </summary>
    public void nm_uiview_showPromotionView_callback(string res) {
        NMLog.Log("nm_uiview_showPromotionView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    public void nm_uiview_showCouponView_callback(string res) {
        NMLog.Log("nm_uiview_showCouponView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    public void nm_uiview_showCustomerSupportView_callback(string res) {
        NMLog.Log("nm_uiview_showCustomerSupportView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    public void nm_uiview_showGameReviewView_callback(string res) {
        NMLog.Log("nm_uiview_showGameReviewView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    /// <summary>
    /// Reads the handler number, NMResult and a count, then four strings per entry: rewardCode,
    /// useYn, iconFilePath, name. A count of 3 means twelve string reads; a count of zero or less
    /// leaves the list empty but not null.
    /// </summary>
    public void nm_uiview_requestRewardViewData_callback(string res) {
        NMLog.Log("nm_uiview_requestRewardViewData_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.RequestRewardViewDataDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                // Created before the count is checked, so the delegate always receives a list
                // object, possibly empty.
                List<NMRewardViewData> rewardViewDataList = new List<NMRewardViewData>();
                if (listLength > 0)
                {
                    // The four reads per entry must stay in this order; swapping two of them would
                    // put one field's value into the other.
                    for (int item = 0; item < listLength; item++)
                    {
                        string rewardCode = null;
                        string useYn = null;
                        string iconFilePath = null;
                        string name = null;

                        NMUnity.GetStringValue(ref res, ref rewardCode);
                        NMUnity.GetStringValue(ref res, ref useYn);
                        NMUnity.GetStringValue(ref res, ref iconFilePath);
                        NMUnity.GetStringValue(ref res, ref name);

                        rewardViewDataList.Add(new NMRewardViewData(rewardCode, useYn, iconFilePath, name));
                    }
                }

                ((NMUiView.RequestRewardViewDataDelegate)handler)(result, rewardViewDataList);
            }
        }
    }

    /// <summary>
    /// Despite taking the same reward codes as the data request, this reply is decoded as a
    /// show-view state for a ShowViewDelegate, not as reward data.
    /// </summary>
    public void nm_uiview_showRewardView_callback(string res) {
        NMLog.Log("nm_uiview_showRewardView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }
    
    /// <summary>
    /// Decoded exactly like the other show-view replies: handler number, then one view-state int.
    /// </summary>
    public void nm_uiview_showFreeChargeView_callback(string res) {
        NMLog.Log("nm_uiview_showCustomerSupportView_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMUiView.ShowViewDelegate)
            {
                int uiViewState = 0;
                NMUnity.GetIntValue(ref res, ref uiViewState);

                ((NMUiView.ShowViewDelegate)handler)((NMUiViewState)uiViewState);
            }
        }
    }

    // Push
    public void nm_push_sendPushNotification_callback(string res) {
        // Push replies that carry only a status read the handler number and NMResult and stop
        // there.
        NMLog.Log("nm_push_sendPushNotification_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMPush.SendPushNotificationDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMPush.SendPushNotificationDelegate)handler)(result);
            }
        }
    }

    public void nm_push_setUsePushNotification_callback(string res) {
        NMLog.Log("nm_push_setUsePushNotification_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMPush.SetUsePushNotificationDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMPush.SetUsePushNotificationDelegate)handler)(result);
            }
        }
    }

    /// <summary>
    /// Adds one bool after the NMResult and passes both to a GetUsePushNotificationDelegate.
    /// </summary>
    public void nm_push_getUsePushNotification_callback(string res) {
        NMLog.Log("nm_push_getUsePushNotification_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMPush.GetUsePushNotificationDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                bool use = true;
                NMUnity.GetBoolValue(ref res, ref use);

                ((NMPush.GetUsePushNotificationDelegate)handler)(result, use);
            }
        }
    }

    /// <summary>
    /// Each entry is an int notificationID followed by a bool, two reads per entry. With a count of
    /// 2 the reads go ID, bool, ID, bool.
    /// </summary>
    public void nm_push_getUsePushNotificationList_callback(string res) {
        NMLog.Log("nm_push_getUsePushNotificationList_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMPush.GetUsePushNotificationListDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                // The list is created up front, so a count of zero or less reaches the delegate as
                // an empty list, not null.
                List<NMUsePush> usePushList = new List<NMUsePush>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        int notificationID = 0;
                        bool use = true;

                        NMUnity.GetIntValue(ref res, ref notificationID);
                        NMUnity.GetBoolValue(ref res, ref use);

                        usePushList.Add(new NMUsePush(notificationID, use));
                    }
                }

                ((NMPush.GetUsePushNotificationListDelegate)handler)(result, usePushList);
            }
        }
    }

    // Facebook
    public void nm_facebook_requestMyProfile_callback(string res) {
        // Profile fields arrive as playerID, playerName, emailAddress. The delegate gets null
        // instead of a profile when playerID is null or empty, so a missing profile and an empty
        // ID look the same to the caller.
        NMLog.Log("nm_facebook_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string playerID = null;
                string playerName = null;
                string emailAddress = null;

                NMUnity.GetStringValue(ref res, ref playerID);
                NMUnity.GetStringValue(ref res, ref playerName);
                NMUnity.GetStringValue(ref res, ref emailAddress);

                NMFacebookProfile facebookProfile = null;
                // All three strings are read before this check, so later fields stay aligned even
                // when no profile is built.
                if ((playerID != null) && (playerID.Length > 0))
                {
                    facebookProfile = new NMFacebookProfile(playerID, playerName, emailAddress);
                }

                ((NMFacebook.RequestMyProfileDelegate)handler)(result, facebookProfile);
            }
        }
    }

    /// <summary>
    /// Friends use the same three fields per entry as the own-profile reply, but every entry is
    /// added without the empty-ID check, so an entry with an empty playerID still appears in the
    /// list.
    /// </summary>
    public void nm_facebook_requestFriends_callback(string res) {
        NMLog.Log("nm_facebook_requestFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.RequestFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMFacebookProfile> facebookProfileList = new List<NMFacebookProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string playerID = null;
                        string playerName = null;
                        string emailAddress = null;

                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetStringValue(ref res, ref playerName);
                        NMUnity.GetStringValue(ref res, ref emailAddress);

                        facebookProfileList.Add(new NMFacebookProfile(playerID, playerName, emailAddress));
                    }
                }

                ((NMFacebook.RequestFriendsDelegate)handler)(result, facebookProfileList);
            }
        }
    }

    /// <summary>
    /// Each entry is a single string, and the delegate receives the IDs in the order they were
    /// read. With a count of 0 the list is empty.
    /// </summary>
    public void nm_facebook_inviteFriends_callback(string res) {
        NMLog.Log("nm_facebook_inviteFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.InviteFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<string> inviteIDList = new List<string>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string inviteID = null;
                        NMUnity.GetStringValue(ref res, ref inviteID);

                        inviteIDList.Add(inviteID);
                    }
                }

                ((NMFacebook.InviteFriendsDelegate)handler)(result, inviteIDList);
            }
        }
    }

    /// <summary>
    /// Same three-field layout and unconditional adding as nm_facebook_requestFriends_callback, for
    /// a RequestInvitersDelegate.
    /// </summary>
    public void nm_facebook_requestInviters_callback(string res) {
        NMLog.Log("nm_facebook_requestInviters_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.RequestInvitersDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMFacebookProfile> facebookProfileList = new List<NMFacebookProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string playerID = null;
                        string playerName = null;
                        string emailAddress = null;

                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetStringValue(ref res, ref playerName);
                        NMUnity.GetStringValue(ref res, ref emailAddress);

                        facebookProfileList.Add(new NMFacebookProfile(playerID, playerName, emailAddress));
                    }
                }

                ((NMFacebook.RequestInvitersDelegate)handler)(result, facebookProfileList);
            }
        }
    }

    /// <summary>
    /// Status-only reply: handler number, NMResult, then the DeleteInvitersDelegate.
    /// </summary>
    public void nm_facebook_deleteInviters_callback(string res) {
        NMLog.Log("nm_facebook_deleteInviters_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.DeleteInvitersDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMFacebook.DeleteInvitersDelegate)handler)(result);
            }
        }
    }

    public void nm_facebook_postPhoto_callback(string res) {
        NMLog.Log("nm_facebook_postPhoto_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.PostPhotoDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMFacebook.PostPhotoDelegate)handler)(result);
            }
        }
    }

    public void nm_facebook_postStatusUpdate_callback(string res) {
        NMLog.Log("nm_facebook_postStatusUpdate_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMFacebook.PostStatusUpdateDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMFacebook.PostStatusUpdateDelegate)handler)(result);
            }
        }

    }

    // Kakao
    public void nm_kakao_requestMyProfile_callback(string res) {
        // A Kakao profile is seven fields: five strings (userName, id, userID, authCode,
        // storyAuthParam) and then two bools (isStoryAuth, isFastLogin). A profile is built only
        // when id is non-empty; otherwise the delegate receives null.
        NMLog.Log("nm_kakao_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMKakao.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string userName = null;
                string id = null;
                string userID = null;
                string authCode = null;
                string storyAuthParam = null;
                bool isStoryAuth = false;
                bool isFastLogin = false;

                NMUnity.GetStringValue(ref res, ref userName);
                NMUnity.GetStringValue(ref res, ref id);
                NMUnity.GetStringValue(ref res, ref userID);
                NMUnity.GetStringValue(ref res, ref authCode);
                NMUnity.GetStringValue(ref res, ref storyAuthParam);
                NMUnity.GetBoolValue(ref res, ref isStoryAuth);
                NMUnity.GetBoolValue(ref res, ref isFastLogin);

                NMKakaoProfile kakaoProfile = null;
                // The check uses id, the second field read, not userName or userID.
                if ((id != null) && (id.Length > 0))
                {
                    kakaoProfile = new NMKakaoProfile(userName, id, userID, authCode, storyAuthParam, isStoryAuth, isFastLogin);
                }

                ((NMKakao.RequestMyProfileDelegate)handler)(result, kakaoProfile);
            }
        }
    }

    /// <summary>
    /// The payload holds two length-prefixed lists back to back, each entry seven fields long. For
    /// counts 2 and 1 that is one count, fourteen reads, a second count, then seven more reads.
    /// Neither list filters entries on id.
    /// </summary>
    public void nm_kakao_requestFriends_callback(string res) {
        NMLog.Log("nm_kakao_requestFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMKakao.RequestFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMKakaoProfile> kakaoProfileList = new List<NMKakaoProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string userName = null;
                        string id = null;
                        string userID = null;
                        string authCode = null;
                        string storyAuthParam = null;
                        bool isStoryAuth = false;
                        bool isFastLogin = false;

                        NMUnity.GetStringValue(ref res, ref userName);
                        NMUnity.GetStringValue(ref res, ref id);
                        NMUnity.GetStringValue(ref res, ref userID);
                        NMUnity.GetStringValue(ref res, ref authCode);
                        NMUnity.GetStringValue(ref res, ref storyAuthParam);
                        NMUnity.GetBoolValue(ref res, ref isStoryAuth);
                        NMUnity.GetBoolValue(ref res, ref isFastLogin);

                        kakaoProfileList.Add(new NMKakaoProfile(userName, id, userID, authCode, storyAuthParam, isStoryAuth, isFastLogin));
                    }
                }

                // This is read only after the first loop has consumed every friend entry. Reading
                // it earlier would take a friend's field as the count.
                int appFriendsListLength = 0;
                NMUnity.GetIntValue(ref res, ref appFriendsListLength);

                List<NMKakaoProfile> kakaoAppFriendsList = new List<NMKakaoProfile>();
                if (appFriendsListLength > 0)
                {
                    for (int item = 0; item < appFriendsListLength; item++)
                    {
                        string userName = null;
                        string id = null;
                        string userID = null;
                        string authCode = null;
                        string storyAuthParam = null;
                        bool isStoryAuth = false;
                        bool isFastLogin = false;

                        NMUnity.GetStringValue(ref res, ref userName);
                        NMUnity.GetStringValue(ref res, ref id);
                        NMUnity.GetStringValue(ref res, ref userID);
                        NMUnity.GetStringValue(ref res, ref authCode);
                        NMUnity.GetStringValue(ref res, ref storyAuthParam);
                        NMUnity.GetBoolValue(ref res, ref isStoryAuth);
                        NMUnity.GetBoolValue(ref res, ref isFastLogin);

                        kakaoAppFriendsList.Add(new NMKakaoProfile(userName, id, userID, authCode, storyAuthParam, isStoryAuth, isFastLogin));
                    }
                }

                ((NMKakao.RequestFriendsDelegate)handler)(result, kakaoProfileList, kakaoAppFriendsList);
            }
        }
    }

    public void nm_kakao_sendMessage_callback(string res) {
        NMLog.Log("nm_kakao_sendMessage_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMKakao.SendMessageDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMKakao.SendMessageDelegate)handler)(result);
            }
        }
    }

    public void nm_kakao_postStory_callback(string res) {
        NMLog.Log("nm_kakao_postStory_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMKakao.PostStoryDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMKakao.PostStoryDelegate)handler)(result);
            }
        }
    }

    public void nm_kakao_unregister_callback(string res) {
        NMLog.Log("nm_kakao_unregister_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMKakao.UnregisterDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                ((NMKakao.UnregisterDelegate)handler)(result);
            }
        }
    }

    // Naver
    public void nm_naver_requestMyProfile_callback(string res) {
        // Seven fields: six strings, then an int for gender. Unlike the other providers, the
        // profile is created when nickname is non-empty rather than id, so a reply with an id but
        // no nickname gives the delegate null.
        NMLog.Log("nm_naver_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMNaver.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string id = null;
                string nickname = null;
                string email = null;
                string name = null;
                string accessToken = null;
                string oauthToken = null;
                int gender = 2;

                NMUnity.GetStringValue(ref res, ref id);
                NMUnity.GetStringValue(ref res, ref nickname);
                NMUnity.GetStringValue(ref res, ref email);
                NMUnity.GetStringValue(ref res, ref name);
                NMUnity.GetStringValue(ref res, ref accessToken);
                NMUnity.GetStringValue(ref res, ref oauthToken);
                NMUnity.GetIntValue(ref res, ref gender);

                NMNaverProfile profile = null;
                // Every field has already been read at this point, so skipping the profile does
                // not disturb the read order.
                if ((nickname != null) && (nickname.Length > 0))
                {
                    profile = new NMNaverProfile(id, nickname, email, name, accessToken, oauthToken, gender);
                }

                ((NMNaver.RequestMyProfileDelegate)handler)(result, profile);
            }
        }
    }

    // GooglePlus
    public void nm_googlePlus_requestMyProfile_callback(string res) {
        // Four strings (displayName, userID, email, accountName), then the gender int; a profile
        // is built only when userID is non-empty.
        NMLog.Log("nm_googlePlus_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMGooglePlus.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string displayName = null;
                string userID = null;
                string email = null;
                string accountName = null;
                int gender = 2;

                NMUnity.GetStringValue(ref res, ref displayName);
                NMUnity.GetStringValue(ref res, ref userID);
                NMUnity.GetStringValue(ref res, ref email);
                NMUnity.GetStringValue(ref res, ref accountName);
                NMUnity.GetIntValue(ref res, ref gender);

                NMGooglePlusProfile profile = null;
                if ((userID != null) && (userID.Length > 0))
                {
                    profile = new NMGooglePlusProfile(displayName, userID, email, accountName, gender);
                }

                ((NMGooglePlus.RequestMyProfileDelegate)handler)(result, profile);
            }
        }
    }

    /// <summary>
    /// Two back-to-back lists of five-field entries in the same order as the own-profile reply;
    /// neither list filters entries on userID.
    /// </summary>
    public void nm_googlePlus_requestFriends_callback(string res) {
        NMLog.Log("nm_googlePlus_requestFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMGooglePlus.RequestFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMGooglePlusProfile> profileList = new List<NMGooglePlusProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string displayName = null;
                        string userID = null;
                        string email = null;
                        string accountName = null;
                        int gender = 2;

                        NMUnity.GetStringValue(ref res, ref displayName);
                        NMUnity.GetStringValue(ref res, ref userID);
                        NMUnity.GetStringValue(ref res, ref email);
                        NMUnity.GetStringValue(ref res, ref accountName);
                        NMUnity.GetIntValue(ref res, ref gender);

                        profileList.Add(new NMGooglePlusProfile(displayName, userID, email, accountName, gender));
                    }
                }

                // Read only once the first list has been fully consumed; its position depends on
                // the first count being correct.
                int appFriendsListLength = 0;
                NMUnity.GetIntValue(ref res, ref appFriendsListLength);

                List<NMGooglePlusProfile> appFriendsProfileList = new List<NMGooglePlusProfile>();
                if (appFriendsListLength > 0)
                {
                    for (int item = 0; item < appFriendsListLength; item++)
                    {
                        string displayName = null;
                        string userID = null;
                        string email = null;
                        string accountName = null;
                        int gender = 2;

                        NMUnity.GetStringValue(ref res, ref displayName);
                        NMUnity.GetStringValue(ref res, ref userID);
                        NMUnity.GetStringValue(ref res, ref email);
                        NMUnity.GetStringValue(ref res, ref accountName);
                        NMUnity.GetIntValue(ref res, ref gender);

                        appFriendsProfileList.Add(new NMGooglePlusProfile(displayName, userID, email, accountName, gender));
                    }
                }

                ((NMGooglePlus.RequestFriendsDelegate)handler)(result, profileList, appFriendsProfileList);
            }
        }
    }

    // EveryNetmarble
    public void nm_everyNetmarble_requestMyProfile_callback(string res) {
        // Six strings in the order nickName, name, mobile, birthday, cryptedNo, emailAddress. The
        // delegate type is reached through the NMEveryNetmarble alias at the top of the file.
        NMLog.Log("nm_everyNetmarble_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMEveryNetmarble.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string nickName = null;
                string name = null;
                string mobile = null;
                string birthday = null;
                string cryptedNo = null;
                string emailAddress = null;

                NMUnity.GetStringValue(ref res, ref nickName);
                NMUnity.GetStringValue(ref res, ref name);
                NMUnity.GetStringValue(ref res, ref mobile);
                NMUnity.GetStringValue(ref res, ref birthday);
                NMUnity.GetStringValue(ref res, ref cryptedNo);
                NMUnity.GetStringValue(ref res, ref emailAddress);

                NMEveryNetmarbleProfile profile = null;
                // The profile exists only when name, the second field, is non-empty; nickName
                // alone is not enough.
                if ((name != null) && (name.Length > 0))
                {
                    profile = new NMEveryNetmarbleProfile(nickName, name, mobile, birthday, cryptedNo, emailAddress);
                }

                ((NMEveryNetmarble.RequestMyProfileDelegate)handler)(result, profile);
            }
        }
    }

    /// <summary>
    /// Two lists of six-string entries back to back. With counts 0 and 3, the first loop is
    /// skipped, the second count is read right after the first, and eighteen string reads follow.
    /// </summary>
    public void nm_everyNetmarble_requestFriends_callback(string res) {
        NMLog.Log("nm_everyNetmarble_requestFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMEveryNetmarble.RequestFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMEveryNetmarbleProfile> profileList = new List<NMEveryNetmarbleProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string nickName = null;
                        string name = null;
                        string mobile = null;
                        string birthday = null;
                        string cryptedNo = null;
                        string emailAddress = null;

                        NMUnity.GetStringValue(ref res, ref nickName);
                        NMUnity.GetStringValue(ref res, ref name);
                        NMUnity.GetStringValue(ref res, ref mobile);
                        NMUnity.GetStringValue(ref res, ref birthday);
                        NMUnity.GetStringValue(ref res, ref cryptedNo);
                        NMUnity.GetStringValue(ref res, ref emailAddress);

                        profileList.Add(new NMEveryNetmarbleProfile(nickName, name, mobile, birthday, cryptedNo, emailAddress));
                    }
                }

                // Reading this second count depends on the first loop having consumed exactly six
                // strings per friend.
                int appFriendsListLength = 0;
                NMUnity.GetIntValue(ref res, ref appFriendsListLength);

                List<NMEveryNetmarbleProfile> appFriendsProfileList = new List<NMEveryNetmarbleProfile>();
                if (appFriendsListLength > 0)
                {
                    for (int item = 0; item < appFriendsListLength; item++)
                    {
                        string nickName = null;
                        string name = null;
                        string mobile = null;
                        string birthday = null;
                        string cryptedNo = null;
                        string emailAddress = null;

                        NMUnity.GetStringValue(ref res, ref nickName);
                        NMUnity.GetStringValue(ref res, ref name);
                        NMUnity.GetStringValue(ref res, ref mobile);
                        NMUnity.GetStringValue(ref res, ref birthday);
                        NMUnity.GetStringValue(ref res, ref cryptedNo);
                        NMUnity.GetStringValue(ref res, ref emailAddress);

                        appFriendsProfileList.Add(new NMEveryNetmarbleProfile(nickName, name, mobile, birthday, cryptedNo, emailAddress));
                    }
                }

                ((NMEveryNetmarble.RequestFriendsDelegate)handler)(result, profileList, appFriendsProfileList);
            }
        }
    }

    // AppleGameCenter
    public void nm_appleGameCenter_requestMyProfile_callback(string res) {
        // Three strings in the order playerID, alias, displayName; the profile is built only when
        // alias is non-empty.
        NMLog.Log("nm_appleGameCenter_requestMyProfile_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMAppleGameCenter.RequestMyProfileDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string playerID = null;
                string alias = null;
                string displayName = null;

                NMUnity.GetStringValue(ref res, ref playerID);
                NMUnity.GetStringValue(ref res, ref alias);
                NMUnity.GetStringValue(ref res, ref displayName);

                NMAppleGameCenterProfile profile = null;
                if ((alias != null) && (alias.Length > 0))
                {
                    profile = new NMAppleGameCenterProfile(playerID, alias, displayName);
                }

                ((NMAppleGameCenter.RequestMyProfileDelegate)handler)(result, profile);
            }
        }
    }

    /// <summary>
    /// Two lists of three-string entries. Entries are added without the alias check used for the
    /// own-profile reply.
    /// </summary>
    public void nm_appleGameCenter_requestFriends_callback(string res) {
        NMLog.Log("nm_appleGameCenter_requestFriends_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMAppleGameCenter.RequestFriendsDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                int listLength = 0;
                NMUnity.GetIntValue(ref res, ref listLength);

                List<NMAppleGameCenterProfile> profileList = new List<NMAppleGameCenterProfile>();
                if (listLength > 0)
                {
                    for (int item = 0; item < listLength; item++)
                    {
                        string playerID = null;
                        string alias = null;
                        string displayName = null;

                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetStringValue(ref res, ref alias);
                        NMUnity.GetStringValue(ref res, ref displayName);

                        profileList.Add(new NMAppleGameCenterProfile(playerID, alias, displayName));
                    }
                }

                // Follows the first list's entries; with a first count of 2, six string reads sit
                // between the two counts.
                int appFriendsListLength = 0;
                NMUnity.GetIntValue(ref res, ref appFriendsListLength);

                List<NMAppleGameCenterProfile> appFriendsProfileList = new List<NMAppleGameCenterProfile>();
                if (appFriendsListLength > 0)
                {
                    for (int item = 0; item < appFriendsListLength; item++)
                    {
                        string playerID = null;
                        string alias = null;
                        string displayName = null;

                        NMUnity.GetStringValue(ref res, ref playerID);
                        NMUnity.GetStringValue(ref res, ref alias);
                        NMUnity.GetStringValue(ref res, ref displayName);

                        appFriendsProfileList.Add(new NMAppleGameCenterProfile(playerID, alias, displayName));
                    }
                }

                ((NMAppleGameCenter.RequestFriendsDelegate)handler)(result, profileList, appFriendsProfileList);
            }
        }
    }

    /// <summary>
    /// After the NMResult, the ID, width and height are read in that order to step through the
    /// payload. The delegate then receives the result together with the profileImage variable.
    /// </summary>
    public void nm_appleGameCenterProfile_loadProfileImage_callback(string res) {
        NMLog.Log("nm_appleGameCenterProfile_loadProfileImage_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMAppleGameCenterProfile.LoadProfileImageDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string appleGameCenterID = null;
                int width = 0;
                int height = 0;
                Texture2D profileImage = null;

                NMUnity.GetStringValue(ref res, ref appleGameCenterID);
                NMUnity.GetIntValue(ref res, ref width);
                NMUnity.GetIntValue(ref res, ref height);

                ((NMAppleGameCenterProfile.LoadProfileImageDelegate)handler)(result, profileImage);
            }
        }
    }

    /// <summary>
    /// Same layout and handling as the full-size image callback, for a
    /// LoadProfileThumbnailImageDelegate.
    /// </summary>
    public void nm_appleGameCenterProfile_loadProfileThumbnailImage_callback(string res) {
        NMLog.Log("nm_appleGameCenterProfile_loadProfileThumbnailImage_callback : " + res);

        int handlerNum = -1;
        NMUnity.GetIntValue(ref res, ref handlerNum);

        object handler = sHandlerMap[handlerNum];
        if (handler != null)
        {
            if (handler is NMAppleGameCenterProfile.LoadProfileThumbnailImageDelegate)
            {
                NMResult result = NMUnity.GetResultValue(ref res);

                string appleGameCenterID = null;
                int width = 0;
                int height = 0;
                Texture2D profileThumbnailImage = null;

                NMUnity.GetStringValue(ref res, ref appleGameCenterID);
                NMUnity.GetIntValue(ref res, ref width);
                NMUnity.GetIntValue(ref res, ref height);

                ((NMAppleGameCenterProfile.LoadProfileThumbnailImageDelegate)handler)(result, profileThumbnailImage);
            }
        }
    }
}
