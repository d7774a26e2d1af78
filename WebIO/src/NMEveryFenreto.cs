/*
 * Requests the player's own profile and friend lists for the NMEveryFenreto service through native
 * code. Both methods register the optional callback in NMUnityController.sHandlerMap under a
 * number from getHandlerNum and pass that number to the native entry point. The reply later
 * reaches the delegate stored under that number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMEveryFenreto
{

	#region public function
	/// <summary>
	/// Requests my profile.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("[NMEveryFenreto] RequestMyProfile");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		// A null callback is not registered, but the native request is still sent.
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_everyNetmarble_requestMyProfile (handlerNum);
		
		
	}
	

	/// <summary>
	/// Requests the friends.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log ("[NMEveryFenreto] RequestFriends");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_everyNetmarble_requestFriends (handlerNum);
	}
	
	#endregion

	#region Internal Delegate
	public delegate void RequestMyProfileDelegate(NMResult result, NMEveryFenretoProfile everyFenretoProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMEveryFenretoProfile> appFriendProfileList, List<NMEveryFenretoProfile> nonAppFriendProfileList);
	#endregion 
}
