/*
 * Fills one friend entry with a nickname and profile picture, and marks that friend in GameManager
 * as the gift target when the present button is clicked. SetFriendPlayer copies the info fields
 * and shows the stored texture or the base one, downloading only public profiles into
 * LoadProfileTexture.
 */
using UnityEngine;

public class FriendGift : MonoBehaviour {

    public UITexture katalk_Image;
    public UILabel katalk_name;

    public string kakaoID;
    public string kakaoNickName;
    public string kakaoProfileImageURL;
    public string teamName;
    
    // Use this for initialization
	void Start () {
        katalk_Image.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
	}

    // Update is called once per frame
	void Update () {
	}

    public void SetFriendPlayer(int index, ref GameManager.MyFriendInfo info)
    {
        katalk_name.text = string.Format("{0}", info.kakaoNickName);
        kakaoID = string.Format("{0}", info.kakaoId);
        kakaoNickName = string.Format("{0}", info.kakaoNickName);
        kakaoProfileImageURL = string.Format("{0}", info.kakaoProfileImageURL);
        teamName = string.Format("{0}", info.teamName);

        if (info.profileTexture != null)
        {
            katalk_Image.mainTexture = info.profileTexture;
        }
        else
        {
            // Writing the base texture back through ref gives the caller's info a texture, so
            // later calls with that same info skip the download branch.
            info.profileTexture = KakaoImageManager.Instance.baseProfileTexture;
            //기본 이미지를 보여줌.
            katalk_Image.mainTexture = KakaoImageManager.Instance.baseProfileTexture;
            
            //공개 프로필인 경우만 다운로드 받는다.
            if (info.bPublicProfileImage)
            {
                KakaoImageManager.Instance.LoadImage(info.kakaoProfileImageURL, LoadProfileTexture, index.ToString(), true);
            }
        }
    }

    public void LoadProfileTexture(string param, Texture2D texture)
    {
        // Unity's overloaded null check returns early when the download finishes after this
        // component has been destroyed.
        if (this == null)
        {
            return;
        }

        katalk_Image.mainTexture = texture;
    }

    public void onClick_Present()
    {
        GameManager.Instance.bGiftWho = true;
        GameManager.Instance.giftFriendID = kakaoID;
        GameManager.Instance.giftFriendNickname = kakaoNickName;

        Debug.Log("onClick_Present");
    }
}
