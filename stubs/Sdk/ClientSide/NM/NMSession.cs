// Stand-in for the publisher SDK's session. It is compiled into the client's assembly, as its
// delegates take the client's own copies of the SDK's NMChannel and NMChannelConnectOption. There
// is no publisher server here: a sign-in answers at once with success for the one local player,
// whose id is made once and kept in PlayerPrefs, and a new session token; connecting a channel
// (Facebook, Google, Game Center...) answers success with the local player as that channel's user.
// Nothing leaves the device.

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class NMSession
{
	public delegate void SignInDelegate(NMResult result, List<NMChannelConnectOption> channelConnectOptionList);
	public delegate void SetChannelSignInDelegate(NMResult result, NMChannel channel);
	public delegate void ConnectToChannelDelegate(NMResult result, List<NMChannelConnectOption> channelConnectOptionList);
	public delegate void SelectChannelConnectOptionDelegate(NMResult result);
	public delegate void DisconnectFromChannelDelegate(NMResult result);

	private const string PLAYER_ID_KEY = "NMSession.PlayerID";

	public static NMSession GetInstance()
	{
		if (instance == null)
		{
			instance = new NMSession();
		}
		return instance;
	}

	public static bool CreateSession()
	{
		NMLog.Log("[NMSession] CreateSession");
		// The SDK brings its controller object, which receives the native side's replies.
		if (NMUnity.Instance.Controller == null)
			new GameObject("NMUnityController", typeof(NMUnityController));
		return true;
	}

	/// <summary>
	/// The callback gets no channel options: the local player has no other account to choose.
	/// </summary>
	public void SignIn(SignInDelegate callback)
	{
		if (string.IsNullOrEmpty(playerID))
		{
			playerID = PlayerPrefs.GetString(PLAYER_ID_KEY, string.Empty);
			if (string.IsNullOrEmpty(playerID))
			{
				playerID = Guid.NewGuid().ToString("N").ToUpperInvariant();
				PlayerPrefs.SetString(PLAYER_ID_KEY, playerID);
			}
		}
		gameToken = Guid.NewGuid().ToString("N");
		NMLog.Log("[NMSession] SignIn PlayerID:" + playerID);
		if (callback != null)
		{
			callback(Success(), null);
		}
	}

	public void ConnectToChannel(NMChannel channel, ConnectToChannelDelegate callback)
	{
		NMLog.Log("[NMSession] ConnectToChannel " + channel);
		channelIDs[channel] = playerID;
		if (callback != null)
		{
			callback(Success(), null);
		}
	}

	public void SelectChannelConnectOption(NMChannelConnectOption option, SelectChannelConnectOptionDelegate callback)
	{
		NMLog.Log("[NMSession] SelectChannelConnectOption " + option);
		if (callback != null)
		{
			callback(Success());
		}
	}

	public void DisconnectFromChannel(NMChannel channel, DisconnectFromChannelDelegate callback)
	{
		NMLog.Log("[NMSession] DisconnectFromChannel " + channel);
		channelIDs.Remove(channel);
		if (callback != null)
		{
			callback(Success());
		}
	}

	/// <summary>
	/// Null before the first sign-in.
	/// </summary>
	public string GetPlayerID() { return playerID; }
	public string GetGameToken() { return gameToken; }

	/// <summary>
	/// Null for a channel that is not connected.
	/// </summary>
	public string GetChannelID(NMChannel channel)
	{
		string channelID;
		return channelIDs.TryGetValue(channel, out channelID) ? channelID : null;
	}

	public string GetCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	private static NMResult Success()
	{
		return new NMResult("DRAVELIO_DOMAIN", NMResultCode.SUCCESS, "Success");
	}

	private static NMSession instance;
	private string playerID = null;
	private string gameToken = null;
	private Dictionary<NMChannel, string> channelIDs = new Dictionary<NMChannel, string>();
}
