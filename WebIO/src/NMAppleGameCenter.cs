/*
 * Starts Apple Game Center profile and friend requests in native code and hands their answers back
 * through callbacks. Each request takes a number from NMUnityController.getHandlerNum and stores
 * the callback in NMUnityController.sHandlerMap under that number. It then passes the same number
 * to the native call, so the later reply can be matched to its delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMAppleGameCenter 
{
	#region public function
	/// <summary>
	/// Requests my Apple GameCenter profile.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("[NMAppleGameCenter] RequestMyProfile");
		
		int handlerNum = NMUnityController.getHandlerNum();
		
		// With a null callback nothing is stored, yet the native request is still made.
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_appleGameCenter_requestMyProfile (handlerNum);
		
	}
	

	/// <summary>
	/// Requests the Apple GameCenter friends.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestFriends(NMAppleGameCenter.RequestFriendsDelegate callback)
	{
		NMLog.Log ("[NMAppleGameCenter] RequestFriends");
		
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_appleGameCenter_requestFriends (handlerNum);
		
	}
	
	#endregion

	#region Internal Delegate
	public delegate void RequestMyProfileDelegate(NMResult result, NMAppleGameCenterProfile appleGameCenterProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMAppleGameCenterProfile> appFriendProfileList, List<NMAppleGameCenterProfile> nonAppFriendProfileList);
	#endregion 
}
