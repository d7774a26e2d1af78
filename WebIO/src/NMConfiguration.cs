using UnityEngine;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Every setting except the plugin version lives in the native layer. Nothing is cached here, so
/// each getter returns the native value at the time of the call.
/// </summary>
public class NMConfiguration 
{
	#region public function
	/// <summary>
	/// Gets the SDK version.
	/// </summary>
	/// <returns>The SDK version.</returns>
	public static string GetSDKVersion()
	{
		return NMUnityController.nm_configuration_getSDKVersion();
	}
	
	/// <summary>
	/// Gets the unity plugin version.
	/// </summary>
	/// <returns>The unity plugin version.</returns>
	public static string GetUnityPluginVersion()
	{    
		// Read from the managed NMUnity.version rather than from native code, so it can differ
		// from GetSDKVersion.
		return NMUnity.version;
	}

	/// <summary>
	/// Gets the game code.
	/// </summary>
	/// <returns>The game code.</returns>
	public static string GetGameCode()
	{
		return NMUnityController.nm_configuration_getGameCode();
	}
	
	/// <summary>
	/// Sets the game code.
	/// </summary>
	/// <param name="gameCode">Game code.</param>
	public static void SetGameCode(string gameCode)
	{
		NMUnityController.nm_configuration_setGameCode(gameCode);
	}
	
	/// <summary>
	/// Gets the zone.
	/// </summary>
	/// <returns>The zone.</returns>
	public static string GetZone()
	{
		return NMUnityController.nm_configuration_getZone();
	}
	
	/// <summary>
	/// Sets the zone.
	/// </summary>
	/// <param name="zone">Zone.</param>
	public static void SetZone(string zone)
	{
		NMUnityController.nm_configuration_setZone(zone);
	}
	
	/// <summary>
	/// Gets the market.
	/// </summary>
	/// <returns>The market.</returns>
	public static string GetMarket()
	{
		return NMUnityController.nm_configuration_getMarket();
	}
	
	/// <summary>
	/// Sets the market.
	/// </summary>
	/// <param name="market">Market.</param>
	public static void SetMarket(string market)
	{
		NMUnityController.nm_configuration_setMarket(market);
	}
	
	/// <summary>
	/// Gets a value indicating whether to use the log.
	/// </summary>
	/// <returns>Use log.</returns>
	public static bool GetUseLog()
	{
		return NMUnityController.nm_configuration_getUseLog();
	}
	
	/// <summary>
	/// Sets a value indicating whether to use the log.
	/// </summary>
	/// <param name="use">Use.</param>
	public static void SetUseLog(bool use)
	{
		NMUnityController.nm_configuration_setUseLog(use);
	}
	
	/// <summary>
	/// Gets the http time out sec.
	/// </summary>
	/// <returns>The http time out sec.</returns>
	public static int GetHttpTimeOutSec()
	{
		// The value is in seconds and is passed through unchanged, with no range check here.
		return NMUnityController.nm_configuration_getHttpTimeOutSec();
	}
	
	/// <summary>
	/// Sets the http time out sec.
	/// </summary>
	/// <param name="sec">Http time out sec.</param>
	public static void SetHttpTimeOutSec(int sec)
	{
		NMUnityController.nm_configuration_setHttpTimeOutSec(sec);
	}

	/// <summary>
	/// Gets the max game log data count.
	/// </summary>
	/// <returns>The max game log data count.</returns>
	public static int GetMaxGameLogDataCount()
	{
		return NMUnityController.nm_configuration_getMaxGameLogDataCount();
	}
	
	/// <summary>
	/// Sets the max game log data count.
	/// </summary>
	/// <param name="count">Count.</param>
	public static void SetMaxGameLogDataCount(int count)
	{
		// No clamping happens here, so zero or a negative count reaches the native side as given.
		NMUnityController.nm_configuration_setMaxGameLogDataCount(count);
	}
	
	/// <summary>
	/// Gets the send game log data interval min.
	/// </summary>
	/// <returns>The send game log data interval min.</returns>
	public static int GetSendGameLogDataIntervalMin()
	{
		return NMUnityController.nm_configuration_getSendGameLogDataIntervalMin();
	}

	/// <summary>
	/// Sets the send game log data interval min.
	/// </summary>
	/// <param name="min">Minute.</param>
	public static void SetSendGameLogDataIntervalMin(int min)
	{
		// The value is in minutes and is passed on as given, with no check for zero or negative
		// values.
		NMUnityController.nm_configuration_setSendGameLogDataIntervalMin(min);
	}

	/// <summary>
	/// Indicates whether game is global enabled.
	/// </summary>
	/// <returns><c>true</c>, if is global game game is global, <c>false</c> otherwise.</returns>
	public static bool IsGlobalGame()
	{
		return NMUnityController.nm_configuration_isGlobalGame();
	}
	
	/// <summary>
	/// Sets a value indicating whether the game is global.
	/// </summary>
	/// <param name="isGlobalGame">Is global game.</param>
	public static void SetGlobalGame(bool isGlobalGame)
	{
		NMUnityController.nm_configuration_setGlobalGame(isGlobalGame);
	}
	
	
	/// <summary>
	/// Gets a value indicating whether to use the heart beat.
	/// </summary>
	/// <returns>Use heart beat.</returns>
	public static bool GetUseHeartBeat()
	{
		return NMUnityController.nm_configuration_getUseHeartBeat();
	}

	/// <summary>
	/// Sets a value indicating whether to  use the heart beat.
	/// </summary>
	/// <param name="use">Use.</param>
	public static void SetUseHeartBeat(bool use)
	{
		NMUnityController.nm_configuration_setUseHeartBeat(use);
	}
	
	/// <summary>
	/// Gets a value indicating whether to use the facebook login view in app.
	/// </summary>
	/// <returns>Use facebook login view in app.</returns>
	public static bool GetUseFacebookLoginViewInApp()
	{
		return NMUnityController.nm_configuration_getUseFacebookLoginViewInApp();
	}
	
	/// <summary>
	/// Sets a value indicating whether to use the facebook login view in app.
	/// </summary>
	/// <param name="use">Use.</param>
	public static void SetUseFacebookLoginViewInApp(bool use)
	{
		NMUnityController.nm_configuration_setUseFacebookLoginViewInApp(use);
	}

	/// <summary>
	/// Gets the language.
	/// </summary>
	/// <returns>The language.</returns>
	public static NMLanguage GetLanguage()
	{
		// The native int is cast without a check. A number with no matching NMLanguage member
		// still comes back as that value typed as NMLanguage.
		return (NMLanguage)NMUnityController.nm_configuration_getLanguage();
	}
	
	/// <summary>
	/// Sets the language.
	/// </summary>
	/// <param name="language">Language.</param>
	public static void SetLanguage(NMLanguage language)
	{
		// Sent as the enum's underlying int, so the member values must match the native side's
		// numbering.
		NMUnityController.nm_configuration_setLanguage((int)language);
	}
	#endregion

}
