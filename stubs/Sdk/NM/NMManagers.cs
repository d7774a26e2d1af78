// Stand-in for the publisher SDK's Facebook and auth sign-in managers and its game-log queue.
// There is no Facebook or auth service here: a sign-in answers at once with success for the one
// local user and issues no token; the replies of the Facebook script bridge are only logged.

using System.Collections.Generic;

public class NMFacebookManager
{
	public delegate void InitializeDelegate(NMResult result);
	public delegate void SignInDelegate(NMResult result);

	public static NMFacebookManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMFacebookManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The id and token of an earlier Facebook session; none is kept here, so both stay null.
	/// </summary>
	public string ExFacebookID { get { return null; } }
	public string ExFacebookAccessToken { get { return null; } }
	public string AccessToken { get { return null; } }

	public void Initialize(string cbGameObject, InitializeDelegate callback)
	{
		NMLog.Log("[NMFacebookManager] Initialize cbGameObject:" + cbGameObject);
		if (callback != null)
		{
			callback(new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success"));
		}
	}

	public void SignIn(SignInDelegate callback)
	{
		NMLog.Log("[NMFacebookManager] SignIn");
		if (callback != null)
		{
			callback(new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success"));
		}
	}

	public void OnSignIn(string res) { OnReply("SignIn", res); }
	public void OnRequestMyProfile(string res) { OnReply("RequestMyProfile", res); }
	public void OnRequestFriends(string res) { OnReply("RequestFriends", res); }
	public void OnInviteFriends(string res) { OnReply("InviteFriends", res); }
	public void OnRequestInviters(string res) { OnReply("RequestInviters", res); }
	public void OnDeletableInviters(string res) { OnReply("DeletableInviters", res); }
	public void OnDeleteInviters(string res) { OnReply("DeleteInviters", res); }
	public void OnPostStatusUpdate(string res) { OnReply("PostStatusUpdate", res); }
	public void OnPostPhoto(string res) { OnReply("PostPhoto", res); }

	private void OnReply(string call, string res)
	{
		NMLog.Log("[NMFacebookManager] " + call + " reply : " + res);
	}

	private static NMFacebookManager instance;
}

public class NMAuthManager
{
	public delegate void SignInDelegate(NMResult result);

	public static NMAuthManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMAuthManager();
			}
			return instance;
		}
	}

	public void SignIn(string accessToken, SignInDelegate callback)
	{
		NMLog.Log("[NMAuthManager] SignIn");
		if (callback != null)
		{
			callback(new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success"));
		}
	}

	private static NMAuthManager instance;
}

public class NMLogDataQueueManager
{
	public static NMLogDataQueueManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMLogDataQueueManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// Takes one game log record; with no log server here it is written to the engine's log.
	/// </summary>
	public void AddGameLogData(Dictionary<string, object> logData)
	{
		NMLog.Log("[NMLogDataQueueManager] " + Facebook.MiniJSON.Json.Serialize(logData));
	}

	private static NMLogDataQueueManager instance;
}
