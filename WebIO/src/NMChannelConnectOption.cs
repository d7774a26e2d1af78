/*
 * Immutable record of one channel link: an option type, a player ID, a channel and that channel's
 * ID, all fixed by the constructor and exposed through getters.
 */
using System;
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMChannelConnectOption 
{
	#region Constructor
	public NMChannelConnectOption(NMChannelConnectOptionType type, string playerID, NMChannel channel, string channelID)
	{
		this.playerID					= playerID;
		this.channel			= channel;
		this.channelID					= channelID;
		this.type						= type;
	}
	#endregion
	
	#region Overrided function
	public override string ToString()
	{
		// Channel is cast to int so the log shows its numeric value, while Type prints through
		// enum ToString as its member name.
		return "[NMChannelConnectOption] Type(" + type + "), PlayerID(" + playerID + "), Channel("+ (int)channel + "), ChannelID(" + channelID + ")";
	}
	#endregion
	#region public properties
	public NMChannelConnectOptionType Type
	{
	    get 
		{
			return type;
		}
	}

	public string PlayerID
	{
		get 
		{
			return playerID;
		}
	}

	public NMChannel Channel
	{
		get 
		{
			return channel;
		}
	}

	public string ChannelID
	{
		get 
		{
			return channelID;
		}
	}
	
	#endregion
	#region members
	private string playerID			= null;
	private NMChannel channel		= 0;
	private string channelID		= null;
	private NMChannelConnectOptionType type = 0;
	#endregion
}
