/*
 * Read-only Kakao profile holding player and Kakao IDs, nickname, image URL, hashed user key and
 * two flags, all set once in the constructor. NMKakao.SendMessage reads KakaoID from it to address
 * a message.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class NMKakaoProfile 
{

	#region Constructor
    public NMKakaoProfile(string playerID, string kakaoID, string nickname, string profileImageURL, string hashedUserKey, bool messageBlocked, bool supportedDevice)
	{
		this.playerID					= playerID;
		this.kakaoID					= kakaoID;
		this.nickname					= nickname;
		this.profileImageURL			= profileImageURL;
		// The key is stored and returned exactly as supplied; nothing here hashes it.
		this.hashedUserKey				= hashedUserKey;
		this.messageBlocked				= messageBlocked;
		this.supportedDevice			= supportedDevice;
	}
	#endregion
	
	#region Overrided function
	public override string ToString()
	{
        // messageBlocked is written as lowercase true or false by the ternary, while
        // supportedDevice goes through bool.ToString and appears as True or False.
        return "[NMKakaoProfile] PlayerID(" + playerID + "), KakaoID(" + kakaoID
			+ "), Nickname(" + nickname + "), ProfileImageURL(" + profileImageURL + "), HashedUserKey(" + hashedUserKey + "), MessageBlocked("+ (messageBlocked ? "true" : "false") +"), SupportedDevice(" + supportedDevice +")";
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
	
	public string KakaoID
	{
		get
		{
			return kakaoID;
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
	
	public string HashedUserKey
	{
		get
		{
			return hashedUserKey;
		}
	}

    public bool MessageBlocked
    {
        get
        {
            return messageBlocked;
        }
    }

    public bool SupportedDevice
    {
        get
        {
            return supportedDevice;
        }
    }
    #endregion
    #region members
    private string playerID			= null;
    private string kakaoID		= null;
    private string nickname			= null;
    private string profileImageURL	= null;
    private string hashedUserKey = null;
    /// <summary>
    /// Both flags default to false, but the only constructor always assigns them.
    /// </summary>
    private bool messageBlocked = false;
    private bool supportedDevice = false;
    #endregion
}
