using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 플랫폼 로그인 / 프로필 / 친구 처리
/// Each request keeps its caller's callback and asks the bridge (KakaoFenreto); the bridge answers
/// through the matching *_Result method, which hands the result to that callback once.
/// </summary>
public class KakaoManager : MonoBehaviour
{
	public delegate void CallBackFunc(string param, bool success);

	public string myUserId = string.Empty;				//	게임상 ID
	public string myNickName = string.Empty;
	public string myProfileUrl = string.Empty;			//	프로필 사진 URL
	public bool myMessageBlocked = false;				//	메시지 수신 차단 여부

	CallBackFunc signInDel;
	CallBackFunc setInfoDel;
	CallBackFunc myProfileDel;
	CallBackFunc friendsDel;
	CallBackFunc facebookDel;
	CallBackFunc googlePlusDel;
	CallBackFunc gameCenterDel;
	CallBackFunc disconnectFacebookDel;
	CallBackFunc disconnectGooglePlusDel;
	CallBackFunc disconnectGameCenterDel;
	CallBackFunc unregisterDel;
	CallBackFunc inviteDel;
	CallBackFunc feedDel;

	bool waitingSignIn = false;

	/// <summary>
	/// Send errors the messaging service answers with, and the popup type each one gets: 1 too
	/// many messages today, 2 too many to this friend, 3 the friend refuses messages, 4 the friend
	/// has left the app, 5 too many this month. Any other code is type 0.
	/// </summary>
	static readonly Dictionary<int, int> errorMessageTypes = new Dictionary<int, int>()
	{
		{ -10, 1 },
		{ -14, 2 },
		{ -17, 3 },
		{ -31, 4 },
		{ -32, 5 },
	};

	private static KakaoManager _instance = null;
	public static KakaoManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(KakaoManager)) as KakaoManager;

				if (_instance == null)
				{
					GameObject _object = new GameObject("KakaoManager");
					_instance = _object.AddComponent<KakaoManager>();
				}
			}

			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// True from SignIn until the session answers, since the session may bring back a Facebook
	/// channel on its own while it signs in.
	/// </summary>
	public bool IsWaitingAutoSignInFacebook { get { return waitingSignIn; } }

	public bool IsConnectedToFacebook { get { return IsConnectedTo(NMChannel.Facebook); } }
	public bool IsConnectedToGooglePlus { get { return IsConnectedTo(NMChannel.GooglePlus); } }
	public bool IsConnectedToAppleGameCenter { get { return IsConnectedTo(NMChannel.AppleGameCenter); } }

	bool IsConnectedTo(NMChannel channel)
	{
		return !string.IsNullOrEmpty(NMSession.GetInstance().GetChannelID(channel));
	}

	public bool IsSignedIn()
	{
		return !string.IsNullOrEmpty(NMSession.GetInstance().GetPlayerID());
	}

	/// <summary>
	/// The slot is emptied before the call, so a callback may start the same request again.
	/// </summary>
	void Answer(ref CallBackFunc del, string param, bool success)
	{
		CallBackFunc callBack = del;
		del = null;
		if (callBack != null)
		{
			callBack(param, success);
		}
	}

	#region 로그인
	public void SignIn(CallBackFunc del)
	{
		signInDel = del;
		waitingSignIn = true;
		KakaoFenreto.Instance.SignIn();
	}

	/// <summary>
	/// The signed-in player is the session's player; the profile may rename it later.
	/// </summary>
	public void SignIn_Result(bool success)
	{
		waitingSignIn = false;
		if (success)
		{
			myUserId = NMSession.GetInstance().GetPlayerID();
		}
		Answer(ref signInDel, myUserId, success);
	}

	public void SetKakaoInfoForFenreto(CallBackFunc del)
	{
		setInfoDel = del;
		KakaoFenreto.Instance.NmssMid_StartSecurity(myUserId, NMSession.GetInstance().GetGameToken());
	}

	public void SetKakaoInfoForNetmarbleResult(string param, bool success)
	{
		Answer(ref setInfoDel, param, success);
	}

	public void Unregister(CallBackFunc del, string param)
	{
		unregisterDel = del;
		KakaoFenreto.Instance.KakaoUnregister();
	}

	public void UnregisterResult(bool success)
	{
		Answer(ref unregisterDel, string.Empty, success);
	}
	#endregion

	#region 프로필 / 친구
	/// <summary>
	/// Without a Facebook channel there is no profile to fetch, and the session's player answers
	/// at once.
	/// </summary>
	public void RequestMyProfile(CallBackFunc del)
	{
		myProfileDel = del;
		if (IsConnectedToFacebook)
		{
			KakaoFenreto.Instance.RequestMyProfile();
			return;
		}

		if (string.IsNullOrEmpty(myUserId))
		{
			myUserId = NMSession.GetInstance().GetPlayerID();
		}
		Answer(ref myProfileDel, myUserId, !string.IsNullOrEmpty(myUserId));
	}

	public void RequestMyProfile_Result(NMFacebookProfile profile)
	{
		myUserId = profile.PlayerID;
		myNickName = profile.Name;
		myProfileUrl = profile.ProfileImageURL;
		Answer(ref myProfileDel, myUserId, true);
	}

	public void RequestFriends(CallBackFunc del)
	{
		friendsDel = del;
		KakaoFenreto.Instance.RequestFriends();
	}

	public void RequestFriends_Result(bool success)
	{
		Answer(ref friendsDel, string.Empty, success);
	}

	/// <summary>
	/// param is the message the request carries.
	/// </summary>
	public void InviteFriends(CallBackFunc del, string param)
	{
		inviteDel = del;
		KakaoFenreto.Instance.RequestDialog(string.Empty, param, string.Empty, string.Empty, string.Empty, string.Empty);
	}

	public void FacebookRequestDialog_Result(string param, bool success)
	{
		Answer(ref inviteDel, param, success);
	}

	public void FacebookFeedDialog(string name, string desc, string pictureUrl, CallBackFunc del)
	{
		feedDel = del;
		KakaoFenreto.Instance.FeedDialog(name, desc, pictureUrl);
	}

	public void FacebookFeedDialog_Result(bool success)
	{
		Answer(ref feedDel, string.Empty, success);
	}

	public int GetErrorMessageType(int errorCode)
	{
		int type = 0;
		errorMessageTypes.TryGetValue(errorCode, out type);
		return type;
	}
	#endregion

	#region 채널 연결
	public void ConnectToFacebook(CallBackFunc del, string param = "")
	{
		facebookDel = del;
		KakaoFenreto.Instance.ConnectToFacebook();
	}

	public void ConnectToFacebook_Result(bool success)
	{
		Answer(ref facebookDel, string.Empty, success);
	}

	public void ConnectToGooglePlus(CallBackFunc del, string param = "")
	{
		googlePlusDel = del;
		KakaoFenreto.Instance.ConnectToGooglePlus();
	}

	public void ConnectToGooglePlus_Result(bool success)
	{
		Answer(ref googlePlusDel, string.Empty, success);
	}

	public void ConnectToAppleGameCenter(CallBackFunc del, string param = "")
	{
		gameCenterDel = del;
		KakaoFenreto.Instance.ConnectToAppleGameCenter();
	}

	public void ConnectToAppleGameCenter_Result(bool success)
	{
		Answer(ref gameCenterDel, string.Empty, success);
	}

	public void DisconnectFromFacebook(CallBackFunc del, string param)
	{
		disconnectFacebookDel = del;
		KakaoFenreto.Instance.DisconnectFromFacebook();
	}

	public void DisconnectFromFacebook_Result(bool success)
	{
		Answer(ref disconnectFacebookDel, string.Empty, success);
	}

	public void DisconnectFromGooglePlus(CallBackFunc del, string param)
	{
		disconnectGooglePlusDel = del;
		KakaoFenreto.Instance.DisconnectFromGooglePlus();
	}

	public void DisconnectFromGooglePlus_Result(bool success)
	{
		Answer(ref disconnectGooglePlusDel, string.Empty, success);
	}

	public void DisconnectFromAppleGameCenter(CallBackFunc del, string param)
	{
		disconnectGameCenterDel = del;
		KakaoFenreto.Instance.DisconnectFromAppleGameCenter();
	}

	public void DisconnectFromAppleGameCenter_Result(bool success)
	{
		Answer(ref disconnectGameCenterDel, string.Empty, success);
	}

	public void ShowAchievementProgress()
	{
		KakaoFenreto.Instance.ShowAchievementProgress();
	}

	public void ShowLeaderboard()
	{
		KakaoFenreto.Instance.ShowLeaderboard();
	}
	#endregion

	/// <summary>
	/// Forgets the player and every pending request, as on a return to the first scene.
	/// </summary>
	public void ResetAllInfo()
	{
		myUserId = string.Empty;
		myNickName = string.Empty;
		myProfileUrl = string.Empty;
		myMessageBlocked = false;
		waitingSignIn = false;

		signInDel = setInfoDel = myProfileDel = friendsDel = null;
		facebookDel = googlePlusDel = gameCenterDel = null;
		disconnectFacebookDel = disconnectGooglePlusDel = disconnectGameCenterDel = null;
		unregisterDel = inviteDel = feedDel = null;
	}
}
