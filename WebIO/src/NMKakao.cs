/*
 * Bridges Kakao features to native code: profile and friend requests, template messages to a
 * friend with or without an image, posting a story, unregistering, and reading the execute URL.
 * The asynchronous methods get a number from NMUnityController.getHandlerNum and store the
 * optional callback in NMUnityController.sHandlerMap under it. They then call the native function
 * with that number, so the later reply finds its delegate. Methods with images encode the
 * Texture2D to PNG, save it under Application.persistentDataPath and pass only the file path.
 * GetExecuteURL is the only call that returns its value directly.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMKakao 
{

	#region Public Method

	#region Common
	/// <summary>
	/// Requests my profile.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestMyProfile(RequestMyProfileDelegate callback)
	{
		NMLog.Log ("[NMKakao] RequestMyProfile");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		// A null callback leaves nothing registered; the native request is sent regardless.
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_kakao_requestMyProfile (handlerNum);
		
		
	}
	
	/// <summary>
	/// Requests the friends.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void RequestFriends(RequestFriendsDelegate callback)
	{
		NMLog.Log ("[NMKakao] RequestFriends");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		NMUnityController.nm_kakao_requestFriends (handlerNum);
	}
	
	#endregion
	#region Story
	/// <summary>
	/// Sends the message.
	/// </summary>
	/// <param name="kakaoProfile">Kakao profile.</param>
	/// <param name="templateID">Template I.</param>
	/// <param name="executeURL">Execute UR.</param>
	/// <param name="tagDic">Tag dic.</param>
	/// <param name="callback">Callback.</param>
	public static void SendMessage(NMKakaoProfile kakaoProfile, string templateID, string executeURL, Dictionary<string, string> tagDic, SendMessageDelegate callback)
	{
		// Tag pairs are serialized to a JSON object string for the native call, so a tag name with
		// value x arrives as {"name":"x"}. kakaoProfile must be non-null because its KakaoID is
		// read for the log before the request.
		string tagMessage = Facebook.MiniJSON.Json.Serialize(tagDic);
		NMLog.Log ("[NMKakao] SendMessage kakaoID:" + kakaoProfile.KakaoID + ", templateID:" + templateID + ", executeURL:" + executeURL + ", tagDic:" + tagMessage);
        
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}

		// The message is addressed by KakaoID alone; no other profile field is sent.
		NMUnityController.nm_kakao_sendMessage (kakaoProfile.KakaoID, templateID, executeURL, tagMessage, handlerNum);

	}
	
	/// <summary>
	/// Sends the message.
	/// </summary>
	/// <param name="kakaoProfile">Kakao profile.</param>
	/// <param name="templateID">Template I.</param>
	/// <param name="texture">Texture.</param>
	/// <param name="executeURL">Execute UR.</param>
	/// <param name="tagDic">Tag dic.</param>
	/// <param name="callback">Callback.</param>
	public static void SendMessage(NMKakaoProfile kakaoProfile, string templateID, Texture2D texture, string executeURL, Dictionary<string, string> tagDic, SendMessageDelegate callback)
	{
		string tagMessage = Facebook.MiniJSON.Json.Serialize(tagDic);
		NMLog.Log ("[NMKakao] SendMessage kakaoID:" + kakaoProfile.KakaoID + ", templateID:" + templateID + ", executeURL:" + executeURL + ", tagDic:" + tagMessage);
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		// This overload needs a non-null, readable texture, unlike NMFacebook.PostPhoto, which
		// accepts a null texture.
		byte[] bytes = texture.EncodeToPNG();
		string imagePath = null;
	
		// PostStory uses the same file name, so a message image and a story image overwrite each
		// other on disk; WriteAllBytes replaces any existing file.
		imagePath = Application.persistentDataPath + "/PostStory.png";
		
		File.WriteAllBytes(imagePath, bytes);
		
		NMLog.Log("Image Path : " + imagePath);
		
		NMUnityController.nm_kakao_sendMessageWithBitmap (kakaoProfile.KakaoID, templateID, imagePath, executeURL, tagMessage, handlerNum);
		
	}
	#endregion
	
	#region Common
	/// <summary>
	/// Posts the story.
	/// </summary>
	/// <param name="texture">Texture.</param>
	/// <param name="message">Message.</param>
	/// <param name="executeURL">Execute UR.</param>
	/// <param name="callback">Callback.</param>
	public static void PostStory(Texture2D texture, string message, string executeURL, PostStoryDelegate callback)
	{
		NMLog.Log ("[NMKakao] PostStory message:" + message + ", executeURL:" + executeURL);

		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		// set  texture file	
		byte[] bytes = texture.EncodeToPNG();
		string imagePath = null;
		
		imagePath = Application.persistentDataPath + "/PostStory.png";
		
		File.WriteAllBytes(imagePath, bytes);
		
		NMUnityController.nm_kakao_postStory (imagePath, message, executeURL, handlerNum);
		
	}
	
	/// <summary>
	/// Unregister the specified callback.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void Unregister(UnregisterDelegate callback)
	{
		NMLog.Log ("[NMKakao] Unregister");
		
		// request
		int handlerNum = NMUnityController.getHandlerNum();
		
		if(null != callback)
		{
			NMUnityController.sHandlerMap.Add (handlerNum, callback);
		}
		
		// Only the handler number is passed; the callback receives just an NMResult.
		NMUnityController.nm_kakao_unregister (handlerNum);
		
	}
	
	/// <summary>
	/// Gets the execute URL.
	/// </summary>
	/// <returns>The execute UR.</returns>
	public static string GetExecuteURL()
	{    
		NMLog.Log ("[NMKakao] GetExecuteURL");
		// Synchronous: the native value is returned directly, with no handler number or callback.
		return NMUnityController.nm_kakao_getExecuteURL();
	}
	#endregion
	
	#endregion

	#region Internal Delegate
	public delegate void RequestMyProfileDelegate(NMResult result, NMKakaoProfile kakaoProfile);
	public delegate void RequestFriendsDelegate(NMResult result, List<NMKakaoProfile> appFriendProfileList, List<NMKakaoProfile> nonAppFriendProfileList);
	public delegate void SendMessageDelegate(NMResult result);
	public delegate void PostStoryDelegate(NMResult result);
	public delegate void UnregisterDelegate(NMResult result);
	#endregion
}
