/*
 * Drives sign-in through a lazily created single instance. SignIn stores the handler number and
 * signs in to the auth manager, either directly with an existing Facebook token or after a
 * Facebook sign-in. The final result goes to the NMSession.SignInDelegate kept under that number
 * in NMUnityController.sHandlerMap. CreateSession only initializes the Facebook manager and logs
 * the outcome.
 */
using Facebook;
using Facebook.MiniJSON;

using System;

public class NMSessionManager 
{
	// Delegate
	public delegate void SignInDelegate(NMResult result);
		
	#region public function
	public static NMSessionManager Instance
	{
		get 
		{
			if (instance == null) 
			{
				instance	= new NMSessionManager();
			}
			return instance;
		}
	}
	#endregion
	
	#region private function
	private NMSessionManager()
	{
	}
	
		
	private void OnAuthSignIn(NMResult result)
	{
		// The stored callback is called only if it is an NMSession.SignInDelegate; its second
		// argument is always null here.
		object callbackObj	= NMUnityController.sHandlerMap[handlerNum];
		if(null != callbackObj  && callbackObj is NMSession.SignInDelegate)
		{
			((NMSession.SignInDelegate)callbackObj)(result,null);
		}
	}
	
	private void OnFacebookSign(NMResult result)
	{
		if (result.IsSuccess()) 
		{
			// Success moves on to auth sign-in with the new Facebook token; failure goes straight
			// to the caller.
			NMAuthManager.Instance.SignIn(NMFacebookManager.Instance.AccessToken,new NMAuthManager.SignInDelegate(OnAuthSignIn));
		}
		else 
		{
			object callbackObj	= NMUnityController.sHandlerMap[handlerNum];
			if(null != callbackObj  && callbackObj is NMSession.SignInDelegate)
			{
				((NMSession.SignInDelegate)callbackObj)(result,null);
			}
		}
	}
	
	private void OnGMC2Initialize(NMResult result)
	{
		NMLog.Log ("session initialize " + result);
		if (result.IsSuccess()) {
			NMLog.Log("Initialize success");
		}
        else {
			NMLog.Log("Fail to get draveLio constants");
		}
		  
	}
	
	#endregion
	
	#region public function
    public void SignIn(int handlerNum)
    {        
		// Only one number is kept, so a second SignIn before the first finishes makes both replies
		// go to the second caller.
		this.handlerNum		= handlerNum;
		
		
		// Both the earlier Facebook ID and its token must be present to skip the Facebook sign-in.
		if (NMFacebookManager.Instance.ExFacebookID != null 
		    && NMFacebookManager.Instance.ExFacebookAccessToken != null) 
		{
			NMAuthManager.Instance.SignIn(NMFacebookManager.Instance.ExFacebookAccessToken,new NMAuthManager.SignInDelegate(OnAuthSignIn));
		}
		else 
		{
			NMFacebookManager.Instance.SignIn(new NMFacebookManager.SignInDelegate(OnFacebookSign));
		}
		
    }
	
	
    public void CreateSession(string cbGameObject)
    {
		NMFacebookManager.Instance.Initialize(cbGameObject,new NMFacebookManager.InitializeDelegate(OnGMC2Initialize));
    }
	#endregion
	

	#region members
	private static NMSessionManager instance;
	private int	handlerNum		= 0;
	#endregion

}
