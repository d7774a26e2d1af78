/*
 * Requests the signed-in player's Google+ profile and friends through native code. Each method
 * registers its optional callback in NMUnityController.sHandlerMap under a number from
 * getHandlerNum and hands that number to the native call. The result is delivered later to the
 * delegate stored under that number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMGooglePlus 
{

	#region Public Method

	#region Common
	/// <summary>
	/// Requests my profile.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("[NMGooglePlus] RequestMyProfile");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		// A null callback is not stored; the native request is made anyway.
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_googlePlus_requestMyProfile (handlerNum);
		
		
	}
	
	/// <summary>
	/// Requests the friends.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log ("[NMGooglePlus] RequestFriends");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_googlePlus_requestFriends (handlerNum);
	}
	
	#endregion

	#endregion

	#region Internal Delegate
	public delegate void RequestMyProfileDelegate(NMResult result, NMGooglePlusProfile googlePlusProfile);
	/// <summary>
	/// Friends are returned in two lists, like the Kakao, Game Center and NMEveryFenreto friend
	/// delegates.
	/// </summary>
	public delegate void RequestFriendsDelegate(NMResult result, List<NMGooglePlusProfile> appFriendProfileList, List<NMGooglePlusProfile> nonAppFriendProfileList);
	#endregion 
	
}
