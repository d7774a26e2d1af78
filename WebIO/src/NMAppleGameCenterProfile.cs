/*
 * Holds one Game Center player's identifiers and nickname as read-only values set once in the
 * constructor, and starts native loads of that player's profile images. The two load methods
 * follow the same pattern as the requests in NMAppleGameCenter. Each registers the callback under
 * a fresh handler number, then passes appleGameCenterID with that number to native code, which
 * answers later through the matching delegate with a Texture2D.
 */
using System;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMAppleGameCenterProfile 
{
	#region Constructor
	public NMAppleGameCenterProfile(string playerID, string appleGameCenterID, string nickname)
	{
		this.playerID				= playerID;
		this.appleGameCenterID		= appleGameCenterID;
		this.nickname				= nickname;
	}
	#endregion
	#region Overrided function
	public override string ToString()
	{
		// Used for logging; null fields show as empty text because string concatenation treats
		// null as empty.
		return "[NMAppleGameCenterProfile] PlayerID(" + playerID + "), AppleGameCenterID(" + appleGameCenterID 
			+ "), nickname(" + nickname + ")";
	}
	#endregion

	#region public function
	/// <summary>
	/// LoadProfileImage the Apple GameCenter profile image. 
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void LoadProfileImage(LoadProfileImageDelegate callback)
	{
		NMLog.Log ("[NMAppleGameCenterProfile] LoadProfileImage");
		
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		// The image is chosen only by appleGameCenterID, so a profile built with a null ID sends
		// null to the native side.
		NMUnityController.nm_appleGameCenterProfile_loadProfileImage(appleGameCenterID, handlerNum);
		
	}
	

	/// <summary>
	/// LoadProfileThumbnailImage the Apple GameCenter profile thumbnail image.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void LoadProfileThumbnailImage(LoadProfileThumbnailImageDelegate callback)
	{
		NMLog.Log ("[NMAppleGameCenterProfile] LoadProfileThumbnailImage");
		
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_appleGameCenterProfile_loadProfileThumbnailImage(appleGameCenterID, handlerNum);
		
	}
	#endregion

	#region public properties
	public string PlayerID
	{
		get
		{
			return playerID;
		}
	}
	
	public string AppleGameCenterID
	{
		get {
			return appleGameCenterID;
		}
	}

	public string Nickname
	{
		get 
		{
			return nickname;
		}
	}
		
	#endregion
	#region members
	private string playerID			= null;
	private string appleGameCenterID	= null;
	private string nickname			= null;
	private Texture2D profileImage	= null;
	private Texture2D profileThumbnailImage = null;
	#endregion

	#region Internal Delegate
	public delegate void LoadProfileImageDelegate(NMResult result, Texture2D profileImage);
	public delegate void LoadProfileThumbnailImageDelegate(NMResult result, Texture2D profileThumbnailImage);
	#endregion

}
