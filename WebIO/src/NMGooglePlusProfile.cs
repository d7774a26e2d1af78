/*
 * Read-only Google+ profile with IDs, nickname, image URL and gender, all fixed at construction.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMGooglePlusProfile 
{
	#region Constructor
	public NMGooglePlusProfile(string playerID, string googlePlusID, string nickname, string profileImageURL, int gender)
	{
		this.playerID				= playerID;
		this.googlePlusID			= googlePlusID;
		this.nickname				= nickname;
		this.profileImageURL		= profileImageURL;
		// The native layer supplies gender as an int, and the enum cast accepts any value. A
		// number with no NMGender member is kept as is and printed by ToString as a number rather
		// than a name.
		this.gender					= (NMGender)gender;
	}
	#endregion
	
	#region Overrided function
	public override string ToString()
	{
		return "[NMGooglePlusProfile] PlayerID(" + playerID + "), GooglePlusID(" + googlePlusID 
			+ "), Nickname(" + nickname + "), ProfileImageURL(" + profileImageURL + "), Gender(" + gender + ")";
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
	
	public string GooglePlusID
	{
		get
		{
			return googlePlusID;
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
	
	public NMGender Gender
	{
		get
		{
			return gender;
		}
	}
	#endregion

	#region members
	private string playerID			= null;
	private string googlePlusID		= null;
	private string nickname			= null;
	private string profileImageURL	= null;
	private NMGender gender			= 0;
	#endregion
}
