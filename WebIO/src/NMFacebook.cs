/*
 * Wraps the Facebook features the native layer offers: reading the own profile and friends,
 * inviting friends, listing and deleting inviters, and posting photos or status updates. Every
 * method gets a handler number from NMUnityController.getHandlerNum and stores the optional
 * callback in NMUnityController.sHandlerMap under it. It then calls the native function with its
 * arguments and that number. The call returns at once and the answer arrives later through the
 * delegate registered for that number. DeleteInviters first turns the ID list into a JSON array,
 * and PostPhoto writes the texture to a PNG file and passes its path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMFacebook 
{
	#region Public Method

	#region Common
	/// <summary>
	/// Requests my profile.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("[NMFacebook] RequestMyProfile");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		// A null callback is skipped, but the request is still sent.
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_facebook_requestMyProfile (handlerNum);
    }
	
	/// <summary>
	/// Requests the friends.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log ("[NMFacebook] RequestFriends");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_facebook_requestFriends (handlerNum);
	}
	
    #endregion
    
    #region Group
	/// <summary>
	/// Invites the friends.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="title">Title.</param>
	/// <param name="callback">Callback.</param>
	public static void InviteFriends(string message, string title, InviteFriendsDelegate callback)
	{
		NMLog.Log ("[NMFacebook] InviteFriends message:" + message + ", title:" + title);
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_facebook_inviteFriends(message, title, handlerNum);

	}
	
	/// <summary>
	/// Requests the inviters.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestInviters(RequestInvitersDelegate callback)
	{
		NMLog.Log ("[NMFacebook] RequestInviters");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_facebook_requestInviters (handlerNum);
    }
	
	/// <summary>
	/// Deletes the inviters.
	/// </summary>
	/// <param name="playerIDList">Player I.</param>
	/// <param name="callback">Callback.</param>
	public static void DeleteInviters(List<string> playerIDList, DeleteInvitersDelegate callback)
	{
		NMLog.Log ("[NMFacebook] DeleteInviters");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}

        // The list is copied into an array that MiniJSON serializes as a JSON array of strings;
        // for the IDs a and b the native side receives the text ["a","b"]. playerIDList must not
        // be null, since Count is read here.
        var playerIds = new string[playerIDList.Count];
        int i = 0;
        foreach (string playerID in playerIDList)
		{
            playerIds[i] = playerID;
            i++;
        }
        NMUnityController.nm_facebook_deleteInviters(Facebook.MiniJSON.Json.Serialize(playerIds), handlerNum);
        
    }
    #endregion
    
    #region Write
    /// <summary>
    /// Posts the photo.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="texture">Texture.</param>
    /// <param name="callback">Callback.</param>
    public static void PostPhoto(String message, Texture2D texture, PostPhotoDelegate callback)
    {
		NMLog.Log ("[NMFacebook] PostPhoto [message:" + message + "]");
		
        // request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
        // Without a texture the native call gets a null image path, and the method returns before
        // touching the file system.
        if (texture == null) 
        {
			NMUnityController.nm_facebook_postPhoto(message, null, handlerNum);
            return;
        }
		
		
		// set  texture file	
		byte[] bytes = texture.EncodeToPNG();
		string imagePath = null;

		// The file name is fixed under the persistent data folder, so each call overwrites the
		// previous image; WriteAllBytes replaces an existing file.
		imagePath = Application.persistentDataPath + "/PostPhoto.png";
		
		File.WriteAllBytes(imagePath, bytes);
		
		// Only the path crosses to native code, not the image bytes.
		NMUnityController.nm_facebook_postPhoto(message, imagePath, handlerNum);
		
    }

	/// <summary>
	/// Posts the status update.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="name">Name.</param>
	/// <param name="picture">Picture.</param>
	/// <param name="link">Link.</param>
	/// <param name="caption">Caption.</param>
	/// <param name="description">Description.</param>
	/// <param name="callback">Callback.</param>
	public static void PostStatusUpdate(String message, String name, String picture, String link, String caption, String description, PostStatusUpdateDelegate callback)
	{
		NMLog.Log ("[NMFacebook] PostStatusUpdate");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		// All six strings go to native code as given; none is checked or logged here.
		NMUnityController.nm_facebook_postStatusUpdate(message, name, picture, link, caption, description, handlerNum);
	}
	
	#endregion

	#endregion
	#region Internal Delegate
    public delegate void RequestMyProfileDelegate(NMResult result, NMFacebookProfile facebookProfile);
    /// <summary>
    /// Unlike the other services, Facebook friends come back as a single list rather than split
    /// into app and non-app lists.
    /// </summary>
    public delegate void RequestFriendsDelegate(NMResult result, List<NMFacebookProfile> facebookProfileList);
    public delegate void InviteFriendsDelegate(NMResult result, List<string> facebookIDList);
    public delegate void RequestInvitersDelegate(NMResult result, List<NMFacebookProfile> facebookProfileList);
    public delegate void DeleteInvitersDelegate(NMResult result);
    public delegate void PostPhotoDelegate(NMResult result);
    public delegate void PostStatusUpdateDelegate(NMResult result);
    #endregion

}
