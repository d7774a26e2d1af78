using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 카카오 친구 관련 처리
/// </summary>
public class KakaoFriends : MonoBehaviour
{
    // 게임을 설치한 SNS 친구 (친구 목록의 SNS 친구)
    public static class FriendType
    {
        public const GameManager.MyFriendInfo.FriendType APP_USER = GameManager.MyFriendInfo.FriendType.Facebook;
    }

    /// <summary>
    /// messageBlocked, supportedDevice and hashedUserkey keep their defaults here because the add
    /// methods never set them.
    /// </summary>
    public class Friend
    {
        public string nickname = string.Empty;				//	유저 닉네임
        public string playerID = string.Empty;				//	게임상 ID
        public string facebookID = string.Empty;				//	페이스북 ID
        public bool messageBlocked = false;					//	일반 메시지 수신 차단 여부
        public string profileImageUrl = string.Empty;			//	프로필 사진 URL
        public bool supportedDevice = true;	//	게임 설치 여부 [ 현재는 IOS는 지원되지 않고 게임도 제작되지 않았음.]
        public string hashedUserkey = string.Empty;			//	친구의 앱 유저키
    }

    public Dictionary<string, Friend> appFriends = new Dictionary<string, Friend>();		//	앱을 하는 친구 리스트
    public Dictionary<string, Friend> nonAppFriends = new Dictionary<string, Friend>();		//	앱을 하지 않은 친구 리스트
    public int sendPrevLastIndex = 0; //마지막으로 요청한 친구 인덱스
    public int sendLastIndex = 0; //마지막으로 받은 친구 인덱스
    public int sendPrevLastIndexNotInstall = 0;
    public int sendLastIndexNotInstall = 0;

    private static KakaoFriends _instance = null;
    public static KakaoFriends Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses a component already in the scene before creating a new object, so only
                // one instance is used.
                _instance = FindObjectOfType(typeof(KakaoFriends)) as KakaoFriends;

                if (_instance == null)
                {
                    GameObject _object = new GameObject("KakaoFriends");
                    _instance = _object.AddComponent<KakaoFriends>();
                }
            }

            return _instance;
        }
    }

    void Awake()
    {
        // Keeps the friend lists alive across scene loads.
        DontDestroyOnLoad(this);
    }

    public void clear()
    {
        appFriends.Clear();
        nonAppFriends.Clear();
    }

    /// <summary>
    /// Zeroes the paging indexes as well as both lists; clear() leaves the indexes as they are.
    /// </summary>
    public void ResetAllInfo()
    {
        sendPrevLastIndex = 0;
        sendLastIndex = 0;
        sendPrevLastIndexNotInstall = 0;
        sendLastIndexNotInstall = 0;

        clear();
    }

    /// <summary>
    /// 앱친구 정보 추가하기
    /// </summary>
    /// <param name="facebookProfile"></param>
    public void AddAppFriend(NMFacebookProfile facebookProfile)
    {
        Friend friendInfo = new Friend();
        friendInfo.playerID = facebookProfile.PlayerID;
        friendInfo.facebookID = facebookProfile.FacebookID;
        friendInfo.nickname = facebookProfile.Name;
        friendInfo.profileImageUrl = facebookProfile.ProfileImageURL;
        // Dictionary.Add throws if this PlayerID is already present, so a friend list must be
        // cleared before it is loaded again.
        appFriends.Add(facebookProfile.PlayerID, friendInfo);
    }
    /// <summary>
    /// 비앱친구 정보 추가하기
    /// </summary>
    /// <param name="facebookProfile"></param>
    public void AddInviter(NMFacebookProfile facebookProfile)
    {
        Friend friendInfo = new Friend();
        friendInfo.playerID = facebookProfile.PlayerID;
        friendInfo.facebookID = facebookProfile.FacebookID;
        friendInfo.nickname = facebookProfile.Name;
        friendInfo.profileImageUrl = facebookProfile.ProfileImageURL;
        // Like AddAppFriend, a duplicate PlayerID throws here instead of replacing the entry.
        nonAppFriends.Add(facebookProfile.PlayerID, friendInfo);
    }

    /// <summary>
    /// 앱친구 정보 가져오기
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public Friend GetAppFriendInfo(string playerID)
    {
        Friend friend = null;
        // Returns null for an unknown ID; a null playerID makes TryGetValue throw.
        if (appFriends.TryGetValue(playerID, out friend))
        {
            return friend;
        }
        return null;
    }

    /// <summary>
    /// 비앱친구 정보 가져오기
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public Friend GetNonAppFriendInfo(string playerID)
    {
        Friend friend = null;
        if (nonAppFriends.TryGetValue(playerID, out friend))
        {
            return friend;
        }
        return null;
    }
}
