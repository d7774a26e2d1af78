/// <summary>
/// Action kinds numbered from Initialize at 0, with None at -1 and Max at 10.
/// </summary>
[System.Serializable]
public enum eKakaoActionType
{
	None = -1,	
	Initialize = 0,
	Login,
	Logout,
	Unregister,
	LocalUser,
	Friends,
	SendMessage,
	SendInviteMessage,
	PostStory,
	SendPaymentInfo,
	Max,
}
