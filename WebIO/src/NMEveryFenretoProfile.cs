/*
 * Read-only profile of one NMEveryFenreto user: player ID, service ID, nickname, two image URLs
 * and a status message, all set once in the constructor and not changed afterwards. Unlike the
 * Game Center profile it carries URLs rather than loading images itself, so a caller fetches
 * images from ProfileImageURL or ProfileThumbnailImageURL.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMEveryFenretoProfile 
{
	#region Constructor
	public NMEveryFenretoProfile(string playerID, string everyFenretoID, string nickname, string profileImageURL, string profileThumbnailImageURL, string statusMessage)
	{
		this.playerID					= playerID;
		this.everyFenretoID					= everyFenretoID;
		this.nickname					= nickname;
		this.profileImageURL			= profileImageURL;
		this.profileThumbnailImageURL	= profileThumbnailImageURL;
		this.statusMessage				= statusMessage;
	}
	#endregion
	
	#region Overrided function
	public override string ToString()
	{
		// Joins every field into one log line; null fields appear as empty text, since string
		// concatenation treats null as empty.
		return "[NMEveryFenretoProfile] PlayerID(" + playerID + "), EveryFenretoID(" + everyFenretoID 
			+ "), Nickname(" + nickname + "), ProfileImageURL(" + profileImageURL + "), profileThumbnailImageURL(" + profileThumbnailImageURL+") StatusMessage(" + statusMessage + ")";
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
	
	public string EveryFenretoID
	{
		get
		{
			return everyFenretoID;
		}
	}
	
	public string Nickname
	{
		get
		{
			return nickname;
		}
	}
	
	public string ProfileImageURL
	{
		get
		{
			return profileImageURL;
		}
	}

	public string ProfileThumbnailImageURL
	{
		get
		{
			return profileThumbnailImageURL;
		}
	}
	
	public string StatusMessage
	{
		get
		{
			return statusMessage;
		}
	}
	#endregion
	#region members
	private string playerID			= null;
	private string everyFenretoID	= null;
	private string nickname			= null;
	private string profileImageURL	= null;
	private string profileThumbnailImageURL = null;
	private string statusMessage	= null;

    #endregion
}
