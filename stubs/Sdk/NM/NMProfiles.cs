// Stand-in for the publisher SDK's profile and view records that its replies carry (Facebook and
// Naver profiles, reward view data), the Naver channel's reply delegate and the promotion view types.
public class NMFacebookProfile
{
	#region Constructor
	public NMFacebookProfile(string playerID, string name, string emailAddress)
	{
		this.playerID		= playerID;
		this.name			= name;
		this.emailAddress	= emailAddress;
	}
	#endregion

	#region public properties
	public string PlayerID { get { return playerID; } }
	/// <summary>
	/// The reply names a Facebook profile by its player ID alone.
	/// </summary>
	public string FacebookID { get { return playerID; } }
	public string Name { get { return name; } }
	/// <summary>
	/// The reply carries no picture, so this is null.
	/// </summary>
	public string ProfileImageURL { get { return null; } }
	#endregion

	#region members
	private string playerID		= null;
	private string name			= null;
	private string emailAddress	= null;
	#endregion
}

public class NMNaverProfile
{
	public NMNaverProfile(string id, string nickname, string email, string name, string accessToken, string oauthToken, int gender)
	{
		this.id				= id;
		this.nickname		= nickname;
		this.email			= email;
		this.name			= name;
		this.accessToken	= accessToken;
		this.oauthToken		= oauthToken;
		this.gender			= gender;
	}

	private string id, nickname, email, name, accessToken, oauthToken;
	private int gender;
}

public class NMNaver
{
	public delegate void RequestMyProfileDelegate(NMResult result, NMNaverProfile naverProfile);
}

public class NMRewardViewData
{
	public NMRewardViewData(string rewardCode, string useYn, string iconFilePath, string name)
	{
		this.rewardCode		= rewardCode;
		this.useYn			= useYn;
		this.iconFilePath	= iconFilePath;
		this.name			= name;
	}

	private string rewardCode, useYn, iconFilePath, name;
}

public enum NMPromotionType
{
	Main
	, Event
}
